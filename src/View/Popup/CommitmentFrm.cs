using System;
using System.Drawing;
using System.Windows.Forms;
using GnntDIYForm;
using SYSCommon.Library;

namespace SysFrame.View.Popup
{
    /// <summary>
    /// 承诺书窗体：同意 → OK，不同意 → No
    /// </summary>
    public class CommitmentFrm : MyForm
    {
        private Panel panelMain;
        private TextBox txtCommitment;
        private CheckBox chbCommit;
        private Button btnAgree;
        private Button btnRefuse;

        public CommitmentFrm()
        {
            InitializeComponent();
            //不再显示的选择框
            chbCommit.Visible = Config.IsDisplayChbCommit;
            BackColor = SysColors.ShowDialogTopColor;
            panelMain.BackColor = SysColors.ShowDialogContentColor;
            txtCommitment.ForeColor = SysColors.ForeColor;
            chbCommit.ForeColor = SysColors.ForeColor;
            btnAgree.BackColor = SysColors.SureButtonBackColor;
            btnAgree.ForeColor = SysColors.ButtonForeColor;
            btnRefuse.BackColor = SysColors.CancelButtonBackColor;
            btnRefuse.ForeColor = SysColors.ButtonForeColor;
            MouseEnterBoxBackColor = SysColors.ButtonMouseMoveColor;
        }

        private void btnAgree_Click(object sender, EventArgs e)
        {
            //勾选后该用户不再弹出承诺书
            if (chbCommit.Visible && chbCommit.Checked)
            {
                Config.IsDisplayCommitday = Config.IsDisplayCommitday + Config.UserID + ";";
                Config.UpdateConfigInfo("Systems", "IsDisplayCommitday", Config.IsDisplayCommitday);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnRefuse_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.No;
            Close();
        }

        private void InitializeComponent()
        {
            this.panelMain = new Panel();
            this.txtCommitment = new TextBox();
            this.chbCommit = new CheckBox();
            this.btnAgree = new Button();
            this.btnRefuse = new Button();
            this.panelMain.SuspendLayout();
            this.SuspendLayout();
            this.panelMain.Controls.Add(this.txtCommitment);
            this.panelMain.Controls.Add(this.chbCommit);
            this.panelMain.Controls.Add(this.btnAgree);
            this.panelMain.Controls.Add(this.btnRefuse);
            this.panelMain.Dock = DockStyle.Bottom;
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new Size(460, 315);
            this.txtCommitment.Location = new Point(15, 12);
            this.txtCommitment.Multiline = true;
            this.txtCommitment.Name = "txtCommitment";
            this.txtCommitment.ReadOnly = true;
            this.txtCommitment.ScrollBars = ScrollBars.Vertical;
            this.txtCommitment.Size = new Size(430, 220);
            this.txtCommitment.Text = "本人承诺：已阅读并理解交易规则及风险提示，自愿参与交易，遵守交易市场的各项规定，"
                + "妥善保管交易账号和密码，并对使用本账号进行的全部操作承担责任。";
            this.chbCommit.AutoSize = true;
            this.chbCommit.Location = new Point(15, 242);
            this.chbCommit.Name = "chbCommit";
            this.chbCommit.Text = "以后不再显示";
            this.btnAgree.FlatStyle = FlatStyle.Flat;
            this.btnAgree.Location = new Point(130, 272);
            this.btnAgree.Name = "btnAgree";
            this.btnAgree.Size = new Size(90, 29);
            this.btnAgree.Text = "同意";
            this.btnAgree.Click += new EventHandler(this.btnAgree_Click);
            this.btnRefuse.FlatStyle = FlatStyle.Flat;
            this.btnRefuse.Location = new Point(240, 272);
            this.btnRefuse.Name = "btnRefuse";
            this.btnRefuse.Size = new Size(90, 29);
            this.btnRefuse.Text = "不同意";
            this.btnRefuse.Click += new EventHandler(this.btnRefuse_Click);
            this.ClientSize = new Size(460, 340);
            this.Controls.Add(this.panelMain);
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.IsResize = false;
            this.Name = "CommitmentFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "承诺书";
            this.panelMain.ResumeLayout(false);
            this.panelMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
