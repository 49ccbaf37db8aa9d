namespace SysFrame.Enum
{
    /// <summary>
    /// 一级菜单的类型（0:收缩 1:扩展）
    /// </summary>
    public enum EMenuType
    {
        /// <summary>
        /// 收缩
        /// </summary>
        Expand = 0 ,
        /// <summary>
        /// 扩展
        /// </summary>
        Contract = 1 
    }
}
