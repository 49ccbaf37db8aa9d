/*
 * Panel whose background is BackColor drawn with an adjustable alpha, so what lies behind it shows
 * through. The default background painting is suppressed, and OnPaint fills the client area with
 * the translucent color before the base painting runs.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SysFrame.Alpha
{
    public class MyAlphaPanel : System.Windows.Forms.Panel
    {
        private int _opacity = 125;

        public MyAlphaPanel()
        {
            
        }

        [System.ComponentModel.Bindable(true)]
        [System.ComponentModel.Category("Custom")]
        [System.ComponentModel.DefaultValue(125)]
        [System.ComponentModel.Description("背景的透明度. 有效值0-255")]
        public int Opacity
        {
            set
            {
                // Clamping keeps the value inside the 0–255 alpha range that Color.FromArgb
                // accepts. For example, 300 is stored as 255 and -5 as 0.
                if (value > 255)
                {
                    value = 255;
                }
                else if (value < 0)
                {
                    value = 0;
                }

                this._opacity = value;
                this.Invalidate();
            }
            get
            {
                return this._opacity;
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // 0x20 is the Win32 WS_EX_TRANSPARENT extended style. It is ORed in so the styles
                // the base class already set are kept.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(this._opacity, this.BackColor)))
                e.Graphics.FillRectangle(brush,
                 this.ClientRectangle);
            base.OnPaint(e);
        }
    }
}
