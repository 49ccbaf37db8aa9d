using GnntDIYForm;
using OwnDrawControl.Gnnt.Control.MyPanel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SYSCommon.Library;

namespace SysFrame.View.Popup
{
    /// <summary>
    /// 行情弹出窗体类。
    /// </summary>   
    public partial class PopHQFrm : MyForm
    {
        #region 字段
        private Form Hq;

        private System.Drawing.Rectangle ScreenArea;

        private string PluginName;
        #endregion 字段

        #region 构造函数
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="hq">行情父窗体。</param>
        /// <param name="pluginName">插件名称。</param>
        public PopHQFrm(Form hq, string pluginName)
             
        {
            InitializeComponent();

            this.PluginName = pluginName;

            TitleFontColor = SysColors.FormTopForColor;
            this.BackColor = SysColors.FormTopBackColor;

            this.Hq = hq;
            FillHq();
            // Captured once at construction, from the screen the form is on at that moment.
            ScreenArea = Screen.GetWorkingArea(this);            
            SetTextInfo();
        }
        #endregion 构造函数

        private void SetTextInfo()
        {
            // Only these two plugin names change the form name and title; any other keeps the
            // designer values.
            if (this.PluginName == "PopQuote_HQSystem")
            {
                this.Name = "PopQuote_HQSystem";
                this.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_PopHQFrm");
            }
            else if (this.PluginName == "PopReact_HQSystem")
            {
                this.Name = "PopReact_HQSystem";
                this.Text = MemoryData.GetInstance().SysFrameResource.GetString("Sys_PopReactHQFrm");
            }
        }

        #region 方法

        /// <summary>
        /// 将行情窗体放到面板上。
        /// </summary>
        private void FillHq()
        {
            // A form must stop being top-level before it can be added to another control's
            // collection; otherwise Controls.Add throws.
            this.Hq.TopLevel = false;
            this.Hq.ControlBox = false;
            this.Hq.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Hq.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

            this.panelHQ.Controls.Add(this.Hq);

            this.Hq.Show();
        }
        #endregion 方法
        #region 事件

        private void PopHQFrm_Load(object sender, System.EventArgs e)
        {
            this.Icon = SYSCommon.CommonMemoryData.GetInstance().SysConfigInfo.SysIcon;
        }

        /// <summary>
        /// FormClosing still fires after OnClosing cancels, so the popup flag is cleared on every
        /// close attempt even though the form stays alive. Only a user's close stays cancelled; an
        /// application exit or a shutdown closes the form.
        /// </summary>
        private void PopHQFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            MemoryData.GetInstance().IsPopHQFrm = false;
            if (e.CloseReason != CloseReason.UserClosing)
                e.Cancel = false;
        }               
        
        /// <summary>
        /// Closing is cancelled (PopHQFrm_FormClosing lets all but a user's close through) and the
        /// form is only hidden, so the embedded quote window
        /// survives and the same frame can be shown again.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
        #endregion 事件
    }
}
