/*
 * Turns a CounterKind into the text shown for it: either the counter name with its width and sign
 * in brackets, or just its data type. Both methods cover the four 16-bit and 32-bit, signed and
 * unsigned kinds, and return an empty string for any other value.
 */
using System;

namespace FlexUnitTool.ExtensionMethods
{
    public static class Extension
    {
        /// <summary>
        /// CounterKind を文字列へ変換する拡張メソッドです。<br/>
        /// フレックストゥールのウインドウ上で表示されるカウンタ名となります。
        /// </summary>
        /// <param name="counterKind"></param>
        /// <returns></returns>
        public static string ConvertToStirng(this CounterKind counterKind)
        {
            // Stays empty for kinds the switch does not list, so callers get an empty string
            // rather than null.
            string retVal = String.Empty;

            switch (counterKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    // Joins the counter node text, an opening bracket, the kind's own name and a
                    // closing bracket.
                    retVal = Properties.Resources.UnitsSelect_ParentNode_Counter + "("
                        + Properties.Resources.UnitSelectName_Counter_16_signed + ")";
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    retVal = Properties.Resources.UnitsSelect_ParentNode_Counter + "("
                        + Properties.Resources.UnitSelectName_Counter_16_unsigned + ")";
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    retVal = Properties.Resources.UnitsSelect_ParentNode_Counter + "("
                        + Properties.Resources.UnitSelectName_Counter_32_signed + ")";
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    retVal = Properties.Resources.UnitsSelect_ParentNode_Counter + "("
                        + Properties.Resources.UnitSelectName_Counter_32_unsigned + ")";
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// CounterKind に対応するデータタイプの表示用文字列に変換するメソッドです。
        /// </summary>
        /// <param name="counterKind"></param>
        /// <returns></returns>
        public static string ConvertToDataTypeStr(this CounterKind counterKind)
        {
            // Same fallback as above: unknown kinds give an empty string.
            string retVal = String.Empty;

            switch (counterKind)
            {

                case CounterKind.CounterTimer16bit_signed:
                    // 16-bit kinds map to word types and 32-bit kinds to double-word types, with
                    // signed matching signed.
                    retVal = Properties.Resources.SignedWord;
                    break;
                case CounterKind.CounterTimer16bit_unsigned:
                    retVal = Properties.Resources.UnsignedWord;
                    break;
                case CounterKind.CounterTimer32bit_signed:
                    retVal = Properties.Resources.SignedDoubleWord;
                    break;
                case CounterKind.CounterTimer32bit_unsigned:
                    retVal = Properties.Resources.UnsignedDoubleWord;
                    break;
                default:
                    break;
            }

            return retVal;
        }
    }
}
