/*
 * Loads the menu node definitions from the Nodes.xml configuration file into a static dictionary
 * keyed by node Name, and answers lookups of a menu's plugin names and icon paths from it.
 * LoadNodesXml has to run before the lookup methods, because while the dictionary is empty they
 * log an error and return an empty list or string. Loading also fills CommonMemoryData's SysInfo
 * with system numbers and their menu text. The dictionary is static, so every MenuService instance
 * and every caller shares the same entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using UtilCommon;
using UtilLog;

using SYSCommon;
using SYSCommon.VO.CommonVO;

using PluginInterface.Interface;

using SysFrame.VO;


namespace SysFrame.Service
{
    public class MenuService
    {
        //保存所有菜单的Name属性，跳转时判断是否为已跳转
        private List<string> menuNameList = new List<string>();
        private ToolStripItemCollection tsItems;

        /// <summary>
        /// Shared by all callers. The public setter replaces the whole dictionary, and the lookups
        /// below then use the new one.
        /// </summary>
        private static Dictionary<string, MenuItemPropertyVO> dicMenuItem = new Dictionary<string, MenuItemPropertyVO>();
        public static Dictionary<string, MenuItemPropertyVO> DicMenuItem
        {
            get { return MenuService.dicMenuItem; }
            set { MenuService.dicMenuItem = value; }
        }


        /// <summary>
        /// 加载菜单节点配置文件
        /// </summary>
        public static void LoadNodesXml()
        {
            try
            {
                XmlDataDocument xmlDataDocument = new XmlDataDocument();
                // Any exception, whether from a missing or malformed file or from a bad node, ends
                // the whole load at that point. It is logged, and nodes added before it stay in
                // the dictionary.
                string path = EnvironmentUtil.GetFullPath(Constans.MENU_PATH);
                xmlDataDocument.Load(path);
                //加载所有节点
                foreach (XmlNode xmlNode in xmlDataDocument.DocumentElement.ChildNodes)
                {
                    MenuItemPropertyVO menuItemPropertyVo = new MenuItemPropertyVO();
                    if (xmlNode.Attributes != null)
                    {
                        if (xmlNode.Attributes["Name"] != null)
                        {
                            menuItemPropertyVo.Name = xmlNode.Attributes["Name"].Value;
                        }
                        if (xmlNode.Attributes["Text"] != null)
                        {
                            menuItemPropertyVo.Text = xmlNode.Attributes["Text"].Value;
                        }
                        if (xmlNode.Attributes["ImagePath"] != null)
                        {
                            // Both image paths are stored with the SkinColorURL prefix current at
                            // load time, so a later skin change does not alter entries already
                            // loaded.
                            menuItemPropertyVo.ImageIcoPath = CommonMemoryData.GetInstance().SkinColorURL + xmlNode.Attributes["ImagePath"].Value;
                        }
                        if (xmlNode.Attributes["SelectImagePath"] != null)
                        {
                            menuItemPropertyVo.SelectImageIcoPath = CommonMemoryData.GetInstance().SkinColorURL + xmlNode.Attributes["SelectImagePath"].Value;
                        }
                        if (xmlNode.Attributes["IsLogonedNode"] != null)
                        {
                            menuItemPropertyVo.IsLogonedNode = ConvertType.StrToBool(xmlNode.Attributes["IsLogonedNode"].Value, false);
                        }
                        if (xmlNode.Attributes["IsSelectableNode"] != null)
                        {
                            menuItemPropertyVo.IsSelectableNode = ConvertType.StrToBool(xmlNode.Attributes["IsSelectableNode"].Value, false);
                        }
                        if (xmlNode.Attributes["ToolTip"] != null)
                        {
                            menuItemPropertyVo.ToolTip = xmlNode.Attributes["ToolTip"].Value;
                        }
                        if (xmlNode.Attributes["ModuleID"] != null)
                        {
                            menuItemPropertyVo.ModuleID = xmlNode.Attributes["ModuleID"].Value;
                        }
                        //得到系统代号和系统名称
                        if (xmlNode.Attributes["SysNo"] != null)
                        {
                            // Text is read before SysNo, so SysInfo maps the system number to this
                            // node's Text. Only the first node with a given SysNo is recorded, and
                            // this happens even when the node is later skipped for a duplicate
                            // Name.
                            string sysFlag = xmlNode.Attributes["SysNo"].Value;

                            if (!CommonMemoryData.GetInstance().SysInfo.Contains(sysFlag))
                            {
                                CommonMemoryData.GetInstance().SysInfo.Add(sysFlag, menuItemPropertyVo.Text);
                            }
                        }
                        if (xmlNode.Attributes["Plugins"] != null)
                        {
                            // Split keeps empty parts. For example, "A;B" gives [A, B], "A;" gives
                            // [A, ""], and an empty attribute gives a single empty name.
                            string[] pluginNameArray = xmlNode.Attributes["Plugins"].Value.Split(new char[] { ';' });
                            menuItemPropertyVo.PluginNames = new List<string>(pluginNameArray);
                        }
                    }
                    // A node with no Name (a comment too) or with a Name seen before is skipped, and
                    // later nodes are still loaded. Calling this method a second time adds nothing.
                    if (menuItemPropertyVo.Name != null && !dicMenuItem.ContainsKey(menuItemPropertyVo.Name))
                    dicMenuItem.Add(menuItemPropertyVo.Name, menuItemPropertyVo);
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("加载nodes.xml文件出错，错误原因：" + e.Message);
            }
        }
        /// <summary>
        /// 根据菜单名称获得对应插件的名称集合
        /// </summary>
        /// <param name="menuName">菜单名称</param>
        /// <returns>返回插件名称集合</returns>
        public static List<string> GetPluginNameByMenuName(string menuName)
        {
            // A null or empty name throws rather than returning an empty list, and an unknown name
            // returns an empty list. A known name returns whatever PluginNames the entry holds,
            // which the loader sets only when the node had a Plugins attribute.
            if (string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException("获取插件名称集合出错，错误原因：参数menuName的值为空！！！");
            }
            if (dicMenuItem.Count == 0)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取插件名称集合出错，错误原因：dicMenuItem集合中无数据！！！");
                return new List<string>();
            }
            List<string> pluginNames = new List<string>();
            try
            {

                // Keys use the dictionary's default case-sensitive string comparison, so the name
                // must match the Name attribute exactly.
                if (dicMenuItem.ContainsKey(menuName))
                {
                    pluginNames = dicMenuItem[menuName].PluginNames;
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取插件名称集合出错，错误原因：" + e.Message);
            }
            return pluginNames;
        }

        /// <summary>
        /// 根据菜单名称获得对应按钮被选中图片路径
        /// </summary>
        /// <param name="menuName">菜单名称</param>
        /// <returns>返回按钮被选中图片路径</returns>
        public static string GetSelectImageIcoPathByMenuName(string menuName)
        {
            // Same checks as the plugin lookup. A null or empty name throws, an empty dictionary
            // logs and returns an empty string, and an unknown name also returns an empty string.
            if (string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException("获取插件名称集合出错，错误原因：参数menuName的值为空！！！");
            }
            if (dicMenuItem.Count == 0)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取插件名称集合出错，错误原因：dicMenuItem集合中无数据！！！");
                return "";
            }
            string selectImageIcoPath = string.Empty;
            try
            {

                if (dicMenuItem.ContainsKey(menuName))
                {
                    // The stored value already carries the SkinColorURL prefix added by
                    // LoadNodesXml. It is set only when the node had a SelectImagePath attribute.
                    selectImageIcoPath = dicMenuItem[menuName].SelectImageIcoPath;
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取按钮选中图片出错，错误原因：" + e.Message);
            }
            return selectImageIcoPath;
        }

        /// <summary>
        /// 根据菜单名称获得对应按钮图片路径
        /// </summary>
        /// <param name="menuName">菜单名称</param>
        /// <returns>返回按钮图片路径</returns>
        public static string GetImageIcoPathByMenuName(string menuName)
        {
            // Mirrors GetSelectImageIcoPathByMenuName but returns the path built from the
            // ImagePath attribute.
            if (string.IsNullOrEmpty(menuName))
            {
                throw new ArgumentNullException("获取插件名称集合出错，错误原因：参数menuName的值为空！！！");
            }
            if (dicMenuItem.Count == 0)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取插件名称集合出错，错误原因：dicMenuItem集合中无数据！！！");
                return "";
            }
            string imageIcoPath = string.Empty;
            try
            {

                if (dicMenuItem.ContainsKey(menuName))
                {
                    imageIcoPath = dicMenuItem[menuName].ImageIcoPath;
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("获取按钮选中图片出错，错误原因：" + e.Message);
            }
            return imageIcoPath;
        }
    }
}
