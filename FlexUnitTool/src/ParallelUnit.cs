/*
 * Combines up to twelve IN unit outputs into one parallel encoder value that goes to a counter's
 * absolute-encoder input. The data length combo selects one of twelve 32-bit patterns, splits it
 * over the input-select registers at +0x32 and +0x34, and hides the input connectors beyond that
 * length. The data type combo sets bits 1-2 of +0x00. A data length change also raises
 * ParallelDataLengthChanged so a subscriber can redo the input wiring, and each user change is
 * bracketed by setUndo and setRedo.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニット:(パラレルエンコーダ入力) クラス
    /// INユニットの出力をデータ長分まとめて、カウンタのアブソリュートエンコーダ入力に渡す
    /// </summary>
    public class ParallelUnit : UnitsBaseUC
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const string DATALENGTH_LABEL = "Data Length";
        private const string INPUTDATATYPE_LABEL = "Input Data Type";
        private const int LABEL_POS_X = 27;
        /// <summary>
        /// Labels sit at x 27 and combos at x 150.
        /// </summary>
        private const int COMBOBOX_POS_X = 150;

        // 入力コネクタの数(IN 0～IN B)
        private const int INPUT_COUNT = 12;

        // 入力データ種別(+0x00 bit1-2)
        private const ushort INPUT_DATA_TYPE_MASK = 0x0006;
        // データ長ごとの入力選択パターン(+0x32 下位、+0x34 上位)
        private readonly UInt32[] mDataLengthPattern = { 0x2AAAAAA8, 0x2AAAAAA0, 0x2AAAAA80, 0x2AAAAA00, 0x2AAAA800, 0x2AAAA000,
                                                         0x2AAA8000, 0x2AAA0000, 0x2AA80000, 0x2AA00000, 0x2A800000, 0x2A000000 };

        /// <summary>
        /// Data length index i selects pattern entry i and means INPUT_COUNT - i bits; for example,
        /// index 0 is 12 bits and index 11 is 1 bit.
        /// </summary>
        private CustumComboBox mDataLengthCmbBox;
        private CustumComboBox mInputDataTypeCmbBox;

        /// <summary>
        /// インデックス用
        /// </summary>
        private enum MyAddressListIndex
        {
            /// <summary>
            /// The values are positions in MyAddressList and rely on the constructor adding +0x00,
            /// +0x32 and +0x34 in that order.
            /// </summary>
            add80_0 = 0,    // 入力データ種別
            add80_32,       // 入力選択(下位)
            add80_34,       // 入力選択(上位)
        };

        /// <summary>
        /// データ長が変わった(入力配線の引き直し要求)
        /// </summary>
        /// <returns>配線した数</returns>
        public delegate int Parallel_DataLengthChanged_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// A handler returns the number of inputs it wired, but the raise in
        /// DataLengthCmbBox_SelectedIndexChanged discards that count.
        /// </summary>
        public event Parallel_DataLengthChanged_EventHandler ParallelDataLengthChanged;

        /// <summary>
        /// 変更内容
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo;   // 基底クラスの情報
            public int mDataLength;
            public int mInputDataType;
            public UndoRedoInfo(ParallelUnit unit)
            {
                baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseUndoRedo);
            }
            public ParallelUnit CreateUnit()
            {
                // Only the base snapshot feeds the constructor, so the new unit starts from its
                // default selections; mDataLength and mInputDataType are not used here, and
                // GetUndoRedo is what applies them.
                ParallelUnit unit =
                    new ParallelUnit(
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
        /// データ長
        /// </summary>
        public int DataLengthCmbBoxIndex
        {
            get { return mDataLengthCmbBox.SelectedIndex; }
            // Out-of-range values select index 0, which is 12 bits; the setter below falls back to
            // pure binary in the same way.
            set { mDataLengthCmbBox.SelectedIndex = ((value >= 0) && (value < mDataLengthCmbBox.Items.Count)) ? value : 0; }
        }

        /// <summary>
        /// 入力データ種別
        /// </summary>
        public int InputDataTypeCmbBoxIndex
        {
            get { return mInputDataTypeCmbBox.SelectedIndex; }
            set { mInputDataTypeCmbBox.SelectedIndex = ((value >= 0) && (value < mInputDataTypeCmbBox.Items.Count)) ? value : 0; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">ユニット種別</param>
        /// <param name="address">アドレス(0x8000)</param>
        /// <param name="ad">AD値</param>
        /// <param name="defName">定義名</param>
        /// <param name="title">表示名</param>
        /// <param name="p">部品の配置位置</param>
        /// <param name="sz">部品のサイズ</param>
        public ParallelUnit(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
            this.SuspendLayout();

            // 入力コネクタ(IN 0～IN B から)
            for (int i = 0; i < INPUT_COUNT; i++)
            {
                // Connectors are stacked 30 pixels apart from y 30 and named by GetInputName; for
                // example, the twelfth one gets the suffix B.
                AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input, GetInputName(i),
                             string.Format(Properties.Resources.Input_Format, i), new Point(0, 30 + 30 * i),
                             new Color[] { ConnectorUC.ColorNo001, ConnectorUC.ColorNo001 });
            }
            // 出力コネクタ(カウンタのアブソリュートエンコーダへ)
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString(),
                         Properties.Resources.Output, new Point(this.Width - 20, 30), new Color[] { ConnectorUC.ColorNo005, ConnectorUC.ColorNo005 });

            // Settings start below the last input, at 30 + 30 × 12 = 390.
            int y = 30 + 30 * INPUT_COUNT;
            CreateLabel(Properties.Resources.DataLength, LABEL_POS_X, y);
            string[] dataLength = new string[mDataLengthPattern.Length];
            for (int i = 0; i < dataLength.Length; i++)
            {
                // For example, i = 0 gives "12" followed by the bit-unit text.
                dataLength[i] = string.Format("{0}{1}", INPUT_COUNT - i, Properties.Resources.BitUnit);
            }
            mDataLengthCmbBox = CreateCustumComboBox(this, DATALENGTH_LABEL, dataLength, 0, COMBOBOX_POS_X, y);
            mDataLengthCmbBox.SelectedIndexChanged += new EventHandler(DataLengthCmbBox_SelectedIndexChanged);
            this.Controls.Add(mDataLengthCmbBox);

            y += 30;
            CreateLabel(Properties.Resources.InputDataType, LABEL_POS_X, y);
            string[] inputDataType = { Properties.Resources.PureBinary, Properties.Resources.GrayCode };
            mInputDataTypeCmbBox = CreateCustumComboBox(this, INPUTDATATYPE_LABEL, inputDataType, 0, COMBOBOX_POS_X, y);
            mInputDataTypeCmbBox.SelectedIndexChanged += new EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
            this.Controls.Add(mInputDataTypeCmbBox);

            // アドレスエリア追加
            MyAddressList.Add(MyFirstAddress);
            // UpdateDataLength, called later in the constructor, reads list positions 1 and 2, so
            // these adds must come before it.
            MyAddressList.Add((ushort)(MyFirstAddress + 0x32));
            MyAddressList.Add((ushort)(MyFirstAddress + 0x34));
            ushort value;
            for (int idx = 0; idx < MyAddressList.Count; idx++)
            {
                // The value is reset to 0 before each read, so a read that leaves the ref
                // untouched does not reuse the previous register's value.
                value = 0x0000;
                mDataMng.GetFPGAInitData(MyAddressList[idx], ref value);
                UnitData.Add(new UnitsDataInfo(UnitsDataKind.FPGA, MyAddressList[idx], value, false));
            }

            // 配置時のデータ長を設定
            UpdateDataLength();

            this.ResumeLayout();
        }

        /// <summary>
        /// ハンドルが破棄された時に呼ばれる処理
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            mDataLengthCmbBox.SelectedIndexChanged -= new EventHandler(DataLengthCmbBox_SelectedIndexChanged);
            mInputDataTypeCmbBox.SelectedIndexChanged -= new EventHandler(InputDataTypeCmbBox_SelectedIndexChanged);
            // Only the address list is cleared, because this unit fills no connector address list.
            mMyAddressList.Clear();
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// 入力コネクタ名
        /// </summary>
        private static string GetInputName(int index)
        {
            // The index is written in upper-case hex, so 10 and 11 become A and B, matching the IN
            // 0 to IN B naming.
            return ConnectorLabel.Input.ToString() + Convert.ToString(index, 16).ToUpper();
        }

        /// <summary>
        /// データ長を入力選択レジスタと入力コネクタの表示に反映する
        /// </summary>
        private void UpdateDataLength()
        {
            int index = mDataLengthCmbBox.SelectedIndex;
            UInt32 pattern = mDataLengthPattern[index];
            // For example, index 0 takes pattern 0x2AAAAAA8 and writes 0xAAA8 to +0x32 and 0x2AAA
            // to +0x34, each with the full mask 0xFFFF.
            bool ret = UpdateData(MyAddressList[(int)MyAddressListIndex.add80_32], (ushort)(pattern & 0xFFFF), 0xFFFF, true);
            // The &= still runs the second write if the first fails, and one log entry covers
            // either failure.
            ret &= UpdateData(MyAddressList[(int)MyAddressListIndex.add80_34], (ushort)(pattern >> 16), 0xFFFF, true);
            if (!ret)
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[add80_32/add80_34])"));
            }

            // Index 4 gives length 8, so IN0 to IN7 stay visible and IN8 to INB are hidden.
            int length = INPUT_COUNT - index;
            for (int i = 0; i < INPUT_COUNT; i++)
            {
                ConnectorUC connector = GetConnector(ConnectorUC.ConnectorType.Input, GetInputName(i));
                if (connector != null)
                {
                    connector.ConnectorVisible = (i < length);
                }
            }
        }

        private void DataLengthCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This handler follows the same undo/write/redo order as the input data type handler
            // below.
            MainFrame parent = WindowManager.GetInstance().MainFrame;
            bool isValueChanged = mDataLengthCmbBox.IsValueChanged();
            bool undoFlg = false;
            if (isValueChanged)
            {
                undoFlg = parent != null ? parent.setUndo("", 0x0000, "", 0) : false;
            }

            // The registers and connector visibility are updated before the event is raised, so a
            // subscriber that rewires inputs sees the new length.
            UpdateDataLength();
            // 入力配線を引き直す
            if (ParallelDataLengthChanged != null)
            {
                ParallelDataLengthChanged(this, e);
            }

            if (isValueChanged)
            {
                mDataLengthCmbBox.UpdateLastVal();
                ProjectManage.GetInstance().IsProjectEdited = true;
                if (undoFlg)
                {
                    parent.setRedo("", 0x0000, "", 0);
                }
            }
        }

        private void InputDataTypeCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MainFrame parent = WindowManager.GetInstance().MainFrame;
            bool isValueChanged = mInputDataTypeCmbBox.IsValueChanged();
            bool undoFlg = false;
            if (isValueChanged)
            {
                undoFlg = parent != null ? parent.setUndo("", 0x0000, "", 0) : false;
            }

            // The index is shifted into bits 1-2: gray code (index 1) writes 0x0002 and pure
            // binary writes 0, and the mask keeps the other bits of +0x00.
            if (!UpdateData(MyAddressList[(int)MyAddressListIndex.add80_0], (ushort)(mInputDataTypeCmbBox.SelectedIndex << 1), INPUT_DATA_TYPE_MASK, true))
            {
                Logger.Error(string.Format(Properties.Resources.ErrMsgNoGetData, System.Reflection.MethodBase.GetCurrentMethod().Name, "UnitsDataInfo(MyAddressList[add80_0])"));
            }

            if (isValueChanged)
            {
                mInputDataTypeCmbBox.UpdateLastVal();
                ProjectManage.GetInstance().IsProjectEdited = true;
                if (undoFlg)
                {
                    parent.setRedo("", 0x0000, "", 0);
                }
            }
        }

        #region Undoのための処理
        /// <summary>
        /// 値の設定
        /// </summary>
        public void SetUndoRedo(ParallelUnit.UndoRedoInfo undoRedo)
        {
            // LastVal is copied instead of SelectedIndex; the handlers advance it only after
            // setUndo, so during a change it still holds the previous selection.
            undoRedo.mDataLength = mDataLengthCmbBox.LastVal;
            undoRedo.mInputDataType = mInputDataTypeCmbBox.LastVal;
        }

        /// <summary>
        /// 値の取得
        /// </summary>
        public void GetUndoRedo(ParallelUnit.UndoRedoInfo undoRedo)
        {
            GetUndoRedo(undoRedo.baseUndoRedo);
            // Assigning SelectedIndex can raise SelectedIndexChanged, which rewrites the
            // input-select registers and raises ParallelDataLengthChanged.
            mDataLengthCmbBox.SelectedIndex = undoRedo.mDataLength;
            mInputDataTypeCmbBox.SelectedIndex = undoRedo.mInputDataType;
        }
        #endregion
    }
}
