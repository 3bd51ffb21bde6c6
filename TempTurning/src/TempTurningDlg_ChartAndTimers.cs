/*
 * Feeds traced values into the dialog's charts and drives the two polling timers of the
 * temperature-control dialog. showChart finds the chart series that belong to one channel and
 * parameter and plots a point on them. Depending on the parameter's plot method and alarm mode,
 * the point is the raw value or is offset from the channel's target value, fetched through
 * m_handller and scaled by the channel's m_minInc_CHList entry. The monitor and trace tick
 * handlers each stop their own timer first, do one round of work, then restart the timer only
 * while the handler still reports that mode as active. StartTimer and StopTimer are the single
 * place where the Windows Forms timers' intervals and running state are changed.
 */
using System;
using System.Windows.Forms;
using Mileria.GXW3.Standard.Managed.Globalization;
using Mileria.GXW3.Resource.StringTable.Managed;
using C1.Win.C1FlexGrid;
using System.Windows.Forms.DataVisualization.Charting;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// 内容：温度調節計のUI
    /// </summary>
    public partial class TempTurningDlg : Form
    {
        /// <summary>
        /// 各チャンネル毎のグラフ表示設定関数
        /// </summary>
        /// <param name="Chart">グラフのポインタ</param>
        /// <param name="GridData">グリッドデータ</param>
        /// <returns>True：正常終了　False：異常終了</returns>
        private bool showChart(
            Chart Chart,
            GRID_DATA GridData,
            double XValue,
            double YValue,
            bool AppendInfoFlg
        )
        {
            // When a case plots a band or threshold, this is set so that the next series passing
            // the name filters is skipped once, then cleared again. A series rejected by the
            // earlier continue statements never reaches the reset, so the skip lands on the next
            // matching series, not strictly on i + 1.
            bool bBtnAddlock = false;	// 対になる次の系列を処理済みかどうか
            // iCHIndex indexes the four-element arrays from the handler and m_minInc_CHList, so
            // channel numbers 1 to 4 map to 0 to 3. A stored channel of 0 or below is clamped to
            // the first channel.
            int iCHIndex = GridData.iCH - 1;	// CH番号 -1（記憶したCHを取得しているので０未満にチェックをする）
            if (iCHIndex < 0) iCHIndex = 0;

            // Every series is visited on every call, and each matching series gets at most one new
            // point, or two when a band writes both i and i + 1. Returning false midway leaves
            // points already added to earlier series in place.
            for (int i = 0; i < Chart.Series.Count; i++)
            {
                // 通常値の処理を行うか、追加情報ラインの処理を行うかを判定
                bool TmpAddInfoLine = Chart.Series[i].Name.StartsWith("*");
                // Series whose names start with "*" carry additional-info lines. A normal call
                // (AppendInfoFlg false) touches only unmarked series, and an append call touches
                // only marked ones.
                if (!AppendInfoFlg && TmpAddInfoLine)
                {
                    continue; // 通常値の処理を行う場合、追加情報かどうかでの処理を行う
                }
                if (AppendInfoFlg && !TmpAddInfoLine)
                {
                    continue; // 処理対象の追加情報かどうか
                }
                // The prefix is "CH" plus the channel number, with "*" in front for
                // additional-info series. For example, channel 2 with parameter name P must have a
                // series name that contains "CH2P" or "*CH2P".
                string szSeriesName = "CH" + GridData.iCH.ToString();
                if (AppendInfoFlg)
                {
                    szSeriesName = "*" + szSeriesName;
                }
                // This is a substring test, so a series whose name extends the parameter name, for
                // example "CH1P" + suffix, also matches. It is that second series of a pair that
                // the bBtnAddlock skip later steps over.
                if (!Chart.Series[i].Name.Contains(szSeriesName + GridData.ParamData.szParamName))
                {
                    continue;
                }

                // Only the exact input-unit series names are checked here. They are skipped solely
                // when the parameter being plotted is the input-type parameter, so the input-type
                // value is never drawn on the unit series.
                if (Chart.Series[i].Name == szSeriesName + m_stringTable.GetString(GXW3StringID.DLG_PT100_INPUT_UNIT)
                    || Chart.Series[i].Name == szSeriesName + m_stringTable.GetString(GXW3StringID.DLG_TWO_WIRE_PT100_INPUT_UNIT))
                {	// 入力単位
                    // 基本パラメータ、入力単位の場合は表示しない
                    if (GridData.ParamData.szParamName == m_stringTable.GetString(GXW3StringID.DLG_INPUT_CHANGE_INPUT_TYPE))
                    {
                        continue;
                    }
                }


                if (!bBtnAddlock)
                {
                    // Visibility follows the parameter's Dispgraph flag on every call, so toggling
                    // that flag takes effect at the next plotted point. The checks below can still
                    // force the series off.
                    if (GridData.ParamData.Dispgraph)
                    {
                        Chart.Series[i].Enabled = true;
                    }
                    else
                    {
                        Chart.Series[i].Enabled = false;
                    }

                    // Series whose names contain any of the listed texts after "CH" are always
                    // hidden, whatever Dispgraph says. The Q-mode list also contains the two
                    // loop-disconnection alarm entries.
                    if (m_handller.GetIsQMode()) // Qシリーズかどうかで非表示にする系列が異なる為、ここでチェックを行う
                    {
                        if (Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_ACK_SOAK_TIME_CNT)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_ACK_SOAK_TIME_CNT_STPE_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_2)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_3)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_9)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_10)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_PATTERN_REPEAT_TIMES_PGM_PTN)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PWM_TIME_PROPORTIONG_CYCLE_USEING_SSR)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_2_STATUS_OUTPUT_PGM_34_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_3_STATUS_OUTPUT_PGM_35_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_9_STATUS_OUTPUT_PGM_41_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_10_STATUS_OUTPUT_PGM_42_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_RESET_CH_REFERENCE_SET_3ST)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_RESET_CH_REFERENCE_SET_4ST)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_LOAD_MODULE)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_LOAD_MODULE_USE_CH)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_UNIT_NO_POINT_SECTION)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_LOOP_DISCONNECTION_ALARM_TIME)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_LOOP_DISCONNECTION_ALARM_IROOP_BRAKE)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_TWO_WIRE_PT100_INPUT_UNIT)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_INPUT_CHANGE_CONTROL_RANGE))
                        )
                        {
                            Chart.Series[i].Enabled = false;
                        }
                    }
                    else
                    {
                        // This list is the Q-mode list without the loop-disconnection alarm
                        // entries. Outside Q mode those two series therefore keep the visibility
                        // set from Dispgraph.
                        if (Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_ACK_SOAK_TIME_CNT)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_ACK_SOAK_TIME_CNT_STPE_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_2)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_3)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_9)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_SETTING_2_STEP_10)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_PATTERN_REPEAT_TIMES_PGM_PTN)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PWM_TIME_PROPORTIONG_CYCLE_USEING_SSR)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_2_STATUS_OUTPUT_PGM_34_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_3_STATUS_OUTPUT_PGM_35_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_9_STATUS_OUTPUT_PGM_41_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PGM_END_10_STATUS_OUTPUT_PGM_42_NO)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_RESET_CH_REFERENCE_SET_3ST)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_RESET_CH_REFERENCE_SET_4ST)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_LOAD_MODULE)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_LOAD_MODULE_USE_CH)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_PROG_BOAD_UNIT_NO_POINT_SECTION)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_TWO_WIRE_PT100_INPUT_UNIT)) ||
                        Chart.Series[i].Name.Contains("CH" + m_stringTable.GetString(GXW3StringID.DLG_INPUT_CHANGE_CONTROL_RANGE))
                        )
                        {
                            Chart.Series[i].Enabled = false;
                        }
                    }

                    // The plot method decides whether YValue is drawn as is or as an offset or
                    // band around the channel's target value. Unknown methods plot nothing but
                    // still leave the series enabled state updated.
                    switch (GridData.ParamData.ProtWay)
                    {
                        case ENUM_PROT_WAY.PROT_WAY_NORMAL:             // 基本パラメータ形 
                        case ENUM_PROT_WAY.PROT_WAY_ALARM_DEADZONE:      // 警報ヒストリシス、不感帯、濃度偏差、エンド遅れ 
                            // For these methods the received value is the plotted value, and no
                            // target lookup is done.
                            Chart.Series[i].Points.AddXY(XValue, YValue);
                            break;

                        case ENUM_PROT_WAY.PROT_WAY_ALARM:         // 警報
                            {
                                // Lets the form process pending window messages before the handler
                                // calls below. Timer ticks and user input can therefore run in the
                                // middle of this method.
                                Application.DoEvents();

                                // 無変換警報機能で警報タイプが変わることの対応
                                Int16 nth = 0; // 対象警報
                                Int16 iMode = 0;	// 警報モード
                                // The alarm number is whatever remains after removing the
                                // DLG_ALARM1 text from the parameter name. That remainder must
                                // parse as an Int16, otherwise Int16.Parse throws.
                                nth = Int16.Parse( GridData.ParamData.szParamName.Replace( m_stringTable.GetString( GXW3StringID.DLG_ALARM1 ), "" ) );

                                // 警報モード盤パラメータ取得
                                if( !m_handller.GetAlarmMode( GridData.iCH, nth, ref iMode ) )
                                    return false;

                                // The alarm mode read from the module decides how the threshold
                                // relates to the target value, so the same alarm parameter can
                                // plot differently when the mode changes. Modes not listed fall to
                                // default and plot nothing.
                                switch ( iMode )
                                {
                                    case (int)ALARM.TYPE.ABSOLUTE_VALUE_HIGH_LIMIT:	    // 上限警報
                                    case (int)ALARM.TYPE.ABSOLUTE_VALUE_LOW_LIMIT:		// 下限警報
                                    case (int)ALARM.TYPE.ABSOLUTE_VALUE_OPERATION_OUT:	// 動作出力以内警報 
                                    case (int)ALARM.TYPE.ABSOLUTE_VALUE_OUTSIDE_OPERATION:	// 動作出力以外警報 
                                        // Absolute-value alarms hold the threshold itself, so
                                        // YValue is plotted unchanged.
                                        Chart.Series[i].Points.AddXY(XValue, YValue);
                                        break;

                                    case (int)ALARM.TYPE.UPPER_DEVIATION:		// 上限偏差警報
                                    case (int)ALARM.TYPE.LOWER_DEVIATION:		// 下限偏差警報
                                    case (int)ALARM.TYPE.UPPER_AND_LOWER_DEVIATION:	// 上下限偏差警報
                                    case (int)ALARM.TYPE.RANGE:		// 範囲警報
                                    case (int)ALARM.TYPE.RANGE_OPERATION_OUT:	// 動作出力範囲警報 
                                    case (int)ALARM.TYPE.RANGE_UPPER_AND_LOWER_DEVIATION:	// 上下限範囲偏差警報
                                        {
                                            // 現在の目標値取得Monitor
                                            short[] sTargetMonitor = new short[4];

                                            Application.DoEvents();

                                            // Deviation and range alarms use the monitored target
                                            // value, unlike the rate and hold-range cases below,
                                            // which use the set target value. Any failure aborts
                                            // the whole call with false.
                                            if ( false == m_handller.GetCHTargetValMonitor( ref sTargetMonitor ) )
                                                return false;

                                            // The raw target is divided by 10 to the channel's
                                            // decimal digits and then offset by the alarm value.
                                            // For example, raw 2500 with 1 decimal digit gives
                                            // 250.0, and an alarm value of 10 plots at 260.0.
                                            double dTarget = (double)(sTargetMonitor[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] )) + YValue;

                                            Chart.Series[i].Points.AddXY( XValue, dTarget );

                                            // Only one series is written here, yet the flag is
                                            // still set, so the next series matching this channel
                                            // and parameter receives no point on this call.
                                            bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                            Application.DoEvents();
                                            break;
                                        }

                                    case (int)ALARM.TYPE.UPPER_DEVIATION_WITH_HOLD:		// 上限偏差警報(ホールド付)
                                    case (int)ALARM.TYPE.LOWER_DEVIATION_WITH_HOLD:		// 下限偏差警報(ホールド付)
                                    case (int)ALARM.TYPE.UPPER_AND_LOWER_DEVIATION_WITH_HOLD:	// 上下限偏差警報(ホールド付)
                                    case (int)ALARM.TYPE.RANGE_WITH_HOLD:				// 範囲警報(ホールド付)
                                        {
                                            // 現在の目標値取得Monitor
                                            short[] sTargetMonitor = new short[4];

                                            Application.DoEvents();

                                            if ( false == m_handller.GetCHTargetValMonitor( ref sTargetMonitor ) )
                                                return false;

                                            // Here the target is scaled without the offset,
                                            // because the value is applied on both sides to form a
                                            // band.
                                            double dTarget = (double)(sTargetMonitor[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ));

                                            // The band is drawn as two series: i holds target +
                                            // value and i + 1 holds target − value. For example, a
                                            // target of 250.0 with value 5 gives 255.0 and 245.0.
                                            // Series i + 1 must exist and be the partner line, or
                                            // the indexer throws.
                                            Chart.Series[i].Points.AddXY( XValue, ( dTarget + YValue ) );
                                            Chart.Series[i + 1].Points.AddXY( XValue, ( dTarget - YValue ) );
                                            Chart.Series[i + 1].Enabled = Chart.Series[i].Enabled;

                                            bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                            Application.DoEvents();
                                            break;
                                        }

                                    case (int)ALARM.TYPE.RANGE_OPERATION_OUT_WITH_HOLD:	// 動作出力範囲警報(ホールド付)
                                    case (int)ALARM.TYPE.RANGE_UPPER_AND_LOWER_DEVIATION_WITH_HOLD: // 上下限範囲偏差警報(ホールド付)
                                    case (int)ALARM.TYPE.UPPER_LIMIT_INPUTCHANGE_RATE:          // 上限入変化率警報
                                    case (int)ALARM.TYPE.LOWER_LIMIT_INPUTCHANGE_RATE:          // 下限入変化率警報
                                    case (int)ALARM.TYPE.UPPER_LIMIT_INPUTCHANGE_RATE_WITH_HOLD:    // 上限入変化率警報(ホールド付)
                                    case (int)ALARM.TYPE.LOWER_LIMIT_INPUTCHANGE_RATE_WITH_HOLD:    // 下限入変化率警報(ホールド付)
                                        {
                                            // 現在の目標値取得Setting
                                            short[] sTargetSetting = new short[4];

                                            Application.DoEvents();
                                            // Rate-of-change alarms and the hold variants of the
                                            // output-range alarms take the set target value rather
                                            // than the monitored one.
                                            if ( false == m_handller.GetCHTargetValSet( ref sTargetSetting ) )
                                                return false;

                                            // Same scaling and single-sided offset as the
                                            // monitored case. For example, a set value of 1000
                                            // with 0 digits and an alarm value of 20 plots at
                                            // 1020.
                                            double dTarget = (double)(sTargetSetting[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] )) + YValue;


                                            Chart.Series[i].Points.AddXY( XValue, dTarget );

                                            bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                            Application.DoEvents();
                                            break;
                                        }
                                    case (int)ALARM.TYPE.RANGE_INPUTCHANGE_RATE:                // 範囲入変化率警報
                                    case (int)ALARM.TYPE.RANGE_UPPER_AND_LOWER_DEVIATION_INPUTCHANGE_RATE: // 上下限範囲偏差入変化率警報
                                    case (int)ALARM.TYPE.RANGE_INPUTCHANGE_RATE_WITH_HOLD:      // 範囲入変化率警報(ホールド付)
                                    case (int)ALARM.TYPE.RANGE_UPPER_AND_LOWER_DEVIATION_INPUTCHANGE_RATE_WITH_HOLD: // 上下限範囲偏差入変化率警報(ホールド付)
                                        {
                                            // 現在の目標値取得Setting
                                            short[] sTargetSetting = new short[4];

                                            Application.DoEvents();

                                            if ( false == m_handller.GetCHTargetValSet( ref sTargetSetting ) )
                                                return false;

                                            // Band version of the set-target case. Series i gets
                                            // target + value and i + 1 gets target − value, and i
                                            // + 1 copies the visibility of i.
                                            double dTarget = (double)(sTargetSetting[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ));

                                            Chart.Series[i].Points.AddXY( XValue, ( dTarget + YValue ) );
                                            Chart.Series[i + 1].Points.AddXY( XValue, ( dTarget - YValue ) );
                                            Chart.Series[i + 1].Enabled = Chart.Series[i].Enabled;

                                            bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                            Application.DoEvents();
                                            break;
                                        }

                                    // An alarm mode outside the listed types adds no point and
                                    // does not set the skip flag.
                                    default:
                                        break;
                                }
                                break;
                            }
                        case ENUM_PROT_WAY.PROT_WAY_ADJUST_SENSITIVITY: 	// 感度補正（比例帯） 
                            {
                                // 現在の目標値取得Setting
                                short[] sTargetSetting = new short[4];

                                Application.DoEvents();

                                // The proportional band is centered on the set target value of
                                // this channel.
                                if( false == m_handller.GetCHTargetValSet( ref sTargetSetting ) )
                                    return false;

                                // For example, a raw set value 1500 with 1 digit gives a center of
                                // 150.0.
                                double dTargetVal = (double)(sTargetSetting[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ));

                                double dValHigh;	// 比例帯＋
                                double dValLow;		// 比例帯－

                                // 入力種類毎に比例帯の桁は異なる。
                                // その比例帯の桁を入出力範囲から補正する。
                                if( m_handller.GetIsQMode() ) // QモードはInput Rangeを見て換算をする事
                                {
                                    // CH別入力Rangeの取得
                                    short[] sInputRange = new short[4];
                                    // In Q mode the band value is a percentage of the input
                                    // range's span, so the range code of each channel is read
                                    // first.
                                    if( false == m_handller.GetCHInputRange( ref sInputRange ) )
                                        return false;

                                    // 入力Range(RangeInfo)より、最大値の情報を取得する
                                    int[] iRangeMinMax1 = new int[2];
                                    // Range information is looked up for this channel's range
                                    // code. Element 1 of this max-info result feeds the span
                                    // formula below.
                                    if( false == m_handller.GetRangeInfo( iCHIndex, sInputRange[iCHIndex], m_handller.m_rangeInfoMax, ref iRangeMinMax1 ) )
                                        return false;

                                    // 入力Range(RangeInfo)より、最小値の情報を取得する
                                    int[] iRangeMinMax2 = new int[2];
                                    // Span = (|element 0 of the min info| + element 1 of the max
                                    // info) / 10^digits × value / 100. For example, 200 and 1300
                                    // with 0 digits and a value of 10 give 1500 × 0.1 = 150, so
                                    // the lines are drawn 75 above and 75 below the target.
                                    if( false == m_handller.GetRangeInfo( iCHIndex, sInputRange[iCHIndex], m_handller.m_rangeInfoMin, ref iRangeMinMax2 ) )
                                        return false;

                                    // 入力レンジの桁数を合算した値に対する、比例帯(％)の割合を出し表示桁数に直す
                                    double dDecMovePoint = ( (Math.Abs( iRangeMinMax2[0] ) + iRangeMinMax1[1])
                                    / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ) )
                                    * ( YValue / 100 );

                                    // 目標値補正
                                    dValHigh = dTargetVal + dDecMovePoint / 2;
                                    dValLow = dTargetVal - dDecMovePoint / 2;
                                }
                                else
                                {
                                    // 目標値補正
                                    dValHigh = dTargetVal + YValue / 2;
                                    // Outside Q mode the value is already in display units, and
                                    // the band is split evenly: a value of 8 around 100 gives 104
                                    // and 96.
                                    dValLow = dTargetVal - YValue / 2;
                                }

                                // Upper edge goes to series i and lower edge to series i + 1, so
                                // series must be ordered in pairs with the upper line first.
                                Chart.Series[i].Points.AddXY( XValue, dValHigh );
                                Chart.Series[i + 1].Points.AddXY( XValue, dValLow );
                                Chart.Series[i + 1].Enabled = Chart.Series[i].Enabled;

                                // Prevents the partner series, which would otherwise match the
                                // same name filter next, from being processed again as a separate
                                // line.
                                bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                Application.DoEvents();
                                break;
                            }
                        case ENUM_PROT_WAY.PROT_WAY_ROOP_DISCONNECT_DEAD_BAND: // 不感帯（フィードフォワード制御時）
                            {
                                // 現在の目標値取得Setting
                                short[] sTargetSetting = new short[4];

                                Application.DoEvents();

                                if( false == m_handller.GetCHTargetValSet( ref sTargetSetting ) )
                                    return false;

                                // The dead band is also centered on the set target value, scaled
                                // by the channel's decimal digits.
                                double dTargetVal = (double)(sTargetSetting[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ));

                                double dValHigh;	// 不感帯＋
                                double dValLow;		// 不感帯－

                                // 入力種類毎に不感帯の桁は異なる。
                                // その不感帯の桁を入出力範囲から補正する。
                                if( m_handller.GetIsQMode() ) // QモードはInput Rangeを見て換算をする事
                                {
                                    // CH別入力Rangeの取得
                                    short[] sInputRange = new short[4];
                                    if( false == m_handller.GetCHInputRange( ref sInputRange ) )
                                        return false;

                                    // 入力Range(RangeInfo)より、最大値の情報を取得する
                                    int[] iRangeMinMax1 = new int[2];
                                    if( false == m_handller.GetRangeInfo( iCHIndex, sInputRange[iCHIndex], m_handller.m_rangeInfoMax, ref iRangeMinMax1 ) )
                                        return false;

                                    // 入力Range(RangeInfo)より、最小値の情報を取得する
                                    int[] iRangeMinMax2 = new int[2];
                                    if( false == m_handller.GetRangeInfo( iCHIndex, sInputRange[iCHIndex], m_handller.m_rangeInfoMin, ref iRangeMinMax2 ) )
                                        return false;

                                    // 入力レンジの桁数を合算した値に対する、不感帯(％)の割合を出し表示桁数に直す
                                    double dDecMovePoint = ( (Math.Abs( iRangeMinMax2[0] ) + iRangeMinMax1[1])
                                    / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ) )
                                    * ( YValue / 100 );

                                    // 目標値補正
                                    dValHigh = dTargetVal + dDecMovePoint;
                                    // Unlike the proportional band, the dead band is not halved:
                                    // the full converted value is applied on each side. For
                                    // example, a span of 1500 and 2 % gives 30, so the lines sit
                                    // at target ± 30.
                                    dValLow = dTargetVal - dDecMovePoint;
                                }
                                else
                                {
                                    // 目標値補正
                                    dValHigh = dTargetVal + YValue;
                                    // Outside Q mode the raw value is the distance on each side,
                                    // so a value of 3 around 100 gives 103 and 97.
                                    dValLow = dTargetVal - YValue;
                                }

                                // Same pairing rule as the proportional band: upper on i, lower on
                                // i + 1, and the lower line follows the upper line's visibility.
                                Chart.Series[i].Points.AddXY( XValue, dValHigh );
                                Chart.Series[i + 1].Points.AddXY( XValue, dValLow );
                                Chart.Series[i + 1].Enabled = Chart.Series[i].Enabled;

                                bBtnAddlock = true;	// 対になる次の系列を処理済みにする

                                Application.DoEvents();
                                break;
                            }
                        // The noise judgement position is plotted as a single line above the set
                        // target value. No partner series is written, and the skip flag is not
                        // set.
                        case ENUM_PROT_WAY.PROT_WAY_NOISE_JUDGE_POSITION: // ノイズ判定位置（入力変化量の上限値） 
                            {
                                // 現在の目標値取得Setting
                                short[] sTargetSetting = new short[4];

                                Application.DoEvents();

                                if( false == m_handller.GetCHTargetValSet( ref sTargetSetting ) )
                                    return false;

                                // For example, a raw setting of 600 with 1 digit and a value of 2
                                // plots at 62.0.
                                double dTargetVal = (double)(sTargetSetting[iCHIndex] / Math.Pow( 10, (int)m_minInc_CHList[iCHIndex] ));

                                // 目標値補正
                                Chart.Series[i].Points.AddXY( XValue, ( dTargetVal + YValue ) );

                                Application.DoEvents();
                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    // The partner series was already written while handling its pair, so it is
                    // passed over once and the flag cleared for the next match.
                    bBtnAddlock = false;	// 処理済みの系列を読み飛ばしたので解除
                }
            }

            // True only when every handler lookup that was needed succeeded. A failure returns
            // false at once from inside the loop.
            return true;
        }

        /// <summary>
        /// キャンセルボタンを押下可能にする
        /// </summary>
        public void KillButtonEnable()
        {
            // ベース機能：使用していないのでメソッドのみ実装しておく
        }

        /// <summary>
        /// タイマーをスタートさせる
        /// </summary>
        /// <param name="TIMER_KIND">ID_TIMER_KIND</param>
        /// <param name="interval">タイマーの間隔</param>
        protected void StartTimer(
            ENUM_ID_TIMER_KIND TIMER_KIND,
            double interval
        )
        {
            // Only monitor and user-trace timers are actually started. The automatic trace kind
            // and unknown kinds are accepted and ignored.
            switch (TIMER_KIND)
            {
                // The interval is truncated to whole milliseconds, so 500.9 becomes 500. A value
                // below 1 makes the Windows Forms Timer throw when the Interval property is set.
                case ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR: // タイマー状態（モニタ） 

                    // インターバルをセット
                    this.m_timer_Monitor.Interval = (int)interval;

                    // 開始
                    this.m_timer_Monitor.Start();

                    // モニタ開始状態にセット
                    m_handller.SetMonitorStatus( true );

                    // Starting the monitor timer also marks monitoring as active in the handler.
                    // The monitor tick restarts itself only while that status is true.
                    break;
                // Starting the trace timer does not change the handler's trace status. The trace
                // tick reads that status to decide whether to keep running.
                case ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER: // タイマー状態（トレース：機）
                    // インターバルをセット
                    this.m_timer_Prot.Interval = (int)interval;

                    // 開始
                    this.m_timer_Prot.Start();

                    break;
                // No timer is bound to the automatic trace kind.
                case ENUM_ID_TIMER_KIND.ID_TIMER_PROT_AUTO: // タイマー状態（トレース：自動）
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// タイマーを停止させる
        /// </summary>
        /// <param name="TIMER_KIND">ID_TIMER_KIND</param>
        protected void StopTimer(
            ENUM_ID_TIMER_KIND TIMER_KIND
        )
        {
            // Stopping only halts the timers. It leaves the handler's monitor and trace status
            // unchanged, so a later tick or caller can still see the mode as active.
            switch (TIMER_KIND)
            {
                // The monitor tick calls this at the start of every round so the timer cannot fire
                // again while the round is still running.
                case ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR: // タイマー状態（モニタ）
                    // 終了
                    this.m_timer_Monitor.Stop();

                    break;
                case ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER: // タイマー状態（トレース：機）
                    // 終了
                    this.m_timer_Prot.Stop();

                    break;
                // Used on error paths so that neither polling loop fires against a dialog that is
                // closing.
                case ENUM_ID_TIMER_KIND.ID_TIMER_ALL: // 全てのタイマー
                    // 終了
                    this.m_timer_Monitor.Stop();
                    this.m_timer_Prot.Stop();

                    break;
                // No timer exists for the automatic trace kind, so there is nothing to stop.
                case ENUM_ID_TIMER_KIND.ID_TIMER_PROT_AUTO: // タイマー状態（トレース：自動）
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// モニタタイマー処理 
        /// </summary>
        private void m_timer_Monitor_Tick(object sender, EventArgs e)
        {
            // Pending messages are processed first, so a close request that sets m_FormCloseFg can
            // be seen by the check below.
            Application.DoEvents( );

            // フォームが閉じられた場合
            if ( m_FormCloseFg )
            {
                // Once the form is closing, the timer is stopped and not restarted, which ends the
                // monitor loop.
                StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR );
                return;
            }

            // エラーコード、アラームコード取得
            Int16 iErrorCode = 0;
            // Both codes start at zero and are filled by the handler call below.
            Int16 iAlarmCode = 0;

            //--------------------------------------------------------
            // タイマーストップ
            //--------------------------------------------------------
            StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR );

            // ロック確認。ロック中なら処理しない。
            if ( m_handller.GetLockStatus() )
            {
                // While locked the round is skipped, and because the timer was already stopped and
                // is not restarted here, monitoring stays paused until StartTimer is called again.
                return;
            }

            // A failed read of the error and alarm codes ends monitoring and closes the dialog
            // through ErrorClose.
            if ( false == m_handller.GetErrAlmCode( ref iErrorCode, ref iAlarmCode ) )    // エラーステータス取得
            {
                StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR );
                // The timer is already stopped at this point, so the second StopTimer call has no
                // further effect.
                ErrorClose( );
                return;
            }

            // 制御エラー情報ラベル更新
            m_label_ErrorCode.Text = ConvertToCodeString( iErrorCode );

            // 制御アラーム情報ラベル更新
            m_label_AlarmCode.Text = ConvertToCodeString( iAlarmCode );

            // 監視設定変更（最初起動のみ変更あり）
            if ( m_bMonChangeFlg )
            {
                // Runs only on the first successful round: the handler's monitor is started with
                // this dialog, and the monitor grid is filled before the flag is cleared so this
                // never repeats.
                m_handller.StartMonitor( this );
                UpdateMonGrid( );
                m_bMonChangeFlg = false;
            }

            // 監視設定送信
            if ( false == SetMonitorSettings( ) )
            {
                // Failing to send the monitor settings stops both the monitor and trace timers
                // before the dialog is closed.
                this.StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_ALL );
                this.ErrorClose( );
                return;
            }

            // グリッドのセルスタイル設定
            CellStyleSetting( ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref m_stMonParamGridDataList );
            // Cell styles of the monitor grid and the control-order grid are refreshed on every
            // round, after the new values have been sent and read.
            CellStyleSetting( ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, ref m_stCtrlOrderGridDataList );

            Application.DoEvents( );

            // The fixed 500 ms restart happens only while the handler still reports monitoring as
            // active. Stopping that status elsewhere ends the loop after the current round.
            if ( m_handller.GetMonitorStatus( ) )
            {
                // Because the timer is restarted only after all work is done, the actual period is
                // 500 ms plus the time the round took.
                StartTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL );
            }
        }

        /// <summary>
        /// トレースタイマー処理
        /// </summary>
        private void m_timer_Prot_Tick(object sender, EventArgs e)
        {
            // Lets a pending close or other UI events be handled before the trace round checks
            // m_FormCloseFg.
            Application.DoEvents();

            // フォームが閉じられた場合
            if ( m_FormCloseFg )
            {
                // On close the trace timer is stopped and left stopped.
                StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER );
                return;
            }

            //--------------------------------------------------------
            // タイマーストップ
            //--------------------------------------------------------
            StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER );

            // ロック確認。ロック中なら処理しない。
            if ( m_handller.GetLockStatus( ) )
            {
                // As with monitoring, a locked handler leaves the trace timer stopped with no
                // restart.
                return;
            }

            // 取得トレースが最大取得トレース数を超えていたら、正常にストップさせる。
            if ( MAX_PROT_COUNT <= GetPresentProtCount( ) )
            {
                // Reaching MAX_PROT_COUNT traces shows an information message. If the handler is
                // not tracing, execution falls through and still calls TraceOn below.
                ShowInfoMessage(GXW3StringID.DLG_MESSAGE3021);

                // トレースが既におこなわれていた場合は、トレースをストップし、取得済みのトレースを更新する。
                if ( m_handller.GetProtStatus( ) )
                {
                    // When a trace is running, ProtChange is used to end it, and the method
                    // returns without restarting the timer.
                    ProtChange( );
                    return;
                }
            }

            // チャート更新
            if ( !TraceOn( ) )
                return;

            // Lets the charts repaint after TraceOn before the timer is rearmed.
            Application.DoEvents();

            // タイマースタート
            if ( m_handller.GetProtStatus() ) // タイマーが稼動状態
            {
                // The next trace round is scheduled with the user-set interval only while the
                // handler still reports tracing as active. A failed TraceOn returns earlier and
                // leaves the timer stopped.
                StartTimer( ENUM_ID_TIMER_KIND.ID_TIMER_PROT_USER, this.m_dProtInterval );    // 指定間隔進める。
            }
        }
    }
}
