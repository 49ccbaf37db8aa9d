/*
 * Holds process-wide settings as static fields with built-in defaults: login modes, password
 * rules, thread pool sizes, display options and URLs. InitSysFrameConfigInfo overwrites these
 * fields from the Systems section of SystemConfig.xml. It keeps the Configuration object it
 * opened, and UpdateConfigInfo reuses that object or opens the file itself if none exists.
 * GetPoolNumber turns the loaded poolNumber list into labelled fund-pool entries for the logged-in
 * user. FnIsDigitOrLetter checks passwords against the loaded length limits, so both methods see
 * only the field initializers unless InitSysFrameConfigInfo has run first.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using SysFrame.Enum;
using UtilFile.XML;
using UtilCommon;
using SYSCommon;
namespace SysFrame
{
    public static partial class Config
    {
        /// <summary>
        /// Set by InitSysFrameConfigInfo, or lazily by UpdateConfigInfo, and null until one of them
        /// runs.
        /// </summary>
        private static Configuration config = null;
        /// <summary>
        /// 交易帐号的类型
        /// </summary>
        public static EIdentityCodeType IdentityCodeType = EIdentityCodeType.AlphaAndNumeric;
        /// <summary>
        /// 线程池保留线程最小数
        /// </summary>
        public static int MinThreads = 5;
        /// <summary>
        /// 线程池最大线程数
        /// </summary>
        public static int MaxThreads = 50;
        /// <summary>
        /// 是否需要自动更新
        /// </summary>
        public static bool IsAutoUpdate = true;
        /// <summary>
        /// 用户名的最大长度
        /// </summary>
        public static int UsernameMaxLength = 15;
        /// <summary>
        /// 密码的最大长度
        /// </summary>
        public static int PaswordMaxLength = 16;
        /// <summary>
        /// 新密码的最小长度
        /// </summary>
        public static int NewPaswordMinLength = 8;
        /// <summary>
        /// 当前的登录模式
        /// </summary>
        public static string CurLogonModel = string.Empty;
        /// <summary>
        /// 当前不具有的登录模式
        /// </summary>
        public static string NoLogonModel = string.Empty;
        /// <summary>
        /// 是否显示模块选择框
        /// </summary>
        public static bool IsShowMoudleSelect = false;
        /// <summary>
        /// 是否强制要求修改过期密码
        /// </summary>
        public static bool IsForceChangePassword = true;
        /// <summary>
        /// 是否显示修改密码
        /// </summary>
        public static bool IsModifyPassword = false;
        /// <summary>
        /// 登录时候是否提示要首次修改登录密码
        /// </summary>
        public static bool IsChangeFirstPwd = true;
        /// <summary>
        /// 登录时候是否提示要首次修改资金密码
        /// </summary>
        public static bool IsChangeFirstFundPwd = true;
        /// <summary>
        /// 登录时候是否要显示上次登录IP
        /// </summary>
        public static bool IsDisplayLastIP = true;
        /// <summary>
        /// 是否显示交收提示信息
        /// </summary>
        public static bool IsDisplayCommit = false;
        /// <summary>
        /// 交收提示信息时间
        /// </summary>
        public static string IsDisplayCommitday = string.Empty;
        /// <summary>
        /// 是否显示交收确认提示框
        /// </summary>
        public static bool IsDisplayChbCommit = true;
        /// <summary>
        /// 交收信息显示类型
        /// </summary>
        public static ECommitShowType CommitType = ECommitShowType.TodayNoShow;
        /// <summary>
        /// 是否显示余额
        /// </summary>
        public static bool IsDisplayBalance = false;
        /// <summary>
        /// 报盘地址
        /// </summary>
        public static string ReportUrl = string.Empty;
        /// <summary>
        /// 在线账户申请第一步
        /// </summary>
        public static string AccountOnlineUrl = string.Empty;
        /// <summary>
        /// license连接
        /// </summary>
        public static string AddressLicense = string.Empty;
        /// <summary>
        /// 第一次登陆
        /// </summary>
        public static bool IsFirstLogon = true;
        /// <summary>
        /// 市场编号
        /// </summary>
        public static short MarketID = 0;
        /// <summary>
        /// 当前用户登录模式
        /// </summary>
        public static ELogonMode LogonMode = ELogonMode.NormalLogon;
        /// <summary>
        /// 市场码
        /// </summary>
        public static string MarketInfo = string.Empty;
        /// <summary>
        /// 标准分辨率
        /// </summary>
        public static float StandardWidth = 1920;
        /// <summary>
        /// Pairs with StandardWidth as the reference resolution; InitSysFrameConfigInfo can replace
        /// both values.
        /// </summary>
        public static float StandardHeight = 1020;
        /// <summary>
        /// 用户名
        /// </summary>
        public static string UserID = string.Empty;
        /// <summary>
        /// 资金池编号
        /// </summary>
        public static string poolNumber = string.Empty;
        /// <summary>
        /// 交易所编号
        /// </summary>
        public static short MarketSessionID = 0;
        /// <summary>
        /// 读取系统XML配置文件的信息
        /// </summary>
        public static void InitSysFrameConfigInfo()
        {
            // Any exception, from opening the file to converting a value, is rethrown to the
            // caller. Fields assigned before the failure keep their new values, and later fields
            // keep their previous ones.
            try
            {
                //加载系统配置文件(xml)
                config = new Configuration(EnvironmentUtil.GetFullPath("SystemConfig.xml"));
                // Every setting comes from this one section as a key-to-value table. Each key is
                // checked with Contains, so a key absent from the file leaves its field unchanged.
                Hashtable htSystems = config.GetSection("Systems");
                // A missing or empty section returns before any field is touched, leaving all
                // defaults in place.
                if (htSystems == null || htSystems.Count == 0)
                    return;

                //在线申请URL
                if (htSystems.Contains("AccountOnlineUrl"))
                    AccountOnlineUrl = htSystems["AccountOnlineUrl"].ToString();
                //license地址
                if (htSystems.Contains("AddressLicense"))
                    AddressLicense = htSystems["AddressLicense"].ToString();
                //报盘URL
                if (htSystems.Contains("ReportUrl"))
                    ReportUrl = htSystems["ReportUrl"].ToString();


                //登录时候是否要显示交收的提示信息
                if (htSystems.Contains("IsDisplayCommitday"))
                    IsDisplayCommitday = htSystems["IsDisplayCommitday"].ToString();

                //市场编号
                if (htSystems.Contains("MarketID"))
                {
                    MarketID = ConvertType.StrToShort(htSystems["MarketID"].ToString());
                    // The value is copied as text into the shared CommonMemoryData instance, so
                    // code that reads MarketID from there sees the same value as Config.MarketID
                    // after loading.
                    CommonMemoryData.GetInstance().MarketID = Config.MarketID.ToString();
                }

                //市场码
                if (htSystems.Contains("MarketInfo"))
                    MarketInfo = htSystems["MarketInfo"].ToString();

                //不具有的登录模式
                if (htSystems.Contains("NoLogonModel"))
                    NoLogonModel = htSystems["NoLogonModel"].ToString();

                //当前具有的登录模式
                if (htSystems.Contains("CurLogonModel"))
                    CurLogonModel = htSystems["CurLogonModel"].ToString();
                //登录模式
                if (htSystems.Contains("LogonMode"))
                    LogonMode = (ELogonMode)ConvertType.StrToInt(htSystems["LogonMode"].ToString(), 0);

                //登录标识码的类型
                if (htSystems.Contains("IdentityCodeType"))
                    IdentityCodeType = (EIdentityCodeType)ConvertType.StrToInt(htSystems["IdentityCodeType"].ToString(), 0);
                //线程池保留线程最小数
                if (htSystems.Contains("MinThreads"))
                    MinThreads = ConvertType.StrToInt(htSystems["MinThreads"].ToString(), 5);
                //线程池最大线程数
                if (htSystems.Contains("MaxThreads"))
                    MaxThreads = ConvertType.StrToInt(htSystems["MaxThreads"].ToString(), 50);
                //是否需要自动更新
                if (htSystems.Contains("IsAutoUpdate"))
                    IsAutoUpdate = ConvertType.StrToBool(htSystems["IsAutoUpdate"].ToString(), true);
                //是否提示要修改初始密码  
                if (htSystems.Contains("IsChangeFirstPwd"))
                    IsChangeFirstPwd = ConvertType.StrToBool(htSystems["IsChangeFirstPwd"].ToString(), true);
                //是否提示要修改初始资金密码   
                if (htSystems.Contains("IsChangeFirstFundPwd"))
                    IsChangeFirstFundPwd = ConvertType.StrToBool(htSystems["IsChangeFirstFundPwd"].ToString(), true);
                //是否显示余额
                if (htSystems.Contains("IsDisplayBalance"))
                    IsDisplayBalance = ConvertType.StrToBool(htSystems["IsDisplayBalance"].ToString(), false);

                //交收确认提示框
                if (htSystems.Contains("IsDisplayChbCommit"))
                    IsDisplayChbCommit = ConvertType.StrToBool(htSystems["IsDisplayChbCommit"].ToString(), false);
                //登录时候是否要显示交收的提示信息
                if (htSystems.Contains("IsDisplayCommit"))
                    IsDisplayCommit = ConvertType.StrToBool(htSystems["IsDisplayCommit"].ToString(), false);
                //登录时候是否要显示上次登录IP
                if (htSystems.Contains("IsDisplayLastIP"))
                    IsDisplayLastIP = ConvertType.StrToBool(htSystems["IsDisplayLastIP"].ToString(), true);
                //是否第一次登录
                if (htSystems.Contains("IsFirstLogon"))
                    IsFirstLogon = ConvertType.StrToBool(htSystems["IsFirstLogon"].ToString(), false);
                //是否强制要求修改过期密码
                if (htSystems.Contains("IsForceChangePassword"))
                    IsForceChangePassword = ConvertType.StrToBool(htSystems["IsForceChangePassword"].ToString(), true);
                //密码最大长度
                if (htSystems.Contains("PaswordMaxLength"))
                    PaswordMaxLength = ConvertType.StrToInt(htSystems["PaswordMaxLength"].ToString(), 15);
                //新密码最小长度
                if (htSystems.Contains("NewPaswordMinLength"))
                    NewPaswordMinLength = ConvertType.StrToInt(htSystems["NewPaswordMinLength"].ToString(), 6);

                //是否显示修改密码
                if (htSystems.Contains("IsModifyPassword"))
                    IsModifyPassword = ConvertType.StrToBool(htSystems["IsModifyPassword"].ToString(), false);
                //交收提示信息显示类型
                if (htSystems.Contains("CommitType"))
                    CommitType = (ECommitShowType)ConvertType.StrToInt(htSystems["CommitType"].ToString(), 0);
                //是否显示模块选择框
                if (htSystems.Contains("IsShowMoudleSelect"))
                    IsShowMoudleSelect = ConvertType.StrToBool(htSystems["IsShowMoudleSelect"].ToString(), false);
                //用户名最大长度
                if (htSystems.Contains("UsernameMaxLength"))
                    UsernameMaxLength = ConvertType.StrToInt(htSystems["UsernameMaxLength"].ToString(), 15);

                //标准分辨率
                if (htSystems.Contains("StandardWidth"))
                    StandardWidth = ConvertType.StrToFloat(htSystems["StandardWidth"].ToString(), StandardWidth);
                // An empty or invalid value keeps the field's own, which starts at 1920 and 1020.
                if (htSystems.Contains("StandardHeight"))
                    StandardHeight = ConvertType.StrToFloat(htSystems["StandardHeight"].ToString(), StandardHeight);
                //资金池编号
                if (htSystems.Contains("PoolNumber"))
                    poolNumber = htSystems["PoolNumber"].ToString();

                // The keys from here down fill MarketSessionID, TradePasswordType,
                // FundPasswordType, IsFirstFiring and SignAgreementUrl on this class, and
                // ModuleType on CommonMemoryData.
                if (htSystems.Contains("MarketSessionID"))
                    MarketSessionID = ConvertType.StrToShort(htSystems["MarketSessionID"].ToString());
                if(htSystems.Contains("TradePasswordType"))
                {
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
                    // ModuleType is stored only on CommonMemoryData, and Config keeps no copy of
                    // it.
                    CommonMemoryData.GetInstance().ModuleType = ConvertType.StrToShort(htSystems["ModuleType"].ToString(), 1); 
                }
                if (htSystems.Contains("SignAgreementUrl"))
                {
                    // The URL is stored exactly as its string form was read, with no trimming or
                    // checking.
                    SignAgreementUrl = htSystems["SignAgreementUrl"].ToString();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the fund-pool table for the current user. Each ';'-separated code in poolNumber
        /// is kept only when the user's SysNOList contains the matching system number, and it is
        /// stored with a label read from the SysFrame resources. A logged-in user must exist,
        /// because GetCurUserInfo().UserLogoedInfo is read for every recognised code.
        /// </summary>
        public static void GetPoolNumber()
        {
            // Clearing first makes a repeated call rebuild the table instead of adding the same
            // codes again.
            CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Clear();
            //配资主账户
            string number0 = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_OneNumber");
            //配资子账户
            string number1 = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_TwoNumber");
            //配资资金账户
            string number2 = MemoryData.GetInstance().SysFrameResource.GetString("Sys_LF_ThreeNumber");
            // Example: poolNumber "0;99" for a user whose SysNOList holds 103 and 307 yields entry
            // "0" with the Sys_LF_OneNumber text and entry "99" with the Sys_LF_ThreeNumber text.
            // An empty poolNumber splits into one empty string and adds nothing.
            string[] strPool = poolNumber.Split(new char[] { ';' });
            for (int i = 0; i < strPool.Length; i++)
            {
                // Code 0 needs system 103. The && means the user info is read only after the code
                // matches.
                if (strPool[i] == "0" && CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("103"))//获取当前资金账户
                {
                    CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(strPool[i], number0);
                }
                else if (strPool[i] == "10" && CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("301"))
                {
                    CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(strPool[i], number1);
                }
                else if (strPool[i] == "99")
                {
                    // Code 99 is accepted for system 302 or 307. Codes other than 0, 10 and 99 are
                    // ignored.
                    if (CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("302") || CommonMemoryData.GetInstance().GetCurUserInfo().UserLogoedInfo.SysNOList.Contains("307"))
                    {
                        CommonMemoryData.GetInstance().SysConfigInfo.HtFundsPool.Add(strPool[i], number2);
                    }
                }
            }
        }

        /// <summary>
        /// 更新系统配置文件(xml)的某个节点的某个属性的值
        /// </summary>
        /// <param name="section"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void UpdateConfigInfo(string section, string key, string value)
        {
            // Writes one key in one section through the shared Configuration object, and any
            // exception propagates to the caller.
            try
            {
                // Lets updates work even when InitSysFrameConfigInfo has not run. The object
                // created here is reused by later updates and replaced by the next
                // InitSysFrameConfigInfo call.
                if (config == null)
                    config = new Configuration(EnvironmentUtil.GetFullPath("SystemConfig.xml"));

                // Only the stored configuration changes here. The static fields keep their current
                // values until InitSysFrameConfigInfo reads the file again.
                config.UpdateValue(section, key, value);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 判断密码是否符合规则
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static bool FnIsDigitOrLetter(string strMessage)
        {
            // Accepts a password only when two checks pass. Its length must lie between
            // NewPaswordMinLength and PaswordMaxLength, and it must match the pattern, which needs
            // at least one digit and at least one ASCII letter and allows only 6 to 20 ASCII
            // letters and digits.
            bool bTemp = false;
            //正则表达式，不能全数字,不能全是字母，必须是数字和字母的组合,且长度满足配置文件中的范围。
            string regex = @"^(?=.*[0-9])(?=.*[a-zA-Z])([a-zA-Z0-9]{6,20})$";
            // Both limits apply, so the accepted range is their overlap: with the defaults 8 and
            // 16, lengths 8 to 16 pass. A null argument throws on Length instead of returning
            // false.
            if (strMessage.Length >= NewPaswordMinLength && strMessage.Length <= PaswordMaxLength)
            {
                // Example: "abc12345" (8 characters) matches, "12345678" fails for having no
                // letter, and "abc_1234" fails because of the underscore.
                if (Regex.IsMatch(strMessage, regex))
                    bTemp = true;
                else
                    bTemp = false;
            }
            // Stays false when the length check fails, and the pattern is never run in that case.
            return bTemp;
        }
    }
}
