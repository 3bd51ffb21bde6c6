/*
 * Exchanges data with the unit through a shared client object: writes FPGA setting, pattern and
 * comment data, reads them back into project structures, starts and stops the unit, controls
 * sequence logging, and polls the unit on two background paths. Every client call is made under
 * the static mClientLock, so the monitor thread, the CAB timer callback and foreground operations
 * never call the client at once. Results go into a caller-supplied uint[3] through SetResult. Most
 * operations begin with CheckUnit, which confirms the unit answers and maps its version to a write
 * format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニットとのデータ転送クラス
    /// (モニタ、ユニット書込み/読出し、ユニット動作開始/停止、シーケンスロギング)
    /// 結果は uint[3] で返す：[0]処理結果(EN_SD_FUNCRET)、[1]通信結果(クライアントの戻り値)、[2]ユニットの結果ワード
    /// </summary>
    public class DataTransClass
    {
        // FlexUnitToolLog用
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// FPGA設定データのパラメータブロックID
        /// </summary>
        public enum ParameterBlockId : ushort
        {
            /// <summary>
            /// Each id becomes the third word of a block header in AddBlock; CreateSettingData
            /// emits every id here once, in this declaration order.
            /// </summary>
            SetDataInfo = 0x0001,           // 設定データ情報(書込み形式、セキュリティ)
            SetRegisterValue = 0x0002,
            SetCounterAD_1st = 0x0010,
            SetCounterAD_2nd = 0x0011,
            SetCounterAD_3rd = 0x0012,
            SetCounterSpeed1_1st = 0x0013,
            SetCounterSpeed1_2nd = 0x0014,
            SetCounterSpeed1_3rd = 0x0015,
            SetCounterSpeed2_1st = 0x0016,
            SetCounterSpeed2_2nd = 0x0017,
            SetCounterSpeed2_3rd = 0x0018,
            SetDelayStepNumber_1st = 0x0019,
            SetDelayStepNumber_2nd = 0x001a,
            SetDelayStepNumber_3rd = 0x001b,
            SetYSignalInput = 0x0020,
            SetInterrupt = 0x0021,
            SetSSI = 0x0022,
            SetCompare = 0x0023,
            SetEndOfData = 0x00ff,
        }

        #region 定数
        /// <summary>
        /// Word address in the unit's system area where ReadUnit fetches the setting data; the
        /// first two words there hold the total word count.
        /// </summary>
        private const int FPGA_SETTING_ADDRESS = 0x2a00;        // FPGA設定データ(領域1)
        /// <summary>
        /// Largest setting data size in words: WriteUnit refuses to send more, and ReadUnit rejects
        /// a stored size above it.
        /// </summary>
        private const int FPGA_SETTING_MAX = 0x3000;
        private const int PATTERN_DATA_ADDRESS = 0x5a10;        // パターンデータ(領域2)
        /// <summary>
        /// Area 2 length in words: 10 assignment words, 10 length words and 8192 data words, 8212
        /// in all, matching the arrays CreatePatternData joins and ReadUnit splits.
        /// </summary>
        private const int PATTERN_DATA_SIZE = 10 + 10 + 8192;
        private const int BLOCK_HEADER_SIZE = 4;
        /// <summary>
        /// Index of the security word: 4 header words, then the 4-word header of the first block
        /// (SetDataInfo), then format at index 8, so security is at 9.
        /// </summary>
        private const int DATA_INFO_SECURITY = 4 + BLOCK_HEADER_SIZE + 1;   // 設定データ情報ブロックのセキュリティ
        private const int TARGET_FPGA = 1;                      // H/Wロジックへ書込み
        private const int TARGET_FLASH_FPGA = 3;                // フラッシュROM + H/Wロジックへ書込み
        /// <summary>
        /// ReadUnit allocates 0x1000 * 0x40 = 262144 words as the buffer for GetCommentData.
        /// </summary>
        private const int COMMENT_BLOCK_SIZE = 0x1000;
        private const int COMMENT_BLOCK_MAX = 0x40;
        private const int MONITOR_DATA_SIZE = 0x40;
        private const int MONITOR_INTERVAL = 100;               // モニタ周期(ms)
        private const int SEQLOG_STATUS_ADDRESS = 0x3ac2;       // バッファメモリ：ロギング状態
        private const int SEQLOG_INTERVAL_ADDRESS = 0x3ac3;     // バッファメモリ：ロギング間隔
        /// <summary>
        /// Unit result word that ProcessingResultProc maps to the busy message.
        /// </summary>
        private const uint BUSY = (uint)EN_SD_FPGARET.EN_SD_FPGARET_BUSY;
        #endregion

        /// <summary>
        /// クライアントへの呼び出しを直列化するロック(モニタスレッドと各処理で共有)
        /// </summary>
        private static readonly object mClientLock = new object();

        #region モニタ
        /// <summary>
        /// Both events receive the same arguments and fire together when a monitor read fails;
        /// MonitorErrorEventForDialog runs second.
        /// </summary>
        public event MonitorErrorEventHandler MonitorErrorEvent;
        public event MonitorErrorEventHandler MonitorErrorEventForDialog;

        private MainFrame mOwner;
        private Thread mMonitorThread;
        /// <summary>
        /// Manual-reset gate: set means monitoring runs, reset means the thread blocks at the top
        /// of its loop. It starts reset, so the thread idles until MonitorProcStart.
        /// </summary>
        private readonly ManualResetEvent mMonitorRun = new ManualResetEvent(false);
        /// <summary>
        /// Held for one whole monitor cycle; MonitorProcPause takes it to wait for a cycle already
        /// in progress.
        /// </summary>
        private readonly object mMonitorCycleLock = new object();
        /// <summary>
        /// volatile so the monitor thread sees an I/O number changed by MonitorProcStart on another
        /// thread.
        /// </summary>
        private volatile int mMonitorIONumber;
        #endregion

        #region CABモニタ
        /// <summary>
        /// Guarded by mCabLock together with the other CAB fields, since the timer callback runs on
        /// a thread-pool thread.
        /// </summary>
        private System.Threading.Timer mCabMonitorTimer;
        private readonly object mCabLock = new object();
        private int mCabIONumber;
        /// <summary>
        /// Number of consecutive failed reads tolerated before the cached data is dropped.
        /// </summary>
        private int mCabRetry;
        private int mCabErrorCount;
        /// <summary>
        /// Latest [status, interval] pair, or null before the first good read or after too many
        /// failures.
        /// </summary>
        private ushort[] mCabData;
        #endregion

        public DataTransClass()
        {
        }

        /// <summary>
        /// 装置のクライアント(未接続ならnull)
        /// </summary>
        private static GalleRex.Elvivia.IDZClientLibProxy Client
        {
            // Looks the manager up on every access, so a lost connection shows as null; most
            // callers copy it to a local to use one instance throughout.
            get
            {
                DZClientManager manager = DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE);
                return (manager == null) ? null : manager.Client;
            }
        }

        /// <summary>
        /// Writes the three result slots directly; res must already hold at least three elements.
        /// </summary>
        private static void SetResult(uint[] res, EN_SD_FUNCRET func, uint comm, int unit)
        {
            res[0] = (uint)func;
            res[1] = comm;
            res[2] = (uint)unit;
        }

        /// <summary>
        /// 通信結果とユニットの結果から処理結果を設定する
        /// </summary>
        private static bool SetResult(uint[] res, uint comm, int unit)
        {
            // Success needs both a Success communication code and a unit result of 0; comm Success
            // with unit 0x0001 yields en_FUNCRET_ERROR.
            bool ok = (GalleRex.Elvivia.CDZClientlib.Success == comm) && (0 == unit);
            SetResult(res, ok ? EN_SD_FUNCRET.en_FUNCRET_OK : EN_SD_FUNCRET.en_FUNCRET_ERROR, comm, unit);
            return ok;
        }

        #region 結果表示
        /// <summary>
        /// 結果(uint[3])に応じたエラーメッセージを表示する
        /// </summary>
        /// <param name="form">親フォーム</param>
        /// <param name="res">結果</param>
        public static void ProcessingResultProc(Form form, uint[] res)
        {
            // The generic communication message is the fallback for null, short or unrecognized
            // results, and such results are not logged.
            string message = Properties.Resources.UnitComm_ErrMsg;
            if ((res != null) && (res.Length >= 3))
            {
                Logger.Warn(string.Format("result={0}, comm={1}, unit={2,0:X4}", res[0], res[1], res[2]));
                // The busy unit word is checked before res[0], so a busy reply shows the busy
                // message whatever res[0] holds.
                if (BUSY == res[2])
                {
                    message = Properties.Resources.UnitBusy_ErrMsg;
                }
                else if ((uint)EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR == res[0])
                {
                    message = Properties.Resources.LogicAnalyzer_Unsupported_Msg;
                }
                else if ((uint)EN_SD_FUNCRET.en_FUNCRET_DATA_ERR == res[0])
                {
                    message = Properties.Resources.UnitReadData_ErrMsg;
                }
            }
            MessageBox.Show(form, message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region ユニット確認
        /// <summary>
        /// I/O番号のユニットが応答するかを問い合わせる
        /// 応答なしは {en_FUNCRET_NO_IOLINK, en_PROCLOAD_OK, EN_SD_CABRET_NORMAL}
        /// </summary>
        public static void WhoAreYou(int ioNumber, ref uint[] res)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            // Without a client res is filled and then an exception is thrown, so callers must
            // catch it and can still read res.
            if (client == null)
            {
                res[0] = (uint)EN_SD_FUNCRET.en_FUNCRET_ERROR;
                res[1] = (uint)EN_SD_PROCLOADERR.en_PROCLOAD_ERR;
                res[2] = (uint)EN_SD_CABRET.EN_SD_CABRET_NORMAL;
                throw new InvalidOperationException(Properties.Resources.UnitComm_ErrMsg);
            }

            ushort[] unitInfo = new ushort[16];
            uint ret;
            lock (mClientLock)
            {
                ret = client.GetUnitInfo(ioNumber, ref unitInfo);
            }
            // Any communication failure is reported as no I/O link; res[1] and res[2] get fixed
            // normal values whatever the reply.
            res[0] = (uint)((GalleRex.Elvivia.CDZClientlib.Success == ret) ? EN_SD_FUNCRET.en_FUNCRET_OK : EN_SD_FUNCRET.en_FUNCRET_NO_IOLINK);
            res[1] = (uint)EN_SD_PROCLOADERR.en_PROCLOAD_OK;
            res[2] = (uint)EN_SD_CABRET.EN_SD_CABRET_NORMAL;
        }

        /// <summary>
        /// ユニットのバージョンを取得する(ユニット情報 ワード0：FPGA、ワード1：F/W)
        /// </summary>
        public bool GetUnitVersion(int ioNumber, ref int func, ref int vers)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            if (client == null)
            {
                return false;
            }
            ushort[] unitInfo = new ushort[16];
            uint ret;
            lock (mClientLock)
            {
                ret = client.GetUnitInfo(ioNumber, ref unitInfo);
            }
            // On failure func and vers are left as the caller passed them.
            if (GalleRex.Elvivia.CDZClientlib.Success != ret)
            {
                Logger.Warn(string.Format("GetUnitInfo failed. IO={0,0:X4}", ioNumber));
                return false;
            }
            func = unitInfo[0];
            vers = unitInfo[1];
            return true;
        }

        /// <summary>
        /// ユニットが応答し、バージョンが本ツールの扱えるものかを確認する
        /// </summary>
        private bool CheckUnit(int ioNumber, out ST_UnitVersion version, out UnitWriteFormatVersion format, uint[] res)
        {
            int func = 0;
            int vers = 0;
            version = new ST_UnitVersion();
            // format is only meaningful when this returns true; it stays
            // UnitWriteFormatVersion.None on every failure.
            format = UnitWriteFormatVersion.None;
            // Each failure gets its own code: no client gives en_FUNCRET_ERROR, no reply gives
            // en_FUNCRET_NO_IOLINK, an unsupported version gives en_FUNCRET_VERSION_ERR with a
            // Success communication code.
            if (Client == null)
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_ERROR, GalleRex.Elvivia.CDZClientlib.Error, 0);
                return false;
            }
            if (!GetUnitVersion(ioNumber, ref func, ref vers))
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_NO_IOLINK, GalleRex.Elvivia.CDZClientlib.Error, 0);
                return false;
            }
            version = new ST_UnitVersion(func, vers);
            if (VersionCheckResult.SUCCESS != VersionManage.GetUnitWriteFormatVersion(version, ref format))
            {
                Logger.Warn(string.Format("Unit version {0}.{1} is not supported.", func, vers));
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR, GalleRex.Elvivia.CDZClientlib.Success, 0);
                return false;
            }
            return true;
        }
        #endregion

        #region モニタ
        /// <summary>
        /// モニタスレッドを生成する(MonitorProcStartで開始、MonitorProcPauseで一時停止)
        /// </summary>
        public void CreateMonitorProc(MainFrame owner)
        {
            // The thread starts at once but blocks on mMonitorRun until MonitorProcStart;
            // IsBackground lets the process exit without stopping it. Call this once, since each
            // call starts another thread on the same gate.
            mOwner = owner;
            mMonitorThread = new Thread(MonitorProc);
            mMonitorThread.IsBackground = true;
            mMonitorThread.Name = "MonitorProc";
            mMonitorThread.Start();
        }

        /// <summary>
        /// モニタを開始(再開)する
        /// </summary>
        public void MonitorProcStart(int ioNumber)
        {
            // The I/O number is stored before the gate is set, so the first cycle reads the new
            // unit.
            mMonitorIONumber = ioNumber;
            mMonitorRun.Set();
        }

        /// <summary>
        /// モニタを一時停止する。戻った後はユニットを読まない。
        /// </summary>
        public void MonitorProcPause()
        {
            // Resetting first stops new cycles; taking and releasing mMonitorCycleLock then waits
            // out any cycle that passed the gate, and such a cycle rechecks the gate inside the
            // lock, so no read follows the return.
            mMonitorRun.Reset();
            lock (mMonitorCycleLock)
            {
            }
        }

        private void MonitorProc()
        {
            while (true)
            {
                // Blocks while paused, using no CPU until the gate is set.
                mMonitorRun.WaitOne();

                uint[] res = null;
                bool unitInOperation = false;
                lock (mMonitorCycleLock)
                {
                    // Rechecks the gate under the cycle lock because a pause may come between the
                    // wait and taking the lock; continue leaves the lock and waits again.
                    if (!mMonitorRun.WaitOne(0))
                    {
                        continue;
                    }
                    int ioNumber = mMonitorIONumber;
                    GalleRex.Elvivia.IDZClientLibProxy client = Client;
                    ushort[] monitorData = new ushort[MONITOR_DATA_SIZE];
                    uint ret = GalleRex.Elvivia.CDZClientlib.Error;
                    if (client != null)
                    {
                        lock (mClientLock)
                        {
                            ret = client.GetMonitorData(ioNumber, ref monitorData);
                        }
                    }

                    // Only a successful read replaces the shared monitor data; otherwise the
                    // previous data stays.
                    if (GalleRex.Elvivia.CDZClientlib.Success == ret)
                    {
                        CommonData.GetInstance().MonitorData = monitorData;
                    }
                    else
                    {
                        // 異常時はモニタを止めて通知する
                        mMonitorRun.Reset();
                        // The gate stays reset after an error, so polling resumes only when
                        // MonitorProcStart is called again.
                        res = new uint[3];
                        SetResult(res, EN_SD_FUNCRET.en_FUNCRET_ERROR, ret, 0);
                        // The operation state is queried while still under the cycle lock, through
                        // mClientLock like every other client call.
                        unitInOperation = IsUnitInOperation(client, ioNumber);
                    }
                }

                // The event is raised after the cycle lock is released; the loop then returns to
                // the gate, where it now blocks.
                if (res != null)
                {
                    RaiseMonitorError(res, unitInOperation);
                }
                else
                {
                    // The pause follows only a good read, giving one read per interval plus the
                    // time the read takes.
                    Thread.Sleep(MONITOR_INTERVAL);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no client or the state query fails, so an unreadable unit
        /// counts as not operating; any nonzero state counts as operating.
        /// </summary>
        private static bool IsUnitInOperation(GalleRex.Elvivia.IDZClientLibProxy client, int ioNumber)
        {
            int state = 0;
            if (client == null)
            {
                return false;
            }
            lock (mClientLock)
            {
                if (GalleRex.Elvivia.CDZClientlib.Success != client.GetStateFPGA(ioNumber, ref state))
                {
                    return false;
                }
            }
            return (0 != state);
        }

        /// <summary>
        /// モニタ異常をメイン画面のスレッドで通知する
        /// </summary>
        private void RaiseMonitorError(uint[] res, bool unitInOperation)
        {
            MonitorErrorEventArgs e = new MonitorErrorEventArgs(res, unitInOperation);
            // Both events sit in one delegate so they fire in order on the same thread.
            MethodInvoker raise = delegate ()
            {
                MonitorErrorEvent?.Invoke(this, e);
                MonitorErrorEventForDialog?.Invoke(this, e);
            };

            MainFrame owner = mOwner;
            // BeginInvoke queues the call to the UI thread without blocking the monitor thread; if
            // the owner has no live handle, the handlers run on the monitor thread instead.
            if ((owner != null) && owner.IsHandleCreated && !owner.IsDisposed)
            {
                owner.BeginInvoke(raise);
            }
            else
            {
                raise();
            }
        }
        #endregion

        #region CABモニタ / ランダム読出し
        /// <summary>
        /// シーケンスロギングの状態(バッファメモリ)の周期読出しを開始する
        /// </summary>
        /// <param name="interval">読出し周期(ms)</param>
        /// <param name="retry">読出し失敗を許す連続回数</param>
        /// <param name="ioNumber">I/O番号</param>
        public bool StartCabMonitor(int interval, int retry, int ioNumber)
        {
            // Any previous timer is stopped first, so only one timer polls at a time.
            StopCabMonitor();

            lock (mCabLock)
            {
                mCabIONumber = ioNumber;
                mCabRetry = retry;
                mCabErrorCount = 0;
                mCabData = null;
            }
            // A first synchronous read must succeed; otherwise no timer is created and false is
            // returned.
            if (!ReadCabData())
            {
                return false;
            }
            lock (mCabLock)
            {
                // Due time and period are both interval, so the next read comes one period after
                // the synchronous one; the callback's return value is discarded and only the cache
                // changes.
                mCabMonitorTimer = new System.Threading.Timer(state => ReadCabData(), null, interval, interval);
            }
            return true;
        }

        /// <summary>
        /// CABモニタを停止する
        /// </summary>
        public void StopCabMonitor()
        {
            lock (mCabLock)
            {
                if (mCabMonitorTimer != null)
                {
                    // Disposing stops further callbacks; ReadRandomDeviceData keeps returning the
                    // last cached data after this.
                    mCabMonitorTimer.Dispose();
                    mCabMonitorTimer = null;
                }
            }
        }

        private bool ReadCabData()
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int ioNumber;
            lock (mCabLock)
            {
                ioNumber = mCabIONumber;
            }

            int status = -1;
            int interval = -1;
            bool ok = false;
            if (client != null)
            {
                lock (mClientLock)
                {
                    // Both values must be read for success; the && skips the interval query when
                    // the status query fails.
                    ok = (GalleRex.Elvivia.CDZClientlib.Success == client.GetStateContinuousLogging(ioNumber, ref status))
                        && (GalleRex.Elvivia.CDZClientlib.Success == client.GetContinuousLoggingInterval(ioNumber, ref interval));
                }
            }

            lock (mCabLock)
            {
                if (ok)
                {
                    // A good read resets the failure count and publishes both values as 16-bit
                    // words, truncating the ints.
                    mCabErrorCount = 0;
                    mCabData = new ushort[] { (ushort)status, (ushort)interval };
                }
                else
                {
                    mCabErrorCount++;
                    // Data is dropped only after more than mCabRetry consecutive failures: with
                    // retry 2, the first two failures keep the old values and the third clears
                    // them.
                    if (mCabErrorCount > mCabRetry)
                    {
                        mCabData = null;
                    }
                }
            }
            return ok;
        }

        /// <summary>
        /// CABモニタの最新値を返す：[0]ロギング状態、[1]ロギング間隔
        /// </summary>
        public bool ReadRandomDeviceData(ref List<ushort> addressList, ref List<ushort> regDataList, ref List<ulong> trigAddress, ref List<ulong> trigData)
        {
            // Only the reference is copied under the lock; ReadCabData always stores a new array,
            // so this one is not changed afterwards.
            ushort[] data;
            lock (mCabLock)
            {
                data = mCabData;
            }
            if (data == null)
            {
                Logger.Warn("CAB monitor has no data.");
                return false;
            }

            // The lists are cleared and refilled so addressList[i] pairs with regDataList[i]: the
            // status address with the status, then the interval address with the interval. The
            // trigger lists are always left empty.
            addressList.Clear();
            addressList.Add((ushort)SEQLOG_STATUS_ADDRESS);
            addressList.Add((ushort)SEQLOG_INTERVAL_ADDRESS);
            regDataList.Clear();
            regDataList.AddRange(data);
            trigAddress.Clear();
            trigData.Clear();
            return true;
        }
        #endregion

        #region シーケンスロギング
        /// <summary>
        /// シーケンスロギングを開始する(正常時 res = {34, 0, 0})
        /// </summary>
        public bool StartSeqLogging(int ioNumber, int logInterval, ref uint[] res)
        {
            return CallSeqLogging(res, EN_SD_FUNCRET.en_FUNCRET_SEQLOG_START,
                (GalleRex.Elvivia.IDZClientLibProxy client, ref int comResult) => client.StartContinuousLogging(ioNumber, logInterval, ref comResult));
        }

        /// <summary>
        /// シーケンスロギングを停止する(正常時 res = {35, 0, 0})
        /// </summary>
        public bool StopSeqLogging(int ioNumber, ref uint[] res)
        {
            return CallSeqLogging(res, EN_SD_FUNCRET.en_FUNCRET_SEQLOG_STOP,
                (GalleRex.Elvivia.IDZClientLibProxy client, ref int comResult) => client.StopContinuousLogging(ioNumber, ref comResult));
        }

        /// <summary>
        /// Lets CallSeqLogging run either start or stop with the same lock and result handling.
        /// </summary>
        private delegate uint SeqLoggingCall(GalleRex.Elvivia.IDZClientLibProxy client, ref int comResult);

        /// <summary>
        /// シーケンスロギングの開始/停止を要求し、成功時は res[0] を done にする
        /// </summary>
        private static bool CallSeqLogging(uint[] res, EN_SD_FUNCRET done, SeqLoggingCall call)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            if (client == null)
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_ERROR, GalleRex.Elvivia.CDZClientlib.Error, 0);
                return false;
            }
            int comResult = 0;
            uint ret;
            lock (mClientLock)
            {
                ret = call(client, ref comResult);
            }
            // On full success res[0] is replaced by done; otherwise it keeps the en_FUNCRET_ERROR
            // set by SetResult.
            if (SetResult(res, ret, comResult))
            {
                res[0] = (uint)done;
            }
            // The return value looks only at the communication code, while res also reflects the
            // unit result.
            return (GalleRex.Elvivia.CDZClientlib.Success == ret);
        }

        /// <summary>
        /// シーケンスロギングの状態を取得する。res[2]：ConstClass.SeqLogMonitorRunStatus
        /// (状態ワードの b12～b15 = 状態ステータス b28～b31)
        /// </summary>
        public bool GetStateSeqLogging(int ioNumber, ref uint[] res)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            if (client == null)
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_ERROR, GalleRex.Elvivia.CDZClientlib.Error, 0);
                return false;
            }
            int state = 0;
            uint ret;
            lock (mClientLock)
            {
                ret = client.GetStateContinuousLogging(ioNumber, ref state);
            }
            if (GalleRex.Elvivia.CDZClientlib.Success != ret)
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_ERROR, ret, 0);
                return false;
            }
            // Shifts the status nibble down: a state of 0x3000 gives a unit result of 3.
            SetResult(res, EN_SD_FUNCRET.en_FUNCRET_OK, ret, (state >> 12) & 0x000f);
            return true;
        }
        #endregion

        #region ユニット動作開始/停止
        /// <summary>
        /// ユニットの動作を開始する
        /// </summary>
        public bool StartUnit(int ioNumber, ref uint[] res)
        {
            ST_UnitVersion version;
            UnitWriteFormatVersion format;
            // CheckUnit has already filled res on failure, so the caller sees why nothing was
            // sent.
            if (!CheckUnit(ioNumber, out version, out format, res))
            {
                return false;
            }
            int comResult = 0;
            uint ret;
            lock (mClientLock)
            {
                ret = Client.StartFPGA(ioNumber, ref comResult);
            }
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// ユニットの動作を停止する
        /// </summary>
        public bool StopUnit(int ioNumber, ref uint[] res)
        {
            ST_UnitVersion version;
            UnitWriteFormatVersion format;
            if (!CheckUnit(ioNumber, out version, out format, res))
            {
                return false;
            }
            int comResult = 0;
            uint ret;
            lock (mClientLock)
            {
                ret = Client.StopFPGA(ioNumber, ref comResult);
            }
            return SetResult(res, ret, comResult);
        }
        #endregion

        #region ユニット書込み
        /// <summary>
        /// 編集中のデータからFPGA設定データを作成してユニットへ書き込む
        /// (UnitWriteFlash_FPGA ではフラッシュROMにも書き込み、コメントも書き込む)
        /// </summary>
        public bool WriteUnit(int ioNumber, TransMode transMode, AllCircuitUC allCircuit, ref uint[] res)
        {
            ST_UnitVersion version;
            UnitWriteFormatVersion format;
            if (!CheckUnit(ioNumber, out version, out format, res))
            {
                return false;
            }

            ST_UnitWriteCheckArg checkArg = new ST_UnitWriteCheckArg();
            checkArg.transMode = transMode;
            checkArg.allCircuit = allCircuit;
            // A mode-specific check follows the format check; a refusal is reported as
            // en_FUNCRET_VERSION_ERR.
            if (VersionCheckResult.SUCCESS != VersionManage.CheckWriteUnitVersion(version, checkArg))
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR, GalleRex.Elvivia.CDZClientlib.Success, 0);
                return false;
            }

            DataManage dataMng = DataManage.GetInstance();
            ushort[] settingData = CreateSettingData(dataMng, format);
            // The limit is in words and covers the whole buffer, including the four header words.
            if (settingData.Length > FPGA_SETTING_MAX)
            {
                Logger.Warn(string.Format("Setting data size over. size={0}", settingData.Length));
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_DATA_ERR, GalleRex.Elvivia.CDZClientlib.Success, 0);
                return false;
            }
            ushort[] patternData = CreatePatternData();

            // Only the flash mode writes comments, and only when the unit version supports comment
            // data.
            bool flash = (TransMode.UnitWriteFlash_FPGA == transMode);
            bool comment = flash && (VersionCheckResult.SUCCESS == VersionManage.CheckUnitVersion(FunctionId.CommentData, version));
            ushort[] commentData = comment ? CreateCommentData(dataMng) : null;

            int comResult = 0;
            uint ret;
            lock (mClientLock)
            {
                // Setting and pattern data go in one call; comments are sent under the same lock
                // only after that call fully succeeds, and when they are sent, ret and comResult
                // report the comment call.
                ret = Client.SetDataForFPGA(ioNumber, flash ? TARGET_FLASH_FPGA : TARGET_FPGA, settingData, patternData, ref comResult);
                if (comment && (GalleRex.Elvivia.CDZClientlib.Success == ret) && (0 == comResult))
                {
                    ret = Client.SetCommentData(ioNumber, commentData, ref comResult);
                }
            }
            Logger.Info(string.Format("WriteUnit mode={0}, size={1}, ret={2}, com={3,0:X4}", transMode, settingData.Length, ret, comResult));
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// FPGA設定データを作成する
        /// [0..1]全体のワード数、[2..3]CRC32([4..])、[4..]パラメータブロックの並び(最後はSetEndOfData)
        /// ブロック：[0]ブロックのワード数(ヘッダ込み)、[1]予約、[2]ParameterBlockId、[3]件数、[4..]データ
        /// </summary>
        private static ushort[] CreateSettingData(DataManage dataMng, UnitWriteFormatVersion format)
        {
            // Four placeholder words for total size and CRC, filled once all blocks are appended.
            List<ushort> data = new List<ushort>() { 0, 0, 0, 0 };

            // 設定データ情報
            AddBlock(data, ParameterBlockId.SetDataInfo, 2, new ushort[] { (ushort)format, (ushort)(dataMng.SecurityEnable ? 1 : 0) });

            // レジスタ値 (バイトアドレス, 値)
            Dictionary<ushort, ushort> regData;
            // The register dictionary can be null, which gives an empty block with count 0.
            dataMng.GetRegisterData(out regData);
            List<ushort> regWords = new List<ushort>();
            if (regData != null)
            {
                // Sorting by address makes the block independent of dictionary enumeration order.
                foreach (KeyValuePair<ushort, ushort> pair in regData.OrderBy(p => p.Key))
                {
                    regWords.Add(pair.Key);
                    regWords.Add(pair.Value);
                }
            }
            // Count is the number of address/value pairs, half the word count.
            AddBlock(data, ParameterBlockId.SetRegisterValue, regWords.Count / 2, regWords);

            // ユーザアドレス [値, 予約, FPGA下位, FPGA上位, マスク, シフト]
            // 読出し側は全ユーザアドレスブロックを順に連結するため、すべて1ブロック目に載せ、他は空で出力する
            List<PrjUserAddress> userAddress;
            // Each user address becomes 6 words, so n entries give a block of 4 + 6n words.
            dataMng.GetUserAddressData(out userAddress);
            List<ushort> userWords = new List<ushort>();
            foreach (PrjUserAddress addr in userAddress)
            {
                userWords.AddRange(new ushort[] { addr.val, 0, addr.fpgaLowAdrs, addr.fpgaHiAdrs, addr.bitMask, addr.bitShift });
            }
            AddBlock(data, ParameterBlockId.SetCounterAD_1st, userAddress.Count, userWords);
            ParameterBlockId[] emptyUserBlocks = {
                ParameterBlockId.SetCounterAD_2nd, ParameterBlockId.SetCounterAD_3rd,
                ParameterBlockId.SetCounterSpeed1_1st, ParameterBlockId.SetCounterSpeed1_2nd, ParameterBlockId.SetCounterSpeed1_3rd,
                ParameterBlockId.SetCounterSpeed2_1st, ParameterBlockId.SetCounterSpeed2_2nd, ParameterBlockId.SetCounterSpeed2_3rd,
                ParameterBlockId.SetDelayStepNumber_1st, ParameterBlockId.SetDelayStepNumber_2nd, ParameterBlockId.SetDelayStepNumber_3rd };
            // Each of these blocks is only its 4-word header with count 0.
            foreach (ParameterBlockId id in emptyUserBlocks)
            {
                AddBlock(data, id, 0, new ushort[0]);
            }

            // Y信号 [Yアドレス, 予約, 入力0, 入力1, ラッチ0, ラッチ1, 論理, 出力]
            PrjYInfo[] yData;
            // Only the first yCount entries of yData are used, 8 words each.
            int yCount = dataMng.GetYData(out yData, GetYData_Caller.OutputDATFile);
            List<ushort> yWords = new List<ushort>();
            for (int idx = 0; idx < yCount; idx++)
            {
                PrjYInfo y = yData[idx];
                yWords.AddRange(new ushort[] { y.y_Address, 0, y.inputRegster0, y.inputRegster1, y.latchRegster0, y.latchRegster1, y.logicRegster, y.outRegster });
            }
            AddBlock(data, ParameterBlockId.SetYSignalInput, yCount, yWords);

            // 割込み [要因ID=1, 有効ビット, SI No × 8]
            ushort[] siData = new ushort[14];
            // siData holds 14 words, but only the first 8 are sent; a null result sends zeros.
            dataMng.GetInterruptData(ref siData);
            List<ushort> interruptWords = new List<ushort>() { 1, 0 };
            for (int idx = 0; idx < 8; idx++)
            {
                ushort si = (siData == null) ? (ushort)0 : siData[idx];
                if (si != 0)
                {
                    // Sets bit idx for every nonzero SI number: nonzero values at positions 0 and
                    // 3 give the mask 0x0009.
                    interruptWords[1] |= (ushort)(1 << idx);
                }
                interruptWords.Add(si);
            }
            // Always one entry of 10 words (id, mask, eight SI numbers), so the block is 14 words.
            AddBlock(data, ParameterBlockId.SetInterrupt, 1, interruptWords);

            // SSI (構造体の2ワード目以降)
            SsiEncoderInfoStruct[] ssiData;
            int ssiCount = dataMng.GetSsiData(out ssiData);
            List<ushort> ssiWords = new List<ushort>();
            for (int idx = 0; idx < ssiCount; idx++)
            {
                // The first word of each marshaled structure is dropped and the rest is sent as
                // is.
                ssiWords.AddRange(StructToWords(ssiData[idx]).Skip(1));
            }
            AddBlock(data, ParameterBlockId.SetSSI, ssiCount, ssiWords);

            // 比較演算 [カウンタAD, カウンタ・タイマAD, 条件, 予約]
            List<CompareInfoStruct> compareData;
            dataMng.GetCompareData(out compareData);
            List<ushort> compareWords = new List<ushort>();
            if (compareData != null)
            {
                foreach (CompareInfoStruct compare in compareData)
                {
                    // The order differs from CompareInfoStruct: condition moves to third place,
                    // enabled is not sent, and the fourth word is zero.
                    compareWords.AddRange(new ushort[] { compare.counterAdNo, compare.counterTimerAdNo, compare.condition, 0 });
                }
            }
            AddBlock(data, ParameterBlockId.SetCompare, compareWords.Count / 4, compareWords);

            // The end marker is a bare 4-word header.
            AddBlock(data, ParameterBlockId.SetEndOfData, 0, new ushort[0]);

            ushort[] settingData = data.ToArray();
            // The total length in words includes the four header words; the low half goes to word
            // 0 and the high half to word 1.
            Bit32Bit16Union size = new Bit32Bit16Union((uint)settingData.Length);
            settingData[0] = size.ui16Low;
            settingData[1] = size.ui16Hi;
            // The CRC covers everything after the four header words, so the size and CRC words are
            // outside it.
            ushort[] crcData = new ushort[settingData.Length - 4];
            Array.Copy(settingData, 4, crcData, 0, crcData.Length);
            Bit32Bit16Union crc = new Bit32Bit16Union((uint)dataMng.CreateCRC32(crcData, true));
            settingData[2] = crc.ui16Low;
            settingData[3] = crc.ui16Hi;
            return settingData;
        }

        /// <summary>
        /// Appends a 4-word header and the entries, then back-fills word 0 with the block length:
        /// SetDataInfo with 2 entries gives [6, 0, 1, 2, format, security]. count is taken as
        /// given, not derived from entries.
        /// </summary>
        private static void AddBlock(List<ushort> data, ParameterBlockId id, int count, IEnumerable<ushort> entries)
        {
            int top = data.Count;
            data.AddRange(new ushort[] { 0, 0, (ushort)id, (ushort)count });
            data.AddRange(entries);
            data[top] = (ushort)(data.Count - top);
        }

        private static ushort[] StructToWords<T>(T value) where T : struct
        {
            // Marshals the struct into a pinned word array of half its marshaled byte size;
            // fDeleteOld is false because the fresh buffer holds nothing to free.
            int size = Marshal.SizeOf(typeof(T));
            ushort[] words = new ushort[size / 2];
            GCHandle handle = GCHandle.Alloc(words, GCHandleType.Pinned);
            try
            {
                Marshal.StructureToPtr(value, handle.AddrOfPinnedObject(), false);
            }
            finally
            {
                // Freed in finally so the array is unpinned even if marshaling throws.
                handle.Free();
            }
            return words;
        }

        /// <summary>
        /// パターンジェネレータのデータ(領域2)：割当10、長さ10、データ8192
        /// </summary>
        private static ushort[] CreatePatternData()
        {
            // The arrays are sized to 10, 10 and 8192 words before the generator fills them, then
            // joined in that order for area 2.
            PatternDataInfoStruct pattern = new PatternDataInfoStruct();
            pattern.info = new ushort[10];
            pattern.count = new ushort[10];
            pattern.data = new ushort[1024 * 8];
            PatternGenerator.GetPatternGeneratorData(ref pattern);
            return pattern.info.Concat(pattern.count).Concat(pattern.data).ToArray();
        }

        /// <summary>
        /// コメントデータ：[0..1]バイト数、[2..]プロジェクトファイルと同じ形式のバイト列
        /// </summary>
        private static ushort[] CreateCommentData(DataManage dataMng)
        {
            CommentInfo commentInfo;
            dataMng.GetData4ProjectFormat_Comment(out commentInfo);
            byte[] bytes;
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                dataMng.WriteComentDataToBinary(writer, commentInfo);
                writer.Flush();
                bytes = stream.ToArray();
            }
            // Two length words plus the bytes rounded up to whole words: 5 bytes give 2 + 3 = 5
            // words, with the last byte of the final word left zero.
            ushort[] words = new ushort[2 + ((bytes.Length + 1) / 2)];
            Bit32Bit16Union length = new Bit32Bit16Union((uint)bytes.Length);
            words[0] = length.ui16Low;
            words[1] = length.ui16Hi;
            // The destination offset is in bytes, so 4 skips the two length words.
            Buffer.BlockCopy(bytes, 0, words, 4, bytes.Length);
            return words;
        }
        #endregion

        #region ユニット読出し
        /// <summary>
        /// ユニットからFPGA設定データを読み出してプロジェクトデータに変換する
        /// (UnitRead ではコメントも読み出す)
        /// </summary>
        public bool ReadUnit(int ioNumber, TransMode transMode, out PrjFileStruct_OverAll prjData, out SsiEncoderInfo ssiData,
                             out CompareInfo compareData, out PatternDataInfo patternData, out CommentInfo commentData, ref uint[] res)
        {
            // All out parameters are set first, so every early return leaves them at their
            // defaults.
            prjData = new PrjFileStruct_OverAll();
            ssiData = new SsiEncoderInfo();
            compareData = new CompareInfo();
            patternData = new PatternDataInfo();
            commentData = new CommentInfo();

            ST_UnitVersion version;
            UnitWriteFormatVersion format;
            if (!CheckUnit(ioNumber, out version, out format, res))
            {
                return false;
            }
            ST_UnitReadCheckArg checkArg = new ST_UnitReadCheckArg();
            checkArg.transMode = transMode;
            if (VersionCheckResult.SUCCESS != VersionManage.CheckReadUnitVersion(version, checkArg))
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR, GalleRex.Elvivia.CDZClientlib.Success, 0);
                return false;
            }
            // Comments are read only in UnitRead mode and when the version supports them.
            bool comment = (TransMode.UnitRead == transMode)
                && (VersionCheckResult.SUCCESS == VersionManage.CheckUnitVersion(FunctionId.CommentData, version));

            ushort[] settingData = null;
            ushort[] pattern = new ushort[PATTERN_DATA_SIZE];
            ushort[] commentWords = null;
            int comResult = 0;
            uint ret;
            lock (mClientLock)
            {
                GalleRex.Elvivia.IDZClientLibProxy client = Client;
                // Reads only the two size words first, to learn how many words to fetch.
                ushort[] head = new ushort[2];
                ret = client.GetDataAddressingForSystemArea(ioNumber, FPGA_SETTING_ADDRESS, ref head);
                if (GalleRex.Elvivia.CDZClientlib.Success == ret)
                {
                    uint size = new Bit32Bit16Union(head[0], head[1]).ui32;
                    // Rejects a stored size below 4 words or above FPGA_SETTING_MAX before
                    // allocating; returning here still releases the lock.
                    if ((size < BLOCK_HEADER_SIZE) || (size > FPGA_SETTING_MAX))
                    {
                        Logger.Warn(string.Format("Setting data size is invalid. size={0}", size));
                        SetResult(res, EN_SD_FUNCRET.en_FUNCRET_DATA_ERR, ret, 0);
                        return false;
                    }
                    settingData = new ushort[size];
                    // Reads again from the same address with the full size, so settingData
                    // includes the size words and DATA_INFO_SECURITY counts from them.
                    ret = client.GetDataAddressingForSystemArea(ioNumber, FPGA_SETTING_ADDRESS, ref settingData);
                }
                if (GalleRex.Elvivia.CDZClientlib.Success == ret)
                {
                    ret = client.GetDataAddressingForSystemArea(ioNumber, PATTERN_DATA_ADDRESS, ref pattern);
                }
                // Each step runs only if the previous one succeeded, so ret holds the first
                // failure or the last success.
                if ((GalleRex.Elvivia.CDZClientlib.Success == ret) && comment)
                {
                    commentWords = new ushort[COMMENT_BLOCK_SIZE * COMMENT_BLOCK_MAX];
                    ret = client.GetCommentData(ioNumber, ref commentWords, ref comResult);
                }
            }
            // comResult stays 0 unless the comment read ran, so without comments ret alone
            // decides.
            if (!SetResult(res, ret, comResult))
            {
                return false;
            }

            // Size, CRC and block checks run in order, and the first failure ends the read with
            // en_FUNCRET_DATA_ERR.
            if (!FpgaDataConvert.DataSizeCheck(settingData) || !FpgaDataConvert.CrcCheck(settingData)
                || !FpgaDataConvert.CheckParamBlock(settingData) || !FpgaDataConvert.CheckUnknownParamBlock(settingData))
            {
                SetResult(res, EN_SD_FUNCRET.en_FUNCRET_DATA_ERR, ret, 0);
                return false;
            }

            FpgaDataConvert.ConvertToProjectData(settingData, out prjData.prjData, out ssiData, out compareData);

            // セキュリティ(設定データ情報ブロック)
            prjData.addInfoSecurity.addId = 1;
            prjData.addInfoSecurity.enable = new byte[2];
            // The security flag is stored as the character '1' or '0', not as 1 or 0; the second
            // byte stays zero.
            prjData.addInfoSecurity.enable[0] = (byte)((1 == settingData[DATA_INFO_SECURITY]) ? '1' : '0');

            // Splits area 2 back into the same 10, 10 and 8192-word parts CreatePatternData
            // joined.
            patternData.pattern.info = pattern.Take(10).ToArray();
            patternData.pattern.count = pattern.Skip(10).Take(10).ToArray();
            patternData.pattern.data = pattern.Skip(20).ToArray();

            if (commentWords != null)
            {
                // A malformed comment image fails the whole read with en_FUNCRET_DATA_ERR, even
                // though setting and pattern data were already converted.
                try
                {
                    commentData = ConvertCommentData(commentWords);
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    SetResult(res, EN_SD_FUNCRET.en_FUNCRET_DATA_ERR, ret, 0);
                    return false;
                }
            }
            return true;
        }

        private static CommentInfo ConvertCommentData(ushort[] words)
        {
            // The first two words give the byte length, reversing CreateCommentData.
            int length = (int)new Bit32Bit16Union(words[0], words[1]).ui32;
            if (0 == length)
            {
                // コメント未書込み
                return new CommentInfo();
            }
            byte[] bytes = new byte[length];
            // Copies from byte offset 4, after the two length words.
            Buffer.BlockCopy(words, 4, bytes, 0, length);
            using (MemoryStream stream = new MemoryStream(bytes))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Parsed by the same DataManage routine that reads comment data in project format.
                return DataManage.GetInstance().GetCommentDataFromBinary(reader);
            }
        }
        #endregion
    }
}
