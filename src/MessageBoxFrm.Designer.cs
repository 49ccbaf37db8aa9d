namespace SysFrame
{
    partial class MessageBoxFrm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panelMessage = new System.Windows.Forms.Panel();
            this.btnCancel = new OwnDrawControl.Gnnt.Control.MyButton.GnntButton();
            this.btnConfirm = new OwnDrawControl.Gnnt.Control.MyButton.GnntButton();
            this.lbTitle = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.panelMessage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMessage
            // 
            this.panelMessage.Controls.Add(this.btnCancel);
            this.panelMessage.Controls.Add(this.btnConfirm);
            this.panelMessage.Controls.Add(this.lbTitle);
            this.panelMessage.Controls.Add(this.picIcon);
            this.panelMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelMessage.Location = new System.Drawing.Point(1, 28);
            this.panelMessage.Name = "panelMessage";
            this.panelMessage.Size = new System.Drawing.Size(401, 136);
            this.panelMessage.TabIndex = 9;
            // 
            // btnCancel
            // 
            this.btnCancel.Angle = 2;
            this.btnCancel.BackColor = System.Drawing.Color.FromArgb(54, 88, 141);
            this.btnCancel.BrushColorBottom = System.Drawing.Color.Empty;
            this.btnCancel.BrushColorTop = System.Drawing.Color.Blue;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FilletBackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FilletRadius = 2;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(54, 88, 141);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.IsSpecialBackColor = false;
            this.btnCancel.Location = new System.Drawing.Point(99, 97);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 23);
            this.btnCancel.Style = OwnDrawControl.ControlStyleEnum.Blue;
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "重新登录";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnConfirm
            // 
            this.btnConfirm.Angle = 0;
            this.btnConfirm.BackColor = System.Drawing.Color.FromArgb(1, 31, 81);
            this.btnConfirm.BrushColorBottom = System.Drawing.Color.Empty;
            this.btnConfirm.BrushColorTop = System.Drawing.Color.Blue;
            this.btnConfirm.FilletBackColor = System.Drawing.SystemColors.Control;
            this.btnConfirm.FilletRadius = 2;
            this.btnConfirm.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(1, 31, 81);
            this.btnConfirm.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.Control;
            this.btnConfirm.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnConfirm.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnConfirm.ForeColor = System.Drawing.Color.White;
            this.btnConfirm.IsSpecialBackColor = false;
            this.btnConfirm.Location = new System.Drawing.Point(232, 97);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new System.Drawing.Size(70, 23);
            this.btnConfirm.Style = OwnDrawControl.ControlStyleEnum.Blue;
            this.btnConfirm.TabIndex = 6;
            this.btnConfirm.Text = "退出系统";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new System.EventHandler(this.btnConfirm_Click);
            // 
            // lbTitle
            // 
            this.lbTitle.BackColor = System.Drawing.Color.Transparent;
            this.lbTitle.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTitle.ForeColor = System.Drawing.Color.Red;
            this.lbTitle.Location = new System.Drawing.Point(100, 34);
            this.lbTitle.Name = "lbTitle";
            this.lbTitle.Size = new System.Drawing.Size(245, 40);
            this.lbTitle.TabIndex = 1;
            this.lbTitle.Text = "你的账号在其他地方登陆,如不是你本人操作,请及时修改密码！";
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(55, 36);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 0;
            this.picIcon.TabStop = false;
            // 
            // MessageBoxFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(403, 165);
            this.Controls.Add(this.panelMessage);
            this.DIYCloseBox = false;
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.IsResize = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBoxFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.TitleFontColor = System.Drawing.Color.White;
            this.Load += new System.EventHandler(this.MessageBoxFrm_Load);
            this.Controls.SetChildIndex(this.panelMessage, 0);
            this.panelMessage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelMessage;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lbTitle;
        private OwnDrawControl.Gnnt.Control.MyButton.GnntButton btnConfirm;
        private OwnDrawControl.Gnnt.Control.MyButton.GnntButton btnCancel;
    }
}
