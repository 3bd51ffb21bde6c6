/*
 * Holds the state of one external output terminal. On each monitor update it reads that terminal's
 * value from the monitor words at ConnectorIndex and rebuilds its on/off display string; the
 * constructor names the terminal by kind and index.
 */
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// OUT CN メモリークラス（外部出力端子の値を保持する）
    /// </summary>
    public class OutCN : ExternalIOCN
    {
        /// <summary>
        /// 出力端子の種類
        /// </summary>
        public enum OutKind
        {
            /// <summary>DC出力</summary>
            Out,
            /// <summary>差動出力</summary>
            OutDif,
        }

        protected override void UpdateLocal(List<ushort> monitorData)
        {
            currentValue = AnalyzeMonitorData.GetDispDataAllCircuitForOutput(monitorData, ConnectorIndex);
            currentValueStr = ConvertBoolToOnOff();
        }

        public OutCN(int index, OutKind kind)
        {
            IdName = string.Format((kind == OutKind.Out) ? IdNameUtility.OutTerminalFormat : IdNameUtility.OUtDiffTerminalFormat, index);
        }
    }
}
