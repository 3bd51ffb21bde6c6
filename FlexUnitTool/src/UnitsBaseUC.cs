/*
 * Base control for every unit placed on a circuit diagram. It also has a sub-window mode for
 * setting pop-ups, which turns off selection, dragging, the context menu and key commands. When a
 * wire is added or removed, SetConnectLineData on the receiving unit works out which register slot
 * and bits stand for the source unit and sets or clears them in the input connector's register
 * data. Positions and sizes are kept at 100% scale in InitLocation/InitSize and multiplied by the
 * current scale on zoom, drag end and undo. Delete, copy, paste and unselect are raised as events
 * rather than performed here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図に配置する全ユニットの基底クラス
    /// (コネクタ・選択・移動・コンテキストメニュー・拡大縮小・Undo/Redo・レジスタ情報)
    /// </summary>
    public class UnitsBaseUC : UserControl, IScalable
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region 定数
        /// <summary>コネクタ領域の幅(左右)</summary>
        protected const int CONNECTOR_AREA_WIDTH = 20;
        /// <summary>タイトル領域の高さ</summary>
        private const int TITLE_HEIGHT = 20;
        /// <summary>ラベルの高さ</summary>
        private const int LABEL_HEIGHT = 18;
        /// <summary>ボタンのサイズ</summary>
        private static readonly Size BUTTON_SIZE = new Size(90, 22);
        /// <summary>テキストボックスの幅</summary>
        private const int TEXTBOX_WIDTH = 90;
        /// <summary>選択枠の色</summary>
        private static readonly Color SELECT_FRAME_COLOR = Color.Blue;
        #endregion

        #region 変更内容
        /// <summary>
        /// Undo/Redo用の基底クラス情報
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Filled by SetUndoRedo. Location and Size hold the 100% values from InitLocation and
            /// InitSize, so the snapshot does not depend on the zoom at capture time.
            /// </summary>
            public UnitsKind mKind;                 // ユニット種別
            public CounterUnitsKind mCounterDetailKind; // カウンタ詳細ユニット種別
            public ushort mFirstAddress;            // 先頭アドレス
            public int mAd;                         // AD値
            public string mDefaultName;             // 定義名
            public string mTitleName;               // タイトル名
            public Point mLocation;                 // 配置位置(倍率100%)
            public Size mSize;                      // サイズ(倍率100%)
            public bool mSelected;                  // 選択状態
            public List<UnitsDataInfo> mUnitData;   // レジスタ情報
            public List<UserAddressInfo>[] mUserAddressData;    // ユーザ指定アドレス情報

            /// <summary>
            /// Records only the kind, counter-detail kind and default name; SetUndoRedo fills in
            /// the rest.
            /// </summary>
            public UndoRedoInfo(UnitsBaseUC unit)
            {
                mKind = unit.MyKind;
                mCounterDetailKind = unit.MyCounterDetailKind;
                mDefaultName = unit.DefaultName;
            }
        }
        #endregion

        #region イベント
        /// <summary>
        /// The unit raises these and leaves the actual remove, copy, paste, unselect, user-block
        /// registration and analyzer actions to subscribers; several menu items only appear when a
        /// handler is attached.
        /// </summary>
        public delegate void MouseClick_EventHandler(object sender, MouseEventArgs e);
        public event MouseClick_EventHandler UnitMouseClick;
        public delegate void MouseDoubleClick_EventHandler(object sender, MouseEventArgs e);
        public event MouseDoubleClick_EventHandler UnitMouseDoubleClick;
        public delegate void Connector_MouseClick_EventHandler(object sender, MouseEventArgs e);
        public event Connector_MouseClick_EventHandler ConnectorMouseClick;
        public delegate void Connector_MouseEnter_EventHandler(object sender, EventArgs e);
        public event Connector_MouseEnter_EventHandler ConnectorMouseEnter;
        public delegate void Connector_MouseLeave_EventHandler(object sender, EventArgs e);
        public event Connector_MouseLeave_EventHandler ConnectorMouseLeave;
        public delegate void UnitRemove_EventHandler(object sender, EventArgs e);
        public event UnitRemove_EventHandler UnitRemove;
        public delegate void UnitCopyRequest_EventHandler(object sender, EventArgs e);
        public event UnitCopyRequest_EventHandler UnitCopyRequest;
        public delegate void UnitPasteRequest_EventHandler(object sender, EventArgs e);
        public event UnitPasteRequest_EventHandler UnitPasteRequest;
        public delegate void AllUnselectRequest_EventHandler(object sender, EventArgs e);
        public event AllUnselectRequest_EventHandler AllUnselectRequest;
        public delegate void RegistUserBlock_EventHandler(object sender, EventArgs e);
        public event RegistUserBlock_EventHandler RegistUserBlockRequest;
        public delegate void LogicAnalyzer_EventHandler(object sender, EventArgs e);
        public event LogicAnalyzer_EventHandler LogicAnalyzer;
        #endregion

        #region フィールド
        /// <summary>
        /// Shared DataManage instance supplying the zoom scale, fonts, FPGA initial values,
        /// duplicate checks and which kinds may be deleted or exported.
        /// </summary>
        protected DataManage mDataMng = DataManage.GetInstance();
        protected List<ushort> mMyAddressList = new List<ushort>();             // ユニットが使うレジスタアドレス
        protected List<ushort> mMyConnectorAddressList = new List<ushort>();    // コネクタが使うレジスタアドレス

        /// <summary>
        /// Keyed by ConnectorUC.CreateKey(type, name); AddConnector assigns by key, so adding the
        /// same type and name again replaces the dictionary entry.
        /// </summary>
        private readonly Dictionary<string, ConnectorUC> mConnector = new Dictionary<string, ConnectorUC>();
        /// <summary>
        /// Register entries found by a linear search on address in GetData and UpdateData, and
        /// copied into Undo/Redo snapshots.
        /// </summary>
        private readonly List<UnitsDataInfo> mUnitData = new List<UnitsDataInfo>();
        /// <summary>
        /// Fixed three-slot array indexed by user-address area (0 bit items, 1 16-bit, 2 32-bit);
        /// GetUserAddressArea derives the same index from an entry.
        /// </summary>
        private readonly List<UserAddressInfo>[] mUserAddressData = new List<UserAddressInfo>[] {
            new List<UserAddressInfo>(), new List<UserAddressInfo>(), new List<UserAddressInfo>() };
        /// <summary>
        /// Labels from CreateLabel in creation order, so GetLabelName can return them by index.
        /// </summary>
        private readonly List<Label> mLabelList = new List<Label>();

        private readonly bool mIsSubWindow;     // 設定用の小窓(選択・移動・メニューなし)
        private bool mSelected;
        /// <summary>
        /// mDragging is set on a left press and cleared on mouse up or CancelDrag. mMoved records
        /// whether the unit really moved, which decides whether mouse up commits a new position.
        /// </summary>
        private bool mDragging;
        private bool mMoved;
        /// <summary>
        /// Press position in the unit's own coordinates; OnMouseMove measures each step from it.
        /// </summary>
        private Point mDragStartPos;
        /// <summary>
        /// Built only outside sub-window mode and refilled each time it opens.
        /// </summary>
        private ContextMenuStrip mUnitContextMenu;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 全回路図のユニット
        /// </summary>
        public UnitsBaseUC(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : this(kind, address, ad, defName, title, p, sz, false)
        {
        }

        /// <summary>
        /// 全回路図のユニット(設定用の小窓を含む)
        /// </summary>
        public UnitsBaseUC(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz, bool subWindow)
        {
            MyKind = kind;
            // Must be set before Initialize, which uses it to choose the size and whether to build
            // the context menu.
            mIsSubWindow = subWindow;
            Initialize(address, ad, defName, title, p, sz);
        }

        /// <summary>
        /// カウンタ詳細図のユニット
        /// </summary>
        public UnitsBaseUC(CounterUnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz, bool subWindow)
        {
            // Counter-detail units always report UnitsKind.CounterDetailUnit; their role is in
            // MyCounterDetailKind, which the connection-bit logic switches on.
            MyKind = UnitsKind.CounterDetailUnit;
            MyCounterDetailKind = kind;
            mIsSubWindow = subWindow;
            Initialize(address, ad, defName, title, p, sz);
        }

        private void Initialize(ushort address, int ad, string defName, string title, Point p, Size sz)
        {
            SuspendLayout();
            MyFirstAddress = address;
            MyAD = ad;
            DefaultName = defName;
            TitleName = title;
            Name = defName;
            DoubleBuffered = true;
            BackColor = Color.White;
            Location = p;
            // 本体の左右にコネクタ領域を持つ
            Size = mIsSubWindow ? sz : new Size(sz.Width + CONNECTOR_AREA_WIDTH * 2, sz.Height);
            // The position and widened size become the 100% reference for ChangeScale, OnPaint and
            // Undo/Redo; e.g. a 120x80 body outside sub-window mode gains two 20-pixel connector
            // areas and gives InitSize 160x80.
            InitLocation = Location;
            InitSize = Size;
            if (!mIsSubWindow)
            {
                CreateContextMenu();
            }
            ResumeLayout();
        }
        #endregion

        #region プロパティ
        public UnitsKind MyKind { get; private set; }
        public CounterUnitsKind MyCounterDetailKind { get; private set; }
        public ushort MyFirstAddress { get; private set; }
        public int MyAD { get; private set; }
        public string DefaultName { get; private set; }
        public string TitleName { get; private set; }

        /// <summary>初期表示座標(倍率100%)</summary>
        public Point InitLocation { get; set; }

        /// <summary>初期表示サイズ(倍率100%)</summary>
        public Size InitSize { get; set; }

        /// <summary>表示位置(ユーザー定義座標)</summary>
        public UserPoint MyLocation { get; set; }

        /// <summary>
        /// These return the unit's own live lists, so callers that add to them change the unit
        /// directly.
        /// </summary>
        public List<ushort> MyAddressList { get { return mMyAddressList; } }
        public List<ushort> MyConnectorAddressList { get { return mMyConnectorAddressList; } }

        /// <summary>コネクタ一覧(キー:コネクタ種別_コネクタ名)</summary>
        public Dictionary<string, ConnectorUC> Connector { get { return mConnector; } }

        /// <summary>ユニットが設定するレジスタ情報</summary>
        public List<UnitsDataInfo> UnitData { get { return mUnitData; } }

        /// <summary>ユーザ指定アドレス情報([0]:ビット, [1]:16bit, [2]:32bit)</summary>
        public List<UserAddressInfo>[] UserAddressData { get { return mUserAddressData; } }

        /// <summary>選択状態</summary>
        public bool Selected
        {
            get { return mSelected; }
            set
            {
                // Only a real change triggers Invalidate, so setting the same value again does not
                // repaint.
                if (mSelected != value)
                {
                    mSelected = value;
                    Invalidate();
                }
            }
        }

        /// <summary>配置先の回路図</summary>
        public UserControl ParentUC
        {
            get
            {
                // Walks up through any containers to the nearest CircuitBaseUC and gives null if
                // there is none; callers here then skip the monitor-mode check or the wire update.
                Control control = Parent;
                while (control != null && !(control is CircuitBaseUC))
                {
                    control = control.Parent;
                }
                return control as UserControl;
            }
        }
        #endregion

        #region コネクタ
        /// <summary>
        /// コネクタを追加する
        /// </summary>
        /// <param name="kind">入力/出力</param>
        /// <param name="type">コネクタ種別</param>
        /// <param name="name">コネクタ名</param>
        /// <param name="text">表示文字列</param>
        /// <param name="location">位置(倍率100%)</param>
        /// <param name="colors">接続可能な色(同じ色を持つ出力と入力が接続できる)</param>
        public void AddConnector(ConnectorUC.ConnectorKind kind, ConnectorUC.ConnectorType type, string name, string text, Point location, params Color[] colors)
        {
            ConnectorUC connector = new ConnectorUC(kind, type, name, text, location, colors);
            // The connector's click and hover events are passed on through the unit's Connector*
            // events, with the connector as sender.
            connector.MouseClick += new MouseEventHandler(Connector_MouseClick);
            connector.MouseEnter += new EventHandler(Connector_MouseEnter);
            connector.MouseLeave += new EventHandler(Connector_MouseLeave);
            mConnector[ConnectorUC.CreateKey(type, name)] = connector;
            Controls.Add(connector);
        }

        /// <summary>
        /// コネクタを取得する
        /// </summary>
        /// <returns>なければnull</returns>
        public ConnectorUC GetConnector(ConnectorUC.ConnectorType type, string name)
        {
            ConnectorUC connector;
            // TryGetValue leaves the result null when the key is missing.
            mConnector.TryGetValue(ConnectorUC.CreateKey(type, name), out connector);
            return connector;
        }

        private void Connector_MouseClick(object sender, MouseEventArgs e)
        {
            if (ConnectorMouseClick != null)
            {
                ConnectorMouseClick(sender, e);
            }
        }

        private void Connector_MouseEnter(object sender, EventArgs e)
        {
            if (ConnectorMouseEnter != null)
            {
                ConnectorMouseEnter(sender, e);
            }
        }

        private void Connector_MouseLeave(object sender, EventArgs e)
        {
            if (ConnectorMouseLeave != null)
            {
                ConnectorMouseLeave(sender, e);
            }
        }

        /// <summary>
        /// 配線の追加/削除を入力コネクタのレジスタ情報に反映する
        /// 入力コネクタのレジスタは接続元のビット(ユニット番号)の集合を持つ
        /// </summary>
        /// <param name="start">出力コネクタ(接続元)</param>
        /// <param name="end">入力コネクタ(このユニットのコネクタ)</param>
        /// <param name="type">配線図の種別</param>
        /// <param name="remove">true:配線の削除</param>
        public void SetConnectLineData(ConnectorUC start, ConnectorUC end, DiagramType type, bool remove)
        {
            // The source unit comes from the output connector, and end must belong to this unit
            // because the bits go into this unit's input registers; otherwise a warning is logged
            // and nothing changes.
            UnitsBaseUC startUnit = (start != null) ? start.GetUnit() : null;
            if (startUnit == null || end == null || end.GetUnit() != this)
            {
                Logger.Warn(Properties.Resources.ArgNullErrorMsg);
                return;
            }

            // There are two ways to get the bits. GetOutputConnectBits gives a per-register array
            // for counter-detail output and event targets; otherwise GetConnectBits gives one slot
            // and one mask. If neither yields anything, the wire has no register effect.
            int slot = -1;
            ushort bits = 0;
            ushort[] slotBits = GetOutputConnectBits(startUnit, start);
            if (slotBits == null && !GetConnectBits(startUnit, start, end, out slot, out bits))
            {
                return;
            }
            // With an array, only registers with nonzero bits are touched; with a slot, only that
            // register. Registers whose address is 0 are skipped as absent.
            for (int i = 0; i < end.RegAddr.Length; i++)
            {
                if (slotBits != null)
                {
                    bits = (i < slotBits.Length) ? slotBits[i] : (ushort)0;
                    if (bits == 0)
                    {
                        continue;
                    }
                }
                else if (slot >= 0 && i != slot)
                {
                    continue;
                }
                if (end.RegAddr[i] == 0)
                {
                    continue;
                }
                // Removal clears only the source's bits and adding sets them, so other sources
                // wired to the same input keep theirs; e.g. RegData 0x0005 minus bits 0x0004
                // leaves 0x0001.
                if (remove)
                {
                    end.RegData[i] = (ushort)(end.RegData[i] & ~bits);
                }
                else
                {
                    end.RegData[i] = (ushort)(end.RegData[i] | bits);
                }
                // Changed is recomputed against the FPGA initial value of that address, so
                // removing the wire that made a register differ marks it unchanged again.
                ushort initData = 0;
                mDataMng.GetFPGAInitData(end.RegAddr[i], ref initData);
                end.Changed[i] = (end.RegData[i] != initData);
                // With neither a slot nor an array, only the first register with a nonzero address
                // is updated.
                if (slot < 0 && slotBits == null)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// カウンタ詳細図の出力の入力コネクタのレジスタ毎のビット(CounterDetailUC.ConnectingOutput が読む配置)
        /// レジスタ: [0]0x06 [1]0x4C [2]0x52 [3]0xCC [4]0xD2、
        /// 入力信号イベント→イベント出力は [0]イベント出力選択 [1]カウンタ出力選択1(ConnectingOutputEvent が読む配置)、それ以外はnull
        /// </summary>
        private ushort[] GetOutputConnectBits(UnitsBaseUC startUnit, ConnectorUC start)
        {
            // A wire from an input-signal event connector to a counter-detail event unit puts a
            // fixed 0x0040 in entry 0 and the connector number's bit in entry 1; e.g. Event1 gives
            // {0x0040, 0x0002}.
            if (MyKind == UnitsKind.CounterDetailUnit && MyCounterDetailKind == CounterUnitsKind.Counter_Event
                && startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_InputSignalEvent && GetConnectorNo(start.Name) >= 0)
            {
                return new ushort[] { 0x0040, (ushort)(1 << GetConnectorNo(start.Name)) };
            }
            // Every other target except the counter-detail output unit falls through to
            // GetConnectBits.
            if (MyKind != UnitsKind.CounterDetailUnit || MyCounterDetailKind != CounterUnitsKind.Counter_Output)
            {
                return null;
            }
            // One entry per output-unit register; entries left at 0 are skipped by
            // SetConnectLineData.
            ushort[] bits = new ushort[5];
            SetReset setReset = startUnit as SetReset;
            int outputNo = GetConnectorNo(start.Name);
            if (setReset != null)
            {
                // For a set/reset source, a 16-bit counter with CounterTimerAD 0 sets 0x0001 in
                // entry 0 and 0x0002 in entry 2. A 32-bit source, or one with a nonzero
                // CounterTimerAD, sets 0x0002 in entries 0 and 4.
                bool is32bit = setReset.MyCounterSubKind == CounterKind.CounterTimer32bit_signed || setReset.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned;
                if (setReset.CounterTimerAD == 0 && !is32bit)
                {
                    bits[0] = 0x0001; bits[2] = 0x0002;
                }
                else
                {
                    bits[0] = 0x0002; bits[4] = 0x0002;
                }
            }
            else if (startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_InputSignalEvent && outputNo == 0)
            {
                // Input-signal event outputs 0 and 1 each have their own pattern; any other source
                // leaves all five entries 0, so the wire changes no register.
                bits[0] = 0x0001; bits[1] = 0x0001; bits[2] = 0x0001;
            }
            else if (startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_InputSignalEvent && outputNo == 1)
            {
                bits[0] = 0x0002; bits[3] = 0x0002; bits[4] = 0x0001;
            }
            return bits;
        }

        /// <summary>
        /// 接続元を表すレジスタのビットと、入力コネクタ内のレジスタ番号を求める
        /// (全回路図の読込処理 AllCircuitUC.Renovate* が読むビット配置)
        /// </summary>
        private bool GetConnectBits(UnitsBaseUC startUnit, ConnectorUC start, ConnectorUC end, out int slot, out ushort bits)
        {
            slot = -1;
            bits = 0;
            // Worked out before the kind switch; the counter-detail branch does not use it.
            int sourceNo = GetSourceBitNo(startUnit);
            if (MyKind == UnitsKind.CounterDetailUnit)
            {
                return GetDetailConnectBits(startUnit, start, end, out slot, out bits);
            }
            switch (MyKind)
            {
                case UnitsKind.Counter:
                    if (end.ConnectType == ConnectorUC.ConnectorType.Event)
                    {
                        // イベント: カウンタ4個ずつで1レジスタ、1カウンタ4bit(イベント番号)
                        int eventNo = GetConnectorNo(start.Name);
                        CounterUnit srcCounter = startUnit as CounterUnit;
                        // Only counter units can drive an event input, and only from a connector
                        // name ending in a digit.
                        if (srcCounter == null || eventNo < 0)
                        {
                            return false;
                        }
                        bool is32bit = srcCounter.MyCounterKind == CounterKind.CounterTimer32bit_signed
                                    || srcCounter.MyCounterKind == CounterKind.CounterTimer32bit_unsigned;
                        // 32-bit counters move the event bit up by 2, and four counters share one
                        // register at 4 bits each. For example, source AD 5 with Event1 gives slot
                        // 1 and bits (1<<1)<<4 = 0x0020 when 16-bit, or (1<<3)<<4 = 0x0080 when
                        // 32-bit.
                        int eventBit = is32bit ? eventNo + 2 : eventNo;
                        slot = startUnit.MyAD / 4;
                        bits = (ushort)((1 << eventBit) << (4 * (startUnit.MyAD % 4)));
                        return true;
                    }
                    if (end.ConnectType == ConnectorUC.ConnectorType.Input || end.ConnectType == ConnectorUC.ConnectorType.Latch)
                    {
                        // IN/SYNC は1つ目、OUTPUT(出力専用IN)は2つ目のレジスタ
                        slot = IsOutputOnlyKind(startUnit.MyKind) ? 1 : 0;
                        // Example: IN with AD 3 sets 0x0008 in slot 0, SYNC sets 0x1000 in slot 0,
                        // and OUTPUT_DIF with AD 2 sets bit 10 (0x0400) in slot 1.
                        bits = (ushort)(1 << sourceNo);
                        return true;
                    }
                    return false;

                case UnitsKind.Logic_Operation:
                    if (IsOutputOnlyKind(startUnit.MyKind))
                    {
                        // SEL入力: 1つ目のレジスタのSEL有効ビット(番号は2つ目のレジスタ)
                        slot = 0;
                        // From an OUTPUT or OUTPUT_DIF source, the enable bit 0x2000 goes into
                        // register 0. The source number is written as a whole value into register
                        // 1 when that register's address is nonzero.
                        bits = 0x2000;
                        if (end.RegAddr.Length > 1 && end.RegAddr[1] != 0)
                        {
                            end.RegData[1] = (ushort)sourceNo;
                        }
                        return true;
                    }
                    slot = 0;
                    // Any other source sets its own bit, e.g. AD 4 gives 0x0010.
                    bits = (ushort)(1 << sourceNo);
                    return true;

                case UnitsKind.OUT:
                case UnitsKind.OUT_DIF:
                    // 接続元の種類ごとのトリガレジスタ(アドレス下位: 0カウンタ/2PG/4論理/6SSI/8カム)
                    int offset;
                    switch (start.ConnectType)
                    {
                        // PG and CAM output connectors are told apart by connector type, and the
                        // remaining sources by unit kind.
                        case ConnectorUC.ConnectorType.PGOutput: offset = 0x2; break;
                        case ConnectorUC.ConnectorType.CamOutput: offset = 0x8; break;
                        default:
                            if (startUnit.MyKind == UnitsKind.Logic_Operation) { offset = 0x4; }
                            else if (startUnit.MyKind == UnitsKind.SSI) { offset = 0x6; }
                            else { offset = 0x0; }
                            break;
                    }
                    // The offset is matched against the low hex digit of each register address;
                    // e.g. a PG output picks the first register whose address ends in 2.
                    for (int i = 0; i < end.RegAddr.Length; i++)
                    {
                        if (end.RegAddr[i] != 0 && (end.RegAddr[i] & 0x000F) == offset)
                        {
                            slot = i;
                            break;
                        }
                    }
                    // With no register ending in that digit, the OUT unit has no trigger for this
                    // kind of source.
                    if (slot < 0)
                    {
                        return false;
                    }
                    // SSI sources use the bit one place higher, e.g. SSI with AD 3 gives 2<<3 =
                    // 0x0010, while a counter with AD 3 gives 0x0008.
                    bits = (ushort)((startUnit.MyKind == UnitsKind.SSI ? 2 : 1) << sourceNo);
                    return true;

                default:
                    // 上記以外: 接続元のユニット番号のビット
                    slot = 0;
                    bits = (ushort)(1 << sourceNo);
                    return true;
            }
        }

        /// <summary>
        /// カウンタ詳細図の入力コネクタのレジスタのビット
        /// (CounterDetailUC の読込処理 RenovateCounterTimerUnitForConnector*、ConnectingSetReset が読むビット配置)
        /// レジスタを持たない配線(固定配線など)はfalse
        /// </summary>
        private bool GetDetailConnectBits(UnitsBaseUC startUnit, ConnectorUC start, ConnectorUC end, out int slot, out ushort bits)
        {
            // The slot stays 0 except in the set/reset case.
            slot = 0;
            bits = 0;
            // outputNo is the last digit of the source connector name, or -1 if there is none;
            // input-signal event sources only count when that digit exists.
            int outputNo = GetConnectorNo(start.Name);
            bool fromInputSignalEvent = startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_InputSignalEvent && outputNo >= 0;
            bool fromOtherCounterEvent = startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_OtherCounterEvent;
            switch (MyCounterDetailKind)
            {
                case CounterUnitsKind.Counter_Counter_Timer:
                    switch (end.ConnectType)
                    {
                        case ConnectorUC.ConnectorType.Run:
                        case ConnectorUC.ConnectorType.Stop:
                        case ConnectorUC.ConnectorType.Up:
                        case ConnectorUC.ConnectorType.Down:
                        case ConnectorUC.ConnectorType.Preset:
                            // 入力信号イベント 出力0/1:bit0/1、その他カウンタのイベントn:bit6+n(プリセットはbit7+n)
                            int eventBit = (end.ConnectType == ConnectorUC.ConnectorType.Preset) ? 7 : 6;
                            // Example: an other-counter event with AD 2 into Preset gives 1<<9 =
                            // 0x0200, and into Run gives 1<<8 = 0x0100. Input-signal event output
                            // 1 gives 0x0002 for any of these inputs. Any other source yields 0
                            // and false.
                            if (fromInputSignalEvent) { bits = (ushort)(1 << outputNo); }
                            else if (fromOtherCounterEvent) { bits = (ushort)(1 << (eventBit + startUnit.MyAD)); }
                            return bits != 0;
                        case ConnectorUC.ConnectorType.Latch:
                            // その他カウンタのイベントn:(カウンタ奇数:bit8～)+(カウンタ・タイマ1:bit4～)+n
                            if (!fromOtherCounterEvent)
                            {
                                return false;
                            }
                            // This counter's index comes from its first address measured against
                            // the first counter base address in steps of the base-address spacing.
                            int counterAD = (MyFirstAddress - ConstClass.CounterBaseAddress[0]) / (ConstClass.CounterBaseAddress[1] - ConstClass.CounterBaseAddress[0]);
                            // Example: counter index 3 (odd, +8), counter/timer MyAD 1 (+4) and
                            // source event 2 give 1<<14 = 0x4000.
                            bits = (ushort)(1 << ((counterAD % 2) * 8 + ((MyAD != 0) ? 4 : 0) + startUnit.MyAD));
                            return true;
                    }
                    return false;

                case CounterUnitsKind.Counter_Set_Reset:
                    // 入力信号イベント 出力0/1:0x0001/0x0002、同じ番号の比較 出力0/1:0x0010/0x0020
                    // 32bitは2つ目のレジスタ(+0xCE/+0xD0、UnitsArrange が ConnectingSetReset に渡す方)
                    slot = (end.RegAddr[1] != 0) ? 1 : 0;
                    if (fromInputSignalEvent) { bits = (ushort)(1 << outputNo); }
                    else if (startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_Compare && outputNo >= 0 && startUnit.MyAD == MyAD) { bits = (ushort)(0x0010 << outputNo); }
                    return bits != 0;

                case CounterUnitsKind.Counter_Event:
                    // イベント出力選択(ConnectingOutputEvent): イベントのカウンタ・タイマ(イベント番号/2)の比較 出力0/1:0x0010/0x0020
                    if (startUnit.MyCounterDetailKind == CounterUnitsKind.Counter_Compare && outputNo >= 0 && startUnit.MyAD == MyAD / 2) { bits = (ushort)(0x0010 << outputNo); }
                    return bits != 0;

                default:
                    // 比較・パターンジェネレータ・CAMスイッチ・PG出力・CAM出力などへは固定配線(LoadCounterDetailUC)
                    return false;
            }
        }

        /// <summary>
        /// 接続元ユニットのビット番号(IN:0～11, SYNC:12, OUTPUT:0～7, OUTPUT_DIF:8～, その他:AD値)
        /// </summary>
        private static int GetSourceBitNo(UnitsBaseUC unit)
        {
            // Examples: SYNC gives 12, OUTPUT_DIF with AD 2 gives 10, and in the default case AD
            // 17 gives 1 after modulo 16 while a negative AD gives 0.
            switch (unit.MyKind)
            {
                case UnitsKind.SYNC:
                    return 12;
                case UnitsKind.OUTPUT_DIF:
                    return 8 + unit.MyAD;
                default:
                    return (unit.MyAD < 0) ? 0 : unit.MyAD % 16;
            }
        }

        private static bool IsOutputOnlyKind(UnitsKind kind)
        {
            return kind == UnitsKind.OUTPUT || kind == UnitsKind.OUTPUT_DIF;
        }

        /// <summary>コネクタ名末尾の番号(Event0 → 0)</summary>
        private static int GetConnectorNo(string name)
        {
            int no;
            // Only the last character is read, so Event0 gives 0, Event12 gives 2, and a name not
            // ending in a digit gives -1.
            if (!string.IsNullOrEmpty(name) && int.TryParse(name.Substring(name.Length - 1), out no))
            {
                return no;
            }
            return -1;
        }
        #endregion

        #region レジスタ情報
        /// <summary>
        /// 指定アドレスのレジスタ情報を取得する
        /// </summary>
        /// <returns>なければnull</returns>
        public UnitsDataInfo? GetData(int address)
        {
            // The returned entry is a value copy (the type is a struct), so changing it does not
            // touch the list; write back with UpdateData.
            int index = mUnitData.FindIndex(x => x.address == address);
            if (index < 0)
            {
                return null;
            }
            return mUnitData[index];
        }

        /// <summary>
        /// 指定アドレスのレジスタ値のマスク部分を更新する
        /// </summary>
        /// <param name="address">アドレス</param>
        /// <param name="value">値</param>
        /// <param name="mask">更新するビット</param>
        /// <param name="changed">変更有無(出力対象)</param>
        /// <returns>false:アドレスがない</returns>
        public bool UpdateData(ushort address, ushort value, ushort mask, bool changed)
        {
            int index = mUnitData.FindIndex(x => x.address == address);
            if (index < 0)
            {
                return false;
            }
            // The struct is copied, changed and written back. Only masked bits change, e.g. 0xFF00
            // with value 0x0050 and mask 0x00F0 becomes 0xFF50.
            UnitsDataInfo info = mUnitData[index];
            info.value = (ushort)((info.value & ~mask) | (value & mask));
            // The flag is replaced, not combined with its previous value.
            info.changed = changed;
            mUnitData[index] = info;
            return true;
        }

        /// <summary>
        /// 指定アドレスのレジスタ情報を置き換える
        /// </summary>
        /// <returns>false:アドレスがない</returns>
        public bool UpdateData(int address, UnitsDataInfo info)
        {
            int index = mUnitData.FindIndex(x => x.address == address);
            if (index < 0)
            {
                return false;
            }
            // The whole entry is replaced at the position found by the given address, including
            // the entry's own address field.
            mUnitData[index] = info;
            return true;
        }

        /// <summary>カウンタ種別の設定可能な最小値</summary>
        public long GetMinimumVal(CounterKind kind)
        {
            // Unsigned and all other kinds get minimum 0.
            switch (kind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    return short.MinValue;
                case CounterKind.CounterTimer32bit_signed:
                    return int.MinValue;
                default:
                    return 0;
            }
        }

        /// <summary>カウンタ種別の設定可能な最大値</summary>
        public long GetMaxVal(CounterKind kind)
        {
            // Every kind not listed, including 32-bit unsigned, gets uint.MaxValue; long holds all
            // these ranges.
            switch (kind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    return short.MaxValue;
                case CounterKind.CounterTimer16bit_unsigned:
                    return ushort.MaxValue;
                case CounterKind.CounterTimer32bit_signed:
                    return int.MaxValue;
                default:
                    return uint.MaxValue;
            }
        }
        #endregion

        #region ユーザ指定アドレス
        /// <summary>
        /// ユーザ指定アドレスを登録する(カウンタ詳細のユニット)
        /// </summary>
        /// <returns>false:他の項目と重複</returns>
        public bool UpdateUserAddress(CounterKind counterKind, UserAddressSetKind setKind, ushort userAddress, ushort fpgaAddress, int bitShift, UserAddressItem item)
        {
            // 32-bit kinds use area 2 and other counter kinds area 1; the bit-item overload uses
            // area 0.
            bool is32bit = counterKind == CounterKind.CounterTimer32bit_signed || counterKind == CounterKind.CounterTimer32bit_unsigned;
            return UpdateUserAddress(is32bit ? 2 : 1, setKind, userAddress, fpgaAddress, bitShift, item);
        }

        /// <summary>
        /// ユーザ指定アドレスを登録する(ビット指定の項目)
        /// </summary>
        /// <returns>false:他の項目と重複</returns>
        public bool UpdateUserAddress(UserAddressSetKind setKind, ushort userAddress, ushort fpgaAddress, int bitShift, UserAddressItem item)
        {
            return UpdateUserAddress(0, setKind, userAddress, fpgaAddress, bitShift, item);
        }

        private bool UpdateUserAddress(int area, UserAddressSetKind setKind, ushort userAddress, ushort fpgaAddress, int bitShift, UserAddressItem item)
        {
            // 自分の登録を外してから重複を調べる
            List<UserAddressInfo> removed = new List<UserAddressInfo>();
            // Entries for the same item and FPGA low address are taken out of every area first, so
            // registering an item again replaces its old entry. The removed entries are kept so
            // they can be put back on failure.
            foreach (List<UserAddressInfo> list in mUserAddressData)
            {
                removed.AddRange(list.FindAll(x => x.itemKind == item && x.FPGA_LowAddress == fpgaAddress));
                list.RemoveAll(x => x.itemKind == item && x.FPGA_LowAddress == fpgaAddress);
            }

            // The check covers the address itself and address-1 against 32-bit data; the >0 guard
            // keeps that subtraction from wrapping. For area 2 it also covers the next address.
            bool duplicate = mDataMng.UserAddressDuplicateDetection(userAddress)
                          || (userAddress > 0 && mDataMng.UserAddress32bitDataDuplicateDetection((ushort)(userAddress - 1)));
            if (area == 2)
            {
                duplicate |= mDataMng.UserAddressDuplicateDetection((ushort)(userAddress + 1));
            }
            if (duplicate)
            {
                // On a duplicate, the removed entries return to the area derived from their mask
                // and addresses, and the message is left in MainFrame.mInputErrorMsg for the
                // caller.
                foreach (UserAddressInfo info in removed)
                {
                    mUserAddressData[GetUserAddressArea(info)].Add(info);
                }
                MainFrame.mInputErrorMsg = Properties.Resources.UserAddressDuplicateErr;
                return false;
            }

            UserAddressInfo newInfo = new UserAddressInfo();
            newInfo.setKind = setKind;
            newInfo.itemKind = item;
            newInfo.Value = userAddress;
            newInfo.FPGA_LowAddress = fpgaAddress;
            // Example: area 2 with FPGA address 0x0040 stores high address 0x0042. Areas 0 and 1
            // keep high equal to low, which GetUserAddressArea relies on.
            newInfo.FPGA_HiAddress = (area == 2) ? (ushort)(fpgaAddress + 2) : fpgaAddress;
            // Area 0 masks one bit, e.g. bitShift 3 gives 0x0008; areas 1 and 2 use 0xFFFF, which
            // is how GetUserAddressArea recognises a bit item.
            newInfo.BitMask = (area == 0) ? (ushort)(1 << bitShift) : (ushort)0xFFFF;
            newInfo.BitShiftVal = (ushort)bitShift;
            mUserAddressData[area].Add(newInfo);
            return true;
        }

        private int GetUserAddressArea(UserAddressInfo info)
        {
            // Reverses the encoding: any mask other than 0xFFFF means area 0, and differing high
            // and low addresses mean area 2.
            if (info.BitMask != 0xFFFF)
            {
                return 0;
            }
            return (info.FPGA_HiAddress != info.FPGA_LowAddress) ? 2 : 1;
        }

        /// <summary>
        /// ユーザ指定アドレスを削除する(カウンタ詳細のユニット)
        /// </summary>
        public void RemoveUserAddress(CounterKind counterKind, UserAddressSetKind setKind, ushort fpgaAddress, int bitShift, UserAddressItem item)
        {
            RemoveUserAddress(setKind, fpgaAddress, bitShift, item);
        }

        /// <summary>
        /// ユーザ指定アドレスを削除する(カウンタ詳細のユニット。上位側の指定-1は上位側なし)
        /// </summary>
        public void RemoveUserAddress(CounterKind counterKind, UserAddressSetKind setKind, ushort fpgaAddress, int bitShift, UserAddressItem item, int hiFpgaAddress, int hiBitShift)
        {
            RemoveUserAddress(setKind, fpgaAddress, bitShift, item);
        }

        /// <summary>
        /// ユーザ指定アドレスを削除する
        /// </summary>
        public void RemoveUserAddress(UserAddressSetKind setKind, ushort fpgaAddress, int bitShift, UserAddressItem item)
        {
            // Matches on set kind, item and FPGA low address in all three areas.
            foreach (List<UserAddressInfo> list in mUserAddressData)
            {
                list.RemoveAll(x => x.setKind == setKind && x.itemKind == item && x.FPGA_LowAddress == fpgaAddress);
            }
        }
        #endregion

        #region 部品生成
        /// <summary>
        /// ラベルを作成してユニットに配置する
        /// </summary>
        public void CreateLabel(string text, int x, int y)
        {
            // The position and size are recorded as the 100% reference right after creation, so
            // ChangeScale can scale the label.
            CustomLabel label = new CustomLabel();
            label.Text = text;
            label.AutoSize = true;
            label.BackColor = Color.Transparent;
            label.Location = new Point(x, y);
            label.Height = LABEL_HEIGHT;
            label.InitLocation = label.Location;
            label.InitSize = label.Size;
            mLabelList.Add(label);
            Controls.Add(label);
        }

        /// <summary>
        /// CreateLabelで作成したラベルの文字列(作成順)
        /// </summary>
        public string GetLabelName(int index)
        {
            // An out-of-range index returns an empty string instead of throwing.
            if (index < 0 || index >= mLabelList.Count)
            {
                return string.Empty;
            }
            return mLabelList[index].Text;
        }

        /// <summary>
        /// コンボボックスを作成する(配置は呼び出し元)
        /// </summary>
        public CustumComboBox CreateCustumComboBox(UnitsBaseUC parent, string name, string[] items, int defaultIndex, int x, int y)
        {
            CustumComboBox comboBox = new CustumComboBox();
            comboBox.Name = name;
            comboBox.Items.AddRange(items);
            comboBox.Location = new Point(x, y);
            // An out-of-range default leaves SelectedIndex at -1, and LastVal records whatever
            // index results.
            if (defaultIndex >= 0 && defaultIndex < comboBox.Items.Count)
            {
                comboBox.SelectedIndex = defaultIndex;
            }
            comboBox.LastVal = comboBox.SelectedIndex;
            comboBox.InitLocation = comboBox.Location;
            comboBox.InitSize = comboBox.Size;
            return comboBox;
        }

        /// <summary>
        /// ユーザーアドレス入力用のテキストボックスを作成する(配置は呼び出し元)
        /// </summary>
        public CustumTextBox CreateCustumTextBox(UnitsBaseUC parent, string name, TextBoxType type, Point location)
        {
            return InitTextBox(new CustumTextBox(parent, name, type), location);
        }

        /// <summary>
        /// 数値入力用のテキストボックスを作成する(配置は呼び出し元)
        /// </summary>
        public CustumTextBox CreateCustumTextBox(UnitsBaseUC parent, string name, TextBoxType type, Point location, long minVal, long maxVal, int defaultValue)
        {
            CustumTextBox textBox = new CustumTextBox(parent, name, type, minVal, maxVal, defaultValue);
            // The default is shown as text and also kept in BackupVal.
            textBox.Text = defaultValue.ToString();
            textBox.BackupVal = textBox.Text;
            return InitTextBox(textBox, location);
        }

        private static CustumTextBox InitTextBox(CustumTextBox textBox, Point location)
        {
            textBox.Location = location;
            // Width is fixed at 90 before the size is recorded as the 100% reference.
            textBox.Width = TEXTBOX_WIDTH;
            textBox.InitLocation = textBox.Location;
            textBox.InitSize = textBox.Size;
            return textBox;
        }

        /// <summary>
        /// ボタンを作成してユニットに配置する
        /// </summary>
        public Button CreateButton(string text, int x, int y)
        {
            CustomButton button = new CustomButton();
            button.Text = text;
            button.Location = new Point(x, y);
            // Width is the larger of 90 and the measured text plus 16, e.g. text 100 pixels wide
            // gives 116; height is 22.
            button.Size = new Size(Math.Max(BUTTON_SIZE.Width, TextRenderer.MeasureText(text, Font).Width + 16), BUTTON_SIZE.Height);
            button.InitLocation = button.Location;
            button.InitSize = button.Size;
            Controls.Add(button);
            return button;
        }

        /// <summary>
        /// 選択ボックス(小窓)の表示位置を設定する
        /// </summary>
        /// <param name="p">表示位置(現在の倍率の座標)</param>
        public void SetSelectBoxLocationInfo(Point p)
        {
            // p is in current-scale pixels, and dividing by the scale gives the 100% position,
            // e.g. (300,150) at 1.5 stores (200,100).
            float scale = mDataMng.NowDispScaleInfo(this).nowScale;
            Location = p;
            InitLocation = new Point((int)(p.X / scale), (int)(p.Y / scale));
        }

        /// <summary>
        /// 表示内容の画像を取得する
        /// </summary>
        public Image GetCapture()
        {
            // Width and height are at least 1 because Bitmap rejects zero sizes; the caller owns
            // the returned image.
            Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                CircuitBaseUC.DrawControl(g, this, Point.Empty);
            }
            return bmp;
        }
        #endregion

        #region 選択ボックス
        /// <summary>
        /// 選択ボックス(設定用の小窓)を表示する
        /// </summary>
        public virtual void CreateSelectBox(object sender, EventArgs e = null)
        {
        }

        /// <summary>
        /// 選択ボックスを閉じる
        /// </summary>
        public virtual void DetectorSelectClose()
        {
        }

        /// <summary>
        /// 選択ボックスのコントロール
        /// </summary>
        public virtual Control.ControlCollection GetSelectBoxControls()
        {
            return null;
        }
        #endregion

        #region 拡大縮小
        /// <summary>
        /// 現在の位置・サイズを倍率100%の値として記憶する(子コントロールを含む)
        /// </summary>
        public void SetInitLocation()
        {
            // The current layout becomes the new 100% reference, and every IScalable child down
            // the tree is updated too.
            InitLocation = Location;
            InitSize = Size;
            SetInitLocation(Controls);
        }

        private static void SetInitLocation(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                IScalable scalable = control as IScalable;
                if (scalable != null)
                {
                    scalable.InitLocation = control.Location;
                    scalable.InitSize = control.Size;
                }
                // Nested units get their own position recorded, but their children are not visited
                // here.
                if (!(control is UnitsBaseUC))
                {
                    SetInitLocation(control.Controls);
                }
            }
        }

        /// <summary>
        /// 倍率に合わせて位置・サイズ・文字の大きさを変える
        /// </summary>
        public void ChangeScale(float scale)
        {
            SuspendLayout();
            // Each zoom starts from the 100% values, so repeated zooming does not build up
            // rounding; e.g. InitLocation (200,100) at 1.5 gives (300,150).
            Location = new Point((int)(InitLocation.X * scale), (int)(InitLocation.Y * scale));
            Size = new Size((int)(InitSize.Width * scale), (int)(InitSize.Height * scale));
            FontConfig config = mDataMng.GetFontConfig(FontPointConfig.unitFont);
            ChangeScale(Controls, scale, config);
            ResumeLayout();
            Invalidate();
        }

        private static void ChangeScale(Control.ControlCollection controls, float scale, FontConfig config)
        {
            foreach (Control control in controls)
            {
                UnitsBaseUC unit = control as UnitsBaseUC;
                if (unit != null)
                {
                    // Nested units scale themselves and their own children.
                    unit.ChangeScale(scale);
                    continue;
                }
                IScalable scalable = control as IScalable;
                // Controls that don't implement IScalable, and everything inside them, keep their
                // size and position.
                if (scalable == null)
                {
                    continue;
                }
                // Connectors keep their font. Other controls get the configured unit font scaled,
                // with a floor of 1 point, e.g. 9 pt at 0.5 gives 4.5 pt.
                if (config != null && config.fontName != null && !(control is ConnectorUC))
                {
                    control.Font = new Font(config.fontName, Math.Max(1.0f, config.point * scale));
                }
                control.Location = new Point((int)(scalable.InitLocation.X * scale), (int)(scalable.InitLocation.Y * scale));
                control.Size = new Size((int)(scalable.InitSize.Width * scale), (int)(scalable.InitSize.Height * scale));
                ChangeScale(control.Controls, scale, config);
            }
        }
        #endregion

        #region 選択・移動
        /// <summary>
        /// ユニットを選択状態にする
        /// </summary>
        public void SelectUnit()
        {
            // 選択は1つ(他のユニットの選択を解除する)
            if (!Selected && AllUnselectRequest != null)
            {
                // Raised only when this unit is not selected yet, so selecting it again leaves the
                // other selections alone.
                AllUnselectRequest(this, EventArgs.Empty);
            }
            Selected = true;
        }

        /// <summary>
        /// ユニットを選択状態にしてフォーカスを移す
        /// </summary>
        public void UnitFocus()
        {
            SelectUnit();
            Focus();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // In sub-window mode the unit is never selected or dragged by the mouse.
            if (mIsSubWindow)
            {
                return;
            }
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                if (!Selected)
                {
                    if (AllUnselectRequest != null)
                    {
                        AllUnselectRequest(this, EventArgs.Empty);
                    }
                    UnitFocus();
                }
                else
                {
                    Focus();
                }
            }
            if (e.Button == MouseButtons.Left)
            {
                // Only the left button starts a drag, and mMoved stays false until a real move
                // happens.
                mDragging = true;
                mMoved = false;
                mDragStartPos = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!mDragging || e.Button != MouseButtons.Left)
            {
                return;
            }
            // The unit moves with the cursor, so the cursor stays near the press point inside it;
            // the offset from that point is each step's move.
            int dx = e.X - mDragStartPos.X;
            int dy = e.Y - mDragStartPos.Y;
            if (dx == 0 && dy == 0)
            {
                return;
            }
            // A derived class may call CancelDrag here, which clears mDragging and stops the move
            // below.
            OnDragMove(e);
            if (!mDragging || !IsMovable())
            {
                return;
            }
            // The new position is clamped to the parent's client area; e.g. a parent 500 wide with
            // a unit 120 wide allows X from 0 to 380.
            Point newLocation = new Point(Math.Max(0, Left + dx), Math.Max(0, Top + dy));
            if (Parent != null)
            {
                newLocation.X = Math.Min(newLocation.X, Math.Max(0, Parent.ClientSize.Width - Width));
                newLocation.Y = Math.Min(newLocation.Y, Math.Max(0, Parent.ClientSize.Height - Height));
            }
            Location = newLocation;
            mMoved = true;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (mDragging && mMoved)
            {
                // Commits the drag by storing the 100% position, e.g. 300 at scale 1.5 stores 200,
                // and marks the project edited.
                float scale = mDataMng.NowDispScaleInfo(this).nowScale;
                InitLocation = new Point((int)(Location.X / scale), (int)(Location.Y / scale));
                ProjectManage.GetInstance().IsProjectEdited = true;
                // 配線を引き直す
                CircuitBaseUC circuit = ParentUC as CircuitBaseUC;
                if (circuit != null && circuit.mConnectLine != null)
                {
                    circuit.mConnectLine.ReCrossPoint();
                }
            }
            // Reset on every mouse up, so a click without movement changes nothing.
            mDragging = false;
            mMoved = false;
        }

        /// <summary>
        /// ドラッグ中の移動(派生クラスでドラッグ先を切り替える時に使う)
        /// </summary>
        protected virtual void OnDragMove(MouseEventArgs e)
        {
        }

        /// <summary>
        /// ドラッグによる移動を取り消す(移動中のユニットを元の位置に戻す)
        /// </summary>
        protected void CancelDrag()
        {
            // InitLocation only changes on mouse up, so it still holds the position from before
            // the drag.
            if (mMoved)
            {
                float scale = mDataMng.NowDispScaleInfo(this).nowScale;
                Location = new Point((int)(InitLocation.X * scale), (int)(InitLocation.Y * scale));
            }
            mDragging = false;
            mMoved = false;
        }

        /// <summary>
        /// ドラッグで移動できるユニットか(ユーザが配置するユニット)
        /// </summary>
        private bool IsMovable()
        {
            // Counter-detail units never move, and no unit moves in monitor mode; otherwise the
            // kind must be deletable.
            if (MyKind == UnitsKind.CounterDetailUnit)
            {
                return false;
            }
            CircuitBaseUC circuit = ParentUC as CircuitBaseUC;
            return (circuit == null || !circuit.IsMonitorMode) && mDataMng.IsPossibleKindBlockDelete(MyKind);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (UnitMouseClick != null)
            {
                UnitMouseClick(this, e);
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (UnitMouseDoubleClick != null)
            {
                UnitMouseDoubleClick(this, e);
            }
        }

        /// <summary>
        /// 設定用の小窓では子コントロールで押されたEscも小窓のKeyDownに渡す
        /// 選択中のユニットでは子コントロール(コネクタ等)で押されたDeleteもKeyDownに渡す(文字入力中は除く)
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Delete is left alone while a text box or combo box has focus, so it still edits text
            // there.
            if ((mIsSubWindow && keyData == Keys.Escape)
                || (!mIsSubWindow && keyData == Keys.Delete && !(ActiveControl is TextBoxBase) && !(ActiveControl is ComboBox)))
            {
                // Sends the key to OnKeyDown and returns true, so the child's default dialog-key
                // handling does not take it.
                OnKeyDown(new KeyEventArgs(keyData));
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Sub-window units, and keys already marked handled by a derived class, get no
            // command.
            if (mIsSubWindow || e.Handled)
            {
                return;
            }
            // No command runs when ChkFreeMemory returns false.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.UNIT_BASE_KEY_DOWN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            // Delete and Ctrl+C depend on the kind being deletable or exportable; Ctrl+V is raised
            // for any kind, and Escape asks for all units to be unselected.
            if (e.KeyCode == Keys.Delete && mDataMng.IsPossibleKindBlockDelete(MyKind))
            {
                RaiseEvent(UnitRemove);
            }
            else if (e.Control && e.KeyCode == Keys.C && mDataMng.IsPossibleKindBlockExport(MyKind))
            {
                RaiseEvent(UnitCopyRequest);
            }
            else if (e.Control && e.KeyCode == Keys.V)
            {
                RaiseEvent(UnitPasteRequest);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                RaiseEvent(AllUnselectRequest);
            }
        }
        #endregion

        #region コンテキストメニュー
        private void CreateContextMenu()
        {
            mUnitContextMenu = new ContextMenuStrip();
            mUnitContextMenu.Opening += new System.ComponentModel.CancelEventHandler(UnitContextMenu_Opening);
            ContextMenuStrip = mUnitContextMenu;
        }

        /// <summary>
        /// メニューを状態に合わせて作り直す
        /// </summary>
        private void UnitContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is rebuilt each time so it reflects the current state, and it does not open
            // in monitor mode.
            CircuitBaseUC circuit = ParentUC as CircuitBaseUC;
            if (circuit != null && circuit.IsMonitorMode)
            {
                e.Cancel = true;
                return;
            }
            mUnitContextMenu.Items.Clear();
            if (mDataMng.IsPossibleKindBlockDelete(MyKind))
            {
                mUnitContextMenu.Items.Add(Properties.Resources.MenuEditDeleteBlock, null, ContextMenu_Delete);
            }
            if (mDataMng.IsPossibleKindBlockExport(MyKind))
            {
                mUnitContextMenu.Items.Add(Properties.Resources.MenuEditCopy, null, (s, a) => RaiseEvent(UnitCopyRequest));
            }
            // Paste, user-block registration and logic analyzer items appear only when a handler
            // is subscribed; paste stays disabled until a unit has been copied.
            if (UnitPasteRequest != null)
            {
                ToolStripItem paste = mUnitContextMenu.Items.Add(Properties.Resources.MenuEditPaste, null, ContextMenu_Paste);
                paste.Enabled = mDataMng.IsUnitCopied();
            }
            if (RegistUserBlockRequest != null)
            {
                mUnitContextMenu.Items.Add(Properties.Resources.MenuEditRegistUserBlock, null, (s, a) => RaiseEvent(RegistUserBlockRequest));
            }
            if (LogicAnalyzer != null)
            {
                mUnitContextMenu.Items.Add(Properties.Resources.LogicAnalyzer_FormTitle, null, (s, a) => RaiseEvent(LogicAnalyzer));
            }
            // Derived items are added last, and an empty menu is cancelled so nothing shows.
            AddContextMenuItems(mUnitContextMenu);
            e.Cancel = (mUnitContextMenu.Items.Count == 0);
        }

        /// <summary>
        /// 派生クラスのメニュー項目を加える
        /// </summary>
        protected virtual void AddContextMenuItems(ContextMenuStrip menu)
        {
        }

        private void ContextMenu_Delete(object sender, EventArgs e)
        {
            // The same free-memory check as the Delete key runs before removal.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.UNIT_BASE_CONTEXTMENU_BLOCK_DELETE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            RaiseEvent(UnitRemove);
        }

        private void ContextMenu_Paste(object sender, EventArgs e)
        {
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.UNIT_BASE_CONTEXTMENU_PASTE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            RaiseEvent(UnitPasteRequest);
        }

        private void RaiseEvent(Delegate handler)
        {
            if (handler != null)
            {
                // Every event passed here takes (object, EventArgs), so DynamicInvoke with this
                // and EventArgs.Empty fits; handler exceptions arrive wrapped in
                // TargetInvocationException.
                handler.DynamicInvoke(this, EventArgs.Empty);
            }
        }
        #endregion

        #region 描画
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // 小窓は開いた時の大きさのまま(倍率変更時は閉じる)なので、実際の大きさに合わせて描く
            float scale = (mIsSubWindow && InitSize.Width > 0) ? (float)Width / InitSize.Width : mDataMng.NowDispScaleInfo(this).nowScale;
            Graphics g = e.Graphics;
            System.Drawing.Drawing2D.GraphicsState state = g.Save();
            // Everything up to Restore is drawn in 100% coordinates and scaled by the transform,
            // e.g. an InitSize width of 160 at 1.5 fills 240 pixels.
            g.ScaleTransform(scale, scale);

            // 本体枠とタイトル
            Rectangle body = mIsSubWindow
                ? new Rectangle(0, 0, InitSize.Width - 1, InitSize.Height - 1)
                : new Rectangle(CONNECTOR_AREA_WIDTH / 2, 0, InitSize.Width - CONNECTOR_AREA_WIDTH - 1, InitSize.Height - 1);
            // Outside sub-window mode the frame starts 10 pixels in and is 20 narrower (minus 1
            // for the pen), so half of each connector area lies outside it; e.g. InitSize width
            // 160 gives x 10 and width 139.
            using (Pen pen = new Pen(Color.Black, 1))
            {
                g.DrawRectangle(pen, body);
                // The title separator runs across the frame at y 20.
                g.DrawLine(pen, body.Left, TITLE_HEIGHT, body.Right, TITLE_HEIGHT);
            }
            FontConfig config = mDataMng.GetFontConfig(FontPointConfig.unitFont);
            // The font point size is not scaled here because the transform already scales the
            // text.
            using (Font font = new Font(config.fontName, config.point, FontStyle.Bold))
            {
                g.DrawString(TitleName ?? string.Empty, font, Brushes.Black, body.Left + 4, 3);
            }

            // コネクタ名
            using (Font font = new Font(config.fontName, config.point))
            {
                foreach (ConnectorUC connector in mConnector.Values)
                {
                    // Labels are drawn only for visible connectors that have text.
                    if (!connector.LabelVisible || !connector.ConnectorVisible || string.IsNullOrEmpty(connector.Text))
                    {
                        continue;
                    }
                    SizeF textSize = g.MeasureString(connector.Text, font);
                    float y = connector.InitLocation.Y + (connector.InitSize.Height - textSize.Height) / 2;
                    // Input labels sit to the right of the connector and output labels to its
                    // left, 2 pixels away and centred vertically on the connector's 100% bounds.
                    float x = (connector.ConnectKind == ConnectorUC.ConnectorKind.INPUT)
                        ? connector.InitLocation.X + connector.InitSize.Width + 2
                        : connector.InitLocation.X - textSize.Width - 2;
                    g.DrawString(connector.Text, font, Brushes.Black, x, y);
                }
            }
            // 透過の子コントロールの背景として描かれる時の平行移動は残す
            g.Restore(state);

            // 選択枠
            if (Selected)
            {
                // Drawn after Restore in real pixels, so the 2-pixel frame keeps its width at
                // every zoom; the inset keeps it inside the control.
                using (Pen pen = new Pen(SELECT_FRAME_COLOR, 2))
                {
                    g.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                }
            }
        }
        #endregion

        #region Undo/Redo
        /// <summary>
        /// 基底クラスの情報を格納する
        /// </summary>
        public void SetUndoRedo(UnitsBaseUC.UndoRedoInfo undoRedo)
        {
            undoRedo.mKind = MyKind;
            undoRedo.mCounterDetailKind = MyCounterDetailKind;
            undoRedo.mFirstAddress = MyFirstAddress;
            undoRedo.mAd = MyAD;
            undoRedo.mDefaultName = DefaultName;
            undoRedo.mTitleName = TitleName;
            // The 100% position and size are stored, so the snapshot applies at any zoom.
            undoRedo.mLocation = InitLocation;
            undoRedo.mSize = InitSize;
            undoRedo.mSelected = Selected;
            // New lists are made, so later adds or removals on this unit do not change the
            // snapshot's lists.
            undoRedo.mUnitData = new List<UnitsDataInfo>(mUnitData);
            undoRedo.mUserAddressData = new List<UserAddressInfo>[mUserAddressData.Length];
            for (int i = 0; i < mUserAddressData.Length; i++)
            {
                undoRedo.mUserAddressData[i] = new List<UserAddressInfo>(mUserAddressData[i]);
            }
        }

        /// <summary>
        /// 基底クラスの情報を戻す
        /// </summary>
        public void GetUndoRedo(UnitsBaseUC.UndoRedoInfo undoRedo)
        {
            // Only the title, position, selection and the register and user-address lists are
            // applied; the position is scaled to the current zoom.
            TitleName = undoRedo.mTitleName;
            InitLocation = undoRedo.mLocation;
            float scale = mDataMng.NowDispScaleInfo(this).nowScale;
            Location = new Point((int)(InitLocation.X * scale), (int)(InitLocation.Y * scale));
            Selected = undoRedo.mSelected;
            // A null list in the snapshot leaves the unit's current list as it is.
            if (undoRedo.mUnitData != null)
            {
                mUnitData.Clear();
                mUnitData.AddRange(undoRedo.mUnitData);
            }
            if (undoRedo.mUserAddressData != null)
            {
                // Copies up to the shorter of the two array lengths.
                for (int i = 0; i < mUserAddressData.Length && i < undoRedo.mUserAddressData.Length; i++)
                {
                    mUserAddressData[i].Clear();
                    mUserAddressData[i].AddRange(undoRedo.mUserAddressData[i]);
                }
            }
        }
        #endregion
    }
}
