/*
 * Reads form and control rectangles from the control layout XML, scales each one through
 * ScreenHandle.ResizeRect and stores them in MemoryData.ControlLayoutDic, keyed by form name and
 * then by control name. It reads the current ScreenHandle scale, so Program.Main calls it after
 * ScreenHandle.Resize.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using UtilCommon;

namespace SysFrame
{
    /// <summary>
    /// 控件布局（SysControlConfig.xml），按屏幕缩放
    /// </summary>
    public static class ControlLayout
    {
        /// <summary>
        /// 控件缩放率
        /// </summary>
        public static float controlScaleX = 1f;

        /// <summary>
        /// 加载控件布局到 MemoryData.ControlLayoutDic（在 ScreenHandle.Resize 之后）
        /// </summary>
        public static void LoadControlLayout()
        {
            // Keeps the scale used for this load; a later screen resize leaves it unchanged until
            // LoadControlLayout runs again.
            controlScaleX = ScreenHandle.scaleX;
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external resources the file points to, such as a DTD, are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(EnvironmentUtil.GetFullPath(Constans.CONTROLLAYOUT_NAME));
            foreach (XmlElement form in xmlDoc.DocumentElement.SelectNodes("Form"))
            {
                Dictionary<string, Rectangle> controls = new Dictionary<string, Rectangle>();
                foreach (XmlElement control in form.SelectNodes("Control"))
                {
                    // A missing attribute yields an empty string from GetAttribute, which is
                    // passed to StrToInt together with 0.
                    Rectangle rect = new Rectangle(
                        ConvertType.StrToInt(control.GetAttribute("X"), 0), ConvertType.StrToInt(control.GetAttribute("Y"), 0),
                        ConvertType.StrToInt(control.GetAttribute("Width"), 0), ConvertType.StrToInt(control.GetAttribute("Height"), 0));
                    controls[control.GetAttribute("Name")] = ScreenHandle.ResizeRect(rect);
                }
                // Indexer assignment means a repeated control or form name overwrites the earlier
                // entry, and forms kept in the dictionary from an earlier load stay there.
                MemoryData.GetInstance().ControlLayoutDic[form.GetAttribute("Name")] = controls;
            }
        }
    }
}
