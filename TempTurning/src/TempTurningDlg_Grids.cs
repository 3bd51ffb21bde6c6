/*
 * Backs a monitoring dialog: it builds the monitor and control-command grids from the parameter
 * sets defined for the current control mode, and on each plot tick it pushes the latest parameter
 * values onto two time charts. InitMonParamGrid fills m_stMonParamGridDataList with grid rows and
 * m_stAppendInfoDataList with entries that have no rows. TraceOn then reads both lists, scales
 * each value and sends it to showChart. InitControlOrderGrid fills m_stCtrlOrderGridDataList the
 * same way, giving one row per command and one column per channel. MonStatusChange switches
 * monitoring on or off and starts or stops the monitor timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using C1.Win.C1FlexGrid;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Resource.Common;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning.DevCom;
using Mileria.GXW3.Standard.Managed.Globalization;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public partial class TempTurningDlg : Form
    {
        /// ===========================================================================
        /// <summary>
        ///   プロット開始
        /// </summary>
        /// ===========================================================================
        #region TraceOn
        private bool TraceOn()
        {
            // The current time is read once and used both as a DateTime and as an OLE Automation
            // date (days as a double), so every point in one call shares the same X value.
            DateTime nowDateTime = DateTime.Now;
            double dNowDateTimeConv = nowDateTime.ToOADate();


            // プロット開始時間を現在時間から取得
            if (m_bIs_First_Prot)
            {
                // On the first call, or on any call after an early return that left
                // m_bIs_First_Prot set, the plot start is reset to now and both charts get the
                // same X window.
                m_ProtStart_DateTime = nowDateTime;
                m_chart_BufferMemory.ChartAreas[0].AxisX.Minimum = m_ProtStart_DateTime.ToOADate();
                // OADate counts in days, so adding 0.125 sets the axis maximum to three hours
                // after the start. Both charts use the same bounds so their time axes line up.
                m_chart_BufferMemory.ChartAreas[0].AxisX.Maximum = m_ProtStart_DateTime.ToOADate() + 0.1250000001;
                // The visible window starts at the plot start, so the first points show at the
                // left edge.
                m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.Position = m_ProtStart_DateTime.ToOADate();
                m_chart_IOSignal.ChartAreas[0].AxisX.Minimum = m_ProtStart_DateTime.ToOADate();
                m_chart_IOSignal.ChartAreas[0].AxisX.Maximum = m_ProtStart_DateTime.ToOADate() + 0.1250000001;
                m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Position = m_ProtStart_DateTime.ToOADate();
            }

            //指定経過時間終了
            if (dNowDateTimeConv > m_chart_BufferMemory.ChartAreas[0].AxisX.Maximum)
            {
                // The window has passed its three-hour maximum, so plotting ends. ProtChange is
                // called only while GetProtStatus reports plotting as running, and the method
                // returns false before any point is added.
                if (m_handller.GetProtStatus())
                {
                    ProtChange();   //プロット停止
                }
                // The end message is shown even when plotting had already stopped; the caller gets
                // false in both cases.
                ShowInfoMessage(GXW3StringID.IDM_TEMPTURNING_0021);  //プロット終了メッセージ表示
                return false;
            }

            //グラフ表示
            foreach (GRID_DATA parameter in m_stMonParamGridDataList)
            {
                // The loop routes each monitored parameter by chart_Type: anything other than
                // BUFFERMEMORY goes to the I/O signal chart, and BUFFERMEMORY values go to the
                // buffer-memory chart.
                double dgraphData = 0.0;

                // I/OSignal chart　
                if (parameter.ParamData.chart_Type != ENUM_CHART_TYPE.BUFFERMEMORY)
                {
                    // Values on the I/O signal chart are passed as raw integers with no decimal
                    // scaling, so bit or on/off style values stay whole numbers.
                    if (showChart(m_chart_IOSignal, parameter, dNowDateTimeConv, Convert.ToInt32(parameter.ParamData.ParamValue), false) == false)
                    {
                        // A showChart failure stops every timer before ErrorClose, so no further
                        // tick can call TraceOn on a dialog that is closing; the method then
                        // returns false at once and skips the rest of the lists.
                        StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_ALL);
                        ErrorClose();
                        return false;
                    }
                    continue;
                }

                // The raw value is shifted right by Data_MinInc decimal places. For example,
                // ParamValue 1234 with a Data_MinInc that casts to 1 gives 1234 / 10^1 = 123.4,
                // and a cast value of 0 leaves it at 1234.
                dgraphData = Convert.ToDouble(parameter.ParamData.ParamValue) / Math.Pow(10, (int)parameter.ParamData.Data_MinInc);

                if (showChart(m_chart_BufferMemory, parameter, dNowDateTimeConv, dgraphData, false) == false)
                {
                    StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_ALL);
                    ErrorClose();
                    return false;
                }
            }
            foreach (GRID_DATA parameter in m_stAppendInfoDataList)
            {
                double dgraphData = 0.0;
                // Append-info entries always go to the buffer-memory chart with the same decimal
                // scaling, and pass true as the last showChart argument where monitored parameters
                // pass false.
                dgraphData = Convert.ToDouble(parameter.ParamData.ParamValue) / Math.Pow(10, (int)parameter.ParamData.Data_MinInc);

                // Failure handling is the same as for the monitored parameters: all timers stop,
                // the dialog is closed and the call returns false.
                if (showChart(m_chart_BufferMemory, parameter, dNowDateTimeConv, dgraphData, true) == false)
                {
                    StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_ALL);
                    ErrorClose();
                    return false;
                }
            }

            /// スクロールバー移動
            {
                // 経過時間を計算
                TimeSpan sEpesedTime = nowDateTime - m_ProtStart_DateTime;
                // ScaleView.Size of the I/O signal chart is read as whole seconds, and this one
                // width drives the scrolling of both charts.
                TimeSpan dispEpesedTime = new TimeSpan(0, 0, (int)m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Size);
                // The offset is how far elapsed time has run past the visible width. For example,
                // with Size 600 and 900 s elapsed, the offset is 300 s.
                TimeSpan dEpesedTimeOffset = sEpesedTime - dispEpesedTime;

                // 描画グラフの間隔を超える場合、スクロール移動
                if (m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Size < sEpesedTime.TotalSeconds)
                {
                    // OADateに変換する
                    double dPosiDouble = dEpesedTimeOffset.TotalSeconds * TEMPTURNING_DATETIME_CONV_VALUE_SECOND;             //＊コンバート

                    {
                        // The view moves only once elapsed time exceeds the view width. Both
                        // charts get the same start + offset position (the offset is converted
                        // from seconds into OADate units), so the newest point stays at the right
                        // edge and the charts stay in step.
                        m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.Position = m_ProtStart_DateTime.ToOADate() + dPosiDouble;
                        m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Position = m_ProtStart_DateTime.ToOADate() + dPosiDouble;
                    }
                    // 100%表示していない場合のみスクロール表示
                    if (dEpesedTimeOffset.TotalSeconds <= m_hScrollBar_ForChart.Maximum)
                    {
                        // The scrollbar is set in whole seconds of offset (300 in the example
                        // above), and only while that value is within its Maximum, so it never
                        // receives an out-of-range Value.
                        m_hScrollBar_ForChart.Value = (int)dEpesedTimeOffset.TotalSeconds;
                    }
                }
            }

            // The clock label changes only while monitoring runs, so plotting without monitoring
            // leaves it at the last shown time.
            if (m_handller.GetMonitorStatus() == true)
            {
                m_label_DateTimeDisp.Text = System.DateTime.Now.ToString(DATE_TIME_FORMAT);
            }

            //グラフ初回終了
            if (m_bIs_First_Prot)
            {
                // The flag is cleared only after a full successful pass. An early return leaves it
                // set, so the next call takes a new start time.
                m_bIs_First_Prot = false;
            }

            // True tells the caller that this tick plotted all points and plotting can go on.
            return true;
        }

        #endregion
        
        /// ===========================================================================
        /// <summary>
        ///   プロット受取件数取得
        /// </summary>
        /// ===========================================================================
        #region GetPresentProtCount
        private int GetPresentProtCount()
        {
            // Sums the points across every series of both charts. An empty chart adds 0, so the
            // result is 0 before the first plot.
            int ret = 0;
            //BufferMemoryのグラフ件数取得
            for (int i = 0; i < m_chart_BufferMemory.Series.Count; i++)
            {
                ret = ret + m_chart_BufferMemory.Series[i].Points.Count;
            }
            //IOSignalのグラフ件数取得
            for (int j = 0; j < m_chart_IOSignal.Series.Count; j++)
            {
                ret = ret + m_chart_IOSignal.Series[j].Points.Count;
            }
            return ret;
        }
        #endregion

        /// ===========================================================================
        /// <summary>
        ///   セルの文字フォルトと色の変更
        /// </summary>
        /// ===========================================================================
        #region ChangeCellFontColor
        private void ChangeCellFontColor(int iRow, int iCol, Color SelectColor)
        {
            CellRange charactorRange;                       // セル選択.

            charactorRange = m_c1FlexGrid_MonStatus.GetCellRange(iRow, iCol);

            // The color is set through StyleNew on the range for the single cell at (iRow, iCol),
            // so only that cell's text color changes.
            charactorRange.StyleNew.ForeColor = SelectColor;
        }
        #endregion
        /// ===========================================================================
        /// <summary>
        ///   モニタ起動
        /// </summary>
        /// ===========================================================================
        #region MonStatusChange
        private bool MonStatusChange()
        {
            // The method toggles state: when monitoring is off it starts monitoring, and when it
            // is on it stops it.
            if (m_handller.GetMonitorStatus() == false)
            {
                // If StartMonitor fails, the method returns false before touching the title,
                // controls or timer, so the dialog stays in its stopped state.
                if (!m_handller.StartMonitor(this))
                {
                    return false;
                }

                //更新開始
                this.Text = m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_TITLE)
                + "(" + m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_TITLE_MON) + ")";
                // The sensor menu and the two error buttons are enabled only while monitoring
                // runs. The stop branch disables them again, so any change here needs the matching
                // change there.
                MenuItem_Sensor.Enabled = true;
                m_button_ErrorClear.Enabled = true;
                m_button_ErrDetailDisp.Enabled = true;


                // The monitor timer starts only after StartMonitor has succeeded, with 500 as its
                // interval argument.
                StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL);
            }
            else
            {
                //更新終了
                m_handller.StopMonitor();
                // The title loses its monitoring suffix and returns to the plain dialog title.
                this.Text = m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_TITLE);
                MenuItem_Sensor.Enabled = false;
                m_button_ErrorClear.Enabled = false;
                m_button_ErrDetailDisp.Enabled = false;

                // The stop branch does not check the result of StopMonitor, so this path always
                // returns true.
                StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR);
            }
            return true;
        }
        #endregion

        /// ===========================================================================
        /// <summary>
        ///   モニタ状態表示リスト生成
        /// </summary>
        /// ===========================================================================
        #region InitMonParamGrid
        private void InitMonParamGrid()
        {
            //デフォルトのノードスタイルをセット
            m_c1FlexGrid_MonStatus.Styles.Add("Node");

            // stState gets the full defined parameter set for the mode. View_State gets the
            // registered default set, which is cut down below to the append-info entries.
            List<Dictionary<int, State.Data>> stState = new List<Dictionary<int, State.Data>>();        //定義済み状態ファイルから取得したリスト
            //ユニット制御パラメータ取得
            List<Dictionary<int, State.Data>> View_State = new List<Dictionary<int, State.Data>>(); //画面に表示するリスト
            // 範囲（モニタ）.
            CellRange monitorColorRange;

            //グリッド表示情報を生成（ノード項目）
            m_handller.GridAddNodeItem(m_c1FlexGrid_MonStatus,
                m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_0), 0);

            // 制御モードに応じて定義済みのパラメータ一覧を取得する
            if (m_handller.GetIsQMode() == false)
            {
                // Control modes 0 to 6 each map to one parameter-set class, with the _Q classes
                // used when GetIsQMode is true. Any other value leaves both lists empty, so the
                // grid gets only the top node row.
                switch (m_controlMode)
                {
                    case 0:
                        NormalState normalstate = new NormalState(m_iCH);
                        normalstate.GetDefaultParamList(ref stState);
                        normalstate.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 1:
                        HeatCoolState heatcoolstate = new HeatCoolState(m_iCH);
                        heatcoolstate.GetDefaultParamList(ref stState);
                        heatcoolstate.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 2:
                        HeatCoolExState heatcoolstateex = new HeatCoolExState(m_iCH);
                        heatcoolstateex.GetDefaultParamList(ref stState);
                        heatcoolstateex.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 3:
                        MixtureState mixturestate = new MixtureState(m_iCH);
                        mixturestate.GetDefaultParamList(ref stState);
                        mixturestate.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 4:
                        MixtureExState mixturestateex = new MixtureExState(m_iCH);
                        mixturestateex.GetDefaultParamList(ref stState);
                        mixturestateex.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 5:
                        PositionState positionstate = new PositionState(m_iCH);
                        positionstate.GetDefaultParamList(ref stState);
                        positionstate.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 6:
                        PositionExState positionstateex = new PositionExState(m_iCH);
                        positionstateex.GetDefaultParamList(ref stState);
                        positionstateex.GetRegistDefaultDataList(ref View_State);
                        break;
                }
            }
            else
            {
                // This block chooses the same seven modes as the other branch, but uses the _Q
                // classes, which are built with the same m_iCH.
                switch (m_controlMode)
                {
                    case 0:
                        NormalState_Q normalstate_q = new NormalState_Q(m_iCH);
                        normalstate_q.GetDefaultParamList(ref stState);
                        normalstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 1:
                        HeatCoolState_Q heatcoolstate_q = new HeatCoolState_Q(m_iCH);
                        heatcoolstate_q.GetDefaultParamList(ref stState);
                        heatcoolstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 2:
                        HeatCoolExState_Q heatcoolexstate_q = new HeatCoolExState_Q(m_iCH);
                        heatcoolexstate_q.GetDefaultParamList(ref stState);
                        heatcoolexstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 3:
                        MixtureState_Q mixturestate_q = new MixtureState_Q(m_iCH);
                        mixturestate_q.GetDefaultParamList(ref stState);
                        mixturestate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 4:
                        MixtureExState_Q mixtureexstate_q = new MixtureExState_Q(m_iCH);
                        mixtureexstate_q.GetDefaultParamList(ref stState);
                        mixtureexstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 5:
                        PositionState_Q positionstate_q = new PositionState_Q(m_iCH);
                        positionstate_q.GetDefaultParamList(ref stState);
                        positionstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                    case 6:
                        PositionExState_Q positionexstate_q = new PositionExState_Q(m_iCH);
                        positionexstate_q.GetDefaultParamList(ref stState);
                        positionexstate_q.GetRegistDefaultDataList(ref View_State);
                        break;
                }
            }
            // 付加情報としてグラフ表示する特定パラメータのみ残す
            for (int i = 0; i < View_State.Count; i++)
            {
                // Each dictionary is identified by its entry for the lowest channel key. Keys.Min
                // throws on an empty dictionary, so every dictionary must hold at least one
                // channel.
                int iFirstCh = View_State[i].Keys.Min();
                State.Data ParamState = View_State[i][iFirstCh];
                if (ParamState.szParamName != m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_2) &&
                    ParamState.szParamName != m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_3))
                {
                    // Only entries named like IDS_TEMPTURNING_MONITOR_2 or _3 are kept.
                    // Decrementing i after RemoveAt makes the loop check the element that moved
                    // into slot i; without it, that element would be skipped.
                    View_State.RemoveAt(i);
                    i--;
                }
            }

            // Monitored parameters are added first, so each one gets its own grid row and a color
            // taken from the row count.
            SetMonStatusGridAndDataList(stState, false);
            // Append-info entries add no rows, so they must come after the monitored ones. Each
            // one then takes the last grid row's index and color.
            SetMonStatusGridAndDataList(View_State, true);

            // モニタ色表示欄に■を設定
            monitorColorRange = m_c1FlexGrid_MonStatus.GetCellRange(2, 1, m_c1FlexGrid_MonStatus.Rows.Count - 1, 1);
            // Column 1 of every row from row 2 to the last row gets the square, which the monitor
            // color is shown through. Row 2 is the first parameter row under the top node row.
            monitorColorRange.Data = "■";
        }
        #endregion
        /// <summary>
        /// Turns each parameter set into GRID_DATA entries. A dictionary key is the 0-based
        /// channel; the grid shows it as "CH" + (key + 1), so key 0 becomes CH1. When AppendInfoFlg
        /// is false, each entry also gets a grid row and goes into m_stMonParamGridDataList; when
        /// it is true, the entry goes into m_stAppendInfoDataList with no row.
        /// </summary>
        private void SetMonStatusGridAndDataList(List<Dictionary<int, State.Data>> TargetCHList, bool AppendInfoFlg)
        {
            for (int i = 0; i < TargetCHList.Count; i++)
            {
                foreach (KeyValuePair<int, State.Data> state in TargetCHList[i])
                {
                    if (!AppendInfoFlg)
                    {
                        m_handller.GridAddNodeItem(m_c1FlexGrid_MonStatus,
                            "CH" + (state.Key + 1).ToString() + state.Value.szParamName, 1);
                    }

                    GRID_DATA stMonitorData = new GRID_DATA();
                    // iCH is stored 1-based to match the "CH" label, while the 0-based state.Key
                    // is still used below for addresses and per-channel list lookups.
                    stMonitorData.iCH = state.Key + 1;
                    stMonitorData.ParamData.CHCommflg = state.Value.commflg;
                    stMonitorData.ParamData.Param_Category = state.Value.category;
                    stMonitorData.ParamData.szParamName = state.Value.szParamName;
                    stMonitorData.ParamData.Data_Type = state.Value.data_Type;
                    stMonitorData.ParamData.chart_Type = state.Value.chart_Type;
                    stMonitorData.ParamData.DeviceType = state.Value.deviceType;
                    stMonitorData.ParamData.ProtWay = state.Value.protWay;
                    // Every entry starts as graphed. The name lists below turn graphing off for
                    // specific parameters, and for every append-info entry.
                    stMonitorData.ParamData.Dispgraph = true;

                    // The Q-mode list matches the other branch except that it also includes
                    // IDS_TEMPTURNING_MONITOR_61, so that parameter is graphed only outside Q
                    // mode.
                    if (m_handller.GetIsQMode())
                    {
                        if (state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_200) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_201) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_203) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_211) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_232) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_233) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_15) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_16) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_41) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_42) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_235) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_236) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_44) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_60) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_34) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_35) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_21) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_61) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_30) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_70) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_37) ||
                        AppendInfoFlg)
                        {
                            stMonitorData.ParamData.Dispgraph = false;
                        }
                    }
                    else
                    {
                        if (state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_200) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_201) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_203) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_211) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_232) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_233) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_15) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_16) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_41) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_42) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_235) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_236) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_44) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_60) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_34) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_35) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_21) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_70) ||
                        state.Value.szParamName == m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_37) ||
                        AppendInfoFlg)
                        {
                            stMonitorData.ParamData.Dispgraph = false;
                        }
                    }

                    if (m_handller.GetIsQMode() == false)
                    {
                        switch (stMonitorData.ParamData.DeviceType)
                        {
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                // X and Y device addresses step by one per channel: base + key, so
                                // channel key 3 gets base + 3.
                                stMonitorData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                stMonitorData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                // U device addresses step by 200 per channel. For example, key 2
                                // gives base + 400.
                                stMonitorData.ParamData.dAddress = state.Value.dAddress + (state.Key * 200);
                                if (state.Value.data_Type == ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT)
                                {
                                    // For the DATATYPE_WORD_SEPALATE_BIT data type the per-channel
                                    // offset is undone, so every channel shares the base address.
                                    stMonitorData.ParamData.dAddress = state.Value.dAddress;
                                }
                                break;
                            default:
                                break;

                        }
                    }
                    else
                    {
                        switch (stMonitorData.ParamData.DeviceType)
                        {
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                stMonitorData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                stMonitorData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                // In Q mode, U device addresses come from GetParamAddressQ, looked
                                // up by variable name and channel, not from the stored base
                                // address. Device types not matched in either switch leave
                                // dAddress unassigned.
                                stMonitorData.ParamData.dAddress = m_handller.GetParamAddressQ(state.Value.szVariableName, state.Key);
                                break;
                            default:
                                break;

                        }
                    }

                    // ENG_UNIT_INPUTRANGE means the unit depends on the channel's input range, so
                    // it is looked up in m_engUnit_CHList by the 0-based key. That list must have
                    // an entry for every channel that appears.
                    if (ENUM_ENG_UNIT.ENG_UNIT_INPUTRANGE == state.Value.engUnit)
                    {
                        stMonitorData.ParamData.Data_EngUnit = m_engUnit_CHList[state.Key];
                    }
                    else
                    {
                        stMonitorData.ParamData.Data_EngUnit = state.Value.engUnit;
                    }

                    // MIN_INC_INPUTRANGE works the same way: the decimal places used to scale
                    // chart values are looked up per channel in m_minInc_CHList.
                    if (ENUM_MIN_INC.MIN_INC_INPUTRANGE == state.Value.minInc)
                    {
                        stMonitorData.ParamData.Data_MinInc = m_minInc_CHList[state.Key];
                    }
                    else
                    {
                        stMonitorData.ParamData.Data_MinInc = state.Value.minInc;
                    }

                    stMonitorData.ParamData.Data_Access = state.Value.access;
                    stMonitorData.ParamData.Dictionary_ComboVal = state.Value.Dictionary_ComboVal;

                    // The color comes from the current row count. With row 0 and the top node row
                    // above it, the first parameter row makes Rows.Count - 2 equal 1, which gives
                    // Blue.
                    int iColorIndex = m_c1FlexGrid_MonStatus.Rows.Count - 2;
                    // Only indexes 1 to 8 get a color. A ninth and later parameter, or any other
                    // index, is left without one by this switch.
                    switch (iColorIndex)
                    {
                        case 1:
                            stMonitorData.ParamData.monitorColor = Color.Blue;
                            break;
                        case 2:
                            stMonitorData.ParamData.monitorColor = Color.Red;
                            break;
                        case 3:
                            stMonitorData.ParamData.monitorColor = Color.LightGreen;
                            break;
                        case 4:
                            stMonitorData.ParamData.monitorColor = Color.Orange;
                            break;
                        case 5:
                            stMonitorData.ParamData.monitorColor = Color.Yellow;
                            break;
                        case 6:
                            stMonitorData.ParamData.monitorColor = Color.Pink;
                            break;
                        case 7:
                            stMonitorData.ParamData.monitorColor = Color.LightBlue;
                            break;
                        case 8:
                            stMonitorData.ParamData.monitorColor = Color.Purple;
                            break;
                    }


                    // The entry records the last grid row: the row just added for a monitored
                    // parameter, or the last monitored parameter's row for an append-info entry.
                    // Values are written into column 2.
                    stMonitorData.ParamData.iRowIndex = m_c1FlexGrid_MonStatus.Rows.Count - 1;
                    stMonitorData.ParamData.iColIndex = 2;

                    // The append flag picks which list the entry joins. TraceOn plots the two
                    // lists separately.
                    if (!AppendInfoFlg)
                    {
                        m_stMonParamGridDataList.Add(stMonitorData);
                    }
                    else
                    {
                        m_stAppendInfoDataList.Add(stMonitorData);
                    }

                }
            }
        }
        /// ===========================================================================
        /// <summary>
        ///   モニタ状態表示リスト更新
        /// </summary>
        /// ===========================================================================
        #region UpdateMonGrid
        private void UpdateMonGrid()
        {
            // 範囲（モニタ）.
            CellRange monitorColorRange;                    
            //デフォルトのノードスタイルをセット
            m_c1FlexGrid_MonStatus.Styles.Add("Node");

            // Deletes every row except row 0 and rebuilds the rows from m_stMonParamGridDataList.
            // The stored iRowIndex values are not updated, so they stay correct only while the
            // list order matches the row order.
            m_c1FlexGrid_MonStatus.Rows.RemoveRange(1, m_c1FlexGrid_MonStatus.Rows.Count - 1);
            //グリッド表示情報を生成（ノード項目）
            m_handller.GridAddNodeItem(m_c1FlexGrid_MonStatus,
                m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_MONITOR_0), 0);
            // Append-info entries are not rebuilt here, so the rebuilt grid holds only the top
            // node row and one row per monitored parameter.
            for (int i = 0; i < m_stMonParamGridDataList.Count; i++)
            {
                // Common-flag parameters are labelled without a channel prefix, unlike the labels
                // InitMonParamGrid builds, which always carry "CH" + channel.
                if (m_stMonParamGridDataList[i].ParamData.CHCommflg == COMMON_FLAG.COMMFLG_COMMON)
                {
                    m_handller.GridAddNodeItem(m_c1FlexGrid_MonStatus,
                    m_stMonParamGridDataList[i].ParamData.szParamName, 1);
                }
                else
                {
                    m_handller.GridAddNodeItem(m_c1FlexGrid_MonStatus,
                    "CH" + m_stMonParamGridDataList[i].iCH.ToString() + m_stMonParamGridDataList[i].ParamData.szParamName, 1);
                }
            }

            // モニタ色表示欄に■を設定
            if (1 < m_c1FlexGrid_MonStatus.Rows.Count - 1)
            {
                // The square is set only when at least one parameter row exists (three or more
                // rows). With no parameter rows, the range from row 2 would be empty.
                monitorColorRange = m_c1FlexGrid_MonStatus.GetCellRange(2, 1, m_c1FlexGrid_MonStatus.Rows.Count - 1, 1);
                monitorColorRange.Data = "■";
            }
        }
        #endregion
        /// ===========================================================================
        /// <summary>
        ///   操作指示表示リスト生成
        /// </summary>
        /// ===========================================================================
        #region InitControlOrderGrid
        private void InitControlOrderGrid()
        {
            //デフォルトのノードスタイルをセット
            m_c1FlexGrid_ControlOrder.Styles.Add("Node");
            //ユニット制御パラメータ取得
            List<Dictionary<int, State.Data>> stState = new List<Dictionary<int, State.Data>>();
            // This holds the name of the last command that got a row. It starts empty, so the
            // first command always adds a row.
            string szVariableName = "";
            //グリッド表示情報を生成（ノード項目）
            m_handller.GridAddNodeItem(m_c1FlexGrid_ControlOrder,
            m_stringTable.GetString(GXW3StringID.IDS_TEMPTURNING_CONTROL_0), 0);
            // 制御モードに応じて定義済みの制御指令一覧を取得する
            if (m_handller.GetIsQMode() == false)
            {
                // The mode-to-class mapping matches InitMonParamGrid, but here only the
                // control-command lists are fetched. Modes outside 0 to 6 leave the grid with only
                // its top node row.
                switch (m_controlMode)
                {
                    case 0:
                        NormalState normalstate =new NormalState(m_iCH);
                        normalstate.GetDefaultControlOrderList(ref stState);
                        break;
                    case 1:
                        HeatCoolState heatcoolstate = new HeatCoolState(m_iCH);
                        heatcoolstate.GetDefaultControlOrderList(ref stState);
                        break;
                    case 2:
                        HeatCoolExState heatcoolstateex = new HeatCoolExState(m_iCH);
                        heatcoolstateex.GetDefaultControlOrderList(ref stState);
                        break;
                    case 3:
                        MixtureState mixturestate = new MixtureState(m_iCH);
                        mixturestate.GetDefaultControlOrderList(ref stState);
                        break;
                    case 4:
                        MixtureExState mixturestateex = new MixtureExState(m_iCH);
                        mixturestateex.GetDefaultControlOrderList(ref stState);
                        break;
                    case 5:
                        PositionState positionstate = new PositionState(m_iCH);
                        positionstate.GetDefaultControlOrderList(ref stState);
                        break;
                    case 6:
                        PositionExState positionstateex = new PositionExState(m_iCH);     
                        positionstateex.GetDefaultControlOrderList(ref stState);
                        break;
                }
            }
            else
            {
                switch (m_controlMode)
                {
                    case 0:
                        NormalState_Q normalstate_q = new NormalState_Q(m_iCH);
                        normalstate_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 1:
                        HeatCoolState_Q heatcoolstate_q = new HeatCoolState_Q(m_iCH);
                        heatcoolstate_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 2:
                        HeatCoolExState_Q heatcoolstateex_q = new HeatCoolExState_Q(m_iCH);
                        heatcoolstateex_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 3:
                        MixtureState_Q mixturestate_q = new MixtureState_Q(m_iCH);
                        mixturestate_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 4:
                        MixtureExState_Q mixturestateex_q = new MixtureExState_Q(m_iCH);
                        mixturestateex_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 5:
                        PositionState_Q positionstate_q = new PositionState_Q(m_iCH);
                        positionstate_q.GetDefaultControlOrderList(ref stState);
                        break;
                    case 6:
                        PositionExState_Q positionstateex_q = new PositionExState_Q(m_iCH);
                        positionstateex_q.GetDefaultControlOrderList(ref stState);
                        break;
                }
            }
            for (int i = 0; i < stState.Count; i++)
            {
                foreach (KeyValuePair<int, State.Data> state in stState[i])
                {
                    // A row is added only when the command name changes, so consecutive channels
                    // of the same command share one row; the same name repeated after another
                    // command gets a new row.
                    if (szVariableName != state.Value.szParamName)
                    {
                        m_handller.GridAddNodeItem(m_c1FlexGrid_ControlOrder,
                        state.Value.szParamName, 1);
                        szVariableName = state.Value.szParamName;
                    }

                    // One GRID_DATA entry is made per channel even when no row was added, so
                    // several entries can point at the same row.
                    GRID_DATA stControlData = new GRID_DATA();
                    stControlData.iCH = state.Key + 1;
                    stControlData.ParamData.CHCommflg = state.Value.commflg;
                    stControlData.ParamData.Param_Category = state.Value.category;
                    stControlData.ParamData.szParamName = state.Value.szParamName;
                    stControlData.ParamData.Data_Type = state.Value.data_Type;
                    stControlData.ParamData.chart_Type = state.Value.chart_Type;
                    stControlData.ParamData.DeviceType = state.Value.deviceType;
                    stControlData.ParamData.ProtWay = state.Value.protWay;

                    if (m_handller.GetIsQMode() == false)
                    {
                        switch (stControlData.ParamData.DeviceType)
                        {
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                stControlData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                stControlData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                // U device addresses step by 200 per channel here too, but with no
                                // separate-bit exception, unlike the monitor grid.
                                stControlData.ParamData.dAddress = state.Value.dAddress + (state.Key * 200);
                                break;
                            default:
                                break;

                        }
                    }
                    else
                    {
                        switch (stControlData.ParamData.DeviceType)
                        {
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                stControlData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                stControlData.ParamData.dAddress = state.Value.dAddress + state.Key;
                                break;
                            case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                // Q-mode U addresses come from GetParamAddressQ, as in the monitor
                                // grid.
                                stControlData.ParamData.dAddress = m_handller.GetParamAddressQ(state.Value.szVariableName, state.Key);
                                break;
                            default:
                                break;
                        }
                    }

                    if (ENUM_ENG_UNIT.ENG_UNIT_INPUTRANGE == state.Value.engUnit)
                    {
                        // The unit looked up for the channel is written back into the State.Data
                        // entry itself, so that entry no longer holds ENG_UNIT_INPUTRANGE
                        // afterwards.
                        state.Value.engUnit = m_engUnit_CHList[state.Key];
                    }
                    stControlData.ParamData.Data_EngUnit = state.Value.engUnit;   //応答値のみ
                    if (ENUM_MIN_INC.MIN_INC_INPUTRANGE == state.Value.minInc)
                    {
                        // The decimal places are resolved per channel and written back into the
                        // State.Data entry in the same way.
                        state.Value.minInc = m_minInc_CHList[state.Key];
                    }
                    stControlData.ParamData.Data_MinInc = state.Value.minInc;
                    stControlData.ParamData.Data_Access = state.Value.access;
                    stControlData.ParamData.Dictionary_ComboVal = state.Value.Dictionary_ComboVal;

                    // The entry points at the row for its command, which is the last row added so
                    // far.
                    stControlData.ParamData.iRowIndex = m_c1FlexGrid_ControlOrder.Rows.Count - 1;
                    // The column is the 1-based channel. For example, CH1 and CH2 of one command
                    // sit in columns 1 and 2 of the same row.
                    stControlData.ParamData.iColIndex = stControlData.iCH;

                    // Entries are stored in grid-building order, one per command and channel.
                    m_stCtrlOrderGridDataList.Add(stControlData);

                }
            }
        }
        #endregion
        #region ShowInfoMessage
        /// <summary>
        /// Shows a modal OK box with an information icon, titled with the application name from the
        /// string table. The call blocks until the user closes it.
        /// </summary>
        public void ShowInfoMessage(GXW3StringID stringId)
        {
            string szMessage = m_stringTable.GetString(stringId);
            string szTitle = m_stringTable.GetString((GXW3StringID)Mileria.GXW3.Resource.Common.StringID.IDS_COMMON_APPNAME);
            MessageBox.Show(szMessage, szTitle,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
        #region ShowExclamationMessage
        /// <summary>
        /// Shows a modal Yes/No warning box titled with the application name. The DialogResult is
        /// returned so the caller can act on the choice.
        /// </summary>
        private DialogResult ShowExclamationMessage(GXW3StringID stringId)
        {

            String szMessage = m_stringTable.GetString(stringId);
            String szTitle = m_stringTable.GetString((GXW3StringID)Mileria.GXW3.Resource.Common.StringID.IDS_COMMON_APPNAME);
            // With only Yes and No buttons, the result is one of those two values.
            return MessageBox.Show(szMessage, szTitle,
                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }
        #endregion
    }
}
