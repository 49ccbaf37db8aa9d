using System;

namespace SysFrame.Enum
{
    /// <summary>
    /// All values are negative. Success is -9, not zero, so a check for success must compare with
    /// Success rather than with 0 or a sign test.
    /// </summary>
    public enum EKeyResultType
    {
        /// <summary>
        /// 未插入key
        /// </summary>
        UnInsertKey = -1,
        /// <summary>
        /// 错误的交易市场
        /// </summary>
        ErrorMarketKey = -2,
        /// <summary>
        /// 用户名错误
        /// </summary>
        NameErrorMatchKey = -3,
        /// <summary>
        /// 破损的key
        /// </summary>
        BrokenKey = -4,

        /// <summary>
        /// 读取Key出错
        /// </summary>
        ReadKeyError=-10,
        /// <summary>
        /// 成功
        /// </summary>
        Success=-9
    }
}
