/*
 * Gives a Form, Button or Panel the outline of a bitmap. The control is sized to the image, the
 * image becomes its background, and a region built from the image's non-background pixels clips
 * it. CreateControlRegion sets up the control and hands the outline tracing to
 * CalculateControlGraphicsPath. That method treats the top-left pixel's colour as transparent and
 * records each row's opaque runs as rectangles one pixel high.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace SysFrame
{
    /// <summary>
    /// 异形窗体
    /// </summary>
    public class BitmapRegion
    {
        /// <summary>
        /// 根据背景图像 创造控件区域
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="bitmap">图片</param>
        public static void CreateControlRegion(Control control, Bitmap bitmap)
        {
            try
            {
                if (control == null || bitmap == null)
                    return;

                // Sizing happens for any control, even one that gets no region below, so that
                // region coordinates taken from bitmap pixels line up with the control's own
                // bounds.
                control.Width = bitmap.Width;
                control.Height = bitmap.Height;

                if (control is Form)
                {
                    Form window = (Form)control;

                    window.Width = control.Width;
                    window.Height = control.Height;
                    // With no border the window has no frame or title bar, so the bitmap's pixel
                    // outline alone decides the visible window shape.
                    window.FormBorderStyle = FormBorderStyle.None;
                    window.BackgroundImage = bitmap;

                    // The using block disposes the path once the Region has been constructed from
                    // it.
                    using (GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap))
                        window.Region = new Region(graphicsPath);
                }
                else if (control is Button)
                {
                    Button btn = (Button)control;

                    btn.Text = "";
                    btn.Cursor = Cursors.Hand;
                    btn.BackgroundImage = bitmap;

                    using (GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap))
                        btn.Region = new Region(graphicsPath);
                }
                else if (control is Panel)
                {
                    Panel pnl = (Panel)control;

                    pnl.Text = "";
                    pnl.Cursor = Cursors.Hand;
                    pnl.BackgroundImage = bitmap;

                    using (GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap))
                        pnl.Region = new Region(graphicsPath);
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console, and the control keeps whatever size,
                // image or region was already applied.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// 计算控件的图形路径
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
        {
            GraphicsPath graphicsPath = null;

            try
            {
                graphicsPath = new GraphicsPath();

                //获取透明色,窗口扫描删除透明色
                Color TransparentColor = bitmap.GetPixel(0, 0);
                int iLeftX = 0;

                // A pixel counts as transparent only when its colour is exactly equal to the
                // top-left colour, alpha included, so the image must keep that colour for its
                // background alone.
                for (int i = 0; i < bitmap.Height; i++)	//从上到下扫描
                {
                    iLeftX = 0;
                    for (int j = 0; j < bitmap.Width; j++)	//从左到右扫描
                    {
                        // Example row T X X T X with width 5: j=1 starts a run, k stops at 3 and
                        // adds rectangle (1,i,2,1); j resumes at 4, k runs to 5 and adds
                        // (4,i,1,1).
                        if (bitmap.GetPixel(j, i) != TransparentColor)
                        {
                            iLeftX = j;
                            int k = j;	//发现一个不透明点,记录下当前点(x,y)
                            //扫描当前行，直到发现透明点或扫描到行末
                            for (k = iLeftX; k < bitmap.Width; k++)
                            {
                                if (bitmap.GetPixel(k, i) == TransparentColor)
                                {
                                    break;
                                }
                            }

                            //添加矩形
                            graphicsPath.AddRectangle(new Rectangle(iLeftX, i, k - iLeftX, 1));

                            // Setting j to k and then letting the loop's j++ skip k is harmless,
                            // because pixel k is either transparent or past the row end.
                            j = k;//这时的k点暂时跳过不扫描
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the partly built path is still returned, holding the rows traced
                // before the failure.
                Console.WriteLine(ex.Message);
            }

            return graphicsPath;
        }
    }


}
