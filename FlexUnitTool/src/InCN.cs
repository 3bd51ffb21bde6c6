/*
 * Input connector entry named by its index in hex (10 gives "IN A"); each update reads its value
 * from monitor data, then builds its on/off text.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// IN CN メモリークラス（コネクタ情報を保持する）
    /// </summary>
    public class InCN : ExternalIOCN
    {
        protected override void UpdateLocal(List<ushort> monitorData)
        {
            currentValue = AnalyzeMonitorData.GetDispDataAllCircuitForInput(monitorData, ConnectorIndex);
            currentValueStr = ConvertBoolToOnOff();
        }

        public InCN(int index)
        {
            IdName = string.Format("IN {0:X}", index);
        }
    }
}
