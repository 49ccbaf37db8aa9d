using System;

namespace SysFrame
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public static partial class Constans
    {
        /// <summary>
        /// 上次登录的注册表mac地址文件相对路径(macAdress.txt)
        /// </summary>
        public const String MacAdress_PATH = "macAdress.txt";
        /// <summary>
        /// 加密大小写字母,数字及常用字符 (aA0!)
        /// </summary>
        public const string MD5KEY = "<MD5_KEY>";
        /// <summary>
        /// 加密大小写字母,数字及常用字符 (aA0!)
        /// </summary>
        public const string MD5VALUE = "<MD5_VALUE>";



        /// <summary>
        /// DES密钥
        /// </summary>
        public const string DESKEY = "<DES_KEY>";
        /// <summary>
        /// DES密钥向量
        /// </summary>
        public const string DESVALUE = "<DES_IV>";
    }
}