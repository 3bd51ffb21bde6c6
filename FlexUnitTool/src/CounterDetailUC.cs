/*
 * Shows one counter's detail circuit: a scrollable, zoomable picture box holding a custom panel of
 * unit blocks, with wires drawn between the blocks' connectors. The constructor runs Init, which
 * computes the positions for every unit kind, creates the panel and the line manager, and places
 * the units through the CounterDetailDataManage instance; the Load event then adds the fixed
 * wires, and which wires it adds depends on the parent counter kind. UnitsArrange takes a register
 * byte image, user-address records and compare data, writes values into each unit, and recreates
 * wires by turning register bits into AutoConnecting calls. Interactive wiring is a two-click
 * sequence that shares mConnectStartFlg and mFirstConnectObj, and hovering a connector runs the
 * same checks to choose the cursor. SetUndoRedo and GetUndoRedo save and rebuild the scroll
 * position, size, units and wires, and OnHandleDestroyed detaches the panel handlers and disposes
 * the panel, the line manager and the data manager.
 */
using C1.Win.C1FlexGrid;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ詳細画面UCクラス
    /// </summary>
    public class CounterDetailUC : CircuitBaseUC
    {
        #region 定数

        /// <summary>
        /// (16bit)
        /// </summary>
        private const string STR_16BIT = "(16bit)";

        /// <summary>
        /// 文字列結合用(半角スペース)
        /// </summary>
        private const string FORMAT_CONNECT_TWO_STR_WITH_SPACE = "{0} {1}";

        /// <summary>
        /// 文字列結合用(アンダーバー)
        /// </summary>
        private const string FORMAT_CONNECT_THREE_STR_WITH_UNDERBAR = "{0}_{1}_{2}";

        /// <summary>
        /// 文字列結合用(アンダーバー)
        /// </summary>
        private const string FORMAT_CONNECT_THREE_STR_UNDERBAR = "{0}_{1}{2}";

        /// <summary>
        /// 「0設定」テキストボックス用文字列
        /// </summary>
        private const string AD_VALUE = "0";

        /// <summary>
        /// 下限値
        /// </summary>
        private const int LOW = 0;

        /// <summary>
        /// 上限値
        /// </summary>
        private const int HI = 1;

        #endregion

        #region フィールド

        /// <summary>
        /// カウンタベースアドレス
        /// </summary>
        private UInt16 mBaseAddress;

        /// <summary>
        /// 親カウンタユニット
        /// </summary>
        private CounterUnit mParentCounterUnit;

        /// <summary>
        /// カウンタ詳細データ管理
        /// </summary>
        private CounterDetailDataManage mCounterDataMng;

        /// <summary>
        /// カウンタ名
        /// </summary>
        private String mCounterName = "";

        /// <summary>
        /// ユニット種別毎の配置座標一覧
        /// </summary>
        private Dictionary<String, List<Point>> mCounterUnitsPosition = new Dictionary<String, List<Point>>();

        #endregion

        #region イベント

        /// <summary>
        /// モニタ終了状態変更イベントハンドラです。
        /// </summary>
        public event MonitorFinishStateChange_EventHandler MonitorFinishStateChange;

        #endregion

        #region プロパティ

        /// <summary>
        /// カウンタベースアドレスです。
        /// </summary>
        public UInt16 BaseAddress
        {
            // Assigned once, at the end of the constructor, from ConstClass.CounterBaseAddress
            // indexed by the parent's AD number. RenovateCompareUnit subtracts this value from
            // each register address to get the offset its switch compares, so a wrong base makes
            // every compare register fall through without a match.
            set
            {
                mBaseAddress = value;
            }
            get
            {
                return mBaseAddress;
            }
        }

        /// <summary>
        /// カウンタ名取得
        /// </summary>
        public String CounterName
        {
            // Fixed in the constructor from the parent unit's DefaultName and not reassigned
            // anywhere in this class. It is passed as the owner name to every AddUnit and DelUnit
            // call and to the counter/timer lookup in RenovateCamSwitchUnit.
            get
            {
                return this.mCounterName;
            }
        }

        /// <summary>
        /// 親カウンタユニットのインスタンス
        /// </summary>
        public CounterUnit ParentCounterUnit
        {
            get
            {
                return mParentCounterUnit;
            }
        }

        /// <summary>
        /// 親カウンタのＡＤ番号を取得します。
        /// </summary>
        public int ParentCounterAD
        {
            get
            {
                // Reads MyAD from the parent on every access instead of caching it. UnitsArrange
                // uses it to index its fifteen-entry base-address table for 32-bit Set/Reset
                // units, so a parent AD outside 0 to 14 throws there and the surrounding catch
                // turns the exception into a warning.
                return mParentCounterUnit.MyAD;
            }
        }

        /// <summary>
        /// カウンタ詳細データ管理クラスのインスタンスを返します。
        /// </summary>
        /// <remarks>取得のみ可能です。</remarks>
        public CounterDetailDataManage CounterDataMng
        {
            get
            {
                // Created in the constructor and set to null in OnHandleDestroyed, so a caller
                // that reads it after the handle is gone gets null.
                return mCounterDataMng;
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private CounterDetailUC()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parentUnit">カウンタユニットのインスタンス</param>
        public CounterDetailUC(CounterUnit parentUnit)
        {
            // Double buffering paints off-screen first, which avoids flicker when the circuit
            // background and every wire are redrawn on each Paint.
            DoubleBuffered = true;

            // 配置構成
            this.CircuitPB.BackColor = Color.Lavender;
            this.CircuitPB.Name = "CounterDetailPB";
            // Init, called further down, sizes the unit panel from CircuitPB's width and height as
            // they stand after these settings, so the picture box has to be configured before Init
            // runs.
            this.CircuitPB.Size = new System.Drawing.Size(3500, 2000);
            this.CircuitPB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            // Paint hands off to DrawCircuit, which draws the background, the connector dots and
            // the wires at the current zoom scale and then reports the scroll position to the
            // image map.
            this.CircuitPB.Paint += new System.Windows.Forms.PaintEventHandler(this.CounterDetailPB_Paint);
            // Keys pressed while the picture box has focus go to ProcessKeyDown with the key code
            // and the modifier state.
            this.CircuitPB.KeyDown += new System.Windows.Forms.KeyEventHandler(CounterDetailPB_KeyDown);
            // Opening can be cancelled: ProcessContextMenuOpening returns true when the menu must
            // stay closed, for example while a monitor run is started or paused, or while a
            // comment is being edited.
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // Closing the menu runs UnSelectToolTipLine, which clears the per-opening list of
            // wires under the cursor; the next Opening can only build its item list after that
            // list is cleared.
            this.contextMenuStrip1.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.contextMenuStrip1_Close);
            this.contextMenuStrip1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.contextMenuStrip1_PreviewKeyDown);
            this.toolStripMenuItem_CommentAdd.Click += new System.EventHandler(this.toolStripMenuItem_CommentAdd_Click);
            this.toolStripMenuItem_CommentPaste.Click += new System.EventHandler(this.toolStripMenuItem_CommentPaste_Click);
            this.Name = "CounterDetailUC";
            this.Size = new System.Drawing.Size(796, 428);
            this.Load += new System.EventHandler(this.CounterDetailUC_Load);
            // Scrolling and the mouse wheel both ask for the image-map rectangle to be refreshed
            // after the visible area moves.
            this.Scroll += new ScrollEventHandler(CounterDetailUC_Scroll);

            this.MouseWheel += new MouseEventHandler(CounterDetailUC_MouseWheel);

            // 値初期化
            mParentCounterUnit = parentUnit;
            // The parent must not be null, because its DefaultName, MyAD and MyCounterKind are
            // read here, in Init and in most of the methods below.
            mCounterName = mParentCounterUnit.DefaultName;
            // The data manager has to exist before Init runs, because the position table and every
            // Layout method ask it for unit counts, offset positions and block sizes.
            mCounterDataMng = new CounterDetailDataManage(mParentCounterUnit.MyAD);

            // 初期化
            Init();

            // カウンタベースアドレス値を、モニタカウンタユニットにて設定
            BaseAddress = ConstClass.CounterBaseAddress[this.mParentCounterUnit.MyAD];
        }

        /// <summary>
        /// VBCリソース解放メソッド
        /// </summary>
        /// <param name="e"></param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // Teardown order: the panel's children are removed and its click and move handlers
            // detached before the panel is disposed, then the line manager, the picture box's
            // children and the data manager are released. Each reference is set to null, so a
            // second call skips the block that already ran.
            if (mUnitPanel != null)
            {
                mUnitPanel.Controls.Clear();
                mUnitPanel.CustomPanelMouseClick -= CounterDetailUC_CustomPanelMouseClick;
                mUnitPanel.CustomPanelMouseMove -= CounterDetailUC_CustomPanelMouseMove;
                mUnitPanel.Dispose();
                mUnitPanel = null;
            }

            if (mConnectLine != null)
            {
                mConnectLine.Dispose();
                mConnectLine = null;
            }

            CircuitPB.Controls.Clear();

            if (mCounterDataMng != null)
            {
                mCounterDataMng.Dispose();
                mCounterDataMng = null;
            }

            //ディクショナリは可能な限りToString()は使わない
            if (mCounterUnitsPosition != null)
            {
                // Takes the last entry on each pass, empties its point list, then removes its key,
                // until the dictionary is empty. The field is null afterwards, so nothing that
                // reads mCounterUnitsPosition, such as the Layout methods, can run after this
                // point.
                while (mCounterUnitsPosition.Count > 0)
                {
                    KeyValuePair<String, List<Point>> dic_pair = mCounterUnitsPosition.Last();
                    if (dic_pair.Value != null)
                    {
                        while (dic_pair.Value.Count > 0)
                        {
                            Point pos = dic_pair.Value.Last();
                            dic_pair.Value.Remove(pos);
                        }
                        dic_pair.Value.Clear();
                    }
                    mCounterUnitsPosition.Remove(dic_pair.Key);
                }
                mCounterUnitsPosition.Clear();
                mCounterUnitsPosition = null;
            }
            // The base teardown runs last, after this class has released its panel, lines and
            // data.
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// 元に戻す／やり直し用構造体
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Scroll座標
            /// </summary>
            public Point mScrollPosition;
            /// <summary>
            /// サイズ
            /// </summary>
            public System.Drawing.Size mFormSize;
            /// <summary>
            /// ユニット、コネクタ管理
            /// </summary>
            public CounterDetailDataManage.UndoRedoInfo mCounterDataMng;
            /// <summary>
            /// 配線
            /// </summary>
            public List<ConnectLineInfo.UndoRedoInfo> mLineInfo;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public UndoRedoInfo()
            {
                // The line list starts empty so SetUndoRedo can append one record per wire; the
                // other fields keep their defaults until SetUndoRedo fills them.
                mLineInfo = new List<ConnectLineInfo.UndoRedoInfo>();
            }
        }

        /// <summary>
        /// Undo/Redo情報を格納します。
        /// </summary>
        public void SetUndoRedo(UndoRedoInfo undoRedo)
        {
            // AutoScrollPosition reads back as negative offsets but is assigned with positive
            // ones, so both coordinates are negated before saving, and GetUndoRedo can assign the
            // stored point directly. Example: a view scrolled 120 right and 40 down reads (-120,
            // -40) and is stored as (120, 40).
            undoRedo.mScrollPosition = this.AutoScrollPosition;
            undoRedo.mScrollPosition.X *= -1;
            undoRedo.mScrollPosition.Y *= -1;
            undoRedo.mFormSize = this.Size;
            // The unit snapshot is built from the current data manager. The wires follow in list
            // order, one record each, so GetUndoRedo rebuilds them in the same order.
            undoRedo.mCounterDataMng = new CounterDetailDataManage.UndoRedoInfo(mCounterDataMng);
            List<ConnectLineInfo> ConnectLineList = GetConnectLine.ConnectLines;
            for (int i = 0; i < ConnectLineList.Count; i++)
            {
                ConnectLineInfo.UndoRedoInfo lineInfo = new ConnectLineInfo.UndoRedoInfo(ConnectLineList[i]);
                undoRedo.mLineInfo.Add(lineInfo);
            }
        }

        /// <summary>
        /// Undo/Redo情報を元に戻します(redraw)
        /// </summary>
        public void GetUndoRedo(UndoRedoInfo undoRedo)
        {
            // The scroll position and size come back first, then the data manager restores its
            // units. The wires are rebuilt only after that, because each saved wire is resolved by
            // name against the units that exist at that moment.
            this.AutoScrollPosition = undoRedo.mScrollPosition;
            this.Size = undoRedo.mFormSize;
            mCounterDataMng.GetUndoRedo(undoRedo.mCounterDataMng, this);
            List<ConnectLineInfo> ConnectLineList = new List<ConnectLineInfo>();

            // For each saved wire, the start unit is looked up with its parent default name passed
            // as both name arguments. None of these lookups or connector searches is null-checked,
            // so every unit and connector named in the snapshot must exist after the unit restore.
            for (int i = 0; i < undoRedo.mLineInfo.Count; i++)
            {
                //更新開始コネクタ
                UnitsBaseUC startUnitsData = mCounterDataMng.GetUnitData(undoRedo.mLineInfo[i].mStartPosConnect.mParentDefaultName, undoRedo.mLineInfo[i].mStartPosConnect.mParentDefaultName, false); //現在のユニットを取得
                // When the first lookup returns an Event, the lookup is repeated with true as the
                // third argument. Event and OtherCounterEvent units are both named from
                // CounterDetailUnitsDefaultName[11] with the same index formula, so one default
                // name can belong to two units.
                if (startUnitsData.MyCounterDetailKind == CounterUnitsKind.Counter_Event)
                {
                    startUnitsData = mCounterDataMng.GetUnitData(undoRedo.mLineInfo[i].mStartPosConnect.mParentDefaultName, undoRedo.mLineInfo[i].mStartPosConnect.mParentDefaultName, true);
                }
                // The connector is found by type and name on the unit that exists now, and it
                // takes back its saved state before the new wire object is made.
                ConnectorUC start = startUnitsData.GetConnector(undoRedo.mLineInfo[i].mStartPosConnect.mConnectType, undoRedo.mLineInfo[i].mStartPosConnect.mConnectorName); //現在のユニットからコネクタを取得
                start.GetUndoRedo(undoRedo.mLineInfo[i].mStartPosConnect);  //Undoの配線情報からコネクタの状態を元に戻す
                //更新最終コネクタ
                UnitsBaseUC endUnitsData = mCounterDataMng.GetUnitData(undoRedo.mLineInfo[i].mEndPosConnect.mParentDefaultName, undoRedo.mLineInfo[i].mEndPosConnect.mParentDefaultName, false); //現在のユニットを取得
                // The end unit gets no Event retry: its lookup always passes false as the third
                // argument.
                ConnectorUC end = endUnitsData.GetConnector(undoRedo.mLineInfo[i].mEndPosConnect.mConnectType, undoRedo.mLineInfo[i].mEndPosConnect.mConnectorName);   //現在のユニットからコネクタを取得
                end.GetUndoRedo(undoRedo.mLineInfo[i].mEndPosConnect);
                //配線
                ConnectLineInfo retLine = new ConnectLineInfo(start, end, undoRedo.mLineInfo[i].mFixedWire);
                retLine.selected = undoRedo.mLineInfo[i].mSelected;
                retLine.linePonitList = DeepCopyHelper.DeepCopy<List<LinePoint>>(undoRedo.mLineInfo[i].mLinePonitList);
                ConnectLineList.Add(retLine);
            }
            // The rebuilt list replaces the line manager's list in one assignment instead of
            // having wires added one by one through AddLines.
            GetConnectLine.ConnectLines = ConnectLineList;
        }

        /// <summary>
        /// CustomPanelのMouseClickイベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <returns>
        /// false: フォーカスの移動保留
        /// </returns>
        public bool CustomPanelMouseClick(Object sender)
        {
            // Returns true in two cases: a unit text box that had focus reports a true
            // ValidationStatus, or a comment part is being edited and cannot be left. Otherwise it
            // returns false. It also decides whether the click selects a wire, clears the
            // selection, or leaves the selection alone because the sender is a MainFrame or is
            // null.
            bool result = false;
            CustumTextBox txtBox = null;
            Type senderType = null;

            if (sender != null)
            {
                senderType = sender.GetType();
            }

            if (this.ActiveControl != null)
            {
                // The check compares exact runtime types with ==, so a class derived from one of
                // these unit types does not match and is handled like any other active control.
                if (this.ActiveControl.GetType() == typeof(CounterTimer) ||
                    this.ActiveControl.GetType() == typeof(Compare2) ||
                    this.ActiveControl.GetType() == typeof(CamSwitch) ||
                    this.ActiveControl.GetType() == typeof(InputSignalEvent) ||
                    this.ActiveControl.GetType() == typeof(Input) ||
                    this.ActiveControl.GetType() == typeof(Output) ||
                    this.ActiveControl.GetType() == typeof(SetReset) ||
                    this.ActiveControl.GetType() == typeof(CamOutput) ||
                    this.ActiveControl.GetType() == typeof(Latch) ||
                    this.ActiveControl.GetType() == typeof(LatchEvent) ||
                    this.ActiveControl.GetType() == typeof(Event))
                {
                    UnitsBaseUC acUC = (UnitsBaseUC)this.ActiveControl;
                    // A CustumTextBox is remembered only when it is the unit's own active control;
                    // its ValidationStatus then decides which branch runs below.
                    if (acUC.ActiveControl != null && acUC.ActiveControl.GetType() == typeof(CustumTextBox))
                    {
                        txtBox = ((CustumTextBox)(acUC.ActiveControl));
                    }
                }
                else if(this.ActiveControl.GetType() == typeof(CommentPartsUC))
                {
                    CommentPartsUC cpUC = this.ActiveControl as CommentPartsUC;
                    // A comment part that may be left hands focus to the picture box and tries to
                    // select a wire under the cursor; the method returns false at once and skips
                    // the text box logic.
                    if (cpUC.CanLeave())
                    {
                        CircuitPB.Focus();
                        SelectConnectLine();
                        return false;
                    }
                    else
                    {
                        // A comment part still being edited keeps its selection: this control's
                        // active control is cleared, the comment is marked selected, and the
                        // method returns true.
                        this.ActiveControl = null;
                        cpUC.Select = true;
                        return true;
                    }
                }
            }
            // Focus is taken away from whichever control held it before the text box branches run;
            // a valid text box then gets focus back explicitly.
            this.ActiveControl = null;

            //テキストボックスのバリデートの成否判定
            if (txtBox != null && txtBox.ValidationStatus == true)
            {
                //カスタムパネルの処理
                txtBox.Focus();
                //サブフォーカス反転対応↓↑
                txtBox.TabStop = false;
                txtBox.TabStop = true;
                //サブフォーカス反転対応↑↓
                result = txtBox.ValidationStatus;
            }
            //テキストボックス以外の去選択
            else if (txtBox != null && txtBox.ValidationStatus == false)
            {
                //サブフォーカス反転対応↓↑
                txtBox.TabStop = false;
                txtBox.TabStop = true;
                //サブフォーカス反転対応↑↓

                if (senderType != null && senderType != typeof(MainFrame))
                {
                    CircuitPB.Focus();

                    // A selectable wire under the cursor takes priority: it is selected and both
                    // detector drop-downs close. Otherwise all wires and comments are unselected,
                    // and connector selection is kept because false is passed.
                    if (SelectConnectLine() == false)
                    {
                        UnselectedAll(false);
                    }
                    else
                    {
                        InputSignalEvent_DetectorSelectBox_Close();
                        LatchEvent_DetectorSelectBox_Close();
                    }
                }
                // In this branch ValidationStatus is false, so the method returns false even after
                // the selection update.
                result = txtBox.ValidationStatus;
            }
            else
            {
                // With no unit text box involved, the result stays false and only the selection
                // update runs, under the same sender rule as above.
                if (senderType != null && senderType != typeof(MainFrame))
                {
                    CircuitPB.Focus();

                    if (SelectConnectLine() == false)
                    {
                        UnselectedAll(false);
                    }
                    else
                    {
                        InputSignalEvent_DetectorSelectBox_Close();
                        LatchEvent_DetectorSelectBox_Close();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// モニタ開始時のユニット毎の配置処理をオーバーライドしてモニタ用の派生クラスをインスタンスして配置します。
        /// </summary>
        protected override void OnStartMonitorMode()
        {
            // カウンタ詳細では、Detectorの選択ボックスをクローズする。
            InputSignalEvent_DetectorSelectBox_Close();
            // Both detector drop-downs are closed before the monitor controller is created for
            // this detail view. base.OnStartMonitorMode runs last, so mMonitorController is
            // already set when the base method runs.
            LatchEvent_DetectorSelectBox_Close();

            // モニタコントローラを生成
            mMonitorController = new MonitorController(this, DiagramType.DETAIL, 
                mCounterDataMng, mParentCounterUnit.MyCounterKind, mParentCounterUnit.MyAD);

            // ベースクラスのオーバーライドメソッドをコール
            base.OnStartMonitorMode();
        }

        /// <summary>
        /// ユニット毎に独自処理を追加
        /// </summary>
        /// <param name="registerData">レジスタ情報</param>
        /// <param name="userAdrs">ユーザアドレス情報</param>
        /// <param name="compData">コンペア関連登録情報</param>
        /// <param name="con_stat">自動配線情報</param>
        public void UnitsArrange(Byte[] registerData, PrjUserAddress[] userAdrs, CompareInfo compData, bool[] con_stat)
        {
            //カウンタ毎のベースアドレス
            UInt16[] baseAddress = 
            { 
                0x2400, 0x2800, 0x2C00, 0x3000, 
                0x3400, 0x3800, 0x3C00, 0x4000, 
                0x4400, 0x4800, 0x4C00, 0x5000,
                0x5400, 0x5800, 0x5C00
            };

            // Any exception in the pass is logged as a warning, for example a register address
            // past the end of registerData (BitConverter.ToUInt16 rejects it) or a duplicate
            // dictionary key. Units after the failing one then keep their old values, and the
            // con_stat wiring at the end does not run.
            try
            {
                // Nothing happens before Init has created the panel or after teardown has set it
                // to null. Controls that are not units are skipped, and unit kinds without a case
                // here (inputs, latches, other-counter events, PG and CAM outputs) receive no
                // register data.
                if (this.mUnitPanel != null)
                {
                    foreach (Object obj in this.mUnitPanel.Controls)
                    {
                        UnitsBaseUC unit = obj as UnitsBaseUC;
                        if (unit != null)
                        {
                            switch (unit.MyCounterDetailKind)
                            {
                                case CounterUnitsKind.Counter_InputSignalEvent:
                                    {
                                        //入力信号イベント
                                        RenovateInputSignalEventUnit((InputSignalEvent)unit, registerData);
                                        break;
                                    }
                                case CounterUnitsKind.Counter_LatchEvent:
                                    {
                                        //内部取り込みイベント
                                        RenovateLatchEventUnit((LatchEvent)unit, registerData);
                                        break;
                                    }
                                // A counter/timer first gets its register-driven wires and values,
                                // then the user-address text boxes filled from userAdrs.
                                case CounterUnitsKind.Counter_Counter_Timer:
                                    {
                                        //カウンタ・タイマ
                                        //  カウンタ配置処理
                                        RenovateCounterTimerUnit((CounterTimer)unit, registerData);
                                        RenovateUserAddress4CounterTimer((CounterTimer)unit, userAdrs);
                                        break;
                                    }
                                // A compare unit receives its register values and its hidden
                                // compare registration from compData, then the user addresses of
                                // its two compare values.
                                case CounterUnitsKind.Counter_Compare:
                                    {
                                        //コンペアB
                                        RenovateCompareUnit((Compare2)unit, registerData, compData);
                                        RenovateUserAddress4Compare((Compare2)unit, userAdrs);
                                        break;
                                    }
                                case CounterUnitsKind.Counter_PatternGenerator:
                                    {
                                        //ﾊﾟﾀｰﾝｼﾞｪﾈﾚｰﾀ
                                        RenovatePatternGeneratorUnit((PatternGenerator)unit, registerData);
                                        break;
                                    }
                                // A CAM switch copies its limits from counter/timer 0, decodes its
                                // step registers, then fills its step user-address boxes.
                                case CounterUnitsKind.Counter_Cam_Switch:
                                    {
                                        //CAMｽｲｯﾁ
                                        RenovateCamSwitchUnit((CamSwitch)unit, registerData);
                                        RenovateUserAddress4CamSwitch((CamSwitch)unit, userAdrs);
                                        break;
                                    }
                                case CounterUnitsKind.Counter_Set_Reset:
                                    {
                                        //Set/Reset
                                        SetReset setReset = unit as SetReset;
                                        // Set/Reset wires come from the register words at the
                                        // unit's connector addresses. Each address also serves as
                                        // the byte offset of its 16-bit word in registerData, so
                                        // the array must reach past the highest address.
                                        if (setReset != null && setReset.MyConnectorAddressList != null && setReset.MyConnectorAddressList.Count > 0)
                                        {
                                            //Dictionaryに格納
                                            Dictionary<UInt16, UInt16> conData = new Dictionary<UInt16, UInt16>();
                                            for (int i = 0; i < setReset.MyConnectorAddressList.Count; i++)
                                            {
                                                // For 32-bit counters, only the words at offsets
                                                // 0xCE and 0xD0 from this counter's base are used.
                                                // Example: parent AD 2 selects base 0x2C00, so
                                                // 0x2CCE and 0x2CD0 are kept and the other addresses
                                                // skipped. Other counter kinds keep every address,
                                                // and a repeated address throws from Dictionary.Add
                                                // and ends the pass through the catch.
                                                if (this.ParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed || 
                                                    this.ParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                                                {
                                                    if (setReset.MyConnectorAddressList[i] == baseAddress[ParentCounterAD]+0xCE || 
                                                        setReset.MyConnectorAddressList[i] == baseAddress[ParentCounterAD]+0xD0)
                                                    {
                                                        conData.Add(setReset.MyConnectorAddressList[i], BitConverter.ToUInt16(registerData, setReset.MyConnectorAddressList[i]));
                                                    }
                                                }
                                                else
                                                {
                                                    conData.Add(setReset.MyConnectorAddressList[i], BitConverter.ToUInt16(registerData, setReset.MyConnectorAddressList[i]));
                                                }
                                            }
                                            // The Set/Reset unit's own CounterTimerAD decides
                                            // which compare name and which Set/Reset name the
                                            // decoded wires use.
                                            ConnectingSetReset(setReset.CounterTimerAD, conData);
                                        }
                                        break;
                                    }
                                case CounterUnitsKind.Counter_Output:
                                    {
                                        //出力
                                        Output output = unit as Output;
                                        if (output != null && output.MyConnectorAddressList != null && output.MyConnectorAddressList.Count > 0)
                                        {
                                            // Each connector address is sorted by its low byte
                                            // into one of five words. Addresses with any other low
                                            // byte are ignored, a later address with the same low
                                            // byte overwrites the earlier value, and a word with
                                            // no address stays 0, so every bit test on it fails.
                                            // Example: address 0x244C lands in ad4c.
                                            UInt16 ad06 = 0;
                                            UInt16 ad4c = 0;
                                            UInt16 ad52 = 0;
                                            UInt16 adcc = 0;
                                            UInt16 add2 = 0;
                                            foreach (UInt16 adr in output.MyConnectorAddressList)
                                            {
                                                switch (adr & 0x00FF)
                                                {
                                                    case 0x4C:
                                                        ad4c = BitConverter.ToUInt16(registerData, adr);
                                                        break;
                                                    case 0xCC:
                                                        adcc = BitConverter.ToUInt16(registerData, adr);
                                                        break;
                                                    case 0x52:
                                                        ad52 = BitConverter.ToUInt16(registerData, adr);
                                                        break;
                                                    case 0xD2:
                                                        add2 = BitConverter.ToUInt16(registerData, adr);
                                                        break;
                                                    case 0x06:
                                                        ad06 = BitConverter.ToUInt16(registerData, adr);
                                                        break;
                                                }
                                            }
                                            //出力
                                            ConnectingOutput(ad52, ad06, ad4c, adcc, add2);
                                        }
                                        break;
                                    }
                                // Each Event unit's two connector words decide which compare
                                // output or input-signal-event output feeds it.
                                case CounterUnitsKind.Counter_Event:
                                    {
                                        //イベント
                                        ConnectingOutputEvent((Event)unit, registerData);
                                        break;
                                    }
                            }
                        }
                    }
                    //出力信号と取り込みの自動配線
                    ConnectingInputSignalAndLatchEvent(con_stat);
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, not the unit being processed, and the
                // method returns normally.
                CircuitBaseUC.Logger.Warn(e.Message);
            }
        }

        /// <summary>
        /// 自動配線追加処理
        /// </summary>
        /// <param name="outUnitName">出力元ユニット名(D言語)</param>
        /// <param name="outConnLabel">出力元コネクタラベル</param>
        /// <param name="outConnType">出力元コネクタタイプ</param>
        /// <param name="inUnitName">入力先ユニット名(D言語)</param>
        /// <param name="inConnLabel">入力先コネクタラベル</param>
        /// <param name="inConnType">入力先コネクタタイプ</param>
        /// <param name="invalid">無効フラグ true:無効化 false:有効化</param>
        /// <param name="fixWireFlg">接続線固定フラグ true:変更不可 false:変更可</param>
        /// <remarks>invalid=false/fixWireFlg=false とする場合はメソッドに渡さない</remarks>
        public void AutoConnecting(string outUnitName, string outConnLabel, ConnectorUC.ConnectorType outConnType,
            string inUnitName, string inConnLabel, ConnectorUC.ConnectorType inConnType, bool invalid = false, bool fixWireFlg = false)
        {
            //出力元ユニットの取得
            UnitsBaseUC outUnit = null;
            // The third lookup argument equals invalid on both branches. The callers in this file
            // set invalid to true only for sources named from CounterDetailUnitsDefaultName[11], a
            // name that OtherCounterEvent and Event units share.
            if (invalid)
            {
                outUnit = this.mCounterDataMng.GetUnitData(outUnitName, outUnitName, invalid);
            }
            else
            {
                outUnit = this.mCounterDataMng.GetUnitData(outUnitName, outUnitName, false);
            }
            // A missing source unit is logged with its name and the method returns without
            // throwing. The target unit and both connectors below are handled the same way.
            if (outUnit == null)
            {
                CircuitBaseUC.Logger.Warn(String.Format("{0}({1})", FlexUnitTool.Properties.Resources.ObjNotFound, outUnitName));
                return;
            }
            else
            {
                //入力先ユニットの取得
                UnitsBaseUC inUnit = this.mCounterDataMng.GetUnitData(inUnitName, inUnitName, false);
                if (inUnit == null)
                {
                    CircuitBaseUC.Logger.Warn(String.Format("{0}({1})", FlexUnitTool.Properties.Resources.ObjNotFound, inUnitName));
                    return;
                }
                else
                {
                    //出力元コネクタの取得
                    ConnectorUC outCon = outUnit.GetConnector(outConnType, outConnLabel);
                    if (outCon != null)
                    {
                        //入力先コネクタの取得
                        ConnectorUC inCon = inUnit.GetConnector(inConnType, inConnLabel);
                        if (inCon != null)
                        {
                            //接続確認
                            //  出力と入力先が既に接続済みの場合
                            bool flg = this.mConnectLine.IsConnectedPair(outCon, inCon);
                            // For a new pair, the line is added with fixWireFlg. The input
                            // connector's parent, which must be a UnitsBaseUC because the cast is
                            // unchecked, then records the link with false; the removal path passes
                            // true.
                            if (!flg)
                            {
                                //配線追加
                                this.mConnectLine.AddLines(outCon, inCon, false, false, fixWireFlg, true);
                                ((UnitsBaseUC)inCon.Parent).SetConnectLineData(outCon, inCon, DiagramType.DETAIL, false);
                            }
                            else
                            {
                                //既に接続されている場合
                                CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.WiringIsOverlap);
                            }
                        }
                        else
                        {
                            CircuitBaseUC.Logger.Warn(String.Format("{0}(type={1}, label={2})",
                                FlexUnitTool.Properties.Resources.ObjNotFound, inConnType, inConnLabel));
                        }
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(String.Format("{0}(type={1}, label={2})",
                            FlexUnitTool.Properties.Resources.ObjNotFound, outConnType, outConnLabel));
                    }
                }
            }
        }

        /// <summary>
        /// 選択配線削除処理
        /// </summary>
        /// <returns>削除配線数</returns>
        public int DeleteSelectedConnectLine()
        {
            // Public form of the delete: it removes the selected wires without the redraw, cursor
            // change and image-map notice that the protected overload adds when refreshFg is true.
            return DeleteSelectedConnectLine(false);
        }

        /// <summary>
        /// 選択配線削除処理
        /// </summary>
        /// <param name="refreshFg">true:再描画する</param>
        /// <returns>削除配線数</returns>
        protected override int DeleteSelectedConnectLine(bool refreshFg)
        {
            // The wait cursor is shown only when a redraw was requested and at least one wire is
            // selected.
            if (refreshFg)
            {
                if (0 < mConnectLine.ConnectLines.Where(x => x.selected).Count())
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                }
            }

            List<ConnectorUC> outCons;
            List<ConnectorUC> inCons;
            // RemoveLines returns the number of wires removed and their endpoints as two lists;
            // the loop below pairs them by index, so outCons[i] must belong with inCons[i].
            // Crossing points are recomputed and all selection flags reset before the units are
            // told.
            int count = this.mConnectLine.RemoveLines(out outCons, out inCons, false);   //迂回配線対応
            this.mConnectLine.ReCrossPoint();
            this.mConnectLine.AllSelectedReset();
            // Each unit that owns a removed wire's input connector gets SetConnectLineData with
            // true, the removal case. Connectors whose parent is not a unit are skipped.
            for (int i = 0; i < inCons.Count; i++)
            {
                UnitsBaseUC srcUnit = inCons[i].Parent as UnitsBaseUC;
                if (srcUnit != null)
                {
                    srcUnit.SetConnectLineData(outCons[i], inCons[i], DiagramType.DETAIL, true);
                }
            }

            // The redraw, cursor restore and image-map refresh happen together, and only when
            // refreshFg is true.
            if (refreshFg)
            {
                this.Refresh();

                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                CallImageMapRefreshRequestNotify();
            }

            return count;
        }

        /// <summary>
        /// 選択状態を確認し選択中の場合は選択状態を解除するか判別
        /// </summary>
        /// <param name="conUnSelectFg">true:コネクタの選択状態解除</param>  
        protected override void UnselectedAll(bool conUnSelectFg)
        {
            // コネクタ線の選択解除
            this.mConnectLine.AllUnSelect();

            // Connector selection is cleared only when asked. Wires and every comment held by
            // DataManage are unselected on every call, and then the picture box is repainted.
            if (conUnSelectFg)
            {
                //コネクタの選択状態解除
                UnselectedConnector();
            }

            //コメントの選択状態解除
            DataManage.GetInstance().UnselectedCommentAll();

            //図を再描画
            CircuitPB.Refresh();
        }

        /// <summary>
        /// 接続済み情報(ConnectLineInfo)取得処理
        /// </summary>
        /// <returns>接続済み情報(ConnectLineInfo)</returns>
        public List<ConnectLineInfo> GetConnectedData()
        {
            // Returns mConnectLine.ConnectLines itself; this method makes no copy.
            return this.mConnectLine.ConnectLines;
        }

        /// <summary>
        /// 指定コネクタの接続済み配線削除処理
        /// </summary>
        /// <param name="removeConnect">削除対象のコネクタ</param>
        public void RemoveConnectedData(ConnectorUC removeConnect)
        {
            // Selection flags are reset before the wires attached to this connector are removed
            // from the detail diagram.
            this.mConnectLine.AllSelectedReset();
            this.mConnectLine.RemoveLines(removeConnect, DiagramType.DETAIL);
        }

        /// <summary>
        /// 入力信号イベントのDetectorの選択ボックスをクローズ処理
        /// </summary>
        public void InputSignalEvent_DetectorSelectBox_Close()
        {
            // Index 3 of CounterDetailUnitsDefaultName is the name LayoutInputSignalEvent gives
            // the input-signal-event unit, used here as both name arguments. If the unit is
            // missing or of another type, nothing happens.
            string unitName = ConstClass.CounterDetailUnitsDefaultName[3];
            UnitsBaseUC unit = this.mCounterDataMng.GetUnitData(unitName, unitName, false);
            if (unit != null)
            {
                InputSignalEvent inputSignalEvent = unit as InputSignalEvent;
                if (inputSignalEvent != null)
                {
                    inputSignalEvent.DetectorSelectClose();
                }
            }
        }

        /// <summary>
        /// 内部取り込みイベントのDetectorの選択ボックスをクローズ処理
        /// </summary>
        public void LatchEvent_DetectorSelectBox_Close()
        {
            // Same lookup with index 4, the name LayoutLatchEvent gives the latch-event unit.
            string unitName = ConstClass.CounterDetailUnitsDefaultName[4];
            UnitsBaseUC unit = this.mCounterDataMng.GetUnitData(unitName, unitName, false);
            if (unit != null)
            {
                LatchEvent latchEvent = unit as LatchEvent;
                if (latchEvent != null)
                {
                    latchEvent.DetectorSelectClose();
                }
            }
        }

        /// <summary>
        /// ウィンドウ処理モジュールオーバーライド
        /// </summary>
        /// <param name="m">メッセージ</param>
        protected override void WndProc(ref Message m)
        {
            // 垂直スクロール
            if (m.HWnd == this.Handle && WM_MOUSEWHEEL == m.Msg)
            {
                // Ctrl with the wheel zooms instead of scrolling. The high word of WParam is the
                // signed wheel delta, and casting to int then shifting right by 16 keeps its sign.
                // Example: WParam 0xFF880008 gives -120, a 0.1 step down; 120 or 0 gives a 0.1
                // step up. The message is then consumed, so the base class does not also scroll.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    int wheelDelta = unchecked((int)m.WParam.ToInt64()) >> 16;
                    float updateValue = 0.0f;
                    if (0 <= wheelDelta)
                    {
                        updateValue = 0.1f;
                    }
                    else
                    {
                        updateValue = -0.1f;
                    }

                    // The zoom step is sent to the main frame for its currently displayed tab;
                    // this control does not apply the scale itself.
                    MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                    mainFrame.UpdateChangeScaleByWheel(mainFrame.GetDispTab(), updateValue);

                    return;
                }
                // Without Ctrl, the wheel goes to ProcessMouseWheel; when that reports the message
                // as handled, base.WndProc is skipped.
                if (this.ProcessMouseWheel(ref m))
                {
                    return;
                }
            }
            else if (m.HWnd == this.Handle && WM_MOUSEHWHEEL == m.Msg)
            {
                // Horizontal wheel messages get the same treatment but never zoom.
                if (this.ProcessMouseWheel(ref m))
                {
                    return;
                }
            }

            base.WndProc(ref m);
        }

        #region イベントメソッド

        /// <summary>
        /// カウンタ詳細UCロードイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CounterDetailUC_Load(object sender, EventArgs e)
        {
            // Wiring runs at Load, not in the constructor. By this point Init has placed every
            // unit, so AutoConnecting can find all of them by name.
            LoadCounterDetailUC();
        }

        /// <summary>
        /// CounterDetailPBのPaintイベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">実行する描画イベントを表すイベントデータ</param>
        private void CounterDetailPB_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            //コネクタの点の描画処理
            DrawCircuit(e.Graphics);
        }

        /// <summary>
        /// 画面スクロールイベント処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">実行するスクロールイベントを表すイベントデータ</param>
        private void CounterDetailUC_Scroll(object sender, ScrollEventArgs e)
        {
            // A scroll moves the visible area, so the image-map rectangle is recomputed.
            CallImageMapRectRefreshRequestNotify();
        }

        private void CounterDetailUC_MouseWheel(object sender, MouseEventArgs e)
        {
            // A wheel turn can scroll the view, so the image-map rectangle is recomputed here too.
            CallImageMapRectRefreshRequestNotify();
        }

        /// <summary>
        /// CounterDetailUC_Panelのマウスクリック時のイベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void CounterDetailUC_CustomPanelMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Only left clicks on the panel reach the selection logic.
            if (System.Windows.Forms.MouseButtons.Left != e.Button)
            {
                return;
            }

            // The event's sender is passed on, and CustomPanelMouseClick skips its selection
            // update only for a MainFrame or a null sender.
            CustomPanelMouseClick(sender);
        }

        /// <summary>
        /// CounterDetailUC_Panelへのマウス移動時のイベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void CounterDetailUC_CustomPanelMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            //CircuitPBに埋め込んだVBC上でのコネクタ箇所をマウス位置の判断
            SetPointerForConnectLine();
        }

        /// <summary>
        /// CounterDetailPBのキー押下イベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void CounterDetailPB_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // All keyboard handling for the picture box is delegated with the key code and the
            // modifier flags.
            ProcessKeyDown(e.KeyCode, e.Modifiers);
        }

        /// <summary>
        /// 全選択解除イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void UnselectedAllNotify(object sender, EventArgs e)
        {
            UnselectedAll();
        }

        /// <summary>
        /// 他ユニットからのコネクタ・線の全選択解除要求を受け取る
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        public void UnselectedAllAndConnecterNotify(object sender, EventArgs e)
        {
            // Called by other units. Unlike UnselectedAllNotify it passes true, so connector
            // selection is cleared along with the wires and comments.
            UnselectedAll(true);  // コネクタ線＆コネクタの選択解除
        }

        /// <summary>
        /// コネクタ線の変更通知イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void ConnectLine_Changed(object sender, EventArgs e)
        {
            // Any change in the wire set rebuilds the background image that DrawCircuit paints.
            UpdateBackGroundImage();
        }

        /// <summary>
        /// カウンタユニット削除通知イベント
        /// </summary>
        /// <param name="sender">イベントソース(カウンタユニット)</param>
        /// <param name="e">イベント引数</param>
        private void CounterUnitRemoveNotify(Object sender, EventArgs e)
        {
            // A sender that is not a unit becomes null, and RemoveUnit ignores null.
            RemoveUnit(sender as UnitsBaseUC);
        }

        /// <summary>
        /// コネクタのマウスクリックイベント
        /// </summary>
        /// <param name="sender">イベントソース(ConnectorUC)</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void Connector_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right and middle clicks on a connector are ignored; only the left button starts or
            // ends a wire.
            if (MouseButtons.Left != e.Button)
            {
                return;
            }

            SelectConnector(sender as ConnectorUC);
        }

        /// <summary>
        /// コネクタにマウスが入ったイベント
        /// </summary>
        /// <param name="sender">イベントソース(ConnectorUC)</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void Connector_MouseEnter(Object sender, EventArgs e)
        {
            SetPointerForConnector(sender as ConnectorUC);
        }

        /// <summary>
        /// コネクタからマウスが出たイベント
        /// </summary>
        /// <param name="sender">イベントソース(ConnectorUC)</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void Connector_MouseLeave(Object sender, EventArgs e)
        {
            ResetPointer();
        }

        /// <summary>
        /// コメント追加用のメニューアイテムクリックイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        void toolStripMenuItem_CommentAdd_Click(Object sender, EventArgs e)
        {
            // When MemoryClass.ChkFreeMemory reports too little free memory for this event, no
            // comment is added.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.COUNTERDETAIL_CONTEXTMENU_COMMENT_ADD, MemoryClass.MsgKind.NORMAL)) { return; }

            CallCommentAddNotify();
        }

        /// <summary>
        /// コメント貼付け用のメニューアイテムクリックイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        void toolStripMenuItem_CommentPaste_Click(Object sender, EventArgs e)
        {
            // The same free-memory check guards pasting a comment.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.COUNTERDETAIL_CONTEXTMENU_COMMENT_PASTE, MemoryClass.MsgKind.NORMAL)) { return; }

            CallCommentPasteNotify();
        }

        /// <summary>
        /// コンテキストメニューが開く直前のイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void contextMenuStrip1_Opening(Object sender, CancelEventArgs e)
        {
            // Cancel takes the helper's result, so the menu stays closed whenever the helper
            // returns true.
            e.Cancel = ProcessContextMenuOpening();
        }

        /// <summary>
        /// マウスがコンテキストメニューアイテム上に乗った時のイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        void toolStripMenuItem_MouseEnter(Object sender, EventArgs e)
        {
            // The sender must be a ToolStripMenuItem; its label text picks which listed wire is
            // highlighted.
            SelectToolTipLine((sender as ToolStripMenuItem).Text);
        }

        /// <summary>
        /// コンテキストメニューが閉じた時のイベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        void contextMenuStrip1_Close(Object sender, EventArgs e)
        {
            // Closing the menu ends the per-opening wire list and puts the comment menu entries
            // back.
            UnSelectToolTipLine();
        }

        /// <summary>
        /// コンテキストメニューの線削除イベント
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        void toolStripMenuItem_ConnectLineDelete_Click(Object sender, EventArgs e)
        {
            // The same free-memory check guards deleting a wire from the context menu.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.COUNTERDETAIL_CONTEXTMENU_LINE_DELETE, MemoryClass.MsgKind.NORMAL)) { return; }

            DeleteToolTipLine();
        }

        /// <summary>
        /// コンテキストメニューのキープレスイベントです。
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータを格納しているパラメータ</param>
        private void contextMenuStrip1_PreviewKeyDown(Object sender, PreviewKeyDownEventArgs e)
        {
            // Down passes +1, Up passes -1, and any other key passes 0 to ChangeToolTipLine.
            int direction = 0;
            if (e.KeyValue == (int)Keys.Down)
            {
                direction = 1;
            }
            else if (e.KeyValue == (int)Keys.Up)
            {
                direction = -1;
            }
            ChangeToolTipLine(direction);
        }
        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void Init()
        {
            //配置位置一覧初期生成
            CreateCounterUnitsPosition();

            // The positions were computed just above because every Layout method indexes them.
            // Layout is suspended while the panel, scale, line manager and units are set up.
            this.SuspendLayout();

            //パネル初期設定
            mUnitPanel = new CustomPanel(new Point(0, 0), new Size(CircuitPB.Width, CircuitPB.Height));
            // The panel starts at the picture box's size and is parented to it. Its click and move
            // handlers are the two that OnHandleDestroyed detaches.
            mUnitPanel.CustomPanelMouseClick += CounterDetailUC_CustomPanelMouseClick;   //クリックイベント追加
            mUnitPanel.CustomPanelMouseMove += CounterDetailUC_CustomPanelMouseMove;   //パネル表示範囲マウス位置更新
            mUnitPanel.Parent = CircuitPB;

            //拡大・縮小用初期化
            CircuitPB.InitScale();
            // Both the picture box and the panel have their scale initialised before any unit is
            // placed on the panel.
            mUnitPanel.InitScale();

            //接続線初期設定
            mConnectLine = new ConnectLine(CircuitPB);
            // The line manager draws on the picture box, and its Changed event rebuilds the
            // background image.
            mConnectLine.Changed += ConnectLine_Changed;

            //ユニットを配置する
            LayoutUnits();

            //UCの設定
            this.AutoScroll = true;
            this.Dock = DockStyle.Fill;
            this.TabStop = true;    //20120521追加 TabStopがTrueでないとコンテキストメニューが非表示状態になる
            this.TabIndex = 1;

            // ResumeLayout(false) resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }

        /// <summary>
        /// load命令
        /// </summary>
        private void LoadCounterDetailUC()
        {
            //メニュー名称設定
            this.toolStripMenuItem_CommentAdd.Text = FlexUnitTool.Properties.Resources.ContextMenuItem_CommentCreate;
            // The first five wires below apply to every counter kind. Inputs 0 and 1 and latch 0
            // feed the two event units, the latch event drives counter/timer 0's Latch connector,
            // and counter/timer 0's count value feeds compare 0. Each call passes true for
            // fixWireFlg.
            this.toolStripMenuItem_CommentPaste.Text = FlexUnitTool.Properties.Resources.ContextMenuItem_CommentPaste;

            //配線
            //  入力[0] 出力 -> 入力信号イベント 入力A
            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[0], 0), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.InputA.ToString(), ConnectorUC.ConnectorType.Input, false, true);
            //  入力[1] 出力 -> 入力信号イベント 入力B
            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[0], 1), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.InputB.ToString(), ConnectorUC.ConnectorType.Input, false, true);
            //  内部取り込み[0] 出力 -> 内部取り込みイベント 入力A
            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[1], 0), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.InputA.ToString(), ConnectorUC.ConnectorType.Input, false, true);

            //  内部取り込みイベント 出力 -> カウンタ・タイマ[x]
            AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output,
                String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 0), ConnectorLabel.Latch.ToString(), ConnectorUC.ConnectorType.Latch, false, true);

            //  カウンタ・タイマ[x] 出力 -> 比較[x](x=0) 入力
            AutoConnecting(String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 0), ConnectorLabel.CountValue.ToString(), ConnectorUC.ConnectorType.CountValue,
                String.Format(ConstClass.CounterDetailUnitsDefaultName[6], 0), ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);

            // For 16-bit kinds, latch 1, counter/timer 1 and compare 1 receive the same wiring as
            // channel 0, using the latch event's second output.
            if (this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_signed ||
                this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
            {
                //  内部取り込み[1] 出力 -> 内部取り込みイベント 入力B
                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[1], 1), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                    ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.InputB.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                //  内部取り込みイベント 出力 -> カウンタ・タイマ[x]
                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output,
                    String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 1), ConnectorLabel.Latch.ToString(), ConnectorUC.ConnectorType.Latch, false, true);
                //  カウンタ・タイマ[x] 出力 -> 比較[x] 入力
                AutoConnecting(String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 1), ConnectorLabel.CountValue.ToString(), ConnectorUC.ConnectorType.CountValue,
                    String.Format(ConstClass.CounterDetailUnitsDefaultName[6], 1), ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);

                // Only the 16-bit unsigned kind has the pattern generator and PG output that
                // LayoutPatternGenerator and LayoutPGOutput create, so only that kind wires them.
                if (this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
                {
                    // カウンタ・タイマ[x] 出力 -> ﾊﾟﾀｰﾝｼﾞｪﾈﾚｰﾀ 入力
                    AutoConnecting(String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 0), ConnectorLabel.CountValue.ToString(), ConnectorUC.ConnectorType.CountValue,
                        ConstClass.CounterDetailUnitsDefaultName[7], ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                    //  ﾊﾟﾀｰﾝｼﾞｪﾈﾚｰﾀ 出力 -> PG出力 入力
                    AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[7], ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                        ConstClass.CounterDetailUnitsDefaultName[12], ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                }
            }

            // The 32-bit kinds instead get the CAM switch and CAM output from LayoutCamSwitch and
            // LayoutCamOutput, fed from counter/timer 0's count value.
            if (this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed || 
                this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
            {
                // カウンタ・タイマ[x] 出力 -> CAMｽｲｯﾁ 入力
                AutoConnecting(String.Format(ConstClass.CounterTimerKindName[(int)this.mParentCounterUnit.MyCounterKind], 0), ConnectorLabel.CountValue.ToString(), ConnectorUC.ConnectorType.CountValue,
                    ConstClass.CounterDetailUnitsDefaultName[8], ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                //  CAMｽｲｯﾁ 出力 -> CAM出力 入力
                string camOutName = ConstClass.CounterDetailUnitsDefaultName[13];
                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[8], ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                    camOutName, ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input, false, true);
            }
        }

        #region 配置処理

        /// <summary>
        /// カウンタ詳細画面に表示するブロックの座標一覧を作成
        /// </summary>
        private void CreateCounterUnitsPosition()
        {
            // Positions are built for enum values 0 through 13, each cast to CounterUnitsKind, so
            // every kind a Layout method reads must have its integer value in that range.
            const Int32 CTUNIT_MAX = 13;

            for (int i = 0; i <= CTUNIT_MAX; i++)
            {
                List<Point> poss = new List<Point>();
                int add = 0;
                bool Loop_Flag = false;

                // Each kind sets the gap added below a block and whether it is laid out per
                // counter. Kinds with no case here keep a gap of 0 and a single column.
                switch ((CounterUnitsKind)i)
                {
                    case CounterUnitsKind.Counter_Input:
                    case CounterUnitsKind.Counter_Latch:
                        add = 130;
                        Loop_Flag = false;
                        break;
                    case CounterUnitsKind.Counter_OtherCounterEvent:
                        add = 100;
                        Loop_Flag = true;
                        break;
                    case CounterUnitsKind.Counter_Counter_Timer:
                        add = 230;
                        Loop_Flag = true;
                        break;
                    case CounterUnitsKind.Counter_Compare:
                        add = 180;
                        Loop_Flag = true;
                        break;
                    case CounterUnitsKind.Counter_Set_Reset:
                        add = 150;
                        Loop_Flag = true;
                        break;
                    case CounterUnitsKind.Counter_Event:
                        add = 100;
                        Loop_Flag = true;
                        break;
                    case CounterUnitsKind.Counter_PGOutput:
                        break;
                    case CounterUnitsKind.Counter_CamOutput:
                        break;
                }

                // Per-counter kinds loop over the counters (CounterKindCounterNum for the parent
                // kind) and, inside that, UnitSetMax for the kind. This gives counters times
                // UnitSetMax points, in counter-major order.
                if (Loop_Flag)
                {
                    for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)this.mParentCounterUnit.MyCounterKind]; j++)
                    {
                        for (int k = 0; k < this.mCounterDataMng.UnitSetMax(i); k++)
                        {
                            switch ((CounterUnitsKind)i)
                            {
                                case CounterUnitsKind.Counter_InputSignalEvent:
                                    break;
                                case CounterUnitsKind.Counter_LatchEvent:
                                    break;
                                case CounterUnitsKind.Counter_OtherCounterEvent:
                                case CounterUnitsKind.Counter_Event:
                                    // Event-type blocks stack in one column by slot j*2+k.
                                    // Example: with block height 40 and gap 100, counter 1's first
                                    // block sits at offset Y + 140 × 2 = Y + 280.
                                    poss.Add(new Point(mCounterDataMng.CounterUnitOffsetPosition(i).X,
                                        mCounterDataMng.CounterUnitOffsetPosition(i).Y
                                        + (mCounterDataMng.UnitSetSize(i).Height + add) * (j * 2 + k)));
                                    break;
                                case CounterUnitsKind.Counter_Counter_Timer:
                                    // Counter/timer blocks use only k, so the y position is the
                                    // same for every counter that has the same k.
                                    poss.Add(new Point(mCounterDataMng.CounterUnitOffsetPosition(i).X,
                                        mCounterDataMng.CounterUnitOffsetPosition(i).Y
                                        + (mCounterDataMng.UnitSetSize(i).Height + add) * k));
                                    break;
                                case CounterUnitsKind.Counter_Compare:
                                case CounterUnitsKind.Counter_Set_Reset:
                                    // Compare and Set/Reset blocks give each counter a band as
                                    // tall as a counter/timer block plus 230, then stack within
                                    // that band. Example: counter/timer height 200, compare height
                                    // 50, gap 180, j=1 and k=1 give offset Y + 430 + 230 = Y +
                                    // 660.
                                    poss.Add(new Point(mCounterDataMng.CounterUnitOffsetPosition(i).X,
                                        mCounterDataMng.CounterUnitOffsetPosition(i).Y
                                        + (mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Counter_Timer).Height + 230) * j
                                        + (mCounterDataMng.UnitSetSize(i).Height + add) * k));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // Other kinds form one column of UnitSetMax blocks at y = offset Y + (height +
                    // gap) × j. Example: inputs 60 high with gap 130 sit at 0, 190 and 380 below
                    // the offset.
                    for (int j = 0; j < this.mCounterDataMng.UnitSetMax(i); j++)
                    {
                        poss.Add(new Point(mCounterDataMng.CounterUnitOffsetPosition(i).X,
                            mCounterDataMng.CounterUnitOffsetPosition(i).Y +
                            (mCounterDataMng.UnitSetSize(i).Height + add) * j));
                    }
                }

                // The key is the kind's enum name, and each Layout method reads its list back with
                // the same ToString() key.
                this.mCounterUnitsPosition.Add(((CounterUnitsKind)i).ToString(), poss);
            }
        }

        /// <summary>
        /// ユニットを配置
        /// </summary>
        private void LayoutUnits()
        {
            //入力
            LayoutInput();

            //内部取り込み
            LayoutLatch();

            //その他カウンタイベント
            LayoutOtherCounterEvent();

            //入力信号イベント
            LayoutInputSignalEvent();

            //内部取り込みイベント
            LayoutLatchEvent();

            //カウンタ・タイマ
            LayoutCounterTimer();

            //比較
            LayoutCounterCompare();

            //パターンジェネレータ
            LayoutPatternGenerator();

            //CAMスイッチ
            LayoutCamSwitch();

            //セット・リセット
            LayoutSetReset();

            //出力
            LayoutOutput();

            //イベント出力
            LayoutEventOutput();

            //PG出力
            LayoutPGOutput();

            //CAM出力
            LayoutCamOutput();

            //Tabのインデックス順を設定
            int index = 0;
            // Tab order follows the order of CounterDetailList's values. Every one of them must be
            // on the panel, because IndexOf returns -1 for a missing control and the indexer then
            // throws.
            int tempIndex = 0;
            foreach (var unitStr in this.CounterDataMng.CounterDetailList.Values)
            {
                tempIndex = mUnitPanel.Controls.IndexOf(unitStr);
                mUnitPanel.Controls[tempIndex].TabIndex = (index++);
            }
        }

        /// <summary>
        /// 入力を配置
        /// </summary>
        private void LayoutInput()
        {
            // The positions come from the single-column list built with the same UnitSetMax count,
            // so poss[j] exists for every j in this loop.
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Input.ToString()];

            for (int j = 0; j < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Input); j++)
            {
                //入力ユニットを生成
                String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[0], j);
                // AddUnit registers the block under this counter's name with its formatted default
                // name, display text, position and size, and returns the control to place.
                String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Input, j);
                Input unit = (Input)this.mCounterDataMng.AddUnit(
                    this.mCounterName, CounterUnitsKind.Counter_Input,
                    strUnitNameD, displayName, poss[j],
                    new Size(mCounterDataMng.UnitSetSize(0).Width, mCounterDataMng.UnitSetSize(0).Height));
                // A null result is only logged: that block is skipped and the remaining ones are
                // still placed.
                if (unit != null)
                {
                    AddBlockEvent(unit);
                    mUnitPanel.Controls.Add(unit);
                }
                else
                {
                    CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// 内部取り込みを配置
        /// </summary>
        private void LayoutLatch()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Latch.ToString()];

            // The loop runs once per counter, but the position list holds UnitSetMax(Latch)
            // points, so the counter count must not exceed that maximum or poss[j] throws.
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)mParentCounterUnit.MyCounterKind]; j++)
            {
                //内部取り込みユニットを生成
                String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[1], j);
                String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Latch, j);
                Latch unit = (Latch)this.mCounterDataMng.AddUnit(
                    this.mCounterName, CounterUnitsKind.Counter_Latch,
                    strUnitNameD, displayName, poss[j],
                    new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Latch).Width,
                    mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Latch).Height));
                if (unit != null)
                {
                    AddBlockEvent(unit);
                    mUnitPanel.Controls.Add(unit);
                }
                else
                {
                    CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// その他カウンタの（それぞれからの）イベントを配置、カウンタ毎の外部イベントの数も配置
        /// </summary>
        private void LayoutOtherCounterEvent()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_OtherCounterEvent.ToString()];

            // Names use j times UnitSetMax(Counter_Counter_Timer) plus k, while positions use j
            // times UnitSetMax(Counter_OtherCounterEvent) plus k. Example: with both maximums at
            // 2, counter 1's second block gets name index 3 and position index 3.
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)this.mParentCounterUnit.MyCounterKind]; j++)
            {
                for (int k = 0; k < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_OtherCounterEvent); k++)
                {
                    //イベント＋設定値ユニットを生成
                    String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[11],
                        (j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Counter_Timer) + k));
                    String displayName = DisplayTextUtility.CreateDisplayText
                        (CounterUnitsKind.Counter_OtherCounterEvent, (j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Counter_Timer) + k));
                    OtherCounterEvent unit = (OtherCounterEvent)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_OtherCounterEvent,
                        strUnitNameD, displayName, poss[j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_OtherCounterEvent) + k],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_OtherCounterEvent).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_OtherCounterEvent).Height));
                    if (unit != null)
                    {
                        AddBlockEvent(unit);
                        mUnitPanel.Controls.Add(unit);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// 入力信号イベントを配置
        /// </summary>
        private void LayoutInputSignalEvent()
        {
            // One input-signal event exists per detail view, placed at the first point of its
            // list. Unlike inputs, it also receives the parent counter kind.
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_InputSignalEvent.ToString()];

            //入力信号イベントユニットを生成
            String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[3];
            String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_InputSignalEvent);
            InputSignalEvent unit = (InputSignalEvent)this.mCounterDataMng.AddUnit(
                this.mCounterName, CounterUnitsKind.Counter_InputSignalEvent, this.mParentCounterUnit.MyCounterKind,
                strUnitNameD, displayName, poss[0],
                new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_InputSignalEvent).Width,
                mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_InputSignalEvent).Height));
            if (unit != null)
            {
                AddBlockEvent(unit);
                mUnitPanel.Controls.Add(unit);
            }
            else
            {
                CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
            }
        }

        /// <summary>
        /// 内部取り込みイベントを配置
        /// </summary>
        private void LayoutLatchEvent()
        {
            // Likewise, one latch event per view sits at poss[0] and is created with the counter
            // kind.
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_LatchEvent.ToString()];

            //内部取り込みイベントユニットを生成
            String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[4];
            String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_LatchEvent);
            LatchEvent unit = (LatchEvent)this.mCounterDataMng.AddUnit(
                    this.mCounterName, CounterUnitsKind.Counter_LatchEvent, this.mParentCounterUnit.MyCounterKind,
                strUnitNameD, displayName, poss[0],
                new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_LatchEvent).Width,
                mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_LatchEvent).Height));
            if (unit != null)
            {
                AddBlockEvent(unit);
                mUnitPanel.Controls.Add(unit);
            }
            else
            {
                CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
            }
        }

        /// <summary>
        /// カウンタ・タイマを配置
        /// </summary>
        private void LayoutCounterTimer()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Counter_Timer.ToString()];

            // Counter/timer names come from CounterTimerKindName for the parent kind, formatted
            // with channel j. These are the names LoadCounterDetailUC and RenovateCamSwitchUnit
            // look up.
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)mParentCounterUnit.MyCounterKind]; j++)
            {
                //カウンタ・タイマユニットを生成
                String strUnitNameD = String.Format(ConstClass.CounterTimerKindName
                    [(int)(mParentCounterUnit.MyCounterKind)], j);
                String displayName = DisplayTextUtility.CreateCounterTimerDisplayText(mParentCounterUnit.MyCounterKind, j);
                CounterTimer unit = (CounterTimer)this.mCounterDataMng.AddUnit(
                    this.mCounterName, CounterUnitsKind.Counter_Counter_Timer, this.mParentCounterUnit.MyCounterKind,
                    strUnitNameD, displayName, poss[j],
                    new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Counter_Timer).Width,
                    mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Counter_Timer).Height));
                if (unit != null)
                {
                    AddBlockEvent(unit);
                    mUnitPanel.Controls.Add(unit);
                }
                else
                {
                    CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                }
            }
        }

        /// <summary>
        /// カウンタの比較を配置
        /// </summary>
        private void LayoutCounterCompare()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Compare.ToString()];

            //カウンタの数(1 or 2)分の比較ユニットを生成
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)mParentCounterUnit.MyCounterKind]; j++)
            {
                //比較ユニットを生成
                for (int k = 0; k < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Compare); k++)
                {
                    // The name and display text depend only on the counter j, not on k; the
                    // position uses both.
                    String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[6], j);
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Compare, j);
                    Compare2 unit = (Compare2)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_Compare, this.mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Compare) + k],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Compare).Width,
                            mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Compare).Height));
                    if (unit != null)
                    {
                        AddBlockEvent(unit);
                        mUnitPanel.Controls.Add(unit);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// パターンジェネレータを配置
        /// </summary>
        private void LayoutPatternGenerator()
        {
            // Only the 16-bit unsigned kind gets a pattern generator; other kinds skip this block
            // entirely.
            if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
            {
                PatternGenerator patternGenerator = null;
                List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_PatternGenerator.ToString()];

                //パターンジェネレータユニットを生成
                for (int j = 0; j < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_PatternGenerator); j++)
                {
                    String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[7];
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_PatternGenerator);
                    patternGenerator = (PatternGenerator)this.mCounterDataMng.AddUnit(
                        mCounterName, CounterUnitsKind.Counter_PatternGenerator, mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_PatternGenerator).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_PatternGenerator).Height));
                    if (patternGenerator != null)
                    {
                        AddBlockEvent(patternGenerator);
                        mUnitPanel.Controls.Add(patternGenerator);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// CAMスイッチを配置
        /// </summary>
        private void LayoutCamSwitch()
        {
            // CAM switches exist only for the two 32-bit kinds.
            if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed ||
                mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
            {
                CamSwitch camSwitch = null;
                List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Cam_Switch.ToString()];

                //CAMスイッチユニットを生成
                for (int j = 0; j < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Cam_Switch); j++)
                {
                    String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[8];
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Cam_Switch);

                    camSwitch = (CamSwitch)this.mCounterDataMng.AddUnit(
                        mCounterName, CounterUnitsKind.Counter_Cam_Switch, mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Cam_Switch).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Cam_Switch).Height));
                    if (camSwitch != null)
                    {
                        AddBlockEvent(camSwitch);
                        mUnitPanel.Controls.Add(camSwitch);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// セット・リセットを配置
        /// </summary>
        private void LayoutSetReset()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Set_Reset.ToString()];

            //カウンタの数(1 or 2)分のセット・リセットユニットを生成
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)mParentCounterUnit.MyCounterKind]; j++)
            {
                //セット・リセットユニットを生成
                for (int k = 0; k < mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Set_Reset); k++)
                {
                    // As with compares, the Set/Reset name uses only j. ConnectingSetReset,
                    // ConnectingOutput and ConnectingInterrupt refer to these units by the same
                    // formatted name.
                    String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[9], j);
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Set_Reset, j);
                    SetReset unit = (SetReset)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_Set_Reset, mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Set_Reset) + k],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Set_Reset).Width,
                            mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Set_Reset).Height));
                    if (unit != null)
                    {
                        AddBlockEvent(unit);
                        mUnitPanel.Controls.Add(unit);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// 出力を配置
        /// </summary>
        private void LayoutOutput()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Output.ToString()];

            //出力ユニットを生成
            StringBuilder strUnitName = new StringBuilder();
            // The output's default name is the base name with the character 0 appended, which
            // matches the names ConnectingOutput builds with String.Format of the same base name
            // and 0.
            strUnitName.Append(ConstClass.CounterDetailUnitsDefaultName[10]);
            strUnitName.Append("0");
            String strUnitNameD = strUnitName.ToString();
            String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Output, 0);
            Output unit = (Output)this.mCounterDataMng.AddUnit(
                this.mCounterName, CounterUnitsKind.Counter_Output,
                strUnitNameD, displayName, poss[0],
                new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Output).Width,
                mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Output).Height));
            if (unit != null)
            {
                AddBlockEvent(unit);
                mUnitPanel.Controls.Add(unit);
            }
            else
            {
                CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
            }
        }

        /// <summary>
        /// イベント出力を配置
        /// </summary>
        private void LayoutEventOutput()
        {
            List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_Event.ToString()];

            //カウンタ・タイマの数分のイベント出力ユニットを生成
            for (int j = 0; j < ConstClass.CounterKindCounterNum[(int)mParentCounterUnit.MyCounterKind]; j++)
            {
                //イベント出力ユニットを生成
                for (int k = 0; k < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Event); k++)
                {
                    // Event names reuse CounterDetailUnitsDefaultName[11] and the same index
                    // formula as LayoutOtherCounterEvent, so an Event and an OtherCounterEvent can
                    // share a default name.
                    String strUnitNameD = String.Format(ConstClass.CounterDetailUnitsDefaultName[11],
                                    (j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Counter_Timer) + k));
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Event,
                                    (j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Counter_Timer) + k));
                    Event unit = (Event)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_Event, this.mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j * this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_Event) + k],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Event).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_Event).Height));
                    if (unit != null)
                    {
                        AddBlockEvent(unit);
                        mUnitPanel.Controls.Add(unit);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// カウンタの(PG)出力を配置
        /// </summary>
        private void LayoutPGOutput()
        {
            // PG outputs, like the pattern generator, exist only for the 16-bit unsigned kind.
            if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
            {
                PGOutput pgOutput = null;
                List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_PGOutput.ToString()];

                //PG出力ユニットを生成
                for (int j = 0; j < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_PGOutput); j++)
                {
                    String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[12];
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_PGOutput);
                    pgOutput = (PGOutput)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_PGOutput, this.mParentCounterUnit.MyCounterKind,
                        strUnitNameD, displayName, poss[j],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_PGOutput).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_PGOutput).Height));
                    if (pgOutput != null)
                    {
                        AddBlockEvent(pgOutput);
                        mUnitPanel.Controls.Add(pgOutput);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// カウンタの(CAM)出力を配置
        /// </summary>
        private void LayoutCamOutput()
        {
            // CAM outputs exist only for 32-bit kinds and, unlike the CAM switch, are created
            // through the AddUnit overload without the counter kind.
            if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed ||
                mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
            {
                CamOutput camOutput = null;
                List<Point> poss = mCounterUnitsPosition[CounterUnitsKind.Counter_CamOutput.ToString()];

                //CAM出力ユニットを生成
                for (int j = 0; j < this.mCounterDataMng.UnitSetMax((int)CounterUnitsKind.Counter_CamOutput); j++)
                {
                    String strUnitNameD = ConstClass.CounterDetailUnitsDefaultName[13];
                    String displayName = DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_CamOutput);
                    camOutput = (CamOutput)this.mCounterDataMng.AddUnit(
                        this.mCounterName, CounterUnitsKind.Counter_CamOutput, 
                        strUnitNameD, displayName, poss[j],
                        new Size(mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_CamOutput).Width,
                        mCounterDataMng.UnitSetSize((int)CounterUnitsKind.Counter_CamOutput).Height));
                    if (camOutput != null)
                    {
                        AddBlockEvent(camOutput);
                        mUnitPanel.Controls.Add(camOutput);
                    }
                    else
                    {
                        CircuitBaseUC.Logger.Warn(FlexUnitTool.Properties.Resources.BlockIsNullMsg);
                    }
                }
            }
        }

        /// <summary>
        /// ブロックにイベントを追加
        /// </summary>
        /// <param name="unit">入力ユニットのインスタンス</param>
        private void AddBlockEvent(UnitsBaseUC unit)
        {
            // Each non-null block reports connector clicks, its own removal and unselect requests
            // to this view.
            if (unit != null)
            {
                unit.ConnectorMouseClick += Connector_MouseClick;   //ConnectorをクリックしたイベントをConnector_MouseClickで受け取る
                unit.UnitRemove += CounterUnitRemoveNotify;   //ユニット削除通知を受け取る
                unit.AllUnselectRequest += UnselectedAllNotify; //Unitから全選択解除を受け取る

                // PG outputs get no hover handlers, so hovering their connectors does not reach
                // SetPointerForConnector.
                if (unit.MyCounterDetailKind != CounterUnitsKind.Counter_PGOutput)
                {
                    unit.ConnectorMouseEnter += Connector_MouseEnter;   //コネクタのマウスエンターイベント         
                    unit.ConnectorMouseLeave += Connector_MouseLeave;   //コネクタのマウスリーブイベント

                }

                // Input-signal and latch events raise an additional unselect request of their own,
                // routed to the same handler.
                switch (unit.MyCounterDetailKind)
                {
                    case CounterUnitsKind.Counter_InputSignalEvent:
                        {
                            InputSignalEvent temp = (InputSignalEvent)unit;
                            temp.AllUnselectInputSignalRequest += UnselectedAllNotify; //Unitから全選択解除を受け取る
                        }
                        break;
                    case CounterUnitsKind.Counter_LatchEvent:
                        {
                            LatchEvent temp = (LatchEvent)unit;
                            temp.AllUnselectLatchRequest += UnselectedAllNotify; //Unitから全選択解除を受け取る
                        }
                        break;
                }
            }
        }
        #endregion

        #region 選択配線処理

        /// <summary>
        /// コネクタ選択処理
        /// </summary>
        /// <param name="obj">コネクタのインスタンス</param>
        private void SelectConnector(ConnectorUC obj)
        {
            // In monitor mode a connector click goes to the monitor handler. Otherwise wires and
            // comments are unselected first, and the click feeds the two-click wiring sequence.
            if (IsMonitorMode)
            {
                // モニタ
                SelectMonitorConnector(obj);
            }
            else
            {
                // 通常
                //選択状態を確認し選択中の場合は選択状態を解除
                UnselectedAll(false);

                if (obj != null)
                {
                    // 配線作成
                    CreateConnectorLine(obj);
                }
            }
        }

        /// <summary>
        /// VBC上でマウスポインタがコネクタに乗った時にポインタ形状を変更
        /// </summary>
        /// <param name="obj">コネクタのインスタンス</param>
        private void SetPointerForConnector(ConnectorUC obj)
        {
            // Hidden connectors show the default cursor; visible ones go through
            // CheckConnectorLine, which chooses between the hand cursor and the default cursor.
            if (IsMonitorMode)
            {
                // モニタ
                SetPointerForMonitorConnector(obj);
            }
            else
            {
                // 通常
                if (obj != null)
                {
                    //表示OFFの場合
                    if (obj.ConnectorVisible == false)
                    {
                        this.Cursor = Cursors.Default;
                        return;
                    }

                    CheckConnectorLine(obj);
                }
            }
        }

        /// <summary>
        /// 背景にObjectウィンドウの画像を入れてObjectの位置に線とコネクタを表示
        /// </summary>
        /// <param name="graphics">Graphicsオブジェクト</param>
        private void DrawCircuit(System.Drawing.Graphics graphics)
        {
            // Drawing uses the scale that DataManage holds for this view, and every paint also
            // sends the current scroll position to the image map.
            DrawBackGroundImage(graphics, GetPictBox, DataManage.GetInstance().NowDispScaleInfo(this).nowScale, mConnectLine);
            CallImageMapRectRefreshRequestNotify(this.AutoScrollPosition);
        }

        /// <summary>
        /// ユニット削除処理
        /// </summary>
        /// <param name="obj">ユニットクラス</param>
        private void RemoveUnit(UnitsBaseUC obj)
        {
            // Handlers are detached, the block is removed from the data manager by counter name
            // and default name, and then each of its connectors that still has a wire has that
            // wire removed.
            if (obj != null)
            {
                //  削除ノードのイベントの削除
                obj.UnitRemove -= CounterUnitRemoveNotify;   //ユニット削除通知を受け取る
                obj.ConnectorMouseClick -= Connector_MouseClick;   //ConnectorをクリックしたイベントをConnector_MouseClickで受け取る
                obj.ConnectorMouseEnter -= Connector_MouseEnter;   //コネクタのマウスエンターイベント
                obj.ConnectorMouseLeave -= Connector_MouseLeave;   //コネクタのマウスリーブイベント
                obj.AllUnselectRequest -= UnselectedAllNotify; //Unitから全選択解除を受け取る

                this.mCounterDataMng.DelUnit(this.mCounterName, obj.DefaultName);

                //接続済みの配線を確認し、存在する場合は削除
                if (this.mConnectLine != null)
                {
                    foreach (KeyValuePair<string, ConnectorUC> item in obj.Connector)
                    {
                        // Only connectors that still have at least one wire trigger RemoveLines.
                        List<ConnectLineInfo> rm = this.mConnectLine.IsConnectedLine(item.Value, false);

                        if (rm.Count > 0)
                        {
                            this.mConnectLine.RemoveLines(item.Value, DiagramType.DETAIL);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 配線作成
        /// </summary>
        /// <param name="obj">コネクタのインスタンス</param>
        private void CreateConnectorLine(ConnectorUC obj)
        {
            //マウス位置を取得
            Point p = Cursor.Position;
            CircuitPB.PointToClient(p);

            //固定接続線の確認
            if (mConnectLine.IsFixedWireConnector(obj))
            {
                //クリックしたコネクタが固定接続線の場合は処理しない
                return;
            }
            else
            {
                //線を作り始めていない場合
                if (!mConnectStartFlg)
                {
                    // First click: the connector is remembered, highlighted and the start flag
                    // set. Nothing else is checked yet, so any connector without a fixed wire can
                    // start a wire.
                    mFirstConnectObj = obj;
                    mFirstConnectObj.Selected = true;
                    mConnectStartFlg = true;
                    mFirstConnectObj.Refresh();
                    return;
                }
                else
                {
                    //線を作り始めている場合
                    mFirstConnectObj.Selected = false;
                    // Second click: the start connector's highlight is removed before any check,
                    // so it disappears whether or not the wire is made.
                    mFirstConnectObj.Refresh();

                    // ConnectorVisibleの設定により有効/無効を決定する
                    if (!(mFirstConnectObj.ConnectorVisible && obj.ConnectorVisible))
                    {
                        // どちらかのコネクタが非表示
                        CircuitBaseUC.Logger.Info(String.Format("始点、または、終点が非表示の為、配線をキャンセルします。[1st visible={0}, 2nd visible={1}]",
                            mFirstConnectObj.ConnectorVisible, obj.ConnectorVisible));
                        // A hidden connector at either end cancels the wire and resets the flag,
                        // with only an info log and no error box.
                        mConnectStartFlg = false;
                        return;
                    }

                    try
                    {
                        // The shared input error text is cleared before the checks run.
                        MainFrame.mInputErrorMsg = "";
                        //出力は先選択と後選択の順が逆になっても良いようにフラグ設定
                        if (ConnectorUC.ConnectorKind.INPUT == mFirstConnectObj.ConnectKind
                            && ConnectorUC.ConnectorKind.OUTPUT == obj.ConnectKind)
                        {
                            // Either click order works: when the first connector is an input and
                            // the second an output, they swap so that mFirstConnectObj is the
                            // source. Example: clicking a compare input and then a count-value
                            // connector still wires count value to input.
                            ConnectorUC tmpCon = obj;
                            obj = mFirstConnectObj;
                            mFirstConnectObj = tmpCon;
                        }

                        //出力のコネクタでない場合
                        if ((mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.Output)
                            && (mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.CountValue)
                            && (mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.CamOutput)
                            || (obj.ConnectType == ConnectorUC.ConnectorType.Output))
                        {
                            // By operator precedence the test reads (start is not Output,
                            // CountValue or CamOutput) or (end is Output). So the source must be
                            // one of those three types, and the target must not be an Output.
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //接続確認
                        //  出力と入力先が既に接続済みの場合
                        bool isConFlg = mConnectLine.IsConnectedPair(mFirstConnectObj, obj);
                        // A pair that is already wired is rejected with the general wiring error.
                        if (isConFlg)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //複数配線確認
                        bool existKind = obj.PluralConnectCheck(DiagramType.DETAIL, mFirstConnectObj);
                        // The plural-connection check beeps and fails with its own message, which
                        // the catch logs without showing an error box.
                        if (!existKind)
                        {
                            SystemSounds.Beep.Play();
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossible_NotMsg;
                            throw new Exception(errorMSG);
                        }

                        //配線可能条件(対となるコネクタ提示前まで)
                        bool isConFlg2 = obj.IsCanBeConnectedBeforeCheck(DiagramType.DETAIL);
                        // The target checks itself first and the source then checks the pair;
                        // either failure raises the general wiring error.
                        if (!isConFlg2)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //配線可能条件
                        bool outIsConFlg = mFirstConnectObj.IsCanBeConnected(obj, DiagramType.DETAIL);
                        if (!outIsConFlg)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        // An undo point is taken before the wire is added, and the redo point is
                        // recorded only when a main frame exists and setUndo returned true.
                        MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
                        bool undoFlg = false;
                        if (mainFrame != null)
                        {
                            undoFlg = mainFrame.setUndo("", 0, "", 0);
                        }

                        //選択された２つのコネクタが繋がる場合は線を追加
                        mConnectLine.AddLines(mFirstConnectObj, obj, false, false, false, false);
                        ((UnitsBaseUC)obj.Parent).SetConnectLineData(mFirstConnectObj, obj, DiagramType.DETAIL, false);
                        // After the wire is added and the target unit updated, the picture box and
                        // the image map are refreshed.
                        CircuitPB.Refresh();

                        CallImageMapRefreshRequestNotify();

                        if (undoFlg)
                        {
                            mainFrame.setRedo("", 0, "", 0);
                        }
                    }
                    catch (Exception er)
                    {
                        // Every failure is logged, and only the general wiring error shows
                        // MainFrame's error box.
                        CircuitBaseUC.Logger.Warn(er.Message);
                        if (er.Message.Equals(FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg))
                        {
                            MainFrame.ErrorMsgboxShow(true);
                        }
                    }

                    // The flag is cleared whatever the outcome, so the next click starts a new
                    // wire.
                    mConnectStartFlg = false;
                }
            }
        }

        /// <summary>
        /// VBC上でマウスポインタがコネクタに乗った際に配線可能かの確認し配線カーソルを表示
        /// </summary>
        /// <param name="obj">コネクタのインスタンス</param>
        private void CheckConnectorLine(ConnectorUC obj)
        {
            // Hover counterpart of CreateConnectorLine: it runs the same checks without adding
            // anything and shows the hand cursor when wiring looks possible. undoObj keeps the
            // start connector so that a swap can be reverted.
            bool swapFg = false;
            bool result = false;
            ConnectorUC undoObj = mFirstConnectObj;

            //マウス位置を取得
            Point p = Cursor.Position;
            CircuitPB.PointToClient(p);

            //固定接続線の確認
            if (mConnectLine.IsFixedWireConnector(obj))
            {
                //クリックしたコネクタが固定接続線の場合は処理しない
                this.Cursor = Cursors.Default;
                return;
            }
            else
            {
                //0接続における採用・不採用設定
                result = true;

                //線を作り始める場合
                if (mConnectStartFlg)
                {
                    // With no wire in progress this block is skipped, result stays true, and any
                    // connector without a fixed wire shows the hand cursor.
                    try
                    {
                        MainFrame.mInputErrorMsg = "";
                        //出力は先選択と後選択の順が逆になっても良いようにフラグ設定
                        if (ConnectorUC.ConnectorKind.INPUT == mFirstConnectObj.ConnectKind
                            && ConnectorUC.ConnectorKind.OUTPUT == obj.ConnectKind)
                        {
                            // The same swap as in CreateConnectorLine; swapFg records it so it can
                            // be undone below.
                            ConnectorUC tmpCon = obj;
                            obj = mFirstConnectObj;
                            mFirstConnectObj = tmpCon;
                            swapFg = true;
                        }

                        //出力のコネクタでない場合
                        if ((mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.Output)
                            && (mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.CountValue)
                            && (mFirstConnectObj.ConnectType != ConnectorUC.ConnectorType.CamOutput)
                            || (obj.ConnectType == ConnectorUC.ConnectorType.Output))
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //接続確認
                        //  出力と入力先が既に接続済みの場合
                        bool isConFlg = mConnectLine.IsConnectedPair(mFirstConnectObj, obj);
                        if (isConFlg)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //複数配線確認
                        bool existKind = obj.PluralConnectCheck(DiagramType.DETAIL, mFirstConnectObj);
                        if (!existKind)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossible_NotMsg;
                            throw new Exception(errorMSG);
                        }

                        //配線可能条件(対となるコネクタ提示前まで)
                        bool isConFlg2 = obj.IsCanBeConnectedBeforeCheck(DiagramType.DETAIL);
                        if (!isConFlg2)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }

                        //配線可能条件
                        bool outIsConFlg = mFirstConnectObj.IsCanBeConnected(obj, DiagramType.DETAIL);
                        if (!outIsConFlg)
                        {
                            String errorMSG = FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg;
                            throw new Exception(errorMSG);
                        }
                    }
                    catch (Exception er)
                    {
                        CircuitBaseUC.Logger.Warn(er.Message);
                        // A failure reported with the general wiring message sets result to false,
                        // which gives the default cursor.
                        if (er.Message.Equals(FlexUnitTool.Properties.Resources.WiringIsNotPossibleMsg))
                        {
                            this.Cursor = Cursors.Default;
                            result = false;
                        }
                    }

                    if (swapFg)
                    {
                        // The swap is undone, so hovering does not change which connector the next
                        // click treats as the start.
                        mFirstConnectObj = undoObj;
                    }
                }
            }

            if (result)
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 線の取得と選択処理
        /// </summary>
        bool SelectConnectLine()
        {
            bool ret = false;

            Point p = Cursor.Position;
            Point mousePos = this.CircuitPB.PointToClient(p);
            ScaleInfo info = DataManage.GetInstance().NowDispScaleInfo(this);
            // The cursor is converted to picture-box client coordinates and divided by the zoom
            // scale to get diagram coordinates. Example: at scale 1.5, client point (300, 150)
            // becomes (200, 100).
            mousePos = new Point((int)(mousePos.X / info.nowScale), (int)(mousePos.Y / info.nowScale));

            ConnectLineInfo serchCr = mConnectLine.GetCrossPointLineInfo(mousePos);

            // A wire is selected only when one crosses that point and MayBeSelectedtLine allows
            // it. Connector selection is cleared first and the method returns true.
            if (serchCr != null && MayBeSelectedtLine(serchCr))
            {
                UnselectedConnector();

                ret = true;
                mConnectLine.CheckSelectConnectLine(mousePos, true, false);
                CircuitPB.Refresh();
            }
            return ret;
        }

        #endregion

        #region 自動配線系処理

        /// <summary>
        /// 出力と出力を取り込むコネクタの自動配線
        /// </summary>
        /// <param name="con_stat">自動配線情報</param>
        private void ConnectingInputSignalAndLatchEvent(bool[] con_stat)
        {
            // Flag i requests link i: flags 0 and 1 wire inputs 0 and 1 to the input-signal
            // event's A and B, and flags 2 and 3 wire latches 0 and 1 to the latch event's A and
            // B. Entries past index 3 are ignored. LoadCounterDetailUC may already have made these
            // links, in which case AutoConnecting logs an overlap instead of adding a second wire.
            for (int i = 0; i < con_stat.Length; i++)
            {
                if (con_stat[i])
                {
                    switch (i)
                    {
                        case 0:
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[0], 0), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                            ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.InputA.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                            break;
                        case 1:
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[0], 1), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                            ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.InputB.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                            break;
                        case 2:
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[1], 0), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                            ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.InputA.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                            break;
                        case 3:
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[1], 1), ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                            ConstClass.CounterDetailUnitsDefaultName[4], ConnectorLabel.InputB.ToString(), ConnectorUC.ConnectorType.Input, false, true);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 入力信号イベント表示情報登録
        /// </summary>
        /// <param name="registerData">更新対象のレジスタデータ</param>
        /// <param name="unit">更新対象の入力信号ベースインスタンス</param>
        private void RenovateInputSignalEventUnit(InputSignalEvent unit, Byte[] registerData)
        {
            //アドレスでループ
            foreach (UInt16 unitAdr in unit.MyAddressList)
            {
                //指定したレジスタデータを更新
                UInt16 tmp = BitConverter.ToUInt16(registerData, unitAdr);
                // Each address is both the register number and the byte offset of its 16-bit word
                // in registerData. BitConverter follows the machine's byte order, so on a
                // little-endian machine the bytes 0x34, 0x12 read as 0x1234.
                unit.SetData(unitAdr, tmp);
            }
        }

        /// <summary>
        /// 内部取り込みイベント表示情報登録
        /// </summary>
        /// <param name="registerData">更新対象のレジスタデータ</param>
        /// <param name="unit">更新対象の内部取り込みイベントインスタンス</param>
        private void RenovateLatchEventUnit(LatchEvent unit, Byte[] registerData)
        {
            UInt16 tmp = default(UInt16);
            //アドレスでループ
            foreach (UInt16 unitAdr in unit.MyAddressList)
            {
                //指定したレジスタデータを更新
                tmp = BitConverter.ToUInt16(registerData, unitAdr);
                // Same read-and-forward loop as the input-signal event: each word goes to the
                // unit's SetData with its address.
                unit.SetData(unitAdr, tmp);
            }
        }

        /// <summary>
        /// カウンタ・タイマ ユーザー設定レジスタアドレス情報登録
        /// </summary>
        /// <param name="ctUnit">更新対象のカウンタ・タイマユニットインスタンス</param>
        /// <param name="userAdrs">ユーザーアドレス情報</param>
        private void RenovateUserAddress4CounterTimer(CounterTimer ctUnit, PrjUserAddress[] userAdrs)
        {
            // The table row is picked by the counter/timer's AD number (row 0 is marked for
            // 32-bit, row 1 for 16-bit) and the column by the item kind. A record matches when its
            // fpgaLowAdrs minus the unit's first address equals the table entry.
            UInt16[,] itemUAdr = { // [counterCh, アドレス種類] {カウント許可(ｻｲｸﾘｯｸ停止)/上限値(32 up)/下限値(32 up)/加算値(32 up)/RUN STOP/プリセット値/ｶｳﾝﾄ値/ﾗｯﾁ値/ｵｰﾊ゚/ｱﾝﾀ゙}
                                    {0x0030, 0x0210, 0x0214, 0x0218, 0x0200, 0x0022, 0x0020, 0x0220, 0x021C}, //32bit用
                                    {0x00B0, 0x0212, 0x0216, 0x021A, 0x0202, 0x00A2, 0x00A0, 0x0222, 0x021E}  //16bit用
                                   };

            for (int i = 0; i < userAdrs.Length; i++)
            {
                // Records belonging to other counters are skipped. Example: first address 0x2400,
                // record address 0x2430 and unit AD 0 give 0x30, the row-0 count-enable entry, so
                // the count-enable box shows the record's value.
                if (this.mParentCounterUnit.MyAD == userAdrs[i].CounterNo)
                {
                    switch ((UserAddressItem)userAdrs[i].itemKind)
                    {
                        // Each matching record's value is written as text into the corresponding
                        // user-address box after the box is selected.
                        case UserAddressItem.CT_CountEneble:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 0])
                            {
                                ctUnit.mCountEnableUnitAddress.Select();
                                ctUnit.mCountEnableUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_UpperLimit:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 1])
                            {
                                ctUnit.mUpperLimitUnitAddress.Select();
                                ctUnit.mUpperLimitUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_LowerLimit:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 2])
                            {
                                ctUnit.mLowerLimitUnitAddress.Select();
                                ctUnit.mLowerLimitUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_AddValue:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 3])
                            {
                                ctUnit.mAddValueUnitAddress.Select();
                                ctUnit.mAddValueUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_RUN_STOP:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 6])
                            {
                                ctUnit.mRunUnitAddress.Select();
                                ctUnit.mRunUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_PRESET:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 6])
                            {
                                ctUnit.mPresetUnitAddress.Select();
                                ctUnit.mPresetUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_PresetValue:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 4])
                            {
                                ctUnit.mPresetValueUnitAddress.Select();
                                ctUnit.mPresetValueUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_CountValue:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 7])
                            {
                                ctUnit.mCountValueUnitAddress.Select();
                                ctUnit.mCountValueUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_LatchValue:
                            if (userAdrs[i].fpgaLowAdrs - ctUnit.MyFirstAddress == itemUAdr[ctUnit.MyAD, 8])
                            {
                                ctUnit.mLatchValueUnitAddress.Select();
                                ctUnit.mLatchValueUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_Overflow:
                            // Overflow and underflow records are applied on the counter kind
                            // alone, with no address comparison, and only for 32-bit kinds.
                            if (ctUnit.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                                ctUnit.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                            {
                                ctUnit.mOverflowUnitAddress.Select();
                                ctUnit.mOverflowUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        case UserAddressItem.CT_Underflow:
                            if (ctUnit.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                                ctUnit.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                            {
                                ctUnit.mUnderflowUnitAddress.Select();
                                ctUnit.mUnderflowUnitAddress.Text = userAdrs[i].val.ToString();
                            }
                            break;
                        default:
                            break;
                    }
                    // After each record for this counter, focus moves forward from the unit's
                    // active control.
                    ctUnit.mCountEnableUnitAddress.SelectNextControl(ctUnit.ActiveControl, true, false, true, true);
                }
            }
        }

        /// <summary>
        /// カウンタ・タイマ表示情報登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマユニットインスタンス</param>
        /// <param name="registerData">レジスタデータ</param>
        private void RenovateCounterTimerUnit(CounterTimer unit, Byte[] registerData)
        {
            //コネクタ情報登録
            RenovateCounterTimerUnitForConnector(unit, registerData);

            // カウンタ表示情報登録
            RenovateCounterTimerUnitForValue(unit, registerData);
        }

        /// <summary>
        /// カウンタのコネクタ接続情報の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="registerData">更新対象のレジスタデータ</param>
        private void RenovateCounterTimerUnitForConnector(CounterTimer unit, Byte[] registerData)
        {
            // The connector words are collected in a dictionary keyed by address, and a repeated
            // address throws here.
            Dictionary<UInt16, UInt16> conData = new Dictionary<UInt16, UInt16>();

            //アドレスでループ
            foreach (UInt16 unitAdr in unit.MyConnectorAddressList)
            {
                conData.Add(unitAdr, BitConverter.ToUInt16(registerData, unitAdr));
            }

            foreach (var item in conData)
            {
                UInt16 wVal = BitConverter.ToUInt16(registerData, item.Key);
                // The low byte of the address identifies the connector register; the second read
                // returns the same word as item.Value.
                UInt16 conKind = (UInt16)(item.Key & 0xFF);

                // For 32-bit counters these low bytes are skipped entirely, including the latch
                // step below, because continue moves straight to the next entry.
                if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed ||
                    mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                {
                    // 32bitの場合は対象外のオフセットを処理しない
                    switch (conKind)
                    {
                        case 0x14:
                        case 0xA2:
                        case 0xB2:
                        case 0xB6:
                        case 0xB8:
                        case 0xBA:
                        case 0xBC:
                        case 0xBE:
                            continue;
                    }
                }

                // Low bytes 0x3A and 0xBA carry preset sources, 0x22 and 0xA2 carry nothing, and
                // every other byte goes to the input handler, which acts on six of them. Every
                // entry not skipped above also goes through the latch handler.
                switch (conKind)
                {
                    case 0x3A:
                    case 0xBA:
                        RenovateCounterTimerUnitForConnectorPreset(unit, wVal);
                        break;
                    case 0x22:
                    case 0xA2:
                        break;
                    default:
                        RenovateCounterTimerUnitForConnectorInput(unit, wVal, conKind);
                        break;

                }

                // 取り込み状況
                RenovateCounterTimerUnitForConnectorLatch(unit, wVal, item);
            }
            conData.Clear();
            conData = null;
       }

        /// <summary>
        /// カウンタ表示情報登録(プリセット)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="wVal">更新対象の値</param>
        private void RenovateCounterTimerUnitForConnectorPreset(CounterTimer unit, UInt16 wVal)
        {
            // Bits 0 to 10 of the word are tested. Bits 0 and 1 wire input-signal-event outputs 0
            // and 1 to PRESET, bits 7 and 8 wire events 0 and 1, and bits 9 and 10 wire events 0
            // and 1 on 32-bit kinds or events 2 and 3 otherwise; bits 2 to 6 are ignored. Example:
            // 0x0181 wires Output0 and events 0 and 1.
            String ctDefaultName = unit.DefaultName; //カウンタ・タイマ
            int start32bitOffset = 7;
            int start32bitOffsetOutputTemp = 2;

            for (int j = 0; j < 11; j++)
            {
                if ((wVal & (1 << j)) == (1 << j))
                {
                    switch (j)
                    {
                        case 0:
                            AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output,
                            ctDefaultName, ConnectorLabel.PRESET.ToString(), ConnectorUC.ConnectorType.Preset);
                            break;
                        case 1:
                            AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output,
                            ctDefaultName, ConnectorLabel.PRESET.ToString(), ConnectorUC.ConnectorType.Preset);
                            break;
                        case 7:
                        case 8:
                            // Event sources are named from CounterDetailUnitsDefaultName[11] and
                            // looked up with true as the lookup flag.
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start32bitOffset))
                            , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                            ctDefaultName, ConnectorLabel.PRESET.ToString(), ConnectorUC.ConnectorType.Preset, true);
                            break;
                        case 9:
                        case 10:
                            if (unit.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                                unit.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                            {
                                //32bitのみ利用規格とする
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start32bitOffsetOutputTemp - start32bitOffset))
                                    , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                    ctDefaultName, ConnectorLabel.PRESET.ToString(), ConnectorUC.ConnectorType.Preset, true);
                            }
                            else
                            {
                                //16bitの場合none利用
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start32bitOffset))
                                    , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                    ctDefaultName, ConnectorLabel.PRESET.ToString(), ConnectorUC.ConnectorType.Preset, true);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(入力)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="wVal">更新対象の値</param>
        /// <param name="conKind">コネクタ種別データ</param>
        private void RenovateCounterTimerUnitForConnectorInput(CounterTimer unit, UInt16 wVal, UInt16 conKind)
        {
            String ctDefaultName = unit.DefaultName; //カウンタ・タイマ

            // connType and connString are parallel arrays: index 0 is RUN, 1 STOP, 2 UP, 3 DOWN, 4
            // Preset and 5 Latch.
            ConnectorUC.ConnectorType[] connType = new ConnectorUC.ConnectorType[6] 
            { ConnectorUC.ConnectorType.Run, ConnectorUC.ConnectorType.Stop, ConnectorUC.ConnectorType.Up, ConnectorUC.ConnectorType.Down, ConnectorUC.ConnectorType.Preset, ConnectorUC.ConnectorType.Latch };
            String[] connString = new string[6] { "RUN", "STOP", "UP", "DOWN", "Preset", "Latch" };
            int connKindIdx = -1;
            int start16bitOffset = 6;
            int start32bitOffsetOutputTemp = 2;

            // The low byte picks the target connector. 0x37, 0x3D, their 0xB7 and 0xBD partners,
            // and any unlisted byte leave the index at -1, so nothing is wired.
            switch (conKind)
            {
                case 0x36://54:
                case 0xB6://182:
                    connKindIdx = 2;
                    break;
                case 0x37://55:
                case 0xB7://183:
                    break;
                case 0x38://56:
                case 0xB8://184:
                    connKindIdx = 3;
                    break;
                case 0x3C://60:
                case 0xBC://188:
                    connKindIdx = 0;
                    break;
                case 0x3D://61:
                case 0xBD://189:
                    break;
                case 0x3E://62:
                case 0xBE://190:
                    connKindIdx = 1;
                    break;
            }

            // Only indices 0 to 3 pass this test, so the Preset and Latch entries of the arrays
            // are not reached from this method.
            if (connKindIdx < 4 && connKindIdx > -1) //2bit*4種類分まで
            {
                // Bits 0 and 1 wire from the input-signal event, bits 6 and 7 from events 0 and 1,
                // and bits 8 and 9 from events 0 and 1 on 32-bit kinds or events 2 and 3
                // otherwise. Example: low byte 0x3C with word 0x0041 wires RUN from Output0 and
                // from event 0.
                for (int j = 0; j < 10; j++)
                {
                    if ((wVal & (1 << j)) == (1 << j))
                    {
                        switch (j)
                        {
                            case 0:
                                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output,
                                ctDefaultName, connString[connKindIdx], connType[connKindIdx]);
                                break;
                            case 1:
                                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output,
                                ctDefaultName, connString[connKindIdx], connType[connKindIdx]);
                                break;
                            case 6:
                            case 7:
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start16bitOffset))
                                , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                ctDefaultName, connString[connKindIdx], connType[connKindIdx], true);
                                break;
                            case 8:
                            case 9:
                                if (unit.MyCounterSubKind == CounterKind.CounterTimer32bit_signed ||
                                    unit.MyCounterSubKind == CounterKind.CounterTimer32bit_unsigned)
                                {
                                    //32bitのみ利用規格とする
                                    AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start32bitOffsetOutputTemp - start16bitOffset))
                                    , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                    ctDefaultName, connString[connKindIdx], connType[connKindIdx], true);
                                }
                                else
                                {
                                    //16bitの場合none利用
                                    AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], (j - start16bitOffset))
                                    , ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                    ctDefaultName, connString[connKindIdx], connType[connKindIdx], true);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(ラッチ)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="wVal">更新対象の値</param>
        /// <param name="item">更新対象のアドレスと値</param>
        private void RenovateCounterTimerUnitForConnectorLatch(CounterTimer unit, UInt16 wVal, KeyValuePair<UInt16, UInt16> item)
        {
            String ctDefaultName = unit.DefaultName; //カウンタ・タイマ
            // Only the four words at absolute addresses 0x2100 to 0x2106 are read; any other key
            // does nothing.
            switch (item.Key)
            {
                case 0x2100:
                case 0x2102:
                case 0x2104:
                case 0x2106:
                    if (wVal != 0)
                    {
                        // The four-bit group starts at bit 0, moves up 8 bits for an odd parent
                        // AD, and moves up 4 more for counter/timer channel 1 or higher. Example:
                        // parent AD 3 and channel 1 give mask 0x1000, so word 0x3000 wires events
                        // 0 and 1 to the Latch connector.
                        int mask = 0x0001;

                        if (mParentCounterUnit.MyAD % 2 != 0)
                        {
                            mask = mask << 8;
                        }
                        if (unit.MyAD != 0)
                        {
                            mask = mask << 4; //Ｄ言語側オフセットインクリメント、回路はch1接続が一つアフター
                        }

                        for (int j = 0; j < 4; j++)
                        {
                            if ((wVal & (mask << j)) == (mask << j))
                            {
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[11], j),
                                ConnectorLabel.Output.ToString(), ConnectorUC.ConnectorType.Output,
                                ctDefaultName, ConnectorLabel.Latch.ToString(), ConnectorUC.ConnectorType.Latch, true);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// カウンタ表示情報登録の登録
        /// </summary>
        private void RenovateCounterTimerUnitForValue(CounterTimer unit, Byte[] registerData)
        {
            //作業用変数の初期化
            Bit32Bit16Union upperLimit_SL;
            // Four values are tracked, each with a union and a pair of low/high arrival flags.
            // They are local, so two halves pair up only when both appear in this unit's address
            // list during a single call.
            upperLimit_SL = new Bit32Bit16Union();
            Boolean[] upperLowHiSetFlg = new Boolean[2] { false, false }; //32bit時は四回レジスタが設置されるため、レジスタの上限下限の設定確認

            Bit32Bit16Union lowerLimit_SL;
            lowerLimit_SL = new Bit32Bit16Union();
            Boolean[] lowerLowHiSetFlg = new Boolean[2] { false, false };

            Bit32Bit16Union addValue_SL;
            addValue_SL = new Bit32Bit16Union();
            Boolean[] addValueLowHiSetFlg = new Boolean[2] { false, false };

            Bit32Bit16Union presetValue_SL;
            presetValue_SL = new Bit32Bit16Union();
            Boolean[] presetValueLowHiSetFlg = new Boolean[2] { false, false };

            foreach (UInt16 subAddr in unit.MyAddressList)
            {
                UInt16 wVal = BitConverter.ToUInt16(registerData, subAddr);

                // Offsets here are relative to the counter/timer's own first address.
                switch (subAddr - unit.MyFirstAddress) //オフセットアドレスによるスイッチ
                {
                    case 0x0000:
                    case 0x0080:
                        {
                            int tmpComp = 0;
                            // The low nibble maps to the clock combo: values 3 to 8 give 1 to 6,
                            // and anything else gives 0. Example: 0x0025 has nibble 5, which gives
                            // 3.
                            switch (wVal & 0x0f)
                            {
                                case 0x03:
                                    tmpComp = 1;
                                    break;
                                case 0x04: //ADD-UP
                                    tmpComp = 2;
                                    break;
                                case 0x05: //UP
                                    tmpComp = 3;
                                    break;
                                case 0x06:
                                    tmpComp = 4;
                                    break;
                                case 0x07:
                                    tmpComp = 5;
                                    break;
                                case 0x08:
                                    tmpComp = 6;
                                    break;
                                default:
                                    tmpComp = 0;
                                    break;
                            }
                            unit.ClockCmbBox = tmpComp; //カウンタ・タイマ
                        }
                        break;
                    case 0x0030:
                        // Bit 15 is count enable, bit 7 count mode, bit 6 add mode, bit 1
                        // stop-preset and bit 0 preset-stop. Example: 0x8041 gives enable 1, count
                        // mode 0, add mode 1, stop-preset 0 and preset-stop 1.
                        unit.CountEnableCmbBox = (wVal & 0x8000) >> 15;
                        unit.CountModeCmbBox = (wVal & 0x0080) >> 7;
                        unit.AddModeCmbBox = (wVal & 0x0040) >> 6;
                        unit.StopPresetCmbBox = (wVal & 0x0002) >> 1;
                        unit.PresetStopCmbBox = wVal & 0x0001;
                        break;
                    case 0x00B0:
                        // Offset 0xB0 carries the same fields but is applied only for 16-bit
                        // kinds.
                        if (unit.MyCounterSubKind == CounterKind.CounterTimer16bit_signed ||
                            unit.MyCounterSubKind == CounterKind.CounterTimer16bit_unsigned)
                        {
                            unit.CountEnableCmbBox = (wVal & 0x8000) >> 15;
                            unit.CountModeCmbBox = (wVal & 0x0080) >> 7;
                            unit.AddModeCmbBox = (wVal & 0x0040) >> 6;
                            unit.StopPresetCmbBox = (wVal & 0x0002) >> 1;
                            unit.PresetStopCmbBox = wVal & 0x0001;
                        }
                        break;
                    // Each pair of offsets feeds the low half (first of the pair) and the high
                    // half (second) of the upper limit, lower limit, add value and preset value.
                    case 0x0210:
                        RenovateCounterTimerUnitForValueUpperLimitDown(unit, wVal, ref upperLimit_SL, ref upperLowHiSetFlg);
                        break;
                    case 0x0212:
                        RenovateCounterTimerUnitForValueUpperLimitUp(unit, wVal, ref upperLimit_SL, ref upperLowHiSetFlg);
                        break;
                    case 0x0214:
                        RenovateCounterTimerUnitForValueLowerLimitDown(unit, wVal, ref lowerLimit_SL, ref lowerLowHiSetFlg);
                        break;
                    case 0x0216:
                        RenovateCounterTimerUnitForValueLowerLimitUp(unit, wVal, ref lowerLimit_SL, ref lowerLowHiSetFlg);
                        break;
                    case 0x0218:
                        RenovateCounterTimerUnitForValueAddDown(unit, wVal, ref addValue_SL, ref addValueLowHiSetFlg);
                        break;
                    case 0x021A:
                        RenovateCounterTimerUnitForValueAddUp(unit, wVal, ref addValue_SL, ref addValueLowHiSetFlg);
                        break;
                    case 0x0200:
                        RenovateCounterTimerUnitForValuePresetDown(unit, wVal, ref presetValue_SL, ref presetValueLowHiSetFlg);
                        break;
                    case 0x0202:
                        RenovateCounterTimerUnitForValuePresetUp(unit, wVal, ref presetValue_SL, ref presetValueLowHiSetFlg);
                        break;

                    // These offsets, and any other unlisted one, change nothing.
                    case 0x0201:
                    case 0x0211:
                    case 0x0213:
                    case 0x0215:
                    case 0x0217:
                    case 0x0219:
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit上限値下位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="upperLimit">更新対象の32bit構造体</param>
        /// <param name="upperLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueUpperLimitDown(CounterTimer unit, UInt16 data, ref Bit32Bit16Union upperLimit, ref Boolean[] upperLowHiSetFlg)
        {
            // The low half is stored and its flag set. 16-bit kinds display this half at once,
            // signed or unsigned. 32-bit kinds show the full value only when the high half has
            // already arrived, and then clear both flags. Example: high then low sets flag 1, then
            // flag 0, shows the 32-bit value and resets both.
            upperLimit.ui16Low = data;
            upperLowHiSetFlg[0] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.UpperLimitTxtBox = upperLimit.si16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.UpperLimitTxtBox = upperLimit.ui16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (upperLowHiSetFlg[1] == true)
                        {
                            unit.UpperLimitTxtBox = upperLimit.si32.ToString();
                            upperLowHiSetFlg[0] = false;
                            upperLowHiSetFlg[1] = false;
                        }
                        break;
                    }
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (upperLowHiSetFlg[1] == true)
                        {
                            unit.UpperLimitTxtBox = upperLimit.ui32.ToString();
                            upperLowHiSetFlg[0] = false;
                            upperLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit上限値上位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="upperLimit">更新対象の32bit構造体</param>
        /// <param name="upperLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueUpperLimitUp(CounterTimer unit, UInt16 data, ref Bit32Bit16Union upperLimit, ref Boolean[] upperLowHiSetFlg)
        {
            // Mirror of the low-half handler. For 16-bit kinds it overwrites the box with the high
            // half, so whichever of the two offsets comes later in the address list decides what
            // is shown.
            upperLimit.ui16Hi = data;
            upperLowHiSetFlg[1] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.UpperLimitTxtBox = upperLimit.si16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.UpperLimitTxtBox = upperLimit.ui16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (upperLowHiSetFlg[0] == true)
                        {
                            unit.UpperLimitTxtBox = upperLimit.si32.ToString();
                            upperLowHiSetFlg[0] = false;
                            upperLowHiSetFlg[1] = false;
                        }
                        break;
                    }
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (upperLowHiSetFlg[0] == true)
                        {
                            unit.UpperLimitTxtBox = upperLimit.ui32.ToString();
                            upperLowHiSetFlg[0] = false;
                            upperLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit下限値下位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="lowerLimit">更新対象の32bit構造体</param>
        /// <param name="lowerLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueLowerLimitDown(CounterTimer unit, UInt16 data, ref Bit32Bit16Union lowerLimit, ref Boolean[] lowerLowHiSetFlg)
        {
            // Lower-limit low half, with the same pairing rule: 16-bit kinds show it at once, and
            // 32-bit kinds wait for the high half and then clear both flags.
            lowerLimit.ui16Low = data;
            lowerLowHiSetFlg[0] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.LowerLimitTxtBox = lowerLimit.si16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.LowerLimitTxtBox = lowerLimit.ui16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (lowerLowHiSetFlg[1] == true)
                        {
                            unit.LowerLimitTxtBox = lowerLimit.si32.ToString();
                            lowerLowHiSetFlg[0] = false;
                            lowerLowHiSetFlg[1] = false;
                        }
                        break;
                    }
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (lowerLowHiSetFlg[1] == true)
                        {
                            unit.LowerLimitTxtBox = lowerLimit.ui32.ToString();
                            lowerLowHiSetFlg[0] = false;
                            lowerLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit下限値上位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="lowerLimit">更新対象の32bit構造体</param>
        /// <param name="lowerLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueLowerLimitUp(CounterTimer unit, UInt16 data, ref Bit32Bit16Union lowerLimit, ref Boolean[] lowerLowHiSetFlg)
        {
            // Lower-limit high half; for 16-bit kinds the later of the two offsets in the address
            // list decides the displayed text.
            lowerLimit.ui16Hi = data;
            lowerLowHiSetFlg[1] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.LowerLimitTxtBox = lowerLimit.si16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.LowerLimitTxtBox = lowerLimit.ui16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (lowerLowHiSetFlg[0] == true)
                        {
                            unit.LowerLimitTxtBox = lowerLimit.si32.ToString();
                            lowerLowHiSetFlg[0] = false;
                            lowerLowHiSetFlg[1] = false;
                        }
                        break;
                    }
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (lowerLowHiSetFlg[0] == true)
                        {
                            unit.LowerLimitTxtBox = lowerLimit.ui32.ToString();
                            lowerLowHiSetFlg[0] = false;
                            lowerLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit加算値下位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="addValue">更新対象の32bit構造体</param>
        /// <param name="addValueLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueAddDown(CounterTimer unit, UInt16 data, ref Bit32Bit16Union addValue, ref Boolean[] addValueLowHiSetFlg)
        {
            // Add values are displayed unsigned for both signed and unsigned kinds, as a 16-bit
            // half or as the full 32-bit value once both halves are present.
            addValue.ui16Low = data;
            addValueLowHiSetFlg[0] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.AddValueTxtBox = addValue.ui16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (addValueLowHiSetFlg[1] == true)
                        {
                            unit.AddValueTxtBox = addValue.ui32.ToString();
                            addValueLowHiSetFlg[0] = false;
                            addValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bit加算値上位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="addValue">更新対象の32bit構造体</param>
        /// <param name="addValueLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValueAddUp(CounterTimer unit, UInt16 data, ref Bit32Bit16Union addValue, ref Boolean[] addValueLowHiSetFlg)
        {
            // High half of the add value, again always shown unsigned; 32-bit kinds display it
            // only once the low half is also present.
            addValue.ui16Hi = data;
            addValueLowHiSetFlg[1] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.AddValueTxtBox = addValue.ui16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (addValueLowHiSetFlg[0] == true)
                        {
                            unit.AddValueTxtBox = addValue.ui32.ToString();
                            addValueLowHiSetFlg[0] = false;
                            addValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bitプリセット値下位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="presetValue">更新対象の32bit構造体</param>
        /// <param name="presetValueLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValuePresetDown(CounterTimer unit, UInt16 data, ref Bit32Bit16Union presetValue, ref Boolean[] presetValueLowHiSetFlg)
        {
            // Preset low half, paired the same way as the limits, shown signed or unsigned
            // according to the counter/timer's sub-kind.
            presetValue.ui16Low = data;
            presetValueLowHiSetFlg[0] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.PresetValueTxtBox = presetValue.si16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.PresetValueTxtBox = presetValue.ui16Low.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (presetValueLowHiSetFlg[1] == true)
                        {
                            unit.PresetValueTxtBox = presetValue.si32.ToString();
                            presetValueLowHiSetFlg[0] = false;
                            presetValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }
                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (presetValueLowHiSetFlg[1] == true)
                        {
                            unit.PresetValueTxtBox = presetValue.ui32.ToString();
                            presetValueLowHiSetFlg[0] = false;
                            presetValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// カウンタ表示情報登録(16bitプリセット値上位)の登録
        /// </summary>
        /// <param name="unit">更新対象のカウンタ・タイマインスタンス</param>
        /// <param name="data">更新対象の値</param>
        /// <param name="presetValue">更新対象の32bit構造体</param>
        /// <param name="presetValueLowHiSetFlg">上位下位取り込み済みフラグ</param>
        private void RenovateCounterTimerUnitForValuePresetUp(CounterTimer unit, UInt16 data, ref Bit32Bit16Union presetValue, ref Boolean[] presetValueLowHiSetFlg)
        {
            // Preset high half; for 32-bit kinds the full value appears only when the low half has
            // already been stored in this call.
            presetValue.ui16Hi = data;
            presetValueLowHiSetFlg[1] = true;

            switch (unit.MyCounterSubKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    {
                        unit.PresetValueTxtBox = presetValue.si16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer16bit_unsigned:
                    {
                        unit.PresetValueTxtBox = presetValue.ui16Hi.ToString();
                        break;
                    }
                case CounterKind.CounterTimer32bit_signed:
                    {
                        if (presetValueLowHiSetFlg[0] == true)
                        {
                            unit.PresetValueTxtBox = presetValue.si32.ToString();
                            presetValueLowHiSetFlg[0] = false;
                            presetValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }

                case CounterKind.CounterTimer32bit_unsigned:
                    {
                        if (presetValueLowHiSetFlg[0] == true)
                        {
                            unit.PresetValueTxtBox = presetValue.ui32.ToString();
                            presetValueLowHiSetFlg[0] = false;
                            presetValueLowHiSetFlg[1] = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 比較表示情報登録
        /// </summary>
        /// <param name="unit">更新対象の比較ユニットインスタンスのインスタンス</param>
        /// <param name="registerData">全レジスタ</param>
        /// <param name="compData">コンペア関連登録情報</param>
        private void RenovateCompareUnit(Compare2 unit, Byte[] registerData, CompareInfo compData)
        {
            // Returns without any change when either the unit or the register image is missing.
            if (unit == null || registerData == null)
            {
                return;
            }

            // Mode words are masked to their low three bits before mapping.
            const ushort cmpMask = 0x0007;
            Bit32Bit16Union[] cmpVal = new Bit32Bit16Union[2];
            Boolean[,] cmpValLowHiSetFlg = new Boolean[2, 2] { { false, false }, { false, false } };

            foreach (UInt16 subAddr in unit.MyAddressList) //MyAddressList = CountEnable(70h/74h),CountMode(70h/74h),CompareValueA(208h&20Ah&20Ch&20Eh/288h&28Ah&28Ch&28Eh)/CompareValueB(210h&212h&214h&216h/290h&292h&294h&296h)
            {
                ushort wVal = BitConverter.ToUInt16(registerData, subAddr);
                // Offsets here are relative to this counter's base address, not to the compare
                // unit's own first address.
                UInt16 wOfs = (UInt16)(subAddr - this.BaseAddress);

                switch (wOfs)
                {
                    // Offsets 0x46 and 0x4A update modes A and B only for 16-bit kinds; 32-bit
                    // kinds ignore them.
                    case 0x0046:  //CompareModeAのUserAddress用
                    case 0x004A:
                        {
                            switch (this.ParentCounterUnit.MyCounterKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                case CounterKind.CounterTimer16bit_unsigned:
                                    {
                                        int tmpComp = 0;
                                        // The masked values map 1 to 1, 2 to 2, 4 to 3, 3 to 4, 5
                                        // to 5 and 6 to 6, and 0 or 7 map to 0. Example: 0x000B
                                        // masks to 3 and shows mode 4.
                                        switch (wVal & cmpMask)
                                        {
                                            case 0x0001:
                                                tmpComp = 1;
                                                break;
                                            case 0x0002:
                                                tmpComp = 2;
                                                break;
                                            case 0x0004: //ADD-UP
                                                tmpComp = 3;
                                                break;
                                            case 0x0003: //UP
                                                tmpComp = 4;
                                                break;
                                            case 0x0005:
                                                tmpComp = 5;
                                                break;
                                            case 0x0006:
                                                tmpComp = 6;
                                                break;
                                            default:
                                                tmpComp = 0;
                                                break;
                                        }
                                        if (wOfs == 0x004A)
                                        {
                                            unit.CompareModeBCmbBox = tmpComp;
                                        }
                                        else
                                        {
                                            unit.CompareModeACmbBox = tmpComp;
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    // Offsets 0xC6 and 0xCA set modes A and B for every counter kind with the same
                    // mapping.
                    case 0x00C6: //CompareMode用
                    case 0x00CA:
                        {
                            int tmpComp = 0;
                            switch (wVal & cmpMask)
                            {
                                case 0x0001:
                                    tmpComp = 1;
                                    break;
                                case 0x0002:
                                    tmpComp = 2;
                                    break;
                                case 0x0004: //ADD-UP
                                    tmpComp = 3;
                                    break;
                                case 0x0003: //UP
                                    tmpComp = 4;
                                    break;
                                case 0x0005:
                                    tmpComp = 5;
                                    break;
                                case 0x0006:
                                    tmpComp = 6;
                                    break;
                                default:
                                    tmpComp = 0;
                                    break;
                            }
                            if (wOfs == 0x00CA)
                            {
                                unit.CompareModeBCmbBox = tmpComp;
                            }
                            else
                            {
                                unit.CompareModeACmbBox = tmpComp;
                            }
                        }
                        break;
                    // Compare value A uses 0x208 (low) and 0x20A (high), and B uses 0x20C and
                    // 0x20E. 32-bit kinds pair the halves with the same flag scheme as the
                    // counter/timer values, one flag pair per compare value.
                    case 0x0208:
                        {
                            cmpVal[0].ui16Low = wVal;
                            cmpValLowHiSetFlg[0, 0] = true;

                            switch (this.ParentCounterUnit.MyCounterKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    {
                                        unit.CompareValueATextBox = cmpVal[0].si16Low.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer16bit_unsigned:
                                    {
                                        unit.CompareValueATextBox = cmpVal[0].ui16Low.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_signed:
                                    {
                                        if (cmpValLowHiSetFlg[0, 1] == true)
                                        {
                                            unit.CompareValueATextBox = cmpVal[0].si32.ToString();
                                            cmpValLowHiSetFlg[0, 0] = false;
                                            cmpValLowHiSetFlg[0, 1] = false;
                                        }
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_unsigned:
                                    {
                                        if (cmpValLowHiSetFlg[0, 1] == true)
                                        {
                                            unit.CompareValueATextBox = cmpVal[0].ui32.ToString();
                                            cmpValLowHiSetFlg[0, 0] = false;
                                            cmpValLowHiSetFlg[0, 1] = false;
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    case 0x020A:
                        {
                            cmpVal[0].ui16Hi = wVal;
                            cmpValLowHiSetFlg[0, 1] = true;

                            switch (this.ParentCounterUnit.MyCounterKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    {
                                        unit.CompareValueATextBox = cmpVal[0].si16Hi.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer16bit_unsigned:
                                    {
                                        unit.CompareValueATextBox = cmpVal[0].ui16Hi.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_signed:
                                    {
                                        if (cmpValLowHiSetFlg[0, 0] == true)
                                        {
                                            unit.CompareValueATextBox = cmpVal[0].si32.ToString();
                                            cmpValLowHiSetFlg[0, 0] = false;
                                            cmpValLowHiSetFlg[0, 1] = false;
                                        }
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_unsigned:
                                    {
                                        if (cmpValLowHiSetFlg[0, 0] == true)
                                        {
                                            unit.CompareValueATextBox = cmpVal[0].ui32.ToString();
                                            cmpValLowHiSetFlg[0, 0] = false;
                                            cmpValLowHiSetFlg[0, 1] = false;
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    case 0x020C:
                        {
                            cmpVal[1].ui16Low = wVal;
                            cmpValLowHiSetFlg[1, 0] = true;

                            switch (this.ParentCounterUnit.MyCounterKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    {
                                        unit.CompareValueBTextBox = cmpVal[1].si16Low.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer16bit_unsigned:
                                    {
                                        unit.CompareValueBTextBox = cmpVal[1].ui16Low.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_signed:
                                    {
                                        if (cmpValLowHiSetFlg[1, 1] == true)
                                        {
                                            unit.CompareValueBTextBox = cmpVal[1].si32.ToString();
                                            cmpValLowHiSetFlg[1, 0] = false;
                                            cmpValLowHiSetFlg[1, 1] = false;
                                        }
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_unsigned:
                                    {
                                        if (cmpValLowHiSetFlg[1, 1] == true)
                                        {
                                            unit.CompareValueBTextBox = cmpVal[1].ui32.ToString();
                                            cmpValLowHiSetFlg[1, 0] = false;
                                            cmpValLowHiSetFlg[1, 1] = false;
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                    case 0x020E:
                        {
                            cmpVal[1].ui16Hi = wVal;
                            cmpValLowHiSetFlg[1, 1] = true;
                            switch (this.ParentCounterUnit.MyCounterKind)
                            {
                                case CounterKind.CounterTimer16bit_signed:
                                    {
                                        unit.CompareValueBTextBox = cmpVal[1].si16Hi.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer16bit_unsigned:
                                    {
                                        unit.CompareValueBTextBox = cmpVal[1].ui16Hi.ToString();
                                        break;
                                    }
                                case CounterKind.CounterTimer32bit_signed:
                                    {
                                        if (cmpValLowHiSetFlg[1, 0] == true)
                                        {
                                            unit.CompareValueBTextBox = cmpVal[1].si32.ToString();
                                            cmpValLowHiSetFlg[1, 0] = false;
                                            cmpValLowHiSetFlg[1, 1] = false;
                                        }
                                        break;
                                    }

                                case CounterKind.CounterTimer32bit_unsigned:
                                    {
                                        if (cmpValLowHiSetFlg[1, 0] == true)
                                        {
                                            unit.CompareValueBTextBox = cmpVal[1].ui32.ToString();
                                            cmpValLowHiSetFlg[1, 0] = false;
                                            cmpValLowHiSetFlg[1, 1] = false;
                                        }
                                        break;
                                    }
                            }
                        }
                        break;
                }
            }

            //比較関連登録情報（非表示）
            if (compData.addId == 3 && compData.compare != null)
            {
                // This runs only when addId is 3 and the list exists. Every enabled entry for this
                // counter and this compare's AD is assigned in turn, so the last matching entry
                // wins.
                foreach (CompareInfoStruct item in compData.compare)
                {
                    ushort enabled = item.enabled;
                    if (enabled.Equals((ushort)1) && item.counterAdNo == this.mParentCounterUnit.MyAD && item.counterTimerAdNo == unit.MyAD)
                    {
                        unit.CompareInfo = item;
                    }
                }
            }
        }

        /// <summary>
        /// 比較比較値・ユーザアドレス情報を変更する。
        /// </summary>
        /// <param name="cmpUnit">更新対象の比較インスタンスのインスタンス</param>
        /// <param name="userAdrs">ユーザアドレス情報</param>
        private void RenovateUserAddress4Compare(Compare2 cmpUnit, PrjUserAddress[] userAdrs)
        {
            // updateFg records which of values A and B has been filled from a user-address record.
            bool[] updateFg = new Boolean[2] { false, false };
            UInt16[] itemUAdr = new UInt16[2]; //[計算対象レジスタ2つ]

            //32bitTypeはアドレスが+2ずれる。
            if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed || 
                mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
            {
                // 32-bit kinds compare user addresses against list entries 4 and 6, and 16-bit
                // kinds against entries 2 and 3, so the address list needs at least seven or four
                // entries respectively.
                itemUAdr[0] = (UInt16)cmpUnit.MyAddressList[4]; //CompareValueAUPPER(16bit)
                itemUAdr[1] = (UInt16)cmpUnit.MyAddressList[6]; //CompareValueBUPPER(16bit)
            }
            else
            {
                itemUAdr[0] = (UInt16)cmpUnit.MyAddressList[2]; //CompareValueA(16bit)
                itemUAdr[1] = (UInt16)cmpUnit.MyAddressList[3]; //CompareValueB(16bit)
            }

            for (int i = 0; i < userAdrs.Length; i++)
            {
                if (this.mParentCounterUnit.MyAD == userAdrs[i].CounterNo)
                {
                    // A record applies when it belongs to this counter and its fpgaLowAdrs equals
                    // either chosen address; its item kind then selects box A or box B.
                    if (itemUAdr[0].Equals(userAdrs[i].fpgaLowAdrs) || itemUAdr[1].Equals(userAdrs[i].fpgaLowAdrs))
                    {
                        switch ((UserAddressItem)userAdrs[i].itemKind)
                        {
                            case UserAddressItem.Cmp_CompareValueA:
                                cmpUnit.CompareValueAUnitAddress.Select();
                                cmpUnit.CompareValueAUnitAddress.Text = userAdrs[i].val.ToString();
                                updateFg[0] = true;
                                break;
                            case UserAddressItem.Cmp_CompareValueB:
                                cmpUnit.CompareValueBUnitAddress.Select();
                                cmpUnit.CompareValueBUnitAddress.Text = userAdrs[i].val.ToString();
                                updateFg[1] = true;
                                break;
                            default:
                                break;
                        }
                    }
                    // Focus inside the compare unit is dropped after every record for this
                    // counter.
                    cmpUnit.ActiveControl = null;
                }
                // The scan stops as soon as both values have been filled, so later matching
                // records are not applied.
                if (updateFg[0] && updateFg[1])
                {
                    return;
                }
            }
        }

        /// <summary>
        /// ﾊﾟﾀｰﾝｼﾞｪﾈﾚｰﾀ表示情報登録
        /// </summary>
        /// <param name="unit">更新対象のﾊﾟﾀｰﾝｼﾞｪﾈﾚｰﾀインスタンス</param>
        /// <param name="registerData">レジスタデータ</param>
        private void RenovatePatternGeneratorUnit(PatternGenerator unit, Byte[] registerData)
        {
            // Each register word is passed to the pattern generator with its address, the same way
            // as for the event units.
            UInt16 tmp = default(UInt16);
            //アドレスでループ
            foreach (UInt16 unitAdr in unit.MyAddressList)
            {
                //指定したレジスタデータを更新
                tmp = BitConverter.ToUInt16(registerData, unitAdr);
                unit.SetData(unitAdr, tmp);
            }
        }

        /// <summary>
        /// CAMｽｲｯﾁ ユーザーアドレス情報登録
        /// </summary>
        /// <param name="csUnit">更新対象のCAMｽｲｯﾁユニットインスタンス</param>
        /// <param name="userAdrs">ユーザーアドレス情報</param>
        private void RenovateUserAddress4CamSwitch(CamSwitch csUnit, PrjUserAddress[] userAdrs)
        {
            // Step item kinds 0 to 15 each write one of the sixteen step boxes, and other kinds
            // are skipped.
            for (int i = 0; i < userAdrs.Length; i++)
            {
                if (this.mParentCounterUnit.MyAD == userAdrs[i].CounterNo)
                {
                    switch ((UserAddressItem)userAdrs[i].itemKind)
                    {
                        case UserAddressItem.CS_Step_No0:
                            csUnit.mStepNoUserAddressTextBox[0].Select();
                            csUnit.mStepNoUserAddressTextBox[0].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No1:
                            csUnit.mStepNoUserAddressTextBox[1].Select();
                            csUnit.mStepNoUserAddressTextBox[1].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No2:
                            csUnit.mStepNoUserAddressTextBox[2].Select();
                            csUnit.mStepNoUserAddressTextBox[2].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No3:
                            csUnit.mStepNoUserAddressTextBox[3].Select();
                            csUnit.mStepNoUserAddressTextBox[3].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No4:
                            csUnit.mStepNoUserAddressTextBox[4].Select();
                            csUnit.mStepNoUserAddressTextBox[4].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No5:
                            csUnit.mStepNoUserAddressTextBox[5].Select();
                            csUnit.mStepNoUserAddressTextBox[5].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No6:
                            csUnit.mStepNoUserAddressTextBox[6].Select();
                            csUnit.mStepNoUserAddressTextBox[6].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No7:
                            csUnit.mStepNoUserAddressTextBox[7].Select();
                            csUnit.mStepNoUserAddressTextBox[7].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No8:
                            csUnit.mStepNoUserAddressTextBox[8].Select();
                            csUnit.mStepNoUserAddressTextBox[8].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No9:
                            csUnit.mStepNoUserAddressTextBox[9].Select();
                            csUnit.mStepNoUserAddressTextBox[9].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No10:
                            csUnit.mStepNoUserAddressTextBox[10].Select();
                            csUnit.mStepNoUserAddressTextBox[10].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No11:
                            csUnit.mStepNoUserAddressTextBox[11].Select();
                            csUnit.mStepNoUserAddressTextBox[11].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No12:
                            csUnit.mStepNoUserAddressTextBox[12].Select();
                            csUnit.mStepNoUserAddressTextBox[12].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No13:
                            csUnit.mStepNoUserAddressTextBox[13].Select();
                            csUnit.mStepNoUserAddressTextBox[13].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No14:
                            csUnit.mStepNoUserAddressTextBox[14].Select();
                            csUnit.mStepNoUserAddressTextBox[14].Text = userAdrs[i].val.ToString();
                            break;
                        case UserAddressItem.CS_Step_No15:
                            csUnit.mStepNoUserAddressTextBox[15].Select();
                            csUnit.mStepNoUserAddressTextBox[15].Text = userAdrs[i].val.ToString();
                            break;
                        default:
                            break;
                    }
                    // The unit's active control is cleared after each record for this counter,
                    // leaving no step box focused.
                    csUnit.ActiveControl = null;
                }
            }
        }

        /// <summary>
        /// CAMｽｲｯﾁ表示情報登録
        /// </summary>
        /// <param name="unit">更新対象のCAMｽｲｯﾁのインスタンス</param>
        /// <param name="registerData">レジスタデータ</param>
        private void RenovateCamSwitchUnit(CamSwitch unit, Byte[] registerData)
        {
            //カウンタ・タイマから値を取ってくる
            //UpperLimit / LowerLimit / OverFlow / UnderFlow / LeftMargin / RightMargin
            UnitsBaseUC ctUnit = this.mCounterDataMng.GetUnitData(this.CounterName,
                String.Format(ConstClass.CounterTimerKindName[(int)mParentCounterUnit.MyCounterKind], 0), false);
            // Counter/timer 0 is looked up with this counter's name as the first argument; if the
            // result is not a CounterTimer, nothing changes.
            CounterTimer counterTimerUnit = ctUnit as CounterTimer;
            if (counterTimerUnit != null)
            {
                // The upper and lower limits are copied as text, exactly as the counter/timer
                // currently shows them.
                unit.UpperLimitText = counterTimerUnit.UpperLimitTxtBox;
                unit.LowerLimitText = counterTimerUnit.LowerLimitTxtBox;
                //1回～16回ループ
                if (unit.MyAddressList != null)
                {
                    int numOfStep = 0;
                    int[] handleAddrIndex = new int[2]; //[0]=Handle/[1]=HandleUpAddressIndex
                    // stepNo holds one union for each pair of register words.
                    Bit32Bit16Union[] stepNo = new Bit32Bit16Union[unit.MyAddressList.Count / 2];
                    Bit32Bit16Union SLOver_Upper;
                    SLOver_Upper = new Bit32Bit16Union(); //SL OverMax値
                    Bit32Bit16Union SLUnder_Lower;
                    SLUnder_Lower = new Bit32Bit16Union(); //SL UnderMax値

                    if (unit.MyCounterSubKind == CounterKind.CounterTimer32bit_signed)
                    {
                        SLUnder_Lower.si32 = (Int32)ctUnit.GetMaxVal(unit.MyCounterSubKind);
                        SLOver_Upper.si32 = SLUnder_Lower.si32;
                    }
                    else
                    {
                        SLUnder_Lower.ui32 = (UInt32)ctUnit.GetMaxVal(unit.MyCounterSubKind);
                        SLOver_Upper.ui32 = SLUnder_Lower.ui32;
                    }

                    UInt16[] hndUpState = new UInt16[2] { 0, 1 }; //[ハンドル種別]0=LOW/1=UP
                    UInt16 Handle;
                    // Stephigh is indexed by the address's low byte divided by 2, not by list
                    // position, so every low byte halved must be below the list count. Example: an
                    // address with low byte 0x40 lands at index 32.
                    UInt16[] Stephigh = new UInt16[unit.MyAddressList.Count];

                    Handle = 0;

                    //Count変数によるステップ数の算出
                    int Count = 0;
                    foreach (UInt16 subAddr in unit.MyAddressList)
                    {
                        Stephigh[((subAddr & 0xFF) / 2)] = BitConverter.ToUInt16(registerData, subAddr);

                        // The word at low byte 0x40, shifted right by 1, forms bits 0 to 14 of
                        // Handle; the word at 0x42, shifted left by 15 and cut to 16 bits,
                        // supplies bit 15. Example: words 0x00F6 and 0x0001 give Handle 0x807B.
                        if ((subAddr & 0xFF) == 0x40) //Handle
                        {
                            // handleAddrIndex records the list positions at which these two words
                            // were read.
                            handleAddrIndex[0] = Count;
                            Handle |= (UInt16)(Stephigh[((subAddr & 0xFF) / 2)] >> 1);
                        }
                        else if ((subAddr & 0xFF) == 0x42) //Handle
                        {
                            handleAddrIndex[1] = Count;
                            Handle |= (UInt16)(Stephigh[((subAddr & 0xFF) / 2)] << 15);
                        }
                        Count++;
                    }

                    // Words are paired in order: i and i+1 build one union, so the word count must
                    // be even.
                    for (int i = 0; i < Stephigh.Length; i = i + 2)
                    {
                        stepNo[i / 2] = new Bit32Bit16Union(Stephigh[i], Stephigh[i + 1]);

                        // This compares the Stephigh index with the list positions recorded above.
                        // When they match, bit 0 of that pair's low half selects combo index 1 if
                        // set and 0 if clear.
                        if ((i == handleAddrIndex[0]) || (i == handleAddrIndex[1]))
                        {
                            if ((stepNo[i / 2].ui16Low & 0x0001) == hndUpState[1]) //Handle
                            {
                                unit.LowHighCmbBoxSelIdx = 1;
                            }
                            else
                            {
                                unit.LowHighCmbBoxSelIdx = 0;
                            }
                        }
                    }

                    // Steps are shown unsigned for the 32-bit unsigned kind and signed for every
                    // other kind.
                    for (int i = 0; i < stepNo.Length; i++)
                    {
                        if (this.mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                        {
                            unit.SetStepNoText(i, stepNo[i].ui32.ToString());
                        }
                        else
                        {
                            unit.SetStepNoText(i, stepNo[i].si32.ToString());
                        }
                    }

                    numOfStep = 0;

                    //Handleの変化した数を取得する
                    int currBit = unit.LowHighCmbBoxSelIdx;

                    // numOfStep counts the places where neighbouring bits of Handle differ,
                    // starting from the combo state, and then one is subtracted. Example: combo 0
                    // and Handle 0x000F change at bit 0 and at bit 4, giving 2, which is stored as
                    // index 1.
                    for (int i = 0; i < 16; i++)
                    {
                        if (((Handle >> i) & 0x01) != currBit)
                        {
                            numOfStep++;
                        }
                        currBit = (Handle >> i) & 0x01;
                    }

                    if (numOfStep > 0)
                    {
                        numOfStep--;
                    }
                    unit.NumberOfStepCmbBoxIndex = numOfStep;
                }
            }
        }

        /// <summary>
        /// SET/RESETのコネクタ接続線読み込処理
        /// </summary>
        /// <param name="no">AD番号</param>
        /// <param name="conData">アドレスとレジスタ値</param>
        private void ConnectingSetReset(int no, Dictionary<UInt16, UInt16> conData)
        {
            // A low byte of 0x4E or 0xCE marks a Set word; any other address is treated as Reset.
            String connKind = String.Empty;
            // Bits 0x01 and 0x02 wire input-signal-event outputs 0 and 1, bits 0x10 and 0x40 wire
            // compare no's Output0, and bits 0x20 and 0x80 wire its Output1, all into Set/Reset
            // no.
            UInt16[] cmpVal = { 0x0001, 0x0002, 0x0010, 0x0020, 0x0040, 0x0080 };
            foreach (var item in conData)
            {
                if ((item.Key & 0xFF) == 0x4E || (item.Key & 0xFF) == 0xCE)
                {
                    connKind = ConnectorLabel.Set.ToString();
                }
                else
                {
                    connKind = ConnectorLabel.Reset.ToString();
                }
                // Each set bit adds one wire. Example: a Set word of 0x0011 wires Output0 of the
                // input-signal event and Output0 of compare no to the Set connector.
                for (int i = 0; i < cmpVal.Length; i++)
                {
                    if ((item.Value & cmpVal[i]) == cmpVal[i])
                    {
                        switch (i)
                        {
                            case 0:
                                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output,
                                    String.Format(ConstClass.CounterDetailUnitsDefaultName[9], no), connKind, ConnectorUC.ConnectorType.Input);
                                break;
                            case 1:
                                AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output,
                                    String.Format(ConstClass.CounterDetailUnitsDefaultName[9], no), connKind, ConnectorUC.ConnectorType.Input);
                                break;
                            case 2:
                            case 4:
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[6], no), ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output,
                                    String.Format(ConstClass.CounterDetailUnitsDefaultName[9], no), connKind, ConnectorUC.ConnectorType.Input);
                                break;
                            case 3:
                            case 5:
                                AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[6], no), ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output,
                                    String.Format(ConstClass.CounterDetailUnitsDefaultName[9], no), connKind, ConnectorUC.ConnectorType.Input);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 出力のコネクタ接続線読み込処理
        /// </summary>
        /// <param name="ad52">出力設定１の指定データ</param>
        /// <param name="ad06">入力条件の指定データ</param>
        /// <param name="ad4c">出力条件１の指定データ</param>
        /// <param name="adcc">出力条件１の指定データ</param>
        /// <param name="add2">出力設定１の指定データ</param>
        private void ConnectingOutput(UInt16 ad52, UInt16 ad06, UInt16 ad4c, UInt16 adcc, UInt16 add2)
        {
            // Which Set/Reset drives output 0 depends on the kind. For 16-bit kinds, Set/Reset 0
            // needs ad52 bit 1 and ad06 bit 0, and Set/Reset 1 needs add2 bit 1 and ad06 bit 1.
            // For 32-bit kinds, Set/Reset 0 needs add2 bit 1 and ad06 bit 1.
            switch (mParentCounterUnit.MyCounterKind)
			{
				case CounterKind.CounterTimer16bit_signed:
                case CounterKind.CounterTimer16bit_unsigned:
                    if ((ad52 & 2) == 2 && (ad06 & 1) == 1)
					{
						// 出力イベント(Ch0 スタートアドレス = 0x52[1], 出力イベント選択 0x06[0])
						// 16bit
						AutoConnecting(
                            String.Format(ConstClass.CounterDetailUnitsDefaultName[9], 0),
                            ConnectorLabel.Output.ToString(),
                            ConnectorUC.ConnectorType.Output,
							String.Format("{0}{1}", ConstClass.CounterDetailUnitsDefaultName[10], 0),
							ConnectorLabel.Input.ToString(),
							ConnectorUC.ConnectorType.Input);
					}
					if ((add2 & 2) == 2 && (ad06 & 2) == 2)
					{
						// 出力イベント(Ch1 スタートアドレス = 0xd2[1], 出力イベント選択 0x06[1])
						AutoConnecting(
                            String.Format(ConstClass.CounterDetailUnitsDefaultName[9], 1),
                            ConnectorLabel.Output.ToString(),
                            ConnectorUC.ConnectorType.Output,
							String.Format("{0}{1}", ConstClass.CounterDetailUnitsDefaultName[10], 0),
							ConnectorLabel.Input.ToString(),
							ConnectorUC.ConnectorType.Input);
					}
					break;
				case CounterKind.CounterTimer32bit_signed:
				case CounterKind.CounterTimer32bit_unsigned:
					if ((add2 & 2) == 2 && (ad06 & 2) == 2)
					{
						// 出力イベント(Ch0 スタートアドレス = 0xd2[1], 出力イベント選択 0x06[1])
						// 32(16)bit
						AutoConnecting(
                            String.Format(ConstClass.CounterDetailUnitsDefaultName[9], 0),
                            ConnectorLabel.Output.ToString(), 
                            ConnectorUC.ConnectorType.Output, 
							String.Format("{0}{1}", ConstClass.CounterDetailUnitsDefaultName[10],0),
							ConnectorLabel.Input.ToString(),
							ConnectorUC.ConnectorType.Input);
					}
					break;
			}

			// For every kind, ad06, ad4c and ad52 all having bit 0 set wires input-signal-event
			// Output0 to output 0; a single even word among the three blocks it.
			if ((ad06 & 1) == 1 && (ad4c & 1) == 1 && (ad52 & 1) == 1)
			{
				// 出力イベント(Ch0 スタートアドレス = 0x4c[0], 出力イベント選択 0x06[0])
				AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output0.ToString(), ConnectorUC.ConnectorType.Output, String.Format("{0}{1}", ConstClass.CounterDetailUnitsDefaultName[10],0), ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input);
			}
			// ad06 bit 1, adcc bit 1 and add2 bit 0 together wire input-signal-event Output1 to
			// the same output.
			if ((ad06 & 2) == 2 && (adcc & 2) == 2 && (add2 & 1) == 1)
			{
				// 出力イベント(Ch1 スタートアドレス = 0xcc[1], 出力イベント選択 0x06[1])
				AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], ConnectorLabel.Output1.ToString(), ConnectorUC.ConnectorType.Output, String.Format("{0}{1}", ConstClass.CounterDetailUnitsDefaultName[10], 0), ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input);
			}
        }

        /// <summary>
        /// イベントの出力のコネクタ接続線読み込処理
        /// </summary>
        /// <param name="evUnit">イベントユニット</param>
        /// <param name="registerData">レジスタ情報</param>
        private void ConnectingOutputEvent(Event evUnit, Byte[] registerData)
		{
            //各イベント比較データ
            UInt16[] compDef0h = new UInt16[2]
            {
                0x0010,   // イベント出力選択0 , Compareイベント
                0x0080    // イベント出力選択0 , Compareイベント
            };
            UInt16[] compDef1h = new UInt16[2]
		    {
				0x0020,   // イベント出力選択0 , CounterTimerイベント
                0x0100    // イベント出力選択0 , CounterTimerイベント
			};
			UInt16 compDef2h = 0x0040;    // カウンタ出力選択0 , CounterTimer
            UInt16[] compDef3h = new UInt16[4]
            {
                // 最大４つのイベント
                0x0001,   // カウンタ出力選択１ , CounterTimer-0
                0x0001,   // カウンタ出力選択１ , CounterTimer-0
                0x0002,   // カウンタ出力選択１ , CounterTimer-1
                0x0002    // カウンタ出力選択１ , CounterTimer-1
            };
            //各イベントレジスタ情報
			String sEventUnitName = "";
            String sFirstOutPutUnitName = "";
            int index = -1;

			// Nothing is wired unless the unit has connector addresses. The first address's low
			// byte decides the event connector label, the input-signal-event output to use and the
			// compare index.
			if (evUnit.MyConnectorAddressList != null && evUnit.MyConnectorAddressList.Count > 0)
            {
                // 32-bit kinds accept 0xD4 and 0xD6, both using compare 0. 16-bit kinds map 0x54
                // and 0x56 to compare 0 and 0xD4 and 0xD6 to compare 1. Any other byte leaves
                // index at -1, so nothing is wired.
                if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_signed ||
                    mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer32bit_unsigned)
                {
                    switch (evUnit.MyConnectorAddressList[0] & 0xFF) //カウンタ・タイマ アドレスオフセット(32bit)
                    {
                        case 0xD4:
                            sEventUnitName = ConnectorLabel.Event0.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output1.ToString();
                            index = 0;
                            break;
                        case 0xD6:
                            sEventUnitName = ConnectorLabel.Event1.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output1.ToString();
                            index = 0;
                            break;
                    }
                }
                else
                {
                    switch (evUnit.MyConnectorAddressList[0] & 0xFF) //カウンタ・タイマ アドレスオフセット(16bit)
                    {
                        case 0x54:
                            sEventUnitName = ConnectorLabel.Event0.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output0.ToString();
                            index = 0;
                            break;
                        case 0x56:
                            sEventUnitName = ConnectorLabel.Event1.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output0.ToString();
                            index = 0;
                            break;
                        case 0xD4:
                            sEventUnitName = ConnectorLabel.Event2.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output1.ToString();
                            index = 1;
                            break;
                        case 0xD6:
                            sEventUnitName = ConnectorLabel.Event3.ToString();
                            sFirstOutPutUnitName = ConnectorLabel.Output1.ToString();
                            index = 1;
                            break;
                    }
                }

                // tmp holds two words, so a unit with more than two connector addresses throws
                // here and ends the pass through UnitsArrange's catch.
                UInt16[] tmp = new UInt16[2];
                for (int j = 0; j < evUnit.MyConnectorAddressList.Count; j++)
                {
                    tmp[j] = BitConverter.ToUInt16(registerData, evUnit.MyConnectorAddressList[j]);
                }

                //イベント出力
                if (index == 0 || index == 1)
                {
                    if (tmp.Length > 0)
                    {
                        // Bits 0x10 or 0x80 in the first word wire the compare's Output0 to the
                        // event, and bits 0x20 or 0x100 wire its Output1.
                        if (((tmp[0] & compDef0h[0]) == compDef0h[0]) || ((tmp[0] & compDef0h[1]) == compDef0h[1]))
                        {
                            //Event0/1
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[6], index), ConnectorLabel.Output0
                                .ToString(), ConnectorUC.ConnectorType.Output,
                                sEventUnitName, ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input);
                        }
                        if (((tmp[0] & compDef1h[0]) == compDef1h[0]) || ((tmp[0] & compDef1h[1]) == compDef1h[1]))
                        {
                            //Event0/1
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[6], index), ConnectorLabel.Output1
                                .ToString(), ConnectorUC.ConnectorType.Output,
                                sEventUnitName, ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input);
                        }

                        if (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_signed ||
                            mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned)
                        {
                            if (tmp.Length > 1)
                            {
                                // For 16-bit kinds, bit 0x40 in the first word together with a bit
                                // chosen by the unit's AD in the second word (0x1 for AD 0 and 1,
                                // 0x2 for AD 2 and 3) wires the chosen input-signal-event output.
                                // Example: AD 2, low byte 0xD4 and words 0x0040 and 0x0002 wire
                                // Output1.
                                if (((tmp[0] & compDef2h) == compDef2h) && ((tmp[1] & compDef3h[evUnit.MyAD]) == compDef3h[evUnit.MyAD]))
                                {
                                    //Event0/1
                                    AutoConnecting(ConstClass.CounterDetailUnitsDefaultName[3], sFirstOutPutUnitName,
                                        ConnectorUC.ConnectorType.Output,
                                        sEventUnitName, ConnectorLabel.Input.ToString(), ConnectorUC.ConnectorType.Input);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 線接続(割込み)
        /// </summary>
        /// <param name="intUnit">Intセクションレジスタ情報</param>
        /// <param name="regData">各レジスタ情報</param>
        private void ConnectingInterrupt(Interrupt intUnit, Byte[] regData)
        {
            if (intUnit != null)
            {
                if (intUnit.MyConnectorAddressList != null)
                {
                    if (intUnit.MyConnectorAddressList.Count > 0)
                    {
                        // The bit for this counter's AD is tested in the first interrupt word, and
                        // the wires are made when that bit is clear. Example: AD 3 tests bit
                        // 0x0008.
                        UInt16 tmp = BitConverter.ToUInt16(regData, intUnit.MyConnectorAddressList[0]);
                        UInt16 compValue = (UInt16)(0x0001 << this.mParentCounterUnit.MyAD);
                        if ((tmp & compValue) == 0)
                        {
                            AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[9], 0), ConnectorLabel.Interrupt
                                .ToString(), ConnectorUC.ConnectorType.Output,
                                ConstClass.CounterDetailUnitsDefaultName[14], ConnectorLabel.Output.ToString(), 
                                ConnectorUC.ConnectorType.Input);

							// 16-bit kinds also wire the second Set/Reset's Interrupt output to
							// the same target.
							if ((mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_signed)
                                || (mParentCounterUnit.MyCounterKind == CounterKind.CounterTimer16bit_unsigned))
							{
								AutoConnecting(String.Format(ConstClass.CounterDetailUnitsDefaultName[9], 1), ConnectorLabel.Interrupt
                                .ToString(), ConnectorUC.ConnectorType.Output,
                                ConstClass.CounterDetailUnitsDefaultName[14], ConnectorLabel.Output.ToString(), 
                                ConnectorUC.ConnectorType.Input);
							}
                        }
                    }
                }
            }
        }
        #endregion

        #region コンテキストメニュー

        /// <summary>
        /// マウスが乗った線が選択可能判定処理
        /// </summary>
        /// <param name="lineInfo">ConnectLineInfo</param>
        /// <returns>true:選択可能  false:選択不可</returns>
        bool MayBeSelectedtLine(ConnectLineInfo lineInfo)
        {
            // MayBeSelectedtLine returns false in monitor mode, so SelectConnectLine selects
            // nothing there.
            if (IsMonitorMode)
            {
                return false;
            }

            bool flg = false;
            // Lines that end on an input-signal event, latch event, compare, pattern generator,
            // CAM switch, PG output or CAM output, or that start at the latch event, cannot be
            // selected; any other line can.
            switch (lineInfo.endPosConnect.GetUnit().MyCounterDetailKind)
            {
                case CounterUnitsKind.Counter_InputSignalEvent:
                case CounterUnitsKind.Counter_LatchEvent:
                case CounterUnitsKind.Counter_Compare:
                case CounterUnitsKind.Counter_PatternGenerator:
                case CounterUnitsKind.Counter_Cam_Switch:
                case CounterUnitsKind.Counter_PGOutput:
                case CounterUnitsKind.Counter_CamOutput:
                    break;
                default:
                    switch (lineInfo.startPosConnect.GetUnit().MyCounterDetailKind)
                    {
                        case CounterUnitsKind.Counter_LatchEvent:
                            break;
                        default:
                            flg = true;
                            break;
                    }
                    break;
            }
            return flg;
        }

        /// <summary>
        /// コンテキストメニューオープニング処理
        /// （ツールチップ内容作成処理も含む）
        /// </summary>
        /// <returns>true:Cancel  false:非Cancel</returns>
        private bool ProcessContextMenuOpening()
        {
            bool result = false;
            // If this control fails Validate, the menu stays closed.
            if (this.Validate() == false)
            { 
                return true;
            }

            // 一時停止中と開始中はコンテキストメニューを表示しない
            MainFrame mainFrame = WindowManager.GetInstance().MainFrame;
            if (mainFrame != null)
            {
                // Monitor Start and Pause also cancel the menu; when there is no main frame this
                // test is skipped.
                if (mainFrame.NowMonitorMode == MonitorMode.Start || mainFrame.NowMonitorMode == MonitorMode.Pause)
                {
                    result = true;
                    return result;
                }
            }

            //サブ画面種別判断
            DataManage.GetInstance().GetFormKind(this);

            //選択対象となっているコメント部品がコメント編集中でないか
            CommentPartsUC cpUC = DataManage.GetInstance().GetSelectedCommentPartsUC();
            // A selected comment that cannot be left cancels the menu.
            if (cpUC != null && cpUC.CanLeave() == false)
            {
                result = true;
                return result;
            }

            Point p = Cursor.Position;
            Point mousePos = this.CircuitPB.PointToClient(p);
            // mClickPos keeps the unscaled client point; only the local copy is divided by the
            // zoom scale for the wire search.
            this.mClickPos = mousePos;
            ScaleInfo info = DataManage.GetInstance().NowDispScaleInfo(this);
            mousePos = new Point((int)(mousePos.X / info.nowScale), (int)(mousePos.Y / info.nowScale));

            //・配線内にある場合
            ConnectLineInfo connect = null;
            connect = mConnectLine.GetCrossPointLineInfo(mousePos);
            // With no wire at the point, the menu opens in its non-wire form, focus moves to the
            // picture box, and wires, connectors and comments are all unselected.
            if (connect == null)
            {
                //マウスの座標にコネクタ線がない場合
                UpdateContextMenuVisibleAndEnable(false);
                CircuitPB.Focus();
                UnselectedAll(true);
                //再描画
                GetPictBox.Refresh();
            }
            else if (mToolTipLines == null)
            {
                //マウスの座標にコネクタ線がある場合
                mToolTipLines = null;
                // A wire at the point with no list pending: the items are rebuilt as one entry per
                // wire at the point, labelled by its two ends, with a delete child only for wires
                // that are not fixed. The list stays in place until the menu closes.
                mToolTipLines = mConnectLine.GetSelectConnectLine(mousePos);
                //リスト分追加
                contextMenuStrip1.Items.Clear();
                for (int i = 0; i < mToolTipLines.Count; i++)
                {
                    String labelStr = CreateToolTipLabel(mToolTipLines[i].startPosConnect, mToolTipLines[i].endPosConnect);
                    //コンテキストメニューに表示する文字列設定
                    ToolStripMenuItem tmpItem = new ToolStripMenuItem(labelStr);
                    tmpItem.MouseEnter += toolStripMenuItem_MouseEnter;
                    if (mToolTipLines[i].fixedWire == false)
                    {
                        ToolStripMenuItem childItem = new ToolStripMenuItem(FlexUnitTool.Properties.Resources.ContextMenuItem_LineDelete, null, toolStripMenuItem_ConnectLineDelete_Click);
                        tmpItem.DropDownItems.Add(childItem);
                    }
                    contextMenuStrip1.Items.Add(tmpItem);
                }
                // The first item is selected, which requires GetSelectConnectLine to have returned
                // at least one wire.
                contextMenuStrip1.Items[0].Select();
                CircuitPB.Focus();
                UnselectedConnector();
                // The wire under the point is marked selected for display, the cursor is reset and
                // the picture box repainted before the menu appears.
                mConnectLine.CheckSelectConnectLine(mousePos, false, true);
                Cursor = Cursors.Default;
                CircuitPB.Refresh();
                //コンテキストメニュー情報の有効化、コメント情報無効化
                UpdateContextMenuVisibleAndEnable(true);
            }
            else
            {
                // A list still pending from an earlier opening cancels this one.
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 配線を非選択状態に戻す。
        /// </summary>
        void UnSelectToolTipLine()
        {
            // The first selected wire in the menu list is kept in mToolTipSelectedLine. If that
            // wire is fixed, all wires are unselected and the picture box is repainted.
            if (mToolTipLines != null)
            {
                mToolTipSelectedLine = null; //チェック用
                ConnectLineInfo line;
                for (int i = 0; i < mToolTipLines.Count; i++)
                {
                    line = mToolTipLines[i];
                    if (line.selected)
                    {
                        mToolTipSelectedLine = line;
                        if (line.fixedWire)
                        {
                            mConnectLine.AllUnSelect();
                            CircuitPB.Refresh();
                        }
                        break;
                    }
                }

                //コメント情報有効化、テスト配線無効化
                ResetCommentContextMenuStrip();
            }
            // Clearing the list lets the next Opening build a fresh one.
            mToolTipLines = null;
        }
        #endregion

        #endregion

        /// <summary>
        /// モニタ終了状態変更通知デリゲート型
        /// </summary>
        public delegate void MonitorFinishStateChange_EventHandler();

        /// <summary>
        /// モニタ終了通知デリゲート型
        /// </summary>
        /// <param name="monitorFailureFlg">true:モニタ失敗 false:モニタ成功</param>
        private delegate void delegate_MonitorFinish(bool monitorFailureFlg);
    }
}
