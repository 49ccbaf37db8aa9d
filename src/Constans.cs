namespace SysFrame
{
    /// <summary>
    /// These are const fields, so their values are copied into every assembly that uses them at
    /// build time; changing one requires rebuilding those assemblies too. MENU_PATH is read by
    /// MenuService, PLUGIN_PATH is scanned for .dll files, and UPDATE_LEVEL is compared with the
    /// update level to force an update. UpdateService passes the literal "UpdateList.xml" rather
    /// than UPDATELIST_PATH, so a new file name must be changed in both places.
    /// </summary>
    public static partial class Constans
    {
        //程序集加载路径
        public const string ASSEMBLYLIST_NAME = "AssemblyList.xml";

        //语言文件所在程序集名称
        public const string RESOURCE_ZH_PATH = "GnntSysFrame.ch";
        public const string RESOURCE_EN_PATH = "GnntSysFrame.en";
       
        /// <summary>
        /// 配置文件路径
        /// </summary>
        public const string CONFIG_PATH = "SystemConfig.xml";

        public const string CONFIG_SKINCOLOR = "SetColorUrl.xml";

        /// <summary>
        /// 系统登陆配置文件
        /// </summary>
        public const string SYSFRAME_SET_PATH = "SystemSet.ini";

        /// <summary>
        /// nodes文件路径
        /// </summary>
        public const string MENU_PATH = "Nodes.xml";

        /// <summary>
        /// 更新文件路径
        /// </summary>
        public const string UPDATELIST_PATH = "UpdateList.xml";

        /// <summary>
        /// 缓存用户登录文件（内容已加密）
        /// </summary>
        public const string USERMEMORY_PATH = "user.memory";

        public const int CODE_LENGTH = 4;

        /// <summary>
        /// 智能移动长度
        /// </summary>
        public const int BTN_MOVE_DISTANCE = 50;

        /// <summary>
        /// 是否强制升级（1为强制升级）
        /// </summary>
        public const int UPDATE_LEVEL = 1;

        /// <summary>
        /// ini文件section名
        /// </summary>
        public const string SYSFRAMESET_SECTION_NAME = "SysFrameSet";

        /// <summary>
        /// ini文件section名
        /// </summary>
        public const string SYSFRAMESET_SETLANGUAGE_NAME = "LanguageSet";

        /// <summary>
        /// ini文件section名
        /// </summary>
        public const string SYSFRAMESET_SETNET_NAME = "NetworkSet";

        /// <summary>
        /// ini文件section名
        /// </summary>
        public const string SYSFRAMESET_SECTION_NAME_Lock = "Lock";

        public const string IsCheckProtectUser = "CheckProtectUser";
        /// <summary>
        /// 设置消息框标题
        /// </summary>
        public const string SYSFRAMESET_SECTION_NAME_MessageTitle = "MessageTitle";

        /// <summary>
        /// 设置是否启用换肤色
        /// </summary>
        public const string SYSFRAMESET_Color = "SetSkinColor";

        /// <summary>
        /// 程序系统菜单缩放距离
        /// </summary>
        public const int MENU_DISTANCE = 1;

        /// <summary>
        /// 菜单x轴初始坐标
        /// </summary>
        public const int MENU_X = 1;

        /// <summary>
        /// 菜单y轴初始坐标,(用于显示导航菜单无用数据)
        /// </summary>
        public const int MENU_Y = 0;

        /// <summary>
        /// 菜单x轴最小坐标
        /// </summary>
        public const int MENU_MIN_X = 0;

        /// <summary>
        /// 系统窗口长度
        /// </summary>
        public const int SysScrollWidth = 1800;
        /// <summary>
        /// 系统窗口高度
        /// </summary>
        public const int SysScrollHeight = 915;
        
        public const string UserName_PATH = "user.txt";

        /// <summary>
        /// 菜单栏拉动间距
        /// </summary>
        public const int MENU_SPLITTERDISTANCE = 0;

        /// <summary>
        /// 控制文件路径
        /// </summary>
        public const string CONTROLLAYOUT_NAME = "SysControlConfig.xml";

        /// <summary>
        /// 插件文件路径
        /// </summary>
        public const string PLUGIN_PATH = "Plugins/";

        /// <summary>
        /// 行情页面分割窗体
        /// </summary>
        public const int HQTRADE_SPLITTERDISTANCE = 360;

        /// <summary>
        /// 改变交易界面高度
        /// </summary>
        public const int ResizeTradeFormHeight = 410;
    }
}
