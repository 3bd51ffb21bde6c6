/*
 * Writes a value edited in one of the two grids back to the device, switches live plotting on or
 * off, builds chart series and gathers per-channel trace settings. A grid edit goes through
 * WriteUnitDevice, which finds the matching grid entry, turns the cell text into a number
 * (stripping units, scaling and range-checking it) and writes it through m_handller. ProtChange
 * reads and sets the plotting state held in m_handller, rebuilds both charts through
 * SetChartSeriesData and refreshes m_BasicInfo through GetTraceBasicInfo. The remaining methods
 * open the monitor-registration dialog and the CSV open/save dialogs.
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
using Mileria.GXW3.Standard.Managed.Globalization;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// 温度調節器制御ダイアログ
    /// </summary>
    public partial class TempTurningDlg : Form
    {
        #region WriteDevice
        /// <summary>
        /// デバイス書き込み
        /// </summary>
        /// <param name="Gridkind">グリッド種類</param>
        /// <param name="iSelectRowIndex">選択行</param>
        /// <param name="iSelectColIndex">選択列</param>
        private void WriteUnitDevice(ENUM_TARGET_GRID_KIND Gridkind, ref List<GRID_DATA> GridDataList, int iSelectRowIndex, int iSelectColIndex)
        {
            // The grid kind picks which grid the cell value is read from: the monitor grid for
            // TARGET_GRID_KIND_MONITOR, otherwise the control-order grid.
            C1FlexGrid TargetGrid;
            if (Gridkind == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
            {
                TargetGrid = m_c1FlexGrid_MonStatus;
            }
            else
            {
                TargetGrid = m_c1FlexGrid_ControlOrder;
            }

            // Searches the list for the entry whose stored row and column match the selected cell;
            // if none matches, the loop ends and nothing is written.
            foreach (GRID_DATA stWookGridData in GridDataList)
            {
                if (stWookGridData.ParamData.iRowIndex == iSelectRowIndex && stWookGridData.ParamData.iColIndex == iSelectColIndex)
                {
                    //単接点書き込み
                    OPERATION_TYPE iAdr;
                    uint uAdr;
                    ON_OFF wrVal;
                    int iVal;
                    double dAdr = 0;
                    int bVal;
                    switch (stWookGridData.ParamData.DeviceType)
                    {
                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y://単接点
                            // The single-contact operation code is the stored address plus 0x10,
                            // truncated to uint; for example, a dAddress of 3 gives 0x13 (19).
                            iAdr = (OPERATION_TYPE)((uint)(stWookGridData.ParamData.dAddress + 0x10));

                            if (stWookGridData.ParamData.Dictionary_ComboVal == null)
                            {
                                // Without a combo dictionary the cell is expected to hold an
                                // ON_OFF-convertible value itself, so the cell object is cast
                                // directly.
                                wrVal = (ON_OFF)TargetGrid[iSelectRowIndex, iSelectColIndex];
                            }
                            else
                            {
                                string szSerch = (string)TargetGrid[iSelectRowIndex, iSelectColIndex];
                                // With a combo dictionary the displayed text is mapped back to its
                                // key; if no entry's text matches, FirstOrDefault returns the
                                // default pair, whose key is 0.
                                wrVal = (ON_OFF)stWookGridData.ParamData.Dictionary_ComboVal.FirstOrDefault(x => x.Value == szSerch).Key;
                            }

                            m_handller.WritePcOneDeviceData(iAdr, wrVal);
                            break;
                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U://多接点
                            // The cast to uint drops any fractional part of the stored address;
                            // the separate-bit path further down uses dAddress unconverted
                            // instead.
                            uAdr = (uint)stWookGridData.ParamData.dAddress;

                            if (stWookGridData.ParamData.Dictionary_ComboVal == null)
                            {
                                string szEngUint = "";
                                string szVal = "";
                                // Picks the unit suffix the grid shows after the number so it can
                                // be removed before parsing; three units take their text from the
                                // string table, the others use fixed text.
                                switch (stWookGridData.ParamData.Data_EngUnit)
                                {
                                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_C:
                                        szEngUint = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A7));
                                        break;
                                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_F:
                                        szEngUint = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A8));
                                        break;
                                    case ENUM_ENG_UNIT.ENG_UNIT_TIMES:
                                        szEngUint = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84AB));
                                        break;
                                    case ENUM_ENG_UNIT.ENG_UNIT_SECOND:
                                        szEngUint = "s";
                                        break;
                                    case ENUM_ENG_UNIT.ENG_UNIT_PERCENT:
                                        szEngUint = "%";
                                        break;
                                    case ENUM_ENG_UNIT.ENG_UNIT_MINUTES:
                                        szEngUint = "min";
                                        break;
                                }

                                szVal = (string)TargetGrid[iSelectRowIndex, iSelectColIndex];

                                // Dimensionless values carry no suffix, so no text is stripped for
                                // them.
                                if (stWookGridData.ParamData.Data_EngUnit != ENUM_ENG_UNIT.ENG_UNIT_DIMENSIONLESS_UNIT)
                                {
                                    szVal = szVal.Replace(szEngUint, "");
                                }

                                double dVal = 0;
                                // Parses with float style plus thousands separators, using
                                // NumberFormat.DefaultInfo for the separator characters.
                                if (!double.TryParse(szVal, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, NumberFormat.DefaultInfo, out dVal))
                                {
                                    // This break leaves the device-type switch, not just the if,
                                    // so text that does not parse reaches the return below and
                                    // nothing is written.
                                    break;
                                }
                                // Scales the entered value to the device integer by 10 to the
                                // power Data_MinInc; for example, "25.3" with a Data_MinInc of 1
                                // gives 253. Math.Round rounds halves to the nearest even integer
                                // by default.
                                iVal = (int)Math.Round(dVal * Math.Pow(10, (int)stWookGridData.ParamData.Data_MinInc));
                                bVal = (int)Math.Round(dVal * Math.Pow(10, (int)stWookGridData.ParamData.Data_MinInc));
                                // A true result means the scaled value is outside the range of its
                                // data type, and the write is skipped.
                                if (CheckLimitMaxMinForDataWriter(stWookGridData.ParamData.Data_Type, iVal))
                                {
                                    break;
                                }
                            }
                            else
                            {
                                string szSerch = (string)TargetGrid[iSelectRowIndex, iSelectColIndex];
                                // Combo values are written as their key directly, with no scaling
                                // and no range check.
                                iVal = stWookGridData.ParamData.Dictionary_ComboVal.FirstOrDefault(x => x.Value == szSerch).Key;
                                bVal = stWookGridData.ParamData.Dictionary_ComboVal.FirstOrDefault(x => x.Value == szSerch).Key;
                            }

                            // Separate-bit parameters are written with the double address and bVal
                            // through their own handler method; all other types use the truncated
                            // uint address and iVal.
                            if (ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT == stWookGridData.ParamData.Data_Type)
                            {
                                dAdr = stWookGridData.ParamData.dAddress;
                                m_handller.WriteBufferMemoryData_Sepalate(dAdr, bVal);
                            }

                            else
                            {
                                m_handller.WriteBufferMemoryData(uAdr, iVal);
                            }
                            break;
                    }
                    // Only the first entry matching the cell is handled; returning here also stops
                    // the search.
                    return;
                }
            }
        }
        /// <summary>
        /// パラメーター上限下限チェック
        /// </summary>
        /// <param name="Data_Type">データ型</param>
        /// <param name="iVal">書き込み値</param>
        /// <returns>エラーフラグ</returns>
        private bool CheckLimitMaxMinForDataWriter(ENUM_PARAM_DATATYPE Data_Type, int iVal)
        {
            // Returns true when iVal is out of range for the given type; only the two word types
            // are checked, and every other type passes.
            bool bErrFlg = false;
            switch (Data_Type)
            {
                case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SIGNED://signed word
                    // Signed word range is -32768 to 32767; for example, 40000 is rejected here,
                    // yet it would pass as an unsigned word.
                    if (-32768 > iVal || 32767 < iVal)
                    {
                        bErrFlg = true;
                    }
                    break;
                case ENUM_PARAM_DATATYPE.DATATYPE_WORD_UNSIGNED://unsigned word
                    if (0 > iVal || 65535 < iVal)
                    {
                        bErrFlg = true;
                    }
                    break;

                // These types, and any unlisted type, get no range check and always return false.
                case ENUM_PARAM_DATATYPE.DATATYPE_BIT:
                case ENUM_PARAM_DATATYPE.DATATYPE_DWORD_UNSIGNED:
                case ENUM_PARAM_DATATYPE.DATATYPE_QWORD_UNSIGNED:
                case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT:
                case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SELECT_BIT:
                default:
                    break;
            }
            return bErrFlg;
        }

        #endregion

        /// <summary>
        /// プロット開始処理
        /// </summary>
        private void ProtChange()
        {
            // Toggles plotting based on the current plot status in m_handller, showing a wait
            // cursor throughout.
            this.Cursor = Cursors.WaitCursor;
            // With no monitored parameters there is nothing to plot, so an info message is shown
            // and the plot state stays as it is.
            if (m_stMonParamGridDataList.Count == 0)
            {
                ShowInfoMessage((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x2DC6D1));
                this.Cursor = Cursors.Default;

                return;
            }

            // Starting a plot locks the UI elements that would change the monitored set, the chart
            // cursor or the trace data while data is being collected.
            if (m_handller.GetProtStatus() == false)
            {
                MenuItem_ProtStart.CheckState = CheckState.Checked;
                MenuItem_ProtStop.CheckState = CheckState.Unchecked;

                m_button_TraceClear.Enabled = false;
                m_hScrollBar_ForChart.Enabled = false;
                m_button_ProtStatus.Text = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E8486));
                m_label_ProtStatus.Text = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E849B));

                MenuItem_MonRegist.Enabled = false;
                m_ContextMenuItem_MonRegist.Enabled = false;
                m_chart_BufferMemory.ChartAreas[0].CursorX.IsUserEnabled = false;

                m_ContextMenuItem_Delete.Enabled = false;
                m_ContextMenuItem_ColorChange.Enabled = false;

                MenuItem_Open.Enabled = false;
                MenuItem_Save.Enabled = false;

                //チャート更新フラグON
                m_bIs_First_Prot = true;

                //グラフの追加
                m_chart_BufferMemory.Series.Clear();
                m_chart_IOSignal.Series.Clear();
                // Series names must be unique within a chart's collection, so both charts are
                // cleared before the series are built again for this run.
                InitChart(m_chart_BufferMemory, ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, true);
                InitChart(m_chart_IOSignal, ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, true);
                // Monitored parameters and appended-info entries go into the same charts; the true
                // flag prefixes the appended-info names with "*" so that they do not clash with
                // monitor names.
                SetChartSeriesData(m_stMonParamGridDataList, false);
                SetChartSeriesData(m_stAppendInfoDataList, true);

                // Plotting relies on monitoring, so monitoring is started here if it is not
                // already running.
                if (m_handller.GetMonitorStatus() == false)
                {
                    MonStatusChange();
                }
                MenuItem_Sensor.Enabled = false;
                TraceOn();
                m_handller.SetProtStatus(true);
                // The plot status is set before the plot timer starts, using m_dProtInterval as
                // the period.
                StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER, m_dProtInterval);
            }
            else
            {
                // Stopping re-enables the controls locked at start, clears the plot status and
                // stops only the plot timer, so monitoring keeps running.
                MenuItem_ProtStart.CheckState = CheckState.Unchecked;
                MenuItem_ProtStop.CheckState = CheckState.Checked;
                m_button_TraceClear.Enabled = true;

                MenuItem_MonRegist.Enabled = true;
                m_ContextMenuItem_MonRegist.Enabled = true;
                MenuItem_Sensor.Enabled = true;

                m_ContextMenuItem_Delete.Enabled = true;
                m_ContextMenuItem_ColorChange.Enabled = true;
                m_chart_BufferMemory.ChartAreas[0].CursorX.IsUserEnabled = true;
                m_hScrollBar_ForChart.Enabled = true;

                m_button_ProtStatus.Text = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E8485));
                m_label_ProtStatus.Text = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E849C));

                MenuItem_Open.Enabled = true;
                MenuItem_Save.Enabled = true;

                m_handller.SetProtStatus(false);              
                StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER);
            }
            // Both branches refresh the trace settings held in m_BasicInfo after the state change.
            GetTraceBasicInfo();

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// チャートの系列データを設定
        /// </summary>
        /// <param name="stParamGridDataList">グリッドデータ</param>
        /// <param name="AppendInfoFlg">追加情報フラグ</param>
        private void SetChartSeriesData(List<GRID_DATA> stParamGridDataList, bool AppendInfoFlg)
        {
            // For each grid entry this adds one or two series, depending on its ProtWay and, for
            // alarms, on the alarm mode read from the device. Buffer-memory entries go to the line
            // chart and all others to the step-line I/O chart.
            foreach (var stParamGridData in stParamGridDataList)
            {
                //アラームモードならAL1ENG
                short sALNo;
                short sALMode;

                // Defaults to one series; an unlisted ProtWay or alarm mode leaves it at one.
                int iLoopCounter = 1;
                switch (stParamGridData.ParamData.ProtWay)
                {
                    case ENUM_PROT_WAY.PROT_WAY_ALARM:
                        // The alarm number is whatever remains of the parameter name once the
                        // string-table text is removed; Int16.Parse throws if that remainder is
                        // not a number.
                        sALNo = Int16.Parse(stParamGridData.ParamData.szParamName.Replace(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A2)), ""));
                        sALMode = 0;
                        // A failed alarm-mode read shows a message and ends the whole method, so
                        // series already added for earlier entries stay in the charts.
                        if (m_handller.GetAlarmMode(stParamGridData.iCH, sALNo, ref sALMode) == false)
                        {
                            MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                            return;
                        }
                        // Modes 5, 6, 11, 14, 17, 18, 21 and 24 need two series; every other
                        // listed mode needs one.
                        switch (sALMode)
                        {
                            case 1:
                            case 2:
                            case 8:
                            case 7:
                                iLoopCounter = 1;
                                break;

                            case 3:
                            case 4:
                            case 10:
                            case 9:
                            case 12:
                            case 13:
                                iLoopCounter = 1;
                                break;
                            case 5:
                            case 6:
                            case 11:
                            case 14:
                                iLoopCounter = 2;
                                break;

                            case 15:
                            case 16:
                            case 19:
                            case 20:
                            case 22:
                            case 23:
                                iLoopCounter = 1;
                                break;
                            case 17:
                            case 18:
                            case 21:
                            case 24:
                                iLoopCounter = 2;
                                break;
                        }

                        break;
                    // Timer and empty entries always get two series.
                    case ENUM_PROT_WAY.PROT_WAY_TIMER:
                    case ENUM_PROT_WAY.PROT_WAY_EMPTY:
                        iLoopCounter = 2;
                        break;
                }

                // Each pass builds one series; ij becomes the suffix that keeps the two names
                // apart when there are two.
                for (int ij = 0; ij < iLoopCounter; ij++)
                {
                    Series seDate = new Series();
                    // Percent values go on the primary Y axis unless the parameter name equals one
                    // particular string-table entry; all other units go on the secondary axis. The
                    // chart-type check below can still override this.
                    if (ENUM_ENG_UNIT.ENG_UNIT_PERCENT == stParamGridData.ParamData.Data_EngUnit)//右軸はENG単位：%
                    {
                        seDate.YAxisType = AxisType.Primary;
                        if (m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E8C56)) == stParamGridData.ParamData.szParamName)//データ種別
                        {
                            seDate.YAxisType = AxisType.Secondary;
                        }
                    }
                    else
                    {
                        seDate.YAxisType = AxisType.Secondary;
                    }
                    seDate.XValueType = ChartValueType.DateTime;
                    seDate.IsVisibleInLegend = false;
                    // Base name "CH" + channel + parameter name; for example, channel 2 with name
                    // "P" gives "CH2P".
                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName;

                    //アラームモードならAL1ENG
                    switch (stParamGridData.ParamData.ProtWay)
                    {
                        // The alarm mode is read again so the name suffix follows the same mode
                        // grouping as the count above; for a two-series mode, channel 2 and name
                        // "P" give "CH2P0" and "CH2P1".
                        case ENUM_PROT_WAY.PROT_WAY_ALARM:
                            sALNo = Int16.Parse(stParamGridData.ParamData.szParamName.Replace(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A2)), ""));
                            sALMode = 0;
                            if (m_handller.GetAlarmMode(stParamGridData.iCH, sALNo, ref sALMode) == false)
                            {
                                MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                                return;
                            }
                            switch (sALMode)
                            {
                                case 1:
                                case 2:
                                case 8:
                                case 7:
                                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName;
                                    break;
                                case 3:
                                case 4:
                                case 10:
                                case 9:
                                case 12:
                                case 13:
                                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName;
                                    break;
                                case 5:
                                case 6:
                                case 11:
                                case 14:
                                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName + ij.ToString();
                                    break;
                                case 15:
                                case 16:
                                case 19:
                                case 20:
                                case 22:
                                case 23:
                                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName;
                                    break;
                                case 17:
                                case 18:
                                case 21:
                                case 24:
                                    seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName + ij.ToString();
                                    break;
                            }

                            break;
                        case ENUM_PROT_WAY.PROT_WAY_TIMER:
                        case ENUM_PROT_WAY.PROT_WAY_EMPTY:
                            seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName + ij.ToString();
                            break;

                        default:
                            seDate.Name = "CH" + stParamGridData.iCH.ToString() + stParamGridData.ParamData.szParamName;
                            break;
                    }


                    // Appended-info series get a leading "*", for example "*CH2P".
                    if (AppendInfoFlg == true)
                    {
                        seDate.Name = "*" + seDate.Name;
                    }

                    seDate.Color = stParamGridData.ParamData.monitorColor;
                    // Any chart type other than BUFFERMEMORY is drawn as a step line on the
                    // primary axis of the I/O chart, replacing the axis chosen above.
                    if (ENUM_CHART_TYPE.BUFFERMEMORY != stParamGridData.ParamData.chart_Type)
                    {
                        seDate.YAxisType = AxisType.Primary;
                        seDate.ChartType = SeriesChartType.StepLine;
                        m_chart_IOSignal.Series.Add(seDate);

                    }
                    else
                    {
                        // Buffer-memory series are lines with square markers in the series colour,
                        // sized by MARKER_SIZE.
                        seDate.ChartType = SeriesChartType.Line;
                        seDate.MarkerStyle = MarkerStyle.Square;
                        seDate.MarkerColor = stParamGridData.ParamData.monitorColor;
                        seDate.MarkerSize = MARKER_SIZE;
                        m_chart_BufferMemory.Series.Add(seDate);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds m_BasicInfo.traceInfoList as rows of four values, one per channel: input range,
        /// control mode, control cycle, sampling interval, then one row for each of alarms 1 to 4.
        /// Any failed read shows a message and returns, leaving only the rows added so far.
        /// </summary>
        private void GetTraceBasicInfo()
        {
            m_BasicInfo.UnitName = m_szUnitName;
            m_BasicInfo.traceInfoList = new List<ST_TRACE_INFO>();

            //入力レンジ1～4
            short[] psValue = new short[4];
            // Each device read passes a 4-element array filled by the handler, and each value
            // becomes a double in the row.
            if (m_handller.GetCHInputRange(ref psValue) == false)
            {
                MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                return;
            }
            // The control-mode row repeats the single m_controlMode value for all four channels;
            // the sampling row does the same with its one value.
            List<double> dArrayInRange = new List<double> { psValue[0], psValue[1], psValue[2], psValue[3] };
            ST_TRACE_INFO sTemp = new ST_TRACE_INFO(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1F20CB)), dArrayInRange);
            m_BasicInfo.traceInfoList.Add(sTemp);

            //制御方式
            List<double> dArrayControlMode = new List<double> { m_controlMode, m_controlMode, m_controlMode, m_controlMode} ;
            ST_TRACE_INFO sTemp2 = new ST_TRACE_INFO(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1F20CC)), dArrayControlMode);
            m_BasicInfo.traceInfoList.Add(sTemp2); 

            //制御周期
            short[] psValue3 = new short[4];
            if (m_handller.GetControlCycle(ref psValue3) == false)
            {
                MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                return;
            }
            List<double> dArraycontrolcycle = new List<double> { psValue3[0], psValue3[1], psValue3[2], psValue3[3] };
            ST_TRACE_INFO sTemp3 = new ST_TRACE_INFO(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1F20CD)), dArraycontrolcycle);
            m_BasicInfo.traceInfoList.Add(sTemp3);

            //サンプリング周期1～4
            short sSubValue = 0;
            if (m_handller.GetIntervalMode(ref sSubValue) == false)
            {
                MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                return;
            }
            // In Q mode the interval value is shifted right by two bits; for example, 12 becomes
            // 3.
            if (m_handller.GetIsQMode())
            {
                sSubValue = (short)(sSubValue >> 2);
            }
            List<double> dArraySampleTime = new List<double> { sSubValue, sSubValue, sSubValue, sSubValue };
            ST_TRACE_INFO sTemp4 = new ST_TRACE_INFO(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1F20CE)), dArraySampleTime);

            m_BasicInfo.traceInfoList.Add(sTemp4);

            //ALnTYPE
            short[,] sALTypeArray = new short[4, 4];
            // index is the alarm number minus one and ji the channel minus one, so row n holds the
            // type of alarm n on channels 1 to 4.
            for (short index = 0; index < 4; index++)
            {
                List<double> dArrayTemp = new List<double>();
                for (int ji = 0; ji < 4; ji++)
                {
                    // GetAlarmMode takes the channel first and the alarm number second, the same
                    // order used in SetChartSeriesData.
                    if (m_handller.GetAlarmMode(ji + 1, (short)(index + 1), ref sALTypeArray[index, ji]) == false)
                    {
                        MessageBox.Show(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A3)));
                        return;
                    }
                    dArrayTemp.Add(sALTypeArray[index, ji]);
                }

                ST_TRACE_INFO sTempAL = new ST_TRACE_INFO(string.Format(m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1F20CF)), (index + 1)), dArrayTemp);
                m_BasicInfo.traceInfoList.Add(sTempAL);
            }

        }



        /// <summary>
        /// Sets the error flag before stopping monitoring and closing, so the flag is already set
        /// while the form closes.
        /// </summary>
        private void ErrorClose()
        {
            m_bErrorFlg = true;
            m_handller.StopMonitor();
            this.Close();
        }
        #region コード変換
        /// <summary>
        /// エラーコード→エラーコード文字列変換
        /// </summary>
        /// <param name="code">エラーコード。</param>
        /// <returns>エラーコード文字列。</returns>
        private string ConvertToCodeString(int code)
        {
            // Turns a device error code into display text: 0 becomes a fixed string-table message,
            // and any other code becomes "0x" followed by the code formatted with CODE_FORMAT.
            string codeString = "";
            // While offline, any code is shown as if it were 0.
            if (m_bMonitorOffLineFg == true)
            {
                code = 0;
            }//OffLine

            if (code == 0)
            {
                codeString = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A1));
            }
            else
            {
                codeString =
                    "0x" +
                    string.Format(CODE_FORMAT, code);
            }

            return codeString;
        }
        #endregion
        #region モニタ登録画面
        /// <summary>
        /// All timers stop while the registration dialog is open. On OK, the edited list replaces
        /// the monitored list and m_bMonChangeFlg is set; afterwards monitoring either resumes or
        /// is run once to reapply settings and styles.
        /// </summary>
        private void StartMonRegist()
        {
            StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_ALL);
            using (MonRegistDlg dlg = new MonRegistDlg(ref m_handller, this))
            {
                // Only the list is copied, not its entries, so the dialog receives the same
                // GRID_DATA objects this form holds.
                List<GRID_DATA> stMonParamGridData = new List<GRID_DATA>(m_stMonParamGridDataList);
                dlg.SetMonParamDataList(stMonParamGridData);
                DialogResult iRet = dlg.ShowDialog();
                if (iRet == DialogResult.OK)
                {
                    m_stMonParamGridDataList = dlg.GetMonParamDataList();
                    m_bMonChangeFlg = true;
                }
                else if (iRet == DialogResult.Cancel)
                {
                    // On Cancel the entries' row indices are renumbered from 2 in list order; for
                    // example, the third entry gets row 4.
                    for (int ii = 0; ii < m_stMonParamGridDataList.Count; ii++)
                    {
                        m_stMonParamGridDataList[ii].ParamData.iRowIndex = ii + 2;
                    }
                }
            }
            // If monitoring was running, only its timer needs restarting, because the timers were
            // stopped above.
            if (m_handller.GetMonitorStatus())
            {
                StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL);
            }
            else
            {
                // Monitoring is started briefly so the grid and monitor settings can be applied;
                // if it fails to start, the method returns before restyling.
                if (m_handller.StartMonitor(this) == false)
                {
                    return;
                }
                UpdateMonGrid();
                // A settings failure closes the whole dialog through ErrorClose.
                if (SetMonitorSettings() == false)
                {
                    ErrorClose();
                    return;
                }

                // Monitoring is stopped again because it was not running before the registration
                // dialog opened.
                m_handller.StopMonitor();

                //色、幅など
                CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref m_stMonParamGridDataList);
                CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, ref m_stCtrlOrderGridDataList);

                CellStyleSettingMonParamGridMask(false);
                CellStyleSettingCtrlOrderGridMask();
            }
        }

        #endregion
        #region ファイル読込 登録ダイアログ
        /// <summary>
        /// ファイル読込ダイアログを開く
        /// </summary>
        /// <returns>ダイアログの結果</returns>
        public DialogResult ShowOpenDlg(ref string csvPath)
        {
            // Returns Cancel and leaves csvPath unchanged unless the user confirms a file, in
            // which case it returns OK and sets csvPath to the chosen path.
            DialogResult res = DialogResult.Cancel;

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                /* タイトル */
                dlg.Title = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84A9));

                /* デフォルトファイル名 */
                dlg.FileName = DEFAULT_FILE_STRING;

                /* ファイルフィルター */
                dlg.Filter = FILTER_FILE_STRING;

                /* 処理選択 */
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;

                /* 処理場所選択 */
                dlg.ShowHelp = false;
                dlg.CheckPathExists = true;

                /* 拡張子処理 */
                dlg.AddExtension = true;
                dlg.ValidateNames = true;

                // CheckPathExists and ValidateNames make the dialog itself reject bad paths, so a
                // returned path has passed those checks.
                if (dlg.ShowDialog() == DialogResult.OK) {
                    res = DialogResult.OK;
                    csvPath = dlg.FileName;
                }
            }

            return res;
        }

        #endregion

        #region ファイル書き込み 登録ダイアログ
        /// <summary>
        /// ファイル書込ダイアログを開く
        /// </summary>
        /// <returns>ダイアログの結果</returns>
        public DialogResult SaveCsvData(ref string csvPath)
        {
            // Works like ShowOpenDlg: csvPath changes only when the dialog returns OK.
            DialogResult res = DialogResult.Cancel;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                /* タイトル */
                dlg.Title = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)((ulong)0x1E84AA));

                /* デフォルトファイル名 */
                dlg.FileName = DEFAULT_FILE_STRING;

                /* ファイルフィルター */
                dlg.Filter = FILTER_FILE_STRING;

                /* 処理選択 */
                dlg.FilterIndex = 1;
                dlg.RestoreDirectory = true;

                /* 処理場所選択 */
                dlg.ShowHelp = false;
                dlg.CreatePrompt = false;
                // The dialog asks before overwriting an existing file, but not before creating a
                // new one.
                dlg.OverwritePrompt = true;
                dlg.CheckPathExists = true;

                /* 拡張子処理 */
                dlg.AddExtension = true;
                dlg.ValidateNames = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    res = DialogResult.OK;
                    csvPath = dlg.FileName;
                }
            }
            return res;

        }
        #endregion
    }
}
