/*
 * A connector that shows one counter's output as on or off. On each monitor update it reads the
 * value for CounterIndex from the monitor words and turns it into on/off text.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタの出力0を表現するクラスです。
    /// </summary>
    public class CounterOutputCN : Connector
    {
        /// <summary>
        /// カウンタの番号
        /// </summary>
        public int CounterIndex { get; set; }

        protected override void UpdateLocal(List<ushort> monitorData)
        {
            // CounterIndex is read on every update, so it must be set before monitor data arrives.
            currentValue = AnalyzeMonitorData.GetDispDataCounterOutput(this.CounterIndex, monitorData);
            currentValueStr = ConvertBoolToOnOff();
        }

        public CounterOutputCN()
        {
            IdName = IdNameUtility.CounterOutput;
        }
    }
}
