/*
 * Y device unit on the circuit: a base unit with a single output connector near its right edge
 * whose label is hidden. Its undo information only wraps the base class information, and both
 * capturing and reading it go through the base class overloads.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニット:(Yデバイス) クラス
    /// </summary>
    public class YUnit : UnitsBaseUC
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
            /// <summary>
            /// Snapshot of the base unit state; holds no Y-specific fields.
            /// </summary>
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            public UndoRedoInfo(YUnit unit)
            {
                // Builds the base snapshot from the unit and passes it on. Because the argument is
                // UnitsBaseUC.UndoRedoInfo, the base class overload of SetUndoRedo is the one
                // called.
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">ユニット種別</param>
        /// <param name="address">アドレス(オフセット値)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public YUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            // Layout is suspended while the connector is added. The connector sits
            // CONNECTOR_OFFSET_X pixels left of the right edge and 5 pixels down, so a
            // 100-pixel-wide unit places it at x 80.
            this.SuspendLayout();

            // 出力コネクタ追加(カウンタの入力・ラッチ、論理演算、OUTへ)
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(),
                         Properties.Resources.Output, new Point(this.Width - CONNECTOR_OFFSET_X, 5),
                         new Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo007 });
            // Looked up again by type and label to hide its label; if it is not found, the label
            // stays as added.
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
        public void SetUndoRedo(YUnit.UndoRedoInfo undoRedo)
        {
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(YUnit.UndoRedoInfo undoRedo)
        {
            // Calls the base class overload with the wrapped base info, since the Y part adds
            // nothing of its own.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }
        #endregion

        //=====================================================================
        // クラス内定数（マジックナンバー回避用）
        //=====================================================================
        private const int CONNECTOR_OFFSET_X = 20;
    }
}
