using System;

namespace SysFrame.Enum
{
    //枚举 是否显示承诺书
    public enum ECommitShowType
    {
        /// <summary>
        /// The explicit values 0 and 1 fix what each choice means as a number; renumbering changes
        /// that meaning.
        /// </summary>
        TodayNoShow = 0,//今日不弹出
        AlwaysNoShow = 1
    }
}
