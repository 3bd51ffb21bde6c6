/*
 * Stand-in for the FPGA-based intelligent function module on the PLC base, as the native client
 * layer (NativeClient.cs) reaches it. Per I/O number it keeps the system area (0x800..0x7a2f), the
 * buffer memory, its logger memory, trigger settings, comment blocks and its input bits to the CPU,
 * and it runs the command in 0x801 when state 1 is written to 0x800: result to 0x802, answers to
 * 0x804.. or the window at 0x900, then state 3. It answers with what was written to it or what the
 * command worked out from that. One module sits at I/O number 0x0000, the program's default start
 * I/O number; Mount puts a fresh one at another number (tests).
 */
using System.Collections.Generic;

namespace Stubs.Module
{
    public sealed unsafe class SimulatedModule
    {
        private const int AreaStart = 0x800;
        private const int AreaEnd = 0x7a30;
        private const int State = 0x800, Command = 0x801, Result = 0x802, Param = 0x804, Window = 0x900;
        private const int UnitInfo = 0x5a00, Region1 = 0x2a00, SimSetting = 0x1900;
        private const ushort ResultUnknownCommand = 1, ResultRefused = 2, ResultBadBlock = 3;

        private static readonly Dictionary<int, SimulatedModule> mModules = new Dictionary<int, SimulatedModule>();

        /// <summary>System area by absolute address; unit info at 0x5a00 (version 2.3, tool ID in words 14/15).</summary>
        public readonly ushort[] SystemArea = new ushort[AreaEnd];
        /// <summary>Buffer memory: 0x7b trigger status, 0x3ac2 logging status (b12..b15: 0 stopped, 1 running, 2 paused), 0x3ac3 interval.</summary>
        public readonly ushort[] BufferMemory = new ushort[0x4000];
        /// <summary>Inputs X(io)0..X(io)F to the CPU; X(io)4 is "FPGA running".</summary>
        public readonly uint[] Inputs = new uint[16];
        /// <summary>Comment blocks as stored by command 0x51: [words, block No, CRC low, CRC high, data...].</summary>
        public readonly List<ushort[]> CommentBlocks = new List<ushort[]>();
        public bool PasswordSet;

        private readonly ushort[] mLogger = new ushort[0x20000];
        private readonly ushort[] mTrigger = new ushort[20];
        private readonly ushort[] mCounterKinds = new ushort[8];
        private int mCommentCursor;

        static SimulatedModule()
        {
            Mount(0x0000);
        }

        private SimulatedModule()
        {
            SystemArea[UnitInfo] = 2;
            SystemArea[UnitInfo + 1] = 3;
            BufferMemory[0x3ac2] = 0x2000;  // sequence logging set up by the CPU, paused
        }

        /// <summary>Puts a fresh module at the I/O number and returns it.</summary>
        public static SimulatedModule Mount(int lIONumber)
        {
            lock (mModules)
            {
                return mModules[lIONumber] = new SimulatedModule();
            }
        }

        /// <summary>The module at the I/O number, or null when none is mounted there.</summary>
        public static SimulatedModule At(int lIONumber)
        {
            lock (mModules)
            {
                SimulatedModule module;
                return mModules.TryGetValue(lIONumber, out module) ? module : null;
            }
        }

        internal int ReadSystemArea(int address, int count, ushort* data)
        {
            if ((address < AreaStart) || (count < 0) || (count > 960) || (address + count > AreaEnd))
            {
                return 0;
            }
            lock (this)
            {
                for (int i = 0; i < count; i++)
                {
                    data[i] = SystemArea[address + i];
                }
            }
            return 1;
        }

        internal int WriteSystemArea(int address, int count, ushort* data)
        {
            if ((address < AreaStart) || (count < 0) || (count > 960) || (address + count > AreaEnd))
            {
                return 0;
            }
            lock (this)
            {
                for (int i = 0; i < count; i++)
                {
                    SystemArea[address + i] = data[i];
                }
                if ((address <= State) && (State < address + count) && (1 == SystemArea[State]))
                {
                    SystemArea[Result] = Run(SystemArea[Command]);
                    SystemArea[State] = 3;
                }
            }
            return 1;
        }

        internal int ReadBufferMemory(int count, int* addresses, ushort* data)
        {
            lock (this)
            {
                for (int i = 0; i < count; i++)
                {
                    if ((addresses[i] < 0) || (addresses[i] >= BufferMemory.Length))
                    {
                        return 0;
                    }
                    data[i] = BufferMemory[addresses[i]];
                }
            }
            return 1;
        }

        internal int ReadInputs(int first, int count, uint* data)
        {
            if ((count < 0) || (first + count > Inputs.Length))
            {
                return 0;
            }
            lock (this)
            {
                for (int i = 0; i < count; i++)
                {
                    data[i] = Inputs[first + i];
                }
            }
            return 1;
        }

