/*
 * Logon dialog that collects user, password and trading module and runs the logon and
 * device-binding requests on background services. It closes with DialogResult.OK only after every
 * post-logon step succeeds, which is what Program.Main waits for. Results come back on other
 * threads and are posted to the UI thread through MemoryData.SynchContext. Plugins load in the
 * background, so a 300 ms timer keeps refreshing the module list until a module appears, and
 * remembered users come from ReadTxt as user|||module entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GnntDIYForm;
using PluginInterface;
using PluginInterface.Interface;
using SYSCommon;
using SYSCommon.Library;
using SYSCommon.VO.CommonVO;
using SYSCommon.VO.ProtocolVO.CommonRequestVO;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using SysFrame.Service;
using SysFrame.View.Popup;

namespace SysFrame.View
{
    /// <summary>
    /// 登录窗体
    /// </summary>
    public class LogonFrm : MyForm, SpeedLoginInfo
    {
        /// <summary>
        /// Source of the remembered user|||module entries, read again by SelectUserModule whenever
        /// the selected user changes.
        /// </summary>
        private readonly ReadTxt readTxt = new ReadTxt();
        private Panel panelMain;
        private ComboBox cbModule;
        private ComboBox cbUserID;
        private TextBox txtPassword;
        private Label lblMessage;
        private Button btnLogon;
        private Button btnSetNetWork;
        private Button btnTestSpeed;
        private Button btnAccountOnline;
        /// <summary>
        /// Enabled by RefreshModules only while no module is listed.
        /// </summary>
        private System.Windows.Forms.Timer timerModule;

        public LogonFrm()
        {
            InitializeComponent();
            BackColor = SysColors.ShowDialogTopColor;
            panelMain.BackColor = SysColors.ShowDialogContentColor;
            panelMain.ForeColor = SysColors.ForeColor;
            btnLogon.BackColor = SysColors.SureButtonBackColor;
            btnLogon.ForeColor = SysColors.ButtonForeColor;
            MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
            Icon = CommonMemoryData.GetInstance().SysConfigInfo.SysIcon;
            //记住的用户：用户名|||登录模块
            List<string> users = readTxt.ReadID();
            if (users != null)
            {
                // Adds entries from last to first, so the last stored entry becomes item 0 and is
                // selected; that selection fires SelectUserModule, possibly before any module is
                // loaded.
                for (int i = users.Count - 1; i >= 0; i--)
                    cbUserID.Items.Add(users[i].Split(new string[] { "|||" }, StringSplitOptions.None)[0]);
                if (cbUserID.Items.Count > 0)
                    cbUserID.SelectedIndex = 0;
            }
            RefreshModules();
        }

        /// <summary>
        /// 已加载的登录模块（插件异步加载，未加载完时定时刷新）
        /// </summary>
        private void RefreshModules()
        {
            List<AvailablePlugin> plugins;
            // Takes a snapshot while holding the collection's lock, then walks the copy, so the
            // background loader can keep adding plugins meanwhile.
            lock (Global.Plugins.AvailablePlugins)
            {
                plugins = new List<AvailablePlugin>(Global.Plugins.AvailablePlugins);
            }
            foreach (AvailablePlugin plugin in plugins)
            {
                // Only plugins marked as logon modules are listed, each name once even across
                // repeated refreshes.
                if (plugin.Instance.IsLogonModule && !cbModule.Items.Contains(plugin.Instance.Name))
                    cbModule.Items.Add(plugin.Instance.Name);
            }
            // The user's module is picked only when nothing is selected yet, so a refresh never
            // overrides the user's choice.
            if (cbModule.SelectedIndex < 0 && cbModule.Items.Count > 0)
                SelectUserModule();
            // The timer stops once any module is listed; later plugins are picked up when the list
            // drops down, on logon or on a speed test.
            timerModule.Enabled = cbModule.Items.Count == 0;
        }

        /// <summary>
        /// 选择用户上次登录的模块
        /// </summary>
        private void SelectUserModule()
        {
            List<string> users = readTxt.ReadID();
            string module = null;
            if (users != null)
                foreach (string user in users)
                {
                    string[] info = user.Split(new string[] { "|||" }, StringSplitOptions.None);
                    // The loop does not stop at a match, so the last entry for the current user
                    // decides the module.
                    if (info[0] == cbUserID.Text && info.Length > 1)
                        module = info[1];
                }
            int index = module == null ? -1 : cbModule.Items.IndexOf(module);
            // Example: stored module M2 with items M1, M2 gives index 1. If the stored module is
            // not loaded, index is -1 and an existing selection is kept; with no selection,
            // Math.Max turns it into item 0.
            if (cbModule.Items.Count > 0 && (index >= 0 || cbModule.SelectedIndex < 0))
                cbModule.SelectedIndex = Math.Max(0, index);
        }

        /// <summary>
        /// Refreshes the modules and selects name only when it is listed; a null, empty or unknown
        /// name leaves the current selection.
        /// </summary>
        public void comboBoxLoginRefresh(string name)
        {
            RefreshModules();
            if (!string.IsNullOrEmpty(name) && cbModule.Items.Contains(name))
                cbModule.SelectedItem = name;
        }

        private void btnLogon_Click(object sender, EventArgs e)
        {
            // Refreshes first so a module loaded since the last tick can be chosen.
            RefreshModules();
            if (string.IsNullOrEmpty(cbUserID.Text.Trim()))
            {
                lblMessage.Text = "请输入用户名！";
                return;
            }
            if (string.IsNullOrEmpty(txtPassword.Text))
            {
                lblMessage.Text = "请输入密码！";
                return;
            }
            if (cbModule.SelectedItem == null)
            {
                lblMessage.Text = "请选择交易模块！";
                return;
            }
            lblMessage.Text = "正在登录……";
            // Stops a second request while one is pending; ManageLogonResult enables the button
            // again.
            btnLogon.Enabled = false;
            // Set before the request so MemoryData.GetCurrentPlugin resolves to the chosen module
            // from here on.
            MemoryData.GetInstance().CurrentPluginName = cbModule.SelectedItem.ToString();
            LogonInfoVO logonInfoVO = new LogonInfoVO();
            logonInfoVO.UserID = cbUserID.Text.Trim();
            logonInfoVO.Password = txtPassword.Text;
            new LogonService().LogonByAsync(logonInfoVO, new WaitCallback(LogonCallBack));
        }

        private void LogonCallBack(object state)
        {
            // Post queues ManageLogonResult on the UI thread and returns at once, because controls
            // must not be touched from the service's thread.
            MemoryData.GetInstance().SynchContext.Post(new SendOrPostCallback(ManageLogonResult), state);
        }

        /// <summary>
        /// 处理登录结果（界面线程）
        /// </summary>
        private void ManageLogonResult(object state)
        {
            LogonResultInfoVO resultVO = (LogonResultInfoVO)state;
            // Re-enabled on both outcomes, so a failed or cancelled logon can be retried in the
            // same dialog.
            btnLogon.Enabled = true;
            if (!resultVO.IsLogonSuccess)
            {
                lblMessage.Text = string.IsNullOrEmpty(resultVO.ResultInfo) ? "登录失败！" : resultVO.ResultInfo;
                return;
            }
            lblMessage.Text = string.Empty;
            string userID = cbUserID.Text.Trim();
            string userInfo = userID + "|||" + cbModule.SelectedItem + ";";
            readTxt.DeleteData(userInfo);
            readTxt.InsertTxt(userInfo);
            Config.UserID = userID;
            // Set before the post-logon steps; each step that cancels calls EndLogon, which sets
            // it back to false.
            MemoryData.GetInstance().IsLogoned = true;

            //登录后：资金池、承诺书、首次修改密码、设备绑定
            Config.GetPoolNumber();
            if (!PopupService.DisplayCommit())
            {
                EndLogon("未同意承诺书，已取消登录。");
                return;
            }
            UserLogonedInfoVO logonedInfo = CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo;
            // A password change is demanded only when both the client configuration and the
            // server's logon info ask for it.
            bool isChangeTradePWD = Config.IsChangeFirstPwd && logonedInfo.IsChangeTradePwd;
            bool isChangeFundPWD = Config.IsChangeFirstFundPwd && logonedInfo.IsChangeFundPwd;
            // Both flags go to one dialog; if it returns false, the logon ends.
            if ((isChangeTradePWD || isChangeFundPWD) && !PopupService.DisplayChangePW(isChangeTradePWD, isChangeFundPWD))
            {
                EndLogon("首次登录须修改密码，已取消登录。");
                return;
            }
            SubmissionEquipmentRequestVO requestVO = new SubmissionEquipmentRequestVO();
            requestVO.UserID = userID;
            using (BindEquipmentFrm bindEquipmentFrm = new BindEquipmentFrm())
                requestVO.DeviceID = bindEquipmentFrm.GetMacAddress();
            // Continues in ManageSubmissionEquipmentResult once the answer arrives; the dialog
            // stays open meanwhile.
            new SubmissionEquipmentService().SubmissionEquipmentAsync(requestVO, new WaitCallback(SubmissionEquipmentCallBack));
        }

        private void SubmissionEquipmentCallBack(object state)
        {
            MemoryData.GetInstance().SynchContext.Post(new SendOrPostCallback(ManageSubmissionEquipmentResult), state);
        }

        /// <summary>
        /// 本机未绑定时绑定设备，然后提示上次登录信息并进入主窗体
        /// </summary>
        private void ManageSubmissionEquipmentResult(object state)
        {
            SubmissionEquipmentResponseVO responseVO = state as SubmissionEquipmentResponseVO;
            // A null state means the request produced no response and is reported as a timeout; a
            // negative RetCode shows the server's message.
            if (responseVO == null || responseVO.Result.RetCode < 0)
            {
                EndLogon(responseVO == null ? "网络连接超时" : responseVO.Result.RetMessage);
                return;
            }
            // Only an unbound machine shows the bind dialog; any result other than OK ends the
            // logon.
            if (!responseVO.IsBound)
            {
                using (BindEquipmentFrm bindEquipmentFrm = new BindEquipmentFrm())
                {
                    if (bindEquipmentFrm.ShowDialog(this) != DialogResult.OK)
                    {
                        EndLogon("本机未绑定，已取消登录。");
                        return;
                    }
                }
            }
            PopupService.ShowLogonInfo(Config.IsDisplayLastIP);
            // OK makes the ShowDialog call in Program.Main return OK, which leads to MainFrm.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Keeps the dialog open with the message so the user can try again; the remembered user
        /// entry written earlier is kept.
        /// </summary>
        private void EndLogon(string message)
        {
            MemoryData.GetInstance().IsLogoned = false;
            lblMessage.Text = message;
        }

        private void btnSetNetWork_Click(object sender, EventArgs e)
        {
            using (SetNetWork setNetWork = new SetNetWork())
                setNetWork.ShowDialog(this);
        }

        private void btnTestSpeed_Click(object sender, EventArgs e)
        {
            RefreshModules();
            if (cbModule.SelectedItem == null)
            {
                lblMessage.Text = "请选择交易模块！";
                return;
            }
            Dictionary<string, string> pluginNames = new Dictionary<string, string>();
            // Each listed module maps to its own name.
            foreach (object module in cbModule.Items)
                pluginNames[module.ToString()] = module.ToString();
            IPlugin plugin = PluginService.GetPlugin(cbModule.SelectedItem.ToString());
            TestSpeedForm testSpeedForm = new TestSpeedForm(this, plugin, pluginNames);
            testSpeedForm.ShowDialog(this);
            Enabled = true; // Mono leaves the owner disabled when a modal form closes itself with Dispose, as TestSpeedForm does
        }

        private void btnAccountOnline_Click(object sender, EventArgs e)
        {
            PopupService.AccountOnline();
        }

        private void cbUserID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a remembered user switches the module to the one stored for that user.
            SelectUserModule();
        }

        /// <summary>
        /// The 4-pixel offset lines each label up with the control placed at the same y.
        /// </summary>
        private Label AddLabel(string text, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(30, y + 4);
            label.Text = text;
            this.panelMain.Controls.Add(label);
            return label;
        }

        /// <summary>
        /// Opening the module list and each 300 ms timer tick both call RefreshModules; Enter
        /// triggers the logon button through AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.cbModule = new ComboBox();
            this.cbUserID = new ComboBox();
            this.txtPassword = new TextBox();
            this.lblMessage = new Label();
            this.btnLogon = new Button();
            this.btnSetNetWork = new Button();
            this.btnTestSpeed = new Button();
            this.btnAccountOnline = new Button();
            this.timerModule = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            this.panelMain.Dock = DockStyle.Bottom;
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(380, 255);
            AddLabel("交易模块：", 20);
            AddLabel("用户名：", 60);
            AddLabel("密码：", 100);
            this.cbModule.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbModule.Location = new Point(120, 20);
            this.cbModule.Name = "cbModule";
            this.cbModule.Size = new Size(220, 23);
            this.cbModule.DropDown += new EventHandler((sender, e) => RefreshModules());
            this.cbUserID.Location = new Point(120, 60);
            this.cbUserID.Name = "cbUserID";
            this.cbUserID.Size = new Size(220, 23);
            this.cbUserID.SelectedIndexChanged += new EventHandler(this.cbUserID_SelectedIndexChanged);
            this.txtPassword.Location = new Point(120, 100);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(220, 23);
            this.txtPassword.UseSystemPasswordChar = true;
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(30, 132);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(320, 36);
            this.btnLogon.FlatStyle = FlatStyle.Flat;
            this.btnLogon.Location = new Point(120, 172);
            this.btnLogon.Name = "btnLogon";
            this.btnLogon.Size = new Size(140, 30);
            this.btnLogon.Text = "登 录";
            this.btnLogon.Click += new EventHandler(this.btnLogon_Click);
            this.btnSetNetWork.Location = new Point(30, 215);
            this.btnSetNetWork.Name = "btnSetNetWork";
            this.btnSetNetWork.Size = new Size(100, 27);
            this.btnSetNetWork.Text = "网络设置";
            this.btnSetNetWork.Click += new EventHandler(this.btnSetNetWork_Click);
            this.btnTestSpeed.Location = new Point(140, 215);
            this.btnTestSpeed.Name = "btnTestSpeed";
            this.btnTestSpeed.Size = new Size(100, 27);
            this.btnTestSpeed.Text = "网络测速";
            this.btnTestSpeed.Click += new EventHandler(this.btnTestSpeed_Click);
            this.btnAccountOnline.Location = new Point(250, 215);
            this.btnAccountOnline.Name = "btnAccountOnline";
            this.btnAccountOnline.Size = new Size(100, 27);
            this.btnAccountOnline.Text = "在线开户";
            this.btnAccountOnline.Click += new EventHandler(this.btnAccountOnline_Click);
            this.timerModule.Interval = 300;
            this.timerModule.Tick += new EventHandler((sender, e) => RefreshModules());
            this.panelMain.Controls.Add(this.cbModule);
            this.panelMain.Controls.Add(this.cbUserID);
            this.panelMain.Controls.Add(this.txtPassword);
            this.panelMain.Controls.Add(this.lblMessage);
            this.panelMain.Controls.Add(this.btnLogon);
            this.panelMain.Controls.Add(this.btnSetNetWork);
            this.panelMain.Controls.Add(this.btnTestSpeed);
            this.panelMain.Controls.Add(this.btnAccountOnline);
            this.AcceptButton = this.btnLogon;
            this.ClientSize = new Size(380, 280);
            this.Controls.Add(this.panelMain);
            this.DIYMaximizeBox = false;
            this.IsResize = false;
            this.Name = "LogonFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "用户登录";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The timer is not part of a components container, so it is disposed here to stop its
        /// ticks.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timerModule.Dispose();
            base.Dispose(disposing);
        }
    }
}
