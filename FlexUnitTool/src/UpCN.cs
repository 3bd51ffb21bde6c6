/*
 * An up-counter display item. On each logic analyzer update, it reads this counter's value from
 * the monitor data for its counter and timer index using the up status, then rebuilds its on/off
 * text from that value.
 */
using System;
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタユニットのアップカウンターを表現するクラスです。
    /// </summary>
    public class UpCN : CounterTimerCN
    {
        /// <summary>
        /// ロジアナで更新時の処理
        /// </summary>
        /// <param name="monitorData">モニタ取得データ</param>
        protected override void UpdateLocal(List<UInt16> monitorData)
        {
            currentValue = AnalyzeMonitorData.GetDispDataCounter(this.CounterIndex, this.CounterTimerIndex, monitorData, AnalyzeMonitorData.StatusUp);
            currentValueStr = ConvertBoolToOnOff();
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public UpCN() : base()
        {
            IdName = "UP";
        }
    }
}
