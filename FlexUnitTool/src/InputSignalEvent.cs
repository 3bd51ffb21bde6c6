/*
 * A designer block with two input connectors and two output connectors, where each output has its
 * own detector-select button tied to one 16-bit FPGA register (the first address for output 0, the
 * first address plus 2 for output 1). Clicking a button opens a shared Checkbox panel beside the
 * unit, loads the register into it, and writes each combo-box change back as a single bit through
 * UpdateData. mSelectBoxDispFlg records which button's panel is open, and at most one can be open
 * at a time. The panel closes when the same button is clicked again, on Escape, on losing focus,
 * or through DetectorSelectClose. Undo/redo snapshots carry the base unit state plus these two
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using log4net;
using System.Reflection;

namespace FlexUnitTool
{
    public class InputSignalEvent : UnitsBaseUC
    {
        private const string SELECT_BUTTON_LABEL = "Detector Select";

        /// <summary>
        /// Passed to the Checkbox constructor as the panel's name when CreateSelectBox builds it.
        /// </summary>
        public const string SELECT_BOX_NAME = "Select Box";
        /// <summary>
        /// Width and height of the pop-up panel, combined into its Size in CreateSelectBox.
        /// </summary>
        private const int SELECT_BOX_SIZE_X = 370;
        private const int SELECT_BOX_SIZE_Y = 650;
        /// <summary>
        /// Both detector buttons share this x offset inside the unit; only their y position
        /// differs.
        /// </summary>
        private const int BUTTON_POS_X = 150;
        /// <summary>
        /// ロガー
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        //---その他要素
        private Button mDetectorSelectBtn0 = null;
        /// <summary>
        /// The name of each button ends in its index digit, which CreateSelectBox parses to decide
        /// which register and flag to use.
        /// </summary>
        private Button mDetectorSelectBtn1 = null;
        
        /// <summary>
        /// One panel instance serves both buttons; it is replaced on each open and disposed on each
        /// close.
        /// </summary>
        private Checkbox mSelectBox = null;
        /// <summary>
        /// One flag per button, true while that button's panel is shown; index 0 and 1 match the
        /// button index and the address list index.
        /// </summary>
        private bool[] mSelectBoxDispFlg = null;
        private CounterKind mMyCounterSubKind = CounterKind.CounterKind_Count;

        // セット用データマスク(設定結果反映のために，ビット位置を取得する．)
        ushort[] setDataMaskTable = new ushort[]
        {	1,      // D0: 
                2,      // D1:
                4,      // D2:
                8,      // D3:
                16,     // D4:
                32,     // D5:
                64,     // D6:
                128,    // D7:
                256,    // D8:
                512,    // D9:
                1024,   // D10:
                2048,   // D11:
                4096,   // D12:
                8192,   // D13:
                16384,  // D14:
                32768,  // D15:
        };
        //-----IOMode, P2Mode, G2Mode, SomeMode, G3Mode, G1Mode, P3Mode, GClockMode, P3-G3Mode, P1-LtchG3, P1-Gt2										
        private List<ushort> PulseInputModeValue = new List<ushort> { 0x0100, 0x0800, 0x0500, 
																		0x0A00, 0x1000, 0x0400, 
																		0x0900, 0x0600, 0x6900, 
																		0x9600, 0x0000 };
        /// <summary>
        /// Constructor.
        /// </summary>
        public InputSignalEvent(CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Both panels start closed, so the first click on either button opens rather than
            // closes.
            mSelectBoxDispFlg = new bool[2];
            mSelectBoxDispFlg[0] = false;
            mSelectBoxDispFlg[1] = false;

            // Paired with ResumeLayout at the end so the connectors and buttons added below are
            // laid out once.
            SuspendLayout();

            mMyCounterSubKind = counterKind;
            
            // Connector y is 30 + 30 * cnt, so input A sits at y 30 and input B at y 60 on the
            // left edge.
            int cnt = 0;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.InputA.ToString(), FlexUnitTool.Properties.Resources.Input_A, new Point(0, 30 + 30 * cnt), new Color[] { ConnectorUC.ColorNo001, ConnectorUC.ColorNo001 });
            cnt++;
            base.AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.InputB.ToString(), FlexUnitTool.Properties.Resources.Input_B, new Point(0, 30 + 30 * cnt), new Color[] { ConnectorUC.ColorNo001, ConnectorUC.ColorNo001 });

            // cnt is reset so the output connectors start again at y 30, placed 20 pixels in from
            // the right edge.
            cnt = 0;
            base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString(), string.Format(FlexUnitTool.Properties.Resources.Output_Format,0), new Point(this.Width - 20, 30 + 30 * cnt), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });
            // Buttons use a 35-pixel step, so button 0 is at y 30 and button 1 at y 65, while
            // their connectors are at y 30 and y 60.
            mDetectorSelectBtn0 = base.CreateButton(FlexUnitTool.Properties.Resources.DetectorSelect, BUTTON_POS_X, 30 + 35 * cnt);
            if (mDetectorSelectBtn0 != null)
            {
                mDetectorSelectBtn0.Click += new EventHandler(DetectorSelectBtn_Click);
                // CreateSelectBox reads the last character of this name as the index, so the
                // formatted name has to end in the digit 0 or 1.
                mDetectorSelectBtn0.Name = string.Format(FlexUnitTool.Properties.Resources.DetectorSelect_Format, 0);
                this.Controls.Add(mDetectorSelectBtn0);
            }

            cnt++;
            base.AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output1.ToString(), string.Format(FlexUnitTool.Properties.Resources.Output_Format, 1), new Point(this.Width - 20, 30 + 30 * cnt), new Color[] { ConnectorUC.ColorNo004, ConnectorUC.ColorNo004 });
            mDetectorSelectBtn1 = base.CreateButton(FlexUnitTool.Properties.Resources.DetectorSelect, BUTTON_POS_X, 30 + 35 * cnt);
            if (mDetectorSelectBtn1 != null)
            {
                mDetectorSelectBtn1.Click += new EventHandler(DetectorSelectBtn_Click);
                mDetectorSelectBtn1.Name = string.Format(FlexUnitTool.Properties.Resources.DetectorSelect_Format, 1);
                this.Controls.Add(mDetectorSelectBtn1);
            }

            // Address list index 0 is output 0's register and index 1 (first address + 2) is
            // output 1's; CreateSelectBox and CheckBox_ComboBoxChanged both rely on this order.
            mMyAddressList.Add(MyFirstAddress);
            mMyAddressList.Add((ushort)(MyFirstAddress + 2));

            for (int i = 0; i < mMyAddressList.Count; i++)
            {
                // Each register gets a data entry seeded from its FPGA initial value and marked
                // unchanged.
                ushort initVal = 0;
                mDataMng.GetFPGAInitData(mMyAddressList[i], ref initVal);

                UnitsDataInfo unitsDataInfo = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[i], initVal, false);
                base.UnitData.Add(unitsDataInfo);
            }
            ResumeLayout();

        }
        /// <summary>
        /// 「O」ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetectorSelectBtn_Click(object sender, EventArgs e)
        {
            // The non-null EventArgs makes CreateSelectBox raise AllUnselectInputSignalRequest and
            // move focus into the panel, which the undo path avoids by passing null.
            CreateSelectBox(sender, e);
        }

        private void mSelectBox_Leave(object sender, EventArgs e)
        {
            // If focus left the panel for the button that owns it, the panel is kept; that
            // button's Click then runs CreateSelectBox, which sees the flag set and closes it, so
            // it is not closed twice.
            if (mDetectorSelectBtn0.Focused && mSelectBoxDispFlg[0])
            {
                return;
            }
            if (mDetectorSelectBtn1.Focused && mSelectBoxDispFlg[1])
            {
                return;
            }

            // Tab wrap-around: flags set in PreviewKeyDown just before focus leaves move focus
            // back to the other end of the panel instead of closing it. Shift+Tab from the
            // pulse-input-mode box jumps to ComboBox[15], and Tab from ComboBox[15] jumps to the
            // mode box; each flag is consumed once.
            if (pimodeflg)
            {
                mSelectBox.ComboBox[15].Focus();
                pimodeflg = false;
            }
            else if (cb15flg)
            {
                mSelectBox.PulseInputModeComboBox.Focus();
                cb15flg = false;
            }
            else
            {
                DetectorSelectClose();
            }
        }
        /// <summary>
        /// 入力信号選択画面内でキー入力押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mSelectBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes whichever panel is open; other keys are ignored.
            if (Keys.Escape == e.KeyCode)
            {
                DetectorSelectClose();
            }
        }

        private void CheckBox_ComboBoxChanged(object sender, EventArgs e)
        {
            int cbIdx = -1;

            // Finds which combo box raised the event; its position is the bit number, D0 to D15.
            for (int i =0; i < mSelectBox.ComboBox.Length; i++)
            {
                if (mSelectBox.ComboBox[i].Equals(sender))
                {
                    cbIdx = i;
                    break;
                }
            }

            // Combo box i maps to mask setDataMaskTable[i], which is 1 shifted left by i; for
            // example, combo box 3 uses mask 8.
            if (setDataMaskTable.Length > cbIdx)
            {
                ushort val = 0;

                // BtnKind picks the register: 0 writes the first address and 1 writes the first
                // address + 2.
                if (MyAddressList.Count > mSelectBox.BtnKind)
                {
                    // VLフラグだけはアドレスが分かれるので別で設定する
                    if (1 == mSelectBox.ComboBox[cbIdx].SelectedIndex)
                    {
                        // Selection 1 passes the mask as both value and mask, setting that bit;
                        // any other selection passes 0 under the mask, clearing it. For example,
                        // combo box 4 set to 1 writes 16 under mask 16.
                        if (!UpdateData(MyAddressList[mSelectBox.BtnKind], setDataMaskTable[cbIdx], setDataMaskTable[cbIdx], true))
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[this.mSelectBox.BtnKind)"));
                            return;
                        }
                    }
                    else
                    {
                        if (!UpdateData(MyAddressList[mSelectBox.BtnKind], val, setDataMaskTable[cbIdx], true))
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[this.mSelectBox.BtnKind)"));
                            return;
                        }
                    }
                }
                else
                {
                    // Logged when the panel's BtnKind has no matching register, and nothing is
                    // written.
                    Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
                }
            }
        }

        /// <summary>
        /// Set by PreviewKeyDown, which runs before focus leaves the panel, and read and cleared by
        /// mSelectBox_Leave.
        /// </summary>
        bool pimodeflg = false;
        bool cb15flg = false;
        private void InputSignalEvent_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The Shift check comes first, so only the mode box treats Shift+Tab as a backward
            // wrap; ComboBox[15] sets cb15flg on Tab with or without Shift.
            if (Keys.Tab == e.KeyCode && e.Shift && sender == mSelectBox.PulseInputModeComboBox)
            {
                pimodeflg = true;
            }
            else if (Keys.Tab == e.KeyCode)
            {
                if (sender == mSelectBox.ComboBox[15])
                {
                    cb15flg = true;
                }
            }
        }
        /// <summary>
        /// Serializable snapshot holding the base unit's undo/redo data plus a copy of the two
        /// panel flags.
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
            public bool[] mSelectBoxDispFlg;
            public UndoRedoInfo(InputSignalEvent unit) :
                base()
            {
                // Captures the base part of the unit's state at construction time.
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
        }
        public void SetUndoRedo(UndoRedoInfo undoRedo)
        {
            // A new array is used so later changes to the live flags do not alter the snapshot.
            undoRedo.mSelectBoxDispFlg = new bool[2];
            undoRedo.mSelectBoxDispFlg[0] = mSelectBoxDispFlg[0];
            undoRedo.mSelectBoxDispFlg[1] = mSelectBoxDispFlg[1];
        }

        public void GetUndoRedo(UndoRedoInfo undoRedo, ref Button DetectorSelectBtn)
        {
            // Restores the base state first, then reconciles the panels.
            GetUndoRedo(undoRedo.baseUndoRedo);
            Button btn = null;
            // If a panel is open now, CreateSelectBox is called with its button and null args;
            // because that flag is set, it takes the closing branch without raising events or
            // taking focus.
            if (mSelectBoxDispFlg[0] == true)
            {
                btn = mDetectorSelectBtn0;
            }
            else if (mSelectBoxDispFlg[1] == true)
            {
                btn = mDetectorSelectBtn1;
            }
            if (btn != null)
            {
                CreateSelectBox(btn);
            }

            // Copies the flags saved in the snapshot over the live ones.
            mSelectBoxDispFlg[0] = undoRedo.mSelectBoxDispFlg[0];
            mSelectBoxDispFlg[1] = undoRedo.mSelectBoxDispFlg[1];

            // If the snapshot had a panel open, that button is returned through the ref parameter
            // and its flag is cleared, so passing it to CreateSelectBox opens the panel rather
            // than closing it. If neither flag is set, the ref argument is left as it was.
            if (mSelectBoxDispFlg[0] == true)
            {
                DetectorSelectBtn = mDetectorSelectBtn0;
                mSelectBoxDispFlg[0] = false;
            }
            else if (mSelectBoxDispFlg[1] == true)
            {
                DetectorSelectBtn = mDetectorSelectBtn1;
                mSelectBoxDispFlg[1] = false;
            }
        }

        public override void DetectorSelectClose()
        {
            // Closes every panel whose flag is set, detaching the handlers attached in
            // CreateSelectBox, disposing the panel and clearing the flag.
            for(int i=0; i < mSelectBoxDispFlg.Length; i++)
            {

                if (mSelectBoxDispFlg[i])
                {
                    mSelectBox.Leave -= new System.EventHandler(mSelectBox_Leave);
                    mSelectBox.KeyDown -= new System.Windows.Forms.KeyEventHandler(mSelectBox_KeyDown);
                    mSelectBox.ComboBoxChanged -= new FlexUnitTool.Checkbox.Checkbox_ComboBox_Changed_EventHandler(CheckBox_ComboBoxChanged);
                    mSelectBox.Dispose();
                    mSelectBoxDispFlg[i] = false;

                    mSelectBox.PulseInputModeComboBox.PreviewKeyDown -= new PreviewKeyDownEventHandler(InputSignalEvent_PreviewKeyDown);
                    mSelectBox.ComboBox[15].PreviewKeyDown -= new PreviewKeyDownEventHandler(InputSignalEvent_PreviewKeyDown);
                    mSelectBox.Dispose();
                }
            }
        }

        public override void CreateSelectBox(object sender, EventArgs e=null)
        {
            // Senders that are not buttons are ignored.
            var button = sender as Button;
            if (button != null)
            {
                var btnLen = button.Name.Length;
                // Convert.ToInt16 throws a FormatException if the last character of the name is
                // not a digit.
                var btnIndex = Convert.ToInt16(button.Name.Substring(btnLen - 1, 1));

                // Only indexes 0 and 1 are accepted, matching the two flags and the two registers.
                if (0 <= btnIndex && 1 >= btnIndex && mSelectBoxDispFlg.Length > btnIndex)
                {
                    // Toggle behaviour: a closed flag opens the panel, and an open flag closes it
                    // through the else branch.
                    if (!mSelectBoxDispFlg[btnIndex])
                    {
                        // Math.Abs(btnIndex - 1) gives the other button (0 becomes 1, 1 becomes
                        // 0), so a panel opens only while the other one is closed.
                        var checkKind = Math.Abs(btnIndex - 1);
                        if (!mSelectBoxDispFlg[checkKind])
                        {
                            // The button's location is converted from this unit's client
                            // coordinates to the parent's, and the panel is placed just below the
                            // button on the parent so it can extend beyond this unit.
                            Point pp = this.PointToScreen(button.Location);
                            Point pp2 = this.Parent.PointToClient(pp);

                            mSelectBox = new Checkbox(CounterUnitsKind.Counter_InputSignalEvent, MyFirstAddress, MyAD,
                                                                                         SELECT_BOX_NAME, FlexUnitTool.Properties.Resources.SelectBox,
                                                                                         new Point(pp2.X, pp2.Y + button.Height), new Size(SELECT_BOX_SIZE_X, SELECT_BOX_SIZE_Y), btnIndex);

                            mSelectBox.ComboBoxChanged += new Checkbox.Checkbox_ComboBox_Changed_EventHandler(CheckBox_ComboBoxChanged);

                            mSelectBox.PulseInputModeComboBox.PreviewKeyDown += new PreviewKeyDownEventHandler(InputSignalEvent_PreviewKeyDown);
                            mSelectBox.ComboBox[15].PreviewKeyDown += new PreviewKeyDownEventHandler(InputSignalEvent_PreviewKeyDown);
                            mSelectBox.KeyDown += new KeyEventHandler(mSelectBox_KeyDown);
                            mSelectBox.Leave += new EventHandler(mSelectBox_Leave);
                            if (MyAddressList.Count > btnIndex)
                            {
                                var unitData = GetData(MyAddressList[btnIndex]);
                                if (unitData != null)
                                {
                                    UnitsDataInfo info = (UnitsDataInfo)unitData;
                                    // A register value equal to a preset pulse-input mode selects
                                    // that mode. For example, 0x0800 selects index 1, and 0x0000
                                    // selects index 10.
                                    if (PulseInputModeValue.Contains(info.value))
                                    {
                                        mSelectBox.PulseInputModeSelectedIndex = PulseInputModeValue.IndexOf(info.value);
                                    }
                                    else
                                    {
                                        // Any other value is spread over the combo boxes from the
                                        // least significant bit. For example, 5 gives "101", so
                                        // combo boxes 0 and 2 get 1 and combo box 1 gets 0; boxes
                                        // above the highest set bit keep their defaults.
                                        string sval = Convert.ToString(info.value, 2);
                                        for (int i = 0; i < sval.Length; i++)
                                        {
                                            mSelectBox.SetComboBoxSelectedIndex(i, Convert.ToInt32(sval.Substring(sval.Length - 1 - i, 1)));
                                        }
                                    }
                                }
                                // Only a user click (non-null e) asks listeners to unselect the
                                // other input-signal units and moves focus into the panel; the
                                // undo path passes null and does neither.
                                if (null != e && null != AllUnselectInputSignalRequest)
                                {
                                    AllUnselectInputSignalRequest(this, e);
                                }
                                // The panel is added to the parent's controls, brought to the
                                // front, and then marked as open.
                                this.Parent.Controls.Add(mSelectBox);
                                mSelectBox.BringToFront();
                                mSelectBoxDispFlg[btnIndex] = true;
                                if (null != e)
                                {
                                    mSelectBox.Focus();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Closing branch: detaches the handlers, disposes the panel and clears its
                        // flag.
                        mSelectBox.Leave -= new System.EventHandler(mSelectBox_Leave);
                        mSelectBox.KeyDown -= new System.Windows.Forms.KeyEventHandler(mSelectBox_KeyDown);
                        mSelectBox.ComboBoxChanged -= new FlexUnitTool.Checkbox.Checkbox_ComboBox_Changed_EventHandler(CheckBox_ComboBoxChanged);
                        mSelectBox.Dispose();
                        mSelectBoxDispFlg[btnIndex] = false;
                    }
                }
            }
        }

        public void SetData(ushort adrs, ushort val)
        {
            // Addresses with no data entry are ignored.
            var unitData = GetData(adrs);
            if (unitData != null)
            {
                var info = (UnitsDataInfo)unitData;
                info.value = val;
                // 初期値かどうか, 
                ushort initValue = 0;
                mDataMng.GetFPGAInitData(info.address, ref initValue);
                // The changed flag is true only while the value differs from the FPGA initial
                // value, so writing the initial value back marks the entry unchanged again.
                if (val == initValue)
                {
                    info.changed = false;
                }
                else
                {
                    info.changed = true;
                }
                // リストを更新する　
                UpdateData((int)adrs, info);
            }
        }

        /// <summary>
        /// Returns the most recently created panel: null before the first open, and still
        /// referenced after that panel is closed and disposed.
        /// </summary>
        public Checkbox SelectBox
        {
            get
            {
                return this.mSelectBox;
            }
        }

        public CounterKind MyCounterSubKind
        {
            get
            {
                return mMyCounterSubKind;
            }
        }

        /// <summary>
        /// mSelectBox is dereferenced directly, so a panel must have been created before this is
        /// called.
        /// </summary>
        public override Control.ControlCollection GetSelectBoxControls()
        {
            return this.mSelectBox.Controls;
        }

        /// <summary>
        /// 入力信号イベント機能を選択したことを通知するイベント
        /// </summary>
        public event AllUnselectInputSignalRequest_EventHandler AllUnselectInputSignalRequest;
        public delegate void AllUnselectInputSignalRequest_EventHandler(object sender, EventArgs e);

        /// <summary>
        /// Detaches and disposes both buttons and any panel, and empties the address list, before
        /// the base handles destruction.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (mDetectorSelectBtn0 != null)
            {
                mDetectorSelectBtn0.Click -= new EventHandler(DetectorSelectBtn_Click);
                mDetectorSelectBtn0.Dispose();
            }
            if (mDetectorSelectBtn1 != null)
            {
                mDetectorSelectBtn1.Click -= new EventHandler(DetectorSelectBtn_Click);
                mDetectorSelectBtn1.Dispose();
            }
            if (mSelectBox != null)
            {
                mSelectBox.Leave -= new System.EventHandler(mSelectBox_Leave);
                mSelectBox.KeyDown -= new System.Windows.Forms.KeyEventHandler(mSelectBox_KeyDown);
                mSelectBox.ComboBoxChanged -= new FlexUnitTool.Checkbox.Checkbox_ComboBox_Changed_EventHandler(CheckBox_ComboBoxChanged);
                mSelectBox.Dispose();
                mSelectBox = null;
            }
            mMyAddressList.Clear();
            base.OnHandleDestroyed(e);
        }
    }
}
