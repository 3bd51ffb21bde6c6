/*
 * Monitor registration dialog: lists every parameter of the current control mode per channel, checked when
 * it is in the watch list. OK gives the new watch list in list order: entries kept as they were, new ones
 * built like the dialog builds its monitor rows, each with its row (index + 2) and value column.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mileria.GXW3.Resource.StringTable.Managed;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// The checklist and m_items are filled together in the constructor, so item i of the list box
    /// and m_items[i] describe the same channel and parameter.
    /// </summary>
    public class MonRegistDlg : Form
    {
        /// <summary>
        /// Default monitor colours, taken by position in the new watch list; an entry at index 8 or
        /// beyond that has no colour keeps an empty one.
        /// </summary>
        private static readonly Color[] s_colors = { Color.Blue, Color.Red, Color.LightGreen, Color.Orange, Color.Yellow, Color.Pink, Color.LightBlue, Color.Purple };

        private readonly TempTurningHandller m_handller;
        private readonly TempTurningDlg m_parent;
        private readonly CheckedListBox m_checkedListBox_Param = new CheckedListBox();
        /// <summary>
        /// Key is the 0-based channel; watch entries use the 1-based number, hence the +1 in Find
        /// and MakeGridData.
        /// </summary>
        private readonly List<KeyValuePair<int, State.Data>> m_items = new List<KeyValuePair<int, State.Data>>();
        /// <summary>
        /// Replaced by SetMonParamDataList and, on OK, by MakeList; Cancel leaves it as set.
        /// </summary>
        private List<GRID_DATA> m_monParamDataList = new List<GRID_DATA>();

        public MonRegistDlg(ref TempTurningHandller handller, TempTurningDlg parent)
        {
            m_handller = handller;
            m_parent = parent;
            StringTable stringTable = StringTable.CreateStringTable(this);
            Text = stringTable.GetString((GXW3StringID)2030000);
            ClientSize = new Size(320, 400);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            m_checkedListBox_Param.Location = new Point(8, 8);
            m_checkedListBox_Param.Size = new Size(304, 350);
            m_checkedListBox_Param.CheckOnClick = true;
            Button ok = new Button { Text = stringTable.GetString((GXW3StringID)2000031), DialogResult = DialogResult.OK, Location = new Point(150, 366) };
            Button cancel = new Button { Text = stringTable.GetString((GXW3StringID)2000032), DialogResult = DialogResult.Cancel, Location = new Point(234, 366) };
            ok.Click += (s, e) => MakeList();
            Controls.AddRange(new Control[] { m_checkedListBox_Param, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            List<Dictionary<int, State.Data>> regist = new List<Dictionary<int, State.Data>>();
            // parent.m_iCH is the channel count handed to the State, so every parameter yields one
            // entry per channel.
            CreateState(parent.m_controlMode, handller.GetIsQMode(), parent.m_iCH).GetRegistDefaultDataList(ref regist);
            // Flattening keeps parameter order with the channels inside each, e.g. with two
            // channels: CH1 PV, CH2 PV, CH1 SV, CH2 SV; the channel tag is joined straight to the
            // name.
            foreach (KeyValuePair<int, State.Data> item in regist.SelectMany(d => d))
            {
                m_items.Add(item);
                m_checkedListBox_Param.Items.Add("CH" + (item.Key + 1) + item.Value.szParamName);
            }
        }

        public void SetMonParamDataList(List<GRID_DATA> list)
        {
            // Stores the caller's list itself, not a copy; entries kept on OK are these same
            // objects and get their row, column and colour changed in place.
            m_monParamDataList = list;
            for (int i = 0; i < m_items.Count; i++)
            {
                m_checkedListBox_Param.SetItemChecked(i, Find(m_items[i]) != null);
            }
        }

        public List<GRID_DATA> GetMonParamDataList()
        {
            return m_monParamDataList;
        }

        private GRID_DATA Find(KeyValuePair<int, State.Data> item)
        {
            // Matches on the 1-based channel and the display name; the first hit wins, so a
            // duplicate after it is never checked or kept.
            return m_monParamDataList.FirstOrDefault(g => g.iCH == item.Key + 1 && g.ParamData.szParamName == item.Value.szParamName);
        }

        private void MakeList()
        {
            List<GRID_DATA> list = new List<GRID_DATA>();
            for (int i = 0; i < m_items.Count; i++)
            {
                if (m_checkedListBox_Param.GetItemChecked(i))
                {
                    // A checked parameter reuses its existing entry, keeping its colour and
                    // settings; only parameters not yet watched are built new.
                    list.Add(Find(m_items[i]) ?? MakeGridData(m_items[i]));
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Rows are renumbered from 2 in list order, all in value column 2; e.g. the third
                // entry goes to row 4.
                list[i].ParamData.iRowIndex = i + 2;
                list[i].ParamData.iColIndex = 2;
                // Only empty colours are filled, so a kept entry keeps its colour even when its
                // position changes; a new third entry gets LightGreen.
                if (list[i].ParamData.monitorColor.IsEmpty && i < s_colors.Length)
                {
                    list[i].ParamData.monitorColor = s_colors[i];
                }
            }
            m_monParamDataList = list;
        }

        private GRID_DATA MakeGridData(KeyValuePair<int, State.Data> item)
        {
            State.Data data = item.Value;
            GRID_DATA grid = new GRID_DATA();
            grid.iCH = item.Key + 1;
            grid.ParamData.CHCommflg = data.commflg;
            grid.ParamData.Param_Category = data.category;
            grid.ParamData.szParamName = data.szParamName;
            grid.ParamData.Data_Type = data.data_Type;
            grid.ParamData.chart_Type = data.chart_Type;
            grid.ParamData.DeviceType = data.deviceType;
            grid.ParamData.ProtWay = data.protWay;
            grid.ParamData.Dispgraph = true;
            // X and Y bit addresses advance by one per channel: offset 0x4 on CH3 (key 2) becomes
            // 6.
            if (data.deviceType != TempTurningHandller.TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U)
            {
                grid.ParamData.dAddress = data.dAddress + item.Key;
            }
            else if (m_handller.GetIsQMode())
            {
                // In Q mode, U addresses come from the handler by variable name and 0-based
                // channel.
                grid.ParamData.dAddress = m_handller.GetParamAddressQ(data.szVariableName, item.Key);
            }
            else
            {
                // Otherwise separate-bit words share one address for every channel, and other
                // words step 200 per channel: base 100 on CH3 becomes 500.
                grid.ParamData.dAddress = data.data_Type == ENUM_PARAM_DATATYPE.DATATYPE_WORD_SEPALATE_BIT ? data.dAddress : data.dAddress + item.Key * 200;
            }
            // Input-range unit and resolution are replaced with the parent's per-channel values,
            // indexed by the 0-based key.
            grid.ParamData.Data_EngUnit = data.engUnit == ENUM_ENG_UNIT.ENG_UNIT_INPUTRANGE ? m_parent.m_engUnit_CHList[item.Key] : data.engUnit;
            grid.ParamData.Data_MinInc = data.minInc == ENUM_MIN_INC.MIN_INC_INPUTRANGE ? m_parent.m_minInc_CHList[item.Key] : data.minInc;
            grid.ParamData.Data_Access = data.access;
            grid.ParamData.Dictionary_ComboVal = data.Dictionary_ComboVal;
            return grid;
        }

        private static State CreateState(short controlMode, bool bQMode, int iCH)
        {
            // Modes 1 to 6 select their own set; any other value, 0 included, gives the standard
            // set.
            switch (controlMode)
            {
                case 1: return bQMode ? (State)new HeatCoolState_Q(iCH) : new HeatCoolState(iCH);
                case 2: return bQMode ? (State)new HeatCoolExState_Q(iCH) : new HeatCoolExState(iCH);
                case 3: return bQMode ? (State)new MixtureState_Q(iCH) : new MixtureState(iCH);
                case 4: return bQMode ? (State)new MixtureExState_Q(iCH) : new MixtureExState(iCH);
                case 5: return bQMode ? (State)new PositionState_Q(iCH) : new PositionState(iCH);
                case 6: return bQMode ? (State)new PositionExState_Q(iCH) : new PositionExState(iCH);
                default: return bQMode ? (State)new NormalState_Q(iCH) : new NormalState(iCH);
            }
        }
    }
}
