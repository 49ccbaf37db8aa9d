/*
 * Scales rectangles from a 1920x1080 design to the primary screen, using one factor for both axes.
 */
using System.Drawing;

namespace SysFrame
{
    public class ScreenHandle
    {
        static int width = 1920;
        static int height = 1080;

        internal static float scaleX = 1f;

        public static void Resize() 
        {
            System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            // Taking the smaller ratio keeps proportions: 1366x768 gives min(0.7115, 0.7111) =
            // 0.7111. Until Resize runs, the factor stays 1.
            scaleX = System.Math.Min((float)screen.Width / width, (float)screen.Height / height);
        }

        internal static Rectangle ResizeRect(Rectangle rect)
        {
            // Each value is truncated toward zero: (100,50,300,200) becomes (71,35,213,142) at a
            // factor of 0.7111.
            Rectangle resizedRect = new Rectangle()
            {
                X = (int)(rect.X * scaleX),
                Y = (int)(rect.Y * scaleX),
                Width = (int)(rect.Width * scaleX),
                Height = (int)(rect.Height * scaleX)
            };

            return resizedRect;
        }
    }
}
