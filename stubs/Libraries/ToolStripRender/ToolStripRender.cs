// Stands in for the ToolStripRender library: a ToolStrip renderer drawing with the colours of its table
// (an empty colour keeps the professional renderer's own).
using System.Drawing;
using System.Windows.Forms;

namespace ToolStripRender
{
    public class ToolStripColorTable
    {
        public Color Base { get; set; }
        public Color Fore { get; set; }
        public Color Border { get; set; }
        public Color BackHover { get; set; }
        public Color BackPressed { get; set; }
    }

    public class ProfessionalToolStripRendererEx : ToolStripProfessionalRenderer
    {
        private readonly ToolStripColorTable colors;

        public ProfessionalToolStripRendererEx(ToolStripColorTable colors)
        {
            this.colors = colors;
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            if (colors.Base.IsEmpty)
                base.OnRenderToolStripBackground(e);
            else
                using (SolidBrush brush = new SolidBrush(colors.Base))
                    e.Graphics.FillRectangle(brush, e.AffectedBounds);
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            if (colors.Border.IsEmpty)
                base.OnRenderToolStripBorder(e);
            else
                using (Pen pen = new Pen(colors.Border))
                    e.Graphics.DrawRectangle(pen, 0, 0, e.ToolStrip.Width - 1, e.ToolStrip.Height - 1);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            Color back = button != null && (button.Pressed || button.Checked) ? colors.BackPressed
                : e.Item.Selected ? colors.BackHover : Color.Empty;
            if (back.IsEmpty)
                base.OnRenderButtonBackground(e);
            else
                using (SolidBrush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            ToolStripButton button = e.Item as ToolStripButton;
            if (!colors.Fore.IsEmpty && button != null && button.Checked)
                e.TextColor = colors.Fore;
            base.OnRenderItemText(e);
        }
    }
}
