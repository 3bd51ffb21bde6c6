/*
 * Handles the tuning dialog's menu, context-menu and button events: it applies chart settings from
 * a settings dialog, switches sampling and monitoring on and off, and edits the list of watched
 * parameters. Handlers share state through m_handller, whose status getters guard calls to the
 * toggles ProtChange and MonStatusChange, so each menu handler only moves into the state it names.
 * Watched items live in m_stMonParamGridDataList. Each is matched to the selected grid row by
 * rebuilding the row label from its channel and parameter name. List edits pause the monitor timer
 * and restart it only while monitoring runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Mileria.GXW3.Resource.StringTable.Managed;
using MenuItem = System.Windows.Forms.MenuItem;
using Point = System.Drawing.Point;
using System.Text;
using System.Drawing;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
	//*****************************************************
	//	[概	要]	一時保持実行確認ダイアログのクラス(コールバックイベント)
	//	[補	足]	なし
	//*****************************************************
	public partial class TempTurningDlg : Form
	{
		#region Private Method

		//*****************************************************
		//	[概	要]	グラフ設定ダイアログを表示し、設定をグラフに反映する
		//	[補	足]	なし
		//*****************************************************
		void MenuItem_MonDlgSetting_Click( object sender, EventArgs e )
		{
			// Unit labels passed to the settings dialog; they stay empty for ENG_UNIT_NONE and for
			// any enum value without a case.
			string strEngUnit_Left = "";
			string strEngUnit_Right = "";

			// The settings dialog is disposed when the using block ends, so all of its results
			// must be read inside this block.
			using ( MonSettingDlg monSettingDlg = new MonSettingDlg() )
			{
				// 故障設定情報N継承しているグラフ情報をダイアログに渡す
				switch ( m_engUnit_Left )
				{
					case ENUM_ENG_UNIT.ENG_UNIT_NONE:
						strEngUnit_Left = "";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TEMP_C:
						strEngUnit_Left = m_stringTable.GetString((GXW3StringID)2000039/*℃Head*/);
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TEMP_F:
						strEngUnit_Left = m_stringTable.GetString((GXW3StringID)2000040/*℉*/);
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_PERCENT:
						strEngUnit_Left = "％";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_SECOND:
						strEngUnit_Left = "s";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TIMES:
						strEngUnit_Left = m_stringTable.GetString((GXW3StringID)2000043/*ｘ*/);
						break;
					default:
						break;
				}

				// This is the same enum-to-text mapping as for the left axis, so both switches and
				// the dictionary below must change together when a unit is added.
				switch ( m_engUnit_Right )
				{
					case ENUM_ENG_UNIT.ENG_UNIT_NONE:
						strEngUnit_Right = "";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TEMP_C:
						strEngUnit_Right = m_stringTable.GetString((GXW3StringID)2000039/*℃Head*/);
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TEMP_F:
						strEngUnit_Right = m_stringTable.GetString((GXW3StringID)2000040/*℉*/);
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_PERCENT:
						strEngUnit_Right = "％";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_SECOND:
						strEngUnit_Right = "s";
						break;
					case ENUM_ENG_UNIT.ENG_UNIT_TIMES:
						strEngUnit_Right = m_stringTable.GetString((GXW3StringID)2000043/*ｘ*/);
						break;
					default:
						break;
				}

				// Current chart values seed the dialog. The minor X grid interval stands for the X
				// scale. The plot interval is kept in milliseconds but sent in seconds, so 500 ms
				// is shown as 0.5.
				monSettingDlg.SetChartVal(
					 m_chart_BufferMemory.ChartAreas[0].AxisX.MinorGrid.Interval
					,m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum
					,m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum
					, m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum
					, m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum
					,strEngUnit_Left
					,strEngUnit_Right
					,m_dProtInterval / 1000
				);

				// 故障設定ダイアログ表示
				DialogResult dlgResult = monSettingDlg.ShowDialog();
				// Nothing changes unless OK was pressed and the dialog reported no input error.
				if ( DialogResult.OK == dlgResult && !monSettingDlg.m_Errflg )
				{
					// OKボタンが押下された場合、エラーフラグがたっていない場合
					// ダイアログの情報を反映する
					m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum = monSettingDlg.m_MaxVal_Left;
					m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum = monSettingDlg.m_MinVal_Left;
					m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum = monSettingDlg.m_MaxVal_Right;
					m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum = monSettingDlg.m_MinVal_Right;

					// Label, tick and grid spacing are fractions of the axis span. For a negative
					// minimum, Abs(min)+max equals max-min, so both branches give the same span.
					// Example: min -50 and max 150 give a span of 200, labels and major ticks
					// every 20, major grid every 10 and minor ticks every 2.
					if ( 0 > m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum )
					{
						m_chart_BufferMemory.ChartAreas[0].AxisY.LabelStyle.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MajorTickMark.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MajorGrid.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum ) / 20;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MinorTickMark.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum ) / 100;
					}
					else
					{
						m_chart_BufferMemory.ChartAreas[0].AxisY.LabelStyle.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MajorTickMark.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MajorGrid.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) / 20;
						m_chart_BufferMemory.ChartAreas[0].AxisY.MinorTickMark.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY.Minimum ) / 100;
					}

									// The right axis follows the same rule; min 0 and max 100 give
									// labels every 10, grid lines every 5 and minor ticks every 1.
									if ( 0 > m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum )
					{
						m_chart_BufferMemory.ChartAreas[0].AxisY2.LabelStyle.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MajorTickMark.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MajorGrid.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum ) / 20;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MinorTickMark.Interval = ( Math.Abs( m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) + m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum ) / 100;
					}
					else
					{
						m_chart_BufferMemory.ChartAreas[0].AxisY2.LabelStyle.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MajorTickMark.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) / 10;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MajorGrid.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) / 20;
						m_chart_BufferMemory.ChartAreas[0].AxisY2.MinorTickMark.Interval = ( m_chart_BufferMemory.ChartAreas[0].AxisY2.Maximum - m_chart_BufferMemory.ChartAreas[0].AxisY2.Minimum ) / 100;
					}

					// 小数点表現(y軸ラベル)
					string strDecimalPointInfoLeft = "0";
					// The format becomes "0" or "0.0" followed by the unit text, which the numeric
					// format shows as literal characters: with unit "s" and one decimal, 12.34 is
					// labelled "12.3s".
					if ( monSettingDlg.m_bminInc_Left )
					{
						strDecimalPointInfoLeft = strDecimalPointInfoLeft + ".0";
					}
					m_chart_BufferMemory.ChartAreas[0].AxisY.LabelStyle.Format = strDecimalPointInfoLeft + monSettingDlg.m_engUnit_Left;

					// 小数点表現(y2軸ラベル)
					string strDecimalPointInfoRight = "0";
					if ( monSettingDlg.m_bminInc_Right )
					{
						strDecimalPointInfoRight = strDecimalPointInfoRight + ".0";
					}
					m_chart_BufferMemory.ChartAreas[0].AxisY2.LabelStyle.Format = strDecimalPointInfoRight + monSettingDlg.m_engUnit_Right;


					// Both charts get the same X scale so their traces line up. With an interval
					// of 5, the minor grid is 5, major grid, ticks and labels fall every 20, the
					// visible window is 120 and scrolling moves in steps of 20.
					m_chart_BufferMemory.ChartAreas[0].AxisX.MinorGrid.Interval = monSettingDlg.m_XAxis_Interval;
					m_chart_BufferMemory.ChartAreas[0].AxisX.MinorTickMark.Interval = monSettingDlg.m_XAxis_Interval;
					m_chart_BufferMemory.ChartAreas[0].AxisX.MajorGrid.Interval = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_BufferMemory.ChartAreas[0].AxisX.MajorTickMark.Interval = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.MinSize = monSettingDlg.m_XAxis_Interval;
					m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = monSettingDlg.m_XAxis_Interval;
					m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.Size = monSettingDlg.m_XAxis_Interval * 24;
					m_chart_BufferMemory.ChartAreas[0].AxisX.LabelStyle.Interval = monSettingDlg.m_XAxis_Interval * 4;

					m_chart_IOSignal.ChartAreas[0].AxisX.MinorGrid.Interval = monSettingDlg.m_XAxis_Interval;
					m_chart_IOSignal.ChartAreas[0].AxisX.MinorTickMark.Interval = monSettingDlg.m_XAxis_Interval;
					m_chart_IOSignal.ChartAreas[0].AxisX.MajorGrid.Interval = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_IOSignal.ChartAreas[0].AxisX.MajorTickMark.Interval = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.MinSize = monSettingDlg.m_XAxis_Interval;
					m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = monSettingDlg.m_XAxis_Interval;
					m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = monSettingDlg.m_XAxis_Interval * 4;
					m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Size = monSettingDlg.m_XAxis_Interval * 24;
					m_chart_IOSignal.ChartAreas[0].AxisX.LabelStyle.Interval = monSettingDlg.m_XAxis_Interval * 4;

					// The scrollbar range leaves room for one window of 24 intervals out of
					// MAX_HISTORY; the cast drops any fraction of the interval. LargeChange - 1 is
					// added because a WinForms scrollbar can only reach Maximum - LargeChange + 1
					// through user input.
					m_hScrollBar_ForChart.Maximum = MAX_HISTORY - 24 * (int )monSettingDlg.m_XAxis_Interval;
					m_hScrollBar_ForChart.Maximum += m_hScrollBar_ForChart.LargeChange - 1;

					// プロット間隔反映
					m_dProtInterval = monSettingDlg.m_ProtInterval * 1000;
					// The dialog returns seconds, while both the stored interval and the timer use
					// milliseconds, so 0.5 s becomes 500.
					m_timer_Prot.Interval = (int)( monSettingDlg.m_ProtInterval * 1000 );

					// This reverses the switches above, mapping the unit text chosen in the dialog
					// back to its enum. Text missing from this table makes the indexer throw
					// KeyNotFoundException.
					Dictionary<string, ENUM_ENG_UNIT> dictEngUnitInfo = new Dictionary<string, ENUM_ENG_UNIT>()
					{
						{ "" , ENUM_ENG_UNIT.ENG_UNIT_NONE },
						{ m_stringTable.GetString((GXW3StringID)2000039/*℃Head*/), ENUM_ENG_UNIT.ENG_UNIT_TEMP_C },
						{ m_stringTable.GetString((GXW3StringID)2000040/*℉*/), ENUM_ENG_UNIT.ENG_UNIT_TEMP_F },
						{ "％", ENUM_ENG_UNIT.ENG_UNIT_PERCENT },
						{ "s", ENUM_ENG_UNIT.ENG_UNIT_SECOND },
						{ m_stringTable.GetString((GXW3StringID)2000043/*ｘ*/), ENUM_ENG_UNIT.ENG_UNIT_TIMES }
					};
					// The stored enums are what the next opening of the settings dialog turns back
					// into label text.
					m_engUnit_Left = dictEngUnitInfo[monSettingDlg.m_engUnit_Left];
					m_engUnit_Right = dictEngUnitInfo[monSettingDlg.m_engUnit_Right];
				}
			}
		}

		//-----------------------------------------------------
		// 故障監視登録処理を開始するイベント
		//-----------------------------------------------------
		private void MenuItem_MonRegist_Click( object sender , EventArgs e )
		{
			//故障登録Start
			StartMonRegist();
		}

		//-----------------------------------------------------
		// 通信を開始するイベント
		//-----------------------------------------------------
		private void MenuItem_ProtStart_Click( object sender , EventArgs e )
		{
			//通信開始
			if ( m_handller.GetProtStatus() == false ) ProtChange();

			// ProtChange toggles, so the status guard makes this handler do nothing when sampling
			// already runs. DoEvents lets pending paint messages run before Activate gives focus
			// back to this dialog during repeated clicks.
			Application.DoEvents();	// トレース画面I連続操作描画
			Activate();				// トレース画面I連続操作描画
		}

		//-----------------------------------------------------
		// 通信を終了するイベント
		//-----------------------------------------------------
		private void MenuItem_ProtStop_Click( object sender , EventArgs e )
		{
			//通信終了
			if ( m_handller.GetProtStatus() == true ) ProtChange();

			// This is the same guard-then-repaint pattern as the start handler, with the guard
			// reversed.
			Application.DoEvents();	// トレース画面I連続操作描画
			Activate();				// トレース画面I連続操作描画
		}

		//-----------------------------------------------------
		// センサ比較ダイアログ表示イベント
		//-----------------------------------------------------
		private void MenuItem_Sensor_Click( object sender , EventArgs e )
		{
			//Monitor中ならば、停止する
			if ( m_handller.GetMonitorStatus() == true ) MonStatusChange();

			// ダイアログ呼び出し
			var enRes = (SENSORCOMP_DIALOG_RESULT)m_handller.OpenSensorComp();

			// センサダイアログから復帰時の設定とする
			switch ( enRes )
			{
				// Monitoring was paused before the comparison dialog opened; every listed result
				// restarts it, while any other value leaves it stopped.
				case SENSORCOMP_DIALOG_RESULT.SENSORCOMP_DIALOG_RESULT_SUCCESS:
					// 成功
					if ( m_handller.GetMonitorStatus() == false ) MonStatusChange();
					break;
				case SENSORCOMP_DIALOG_RESULT.SENSORCOMP_DIALOG_RESULT_FAIL:
					// 失敗
					if ( m_handller.GetMonitorStatus() == false ) MonStatusChange();
					break;
				case SENSORCOMP_DIALOG_RESULT.SENSORCOMP_DIALOG_RESULT_CANCELL:
					// キャンセル
					if ( m_handller.GetMonitorStatus() == false ) MonStatusChange();
					break;
				default:
					break;
			}
			// When monitoring stays off, both grids are redrawn with their masked cell styles.
			if ( m_handller.GetMonitorStatus() == false )
			{ 
				//ステータス変更
				CellStyleSettingMonParamGridMask(false);
				CellStyleSettingCtrlOrderGridMask();
			}
		}

		#endregion

		#region Private ContextMenu

		//***************************************************
		//	[概要]	コンテキストメニュー割込み 故障登録
		//	[補足]	なし
		//**************************************************
		void m_ContextMenuItem_MonRegist_Click( Object sender , EventArgs e )
		{
			//故障監視登録処理を開始
			StartMonRegist();
		}

		//***************************************************
		//	[概要]	コンテキストメニュー割込み 削除
		//	[補足]	なし
		//**************************************************
		void m_ContextMenuItem_Delete_Click( Object sender , EventArgs e )
		{
			//故障監視表示Timerを停止
			StopTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR );

			//選択してるRECTを取得
			var range = m_c1FlexGrid_MonStatus.GetCellRange( m_c1FlexGrid_MonStatus.Row , 1 , m_c1FlexGrid_MonStatus.Row , 1 );

			// This flag is set once an entry has been removed. Every later entry is then
			// renumbered to its list position plus 2, keeping row indexes in step with the grid
			// after the removal.
			bool breaKFlg = false;

			for ( int i = 0 ; i < m_stMonParamGridDataList.Count ; i++ )
			{
				//配列を削除した場合
				if ( breaKFlg == true ) m_stMonParamGridDataList[i].ParamData.iRowIndex = i + 2;
				//index番目の監視画面の表示項目名を取得
				var ch = m_c1FlexGrid_MonStatus[ m_c1FlexGrid_MonStatus.Row , 0 ].ToString().IndexOf( "CH" );
				// The channel is the single character after "CH" in the selected row label, so
				// "CH2Gain" gives 2, and a label without "CH" gives channel 0. int.Parse throws if
				// that character is not a digit.
				var iCh = ( ch == -1 ) ? 0 : int.Parse(m_c1FlexGrid_MonStatus[m_c1FlexGrid_MonStatus.Row , 0].ToString().Substring( ch + 2 , 1 ));
				if ( iCh == 0 )
				{
					// Channel 0 entries are labelled by their bare parameter name.
					if ( m_stMonParamGridDataList[i].ParamData.szParamName == (string)m_c1FlexGrid_MonStatus[ m_c1FlexGrid_MonStatus.Row , 0 ] && m_stMonParamGridDataList[i].iCH == iCh )
					{
						//ImportInfoのindex番目の行と監視画面の行indexが一致したら終了
						var iDelIndex = m_stMonParamGridDataList[ i ].ParamData.iRowIndex;
						// The entry and its grid row are removed together so the list and grid
						// stay parallel. After Remove, index i refers to the next entry, which
						// gets its new row index unless the deleted row was the last one.
						m_stMonParamGridDataList.Remove( m_stMonParamGridDataList[ i ] );
						m_c1FlexGrid_MonStatus.RemoveItem( m_c1FlexGrid_MonStatus.Row );

						//最終行を削除した場合、削除しないので
						if ( iDelIndex != m_c1FlexGrid_MonStatus.Rows.Count ) m_stMonParamGridDataList[ i ].ParamData.iRowIndex = i + 2;
						breaKFlg = true;
					}
				}
				else
				{
					// Channel entries are labelled "CH", then the channel number, then the name;
					// the colour and view handlers build the same label.
					if ( "CH" + m_stMonParamGridDataList[i].iCH.ToString() + m_stMonParamGridDataList[i].ParamData.szParamName == (string)m_c1FlexGrid_MonStatus[ m_c1FlexGrid_MonStatus.Row , 0 ] && m_stMonParamGridDataList[i].iCH == iCh )
					{
						//ImportInfoのindex番目の行と監視画面の行indexが一致したら終了
						var iDelIndex = m_stMonParamGridDataList[ i ].ParamData.iRowIndex;
						m_stMonParamGridDataList.Remove( m_stMonParamGridDataList[ i ] );
						m_c1FlexGrid_MonStatus.RemoveItem( m_c1FlexGrid_MonStatus.Row );

						//最終行を削除した場合、削除しないので
						if ( iDelIndex != m_c1FlexGrid_MonStatus.Rows.Count ) m_stMonParamGridDataList[ i ].ParamData.iRowIndex = i + 2;
						breaKFlg = true;
					}
				}
			}
			// Marks the watched list as changed. The monitor timer stopped at the start is
			// restarted with 500 only while monitoring runs.
			m_bMonChangeFlg = true;
			//故障監視表示Timerを再開
			if ( m_handller.GetMonitorStatus() == true ) StartTimer( ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR , TEMPTURNING_MONITORTIMER_VAL );
		}

		//***************************************************
		//	[概要]	色変更
		//	[補足]	なし
		//**************************************************
		void m_ContextMenuItem_ColorChange_Click( Object sender , EventArgs e )
		{
			// The colour dialog is disposed when the block ends; Cancel changes nothing.
			using ( ColorDialog colorDialog = new ColorDialog() )
			{
				if ( colorDialog.ShowDialog() == DialogResult.OK )
				{
					//選択した色の取得
					Color clsrCol = colorDialog.Color;

					//importInfoListから選択したマークを探索し、色情報の変更
					foreach ( var importInfoListItem in m_stMonParamGridDataList )
					{
						// The row label is rebuilt for each entry, and every entry whose label
						// equals the selected row's first cell takes the new colour.
						string  strTmpItemStr = "";
						if ( importInfoListItem.iCH != 0 )
						{
							strTmpItemStr = "CH" + importInfoListItem.iCH.ToString() + importInfoListItem.ParamData.szParamName;
						}
						else
						{
							strTmpItemStr = importInfoListItem.ParamData.szParamName;
						}
						if ( strTmpItemStr == (string)m_c1FlexGrid_MonStatus.GetData( m_c1FlexGrid_MonStatus.Row , 0 ) )
						{
							importInfoListItem.ParamData.monitorColor = clsrCol;
						}
					}
                    // While monitoring is stopped, the grid styles are reapplied at once so the
                    // new colour shows.
                    if (m_handller.GetMonitorStatus() == false)
                    {//ステータス変更
                        CellStyleSettingMonParamGridMask(true);
                    }
                }
			}
		}

		//***************************************************
		//	[概要]	オンビュー
		//	[補足]	なし
		//**************************************************
		void m_ContextMenuItem_OnView_Click( Object sender , EventArgs e )
		{
			// Marks each entry that matches the selected row's label for plotting; nothing is
			// redrawn here.
			foreach ( var importInfoListItem in m_stMonParamGridDataList )
			{
				string strTmpItemStr = "";
				if (importInfoListItem.iCH != 0 )
				{
					strTmpItemStr = "CH" + importInfoListItem.iCH.ToString() + importInfoListItem.ParamData.szParamName;
				}
				else
				{
					strTmpItemStr = importInfoListItem.ParamData.szParamName;
				}
				if ( strTmpItemStr == (string)m_c1FlexGrid_MonStatus.GetData( m_c1FlexGrid_MonStatus.Row , 0 ) )
				{
					importInfoListItem.ParamData.Dispgraph = true;
				}
			}
		}
		//***************************************************
		//	[概要]	オフビュー
		//	[補足]	なし
		//**************************************************
		void m_ContextMenuItem_OffView_Click( Object sender , EventArgs e )
		{
			// Clears the plot flag of each entry that matches the selected row's label, using the
			// same label rule as the on-view handler.
			foreach ( var importInfoListItem in m_stMonParamGridDataList )
			{
				string strTmpItemStr = "";
				if ( importInfoListItem.iCH != 0 )
				{
					strTmpItemStr = "CH" + importInfoListItem.iCH.ToString() + importInfoListItem.ParamData.szParamName;
				}
				else
				{
					strTmpItemStr = importInfoListItem.ParamData.szParamName;
				}
				if ( strTmpItemStr == (string)m_c1FlexGrid_MonStatus.GetData( m_c1FlexGrid_MonStatus.Row , 0 ) )
				{
					importInfoListItem.ParamData.Dispgraph = false;
				}
			}
		}

		#endregion

		#region Private Button

		//***************************************************
		//	[概要]	測定開始ボタンが押された際の処理
		//	[補足]	なし
		//**************************************************
		void m_button_Prot_Click( object sender, EventArgs e )
		{
			//ステータス変更
			ProtChange();

			// Unlike the menu handlers, the button toggles sampling without a status check, so it
			// starts or stops depending on the current state.
			Application.DoEvents();	// トレース画面I連続操作描画
			Activate();				// トレース画面I連続操作描画
		}

		//***************************************************
		//	[概要]	トレースクリアボタンが押された際の処理
		//	[補足]	なし
		//**************************************************
		void m_button_TraceClear_Click( Object sender , EventArgs e )
		{
			// All series are removed before InitChart rebuilds both charts, so the old trace is
			// discarded.
			m_chart_BufferMemory.Series.Clear();
			m_chart_IOSignal.Series.Clear();

			// グラフ初期化
			InitChart( m_chart_BufferMemory ,ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, true );
			InitChart( m_chart_IOSignal ,ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, true );


			// If monitoring was off, clearing toggles it on, so monitoring is running after a
			// clear.
			if (m_handller.GetMonitorStatus() == false)
			{ 
				//ステータス変更
				MonStatusChange();
			}
			// The X cursor returns to the start of the chart.
			m_chart_BufferMemory.ChartAreas[0].CursorX.Position = 0;
		}


		#endregion
	}
}
