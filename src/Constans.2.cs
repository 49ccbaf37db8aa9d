using System;
using System.Windows.Forms;
using SYSCommon;
using UtilLog;
using PluginInterface.Interface;
using SYSCommon.VO.ProtocolVO.CommonResponseVO;
using SYSCommon.VO.CommonVO;
using System.Threading;
using SYSCommon.ResourceUtil;
using SYSCommon.Disk;
using OwnDrawControl.Zenvovel.Control.MyMessageBox;
using ProxySocket;
using SysFrame.View;
using UtilCommon;
using SYSCommon.VO;

namespace SysFrame
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public static class Constans
    {
        /// <summary>
        /// 组件集合文件相对路径(AssemblyList.xml)
        /// </summary>
        public const String ASSEMBLYLIST_NAME = "AssemblyList.xml";
        /// <summary>
        /// 中文资源相对路径(ZenvovelSysFrame.ch)
        /// </summary>
        public const String RESOURCE_ZH_PATH = "ZenvovelSysFrame.ch";
        /// <summary>
        /// 英文资源相对路径(ZenvovelSysFrame.en)
        /// </summary>
        public const String RESOURCE_EN_PATH = "ZenvovelSysFrame.en";
        /// <summary>
        /// 系统配置文件相对路径(SystemConfig.xml)
        /// </summary>
        public const String CONFIG_PATH = "SystemConfig.xml";
        /// <summary>
        /// 系统颜色设置文件相对路径(SetColorUrl.xml)
        /// </summary>
        public const String CONFIG_SKINCOLOR = "SetColorUrl.xml";
        /// <summary>
        /// 系统配置信息文件文件相对路径(SystemSet.ini)
        /// </summary>
        public const String SYSFRAME_SET_PATH = "SystemSet.ini";
        /// <summary>
        /// 系统设置文件中[SysFrameSet]部分在设置项语言中的节点标识
        /// </summary>
        public const String SYSFRAMESET_SECTION_NAME = "SysFrameSet";
        /// <summary>
        /// 系统设置文件中等于[LanguageSet]
        /// </summary>
        public const String SYSFRAMESET_SETLANGUAGE_NAME = "LanguageSet";
        /// <summary>
        /// 系统设置文件中等于[NetworkSet]
        /// </summary>
        public const String SYSFRAMESET_SETNET_NAME = "NetworkSet";
        /// <summary>
        /// 系统设置文件中[Lock]加密模式标识
        /// </summary>
        public const String SYSFRAMESET_SECTION_NAME_Lock = "Lock";
        /// <summary>
        /// 系统启动－－界面是否需要检测
        /// </summary>
        public const string IsCheckProtectUser = "CheckProtectUser";
        /// <summary>
        /// 系统设置文件中[SetMessageTitle]在设置项语言中的节点标识
        /// </summary>
        public const String SYSFRAMESET_SECTION_NAME_MessageTitle = "MessageTitle";
        /// <summary>
        /// 系统设置文件中[SetSkinColor]在设置项语言中的节点标识
        /// </summary>
        public const String SYSFRAMESET_Color = "SetSkinColor";
        /// <summary>
        /// 上次登录名资料文件相对路径(user.txt)
        /// </summary>
        public const String UserName_PATH = "user.txt";
        /// <summary>
        /// 控件配置文件名(SysControlConfig.xml)
        /// </summary>
        public const String CONTROLLAYOUT_NAME = "SysControlConfig.xml";
        /// <summary>
        /// 菜单节点文件相对路径(Nodes.xml)
        /// </summary>
        public const String MENU_PATH = "Nodes.xml";
        /// <summary>
        /// 插件路径相对路径(Plugins/)
        /// </summary>
        public const String PLUGIN_PATH = "Plugins/";
        /// <summary>
        /// 更新信息文件相对路径(UpdateList.xml)
        /// </summary>
        public const String UPDATELIST_PATH = "UpdateList.xml";
        /// <summary>
        /// 上次登录的注册表mac地址文件相对路径(macAdress.txt)
        /// </summary>
        public const String MacAdress_PATH = "macAdress.txt";
        /// <summary>
        /// 用户记忆文件路径,如果同时登陆两个不同账户时使用多个文件相对路径(user.memory)
        /// </summary>
        public const String USERMEMORY_PATH = "user.memory";

        /// <summary>
        /// 融资交易界面分割条的高度
        /// </summary>
        public const Int32 HQTRADE_SPLITTERDISTANCE = 412;
         /// <summary>
        /// 默认验证码位数
        /// </summary>
        public const Int32 CODE_LENGTH = 4;
         /// <summary>
        /// 行情按钮移动距离(50)
        /// </summary>
        public const Int32 BTN_MOVE_DISTANCE = 50;
         /// <summary>
        /// 更新等级(1)
        /// </summary>
        public const Int32 UPDATE_LEVEL = 1;
        /// <summary>
        /// 菜单间的距离(1)
        /// </summary>
        public const Int32 MENU_DISTANCE = 1;
        /// <summary>
        /// 一级菜单默认的起始横坐标位置(1)
        /// </summary>
        public const Int32 MENU_X = 1;
        /// <summary>
        /// 一级菜单默认的起始纵坐标位置(0)
        /// </summary>
        public const Int32 MENU_Y = 0;
        /// <summary>
        /// 一级菜单默认的最小横坐标间距(0)
        /// </summary>
        public const Int32 MENU_MIN_X = 0;
        /// <summary>
        /// 一级菜单的高度(20)
        /// </summary>
        public const Int32 MENU_SPLITTERDISTANCE = 20;
        /// <summary>
        /// 110主窗口宽度(1800).
        /// </summary>
        public const Int32 SysScrollWidth = 1800;
        /// <summary>
        /// 110主窗口高度(915).
        /// </summary>
        public const Int32 SysScrollHeight = 915;
        /// <summary>
        /// 调整交易界面高度.
        /// </summary>
        public const Int32 ResizeTradeFormHeight = 440;

        /// <summary>
        /// 加密大小写字母,数字及常用字符 (aA0!)
        /// </summary>
        public const string MD5KEY = "<MD5_KEY>";
        /// <summary>
        /// 加密大小写字母,数字及常用字符 (aA0!)
        /// </summary>
        public const string MD5VALUE = "<MD5_VALUE>";



        /// <summary>
        /// DES密钥
        /// </summary>
        public const string DESKEY = "<DES_KEY>";
        /// <summary>
        /// DES密钥向量
        /// </summary>
        public const string DESVALUE = "<DES_IV>";
    }
}
