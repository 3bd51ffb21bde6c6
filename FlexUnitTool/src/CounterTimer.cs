/*
 * Builds the editable part for one counter/timer: connectors, setting combo boxes, value text
 * boxes and user-address boxes. Each register address is MyFirstAddress plus a per-timer shift of
 * 0x80 × MyAD or a per-value shift of 2 × MyAD. The constructor also seeds UnitData with the FPGA
 * initial value of every register in MyAddressList and sets the kind bits. Control events turn
 * selections into bit fields of the clock and control words, value text into one or two 16-bit
 * words, and address text into UpdateUserAddress or RemoveUserAddress calls. Edits are bracketed
 * by MainFrame undo/redo calls and mark the project edited. SetUndoRedo and GetUndoRedo save and
 * restore the last committed values in a fixed control order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ・タイマ部品クラス
    /// カウンタ詳細図に、カウンタ種別によって1つ(32bit)または2つ(16bit)配置される
    /// </summary>
    public class CounterTimer : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region 定数定義
        /// <summary>
        /// These are internal control names, not display text. Combo and value-box names appear in
        /// error logs and undo entries, and user-address box names are built from them.
        /// </summary>
        private const string CLOCK_LABEL = "Clock";
        private const string COUNTENABLE_LABEL = "Count Enable";
        private const string COUNTMODE_LABEL = "Count Mode";
        private const string ADDMODE_LABEL = "Add Mode";
        private const string STOPPRESET_LABEL = "Stop Preset";
        private const string PRESETSTOP_LABEL = "Preset Stop";
        private const string UPPERLIMIT_LABEL = "Upper Limit";
        private const string LOWERLIMIT_LABEL = "Lower Limit";
        private const string ADDVALUE_LABEL = "Add Value";
        private const string PRESETVALUE_LABEL = "Preset Value";
        private const string RUN_LABEL = "RUN";
        private const string STOP_LABEL = "STOP";
        private const string UP_LABEL = "UP";
        private const string DOWN_LABEL = "DOWN";
        private const string COUNTVALUE_LABEL = "Count Value";
        private const string LATCHVALUE_LABEL = "Latch Value";
        private const string OVERFLOW_LABEL = "Overflow";
        private const string UNDERFLOW_LABEL = "Underflow";

        /// <summary>
        /// Layout is in pixels: labels at x=67, settings at x=170 and user-address boxes at x=275.
        /// Grid row n sits at y = 30 + 26·n, so row 10 is at y=290.
        /// </summary>
        private const int LABEL_POS_X = 67;
        private const int CONTROL_POS_X = 170;
        private const int USER_ADDRESS_POS_X = 275;
        private const int ROW_TOP = 30;
        private const int ROW_HEIGHT = 26;
        private const int VALUE_TEXTBOX_WIDTH = 95;
        private const int VALUE_TEXTBOX_DEFAULT = 0;

        // カウンタ・タイマ1つ分の領域
        private const ushort TIMER_OFFSET = 0x80;
        // レジスタのオフセット
        private const ushort CLOCK_OFFSET = 0x0000;
        /// <summary>
        /// Offsets are added to MyFirstAddress. The connector, clock, control and run/stop offsets
        /// are further shifted by TIMER_OFFSET × MyAD, while the value offsets from 0x0200 up are
        /// shifted by 2 × MyAD.
        /// </summary>
        private const ushort CONTROL_OFFSET = 0x0030;
        private const ushort PRESET_CONNECT_OFFSET = 0x003A;
        private const ushort UP_CONNECT_OFFSET = 0x0036;
        private const ushort DOWN_CONNECT_OFFSET = 0x0038;
        private const ushort RUN_CONNECT_OFFSET = 0x003C;
        private const ushort STOP_CONNECT_OFFSET = 0x003E;
        private const ushort RUN_STOP_OFFSET = 0x0020;
        private const ushort FLOW_OFFSET = 0x0022;
        private const ushort PRESET_VALUE_OFFSET = 0x0200;
        private const ushort UPPER_LIMIT_OFFSET = 0x0210;
        private const ushort LOWER_LIMIT_OFFSET = 0x0214;
        private const ushort ADD_VALUE_OFFSET = 0x0218;
        private const ushort LATCH_VALUE_OFFSET = 0x021C;
        private const ushort COUNT_VALUE_OFFSET = 0x0220;
        // ラッチ接続レジスタ(カウンタ2つで1レジスタ)
        private const ushort LATCH_CONNECT_ADDRESS = 0x2100;
        /// <summary>
        /// A counter's area index is (MyFirstAddress − 0x2400) / 0x400, which the constructor uses
        /// to pick the shared latch register.
        /// </summary>
        private const ushort COUNTER_BASE_ADDRESS = 0x2400;
        private const ushort COUNTER_AREA_SIZE = 0x0400;

        // クロック選択(レジスタ値 = 選択 + 2、なし = 0)
        private const ushort CLOCK_MASK = 0x000F;
        private const int CLOCK_VALUE_OFFSET = 2;
        // 動作設定のビット
        private const int COUNT_ENABLE_BIT = 15;
        /// <summary>
        /// Each Disable/Enable combo writes a one-bit field at these positions: index 0 clears the
        /// bit and index 1 sets it.
        /// </summary>
        private const int COUNT_MODE_BIT = 7;
        private const int ADD_MODE_BIT = 6;
        private const int STOP_PRESET_BIT = 1;
        private const int PRESET_STOP_BIT = 0;
        // カウンタ種別(AllCircuitUC.RenovateCounterUnit が読む):32bitは+0x0C、符号なしは+0xB0 のビット8
        private const ushort KIND_32BIT_OFFSET = 0x000C;
        /// <summary>
        /// KIND_BIT is bit 8 (0x0100) and is passed as both value and mask when the kind words are
        /// written.
        /// </summary>
        private const ushort KIND_UNSIGNED_OFFSET = 0x00B0;
        private const ushort KIND_BIT = 0x0100;
        #endregion

        #region ユニットコントロール定義
        private CustumComboBox mClockCmbBox;
        private CustumComboBox mCountEnableCmbBox;
        private CustumComboBox mCountModeCmbBox;
        private CustumComboBox mAddModeCmbBox;
        private CustumComboBox mStopPresetCmbBox;
        private CustumComboBox mPresetStopCmbBox;
        private CustumTextBox mUpperLimitTxtBox;
        private CustumTextBox mLowerLimitTxtBox;
        private CustumTextBox mAddValueTxtBox;
        private CustumTextBox mPresetValueTxtBox;

        // ユーザ指定アドレス
        public CustumTextBox mCountEnableUnitAddress;
        /// <summary>
        /// These are public, and each one is also a key in mUserAddressTargets.
        /// mOverflowUnitAddress and mUnderflowUnitAddress stay null for 16-bit kinds.
        /// </summary>
        public CustumTextBox mUpperLimitUnitAddress;
        public CustumTextBox mLowerLimitUnitAddress;
        public CustumTextBox mAddValueUnitAddress;
        public CustumTextBox mRunUnitAddress;
        public CustumTextBox mPresetUnitAddress;
        public CustumTextBox mPresetValueUnitAddress;
        public CustumTextBox mCountValueUnitAddress;
        public CustumTextBox mLatchValueUnitAddress;
        public CustumTextBox mOverflowUnitAddress;
        public CustumTextBox mUnderflowUnitAddress;
        #endregion

        /// <summary>
        /// ユーザ指定アドレスのテキストボックスごとの項目・FPGAアドレス・ビット位置
        /// </summary>
        private class UserAddressTarget
        {
            /// <summary>
            /// fpgaAddress is already absolute (MyFirstAddress + offset). bitShift picks the bit
            /// within that word, for example 0 for RUN/STOP and 1 for Preset in the same run/stop
            /// register.
            /// </summary>
            public UserAddressItem item;
            public ushort fpgaAddress;
            public int bitShift;
        }
        /// <summary>
        /// Filled once in the constructor. Its key order is the order SetUndoRedo and GetUndoRedo
        /// use to pair saved address texts with boxes.
        /// </summary>
        private Dictionary<CustumTextBox, UserAddressTarget> mUserAddressTargets = new Dictionary<CustumTextBox, UserAddressTarget>();

        // 値のテキストボックスごとのレジスタオフセット
        private Dictionary<CustumTextBox, ushort> mValueOffsets = new Dictionary<CustumTextBox, ushort>();

        // カウンタ種別
        private CounterKind mMyCounterSubKind;

        /// <summary>
        /// 変更内容
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            /// <summary>
            /// The arrays follow the order of GetComboBoxes, GetValueTextBoxes and the
            /// mUserAddressTargets keys. They stay null until
            /// SetUndoRedo(CounterTimer.UndoRedoInfo) fills them.
            /// </summary>
            public int[] mComboValues;
            public string[] mValueTexts;
            public string[] mUserAddressTexts;
            public UndoRedoInfo(CounterTimer unit)
            {
                // Only the base part is captured here. The call passes a UnitsBaseUC.UndoRedoInfo,
                // so it goes to the overload taking that type, not to this class's SetUndoRedo.
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        #region プロパティ
        /// <summary>
        /// カウンタ種別
        /// </summary>
        public CounterKind MyCounterSubKind
        {
            get { return mMyCounterSubKind; }
        }

        /// <summary>
        /// The getter returns the current SelectedIndex. The setter goes through SetComboIndex, so
        /// an out-of-range value selects item 0. A changed index raises SelectedIndexChanged, whose
        /// handler writes the register.
        /// </summary>
        public int ClockCmbBox
        {
            get { return mClockCmbBox.SelectedIndex; }
            set { SetComboIndex(mClockCmbBox, value); }
        }

        public int CountEnableCmbBox
        {
            get { return mCountEnableCmbBox.SelectedIndex; }
            set { SetComboIndex(mCountEnableCmbBox, value); }
        }

        public int CountModeCmbBox
        {
            get { return mCountModeCmbBox.SelectedIndex; }
            set { SetComboIndex(mCountModeCmbBox, value); }
        }

        public int AddModeCmbBox
        {
            get { return mAddModeCmbBox.SelectedIndex; }
            set { SetComboIndex(mAddModeCmbBox, value); }
        }

        public int StopPresetCmbBox
        {
            get { return mStopPresetCmbBox.SelectedIndex; }
            set { SetComboIndex(mStopPresetCmbBox, value); }
        }

        public int PresetStopCmbBox
        {
            get { return mPresetStopCmbBox.SelectedIndex; }
            set { SetComboIndex(mPresetStopCmbBox, value); }
        }

        /// <summary>
        /// The setter stores the text as both Text and BackupVal and writes the register at once,
        /// without adding an undo entry.
        /// </summary>
        public string UpperLimitTxtBox
        {
            get { return mUpperLimitTxtBox.Text; }
            set { SetValueText(mUpperLimitTxtBox, value); }
        }

        public string LowerLimitTxtBox
        {
            get { return mLowerLimitTxtBox.Text; }
            set { SetValueText(mLowerLimitTxtBox, value); }
        }

        public string AddValueTxtBox
        {
            get { return mAddValueTxtBox.Text; }
            set { SetValueText(mAddValueTxtBox, value); }
        }

        public string PresetValueTxtBox
        {
            get { return mPresetValueTxtBox.Text; }
            set { SetValueText(mPresetValueTxtBox, value); }
        }

        /// <summary>
        /// プリセットのユーザ指定アドレスのFPGAアドレス
        /// </summary>
        public ushort PresetUnitAddress
        {
            // The lookup throws KeyNotFoundException once OnHandleDestroyed has cleared
            // mUserAddressTargets.
            get { return mUserAddressTargets[mPresetUnitAddress].fpgaAddress; }
        }

        /// <summary>
        /// プリセット値のユーザ指定アドレスのFPGAアドレス
        /// </summary>
        public ushort PresetValueUnitAddress
        {
            get { return mUserAddressTargets[mPresetValueUnitAddress].fpgaAddress; }
        }

        /// <summary>
        /// プリセットコネクタが使えるか
        /// </summary>
        public bool PresetConnectorEnable
        {
            get
            {
                ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Preset, ConnectorLabel.PRESET.ToString());
                return (connector != null) && connector.Enabled;
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">部品区分</param>
        /// <param name="counterKind">カウンタ種別</param>
        /// <param name="address">カウンタの先頭アドレス</param>
        /// <param name="ad">AD値(カウンタ内のカウンタ・タイマ番号)</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public CounterTimer(CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Layout stays suspended while the many controls below are added, and is resumed at
            // the end of the constructor.
            this.SuspendLayout();

            // This must be set before Is32bit is called and before the value boxes are created,
            // because their ranges come from GetMinimumVal and GetMaxVal of this kind.
            mMyCounterSubKind = counterKind;
            bool is32bit = Is32bit();
            // For example, MyAD 1 gives timerOffset 0x80 and valueOffset 2, so that timer's
            // control word is at +0xB0 and its upper limit at +0x212.
            ushort timerOffset = (ushort)(TIMER_OFFSET * MyAD);
            ushort valueOffset = (ushort)(2 * MyAD);

            // コネクタ追加
            string[] inputNames = { RUN_LABEL, STOP_LABEL, UP_LABEL, DOWN_LABEL };
            string[] inputTexts = { Properties.Resources.Run, Properties.Resources.Stop, Properties.Resources.Up, Properties.Resources.Down };
            ConnectorUC.ConnectorType[] inputTypes = { ConnectorUC.ConnectorType.Run, ConnectorUC.ConnectorType.Stop, ConnectorUC.ConnectorType.Up, ConnectorUC.ConnectorType.Down };
            ushort[] inputOffsets = { RUN_CONNECT_OFFSET, STOP_CONNECT_OFFSET, UP_CONNECT_OFFSET, DOWN_CONNECT_OFFSET };
            // Inputs stack down the left edge 30 px apart: RUN, STOP, UP and DOWN in rows 0–3,
            // then Preset in row 4 (y=150) and Latch in row 5 (y=180).
            int row = 0;
            for (int i = 0; i < inputNames.Length; i++, row++)
            {
                AddConnector(ConnectorUC.ConnectorKind.INPUT, inputTypes[i], inputNames[i], inputTexts[i], new Point(0, ROW_TOP + 30 * row),
                             new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });
                // Each input's register is MyFirstAddress + its offset + timerOffset, so timer 1's
                // RUN connector sits at +0xBC (0x3C + 0x80).
                SetConnectorAddress(GetConnector(inputTypes[i], inputNames[i]), (ushort)(MyFirstAddress + inputOffsets[i] + timerOffset));
            }
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Preset, ConnectorLabel.PRESET.ToString(), Properties.Resources.Preset,
                         new Point(0, ROW_TOP + 30 * row++), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });
            SetConnectorAddress(GetConnector(ConnectorUC.ConnectorType.Preset, ConnectorLabel.PRESET.ToString()), (ushort)(MyFirstAddress + PRESET_CONNECT_OFFSET + timerOffset));
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Latch, ConnectorLabel.Latch.ToString(), Properties.Resources.Latch,
                         new Point(0, ROW_TOP + 30 * row++), new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo004 });
            // Two neighbouring counters share one latch register. For example, MyFirstAddress
            // 0x2C00 gives counterAD 2, so the address is 0x2100 + 2·1 = 0x2102, the same as for
            // counterAD 3.
            int counterAD = (MyFirstAddress - COUNTER_BASE_ADDRESS) / COUNTER_AREA_SIZE;
            SetConnectorAddress(GetConnector(ConnectorUC.ConnectorType.Latch, ConnectorLabel.Latch.ToString()), (ushort)(LATCH_CONNECT_ADDRESS + 2 * (counterAD / 2)));
            // The single output sits at the top right, 20 px in from the control's current width.
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.CountValue, ConnectorLabel.CountValue.ToString(), Properties.Resources.CountValue,
                         new Point(this.Width - 20, ROW_TOP), new Color[] { ConnectorUC.ColorNo006, ConnectorUC.ColorNo006 });

            // 設定コントロール
            string[] disableEnable = { Properties.Resources.Disable, Properties.Resources.Enable };
            // The position of each clock item is its written value (index + 2, or 0 for None), so
            // inserting an item shifts every later register value.
            string[] clock = { Properties.Resources.None, Properties.Resources.Up + "/" + Properties.Resources.Down, Properties.Resources.AddUp,
                               Properties.Resources.Up, Properties.Resources.Down, Properties.Resources.MicroSecond, Properties.Resources.MilliSecond };
            // Grid rows 0–9 are shared with the user-address boxes, which pass the same row
            // numbers so each sits beside its setting.
            row = 0;
            mClockCmbBox = CreateSettingComboBox(CLOCK_LABEL, Properties.Resources.Clock, clock, row++);
            mCountEnableCmbBox = CreateSettingComboBox(COUNTENABLE_LABEL, Properties.Resources.CountEnable, disableEnable, row++);
            mCountModeCmbBox = CreateSettingComboBox(COUNTMODE_LABEL, Properties.Resources.CountMode, disableEnable, row++);
            mAddModeCmbBox = CreateSettingComboBox(ADDMODE_LABEL, Properties.Resources.AddMode, disableEnable, row++);
            mStopPresetCmbBox = CreateSettingComboBox(STOPPRESET_LABEL, Properties.Resources.StopPreset, disableEnable, row++);
            mPresetStopCmbBox = CreateSettingComboBox(PRESETSTOP_LABEL, Properties.Resources.PresetStop, disableEnable, row++);

            mUpperLimitTxtBox = CreateValueTextBox(UPPERLIMIT_LABEL, Properties.Resources.UpperLimit, UPPER_LIMIT_OFFSET, row++);
            mLowerLimitTxtBox = CreateValueTextBox(LOWERLIMIT_LABEL, Properties.Resources.LowerLimit, LOWER_LIMIT_OFFSET, row++);
            mAddValueTxtBox = CreateValueTextBox(ADDVALUE_LABEL, Properties.Resources.AddValue, ADD_VALUE_OFFSET, row++);
            mPresetValueTxtBox = CreateValueTextBox(PRESETVALUE_LABEL, Properties.Resources.PresetValue, PRESET_VALUE_OFFSET, row++);

            // ユーザ指定アドレス(値の横)
            mCountEnableUnitAddress = CreateUserAddressTextBox(COUNTENABLE_LABEL, 1, UserAddressItem.CT_CountEneble, (ushort)(CONTROL_OFFSET + timerOffset), COUNT_ENABLE_BIT);
            mUpperLimitUnitAddress = CreateUserAddressTextBox(UPPERLIMIT_LABEL, 6, UserAddressItem.CT_UpperLimit, (ushort)(UPPER_LIMIT_OFFSET + valueOffset), 0);
            mLowerLimitUnitAddress = CreateUserAddressTextBox(LOWERLIMIT_LABEL, 7, UserAddressItem.CT_LowerLimit, (ushort)(LOWER_LIMIT_OFFSET + valueOffset), 0);
            mAddValueUnitAddress = CreateUserAddressTextBox(ADDVALUE_LABEL, 8, UserAddressItem.CT_AddValue, (ushort)(ADD_VALUE_OFFSET + valueOffset), 0);
            mPresetValueUnitAddress = CreateUserAddressTextBox(PRESETVALUE_LABEL, 9, UserAddressItem.CT_PresetValue, (ushort)(PRESET_VALUE_OFFSET + valueOffset), 0);
            // ユーザ指定アドレス(値の無い項目)
            row = 10;
            // Items without a setting control get their own label and continue from row 10.
            CreateLabel(Properties.Resources.Run + "/" + Properties.Resources.Stop, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            mRunUnitAddress = CreateUserAddressTextBox(RUN_LABEL, row++, UserAddressItem.CT_RUN_STOP, (ushort)(RUN_STOP_OFFSET + timerOffset), 0);
            CreateLabel(Properties.Resources.Preset, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            // Preset uses the same run/stop register as RUN/STOP and differs only by bitShift 1
            // instead of 0.
            mPresetUnitAddress = CreateUserAddressTextBox(Properties.Resources.Preset, row++, UserAddressItem.CT_PRESET, (ushort)(RUN_STOP_OFFSET + timerOffset), 1);
            CreateLabel(Properties.Resources.CountValue, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            mCountValueUnitAddress = CreateUserAddressTextBox(COUNTVALUE_LABEL, row++, UserAddressItem.CT_CountValue, (ushort)(COUNT_VALUE_OFFSET + valueOffset), 0);
            CreateLabel(Properties.Resources.LatchValue, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            mLatchValueUnitAddress = CreateUserAddressTextBox(LATCHVALUE_LABEL, row++, UserAddressItem.CT_LatchValue, (ushort)(LATCH_VALUE_OFFSET + valueOffset), 0);
            // Overflow and underflow boxes exist only for 32-bit kinds. Both use FLOW_OFFSET, with
            // bits 0 and 1.
            if (is32bit)
            {
                CreateLabel(Properties.Resources.Overflow, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
                mOverflowUnitAddress = CreateUserAddressTextBox(OVERFLOW_LABEL, row++, UserAddressItem.CT_Overflow, FLOW_OFFSET, 0);
                CreateLabel(Properties.Resources.Underflow, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
                mUnderflowUnitAddress = CreateUserAddressTextBox(UNDERFLOW_LABEL, row++, UserAddressItem.CT_Underflow, FLOW_OFFSET, 1);
            }

            // アドレスエリア追加(クロック・動作設定・各値、32bitは上位も)
            MyAddressList.Add((ushort)(MyFirstAddress + CLOCK_OFFSET + timerOffset));
            // This order is relied on: the combo handler writes the clock through MyAddressList[0]
            // and the control bits through MyAddressList[1].
            MyAddressList.Add((ushort)(MyFirstAddress + CONTROL_OFFSET + timerOffset));
            // Each value register is listed at its per-timer address. For 32-bit kinds,
            // MyFirstAddress + offset + 2 is listed as well for the upper half.
            foreach (ushort offset in mValueOffsets.Values)
            {
                MyAddressList.Add((ushort)(MyFirstAddress + offset + valueOffset));
                if (is32bit)
                {
                    MyAddressList.Add((ushort)(MyFirstAddress + offset + 2));
                }
            }
            // Only 32-bit kinds list both kind words here.
            if (is32bit)
            {
                MyAddressList.Add((ushort)(MyFirstAddress + KIND_32BIT_OFFSET));
                MyAddressList.Add((ushort)(MyFirstAddress + KIND_UNSIGNED_OFFSET));
            }
            // Every listed register gets a UnitsDataInfo seeded by GetFPGAInitData, with the value
            // passed by reference starting at 0x0000.
            for (int idx = 0; idx < MyAddressList.Count; idx++)
            {
                ushort value = 0x0000;
                mDataMng.GetFPGAInitData(MyAddressList[idx], ref value);
                UnitData.Add(new UnitsDataInfo(UnitsDataKind.FPGA, MyAddressList[idx], value, false));
            }
            // カウンタ種別のビット(16bitの+0xB0はカウンタ・タイマ1の動作設定)
            UpdateData((ushort)(MyFirstAddress + KIND_32BIT_OFFSET), KIND_BIT, KIND_BIT, true);
            if (mMyCounterSubKind == CounterKind.CounterTimer16bit_unsigned || mMyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
            {
                UpdateData((ushort)(MyFirstAddress + KIND_UNSIGNED_OFFSET), KIND_BIT, KIND_BIT, true);
            }

            this.ResumeLayout();
        }

        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Empties the address maps and lists once the window handle is gone. Later lookups
            // such as PresetUnitAddress fail after this.
            mUserAddressTargets.Clear();
            mValueOffsets.Clear();
            mMyAddressList.Clear();
            mMyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        #region 部品生成
        /// <summary>
        /// True only for the two 32-bit kinds. It decides whether values take one or two words and
        /// whether the overflow and underflow boxes exist.
        /// </summary>
        private bool Is32bit()
        {
            return mMyCounterSubKind == CounterKind.CounterTimer32bit_signed || mMyCounterSubKind == CounterKind.CounterTimer32bit_unsigned;
        }

        private void SetConnectorAddress(ConnectorUC connector, ushort address)
        {
            // A connector that was not found is skipped, and no address is registered for it.
            if (connector == null)
            {
                return;
            }
            ushort value = 0x0000;
            // Only slot 0 of RegAddr and RegData is used, holding the address and its FPGA initial
            // value.
            connector.RegAddr[0] = address;
            mDataMng.GetFPGAInitData(address, ref value);
            connector.RegData[0] = value;
            // The check keeps MyConnectorAddressList free of duplicate addresses.
            if (!MyConnectorAddressList.Contains(address))
            {
                MyConnectorAddressList.Add(address);
            }
        }

        private CustumComboBox CreateSettingComboBox(string name, string label, string[] items, int row)
        {
            CreateLabel(label, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            CustumComboBox cmbBox = CreateCustumComboBox(this, name, items, 0, CONTROL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            cmbBox.Name = name;
            // All setting combos share one handler, which tells them apart by reference.
            cmbBox.SelectedIndexChanged += new EventHandler(SettingCmbBox_SelectedIndexChanged);
            this.Controls.Add(cmbBox);
            return cmbBox;
        }

        private CustumTextBox CreateValueTextBox(string name, string label, ushort offset, int row)
        {
            CreateLabel(label, LABEL_POS_X, ROW_TOP + ROW_HEIGHT * row);
            // The range comes from the counter kind, so mMyCounterSubKind must already be set. The
            // initial value is 0.
            CustumTextBox txtBox = CreateCustumTextBox(this, name, TextBoxType.Normal, new Point(CONTROL_POS_X, ROW_TOP + ROW_HEIGHT * row),
                                                       GetMinimumVal(mMyCounterSubKind), GetMaxVal(mMyCounterSubKind), VALUE_TEXTBOX_DEFAULT);
            txtBox.Name = name;
            txtBox.Size = new Size(VALUE_TEXTBOX_WIDTH, txtBox.Height);
            txtBox.Validated += new EventHandler(ValueTxtBox_Validated);
            this.Controls.Add(txtBox);
            // Recording the offset lets UpdateValueData find the register from the box alone.
            mValueOffsets.Add(txtBox, offset);
            return txtBox;
        }

        private CustumTextBox CreateUserAddressTextBox(string name, int row, UserAddressItem item, ushort offset, int bitShift)
        {
            CustumTextBox txtBox = CreateCustumTextBox(this, name, TextBoxType.UserAddress, new Point(USER_ADDRESS_POS_X, ROW_TOP + ROW_HEIGHT * row));
            // The Name carries the default text in parentheses, and it is the item name that
            // setUndo receives.
            txtBox.Name = name + "(" + Properties.Resources.UserAddressDefaultText + ")";
            txtBox.Validating += new CancelEventHandler(UserAddress_Validating);
            txtBox.Validated += new EventHandler(UserAddress_Validated);
            this.Controls.Add(txtBox);
            UserAddressTarget target = new UserAddressTarget();
            target.item = item;
            // The offset is relative to MyFirstAddress. Callers add timerOffset or valueOffset
            // themselves, except for overflow and underflow.
            target.fpgaAddress = (ushort)(MyFirstAddress + offset);
            target.bitShift = bitShift;
            mUserAddressTargets.Add(txtBox, target);
            return txtBox;
        }

        private static void SetComboIndex(CustumComboBox cmbBox, int value)
        {
            // Out-of-range values fall back to 0. For example, -1 or 7 on the seven-item clock
            // combo selects None.
            cmbBox.SelectedIndex = ((value >= 0) && (value < cmbBox.Items.Count)) ? value : 0;
        }

        /// <summary>
        /// 値のテキストボックスに設定し、レジスタ情報に反映する
        /// </summary>
        private void SetValueText(CustumTextBox txtBox, string value)
        {
            // Setting BackupVal to the same text means a later Validated sees no change and adds
            // no undo entry.
            txtBox.Text = value;
            txtBox.BackupVal = value;
            UpdateValueData(txtBox);
        }
        #endregion

        #region 設定の反映
        private void SettingCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            CustumComboBox cmbBox = sender as CustumComboBox;
            if (cmbBox == null)
            {
                return;
            }
            MainFrame parent = WindowManager.GetInstance().MainFrame;
            bool isValueChanged = cmbBox.IsValueChanged();
            bool undoFlg = false;
            if (isValueChanged)
            {
                // setUndo runs before the register changes and setRedo after, so the pair brackets
                // the edit. No undo is recorded when MainFrame is null or the index is unchanged.
                undoFlg = parent != null ? parent.setUndo("", 0x0000, "", 0) : false;
            }

            bool ret;
            if (cmbBox == mClockCmbBox)
            {
                // For example, index 0 (None) writes 0 and index 3 writes 5. The mask covers only
                // bits 0–3.
                ushort value = (cmbBox.SelectedIndex > 0) ? (ushort)(cmbBox.SelectedIndex + CLOCK_VALUE_OFFSET) : (ushort)0;
                ret = UpdateData(MyAddressList[0], value, CLOCK_MASK, true);
            }
            else
            {
                // A combo that is not the clock and matches none of the tests below keeps bit 15,
                // which is how Count Enable is handled.
                int bit = COUNT_ENABLE_BIT;
                if (cmbBox == mCountModeCmbBox) { bit = COUNT_MODE_BIT; }
                else if (cmbBox == mAddModeCmbBox) { bit = ADD_MODE_BIT; }
                else if (cmbBox == mStopPresetCmbBox) { bit = STOP_PRESET_BIT; }
                else if (cmbBox == mPresetStopCmbBox) { bit = PRESET_STOP_BIT; }
                // For example, Count Mode index 1 writes 0x0080 under mask 0x0080, so the other
                // control bits keep their values.
                ret = UpdateData(MyAddressList[1], (ushort)(cmbBox.SelectedIndex << bit), (ushort)(1 << bit), true);
            }
            if (!ret)
            {
                // A false result is only logged, and the combo keeps the new selection.
                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, cmbBox.Name));
            }

            if (isValueChanged)
            {
                // UpdateLastVal makes the new index the baseline for the next IsValueChanged and
                // the value SetUndoRedo saves.
                cmbBox.UpdateLastVal();
                ProjectManage.GetInstance().IsProjectEdited = true;
                if (undoFlg)
                {
                    parent.setRedo("", 0x0000, "", 0);
                }
            }
        }

        private void ValueTxtBox_Validated(object sender, EventArgs e)
        {
            CustumTextBox txtBox = sender as CustumTextBox;
            // Unchanged text returns before any undo entry or register write.
            if (txtBox == null || txtBox.Text == txtBox.BackupVal)
            {
                return;
            }
            MainFrame mainF = WindowManager.GetInstance().MainFrame;
            bool isFileEditState = (mainF != null) ? mainF.setUndo(txtBox.BackupVal, txtBox.Text, txtBox.Name, 0, DefaultName) : false;

            // BackupVal moves forward only after the register write, and it is what SetUndoRedo
            // saves.
            UpdateValueData(txtBox);
            txtBox.BackupVal = txtBox.Text;
            ProjectManage.GetInstance().IsProjectEdited = true;

            if (isFileEditState)
            {
                mainF.setRedo("", 0, "");
            }
        }

        /// <summary>
        /// 値のテキストボックスの値をレジスタ情報(16bit:1つ、32bit:下位と上位)に反映する
        /// </summary>
        private void UpdateValueData(CustumTextBox txtBox)
        {
            long value;
            // Text that is not a whole number, including empty text, leaves the registers
            // unchanged and logs nothing.
            if (!long.TryParse(txtBox.Text, out value))
            {
                return;
            }
            // For example, Upper Limit for MyAD 1 is at MyFirstAddress + 0x210 + 2. The kind
            // decides how the number enters the union: signed kinds through si32, the rest through
            // ui32.
            ushort address = (ushort)(MyFirstAddress + mValueOffsets[txtBox] + 2 * MyAD);
            Bit32Bit16Union union = new Bit32Bit16Union();
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer32bit_signed:
                    union.si32 = (Int32)value;
                    break;
                default:
                    union.ui32 = (UInt32)value;
                    break;
            }
            // The low half always goes to address. 32-bit kinds write ui16Hi to address + 2, and a
            // failure of either write makes ret false.
            bool ret = UpdateData(address, union.ui16Low, 0xFFFF, true);
            if (Is32bit())
            {
                ret &= UpdateData((ushort)(address + 2), union.ui16Hi, 0xFFFF, true);
            }
            if (!ret)
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, txtBox.Name));
            }
        }

        private void UserAddress_Validating(object sender, CancelEventArgs e)
        {
            CustumTextBox txtBox = sender as CustumTextBox;
            if (txtBox == null)
            {
                return;
            }
            // Only non-empty, non-default, changed text is applied here. Clearing an address is
            // handled in UserAddress_Validated instead.
            if (txtBox.Text != Properties.Resources.UserAddressDefaultText && txtBox.Text != string.Empty && txtBox.Text != txtBox.BackupVal)
            {
                MainFrame mainF = WindowManager.GetInstance().MainFrame;
                bool isFileEditState = (mainF != null) ? mainF.setUndo(txtBox.BackupVal, txtBox.Text, txtBox.Name, 0, DefaultName) : false;

                UserAddressTarget target = mUserAddressTargets[txtBox];
                // Convert.ToUInt16 throws on text that is not a number from 0 to 65535. A false
                // result from UpdateUserAddress means the address clashes with another item.
                if (!UpdateUserAddress(mMyCounterSubKind, UserAddressSetKind.USER_VALUE, Convert.ToUInt16(txtBox.Text),
                                       target.fpgaAddress, target.bitShift, target.item))
                {
                    // 他の項目と重複
                    MainFrame.ErrorMsgboxShow();
                    txtBox.Text = txtBox.BackupVal;
                    txtBox.SelectAll();
                    // Cancelling keeps focus in the box, with the old text restored and selected.
                    e.Cancel = true;
                }
                else
                {
                    txtBox.BackupVal = txtBox.Text;
                    ProjectManage.GetInstance().IsProjectEdited = true;
                }
                if (isFileEditState)
                {
                    // setRedo is told whether the edit was cancelled.
                    mainF.setRedo(e.Cancel, "", 0, "");
                }
            }
            // The cancel flag is stored even when nothing was applied, in which case it stays
            // false.
            txtBox.ValidationStatus = e.Cancel;
        }

        private void UserAddress_Validated(object sender, EventArgs e)
        {
            CustumTextBox txtBox = sender as CustumTextBox;
            if (txtBox == null)
            {
                return;
            }
            // Empty or default text removes this item's user address. The project counts as edited
            // only if an address was set before.
            if (txtBox.Text == string.Empty || txtBox.Text == Properties.Resources.UserAddressDefaultText)
            {
                UserAddressTarget target = mUserAddressTargets[txtBox];
                RemoveUserAddress(mMyCounterSubKind, UserAddressSetKind.USER_VALUE, target.fpgaAddress, target.bitShift, target.item);
                if (txtBox.BackupVal != Properties.Resources.UserAddressDefaultText && txtBox.BackupVal != string.Empty)
                {
                    ProjectManage.GetInstance().IsProjectEdited = true;
                }
                txtBox.BackupVal = txtBox.Text;
            }
        }
        #endregion

        #region Undoのための処理
        /// <summary>
        /// Saved combo indices are matched to boxes by their position in this array. The same
        /// applies to GetValueTextBoxes for the value texts.
        /// </summary>
        private CustumComboBox[] GetComboBoxes()
        {
            return new CustumComboBox[] { mClockCmbBox, mCountEnableCmbBox, mCountModeCmbBox, mAddModeCmbBox, mStopPresetCmbBox, mPresetStopCmbBox };
        }

        private CustumTextBox[] GetValueTextBoxes()
        {
            return new CustumTextBox[] { mUpperLimitTxtBox, mLowerLimitTxtBox, mAddValueTxtBox, mPresetValueTxtBox };
        }

        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(CounterTimer.UndoRedoInfo undoRedo)
        {
            // Saves LastVal and BackupVal, the last committed values, not what is currently typed.
            CustumComboBox[] cmbBoxes = GetComboBoxes();
            undoRedo.mComboValues = new int[cmbBoxes.Length];
            for (int i = 0; i < cmbBoxes.Length; i++)
            {
                undoRedo.mComboValues[i] = cmbBoxes[i].LastVal;
            }
            CustumTextBox[] txtBoxes = GetValueTextBoxes();
            undoRedo.mValueTexts = new string[txtBoxes.Length];
            for (int i = 0; i < txtBoxes.Length; i++)
            {
                undoRedo.mValueTexts[i] = txtBoxes[i].BackupVal;
            }
            List<CustumTextBox> addressBoxes = new List<CustumTextBox>(mUserAddressTargets.Keys);
            undoRedo.mUserAddressTexts = new string[addressBoxes.Count];
            for (int i = 0; i < addressBoxes.Count; i++)
            {
                undoRedo.mUserAddressTexts[i] = addressBoxes[i].BackupVal;
            }
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(CounterTimer.UndoRedoInfo undoRedo)
        {
            // Base state is restored first, then each control. Each loop stops at the shorter of
            // the control count and the saved length.
            GetUndoRedo(undoRedo.baseUndoRedo);
            CustumComboBox[] cmbBoxes = GetComboBoxes();
            for (int i = 0; i < cmbBoxes.Length && i < undoRedo.mComboValues.Length; i++)
            {
                // Assigning SelectedIndex raises SelectedIndexChanged when the index differs, and
                // that handler writes the register.
                cmbBoxes[i].SelectedIndex = undoRedo.mComboValues[i];
            }
            CustumTextBox[] txtBoxes = GetValueTextBoxes();
            for (int i = 0; i < txtBoxes.Length && i < undoRedo.mValueTexts.Length; i++)
            {
                // SetValueText writes the register directly and sets BackupVal, so Validated adds
                // no undo entry afterwards.
                SetValueText(txtBoxes[i], undoRedo.mValueTexts[i]);
            }
            List<CustumTextBox> addressBoxes = new List<CustumTextBox>(mUserAddressTargets.Keys);
            for (int i = 0; i < addressBoxes.Count && i < undoRedo.mUserAddressTexts.Length; i++)
            {
                // 未設定(空)はデフォルト文字で表示する
                addressBoxes[i].Text = string.IsNullOrEmpty(undoRedo.mUserAddressTexts[i]) ? Properties.Resources.UserAddressDefaultText : undoRedo.mUserAddressTexts[i];
                // BackupVal keeps the saved text, which may be empty, while Text shows the
                // default.
                addressBoxes[i].BackupVal = undoRedo.mUserAddressTexts[i];
                // Gray marks the placeholder, and black marks an address that was actually
                // entered.
                addressBoxes[i].ForeColor = (addressBoxes[i].Text == Properties.Resources.UserAddressDefaultText) ? Color.Gray : Color.Black;
            }
        }
        #endregion
    }
}
