/*
 * Event output part on the circuit, built as a user control with one input connector and one
 * output connector. The constructor places both connectors and records two register addresses for
 * the input: the part's own first address and a derived counter output select register. It then
 * loads each address's initial data from the data manager. UndoRedoInfo wraps the base-class undo
 * record, and GetUndoRedo passes that record to the base class.
 */
using System;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// イベント出力部品クラス
    /// 比較・入力信号イベントの出力を受けて、カウンタ・タイマや他のカウンタへのイベントにする
    /// </summary>
    public class Event : UnitsBaseUC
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
            /// Building the record creates a base-class undo record for this unit and passes it to
            /// the inherited SetUndoRedo overload, because Event's own overload takes an
            /// Event.UndoRedoInfo instead.
            /// </summary>
            public UndoRedoInfo(Event unit)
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
        /// <param name="address">イベント出力選択レジスタのアドレス</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public Event(CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            this.SuspendLayout();

            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(), Properties.Resources.Input,
                         new Point(0, 5), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo007 });
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Properties.Resources.Output,
                         new Point(this.Width - 20, 5), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });

            // コネクタ情報: イベント出力選択、カウンタ出力選択1(カウンタ・タイマの +0x4C、入力信号イベントの出力番号のビット)
            MyConnectorAddressList.Add(MyFirstAddress);
            // Masking with 0xFF80 clears the low seven bits, which aligns the address down to a
            // 0x80 block. For example, a first address of 0x1234 gives 0x1200 + 0x4C = 0x124C. The
            // sum is at most 0xFFCC, so the cast loses nothing.
            MyConnectorAddressList.Add((ushort)((MyFirstAddress & 0xFF80) + 0x4C));
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
                // Each recorded address goes into the input connector's register slot with the
                // same index, along with its initial value from the data manager. RegAddr and
                // RegData must have room for every entry in the list.
                for (int i = 0; i < MyConnectorAddressList.Count; i++)
                {
                    ushort value = 0x0000;
                    connector.RegAddr[i] = MyConnectorAddressList[i];
                    mDataMng.GetFPGAInitData(connector.RegAddr[i], ref value);
                    connector.RegData[i] = value;
                }
            }
            connector = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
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
            mMyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(Event.UndoRedoInfo undoRedo)
        {
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(Event.UndoRedoInfo undoRedo)
        {
            // Passes on only the base-class part of the record, because that is all UndoRedoInfo
            // carries.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }
        #endregion
    }
}
