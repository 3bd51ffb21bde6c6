/*
 * Down-counter connector. On each monitor update it reads its current value from the monitor
 * words, using its counter and timer indexes with the down-status selector, and then refreshes its
 * on/off text.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタユニットのダウンカウンターを表現するクラスです。
    /// </summary>
    public class DownCN : CounterTimerCN
    {
        protected override void UpdateLocal(List<ushort> monitorData)
        {
            currentValue = AnalyzeMonitorData.GetDispDataCounter(this.CounterIndex, this.CounterTimerIndex, monitorData, AnalyzeMonitorData.StatusDown);
            currentValueStr = ConvertBoolToOnOff();
        }

        public DownCN()
        {
            IdName = IdNameUtility.Down;
        }
    }
}
