/*
 * End-to-end xUnit tests drive the SysFrame client the way a user would: they build its forms,
 * fill controls, click buttons, then check what is left in MemoryData, Config, PluginService and
 * the files under the application folder. A new instance per test means Ui.Start runs before each
 * test, and Dispose resets two flags afterwards, so tests share one started frame without leaking
 * logon state. Modal dialogs are driven through Ui.Run, given an action that opens the dialog and
 * a sequence of step functions; a step returns false when the window it needs is not open yet.
 * Files a test writes are wrapped in FileGuard scopes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GnntComponent.Notifier;
using PluginInterface.Interface;
using SYSCommon;
using SysFrame.Service;
using SysFrame.View;
using SysFrame.View.Popup;
using Xunit;

namespace SysFrame.Tests
{
    /// <summary>One test a job of design.md, through the frame as Program.Main starts it.</summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// Relative path of the user store; it is resolved with Ui.FullPath, wrapped in FileGuard
        /// by the tests that change users, and read back by UserAttribute.
        /// </summary>
        private const string Users = "Plugins/TradeUsers.xml";

        /// <summary>
        /// xUnit creates a fresh JobTests for every [Fact], so the frame is started before each
        /// test rather than once per class.
        /// </summary>
        public JobTests()
        {
            Ui.Start();
        }

        /// <summary>
        /// xUnit calls this after each test. IsStartSysFrame is reset because
        /// SkinChoiceIsSavedAndRestartsTheClient leaves it true.
        /// </summary>
        public void Dispose()
        {
            // closing the main window closes the logon modules; the next test logs on again
            PluginService.GetPlugin("TradeSystem").IsLogonModule = true;
            MemoryData.GetInstance().IsStartSysFrame = false;
        }

        /// <summary>
        /// Loads the XML from disk on every call, so it sees what a form just saved. The ID is
        /// pasted into the XPath, so it must not contain a quote, and an unknown ID makes
        /// SelectSingleNode return null and the cast and GetAttribute throw.
        /// </summary>
        private static string UserAttribute(string userID, string attribute)
        {
            System.Xml.XmlDocument users = new System.Xml.XmlDocument();
            users.Load(Ui.FullPath(Users));
            return ((System.Xml.XmlElement)users.SelectSingleNode("//User[@ID='" + userID + "']")).GetAttribute(attribute);
        }

        [Fact]
        public void StartReadsSettingsSkinLayoutMenuAndPlugins()
        {
            // Checks the state Ui.Start loaded: skin URL, colour styles, control layout, menu,
            // pool numbers, icon and the plug-in host.
            Assert.Equal("Skin/Blue/", CommonMemoryData.GetInstance().SkinColorURL);
            Assert.Equal("Skin/Black/", MemoryData.GetInstance().ColorStyle["2;Black"]);
            // The expectation goes through ScreenHandle.ResizeRect so it follows the same screen
            // scaling the frame applies to the stored layout.
            Assert.Equal(ScreenHandle.ResizeRect(new Rectangle(205, 130, 80, 30)), MemoryData.GetInstance().ControlLayoutDic["exitForm"]["btnCancel"]);
            Assert.Equal("交易", MenuService.DicMenuItem["Trade"].Text);
            Assert.Equal("0;10;99", Config.poolNumber);
            Assert.NotNull(CommonMemoryData.GetInstance().SysConfigInfo.SysIcon);
            // The plug-in's Host must be the very object held in Global.Plugins, not a copy.
            Assert.Same(Global.Plugins, PluginService.GetPlugin("TradeSystem").Host);

            // a file in Plugins that is no assembly, and the plug-in's name taken already: each is logged and the loader goes on
            IPlugin plugin = PluginService.GetPlugin("TradeSystem");
            string log = Ui.FullPath("Log/SysFrame.log");
            // shared for writing: under Mono the loader's own log lines fail while this reader holds the file read-only
            Func<int> finished = () =>
            {
                using (StreamReader reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    return reader.ReadToEnd().Split(new[] { "加载插件完成" }, StringSplitOptions.None).Length;
            };
            // Taken before the reload so earlier loads already in the log do not count.
            int before = finished();
            // Broken.dll is only a text file, so loading it fails; the guard scopes the file to
            // this block.
            using (new FileGuard("Plugins/Broken.dll"))
            {
                File.WriteAllText(Ui.FullPath("Plugins/Broken.dll"), "no assembly");
                PluginService.LoadPluginsByAsync();
                // The async load has finished once one more completion marker appears within 5000
                // ms.
                Assert.True(Ui.PumpUntil(() => finished() > before, 5000));
            }
            // The duplicate name did not replace the plug-in object loaded at start.
            Assert.Same(plugin, PluginService.GetPlugin("TradeSystem"));
        }

        [Fact]
        public void LogonRefusesEmptyFieldsAndWrongPasswordThenLogsOn()
        {
            // Logon writes user.txt, so it is guarded together with the user store.
            using (new FileGuard("user.txt", Users))
            {
                LogonFrm frm = new LogonFrm();
                ComboBox user = Ui.Get<ComboBox>(frm, "cbUserID");
                TextBox password = Ui.Get<TextBox>(frm, "txtPassword");
                Label message = Ui.Get<Label>(frm, "lblMessage");
                Button logon = Ui.Get<Button>(frm, "btnLogon");
                DialogResult result = DialogResult.None;
                // Steps run in order and reuse earlier input: the wrong-password step keeps
                // "demo01" typed in the step before. The refusal for a wrong password is awaited
                // in its own step after the click, and logon ends only once the commitment form is
                // found and agreed to.
                Ui.Run(() => result = frm.ShowDialog(),
                    () => { user.Text = ""; password.Text = "abc12345"; logon.PerformClick(); return message.Text == "请输入用户名！"; },
                    () => { user.Text = "demo01"; password.Text = ""; logon.PerformClick(); return message.Text == "请输入密码！"; },
                    () => { password.Text = "wrong123"; logon.PerformClick(); return true; },
                    () => message.Text == "密码错误！",
                    () => { password.Text = "abc12345"; logon.PerformClick(); return true; },
                    () => Click<CommitmentFrm>("btnAgree"));
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("demo01", Config.UserID);
                Assert.True(MemoryData.GetInstance().IsLogoned);
                // The remembered-user line written at logon holds the ID and the plug-in name.
                Assert.Contains("demo01|||TradeSystem;", File.ReadAllText(Ui.FullPath("user.txt")));
                // The last step after logon: the notice of the previous logon's time and IP
                Assert.NotNull(Ui.Find<TaskbarNotifier>());
            }
        }

        /// <summary>
        /// Returns false while no open form of type T is found, so a Ui.Run step can say the form
        /// is not up yet; otherwise it clicks the named button and returns true.
        /// </summary>
        private static bool Click<T>(string button) where T : Form
        {
            T form = Ui.Find<T>();
            if (form == null)
                return false;
            Ui.Get<Button>(form, button).PerformClick();
            return true;
        }

        /// <summary>
        /// demo03 must change passwords on first logon; the test walks the commitment refusal, then
        /// each check of the first-change form.
        /// </summary>
        [Fact]
        public void AfterLogonCommitmentRefusalEndsAndFirstPasswordChangeIsChecked()
        {
            using (new FileGuard("user.txt", Users))
            {
                LogonFrm frm = new LogonFrm();
                ComboBox user = Ui.Get<ComboBox>(frm, "cbUserID");
                TextBox password = Ui.Get<TextBox>(frm, "txtPassword");
                Label message = Ui.Get<Label>(frm, "lblMessage");
                Button logon = Ui.Get<Button>(frm, "btnLogon");
                FirstChangePWFrm change = null;
                // Both lambdas read the captured change variable, which stays null until the Find
                // step assigns it, so every step that uses them must come after that step.
                Func<string, TextBox> box = name => Ui.Get<TextBox>(change, name);
                Func<string> changeMessage = () => Ui.Get<Label>(change, "lblMessage").Text;
                DialogResult result = DialogResult.None;
                // Refusing the commitment returns to the logon form with a message; clicking logon
                // again reuses the typed ID and password.
                Ui.Run(() => result = frm.ShowDialog(),
                    () => { user.Text = "demo03"; password.Text = "init1234"; logon.PerformClick(); return true; },
                    () => Click<CommitmentFrm>("btnRefuse"),
                    () => message.Text.Contains("未同意承诺书"),
                    () => { logon.PerformClick(); return true; },
                    () => Click<CommitmentFrm>("btnAgree"),
                    () => (change = Ui.Find<FirstChangePWFrm>()) != null,
                    () =>
                    {
                        box("txtTradePwd").Text = "new12345";
                        // The two entries differ by one digit, so the form must report that they
                        // do not match.
                        box("txtTradePwdAgain").Text = "new12346";
                        Ui.Get<Button>(change, "btnConfirm").PerformClick();
                        return changeMessage() == "两次输入的交易密码不一致！";
                    },
                    () =>
                    {
                        // Chained assignment puts the same value in both boxes; "newpassword" has
                        // no digits, so the trade-password format rule refuses it.
                        box("txtTradePwd").Text = box("txtTradePwdAgain").Text = "newpassword";
                        Ui.Get<Button>(change, "btnConfirm").PerformClick();
                        return changeMessage().StartsWith("交易密码须为");
                    },
                    () =>
                    {
                        box("txtTradePwd").Text = box("txtTradePwdAgain").Text = "new12345";
                        // "12345a" has six characters but one letter, so the six-digit fund rule
                        // refuses it.
                        box("txtFundPwd").Text = box("txtFundPwdAgain").Text = "12345a";
                        Ui.Get<Button>(change, "btnConfirm").PerformClick();
                        return changeMessage() == "资金密码须为6位数字！";
                    },
                    () =>
                    {
                        // the trade password changes, the fund one is refused by the plug-in
                        box("txtFundPwd").Text = box("txtFundPwdAgain").Text = "000000";
                        Ui.Get<Button>(change, "btnConfirm").PerformClick();
                        return changeMessage() == "新密码不能与原密码相同！";
                    },
                    () =>
                    {
                        // A six-digit fund password different from the stored one passes, and the
                        // dialog ends with OK.
                        box("txtFundPwd").Text = box("txtFundPwdAgain").Text = "246810";
                        Ui.Get<Button>(change, "btnConfirm").PerformClick();
                        return true;
                    });
                Assert.Equal(DialogResult.OK, result);
                // Read back from the saved user store: both new passwords, and the first-change
                // flag cleared.
                Assert.Equal("new12345", UserAttribute("demo03", "Password"));
                Assert.Equal("246810", UserAttribute("demo03", "FundPassword"));
                Assert.Equal("false", UserAttribute("demo03", "ChangeTradePwd"));
            }
        }

        [Fact]
        public void BindThisPcWithPhoneAndCode()
        {
            // The outbox file receives the sent SMS code, so it is guarded with the user store.
            using (new FileGuard(Users, "SmsOutbox.txt"))
            {
                Ui.LogOn("demo02", "abc12345");
                BindEquipmentFrm frm = new BindEquipmentFrm();
                TextBox phone = Ui.Get<TextBox>(frm, "txtPhone");
                TextBox code = Ui.Get<TextBox>(frm, "txtVerificationCode");
                Button getCode = Ui.Get<Button>(frm, "btnVerificationCode");
                Button sure = Ui.Get<Button>(frm, "btnSure");
                // Takes the last line of the outbox and the part after the full-width colon; a
                // line ending "：482913" yields "482913".
                Func<string> sentCode = () => File.ReadAllLines(Ui.FullPath("SmsOutbox.txt")).Last().Split('：')[1];
                DialogResult result = DialogResult.None;
                // The first clicks test the empty and foreign phone numbers, then the real one
                // starts the resend timer. The wrong-code step always picks a code unlike the sent
                // one: "111111" if "000000" was sent, otherwise "000000".
                Ui.Run(() => result = frm.ShowDialog(),
                    () => { phone.Text = ""; getCode.PerformClick(); return true; },
                    () => Ui.Answer("请输入手机号", "OK"),
                    () => { phone.Text = "13900000000"; getCode.PerformClick(); return true; },
                    () => Ui.Answer("不是该用户的注册手机号", "OK"),
                    () => { phone.Text = "13800000002"; getCode.PerformClick(); return true; },
                    () => Ui.Get<System.Windows.Forms.Timer>(frm, "timer").Enabled,
                    () => { code.Text = ""; sure.PerformClick(); return true; },
                    () => Ui.Answer("请输入验证码", "OK"),
                    () => { code.Text = sentCode() == "000000" ? "111111" : "000000"; sure.PerformClick(); return true; },
                    () => Ui.Answer("验证码错误", "OK"),
                    () => { code.Text = sentCode(); sure.PerformClick(); return true; },
                    () => Ui.Answer("身份验证成功", "OK"));
                Assert.Equal(DialogResult.OK, result);

                // After the dialog closes, the binding is confirmed by asking the service directly
                // with the same device ID the form uses, its MAC address.
                SYSCommon.VO.ProtocolVO.CommonResponseVO.SubmissionEquipmentResponseVO answer = null;
                SYSCommon.VO.ProtocolVO.CommonRequestVO.SubmissionEquipmentRequestVO request = new SYSCommon.VO.ProtocolVO.CommonRequestVO.SubmissionEquipmentRequestVO();
                request.UserID = "demo02";
                request.DeviceID = frm.GetMacAddress();
                new SubmissionEquipmentService().SubmissionEquipmentAsync(request, o => answer = (SYSCommon.VO.ProtocolVO.CommonResponseVO.SubmissionEquipmentResponseVO)o);
                // The callback sets answer, so pumping until it is non-null waits for the reply.
                Assert.True(Ui.PumpUntil(() => answer != null));
                Assert.True(answer.IsBound);
            }
        }

        [Fact]
        public void MenuShowsPluginWindowAgainAfterClosingAndMarketBoard()
        {
            Ui.LogOn("demo01", "abc12345");
            MainFrm main = new MainFrm();
            main.Show();
            // The menu panel keys its buttons by menu ID, the same "Trade" key that holds the menu
            // text checked at start.
            Button trade = (Button)Ui.Get<Alpha.MyAlphaPanel>(main, "panelMenu").Controls["Trade"];
            Assert.NotNull(trade.Image);
            trade.PerformClick();
            PopHQFrm pop = Ui.Find<PopHQFrm>();
            Assert.NotNull(pop);
            // The control nested three levels deep in the pop-up shows text containing the
            // logged-on user's ID.
            Assert.Contains("demo01", pop.Controls[0].Controls[0].Controls[0].Text);
            pop.Close();
            // Closing only hides the pop-up, so the second menu click must bring back the same
            // instance.
            Assert.False(pop.Visible);
            trade.PerformClick();
            Assert.Same(pop, Ui.Find<PopHQFrm>());

            Ui.Get<Button>(main, "btnMarketBoard").PerformClick();
            MarketBoardFrm board = Ui.Find<MarketBoardFrm>();
            Assert.Contains("demo01", board.Controls[0].Controls[0].Controls[0].Text);
            board.Close();
            // Closes the main window through CloseMainFrm with false.
            Ui.Call(main, "CloseMainFrm", false);
        }

        [Fact]
        public void SkinChoiceIsSavedAndRestartsTheClient()
        {
            using (new FileGuard("SystemSet.ini"))
            {
                Ui.LogOn("demo01", "abc12345");
                MainFrm main = new MainFrm();
                main.Show();
                Ui.Run(() => Ui.Get<Button>(main, "btnSkin").PerformClick(),
                    () =>
                    {
                        SelectSkinFrm skin = Ui.Find<SelectSkinFrm>();
                        if (skin == null)
                            return false;
                        // The skin handler is called directly, with the "Black" colour panel as
                        // sender.
                        Ui.Call(skin, "ColorSkin_Click", Ui.Get<Panel>(skin, "pnlSkin").Controls["Black"], EventArgs.Empty);
                        return true;
                    },
                    () => Ui.Answer("设置皮肤成功", "OK"));
                // "2" is the number of the "2;Black" colour style checked in
                // StartReadsSettingsSkinLayoutMenuAndPlugins.
                Assert.Contains("SkinColor=2", File.ReadAllText(Ui.FullPath("SystemSet.ini")));
                // A skin change asks for a restart and disposes the main window.
                Assert.True(MemoryData.GetInstance().IsStartSysFrame);
                Assert.True(main.IsDisposed);
            }
        }

        [Fact]
        public void ExitAsksAndCancelKeepsTheWindow()
        {
            Ui.LogOn("demo01", "abc12345");
            MainFrm main = new MainFrm();
            main.Show();
            bool countingDown = false;
            int width = 0;
            Ui.Run(() => main.Close(),
                () =>
                {
                    ExitTipForm exit = Ui.Find<ExitTipForm>();
                    if (exit == null)
                        return false;
                    // Read before Cancel is pressed, while the exit prompt's countdown timer is
                    // running.
                    countingDown = Ui.Get<System.Windows.Forms.Timer>(exit, "timer_close").Enabled;
                    width = exit.Width;
                    Ui.Get<Button>(exit, "btnCancel").PerformClick();
                    return true;
                });
            Assert.False(main.IsDisposed);
            Assert.True(countingDown);
            // The prompt's width must come from the "exitForm" layout loaded at start.
            Assert.Equal(MemoryData.GetInstance().ControlLayoutDic["exitForm"]["ExitTipForm"].Width, width);

            // Confirming closes the main window and also clears the plug-in's logon-module flag,
            // which Dispose sets back.
            Ui.Run(() => main.Close(), () => Click<ExitTipForm>("btnConfirm"));
            Assert.True(main.IsDisposed);
            Assert.False(PluginService.GetPlugin("TradeSystem").IsLogonModule);
        }

        [Fact]
        public void LogonElsewhereReturnsToLogonOrEnds()
        {
            // Runs the same scenario once per answer to the logon-elsewhere message.
            foreach (string answer in new[] { "btnCancel", "btnConfirm" })
            {
                Ui.LogOn("demo01", "abc12345");
                MainFrm main = new MainFrm();
                Ui.Run(() =>
                {
                    main.Show();
                    // A second session file for demo01 stands for another client logging on;
                    // pumping until main is disposed keeps the message loop alive while the
                    // message box is answered.
                    File.WriteAllText(Ui.FullPath("Plugins/Sessions/demo01.session"), "another client");
                    Ui.PumpUntil(() => main.IsDisposed);
                }, () => Click<MessageBoxFrm>(answer));
                Assert.True(main.IsDisposed);
                // Cancel returns to logon, so relogon and the logon module stay set; Confirm ends
                // the client and clears both.
                Assert.Equal(answer == "btnCancel", main.IsRelogon);
                Assert.Equal(answer == "btnCancel", PluginService.GetPlugin("TradeSystem").IsLogonModule);
            }
        }

        [Fact]
        public void OnlineAccountWithoutAddressWarns()
        {
            string url = Config.AccountOnlineUrl;
            // "1" is treated as a missing address and warns; an empty string is expected to open
            // no dialog, since that Run has no steps.
            Config.AccountOnlineUrl = "1";
            Ui.Run(() => PopupService.AccountOnline(), () => Ui.Answer("请配置在线开户地址", "OK"));
            Config.AccountOnlineUrl = string.Empty;
            Ui.Run(() => PopupService.AccountOnline());
            Config.AccountOnlineUrl = url;
        }

        /// <summary>
        /// Rewrites the update list by plain text replacement, so it only works while the file
        /// holds "&lt;Version&gt;1.0.0&lt;/Version&gt;" and
        /// "&lt;UpdateLevel&gt;0&lt;/UpdateLevel&gt;"; version "1.0.1" and level 2 become
        /// "&lt;Version&gt;1.0.1&lt;/Version&gt;" and "&lt;UpdateLevel&gt;2&lt;/UpdateLevel&gt;".
        /// </summary>
        private static void SetUpdateSource(string folder, string version, int level)
        {
            string list = Path.Combine(folder, "UpdateServer/UpdateList.xml");
            File.WriteAllText(list, File.ReadAllText(list).Replace("<Version>1.0.0</Version>", "<Version>" + version + "</Version>")
                .Replace("<UpdateLevel>0</UpdateLevel>", "<UpdateLevel>" + level + "</UpdateLevel>"));
        }

        [Fact]
        public void UpdateAsksForLevelTwoAndRunsAtOnceForLevelOne()
        {
            using (new FileGuard("UpdateServer/UpdateList.xml", "UpdateNote.txt"))
            {
                // Level 2 asks first; answering Cancel must leave no update note.
                SetUpdateSource(AppDomain.CurrentDomain.BaseDirectory, "1.0.1", 2);
                Ui.Run(() => UpdateService.StartCheckUpdateByAsync(), () => Ui.Answer("发现新版本", "Cancel"));
                Assert.False(File.Exists(Ui.FullPath("UpdateNote.txt")));
            }

            // level 1: the program, started from a copy of its folder, updates and exits by itself
            string folder = Path.Combine(Path.GetTempPath(), "SysFrameUpdate" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*", SearchOption.AllDirectories))
            {
                // Cuts the base folder off each path to keep the rest: with base "/app/bin/" and
                // file "/app/bin/Plugins/a.dll", the trimmed prefix "/app/bin" is 8 long, so the
                // target is folder + "/Plugins/a.dll".
                string target = folder + file.Substring(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/').Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            SetUpdateSource(folder, "1.0.2", 1);
            // Runs the copied client as its own process under mono, so its update and exit do not
            // touch the test process.
            ProcessStartInfo start = new ProcessStartInfo("mono", "SysFrame.exe");
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            using (Process client = Process.Start(start))
            {
                // Waits up to 60 seconds and kills a client still running before asserting, so no
                // process is left behind.
                bool exited = client.WaitForExit(60000);
                if (!exited)
                    client.Kill();
                Assert.True(exited);
            }
            Assert.True(File.Exists(Path.Combine(folder, "UpdateNote.txt")));
            // After a level 1 update, the copy's root holds an UpdateList.xml carrying the new
            // version.
            Assert.Contains("1.0.2", File.ReadAllText(Path.Combine(folder, "UpdateList.xml")));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void NetworkSettingsSaveServerTypeAndProxy()
        {
            using (new FileGuard("SystemConfig.xml", "Proxy.ini"))
            {
                SetNetWork frm = new SetNetWork();
                frm.Show();
                // A fresh network window starts with the telecom server selected.
                Assert.True(Ui.Get<RadioButton>(frm, "rbServerTel").Checked);
                Ui.Get<RadioButton>(frm, "rbServerNet").Checked = true;
                Ui.Run(() => Ui.Get<Button>(frm, "btSetProxy").PerformClick(), () =>
                {
                    SetProxyServer proxy = Ui.Find<SetProxyServer>();
                    if (proxy == null)
                        return false;
                    Ui.Get<TextBox>(proxy, "txtAddress").Text = "proxy.example";
                    Ui.Get<Button>(proxy, "btnCancel").PerformClick();
                    return true;
                });
                // Cancel in the proxy dialog must write no Proxy.ini.
                Assert.False(File.Exists(Ui.FullPath("Proxy.ini")));
                Ui.Run(() => Ui.Get<Button>(frm, "btSetProxy").PerformClick(), () =>
                {
                    SetProxyServer proxy = Ui.Find<SetProxyServer>();
                    if (proxy == null)
                        return false;
                    Ui.Get<TextBox>(proxy, "txtAddress").Text = "proxy.example";
                    Ui.Get<TextBox>(proxy, "txtPort").Text = "8080";
                    Ui.Get<Button>(proxy, "btnOK").PerformClick();
                    return true;
                });
                Assert.Contains("Address=proxy.example", File.ReadAllText(Ui.FullPath("Proxy.ini")));
                Ui.Run(() => Ui.Get<Button>(frm, "BtOK").PerformClick(), () => Ui.Answer("下次登录时生效", "OK"));
                // Choosing the net server stores CurServer "1" in the Systems section.
                Assert.Equal("1", Global.Plugins.ConfigurationInfo.getSection("Systems")["CurServer"]);

                // the inverted mapping read back: CurServer 1 is the unicom button
                SetNetWork again = new SetNetWork();
                again.Show();
                Assert.True(Ui.Get<RadioButton>(again, "rbServerNet").Checked);
                again.Close();
            }
        }

        [Fact]
        public void SpeedTestTimesServersAndSavesTheChoiceByCarrier()
        {
            using (new FileGuard("SystemConfig.xml", "Plugins/TradeServers.xml"))
            {
                IPlugin plugin = PluginService.GetPlugin("TradeSystem");
                LogonFrm logon = new LogonFrm();
                logon.Show();
                // Two rounds of the speed test pick row 2, then row 1; the saved servers file is
                // checked after both.
                foreach (int choice in new[] { 2, 1 })
                {
                    // the logon window's 网络测速 button shows the speed test as a dialog
                    TestSpeedForm frm = null;
                    ListBox list = null;
                    string[] rows = null;
                    // Results are complete once the list has more than two rows and the third ends
                    // in "无法连接"; the rows are copied before the choice is confirmed.
                    Ui.Run(() => Ui.Get<Button>(logon, "btnTestSpeed").PerformClick(),
                        () => Click<TestSpeedForm>("btnTest"),
                        () => (list = Ui.Get<ListBox>(frm = Ui.Find<TestSpeedForm>(), "listBoxServerSpeed")).Items.Count > 2
                            && list.Items[2].ToString().EndsWith("无法连接"),
                        () =>
                        {
                            rows = list.Items.Cast<object>().Select(row => row.ToString()).ToArray();
                            list.SelectedIndex = choice;
                            Ui.Get<Button>(frm, "button").PerformClick();
                            return true;
                        });
                    // In the copied rows, the first must end in "更快" and the second in "无法连接".
                    Assert.EndsWith("更快", rows[0]);
                    Assert.EndsWith("无法连接", rows[1]);
                    Assert.True(frm.IsDisposed);
                    // the logon window takes input again once the speed test has closed
                    Assert.True(logon.Enabled, "the logon window stays disabled");
                }
                logon.Close();
                string servers = File.ReadAllText(Ui.FullPath("Plugins/TradeServers.xml"));
                // 电信服务器二 is the second telecom server, 联通服务器一 the first unicom one
                Assert.Contains("<CurTelecomServer>1</CurTelecomServer>", servers);
                Assert.Contains("<CurNetcomServer>0</CurNetcomServer>", servers);
                Assert.Equal("1", Global.Plugins.ConfigurationInfo.getSection("Systems")["CurServer"]);
                Assert.Equal(16902, plugin.Port);

                // the service chosen again lists one server and no stored unicom one: the earlier selection is gone
                TestSpeedForm again = new TestSpeedForm(logon, plugin, new Dictionary<string, string> { { "TradeSystem", "TradeSystem" } });
                again.Show();
                // The servers file is rewritten after the form is shown, so the service click
                // below reloads it from disk.
                File.WriteAllText(Ui.FullPath("Plugins/TradeServers.xml"), "<ConfigInfo><CurTelecomServer>0</CurTelecomServer><CurNetcomServer>0</CurNetcomServer>"
                    + "<ServerInfo><ServerName>电信服务器一</ServerName><IPAddress>127.0.0.1</IPAddress><Port>16901</Port></ServerInfo></ConfigInfo>");
                ToolStrip services = Ui.Get<ToolStrip>(again, "toolStripButtons");
                // The ToolStrip handler is called directly with the TradeSystem item, as a click
                // on that service would.
                Ui.Call(again, "toolStripButtons_ItemClicked", services, new ToolStripItemClickedEventArgs(services.Items["TradeSystem"]));
                ListBox single = Ui.Get<ListBox>(again, "listBoxServerSpeed");
                Assert.Single(single.Items);
                single.SelectedIndex = 0;
                Ui.Get<Button>(again, "button").PerformClick();
                Assert.True(again.IsDisposed);
            }
            // The speed test changed the plug-in's port; Initialize is called on it once the
            // guarded files are out of scope.
            PluginService.GetPlugin("TradeSystem").Initialize();
        }
    }
}
