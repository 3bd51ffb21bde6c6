/*
 * Implements a latch-event unit on a diagram canvas. The constructor lays out input and output
 * connectors plus one or two detector select buttons, depending on the counter kind. It also seeds
 * four FPGA register words from the unit's first address. Clicking a button toggles a
 * LatchCheckBox pop-up in the parent control; its combo boxes are preloaded from bits of a
 * register word, and changes are written back as masked bit updates. At most one pop-up is open at
 * a time, tracked by mSelectBoxDispFlg, which the close paths, keyboard handling and undo/redo all
 * read and reset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace FlexUnitTool
{
    public class LatchEvent : UnitsBaseUC
    {
        #region -- enum --

        /// <summary>
        /// Positions in mMyAddressList, matching the order the constructor appends addresses: the
        /// first address, then +0x02, +0x06 and +0x08.
        /// </summary>
        private enum MyAddressListIndex
        {
            add__08 = 0,
            add__0A,
            add__0E,
            add__10
        }

        /// <summary>
        /// Numbers the two detector select buttons; GetButtonName appends the enum value to the
        /// label.
        /// </summary>
        private enum DetectorSelectBtnKind
        {
            DetectorSelectBtn0 = 0,
            DetectorSelectBtn1,
        }

        #endregion


        #region --- const ---

        private const string SELECT_BUTTON_LABEL = "Detector Select";
        private const string SELECT_BOX_NAME = "Select Box";

        /// <summary>
        /// Pixel size of the LatchCheckBox pop-up created below a button.
        /// </summary>
        private const int SELECT_BOX_SIZE_X = 200;
        private const int SELECT_BOX_SIZE_Y = 120;

        /// <summary>
        /// Horizontal position, in this control's coordinates, of every detector select button.
        /// </summary>
        private const int BUTTON_POS_X = 150;
        private const ushort DETECTOR_OTHERMODE = 1;

        #endregion --- const ---


        #region --- delegate ---

        public delegate void AllUnselectLatchRequest_EventHandler(object sender, EventArgs e);

        #endregion


        #region --- event ---

        /// <summary>
        /// Raised by CreateSelectBox just before a pop-up is shown with non-null EventArgs, so a
        /// listener can close pop-ups held elsewhere; opens made with null args, as from
        /// GetUndoRedo, do not raise it.
        /// </summary>
        public event AllUnselectLatchRequest_EventHandler AllUnselectLatchRequest;

        #endregion


        /// <summary>
        /// Button for pop-up 0, created in both connector layouts when CreateButton returns a
        /// button.
        /// </summary>
        Button mDetectorSelectBtn0;
        /// <summary>
        /// Button for pop-up 1; created only for counter kinds other than the two 32-bit timers, so
        /// it stays null for those.
        /// </summary>
        Button mDetectorSelectBtn1;
        /// <summary>
        /// The one pop-up shared by both buttons; a new instance replaces it on each open and it is
        /// disposed on close.
        /// </summary>
        LatchCheckBox mLatchSelectBox;

        /// <summary>
        /// One entry per button, true while that button's pop-up is shown; CreateSelectBox refuses
        /// to open one while the other is true.
        /// </summary>
        private bool[] mSelectBoxDispFlg;
        /// <summary>
        /// Counter kind fixed at construction; it selects both the connector layout and how combo
        /// changes are written.
        /// </summary>
        private CounterKind mMyCounterSubKind;

        /// <summary>
        /// Masks indexed by combo position: entries 0 and 1 (0x0001, 0x0002) form the low pair,
        /// entries 2 and 3 (0x0010, 0x0020) the high pair. In the 32-bit case combo 1 uses 0x0002
        /// on the first word and 0x0020 on the second.
        /// </summary>
        private readonly ushort[] setDataMaskTable = new ushort[] { 0x0001, 0x0002, 0x0010, 0x0020 };
        /// <summary>
        /// Set by Shift+Tab on combo 0; the next Leave consumes it and moves focus to combo 1
        /// instead of closing.
        /// </summary>
        private bool Riseflg = false;
        /// <summary>
        /// Set by Tab on combo 1; the next Leave consumes it and moves focus back to combo 0
        /// instead of closing.
        /// </summary>
        private bool Fallflg = false;

        /// <summary>
        /// Null until a pop-up has been opened.
        /// </summary>
        public LatchCheckBox LatchSelectBox
        {
            get { return this.mLatchSelectBox; }
        }

        public CounterKind MyCounterSubKind
        {
            get { return this.mMyCounterSubKind; }
        }

        /// <summary>
        /// Connectors sit at y = 30 + spacing * j, with j the row. The 32-bit kinds use one row;
        /// the other kinds use two connector rows 30 apart, while their buttons step by 35.
        /// </summary>
        public LatchEvent(CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            // Both pop-ups start hidden.
            mSelectBoxDispFlg = new bool[2];
            mSelectBoxDispFlg[0] = false;
            mSelectBoxDispFlg[1] = false;
            // Layout stays suspended while connectors and buttons are added and is resumed at the
            // end of the constructor.
            this.SuspendLayout();
            
            mMyCounterSubKind = counterKind;

            int j = 0;
            // The 32-bit timer kinds get a single input, a single output and one select button,
            // leaving mDetectorSelectBtn1 null.
            if ((mMyCounterSubKind == CounterKind.CounterTimer32bit_signed) ||
                (mMyCounterSubKind == CounterKind.CounterTimer32bit_unsigned))
            {
                //入力１つ出力1つ
                AddConnector(
                    ConnectorUC.ConnectorKind.INPUT,
                    ConnectorUC.ConnectorType.Input,
                    ConnectorLabel.InputA.ToString(),
                    Properties.Resources.Input_A,
                    new Point(0, 30 + 35 * j),
                    new Color[] { ConnectorUC.ColorNo002, ConnectorUC.ColorNo002 });

                AddConnector(
                    ConnectorUC.ConnectorKind.OUTPUT,
                    ConnectorUC.ConnectorType.Output,
                    ConnectorLabel.Output0.ToString(),
                    string.Format(Properties.Resources.Output_Format, 0),
                    new Point(this.Width - 20, 30 + 35 * j),
                    new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005 });

                mDetectorSelectBtn0 = CreateButton(Properties.Resources.DetectorSelect, BUTTON_POS_X, 30 + 35 * j);
                if (mDetectorSelectBtn0 != null)
                {
                    // The Name carries the button index; CreateSelectBox compares it with the
                    // index-1 form to decide which pop-up to toggle.
                    mDetectorSelectBtn0.Name = string.Format(Properties.Resources.DetectorSelect_Format, 0);
                    this.Controls.Add(mDetectorSelectBtn0);
                    mDetectorSelectBtn0.Click += new EventHandler(DetectorSelectBtn_Click);
                }
            }
            else
            {
                AddConnector(
                    ConnectorUC.ConnectorKind.INPUT,
                    ConnectorUC.ConnectorType.Input,
                    ConnectorLabel.InputA.ToString(),
                    Properties.Resources.Input_A,
                    new Point(0, 30 + 30 * j),
                    new Color[] { ConnectorUC.ColorNo002, ConnectorUC.ColorNo002 });

                j++;
                AddConnector(
                   ConnectorUC.ConnectorKind.INPUT,
                   ConnectorUC.ConnectorType.Input,
                   ConnectorLabel.InputB.ToString(),
                   Properties.Resources.Input_B,
                   new Point(0, 30 + 30 * j),
                   new Color[] { ConnectorUC.ColorNo002, ConnectorUC.ColorNo002 });

                // j is reset so the outputs start again at the top row, beside the inputs.
                j = 0;
                AddConnector(
                    ConnectorUC.ConnectorKind.OUTPUT,
                    ConnectorUC.ConnectorType.Output,
                    ConnectorLabel.Output0.ToString(),
                    string.Format(Properties.Resources.Output_Format, 0),
                    new Point(this.Width - 20, 30 + 30 * j),
                    new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005 });


                // Row 0 puts this button and Output0 both at y = 30.
                mDetectorSelectBtn0 = CreateButton(Properties.Resources.DetectorSelect, BUTTON_POS_X, 30 + 35 * j);
                if (mDetectorSelectBtn0 != null)
                {
                    mDetectorSelectBtn0.Name = string.Format(Properties.Resources.DetectorSelect_Format, 0);
                    this.Controls.Add(mDetectorSelectBtn0);
                    mDetectorSelectBtn0.Click += new EventHandler(DetectorSelectBtn_Click);
                }
                


                j++;
                AddConnector(
                    ConnectorUC.ConnectorKind.OUTPUT,
                    ConnectorUC.ConnectorType.Output,
                    ConnectorLabel.Output1.ToString(),
                    string.Format(Properties.Resources.Output_Format, 1),
                    new Point(this.Width - 20, 30 + 30 * j),
                    new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005 });

                // With j = 1 this button lands at y = 65, while Output1 sits at y = 60.
                mDetectorSelectBtn1 = CreateButton(Properties.Resources.DetectorSelect, BUTTON_POS_X, 30 + 35 * j);
                if (mDetectorSelectBtn1 != null)
                {
                    mDetectorSelectBtn1.Click += new EventHandler(DetectorSelectBtn_Click);
                    mDetectorSelectBtn1.Name = string.Format(Properties.Resources.DetectorSelect_Format, 1);
                    this.Controls.Add(mDetectorSelectBtn1);
                }

            }

            // Four register addresses relative to the first address; their order must match
            // MyAddressListIndex and the indexes used by the combo handler.
            mMyAddressList.Add(this.MyFirstAddress);
            mMyAddressList.Add((ushort)(this.MyFirstAddress + 0x02));
            mMyAddressList.Add((ushort)(this.MyFirstAddress + 0x06));
            mMyAddressList.Add((ushort)(this.MyFirstAddress + 0x08));
            for (int i = 0; i < mMyAddressList.Count; ++i)
            {
                ushort val = 0;
                // Each word starts from the FPGA initial value for its address.
                this.mDataMng.GetFPGAInitData(mMyAddressList[i], ref val);
                UnitsDataInfo data = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[i], val, false);
            
                // The words at +0x06 and +0x08 get bit 0 set and are flagged changed, so they
                // differ from the initial data from the start; the other two keep the initial
                // value unchanged.
                if ((i == (int)MyAddressListIndex.add__0E) || 
                    (i == (int)MyAddressListIndex.add__10))
                {
                    // UnitsDataInfo is a value type (it is used as UnitsDataInfo?), so this edit
                    // is made on the local copy before it is added.
                    data.value |= 1;
                    data.changed = true;
                }
                this.UnitData.Add(data);
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Detaches the click, key and leave handlers and disposes the buttons and any pop-up
        /// before the base teardown runs; both address lists are emptied as well.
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
            if (mLatchSelectBox != null)
            {
                mLatchSelectBox.KeyDown -= new KeyEventHandler(mLatchSelectBox_KeyDown);
                mLatchSelectBox.Leave -= new EventHandler(mLatchSelectBox_Leave);
                mLatchSelectBox.Dispose();
                mLatchSelectBox = null;
            }
            mMyAddressList.Clear();
            mMyConnectorAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Both buttons route here; the sender tells CreateSelectBox which pop-up to toggle.
        /// </summary>
        void DetectorSelectBtn_Click(object sender, EventArgs e)
        {
            CreateSelectBox(sender, e);
        }

        /// <summary>
        /// Toggles the pop-up for the sending button. A null e, as passed by GetUndoRedo,
        /// suppresses both the AllUnselectLatchRequest event and the focus move.
        /// </summary>
        public override void CreateSelectBox(object sender, EventArgs e =null)
        {
            Button Btn = sender as Button;
            int index = -1;

            if (Btn == null)
            {
                return;
            }

            // Any button whose name is not the index-1 form is treated as button 0.
            if (Btn.Name == string.Format(Properties.Resources.DetectorSelect_Format, 1))
            {
                index = 1;
            }
            else
            {
                index = 0;
            }

            if (index < 0 || index > 1 || index >= mSelectBoxDispFlg.Length)
            {
                return;
            }
            
            // A second click on the same button closes its pop-up; the PreviewKeyDown hooks are
            // not detached on this path.
            if (mSelectBoxDispFlg[index])
            {
                mLatchSelectBox.Leave -= new EventHandler(mLatchSelectBox_Leave);
                mLatchSelectBox.KeyDown -= new KeyEventHandler(mLatchSelectBox_KeyDown);
                mLatchSelectBox.LatchEventComboBoxChanged -= new LatchCheckBox.LatchCheckBox_ComboBox_Changed_EventHandler(LatchCheckBox_ComboBoxChanged);
                mLatchSelectBox.Dispose();
                mSelectBoxDispFlg[index] = false;
            }
            else
            {
                // Maps 0 to 1 and 1 to 0; if the other pop-up is already open, this click does
                // nothing.
                int otherIndex = Math.Abs(index - 1);
                if (mSelectBoxDispFlg[otherIndex])
                {
                    return;
                }
                // The location goes to screen and then to parent coordinates because the pop-up is
                // added to the parent, not to this control; it is placed just below the button.
                Point pt1 = this.PointToScreen(Btn.Location);
                Point pt2 = this.Parent.PointToClient(pt1);

                mLatchSelectBox = new LatchCheckBox(
                    CounterUnitsKind.Counter_LatchEvent,
                    this.MyFirstAddress,
                    this.MyAD,
                    SELECT_BOX_NAME,
                    FlexUnitTool.Properties.Resources.SelectBox,
                    new Point(pt2.X, pt2.Y + Btn.Height),
                    new Size(SELECT_BOX_SIZE_X, SELECT_BOX_SIZE_Y), index);
                mLatchSelectBox.LatchEventComboBoxChanged += new LatchCheckBox.LatchCheckBox_ComboBox_Changed_EventHandler(LatchCheckBox_ComboBoxChanged);
                // Tab wrapping is hooked on the first two combo boxes only, so ComboBox must hold
                // at least two entries.
                mLatchSelectBox.ComboBox[0].PreviewKeyDown += new PreviewKeyDownEventHandler(LatchEvent_PreviewKeyDown);
                mLatchSelectBox.ComboBox[1].PreviewKeyDown += new PreviewKeyDownEventHandler(LatchEvent_PreviewKeyDown);
                mLatchSelectBox.KeyDown += new KeyEventHandler(mLatchSelectBox_KeyDown);
                mLatchSelectBox.Leave += new EventHandler(mLatchSelectBox_Leave);

                // The box is only shown, and the flag only set, when an address exists for this
                // index; otherwise the new box is never added to the parent.
                if (mMyAddressList.Count > index)
                {
                    UnitsDataInfo? data = GetData(mMyAddressList[index]);
                    if (data != null)
                    {
                        UnitsDataInfo value = (UnitsDataInfo)data;
                        string val;
                        int j = 4;
                        // Character val.Length-1-i of the binary string is bit i of the word at
                        // mMyAddressList[index].
                        val = Convert.ToString(value.value, 2);

                        // For strings longer than four digits, bits 4 and up fill combos 0, 1 and
                        // so on. For example, 0x0031 gives "110001", so combo 0 gets bit 4 = 1 and
                        // combo 1 gets bit 5 = 1.
                        if (val.Length > j)
                        {
                            for (int i = j; i < val.Length; i++)
                            {
                                mLatchSelectBox.SetComboBoxSelectedIndex(i - j, Convert.ToInt32(val.Substring(val.Length - 1 - i, 1)));
                            }
                        }
                        else
                        {
                            // Shorter strings map bit i to combo i; for example, 0x0002 gives
                            // "10", so combo 0 = 0 and combo 1 = 1.
                            for (int i = 0; i < val.Length; i++)
                            {
                                mLatchSelectBox.SetComboBoxSelectedIndex(i, Convert.ToInt32(val.Substring(val.Length - 1 - i, 1)));
                            }
                        }
                    }
                    //他の選択状態を閉じる
                    if (e != null && AllUnselectLatchRequest != null)
                    {
                        AllUnselectLatchRequest(this, e);
                    }
                    // The box is added to the parent and raised above sibling units before the
                    // flag marks it shown.
                    this.Parent.Controls.Add(mLatchSelectBox);
                    mLatchSelectBox.BringToFront();
                    mSelectBoxDispFlg[index] = true;
                    if(e != null)
                    {
                        mLatchSelectBox.Focus();
                    }                    
                }
            }
        }


        /// <summary>
        /// A Leave is ignored when focus moved onto the open pop-up's own button, so that button's
        /// click does the toggle rather than a close followed by a reopen. Pending Tab flags
        /// redirect focus inside the box; any other Leave closes it.
        /// </summary>
        void mLatchSelectBox_Leave(object sender, EventArgs e)
        {
            if (mDetectorSelectBtn0.Focused && mSelectBoxDispFlg[0])
            {
                return;
            }
            else if (mDetectorSelectBtn1 != null && mDetectorSelectBtn1.Focused && mSelectBoxDispFlg[1])
            {
                return;
            }
            if (Riseflg)
            {
                mLatchSelectBox.ComboBox[1].Focus();
                Riseflg = false;
            }
            else if (Fallflg)
            {
                mLatchSelectBox.ComboBox[0].Focus();
                Fallflg = false;
            }
            else
            {
                DetectorSelectClose();
            }
        }

        /// <summary>
        /// Escape closes whichever pop-up is open.
        /// </summary>
        void mLatchSelectBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (Keys.Escape == e.KeyCode)
            {
                DetectorSelectClose();
            }
        }

        void LatchCheckBox_ComboBoxChanged(Object sender, EventArgs e)
        {
            int combIndex = 0;
            // Finds which combo raised the change; if the sender is not in ComboBox, combIndex
            // ends equal to ComboBox.Length.
            for (combIndex = 0; combIndex < mLatchSelectBox.ComboBox.Length; ++combIndex)
            {
                if (mLatchSelectBox.ComboBox[combIndex].Equals(sender))
                {
                    break;
                }
            }

            // For the 32-bit kinds one combo drives a bit in both the first and the +0x02 word,
            // using masks combIndex and combIndex + 2.
            if ((mMyCounterSubKind == CounterKind.CounterTimer32bit_signed) ||
                (mMyCounterSubKind == CounterKind.CounterTimer32bit_unsigned))
            {
                ushort valueLow = setDataMaskTable[combIndex];
                ushort valueHigh = setDataMaskTable[combIndex + 2];

                ushort setData = 0;
                // Selected index 1 passes the mask bit as the value; any other selection passes 0
                // with the same mask. A failure is logged and the second word is still updated.
                if (mLatchSelectBox.ComboBox[combIndex].SelectedIndex == 1)
                {
                    bool ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add__08], valueLow, valueLow, true);
                    if (ret == false)
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[MyAddressListIndex.add__08])"));
                    }
                    ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add__0A], valueHigh, valueHigh, true);
                    if (ret == false)
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[MyAddressListIndex.add__0A])"));
                    }
                }
                else
                {
                    bool ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add__08], setData, valueLow, true);
                    if (ret == false)
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[MyAddressListIndex.add__08])"));
                    }
                    ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add__0A], setData, valueHigh, true);
                    if (ret == false)
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[MyAddressListIndex.add__0A])"));
                    }
                }
            }
            else
            {
                // For other kinds the pop-up's BtnKind picks both the word,
                // MyAddressList[BtnKind], and the mask pair, with button 1 shifting to entries 2
                // and 3. For example, button 1 with combo 0 gives mask 0x0010 on the +0x02 word.
                int tableOffset = 0;
                if (this.mLatchSelectBox.BtnKind == 1)
                {
                    tableOffset = 2;
                }
                // Nothing is written when the table index would run past the four masks.
                if (setDataMaskTable.Length > tableOffset + combIndex)
                {
                    ushort valueLow = setDataMaskTable[tableOffset + combIndex];

                    ushort setData = 0;
                    // When BtnKind has no matching address, an out-of-length error is logged
                    // instead.
                    if (MyAddressList.Count > this.mLatchSelectBox.BtnKind)
                    {
                        if (mLatchSelectBox.ComboBox[combIndex].SelectedIndex == 1)
                        {
                            bool ret = UpdateData(MyAddressList[this.mLatchSelectBox.BtnKind], valueLow, valueLow, true);
                            if (ret == false)
                            {
                                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[this.mLatchSelectBox.BtnKind])"));
                                return;
                            }
                        }
                        else
                        {
                            bool ret = UpdateData(MyAddressList[this.mLatchSelectBox.BtnKind], setData, valueLow, true);
                            if (ret == false)
                            {
                                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodInfo.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[this.mLatchSelectBox.BtnKind])"));
                                return;
                            }
                        }
                    }
                    else
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgOutOfLength, MethodInfo.GetCurrentMethod().Name, "MyAddressList"));
                    }
                }
            }
        }

        /// <summary>
        /// Records Shift+Tab on the first combo and Tab on the second; the Leave that follows reads
        /// these to wrap focus inside the pop-up.
        /// </summary>
        private void LatchEvent_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            if (Keys.Tab == e.KeyCode && e.Shift == true && sender == mLatchSelectBox.ComboBox[0])
            {
                Riseflg = true;
            }
            else if (Keys.Tab == e.KeyCode && e.Shift == false && sender == mLatchSelectBox.ComboBox[1])
            {
                Fallflg = true;
            }
      }

        #region -- UndoRedo --

        #region --- [class] UndoRedoInfo ---

        /// <summary>
        /// Undo/redo snapshot of this unit: the base unit record plus which pop-up was open.
        /// </summary>
        [Serializable()]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;

            public bool[] mSelectBoxDispFlg;
            public UndoRedoInfo(LatchEvent unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                // The argument is the base record, so this binds to a SetUndoRedo overload taking
                // UnitsBaseUC.UndoRedoInfo, not the LatchEvent overload below; mSelectBoxDispFlg
                // stays null until that overload is called on this record.
                unit.SetUndoRedo(baseUndoRedo);
            }
        }

        #endregion

        /// <summary>
        /// Copies the flags into a fresh array so later changes to this unit do not alter the
        /// snapshot.
        /// </summary>
        public void SetUndoRedo(LatchEvent.UndoRedoInfo undoRedo)
        {
            undoRedo.mSelectBoxDispFlg = new bool[2];
            undoRedo.mSelectBoxDispFlg[0] = this.mSelectBoxDispFlg[0];
            undoRedo.mSelectBoxDispFlg[1] = this.mSelectBoxDispFlg[1];
        }

        /// <summary>
        /// Restores the base state, closes any open pop-up, then copies the saved flags. If a
        /// pop-up was open in the snapshot, its button comes back through DetectorSelectBtn and its
        /// flag is cleared, so CreateSelectBox on that button opens rather than closes. With none
        /// saved, DetectorSelectBtn is left as passed.
        /// </summary>
        public void GetUndoRedo(LatchEvent.UndoRedoInfo undoRedo, ref Button DetectorSelectBtn)
        {
            GetUndoRedo(undoRedo.baseUndoRedo);

            //Undo処理時に既に表示されているカウンタ設定ダイアログを削除する
            Button detectorDlg = null;
            if (this.mSelectBoxDispFlg[0])
            {
                detectorDlg = mDetectorSelectBtn0;
            }
            else if (this.mSelectBoxDispFlg[1])
            {
                detectorDlg = mDetectorSelectBtn1;
            }
            if (detectorDlg != null)
            {
                // Passing no EventArgs while this index's flag is true makes CreateSelectBox take
                // its close branch.
                CreateSelectBox(detectorDlg);
            }

            this.mSelectBoxDispFlg[0] = undoRedo.mSelectBoxDispFlg[0];
            this.mSelectBoxDispFlg[1] = undoRedo.mSelectBoxDispFlg[1];
            // Only the first true flag is honoured; button 0 wins if both were saved true.
            if (this.mSelectBoxDispFlg[0])
            {
                DetectorSelectBtn = mDetectorSelectBtn0;
                this.mSelectBoxDispFlg[0] = false;

            }
            else if (this.mSelectBoxDispFlg[1])
            {
                DetectorSelectBtn = mDetectorSelectBtn1;
                this.mSelectBoxDispFlg[1] = false;
            }
        }
        #endregion

        /// <summary>
        /// Closes every open pop-up: detaches its handlers, including the Tab hooks, disposes the
        /// shared box and clears its flag. It runs from Escape, from Leave and through the base
        /// class override.
        /// </summary>
        public override void DetectorSelectClose()
        {
            for (int i = 0; i < mSelectBoxDispFlg.Length; i++)
            {
                if (mSelectBoxDispFlg[i])
                {
                    mLatchSelectBox.Leave -= new EventHandler(mLatchSelectBox_Leave);
                    mLatchSelectBox.KeyDown -= new KeyEventHandler(mLatchSelectBox_KeyDown);
                    mLatchSelectBox.LatchEventComboBoxChanged -= new LatchCheckBox.LatchCheckBox_ComboBox_Changed_EventHandler(LatchCheckBox_ComboBoxChanged);
                    mLatchSelectBox.Dispose();
                    mSelectBoxDispFlg[i] = false;
                    mLatchSelectBox.ComboBox[0].PreviewKeyDown -= new PreviewKeyDownEventHandler(LatchEvent_PreviewKeyDown);
                    mLatchSelectBox.ComboBox[1].PreviewKeyDown -= new PreviewKeyDownEventHandler(LatchEvent_PreviewKeyDown);
                    mLatchSelectBox.Dispose();
                }
            }
        }
        /// <summary>
        /// Writes val to the word at adrs and marks it changed only when it differs from the FPGA
        /// initial value, so writing the initial value back clears the mark. Addresses with no data
        /// are ignored.
        /// </summary>
        public void SetData(ushort adrs, ushort val)
        {
            UnitsDataInfo? data = GetData(adrs);
            if (data != null)
            {
                UnitsDataInfo curData = (UnitsDataInfo)data;
                curData.value = val;
                ushort initValue = 0;
                this.mDataMng.GetFPGAInitData(curData.address, ref initValue);
                if (val == initValue)
                {
                    curData.changed = false;
                }
                else
                {
                    curData.changed = true;
                }
                // curData is a copy of the stored entry, so it must be written back for the change
                // to take effect.
                UpdateData((int)adrs, curData);
            }
        }
        /// <summary>
        /// Returns the controls of the most recently created pop-up; mLatchSelectBox must be
        /// non-null.
        /// </summary>
        public override Control.ControlCollection GetSelectBoxControls()
        {
            return mLatchSelectBox.Controls;
        }

        /// <summary>
        /// Joins SELECT_BUTTON_LABEL and the enum value; for example, DetectorSelectBtn1 gives
        /// "Detector Select1".
        /// </summary>
        private string GetButtonName(DetectorSelectBtnKind kind)
        {
            return SELECT_BUTTON_LABEL + ((int)kind).ToString();
        }

        #region --- logger ---

        /// <summary>
        /// One log4net logger for the class, named after LatchEvent; the combo handler uses it for
        /// failed data updates.
        /// </summary>
        private static readonly log4net.ILog Logger
            = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion --- logger ---
    }
}
