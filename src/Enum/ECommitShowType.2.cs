namespace SysFrame.Enum
{
   /// <summary>
   /// The numeric values may be saved, so keep them unchanged.
   /// </summary>
   public enum ECommitShowType
    {
        /// <summary>
        /// 今日不再显示
        /// </summary>
        TodayNoShow =0,
       /// <summary>
       /// 永久不再显示
       /// </summary>
        AlwaysNoShow=1
    }
}
