/*
 * Holds the one plugin host the system frame exposes to plugins, a shared PluginHost created when
 * Global is first used. Plugins get the SystemConfig.xml settings, the frame's resources and icon,
 * and the AvailablePlugins collection that PluginService fills.
 */
using System.Collections;
using System.Drawing;
using System.Resources;
using PluginInterface;
using PluginInterface.Interface;
using SYSCommon;
using UtilCommon;

namespace SysFrame
{
    /// <summary>
    /// 插件宿主（SetNetWork、TestSpeedForm 使用的名称）
    /// </summary>
    public static class Global
    {
        /// <summary>
        /// Created during Global's static initialization; LogonFrm locks its AvailablePlugins while
        /// copying it.
        /// </summary>
        public static readonly PluginHost Plugins = new PluginHost();
    }

    /// <summary>
    /// 系统框架作为插件宿主：交给本版本的配置文件、资源、图标和 PluginService 加载的插件
    /// </summary>
    public class PluginHost : IPluginHost
    {
        /// <summary>
        /// SystemConfig.xml
        /// </summary>
        public ConfigurationInfo ConfigurationInfo { get; } = new ConfigurationInfo(EnvironmentUtil.GetFullPath(Constans.CONFIG_PATH));

        /// <summary>
        /// 插件名称 → PluginConfigInfo
        /// </summary>
        public Hashtable HtConfigInfo { get; } = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Both resource properties return the same SysFrameResource, so plugins see identical
        /// strings under either name.
        /// </summary>
        public ResourceManager PMESResourceManager
        {
            get { return MemoryData.GetInstance().SysFrameResource; }
        }

        public ResourceManager SysResourceManager
        {
            get { return MemoryData.GetInstance().SysFrameResource; }
        }

        public Icon SystemIcon
        {
            // Read on each access, so it returns the icon that Program.Main assigns at startup
            // even if the host was created earlier.
            get { return CommonMemoryData.GetInstance().SysConfigInfo.SysIcon; }
        }

        /// <summary>
        /// PluginService 加载的插件
        /// </summary>
        public AvailablePlugins AvailablePlugins { get; } = new AvailablePlugins();
    }

    /// <summary>
    /// 运行环境下拉项
    /// </summary>
    public class EnvCBListItem
    {
        public string Key { get; set; }
    }
}
