using System;
using System.Windows.Forms;

namespace SysFrame
{
    /// <summary>
    /// 自定义的MessageBox
    /// </summary>
    public partial class MessageBoxFrm : GnntDIYForm.MyForm
    {
        private string messageText;//消息提示文字


        /// <summary>
        /// The resource texts set by SetTextInfo are replaced in Load by the message and a fixed
        /// title.
        /// </summary>
        public MessageBoxFrm(string text)
        {
            InitializeComponent();
            this.messageText = text;
            this.SetTextInfo();
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        private void MessageBoxFrm_Load(object sender, EventArgs e)
        {
            this.SetControlColors();

            this.lbTitle.Text = this.messageText;
            // Stays true until one of the two button handlers clears it.
            MemoryData.GetInstance().IsShowMessageBox = true;
            this.Text = "提示";
            this.picIcon.BackgroundImage = System.Drawing.SystemIcons.Information.ToBitmap();
        }

        /// <summary>
        /// 设置语言包文本
        /// </summary>
        private void SetTextInfo()
        {
            this.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBox");
            this.lbTitle.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxLbTitle");
            this.btnConfirm.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxConfirm");
            this.btnCancel.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxCancel");
        }

        /// <summary>
        /// 设置窗体背景色
        /// </summary>
        private void SetControlColors()
        {
            this.BackColor = SYSCommon.Library.SysColors.ShowDialogTopColor;
            this.panelMessage.BackColor = SYSCommon.Library.SysColors.ShowDialogContentColor;
            this.lbTitle.ForeColor = SYSCommon.Library.SysColors.ForeColor;
            this.btnCancel.BackColor = SYSCommon.Library.SysColors.SureButtonBackColor;
            this.btnCancel.ForeColor = SYSCommon.Library.SysColors.ButtonForeColor;
            this.btnCancel.FlatAppearance.MouseOverBackColor = SYSCommon.Library.SysColors.SureButtonMouseMoveColor;
            this.btnCancel.FlatAppearance.MouseDownBackColor = SYSCommon.Library.SysColors.SureButtonBackColor;
            this.btnConfirm.BackColor = SYSCommon.Library.SysColors.CancelButtonBackColor;
            this.btnConfirm.ForeColor = SYSCommon.Library.SysColors.ButtonForeColor;
            this.btnConfirm.FlatAppearance.MouseOverBackColor = SYSCommon.Library.SysColors.CancelButtonMouseMoveColor;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = SYSCommon.Library.SysColors.CancelButtonMouseMoveColor;
            this.MouseEnterBoxBackColor = SYSCommon.Library.SysColors.ButtonMouseMoveColor;//调整窗体上容易移动时最大化最小化按钮背景颜色
        }

        /// <summary>
        /// 确定事件调用接口
        /// </summary>
        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // The click handler sets the result after the button's own DialogResult is applied, so
            // it decides what the caller sees.
            this.DialogResult = DialogResult.OK;
            MemoryData.GetInstance().IsShowMessageBox = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Callers get DialogResult.No here, not the Cancel set on the button in the designer.
            this.DialogResult = DialogResult.No;
            MemoryData.GetInstance().IsShowMessageBox = false;
            this.Close();
        }
    }
}
