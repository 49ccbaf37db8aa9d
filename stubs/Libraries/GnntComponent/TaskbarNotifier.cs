// Stands in for the GnntComponent library's TaskbarNotifier: a topmost pop-up at the lower right of the screen
// that fades in, stays and fades out for the given milliseconds.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GnntComponent.Notifier
{
    public class TaskbarNotifier : Form
    {
        private const int Step = 50;
        private Bitmap closeBitmap;
        private Point closeLocation;
        private string titleText = string.Empty;
        private string contentText = string.Empty;
        private readonly Timer timer = new Timer();
        private int phase;
        private int showTime, stayTime, hideTime, elapsed;

        public Rectangle TitleRectangle { get; set; }
        public Rectangle ContentRectangle { get; set; }
        /// <summary>Whether the pop-up closes by itself after its stay.</summary>
        public bool AutoHide { get; set; } = true;

        public TaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            timer.Interval = Step;
            timer.Tick += OnTick;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetBackgroundBitmap(Bitmap bitmap, Color transparencyColor)
        {
            BackgroundImage = bitmap;
            Size = bitmap.Size;
            TransparencyKey = transparencyColor;
        }

        public void SetCloseBitmap(Bitmap bitmap, Color transparencyColor, Point location)
        {
            closeBitmap = bitmap;
            closeBitmap.MakeTransparent(transparencyColor);
            closeLocation = location;
        }

        public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
        {
            titleText = title;
            contentText = content;
            showTime = timeToShow;
            stayTime = timeToStay;
            hideTime = timeToHide;
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            Opacity = 0;
            phase = 0;
            elapsed = 0;
            Show();
            timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            elapsed += Step;
            if (phase == 0)
            {
                Opacity = Math.Min(1.0, (double)elapsed / Math.Max(1, showTime));
                if (elapsed >= showTime) { phase = 1; elapsed = 0; }
            }
            else if (phase == 1)
            {
                if (elapsed >= stayTime && AutoHide) { phase = 2; elapsed = 0; }
            }
            else
            {
                Opacity = Math.Max(0.0, 1.0 - (double)elapsed / Math.Max(1, hideTime));
                if (elapsed >= hideTime) { timer.Stop(); Close(); }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (closeBitmap != null)
                e.Graphics.DrawImage(closeBitmap, closeLocation);
            TextRenderer.DrawText(e.Graphics, titleText, new Font(Font, FontStyle.Bold), TitleRectangle, Color.Black, TextFormatFlags.WordBreak);
            TextRenderer.DrawText(e.Graphics, contentText, Font, ContentRectangle, Color.Black, TextFormatFlags.WordBreak);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (closeBitmap != null && new Rectangle(closeLocation, closeBitmap.Size).Contains(e.Location))
            {
                timer.Stop();
                Close();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
