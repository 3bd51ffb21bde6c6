using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MX3000UnitData = FlexUnitTool;
using UnitsDataMng = FlexUnitTool;

namespace FlexUnitTool
{
    public class Compare2 : UnitsBaseUC
    {
        #region 定数定義
        /// <summary>出力0ラベル</summary>
        private const string OUTPUT0_LABEL = "Input {0} Value A";
        /// <summary>出力1ラベル</summary>
        private const string OUTPUT1_LABEL = "Input {0} Value B";

        /// <summary>出力0ラベル</summary>
        private const string RANGE_OUTPUT0_LABEL = "Value A　<=　Input　<=　Value B";
        /// <summary>出力1ラベル</summary>
        private const string RANGE_OUTPUT1_LABEL = "Input < Value A　, Value B < Input";

        /// <summary>比較条件ラベル</summary>
        private const string CONDITION_LABEL = "Condition";
        /// <summary>比較モードそのAラベル</summary>
        private const string COMPARE_MODEA_LABEL = "Compare Mode A";
        /// <summary>比較モードそのBラベル</summary>
        private const string COMPARE_MODEB_LABEL = "Compare Mode B";
        /// <summary>比較値AラベルラベルA</summary>
        private const string COMPARE_VALUEA_LABEL = "Value A";
        /// <summary>比較値AラベルラベルB</summary>
        private const string COMPARE_VALUEB_LABEL = "Value B";

        /// <summary>比較条件コンボボックスの既定値</summary>
        private const int CONDITION_COMBBOX_CREATE_DEFAULT = 0;
        /// <summary>比較モードコンボボックスの既定値</summary>
        private const int COMPARE_MODE_COMBBOX_CREATE_DEFAULT = 0;
        /// <summary>比較値ボックスの既定値</summary>
        private const int COMPARE_VALUE_TEXTBOX_DEFAULT_VALUE = 0;

        /// <summary>出力ラベル横サイズ</summary>
        private const int OUT_CONNECTOR_LABE_SIZE_X = 250;
        /// <summary>出力ラベル縦サイズ</summary>
        private const int OUT_CONNECTOR_LABE_SIZE_Y = 18;
        private const int COMPARE_SIZE_X = 85;
        private const int COMPARE_VALUE_LABEL_POS_X = 55;
        private const int CONTROL_POS_X = 120;
        private const int USER_ADDRESS_POS_X = 10;

        // 点線
        private const float DUSHLINE_WIDTH = 1.5f;
        private const float DUSHLINE_LENGTH = 9f;
        private const float DUSHLINE_SPACE = 5f;
        private const int DUSHLINE_DISTANCE = 5;
        #endregion

        #region メンバー変数
        /// <summary>変更前アンドゥ・リドゥ用テキストボックス「Name」保持用変数</summary>
        private string mUndoRedoTextBox;
        /// <summary>出力0ラベル</summary>
        private CustomLabel mOutput0Label;
        /// <summary>出力1ラベル</summary>
        private CustomLabel mOutput1Label;
        /// <summary>比較動作コンボボックス</summary>
        private CustumComboBox mConditionCmbBox;
        /// <summary>比較モードコンボボックスA</summary>
        private CustumComboBox mCompareModeACmbBox;
        /// <summary>比較モードコンボボックスB</summary>
        private CustumComboBox mCompareModeBCmbBox;
        /// <summary>比較値テキストボックスA</summary>
        private CustumTextBox mCompareValueATextBox;
        /// <summary>比較値テキストボックスB</summary>
        private CustumTextBox mCompareValueBTextBox;
        /// <summary>比較値テキストボックスAユーザー番地</summary>
        public CustumTextBox CompareValueAUnitAddress;
        /// <summary>比較値テキストボックスBユーザー番地</summary>
        public CustumTextBox CompareValueBUnitAddress;

        /// <summary>カウンタ種類</summary>
        private CounterKind mMyCounterSubKind;
        
        
        /// <summary>対応するカウンタ時間計測のAD番号</summary>
        private int mCounterTimerAD;
        
        /// <summary>比較情報</summary>
        private MX3000UnitData.CompareInfoStruct mCompareInfo;
        #endregion

        #region プロパティ
        /// <summary>
        /// 比較条件をReturnで取得、Parameterで設定します
        /// </summary>
        public ushort ConditionCmbBox
        {
            get { return (ushort)this.mConditionCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < this.mConditionCmbBox.Items.Count)
                {
                    this.mConditionCmbBox.SelectedIndex = value;
                }
                else
                {
                    this.mConditionCmbBox.SelectedIndex = (int)MX3000UnitData.Compare2.CompareConditionValueNo.EqualCompare;
                }
            }
        }

