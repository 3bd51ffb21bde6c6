/*
 * Saves and restores the dialog's monitor values and chart traces through a tab-separated,
 * Shift_JIS log file, and handles the dialog's save, open and close actions. Saving starts in the
 * Save menu handler, which refuses when the monitor chart holds no trace points, then calls
 * WriteCsvData. WriteCsvData writes a header block, one row per monitored parameter, the chart
 * series names, colours and visibility flags, and one row per sample time. Label and time fields
 * pass through EncloseDoubleQuotesIfNeed. Opening asks for confirmation while live, switches to
 * offline viewing, disables live controls, stops any running monitor or Prot state, rebuilds both
 * charts and loads the file. Closing from the menu or the window stops the monitor and the polling
 * timer before Form_Close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Standard.Managed.Globalization;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
	public partial class TempTurningDlg : Form
	{
        #region [ publicメソッド ]

        /// <summary>
        /// CSVデータ書き出し
        /// </summary>
        /// <param name="csvPath"></param>
        public void WriteCsvData(string csvPath)
        {
            // msg is reused as a scratch buffer for every field before it is written.
            string msg = "";

            // Any exception is caught here and reported with one message, including a failure to
            // get the encoding or to open the path. Text already written before the failure is not
            // removed from the file.
            try
            {
                // The Japanese labels from the string table are written in the Shift_JIS code
                // page. Passing append false means each save overwrites the whole file.
                System.Text.Encoding sjis = System.Text.Encoding.GetEncoding("Shift_JIS");
                using (StreamWriter sw = new StreamWriter(csvPath, false, sjis))
                {
                    //=== CSVファイルヘッダー情報 ===
                    // "LogFile Ver1.0.0.0"
                    msg = CSV_FILE_TITLE;
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\r\n");

                    // "更新日時"
                    msg = DateTime.Now.ToString();
                    // The header records the time of this save. The date string is quoted only if it contains a
                    // comma or starts or ends with a space.
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\r\n");

                    // "号機データファイル"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GouKiDataFile);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\r\n");

                    // "号機"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GouKiDataFile_Extra1);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    // The unit label and the unit name share one line, separated by a tab.
                    sw.Write("\t");

                    // UNIT-01
                    msg = m_BasicInfo.UnitName;
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\r\n");

                    //「,」
                    for (int i = 0; i <= 4; i++)
                    {
                        // For the channel header row, i = 0 gives "CH" and i = 1..4 give
                        // "CH1".."CH4". The result is CH\tCH1\tCH2\tCH3\tCH4, with no trailing
                        // tab.
                        msg = "CH";
                        if (0 != i)
                        {
                            msg = msg + i.ToString();
                        }
                        sw.Write(msg);
                        if (4 > i)
                        {
                            sw.Write("\t");
                        }
                    }
                    sw.Write("\r\n");

                    //=== モニタデータ ===
                    for (int i = 0; i < m_BasicInfo.traceInfoList.Count; i++)
                    {
                        // モニタデータ名称
                        msg = m_BasicInfo.traceInfoList[i].ParamName;
                        // The parameter name is written as is, without the quoting applied to
                        // label fields.
                        sw.Write(msg);
                        sw.Write("\t");

                        // Each row has one tab after the name, then the values separated by tabs.
                        // An empty Values list leaves the row as the name followed by a tab.
                        for (int ii = 0; ii < m_BasicInfo.traceInfoList[i].Values.Count; ii++)
                        {
                            // モニタデータ値
                            msg = m_BasicInfo.traceInfoList[i].Values[ii].ToString(NumberFormat.DefaultInfo);
                            sw.Write(msg);
                            // The separator goes only between values, never after the last one.
                            if (m_BasicInfo.traceInfoList[i].Values.Count - 1 > ii)
                            {
                                sw.Write("\t");
                            }
                        }
                        // 改行
                        sw.Write("\r\n");
                    }

                    //=== グラフデータ ===
                    // "グラフ"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GrhData_Extra1);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\r\n");

                    // "BufferMemory"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GrhData_Extra2);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\t");

                    // グラフ（BufferMemory）の情報を保存
                    List<Color> colors = new List<Color>();
                    List<bool> bEnables = new List<bool>();
                    // Buffer chart series start at index 2, so series 0 and 1 are never saved.
                    // IOSignal series start at index 1. Colours and enable flags are collected in
                    // the same order as the names, so column k of the name, colour and display
                    // rows describe the same series. Example: a buffer chart with 4 series and an
                    // IOSignal chart with 3 gives columns for buffer 2, 3 and IO 1, 2.
                    for (int i = 2; i < this.m_chart_BufferMemory.Series.Count; i++)
                    {
                        // Left
                        // チャート名称
                        string chartName = this.m_chart_BufferMemory.Series[i].Name;

                        // チャート色
                        colors.Add(this.m_chart_BufferMemory.Series[i].Color);

                        // チャート表示フラグ
                        bEnables.Add(this.m_chart_BufferMemory.Series[i].Enabled);

                        // チャート名称（Left）
                        sw.Write(chartName);
                        if (this.m_chart_BufferMemory.Series.Count - 1 > i)
                        {
                            sw.Write("\t");
                        }
                    }
                    // The buffer loop leaves no trailing tab, so one tab joins the two name lists,
                    // and only when IOSignal has a series to write.
                    if (1 < this.m_chart_IOSignal.Series.Count)
                    {
                        // Right
                        sw.Write("\t");
                    }
                    for (int i = 1; i < this.m_chart_IOSignal.Series.Count; i++)
                    {
                        // Right
                        string chartName = this.m_chart_IOSignal.Series[i].Name;

                        // チャート色
                        colors.Add(this.m_chart_IOSignal.Series[i].Color);

                        // チャート表示フラグ
                        bEnables.Add(this.m_chart_IOSignal.Series[i].Enabled);

                        // チャート名称（Right）
                        sw.Write(chartName);
                        if (this.m_chart_IOSignal.Series.Count - 1 > i)
                        {
                            sw.Write("\t");
                        }
                    }

                    // 改行
                    sw.Write("\r\n");

                    // "色"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GrhData_Extra3);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\t");
                    // RGB情報「,」
                    for (int i = 0; i < colors.Count; i++)
                    {
                        // ToArgb gives a signed 32-bit value that includes alpha. For example,
                        // opaque red (FF FF 00 00) is written as -65536.
                        msg = colors[i].ToArgb().ToString();
                        sw.Write(msg);
                        if (colors.Count - 1 > i)
                        {
                            sw.Write("\t");
                        }
                    }

                    // 改行
                    sw.Write("\r\n");

                    // "表示"
                    msg = m_stringTable.GetString(GXW3StringID.String_Label_GrhData_Extra4);
                    msg = EncloseDoubleQuotesIfNeed(msg);
                    sw.Write(msg);
                    sw.Write("\t");
                    // true/false情報「,」
                    for (int i = 0; i < bEnables.Count; i++)
                    {
                        // bool.ToString writes "True" or "False".
                        msg = bEnables[i].ToString();
                        sw.Write(msg);
                        if (bEnables.Count - 1 > i)
                        {
                            sw.Write("\t");
                        }
                    }

                    // 改行
                    sw.Write("\r\n");

                    // Left軸のXValueチャート数分
                    for (int i = 0; i < this.m_chart_BufferMemory.Series[2].Points.Count; i++)
                    {
                        // 時刻情報を書き込むかどうか判断するフラグ
                        bool bWriteTime = true;

                        // チャート数分
                        for (int ii = 2; ii < this.m_chart_BufferMemory.Series.Count; ii++)
                        {
                            // The row count follows the point count of Series[2]. The Save handler
                            // ensures that series exists. Each row starts with one time field,
                            // converted from the first saved buffer series' X value as an OLE
                            // Automation date, and the flag then goes false for the rest of the
                            // row.
                            if (bWriteTime)
                            {
                                // OLE Automation 日付
                                // XValue値
                                msg = DateTime.FromOADate(this.m_chart_BufferMemory.Series[ii].Points[i].XValue).ToString();
                                msg = EncloseDoubleQuotesIfNeed(msg);

                                // 出力
                                sw.Write(msg);
                                sw.Write("\t");

                                bWriteTime = false;
                            }

                            // YValues値
                            msg = "0";
                            // A series with fewer points than Series[2] is padded with "0", so
                            // every row keeps the same column count as the names row.
                            if (i < this.m_chart_BufferMemory.Series[ii].Points.Count)
                            {
                                // チャートのYValues値を取得
                                msg = this.m_chart_BufferMemory.Series[ii].Points[i].YValues[0].ToString(NumberFormat.DefaultInfo);
                            }

                            // 出力
                            msg = EncloseDoubleQuotesIfNeed(msg);
                            sw.Write(msg);
                            if (this.m_chart_BufferMemory.Series.Count - 1 > ii)
                            {
                                sw.Write("\t");
                            }

                        }

                        // Right(IO信号)
                        if (1 < this.m_chart_IOSignal.Series.Count)
                        {
                            // As in the names row, one tab joins the buffer values and the
                            // IOSignal values.
                            sw.Write("\t");
                        }
                        for (int ii = 1; ii < this.m_chart_IOSignal.Series.Count; ii++)
                        {
                            if (bWriteTime)
                            {
                                // OLE Automation 日付
                                // XValue値
                                msg = DateTime.FromOADate(this.m_chart_IOSignal.Series[ii].Points[i].XValue).ToString();
                                msg = EncloseDoubleQuotesIfNeed(msg);

                                // 出力
                                sw.Write(msg);
                                sw.Write("\t");

                                bWriteTime = true;
                            }

                            // YValues値
                            msg = "0";
                            // IOSignal series shorter than the row count are padded with "0" in
                            // the same way.
                            if (i < this.m_chart_IOSignal.Series[ii].Points.Count)
                            {
                                // チャートのYValues値を取得
                                msg = this.m_chart_IOSignal.Series[ii].Points[i].YValues[0].ToString(NumberFormat.DefaultInfo);
                            }

                            // 出力
                            msg = EncloseDoubleQuotesIfNeed(msg);
                            sw.Write(msg);
                            if (this.m_chart_IOSignal.Series.Count - 1 > ii)
                            {
                                sw.Write("\t");
                            }
                        }


                        // 改行
                        sw.Write("\r\n");
                    }
                }
            }
            catch (Exception)
            {
                // "指定されたファイルに書き込めませんでした"
                ShowInfoMessage(GXW3StringID.StringError_MesbChnoKakomare);
            }
        }

        /// <summary>
        /// 必要に応じて二重引用符でフィールドを囲む
        /// </summary>
        private string EncloseDoubleQuotesIfNeed(string field)
        {
            // Quotes a field only when NeedEncloseDoubleQuotes says so; otherwise the field is
            // returned unchanged.
            if (NeedEncloseDoubleQuotes(field))
            {
                return EncloseDoubleQuotes(field);
            }
            return field;
        }

        /// <summary>
        /// 指定のフィールドを二重引用符で囲む
        /// </summary>
        private string EncloseDoubleQuotes(string field)
        {
            // Embedded quotes are doubled before wrapping. For example, a"b becomes "a""b".
            if (field.IndexOf('"') > -1)
            {
                field = field.Replace("\"", "\"\"");
            }
            return "\"" + field + "\"";
        }

        /// <summary>
        /// フィールドを二重引用符で囲む必要があるかどうかを判断する
        /// </summary>
        private bool NeedEncloseDoubleQuotes(string field)
        {
            // A field needs quotes when it contains a quote, comma, CR or LF, or when it starts or
            // ends with a space or tab. For example, "12.5" stays bare, while " x" comes back
            // wrapped in quotes.
            return field.IndexOf('"') > -1 ||
                field.IndexOf(',') > -1 ||
                field.IndexOf('\r') > -1 ||
                field.IndexOf('\n') > -1 ||
                field.StartsWith(" ") ||
                field.StartsWith("\t") ||
                field.EndsWith(" ") ||
                field.EndsWith("\t");
        }

        #endregion
        #region [ private Event ]

        /// <summary>close event</summary>
        private void TempTurningDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The closing flag is set first, before the monitor and the timer are stopped.
            m_FormCloseFg = true;

            // When m_handller is null, only the timer stop and Form_Close run.
            if (null != m_handller)
            {
                // モニタを停止する
                m_handller.StopMonitor();
            }

            //モニタリングループタイマを止める
            StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR);

            Form_Close();
        }

        /// <summary>Open Click event</summary>
        private void MenuItem_Open_Click(object sender, System.EventArgs e)
        {
            string csvPath = "";

            // "活線・停止モードから停止モードへ移行します。" "よろしいですか。"
            DialogResult result = DialogResult.Yes;
            // Confirmation is asked only while live. When already offline, result stays preset to
            // Yes and the prompt is skipped.
            if (!m_bMonitorOffLineFg)
            {
                result = ShowExclamationMessage(GXW3StringID.String_Error_Katsusen);
            }

            if (DialogResult.Yes == result)
            {
                // Cancelling the file dialog leaves the mode, the controls and the charts
                // unchanged.
                if (DialogResult.OK == ShowOpenDlg(ref csvPath))
                {
                    //活線・停止モードフラグが停止モードにする
                    m_bMonitorOffLineFg = true;

                    // ボタン無効にする
                    m_button_ProtStatus.Enabled = false;
                    // These buttons and menus act on live data. This handler never re-enables
                    // them.
                    this.m_button_TraceClear.Enabled = false;
                    this.m_button_ErrorClear.Enabled = false;
                    this.m_button_ErrDetailDisp.Enabled = false;

                    // メニュー無効にする
                    this.MenuItem_ProtStart.Enabled = false;
                    this.MenuItem_ProtStop.Enabled = false;
                    this.MenuItem_Sensor.Enabled = false;
                    this.m_ContextMenuItem_MonRegist.Enabled = false;
                    this.m_ContextMenuItem_Delete.Enabled = false;
                    this.m_ContextMenuItem_ColorChange.Enabled = false;
                    

                    // タイマが動作中であれば、停止させる
                    if (m_handller.GetMonitorStatus()) MonStatusChange();
                    // MonStatusChange and ProtChange are called only when the matching status
                    // reports on, so each is invoked only for a state that is currently running.
                    if (m_handller.GetProtStatus()) ProtChange();

                    // 自動監視サイクルを停止にする
                    MenuItem_MonRegist.Enabled = false;

                    // カーソルを有効にする
                    this.m_chart_BufferMemory.ChartAreas[0].CursorX.IsUserEnabled = true;

                    // (初期化)各チャートをクリアする
                    this.m_chart_BufferMemory.Series.Clear();
                    // Both charts are emptied before InitChart and ReadCsvData refill them, so
                    // live series never mix with loaded ones.
                    this.m_chart_IOSignal.Series.Clear();

                    // (初期化)「モニタ」チャートを初期化
                    this.InitChart(this.m_chart_BufferMemory, TempTurningDlg.ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, true);

                    // (初期化)「操作量」チャートを初期化
                    // Right : 「IO信号」チャート
                    this.InitChart(this.m_chart_IOSignal, TempTurningDlg.ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, true);

                    // CSVファイルを読み込み
                    ReadCsvData(csvPath);
                    // 監視項目
                    CellStyleSettingMonParamGridMask(false);
                    // 操作パネル
                    CellStyleSettingCtrlOrderGridMask();
                    // WriteCsvData stores no error or alarm code, so both labels are reset to the
                    // text for code 0.
                    this.m_label_ErrorCode.Text = this.ConvertToCodeString(0);
                    this.m_label_AlarmCode.Text = this.ConvertToCodeString(0);
                }
                // This runs even when the file dialog was cancelled. It processes pending messages
                // and brings the dialog back to the front after the modal dialogs.
                Application.DoEvents();
                Activate();
            }
        }

        /// <summary>Save Click event</summary>
        private void MenuItem_Save_Click(object sender, System.EventArgs e)
        {
            string csvPath = "";

            // チャートにトレースデータが無い場合
            if (m_chart_BufferMemory.Series.Count <= 2 ||
                m_chart_BufferMemory.Series[2].Points.Count == 0)
            {
                // "トレースデータがありません。"
                ShowInfoMessage(GXW3StringID.StringError_MesbNoTraceData);
                // The guard also ensures Series[2] exists and has points. WriteCsvData indexes
                // that series directly for the row count and the time column.
                return;
            }

            // SaveCsvData fills csvPath through ref, and the file is written only when it returns
            // OK.
            if (DialogResult.OK == SaveCsvData(ref csvPath))
            {
                WriteCsvData(csvPath);
            }
        }

        /// <summary>Close Click event</summary>
        private void MenuItem_Close_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, so closing from the menu runs the same monitor and timer
            // cleanup as closing the window.
            Close();
        }
        #endregion
    }
}
