using System;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using UtilCommon;
using SysFrame.Enum;
using SYSCommon;



namespace SysFrame
{
    /// <summary>
    /// 登录系统信息类
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Shared by InitSysFrameConfigInfo and UpdateConfigInfo, so both use one instance once
        /// either has created it.
        /// </summary>
        private static UtilFile.XML.Configuration config=null;

        /// <summary>
        /// 标识代码类型
        /// </summary>
        public static EIdentityCodeType IdentityCodeType = EIdentityCodeType.AlphaAndNumeric;
        /// <summary>
        /// 最小线程数
        /// </summary>
        public static int MinThreads = 5;
        /// <summary>
        /// 最大线程数
        /// </summary>
        public static int MaxThreads = 50;
        /// <summary>
        /// 是否自动更新
        /// </summary>
        public static bool IsAutoUpdate = true;
        /// <summary>
        /// 用户名允许最大输入长度
        /// </summary>
        public static int UsernameMaxLength = 15;
        /// <summary>
        /// 密码允许最大输入长度
        /// </summary>
        public static int PaswordMaxLength = 16;
        /// <summary>
        /// 新密码允许最小输入长度
        /// </summary>
        public static int NewPaswordMinLength = 8;
        /// <summary>
        /// 当前不允许访问登录的模式
        /// ‘NormalL’:‘系统正在初始化’，
        ///‘PreparePrize’：‘系统正在准备奖金比赛’，
        ///‘Prizeing’:‘系统正在进行奖金比赛’，
       /// ‘Maintain’:’系统正在维护’
        /// </summary>
        public static string CurLogonModel = string.Empty;
        /// <summary>
        /// 不允许访问登录的模式 'NormalLogon':'正常登陆',      'OnlyAllowBroker':'只允许经纪人登陆',      'NoLogon':'禁止登陆' 
        /// </summary>
        public static string NoLogonModel = string.Empty;
        /// <summary>
        /// 是否显示交易模块选择界面
        /// </summary>
        public static bool IsShowMoudleSelect = false;
        /// <summary>
        /// 是否强制修改密码
        /// </summary>
        public static bool IsForceChangePassword = true;
        /// <summary>
        /// 是否允许修改登陆密码
        /// </summary>
        public static bool IsModifyPassword = false;
        /// <summary>
        /// 首次登陆是否强制修改密码
        /// </summary>
        public static bool IsChangeFirstPwd = true;
        /// <summary>
        /// 首次登陆资金密码是否强制修改
        /// </summary>
        public static bool IsChangeFirstFundPwd = true;
        /// <summary>
        /// 是否显示上一次登录的 ip
        /// </summary>
        public static bool IsDisplayLastIP = true;
        /// <summary>
        /// 重新登录系统是否显示承诺书
        /// </summary>
        public static bool IsDisplayCommit = false;
        /// <summary>
        /// 当前日期
        /// </summary>
        public static string IsDisplayCommitday = string.Empty;
        /// <summary>
        /// 对勾 的 代表 今日不再显示
        /// </summary>
        public static bool IsDisplayChbCommit = true;
        /// <summary>
        /// 重新登录系统是否显示承诺书显示类型
        /// </summary>
        public static ECommitShowType CommitType = ECommitShowType.TodayNoShow;
        /// <summary>
        /// 首次登陆是否显示系统账户余额
        /// </summary>
        public static bool IsDisplayBalance = false;
        /// <summary>
        /// 报表导出URL
        /// </summary>
        public static string ReportUrl = string.Empty;
        /// <summary>
        /// 实时开户URL
        /// </summary>
        public static string AccountOnlineUrl = string.Empty;
        /// <summary>
        /// 在线客服URL
        /// </summary>
        public static string AddressLicense = string.Empty;
        /// <summary>
        /// 是否首次登录
        /// </summary>
        public static bool IsFirstLogon = true;
        /// <summary>
        /// 市场代码
        /// </summary>
        public static short MarketID = 0;
        /// <summary>
        /// 登录模式
        /// </summary>
        public static ELogonMode LogonMode = ELogonMode.NormalLogon;
        /// <summary>
        /// 市场代码提示信息
        /// </summary>
        public static string MarketInfo = string.Empty;
        /// <summary>
        /// 登录界面标准宽度
        /// </summary>
        public static float StandardWidth = 1920;
        /// <summary>
        /// 登录界面标准高度
        /// </summary>
        public static float StandardHeight = 1020;
        /// <summary>
        /// 记住的登录ID
        /// </summary>
        public static string UserID = string.Empty;
        /// <summary>
        /// 记住的登陆密码
        /// </summary>
        public static string LoginPwd = string.Empty;

