/*
 * A diagram unit for one logic operation block, built on UnitsBaseUC with one input connector, one
 * output connector and a combo box choosing AND, OR or XOR. The constructor reads FPGA initial
 * values for the first register and for a per-unit function-select register chosen by MyAD. It
 * stores them in UnitData and in the input connector's register slots. Changing the selection
 * writes the first register's two top bits through UpdateData, between setUndo and setRedo calls.
 * SetYdata sets or clears Y-device bits in the connector slots, and UndoRedoInfo carries the
 * selection through undo and redo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    public class LogicOperationUnit : UnitsBaseUC
    {
        static ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const string LOGICSELECT_LABEL = "Logic Select";
        private const int COMBOBOX_POS_X = 95;
        private CustumComboBox mLogicSelectCmbBox;
        private const int LOGIC_SELECT_COMBBOX_INIT_VALUE = 0;

        /// <summary>
        /// Out-of-range indexes fall back to 0 (AND); for example, 5 with three items selects index
        /// 0.
        /// </summary>
        public int LogicSelectCmbBoxSelect
        {
            get { return mLogicSelectCmbBox.SelectedIndex; }
            set
            {
                if ((value >= 0) && (value < mLogicSelectCmbBox.Items.Count))
                {
                    mLogicSelectCmbBox.SelectedIndex = value;
                }
                else
                {
                    mLogicSelectCmbBox.SelectedIndex = LOGIC_SELECT_COMBBOX_INIT_VALUE;
                }
            }
        }

        /// <summary>
        /// インデックス用
        /// </summary>
        private enum MyAddressListIndex
        {
            /// <summary>
            /// Slot 0 is the unit's first register in MyAddressList and in each connector's
            /// RegAddr, RegData and Changed arrays.
            /// </summary>
            add90_0,

        };
        private enum MyConnectorAddressListIndex
        {
            /// <summary>
            /// Slot 0 matches MyAddressListIndex.add90_0; slot 1 holds the function-select register
            /// from LgcOpeSelectAddress.
            /// </summary>
            add90_0 ,

            add1__0
        };

        /// <summary>
        /// Serializable snapshot for undo and redo: the base unit state plus the logic selection.
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
            public int mLogicSelect;
            public UndoRedoInfo(LogicOperationUnit unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit );
                unit.SetUndoRedo(baseUndoRedo);
                // The stored width is 40 less than the captured one, and CreateUnit builds the new
                // unit with that reduced size.
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
            }
            /// <summary>
            /// Only base fields are used here; the logic selection is applied afterwards through
            /// GetUndoRedo.
            /// </summary>
            public LogicOperationUnit CreateUnit()
            {
                LogicOperationUnit unit =
                    new LogicOperationUnit(
                        baseUndoRedo.mKind,
                        baseUndoRedo.mFirstAddress,
                        baseUndoRedo.mAd,
                        baseUndoRedo.mDefaultName,
                        baseUndoRedo.mTitleName,
                        baseUndoRedo.mLocation,
                        baseUndoRedo.mSize
                        );

                return unit;
            }

        }

        /// <summary>
        /// ロジック演算器ごとの機能選択レジスタアドレスのリスト
        /// </summary>
        private ushort[] LgcOpeSelectAddress =
        {
            0x1410,/* 5136 */	    
	        0x1430,/* 5168 */	    
	        0x1450,/* 5200 */	    
	        0x1470,/* 5232 */	    
	        0x1490,/* 5264 */	    
	        0x14B0,/* 5296 */	    
	        0x14D0,/* 5328 */	    
	        0x14F0,/* 5360 */	    
	        0x1510,/* 5392 */	    
	        0x1530,/* 5424 */	    
	        0x1550,/* 5456 */	    
	        0x1570,/* 5488 */	    
	        0x1590,/* 5520 */	    
	        0x15B0 /* 5552 */	    
        };

        /// <summary>
        /// MyAD indexes LgcOpeSelectAddress, whose 14 entries run 0x20 apart from 0x1410 to 0x15B0,
        /// so MyAD must be 0–13; for example, MyAD 2 gives 0x1450.
        /// </summary>
        public LogicOperationUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz) : base(kind, address, ad, defName, title, p, sz)
        {
            this.SuspendLayout();

            // The output connector sits 20 pixels from the right edge, so its position depends on
            // the width given to the base constructor.
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(), Properties.Resources.Input, new Point(0, 30), new Color[] { ConnectorUC.ColorNo003, ConnectorUC.ColorNo003 });
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(), Properties.Resources.Output, new Point(this.Width - 20, 30), new Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });

            CreateLabel(Properties.Resources.LogicSelect, 27, 65);

            // Item order must match iTag90 in LogicSelectCmbBox_SelectedIndexChanged: index 0 is
            // AND, 1 is OR, 2 is XOR.
            string[] LTCheckType = {Properties.Resources.AND ,
                                    Properties.Resources.OR ,
                                    Properties.Resources.XOR };
            mLogicSelectCmbBox = CreateCustumComboBox(this, LOGICSELECT_LABEL, LTCheckType, LOGIC_SELECT_COMBBOX_INIT_VALUE, 115, 65);
            if(null != mLogicSelectCmbBox) 
            {
                mLogicSelectCmbBox.SelectedIndexChanged += new EventHandler(LogicSelectCmbBox_SelectedIndexChanged);
                mLogicSelectCmbBox.Name = Properties.Resources.LogicSelect;
                this.Controls.Add(mLogicSelectCmbBox);
            }

