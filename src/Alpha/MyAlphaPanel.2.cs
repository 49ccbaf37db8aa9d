using System.Windows.Forms;
using System.Drawing;

namespace SysFrame.Alpha
{
    /// <summary>
    /// 半透明面板
    /// </summary>
    public class MyAlphaPanel : Panel
    {
        private int _opacity = 125;


        public MyAlphaPanel()
        {

        }
        /// <summary>
        /// 背景透明度
        /// </summary>
        [System.ComponentModel.Bindable(true),
        System.ComponentModel.Category("Custom"),
        System.ComponentModel.DefaultValue(125),
        System.ComponentModel.Description("背景的透明度. 有效值0-255")]
        public int Opacity
        {
            get
            {
                return _opacity;
            }
            set
            {
                // Values are clamped to 0–255, the alpha range that Color.FromArgb accepts.
                if (value > 255)
                {
                    value = 255;
                }
                else if (value < 0)
                {
                    value = 0;
                }
                _opacity = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The background is deliberately not painted, so whatever lies behind the panel shows
        /// through under the tinted fill.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }
        /// <summary>
        /// 设置扩展样式
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is WS_EX_TRANSPARENT, so sibling windows underneath are painted before this
                // panel.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }
        /// <summary>
        /// 画背景图
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {

            // A new brush is made on every paint; the alpha comes from Opacity and the colour from
            // BackColor.
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(this._opacity, this.BackColor)), this.ClientRectangle);

            base.OnPaint(e);
        }
    }
}