        /// <summary>
        /// Semicolon-separated pool codes read from PoolNumber; GetPoolNumber must run after
        /// InitSysFrameConfigInfo for this to be filled.
        /// </summary>
        public static string poolNumber = string.Empty;//资金池编号的设置
        /// <summary>
        /// 本地句市
        /// </summary>
        public static short MarketSessionID = 0;
        public static int TradePasswordType = 1;
        public static int FundPasswordType = 1;
        public static bool IsFirstFiring = true;
        /// <summary>
        /// 签署协议URL
        /// </summary>
        public static string SignAgreementUrl = string.Empty;
        /// <summary>
        /// 初始化登录界面相关配置信息
        /// </summary>
        public static void InitSysFrameConfigInfo()
        {
            try
            {
                //获取客户端SystemConfig.xml配置文件信息
                config = new UtilFile.XML.Configuration(EnvironmentUtil.GetFullPath("SystemConfig.xml"));
                Hashtable htSystems = config.GetSection("Systems");
                // A missing or empty Systems section keeps every default below and writes nothing
                // to CommonMemoryData.
                if (htSystems == null || htSystems.Count == 0)
                    return;

                /*-----CryptDLL-----*/
                if (htSystems.Contains("AccountOnlineUrl"))//实时开户URL
                {
                    AccountOnlineUrl = htSystems["AccountOnlineUrl"].ToString();
                }
                if (htSystems.Contains("AddressLicense"))//在线客服URL
                {
                    AddressLicense = htSystems["AddressLicense"].ToString();
                }
                if (htSystems.Contains("ReportUrl"))
                {
                    ReportUrl = htSystems["ReportUrl"].ToString();//报表导出URL
                }
                if (htSystems.Contains("IsDisplayCommitday"))
                {
                    IsDisplayCommitday = htSystems["IsDisplayCommitday"].ToString();
                }

                /*-----SysFrame-----*/
                if (htSystems.Contains("MarketID"))
                {
                    MarketID = ConvertType.StrToShort(htSystems["MarketID"].ToString());
                    // The market code is also published as a string for other modules.
                    CommonMemoryData.GetInstance().MarketID = MarketID.ToString();
               }
                if (htSystems.Contains("MarketInfo"))
                {
                    MarketInfo = htSystems["MarketInfo"].ToString();
                }
                if (htSystems.Contains("NoLogonModel"))
                {
                    NoLogonModel = htSystems["NoLogonModel"].ToString();
                }
                if (htSystems.Contains("CurLogonModel"))
                {
                    CurLogonModel = htSystems["CurLogonModel"].ToString();
                }
                if (htSystems.Contains("IdentityCodeType"))
                {
                    // The integer is cast straight to the enum; values the enum does not define
                    // are not rejected here.
                    IdentityCodeType = (EIdentityCodeType)ConvertType.StrToInt(htSystems["IdentityCodeType"].ToString(), 0);
                }
                if (htSystems.Contains("IsAutoUpdate"))
                {
                    IsAutoUpdate = ConvertType.StrToBool(htSystems["IsAutoUpdate"].ToString(), true);
                }
                if (htSystems.Contains("IsChangeFirstPwd"))
                {
                    IsChangeFirstPwd = ConvertType.StrToBool(htSystems["IsChangeFirstPwd"].ToString(), true);
                }
                if (htSystems.Contains("IsChangeFirstFundPwd"))
                {
                    IsChangeFirstFundPwd = ConvertType.StrToBool(htSystems["IsChangeFirstFundPwd"].ToString(), true);
                }
                if (htSystems.Contains("IsDisplayBalance"))
                {
                    IsDisplayBalance = ConvertType.StrToBool(htSystems["IsDisplayBalance"].ToString(), false);
                }
                if (htSystems.Contains("IsDisplayChbCommit"))
                {
                    IsDisplayChbCommit = ConvertType.StrToBool(htSystems["IsDisplayChbCommit"].ToString(), false);
                }
                if (htSystems.Contains("IsDisplayCommit"))
                {
                    IsDisplayCommit = ConvertType.StrToBool(htSystems["IsDisplayCommit"].ToString(), false);
                }
                if (htSystems.Contains("IsDisplayLastIP"))
                {
                    IsDisplayLastIP = ConvertType.StrToBool(htSystems["IsDisplayLastIP"].ToString(), true);
                }
                if (htSystems.Contains("IsFirstLogon"))
                {
                    IsFirstLogon = ConvertType.StrToBool(htSystems["IsFirstLogon"].ToString(), false);
                }
                if (htSystems.Contains("IsForceChangePassword"))
                {
                    IsForceChangePassword = ConvertType.StrToBool(htSystems["IsForceChangePassword"].ToString(), true);
                }
                if (htSystems.Contains("IsModifyPassword"))
                {
                    IsModifyPassword = ConvertType.StrToBool(htSystems["IsModifyPassword"].ToString(), false);
                }
                if (htSystems.Contains("IsShowMoudleSelect"))
                {
                    IsShowMoudleSelect = ConvertType.StrToBool(htSystems["IsShowMoudleSelect"].ToString(), false);
                }
                if (htSystems.Contains("LogonMode"))
                {
                    LogonMode = (ELogonMode)ConvertType.StrToInt(htSystems["LogonMode"].ToString(), 0);
                }
                if (htSystems.Contains("MaxThreads"))
                {
                    MaxThreads = ConvertType.StrToInt(htSystems["MaxThreads"].ToString(), 50);
                }
                if (htSystems.Contains("MinThreads"))
                {
                    MinThreads = ConvertType.StrToInt(htSystems["MinThreads"].ToString(), 5);
                }
                if (htSystems.Contains("PaswordMaxLength"))
                {
                    PaswordMaxLength = ConvertType.StrToInt(htSystems["PaswordMaxLength"].ToString(), 15);
                }
                if (htSystems.Contains("NewPaswordMinLength"))
                {
                    NewPaswordMinLength = ConvertType.StrToInt(htSystems["NewPaswordMinLength"].ToString(), 6);
                }
                if (htSystems.Contains("CommitType"))
                {
                    CommitType = (ECommitShowType)ConvertType.StrToInt(htSystems["CommitType"].ToString(), 0);
                }
                if (htSystems.Contains("UsernameMaxLength"))
                {
                    UsernameMaxLength = ConvertType.StrToInt(htSystems["UsernameMaxLength"].ToString(), 15);
                }
                if (htSystems.Contains("StandardWidth"))
                {
                    // Only the key's presence counts; its value is ignored and the primary
                    // screen's current width is used.
                    StandardWidth = Screen.PrimaryScreen.Bounds.Width;
                }
                if (htSystems.Contains("StandardHeight"))
                {
                    // Likewise, the value is ignored in favour of the primary screen's height.
                    StandardHeight = Screen.PrimaryScreen.Bounds.Height;
                }
                if(htSystems.Contains("PoolNumber"))
                {
                    poolNumber = htSystems["PoolNumber"].ToString();
                }
                if(htSystems.Contains("MarketSessionID"))
                {
                    MarketSessionID = ConvertType.StrToShort(htSystems["MarketSessionID"].ToString());
                }
                if(htSystems.Contains("TradePasswordType"))
                {
                    // The short result is widened to int.
                    TradePasswordType =ConvertType.StrToShort( htSystems["TradePasswordType"].ToString());
                }
                if(htSystems.Contains("FundPasswordType"))
                {
                    FundPasswordType =ConvertType.StrToShort( htSystems["FundPasswordType"].ToString());
                }
                if(htSystems.Contains("IsFirstFiring"))
                {
                    IsFirstFiring =ConvertType.StrToBool( htSystems["IsFirstFiring"].ToString(), true);
                }
                if (htSystems.Contains("ModuleType"))
                {
                    // ModuleType is stored only in CommonMemoryData, not in a field of this class.
                    CommonMemoryData.GetInstance().ModuleType = ConvertType.StrToShort(htSystems["ModuleType"].ToString(), 1); 
                }
                if (htSystems.Contains("SignAgreementUrl"))
                {
                    SignAgreementUrl = htSystems["SignAgreementUrl"].ToString();
                }

            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values; the rest keep their
                // earlier ones.
                throw ex;
            }
           
        }
        /// <summary>
        /// 解析资金池编号
        /// </summary>
        public static void GetPoolNumber()
        {
            //显示该资金池，同时添加该添加到框架资金池的集合里面

            CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Clear();

            // Display names come from the resource pack, so it must be loaded before this runs.
            string oneName = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_OneNumber");
            string twoName = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_TwoNumber");
            string ThreeName = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_ThreeNumber");

            // An empty poolNumber yields one empty item that matches no code, leaving the pool
            // list empty. Example: "0;10;99" gives up to three entries.
            string[] PoolNum= poolNumber.Split(';');

        

            // Each recognised code is added only if the current user's SysNOList holds the
            // matching right; unknown codes are ignored.
            for (int i = 0; i < PoolNum.Length; i++)
            {     
                if (PoolNum[i].ToString() == "0") //分户的一级账户
                {
                    if (CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("103")) //判断该用户是否拥有该模块功能
                    {
                        // Key is the pool code, value its display name. Hashtable.Add throws
                        // ArgumentException if a code appears twice in poolNumber and passes its
                        // check.
                        CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(PoolNum[i].ToString(), oneName); 
                    }

                  


                }
                else if (PoolNum[i].ToString() == "10") //分户的二级账户
                {

                    if (CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("301"))  //判断该用户是否拥有该模块功能
                    {
                        CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(PoolNum[i].ToString(), twoName);
                    }

                 }
                    
                else if (PoolNum[i].ToString() == "99") //三级账户
                {

                   // Either right is enough for the third-level pool.
                   if(CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("302")|| CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("307"))  //判断该用户是否拥有该模块功能
                        {
                         CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(PoolNum[i].ToString(), ThreeName);
                       }

                   }                           

            }

        }


