namespace SysFrame.Enum
{
   /// <summary>
   /// The values are numbered explicitly; keep them stable when reordering.
   /// </summary>
   public enum EIdentityCodeType
    {
        /// <summary>
        /// 数字与大小写字母混合
        /// </summary>
        AlphaAndNumeric = 0,
        /// <summary>
        /// 纯大小写字母
        /// </summary>
        PureAlpha = 1,
        /// <summary>
        /// 纯数字
        /// </summary>
        PureNumeric = 2
        
    }
}