//アドレスエリア追加
            ushort value = 0x0000;

            // MyAddressList holds only the first address, so UnitData receives one FPGA entry.
            MyAddressList.Add(MyFirstAddress );

            for (int idx = 0; idx < MyAddressList.Count; idx++)
            {
                value = 0x0000;
                mDataMng.GetFPGAInitData(MyAddressList[idx],ref value);

                UnitsDataInfo data = new UnitsDataInfo(UnitsDataKind.FPGA, MyAddressList[idx], value, false);
                UnitData.Add(data);
            }

//	コネクタ情報
            MyConnectorAddressList.Add(MyFirstAddress );
//インデックス用
            MyConnectorAddressList.Add(LgcOpeSelectAddress[MyAD]);
//	コネクタアドレスリストにも各コネクタアドレス情報を記憶
            foreach (KeyValuePair<string, ConnectorUC> c in this.Connector)
            {
                // Only input connectors are filled. A key whose second underscore-separated part
                // is the Input label gets slot 0 set to the first address and slot 1 to the
                // function-select address, each with its FPGA initial data. Other input keys get
                // zeros, and keys without an underscore are left as they are.
                if (ConnectorUC.ConnectorKind.INPUT == c.Value.ConnectKind)
                {
                    string[] bufKeys = c.Key.Split('_');
                    if (bufKeys.Length > 1)
                    {
                        if (bufKeys[1].Equals(ConnectorLabel.Input.ToString()) == true)
                        {
                            c.Value.RegAddr[(int)MyAddressListIndex.add90_0] = MyFirstAddress ;

                            value = 0x0000;

                            mDataMng.GetFPGAInitData(c.Value.RegAddr[(int)MyAddressListIndex.add90_0],ref value);

                            c.Value.RegData[(int)MyAddressListIndex.add90_0] = value;

                            c.Value.RegAddr[(int)MyConnectorAddressListIndex.add1__0] = LgcOpeSelectAddress[MyAD ];

                            value = 0x0000;
                            mDataMng.GetFPGAInitData(c.Value.RegAddr[(int)MyConnectorAddressListIndex.add1__0],ref value);
                            c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] = value;
                        }
                        else
                        {
                            c.Value.RegAddr[(int)MyAddressListIndex.add90_0] = 
                            c.Value.RegData[(int)MyAddressListIndex.add90_0] = 
                            c.Value.RegAddr[(int)MyConnectorAddressListIndex.add1__0] = 
                            c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] = 
                            0x0000;
                        }
                    }
                }
            }

            this.ResumeLayout();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The handler is detached before disposal; a new delegate to the same method compares
            // equal, so it removes the one added in the constructor. Both address lists are
            // cleared before the base teardown.
            if(mLogicSelectCmbBox != null) 
            {
                mLogicSelectCmbBox.SelectedIndexChanged -= new EventHandler(LogicSelectCmbBox_SelectedIndexChanged);
                mLogicSelectCmbBox.Dispose();
            }
            mMyAddressList.Clear();
            mMyConnectorAddressList.Clear();

            base.OnHandleDestroyed(e);
        }

        private void LogicSelectCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            bool undoFlg = false;

            MainFrame parent = WindowManager.GetInstance().MainFrame;


            // The undo point is set only when IsValueChanged reports a change. The same flag
            // decides whether UpdateLastVal and setRedo run at the end, and setRedo runs only if
            // setUndo succeeded.
            bool isValueChanged = this.mLogicSelectCmbBox.IsValueChanged();


            if (isValueChanged)
            {
                undoFlg = parent != null ? parent.setUndo("", 0x0000, "", 0) : false;
            }
