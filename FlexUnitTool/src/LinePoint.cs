/*
 * Serializable value-type point with integer coordinates; because it is a struct, each copy is
 * independent.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// 配線の折れ点(倍率100%の座標)
    /// </summary>
    [Serializable]
    public struct LinePoint
    {
        public int X;
        public int Y;

        public LinePoint(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
