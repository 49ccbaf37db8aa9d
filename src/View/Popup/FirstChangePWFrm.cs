using System;
using System.Drawing;
using System.Windows.Forms;
using GnntDIYForm;
using SYSCommon.Library;

namespace SysFrame.View.Popup
{
    /// <summary>
    /// 首次登录修改密码窗体：修改成功 → OK，不修改 → No
    /// </summary>
    public class FirstChangePWFrm : MyForm
    {
        private bool isChangeTradePWD;
        private readonly bool isChangeFundPWD;
        private Panel panelMain;
        private TextBox txtTradePwd;
        private TextBox txtTradePwdAgain;
        private TextBox txtFundPwd;
        private TextBox txtFundPwdAgain;
        private Label lblMessage;
        private Button btnConfirm;
        private Button btnCancel;

        public FirstChangePWFrm(bool IsChangeTradePWD, bool IsChangeFundPWD)
        {
            isChangeTradePWD = IsChangeTradePWD;
            isChangeFundPWD = IsChangeFundPWD;
            InitializeComponent();
            BackColor = SysColors.ShowDialogTopColor;
            panelMain.BackColor = SysColors.ShowDialogContentColor;
            panelMain.ForeColor = SysColors.ForeColor;
            btnConfirm.BackColor = SysColors.SureButtonBackColor;
            btnConfirm.ForeColor = SysColors.ButtonForeColor;
            btnCancel.BackColor = SysColors.CancelButtonBackColor;
            btnCancel.ForeColor = SysColors.ButtonForeColor;
            MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            if (isChangeTradePWD)
            {
                if (txtTradePwd.Text != txtTradePwdAgain.Text)
                {
                    lblMessage.Text = "两次输入的交易密码不一致！";
                    return;
                }
                if (!Config.FnIsDigitOrLetter(txtTradePwd.Text))
                {
                    lblMessage.Text = "交易密码须为" + Config.NewPaswordMinLength + "-" + Config.PaswordMaxLength + "位字母和数字的组合！";
                    return;
                }
            }
            if (isChangeFundPWD)
            {
                if (txtFundPwd.Text != txtFundPwdAgain.Text)
                {
                    lblMessage.Text = "两次输入的资金密码不一致！";
                    return;
                }
                if (!Config.ValidateFundPassword(txtFundPwd.Text))
                {
                    lblMessage.Text = "资金密码须为6位数字！";
                    return;
                }
            }
            //通过当前插件修改密码
            string message;
            try
            {
                if (isChangeTradePWD && !MemoryData.GetInstance().GetCurrentPlugin().ChangePassword(false, txtTradePwd.Text, out message))
                {
                    lblMessage.Text = message;
                    return;
                }
                //交易密码已修改：资金密码修改失败后再确定时不再重复修改
                isChangeTradePWD = false;
                txtTradePwd.Enabled = txtTradePwdAgain.Enabled = false;
                if (isChangeFundPWD && !MemoryData.GetInstance().GetCurrentPlugin().ChangePassword(true, txtFundPwd.Text, out message))
                {
                    lblMessage.Text = message;
                    return;
                }
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("修改密码出错：" + ex.Message);
                lblMessage.Text = "修改密码失败：" + ex.Message;
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        private TextBox AddPasswordRow(string text, int y, bool enabled)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(20, y + 4);
            label.Text = text;
            TextBox textBox = new TextBox();
            textBox.Location = new Point(130, y);
            textBox.Size = new Size(180, 23);
            textBox.UseSystemPasswordChar = true;
            textBox.Enabled = enabled;
            this.panelMain.Controls.Add(label);
            this.panelMain.Controls.Add(textBox);
            return textBox;
        }

        private void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.lblMessage = new Label();
            this.btnConfirm = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            this.panelMain.Dock = DockStyle.Bottom;
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(340, 235);
            this.txtTradePwd = AddPasswordRow("新交易密码：", 15, isChangeTradePWD);
            this.txtTradePwdAgain = AddPasswordRow("确认交易密码：", 50, isChangeTradePWD);
            this.txtFundPwd = AddPasswordRow("新资金密码：", 85, isChangeFundPWD);
            this.txtFundPwdAgain = AddPasswordRow("确认资金密码：", 120, isChangeFundPWD);
            this.lblMessage.ForeColor = Color.Red;
            this.lblMessage.Location = new Point(20, 152);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(300, 36);
            this.btnConfirm.FlatStyle = FlatStyle.Flat;
            this.btnConfirm.Location = new Point(70, 192);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(90, 29);
            this.btnConfirm.Text = "确定";
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Location = new Point(180, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(90, 29);
            this.btnCancel.Text = "不修改";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.panelMain.Controls.Add(this.lblMessage);
            this.panelMain.Controls.Add(this.btnConfirm);
            this.panelMain.Controls.Add(this.btnCancel);
            this.ClientSize = new Size(340, 260);
            this.Controls.Add(this.panelMain);
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.IsResize = false;
            this.Name = "FirstChangePWFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "首次登录请修改密码";
            this.ResumeLayout(false);
        }
    }
}
