/*
 * Shifts 32-bit values left, right with zero fill, or right with sign fill by writing each value
 * as a 32-character binary string, moving characters one position per step, and parsing the string
 * back with Convert.ToUInt32 in base 2.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SysFrame.Utility
{
    public class MovePosUtil
    {
        /// <summary>
        /// 左移位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static UInt32 MoveLeftByte(UInt32 value, UInt32 pos)
        {
            Byte[] btValue = BitConverter.GetBytes(value);

            string sBinary = "";
            for (int i = 0; i < btValue.Length; i++)
            {
                // Bytes are taken last to first, each padded to eight digits, so on a
                // little-endian machine the string starts with the most significant bit.
                sBinary += Convert.ToString(btValue[btValue.Length - i - 1], 2).PadLeft(8, '0');
            }

            StringBuilder sb = new StringBuilder(sBinary);

            // Each pass drops the top digit and appends a zero, so 1 shifted by 3 gives binary
            // 1000, which is 8; any pos of 32 or more leaves all zeros.
            for (int i = 0; i < pos; i++)
            {
                sb.Remove(0, 1);
                sb.Insert(sb.Length, "0");
            }
            return Convert.ToUInt32(sb.ToString(), 2);
        }

        /// <summary>
        /// 无符号右移位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static UInt32 MoveUnSignRightByte(UInt32 value, UInt32 pos)
        {
            Byte[] btValue = BitConverter.GetBytes(value);

            string sBinary = "";
            for (int i = 0; i < btValue.Length; i++)
            {
                sBinary += Convert.ToString(btValue[btValue.Length - i - 1], 2).PadLeft(8, '0');
            }

            StringBuilder sb = new StringBuilder(sBinary);

            // Each pass drops the lowest digit and prepends a zero.
            for (int i = 0; i < pos; i++)
            {
                sb.Remove(sb.Length - 1, 1);
                sb.Insert(0, "0");
            }

            return Convert.ToUInt32(sb.ToString(), 2);
        }

        /// <summary>
        /// 右移位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public static UInt32 MoveRightByte(UInt32 value, UInt32 pos)
        {
            Byte[] btValue = BitConverter.GetBytes(value);

            string sBinary = "";
            for (int i = 0; i < btValue.Length; i++)
            {
                sBinary += Convert.ToString(btValue[btValue.Length - i - 1], 2).PadLeft(8, '0');
            }
            // The top digit is kept as the sign and copied in on every shift, so 0x80000000
            // shifted right by 1 gives 0xC0000000.
            char cHigh = sBinary[0];

            StringBuilder sb = new StringBuilder(sBinary);
            if (cHigh == '1')
            {
                for (int i = 0; i < pos; i++)
                {
                    sb.Remove(sb.Length - 1, 1);
                    sb.Insert(0, "1");
                }
            }
            else
            {
                for (int i = 0; i < pos; i++)
                {
                    sb.Remove(sb.Length - 1, 1);
                    sb.Insert(0, "0");
                }
            }

            return Convert.ToUInt32(sb.ToString(), 2);
        }
    }
}
