namespace SysFrame.Enum
{
    /// <summary>
    /// 登录错误
    /// </summary>
    public enum ELogonError
    {
        /// <summary>
        /// 用户不存在
        /// </summary>
        UserNoExist =0,
        /// <summary>
        /// 密码错误
        /// </summary>
        PasswordError =1,
        /// <summary>
        /// 连接断开
        /// </summary>
        ConnectFail =2
    }
}
