/*
 * Holds a display zoom as its current value and its value before a change. Both start out equal,
 * at 1.0 by default.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// 表示倍率情報
    /// </summary>
    [Serializable]
    public class ScaleInfo
    {
        /// <summary>現在の倍率</summary>
        public float nowScale;

        /// <summary>変更前の倍率</summary>
        public float preScale;

        public ScaleInfo()
            : this(1.0f)
        {
        }

        public ScaleInfo(float scale)
        {
            nowScale = scale;
            preScale = scale;
        }

        /// <summary>
        /// 現在の倍率(小数点以下2桁に丸めた値)
        /// </summary>
        public double RoundNowScale
        {
            // Widens to double and rounds to two decimals with Math.Round's default midpoint rule.
            // For example, a scale of 0.333… reads as 0.33.
            get { return Math.Round((double)nowScale, 2); }
        }
    }
}
