// Stand-in for the host's common operation controller of the unit tools (…UnitToolGroup.UnitToolCommonOperationController):
// the interface the dialogs call, its proxy and the unit-code record of the module-selection filter. The proxy
// talks to the in-memory module TempControlModule.Current: unit selection, start I/O and name, one-shot device
// read/write (open/run/close), the random-device monitor and the last error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController
{
    /// <summary>One unit code the module-selection dialog accepts.</summary>
    public struct ST_GD2COMUIINTELLITOOL_UNITCODETYPE
    {
        public uint uiUnitCode;
    }

    public interface IUnitToolCommonOperationController
    {
        bool Initialize();
        bool SetInitialParameter(ref int errCode);
        void SetTitle(string title);
        void SetCodeFilterAry(ST_GD2COMUIINTELLITOOL_UNITCODETYPE[] codes, bool filter);
        int DoModal();
        uint GetProperCode();
        ushort GetSlotNoIO();
        ushort GetStartIO();
        string GetUnitName();
        bool DeviceReadOpen(ref int errCode);
        bool DeviceWriteOpen(ref int errCode);
        bool DeviceReadClose(ref int errCode);
        bool DeviceWriteClose(ref int errCode);
        bool DeviceReadRun(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                           string bitAddr, string wordAddr, string dwordAddr, string qwordAddr,
                           ref ushort[] bit, ref ushort[] word, ref ulong[] dword, ref ulong[] qword, int option, ref int errCode);
        bool DeviceWriteRun(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                            string bitAddr, string wordAddr, string dwordAddr, string qwordAddr,
                            ushort[] bit, ushort[] word, ulong[] dword, ulong[] qword, ref int errCode);
        bool MMRandomDeviceCreate(ref int errCode);
        bool MMRandomDeviceCrtOpen(int cycleTime, ref int errCode);
        bool MMRandomDeviceStart(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                                 string bitList, string wordList, string dwordList, string qwordList, ref int errCode);
        bool MMRandomDeviceGetValue(ref ulong bitLen, ref ulong wordLen, ref ulong dwordLen, ref ulong qwordLen,
                                    ref ushort[] bit, ref ushort[] word, ref ulong[] dword, ref ulong[] qword, ref int readCnt);
        bool MMRandomDeviceStop(ref int errCode);
        bool MMRandomDeviceDeleteAll(ref int errCode);
        bool MMRandomDeviceCrtOpenClose(ref int errCode);
        bool MMRandomDeviceCreateClose(ref int errCode);
        bool GetLastError(ref uint errCode);
        void ShowNaviErrorMessage();
        bool NeoWhoAreYou(ref int turn, int macEx0Size, string macEx0, int inside, ref int level, ref int stNumber,
                          ref uint baseCode, int tableSize, ref uint turnCode, ref int turnNum);
        bool GetSystemMonitorDataOpenForX(ref int ret);
        bool GetSystemMonitorDataRunForX(int kind, int slot, int count, ref int readCnt, ref byte[] data, ref byte[] option, ref int ret);
        bool GetSystemMonitorDataCloseForX(ref int ret);
    }

    public class UnitToolCommonOperationControllerProxy : IUnitToolCommonOperationController, IDisposable
    {
        /// <summary>Error: device read or write while not open, or no such device on the module.</summary>
        private const uint ERR_DEVICE = 0x01800001;
        /// <summary>Error: random monitor used before it was created, opened and started.</summary>
        private const uint ERR_MONITOR = 0x01800002;
        /// <summary>Error: the selected module is not one the dialog supports.</summary>
        private const uint ERR_UNIT = 0x01800003;
        private const int SYSMON_XY_INFO = 5;
        private const int SYSMON_UNIT_ONLYCODE = 11;

        private TempControlModule m_module;
        private uint[] m_codeFilter;
        private bool m_readOpen, m_writeOpen, m_monCreated, m_monOpen, m_monStarted;
        private string[][] m_monDevices;
        private uint m_lastError;

        public bool Initialize()
        {
            m_module = TempControlModule.Current;
            return m_module != null;
        }

        public bool SetInitialParameter(ref int errCode)
        {
            errCode = 0;
            return true;
        }

        public void SetTitle(string title)
        {
        }

        public void SetCodeFilterAry(ST_GD2COMUIINTELLITOOL_UNITCODETYPE[] codes, bool filter)
        {
            m_codeFilter = filter ? codes.Select(c => c.uiUnitCode).ToArray() : null;
        }

        /// <summary>Selects the connected module: 1 (OK) when the filter accepts its code.</summary>
        public int DoModal()
        {
            if (m_codeFilter != null && !m_codeFilter.Contains(m_module.ProperCode))
            {
                m_lastError = ERR_UNIT;
                return 0;
            }
            return 1;
        }

        public uint GetProperCode() { return m_module.ProperCode; }
        public ushort GetSlotNoIO() { return (ushort)(m_module.StartIO / 0x10); }
        public ushort GetStartIO() { return m_module.StartIO; }
        public string GetUnitName() { return m_module.UnitName; }

        public bool DeviceReadOpen(ref int errCode) { return Open(ref m_readOpen, ref errCode); }
        public bool DeviceWriteOpen(ref int errCode) { return Open(ref m_writeOpen, ref errCode); }
        public bool DeviceReadClose(ref int errCode) { return Close(ref m_readOpen, ref errCode); }
        public bool DeviceWriteClose(ref int errCode) { return Close(ref m_writeOpen, ref errCode); }

        public bool DeviceReadRun(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                                  string bitAddr, string wordAddr, string dwordAddr, string qwordAddr,
                                  ref ushort[] bit, ref ushort[] word, ref ulong[] dword, ref ulong[] qword, int option, ref int errCode)
        {
            bool ok = m_readOpen
                && ReadAll(Split(bitAddr, bitLen), bit, 1) && ReadAll(Split(wordAddr, wordLen), word, 1)
                && ReadAll(Split(dwordAddr, dwordLen), dword, 2) && ReadAll(Split(qwordAddr, qwordLen), qword, 4);
            return Result(ok, ERR_DEVICE, ref errCode);
        }

        public bool DeviceWriteRun(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                                   string bitAddr, string wordAddr, string dwordAddr, string qwordAddr,
                                   ushort[] bit, ushort[] word, ulong[] dword, ulong[] qword, ref int errCode)
        {
            bool ok = m_writeOpen
                && WriteAll(Split(bitAddr, bitLen), bit, 1) && WriteAll(Split(wordAddr, wordLen), word, 1)
                && WriteAll(Split(dwordAddr, dwordLen), dword, 2) && WriteAll(Split(qwordAddr, qwordLen), qword, 4);
            return Result(ok, ERR_DEVICE, ref errCode);
        }

        public bool MMRandomDeviceCreate(ref int errCode)
        {
            m_monCreated = m_module != null;
            return Result(m_monCreated, ERR_MONITOR, ref errCode);
        }

        public bool MMRandomDeviceCrtOpen(int cycleTime, ref int errCode)
        {
            m_monOpen = m_monCreated;
            return Result(m_monOpen, ERR_MONITOR, ref errCode);
        }

        /// <summary>Registers the devices to monitor: each list holds its addresses, each one ended by a NUL.</summary>
        public bool MMRandomDeviceStart(ulong bitLen, ulong wordLen, ulong dwordLen, ulong qwordLen,
                                        string bitList, string wordList, string dwordList, string qwordList, ref int errCode)
        {
            m_monDevices = new[] { Split(bitList, bitLen), Split(wordList, wordLen), Split(dwordList, dwordLen), Split(qwordList, qwordLen) };
            m_monStarted = m_monOpen && m_monDevices.All(d => d != null);
            return Result(m_monStarted, ERR_MONITOR, ref errCode);
        }

        /// <summary>Current values of the registered devices, in the order they were registered.</summary>
        public bool MMRandomDeviceGetValue(ref ulong bitLen, ref ulong wordLen, ref ulong dwordLen, ref ulong qwordLen,
                                           ref ushort[] bit, ref ushort[] word, ref ulong[] dword, ref ulong[] qword, ref int readCnt)
        {
            int unused = 0;
            bool ok = m_monStarted
                && ReadAll(m_monDevices[0], bit, 1) && ReadAll(m_monDevices[1], word, 1)
                && ReadAll(m_monDevices[2], dword, 2) && ReadAll(m_monDevices[3], qword, 4);
            if (ok)
            {
                readCnt = m_monDevices.Sum(d => d.Length);
            }
            return Result(ok, ok || m_monStarted ? ERR_DEVICE : ERR_MONITOR, ref unused);
        }

        public bool MMRandomDeviceStop(ref int errCode)
        {
            m_monStarted = false;
            return true;
        }

        public bool MMRandomDeviceDeleteAll(ref int errCode)
        {
            m_monDevices = null;
            return true;
        }

        public bool MMRandomDeviceCrtOpenClose(ref int errCode)
        {
            m_monOpen = false;
            return true;
        }

        public bool MMRandomDeviceCreateClose(ref int errCode)
        {
            m_monCreated = false;
            return true;
        }

        public bool GetLastError(ref uint errCode)
        {
            errCode = m_lastError;
            return true;
        }

        public void ShowNaviErrorMessage()
        {
            Console.Error.WriteLine("controller error 0x{0:X8}", m_lastError);
        }

        /// <summary>Identifies the connected module: its unit code comes back in turnCode.</summary>
        public bool NeoWhoAreYou(ref int turn, int macEx0Size, string macEx0, int inside, ref int level, ref int stNumber,
                                 ref uint baseCode, int tableSize, ref uint turnCode, ref int turnNum)
        {
            turnCode = m_module.ProperCode;
            turnNum = 1;
            return true;
        }

        public bool GetSystemMonitorDataOpenForX(ref int ret)
        {
            return m_module != null;
        }

        /// <summary>System monitor of the base: the module's start I/O (XY_INFO) or its unit code (UNIT_ONLYCODE).</summary>
        public bool GetSystemMonitorDataRunForX(int kind, int slot, int count, ref int readCnt, ref byte[] data, ref byte[] option, ref int ret)
        {
            int value = kind == SYSMON_XY_INFO ? m_module.StartIO >> 4 : kind == SYSMON_UNIT_ONLYCODE ? (int)m_module.ProperCode : -1;
            if (value < 0)
            {
                return false;
            }
            data[0] = (byte)value;
            data[1] = (byte)(value >> 8);
            readCnt = 2;
            return true;
        }

        public bool GetSystemMonitorDataCloseForX(ref int ret)
        {
            return true;
        }

        public void Dispose()
        {
            m_module = null;
        }

        private bool Open(ref bool flag, ref int errCode)
        {
            flag = m_module != null;
            return Result(flag, ERR_DEVICE, ref errCode);
        }

        private bool Close(ref bool flag, ref int errCode)
        {
            bool ok = flag;
            flag = false;
            return Result(ok, ERR_DEVICE, ref errCode);
        }

        private bool Result(bool ok, uint error, ref int errCode)
        {
            if (!ok)
            {
                m_lastError = error;
            }
            errCode = ok ? 0 : (int)error;
            return ok;
        }

        /// <summary>The first count addresses of a NUL-separated list (null if the list holds fewer).</summary>
        private static string[] Split(string list, ulong count)
        {
            string[] addrs = (list ?? "").Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
            return (ulong)addrs.Length < count ? null : addrs.Take((int)count).ToArray();
        }

        private bool ReadAll(string[] addrs, ushort[] values, int words)
        {
            ulong[] wide = new ulong[values.Length];
            bool ok = ReadAll(addrs, wide, words);
            for (int i = 0; ok && i < addrs.Length; i++) values[i] = (ushort)wide[i];
            return ok;
        }

        private bool ReadAll(string[] addrs, ulong[] values, int words)
        {
            if (addrs == null || values.Length < addrs.Length)
            {
                return false;
            }
            for (int i = 0; i < addrs.Length; i++)
            {
                if (!m_module.Read(addrs[i], out values[i], words)) return false;
            }
            return true;
        }

        private bool WriteAll(string[] addrs, ushort[] values, int words)
        {
            return WriteAll(addrs, values.Select(v => (ulong)v).ToArray(), words);
        }

        private bool WriteAll(string[] addrs, ulong[] values, int words)
        {
            if (addrs == null || values.Length < addrs.Length)
            {
                return false;
            }
            for (int i = 0; i < addrs.Length; i++)
            {
                if (!m_module.Write(addrs[i], values[i], words)) return false;
            }
            return true;
        }
    }
}
