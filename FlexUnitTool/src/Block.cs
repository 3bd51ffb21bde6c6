using System;

namespace FlexUnitTool
{
    /// <summary>
    /// CustomPropertyDescriptor 定義クラスで、グループに対する
    /// メンバー変数、プロパティ定義を行います。
    /// </summary>
    public abstract class Block : CustomUserData
    {

        /// <summary>
        /// グリッド上表示の EditBox に表示する文字列格納のプロパティ
        /// </summary>
        public override string CurrentValueStr
        {
            get
            {
                return String.Empty;
            }
        }

    }//public abstract class Block : CustomUserData
}