        /// <summary>
        /// 修改客户端SystemConfig.xml配置文件信息
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void UpdateConfigInfo(string section, string key, string value)
        {
            try
            {
                // Created here when InitSysFrameConfigInfo has not run yet.
                if (config == null)
                {
                    config = new UtilFile.XML.Configuration(EnvironmentUtil.GetFullPath("SystemConfig.xml"));
                }
                config.UpdateValue(section, key, value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Length must lie between NewPaswordMinLength and PaswordMaxLength, and the pattern also
        /// requires 6 to 20 ASCII letters and digits with at least one of each. With defaults 8 and
        /// 16, "abc12345" passes, "abcdefgh" fails (no digit) and "abc123" fails (too short). A
        /// null string throws.
        /// </summary>
        public static bool FnIsDigitOrLetter(string strMessage)
        {
            bool blnRet = false;
            //校验规则(new)
            string str_regex = "^(?=.*[0-9])(?=.*[a-zA-Z])([a-zA-Z0-9]{6,20})$";
            //判断字符个数
            if (strMessage.Length >= NewPaswordMinLength && strMessage.Length <= PaswordMaxLength && strMessage.Length <= PaswordMaxLength)
            {
                //判断字符中是否同时包含字母和数字
                if (System.Text.RegularExpressions.Regex.IsMatch(strMessage, str_regex))
                {
                    blnRet = true;    //如果校验通过返回true
                }
                else
                {
                    blnRet = false;   //如果校验不通过返回false
                }
            }
            return blnRet;
        }

        /// <summary>
        /// Exactly six characters, all digits. Without RegexOptions.ECMAScript, \d also matches
        /// non-ASCII decimal digits such as full-width ones.
        /// </summary>
        public static bool ValidateFundPassword(string strMessage)
        {
            bool blnRet = false;
            string str_regex = "^\\d+$";
            if (strMessage.Length == 6)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(strMessage, str_regex))
                {
                    blnRet = true;    //如果校验通过返回true
                }
                else
                {
                    blnRet = false;   //如果校验不通过返回false
                }
            }
            return blnRet;
        }
    }
}
