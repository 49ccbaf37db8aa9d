using System;
using System.Drawing;
using System.Windows.Forms;

namespace SysFrame
{
    /// <summary>
    /// 位图区域类
    /// </summary>
    public class BitmapRegion
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BitmapRegion()
        {
        }

        /// <summary>
        /// 创建自定义非规则区域的控件图片区域
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="bitmap">位图</param>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            // Any exception is written to the console and swallowed, so the control may end up
            // resized but without its image or region.
            try
            {
                // A null control or bitmap leaves the control untouched.
                if (control == null || bitmap == null)
                {
                    return;
                }

                //设置控件宽度和高度
                control.Width = bitmap.Width;
                // The region is built in bitmap pixel coordinates, so the control must be exactly
                // the bitmap's size for the shape to line up.
                control.Height = bitmap.Height;

                //如果是窗体
                if (control is Form)
                {
                    Form frm = (Form)control;
                    frm.Width = control.Width;
                    frm.Height = control.Height;
                    // A form's region is measured from the window's top-left corner, so the border
                    // is removed to make window and client origins coincide with pixel (0,0).
                    frm.FormBorderStyle = FormBorderStyle.None; //设置窗体为无边框样式
                    frm.BackgroundImage = bitmap;//指定窗体的背景图

                    //计算位图的路径
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);
                    //设置窗体的区域
                    frm.Region = new Region(graphicsPath);
                }
                else if (control is Button)         //如果控件是按钮的话
                {
                    
                    Button btn = (Button)control;
                    // The caption is cleared so it is not drawn over the bitmap.
                    btn.Text = "";
                    btn.Cursor = Cursors.Hand;
                    btn.BackgroundImage = bitmap;
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);
                    btn.Region = new Region(graphicsPath);
                    
                }
                else if (control is Panel)
                {
                    Panel pnl = (Panel)control;
                    pnl.Text = "";
                    pnl.Cursor = Cursors.Hand;
                    pnl.BackgroundImage = bitmap;
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);
                    pnl.Region = new Region(graphicsPath);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 计算控件的图形路径（自定义的非规则形状）
        /// </summary>
        /// <param name="bitmap">位图</param>
        /// <returns>图形路径</returns>
        public static System.Drawing.Drawing2D.GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            System.Drawing.Drawing2D.GraphicsPath graphicsPath = null;

            // On an exception the path built so far is returned, possibly empty, never null.
            try
            {
                //创建GraphicsPath对象
                graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                //将最左上角的象素做为低端色，以后所有和该色相同的象素都将是透明的
                Color colorTransparent = bitmap.GetPixel(0, 0);
                int x = 0;
                // Each row becomes one-pixel-tall rectangles, one per run of pixels that differ
                // from the key colour. Example: row 3 as key,key,A,A,A,key gives (2,3,3,1).
                for (int y = 0; y < bitmap.Height; y++)
                {
                    x = 0;
                    for (int offset = 0; offset < bitmap.Width; offset++)
                    {
                        if (bitmap.GetPixel(offset, y) != colorTransparent)
                        {
                            x = offset;
                            int i = offset;
                            i = x;
                            for (; i < bitmap.Width; ++i)
                            {
                                if (bitmap.GetPixel(i, y) == colorTransparent)
                                {
                                    break;
                                }
                            }

                            graphicsPath.AddRectangle(new Rectangle(x, y, i - x, 1));
                            // Pixel i is the key colour or past the edge, so the loop's increment
                            // skipping it loses nothing.
                            offset = i;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return graphicsPath;
        }
    }
}
