/*
 * Counter/timer stop-status item: each update reads the stop flag for its counter and
 * counter/timer index from the monitor data and shows it as on/off text.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ・タイマの停止ステータスを表現するクラスです。
    /// </summary>
    public class StopCN : CounterTimerCN
    {
        protected override void UpdateLocal(List<ushort> monitorData)
        {
            // カウンタ＆タイマ停止ステータス
            this.currentValue = AnalyzeMonitorData.GetDispDataCounter(this.CounterIndex, this.CounterTimerIndex, monitorData, AnalyzeMonitorData.StatusStop);
            this.currentValueStr = ConvertBoolToOnOff();
        }

        public StopCN()
        {
            this.IdName = IdNameUtility.Stop;
        }
    }
}
