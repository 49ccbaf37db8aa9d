using System;
using System.IO;
using System.Xml;

namespace SysFrame
{
    public static class ReadSkinColorUrl
    {
        /// <summary>
        /// 获取当前目录是否有皮肤设置的XML文件
        /// </summary>
        /// <returns></returns>
        public static bool IsHaveXml()
        {
            bool isHaveXml = false;

            // A relative path is resolved against the current working directory, which may differ
            // from the executable's folder.
            if (File.Exists("SetColorUrl.xml"))
                isHaveXml = true;

            return isHaveXml;
        }

        /// <summary>
        /// 获取当前客户端的皮肤路径
        /// </summary>
        /// <param name="skinColor"></param>
        public static void GetSkinColor(int skinColor)
        {
            try
            {
                if (IsHaveXml())
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, external DTDs and entities are not fetched while loading.
                    document.XmlResolver = null;
                    document.Load("SetColorUrl.xml");
                    XmlNode node = document.SelectSingleNode("URLS");

                    string url = "";
                    bool IsGetSkinUrl = false;
                    foreach (XmlNode Node in node.ChildNodes)
                    {
                        url = Node.InnerText.ToString();
                        // A child without Type or Name throws, which is logged and stops the rest
                        // of the list; a missing URLS root fails the same way.
                        string key = Node.Attributes["Type"].Value.ToString();
                        string name = Node.Attributes["Name"].Value.ToString();

                        string value = key + ";" + name;
                        
                        if(key == skinColor.ToString())
                        {
                            IsGetSkinUrl = true;
                            SYSCommon.CommonMemoryData.GetInstance().SkinColorURL = Node.InnerText.ToString();
                        }

                        MemoryData.GetInstance().ColorStyle.Add(value, url);
                    }

                    if (!IsGetSkinUrl)
                    {
                        // With no matching Type, the last child's URL is used; no children leaves
                        // an empty string.
                        SYSCommon.CommonMemoryData.GetInstance().SkinColorURL = url;
                    }
                }
            }
            catch (Exception ex)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取当前设置皮肤路径失败：" + ex.Message + ex.StackTrace);
            }
        }
    }
}
