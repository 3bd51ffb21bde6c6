/*
 * Integer coordinate that orders first by x, then by y, so sorted collections treat equal
 * coordinates as the same point.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// ユーザー定義座標クラス
    /// SortedSetジェネリッククラスで使用するためにIComparableを実装する
    /// </summary>
    public class UserPoint : IComparable
    {
        public int x { get; set; }
        public int y { get; set; }

        public UserPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// SortedSetで自動整列を行ってくれる
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return 1;

            UserPoint p = (UserPoint)obj;

            if (p.x == this.x)
            {
                // Same column: order by y, e.g. (2,5) against (2,3) gives 2.
                return this.y - p.y;
            }
            else
            {
                return this.x - p.x;
            }
        }
    }
}
