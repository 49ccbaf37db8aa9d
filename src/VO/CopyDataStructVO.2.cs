using System;
using System.Runtime.InteropServices;

namespace SysFrame.VO
{
        /// <summary>
        /// The field order and types must stay as they are to match the native COPYDATASTRUCT
        /// layout that is marshalled. The string is marshalled as an ANSI pointer, so cbData counts
        /// bytes.
        /// </summary>
        public struct CopyDataStructVO
        {
            /* 你可以定义自己的类型，程序接收时可以根据这个类型判断该如何做 */
            public IntPtr dwData;
            /* 定义lpData中数据的长度，Ansi字符串长度按字节计算（和unicode不同）*/
            public int cbData;
            /* 指向字符串或结构的指针 */
            /* 使用Marshal把数据Copy到非托管内存 */
            /* 这里只传递字符串数据 */
            [MarshalAs(UnmanagedType.LPStr)]
            public string str;
        };

}
