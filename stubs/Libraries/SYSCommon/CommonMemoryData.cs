// Stands in for the SYSCommon library: CommonMemoryData, the data the frame and its plug-ins share in one process.
using System.Collections;
using System.Drawing;
using SYSCommon.VO.CommonVO;

namespace SYSCommon
{
    public class CommonMemoryData
    {
        private static readonly CommonMemoryData instance = new CommonMemoryData();
        private readonly CurUserInfoVO curUserInfo = new CurUserInfoVO();

        public static CommonMemoryData GetInstance()
        {
            return instance;
        }

        public string MarketID { get; set; }
        public string SkinColorURL { get; set; } = string.Empty;
        public short ModuleType { get; set; }
        /// <summary>系统代号 → 系统名称</summary>
        public Hashtable SysInfo { get; } = new Hashtable();
        public SysConfigInfoVO SysConfigInfo { get; } = new SysConfigInfoVO();

        public CurUserInfoVO GetCurUserInfo()
        {
            return curUserInfo;
        }
    }

    public class SysConfigInfoVO
    {
        public Hashtable HtFundsPool { get; } = new Hashtable();
        public Icon SysIcon { get; set; }
    }

    public class CurUserInfoVO
    {
        public string UserID { get; set; }
        public UserLogonedInfoVO UserLogoedInfo { get; set; }
    }
}
