/*
 * Reads and writes the buffer memory and signal devices of a temperature control unit, loads its
 * profile-defined error, alarm and range tables, and runs a cyclic random-device monitor. Each
 * read or write first calls GetCabClient, which creates and initializes the shared m_dzClient on
 * first use. It then builds a device address from UnitDB and the unit's start I/O, brackets the
 * access with Open and Close, and returns a bool. CreateDB must run before any method that uses
 * m_unitDB, and ReadProfileData before the error, alarm and range lookups. Monitoring runs
 * StartMonitor, then repeated ReadRandomDeviceData, then StopMonitor, and three flags record how
 * far setup got so that teardown undoes only the steps that completed.
 */
#region Using
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Reflection;
using C1.Win.C1FlexGrid;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.ProfileAccess;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;
#endregion

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// 温度調節ユニットハンドル
    /// </summary>
    #region TempTurningHandller
    public class TempTurningHandller : IDisposable
    {
        // definition

        /// <summary>
        /// UnitDB　I/O領域R,RR,RZキャビネットモード
        /// </summary>
        public enum SYSMON_DATA
        {
            // 1:Base情報(形式)
            BASE_JISSO = 1,

            // 2：Base情報(動作)
            BASE_DOUSA,

            // 3:Unit情報(形式)
            UNIT_JISSO,

            // 4；Unit情報(動作)
            UNIT_DOUSA,

            // 5:機番、温度調節数格納エリア アドレス情報
            XY_INFO,

            // 6:Unit詳細情報格納エリア アドレス情報
            UNIT_DETAIL,

            // 7:Base用エリア(モニタ） アドレス情報
            BASE_MON,

            // 8:Unit用エリア(モニタ） アドレス情報
            UNIT_ALLMON,

            // 9:Unit用詳細情報(モニタ）1 アドレス情報
            DETAIL_MON1,

            // 10:Unit用詳細情報(モニタ）2 アドレス情報 
            DETAIL_MON2,

            // 11:Unitコードのみ
            UNIT_ONLYCODE,

            // 12:Baseオールインフォ（GD2アドレス）
            BASE_INFOALL,

            // 13:システムステータス
            SYSTEM_STATUS,

            // 14:Multiスロット数
            MULTI_INFO,

            // 15:サポート有無情報
            SUPPORT_INF,

            /// <summary>
            /// ELECAP_INFO, STOPELE_CNT and UNIT_JISSO2 continue the implicit numbering after
            /// SUPPORT_INF = 15, so they are 16, 17 and 18. Members are cast to int and passed to
            /// GetSystemMonitorDataRunForX, so inserting or reordering members changes the codes
            /// sent.
            /// </summary>
            ELECAP_INFO,

            STOPELE_CNT,

            UNIT_JISSO2
        }

        /// <summary>
        /// Outcome of Watch. SUCCESS means the polled bit reached the requested value, FAILURE
        /// means a read failed, and TIMEOUT, the starting value, means the polling time ran out
        /// first.
        /// </summary>
        public enum TEMPTURNING_RESULT
        {
            /// <summary>
            ///  成功
            /// </summary>
            TEMPTURNING_RESULT_SUCCESS = 0,

            /// <summary>
            ///  失敗
            /// </summary>
            TEMPTURNING_RESULT_FAILURE = 1,

            /// <summary>
            /// タイムアウト
            /// </summary>
            TEMPTURNING_RESULT_TIMEOUT = 2
        }

        /// <summary>
        /// Selects the prefix and address form built by GetDeviceAddr(TEMPTURNING_DEVICE_TYPE,
        /// int). UNKNOWN matches no case there and so yields an empty string.
        /// </summary>
        public enum TEMPTURNING_DEVICE_TYPE
        {
            /// <summary>
            ///  不明
            /// </summary>
            TEMPTURNING_DEVICE_UNKNOWN,

            /// <summary>
            ///  X
            /// </summary>
            TEMPTURNING_DEVICE_X,

            /// <summary>
            ///  Y
            /// </summary>
            TEMPTURNING_DEVICE_Y,

            /// <summary>
            /// U
            /// </summary>
            TEMPTURNING_DEVICE_U
        }

        /// <summary>
        /// The numeric values (BIT = 0, WORD = 1) index the length and address arrays in Read and
        /// Write directly. The order must therefore match the bit-then-word order of the
        /// DeviceReadRun and DeviceWriteRun arguments.
        /// </summary>
        public enum TEMPTURNING_DEVICE_RW_DATATYPE
        {
            /// <summary>
            ///  Bitデータ
            /// </summary>
            TEMPTURNING_DEVICE_RW_BIT,

            /// <summary>
            ///  Wordデータ
            /// </summary>
            TEMPTURNING_DEVICE_RW_WORD
        }

        /// <summary>
        /// By declaration order, VALUE_OFF is 0 and VALUE_ON is 1.
        /// </summary>
        public enum TEMPTURNING_BIT_VALUE
        {
            /// <summary>
            /// OFF
            /// </summary>
            VALUE_OFF,

            /// <summary>
            /// ON
            /// </summary>
            VALUE_ON
        }

        /// <summary>
        /// ユニットデータ保存タイプ
        /// </summary>
        private enum DEVICE_IO_TYPE
        {
            /// <summary>
            /// 読み込み
            /// </summary>
            READ
            , Write
        }

        /// <summary>
        /// 範囲比較タイプ
        /// </summary>
        public enum RANGE_COMPARE_TYPE : ushort
        {
            /// <summary>
            /// 値一致
            /// </summary>
            NEQ = 0x0000
            ,
            /// <summary>
            /// より大きい
            /// </summary>
            RT = 0x0001
            ,
            /// <summary>
            /// 以上
            /// </summary>
            RTE = 0x0002
            ,
            /// <summary>
            /// より小さい
            /// </summary>
            LT = 0x0004
            ,
            /// <summary>
            /// 以下
            /// </summary>
            LTE = 0x0008
        }

        /// <summary>
        /// Compared with the value returned by m_dzClient.DoModal in ShowUnitSelectDlg; any other
        /// value makes that method return false.
        /// </summary>
        private const int DLG_OK = 1; // DoModalの戻り値

        /// <summary>
        /// Default polling interval for Watch. It is passed to Thread.Sleep in milliseconds and
        /// also serves as the step of Watch's elapsed-time counter.
        /// </summary>
        private const int TEMPTURNING_WATCH_RETRYSPAN_DEFAULT = 500; // 0.5 [sec]
        /// <summary>
        /// Count of system monitor slots. The scan in CheckSysMonData stops at 130 bytes, which is
        /// two bytes for each of these 65 slots.
        /// </summary>
        private const int SYSMON_MAXSLOT          = 65;
        /// <summary>
        /// OpenSensorComp fills {0} with the folder of the executing assembly, so the sensor dialog
        /// DLL is loaded from beside this assembly rather than from the current directory.
        /// </summary>
        private const string TEMPTURNING_SENSOR_DLLPATH   = "{0}\\SensorCompTypeR.Impl.dll";
        /// <summary>
        /// Full type name passed to Assembly.GetType in OpenSensorComp. If no type in the loaded
        /// DLL matches, GetType returns null, Activator.CreateInstance throws, and the catch makes
        /// OpenSensorComp return 1.
        /// </summary>
        private const string TEMPTURNING_SENSOR_NAMESPACE = "Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.SensorCompTypeR.SensorCompDlg";
        // monitor

        protected const int TEMPTURNING_CABMONITOR_TIMER = 200; // 0.2 [sec]

        // string definition
        private const string MONITOR_DEVICE_FORMAT              = "{0}\0";


        // private member
        #region private member

        private bool m_lockShowNaviMessage = false;    // ナビ監視機能エラー表示中
        /// <summary>
        /// ShowErrorMessage and ShowNaviErrorMessage both lock on this object, so only one message
        /// display runs at a time across threads.
        /// </summary>
        private object m_lockErrorMessage = new object();

        /// <summary>
        /// Set once MMRandomDeviceCreate succeeds in StartCabMonitor, and cleared when StopMonitor
        /// closes it with MMRandomDeviceCreateClose. SetMonitorStatus can also overwrite it
        /// directly, which changes what StopMonitor tries to close.
        /// </summary>
        private bool m_bIsMonitor = false;     // モニタ中フラグ
        /// <summary>
        /// Only stored and returned through SetProtStatus and GetProtStatus; no other method here
        /// reads it.
        /// </summary>
        private bool m_bIsProt    = false;     // プロットモードかどうか
        /// <summary>
        /// Set by StartCabMonitor after MMRandomDeviceCrtOpen succeeds. StopMonitor uses it to
        /// decide whether to call MMRandomDeviceCrtOpenClose.
        /// </summary>
        private bool m_bisCabOpen = false;     // モニタ中フラグ
        /// <summary>
        /// Set after MMRandomDeviceStart succeeds and cleared by StopCabMonitor. While it is true,
        /// StartCabMonitor does not call MMRandomDeviceStart again.
        /// </summary>
        private bool m_bisCabMonitor = false;     // モニタ中フラグ

        /// <summary>
        /// CAB通信DLL
        /// </summary>
        private IUnitToolCommonOperationController m_dzClient = null;

        /// <summary>
        /// 保存ONロックフラグ
        /// </summary>
        /// <remarks>排他。true:他の保存処理処理中ロック</remarks>
        private bool m_lock = false;

        /// <summary>
        /// Open状態
        /// </summary>
        /// <remarks>IO毎に管理する必要がある</remarks>
        private bool m_open = false;

        //
        // モニタ作成データ長
        public ulong m_ulBitLength;
        /// <summary>
        /// Together with m_ulBitLength, these counts size the buffers in ReadRandomDeviceData and
        /// are passed to MMRandomDeviceStart as the bit, word, double-word and quad-word device
        /// counts. No method here assigns them, so they hold whatever a caller stored, zero by
        /// default.
        /// </summary>
        public ulong m_ulWordLength;
        public ulong m_ulDwordLength;
        public ulong m_ulQwordLength;
        /// <summary>
        /// Address table created by CreateDB. Every method that builds a device address
        /// dereferences it without a null check, so CreateDB has to run first.
        /// </summary>
        private UnitDB m_unitDB = null;
        /// <summary>
        /// Error and alarm definitions loaded by ReadProfileData and searched linearly by
        /// GetErrorInfo and GetAlarmInfo. Both stay null until ReadProfileData runs.
        /// </summary>
        List<ST_ERROR_INFO> m_errorInfo = null;
        List<ST_ALARM_INFO> m_alarmInfo = null;
        /// <summary>
        /// Range limits loaded by ReadProfileData. The list index is the channel, the outer key is
        /// the input range, and the inner dictionary maps keys to lists of ST_RANGE_INFO.
        /// GetRangeInfo reads the list stored under inner key 0.
        /// </summary>
        public List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>> m_rangeInfoMax = null;
        public List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>> m_rangeInfoMin = null;

        /// <summary>
        /// Name passed with every range query in ReadProfileData, both to GetRangeComboInfo and to
        /// GetRangeInfo.
        /// </summary>
        private const string B_BASICSETTING = "B_BasicSetting";

        /// <summary>
        /// Number of channels read by the per-channel loops. Arrays passed to GetCHInputRange,
        /// GetCHTargetValSet, GetCHTargetValMonitor, GetAlarmDeadZone and GetControlCycle need at
        /// least 4 elements.
        /// </summary>
        private const int SYSMON_MAX_UNIT       = 4;
        /// <summary>
        /// Count and period used by ClearError's flag polling and as the cap on no-current-value
        /// retries in ReadRandomDeviceData. ClearError's loop uses &lt;=, so it polls up to 51
        /// times.
        /// </summary>
        private const int SLEEP_LOOP_NUM = 50;
        private const int SLEEP_MS = 100;

        /// <summary>
        /// Sleep in milliseconds before retrying MMRandomDeviceGetValue after each of the two error
        /// codes below.
        /// </summary>
        private const int SLEEP_ESMON_NO_GET_CURVALUE = 100;
        private const int SLEEP_ESCOMM_NOOPEN_ERR = 500;

        /// <summary>
        /// Error codes from m_dzClient.GetLastError that ReadRandomDeviceData retries on. The first
        /// is retried up to 50 times with 100 ms sleeps, the second up to 10 times with 500 ms
        /// sleeps.
        /// </summary>
        private const uint ESMON_NO_GET_CURVALUE = 0x02000010;
        private const uint ESCOMM_NOOPEN_ERR      = 0x01801003;


        /// <summary>
        /// Codes tested by CheckMonCondError. ESCOMM_RECEIVE_DATA_ERR and ESCOMM_TIMEOUT_ERR also
        /// serve as the upper limits of its first two magnitude bands.
        /// </summary>
        private const ulong ESCOMM_TIMEOUT_ERR      = 0x0180840B;
        private const ulong ESCOMM_RECEIVE_DATA_ERR = 0x01802007;
        private const ulong ESCOMM_CONDITION_FAIL_ERR = 0x01802045;
        private const ulong ESCOMM_USBD_TIMEOUT_ERR = 0x01808505;
        private const ulong ESCOMM_USBD_MISC_ERR = 0x01808507;
        private const ulong DNAVI_FAKE_ESERR__MM_SAME_ERROR = 0x0180FFF0;

        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize keeps the finalizer from calling DisposeDzClient again after an
            // explicit Dispose.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is not consulted; the same client release runs from Dispose and
            // from the finalizer.
            DisposeDzClient();
        }

        #endregion

        /// <summary>
        /// dzClient破棄
        /// </summary>
        public void DisposeDzClient()
        {
            // Setting m_dzClient to null after disposing makes repeat calls no-ops, so Dispose,
            // the finalizer and direct calls can all run. Any later method that calls GetCabClient
            // then creates and initializes a fresh proxy. The cast expects the proxy type that
            // GetCabClient creates.
            if (null != m_dzClient)
            {
                ((UnitToolCommonOperationControllerProxy)m_dzClient).Dispose();
                m_dzClient = null;
            }
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        /// <remarks>書いておかないと、GC時にdzClientのデストラクタが呼ばれる　（＝開放タイミングが限定できない）</remarks>
        ~TempTurningHandller()
        {
            DisposeDzClient();
        }

        /// <summary>
        /// ユニット情報（ProFile.ini)の読み込み
        /// </summary>
        /// <param name="szUnitName"></param>
        /// <param name="iCH"></param>
        /// <param name="InputRangeInfo"></param>
        /// <returns></returns>
        public bool ReadProfileData(string szUnitName, ref int iCH
                                  , ref List<Dictionary<int, Dictionary<int, string>>> InputRangeInfo)
        {
            // Each profile step runs in order, and the method returns false at the first failure,
            // leaving the later outputs untouched. The using block disposes the accessor on every
            // return path.
            using (IProfileAccessor accessor = new ProfileAccessor())
            {
                if (!accessor.Initialize(szUnitName))
                {
                    return false;
                }

                // 入力チャンネル数取得
                if (!accessor.GetChannelCount(ref iCH))
                {
                    return false;
                }

                // エラー設定情報取得
                m_errorInfo = new List<ST_ERROR_INFO>();
                // The member lists are replaced with new empty lists before filling. A failure
                // here or later therefore leaves whatever the accessor put into them, not the
                // previous contents.
                if (!accessor.GetErrorInfo(ref m_errorInfo))
                {
                    return false;
                }

                // アラーム情報取得
                m_alarmInfo = new List<ST_ALARM_INFO>();
                if (!accessor.GetAlarmInfo(ref m_alarmInfo))
                {
                    return false;
                }

                // レンジ情報取得
                GXW3StringID stID_23001 = (GXW3StringID)4000001;
                GXW3StringID stID_23002 = (GXW3StringID)4000002;
                GXW3StringID stID_23003 = (GXW3StringID)4000000;

                using (StringTable stringTable = StringTable.CreateStringTable(this))
                {
                    // The three localized strings are the names under which the range maximum,
                    // range minimum and input-range combo entries are looked up, each together
                    // with B_BASICSETTING.
                    string szRangeMax = stringTable.GetString(stID_23001); 
                    string szRangeMin = stringTable.GetString(stID_23002);
                    string szInputRange = stringTable.GetString(stID_23003);

                    // InputRangeInfo belongs to the caller; it is filled here and not kept in a
                    // field.
                    if (!accessor.GetRangeComboInfo(TempTurningHandller.B_BASICSETTING, szInputRange, ref InputRangeInfo))
                    {
                        return false;
                    }

                    // m_rangeInfoMax and m_rangeInfoMin are replaced only at this point, so an
                    // earlier failure keeps the previous range tables.
                    m_rangeInfoMax = new List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>>();
                    if (!accessor.GetRangeInfo(TempTurningHandller.B_BASICSETTING, szRangeMax, ref m_rangeInfoMax))
                    {
                        return false;
                    }

                    m_rangeInfoMin = new List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>>();
                    if (!accessor.GetRangeInfo(TempTurningHandller.B_BASICSETTING, szRangeMin, ref m_rangeInfoMin))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// DB
        /// </summary>
        /// <param name="properCode"></param>
        /// <remarks>unitList_Dに変更になったらサポートタイプ毎に根本からだめ？！CABが切り替わったら部位選択からやり直すのか？</remarks>
        public void CreateDB(UInt32 properCode)
        {
            // UnitDB.CreateDB returns a factory for the given proper code. Invoking it produces
            // the table stored in m_unitDB, replacing any earlier one.
            var func = UnitDB.CreateDB(properCode);
            m_unitDB = func();
        }
        /// <summary>
        /// Qモードデバイスかどうかを判定する
        /// </summary>
        /// <returns>Qモード：T</returns>
        public bool GetIsQMode()
        {
            // Throws NullReferenceException if CreateDB has not been called yet.
            return m_unitDB.IsQUnit;
        }
        /// <summary>
        /// 形式コード
        /// </summary>
        public UInt32 GetProperCode()
        {
            // These client getters return 0 or an empty string when no client could be obtained,
            // the same as a real zero value. Nothing is cached; each call goes back to the client.
            UInt32 uiProper = 0;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                uiProper = m_dzClient.GetProperCode();

            }
            return uiProper;
        }
        /// <summary>
        /// スロット
        /// </summary>
        public UInt16 GetSlotNoIO()
        {
            // Same pattern as GetProperCode, returning the slot number or 0.
            UInt16 sSlotNoIO = 0;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                sSlotNoIO = m_dzClient.GetSlotNoIO();
            }
            return sSlotNoIO;
        }
        /// <summary>
        /// 開始I/O
        /// </summary>
        public UInt16 GetStartIO()
        {
            // Fetched from the client on every call. The address builders in this class call it
            // once per address they compute.
            UInt16 sStartIO = 0;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                sStartIO = m_dzClient.GetStartIO();
            }
            return sStartIO;
        }
        /// <summary>
        /// ユニット名
        /// </summary>
        public string GetUnitName()
        {
            // Empty string when the client is unavailable.
            string unitName = "";
            this.GetCabClient();
            if (null != m_dzClient)
            {
                unitName = m_dzClient.GetUnitName();
            }
            return unitName;
        }

        /// <summary>
        /// 制御モード
        /// </summary>
        public bool GetControlMode(ref short controlMode)
        {
            bool blRet = false;
            string szAddress = "";
            this.GetCabClient();
            if (null != m_dzClient)
            {
                // The address combines the unit's start I/O with the ControlMode offset from
                // UnitDB.
                szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.ControlMode);
                // A single word read sits between Open and Close. The Close result is ignored, so
                // the return value reflects only Open and Read.
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (blRet)
                {
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    // The 16-bit word arrives in a UInt32 and is cast to short, so raw values
                    // above 0x7FFF become negative; for example, 0xFFFF reads as -1.
                    controlMode = (short)uiBuf;
                    this.Close(DEVICE_IO_TYPE.READ);
                }
            }
            return blRet;
        }

        /// <summary>
        /// CH入力レンジ
        /// </summary>
        /// <returns></returns>
        public bool GetCHInputRange(ref short[] sInputRange)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                // One Open covers all four channel reads, unlike GetControlCycle, which opens once
                // per channel.
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (!blRet)
                {
                    return false;
                }

                for (int i = 0; i < SYSMON_MAX_UNIT; i++)
                { 
                    //チャンネルのレンジ取得
                    string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.InputRange[i]);
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    // The element is written before the failure check. On a failed Read, uiBuf
                    // stays 0, so that channel's slot is set to 0 before the method closes and
                    // returns false.
                    sInputRange[i] = (short)uiBuf;
                    if (!blRet)
                    {
                        this.Close(DEVICE_IO_TYPE.READ);
                        return false;
                    }
                }                

                // When every read succeeds, the result is that of Close, so a failing Close makes
                // the whole call false.
                blRet = this.Close(DEVICE_IO_TYPE.READ);

                if (!blRet)
                {
                    return false;
                }
            }
            return blRet;
        }

        /// <summary>
        /// CH目標値設定値
        /// </summary>
        /// <returns></returns>
        public bool GetCHTargetValSet(ref short[] sTargetVal)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (!blRet)
                {
                    return false;
                }

                // Same open-once, four-read, close pattern as GetCHInputRange, using the
                // TargetValSet offsets.
                for (int i = 0; i < SYSMON_MAX_UNIT; i++)
                {
                    //CHの目標値設定値取得                   
                    string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.TargetValSet[i]);
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sTargetVal[i] = (short)uiBuf;
                    if (!blRet)
                    {
                        this.Close(DEVICE_IO_TYPE.READ);
                        return false;
                    }
                }

                blRet = this.Close(DEVICE_IO_TYPE.READ);

                if (!blRet)
                {
                    return false;
                }
            }
            return blRet;
        }

        /// <summary>
        /// CH目標値モニタ値
        /// </summary>
        /// <returns></returns>
        public bool GetCHTargetValMonitor(ref short[] sTargetVal)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (!blRet)
                {
                    return false;
                }

                // Same pattern, using the TargetValMonitor offsets.
                for (int i = 0; i < SYSMON_MAX_UNIT; i++)
                {
                    //CHの目標値モニタ値取得               
                    string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.TargetValMonitor[i]);
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sTargetVal[i] = (short)uiBuf;
                    if (!blRet)
                    {
                        this.Close(DEVICE_IO_TYPE.READ);
                        return false;
                    }
                }
                blRet = this.Close(DEVICE_IO_TYPE.READ);

                if (!blRet)
                {
                    return false;
                }
            }
            return blRet;
        }

        /// <summary>
        /// アラームモード
        /// </summary>
        public bool GetAlarmMode(int iCH, short AlarmNo, ref short sAlarmMode)
        {
            bool blRet = false;
            string szAddress = "";

            this.GetCabClient();
            if (null != m_dzClient)
            {
                //アラーム選択
                switch (AlarmNo)
                {
                    // AlarmNo 1 to 4 selects one of four per-channel offset tables. iCH is
                    // 1-based, so channel 1 uses index 0. Any other AlarmNo leaves szAddress
                    // empty, and the open and read below still go ahead with it.
                    case 1:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmMode1[iCH - 1]);
                        break;
                    case 2:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmMode2[iCH - 1]);
                        break;
                    case 3:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmMode3[iCH - 1]);
                        break;
                    case 4:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmMode4[iCH - 1]);
                        break;
                }
                // Open and Close bracket a single word read; the Close result does not affect the
                // return value.
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (blRet)
                {
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sAlarmMode = (short)uiBuf;
                    this.Close(DEVICE_IO_TYPE.READ);
                }
            }
            return blRet;
        }

        /// <summary>
        /// アラーム不感帯
        /// </summary>
        public bool GetAlarmDeadZone(ref short[] sAlarmDeadZone)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (!blRet)
                {
                    return false;
                }

                // Same open-once pattern, using the AlarmDeadZone offsets, one word per channel.
                for (int i = 0; i < SYSMON_MAX_UNIT; i++)
                {
                    //CHのアラーム不感帯取得                   
                    string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmDeadZone[i]);
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sAlarmDeadZone[i] = (short)uiBuf;
                    if (!blRet)
                    {
                        this.Close(DEVICE_IO_TYPE.READ);
                        return false;
                    }
                }

                blRet = this.Close(DEVICE_IO_TYPE.READ);

                if (!blRet)
                {
                    return false;
                }
            }
            return blRet;
        }

        /// <summary>
        /// ×10℃
        /// </summary>
        public bool GetAlarmVal(int iCH, short AlarmNo, ref short sAlarmVal)
        {
            bool blRet = false;
            string szAddress = "";

            this.GetCabClient();
            if (null != m_dzClient)
            {
                //アラーム選択
                switch (AlarmNo)
                {
                    case 1:
                        // Unlike GetAlarmMode, the offset comes from a name lookup, "Alarm1" to
                        // "Alarm4", for the zero-based channel iCH - 1. It is cast to uint before
                        // being combined with the start I/O.
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), (uint)m_unitDB.GetAddress("Alarm1", iCH - 1));
                        break;
                    case 2:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), (uint)m_unitDB.GetAddress("Alarm2", iCH - 1));
                        break;
                    case 3:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), (uint)m_unitDB.GetAddress("Alarm3", iCH - 1));
                        break;
                    case 4:
                        szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), (uint)m_unitDB.GetAddress("Alarm4", iCH - 1));
                        break;
                }
                // As in GetAlarmMode, an AlarmNo outside 1 to 4 reads from an empty address, and
                // the Close result is ignored.
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (blRet)
                {
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sAlarmVal = (short)uiBuf;
                    this.Close(DEVICE_IO_TYPE.READ);
                }
            }
            return blRet;
        }

        /// <summary>
        /// エラー,アラームコード
        /// </summary>
        /// <param name="sErrInfo"></param>
        /// <param name="sAlmInfo"></param>
        public bool GetErrAlmCode(ref short sErrInfo, ref short sAlmInfo)
        {
            bool blRet = false;

            this.GetCabClient();
            if (null != m_dzClient)
            {
                // Both codes are read under one Open, and each failure closes the device before
                // returning false.
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (!blRet)
                {
                    return false;
                }

                string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.ErrorCode);
                UInt32 uiBuf = 0;
                blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);

                if (!blRet)
                {
                    this.Close(DEVICE_IO_TYPE.READ);
                    return false;
                }
                // sErrInfo and sAlmInfo are assigned only after a successful read, so on failure
                // the caller's values stay as they were.
                sErrInfo = (short)uiBuf;

                szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.AlarmCode);
                UInt32 uiBufWord = 0;
                blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBufWord);

                if (!blRet)
                {
                    this.Close(DEVICE_IO_TYPE.READ);
                    return false;
                }
                sAlmInfo = (short)uiBufWord;

                blRet = this.Close(DEVICE_IO_TYPE.READ);


                if (!blRet)
                {
                    return false;
                }
            }
            return blRet;
        }



        // private method

        #region private method

        /// <summary>
        /// デバイスのOPEN
        /// </summary>
        /// <returns>成功要求結果</returns>
        private bool Open(DEVICE_IO_TYPE type)
        {
            // 戻り値
            bool retVal = false;
            // Read and write opens use separate client calls but share the single m_open flag, so
            // the flag does not record which kind of access is open.
            int errCode = 0;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                if (DEVICE_IO_TYPE.READ == type)
                {
                    //１箇所でのUnit通信は一つのみ
                    retVal = m_dzClient.DeviceReadOpen(ref errCode);
                }
                else
                {
                    //１デバッグ画面は１箇所からアクセス、アクセスはMasterとAux別で１デバッグ画面可能
                    retVal = m_dzClient.DeviceWriteOpen(ref errCode);
                }

                if (retVal)
                {
                    // Close checks this flag and makes no client call while it is false.
                    m_open = true;
                }
                else
                {
                    // A failed open is reported to the user here. Callers then return false
                    // without calling Close.
                    this.ShowNaviErrorMessage();
                }
            }
            return retVal;
        }

        /// <summary>
        /// デバイスのCloase
        /// </summary>
        /// <returns>成功要求結果</returns>
        private bool Close(DEVICE_IO_TYPE type)
        {
            // 戻り値
            bool retVal = false;
            int errCode = 0;
            this.GetCabClient();
            // Without a client or an open device, this returns false and makes no client call.
            if ((null != m_dzClient) && (m_open))
            {
                if (DEVICE_IO_TYPE.READ == type)
                {
                    retVal = m_dzClient.DeviceReadClose(ref errCode);
                }
                else
                {
                    retVal = m_dzClient.DeviceWriteClose(ref errCode);
                }

                if (!retVal)
                {
                    this.ShowNaviErrorMessage();
                }
                // The flag is cleared even when the close call fails, so a second Close does
                // nothing.
                m_open = false;
            }
            return retVal;
        }

        /// <summary>
        /// ユニットの指定デバイスの読み込み監視
        /// </summary>
        /// <returns></returns>
        public bool StartMonitor(TempTurningDlg tempTurningDlg)
        {
            // ChkCPUType retries identification up to six times. If it still fails, no monitor
            // object is created.
            if(!ChkCPUType())
            {
                return false;
            }

            List<string> BitaddrList = new List<string>();
            List<string> WordaddrList = new List<string>();
            List<string> DwordaddrList = new List<string>();
            List<string> QwordaddrList = new List<string>();

            // The dialog fills the four address lists in bit, word, double-word and quad-word
            // order, and StartCabMonitor passes them to the client in that order with a 200 ms
            // cycle.
            tempTurningDlg.MakeDeviceList(ref BitaddrList, ref WordaddrList, ref DwordaddrList, ref QwordaddrList);
	        if(!this.StartCabMonitor(BitaddrList,WordaddrList,DwordaddrList,QwordaddrList,TEMPTURNING_CABMONITOR_TIMER))
            {
                return false;
            }
            return true;

        }

        /// <summary>
        /// モニタを終了する
        /// </summary>
        public void StopMonitor()
        {
            int iRetErr = 0;

            // Teardown runs in reverse of StartCabMonitor's setup. It stops and deletes the
            // registered devices, closes what MMRandomDeviceCrtOpen opened, then closes the
            // created object; each step runs only if its flag shows that step completed.
            if (m_bisCabMonitor)
            {
                this.StopCabMonitor();
            }
            if (m_bisCabOpen)
            {
                // Return values and iRetErr are ignored here, and the flag is cleared regardless.
                m_dzClient.MMRandomDeviceCrtOpenClose(ref iRetErr);
                m_bisCabOpen = false;
            }
            if (m_bIsMonitor)
            {
                m_dzClient.MMRandomDeviceCreateClose(ref iRetErr);
                m_bIsMonitor = false;
            }
        }

        /// <summary>
        /// ユニットのデバイスの読み込み監視
        /// </summary>
        /// <returns></returns>
        public bool StartCabMonitor(List<string> BitaddrList, List<string> WordaddrList, List<string> DwordaddrList, List<string> QwordaddrList, int cycleTime)
        {
            // A monitor left from an earlier call is torn down first, so a second call restarts
            // monitoring rather than stacking a second one.
            if (this.m_bIsMonitor)
            {
                this.StopMonitor();
            }
            int errCode = 0;
            // Uses m_dzClient directly without calling GetCabClient, so a client must already
            // exist; StartMonitor reaches this only after ChkCPUType has used it.
            if (!m_dzClient.MMRandomDeviceCreate(ref errCode))
            {
                return false;
            }
            // Set right after creation succeeds, so the StopMonitor calls on later failures also
            // close the created object.
            m_bIsMonitor = true;

            if (!m_dzClient.MMRandomDeviceCrtOpen(cycleTime, ref errCode))
            {
                StopMonitor();
                return false;
            }
            // Each address is followed by a NUL character; for example, the list X0, Y10 becomes
            // X0, NUL, Y10, NUL in one string. An empty list gives an empty string.
            string bitList = BitaddrList.Aggregate(new StringBuilder(),
                                (sb, addr) => sb.AppendFormat(MONITOR_DEVICE_FORMAT, addr)).ToString();
            string wordList = WordaddrList.Aggregate(new StringBuilder(),
                                (sb, addr) => sb.AppendFormat(MONITOR_DEVICE_FORMAT, addr)).ToString();
            string dwordList = DwordaddrList.Aggregate(new StringBuilder(),
                                (sb, addr) => sb.AppendFormat(MONITOR_DEVICE_FORMAT, addr)).ToString();
            string qwordList = QwordaddrList.Aggregate(new StringBuilder(),
                                (sb, addr) => sb.AppendFormat(MONITOR_DEVICE_FORMAT, addr)).ToString();

            // Marked only after MMRandomDeviceCrtOpen succeeded above, so that StopMonitor knows
            // to close it.
            m_bisCabOpen = true;

            if (!m_bisCabMonitor)
            {
                // The length arguments come from the m_ul*Length fields, not from the counts of
                // the lists built above.
                if (!m_dzClient.MMRandomDeviceStart(m_ulBitLength, m_ulWordLength,
                    m_ulDwordLength, m_ulQwordLength, bitList, wordList,
                                dwordList, qwordList, ref errCode))
                {
                    StopMonitor();
                    return false;
                }
                m_bisCabMonitor = true;
            }

            return true;
        }

        private bool StopCabMonitor()
        {
            int errCode = 0;
            // Both client calls are made even if the first fails, and the flag is cleared either
            // way. The method returns true only if both succeeded.
            bool bStop = m_dzClient.MMRandomDeviceStop(ref errCode);
            bool bDelete = m_dzClient.MMRandomDeviceDeleteAll(ref errCode);
            m_bisCabMonitor = false;
            if ((!bDelete) || (!bStop))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// エラーメッセージ表示
        /// </summary>
        /// <param name="id"></param>
        public void ShowErrorMessage(GXW3StringID id)
        {
            // The flag check before the lock lets a call made while a box is showing return at
            // once. This includes a re-entrant call on the same thread, which the lock alone would
            // let through because Monitor locks are re-entrant.
            if (!this.m_lock)
            {
                lock (this.m_lockErrorMessage)
                {
                    this.m_lock = true;
                    using (StringTable stringTable = StringTable.CreateStringTable(this))
                    {
                        MessageBox.Show(stringTable.GetString(id),
                                        stringTable.GetString((GXW3StringID)Mileria.GXW3.Resource.Common.StringID.IDS_COMMON_APPNAME),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                        // m_lock is cleared only after the user closes the box.
                        this.m_lock = false;
                    }
                }
            }
        }

        /// <summary>
        /// ユニット性質コードチェック
        /// </summary>
        /// <returns>エラー処理の不備等でコードの取得に失敗するとfalseを戻す</returns>
        public bool ChkCPUType()
        {
            // The out values from NeoWhoAreYou are not examined; only whether the call succeeds
            // matters here.
            bool blRet = true;
            int callcnt = 0;
            // 性質コード(向き)
            int iTurn = 0;

            // 機器設定形式名称(2段目の文字列)
            int iMacEx0Siz = 1;
            string szMacEx0 = "";

            // レベル
            int iInside = 1;
            int iLevel = 0;
            int iStNumber = 0;

            // ベース性質コード(向き)
            uint uiBase = 0;

            int iTableSize = 1;
            uint uiTurn = 0;

            int iTurnNum = 0;

            // The call repeats until it succeeds or callcnt passes 5. callcnt is 1 after the first
            // try, so at most six calls are made, with no delay between them.
            do
            {
                blRet = m_dzClient.NeoWhoAreYou(ref iTurn, iMacEx0Siz, szMacEx0, iInside
                                , ref iLevel, ref iStNumber, ref uiBase
                                , iTableSize, ref uiTurn, ref iTurnNum);
                callcnt++;
            } while ((blRet == false) && (callcnt <= 5));
            if (!blRet)
            {
                // This calls the client's own error display directly, not this class's
                // ShowNaviErrorMessage, so m_lock does not suppress it.
                m_dzClient.ShowNaviErrorMessage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// ナビ監視機能エラーがあった場合に表示する
        /// </summary>
        /// <remarks>同期必要</remarks>
        public void ShowNaviErrorMessage()
        {
            // Skipped when there is no client or while ShowErrorMessage holds m_lock.
            if ((null != m_dzClient) && (!this.m_lock))
            {
                lock (this.m_lockErrorMessage)
                {
                    // GetLockStatus returns true for as long as the client's display call runs.
                    this.m_lockShowNaviMessage = true;       // 複数のメッセージを保留ナビエラー
                    m_dzClient.ShowNaviErrorMessage();
                    this.m_lock = false;
                    this.m_lockShowNaviMessage = false;       // 複数のメッセージを保留ナビエラー
                }
            }
        }

        /// <summary>
        /// ナビエラー状態
        /// </summary>
        /// <returns></returns>
        public bool GetLockStatus()
        {
            return this.m_lockShowNaviMessage;
        }

        /// <summary>
        /// 性質コード、スロットNo.、I/O先頭アドレス取得
        /// </summary>
        private void GetCabClient()
        {
            // The proxy is created only once; while m_dzClient is non-null, later calls return at
            // once. Because the proxy is assigned before Initialize and SetInitialParameter run, a
            // failure in those steps shows ID_23035 but leaves the client in place, and later
            // calls do not repeat initialization.
            if (null == m_dzClient)
            {
                m_dzClient = new UnitToolCommonOperationControllerProxy();

                int errCode = 0;
                if (null == m_dzClient)
                {
                    this.ShowErrorMessage(GXW3StringID.ID_23035);
                    return;
                }
                if (!m_dzClient.Initialize())
                {
                    this.ShowErrorMessage(GXW3StringID.ID_23035);
                    return;
                }
                if (!m_dzClient.SetInitialParameter(ref errCode))
                {
                    this.ShowErrorMessage(GXW3StringID.ID_23035);
                    return;
                }
                // A true return together with a non-zero errCode is also treated as an
                // initialization failure.
                if (0 != errCode)
                {
                    // 初期化失敗
                    this.ShowErrorMessage(GXW3StringID.ID_23035);
                    return;
                }
            }
        }
        /// <summary>
        /// Intellitool機器選択
        /// </summary>
        /// <param name="supportCpu">サポート対象ユニットコード</param>
        /// <returns></returns>
        public bool ShowUnitSelectDlg(ST_GD2COMUIINTELLITOOL_UNITCODETYPE[] supportCpu)
        {
            // Sets the title and the unit code filter on the client, then shows its modal
            // selection dialog. Returns true only when DoModal returns DLG_OK.
            this.GetCabClient();
            if (null == m_dzClient)
            {
                return false;
            }

            using (Mileria.GXW3.Resource.StringTable.Managed.StringTable m_StringTable
                = Mileria.GXW3.Resource.StringTable.Managed.StringTable.CreateStringTable(this))
            {
                string sTitle = m_StringTable.GetString(Mileria.GXW3.Resource.StringTable.Managed.GXW3StringID.ID_23000);
                m_dzClient.SetTitle(sTitle);
            }
            m_dzClient.SetCodeFilterAry(supportCpu, true);

            if (DLG_OK != m_dzClient.DoModal())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// IOアドレス取得
        /// </summary>
        /// <param name="devType">デバイスタイプ</param>
        /// <param name="relAddr">相対アドレス</param>
        /// <returns>アドレス（取得できなければ空）</returns>
        public string GetDeviceAddr(TEMPTURNING_DEVICE_TYPE devType, int relAddr)
        {
            // Returns an empty string when there is no client. Unlike most methods here, it does
            // not call GetCabClient first, so it needs a client created earlier.
            string retAddr = "";
            if (null != m_dzClient)
            {
                switch (devType)
                {
                    case TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_X:
                        // X and Y add the offset to the start I/O and print the sum in hex; for
                        // example, start I/O 0x20 and relAddr 0x5 give X25.
                        retAddr = string.Format("X{0:X}", relAddr + m_dzClient.GetStartIO());
                        break;
                    case TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_Y:
                        retAddr = string.Format("Y{0:X}", relAddr + m_dzClient.GetStartIO());
                        break;
                    case TEMPTURNING_DEVICE_TYPE.TEMPTURNING_DEVICE_U:
                        // For U, the start I/O is divided by 0x10 and printed in hex, while
                        // relAddr is printed in decimal after \G. For example, start I/O 0x120 and
                        // relAddr 100 give U12\G100.
                        UInt16 sStartIO = (UInt16)(m_dzClient.GetStartIO() / 0x0010);
                        retAddr = string.Format("U{0:X}\\G{1:d}", sStartIO, relAddr);
                        break;
                }
            }
            return retAddr;
        }

        /// <summary>
        /// モニタリングステータスの取得
        /// </summary>
        /// <returns></returns>
        public bool GetMonitorStatus()
        {
            return this.m_bIsMonitor;
        }
        /// <summary>
        /// モニタリングステータスの設定
        /// </summary>
        /// <param name="bMonitorFlg"></param>
        public void SetMonitorStatus(bool bMonitorFlg)
        {
            // Overwrites the flag that StopMonitor and StartCabMonitor rely on. Setting it false
            // makes StopMonitor skip MMRandomDeviceCreateClose and StartCabMonitor skip its
            // initial StopMonitor.
            this.m_bIsMonitor = bMonitorFlg;
        }

        /// <summary>
        /// プロットモード判定
        /// </summary>
        /// <returns></returns>
        public bool GetProtStatus()
        {
            return this.m_bIsProt;
        }
        /// <summary>
        /// プロットモードフラグの設定
        /// </summary>
        /// <param name="bProtFlg"></param>
        public void SetProtStatus(bool bProtFlg)
        {
            this.m_bIsProt = bProtFlg;
        }

        /// <summary>
        /// データ読み込み
        /// </summary>
        /// <param name="datatype">データタイプ</param>
        /// <param name="addr">アドレス</param>
        /// <param name="value">値</param>
        /// <returns>true:成功, false:失敗</returns>
        private bool Read(TEMPTURNING_DEVICE_RW_DATATYPE datatype, string addr, ref UInt32 value)
        {
            // 戻り値
            bool retVal = false;

            // One slot per data type: index 0 for bit and index 1 for word; index 2 is never
            // passed on. Double-word and quad-word are always requested with zero length and no
            // address.
            UInt64[] uLength = { 0, 0, 0 };
            string[] addrList = { "", "", "" };
            UInt16[] readData = { 0 };      // Bit
            UInt16[] readWord = { 0 };      // Word
            UInt64[] readDWord = { 0 };      // Dword
            UInt64[] readQWord = { 0 };      // Qword
            int errCode = 0;
            if (null != m_dzClient)
            {
                // The enum value picks the slot, so exactly one of bit or word gets length 1 and
                // the address. The other stays at length 0 with an empty address.
                uLength[(int)datatype] = 1;
                addrList[(int)datatype] = addr;         // アドレスを指定データタイプにセットする

                retVal = m_dzClient.DeviceReadRun(uLength[0], uLength[1], 0, 0,       // data length
                                                  addrList[0], addrList[1], "", "",      // address
                                                  ref readData, ref readWord, ref readDWord, ref readQWord, // data buffer
                                                  0,
                                                  ref errCode);
                if (!retVal)
                {
                    this.ShowNaviErrorMessage();
                }
                else
                {
                    // value is changed only on success. On failure the caller's initial value
                    // survives, which ReadPcOneDeviceData uses to hand back the caller's original
                    // value.
                    switch (datatype)
                    {
                        case TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT:
                            value = readData[0];
                            break;
                        case TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD:
                            value = readWord[0];
                            break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// データ書き込み
        /// </summary>
        /// <param name="datatype">データタイプ</param>
        /// <param name="addr">アドレス</param>
        /// <param name="value">値</param>
        /// <returns>true:成功, false:失敗</returns>
        private bool Write(TEMPTURNING_DEVICE_RW_DATATYPE datatype, string addr, UInt32 value)
        {
            // 戻り値
            bool retVal = false;

            // Mirrors Read: the enum picks the length and address slot, and the value is narrowed
            // to 16 bits, so 0x12345 is written as 0x2345. Does not open the device itself;
            // callers bracket it with Open and Close.
            UInt64[] uLength = { 0, 0, 0 };
            string[] addrList = { "", "", "" };
            UInt16[] writeBit = { 0 };      // Bit
            UInt16[] writeWord = { 0 };      // Word
            UInt64[] writeDWord = { 0 };        // Dword
            UInt64[] writeQWord = { 0 };        // Qword
            int errCode = 0;

            if (null != m_dzClient)
            {
                uLength[(int)datatype] = 1;
                addrList[(int)datatype] = addr;         // アドレスを指定データタイプにセットする
                switch (datatype)
                {
                    case TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT:
                        writeBit[0] = (UInt16)value;
                        break;
                    case TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD:
                        writeWord[0] = (UInt16)value;
                        break;
                }
                retVal = m_dzClient.DeviceWriteRun(uLength[0], uLength[1], 0, 0,
                                                   addrList[0], addrList[1], "", "",
                                                   writeBit, writeWord, writeDWord, writeQWord
                                                   , ref errCode);
                if (!retVal)
                {
                    this.ShowNaviErrorMessage();
                }
            }

            return retVal;
        }

        /// <summary>
        /// 信号待ち
        /// </summary>
        /// <param name="addr">アドレス</param>
        /// <param name="requestValue">待ち状態(1:ON,0:OFF)</param>
        /// <param name="timeout">タイムアウト(1:100ms)</param>
        /// <param name="retrySpan">単位時間</param>
        /// <returns>TEMPTURNING_RESULT#TEMPTURNING_RESULT_SUCCESS:成功,TEMPTURNING_RESULT#TEMPTURNING_RESULT_FAILURE:失敗,TEMPTURNING_RESULT#TEMPTURNING_RESULT_TIMEOUT</returns>
        private TEMPTURNING_RESULT Watch(string addr, int requestValue, int timeout, int retrySpan = TEMPTURNING_WATCH_RETRYSPAN_DEFAULT)
        {
            // Starts as TIMEOUT, so running out of time needs no extra assignment.
            TEMPTURNING_RESULT retVal = TEMPTURNING_RESULT.TEMPTURNING_RESULT_TIMEOUT;

            // fTime counts elapsed time in retrySpan steps. With timeout 2000 and retrySpan 500,
            // the bit is read at most four times, with a 500 ms sleep after each miss. A timeout
            // of 0 or less reads nothing and returns TIMEOUT. Read does not open the device, so
            // the caller must have it open.
            for (int fTime = 0; fTime < timeout; fTime += retrySpan)
            {
                UInt32 value = 0;
                if (!Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT, addr, ref value))
                {
                    retVal = TEMPTURNING_RESULT.TEMPTURNING_RESULT_FAILURE;
                    break;
                }

                if (value == requestValue)
                {
                    retVal = TEMPTURNING_RESULT.TEMPTURNING_RESULT_SUCCESS;
                    break;
                }
                System.Threading.Thread.Sleep(retrySpan);
            }
            return retVal;
        }

        /// <summary>
        /// 監視条件異常検出(NG条件)
        /// </summary>
        /// <param name="dwDNaviError"></param>
        public bool CheckMonCondError(UInt64 dwDNaviError)
        {
            // Returns true for the listed navi error codes, which ReadRandomDeviceData then treats
            // as a successful read; every other code gives false.
            bool bRet = false;

            // The magnitude bands only narrow the search. The first band holds codes up to
            // ESCOMM_RECEIVE_DATA_ERR, the second holds codes above it up to ESCOMM_TIMEOUT_ERR,
            // and anything larger is compared against the last three constants.
            if (dwDNaviError <= ESCOMM_RECEIVE_DATA_ERR)
            {
                if (dwDNaviError == 0x010A0002 ||
                    dwDNaviError == 0x010A4109 ||
                    dwDNaviError == 0x010E0002 ||
                    dwDNaviError == ESCOMM_RECEIVE_DATA_ERR)
                {
                    bRet = true;
                }
            }
            else if (dwDNaviError <= ESCOMM_TIMEOUT_ERR)
            {
                // ESCOMM_CONDITION_FAIL_ERR lies above ESCOMM_RECEIVE_DATA_ERR and below
                // ESCOMM_TIMEOUT_ERR, so it belongs in this band.
                if (dwDNaviError == ESCOMM_CONDITION_FAIL_ERR ||       // COMM_CONDITION_FAIL
                     dwDNaviError == ESCOMM_TIMEOUT_ERR )           //MCMON_TIMEOUT

                {
                    bRet = true;
                }
            }
            else if (dwDNaviError == ESCOMM_USBD_TIMEOUT_ERR ||      // COMM_USBD_TIMEOUT
                     dwDNaviError == ESCOMM_USBD_MISC_ERR ||       // COMM_USBD_MISC
                     dwDNaviError == DNAVI_FAKE_ESERR__MM_SAME_ERROR)      // DNAVI_FAKE_ESERR__MM_SAME_ERROR

            {
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// エラークリア要求
        /// </summary>
        /// <returns></returns>
        public bool ClearError()
        {
            // エラークリア要求ON
            if (!this.WritePcOneDeviceData(OPERATION_TYPE.ERROR_RESET_COMMAND, ON_OFF.OFF))
            {
                return false;
            }
            // The request is forced OFF before being set ON, so the ON write always starts from
            // OFF. Each write opens and closes the device on its own.
            if (!this.WritePcOneDeviceData(OPERATION_TYPE.ERROR_RESET_COMMAND, ON_OFF.ON))
            {
                return false;
            }

            // 指定時間毎にエラークリア要求OFFを確認(0.1sで50回待つ)
            
            ON_OFF errOnOff = ON_OFF.ON;
            // Sleeps 100 ms before each ERROR_FLAG read and stops as soon as it reads OFF. i runs
            // from 0 to SLEEP_LOOP_NUM inclusive, so there are at most 51 reads, about 5.1 s.
            // Running out of polls is not treated as an error: the request is set OFF afterwards
            // either way, and true follows if that write succeeds.
            for (int i = 0; i <= SLEEP_LOOP_NUM; i++)
            {
                System.Threading.Thread.Sleep(SLEEP_MS);
                
                if (!this.ReadPcOneDeviceData(OPERATION_TYPE.ERROR_FLAG, ref errOnOff))
                {
                    return false;
                }
                if ((uint)errOnOff == (uint)ON_OFF.OFF)
                {
                    break;
                }
            }
            
            // エラークリア要求OFF
            if (!this.WritePcOneDeviceData(OPERATION_TYPE.ERROR_RESET_COMMAND, ON_OFF.OFF))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the unit at this handler's start I/O has the expected proper code. It opens
        /// the system monitor data, reads the slot table for XY_INFO and UNIT_ONLYCODE, finds the
        /// entry whose start I/O matches, and compares the codes, showing ID_23036 on a mismatch.
        /// Returns false when no entry matches or any read fails.
        /// </summary>
        private bool CheckSysMonData()
        {
            //sizeof(short) * ξ_ｼｽﾃﾑﾓﾆﾀ定義(I/O)::ｼｽﾃﾑﾓﾆﾀ使用最大数(65個)
            byte[] bForMachineNo = new byte[500];
            byte[] bForUnitProperCode = new byte[500];
            byte[] bClpasOption = new byte[42];
            // Passed by ref to both reads, so the loop bound is the count left by the second read.
            int iReadCnt = -1;

            bool bRet = false;
            this.GetCabClient();
            if (null == m_dzClient)
            {
                return false;
            }

            int RetSysMon = 0;
            // システムモニタデータ開く
            if (!m_dzClient.GetSystemMonitorDataOpenForX(ref RetSysMon))
            {
                this.ShowNaviErrorMessage();
                return false;
            }

            // A failed first read skips the second, and the navi error is shown in either case.
            if (!m_dzClient.GetSystemMonitorDataRunForX((int)SYSMON_DATA.XY_INFO, (int)this.GetSlotNoIO(), 1,
                                                        ref iReadCnt, ref bForMachineNo, ref bClpasOption, ref RetSysMon))
            {
                this.ShowNaviErrorMessage();
            }
            else
            {
                if (!m_dzClient.GetSystemMonitorDataRunForX((int)SYSMON_DATA.UNIT_ONLYCODE, (int)this.GetSlotNoIO(), 1,
                                                            ref iReadCnt, ref bForUnitProperCode, ref bClpasOption, ref RetSysMon))
                {
                    this.ShowNaviErrorMessage();
                }
                else
                {
                    // Entries are two bytes each, low byte first. i steps by 2 and stops at
                    // iReadCnt or at 130 bytes, whichever comes first.
                    for (int i = 0; iReadCnt > i && 130 > i; i += 2)
                    {
                        // The bytes are rebuilt into a start I/O by shifting the low byte left 4
                        // and the high byte left 12. For example, bytes 0x12 and 0x00 give (0x00
                        // << 12) + (0x12 << 4) = 0x120.
                        UInt16 StartIO = (UInt16)((bForMachineNo[i + 1] << 12) + (bForMachineNo[i] << 4));
                        if (this.GetStartIO() == StartIO)
                        {
                            // The proper code is a little-endian 16-bit value; for example, bytes
                            // 0x34 and 0x12 give 0x1234. It is compared with the client's 32-bit
                            // proper code.
                            UInt16 ForUnitProperCode = (UInt16)((bForUnitProperCode[i + 1] << 8) + bForUnitProperCode[i]);
                            if (this.GetProperCode() == ForUnitProperCode)
                            {
                                bRet = true;
                            }
                            else
                            {
                                this.ShowErrorMessage(GXW3StringID.ID_23036);
                            }
                            // Only the first entry with a matching start I/O is examined.
                            break;
                        }
                    }
                }
            }

            // Close runs whether the reads succeeded or failed; only the early return on a failed
            // open skips it.
            m_dzClient.GetSystemMonitorDataCloseForX(ref RetSysMon);
            return bRet;
        }
        /// <summary>
        /// モニタリングデータ取得
        /// </summary>
        /// <param name="Bitval">Bit値リスト</param>
        /// <param name="Wordval">Word値リスト</param>
        /// <param name="Dwordval">Dword値リスト</param>
        /// <param name="Qwordval">Qword値リスト</param>
        /// <returns>false:失敗</returns>
        public bool ReadRandomDeviceData(ref List<UInt16> Bitval, ref List<UInt16> Wordval, ref List<UInt64> Dwordval, ref List<UInt64> Qwordval)
        {
            if (0 > m_ulBitLength && 0 > m_ulWordLength && 0 > m_ulDwordLength && 0 > m_ulQwordLength)
            {
                return false;
            }
            bool blRet = false;
            // The lengths are copied into locals because MMRandomDeviceGetValue takes them by ref.
            // The buffers are sized from the fields, so zero lengths give empty lists on success.
            UInt64 ulBitLen = m_ulBitLength;
            UInt64 ulWordLen = m_ulWordLength;
            UInt64 ulDwordLen = m_ulDwordLength;
            UInt64 ulQwordLen = m_ulQwordLength;
            UInt16[] readBufBit = new UInt16[ulBitLen];
            UInt16[] readBufWord = new UInt16[ulWordLen];
            UInt64[] readBufDword = new UInt64[ulDwordLen];
            UInt64[] readBufQword = new UInt64[ulQwordLen];
            int readCnt = 0;
            int readErrCnt = 0;
            int noCurValueCnt = 0;
            uint uiNaviMonErr = 0;
            do
            {
                // Each pass retries the whole read, and GetLastError classifies each failure. The
                // no-current-value code is retried up to 50 times with 100 ms sleeps, the not-open
                // code up to 10 times with 500 ms sleeps, and any other code ends the loop. Both
                // counters persist across passes, so the worst case waits about 5 s plus 5 s
                // before giving up.
                blRet = m_dzClient.MMRandomDeviceGetValue(ref ulBitLen, ref ulWordLen
                                                             , ref ulDwordLen, ref ulQwordLen
                                                             , ref readBufBit, ref readBufWord
                                                             , ref readBufDword, ref readBufQword
                                                             , ref readCnt);
                if (!blRet)
                {
                    uiNaviMonErr = 0;
                    m_dzClient.GetLastError(ref uiNaviMonErr);

                    if (ESMON_NO_GET_CURVALUE == uiNaviMonErr && SLEEP_LOOP_NUM > noCurValueCnt)   //データ更新が遅い場合（0.1sで50回待つ）
                    {
                        System.Threading.Thread.Sleep(SLEEP_ESMON_NO_GET_CURVALUE);      //100ms待ち
                        noCurValueCnt++;
                    }
                    else if (ESCOMM_NOOPEN_ERR == uiNaviMonErr && 10 > readErrCnt)
                    {
                        //OPENされていないのに監視しようとしたエラー（起動直後にモニタが起動するケース）
                        System.Threading.Thread.Sleep(SLEEP_ESCOMM_NOOPEN_ERR);      //500ms待ち                        
                        readErrCnt++;
                    }
                    else
                    {
                        //EBJファイルに定義されているモニタ取得に失敗
                        break;
                    }
                }
            }while (!blRet);
            // After the loop, a failure whose last error code CheckMonCondError accepts becomes
            // success, and the buffers are returned as they stand. Other failures show the navi
            // error and leave the caller's lists unchanged.
            if (!blRet)
            {
                //ナビエラーチェック
                if (CheckMonCondError(uiNaviMonErr))
                {
                    blRet = true;
                }
            }

            if (blRet)
            {
                // The ref parameters are rebound to new lists built from the buffers, not filled
                // in place.
                Bitval = readBufBit.ToList();
                Wordval = readBufWord.ToList();
                Dwordval = readBufDword.ToList();
                Qwordval = readBufQword.ToList();
            }
            else
            {
                this.ShowNaviErrorMessage();
            }
            return blRet;
        }

        /// <summary>
        /// 指定ONOFFデバイスの書込み
        /// </summary>
        /// <param name="type"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        public bool WritePcOneDeviceData(OPERATION_TYPE type, ON_OFF onOff)
        {
            string szAddress = "";
            // UnitDB maps the operation type to a device address relative to the start I/O. The
            // value is written as one bit, with its own Open and Close.
            szAddress = m_unitDB.GetDeviceAddr(type, this.GetStartIO());
            bool blRet = false;
            blRet = this.Open(DEVICE_IO_TYPE.Write);

            if (blRet)
            {
                    blRet = this.Write(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT, szAddress, (uint)onOff);
                this.Close(DEVICE_IO_TYPE.Write);
            }
            return blRet;
        }
        /// <summary>
        /// 指定ONOFFデバイスの読込み
        /// </summary>
        /// <param name="type"></param>
        /// <param name="onOff"></param>
        /// <returns></returns>
        private bool ReadPcOneDeviceData(OPERATION_TYPE type, ref ON_OFF onOff)
        {
            bool blRet = false;
            // uiBuf starts from the incoming onOff, and Read changes it only on success. When Open
            // or Read fails, the caller gets its own value back along with false.
            UInt32 uiBuf = (uint)onOff;
            string szAddress = m_unitDB.GetDeviceAddr(type, this.GetStartIO());
            // blRet takes Open's result, then Read's if the open succeeded; Close's result is
            // ignored.
            if (blRet = this.Open(DEVICE_IO_TYPE.READ))
            {
                blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT, szAddress, ref uiBuf);
                this.Close(DEVICE_IO_TYPE.READ);
            }
            onOff = (ON_OFF)uiBuf;
            return blRet;
        }

        /// <summary>
        /// メモリ書込み
        /// </summary>
        public bool WriteBufferMemoryData(uint addr, int val)
        {
            string szAddress = "";
            // addr is a buffer memory offset. The int is reinterpreted as UInt32, and Write then
            // narrows it to 16 bits, so -1 is written as 0xFFFF.
            szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), addr);
            bool blRet = false;
            blRet = this.Open(DEVICE_IO_TYPE.Write);

            if (blRet )
            {
                UInt32 uiBuf = (UInt32)val;
                blRet = this.Write(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, uiBuf);
                this.Close(DEVICE_IO_TYPE.Write);
            }
            return blRet;
        }

        /// <summary>
        /// WritePcTwoDeviceData系　デバイスバッファに書き込むドットデバイスで作った32bitのみ
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public bool WriteBufferMemoryData_Sepalate(double addr, int val)
        {
            string szAddress = "";
            // The double address goes through GetDeviceAddr_Sepalate, and the value is written as
            // a bit, not a word, after Write narrows it to 16 bits.
            szAddress = m_unitDB.GetDeviceAddr_Sepalate(this.GetStartIO(), addr);
            bool blRet = false;
            blRet = this.Open(DEVICE_IO_TYPE.Write);

            if (blRet)
            {
                UInt32 uiBuf = (UInt32)val;
                blRet = this.Write(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_BIT, szAddress, uiBuf);
                this.Close(DEVICE_IO_TYPE.Write);
            }
            return blRet;
        }

        /// <summary>
        /// ツリー
        /// </summary>
        /// <param name="C1FrexGrid"></param>
        /// <param name="CellValue"></param>
        /// <param name="iNodeLevel"></param>
        public void GridAddNodeItem(C1FlexGrid C1FrexGrid, string CellValue, int iNodeLevel)
        {
            // AddItem appends at the end, so the last row is the one just added. It is then turned
            // into an outline node at the given level with the grid's "Node" style.
            C1FrexGrid.AddItem(CellValue);
            Row newrow = C1FrexGrid.Rows[C1FrexGrid.Rows.Count - 1];
            newrow.IsNode = true;
            newrow.Style = C1FrexGrid.Styles["Node"];
            newrow.Node.Level = iNodeLevel;
        }

        /// <summary>
        /// C1FlexGrid内メンバ操作
        /// </summary>
        /// <param name="C1FlexGrid"></param>
        /// <param name="iRow"></param>
        /// <param name="iCol"></param>
        public void ChangeCellValue(C1FlexGrid C1FlexGrid, int iRow, int iCol, object objData)
        {
            // A single-cell range is fetched, and setting its Data stores the object into that
            // cell.
            CellRange objCellRange = C1FlexGrid.GetCellRange(iRow, iCol);
            objCellRange.Data = objData;
        }

        /// <summary>
        /// Sensorダイアログ読込み
        /// </summary>
        /// <returns></returns>
        public int OpenSensorComp()
        {
            // Returns 0 when Initialize on the instance returns false, and otherwise the
            // DialogResult of the modal dialog cast to int. Any exception, including a missing DLL
            // or type, returns 1.
            int retVal = 0;
            try
            {
                // The DLL path is built from this assembly's own folder, not the current
                // directory.
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Assembly asm = Assembly.LoadFrom(String.Format(TEMPTURNING_SENSOR_DLLPATH, dir));
                if (null == asm) return retVal;
                // 温調センサ補正画面クラスのインスタンスを取得
                dynamic instance = Activator.CreateInstance(asm.GetType(TEMPTURNING_SENSOR_NAMESPACE));
                // Initialize and ShowDialog are bound at run time through dynamic, so a mismatch
                // in their names or signatures throws and is caught below. m_dzClient is passed as
                // it stands, without GetCabClient, so it is null if no client has been created
                // yet.
                if (!(bool)instance.Initialize(this.m_dzClient)) return retVal;

                // モーダル
                retVal = (int)(DialogResult)instance.ShowDialog();
                return retVal;
            }
            catch
            {
                retVal = 1;     // Cancelとして扱い終了する
                return retVal;
            }
        }

        /// <summary>
        /// エラーコードからエラー情報取得
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <returns></returns>
        public bool GetErrorInfo(int errorCode, ref ST_ERROR_INFO errorInfo)
        {
            bool bRet = false;
            // Linear search that returns the first entry with a matching code. With no match,
            // errorInfo stays as passed and false is returned. m_errorInfo is null until
            // ReadProfileData has run, and foreach over it then throws.
            foreach (ST_ERROR_INFO info in m_errorInfo)
            {
                if (errorCode == (int)info.iErrorCode)
                {
                    errorInfo = info;
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// アラームコードからアラーム情報取得
        /// </summary>
        /// <param name="alarmCode">アラームコード</param>
        /// <returns></returns>
        public bool GetAlarmInfo(int alarmCode, ref ST_ALARM_INFO alarmInfo)
        {
            bool bRet = false;
            // Same search over m_alarmInfo, which ReadProfileData must have loaded.
            foreach (ST_ALARM_INFO info in m_alarmInfo)
            {
                if (alarmCode == (int)info.iAlarmCode)
                {
                    alarmInfo = info;
                    bRet = true;
                    break;
                }
            }
            return bRet;
        }

        /// <summary>
        /// CH周期時間
        /// </summary>
        /// <returns></returns>
        public bool GetControlCycle(ref short[] sControlCycle)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                // Unlike the other per-channel getters, each channel gets its own Open and Close,
                // and a failing channel does not stop the loop. The returned flag reflects only
                // the last channel, index 3.
                for (int i = 0; i < SYSMON_MAX_UNIT; i++)
                {
                    //チャンネルの周期時間取得
                    string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.ControlCycle[i]);
                    blRet = this.Open(DEVICE_IO_TYPE.READ);
                    if (blRet)
                    {
                        UInt32 uiBuf = 0;
                        blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                        sControlCycle[i] = (short)uiBuf;
                        this.Close(DEVICE_IO_TYPE.READ);
                    }
                }
            }
            return blRet;
        }


        /// <summary>
        /// リレー出力モード
        /// </summary>
        /// <returns></returns>
        public bool GetIntervalMode(ref short sInputRange)
        {
            bool blRet = false;
            this.GetCabClient();
            if (null != m_dzClient)
            {
                // Reads the single IntervalMode word into the parameter named sInputRange; the
                // Close result is ignored.
                string szAddress = m_unitDB.GetDeviceAddr(this.GetStartIO(), m_unitDB.IntervalMode);
                blRet = this.Open(DEVICE_IO_TYPE.READ);
                if (blRet )
                {
                    UInt32 uiBuf = 0;
                    blRet = this.Read(TEMPTURNING_DEVICE_RW_DATATYPE.TEMPTURNING_DEVICE_RW_WORD, szAddress, ref uiBuf);
                    sInputRange = (short)uiBuf;
                    this.Close(DEVICE_IO_TYPE.READ);
                }
            }
            return blRet;
        }

        /// <summary>
        /// 指定CH、変数名からドットアドレス（Q用)取得
        /// </summary>
        public double GetParamAddressQ(string szVariableName, int iCH)
        {
            // Returns UnitDB's address for the variable name and channel. iCH is passed unchanged
            // here, whereas GetAlarmVal passes iCH - 1.
            return m_unitDB.GetAddress(szVariableName, iCH);
        }

        /// <summary>
        /// 指定CH、レンジ情報取得
        /// </summary>
        /// <remarks>最大11個が複数ある可能性があるようにしているが、実際には1つ。実装上、そうなっているのでエラー処理とか入れたくないし、気になったら変更してくだされ</remarks>
        /// <param name="chNo">CH番号</param>
        /// <param name="inputRange">入力レンジ</param>
        /// <param name="rangeInfo">レンジ情報</param>
        /// <param name="val">設定値</param>
        /// <returns>true:成功、false:失敗</returns>
        public bool GetRangeInfo(int chNo, int inputRange, List<Dictionary<int, Dictionary<int, List<ST_RANGE_INFO>>>> rangeInfo, ref int[] val)
        {
            // chNo is a zero-based index into rangeInfo; out-of-range values return false instead
            // of throwing.
            if ((0 > chNo) || ((rangeInfo.Count <= chNo)))
            {
                return false;
            }

            //CHの特定
            Dictionary< int, Dictionary< int, List<ST_RANGE_INFO>>> modRangeInfo = rangeInfo[chNo];

            // 入力レンジの特定情報取得
            if(!modRangeInfo.ContainsKey(inputRange))
            {
                return false;                    
            }

            // These are the entries for this input range, and an empty dictionary returns false.
            // The values below come from the list stored under key 0, which is a dictionary
            // lookup, not the first entry.
            Dictionary<int, List<ST_RANGE_INFO>> outputRangeInfo = modRangeInfo[inputRange];
            //件数確認
            if(!outputRangeInfo.Any())
            {
               return false;
            }
           
            // 数値を取り出す(比較条件考慮)
            val = outputRangeInfo[0].Select((info) => 
            {
                // Turns a strict comparison into an inclusive integer bound. Flag RT adds 1 and LT
                // subtracts 1, with RT taking precedence if both bits are set; NEQ, RTE and LTE
                // leave the value as it is. For example, rangeValue 100 becomes 101 with RT and 99
                // with LT.
                int val2 = info.rangeValue;
                if ((info.compareFlag & (int)RANGE_COMPARE_TYPE.RT) != 0)
                {
                    val2 = val2 + 1;
                }
                else if ((info.compareFlag & (int)RANGE_COMPARE_TYPE.LT) != 0)
                {
                    val2 = val2 - 1;
                }
                return val2;
            }).ToArray();

            return true;
        }

    // Indicator独自処理
    #region Indicatorの実装部分を呼び出す処理
        /// <summary>
        /// モデル情報(BasicModel)設定
        /// </summary>
        /// <param name="strUnitName">選択したユニット名</param>
        public void SetUnitModelFromCSV(string strUnitName)
        {
            // Delegates to UnitDB, so CreateDB must have run or m_unitDB is null.
            m_unitDB.SetUnitModelFromCSV(strUnitName);
        }
        #endregion

        #endregion
    }

    #endregion
}
