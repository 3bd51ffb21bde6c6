/*
 * The iQ-R client: the connection to the CPU that the host engineering tool hands over (CPU type,
 * USB support, route, retry count, transfer settings), over CDZClientlib's device operations.
 */
namespace GalleRex.Elvivia
{
    /// <summary>
    /// Route from the PC to the CPU as the host writes it (XML-serialisable): lPcIfType 0 is USB,
    /// which needs no address; 1 is Ethernet, to szHostAddress:lPortNumber. lTimeOut in ms.
    /// </summary>
    public struct ST_CNCTDATA
    {
        public int lPcIfType;
        public string szHostAddress;
        public int lPortNumber;
        public int lTimeOut;
    }

    public class CDZClientLibTypeRProxy : CDZClientlib
    {
        private string m_szCpuTypeString;
        private bool m_bUsbSupported;
        private ST_CNCTDATA m_stCnctData;
        private int m_lRetryCount;
        private byte[] m_bTransferSetting;

        public bool SetCpuTypeString(string szCpuTypeString)
        {
            this.m_szCpuTypeString = szCpuTypeString;
            return !string.IsNullOrEmpty(szCpuTypeString);
        }

        public bool SetUsbSupportedFlg(bool bUSBSpt)
        {
            this.m_bUsbSupported = bUSBSpt;
            return true;
        }

        /// <summary>
        /// Takes the route; false when it cannot reach the CPU: USB where USB is not supported, or
        /// Ethernet without an address.
        /// </summary>
        public bool SetConnectionData(ST_CNCTDATA stCnctData, ref int lOperateTestKind)
        {
            this.m_stCnctData = stCnctData;
            if (0 == stCnctData.lPcIfType)
            {
                return this.m_bUsbSupported;
            }
            return (1 == stCnctData.lPcIfType) && !string.IsNullOrEmpty(stCnctData.szHostAddress);
        }

        public bool SetRetryCount(int lRetryCount, ref int lOperateTestKind)
        {
            this.m_lRetryCount = lRetryCount;
            return 0 <= lRetryCount;
        }

        public bool SetTranferSettingInformatin(byte[] bDataList, ref int lOperateTestKind)
        {
            this.m_bTransferSetting = bDataList;
            return null != bDataList;
        }
    }
}
