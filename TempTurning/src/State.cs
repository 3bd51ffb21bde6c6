/*
 * Parameter sets of the module, one class per control mode (0 standard, 1 heating-cooling, 2 heating-cooling
 * expanded, 3 mixed, 4 mixed expanded, 5 position-proportional, 6 position-proportional expanded; the _Q
 * classes are the same sets in Q mode). Each list entry is one parameter: a dictionary from the 0-based
 * channel to its definition. The constructor takes the channel count. Addresses are CH1's, as UnitDB lays
 * them out; X/Y addresses are offsets from the start I/O.
 */
using System.Collections.Generic;
using System.Linq;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning.DevCom;
using DEVICE = Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning.TempTurningHandller.TEMPTURNING_DEVICE_TYPE;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// Derived classes differ only in the heat-cool flag passed to the constructor; every list is
    /// built here from m_iCH and that flag.
    /// </summary>
    public class State
    {
        /// <summary>パラメータ定義</summary>
        public class Data
        {
            /// <summary>
            /// COMMFLG_CH for per-channel entries; only the mode bit uses COMMFLG_COMMON.
            /// </summary>
            public COMMON_FLAG commflg;
            public int category;
            /// <summary>
            /// Display text from the string table; MonRegistDlg also matches watch entries on it.
            /// </summary>
            public string szParamName;
            /// <summary>
            /// Only word parameters set it; it is the name looked up in UnitDB and, in Q mode, by
            /// the handler.
            /// </summary>
            public string szVariableName;
            public ENUM_PARAM_DATATYPE data_Type;
            public ENUM_CHART_TYPE chart_Type;
            public DEVICE deviceType;
            public ENUM_PROT_WAY protWay;
            /// <summary>
            /// Word parameters hold CH1's buffer memory address and bit parameters their X/Y
            /// offset; the channel's share is added when a watch entry is built.
            /// </summary>
            public double dAddress;
            public ENUM_ENG_UNIT engUnit;
            public ENUM_MIN_INC minInc;
            public ENUM_ACCESS_LEVEL access;
            /// <summary>
            /// Position-to-text map for bit parameters; word parameters leave it null.
            /// </summary>
            public Dictionary<int, string> Dictionary_ComboVal;
        }

        /// <summary>
        /// Channel count; PerCh makes keys 0 to m_iCH - 1, so 0 gives empty dictionaries and a
        /// negative count makes Enumerable.Range throw.
        /// </summary>
        private readonly int m_iCH;
        /// <summary>
        /// Chooses the heating and cooling outputs instead of the single MV in AddOutput.
        /// </summary>
        private readonly bool m_bHeatCool;
        private readonly StringTable m_stringTable;

        /// <summary>
        /// Protected, so a State exists only as one of the mode classes below.
        /// </summary>
        protected State(int iCH, bool bHeatCool)
        {
            m_iCH = iCH;
            m_bHeatCool = bHeatCool;
            m_stringTable = StringTable.CreateStringTable(this);
        }

        /// <summary>初期表示するモニタパラメータ</summary>
        public void GetDefaultParamList(ref List<Dictionary<int, Data>> list)
        {
            // Initial monitor order is PV, SV, the output(s), then Alarm1: four entries, or five
            // with heat-cool.
            list.Add(Word(2002001, "PV", ENUM_ACCESS_LEVEL.ACCESS_R));
            list.Add(Word(2002002, "SV", ENUM_ACCESS_LEVEL.ACCESS_RW));
            AddOutput(list);
            list.Add(Alarm(1));
        }

        /// <summary>モニタ登録できるパラメータ</summary>
        public void GetRegistDefaultDataList(ref List<Dictionary<int, Data>> list)
        {
            // The registrable set holds every default entry plus SVMonitor, Alarm2-4 and four
            // tuning parameters: 12 entries, or 13 with heat-cool.
            list.Add(Word(2002001, "PV", ENUM_ACCESS_LEVEL.ACCESS_R));
            list.Add(Word(2002002, "SV", ENUM_ACCESS_LEVEL.ACCESS_RW));
            list.Add(Word(2002003, "SVMonitor", ENUM_ACCESS_LEVEL.ACCESS_R));
            AddOutput(list);
            for (int no = 1; no <= 4; no++)
            {
                list.Add(Alarm(no));
            }
            // PBand is charted with the adjust-sensitivity plot way; ITime, DTime and ControlCycle
            // use seconds with resolution zero.
            list.Add(Word(2002026, "PBand", ENUM_ACCESS_LEVEL.ACCESS_RW, ENUM_PROT_WAY.PROT_WAY_ADJUST_SENSITIVITY));
            list.Add(Word(2002004, "ITime", ENUM_ACCESS_LEVEL.ACCESS_RW, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_SECOND, ENUM_MIN_INC.MIN_INC_ZERO));
            list.Add(Word(2002005, "DTime", ENUM_ACCESS_LEVEL.ACCESS_RW, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_SECOND, ENUM_MIN_INC.MIN_INC_ZERO));
            list.Add(Word(2002030, "ControlCycle", ENUM_ACCESS_LEVEL.ACCESS_RW, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_SECOND, ENUM_MIN_INC.MIN_INC_ZERO));
        }

        /// <summary>制御指令（Y: 指令、X: 状態）</summary>
        public void GetDefaultControlOrderList(ref List<Dictionary<int, Data>> list)
        {
            // Maps 0 and 1 to the two texts; used by the single common entry below.
            Dictionary<int, string> modes = Combo(2001013, 2001014);
            // One entry under key 0 whatever the channel count, since it is flagged common.
            list.Add(new Dictionary<int, Data> { { 0, Bit(2003001, DEVICE.TEMPTURNING_DEVICE_Y, 0x1, COMMON_FLAG.COMMFLG_COMMON, ENUM_ACCESS_LEVEL.ACCESS_RW, modes) } });
            // Combo is called inside the lambda, so each channel gets its own dictionary; every
            // channel also gets the same 0x4 offset, which MonRegistDlg raises by the channel
            // index.
            list.Add(PerCh(ch => Bit(2003002, DEVICE.TEMPTURNING_DEVICE_Y, 0x4, COMMON_FLAG.COMMFLG_CH, ENUM_ACCESS_LEVEL.ACCESS_RW, Combo(2001004, 2001005))));
            // Read-only X counterpart of the Y entry above, with the same offset and texts.
            list.Add(PerCh(ch => Bit(2003011, DEVICE.TEMPTURNING_DEVICE_X, 0x4, COMMON_FLAG.COMMFLG_CH, ENUM_ACCESS_LEVEL.ACCESS_R, Combo(2001004, 2001005))));
        }

        private void AddOutput(List<Dictionary<int, Data>> list)
        {
            if (m_bHeatCool)
            {
                list.Add(Word(2002067, "HeatMV", ENUM_ACCESS_LEVEL.ACCESS_R, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_PERCENT, ENUM_MIN_INC.MIN_INC_FIRST_PLACE));
                list.Add(Word(2002068, "CoolMV", ENUM_ACCESS_LEVEL.ACCESS_R, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_PERCENT, ENUM_MIN_INC.MIN_INC_FIRST_PLACE));
            }
            else
            {
                list.Add(Word(2002027, "MV", ENUM_ACCESS_LEVEL.ACCESS_R, ENUM_PROT_WAY.PROT_WAY_NORMAL, ENUM_ENG_UNIT.ENG_UNIT_PERCENT, ENUM_MIN_INC.MIN_INC_FIRST_PLACE));
            }
        }

        /// <summary>
        /// The text id follows the alarm number: Alarm(1) uses 2002012, Alarm(4) uses 2002015.
        /// </summary>
        private Dictionary<int, Data> Alarm(int no)
        {
            return Word(2002011 + no, "Alarm" + no, ENUM_ACCESS_LEVEL.ACCESS_RW, ENUM_PROT_WAY.PROT_WAY_ALARM);
        }

        /// <summary>CH毎のワードパラメータ（単位と分解能は既定で入力レンジに従う）</summary>
        private Dictionary<int, Data> Word(int nameId, string variable, ENUM_ACCESS_LEVEL access,
            ENUM_PROT_WAY protWay = ENUM_PROT_WAY.PROT_WAY_NORMAL,
            ENUM_ENG_UNIT engUnit = ENUM_ENG_UNIT.ENG_UNIT_INPUTRANGE, ENUM_MIN_INC minInc = ENUM_MIN_INC.MIN_INC_INPUTRANGE)
        {
            // The lambda ignores the channel, so each channel gets a separate but identical Data
            // holding CH1's address from UnitDB channel 0; the address is looked up again for
            // every channel.
            return PerCh(ch => new Data
            {
                commflg = COMMON_FLAG.COMMFLG_CH,
                szParamName = m_stringTable.GetString((GXW3StringID)nameId),
                szVariableName = variable,
                data_Type = ENUM_PARAM_DATATYPE.DATATYPE_WORD_SIGNED,
                chart_Type = ENUM_CHART_TYPE.BUFFERMEMORY,
                deviceType = DEVICE.TEMPTURNING_DEVICE_U,
                protWay = protWay,
                dAddress = UnitDB.CreateDB(0)().GetAddress(variable, 0),
                engUnit = engUnit,
                minInc = minInc,
                access = access
            });
        }

        private Data Bit(int nameId, DEVICE device, int offset, COMMON_FLAG commflg, ENUM_ACCESS_LEVEL access, Dictionary<int, string> combo)
        {
            // No variable name is set; the address field carries the X/Y offset, e.g. 0x4.
            return new Data
            {
                commflg = commflg,
                szParamName = m_stringTable.GetString((GXW3StringID)nameId),
                data_Type = ENUM_PARAM_DATATYPE.DATATYPE_BIT,
                chart_Type = ENUM_CHART_TYPE.IOSIGNAL,
                deviceType = device,
                protWay = ENUM_PROT_WAY.PROT_WAY_NORMAL,
                dAddress = offset,
                engUnit = ENUM_ENG_UNIT.ENG_UNIT_NONE,
                minInc = ENUM_MIN_INC.MIN_INC_ZERO,
                access = access,
                Dictionary_ComboVal = combo
            };
        }

        private Dictionary<int, string> Combo(params int[] textIds)
        {
            // Keys are positions in the argument list: Combo(2001004, 2001005) gives 0 for the
            // first text and 1 for the second.
            return Enumerable.Range(0, textIds.Length).ToDictionary(i => i, i => m_stringTable.GetString((GXW3StringID)textIds[i]));
        }

        private Dictionary<int, Data> PerCh(System.Func<int, Data> make)
        {
            // Calls make once per channel key, in order from 0 to m_iCH - 1.
            return Enumerable.Range(0, m_iCH).ToDictionary(ch => ch, make);
        }
    }

    /// <summary>
    /// Only HeatCool and HeatCoolEx pass true; the other standard-mode classes build identical
    /// lists.
    /// </summary>
    public class NormalState : State { public NormalState(int iCH) : base(iCH, false) { } }
    public class HeatCoolState : State { public HeatCoolState(int iCH) : base(iCH, true) { } }
    public class HeatCoolExState : State { public HeatCoolExState(int iCH) : base(iCH, true) { } }
    public class MixtureState : State { public MixtureState(int iCH) : base(iCH, false) { } }
    public class MixtureExState : State { public MixtureExState(int iCH) : base(iCH, false) { } }
    public class PositionState : State { public PositionState(int iCH) : base(iCH, false) { } }
    public class PositionExState : State { public PositionExState(int iCH) : base(iCH, false) { } }
    /// <summary>
    /// The Q classes pass the same flags as their standard counterparts, so they build the same
    /// lists.
    /// </summary>
    public class NormalState_Q : State { public NormalState_Q(int iCH) : base(iCH, false) { } }
    public class HeatCoolState_Q : State { public HeatCoolState_Q(int iCH) : base(iCH, true) { } }
    public class HeatCoolExState_Q : State { public HeatCoolExState_Q(int iCH) : base(iCH, true) { } }
    public class MixtureState_Q : State { public MixtureState_Q(int iCH) : base(iCH, false) { } }
    public class MixtureExState_Q : State { public MixtureExState_Q(int iCH) : base(iCH, false) { } }
    public class PositionState_Q : State { public PositionState_Q(int iCH) : base(iCH, false) { } }
    public class PositionExState_Q : State { public PositionExState_Q(int iCH) : base(iCH, false) { } }
}
