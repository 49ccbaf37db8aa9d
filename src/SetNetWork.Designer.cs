namespace SysFrame
{
    partial class SetNetWork
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.BtOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.btApply = new System.Windows.Forms.Button();
            this.gbServerType = new System.Windows.Forms.GroupBox();
            this.rbServerTel = new System.Windows.Forms.RadioButton();
            this.rbServerNet = new System.Windows.Forms.RadioButton();
            this.btSetProxy = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cbRunMode = new System.Windows.Forms.ComboBox();
            this.gbServerType.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtOK
            // 
            this.BtOK.Location = new System.Drawing.Point(12, 150);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(75, 23);
            this.BtOK.TabIndex = 0;
            this.BtOK.Text = "确定11";
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(93, 150);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "取消11";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btApply
            // 
            this.btApply.Location = new System.Drawing.Point(174, 150);
            this.btApply.Name = "btApply";
            this.btApply.Size = new System.Drawing.Size(75, 23);
            this.btApply.TabIndex = 2;
            this.btApply.Text = "应用11";
            this.btApply.UseVisualStyleBackColor = true;
            this.btApply.Click += new System.EventHandler(this.btApply_Click);
            // 
            // gbServerType
            // 
            this.gbServerType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbServerType.Controls.Add(this.rbServerTel);
            this.gbServerType.Controls.Add(this.rbServerNet);
            this.gbServerType.Location = new System.Drawing.Point(12, 32);
            this.gbServerType.Name = "gbServerType";
            this.gbServerType.Size = new System.Drawing.Size(349, 99);
            this.gbServerType.TabIndex = 3;
            this.gbServerType.TabStop = false;
            this.gbServerType.Text = "服务器选择";
            // 
            // rbServerTel
            // 
            this.rbServerTel.AutoSize = true;
            this.rbServerTel.Location = new System.Drawing.Point(31, 31);
            this.rbServerTel.Name = "rbServerTel";
            this.rbServerTel.Size = new System.Drawing.Size(95, 16);
            this.rbServerTel.TabIndex = 1;
            this.rbServerTel.TabStop = true;
            this.rbServerTel.Text = "radioButton2";
            this.rbServerTel.UseVisualStyleBackColor = true;
            this.rbServerTel.CheckedChanged += new System.EventHandler(this.rbServerTel_CheckedChanged);
            // 
            // rbServerNet
            // 
            this.rbServerNet.AutoSize = true;
            this.rbServerNet.Location = new System.Drawing.Point(31, 66);
            this.rbServerNet.Name = "rbServerNet";
            this.rbServerNet.Size = new System.Drawing.Size(95, 16);
            this.rbServerNet.TabIndex = 0;
            this.rbServerNet.TabStop = true;
            this.rbServerNet.Text = "radioButton1";
            this.rbServerNet.UseVisualStyleBackColor = true;
            this.rbServerNet.CheckedChanged += new System.EventHandler(this.rbServerNet_CheckedChanged);
            // 
            // btSetProxy
            // 
            this.btSetProxy.Location = new System.Drawing.Point(255, 150);
            this.btSetProxy.Name = "btSetProxy";
            this.btSetProxy.Size = new System.Drawing.Size(107, 23);
            this.btSetProxy.TabIndex = 4;
            this.btSetProxy.Text = "213";
            this.btSetProxy.UseVisualStyleBackColor = true;
            this.btSetProxy.Click += new System.EventHandler(this.btSetProxy_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "运行模式";
            this.label1.Visible = false;
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // cbRunMode
            // 
            this.cbRunMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRunMode.FormattingEnabled = true;
            this.cbRunMode.Location = new System.Drawing.Point(88, 6);
            this.cbRunMode.Name = "cbRunMode";
            this.cbRunMode.Size = new System.Drawing.Size(121, 20);
            this.cbRunMode.TabIndex = 6;
            this.cbRunMode.Visible = false;
            this.cbRunMode.SelectedIndexChanged += new System.EventHandler(this.cbRunMode_SelectedIndexChanged);
            // 
            // SetNetWork
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(373, 186);
            this.Controls.Add(this.cbRunMode);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btSetProxy);
            this.Controls.Add(this.gbServerType);
            this.Controls.Add(this.btApply);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.BtOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetNetWork";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "12";
            this.Load += new System.EventHandler(this.SetNetWork_Load);
            this.gbServerType.ResumeLayout(false);
            this.gbServerType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btApply;
        private System.Windows.Forms.GroupBox gbServerType;
        private System.Windows.Forms.Button btSetProxy;
        private System.Windows.Forms.RadioButton rbServerTel;
        private System.Windows.Forms.RadioButton rbServerNet;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbRunMode;
    }
}
