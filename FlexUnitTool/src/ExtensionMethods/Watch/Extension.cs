/*
 * Two lookups for watch windows: one turns a watch window area name into its display text, and the
 * other finds a grid node by the id name held in its row's user data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using C1.Win.C1FlexGrid;

namespace FlexUnitTool.ExtensionMethods.Watch
{
    public static class Extension
    {
        /// <summary>
        /// ウォッチウインドウ名を表示用テキストに変換します。
        /// </summary>
        /// <param name="watchWindowName"></param>
        /// <returns></returns>
        public static string ConvertToDisplayText(this string watchWindowName)
        {
            // Matches only the four Watch1 to Watch4 names exactly; any other string, including
            // null, gives an empty string.
            switch (watchWindowName)
            {
                case EnumToString.WatchWindowAreaEnumToString.Watch1:
                    return Properties.Resources.WatchWindow1;
                case EnumToString.WatchWindowAreaEnumToString.Watch2:
                    return Properties.Resources.WatchWindow2;
                case EnumToString.WatchWindowAreaEnumToString.Watch3:
                    return Properties.Resources.WatchWindow3;
                case EnumToString.WatchWindowAreaEnumToString.Watch4:
                    return Properties.Resources.WatchWindow4;
                default:
                    break;
            }

            return string.Empty;
        }

        public static Node FindWithIdName(this ICollection<Node> nodes, string watchItemIdName)
        {
            Node node = null;

            // A null collection or a null id returns null instead of searching.
            if ((nodes == null) || (watchItemIdName == null))
            {
                return null;
            }

            // Returns the first node whose row carries a CustomUserData with an IdName equal to
            // the argument, compared case-sensitively, or null when none matches.
            node = nodes.FirstOrDefault(n =>
            {
                var data = n.Row.UserData as CustomUserData;
                if (data == null)
                {
                    // 展開されたのユーザデータを持たない場合
                    return false;
                }

                if (data.IdName.Equals(watchItemIdName))
                {
                    return true;
                }
                return false;
            });

            return node;
        }
    }
}
