// Stands in for the SYSCommon library's look: the frame's colours (SysColors), its fonts (SysFont, EFontSize).
using System.Drawing;

namespace SYSCommon.Enum
{
    public enum EFontSize
    {
        Font14,
        Font16,
        /// <summary>小四号 (12pt)</summary>
        ssFszXiaoSi,
        /// <summary>小五号 (9pt)</summary>
        ssFszXiHao
    }
}

namespace SYSCommon.Library
{
    public static class SysColors
    {
        public static Color ShowDialogTopColor = Color.FromArgb(38, 64, 110);
        public static Color ShowDialogContentColor = Color.FromArgb(234, 240, 248);
        public static Color ForeColor = Color.FromArgb(30, 30, 30);
        public static Color SureButtonBackColor = Color.FromArgb(87, 159, 241);
        public static Color SureButtonMouseMoveColor = Color.FromArgb(60, 130, 220);
        public static Color ButtonForeColor = Color.White;
        public static Color CancelButtonBackColor = Color.FromArgb(150, 150, 150);
        public static Color CancelButtonMouseMoveColor = Color.FromArgb(120, 120, 120);
        public static Color ButtonMouseMoveColor = Color.FromArgb(70, 100, 150);
        public static Color FormTopForColor = Color.White;
        public static Color FormTopBackColor = Color.FromArgb(38, 64, 110);
        public static Color ExitTimeForColor = Color.FromArgb(200, 40, 40);
    }

    public static class SysFont
    {
        /// <summary>
        /// The font of the size the enum names: Font14/Font16 in pixels, the Chinese sizes in points.
        /// The graphics (may be null) is not needed for that.
        /// </summary>
        public static Font GetFont(SYSCommon.Enum.EFontSize fontSize, Graphics graphics)
        {
            switch (fontSize)
            {
                case SYSCommon.Enum.EFontSize.Font14:
                    return new Font(FontFamily.GenericSansSerif, 14, GraphicsUnit.Pixel);
                case SYSCommon.Enum.EFontSize.Font16:
                    return new Font(FontFamily.GenericSansSerif, 16, GraphicsUnit.Pixel);
                case SYSCommon.Enum.EFontSize.ssFszXiaoSi:
                    return new Font(FontFamily.GenericSansSerif, 12, GraphicsUnit.Point);
                default:
                    return new Font(FontFamily.GenericSansSerif, 9, GraphicsUnit.Point);
            }
        }
    }
}
