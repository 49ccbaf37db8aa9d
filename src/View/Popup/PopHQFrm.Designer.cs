namespace SysFrame.View.Popup
{
    partial class PopHQFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.panelHQ = new OwnDrawControl.Gnnt.Control.MyPanel.MyPanel();
            this.SuspendLayout();
            // 
            // panelHQ
            // 
            this.panelHQ.Alpha = 255;
            this.panelHQ.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHQ.BorderColor = System.Drawing.Color.Empty;
            this.panelHQ.Location = new System.Drawing.Point(4, 32);
            this.panelHQ.MouseMoveColor = System.Drawing.Color.Empty;
            this.panelHQ.Name = "panelHQ";
            this.panelHQ.Size = new System.Drawing.Size(929, 590);
            this.panelHQ.TabIndex = 9;
            // 
            // PopHQFrm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(53)))), ((int)(((byte)(53)))), ((int)(((byte)(53)))));
            this.ClientSize = new System.Drawing.Size(937, 623);
            this.Controls.Add(this.panelHQ);
            this.DoubleBig = true;
            this.IsResize = false;
            this.MinimumSize = new System.Drawing.Size(937, 623);
            this.Name = "PopHQFrm";
            this.SetSize = true;
            this.ShowIcon = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "报价行情";
            this.TitleFontColor = System.Drawing.Color.White;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PopHQFrm_FormClosing);
            this.Load += new System.EventHandler(this.PopHQFrm_Load);
            this.Controls.SetChildIndex(this.panelHQ, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private OwnDrawControl.Gnnt.Control.MyPanel.MyPanel panelHQ;
    }
}
