/*
 * Shows a top-most confirmation dialog for leaving the system or, when built with a nonzero type,
 * for logging in to the trading system again. The constructor scales the font for screen DPI and
 * builds the controls. The Load handler then applies fonts, colors, localized text and a shared
 * layout table, starts a one-second timer and sets the shared IsShowExitTipFrm flag. Confirm, or
 * the countdown reaching zero, closes with DialogResult.OK; Cancel stops the timer and closes with
 * DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using OwnDrawControl.Zenvovel.Control.MyButton;
using ZenvovelDIYForm;
using System.Drawing;
using System.Collections.Generic;
using SYSCommon.Library;
using SYSCommon.Enum;
using SYSCommon;




namespace SysFrame.View.Popup
{
    public class ExitTipForm : MyForm
    {
        /// <summary>
        /// Zero selects the exit message in SetControlText; any other value selects the re-login
        /// message.
        /// </summary>
        private int exitType;

        private IContainer components;

        private Timer timer_close;

        private Panel panelMain;

        private ZenvovelButton btnCancel;

        private ZenvovelButton btnConfirm;

        private Label lblMessage;

        private Label lblTime;

        /// <summary>
        /// Seconds left before the dialog confirms itself; timer_close_Tick lowers it by one per
        /// tick.
        /// </summary>
        private int countDowntime = 30; //关闭时间 倒计时

        /// <summary>
        /// Read when the instance is created, before the constructor body runs; it maps control
        /// names to stored rectangles and is used by SetControlLayout.
        /// </summary>
        private Dictionary<string, Rectangle> exitFormControlsLayoutDic = MemoryData.GetInstance().ControlLayoutDic["exitForm"];

        public ExitTipForm(int type)
        {
            exitType = type;

            //处理高DPI下字体偏小的问题
            using (Graphics graphics = CreateGraphics())
                Font = new Font(Font.Name, Font.Size * 96 / graphics.DpiX,
                                             Font.Style, Font.Unit, Font.GdiCharSet, Font.GdiVerticalFont);
            // The form font was already multiplied by 96/DpiX, so 9pt at 120 DPI becomes 7.2pt;
            // controls built here that set no font of their own inherit it, and AutoScaleMode.None
            // stops WinForms from rescaling it.
            InitializeComponent();
        }

        #region 加载窗体
        private void ExitTipForm_Load(object sender, EventArgs e)
        {
            // An exception from any of the four setup calls is logged and the rest is skipped, so
            // the timer is not started and IsShowExitTipFrm is not set to true.
            try
            {
                #region 数据加载变量
                //加载控件字体
                SetControlFont();
                //加载控件颜色
                SetControlColors();
                //加载控件文字
                SetControlText();
                //加载控件位置
                SetControlLayout();
                #endregion
                // The countdown label is hidden, so each tick still updates its text but the user
                // never sees it.
                lblTime.Visible = false;
                timer_close.Start();
                MemoryData.GetInstance().IsShowExitTipFrm = true;
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error(ex.ToString());
            }
        }
        #endregion

        #region 设置控件文本
        private void SetControlText()
        {           
            Icon = CommonMemoryData.GetInstance().SysConfigInfo.SysIcon;
            Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_EF_ExitTip"); //退出提示
            btnCancel.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_EF_Cancel"); //取消
            btnCancel.TextAlign = ContentAlignment.MiddleCenter;           
            btnConfirm.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_EF_OK"); //确定
            btnConfirm.TextAlign = ContentAlignment.MiddleCenter;
            if (exitType == 0)
            {
                lblMessage.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_EF_Message"); //确定退出系统吗？
            }
            else
            {
                lblMessage.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_EF_MessageTwo"); //重新登陆交易系统吗
            }
        }
        #endregion

        #region 设置控件的字体
        private void SetControlFont()
        {
            bool isSmallOS = false;
            Graphics graphics = CreateGraphics();
            Font sysFont14 = SysFont.GetFont(EFontSize.ssFszXiaoSi, graphics);
            // Size is compared in the font's own unit; if the small font is 10 or less, both fonts
            // are enlarged, to 11 for the buttons and 12 for the labels.
            if (sysFont14.Size <= 10)
            {
                sysFont14 = new Font(sysFont14.Name, 11, sysFont14.Style, sysFont14.Unit);
                isSmallOS = true;
            }
            Font exitTipFormFont = SysFont.GetFont(EFontSize.ssFszXiHao, graphics);
            // The graphics object is only needed to obtain the two fonts, so it is released before
            // their sizes are adjusted.
            graphics.Dispose();
            if (isSmallOS)
            {
                exitTipFormFont = new Font(exitTipFormFont.Name, 12, exitTipFormFont.Style, exitTipFormFont.Unit);
            }
            lblMessage.Font = exitTipFormFont;
            lblTime.Font = exitTipFormFont;         
            btnConfirm.Font = sysFont14;
            btnCancel.Font = sysFont14;         
        }
        #endregion

        #region 设置控件颜色
        private void SetControlColors()
        {            
            BackColor = SysColors.ShowDialogTopColor;          
            panelMain.BackColor = SysColors.ShowDialogContentColor;           
            btnConfirm.ForeColor = SysColors.ForeColor;
            btnCancel.ForeColor = SysColors.ForeColor;
            lblMessage.ForeColor = SysColors.ForeColor;
            lblTime.ForeColor = SysColors.ExitTimeForColor;
            btnConfirm.BackColor = SysColors.SureButtonBackColor;
            btnConfirm.ForeColor = SysColors.ButtonForeColor;
            btnConfirm.FlatAppearance.MouseOverBackColor = SysColors.SureButtonMouseMoveColor;
            btnConfirm.FlatAppearance.MouseDownBackColor = SysColors.SureButtonBackColor;
            btnCancel.BackColor = SysColors.CancelButtonBackColor;
            btnCancel.ForeColor = SysColors.ButtonForeColor;
            btnCancel.FlatAppearance.MouseOverBackColor = SysColors.CancelButtonMouseMoveColor;
            btnCancel.FlatAppearance.MouseDownBackColor = SysColors.CancelButtonMouseMoveColor;
            MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
        }
        #endregion

        #region 设置控件的布局
        private void SetControlLayout()
        {
            //设置窗体布局
            Rectangle exitFormLayout = exitFormControlsLayoutDic[Name];
            // The form's own Name must be a key in the table; a missing key throws, and the Load
            // handler catches it.
            Width = exitFormLayout.Width;
            Height = exitFormLayout.Height;
            //设置面板布局
            Rectangle panelLayout = exitFormControlsLayoutDic[panelMain.Name];
            // The stored panel Height is subtracted rather than used as a size: a form height of
            // 250 with a stored 28 gives a 222 panel, docked to the bottom.
            panelMain.Height = Height - panelLayout.Height;
            //设置控件布局
            foreach (Control ctl in panelMain.Controls)
            {
                //设置控件布局
                if (exitFormControlsLayoutDic.ContainsKey(ctl.Name))
                {
                    // Only children with an entry are moved; the rest keep their designer
                    // positions.
                    Rectangle ctlLayout = exitFormControlsLayoutDic[ctl.Name];
                    ctl.Location = new Point(ctlLayout.X, ctlLayout.Y);
                    ctl.Size = new Size(ctlLayout.Width, ctlLayout.Height);
                }
            }
        }
        #endregion

        #region 倒计时
        private void timer_close_Tick(object sender, EventArgs e)
        {
            // The count drops before it is shown, so the first tick shows 0:29 and the 30th tick
            // reaches zero, about 30 seconds after Load.
            countDowntime--;
            lblTime.Text = "0:" + countDowntime;
            if (countDowntime == 0)
            {
                // Timing out gives the same result as pressing Confirm.
                DialogResult = DialogResult.OK;
                Close();
            }
        }
        #endregion

        #region 退出按钮
        private void btn_cancelclose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            timer_close.Stop();
            Close();
        }
        #endregion

        #region 退出
        private void btn_imclose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The timer is stopped before closing so the countdown cannot later confirm the
            // dialog.
            DialogResult = DialogResult.Cancel;
            timer_close.Stop();
            Close();
        }

        /// <summary>
        /// Runs on every close, whether by timeout or by either button, so the flag set in Load is
        /// reset.
        /// </summary>
        private void ExitTipForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //退出提示窗体设置成未显示
            MemoryData.GetInstance().IsShowExitTipFrm = false;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes timer_close, which was created inside it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// These are designer defaults; the Load handler replaces the text, colors and fonts and
        /// may replace the bounds. The 1000 ms timer interval makes each countdown step one second.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.timer_close = new Timer(this.components);
            this.panelMain = new Panel();
            this.btnCancel = new ZenvovelButton();
            this.btnConfirm = new ZenvovelButton();
            this.lblTime = new Label();
            this.lblMessage = new Label();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // timer_close
            // 
            this.timer_close.Interval = 1000;
            this.timer_close.Tick += new EventHandler(this.timer_close_Tick);
            // 
            // panelMain
            // 
            this.panelMain.BackColor = Color.FromArgb(174, 202, 238);
            this.panelMain.Controls.Add(this.btnCancel);
            this.panelMain.Controls.Add(this.btnConfirm);
            this.panelMain.Controls.Add(this.lblTime);
            this.panelMain.Controls.Add(this.lblMessage);
            this.panelMain.Dock = DockStyle.Bottom;
            this.panelMain.Location = new Point(1, 27);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(358, 222);
            this.panelMain.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.Angle = 2;
            this.btnCancel.BackColor = Color.FromArgb(54, 88, 141);
            this.btnCancel.BrushColorBottom = Color.Empty;
            this.btnCancel.BrushColorTop = Color.Blue;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FilletBackColor = Color.FromArgb(174, 202, 238);
            this.btnCancel.FilletRadius = 2;
            this.btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(54, 88, 141);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.ForeColor = Color.White;
            this.btnCancel.IsSpecialBackColor = false;
            this.btnCancel.Location = new Point(205, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 27);
            this.btnCancel.Style = OwnDrawControl.ControlStyleEnum.Fillet;
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消(&N)";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Angle = 0;
            this.btnConfirm.BackColor = Color.FromArgb(1, 31, 81);
            this.btnConfirm.BrushColorBottom = Color.Empty;
            this.btnConfirm.BrushColorTop = Color.Blue;
            this.btnConfirm.FilletBackColor = Color.FromArgb(174, 202, 238);
            this.btnConfirm.FilletRadius = 2;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = Color.FromArgb(1, 31, 81);
            this.btnConfirm.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            this.btnConfirm.FlatStyle = FlatStyle.Flat;
            this.btnConfirm.ForeColor = Color.White;
            this.btnConfirm.IsSpecialBackColor = false;
            this.btnConfirm.Location = new Point(75, 165);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(80, 27);
            this.btnConfirm.Style = OwnDrawControl.ControlStyleEnum.Fillet;
            this.btnConfirm.TabIndex = 5;
            this.btnConfirm.Text = "确定(&Y)";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = Color.Transparent;
            this.lblTime.Location = new Point(155, 90);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(29, 12);
            this.lblTime.TabIndex = 2;
            this.lblTime.Text = "0:30";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(118, 50);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(101, 12);
            this.lblMessage.TabIndex = 3;
            this.lblMessage.Text = "确定退出系统吗？";
            // 
            // ExitTipForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(360, 250);
            this.Controls.Add(this.panelMain);
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.ForeColor = Color.Black;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExitTipForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "退出提示";
            this.TitleFontColor = Color.White;
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.ExitTipForm_FormClosing);
            this.Load += new EventHandler(this.ExitTipForm_Load);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