//インデックス用
            ushort[] iTag90 = {           0x0000  //AND
	            ,0x4000 	//OR
	            ,0x8000 	//XOR
            };
            // The selection lives in bits 15–14 of the first register: AND 0x0000, OR 0x4000, XOR
            // 0x8000, written through UpdateData under mask 0xC000. Example: XOR (index 2) puts
            // binary 10 in those bits. SelectedIndex must be 0–2 for the lookup.
            ushort mask = 0xC000;
            
            if (this.MyAddressList.Count > 0)
            {
                bool ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add90_0],
                                    iTag90[ mLogicSelectCmbBox.SelectedIndex], mask, true);

                // A false result is only logged; the combo box keeps the new selection.
                if (false == ret)
                {
                    Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)MyAddressListIndex.add90_0])"));
                }
            }
            else
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
            }

            if (isValueChanged)
            {
                this.mLogicSelectCmbBox.UpdateLastVal();

                if (undoFlg)
                {
                    parent.setRedo("", 0x0000, "", 0);
                }
            }
        }

        public void SetUndoRedo(UndoRedoInfo undoRedo)
        {
            // Stores the combo box's LastVal, which the change handler updates through
            // UpdateLastVal, rather than SelectedIndex.
            undoRedo.mLogicSelect = this.mLogicSelectCmbBox.LastVal;
        }
        public void GetUndoRedo(UndoRedoInfo undoRedo)
        {
            // Restores the base state first. Setting SelectedIndex then raises
            // SelectedIndexChanged when the index differs, which writes the register bits again.
            this.GetUndoRedo(undoRedo.baseUndoRedo);

            this.mLogicSelectCmbBox.SelectedIndex = undoRedo.mLogicSelect;
        }

        /// <summary>
        /// ロジック演算器の通知設定値取得時の演算器Yの定義より任意の軸、Bitを取得
        /// </summary>
        public void SetYdata(bool resetFlg)
        {
            // ydata[0] (0x2000, bit 13) belongs to slot 0, the first register. ydata[1] (14,
            // binary 1110, bits 1–3) belongs to slot 1, the function-select register.
            int[] ydata = { 0x2000,//Bit 13
                    14 };//Bit 1～3

            // With resetFlg, nothing is cleared while mDataMng reports a nonzero count of Y-device
            // connections to this unit's logic input; without it, the bits are set.
            bool loadingFlg = true;

            if (resetFlg == true)
            {
                //すでに接続済みの場合は処理しない
                if (mDataMng.GetYDeviceConnections(Y_DeviceCheckDataKind.Logic_Input, MyAD) != 0)
                {
                    loadingFlg = false;
                }
            }

            if (true == loadingFlg)
            {
                // Both connector addresses must have been recorded, meaning at least two entries.
                if (MyConnectorAddressList.Count > (int)MyConnectorAddressListIndex.add1__0)
                {
                    // Connectors are matched by the address stored in each slot, so only slots
                    // holding this unit's addresses change.
                    foreach (KeyValuePair<string, ConnectorUC> c in this.Connector)
                    {
                        //Yの00軸の入力1コネクタにはYデータを入れます
                        if (c.Value.RegAddr[(int)MyAddressListIndex.add90_0] == MyConnectorAddressList[(int)MyConnectorAddressListIndex.add90_0])
                        {
                            if (resetFlg == true)
                            {
                                // Reset clears the bit, and marks the slot changed only if the
                                // result differs from the FPGA initial value. Example: 0x6001
                                // becomes 0x4001, and if the initial value is 0x4001 the slot
                                // counts as unchanged.
                                ushort mask = (ushort)~ydata[(int)MyAddressListIndex.add90_0];
                                c.Value.RegData[(int)MyAddressListIndex.add90_0] = (ushort)(c.Value.RegData[(int)MyAddressListIndex.add90_0] & mask);
                              
                                ushort buf = 0x0000 ;
                                //リセットの場合はFPGA初期値と比較する
                                mDataMng.GetFPGAInitData(c.Value.RegAddr[(int)MyAddressListIndex.add90_0], ref buf);

                                if (c.Value.RegData[(int)MyAddressListIndex.add90_0] == buf)
                                {
                                    c.Value.Changed[(int)MyAddressListIndex.add90_0 ] = false;
                                }
                                else
                                {
                                    c.Value.Changed[(int)MyAddressListIndex.add90_0 ] = true;
                                }
                            }
                            else
                            {
                                // Set ORs the bit in and always marks the slot changed: 0x4001
                                // becomes 0x6001.
                                c.Value.RegData[(int)MyAddressListIndex.add90_0] = (ushort)(c.Value.RegData[(int)MyAddressListIndex.add90_0] | ydata[(int)MyAddressListIndex.add90_0 ]);
                                c.Value.Changed[(int)MyAddressListIndex.add90_0 ] = true;
                            }
                        }
                        // 演算ユニット Y入力1  演算ユニット：機能選択１ のレジスタ
                        if (c.Value.RegAddr[(int)MyConnectorAddressListIndex.add1__0] == MyConnectorAddressList[(int)MyConnectorAddressListIndex.add1__0])
                        {
                            if (resetFlg == true)
                            {
                                // The same rule applies to the function-select register with bits
                                // 1–3: reset turns 0x000F into 0x0001, and set turns 0x0000 into
                                // 0x000E.
                                ushort mask = (ushort)~ydata[(int)MyConnectorAddressListIndex.add1__0];                                
                                c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] = (ushort)(c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] & mask);
                           
                                ushort buf = 0x0000 ;
                                //リセットの場合はFPGA初期値と比較する
                                mDataMng.GetFPGAInitData(c.Value.RegAddr[(int)MyConnectorAddressListIndex.add1__0], ref buf);

                                if (c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] == buf)
                                {
                                    c.Value.Changed[(int)MyConnectorAddressListIndex.add1__0 ] = false;
                                }
                                else
                                {
                                    c.Value.Changed[(int)MyConnectorAddressListIndex.add1__0 ] = true;
                                }
                            }
                            else
                            {
                                c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] = (ushort)(c.Value.RegData[(int)MyConnectorAddressListIndex.add1__0] | ydata[(int)MyConnectorAddressListIndex.add1__0 ]);
                                c.Value.Changed[(int)MyConnectorAddressListIndex.add1__0 ]= true;
                            }
                        }
                    }
                }
            }
        }
    }
}
