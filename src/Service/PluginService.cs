/*
 * Finds plugin assemblies in the Plugins folder, creates one IPlugin from each, and keeps them in
 * a static dictionary keyed by plugin Name. LoadPluginsByAsync runs the scan on its own thread, so
 * GetPlugin can be called before loading finishes and then returns null for plugins not yet added.
 * The dictionary is locked around each read and write because the loading thread writes to it
 * while other threads read it or close plugins.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Threading;
using UtilCommon;
using PluginInterface.Interface;

namespace SysFrame.Service
{
    public class PluginService
    {
        /// <summary>
        /// 所有的插件信息
        /// </summary>
        private static Dictionary<string, IPlugin> AllPlugins = new Dictionary<string, IPlugin>();

        /// <summary>
        /// 异步以Thread的方式加载插件
        /// </summary>
        public static void LoadPluginsByAsync()
        {
            //开一个单独的线程处理
            Thread loadPluginsThread = new Thread(LoadPlugins);
            // A new Thread is a foreground thread by default, so the process does not end until
            // the scan finishes.
            loadPluginsThread.Start();
        }

        /// <summary>
        /// 主线程加载所有插件
        /// </summary>
        private static void LoadPlugins()
        {
            try
            {
                MemoryData.GetInstance().SysFrameLogger.Error("开始加载插件");
                // GetFiles without a pattern lists only the top level of the folder. A missing
                // folder throws, and that exception is caught and logged below, so no plugin is
                // loaded.
                string[] files = Directory.GetFiles(EnvironmentUtil.GetFullPath(Constans.PLUGIN_PATH));

                for (int i = 0; i < files.Length; i++)
                {
                    FileInfo fileInfo = new FileInfo(files[i]);
                    // The comparison ignores case, so a file ending in ".DLL" is loaded too.
                    if (fileInfo.Extension.Equals(".dll", StringComparison.OrdinalIgnoreCase))
                    {
                        // AddPlugin logs a file that fails to load, and the remaining files are
                        // still loaded.
                        AddPlugin(files[i]);
                    }
                }
                MemoryData.GetInstance().SysFrameLogger.Error("加载插件完成");
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("加载插件出错，错误原因：" + e.Message);
            }
        }

        /// <summary>
        /// 动态添加插件
        /// </summary>
        /// <param name="FileName">插件路径</param>
        private static void AddPlugin(string FileName)
        {
            try
            {
                Assembly assembly = Assembly.LoadFrom(FileName);    //动态创建dll

                //遍历插件集合
                Type[] allType = assembly.GetTypes();
                foreach (Type itype in allType)
                {
                    // The interface is matched by full name, ignoring case. The break means only
                    // the first matching type in an assembly becomes a plugin.
                    if (itype.IsPublic && !itype.IsAbstract && itype.GetInterface("PluginInterface.Interface.IPlugin", true) != null)
                    {
                        IPlugin plugin = (IPlugin)Activator.CreateInstance(itype);
                        plugin.Host = Global.Plugins;
                        plugin.Initialize();
                        // Add throws when another plugin already used the same Name. That instance
                        // has already been initialized but is kept in neither collection, and the
                        // error is logged.
                        lock (AllPlugins) { AllPlugins.Add(plugin.Name, plugin); }
                        lock (Global.Plugins.AvailablePlugins) { Global.Plugins.AvailablePlugins.Add(new PluginInterface.AvailablePlugin { Instance = plugin }); }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("加载插件出错，错误原因：" + e.Message);
            }
        }

        /// <summary>
        /// 关闭非登录插件
        /// </summary>
        public static void ClosePlugins()
        {
            try 
            {
                lock (AllPlugins)
                foreach (KeyValuePair<string, IPlugin> kvp in AllPlugins)
                {
                    // Only plugins flagged as logon modules are disposed, and their flag is
                    // cleared first. The entries stay in the dictionary, so GetPlugin still
                    // returns these disposed instances.
                    if (kvp.Value != null && kvp.Value.IsLogonModule)
                    {
                        kvp.Value.IsLogonModule = false;
                        kvp.Value.Dispose();
                    }
                }
                 
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 获取指定名称的插件
        /// </summary>
        /// <param name="pluginName">插件名称</param>
        /// <returns>返回插件</returns>
        public static IPlugin GetPlugin(string pluginName)
        {
            if (string.IsNullOrEmpty(pluginName))
            {
                throw new ArgumentNullException("pluginName不应该为空！！！");
            }
            if (AllPlugins ==null)
            {
                throw new ArgumentNullException("AllPlugins不能为空！！！");
            }
            IPlugin ip = null;
            lock (AllPlugins)
            if (AllPlugins.ContainsKey(pluginName))
            {
                ip = AllPlugins[pluginName];
            }
            return ip;
        }
    }
}
