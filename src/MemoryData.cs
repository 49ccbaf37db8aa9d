/*
 * Keeps process-wide state of the system frame in one eagerly created instance: resources, the
 * log, the UI thread's synchronization context, skins, scaled control layout and the logon state
 * flags. Program.Main sets SynchContext and ControlLayout fills ControlLayoutDic before any form
 * opens. LogonFrm sets CurrentPluginName and IsLogoned, and other code reads them through
 * GetInstance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Threading;
using PluginInterface.Interface;
using SysFrame.Service;
using UtilCommon;
using UtilLog;

namespace SysFrame
{
    /// <summary>
    /// 系统框架内存数据（单例）
    /// </summary>
    public class MemoryData
    {
        /// <summary>
        /// Built during static initialization, so every GetInstance call returns the same object
        /// without locking.
        /// </summary>
        private static readonly MemoryData instance = new MemoryData();

        public static MemoryData GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// 系统框架资源（中文）
        /// </summary>
        public ResourceManager SysFrameResource { get; } = new ResourceManager(Constans.RESOURCE_ZH_PATH, typeof(MemoryData).Assembly);

        /// <summary>
        /// 系统框架日志
        /// </summary>
        public Logger SysFrameLogger { get; } = new Logger(EnvironmentUtil.GetFullPath("Log/SysFrame.log"));

        /// <summary>
        /// 界面线程的同步上下文
        /// </summary>
        public SynchronizationContext SynchContext { get; set; }

        /// <summary>
        /// 皮肤："类型;名称" → 皮肤路径
        /// </summary>
        public Dictionary<string, object> ColorStyle { get; } = new Dictionary<string, object>();

        /// <summary>
        /// 控件布局：窗体 → 控件名称 → 位置大小
        /// </summary>
        public Dictionary<string, Dictionary<string, Rectangle>> ControlLayoutDic { get; } = new Dictionary<string, Dictionary<string, Rectangle>>();

        /// <summary>
        /// 登录时选择的插件名称
        /// </summary>
        public string CurrentPluginName { get; set; }

        /// <summary>
        /// Set true by LogonFrm after a successful logon and reset to false when logon is cancelled
        /// or MainFrm closes.
        /// </summary>
        public bool IsLogoned { get; set; }
        public bool IsShowMessageBox { get; set; }
        public bool IsPopHQFrm { get; set; }
        /// <summary>
        /// Program.Main checks this after the logon loop ends and starts a new process when it is
        /// true.
        /// </summary>
        public bool IsStartSysFrame { get; set; }
        public bool IsShowExitTipFrm { get; set; }
        /// <summary>
        /// Only SetMessageBoxColor can change it.
        /// </summary>
        public bool IsMessageBoxColor { get; private set; }

        /// <summary>
        /// 当前登录的插件
        /// </summary>
        public IPlugin GetCurrentPlugin()
        {
            // Looks the plugin up by the stored name on every call, so it depends on LogonFrm
            // having set CurrentPluginName first.
            return PluginService.GetPlugin(CurrentPluginName);
        }

        /// <summary>
        /// 设置消息框是否使用皮肤颜色
        /// </summary>
        public void SetMessageBoxColor(bool isMessageBoxColor)
        {
            IsMessageBoxColor = isMessageBoxColor;
        }
    }
}
