/*
 * Main window shown after logon. It builds a menu button for each selectable menu node and opens
 * the plugin windows behind a menu inside cached PopHQFrm windows. It also handles skin changes
 * and the current plugin's logon-elsewhere event. Program.Main reads IsRelogon after the window
 * closes to decide whether to show the logon dialog again. A close started by the user asks for
 * confirmation and closes the plugins; a close through CloseMainFrm skips the prompt and closes
 * plugins only when asked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using GnntDIYForm;
using PluginInterface.Interface;
using SYSCommon;
using SYSCommon.Library;
using SYSCommon.VO.CommonVO;
using SysFrame.Alpha;
using SysFrame.Service;
using SysFrame.View.Popup;

namespace SysFrame.View
{
    /// <summary>
    /// 主窗体：菜单（Nodes.xml）、皮肤、行情看板、退出
    /// </summary>
    public class MainFrm : MyForm
    {
        /// <summary>
        /// 插件名称 → 其行情弹出窗体
        /// </summary>
        private readonly Dictionary<string, PopHQFrm> popHQFrms = new Dictionary<string, PopHQFrm>();
        /// <summary>
        /// Kept so the LogonElsewhere handler can be removed from the same plugin when the window
        /// closes.
        /// </summary>
        private readonly IPlugin currentPlugin;
        /// <summary>
        /// Set by CloseMainFrm so FormClosing skips the exit prompt.
        /// </summary>
        private bool isClosingConfirmed;
        private CustomSplitContainer splitMain;
        private MyAlphaPanel panelMenu;
        private Label lblUserInfo;
        private Button btnSkin;
        private Button btnMarketBoard;

        /// <summary>
        /// 账号在其他客户端登录后选择重新登录
        /// </summary>
        public bool IsRelogon { get; private set; }

        public MainFrm()
        {
            InitializeComponent();
            TitleFontColor = SysColors.FormTopForColor;
            BackColor = SysColors.FormTopBackColor;
            splitMain.Panel2.BackColor = SysColors.ShowDialogContentColor;
            lblUserInfo.ForeColor = SysColors.ForeColor;
            MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
            Icon = CommonMemoryData.GetInstance().SysConfigInfo.SysIcon;
            Text = "交易客户端 - " + Config.UserID;
            lblUserInfo.Text = "用户：" + Config.UserID + "    交易模块：" + MemoryData.GetInstance().CurrentPluginName;
            LoadMenu();
            // Requires the plugin chosen at logon to be loaded, since its event is subscribed on
            // the next line.
            currentPlugin = MemoryData.GetInstance().GetCurrentPlugin();
            currentPlugin.LogonElsewhere += Plugin_LogonElsewhere;
        }

        /// <summary>
        /// 按 Nodes.xml 生成菜单按钮
        /// </summary>
        private void LoadMenu()
        {
            // Buttons stack 50 pixels apart starting at 10, so the first three sit at 10, 60 and
            // 110, leaving 10 pixels between 40-pixel buttons; the order follows DicMenuItem's
            // enumeration.
            int y = 10;
            foreach (MenuItemPropertyVO menuItem in MenuService.DicMenuItem.Values)
            {
                if (!menuItem.IsSelectableNode)
                    continue;
                Button button = new Button();
                // The menu name is kept as the button name and later used to look up icons and
                // plugins.
                button.Name = menuItem.Name;
                button.Text = menuItem.Text;
                button.FlatStyle = FlatStyle.Flat;
                button.ForeColor = SysColors.ButtonForeColor;
                button.BackColor = SysColors.SureButtonBackColor;
                button.ImageAlign = ContentAlignment.MiddleLeft;
                button.Image = LoadImage(MenuService.GetImageIcoPathByMenuName(menuItem.Name));
                button.Location = new Point(10, y);
                button.Size = new Size(150, 40);
                new ToolTip().SetToolTip(button, menuItem.ToolTip);
                button.Click += new EventHandler(MenuButton_Click);
                panelMenu.Controls.Add(button);
                y += 50;
            }
        }

        private static Image LoadImage(string path)
        {
            // Returns null for an empty path or a missing file, leaving the button without an
            // image.
            return !string.IsNullOrEmpty(path) && File.Exists(path) ? new Bitmap(path) : null;
        }

        /// <summary>
        /// 选中菜单：显示其插件的窗口
        /// </summary>
        private void MenuButton_Click(object sender, EventArgs e)
        {
            Button selected = (Button)sender;
            // Every control in panelMenu was added by LoadMenu as a Button, which the cast relies
            // on; the clicked button gets its selected icon and the others their normal icon.
            foreach (Control control in panelMenu.Controls)
                ((Button)control).Image = LoadImage(control == selected
                    ? MenuService.GetSelectImageIcoPathByMenuName(control.Name)
                    : MenuService.GetImageIcoPathByMenuName(control.Name));
            // A menu can name several plugins; empty names are skipped, and plugins that are not
            // loaded are logged and skipped.
            foreach (string pluginName in MenuService.GetPluginNameByMenuName(selected.Name))
            {
                if (string.IsNullOrEmpty(pluginName))
                    continue;
                IPlugin plugin = PluginService.GetPlugin(pluginName);
                if (plugin == null)
                {
                    MemoryData.GetInstance().SysFrameLogger.Error("菜单" + selected.Name + "的插件" + pluginName + "未加载");
                    continue;
                }
                PopHQFrm popHQFrm;
                // Each plugin's window is wrapped once in a PopHQFrm and reused on later clicks.
                if (!popHQFrms.TryGetValue(pluginName, out popHQFrm))
                {
                    popHQFrm = new PopHQFrm(plugin.GetMainForm(), pluginName);
                    popHQFrms.Add(pluginName, popHQFrm);
                }
                MemoryData.GetInstance().IsPopHQFrm = true;
                popHQFrm.Show();
                popHQFrm.Activate();
            }
        }

        private void btnSkin_Click(object sender, EventArgs e)
        {
            using (SelectSkinFrm selectSkinFrm = new SelectSkinFrm())
                selectSkinFrm.ShowDialog(this);
            //选择立即生效时重启客户端
            if (MemoryData.GetInstance().IsStartSysFrame)
                CloseMainFrm(true);
        }

        private void btnMarketBoard_Click(object sender, EventArgs e)
        {
            new PopupService().DisplayMarketBoard();
        }

        /// <summary>
        /// 插件报告账号已在其他客户端登录（插件线程）
        /// </summary>
        private void Plugin_LogonElsewhere(object sender, EventArgs e)
        {
            // The event may arrive on a plugin thread, so the dialog is posted to the UI thread.
            MemoryData.GetInstance().SynchContext.Post(new SendOrPostCallback(ShowLogonElsewhere), null);
        }

        private void ShowLogonElsewhere(object state)
        {
            using (MessageBoxFrm messageBoxFrm = new MessageBoxFrm("您的账号已在其他客户端登录！确定退出程序，取消返回登录界面。"))
            {
                //确定退出程序，取消回到登录窗体
                IsRelogon = messageBoxFrm.ShowDialog(this) != DialogResult.OK;
            }
            // OK means exit: the plugins are closed and the logon loop ends. Any other result
            // keeps the plugins open and sets IsRelogon, so Program.Main shows the logon dialog
            // again.
            CloseMainFrm(!IsRelogon);
        }

        private void CloseMainFrm(bool isClosePlugins)
        {
            // Set before Close so FormClosing treats this as an already confirmed close.
            isClosingConfirmed = true;
            if (isClosePlugins)
                PluginService.ClosePlugins();
            Close();
        }

        private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isClosingConfirmed)
            {
                // DisplayExit returning false cancels the close and keeps the window open.
                if (!PopupService.DisplayExit(0))
                {
                    e.Cancel = true;
                    return;
                }
                PluginService.ClosePlugins();
            }
            // Runs for every close that goes ahead; the PopHQFrm windows are hidden rather than
            // closed.
            currentPlugin.LogonElsewhere -= Plugin_LogonElsewhere;
            MemoryData.GetInstance().IsLogoned = false;
            foreach (PopHQFrm popHQFrm in popHQFrms.Values)
                popHQFrm.Hide();
        }

        /// <summary>
        /// The split container gives the left 170 pixels to the menu panel, which LoadMenu fills.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitMain = new CustomSplitContainer();
            this.panelMenu = new MyAlphaPanel();
            this.lblUserInfo = new Label();
            this.btnSkin = new Button();
            this.btnMarketBoard = new Button();
            this.splitMain.Panel1.SuspendLayout();
            this.splitMain.Panel2.SuspendLayout();
            this.splitMain.SuspendLayout();
            this.SuspendLayout();
            this.splitMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitMain.Location = new Point(1, 25);
            this.splitMain.Name = "splitMain";
            this.splitMain.Size = new Size(898, 574);
            this.splitMain.SplitterDistance = 170;
            this.splitMain.Panel1.Controls.Add(this.panelMenu);
            this.splitMain.Panel2.Controls.Add(this.lblUserInfo);
            this.splitMain.Panel2.Controls.Add(this.btnSkin);
            this.splitMain.Panel2.Controls.Add(this.btnMarketBoard);
            this.panelMenu.BackColor = Color.FromArgb(38, 64, 110);
            this.panelMenu.Dock = DockStyle.Fill;
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Opacity = 60;
            this.lblUserInfo.AutoSize = true;
            this.lblUserInfo.Location = new Point(20, 20);
            this.lblUserInfo.Name = "lblUserInfo";
            this.btnSkin.Location = new Point(20, 60);
            this.btnSkin.Name = "btnSkin";
            this.btnSkin.Size = new Size(100, 30);
            this.btnSkin.Text = "皮肤设置";
            this.btnSkin.Click += new EventHandler(this.btnSkin_Click);
            this.btnMarketBoard.Location = new Point(130, 60);
            this.btnMarketBoard.Name = "btnMarketBoard";
            this.btnMarketBoard.Size = new Size(100, 30);
            this.btnMarketBoard.Text = "行情看板";
            this.btnMarketBoard.Click += new EventHandler(this.btnMarketBoard_Click);
            this.ClientSize = new Size(900, 600);
            this.Controls.Add(this.splitMain);
            this.MinimumSize = new Size(600, 400);
            this.Name = "MainFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.MainFrm_FormClosing);
            this.splitMain.Panel1.ResumeLayout(false);
            this.splitMain.Panel2.ResumeLayout(false);
            this.splitMain.Panel2.PerformLayout();
            this.splitMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
