using System;
using System.Drawing;
using SYSCommon.Library;

namespace SysFrame
{
    /// <summary>
    /// 统一系统框架文字大小
    /// </summary>
    public class SysFrameFonts
    {
        #region 字体定义
        public static Font Font14px = SysFont.GetFont(SYSCommon.Enum.EFontSize.font14, null);//默认窗体文字大小
        public static Font Font16px = SysFont.GetFont(SYSCommon.Enum.EFontSize.font16, null);//比普通界面字体大

        #endregion

        /// <summary>
        /// 按比例缩小系统框架文字大小
        /// </summary>
        public static float ScaleX = 0;
        public static float ScaleY = 0;
        /// <summary>
        /// Runs once Font14px and Font16px have been built by their static initializers.
        /// </summary>
        public static void InitSysFrameFonts()
        {
            bool isChange = false;
            // Only a 14px font reported at 11 or less is raised to 12. ScaleX is then
            // 12/14/controlScaleX, about 0.857 at 1. A second call finds 12 and changes nothing.
            // ScaleY is never set here.
            if (Font14px.Size <= 11)
            {
                Font14px = new Font(Font14px.Name, 12, Font14px.Style, Font14px.Unit);
                ScaleX = Font14px.Size / 14 / ControlLayout.controlScaleX;

                isChange = true;
            }

            if(isChange)
            {
                Font16px = new Font(Font16px.Name, 13, Font16px.Style, Font16px.Unit);
            }
        }
    }
}
