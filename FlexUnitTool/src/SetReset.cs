/*
 * Builds a set/reset unit with two input connectors, Set and Reset, and one Output connector, then
 * binds the inputs to FPGA register addresses derived from the unit's first address. The sub-kind
 * passed to the constructor picks the binding. The two 32-bit counter-timer kinds use four
 * addresses, two register slots per input, and also add one FPGA entry per address to UnitData.
 * Every other kind uses two addresses and one slot per input. Both paths fill the address list
 * before walking the connectors, and the enums give the list positions each connector reads.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
namespace FlexUnitTool
{
    /// <summary>
    /// セット＆リセット部品クラス
    /// </summary>
    public class SetReset:UnitsBaseUC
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
            public UndoRedoInfo(SetReset unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
            }
        }

        #region <<<-------- フィールド -------->>>
        #region <<<---- プロパティ ---->>>
        /// <summary>
        /// Holds the timerAd constructor argument unchanged; it is exposed only through
        /// CounterTimerAD.
        /// </summary>
        private int mCounterTimerAD;
        /// <summary>
        /// AD変換値を取得する
        /// </summary>
        public int CounterTimerAD{get{return mCounterTimerAD;}}
        /// <summary>
        /// 部品サブ種別を取得する
        /// </summary>
        private CounterKind mMyCounterSubKind;
        /// <summary>
        /// 部品サブ種別を取得する
        /// </summary>
        public CounterKind MyCounterSubKind { get { return mMyCounterSubKind; } }
        #endregion

        #endregion

        #region <<<-------- コンストラクタ・デストラクタ -------->>>
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分(メーカー名|カテゴリ名|部品名)</param>
        /// <param name="counterKind">部品サブ種別</param>
        /// <param name="address">アドレス(オフセット値)</param>
        /// <param name="timerAd">タイマー値(AD方式のみ)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public SetReset(CounterUnitsKind kind, CounterKind counterKind, ushort address, int timerAd, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            this.SuspendLayout();

            // Must be stored before the switch below, which reads this field to choose the binding
            // path.
            mMyCounterSubKind = counterKind;
            mCounterTimerAD = timerAd;

            // Set and Reset sit 30 pixels apart on the left edge. The output sits at Width - 20 on
            // the right, level with Set.
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Set.ToString(), Properties.Resources.Set,
                         new Point(0, 30), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo007 });
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Reset.ToString(), Properties.Resources.Reset,
                         new Point(0, 60), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo007 });
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Properties.Resources.Output,
                         new Point(this.Width - 20, 30), new Color[] { ConnectorUC.ColorNo009, ConnectorUC.ColorNo009 });

            // Only CounterTimer32bit_signed and CounterTimer32bit_unsigned take the four-address
            // path; any other CounterKind value falls to the default 16-bit path.
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    { Set32bitConnectRegAddr(); }
                    break;
                default:
                    { Set16bitConnectRegAddr(); }
                    break;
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
        /// List positions for the 16-bit path: Set reads position 0 and Reset reads position 1.
        /// </summary>
        private enum m16bitMyConnectorAddressListIndex
        {
            add__4Eadd__CE = 0,
            add__50add__D0,
        }
        /// <summary>
        /// List positions for the 32-bit path: Set reads positions 0 and 2, and Reset reads 1 and
        /// 3. This matches the order of the four Add calls in Set32bitConnectRegAddr.
        /// </summary>
        private enum m32bitMyConnectorAddressListIndex
        {
            add__4E = 0,
            add__50,
            add__CE,
            add__D0,
        }
        #endregion

        #region <<<-------- メソッド -------->>>
        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        /// <param name="undoRedo"></param>
        public void SetUndoRedo(SetReset.UndoRedoInfo undoRedo)
        {
        }
        /// <summary>
        /// 値の取得
        /// </summary>
        /// <param name="undoRedo"></param>
        public void GetUndoRedo(SetReset.UndoRedoInfo undoRedo)
        {
            // Forwards to the base-class overload.
            GetUndoRedo(undoRedo.baseUndoRedo);
        }

        #endregion
        /// <summary>
        /// 16bitの場合、コネクタにつなげるFPGAレジスタ系と単チップレジスタ系のアドレスリストを作成する
        /// </summary>
        private void Set16bitConnectRegAddr()
        {
            ushort item_reg_data = 0x0000;

            // With a first address of 0x1000 the list becomes 0x1000 and 0x1002, so Set is bound
            // to 0x1000 and Reset to 0x1002.
            MyConnectorAddressList.Add(MyFirstAddress);
            MyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x0002));     // 16bit定義のときは2足す
 

            foreach (KeyValuePair<string, ConnectorUC> item in this.Connector)
            {
				// Output connectors are skipped and keep whatever register slots they already had.
				if (item.Value.ConnectKind != ConnectorUC.ConnectorKind.INPUT)
				{
					continue;
				}
                // The second underscore-separated segment of the key identifies the connector. A
                // key with no underscore leaves its slots unchanged.
                string[] str_array = item.Key.Split('_');
                if (str_array.Length > 1)
                {
                    if (str_array[1].Equals(ConnectorLabel.Set.ToString()) == true)
                    {
                        // The count checks guard the indexer. If the list holds fewer entries than
                        // expected, the connector keeps its existing slot instead of throwing.
                        if (MyConnectorAddressList.Count > 0)
                        {
                            item.Value.RegAddr[0] = MyConnectorAddressList[(int)(m16bitMyConnectorAddressListIndex.add__4Eadd__CE)];
                            // Reset to 0 so that a lookup which leaves the ref argument unwritten
                            // stores 0, not the previous register's value.
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[0], ref item_reg_data);
                            item.Value.RegData[0] = item_reg_data;
                        }
                    }
                    else if (str_array[1].Equals(ConnectorLabel.Reset.ToString()) == true)
                    {
                        if (MyConnectorAddressList.Count > 1)
                        {
                            item.Value.RegAddr[0] = MyConnectorAddressList[(int)(m16bitMyConnectorAddressListIndex.add__50add__D0)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[0], ref item_reg_data);
                            item.Value.RegData[0] = item_reg_data;
                        }

                    }
                    else
                    {
                        // Input connectors with any other label get slot 0 cleared; this path uses
                        // only slot 0.
                        item.Value.RegAddr[0] = 0x0000;
                        item.Value.RegData[0] = 0x0000;
                    }
                }
            }
        }
        /// <summary>
        /// 32bitの場合、コネクタにつなげるFPGAレジスタ系と単チップレジスタ系のアドレスリストを作成する
        /// </summary>
        private void Set32bitConnectRegAddr()
        {
            ushort item_reg_data = 0x0000;

            // With a first address of 0x1000 the list is 0x1000, 0x1002, 0x1080, 0x1082. Set ends
            // up with RegAddr 0x1000 and 0x1080, and Reset with 0x1002 and 0x1082.
            mMyConnectorAddressList.Add(MyFirstAddress);
            mMyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x0002));
            mMyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x0080));
            mMyConnectorAddressList.Add((ushort)(MyFirstAddress + 0x0082));

            // Each list address is also registered in UnitData as an FPGA entry with its initial
            // value, before the connectors are bound; the 16-bit path adds no such entries. The
            // loop reads Count on each pass, so it covers the four addresses just added plus any
            // entries already in the list.
            for (ushort i = 0; i < mMyConnectorAddressList.Count; i++)
            {
                item_reg_data = 0;
                mDataMng.GetFPGAInitData(mMyConnectorAddressList[i], ref item_reg_data);
                UnitsDataInfo reg_data_info = new UnitsDataInfo(UnitsDataKind.FPGA, mMyConnectorAddressList[i], item_reg_data, false);
                UnitData.Add(reg_data_info);
            }

            foreach (KeyValuePair<string, ConnectorUC> item in this.Connector)
            {
				if (item.Value.ConnectKind != ConnectorUC.ConnectorKind.INPUT)
				{
					continue;
				}
                string[] str_array = item.Key.Split('_');
                if (str_array.Length > 1)
                {
                    if (str_array[1].Equals(ConnectorLabel.Set.ToString()) == true)
                    {
                        // Each slot has its own guard: slot 0 needs at least one entry and slot 1
                        // needs at least three. A short list therefore fills slot 0 and leaves
                        // slot 1 as it was.
                        if (mMyConnectorAddressList.Count > 0)
                        {
                            item.Value.RegAddr[0] = mMyConnectorAddressList[(int)(m32bitMyConnectorAddressListIndex.add__4E)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[0], ref item_reg_data);
                            item.Value.RegData[0] = item_reg_data;
                        }


                        if (mMyConnectorAddressList.Count > 2)
                        {
                            item.Value.RegAddr[1] = mMyConnectorAddressList[(int)(m32bitMyConnectorAddressListIndex.add__CE)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[1], ref item_reg_data);
                            item.Value.RegData[1] = item_reg_data;
                        }
                    }
                    else if (str_array[1].Equals(ConnectorLabel.Reset.ToString()) == true)
                    {
                        // Reset follows the same pattern with positions 1 and 3, so it needs at
                        // least two entries for slot 0 and four for slot 1.
                        if (mMyConnectorAddressList.Count > 1)
                        {
                            item.Value.RegAddr[0] = mMyConnectorAddressList[(int)(m32bitMyConnectorAddressListIndex.add__50)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[0], ref item_reg_data);
                            item.Value.RegData[0] = item_reg_data;
                        }

                        if (mMyConnectorAddressList.Count > 3)
                        {
                            item.Value.RegAddr[1] = mMyConnectorAddressList[(int)(m32bitMyConnectorAddressListIndex.add__D0)];
                            item_reg_data = 0;
                            mDataMng.GetFPGAInitData(item.Value.RegAddr[1], ref item_reg_data);
                            item.Value.RegData[1] = item_reg_data;
                        }
                    }
                    else
                    {
                        // Input connectors with any other label get both slots on this path
                        // cleared.
                        item.Value.RegAddr[0] = 0x0000;
                        item.Value.RegData[0] = 0x0000;
                        item.Value.RegAddr[1] = 0x0000;
                        item.Value.RegData[1] = 0x0000;
                    }
                }
            }
        }
        #endregion
    }
}
