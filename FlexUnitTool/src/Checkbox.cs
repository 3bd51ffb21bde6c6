/*
 * Builds a counter-unit panel with one pulse input mode selector and sixteen Off/On selectors, and
 * keeps them consistent with each other. Picking a preset mode clears all sixteen boxes and turns
 * on only the boxes that mode needs. Editing a single box instead moves the mode selector to the
 * user setting entry. Two flags stop the two handlers from undoing each other's work when one
 * change sets off the other. Both handlers record undo through the main frame before a real change
 * and redo after it, and OnPaint draws a dashed line between the mode selector and the list.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// チェックボックスコントロールを提供します。
    /// </summary>
    public class Checkbox : UnitsBaseUC
    {
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region 定数
        /// <summary>
        /// パルス入力モードのX軸位置
        /// </summary>
        private const int PULSE_POS_X = 5;

        /// <summary>
        /// パルス入力モードのコンボボックスのX軸位置
        /// </summary>
        private const int PULSE_POS_COMBOBOX_X = 115;

        /// <summary>
        /// パルス入力モードのY軸位置
        /// </summary>
        private const int PULSE_START_POS = 40;

        /// <summary>
        /// コンボボックスのX軸位置
        /// </summary>
        private const int POS_X = 15;

        /// <summary>
        /// コンボボックスのY軸開始位置
        /// </summary>
        private const int START_POS = 90;

        /// <summary>
        /// コンボボックスのY軸位置のオフセット値
        /// </summary>
        private const int OFFSET_VAL = 35;

        /// <summary>
        /// パルス入力モードの文字
        /// </summary>
        private const string PULSE_INPUT_MODE = "Pulse Input Mode";

        /// <summary>
        /// パルス入力モードのサイズX
        /// </summary>
        private const int PULSE_INPUT_MODE_SIZE_X = 240;

        /// <summary>
        /// コンボボックス名
        /// </summary>
        private const string COMBOBOX_NAME = "InputSignalEvent_CheckBox";

        /// <summary>
        /// コンボボックスサイズ
        /// </summary>
        private const int COMBOBOX_SIZE_X = 85;

        /// <summary>
        /// パルス入力モードとの間隔
        /// </summary>
        private const int DISTANCE_FROM_LABEL = 240;

        /// <summary>
        /// 点線と直線の距離
        /// </summary>
        private const int DUSHLINE_DISTANCE = 12;

        /// <summary>
        /// パルス入力モードのデフォルト値
        /// </summary>
        private const int PULSE_INPUT_MODE_DEFAULT_VALUE = 10;

        /// <summary>
        /// コンボボックス名のデフォルト値
        /// </summary>
        private const int COMBOBOX_NAME_DEFAULT_VALUE = 0;

        /// <summary>
        /// コンボボックス個数
        /// </summary>
        private const int COMBO_BOX_NUM = 16;
        #endregion

        /// <summary>
        /// Delegate void Checkbox_ComboBox_Changed_EventHandler(object sender, EventArgs e)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <created>2012/11/28</created>
        /// <changed>2012/11/28</changed>
        public delegate void Checkbox_ComboBox_Changed_EventHandler(object sender, EventArgs e);

        /// <summary>
        /// コンボボックスが変更された時のイベントハンドラ
        /// </summary>
        /// <created>2012/11/28</created>
        /// <changed>2012/11/28</changed>
        public event Checkbox_ComboBox_Changed_EventHandler ComboBoxChanged;

        /// <summary>
        /// Pulse Input Mode を取得する
        /// </summary>
        /// <value> 
        /// 現在の PulseInputModeComboBox を返す
        /// </value>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public CustumComboBox PulseInputModeComboBox
        {
            get
            {
                // Returns the selector instance itself, so a caller that changes its selection
                // runs the same handler a user's change would.
                return mPulseInputModeComboBox;
            }
        }

        /// <summary>
        /// コンボボックスを取得する
        /// </summary>
        /// <value>
        /// 現在の mComboBox を返す
        /// </value>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public CustumComboBox[] ComboBox
        {
            get 
            {
                // Returns the field's array itself, not a copy, so callers work on the same
                // sixteen boxes that the handlers update.
                return mComboBox;
            }
        }

        /// <summary>
        /// ボタンの種類を取得する
        /// </summary>
        /// <value>
        /// 現在の mBtnKind を返す
        /// </value>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public int BtnKind
        {
            get
            {
                // Holds the btnKind constructor argument unchanged; nothing in this class branches
                // on it.
                return mBtnKind;
            }
        }

        /// <summary>
        /// PulseInputModeSelectedIndex を設定する
        /// </summary>
        /// <param name="index"> Pulse Input Mode comboBox のインデックス番号</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public int PulseInputModeSelectedIndex
        {
            set
            {
                // Stores the requested index and then pushes it to the selector, which can raise
                // PulseInputModeComboBox_SelectedIndexChanged and so rewrite the sixteen boxes.
                this.mPulseInputModeSelectedIndex = value;
                this.mPulseInputModeComboBox.SelectedIndex = this.mPulseInputModeSelectedIndex;
            }
        }

        /// <summary>
        /// Pulse Input Mode で選択されるモードリスト
        /// </summary>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private enum PulseInputModeList
        {
            /// <summary>
            /// 1相1逓倍(CW/CCW)　2相1逓倍
            /// </summary>
            _1PhaseMultipleOf1_CWCCW_2PhaseMultipleOf1_Plus = 0,

            /// <summary>
            /// 1相1逓倍(↓)
            /// </summary>
            _1PhaseMultipleOf1_Minus = 1,

            /// <summary>
            /// 1相2逓倍(↑)
            /// </summary>
            _1PhaseMultipleOf2_Plus = 2,

            /// <summary>
            /// 1相2逓倍(↓)
            /// </summary>
            _1PhaseMultipleOf2_Minus = 3,

            /// <summary>
            /// CW/CCW(↓)
            /// </summary>
            _CWCCW_Minus = 4,

            /// <summary>
            /// 2相1逓倍(↓)
            /// </summary>
            _2PhaseMultipleOf1_Minus = 5,

            /// <summary>
            /// 2相2逓倍(↑)
            /// </summary>
            _2PhaseMultipleOf2_Plus = 6,

            /// <summary>
            /// 2相2逓倍(↓)
            /// </summary>
            _2PhaseMultipleOf2_Minus = 7,

            /// <summary>
            /// 2相4逓倍(↑)
            /// </summary>
            _2PhaseMultipleOf4_Plus = 8,

            /// <summary>
            /// 2相4逓倍(↓)
            /// </summary>
            _2PhaseMultipleOf4_Minus = 9,

            /// <summary>
            /// ユーザ設定
            /// </summary>
            _UserSetting = 10
        }

        /// <summary>
        /// パルス入力モードを選択したときに設定する値
        /// </summary>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private ushort[] PulseInputModeSetVal = new ushort[] { 0x0100, 0x0800, 0x0500, 0x0A00, 0x1000, 0x0400, 0x0900, 0x0600, 0x6900, 0x9600, 0x0000 };

        /// <summary>
        /// Pulse Input Mode ComboBox
        /// </summary>
        private CustumComboBox mPulseInputModeComboBox;

        /// <summary>
        /// コンボボックスを保持する配列
        /// </summary>
        private CustumComboBox[] mComboBox;

        /// <summary>
        /// True only while PulseInputModeComboBox_SelectedIndexChanged is rewriting the sixteen
        /// boxes, so CheckboxForm_SelectedIndexChanged does not treat those edits as a user edit
        /// and switch the mode to the user setting.
        /// </summary>
        private bool mPulseInputModeSetflg;
        /// <summary>
        /// False only while CheckboxForm_SelectedIndexChanged moves the mode selector to the user
        /// setting, so that the user setting branch of the mode handler skips ComboBoxInit and the
        /// box the user just changed keeps its value.
        /// </summary>
        private bool mSelectUserSetting;
        /// <summary>
        /// Button kind taken from the constructor, exposed read-only through BtnKind.
        /// </summary>
        private int mBtnKind;
        /// <summary>
        /// Last index written through PulseInputModeSelectedIndex; it is not updated when the user
        /// changes the selector directly.
        /// </summary>
        private int mPulseInputModeSelectedIndex;

        /// <summary>
        /// Checkbox のコンストラクタ
        /// </summary>
        /// <param name="kind">Unitのタイプ</param>
        /// <param name="address">I/Oアドレス</param>
        /// <param name="ad">インスタンス作成時のインデックス</param>
        /// <param name="defName">Unitの名前</param>
        /// <param name="title">ユーザが定義するUnitの名前</param>
        /// <param name="p">座標</param>
        /// <param name="sz">サイズ</param>
        /// <param name="btnKind">ボタンの種類</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public Checkbox(CounterUnitsKind kind, UInt16 address, int ad, string defName, string title, System.Drawing.Point p, System.Drawing.Size sz, int btnKind)
            : base(kind, address, ad, defName, title, p, sz, true)
        {
            // InitComponent must run first because it creates every selector that later members
            // index into, and it subscribes each handler only after that box has been created.
            this.InitComponent();
            this.SetSelectBoxLocationInfo(p);
            // Support for a transparent back colour is turned off, and a solid system colour is
            // set next.
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);

            this.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;

            // Both flags start idle: no preset rewrite is in progress, and the user setting branch
            // is allowed to clear the boxes.
            this.mPulseInputModeSetflg = false;
            this.mSelectUserSetting = true;
            this.mBtnKind = btnKind;
        }

        /// <summary>
        /// ハンドル破棄時のイベント
        /// </summary>
        /// <param name="e">EventArgs</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Detaches this control's handler from each of the sixteen boxes and disposes them
            // before the base class finishes tearing down the handle.
            if (this.mComboBox != null)
            {
                for (int i = 0; i < this.mComboBox.Length; i++)
                {
                    this.mComboBox[i].SelectedIndexChanged -= new System.EventHandler(this.CheckboxForm_SelectedIndexChanged);
                    this.mComboBox[i].Dispose();
                }
            }

            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// パルス入力モードのコンボボックスが変更された時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private void PulseInputModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isAllow = false;
            MainFrame mf = WindowManager.GetInstance().MainFrame;
            // Undo and redo are recorded, and UpdateLastVal called at the end, only when the
            // selector's IsValueChanged reports a change.
            bool isChanged = this.mPulseInputModeComboBox.IsValueChanged();

            if (isChanged)
            {
                // Undo is recorded only when the control has a parent; without one isAllow stays
                // false and the matching setRedo below is skipped, so undo and redo stay paired.
                isAllow = ((this.Parent == null) ? false : mf.setUndo("", 0, "", 0));
            }

            // Raised for the whole rewrite so that each box change made below, which fires
            // CheckboxForm_SelectedIndexChanged, does not flip the mode back to the user setting.
            this.mPulseInputModeSetflg = true;
            switch (this.mPulseInputModeComboBox.SelectedIndex)
            {
                // Every preset first clears all sixteen boxes to Off, then sets only its own boxes
                // to On (index 1); for example, mode 0 leaves box 8 On and the other fifteen Off.
                case (int)PulseInputModeList._1PhaseMultipleOf1_CWCCW_2PhaseMultipleOf1_Plus:
                    this.ComboBoxInit();
                    this.mComboBox[8].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._1PhaseMultipleOf1_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[11].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._1PhaseMultipleOf2_Plus:
                    this.ComboBoxInit();
                    this.mComboBox[8].SelectedIndex = 1;
                    this.mComboBox[10].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._1PhaseMultipleOf2_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[9].SelectedIndex = 1;
                    this.mComboBox[11].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._CWCCW_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[12].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._2PhaseMultipleOf1_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[10].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._2PhaseMultipleOf2_Plus:
                    this.ComboBoxInit();
                    this.mComboBox[8].SelectedIndex = 1;
                    this.mComboBox[11].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._2PhaseMultipleOf2_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[9].SelectedIndex = 1;
                    this.mComboBox[10].SelectedIndex = 1;
                    break;
                // Modes 8 and 9 are the only ones that turn on four boxes: mode 8 sets 8, 11, 13
                // and 14, and mode 9 sets 9, 10, 12 and 15.
                case (int)PulseInputModeList._2PhaseMultipleOf4_Plus:
                    this.ComboBoxInit();
                    this.mComboBox[8].SelectedIndex = 1;
                    this.mComboBox[11].SelectedIndex = 1;
                    this.mComboBox[13].SelectedIndex = 1;
                    this.mComboBox[14].SelectedIndex = 1;
                    break;
                case (int)PulseInputModeList._2PhaseMultipleOf4_Minus:
                    this.ComboBoxInit();
                    this.mComboBox[9].SelectedIndex = 1;
                    this.mComboBox[10].SelectedIndex = 1;
                    this.mComboBox[12].SelectedIndex = 1;
                    this.mComboBox[15].SelectedIndex = 1;
                    break;
                // The user setting entry and any index outside 0 to 10, including -1, land here.
                // The boxes are cleared only when the user picked this entry directly; when
                // CheckboxForm_SelectedIndexChanged switched to it, mSelectUserSetting is false
                // and the current selections stay.
                case (int)PulseInputModeList._UserSetting:
                default:
                    if (this.mSelectUserSetting == true)
                    {
                        this.ComboBoxInit();
                    }
                    break;
            }
            // Cleared before the undo bookkeeping so that later edits of single boxes again switch
            // the mode to the user setting.
            this.mPulseInputModeSetflg = false;
            if (isChanged)
            {
                // Makes the new selection the baseline for the next IsValueChanged check, then
                // pairs the undo recorded above with a redo entry.
                this.mPulseInputModeComboBox.UpdateLastVal();

                //redo情報をセットしているとき
                if (isAllow)
                {
                    // 今行われた変更操作に対して、redo情報を設定する
                    mf.setRedo("", 0, "", 0);
                }
            }
        }

        /// <summary>
        /// ComboBoxが変更された時のイベント
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private void CheckboxForm_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The sender is one of the sixteen boxes subscribed in InitComponent.
            CustumComboBox comboBox = sender as CustumComboBox;

            bool isAllow = false;
            MainFrame mf = WindowManager.GetInstance().MainFrame;
            bool isChanged = comboBox.IsValueChanged();

            if (comboBox != null)
            {
                if (isChanged)
                {
                    // Same undo rule as the mode handler: skipped when the control has no parent.
                    isAllow = ((this.Parent == null) ? false : mf.setUndo("", 0, "", 0));
                }
            }

            // Subscribers are told about every box change, including those made by ComboBoxInit
            // and preset modes, and before the mode selector is switched below.
            if (this.ComboBoxChanged != null)
            {
                this.ComboBoxChanged(sender, e);
            }

            // Only a change made outside a preset rewrite, while a preset mode is shown, moves the
            // selector to the user setting; if the user setting is already selected, nothing
            // happens here.
            if (this.mPulseInputModeSetflg == false && this.mPulseInputModeComboBox.SelectedIndex != (int)PulseInputModeList._UserSetting)
            {
                this.mSelectUserSetting = false;
                // This assignment changes the index and so re-enters
                // PulseInputModeComboBox_SelectedIndexChanged at once; with mSelectUserSetting
                // false, its user setting branch skips ComboBoxInit, so the box just changed keeps
                // its new value.
                this.mPulseInputModeComboBox.SelectedIndex = (int)PulseInputModeList._UserSetting;
                this.mSelectUserSetting = true;
            }

            // The box's own baseline and redo are handled only after the mode switch, so the
            // nested mode handler's undo and redo pair sits inside this box's pair.
            if (isChanged)
            {
                comboBox.UpdateLastVal();

                //redo情報をセットしているとき
                if (isAllow)
                {
                    // 今行われた変更操作に対して、redo情報を設定する
                    mf.setRedo("", 0, "", 0);
                }
            }
        }

        /// <summary>
        /// OnPaint
        /// </summary>
        /// <param name="e">イベントの情報</param>
        /// <created>2012/11/28</created>
        /// <changed>2012/11/28</changed>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // A 2 px black pen with a dash pattern of 5 on and 2 off; it is disposed at the end.
            Pen p = new Pen(Color.Black, 2.0F);
            p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            p.DashPattern = new float[] { 5.0F, 2.0F };

            // Scales drawing by the current display scale, so the line below is given in unscaled
            // coordinates taken from InitLocation and InitSize.
            e.Graphics.ScaleTransform(DataManage.GetInstance().NowDispScaleInfo(this).nowScale, DataManage.GetInstance().NowDispScaleInfo(this).nowScale);

            // Horizontal line from x 10 to the right edge of the first box, drawn
            // DUSHLINE_DISTANCE (12) below the bottom of the mode selector to separate it from the
            // sixteen boxes.
            e.Graphics.DrawLine(p, 10, this.mPulseInputModeComboBox.InitLocation.Y + this.mPulseInputModeComboBox.InitSize.Height + Checkbox.DUSHLINE_DISTANCE, this.mComboBox[0].InitLocation.X + this.mComboBox[0].InitSize.Width, this.mPulseInputModeComboBox.InitLocation.Y + this.mPulseInputModeComboBox.InitSize.Height + Checkbox.DUSHLINE_DISTANCE);
            // Resets the transform so the scale does not carry over to later drawing on this
            // Graphics.
            e.Graphics.ResetTransform();
            p.Dispose();
        }

        /// <summary>
        /// ユーザ設定する時に使用するメソッド
        /// </summary>
        /// <param name="index">各インデックス番号</param>
        /// <param name="value">0: 選択なし 1: 選択肢</param>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        public void SetComboBoxSelectedIndex(int index, int value)
        {
            // Indexes 16 and above are ignored. Setting a box raises
            // CheckboxForm_SelectedIndexChanged, so outside a preset rewrite the mode selector
            // switches to the user setting.
            if (this.mComboBox.Length > index)
            {
                this.mComboBox[index].SelectedIndex = value;
            }
        }

        /// <summary>
        /// InitComponent  上部コンボボックスの初期化
        /// </summary>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private void InitComponent()
        {
            // Layout is suspended while the selectors are created and added, and resumed once at
            // the end without forcing a layout pass.
            this.SuspendLayout();

            // Entry order must match PulseInputModeList, because the mode handler switches on
            // SelectedIndex: entry 0 is mode 0 and the last entry, the user setting, is 10.
            string[] modeToStrArray = new string[]{
               String.Format(Properties.Resources.XPhaseMultipleOfX_CWCCWPlus_Format, Properties.Resources.Half, 1), 
               String.Format(Properties.Resources.XPhaseMultipleOfXMinus_Format, 1, 1), 
               String.Format(Properties.Resources.XPhaseMultipleOfXPlus_Format, 1, 2), 
               String.Format(Properties.Resources.XPhaseMultipleOfXMinus_Format, 1, 2), 
               Properties.Resources.CWCCWMinus, 
               String.Format(Properties.Resources.XPhaseMultipleOfXMinus_Format, 2, 1), 
               String.Format(Properties.Resources.XPhaseMultipleOfXPlus_Format, 2, 2), 
               String.Format(Properties.Resources.XPhaseMultipleOfXMinus_Format, 2, 2), 
               String.Format(Properties.Resources.XPhaseMultipleOfXPlus_Format, 2, 4), 
               String.Format(Properties.Resources.XPhaseMultipleOfXMinus_Format, 2, 4), 
               Properties.Resources.UserSetting};

            // Index 0 is Off and index 1 is On; ComboBoxInit and the preset modes rely on this
            // order.
            string[] onOff = new string[] { Properties.Resources.MonitorDataOff, Properties.Resources.MonitorDataOn};

            this.CreateLabel(Properties.Resources.PulseInputMode, PULSE_POS_X, PULSE_START_POS);
            // Starts at index 10, the user setting, so a new panel shows no preset.
            this.mPulseInputModeComboBox = CreateCustumComboBox(this, Properties.Resources.PulseInputMode, modeToStrArray, PULSE_INPUT_MODE_DEFAULT_VALUE, PULSE_POS_COMBOBOX_X, PULSE_START_POS);

            if (this.mPulseInputModeComboBox != null)
            {
                // The handler is attached only after the box has been created and sized to 240 by
                // 18.
                this.mPulseInputModeComboBox.Size = new System.Drawing.Size(PULSE_INPUT_MODE_SIZE_X, 18);
                this.mPulseInputModeComboBox.SelectedIndexChanged += new System.EventHandler(this.PulseInputModeComboBox_SelectedIndexChanged);
                this.Controls.Add(this.mPulseInputModeComboBox);
            }

            // Sixteen slots; the indexes the preset modes use (8 to 15) refer to this array.
            this.mComboBox = new CustumComboBox[COMBO_BOX_NUM];

            int pos = 0;
            // Labels are spaced 35 px apart starting at y 90: row 0 is at 90 and row 15 at 90 + 15
            // × 35 = 615. Rows 0 to 7 format a single condition and rows 8 to 15 a pair.
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 0, Properties.Resources.ARise), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 1, Properties.Resources.AFall), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 2, Properties.Resources.ALow), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 3, Properties.Resources.AHigh), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 4, Properties.Resources.BRise), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 5, Properties.Resources.BFall), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 6, Properties.Resources.BLow), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowSingle_Format, 7, Properties.Resources.BHigh), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 8, Properties.Resources.ARise, Properties.Resources.BLow), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 9, Properties.Resources.ARise, Properties.Resources.BHigh), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 10, Properties.Resources.AFall, Properties.Resources.BLow), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 11, Properties.Resources.AFall, Properties.Resources.BHigh), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 12, Properties.Resources.ALow, Properties.Resources.BRise), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 13, Properties.Resources.AHigh, Properties.Resources.BRise), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 14, Properties.Resources.ALow, Properties.Resources.BFall), POS_X, START_POS + (OFFSET_VAL * pos));
            pos++;
            this.CreateLabel(String.Format(Properties.Resources.RiseFallHighLowPair_Format, 15, Properties.Resources.AHigh, Properties.Resources.BFall), POS_X, START_POS + (OFFSET_VAL * pos));

            for (int i = 0; i < COMBO_BOX_NUM; i++)
            {
                // Each box sits at x 15 + 240 = 255, 4 px above its label row; box 3, for example,
                // is at y 90 − 4 + 3 × 35 = 191, and every box starts Off (index 0).
                this.mComboBox[i] = CreateCustumComboBox(this, GetLabelName(i + 1), onOff, COMBOBOX_NAME_DEFAULT_VALUE, POS_X + DISTANCE_FROM_LABEL, START_POS - 4 + (i * OFFSET_VAL));

                if (this.mComboBox[i] != null)
                {
                    this.mComboBox[i].Size = new System.Drawing.Size(COMBOBOX_SIZE_X, 18);
                    this.mComboBox[i].SelectedIndexChanged += new System.EventHandler(this.CheckboxForm_SelectedIndexChanged);
                    this.Controls.Add(this.mComboBox[i]);
                }
            }

            this.ResumeLayout(false);
        }

        /// <summary>
        /// ComboBoxを初期化する
        /// </summary>
        /// <created>2013/08/06</created>
        /// <changed>2013/08/06</changed>
        private void ComboBoxInit()
        {
            // Sets every box to Off, and each real change raises
            // CheckboxForm_SelectedIndexChanged; the only caller, the mode handler, raises
            // mPulseInputModeSetflg first so the mode selector does not switch.
            for (int i = 0; i < this.mComboBox.Length; i++)
            {
                this.mComboBox[i].SelectedIndex = 0;
            }
        }
    }
}
