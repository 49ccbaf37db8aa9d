/*
 * Checks with xUnit facts the rules the frame's services and helpers follow: reading and writing
 * config, pool numbers, password checks, menu and plug-in lookups, remembered users, skin choice,
 * the commitment dialog, screen and font scaling, 32-bit shifts, tree drawing and bitmap regions.
 * Each fact works against the loaded plug-ins and the shared memory singletons that Ui.Start sets
 * up. Files a fact changes are wrapped in FileGuard, which writes the saved bytes back or deletes
 * a file that did not exist before. Several facts save static or singleton values first and
 * restore them at the end, since all facts share one process and run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using SYSCommon;
using SYSCommon.VO.CommonVO;
using SysFrame.Service;
using SysFrame.Utility;
using SysFrame.View.Popup;
using Xunit;

namespace SysFrame.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// xUnit builds a new instance for each fact, so this runs before every fact; Ui.Start
        /// returns at once after its first call, so the program's entry point is invoked only once
        /// per process.
        /// </summary>
        public RuleTests()
        {
            Ui.Start();
        }

        [Fact]
        public void Config_ReadsPresentKeysKeepsAbsentOnesAndUpdatesTheFile()
        {
            // The guard snapshots SystemConfig.xml now and restores it on leaving the block, so
            // the file written below never outlives this fact.
            using (new FileGuard("SystemConfig.xml"))
            {
                File.WriteAllText(Ui.FullPath("SystemConfig.xml"), "<configuration><section name=\"Systems\">"
                    + "<add key=\"PaswordMaxLength\" value=\"12\" /><add key=\"IsAutoUpdate\" value=\"false\" />"
                    + "<add key=\"TradePasswordType\" value=\"2\" /><add key=\"ModuleType\" value=\"3\" />"
                    + "<add key=\"StandardWidth\" value=\"1280\" /></section></configuration>");
                // Set before reading: the Systems section written above has no key for it, so the
                // later check shows that an absent key leaves the current value as it was.
                Config.NewPaswordMinLength = 7;
                Config.InitSysFrameConfigInfo();
                // Each key present in the file overrides its value: 12, false, 2, a module type of
                // 3 that lands in the shared memory data rather than in Config, and 1280 read as a
                // float width.
                Assert.Equal(12, Config.PaswordMaxLength);
                Assert.False(Config.IsAutoUpdate);
                Assert.Equal(2, Config.TradePasswordType);
                Assert.Equal(3, CommonMemoryData.GetInstance().ModuleType);
                Assert.Equal(1280f, Config.StandardWidth);
                Assert.Equal(7, Config.NewPaswordMinLength);

                // The written value is read back through the plug-in configuration object, not
                // through Config.
                Config.UpdateConfigInfo("Systems", "IsDisplayCommitday", "u1;");
                Assert.Equal("u1;", Global.Plugins.ConfigurationInfo.getSection("Systems")["IsDisplayCommitday"]);
            }
            // Once the guard has put the original file back, a fresh read gives 16, so the 12 came
            // only from the file written in the block.
            Config.InitSysFrameConfigInfo();
            Assert.Equal(16, Config.PaswordMaxLength);
        }

        [Fact]
        public void Config_PoolNumbersFollowTheUsersSystems()
        {
            // The shared user's real logon info is kept so it can be put back at the end.
            CurUserInfoVO user = CommonMemoryData.GetInstance().GetCurUserInfo();
            UserLogonedInfoVO logonedInfo = user.UserLogoedInfo;
            user.UserLogoedInfo = new UserLogonedInfoVO { SysNOList = new List<string> { "103", "307" } };
            // With systems 103 and 307 the table holds keys 0 and 99 but not 10; with 301 alone it
            // holds only key 10. The same Hashtable read after the first call shows a count of 1
            // after the second, so GetPoolNumber refills the table in place.
            Config.GetPoolNumber();
            System.Collections.Hashtable pools = CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool;
            Assert.Equal("配资主账户", pools["0"]);
            Assert.False(pools.Contains("10"));
            Assert.Equal("配资资金账户", pools["99"]);
            user.UserLogoedInfo = new UserLogonedInfoVO { SysNOList = new List<string> { "301" } };
            Config.GetPoolNumber();
            Assert.Equal(1, pools.Count);
            Assert.Equal("配资子账户", pools["10"]);
            user.UserLogoedInfo = logonedInfo;
        }

        [Fact]
        public void Config_PasswordRulesTakeLengthFromSettingsAndNeedLettersAndDigits()
        {
            // Letters and digits are both required: an eight-character mix passes, all digits or
            // all letters fail, seven or seventeen characters fail, and an underscore fails.
            Assert.True(Config.FnIsDigitOrLetter("abc12345"));
            Assert.False(Config.FnIsDigitOrLetter("12345678"));
            Assert.False(Config.FnIsDigitOrLetter("abcdefgh"));
            Assert.False(Config.FnIsDigitOrLetter("abc1234"));
            Assert.False(Config.FnIsDigitOrLetter("abc12345678901234"));
            Assert.False(Config.FnIsDigitOrLetter("abc1234_"));

            // 135790 passes, while five digits or a letter among six characters fail.
            Assert.True(Config.ValidateFundPassword("135790"));
            Assert.False(Config.ValidateFundPassword("13579"));
            Assert.False(Config.ValidateFundPassword("13579a"));
        }

        [Fact]
        public void MenuService_LooksUpByNameAndRefusesAnEmptyOne()
        {
            // Trade maps to the TradeSystem plug-in and to two icon paths under the current skin
            // URL. An unknown name gives an empty list or an empty string, while an empty or null
            // name throws ArgumentNullException.
            Assert.Equal(new List<string> { "TradeSystem" }, MenuService.GetPluginNameByMenuName("Trade"));
            Assert.Equal(CommonMemoryData.GetInstance().SkinColorURL + "Image/Menu_Trade.png", MenuService.GetImageIcoPathByMenuName("Trade"));
            Assert.Equal(CommonMemoryData.GetInstance().SkinColorURL + "Image/Menu_TradeSelect.png", MenuService.GetSelectImageIcoPathByMenuName("Trade"));
            Assert.Equal("交易", CommonMemoryData.GetInstance().SysInfo["103"]);
            Assert.Empty(MenuService.GetPluginNameByMenuName("Unknown"));
            Assert.Equal(string.Empty, MenuService.GetImageIcoPathByMenuName("Unknown"));
            Assert.Throws<ArgumentNullException>(() => MenuService.GetPluginNameByMenuName(""));
            Assert.Throws<ArgumentNullException>(() => MenuService.GetSelectImageIcoPathByMenuName(null));
        }

        [Fact]
        public void PluginService_FindsLoadedPluginsAndClosesOnlyLogonModules()
        {
            // The plug-in returned is the same instance the available-plugins list holds, and it
            // has a config entry.
            PluginInterface.Interface.IPlugin plugin = PluginService.GetPlugin("TradeSystem");
            Assert.Same(plugin, Global.Plugins.AvailablePlugins.Find("TradeSystem").Instance);
            Assert.NotNull(Global.Plugins.HtConfigInfo["TradeSystem"]);
            Assert.Null(PluginService.GetPlugin("Unknown"));
            Assert.Throws<ArgumentNullException>(() => PluginService.GetPlugin(""));

            // After logon, ClosePlugins clears IsLogonModule on the plug-in.
            Ui.LogOn("demo01", "abc12345");
            string session = Ui.FullPath("Plugins/Sessions/demo01.session");
            PluginService.ClosePlugins();
            Assert.False(plugin.IsLogonModule);
            // a closed module no longer watches its session
            bool reported = false;
            // Writing the session file after closing must not raise LogonElsewhere within 2.5
            // seconds; PumpUntil keeps the message loop running so a pending event could still
            // arrive.
            EventHandler report = (sender, e) => reported = true;
            plugin.LogonElsewhere += report;
            File.WriteAllText(session, "another client");
            Ui.PumpUntil(() => reported, 2500);
            plugin.LogonElsewhere -= report;
            Assert.False(reported);
            // Put back so later facts see the plug-in as a logon module again.
            plugin.IsLogonModule = true;
        }

        [Fact]
        public void ReadTxt_WritesAppendsDeletesAndReadsRememberedUsers()
        {
            using (new FileGuard("user.txt", "other.txt"))
            {
                // Without a path, ReadTxt works on user.txt beside the binaries; entries end with
                // ';' and come back from ReadID without it.
                ReadTxt readTxt = new ReadTxt();
                File.Delete(Ui.FullPath("user.txt"));
                // A missing file reads as null, not as an empty list.
                Assert.Null(readTxt.ReadID());
                readTxt.WriteTxt("a|||M;");
                readTxt.InsertTxt("b|||M;");
                Assert.Equal(new List<string> { "a|||M", "b|||M" }, readTxt.ReadID());
                readTxt.DeleteData("a|||M;");
                Assert.Equal(new List<string> { "b|||M" }, readTxt.ReadID());
                // Writing an entry that is already present still leaves a single copy.
                readTxt.WriteTxt("b|||M;");
                Assert.Equal(new List<string> { "b|||M" }, readTxt.ReadID());

                // The overloads that take a path do the same on any file; GetTxtInfo returns the
                // raw text, so after x; is deleted the content is exactly y;.
                string other = Ui.FullPath("other.txt");
                File.Delete(other);
                Assert.Null(readTxt.GetTxtInfo(other));
                readTxt.WriteTxt(other, "x;");
                readTxt.InsertTxt(other, "y;");
                readTxt.DeleteData(other, "x;");
                Assert.Equal("y;", readTxt.GetTxtInfo(other));
            }
        }

        [Fact]
        public void ReadSkinColorUrl_TakesTheTypeOrElseTheLastSkin()
        {
            // ColorStyle and SkinColorURL are shared singletons, so both are copied now and
            // restored after the guard.
            Dictionary<string, object> styles = MemoryData.GetInstance().ColorStyle;
            Dictionary<string, object> saved = new Dictionary<string, object>(styles);
            string url = CommonMemoryData.GetInstance().SkinColorURL;
            using (new FileGuard("SetColorUrl.xml"))
            {
                File.WriteAllText(Ui.FullPath("SetColorUrl.xml"), "<URLS><URL Type=\"1\" Name=\"A\">a/</URL>"
                    + "<URL Type=\"2\" Name=\"B\">b/</URL><URL Type=\"3\" Name=\"C\">c/</URL></URLS>");
                styles.Clear();
                // Type 2 picks b/, and entries are stored in ColorStyle under Type and Name joined
                // by ';', as 3;C shows.
                ReadSkinColorUrl.GetSkinColor(2);
                Assert.Equal("b/", CommonMemoryData.GetInstance().SkinColorURL);
                Assert.Equal("c/", styles["3;C"]);
                styles.Clear();
                // A type with no entry falls back to the last URL in the file, c/; once the file
                // is deleted, the URL stays at c/.
                ReadSkinColorUrl.GetSkinColor(9);
                Assert.Equal("c/", CommonMemoryData.GetInstance().SkinColorURL);
                File.Delete(Ui.FullPath("SetColorUrl.xml"));
                ReadSkinColorUrl.GetSkinColor(1);
                Assert.Equal("c/", CommonMemoryData.GetInstance().SkinColorURL);
            }
            styles.Clear();
            foreach (KeyValuePair<string, object> style in saved)
                styles.Add(style.Key, style.Value);
            CommonMemoryData.GetInstance().SkinColorURL = url;
        }

        [Fact]
        public void DisplayCommit_SkipsExemptUsersAndReportsRefusal()
        {
            // The exempt list holds ';'-separated user IDs. demo09 is listed, so no dialog opens;
            // Run is given no steps, so it would fail if a dialog stayed open until the timeout.
            string exempt = Config.IsDisplayCommitday;
            Config.IsDisplayCommitday = "u1;;demo09;";
            Config.UserID = "demo09";
            bool shown = true;
            Ui.Run(() => shown = PopupService.DisplayCommit());
            Assert.True(shown);

            // demo0 is not listed, even though it is a prefix of demo09, so the dialog opens;
            // pressing btnRefuse makes DisplayCommit return false.
            Config.UserID = "demo0";
            Ui.Run(() => shown = PopupService.DisplayCommit(), () =>
            {
                CommitmentFrm commitment = Ui.Find<CommitmentFrm>();
                if (commitment == null)
                    return false;
                Ui.Get<System.Windows.Forms.Button>(commitment, "btnRefuse").PerformClick();
                return true;
            });
            Assert.False(shown);

            // agreeing with the tick box exempts the user from then on
            using (new FileGuard("SystemConfig.xml"))
            {
                // Ticking chbCommit before btnAgree appends demo0; to the saved list, and the next
                // call returns true with no dialog.
                Ui.Run(() => shown = PopupService.DisplayCommit(), () =>
                {
                    CommitmentFrm commitment = Ui.Find<CommitmentFrm>();
                    if (commitment == null)
                        return false;
                    Ui.Get<System.Windows.Forms.CheckBox>(commitment, "chbCommit").Checked = true;
                    Ui.Get<System.Windows.Forms.Button>(commitment, "btnAgree").PerformClick();
                    return true;
                });
                Assert.True(shown);
                Assert.Equal("u1;;demo09;demo0;", Global.Plugins.ConfigurationInfo.getSection("Systems")["IsDisplayCommitday"]);
                Ui.Run(() => shown = PopupService.DisplayCommit());
                Assert.True(shown);
            }
            Config.IsDisplayCommitday = exempt;
        }

        [Fact]
        public void ScreenAndFonts_ScaleByTheScreen()
        {
            float scale = ScreenHandle.scaleX;
            ScreenHandle.scaleX = 1.5f;
            // Each of x, y, width and height is multiplied by 1.5 and truncated: 101 × 1.5 = 151.5
            // becomes 151.
            Assert.Equal(new Rectangle(15, 30, 151, 60), ScreenHandle.ResizeRect(new Rectangle(10, 20, 101, 40)));
            // Resize takes the smaller of the screen's width and height ratios to 1920 by 1080, so
            // a 1280 by 1024 screen gets about 0.667.
            ScreenHandle.Resize();
            Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Assert.Equal(Math.Min(screen.Width / 1920f, screen.Height / 1080f), ScreenHandle.scaleX);
            ScreenHandle.scaleX = scale;

            Font font14 = SysFrameFonts.Font14px;
            SysFrameFonts.Font14px = new Font(font14.FontFamily, 11, font14.Style, font14.Unit);
            // With Font14px at 11, the fonts come out at 12 and 13, and ScaleX becomes 12 / 14
            // divided by ControlLayout.controlScaleX.
            SysFrameFonts.InitSysFrameFonts();
            Assert.Equal(12f, SysFrameFonts.Font14px.Size);
            Assert.Equal(13f, SysFrameFonts.Font16px.Size);
            Assert.Equal(12f / 14 / ControlLayout.controlScaleX, SysFrameFonts.ScaleX);
            SysFrameFonts.Font14px = font14;
        }

        [Fact]
        public void MovePosUtil_ShiftsThe32Bits()
        {
            // Shifts act on 32 unsigned bits. The high bit of 0x80000001 drops out on a left
            // shift, and a shift by 32 yields 0 instead of the unchanged value C#'s << gives.
            // MoveRightByte copies the high bit in, turning 0x80000000 into 0xC0000000, while
            // MoveUnSignRightByte fills with zeros.
            Assert.Equal(2u, MovePosUtil.MoveLeftByte(0x80000001, 1));
            Assert.Equal(0u, MovePosUtil.MoveLeftByte(0xFFFFFFFF, 32));
            Assert.Equal(1u, MovePosUtil.MoveUnSignRightByte(0x80000000, 31));
            Assert.Equal(3u, MovePosUtil.MoveUnSignRightByte(6, 1));
            Assert.Equal(0xC0000000u, MovePosUtil.MoveRightByte(0x80000000, 1));
            Assert.Equal(3u, MovePosUtil.MoveRightByte(6, 1));
        }

        /// <summary>
        /// Exposes the protected OnPaint and OnDrawNode so the fact can call them with its own
        /// Graphics.
        /// </summary>
        private sealed class Tree : TreeViewEx
        {
            public void PaintNow(System.Windows.Forms.PaintEventArgs e) { OnPaint(e); }
            public void DrawNodeNow(System.Windows.Forms.DrawTreeNodeEventArgs e) { OnDrawNode(e); }
        }

        [Fact]
        public void TreeViewEx_PaintsInPlaceSavesNothingAndDrawsThePlusInItsBox()
        {
            using (Tree tree = new Tree())
            using (Bitmap target = new Bitmap(60, 60))
            using (Graphics graphics = Graphics.FromImage(target))
            {
                // The directory listing must match before and after painting, so OnPaint writes no
                // file while it raises Paint onto the given Graphics.
                string[] files = Directory.GetFiles(Environment.CurrentDirectory);
                tree.Paint += (sender, e) => e.Graphics.FillRectangle(Brushes.Red, 15, 15, 1, 1);
                tree.PaintNow(new System.Windows.Forms.PaintEventArgs(graphics, new Rectangle(10, 10, 20, 20)));
                Assert.Equal(Color.Red.ToArgb(), target.GetPixel(15, 15).ToArgb());
                Assert.Equal(files, Directory.GetFiles(Environment.CurrentDirectory));

                // a collapsed level-one node with children in a disabled tree: the plus sign's upright follows its box
                tree.Size = new Size(200, 100);
                tree.Enabled = false;
                System.Windows.Forms.TreeNode root = tree.Nodes.Add("root");
                System.Windows.Forms.TreeNode child = root.Nodes.Add("child");
                child.Nodes.Add("leaf");
                root.Expand();
                tree.CreateControl();
                // Worked for an Indent of 19: halfIndent is 29 and indent is 55, so the checked
                // pixel is at x = 14 - 3 + 55 - 29 = 37, two rows above the row's middle, and it
                // must be light gray.
                int height = tree.ItemHeight;
                int halfIndent = tree.Indent + 10;
                int indent = halfIndent * 2 - 3;
                using (Bitmap row = new Bitmap(200, height))
                using (Graphics rowGraphics = Graphics.FromImage(row))
                {
                    // child sits at level one under the expanded root and is collapsed with a
                    // child of its own, which gives it a plus box.
                    tree.DrawNodeNow(new System.Windows.Forms.DrawTreeNodeEventArgs(rowGraphics, child, new Rectangle(0, 0, 200, height), System.Windows.Forms.TreeNodeStates.Default));
                    Assert.Equal(Color.LightGray.ToArgb(), row.GetPixel((halfIndent >> 1) - 3 + indent - halfIndent, (height >> 1) - 2).ToArgb());
                }
            }
        }

        [Fact]
        public void BitmapRegion_PathCoversThePixelsUnlikeTheCorner()
        {
            using (Bitmap bitmap = new Bitmap(5, 2))
            {
                // Every pixel except the three red ones has the corner's color, and the path must
                // cover only the red ones.
                Color key = Color.FromArgb(255, 0, 0, 255);
                for (int x = 0; x < 5; x++)
                    for (int y = 0; y < 2; y++)
                        bitmap.SetPixel(x, y, key);
                bitmap.SetPixel(1, 0, Color.Red);
                bitmap.SetPixel(2, 0, Color.Red);
                bitmap.SetPixel(4, 1, Color.Red);
                using (GraphicsPath path = BitmapRegion.CalculateControlGraphicsPath(bitmap))
                {
                    // Each horizontal run becomes one rectangle of four points, so (1,0,2,1) and
                    // (4,1,1,1) give eight points. The point (3,0) shows that a run's right edge
                    // lies just past its last pixel.
                    Assert.Equal(new RectangleF(1, 0, 4, 2), path.GetBounds());
                    // one rectangle a run: (1,0,2,1) and (4,1,1,1)
                    Assert.Equal(8, path.PointCount);
                    Assert.Contains(new PointF(3, 0), path.PathPoints);
                    Assert.Contains(new PointF(4, 1), path.PathPoints);
                }
            }
        }
    }
}
