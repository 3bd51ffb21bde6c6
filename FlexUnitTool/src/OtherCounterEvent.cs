/*
 * Provides a counter-side component that receives events coming from other counters and exposes
 * them through one output connector at its top right. The constructor builds that connector inside
 * a suspended layout and then hides its label. The component keeps no settings of its own, so undo
 * and redo carry only the base-class snapshot.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// その他カウンタのイベント部品クラス
    /// 他のカウンタから来るイベントを、このカウンタのカウンタ・タイマに渡す
    /// </summary>
    public class OtherCounterEvent : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 変更内容
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            /// <summary>
            /// Passing baseUndoRedo binds this call to the overload taking
            /// UnitsBaseUC.UndoRedoInfo, not to SetUndoRedo declared below, so the snapshot is
            /// filled from the base-class state when it is created.
            /// </summary>
            public UndoRedoInfo(OtherCounterEvent unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分</param>
        /// <param name="address">アドレス</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public OtherCounterEvent(CounterUnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Layout stays suspended while the connector is added, so the control is laid out once
            // at ResumeLayout.
            this.SuspendLayout();

            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Properties.Resources.Output,
                         new Point(this.Width - 20, 5), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });
            // The connector is looked up again by type and label rather than taken from
            // AddConnector; a null result just leaves its label visible.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
        }

        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(OtherCounterEvent.UndoRedoInfo undoRedo)
        {
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(OtherCounterEvent.UndoRedoInfo undoRedo)
        {
            // Only the base-class part is restored, because this component holds no state of its
            // own.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }
        #endregion
    }
}
