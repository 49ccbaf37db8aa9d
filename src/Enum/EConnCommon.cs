using System;

namespace SysFrame.Enum
{
    public enum EMenuType
    {
        Expand = 0, //展开
        Contract = 1 //收起
    }

    /// <summary>
    /// Members take the implicit values 0, 1 and 2 in declaration order, so inserting one shifts
    /// the values of those after it.
    /// </summary>
    public enum ELogonMode  //登陆模式
    { 
        NormalLogon,        //普通登陆
        NorKeyLogon,        //快速登陆模式
        KeyLogon            //密钥登陆
    }

    public enum ELogonError
    {
        /// <summary>用户不存在错误</summary>
        UserNoExist,
        /// <summary>用户登陆，口令错误</summary>        
        PasswordError, 
        /// <summary>用户登陆服务器连接错误</summary>        
        ConnectFail        
    }

    public enum EIdentityCodeType
    {
        /// <summary>
        /// 字母加数字
        /// </summary>
        AlphaAndNumeric = 0,

        /// <summary>
        /// 纯字母
        /// </summary>
        PureAlpha = 1,

        /// <summary>
        /// 纯数字
        /// </summary>
        PureNumeric = 2
    }

    /// <summary>
    /// key处理结果状态
    /// </summary>
    public enum EKeyResultType
    {
        /// <summary>
        /// -1 未插入key
        /// </summary>
        UnInsertKey = -1,

        /// <summary>
        /// -2 key市场号与客户端配置的市场号不符
        /// </summary>
        ErrorMarketKey = -2,       

        /// <summary>
        /// -3 key姓名与数据中心返回的姓名不符
        /// </summary>
        NameErrorMatchKey = -3,

        /// <summary>
        /// -4 临时key
        /// </summary>
        BrokenKey = -4,

        /// <summary>
        /// -10 读取异常      
        /// </summary>
        ReadKeyError = -10,

        /// <summary>
        /// Success is -9 and every failure is also negative, so results must be compared with the
        /// named values, never tested by sign.
        /// </summary>
        Success = - 9
    }
}
