// Stand-in for the temperature control module on the PLC, as the host's communication layer reaches it: an
// in-memory module whose input (X) and output (Y) bits and buffer-memory words (U\G) hold what was written.
// Addresses are "X<hex>", "Y<hex>" (start I/O included), "U<startIO/16 hex>\G<dec>" and "U…\G<dec>.<bit hex>".
// The module answers the error-reset handshake of its I/O layout: Y(start+2) ON clears the error code (G0)
// and drops the error flag X(start+2).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController
{
    public class TempControlModule
    {
        private const int ERROR_FLAG_X = 2;
        private const int ERROR_RESET_Y = 2;
        private const int ERROR_CODE_G = 0;

        /// <summary>The module the host's communication layer is connected to.</summary>
        public static TempControlModule Current;

        private readonly Dictionary<int, ushort> m_words = new Dictionary<int, ushort>();
        private readonly HashSet<int> m_x = new HashSet<int>();
        private readonly HashSet<int> m_y = new HashSet<int>();

        public TempControlModule(uint properCode, ushort startIO, string unitName)
        {
            ProperCode = properCode;
            StartIO = startIO;
            UnitName = unitName;
        }

        public uint ProperCode { get; private set; }
        public ushort StartIO { get; private set; }
        public string UnitName { get; private set; }

        /// <summary>Buffer-memory word G[address].</summary>
        public ushort this[int address]
        {
            get { ushort v; m_words.TryGetValue(address, out v); return v; }
            set { m_words[address] = value; }
        }

        /// <summary>Input bit X(start + offset), set by the module itself.</summary>
        public void SetX(int offset, bool on)
        {
            if (on) m_x.Add(StartIO + offset); else m_x.Remove(StartIO + offset);
        }

        public bool GetY(int offset)
        {
            return m_y.Contains(StartIO + offset);
        }

        /// <summary>Reads one device; a bit reads as 0 or 1. False for an address the module does not have.</summary>
        public bool Read(string device, out ulong value, int words = 1)
        {
            value = 0;
            char kind; int addr; int bit;
            if (!Parse(device, out kind, out addr, out bit))
            {
                return false;
            }
            switch (kind)
            {
                case 'X': value = m_x.Contains(addr) ? 1UL : 0UL; break;
                case 'Y': value = m_y.Contains(addr) ? 1UL : 0UL; break;
                default:
                    if (bit >= 0)
                    {
                        value = (ulong)((this[addr] >> bit) & 1);
                    }
                    else
                    {
                        for (int i = words - 1; i >= 0; i--) value = (value << 16) | this[addr + i];
                    }
                    break;
            }
            return true;
        }

        /// <summary>Writes one device (X is the module's own and cannot be written).</summary>
        public bool Write(string device, ulong value, int words = 1)
        {
            char kind; int addr; int bit;
            if (!Parse(device, out kind, out addr, out bit) || kind == 'X')
            {
                return false;
            }
            if (kind == 'Y')
            {
                if (value != 0) m_y.Add(addr); else m_y.Remove(addr);
                if (addr == StartIO + ERROR_RESET_Y && value != 0)
                {
                    this[ERROR_CODE_G] = 0;
                    SetX(ERROR_FLAG_X, false);
                }
            }
            else if (bit >= 0)
            {
                this[addr] = (ushort)(value != 0 ? this[addr] | (1 << bit) : this[addr] & ~(1 << bit));
            }
            else
            {
                for (int i = 0; i < words; i++, value >>= 16) this[addr + i] = (ushort)value;
            }
            return true;
        }

        private bool Parse(string device, out char kind, out int addr, out int bit)
        {
            kind = device.Length > 1 ? device[0] : ' ';
            addr = 0;
            bit = -1;
            if (kind == 'X' || kind == 'Y')
            {
                return int.TryParse(device.Substring(1), NumberStyles.HexNumber, null, out addr)
                    && addr >= StartIO && addr < StartIO + 0x10;
            }
            int g = device.IndexOf("\\G");
            int unit;
            if (kind != 'U' || g < 0 || !int.TryParse(device.Substring(1, g - 1), NumberStyles.HexNumber, null, out unit)
                || unit != StartIO / 0x10)
            {
                return false;
            }
            string rest = device.Substring(g + 2);
            int dot = rest.IndexOf('.');
            if (dot >= 0)
            {
                if (!int.TryParse(rest.Substring(dot + 1), NumberStyles.HexNumber, null, out bit)) return false;
                rest = rest.Substring(0, dot);
            }
            return int.TryParse(rest, out addr);
        }
    }
}
