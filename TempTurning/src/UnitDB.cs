/*
 * Module database of the temperature control modules the dialog supports: their unit codes and the
 * buffer-memory layout. Each channel has a block of words (200 words apart in the module's own layout,
 * 32 apart in its Q-compatible layout); the error code, alarm code, control mode and sampling mode words
 * are common to all channels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// The constructor is private, so instances come only from the factory that CreateDB returns.
    /// Both the constructor and SetUnitModelFromCSV go through SetLayout, which keeps IsQUnit and
    /// every per-channel array in agreement.
    /// </summary>
    public class UnitDB
    {
        /// <summary>R60TCTRT2TT2, R60TCTRT2TT2BW, R60TCRT4, R60TCRT4BW, then the same in Q mode</summary>
        private const uint UNITCODE_FIRST = 0x60A0;
        /// <summary>
        /// Codes 0x60A0-0x60A3 use the module's own layout and 0x60A4-0x60A7 the Q layout. CreateDB
        /// treats any code at or above this value as Q, including codes above 0x60A7.
        /// </summary>
        private const uint UNITCODE_QMODE_FIRST = 0x60A4;
        /// <summary>
        /// Covers both modes: GetSupportCpus lists 0x60A0 through 0x60A7.
        /// </summary>
        private const int UNITCODE_COUNT = 8;
        private const string QMODE_SUFFIX = "(Q)";

        private const int CH_COUNT = 4;
        /// <summary>
        /// In the module's own layout, CH2's PV is at 401 + 200 = 601.
        /// </summary>
        private const int CH_STRIDE = 200;
        private const int CH_STRIDE_Q = 32;
        /// <summary>
        /// In the Q layout, CH1's InputRange is at word 100. With a 32-word stride, CH2's PV is at
        /// 100 + 1 + 32 = 133.
        /// </summary>
        private const int CH_BLOCK_Q = 100;

        /// <summary>変数名 → CH1のアドレス（モジュール自身のレイアウト）</summary>
        private static readonly Dictionary<string, double> s_chAddress = new Dictionary<string, double>
        {
            { "InputRange", 400 }, { "PV", 401 }, { "SV", 402 }, { "SVMonitor", 403 }, { "MV", 404 },
            { "Alarm1", 405 }, { "Alarm2", 406 }, { "Alarm3", 407 }, { "Alarm4", 408 },
            { "AlarmMode1", 409 }, { "AlarmMode2", 410 }, { "AlarmMode3", 411 }, { "AlarmMode4", 412 },
            { "PBand", 413 }, { "ITime", 414 }, { "DTime", 415 }, { "ControlCycle", 416 }, { "AlarmDeadZone", 417 },
            { "HeatMV", 418 }, { "CoolMV", 419 },
        };

        public bool IsQUnit;

        /// <summary>
        /// These four words sit at the same addresses, 0 to 3, in both layouts; SetLayout never
        /// changes them.
        /// </summary>
        public uint ErrorCode = 0;
        public uint AlarmCode = 1;
        public uint ControlMode = 2;
        public uint IntervalMode = 3;
        /// <summary>
        /// Each array has CH_COUNT entries and index 0 is CH1. SetLayout rebuilds them whenever the
        /// layout changes.
        /// </summary>
        public uint[] InputRange, TargetValSet, TargetValMonitor, ControlCycle, AlarmDeadZone;
        public uint[] AlarmMode1, AlarmMode2, AlarmMode3, AlarmMode4;

        private UnitDB(bool isQUnit)
        {
            SetLayout(isQUnit);
        }

        /// <summary>指定ユニットコードのDB生成関数</summary>
        public static Func<UnitDB> CreateDB(uint properCode)
        {
            // The returned function captures properCode and builds a new instance on each call.
            return () => new UnitDB(properCode >= UNITCODE_QMODE_FIRST);
        }

        /// <summary>サポート対象ユニットコード</summary>
        public static ST_GD2COMUIINTELLITOOL_UNITCODETYPE[] GetSupportCpus()
        {
            return Enumerable.Range(0, UNITCODE_COUNT)
                .Select(i => new ST_GD2COMUIINTELLITOOL_UNITCODETYPE { uiUnitCode = UNITCODE_FIRST + (uint)i }).ToArray();
        }

        /// <summary>バッファメモリのアドレス</summary>
        public string GetDeviceAddr(ushort startIO, uint addr)
        {
            // startIO / 0x10 is printed in hex, so start I/O 0x0020 with address 401 gives
            // "U2\G401".
            return string.Format("U{0:X}\\G{1:d}", startIO / 0x10, addr);
        }

        /// <summary>入出力信号のアドレス</summary>
        public string GetDeviceAddr(OPERATION_TYPE type, ushort startIO)
        {
            uint offset = (uint)type;
            return offset < 0x10 ? string.Format("X{0:X}", startIO + offset) : string.Format("Y{0:X}", startIO + offset - 0x10);
        }

        /// <summary>バッファメモリのビット（「ワード.ビット」の小数第1位がビット番号）</summary>
        public string GetDeviceAddr_Sepalate(ushort startIO, double addr)
        {
            // Ceiling before the integer cast absorbs floating error in either direction. For
            // 405.3 the fraction times 100 is slightly above 30, giving 31, 3.1 and then bit 3; a
            // fraction just under 30 gives 30 and also bit 3.
            int bit = (int)(Math.Ceiling((addr - Math.Floor(addr)) * 100) / 10);
            return string.Format("U{0:X}\\G{1:d}.{2:X}", startIO / 0x10, (int)addr, bit);
        }

        /// <summary>変数名とCH（0始まり）のアドレス</summary>
        public double GetAddress(string szVariableName, int iCH)
        {
            double addr = s_chAddress[szVariableName];
            // In the Q layout, subtracting InputRange's 400 turns the address into an offset
            // inside the channel's block. A name missing from s_chAddress makes the dictionary
            // lookup throw KeyNotFoundException.
            return IsQUnit ? CH_BLOCK_Q + (addr - s_chAddress["InputRange"]) + CH_STRIDE_Q * iCH : addr + CH_STRIDE * iCH;
        }

        /// <summary>CSVのユニット名のモデル（Qモード名は「(Q)」付き）</summary>
        public void SetUnitModelFromCSV(string unitName)
        {
            // Overrides the layout chosen from the unit code and rebuilds every per-channel array.
            SetLayout(unitName.EndsWith(QMODE_SUFFIX));
        }

        private void SetLayout(bool isQUnit)
        {
            // Must be set before the perCh calls, because GetAddress reads IsQUnit. The other way
            // round, the arrays would be built with the old layout.
            IsQUnit = isQUnit;
            // The cast to uint drops no fraction, because every address in s_chAddress is a whole
            // number.
            Func<string, uint[]> perCh = name => Enumerable.Range(0, CH_COUNT).Select(ch => (uint)GetAddress(name, ch)).ToArray();
            InputRange = perCh("InputRange");
            TargetValSet = perCh("SV");
            TargetValMonitor = perCh("SVMonitor");
            ControlCycle = perCh("ControlCycle");
            AlarmDeadZone = perCh("AlarmDeadZone");
            AlarmMode1 = perCh("AlarmMode1");
            AlarmMode2 = perCh("AlarmMode2");
            AlarmMode3 = perCh("AlarmMode3");
            AlarmMode4 = perCh("AlarmMode4");
        }
    }
}
