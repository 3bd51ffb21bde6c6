/*
 * Drives the logic-analyzer function of one unit, chosen by the I/O number given at construction.
 * StartLogicAnalyzer reads the unit info through the client library and checks its version, then
 * shows LogicAnalyzerForm modally with this object. The form can then use it to write and read the
 * 20-word trigger block, start and stop triggering, poll the status and fetch logging data. Each
 * exchange looks up the client again and treats a missing client as an error return. The outcome
 * goes through SetResult into a three-word res array: overall result, library return code and
 * communication result. Initialize must run before StartLogicAnalyzer when the start source should
 * seed the shared trigger view.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// ロジックアナライザ管理クラス
    /// 起動元(メニュー/ユニットのコンテキストメニュー)に応じて設定を用意し、ロジックアナライザ画面を表示する。
    /// ユニットとのやり取り(トリガ設定の書込み/読出し、開始/停止、状態、ロギングデータ)を受け持つ。
    /// トリガ設定(20ワード)：[0]フラッシュROM書込み(1=する)、[1]予約、[2]トリガ種別、[3]トリガ有効、
    /// [4..5]ブロックNo、[6..7]イベント信号No、[8]サンプリング間隔、[9]オートトリガ、[10..11]サンプリング点数、
    /// [12..13]トリガ前点数、[14..15]トリガ後点数、[16..19]予約。読出しは[2..19]の18ワード。
    /// </summary>
    public class LogicAnalyzerMng
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>トリガ設定の書込みワード数</summary>
        private const int TRIGA_DATA_SIZE = 20;
        /// <summary>トリガ設定の読出しワード数(書込みの[2..19])</summary>
        private const int TRIGA_READ_SIZE = 18;
        /// <summary>
        /// Word offset where the 18 read words line up with the write layout: 20 - 18 = 2, so read
        /// word 0 lands at index 2, the trigger kind.
        /// </summary>
        private const int TRIGA_READ_TOP = TRIGA_DATA_SIZE - TRIGA_READ_SIZE;
        /// <summary>ロギングデータのワード数</summary>
        public const int LOGGER_DATA_SIZE = 0x20000;

        private readonly ApplicationMode mAppMode;
        private readonly int mIONumber;
        private readonly AllCircuitUC mOwner;
        /// <summary>
        /// Changed only by Initialize and used only in the start log line.
        /// </summary>
        private LOGIC_ANALYZER_START_ID mStartId = LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_NO;

        /// <param name="appMode">アプリケーションモード</param>
        /// <param name="ioNumber">先頭I/O番号</param>
        /// <param name="owner">全体図</param>
        public LogicAnalyzerMng(ApplicationMode appMode, int ioNumber, AllCircuitUC owner)
        {
            mAppMode = appMode;
            mIONumber = ioNumber;
            mOwner = owner;
        }

        /// <summary>
        /// 起動元の設定：ユニットから起動した場合はそのユニットの種別とAD番号をトリガのブロック/信号にする
        /// </summary>
        /// <param name="startId">起動元</param>
        /// <param name="type">ユニット種別(UnitsKind)</param>
        /// <param name="id">ユニットのAD番号</param>
        public void Initialize(LOGIC_ANALYZER_START_ID startId, uint type, uint id)
        {
            mStartId = startId;
            // Only a start from a unit's context menu writes the unit kind and AD number into the
            // shared DataManage trigger view. Any other start leaves the view as it was, so values
            // passed with CONTEXTMENU_NO have no effect.
            if (LOGIC_ANALYZER_START_ID.START_ID_CONTEXTMENU_YES == startId)
            {
                DataManage dataMng = DataManage.GetInstance();
                dataMng.m_stLogiAnaDataView.BlockNo = type;
                dataMng.m_stLogiAnaDataView.EventSignalNo = id;
            }
        }

        /// <summary>
        /// ユニットがロジックアナライザに対応していれば画面を表示する
        /// </summary>
        public void StartLogicAnalyzer()
        {
            // Message boxes get the owner's form as parent when there is an owner, and no parent
            // otherwise.
            Form owner = (mOwner == null) ? null : mOwner.FindForm();
            // Filled by CheckUnitVersion: [0] overall result, [1] library return, [2]
            // communication result.
            uint[] res = new uint[3];
            if (!CheckUnitVersion(res))
            {
                // A version mismatch gets a plain information message. Any other failure, such as
                // no client or a library error, goes to the common result handler with the whole
                // res array.
                if ((uint)EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR == res[0])
                {
                    MessageBox.Show(owner, Properties.Resources.LogicAnalyzer_Unsupported_Msg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    DataTransClass.ProcessingResultProc(owner, res);
                }
                return;
            }

            // {0,0:X4} prints the I/O number as four hex digits, e.g. 0x10 becomes "0010".
            Logger.Info(string.Format("LogicAnalyzer start. IO={0,0:X4}, from={1}", mIONumber, mStartId));
            // The dialog blocks until it is closed and is disposed afterwards.
            using (LogicAnalyzerForm form = new LogicAnalyzerForm(this))
            {
                form.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Resolved on every access, so the current manager for the mode is always used; returns
        /// null when no manager exists.
        /// </summary>
        private GalleRex.Elvivia.IDZClientLibProxy Client
        {
            get
            {
                DZClientManager manager = DZClientManager.GetInstance(mAppMode);
                return (manager == null) ? null : manager.Client;
            }
        }

        /// <summary>
        /// Success needs both the library return to equal Success and the communication result to
        /// be 0. Example: ret Success with comResult 3 gives ERROR and res = {ERROR, Success, 3}.
        /// res must hold at least three elements.
        /// </summary>
        private static LOGIC_ANALYZER_COMM_RESULT SetResult(uint[] res, uint ret, int comResult)
        {
            bool ok = (GalleRex.Elvivia.CDZClientlib.Success == ret) && (0 == comResult);
            res[0] = (uint)(ok ? EN_SD_FUNCRET.en_FUNCRET_OK : EN_SD_FUNCRET.en_FUNCRET_ERROR);
            res[1] = ret;
            res[2] = (uint)comResult;
            return ok ? LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS : LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_ERROR;
        }

        /// <summary>
        /// ユニットのバージョンがロジックアナライザに対応しているか
        /// </summary>
        private bool CheckUnitVersion(uint[] res)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            ushort[] unitInfo = new ushort[16];
            // Only unitInfo[0] and unitInfo[1] are used below, as the version pair.
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.GetUnitInfo(mIONumber, ref unitInfo);
            // comResult is fixed at 0 because GetUnitInfo reports only the library code.
            if (LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS != SetResult(res, ret, 0))
            {
                return false;
            }
            if (VersionCheckResult.SUCCESS != VersionManage.CheckUnitVersion(FunctionId.LogicAnalyzer, new ST_UnitVersion(unitInfo[0], unitInfo[1])))
            {
                // Overwrites only res[0]; res[1] and res[2] keep the successful values that
                // SetResult wrote above.
                res[0] = (uint)EN_SD_FUNCRET.en_FUNCRET_VERSION_ERR;
                return false;
            }
            return true;
        }

        /// <summary>
        /// トリガ設定を書き込む
        /// </summary>
        public LOGIC_ANALYZER_COMM_RESULT WriteTrigaData(ST_LOGIANA_DATA_VIEW view, bool writeToFlash, uint[] res)
        {
            // Word 1 and words 16..19 stay 0, as allocated.
            ushort[] data = new ushort[TRIGA_DATA_SIZE];
            // 1 asks the unit to also store the settings in flash ROM.
            data[0] = (ushort)(writeToFlash ? 1 : 0);
            data[2] = (ushort)view.TrigaKind;
            data[3] = (ushort)(view.bTrigaOnOff ? 1 : 0);
            // Each 32-bit value takes two words, low word first (see SetUInt32).
            SetUInt32(data, 4, view.BlockNo);
            SetUInt32(data, 6, view.EventSignalNo);
            data[8] = (ushort)view.SamplingInterval;
            data[9] = (ushort)(view.bAutoTriga ? 1 : 0);
            SetUInt32(data, 10, view.uiSamplingPoints);
            SetUInt32(data, 12, view.BeforeTrigaPoints);
            SetUInt32(data, 14, view.AfterTrigaPoints);

            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int comResult = 0;
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.SetTrigaData(mIONumber, data, ref comResult);
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// トリガ設定を読み出す
        /// </summary>
        public LOGIC_ANALYZER_COMM_RESULT ReadTrigaData(ref ST_LOGIANA_DATA_VIEW view, uint[] res)
        {
            // The unit returns only words 2..19, so the flash flag and word 1 are never read back.
            ushort[] read = new ushort[TRIGA_READ_SIZE];
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int comResult = 0;
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.GetTrigaData(mIONumber, ref read, ref comResult);
            LOGIC_ANALYZER_COMM_RESULT result = SetResult(res, ret, comResult);
            // view changes only on success; on failure the caller's values stay untouched.
            if (LOGIC_ANALYZER_COMM_RESULT.LOGIC_ANALYZER_COMM_RESULT_SUCCESS == result)
            {
                ushort[] data = new ushort[TRIGA_DATA_SIZE];
                // Copying to offset TRIGA_READ_TOP lets the same indices as WriteTrigaData decode
                // the result.
                Array.Copy(read, 0, data, TRIGA_READ_TOP, TRIGA_READ_SIZE);
                // Enum casts take the raw word as it is, with no range check.
                view.TrigaKind = (LOGIC_ANALYZER_TRIGA_KIND)data[2];
                view.bTrigaOnOff = (0 != data[3]);
                view.BlockNo = GetUInt32(data, 4);
                view.EventSignalNo = GetUInt32(data, 6);
                view.SamplingInterval = (LOGIC_ANALYZER_SAMPLING_INTERVAL)data[8];
                view.bAutoTriga = (0 != data[9]);
                view.uiSamplingPoints = GetUInt32(data, 10);
                view.BeforeTrigaPoints = GetUInt32(data, 12);
                view.AfterTrigaPoints = GetUInt32(data, 14);
            }
            return result;
        }

        /// <summary>
        /// ロジックアナライザを開始する(トリガ待ち)
        /// </summary>
        public LOGIC_ANALYZER_COMM_RESULT StartTriga(uint[] res)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int comResult = 0;
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.StartTriga(mIONumber, ref comResult);
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// ロジックアナライザを停止する
        /// </summary>
        public LOGIC_ANALYZER_COMM_RESULT StopTriga(uint[] res)
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int comResult = 0;
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.StopTriga(mIONumber, ref comResult);
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// ロジックアナライザの状態(0：停止、0以外：動作中)。読めなければ -1
        /// </summary>
        public int GetTrigaStatus()
        {
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int status = -1;
            // The short-circuit skips the call when there is no client. Any return other than
            // Success yields -1, even if status was already written.
            if ((client == null) || (GalleRex.Elvivia.CDZClientlib.Success != client.GetTrigaStatus(mIONumber, ref status)))
            {
                return -1;
            }
            return status;
        }

        /// <summary>
        /// ロギングデータ(LOGGER_DATA_SIZE ワード)を読み出す
        /// </summary>
        public LOGIC_ANALYZER_COMM_RESULT GetLoggerData(ref ushort[] data, uint[] res)
        {
            // A fresh buffer of LOGGER_DATA_SIZE (131072) words is assigned before the call, so
            // the caller's array is replaced even when the read fails.
            data = new ushort[LOGGER_DATA_SIZE];
            GalleRex.Elvivia.IDZClientLibProxy client = Client;
            int comResult = 0;
            uint ret = (client == null) ? GalleRex.Elvivia.CDZClientlib.Error : client.GetLoggerData(mIONumber, ref data, ref comResult);
            return SetResult(res, ret, comResult);
        }

        /// <summary>
        /// Splits value into two words, low word first: 0x00012345 gives data[index] = 0x2345 and
        /// data[index+1] = 0x0001. index+1 must lie inside the array.
        /// </summary>
        private static void SetUInt32(ushort[] data, int index, uint value)
        {
            data[index] = (ushort)(value & 0xffff);
            data[index + 1] = (ushort)(value >> 16);
        }

        /// <summary>
        /// Inverse of SetUInt32: 0x2345 and 0x0001 combine to 0x00012345.
        /// </summary>
        private static uint GetUInt32(ushort[] data, int index)
        {
            return (uint)(data[index] | (data[index + 1] << 16));
        }
    }
}
