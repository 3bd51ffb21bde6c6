/*
 * Represents the pattern generator's output as a counter-side component with one connector at its
 * top left. The connector is registered as an input only for convenience, so its label is hidden.
 * The component holds no settings, so undo and redo carry only the base-class snapshot.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// パターンジェネレータの出力部品クラス
    /// </summary>
    public class PGOutput : UnitsBaseUC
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
            /// Passing baseUndoRedo binds the call to the overload taking UnitsBaseUC.UndoRedoInfo,
            /// not to SetUndoRedo declared below.
            /// </summary>
            public UndoRedoInfo(PGOutput unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分</param>
        /// <param name="counterKind">カウンタ種別</param>
        /// <param name="address">アドレス</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public PGOutput(CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Layout stays suspended while the connector is added, so the control is laid out once
            // at ResumeLayout.
            this.SuspendLayout();

            // コネクタは便宜上入力扱いにするので、ラベルは表示しない
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
                         Properties.Resources.Input, new Point(0, 5), new Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });
            // The connector is looked up again by type and label; if it is not found, its label
            // simply stays visible.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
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
            // This only forwards to the base, because the class holds no handlers or lists of its
            // own to release.
            base.OnHandleDestroyed(e);
        }

        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(PGOutput.UndoRedoInfo undoRedo)
        {
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(PGOutput.UndoRedoInfo undoRedo)
        {
            // Only the base-class part is restored, because this component holds no state of its
            // own.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }
        #endregion
    }
}
