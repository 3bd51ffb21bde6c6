/*
 * Implements an input unit control whose four combo boxes (logic select, filter-time pulse input
 * mode, filter time and initial state) become masked writes to six consecutive FPGA words starting
 * at MyFirstAddress. The constructor builds the connector, labels and combos, then seeds UnitData
 * with one entry per word, using the value from mDataMng.GetFPGAInitData. OnLoad then selects the
 * working defaults, which runs the change handlers and writes the registers. Changing the pulse
 * mode refills the filter-time list for that mode, and changing the filter time looks up three
 * words in GetFilterTimeData and writes them through UpdateFilterTimeData. Each handler brackets
 * its write with MainFrame.setUndo and setRedo, SetUndoRedo and GetUndoRedo copy selections to and
 * from an UndoRedoInfo snapshot, and SSIEncoderConnectedSetting adds or removes the extra SSI
 * pulse mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using FlexUnitTool.Properties;
using log4net;

namespace FlexUnitTool
{
    public class InUnit : WatchableBaseUC
    {
        /// <summary>
        /// Serializable snapshot of one InUnit: baseUndoRedo carries the base-class state and the
        /// other fields hold this unit's combo selections and enabled flags. The constructor fills
        /// only baseUndoRedo; the fields declared here keep their defaults until
        /// InUnit.SetUndoRedo(InUnit.UndoRedoInfo) copies the current values in, and GetUndoRedo
        /// reads them back.
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;

            /// <summary>
            /// Each int holds a combo index (as LastVal reported it) and each bool holds a combo's
            /// Enabled flag.
            /// </summary>
            public int mLogicSelect;
            public int mFilterTimePulseMode;
            public bool mFilterTimePulseModeEnabled;
            /// <summary>
            /// Saved so that a restore also brings back the pulse-mode handler's previous value,
            /// which decides whether the filter-time list is refilled on the next change.
            /// </summary>
            public int mBefFilterTimePulseModeValue;
            public int mFilterTime;
            public bool mFilterTimeEnabled;
            public int mInitialState;

            public UndoRedoInfo(InUnit unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                // Because the argument is the base snapshot type, this resolves to the inherited
                // SetUndoRedo overload and not InUnit's own, so only base state is recorded here.
                // The recorded width is then reduced by 40, e.g. a unit 300 wide is stored as 260.
                unit.SetUndoRedo(baseUndoRedo);
                //InUnitの為の修正
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
            }
        }

        #region ラベル

        /// <summary>
        /// Passed as the second argument to CreateCustumComboBox for the matching combo; the
        /// visible labels and the combos' Name properties use Resources strings instead.
        /// </summary>
        private const string LOGIC_SELECT_LABEL = "Logic Select";
        private const string FILTER_TIME_LABEL = "Filter Time";
        private const string FILTER_TIME_PULSE_MODE_LABEL = "Filter Time Pulse Input Mode";
        private const string INITIAL_STATE_LABEL = "Initial State";

        #endregion

        #region 定数

        private const int MY_COMBOBOX_SIZE_X = 210;   //ComboBoxの横幅
        private const int COMBOBOX_POS_X = 100;  //ComboBoxの位置X
        /// <summary>
        /// The *_CREATE_DEFAULT indices are what the constructor selects when building the combos.
        /// The other defaults are what OnLoad and the property setters fall back to, so once loaded
        /// a unit shows NonInversion, General Input and the eighth filter-time entry.
        /// </summary>
        private const int LOGIC_SELECT_COMBBOX_CREATE_DEFAULT = 0;   //Inverstionを作成時に選択しておく
        private const int LOGIC_SELECT_COMBBOX_DEFAULT = 1;  //NonInversionを設定時に選択しておく
        private const int FILTER_TIME_PULSE_MODE_COMBBOX_DEFAULT = 0;  //GeneralInputFilterを設定時に選択しておく
        private const int FILTER_TIME_COMBBOX_CREATE_DEFAULT = 1;   //10usを作成時に選択しておく
        private const int FILTER_TIME_COMBBOX_DEFAULT = 7;  //1msを設定時に選択しておく
        private const int INITIAL_STATE_COMBBOX_CREATE_DEFAULT = 0;   //Lowイメージを作成時に選択しておく

        //下線の初期値（射影前）
        private const int LINES_POS_X = 10;
        /// <summary>
        /// Unscaled offsets for the bracket drawn in OnPaint: LINES_POS_X is the gap left of the
        /// combos, LINES_WIDTH the length of each horizontal stroke, and LINES_POS_Y the inset from
        /// the top of the pulse-mode combo and from the bottom of the filter-time combo.
        /// </summary>
        private const int LINES_POS_Y = 7;
        private const int LINES_WIDTH = 10;

        #endregion

        #region 列挙

        /// <summary>
        /// Indices of the pulse input mode combo. Values 0 through 5 follow the order of
        /// FilterTimePulseMode_Items, and _SSI (6) is only in the list after
        /// FilterTimePulseModeCmbBoxListAddSSI appends it.
        /// </summary>
        private enum FilterTimePulseMode
        {
            _GeneralInputFilter = 0,
            _1phaseMultipleOf1, 　//1逓倍
            _1phaseMultipleOf2,　 //2逓倍(1逓倍2逓倍)
            _2phaseMultipleOf1,　 //1逓倍
            _2phaseMultipleOf2,　 //2逓倍
            _2phaseMultipleOf4,　 //4逓倍
            _SSI,　               //SSI
        }

        /// <summary>
        /// Index into mMyAddressList. Entry n is MyFirstAddress + 2n, so with a first address of
        /// 0x0100, add10_6 is 0x0106; mBitMask uses the same indices.
        /// </summary>
        private enum MyAddressListIndex
        {
            add10_0 = 0,
            add10_2,
            add10_4,
            add10_6,
            add10_8,
            add10_A
        }
        #endregion

        /// <summary>
        /// Read only in the constructor, where a value of 1 replaces the initial value of the
        /// add10_6 word with 1.
        /// </summary>
        public int FILTER_MODE = 0;

        /// <summary>
        /// Each combo's SelectedIndexChanged handler writes its selection into one or more FPGA
        /// words, and each combo's LastVal holds the committed value that the undo snapshot copies.
        /// </summary>
        private CustumComboBox mLogicSelectCmbBox;
        private CustumComboBox mFilterTimePulseModeCmbBox;
        /// <summary>
        /// Compared with the new selection in FilterTimePulseModeCmbBox_SelectedIndexChanged.
        /// OnLoad sets it to -1, so the first selection always refills the filter-time list.
        /// </summary>
        private int mBefFilterTimePulseModeValue;  //前回のComboBoxの値
        private CustumComboBox mFilterTimeCmbBox;
        private CustumComboBox mInitialStateCmbBox;

        /// <summary>
        /// Index accessors for code outside the control. Each setter applies a value only when it
        /// is a valid index into the current items and otherwise selects a fallback index; either
        /// way, a different index runs the same SelectedIndexChanged handler as a user change.
        /// </summary>
        public int LogicSelectCmbBox
        {
            get { return mLogicSelectCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < mLogicSelectCmbBox.Items.Count)
                {
                    mLogicSelectCmbBox.SelectedIndex = value;
                }
                else
                {
                    // Out-of-range input, such as -1 or 5 for this two-item list, selects
                    // NonInversion (index 1).
                    mLogicSelectCmbBox.SelectedIndex = LOGIC_SELECT_COMBBOX_DEFAULT;
                }
            }
        }

        public int FilterTimePulseModeCmbBox
        {
            get { return mFilterTimePulseModeCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < mFilterTimePulseModeCmbBox.Items.Count)
                {
                    mFilterTimePulseModeCmbBox.SelectedIndex = value;
                }
                else
                {
                    // Falls back to General Input (index 0).
                    mFilterTimePulseModeCmbBox.SelectedIndex = FILTER_TIME_PULSE_MODE_COMBBOX_DEFAULT;
                }
            }
        }

        /// <summary>
        /// Read-only view of the pulse-mode combo's Enabled flag, which FilterTime_Enabled and
        /// GetUndoRedo set.
        /// </summary>
        public bool FilterTimePulseModeCmbBox_Enabled
        {
            get { return (mFilterTimePulseModeCmbBox.Enabled); }
        }

        public int FilterTimeCmbBox
        {
            get { return mFilterTimeCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < mFilterTimeCmbBox.Items.Count)
                {
                    mFilterTimeCmbBox.SelectedIndex = value;
                }
                else
                {
                    // Falls back to index 7 of whatever list the pulse mode currently shows; in
                    // the General Input list, index 7 is 1.0 ms.
                    mFilterTimeCmbBox.SelectedIndex = FILTER_TIME_COMBBOX_DEFAULT;
                }
            }
        }

        public int InitialStateCmbBox
        {
            get { return mInitialStateCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < mInitialStateCmbBox.Items.Count)
                {
                    mInitialStateCmbBox.SelectedIndex = value;
                }
                else
                {
                    // Falls back to 0 (Low), the same index the constructor creates the combo
                    // with.
                    mInitialStateCmbBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Write masks passed to UpdateData, indexed by MyAddressListIndex. For example,
        /// mBitMask[5] = 0x0007 masks the pulse-mode write to add10_A, and mBitMask[1] = 0x8F0F
        /// masks the first filter-time word at add10_2.
        /// </summary>
        private readonly ushort[] mBitMask = new ushort[] { 0x0001, 0x8F0F, 0xFFFF, 0xFF01, 0x0001, 0x0007 };

        /// <summary>
        /// Display lists for the filter-time combo, one per pulse-mode group. Each list has the
        /// same length as the matching table in GetFilterTimeData, so every index the user can pick
        /// has a register entry. General Input uses this nine-item list, from 0 µs to 5.0 ms.
        /// </summary>
        private readonly string[] filterTimeValue0 = new string[]
        {
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MicroSecond, 0),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MicroSecond, 10),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MicroSecond, 50),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 0.1f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 0.2f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 0.4f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 0.6f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 1.0f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MilliSecond, 5.0f)
        };

        /// <summary>
        /// Shared by 1-phase ×1 and 2-phase ×1 (indices 1 and 3); its six entries match the
        /// six-entry tables of both modes.
        /// </summary>
        private readonly string[] filterTimeValue1 = new string[] 
        {
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 10),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 100),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 200),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 500),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 1000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 2000)
        };

        /// <summary>
        /// Shared by 1-phase ×2 and 2-phase ×2 (indices 2 and 4), with seven entries.
        /// </summary>
        private readonly string[] filterTimeValue2 = new string[] 
        {
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 10),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 100),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 200),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 500),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 1000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 2000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 4000)
        };

        /// <summary>
        /// Used only for 2-phase ×4 (index 5), with eight entries.
        /// </summary>
        private readonly string[] filterTimeValue3 = new string[] 
        {
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 10),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 100),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 200),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 500),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 1000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 2000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 4000),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloPulsePerSecond, 8000)
        };

        /// <summary>
        /// Used for the SSI mode (index 6). Its eight entries line up with the eight SSI table
        /// entries, and SSIEncoderConnectedSetting picks among them using the SSI unit's
        /// TransmissionSpeedCmbBox index.
        /// </summary>
        private readonly string[] filterTimeValue4 = new string[] 
        {
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz, 100),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz, 200),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz, 300),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz, 400),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.KiloHerz, 500),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz, 1.0f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz, 1.5f),
            DisplayTextUtility.CreateDisplayText(DisplayTextUtility.Unit.MegaHerz, 2.0f)
        };

        /// <summary>
        /// The six pulse modes offered by default, matching FilterTimePulseMode indices 0 to 5;
        /// only the index 1 item uses the CW/CCW format string.
        /// FilterTimePulseModeCmbBoxListDefaultSetting resets the combo to exactly these items.
        /// </summary>
        private readonly string[] FilterTimePulseMode_Items = new string[]
        {
            Resources.GeneralInput,
            String.Format(Resources.XPhaseMultipleOfX_CWCCW_Format, 1, 1),
            String.Format(Resources.XPhaseMultipleOfX_Format, 1, 2),
            String.Format(Resources.XPhaseMultipleOfX_Format, 2, 1),
            String.Format(Resources.XPhaseMultipleOfX_Format, 2, 2),
            String.Format(Resources.XPhaseMultipleOfX_Format, 2, 4)
        };

        /// <summary>
        /// log4net logger for InUnit; it records failed UpdateData calls and address lists that are
        /// too short.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">ユニット種類</param>
        /// <param name="address">FPGAアドレス</param>
        /// <param name="ad">ユニットAD値</param>
        /// <param name="defName">ユニット種類文字列</param>
        /// <param name="title">タイトル文字列</param>
        /// <param name="p">位置</param>
        /// <param name="sz">大きさ</param>
        public InUnit(UnitsKind kind, ushort address, int ad, string defName,
                      string title, Point p, Size sz) :
               base(kind, address, ad, defName, title, p, sz)
        {
            // Layout stays suspended while the connector, labels and combos are added, and resumes
            // only after UnitData is filled.
            SuspendLayout();
            // i counts rows placed 35 apart from y = 30, so the four rows sit at 30, 65, 100 and
            // 135.
            int i = 0;

            // コネクタ追加
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT,
                         ConnectorUC.ConnectorType.Output,
                         ConnectorLabel.Output.ToString(),
                         Resources.Output,
                         new Point(Width - 20, 30),
                         new Color[] { ConnectorUC.ColorNo001,
                                       ConnectorUC.ColorNo003 });

            // コネクタのラベル表示OFF
            ConnectorUC conn = GetConnector(ConnectorUC.ConnectorType.Output,
                                            ConnectorLabel.Output.ToString());
            // The label is hidden only when the lookup finds the output connector that was just
            // added.
            if (conn != null)
            {
                conn.LabelVisible = false;
            }

            // 論理選択
            CreateLabel(Resources.LogicSelect_INOUT,
                        27, 30 + 35 * i);
            string[] LogicSelect_Items = new string[] { Resources.Inversion, Resources.NonInversion };

            // Created on Inversion (index 0); OnLoad later switches it to NonInversion, which runs
            // the handler and writes the logic bit.
            mLogicSelectCmbBox = CreateCustumComboBox(this,
                                              LOGIC_SELECT_LABEL,
                                              LogicSelect_Items,
                                              LOGIC_SELECT_COMBBOX_CREATE_DEFAULT,
                                              120, 30 + 35 * i);
            if (mLogicSelectCmbBox != null)
            {
                mLogicSelectCmbBox.Size = new Size(MY_COMBOBOX_SIZE_X, 18);
                // Subscribed only after creation, so whatever selection CreateCustumComboBox makes
                // cannot trigger a register write or undo entry.
                mLogicSelectCmbBox.SelectedIndexChanged += LogicSelectCmbBox_SelectedIndexChanged;
                mLogicSelectCmbBox.Name = Resources.LogicSelect_INOUT;
                Controls.Add(mLogicSelectCmbBox);
            }

            i++;
            // A single Filter Time label at y = 30 + 35 + 17 = 82 sits between the pulse-mode row
            // (65) and the filter-time row (100) and covers both; OnPaint draws the bracket that
            // joins them.
            CreateLabel(Resources.FilterTime,
                        27, 30 + 35 * i + 17);

            // フィルタタイムパルス入力モード
            mFilterTimePulseModeCmbBox = CreateCustumComboBox(this,
                                                      FILTER_TIME_PULSE_MODE_LABEL,
                                                      FilterTimePulseMode_Items,
                                                      1,
                                                      120, 30 + 35 * i);
            // The pulse-mode combo starts on index 1 and has no label of its own; the filter-time
            // combo it refills is created on the next row.
            if (mFilterTimePulseModeCmbBox != null)
            {
                mFilterTimePulseModeCmbBox.Size = new Size(MY_COMBOBOX_SIZE_X, 18);
                mFilterTimePulseModeCmbBox.Name = Resources.FilterTimePulseInputMode;
                mFilterTimePulseModeCmbBox.SelectedIndexChanged += FilterTimePulseModeCmbBox_SelectedIndexChanged;
                Controls.Add(mFilterTimePulseModeCmbBox);
            }

            i++;

            // フィルタタイム
            mFilterTimeCmbBox = CreateCustumComboBox(this,
                                             FILTER_TIME_LABEL,
                                             filterTimeValue0,
                                             FILTER_TIME_COMBBOX_CREATE_DEFAULT,
                                             120, 30 + 35 * i);
            // Created with the General Input list. The list is swapped only by the pulse-mode
            // handler, for example when OnLoad selects General Input.
            if (mFilterTimeCmbBox != null)
            {
                mFilterTimeCmbBox.Size = new Size(MY_COMBOBOX_SIZE_X, 18);
                mFilterTimeCmbBox.Name = Resources.FilterTime;
                mFilterTimeCmbBox.SelectedIndexChanged += FilterTimeCmbBox_SelectedIndexChanged;
                Controls.Add(mFilterTimeCmbBox);
            }

            i++;

            //イニシャルステート
            CreateLabel(Resources.InitialState,
                        27, 30 + 35 * i);
            string[] InitialState_Items = new string[] { Resources.Low, Resources.High };

            mInitialStateCmbBox = CreateCustumComboBox(this,
                                               INITIAL_STATE_LABEL,
                                               InitialState_Items,
                                               INITIAL_STATE_COMBBOX_CREATE_DEFAULT,
                                               120, 30 + 35 * i);
            if (mInitialStateCmbBox != null)
            {
                mInitialStateCmbBox.Size = new Size(MY_COMBOBOX_SIZE_X, 18);
                mInitialStateCmbBox.SelectedIndexChanged += InitialStateCmbBox_SelectedIndexChanged;
                mInitialStateCmbBox.Name = Resources.InitialState;
                Controls.Add(mInitialStateCmbBox);
            }

            // Builds the six word addresses MyFirstAddress + 0x0, 0x2, 0x4, 0x6, 0x8 and 0xA in
            // MyAddressListIndex order; the loop ends after add = 0x000A.
            for (ushort add = 0x0000; add <= 0x000A; add += 2)
            {
                mMyAddressList.Add((ushort)(MyFirstAddress + add));
            }

            // Appends one FPGA UnitsDataInfo per address, in mMyAddressList order. val stays 0
            // unless GetFPGAInitData assigns it.
            for (ushort ind = 0; ind < mMyAddressList.Count; ind++)
            {
                UnitsDataInfo units;
                ushort val = 0;

                //初期化ファイルからの初期設定値取得
                mDataMng.GetFPGAInitData(mMyAddressList[ind], ref val);

                units
                    = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[ind],
                                        val, false);

                //AD_Counter 逓倍・SSI選択の初期値
                if (ind == ((int)MyAddressListIndex.add10_6))
                {
                    // With FILTER_MODE equal to 1, the add10_6 word starts at 1 rather than the
                    // value read for it; for any other value, the value read is kept.
                    if (FILTER_MODE == 1)
                    {
                        //1逓倍に設定
                        units.value = 1;
                    }
                }
                UnitData.Add(units);
            }
            ResumeLayout();
        }

        /// <summary>
        /// Detaches each combo's handler before disposing it, so nothing that happens to a combo
        /// during disposal reaches the handlers that write registers and push undo entries. It then
        /// empties the address list and passes the event to the base class.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (mLogicSelectCmbBox != null)
            {
                mLogicSelectCmbBox.SelectedIndexChanged -= LogicSelectCmbBox_SelectedIndexChanged;
                mLogicSelectCmbBox.Dispose();
            }

            if (mFilterTimePulseModeCmbBox != null)
            {
                mFilterTimePulseModeCmbBox.SelectedIndexChanged -= FilterTimePulseModeCmbBox_SelectedIndexChanged;
                mFilterTimePulseModeCmbBox.Dispose();
            }

            if (mFilterTimeCmbBox != null)
            {
                mFilterTimeCmbBox.SelectedIndexChanged -= FilterTimeCmbBox_SelectedIndexChanged;
                mFilterTimeCmbBox.Dispose();
            }

            if (mInitialStateCmbBox != null)
            {
                mInitialStateCmbBox.SelectedIndexChanged -= InitialStateCmbBox_SelectedIndexChanged;
                mInitialStateCmbBox.Dispose();
            }

            mMyAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Applies the working defaults after construction. The logic and pulse-mode defaults
        /// differ from the indices the constructor chose, so setting them runs their handlers and
        /// writes add10_0 and add10_A.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            mLogicSelectCmbBox.SelectedIndex = LOGIC_SELECT_COMBBOX_DEFAULT;  //NonInversionを設定時に選択しておく
            // Must be reset before the pulse mode is set below: -1 never equals a valid index, so
            // the handler refills the filter-time list with the General Input items and selects
            // index 7, which writes the timing words. LastVal is reset along with it.
            mBefFilterTimePulseModeValue = -1;
            mFilterTimePulseModeCmbBox.LastVal = -1;
            mFilterTimePulseModeCmbBox.SelectedIndex = FILTER_TIME_PULSE_MODE_COMBBOX_DEFAULT;  //GeneralInputFilterを設定時に選択しておく
            // If the refill already selected index 7, setting it again is not a change and does
            // not run the filter-time handler.
            mFilterTimeCmbBox.SelectedIndex = FILTER_TIME_COMBBOX_DEFAULT;
            base.OnLoad(e);
        }

        /// <summary>
        /// 論理選択の変化の選択イベント(SelectedIndexChanged)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LogicSelectCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // recStack records whether setUndo pushed an entry; setRedo is called only in that
            // case, which keeps undo and redo paired. When IsValueChanged reports no change,
            // neither is called, but the register is still rewritten.
            bool recStack = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            //最初は値が変更されたときだけUndoを積む
            bool changed = mLogicSelectCmbBox.IsValueChanged();
            if (changed)
            {
                // With no MainFrame, recStack stays false, so both undo and redo are skipped.
                recStack = (mainFrame != null) ? mainFrame.setUndo() : false;
            }

            //INOUT原点ユニット
            ushort[] logicSelect = { 0x0000, 0x0001 };
            // Index 0 (Inversion) writes 0x0000 and index 1 (NonInversion) writes 0x0001 into bit
            // 0 of add10_0; the mask equals mBitMask[add10_0].
            ushort logicMask = 0x0001;

            // UnitsData更新(ListView)
            if (MyAddressList.Count > 0)
            {
                // A false return from UpdateData is only logged; the combo keeps its new
                // selection.
                bool retFlg = UpdateData(MyAddressList[(int)MyAddressListIndex.add10_0],
                                        logicSelect[mLogicSelectCmbBox.SelectedIndex],
                                        logicMask, true);
                if (!retFlg)
                {
                    Logger.Error(String.Format(Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name,
                        "UnitsDataInfo(MyAddressList[(int)MyAddressListIndex.add10_0])"));
                }
            }
            else
            {
                Logger.Error(String.Format(Resources.ErrMsgOutOfLength,
                    MethodBase.GetCurrentMethod().Name, "MyAddressList"));
            }


            if (changed)
            {
                // LastVal moves to the new selection only after setUndo. Anything that reads
                // LastVal during setUndo, such as SetUndoRedo, therefore sees the previous
                // selection, and during setRedo it sees the new one.
                mLogicSelectCmbBox.UpdateLastVal();
                if (recStack)
                {
                    mainFrame.setRedo();
                }
            }
        }

        /// <summary>
        /// フィルタタイムパルス入力モードの選択変更イベント(SelectedIndexChanged)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterTimePulseModeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same undo/redo bracket as the logic handler. The filter-time list is refilled only
            // when the selection differs from mBefFilterTimePulseModeValue, so selecting the same
            // mode again keeps the current filter-time choice.
            bool recStack = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            //最初は値が変更されたときだけUndoを積む
            bool changed = mFilterTimePulseModeCmbBox.IsValueChanged();
            if (changed)
            {
                recStack = (mainFrame != null) ? mainFrame.setUndo() : false;
            }

            if (mFilterTimePulseModeCmbBox.SelectedIndex != mBefFilterTimePulseModeValue)
            {
                int setFilterTimeCmbIndex = 0;
                string[] setFilterTimeData = null;

                // Example: choosing 2-phase ×4 (5) loads the eight entries of filterTimeValue3 and
                // selects index 0 (10 kpps). General Input (0), or any index outside the enum,
                // loads filterTimeValue0 and selects index 7 (1.0 ms).
                switch (mFilterTimePulseModeCmbBox.SelectedIndex)
                {
                    case ((int)FilterTimePulseMode._1phaseMultipleOf1):
                    case ((int)FilterTimePulseMode._2phaseMultipleOf1):
                        setFilterTimeData = filterTimeValue1;
                        break;
                    case ((int)FilterTimePulseMode._1phaseMultipleOf2):
                    case ((int)FilterTimePulseMode._2phaseMultipleOf2):
                        setFilterTimeData = filterTimeValue2;
                        break;
                    case ((int)FilterTimePulseMode._2phaseMultipleOf4):
                        setFilterTimeData = filterTimeValue3;
                        break;
                    case ((int)FilterTimePulseMode._SSI):
                        setFilterTimeData = filterTimeValue4;
                        break;
                    default:
                        setFilterTimeData = filterTimeValue0;
                        setFilterTimeCmbIndex = FILTER_TIME_COMBBOX_DEFAULT;
                        break;
                }

                if (setFilterTimeData != null)
                {
                    // The mode index itself goes to add10_A under mask 0x0007, so SSI (6) stores
                    // 6. If the address list is too short, this write is skipped without a log
                    // entry and the list is still refilled.
                    if (mMyAddressList.Count > ((int)MyAddressListIndex.add10_A))
                    {
                        //ININ原点ユニット
                        bool retFlg = UpdateData(mMyAddressList[(int)MyAddressListIndex.add10_A],
                                        (ushort)(mFilterTimePulseModeCmbBox.SelectedIndex),
                                        mBitMask[(int)MyAddressListIndex.add10_A], true);
                        if (!retFlg)
                        {
                            Logger.Error(String.Format(Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name,
                                "UnitsDataInfo(mMyAddressList[(int)MyAddressListIndex.add10_A])"));
                        }
                    }

                    //フィルタータイムのコンボボックス変更
                    mFilterTimeCmbBox.Items.Clear();
                    // Items are replaced one at a time. Selecting setFilterTimeCmbIndex in the
                    // refilled list then runs FilterTimeCmbBox_SelectedIndexChanged, which brings
                    // the timing words add10_2 to add10_6 in line with the new mode.
                    for (int i = 0; i < setFilterTimeData.Length; i++)
                    {
                        mFilterTimeCmbBox.Items.Add(setFilterTimeData[i]);
                    }

                    mFilterTimeCmbBox.SelectedIndex = setFilterTimeCmbIndex;
                }
                // Updated only inside the refill branch, after the list swap, so the next call
                // compares against the mode whose list is now shown.
                mBefFilterTimePulseModeValue = mFilterTimePulseModeCmbBox.SelectedIndex;
            }

            if (changed)
            {
                // Same ordering as the logic handler: LastVal advances only after setUndo, and
                // setRedo runs only if setUndo pushed an entry.
                mFilterTimePulseModeCmbBox.UpdateLastVal();
                if (recStack)
                {
                    mainFrame.setRedo();
                }
            }

        }

        /// <summary>
        /// フィルタタイムの選択変更イベント(SelectedIndexChanged)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FilterTimeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every selection change rewrites all three timing words through UpdateFilterTimeData.
            // When IsValueChanged reports no change, no undo or redo entry is recorded.
            bool recStack = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            //最初は値が変更されたときだけUndoを積む
            bool changed = mFilterTimeCmbBox.IsValueChanged();
            if (changed)
            {
                recStack = (mainFrame != null) ? mainFrame.setUndo() : false;
            }

            UpdateFilterTimeData();

            if (changed)
            {
                mFilterTimeCmbBox.UpdateLastVal();
                if (recStack)
                {
                    mainFrame.setRedo();
                }
            }
        }

        /// <summary>
        /// イニシャルステートの選択変更イベント(SelectedIndexChanged)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InitialStateCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same undo/redo bracket and LastVal ordering as the other handlers.
            bool recStack = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            //最初は値が変更されたときだけUndoを積む
            bool changed = mInitialStateCmbBox.IsValueChanged();
            if (changed)
            {
                recStack = (mainFrame != null) ? mainFrame.setUndo() : false;
            }

            //INOUT原点ユニット
            int[] initValue = { 0x0000, 0x0001 };

            // UnitsData更新(ListView)
            if (MyAddressList.Count > ((int)MyAddressListIndex.add10_8))
            {
                // Index 0 (Low) writes 0 and index 1 (High) writes 1 into add10_8 under
                // mBitMask[4] = 0x0001. The count check requires at least five addresses; a
                // shorter list only logs an error.
                bool retFlg = UpdateData(mMyAddressList[(int)MyAddressListIndex.add10_8],
                                        (ushort)initValue[mInitialStateCmbBox.SelectedIndex],
                                        mBitMask[(int)MyAddressListIndex.add10_8], true);
                if (!retFlg)
                {
                    Logger.Error(String.Format(Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name,
                        "UnitsDataInfo(MyAddressList[(int)MyAddressListIndex.add10_8])"));
                }
            }
            else
            {
                Logger.Error(String.Format(Resources.ErrMsgOutOfLength,
                    MethodBase.GetCurrentMethod().Name, "MyAddressList"));
            }

            if (changed)
            {
                mInitialStateCmbBox.UpdateLastVal();
                if (recStack)
                {
                    mainFrame.setRedo();
                }
            }
        }



        /// <summary>
        /// Draws a three-segment bracket left of the pulse-mode and filter-time combos, tying both
        /// to the shared Filter Time label. The points come from the combos' unscaled InitLocation
        /// and InitSize; for a pulse-mode combo whose InitLocation is (120, 65), the top stroke
        /// runs from (110, 72) to (100, 72) before scaling.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Point[] points = new Point[4];

            //黒
            Pen pn = new Pen(Color.Black, 1);
            Pen p = new Pen(Color.Black, 1);

            //曲線の座標を作る
            points[0] = new Point(mFilterTimePulseModeCmbBox.InitLocation.X - LINES_POS_X,
                                     mFilterTimePulseModeCmbBox.InitLocation.Y + LINES_POS_Y);
            points[1] = new Point(mFilterTimePulseModeCmbBox.InitLocation.X - LINES_POS_X - LINES_WIDTH,
                                     mFilterTimePulseModeCmbBox.InitLocation.Y + LINES_POS_Y);
            points[2] = new Point(mFilterTimeCmbBox.InitLocation.X - LINES_POS_X - LINES_WIDTH,
                                     mFilterTimeCmbBox.InitLocation.Y + mFilterTimeCmbBox.InitSize.Height - LINES_POS_Y);
            points[3] = new Point(mFilterTimeCmbBox.InitLocation.X - LINES_POS_X,
                                     mFilterTimeCmbBox.InitLocation.Y + mFilterTimeCmbBox.InitSize.Height - LINES_POS_Y);

            // The display scale for this control comes from DataManage and is applied equally to
            // both axes. ResetTransform undoes it after the lines are drawn.
            ScaleInfo scale = DataManage.GetInstance().NowDispScaleInfo(this);
            //射影
            e.Graphics.ScaleTransform(scale.nowScale, scale.nowScale);
            //曲線を描く
            e.Graphics.DrawLines(p, points);
            //射影を戻す
            e.Graphics.ResetTransform();
            p.Dispose();
            pn.Dispose();
            e.Dispose();
        }

        /// <summary>
        /// Copies LastVal rather than SelectedIndex, so the snapshot holds the values the handlers
        /// last committed. The enabled flags and mBefFilterTimePulseModeValue are copied too, so
        /// GetUndoRedo can rebuild the pulse-mode list and the refill check.
        /// </summary>
        public void SetUndoRedo(InUnit.UndoRedoInfo undoRedo)
        {
            undoRedo.mLogicSelect = mLogicSelectCmbBox.LastVal;
            undoRedo.mFilterTimePulseMode = mFilterTimePulseModeCmbBox.LastVal;
            undoRedo.mFilterTime = mFilterTimeCmbBox.LastVal;
            undoRedo.mInitialState = mInitialStateCmbBox.LastVal;
            undoRedo.mFilterTimePulseModeEnabled = mFilterTimePulseModeCmbBox.Enabled;
            undoRedo.mFilterTimeEnabled = mFilterTimeCmbBox.Enabled;
            undoRedo.mBefFilterTimePulseModeValue = mBefFilterTimePulseModeValue;
        }

        /// <summary>
        /// Restores base state first, then fixes the pulse-mode list before setting any index,
        /// because the SSI item (6) must exist before a saved SSI selection can be applied. If the
        /// snapshot's pulse combo was disabled and the current one is enabled, SSI is appended; in
        /// the reverse case, the list is reset to the six defaults.
        /// </summary>
        public void GetUndoRedo(InUnit.UndoRedoInfo undoRedo)
        {
            GetUndoRedo(undoRedo.baseUndoRedo);

            if (mFilterTimePulseModeCmbBox.Enabled != undoRedo.mFilterTimePulseModeEnabled)
            {
                if (undoRedo.mFilterTimePulseModeEnabled == false)
                {
                    //FilterTimePulseMode SSI追加
                    FilterTimePulseModeCmbBoxListAddSSI();
                }
                else
                {
                    //FilterTimePulseModeのリストを設定値に戻す
                    FilterTimePulseModeCmbBoxListDefaultSetting();
                }
            }

            // Order matters: setting the pulse mode runs its handler, which may refill the
            // filter-time list before the saved filter-time index is applied to it.
            // mBefFilterTimePulseModeValue is restored last, overwriting whatever the handler just
            // stored.
            mLogicSelectCmbBox.SelectedIndex = undoRedo.mLogicSelect;
            mFilterTimePulseModeCmbBox.SelectedIndex = undoRedo.mFilterTimePulseMode;
            mFilterTimeCmbBox.SelectedIndex = undoRedo.mFilterTime;
            mInitialStateCmbBox.SelectedIndex = undoRedo.mInitialState;
            mFilterTimePulseModeCmbBox.Enabled = undoRedo.mFilterTimePulseModeEnabled;
            mFilterTimeCmbBox.Enabled = undoRedo.mFilterTimeEnabled;
            mBefFilterTimePulseModeValue = undoRedo.mBefFilterTimePulseModeValue;
        }

        /// <summary>
        /// Replaces the pulse-mode items with the six defaults, dropping SSI if it was appended;
        /// the caller sets the selection afterwards.
        /// </summary>
        public void FilterTimePulseModeCmbBoxListDefaultSetting()
        {
            mFilterTimePulseModeCmbBox.Items.Clear();
            mFilterTimePulseModeCmbBox.Items.AddRange(FilterTimePulseMode_Items);
        }

        /// <summary>
        /// Appends SSI after the existing items; it lands at index 6 only when the list holds
        /// exactly the six defaults.
        /// </summary>
        public void FilterTimePulseModeCmbBoxListAddSSI()
        {
            mFilterTimePulseModeCmbBox.Items.Add(Resources.SSI);
        }

        /// <summary>
        /// Adjusts the pulse mode when an SSI unit is attached (removeFlg false) or removed
        /// (removeFlg true). Returns false only when the user declines the warning, in which case
        /// nothing is changed; otherwise it returns true.
        /// </summary>
        public bool SSIEncoderConnectedSetting(bool removeFlg, int ssiAD)
        {
            DialogResult result;
            bool ret = false;

            if (removeFlg)
            {
                //削除時
                FilterTimePulseModeCmbBoxListDefaultSetting();
                // Selecting General Input runs the pulse-mode handler, which swaps back to the
                // General Input filter-time list with index 7 (1.0 ms) selected.
                mFilterTimePulseModeCmbBox.SelectedIndex = 0;
                ret = true;
            }
            else
            {
                //SSI接続時
                if ((mFilterTimePulseModeCmbBox.SelectedIndex != (int)FilterTimePulseMode._GeneralInputFilter) ||
                     (mFilterTimeCmbBox.SelectedIndex != FILTER_TIME_COMBBOX_DEFAULT))
                {
                    // The warning appears only when either setting differs from the defaults
                    // (General Input and filter-time index 7), and its default button is No. The
                    // message shows this unit's AD value in uppercase hex and ssiAD − 1.
                    result = MessageBox.Show(Parent,
                        String.Format(Resources.InSSIConectingMsg, Convert.ToString(MyAD, 16).ToUpper(), (ssiAD - 1)),
                        ConstClass.APPLICATION_NAME,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Warning,
                        MessageBoxDefaultButton.Button2);

                    if (result == DialogResult.Yes)
                    {
                        FilterTimePulseModeCmbBoxListAddSSI();
                        mFilterTimePulseModeCmbBox.SelectedIndex = (int)FilterTimePulseMode._SSI;
                        // The SSI unit's name is the default SSI name followed by ssiAD − 1 in
                        // uppercase hex; for example, ssiAD 0x1B gives the suffix 1A. If no
                        // SSIUnit by that name is found, the filter time stays at index 0 of the
                        // SSI list chosen by the pulse-mode handler.
                        string fname = ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SSI]
                                     + Convert.ToString(ssiAD - 1, 16).ToUpper();
                        SSIUnit ssiUnit = mDataMng.GetUnitData(fname, false) as SSIUnit;
                        if (ssiUnit != null)
                        {
                            mFilterTimeCmbBox.SelectedIndex = ssiUnit.TransmissionSpeedCmbBox;
                        }
                        ret = true;
                    }
                }
                else
                {
                    // Same steps as the Yes branch above, taken without asking because the
                    // settings are still at their defaults.
                    FilterTimePulseModeCmbBoxListAddSSI();
                    mFilterTimePulseModeCmbBox.SelectedIndex = (int)FilterTimePulseMode._SSI;
                    string fname = ConstClass.UnitsDefaultName[(int)ConstClass.UnitsType.SSI]
                                 + Convert.ToString(ssiAD - 1, 16).ToUpper();
                    SSIUnit ssiUnit = mDataMng.GetUnitData(fname, false) as SSIUnit;
                    if (ssiUnit != null)
                    {
                        mFilterTimeCmbBox.SelectedIndex = ssiUnit.TransmissionSpeedCmbBox;
                    }
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Enables or disables both filter combos together; ChkPastePossible and the undo snapshot
        /// read these flags.
        /// </summary>
        public void FilterTime_Enabled(bool enabled)
        {
            mFilterTimePulseModeCmbBox.Enabled = enabled;
            mFilterTimeCmbBox.Enabled = enabled;
        }

        /// <summary>
        /// Returns 0 when either filter combo is enabled, and -1 only when both are disabled.
        /// </summary>
        public int ChkPastePossible()
        {
            //コネクタのみとの接続が存在したら貼り付け実施済みなので変更不可
            if (mFilterTimePulseModeCmbBox.Enabled ||
                mFilterTimeCmbBox.Enabled)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Writes the three words from GetFilterTimeData to add10_2, add10_4 and add10_6 in that
        /// order, each under its mBitMask entry. Example: 1-phase ×1 with index 2 writes 1, 0x1F01
        /// and 0x2001.
        /// </summary>
        private void UpdateFilterTimeData()
        {
            bool retFlg = false;
            int[] setFilterTimeData = GetFilterTimeData(mFilterTimePulseModeCmbBox.SelectedIndex,
                                              mFilterTimeCmbBox.SelectedIndex);

            if (setFilterTimeData.Length > 2)
            {
                // Needs at least four addresses, through add10_6; with fewer, nothing is written
                // and nothing is logged.
                if (mMyAddressList.Count > ((int)MyAddressListIndex.add10_6))
                {
                    int ind = 0;
                    // i walks address indices 1 to 3 while ind walks the returned words 0 to 2. A
                    // failed word is logged by its enum name, and the remaining words are still
                    // written.
                    for (int i = ((int)MyAddressListIndex.add10_2);
                         i <= ((int)MyAddressListIndex.add10_6); i++)
                    {
                        //INOUT原点ユニット
                        retFlg = UpdateData(mMyAddressList[i],
                                            (ushort)setFilterTimeData[ind],
                                            mBitMask[i], true);
                        if (!retFlg)
                        {
                            Logger.Error(String.Format(Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name,
                                String.Format("UnitsDataInfo(mMyAddressList[MyAddressListIndex.{0}])",
                                ((MyAddressListIndex)(i)).ToString())));
                        }
                        ind++;
                    }
                }
            }
            else
            {
                Logger.Error(String.Format(Resources.ErrMsgOutOfLength,
                    MethodBase.GetCurrentMethod().Name, "setData"));
                return;
            }
        }

        /// <summary>
        /// Maps a pulse mode and a filter-time index to three register words: [0] for add10_2, [1]
        /// for add10_4 and [2] for add10_6. Each case holds tables whose length matches that mode's
        /// display list; an index at or beyond a table's length leaves all three words at 0.
        /// </summary>
        private int[] GetFilterTimeData(int pulseMode, int time)
        {
            int[] ret = new int[3]; // return先

            // ユニットシート参照
            switch (pulseMode)
            {
                // 1相1逓倍
                case ((int)FilterTimePulseMode._1phaseMultipleOf1):
                    // For the counting modes, index 0 returns a fixed first word with zero second
                    // and third words, and any other index returns 1 followed by the table pair.
                    // Example: index 0 gives {0x8A07, 0, 0} and index 3 gives {1, 0x0D01, 0x0E01}.
                    int[] data0_1Down = new int[] { 0, 0x3D01, 0x1F01, 0x0D01, 0x0701, 0x0401 };
                    int[] data0_1Up = new int[] { 0, 0x3E01, 0x2001, 0x0E01, 0x0801, 0x0501 };
                    if (data0_1Down.Length > time && data0_1Up.Length > time)
                    {
                        if (time != 0)
                        {
                            ret[0] = 1;
                        }
                        else
                        {
                            ret[0] = 0x8A07;
                        }
                        ret[1] = data0_1Down[time];
                        ret[2] = data0_1Up[time];
                    }
                    break;

                // 1相2逓倍
                case ((int)FilterTimePulseMode._1phaseMultipleOf2):
                    // Same shape as 1-phase ×1, with seven entries and 0x8A08 for index 0; index 1
                    // gives {1, 0x7901, 0x7A01}.
                    int[] data0_2Down = new int[] { 0, 0x7901, 0x3D01, 0x1901, 0x0D01, 0x0701, 0x0401 };
                    int[] data0_2Up = new int[] { 0, 0x7A01, 0x3E01, 0x1A01, 0x0E01, 0x0801, 0x0501 };

                    if (data0_2Down.Length > time && data0_2Up.Length > time)
                    {
                        if (time != 0)
                        {
                            ret[0] = 1;
                        }
                        else
                        {
                            ret[0] = 0x8A08;
                        }
                        ret[1] = data0_2Down[time];
                        ret[2] = data0_2Up[time];
                    }
                    break;

                // 2相1逓倍
                case ((int)FilterTimePulseMode._2phaseMultipleOf1):
                    // Six entries; index 0 gives {0x8A06, 0, 0} and index 2 gives {1, 0x1001,
                    // 0x1101}.
                    int[] data0_3Down = new int[] { 0, 0x1F01, 0x1001, 0x0701, 0x0401, 0x0301 };
                    int[] data0_3Up = new int[] { 0, 0x2001, 0x1101, 0x0801, 0x0501, 0x0401 };


                    if (data0_3Down.Length > time && data0_3Up.Length > time)
                    {
                        if (time != 0)
                        {
                            ret[0] = 1;
                        }
                        else
                        {
                            ret[0] = 0x8A06;
                        }
                        ret[1] = data0_3Down[time];
                        ret[2] = data0_3Up[time];
                    }
                    break;

                // 2相2逓倍
                case ((int)FilterTimePulseMode._2phaseMultipleOf2):
                    // Seven entries; index 0 gives {0x8A07, 0, 0}, the same as 1-phase ×1.
                    int[] data0_4Down = new int[] { 0, 0x3D01, 0x1F01, 0x0D01, 0x0701, 0x0401, 0x0301 };
                    int[] data0_4Up = new int[] { 0, 0x3E01, 0x2001, 0x0E01, 0x0801, 0x0501, 0x0401 };

                    if (data0_4Down.Length > time && data0_4Up.Length > time)
                    {
                        if (time != 0)
                        {
                            ret[0] = 1;
                        }
                        else
                        {
                            ret[0] = 0x8A07;
                        }
                        ret[1] = data0_4Down[time];
                        ret[2] = data0_4Up[time];
                    }
                    break;

                // 2相4逓倍
                case ((int)FilterTimePulseMode._2phaseMultipleOf4):
                    // Eight entries; index 0 gives {0x8A08, 0, 0} and index 7 gives {1, 0x0301,
                    // 0x0401}.
                    int[] data0_5Down = new int[] { 0, 0x7901, 0x3D01, 0x1901, 0x0D01, 0x0701, 0x0401, 0x0301 };
                    int[] data0_5Up = new int[] { 0, 0x7A01, 0x3E01, 0x1A01, 0x0E01, 0x0801, 0x0501, 0x0401 };

                    if (data0_5Down.Length > time && data0_5Up.Length > time)
                    {
                        if (time != 0)
                        {
                            ret[0] = 1;
                        }
                        else
                        {
                            ret[0] = 0x8A08;
                        }
                        ret[1] = data0_5Down[time];
                        ret[2] = data0_5Up[time];
                    }
                    break;

                // SSI
                case ((int)FilterTimePulseMode._SSI):
                    // SSI has no special index 0: the first word is always 1, and every index uses
                    // the table pair, whose two values differ only in the low byte. For example,
                    // index 2 gives {1, 0x2901, 0x2900}.
                    int[] data0_6Down = new int[] { 0x7901, 0x3D01, 0x2901, 0x1F01, 0x1901, 0x0D01, 0x0901, 0x0701 };
                    int[] data0_6Up = new int[] { 0x7900, 0x3D00, 0x2900, 0x1F00, 0x1900, 0x0D00, 0x0900, 0x0700 };

                    if (data0_6Down.Length > time && data0_6Up.Length > time)
                    {
                        ret[0] = 1;
                        ret[1] = data0_6Down[time];
                        ret[2] = data0_6Up[time];
                    }
                    break;

                // ジェネラル入力
                default:
                    // General Input, plus any pulse index not matched above: only the first word
                    // varies and the other two are 0. For example, index 7 (1.0 ms) gives {0x8C0D,
                    // 0, 0} and index 0 gives {0, 0, 0}.
                    int[] data0_0 = new int[] { 0, 0x8F06, 0x8A09, 0x8A0A, 0x8A0B, 0x8A0C, 0x8F0C, 0x8C0D, 0x8F0F };

                    if (data0_0.Length > time)
                    {
                        ret[0] = data0_0[time];
                        ret[1] = 0;
                        ret[2] = 0;
                    }
                    break;
            }
            return ret;
        }
    }//public class InUnit end
}
