/*
 * Builds an editing panel for an SSI encoder's data frame: two combo boxes (input data type and
 * parity) and six text boxes, each filled from a saved SsiEncoderInfoStruct and laid out in
 * labelled rows. When a text box is left, its Validating handler runs cross-field checks through
 * CheckEncoderResolution, CheckStartBitAndDataLength and CheckDataFrameLength. Each check re-reads
 * the current text of the boxes, shows a message box on a violation and returns false; the handler
 * then cancels, restores the box's BackupVal and raises its error flag. Accepted edits and combo
 * selections are passed to the owner through public events whose sender is the child control, not
 * this panel. EncoderType_Check and SetEncoderResolutionEnable zero and disable the fields that do
 * not apply to the chosen encoder type, and OnHandleDestroyed unhooks and disposes the children.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
	/// <summary>
	/// データ取得設定用ﾕｰｻﾞｰｺﾝﾄﾛｰﾙ
	/// </summary>
	public class DataFrameSetting : UnitsBaseUC
	{
        #region "Const"

        // コントロールの位置
        private const int CONTROL_POS_X = 170;
        /// <summary>
        /// Top of the first row. InitComponent places row k at CONTROL_POS_Y + 35 * k, so the eight
        /// rows sit at y = 40, 75, 110 and so on down to 285 for parity.
        /// </summary>
        private const int CONTROL_POS_Y = 40;

        // ラベルの文字列
        private const string INPUT_DATA_TYPE_LABEL = "Input Data Type";          //入力データ形式
        private const string DATA_FRAME_LENGTH_LABEL = "Data Frame Length";       //データフレーム長
        private const string MULTI_TURN_DATA_LENGTH_LABEL = "Multi Turn Data Length";  //マルチターンデータ長
        private const string MULTI_TURN_START_BIT_LABEL = "Multi Turn Start Bit";    //マルチターンスタートビット
        private const string ENCODER_RESOLUTION_LABEL = "Encoder Resolution";      //エンコーダ分解能数設定（CW+CCW）
        private const string SINGLE_TURN_DATA_LENGTH_LABEL = "Single Turn Data Length"; //シングルターンデータ長
        private const string SINGLE_TURN_START_BIT_LABEL = "Single Turn Start Bit";   //シングルターンスタートビット
        private const string PARITY_LABEL = "Parity";             //パリティ

        // テキストボックスの入力値範囲
        private const int DATA_FRAME_LENGTH_MIN_VALUE = 1;
        /// <summary>
        /// Each MIN/MAX pair is handed to CreateCustumTextBox for the matching box. The Validating
        /// handlers below test only the data frame minimum themselves; otherwise they check how the
        /// fields relate to each other.
        /// </summary>
        private const int DATA_FRAME_LENGTH_MAX_VALUE = 32;
        private const int MULTI_TURN_DATA_LENGTH_MIN_VALUE = 0;
        private const int MULTI_TURN_DATA_LENGTH_MAX_VALUE = 32;
        private const int MULTI_TURN_START_BIT_MIN_VALUE = 0;
        /// <summary>
        /// Start bits run from 0 to 31, one below the 32-bit frame maximum, so a start bit always
        /// names a position inside a full-size frame.
        /// </summary>
        private const int MULTI_TURN_START_BIT_MAX_VALUE = 31;
        private const int ENCODER_RESOLUTION_MIN_VALUE = 0;
        /// <summary>
        /// 4294967295 is the largest 32-bit unsigned value, which does not fit in an int, so this
        /// bound is a long.
        /// </summary>
        private const long ENCODER_RESOLUTION_MAX_VALUE = 4294967295;
        private const int SINGLE_TURN_DATA_LENGTH_MIN_VALUE = 0;
        private const int SINGLE_TURN_DATA_LENGTH_MAX_VALUE = 32;
        private const int SINGLE_TURN_START_BIT_MIN_VALUE = 0;
        private const int SINGLE_TURN_START_BIT_MAX_VALUE = 31;
        #endregion

        #region "Define"
        
        // ログ出力
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Child controls are built in InitComponent. A field stays null if the factory returns
		/// null, and several later methods test for null before use. The text boxes are public, so
		/// owners can reach them directly as well as through the wrapper properties below.
		/// </summary>
		private CustumComboBox mInputDataTypeCmbBox;
		public CustumTextBox mDataFrameLengthTxtBox;
		public CustumTextBox mMultiTurnDataLengthTxtBox;
		public CustumTextBox mMultiTurnStartBitTxtBox;
		public CustumTextBox mEncoderResolutionTxtBox;
		public CustumTextBox mSingleTurnDataLengthTxtBox;
		public CustumTextBox mSingleTurnStartBitTxtBox;
		private CustumComboBox mParityTypeCmbBox;	

        #region Delegate       

        /// <summary>
        /// Each delegate has the same shape as EventHandler. There is one per child control, so an
        /// owner can subscribe to a single field.
        /// </summary>
        public delegate void InputDataType_Changed_EventHandler(object sender, EventArgs e);
        public delegate void DataFrameLength_Validated_EventHandler(object sender, EventArgs e);
        public delegate void MultiTurnDataLength_Validated_EventHandler(object sender, EventArgs e);
        public delegate void MultiTurnStartBit_Validated_EventHandler(object sender, EventArgs e);
        public delegate void EncoderResolution_Validated_EventHandler(object sender, EventArgs e);
        public delegate void SingleTurnDataLength_Validated_EventHandler(object sender, EventArgs e);
        public delegate void SingleTurnStartBit_Validated_EventHandler(object sender, EventArgs e);
        public delegate void ParityType_Changed_EventHandler(object sender, EventArgs e);

        /// <summary>
        /// These events are raised from the private handlers further down, only after the child's
        /// own Validated or SelectedIndexChanged fires. The sender is the child control and e is
        /// passed on unchanged. WinForms raises Validated only after a Validating pass that was not
        /// cancelled.
        /// </summary>
        public event InputDataType_Changed_EventHandler InputDataTypeChanged;
        public event DataFrameLength_Validated_EventHandler DataFrameLengthValidated;
        public event MultiTurnDataLength_Validated_EventHandler MultiTurnDataLengthValidated;
        public event MultiTurnStartBit_Validated_EventHandler MultiTurnStartBitValidated;
        public event EncoderResolution_Validated_EventHandler EncoderResolutionValidated;
        public event SingleTurnDataLength_Validated_EventHandler SingleTurnDataLengthValidated;
        public event SingleTurnStartBit_Validated_EventHandler SingleTurnStartBitValidated;
        public event ParityType_Changed_EventHandler ParityTypeChanged;
        #endregion			//宣言

        #region エンコーダ

        /// <summary>
        /// 入力形式：0	ピュアバイナリ
        /// 		  1 グレーコード
        /// </summary>
        public int InputDataTypeCmbBox
        {
            // SelectedIndex follows the item order set in InitComponent: 0 is pure binary, 1 is
            // Gray code, and -1 means nothing is selected.
            get { return mInputDataTypeCmbBox.SelectedIndex; }
        }
        public CustumComboBox InputDataTypeCmbBoxPlace
        {
            // Returns the combo box itself, so callers can work with the control and not only read
            // its index.
            get { return mInputDataTypeCmbBox; }
        }

        /// <summary>
        /// データﾌﾚｰﾑ長：１～３２
        /// </summary>
        public bool DataFrameLengthTxtBox_ErrFlg
        {
            get
            {
                // Reads and writes the text box's own error flag. The Validating handler sets it
                // true on a failed check and keeps rejecting input while it stays true. Nothing in
                // this control sets it back to false.
                return mDataFrameLengthTxtBox.ErrFlg;
            }
            set
            {
                mDataFrameLengthTxtBox.ErrFlg = value;
            }
        }

        public string DataFrameLengthTxtBox
        {
            get
            {
                // Returns the raw text with no parsing. The 1 to 32 range comes from the limits
                // given to the box at creation, not from this getter.
                return mDataFrameLengthTxtBox.Text;
            }
        }

        /// <summary>
        /// マルチターンデータ長
        /// </summary>
        public bool MultiTurnDataLengthTxtBox_ErrFlg
        {
            get
            {
                // Same pass-through error flag as the data frame box;
                // MultiTurnDataLengthTxtBox_Validating sets it on any failed check.
                return mMultiTurnDataLengthTxtBox.ErrFlg;
            }
            set
            {
                mMultiTurnDataLengthTxtBox.ErrFlg = value;

            }
        }

        public string MultiTurnDataLengthTxtBox
        {
            get
            {
                return mMultiTurnDataLengthTxtBox.Text;
            }
        }

        public bool MultiTurnStartBitTxtBox_ErrFlg
        {
            get
            {
                // Set by MultiTurnStartBitTxtBox_Validating when start bit plus multi-turn length
                // exceeds the frame length.
                return mMultiTurnStartBitTxtBox.ErrFlg;
            }
            set
            {
                mMultiTurnStartBitTxtBox.ErrFlg = value;

            }
        }

        public string MultiTurnStartBitTxtBox
        {
            get
            {
                return mMultiTurnStartBitTxtBox.Text;
            }
        }

        /// <summary>
        /// １回転辺りのクロック数
        /// </summary>
        public bool EncoderResolutionTxtBox_ErrFlg
        {
            get
            {
                // Set by EncoderResolutionTxtBox_Validating when the resolution exceeds 2 to the
                // power of the single-turn length.
                return mEncoderResolutionTxtBox.ErrFlg;
            }
            set
            {
                mEncoderResolutionTxtBox.ErrFlg = value;
            }
        }

        public string EncoderResolutionTxtBox
        {
            get
            {
                // The text can hold values up to 4294967295, beyond the int range, so callers
                // should parse it as a 64-bit or unsigned 32-bit number.
                return mEncoderResolutionTxtBox.Text;
            } 
        }

        public bool SingleTurnDataLengthTxtBox_ErrFlg
        {
            get
            {
                // Set by SingleTurnDataLengthTxtBox_Validating after any of its three checks
                // fails.
                return mSingleTurnDataLengthTxtBox.ErrFlg;
            }
            set
            {
                mSingleTurnDataLengthTxtBox.ErrFlg = value;
            }
        }

        public string SingleTurnDataLengthTxtBox
        {
            get
            {
                return mSingleTurnDataLengthTxtBox.Text;
            }
        }

        public bool SingleTurnStartBitTxtBox_ErrFlg
        {
            get
            {
                // Set by SingleTurnStartBitTxtBox_Validating when start bit plus single-turn
                // length exceeds the frame length.
                return mSingleTurnStartBitTxtBox.ErrFlg;
            }
            set
            {
                mSingleTurnStartBitTxtBox.ErrFlg = value;
            }
        }

        public string SingleTurnStartBitTxtBox
        {
            get
            {
                return mSingleTurnStartBitTxtBox.Text;
            }
        }

        public int ParityTypeCmbBox
        {
            get
            {
                // Index order comes from InitComponent: 0 is none, 1 is even, 2 is odd, and -1
                // means nothing is selected.
                return mParityTypeCmbBox.SelectedIndex;
            }
        }
        public CustumComboBox ParityTypeCmbBoxPlace
        {
            get { return mParityTypeCmbBox; }
        }

        #endregion
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">回路構成パーツ種別</param>
        /// <param name="address">パーツ固有アドレス値</param>
        /// <param name="ad">ad</param>
        /// <param name="defName">回路構成パーツ定義名</param>
        /// <param name="title">回路構成パーツ設置名称</param>
        /// <param name="p">座標情報</param>
        /// <param name="sz">サイズ情報</param>
        /// <param name="ssiInfo">エンコーダ設定情報</param>
        public DataFrameSetting(UnitsKind kind, ushort address, int ad, string defName
					 , string title ,Point p , Size sz, SsiEncoderInfoStruct ssiInfo)
            : base(kind, address, ad, defName, title, p, sz,true)
        {
            // InitComponent also runs EncoderType_Check and SetEncoderResolutionEnable, so each
            // box's enabled state already matches ssiInfo.encoderType when the constructor
            // returns.
            InitComponent(ssiInfo);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            BackColor = SystemColors.GradientInactiveCaption;
            SetSelectBoxLocationInfo(p);
        }

        #region "Method"

        /// <summary>
        /// ハンドル破棄時の処理
        /// </summary>
        /// <param name="e">ハンドル破棄時のイベント引数</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Each handler is removed with a fresh delegate instance. This works because delegates
            // compare equal when their target and method match. Children are disposed before the
            // base call, and the null tests skip any control the factory did not create.
            if (mInputDataTypeCmbBox != null)
            {
                mInputDataTypeCmbBox.SelectedIndexChanged -= new System.EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
                mInputDataTypeCmbBox.Dispose();
            }

            if (mDataFrameLengthTxtBox != null)
            {
                mDataFrameLengthTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(DataFrameLengthTxtBox_Validating);
                mDataFrameLengthTxtBox.Validated -= new EventHandler(DataFrameLengthTxtBox_Validated);
                mDataFrameLengthTxtBox.Dispose();
            }

            if (mMultiTurnDataLengthTxtBox != null)
            {
                mMultiTurnDataLengthTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(MultiTurnDataLengthTxtBox_Validating);
                mMultiTurnDataLengthTxtBox.Validated -= new EventHandler(MultiTurnDataLengthTxtBox_Validated);
                mMultiTurnDataLengthTxtBox.Dispose();
            }

            if (mMultiTurnStartBitTxtBox != null)
            {
                mMultiTurnStartBitTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(MultiTurnStartBitTxtBox_Validating);
                mMultiTurnStartBitTxtBox.Validated -= new EventHandler(MultiTurnStartBitTxtBox_Validated);
                mMultiTurnStartBitTxtBox.Dispose();
            }
            if (mEncoderResolutionTxtBox != null)
            {
                mEncoderResolutionTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(EncoderResolutionTxtBox_Validating);
                mEncoderResolutionTxtBox.Validated -= new EventHandler(EncoderResolutionTxtBox_Validated);
                mEncoderResolutionTxtBox.Dispose();
            }
            if (mSingleTurnDataLengthTxtBox != null)
            {
                mSingleTurnDataLengthTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(SingleTurnDataLengthTxtBox_Validating);
                mSingleTurnDataLengthTxtBox.Validated -= new EventHandler(SingleTurnDataLengthTxtBox_Validated);
                mSingleTurnDataLengthTxtBox.Dispose();
            }
            if (mSingleTurnStartBitTxtBox != null)
            {
                mSingleTurnStartBitTxtBox.Validating -= new System.ComponentModel.CancelEventHandler(SingleTurnStartBitTxtBox_Validating);
                mSingleTurnStartBitTxtBox.Validated -= new EventHandler(SingleTurnStartBitTxtBox_Validated);
                mSingleTurnStartBitTxtBox.Dispose();
            }
            if (mParityTypeCmbBox != null)
            {
                mParityTypeCmbBox.SelectedIndexChanged -= new System.EventHandler(ParityTypeCmbBox_SelectedIndexChanged);
                mParityTypeCmbBox.Dispose();
            }
            base.OnHandleDestroyed(e);
        }

        #region イベント通知

        /// <summary>
        /// Forwards the change only when there is a subscriber. The combo box, not this panel, is
        /// passed as sender.
        /// </summary>
        private void InputDataTypeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InputDataTypeChanged != null)
            {
                InputDataTypeChanged(sender, e);
            }
        }

        //テキストボックスのイベント
        private void DataFrameLengthTxtBox_Validating(object sender, CancelEventArgs e)
        {
            // Parsing to Int64 avoids overflow on long digit strings. Text that does not parse
            // skips every check below, so only an error flag already set can reject it.
            Int64 val;
            if (Int64.TryParse(mDataFrameLengthTxtBox.Text, out val))
            {
                // Only the lower bound is tested here. A value below 1 is marked as an error and
                // cancels validation.
                if(val < DATA_FRAME_LENGTH_MIN_VALUE)
                {
                    mDataFrameLengthTxtBox.Text = DATA_FRAME_LENGTH_MIN_VALUE.ToString();
                    e.Cancel = true;
                    DataFrameLengthTxtBox_ErrFlg = true;
                }
                // Passing the multi-turn box as sender selects the multi-turn branch of
                // CheckStartBitAndDataLength. A new frame length is tested first against
                // multi-turn start bit plus length, then against the single-turn pair, then
                // against the sum of both data lengths. The else-if chain stops at the first
                // failure, so at most one message box appears. Example: a frame cut to 24 with
                // multi-turn start 12 and length 13 gives 25 > 24 and is rejected.
                if (CheckStartBitAndDataLength(mMultiTurnDataLengthTxtBox) == false)
                {
                    e.Cancel = true;
                    mDataFrameLengthTxtBox.Text = mDataFrameLengthTxtBox.BackupVal;
                    DataFrameLengthTxtBox_ErrFlg = true;
                }
                else if (CheckStartBitAndDataLength(mSingleTurnDataLengthTxtBox) == false)
                {
                    e.Cancel = true;
                    mDataFrameLengthTxtBox.Text = mDataFrameLengthTxtBox.BackupVal;
                    DataFrameLengthTxtBox_ErrFlg = true;
                }
                else if (CheckDataFrameLength() == false)
                {
                    e.Cancel = true;
                    mDataFrameLengthTxtBox.Text = mDataFrameLengthTxtBox.BackupVal;
                    DataFrameLengthTxtBox_ErrFlg = true;
                }
            }
            // The flag is sticky: once any check has set it, in this pass or an earlier one, every
            // later pass cancels and restores BackupVal again. If the parent AllCircuitUC reports
            // its context menu as open, CausesValidation is switched off on this box and the
            // cancel is undone. Focus can then leave with the restored text.
            if (DataFrameLengthTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mDataFrameLengthTxtBox.Text = mDataFrameLengthTxtBox.BackupVal;

                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mDataFrameLengthTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            // ValidationStatus records the final outcome of this pass: true means it was
            // cancelled.
            mDataFrameLengthTxtBox.ValidationStatus = e.Cancel;
        }

        /// <summary>
        /// Runs only after an uncancelled Validating. Subscribers therefore see either a value that
        /// passed the checks or a restored BackupVal let through while the context menu was open.
        /// </summary>
        private void DataFrameLengthTxtBox_Validated(object sender, EventArgs e)
        {
            if (DataFrameLengthValidated != null)
            {
                DataFrameLengthValidated(sender, e);
            }
        }
        private void MultiTurnDataLengthTxtBox_Validating(object sender, CancelEventArgs e)
        {
            // Sender is this box, so multi-turn start bit plus length is checked first, then the
            // sum of both data lengths against the frame. Example: with frame 25, single-turn
            // length 13 and multi-turn start 0, a multi-turn length of 12 passes both checks,
            // while 13 fails the sum check (26 > 25).
            if (CheckStartBitAndDataLength(sender) == false)
            {
                e.Cancel = true;
                mMultiTurnDataLengthTxtBox.Text = mMultiTurnDataLengthTxtBox.BackupVal;
                MultiTurnDataLengthTxtBox_ErrFlg = true;
            }
            else if (CheckDataFrameLength() == false)
            {
                e.Cancel = true;
                mMultiTurnDataLengthTxtBox.Text = mMultiTurnDataLengthTxtBox.BackupVal;
                MultiTurnDataLengthTxtBox_ErrFlg = true;
            }
            // This is the same escape as in the data frame handler. With the parent's context menu
            // open, validation is turned off on this box and focus may leave with the restored
            // text.
            if (MultiTurnDataLengthTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mMultiTurnDataLengthTxtBox.Text = mMultiTurnDataLengthTxtBox.BackupVal;
                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mMultiTurnDataLengthTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            // Stores true when this pass ended cancelled.
            mMultiTurnDataLengthTxtBox.ValidationStatus = e.Cancel;
        }
        private void MultiTurnDataLengthTxtBox_Validated(object sender, EventArgs e)
        {
            if (MultiTurnDataLengthValidated != null)
            {
                MultiTurnDataLengthValidated(sender, e);
            }
        }
        /// <summary>
        /// Only the start bit plus multi-turn length check applies. CheckDataFrameLength reads only
        /// the data lengths, so a start bit change cannot affect its result.
        /// </summary>
        private void MultiTurnStartBitTxtBox_Validating(object sender, CancelEventArgs e)
        {
            if (CheckStartBitAndDataLength(sender) == false)
            {
                e.Cancel = true;
                mMultiTurnStartBitTxtBox.Text = mMultiTurnStartBitTxtBox.BackupVal;
                MultiTurnStartBitTxtBox_ErrFlg = true;
            }
           
            // The sticky error flag rejects again even when the check above has just passed.
            if (MultiTurnStartBitTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mMultiTurnStartBitTxtBox.Text = mMultiTurnStartBitTxtBox.BackupVal;
                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mMultiTurnStartBitTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            mMultiTurnStartBitTxtBox.ValidationStatus = e.Cancel;
        }
        private void MultiTurnStartBitTxtBox_Validated(object sender, EventArgs e)
        {
            if (MultiTurnStartBitValidated != null)
            {
                MultiTurnStartBitValidated(sender, e);
            }
        }
        private void EncoderResolutionTxtBox_Validating(object sender, CancelEventArgs e)
        {
            // Only the resolution is compared, against 2 to the power of the single-turn length.
            // Start bits and frame length take no part.
            if (CheckEncoderResolution() == false)
            {
                e.Cancel = true;
                mEncoderResolutionTxtBox.Text = mEncoderResolutionTxtBox.BackupVal;
                EncoderResolutionTxtBox_ErrFlg = true;
            }
            // The context menu escape applies here too. The box keeps its BackupVal text, and
            // focus is allowed to leave.
            if (EncoderResolutionTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mEncoderResolutionTxtBox.Text = mEncoderResolutionTxtBox.BackupVal;

                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mEncoderResolutionTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            mEncoderResolutionTxtBox.ValidationStatus = e.Cancel;
        }
        private void EncoderResolutionTxtBox_Validated(object sender, EventArgs e)
        {
            if (EncoderResolutionValidated != null)
            {
                EncoderResolutionValidated(sender, e);
            }
        }
        private void SingleTurnDataLengthTxtBox_Validating(object sender, CancelEventArgs e)
        {
            // The resolution test comes first because shrinking the single-turn length lowers
            // 2^length. Example: with resolution 8192, a length of 13 gives 8192 and passes, while
            // 12 gives 4096 and fails. The start bit plus length check and the frame sum check
            // follow in that order, stopping at the first failure.
            if (CheckEncoderResolution() == false)
            {
                e.Cancel = true;
                mSingleTurnDataLengthTxtBox.Text = mSingleTurnDataLengthTxtBox.BackupVal;
                SingleTurnDataLengthTxtBox_ErrFlg = true;
            }
            else if (CheckStartBitAndDataLength(sender) == false)
            {
                e.Cancel = true;
                mSingleTurnDataLengthTxtBox.Text = mSingleTurnDataLengthTxtBox.BackupVal;
                SingleTurnDataLengthTxtBox_ErrFlg = true;
            }
            else if (CheckDataFrameLength() == false)
            {
                e.Cancel = true;
                mSingleTurnDataLengthTxtBox.Text = mSingleTurnDataLengthTxtBox.BackupVal;
                SingleTurnDataLengthTxtBox_ErrFlg = true;
            }
            if (SingleTurnDataLengthTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mSingleTurnDataLengthTxtBox.Text = mSingleTurnDataLengthTxtBox.BackupVal;
                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mSingleTurnDataLengthTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            mSingleTurnDataLengthTxtBox.ValidationStatus = e.Cancel;
        }
        private void SingleTurnDataLengthTxtBox_Validated(object sender, EventArgs e)
        {
            if (SingleTurnDataLengthValidated != null)
            {
                SingleTurnDataLengthValidated(sender, e);
            }
        }
        private void SingleTurnStartBitTxtBox_Validating(object sender, CancelEventArgs e)
        {
            // Sender is this box, which falls into the single-turn branch of
            // CheckStartBitAndDataLength. Single-turn start bit plus single-turn length must not
            // exceed the frame length.
            if (CheckStartBitAndDataLength(sender) == false)
            {
                e.Cancel = true;
                mSingleTurnStartBitTxtBox.Text = mSingleTurnStartBitTxtBox.BackupVal;
                SingleTurnStartBitTxtBox_ErrFlg = true;
            }
            if (SingleTurnStartBitTxtBox_ErrFlg)
            {
                e.Cancel = true;
                mSingleTurnStartBitTxtBox.Text = mSingleTurnStartBitTxtBox.BackupVal;

                AllCircuitUC par = ParentUC as AllCircuitUC;
                if (par != null)
                {
                    if (par.ContextMenuOn)
                    {
                        mSingleTurnStartBitTxtBox.CausesValidation = false;
                        e.Cancel = false;
                    }
                }
            }
            mSingleTurnStartBitTxtBox.ValidationStatus = e.Cancel;
        }
        private void SingleTurnStartBitTxtBox_Validated(object sender, EventArgs e)
        {
            if (SingleTurnStartBitValidated != null)
            {
                SingleTurnStartBitValidated(sender, e);
            }
        }
        /// <summary>
        /// Forwards parity changes only when there is a subscriber, with the combo box as sender.
        /// </summary>
        private void ParityTypeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ParityTypeChanged != null)
            {
                ParityTypeChanged(sender, e);
            }
        }
        #endregion

        /// <summary>
        /// Encoder type check
        /// </summary>
        /// <param name="encoderType"> 0 : Single Turn
        ///                            1 : Multi Turn</param>
        public void EncoderType_Check(int encoderType)
        {
            // For a multi-turn encoder the single-turn start bit is forced to 0 and disabled,
            // while both multi-turn boxes are enabled. Any other type forces both multi-turn boxes
            // to 0 and disables them, while the single-turn start bit is enabled.
            if (encoderType == (int)SsiEncoderType.MultiTurn)
            {
                if(mSingleTurnStartBitTxtBox != null)
                {
                    // The box is focused, set to 0 and then left. Leaving it lets WinForms run its
                    // Validating and Validated handlers on the new value before it is disabled, so
                    // owners receive the zero through the usual events. Focus has no effect while
                    // the control cannot take focus, for example before the panel is shown.
                    mSingleTurnStartBitTxtBox.Focus(); 
                    mSingleTurnStartBitTxtBox.Text = 0.ToString();
                    mSingleTurnStartBitTxtBox.SelectNextControl(ActiveControl, true, false, true, true);
                    mSingleTurnStartBitTxtBox.Enabled = false;
                }
                if(mMultiTurnDataLengthTxtBox != null)
                {
                    mMultiTurnDataLengthTxtBox.Enabled = true; 
                }
                if(mMultiTurnStartBitTxtBox != null)
                {
                    mMultiTurnStartBitTxtBox.Enabled = true; 
                }
            }
            else
            {
                if (mMultiTurnDataLengthTxtBox != null)
                {
                    mMultiTurnDataLengthTxtBox.Focus();
                    // Zeroing both multi-turn fields takes them out of the limit checks: 0 + 0
                    // never exceeds any frame length, and a zero multi-turn length adds nothing to
                    // the data length sum.
                    mMultiTurnDataLengthTxtBox.Text = 0.ToString();
                    mMultiTurnDataLengthTxtBox.SelectNextControl(ActiveControl, true, false, true, true);
                    mMultiTurnDataLengthTxtBox.Enabled = false;
                }
                if (mMultiTurnStartBitTxtBox != null)
                {
                    mMultiTurnStartBitTxtBox.Focus();
                    mMultiTurnStartBitTxtBox.Text = 0.ToString();
                    mMultiTurnStartBitTxtBox.SelectNextControl(ActiveControl, true, false, true, true);
                    mMultiTurnStartBitTxtBox.Enabled = false;
                }
                if (mSingleTurnStartBitTxtBox != null)
                {
                    mSingleTurnStartBitTxtBox.Enabled = true;
                }
            }
            // Ends by moving focus on within the panel, starting from the panel itself, searching
            // nested controls and wrapping around.
            SelectNextControl(this, true, false, true, true);
        }
        /// <summary>
        /// Encoder Resolutionテキストボックス活性状態設定
        /// </summary>
        /// <param name="encoderType">エンコーダ種別</param>
        public void SetEncoderResolutionEnable(int encoderType)
        {
            // Index 1 of the input data type combo is Gray code, matching the item order built in
            // InitComponent.
            int grayCode = 1;
            if (mEncoderResolutionTxtBox != null)
            {
                // A multi-turn encoder with Gray code input gets a resolution of 0 and a disabled
                // box. A value of 0 also makes CheckEncoderResolution skip its comparison. Any
                // other combination re-enables the box and keeps its current text.
                if (encoderType == (int)SsiEncoderType.MultiTurn &&
                    mInputDataTypeCmbBox.SelectedIndex == grayCode)
                {
                    mEncoderResolutionTxtBox.Focus();
                    mEncoderResolutionTxtBox.Text = 0.ToString();
                    mEncoderResolutionTxtBox.SelectNextControl(ActiveControl, true, false, true, true);
                    mEncoderResolutionTxtBox.Enabled = false;
                }
                else
                {
                    mEncoderResolutionTxtBox.Enabled = true;
                }
            }
        }
        /// <summary>
        /// コントロールにフォーカスをセットする
        /// </summary>
        /// <param name="name">コントロール名</param>
        public void SetFocus(string name)
        {
            // Compares the requested name with each text box's Name in field order and focuses the
            // first match. The combo boxes are not searched, and an unknown name does nothing.
            // Every text box must already exist, because each Name is read directly.
            if (mDataFrameLengthTxtBox.Name.Equals(name))
            {
                mDataFrameLengthTxtBox.Focus();
            }
            else if (mMultiTurnDataLengthTxtBox.Name.Equals(name))
            {
                mMultiTurnDataLengthTxtBox.Focus();
            }
            else if (mMultiTurnStartBitTxtBox.Name.Equals(name))
            {
                mMultiTurnStartBitTxtBox.Focus();
            }
            else if (mEncoderResolutionTxtBox.Name.Equals(name))
            {
                mEncoderResolutionTxtBox.Focus();
            }
            else if (mSingleTurnDataLengthTxtBox.Name.Equals(name))
            {
                mSingleTurnDataLengthTxtBox.Focus();
            }
            else if (mSingleTurnStartBitTxtBox.Name.Equals(name))
            {
                mSingleTurnStartBitTxtBox.Focus();
            }
        }
        #region コントロール初期化

        private void InitComponent(SsiEncoderInfoStruct ssiInfo)
        {
            // items is reused for both combo boxes. pos counts rows, so each label and its control
            // share y = CONTROL_POS_Y + 35 * pos, with labels at x = 7 and controls at x = 177.
            string[] items;
            int pos = 0;

            // Layout is suspended while the eight rows are added, then resumed at the end without
            // forcing a layout pass.
            this.SuspendLayout();

            // 入力データ形式
            CreateLabel(Properties.Resources.InputDataType, 7, CONTROL_POS_Y + 35 * pos);
            // Item order fixes the index meaning: 0 is pure binary and 1 is Gray code.
            // ssiInfo.inputDataType is passed as the initial choice.
            items = new string[] { Properties.Resources.PureBinary, Properties.Resources.GrayCode };

            mInputDataTypeCmbBox = CreateCustumComboBox(this, Properties.Resources.InputDataType, items, 
                                    ssiInfo.inputDataType, 177, CONTROL_POS_Y + 35 * pos);
            // The combo box is hooked up and added only if the factory returned one.
            if (mInputDataTypeCmbBox != null)
            {
                this.mInputDataTypeCmbBox.SelectedIndexChanged += new System.EventHandler(this.InputDataTypeCmbBox_SelectedIndexChanged);
                this.Controls.Add(mInputDataTypeCmbBox);
            }

            // データフレーム長
            pos++;
            CreateLabel(Properties.Resources.DataFrameLength, 7, CONTROL_POS_Y + 35 * pos);

            // The minimum, maximum and saved value go to the factory. The Text is then set again
            // from ssiInfo before the Validating and Validated handlers are attached and the box
            // is added to Controls.
            mDataFrameLengthTxtBox = CreateCustumTextBox(this, Properties.Resources.DataFrameLength,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                DATA_FRAME_LENGTH_MIN_VALUE, DATA_FRAME_LENGTH_MAX_VALUE, (int)ssiInfo.dataFrameLength);

            if (mDataFrameLengthTxtBox != null)
            {
                mDataFrameLengthTxtBox.Text = ssiInfo.dataFrameLength.ToString();
                mDataFrameLengthTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.DataFrameLengthTxtBox_Validating);
                mDataFrameLengthTxtBox.Validated += new System.EventHandler(this.DataFrameLengthTxtBox_Validated);
                Controls.Add(mDataFrameLengthTxtBox);
            }

            // マルチターンデータ長
            pos++;
            CreateLabel(Properties.Resources.MultiTurnDataLength, 7, CONTROL_POS_Y + 35 * pos);

            // The multi-turn length row follows the same pattern, with limits 0 to 32.
            mMultiTurnDataLengthTxtBox = CreateCustumTextBox(this, Properties.Resources.MultiTurnDataLength,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                MULTI_TURN_DATA_LENGTH_MIN_VALUE, MULTI_TURN_DATA_LENGTH_MAX_VALUE, (int)ssiInfo.multiTurnDataLength);
            if (mMultiTurnDataLengthTxtBox != null)
            {
                mMultiTurnDataLengthTxtBox.Text = ssiInfo.multiTurnDataLength.ToString();
                mMultiTurnDataLengthTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.MultiTurnDataLengthTxtBox_Validating);
                mMultiTurnDataLengthTxtBox.Validated += new System.EventHandler(this.MultiTurnDataLengthTxtBox_Validated);
                Controls.Add(mMultiTurnDataLengthTxtBox);
            }

            // マルチターンスタートビット
            pos++;
            CreateLabel(Properties.Resources.MultiTurnStartBit, 7, CONTROL_POS_Y + 35 * pos);

            mMultiTurnStartBitTxtBox = CreateCustumTextBox(this, Properties.Resources.MultiTurnStartBit,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                MULTI_TURN_START_BIT_MIN_VALUE, MULTI_TURN_START_BIT_MAX_VALUE, (int)ssiInfo.multiTurnStartBit);
            if (mMultiTurnStartBitTxtBox != null)
            {
                mMultiTurnStartBitTxtBox.Text = ssiInfo.multiTurnStartBit.ToString();
                mMultiTurnStartBitTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.MultiTurnStartBitTxtBox_Validating);
                mMultiTurnStartBitTxtBox.Validated += new System.EventHandler(this.MultiTurnStartBitTxtBox_Validated);
                Controls.Add(mMultiTurnStartBitTxtBox);
            }

            // エンコーダ分解能数設定（CW+CCW）
            pos++;
            CreateLabel(Properties.Resources.EncoderResolution, 7, CONTROL_POS_Y + 35 * pos);

            mEncoderResolutionTxtBox = CreateCustumTextBox(this, Properties.Resources.EncoderResolution,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                ENCODER_RESOLUTION_MIN_VALUE, ENCODER_RESOLUTION_MAX_VALUE, (int)ssiInfo.encoderResolution);
            if (mEncoderResolutionTxtBox != null)
            {
                mEncoderResolutionTxtBox.Text = ssiInfo.encoderResolution.ToString();
                mEncoderResolutionTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.EncoderResolutionTxtBox_Validating);
                mEncoderResolutionTxtBox.Validated += new System.EventHandler(this.EncoderResolutionTxtBox_Validated);
                Controls.Add(mEncoderResolutionTxtBox);
            }

            // シングルターンデータ長
            pos++;
            CreateLabel(Properties.Resources.SingleTurnDataLength, 7, CONTROL_POS_Y + 35 * pos);

            mSingleTurnDataLengthTxtBox = CreateCustumTextBox(this, Properties.Resources.SingleTurnDataLength,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                SINGLE_TURN_DATA_LENGTH_MIN_VALUE, SINGLE_TURN_DATA_LENGTH_MAX_VALUE, (int)ssiInfo.singleTurnDataLength);
            if (mSingleTurnDataLengthTxtBox != null)
            {
                mSingleTurnDataLengthTxtBox.Text = ssiInfo.singleTurnDataLength.ToString();
                mSingleTurnDataLengthTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.SingleTurnDataLengthTxtBox_Validating);
                mSingleTurnDataLengthTxtBox.Validated += new System.EventHandler(this.SingleTurnDataLengthTxtBox_Validated);
                Controls.Add(mSingleTurnDataLengthTxtBox);
            }

            // シングルターンスタートビット
            pos++;
            CreateLabel(Properties.Resources.SingleTurnStartBit, 7, CONTROL_POS_Y + 35 * pos);

            mSingleTurnStartBitTxtBox = CreateCustumTextBox(this, Properties.Resources.SingleTurnStartBit,
                TextBoxType.Normal, new Point(177, CONTROL_POS_Y + 35 * pos),
                SINGLE_TURN_START_BIT_MIN_VALUE, SINGLE_TURN_START_BIT_MAX_VALUE, (int)ssiInfo.singleTurnStartBit);
            if (mSingleTurnStartBitTxtBox != null)
            {
                mSingleTurnStartBitTxtBox.Text = ssiInfo.singleTurnStartBit.ToString();
                mSingleTurnStartBitTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.SingleTurnStartBitTxtBox_Validating);
                mSingleTurnStartBitTxtBox.Validated += new System.EventHandler(this.SingleTurnStartBitTxtBox_Validated);
                Controls.Add(mSingleTurnStartBitTxtBox);
            }

            // パリティ
            pos++;
            CreateLabel(Properties.Resources.Parity, 7, CONTROL_POS_Y + 35 * pos);
            // Parity item order fixes the index meaning: 0 is none, 1 is even, 2 is odd.
            items = new string[] { Properties.Resources.None, Properties.Resources.Even, Properties.Resources.Odd };

            mParityTypeCmbBox = CreateCustumComboBox(this, Properties.Resources.Parity, items,
                                    ssiInfo.parity, 177, CONTROL_POS_Y + 35 * pos);
            if (mParityTypeCmbBox != null)
            {
                this.mParityTypeCmbBox.SelectedIndexChanged +=
                    new System.EventHandler(this.ParityTypeCmbBox_SelectedIndexChanged);
                this.Controls.Add(mParityTypeCmbBox);
            }

            // エンコーダ種別によるテキストボックスの活性状態設定
            EncoderType_Check(ssiInfo.encoderType);

            // Runs after every control exists and after EncoderType_Check, because it reads the
            // input data type combo to decide whether the resolution box is zeroed.
            SetEncoderResolutionEnable(ssiInfo.encoderType);

            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// エンコーダ分解能数設定（CW+CCW）＞シングルターンデータ長
        /// チェック
        /// </summary>
        /// <returns>true : 正常/false：異常</returns>
        private bool CheckEncoderResolution()
        {
            // Starts false, so a conversion failure caught below rejects the input without a
            // message box.
            bool retVal = false;
            try
            {
                // エンコーダ分解能数設定（CW+CCW）
                UInt64 encoderResolutionMax = Convert.ToUInt64(mEncoderResolutionTxtBox.Text);

                // シングルターンデータ長
                UInt64 singleTurnDataLength = Convert.ToUInt64(mSingleTurnDataLengthTxtBox.Text);

                // シングルターンデータ長で表せる値の数
                double singleTurnMax = Math.Pow(2, singleTurnDataLength);

                // 0の場合はチェックしない
                if (encoderResolutionMax != 0)
                {
                    // エンコーダ分解能数設定値 ＞ 1回転辺りのクロック数XXXビット
                    if (encoderResolutionMax > singleTurnMax)
                    {
                        // Reached only when a non-zero resolution exceeds 2^single-turn length;
                        // the comparison promotes the UInt64 to double. Example: a length of 12
                        // gives 4096, so a resolution of 4096 passes and 5000 shows this message
                        // and fails. A resolution of 0 never gets here.
                        MessageBox.Show(this,
                                        Properties.Resources.EncoderResolutionCheckMsg,
                                        ConstClass.APPLICATION_NAME,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        retVal = false;
                    }
                    else
                    {
                        retVal = true;
                    }
                }
                else
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Empty, non-numeric, negative or oversized text makes Convert throw. The warning
                // is logged and false is returned, so the calling handler restores BackupVal.
                Logger.Warn(ex.Message);
            }
            return retVal;
        }

        /// <summary>
        /// スタートビットとデータ長
        /// チェック
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <returns>true : 正常/false：異常</returns>
        private bool CheckStartBitAndDataLength(object sender)
        {
            // Starts false, so a conversion failure rejects the input without showing a message.
            bool retVal = false;
            try
            {
                // データフレーム長
                ushort dataFrameLength = Convert.ToUInt16(mDataFrameLengthTxtBox.Text);
                // マルチターンデータ長
                // シングルターンデータ長
                UInt16 dataLength;
                UInt16 startBit;
                // The sender picks the pair to test. Either multi-turn box selects the multi-turn
                // start bit and length. Anything else, including the data frame and single-turn
                // boxes, selects the single-turn pair. The ushort values are added as int, so the
                // sum cannot wrap.
                if (sender == mMultiTurnDataLengthTxtBox || 
                    sender == mMultiTurnStartBitTxtBox)
                {
                    // マルチターンデータ長
                    dataLength = Convert.ToUInt16(mMultiTurnDataLengthTxtBox.Text);

                    // マルチターンスタートビット
                    startBit = Convert.ToUInt16(mMultiTurnStartBitTxtBox.Text);

                    // データフレーム長 ＜ マルチターンデータ長 ＋ マルチターンスタートビット
                    if (dataFrameLength < (startBit + dataLength))
                    {
                        // Example: frame 25 with start bit 12 and length 13 gives 25 and passes. A
                        // length of 14 gives 26 > 25 and lands here.
                        MessageBox.Show(this,
                                        Properties.Resources.MultiTurnStartBitAndDataLengthCheckMsg,
                                        ConstClass.APPLICATION_NAME,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        retVal = false;
                    }
                    else
                    {
                        retVal = true;
                    }
                }
                else
                {
                    // シングルターンデータ長
                    dataLength = Convert.ToUInt16(mSingleTurnDataLengthTxtBox.Text);
                    // シングルターンスタートビット
                    startBit = Convert.ToUInt16(mSingleTurnStartBitTxtBox.Text);
                    // データフレーム長 ＜ シングルターンデータ長 ＋ シングルターンスタートビット
                    if (dataFrameLength < (startBit + dataLength))
                    {
                        // The single-turn pair follows the same rule. Example: frame 16 with start
                        // bit 4 and length 13 gives 17 > 16.
                        MessageBox.Show(this,
                                        Properties.Resources.SingleTurnStartBitAndDataLengthCheckMsg,
                                        ConstClass.APPLICATION_NAME,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        retVal = false;
                    }
                    else
                    {
                        retVal = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any text that fails to convert, in any of the three boxes read, is logged here
                // and leaves retVal false.
                Logger.Warn(ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// データフレームの長さ＞シングルターンデータ長やマルチターンデータ長
        /// チェック
        /// </summary>
        /// <returns>true : 正常/false：異常</returns>
        private bool CheckDataFrameLength()
        {
            // Starts false, so a conversion failure rejects the input without showing a message.
            bool retVal = false;
            try
            {
                // データフレーム長
                ushort dataFrameLength = Convert.ToUInt16(mDataFrameLengthTxtBox.Text);
                // マルチターンデータ長
                ushort multiTurnDataLength = Convert.ToUInt16(mMultiTurnDataLengthTxtBox.Text);
                // シングルターンデータ長
                ushort singleTurnDataLength = Convert.ToUInt16(mSingleTurnDataLengthTxtBox.Text);
                // データフレーム長 ＜ シングルターンデータ長＋マルチターンデータ長
                if (dataFrameLength < (singleTurnDataLength + multiTurnDataLength))
                {
                    // Both data lengths must fit in the frame together. Example: frame 25 with
                    // single-turn 13 and multi-turn 12 passes, while 13 and 13 sum to 26 and land
                    // here. Start bits play no part in this check.
                    MessageBox.Show(this,
                                    Properties.Resources.DataFrameLengthCheckMsg,
                                    ConstClass.APPLICATION_NAME,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // Conversion failures are logged and leave retVal false, so the calling handler
                // cancels and restores BackupVal.
                Logger.Warn(ex.Message);
            }
            return retVal;
        }
        #endregion		//メソッド
    }
}
