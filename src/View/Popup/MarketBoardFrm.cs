using System;
using System.Drawing;
using System.Windows.Forms;
using GnntDIYForm;
using SYSCommon.Library;

namespace SysFrame.View.Popup
{
    /// <summary>
    /// 行情看板（非模态）：显示当前插件的窗口
    /// </summary>
    public class MarketBoardFrm : MyForm
    {
        private Panel panelBoard;

        public MarketBoardFrm()
        {
            InitializeComponent();
            TitleFontColor = SysColors.FormTopForColor;
            BackColor = SysColors.FormTopBackColor;
            Icon = SYSCommon.CommonMemoryData.GetInstance().SysConfigInfo.SysIcon;
            try
            {
                Form board = MemoryData.GetInstance().GetCurrentPlugin().GetMainForm();
                board.TopLevel = false;
                board.FormBorderStyle = FormBorderStyle.None;
                board.Dock = DockStyle.Fill;
                panelBoard.Controls.Add(board);
                board.Show();
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("打开行情看板出错：" + ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.panelBoard = new Panel();
            this.SuspendLayout();
            this.panelBoard.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panelBoard.BackColor = Color.White;
            this.panelBoard.Location = new Point(1, 25);
            this.panelBoard.Name = "panelBoard";
            this.panelBoard.Size = new Size(598, 374);
            this.ClientSize = new Size(600, 400);
            this.Controls.Add(this.panelBoard);
            this.Name = "MarketBoardFrm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "行情看板";
            this.ResumeLayout(false);
        }
    }
}
