/*
 * Serializable record of a wire for pasting a user block. Each end is identified by its unit's
 * definition name, its connector name and its connector type rather than by a control reference,
 * plus a flag about the starting unit.
 */
using System;

namespace FlexUnitTool
{
    /// <summary>
    /// 貼り付け(ユーザーブロック)用の配線情報
    /// </summary>
    [Serializable]
    public class ConnectLinePasteInfo
    {
        public string startUnitDefaultName;                 // 始点ユニット定義名
        public string startPosConnectName;                  // 始点コネクタ名
        public ConnectorUC.ConnectorType startPosConnectType;   // 始点コネクタ種別
        public string endUnitDefaultName;                   // 終点ユニット定義名
        public string endPosConnectName;                    // 終点コネクタ名
        public ConnectorUC.ConnectorType endPosConnectType;     // 終点コネクタ種別
        public bool invalidFg;                              // 無効ユニット(OUTPUT等)を始点とする
    }
}
