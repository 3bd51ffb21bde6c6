/*
 * Manages the units of one counter's detail diagram, for the counter number given to the
 * constructor. AddUnit picks the unit class from the CounterUnitsKind and works out its register
 * address from ConstClass.CounterBaseAddress plus area offsets. It then files the unit by name in
 * one of two dictionaries: OtherCounterEvent units go in a separate list because their names can
 * clash with other units. The layout tables give each kind its count, size and origin. The nested
 * UndoRedoInfo snapshots both dictionaries, and GetUndoRedo writes a snapshot back onto the units
 * that still exist under the same names. Dispose frees every unit held in both lists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// カウンタ詳細図のデータ管理クラス(ユニットの生成・配置表・ユニット一覧)
    /// </summary>
    public class CounterDetailDataManage : IDisposable
    {
        /// <summary>
        /// One logger per class, named after CounterDetailDataManage.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region 配置表(CounterUnitsKind毎)
        // 配置数(カウンタ・タイマ1個あたり、または詳細図1枚あたり)
        private static readonly int[] mUnitSetMax = { 2, 2, 2, 1, 1, 2, 1, 1, 1, 1, 1, 2, 1, 1 };

        // ユニットの大きさ
        private static readonly Size[] mUnitSetSize =
        {
            new Size(120, 40),      // 入力
            new Size(120, 40),      // 内部取り込み
            new Size(120, 40),      // その他カウンタのイベント
            new Size(300, 110),     // 入力信号イベント
            new Size(300, 150),     // 内部取り込みイベント
            new Size(400, 420),     // カウンタ・タイマ
            new Size(400, 330),     // 比較
            new Size(300, 140),     // パターンジェネレータ
            new Size(560, 460),     // CAMスイッチ
            new Size(300, 100),     // セット・リセット
            new Size(200, 200),     // 出力
            new Size(120, 40),      // イベント出力
            new Size(120, 40),      // PG出力
            new Size(120, 40),      // CAM出力
        };

        // 配置原点
        private static readonly Point[] mCounterUnitOffsetPosition =
        {
            new Point(20, 70),      // 入力
            new Point(20, 410),     // 内部取り込み
            new Point(20, 800),     // その他カウンタのイベント
            new Point(250, 70),     // 入力信号イベント
            new Point(250, 300),    // 内部取り込みイベント
            new Point(650, 70),     // カウンタ・タイマ
            new Point(1100, 70),    // 比較
            new Point(1100, 1400),  // パターンジェネレータ
            new Point(1100, 720),   // CAMスイッチ
            new Point(1100, 450),   // セット・リセット
            new Point(1750, 70),    // 出力
            new Point(1750, 350),   // イベント出力
            new Point(1750, 1000),  // PG出力
            new Point(1750, 1000),  // CAM出力
        };
        #endregion

        #region レジスタ配置(カウンタベースアドレスからのオフセット)
        /// <summary>
        /// Stride between the register areas of counter-timer 0 and counter-timer 1. For example,
        /// on counter 0 (base 0x2400), the second Compare or SetReset is at 0x2400 + its area
        /// offset + 0x80.
        /// </summary>
        private const ushort TIMER_OFFSET = 0x80;                   // カウンタ・タイマ1の領域
        /// <summary>
        /// Stride between CAM switch areas. The CAM switch address is counted from
        /// RegisterCounterAreaKind.CamSwitch, not from the counter base address, so counter 2 gets
        /// CamSwitch + 0x200.
        /// </summary>
        private const ushort CAM_SWITCH_SIZE = 0x100;               // CAMスイッチ1個分の領域
        /// <summary>
        /// Offset of the event outputs on 32-bit counters. For example, counter 0's second event is
        /// at 0x2400 + 0xD4 + 2 = 0x24D6.
        /// </summary>
        private const ushort EVENT_32BIT_OFFSET = 0xD4;             // 32bitカウンタのイベント出力
        #endregion

        /// <summary>
        /// Indexes ConstClass.CounterBaseAddress, so it must be 0 to 7. An out-of-range value makes
        /// AddUnit throw before its try block.
        /// </summary>
        private int mCounterAD;                                     // 親カウンタのAD番号
        /// <summary>
        /// Keyed by unit name, and adding a name that is already present throws. The layout index
        /// of a new unit is the count of units of its kind already in the same dictionary.
        /// </summary>
        private Dictionary<string, UnitsBaseUC> mCounterDetailList; // ユニット一覧
        /// <summary>
        /// Holds only Counter_OtherCounterEvent units, kept apart so their names can repeat names
        /// in mCounterDetailList.
        /// </summary>
        private Dictionary<string, UnitsBaseUC> mInvalidUnitsList;  // 名前が重なるユニット(その他カウンタのイベント)
        /// <summary>
        /// Set once Dispose has run, so that later calls do nothing.
        /// </summary>
        private bool mDisposed = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="ad">親カウンタのAD番号</param>
        public CounterDetailDataManage(int ad)
        {
            // The number is not checked here. It is only checked when AddUnit indexes
            // CounterBaseAddress with it.
            mCounterAD = ad;
            mCounterDetailList = new Dictionary<string, UnitsBaseUC>();
            mInvalidUnitsList = new Dictionary<string, UnitsBaseUC>();
        }

        /// <summary>ユニット一覧(キーはユニット名)</summary>
        public Dictionary<string, UnitsBaseUC> CounterDetailList
        {
            // Returns the live dictionary rather than a copy, so callers that change it change
            // this manager's list. The OtherCounterEvent list is not exposed this way.
            get { return mCounterDetailList; }
        }

        /// <summary>
        /// Returns how many units of the CounterUnitsKind at idx may be placed; the 14 table
        /// entries follow that enum's order. Any idx outside 0 to 13 gives 0. For example, Compare
        /// (6) gives 1 and OtherCounterEvent (2) gives 2.
        /// </summary>
        public int UnitSetMax(int idx)
        {
            int iRet = 0;
            if ((idx >= 0) && (idx < mUnitSetMax.Length))
            {
                iRet = mUnitSetMax[idx];
            }
            return iRet;
        }

        /// <summary>
        /// An out-of-range idx falls back to the first entry, 120 x 40, instead of failing.
        /// </summary>
        public Size UnitSetSize(int idx)
        {
            Size kRet = mUnitSetSize[0];
            if ((idx >= 0) && (idx < mUnitSetSize.Length))
            {
                kRet = mUnitSetSize[idx];
            }
            return kRet;
        }

        /// <summary>
        /// An out-of-range idx falls back to the Input origin (20, 70). PG output and CAM output
        /// share the origin (1750, 1000).
        /// </summary>
        public Point CounterUnitOffsetPosition(int idx)
        {
            Point kRet = mCounterUnitOffsetPosition[0];
            if ((idx >= 0) && (idx < mCounterUnitOffsetPosition.Length))
            {
                kRet = mCounterUnitOffsetPosition[idx];
            }
            return kRet;
        }

        /// <summary>
        /// ユニットを生成して一覧に加える
        /// </summary>
        /// <param name="args">[0]カウンタ名、[1]ユニット種類、([2]カウンタ種類)、ユニット名、表示名、場所、大きさ</param>
        public UnitsBaseUC AddUnit(params object[] args)
        {
            // The return stays null when the argument count is wrong, when kind has no case in the
            // switch, or when a constructor throws.
            UnitsBaseUC unit = null;
            // A six-argument call leaves the counter kind at 16-bit signed. Through is32bit, that
            // choice decides which event-address formula is used.
            CounterKind ckind = CounterKind.CounterTimer16bit_signed;
            CounterUnitsKind kind;
            string unitName, title;
            Point location;
            Size size;

            //引数チェック---------------------------------------
            if (args.Length == 7)
            {
                // Seven arguments: [1] unit kind, [2] counter kind, [3] name, [4] title, [5]
                // location, [6] size. args[0] is never read.
                kind = (CounterUnitsKind)args[1];
                ckind = (CounterKind)args[2];
                unitName = args[3].ToString();
                title = args[4].ToString();
                location = (Point)args[5];
                size = (Size)args[6];
            }
            else if (args.Length == 6)
            {
                // Six arguments: the same layout without the counter kind, so every later position
                // moves down by one.
                kind = (CounterUnitsKind)args[1];
                unitName = args[2].ToString();
                title = args[3].ToString();
                location = (Point)args[4];
                size = (Size)args[5];
            }
            else
            {
                // Any other argument count is logged as a warning and the call returns null
                // without creating anything.
                Logger.Warn(Properties.Resources.ArgErrorMsg);
                return unit;
            }
            //---------------------------------------------------

            bool is32bit = (ckind == CounterKind.CounterTimer32bit_signed) || (ckind == CounterKind.CounterTimer32bit_unsigned);
            // Throws IndexOutOfRangeException if mCounterAD is outside 0 to 7, and this line runs
            // before the try.
            ushort baseAddress = ConstClass.CounterBaseAddress[mCounterAD];
            // The index that follows counts the units of the same kind already in the chosen list.
            // The first unit gets 0 and the second gets 1, so a unit added after a deletion reuses
            // the freed index.
            Dictionary<string, UnitsBaseUC> list = (kind == CounterUnitsKind.Counter_OtherCounterEvent) ? mInvalidUnitsList : mCounterDetailList;
            // 同じ種類の何番目か
            int index = list.Values.Count(u => u.MyCounterDetailKind == kind);

            try
            {
                switch (kind)
                {
                    case CounterUnitsKind.Counter_Input:
                        unit = new Input(kind, (ushort)(baseAddress + RegisterCounterAreaKind.Input), index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Latch:
                        unit = new Latch(kind, (ushort)(baseAddress + RegisterCounterAreaKind.Latch), index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_OtherCounterEvent:
                        // Two events share each counter-timer area, 8 apart. Index 0 gives +0,
                        // index 1 gives +8, index 2 gives +0x80 and index 3 gives +0x88, each
                        // added to the base address plus the OtherCounterEvent area.
                        unit = new OtherCounterEvent(kind, (ushort)(baseAddress + RegisterCounterAreaKind.OtherCounterEvent + TIMER_OFFSET * (index / 2) + 8 * (index % 2)),
                            index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_InputSignalEvent:
                        // Input signal events and latch events are one per diagram, so their index
                        // is fixed at 0 whatever the count.
                        unit = new InputSignalEvent(kind, ckind, (ushort)(baseAddress + RegisterCounterAreaKind.InputSignalEvent), 0, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_LatchEvent:
                        unit = new LatchEvent(kind, ckind, (ushort)(baseAddress + RegisterCounterAreaKind.LatchEvent), 0, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Counter_Timer:
                        // Both counter-timers receive the same register address and differ only in
                        // the index passed.
                        unit = new CounterTimer(kind, ckind, (ushort)(baseAddress + RegisterCounterAreaKind.CounterTimer), index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Compare:
                        // The index is passed twice and also moves the address by 0x80 per
                        // counter-timer.
                        unit = new Compare2(kind, ckind, (ushort)(baseAddress + RegisterCounterAreaKind.Compare + TIMER_OFFSET * index), index, index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_PatternGenerator:
                        // Links to the counter-timer whose MyAD is 0. If none has been added yet
                        // this is null, so counter-timers have to be created before the pattern
                        // generator. The address here is the bare area value, and the counter
                        // number is passed separately.
                        CounterTimer timer = mCounterDetailList.Values.OfType<CounterTimer>().FirstOrDefault(u => u.MyAD == 0);
                        unit = new PatternGenerator(kind, ckind, (ushort)RegisterCounterAreaKind.PatternGenerator, 0, unitName, title, location, size, mCounterAD, timer);
                        break;
                    case CounterUnitsKind.Counter_Cam_Switch:
                        // Counted from the CAM switch area rather than the counter's base address,
                        // one 0x100 block per counter number.
                        unit = new CamSwitch(kind, ckind, (ushort)(RegisterCounterAreaKind.CamSwitch + CAM_SWITCH_SIZE * mCounterAD), 0, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Set_Reset:
                        unit = new SetReset(kind, ckind, (ushort)(baseAddress + RegisterCounterAreaKind.SetReset + TIMER_OFFSET * index), index, index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Output:
                        unit = new Output(kind, (ushort)(baseAddress + RegisterCounterAreaKind.Output), 0, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_Event:
                        // For 32-bit counters the events sit one after another from 0xD4, 2 apart.
                        // For 16-bit counters two events share each counter-timer area: index 0
                        // gives +0, 1 gives +2, 2 gives +0x80 and 3 gives +0x82.
                        ushort eventAddress = is32bit
                            ? (ushort)(baseAddress + EVENT_32BIT_OFFSET + 2 * index)
                            : (ushort)(baseAddress + RegisterCounterAreaKind.Event + TIMER_OFFSET * (index / 2) + 2 * (index % 2));
                        unit = new Event(kind, ckind, eventAddress, index, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_PGOutput:
                        // The unit is given the counter's base address with no area offset added.
                        unit = new PGOutput(kind, ckind, baseAddress, 0, unitName, title, location, size);
                        break;
                    case CounterUnitsKind.Counter_CamOutput:
                        unit = new CamOutput(kind, (ushort)(baseAddress + RegisterCounterAreaKind.CamOutput), 0, unitName, title, location, size);
                        break;
                }

                // unit is still null when kind has no case in the switch; then nothing is listed
                // and null is returned.
                if (unit != null)
                {
                    list.Add(unitName, unit);
                    // The initial location is set only after the unit is in the list.
                    unit.SetInitLocation();
                }
            }
            catch (Exception exp)
            {
                // A constructor failure, or list.Add rejecting a duplicate name, ends up here. The
                // exception is only logged, and the method goes on to return.
                Logger.Error(Properties.Resources.ExceptionMsg);
                Logger.Error(exp.Message);
            }

            return unit;
        }

        /// <summary>
        /// ユニットを取得する
        /// </summary>
        /// <param name="counterName">カウンタ名</param>
        /// <param name="name">ユニット名</param>
        /// <param name="invalid">true:その他カウンタのイベントから探す</param>
        public UnitsBaseUC GetUnitData(string counterName, string name, bool invalid)
        {
            // counterName is not used. Returns null when name is not in the chosen list.
            UnitsBaseUC unit = null;
            Dictionary<string, UnitsBaseUC> list = invalid ? mInvalidUnitsList : mCounterDetailList;
            list.TryGetValue(name, out unit);
            return unit;
        }

        /// <summary>
        /// ユニットを一覧から削除する
        /// </summary>
        /// <param name="counterName">カウンタ名</param>
        /// <param name="name">ユニット名</param>
        public void DelUnit(string counterName, string name)
        {
            // Searches only mCounterDetailList, so OtherCounterEvent units are never deleted here.
            // An unknown name does nothing, and the unit is removed from the list before it is
            // disposed.
            UnitsBaseUC unit;
            if (mCounterDetailList.TryGetValue(name, out unit))
            {
                mCounterDetailList.Remove(name);
                unit.Dispose();
            }
        }

        /// <summary>
        /// ユーザブロック・コピーの設定値をユニットに設定する(DataManage.CreateUnitPasteDataの逆)
        /// </summary>
        /// <param name="unitName">ユニット名</param>
        /// <param name="valueList">コントロール順の設定値</param>
        public void SetCounterDetailValues(string unitName, List<string> valueList)
        {
            // Does nothing if the name is unknown or valueList is null. Values are matched by
            // position to unit.Controls, and the loop stops at the shorter of the two.
            UnitsBaseUC unit;
            if (!mCounterDetailList.TryGetValue(unitName, out unit) || (valueList == null))
            {
                return;
            }
            for (int i = 0; (i < valueList.Count) && (i < unit.Controls.Count); i++)
            {
                // Every control uses up one value even when it is neither kind of box, so values
                // must follow the same control order that produced them.
                Control control = unit.Controls[i];
                CustumTextBox textBox = control as CustumTextBox;
                // User-address text boxes keep their own text and are never overwritten from
                // valueList.
                if ((textBox != null) && (textBox.TBType != TextBoxType.UserAddress))
                {
                    textBox.Text = valueList[i];
                }
                CustumComboBox comboBox = control as CustumComboBox;
                if (comboBox != null)
                {
                    comboBox.Text = valueList[i];
                }
            }
        }

        /// <summary>
        /// Undo/Redo情報を元に戻す
        /// </summary>
        public void GetUndoRedo(UndoRedoInfo undoRedo, CounterDetailUC counterDetail)
        {
            // The counterDetail argument is not used. Both lists are restored from the snapshot
            // made by UndoRedoInfo's constructor.
            RestoreUndoRedo(undoRedo.mUnitInfoList, mCounterDetailList);
            RestoreUndoRedo(undoRedo.mInvalidUnitInfoList, mInvalidUnitsList);
        }

        /// <summary>
        /// Entries whose unit name is no longer in unitList are skipped, so units deleted since the
        /// snapshot are not recreated. Each cast assumes the unit now stored under that name is the
        /// class its info was taken from.
        /// </summary>
        private static void RestoreUndoRedo(Dictionary<string, object> infoList, Dictionary<string, UnitsBaseUC> unitList)
        {
            foreach (KeyValuePair<string, object> item in infoList)
            {
                UnitsBaseUC unit;
                if (!unitList.TryGetValue(item.Key, out unit))
                {
                    continue;
                }
                // Only the InputSignalEvent and LatchEvent branches can set this, through their
                // ref argument.
                Button detectorSelectBtn = null;
                object info = item.Value;
                // The specific info types are tested before the UnitsBaseUC info, which comes last
                // and serves the units that CreateUnitInfo handled with its generic case.
                if (info is CounterTimer.UndoRedoInfo) { ((CounterTimer)unit).GetUndoRedo((CounterTimer.UndoRedoInfo)info); }
                else if (info is Compare2.UndoRedoInfo) { ((Compare2)unit).GetUndoRedo((Compare2.UndoRedoInfo)info); }
                else if (info is CamSwitch.UndoRedoInfo) { ((CamSwitch)unit).GetUndoRedo((CamSwitch.UndoRedoInfo)info); }
                else if (info is PatternGenerator.UndoRedoInfo) { ((PatternGenerator)unit).GetUndoRedo((PatternGenerator.UndoRedoInfo)info); }
                else if (info is SetReset.UndoRedoInfo) { ((SetReset)unit).GetUndoRedo((SetReset.UndoRedoInfo)info); }
                else if (info is Output.UndoRedoInfo) { ((Output)unit).GetUndoRedo((Output.UndoRedoInfo)info); }
                else if (info is Event.UndoRedoInfo) { ((Event)unit).GetUndoRedo((Event.UndoRedoInfo)info); }
                else if (info is OtherCounterEvent.UndoRedoInfo) { ((OtherCounterEvent)unit).GetUndoRedo((OtherCounterEvent.UndoRedoInfo)info); }
                else if (info is PGOutput.UndoRedoInfo) { ((PGOutput)unit).GetUndoRedo((PGOutput.UndoRedoInfo)info); }
                else if (info is InputSignalEvent.UndoRedoInfo) { ((InputSignalEvent)unit).GetUndoRedo((InputSignalEvent.UndoRedoInfo)info, ref detectorSelectBtn); }
                else if (info is LatchEvent.UndoRedoInfo) { ((LatchEvent)unit).GetUndoRedo((LatchEvent.UndoRedoInfo)info, ref detectorSelectBtn); }
                else if (info is UnitsBaseUC.UndoRedoInfo) { unit.GetUndoRedo((UnitsBaseUC.UndoRedoInfo)info); }

                // 元に戻した時点で開いていた検出器選択を開き直す
                if (detectorSelectBtn != null)
                {
                    // Reopens the detector selection box that the restored unit had open when the
                    // snapshot was taken.
                    unit.CreateSelectBox(detectorSelectBtn);
                }
            }
        }

        /// <summary>
        /// 保持しているユニットを解放する
        /// </summary>
        public void Dispose()
        {
            // Makes a second call a no-op.
            if (mDisposed)
            {
                return;
            }
            // Disposes the units of both lists, walking a copied list rather than the dictionaries
            // themselves. The dictionaries are cleared afterwards.
            foreach (UnitsBaseUC unit in mCounterDetailList.Values.Concat(mInvalidUnitsList.Values).ToList())
            {
                unit.Dispose();
            }
            mCounterDetailList.Clear();
            mInvalidUnitsList.Clear();
            mDisposed = true;
        }

        /// <summary>
        /// 元に戻す／やり直し情報(ユニット名毎の各ユニットの情報)
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Snapshot of mCounterDetailList, keyed by the same unit names. Each value is the info
            /// object of the unit's own class.
            /// </summary>
            public Dictionary<string, object> mUnitInfoList;
            /// <summary>
            /// Snapshot of mInvalidUnitsList, the OtherCounterEvent units.
            /// </summary>
            public Dictionary<string, object> mInvalidUnitInfoList;

            /// <summary>
            /// Captures both lists as they are at construction, reading the manager's private
            /// dictionaries directly.
            /// </summary>
            public UndoRedoInfo(CounterDetailDataManage dataMng)
            {
                mUnitInfoList = CreateUnitInfoList(dataMng.mCounterDetailList);
                mInvalidUnitInfoList = CreateUnitInfoList(dataMng.mInvalidUnitsList);
            }

            /// <summary>
            /// One entry per unit, under the same key, so RestoreUndoRedo can match each entry back
            /// to its unit by name.
            /// </summary>
            private static Dictionary<string, object> CreateUnitInfoList(Dictionary<string, UnitsBaseUC> unitList)
            {
                Dictionary<string, object> infoList = new Dictionary<string, object>();
                foreach (KeyValuePair<string, UnitsBaseUC> item in unitList)
                {
                    infoList.Add(item.Key, CreateUnitInfo(item.Value));
                }
                return infoList;
            }

            /// <summary>
            /// Each branch builds the info object for the unit's class, then calls that unit's
            /// SetUndoRedo with it. Specific classes are checked first, and any other unit, such as
            /// Input, Latch or CamOutput, gets the generic UnitsBaseUC info.
            /// </summary>
            private static object CreateUnitInfo(UnitsBaseUC unit)
            {
                if (unit is CounterTimer)
                {
                    CounterTimer.UndoRedoInfo info = new CounterTimer.UndoRedoInfo((CounterTimer)unit);
                    ((CounterTimer)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is Compare2)
                {
                    Compare2.UndoRedoInfo info = new Compare2.UndoRedoInfo((Compare2)unit);
                    ((Compare2)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is CamSwitch)
                {
                    CamSwitch.UndoRedoInfo info = new CamSwitch.UndoRedoInfo((CamSwitch)unit);
                    ((CamSwitch)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is PatternGenerator)
                {
                    PatternGenerator.UndoRedoInfo info = new PatternGenerator.UndoRedoInfo((PatternGenerator)unit);
                    ((PatternGenerator)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is SetReset)
                {
                    SetReset.UndoRedoInfo info = new SetReset.UndoRedoInfo((SetReset)unit);
                    ((SetReset)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is Output)
                {
                    Output.UndoRedoInfo info = new Output.UndoRedoInfo((Output)unit);
                    ((Output)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is Event)
                {
                    Event.UndoRedoInfo info = new Event.UndoRedoInfo((Event)unit);
                    ((Event)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is OtherCounterEvent)
                {
                    OtherCounterEvent.UndoRedoInfo info = new OtherCounterEvent.UndoRedoInfo((OtherCounterEvent)unit);
                    ((OtherCounterEvent)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is PGOutput)
                {
                    PGOutput.UndoRedoInfo info = new PGOutput.UndoRedoInfo((PGOutput)unit);
                    ((PGOutput)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is InputSignalEvent)
                {
                    InputSignalEvent.UndoRedoInfo info = new InputSignalEvent.UndoRedoInfo((InputSignalEvent)unit);
                    ((InputSignalEvent)unit).SetUndoRedo(info);
                    return info;
                }
                if (unit is LatchEvent)
                {
                    LatchEvent.UndoRedoInfo info = new LatchEvent.UndoRedoInfo((LatchEvent)unit);
                    ((LatchEvent)unit).SetUndoRedo(info);
                    return info;
                }
                // Generic fallback for units whose class has no branch above.
                UnitsBaseUC.UndoRedoInfo baseInfo = new UnitsBaseUC.UndoRedoInfo(unit);
                unit.SetUndoRedo(baseInfo);
                return baseInfo;
            }
        }
    }
}
