/*
 * Normalizes a start I/O number string to four uppercase hex digits; a null input gives an empty
 * string.
 */
using System;
using System.Globalization;

namespace FlexUnitTool
{
    /// <summary>
    /// 先頭I/O番号の文字列ユーティリティ
    /// </summary>
    public static class IONumberCheckUtility
    {
        /// <summary>
        /// 先頭I/O番号の文字列を4桁の16進数文字列（例 "0010"）にそろえる。
        /// 16進数として読めない文字列はそのまま返す（起動時のI/O番号チェックで不正となる）。
        /// </summary>
        /// <param name="strIONumber">I/O番号文字列</param>
        /// <returns>4桁16進数文字列</returns>
        public static string TryParseStrToIONumber(string strIONumber)
        {
            if (strIONumber == null)
            {
                return "";
            }

            ushort ioNumber;
            // Example: " 1a " trims to "1a" and becomes "001A". "0x10" fails because
            // AllowHexSpecifier accepts no prefix, and "12345" fails because it is above 0xFFFF;
            // both come back unchanged and untrimmed.
            if (UInt16.TryParse(strIONumber.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ioNumber))
            {
                return ioNumber.ToString("X4");
            }
            return strIONumber;
        }
    }
}
