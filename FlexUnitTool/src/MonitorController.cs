/*
 * Shows the live value of circuit-diagram connectors in small bordered labels placed beside them,
 * reading the shared monitor data and refreshing it on a UI-thread timer. The constructor gathers
 * the connectors of either the counter detail units or all units, creates a label for each
 * connector whose text lookup yields a value, and fills the labels once. Start refreshes and
 * starts the timer, Stop halts it and keeps the shown text, and ChangeMonitorPoint toggles one
 * connector. Dispose stops the timer and takes every label off the diagram. GetMonitorText is used
 * both to decide whether a connector gets a label (called with null data) and to produce the
 * ON/OFF or count text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図のモニタ表示を制御するクラス
    /// 回路図上のコネクタのうちモニタデータに値のあるものに、現在値を表示するラベル(モニタ点)を置く
    /// </summary>
    public class MonitorController : IDisposable
    {
        /// <summary>モニタ点とコネクタの間隔</summary>
        private const int MonitorPointMargin = 2;

        private readonly CircuitBaseUC mOwner;
        private readonly DiagramType mDiagramType;
        private readonly CounterDetailDataManage mCounterDataMng;
        private readonly CounterKind mCounterKind;
        /// <summary>
        /// Selects the counter inside the monitor data; only the detail-diagram text lookups use
        /// it.
        /// </summary>
        private readonly int mCounterIndex;
        /// <summary>
        /// A connector is shown exactly when it is a key here, which is what ChangeMonitorPoint
        /// tests to decide between adding and removing.
        /// </summary>
        private readonly Dictionary<ConnectorUC, Label> mMonitorPoints = new Dictionary<ConnectorUC, Label>();
        /// <summary>
        /// With only System.Windows.Forms imported this is the WinForms timer, so Tick runs on the
        /// UI thread and may change the labels directly.
        /// </summary>
        private readonly Timer mTimer = new Timer();

        /// <summary>
        /// モニタ表示を開始する(モニタ値の更新はStartで始まる)
        /// </summary>
        /// <param name="owner">対象の回路図</param>
        /// <param name="diagramType">回路図の種類</param>
        /// <param name="counterDataMng">カウンタ詳細図のデータ管理(全体図ではnull)</param>
        /// <param name="counterKind">カウンタ種別(カウンタ詳細図)</param>
        /// <param name="counterIndex">カウンタ番号(全体図では-1)</param>
        public MonitorController(CircuitBaseUC owner, DiagramType diagramType, CounterDetailDataManage counterDataMng, CounterKind counterKind, int counterIndex)
        {
            mOwner = owner;
            mDiagramType = diagramType;
            mCounterDataMng = counterDataMng;
            mCounterKind = counterKind;
            mCounterIndex = counterIndex;

            // Uses the same interval constant as WatchManager's watch timer.
            mTimer.Interval = WatchManager.WatchTimerInterval;
            mTimer.Tick += Timer_Tick;

            // Connectors that have no value, or that are not yet placed under a unit and a
            // diagram, are skipped without a label.
            foreach (ConnectorUC connector in GetConnectors())
            {
                AddMonitorPoint(connector);
            }
            // A new label's Text starts empty, so this first pass gives each label its text and
            // also its position, even before Start is called.
            UpdateMonitorValues();
        }

        /// <summary>
        /// モニタ値の更新を開始する
        /// </summary>
        public void Start()
        {
            // Refreshes at once so the display does not wait one full interval for the first Tick.
            UpdateMonitorValues();
            mTimer.Start();
        }

        /// <summary>
        /// モニタ値の更新を停止する(表示中の値は残す)
        /// </summary>
        public void Stop()
        {
            mTimer.Stop();
        }

        /// <summary>
        /// コネクタのモニタ点の表示・非表示を切り替える
        /// </summary>
        /// <param name="connector">選択されたコネクタ</param>
        public void ChangeMonitorPoint(ConnectorUC connector)
        {
            Label label;
            // A connector that already has a label is switched off: it is dropped from the map and
            // its label is detached and disposed.
            if (mMonitorPoints.TryGetValue(connector, out label))
            {
                mMonitorPoints.Remove(connector);
                RemoveLabel(label);
                return;
            }

            // Only a newly placed label needs the refresh; its position is first set there, when
            // its text changes from empty.
            if (AddMonitorPoint(connector))
            {
                UpdateMonitorValues();
            }
        }

        /// <summary>
        /// モニタを終了し、モニタ点を取り除く
        /// </summary>
        public void Dispose()
        {
            // The timer is stopped and unhooked before the labels go, so no Tick can update a
            // removed label.
            mTimer.Stop();
            mTimer.Tick -= Timer_Tick;
            mTimer.Dispose();

            foreach (Label label in mMonitorPoints.Values)
            {
                RemoveLabel(label);
            }
            mMonitorPoints.Clear();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            UpdateMonitorValues();
        }

        /// <summary>
        /// 最新のモニタデータでモニタ点の表示を更新する
        /// </summary>
        private void UpdateMonitorValues()
        {
            // Copies the shared data once per pass, so every label in the pass is computed from
            // the same values.
            var monitorData = new List<ushort>(CommonData.GetInstance().MonitorData);
            foreach (KeyValuePair<ConnectorUC, Label> item in mMonitorPoints)
            {
                string text = GetMonitorText(item.Key, monitorData);
                // Position is recomputed only when the text changes, because AutoSize changes the
                // width and a left-side label is anchored by its right edge.
                if (item.Value.Text != text)
                {
                    item.Value.Text = text;
                    item.Value.Location = GetMonitorPointLocation(item.Key, item.Value);
                }
            }
        }

        /// <summary>
        /// 回路図のユニットのコネクタを取得する
        /// </summary>
        private IEnumerable<ConnectorUC> GetConnectors()
        {
            // For the detail diagram mCounterDataMng must be non-null; every other diagram type
            // uses the global unit list.
            IEnumerable<UnitsBaseUC> units = (mDiagramType == DiagramType.DETAIL)
                ? mCounterDataMng.CounterDetailList.Values
                : DataManage.GetInstance().UnitsList.Values;

            // Units whose Connector dictionary is null contribute no connectors.
            return units.Where(unit => unit.Connector != null).SelectMany(unit => unit.Connector.Values);
        }

        /// <summary>
        /// モニタ値のあるコネクタにモニタ点を置く
        /// </summary>
        /// <returns>置いた場合true</returns>
        private bool AddMonitorPoint(ConnectorUC connector)
        {
            Control unit = connector.Parent;
            // The label goes into the unit's parent, so both the unit and its parent must exist;
            // passing null data only tests whether the connector has a value.
            if ((unit == null) || (unit.Parent == null) || (GetMonitorText(connector, null) == null))
            {
                return false;
            }

            var label = new Label();
            label.AutoSize = true;
            label.UseCompatibleTextRendering = true; // 枠付きの自動サイズで文字が欠けないように
            label.BorderStyle = BorderStyle.FixedSingle;
            label.BackColor = Color.LightYellow;
            label.Font = new Font(mOwner.Font.FontFamily, 8f);
            // Adding the label to the diagram surface rather than the unit lets it sit outside the
            // unit's bounds; BringToFront keeps it above the units.
            unit.Parent.Controls.Add(label);
            label.BringToFront();

            mMonitorPoints.Add(connector, label);
            return true;
        }

        private static void RemoveLabel(Label label)
        {
            // A label already taken off its container is only disposed.
            if (label.Parent != null)
            {
                label.Parent.Controls.Remove(label);
            }
            label.Dispose();
        }

        /// <summary>
        /// モニタ点の位置(入力コネクタは左、出力コネクタは右)
        /// </summary>
        private static Point GetMonitorPointLocation(ConnectorUC connector, Label label)
        {
            Point unitLocation = connector.Parent.Location;
            // Centres the label on the connector with integer division, e.g. unit Y 50, connector
            // Y 10 and height 12, label height 16 gives 50 + 10 + (12 - 16) / 2 = 58.
            int y = unitLocation.Y + connector.Location.Y + ((connector.Height - label.Height) / 2);
            // Input connectors get the label on their left; every other kind gets it on the right.
            MonitorPointPos pos = (connector.ConnectKind == ConnectorUC.ConnectorKind.INPUT) ? MonitorPointPos.Left : MonitorPointPos.Right;
            if (pos == MonitorPointPos.Left)
            {
                // Right edge sits the margin left of the connector, e.g. unit X 100, connector X
                // 0, label width 30 gives 100 + 0 - 30 - 2 = 68.
                return new Point(unitLocation.X + connector.Location.X - label.Width - MonitorPointMargin, y);
            }
            // Starts the margin past the connector's right edge, e.g. unit X 100, connector X 80,
            // width 10 gives 192.
            return new Point(unitLocation.X + connector.Location.X + connector.Width + MonitorPointMargin, y);
        }

        /// <summary>
        /// コネクタのモニタ表示文字列を取得する
        /// </summary>
        /// <param name="connector">コネクタ</param>
        /// <param name="monitorData">モニタデータ(nullの場合はモニタ値の有無だけを判定する)</param>
        /// <returns>モニタ値の無いコネクタはnull</returns>
        private string GetMonitorText(ConnectorUC connector, List<ushort> monitorData)
        {
            // Connectors not directly inside a UnitsBaseUC never get a value.
            UnitsBaseUC unit = connector.Parent as UnitsBaseUC;
            if (unit == null)
            {
                return null;
            }

            if (mDiagramType == DiagramType.DETAIL)
            {
                return GetDetailMonitorText(unit, connector, monitorData);
            }

            bool value;
            // In the full diagram, input units show on their output connector, output units on
            // their input connector, and counters only on their Output0 connector; other unit
            // kinds get nothing.
            switch (unit.MyKind)
            {
                case UnitsKind.IN:
                    if (connector.ConnectKind != ConnectorUC.ConnectorKind.OUTPUT)
                    {
                        return null;
                    }
                    value = AnalyzeMonitorData.GetDispDataAllCircuitForInput(monitorData, unit.MyAD);
                    break;

                case UnitsKind.OUT:
                case UnitsKind.OUT_DIF:
                    if (connector.ConnectKind != ConnectorUC.ConnectorKind.INPUT)
                    {
                        return null;
                    }
                    // Differential outputs are indexed after the ordinary ones, e.g. if OutNames
                    // has 8 entries, an OUT_DIF unit with MyAD 2 reads output index 10.
                    int outputIndex = (unit.MyKind == UnitsKind.OUT_DIF) ? ConstClass.OutNames.Length + unit.MyAD : unit.MyAD;
                    value = AnalyzeMonitorData.GetDispDataAllCircuitForOutput(monitorData, outputIndex);
                    break;

                case UnitsKind.Counter:
                    if (unit.GetConnector(ConnectorUC.ConnectorType.Output, ConnectorLabel.Output0.ToString()) != connector)
                    {
                        return null;
                    }
                    value = AnalyzeMonitorData.GetDispDataCounterOutput(unit.MyAD, monitorData);
                    break;

                default:
                    return null;
            }

            return ConvertBoolToOnOff(value);
        }

        /// <summary>
        /// カウンタ詳細図のカウンタ・タイマのコネクタのモニタ表示文字列を取得する
        /// </summary>
        private string GetDetailMonitorText(UnitsBaseUC unit, ConnectorUC connector, List<ushort> monitorData)
        {
            // In the detail diagram only CounterTimer units carry values.
            if (!(unit is CounterTimer))
            {
                return null;
            }

            int counterTimerIndex = unit.MyAD;
            int bit;
            // Each control connector maps to a status bit of the counter/timer; CountValue gives a
            // number instead of ON/OFF.
            switch (connector.ConnectType)
            {
                case ConnectorUC.ConnectorType.Up:
                    bit = AnalyzeMonitorData.StatusUp;
                    break;
                case ConnectorUC.ConnectorType.Down:
                    bit = AnalyzeMonitorData.StatusDown;
                    break;
                case ConnectorUC.ConnectorType.Preset:
                    bit = AnalyzeMonitorData.StatusPreset;
                    break;
                case ConnectorUC.ConnectorType.Run:
                    bit = AnalyzeMonitorData.StatusRun;
                    break;
                case ConnectorUC.ConnectorType.Stop:
                    bit = AnalyzeMonitorData.StatusStop;
                    break;
                case ConnectorUC.ConnectorType.CountValue:
                    return GetCountValueText(counterTimerIndex, monitorData);
                default:
                    return null;
            }

            // mCounterIndex picks the counter and MyAD the counter/timer within it.
            return ConvertBoolToOnOff(AnalyzeMonitorData.GetDispDataCounter(mCounterIndex, counterTimerIndex, monitorData, bit));
        }

        private string GetCountValueText(int counterTimerIndex, List<ushort> monitorData)
        {
            // The 32-bit lookups take only the counter index; an unknown counter kind yields null,
            // so that connector gets no label.
            switch (mCounterKind)
            {
                case CounterKind.CounterTimer16bit_signed:
                    return AnalyzeMonitorData.GetDispDataCounter_CountValueFor16bitSigned(mCounterIndex, counterTimerIndex, monitorData).ToString();
                case CounterKind.CounterTimer16bit_unsigned:
                    return AnalyzeMonitorData.GetDispDataCounter_CountValueFor16bitUnsigned(mCounterIndex, counterTimerIndex, monitorData).ToString();
                case CounterKind.CounterTimer32bit_signed:
                    return AnalyzeMonitorData.GetDispDataCounter_CountValueFor32bitSigned(mCounterIndex, monitorData).ToString();
                case CounterKind.CounterTimer32bit_unsigned:
                    return AnalyzeMonitorData.GetDispDataCounter_CountValueFor32bitUnsigned(mCounterIndex, monitorData).ToString();
                default:
                    return null;
            }
        }

        private static string ConvertBoolToOnOff(bool value)
        {
            // The ON and OFF texts come from the resource strings.
            return value ? Properties.Resources.MonitorDataOn : Properties.Resources.MonitorDataOff;
        }
    }
}
