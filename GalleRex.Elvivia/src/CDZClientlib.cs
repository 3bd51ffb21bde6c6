/*
 * Drives an intelligent function module through a mailbox in its system area. A command ID goes to
 * 0x801 and parameters to 0x804, the state word at 0x800 is set to 1, and the code polls that word
 * until it reads 3, then reads the unit's result at 0x802 and writes 0 back. Most public
 * operations wrap this handshake in ConnectUnit, an IsUnitConnected check and DisconnectUnit,
 * which runs command 0x101 through the same mailbox. Bulk data moves through the window at 0x900
 * in transfers of at most 960 words, and comment data travels in 0x1000-word blocks checked with
 * CreateCRC32. Public methods return 0 for Success, 1 for Error or 2 for OutOfRange, and report
 * the unit's own outcome through lComResult, so callers must check both.
 */
namespace GalleRex.Elvivia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Threading;

    public partial class CDZClientlib : IDZClientLibProxy
    {
        /// <summary>
        /// Native pointers into the unmanaged client layer; the constructor starts them all at
        /// null, and the teardown paths test for null before using the manager pointer.
        /// </summary>
        private unsafe STOBJECTID* m_lpstProjectID;
        private unsafe CDZClient* m_lpdzClient;
        private unsafe CDZClient* m_lpCabClient;
        /// <summary>
        /// Detach and GetPlcSeriesEx both test this pointer for null first, returning 0 or an error
        /// code instead of using it.
        /// </summary>
        private unsafe CDZClientManager* m_lpdzClientManager;
        private int m_lCodePage;
        /// <summary>
        /// Public result codes, set once by the static constructor to 0, 1 and 2. The methods
        /// return the literals 0, 1 and 2 directly, so these fields document the values callers
        /// compare against rather than drive them.
        /// </summary>
        public static uint Success;
        public static uint Error;
        public static uint OutOfRange;
        public static uint LCpuType;

        /// <summary>
        /// Leaves every native pointer null, so Detach and GetPlcSeriesEx can tell that no platform
        /// has been attached yet.
        /// </summary>
        public unsafe CDZClientlib()
        {
            this.m_lpstProjectID = null;
            this.m_lpdzClientManager = null;
            this.m_lpdzClient = null;
            this.m_lpCabClient = null;
        }

        /// <summary>
        /// Runs the same teardown order as Dispose(true): the project is closed before Detach
        /// terminates the platform, and ReleaseNativePointers is called last.
        /// </summary>
        private void CloseAndRelease()
        {
            this.CloseProject();
            this.Detach();
            this.ReleaseNativePointers();
        }

        /// <summary>
        /// Returns 0 when no client manager is attached; otherwise passes on TerminatePlatform's
        /// result cast to uint.
        /// </summary>
        public virtual unsafe uint Detach()
        {
            uint result = 0;
            if (null != this.m_lpdzClientManager)
            {
                result = (uint) this.TerminatePlatform();
            }
            return result;
        }

        /// <summary>
        /// Asks the unit, through command 0x10, whether a password is set, and reports the answer
        /// in bPasswordFlg. It checks the command state before connecting and runs the handshake
        /// itself with the short poll. On the success path the last step writes state 0, and that
        /// write's result, mapped to 0 or 1, becomes the return value.
        /// </summary>
        public virtual uint IsSettingPassword(int lIONumber, ref int bPasswordFlg, ref int lComResult)
        {
            int retryCount = 0;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            ushort[] passwordData = new ushort[1];
            ushort[] stateData = new ushort[1];
            // Reads the state word at 0x800 directly; a leftover 3 means an earlier command
            // finished but its state was never written back to 0.
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                // Helpers report success as 1, while callers see Success as 0; this expression
                // turns a helper result of 0 into Error (1).
                return (result == 0) ? 1u : 0u;
            }
            // A leftover state 3 is cleared to 0 and read again, so a completed but unreset
            // command does not block this one.
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            // Any state other than 0 here means a command is still pending. lComResult gets
            // 0xfffe, and because the last read succeeded the method returns 0, so the busy case
            // shows only in lComResult.
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            // ConnectUnit supplies settingToolID, which IsUnitConnected and DisconnectUnit later
            // compare with the ID held in unit info words 14 and 15.
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // A nonzero connectResult is the unit's refusal. It is copied to lComResult, and the
            // method returns 0 rather than Error.
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x10);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // Short poll: a 10 ms sleep before each read, and at most three reads of the state
            // word. If the third read still is not 3, lComResult becomes 0xffff and the unit is
            // disconnected, after about 30 ms in all.
            Thread.Sleep(10);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (3 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (result == 0) ? 1u : 0u;
                }
                Thread.Sleep(10);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // The unit's result word goes straight into lComResult. A nonzero value still
            // disconnects, but the method returns 0, so only lComResult shows the failure.
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            // The answer word at 0x804 is read before DisconnectUnit runs command 0x101 through
            // the same state and command words.
            result = this.GetSystemArea(lIONumber, 0x804, 1, ref passwordData);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            // bPasswordFlg is 1 only when the word read from 0x804 equals exactly 1; any other
            // value gives 0.
            bPasswordFlg = (1 == passwordData[0]) ? 1 : 0;
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// With flag true, as Dispose() passes it, the project is closed and the platform detached
        /// before ReleaseNativePointers. With flag false only ReleaseNativePointers runs.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool flag)
        {
            if (flag)
            {
                this.CloseProject();
                this.Detach();
                this.ReleaseNativePointers();
            }
            else
            {
                this.ReleaseNativePointers();
            }
        }

        /// <summary>
        /// Reads the 16-word unit information block at 0x5a00, the same block that IsUnitConnected,
        /// DisconnectUnit and GetStateFPGA inspect. A caller array shorter than 16 words returns
        /// Error without touching the unit.
        /// </summary>
        public virtual uint GetUnitInfo(int lIONumber, ref ushort[] wGetData)
        {
            if (0x10 > wGetData.Length)
            {
                return 1;
            }
            // The caller's array is filled by reference; a helper result of 0 becomes Error.
            return (this.GetSystemArea(lIONumber, 0x5a00, 0x10, ref wGetData) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Writes two FPGA setting regions in one command 0x20 handshake. The first is up to 0x3000
        /// words at 0x2a00, ending exactly at the unit info block (0x2a00 + 0x3000 = 0x5a00). The
        /// second is up to 0x2020 words at 0x5a10, ending exactly at the system area limit (0x5a10
        /// + 0x2020 = 0x7a30). The connect, check and disconnect steps match those of StartFPGA.
        /// </summary>
        public virtual uint SetDataForFPGA(int lIONumber, int lTarget, ushort[] wSetData, ushort[] wSetData2, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // lTarget becomes the 0x804 parameter, and a value of 3 also switches SetSettingData
            // to the long poll.
            result = this.SetSettingData(lIONumber, 0x2a00, 0x3000, wSetData, 0x5a10, 0x2020, wSetData2, 0x20, lTarget, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // An error from the unit still disconnects, but the disconnect's own outcome is not
            // checked, so lComResult keeps the command's code.
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Writes only the first region, through the single-region SetSettingData. Unlike the
        /// five-argument overload, it makes no ConnectUnit, IsUnitConnected or DisconnectUnit calls
        /// around the command.
        /// </summary>
        public virtual uint SetDataForFPGA(int lIONumber, int lTarget, ushort[] wSetData, ref int lComResult)
        {
            // The state check, the chunked write of at most 0x3000 words, the handshake and the
            // final state-0 write all happen inside SetSettingData.
            int result = this.SetSettingData(lIONumber, 0x2a00, 0x3000, wSetData, 0x20, lTarget, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            return 0;
        }

        /// <summary>
        /// Writes wSetData anywhere inside the system area, from 0x800 up to but not including
        /// 0x7a30, in transfers of at most 960 words. An out-of-range request returns OutOfRange
        /// (2) before anything is written. An empty array at a valid address writes nothing and
        /// returns 0.
        /// </summary>
        public virtual uint SetDataAddressingForSystemArea(int lIONumber, int lWriteAddress, ushort[] wSetData)
        {
            int length = wSetData.Length;
            int writeAddress = lWriteAddress;
            int endAddress = lWriteAddress + length;
            ushort[] buffer = new ushort[960];
            int offset = 0;
            int result;
            // Same bound as JudgedInSystemArea. Example: address 0x7a00 with 0x40 words ends at
            // 0x7a40, which is past 0x7a30, so the method returns 2.
            if ((0x800 > lWriteAddress) || ((lWriteAddress + length) > 0x7a30))
            {
                return 2;
            }
            int remaining = endAddress - lWriteAddress;
            while (0 != remaining)
            {
                // Example: 2500 words go out as 960 at the start address, 960 at +0x3c0 and 580 at
                // +0x780. A final chunk below 960 ends the loop; an exact multiple of 960 ends it
                // when remaining reaches 0.
                int chunk = (0x3c0 <= remaining) ? 960 : remaining;
                for (int i = 0; i < chunk; i++)
                {
                    buffer[i] = wSetData[offset + i];
                }
                // A failed transfer stops at once, and the chunks already sent stay written on the
                // unit.
                result = this.SetSystemArea(lIONumber, writeAddress, chunk, buffer);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                if (0x3c0 > chunk)
                {
                    break;
                }
                writeAddress += 0x3c0;
                remaining -= 960;
                offset += 960;
            }
            return 0;
        }

        /// <summary>
        /// Reads wGetData.Length words starting at lReadAddress, so the caller's array length sets
        /// the count. It uses the same range check and 960-word chunking as
        /// SetDataAddressingForSystemArea. Words already copied into wGetData stay there if a later
        /// chunk fails.
        /// </summary>
        public virtual uint GetDataAddressingForSystemArea(int lIONumber, int lReadAddress, ref ushort[] wGetData)
        {
            ushort[] buffer = null;
            int length = wGetData.Length;
            int readAddress = lReadAddress;
            int endAddress = lReadAddress + length;
            buffer = new ushort[960];
            int offset = 0;
            int result;
            if ((0x800 > lReadAddress) || ((lReadAddress + length) > 0x7a30))
            {
                return 2;
            }
            int remaining = endAddress - lReadAddress;
            while (0 != remaining)
            {
                int chunk = (0x3c0 <= remaining) ? 960 : remaining;
                // Each chunk is read into the 960-word scratch buffer and then copied to its
                // offset in wGetData, so the caller's array fills in address order.
                result = this.GetSystemArea(lIONumber, readAddress, chunk, ref buffer);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                for (int i = 0; i < chunk; i++)
                {
                    wGetData[offset + i] = buffer[i];
                }
                if (0x3c0 > chunk)
                {
                    break;
                }
                readAddress += 0x3c0;
                remaining -= 960;
                offset += 960;
            }
            return 0;
        }

        /// <summary>
        /// Runs command 1 with the short poll inside the connect, check and disconnect sequence.
        /// Connection refusals, a tool-ID mismatch and unit errors come back through lComResult
        /// with a return of 0. A helper result of 0 returns Error.
        /// </summary>
        public virtual uint StartFPGA(int lIONumber, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // SetSpecialCommandOnly performs the whole handshake: it clears a leftover state 3,
            // writes the command and state 1, polls, reads the result, and writes state 0 after a
            // zero result.
            result = this.SetSpecialCommandOnly(lIONumber, 1, 0, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Same sequence as StartFPGA, with command 2.
        /// </summary>
        public virtual uint StopFPGA(int lIONumber, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // bLongTimeRetryFlg 0 selects three polls 10 ms apart.
            result = this.SetSpecialCommandOnly(lIONumber, 2, 0, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Chooses how to read the FPGA run state from unit info word 1. Values 0 and 1 go through
        /// GetStateFPGAForCPU; values of 2 and above read bit 0x10 of word 2. bOperatingState is
        /// reset to 0 first, so any failure leaves it at 0.
        /// </summary>
        public virtual uint GetStateFPGA(int lIONumber, ref int bOperatingState)
        {
            ushort unitVersion;
            int result;
            ushort[] unitInfo = new ushort[0x10];
            bOperatingState = 0;
            // One 16-word read supplies both the selector in word 1 and the status bits in word 2.
            result = this.GetSystemArea(lIONumber, 0x5a00, 0x10, ref unitInfo);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            unitVersion = unitInfo[1];
            switch (unitVersion)
            {
                case 0:
                    // GetStateFPGAForCPU returns 0 on failure, and that becomes Error here.
                    return (this.GetStateFPGAForCPU(ref bOperatingState, lIONumber) == 0) ? 1u : 0u;

                case 1:
                    return (this.GetStateFPGAForCPU(ref bOperatingState, lIONumber) == 0) ? 1u : 0u;
            }
            if (2 <= unitVersion)
            {
                // Example: word 2 = 0x0013 has bit 0x10 set and gives 1; 0x0003 gives 0.
                bOperatingState = (0x10 == (unitInfo[2] & 0x10)) ? 1 : 0;
                return 0;
            }
            bOperatingState = 0;
            return 1;
        }

        /// <summary>
        /// Writes up to 0x1100 words of simulation settings at 0x1900, a range that ends where the
        /// FPGA region begins (0x1900 + 0x1100 = 0x2a00). It then runs command 0x21 inside the
        /// usual connect, check and disconnect sequence.
        /// </summary>
        public virtual uint SetSimulateSetting(int lIONumber, ushort[] wSetData, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // Target 0 means no parameter is written to 0x804 and the short poll is used.
            result = this.SetSettingData(lIONumber, 0x1900, 0x1100, wSetData, 0x21, 0, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Runs command 4 inside the usual connect, check and disconnect sequence.
        /// </summary>
        public virtual uint RunSimulate(int lIONumber, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // bLongTimeRetryFlg 1 gives the unit up to 20 polls one second apart instead of three
            // 10 ms polls.
            result = this.SetSpecialCommandOnly(lIONumber, 4, 1, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Reads 0x40 words from 0x880 in one call, with no handshake and no connection. Unlike
        /// GetUnitInfo, it makes no length check on the caller's array.
        /// </summary>
        public virtual uint GetMonitorData(int lIONumber, ref ushort[] wMonitorData)
        {
            return (this.GetSystemArea(lIONumber, 0x880, 0x40, ref wMonitorData) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Reads the full logger image as 32 blocks. For each block the start number (0, 0x40, ...
        /// 0x7c0) goes to 0x804 and 0x40 goes to 0x805, command 5 runs with the short poll, and
        /// 0x1000 words are copied from the window at 0x900. wLoggerData must therefore hold 32 ×
        /// 0x1000 = 0x20000 words. The connection is checked again before every block.
        /// </summary>
        public virtual uint GetLoggerData(int lIONumber, ref ushort[] wLoggerData, ref int lComResult)
        {
            int retryCount = 0;
            ushort[] buffer = new ushort[960];
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            // destinationOffset advances 0x1000 per block, so block k lands at k × 0x1000 in
            // wLoggerData.
            int destinationOffset = 0;
            int blockNumber = 0;
            do
            {
                result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                if (1 != connected)
                {
                    lComResult = 0xfffe;
                    return 0;
                }
                // buffer serves both as the one-word parameter source here and as the read buffer
                // below; only its first word is sent.
                buffer[0] = (ushort) blockNumber;
                result = this.SetSystemArea(lIONumber, 0x804, 1, buffer);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                buffer[0] = 0x40;
                result = this.SetSystemArea(lIONumber, 0x805, 1, buffer);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                // The state is not written to 0 between blocks. After the previous block's poll
                // reached 3, writing 1 starts the next command.
                result = this.SetSpecialCommand(lIONumber, 5);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.SetSpecialCommandState(lIONumber, 1);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                Thread.Sleep(10);
                // retryCount is reset for each block, so every block gets its own three polls.
                retryCount = 0;
                while (true)
                {
                    result = this.GetSpecialCommandState(lIONumber, ref commandState);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    if (3 == commandState)
                    {
                        break;
                    }
                    retryCount++;
                    if (3 <= retryCount)
                    {
                        lComResult = 0xffff;
                        this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                        return 0;
                    }
                    Thread.Sleep(10);
                }
                result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                if (0 != lComResult)
                {
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return 0;
                }
                int readWords = 0;
                int chunk = 960;
                bool lastChunk = false;
                int copyOffset = destinationOffset;
                int readAddress = 0x900;
                while (true)
                {
                    // Splits the window reads. At readWords 3840, another 960 would reach 4096 or
                    // more, so the last read is 4096 − 3840 = 256 words, giving reads of 960, 960,
                    // 960, 960 and 256.
                    if ((readWords + 0x3c0) >= 0x1000)
                    {
                        chunk = 0x1000 - readWords;
                        lastChunk = true;
                    }
                    result = this.GetSystemArea(lIONumber, readAddress, chunk, ref buffer);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    for (int i = 0; i < chunk; i++)
                    {
                        wLoggerData[i + copyOffset] = buffer[i];
                    }
                    if (lastChunk)
                    {
                        break;
                    }
                    copyOffset += chunk;
                    readWords += chunk;
                    // readAddress steps by 0x3c0, matching the 960-word size of every read except
                    // the last.
                    readAddress += 0x3c0;
                }
                blockNumber += 0x40;
                destinationOffset += 0x1000;
            }
            while (blockNumber < 0x800);
            // The unit is disconnected only after all 32 blocks; any failure before this point
            // returns without the final state-0 write.
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Reads comment data as CRC-checked blocks. Command 0x40 returns the block count at 0x804.
        /// Then, for each block, command 0x41 returns its size and a 32-bit CRC, and the block's
        /// words are read from the window at 0x900 into wCommentData at blockIndex × 0x1000. A CRC
        /// mismatch sets lComResult to 0xfffd and stops, leaving earlier blocks in wCommentData. A
        /// count of 0 skips straight to disconnect.
        /// </summary>
        public virtual uint GetCommentData(int lIONumber, ref ushort[] wCommentData, ref int lComResult)
        {
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            int retryCount = 0;
            ushort[] responseData = new ushort[960];
            int commandState = 0;
            // GetSpecialCommandState reads the same word at 0x800 that the other methods read
            // inline, so the opening check behaves the same way.
            int result = this.GetSpecialCommandState(lIONumber, ref commandState);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x40);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(10);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (3 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (result == 0) ? 1u : 0u;
                }
                Thread.Sleep(10);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.GetResponseData(lIONumber, 0x804, 1, ref responseData);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // responseData is reused for the count, for each block header and for the data reads,
            // so blockCount is copied out before the loop overwrites it.
            int blockCount = responseData[0];
            int blockIndex = 0;
            if (0 < blockCount)
            {
                int blockOffset = 0;
                do
                {
                    result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    if (1 != connected)
                    {
                        lComResult = 0xfffe;
                        return 0;
                    }
                    // Unlike GetLoggerData, no block number is written to 0x804 before command
                    // 0x41.
                    result = this.SetSpecialCommand(lIONumber, 0x41);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    result = this.SetSpecialCommandState(lIONumber, 1);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    Thread.Sleep(10);
                    retryCount = 0;
                    while (true)
                    {
                        result = this.GetSpecialCommandState(lIONumber, ref commandState);
                        if (1 != result)
                        {
                            return (result == 0) ? 1u : 0u;
                        }
                        if (3 == commandState)
                        {
                            break;
                        }
                        retryCount++;
                        if (3 <= retryCount)
                        {
                            lComResult = 0xffff;
                            this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                            return 0;
                        }
                        Thread.Sleep(10);
                    }
                    result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    if (0 != lComResult)
                    {
                        this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                        return 0;
                    }
                    result = this.GetResponseData(lIONumber, 0x804, 4, ref responseData);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    // Header layout at 0x804: word 0 is the block size in words, and words 2 and 3
                    // are the low and high halves of the CRC. Example: word 2 = 0x5678 and word 3
                    // = 0x1234 give 0x12345678.
                    int blockSize = responseData[0];
                    int blockCrc = (responseData[3] << 0x10) | responseData[2];
                    int readWords = 0;
                    int chunk = 960;
                    bool lastChunk = false;
                    int copyOffset = blockOffset;
                    int addressOffset = 0;
                    while (true)
                    {
                        // Each read is cut by two limits: the 0x1000-word block slot and the size
                        // the unit reported. Example: size 1000 reads 960 words, then at
                        // addressOffset 960 the test 1000 <= 1920 cuts the chunk to 40 and ends
                        // the loop, so readWords is 1000.
                        if ((readWords + 0x3c0) >= 0x1000)
                        {
                            chunk = 0x1000 - readWords;
                            lastChunk = true;
                        }
                        if (blockSize <= (addressOffset + chunk))
                        {
                            chunk = blockSize - addressOffset;
                            lastChunk = true;
                        }
                        result = this.GetSystemArea(lIONumber, addressOffset + 0x900, chunk, ref responseData);
                        if (1 != result)
                        {
                            return (result == 0) ? 1u : 0u;
                        }
                        for (int i = 0; i < chunk; i++)
                        {
                            wCommentData[i + copyOffset] = responseData[i];
                        }
                        readWords += chunk;
                        if (lastChunk)
                        {
                            break;
                        }
                        copyOffset += chunk;
                        addressOffset += 0x3c0;
                    }
                    // The CRC is computed over exactly readWords words copied back out of
                    // wCommentData, so it covers what was stored, not the whole 0x1000-word slot.
                    ushort[] blockData = new ushort[readWords];
                    for (int i = 0; i < readWords; i++)
                    {
                        blockData[i] = wCommentData[blockOffset + i];
                    }
                    // On a mismatch the unit is disconnected and the method returns 0; the caller
                    // sees the failure only through lComResult 0xfffd.
                    if (blockCrc != this.CreateCRC32(blockData, readWords))
                    {
                        lComResult = 0xfffd;
                        this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                        return 0;
                    }
                    blockIndex++;
                    blockOffset += 0x1000;
                }
                while (blockIndex < blockCount);
            }
            // Reached after all blocks passed their CRC check, or at once when the unit reported
            // no blocks.
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            // Ends by writing state 0; that write's result, mapped to 0 or 1, is the method's
            // return value.
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Writes wCommentData as blocks of 0x1000 words. Command 80 announces the block count.
        /// Then each block is written into the window at 0x900 and committed with command 0x51 and
        /// a header of word count, block number counted from 1, and 32-bit CRC. All polls here are
        /// one second apart with up to 20 reads. An empty array announces 0 blocks and sends no
        /// data.
        /// </summary>
        public virtual uint SetCommentData(int lIONumber, ushort[] wCommentData, ref int lComResult)
        {
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            int retryCount = 0;
            ushort[] buffer = new ushort[960];
            int commandState = 0;
            int result = this.GetSpecialCommandState(lIONumber, ref commandState);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 80);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // The block count rounds up. Example: 9000 words gives 9000 / 4096 = 2 with 808 words
            // left over, so there are 3 blocks and the last one holds 808 words.
            int dataLength = wCommentData.Length;
            int blockCount = dataLength / 0x1000;
            if (dataLength > (blockCount * 0x1000))
            {
                blockCount++;
            }
            buffer[0] = (ushort) blockCount;
            result = this.SetSystemArea(lIONumber, 0x804, 1, buffer);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // Long poll: a 1000 ms sleep before each of up to 20 state reads, about 20 s before
            // lComResult becomes 0xffff.
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (result == 0) ? 1u : 0u;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            int blockIndex = 0;
            if (0 < blockCount)
            {
                int blockOffset = 0;
                do
                {
                    result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    if (1 != connected)
                    {
                        lComResult = 0xfffe;
                        return 0;
                    }
                    int writtenWords = 0;
                    int chunk = 960;
                    bool lastChunk = false;
                    // position holds the absolute index into wCommentData, and position −
                    // blockOffset gives the window offset, so every block starts at 0x900.
                    int copyOffset = blockOffset;
                    int position = blockOffset;
                    while (true)
                    {
                        // Window addresses step by 0x3c0 per chunk within a block and restart at
                        // 0x900 for the next block.
                        int writeAddress = 0x900 + (position - blockOffset);
                        if ((writtenWords + 0x3c0) >= 0x1000)
                        {
                            chunk = 0x1000 - writtenWords;
                            lastChunk = true;
                        }
                        dataLength = wCommentData.Length;
                        // The end of wCommentData also cuts the chunk. Example: for the third
                        // block of 9000 words, position 8192 + 960 passes 9000, so the chunk
                        // shrinks to 808 and the block ends.
                        if (dataLength <= (position + chunk))
                        {
                            chunk = dataLength - position;
                            lastChunk = true;
                        }
                        for (int i = 0; i < chunk; i++)
                        {
                            buffer[i] = wCommentData[i + copyOffset];
                        }
                        // Each chunk is copied into the 960-word buffer first, because
                        // SetSystemArea is handed a count together with an array that starts at
                        // the chunk's first word.
                        result = this.SetSystemArea(lIONumber, writeAddress, chunk, buffer);
                        if (1 != result)
                        {
                            return (result == 0) ? 1u : 0u;
                        }
                        writtenWords += chunk;
                        if (lastChunk)
                        {
                            break;
                        }
                        copyOffset += chunk;
                        position += 0x3c0;
                    }
                    // The commit command for the block is set only after all of the block's data
                    // is in the window.
                    result = this.SetSpecialCommand(lIONumber, 0x51);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    buffer[0] = (ushort) writtenWords;
                    // Header written to 0x804: word count, block number counted from 1, then the
                    // CRC low word and high word. GetCommentData reads back the same layout.
                    buffer[1] = (ushort) (blockIndex + 1);
                    ushort[] blockData = new ushort[writtenWords];
                    for (int i = 0; i < writtenWords; i++)
                    {
                        blockData[i] = wCommentData[blockOffset + i];
                    }
                    // The CRC is computed on a copy holding exactly the writtenWords words sent
                    // for this block, so a short last block is checked only over its real length.
                    int crc = this.CreateCRC32(blockData, writtenWords);
                    buffer[2] = (ushort) crc;
                    buffer[3] = (ushort) (crc >> 0x10);
                    result = this.SetSystemArea(lIONumber, 0x804, 4, buffer);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    result = this.SetSpecialCommandState(lIONumber, 1);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    // retryCount is reset for each block, so every 0x51 command gets its own 20
                    // polls.
                    retryCount = 0;
                    Thread.Sleep(0x3e8);
                    while (true)
                    {
                        result = this.GetSpecialCommandState(lIONumber, ref commandState);
                        if (1 != result)
                        {
                            return (result == 0) ? 1u : 0u;
                        }
                        if (3 == commandState)
                        {
                            break;
                        }
                        retryCount++;
                        if (20 <= retryCount)
                        {
                            lComResult = 0xffff;
                            this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                            return 0;
                        }
                        Thread.Sleep(0x3e8);
                    }
                    result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
                    if (1 != result)
                    {
                        return (result == 0) ? 1u : 0u;
                    }
                    if (0 != lComResult)
                    {
                        this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                        return 0;
                    }
                    blockIndex++;
                    blockOffset += 0x1000;
                }
                while (blockIndex < blockCount);
            }
            // Reached only after every block's 0x51 command returned a zero result, or at once for
            // an empty array.
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Sends 20 words of Triga settings to 0x804 and runs command 0x30 with the long poll.
        /// Before connecting it runs the same opening state check as IsSettingPassword, and it ends
        /// with a disconnect and a state-0 write.
        /// </summary>
        public virtual uint SetTrigaData(int lIONumber, ushort[] wSetData, ref int lComResult)
        {
            int settingToolID = 0;
            int connectResult = 1;
            int connected = 0;
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            // Connection is made only after the mailbox is known to be at state 0.
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x30);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // Exactly 20 words are taken from wSetData, starting at its first element, and written
            // from 0x804 onward.
            result = this.SetSystemArea(lIONumber, 0x804, 20, wSetData);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // One-second poll, up to 20 reads, since this command may take far longer than the
            // FPGA start and stop commands.
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (uint) result;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Runs command 0x31, then reads 0x12 words into wGetData, starting at 0x806, two words
        /// past the parameter start at 0x804. It uses the same opening check, long poll and closing
        /// sequence as SetTrigaData.
        /// </summary>
        public virtual uint GetTrigaData(int lIONumber, ref ushort[] wGetData, ref int lComResult)
        {
            int settingToolID = 0;
            int connectResult = 1;
            int connected = 0;
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x31);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (uint) result;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            // Eighteen words are returned; the words at 0x804 and 0x805 are not included.
            result = this.GetSystemArea(lIONumber, 0x806, 0x12, ref wGetData);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // A null wGetData after the read disconnects and returns 0, skipping the final state-0
            // write.
            if (null == wGetData)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Runs command 0x33, with no parameters, through the same opening check, long poll and
        /// closing sequence as SetTrigaData.
        /// </summary>
        public virtual uint StartTriga(int lIONumber, ref int lComResult)
        {
            int settingToolID = 0;
            int connectResult = 1;
            int connected = 0;
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x33);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (uint) result;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Same as StartTriga, with command 0x34.
        /// </summary>
        public virtual uint StopTriga(int lIONumber, ref int lComResult)
        {
            int settingToolID = 0;
            int connectResult = 1;
            int connected = 0;
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x34);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (uint) result;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Runs command 0x32 with one parameter word, using the same guarded sequence and long poll
        /// as the other Triga commands.
        /// </summary>
        public virtual uint DeleteTrigaData(int lIONumber, ushort[] wFlashRomFlg, ref int lComResult)
        {
            int settingToolID = 0;
            int connectResult = 1;
            int connected = 0;
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.SetSpecialCommand(lIONumber, 0x32);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // Only the first element of wFlashRomFlg is sent, to 0x804.
            result = this.SetSystemArea(lIONumber, 0x804, 1, wFlashRomFlg);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (uint) result;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Starts continuous logging with command 0x60 and the long poll, passing lLoggingTime as
        /// one word at 0x804. Unlike the Triga methods, it connects before checking the command
        /// state, and every failed helper call returns Error directly. It returns 0 after a
        /// successful disconnect.
        /// </summary>
        public virtual uint StartContinuousLogging(int lIONumber, int lLoggingTime, ref int lComResult)
        {
            ushort[] loggingTimeData;
            int commandState = 0;
            int result = 0;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            int retryCount = 0;
            loggingTimeData = new ushort[1];
            // The connection is opened before the mailbox check, so a busy unit is found only
            // after connecting, and that path returns without disconnecting.
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return 1;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            if (1 != result)
            {
                return 1;
            }
            if (3 == commandState)
            {
                if (1 != this.SetSpecialCommandState(lIONumber, 0))
                {
                    return 1;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return 1;
                }
            }
            // result is 1 from the last successful read, so this returns 0; the busy case shows
            // only as lComResult 0xfffe.
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            // The cast to ushort keeps the low 16 bits: 70000 becomes 70000 − 65536 = 4464.
            loggingTimeData[0] = (ushort) lLoggingTime;
            if (1 != this.SetSystemArea(lIONumber, 0x804, 1, loggingTimeData))
            {
                return 1;
            }
            if (1 != this.SetSpecialCommand(lIONumber, 0x60))
            {
                return 1;
            }
            if (1 != this.SetSpecialCommandState(lIONumber, 1))
            {
                return 1;
            }
            Thread.Sleep(0x3e8);
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            while ((1 == result) && (3 != commandState))
            {
                retryCount++;
                if (20 <= retryCount)
                {
                    lComResult = 0xffff;
                    this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                    return (result == 0) ? 1u : 0u;
                }
                Thread.Sleep(0x3e8);
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
            }
            if (1 != result)
            {
                return 1;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Runs command 0x61 through SetSpecialCommandOnly inside the connect, check and disconnect
        /// sequence; every failed helper call maps to Error.
        /// </summary>
        public virtual uint StopContinuousLogging(int lIONumber, ref int lComResult)
        {
            int result;
            int connectResult = 1;
            int settingToolID = 0;
            int connected = 0;
            result = this.ConnectUnit(lIONumber, ref settingToolID, ref connectResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            result = this.IsUnitConnected(lIONumber, settingToolID, ref connected);
            if (1 != result)
            {
                return 1;
            }
            if (1 != connected)
            {
                lComResult = 0xfffe;
                return 0;
            }
            // bLongTimeRetryFlg 1 allows up to 20 polls one second apart.
            result = this.SetSpecialCommandOnly(lIONumber, 0x61, 1, ref lComResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != lComResult)
            {
                this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
                return 0;
            }
            result = this.DisconnectUnit(lIONumber, settingToolID, ref connectResult);
            if (1 != result)
            {
                return 1;
            }
            if (0 != connectResult)
            {
                lComResult = connectResult;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Reads one buffer-memory word at 0x3ac2 through GetBufferMemory, not the system area,
        /// with no handshake or connection. lOperatingState is preset to −1, and a caller sees that
        /// value when the read fails.
        /// </summary>
        public virtual uint GetStateContinuousLogging(int lIONumber, ref int lOperatingState)
        {
            int[] addresses = new int[1];
            ushort[] values = new ushort[1];
            lOperatingState = -1;
            addresses[0] = 0x3ac2;
            if (1 != this.GetBufferMemory(lIONumber, addresses, ref values))
            {
                return 1;
            }
            lOperatingState = values[0];
            return 0;
        }

        /// <summary>
        /// The same single-word buffer-memory read, at 0x3ac3; lLoggingInterval stays −1 if it
        /// fails.
        /// </summary>
        public virtual uint GetContinuousLoggingInterval(int lIONumber, ref int lLoggingInterval)
        {
            int[] addresses = new int[1];
            ushort[] values = new ushort[1];
            lLoggingInterval = -1;
            addresses[0] = 0x3ac3;
            if (1 != this.GetBufferMemory(lIONumber, addresses, ref values))
            {
                return 1;
            }
            lLoggingInterval = values[0];
            return 0;
        }

        /// <summary>
        /// Runs command 0x70 with the short poll and reads 8 words from 0x804 into
        /// usCounterKindArray. It makes no connect, connection check or disconnect. When the unit
        /// reports a nonzero result, it returns 0 and leaves the state at 3, which the next
        /// command's opening check clears.
        /// </summary>
        public virtual uint GetSettingCounterKind(int lIONumber, ref ushort[] usCounterKindArray, ref int lComResult)
        {
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return (result == 0) ? 1u : 0u;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return (result == 0) ? 1u : 0u;
            }
            // The command ID and state 1 are written straight after the opening state check, with
            // no connection step.
            result = this.SetSpecialCommand(lIONumber, 0x70);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            Thread.Sleep(10);
            ushort[] pollData = new ushort[1];
            int pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
            commandState = pollData[0];
            while ((1 == pollResult) && (3 != commandState))
            {
                retryCount++;
                if (3 <= retryCount)
                {
                    lComResult = 0xffff;
                    return (pollResult == 0) ? 1u : 0u;
                }
                Thread.Sleep(10);
                pollData = new ushort[1];
                pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
                commandState = pollData[0];
            }
            if (1 != pollResult)
            {
                return (pollResult == 0) ? 1u : 0u;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            if (0 != lComResult)
            {
                return 0;
            }
            // Eight words are read into the caller's array by reference.
            result = this.GetSystemArea(lIONumber, 0x804, 8, ref usCounterKindArray);
            if (1 != result)
            {
                return (result == 0) ? 1u : 0u;
            }
            // A null array after the read returns Error without the final state-0 write.
            if (null == usCounterKindArray)
            {
                return 1;
            }
            return (this.SetSpecialCommandState(lIONumber, 0) == 0) ? 1u : 0u;
        }

        /// <summary>
        /// Reads buffer-memory word 0x7b with no handshake; lTrigaStatus stays −1 if the read
        /// fails.
        /// </summary>
        public virtual uint GetTrigaStatus(int lIONumber, ref int lTrigaStatus)
        {
            int[] addresses = new int[1];
            ushort[] values = new ushort[1];
            lTrigaStatus = -1;
            addresses[0] = 0x7b;
            if (1 != this.GetBufferMemory(lIONumber, addresses, ref values))
            {
                return 1;
            }
            lTrigaStatus = values[0];
            return 0;
        }

        /// <summary>
        /// Sends command 0x101 only to units whose info words 0 and 1 are both at least 2, and only
        /// when info words 14 (low) and 15 (high) match lSettingToolID. A mismatch sets lComResult
        /// to 0xfffe but returns 1. For other units nothing is sent, lComResult becomes 0 and the
        /// method returns 1.
        /// </summary>
        private int DisconnectUnit(int lIONumber, int lSettingToolID, ref int lComResult)
        {
            int result;
            ushort[] unitInfo = new ushort[0x10];
            result = this.GetSystemArea(lIONumber, 0x5a00, 0x10, ref unitInfo);
            if (1 != result)
            {
                return result;
            }
            if ((2 <= unitInfo[0]) && (2 <= unitInfo[1]))
            {
                // The stored ID is word 15 shifted into the high half, combined with word 14.
                if (lSettingToolID != ((unitInfo[15] << 0x10) | unitInfo[14]))
                {
                    lComResult = 0xfffe;
                    return 1;
                }
                // Command 0x101 runs with the short poll and ends with state 0 when the unit
                // reports a zero result.
                return this.SetSpecialCommandOnly(lIONumber, 0x101, 0, ref lComResult);
            }
            lComResult = 0;
            return 1;
        }

        /// <summary>
        /// Sets bComResult to 1 when the ID in info words 14 and 15 matches lSettingToolID, and
        /// also when word 0 or word 1 is below 2, because those units are not compared. It returns
        /// the read result, so a return of 1 with bComResult 0 means a mismatch, not a failed read.
        /// </summary>
        private int IsUnitConnected(int lIONumber, int lSettingToolID, ref int bComResult)
        {
            int result;
            ushort[] unitInfo = new ushort[0x10];
            bComResult = 0;
            result = this.GetSystemArea(lIONumber, 0x5a00, 0x10, ref unitInfo);
            if (1 != result)
            {
                return result;
            }
            if ((2 <= unitInfo[0]) && (2 <= unitInfo[1]))
            {
                // Example: word 15 = 0x0001 and word 14 = 0x0002 combine to 0x00010002.
                if (lSettingToolID == ((unitInfo[15] << 0x10) | unitInfo[14]))
                {
                    bComResult = 1;
                }
                return 1;
            }
            bComResult = 1;
            return 1;
        }

        /// <summary>
        /// Runs the full handshake for a command that carries no data. It clears a leftover state
        /// 3, refuses with 0xfffe if the state still is not 0, writes the command ID and state 1,
        /// polls, reads the result, and writes state 0 only after a zero result. It returns the
        /// helper result; unit errors, busy refusals and timeouts come back as 1 with lComResult
        /// set.
        /// </summary>
        private int SetSpecialCommandOnly(int lIONumber, int lSpecialCommandID, int bLongTimeRetryFlg, ref int lComResult)
        {
            int retryCount = 0;
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            int commandState = stateData[0];
            if (1 != result)
            {
                return result;
            }
            // This is the same opening check the public methods perform inline, so callers that
            // have already run it here find state 0 and pass through.
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return result;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return result;
                }
            }
            // result is 1 from the last read here, so the caller sees success plus lComResult
            // 0xfffe.
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return result;
            }
            result = this.SetSpecialCommand(lIONumber, lSpecialCommandID);
            if (1 != result)
            {
                return result;
            }
            result = this.SetSpecialCommandState(lIONumber, 1);
            if (1 != result)
            {
                return result;
            }
            int waitTime;
            int retryLimit;
            // bLongTimeRetryFlg 1 gives up to 20 polls 1000 ms apart, about 20 s; any other value
            // gives three polls 10 ms apart, about 30 ms.
            if (1 == bLongTimeRetryFlg)
            {
                waitTime = 0x3e8;
                retryLimit = 20;
            }
            else
            {
                waitTime = 10;
                retryLimit = 3;
            }
            Thread.Sleep(waitTime);
            ushort[] pollData = new ushort[1];
            // Polls by reading 0x800 into a fresh one-word array each time, so a value left from
            // the previous read is never reused.
            int pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
            commandState = pollData[0];
            while ((1 == pollResult) && (3 != commandState))
            {
                retryCount++;
                if (retryLimit <= retryCount)
                {
                    lComResult = 0xffff;
                    return pollResult;
                }
                Thread.Sleep(waitTime);
                pollData = new ushort[1];
                pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
                commandState = pollData[0];
            }
            if (1 != pollResult)
            {
                return pollResult;
            }
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return result;
            }
            // A nonzero unit result leaves the state at 3, and the opening check of the next
            // command clears it.
            if (0 != lComResult)
            {
                return 1;
            }
            return this.SetSpecialCommandState(lIONumber, 0);
        }

        /// <summary>
        /// Writes two data regions and then runs lSpecialCommandID through the handshake. Each
        /// region writes at most its word count, cut to the array length when the array is shorter,
        /// in 960-word transfers. A nonzero lTarget writes two parameter words to 0x804: lTarget,
        /// then 1 if lTarget is 3 and 0 otherwise. lTarget 3 also selects the long poll.
        /// </summary>
        private int SetSettingData(int lIONumber, int lWriteAddress, int lWriteWord, ushort[] wSetData, int lWriteAddress2, int lWriteWord2, ushort[] wSetData2, int lSpecialCommandID, int lTarget, ref int lComResult)
        {
            int result;
            int commandState = 0;
            int retryCount = 0;
            int writeAddress = lWriteAddress;
            int endAddress = lWriteAddress + lWriteWord;
            int writeAddress2 = lWriteAddress2;
            int endAddress2 = lWriteAddress2 + lWriteWord2;
            ushort[] buffer = new ushort[960];
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            if (1 != result)
            {
                return result;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return result;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return result;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return result;
            }
            int dataLength = wSetData.Length;
            // Example: lWriteWord 0x3000 with a 100-word array writes only 100 words, ending at
            // lWriteAddress + 100.
            if (lWriteWord > dataLength)
            {
                endAddress = dataLength + lWriteAddress;
            }
            int offset = 0;
            int remaining = endAddress - lWriteAddress;
            while (0 != remaining)
            {
                int chunk = (0x3c0 <= remaining) ? 960 : remaining;
                for (int i = 0; i < chunk; i++)
                {
                    buffer[i] = wSetData[offset + i];
                }
                result = this.SetSystemArea(lIONumber, writeAddress, chunk, buffer);
                if (1 != result)
                {
                    return result;
                }
                if (960 > chunk)
                {
                    break;
                }
                writeAddress += 0x3c0;
                remaining -= 960;
                offset += 960;
            }
            // The second region follows the same length cut and chunking as the first, reusing the
            // scratch buffer after the first region is fully written.
            int dataLength2 = wSetData2.Length;
            if (lWriteWord2 > dataLength2)
            {
                endAddress2 = dataLength2 + lWriteAddress2;
            }
            int offset2 = 0;
            int remaining2 = endAddress2 - lWriteAddress2;
            while (0 != remaining2)
            {
                int chunk = (0x3c0 <= remaining2) ? 960 : remaining2;
                for (int j = 0; j < chunk; j++)
                {
                    buffer[j] = wSetData2[offset2 + j];
                }
                result = this.SetSystemArea(lIONumber, writeAddress2, chunk, buffer);
                if (1 != result)
                {
                    return result;
                }
                if (960 > chunk)
                {
                    break;
                }
                writeAddress2 += 0x3c0;
                remaining2 -= 960;
                offset2 += 960;
            }
            // The command ID, the optional parameters and then state 1 are written in that order,
            // so the state write comes last, once the data and command are in place.
            ushort[] commandData = new ushort[] { (ushort) lSpecialCommandID };
            result = this.SetSystemArea(lIONumber, 0x801, 1, commandData);
            if (1 != result)
            {
                return result;
            }
            // Example: lTarget 3 writes 3 and 1, lTarget 2 writes 2 and 0, and lTarget 0 writes
            // nothing.
            if (0 != lTarget)
            {
                buffer[0] = (ushort) lTarget;
                if (3 == lTarget)
                {
                    buffer[1] = 1;
                }
                else
                {
                    buffer[1] = 0;
                }
                result = this.SetSystemArea(lIONumber, 0x804, 2, buffer);
                if (1 != result)
                {
                    return result;
                }
            }
            ushort[] stateData = new ushort[] { 1 };
            result = this.SetSystemArea(lIONumber, 0x800, 1, stateData);
            if (1 != result)
            {
                return result;
            }
            int waitTime;
            int retryLimit;
            // Only lTarget 3 uses the long poll; every other target, 0 included, uses three 10 ms
            // polls.
            if (3 == lTarget)
            {
                waitTime = 0x3e8;
                retryLimit = 20;
            }
            else
            {
                waitTime = 10;
                retryLimit = 3;
            }
            Thread.Sleep(waitTime);
            ushort[] pollData = new ushort[1];
            int pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
            commandState = pollData[0];
            while ((1 == pollResult) && (3 != commandState))
            {
                retryCount++;
                if (retryLimit <= retryCount)
                {
                    lComResult = 0xffff;
                    return pollResult;
                }
                Thread.Sleep(waitTime);
                pollData = new ushort[1];
                pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
                commandState = pollData[0];
            }
            if (1 != pollResult)
            {
                return pollResult;
            }
            ushort[] resultData = new ushort[1];
            // Reads the result word at 0x802 directly, the same word GetSpecialCommandResult
            // reads.
            result = this.GetSystemArea(lIONumber, 0x802, 1, ref resultData);
            int commandResult = resultData[0];
            lComResult = commandResult;
            if (1 != result)
            {
                return result;
            }
            if (0 != commandResult)
            {
                return 1;
            }
            // State 0 is written only after a zero result. On a nonzero result the method returns
            // 1 and leaves state 3 for the next opening check.
            return this.SetSpecialCommandState(lIONumber, 0);
        }

        /// <summary>
        /// Single-region form of SetSettingData. The length cut is applied before the state check,
        /// and a nonzero lTarget is written as one word to 0x804, with no second word.
        /// </summary>
        private int SetSettingData(int lIONumber, int lWriteAddress, int lWriteWord, ushort[] wSetData, int lSpecialCommandID, int lTarget, ref int lComResult)
        {
            int result;
            int commandState = 0;
            int retryCount = 0;
            int writeAddress = lWriteAddress;
            int endAddress = lWriteAddress + lWriteWord;
            ushort[] buffer = new ushort[960];
            int dataLength = wSetData.Length;
            if (lWriteWord > dataLength)
            {
                endAddress = dataLength + lWriteAddress;
            }
            // The opening state check runs after the length cut but before any data is written, so
            // a busy unit receives nothing.
            result = this.GetSpecialCommandState(lIONumber, ref commandState);
            if (1 != result)
            {
                return result;
            }
            if (3 == commandState)
            {
                result = this.SetSpecialCommandState(lIONumber, 0);
                if (1 != result)
                {
                    return result;
                }
                result = this.GetSpecialCommandState(lIONumber, ref commandState);
                if (1 != result)
                {
                    return result;
                }
            }
            if (0 != commandState)
            {
                lComResult = 0xfffe;
                return result;
            }
            int offset = 0;
            int remaining = endAddress - lWriteAddress;
            while (0 != remaining)
            {
                int chunk = (0x3c0 <= remaining) ? 960 : remaining;
                for (int i = 0; i < chunk; i++)
                {
                    buffer[i] = wSetData[offset + i];
                }
                result = this.SetSystemArea(lIONumber, writeAddress, chunk, buffer);
                if (1 != result)
                {
                    return result;
                }
                if (960 > chunk)
                {
                    break;
                }
                writeAddress += 0x3c0;
                remaining -= 960;
                offset += 960;
            }
            // The command ID goes in before the target parameter and the state-1 write that starts
            // the command.
            ushort[] commandData = new ushort[] { (ushort) lSpecialCommandID };
            result = this.SetSystemArea(lIONumber, 0x801, 1, commandData);
            if (1 != result)
            {
                return result;
            }
            if (0 != lTarget)
            {
                buffer[0] = (ushort) lTarget;
                result = this.SetSystemArea(lIONumber, 0x804, 1, buffer);
                if (1 != result)
                {
                    return result;
                }
            }
            ushort[] stateData = new ushort[] { 1 };
            result = this.SetSystemArea(lIONumber, 0x800, 1, stateData);
            if (1 != result)
            {
                return result;
            }
            int waitTime;
            int retryLimit;
            if (3 == lTarget)
            {
                waitTime = 0x3e8;
                retryLimit = 20;
            }
            else
            {
                waitTime = 10;
                retryLimit = 3;
            }
            Thread.Sleep(waitTime);
            ushort[] pollData = new ushort[1];
            int pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
            commandState = pollData[0];
            while ((1 == pollResult) && (3 != commandState))
            {
                retryCount++;
                if (retryLimit <= retryCount)
                {
                    lComResult = 0xffff;
                    return pollResult;
                }
                Thread.Sleep(waitTime);
                pollData = new ushort[1];
                pollResult = this.GetSystemArea(lIONumber, 0x800, 1, ref pollData);
                commandState = pollData[0];
            }
            if (1 != pollResult)
            {
                return pollResult;
            }
            // Unlike the two-region form, this one reads the result through
            // GetSpecialCommandResult.
            result = this.GetSpecialCommandResult(lIONumber, ref lComResult);
            if (1 != result)
            {
                return result;
            }
            if (0 != lComResult)
            {
                return 1;
            }
            return this.SetSpecialCommandState(lIONumber, 0);
        }

        /// <summary>
        /// Returns 1 when the range from lAddress to lAddress + lDataSize lies within
        /// 0x800..0x7a30, the same test the two system-area address methods write inline. Example:
        /// 0x7a00 with 0x30 words ends exactly at 0x7a30 and passes.
        /// </summary>
        private int JudgedInSystemArea(int lAddress, int lDataSize)
        {
            return (((0x800 <= lAddress) && ((lAddress + lDataSize) <= 0x7a30)) ? 1 : 0);
        }

        /// <summary>
        /// Reads the state word at 0x800. lCommandState is set from the buffer even when the read
        /// fails, so callers test the return value before the state.
        /// </summary>
        private int GetSpecialCommandState(int lIONumber, ref int lCommandState)
        {
            ushort[] stateData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x800, 1, ref stateData);
            lCommandState = stateData[0];
            return result;
        }

        /// <summary>
        /// Writing 1 starts the command placed at 0x801; writing 0 returns the word to 0, which
        /// every opening check requires before a new command.
        /// </summary>
        private int SetSpecialCommandState(int lIONumber, int lWriteState)
        {
            ushort[] stateData = new ushort[1];
            stateData[0] = (ushort) lWriteState;
            return this.SetSystemArea(lIONumber, 0x800, 1, stateData);
        }

        /// <summary>
        /// Writes only the command ID at 0x801; the command starts when SetSpecialCommandState
        /// writes 1.
        /// </summary>
        private int SetSpecialCommand(int lIONumber, int lSpecialCommandID)
        {
            ushort[] commandData = new ushort[1];
            commandData[0] = (ushort) lSpecialCommandID;
            return this.SetSystemArea(lIONumber, 0x801, 1, commandData);
        }

        /// <summary>
        /// Copies the unit's result word at 0x802 into lComResult; every caller treats 0 as success
        /// on the unit side.
        /// </summary>
        private int GetSpecialCommandResult(int lIONumber, ref int lComResult)
        {
            ushort[] resultData = new ushort[1];
            int result = this.GetSystemArea(lIONumber, 0x802, 1, ref resultData);
            lComResult = resultData[0];
            return result;
        }

        /// <summary>
        /// Reads lReadWord words from lReadAddress into wGetData. GetCommentData uses it for the
        /// block count and the block header at 0x804.
        /// </summary>
        private int GetResponseData(int lIONumber, int lReadAddress, int lReadWord, ref ushort[] wGetData)
        {
            return this.GetSystemArea(lIONumber, lReadAddress, lReadWord, ref wGetData);
        }

        /// <summary>
        /// Returns lAppCodePage unchanged when it is one of five accepted values. Otherwise it
        /// derives a code page from the LCID of the current thread's UI culture, and returns 0 when
        /// that LCID is not listed. Each case group lists LCIDs that share one primary language ID
        /// in the low byte, so neutral and regional forms map alike.
        /// </summary>
        private int GetCodePageByThreadCulture(int lAppCodePage)
        {
            switch (lAppCodePage)
            {
                case 0x3a4:
                    return 0x3a4;

                case 0x3a8:
                    return 0x3a8;

                case 0x3b5:
                    return 0x3b5;

                case 0x3b6:
                    return 0x3b6;

                case 0x4e4:
                    return 0x4e4;
            }
            // Example: a UI culture with LCID 0x409 falls in the last group and returns 0x4e4, and
            // so does 0x1009, whose low byte is also 0x09.
            int lcid = Thread.CurrentThread.CurrentUICulture.CompareInfo.LCID;
            switch (lcid)
            {
                case 0x11:
                case 0x411:
                    return 0x3a4;

                case 0x12:
                case 0x412:
                    return 0x3b5;

                case 0x4:
                case 0x404:
                case 0x804:
                case 0xc04:
                case 0x1004:
                case 0x1404:
                case 0x7c04:
                    return 0x3a8;

                case 0x7:
                case 0x407:
                case 0x807:
                case 0xc07:
                case 0x1007:
                case 0x1407:
                    // 0x4e8a is not among the pass-through values above, so passing it back in as
                    // lAppCodePage goes through the culture lookup again.
                    return 0x4e8a;

                case 0x9:
                case 0x409:
                case 0x809:
                case 0xc09:
                case 0x1009:
                case 0x1409:
                case 0x1809:
                case 0x1c09:
                case 0x2009:
                case 0x2409:
                case 0x2809:
                case 0x2c09:
                case 0x3009:
                case 0x3409:
                    return 0x4e4;
            }
            return 0;
        }

        /// <summary>
        /// Passes lPlcTypeID and the output pointer to Module1.arf. Returns 0 on success,
        /// 0x85020003 for a null output pointer, 0x85020014 when no client manager is attached, and
        /// 0x85020016 when arf returns 0.
        /// </summary>
        private unsafe uint GetPlcSeriesEx(int lPlcTypeID, int* lplPlcSeriesExType)
        {
            if (null == lplPlcSeriesExType)
            {
                return 0x85020003;
            }
            uint result = 0;
            CDZClientManager* clientManager = this.m_lpdzClientManager;
            if (null != clientManager)
            {
                if (0 == global::Module1.arf(clientManager, lPlcTypeID, lplPlcSeriesExType))
                {
                    result = 0x85020016;
                }
            }
            else
            {
                result = 0x85020014;
            }
            return result;
        }

        /// <summary>
        /// Builds a device name from the I/O number and reads five state values through
        /// GetStateDataFPGA. A result of 0 is treated as failure and forces bFpgaState to 0;
        /// otherwise element 4 equal to 1 sets it to 1. Returns GetStateDataFPGA's result
        /// unchanged.
        /// </summary>
        private int GetStateFPGAForCPU(ref int bFpgaState, int lIONumber)
        {
            int result;
            string deviceName;
            uint[] stateData = new uint[5];
            // Example: lIONumber 0x120 divided by 0x10 gives 0x12, so the name is "X120".
            deviceName = String.Format("X{0:X}0", lIONumber / 0x10);
            result = this.GetStateDataFPGA(5, deviceName, ref stateData);
            if (0 == result)
            {
                bFpgaState = 0;
                return 0;
            }
            // Any value in element 4 other than exactly 1 gives 0.
            bFpgaState = (1 == stateData[4]) ? 1 : 0;
            return result;
        }

        /// <summary>
        /// Calls Dispose(true) for the full teardown, then SuppressFinalize so the runtime does not
        /// run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Sets the public result codes before any instance exists.
        /// </summary>
        static CDZClientlib()
        {
            Success = 0;
            Error = 1;
            OutOfRange = 2;
            LCpuType = 9;
        }
    }
}
