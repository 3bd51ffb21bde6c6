/*
 * A pattern generator unit for a counter detail diagram: a user control with input and output
 * connectors, a pattern-number combo box (Disable or 1 to 10) and a button that opens a modal
 * pattern editor. The pattern data lives in the DataManage singleton. SelectPattern maps each of
 * eight counter slots to a pattern number, where 0 means none. PatternVal keeps each of ten
 * patterns' length in column 0 and its bits from column 1 on. Combo changes and editor edits set
 * or clear this counter's enable bit at the unit's one FPGA address through UpdateData, bracketed
 * by setUndo/setRedo. Static methods pack and unpack the shared tables as bit masks in a
 * PatternDataInfoStruct and render one counter's pattern as text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;
using System.Reflection;
using log4net;
using FlexUnitTool.ExtensionMethods;

namespace FlexUnitTool
{
    public class PatternGenerator : UnitsBaseUC
    {
        #region ログ
        // ログ
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        /// <summary>
        /// Undo/redo snapshot holding the base unit state, the last committed pattern number and,
        /// only while the editor is open, the shared pattern tables.
        /// </summary>
        [Serializable()]
        public class UndoRedoInfo
        {
            public UnitsBaseUC.UndoRedoInfo baseUndoRedo = null;
            public int mPatternNo = 0;

            public int[,] mPatternVal = null;
            public int[] mSelectPattern = null;

            public UndoRedoInfo(PatternGenerator unit)
            {
                this.baseUndoRedo = new UnitsBaseUC.UndoRedoInfo(unit);
                // The argument is the base snapshot type, so this call resolves to an overload
                // taking that type, not the SetUndoRedo declared below; mPatternNo and the tables
                // are not filled here.
                unit.SetUndoRedo(this.baseUndoRedo);
                // The recorded width is stored 40 pixels narrower than captured, e.g. 260 becomes
                // 220; the height is kept.
                baseUndoRedo.mSize = new Size(baseUndoRedo.mSize.Width - 40, baseUndoRedo.mSize.Height);
            }
        }

        //Unit背景に使用する数値入力用のパターン番号を表した文字配列
        private readonly String[] PatternNoValue =
        {
            Properties.Resources.Disable,
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10"
        };

        private const string SETTING_SELECT_LABEL = "Pattern No.";
        private const string SETTING_BUTTON_LABEL = "Pattern Setting";
        private const string SETTING_BUTTON_NAME = "Detail";
        /// <summary>
        /// Index 0 is the Disable entry, so a new unit starts with no pattern selected.
        /// </summary>
        private const Int32 PATTERN_NO_COMBBOX_CREATE_DEFAULT = 0;
        public const String SELECT_BOX_NAME = "Select Box";

        #region ユニットコントロール定義

        /// <summary>
        /// X offsets for labels and for the combo box and button; the constructor places rows at y
        /// = 30 + 35 * row.
        /// </summary>
        private const Int32 LABEL_POS_X = 60;
        private const Int32 BUTTON_POS_X = 170;
        private const Int32 COMBOBOX_POS_X = 170;

        CustumComboBox mPatternNoCmbBox = null;
        Button mPatternSetteingBtn = null;

        #endregion ユニットコントロール定義

        // Pattern Generatorで使用しているカウンタのモードを保存しておくもの。
        private CounterKind mMyCounterSubKind;
        /// <summary>
        /// Counter slot of this unit; it indexes eight-entry bit tables and SelectPattern, so it
        /// must be 0 to 7, and slot 3 owns bit 8.
        /// </summary>
        private Int32 mCounterUnitNum;
        // pattern 用の数値生成機
        private CounterTimer mCounter;

        // パターン設定画面を開いているかどうかのフラグ
        private bool mDispPatternSetting = false;

        /// <summary>
        /// Combo index: 0 is Disable and 1 to 10 are pattern numbers, matching the values stored in
        /// SelectPattern.
        /// </summary>
        public int PatternNo
        {
            get
            {
                return mPatternNoCmbBox.SelectedIndex;
            }
            set
            {
                mPatternNoCmbBox.SelectedIndex = value;
            }
        }

        /// <summary>
        /// 使用しているカウンタがCounterTimerか、ClockPhaseMeasuringか、それとも、簡易モードか
        /// </summary>
        public CounterKind MyCounterSubKind
        {
            get { return mMyCounterSubKind; }
        }

        public Int32 CounterUnitNum
        {
            get { return mCounterUnitNum; }
        }

        public PatternGenerator(CounterUnitsKind kind, CounterKind counterKind, UInt16 address, Int32 ad, string defName,
            string title, Point p, System.Drawing.Size sz, Int32 counterUnitNum, CounterTimer counter)
            : base(kind, address, ad, defName, title, p, sz, false)
        {

            // Layout stays suspended while the connectors and controls are added and is resumed at
            // the end of the constructor.
            this.SuspendLayout();

            mMyCounterSubKind = counterKind;

            mCounter = counter;
            mCounterUnitNum = counterUnitNum;

            Int32 i = 0;
            // コネクター生成
            //入力
            i = 0;
            // Both connectors share row 0 at y = 30; the output one sits 20 pixels inside the
            // right edge.
            AddConnector(ConnectorUC.ConnectorKind.INPUT, ConnectorUC.ConnectorType.Input,
                         ConnectorLabel.Input.ToString(),
                         Properties.Resources.Input, new Point(0, 30 + 30 * i),
                         new Color[] { ConnectorUC.ColorNo006, ConnectorUC.ColorNo006 });
            //出力
            i = 0;
            AddConnector(ConnectorUC.ConnectorKind.OUTPUT, ConnectorUC.ConnectorType.Output,
                         ConnectorLabel.Output.ToString(),
                         Properties.Resources.Output, new Point(Width - 20, 30 + 30 * i),
                         new Color[] { ConnectorUC.ColorNo008, ConnectorUC.ColorNo008 });

            // Row 1 puts the label and combo box at y = 65; row 2 below puts the button at y =
            // 100.
            i++;
            //パターン番号ラベル
            CreateLabel(Properties.Resources.PatternNo, LABEL_POS_X, 30 + 35 * i);

            //コンボボックス
            mPatternNoCmbBox = CreateCustumComboBox(this, SETTING_SELECT_LABEL, PatternNoValue, PATTERN_NO_COMBBOX_CREATE_DEFAULT, COMBOBOX_POS_X, 30 + 35 * i);
            if (mPatternNoCmbBox != null)
            {
                mPatternNoCmbBox.Size = new System.Drawing.Size(110, 18);
                mPatternNoCmbBox.Name = Properties.Resources.PatternNo;
                mPatternNoCmbBox.SelectedIndexChanged += new System.EventHandler(PatternNoCmbBox_SelectedIndexChanged);
                this.Controls.Add(mPatternNoCmbBox);
            }

            i++;
            //パターン設定ラベル
            CreateLabel(Properties.Resources.PatternSetting, LABEL_POS_X, 30 + 35 * i);

            //ボタン
            mPatternSetteingBtn = CreateButton(Properties.Resources.Detail, BUTTON_POS_X, 30 + 35 * i);

            if (mPatternSetteingBtn != null)
            {
                mPatternSetteingBtn.Size = new System.Drawing.Size(120, 24);
                mPatternSetteingBtn.Name = Properties.Resources.PatternSetting;
                mPatternSetteingBtn.Click += new System.EventHandler(this.PatternSetteingBtn_Click);
                this.Controls.Add(mPatternSetteingBtn);

            }
            // The unit owns one address; every later bit update goes to MyAddressList[0].
            mMyAddressList.Add(MyFirstAddress);
            UInt16 val = 0;

            //RAMコントロールから取得
            mDataMng.GetFPGAInitData(mMyAddressList[0], ref val);
            // The value read for that address becomes the unit's single FPGA data entry.
            UnitsDataInfo data = new UnitsDataInfo(UnitsDataKind.FPGA, mMyAddressList[0], val, false);
            UnitData.Add(data);
            this.ResumeLayout();
        }


        /// <summary>
        /// Unhooks and disposes both controls, drops the address and clears this slot in
        /// SelectPattern, so no pattern stays assigned after the unit is destroyed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // イベント削除
            if (mPatternNoCmbBox != null)
            {
                mPatternNoCmbBox.SelectedIndexChanged -= new System.EventHandler(PatternNoCmbBox_SelectedIndexChanged);
                mPatternNoCmbBox.Dispose();
            }
            if (mPatternSetteingBtn != null)
            {
                mPatternSetteingBtn.Click -= new System.EventHandler(this.PatternSetteingBtn_Click);
                mPatternSetteingBtn.Dispose();
            }
            mMyAddressList.Clear();
            // selectPatternの設定値を０に
            Int32[] selectPatternTmp = DataManage.GetInstance().SelectPattern;
            // The array is read, edited and assigned back so that the change goes through the
            // SelectPattern setter.
            selectPatternTmp[this.mCounterUnitNum] = 0;
            DataManage.GetInstance().SelectPattern = selectPatternTmp;

            // Base cleanup runs last, after this unit's own state is cleared.
            base.OnHandleDestroyed(e);
        }

        private void PatternSetteingBtn_Click(object sender, EventArgs e)
        {
            // パターン設定画面が開いている
            mDispPatternSetting = true;

            // 変更前の情報を保存
            Int32 before_upperVal, before_lowerVal, before_No;
            // Limits are parsed from the counter's text before and after the dialog, so text that
            // is not an integer makes Int32.Parse throw here.
            before_upperVal = Int32.Parse(mCounter.UpperLimitTxtBox);
            before_lowerVal = Int32.Parse(mCounter.LowerLimitTxtBox);
            before_No = mPatternNoCmbBox.SelectedIndex;

            // パターン設定前にメモリをチェックする
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.UNIT_PATTERN_GEN_SETTEING_BTN, MemoryClass.MsgKind.NORMAL))
            {
                // The memory check failed, so the flag is cleared and the handler returns before
                // any undo entry is opened.
                mDispPatternSetting = false;
                return;
            }
            // アンドゥ情報を登録する。
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            bool SetUndoFlag = false;
            if (mainFrame != null)
            {
                // setUndo reports whether a snapshot was opened; only then is the matching setRedo
                // called after the dialog.
                SetUndoFlag = mainFrame.setUndo("", 0, "", 0);
            }

            // パターン設定の画面を立ち上げる
            using (PatternGeneratorGridView detail = new PatternGeneratorGridView(this, mCounter))
            {
                // The dialog is modal and mDispPatternSetting stays true until it closes, so
                // SetUndoRedo includes the pattern tables in any snapshot taken meanwhile.
                detail.ShowDialog();
                // アンドゥ・リドゥに登録する為の情報を取得
                if ( SetUndoFlag )
                {
                    // True means nothing changed; the flag is handed to setRedo.
                    bool UndoFlag = true;

                    // 変更後の情報を保存
                    Int32 after_upperVal, after_lowerVal, after_No;
                    after_upperVal = Int32.Parse(mCounter.UpperLimitTxtBox);
                    after_lowerVal = Int32.Parse(mCounter.LowerLimitTxtBox);
                    after_No = mPatternNoCmbBox.SelectedIndex;
                    // 変更前と変更後を比較し、異なれば設定値を更新する
                    if (before_upperVal != after_upperVal || before_lowerVal != after_lowerVal || before_No != after_No ||
                        detail.IsUpdated)
                    {

                        // A limit, the pattern number or the editor's IsUpdated flag changed, e.g.
                        // upper limit 100 became 200, so the enable bits of all counters are
                        // recomputed.
                        UndoFlag = false;

                        // パターン有効ビットの更新
                        this.UpdatePtgenCtrl();
                    }
                    // アンドゥ・リドゥに登録する
                    mainFrame.setRedo(UndoFlag, "", 0, "", 0);
                }
            }
            // パターン設定画面が閉じている
            mDispPatternSetting = false;
        }

        private void PatternNoCmbBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool SetUndoFlag = false;
            // アンドゥ・リドゥ設定確認
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            // The undo bracketing depends on IsValueChanged, but the bit and selection updates
            // below run in either case.
            bool isValueChanged = this.mPatternNoCmbBox.IsValueChanged();
            if (isValueChanged)
            {
                // アンドゥリドゥ用に変更前の情報を保存
                SetUndoFlag = mainFrame != null ? mainFrame.setUndo("", 0, "", 0) : false;
            }

            // Counter slot n owns bit 1 << n.
            UInt16[] bit_No = new UInt16[] { 1, 2, 4, 8, 16, 32, 64, 128 };

            ushort bitNo = 0;
            if (mPatternNoCmbBox.SelectedIndex > 0)
            {
                // Disable (index 0) leaves bitNo at 0, which clears this counter's bit.
                bitNo = bit_No[mCounterUnitNum];
            }

            if (bitNo > 0)
            {
                // Column 0 of row index - 1 is the pattern length, and a zero-length pattern also
                // clears the bit. E.g. slot 2 on pattern 3 of length 5 gives bitNo 4.
                Int32 patternEndNum = DataManage.GetInstance().PatternVal[mPatternNoCmbBox.SelectedIndex - 1, 0];
                if (patternEndNum == 0)
                {
                    bitNo = 0;
                }
            }

            // The third argument is always this slot's bit; the second is that bit or 0, setting
            // or clearing it.
            UpdateData(MyAddressList[0], bitNo, bit_No[mCounterUnitNum],true);

            // selectPatternの設定値更新
            Int32[] selectPatternTmp = DataManage.GetInstance().SelectPattern;
            selectPatternTmp[this.mCounterUnitNum] = mPatternNoCmbBox.SelectedIndex;
            DataManage.GetInstance().SelectPattern = selectPatternTmp;

            //変更前の数値を変更後（今）の数値に入れる
            if (isValueChanged)
            {
                // After this LastVal equals the current index, and SetUndoRedo records LastVal as
                // the pattern number.
                this.mPatternNoCmbBox.UpdateLastVal();
                if (SetUndoFlag)
                {
                    // setRedo is called only if setUndo opened a snapshot above.
                    mainFrame.setRedo("", 0, "", 0);
                }
            }

            // 編集有
            ProjectManage.GetInstance().IsProjectEdited = true;
        }

        /// <summary>
        /// アンドゥ・リドゥボタン押下時のUI状態保持処理
        /// </summary>
        public void SetUndoRedo(PatternGenerator.UndoRedoInfo undoRedo)
        {
            // Patten Generator
            undoRedo.mPatternNo           = this.mPatternNoCmbBox.LastVal;
            // パターン設定値
            if (this.mDispPatternSetting)
            {
                // Tables are captured only while the editor is open; otherwise these fields stay
                // null and GetUndoRedo leaves the shared tables as they are.
                undoRedo.mSelectPattern = mDataMng.SelectPattern;
                undoRedo.mPatternVal    = mDataMng.PatternVal;
            }

        }
        /// <summary>
        /// アンドゥ・リドゥ時の内容表示
        /// </summary>
        public void GetUndoRedo(PatternGenerator.UndoRedoInfo undoRedo)
        {
            // The base unit state is restored before this unit's own fields.
            GetUndoRedo(undoRedo.baseUndoRedo);

            // Patten Generator
            this.mPatternNoCmbBox.SelectedIndex  = undoRedo.mPatternNo;
            // パターン設定値
            if (undoRedo.mSelectPattern != null)
            {
                // Both tables are restored together, keyed only on mSelectPattern being non-null.
                this.mDataMng.SelectPattern = undoRedo.mSelectPattern;
                this.mDataMng.PatternVal    = undoRedo.mPatternVal;
            }
        }

        /// <summary>
        /// 各カウンタのパターン有効ビットを更新する処理です。
        /// </summary>
        public void UpdatePtgenCtrl()
        {
            // パターン設定値の取得
            Int32[] selectPattern = DataManage.GetInstance().SelectPattern;
            Int32[,] patternVal = DataManage.GetInstance().PatternVal;

            // 対象のcounterTimerリスト
            List<CounterUnit> updateCounterList = new List<CounterUnit>();

            // カウンタユニットのみのリスト作成(概要画面の)
            Dictionary<string, UnitsBaseUC> unit_list = DataManage.GetInstance().UnitsList;
            // Collects counter units whose name is the CounterTimer default prefix plus at least
            // one more character and whose mode is CounterTimer16bit_unsigned.
            if (unit_list != null)
            {
                // CounterTimer抽出
                foreach (KeyValuePair<string, UnitsBaseUC> pair in unit_list)
                {
                    // ユニット名：CounterTimer
                    if (pair.Key.Length > ConstClass.UnitsDefaultName[(int)(DEFAULT_UNIT_NAME.COUNTER_TIMER)].Length
                            && pair.Key.StartsWith(ConstClass.UnitsDefaultName[(int)(DEFAULT_UNIT_NAME.COUNTER_TIMER)]))
                    {
                        CounterUnit counter = pair.Value as CounterUnit;
                        // カウンタモード
                        if (counter.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
                        {
                            updateCounterList.Add(counter);
                        }
                    }
                }
            }

            // カウンタ回数
            ushort[] bit_No = new ushort[] { 1, 2, 4, 8, 16, 32, 64, 128 };

            // CounterTimerについて回る。
            foreach (CounterUnit counterUnit in updateCounterList)
            {
                // 詳細図に配置されているCounterTimerユニットのみのリストを作成。
                CounterDetailDataManage dataMng = counterUnit.DetailDiagram.CounterDataMng;
                // Takes the first unit in that counter's detail diagram whose name starts with the
                // PatternGenerator prefix; the bare prefix also matches because the length check
                // is >=.
                PatternGenerator pgUnit = null;
                Dictionary<string, UnitsBaseUC> cdd_unit_list = dataMng.CounterDetailList;
                if (unit_list != null)
                {
                    // PatternGenerator抽出
                    foreach (KeyValuePair<string, UnitsBaseUC> pair in cdd_unit_list)
                    {
                        // ユニット名：PatternGenerator
                        if (pair.Key.Length >= ConstClass.CounterDetailUnitsDefaultName[(Int32)(CDD_UNIT_NAME.PATTERN_GENERATOR)].Length
                                && pair.Key.StartsWith(ConstClass.CounterDetailUnitsDefaultName[(Int32)(CDD_UNIT_NAME.PATTERN_GENERATOR)]))
                        {
                            pgUnit = pair.Value as PatternGenerator;
                            break;
                        }
                    }
                }

                // 設定値から回数を算出
                for (Int32 counterUnitIndex = 0; counterUnitIndex < bit_No.Length; counterUnitIndex++)
                {
                    // For each of the eight slots, the bit is set only if the slot has a pattern
                    // selected and that pattern's length is above 0.
                    UInt16 bitNo = 0;

                    if (selectPattern[counterUnitIndex] > 0)
                    {
                        Int32 patternEndNum = patternVal[selectPattern[counterUnitIndex] - 1, 0];

                        if (patternEndNum > 0)
                        {
                            bitNo = bit_No[counterUnitIndex];
                        }
                    }

                    // E.g. slot 0 on pattern 2 with length 7 writes 1 under bit 1; the write goes
                    // through pgUnit to this unit's own address.
                    pgUnit.UpdateData(MyAddressList[0], bitNo, bit_No[counterUnitIndex], true);
                }
            }
        }

        /// <summary>
        /// Decodes a register value for this slot: if the slot's bit is set, the combo shows the
        /// stored selection and the whole value is written back.
        /// </summary>
        public void SetData(UInt16 adrs, UInt16 val)
        {
            UInt16[] bit_No = new UInt16[] { 1, 2, 4, 8, 16, 32, 64, 128 };

            // デコード開始
            if ((val & bit_No[mCounterUnitNum]) > 0)
            {
                Int32[] selectPattern = DataManage.GetInstance().SelectPattern;
                mPatternNoCmbBox.SelectedIndex = selectPattern[mCounterUnitNum];
                // The full val is passed, not only this slot's bit.
                UpdateData(adrs, val, bit_No[mCounterUnitNum],true);
            }
            else
            {
                // Bit not set: the combo shows the stored selection if above 0, otherwise Disable.
                if (mDataMng.SelectPattern[mCounterUnitNum] > 0)
                {
                    mPatternNoCmbBox.SelectedIndex = mDataMng.SelectPattern[mCounterUnitNum];
                }
                else
                {
                    mPatternNoCmbBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// パターン設定を返す
        /// </summary>
        public static int GetPatternGeneratorData( ref PatternDataInfoStruct patternInfo )
        {
            // Returns 100 times the number of pattern numbers used by at least one counter, plus
            // the number of patterns with a non-zero length. E.g. counters 0 and 3 on pattern 2,
            // and patterns 1 and 2 with lengths, give info[1] = 9 and a result of 102.
            int dataCnt = 0;
            // 各カウンタのパターン割当情報
            Int32[] selectPattern = DataManage.GetInstance().SelectPattern;
            // 各パターンの情報
            Int32[,] patternVal = DataManage.GetInstance().PatternVal;

            // パターンＮｏ割り当て情報

            // 割り当てビット(No.1～No.10に)
            ushort[] pattern_Bit_No = new ushort[] { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512 };

            ushort work = 0;
            for (int noCnt = 1; noCnt <= 10; noCnt++)
            {
                work = 0;
                // 選択されているパターンの中から、noCntのビットをとってくる。（割り当て先）
                for (int counterCnt = 0; counterCnt < 8; counterCnt++)
                {
                    if (selectPattern[counterCnt] == noCnt)
                    {
                        // Bit c of info[n - 1] is set when counter c has pattern n selected.
                        work = (ushort)(work | pattern_Bit_No[counterCnt]);
                    }
                }

                // ビットを立てる
                patternInfo.info[noCnt - 1] = work;

                if (work != 0)
                {
                    dataCnt++;
                }
            }

            dataCnt *= 100;

            // 各パターンの長さ
            for (int patternCnt = 0; patternCnt < 10; patternCnt++)
            {
                // The length is cast to ushort and written to count unchanged otherwise.
                work = (ushort)patternVal[patternCnt, 0];

                if (work != 0)
                {
                    dataCnt++;
                }

                patternInfo.count[patternCnt] = work;
            }

            // 各パターンの内容
            for (int datCnt = 1; datCnt <= 8192; datCnt++)
            {
                work = 0;

                // パターンごとに、データ有無ビットを集める。       
                for (int countPatNum = 0; countPatNum < 10; countPatNum++)
                {
                    // The data cell is read only when step datCnt lies within the pattern's
                    // length, so steps past the length give 0.
                    if (( datCnt <= patternVal[countPatNum,0] )&& ( patternVal[ countPatNum, datCnt ] == 1 ))
                    {
                        work = (ushort)(work | pattern_Bit_No[countPatNum]);
                    }
                }

                // ビットを立てる
                patternInfo.data[datCnt - 1] = work;
            }

            return dataCnt;

        }

        /// <summary>
        /// 詳細図ファイルの中身を読み出し、パターンジェネレータのすべての値を設定しなおす。
        /// </summary>
        /// <param name="patternInfo"></param>
        public static void SetPatternGeneratorData(PatternDataInfoStruct patternInfo)
        {
            // Inverse of GetPatternGeneratorData: rebuilds the selections, lengths and step bits
            // from the packed struct and assigns them back through DataManage.
            Int32[] selectPattern = DataManage.GetInstance().SelectPattern;

            Int32[,] patternVal = DataManage.GetInstance().PatternVal;

            // カウンタビット
            ushort[] pattern_Bit_No = new ushort[] { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512 };

            ushort work = 0;

            if ( patternInfo.info == null )
            {
                // A null info leaves all shared pattern data untouched.
                return;
            }

            // 各パターンの紐づけ
            for (int patternCnt = 1; patternCnt <= 10; patternCnt++)
            {
                work = patternInfo.info[patternCnt - 1];
                for (int counterCnt = 0; counterCnt < 8; counterCnt++)
                {
                    if ((work & pattern_Bit_No[counterCnt]) > 0)
                    {
                        // If a counter's bit appears in several info entries, the highest pattern
                        // number wins; counters absent from every entry keep their old selection.
                        selectPattern[counterCnt] = patternCnt;
                    }
                }
            }

            // パターンの長さ
            for (int patternCnt = 0; patternCnt < 10; patternCnt++)
            {
                work = patternInfo.count[patternCnt];
                // The lengths are copied as they are.
                patternVal[patternCnt, 0] = work;
            }

            // 各パターンの内容
            for (int datCnt = 1; datCnt <= 8192; datCnt++)
            {
                work = patternInfo.data[datCnt - 1];

                for (int patternCnt = 0; patternCnt < 10; patternCnt++)
                {
                    if ((work & pattern_Bit_No[patternCnt]) > 0)
                    {
                        // Every column from 1 to 8192 is overwritten, including those past the
                        // pattern's length.
                        patternVal[patternCnt, datCnt] = 1;
                    }
                    else
                    {
                        patternVal[patternCnt, datCnt] = 0;
                    }
                }
            }

            // 設定値変更操作
            DataManage.GetInstance().SelectPattern = selectPattern;

            // 情報保存
            DataManage.GetInstance().PatternVal = patternVal;

        }

        /// <summary>
        /// 対象のカウンタの使用しているパターンの情報を返す
        /// </summary>
        /// <param name="patternInfo"></param>
        /// <param name="counter"></param>
        /// <returns></returns>
        public static String GetPatternString(ref PatternDataInfoStruct patternInfo, int counter )
        {
            // Builds "length:bits" for one counter, e.g. counter 1 on pattern 3 of length 4 gives
            // "4:" followed by four 0/1 digits.
            String ret = "";

            // カウンターのビット情報
            UInt16[] bit_No = new UInt16[] { 1, 2, 4, 8, 16, 32, 64, 128, 256, 512 };

            // The counter index is used as an index into a ten-entry bit table.
            int counterBit = bit_No[counter];
            UInt16 patternNo = 0;

            // パターンナンバー
            for ( ushort patternIndex = 0; patternIndex < 10; patternIndex++ )
            {
                // ビット情報があるか。
                if ((patternInfo.info[patternIndex] & counterBit ) > 0 )
                {
                    // パターンナンバー取得
                    patternNo = (ushort)(patternIndex+1);

                    // The first pattern whose info entry holds the counter's bit is used.
                    break;
                }
            }

            int upperVal = 0;
            // 上限値取得
            if ( patternNo <= 0 )
            {
                // No pattern found gives length 0, so the loop below adds nothing and the result
                // is "0:".
                upperVal = 0;
            }
            else
            {
                upperVal = patternInfo.count[patternNo-1];
            }

            // パターンのデータを文字列に。
            ret = upperVal + ":";

            for ( int datCnt = 0; datCnt < upperVal; datCnt++ )
            {
                // data[datCnt] holds step datCnt + 1, and the pattern's bit is tested in it.
                int bit = ((patternInfo.data[datCnt] & bit_No[patternNo - 1]) > 0) ?
                                1 : 0;
                ret += bit;
            }

            return ret;
        }

    }
}
