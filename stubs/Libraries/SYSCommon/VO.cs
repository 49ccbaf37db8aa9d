// Stands in for the SYSCommon library's value objects that the frame and its plug-ins pass to each other.
using System.Collections.Generic;
using System.Threading;

namespace SYSCommon.VO.CommonVO
{
    public class UserLogonedInfoVO
    {
        public List<string> SysNOList { get; set; } = new List<string>();
        public string LastTime { get; set; }
        public string LastIP { get; set; }
        /// <summary>首次登录须修改交易密码 / 资金密码</summary>
        public bool IsChangeTradePwd { get; set; }
        public bool IsChangeFundPwd { get; set; }
    }

    public class WaitCallStateVO
    {
        public object RequestCondition { get; set; }
        public WaitCallback CallBack { get; set; }
    }

    public class LogonInfoVO
    {
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class LogonResultInfoVO
    {
        public bool IsLogonSuccess { get; set; }
        public string ResultInfo { get; set; }
    }

    public class MenuItemPropertyVO
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string ImageIcoPath { get; set; }
        public string SelectImageIcoPath { get; set; }
        public bool IsLogonedNode { get; set; }
        public bool IsSelectableNode { get; set; }
        public string ToolTip { get; set; }
        public string ModuleID { get; set; }
        public List<string> PluginNames { get; set; } = new List<string>();
    }
}

namespace SYSCommon.VO.ProtocolVO.CommonRequestVO
{
    public class SubmissionEquipmentRequestVO
    {
        public string UserID { get; set; }
        public string DeviceID { get; set; }
    }

    public class UserdeviceBindRequestVO
    {
        public string UserID { get; set; }
        public string PhoneNumber { get; set; }
        public string DeviceID { get; set; }
        public string ClientType { get; set; }
        public string VerificationCode { get; set; }
    }

    public class GetUserdeviceIcodeRequestVO
    {
        public string UserID { get; set; }
        public string PhoneNumber { get; set; }
    }
}

namespace SYSCommon.VO.ProtocolVO.CommonResponseVO
{
    /// <summary>RetCode &gt;= 0 is success; a negative code comes with RetMessage.</summary>
    public class ResultVO
    {
        public long RetCode { get; set; }
        public string RetMessage { get; set; } = string.Empty;
    }

    public class SubmissionEquipmentResponseVO
    {
        public ResultVO Result { get; set; } = new ResultVO();
        public bool IsBound { get; set; }
    }

    public class UserdeviceBindResponseVO
    {
        public ResultVO Result { get; set; } = new ResultVO();
    }

    public class GetUserdeviceIcodeResponseVO
    {
        public ResultVO Result { get; set; } = new ResultVO();
    }
}