        /// <summary>Runs one mailbox command and gives the result word.</summary>
        private ushort Run(int command)
        {
            ushort[] area = SystemArea;
            switch (command)
            {
                case 0x01: // start FPGA
                    area[UnitInfo + 2] |= 0x10;
                    Inputs[4] = 1;
                    return 0;
                case 0x02: // stop FPGA
                    area[UnitInfo + 2] &= unchecked((ushort) ~0x10);
                    Inputs[4] = 0;
                    return 0;
                case 0x04: // simulation run: no FPGA logic here, the logger records the applied settings
                    System.Array.Clear(mLogger, 0, mLogger.Length);
                    System.Array.Copy(area, SimSetting, mLogger, 0, Region1 - SimSetting);
                    return 0;
                case 0x05: // logger data: lines [0x804, +0x805) of 0x40 words to the window
                    int first = area[Param] * 0x40, words = area[Param + 1] * 0x40;
                    if ((words > 0x1000) || (first + words > mLogger.Length))
                    {
                        return ResultBadBlock;
                    }
                    System.Array.Copy(mLogger, first, area, Window, words);
                    return 0;
                case 0x10: // password set?
                    area[Param] = (ushort) (PasswordSet ? 1 : 0);
                    return 0;
                case 0x20: // FPGA setting: the image stays in place; the counters' kinds follow its registers
                    SetCounterKinds();
                    return 0;
                case 0x21: // simulation settings stay at 0x1900
                    return 0;
                case 0x30: // trigger settings
                    System.Array.Copy(area, Param, mTrigger, 0, mTrigger.Length);
                    return 0;
                case 0x31:
                    System.Array.Copy(mTrigger, 0, area, Param, mTrigger.Length);
                    return 0;
                case 0x32: // delete trigger settings
                    System.Array.Clear(mTrigger, 0, mTrigger.Length);
                    BufferMemory[0x7b] = 0;
                    return 0;
                case 0x33: // trigger start: waiting for the trigger
                    BufferMemory[0x7b] = 1;
                    return 0;
                case 0x34:
                    BufferMemory[0x7b] = 0;
                    return 0;
                case 0x40: // comment read: block count, cursor to the first block
                    area[Param] = (ushort) CommentBlocks.Count;
                    mCommentCursor = 0;
                    return 0;
                case 0x41: // next comment block: header to 0x804, data to the window
                    if (mCommentCursor >= CommentBlocks.Count)
                    {
                        return ResultBadBlock;
                    }
                    ushort[] block = CommentBlocks[mCommentCursor++];
                    System.Array.Copy(block, 0, area, Param, 4);
                    System.Array.Copy(block, 4, area, Window, block.Length - 4);
                    return 0;
                case 0x50: // comment write: a new store
                    CommentBlocks.Clear();
                    return 0;
                case 0x51: // one comment block from the window, with its header
                    int size = area[Param];
                    if ((size > 0x1000) || (area[Param + 1] != CommentBlocks.Count + 1))
                    {
                        return ResultBadBlock;
                    }
                    ushort[] stored = new ushort[4 + size];
                    System.Array.Copy(area, Param, stored, 0, 4);
                    System.Array.Copy(area, Window, stored, 4, size);
                    CommentBlocks.Add(stored);
                    return 0;
                case 0x60: // continuous logging start: status "running" (b12..b15 = 0001), interval
                    BufferMemory[0x3ac2] = 0x1000;
                    BufferMemory[0x3ac3] = area[Param];
                    return 0;
                case 0x61: // continuous logging stop: status "paused" (0010); 0 (stopped) means not set up
                    BufferMemory[0x3ac2] = 0x2000;
                    return 0;
                case 0x70: // counter kinds, one word per counter
                    System.Array.Copy(mCounterKinds, 0, area, Param, mCounterKinds.Length);
                    return 0;
                case 0x100: // connect: the tool ID in 0x804 (low) / 0x805 (high), refused while another holds it
                    int held = (area[UnitInfo + 15] << 16) | area[UnitInfo + 14];
                    int id = (area[Param + 1] << 16) | area[Param];
                    if ((0 != held) && (id != held))
                    {
                        return ResultRefused;
                    }
                    area[UnitInfo + 14] = area[Param];
                    area[UnitInfo + 15] = area[Param + 1];
                    return 0;
                case 0x101: // disconnect
                    area[UnitInfo + 14] = 0;
                    area[UnitInfo + 15] = 0;
                    return 0;
            }
            return ResultUnknownCommand;
        }

        /// <summary>
        /// Reads the register block of the image at 0x2a00 (the block after the setting-info block:
        /// [size, -, id, count, (register byte address, value)...]) and keeps, per counter k, the
        /// kind its registers select: bit 15 = set by an image, bit 0 = 32-bit (register
        /// 0x2400 + k*0x400 + 0x0c, bit 8), bit 1 = unsigned (the same block + 0xb0, bit 8).
        /// </summary>
        private void SetCounterKinds()
        {
            System.Array.Clear(mCounterKinds, 0, mCounterKinds.Length);
            int top = Region1 + 4 + SystemArea[Region1 + 4];
            if ((top + 4 > UnitInfo) || (top + 4 + SystemArea[top + 3] * 2 > UnitInfo))
            {
                return;
            }
            for (int k = 0; k < mCounterKinds.Length; k++)
            {
                mCounterKinds[k] = 0x8000;
            }
            for (int entry = top + 4; entry < top + 4 + SystemArea[top + 3] * 2; entry += 2)
            {
                int register = SystemArea[entry] - 0x2400;
                int k = register / 0x400;
                if ((register < 0) || (k >= mCounterKinds.Length) || (0 == (SystemArea[entry + 1] & 0x100)))
                {
                    continue;
                }
                if (0x0c == register % 0x400)
                {
                    mCounterKinds[k] |= 1;
                }
                else if (0xb0 == register % 0x400)
                {
                    mCounterKinds[k] |= 2;
                }
            }
        }
    }
}