        /// <summary>
        /// 比較モードAをReturnで取得、Parameterで設定します
        /// </summary>
        public int CompareModeACmbBox
        {
            get { return this.mCompareModeACmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < this.mCompareModeACmbBox.Items.Count)
                {
                    this.mCompareModeACmbBox.SelectedIndex = value;
                }
                else
                {
                    this.mCompareModeACmbBox.SelectedIndex = (int)CompareModeSetValue.Nothing;
                }
            }
        }

        /// <summary>
        /// 比較モードBをReturnで取得、Parameterで設定します
        /// </summary>
        public int CompareModeBCmbBox
        {
            get { return this.mCompareModeBCmbBox.SelectedIndex; }
            set
            {
                if (value >= 0 && value < this.mCompareModeBCmbBox.Items.Count)
                {
                    this.mCompareModeBCmbBox.SelectedIndex = value;
                }
                else
                {
                    this.mCompareModeBCmbBox.SelectedIndex = (int)CompareModeSetValue.Nothing;
                }
            }
        }

        /// <summary>
        /// 比較値AをReturnで取得、Parameterで設定します
        /// </summary>
        public string CompareValueATextBox
        {
            get { return this.mCompareValueATextBox.Text; }
            set
            {
                this.mCompareValueATextBox.Select();
                this.mCompareValueATextBox.Text = value;
                Control next = this.GetNextControl(this.ActiveControl, true);
                if(next != null)
                    next.Select();
                else
                {
                    Control back = this.GetNextControl(this.ActiveControl, false);
                    if (back != null)
                        back.Select();
                }
            }
        }

        /// <summary>
        /// 比較値BをReturnで取得、Parameterで設定します
        /// </summary>
        public string CompareValueBTextBox
        {
            get { return this.mCompareValueBTextBox.Text; }
            set
            {
                this.mCompareValueBTextBox.Select();
                this.mCompareValueBTextBox.Text = value;
                Control next = this.GetNextControl(this.ActiveControl, true);
                if(next != null)
                    next.Select();
                else
                {
                    Control back = this.GetNextControl(this.ActiveControl, false);
                    if (back != null)
                        back.Select();
                }
            }
        }
        
        /// <summary>
        /// カウンタの種類
        /// </summary>
        public CounterKind MyCounterSubKind
        {
            get { return this.mMyCounterSubKind; }
        }

        /// <summary>
        /// カウンタ時間計測のAD番号
        /// </summary>
        public int CounterTimerAD
        {
            get { return this.mCounterTimerAD; }
        }

        /// <summary>
        /// 比較情報
        /// </summary>
        public MX3000UnitData.CompareInfoStruct CompareInfo
        {
            get
            {
                return this.mCompareInfo;
            }
            set
            {
                this.mCompareInfo = value;
                if (this.mConditionCmbBox != null)
                {
                    if (value.condition >= 0 && value.condition < this.mConditionCmbBox.Items.Count)
                    {
                        this.mConditionCmbBox.SelectedIndex = value.condition;
                    }
                    else
                    {
                        this.mConditionCmbBox.SelectedIndex = (int)MX3000UnitData.Compare2.CompareConditionValueNo.EqualCompare;
                    }
                }
            }
        }
        #endregion

        #region 列挙体

        /// <summary>
        /// アンドゥ・リドゥ用メンバー変数
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;
            public int mCondition;
            public int CompareModeA;
            public string mCompareValueA;
            public string mCompareValueAUnitAddress;
            public int CompareModeB;
            public string mCompareValueB;
            public string mCompareValueBUnitAddress;

            public UndoRedoInfo(Compare2 unit)
            {
                this.baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(this.baseUndoRedo);
                //　ユニットサイズをボタン分下げて保存
                this.baseUndoRedo.mSize = new Size(this.baseUndoRedo.mSize.Width - 40, this.baseUndoRedo.mSize.Height);
            }
        }

        /// <summary>
        /// 比較条件(CompareInfoStruct.condition の値)
        /// </summary>
        public enum CompareConditionValueNo : ushort
        {
            EqualCompare = 0,
            RangeCompare = 1,
        }

        /// <summary>
        /// 比較条件(旧版ユニットが扱えない条件の判定に使う)
        /// </summary>
        public enum Condition : ushort
        {
            EQUAL = CompareConditionValueNo.EqualCompare,
            HIGH_OR_EQUAL = CompareConditionValueNo.RangeCompare,
        }

        /// <summary>
        /// 比較モードのFPGA設定値
        /// </summary>
        public enum CompareModeValueNo : ushort
        {
            Nothing = 0,
            EqualCompare = 1,
            GreaterCompare = 2,
            LessCompare = 3,
            GreaterEqualCompare = 4,
            LessEqualCompare = 5,
            NotEqualCompare = 6,
        }

        /// <summary>
        /// 比較モード
        /// </summary>
        private enum CompareModeSetValue : int
        {
            /// <summary>なし</summary>
            Nothing = 0,
            /// <summary>＝</summary>
            Equal = 1,
            /// <summary>＞</summary>
            GreaterThan = 2,
            /// <summary>＜</summary>
            LessThan = 3,
            /// <summary>≧</summary>
            GreaterThanOrEqual = 4,
            /// <summary>≦</summary>
            LessThanOrEqual = 5,
            /// <summary>≠</summary>
            NotEqual = 6,
        }

        #region 16ビット
        private enum m16bitMyAddressListIndex
        {
            add__46add__C6 = 0,
            add__4Aadd__CA = 1,
            add__208add__20A = 2,
            add__20Cadd__20E = 3,
        }
        #endregion
        #region 32ビット
        private enum m32bitMyAddressListIndex
        {
            add__46 = 0,
            add__4A = 1,
            add__C6 = 2,
            add__CA = 3,
            add__208 = 4,
            add__20A = 5,
            add__20C = 6,
            add__20E = 7,
        }
        #endregion
        #endregion

        /// <summary>
        /// ログ
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        #region 公開メソッド
        /// <summary>
        /// Compare2_Form
        /// </summary>
        /// <param name="kind">ユニット分類</param>
        /// <param name="address">開始番地</param>
        /// <param name="ad">ユニット番地</param>
        /// <param name="defName">デフォルトユニット名</param>
        /// <param name="title">表示ユニット名</param>
        /// <param name="p">表示位置</param>
        /// <param name="sz">ユニットサイズ</param>
        public Compare2(CounterUnitsKind kind, CounterKind counterKind, ushort address, int timerAd, int ad, string defName, string title, System.Drawing.Point p, System.Drawing.Size sz)
            : base(kind, address, ad, defName, title, p, sz, false)
        {
            this.SuspendLayout();

            //　カウンタ種類
            this.mMyCounterSubKind = counterKind;
            this.mCounterTimerAD = timerAd;
            int i = 0;
            string[] compareCondition = new string[] 
            {
                Properties.Resources.Coincidence,   //一致
                Properties.Resources.Range          //範囲
            };
            string[] compareMode = new string[]
            {
                "",
                Properties.Resources.Equal,             //＝
                Properties.Resources.Greater,           //＞
                Properties.Resources.Less,              //＜
                Properties.Resources.GreaterOrEqual,    //≧
                Properties.Resources.LessOrEqual,       //≦
                Properties.Resources.NotEqual           //≠
            };

            //　端子追加
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString(),
                Properties.Resources.Input, new Point(0, 30 + 35 * i), new Color[] { ConnectorUC.ColorNo006, ConnectorUC.ColorNo006 });
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString(),
                string.Format(Properties.Resources.Output_Format, 0), new Point(Width - 20, 30 + 30 * i), new Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });
            ConnectorUC tempConn = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString());
            if (tempConn != null)
            {
                tempConn.LabelVisible = false;
            }
            i++;
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output1.ToString(),
                string.Format(Properties.Resources.Output_Format, 1), new Point(Width - 20, 30 + 30 * i), new Color[] { ConnectorUC.ColorNo007, ConnectorUC.ColorNo007 });
            tempConn = GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output1.ToString());
            if (tempConn != null)
            {
                tempConn.LabelVisible = false;
            }
            i++;

            //　比較条件の作成
            CreateLabel(Properties.Resources.Condition, 27, 30 + 35 * i);
            mConditionCmbBox = CreateCustumComboBox(this, CONDITION_LABEL, compareCondition, CONDITION_COMBBOX_CREATE_DEFAULT, 147, 30 + 35 * i);
            if (mConditionCmbBox != null)
            {
                mConditionCmbBox.SelectedIndexChanged += new EventHandler(ConditionCmbBox_SelectedIndexChanged);
                mConditionCmbBox.Name = Properties.Resources.Condition;
                this.Controls.Add(mConditionCmbBox);
            }
            i++;

            //　比較モードAの作成
            CreateLabel(Properties.Resources.CompareModeA, 27, 30 + 35 * i);
            mCompareModeACmbBox = CreateCustumComboBox(this, COMPARE_MODEA_LABEL, compareMode, COMPARE_MODE_COMBBOX_CREATE_DEFAULT, 147, 30 + 35 * i);
            if (mCompareModeACmbBox != null)
            {
                mCompareModeACmbBox.Size = new Size(COMPARE_SIZE_X, 18);
                mCompareModeACmbBox.SelectedIndexChanged += new EventHandler(CompareModeACmbBox_SelectedIndexChanged);
                mCompareModeACmbBox.Name = Properties.Resources.CompareModeA;
                this.Controls.Add(mCompareModeACmbBox);
            }
            i++;

            //　比較値Aの作成
            CreateLabel(Properties.Resources.CompareValueA, 82, 30 + 35 * i);
            mCompareValueATextBox = CreateCustumTextBox(this, COMPARE_VALUEA_LABEL, TextBoxType.Normal, new Point(147, 30 + 35 * i),
                GetMinimumVal(this.mMyCounterSubKind), GetMaxVal(this.mMyCounterSubKind), COMPARE_VALUE_TEXTBOX_DEFAULT_VALUE);
            if (mCompareValueATextBox != null)
            {
                mCompareValueATextBox.Size = new Size(85, 18);
                mCompareValueATextBox.Validated += new EventHandler(CompareValueATextBox_Validated);
                mCompareValueATextBox.Name = Properties.Resources.CompareValueA;
                this.Controls.Add(mCompareValueATextBox);
            }

            this.CompareValueAUnitAddress = CreateCustumTextBox(this, COMPARE_VALUEA_LABEL, TextBoxType.UserAddress,
                new Point(this.mCompareValueATextBox.Location.X + this.mCompareValueATextBox.Width + USER_ADDRESS_POS_X, 30 + 35 * i));
            if (this.CompareValueAUnitAddress != null)
            {
                this.CompareValueAUnitAddress.Enter += new EventHandler(CompareValueAUnitAddress_Enter);
                this.CompareValueAUnitAddress.Validating += new System.ComponentModel.CancelEventHandler(CompareValueAUnitAddress_Validating);
                this.CompareValueAUnitAddress.Validated += new EventHandler(CompareValueAUnitAddress_Validated);
                this.CompareValueAUnitAddress.Name = Properties.Resources.CompareValueA + "(" + Properties.Resources.UserAddressDefaultText + ")";
                this.Controls.Add(this.CompareValueAUnitAddress);
            }
            i++;

            //　比較モードBの作成
            CreateLabel(Properties.Resources.CompareModeB, 27, 30 + 35 * i);
            mCompareModeBCmbBox = CreateCustumComboBox(this, COMPARE_MODEB_LABEL, compareMode, COMPARE_MODE_COMBBOX_CREATE_DEFAULT, 147, 30 + 35 * i);
            if (mCompareModeBCmbBox != null)
            {
                mCompareModeBCmbBox.Size = new Size(COMPARE_SIZE_X, 18);
                mCompareModeBCmbBox.SelectedIndexChanged += new EventHandler(CompareModeBCmbBox_SelectedIndexChanged);
                mCompareModeBCmbBox.Name = Properties.Resources.CompareModeB;
                this.Controls.Add(mCompareModeBCmbBox);
            }
            i++;

            //　比較値Bの作成
            CreateLabel(Properties.Resources.CompareValueB, 82, 30 + 35 * i);
            mCompareValueBTextBox = CreateCustumTextBox(this, COMPARE_VALUEB_LABEL, TextBoxType.Normal, new Point(147,30 + 35 * i),
                GetMinimumVal(this.mMyCounterSubKind), GetMaxVal(this.mMyCounterSubKind), COMPARE_VALUE_TEXTBOX_DEFAULT_VALUE);
            if (mCompareValueBTextBox != null)
            {
                mCompareValueBTextBox.Size = new Size(COMPARE_SIZE_X, 18);
                mCompareValueBTextBox.Validated += new EventHandler(CompareValueBTextBox_Validated);
                mCompareValueBTextBox.Name = Properties.Resources.CompareValueB;
                this.Controls.Add(mCompareValueBTextBox);
            }

            this.CompareValueBUnitAddress = CreateCustumTextBox(this, COMPARE_VALUEB_LABEL, TextBoxType.UserAddress,
                new Point(this.mCompareValueBTextBox.Location.X + this.mCompareValueBTextBox.Width + USER_ADDRESS_POS_X, 30 + 35 * i));
            if (this.CompareValueBUnitAddress != null)
            {
                this.CompareValueBUnitAddress.Enter += new EventHandler(CompareValueBUnitAddress_Enter);
                this.CompareValueBUnitAddress.Validating += new System.ComponentModel.CancelEventHandler(CompareValueBUnitAddress_Validating);
                this.CompareValueBUnitAddress.Validated += new EventHandler(CompareValueBUnitAddress_Validated);
                this.CompareValueBUnitAddress.Name = Properties.Resources.CompareValueB + "(" + Properties.Resources.UserAddressDefaultText + ")";
                this.Controls.Add(this.CompareValueBUnitAddress);
            }

            //　MyAddressListにセットデータを入れる
            switch (this.mMyCounterSubKind)
            {
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    MyAddressList.Add(this.MyFirstAddress);
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 4));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 128));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 132));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 450));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 452));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 454));
                    MyAddressList.Add((ushort)(this.MyFirstAddress + 456));
                    break;
                default:
                    if (this.mCounterTimerAD == 1)
                    {
                        MyAddressList.Add(this.MyFirstAddress);
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 4));
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 324));
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 328));
                    }
                    else
                    {
                        MyAddressList.Add(this.MyFirstAddress);
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 4));
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 450));
                        MyAddressList.Add((ushort)(this.MyFirstAddress + 454));
                    }
                    break;
            }

            for (ushort j = 0; j < MyAddressList.Count; j++)
            {
                ushort value = 0;
                this.mDataMng.GetFPGAInitData(MyAddressList[j], ref value);
                UnitsDataInfo unitDataInfo = new UnitsDataInfo(
                    UnitsDataKind.FPGA, MyAddressList[j], value, false);
                UnitData.Add(unitDataInfo);
            }

            //　比較情報の作成
            this.mCompareInfo = new MX3000UnitData.CompareInfoStruct();
            this.mCompareInfo.enabled = 1;
            this.mCompareInfo.counterAdNo = 0;
            this.mCompareInfo.counterTimerAdNo = (ushort)this.mCounterTimerAD;
            this.mCompareInfo.condition = (ushort)MX3000UnitData.Compare2.CompareConditionValueNo.EqualCompare;

            this.ResumeLayout();
        }
        #endregion

        #region 非公開メソッド

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.mOutput0Label != null)
                this.mOutput0Label.Dispose();
            if (this.mOutput1Label != null)
                this.mOutput1Label.Dispose();
            if (this.mConditionCmbBox != null)
            {
                this.mConditionCmbBox.SelectedIndexChanged -= new EventHandler(ConditionCmbBox_SelectedIndexChanged);
                this.mConditionCmbBox.Dispose();
            }
            if (this.mCompareModeACmbBox != null)
            {
                this.mCompareModeACmbBox.SelectedIndexChanged -= new EventHandler(CompareModeACmbBox_SelectedIndexChanged);
                this.mCompareModeACmbBox.Dispose();
            }
            if (this.mCompareModeBCmbBox != null)
            {
                this.mCompareModeBCmbBox.SelectedIndexChanged -= new EventHandler(CompareModeBCmbBox_SelectedIndexChanged);
                this.mCompareModeBCmbBox.Dispose();
            }
            if (this.mCompareValueATextBox != null)
            {
                this.mCompareValueATextBox.Validated -= new EventHandler(CompareValueATextBox_Validated);
                this.mCompareValueATextBox.Dispose();
            }
            if (this.CompareValueAUnitAddress != null)
            {
                this.CompareValueAUnitAddress.Enter -= new EventHandler(CompareValueAUnitAddress_Enter);
                this.CompareValueAUnitAddress.Validating -= new System.ComponentModel.CancelEventHandler(CompareValueAUnitAddress_Validating);
                this.CompareValueAUnitAddress.Validated -= new EventHandler(CompareValueAUnitAddress_Validated);
                this.CompareValueAUnitAddress.Dispose();
            }
            if (this.mCompareValueBTextBox != null)
            {
                this.mCompareValueBTextBox.Validated -= new EventHandler(CompareValueBTextBox_Validated);
                this.mCompareValueBTextBox.Dispose();
            }
            if (this.CompareValueBUnitAddress != null)
            {
                this.CompareValueBUnitAddress.Enter -= new EventHandler(CompareValueBUnitAddress_Enter);
                this.CompareValueBUnitAddress.Validating -= new System.ComponentModel.CancelEventHandler(CompareValueBUnitAddress_Validating);
                this.CompareValueBUnitAddress.Validated -= new EventHandler(CompareValueBUnitAddress_Validated);
                this.CompareValueBUnitAddress.Dispose();
            }
            this.MyAddressList.Clear();

            base.OnHandleDestroyed(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            //　出力ラベルをロードする
            int interval = 30;
            int i = 0;
            this.mOutput0Label = new CustomLabel();
            this.mOutput0Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueA_Format, mCompareModeACmbBox.SelectedItem.ToString());
            this.mOutput0Label.AutoSize = false;
            this.mOutput0Label.Size = new Size(OUT_CONNECTOR_LABE_SIZE_X, OUT_CONNECTOR_LABE_SIZE_Y);
            this.mOutput0Label.Location = new Point(this.Width - 20 - OUT_CONNECTOR_LABE_SIZE_X - 7, 30 + interval * i);
            this.mOutput0Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            Controls.Add(this.mOutput0Label);
            i++;
            this.mOutput1Label = new CustomLabel();
            this.mOutput1Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueB_Format, mCompareModeBCmbBox.SelectedItem.ToString());
            this.mOutput1Label.AutoSize = false;
            this.mOutput1Label.Size = new Size(OUT_CONNECTOR_LABE_SIZE_X, OUT_CONNECTOR_LABE_SIZE_Y);
            this.mOutput1Label.Location = new Point(this.Width - 20 - OUT_CONNECTOR_LABE_SIZE_X - 7, 30 + interval * i);
            this.mOutput1Label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            Controls.Add(this.mOutput1Label);

            FontConfig fontCon = mDataMng.GetFontConfig(FontPointConfig.unitFont);
            if (fontCon.fontName != null)
            {
                mOutput0Label.Font = new System.Drawing.Font(fontCon.fontName, fontCon.point);
                mOutput1Label.Font = new System.Drawing.Font(fontCon.fontName, fontCon.point);
            }

            mConditionCmbBox.SelectedIndex = mCompareInfo.condition;
            CounterDetailUC counterDetail = this.ParentUC as CounterDetailUC;
            if (counterDetail != null)
            {
                mCompareInfo.counterAdNo = (ushort)counterDetail.ParentCounterAD;
            }
            // 初期位置をノードから取得し、更に初期位置から+ｘマスずつ、左上へ移動
            SetInitLocation();

            base.OnLoad(e);
        }

        /// <summary>
        /// 比較条件コンボボックスの値が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConditionCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isFileEditState = false;
            MainFrame mainF = WindowManager.GetInstance().MainFrame;

            // アンドゥ用にデータを退避
            bool bChange = this.mConditionCmbBox.IsValueChanged();
            if (bChange)
            {
                isFileEditState = (mainF != null) ? mainF.setUndo("") : false;
            }

            if(mCompareInfo.enabled == 0)
            {
                mCompareInfo.enabled = 1;
            }

            //　比較条件のコンボボックスの値が変更された
            if (mConditionCmbBox.SelectedIndex == 1)
            {
                //　比較条件＝範囲
                mCompareInfo.condition = (ushort)MX3000UnitData.Compare2.CompareConditionValueNo.RangeCompare;
                //　モードを自動的に「≧」と「≦」にセットし、変更不可能にする
                this.mCompareModeACmbBox.SelectedIndex = (int)CompareModeSetValue.GreaterThanOrEqual;
                this.mCompareModeBCmbBox.SelectedIndex = (int)CompareModeSetValue.LessThanOrEqual;
                //　出力0と出力1を設定する
                mOutput0Label.Text = Properties.Resources.Compare_Range0;
                mOutput1Label.Text = Properties.Resources.Compare_Range1;
                //　コンボボックスを無効にする
                mCompareModeACmbBox.Enabled = false;
                mCompareModeBCmbBox.Enabled = false;
            }
            else
            {
                mCompareInfo.condition = (ushort)MX3000UnitData.Compare2.CompareConditionValueNo.EqualCompare;
                mOutput0Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueA_Format, mCompareModeACmbBox.SelectedItem.ToString());
                mOutput1Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueB_Format, mCompareModeBCmbBox.SelectedItem.ToString());
                mCompareModeACmbBox.Enabled = true;
                mCompareModeBCmbBox.Enabled = true;
            }

            // 登録済みの論理演算の「比較条件」を変更する
            ChangeConnectedRegData();

            ProjectManage.GetInstance().IsProjectEdited = true;

            // アンドゥ用にデータを退避(リストコンボボックス)
            if (bChange)
            {
                mConditionCmbBox.UpdateLastVal();
                if (isFileEditState)
                {
                    mainF.setRedo("", 0, "");
                }
            }
        }

        private void ChangeConnectedRegData()
        {
            CounterDetailUC counterDetail = this.ParentUC as CounterDetailUC;
            if (counterDetail != null)
            {
                int[] compareConditionBit = new int[2] { 1 << 4 | 1 << 6, 1 << 5 | 1 << 7 };
                int[] setRegData = new int[2] { 1 << 4, 1 << 6 };
                int[] resetRegData = new int[2] { 1 << 5, 1 << 7 };
                int offsetInex = 0;
                if ((this.mMyCounterSubKind == CounterKind.CounterTimer32bit_signed) ||
                    (this.mMyCounterSubKind == CounterKind.CounterTimer32bit_unsigned))
                {
                    offsetInex = 1;
                }

                #region セット/リセット
                string unitStr = string.Format(MX3000UnitData.ConstClass.CounterDetailUnitsDefaultName[9], this.MyAD);
                UnitsBaseUC unit = counterDetail.CounterDataMng.GetUnitData(counterDetail.CounterName, unitStr, false);
                MX3000UnitData.SetReset setreset = unit as MX3000UnitData.SetReset;
                if (setreset != null)
                {
                    // 登録済み論理演算を検索する
                    foreach (KeyValuePair<string, ConnectorUC> tempConn in setreset.Connector)
                    {
                        if (tempConn.Value.ConnectType == ConnectorUC.ConnectorType.Output)
                        {
                            if ((tempConn.Value.RegData[offsetInex] & compareConditionBit[0]) != 0)
                            {
                                ushort temp = (ushort)~(tempConn.Value.RegData[offsetInex] & compareConditionBit[0]);
                                tempConn.Value.RegData[offsetInex] = (ushort)(tempConn.Value.RegData[offsetInex] & temp);
                                tempConn.Value.RegData[offsetInex] = (ushort)(tempConn.Value.RegData[offsetInex] | setRegData[this.mCompareInfo.condition]);
                            }
                            if ((tempConn.Value.RegData[offsetInex] & compareConditionBit[1]) != 0)
                            {
                                ushort temp = (ushort)~(tempConn.Value.RegData[offsetInex] & compareConditionBit[1]);
                                tempConn.Value.RegData[offsetInex] = (ushort)(tempConn.Value.RegData[offsetInex] & temp);
                                tempConn.Value.RegData[offsetInex] = (ushort)(tempConn.Value.RegData[offsetInex] | resetRegData[this.mCompareInfo.condition]);
                            }
                        }
                    }
                }
                #endregion

                #region イベント
                int[] compareConditionBitEvent = new int[2] { 1 << 4 | 1 << 7, 1 << 5 | 1 << 8 };
                int[] setRegDataEvent = new int[2] { 1 << 4, 1 << 7 };
                int[] resetRegDataEvent = new int[2] { 1 << 5, 1 << 8 };
                int adindex = this.MyAD;
                if (this.MyAD != 0)
                {
                    adindex++;
                }
                for (int i = 0; i < counterDetail.CounterDataMng.UnitSetMax(11); i++)
                {
                    string unitStrEvent = string.Format(MX3000UnitData.ConstClass.CounterDetailUnitsDefaultName[11], adindex + i);
                    UnitsBaseUC unitEvent = counterDetail.CounterDataMng.GetUnitData(counterDetail.CounterName, unitStrEvent, false);
                    MX3000UnitData.Event eventUnit = unitEvent as MX3000UnitData.Event;
                    if (eventUnit != null)
                    {
                        // 登録済み論理演算を検索する
                        foreach (KeyValuePair<string, ConnectorUC> tempConn in eventUnit.Connector)
                        {
                            if (tempConn.Value.ConnectType == ConnectorUC.ConnectorType.Output)
                            {
                                if ((tempConn.Value.RegData[0] & compareConditionBitEvent[0]) != 0)
                                {
                                    ushort temp = (ushort)~(tempConn.Value.RegData[0] & compareConditionBitEvent[0]);
                                    tempConn.Value.RegData[0] = (ushort)(tempConn.Value.RegData[0] & temp);
                                    tempConn.Value.RegData[0] = (ushort)(tempConn.Value.RegData[0] | setRegDataEvent[this.mCompareInfo.condition]);
                                }
                                if ((tempConn.Value.RegData[0] & compareConditionBitEvent[1]) != 0)
                                {
                                    ushort temp = (ushort)~(tempConn.Value.RegData[0] & compareConditionBitEvent[1]);
                                    tempConn.Value.RegData[0] = (ushort)(tempConn.Value.RegData[0] & temp);
                                    tempConn.Value.RegData[0] = (ushort)(tempConn.Value.RegData[0] | resetRegDataEvent[this.mCompareInfo.condition]);
                                }
                            }
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 比較モードAのコンボボックスの値が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareModeACmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isFileEditState = false;
            MainFrame mainF = WindowManager.GetInstance().MainFrame;

            // アンドゥ用にデータを退避
            bool bChange = this.mCompareModeACmbBox.IsValueChanged();
            if (bChange)
            {
                isFileEditState = (mainF != null) ? mainF.setUndo("") : false;
            }

            ushort[] compareMode = new ushort[7] { 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.Nothing, 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.EqualCompare, 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.GreaterCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.GreaterEqualCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.LessCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.LessEqualCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.NotEqualCompare
            };
            ushort enabledVal = (ushort)MX3000UnitData.EnabledState.Targetting;
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    if (MyAddressList.Count > 0)
                    {
                        bool result = UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__46add__C6], compareMode[mCompareModeACmbBox.SelectedIndex], enabledVal, true);
                        if (!result)
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m16bitMyAddressListIndex.add__46add__C6])"));
                        }
                        else
                        {
                            mCompareInfo.enabled = 1;
                        }
                    }
                    else
                    {
                        Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
                    }
                    break;
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    if (MyAddressList.Count > 0 && MyAddressList.Count > 2)
                    {
                        bool[] result = new bool[2];
                        result[0] = UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__46], compareMode[0], enabledVal, true);
                        if (!result[0])
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__46])"));
                        }
                        result[1] = UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__C6], compareMode[mCompareModeACmbBox.SelectedIndex], enabledVal, true);
                        if (!result[1])
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__C6])"));
                        }
                        if (result[0] && result[1])
                        {
                            mCompareInfo.enabled = 1;
                        }
                    }
                    else
                    {
                        Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
                    }
                    break;
            }

            if (mConditionCmbBox.SelectedIndex == 1)
            {
                //　比較条件＝範囲
                mOutput0Label.Text = Properties.Resources.Compare_Range0;
            }
            else
            {
                mOutput0Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueA_Format, mCompareModeACmbBox.SelectedItem.ToString());
            }

            // アンドゥ用にデータを退避(リストコンボボックス)
            if (bChange)
            {
                mCompareModeACmbBox.UpdateLastVal();
                if (isFileEditState)
                {
                    mainF.setRedo("", 0, "");
                }
            }
        }

        /// <summary>
        /// 比較値Aのテキストボックスの値が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareValueATextBox_Validated(object sender, EventArgs e)
        {
            mUndoRedoTextBox = mCompareValueATextBox.Name;
            MainFrame mainF = WindowManager.GetInstance().MainFrame;
            bool isFileEditState = (mainF != null) ? mainF.setUndo(mCompareValueATextBox.BackupVal, mCompareValueATextBox.Text, mCompareValueATextBox.Name, 0, DefaultName) : false;
            mUndoRedoTextBox = "";

            UnitsDataMng.ValueTypeUnion valueTemp = new UnitsDataMng.ValueTypeUnion();
            ushort defValue = 0;
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    if (MyAddressList.Count > 2)
                    {
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A], ref defValue);
                        UnitsDataInfo? item = GetData(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A]);
                        if (item != null)
                        {
                            UnitsDataInfo data = item.Value;
                            switch (this.mMyCounterSubKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    valueTemp.si16 = Convert.ToInt16(mCompareValueATextBox.Text);
                                    data.value = (ushort)valueTemp.si16;
                                    if (valueTemp.si16 == defValue)
                                    {
                                        data.changed = false;
                                    }
                                    else
                                    {
                                        data.changed = true;
                                    }
                                    UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A], data);
                                    mCompareInfo.enabled = 1;
                                    break;
                                case CounterKind.CounterTimer16bit_unsigned:
                                    valueTemp.ui16 = Convert.ToUInt16(mCompareValueATextBox.Text);
                                    data.value = valueTemp.ui16;
                                    if (valueTemp.ui16 == defValue)
                                    {
                                        data.changed = false;
                                    }
                                    else
                                    {
                                        data.changed = true;
                                    }
                                    UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A], data);
                                    mCompareInfo.enabled = 1;
                                    break;
                            }
                        }
                        else
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A])"));
                        }
                    }
                    break;
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    if (MyAddressList.Count > 5)
                    {
                        ushort[] defValueDbl = new ushort[2];
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.add__208], ref defValueDbl[0]);
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.add__20A], ref defValueDbl[1]);
                        Bit32Bit16Union unionDefVal = new Bit32Bit16Union(defValueDbl[0], defValueDbl[1]);
                        UnitsDataInfo? item1 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__208]);
                        UnitsDataInfo? item2 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20A]);
                        if (item1 != null && item2 != null)
                        {
                            UnitsDataInfo data1 = item1.Value;
                            UnitsDataInfo data2 = item2.Value;
                            switch (this.mMyCounterSubKind)
                            {
                                case CounterKind.CounterTimer32bit_signed:
                                    Bit32Bit16Union unionValue1 = new Bit32Bit16Union(Convert.ToInt32(mCompareValueATextBox.Text));
                                    if (unionDefVal == unionValue1)
                                    {
                                        data1.changed = false;
                                        data2.changed = false;
                                    }
                                    else
                                    {
                                        data1.changed = true;
                                        data2.changed = true;
                                    }
                                    data1.value = (ushort)unionValue1.si16Low;
                                    data2.value = (ushort)unionValue1.si16Hi;
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__208], data1);
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20A], data2);
                                    mCompareInfo.enabled = 1;
                                    break;
                                case CounterKind.CounterTimer32bit_unsigned:
                                    Bit32Bit16Union unionValue2 = new Bit32Bit16Union(Convert.ToUInt32(mCompareValueATextBox.Text));
                                    if (unionDefVal == unionValue2)
                                    {
                                        data1.changed = false;
                                        data2.changed = false;
                                    }
                                    else
                                    {
                                        data1.changed = true;
                                        data2.changed = true;
                                    }
                                    data1.value = unionValue2.ui16Low;
                                    data2.value = unionValue2.ui16Hi;
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__208], data1);
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20A], data2);
                                    mCompareInfo.enabled = 1;
                                    break;
                            }
                        }
                        else
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__208] or mMyAddressList[(int)m32bitMyAddressListIndex.add__20A])"));
                        }
                    }
                    break;
            }

            if (isFileEditState)
            {
                mainF.setRedo("", 0, "");
            }
        }

        private void CompareValueAUnitAddress_Enter(object sender, EventArgs e)
        {
        }

        private void CompareValueAUnitAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.CompareValueAUnitAddress.Text != Properties.Resources.UserAddressDefaultText && this.CompareValueAUnitAddress.Text != string.Empty)
            {
                this.mUndoRedoTextBox = this.CompareValueAUnitAddress.Name;
                MainFrame mainF = WindowManager.GetInstance().MainFrame;
                bool isFileEditState = (mainF != null) ? mainF.setUndo(this.CompareValueAUnitAddress.BackupVal, this.CompareValueAUnitAddress.Text, this.CompareValueAUnitAddress.Name, 0, DefaultName) : false;
                this.mUndoRedoTextBox = "";

                ushort[] addTemp = new ushort[1] { Convert.ToUInt16(this.CompareValueAUnitAddress.Text) };
                switch (this.mMyCounterSubKind)
                {
                    case CounterKind.CounterTimer16bit_signed:
                    case CounterKind.CounterTimer16bit_unsigned:
                        if (MyAddressList.Count > 2)
                        {
                            UnitsDataInfo? item = GetData(MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A]);
                            if (item != null)
                            {
                                if (this.CompareValueAUnitAddress.Text != this.CompareValueAUnitAddress.BackupVal)
                                {
                                    if (!UpdateUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress, addTemp[0],
                                        this.MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A], 0, UserAddressItem.A_value))
                                    {
                                        MainFrame.ErrorMsgboxShow();
                                        this.CompareValueAUnitAddress.Text = this.CompareValueAUnitAddress.BackupVal;
                                        this.CompareValueAUnitAddress.SelectAll();
                                        e.Cancel = true;
                                    }
                                    else
                                    {
                                        this.CompareValueAUnitAddress.BackupVal = this.CompareValueAUnitAddress.Text;
                                        mCompareInfo.enabled = 1;
                                    }
                                }
                            }
                            else
                            {
                                Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(mMyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A])"));
                            }
                        }
                        break;
                    case CounterKind.CounterTimer32bit_signed:
                    case CounterKind.CounterTimer32bit_unsigned:
                        if (MyAddressList.Count > 5)
                        {
                            UnitsDataInfo? item1 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__208]);
                            UnitsDataInfo? item2 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20A]);
                            if (item1 != null && item2 != null)
                            {
                                if (this.CompareValueAUnitAddress.Text != this.CompareValueAUnitAddress.BackupVal)
                                {
                                    if (!UpdateUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress, addTemp[0],
                                        this.MyAddressList[(int)m32bitMyAddressListIndex.add__208], 0, UserAddressItem.A_value))
                                    {
                                        MainFrame.ErrorMsgboxShow();
                                        this.CompareValueAUnitAddress.Text = this.CompareValueAUnitAddress.BackupVal;
                                        this.CompareValueAUnitAddress.SelectAll();
                                        e.Cancel = true;
                                    }
                                    else
                                    {
                                        this.CompareValueAUnitAddress.BackupVal = this.CompareValueAUnitAddress.Text;
                                        mCompareInfo.enabled = 1;
                                    }
                                }
                            }
                            else
                            {
                                Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(mMyAddressList[(int)m32bitMyAddressListIndex.add__208] or mMyAddressList[(int)m32bitMyAddressListIndex.add__20A])"));
                            }
                        }
                        break;
                }
                if (isFileEditState)
                {
                    mainF.setRedo(e.Cancel, "", 0, "");
                }
            }
            this.CompareValueAUnitAddress.ValidationStatus = e.Cancel;
        }
        private void CompareValueAUnitAddress_Validated(object sender, EventArgs e)
        {
            if (this.CompareValueAUnitAddress.Text == "" || this.CompareValueAUnitAddress.Text == Properties.Resources.UserAddressDefaultText)
            {
                this.mUndoRedoTextBox = this.CompareValueAUnitAddress.Name;
                MainFrame mainF = WindowManager.GetInstance().MainFrame;
                bool isFileEditState = (mainF != null) ? mainF.setUndo(this.CompareValueAUnitAddress.BackupVal, "", this.CompareValueAUnitAddress.Name, 0, DefaultName) : false;
                this.mUndoRedoTextBox = "";

                switch (this.mMyCounterSubKind)
                {
                    case CounterKind.CounterTimer16bit_signed:
                    case CounterKind.CounterTimer16bit_unsigned:
                        if (MyAddressList.Count > 2)
                        {
                            RemoveUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress,
                                this.MyAddressList[(int)m16bitMyAddressListIndex.add__208add__20A], 0, UserAddressItem.A_value);
                            mCompareInfo.enabled = 1;
                        }
                        break;
                    case CounterKind.CounterTimer32bit_signed:
                    case CounterKind.CounterTimer32bit_unsigned:
                        if (MyAddressList.Count > 5)
                        {
                            RemoveUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress,
                                this.MyAddressList[(int)m32bitMyAddressListIndex.add__208], 0, UserAddressItem.A_value);
                            mCompareInfo.enabled = 1;
                        }
                        break;
                }
                if (isFileEditState)
                {
                    mainF.setRedo("", 0, "");
                }
            }
        }

        /// <summary>
        /// 比較モードBのコンボボックスの値が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareModeBCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isFileEditState = false;
            MainFrame mainF = WindowManager.GetInstance().MainFrame;

            // アンドゥ用にデータを退避
            bool bChange = this.mCompareModeBCmbBox.IsValueChanged();
            if (bChange)
            {
                isFileEditState = (mainF != null) ? mainF.setUndo("") : false;
            }

            ushort[] compareMode = new ushort[7] { 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.Nothing, 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.EqualCompare, 
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.GreaterCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.GreaterEqualCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.LessCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.LessEqualCompare,
                (ushort)MX3000UnitData.Compare2.CompareModeValueNo.NotEqualCompare
            };
            ushort enabledVal = (ushort)MX3000UnitData.EnabledState.Targetting;
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    if (MyAddressList.Count > 1)
                    {
                        bool result = UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__4Aadd__CA], compareMode[mCompareModeBCmbBox.SelectedIndex], enabledVal, true);
                        if (!result)
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m16bitMyAddressListIndex.add__4Aadd__CA])"));
                        }
                        else
                        {
                            mCompareInfo.enabled = 1;
                        }
                    }
                    else
                    {
                        Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
                    }
                    break;
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    if (MyAddressList.Count > 1 && MyAddressList.Count > 3)
                    {
                        bool[] result = new bool[2];
                        result[0] = UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__4A], compareMode[0], enabledVal, true);
                        if (!result[0])
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__4A])"));
                        }
                        result[1] = UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__CA], compareMode[mCompareModeBCmbBox.SelectedIndex], enabledVal, true);
                        if (!result[1])
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__CA])"));
                        }
                        if (result[0] && result[1])
                        {
                            mCompareInfo.enabled = 1;
                        }
                    }
                    else
                    {
                        Logger.Error(String.Format(Properties.Resources.ErrMsgOutOfLength, System.Reflection.MethodBase.GetCurrentMethod().Name, "MyAddressList"));
                    }
                    break;
            }

            if (mConditionCmbBox.SelectedIndex == 1)
            {
                //　比較条件＝範囲
                mOutput1Label.Text = Properties.Resources.Compare_Range1;
            }
            else
            {
                mOutput1Label.Text = string.Format(Properties.Resources.Compare_Input_Operator_ValueB_Format, mCompareModeBCmbBox.SelectedItem.ToString());
            }

            // アンドゥ用にデータを退避(リストコンボボックス)
            if (bChange)
            {
                mCompareModeBCmbBox.UpdateLastVal();
                if (isFileEditState)
                {
                    mainF.setRedo("", 0, "");
                }
            }
        }

        /// <summary>
        /// 比較値Bのテキストボックスの値が変更されたとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CompareValueBTextBox_Validated(object sender, EventArgs e)
        {
            mUndoRedoTextBox = mCompareValueBTextBox.Name;
            MainFrame mainF = WindowManager.GetInstance().MainFrame;
            bool isFileEditState = (mainF != null) ? mainF.setUndo(mCompareValueBTextBox.BackupVal, mCompareValueBTextBox.Text, mCompareValueBTextBox.Name, 0, DefaultName) : false;
            mUndoRedoTextBox = "";

            UnitsDataMng.ValueTypeUnion valueTemp = new UnitsDataMng.ValueTypeUnion();
            ushort defValue = 0;
            switch (mMyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    if (MyAddressList.Count > 3)
                    {
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E], ref defValue);
                        UnitsDataInfo? item = GetData(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E]);
                        if (item != null)
                        {
                            UnitsDataInfo data = item.Value;
                            switch (this.mMyCounterSubKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    valueTemp.si16 = Convert.ToInt16(mCompareValueBTextBox.Text);
                                    data.value = (ushort)valueTemp.si16;
                                    if (valueTemp.si16 == defValue)
                                    {
                                        data.changed = false;
                                    }
                                    else
                                    {
                                        data.changed = true;
                                    }
                                    UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E], data);
                                    mCompareInfo.enabled = 1;
                                    break;
                                case CounterKind.CounterTimer16bit_unsigned:
                                    valueTemp.ui16 = Convert.ToUInt16(mCompareValueBTextBox.Text);
                                    data.value = valueTemp.ui16;
                                    if (valueTemp.ui16 == defValue)
                                    {
                                        data.changed = false;
                                    }
                                    else
                                    {
                                        data.changed = true;
                                    }
                                    UpdateData(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E], data);
                                    mCompareInfo.enabled = 1;
                                    break;
                            }
                        }
                        else
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E])"));
                        }
                    }
                    break;
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    if (MyAddressList.Count > 7)
                    {
                        ushort[] defValueDbl = new ushort[2];
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.add__20C], ref defValueDbl[0]);
                        this.mDataMng.GetFPGAInitData(MyAddressList[(int)m32bitMyAddressListIndex.add__20E], ref defValueDbl[1]);
                        Bit32Bit16Union unionDefVal = new Bit32Bit16Union(defValueDbl[0], defValueDbl[1]);
                        UnitsDataInfo? item1 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20C]);
                        UnitsDataInfo? item2 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20E]);
                        if (item1 != null && item2 != null)
                        {
                            UnitsDataInfo data1 = item1.Value;
                            UnitsDataInfo data2 = item2.Value;
                            switch (this.mMyCounterSubKind)
                            {
                                case CounterKind.CounterTimer32bit_signed:
                                    Bit32Bit16Union unionValue1 = new Bit32Bit16Union(Convert.ToInt32(mCompareValueBTextBox.Text));
                                    if (unionDefVal == unionValue1)
                                    {
                                        data1.changed = false;
                                        data2.changed = false;
                                    }
                                    else
                                    {
                                        data1.changed = true;
                                        data2.changed = true;
                                    }
                                    data1.value = (ushort)unionValue1.si16Low;
                                    data2.value = (ushort)unionValue1.si16Hi;
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20C], data1);
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20E], data2);
                                    mCompareInfo.enabled = 1;
                                    break;
                                case CounterKind.CounterTimer32bit_unsigned:
                                    Bit32Bit16Union unionValue2 = new Bit32Bit16Union(Convert.ToUInt32(mCompareValueBTextBox.Text));
                                    if (unionDefVal == unionValue2)
                                    {
                                        data1.changed = false;
                                        data2.changed = false;
                                    }
                                    else
                                    {
                                        data1.changed = true;
                                        data2.changed = true;
                                    }
                                    data1.value = unionValue2.ui16Low;
                                    data2.value = unionValue2.ui16Hi;
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20C], data1);
                                    UpdateData(MyAddressList[(int)m32bitMyAddressListIndex.add__20E], data2);
                                    mCompareInfo.enabled = 1;
                                    break;
                            }
                        }
                        else
                        {
                            Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[(int)m32bitMyAddressListIndex.add__20C] or mMyAddressList[(int)m32bitMyAddressListIndex.add__20E])"));
                        }
                    }
                    break;
            }

            if (isFileEditState)
            {
                mainF.setRedo("", 0, "");
            }
        }

        private void CompareValueBUnitAddress_Enter(object sender, EventArgs e)
        {
        }

        private void CompareValueBUnitAddress_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.CompareValueBUnitAddress.Text != Properties.Resources.UserAddressDefaultText && this.CompareValueBUnitAddress.Text != string.Empty)
            {
                this.mUndoRedoTextBox = this.CompareValueBUnitAddress.Name;
                MainFrame mainF = WindowManager.GetInstance().MainFrame;
                bool isFileEditState = (mainF != null) ? mainF.setUndo(this.CompareValueBUnitAddress.BackupVal, this.CompareValueBUnitAddress.Text, this.CompareValueBUnitAddress.Name, 0, DefaultName) : false;
                this.mUndoRedoTextBox = "";

                ushort[] addTemp = new ushort[1] { Convert.ToUInt16(this.CompareValueBUnitAddress.Text) };
                switch (this.mMyCounterSubKind)
                {
                    case CounterKind.CounterTimer16bit_signed:
                    case CounterKind.CounterTimer16bit_unsigned:
                        if (MyAddressList.Count > 3)
                        {
                            UnitsDataInfo? item = GetData(MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E]);
                            if (item != null)
                            {
                                if (this.CompareValueBUnitAddress.Text != this.CompareValueBUnitAddress.BackupVal)
                                {
                                    if (!UpdateUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress, addTemp[0],
                                        this.MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E], 0, UserAddressItem.B_value))
                                    {
                                        MainFrame.ErrorMsgboxShow();
                                        this.CompareValueBUnitAddress.Text = this.CompareValueBUnitAddress.BackupVal;
                                        this.CompareValueBUnitAddress.SelectAll();
                                        e.Cancel = true;
                                    }
                                    else
                                    {
                                        this.CompareValueBUnitAddress.BackupVal = this.CompareValueBUnitAddress.Text;
                                        mCompareInfo.enabled = 1;
                                    }
                                }
                            }
                            else
                            {
                                Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(mMyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E])"));
                            }
                        }
                        break;
                    case CounterKind.CounterTimer32bit_signed:
                    case CounterKind.CounterTimer32bit_unsigned:
                        if (MyAddressList.Count > 7)
                        {
                            UnitsDataInfo? item1 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20C]);
                            UnitsDataInfo? item2 = GetData(MyAddressList[(int)m32bitMyAddressListIndex.add__20E]);
                            if (item1 != null && item2 != null)
                            {
                                if (this.CompareValueBUnitAddress.Text != this.CompareValueBUnitAddress.BackupVal)
                                {
                                    if (!UpdateUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress, addTemp[0],
                                        this.MyAddressList[(int)m32bitMyAddressListIndex.add__20C], 0, UserAddressItem.B_value))
                                    {
                                        MainFrame.ErrorMsgboxShow();
                                        this.CompareValueBUnitAddress.Text = this.CompareValueBUnitAddress.BackupVal;
                                        this.CompareValueBUnitAddress.SelectAll();
                                        e.Cancel = true;
                                    }
                                    else
                                    {
                                        this.CompareValueBUnitAddress.BackupVal = this.CompareValueBUnitAddress.Text;
                                        mCompareInfo.enabled = 1;
                                    }
                                }
                            }
                            else
                            {
                                Logger.Error(String.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(mMyAddressList[(int)m32bitMyAddressListIndex.add__20C] or mMyAddressList[(int)m32bitMyAddressListIndex.add__20E])"));
                            }
                        }
                        break;
                }
                if (isFileEditState)
                {
                    mainF.setRedo(e.Cancel, "", 0, "");
                }
            }
            this.CompareValueBUnitAddress.ValidationStatus = e.Cancel;
        }
        private void CompareValueBUnitAddress_Validated(object sender, EventArgs e)
        {
            if (this.CompareValueBUnitAddress.Text == "" || this.CompareValueBUnitAddress.Text == Properties.Resources.UserAddressDefaultText)
            {
                this.mUndoRedoTextBox = this.CompareValueBUnitAddress.Name;
                MainFrame mainF = WindowManager.GetInstance().MainFrame;
                bool isFileEditState = (mainF != null) ? mainF.setUndo(this.CompareValueBUnitAddress.BackupVal, "", this.CompareValueBUnitAddress.Name, 0, DefaultName) : false;
                this.mUndoRedoTextBox = "";

                switch (this.mMyCounterSubKind)
                {
                    case CounterKind.CounterTimer16bit_signed:
                    case CounterKind.CounterTimer16bit_unsigned:
                        if (MyAddressList.Count > 3)
                        {
                            RemoveUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress,
                                this.MyAddressList[(int)m16bitMyAddressListIndex.add__20Cadd__20E], 0, UserAddressItem.B_value);
                            mCompareInfo.enabled = 1;
                        }
                        break;
                    case CounterKind.CounterTimer32bit_signed:
                    case CounterKind.CounterTimer32bit_unsigned:
                        if (MyAddressList.Count > 7)
                        {
                            RemoveUserAddress(this.MyCounterSubKind, UserAddressSetKind.AddUserAddress,
                                this.MyAddressList[(int)m32bitMyAddressListIndex.add__20C], 0, UserAddressItem.B_value);
                            mCompareInfo.enabled = 1;
                        }
                        break;
                }
                if (isFileEditState)
                {
                    mainF.setRedo("", 0, "");
                }
            }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //　出力0と出力1の間に線を引く処理
            Pen pen = new Pen(Color.Black, DUSHLINE_WIDTH);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            pen.DashPattern = new float[2] { DUSHLINE_LENGTH, DUSHLINE_SPACE };
            e.Graphics.ScaleTransform(DataManage.GetInstance().NowDispScaleInfo(this).nowScale, DataManage.GetInstance().NowDispScaleInfo(this).nowScale);
            e.Graphics.DrawLine(pen, 27, mOutput1Label.InitLocation.Y + mOutput1Label.InitSize.Height + DUSHLINE_DISTANCE,
                InitSize.Width - 20 - 7, mOutput1Label.InitLocation.Y + mOutput1Label.InitSize.Height + DUSHLINE_DISTANCE);
            e.Graphics.ResetTransform();
            pen.Dispose();
            e.Dispose();
        }

        #region セルフメモリ関連関数
        public void SetUndoRedo(Compare2.UndoRedoInfo undoRedo)
        {
            if(mUndoRedoTextBox == null)
                mUndoRedoTextBox = "";
            undoRedo.mCondition = this.mConditionCmbBox.LastVal;
            undoRedo.CompareModeA = this.mCompareModeACmbBox.LastVal;
            undoRedo.CompareModeB = this.mCompareModeBCmbBox.LastVal;
            undoRedo.mCompareValueA = this.mUndoRedoTextBox.Equals(this.mCompareValueATextBox.Name) ? this.mCompareValueATextBox.BackupVal : this.mCompareValueATextBox.Text;
            undoRedo.mCompareValueB = this.mUndoRedoTextBox.Equals(this.mCompareValueBTextBox.Name) ? this.mCompareValueBTextBox.BackupVal : this.mCompareValueBTextBox.Text;
            undoRedo.mCompareValueAUnitAddress = this.mUndoRedoTextBox.Equals(this.CompareValueAUnitAddress.Name) ? this.CompareValueAUnitAddress.BackupVal : this.CompareValueAUnitAddress.Text;
            undoRedo.mCompareValueBUnitAddress = this.mUndoRedoTextBox.Equals(this.CompareValueBUnitAddress.Name) ? this.CompareValueBUnitAddress.BackupVal : this.CompareValueBUnitAddress.Text;
        }

        public void GetUndoRedo(Compare2.UndoRedoInfo undoRedo)
        {
            GetUndoRedo(undoRedo.baseUndoRedo);

            if (mOutput0Label == null)
                mOutput0Label = new CustomLabel();

            if (mOutput1Label == null)
                mOutput1Label = new CustomLabel();

            mConditionCmbBox.SelectedIndex = undoRedo.mCondition;
            mCompareModeACmbBox.SelectedIndex = undoRedo.CompareModeA;
            mCompareValueATextBox.Text = undoRedo.mCompareValueA;
            CompareValueAUnitAddress.Text = undoRedo.mCompareValueAUnitAddress;
            mCompareModeBCmbBox.SelectedIndex = undoRedo.CompareModeB;
            mCompareValueBTextBox.Text = undoRedo.mCompareValueB;
            CompareValueBUnitAddress.Text = undoRedo.mCompareValueBUnitAddress;
        }

        public void SetFocus(string name)
        {
            if (mCompareValueATextBox.Name.Equals(name))
            {
                mCompareValueATextBox.Select();
            }
            else if (CompareValueAUnitAddress.Name.Equals(name))
            {
                if (CompareValueAUnitAddress.Text.Equals(Properties.Resources.UserAddressDefaultText))
                {
                    CompareValueAUnitAddress.Text = "";
                }
                CompareValueAUnitAddress.Select();
            }
            else if (mCompareValueBTextBox.Name.Equals(name))
            {
                mCompareValueBTextBox.Select();
            }
            else if (CompareValueBUnitAddress.Name.Equals(name))
            {
                if (CompareValueBUnitAddress.Text.Equals(Properties.Resources.UserAddressDefaultText))
                {
                    CompareValueBUnitAddress.Text = "";
                }
                CompareValueBUnitAddress.Select();
            }
        }
        #endregion

        #endregion
    }
}
