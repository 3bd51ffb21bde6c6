/*
 * Implements the all-circuit diagram as a UserControl. At construction it lays out the fixed IN,
 * SYNC, Y, OUTPUT, OUT and SI units. It lets the user drop, paste, wire and delete SSI, parallel,
 * counter and logic units, and UnitsArrange rebuilds a whole diagram from project register bytes.
 * Unit controls are registered in the DataManage singleton, looked up by default name or address,
 * and sit on mUnitPanel over CircuitPB; every wire is held by the ConnectLine in mConnectLine.
 * Slot use is tracked in the m*UnitVisible arrays and mUnitSetCount, which SetUndoRedo and
 * GetUndoRedo copy to and from UndoRedoInfo, and editing steps are bracketed by MainFrame
 * setUndo/setRedo calls. Loading collects connector pairs in parallel start/end lists and adds the
 * lines only after all units exist, so lookups by name can find both ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.Media;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路一覧の実処理モジュール
    /// </summary>
    public class AllCircuitUC : CircuitBaseUC, IAddWatch
    {

        #region 構造体定義
        /// <summary>
        /// Undo,Redo実施時に使用する構造体
        /// フォーム表示位置/フォームサイズ/線情報/各ユニット配置数
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Stored as positive offsets. SetUndoRedo negates AutoScrollPosition, whose getter
            /// reports negative values, so GetUndoRedo can hand the value straight to the setter,
            /// which expects positive ones.
            /// </summary>
            public Point                            mScrollPosition;        // スクロール位置
            /// <summary>
            /// Control size at snapshot time; GetUndoRedo assigns it back to Size before it
            /// rebuilds the wires.
            /// </summary>
            public Size                             mFormSize;              // フォームサイズ
            /// <summary>
            /// One record per wire, appended by SetUndoRedo. GetUndoRedo resolves each record's
            /// parent default names and connector names back to live connectors, so the referenced
            /// units must still be registered in DataManage.
            /// </summary>
            public List<ConnectLineInfo.UndoRedoInfo>     mLineInfo;        // 配線情報
            /// <summary>
            /// Placement counts indexed by (int)UnitsKind. Sized 15 to match the live mUnitSetCount
            /// field, so the copy loops in SetUndoRedo and GetUndoRedo line up element for element.
            /// </summary>
            public int[]                            mUnitSetCount;          // 各ユニット配置数
            /// <summary>
            /// Slot flags per unit kind. Their lengths come from the same UnitSetMax values the
            /// control uses for its own arrays, so copying by index stays in range in both
            /// directions.
            /// </summary>
            public bool[]                           mSSIUnitVisible;        // 各ユニット配置情報(SSI)
            public bool[]                           mCounterUnitVisible;    // 各ユニット配置情報(カウンター)
            public bool[]                           mLogicUnitVisible;      // 各ユニット配置情報(論理演算)
            /// <summary>
            /// Snapshot of the shared user-address panel. It is created in SetUndoRedo, filled by
            /// the panel itself, and handed back to the panel's own GetUndoRedo on restore.
            /// </summary>
            public UserAddressSetting.UndoRedoInfo  mUserAddressSetting;    // ユーザーアドレス設定

            /// <summary>
            /// Pre-allocates every array so SetUndoRedo can fill by index; the DataManage singleton
            /// must already know the unit maxima. mLineInfo starts empty and is only appended to,
            /// so each snapshot needs a new instance.
            /// </summary>
            public UndoRedoInfo()
            {
                mLineInfo = new List<ConnectLineInfo.UndoRedoInfo>();
                mUnitSetCount = new int[15];
                mSSIUnitVisible     = new bool[DataManage.GetInstance().UnitSetMax((int)UnitsKind.SSI)];
                mCounterUnitVisible = new bool[DataManage.GetInstance().UnitSetMax((int)UnitsKind.Counter)];
                mLogicUnitVisible   = new bool[DataManage.GetInstance().UnitSetMax((int)UnitsKind.Logic_Operation)];
            }
        }

        /// <summary>
        /// Lookup tables for IN unit filter-time settings. Each row holds the three register words
        /// one filter-time choice writes; RenovateINUnit scans the table of the group read from the
        /// registers for the row that matches all three words, and uses that row number as the
        /// combo-box index.
        /// </summary>
        private class InUnitFilterTimeData
        {
            /// <summary>
            /// The numeric values equal the raw group word read from the registers. RenovateINUnit
            /// casts that word straight to this enum, so General and any unlisted value fall
            /// through to the constructor's default table.
            /// </summary>
            public enum GroupId
            {
                General = 0,
                OneOfOne    = 1,
                OneOfTow    = 2,
                TowOfOne    = 3,
                TowOfTow    = 4,
                TowOfFore   = 5,
                SSI         = 6,
            }
            private GroupId mGroupNo;
            /// <summary>
            /// Rectangular table with exactly three columns. Callers count rows as SetVal.Length /
            /// 3, because Length on a rectangular array is the total element count; a 6-row table
            /// has Length 18, giving 6 rows.
            /// </summary>
            private UInt16[,] mSetVal;
            public UInt16[,] SetVal
            {
                get
                {
                    return mSetVal;
                }
            }
            /// <summary>
            /// Only picks one fixed table by group and computes nothing else, so two instances for
            /// the same group hold equal tables.
            /// </summary>
            public InUnitFilterTimeData(GroupId groupNo)
            {
                mGroupNo = groupNo;
                switch (mGroupNo)
                { 
                    // 1個に1個適用
                    case GroupId.OneOfOne:
                        // Row 0 here, and in every other table except SSI, is marked dummy
                        // pulse-input data by its own comment. The rows after it follow the listed
                        // times in order, and the index of the matched row is what the IN unit's
                        // filter-time combo box receives.
                        mSetVal = new UInt16[,]
                        {
                            {35335, 0    ,0    },    // ※ダミーデータ【パルス入力】
                            {1    , 15617, 15873},   // 0.1ms
                            {1    , 7937 , 8193 },   // 0.2ms
                            {1    , 3329 , 3585 },   // 0.5ms
                            {1    , 1793 , 2049 },   // 1ms
                            {1    , 1025 , 1281 },   // 2ms
                        };
                        break;
                    // 1個に2個適用
                    case GroupId.OneOfTow:
                        mSetVal = new UInt16[,]
                        {
                            {35336, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {1    , 30977, 31233},   // 0.05ms
                            {1    , 15617, 15873},   // 0.1ms
                            {1    , 6401 , 6657 },   // 0.25ms
                            {1    , 3329 , 3585 },   // 0.5ms
                            {1    , 1793 , 2049 },   // 1ms
                            {1    , 1025 , 1281 },   // 2ms
                        };
                        break;
                    // 2個に1個適用
                    case GroupId.TowOfOne:
                        mSetVal = new UInt16[,]
                        {
                            {35334, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {1    , 7937 , 8193 },   // 0.2ms
                            {1    , 4097 , 4353 },   // 0.4ms
                            {1    , 1793 , 2049 },   // 1ms
                            {1    , 1025 , 1281 },   // 2ms
                            {1    , 769  , 1025 },   // 3ms
                        };
                        break;
                    // 2個に2個適用
                    case GroupId.TowOfTow:
                        mSetVal = new UInt16[,]
                        {
                            {35335, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {1    , 15617, 15873},   // 0.1ms
                            {1    , 7937 , 8193 },   // 0.2ms
                            {1    , 3329 , 3585 },   // 0.5ms
                            {1    , 1793 , 2049 },   // 1ms
                            {1    , 1025 , 1281 },   // 2ms
                            {1    , 769  , 1025 },   // 3ms
                        };
                        break;
                    // 2個に4個適用
                    case GroupId.TowOfFore:
                        mSetVal = new UInt16[,]
                        {
                            {35336, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {1    , 30977, 31233},   // 0.05ms
                            {1    , 15617, 15873},   // 0.1ms
                            {1    , 6401 , 6657 },   // 0.25ms
                            {1    , 3329 , 3585 },   // 0.5ms
                            {1    , 1793 , 2049 },   // 1ms
                            {1    , 1025 , 1281 },   // 2ms
                            {1    , 769  , 1025 },   // 3ms
                        };
                        break;
                    // Unlike the other groups, this table has no dummy pulse-input row, so its row
                    // 0 is already a time entry. For this group RenovateINUnit also calls
                    // FilterTimePulseModeCmbBoxListAddSSI before it selects the row.
                    case GroupId.SSI:
                        mSetVal = new UInt16[,]
                        {
                            {1    , 30977, 30976},   // 0.05ms
                            {1    , 15617, 15616},   // 0.1ms
                            {1    , 10497, 10496},   // 0.15ms
                            {1    , 7937 , 7936 },   // 0.2ms
                            {1    , 6401 , 6400 },   // 0.25ms
                            {1    , 3329 , 3328 },   // 0.5ms
                            {1    , 2305 , 2304 },   // 0.75ms
                            {1    , 1793 , 1792 },   // 1ms
                        };
                        break;
                    // Used for General and for any group value without its own case; every row
                    // here is marked dummy pulse-input data by its comment.
                    default:
                        mSetVal = new UInt16[,]
                        {
                            {0    , 0    , 0    },    // ※ダミーデータ
                            {36614, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {35337, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {35338, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {35339, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {35340, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {36620, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {35853, 0    , 0    },    // ※ダミーデータ【パルス入力】
                            {36623, 0    , 0    },    // ※ダミーデータ【パルス入力】
                        };
                        break;
                }
            }
        }

        // スレッドデリゲート関数
        private delegate void delegate_MonitorFinish(bool monitorFailureFlg);

        #endregion

        #region 構造体定義
        /// <summary>
        /// 機能設定個所表示
        /// 0:読込時、1:検証時
        /// </summary>
        public enum ENUM_EXEC_TYPE
        {
            /// <summary>
            /// Read only in RenovateCounterUnit. There, VERIFY skips the navigation-tree node and
            /// counter tab, and instead parks each counter's detail diagram in the main frame at
            /// zero size.
            /// </summary>
            READ = 0,
            VERIFY,
        };
        #endregion

        #region 定数定義

        private static int[] PanelBlockOffset_X = { 0, 500, 1000, 1500, 2000 };
        private static int[] PanelBlockOffset_Y = new int[5];

        // Modeの表示フォーマット
        public const string FORMAT_TWO_STR_WITH_SPACE     = "{0} {1}";

        /// <summary>
        /// Joins prefix and index with an underscore. It is used for logic-unit default names, so
        /// slot 13 gets the hex suffix "_D".
        /// </summary>
        private const string FORMAT_TWO_STR_WITH_UNDERBAR = "{0}_{1}";
        /// <summary>
        /// Joins without a separator. It is used for Y unit default names and for the counter names
        /// built in CheckConnectCounterEvent.
        /// </summary>
        private const string FORMAT_TWO_STR_NOSPACE = "{0}{1}";
        private const string FORMAT_TWO_STR_WITH_SPACE_UNDERBAR = "{0} {1}_{2}";

        /// <summary>
        /// string "0"
        /// </summary>
        private const string STR_ZERO = "0";

        /// <summary>
        /// string "1"
        /// </summary>
        private const string STR_ONE = "1";

        #endregion

        #region イベント
        public delegate void MonitorFinishStateChange_EventHandler();
        public event MonitorFinishStateChange_EventHandler MonitorFinishStateChange;
        public delegate void Unit_MouseClick_EventHandler(object sender, MouseEventArgs e);
        /// <summary>
        /// Raised from UnitMouseClick with the clicked unit and its args, from CircuitPBCopy with
        /// null args, and with a null sender and null args from wire selection, the context-menu
        /// wire list and UnselectedAll. Handlers must accept both nulls.
        /// </summary>
        public event Unit_MouseClick_EventHandler UnitMouseClickNotify;
        public delegate void Unit_MouseDoubleClick_EventHandler(object sender, MouseEventArgs e);
        /// <summary>
        /// Raised only for left-button double-clicks, and in AddBlockEvent only counter units are
        /// wired to UnitMouseDoubleClick.
        /// </summary>
        public event Unit_MouseDoubleClick_EventHandler UnitMouseDoubleClickNotify;
        public delegate void UnitRemove_EventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised by RemoveBlock after the unit has been deleted from DataManage, with the removed
        /// unit as sender and null args.
        /// </summary>
        public event UnitRemove_EventHandler UnitRemove;
        public delegate void CommentCreate_EventHandler(UserControl baseUC, List<CommentPartsUC> part);
        /// <summary>
        /// UpdateUnit invokes this directly with a counter's detail diagram and the comment parts
        /// rebuilt from pasted data. A handler must be attached before counter data that carries
        /// comments is pasted or dropped.
        /// </summary>
        public event CommentCreate_EventHandler CommentCreateNotify;

        #endregion

        #region メンバーフィールド
        /// <summary>
        /// Read only by RenovateCounterUnit; set it before calling UnitsArrange to take the verify
        /// path.
        /// </summary>
        public ENUM_EXEC_TYPE ExecType = ENUM_EXEC_TYPE.READ;

        /// <summary>
        /// コンテキストメニュー表示中
        /// </summary>
        public bool ContextMenuOn;

        /// <summary>
        /// Passed to LogicAnalyzerMng, together with m_IONumber, each time the logic analyzer is
        /// started.
        /// </summary>
        ApplicationMode mAppMode;                   //動作モード
        /// <summary>
        /// Set by the constructor and by SetIoNumber; in this class only the logic analyzer start
        /// reads it.
        /// </summary>
        int m_IONumber = 0;

        /// <summary>
        /// Layer number of the drop-position indicator. DrawCircuit draws it only for values 0 to
        /// 4, so -1 hides it; GetUnitArrangement sets 1 or 2, and AddUnit and ClearUnitArrangement
        /// reset it to -1.
        /// </summary>
        int mNextArrangeLayerNo = -1;
        /// <summary>
        /// Top-left corner of the indicator in unscaled diagram units; GetUnitArrangement places it
        /// 20 to the right of the slot position.
        /// </summary>
        Point mNextArrangePos;
        Size mNextArrangeSize;

        /// <summary>
        /// One flag per counter slot, true while that slot holds a counter. AddUnitForCounter and
        /// GetUnitArrangement take the first false index as the next slot, and RemoveBlock clears a
        /// flag by parsing the slot from the unit's default name.
        /// </summary>
        bool[] mCounterUnitVisible;                 // カウンターユニットの配置有無
        /// <summary>
        /// Same slot scheme for logic units. Flags are set by AddUnitForLogicOperation and by the
        /// RenovateLogicUnit overload, and cleared by RemoveBlock.
        /// </summary>
        bool[] mLogicUnitVisible;                   // 論理演算モジュールの配置有無
        /// <summary>
        /// Same slot scheme for SSI units. Slot i also selects the OUT_DIF unit with index i, which
        /// receives the SSI clock line.
        /// </summary>
        bool[] mSSIUnitVisible;                     // SSIモジュールの配置有無

        /// <summary>
        /// The singleton panel from UserAddressSetting.GetInstance. LayoutUnits assigns it and adds
        /// it to mUnitPanel; until then it is null, which is why OnHandleDestroyed checks it.
        /// </summary>
        UserAddressSetting mUserAddressSetting;     //ユーザーアドレス設定

        // ユニット配置座標
        Dictionary<string, List<Point>> mUnitsPosition = new Dictionary<string,List<Point>>();
        /// <summary>
        /// Shared registry for units, selection, the copy buffer and display scales. Calling
        /// ClearUnits on it in OnHandleDestroyed empties the registry for every user of the
        /// singleton.
        /// </summary>
        DataManage mDataMng = DataManage.GetInstance();

        /// <summary>
        /// Placed-unit count per UnitsKind value. The SSI, parallel and counter load paths and the
        /// SSI and parallel add paths increment it, and RemoveBlock decrements it. The SSI and
        /// parallel add paths compare it with UnitSetMax to refuse another unit.
        /// </summary>
        int[] mUnitSetCount = new int[15]; //各ユニット配置数

        #endregion

        #region プロパティ
        /// <summary>
        /// 次の配置位置表示レイヤー番号
        /// </summary>
        public int NextArrangeLayerNo
        {
            get { return mNextArrangeLayerNo; }
            set { mNextArrangeLayerNo = value; }
        }

        /// <summary>
        /// ユーザーアドレス設定情報を取得する<br/>
        /// ユーザー設定ダイアログを表示する前に使用してください
        /// </summary>
        /// <returns>ユーザーアドレス設定情報</returns>
        public UserAddressSetting GetUserAddressSetting { get { return mUserAddressSetting; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AllCircuitUC(ApplicationMode appMode, int IONumber)
            : base()
        {
            #region 回路機器一覧表示ピクチャボックス設定
            //Init event handler
            this.CircuitPB.BackColor = Color.MintCream;
            this.CircuitPB.Name = "CircuitPB";
            // The drawing surface has a fixed size. The control is sized to match it before
            // AutoScroll is switched on, so the scroll range comes from these dimensions.
            this.CircuitPB.Size = new Size(2920, 3550);
            // Painting goes through DrawCircuit. The four drag handlers below drive placement of
            // units dragged from the unit selection window.
            this.CircuitPB.Paint += new System.Windows.Forms.PaintEventHandler(this.CircuitPB_Paint);
            this.CircuitPB.KeyDown += new KeyEventHandler(CircuitPB_KeyDown);
            this.CircuitPB.DragDrop += new DragEventHandler(CircuitPB_DragDrop);
            this.CircuitPB.DragEnter += new DragEventHandler(CircuitPB_DragEnter);
            this.CircuitPB.DragOver += new DragEventHandler(CircuitPB_DragOver);
            this.CircuitPB.DragLeave += new EventHandler(CircuitPB_DragLeave);
            // Opening may cancel the menu (see ProcessContextMenuOpening), Closed clears the
            // listed wire selection, and PreviewKeyDown moves the highlight between listed wires
            // with the arrow keys.
            this.contextMenuStrip1.Opening += new CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.Closed += new ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Close);
            this.contextMenuStrip1.PreviewKeyDown += new PreviewKeyDownEventHandler(this.contextMenuStrip1_PreviewKeyDown);
            this.toolStripMenuItem_CommentAdd.Click += new EventHandler(toolStripMenuItem_CommentAdd_Click);
            this.toolStripMenuItem_CommentPaste.Click += new EventHandler(toolStripMenuItem_CommentPaste_Click);
            this.Name = "AllCircuitUC";
            this.Scroll += new ScrollEventHandler(this.AllCircuitUC_Scroll);
            // Scroll and wheel events only request an image-map rectangle refresh here; the wheel
            // scrolling and Ctrl+wheel zoom themselves are handled in WndProc.
            this.MouseWheel += new MouseEventHandler(this.AllCircuitUC_MouseWheel);

            // フィールド初期化
            mAppMode     = appMode;
            m_IONumber   = IONumber;

            // Menu captions come from resources rather than the designer.
            toolStripMenuItem_CommentAdd.Text = Properties.Resources.ContextMenuItem_CommentCreate;
            toolStripMenuItem_CommentPaste.Text = Properties.Resources.ContextMenuItem_CommentPaste;

            // Loads the unit font setting into DataManage before LayoutUnits creates any unit.
            SetFontConfig();
            // Without AllowDrop the DragEnter, DragOver and DragDrop handlers registered above are
            // never raised.
            this.CircuitPB.AllowDrop = true;

            // ユニット配置座標設定
            for (int unitsKind = (int)UnitsKind.IN; unitsKind <= (int)UnitsKind.SI; unitsKind++)
            {
                // Builds one list of slot positions per kind, keyed by the enum name. Every later
                // lookup in mUnitsPosition uses UnitsKind.ToString(), so keys and lookups must
                // keep this format.
                List<Point> unitPositions = new List<Point>();
                // Vertical gap added below each unit of the kind; a kind in the IN..SI range that
                // the switch does not list keeps 0.
                int heitghtOffset = 0;
                switch ((UnitsKind)unitsKind)
                { 
                    case UnitsKind.IN:
                    case UnitsKind.SYNC:
                    case UnitsKind.Y:
                    case UnitsKind.OUTPUT:
                    case UnitsKind.OUTPUT_DIF:
                        heitghtOffset = 10;
                        break;
                    case UnitsKind.SSI:
                        heitghtOffset = 70;
                        break;
                    case UnitsKind.Parallel:
                        heitghtOffset = 70;
                        break;
                    case UnitsKind.Counter:
                        heitghtOffset = 110;
                        break;
                    case UnitsKind.Logic_Operation:
                        // The gap gives logic rows the same pitch as OUT rows: pitch = logic
                        // height + 10 + (OUT height - logic height) = OUT height + 10. With an OUT
                        // height of 60 and a logic height of 40, the gap is 30 and both columns
                        // step by 70.
                        heitghtOffset = 10 + (mDataMng.UnitSetSize((int)UnitsKind.OUT).Height - mDataMng.UnitSetSize((int)UnitsKind.Logic_Operation).Height);
                        break;
                    case UnitsKind.OUT:
                    case UnitsKind.OUT_DIF:
                    case UnitsKind.SI:
                        heitghtOffset = 10;
                        break;
                }
                // One position per possible slot, so positions[i] exists for every index below
                // UnitSetMax of the kind.
                for (int i = 0; i < mDataMng.UnitSetMax(unitsKind); i++)
                {
                    // Units of a kind form a vertical column. X is the kind's offset, and Y =
                    // offset.Y + (height + gap) × i; with offset Y 100, height 40 and gap 10, slot
                    // 2 lands at Y 200.
                    unitPositions.Add(new Point(mDataMng.UnitOffsetPosition(unitsKind).X, (mDataMng.UnitOffsetPosition(unitsKind).Y + (mDataMng.UnitSetSize(unitsKind).Height + heitghtOffset) * i)));
                }
                // Dictionary.Add throws on a duplicate key, so every enum name in the IN..SI range
                // must be distinct.
                mUnitsPosition.Add(((UnitsKind)unitsKind).ToString(), unitPositions);
            }

            #endregion

            #region 配置UI計算/配置
            // Layout is suspended on the control, the picture box and later the panel while the
            // units are added, and resumed in reverse order at the end of this region.
            this.SuspendLayout();
            this.CircuitPB.SuspendLayout();

            // AutoScroll stays off while the control is sized and filled, and is switched on only
            // after the fixed units are in place.
            this.AutoScroll = false;
            //pictureBoxタグ部の調整
            this.Size = new Size(CircuitPB.Width , CircuitPB.Height );

            //CircuitPB の再表示倍率初期化
            CircuitPB.InitScale();

            // ユニット配置パネル
            mUnitPanel = new CustomPanel(new Point(0, 0), new Size(CircuitPB.Width, CircuitPB.Height));
            // Panel clicks go to the focus handling in CustomPanelMouseClick, and panel moves
            // update the cursor used while wiring.
            mUnitPanel.CustomPanelMouseClick += new CustomPanel.CustomPanel_MouseClick_EventHandler(this.AllCircuitUC_CustomPanelMouseClick);
            mUnitPanel.CustomPanelMouseMove += new CustomPanel.CustomPanel_MouseMove_EventHandler(this.AllCircuitUC_CustomPanelMouseMove);
            // The panel covers the whole picture box and holds every unit control, so units are
            // positioned in panel coordinates on top of the drawing surface.
            mUnitPanel.Parent = CircuitPB;
            mUnitPanel.InitScale();

            // Suspended on its own because LayoutUnits adds all fixed units and the user-address
            // panel to this panel's Controls.
            mUnitPanel.SuspendLayout();
            // ユニット配置
            this.LayoutUnits();
                        
            //LED配線表示データ作成
            mDataMng.CreateYDeviceInfo();                        

            // レイアウトの自動調整
            this.AutoScroll = true;

            // Fill docking sizes the visible viewport to the parent, while CircuitPB keeps its
            // full drawing size for scrolling.
            this.Dock = DockStyle.Fill;

            this.TabStop = true;
            this.TabIndex = 1;            

            mUnitPanel.ResumeLayout();
            CircuitPB.ResumeLayout();
            this.ResumeLayout();
            #endregion

            #region 配線管理設定

            // Created after LayoutUnits, so the fixed units exist first. All wire operations in
            // this class go through this object, and OnHandleDestroyed disposes it.
            this.mConnectLine = new ConnectLine(this.CircuitPB);
            // Any wire change regenerates the cached background image through
            // UpdateBackGroundImage.
            this.mConnectLine.Changed += new EventHandler(this.ConnectLine_Changed);

            #endregion

            #region ユニット配置情報設定

            // Sized from UnitSetMax, so the lengths equal the slot counts used by UndoRedoInfo and
            // by the position lists. The explicit false fill restates the default value of a new
            // bool array.
            mCounterUnitVisible = new bool[mDataMng.UnitSetMax((int)UnitsKind.Counter)];
            for (int i = 0; i < mCounterUnitVisible.Length; i++)
            {
                mCounterUnitVisible[i] = false;
            }
            mLogicUnitVisible = new bool[mDataMng.UnitSetMax((int)UnitsKind.Logic_Operation)];
            for (int i = 0; i < mLogicUnitVisible.Length; i++)
            {
                mLogicUnitVisible[i] = false;
            }
            mSSIUnitVisible = new bool[mDataMng.UnitSetMax((int)UnitsKind.SSI)];
            for (int i = 0; i < mSSIUnitVisible.Length; i++)
            {
                mSSIUnitVisible[i] = false;
            }

            #endregion

        }
        #endregion

        #region デストラクタ
        /// <summary>
        /// Handle削除時の後始末
        /// ※本クラスのDispose()内で解放すると、動作モード変更時等に解放されてしまうため、ここで実施。
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {

            // The child list is cleared before the panel is disposed. Disposing a control also
            // disposes the children it still holds, so clearing first keeps the unit controls held
            // in DataManage out of that disposal.
            if (mUnitPanel != null)
            { 
                // コントロールの解放
                mUnitPanel.Controls.Clear();
                // 解放
                mUnitPanel.Dispose();
                // Nulling the field makes the check above skip this block if the handle is
                // destroyed again.
                mUnitPanel = null;
            }

            // 解放
            mConnectLine.Dispose();
            // GetConnectedData and RemoveConnectLine check mConnectLine for null, so after this
            // point they do nothing with wires.
            mConnectLine = null;

            // コントロールの解放
            this.CircuitPB.Controls.Clear();

            // Empties the shared unit registry, so units created by LayoutUnits and by loading no
            // longer resolve through any DataManage lookup.
            mDataMng.ClearUnits();

            // Disposed only if LayoutUnits has assigned the panel.
            if (mUserAddressSetting != null)
            {
                mUserAddressSetting.Dispose();
            }

            // Base handling runs last, after the objects owned here are released.
            base.OnHandleDestroyed(e);
        }
        #endregion

        #region Undo/Redo設定
        /// <summary>
        /// 操作に関する情報を取得し、undoRedo変数へ格納する。
        /// </summary>
        /// <param name="undoRedo">Undo/Redo動作に関する情報</param>
        /// <param name="fucusedName">選択ユニット名</param>
        /// <param name="fucusedAddress">選択ユニットアドレス</param>
        public void SetUndoRedo(UndoRedoInfo undoRedo, string fucusedName, UInt16 fucusedAddress)
        {
            // スクロール位置
            undoRedo.mScrollPosition = this.AutoScrollPosition;
            // AutoScrollPosition reads back negative, for example (-120, -300) after scrolling
            // right and down. Flipping the signs stores (120, 300), the form the setter takes in
            // GetUndoRedo.
            undoRedo.mScrollPosition.X = undoRedo.mScrollPosition.X * -1;
            undoRedo.mScrollPosition.Y = undoRedo.mScrollPosition.Y * -1;

            // フォームサイズ
            undoRedo.mFormSize = this.Size;

            // 配線情報
            List<ConnectLineInfo> lines = this.GetConnectLine.ConnectLines;
            // Each live wire becomes a serializable record. mLineInfo is appended to, not cleared,
            // so the UndoRedoInfo passed in should be new.
            for (int index = 0; index < lines.Count; index++)
            {
                ConnectLineInfo.UndoRedoInfo info = new ConnectLineInfo.UndoRedoInfo(lines[index]);
                undoRedo.mLineInfo.Add(info);
            }

            // 各ユニット配置数
            for (int index = 0; index < undoRedo.mUnitSetCount.Length; index++)
            {
                // Loops run over the snapshot's array lengths. They equal the live arrays' lengths
                // because both are sized from the same constant and the same UnitSetMax values.
                undoRedo.mUnitSetCount[index] = mUnitSetCount[index];
            }

            // 各ユニット配置情報(SSI)
            for (int index = 0; index < undoRedo.mSSIUnitVisible.Length; index++)
            {
                undoRedo.mSSIUnitVisible[index] = mSSIUnitVisible[index];
            }
            // 各ユニット配置情報(カウンター)
            for (int index = 0; index < undoRedo.mCounterUnitVisible.Length; index++)
            {
                undoRedo.mCounterUnitVisible[index] = mCounterUnitVisible[index];
            }
            // 各ユニット配置情報(論理演算)
            for (int index = 0; index < undoRedo.mLogicUnitVisible.Length; index++)
            {
                undoRedo.mLogicUnitVisible[index] = mLogicUnitVisible[index];
            }

            //ユーザーアドレス設定
            undoRedo.mUserAddressSetting = new UserAddressSetting.UndoRedoInfo(this.GetUserAddressSetting);
            // The panel snapshot is constructed from the current panel and then completed by the
            // panel with the focused unit name; fucusedAddress is not used.
            this.GetUserAddressSetting.SetUndoRedo(undoRedo.mUserAddressSetting, fucusedName);
        }
        
        /// <summary>
        /// 操作に関する情報を変数から取得し、当クラスを操作する。
        /// </summary>
        /// <param name="undoRedo">Undo/Redo動作に関する情報</param>
        public void GetUndoRedo(UndoRedoInfo undoRedo, MainFrame mainFrame)
        {
            // スクロール位置
            this.AutoScrollPosition = undoRedo.mScrollPosition;

            // フォームサイズ
            this.Size = undoRedo.mFormSize;

            // 配線情報
            List<ConnectLineInfo> addLine = new List<ConnectLineInfo>();
            // Rebuilds every wire against the units currently registered in DataManage. Only wires
            // and the bookkeeping arrays are restored here; no unit control is added or removed.
            for (int index = 0; index < undoRedo.mLineInfo.Count; index++)
            {
                ConnectLineInfo.UndoRedoInfo info = undoRedo.mLineInfo[index];
                // Looked up with false first, and an OUT or OUT_DIF hit is fetched again with
                // true. In this class, lookups pass true where the result is treated as an
                // OutputOnlyInUnit and false where it is an OutUnit, and each OUTPUT unit shares
                // its default name with the OUT unit of the same index.
                UnitsBaseUC startUnit = DataManage.GetInstance().GetUnitData(info.mStartPosConnect.mParentDefaultName, false);
                if (startUnit.MyKind == UnitsKind.OUT || startUnit.MyKind == UnitsKind.OUT_DIF)
                {
                    startUnit = DataManage.GetInstance().GetUnitData(info.mStartPosConnect.mParentDefaultName, true);
                }
                // The connector is found by the saved type and name, and its own saved state is
                // then restored from the record.
                ConnectorUC startPosConnect = startUnit.GetConnector(info.mStartPosConnect.mConnectType, info.mStartPosConnect.mConnectorName);
                startPosConnect.GetUndoRedo(info.mStartPosConnect);
                // End units are looked up with false only.
                UnitsBaseUC endUnit = DataManage.GetInstance().GetUnitData(info.mEndPosConnect.mParentDefaultName, false);
                ConnectorUC endPosConnect = endUnit.GetConnector(info.mEndPosConnect.mConnectType, info.mEndPosConnect.mConnectorName);
                endPosConnect.GetUndoRedo(info.mEndPosConnect);

                // The rebuilt line takes the saved fixed-wire flag and selection, plus a deep copy
                // of the bend points, so later edits cannot change the stored snapshot.
                ConnectLineInfo tempInfo = new ConnectLineInfo(startPosConnect, endPosConnect, info.mFixedWire);
                tempInfo.selected = info.mSelected;                                         
                tempInfo.linePonitList = DeepCopyHelper.DeepCopy<List<LinePoint>>(info.mLinePonitList);

                addLine.Add(tempInfo);

            }
            // The list is replaced in a single assignment, which drops every wire that is not in
            // the snapshot.
            this.GetConnectLine.ConnectLines = addLine;

            // 各ユニット配置数
            for (int index = 0; index < undoRedo.mUnitSetCount.Length; index++)
            {
                // Counts and slot flags are copied element by element into the existing arrays, so
                // references to those arrays stay valid.
                mUnitSetCount[index] = undoRedo.mUnitSetCount[index];
            }

            // 各ユニット配置情報(SSI)
            for (int index = 0; index < undoRedo.mSSIUnitVisible.Length; index++)
            {
                mSSIUnitVisible[index] = undoRedo.mSSIUnitVisible[index];
            }
            // 各ユニット配置情報(カウンター)
            for (int index = 0; index < undoRedo.mCounterUnitVisible.Length; index++)
            {
                mCounterUnitVisible[index] = undoRedo.mCounterUnitVisible[index];
            }
            // 各ユニット配置情報(論理演算)
            for (int index = 0; index < undoRedo.mLogicUnitVisible.Length; index++)
            {
                mLogicUnitVisible[index] = undoRedo.mLogicUnitVisible[index];
            }

            // ユーザーアドレス設定
            this.GetUserAddressSetting.GetUndoRedo(undoRedo.mUserAddressSetting, mainFrame);
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// Key handling is delegated to the base class's ProcessKeyDown.
        /// </summary>
        private void CircuitPB_KeyDown(object sender, KeyEventArgs e)
        {
            ProcessKeyDown(e.KeyCode, e.Modifiers);
        }

        public void UnselectedAllNotify(object sender, EventArgs e)
        {
            // Passing true also clears the connector selection, unlike the false used inside
            // SelectConnector.
            UnselectedAll(true);
        }

        private void AllCircuitUC_CustomPanelMouseClick(object sender, MouseEventArgs e)
        {
            // Buttons other than left return early; right clicks are served by contextMenuStrip1.
            if (MouseButtons.Left != e.Button)
            {
                return;
            }
            CustomPanelMouseClick(sender);
        }

        private void AllCircuitUC_CustomPanelMouseMove(object sender, MouseEventArgs e)
        {
            SetPointerForConnectLine();
        }

        private void CircuitPB_Paint(object sender, PaintEventArgs e)
        {
            // All painting goes through DrawCircuit, which applies the current display scale.
            DrawCircuit(e.Graphics);
        }

        private void AllCircuitUC_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling moves the visible area, so each scroll and wheel event asks for the
            // image-map rectangle to be refreshed.
            CallImageMapRectRefreshRequestNotify();
        }

        private void AllCircuitUC_MouseWheel(object sender, MouseEventArgs e)
        {
            CallImageMapRectRefreshRequestNotify();
        }

        public void UnitRemoveNotify4Navigation(object sender, EventArgs e)
        {
            // The sender arrives as object. A sender that is not a UnitsBaseUC becomes null, and
            // RemoveUnit then does nothing.
            RemoveUnit(sender as UnitsBaseUC);
        }

        public void RegistUserBlockNotify4Navigation(object sender, EventArgs e)
        {
            RegisterUserBlock(sender as UnitsBaseUC);
        }

        public void UnitCopyNotify4Navigation(object sender, EventArgs e)
        {
            // Same copy path as a unit's own copy request, exposed so the navigation tree can
            // trigger it.
            CircuitPBCopy();
        }

        public void UnitPasteNotify4Navigation(object sender, EventArgs e)
        {
            CircuitPBPaste();
        }

        private void ConnectLine_Changed(object sender, EventArgs e)
        {
            UpdateBackGroundImage();
        }

        private void UnitRemoveNotify(object sender, EventArgs e)
        {
            RemoveUnit(sender as UnitsBaseUC);
        }

        private void UnitMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (MouseButtons.Left != e.Button)
            {
                return;
            }
            CallUnitMouseDoubleClickNotify(sender, e);
        }

        private void UnitMouseClick(object sender, MouseEventArgs e)
        {
            // A unit click first clears wire and connector selection and repaints, then forwards
            // the click to UnitMouseClickNotify.
            mConnectLine.AllUnSelect();
            UnselectedConnector();
            this.Refresh();
            CallUnitMouseClickNotify(sender, e);
        }

        /// <summary>
        /// Returns the number of IN wires recreated for the parallel unit; SetConnectLine does the
        /// work.
        /// </summary>
        private int Parallel_DataLengthChanged(object sender, EventArgs e)
        {
            int connectCount = 0;
            connectCount = SetConnectLine(sender as ParallelUnit);
            return connectCount;
        }

        private void Connector_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            SelectConnector(sender as ConnectorUC);
        }

        private void Connector_MouseEnter(object sender, EventArgs e)
        {
            SetPointerForConnector(sender as ConnectorUC);
        }

        private void Connector_MouseLeave(object sender, EventArgs e)
        {
            ResetPointer();
        }

        private void CircuitPB_DragDrop(object sender, DragEventArgs e)
        {
            // Drops are refused when the memory check fails. The indicator drawn during DragOver
            // is cleared here, because WinForms does not raise DragLeave after a drop.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.ALLCIRCUIT_DROP, MemoryClass.MsgKind.NORMAL))
            {
                ClearUnitArrangement();
                return;
            }
            AddUnitByDataObject(e.Data);
        }

        private void CircuitPB_DragEnter(object sender, DragEventArgs e)
        {
            // DragEnter only decides the effect; DragOver decides it and also draws the placement
            // indicator.
            e.Effect = GetDragDropEffect(e.Data);
        }

        private void CircuitPB_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = GetUnitArrangement(e.Data);
        }

        private void CircuitPB_DragLeave(object sender, EventArgs e)
        {
            ClearUnitArrangement();
        }

        private void toolStripMenuItem_CommentAdd_Click(object sender, EventArgs e)
        {
            // Each menu command runs the same memory guard as drops; a failed check aborts without
            // further action.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.ALLCIRCUIT_CONTEXTMENU_COMMENT_ADD, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            CallCommentAddNotify();
        }

        private void toolStripMenuItem_CommentPaste_Click(object sender, EventArgs e)
        {
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.ALLCIRCUIT_CONTEXTMENU_COMMENT_PASTE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            CallCommentPasteNotify();
        }

        private void toolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // The sender is the menu item of one listed wire, and its caption identifies which
            // wire to highlight.
            SelectToolTipLine((sender as ToolStripMenuItem).Text);
        }

        private void contextMenuStrip1_Close(object sender, EventArgs e)
        {
            UnSelectToolTipLine();
        }

        private void toolStripMenuItem_ConnectLineDelete_Click(object sender, EventArgs e)
        {
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.ALLCIRCUIT_CONTEXTMENU_LINE_DELETE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            DeleteToolTipLine();
        }

        private void contextMenuStrip1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Down passes +1 and Up passes -1; any other key passes 0 to ChangeToolTipLine.
            int step = 0;
            if (e.KeyValue == (int)Keys.Down)
            {
                step = 1;
            }
            else if (e.KeyValue == (int)Keys.Up)
            {
                step = -1;
            }
            ChangeToolTipLine(step);
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // A true result from ProcessContextMenuOpening cancels the menu.
            e.Cancel = ProcessContextMenuOpening();
        }

        private void UnitCopyNotify(object sender, EventArgs e)
        {
            CircuitPBCopy();
        }

        private void UnitPasteNotify(object sender, EventArgs e)
        {
            CircuitPBPaste();
        }

        private void RegistUserBlockNotify(object sender, EventArgs e)
        {
            RegisterUserBlock(sender as UnitsBaseUC);
        }

        private void LogicAnalyzer(object sender, EventArgs e)
        {
            ProcessLogicAnalyzer();
        }

        /// <summary>
        /// ユーザーアドレス設定ボタンが押された
        /// </summary>
        private void mUserAddressSettingBtn_Click(object sender, EventArgs e)
        {
            // The button's parent OutUnit supplies the position and the unit identity for the
            // panel.
            DisplayUserAddressSetting(sender as Button);
        }
        #endregion

        #region ユニットイベント設定
        /// <summary>
        /// ユーザーモニター表示含むユニットクラスの各種イベントを設定する
        /// </summary>
        /// <param name="unit">ユニットクラス</param>
        public void AddBlockEvent(UnitsBaseUC unit)
        {
            // 生成したユニットにイベントを追加する
            if (unit != null)
            {
                // Handlers every unit kind gets. RemoveBlock detaches the same set with new
                // delegate instances, which still remove these ones because delegates compare
                // equal when they target the same method and object.
                unit.UnitMouseClick                 += new UnitsBaseUC.MouseClick_EventHandler(this.UnitMouseClick);                // ユニットマウスクリック時イベント設定
                unit.ConnectorMouseClick            += new UnitsBaseUC.Connector_MouseClick_EventHandler(this.Connector_MouseClick);
                unit.ConnectorMouseEnter            += new UnitsBaseUC.Connector_MouseEnter_EventHandler(this.Connector_MouseEnter);
                unit.ConnectorMouseLeave            += new UnitsBaseUC.Connector_MouseLeave_EventHandler(this.Connector_MouseLeave);
                unit.UnitRemove                     += new UnitsBaseUC.UnitRemove_EventHandler(this.UnitRemoveNotify);
                unit.UnitCopyRequest                += new UnitsBaseUC.UnitCopyRequest_EventHandler(this.UnitCopyNotify);
                unit.UnitPasteRequest               += new UnitsBaseUC.UnitPasteRequest_EventHandler(this.UnitPasteNotify);
                unit.AllUnselectRequest             += new UnitsBaseUC.AllUnselectRequest_EventHandler(this.UnselectedAllNotify);
                // ユニットダブルクリック時イベント設定
                if (UnitsKind.Counter == unit.MyKind)
                {
                    // Double-click handling is attached to counters only.
                    unit.UnitMouseDoubleClick       += new UnitsBaseUC.MouseDoubleClick_EventHandler(this.UnitMouseDoubleClick);
                }
                // ブロック発行
                if (mDataMng.IsPossibleKindBlockExport(unit.MyKind))
                { 
                    // User-block export and logic-analyzer requests are wired only for kinds
                    // DataManage allows.
                    unit.RegistUserBlockRequest     += new UnitsBaseUC.RegistUserBlock_EventHandler(this.RegistUserBlockNotify);
                }
                if (mDataMng.IsLogicAnalyzer(unit.MyKind))
                {
                    unit.LogicAnalyzer += new UnitsBaseUC.LogicAnalyzer_EventHandler(LogicAnalyzer);
                }
                // パラレルユニット
                if (UnitsKind.Parallel == unit.MyKind)
                {
                    ParallelUnit parallel = unit as ParallelUnit;
                    // Cast without a null check, so a unit whose MyKind is Parallel must be a
                    // ParallelUnit.
                    parallel.ParallelDataLengthChanged   += new ParallelUnit.Parallel_DataLengthChanged_EventHandler(this.Parallel_DataLengthChanged);
                }
                if (UnitsKind.OUT == unit.MyKind || UnitsKind.OUT_DIF == unit.MyKind)
                {
                    OutUnit outUnit = unit as OutUnit;
                    // OUT and OUT_DIF units carry the button that opens the shared user-address
                    // panel.
                    outUnit.mUserAddressSettingBtn.Click += new EventHandler(this.mUserAddressSettingBtn_Click);
                }

                // ブロック毎の各ウォッチテーブルチェックボタン制御イベント
                WatchableBaseUC watchableUnit = unit as WatchableBaseUC;
                // Watch requests from watchable units bubble through OnAddWatch to this control's
                // AddWatch event.
                if (watchableUnit != null)
                {
                    watchableUnit.AddWatch += new EventHandler<AddWatchEventArgs>(this.OnAddWatch);
                }

            }
        }
        #endregion

        #region メソッド

        /// <summary>
        /// Intercepts wheel messages before base handling. Ctrl+wheel changes the zoom of the
        /// displayed tab; plain and horizontal wheel messages are offered to ProcessMouseWheel
        /// first.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_MOUSEWHEEL
            if (this.Handle == m.HWnd && m.Msg == WM_MOUSEWHEEL)
            {
                // The modifier state is read from the keyboard at handling time, not from the
                // message.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    // The high word of WParam holds the signed wheel delta. Taking the low 32 bits
                    // as an int and shifting right by 16 keeps the sign: 0xFF880000 gives -120 and
                    // 0x00780000 gives 120.
                    int value = unchecked((int)m.WParam.ToInt64()) >> 16;

                    // Any delta of zero or more zooms in by 0.1 and any negative delta zooms out
                    // by 0.1, whatever its size.
                    float step;
                    if (0 <= value)
                    {
                        step = 0.1f;
                    }
                    else
                    {
                        step = -0.1f;
                    }

                    // The zoom change goes through MainFrame for the displayed tab, and the
                    // message is consumed.
                    MainFrame frm = WindowManager.GetInstance().MainFrame;
                    frm.UpdateChangeScaleByWheel(frm.GetDispTab(), step);
                    return;
                }
                else
                {
                    // When ProcessMouseWheel reports it handled the message, base.WndProc is
                    // skipped.
                    if (this.ProcessMouseWheel(ref m))
                    {
                        return;
                    }
                }
            }
            // WM_MOUSEHWHEEL
            else if (this.Handle == m.HWnd && WM_MOUSEHWHEEL == m.Msg)
            {
                if (this.ProcessMouseWheel(ref m))
                {
                    return;
                }
            }

            // Other messages, and wheel messages not consumed above, take the default path.
            base.WndProc(ref m);
        }


        #region 動作モード変更

        /// <summary>
        /// モニター実行開始時のイベントメソッド
        /// </summary>
        protected override void OnStartMonitorMode()
        {
            // Open SSI data-frame panels and the user-address panel are closed before monitoring
            // starts.
            SSIUnit_DataFrameSetting_Close();
            OutUnit_UserAddressSetting_Close();

            // A new controller for the whole-circuit diagram on every start; null, a 16-bit signed
            // counter kind and -1 are passed as fixed values.
            mMonitorController = new MonitorController(this, DiagramType.ALL, null, CounterKind.CounterTimer16bit_signed, -1);

            // The base start logic runs after mMonitorController has been assigned.
            base.OnStartMonitorMode();
        }

        #endregion


        #region ファイル読込専ーコントロール配置処理

        /// <summary>
        /// ユニット配置処理
        /// </summary>
        /// <param name="arrangeMode">配置モード(読込しかない)</param>
        /// <param name="prjData">プロジェクト情報</param>
        public void UnitsArrange(DiagramArrangeMode arrangeMode, PrjFileStruct prjData, SsiEncoderInfo ssiData, CompareInfo compData)
        {
            // Panel layout stays suspended for the whole rebuild and is resumed just before the
            // final refresh.
            mUnitPanel.SuspendLayout();

            // startCon[i] and endCon[i] together describe one wire. Every helper below appends to
            // both lists at the same time, keeping them aligned by index.
            List<ConnectorUC> startCon = new List<ConnectorUC>();
            List<ConnectorUC> endCon = new List<ConnectorUC>();

            // SSI wires are gathered in their own pair of lists and added before the rest.
            List<ConnectorUC> ssiStartCon = new List<ConnectorUC>();
            List<ConnectorUC> ssiEndCon = new List<ConnectorUC>();
            
            // Order matters: parallel and counter units are created before the counter wiring
            // checks look them up by name, and RenovateOutUnit runs after the counter and logic
            // steps because it looks both up.
            this.RenovateINUnit(prjData.fpgaData);
            this.RenovateParallelUnit(prjData.fpgaData);
            // The register bytes, user-address records and compData are also forwarded to each
            // placed counter's detail diagram.
            this.RenovateCounterUnit(prjData.fpgaData, prjData.userAdrs, prjData.interrupt, compData, ref startCon, ref endCon);
            this.RenovateLogicUnit(prjData.fpgaData, ref startCon, ref endCon);
            this.RenovateOutUnit(prjData.fpgaData, ref startCon, ref endCon);
            // SSI有効の場合はSSIユニットの情報も反映する
            if (ssiData.addId == 2 && ssiData.ssi != null)
            {
                // SSI units are rebuilt only when addId equals 2 and the ssi array is present.
                this.RenovateSSIUnit(prjData.fpgaData, ssiData, ref ssiStartCon, ref ssiEndCon);
            }
            this.RenovateUserAddressSetting(prjData.userAdrs);

            // SSIユニットの結線情報の更新
            for (int cnt = 0; cnt < ssiStartCon.Count; cnt++)
            {
                // Added with the same flags as the main loop below; afterward the end unit records
                // the connection.
                mConnectLine.AddLines(ssiStartCon[cnt], ssiEndCon[cnt], false, false, false, true);
                ((UnitsBaseUC)ssiEndCon[cnt].Parent).SetConnectLineData(ssiStartCon[cnt], ssiEndCon[cnt], DiagramType.ALL, false);
            }

            // Y wires are collected last, after every unit they can lead to exists.
            this.RenovateYUnitConnect(prjData.Y_Info, ref startCon, ref endCon);

            // Lines are created only now, when both ends exist. Each end unit is told about its
            // connection, and lines that start at a Y unit also update the Y device table.
            for (int index = 0; index < startCon.Count; index++)
            { 
                mConnectLine.AddLines(startCon[index], endCon[index], false, false, false, true);
                ((UnitsBaseUC)endCon[index].Parent).SetConnectLineData(startCon[index], endCon[index], DiagramType.ALL, false);
                UnitsBaseUC startUnit = startCon[index].Parent as UnitsBaseUC;
                if (startUnit != null && startUnit.MyKind == UnitsKind.Y)
                {
                    YUnit yUnit = startUnit as YUnit;
                    if (yUnit != null)
                    {
                        UnitsBaseUC endUnit = endCon[index].Parent as UnitsBaseUC;
                        if (endUnit != null)
                        {
                            // SetYDevice records the Y-to-target bit in DataManage and returns it.
                            // OUT units receive that bit; logic units get SetYdata(false).
                            ushort yIndex = SetYDevice(yUnit, endUnit, endCon[index], false);
                            if (endUnit.MyKind == UnitsKind.Logic_Operation)
                            {
                                LogicOperationUnit logicUnit = endUnit as LogicOperationUnit;
                                if (logicUnit != null)
                                {
                                    logicUnit.SetYdata(false);
                                }
                            }
                            else if (endUnit.MyKind == UnitsKind.OUT || endUnit.MyKind == UnitsKind.OUT_DIF)
                            {
                                OutUnit outUnit = endUnit as OutUnit;
                                if (outUnit != null)
                                {
                                    outUnit.SetYdata(yIndex, false);
                                }
                            }
                        }
                    }
                }
            }
            // Resumed before the refresh so the repaint sees the final layout.
            mUnitPanel.ResumeLayout();

            // 再描画
            this.Refresh();
        }

        #endregion

        /// <summary>
        /// この回路のカウンタユニットで接続された配線情報、出力カウンタ画像情報を取得する
        /// </summary>
        /// <param name="conDataList">配線情報リスト</param>
        public void GetConnectedData(out List<PrjWiringAsist> conDataList)
        {
            // Always assigned a new list, which stays empty when no wire qualifies.
            conDataList = new List<PrjWiringAsist>();

            // 詳細配線図内の配線から、カウンタを一覧から捜して、そのユニットの配線情報を取得する
            foreach (KeyValuePair<string, UnitsBaseUC> unit in mDataMng.UnitsList)
            {
                // First pass: wires inside each counter's detail diagram, for counters that have
                // one, tagged with diagramType 1 and the counter's MyAD.
                if (UnitsKind.Counter == unit.Value.MyKind)
                {
                    CounterUnit counter = unit.Value as CounterUnit;
                    if (counter != null && counter.DetailDiagram != null)
                    {

                        List<ConnectLineInfo> cn = counter.DetailDiagram.GetConnectedData();
                        foreach (ConnectLineInfo lineInfo in cn)
                        {
                            PrjWiringAsist conData = new PrjWiringAsist();

                            // An entry is added only when both ends have a UnitsBaseUC parent;
                            // filler is always zero.
                            UnitsBaseUC startUnit = (lineInfo.startPosConnect.Parent as UnitsBaseUC);
                            if (startUnit != null)
                            {
                                conData.startTerminal.blockName = startUnit.DefaultName;
                                conData.startTerminal.filler = 0;
                                conData.startTerminal.terminalKind = (short)lineInfo.startPosConnect.ConnectKind;
                                conData.startTerminal.terminalName = lineInfo.startPosConnect.Name;

                                UnitsBaseUC endUnit = (lineInfo.endPosConnect.Parent as UnitsBaseUC);
                                if (endUnit != null)
                                {   // 始点/終点が取れない場合は無効として出力しない
                                    conData.endTerminal.blockName = endUnit.DefaultName;
                                    conData.endTerminal.filler = 0;
                                    conData.endTerminal.terminalKind = (short)lineInfo.endPosConnect.ConnectKind;
                                    conData.endTerminal.terminalName = lineInfo.endPosConnect.Name;
                                    conData.diagramType = 1;
                                    conData.ad = (short)counter.MyAD;
                                    conDataList.Add(conData);
                                }
                            }
                        }
                    }
                }
            }
            // Second pass: this diagram's own wires, tagged with diagramType 0 and ad 0.
            if (mConnectLine != null)
            {
                foreach (ConnectLineInfo lineInfo in mConnectLine.ConnectLines)
                {
                    PrjWiringAsist conData = new PrjWiringAsist();
                    UnitsBaseUC startUnit = (lineInfo.startPosConnect.Parent as UnitsBaseUC);
                    if (startUnit != null)
                    {
                        conData.startTerminal.blockName = startUnit.DefaultName;
                        conData.startTerminal.filler = 0;
                        conData.startTerminal.terminalKind = (short)lineInfo.startPosConnect.ConnectKind;
                        conData.startTerminal.terminalName = lineInfo.startPosConnect.Name;

                        UnitsBaseUC endUnit = (lineInfo.endPosConnect.Parent as UnitsBaseUC);
                        if (endUnit != null)
                        {   // 始点/終点が取れない場合は無効として出力しない
                            conData.endTerminal.blockName = endUnit.DefaultName;
                            conData.endTerminal.filler = 0;
                            conData.endTerminal.terminalKind = (short)lineInfo.endPosConnect.ConnectKind;
                            conData.endTerminal.terminalName = lineInfo.endPosConnect.Name;
                            conData.diagramType = 0;
                            conData.ad = 0;
                            conDataList.Add(conData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ウォッチ可能ユニットのドラッグ終了処理
        /// </summary>
        public void EndDrag()
        {
            // Covers every registered unit, not only those placed here, and ends the drag on the
            // watchable ones.
            Dictionary<string, UnitsBaseUC> units = DataManage.GetInstance().UnitsList;

            // The query is lazy and is evaluated by the foreach below.
            var watchableItemTabMoves = from pair in units
                                        let watchableUnit = pair.Value as WatchableBaseUC
                                        where watchableUnit != null
                                        select watchableUnit;

            foreach (var moveWatchableUnit in watchableItemTabMoves)
            {
                moveWatchableUnit.EndDrag();
            }

        }


        #region UI要素変更、関連メソッド
        #region "SSIパネル"

        /// <summary>
        /// SSIユニットパネルを非表示にする
        /// </summary>
        public void SSIUnit_DataFrameSetting_Close()
        { 
            // 配置数分ループ
            for( int cnt = 0; cnt < mSSIUnitVisible.Length; cnt++)
            { 
                // The name is the SSI prefix plus the uppercase hex index with no separator, the
                // same form AddUnitForSSI and RenovateSSIUnit use.
                string tempDefName = ConstClass.UnitsDefaultName[(int)UnitsKind.SSI] + Convert.ToString(cnt, 16).ToUpper();
                UnitsBaseUC unit = mDataMng.GetUnitData(tempDefName, false);
                if (unit != null)
                {
                    SSIUnit tempUint = (SSIUnit)unit;
                    tempUint.DataFrameSettingClose();                    
                }
            }
        }
        /// <summary>
        /// ユーザーアドレス設定パネルを非表示にする
        /// </summary>
        public void OutUnit_UserAddressSetting_Close()
        {
            // Closes only the shared panel, which LayoutUnits must already have assigned.
            mUserAddressSetting.Close();
        }
        #endregion //"SSIパネル"

        #region "タイムチャート"
        /// <summary>
        /// 回路のイメージマップリフレッシュ要求を出す
        /// </summary>
        public void ImageMapRefresh()
        {
            // イメージマップリフレッシュ要求フラグ
            this.CallImageMapRefreshRequestNotify();
        }
        #endregion //"タイムチャート"

        /// <summary>
        /// Affects only logic-analyzer sessions started after the call.
        /// </summary>
        public void SetIoNumber(int IONumber)
        {
            m_IONumber = IONumber;
        }
        #endregion //UI要素変更、関連メソッド

        #region ユニットコピー/ペースト
        /// <summary>
        /// ユニット情報をコピーする
        /// </summary>
        public void CircuitPBCopy()
        {
            // Copy needs a selected unit; without one nothing changes.
            UnitsBaseUC fucusedUnit = mDataMng.GetSelectedUnit();
            if (fucusedUnit == null)
            {
                return;
            }
            // The old buffer is cleared before the new paste data is stored. That data includes
            // the unit's wires taken from mConnectLine.
            mDataMng.ClearCopyData();
            mDataMng.CopyData = mDataMng.CreateUnitPasteData(fucusedUnit, mConnectLine);
            // Notifies listeners with the focused unit and null args.
            if (UnitMouseClickNotify != null)
            {
                UnitMouseClickNotify(fucusedUnit, null);
            }
        }

        /// <summary>
        /// ユニット情報をペーストする
        /// </summary>
        public void CircuitPBPaste()
        {
            // Paste overwrites the selected unit with the buffer contents and never creates a
            // unit; CircuitPBAddAndPaste does that.
            UserLibFile tempUserLibFile = mDataMng.CopyData;

            UnitsBaseUC unit = mDataMng.GetSelectedUnit();
            if (unit != null)
            {
                // The target is scrolled to the centre and focused before any dialog opens.
                CenterScroll(unit);
                unit.UnitFocus();
            }

            // 種別が異なる場合
            bool UnitEquals = false;
            // UnitEquals is true when the buffer cannot go onto the selection: nothing is
            // selected, the unit kind differs, or for counters the counter kind differs, such as
            // 32-bit data on a 16-bit counter.
            if (unit == null || tempUserLibFile.data.unitKind != unit.MyKind)
            {
                UnitEquals = true;
            }
            else if (UnitsKind.Counter == unit.MyKind && ((CounterUnit)unit).MyCounterKind != tempUserLibFile.data.counterKind)
            {
                UnitEquals = true;
            }
            if (UnitEquals)
            {
                MessageBox.Show(this, Properties.Resources.BlockIsDifferent, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (unit != null)
                {
                    unit.UnitFocus();
                }
                return;
            }


            // 回路配置上限数チェック
            int chkRet = ChkPastePossible(unit);
            // A non-zero result from the unit's own check blocks the paste; only OUT_DIF, counter
            // and IN units run such a check.
            if (chkRet != 0)
            {
                MessageBox.Show(Properties.Resources.SSINotPastePossibleMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (unit != null)
                {
                    unit.UnitFocus();
                }

                return;
            }

            // The user must confirm the overwrite; any answer other than Yes leaves the unit
            // unchanged.
            DialogResult dlgRes = MessageBox.Show(this, Properties.Resources.IsOverwriteBlockDlgText, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (DialogResult.Yes != dlgRes)
            {
                if (unit != null)
                {
                    unit.UnitFocus();
                }
                return;
            }
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            // An undo point is taken only when a MainFrame exists and setUndo returns true.
            // setRedo runs only in that case, so undo and redo stay paired.
            bool flg = mainFrame != null ? mainFrame.setUndo(string.Empty, 0, string.Empty, 0) : false;
            // Every part of the buffer is applied: unit values, counter detail wires, wires that
            // loop on the unit itself, and comments.
            this.UpdateUnit(unit, tempUserLibFile.data.unitDetailList, tempUserLibFile.data.connectLinePasteInfoList, tempUserLibFile.data.selfConnectLineInfoList, tempUserLibFile.data.commentList);
            if (unit != null)
            {
                unit.UnitFocus();
            }
            if (flg)
            {
                mainFrame.setRedo(string.Empty, 0, string.Empty, 0);
            }
        }

        /// <summary>
        /// ユニット情報を新規追加ペーストする
        /// </summary>
        public void CircuitPBAddAndPaste()
        {
            // Creates a new unit of the buffer's kind at that kind's next free slot, then applies
            // the buffer to it.
            UserLibFile tempUserLibFile = mDataMng.CopyData;

            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            bool flg = mainFrame != null ? mainFrame.setUndo(string.Empty, 0, string.Empty, 0) : false;

            // AddUnit returns true when a unit is selected afterward; the redo call receives the
            // negated result.
            bool chk = this.AddUnit(tempUserLibFile.data.unitKind, tempUserLibFile.data.unitDetailList, tempUserLibFile.data.counterKind, tempUserLibFile.data.connectLinePasteInfoList, tempUserLibFile.data.selfConnectLineInfoList, tempUserLibFile.data.commentList);
            if (flg)
            {
                mainFrame.setRedo(!chk, string.Empty, 0, string.Empty, 0);
            }
        }
        #endregion

        
        #region IAddWatchメンバー
        /// <summary>
        /// 共通ウォッチ・定型ウォッチユニットからのウォッチテーブルにアイテムを追加する
        /// イベントデリゲート
        /// </summary>
        public event EventHandler<AddWatchEventArgs> AddWatch;

        /// <summary>
        /// 共通ウォッチ・定型ウォッチユニットからのウォッチテーブルにアイテムを追加する
        /// イベント発行関数
        /// </summary>
        /// <param name="args"></param>
        public void OnAddWatch(object sender, AddWatchEventArgs args)
        {
            // Re-raised with the original sender, so the receiver can tell which unit asked.
            if (AddWatch != null)
            {
                AddWatch(sender, args);
            }
        }
        #endregion //IAddWatchメンバー
        #endregion //メソッド

        #region private メソッド
        /// <summary>
        /// 面付描画(配置位置表示)
        /// </summary>
        /// <param name="graphics">グラフィック</param>
        private void DrawCircuit(Graphics graphics)
        {
            // The scale for this diagram comes from DataManage. The background and wires are drawn
            // with it first, and the transform is applied afterward only for the indicator.
            ScaleInfo scale = mDataMng.NowDispScaleInfo(this);
            float scw = scale.nowScale;

            DrawBackGroundImage(graphics, GetPictBox, scw, mConnectLine);

            graphics.ScaleTransform(scw, scw);
            // The indicator is a translucent bar whose pen width equals the slot height, drawn
            // along the slot's vertical centre, so it covers the whole slot rectangle. With
            // position (520, 300) and size 200×80, the line runs from (520, 340) to (720, 340)
            // with width 80.
            if (mNextArrangeLayerNo >= 0 && mNextArrangeLayerNo <= 4)
            {
                // Alpha 64 of 255 keeps what lies under the bar visible.
                Pen arrangePen = new Pen(Color.FromArgb(64, Color.Lime), (float)mNextArrangeSize.Height);
                graphics.DrawLine(arrangePen, mNextArrangePos.X, mNextArrangePos.Y + mNextArrangeSize.Height / 2, mNextArrangePos.X + mNextArrangeSize.Width, mNextArrangePos.Y + mNextArrangeSize.Height / 2);

                // A new pen is created on every paint and disposed immediately after use.
                arrangePen.Dispose();
            }
            // Reset so the transform does not carry over to later drawing on this Graphics.
            graphics.ResetTransform();

            // Every paint passes the current scroll position on for the image-map rectangle
            // refresh.
            CallImageMapRectRefreshRequestNotify(this.AutoScrollPosition);
        }

        /// <summary>
        /// マウスダブルクリックイベント通知処理
        /// </summary>
        private void CallUnitMouseDoubleClickNotify(object sender, MouseEventArgs e)
        {
            if (UnitMouseDoubleClickNotify != null)
            {
                UnitMouseDoubleClickNotify.Invoke(sender, e);
            }
        }

        /// <summary>
        /// マウスクリックイベント通知処理
        /// </summary>
        private void CallUnitMouseClickNotify(object sender, MouseEventArgs e)
        {
            if (UnitMouseClickNotify != null)
            {
                UnitMouseClickNotify.Invoke(sender, e);
            }
        }

        /// <summary>
        /// 配線時の動作を行う
        /// </summary>
        /// <param name="obj">配線可能情報が設定されているコネクタクラス</param>
        private void SelectConnector(ConnectorUC obj)
        {
            // In monitor mode, connector clicks select connectors for monitoring instead of
            // wiring.
            if (IsMonitorMode)
            {
                SelectMonitorConnector(obj);
                return;
            }

            // Wiring takes two clicks. The first valid click stores mFirstConnectObj and sets
            // mConnectStartFlg; the second tries to add the line and resets the flag.
            if (obj != null)
            {
                // false keeps the connector selection while units, wires and comments are cleared.
                UnselectedAll(false);

                // クリックしたのが固定配線かどうか判定
                if (mConnectLine.IsFixedWireConnector(obj))
                {
                    return;
                }

                // 始点の選択
                if (mConnectStartFlg == false)
                {
                    // The start connector is marked selected and repainted, so the pending start
                    // point is visible.
                    mFirstConnectObj = obj;
                    mFirstConnectObj.Selected = true;
                    mConnectStartFlg = true;
                    mFirstConnectObj.Refresh();
                    return;
                }

                // The start connector is deselected before validation, so it is cleared whether or
                // not the wire is created.
                mFirstConnectObj.Selected = false;
                mFirstConnectObj.Refresh();
                // A hidden connector at either end cancels the wire with only a log entry.
                if (!mFirstConnectObj.ConnectorVisible || !obj.ConnectorVisible)
                {
                    Logger.Info(String.Format("始点、または、終点が非表示の為、配線をキャンセルします。[1st visible={0}, 2nd visible={1}]", mFirstConnectObj.ConnectorVisible, obj.ConnectorVisible));
                    mConnectStartFlg = false;
                    return;
                }
                try
                {
                    ConnectorUC endConnect = obj;
                    // The shared input error text is cleared before the checks run.
                    MainFrame.mInputErrorMsg = string.Empty;
                    // 入力チェック
                    CheckConnectortLine(obj, ref endConnect);
                    // The undo point is taken after validation, so a rejected wire creates no undo
                    // entry.
                    MainFrame frm = WindowManager.GetInstance().MainFrame;
                    bool flg = frm != null ? frm.setUndo("", 0, "", 0) : false;
                    bool isCancel = false;
                    // CheckConnectortLine may have swapped the ends, so endConnect is the input
                    // side and mFirstConnectObj the output side here.
                    bool chk = AddConnectorLine(endConnect, ref isCancel);
                    // If the SSI or SSI-to-counter setting refused the wire, the undo point is
                    // erased instead of a redo being recorded.
                    if (isCancel)
                    {
                        if (flg)
                        {
                            frm.eraseUndo();
                        }
                        return;
                    }
                    // The redo call receives the negated result of the add.
                    if (flg)
                    {
                        frm.setRedo(!chk, "", 0, "", 0);
                    }
                    this.CircuitPB.Refresh();

                    // イメージマップリフレッシュ要求フラグ
                    this.CallImageMapRefreshRequestNotify();
                }
                catch (Exception ex)
                {
                    // Rejections arrive as exceptions. Only the wiring-not-possible text shows the
                    // error dialog; other exceptions are only logged.
                    Logger.Warn(ex.Message);
                    if (ex.Message.Equals(Properties.Resources.WiringIsNotPossibleMsg))
                    { 
                        MainFrame.ErrorMsgboxShow(true);
                    }
                }
                // Reached after success or any exception. The cancel path returns earlier, but
                // AddConnectorLine has already cleared the flag on that path.
                mConnectStartFlg = false;
            }
        }

        /// <summary>
        /// コネクターの上にマウスが来た時の動作
        /// </summary>
        /// <param name="obj"></param>
        private void SetPointerForConnector(ConnectorUC obj)
        {
            if (IsMonitorMode)
            {
                SetPointerForMonitorConnector(obj);
                return;
            }
            // Records that the two ends were swapped for the checks, so mFirstConnectObj can be
            // put back afterward.
            bool flg = false;
            bool cursorFlg;
            // Saved because the checks below may temporarily replace mFirstConnectObj.
            ConnectorUC tempUC = mFirstConnectObj;
            if (obj != null)
            {
                // 表示ONでない場合はカーソルをデフォルトに変更
                if (!obj.ConnectorVisible)
                { 
                    this.Cursor = Cursors.Default;
                    return;
                }

                // 固定配線かどうか判定
                if (mConnectLine.IsFixedWireConnector(obj))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }

                // カーソルをHANDに切り替え（共通部）
                cursorFlg = true;

                // コネクターが選択されている場合
                // 配線可能でなければカーソルをデフォルトに変更。
                if (mConnectStartFlg == true)
                {
                    // Repeats the checks of CheckConnectortLine without adding a line, so the hand
                    // cursor appears only where a second click would pass them.
                    try
                    {
                        ConnectorUC tempConnector = obj;
                        MainFrame.mInputErrorMsg = string.Empty;
                        // コネクタの接続順序判定
                        if (mFirstConnectObj.ConnectKind == ConnectorUC.ConnectorKind.INPUT && ConnectorUC.ConnectorKind.OUTPUT == tempConnector.ConnectKind)
                        {
                            // If the pending start is an input and the hovered connector an
                            // output, the two swap so the output acts as the start, as in
                            // CheckConnectortLine.
                            tempConnector = mFirstConnectObj;
                            mFirstConnectObj = obj;
                            flg = true;
                        }
                        if (mFirstConnectObj.ConnectKind != ConnectorUC.ConnectorKind.OUTPUT || tempConnector.ConnectKind == ConnectorUC.ConnectorKind.OUTPUT)
                        {
                            throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
                        }


                        // 既に接続されていないか。
                        bool alreadyConnected = mConnectLine.IsConnectedPair(mFirstConnectObj, tempConnector);
                        if (alreadyConnected)
                        {
                            throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
                        }
                        // 2つの入力コネクターに接続できる手繰り元の制限
                        bool startCanConnect = mFirstConnectObj.PluralConnectCheck(DiagramType.ALL, tempConnector);
                        if (!startCanConnect)
                        {
                            throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
                        }
                        // 2つの入力コネクターに接続できる手繰り先の制限
                        bool endCanConnect = tempConnector.PluralConnectCheck(DiagramType.ALL, mFirstConnectObj);
                        if (!endCanConnect)
                        {
                            throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
                        }

                        // ユニットごとのチェック
                        bool canBeConnected = mFirstConnectObj.IsCanBeConnected(tempConnector, DiagramType.ALL);
                        if (!canBeConnected)
                        {
                            throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Warn(e.Message);
                        // Only the wiring-not-possible message switches to the default cursor; an
                        // exception with another message is logged and cursorFlg stays true.
                        if (e.Message.Equals(Properties.Resources.WiringIsNotPossibleMsg))
                        { 
                            this.Cursor = Cursors.Default;
                            cursorFlg = false;
                        }
                    }
                    // Restores the pending start connector, so hovering never changes the wiring
                    // state.
                    if (flg)
                    {
                        mFirstConnectObj = tempUC;
                    }
                }
                if (cursorFlg)
                {
                    this.Cursor = Cursors.Hand;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

        #region 図面枠操作
        /// <summary>
        /// 機器追加動作<br/>
        /// </summary>
        /// <param name="unitKind"></param>
        /// <returns>配置結果</returns>
        private bool AddUnit(UnitsKind unitKind, List<UnitValues> unitValuesList, CounterKind counterKind, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            // True when DataManage reports a selected unit after the add. The finally block
            // selects the new unit, when one was created, before that check.
            bool result = false;

            // 配置位置表示をクリア
            mNextArrangeLayerNo = -1;
            // Hides the drop indicator while painting is still live, before layout is suspended.
            CircuitPB.Refresh();

            // 不活性化
            CircuitPB.SuspendLayout();
            this.SuspendLayout();

            UnitsBaseUC unit = null;

            try
            {
                // The flag is false for the duration of the add and set back to true in finally;
                // one explicit image-map refresh request follows there.
                mImageMapRefreshStopFg = false;

                // Only SSI, parallel, counter and logic units can be added this way; any other
                // kind only beeps.
                switch (unitKind)
                {
                    case UnitsKind.SSI:
                        AddUnitForSSI(ref unit, unitKind, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);
                        break;
                    case UnitsKind.Parallel:
                        AddUnitForParallel(ref unit, unitKind, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);
                        break;
                    case UnitsKind.Counter:
                        if (!AddUnitForCounter(ref unit, unitKind, unitValuesList, counterKind, counterConnectLineInfoList, selfConnectLines, commentList))
                        {
                            // The early return still runs the finally block, so layout is resumed
                            // and any selected unit is focused even when the counter add stops at
                            // the comment dialog.
                            return false;
                        }
                        break;
                    case UnitsKind.Logic_Operation:
                        AddUnitForLogicOperation(ref unit, unitKind, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);
                        break;
                    default:
                        SystemSounds.Beep.Play();
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions, such as the SSI wiring failure AddUnitForSSI throws, are logged and
                // not rethrown.
                Logger.Error(e.Message);
            }
            finally
            {
                mImageMapRefreshStopFg = true;
                // ユニットが生成された場合
                if (unit != null)
                {
                    unit.SelectUnit();
                }

                UnitsBaseUC focus = mDataMng.GetSelectedUnit();
                if (focus != null)
                {
                    focus.UnitFocus();
                    result = true;
                }

                // The refresh happens while layout is still suspended, and ResumeLayout follows.
                this.Refresh();

                CircuitPB.ResumeLayout();
                this.ResumeLayout();

                // イメージマップリフレッシュ要求フラグ
                this.CallImageMapRefreshRequestNotify();

                // Focus is set a second time, after layout has resumed and the image-map refresh
                // was requested.
                if (focus != null)
                {
                    focus.UnitFocus();
                }
            }

            return result;
        }

        /// <summary>
        /// ペースト動作<br/>
        /// </summary>
        /// <param name="unit">選択ユニット</param>
        /// <param name="unitValuesList">ペーストユニット固有パラメータ</param>
        /// <param name="counterConnectLineInfoList">カウンタ情報</param>
        /// <param name="selfConnectLines">ペーストユニットの配線情報（ブランチ）</param>
        private void UpdateUnit(UnitsBaseUC unit, List<UnitValues> unitValuesList, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            // Applies pasted settings to an existing unit. A counter gets its detail diagram
            // rebuilt and its loop-back wires replaced; every other kind only receives its value
            // lists.
            try
            {
                switch (unit.MyKind)
                {
                    case UnitsKind.Counter:
                        #region 詳細図情報設定
                        // コメント生成可能かの確認
                        bool createCommentFg = true;//コメントが生成可能かどうか
                        // Checks comment count and size against the counter's current comments.
                        // false means the user declined and the counter is left alone; true with
                        // createCommentFg false means continue without comments.
                        bool canCreateCommentFlg = this.CanCreateComment(commentList, unit, out createCommentFg);
                        // コメントが作成できない場合は処理を終了する
                        if (!canCreateCommentFlg)
                        {
                            break;
                        }
                        // 設定した配置数が上限を超えていた場合、コメントを生成しない
                        if (!createCommentFg)
                        {
                            // An empty list here makes the comment regeneration below create
                            // nothing.
                            commentList = new List<CommentInfoData>();
                        }
                        // Each value entry targets a named part inside the counter's detail
                        // diagram.
                        foreach (UnitValues value in unitValuesList)
                        {
                            ((CounterUnit)unit).DetailDiagram.CounterDataMng.SetCounterDetailValues(value.unitName, value.valueList);
                        }
                        // 固定配線以外の配線を削除する
                        ((CounterUnit)unit).DetailDiagram.GetConnectLine.AllUnSelect();
                        // Every non-fixed wire in the detail diagram is marked selected, and
                        // DeleteSelectedConnectLine then removes them, leaving only fixed wiring.
                        foreach (ConnectLineInfo lineInfo in ((CounterUnit)unit).DetailDiagram.GetConnectLine.ConnectLines)
                        {
                            // 固定配線以外は削除対象とする
                            if (!lineInfo.fixedWire)
                            {
                                lineInfo.selected = true;
                            }
                        }
                        ((CounterUnit)unit).DetailDiagram.DeleteSelectedConnectLine();
                        // ペースト元の配線を再現する
                        foreach (ConnectLinePasteInfo pasteInfo in counterConnectLineInfoList)
                        {
                            ((CounterUnit)unit).DetailDiagram.AutoConnecting(pasteInfo.startUnitDefaultName, pasteInfo.startPosConnectName, pasteInfo.startPosConnectType,
                                                                             pasteInfo.endUnitDefaultName, pasteInfo.endPosConnectName, pasteInfo.endPosConnectType,
                                                                             pasteInfo.invalidFg, false);
                        }
                        // コメントの再生成
                        mDataMng.DeleteCommentParts(mDataMng.GetFormKind(unit));
                        // The counter form's existing comments are deleted even when the new list
                        // is empty.
                        if (commentList != null && commentList.Count != 0)
                        {
                            List<CommentPartsUC> commentPartsList = mDataMng.ConvertCommentInfoStructList(commentList);
                            // コメント配置のイベント通知
                            this.CommentCreateNotify((unit as CounterUnit).DetailDiagram, commentPartsList);
                        }
                        #endregion

                        #region Branch情報関係
                        // Branch情報をクリア
                        mConnectLine.AllUnSelect();
                        // Main-diagram wires whose start and end are both on this unit are marked
                        // and removed without a refresh; wires to other units stay.
                        foreach (ConnectLineInfo lineInfo in mConnectLine.ConnectLines)
                        {
                            UnitsBaseUC startUnit = (lineInfo.startPosConnect.Parent as UnitsBaseUC);
                            UnitsBaseUC endUnit = (lineInfo.endPosConnect.Parent as UnitsBaseUC);
                            if (unit.DefaultName == startUnit.DefaultName && unit.DefaultName == endUnit.DefaultName)
                            {
                                lineInfo.selected = true;
                            }
                        }
                        // Branch情報の削除
                        this.DeleteSelectedConnectLine(false);
                        // Pasted self-wires are recreated by connector type and name; pairs not
                        // found or already connected are skipped.
                        foreach (ConnectLinePasteInfo info in selfConnectLines)
                        {
                            ConnectorUC startConnect = unit.GetConnector(info.startPosConnectType, info.startPosConnectName);
                            ConnectorUC endConnect = unit.GetConnector(info.endPosConnectType, info.endPosConnectName);
                            if (startConnect != null && endConnect != null)
                            {
                                bool connectedState = mConnectLine.IsConnectedPair(startConnect, endConnect);
                                if (connectedState == false)
                                {
                                    // Connection data is stored on the unit only when AddLines
                                    // reports success.
                                    bool result = mConnectLine.AddLines(startConnect, endConnect, false, false, false, false);
                                    if (result)
                                    {
                                        unit.SetConnectLineData(startConnect, endConnect, DiagramType.ALL, false);
                                    }
                                }
                            }
                        }
                        #endregion
                        break;
                    // Non-counter kinds get each UnitValues entry applied through DataManage.
                    default:

                        // 設定したパラメータを、クラスへ設定する
                        foreach (UnitValues value in unitValuesList)
                        {
                            mDataMng.SetUnitValues(unit, value);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
            finally
            {
                // Focus, redraw and an image-map refresh request happen whether the update
                // succeeded or threw.
                if (unit != null)
                {
                    unit.UnitFocus();
                }

                this.Refresh();

                // イメージマップリフレッシュ要求フラグ
                this.CallImageMapRefreshRequestNotify();
            }
        }

        #endregion

        #region レイアウト設定
            #region ユニットレイアウト設定

        /// <summary>
        /// Creates the fixed units in order: IN, SYNC, Y, OUTPUT, OUTPUT_DIF, OUT, OUT_DIF, then
        /// the user-address panel, then SI.
        /// </summary>
        private void LayoutUnits()
        {
            // IN部配置
            this.LayoutInUnit();

            // SYNC
            this.LayoutSyncUnit();

            // Y部配置
            this.LayoutYUnit();

            // OUT部配置
            this.LayoutOutputUnit();
            this.LayoutOutputDifUnit();
            this.LayoutOutUnit();
            this.LayoutOutDifUnit();

            //ユーザーアドレスパネル
            this.mUserAddressSetting = UserAddressSetting.GetInstance;
            // The shared panel joins the unit panel, so DisplayUserAddressSetting can position it
            // in panel coordinates; it starts closed.
            this.mUnitPanel.Controls.Add(this.mUserAddressSetting);
            this.mUserAddressSetting.Close();

            // SI部配置
            this.LayoutSiUnit();

        }

        /// <summary>
        /// IN部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutInUnit()
        {
            // Positions come from the constructor, one per slot.
            List<Point> inUnitPostions = mUnitsPosition[UnitsKind.IN.ToString()];

            string tempDefName;
            string tempTitleName;

            // Every IN slot is created whatever the project contains; RenovateINUnit later only
            // changes their settings.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.IN); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.IN],
                                             Convert.ToString(i, 16).ToUpper());
                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.IN, i);

                // The last argument is the slot index. The unit joins the panel only if DataManage
                // created it; otherwise a warning is logged.
                InUnit inUnit = (InUnit)mDataMng.AddUnit(UnitsKind.IN, tempDefName, tempTitleName, inUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.IN), i);
                if (inUnit != null)
                {
                    // Events are attached before the unit joins the panel.
                    this.AddBlockEvent(inUnit);
                    this.mUnitPanel.Controls.Add(inUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// SYNCボタンレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutSyncUnit()
        {
            List<Point> inUnitPostions = mUnitsPosition[UnitsKind.SYNC.ToString()];
            string tempDefName;
            string tempTitleName;
            // The default name carries no index, so every iteration passes the same name.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.SYNC); i++)
            {
                // デフォルト名をセット
                tempDefName = ConstClass.UnitsDefaultName[(int)UnitsKind.SYNC];

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.SYNC);

                SyncUnit syncUnit = (SyncUnit)mDataMng.AddUnit(UnitsKind.SYNC, tempDefName, tempTitleName, inUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.SYNC), i);
                if (syncUnit != null)
                {
                    this.AddBlockEvent(syncUnit);

                    this.mUnitPanel.Controls.Add(syncUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// Y部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutYUnit()
        {
            List<Point> yUnitPostions = mUnitsPosition[UnitsKind.Y.ToString()];
            string tempDefName;
            string tempTitleName;
            // Default names join the prefix and the hex index without a space. The title uses i +
            // 16, so Y slot 0 is titled as address 16.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.Y); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(FORMAT_TWO_STR_NOSPACE,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.Y],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                //IOチェックするのは16以上から（以下はフリー）
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.Y, i + 16);

                YUnit yUnit = (YUnit)mDataMng.AddUnit(UnitsKind.Y, tempDefName, tempTitleName, yUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.Y), i);
                if (yUnit != null)
                {
                    this.AddBlockEvent(yUnit);

                    this.mUnitPanel.Controls.Add(yUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// OUT1_TO_1部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutOutputUnit()
        {
            List<Point> outputUnitPostions = mUnitsPosition[UnitsKind.OUTPUT.ToString()];
            string tempDefName;
            string tempTitleName;
            // OUTPUT units take the OUT prefix with a space, the same name LayoutOutUnit gives the
            // OUT unit with that index; in this class, lookups that cast to OutputOnlyInUnit pass
            // true to GetUnitData.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.OUTPUT); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.OUT],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.OUTPUT, i);

                OutputOnlyInUnit outputUnit = (OutputOnlyInUnit)mDataMng.AddUnit(UnitsKind.OUTPUT, tempDefName, tempTitleName, outputUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.OUTPUT), i);
                if (outputUnit != null)
                {
                    this.AddBlockEvent(outputUnit);
                    this.mUnitPanel.Controls.Add(outputUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }


        /// <summary>
        /// OUT1_TO_1_DIF部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutOutputDifUnit()
        {
            List<Point> outputDifUnitPostions = mUnitsPosition[UnitsKind.OUTPUT_DIF.ToString()];
            string tempDefName;
            string tempTitleName;            
            // The OUT_DIF default-name entry is itself used as the format string with the hex
            // index as argument, producing the same name LayoutOutDifUnit gives the OUT_DIF unit
            // with that index.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.OUTPUT_DIF); i++)
            { 
                // デフォルト名をセット
                tempDefName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.OUTPUT_DIF, i);

                OutputOnlyInUnit outputDifUnit = (OutputOnlyInUnit)mDataMng.AddUnit(UnitsKind.OUTPUT_DIF, tempDefName, tempTitleName, outputDifUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.OUTPUT_DIF), i);
                if (outputDifUnit != null)
                {
                    this.AddBlockEvent(outputDifUnit);
                    this.mUnitPanel.Controls.Add(outputDifUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// OUT_PARALLEL部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutOutUnit()
        {
            List<Point> outUnitPostions = mUnitsPosition[UnitsKind.OUT.ToString()];
            string tempDefName;
            string tempTitleName;
            // Same naming as the OUTPUT units above, so each OUT unit shares its name with the
            // OUTPUT unit of that index.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.OUT); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.OUT],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.OUT, i);

                OutUnit outUnit = (OutUnit)mDataMng.AddUnit(UnitsKind.OUT, tempDefName, tempTitleName, outUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.OUT), i);
                if (outUnit != null)
                {
                    this.AddBlockEvent(outUnit);
                    this.mUnitPanel.Controls.Add(outUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }


        /// <summary>
        /// OUT_PARALLEL_DIF部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutOutDifUnit()
        {
            List<Point> outDifUnitPostions = mUnitsPosition[UnitsKind.OUT_DIF.ToString()];
            string tempDefName;
            string tempTitleName;
            // Same format-string naming as LayoutOutputDifUnit.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.OUT_DIF); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.OUT_DIF, i);

                OutUnit outDifUnit = (OutUnit)mDataMng.AddUnit(UnitsKind.OUT_DIF, tempDefName, tempTitleName, outDifUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.OUT_DIF), i);
                if (outDifUnit != null)
                {
                    this.AddBlockEvent(outDifUnit);
                    this.mUnitPanel.Controls.Add(outDifUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// SI部ユニットレイアウト設定
        /// 動作モードに関係無くユニットレイアウトの設定をおこなう
        /// </summary>
        private void LayoutSiUnit()
        {
            List<Point> inUnitPostions = mUnitsPosition[UnitsKind.SI.ToString()];
            string tempDefName;
            string tempTitleName;
            // SI names use the prefix, a space and the hex index, the form CheckConnectCounterSi
            // looks up.
            for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.SI); i++)
            {
                // デフォルト名をセット
                tempDefName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.SI],
                                             Convert.ToString(i, 16).ToUpper());

                // タイトル名をセット
                tempTitleName = DisplayTextUtility.CreateDisplayText(UnitsKind.SI, i);

                SIUnit siUnit = (SIUnit)mDataMng.AddUnit(UnitsKind.SI, tempDefName, tempTitleName, inUnitPostions[i], mDataMng.UnitSetSize((int)UnitsKind.SI), i);
                if (siUnit != null)
                {
                    this.AddBlockEvent(siUnit);

                    this.mUnitPanel.Controls.Add(siUnit);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
        }

            #endregion

            #region 機器追加処理
        
        /// <summary>
        /// SSI機器追加
        /// </summary>
        /// <param name="unitsBase"></param>
        /// <param name="unitKind"></param>
        private void AddUnitForSSI(ref UnitsBaseUC unitsBase, UnitsKind unitKind, List<UnitValues> unitValuesList, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            // Adds an SSI unit at the first free slot, reroutes existing wires around it and ties
            // its clock to the OUT_DIF unit with the same index. A failure at any stage deletes
            // the unit again and puts the wires back.
            string defaultname = string.Empty;
            string titlename = string.Empty;
            // The count check blocks a further unit once mUnitSetCount[SSI] reaches UnitSetMax.
            if (mUnitSetCount[(int)UnitsKind.SSI] < mDataMng.UnitSetMax((int)UnitsKind.SSI))
            {

                int index = 0;
                // The first free slot is used; after removing SSI 0 while SSI 1 stays, the next
                // add reuses slot 0.
                for (index = 0; index < mSSIUnitVisible.Length; index++)
                {
                    if (mSSIUnitVisible[index].Equals(false))
                    {
                        break;
                    }
                }

                // 機器位置情報から、座標を取得する。
                List<Point> positions = mUnitsPosition[unitKind.ToString()];

                // デフォルト名をセット
                defaultname = ConstClass.UnitsDefaultName[(int)UnitsKind.SSI] + Convert.ToString(index, 16).ToUpper();
                // タイトル名をセット
                titlename = DisplayTextUtility.CreateDisplayText(UnitsKind.SSI,index);

                // ブロック追加
                SSIUnit sSIUnit = (SSIUnit)mDataMng.AddUnit(unitKind, defaultname, titlename, positions[index], mDataMng.UnitSetSize((int)unitKind), index + 1);

                // Assigned before checking, so AddUnit's finally block sees whatever was created.
                unitsBase = sSIUnit;
                if (sSIUnit != null)
                {
                    // 再配線が必要なので、ワイヤー情報退避する。
                    List<ConnectLineInfo> lineInfo = null;
                    // A full backup is taken because both the reroute and the clock line below may
                    // have to be undone.
                    this.BackupWireInfo(out lineInfo);
                    // Fails when wires under the new unit cannot be rerouted; UnitArrangeReWire
                    // has then restored its own backup and shown a message.
                    bool chk = this.UnitArrangeReWire(sSIUnit);
                    if (chk)
                    {
                        // OUT_DIFユニットを取得する
                        string outDefName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                             Convert.ToString(index, 16).ToUpper());
                        // The OUT_DIF unit with the same slot index.
                        OutUnit outUnit = mDataMng.GetUnitData(outDefName, false) as OutUnit;
                        if (outUnit != null)
                        {
                            ConnectLineInfo hideLine = null;
                            // SSIクロックとOUT_DIF入力を結線する
                            bool isConnected = this.mConnectLine.AddLines(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Clock, ConnectorLabel.Clock.ToString()), outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()), false, false, true, true);
                            // If the clock line cannot be added, the wires are restored, the unit
                            // deleted, a message shown, and an exception thrown that AddUnit logs.
                            if (!isConnected)
                            {
                                RestoreWireInfo(lineInfo);
                                ClearWidreInfo(ref lineInfo);
                                mDataMng.DelUnit(defaultname);
                                MessageBox.Show(Properties.Resources.ArrangeUnitFailedMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                throw new Exception(Properties.Resources.SSIWiringIsNotPossibleMsg);
                            }
                            // The clock line stays hidden while the OUT_DIF unit's encoder setting
                            // is tried, and is shown only if that setting is accepted.
                            hideLine = this.mConnectLine.GetLineInfo(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Clock, ConnectorLabel.Clock.ToString()), outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                            if (hideLine != null)
                            {
                                hideLine.Visible = false;
                            }

                            List<ConnectorUC> start;
                            List<ConnectorUC> end;
                            // The OUT_DIF unit decides whether it accepts SSI encoder use; the
                            // result chooses between keeping the new unit and undoing everything.
                            if (outUnit.SSIEncoderConnectedSetting(false))
                            {
                                if (hideLine != null)
                                {
                                    hideLine.Visible = true;
                                }
                                if (outUnit.Connector != null)
                                {
                                    foreach (KeyValuePair<string, ConnectorUC> pair in outUnit.Connector)
                                    {
                                        // For each OUT_DIF input, the lines IsConnectedLine
                                        // reports with true become the set RemoveLines deletes.
                                        // Fixed wires are taken out of the set and registered on
                                        // the SSI unit, so only the other wires into that input
                                        // are removed.
                                        if(pair.Value.ConnectType == ConnectorUC.ConnectorType.Input)
                                        {
                                            //  OUTユニットへの配線削除
                                            mConnectLine.AllSelectedReset();
                                            List<ConnectLineInfo> internalLines = mConnectLine.IsConnectedLine(pair.Value, true);
                                            foreach (ConnectLineInfo cn in internalLines)
                                            {
                                                if (cn.fixedWire)
                                                {
                                                    cn.selected = false;
                                                    sSIUnit.SetConnectLineData(cn.startPosConnect, cn.endPosConnect, DiagramType.ALL, false);
                                                }
                                            }
                                            mConnectLine.RemoveLines(out start, out end, false);
                                            mConnectLine.ReCrossPoint();
                                            mConnectLine.AllSelectedReset();
                                            UnitsBaseUC endUnit;
                                            // Each removed wire's end unit is told the connection
                                            // is gone.
                                            for (int i = 0; i < end.Count; i++)
                                            {
                                                endUnit = end[i].Parent as UnitsBaseUC;
                                                if (endUnit != null)
                                                {
                                                    endUnit.SetConnectLineData(start[i], end[i], DiagramType.ALL, true);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Bookkeeping happens only after wiring succeeded: events, count,
                                // panel membership and slot flag.
                                AddBlockEvent(sSIUnit);
                                mUnitSetCount[(int)UnitsKind.SSI]++;
                                mUnitPanel.Controls.Add(sSIUnit);
                                mSSIUnitVisible[index] = true;

                                CenterScroll(sSIUnit);
                                // Pasted values, if any, are applied after the unit is placed and
                                // centred.
                                this.UpdateUnit(sSIUnit, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);

                                ProjectManage.GetInstance().IsProjectEdited = true;
                            }
                            else 
                            {
                                // Refusal path: non-fixed lines are taken out of the set, so
                                // RemoveLines deletes the fixed clock line added above; the backup
                                // is then restored and the unit deleted.
                                if (outUnit.Connector != null)
                                { 
                                    foreach (KeyValuePair<string, ConnectorUC> pair in outUnit.Connector)
                                    {
                                        if (pair.Value.ConnectType == ConnectorUC.ConnectorType.Input)
                                        {
                                            mConnectLine.AllSelectedReset();
                                            List<ConnectLineInfo> internalLines = mConnectLine.IsConnectedLine(pair.Value, true);
                                            foreach (ConnectLineInfo cn in internalLines)
                                            {
                                                if (!cn.fixedWire)
                                                {
                                                    cn.selected = false;
                                                }
                                            }

                                            mConnectLine.RemoveLines(out start, out end, false);
                                            mConnectLine.ReCrossPoint();
                                            mConnectLine.AllSelectedReset();
                                        }
                                    }
                                }
                                RestoreWireInfo(lineInfo);
                                mDataMng.DelUnit(defaultname);
                            }
                        }
                        else 
                        {
                            RestoreWireInfo(lineInfo);
                            mDataMng.DelUnit(defaultname);
                        }
                    }
                    else
                    {
                        mDataMng.DelUnit(defaultname);
                    }
                    // The backup list is released on every path that reached this block.
                    ClearWidreInfo(ref lineInfo);
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
            else
            {
                //回路機器最大配置数超過の場合
                Logger.Warn(String.Format("[{0}] {1}", unitKind.ToString(), Properties.Resources.DefaultNumberExcess));
                // Reached when the count has hit UnitSetMax; the message names the kind and its
                // maximum.
                MessageBox.Show(this, String.Format(Properties.Resources.UnitMaxExcess, Properties.Resources.UnitSelectName_SSI, mDataMng.UnitSetMax((int)UnitsKind.SSI)),
                    ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// パラレル出力機器追加<br/>
        /// </summary>
        /// <param name="unitsBase"></param>
        /// <param name="unitKind"></param>
        private void AddUnitForParallel(ref UnitsBaseUC unitsBase, UnitsKind unitKind, List<UnitValues> unitValuesList, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            // There is only one parallel slot: position 0, AD 0 and a default name without an
            // index.
            string defaultname = string.Empty;
            string titlename = string.Empty;
            if (mUnitSetCount[(int)UnitsKind.Parallel] < mDataMng.UnitSetMax((int)UnitsKind.Parallel))
            {

                // 機器位置情報から、座標を取得する。
                List<Point> positions = mUnitsPosition[unitKind.ToString()];

                // デフォルト名をセット
                defaultname = ConstClass.UnitsDefaultName[(int)UnitsKind.Parallel];
                // タイトル名をセット
                titlename = DisplayTextUtility.CreateDisplayText(UnitsKind.Parallel);

                ParallelUnit parallelUnitKind = (ParallelUnit)mDataMng.AddUnit(unitKind, defaultname, titlename, positions[0], mDataMng.UnitSetSize((int)unitKind), 0);
                unitsBase = parallelUnitKind;
                if (parallelUnitKind != null)
                {
                    bool chk = this.UnitArrangeReWire(parallelUnitKind);
                    if (chk)
                    {
                        this.AddBlockEvent(parallelUnitKind);
                        // This count is also the check at the top that refuses a second parallel
                        // unit.
                        mUnitSetCount[(int)UnitsKind.Parallel]++;
                        mUnitPanel.Controls.Add(parallelUnitKind);

                        CenterScroll(parallelUnitKind);
                        this.UpdateUnit(parallelUnitKind, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);

                        ProjectManage.GetInstance().IsProjectEdited = true;
                    }
                    else
                    {
                        mDataMng.DelUnit(defaultname);
                    }
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
            else
            {
                //回路機器最大配置数超過の場合
                Logger.Warn(String.Format("[{0}] {1}", unitKind.ToString(), Properties.Resources.DefaultNumberExcess));
                MessageBox.Show(this, String.Format(Properties.Resources.UnitMaxExcess, Properties.Resources.UnitSelectName_Parallel, mDataMng.UnitSetMax((int)UnitsKind.Parallel)),
                    ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// カウンタ機器追加<br/>
        /// </summary>
        /// <param name="unitsBase"></param>
        /// <param name="unitKind"></param>
        /// <returns>コメント生成を中止した場合はfalse</returns>
        private bool AddUnitForCounter(ref UnitsBaseUC unitsBase, UnitsKind unitKind, List<UnitValues> unitValuesList, CounterKind counterKind, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            // The slot limit here comes from the flag array and a fixed bound of 8.
            string defaultname = string.Empty;
            string titlename = string.Empty;

            // 追加するユニットのサイズを取得する。
            Size size = mDataMng.UnitSetSize((int)unitKind);
            // 32-bit counters use the larger Counter32bitSize. Both branches assign size, so the
            // first assignment is only an initial value.
            if (CounterKind.CounterTimer32bit_unsigned.Equals(counterKind) || CounterKind.CounterTimer32bit_signed.Equals(counterKind))
            {
                size = mDataMng.Counter32bitSize;
            }
            else
            {
                size = mDataMng.UnitSetSize((int)unitKind);
            }

            // If every flag is true, the loop ends with index equal to the array length, which
            // fails the range check below when that length is 8.
            int index = 0;
            for (index = 0; index < mCounterUnitVisible.Length; index++)
            {
                if (mCounterUnitVisible[index].Equals(false))
                {
                    break;
                }
            }
            if (0 <= index && 8 > index)
            {
                bool createCommentFg = true;
                // The comment check runs before the unit is created. Declining returns false,
                // which AddUnit passes on as a failed add.
                bool canCreateCommentFlg = this.CanCreateComment(commentList, null, out createCommentFg);
                if (!canCreateCommentFlg)
                {
                    return false;
                }
                if (!createCommentFg)
                {
                    commentList = new List<CommentInfoData>();
                }

                // 機器位置情報から、座標を取得する。
                List<Point> positions = mUnitsPosition[unitKind.ToString()];

                // タイトル名/デフォルト名をセット 
                titlename = DisplayTextUtility.CreateCounterDisplayText(counterKind, index);
                // The counter prefix plus the uppercase hex index with no separator; slot 10 gets
                // suffix "A", matching RenovateCounterUnit.
                defaultname = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(index,16).ToUpper();
                // 機器追加
                CounterUnit counterUnit = (CounterUnit)mDataMng.AddUnit(UnitsKind.Counter, counterKind, defaultname, titlename, positions[index], size, index);

                unitsBase = counterUnit;
                if (counterUnit != null)
                {
                    bool chk = this.UnitArrangeReWire(counterUnit);
                    if (chk)
                    {
                        this.AddBlockEvent(counterUnit);
                        mCounterUnitVisible[index] = true;
                        mUnitPanel.Controls.Add(counterUnit);
                        CenterScroll(counterUnit);
                        
                        ProjectManage.GetInstance().IsProjectEdited = true;

                        // Naviツリービュー
                        MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                        if (mainFrame != null)
                        { 
                            // The navigation-tree node and the counter tab are created before
                            // pasted values are applied.
                            mainFrame.NaviTVAddCounterNode(counterUnit);
                            // カウンタタブ表示
                            mainFrame.CounterTabView(counterUnit,false);
                        }
                        this.UpdateUnit(counterUnit, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);

                    }
                    else
                    {
                        mDataMng.DelUnit(defaultname);
                    }
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
            else
            {
                // カウンタ機器最大配置数超過の場合
                Logger.Warn(String.Format("[{0}] {1}", unitKind.ToString(), Properties.Resources.DefaultNumberExcess));
                MessageBox.Show(this, String.Format(Properties.Resources.UnitMaxExcess, Properties.Resources.UnitsSelect_ParentNode_Counter, mDataMng.UnitSetMax((int)UnitsKind.Counter)),
                    ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Returns true for every outcome except a declined comment dialog, including the
            // over-limit message.
            return true;
        }

        /// <summary>
        /// 論理演算機器追加
        /// </summary>
        /// <param name="unitsBase"></param>
        /// <param name="unitKind"></param>
        private void AddUnitForLogicOperation(ref UnitsBaseUC unitsBase, UnitsKind unitKind, List<UnitValues> unitValuesList, List<ConnectLinePasteInfo> counterConnectLineInfoList, List<ConnectLinePasteInfo> selfConnectLines, List<CommentInfoData> commentList)
        {
            string defaultname = string.Empty;
            string titlename = string.Empty;
            int index = 0;
            // Same first-free-slot search as for counters, with a fixed bound of 14.
            for (index = 0; index < mLogicUnitVisible.Length; index++)
            {
                if (mLogicUnitVisible[index].Equals(false))
                {
                    break;
                }
            }
            // Names join the prefix and hex index with an underscore, so slot 11 ends in "_B";
            // RemoveBlock reads the last character back as the slot.
            if (0 <= index && 14 > index)
            { 
                // 機器位置情報から、座標を取得する。
                List<Point> positions = mUnitsPosition[unitKind.ToString()];

                // デフォルト名をセット
                defaultname = string.Format(FORMAT_TWO_STR_WITH_UNDERBAR,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.Logic_Operation],
                                             Convert.ToString(index, 16).ToUpper());
                // タイトル名をセット
                titlename = DisplayTextUtility.CreateDisplayText(UnitsKind.Logic_Operation, index);

                // ブロック追加
                LogicOperationUnit logicUnit = (LogicOperationUnit)mDataMng.AddUnit(unitKind, defaultname, titlename, positions[index], mDataMng.UnitSetSize((int)unitKind), index);
                
                unitsBase = logicUnit;
                if (logicUnit != null)
                {
                    bool chk = this.UnitArrangeReWire(logicUnit);
                    if (chk)
                    {
                        this.AddBlockEvent(logicUnit);
                        mLogicUnitVisible[index] = true;
                        mUnitPanel.Controls.Add(logicUnit);
                        CenterScroll(logicUnit);
                        this.UpdateUnit(logicUnit, unitValuesList, counterConnectLineInfoList, selfConnectLines, commentList);
                        ProjectManage.GetInstance().IsProjectEdited = true;
                    }
                    else
                    {
                        mDataMng.DelUnit(defaultname);
                    }
                }
                else
                {
                    Logger.Warn(Properties.Resources.BlockIsNullMsg);
                }
            }
            else
            {
                //回路機器最大配置数超過の場合
                Logger.Warn(String.Format("[{0}] {1}", unitKind.ToString(), Properties.Resources.DefaultNumberExcess));
                MessageBox.Show(this, String.Format(Properties.Resources.UnitMaxExcess, Properties.Resources.UnitsSelect_ParentNode_Logical, mDataMng.UnitSetMax((int)UnitsKind.Logic_Operation)),
                    ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
            #endregion
            #region ユニット削除処理
            /// <summary>
            /// 配線情報削除<br/>
            /// </summary>
            /// <param name="obj"></param>
            private void RemoveConnectLine(UnitsBaseUC obj)
            {
                // Removes every wire that touches the unit and undoes each wire's side effects on
                // the unit at the other end.
                int lineCount = 0;
                if (mConnectLine != null && obj.Connector != null)
                {
                    foreach (KeyValuePair<string, ConnectorUC> pair in obj.Connector)
                    {
                        // Called for every connector. The lines reported with true are then
                        // removed together by the single RemoveLines call below, which deletes the
                        // selected lines as in DeleteSelectedConnectLine.
                        List<ConnectLineInfo> internalLines = mConnectLine.IsConnectedLine(pair.Value, true);
                        if (internalLines.Count > 0)
                        {
                            lineCount += internalLines.Count;
                        }
                    }
                    // With no attached lines nothing is removed or recomputed.
                    if (lineCount > 0)
                    {
                        List<ConnectorUC> start;
                        List<ConnectorUC> end;
                        mConnectLine.RemoveLines(out start, out end, false);
                        mConnectLine.ReCrossPoint();
                        mConnectLine.AllSelectedReset();

                        // start[i] and end[i] describe the i-th removed wire.
                        for (int i = 0; i < end.Count; i++)
                        {
                            UnitsBaseUC endUnit = end[i].Parent as UnitsBaseUC;
                            if (endUnit != null)
                            {
                                endUnit.SetConnectLineData(start[i], end[i], DiagramType.ALL,  true);
                                
                                UnitsBaseUC startUnit = start[i].Parent as UnitsBaseUC;
                                if (startUnit != null)
                                {
                                    // LEDであれば、配線表示データをクリアを行う
                                    if (startUnit.MyKind == UnitsKind.Y)
                                    {
                                        YUnit yUnit = startUnit as YUnit;
                                        if (yUnit != null)
                                        {
                                            // Wires that start at a Y unit also clear their bit in
                                            // the Y device table.
                                            SetYDevice(yUnit, endUnit, end[i], true);
                                        }
                                    }
                                    // INとSSIの接続設定を解除する
                                    if (startUnit.MyKind == UnitsKind.IN && obj.MyKind == UnitsKind.SSI)
                                    {
                                        InUnit inUnit = startUnit as InUnit;
                                        if (inUnit != null)
                                        { 
                                            // IN-to-SSI wires release the encoder setting on the
                                            // IN unit for the removed SSI unit's MyAD.
                                            inUnit.SSIEncoderConnectedSetting(true,obj.MyAD);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// ブロック削除<br/>
            /// </summary>
            /// <param name="obj"></param>
            private void RemoveBlock(UnitsBaseUC obj)
            {
                // Releases slot flags and per-kind handlers, then the common handlers, deletes the
                // unit from DataManage and raises UnitRemove.
                UnitsKind type = obj.MyKind;
                switch (type)
                { 
                    case UnitsKind.SSI:
                        SSIUnit sSIUnit = obj as SSIUnit;
                        if (sSIUnit != null)
                        {
                            char[] chars = sSIUnit.DefaultName.ToCharArray();
                            // The slot is the last character of the default name read as hex, so a
                            // name ending "3" gives 3 and "_D" gives 13; only that final character
                            // counts.
                            short index = Convert.ToInt16(chars.Last().ToString(), 16);
                            // The guard stops a parsed index past the array's end from throwing.
                            if (mSSIUnitVisible.Length > index)
                            { 
                                mSSIUnitVisible[index] = false;
                            }
                            sSIUnit.UnitMouseClick -= new UnitsBaseUC.MouseClick_EventHandler(this.UnitMouseClick);
                            ProjectManage.GetInstance().IsProjectEdited = true;
                        }
                        break;
                    case UnitsKind.Parallel:
                        ParallelUnit pUnit = obj as ParallelUnit;
                        if (pUnit != null)
                        {
                            pUnit.ParallelDataLengthChanged -= new ParallelUnit.Parallel_DataLengthChanged_EventHandler(this.Parallel_DataLengthChanged);
                            pUnit.UnitMouseClick -= new UnitsBaseUC.MouseClick_EventHandler(this.UnitMouseClick);
                        }
                        break;
                    case UnitsKind.Counter:
                        CounterUnit counterUnit = obj as CounterUnit;
                        if (counterUnit != null)
                        {
                            char[] chars = counterUnit.DefaultName.ToCharArray();
                            short index = Convert.ToInt16(chars.Last().ToString(), 16);
                            if (mCounterUnitVisible.Length > index)
                            { 
                                mCounterUnitVisible[index] = false;
                            }
                            // Counters also drop their scale entries and the comments of their
                            // detail-diagram form.
                            mDataMng.DelAllScaleInfo(counterUnit.TitleName);
                            FormKind form = mDataMng.GetFormKind(counterUnit.DetailDiagram);
                            mDataMng.DeleteCommentParts(form);
                            counterUnit.UnitMouseDoubleClick -= new UnitsBaseUC.MouseDoubleClick_EventHandler(this.UnitMouseDoubleClick);
                            counterUnit.UnitMouseClick -= new UnitsBaseUC.MouseClick_EventHandler(this.UnitMouseClick);
                            ProjectManage.GetInstance().IsProjectEdited = true;
                        }
                        break;
                    case UnitsKind.Logic_Operation:
                        LogicOperationUnit logicUnit = obj as LogicOperationUnit;
                        if (logicUnit != null)
                        {
                            char[] chars = logicUnit.DefaultName.ToCharArray();
                            short index = Convert.ToInt16(chars.Last().ToString(), 16);
                            if (mLogicUnitVisible.Length > index)
                            {
                                mLogicUnitVisible[index] = false;
                            }
                            logicUnit.UnitMouseClick -= new UnitsBaseUC.MouseClick_EventHandler(this.UnitMouseClick);
                            ProjectManage.GetInstance().IsProjectEdited = true;
                        }
                        break;
                }

                // Handlers common to every kind are detached here; the connector handlers are
                // skipped for LED units.
                obj.UnitRemove                         -= new UnitsBaseUC.UnitRemove_EventHandler(this.UnitRemoveNotify);
                obj.RegistUserBlockRequest             -= new UnitsBaseUC.RegistUserBlock_EventHandler(this.RegistUserBlockNotify);
                obj.UnitCopyRequest                    -= new UnitsBaseUC.UnitCopyRequest_EventHandler(this.UnitCopyNotify);
                obj.UnitPasteRequest                   -= new UnitsBaseUC.UnitPasteRequest_EventHandler(this.UnitPasteNotify);
                obj.AllUnselectRequest                 -= new UnitsBaseUC.AllUnselectRequest_EventHandler(this.UnselectedAllNotify);
                if (type != UnitsKind.LED)
                {                 
                    obj.ConnectorMouseClick                -= new UnitsBaseUC.Connector_MouseClick_EventHandler(this.Connector_MouseClick);
                    obj.ConnectorMouseEnter                -= new UnitsBaseUC.Connector_MouseEnter_EventHandler(this.Connector_MouseEnter);
                    obj.ConnectorMouseLeave                -= new UnitsBaseUC.Connector_MouseLeave_EventHandler(this.Connector_MouseLeave);
                }
                mDataMng.DelUnit(obj.DefaultName);
                // The count is decremented for whichever kind was removed.
                mUnitSetCount[(int)type]--;

                //リスト内のユニットを削除した場合にイベント通知を行う
                if (UnitRemove != null) 
                {
                    // Raised after deletion, with the removed unit as sender.
                    UnitRemove.Invoke(obj, null);
                }
                
                //カウンタユニットの場合カウンタノード削除
                if (type == UnitsKind.Counter)
                {
                    // Counters also lose their navigation-tree node, found by title name.
                    MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                    if (mainFrame != null)
                    {
                        mainFrame.NaviTVRemoveCounterNode(obj.TitleName);
                    }
                }
            }

            #endregion

            #region コネクタ間配線追加

        /// <summary>
        /// 出力-入力のつながり確認
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="endConnect"></param>
        private void CheckConnectortLine(ConnectorUC obj, ref ConnectorUC endConnect)
        {
            // コネクタの接続順序判定
            if (mFirstConnectObj.ConnectKind == ConnectorUC.ConnectorKind.INPUT && ConnectorUC.ConnectorKind.OUTPUT == endConnect.ConnectKind)
            {
                // If the first click was on an input and the second on an output, the roles swap
                // so mFirstConnectObj is the output end; endConnect is a ref parameter, so the
                // caller sees the swap.
                endConnect = mFirstConnectObj;
                mFirstConnectObj = obj;
            }
            // After that normalisation, a start that is not an output, or an end that is an
            // output, is rejected.
            if (mFirstConnectObj.ConnectKind != ConnectorUC.ConnectorKind.OUTPUT || endConnect.ConnectKind == ConnectorUC.ConnectorKind.OUTPUT)
            {
                throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
            }

            // 既に接続されていないか。
            bool pairFlg = mConnectLine.IsConnectedPair(mFirstConnectObj, endConnect);
            // A second wire between the same pair is rejected.
            if (pairFlg)
            {
                throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
            }
            // 2つの入力コネクターに接続できる手繰り元の制限
            bool pluralCheck1 = mFirstConnectObj.PluralConnectCheck(DiagramType.ALL, endConnect);
            // Both ends apply their fan-in and fan-out rules, and then the start connector runs
            // its unit-specific check.
            if (!pluralCheck1)
            {
                throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
            }
            // 2つの入力コネクターに接続できる手繰り先の制限
            bool pluralCheck2 = endConnect.PluralConnectCheck(DiagramType.ALL, mFirstConnectObj);
            if (!pluralCheck2)
            {
                throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
            }

            // ユニットごとのチェック
            bool resSaveRes = mFirstConnectObj.IsCanBeConnected(endConnect, DiagramType.ALL);
            if (!resSaveRes)
            {
                throw new Exception(Properties.Resources.WiringIsNotPossibleMsg);
            }
        }
        /// <summary>
        /// 配線追加<br/>
        /// </summary>
        /// <param name="endConnect"></param>
        /// <param name="isCancel"></param>
        private bool AddConnectorLine(ConnectorUC endConnect, ref bool isCancel)
        {
            // Adds the line first and then applies the SSI-specific settings. If a setting is
            // refused, the line is removed again and isCancel is set so SelectConnector erases its
            // undo point.
            bool chk = mConnectLine.AddLines(mFirstConnectObj, endConnect, false, false, false, false);
            if (chk)
            {
                // 配線に伴う他のコントロールの表示状態を操作
                UnitsBaseUC endUnit = endConnect.Parent as UnitsBaseUC;
                if (endUnit != null)
                {
                    UnitsBaseUC startUnit = mFirstConnectObj.Parent as UnitsBaseUC;
                    if (startUnit != null)
                    { 
                        InUnit inUnit;
                        // A wire into an SSI unit must come from an IN unit, which is cast
                        // directly and asked to take the encoder setting for the SSI unit's MyAD.
                        if (endUnit.MyKind == UnitsKind.SSI)
                        { 
                            //  INとSSIの接続設定
                            inUnit = (InUnit)startUnit;
                            if (!inUnit.SSIEncoderConnectedSetting(false, endUnit.MyAD))
                            {
                                // Rollback: removes the lines ending at endConnect, recomputes
                                // crossings, clears the pending start and repaints.
                                mConnectLine.AllSelectedReset();
                                mConnectLine.RemoveLines(endConnect, DiagramType.ALL);
                                mConnectLine.ReCrossPoint();
                                mConnectLine.AllSelectedReset();
                                mConnectStartFlg = false;
                                this.CircuitPB.Refresh();
                                isCancel = true;
                                return chk;
                            }
                        }else if (startUnit.MyKind == UnitsKind.SSI && endUnit.MyKind == UnitsKind.Counter)
                        {
                            SSIUnit ssiUnit = (SSIUnit)startUnit;
                            // A wire from an SSI unit to a counter registers the counter's MyAD on
                            // the SSI unit, with the same rollback on refusal.
                            if (!ssiUnit.SetConnectedCounterData(endUnit.MyAD, false))
                            {
                                mConnectLine.AllSelectedReset();
                                mConnectLine.RemoveLines(endConnect, DiagramType.ALL);
                                mConnectLine.ReCrossPoint();
                                mConnectLine.AllSelectedReset();
                                mConnectStartFlg = false;
                                this.CircuitPB.Refresh();
                                isCancel = true;
                                return chk;
                            }
                        }
                    }
                    // The end unit is told about the connection only after the SSI checks pass.
                    endUnit.SetConnectLineData(mFirstConnectObj, endConnect, DiagramType.ALL, false);
                    //Yデバイス処理
                    UnitsBaseUC firstUnit = mFirstConnectObj.Parent as UnitsBaseUC;
                    if (firstUnit != null && firstUnit.MyKind == UnitsKind.Y)
                    {
                        YUnit yUnit = firstUnit as YUnit;
                        if (yUnit != null)
                        {
                            SetYDevice(yUnit, endUnit, endConnect, false);
                        }
                    }
                }
                else
                {
                    Logger.Warn(Properties.Resources.ArgNullErrorMsg);
                }
            }
            // Returns the AddLines result, also on the cancel paths.
            return chk;
        }
        #endregion

        #endregion

        #region レイアウト設定読込

        #region 個別表示管理
        
        /// <summary>
        /// カウンタ接続チェック<br/>
        /// </summary>
        /// <param name="counterUnit"></param>
        /// <param name="counter_kind"></param>
        /// <param name="base_adrs"></param>
        /// <param name="regData"></param>
        /// <param name="siData"></param>
        /// <param name="ArrangeFlg4Detail"></param>
        /// <param name="counterEnableDisableFlg"></param>
        /// <param name="startCon"></param>
        /// <param name="endCon"></param>
        /// <param name="connectStatus"></param>
        private void CheckConnectCounter(CounterUnit[] counterUnit, CounterKind[] counter_kind, UInt16[] base_adrs, byte[] regData, UInt16[] siData,
                                            ref bool[] ArrangeFlg4Detail, ref bool[] counterEnableDisableFlg, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon, ref bool[] connectStatus)
        {
            // Per counter, whether any of the four checks below found a wire.
            bool endDataCheckFlg;
            // カウンタの数分ループ
            for (int idx = 0; idx < base_adrs.Length; idx++)
            { 
                endDataCheckFlg = false;
                // Input→Counter
                this.CheckConnectCounterInput(counterUnit, idx, regData, ref endDataCheckFlg, ref startCon, ref endCon, ref connectStatus);
                // Counter→Event
                this.CheckConnectCounterEvent(counterUnit, counter_kind, idx, base_adrs, regData, ref endDataCheckFlg, ref startCon, ref endCon);
                // エンコーダー → Counter
                this.CheckConnectCounterAbsoluteEncoder(counterUnit, idx, base_adrs, regData, ref endDataCheckFlg, ref startCon, ref endCon);
                this.CheckConnectCounterSi(counterUnit, idx, siData, ref endDataCheckFlg, ref startCon, ref endCon);

                // 接続が無い場合
                if (!endDataCheckFlg)
                { 
                    // From RenovateCounterUnit, ArrangeFlg4Detail is the caller's
                    // counterEnableDisableFlg and this counterEnableDisableFlg is the caller's
                    // counterConnect. A counter without wires is marked unconnected, but its
                    // register block can still flag it for placement.
                    counterEnableDisableFlg[idx] = false;
                    //カウンタの領域(0x400バイト)のどこかが初期値と異なるなら配置する(詳細図の配線・設定)
                    for (int adrs = base_adrs[idx]; adrs < base_adrs[idx] + 0x400; adrs += 2)
                    {
                        UInt16 TmpAdrs = 0;
                        // Compares each 16-bit word of the counter's 0x400-byte block with the
                        // initial value DataManage gives for that address. With base 0x2400, the
                        // words 0x2400 to 0x27FE are read, 512 comparisons, and any difference
                        // flags the counter.
                        UInt16 CounterRegValue = BitConverter.ToUInt16(regData, adrs);
                        mDataMng.GetFPGAInitData((ushort)adrs, ref TmpAdrs);
                        if (CounterRegValue != TmpAdrs)
                        {
                            ArrangeFlg4Detail[idx] = true;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// カウンタ⇔Input間の接続チェック<br/>
        /// </summary>
        /// <param name="counterUnit"></param>
        /// <param name="idx"></param>
        /// <param name="regData"></param>
        /// <param name="startCon"></param>
        /// <param name="endCon"></param>
        /// <param name="connectStatus"></param>
        private void CheckConnectCounterInput(CounterUnit[] counterUnit, int idx, byte[] regData, ref bool ArrangeFlg, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon, ref bool[] connectStatus)
        {
            // One configuration block per counter, 0x20 apart. Each holds four 4-byte entries,
            // confNo 0 to 3: the first word's bits name IN or SYNC sources, and the second word's
            // bits name OUT-side sources.
            UInt16[] unit_set_adrs = {0x1400, 0x1420, 0x1440, 0x1460, 0x1480, 0x14A0, 0x14C0, 0x14E0,};
            
            string unitName = "";
            string outputConnectName = "";
            string inputConnectName = "";
            ConnectorUC.ConnectorType inputConnectType = ConnectorUC.ConnectorType.Input;
            // confNo 0 and 1 map to Input0 and Input1; 2 and 3 map to Latch0 and Latch1.
            for (int confNo = 0; confNo < 4; confNo++)
            {
                //入力端子の接続状態確認
                for (int bit = 0; bit < 13; bit++)
                {
                    ushort inputConnectCheck = (UInt16)(1 << bit);

                    // For counter 1, confNo 3 reads the word at 0x1420 + 12 = 0x142C.
                    UInt16 adrs = (UInt16)(unit_set_adrs[idx] + confNo * 4);
                    // For 32-bit counters the entry at offset 0x0C is skipped. Since the bases are
                    // 0x20-aligned, only confNo 3 hits it (0x142C & 0x0C = 0x0C, while confNo 2
                    // gives 0x1428 & 0x0C = 0x08), so Latch1 is not read for them.
                    if ((counterUnit[idx].MyCounterKind == CounterKind.CounterTimer32bit_signed || counterUnit[idx].MyCounterKind == CounterKind.CounterTimer32bit_unsigned) && (adrs & 0x0C) == 0x0C)
                    { 
                        // 32bitカウンタの場合はbit3,2ともに設定しているところは読み込まない
                    }
                    else
                    { 
                        UInt16 regValue = BitConverter.ToUInt16(regData, adrs);
                        if ((regValue & inputConnectCheck) == inputConnectCheck)
                        {
                            // Bits 0 to 11 name IN units by hex index, and bit 12 names the SYNC
                            // unit.
                            if (0 <= bit && 12 > bit)
                            {
                                unitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                                     ConstClass.UnitsDefaultName[(int)UnitsKind.IN],
                                                     Convert.ToString(bit, 16).ToUpper());
                            }
                            else
                            {
                                unitName = ConstClass.UnitsDefaultName[(int)UnitsKind.SYNC];
                            }
                            // 始点
                            outputConnectName = ConnectorLabel.Output.ToString();

                            // 終点
                            // 入力 0 or 1
                            if (0 <= confNo && 1 >= confNo)
                            {
                                inputConnectName = ConnectorLabel.Input.ToString() + confNo;
                                inputConnectType = ConnectorUC.ConnectorType.Input;
                            }
                            else    // その2以降
                            {
                                inputConnectName = ConnectorLabel.Latch.ToString() + (confNo-2);
                                inputConnectType = ConnectorUC.ConnectorType.Latch;
                            }
                            // 始点が存在していれば接続
                            UnitsBaseUC startUnit = mDataMng.GetUnitData(unitName, false);
                            // A wire is recorded only when the source unit exists. connectStatus
                            // is indexed by confNo and shared by all counters in the call, so it
                            // ends true for a slot if any counter has that slot wired.
                            if (startUnit != null)
                            {
                                startCon.Add(startUnit.GetConnector(ConnectorUC.ConnectorType.Output, outputConnectName));
                                endCon.Add(counterUnit[idx].GetConnector(inputConnectType, inputConnectName));
                                ArrangeFlg = true;
                                connectStatus[confNo] = true;
                            }
                        }
                    }
                }

                //出力端子の接続状態確認
                for (int bit = 0; bit < 14; bit++)
                {
                    // The OUT-side word sits 2 bytes after the IN word, e.g. 0x142E for counter 1,
                    // confNo 3. For 32-bit counters, (adrs & 0x0E) == 0x0E again excludes only
                    // confNo 3.
                    UInt16 adrs = (UInt16)(unit_set_adrs[idx] + confNo * 4 + 2);
                    if ((counterUnit[idx].MyCounterKind == CounterKind.CounterTimer32bit_signed || counterUnit[idx].MyCounterKind == CounterKind.CounterTimer32bit_unsigned) && (adrs & 0x0E) == 0x0E)
                    { 
                        // 32bitカウンタの場合はbit3,2,1ともに設定しているところは読み込まない
                    }
                    else
                    { 
                        UInt16 regValue = BitConverter.ToUInt16(regData, adrs);
                        if ((regValue & (1 << bit)) == (1 << bit))
                        {
                            // 始点
                            outputConnectName = ConnectorLabel.Output.ToString();

                            // 終点
                            // 入力 0 or 1
                            if (0 <= confNo && 1 >= confNo)
                            {
                                inputConnectName = ConnectorLabel.Input.ToString() + confNo;
                                inputConnectType = ConnectorUC.ConnectorType.Input;
                            }
                            else    // その2以降
                            {
                                inputConnectName = ConnectorLabel.Latch.ToString() + (confNo - 2);
                                inputConnectType = ConnectorUC.ConnectorType.Latch;
                            }
                            // 始点ユニット名称
                            if (0 <= bit && 8 > bit)
                            {
                                // Bits 0 to 7 select OUT 0 to 7, and bits 8 to 13 select OUT_DIF 0
                                // to 5.
                                unitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                                                ConstClass.UnitsDefaultName[(int)UnitsKind.OUT],
                                                                Convert.ToString(bit, 16).ToUpper());
                            }
                            else
                            {
                                unitName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                                                Convert.ToString(bit - 8, 16).ToUpper());
                            }
                            // 始点がない可能性がある    
                            OutputOnlyInUnit outUnit = (OutputOnlyInUnit)mDataMng.GetUnitData(unitName, true);
                            // Looked up with true and cast to OutputOnlyInUnit, so the source is
                            // the OUTPUT-side unit that shares the OUT name.
                            if (outUnit != null)
                            {
                                startCon.Add(outUnit.GetConnector(ConnectorUC.ConnectorType.Output, outputConnectName));
                                endCon.Add(counterUnit[idx].GetConnector(inputConnectType, inputConnectName));
                                ArrangeFlg = true;
                                connectStatus[confNo] = true;

                            }
                        }
                    }
                }
            }
        }
  
        
        
        /// <summary>
        /// カウンタ⇔Event間の接続チェック
        /// </summary>
        /// <param name="counterUnit"></param>
        /// <param name="counter_kind"></param>
        /// <param name="idx"></param>
        /// <param name="base_adrs"></param>
        /// <param name="regData"></param>
        /// <param name="startCon"></param>
        /// <param name="endCon"></param>
        private void CheckConnectCounterEvent(CounterUnit[] counterUnit, CounterKind[] counter_kind, int idx, UInt16[] base_adrs, byte[] regData, ref bool ArrangeFlg, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            // Each row lists the four source words for one event input of this counter; the 32-bit
            // table has two rows, the other four.
            UInt16[,] event_adr = null;
            if (counter_kind[idx] == CounterKind.CounterTimer32bit_signed || counter_kind[idx] == CounterKind.CounterTimer32bit_unsigned)
            {
                event_adr = new UInt16[,] { { 0xE8, 0xEA, 0xEC, 0xEE }, { 0xF0, 0xF2, 0xF4, 0xF6 } };
            }
            else
            {
                event_adr = new UInt16[,] { { 0x68, 0x6A, 0x6C, 0x6E }, { 0x70, 0x72, 0x74, 0x76 }, { 0xE8, 0xEA, 0xEC, 0xEE }, { 0xF0, 0xF2, 0xF4, 0xF6 } };
            }
            // One 4-bit field per source counter within each word.
            UInt16[] event_mask = { 0x000F, 0x00F0, 0x0F00, 0xF000 };
            // Indexed by the numeric value of the counter kind: values 0 and 1 give four events, 2
            // and 3 give two.
            int[] event_count = { 4, 4, 2, 2 };

            for (int eventNo = 0; eventNo < event_count[(int)counter_kind[idx]]; eventNo++)
            {
                Logger.Debug(string.Format("**Event{0} connectivity check.", eventNo));
                // event_adr.Length / 4 equals the row count, and it bounds the column index. All 4
                // columns of the 16-bit table are read, but only the first 2 of the 32-bit table.
                for (int event_index = 0; event_index < event_adr.Length / 4; event_index++)
                {
                    // The word address is the counter's base plus the table entry.
                    UInt16 tempVal = BitConverter.ToUInt16(regData, (base_adrs[idx] + event_adr[eventNo, event_index]));
                    Logger.Debug(string.Format("  {0,0:X8} : {1,0:X4}", base_adrs[idx] + event_adr[eventNo, event_index], tempVal));
                    for (int j = 0; j < event_mask.Length; j++)
                    {
                        // The source counter index is column × 4 + nibble position, so column 1,
                        // nibble 2 refers to counter 6.
                        int index = event_index * event_mask.Length + j;
                        //値が設定されていない場合、処理しない
                        if ((tempVal & event_mask[j]) == 0)
                        {
                            // A zero nibble means no source counter in that field.
                            continue;
                        }

                        // Eventの値抽出
                        UInt16 temp1 = (UInt16)(tempVal >> 4 * j);

                        // カウンターユニット
                        string unitName = string.Format(FORMAT_TWO_STR_NOSPACE,
                                       ConstClass.UnitsDefaultName[(int)UnitsKind.Counter],
                                       index);
                        CounterUnit counterUnitGet = (CounterUnit)mDataMng.GetUnitData(unitName, false);
                        if (counterUnitGet != null)
                        {
                            // Only bits 0 to 3 of the shifted word are tested; higher nibbles are
                            // still present in temp1 but never looked at.
                            for (int con = 0; con < 4; con++)
                            {
                                ConnectorUC startCon_Temp = null;
                                // For a 32-bit source counter only bit 2 (Event0) and bit 3
                                // (Event1) count; for other sources, bits 0 to 3 map to Event0 to
                                // Event3.
                                if (counterUnitGet.MyCounterKind == CounterKind.CounterTimer32bit_signed || counterUnitGet.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                {
                                    int chk = temp1 & (1 << con);
                                    switch (chk)
                                    { 
                                        case 4:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event0.ToString());
                                            break;
                                        case 8:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event1.ToString());
                                            break;
                                        default:
                                            break;
                                    }
                                }else
                                { 
                                    // Worked example: a word of 0x0020 in column 0 gives nibble 1
                                    // = 0x2, so temp1 = 0x02. At con 1 the test yields 2, so
                                    // counter 1's Event1 output feeds this counter's Event input
                                    // for the current eventNo.
                                    switch (temp1 & (1 << con))
                                    {
                                        case 1:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event0.ToString());
                                            break;
                                        case 2:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event1.ToString());
                                            break;
                                        case 4:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event2.ToString());
                                            break;
                                        case 8:
                                            startCon_Temp = counterUnitGet.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Event3.ToString());
                                            break;
                                        default:
                                            break;
                                    }
                                }

                                if (startCon_Temp != null)
                                {
                                    // The destination is this counter's Event connector numbered
                                    // by eventNo.
                                    string eventName = ConnectorLabel.Event.ToString() + eventNo;

                                    // 終点
                                    ConnectorUC endCon_Temp = counterUnit[idx].GetConnector(ConnectorUC.ConnectorType.Event, eventName);
                                    if (endCon_Temp != null)
                                    {
                                        startCon.Add(startCon_Temp);
                                        endCon.Add(endCon_Temp);
                                        ArrangeFlg = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// カウンタ⇔AbsoluteEncoder間の接続チェック<br/>
        /// </summary>
        /// <param name="counterUnit"></param>
        /// <param name="idx"></param>
        /// <param name="base_adrs"></param>
        /// <param name="regData"></param>
        /// <param name="startCon"></param>
        /// <param name="endCon"></param>
        private void CheckConnectCounterAbsoluteEncoder(CounterUnit[] counterUnit, int idx, UInt16[] base_adrs, byte[] regData, ref bool ArrangeFlg, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            //パラレルユニット出力ーAE入力間の接続確認
            UInt16 AE_regAdr = 50;
            // The flag word sits 50 bytes (0x32) into the counter block. Bit 0 set means the
            // parallel unit's output feeds this counter's AbsoluteEncoder input.
            Logger.Debug("**AbsoluteEncoder connectivity check.");
            UInt16 temp = BitConverter.ToUInt16(regData, base_adrs[idx] + AE_regAdr);
            Logger.Debug(string.Format("  {0,0:X8} : {1,0:X4}", base_adrs[idx] + AE_regAdr, temp));
            if ((temp & 0x01) == 0x01)
            {
                // パラレルの出力
                ParallelUnit pUnit = (ParallelUnit)mDataMng.GetUnitData(ConstClass.UnitsDefaultName[(int)UnitsKind.Parallel], false);
                if (pUnit != null)
                {
                    ConnectorUC startCon_Temp = pUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
                    if (startCon_Temp != null)
                    {
                        // 終点
                        ConnectorUC endCon_Temp = counterUnit[idx].GetConnector(ConnectorUC.ConnectorType.Encoder, ConnectorLabel.AbsoluteEncoder.ToString());
                        if (endCon_Temp != null)
                        {
                            startCon.Add(startCon_Temp);
                            endCon.Add(endCon_Temp);
                            ArrangeFlg = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// カウンタ⇔SI間の接続チェック
        /// </summary>
        private void CheckConnectCounterSi(CounterUnit[] counterUnit, int idx, UInt16[] siData, ref bool ArrangeFlg, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            // Bit cnt of siData[idx] wires counter idx's Output0 to SI unit cnt, with cnt running
            // up to the length of siData; siData[idx] = 0x0005 wires SI 0 and SI 2.
            for (int cnt = 0; cnt < siData.Length; cnt++)
            {
                if ((siData[idx] & (1 << cnt)) == (1 << cnt))
                {
                    string unitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                            ConstClass.UnitsDefaultName[(int)UnitsKind.SI],
                            Convert.ToString(cnt, 16).ToUpper());

                    SIUnit siUnit = (SIUnit)mDataMng.GetUnitData(unitName, false);
                    if (siUnit != null)
                    {
                        startCon.Add(counterUnit[idx].GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString()));
                        endCon.Add(siUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                        ArrangeFlg = true;
                    }
                }
            }
        }

        #endregion

            #region IN処理
        /// <summary>
        /// INユニット設定反映
        /// </summary>
        /// <param name="regData"></param>
        private void RenovateINUnit(byte[] regData)
        {
            // Twelve IN units, each with a 16-byte register block starting at 0x1000; each unit is
            // also found by that address.
            UInt16[] unit_offset = { 0x0000, 0x0010, 0x0020, 0x0030, 0x0040, 0x0050, 0x0060, 0x0070, 0x0080, 0x0090, 0x00A0, 0x00B0 };
            UInt16 logic_select_adrs = 0x1000;
            // Three filter-time words at +2, +4 and +6, and the group word at +0x0A; for IN 2 the
            // group word is at 0x102A.
            UInt16[] filter_time_adrs = { 0x1002, 0x1004, 0x1006, 0x100A };
            UInt16 initial_state_adrs = 0x1008;

            UInt16 regValue;
            for (int idx = 0; idx < unit_offset.Length; idx++)
            {
                // Looked up by address through the int overload of GetUnitData; units not found
                // are skipped.
                UnitsBaseUC unit = mDataMng.GetUnitData((int)(UInt16)(0x1000 + unit_offset[idx]));
                if (unit != null)
                {
                    InUnit inUnit = unit as InUnit;
                    if (inUnit != null)
                    {
                        // The raw word goes straight into the combo-box property.
                        regValue = BitConverter.ToUInt16(regData, logic_select_adrs + unit_offset[idx]);
                        inUnit.LogicSelectCmbBox = regValue;

                        // フィルタ時間
                        UInt16[] filterVal = new UInt16[3];
                        for (int cnt = 0; cnt < filterVal.Length; cnt++)
                        {
                            filterVal[cnt] = BitConverter.ToUInt16(regData, filter_time_adrs[cnt] + unit_offset[idx]);
                        }
                        UInt16 groupNo = BitConverter.ToUInt16(regData, filter_time_adrs[3] + unit_offset[idx]);
                        // The group word selects the lookup table; an unlisted value gets the
                        // default table.
                        InUnitFilterTimeData filterData = new InUnitFilterTimeData((InUnitFilterTimeData.GroupId)groupNo);
                        // The first row whose three words all equal the register words wins. If no
                        // row matches, the filter combos keep their current values.
                        for (int row = 0; row < filterData.SetVal.Length / 3; row++)
                        {
                            if (filterData.SetVal[row, 0].Equals(filterVal[0]) && filterData.SetVal[row, 1].Equals(filterVal[1]) && filterData.SetVal[row, 2].Equals(filterVal[2]))
                            {
                                // The pulse-mode list is reset first, and SSI entries are added
                                // only for the SSI group, before the group index is selected.
                                inUnit.FilterTimePulseModeCmbBoxListDefaultSetting();
                                if (groupNo == (UInt16)InUnitFilterTimeData.GroupId.SSI)
                                {
                                    inUnit.FilterTimePulseModeCmbBoxListAddSSI();
                                }
                                inUnit.FilterTimePulseModeCmbBox = groupNo;
                                // The matched row number becomes the filter-time combo index.
                                inUnit.FilterTimeCmbBox = row;
                                break;
                            }
                        }

                        // 初期状態
                        regValue = BitConverter.ToUInt16(regData, initial_state_adrs + unit_offset[idx]);
                        inUnit.InitialStateCmbBox = regValue;
                    }
                }
            }
        }
            #endregion

            #region 並列処理

        /// <summary>
        /// パラレルユニット設定反映<br/>
        /// </summary>
        private void RenovateParallelUnit(byte[] regData)
        {
            // Index 0 means nothing is set; a match at index k ≥ 1 selects data-length combo entry
            // k − 1.
            UInt32[] p_value = { 0x00000000, 0x2AAAAAA8, 0x2AAAAAA0, 0x2AAAAA80, 0x2AAAAA00, 0x2AAAA800, 0x2AAAA000,
                                 0x2AAA8000, 0x2AAA0000, 0x2AA80000, 0x2AA00000, 0x2A800000, 0x2A000000 };

            string defaultname = "";
            string titlename = "";

            int findIdx = 0;

            // The 32-bit value is assembled from two words, with the word at 0x8034 shifted into
            // the high half over the word at 0x8032.
            UInt16 lowData = BitConverter.ToUInt16(regData, 0x8032);
            UInt16 highData = BitConverter.ToUInt16(regData, 0x8034);
            UInt32 paItem = (UInt32)highData << 16 | lowData;

            // 値が設定されているかの判定
            if (paItem != p_value[0])
            {
                // パターンチェック
                for (findIdx = 1; findIdx < p_value.Length; findIdx++)
                {
                    // Values must match a table entry exactly; an unknown value creates no
                    // parallel unit.
                    if (paItem == p_value[findIdx])
                    {
                        // 入力タイプ
                        UInt16 flexInputData = (UInt16)((BitConverter.ToUInt16(regData, 0x8000) & 0x0006) >> 1);

                        // 機器位置情報から、座標を取得する。
                        List<Point> positions = mUnitsPosition[UnitsKind.Parallel.ToString()];

                        // デフォルト名をセット
                        defaultname = ConstClass.UnitsDefaultName[(int)UnitsKind.Parallel];
                        // タイトル名をセット
                        titlename = DisplayTextUtility.CreateDisplayText(UnitsKind.Parallel);

                        ParallelUnit parallelUnit = (ParallelUnit)mDataMng.AddUnit(UnitsKind.Parallel, defaultname, titlename, positions[0], mDataMng.UnitSetSize((int)UnitsKind.Parallel), 0);
                        // If the unit cannot be created, the search ends with no unit.
                        if (parallelUnit == null)
                        {
                            break;
                        }
                        this.AddBlockEvent(parallelUnit);
                        this.mUnitPanel.Controls.Add(parallelUnit);
                        // Counted so that the interactive add refuses a second parallel unit.
                        this.mUnitSetCount[(int)UnitsKind.Parallel]++;
                        // A value equal to p_value[4] selects combo index 3.
                        parallelUnit.DataLengthCmbBoxIndex = findIdx - 1;
                        // The input type is bits 1 and 2 of the word at 0x8000, (w & 0x0006) >> 1,
                        // so 0x0004 gives 2.
                        parallelUnit.InputDataTypeCmbBoxIndex = flexInputData;
                        return;
                    }
                }
            }
        }
        
        #endregion

            #region カウンタ処理
        /// <summary>
        /// カウンタユニット設定反映
        /// </summary>
        /// <param name="regData"></param>
        /// <param name="siData"></param>
        private void RenovateCounterUnit(byte[] regData, PrjUserAddress[] userAdrs, UInt16[] siData, CompareInfo compData, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;

            // Eight counter blocks, 0x400 bytes apart.
            UInt16[] counter_unit_sel_set_adr = { 0x2400, 0x2800, 0x2C00, 0x3000, 0x3400, 0x3800, 0x3C00, 0x4000 };
            // Within a block, the words at +0x0C and +0xB0 each carry one kind bit in bit 8 (mask
            // 0x0100).
            UInt16[] counter_sel_adr = { 0x000C, 0x00B0 };
            UInt16[] counterType = { 0x0100, 0x0100 };

            // Filled per confNo by CheckConnectCounterInput and passed to every placed counter's
            // detail diagram.
            bool[] motionFlg          = new bool[8];   //各カウンタの動作状態
            CounterUnit[] counterUnit = new CounterUnit[8];          //カウンタユニットクラス
            // After CheckConnectCounter, true for a counter without wires whose register block
            // differs from the initial values.
            bool[] counterEnableDisableFlg = new bool[8];

            CounterKind[] counter_kind_temp = new CounterKind[counter_unit_sel_set_adr.Length];
            string[] defaultNames = new string[counter_unit_sel_set_adr.Length];
            string[] titleNames = new string[counter_unit_sel_set_adr.Length];
            
            // Starts true for every counter; CheckConnectCounter sets it false for counters where
            // no wire was found.
            bool[] counterConnect = { true, true, true, true, true, true, true, true };

            //カウンターのユニットを生成
            for (int counterIdx = 0; counterIdx < counter_unit_sel_set_adr.Length; counterIdx++)
            {
                UInt16 adrs0 = BitConverter.ToUInt16(regData, counter_unit_sel_set_adr[counterIdx] + counter_sel_adr[0]);
                UInt16 adrs1 = BitConverter.ToUInt16(regData, counter_unit_sel_set_adr[counterIdx] + counter_sel_adr[1]);

                // カウンタの種類
                int CameraPGType = (adrs0 & counterType[0]) >> 8;
                int CamType = (adrs1 & counterType[1]) >> 8;
                Size counterSize;
                // Both bits set gives 32-bit unsigned, the first only 32-bit signed, the second
                // only 16-bit unsigned, neither 16-bit signed. For example, 0x0100 at 0x240C and
                // 0x0000 at 0x24B0 make counter 0 a 32-bit signed counter.
                if (CameraPGType == 1)
                {
                    if (CamType == 1)
                    {
                        counter_kind_temp[counterIdx] = CounterKind.CounterTimer32bit_unsigned;
                        counterSize = mDataMng.Counter32bitSize;
                    }
                    else
                    {
                        counter_kind_temp[counterIdx] = CounterKind.CounterTimer32bit_signed;
                        counterSize = mDataMng.Counter32bitSize;
                    }
                }
                else if (CamType == 1)
                {
                    counter_kind_temp[counterIdx] = CounterKind.CounterTimer16bit_unsigned;
                    counterSize = mDataMng.UnitSetSize((int)UnitsKind.Counter);
                }
                else
                {
                    counter_kind_temp[counterIdx] = CounterKind.CounterTimer16bit_signed;
                    counterSize = mDataMng.UnitSetSize((int)UnitsKind.Counter);
                }
                
                //カウンタ座標の取得
                List<Point> positions = mUnitsPosition[UnitsKind.Counter.ToString()];

                // デフォルト名/タイトル名の格納
                defaultNames[counterIdx] = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(counterIdx, 16).ToUpper();
                titleNames[counterIdx] = DisplayTextUtility.CreateCounterDisplayText(counter_kind_temp[counterIdx], counterIdx);

                // カウンタユニットを生成して、格納
                counterUnit[counterIdx] = (CounterUnit)mDataMng.AddUnit(UnitsKind.Counter, counter_kind_temp[counterIdx], defaultNames[counterIdx], titleNames[counterIdx], positions[counterIdx], counterSize, counterIdx);
                // All eight counters are created and registered first, so the wiring checks can
                // find any of them by name; the ones that turn out unused are deleted below.
                this.AddBlockEvent(counterUnit[counterIdx]);
            }

            // 結線の判定
            // ユニットの配置はコネクト判定後に実施
            this.CheckConnectCounter(counterUnit, counter_kind_temp, counter_unit_sel_set_adr, regData, siData,
                                                ref counterEnableDisableFlg, ref counterConnect, ref startCon, ref endCon, ref motionFlg);

            // A counter is kept when it has a wire (counterConnect) or changed registers
            // (counterEnableDisableFlg).
            for(int idx=0; idx < counterConnect.Length; idx++)
            {
                if (counterConnect[idx] || counterEnableDisableFlg[idx])
                { 
                    // Only kept counters join the panel and are flagged and counted.
                    mUnitPanel.Controls.Add(counterUnit[idx]);
                    mCounterUnitVisible[idx] = true;
                    mUnitSetCount[(int)UnitsKind.Counter]++;

                    if (mainFrame != null)
                    {
                        if(ENUM_EXEC_TYPE.VERIFY != ExecType)
                        {
                            mainFrame.NaviTVAddCounterNode(counterUnit[idx]);
                            // カウンタタブ表示
                            mainFrame.CounterTabView(counterUnit[idx], false);
                        }
                        else
                        {
                            // 書き込みチェックの場合は表示しない
                            counterUnit[idx].DetailDiagram.Location = new System.Drawing.Point(0, 0);
                            // In verify mode the detail diagram gets zero size at the origin and
                            // is hosted by the main frame instead of a tab.
                            counterUnit[idx].DetailDiagram.Size     = new System.Drawing.Size(0, 0);
                            mainFrame.Controls.Add(counterUnit[idx].DetailDiagram);
                            
                        }
                    }
                    //カウンタ内の配線表示反映
                    counterUnit[idx].DetailDiagram.UnitsArrange(regData, userAdrs, compData, motionFlg);
                    // The detail wiring is rebuilt from the same register bytes; then its scroll
                    // is reset and its picture box made the active control.
                    counterUnit[idx].DetailDiagram.AutoScrollPosition = new Point(0, 0);
                    counterUnit[idx].DetailDiagram.ActiveControl = counterUnit[idx].DetailDiagram.GetPictBox;  
                }
                else
                { 
                    // 機器削除
                    mDataMng.DelUnit(defaultNames[idx]);
                }
            }
        }

            
        #endregion

            #region 論理演算ユニット

        /// <summary>
        /// 論理ユニット設定反映<br/>
        /// </summary>
        /// <param name="regData"></param>
        /// <param name="startCon"></param>
        /// <param name="endCon"></param>
        private void RenovateLogicUnit(byte[] regData, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            // Fourteen logic units, with setting words 0x10 apart from 0x9000.
            UInt16[] unit_set_adrs = { 0x9000, 0x9010, 0x9020, 0x9030, 0x9040, 0x9050, 0x9060, 0x9070, 0x9080, 0x9090, 0x90A0, 0x90B0, 0x90C0, 0x90D0 };
            // Words whose bit idx also causes logic unit idx to be placed; they are checked only
            // when the setting word equals its initial value.
            UInt16[] input_adrs = { 0x1804, 0x1814, 0x1824, 0x1834, 0x1844, 0x1854, 0x1864, 0x1874, 0x1884, 0x1894, 0x18A4, 0x18B4, 0x18C4, 0x18D4 };

            // lgc_ope_set, exNo and inConnectFlg are refilled by CheckArrangeLogicUnit for each
            // index.
            UInt16 lgc_ope_set = 0;
            int logicOperation_CalcType = 0;
            bool[] inConnectFlg = new bool[13];
            int exNo = -1;
            bool dataChkFlg = false;
            for (int idx = 0; idx < unit_set_adrs.Length; idx++)
            {
                dataChkFlg = CheckArrangeLogicUnit(idx, unit_set_adrs, regData, ref exNo, ref inConnectFlg, ref lgc_ope_set);
                // 入力が存在するかの判定
                if (!dataChkFlg)
                {
                    foreach (UInt16 iAdrs in input_adrs)
                    {
                        UInt16 inputData = BitConverter.ToUInt16(regData, (int)iAdrs);
                        // For idx 3, each word is tested with mask 0x0008.
                        if ((inputData & 1 << idx) == 1 << idx)
                        {
                            dataChkFlg = true;
                            break;
                        }
                    }
                }
                if (!dataChkFlg)
                {
                    continue;
                }

                // 入力タイプ
                UInt16 shumoku_data = (UInt16)(lgc_ope_set & 0xC000);
                // The top two bits select the calculation type: 0x0000 gives 0, 0x4000 gives 1,
                // 0x8000 gives 2.
                switch (shumoku_data)
                {
                    // SEL入力あり（EX入力あり）
                    case 0x4000:
                        logicOperation_CalcType = 1;
                        break;
                    case 0x0000:
                        logicOperation_CalcType = 0;
                        break;
                    // SEL端子設定
                    case 0x8000:
                        logicOperation_CalcType = 2;
                        break;
                }

                // 機器位置情報から、座標を取得する。
                List<Point> positions = mUnitsPosition[UnitsKind.Logic_Operation.ToString()];
                // デフォルト名をセット
                string defaultName = string.Format(FORMAT_TWO_STR_WITH_UNDERBAR,
                                             ConstClass.UnitsDefaultName[(int)UnitsKind.Logic_Operation],
                                             Convert.ToString(idx, 16).ToUpper());

                // タイトル名をセット
                string titleName = DisplayTextUtility.CreateDisplayText(UnitsKind.Logic_Operation, idx);
                // Position, name and AD all use idx, so slot flags and names line up with what
                // RemoveBlock parses.
                LogicOperationUnit logicUnit = (LogicOperationUnit)mDataMng.AddUnit(UnitsKind.Logic_Operation, defaultName, titleName, positions[idx], mDataMng.UnitSetSize((int)UnitsKind.Logic_Operation), idx);
                if (logicUnit != null)
                {
                    this.AddBlockEvent(logicUnit);
                    mUnitPanel.Controls.Add(logicUnit);
                    // The overload marks the slot as used and queues the input and SEL wires.
                    this.RenovateLogicUnit(idx, logicOperation_CalcType, exNo, inConnectFlg, ref logicUnit, ref startCon, ref endCon);
                }
            }
        }
        /// <summary>
        /// Returns true when logic unit idx's setting word differs from its initial value, and
        /// decodes which inputs and which EX source it uses.
        /// </summary>
        private bool CheckArrangeLogicUnit(int idx, UInt16[] unit_set_adrs, byte[] regData, ref int exNo, ref bool[] inConnectFlg, ref UInt16 lgc_ope_set)
        {
            // EX input word per logic unit, 0x20 apart from 0x1410.
            UInt16[] ex_input_adrs = { 0x1410, 0x1430, 0x1450, 0x1470, 0x1490, 0x14B0, 0x14D0, 0x14F0, 0x1510, 0x1530, 0x1550, 0x1570, 0x1590, 0x15B0 };

            UInt16 inputData = 0x0000;
            UInt16 columnData = 0x0000;
            bool bResult = false;
            // An unchanged setting leaves exNo at -1 and every flag false.
            exNo = -1;
            for (int cnt = 0; cnt < inConnectFlg.Length; cnt++)
            {
                inConnectFlg[cnt] = false;
            }

            // 初期値を取得する
            mDataMng.GetFPGAInitData(unit_set_adrs[idx], ref columnData);
            lgc_ope_set = BitConverter.ToUInt16(regData, (int)unit_set_adrs[idx]);
            // An unchanged setting word returns false right away.
            if (lgc_ope_set != columnData)
            {
                bResult = true;
                // Bit 13 (0x2000) means an EX input is used; its word is taken whole as the source
                // number.
                if ((lgc_ope_set & 0x2000) == 0x2000)
                {
                    inputData = BitConverter.ToUInt16(regData, (int)ex_input_adrs[idx]);
                    exNo = inputData;
                    bResult = true;
                }

                // Bits 0 to 12 mark inputs, so 0x1005 sets flags 0, 2 and 12: IN 0, IN 2 and SYNC.
                for (int inIdx = 0; inIdx < inConnectFlg.Length; inIdx++)
                {
                    if ((lgc_ope_set & (UInt16)(1 << inIdx)) == (UInt16)(1 << inIdx))
                    {
                        inConnectFlg[inIdx] = true;
                        bResult = true;
                    }
                }
            }
            return bResult;
        }
        /// <summary>
        /// Marks the slot, sets the calculation type, and appends input wires from IN or SYNC plus
        /// a SEL wire from an OUT-side unit.
        /// </summary>
        private void RenovateLogicUnit(int idx, int selIdx, int exNo, bool[] inConnectFlg, ref LogicOperationUnit unit, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            mLogicUnitVisible[idx] = true;
            unit.LogicSelectCmbBoxSelect = selIdx;
            for (int i = 0; i < inConnectFlg.Length; i++)
            {
                if (inConnectFlg[i])
                {
                    // The last flag, index 12, stands for the SYNC unit; lower flags are IN units
                    // by hex index.
                    if (i < inConnectFlg.Length - 1)
                    {
                        // IN
                        string unitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                     ConstClass.UnitsDefaultName[(int)UnitsKind.IN],
                                     Convert.ToString(i, 16).ToUpper());

                        InUnit inUnit = (InUnit)mDataMng.GetUnitData(unitName, false);
                        if (inUnit != null)
                        {
                            // Every input wire ends at the logic unit's single Input connector.
                            startCon.Add(inUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                            endCon.Add(unit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                        }
                    }
                    else
                    {
                        // SYNC
                        string unitName = ConstClass.UnitsDefaultName[(int)UnitsKind.SYNC];
                        SyncUnit sUnit = (SyncUnit)mDataMng.GetUnitData(unitName, false);
                        if (sUnit != null)
                        {
                            startCon.Add(sUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                            endCon.Add(unit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                        }
                    }
                }
            }

            // SEL入力
            OutputOnlyInUnit exOut = null;

            // exNo 0 to 7 selects the OUT-side unit by index; other values select OUT_DIF exNo −
            // 8, so 10 gives index 2.
            if(exNo >= 0 && exNo <= 7)
            {
                string selUnitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                    UnitsKind.OUT.ToString(),
                                    Convert.ToString(exNo, 16).ToUpper());

                // Looked up with true, giving the OUTPUT-side unit.
                exOut = (OutputOnlyInUnit)mDataMng.GetUnitData(selUnitName, true);
            }
            else
            {
                string selUnitName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                                               Convert.ToString(exNo - 8, 16).ToUpper());
                exOut = (OutputOnlyInUnit)mDataMng.GetUnitData(selUnitName, true);
            }

            if (exOut != null)
            {
                startCon.Add(exOut.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                endCon.Add(unit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
            }
        }


        #endregion

        #region OUTユニット
        /// <summary>
        /// OUTユニット設定反映
        /// </summary>
        private void RenovateOutUnit(byte[] regData, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            // Fourteen OUT-side units with 16-byte blocks from 0x1C00, each found by address.
            UInt16 unit_base_adrs = 0x1C00;
            // Five trigger words per unit; the table position decides the source: 0 counter
            // Output0, 1 logic unit, 2 counter CamOutput, 3 SSI unit, 4 counter PGOutput.
            UInt16[] trigger_adrs = { 0x1800, 0x1804, 0x1808, 0x1806, 0x1802 };
            UInt16[] syori_adrs = { 0x0000, 0x0010, 0x0020, 0x0030, 0x0040, 0x0050, 0x0060, 0x0070, 0x0080, 0x0090, 0x00A0, 0x00B0, 0x00C0, 0x00D0 };
            UInt16 syori_start_adrs = 0x1C00;
            UInt16 selex_input_mask = 0x8000;
            //ex出力設定
            UInt16 selex_input_flg = 0x0080;

            //実行設定
            UInt16 syori_data_mask = 0x003F;

            UInt16 delay_time_unit_none = 0x0000;
            UInt16 delay_time_unit_mask = 0x000F;
            //待ち時間単位
            UInt16 ex_selex_delay_time_unit_adrs = 0x1C02;
            //異常時出力モード
            UInt16 ex_error_mode_adrs = 0x1C04;
            UInt16 ex_error_mode = 0x0003;

            UInt16 tempVal;
            for (int unitIdx = 0; unitIdx < syori_adrs.Length; unitIdx++)
            {
                UnitsBaseUC unit = mDataMng.GetUnitData(unit_base_adrs + syori_adrs[unitIdx]);
                if (unit != null)
                {
                    OutUnit outUnit = unit as OutUnit;
                    if (outUnit != null)
                    {
                        for (int idx = 0; idx < trigger_adrs.Length; idx++)
                        {
                            UInt16 triggerAdrs = (UInt16)(trigger_adrs[idx] + syori_adrs[unitIdx]);
                            // Bits 0 to 13 are scanned, and the word is read again for every bit.
                            for (int adrIdx = 0; adrIdx < 14; adrIdx++)
                            {
                                tempVal = BitConverter.ToUInt16(regData, triggerAdrs);
                                // For counter and logic words, bit adrIdx names the source unit's
                                // index.
                                if ((tempVal & (1 << adrIdx)) == (1 << adrIdx))
                                {
                                    switch (idx)
                                    {
                                        // カウンタ
                                        case 0:
                                        case 2:
                                        case 4:
                                            // Counter names use the hex index with no separator.
                                            string counterName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(adrIdx, 16).ToUpper();
                                            CounterUnit counter = (CounterUnit)mDataMng.GetUnitData(counterName, false);
                                            if (counter != null)
                                            {
                                                if (idx == 2)
                                                {
                                                    startCon.Add(counter.GetConnector(ConnectorUC.ConnectorType.CamOutput, ConnectorLabel.CamOutput.ToString()));
                                                }
                                                else if(idx == 4)
                                                {
                                                    startCon.Add(counter.GetConnector(ConnectorUC.ConnectorType.PGOutput, ConnectorLabel.PGOutput.ToString()));
                                                }
                                                else
                                                { 
                                                    startCon.Add(counter.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString()));
                                                }
                                                endCon.Add(outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                                            }
                                            break;
                                        // 論理演算
                                        case 1:
                                            // Logic names use "_" plus the hex index, the same
                                            // form as FORMAT_TWO_STR_WITH_UNDERBAR.
                                            string logicName = ConstClass.UnitsDefaultName[(int)UnitsKind.Logic_Operation] + "_" + Convert.ToString(adrIdx, 16).ToUpper();
                                            LogicOperationUnit logic = (LogicOperationUnit)mDataMng.GetUnitData(logicName, false);
                                            if (logic != null)
                                            {
                                                startCon.Add(logic.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                                                endCon.Add(outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                    // A matched bit skips the second test for this adrIdx.
                                    continue;
                                }
                                // For the SSI word, bit adrIdx + 1 selects SSI adrIdx. With
                                // 0x0002, at adrIdx 0 bit 0 is clear and 2 << 0 matches, giving
                                // SSI 0; at adrIdx 1 bit 1 matches the first test, whose switch
                                // has no SSI case.
                                if ((tempVal & (2 << adrIdx)) == (2 << adrIdx))
                                {
                                    switch (idx)
                                    {
                                        //SSI
                                        case 3:
                                            string ssiName = ConstClass.UnitsDefaultName[(int)UnitsKind.SSI] + Convert.ToString(adrIdx, 16).ToUpper();
                                            SSIUnit ssiUnit = (SSIUnit)mDataMng.GetUnitData(ssiName, false);
                                            if (ssiUnit != null)
                                            {
                                                startCon.Add(ssiUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                                                endCon.Add(outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()));
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                        }

                        //ex出力及び待ち時間を抽出
                        tempVal = BitConverter.ToUInt16(regData, syori_start_adrs + syori_adrs[unitIdx]);

                        //EX出力設定
                        outUnit.LogicSelectCmbBoxSelect = (tempVal & selex_input_mask) >> 15;
                        // For a word of 0x8085, bit 15 sets LogicSelect to 1, and because bit 7 is
                        // set the delay steps are (0x05) + 1 = 6; without bit 7 the step selection
                        // is 0.
                        if ((tempVal & selex_input_flg) == selex_input_flg)
                        {
                            //ステップ数
                            outUnit.DelayTimeStepCmbBoxSelect = ((tempVal & syori_data_mask) + 1);
                        }
                        else
                        {
                            outUnit.DelayTimeStepCmbBoxSelect = 0;
                        }

                        //遅延時間単位
                        tempVal = BitConverter.ToUInt16(regData, ex_selex_delay_time_unit_adrs + syori_adrs[unitIdx]);
                        // A low nibble n other than 0 selects unit entry n − 1; 0 also selects
                        // entry 0.
                        if ((tempVal & delay_time_unit_mask) != delay_time_unit_none)
                        {
                            outUnit.DelayTimeUnitCmbBoxSelect = ((tempVal & delay_time_unit_mask) - 1);
                        }
                        else
                        {
                            outUnit.DelayTimeUnitCmbBoxSelect = 0;
                        }

                        //異常出力モード
                        tempVal = BitConverter.ToUInt16(regData, ex_error_mode_adrs + syori_adrs[unitIdx]);
                        // The low two bits give the error output mode index.
                        outUnit.ErrorTimeOutputModeCmbBoxSelect = tempVal & ex_error_mode;
                    }
                }
            }
        }
        #endregion

        #region ユーザーアドレス設定
        /// <summary>
        /// Fills the three user-address fields from project records and registers each value with
        /// the shared panel.
        /// </summary>
        private void RenovateUserAddressSetting(PrjUserAddress[] userAdrs)
        {
            // Fields without a record keep the resource default text.
            string[] userAddressSettingData = { Properties.Resources.UserAddressDefaultText, Properties.Resources.UserAddressDefaultText, Properties.Resources.UserAddressDefaultText };
            bool[] lordFlgs = new bool[3];
            foreach (PrjUserAddress userAdrData in userAdrs)
            {
                switch ((UserAddressItem)userAdrData.itemKind)
                {
                    case UserAddressItem.OU_EnableForcedOutput:
                        mUserAddressSetting.EnableForcedOutputUnitAddress.Text = userAdrData.val.ToString();
                        // The first two items are registered as all-circuit selections and the
                        // third as common, each with its own FPGA address from the panel's table.
                        mUserAddressSetting.UpdateUserAddress(UserAddressSetKind.ForAllCircuitSelected, userAdrData.val, mUserAddressSetting.UserAddressSettingfpgaAddress[0],
                                                              0x0000, UserAddressItem.OU_EnableForcedOutput);
                        userAddressSettingData[0] = userAdrData.val.ToString();
                        lordFlgs[0] = true;
                        break;
                    case UserAddressItem.OU_ForcedOutput:
                        mUserAddressSetting.ForcedOutputUnitAddress.Text = userAdrData.val.ToString();
                        mUserAddressSetting.UpdateUserAddress(UserAddressSetKind.ForAllCircuitSelected, userAdrData.val, mUserAddressSetting.UserAddressSettingfpgaAddress[1],
                                                              0x0000, UserAddressItem.OU_ForcedOutput);
                        userAddressSettingData[1] = userAdrData.val.ToString();
                        lordFlgs[1] = true;
                        break;
                    case UserAddressItem.OU_ExternalTerminalMonitor:
                        mUserAddressSetting.ExternalTerminalMonitorUnitAddress.Text = userAdrData.val.ToString();
                        mUserAddressSetting.UpdateUserAddress(UserAddressSetKind.ForCommon, userAdrData.val, mUserAddressSetting.UserAddressSettingfpgaAddress[2],
                                                              0x0000, UserAddressItem.OU_ExternalTerminalMonitor);
                        userAddressSettingData[2] = userAdrData.val.ToString();
                        lordFlgs[2] = true;
                        break;
                }
                // Reading stops once all three items have been seen; a repeated item before that
                // overwrites the earlier value.
                if (lordFlgs[0] && lordFlgs[1] && lordFlgs[2])
                {
                    break;
                }
            }
            mUserAddressSetting.UserAddressSettingData = userAddressSettingData;
        }
        #endregion

        #region Y入出力状態
        /// <summary>
        /// Yデータ配線結線
        /// </summary>
        private void RenovateYUnitConnect(PrjYInfo[] yInfo, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {          
            // Index i % 2 picks the 0 or 1 connector of a counter.
            string[] inputConName = { ConnectorLabel.Input0.ToString(), ConnectorLabel.Input1.ToString() };
            string[] latchConName = { ConnectorLabel.Latch0.ToString(), ConnectorLabel.Latch1.ToString() };
            
            foreach (PrjYInfo yData in yInfo)
            {
                //IOチェックするのは16以上から（以下はフリー）
                if (yData.y_Address < 16 || yData.y_Address > 31)
                {
                    //範囲外
                    continue;
                }

                //Yユニットの取得
                string yUnitName;
                // Only Y addresses 16 to 31 get this far; the name is "Y " plus uppercase hex, so
                // address 18 gives "Y 12".
                yUnitName = string.Format("Y {0}", Convert.ToString((int)yData.y_Address, 16).ToUpper());
                UnitsBaseUC yUnitBase = mDataMng.GetUnitData(yUnitName, false);

                if (yUnitBase == null || yUnitBase.MyKind != UnitsKind.Y)
                {
                    continue;
                }

                YUnit yUnit = yUnitBase as YUnit;
                if (yUnit == null)
                {
                    continue;
                }

                ConnectorUC yConnect = yUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString());
                if (yConnect == null)
                {
                    continue;
                }

                //入力0と接続しているユニット取得
                for (int i = 0; i < 16; i++)
                {
                    // Bit i of inputRegster0 targets counter i / 2 at Input(i % 2), so bit 5 means
                    // counter 2, Input1.
                    int bitMask = 1 << i;
                    if ((yData.inputRegster0 & bitMask) == 0)
                    {
                        continue;
                    }

                    int pairUnitNo = i / 2;
                    string pariUnitName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(pairUnitNo, 16).ToUpper();
                    UnitsBaseUC pairUnit = mDataMng.GetUnitData(pariUnitName, false);
                    if (pairUnit == null)
                    {
                        continue;
                    }

                    int cnoIdx = i % 2;
                    ConnectorUC cinUnit = pairUnit.GetConnector(ConnectorUC.ConnectorType.Input, inputConName[cnoIdx]);
                    if (cinUnit == null)
                    {
                        continue;
                    }

                    startCon.Add(yConnect);
                    endCon.Add(cinUnit);
                }

                //入力1と接続しているユニット取得
                for (int i = 0; i < 16; i++)
                {
                    int bitMask = 1 << i;
                    if ((yData.inputRegster1 & bitMask) == 0)
                    {
                        continue;
                    }

                    // The second register covers counters from 8 up: bit 5 means counter 10 (hex
                    // "A"), Input1.
                    int pairUnitNo = i / 2 + 8;
                    string pariUnitName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(pairUnitNo, 16).ToUpper();
                    UnitsBaseUC pairUnit = mDataMng.GetUnitData(pariUnitName, false);
                    if (pairUnit == null)
                    {
                        continue;
                    }

                    int cnoIdx = i % 2;
                    ConnectorUC cinUnit = pairUnit.GetConnector(ConnectorUC.ConnectorType.Input, inputConName[cnoIdx]);
                    if (cinUnit == null)
                    {
                        continue;
                    }

                    startCon.Add(yConnect);
                    endCon.Add(cinUnit);
                }

                //latch0と接続しているユニット取得
                for (int i = 0; i < 16; i++)
                {
                    int bitMask = 1 << i;
                    if ((yData.latchRegster0 & bitMask) == 0)
                    {
                        continue;
                    }

                    // Latch registers use the same mapping but target Latch0 and Latch1.
                    int pairUnitNo = i / 2;
                    string pariUnitName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(pairUnitNo, 16).ToUpper();
                    UnitsBaseUC pairUnit = mDataMng.GetUnitData(pariUnitName, false);
                    if (pairUnit == null)
                    {
                        continue;
                    }

                    int cnoIdx = i % 2;
                    ConnectorUC cinUnit = pairUnit.GetConnector(ConnectorUC.ConnectorType.Latch, latchConName[cnoIdx]);
                    if (cinUnit == null)
                    {
                        continue;
                    }

                    startCon.Add(yConnect);
                    endCon.Add(cinUnit);
                }

                //latch1と接続しているユニット取得
                for (int i = 0; i < 16; i++)
                {
                    int bitMask = 1 << i;
                    if ((yData.latchRegster1 & bitMask) == 0)
                    {
                        continue;
                    }

                    int pairUnitNo = i / 2 + 8;
                    string pariUnitName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(pairUnitNo, 16).ToUpper();
                    UnitsBaseUC pairUnit = mDataMng.GetUnitData(pariUnitName, false);
                    if (pairUnit == null)
                    {
                        continue;
                    }

                    int cnoIdx = i % 2;
                    ConnectorUC cinUnit = pairUnit.GetConnector(ConnectorUC.ConnectorType.Latch, latchConName[cnoIdx]);
                    if (cinUnit == null)
                    {
                        continue;
                    }

                    startCon.Add(yConnect);
                    endCon.Add(cinUnit);
                }

                //論理演算と接続しているユニット取得
                for (int i = 0; i < mDataMng.UnitSetMax((int)UnitsKind.Logic_Operation); i++)
                {
                    // Bit i selects logic unit i, up to UnitSetMax; the wire ends at that unit's
                    // Input connector.
                    int bitMask = 1 << i;
                    if ((yData.logicRegster & bitMask) == 0)
                    {
                        continue;
                    }

                    string pariUnitName = string.Format(FORMAT_TWO_STR_WITH_UNDERBAR,
                                                        ConstClass.UnitsDefaultName[(int)UnitsKind.Logic_Operation],
                                                        Convert.ToString(i, 16).ToUpper());
                    UnitsBaseUC pairUnit = mDataMng.GetUnitData(pariUnitName, false);
                    if (pairUnit == null)
                    {
                        continue;
                    }

                    ConnectorUC outConnect = pairUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
                    if (outConnect == null)
                    {
                        continue;
                    }

                    startCon.Add(yConnect);
                    endCon.Add(outConnect);
                }
            }
        }
        #endregion

        #region SSI
        /// <summary>
        /// SSI機器設定反映<br/>
        /// </summary>
        /// <param name="regData"></param>
        private void RenovateSSIUnit(byte[] regData, SsiEncoderInfo ssiData, ref List<ConnectorUC> startCon, ref List<ConnectorUC> endCon)
        {
            // Data-input setting word per SSI slot: 0x8100 for slot 0, 0x8200 for slot 1.
            UInt16[] ssi_unit_set_arrays = { 0x8100, 0x8200 };
           
            //SSIユニットの情報取得
            string defaultname = string.Empty;
            string titlename = string.Empty;
            int index = 0;

            foreach (SsiEncoderInfoStruct data in ssiData.ssi)
            {
                // Only entries with enabled equal to 1 are restored, and the slot is ssiNo − 1.
                if (data.enabled.Equals((ushort)1))
                {
                    index = data.ssiNo - 1;

                    // 機器位置情報から、座標を取得する。
                    List<Point> positions = mUnitsPosition[UnitsKind.SSI.ToString()];

                    // デフォルト名をセット
                    defaultname = ConstClass.UnitsDefaultName[(int)UnitsKind.SSI] + Convert.ToString(index, 16).ToUpper();
                    // タイトル名をセット
                    titlename = DisplayTextUtility.CreateDisplayText(UnitsKind.SSI, index);

                    // ブロック追加
                    SSIUnit sSIUnit = (SSIUnit)mDataMng.AddUnit(UnitsKind.SSI, defaultname, titlename, positions[index], mDataMng.UnitSetSize((int)UnitsKind.SSI), index+1);
                    if (sSIUnit != null)
                    {
                        // データ保持
                        sSIUnit.SSIData = data;

                        // Bookkeeping mirrors the interactive add: events, count, panel membership
                        // and slot flag.
                        this.AddBlockEvent(sSIUnit);
                        // 配置数
                        mUnitSetCount[(int)UnitsKind.SSI]++;
                        // ユニット追加
                        mUnitPanel.Controls.Add(sSIUnit);
                        // 配置フラグ
                        mSSIUnitVisible[index] = true;
                        // OUT_DIFへのワイヤー追加
                        string outDefName = string.Format(ConstClass.UnitsDefaultName[(int)UnitsKind.OUT_DIF],
                                             Convert.ToString(index, 16).ToUpper());
                        OutUnit outUnit = mDataMng.GetUnitData(outDefName, false) as OutUnit;
                        if (outUnit != null)
                        {
                            // The clock line to the OUT_DIF unit with the same index is added
                            // directly, not through the start/end lists.
                            this.mConnectLine.AddLines(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Clock, ConnectorLabel.Clock.ToString()), outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString()), false, false, true, true);
                            ConnectorUC endCon2 = outUnit.GetConnector(ConnectorUC.ConnectorType.Input, ConnectorLabel.Input.ToString());
                            if (endCon2 != null)
                            {
                                sSIUnit.SetConnectLineData(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Clock, ConnectorLabel.Clock.ToString()), endCon2, DiagramType.ALL, false);
                            }
                        }
                        // カウンタへのワイヤー
                        for (int cnt = 0; cnt < 8; cnt++)
                        {
                            // Bits 0 to 7 of connectedCounter name counters by hex index; each
                            // becomes a wire into that counter's AbsoluteEncoder input.
                            if ((data.connectedCounter & (1 << cnt)) != 0)
                            {
                                string cntDefName = ConstClass.UnitsDefaultName[(int)UnitsKind.Counter] + Convert.ToString(cnt, 16).ToUpper();
                                CounterUnit cntUnit = mDataMng.GetUnitData(cntDefName, false) as CounterUnit;
                                if (cntUnit != null)
                                {
                                    startCon.Add(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                                    endCon.Add(cntUnit.GetConnector(ConnectorUC.ConnectorType.Encoder, ConnectorLabel.AbsoluteEncoder.ToString()));
                                }
                            }
                        }
                    }

                    // データ入力元のIN判定
                    UInt16 data1 = BitConverter.ToUInt16(regData, (int)ssi_unit_set_arrays[index]);
                    // Bits 8 to 11 pick the data source: 1 to 12 means IN (value − 1), so 0x0300
                    // gives IN 2; 0 and 13 to 15 add no wire.
                    int sType = (data1 & 0x0F00) >> 8;
                    if (1 <= sType && 12 >= sType)
                    { 
                        int name = sType - 1;
                        string unitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                     ConstClass.UnitsDefaultName[(int)UnitsKind.IN],
                                     Convert.ToString(name, 16).ToUpper());
                        InUnit inUnit = (InUnit)mDataMng.GetUnitData(unitName, false);
                        if (inUnit != null)
                        {
                            startCon.Add(inUnit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                            endCon.Add(sSIUnit.GetConnector(ConnectorUC.ConnectorType.Data, ConnectorLabel.Data.ToString()));
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region 配線操作
        /// <summary>
        /// 選択ユニットを取得する
        /// </summary>
        private UnitsBaseUC GetSelectUnit(ref bool bRet)
        {
            // bRet reports whether a unit is selected.
            bRet = true;
            UnitsBaseUC unit = mDataMng.GetSelectedUnit();
            if (unit == null)
            {
                bRet = false;
            }
            return unit;
        }

        /// <summary>
        /// ペースト可能かチェックする
        /// </summary>
        private int ChkPastePossible(UnitsBaseUC unit)
        {
            // Zero allows the paste. Only OUT_DIF, counter and IN units run their own check, and
            // CircuitPBPaste blocks on any non-zero result.
            int ret = 0;
            if (UnitsKind.OUT_DIF == unit.MyKind)
            {
                ret = ((OutUnit)unit).ChkPastePossible();
            }
            else if (UnitsKind.Counter == unit.MyKind)
            {
                ret = ((CounterUnit)unit).ChkPastePossible();
            }
            else if (UnitsKind.IN == unit.MyKind)
            {
                ret = ((InUnit)unit).ChkPastePossible();
            }
            return ret;
        }

        /// <summary>
        /// 選択中の配線を削除する
        /// </summary>
        /// <returns>削除した配線数</returns>
        protected override int DeleteSelectedConnectLine(bool refreshFg)
        {
            // The wait cursor appears only for refreshing deletes that have selected lines.
            if (refreshFg)
            {
                if (0 < mConnectLine.ConnectLines.Count(x => x.selected))
                {
                    Cursor.Current = Cursors.WaitCursor;
                }
            }
            List<ConnectorUC> start;
            List<ConnectorUC> end;
            // Removes all selected lines and returns how many; start and end list the removed
            // pairs by index.
            int removeCount = mConnectLine.RemoveLines(out start, out end, false);
            mConnectLine.ReCrossPoint();
            mConnectLine.AllSelectedReset();
            // Undoes each removed wire's side effects: IN-to-SSI encoder setting, SSI-to-counter
            // link, the end unit's connection data and Y device bits.
            for (int i = 0; i < end.Count; i++)
            {
                UnitsBaseUC endUnit = end[i].Parent as UnitsBaseUC;
                if (endUnit != null)
                {
                    UnitsBaseUC startUnit = start[i].Parent as UnitsBaseUC;
                    if (startUnit != null)
                    {
                        if (endUnit.MyKind == UnitsKind.SSI)
                        {
                            InUnit inUnit = startUnit as InUnit;
                            if (inUnit != null)
                            {
                                inUnit.SSIEncoderConnectedSetting(true, endUnit.MyAD);
                            }
                        }
                        else if (startUnit.MyKind == UnitsKind.SSI && endUnit.MyKind == UnitsKind.Counter)
                        {
                            SSIUnit ssiUnit = startUnit as SSIUnit;
                            if (ssiUnit != null)
                            {
                                ssiUnit.SetConnectedCounterData(endUnit.MyAD, true);
                            }
                        }
                    }
                    endUnit.SetConnectLineData(start[i], end[i], DiagramType.ALL, true);
                    UnitsBaseUC yStartUnit = start[i].Parent as UnitsBaseUC;
                    if (yStartUnit != null && yStartUnit.MyKind == UnitsKind.Y)
                    {
                        YUnit yUnit = yStartUnit as YUnit;
                        if (yUnit != null)
                        {
                            SetYDevice(yUnit, endUnit, end[i], true);
                        }
                    }
                }
            }
            // With refreshFg false, as UpdateUnit passes, no repaint or image-map refresh happens
            // here.
            if (refreshFg)
            {
                this.Refresh();
                Cursor.Current = Cursors.Default;
                this.CallImageMapRefreshRequestNotify();
            }
            return removeCount;
        }

        /// <summary>
        /// Yデバイス情報を更新する
        /// </summary>
        /// <returns>更新したビット</returns>
        private ushort SetYDevice(YUnit y_unit, UnitsBaseUC connectedUnit, ConnectorUC connectedCon, bool resetFlg = false)
        {
            // Returns the last bit written; unit kinds other than counter and logic write nothing
            // and return 0.
            ushort bitData = 0;
            Y_DeviceDataKind[] inputKinds = { Y_DeviceDataKind.Input0, Y_DeviceDataKind.Input1 };
            Y_DeviceDataKind[] latchKinds = { Y_DeviceDataKind.Latch0, Y_DeviceDataKind.Latch1 };
            switch (connectedUnit.MyKind)
            {
                case UnitsKind.Counter:
                    CounterUnit counterUnit = connectedUnit as CounterUnit;
                    if (counterUnit != null)
                    {
                        // Each counter owns two bits: Input0/Latch0 at bit 2 × AD and
                        // Input1/Latch1 at 2 × AD + 1, and regIdx = AD / 8 picks the register.
                        // Counter 3 on Input1 gives bit 7 (0x0080) in the Input0 register of Y 16
                        // + Y AD.
                        int bitPos = counterUnit.MyAD * 2;
                        int regIdx = counterUnit.MyAD / 8;
                        // The connector's Name must parse as a ConnectorLabel; Enum.Parse throws
                        // otherwise.
                        ConnectorLabel label = (ConnectorLabel)Enum.Parse(typeof(ConnectorLabel), connectedCon.Name);
                        switch (label)
                        {
                            case ConnectorLabel.Input0:
                                bitData = (ushort)(1 << bitPos);
                                mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), inputKinds[regIdx], bitData, resetFlg);
                                break;
                            case ConnectorLabel.Input1:
                                bitData = (ushort)(1 << (bitPos + 1));
                                mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), inputKinds[regIdx], bitData, resetFlg);
                                break;
                            case ConnectorLabel.Latch0:
                                bitData = (ushort)(1 << bitPos);
                                mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), latchKinds[regIdx], bitData, resetFlg);
                                // For 32-bit counters Latch0 also sets the Latch1 bit of the same
                                // counter.
                                if (counterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed || counterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                {
                                    bitData = (ushort)(1 << (bitPos + 1));
                                    mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), latchKinds[regIdx], bitData, resetFlg);
                                }
                                break;
                            case ConnectorLabel.Latch1:
                                bitData = (ushort)(1 << (bitPos + 1));
                                mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), latchKinds[regIdx], bitData, resetFlg);
                                break;
                        }
                    }
                    break;
                case UnitsKind.Logic_Operation:
                    LogicOperationUnit logicUnit = connectedUnit as LogicOperationUnit;
                    if (logicUnit != null)
                    {
                        // Logic units use one bit per AD in the Logic register, so AD 5 gives
                        // 0x0020.
                        bitData = (ushort)(1 << logicUnit.MyAD);
                        mDataMng.UpdateYDevice((ushort)(16 + y_unit.MyAD), Y_DeviceDataKind.Logic, bitData, resetFlg);
                        logicUnit.SetYdata(resetFlg);
                    }
                    break;
            }
            return bitData;
        }

        /// <summary>
        /// カーソル位置の配線を選択する
        /// </summary>
        /// <returns>配線を選択した場合true</returns>
        private bool ConnectLineSelecting()
        {
            if (IsMonitorMode)
            {
                return false;
            }
            bool selected = false;
            // The cursor is converted to picture-box coordinates and divided by the scale, so
            // client (300, 150) at 1.5× becomes (200, 100) in diagram units.
            Point screenPos = Cursor.Position;
            Point clientPos = CircuitPB.PointToClient(screenPos);
            ScaleInfo scale = mDataMng.NowDispScaleInfo(this);
            clientPos = new Point((int)(clientPos.X / scale.nowScale), (int)(clientPos.Y / scale.nowScale));
            ConnectLineInfo lineInfo = mConnectLine.GetCrossPointLineInfo(clientPos, null);
            // Wires into the parallel unit and SSI-to-OUT_DIF wires cannot be selected this way.
            if (lineInfo != null && lineInfo.endPosConnect.GetUnit().MyKind != UnitsKind.Parallel)
            {
                if (lineInfo.startPosConnect.GetUnit().MyKind != UnitsKind.SSI || lineInfo.endPosConnect.GetUnit().MyKind != UnitsKind.OUT_DIF)
                {
                    // Selecting a wire clears unit and connector selection first, and listeners
                    // then get a null click notification.
                    mDataMng.AllUnSelect();
                    UnselectedConnector();
                    mConnectLine.CheckSelectConnectLine(clientPos, true, false);
                    CircuitPB.Refresh();
                    if (UnitMouseClickNotify != null)
                    {
                        UnitMouseClickNotify(null, null);
                    }
                    selected = true;
                }
            }
            return selected;
        }

        /// <summary>
        /// ユニット配置時の再配線
        /// </summary>
        /// <returns>再配線に失敗した場合false</returns>
        private bool UnitArrangeReWire(UnitsBaseUC onUnit)
        {
            List<ConnectLineInfo> onUnitLines = null;
            List<ConnectLineInfo> backupLines = null;
            bool result = true;
            // Wires are rerouted only when some of them cross the new unit's area.
            bool isOnUnit = mConnectLine.CheckLineOnUnit(onUnit, out onUnitLines);
            if (isOnUnit)
            {
                Cursor.Current = Cursors.WaitCursor;
                BackupWireInfo(out backupLines);
                bool reConnected = mConnectLine.ReConnectingLines();
                if (!reConnected)
                {
                    result = false;
                    MessageBox.Show(Properties.Resources.ArrangeUnitFailedMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // On failure every wire is restored from the backup and the caller deletes the
                    // new unit.
                    RestoreWireInfo(backupLines);
                }
                ClearWidreInfo(ref backupLines);
                Cursor.Current = Cursors.Default;
            }
            return result;
        }

        /// <summary>
        /// 配線情報を退避する
        /// </summary>
        private void BackupWireInfo(out List<ConnectLineInfo> wireInfo)
        {
            wireInfo = new List<ConnectLineInfo>();
            foreach (ConnectLineInfo lineInfo in mConnectLine.ConnectLines)
            {
                // Deep copies, so rerouting the live lines cannot change the backup.
                wireInfo.Add(lineInfo.DeepCopy());
            }
        }

        /// <summary>
        /// 退避した配線情報を復元する
        /// </summary>
        private void RestoreWireInfo(List<ConnectLineInfo> wireInfo)
        {
            if (wireInfo != null)
            {
                // The live list is cleared, and each backup line is rebound to connectors of the
                // currently registered units; lines whose unit or connector is gone are dropped.
                mConnectLine.ClearConnectLines();
                foreach (ConnectLineInfo lineInfo in wireInfo)
                {
                    bool startFound = false;
                    bool endFound = false;
                    ConnectLineInfo copyInfo = lineInfo.DeepCopy();
                    bool isOutput = false;
                    // OUTPUT and OUTPUT_DIF start units are looked up with true, like the other
                    // OutputOnlyInUnit lookups in this class.
                    if (UnitsKind.OUTPUT == lineInfo.startPosConnect.MyParentKind || UnitsKind.OUTPUT_DIF == lineInfo.startPosConnect.MyParentKind)
                    {
                        isOutput = true;
                    }
                    UnitsBaseUC startUnit = DataManage.GetInstance().GetUnitData(lineInfo.startPosConnect.MyParentDefaultName, isOutput);
                    if (startUnit != null)
                    {
                        ConnectorUC.ConnectorType startType = copyInfo.startPosConnect.ConnectType;
                        string startName = copyInfo.startPosConnect.Name;
                        // The copy's connector is replaced with the live one found by type and
                        // name.
                        copyInfo.startPosConnect = startUnit.GetConnector(startType, startName);
                        if (copyInfo.startPosConnect != null)
                        {
                            startFound = true;
                        }
                    }
                    UnitsBaseUC endUnit = DataManage.GetInstance().GetUnitData(lineInfo.endPosConnect.MyParentDefaultName, false);
                    if (endUnit != null)
                    {
                        ConnectorUC.ConnectorType endType = copyInfo.endPosConnect.ConnectType;
                        string endName = copyInfo.endPosConnect.Name;
                        copyInfo.endPosConnect = endUnit.GetConnector(endType, endName);
                        if (copyInfo.endPosConnect != null)
                        {
                            endFound = true;
                        }
                    }
                    if (startFound && endFound)
                    {
                        mConnectLine.ConnectLines.Add(copyInfo);
                    }
                }
            }
        }

        /// <summary>
        /// 退避した配線情報を解放する
        /// </summary>
        private void ClearWidreInfo(ref List<ConnectLineInfo> wireInfo)
        {
            if (wireInfo != null)
            {
                // Inner tables are cleared item by item before removal; the ref parameter is set
                // to null so the caller's variable is reset.
                for (int cnt = wireInfo.Count - 1; cnt >= 0; cnt--)
                {
                    wireInfo[cnt].ClearInnerTable();
                    wireInfo.Remove(wireInfo[cnt]);
                }
                wireInfo.Clear();
                wireInfo = null;
            }
        }

        /// <summary>
        /// パラレルユニットの入力配線を再設定する
        /// </summary>
        /// <returns>配線した数</returns>
        private int SetConnectLine(ParallelUnit unit)
        {
            int connectCount = 0;
            if (unit != null)
            {
                List<ConnectorUC> startCon = new List<ConnectorUC>();
                List<ConnectorUC> endCon = new List<ConnectorUC>();
                mConnectLine.AllUnSelect();
                // 既存の入力配線を削除
                foreach (KeyValuePair<string, ConnectorUC> pair in unit.Connector)
                {
                    // All existing input wires of the parallel unit are removed first.
                    if (pair.Value.ConnectType == ConnectorUC.ConnectorType.Input)
                    {
                        mConnectLine.RemoveLines(pair.Value, DiagramType.ALL);
                    }
                }
                // INユニットからの配線を作成
                int inIndex = 0;
                foreach (KeyValuePair<string, ConnectorUC> pair in unit.Connector)
                {
                    if (pair.Value.ConnectType == ConnectorUC.ConnectorType.Input)
                    {
                        // inIndex counts every Input connector, visible or not, so the n-th input
                        // pairs with IN n and hidden inputs get no wire.
                        if (pair.Value.ConnectorVisible)
                        {
                            string inUnitName = string.Format(FORMAT_TWO_STR_WITH_SPACE,
                                                              ConstClass.UnitsDefaultName[(int)UnitsKind.IN],
                                                              Convert.ToString(inIndex, 16).ToUpper());
                            startCon.Add(mDataMng.GetConnector(DiagramType.ALL, inUnitName, ConnectorUC.ConnectorType.Output, ConnectorLabel.Output.ToString()));
                            endCon.Add(pair.Value);
                        }
                        inIndex++;
                    }
                }
                connectCount = 0;
                for (int i = 0; i < startCon.Count; i++)
                {
                    // Stops at the first failed add, so the return value counts only the lines
                    // created before it.
                    bool added = mConnectLine.AddLines(startCon[i], endCon[i], false, false, true, true);
                    if (!added)
                    {
                        break;
                    }
                    connectCount++;
                }
                CircuitPB.Refresh();
            }
            return connectCount;
        }

        /// <summary>
        /// フォント設定を取得する
        /// </summary>
        private void SetFontConfig()
        {
            mDataMng.GetFontConfig(FontPointConfig.unitFont);
        }
        #endregion

        #region コピー/ペースト
        /// <summary>
        /// 図面枠にドロップされた時の動作
        /// </summary>
        /// <param name="data"></param>
        private void AddUnitByDataObject(IDataObject data)
        {
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            UserLibFile tempUserLibFile;
            tempUserLibFile = new UserLibFile();

            Type format = typeof(DragDropData);
            // Only DragDropData payloads are accepted; anything else beeps and shows an error.
            if (data.GetDataPresent(format))
            {
                object obj = data.GetData(format.FullName, true);
                DragDropData dragDropData = obj as DragDropData;
                if (dragDropData != null)
                {
                    UnitsKind unitKind = dragDropData.UnitKind;
                    List<UnitValues> unitValuesList = new List<UnitValues>();
                    CounterKind counterKind = CounterKind.CounterTimer16bit_signed;
                    List<ConnectLinePasteInfo> counterConnectLineInfoList = new List<ConnectLinePasteInfo>();
                    List<ConnectLinePasteInfo> selfConnectLines = new List<ConnectLinePasteInfo>();
                    List<CommentInfoData> commentList = new List<CommentInfoData>();

                    // ユーザーライブラリのタブが選択されている時
                    int activeTab = mainFrame.GetActiveTabForUnitSelWindow();
                    // Tab 2 of the unit selection window is the user-library tab; its selected
                    // file supplies the counter kind, values, wires and comments.
                    if (2 == activeTab)
                    {
                        tempUserLibFile = mainFrame.UserLibrary.GetSelectNodeInfoForUserLib();

                        // A version mismatch aborts with a message and clears the drop indicator.
                        if (0 != VersionManage.CheckVersion(tempUserLibFile.header.upVer, tempUserLibFile.header.lowVer))
                        {
                            MessageBox.Show(Properties.Resources.UserLibVersionMissmatchErrMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            CircuitPB_DragLeave(this, new EventArgs());
                            return;
                        }
                        counterKind = tempUserLibFile.data.counterKind;
                        unitValuesList = tempUserLibFile.data.unitDetailList;
                        counterConnectLineInfoList = tempUserLibFile.data.connectLinePasteInfoList;
                        selfConnectLines = tempUserLibFile.data.selfConnectLineInfoList;
                        commentList = tempUserLibFile.data.commentList;
                    }
                    else
                    {
                        // カウンタ種別をノード名称から決定する
                        if (UnitsKind.Counter == unitKind)
                        {
                            counterKind = CounterKind.CounterTimer16bit_signed;
                            
                            // Otherwise the counter kind is the first one whose CounterNodeName
                            // entry equals the dragged node's name.
                            for (; (short)counterKind < ConstClass.CounterNodeName.Length; counterKind++)
                            {
                                // 引数で渡ってくるそれぞれのノードの名称と比較
                                if (ConstClass.CounterNodeName[(short)counterKind].Equals(dragDropData.NodeName))
                                {
                                    break;
                                }
                            }
                        }
                    }

                    bool flg = mainFrame != null ? mainFrame.setUndo(string.Empty, 0, string.Empty, 0) : false;
                    // This diagram's display scale is made current for the add, and the previous
                    // scale is restored afterward.
                    ScaleInfo backupInfo = mDataMng.NowDispScaleInfo(null);
                    mDataMng.SetNowDispScaleInfo(mDataMng.NowDispScaleInfo(this));
                    bool chk = this.AddUnit(unitKind, unitValuesList, counterKind, counterConnectLineInfoList, selfConnectLines, commentList);
                    mDataMng.SetNowDispScaleInfo(backupInfo);
                    if (flg)
                    {
                        mainFrame.setRedo(!chk, string.Empty, 0, string.Empty, 0);
                    }
                }
                else
                {
                    // A DragDropData format whose object is not a DragDropData only beeps.
                    System.Media.SystemSounds.Beep.Play();
                }
            }
            else
            {
                System.Media.SystemSounds.Beep.Play();
                MessageBox.Show(this, Properties.Resources.DragDrop_IncorrectDataMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// ドロップで有効になるエフェクトを調べる
        /// </summary>
        private DragDropEffects GetDragDropEffect(IDataObject data)
        {
            DragDropEffects ret = DragDropEffects.None;
            try
            {
                Type format = typeof(DragDropData);
                // Only DragDropData allows Copy; watch-item and counter-kind data are refused, as
                // is everything else.
                if (data.GetDataPresent(format))
                {
                    ret = DragDropEffects.Copy;
                }
                else if (data.GetDataPresent(typeof(AddableWatchItemData)) || data.GetDataPresent(typeof(AddableCounterKindData)))
                {
                    ret = DragDropEffects.None;
                }
                else
                {
                    ret = DragDropEffects.None;
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e.Message);
            }
            return ret;
        }

        /// <summary>
        /// 機器の配置位置を表示し、エフェクトを調べる
        /// </summary>
        private DragDropEffects GetUnitArrangement(IDataObject data)
        {
            DragDropEffects ret = DragDropEffects.None;
            try
            {
                Type format = typeof(DragDropData);

                // Placement is offered only while monitoring is stopped.
                bool ModeChk = WindowManager.GetInstance().MainFrame.NowMonitorMode.Equals(MonitorMode.Stop);

                if (data.GetDataPresent(format) && ModeChk != false)
                {
                    object obj = data.GetData(format.FullName, true);
                    DragDropData dragDropData = obj as DragDropData;
                    if (dragDropData != null)
                    {
                        UnitsKind unitKind = dragDropData.UnitKind;
                        // Copy is set for any DragDropData; kinds without a placement case reset
                        // it to None.
                        ret = DragDropEffects.Copy;

                        // 配置位置を表示する線を描く
                        switch (unitKind)
                        {
                            case UnitsKind.SSI:
                                Size curSSISize = mDataMng.UnitSetSize((int)unitKind);
                                List<Point> ssiPoses = mUnitsPosition[unitKind.ToString()];
                                int findSSIIdx = 0;

                                // The indicator goes to the first free slot that has a position.
                                // If no slot is free, the old indicator state stays and the effect
                                // remains Copy.
                                for (findSSIIdx = 0; findSSIIdx < mSSIUnitVisible.Length; findSSIIdx++)
                                {
                                    if (mSSIUnitVisible[findSSIIdx].Equals(false))
                                    {
                                        if (ssiPoses.Count <= findSSIIdx)
                                        {
                                            break;
                                        }
                                        // Layer 1 for SSI, parallel and logic, 2 for counters;
                                        // DrawCircuit draws any value from 0 to 4 the same way.
                                        mNextArrangeLayerNo = 1;
                                        // X is shifted 20 to the right of the slot, and the slot's
                                        // Y is kept.
                                        mNextArrangePos = new Point(ssiPoses[findSSIIdx].X + 20, ssiPoses[findSSIIdx].Y);
                                        mNextArrangeSize = curSSISize;
                                        this.CircuitPB.Refresh();
                                        break;
                                    }
                                }
                                break;
                            case UnitsKind.Parallel:
                                List<Point> parallelPoses = mUnitsPosition[unitKind.ToString()];
                                mNextArrangeLayerNo = 1;
                                mNextArrangePos = new Point(parallelPoses[0].X + 20, parallelPoses[0].Y);
                                mNextArrangeSize = mDataMng.UnitSetSize((int)unitKind);
                                this.CircuitPB.Refresh();
                                break;
                            case UnitsKind.Counter:
                                Size curCounterSize;
                                if (dragDropData.NodeName.Equals(Properties.Resources.UnitSelectName_Counter_32_unsigned) || dragDropData.NodeName.Equals(Properties.Resources.UnitSelectName_Counter_32_signed))
                                {
                                    // 32-bit counter nodes use the larger size, the same size
                                    // AddUnitForCounter gives them.
                                    curCounterSize = mDataMng.Counter32bitSize;
                                }
                                else
                                {
                                    curCounterSize = mDataMng.UnitSetSize((int)unitKind);
                                }
                                List<Point> counterPoses = mUnitsPosition[unitKind.ToString()];
                                int findCounterIdx = 0;

                                for (findCounterIdx = 0; findCounterIdx < mCounterUnitVisible.Length; findCounterIdx++)
                                {
                                    if (mCounterUnitVisible[findCounterIdx].Equals(false))
                                    {
                                        if (counterPoses.Count <= findCounterIdx)
                                        {
                                            break;
                                        }
                                        mNextArrangeLayerNo = 2;
                                        mNextArrangePos = new Point(counterPoses[findCounterIdx].X + 20, counterPoses[findCounterIdx].Y);
                                        mNextArrangeSize = curCounterSize;
                                        this.CircuitPB.Refresh();
                                        break;
                                    }
                                }
                                break;
                            case UnitsKind.Logic_Operation:
                                List<Point> logicPoses = mUnitsPosition[unitKind.ToString()];
                                int logicCounterIdx = 0;

                                for (logicCounterIdx = 0; logicCounterIdx < mLogicUnitVisible.Length; logicCounterIdx++)
                                {
                                    if (mLogicUnitVisible[logicCounterIdx].Equals(false))
                                    {
                                        if (logicPoses.Count <= logicCounterIdx)
                                        {
                                            break;
                                        }
                                        mNextArrangeLayerNo = 1;
                                        mNextArrangePos = new Point(logicPoses[logicCounterIdx].X + 20, logicPoses[logicCounterIdx].Y);
                                        mNextArrangeSize = mDataMng.UnitSetSize((int)unitKind);
                                        this.CircuitPB.Refresh();
                                        break;
                                    }
                                }
                                break;
                            default:
                                ret = DragDropEffects.None;
                                break;
                        }
                    }
                    else
                    {
                        ret = DragDropEffects.None;
                    }
                }
                else
                {
                    ret = DragDropEffects.None;
                }
            }
            catch(Exception)
            {
                // Any exception disables the drop.
                ret = DragDropEffects.None;
            }
            return ret;
        }

        /// <summary>
        /// 配置位置表示をクリアする
        /// </summary>
        private void ClearUnitArrangement()
        {
            // -1 hides the indicator in DrawCircuit.
            mNextArrangeLayerNo = -1;
            this.CircuitPB.Refresh();
        }
        #endregion

        #region コメント
        /// <summary>
        /// フォームにコメントを生成できるかを返す
        /// 引数の情報により、登録できるコメントデータ数/容量を確認します。
        /// </summary>
        /// <param name="addCommentList"></param>
        /// <param name="updateUnit"></param>
        /// <param name="createCommentFg"></param>
        /// <returns></returns>
        private bool CanCreateComment(List<CommentInfoData> addCommentList, UnitsBaseUC updateUnit, out bool createCommentFg)
        {
            // Yes by default, so passing both checks returns true.
            DialogResult dr = DialogResult.Yes;//ユーザの選択結果

            // Existing comments are counted only for a counter target; a new unit or another kind
            // counts as zero.
            List<CommentPartsUC> counterCommentList = new List<CommentPartsUC>();
            int addCount = 0, profCount = 0;

            createCommentFg = true;

            if (addCommentList != null)
            {
                addCount = addCommentList.Count;
            }
            if(updateUnit != null && updateUnit is CounterUnit)
            {
                counterCommentList = mDataMng.GetCommentListForFormKind(mDataMng.GetFormKind(updateUnit));
                if (counterCommentList != null)
                {
                    profCount = counterCommentList.Count;
                }
            }
            // The count check runs first, and the size check only if the count passes.
            bool ret = CommentPartsUC.CheckCommentCount(addCount, profCount, false);
            if (!ret)
            {
                dr = MessageBox.Show(Properties.Resources.MaxCommentDataCountWarningMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Yes continues without comments; No makes the method return false.
                createCommentFg = false;
            }
            else
            {
                // The byte sizes of the new and existing lists are checked against
                // CommentPartsUC's limit.
                uint addSize = DataManage.GetInstance().GetCommentDataSize(addCommentList, false);
                uint prefSize = DataManage.GetInstance().GetCommentDataSize(counterCommentList, false);
                bool chk = CommentPartsUC.CheckCommentSize(addSize, prefSize, false);
                if (!chk)
                {
                    dr = MessageBox.Show(Properties.Resources.MaxCommentDataSizeWarningMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    createCommentFg = false;
                }
            }
            if (DialogResult.No == dr)
            {
                return false;
            }

            return true;
        }
        #endregion

        /// <summary>
        /// [START]選択時処理を行う
        /// </summary>
        private void ProcessLogicAnalyzer()
        {
            UnitsBaseUC unit;
            bool bResult = false;

            // Values used when the user answers No: SYNC type, id 0 and the no-context-menu start
            // id.
            uint type = (uint)UnitsKind.SYNC;
            uint id = 0;
            LOGIC_ANALYZER_START_ID start_id = LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_NO;

            DialogResult dr = MessageBox.Show(Properties.Resources.LogicAnalyzerStartMsg, ConstClass.APPLICATION_NAME,
            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                // On Yes a selected unit is required, and its kind and AD become the start
                // parameters.
                unit = GetSelectUnit(ref bResult);
                if (bResult == false)
                {
                    MessageBox.Show(Properties.Resources.LogicAnalyzerStartErrMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                type = (uint)unit.MyKind;
                id = (uint)unit.MyAD;
                start_id = LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_YES;

            }
            // A new manager for every start, built from the app mode and IO number held by this
            // control.
            LogicAnalyzerMng logicAnalyzer = new LogicAnalyzerMng(mAppMode, m_IONumber, this);

            logicAnalyzer.Initialize(start_id, type, id);
            logicAnalyzer.StartLogicAnalyzer();
        }

        /// <summary>
        /// ユーザーアドレス設定パネルを表示する
        /// </summary>
        private void DisplayUserAddressSetting(Button btn)
        {
            if (btn != null)
            {
                OutUnit outUnit = btn.Parent as OutUnit;
                if (outUnit != null)
                {
                    // The button's location is relative to its OutUnit, so it is converted to
                    // screen and then to mUnitPanel coordinates, where the shared panel lives.
                    Point screenPos = outUnit.PointToScreen(btn.Location);
                    Point clientPos = mUnitPanel.PointToClient(screenPos);
                    mUserAddressSetting.Show(btn, clientPos, outUnit.MyAD, outUnit.MyKind, true);
                }
            }
        }

        #region コンテキストメニュー
        /// <summary>
        /// コンテキストメニュー表示前処理
        /// </summary>
        /// <returns>表示をキャンセルする場合true</returns>
        private bool ProcessContextMenuOpening()
        {
            // Returns true to cancel the menu.
            bool cancel = false;
            // Failed validation of the focused control cancels the menu.
            if (!this.Validate())
            {
                return true;
            }
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            if (mainFrame != null)
            {
                // モニター中は表示しない
                if (mainFrame.NowMonitorMode == MonitorMode.Start || mainFrame.NowMonitorMode == MonitorMode.Pause)
                {
                    cancel = true;
                    return cancel;
                }
            }
            // A selected comment that cannot give up focus also cancels.
            CommentPartsUC selectedComment = mDataMng.GetSelectedCommentPartsUC();
            if (selectedComment != null && !selectedComment.CanLeave())
            {
                cancel = true;
                return cancel;
            }
            ContextMenuOn = true;
            Point screenPos = Cursor.Position;
            Point clientPos = CircuitPB.PointToClient(screenPos);
            // The unscaled picture-box position is stored for later menu commands; the scaled copy
            // below is used for hit testing.
            mClickPos = clientPos;
            ScaleInfo scale = mDataMng.NowDispScaleInfo(this);
            clientPos = new Point((int)(clientPos.X / scale.nowScale), (int)(clientPos.Y / scale.nowScale));
            ConnectLineInfo lineInfo = mConnectLine.GetCrossPointLineInfo(clientPos, null);
            // Away from any wire, the normal menu is shown and every selection is cleared.
            if (lineInfo == null)
            {
                UpdateContextMenuVisibleAndEnable(false);
                CircuitPB.Focus();
                UnselectedAll(true);
                CircuitPB.Refresh();
            }
            else if (mToolTipLines == null)
            {
                // 配線の一覧をメニューに表示する
                mToolTipLines = mConnectLine.GetSelectConnectLine(clientPos);
                // Over wires, the menu is rebuilt with one item per wire under the cursor, each
                // with a delete sub-item unless it is a fixed wire.
                contextMenuStrip1.Items.Clear();
                for (int i = 0; i < mToolTipLines.Count; i++)
                {
                    string label = CreateToolTipLabel(mToolTipLines[i].startPosConnect, mToolTipLines[i].endPosConnect);
                    ToolStripMenuItem lineItem = new ToolStripMenuItem(label);
                    lineItem.MouseEnter += new EventHandler(toolStripMenuItem_MouseEnter);
                    if (!mToolTipLines[i].fixedWire)
                    {
                        ToolStripMenuItem deleteItem = new ToolStripMenuItem(Properties.Resources.ContextMenuItem_LineDelete, null, new EventHandler(toolStripMenuItem_ConnectLineDelete_Click));
                        lineItem.DropDownItems.Add(deleteItem);
                    }
                    contextMenuStrip1.Items.Add(lineItem);
                }
                // The first wire is preselected, so the arrow keys start from it.
                contextMenuStrip1.Items[0].Select();
                UpdateContextMenuVisibleAndEnable(true);
                CircuitPB.Focus();
                UnselectedConnector();
                mDataMng.AllUnSelect();
                mConnectLine.CheckSelectConnectLine(clientPos, false, true);
                this.Cursor = Cursors.Default;
                CircuitPB.Refresh();
                CircuitPB.Focus();
                if (UnitMouseClickNotify != null)
                {
                    UnitMouseClickNotify(null, null);
                }
            }
            else
            {
                // When mToolTipLines is already set, this opening is cancelled.
                cancel = true;
            }
            return cancel;
        }

        /// <summary>
        /// コンテキストメニューで選択した配線の選択状態を解除する
        /// </summary>
        private void UnSelectToolTipLine()
        {
            if (mToolTipLines != null)
            {
                // mToolTipSelectedLine keeps the first selected listed wire; for a fixed wire the
                // diagram selection is cleared as well.
                mToolTipSelectedLine = null;
                for (int i = 0; i < mToolTipLines.Count; i++)
                {
                    ConnectLineInfo lineInfo = mToolTipLines[i];
                    if (lineInfo.selected)
                    {
                        mToolTipSelectedLine = lineInfo;
                        if (!lineInfo.fixedWire)
                        {
                            break;
                        }
                        mConnectLine.AllUnSelect();
                        CircuitPB.Refresh();
                        break;
                    }
                }
                ResetCommentContextMenuStrip();
            }
            // Reset so the next opening builds the wire list again.
            mToolTipLines = null;
            ContextMenuOn = false;
        }
        #endregion

        /// <summary>
        /// CustomPanelのイベントマウスクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        public bool CustomPanelMouseClick(object sender)
        {
            // Returns the validation status of the active text box, or false when no text box is
            // involved.
            bool checkTo = false;
            UnitsBaseUC parentUnit = null;
            CustumTextBox childControl = null;

            Type senderType = null;
            // カスタムパネルのSender
            if (sender != null)
            {
                senderType = sender.GetType();
            }

            // Three cases by active control: an SSI unit or settings panel that may hold a text
            // box, a comment, or anything else.
            if (this.ActiveControl != null)
            {
                if (this.ActiveControl.GetType() == typeof(SSIUnit) || 
                    this.ActiveControl.GetType() == typeof(DataFrameSetting) ||
                    this.ActiveControl.GetType() == typeof(UserAddressSetting) )
                {
                    parentUnit = (UnitsBaseUC)this.ActiveControl;
                    if (parentUnit.ActiveControl != null && parentUnit.ActiveControl.GetType() == typeof(CustumTextBox))
                    {
                        childControl = (CustumTextBox)parentUnit.ActiveControl;
                    }
                }
                else if (this.ActiveControl.GetType() == typeof(CommentPartsUC))
                {
                    CommentPartsUC commentUnit = this.ActiveControl as CommentPartsUC;
                    // A comment that can lose focus hands it to the picture box and the click may
                    // select a wire; otherwise the comment stays selected and true is returned.
                    if (commentUnit.CanLeave())
                    {
                        CircuitPB.Focus();
                        this.ConnectLineSelecting();
                        return checkTo;
                    }
                    else
                    {
                        this.ActiveControl = null;
                        commentUnit.Select = true;
                        return true;
                    }
                }
            }

            if (parentUnit != null)
            {
                if (childControl != null)
                {
                    // TabStop is off while ActiveControl is cleared and then restored; the text
                    // box becomes active again only when AltKeyFlg is set.
                    childControl.TabStop = false;
                }
                parentUnit.ActiveControl = null;
                if (childControl != null)
                {
                    if (childControl.GetType() == typeof(CustumTextBox))
                    {
                        if (childControl.AltKeyFlg)
                        {
                            parentUnit.ActiveControl = childControl;
                        }
                    }
                    else
                    {
                        parentUnit.ActiveControl = childControl;
                    }
                }
                if (childControl != null)
                {
                    childControl.TabStop = true;
                }
            }

            // テキストボックスの入力値が正しい場合
            if ( childControl != null && childControl.ValidationStatus)
            {
                // テキストボックスの値確認
                childControl.Focus();
                // TabStop is switched off and on again after focusing; the result is the text
                // box's validation status.
                childControl.TabStop = false;
                childControl.TabStop = true;
                checkTo = childControl.ValidationStatus;
            }
            // テキストボックスの入力値が正しくない場合
            else if (childControl != null && !childControl.ValidationStatus)
            {
                childControl.TabStop = false;
                childControl.TabStop = true;
                // Clicks whose sender is DataFrameSetting, UserAddressSetting or MainFrame leave
                // focus alone; other non-null senders move focus to the picture box and try to
                // select a wire.
                if (senderType != null &&
                    senderType != typeof(DataFrameSetting)  && 
                    senderType != typeof(UserAddressSetting) && 
                    senderType != typeof(MainFrame)
                    )
                {
                    this.ActiveControl = null;
                    CircuitPB.Focus();
                    this.ConnectLineSelecting();
                }
                checkTo = childControl.ValidationStatus;
            }
            else
            {
                // Senderがない場合は通過シナリオ
                if (senderType != null &&
                    senderType != typeof(DataFrameSetting)   && 
                    senderType != typeof(UserAddressSetting) &&
                    senderType != typeof(MainFrame)
                    )
                {
                    this.ActiveControl = null;
                    CircuitPB.Focus();
                    // When no wire lies under the cursor, all selection is cleared while the
                    // pending connector is kept.
                    if (!this.ConnectLineSelecting())
                    {
                        this.UnselectedAll(false);
                    }
                }
            }
            return checkTo;
        }

        #region プロパティパネル(通常、共通ウォッチユニット)
        /// <summary>
        /// 回路表示を再描画する
        /// </summary>
        public void RefreshPB()
        {
            CircuitPB.Refresh();
        }

        /// <summary>
        /// 指定のユニットを画面中央にスクロールする
        /// タイトル名がフォームにあるかを探索 
        /// </summary>
        public void CenterScroll(string unitName)
        {
            // Looks the unit up by title name, not by default name.
            UnitsBaseUC unit = mDataMng.GetUnitData4TitleName(unitName);
            if (unit != null)
            {
                CenterScroll(unit);
            }                
        }

        /// <summary>
        /// 選択状態を全て解除する
        /// </summary>
        protected override void UnselectedAll(bool conUnSelectFg)
        {
            mConnectLine.AllUnSelect();
            mDataMng.AllUnSelect();

            // true also clears the pending connector.
            if (conUnSelectFg)
            {
                UnselectedConnector();
            }
            
            mDataMng.UnselectedCommentAll();
            CircuitPB.Refresh();

            if (UnitMouseClickNotify != null)
            {
                UnitMouseClickNotify(null, null);
            }
        }

        /// <summary>
        /// フォームから引数のユニットを解放する
        /// </summary>
        /// <param name="obj">解放するユニット</param>
        public void RemoveUnit(UnitsBaseUC obj)
        {
            if (obj != null)
            {
                MainFrame frm = WindowManager.GetInstance().MainFrame;
                // The undo point is taken first; wires are removed, then the block, and only then
                // is the redo point recorded.
                bool flg = frm != null ? frm.setUndo(string.Empty, 0, string.Empty, 0) : false;

                // フォームから配線削除
                RemoveConnectLine(obj);
                // フォームから機器削除
                RemoveBlock(obj);

                if (flg)
                {
                    frm.setRedo(string.Empty, 0, string.Empty, 0);
                }

                //フォームの再描画
                this.Refresh();

                // イメージマップリフレッシュ要求フラグ
                this.CallImageMapRefreshRequestNotify();
            }
        }
        #endregion

        /// <summary>
        /// ユーザーブロック発行
        /// </summary>
        /// <param name="unitBase"></param>
        public void RegisterUserBlock(UnitsBaseUC unitBase)
        {
            CmnDlg cmndlg = new CmnDlg(CmnDlg.DIALOG_KIND_USERLIB);
            DialogResult dr;
            string inputSelPath = "";
            UserLibFile data = new UserLibFile();
            // A null unit returns before any dialog opens.
            if (unitBase == null)
            {
                return;
            }

            dr = cmndlg.ShowSaveDialog(Properties.Resources.UserBlockSaveFileDlgTitle, Properties.Resources.UserBlockFileExtention,
                                                string.Empty, ref inputSelPath);
            if (DialogResult.OK == dr)
            {
                // The file holds the same data as a copy, including the unit's wires from
                // mConnectLine.
                data = mDataMng.CreateUnitPasteData(unitBase, this.mConnectLine);

                // メーカー作成のブロックファイルは作成者区分を明記する
                if (ConstClass.VALUE_ON == ConfigurationManager.AppSettings[ConstClass.MAKER_LIB_CREATE_MODE])
                {
                    // creatorKind is 1 only when the MAKER_LIB_CREATE_MODE app setting equals
                    // VALUE_ON; otherwise 0.
                    data.header.creatorKind = 1;
                }
                else
                { 
                    data.header.creatorKind = 0;
                }

                using (FileIOManage manager = new FileIOManage())
                {
                    // A non-zero result means the write failed; it is logged and shown to the
                    // user.
                    Int32 Res = FileIOManage.WriteXmlSerialFile<UserLibFile>(inputSelPath, data);
                    if (Res != 0)
                    {
                        // ファイル保存エラー
                        Logger.Warn(Properties.Resources.InputFileSaveErr);
                        MessageBox.Show(Properties.Resources.InputFileSaveErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        #endregion
    }
}
