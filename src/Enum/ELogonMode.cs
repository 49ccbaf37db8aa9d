namespace SysFrame.Enum
{
    /// <summary>
    /// 操作员登录模式
    /// </summary>
    public enum ELogonMode
    {
        /// <summary>
        /// 一般登陆模式
        /// </summary>
        NormalLogon = 0,
        /// <summary>
        /// 需要密钥，不需要输入账号密码
        /// </summary>
        NorKeyLogon=1,
        /// <summary>
        /// 自动登陆模式
        /// </summary>
        KeyLogon = 2
    }
}
