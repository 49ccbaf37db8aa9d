using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace SysFrame
{
    partial class TestSpeedForm
    {
        private IContainer components = null;
        private PictureBox picBoxHead;
        private Panel pnlMain;
        private Button btnTest;
        private ListBox listBoxServerSpeed;
        private Button buttonExit;
        private Button button;
        private Label label1;
        private Label labelTitleSpeed;
        private ToolStrip toolStripButtons;
        private Label labelNetInfo;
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
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(TestSpeedForm));
            this.pnlMain = new System.Windows.Forms.Panel();
            this.toolStripButtons = new System.Windows.Forms.ToolStrip();
            this.label1 = new System.Windows.Forms.Label();
            this.labelTitleSpeed = new System.Windows.Forms.Label();
            this.labelNetInfo = new System.Windows.Forms.Label();
            this.listBoxServerSpeed = new System.Windows.Forms.ListBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.picBoxHead = new System.Windows.Forms.PictureBox();
            this.buttonExit = new System.Windows.Forms.Button();
            this.button = new System.Windows.Forms.Button();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHead)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Controls.Add(this.toolStripButtons);
            this.pnlMain.Controls.Add(this.label1);
            this.pnlMain.Controls.Add(this.labelTitleSpeed);
            this.pnlMain.Controls.Add(this.labelNetInfo);
            this.pnlMain.Controls.Add(this.listBoxServerSpeed);
            this.pnlMain.Name = "pnlMain";
            // 
            // toolStripButtons
            // 
            resources.ApplyResources(this.toolStripButtons, "toolStripButtons");
            this.toolStripButtons.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripButtons.Name = "toolStripButtons";
            this.toolStripButtons.Stretch = true;
            this.toolStripButtons.ItemClicked += new ToolStripItemClickedEventHandler(this.toolStripButtons_ItemClicked);
            this.toolStripButtons.MouseEnter += new EventHandler(this.new_child_MouseEnter);
            this.toolStripButtons.MouseLeave += new EventHandler(this.new_child_MouseLeave);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelTitleSpeed
            // 
            this.labelTitleSpeed.BackColor = System.Drawing.Color.Transparent;
            this.labelTitleSpeed.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.labelTitleSpeed, "labelTitleSpeed");
            this.labelTitleSpeed.Name = "labelTitleSpeed";
            // 
            // labelNetInfo
            // 
            this.labelNetInfo.BackColor = System.Drawing.Color.Transparent;
            this.labelNetInfo.ForeColor = System.Drawing.SystemColors.Highlight;
            resources.ApplyResources(this.labelNetInfo, "labelNetInfo");
            this.labelNetInfo.Name = "labelNetInfo";
            // 
            // listBoxServerSpeed
            // 
            this.listBoxServerSpeed.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.listBoxServerSpeed.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxServerSpeed.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxServerSpeed.FormattingEnabled = true;
            resources.ApplyResources(this.listBoxServerSpeed, "listBoxServerSpeed");
            this.listBoxServerSpeed.Name = "listBoxServerSpeed";
            this.listBoxServerSpeed.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBoxServerSpeed_DrawItem);
            this.listBoxServerSpeed.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.listBoxServerSpeed_MeasureItem);
            // 
            // btnTest
            // 
            resources.ApplyResources(this.btnTest, "btnTest");
            this.btnTest.Name = "btnTest";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // picBoxHead
            // 
            resources.ApplyResources(this.picBoxHead, "picBoxHead");
            this.picBoxHead.Name = "picBoxHead";
            this.picBoxHead.TabStop = false;
            // 
            // buttonExit
            // 
            this.buttonExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonExit, "buttonExit");
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // button
            // 
            resources.ApplyResources(this.button, "button");
            this.button.Name = "button";
            this.button.UseVisualStyleBackColor = true;
            this.button.Click += new System.EventHandler(this.button_Click);
            // 
            // TestSpeedForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonExit;
            this.Controls.Add(this.button);
            this.Controls.Add(this.btnTest);
            this.Controls.Add(this.buttonExit);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.picBoxHead);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestSpeedForm";
            this.Load += new System.EventHandler(this.TestSpeedForm_Load);
            this.pnlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxHead)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
