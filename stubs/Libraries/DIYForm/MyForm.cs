// Stands in for the GnntDIYForm / ZenvovelDIYForm libraries: a borderless form that draws its own title bar
// (title in TitleFontColor, close/maximize/minimize boxes) in its top strip. ZenvovelDIYForm.MyForm is the same class.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GnntDIYForm
{
    public class MyForm : Form
    {
        private const int TitleHeight = 25;
        private const int BoxWidth = 28;
        private bool diyCloseBox = true;
        private bool diyMaximizeBox = true;
        private bool diyMinimizeBox = true;
        private bool isResize = true;
        private Color titleFontColor = Color.White;
        private int hotBox = -1;
        private Point dragStart;
        private bool dragging;

        public MyForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        public bool DIYCloseBox { get { return diyCloseBox; } set { diyCloseBox = value; Invalidate(); } }
        public bool DIYMaximizeBox { get { return diyMaximizeBox; } set { diyMaximizeBox = value; Invalidate(); } }
        public bool DIYMinimizeBox { get { return diyMinimizeBox; } set { diyMinimizeBox = value; Invalidate(); } }
        /// <summary>Whether the lower-right corner can be dragged to resize the window.</summary>
        public bool IsResize { get { return isResize; } set { isResize = value; } }
        public Color TitleFontColor { get { return titleFontColor; } set { titleFontColor = value; Invalidate(); } }
        public Color MouseEnterBoxBackColor { get; set; } = Color.FromArgb(70, 100, 150);
        /// <summary>Whether a double click on the title bar maximizes and restores the window.</summary>
        public bool DoubleBig { get; set; } = true;
        /// <summary>Whether a maximized window keeps to the screen's working area (leaving the taskbar free).</summary>
        public bool SetSize { get; set; } = true;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        /// <summary>The boxes from the right: 0 close, 1 maximize, 2 minimize (those shown).</summary>
        private Rectangle BoxRect(int box)
        {
            int index = 0;
            if (box >= 1 && diyCloseBox) index++;
            if (box == 2 && diyMaximizeBox) index++;
            return new Rectangle(ClientSize.Width - BoxWidth * (index + 1), 0, BoxWidth, TitleHeight);
        }

        private bool BoxShown(int box)
        {
            return box == 0 ? diyCloseBox : box == 1 ? diyMaximizeBox : diyMinimizeBox;
        }

        private int BoxAt(Point p)
        {
            for (int box = 0; box < 3; box++)
                if (BoxShown(box) && BoxRect(box).Contains(p))
                    return box;
            return -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (SolidBrush brush = new SolidBrush(titleFontColor))
            {
                e.Graphics.DrawString(Text, Font, brush, new RectangleF(6, 4, Math.Max(1, ClientSize.Width - 100), TitleHeight - 4));
                for (int box = 0; box < 3; box++)
                {
                    if (!BoxShown(box))
                        continue;
                    Rectangle r = BoxRect(box);
                    if (box == hotBox)
                        using (SolidBrush hot = new SolidBrush(MouseEnterBoxBackColor))
                            e.Graphics.FillRectangle(hot, r);
                    string glyph = box == 0 ? "×" : box == 1 ? "□" : "_";
                    TextRenderer.DrawText(e.Graphics, glyph, Font, r, titleFontColor,
                        TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                }
            }
            if (isResize)
                ControlPaint.DrawSizeGrip(e.Graphics, BackColor, ClientSize.Width - 12, ClientSize.Height - 12, 12, 12);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left && BoxAt(e.Location) < 0)
            {
                dragging = true;
                dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            int box = BoxAt(e.Location);
            if (box != hotBox)
            {
                hotBox = box;
                Invalidate(new Rectangle(0, 0, ClientSize.Width, TitleHeight));
            }
            if (!dragging)
                return;
            if (isResize && dragStart.X >= ClientSize.Width - 12 && dragStart.Y >= ClientSize.Height - 12)
            {
                Size = new Size(Math.Max(MinimumSize.Width, e.X + 6), Math.Max(MinimumSize.Height, e.Y + 6));
                dragStart = e.Location;
            }
            else if (dragStart.Y < TitleHeight && WindowState == FormWindowState.Normal)
            {
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
            if (e.Button != MouseButtons.Left)
                return;
            switch (BoxAt(e.Location))
            {
                case 0: Close(); break;
                case 1: ToggleMaximize(); break;
                case 2: WindowState = FormWindowState.Minimized; break;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            hotBox = -1;
            Invalidate(new Rectangle(0, 0, ClientSize.Width, TitleHeight));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (DoubleBig && diyMaximizeBox && e.Y < TitleHeight && BoxAt(e.Location) < 0)
                ToggleMaximize();
        }

        private void ToggleMaximize()
        {
            if (SetSize)
                MaximizedBounds = Screen.FromControl(this).WorkingArea;
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }
    }
}

namespace ZenvovelDIYForm
{
    public class MyForm : GnntDIYForm.MyForm
    {
    }
}
