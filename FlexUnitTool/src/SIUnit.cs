/*
 * Defines the SI interrupt unit shown on the unit canvas. Its constructor adds one input connector
 * with its label hidden. Register slot 0 of that connector gets the out-of-range address 0xFFFF
 * with data 0, so the slot holds interrupt information rather than an FPGA register. The nested
 * undo/redo record wraps only the base-class snapshot, because the unit adds no state of its own.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニット:(SI 割込み) クラス
    /// 入力コネクタのレジスタ情報[0]に、接続されたカウンタのビット(AD番号)を持つ
    /// (DataManage.GetInterruptData が読み出す)
    /// </summary>
    public class SIUnit : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 割込み情報はFPGAレジスタではないので、コネクタにはレジスタに無いアドレスを持たせる
        /// </summary>
        private const ushort SI_DATA_ADDRESS = 0xFFFF;

        /// <summary>
        /// 変更内容
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// The undo/redo record consists only of this base snapshot.
            /// </summary>
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            public UndoRedoInfo(SIUnit unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                // The argument has the base class's record type, so overload resolution picks the
                // base-class SetUndoRedo and not the empty SIUnit overload below.
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">ユニット種別</param>
        /// <param name="address">アドレス(指定無し)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public SIUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            // Layout is suspended while the connector is added and configured, then resumed at the
            // end.
            this.SuspendLayout();

            // 入力コネクタ追加(カウンタの出力0から)
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
                         Properties.Resources.Input, new Point(0, 5), new Color[] { ConnectorUC.ColorNo010, ConnectorUC.ColorNo010 });
            // The connector is looked up again by type and label. The null check skips
            // configuration if the lookup finds nothing.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
                // Slot 0 of the register arrays is the only one set. 0xFFFF marks it as outside
                // the register map, and its data starts at 0.
                connector.RegAddr[0] = SI_DATA_ADDRESS;
                connector.RegData[0] = 0x0000;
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
        public void SetUndoRedo(SIUnit.UndoRedoInfo undoRedo)
        {
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(SIUnit.UndoRedoInfo undoRedo)
        {
            // Only the base part is forwarded, since the SIUnit record holds nothing else.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }
        #endregion
    }
}
