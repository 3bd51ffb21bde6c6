/*
 * Restores a monitor session from a tab-separated, Shift_JIS trace file and rebuilds the dialog's
 * grid and both charts from it. The file is read strictly in sequence: header lines, the unit
 * model, control-state rows up to a marker line, then a parameter label row, a colour row, a
 * visibility row, and one timestamped data row per sample. The control mode read from the state
 * rows picks which state class supplies parameter definitions for each label column. Each matched
 * column gets an entry in a shared column-info list, and later rows are indexed against that list
 * by column position, so the list must stay aligned with the label row. Parameter rows are added
 * to m_stMonParamGridDataList or m_stAppendInfoDataList, and series are added to the I/O chart or
 * the buffer-memory chart; the cursor and axis view are then set from the sample times.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Standard.Managed.Globalization;
using System.Windows.Forms.DataVisualization.Charting;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// 試験モニタクラス
    /// </summary>
    public partial class TempTurningDlg
    {
        /// <summary>
        /// csvファイルの読み出し
        /// </summary>
        public void ReadCsvData(string csvPath)
        {
            // Any exception raised while reading or parsing, such as a malformed date, a missing
            // field or a non-digit channel, ends in the catch block, which shows an error message.
            // Each null ReadLine check returns early instead, leaving whatever has been loaded up
            // to that point.
            try
            {
                // CSVファイルを開く
                using (var sr = new StreamReader(csvPath, Encoding.GetEncoding("Shift_JIS")))
                {
                    // CSVファイルの末尾まで繰り返す
                    string line;

                    // 施設情報
                    if (null == (line = sr.ReadLine())) return;
                    // The first two lines are read and discarded, and so is the model heading line
                    // after them; only the fourth line's content is used.
                    if (null == (line = sr.ReadLine())) return;


                    // 機種
                    if (null == (line = sr.ReadLine())) return;

                    // 機種
                    if (null == (line = sr.ReadLine())) return;
                    // The model line is label, tab, name, so the name is field 1.
                    string[] unitNameStrings = line.Split('\t');
                    // A model line without a tab leaves the unit name and its label unchanged.
                    if (1 < unitNameStrings.Length)
                    {
                        m_BasicInfo.UnitName = unitNameStrings[1];
                        // 機種を画面に表示する
                        this.m_label_UnitName.Text = m_BasicInfo.UnitName.ToString();
                        m_handller.SetUnitModelFromCSV(m_BasicInfo.UnitName);
                    }

                    // 制御状態
                    if (null == (line = sr.ReadLine())) return;
                    // The list is replaced rather than cleared, so trace rows from an earlier load
                    // are dropped.
                    m_BasicInfo.traceInfoList = new List<ST_TRACE_INFO>();
                    // State rows run until a line equal to the parameter-start marker string. If
                    // the file ends first, the next ReadLine returns null and the method stops
                    // there.
                    while ((line = sr.ReadLine()) != null)
                    {
                        // モニタパラメータ開始行
                        if (line == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurnCsv_00004))
                        {
                            // The marker line itself is consumed here, so the next ReadLine
                            // returns the parameter label row.
                            break;
                        }
                        // Field 0 is the trace name; every later field is a value.
                        string[] dataStrings = line.Split('\t');
                        string traceName = dataStrings[0];
                        List<double> values = new List<double>();
                        for (int index = 1; index < dataStrings.Length; index++)
                        {
                            double data = 0;
                            // TryParse sets data to 0 when a field cannot be parsed, so an empty
                            // or non-numeric field is stored as 0 and the values keep their column
                            // positions.
                            double.TryParse(dataStrings[index], System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, NumberFormat.DefaultInfo, out data);
                            values.Add(data);
                        }
                        ST_TRACE_INFO traceInfo = new ST_TRACE_INFO(traceName, values);
                        m_BasicInfo.traceInfoList.Add(traceInfo);
                        // The row whose name equals the control-mode string sets m_controlMode
                        // from its first value, truncated to short. For example, 3 selects the
                        // Mixture state classes below. The mode must be read before the label row
                        // is processed, because that processing depends on it.
                        if (traceName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurnCsv_00012))
                        {
                            // A control-mode row with no value fields makes values[0] throw, which
                            // sends control to the catch block.
                            m_controlMode = (short)values[0];
                        }

                    }

                    // モニタパラメータ
                    if (null == (line = sr.ReadLine())) return;
                    // Holds one entry per label column that matched a parameter definition, in
                    // label order. The colour, visibility and data rows later reach an entry with
                    // their field index minus 1.
                    var columnInfoList = new List<ST_COLUMN_INFO>();
                    // Ends up holding the OLE Automation date of the last data row; it stays 0 if
                    // there are no data rows.
                    double maxTimeValue = 0;
                    string[] monParamLabelList = line.Split('\t');
                    // Both parameter lists and every grid row except row 0 are cleared before
                    // rebuilding, so a second load does not add rows twice.
                    m_stMonParamGridDataList.Clear();
                    m_stAppendInfoDataList.Clear();
                    this.m_c1FlexGrid_MonStatus.Rows.RemoveRange(1, this.m_c1FlexGrid_MonStatus.Rows.Count - 1);
                    this.m_c1FlexGrid_MonStatus.Styles.Add("Node");
                    // Parameter rows come after the kept row 0 and this node entry, which is why
                    // iRowIndex below starts at 2.
                    m_handller.GridAddNodeItem(this.m_c1FlexGrid_MonStatus, m_stringTable.GetString(GXW3StringID.JPN_UnitTool_DialogComment_00012), 0);
                    // Starts at 1 because field 0 of the label row is the heading of the time
                    // column.
                    for (int i = 1; i < monParamLabelList.Length; i++)
                    {
                        List<Dictionary<int, State.Data>> registList = new List<Dictionary<int, State.Data>>();
                        Series dataSeries = new Series();
                        dataSeries.XValueType = ChartValueType.DateTime;
                        dataSeries.IsVisibleInLegend = false;

                        // The label has the form [*]CHn<sep><name>. For example, "CH2 ABC1" gives
                        // chIndex 0, channel 2 and name "ABC1". With a leading "*", chIndex is 1.
                        dataSeries.Name = monParamLabelList[i];
  
                        // Only a single channel digit is read, at chIndex+2, and the name starts
                        // one character after it, at chIndex+3.
                        int chIndex = dataSeries.Name.IndexOf("CH"); // CHのインデックスを探す
                        string tempParamName = dataSeries.Name.Substring(chIndex + 3); // パラメータ名
                        //文字列の数値判別
                        //先頭に「*」がある場合は付加情報
                        bool appendInfoFlg = false;
                        // A leading "*" marks additional information. Such a column gets a series
                        // and column info, but its row goes to m_stAppendInfoDataList instead of
                        // the main grid list.
                        if (true == dataSeries.Name.StartsWith("*"))
                        {
                            appendInfoFlg = true;
                        }
                        // Keeps the name as written, before any trailing digit is stripped, so the
                        // lookup below can match either form.
                        string check_data = tempParamName;
                        int measurement = 0;

                        if (int.TryParse(tempParamName.Substring(tempParamName.Length - 1), out measurement))
                        {
                            tempParamName = tempParamName.Substring(0, tempParamName.Length - 1);
                        }
                        int ch = int.Parse(dataSeries.Name.Substring(chIndex + 2, 1)); // CH

                       


                        // 試験モニタの状態を取得する
                        if (false == m_handller.GetIsQMode())
                        {
                            // Modes 0 to 6 each pick a state class built for this channel. Any
                            // other mode leaves registList empty, so this column gets no row, no
                            // column info and no series.
                            switch (m_controlMode)
                            {
                                case 0:
                                    NormalState normalState = new NormalState(ch);
                                    normalState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 1:
                                    HeatCoolState heatCoolState = new HeatCoolState(ch);
                                    heatCoolState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 2:
                                    HeatCoolExState heatCoolExState = new HeatCoolExState(ch);
                                    heatCoolExState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 3:
                                    MixtureState mixtureState = new MixtureState(ch);
                                    mixtureState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 4:
                                    MixtureExState mixtureExState = new MixtureExState(ch);
                                    mixtureExState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 5:
                                    PositionState positionState = new PositionState(ch);
                                    positionState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 6:
                                    PositionExState positionExState = new PositionExState(ch);
                                    positionExState.GetRegistDefaultDataList(ref registList);
                                    break;
                            }
                        }
                        else
                        {
                            // Q mode uses the same mode-to-state mapping with the _Q variants of
                            // the state classes.
                            switch (m_controlMode)
                            {
                                case 0:
                                    NormalState_Q normalState = new NormalState_Q(ch);
                                    normalState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 1:
                                    HeatCoolState_Q heatCoolState = new HeatCoolState_Q(ch);
                                    heatCoolState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 2:
                                    HeatCoolExState_Q heatCoolExState = new HeatCoolExState_Q(ch);
                                    heatCoolExState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 3:
                                    MixtureState_Q mixtureState = new MixtureState_Q(ch);
                                    mixtureState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 4:
                                    MixtureExState_Q mixtureExState = new MixtureExState_Q(ch);
                                    mixtureExState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 5:
                                    PositionState_Q positionState = new PositionState_Q(ch);
                                    positionState.GetRegistDefaultDataList(ref registList);
                                    break;
                                case 6:
                                    PositionExState_Q positionExState = new PositionExState_Q(ch);
                                    positionExState.GetRegistDefaultDataList(ref registList);
                                    break;
                            }
                        }


                        // registList is a list of areas. Each area is a dictionary keyed by
                        // zero-based channel index, which is why channel n is compared with key
                        // n-1.
                        for (int listArea = 0; listArea < registList.Count; listArea++)
                        {


                            foreach (KeyValuePair<int, State.Data> keyValue in registList[listArea])
                            {

                                //チャンネル指定がない場合は、各項目名を取得
                                if (ch != 0)
                                {
                                    // For example, channel 2 only accepts key 1. With channel 0
                                    // this check is skipped and every key is tried.
                                    if (ch - 1 != keyValue.Key)
                                    {
                                        continue;
                                    }
                                }

                                State.Data data = keyValue.Value;

                                // A definition matches when its name equals either the stripped
                                // name or the full name.
                                if (data.szParamName != tempParamName && data.szParamName != check_data)
                                {
                                    continue;
                                }

                                // keepMeasurementIndex decides whether a stripped trailing digit stays a
                                // measurement index. For alarm entries it stays only if the
                                // stripped name matched. For adjust-sensitivity and
                                // loop-disconnect dead-band entries it always stays. For all other
                                // entries it is dropped.
                                bool keepMeasurementIndex = false;
                                if (ENUM_PROT_WAY.PROT_WAY_ALARM == data.protWay)
                                {
                                    if(data.szParamName == tempParamName)
                                    {
                                        keepMeasurementIndex = true;
                                    }
                                }
                                else if( ENUM_PROT_WAY.PROT_WAY_ADJUST_SENSITIVITY == data.protWay
                                    || ENUM_PROT_WAY.PROT_WAY_ROOP_DISCONNECT_DEAD_BAND == data.protWay )
                                {
                                    keepMeasurementIndex = true;
                                }
                                if(keepMeasurementIndex == false)
                                {
                                    // When the digit is dropped, the column is treated as an
                                    // ordinary parameter with its full name. This changes both
                                    // whether it joins the grid and the name stored in its column
                                    // info.
                                    measurement = 0;
                                    tempParamName = check_data;
                                }


                                if (ENUM_ENG_UNIT.ENG_UNIT_PERCENT == data.engUnit)
                                {
                                    dataSeries.YAxisType = AxisType.Primary;
                                }
                                else
                                {
                                    dataSeries.YAxisType = AxisType.Secondary;
                                }
                                GRID_DATA rowData = new GRID_DATA();
                                // csv出力対応
                                rowData.iCH = ch;
                                rowData.ParamData.CHCommflg    = data.commflg;
                                rowData.ParamData.Param_Category = data.category;
                                rowData.ParamData.szParamName = data.szParamName;
                                rowData.ParamData.Data_Type   = data.data_Type;
                                rowData.ParamData.DeviceType  = data.deviceType;
                                rowData.ParamData.ProtWay     = data.protWay;
                                // Graph display starts on, and the name lists below turn it off.
                                // The Q-mode list also contains _00045. The visibility row later
                                // overwrites this flag for grid rows whose channel and name match
                                // a column.
                                rowData.ParamData.Dispgraph   = true;
                                if (m_handller.GetIsQMode())
                                {
                                    if (data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00012) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00013) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00015) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00022) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00061) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00062) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00000) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00001) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00025) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00026) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00065) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00066) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00028) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00044) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00018) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00019) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00017) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00045) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00014) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00054) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00021)
                                    )
                                    {
                                        rowData.ParamData.Dispgraph = false;
                                    }
                                }
                                else
                                {
                                    if (data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00012) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00013) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00015) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00022) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00061) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00062) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00000) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00001) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00025) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00026) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00065) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00066) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00028) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00044) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00018) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00019) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00017) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00054) ||
                                     data.szParamName == m_stringTable.GetString(GXW3StringID.JPN_UnitTool_TempTurn_00021)
                                    )
                                    {
                                        rowData.ParamData.Dispgraph = false;
                                    }
                                }

                            

                                // The per-channel address is built from the base address and the
                                // dictionary key. For example, key 2 adds 2 for X or Y devices and
                                // 400 for U devices outside Q mode. Other device types keep the
                                // default address.
                                if (false == m_handller.GetIsQMode())
                                {
                                    switch (rowData.ParamData.DeviceType)
                                    {
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                            // XSWの場合は0-F
                                            rowData.ParamData.dAddress = data.dAddress + keyValue.Key;
                                            break;
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                            // YSWの場合は0-F
                                            rowData.ParamData.dAddress = data.dAddress + keyValue.Key;
                                            break;
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                            rowData.ParamData.dAddress = data.dAddress + (keyValue.Key * 200);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (rowData.ParamData.DeviceType)
                                    {
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                                            // XSWの場合は0-F
                                            rowData.ParamData.dAddress = data.dAddress + keyValue.Key;
                                            break;
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                                            // YSWの場合は0-F
                                            rowData.ParamData.dAddress = data.dAddress + keyValue.Key;
                                            break;
                                        case TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                                            // In Q mode, U-device addresses come from the handler
                                            // by variable name and key, not from a fixed stride.
                                            rowData.ParamData.dAddress = m_handller.GetParamAddressQ(data.szVariableName, keyValue.Key);
                                            break;
                                    }
                                }
                                // Input-range units and minimum increments come from the
                                // per-channel lists, indexed by the zero-based key.
                                if (ENUM_ENG_UNIT.ENG_UNIT_INPUTRANGE == data.engUnit)
                                {
                                    rowData.ParamData.Data_EngUnit = m_engUnit_CHList[keyValue.Key];
                                }
                                else
                                {
                                    rowData.ParamData.Data_EngUnit = data.engUnit;
                                }
                                if (ENUM_MIN_INC.MIN_INC_INPUTRANGE == data.minInc)
                                {
                                    rowData.ParamData.Data_MinInc = m_minInc_CHList[keyValue.Key];
                                }
                                else
                                {
                                    rowData.ParamData.Data_MinInc = data.minInc;
                                }
                                rowData.ParamData.Data_Access           = data.access;
                                rowData.ParamData.Dictionary_ComboVal   = data.Dictionary_ComboVal;

                                // The row index follows the main list count plus 2. For example,
                                // the third main row gets 4. Additional-information rows get their
                                // index from the main list count as well.
                                rowData.ParamData.iRowIndex = m_stMonParamGridDataList.Count + 2;
                                rowData.ParamData.iColIndex = 2;

                                // A column with a nonzero measurement index goes into neither grid
                                // list, but it still gets column info and a series.
                                if (true == appendInfoFlg)
                                {
                                    m_stAppendInfoDataList.Add(rowData);
                                }
                                else if (measurement == 0)
                                {
                                    m_stMonParamGridDataList.Add(rowData);
                                }
                                // The name stored here is tempParamName, after the keepMeasurementIndex step, so
                                // the colour pass below only links it to grid rows whose
                                // szParamName is equal.
                                ST_COLUMN_INFO columnInfo = new ST_COLUMN_INFO(ch, tempParamName, data.category, data.chart_Type, appendInfoFlg);
                                columnInfoList.Add(columnInfo);

                                // A non-default chart type produces a step-line series on the I/O
                                // chart. Otherwise the column is drawn as a line with 3-pixel
                                // square markers on the buffer-memory chart.
                                if (ENUM_CHART_TYPE.BUFFERMEMORY != data.chart_Type)
                                {
                                    dataSeries.YAxisType = AxisType.Primary;
                                    dataSeries.ChartType = SeriesChartType.StepLine;
                                    m_chart_IOSignal.Series.Add(dataSeries);
                                }
                                else
                                {
                                    dataSeries.ChartType = SeriesChartType.Line;
                                    dataSeries.MarkerStyle = MarkerStyle.Square;
                                    dataSeries.MarkerSize = MARKER_SIZE;
                                    m_chart_BufferMemory.Series.Add(dataSeries);
                                }
                                // This break only leaves the current dictionary, so later areas in
                                // registList are still searched for the same column.
                                break;
                            }
                        }
                    }
                    //行データの更新
                    UpdateMonGrid();

                    // 色
                    if (null == (line = sr.ReadLine())) return;
                    // Field i of the colour row belongs to column info i-1. A field that cannot be
                    // parsed gives ARGB 0, which is fully transparent.
                    string[] trendColorList = line.Split('\t');
                    for (int i = 1; i < trendColorList.Length; i++)
                    {
                        int colorArgb = 0;
                        int.TryParse(trendColorList[i], out colorArgb);
                        columnInfoList[i - 1].iColorArgb = colorArgb;
                    }

                    // 表示有無
                    if (null == (line = sr.ReadLine())) return;
                    string[] dispList = line.Split('\t');
                    for (int i = 1; i < dispList.Length; i++)
                    {
                        bool bVisible = false;
                        // Only the exact text "True" turns a series on; any other text hides it.
                        if ("True" == dispList[i])
                        {
                            bVisible = true;
                        }
                        columnInfoList[i - 1].bVisible = bVisible;
                    }
                    // グリッド情報へ色情報の格納
                    for (int colCnt = 0; colCnt < columnInfoList.Count; colCnt++)
                    {
                        // Columns marked as additional information are skipped. For the others,
                        // the first main grid row with the same channel and name takes the
                        // column's colour and visibility.
                        if (false == columnInfoList[colCnt].bAppendInfo)
                        {
                            for (int rowCnt = 0; rowCnt < m_stMonParamGridDataList.Count; rowCnt++)
                            {
                                // CH
                                if (m_stMonParamGridDataList[rowCnt].iCH == columnInfoList[colCnt].iCH &&
                                    // 名前
                                    m_stMonParamGridDataList[rowCnt].ParamData.szParamName == columnInfoList[colCnt].ParamName)
                                {
                                    int argb = columnInfoList[colCnt].iColorArgb;
                                    bool bVisible = columnInfoList[colCnt].bVisible;
                                    m_stMonParamGridDataList[rowCnt].ParamData.monitorColor = Color.FromArgb(argb);
                                    m_stMonParamGridDataList[rowCnt].ParamData.Dispgraph = bVisible;
                                    break;
                                }
                            }
                        }
                    }

                    // モニタ情報
                    bool bStartDateTime = false;
                    // Each remaining line is one sample: field 0 is the time and field i is the
                    // value for label column i.
                    while ((line = sr.ReadLine()) != null)
                    {
                        CsvData csvData = new CsvData();

                        string[] dataStrings = line.Split('\t');
                        // DateTime.Parse follows the current culture; a time it cannot parse
                        // throws and ends the load in the catch block.
                        csvData.TraceDateTime = DateTime.Parse(dataStrings[0]);
                        if (false == bStartDateTime)
                        {
                            // The first sample's time becomes the buffer-memory X-axis minimum,
                            // which also serves as the origin for the scroll position of both
                            // charts below.
                            this.m_chart_BufferMemory.ChartAreas[0].AxisX.Minimum = csvData.TraceDateTime.ToOADate();
                            bStartDateTime = true;
                        }

                        // The loaded series come after series already on each chart, so counting
                        // starts at index 2 on the buffer-memory chart and 1 on the I/O chart.
                        // Columns must be walked in the same order they were added, so each
                        // counter lands on its own series.
                        int iIndexBuffMemory = 2;
                        int iIndexIOSignal = 1;
                        for (int dataIndex = 1; dataIndex < monParamLabelList.Length; dataIndex++)
                        {
                            DataPoint dataPoint = new DataPoint();
                            // The Y value is passed as the raw field text.
                            dataPoint.SetValueXY(csvData.TraceDateTime, dataStrings[dataIndex]);

                            // Uses dataIndex-1 to find the column, which relies on every label
                            // column having produced exactly one column-info entry.
                            ENUM_CHART_TYPE chartType = columnInfoList[dataIndex - 1].chartType;
                            int colorArgb = columnInfoList[dataIndex - 1].iColorArgb;
                            bool bVisible = columnInfoList[dataIndex - 1].bVisible;

                            if (ENUM_CHART_TYPE.BUFFERMEMORY != chartType)
                            {
                                // The colour and enabled state are applied again on every sample,
                                // always with the same values for a given series.
                                this.m_chart_IOSignal.Series[iIndexIOSignal].Points.Add(dataPoint);
                                this.m_chart_IOSignal.Series[iIndexIOSignal].Color = Color.FromArgb(colorArgb);
                                this.m_chart_IOSignal.Series[iIndexIOSignal].Enabled = bVisible;
                                iIndexIOSignal++;
                            }
                            else
                            {
                                this.m_chart_BufferMemory.Series[iIndexBuffMemory].Points.Add(dataPoint);
                                this.m_chart_BufferMemory.Series[iIndexBuffMemory].Color = Color.FromArgb(colorArgb);
                                this.m_chart_BufferMemory.Series[iIndexBuffMemory].Enabled = bVisible;
                                iIndexBuffMemory++;
                            }

                            // Overwritten for every sample, so after the loop it holds the last
                            // sample's time.
                            maxTimeValue = csvData.TraceDateTime.ToOADate();
                        }

                    }
                    double minDate = this.m_chart_BufferMemory.ChartAreas[0].AxisX.Minimum;
                    // The view position is the first sample time plus the conversion constant
                    // times the scrollbar value. With a scrollbar value of 0, both charts open at
                    // the first sample. Both charts use the buffer-memory minimum, so their views
                    // stay aligned.
                    this.m_chart_BufferMemory.ChartAreas[0].AxisX.ScaleView.Position = minDate + (TEMPTURNING_DATETIME_CONV_VALUE_SECOND * this.m_hScrollBar_ForChart.Value);
                    // After this, cell colours are applied to the grid, the cursor is placed on
                    // the last sample, and GetMovePositionValue refreshes the parameter values for
                    // that time.
                    this.m_chart_IOSignal.ChartAreas[0].AxisX.ScaleView.Position = minDate + (TEMPTURNING_DATETIME_CONV_VALUE_SECOND * this.m_hScrollBar_ForChart.Value);

                    // 表示色のセットを行います。
                    CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref this.m_stMonParamGridDataList);

                    //Cursor
                    this.m_chart_BufferMemory.ChartAreas[0].CursorX.Position = maxTimeValue;

                    //各パラメータ値更新
                    GetMovePositionValue(maxTimeValue);

                    // タイムスタンプ表示
                    if (0 < this.m_chart_BufferMemory.ChartAreas[0].CursorX.Position)
                    {
                        // The label is set only when the cursor position is above 0, which holds
                        // once any sample has been read, because maxTimeValue stays 0 otherwise.
                        m_label_DateTimeDisp.Text = DateTime.FromOADate(this.m_chart_BufferMemory.ChartAreas[0].CursorX.Position).ToString(DATE_TIME_FORMAT);
                    }
                }
            }
            catch (System.Exception)
            {
                // エラーメッセージダイアログ表示
                ShowInfoMessage(GXW3StringID.JPN_UnitTool_ErrorMessage_00019);
            }

            // The method reports failure only through the message box; it returns nothing either
            // way.
            return;
        }

      

    }
}
