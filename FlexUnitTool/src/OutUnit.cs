/*
 * Models an OUT or differential OUT unit whose four combo boxes edit bit fields in three registers
 * at the unit's first address +0, +2 and +4, and whose single input connector carries five trigger
 * registers in the block starting at 0x1800. The constructor builds the controls and loads the
 * FPGA initial value of every register into UnitData and the connector. Each combo is wired to a
 * handler that computes its field value and passes it, with a mask, to UpdateSetting, which writes
 * the field and brackets the edit with undo and redo. While an SSI clock is connected the combos
 * are reset and locked, which also blocks pasting, and Y devices toggle one bit in the first
 * trigger register.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニット:(OUT / OUT差動 出力) クラス
    /// </summary>
    public class OutUnit : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// These English labels go to CreateCustumComboBox with the items; the text shown on screen
        /// comes from Properties.Resources through CreateLabel.
        /// </summary>
        private const string LOGICSELECT_LABEL = "Logic Select";
        private const string DELAYTIMESTEP_LABEL = "Delay Time";
        private const string DELAYTIMEUNIT_LABEL = "Delay Time Unit";
        private const string ERRORTIMEOUTPUTMODE_LABEL = "Error Time Output Mode";
        /// <summary>
        /// Labels start at x 27 and every combo at x 215; rows are 30 pixels apart starting at y
        /// 30.
        /// </summary>
        private const int LABEL_POS_X = 27;
        private const int COMBOBOX_POS_X = 215;

        // OUTユニットの先頭アドレス(0x1C00)とトリガ設定レジスタの先頭(0x1800)
        private const ushort OUT_BASE_ADDRESS = 0x1C00;
        /// <summary>
        /// The trigger block mirrors the OUT block: only the distance from OUT_BASE_ADDRESS is
        /// added, so a unit at 0x1C10 uses trigger registers from 0x1810.
        /// </summary>
        private const ushort TRIGGER_BASE_ADDRESS = 0x1800;
        // トリガ設定レジスタ(下位: 0カウンタ/2PG/4論理演算/6SSI/8カム)
        private readonly ushort[] mTriggerOffset = { 0x0000, 0x0002, 0x0004, 0x0006, 0x0008 };

        // 処理設定(+0): EX出力選択 bit15、待ち時間有効 bit7、待ち時間ステップ bit0-5
        private const ushort LOGIC_SELECT_MASK = 0x8000;
        /// <summary>
        /// Together with the step field these form the mask 0x00BF used by the delay-step handler,
        /// which leaves bit 15 of the same register to the logic-select handler.
        /// </summary>
        private const ushort DELAY_ENABLE_FLAG = 0x0080;
        private const ushort DELAY_STEP_MASK = 0x003F;
        // 待ち時間単位(+2) bit0-3(0:なし 1～:単位+1)
        private const ushort DELAY_UNIT_MASK = 0x000F;
        // 異常時出力モード(+4) bit0-1
        private const ushort ERROR_MODE_MASK = 0x0003;
        // Y入力有効ビット(カウンタのトリガ設定レジスタ)
        private const ushort Y_INPUT_BIT = 0x4000;

        /// <summary>
        /// The step combo therefore has 65 entries: index 0 for none, then 1 to 64.
        /// </summary>
        private const int DELAY_STEP_MAX = 64;

        /// <summary>
        /// Each combo keeps a LastVal; SetUndoRedo copies it and UpdateSetting advances it after a
        /// change.
        /// </summary>
        private CustumComboBox mLogicSelectCmbBox;
        private CustumComboBox mDelayTimeStepCmbBox;
        private CustumComboBox mDelayTimeUnitCmbBox;
        private CustumComboBox mErrorTimeOutputModeCmbBox;

        /// <summary>
        /// ユーザーアドレス設定ボタン
        /// </summary>
        public Button mUserAddressSettingBtn;

        /// <summary>
        /// インデックス用
        /// </summary>
        private enum MyAddressListIndex
        {
            /// <summary>
            /// The values are positions in MyAddressList and rely on the constructor adding +0, +2
            /// and +4 in that order.
            /// </summary>
            add1C_0 = 0,    // 処理設定
            add1C_2,        // 待ち時間単位
            add1C_4,        // 異常時出力モード
        };

        /// <summary>
        /// 変更内容
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            public int mLogicSelect;
            public int mDelayTimeStep;
            public int mDelayTimeUnit;
            public int mErrorTimeOutputMode;
            /// <summary>
            /// Passing baseUndoRedo binds to the overload taking UnitsBaseUC.UndoRedoInfo, so only
            /// the base part is filled here; the four combo fields stay 0 until
            /// SetUndoRedo(OutUnit.UndoRedoInfo) is called with this object.
            /// </summary>
            public UndoRedoInfo(OutUnit unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        /// <summary>
        /// EX出力選択
        /// </summary>
        public int LogicSelectCmbBoxSelect
        {
            get { return mLogicSelectCmbBox.SelectedIndex; }
            // An out-of-range value falls back to index 0 instead of throwing; for example, 70 on
            // the 65-entry step combo selects none.
            set { SetComboIndex(mLogicSelectCmbBox, value); }
        }

        /// <summary>
        /// 待ち時間ステップ(0:なし、1～64)
        /// </summary>
        public int DelayTimeStepCmbBoxSelect
        {
            get { return mDelayTimeStepCmbBox.SelectedIndex; }
            set { SetComboIndex(mDelayTimeStepCmbBox, value); }
        }

        /// <summary>
        /// 待ち時間単位(ConstClass.OutputDelayUnit)
        /// </summary>
        public int DelayTimeUnitCmbBoxSelect
        {
            get { return mDelayTimeUnitCmbBox.SelectedIndex; }
            set { SetComboIndex(mDelayTimeUnitCmbBox, value); }
        }

        /// <summary>
        /// 異常時出力モード
        /// </summary>
        public int ErrorTimeOutputModeCmbBoxSelect
        {
            get { return mErrorTimeOutputModeCmbBox.SelectedIndex; }
            set { SetComboIndex(mErrorTimeOutputModeCmbBox, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">ユニット種別(OUT/OUT_DIF)</param>
        /// <param name="address">アドレス(0x1C00 + 番号 * 0x10)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public OutUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            this.SuspendLayout();

            // 入力コネクタ(カウンタ出力0・PG出力・論理演算・SSIクロック・カム出力・Yから)
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
                         Properties.Resources.Input, new Point(0, 30), new Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });

            // The first setting row sits level with the input connector at y 30, and each later
            // row is 30 pixels lower.
            int y = 30;
            CreateLabel(Properties.Resources.LogicSelect_INOUT, LABEL_POS_X, y);
            string[] logicSelect = { Properties.Resources.NonInversion, Properties.Resources.Inversion };
            mLogicSelectCmbBox = CreateCustumComboBox(this, LOGICSELECT_LABEL, logicSelect, 0, COMBOBOX_POS_X, y);
            // The handler is attached only after the combo is created, so a selection made inside
            // CreateCustumComboBox does not reach UpdateSetting; the register values come from the
            // FPGA initial data loaded below.
            mLogicSelectCmbBox.SelectedIndexChanged += new EventHandler(LogicSelectCmbBox_SelectedIndexChanged);
            this.Controls.Add(mLogicSelectCmbBox);

            y += 30;
            CreateLabel(Properties.Resources.DelayTime, LABEL_POS_X, y);
            // Entry i stands for i steps, with entry 0 meaning no delay, so the combo index equals
            // the step count.
            string[] delayStep = new string[DELAY_STEP_MAX + 1];
            delayStep[0] = Properties.Resources.None;
            for (int i = 1; i <= DELAY_STEP_MAX; i++)
            {
                delayStep[i] = i.ToString();
            }
            mDelayTimeStepCmbBox = CreateCustumComboBox(this, DELAYTIMESTEP_LABEL, delayStep, 0, COMBOBOX_POS_X, y);
            mDelayTimeStepCmbBox.SelectedIndexChanged += new EventHandler(DelayTimeStepCmbBox_SelectedIndexChanged);
            this.Controls.Add(mDelayTimeStepCmbBox);

            y += 30;
            CreateLabel(Properties.Resources.DelayTimeUnit, LABEL_POS_X, y);
            // The unit handler writes index + 1, so these three entries become register values 1,
            // 2 and 3.
            string[] delayUnit = { Properties.Resources.MicroSecond, Properties.Resources.MilliSecond, Properties.Resources.SYNC };
            mDelayTimeUnitCmbBox = CreateCustumComboBox(this, DELAYTIMEUNIT_LABEL, delayUnit, 0, COMBOBOX_POS_X, y);
            mDelayTimeUnitCmbBox.SelectedIndexChanged += new EventHandler(DelayTimeUnitCmbBox_SelectedIndexChanged);
            this.Controls.Add(mDelayTimeUnitCmbBox);

            y += 30;
            CreateLabel(Properties.Resources.ErrorTimeOutputMode, LABEL_POS_X, y);
            string[] errorMode = { Properties.Resources.MonitorDataOff, Properties.Resources.MonitorDataOn };
            mErrorTimeOutputModeCmbBox = CreateCustumComboBox(this, ERRORTIMEOUTPUTMODE_LABEL, errorMode, 0, COMBOBOX_POS_X, y);
            mErrorTimeOutputModeCmbBox.SelectedIndexChanged += new EventHandler(ErrorTimeOutputModeCmbBox_SelectedIndexChanged);
            this.Controls.Add(mErrorTimeOutputModeCmbBox);

            y += 30;
            // The button is only placed and added here; no handler is attached to it in this
            // class.
            mUserAddressSettingBtn = CreateButton(Properties.Resources.OUT_UserAddressSetting, COMBOBOX_POS_X, y);
            this.Controls.Add(mUserAddressSettingBtn);

            // アドレスエリア追加
            MyAddressList.Add(MyFirstAddress);
            MyAddressList.Add((ushort)(MyFirstAddress + 2));
            MyAddressList.Add((ushort)(MyFirstAddress + 4));
            ushort value;
            for (int idx = 0; idx < MyAddressList.Count; idx++)
            {
                // The value is reset to 0 before each read, so a read that leaves the ref
                // untouched does not carry over the previous register's value.
                value = 0x0000;
                mDataMng.GetFPGAInitData(MyAddressList[idx], ref value);
                UnitData.Add(new UnitsDataInfo(UnitsDataKind.FPGA, MyAddressList[idx], value, false));
            }

            // コネクタ情報: 接続元の種類ごとのトリガ設定レジスタ
            ushort triggerAddress = (ushort)(TRIGGER_BASE_ADDRESS + (MyFirstAddress - OUT_BASE_ADDRESS));
            // If the input connector is not found, no trigger register is added to
            // MyConnectorAddressList.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (connector != null)
            {
                connector.LabelVisible = false;
                // The five offsets give registers triggerAddress+0 through +8. Each one is stored
                // in MyConnectorAddressList and at the same position 0–4 of the connector's
                // RegAddr and RegData, seeded with its FPGA initial value. Position 0 is the
                // register that SetYdata edits.
                for (int i = 0; i < mTriggerOffset.Length; i++)
                {
                    ushort regAddr = (ushort)(triggerAddress + mTriggerOffset[i]);
                    MyConnectorAddressList.Add(regAddr);
                    connector.RegAddr[i] = regAddr;
                    value = 0x0000;
                    mDataMng.GetFPGAInitData(regAddr, ref value);
                    connector.RegData[i] = value;
                }
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Removing a newly created delegate works because delegates compare equal by target
            // and method; the address lists are cleared before the base teardown runs.
            mLogicSelectCmbBox.SelectedIndexChanged -= new EventHandler(LogicSelectCmbBox_SelectedIndexChanged);
            mDelayTimeStepCmbBox.SelectedIndexChanged -= new EventHandler(DelayTimeStepCmbBox_SelectedIndexChanged);
            mDelayTimeUnitCmbBox.SelectedIndexChanged -= new EventHandler(DelayTimeUnitCmbBox_SelectedIndexChanged);
            mErrorTimeOutputModeCmbBox.SelectedIndexChanged -= new EventHandler(ErrorTimeOutputModeCmbBox_SelectedIndexChanged);
            mMyAddressList.Clear();
            mMyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// コンボボックスの値を範囲内なら設定、範囲外なら先頭にする
        /// </summary>
        private static void SetComboIndex(CustumComboBox cmbBox, int value)
        {
            cmbBox.SelectedIndex = ((value >= 0) && (value < cmbBox.Items.Count)) ? value : 0;
        }

        /// <summary>
        /// 設定値をレジスタ情報に反映し、アンドゥ・リドゥを登録する
        /// </summary>
        private void UpdateSetting(CustumComboBox cmbBox, MyAddressListIndex index, ushort value, ushort mask)
        {
            // The order is: request an undo point only when the combo reports a change, write the
            // masked field, then advance LastVal, mark the project edited, and add a redo point
            // only if setUndo returned true.
            MainFrame parent = WindowManager.GetInstance().MainFrame;
            bool isValueChanged = cmbBox.IsValueChanged();
            bool undoFlg = false;
            if (isValueChanged)
            {
                undoFlg = parent != null ? parent.setUndo("", 0x0000, "", 0) : false;
            }

            // A failed write is only logged; LastVal and the edited flag are still updated below.
            if (!UpdateData(MyAddressList[(int)index], value, mask, true))
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name,
                    string.Format("UnitsDataInfo(MyAddressList[(int)MyAddressListIndex.{0}])", index)));
            }

            if (isValueChanged)
            {
                cmbBox.UpdateLastVal();
                ProjectManage.GetInstance().IsProjectEdited = true;
                if (undoFlg)
                {
                    parent.setRedo("", 0x0000, "", 0);
                }
            }
        }

        private void LogicSelectCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Inversion (index 1) writes 0x8000 and non-inversion writes 0; the mask keeps the
            // other bits of +0.
            UpdateSetting(mLogicSelectCmbBox, MyAddressListIndex.add1C_0,
                          (ushort)(mLogicSelectCmbBox.SelectedIndex << 15), LOGIC_SELECT_MASK);
        }

        private void DelayTimeStepCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            int step = mDelayTimeStepCmbBox.SelectedIndex;
            // Step n is stored as n-1 together with the enable bit, so step 5 gives 0x0084 and
            // step 64 gives 0x00BF. None gives 0, which clears both the enable and the step bits
            // under mask 0x00BF.
            ushort value = (step > 0) ? (ushort)(DELAY_ENABLE_FLAG | ((step - 1) & DELAY_STEP_MASK)) : (ushort)0;
            UpdateSetting(mDelayTimeStepCmbBox, MyAddressListIndex.add1C_0, value, (ushort)(DELAY_ENABLE_FLAG | DELAY_STEP_MASK));
        }

        private void DelayTimeUnitCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is offset by one so that 0 stays free for no unit; MilliSecond (index 1)
            // writes 2 into bits 0-3.
            UpdateSetting(mDelayTimeUnitCmbBox, MyAddressListIndex.add1C_2,
                          (ushort)(mDelayTimeUnitCmbBox.SelectedIndex + 1), DELAY_UNIT_MASK);
        }

        private void ErrorTimeOutputModeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is written unchanged into bits 0-1 of +4, for example MonitorDataOn gives
            // 1.
            UpdateSetting(mErrorTimeOutputModeCmbBox, MyAddressListIndex.add1C_4,
                          (ushort)mErrorTimeOutputModeCmbBox.SelectedIndex, ERROR_MODE_MASK);
        }

        /// <summary>
        /// SSIのクロックが接続された(解除された)時の設定
        /// クロック出力中は設定を初期値で固定する
        /// </summary>
        /// <param name="removeFlg">true:接続解除</param>
        /// <returns>設定した場合true</returns>
        public bool SSIEncoderConnectedSetting(bool removeFlg)
        {
            // Connecting (removeFlg false) returns every combo to index 0, and any resulting
            // SelectedIndexChanged runs the handlers above so the registers follow. Enabled is
            // then set to removeFlg, which locks all four combos while connected and unlocks them
            // on removal; the method returns true in both cases.
            if (!removeFlg)
            {
                mLogicSelectCmbBox.SelectedIndex = 0;
                mDelayTimeStepCmbBox.SelectedIndex = 0;
                mDelayTimeUnitCmbBox.SelectedIndex = 0;
                mErrorTimeOutputModeCmbBox.SelectedIndex = 0;
            }
            mLogicSelectCmbBox.Enabled = removeFlg;
            mDelayTimeStepCmbBox.Enabled = removeFlg;
            mDelayTimeUnitCmbBox.Enabled = removeFlg;
            mErrorTimeOutputModeCmbBox.Enabled = removeFlg;
            return true;
        }

        /// <summary>
        /// 貼り付け可能かチェックする(SSIクロック出力中は不可)
        /// </summary>
        /// <returns>0:可能 -1:不可</returns>
        public int ChkPastePossible()
        {
            // The logic combo stands for all four, because SSIEncoderConnectedSetting toggles
            // their Enabled flags together.
            if (mLogicSelectCmbBox.Enabled)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Yデバイスからの入力を設定(resetFlg時は解除)する
        /// </summary>
        /// <param name="yIndex">Yデバイスの更新ビット</param>
        /// <param name="resetFlg">true:解除</param>
        public void SetYdata(ushort yIndex, bool resetFlg)
        {
            // On reset the bit is kept as long as GetYDeviceConnections reports any Y device still
            // connected for this unit kind and AD value.
            if (resetFlg)
            {
                //他のYがまだ接続されている場合は処理しない
                Y_DeviceCheckDataKind checkKind = (MyKind == UnitsKind.OUT) ? Y_DeviceCheckDataKind.Out_Input : Y_DeviceCheckDataKind.OutDif_Input;
                if (mDataMng.GetYDeviceConnections(checkKind, MyAD) != 0)
                {
                    return;
                }
            }

            // Without the input connector there is nothing to change, so both set and reset end
            // silently.
            ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
            if (connector == null)
            {
                return;
            }
            // カウンタのトリガ設定レジスタにY入力を設定する
            if (resetFlg)
            {
                // Only bit 0x4000 of trigger register 0 changes; for example, 0x0001 becomes
                // 0x4001 on set and returns to 0x0001 on reset.
                connector.RegData[0] = (ushort)(connector.RegData[0] & ~Y_INPUT_BIT);
            }
            else
            {
                connector.RegData[0] = (ushort)(connector.RegData[0] | Y_INPUT_BIT);
            }
            // Changed[0] compares the register with its FPGA initial value, so a reset that
            // restores that value clears the flag. With initial value 0x0000, a set that gives
            // 0x4000 makes it true.
            ushort initData = 0x0000;
            mDataMng.GetFPGAInitData(connector.RegAddr[0], ref initData);
            connector.Changed[0] = (connector.RegData[0] != initData);
        }

        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(OutUnit.UndoRedoInfo undoRedo)
        {
            // LastVal is copied instead of SelectedIndex; UpdateSetting advances it only after
            // setUndo, so during a change it still holds the previous selection.
            undoRedo.mLogicSelect = mLogicSelectCmbBox.LastVal;
            undoRedo.mDelayTimeStep = mDelayTimeStepCmbBox.LastVal;
            undoRedo.mDelayTimeUnit = mDelayTimeUnitCmbBox.LastVal;
            undoRedo.mErrorTimeOutputMode = mErrorTimeOutputModeCmbBox.LastVal;
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(OutUnit.UndoRedoInfo undoRedo)
        {
            // The base state is restored first. Each SelectedIndex assignment can then raise
            // SelectedIndexChanged, which writes the register through UpdateSetting.
            GetUndoRedo(undoRedo.baseUndoRedo);
            mLogicSelectCmbBox.SelectedIndex = undoRedo.mLogicSelect;
            mDelayTimeStepCmbBox.SelectedIndex = undoRedo.mDelayTimeStep;
            mDelayTimeUnitCmbBox.SelectedIndex = undoRedo.mDelayTimeUnit;
            mErrorTimeOutputModeCmbBox.SelectedIndex = undoRedo.mErrorTimeOutputMode;
        }
        #endregion
    }
}
