namespace SysFrame.View.Popup
{
    partial class SelectSkinFrm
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
            this.pnlSkin = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // pnlSkin
            // 
            this.pnlSkin.Location = new System.Drawing.Point(1, 30);
            this.pnlSkin.Name = "pnlSkin";
            this.pnlSkin.Size = new System.Drawing.Size(313, 231);
            this.pnlSkin.TabIndex = 9;
            // 
            // SelectSkinFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 262);
            this.Controls.Add(this.pnlSkin);
            this.DIYMaximizeBox = false;
            this.DIYMinimizeBox = false;
            this.Name = "SelectSkinFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "设置皮肤";
            this.TitleFontColor = System.Drawing.Color.White;
            this.Load += new System.EventHandler(this.SelectSkinFrm_Load);
            this.Controls.SetChildIndex(this.pnlSkin, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlSkin;
    }
}
