/*
 * Describes one wire as a pair of connector references plus the point route between them, with
 * flags for selection, fixed status and visibility. The nested UndoRedoInfo is a serializable
 * snapshot: it replaces the live connectors with ConnectorUC.UndoRedoInfo records and copies the
 * route through DeepCopyHelper, so it can be kept apart from the controls. DeepCopy instead keeps
 * the same connectors and builds a new route list from the current one.
 */
using System;
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// 配線1本の情報(出力コネクタ→入力コネクタと経路)
    /// </summary>
    public class ConnectLineInfo
    {
        /// <summary>
        /// Undo/Redo用の配線情報
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public ConnectorUC.UndoRedoInfo mStartPosConnect;  // 始点コネクタ
            public ConnectorUC.UndoRedoInfo mEndPosConnect;    // 終点コネクタ
            public bool mFixedWire;                             // 固定配線
            public bool mSelected;                              // 選択状態
            public List<LinePoint> mLinePonitList;              // 経路

            public UndoRedoInfo(ConnectLineInfo info)
            {
                // Each connector snapshot records its unit's definition name, the connector's type
                // and name, and copies of its register values and change flags, not the control
                // itself.
                mStartPosConnect = new ConnectorUC.UndoRedoInfo(info.startPosConnect);
                mEndPosConnect = new ConnectorUC.UndoRedoInfo(info.endPosConnect);
                mFixedWire = info.fixedWire;
                mSelected = info.selected;
                // The route is copied through DeepCopyHelper, so a later reroute of the live wire,
                // which clears and refills linePonitList, does not alter the snapshot.
                mLinePonitList = DeepCopyHelper.DeepCopy<List<LinePoint>>(info.linePonitList);
            }
        }

        /// <summary>
        /// Both connectors are live controls shared with the diagram, not copies, and ConnectLine
        /// compares them by reference.
        /// </summary>
        public ConnectorUC startPosConnect;         // 始点(出力)コネクタ
        public ConnectorUC endPosConnect;           // 終点(入力)コネクタ
        public bool selected;                       // 選択状態
        public bool fixedWire;                      // 固定配線(ユーザが変更できない)
        public List<LinePoint> linePonitList;       // 経路(倍率100%の座標)

        /// <summary>表示するか</summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Visible starts true and selected starts false. The route stays empty until ConnectLine
        /// builds it.
        /// </summary>
        public ConnectLineInfo(ConnectorUC start, ConnectorUC end, bool fixedWire)
        {
            startPosConnect = start;
            endPosConnect = end;
            this.fixedWire = fixedWire;
            linePonitList = new List<LinePoint>();
            Visible = true;
        }

        /// <summary>
        /// 複製(コネクタは同じもの、経路は別のリスト)
        /// </summary>
        public ConnectLineInfo DeepCopy()
        {
            ConnectLineInfo copy = new ConnectLineInfo(startPosConnect, endPosConnect, fixedWire);
            copy.selected = selected;
            copy.Visible = Visible;
            // Because this is a new list, clearing or rerouting one wire's route leaves the
            // other's list intact.
            copy.linePonitList = new List<LinePoint>(linePonitList);
            return copy;
        }

        /// <summary>
        /// 経路情報をクリアする
        /// </summary>
        public void ClearInnerTable()
        {
            // Empties the existing list in place, so anyone holding the same list reference sees
            // it cleared.
            linePonitList.Clear();
        }
    }
}
