/*
 * Reads the tuning parameters from the controller and shows them in two grids: raw values in the
 * control-order grid, and scaled values with units in the monitor grid. MakeDeviceList builds one
 * address per row, sorted by data width, in a fixed row order. SetMonitorSettings reads the values
 * back and GetDeviceData hands them out to the rows using running per-width indexes, so both must
 * walk the rows in the same order. The load handler starts monitoring, shows the values, then
 * styles the grids: combo lists, read-only grey and monitor colours. The other methods re-grey
 * whole grids and release the timers on close.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Standard.Managed.Globalization;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning;
using C1.Win.C1FlexGrid;

// 計測調整（温度調節面内均熱均最大調整_GARLARIX）
namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public partial class TempTurningDlg : System.Windows.Forms.Form
    {       
        /// <summary>
        /// 終了
        /// </summary>
        private void Form_Close()
        {
            // Both timers are released here, including m_timer_Prot, although the load handler
            // only starts the monitor timer.
            m_timer_Monitor.Dispose();
            m_timer_Prot.Dispose();
        }

        /// <summary>
        /// 読込アドレスリスト生成
        /// </summary>
        /// <param name="BitaddrList">Bitアドレスリスト</param>
        /// <param name="WordaddrList">Wordアドレスリスト</param>
        /// <param name="DwordaddrList">Dwordアドレスリスト</param>
        /// <param name="QwordaddrList">Qwordアドレスリスト</param>
        public void MakeDeviceList(ref List<string> BitaddrList, ref List<string> WordaddrList,
            ref List<string> DwordaddrList, ref List<string> QwordaddrList)
        {
            m_handller.GetStartIO();

            string setstr = "";

            // The four counters are reset and then raised once per address added, so each ends
            // equal to the addresses of its width added in this call; the lists themselves are not
            // cleared, so their Count matches the counters only if they come in empty.
            m_handller.m_ulBitLength = 0;
            m_handller.m_ulWordLength = 0;
            m_handller.m_ulDwordLength = 0;
            m_handller.m_ulQwordLength = 0;

            // Control-order rows are listed first; SetMonitorSettings hands values out in the same
            // order, because values are matched to rows by running position within each width.
            foreach (GRID_DATA gridData in m_stCtrlOrderGridDataList)
            {
                setstr = m_handller.GetDeviceAddr(gridData.ParamData.DeviceType, (int)gridData.ParamData.dAddress);

                switch (gridData.ParamData.Data_Type)
                {
                    // All four word variants go to the word list; an unlisted data type adds no
                    // address and is not counted, and GetDeviceData skips the same types, so the
                    // positions stay aligned.
                    case ENUM_PARAM_DATATYPE.DATATYPE_BIT:              //ビット
                        BitaddrList.Add(setstr);
                        m_handller.m_ulBitLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SIGNED:      //ワード（符号付）
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_UNSIGNED:        //ワード（符号無し）
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT:        //ワード（符号無し）4bit分割
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SELECT_BIT:      //1ビット指定
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_DWORD_SIGNED:     //ダブルワード（符号付）
                        DwordaddrList.Add(setstr);
                        m_handller.m_ulDwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_DWORD_UNSIGNED:       //ダブルワード（符号無し）
                        DwordaddrList.Add(setstr);
                        m_handller.m_ulDwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_QWORD_SIGNED:     //クワッドワード（符号付）
                        QwordaddrList.Add(setstr);
                        m_handller.m_ulQwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_QWORD_UNSIGNED:       //クワッドワード（符号無し）
                        QwordaddrList.Add(setstr);
                        m_handller.m_ulQwordLength++;
                        break;
                    default:
                        break;
                }
            }

            // Monitor rows and then append-info rows follow the control-order rows, which is the
            // order of the three GetDeviceData calls.
            List<GRID_DATA> retList = new List<GRID_DATA>();
            retList.AddRange(m_stMonParamGridDataList);
            retList.AddRange(m_stAppendInfoDataList);

            foreach (GRID_DATA gridData in retList)
            {
                setstr = m_handller.GetDeviceAddr(gridData.ParamData.DeviceType, (int)gridData.ParamData.dAddress);

                switch (gridData.ParamData.Data_Type)
                {
                    case ENUM_PARAM_DATATYPE.DATATYPE_BIT:              //ビット
                        BitaddrList.Add(setstr);
                        m_handller.m_ulBitLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SIGNED:      //ワード（符号付）
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_UNSIGNED:        //ワード（符号無し）
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT:        //ワード（符号無し）4bit分割
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_WORD_SELECT_BIT:      //1ビット指定
                        WordaddrList.Add(setstr);
                        m_handller.m_ulWordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_DWORD_SIGNED:     //ダブルワード（符号付）
                        DwordaddrList.Add(setstr);
                        m_handller.m_ulDwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_DWORD_UNSIGNED:       //ダブルワード（符号無し）
                        DwordaddrList.Add(setstr);
                        m_handller.m_ulDwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_QWORD_SIGNED:     //クワッドワード（符号付）
                        QwordaddrList.Add(setstr);
                        m_handller.m_ulQwordLength++;
                        break;

                    case ENUM_PARAM_DATATYPE.DATATYPE_QWORD_UNSIGNED:       //クワッドワード（符号無し）
                        QwordaddrList.Add(setstr);
                        m_handller.m_ulQwordLength++;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// モニタ初期表示
        /// </summary>
        /// <returns>true：設定OK、false:設定NG</returns>
        private bool SetMonitorSettings()
        {
            List<UInt16> usBitValList = new List<UInt16>();
            List<UInt16> usWordValList = new List<UInt16>();
            List<UInt64> usDwordValList = new List<UInt64>();
            List<UInt64> usQwordValList = new List<UInt64>();

            // If the read fails, nothing has been written to either grid yet.
            if (!m_handller.ReadRandomDeviceData(ref usBitValList, ref usWordValList, ref usDwordValList, ref usQwordValList))
            {
                return false;
            }

            // The four counters are passed by ref through all three calls, so each list picks up
            // where the one before it stopped in each value list.
            int iBitIndexCount = 0;
            int iWordIndexCount = 0;
            int iDwordIndexCount = 0;
            int iQwordIndexCount = 0;

            // 取得データ反映
            GetDeviceData(usBitValList, usWordValList, usDwordValList, usQwordValList, ref iBitIndexCount, ref iWordIndexCount, ref iDwordIndexCount, ref iQwordIndexCount, ref m_stCtrlOrderGridDataList);
            GetDeviceData(usBitValList, usWordValList, usDwordValList, usQwordValList, ref iBitIndexCount, ref iWordIndexCount, ref iDwordIndexCount, ref iQwordIndexCount, ref m_stMonParamGridDataList);
            GetDeviceData(usBitValList, usWordValList, usDwordValList, usQwordValList, ref iBitIndexCount, ref iWordIndexCount, ref iDwordIndexCount, ref iQwordIndexCount, ref m_stAppendInfoDataList);
            //デバイスから取得した値を画面に設定
            foreach (GRID_DATA gridData in m_stCtrlOrderGridDataList)
            {
                // Control-order cells get the raw, unscaled value; CellStyleSetting later reads it
                // back as an integer key for combo rows.
                m_c1FlexGrid_ControlOrder.SetData(gridData.ParamData.iRowIndex, gridData.ParamData.iColIndex, gridData.ParamData.ParamValue);
            }
            foreach (GRID_DATA gridData in m_stMonParamGridDataList)
            {
                string strUnit = "";
                // Unit suffix for the monitor text; the temperature and count units come from the
                // string table, and none or unknown units add nothing.
                switch (gridData.ParamData.Data_EngUnit)
                {
                    case ENUM_ENG_UNIT.ENG_UNIT_MINUTES:
                        strUnit = "min";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_PERCENT:
                        strUnit = "%";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_SECOND:
                        strUnit = "s";
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_C:
                        strUnit = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000039);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TEMP_F:
                        strUnit = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000040);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_TIMES:
                        strUnit = m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2000043);
                        break;
                    case ENUM_ENG_UNIT.ENG_UNIT_NONE:
                        break;
                    default:
                        break;
                }

                // Base fixed-point format; the number of decimals is appended in the scaled branch
                // below.
                string dataFormat = "F";

                if (m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2002030) == gridData.ParamData.szParamName ||
                    m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2002069) == gridData.ParamData.szParamName ||
                    m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2002070) == gridData.ParamData.szParamName)
                {
                    // 区間設定を取得する。
                    short setVal = 0;
                    // For three parameters matched by their string-table names, the decimal
                    // precision comes from the controller's interval setting instead of the row
                    // definition. If that read fails the method returns false, and rows already
                    // written to the monitor grid keep their new text.
                    if (!m_handller.GetIntervalMode(ref setVal))
                    {
                        return false;
                    }

                    // 0 selects whole degrees and 1 selects one decimal; any other value keeps the
                    // row's existing precision. The change is written into the shared row data, so
                    // it stays for later uses of the row.
                    switch (setVal)
                    {
                        case 0:// 1℃
                            gridData.ParamData.Data_MinInc = ENUM_MIN_INC.MIN_INC_ZERO;
                            break;
                        case 1:// 0.1℃
                            gridData.ParamData.Data_MinInc = ENUM_MIN_INC.MIN_INC_FIRST_PLACE;
                            break;
                        default:
                            break;
                    }
                }

                string addVal;
                // The raw value is divided by 10 to the power of the precision's integer value and
                // printed with default formatting plus the unit.
                if (ENUM_MIN_INC.MIN_INC_ZERO == gridData.ParamData.Data_MinInc)
                {
                    addVal = (Convert.ToDouble(gridData.ParamData.ParamValue, NumberFormat.DefaultInfo) / Math.Pow(10, Convert.ToDouble(gridData.ParamData.Data_MinInc, NumberFormat.DefaultInfo))).ToString(NumberFormat.DefaultInfo) + strUnit;
                }
                else
                {
                    // The precision's integer value sets the decimals: for example, if it is 1,
                    // the format is "F1", and a raw 253 becomes 253 / 10 = 25.3, shown as "25.3"
                    // plus the unit.
                    dataFormat = dataFormat + ((int)gridData.ParamData.Data_MinInc).ToString();
                    addVal = ((Convert.ToDouble(gridData.ParamData.ParamValue, NumberFormat.DefaultInfo)) / Math.Pow(10, Convert.ToDouble(gridData.ParamData.Data_MinInc, NumberFormat.DefaultInfo))).ToString(dataFormat, NumberFormat.DefaultInfo) + strUnit;
                }
                // The monitor grid holds formatted text with units, not numbers.
                m_c1FlexGrid_MonStatus.SetData(gridData.ParamData.iRowIndex, gridData.ParamData.iColIndex, addVal);
            }
            return true;
        }

        /// <summary>
        /// 変換データ反映
        /// </summary>
        /// <param name="usBitValList"></param>
        /// <param name="usWordValList"></param>
        /// <param name="usDwordValList"></param>
        /// <param name="usQwordValList"></param>
        /// <param name="iBitIndexCount"></param>
        /// <param name="iWordIndexCount"></param>
        /// <param name="iDwordIndexCount"></param>
        /// <param name="iQwordIndexCount"></param>
        /// <param name="GridDataList"></param>
        private void GetDeviceData(List<UInt16> usBitValList, List<UInt16> usWordValList,
            List<UInt64> usDwordValList, List<UInt64> usQwordValList, ref int iBitIndexCount, ref int iWordIndexCount,
            ref int iDwordIndexCount, ref int iQwordIndexCount, ref List<GRID_DATA> GridDataList)
        {
            // index and tmpStr mark the current group of 4-bit-split rows that share one parameter
            // name, so later rows in the group read the first row's word.
            int index = 0;
            string tmpStr = "";
            //ビット
            foreach (GRID_DATA gridData in GridDataList)
            {
                // Bits are handed out in list order, the same order in which MakeDeviceList added
                // their addresses.
                if (ENUM_PARAM_DATATYPE.DATATYPE_BIT == gridData.ParamData.Data_Type)    //ビット
                {
                    gridData.ParamData.ParamValue = usBitValList[iBitIndexCount];
                    iBitIndexCount++;
                }
            }

            //Word
            foreach (GRID_DATA gridData in GridDataList)
            {
                if (ENUM_PARAM_DATATYPE.DATATYPE_WORD_SIGNED == gridData.ParamData.Data_Type)    //ワード（符号付）
                {
                    // The cast reads the 16 bits as signed, so 0xFFFF becomes -1.
                    gridData.ParamData.ParamValue = (Int16)usWordValList[iWordIndexCount];
                    iWordIndexCount++;
                }
                else if (ENUM_PARAM_DATATYPE.DATATYPE_WORD_UNSIGNED == gridData.ParamData.Data_Type)        //ワード（符号無し）
                {
                    gridData.ParamData.ParamValue = usWordValList[iWordIndexCount];
                    iWordIndexCount++;
                }
                else if (ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT == gridData.ParamData.Data_Type)     //ワード（符号無し）4bit分割
                {
                    //待機位置 - OK位置 - NG位置 - NG位置2の場合
                    if (gridData.ParamData.szParamName != tmpStr)
                    {
                        // Subtraction binds tighter than shift, so this is 1 << (iCH - 1). With
                        // iCH 3 the mask is 0x0004, and the result is 0 or 1.
                        UInt16 usMask = (UInt16)(1 << gridData.iCH - 1);
                        gridData.ParamData.ParamValue = (usWordValList[iWordIndexCount] & usMask) >> gridData.iCH - 1;

                        // 呼出コマンド発行CH選択
                        if (m_handller.GetIsQMode() && gridData.ParamData.szParamName == m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2002007))
                        {
                            // In Q mode this one parameter holds one bit per 4-bit channel field.
                            // With iCH 2 the mask is 1 << 4 = 0x0010, and shifting back gives 0 or
                            // 1.
                            usMask = (UInt16)(1 << ((gridData.iCH - 1) * 4));
                            gridData.ParamData.ParamValue = (usWordValList[iWordIndexCount] & usMask) >> (gridData.iCH - 1) * 4;
                        }

                        // Remembers this word's position and the parameter name, so the following
                        // rows with the same name take their bit from this same word.
                        index = iWordIndexCount;
                        tmpStr = gridData.ParamData.szParamName;
                    }
                    else
                    {
                        UInt16 usMask = (UInt16)(1 << gridData.iCH - 1);
                        // A row in a running group reads the group's first word at index, not the
                        // word at its own position.
                        gridData.ParamData.ParamValue = (usWordValList[index] & usMask) >> (gridData.iCH - 1);

                        // 呼出コマンド発行CH選択
                        if (m_handller.GetIsQMode() && gridData.ParamData.szParamName == m_stringTable.GetString((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)2002007))
                        {
                            usMask = (UInt16)(1 << ((gridData.iCH - 1) * 4));
                            gridData.ParamData.ParamValue = (usWordValList[iWordIndexCount] & usMask) >> (gridData.iCH - 1) * 4;
                        }
                    }
                    // The counter still moves once per row, because MakeDeviceList added one
                    // address for every row, including rows in a group.
                    iWordIndexCount++;
                }
                else if (ENUM_PARAM_DATATYPE.DATATYPE_WORD_SELECT_BIT == gridData.ParamData.Data_Type)      //1ビット指定
                {
                    // The bit number is the first decimal digit of the address. For example, for
                    // 200.3 the fraction times 100 is about 30, the ceiling gives 30 or 31, and
                    // dividing by 10 and truncating gives 3, so the mask is 0x0008.
                    UInt16 usBit = (UInt16)(Math.Ceiling((gridData.ParamData.dAddress - Math.Floor(gridData.ParamData.dAddress)) * 100) / 10);
                    UInt16 usMask = (UInt16)(1 << usBit);
                    gridData.ParamData.ParamValue = (usWordValList[iWordIndexCount] & usMask) >> usBit;
                    iWordIndexCount++;
                }
            }
            //DWord
            foreach (GRID_DATA gridData in GridDataList)
            {
                if (ENUM_PARAM_DATATYPE.DATATYPE_DWORD_SIGNED == gridData.ParamData.Data_Type)   //ダブルワード（符号付）
                {
                    // The cast keeps the low 32 bits as signed, so 0xFFFFFFFF becomes -1.
                    gridData.ParamData.ParamValue = (Int32)usDwordValList[iDwordIndexCount];
                    iDwordIndexCount++;
                }
                else if (ENUM_PARAM_DATATYPE.DATATYPE_DWORD_UNSIGNED == gridData.ParamData.Data_Type)    //ダブルワード（符号付無し）
                {
                    gridData.ParamData.ParamValue = usDwordValList[iDwordIndexCount];
                    iDwordIndexCount++;
                }
            }
            //QWord
            foreach (GRID_DATA gridData in GridDataList)
            {
                if (ENUM_PARAM_DATATYPE.DATATYPE_QWORD_SIGNED == gridData.ParamData.Data_Type)           //クワッドワード（符号付）
                {
                    // The cast reads the 64 bits as signed, so all ones becomes -1.
                    gridData.ParamData.ParamValue = (Int64)usQwordValList[iQwordIndexCount];
                    iQwordIndexCount++;
                }
                else if (ENUM_PARAM_DATATYPE.DATATYPE_QWORD_UNSIGNED == gridData.ParamData.Data_Type)    //クワッドワード（符号無し）
                {
                    gridData.ParamData.ParamValue = (UInt64)usQwordValList[iQwordIndexCount];
                    iQwordIndexCount++;
                }
            }
        }

        /// <summary>
        /// ダイアログロード
        /// </summary>
        private void TempTurningDlg_Load(object sender, EventArgs e)
        {
            // If monitoring cannot start, a message is shown and the dialog closes before any grid
            // is filled.
            if (!m_handller.StartMonitor(this))
            {
                ShowInfoMessage((Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID)3000001);
                ErrorClose();
                return;
            }

            // The menu starts in the "stopped" state: stop is checked and start is unchecked.
            MenuItem_ProtStart.CheckState = CheckState.Unchecked;
            MenuItem_ProtStop.CheckState = CheckState.Checked;

            //モニタ値初期表示
            if(!SetMonitorSettings())
            {
                //モニタタイマー停止
                StopTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR);
                // The monitor timer is stopped before closing, so it does not keep running while
                // the dialog shuts down.
                ErrorClose();
                return;
            }

            // Styling runs only after the values are in the cells, because combo setup reads each
            // cell's current value to find its initial label.
            CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, ref m_stMonParamGridDataList);
            CellStyleSetting(ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER, ref m_stCtrlOrderGridDataList);
            //モニタタイマー開始
            StartTimer(ENUM_ID_TIMER_KIND.ID_TIMER_MONITOR, TEMPTURNING_MONITORTIMER_VAL);
        }

        /// <summary>
        /// コンボボックスを設定する
        /// </summary>
        /// <param name="Gridkind"></param>
        /// <param name="GridDataList"></param>
        private void CellStyleSetting(ENUM_TARGET_GRID_KIND Gridkind, ref List<GRID_DATA> GridDataList)
        {
            // The monitor grid greys from column 0; the control-order grid starts at column 1, so
            // its column 0 keeps its own style.
            C1FlexGrid c1FlexGrid;
            int CommBtnCol = 0;

            if (Gridkind == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
            {
                c1FlexGrid = m_c1FlexGrid_MonStatus;
            }
            else
            {
                c1FlexGrid = m_c1FlexGrid_ControlOrder;
                CommBtnCol = 1;
            }

            for (int i = 0; i < GridDataList.Count; i++)
            {
                int iRow = GridDataList[i].ParamData.iRowIndex;

                //IOの場合はここで結合
                if (c1FlexGrid == m_c1FlexGrid_ControlOrder)
                {
                    // Rows that hold one value for all channels (common flag) are merged from column 1
                    // to the last column into one cell.
                    if (GridDataList[i].ParamData.CHCommflg == DevCom.COMMON_FLAG.COMMFLG_COMMON)
                    {
                        CellRange ioOrder = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, 1, GridDataList[i].ParamData.iRowIndex, c1FlexGrid.Cols.Count - 1);
                        c1FlexGrid.MergedRanges.Add(ioOrder);
                    }
                }

                // コンボボックス設定
                if (null != GridDataList[i].ParamData.Dictionary_ComboVal)
                {
                    // Combo labels are joined with "|", the item separator of a FlexGrid
                    // ComboList. For example, labels "Off" and "On" become "Off|On".
                    string strVal = "";
                    bool boundFLG = false;

                    foreach (KeyValuePair<int, String> item in GridDataList[i].ParamData.Dictionary_ComboVal)
                    {
                        if (!String.IsNullOrEmpty(strVal))
                        {
                            strVal += "|";
                        }
                        strVal += item.Value;

                        // 初期値表示
                        if (false == boundFLG)
                        {
                            // The first entry whose key equals the cell's integer value replaces
                            // the cell's contents with that label. If no key matches, the cell
                            // keeps its value.
                            if (item.Key == Convert.ToInt32(c1FlexGrid[GridDataList[i].ParamData.iRowIndex, GridDataList[i].ParamData.iColIndex]))
                            {
                                c1FlexGrid.SetData(GridDataList[i].ParamData.iRowIndex, GridDataList[i].ParamData.iColIndex, item.Value);
                                boundFLG = true;
                            }
                        }
                    }

                    // Each row gets its own named style, "Combo" plus the row index, which is
                    // applied to the whole row.
                    c1FlexGrid.Styles.Add("Combo" + iRow.ToString());
                    c1FlexGrid.Styles["Combo" + iRow.ToString()].ComboList = strVal;

                    c1FlexGrid.Rows[iRow].Style = c1FlexGrid.Styles["Combo" + iRow.ToString()];
                }

                //読取専用は灰色
                if (ENUM_ACCESS_LEVEL.ACCESS_R == GridDataList[i].ParamData.Data_Access)
                {
                    // For a read-only row, the columns from CommBtnCol to the last are grey and
                    // the whole row is locked against editing.
                    c1FlexGrid.Styles.Add("MaskStyle" + iRow.ToString()).BackColor =
                        SystemColors.ControlDark;
                    CellRange cRange = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, CommBtnCol, GridDataList[i].ParamData.iRowIndex, c1FlexGrid.Cols.Count - 1);

                    c1FlexGrid.Rows[GridDataList[i].ParamData.iRowIndex].AllowEditing = false;
                    cRange.Style = c1FlexGrid.Styles["MaskStyle" + iRow.ToString()];

                    // In the monitor grid, column 0 is set back to white, and column 1 gets white
                    // with the row's monitor colour as text colour. Only columns 2 and up stay
                    // grey.
                    if (Gridkind == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
                    {
                        c1FlexGrid.Styles.Add("ParamNameMaskStyle" + iRow.ToString()).BackColor =
                        SystemColors.Window;
                        CellRange cParamNameRange = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, 0, GridDataList[i].ParamData.iRowIndex, 0);

                        cParamNameRange.Style = c1FlexGrid.Styles["ParamNameMaskStyle" + iRow.ToString()];

                        CellStyle monColorMaskStyle = c1FlexGrid.Styles.Add("MonColorMaskStyle" + iRow.ToString());
                        monColorMaskStyle.BackColor =
                        SystemColors.Window;
                        monColorMaskStyle.ForeColor = GridDataList[i].ParamData.monitorColor;

                        CellRange cRangeColor = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, 1, GridDataList[i].ParamData.iRowIndex, 1);

                        cRangeColor.Style = c1FlexGrid.Styles["MonColorMaskStyle" + iRow.ToString()];
                    }
                }
                //読取専用以外は白色
                else
                {
                    // For a writable row, the same columns are white and the row is editable;
                    // monitor rows also get their colour in column 1.
                    c1FlexGrid.Styles.Add("NonMaskStyle" + iRow.ToString()).BackColor =
                        SystemColors.Window;
                    CellRange cRange = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, CommBtnCol, GridDataList[i].ParamData.iRowIndex, c1FlexGrid.Cols.Count - 1);

                    c1FlexGrid.Rows[GridDataList[i].ParamData.iRowIndex].AllowEditing = true;
                    cRange.Style = c1FlexGrid.Styles["NonMaskStyle" + iRow.ToString()];

                    if (Gridkind == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
                    {
                        CellStyle monColorNonMaskStyle = c1FlexGrid.Styles.Add("MonColorNonMaskStyle" + iRow.ToString());
                        monColorNonMaskStyle.BackColor =
                        SystemColors.Window;
                        monColorNonMaskStyle.ForeColor = GridDataList[i].ParamData.monitorColor;

                        CellRange cRangeColor = c1FlexGrid.GetCellRange(GridDataList[i].ParamData.iRowIndex, 1, GridDataList[i].ParamData.iRowIndex, 1);

                        cRangeColor.Style = c1FlexGrid.Styles["MonColorNonMaskStyle" + iRow.ToString()];
                    }
                }
            }
        }

        /// <summary>
        /// モニタパラメタグリッドのマスク設定
        /// </summary>
        /// <param name="bAllStatesUpdate"></param>
        private void CellStyleSettingMonParamGridMask(bool bAllStatesUpdate = false)
        {
            // Greys only the last column of every monitor row and locks the row, whatever its
            // access level. The style names are the same ones CellStyleSetting uses.
            for (int i = 0; i < m_stMonParamGridDataList.Count; i++)
            {
                int iRow = m_stMonParamGridDataList[i].ParamData.iRowIndex;

                m_c1FlexGrid_MonStatus.Styles.Add("MaskStyle" + iRow.ToString()).BackColor =
                    SystemColors.ControlDark;
                CellRange cRange = m_c1FlexGrid_MonStatus.GetCellRange(iRow, m_c1FlexGrid_MonStatus.Cols.Count - 1, iRow, m_c1FlexGrid_MonStatus.Cols.Count - 1);

                m_c1FlexGrid_MonStatus.Rows[iRow].AllowEditing = false;
                cRange.Style = m_c1FlexGrid_MonStatus.Styles["MaskStyle" + iRow.ToString()];

                // When set, column 0 is also reset to white and column 1 to white with the row's
                // monitor colour, as CellStyleSetting does for read-only rows.
                if (bAllStatesUpdate)
                {
                    m_c1FlexGrid_MonStatus.Styles.Add("ParamNameMaskStyle" + iRow.ToString()).BackColor =
                    SystemColors.Window;
                    CellRange cParamNameRange = m_c1FlexGrid_MonStatus.GetCellRange(iRow, 0, iRow, 0);

                    cParamNameRange.Style = m_c1FlexGrid_MonStatus.Styles["ParamNameMaskStyle" + iRow.ToString()];

                    CellStyle monColorMaskStyle = m_c1FlexGrid_MonStatus.Styles.Add("MonColorMaskStyle" + iRow.ToString());
                    monColorMaskStyle.BackColor =
                    SystemColors.Window;
                    monColorMaskStyle.ForeColor = m_stMonParamGridDataList[i].ParamData.monitorColor;

                    CellRange cRangeColor = m_c1FlexGrid_MonStatus.GetCellRange(iRow, 1, iRow, 1);

                    cRangeColor.Style = m_c1FlexGrid_MonStatus.Styles["MonColorMaskStyle" + iRow.ToString()];
                }
            }
        }

        /// <summary>
        /// 制御実行順序グリッドのマスク設定
        /// </summary>
        private void CellStyleSettingCtrlOrderGridMask()
        {
            // Greys columns 1 to the last and locks every control-order row, whatever its access
            // level, leaving column 0 untouched.
            for (int i = 0; i < m_stCtrlOrderGridDataList.Count; i++)
            {
                int iRow = m_stCtrlOrderGridDataList[i].ParamData.iRowIndex;

                m_c1FlexGrid_ControlOrder.Styles.Add("MaskStyle" + iRow.ToString()).BackColor =
                    SystemColors.ControlDark;
                CellRange cRange = m_c1FlexGrid_ControlOrder.GetCellRange(iRow, 1, iRow, m_c1FlexGrid_ControlOrder.Cols.Count - 1);

                m_c1FlexGrid_ControlOrder.Rows[iRow].AllowEditing = false;
                cRange.Style = m_c1FlexGrid_ControlOrder.Styles["MaskStyle" + iRow.ToString()];
            }
        }
    }

}
