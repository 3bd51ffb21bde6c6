/*
 * Watch item for a counter-timer's run status: each update reads the run status from the monitor
 * data, converts it with ConvertBoolToOnOff and shows it under the id name RUN.
 */
using System.Collections.Generic;
using log4net;

namespace FlexUnitTool
{
    public class RunCN : CounterTimerCN
    {
        protected override void UpdateLocal(List<ushort> monitorData)
        {
            // カウンタ＆タイマ実行ステータス
            this.currentValue = AnalyzeMonitorData.GetDispDataCounter(this.CounterIndex, this.CounterTimerIndex, monitorData, AnalyzeMonitorData.StatusRun);
            this.currentValueStr = this.ConvertBoolToOnOff();
        }

        public RunCN()
        {
            this.IdName = IdNameUtility.Run;
        }
    }
}
