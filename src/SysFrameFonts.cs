/*
 * Holds the shared 14px and 16px fonts and enlarges both when the 14px font comes out at 11 or
 * smaller.
 */
using System;
using System.Drawing;
using SYSCommon.Library;
using SYSCommon;

namespace SysFrame
{
    /// <summary>
    /// 系统框架字体
    /// </summary>
    public class SysFrameFonts
    {
        public static Font Font14px = SysFont.GetFont(SYSCommon.Enum.EFontSize.Font14, null);
        public static Font Font16px = SysFont.GetFont(SYSCommon.Enum.EFontSize.Font16, null);
        /// <summary>
        /// 横向缩放率
        /// </summary>
        public static float ScaleX = 0;
        /// <summary>
        /// 纵向缩放率
        /// </summary>
        public static float ScaleY = 0;

        //初始化
        public static void InitSysFrameFonts()
        {
            bool isChangeSize = false;

            // When the size is 11 or less, Font14px becomes 12 and Font16px becomes 13, each in
            // its own unit. ScaleX becomes 12 / 14 / ControlLayout.controlScaleX, for example
            // 0.857 / 0.75 = 1.143; otherwise ScaleX keeps its current value.
            if (Font14px.Size <= 11)
            {
                Font14px = new Font(Font14px.Name, 12.0f, Font14px.Style, Font14px.Unit);
                ScaleX = Font14px.Size / 14 / ControlLayout.controlScaleX;
                isChangeSize = true;
            }
            if (isChangeSize)
            {
                Font16px = new Font(Font16px.Name, 13.0f, Font16px.Style, Font16px.Unit);
            }
        }
    }
}
