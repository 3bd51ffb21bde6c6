/*
 * Builds an output unit with one input connector whose label is hidden, and binds that connector
 * to five FPGA register addresses derived from the unit's first address. The constructor first
 * adds the connector, then fills MyConnectorAddressList in a fixed order. It then walks the
 * connectors and copies each listed address, and its initial value from mDataMng, into the
 * connector's RegAddr and RegData slots. MyConnectorAddressListIndex names the list positions used
 * for those slots. The nested UndoRedoInfo wraps the base undo record, and handle destruction
 * clears the address list before the base runs.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace FlexUnitTool
{
    /// <summary>
    /// 出力部品クラス
    /// </summary>
    public class Output : UnitsBaseUC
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
            /// Holds the base-class state; this type adds no fields of its own.
            /// </summary>
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            public UndoRedoInfo(Output unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
                // The stored size is narrowed by 40 pixels and the height is kept, so a 140x60
                // unit is recorded as 100x60.
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
            }
        }
        #region <<<-------- コンストラクタ・デストラクタ -------->>>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分(メーカー名|カテゴリ名|部品名)</param>
        /// <param name="address">アドレス(オフセット値)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public Output(CounterUnitsKind kind,ushort address,int ad, string defName,string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            this.SuspendLayout();

            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(), Properties.Resources.Input,
                         new Point(0, 5), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo009 });
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
            }

            ushort item_reg_data = 0x0000;
            // Order matters because enum positions 0 to 4 index into this list. With a first
            // address of 0x1000 the list is 0x1000, 0x1046, 0x104C, 0x10C6, 0x10CC, and RegAddr[0]
            // through RegAddr[4] receive those values in that order.
            MyConnectorAddressList.Add(MyFirstAddress);

            MyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x0046));
            MyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x004c));
            MyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x00c6));
            MyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x00cc));

            foreach (KeyValuePair<string, ConnectorUC> item in this.Connector)
            {
                if (item.Value.ConnectKind == ConnectorUC.ConnectorKind.INPUT)
                {
                    // The key is split on underscores and its second segment is compared with the
                    // Input label. Keys without an underscore are skipped, and their register
                    // slots are left untouched.
                    string[] str_array = item.Key.Split('_');
                    if (str_array.Length > 1)
                    {
                        if (str_array[1].Equals(ConnectorLabel.Input.ToString()) == true)
                        {
                            item.Value.RegAddr[0] = MyConnectorAddressList[(int)(MyConnectorAddressListIndex.add__06)];
                            // Cleared before each lookup so that, if GetFPGAInitData leaves the
                            // ref value unwritten, the slot gets 0 rather than the previous
                            // register's data.
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[0], ref item_reg_data);
                            item.Value.RegData[0] = item_reg_data;
                            item.Value.RegAddr[1] = MyConnectorAddressList[(int)(MyConnectorAddressListIndex.add__4C)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[1], ref item_reg_data);
                            item.Value.RegData[1] = item_reg_data;
                            item.Value.RegAddr[2] = MyConnectorAddressList[(int)(MyConnectorAddressListIndex.add__52)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[2], ref item_reg_data);
                            item.Value.RegData[2] = item_reg_data;
                            item.Value.RegAddr[3] = MyConnectorAddressList[(int)(MyConnectorAddressListIndex.add__CC)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[3], ref item_reg_data);
                            item.Value.RegData[3] = item_reg_data;
                            item.Value.RegAddr[4] = MyConnectorAddressList[(int)(MyConnectorAddressListIndex.add__D2)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[4], ref item_reg_data);
                            item.Value.RegData[4] = item_reg_data;
                        }
                        else
                        {
                            // Input connectors whose second key segment names a different label
                            // get all five address and data slots set to zero.
                            item.Value.RegAddr[0] = 0x0000;
                            item.Value.RegData[0] = 0x0000;
                            item.Value.RegAddr[1] = 0x0000;
                            item.Value.RegData[1] = 0x0000;
                            item.Value.RegAddr[2] = 0x0000;
                            item.Value.RegData[2] = 0x0000;
                            item.Value.RegAddr[3] = 0x0000;
                            item.Value.RegData[3] = 0x0000;
                            item.Value.RegAddr[4] = 0x0000;
                            item.Value.RegData[4] = 0x0000;
                        }
                    }
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // クラスで保持している各リストをクリアする
            mMyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }
        /// <summary>
        /// Each member's value is a position in MyConnectorAddressList, so the members must stay in
        /// the same order as the Add calls in the constructor.
        /// </summary>
        private enum MyConnectorAddressListIndex
        {
            add__06 = 0,
            add__4C,
            add__52,
            add__CC,
            add__D2,
        }
        #endregion
        #region <<<-------- メソッド -------->>>
        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        /// <param name="undoRedo"></param>
        public void SetUndoRedo(Output.UndoRedoInfo undoRedo)
        {
        }
        /// <summary>
        /// 値の取得
        /// </summary>
        /// <param name="undoRedo"></param>
        public void GetUndoRedo(Output.UndoRedoInfo undoRedo)
        {
            // Forwards the wrapped base record to the base-class overload.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }

        #endregion

        #endregion
    }
}
