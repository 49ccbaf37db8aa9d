using PluginInterface.Interface;
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using UtilCommon;

namespace SysFrame.Service
{
    /// <summary>
    /// 插件Service类。该类负责本系统中插件的加载与删除和查找等。
    /// </summary>
    public class PluginService
    {
        /// <summary>
        /// 通过异步调用加载插件
        /// </summary>
        public static void LoadPluginsByAsync()
        {
            // The loader runs on a new foreground thread, so the process stays alive until every
            // plugin has loaded, and callers may see an empty set until then.
            System.Threading.Thread autoTread = new System.Threading.Thread(LoadPlugins);
            autoTread.Start();
        }

        /// <summary>
        /// 加载插件。
        /// </summary>
        /// <exception cref="System.ApplicationException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        private static void LoadPlugins()
        {
            try
            {
                // Any exception from one plugin ends the loop, so later files in the folder are
                // not loaded; the error is only logged.
                foreach (string file in Directory.GetFiles(EnvironmentUtil.GetFullPath("Plugins/")))
                {
                    FileInfo fi = new FileInfo(file);
                    // The extension check is case-sensitive, so a file ending in ".DLL" is
                    // skipped.
                    if (fi.Extension.Equals(".dll"))
                    {
                        AddPlugin(file);
                    }
                }
            }
            catch (Exception exc)
            {
                MemoryData.GetInstance().SysFrameLogger.Error("加载插件出错，错误原因：" + exc.Message);

            }
        }

        /// <summary>
        /// 添加插件至系统中。
        /// </summary>
        /// <param name="FileName">插件程序集的路径；包括文件名的目录</param>
        /// <exception cref="ArgumentNullException"></exception>
        private static void AddPlugin(string FileName)
        {
            try
            {
                Assembly ass = Assembly.LoadFrom(FileName);
                foreach (Type t in ass.GetTypes())
                {
                    // Only the first public, non-abstract type that implements IPlugin is used
                    // from each assembly, because of the break below.
                    if ((t.IsPublic) && (!t.IsAbstract) && (t.GetInterface("PluginInterface.Interface.IPlugin", true) != null))
                    {
                        IPlugin plugin = (IPlugin)Activator.CreateInstance(ass.GetType(t.ToString()));
                        plugin.Initialize();
                        // Add throws on a duplicate Name, which stops loading of the remaining
                        // files.
                        AllPlugins.Add(plugin.Name, plugin);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 关闭所有插件
        /// </summary>
        public static void ClosePlugins()
        {
            try
            {
                // Only plugins still flagged as the logon module are disposed, and the flag is
                // cleared first so a second call skips them.
                foreach (KeyValuePair<string, IPlugin> pair in AllPlugins)
                {
                    if (((IPlugin)pair.Value) != null && ((IPlugin)pair.Value).IsLogonModule)
                    {
                        ((IPlugin)pair.Value).IsLogonModule = false;
                        ((IPlugin)pair.Value).Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }

        /// <summary>
        /// 返回特定的插件接口对象
        /// </summary>
        /// <param name="pluginName">插件名称</param>
        /// <returns>插件接口对象</returns>
        public static IPlugin GetPlugin(string pluginName)
        {
            // Returns null when no plugin has been registered under this name.
            IPlugin plugin = null;
            if (string.IsNullOrEmpty(pluginName))
            {
                throw new ArgumentNullException("pluginName不应该为空！！！");
            }
            if (AllPlugins == null)
            {
                throw new ArgumentNullException("AllPlugins不能为空！！！");
            }
            if (AllPlugins.ContainsKey(pluginName))
            {
                plugin = AllPlugins[pluginName];
            }
            return plugin;
        }

        /// <summary>
        /// This is a plain Dictionary filled on the loader thread and read from others without
        /// locking.
        /// </summary>
        private static Dictionary<string, IPlugin> AllPlugins = new Dictionary<string, IPlugin>();
    }
}
