/*
 * Holds login-related settings as shared static fields and checks whether a fund password has the
 * required form.
 */
using System;
namespace SysFrame
{
    /// <summary>
    /// 登录系统信息类
    /// </summary>
    public static partial class Config
    {
        /// <summary>
        /// 记住的登陆密码
        /// </summary>
        public static string LoginPwd = string.Empty;
        public static int TradePasswordType = 1;
        public static int FundPasswordType = 1;
        public static bool IsFirstFiring = true;
        /// <summary>
        /// 签署协议URL
        /// </summary>
        public static string SignAgreementUrl = string.Empty;

        public static bool ValidateFundPassword(string strMessage)
        {
            bool blnRet = false;
            string str_regex = "^\\d+$";
            // Only a string of exactly six characters, each matched by \d, returns true; any other
            // length skips the regex and returns false, so "12345" fails and "123456" passes.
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
