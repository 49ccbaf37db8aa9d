/*
 * Reads and writes the system settings file as an INI-style list of [section] headers and
 * key=value lines. ReadSysFrameInfo loads the skin number through ReadValue, passing the current
 * value as StrToInt's second argument. SaveSysFrameInfo rewrites the whole file after replacing or
 * inserting one key.
 */
using System.Collections.Generic;
using System.IO;
using UtilCommon;

namespace SysFrame
{
    /// <summary>
    /// 系统设置文件（SystemSet.ini）：[节]与 键=值
    /// </summary>
    public static class SysFrameSetInfo
    {
        /// <summary>
        /// 皮肤编号
        /// </summary>
        public static int SetSkinColor = 1;

        /// <summary>
        /// 读取系统设置
        /// </summary>
        public static void ReadSysFrameInfo()
        {
            SetSkinColor = ConvertType.StrToInt(ReadValue(Constans.SYSFRAMESET_Color, "SkinColor"), SetSkinColor);
        }

        /// <summary>
        /// 保存系统设置
        /// </summary>
        public static void SaveSysFrameInfo(string section, string key, string value)
        {
            string path = EnvironmentUtil.GetFullPath(Constans.SYSFRAME_SET_PATH);
            // A missing file is treated as empty, so the first save creates it.
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            // Headers match after trimming but case-sensitively; the first matching header is
            // used.
            int sectionLine = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (sectionLine < 0)
            {
                // An unknown section is appended at the end of the file.
                lines.Add("[" + section + "]");
                sectionLine = lines.Count - 1;
            }
            int i = sectionLine + 1;
            // Stops at the next header or at the end of the file, so i ends where a new key
            // belongs inside this section.
            for (; i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                // Only the first matching key is replaced, and the line is rewritten without its
                // original spacing.
                if (lines[i].Split('=')[0].Trim() == key)
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(path, lines);
                    return;
                }
            }
            // Example: the lines [Color], SkinColor=1, [Font] and a new key Size give i = 2, so
            // Size=value is inserted just before [Font].
            lines.Insert(i, key + "=" + value);
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// Returns the trimmed text after the first '=' of the first matching key in the section,
        /// or null when the file, the section or the key is missing.
        /// </summary>
        private static string ReadValue(string section, string key)
        {
            string path = EnvironmentUtil.GetFullPath(Constans.SYSFRAME_SET_PATH);
            if (!File.Exists(path))
                return null;
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.Trim();
                // Every header line resets the state, so keys before any header or in other
                // sections are ignored.
                if (text.StartsWith("["))
                    inSection = text == "[" + section + "]";
                else if (inSection && text.Split('=')[0].Trim() == key)
                    return text.Substring(text.IndexOf('=') + 1).Trim();
            }
            return null;
        }
    }
}
