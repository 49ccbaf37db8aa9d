/*
 * Chooses the skin colour URL from SetColorUrl.xml, looked up in the current working directory.
 * GetSkinColor adds every entry under the URLS root to ColorStyle, keyed "Type;Name". It sets
 * SkinColorURL to the entry whose Type matches the requested number, or else to the last entry
 * read. Without the file, nothing changes.
 */
using System;
using System.Xml;
using System.IO;
using SYSCommon;

namespace SysFrame
{
    /// <summary>
    /// 读取皮肤颜色类型
    /// </summary>
    public static class ReadSkinColorUrl
    {
        /// <summary>
        /// 判断是否有此文件
        /// </summary>
        /// <returns></returns>
        public static bool IsHaveXml()
        {
            bool isExist = false;

            if (File.Exists(@"SetColorUrl.xml"))
                isExist = true;

            return isExist;
        }

        /// <summary>
        /// 读取xml文档获取设置的皮肤
        /// </summary>
        /// <param name="skinColor"></param>
        public static void GetSkinColor(int skinColor)
        {
            //XML设置皮肤色
            try
            {
                if (IsHaveXml())
                {
                    //load(Xml文件)
                    XmlDocument xmlDoc = new XmlDocument();
                    // With no resolver, external DTDs or entities that the file references are not
                    // fetched.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(@"SetColorUrl.xml");
                    //加载xml文件
                    XmlNode xn = xmlDoc.SelectSingleNode("URLS");
                    string allSkinColorURL = "";
                    bool isSet = false;

                    foreach (XmlNode xn1 in xn.ChildNodes)
                    {
                        allSkinColorURL = xn1.InnerText;
                        string skinColorType = xn1.Attributes["Type"].Value;
                        string skinColorName = xn1.Attributes["Name"].Value;
                        string skinInfo = skinColorType + ";" + skinColorName;

                        // Type is compared as text, so "01" does not match 1, and when several
                        // entries match, the last one wins.
                        if (skinColorType == skinColor.ToString())
                        {
                            isSet = true;
                            CommonMemoryData.GetInstance().SkinColorURL = xn1.InnerText;
                        }

                        MemoryData.GetInstance().ColorStyle.Add(skinInfo, allSkinColorURL);
                    }

                    // Example: entries of Type 1 and Type 2 with skinColor 3 leave SkinColorURL
                    // set to the Type 2 URL. A root with no child nodes sets it to the empty
                    // string.
                    if (!isSet)
                        CommonMemoryData.GetInstance().SkinColorURL = allSkinColorURL;
                }
            }

            catch (Exception ex)
            {
                // Errors such as a missing URLS root or a missing Type attribute are logged, and
                // entries added before the failure remain.
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前设置皮肤路径失败：" + ex.Message + ex.StackTrace);
            }
        }
    }
}
