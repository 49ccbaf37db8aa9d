using System.Drawing;

namespace SysFrame
{
    /// <summary>
    /// //窗体自适应分辨率类
    /// </summary>
    public class ScreenHandle
    {
        #region  自适应分辨率

        //保存窗体的原始宽度和高度
        private static  int width = 1920;
        private static int height = 1080;
        /// <summary>
        /// One factor scales both axes; at 1 ResizeRect returns an equal rectangle.
        /// </summary>
        internal static float scaleX = 1;
        #region 自适应分辨率主方法 +static void Resize()

        /// <summary>
        /// 自适应分辨率主方法
        /// </summary>
        public static void Resize()
        {
        }
        #endregion

        #region 获取当前Rectangle + static Rectangle ResizeRect(Rectangle rect)

        /// <summary>
        /// 获取当前Rectangle
        /// </summary>
        /// <param name="rect">原坐标</param>
        /// <returns></returns>
        internal static Rectangle ResizeRect(Rectangle rect)
        {
            Rectangle main = new Rectangle();
            //从左上角坐标的变化来获取分辨率变化时的坐标调整
            //来源于适应分辨率的修改函数
      
            main.X = (int)(rect.X * scaleX);
            // Y and Height also use scaleX. Example: 0.75 turns (100,40,200,30) into
            // (75,30,150,22), since 22.5 is truncated.
            main.Y = (int)(rect.Y * scaleX);
            main.Width = (int)(rect.Width * scaleX);
            main.Height = (int)(rect.Height * scaleX);
        
          

            return main;
        }
        #endregion
        #endregion
    }
}
