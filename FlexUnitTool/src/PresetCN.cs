/*
 * Watch item for a counter-timer's preset status: each update reads the preset status from the
 * monitor data, converts it with ConvertBoolToOnOff and shows it under the id name PRESET.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    public class PresetCN : CounterTimerCN
    {
        protected override void UpdateLocal(List<ushort> monitorData)
        {
            // カウンタ＆タイマプリセットステータス
            this.currentValue = AnalyzeMonitorData.GetDispDataCounter(this.CounterIndex, this.CounterTimerIndex, monitorData, AnalyzeMonitorData.StatusPreset);
            this.currentValueStr = ConvertBoolToOnOff();
        }

        public PresetCN()
        {
            this.IdName = IdNameUtility.Preset;
        }
    }
}
