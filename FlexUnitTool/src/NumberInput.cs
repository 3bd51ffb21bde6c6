/*
 * NumericUpDown whose InputValue first commits any still-unconfirmed typed text with
 * ValidateEditText, then returns Value.
 */
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 数値入力欄：入力中の文字列を確定してから値を返す
    /// (フォーカス移動で確定されないことがあるため、値を読む側で確定する)
    /// </summary>
    internal class NumberInput : NumericUpDown
    {
        /// <summary>表示中の文字列を確定した値</summary>
        public decimal InputValue
        {
            get
            {
                ValidateEditText();
                return Value;
            }
        }
    }
}
