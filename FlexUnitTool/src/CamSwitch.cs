/*
 * Builds an editor control with a panel holding a step-count combo box, sixteen rows of step value
 * and user-address text boxes, a Low/High combo box with sixteen read-only Low/High display boxes,
 * and read-only lower and upper limits copied from the counter's timer unit. For the two 32-bit
 * counter kinds the constructor adds 34 word addresses from MyFirstAddress and one unit data entry
 * per address. UpdateSetData writes each step's 32-bit value into a pair of those addresses, and
 * SetLowHighTextValue writes the last two from a table picked by step count and Low/High choice.
 * Event handlers record undo before changing data and settle redo afterwards, with
 * mUndoRedoTextBox telling SetUndoRedo which box to snapshot by its backup value. The combo boxes
 * start unselected; OnLoad selects defaults and only then applies any snapshot that GetUndoRedo
 * deferred.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using log4net;

/// <summary>
///	(em)FlexUnitTool名前空間
/// </summary>
namespace FlexUnitTool
{
	// **************************************************
	// * CamSwitch( CS_TYPE )
	// **************************************************
	
	/// <summary>
	/// カムスイッチユニットクラス
	/// </summary>
    public class CamSwitch : UnitsBaseUC
    {
		// **********************
		// * def range
		// **********************

        private const int PANEL_SIZE_WIDTH = 100;
        private const int PANEL_SIZE_HIGT = 100;
		
		/// <summary>
		/// Horizontal offset of the panel area: the panel is placed at X 40 + 27 = 67, and
		/// UndoRedoInfo subtracts the same 40 from the width it stores.
		/// </summary>
		private const int PANEL_POSITION_X = 40;
		private const int PANEL_POSITION_Y = 120;
        
		/// <summary>
		/// Row origin for the panel layout: labels and text boxes sit at Y = 30 + 7 - 23 + 35 * row
		/// = 14 + 35 * row. So the lower limit row (row 1) is at 49, step i at 84 + 35 * i, and the
		/// upper limit row (row 18) at 644.
		/// </summary>
		private const int CAMSWITCH_ITEM_START_POS_Y = 7;
		
		// ***** Number of step
		private const int NUMBER_OF_STEP_COMBOBOX_POS_X = 110;
		
		// ***** Lower/Upper limit
		private const int LOWER_UPPER_LIMIT_POS_X = 50;
		/// <summary>
		/// Lower and upper limit boxes are placed at X 150 + 7 = 157, the same +7 offset the
		/// step-count combo box and the step boxes get.
		/// </summary>
		private const int LOWER_UPPER_LIMIT_TEXT_POS_X = 150;
		/// <summary>
		/// Step value boxes start at X 107; each user-address box is placed LINES_WIDTH (20) to the
		/// right of its step box's right edge, on the same Y.
		/// </summary>
		private const int STEPNO_TEXTBOX_POS_X = 100;
            
		// ***** Low/High
		private const int LOWHIGH_COMBOBOX_POS_X = 90;
		
		// **********************
		// * const value
		// **********************

		// ***** Number of step
		private const string NUMBER_OF_STEP_LABEL = "Number of Step";
		/// <summary>
		/// Index passed at creation so the combo box starts with no selection; GetUndoRedo treats
		/// SelectedIndex &lt; 0 as meaning OnLoad has not run yet and defers the snapshot.
		/// </summary>
		private const int NUMBER_OF_STEP_CREATE_DEFAULT = -1;
		private const int NUMBER_OF_STEP_DEFAULT = 0;

		// ***** Lower/Upper limit
		private const string LOWER_LIMIT_LABEL = "Lower Limit";
		private const string UPPER_LIMIT_LABEL = "Upper Limit";
		private const string STEP_NO_LABEL = "Step No.";
		private const int STEP_NO_DEFAULT = 0;

		// ***** Low/High
		private const string LOWER_LIMIT_OUTPUT_STATE_NAME = "Lower Limit Output State";
		private const string LOW_HIGH_NAME = "Low/High";
		/// <summary>
		/// Same role as NUMBER_OF_STEP_CREATE_DEFAULT for the Low/High combo box; while it has no
		/// selection, SetLowHighTextValue returns without writing anything.
		/// </summary>
		private const int LOW_HIGH_CREATE_DEFAULT = -1;
		private const int LOW_HIGH_DEFAULT = 0;

        /// <summary>
        /// Size shared by both combo boxes and by the sixteen read-only Low/High text boxes, so the
        /// boxes line up in one column.
        /// </summary>
        private const int COMBOBOX_WIDTH = 80;
        private const int COMBOBOX_HEIGHT = 18;

        /// <summary>
        /// Distance from the panel's initial right edge to the bracket lines drawn by
        /// Panel_OnPaint; the lines start at X = InitSize.Width - 140.
        /// </summary>
        private const int LINES_POS_X = 140;

        /// <summary>
        /// Used as the bracket width in Panel_OnPaint, as the output connector's inset from the
        /// right edge, as the gap between a step box and its user-address box, and in the panel
        /// width (Width - 20 - 120).
        /// </summary>
        private const int LINES_WIDTH = 20;

        /// <summary>
        /// Sixteen steps. This sizes every per-step array and gives the step-count combo its items
        /// '1' to '16'. It also matches the sixteen register pairs that GetSelectedStepNoRefAdr
        /// maps, the sixteen entries of mTargetUAItem and the sixteen columns of each mask table
        /// row.
        /// </summary>
        private const int NUMBEROFSTEP_MAX = 16;
		// **********************
		// * static
		// **********************

        /// <summary>
        /// UndoRedo専用クラス
        /// </summary>
        [Serializable()]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Snapshot of the state kept by UnitsBaseUC; GetUndoRedo restores it first, before the
            /// fields specific to this unit.
            /// </summary>
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
            /// <summary>
            /// Step-count combo index as recorded from LastVal, so 0 means one step and 15 means
            /// sixteen.
            /// </summary>
            public int mNumberOfStep;

            /// <summary>
            /// Limit texts; for the box named in mUndoRedoTextBox the backup value is stored
            /// instead of the current text.
            /// </summary>
            public string mLowerLimit;
            public string mUpperLimit;
            /// <summary>
            /// Per-step text box states, sixteen entries each, indexed like mStepNoTextBox,
            /// mStepNoUserAddressTextBox and mLowHighTxtBox.
            /// </summary>
            public CamSwitchTextInfo[] mStepNo;
            public CamSwitchTextInfo[] mStepNoUserAddress;

            /// <summary>
            /// Low/High combo index from LastVal: 0 for the first item (Properties.Resources.Low),
            /// 1 for High.
            /// </summary>
            public int mLowHigh;
            public CamSwitchTextInfo[] mLowHighTxt;

            /// <summary>
            /// A struct held in arrays, so assignments such as mStepNo[i].Text = ... in SetUndoRedo
            /// change the array element in place, because array elements are variables rather than
            /// returned copies.
            /// </summary>
            [Serializable()]
            public struct CamSwitchTextInfo
            {
                public string Text;
                public bool Enabled;
                public Color ForeColor;
            }

            /// <summary>
            /// Captures the base state through the SetUndoRedo overload that takes the base
            /// snapshot type. The three per-step arrays are allocated with sixteen default entries
            /// for CamSwitch.SetUndoRedo to fill.
            /// </summary>
            public UndoRedoInfo(CamSwitch unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
                // The stored width is PANEL_POSITION_X less than captured; for example, a width of
                // 500 is saved as 460.
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - PANEL_POSITION_X, baseUndoRedo.mSize.Height);

                mStepNo = new CamSwitchTextInfo[NUMBEROFSTEP_MAX];
                mStepNoUserAddress = new CamSwitchTextInfo[NUMBEROFSTEP_MAX];
                mLowHighTxt = new CamSwitchTextInfo[NUMBEROFSTEP_MAX];
            }
        }

        /// <summary>
        /// Member names are compared, through ToString, with the selected Low/High combo text and
        /// written into the Low/High display boxes.
        /// </summary>
        enum LowHigh : int
        {
            Low,
            High
        }

        /// <summary>
        /// Names each MyAddressList index after its word offset from MyFirstAddress: 34 members for
        /// offsets 0x00 to 0x42 in steps of 2, matching the 34 addresses the constructor adds for
        /// 32-bit counters. Indexes 0 to 31 are the sixteen step register pairs, and addA_40 and
        /// addA_42 are indexes 32 and 33.
        /// </summary>
        enum m32bitMyAddressListIndex
        {
            addA_00,
            addA_02,
            addA_04,
            addA_06,
            addA_08,
            addA_0A,
            addA_0C,
            addA_0E,
            addA_10,
            addA_12,
            addA_14,
            addA_16,
            addA_18,
            addA_1A,
            addA_1C,
            addA_1E,
            addA_20,
            addA_22,
            addA_24,
            addA_26,
            addA_28,
            addA_2A,
            addA_2C,
            addA_2E,
            addA_30,
            addA_32,
            addA_34,
            addA_36,
            addA_38,
            addA_3A,
            addA_3C,
            addA_3E,
            addA_40,
            addA_42,
        }

        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		// **********************
		// * member
		// **********************
		// ***** Undo Redo

		private UndoRedoInfo mInitUndoRedoInfo = null;
        /// <summary>
        /// Name of the text box whose edit is being recorded. While it is set, SetUndoRedo stores
        /// that box's BackupVal (its value before the edit) instead of its Text. The handlers set
        /// it just before setUndo and clear it right after; null is turned into an empty string on
        /// first use.
        /// </summary>
        private string mUndoRedoTextBox = null;

		// ***** Line etc.
		private CustomPanel mPanel;

		// ***** Number of step

		private CustumComboBox mNumberOfStepCmbBox;

		// ***** Lower/Upper limit

		private CustumTextBox mLowerLimitTxtBox;
		private CustumTextBox mUpperLimitTxtBox;
		/// <summary>
		/// Sixteen step value boxes; row i shares its Y with mStepNoUserAddressTextBox[i] and
		/// mLowHighTxtBox[i], and GetSelectedStepNo relies on these index pairings.
		/// </summary>
		private CustumTextBox[] mStepNoTextBox;
		// ***** User Address

		public CustumTextBox[] mStepNoUserAddressTextBox;
		// ***** Low/High

		private CustumComboBox mLowHighCmbBox;
		/// <summary>
		/// Read-only display of the Low/High level per step. A DarkGray background marks a row
		/// beyond the selected step count, and SetLowHighTxtBox uses that colour to find where to
		/// stop alternating.
		/// </summary>
		private CustumTextBox[] mLowHighTxtBox;

		// ***** Counter kind / Label

		private CounterKind mMyCounterSubKind;
		private FontConfig mLabelFontConfig;
		/// <summary>
		/// Texts and positions painted directly onto the panel by Panel_OnPaint, in unscaled
		/// coordinates that the paint handler scales.
		/// </summary>
		private List<LabelInfo> mPanelOnLabelList;

		/// <summary>
		/// Maps step index i to the user-address item for that step. The order must match the step
		/// rows, because SetUserAddressDefaultVal and StepNoUserAddress_Validating index it by row.
		/// </summary>
		private UserAddressItem[] mTargetUAItem =
        {
            UserAddressItem.CS_Step_No0,
            UserAddressItem.CS_Step_No1,
            UserAddressItem.CS_Step_No2,
            UserAddressItem.CS_Step_No3,
            UserAddressItem.CS_Step_No4,
            UserAddressItem.CS_Step_No5,
            UserAddressItem.CS_Step_No6,
            UserAddressItem.CS_Step_No7,
            UserAddressItem.CS_Step_No8,
            UserAddressItem.CS_Step_No9,
            UserAddressItem.CS_Step_No10,
            UserAddressItem.CS_Step_No11,
            UserAddressItem.CS_Step_No12,
            UserAddressItem.CS_Step_No13,
            UserAddressItem.CS_Step_No14,
            UserAddressItem.CS_Step_No15,
        };

		// **********************
		// * function
		// **********************
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="kind">ユニット種別</param>
		/// <param name="counterKind">カウンタ種別</param>
		/// <param name="address">カウンタベースアドレス</param>
		/// <param name="ad">ユニットアドレス</param>
		/// <param name="defName">活線状態定義ファイル名</param>
		/// <param name="title">タイトル文字</param>
		/// <param name="p">描画位置</param>
		/// <param name="sz">サイズ</param>
		public CamSwitch( CounterUnitsKind kind, CounterKind counterKind, ushort address, int ad, string defName, string title,  Point p, Size sz )
			:
			base( kind,  address, ad, defName, title, p, sz , false)
		{
			this.SuspendLayout();

            mMyCounterSubKind = counterKind;

            mLabelFontConfig = mDataMng.GetFontConfig(FontPointConfig.unitFont); 
            mPanelOnLabelList = new List<LabelInfo>();

			// ***** Create label of input/output state
			int cnt = 0;
			string[] NumberOfStepString = new string[NUMBEROFSTEP_MAX];
			// Combo items for the Low/High choice: index 0 is Low and index 1 is High, the row
			// order the mask tables in SetLowHighTextValue use.
			string[] LowHight = { Properties.Resources.Low, Properties.Resources.High };

			// Create And Set Connector
			AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
					Properties.Resources.Input, new Point(0, 30 + 35 * cnt),
					 new Color[] { ConnectorUC.ColorNo006, ConnectorUC.ColorNo006 });

			// With cnt still 0, both connectors sit at Y 30; the output connector is inset
			// LINES_WIDTH from the control's right edge.
			AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(),
					Properties.Resources.Output, new Point(this.Width - LINES_WIDTH, 30),
					 new Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });

			// Create Panel
			mPanel = new CustomPanel();
			mPanel.Location = new Point(PANEL_POSITION_X + 27, 30);
			// Width is Width - 140 and height is Height - 40; for a 400 x 700 control the panel is
			// 260 x 660 at (67, 30).
			mPanel.Size = new Size(this.Width - LINES_WIDTH - 120, this.Height - 30 - 10);
			mPanel.BackColor = Color.SkyBlue;
			// Panel layout stays suspended until every child is added; ResumeLayout near the end
			// of the constructor releases it.
			mPanel.SuspendLayout();

			mPanelOnLabelList.Add(
					new LabelInfo(Properties.Resources.NumberOfStep, 7, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt));

			// Fills items '1' through '16', so SelectedIndex + 1 is the step count used by
			// SetReadOnlyOfStepNo.
			for (int i = 0; i < NumberOfStepString.Length; i++)
			{
				NumberOfStepString[i] = (i + 1).ToString();
			}
			// The step-row loop below runs once per combo item, so creating sixteen items here is
			// what creates sixteen step rows.
			mNumberOfStepCmbBox = CreateCustumComboBox(this, NUMBER_OF_STEP_LABEL, NumberOfStepString, NUMBER_OF_STEP_CREATE_DEFAULT, NUMBER_OF_STEP_COMBOBOX_POS_X + 7, 9 + 35 * cnt);
			if (mNumberOfStepCmbBox != null)
			{
				mNumberOfStepCmbBox.Size = new Size(COMBOBOX_WIDTH, COMBOBOX_HEIGHT);
				mNumberOfStepCmbBox.SelectedIndexChanged += new EventHandler(NumberOfStepCmbBox_SelectedIndexChanged);
        mNumberOfStepCmbBox.Name = Properties.Resources.NumberOfStep;
				mPanel.Controls.Add(mNumberOfStepCmbBox);
			}

			// Create AddressLabel
			cnt++;

			mPanelOnLabelList.Add(
				new LabelInfo(Properties.Resources.LowerLimit, PANEL_POSITION_X + 10, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt));

			// Create LowerLimit
			mLowerLimitTxtBox = CreateCustumTextBox(this, LOWER_LIMIT_LABEL, TextBoxType.ReadOnly, new Point(LOWER_UPPER_LIMIT_TEXT_POS_X + 7, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt), 0, 0, 0);
			if (mLowerLimitTxtBox != null)
			{
        mLowerLimitTxtBox.Name = Properties.Resources.LowerLimit;
				mPanel.Controls.Add(mLowerLimitTxtBox);
			}

			// Both arrays are sized by NUMBEROFSTEP_MAX while the loop below runs over the combo
			// items; both counts are 16, so every element is filled.
			mStepNoTextBox = new CustumTextBox[NUMBEROFSTEP_MAX];
            mStepNoUserAddressTextBox = new CustumTextBox[NUMBEROFSTEP_MAX];
			// Create StepNo x NumberOfStep
			for (int i = 0; i < mNumberOfStepCmbBox.Items.Count; i++)
			{
				cnt++;
				// Step labels are numbered from 0 through StepNo_Format while the combo items
				// count from 1; step label 0 sits at Y 84 and step 15 at Y 609.
				mPanelOnLabelList.Add(new LabelInfo((string.Format(Properties.Resources.StepNo_Format, i)), LOWER_UPPER_LIMIT_POS_X - 43, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt));

				// Input is bounded by the minimum and maximum that GetMinimumVal and GetMaxVal
				// give for this counter kind. Each box gets a per-row Name so SetUndoRedo and
				// SetFocus can match boxes by name.
				mStepNoTextBox[i] = CreateCustumTextBox(this, STEP_NO_LABEL + i.ToString(), TextBoxType.Normal, new Point(STEPNO_TEXTBOX_POS_X + 7, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt), GetMinimumVal(mMyCounterSubKind), GetMaxVal(mMyCounterSubKind), 0);
				if (mStepNoTextBox[i] != null)
				{
					mStepNoTextBox[i].Validated += new EventHandler(StepNoTextBox_Validated);
          mStepNoTextBox[i].Name = (string.Format(Properties.Resources.StepNo_Format, i));
					mPanel.Controls.Add(mStepNoTextBox[i]);
				}

				// The user-address box is positioned from its step box, so it must be created
				// after it; both share the row's Y.
				mStepNoUserAddressTextBox[i] = CreateCustumTextBox(this, STEP_NO_LABEL + i.ToString(), TextBoxType.UserAddress,
						new Point(mStepNoTextBox[i].Location.X + mStepNoTextBox[i].Width + LINES_WIDTH, mStepNoTextBox[i].Location.Y));
				if (mStepNoUserAddressTextBox[i] != null)
				{
					mStepNoUserAddressTextBox[i].Enter += new EventHandler(StepNoUserAddress_Enter);
					mStepNoUserAddressTextBox[i].Validating += new CancelEventHandler(StepNoUserAddress_Validating);
					mStepNoUserAddressTextBox[i].Validated += new EventHandler(StepNoUserAddress_Validated);
          mStepNoUserAddressTextBox[i].Name = (string.Format(Properties.Resources.StepNo_Format, i) + "(" + Properties.Resources.UserAddressDefaultText + ")");

					mPanel.Controls.Add(mStepNoUserAddressTextBox[i]);
				}
			}

			cnt++;

			mPanelOnLabelList.Add(
				new LabelInfo(Properties.Resources.UpperLimit, LOWER_UPPER_LIMIT_POS_X, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt));

			// Create UpperLimit
			mUpperLimitTxtBox = CreateCustumTextBox(this, UPPER_LIMIT_LABEL, TextBoxType.ReadOnly, new Point(LOWER_UPPER_LIMIT_TEXT_POS_X + 7, 30 + CAMSWITCH_ITEM_START_POS_Y - 23 + 35 * cnt), 0, 0, 0);
			if (mUpperLimitTxtBox != null)
			{
        mUpperLimitTxtBox.Name = Properties.Resources.UpperLimit;
				mPanel.Controls.Add(mUpperLimitTxtBox);
			}

			// The Low/High combo box shares the lower-limit row (the Y of mLowerLimitTxtBox) and
			// sits in the right-hand column at panel width - 90.
			mLowHighCmbBox = CreateCustumComboBox(this, LOW_HIGH_NAME, LowHight, LOW_HIGH_CREATE_DEFAULT, mPanel.Width - LOWHIGH_COMBOBOX_POS_X, mLowerLimitTxtBox.Location.Y);
			if (mLowHighCmbBox != null)
			{
        mLowHighCmbBox.Size = new Size(COMBOBOX_WIDTH, COMBOBOX_HEIGHT);
				mLowHighCmbBox.SelectedIndexChanged += new EventHandler(LowHighCmbBox_SelectedIndexChanged);
        mLowHighCmbBox.Name = Properties.Resources.LowerLimitOutputState + " " + Properties.Resources.LowHigh;
				mPanel.Controls.Add(mLowHighCmbBox);
			}

			mLowHighTxtBox = new CustumTextBox[NUMBEROFSTEP_MAX];
			for (int i = 0; i < mLowHighTxtBox.Length; i++)
			{
				// Each Low/High display box takes the Y of step box i, so this loop must run after
				// the step rows exist.
				mLowHighTxtBox[i] = CreateCustumTextBox(this, LOW_HIGH_NAME, TextBoxType.ReadOnly, new Point(mPanel.Width - LOWHIGH_COMBOBOX_POS_X, mStepNoTextBox[i].Location.Y), 0, 0, 0);
				if (mLowHighTxtBox[i] != null)
				{
          mLowHighTxtBox[i].Size = new Size(COMBOBOX_WIDTH, COMBOBOX_HEIGHT);
          mLowHighTxtBox[i].Name = (string.Format(Properties.Resources.StepNo_Format, i)) + " " + Properties.Resources.LowHigh;
					mPanel.Controls.Add(mLowHighTxtBox[i]);
				}
			}

			this.Controls.Add(mPanel);

			// Painting and clicks on empty panel space are handled here; the same click handler is
			// also attached to the unit itself further down.
			mPanel.Paint += new PaintEventHandler(Panel_OnPaint);
			mPanel.MouseClick += new MouseEventHandler(Panel_MouseClick);
			mPanel.TabStop = true;
			mPanel.TabIndex = 1;

			// Set Address to MyAddressList
			switch (mMyCounterSubKind)
			{
				// Only the two 32-bit counter kinds get addresses here. UpdateSetData and both
				// user-address validation handlers also act only for these two kinds.
				case CounterKind.CounterTimer32bit_signed:		// ***** 32bit signed counter
				case CounterKind.CounterTimer32bit_unsigned:	// ***** 32bit unsigned counter
					// i runs 0, 2, ..., 66, adding 34 word addresses, MyFirstAddress + 0x00
					// through + 0x42; for a first address of 0x1000 that is 0x1000 through 0x1042.
					// Index k holds MyFirstAddress + 2k, which is what m32bitMyAddressListIndex
					// names.
					for (int i = 0; i <= 66; i += 2)
					{
						MyAddressList.Add((ushort)(MyFirstAddress + i));
					}
					break;
				default:
					break;
			}

            this.MouseClick += new MouseEventHandler(Panel_MouseClick);

			// Set UnitsDataInfo on MyAddressList
            ushort init_data = 0;
            for (ushort index = 0; index < MyAddressList.Count; index++)
            {
                // Reset before each lookup, so every address starts from 0 rather than from the
                // previous address's value.
                init_data = 0;
                mDataMng.GetFPGAInitData(MyAddressList[index], ref init_data);

                // One data entry per address, seeded with that address's FPGA initial value;
                // UpdateSetData and SetLowHighTextValue later update these entries by address.
                UnitsDataInfo info = new UnitsDataInfo(UnitsDataKind.FPGA, MyAddressList[index], init_data, false);

                UnitData.Add(info);
            }

            mPanel.ResumeLayout();
			this.ResumeLayout();
			
			SetInitLocation();
        }

		/// <summary>
		/// Loads the limits from the counter's timer unit, selects defaults and then applies any
		/// snapshot that GetUndoRedo deferred, all before base.OnLoad runs.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
            // ***** Lower/Upper limit
            CounterDetailUC parent = ParentUC as CounterDetailUC;
            if (parent != null)
            {
                // Looks up this counter's timer unit by the name formatted from
                // CounterTimerKindName for this counter kind with index 0. If the parent is not a
                // CounterDetailUC or the unit is not a CounterTimer, the limit boxes keep their
                // text.
                UnitsBaseUC ubUnit = parent.CounterDataMng.GetUnitData(parent.CounterName,
                    string.Format(ConstClass.CounterTimerKindName[(int)mMyCounterSubKind], 0.ToString()), false);
                CounterTimer ctm = ubUnit as CounterTimer;
                if (ctm != null)
                {
                    mLowerLimitTxtBox.Text = ctm.LowerLimitTxtBox;
                    mUpperLimitTxtBox.Text = ctm.UpperLimitTxtBox;
                }
            }

			// Set Init value
			mNumberOfStepCmbBox.SelectedIndex = 0;
            // If both boxes start with no selection, selecting step index 0 raises the step
            // handler while Low/High still has no selection, so SetLowHighTextValue returns early
            // there. Selecting Low/High index 0 here then writes the pattern words for one step
            // with Low.
            mLowHighCmbBox.SelectedIndex = 0;
            // These two calls set the display directly, so the defaults take effect whether or not
            // the selection events above fired.
            SetLowHighTxtBox(mLowHighCmbBox.SelectedItem.ToString());
            SetReadOnlyOfStepNo(mNumberOfStepCmbBox.SelectedIndex + 1);

            // A deferred snapshot is applied only now, after the defaults, so its values override
            // them; it is then cleared so it is not applied twice.
            if (mInitUndoRedoInfo != null)
            {
                GetUndoRedo(mInitUndoRedoInfo);
                mInitUndoRedoInfo = null;
            }
			base.OnLoad(e);
		}
		/// <summary>
		/// Detaches handlers and disposes the child controls when the handle goes away, then clears
		/// MyAddressList. Removing a newly created delegate works because delegates to the same
		/// method on the same instance compare equal.
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
            // 登録解除
            if (mPanel != null)
            {

                mPanel.MouseClick -= new MouseEventHandler(Panel_MouseClick);
            }
            this.MouseClick -= new MouseEventHandler(Panel_MouseClick);

			// ***** Number of Step

			if (mNumberOfStepCmbBox != null)
			{
				mNumberOfStepCmbBox.SelectedIndexChanged -= new EventHandler(NumberOfStepCmbBox_SelectedIndexChanged);
				mNumberOfStepCmbBox.Dispose();
			}

			// ***** Lower/Upper limit

			if (mStepNoTextBox != null)
			{
				for (int i = 0; i < mStepNoTextBox.Length; i++)
				{
					mStepNoTextBox[i].Validated -= new EventHandler(StepNoTextBox_Validated);
					mStepNoTextBox[i].Dispose();
				}
			}

            if (mStepNoUserAddressTextBox != null)
            {
                for (int i = 0; i < mStepNoUserAddressTextBox.Length; i++)
                {
                    mStepNoUserAddressTextBox[i].Enter -= new EventHandler(StepNoUserAddress_Enter);
                    mStepNoUserAddressTextBox[i].Validating -= new CancelEventHandler(StepNoUserAddress_Validating);
                    mStepNoUserAddressTextBox[i].Validated -= new EventHandler(StepNoUserAddress_Validated);
                    mStepNoUserAddressTextBox[i].Dispose();
                }
            }

			// ***** Low/High

			if (mLowHighCmbBox != null)
			{
				for (int i = 0; i < mLowHighCmbBox.Items.Count; i++)
				{
					mLowHighCmbBox.SelectedIndexChanged -= new EventHandler(LowHighCmbBox_SelectedIndexChanged);
					mLowHighCmbBox.Dispose();
				}
			}

			if (mPanelOnLabelList != null)
			{
				mPanelOnLabelList.Clear();
				mPanelOnLabelList = null;
			}

			// ***** Panel

			if (mPanel != null)
			{
				// The panel is removed from Controls before it is disposed, and mPanel is set to
				// null, so Panel_OnPaint, which tests mPanel, draws nothing afterwards.
				this.Controls.Remove(mPanel);
				mPanel.Paint -= new PaintEventHandler(Panel_OnPaint);
                mPanel.Dispose();
                mPanel = null;
			}

			// Clear MyAddressList
			MyAddressList.Clear();

			base.OnHandleDestroyed(e);
		}

        /// <summary>
        /// Copies the editor state into a snapshot. The combo boxes contribute LastVal, which the
        /// change handlers update only after calling setUndo, so a snapshot taken before that holds
        /// the previous selection. Text boxes contribute Text, or BackupVal for the box named in
        /// mUndoRedoTextBox.
        /// </summary>
        public void SetUndoRedo(UndoRedoInfo undoRedo)
        {
            if (mUndoRedoTextBox == null)
            {
                mUndoRedoTextBox = "";
            }
            undoRedo.mNumberOfStep = mNumberOfStepCmbBox.LastVal;
            undoRedo.mLowerLimit = mUndoRedoTextBox.Equals(mLowerLimitTxtBox.Name) ? mLowerLimitTxtBox.BackupVal : mLowerLimitTxtBox.Text;
            undoRedo.mUpperLimit = mUndoRedoTextBox.Equals(mUpperLimitTxtBox.Name) ? mUpperLimitTxtBox.BackupVal : mUpperLimitTxtBox.Text;

            undoRedo.mLowHigh = mLowHighCmbBox.LastVal;
            // All sixteen rows are stored, disabled ones included, with their Enabled flag and
            // ForeColor, so GetUndoRedo can restore them as they were.
            for( int i = 0 ; i < NUMBEROFSTEP_MAX; i++ )
            {
                // Example: while StepNoTextBox_Validated records step 2, mUndoRedoTextBox equals
                // that box's Name. Step 2's entry therefore gets BackupVal, say '100', even though
                // the box already shows the new '250'; every other box contributes its Text.
                undoRedo.mStepNo[i].Text = mUndoRedoTextBox.Equals(mStepNoTextBox[i].Name) ? mStepNoTextBox[i].BackupVal : mStepNoTextBox[i].Text;
                undoRedo.mStepNo[i].Enabled = mStepNoTextBox[i].Enabled;
                undoRedo.mStepNo[i].ForeColor = mStepNoTextBox[i].ForeColor;

                undoRedo.mStepNoUserAddress[i].Text = mUndoRedoTextBox.Equals(mStepNoUserAddressTextBox[i].Name) ? mStepNoUserAddressTextBox[i].BackupVal : mStepNoUserAddressTextBox[i].Text;
                undoRedo.mStepNoUserAddress[i].Enabled = mStepNoUserAddressTextBox[i].Enabled;
                undoRedo.mStepNoUserAddress[i].ForeColor = mStepNoUserAddressTextBox[i].ForeColor;

                undoRedo.mLowHighTxt[i].Text = mUndoRedoTextBox.Equals(mLowHighTxtBox[i].Name) ? mLowHighTxtBox[i].BackupVal : mLowHighTxtBox[i].Text;
                undoRedo.mLowHighTxt[i].Enabled = mLowHighTxtBox[i].Enabled;
                undoRedo.mLowHighTxt[i].ForeColor = mLowHighTxtBox[i].ForeColor;
            }
        }

        /// <summary>
        /// Restores a snapshot. Before OnLoad has selected a step count, the snapshot is only
        /// stored in mInitUndoRedoInfo, a later call made before load replaces it, and OnLoad
        /// applies it afterwards.
        /// </summary>
        public void GetUndoRedo(UndoRedoInfo undoRedo)
        {
            if (0 > mNumberOfStepCmbBox.SelectedIndex)      /* ***** 初期化中に呼ばれた場合、初期値を設定する。 */
            {
                mInitUndoRedoInfo = undoRedo;
                return;
            }

            // Base state goes first, then the combo boxes. Setting SelectedIndex can raise the
            // change handlers, which rewrite rows, so the loop that follows restores every row's
            // text, Enabled and ForeColor from the snapshot after them.
            GetUndoRedo(undoRedo.baseUndoRedo);

            mNumberOfStepCmbBox.SelectedIndex = undoRedo.mNumberOfStep;
            mLowerLimitTxtBox.Text = undoRedo.mLowerLimit;
            mUpperLimitTxtBox.Text = undoRedo.mUpperLimit;

            mLowHighCmbBox.SelectedIndex = undoRedo.mLowHigh;
            for (int i = 0; i < NUMBEROFSTEP_MAX; i++)
            {
                mStepNoTextBox[i].Text = undoRedo.mStepNo[i].Text;
                mStepNoTextBox[i].Enabled = undoRedo.mStepNo[i].Enabled;
                mStepNoTextBox[i].ForeColor = undoRedo.mStepNo[i].ForeColor;

                mStepNoUserAddressTextBox[i].Text = undoRedo.mStepNoUserAddress[i].Text;
                mStepNoUserAddressTextBox[i].Enabled = undoRedo.mStepNoUserAddress[i].Enabled;
                mStepNoUserAddressTextBox[i].ForeColor = undoRedo.mStepNoUserAddress[i].ForeColor;

                mLowHighTxtBox[i].Text = undoRedo.mLowHighTxt[i].Text;
                mLowHighTxtBox[i].Enabled = undoRedo.mLowHighTxt[i].Enabled;
                mLowHighTxtBox[i].ForeColor = undoRedo.mLowHighTxt[i].ForeColor;
            }
        }
        /// <summary>
        /// Exposes the combo index, which is the step count minus one. The setter maps any index
        /// outside 0..Items.Count-1 to 0: setting 16 or -1 selects one step, and setting 3 selects
        /// four.
        /// </summary>
        public int NumberOfStepCmbBoxIndex
        {
            get
            {
                return mNumberOfStepCmbBox.SelectedIndex;
            }
            set
            {
                if (0 <= value && value < mNumberOfStepCmbBox.Items.Count)
                {
                    mNumberOfStepCmbBox.SelectedIndex = value;
                }
                else
                {
                    mNumberOfStepCmbBox.SelectedIndex = 0;
                }
            }

        }

        /// <summary>
        /// Returns the text of step idx, or an empty string when idx is outside 0..15 or the boxes
        /// were never created.
        /// </summary>
        public string GetStepNoText(int idx)
        {
            string text = "";
            if (mStepNoTextBox != null && 0 <= idx && idx < mStepNoTextBox.Length)
            {
                text = mStepNoTextBox[idx].Text;
            }
            return text;
        }

        /// <summary>
        /// Sets step idx's value from code. The box is selected first, the text is written and the
        /// register pair is updated at once through UpdateSetData, then focus leaves the box. An
        /// out-of-range idx does nothing.
        /// </summary>
        public void SetStepNoText(int idx, string txt)
        {
            if (mStepNoTextBox != null && 0 <= idx && idx < mStepNoTextBox.Length)
            {
                mStepNoTextBox[idx].Select();
                mStepNoTextBox[idx].Text = txt;
                UpdateSetData(idx);

                // Focus移動
                // Controlのフォーカス移動
                Control next = this.GetNextControl(this.ActiveControl, true);
                // Moving focus off the box lets WinForms validate it, which runs
                // StepNoTextBox_Validated. When no next control exists in tab order the previous
                // one is used, and if neither exists focus stays.
                if (next != null)
                {
                    next.Select();
                }
                else
                {
                    Control prev = this.GetNextControl(this.ActiveControl, false);
                    if (prev != null)
                    {
                        prev.Select();
                    }
                }

            }
        }

        public string LowerLimitText
        {
            get { return mLowerLimitTxtBox.Text; }
            set { mLowerLimitTxtBox.Text = value; }
        }

        public string UpperLimitText
        {
            get { return mUpperLimitTxtBox.Text; }
            set { mUpperLimitTxtBox.Text = value; }
        }

        /// <summary>
        /// Low/High index: 0 selects Low and 1 selects High; out-of-range values fall back to 0.
        /// </summary>
        public int LowHighCmbBoxSelIdx
        {
            get { return mLowHighCmbBox.SelectedIndex; }
            set
            {
                if (0 <= value && value < mLowHighCmbBox.Items.Count)
                {
                    mLowHighCmbBox.SelectedIndex = value;
                }
                else
                {
                    mLowHighCmbBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Sets user-address box idx and then moves focus away, so its Validating and Validated
        /// handlers apply or clear the address. idx is not range checked, so it must be 0..15.
        /// </summary>
        public void SetStepNoUserAddressTextBox(int idx, string value)
        {
            this.mStepNoUserAddressTextBox[idx].Focus();
            this.mStepNoUserAddressTextBox[idx].Text = value;

            // Controlのフォーカス移動
            Control next = this.GetNextControl(this.ActiveControl, true);
            if (next != null)
            {
                next.Select();
            }
            else
            {
                Control prev = this.GetNextControl(this.ActiveControl, false);
                if (prev != null)
                {
                    prev.Select();
                }
            }
        }

        /// <summary>
        /// Focuses the step box or user-address box whose Name equals name. Rows are checked in
        /// order and the first match wins; an unknown name does nothing.
        /// </summary>
        public void SetFocus(string name)
        {
            for (int i = 0; i < NUMBEROFSTEP_MAX; i++)
            {
                if (this.mStepNoTextBox[i].Name.Equals(name))
                {
                    this.mStepNoTextBox[i].Select();
                    return;
                }
                else if (this.mStepNoUserAddressTextBox[i].Name.Equals(name))
                {
                    // A user-address box showing the default text is emptied before it gets focus,
                    // so typing starts from blank.
                    if (this.mStepNoUserAddressTextBox[i].Text.Equals(Properties.Resources.UserAddressDefaultText))
                    {
                        this.mStepNoUserAddressTextBox[i].Text = "";
                    }
                    this.mStepNoUserAddressTextBox[i].Select();
                    return;
                }
            }
        }

        public CounterKind MyCounterSubKind
        {
            get { return mMyCounterSubKind; }
        }


        /// <summary>
        /// Stepの値可変　Step No
        /// </summary>
        /// <param name="stepNum">
        /// stepNumber+1( zero index -> one index) </param>
        private void SetReadOnlyOfStepNo(int stepNum)
        {
            // Enables rows 0..stepNum-1 and disables the rest. Only visual and input state
            // changes; texts are left to callers. Example: stepNum 4 enables rows 0-3 and greys
            // rows 4-15.
            this.SuspendLayout();

            for (int i = 0; i < mStepNoTextBox.Length; i++)
            {
                if (i < stepNum)
                {
                    // The active control is saved here so focus returns to it after the
                    // ActiveControl toggling below.
                    Control ctrlBk = this.ActiveControl;

                    mStepNoTextBox[i].ReadOnly = false;
                    mStepNoTextBox[i].TabStop = true;
                    mStepNoTextBox[i].Enabled = true;
                    mStepNoTextBox[i].BackColor = Color.White;
                    mStepNoTextBox[i].BorderStyle = BorderStyle.Fixed3D;

                    mStepNoUserAddressTextBox[i].ReadOnly = false;
                    mStepNoUserAddressTextBox[i].TabStop = true;
                    mStepNoUserAddressTextBox[i].Enabled = true;
                    mStepNoUserAddressTextBox[i].BackColor = Color.White;
                    mStepNoUserAddressTextBox[i].BorderStyle = BorderStyle.Fixed3D;

                    // Low/High display boxes are never made editable; only their background
                    // changes, and WhiteSmoke versus DarkGray is the marker SetLowHighTxtBox
                    // tests.
                    mLowHighTxtBox[i].BackColor = Color.WhiteSmoke;
                    mLowHighTxtBox[i].BorderStyle = BorderStyle.Fixed3D;


                    // ([em) Tab が無効にならないための対応
                    this.ActiveControl = null;
                    this.ActiveControl = mStepNoUserAddressTextBox[i];
                    this.ActiveControl = ctrlBk;
                    // ([em)


                }
                else
                {
                    mStepNoTextBox[i].ReadOnly = true;
                    mStepNoTextBox[i].TabStop = false;
                    mStepNoTextBox[i].Enabled = false;
                    mStepNoTextBox[i].BackColor = Color.DarkGray;
                    mStepNoTextBox[i].BorderStyle = BorderStyle.FixedSingle;

                    mStepNoUserAddressTextBox[i].ReadOnly = true;
                    mStepNoUserAddressTextBox[i].TabStop = false;
                    mStepNoUserAddressTextBox[i].Enabled = false;
                    mStepNoUserAddressTextBox[i].BackColor = Color.DarkGray;
                    mStepNoUserAddressTextBox[i].BorderStyle = BorderStyle.FixedSingle;

                    // DarkGray here is what SetLowHighTxtBox reads as the first disabled row, so
                    // changing this colour changes that logic too.
                    mLowHighTxtBox[i].BackColor = Color.DarkGray;
                    mLowHighTxtBox[i].BorderStyle = BorderStyle.FixedSingle;
                }
            }
            this.ResumeLayout();
            // Repaints the panel so labels and bracket lines are redrawn after the row colours
            // change.
            mPanel.Refresh();
        }

        /// <summary>
        /// コンボボックスから選択された値を表示するテキストボックスに
        /// データ値をセットする
        /// </summary>
        /// <param name="first"></param>
        private void SetLowHighTxtBox(string first)
        {
            // Enabled rows alternate, starting from the level opposite to first; from the first
            // DarkGray row on, every row repeats the last enabled row's text. Example with four
            // steps and first 'Low': rows 0-3 read High, Low, High, Low, and rows 4-15 all read
            // Low.
            int DisabledIndex = -1;
            for (int i = 0; i < mLowHighTxtBox.Length; i++)
            {
                // Stops at the first disabled row. SetReadOnlyOfStepNo disables rows from some
                // index to the end and keeps row 0 enabled for any step count of at least one, so
                // DisabledIndex - 1 is a valid row.
                if (Color.DarkGray == mLowHighTxtBox[i].BackColor)
                {
                    DisabledIndex = i;
                    break;
                }

                // first is the combo text, compared with the enum name 'Low'; any other text takes
                // the second branch, which puts Low on row 0.
                if (first.Equals(LowHigh.Low.ToString()))
                {
                    if (0 == i % 2)
                    {
                        mLowHighTxtBox[i].Text = LowHigh.High.ToString();
                    }
                    else
                    {
                        mLowHighTxtBox[i].Text = LowHigh.Low.ToString();
                    }
                }
                else
                {
                    if (0 == i % 2)
                    {
                        mLowHighTxtBox[i].Text = LowHigh.Low.ToString();
                    }
                    else
                    {
                        mLowHighTxtBox[i].Text = LowHigh.High.ToString();
                    }
                }
            }

            if (0 <= DisabledIndex)
            {
                for (int i = DisabledIndex; i < mLowHighTxtBox.Length; i++)
                {
                    mLowHighTxtBox[i].Text = mLowHighTxtBox[DisabledIndex - 1].Text;
                }
            }
        }

        /// <summary>
        /// イベントハンドラが発生したテキストボックスから一致したStepNoを返す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private int GetSelectedStepNo(object sender, EventArgs e)
        {
            // Finds the row whose step box or user-address box is sender; returns -1 when sender
            // is neither.
            int selectedStepNo = -1;
            for (int i = 0; i < mStepNoUserAddressTextBox.Length; i++)
            {
                if (mStepNoTextBox[i].Equals(sender) || mStepNoUserAddressTextBox[i].Equals(sender))
                {
                    selectedStepNo = i;
                    break;
                }
            }
            return selectedStepNo;
        }

        /// <summary>
        /// Stepごとの参照アドレスリストを返す
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        private int[] GetSelectedStepNoRefAdr(int step)
        {
            // Returns the MyAddressList entries at indexes 2s and 2s+1 for step s, which are word
            // offsets 4s and 4s+2 from MyFirstAddress. Example: step 3 gives indexes 6 and 7,
            // offsets 0x0C and 0x0E. Both stay -1 for a step outside 0..15 or a list too short;
            // UpdateSetData tests for -1 before writing.
            int[] ret = new int[2] { -1, -1 };

            switch (step)
            {
                case 0:         // 0bit目の”アドレス”us
                    if (1 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[0];
                        ret[1] = MyAddressList[1];
                    }
                    break;
                case 1:         // 1bit目の”アドレス”us
                    if (3 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[2];
                        ret[1] = MyAddressList[3];
                    }
                    break;
                case 2:         // 2bit目の”アドレス”us
                    if (5 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[4];
                        ret[1] = MyAddressList[5];
                    }
                    break;
                case 3:         // 3bit目の”アドレス”us
                    if (7 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[6];
                        ret[1] = MyAddressList[7];
                    }
                    break;
                case 4:         // 4bit目の”アドレス”us
                    if (9 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[8];
                        ret[1] = MyAddressList[9];
                    }
                    break;
                case 5:         // 5bit目の”アドレス”us
                    if (11 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[10];
                        ret[1] = MyAddressList[11];
                    }
                    break;
                case 6:         // 6bit目の”アドレス”us
                    if (13 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[12];
                        ret[1] = MyAddressList[13];
                    }
                    break;
                case 7:         // 7bit目の”アドレス”us
                    if (15 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[14];
                        ret[1] = MyAddressList[15];
                    }
                    break;
                case 8:         // 8bit目の”アドレス”us
                    if (17 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[16];
                        ret[1] = MyAddressList[17];
                    }
                    break;
                case 9:         // 9bit目の”アドレス”us
                    if (19 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[18];
                        ret[1] = MyAddressList[19];
                    }
                    break;
                case 10:        // 10bit目の”アドレス”us
                    if (21 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[20];
                        ret[1] = MyAddressList[21];
                    }
                    break;
                case 11:        // 11bit目の”アドレス”us
                    if (23 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[22];
                        ret[1] = MyAddressList[23];
                    }
                    break;
                case 12:        // 12bit目の”アドレス”us
                    if (25 < mMyAddressList.Count)
                    {
                        ret[0] = MyAddressList[24];
                        ret[1] = MyAddressList[25];
                    }
                    break;
                case 13:        // 13bit目の”アドレス”us
                    if (27 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[26];
                        ret[1] = MyAddressList[27];
                    }
                    break;
                case 14:        // 14bit目の”アドレス”us
                    if (29 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[28];
                        ret[1] = MyAddressList[29];
                    }
                    break;
                case 15:        // 15bit目の”アドレス”us
                    if (31 < MyAddressList.Count)
                    {
                        ret[0] = MyAddressList[30];
                        ret[1] = MyAddressList[31];
                    }
                    break;

			}

			return ret;
		}

		// **********************
		// * Event Handring
		// **********************

        /// <summary>
        /// ステップ数コンボボックス選択イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void NumberOfStepCmbBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Handles a new step count. When the value changed, undo is recorded before anything
			// moves, and UpdateLastVal and setRedo run only after all rows and registers are
			// updated.
			bool isSetUndo = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            bool changeFlg = mNumberOfStepCmbBox.IsValueChanged();
            if (changeFlg)
            {
                isSetUndo = (mainFrame != null) ?
                    mainFrame.setUndo("", 0, "", 0) : false;
            }

            // Row states are set first, because the loop below finds the first disabled row
            // through the ReadOnly flag this call sets.
            SetReadOnlyOfStepNo(mNumberOfStepCmbBox.SelectedIndex + 1);

            for (int i = 0; i < mNumberOfStepCmbBox.Items.Count; i++)
            {
                // Only the first read-only row is needed, since both calls below work from that
                // row to row 15. Example: choosing '4' (index 3) makes row 4 the first read-only
                // row, so rows 4-15 get the maximum value and the default user address. Choosing
                // '16' disables and resets nothing.
                if (mStepNoTextBox[i].ReadOnly)
                {
                    // ***** Dislabled StepNo
                    SetDisableStepNo(i);

                    // ***** User Address Default Value
                    SetUserAddressDefaultVal(i);

                    break;
                }
            }

            mNumberOfStepCmbBox.Select();
            // The Low/High pattern words depend on the step count, so they are recomputed after
            // every step-count change.
            SetLowHighTextValue();

            if (changeFlg)
            {
                mNumberOfStepCmbBox.UpdateLastVal();

                if (isSetUndo)
                {
                    mainFrame.setRedo("", 0, "", 0);
                }
            }

		}

        // (em) Step No 処理 アドレスセット及びUndo/Redo
        private void StepNoTextBox_Validated(object sender, System.EventArgs e)
        {

            // Runs after a step box loses focus with valid input. It records undo with the old
            // value (BackupVal) and the new Text, then writes the value to the step's register
            // pair.
            int selectedStepNo = GetSelectedStepNo(sender, e);

            // Set only for the duration of setUndo, so a snapshot taken meanwhile stores this
            // box's pre-edit value.
            mUndoRedoTextBox = mStepNoTextBox[selectedStepNo].Name;

            // ([em) Undo/Redo
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            bool isSetUndo = (mainFrame != null) ?
                mainFrame.setUndo(mStepNoTextBox[selectedStepNo].BackupVal, mStepNoTextBox[selectedStepNo].Text, mStepNoTextBox[selectedStepNo].Name, 0, DefaultName) : false;

            // Cleared before UpdateSetData, so any later snapshot reads Text again.
            mUndoRedoTextBox = "";
   
            // Data are written even when setUndo recorded nothing or there is no MainFrame; only
            // setRedo depends on isSetUndo.
            UpdateSetData(selectedStepNo);
            
            if (isSetUndo)
            {
                // (er) Redoキュー破棄
                mainFrame.setRedo("", 0, "", 0);
            }

            // ([em) Undo/Redo

        }

        /// <summary>
        /// Writes the 32-bit value of step index into its two 16-bit unit data entries. The changed
        /// flag compares the new value with the FPGA initial value of the pair, not with the
        /// previous entry, so typing the initial value back clears the flag. Other counter kinds
        /// write nothing.
        /// </summary>
        private void UpdateSetData(int index)
        {
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        int[] adrs = GetSelectedStepNoRefAdr(index);
                        if (adrs[0] != -1 && adrs[1] != -1)
                        {
                            ushort[] loadData = new ushort[2];

                            mDataMng.GetFPGAInitData((ushort)adrs[0], ref loadData[0]);
                            mDataMng.GetFPGAInitData((ushort)adrs[1], ref loadData[1]);
                            // The initial words of both addresses are combined into one
                            // Bit32Bit16Union so whole 32-bit values can be compared.
                            Bit32Bit16Union fpgalAddress_Step = new Bit32Bit16Union(loadData[0], loadData[1]);

                            UnitsDataInfo? setUnitDInfo = GetData(adrs[0]);
                            UnitsDataInfo? setUnitDInfo2 = GetData(adrs[1]);
                            if (setUnitDInfo.HasValue && setUnitDInfo2.HasValue)
                            {
                                UnitsDataInfo unitDInfo = setUnitDInfo.Value;
                                UnitsDataInfo unitDInfo2 = setUnitDInfo2.Value;
                                // Unsignedの場合符号付きでAddrSetされてしまう
                                switch (mMyCounterSubKind)
                                {
                                    case CounterKind.CounterTimer32bit_signed:
                                        // Convert.ToInt32 throws on text that is not a whole
                                        // number in Int32 range, so the step box must hold a valid
                                        // number when this runs.
                                        Bit32Bit16Union bo = new Bit32Bit16Union(Convert.ToInt32(mStepNoTextBox[index].Text));
                                        if (fpgalAddress_Step == bo)
                                        {
                                            unitDInfo.changed = false;
                                            unitDInfo2.changed = false;
                                        }
                                        else
                                        {
                                            unitDInfo.changed = true;
                                            unitDInfo2.changed = true;
                                        }
                                        // The si16Low half goes to the first address of the pair
                                        // and si16Hi to the second, both cast to ushort for
                                        // storage.
                                        unitDInfo.value = (ushort)bo.si16Low;
                                        unitDInfo2.value = (ushort)bo.si16Hi;
                                        UpdateData(adrs[0], unitDInfo);
                                        UpdateData(adrs[1], unitDInfo2);
                                        break;
                                    case CounterKind.CounterTimer32bit_unsigned:
                                        // The unsigned kind parses with Convert.ToUInt32 and
                                        // stores ui16Low and ui16Hi, so values above
                                        // Int32.MaxValue are accepted here.
                                        Bit32Bit16Union bo_u = new Bit32Bit16Union(Convert.ToUInt32(mStepNoTextBox[index].Text));
                                        if (fpgalAddress_Step == bo_u)
                                        {
                                            unitDInfo.changed = false;
                                            unitDInfo2.changed = false;
                                        }
                                        else
                                        {
                                            unitDInfo.changed = true;
                                            unitDInfo2.changed = true;
                                        }
                                        unitDInfo.value = (ushort)bo_u.ui16Low;
                                        unitDInfo2.value = (ushort)bo_u.ui16Hi;
                                        UpdateData(adrs[0], unitDInfo);
                                        UpdateData(adrs[1], unitDInfo2);
                                        break;
                                }
                            }
                            else
                            {
                                // Reached when either address of the pair has no unit data entry;
                                // nothing is written for this step.
                                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(adr[0] or adr[1])"));
                            }
                        }
                    }
                    break;
            }
        }
		/// <summary>
		/// 選択されたステップ番号以降をDisableにする
		/// </summary>
		/// <param name="index">選択されたステップ番号</param>
		private void SetDisableStepNo(int index)
		{
			// Gives every step from index to 15 the counter kind's maximum value and writes each
			// to its register pair, so steps beyond the count hold the maximum. Example: index 4
			// rewrites steps 4 to 15.
			for (int i = index; i < mStepNoTextBox.Length; i++)
			{
				mStepNoTextBox[i].Text = GetMaxVal(mMyCounterSubKind).ToString();
                UpdateSetData(i);
			}
		}

        /// <summary>
        /// From row idx to 15, each user-address box not already showing the default text is reset
        /// to it and that step's user-address registration is removed. With flg true the text goes
        /// through SetStepNoUserAddressTextBox, which moves focus so the validation handlers run;
        /// otherwise the text is set directly.
        /// </summary>
        private void SetUserAddressDefaultVal(int idx, bool flg = false)
        {
            for (int i = idx; i < mStepNoUserAddressTextBox.Length; i++)
            {
                if (!mStepNoUserAddressTextBox[i].Text.Equals(Properties.Resources.UserAddressDefaultText))
                {
                    if (flg)
                    {
                        this.SetStepNoUserAddressTextBox(i, Properties.Resources.UserAddressDefaultText);
                    }
                    else
                    {
                        this.mStepNoUserAddressTextBox[i].Text = Properties.Resources.UserAddressDefaultText;
                    }

                    // Removal is keyed by the step's first register address and its mTargetUAItem
                    // entry, the same keys StepNoUserAddress_Validating registers with.
                    int[] adrs = GetSelectedStepNoRefAdr(i);
                    this.RemoveUserAddress(MyCounterSubKind, UserAddressSetKind.Addr, (ushort)adrs[0], 0, mTargetUAItem[i]);
                    // BackupVal is synced to the default text, so later validation sees no pending
                    // change.
                    this.mStepNoUserAddressTextBox[i].BackupVal = this.mStepNoUserAddressTextBox[i].Text;

                }
            }
        }

        private void StepNoUserAddress_Enter(object sender, EventArgs e)
        {
            int selectedStepNo = GetSelectedStepNo(sender, e);
        }

        /// <summary>
        /// Applies a typed user address when the box loses focus. Empty or default text is left to
        /// StepNoUserAddress_Validated; otherwise undo is recorded, and for the 32-bit kinds the
        /// address is registered only if the text differs from BackupVal. A failed registration
        /// restores the backup text, selects it and cancels validation.
        /// </summary>
        private void StepNoUserAddress_Validating(object sender, CancelEventArgs e)
        {
            // ([em) 
            int selectedStepNo = GetSelectedStepNo(sender, e);

            // ([em) User Addressのアドレス変更を行わない条件
            if (mStepNoUserAddressTextBox.Length <= selectedStepNo ||					// Stepの存在確認
                mStepNoUserAddressTextBox[selectedStepNo].Text.Equals(Properties.Resources.UserAddressDefaultText) ||	// DefaultValueテキスト確認
                string.IsNullOrEmpty(mStepNoUserAddressTextBox[selectedStepNo].Text))	// 未入力値の確認
                {
                    // ValidationStatus mirrors e.Cancel, so true means the last validation of this
                    // box was cancelled; Panel_MouseClick uses it to decide whether to give focus
                    // back.
                    mStepNoUserAddressTextBox[selectedStepNo].ValidationStatus = e.Cancel;
                    return;
                }

            mUndoRedoTextBox = mStepNoUserAddressTextBox[selectedStepNo].Name;

                // ([em) Undo/Redo
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            bool isSetUndo = (mainFrame != null) ?
                mainFrame.setUndo(mStepNoUserAddressTextBox[selectedStepNo].BackupVal, mStepNoUserAddressTextBox[selectedStepNo].Text, mStepNoUserAddressTextBox[selectedStepNo].Name, 0, DefaultName) : false;

            mUndoRedoTextBox = "";

            // Convert.ToUInt16 needs a whole number from 0 to 65535; any other text throws before
            // registration.
            ushort userSettingAddress = Convert.ToUInt16(mStepNoUserAddressTextBox[selectedStepNo].Text);

            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        int[] adrs = GetSelectedStepNoRefAdr(selectedStepNo);
                        UnitsDataInfo? nValBeforeInfo = GetData(adrs[0]);                       // ステップレジスタ上位アドレスのデータを取得
                        UnitsDataInfo? nValBeforeInfo2 = GetData(adrs[1]);                      // ステップレジスタ下位アドレスのデータを取得
                        if (nValBeforeInfo.HasValue && nValBeforeInfo2.HasValue)
                        {
                            if (mStepNoUserAddressTextBox[selectedStepNo].Text != 
                                mStepNoUserAddressTextBox[selectedStepNo].BackupVal)
                            {
                                // Registers userSettingAddress for this step, keyed by the step's
                                // first register address and its mTargetUAItem entry, the same
                                // keys SetUserAddressDefaultVal and StepNoUserAddress_Validated
                                // remove with.
                                if (!UpdateUserAddress(MyCounterSubKind, UserAddressSetKind.Addr, userSettingAddress, (ushort)adrs[0], 0, mTargetUAItem[selectedStepNo]))
                                {
                                    MainFrame.ErrorMsgboxShow(false);
                                    mStepNoUserAddressTextBox[selectedStepNo].Text = mStepNoUserAddressTextBox[selectedStepNo].BackupVal;
                                    mStepNoUserAddressTextBox[selectedStepNo].SelectAll();

                                    // Cancelling keeps focus in the box, and WinForms then skips
                                    // the Validated event for this attempt.
                                    e.Cancel = true;
                                }
                                else
                                {
                                    // The accepted text becomes the new backup, so validating the
                                    // same text again registers nothing.
                                    mStepNoUserAddressTextBox[selectedStepNo].BackupVal = mStepNoUserAddressTextBox[selectedStepNo].Text;
                                }
                            }
                        }
                        else
                        {
                            // Logged when the step's data entries are missing; the address is then
                            // neither registered nor rejected.
                            Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(adr[0] or adr[1])"));
                        }

                    }
                    break;
            }

            if (isSetUndo)
            {
                // (er) Redoキュー破棄
                mainFrame.setRedo(e.Cancel, "", 0, "", 0);
            }

            // Set on every path that reaches the end, including the failed-registration path,
            // where it becomes true.
            mStepNoUserAddressTextBox[selectedStepNo].ValidationStatus = e.Cancel;

        }

        /// <summary>
        /// Clears a step's user address when its box is left empty or showing the default text.
        /// Undo is recorded with an empty new value, and for the 32-bit kinds the step's
        /// registration is removed and BackupVal follows the text. Validated does not run after a
        /// cancelled Validating.
        /// </summary>
        private void StepNoUserAddress_Validated(object sender, EventArgs e)
        {
            // Same step-to-item order as mTargetUAItem, so index i is step i.
            UserAddressItem[] userAddressItem = 
			{
            UserAddressItem.CS_Step_No0,
            UserAddressItem.CS_Step_No1,
            UserAddressItem.CS_Step_No2,
            UserAddressItem.CS_Step_No3,
            UserAddressItem.CS_Step_No4,
            UserAddressItem.CS_Step_No5,
            UserAddressItem.CS_Step_No6,
            UserAddressItem.CS_Step_No7,
            UserAddressItem.CS_Step_No8,
            UserAddressItem.CS_Step_No9,
            UserAddressItem.CS_Step_No10,
            UserAddressItem.CS_Step_No11,
            UserAddressItem.CS_Step_No12,
            UserAddressItem.CS_Step_No13,
            UserAddressItem.CS_Step_No14,
            UserAddressItem.CS_Step_No15,
			};


            // ([em) Reset User Address
            int selectedStepNo = GetSelectedStepNo(sender, e);

            int[] adr = GetSelectedStepNoRefAdr(selectedStepNo);
            if (mStepNoUserAddressTextBox.Length > selectedStepNo &&
                (mStepNoUserAddressTextBox[selectedStepNo].Text == "" ||
                 mStepNoUserAddressTextBox[selectedStepNo].Text == Properties.Resources.UserAddressDefaultText))
            {
                mUndoRedoTextBox = mStepNoUserAddressTextBox[selectedStepNo].Name;

                // ([em) Undo/Redo
                MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

                // The new value recorded for undo is always empty, even when the box shows the
                // default text.
                bool isSetUndo = (mainFrame != null) ?
                    mainFrame.setUndo(mStepNoUserAddressTextBox[selectedStepNo].BackupVal, "", mStepNoUserAddressTextBox[selectedStepNo].Name, 0, DefaultName) : false;

                mUndoRedoTextBox = "";

                switch (mMyCounterSubKind)
                {
                    case CounterKind.CounterTimer32bit_signed:
                    case CounterKind.CounterTimer32bit_unsigned:
                        if (1 < adr.Length)
                        {
                            this.RemoveUserAddress(MyCounterSubKind, UserAddressSetKind.Addr, (ushort)adr[0], 0, userAddressItem[selectedStepNo]);
                            mStepNoUserAddressTextBox[selectedStepNo].BackupVal = mStepNoUserAddressTextBox[selectedStepNo].Text;
                        }
                        break;
                }
                
                if (isSetUndo)
                {
                    // (er) Redoキュー破棄
                    mainFrame.setRedo("", 0, "", 0);
                }
            }   // ([em) Reset User Address
        }
        /// <summary>
        /// Low/Highコンボボックス選択イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void LowHighCmbBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Uses the same undo order as the step-count handler: undo before the registers
			// change, UpdateLastVal and setRedo afterwards, so snapshots read the previous
			// LastVal.
			bool isSetUndo = false;
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            
            bool changeFlg = mLowHighCmbBox.IsValueChanged();
            if (changeFlg)
            {
			    isSetUndo = (mainFrame != null) ?
				    mainFrame.setUndo("", 0, "", 0) : false;
            }

            SetLowHighTextValue();
            
            if (changeFlg)
            {
                mLowHighCmbBox.UpdateLastVal();

                if (isSetUndo)
                {
                    mainFrame.setRedo("", 0, "", 0);
                }
            }

		}

        /// <summary>
        /// Writes the two pattern words at MyAddressList indexes 32 and 33 (offsets 0x40 and 0x42),
        /// picking table entries by [Low/High index][step-count index], then refreshes the display
        /// boxes. Example: High with three steps picks mask_addA_40[1][2] and mask_addA_42[1][2].
        /// </summary>
        private void SetLowHighTextValue()
        {
            const ushort sizeof_mask = 16;

            // Rows follow the Low/High combo order (0 Low, 1 High) and columns follow the
            // step-count index 0..15; both tables must keep sixteen columns per row.
            ushort[][] mask_addA_40 = 
            {
                new ushort[] {
                    0xfffe,     // 1st,
                    0x0002,     // 2nd,
                    0xfffa,     // 3rd,
                    0x000a,     // 4th,
                    0xffea,     // 5th,
                    0x002a,     // 6th,
                    0xffaa,     // 7th,
                    0x00aa,     // 8th,
                    0xfeaa,     // 9th,
                    0x02aa,     // 10th,
                    0xfaaa,     // 11th,
                    0x0aaa,     // 12th,
                    0xeaaa,     // 13th,
                    0x2aaa,     // 14th,
                    0xaaaa,     // 15th,
                    0xaaaa,     // 16th,
                },
                new ushort[] {
                    0x0001,     // 1st,
                    0xfffd,     // 2nd,
                    0x0005,     // 3rd,
                    0xfff5,     // 4th,
                    0x0015,     // 5th,
                    0xffd5,     // 6th,
                    0x0055,     // 7th,
                    0xff55,     // 8th,
                    0x0155,     // 9th,
                    0xfd55,     // 10th,
                    0x0555,     // 11th,
                    0xf555,     // 12th,
                    0x1555,     // 13th,
                    0xd555,     // 14th,
                    0x5555,     // 15th,
                    0x5555,     // 16th,
                }
            };
            ushort[][] mask_addA_42 = 
            {
                new ushort[] { 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0 },
                new ushort[] { 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1 }
            };
            // 65535, all sixteen bits, passed as the mask to UpdateData for both words.
            ushort masked_adr = ((1 << sizeof_mask) - 1);

            // Indexes 32 and 33 exist only when the constructor added the 34 addresses for a
            // 32-bit kind; otherwise an error is logged and nothing changes.
            if (MyAddressList.Count > (int)m32bitMyAddressListIndex.addA_40
                && MyAddressList.Count > (int)m32bitMyAddressListIndex.addA_42)
            {
                ushort[] load_datas = new ushort[2];
                mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.addA_40],
                                            ref load_datas[0]);
                mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.addA_42],
                                            ref load_datas[1]);

                // One flag covers both words: unless both chosen words equal their FPGA initial
                // values, both entries are marked changed.
                bool a_40_42_changed = true;
                int selected_index = mNumberOfStepCmbBox.SelectedIndex;
                int lowhigh_index = mLowHighCmbBox.SelectedIndex;
                // Returns without writing while either combo box has no selection, as during
                // OnLoad before Low/High is selected.
                if (selected_index < 0
                    || mNumberOfStepCmbBox.Items.Count < selected_index
                    || lowhigh_index < 0
                    || mLowHighCmbBox.Items.Count < lowhigh_index)
                {
                    return;
                }

                if (mask_addA_40[lowhigh_index][selected_index] == load_datas[0]
                    && mask_addA_42[lowhigh_index][selected_index] == load_datas[1])
                {
                    a_40_42_changed = false;
                }

                if (mask_addA_40[lowhigh_index].Length > selected_index)
                {
                    // A false result from UpdateData is logged as missing data, and the other word
                    // is still written.
                    if (!UpdateData(
                            MyAddressList[(int)m32bitMyAddressListIndex.addA_40],
                            mask_addA_40[lowhigh_index][selected_index],
                            masked_adr,
                            a_40_42_changed))
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.addA_40])"));
                    }
                }
                if (mask_addA_42[lowhigh_index].Length > selected_index)
                {
                    if (!UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.addA_42],
                                                mask_addA_42[lowhigh_index][selected_index],
                                                masked_adr,
                                                a_40_42_changed))
                    {
                        Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.addA_42])"));
                    }
                }

                // The display follows the registers: the text boxes are rewritten from the
                // selected combo text after both words are written.
                SetLowHighTxtBox(mLowHighCmbBox.SelectedItem.ToString());

            }
            else
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgOutOfLength, MethodBase.GetCurrentMethod().Name, "MyAddressList"));
            }
        }

		// **********************
		// * (em)Painting
		// **********************

		/// <summary>
		/// ペインティング
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Panel_OnPaint(object sender, PaintEventArgs e)
		{
			// **********
			// * (ro)パネル
			// **********

			if (mPanel != null)
			{
				Font font= null;
				Pen framePen = null;
                Pen pen = null;

                try
                {
			        framePen = new Pen(Color.Black, 1);
			        pen = new Pen(Color.Black, 1);

                    // Scales all drawing by the unit's current display scale, so labels and
                    // bracket lines use unscaled layout coordinates, the same ones stored in
                    // mPanelOnLabelList and in the InitLocation and InitSize values below.
                    e.Graphics.ScaleTransform(DataManage.GetInstance().NowDispScaleInfo(this).nowScale, DataManage.GetInstance().NowDispScaleInfo(this).nowScale);
                    font = new Font(mLabelFontConfig.fontName, mLabelFontConfig.point);
                    // Labels are redrawn on every paint, in list order, at their stored X and Y.
                    foreach (LabelInfo info in mPanelOnLabelList)
                    {
                        TextRenderer.MeasureText(e.Graphics, info.Text, font);
                        e.Graphics.DrawString(info.Text, font, Brushes.Black, info.X, info.Y);
                    }

                    // ***** 部品と部品の間の区切り線の描画

                    Point[] points = { new Point(0, 0), new Point(0, 0), new Point(0, 0), new Point(0, 0) };

                    // Each bracket has four points: right by LINES_WIDTH along the top of one
                    // control, down its height, then diagonally back to the left end at the next
                    // control's top. This first bracket joins the Low/High combo box to the first
                    // display box.
                    points[0] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighCmbBox.InitLocation.Y);
                    points[1] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighCmbBox.InitLocation.Y);
                    points[2] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighCmbBox.InitLocation.Y + mLowHighCmbBox.InitSize.Height);
                    points[3] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighTxtBox[0].InitLocation.Y);
                    e.Graphics.DrawLines(pen, points);

                    // Brackets between consecutive display boxes i and i+1: fifteen of them for
                    // sixteen boxes.
                    for (int i = 0; i < mLowHighTxtBox.Length - 1; i++)
                    {
                        points[0] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighTxtBox[i].InitLocation.Y);
                        points[1] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighTxtBox[i].InitLocation.Y);
                        points[2] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighTxtBox[i].InitLocation.Y + mLowHighTxtBox[i].Height);
                        points[3] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighTxtBox[i + 1].InitLocation.Y);

                        e.Graphics.DrawLines(pen, points);
                    }

                    points[0] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighTxtBox[mLowHighTxtBox.Length - 1].InitLocation.Y);
                    points[1] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighTxtBox[mLowHighTxtBox.Length - 1].InitLocation.Y);
                    points[2] = new Point(mPanel.InitSize.Width - LINES_POS_X + LINES_WIDTH, mLowHighTxtBox[mLowHighTxtBox.Length - 1].InitLocation.Y + mLowHighTxtBox[mLowHighTxtBox.Length - 1].Height);
                    // The last bracket has no next box, so it ends 35 pixels below the last box's
                    // top, one row pitch.
                    points[3] = new Point(mPanel.InitSize.Width - LINES_POS_X, mLowHighTxtBox[mLowHighTxtBox.Length - 1].InitLocation.Y + 35);
                    e.Graphics.DrawLines(pen, points);
                    // The transform is reset so the frame is drawn at the panel's actual pixel
                    // size, not scaled.
                    e.Graphics.ResetTransform();
                    // ([em) ★ 以下を実行しないと、非選択時のStep No Textboxの横幅が変更できない。
					e.Graphics.DrawRectangle(framePen,0,0,mPanel.Size.Width-1,mPanel.Size.Height-1);

				}
				catch (Exception ex)
				{
					// Drawing errors are logged as warnings and the paint stops there; the finally
					// block still disposes whichever pens and font were created.
					Logger.Warn(ex.Message);
				}
                finally
                {
                    if (pen != null)
                    {
                        pen.Dispose();
                        pen = null;
                    }
                    if (framePen != null)
                    {
                        framePen.Dispose();
                        framePen = null;
                    }
                    if (font != null)
                    {
                        font.Dispose();
                        font = null;
                    }
                }
			}
		}

        // TextBox以外の領域がクリックされた。
		private void Panel_MouseClick(object sender, MouseEventArgs e)
		{
            // On a click outside the text boxes, focus is cleared from the panel and then handed
            // back to one text box: the box that had focus, or failing that the first whose text
            // has a selection (isControlled).
            bool isControlled = false;
            CustumTextBox focusTextBox = null;
            
            // Exact type match, so a control of a type derived from CustumTextBox is not
            // remembered.
            if(null != this.ActiveControl
                && this.ActiveControl.GetType() == typeof(CustumTextBox))
            {
                focusTextBox = (CustumTextBox)this.ActiveControl;
            }

            this.ActiveControl = null;
			foreach (Control control in mPanel.Controls)
			{
				if ( control.GetType() == typeof(CustumTextBox)){
                    CustumTextBox cTxt = (CustumTextBox)control;
                    // Only consulted when no text box had focus; the first box in Controls order
                    // with selected text wins.
                    if(!string.IsNullOrEmpty(cTxt.SelectedText) && focusTextBox == null){
                        focusTextBox = cTxt;
                        isControlled = true;
                    }
                }
				// Every panel control loses its tab stop in this pass; the next loop sets TabStop
				// back to true on all but ConnectorUC controls.
				control.TabStop = false;
			}
   			this.ActiveControl = null;

			foreach (Control control in mPanel.Controls)
			{
                if (control.GetType() != typeof(ConnectorUC))
                {
                    control.TabStop = true;
                }
			}

            // ValidationStatus true means the box's last validation was cancelled, so it gets
            // focus back; the TabStop toggle off and on follows the focus call.
            if (focusTextBox != null && focusTextBox.ValidationStatus)
            {
                focusTextBox.Focus();
                focusTextBox.TabStop=false;
                focusTextBox.TabStop=true;
            }
            else if (focusTextBox != null && focusTextBox.ValidationStatus == false)
            {
                // A box whose validation passed gets focus back only when it was picked through
                // its selected text.
                if(isControlled){
                    focusTextBox.Focus();
                    focusTextBox.TabStop=false;
                    focusTextBox.TabStop=true;
                }
            }
            // A previously focused box whose validation passed is not refocused; only its TabStop
            // is toggled off and on.
            if (focusTextBox != null && focusTextBox.ValidationStatus == false && isControlled == false){
                focusTextBox.TabStop=false;
                focusTextBox.TabStop=true;
            }


		}

    }
	// **************************************************
	// * end of namespace
	// **************************************************
}
