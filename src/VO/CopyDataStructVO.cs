/*
 * Matches the Win32 COPYDATASTRUCT layout, with the data marshalled as an ANSI string pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace SysFrame.VO
{
    public struct CopyDataStructVO
    {
        public IntPtr dwData;   //申明一个数据信息
        public int cbData;      //申明数据大小
        [MarshalAs(UnmanagedType.LPStr)]
        public string str;      //要传递的消息
    }
}
