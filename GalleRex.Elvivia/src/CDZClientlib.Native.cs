/*
 * The other half of CDZClientlib: the tool session on the mailbox (ConnectUnit, the counterpart of
 * DisconnectUnit), the comment blocks' CRC, the teardown members, and the raw accessors that hand
 * each system-area, buffer-memory and CPU-device access on to the native client layer (CDZClient).
 * The raw accessors return 1 for OK and 0 for failure, as every caller in CDZClientlib.cs expects.
 */
namespace GalleRex.Elvivia
{
    using System.Diagnostics;

    public partial class CDZClientlib
    {
        /// <summary>
        /// The tool ID this process connects with; nonzero and the same for every session, so a
        /// session left open (a path that returns without DisconnectUnit) is reopened, not refused.
        /// </summary>
        private static readonly int ToolID = Process.GetCurrentProcess().Id;

        /// <summary>
        /// Opens the tool session that IsUnitConnected and DisconnectUnit check. Units whose info
        /// words 0 and 1 are both at least 2 get the tool ID in 0x804 (low) and 0x805 (high) and
        /// command 0x100 with the short poll; the unit keeps the ID in info words 14 and 15, and a
        /// nonzero lComResult is its refusal. Other units keep no session: tool ID 0, lComResult 0.
        /// </summary>
        private int ConnectUnit(int lIONumber, ref int lSettingToolID, ref int lComResult)
        {
            ushort[] unitInfo = new ushort[0x10];
            int result = this.GetSystemArea(lIONumber, 0x5a00, 0x10, ref unitInfo);
            if (1 != result)
            {
                return result;
            }
            if ((2 <= unitInfo[0]) && (2 <= unitInfo[1]))
            {
                ushort[] toolIDData = new ushort[] { (ushort) ToolID, (ushort) (ToolID >> 0x10) };
                result = this.SetSystemArea(lIONumber, 0x804, 2, toolIDData);
                if (1 != result)
                {
                    return result;
                }
                lSettingToolID = ToolID;
                return this.SetSpecialCommandOnly(lIONumber, 0x100, 0, ref lComResult);
            }
            lSettingToolID = 0;
            lComResult = 0;
            return 1;
        }

        /// <summary>
        /// CRC-32 (polynomial 0xEDB88320 reflected, start and final XOR 0xFFFFFFFF) over the first
        /// lDataSize words, each word taken low byte first. SetCommentData sends it with each
        /// block and GetCommentData checks it; the FPGA setting image carries the same CRC.
        /// </summary>
        public int CreateCRC32(ushort[] wData, int lDataSize)
        {
            uint crc = 0xffffffff;
            for (int i = 0; i < (lDataSize * 2); i++)
            {
                crc ^= (uint) ((wData[i / 2] >> ((i % 2) * 8)) & 0xff);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (0 != (crc & 1)) ? ((crc >> 1) ^ 0xedb88320) : (crc >> 1);
                }
            }
            return (int) ~crc;
        }

        /// <summary>
        /// Closes the engineering-tool project, if one was opened, and returns Success.
        /// </summary>
        public virtual unsafe uint CloseProject()
        {
            this.m_lpstProjectID = null;
            return 0;
        }

        /// <summary>
        /// Releases the engineering-tool platform that the client manager stands for.
        /// </summary>
        private unsafe int TerminatePlatform()
        {
            this.m_lpdzClientManager = null;
            return 0;
        }

        /// <summary>
        /// Last step of both Dispose paths: lets go of every native pointer.
        /// </summary>
        private unsafe void ReleaseNativePointers()
        {
            this.m_lpstProjectID = null;
            this.m_lpdzClientManager = null;
            this.m_lpdzClient = null;
            this.m_lpCabClient = null;
        }

        /// <summary>
        /// Reads lDataSize words of the system area from lAddress into wData; 0 when the range
        /// leaves 0x800..0x7a2f or wData is too short.
        /// </summary>
        private unsafe int GetSystemArea(int lIONumber, int lAddress, int lDataSize, ref ushort[] wData)
        {
            if ((1 != this.JudgedInSystemArea(lAddress, lDataSize)) || (null == wData) || (wData.Length < lDataSize))
            {
                return 0;
            }
            fixed (ushort* lpwData = wData)
            {
                return CDZClient.GetSystemArea(lIONumber, lAddress, lDataSize, lpwData);
            }
        }

        /// <summary>
        /// Writes the first lDataSize words of wData to the system area at lAddress; writing 1 to
        /// 0x800 starts the command in 0x801.
        /// </summary>
        private unsafe int SetSystemArea(int lIONumber, int lAddress, int lDataSize, ushort[] wData)
        {
            if ((1 != this.JudgedInSystemArea(lAddress, lDataSize)) || (null == wData) || (wData.Length < lDataSize))
            {
                return 0;
            }
            fixed (ushort* lpwData = wData)
            {
                return CDZClient.SetSystemArea(lIONumber, lAddress, lDataSize, lpwData);
            }
        }

        /// <summary>
        /// Reads the buffer-memory words at lAddress into wData, one per address.
        /// </summary>
        private unsafe int GetBufferMemory(int lIONumber, int[] lAddress, ref ushort[] wData)
        {
            if ((null == wData) || (wData.Length < lAddress.Length))
            {
                return 0;
            }
            fixed (int* lplAddress = lAddress)
            fixed (ushort* lpwData = wData)
            {
                return CDZClient.GetBufferMemory(lIONumber, lAddress.Length, lplAddress, lpwData);
            }
        }

        /// <summary>
        /// Reads lDataSize CPU bit devices from szDevice on (e.g. "X120") into ulData; 0 on failure.
        /// </summary>
        private unsafe int GetStateDataFPGA(int lDataSize, string szDevice, ref uint[] ulData)
        {
            if ((null == ulData) || (ulData.Length < lDataSize))
            {
                return 0;
            }
            fixed (uint* lpulData = ulData)
            {
                return CDZClient.GetDevice(szDevice, lDataSize, lpulData);
            }
        }
    }
}
