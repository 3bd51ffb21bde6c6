/*
 * Holds the dialog's event handlers for the error buttons, the chart scroll bar, the chart cursor,
 * and the two grids' edit, selection and resize events. The error-detail and error-clear handlers
 * stop the monitor timer before their modal prompts and restart it afterwards. A mouse-down on the
 * buffer-memory chart snaps the cursor to the nearest sample at or left of the click, using the
 * first entry of m_stMonParamGridDataList. That sample's index is then read from every matching
 * series. Each value may be offset against a reference trace, scaled to a percentage, and written
 * with its unit into the monitor grid. The resize handlers record column widths as a baseline, and
 * the panel-size handlers scale columns from that baseline.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


using Mileria.GXW3.Resource.StringTable.Managed;

using Mileria.GXW3.Standard.Generic;
using Mileria.GXW3.Standard.Managed.Globalization;

using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.ProfileAccess;


namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public partial class TempTurningDlg : Form
    {
        #region エラー詳細ボタン押下時の処理
        /// <summary>
        /// エラー詳細ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_ErrDetailDisp_Click(object sender, EventArgs e)
        {
            // Pausing the monitor timer keeps polling from running while the modal detail dialog
            // is open. It is restarted with the standard interval once ShowDialog returns.
            StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR);

            using (ErrDetailDlg dlg = new ErrDetailDlg())
            {
                // Code 0 is used while the label still shows one fixed string-table text rather
                // than a code. Otherwise the label text is parsed as hexadecimal, so "1A" becomes
                // 26.
                int iErrCode = 0;
                if (m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000033) != m_label_ErrorCode.Text)
                {
                    iErrCode = Convert.ToInt32(m_label_ErrorCode.Text, 16);
                }
                ST_ERROR_INFO stErrInfo = new ST_ERROR_INFO();
                // The error section of the dialog is filled only when the handler finds
                // information for the code. If the lookup fails, the dialog opens without error
                // detail.
                if (m_handller.GetErrorInfo(iErrCode, ref stErrInfo))
                {
                    dlg.SetShowErrorDetail(stErrInfo.iErrorCode, stErrInfo.szCause, stErrInfo.szSolution);
                }

                // The alarm code follows the same rule as the error code: placeholder text gives
                // 0, and otherwise the text is read as hex, so "0C" becomes 12.
                int iAlarmCode = 0;
                if (m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000033) != m_label_AlarmCode.Text)
                {
                    iAlarmCode = Convert.ToInt32(m_label_AlarmCode.Text, 16);
                }
                ST_ALARM_INFO stAlmInfo = new ST_ALARM_INFO();
                if (m_handller.GetAlarmInfo(iAlarmCode, ref stAlmInfo))
                {
                    dlg.SetShowAlarmDetail(stAlmInfo.iAlarmCode, stAlmInfo.szCause, stAlmInfo.szSolution);
                }

                // The call is modal, so the timer restart below runs only after the user closes
                // the dialog.
                dlg.ShowDialog(this);
                StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL);
            }
        }
        #endregion

        #region エラークリアボタン押下時の処理
        /// <summary>
        /// エラークリアボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_ErrorClear_Click(object sender, EventArgs e)
        {
            // The timer stays stopped through both the confirmation prompt and the clear request,
            // so no monitor update interleaves with them.
            StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR);

            // Only a Yes answer attempts the clear. Any other answer goes straight to restarting
            // the timer.
            if (DialogResult.Yes == ShowExclamationMessage(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_3000015))
            {
                // If the clear fails, ErrorClose is called and the method returns without
                // restarting the timer. On success an information message is shown and control
                // falls through to the restart.
                if (!m_handller.ClearError())
                {
                    ErrorClose();
                    return;
                }
                else
                {
                    ShowInfoMessage(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_3000016);
                }
            }

            // This line is reached both when the user declines and after a successful clear.
            StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL);
        }
        #endregion

        #region スクロールバー用
        /// <summary>
        /// Both charts receive the same view position, so the buffer-memory and I/O-signal charts
        /// stay horizontally aligned while scrolling.
        /// </summary>
        private void m_hScrollBar_ForChart_ValueChanged(object sender, EventArgs e)
        {
            // スクロールバー移動時、チャート表示範囲を設定
            // ※チャートの日付表示用で、内部では小数型で保持している為、時間変換が必要。
            double dbMinimum = m_chart_BufferMemory.ChartAreas[0].AxisX.Minimum;

            // Each scroll step adds one TEMPTURNING_DATETIME_CONV_VALUE_SECOND to the X-axis
            // minimum. A scroll value of 30 therefore places the view 30 of those units past the
            // minimum.
            m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.Position = dbMinimum + TEMPTURNING_DATETIME_CONV_VALUE_SECOND * (double)m_hScrollBar_ForChart.Value;
            m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Position = dbMinimum + TEMPTURNING_DATETIME_CONV_VALUE_SECOND * (double)m_hScrollBar_ForChart.Value;
        }
        #endregion

        #region チャートマウスダウン処理(カーソル値取得処理)
        /// <summary>
        /// チャートマウスダウン処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_chart_BufferMemory_MouseDown(object sender, MouseEventArgs e)
        {
            // 保護モードの場合は処理を行わない
            if (m_handller.GetProtStatus())
            {
                return;
            }

            // データ格納エリアが存在しない場合はリターン
            if (0 == m_stMonParamGridDataList.Count)
            {
                return;
            }

            // カーソルX軸位置取得
            double dbNowPos = m_chart_BufferMemory.ChartAreas[0].CursorX.Position;

            // 設定されたX軸領域内のみ動作を行う
            if (0 < dbNowPos)
            {
                // GetMovePositionValue returns false when the first monitor parameter has no chart
                // points or a range lookup fails. In that case MonStatusChange is called only if
                // monitoring is off and the offline flag is clear.
                if (!GetMovePositionValue(dbNowPos))
                {
                    // 保護モードでない場合は、モニタステータスへ切り替え         
                    if ((!m_handller.GetMonitorStatus()) && (!m_bMonitorOffLineFg))
                    {
                        MonStatusChange();
                    }
                }

                // The monitor status is read again here because the calls above may have changed
                // it. The date label and the grid masks are updated only when monitoring is off.
                if (!m_handller.GetMonitorStatus())
                {
                    // The cursor can be 0 here because GetMovePositionValue resets it when no data
                    // point is found. Positive positions are converted with FromOADate, because
                    // the X values are stored as OLE Automation dates.
                    if (m_chart_BufferMemory.ChartAreas[0].CursorX.Position > 0)
                    {
                        m_label_DateTimeDisp.Text = DateTime.FromOADate(m_chart_BufferMemory.ChartAreas[0].CursorX.Position).ToString(DATE_TIME_FORMAT);
                    }

                    // モニタ格子解除
                    CellStyleSettingMonParamGridMask(false);

                    // 制御指令格子マスクを入れる
                    CellStyleSettingCtrlOrderGridMask();
                }
            }
        }
        #endregion

        #region 指定座の格子情報取得処理
        /// <summary>
        /// 指定座の格子情報取得処理
        /// </summary>
        /// <param name="dbNowPos"></param>
        /// <returns></returns>
        private bool GetMovePositionValue(double dbNowPos)
        {
            // dbPrePos and pos are filled by GetPrePlotPosition. pos keeps this 0 when no sample
            // lies at or before the cursor, because that method never resets it.
            double dbPrePos = 0;
            int pos = 0;

            // FPGA格子の第1引数１つだけ取得して、チャートのデータポイントを取得
            GRID_DATA tigrid = m_stMonParamGridDataList[0];
            // Only the first list entry decides the snap position and the point index. The same
            // index is then read from every other series, which lines up only when all series are
            // sampled in step.
            if (!GetPrePlotPosition( tigrid , dbNowPos, ref dbPrePos, ref pos))
            {
                // データポイント取得失敗の場合、処理中断
                m_chart_BufferMemory.ChartAreas[0].CursorX.Position = 0;
                // Returning false here leaves every grid cell unchanged.
                return false;
            }
            else
            {
                // The cursor jumps onto the sample's X value. With samples at 10, 20 and 30, a
                // click at 25 moves the cursor to 20.
                m_chart_BufferMemory.ChartAreas[0].CursorX.Position = dbPrePos;
            }

            // チャートカーソル位置のデータを取得
            if (m_handller.GetMonitorStatus())
            {
                // MonStatusChange is called here only while monitoring is active, before any grid
                // value is written from the chart.
                MonStatusChange();
            }

            // FPGA格子情報を設定
            foreach (GRID_DATA grid in m_stMonParamGridDataList)
            {
                // 指定位置の効力値を取得
                double dbValue = GetPositionValue(grid, dbPrePos, pos);

                // coord holds the final display text, the formatted number plus its unit suffix,
                // that is written into the grid cell.
                object coord;
                string szUnit = "";
                // ENG_UNIT_NONE and any unit not listed leave the suffix empty. The temperature
                // and count suffixes come from the string table, while minutes, percent and
                // seconds are fixed texts.
                switch (grid.ParamData.Data_EngUnit)
                {
                    case ENUM_ENG_UNIT.ENG_UNIT_MINUTES:
                        szUnit = "min";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_PERCENT:
                        szUnit = "%";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_SECOND:
                        szUnit = "s";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_C:
                        szUnit = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000039);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_F:
                        szUnit = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000040);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TIMES:
                        szUnit = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000043);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_NONE:
                        break;
                }
                // "F" is the fixed-point base format. The number of decimals is appended later
                // from Data_MinInc.
                string szFormat = "F";
                // For these three parameters the decimal setting comes from the channel's basic
                // information. A raw 0 maps to MIN_INC_ZERO, 1 maps to MIN_INC_FIRST_PLACE, and
                // any other value keeps the current setting.
                if ((m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002030) == grid.ParamData.szParamName)              // 測定器X軸
                  || (m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002069) == grid.ParamData.szParamName)              // 1/R_SU
                  || (m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002070) == grid.ParamData.szParamName))             // 1/R_SL
                {
                    short iMinInc = 0;
                    string szParamName = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2040014);
                    // iCH - 1 turns the 1-based channel into a 0-based index into Values. If no
                    // entry matches, iMinInc stays 0 and MIN_INC_ZERO is chosen.
                    GetValueBasicInfo((grid.iCH - 1), szParamName, ref iMinInc);
                    switch (iMinInc)
                    {
                        case 0:
                            grid.ParamData.Data_MinInc = ENUM_MIN_INC.MIN_INC_ZERO;
                            break;
                        case 1:
                            grid.ParamData.Data_MinInc = ENUM_MIN_INC.MIN_INC_FIRST_PLACE;
                            break;
                        default:
                            break;
                    }
                }
                // ProtWay decides whether the cell shows the raw trace value or a value relative
                // to another trace. Unlisted modes keep the raw value.
                switch (grid.ParamData.ProtWay)
                {
                    case ENUM_PROT_WAY.PROT_WAY_ALARM:
                        // アラームの場合、基準値情報のアラーム比較相手から値を取得
                        short sNo = 0;
                        short sValue = 0;
                        // The alarm number is the parameter name with one string-table text
                        // removed, parsed as a short. If removal leaves "3", sNo is 3 and is
                        // formatted into the basic-information name to look up.
                        sNo = short.Parse((grid.ParamData.szParamName).Replace(m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2000034), ""));
                        string szParamNameAL = string.Format(m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2040015), sNo);
                        // sValue stays 0 when no basic-information entry matches. 0 matches no
                        // case below, so the raw value is shown.
                        GetValueBasicInfo((grid.iCH - 1), szParamNameAL, ref sValue);

                        // Codes 1 and 2, and any code not listed, keep the raw value. Each listed
                        // group subtracts the value that its channel's "*CH" reference trace holds
                        // at the same point index.
                        switch (sValue)
                        {
                            case 1:
                                break;

                            case 2:
                                break;

                            // Upper-相対
                            case 3:
                            case 4:
                            case 9:
                            case 10:
                            case 12:
                            case 13:
                                // モニタパラメータ効力値との差分を取る
                                string sPNameUper = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002003);
                                // For example, a value of 80 with a reference trace value of 75
                                // shows as 5.
                                double dbUperValue = GetPositionValueFromTrace(sPNameUper, pos);
                                dbValue = dbValue - dbUperValue;
                                break;

                            case 5:
                            case 6:
                            case 11:
                            case 14:
                                // モニタパラメータ効力値との差分を取る
                                string sPNameUperCal = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002003);
                                double dbUperCalValue = GetPositionValueFromTrace(sPNameUperCal, pos);
                                dbValue = dbValue - dbUperCalValue;
                                break;

                            // Lower-相対
                            case 15:
                            case 16:
                            case 19:
                            case 20:
                            case 22:
                            case 23:
                                // モニタパラメータ効力値との差分を取る
                                string sPNameLower = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002002);
                                // The lower groups build the reference trace name with a different
                                // string-table suffix from the upper groups, but subtract in the
                                // same way.
                                double dbLowerValue = GetPositionValueFromTrace(sPNameLower, pos);
                                dbValue = dbValue - dbLowerValue;
                                break;

                            case 17:
                            case 18:
                            case 21:
                            case 24:
                                // モニタパラメータ効力値との差分を取る
                                string sPNameLowerCal = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002002);
                                double dbLowerCalValue = GetPositionValueFromTrace(sPNameLowerCal, pos);
                                dbValue = dbValue - dbLowerCalValue;
                                break;
                        }
                        break;
                    case ENUM_PROT_WAY.PROT_WAY_ADJUST_SENSITIVITY:
                        // 注目パラメータ効力値との差分を取る
                        string szAdjPname = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002003);
                        double dbAdjValue = GetPositionValueFromTrace(szAdjPname, pos);
                        // In Q mode the difference is doubled and expressed as a percentage of the
                        // channel's range span. In other modes only the doubled difference is
                        // shown.
                        if (m_handller.GetIsQMode())
                        {
                            short sRangeSel = 0;
                            string szParamName = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2040011);
                            // The range selection is read from the channel's basic information. If
                            // no entry matches, it stays 0.
                            GetValueBasicInfo((grid.iCH - 1), szParamName, ref sRangeSel);
                            int[] iMaxRange = new int[2];
                            // If either range lookup fails, the whole update stops with false.
                            // Rows already processed earlier in the loop keep their new values,
                            // and later rows keep their old ones.
                            if (!m_handller.GetRangeInfo((grid.iCH - 1), sRangeSel, m_handller.m_rangeInfoMax, ref iMaxRange))
                            {
                                return false;
                            }
                            int[] iMinRange = new int[2];
                            if (!m_handller.GetRangeInfo((grid.iCH - 1), sRangeSel, m_handller.m_rangeInfoMin, ref iMinRange))
                            {
                                return false;
                            }
                            // The span is |min[0]| + max[1], divided by 10 to the power of the
                            // channel's decimal setting. For example, -2000 and 2000 with one
                            // decimal give 4000 / 10 = 400.
                            double dbMaxPercentageRange = (Math.Abs(iMinRange[0]) + iMaxRange[1]) / Math.Pow(10, (double)(int)m_minInc_CHList[grid.iCH - 1]);
                            // With a span of 400, a difference of 5 becomes (5 × 2) / 400 × 100 =
                            // 2.5.
                            dbValue = ((dbValue - dbAdjValue) * 2) / dbMaxPercentageRange * 100;
                        }
                        else
                        {
                            dbValue = ((dbValue - dbAdjValue) * 2);
                        }
                        break;
                    case ENUM_PROT_WAY.PROT_WAY_ROOP_DISCONNECT_DEAD_BAND:
                        // A local copy of the channel is used so that the channel-0 case can be
                        // redirected without touching the grid entry.
                        int iCH = grid.iCH;

                        if (1 > iCH) // 測定器X軸の場合はCh1のパラメータを使用して差分を取る
                        {
                            iCH = 1;
                        }

                        // 注目パラメータ効力値との差分を取る
                        string szRoopPname = "*CH" + (iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002003);
                        double dbRoopValue = GetPositionValueFromTrace(szRoopPname, pos);
                        if (m_handller.GetIsQMode())
                        {
                            short sRoopRangeSel = 0;
                            string szRoopParamName = m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2040011);
                            GetValueBasicInfo((iCH - 1), szRoopParamName, ref sRoopRangeSel);
                            int[] iRoopMaxRange = new int[2];
                            if (!m_handller.GetRangeInfo((iCH - 1), sRoopRangeSel, m_handller.m_rangeInfoMax, ref iRoopMaxRange))
                            {
                                return false;
                            }
                            int[] iRoopMinRange = new int[2];
                            if (!m_handller.GetRangeInfo((iCH - 1), sRoopRangeSel, m_handller.m_rangeInfoMin, ref iRoopMinRange))
                            {
                                return false;
                            }
                            // The span formula matches the sensitivity case, but there is no
                            // doubling below: a difference of 4 with a span of 400 gives 1.
                            double dbRoopMaxPercentageRange = (Math.Abs(iRoopMinRange[0]) + iRoopMaxRange[1]) / Math.Pow(10, (double)(int)m_minInc_CHList[iCH - 1]);
                            dbValue = (dbValue - dbRoopValue) / dbRoopMaxPercentageRange * 100;
                        }
                        else
                        {
                            // Outside Q mode the plain difference is shown, with no doubling.
                            dbValue = (dbValue - dbRoopValue);
                        }
                        break;
                    case ENUM_PROT_WAY.PROT_WAY_NOISE_JUDGE_POSITION:
                        // 注目パラメータ効力値との差分を取る
                        string szNoisePname = "*CH" + (grid.iCH).ToString() + m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002003);
                        double dbNoiseValue = GetPositionValueFromTrace(szNoisePname, pos);
                        dbValue = dbValue - dbNoiseValue;
                        break;
                    default:
                        break;
                }

                // MIN_INC_ZERO uses the general ToString format, without forced decimals. Other
                // settings append the enum's integer value to "F": an integer value of 2 gives
                // "F2", so 3.14159 prints as 3.14.
                if (ENUM_MIN_INC.MIN_INC_ZERO == grid.ParamData.Data_MinInc)   // 「0」単位の場合
                {
                    coord = dbValue.ToString(NumberFormat.DefaultInfo) + szUnit;
                }
                else
                {
                    szFormat += ((int)grid.ParamData.Data_MinInc).ToString();
                    coord = dbValue.ToString(szFormat, NumberFormat.DefaultInfo) + szUnit;
                }
                // Each entry writes to the row and column stored in its own parameter data, so
                // each entry owns exactly one cell.
                m_c1FlexGrid_MonStatus.SetData(grid.ParamData.iRowIndex, grid.ParamData.iColIndex, coord);
            }

            // 格子情報セット
            CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref m_stMonParamGridDataList);

            return true;
        }
        #endregion

        #region レイヤーから指定パラメータの指定行情報を取得する
        /// <summary>
        /// レイヤーから指定パラメータの指定行データを取得
        /// </summary>
        /// <param name="szParamName"></param>
        /// <param name="iPos"></param>
        /// <returns></returns>
        private double GetPositionValueFromTrace(string szParamName, int iPos)
        {
            // The method returns 0 when no series name contains the fragment, or when the matching
            // series has no points.
            double dbValue = 0;

            // チャートから行を取得
            Chart[] charts = { m_chart_BufferMemory, m_chart_IOSignal };

            // The buffer-memory chart is searched before the I/O-signal chart. The first series
            // whose name contains the fragment is used, even if later series also match.
            foreach (Chart target in charts)
            {
                for (int i = 0; i < target.Series.Count; i++)
                {
                    if (target.Series[i].Name.Contains(szParamName))
                    {
                        // 要素が含まれているかチェック
                        if (target.Series[i].Points.Count() != 0)
                        {
                            // iPos must be a valid index in this series. The index comes from
                            // GetPrePlotPosition, which scanned the first monitor parameter's
                            // series.
                            dbValue = target.Series[i].Points[iPos].YValues[0];
                        }
                        return dbValue;
                    }
                }
            }
            return dbValue;
        }
        #endregion

        #region 基準値情報からパラメータの値を取得する
        /// <summary>
        /// 基準値情報からパラメータの値を取得する
        /// </summary>
        /// <param name="iParamCH"></param>
        /// <param name="szParamName"></param>
        /// <param name="sValue"></param>
        private void GetValueBasicInfo(int iParamCH, string szParamName, ref short sValue)
        {
            // Entries are searched in order, and a match is by substring, so the first entry whose
            // name contains szParamName and has enough values supplies the result.
            for (int i = 0; i < m_BasicInfo.traceInfoList.Count; i++)
            {
                if (m_BasicInfo.traceInfoList[i].ParamName.Contains(szParamName))
                {
                    for (int j = 0; j < m_BasicInfo.traceInfoList[i].Values.Count; j++)
                    {
                        // The inner loop reaches index iParamCH only when it lies within Values.
                        // Otherwise this entry is passed over and later matching entries are
                        // tried.
                        if (j == iParamCH)
                        {
                            // The value is narrowed to short. If nothing is found, sValue keeps
                            // whatever the caller put in it.
                            sValue = (short)m_BasicInfo.traceInfoList[i].Values[j];
                            return;
                        }
                    }
                }
            }
        }
        #endregion

        #region 引数で指定した位置に対応する効力値を取得する
        /// <summary>
        /// 引数で指定した位置に対応する効力値を取得する
        /// </summary>
        /// <param name="GridData"></param>
        /// <param name="dbPos"></param>
        /// <param name="iPos"></param>
        /// <returns></returns>
        private double GetPositionValue(GRID_DATA GridData, double dbPos, int iPos)
        {
            // The lookup works like GetPositionValueFromTrace, except that the name fragment is
            // built as "CH" + channel + parameter name. Channel 2 with a parameter named "X"
            // therefore looks for "CH2X".
            double dbValue = 0;

            Chart[] charts = { m_chart_BufferMemory, m_chart_IOSignal };

            // The buffer-memory chart is searched first, and the first matching series ends the
            // search.
            foreach (Chart target in charts)
            {
                for (int i = 0; i < target.Series.Count; i++)
                {
                    if (target.Series[i].Name.Contains("CH" + GridData.iCH.ToString() + GridData.ParamData.szParamName))
                    {
                        // 要素が含まれているかチェック
                        if (target.Series[i].Points.Count() != 0)
                        {
                            // The same point index is read here for every parameter, so a series
                            // shorter than the one used to find iPos would not have this index.
                            dbValue = target.Series[i].Points[iPos].YValues[0];
                        }
                        return dbValue;
                    }
                }
            }
            return dbValue;
        }
        #endregion

        #region dbNowPosに対応するdbPrePosに格納されているdbValueを返却
        /// <summary>
        /// dbNowPosに対応するdbPrePosに格納されているdbValueを返却
        /// </summary>
        /// <param name="GridData"></param>
        /// <param name="dbNowPos"></param>
        /// <param name="dbPrePos"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private bool GetPrePlotPosition(GRID_DATA GridData, double dbNowPos, ref double dbPrePos, ref int pos)
        {
            // 値を初期化
            dbPrePos = 0;

            // データポイントを取得
            DataPointCollection points = GetDataPointCollection(GridData);
            // nullチェック
            if ((null == points) 
                || (points.Count() == 0))
            {
                // false is returned only when no series matches or the matching series is empty.
                // The caller then resets the cursor.
                return false;
            }

            // dbNowPosと等しいデータポイント位置を取得
            for (int i = 0; i < points.Count(); i++)
            {
                // The scan relies on X values ascending and remembers the last sample left of the
                // cursor. With samples at 10, 20 and 30: a cursor at 25 gives 20 and index 1; a
                // cursor at 20 hits the exact match at index 1; a cursor at 5 leaves dbPrePos at
                // 0.
                if (dbNowPos > points[i].XValue)
                {
                    dbPrePos = points[i].XValue;
                    pos = i;
                    continue;
                }
                // dbNowPosと等しい場合、設定して処理中断
                else if (dbNowPos == points[i].XValue)
                {
                    dbPrePos = points[i].XValue;
                    pos = i;
                    break;
                }
                else
                {
                    // The first sample right of the cursor ends the scan, because later samples
                    // can only lie further right.
                    break;
                }
            }

            // true is returned whenever points exist, even if no sample lies at or before the
            // cursor. In that case dbPrePos is 0 and the caller moves the cursor to 0.
            return true;
        }
        #endregion

        #region GridDataからチャートの項目に対応したデータポイント群を取得する
        /// <summary>
        /// GridDataからチャートの項目に対応したデータポイント群を取得する
        /// </summary>
        /// <param name="GridData"></param>
        /// <returns></returns>
        private DataPointCollection GetDataPointCollection(GRID_DATA GridData)
        {
            // The result is null when no series matches. Unlike the value lookups, only the
            // buffer-memory chart is searched here.
            DataPointCollection dataPoints = null;

            // モニタチャート
            for (int i = 0; i < m_chart_BufferMemory.Series.Count; i++)
            {
                // There is no break, so when several series names contain the fragment, the last
                // one in the collection is returned.
                if (m_chart_BufferMemory.Series[i].Name.Contains("CH" + GridData.iCH.ToString() + GridData.ParamData.szParamName))
                {
                    dataPoints = m_chart_BufferMemory.Series[i].Points;
                }
            }

            return dataPoints;
        }
        #endregion

        #region FPGA格子編集禁止処理
        /// <summary>
        /// FPGA格子編集禁止処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_MonStatus_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Cells in row 1, and cells in the first two columns, are never editable. Setting
            // Cancel blocks the edit before it starts.
            if (e.Row.Equals(1))
            {
                e.Cancel = true;
            }
            if (e.Col.Equals(0)
                || e.Col.Equals(1))
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region 制御要求格子編集禁止処理
        /// <summary>
        /// 制御要求格子編集禁止処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_ControlOrder_BeforeEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Row 1, column 0 and cells holding null cannot be edited. Each check returns as soon
            // as it cancels.
            if (e.Row.Equals(1))
            {
                e.Cancel = true;
                return;
            }
            if (e.Col.Equals(0))
            {
                e.Cancel = true;
                return;
            }
            // A cell without data has no value to edit, so the edit is refused.
            if (null == m_c1FlexGrid_ControlOrder[e.Row, e.Col])
            {
                e.Cancel = true;
                return;
            }
        }
        #endregion

        #region FPGA格子マウスダウン
        /// <summary>
        /// モニタ格子選択処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_MonStatus_MouseDown(object sender, MouseEventArgs e)
        {
            // The menu is re-enabled on every press. It is disabled again only when the press
            // lands on row 0, or on a right-click in row 0 or 1.
            m_contextMenuStrip_ForC1FlexGrid.Enabled = true;

            if (0 == m_c1FlexGrid_MonStatus.MouseRow)
            {
                m_contextMenuStrip_ForC1FlexGrid.Visible = false;
                m_contextMenuStrip_ForC1FlexGrid.Enabled = false;
                return;
            }

            // The remaining checks apply only to the right button. A left press leaves the menu
            // enabled and the selection untouched.
            if (MouseButtons.Right == e.Button)
            {
                if (1 >= m_c1FlexGrid_MonStatus.MouseRow)
                {
                    m_contextMenuStrip_ForC1FlexGrid.Visible = false;
                    m_contextMenuStrip_ForC1FlexGrid.Enabled = false;
                    return;
                }

                // The cell under the mouse is selected first, so that Row refers to the clicked
                // row during the lookup below.
                m_c1FlexGrid_MonStatus.Select(m_c1FlexGrid_MonStatus.MouseRow, m_c1FlexGrid_MonStatus.MouseCol, true);

                foreach (GRID_DATA grid in m_stMonParamGridDataList)
                {
                    if (0 < m_c1FlexGrid_MonStatus.Row)
                    {
                        // The label being rebuilt is the text shown in column 0. It is "CH" +
                        // channel + name for a channel parameter, or the plain name when the
                        // channel is 0; channel 3 and name "X" give "CH3X".
                        string szTmp = "";
                        if (0 != grid.iCH)
                        {
                            szTmp = "CH" + grid.iCH.ToString() + grid.ParamData.szParamName;
                        }
                        else 
                        {
                            szTmp = grid.ParamData.szParamName;
                        }

                        // The loop does not stop at a match. If several entries share a label, the
                        // last one decides the menu state.
                        if(szTmp == (string)m_c1FlexGrid_MonStatus.GetData(m_c1FlexGrid_MonStatus.Row, 0))
                        {
                            // The two view items mirror Dispgraph, so exactly one of them is
                            // checked.
                            if (grid.ParamData.Dispgraph)
                            {
                                m_ContextMenuItem_OnView.CheckState = CheckState.Checked;
                                m_ContextMenuItem_OffView.CheckState = CheckState.Unchecked;
                            }
                            else
                            {
                                m_ContextMenuItem_OnView.CheckState = CheckState.Unchecked;
                                m_ContextMenuItem_OffView.CheckState = CheckState.Checked;
                            }

                            // 2015/04/26-ページ遷移禁止
                            if (m_handller.GetIsQMode())
                            {
                                // QModeのみ、確認表示ページが「ゲージ」以外で制御ページ遷移禁止格子の時、無効とする
                                if ((grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002016))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002017))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002019))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002026))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002065))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002066))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002004))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002005))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002029))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002030))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002069))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002070))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002032))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002048))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002022))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002023))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002021))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002049))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002018))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002058))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002025)))
                                {
                                    m_ContextMenuItem_ViewControl.Enabled = false;
                                }
                                else
                                {
                                    m_ContextMenuItem_ViewControl.Enabled = true;
                                }
                            }
                            else
                            {
                                // 通常時、確認表示ページが「ゲージ」以外で制御ページ遷移禁止格子の時、無効とする
                                if ((grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002016))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002017))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002019))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002026))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002065))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002066))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002004))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002005))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002029))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002030))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002069))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002070))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002032))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002048))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002022))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002023))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002021))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002058))
                                || (grid.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.SID_DIALOG_UNITTOOL_TEMPTURNING_2002025)))
                                {
                                    m_ContextMenuItem_ViewControl.Enabled = false;
                                }
                                else
                                {
                                    m_ContextMenuItem_ViewControl.Enabled = true;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 格子編集時の処理
        /// <summary>
        /// モニタ格子編集時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_MonStatus_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            //デバイス書込み
            WriteUnitDevice(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref m_stMonParamGridDataList, e.Row, e.Col);
        }

        /// <summary>
        /// 制御要求格子編集時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_ControlOrder_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            //デバイス書込み
            WriteUnitDevice(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, ref m_stCtrlOrderGridDataList, e.Row, e.Col);
        }
        #endregion

        #region モニタ格子リサイズ時の処理
        /// <summary>
        ///  モニタ格子リサイズ時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_MonStatus_AfterResizeColumn(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The current widths and the panel size are stored as the baseline that
            // PanelSizeChanged scales from. colWidth is indexed up to Cols.Count, so it must hold
            // one entry per column.
            for (int i = 0; i < m_c1FlexGrid_MonStatus.Cols.Count; i++)
            {
                m_MonStatusBeforeSize.colWidth[i] = m_c1FlexGrid_MonStatus.Cols[i].Width;
            }

            // Panel1 holds the monitor grid, so its size is recorded together with that grid's
            // column widths.
            m_MonStatusBeforeSize.panelSize.Width = m_splitContainer_Right.Panel1.Width;
            m_MonStatusBeforeSize.panelSize.Height = m_splitContainer_Right.Panel1.Height;
        }

        /// <summary>
        ///  制御要求格子リサイズ時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_c1FlexGrid_ControlOrder_AfterResizeColumn(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            for (int i = 0; i < m_c1FlexGrid_ControlOrder.Cols.Count; i++)
            {
                m_ControlOrderBeforeSize.colWidth[i] = m_c1FlexGrid_ControlOrder.Cols[i].Width;
            }

            // Panel2 holds the control-order grid, so its size is stored as that grid's baseline.
            m_ControlOrderBeforeSize.panelSize.Width = m_splitContainer_Right.Panel2.Width;
            m_ControlOrderBeforeSize.panelSize.Height = m_splitContainer_Right.Panel2.Height;
        }
        #endregion

        #region パネルリサイズ時の格子サイズ変更処理の共通化
        /// <summary>
        /// パネルリサイズ時の格子サイズ変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Panel1_SizeChanged(object sender, EventArgs e)
        {
            // Each panel is paired with its own grid and baseline: Panel1 with the monitor grid,
            // Panel2 with the control-order grid.
            PanelSizeChanged(m_splitContainer_Right.Panel1, m_c1FlexGrid_MonStatus, m_MonStatusBeforeSize);
        }
        private void Panel2_SizeChanged(object sender, EventArgs e)
        {
            PanelSizeChanged(m_splitContainer_Right.Panel2, m_c1FlexGrid_ControlOrder, m_ControlOrderBeforeSize);
        }

        /// <summary>
        /// Every column is rescaled by the ratio of the current panel width to the baseline panel
        /// width. Scaling always starts from the stored baseline widths rather than the current
        /// widths, so repeated resizes do not accumulate rounding.
        /// </summary>
        private void PanelSizeChanged(SplitterPanel panel, C1.Win.C1FlexGrid.C1FlexGrid flexGrid, ST_GRIDSIZE_INFO gridSizeInfo)
        {
            // 格子追尾用データがない場合、もしくは格子が存在しない場合
            // 処理を行わない
            if (null == gridSizeInfo.colWidth || 0 == gridSizeInfo.colWidth.Count
                || null == flexGrid || 0 == flexGrid.Cols.Count)
            {
                // Nothing is scaled until a baseline has been recorded, or while the grid has no
                // columns.
                return;
            }

            // 追尾開始時のパネル幅を取得
            int iFirstPanelWidth = gridSizeInfo.panelSize.Width;

            // 追従比率の計算
            double dbPresentRatio = (double)(panel.Width / (double)iFirstPanelWidth);

            // With a baseline panel width of 400 and a current width of 600, the ratio is 1.5, so
            // a 100-pixel baseline column becomes 150. Fractions are truncated by the int cast.
            int iWidth = 0;
            for (int i = 0; i < flexGrid.Cols.Count; i++)
            {
                // 格子の追従サイズ計算
                iWidth = (int)(gridSizeInfo.colWidth[i] * dbPresentRatio);

                // A width of at least 1 is enforced, so a very narrow panel cannot shrink a column
                // to zero or below.
                if (0 >= iWidth)
                {
                    iWidth = 1;
                }
                // 格子のサイズ再設定
                flexGrid.Cols[i].Width = iWidth;
            }

        }
        #endregion
    }
}
