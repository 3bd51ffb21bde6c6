/*
 * Holds the application's shared data model. There is a lazily created main instance, plus a
 * separate instance that GetInstance returns instead while VerifyFlag is true. The class builds
 * copy/paste and user-block payloads from units and their wiring, and resolves tab names for zoom
 * lookups. It gathers FPGA register writes from changed unit, connector and latch data: a
 * register's first value starts from its FPGA initial value, and later values are merged by OR.
 * Comments move between controls, records and a binary layout; the sizes GetCommentDataSize
 * computes equal the bytes WriteComentDataToBinary writes, and GetCommentDataFromBinary reads the
 * same field order back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// データ管理クラス(生成・状態・コピー・コメント・プロジェクト形式変換)
    /// </summary>
    public partial class DataManage : IDisposable
    {
        #region 定数・staticメンバー
        // ユニット種別(UnitsKind)毎の配置最大数
        private static readonly int[] mUnitSetMax = { 0, 12, 1, 16, 8, 6, 2, 1, 8, 4, 8, 6, 16, 0, 0 };

        // ユニット種別(UnitsKind)毎の配置原点
        private static readonly Point[] mUnitOffsetPosition;

        // 32bitカウンタユニットの高さ
        private const int COUNTER_32BIT_HEIGHT = 240;

        // パターン数・パターン長
        private const int PATTERN_NUM = 10;
        private const int PATTERN_LENGTH = 8192;
        /// <summary>
        /// Length of the SelectPattern array, one entry per counter.
        /// </summary>
        private const int PATTERN_COUNTER_NUM = 8;

        // プロジェクトファイルの追加情報ID
        private const int PATTERN_DATA_ADD_ID = 4;
        /// <summary>
        /// Written into addId so SetLogicAnalyzer_ForProjectFormat can tell whether the block it
        /// reads holds logic analyzer data.
        /// </summary>
        private const int LOGIC_ANALYZER_ADD_ID = 5;

        // コメント情報(ファイル形式)のヘッダ・固定部のバイト数
        private const uint COMMENT_HEADER_SIZE = 12;
        /// <summary>
        /// The header is 12 bytes: Int16 flag, Int16 filler, UInt32 total and Int32 count. Each
        /// comment's fixed part is 24 bytes: two Int16, four Int32 for geometry and an Int32 text
        /// length, followed by the text bytes.
        /// </summary>
        private const uint COMMENT_DATA_FIX_SIZE = 24;

        // CRC-32(反転)生成多項式
        private const uint CRC32_POLYNOMIAL = 0xEDB88320;

        /// <summary>
        /// Runs before the first use of the class. Entries are indexed by (int)UnitsKind and must
        /// stay in step with mUnitSetMax; the first and the last two slots are (0,0), and units in
        /// the same column share one PanelBlockOffset_X entry.
        /// </summary>
        static DataManage()
        {
            // 配置原点は列(PanelBlockOffset_X)と各ユニットのY軸原点から求める
            mUnitOffsetPosition = new Point[]
            {
                new Point(0, 0),
                new Point(PanelBlockOffset_X[0], IN_Offset_Y),
                new Point(PanelBlockOffset_X[0], SYNC_Offset_Y),
                new Point(PanelBlockOffset_X[0], Y_Offset_Y),
                new Point(PanelBlockOffset_X[0], OUTPUT_Offset_Y),
                new Point(PanelBlockOffset_X[0], OUTPUT_DIF_Offset_Y),
                new Point(PanelBlockOffset_X[1], SSI_Offset_Y),
                new Point(PanelBlockOffset_X[1], Parallel_Offset_Y),
                new Point(PanelBlockOffset_X[2], Counter_Offset_Y),
                new Point(PanelBlockOffset_X[3], Logic_Operation_Offset_Y),
                new Point(PanelBlockOffset_X[4], OUT_Offset_Y),
                new Point(PanelBlockOffset_X[4], OUT_DIF_Offset_Y),
                new Point(PanelBlockOffset_X[4], SI_Offset_Y),
                new Point(0, 0),
                new Point(0, 0),
            };
        }

        /// <summary>
        /// インスタンス取得(検証中は検証用のインスタンス)
        /// </summary>
        public static DataManage GetInstance()
        {
            // While verifying, the verification instance is returned and the main instance is
            // neither created nor used.
            if (_VerifyFlag)
            {
                return _InstanceVerify;
            }
            if (_Instance == null)
            {
                _Instance = new DataManage();
            }
            return _Instance;
        }

        /// <summary>
        /// 検証中フラグ。trueにすると検証用のインスタンスを生成し、falseに戻すと破棄する
        /// </summary>
        public static bool VerifyFlag
        {
            get { return _VerifyFlag; }
            set
            {
                // Assigning the current value does nothing, so setting true twice does not replace
                // a verification instance that is in use.
                if (value == _VerifyFlag)
                {
                    return;
                }
                if (value)
                {
                    // The instance is built before the flag is raised, so GetInstance keeps
                    // returning the main instance until the new one exists.
                    _InstanceVerify = new DataManage();
                    _VerifyFlag = true;
                }
                else
                {
                    // The flag is lowered first, so GetInstance already returns the main instance
                    // while the verification instance is being disposed.
                    _VerifyFlag = false;
                    if (_InstanceVerify != null)
                    {
                        _InstanceVerify.Dispose();
                        _InstanceVerify = null;
                    }
                }
            }
        }

        /// <summary>
        /// ユニットの自然順ソートキー(数字部分を桁揃えした名前)
        /// </summary>
        public static string SortSelector(KeyValuePair<string, UnitsBaseUC> item)
        {
            // Pads every digit run to 10 characters so that ordinal string order becomes numeric
            // order. "Counter2" becomes "Counter0000000002" and sorts before "Counter10", which
            // becomes "Counter0000000010". PadLeft leaves runs longer than 10 digits unchanged.
            return Regex.Replace(item.Key, @"\d+", m => m.Value.PadLeft(10, '0'));
        }
        #endregion

        #region フィールド
        private bool mSecurityEnable;
        private UserLibFile mCopyData;
        private List<CommentPartsUC> mCommentPartsList;
        /// <summary>
        /// Holds the comment chosen by CopyCommentParts and whether it was copied or cut.
        /// </summary>
        private CommentCopyData mCommentCopyData;
        private Int32[] mSelectPattern;
        private Int32[,] mPatternVal;
        /// <summary>
        /// Looked up with the indexer in GetFontConfig, so a kind with no entry throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<FontPointConfig, FontConfig> mFontConfig;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private DataManage()
        {
            mTreeNodeName = new Dictionary<String, List<UnitTreeKindData>>();
            mTreeNodeUserLib = new Dictionary<String, List<UnitTreeKindData>>();
            mUnitsList = new UnitListDictionary<string, UnitsBaseUC>();
            mInvalidUnitsList = new Dictionary<string, UnitsBaseUC>();
            mYInfoList = new Dictionary<ushort, PrjYInfo>();
            m_AllScaleInfo = new Dictionary<string, ScaleInfo>();
            // The displayed scale starts at 1.0, meaning no zoom.
            m_NowDispScaleInfo = new ScaleInfo(1.0f);
            mCommentPartsList = new List<CommentPartsUC>();
            mCommentCopyData = new CommentCopyData();
            mCommentDispState = true;
            // Starts empty rather than null, so reading StartupArgs[0] needs a length check but
            // not a null check.
            mStartupArgs = new string[0];

            mFontConfig = new Dictionary<FontPointConfig, FontConfig>();
            // Seeds the unit font and the main menu font from the current system defaults.
            mFontConfig.Add(FontPointConfig.unitFont, new FontConfig { fontName = Control.DefaultFont.Name, point = Control.DefaultFont.Size });
            mFontConfig.Add(FontPointConfig.mainMenu, new FontConfig { fontName = SystemFonts.MenuFont.Name, point = SystemFonts.MenuFont.Size });

            // Run after the collections exist: the FPGA initial-value table is built, the pattern
            // data is zero-filled and the logic analyzer view is reset to defaults.
            CreateFPGAInitTable();
            ClearPatternGeneratorData();
            InitialLogicAnalyzerData();
        }

        #region プロパティ
        /// <summary>パーツリスト(呼び出し時点の写し)</summary>
        public Dictionary<string, UnitsBaseUC> UnitsList
        {
            // Returns a new Dictionary on every read. Adding or removing entries through it leaves
            // mUnitsList unchanged, but the unit controls it holds are the same objects.
            get { return new Dictionary<string, UnitsBaseUC>(mUnitsList); }
        }

        /// <summary>起動時引数([0]起動時IO番号)</summary>
        public string[] StartupArgs
        {
            get { return mStartupArgs; }
            set { mStartupArgs = value; }
        }

        /// <summary>セキュリティ有効</summary>
        public bool SecurityEnable
        {
            get { return mSecurityEnable; }
            set { mSecurityEnable = value; }
        }

        /// <summary>ユニットのコピー情報</summary>
        public UserLibFile CopyData
        {
            get { return mCopyData; }
            set { mCopyData = value; }
        }

        /// <summary>コメントの表示状態</summary>
        public bool CommentDispState
        {
            get { return mCommentDispState; }
            set { mCommentDispState = value; }
        }

        /// <summary>配置済みコメント</summary>
        public List<CommentPartsUC> CommentPartsList
        {
            get { return mCommentPartsList; }
        }

        /// <summary>コメントのコピー情報</summary>
        public CommentCopyData CommentCopyData
        {
            get { return mCommentCopyData; }
        }

        /// <summary>全倍率情報(タブ名毎)</summary>
        public Dictionary<string, ScaleInfo> AllScaleInfo
        {
            get { return m_AllScaleInfo; }
        }

        /// <summary>32bitカウンタユニットの大きさ</summary>
        public Size Counter32bitSize
        {
            // Uses the normal counter unit's width and a fixed height of 240.
            get { return new Size(mUnitSetSize[(int)UnitsKind.Counter].Width, COUNTER_32BIT_HEIGHT); }
        }

        /// <summary>FPGAレジスタ初期値</summary>
        public Dictionary<ushort, ushort> InitRegisterData
        {
            get { return mInitRegisterData; }
        }

        /// <summary>カウンタ毎の選択パターン番号(0:なし、1～10)。取得・設定とも写し</summary>
        public Int32[] SelectPattern
        {
            // Both directions clone the array, so neither the caller nor the stored field sees
            // later changes made through the other. Setting null throws NullReferenceException.
            get { return (Int32[])mSelectPattern.Clone(); }
            set { mSelectPattern = (Int32[])value.Clone(); }
        }

        /// <summary>パターン毎の[0]長さ・[1～8192]出力値。取得・設定とも写し</summary>
        public Int32[,] PatternVal
        {
            // Clone copies every element of the 10 x 8193 array (81,930 ints) on each get and set,
            // so read it once into a local rather than indexing the property in a loop.
            get { return (Int32[,])mPatternVal.Clone(); }
            set { mPatternVal = (Int32[,])value.Clone(); }
        }

        /// <summary>WatchStateを返却する処理の登録</summary>
        public event Func<WatchState> OnRequestWatchState
        {
            // Handlers are combined into one multicast delegate. When several are added, invoking
            // it returns only the last handler's result.
            add { requestWatchStateFunc += value; }
            remove { requestWatchStateFunc -= value; }
        }
        #endregion

        #region ユニット選択・コピー
        /// <summary>選択されているユニット(なければnull)</summary>
        public UnitsBaseUC GetSelectedUnit()
        {
            // Returns the first selected unit in dictionary order; if several units are selected,
            // only one is reported.
            foreach (KeyValuePair<string, UnitsBaseUC> item in mUnitsList)
            {
                if (item.Value.Selected)
                {
                    return item.Value;
                }
            }
            return null;
        }

        /// <summary>ユニットが選択されているか</summary>
        public bool IsUnitSelected()
        {
            return GetSelectedUnit() != null;
        }

        /// <summary>ユニットがコピーされているか</summary>
        public bool IsUnitCopied()
        {
            return mCopyData != null;
        }

        /// <summary>コピー情報をクリアする</summary>
        public void ClearCopyData()
        {
            mCopyData = null;
        }

        /// <summary>コピーしたユニットを新規追加で貼り付けられるか</summary>
        public bool IsPossibleKindAddAndPaste()
        {
            // Without copy data there is nothing to paste. Otherwise the copied unit's kind must
            // be one of the kinds that can be deleted.
            return (mCopyData != null) && IsPossibleKindBlockExport(mCopyData.data.unitKind);
        }

        /// <summary>ユーザブロックとして発行(コピー)できる種別か(ユーザが配置するユニット)</summary>
        public bool IsPossibleKindBlockExport(UnitsKind kind)
        {
            return IsPossibleKindBlockDelete(kind);
        }

        /// <summary>削除できる種別か(ユーザが配置するユニット)</summary>
        public bool IsPossibleKindBlockDelete(UnitsKind kind)
        {
            // Only SSI, Parallel, Counter and Logic_Operation count as user-placed. Every other
            // kind returns false, so it cannot be deleted or exported as a block.
            switch (kind)
            {
                case UnitsKind.SSI:
                case UnitsKind.Parallel:
                case UnitsKind.Counter:
                case UnitsKind.Logic_Operation:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>ロジックアナライザの起動元にできる種別か</summary>
        public bool IsLogicAnalyzer(UnitsKind kind)
        {
            switch (kind)
            {
                case UnitsKind.IN:
                case UnitsKind.SYNC:
                case UnitsKind.Counter:
                case UnitsKind.Logic_Operation:
                case UnitsKind.OUT:
                case UnitsKind.OUT_DIF:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ユニットの貼り付け・ユーザブロック用データを作成する
        /// </summary>
        /// <param name="unit">対象ユニット</param>
        /// <param name="connectLine">全体図の配線</param>
        public UserLibFile CreateUnitPasteData(UnitsBaseUC unit, ConnectLine connectLine)
        {
            // The header records the current project file version, the current time and the unit's
            // display name.
            UserLibFile file = new UserLibFile();
            ST_ProjectFileVersion ver = VersionManage.ProjectFileVersion();
            file.header.upVer = ver.upper;
            file.header.lowVer = ver.lower;
            file.header.fileModDate = DateTime.Now;
            file.header.dispUnitName = unit.TitleName;

            file.data.unitKind = unit.MyKind;
            file.data.unitDetailList = new List<UnitValues>();
            file.data.connectLinePasteInfoList = new List<ConnectLinePasteInfo>();
            file.data.selfConnectLineInfoList = new List<ConnectLinePasteInfo>();
            file.data.commentList = new List<CommentInfoData>();

            // A counter is stored as its detail diagram: the values of every detail unit, every
            // non-fixed detail wire, and the comments placed on that counter's detail form.
            CounterUnit counter = unit as CounterUnit;
            if (counter != null)
            {
                file.data.counterKind = counter.MyCounterKind;
                CounterDetailDataManage detailMng = counter.DetailDiagram.CounterDataMng;
                foreach (KeyValuePair<string, UnitsBaseUC> item in detailMng.CounterDetailList)
                {
                    file.data.unitDetailList.Add(CreateUnitValues(item.Value));
                }
                // 固定配線以外の詳細図の配線
                foreach (ConnectLineInfo line in counter.DetailDiagram.GetConnectLine.ConnectLines)
                {
                    if (!line.fixedWire)
                    {
                        UnitsBaseUC startUnit = line.startPosConnect.Parent as UnitsBaseUC;
                        // The wire is marked invalid when looking up the start unit's DefaultName
                        // in the counter's detail data yields an object other than the wire's
                        // actual start unit.
                        file.data.connectLinePasteInfoList.Add(CreateConnectLinePasteInfo(line,
                            detailMng.GetUnitData(counter.DefaultName, startUnit.DefaultName, false) != startUnit));
                    }
                }
                foreach (CommentPartsUC part in GetCommentListForFormKind(GetFormKind(counter)))
                {
                    file.data.commentList.Add(ConvertCommentPartsUC(part));
                }
            }
            else
            {
                UnitValues values = CreateUnitValues(unit);
                SSIUnit ssi = unit as SSIUnit;
                if (ssi != null)
                {
                    // SSI units also carry their SSIData structure along with the control values.
                    values.ssiStruct = ssi.SSIData;
                }
                file.data.unitDetailList.Add(values);
            }

            // ユニット内で完結する配線
            if (connectLine != null)
            {
                // Keeps only wires whose two ends are both on this unit; wires to other units are
                // not copied.
                foreach (ConnectLineInfo line in connectLine.ConnectLines)
                {
                    if ((line.startPosConnect.Parent == unit) && (line.endPosConnect.Parent == unit))
                    {
                        file.data.selfConnectLineInfoList.Add(CreateConnectLinePasteInfo(line, false));
                    }
                }
            }
            return file;
        }

        /// <summary>
        /// ユニットの設定値(コントロール順の表示値)を取得する。SetUnitValuesの逆
        /// </summary>
        private UnitValues CreateUnitValues(UnitsBaseUC unit)
        {
            // Values are stored in the order of unit.Controls, so restoring them needs the
            // controls in the same order. Combo boxes on Parallel and SSI units are saved as
            // SelectedIndex text ("-1" when nothing is chosen); every other control is saved as
            // its Text.
            UnitValues values = new UnitValues();
            values.unitName = unit.DefaultName;
            values.valueList = new List<string>();
            bool indexSave = (unit is ParallelUnit) || (unit is SSIUnit);
            foreach (Control control in unit.Controls)
            {
                CustumComboBox comboBox = control as CustumComboBox;
                if ((comboBox != null) && indexSave)
                {
                    values.valueList.Add(comboBox.SelectedIndex.ToString());
                }
                else
                {
                    values.valueList.Add(control.Text);
                }
            }
            return values;
        }

        /// <summary>
        /// 配線の貼り付け情報を作成する
        /// </summary>
        private ConnectLinePasteInfo CreateConnectLinePasteInfo(ConnectLineInfo line, bool invalid)
        {
            // Each end is stored as unit DefaultName, connector name and connector type, so the
            // wire can be rebuilt on units found by name.
            UnitsBaseUC startUnit = line.startPosConnect.Parent as UnitsBaseUC;
            UnitsBaseUC endUnit = line.endPosConnect.Parent as UnitsBaseUC;
            ConnectLinePasteInfo info = new ConnectLinePasteInfo();
            info.startUnitDefaultName = startUnit.DefaultName;
            info.startPosConnectName = GetConnectorName(startUnit, line.startPosConnect);
            info.startPosConnectType = line.startPosConnect.ConnectType;
            info.endUnitDefaultName = endUnit.DefaultName;
            info.endPosConnectName = GetConnectorName(endUnit, line.endPosConnect);
            info.endPosConnectType = line.endPosConnect.ConnectType;
            info.invalidFg = invalid;
            return info;
        }

        /// <summary>
        /// ユニットのコネクタ名(GetConnectorで指定する名前)を取得する
        /// </summary>
        private static string GetConnectorName(UnitsBaseUC unit, ConnectorUC connector)
        {
            // Returns the connector's Name when it is one of the unit's connectors, and an empty
            // string when it is not.
            foreach (KeyValuePair<string, ConnectorUC> item in unit.Connector)
            {
                if (item.Value == connector)
                {
                    return connector.Name;
                }
            }
            return string.Empty;
        }
        #endregion

        #region タブ・フォント
        /// <summary>
        /// 倍率情報のキーとなるタブ名を取得する
        /// </summary>
        /// <param name="obj">全体図・カウンタ詳細図・その上のコントロール・タブ</param>
        /// <returns>タブ名(特定できなければ空文字)</returns>
        public string GetTabTitle(object obj)
        {
            // A string argument is taken as the tab name unchanged.
            string title = obj as string;
            if (title != null)
            {
                return title;
            }

            // Walks up the parent chain. The nearest AllCircuitUC gives the overall diagram title
            // and the nearest CounterDetailUC gives its counter's title, whichever is found first.
            for (Control control = obj as Control; control != null; control = control.Parent)
            {
                if (control is AllCircuitUC)
                {
                    return Properties.Resources.AllCircuitTitleName;
                }
                CounterDetailUC detail = control as CounterDetailUC;
                if (detail != null)
                {
                    return detail.ParentCounterUnit.TitleName;
                }
            }

            // タブページはタブ名を表示文字列に持つ
            Control page = obj as Control;
            // Anything else is treated as a tab page, whose Text is accepted only if it is already
            // a key in m_AllScaleInfo.
            if ((page != null) && m_AllScaleInfo.ContainsKey(page.Text))
            {
                return page.Text;
            }
            return String.Empty;
        }

        /// <summary>フォント設定を取得する</summary>
        public FontConfig GetFontConfig(FontPointConfig kind)
        {
            return mFontConfig[kind];
        }
        #endregion

        #region パターンジェネレータ・ロジックアナライザ・レジスタ初期値
        /// <summary>パターンジェネレータの設定をクリアする</summary>
        public void ClearPatternGeneratorData()
        {
            // Zero-filled arrays: every counter selects pattern 0 (none) and every pattern has
            // length 0.
            mSelectPattern = new Int32[PATTERN_COUNTER_NUM];
            // Column 0 holds the length and columns 1..8192 hold the values, hence the extra
            // column.
            mPatternVal = new Int32[PATTERN_NUM, PATTERN_LENGTH + 1];
        }

        /// <summary>保存時のパターン情報を加工する</summary>
        public int GetData4ProjectFormat_PatternData(ref PatternDataInfo patternData)
        {
            // Returns the count reported by PatternGenerator and stamps addId 4 so the block reads
            // back as pattern data.
            int cnt = PatternGenerator.GetPatternGeneratorData(ref patternData.pattern);
            patternData.addId = PATTERN_DATA_ADD_ID;
            return cnt;
        }

        /// <summary>ロジックアナライザの設定を初期化する</summary>
        public void InitialLogicAnalyzerData()
        {
            m_stLogiAnaDataView = new ST_LOGIANA_DATA_VIEW();
        }

        /// <summary>保存時のロジックアナライザ情報を加工する</summary>
        public void GetLogicAnalyzer_ForProjectFormat(out LogicAnalyzerDataInfo logiAna)
        {
            // Booleans are stored as 1/0 and enums as UInt16 for the file layout.
            logiAna = new LogicAnalyzerDataInfo();
            logiAna.addId = LOGIC_ANALYZER_ADD_ID;
            logiAna.trigaKind = (UInt16)m_stLogiAnaDataView.TrigaKind;
            logiAna.blockNo = m_stLogiAnaDataView.BlockNo;
            logiAna.eventSignalNo = m_stLogiAnaDataView.EventSignalNo;
            logiAna.trigaOnOff = (UInt16)(m_stLogiAnaDataView.bTrigaOnOff ? 1 : 0);
            logiAna.samplingInterval = (UInt16)m_stLogiAnaDataView.SamplingInterval;
            logiAna.samplingPoints = m_stLogiAnaDataView.uiSamplingPoints;
            logiAna.beforeTrigaPoints = m_stLogiAnaDataView.BeforeTrigaPoints;
            logiAna.afterTrigaPoints = m_stLogiAnaDataView.AfterTrigaPoints;
            logiAna.autoTriga = (UInt16)(m_stLogiAnaDataView.bAutoTriga ? 1 : 0);
        }

        /// <summary>プロジェクトファイルのロジックアナライザ情報を設定する(情報が無ければ初期化)</summary>
        public void SetLogicAnalyzer_ForProjectFormat(LogicAnalyzerDataInfo logiAna)
        {
            // Resets first, so a block whose addId is not 5 leaves the default view instead of
            // half-applied values.
            InitialLogicAnalyzerData();
            if (logiAna.addId != LOGIC_ANALYZER_ADD_ID)
            {
                return;
            }
            m_stLogiAnaDataView.TrigaKind = (LOGIC_ANALYZER_TRIGA_KIND)logiAna.trigaKind;
            m_stLogiAnaDataView.BlockNo = logiAna.blockNo;
            m_stLogiAnaDataView.EventSignalNo = logiAna.eventSignalNo;
            // Any non-zero value reads as true, which covers the 1/0 that
            // GetLogicAnalyzer_ForProjectFormat writes.
            m_stLogiAnaDataView.bTrigaOnOff = (logiAna.trigaOnOff != 0);
            m_stLogiAnaDataView.SamplingInterval = (LOGIC_ANALYZER_SAMPLING_INTERVAL)logiAna.samplingInterval;
            m_stLogiAnaDataView.uiSamplingPoints = logiAna.samplingPoints;
            m_stLogiAnaDataView.BeforeTrigaPoints = logiAna.beforeTrigaPoints;
            m_stLogiAnaDataView.AfterTrigaPoints = logiAna.afterTrigaPoints;
            m_stLogiAnaDataView.bAutoTriga = (logiAna.autoTriga != 0);
        }

        /// <summary>起動時IO番号情報を書き込む</summary>
        public void WriteStartIoDataToBinary(BinaryWriter writer, StartIoDataInfo ioData)
        {
            ProjectFile.WriteTo(writer, ioData);
        }

        /// <summary>ロジックアナライザ情報を書き込む</summary>
        public void WriteLogicAnalyzerDataToBinary(BinaryWriter writer, LogicAnalyzerDataInfo logiAna)
        {
            ProjectFile.WriteTo(writer, logiAna);
        }

        /// <summary>
        /// CRC-32(生成多項式0x04C11DB7の反転、初期値・最終XOR 0xFFFFFFFF)を求める
        /// </summary>
        /// <param name="data">対象データ</param>
        /// <param name="lowByteFirst">各ワードを下位バイト→上位バイトの順に計算する</param>
        public int CreateCRC32(ushort[] data, bool lowByteFirst)
        {
            // The reflected CRC-32: bytes are fed least significant bit first, starting from all
            // ones, and the result is inverted at the end.
            uint crc = 0xFFFFFFFF;
            foreach (ushort word in data)
            {
                byte low = (byte)(word & 0x00FF);
                byte hi = (byte)((word & 0xFF00) >> 8);
                // Example: word 0x1234 feeds 0x34 then 0x12 when lowByteFirst is true, and 0x12
                // then 0x34 when it is false; the two orders give different CRCs.
                crc = UpdateCRC32(crc, lowByteFirst ? low : hi);
                crc = UpdateCRC32(crc, lowByteFirst ? hi : low);
            }
            // An empty array gives 0. In the default unchecked context, results above 0x7FFFFFFF
            // come back as negative ints.
            return (int)(crc ^ 0xFFFFFFFF);
        }

        private static uint UpdateCRC32(uint crc, byte data)
        {
            // XORs the byte into the low 8 bits, then shifts right eight times, XORing in the
            // polynomial whenever a 1 falls off bit 0.
            crc ^= data;
            for (int bit = 0; bit < 8; bit++)
            {
                crc = ((crc & 1) != 0) ? ((crc >> 1) ^ CRC32_POLYNOMIAL) : (crc >> 1);
            }
            return crc;
        }
        #endregion

        #region レジスタデータ
        /// <summary>ビットを設定(resetFlg時は解除)する</summary>
        public void SetBitData(ref ushort target, ushort val, bool resetFlg)
        {
            // Example: with target 0x00F0 and val 0x0030, setting leaves 0x00F0 and resetting
            // gives 0x00C0.
            if (resetFlg)
            {
                target &= (ushort)~val;
            }
            else
            {
                target |= val;
            }
        }

        /// <summary>
        /// ユーザ指定アドレスが指定種別のものならFPGAアドレス(Hi/Low)をリストに加える
        /// </summary>
        public void GetSetUserAddress(UserAddressInfo userInfo, UserAddressSetKind kind, UserAddressHiLowKind hi_Low, ref List<ushort> data)
        {
            if (userInfo.setKind != kind)
            {
                return;
            }
            // Each address is added only once; duplicates are skipped, so the list keeps the order
            // in which addresses were first seen.
            ushort address = (hi_Low == UserAddressHiLowKind.HiSpeed) ? userInfo.FPGA_HiAddress : userInfo.FPGA_LowAddress;
            if (!data.Contains(address))
            {
                data.Add(address);
            }
        }

        /// <summary>ユニットの拡張情報を設定する</summary>
        public void SetUnitExData(ref PrjExInfo exData, UnitsBaseUC unit)
        {
            exData.unitKind = (Int16)unit.MyKind;
            CounterUnit counter = unit as CounterUnit;
            // Units other than counters store sub-kind 0.
            exData.unitSubKind = (counter != null) ? (Int16)counter.MyCounterKind : (Int16)0;
            exData.ad = (Int16)unit.MyAD;
            exData.dispName = unit.TitleName;
            exData.width = unit.Width;
            exData.height = unit.Height;
            exData.posX = unit.Location.X;
            exData.posY = unit.Location.Y;
        }

        /// <summary>レジスタ値を加える(同じアドレスは初期値にビット和で重ねる)</summary>
        private void AddRegisterValue(ref Dictionary<ushort, ushort> regData, ushort address, ushort value)
        {
            // The first value for an address starts from the FPGA initial value, later ones from
            // the value already collected, and all are merged by OR, so bits are only ever set.
            // Example: initial 0x0100, then values 0x0001 and 0x0010, gives 0x0111.
            ushort current = 0;
            if (!regData.TryGetValue(address, out current))
            {
                GetFPGAInitData(address, ref current);
            }
            regData[address] = (ushort)(current | value);
        }

        /// <summary>変更されたユニットデータをレジスタデータに加える</summary>
        private void AddRegisterValue(ref Dictionary<ushort, ushort> regData, IEnumerable<UnitsDataInfo> unitData)
        {
            // Null unit data adds nothing, and only entries flagged as changed contribute.
            if (unitData == null)
            {
                return;
            }
            foreach (UnitsDataInfo data in unitData)
            {
                if (data.changed)
                {
                    AddRegisterValue(ref regData, data.address, data.value);
                }
            }
        }

        /// <summary>変更されたコネクタのレジスタデータを加える</summary>
        private void AddConnectorRegisterValue(ref Dictionary<ushort, ushort> regData, UnitsBaseUC unit)
        {
            if (unit.Connector == null)
            {
                return;
            }
            foreach (KeyValuePair<string, ConnectorUC> item in unit.Connector)
            {
                // Changed, RegAddr and RegData are read as parallel arrays: index i of each
                // describes one register write.
                for (int loop = 0; loop < item.Value.Changed.Length; loop++)
                {
                    if (item.Value.Changed[loop])
                    {
                        AddRegisterValue(ref regData, item.Value.RegAddr[loop], item.Value.RegData[loop]);
                    }
                }
            }
        }

        /// <summary>ユニットデータのレジスタデータ</summary>
        public void GetRegisterDataForUnit(KeyValuePair<string, UnitsBaseUC> value, ref Dictionary<ushort, ushort> regData)
        {
            AddRegisterValue(ref regData, value.Value.UnitData);
        }

        /// <summary>カウンタユニット(詳細図・ラッチカウンタイベント選択)のレジスタデータ</summary>
        public void GetRegisterDataForCounter(KeyValuePair<string, UnitsBaseUC> value, ref Dictionary<ushort, ushort> regData)
        {
            // Units that are not counters add nothing.
            CounterUnit counterUnit = value.Value as CounterUnit;
            if (counterUnit == null)
            {
                return;
            }
            // Every detail unit contributes its changed data and its connector registers.
            foreach (KeyValuePair<string, UnitsBaseUC> detail in counterUnit.DetailDiagram.CounterDataMng.CounterDetailList)
            {
                AddRegisterValue(ref regData, detail.Value.UnitData);
                AddConnectorRegisterValue(ref regData, detail.Value);
            }

            // The latch event selection is reset and then updated before its changed values are
            // added.
            counterUnit.InitLatchCounterEventSelect();
            UpdateLatchCounterEventSelectInfo(counterUnit);
            AddRegisterValue(ref regData, counterUnit.LatchCounterEventSelect);
        }

        /// <summary>コネクタ入出力のレジスタデータ</summary>
        public void GetRegisterDataForConnector(KeyValuePair<string, UnitsBaseUC> value, ref Dictionary<ushort, ushort> regData)
        {
            AddConnectorRegisterValue(ref regData, value.Value);
        }

        /// <summary>
        /// その他カウンタのイベントがカウンタ・タイマのラッチに配線されているかを返す
        /// </summary>
        /// <returns>[カウンタ・タイマAD]イベント番号のビット</returns>
        public ushort[] CheckLatchEvent2CounterTimerConnected(CounterDetailUC detail)
        {
            // One mask for each counter/timer AD, 0 and 1. A null detail diagram returns both
            // masks as zero.
            ushort[] mask = new ushort[2];
            if (detail == null)
            {
                return mask;
            }
            foreach (ConnectLineInfo line in detail.GetConnectLine.ConnectLines)
            {
                UnitsBaseUC startUnit = line.startPosConnect.Parent as UnitsBaseUC;
                UnitsBaseUC endUnit = line.endPosConnect.Parent as UnitsBaseUC;
                // Counts only wires that run from an other-counter-event unit to the Latch
                // connector of a counter/timer unit.
                if ((startUnit == null) || (endUnit == null)
                    || (startUnit.MyCounterDetailKind != CounterUnitsKind.Counter_OtherCounterEvent)
                    || (endUnit.MyCounterDetailKind != CounterUnitsKind.Counter_Counter_Timer)
                    || (line.endPosConnect.ConnectType != ConnectorUC.ConnectorType.Latch))
                {
                    continue;
                }
                // Example: an other-counter-event unit with AD 3 wired to the latch of
                // counter/timer AD 1 sets bit 3 of mask[1], giving 0x0008. Counter/timer ADs
                // outside 0..1 are skipped.
                if ((endUnit.MyAD >= 0) && (endUnit.MyAD < mask.Length))
                {
                    mask[endUnit.MyAD] |= (ushort)(1 << startUnit.MyAD);
                }
            }
            return mask;
        }
        #endregion

        #region コメント
        /// <summary>選択されているコメント(なければnull)</summary>
        public CommentPartsUC GetSelectedCommentPartsUC()
        {
            // Returns the first selected comment in list order.
            foreach (CommentPartsUC part in mCommentPartsList)
            {
                if (part.Select)
                {
                    return part;
                }
            }
            return null;
        }

        /// <summary>全コメントを非選択にする</summary>
        public void UnselectedCommentAll()
        {
            foreach (CommentPartsUC part in mCommentPartsList)
            {
                part.Select = false;
            }
        }

        /// <summary>指定の配置先のコメント</summary>
        public List<CommentPartsUC> GetCommentListForFormKind(FormKind kind)
        {
            // Returns a new list, so callers can delete comments from mCommentPartsList while
            // looping over the result.
            return mCommentPartsList.Where(part => part.ParentKind == kind).ToList();
        }

        /// <summary>コメントを削除する</summary>
        public void DeleteCommentParts(CommentPartsUC part)
        {
            // Removed from the list and from its parent container before Dispose, so neither keeps
            // a disposed control.
            mCommentPartsList.Remove(part);
            if (part.Parent != null)
            {
                part.Parent.Controls.Remove(part);
            }
            part.Dispose();
        }

        /// <summary>指定の配置先のコメントを全て削除する</summary>
        public void DeleteCommentParts(FormKind kind)
        {
            foreach (CommentPartsUC part in GetCommentListForFormKind(kind))
            {
                DeleteCommentParts(part);
            }
        }

        /// <summary>全コメントを削除する</summary>
        public void DeleteAllCommentParts()
        {
            // Loops over a snapshot because DeleteCommentParts removes items from the list. The
            // copy state is cleared too, because any copied comment has just been deleted.
            foreach (CommentPartsUC part in mCommentPartsList.ToList())
            {
                DeleteCommentParts(part);
            }
            InitCommentCopyData();
        }

        /// <summary>コメントをコピー(切り取り)する</summary>
        public void CopyCommentParts(CommentPartsUC part, COPY_MODE mode)
        {
            // Stores only the reference and the mode; the comment control itself is not duplicated
            // here.
            mCommentCopyData.copyPart = part;
            mCommentCopyData.copyMode = mode;
        }

        /// <summary>コメントのコピー情報をクリアする</summary>
        public void InitCommentCopyData()
        {
            mCommentCopyData.copyPart = null;
            mCommentCopyData.copyMode = COPY_MODE.NONE;
        }

        /// <summary>コメント1個分の固定部のバイト数(テキストを除く)</summary>
        public uint GetCommentDataFixSize()
        {
            return COMMENT_DATA_FIX_SIZE;
        }

        /// <summary>コメント情報のバイト数</summary>
        /// <param name="commentList">コメント情報</param>
        /// <param name="withHeader">ヘッダを含める</param>
        public uint GetCommentDataSize(List<CommentInfoData> commentList, bool withHeader)
        {
            // Example: two comments with texts "ab" (2 UTF-8 bytes) and "あ" (3 bytes) give 12 +
            // (24+2) + (24+3) = 65 with the header, or 53 without it. A null list gives 12 or 0.
            uint size = withHeader ? COMMENT_HEADER_SIZE : 0;
            if (commentList != null)
            {
                foreach (CommentInfoData data in commentList)
                {
                    size += COMMENT_DATA_FIX_SIZE + (uint)GetTextBytes(data.text).Length;
                }
            }
            return size;
        }

        /// <summary>コメントのバイト数</summary>
        public uint GetCommentDataSize(List<CommentPartsUC> commentList, bool withHeader)
        {
            // Converts each control to its record first, so the size counts the same UTF-8 bytes
            // that will be written.
            return GetCommentDataSize((commentList == null) ? null : commentList.Select(ConvertCommentPartsUC).ToList(), withHeader);
        }

        /// <summary>コメント情報からコメントを生成する(配置先には未登録)</summary>
        public CommentPartsUC ConvertCommentInfoStruct(CommentInfoData data)
        {
            // The comment gets a null parent and is not added to mCommentPartsList here.
            return new CommentPartsUC(null, (FormKind)data.parentKind, data.text,
                new Point(data.posX, data.posY), new Size(data.width, data.height));
        }

        /// <summary>コメント情報のリストからコメントを生成する</summary>
        public List<CommentPartsUC> ConvertCommentInfoStructList(List<CommentInfoData> commentList)
        {
            return commentList.Select(ConvertCommentInfoStruct).ToList();
        }

        /// <summary>コメントからコメント情報を作成する</summary>
        private CommentInfoData ConvertCommentPartsUC(CommentPartsUC part)
        {
            CommentInfoData data = new CommentInfoData();
            data.parentKind = (Int16)part.ParentKind;
            // Saves InitLocation and InitSize, not the control's current Location and Size.
            data.posX = part.InitLocation.X;
            data.posY = part.InitLocation.Y;
            data.width = part.InitSize.Width;
            data.height = part.InitSize.Height;
            // Null text is saved as empty, so its textLength is 0.
            data.text = part.Text ?? string.Empty;
            data.textLength = GetTextBytes(data.text).Length;
            return data;
        }

        private static byte[] GetTextBytes(string text)
        {
            return Encoding.UTF8.GetBytes(text ?? string.Empty);
        }

        /// <summary>保存時のコメント情報を加工する</summary>
        public void GetData4ProjectFormat_Comment(out CommentInfo commentData)
        {
            commentData = new CommentInfo();
            // The count and the total byte length are both computed from this one converted list,
            // which keeps the header consistent with the records.
            commentData.commentList = mCommentPartsList.Select(ConvertCommentPartsUC).ToList();
            commentData.header.visibleFg = (Int16)(mCommentDispState ? 1 : 0);
            commentData.header.commentNum = commentData.commentList.Count;
            commentData.header.allByteLength = GetCommentDataSize(commentData.commentList, true);
        }

        /// <summary>コメント情報を書き込む</summary>
        public void WriteComentDataToBinary(BinaryWriter writer, CommentInfo commentData)
        {
            // Field order must match GetCommentDataFromBinary. The length written for each text is
            // recomputed from its UTF-8 bytes rather than taken from data.textLength.
            writer.Write(commentData.header.visibleFg);
            writer.Write(commentData.header.filler);
            writer.Write(commentData.header.allByteLength);
            writer.Write(commentData.header.commentNum);
            foreach (CommentInfoData data in commentData.commentList)
            {
                byte[] text = GetTextBytes(data.text);
                writer.Write(data.parentKind);
                writer.Write(data.filler);
                writer.Write(data.posX);
                writer.Write(data.posY);
                writer.Write(data.width);
                writer.Write(data.height);
                writer.Write(text.Length);
                writer.Write(text);
            }
        }

        /// <summary>コメント情報を読み込む</summary>
        public CommentInfo GetCommentDataFromBinary(BinaryReader reader)
        {
            CommentInfo commentData = new CommentInfo();
            commentData.header.visibleFg = reader.ReadInt16();
            commentData.header.filler = reader.ReadInt16();
            commentData.header.allByteLength = reader.ReadUInt32();
            commentData.header.commentNum = reader.ReadInt32();
            commentData.commentList = new List<CommentInfoData>();
            // Reads exactly commentNum records and does not use allByteLength to bound the read. A
            // count of zero or less reads none.
            for (int i = 0; i < commentData.header.commentNum; i++)
            {
                CommentInfoData data = new CommentInfoData();
                data.parentKind = reader.ReadInt16();
                data.filler = reader.ReadInt16();
                data.posX = reader.ReadInt32();
                data.posY = reader.ReadInt32();
                data.width = reader.ReadInt32();
                data.height = reader.ReadInt32();
                data.textLength = reader.ReadInt32();
                // ReadBytes returns fewer bytes at the end of the stream instead of throwing, and
                // the text is decoded from whatever it returned.
                data.text = Encoding.UTF8.GetString(reader.ReadBytes(data.textLength));
                commentData.commentList.Add(data);
            }
            return commentData;
        }
        #endregion

        #region 解放
        /// <summary>
        /// 保持しているユニット・コメントを解放する
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Nothing is left for a finalizer after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second or later call returns at once, so Dispose can be called more than once.
            if (_disposed)
            {
                return;
            }
            // With disposing false, the instance is only marked as disposed and nothing is
            // released.
            if (disposing)
            {
                // Comments, units, Y device information and unit copy data are released in this
                // order.
                DeleteAllCommentParts();
                ClearUnits();
                ClearYDeviceInfo();
                mCopyData = null;
            }
            _disposed = true;
        }
        #endregion
    }
}
