// Stands in for the ToolsLibrary of the client's other version: conversions and logging that hand on to this
// version's UtilCommon.ConvertType and the frame's log file, and ScaleForm for fonts at the screen's DPI.
using System.Drawing;
using UtilCommon;

namespace ToolsLibrary.util
{
    public static class Tools
    {
        public static int StrToInt(string value)
        {
            return ConvertType.StrToInt(value, 0);
        }

        public static int StrToInt(string value, int defaultValue)
        {
            return ConvertType.StrToInt(value, defaultValue);
        }
    }

    public class ScaleForm
    {
        public Graphics Graphic { get; set; }
        public float DPI { get; set; } = 96;

        /// <summary>The font at the size that shows as it does at 96 DPI.</summary>
        public Font ScaleFont(Font font)
        {
            return new Font(font.FontFamily, font.Size * 96 / DPI, font.Style, font.Unit, font.GdiCharSet, font.GdiVerticalFont);
        }
    }
}

namespace ToolsLibrary.IO
{
    public static class WriteLog
    {
        /// <summary>The frame's log file.</summary>
        public static readonly string LogPath = EnvironmentUtil.GetFullPath("Log/SysFrame.log");

        public static void WriteMsg(string message)
        {
            new UtilLog.Logger(LogPath).Error(message);
        }
    }
}
