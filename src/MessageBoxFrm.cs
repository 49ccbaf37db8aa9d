/*
 * A modal prompt with two buttons, whose message comes from the constructor argument. The
 * constructor applies the resource strings; Load then applies the colours, the caller's message
 * and the title, and sets the shared IsShowMessageBox flag. Each button sets a DialogResult and
 * clears that flag before closing the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SYSCommon;
using GnntDIYForm;
using SYSCommon.Library;

namespace SysFrame
{
    public partial class MessageBoxFrm : MyForm
    {
        /// <summary>
        /// Held until Load so that it can replace the label text that SetTextInfo takes from the
        /// resources.
        /// </summary>
        string messageText;
        public MessageBoxFrm(string text)
        {
            InitializeComponent();
            messageText = text;
            // Must run after InitializeComponent has created the controls. Its title and label
            // values are overwritten on Load, so only the button captions stay from the resources.
            SetTextInfo();
        }

        private void MessageBoxFrm_Load(object sender, EventArgs e)
        {
            SetControlColors();

            lbTitle.Text = messageText;
            // Set here and cleared by both button handlers, so code reading the shared flag sees
            // the prompt as open while it is displayed.
            MemoryData.GetInstance().IsShowMessageBox = true;
            this.Text = "提示";
            this.picIcon.BackgroundImage = SystemIcons.Information.ToBitmap();
        }

        /// <summary>
        /// 设置文本文字多语言
        /// </summary>
        private void SetTextInfo()
        {
            this.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBox");
            lbTitle.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxLbTitle");
            btnConfirm.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxConfirm");
            btnCancel.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_MessageBoxCancel");
        }

        /// <summary>
        /// 设置控件颜色
        /// </summary>
        private void SetControlColors()
        {
            this.BackColor = SysColors.ShowDialogTopColor;
            this.panelMessage.BackColor = SysColors.ShowDialogContentColor;

            lbTitle.ForeColor = SysColors.ForeColor;

            btnCancel.BackColor = SysColors.SureButtonBackColor;
            btnCancel.ForeColor = SysColors.ButtonForeColor;
            btnCancel.FlatAppearance.MouseOverBackColor = SysColors.SureButtonMouseMoveColor;
            btnCancel.FlatAppearance.MouseDownBackColor = SysColors.SureButtonBackColor;
            
            btnConfirm.BackColor = SysColors.CancelButtonBackColor;
            btnConfirm.ForeColor = SysColors.ButtonForeColor;

            btnConfirm.FlatAppearance.MouseOverBackColor = SysColors.CancelButtonMouseMoveColor;
            btnConfirm.FlatAppearance.MouseDownBackColor = SysColors.CancelButtonMouseMoveColor;

            this.MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Callers get OK from this button and No from btnCancel, and tell the two choices
            // apart by these values.
            this.DialogResult = DialogResult.OK;
            MemoryData.GetInstance().IsShowMessageBox = false;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            MemoryData.GetInstance().IsShowMessageBox = false;
            this.Close();
        }
    }
}
