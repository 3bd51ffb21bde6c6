/*
 * Drives sequence logging on one IO unit: start and stop requests, plus a periodic monitor of the
 * logging status and interval registers. Start and stop run the same checks in order (unit
 * support, function version, current run state), then call the data transfer layer. The result is
 * accepted only when all three returned codes match the success values. The monitor opens a CAB
 * monitor, reads once, then re-arms a one-second Windows Forms timer after each successful read.
 * An UpdateForm handler must be attached before monitoring starts, and a failed tick raises
 * CloseForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using log4net;

namespace FlexUnitTool.Utility
{
    /// <summary>
    /// シーケンスロギングコントローラクラスです。
    /// </summary>
    internal class SeqLogController
    {
        #region クラス定数
        /// <summary>
        /// シーケンスロギングモニタ間隔です(ミリ秒)。
        /// </summary>
        private const int SEQ_LOGGING_TIMER = 1000;
        /// <summary>
        /// CABモニタ取得間隔（初期化用）です(ミリ秒)。
        /// </summary>
        public const int CABMONITOR_TIMER = 200;

        /// <summary>
        /// 依頼先：フォーム
        /// </summary>
        public const int FORM_SEQ_LOGGING = 0;
        /// <summary>
        /// 処理分類：シーケンスロギング開始
        /// </summary>
        public const int START_SEQ_LOGGING = 1;
        /// <summary>
        /// 処理分類：シーケンスロギング停止
        /// </summary>
        public const int STOP_SEQ_LOGGING = 2;

        /// <summary>
        /// シーケンスロギング開始の正常終了コード
        /// </summary>
        private const UInt32 SEQ_LOGGING_START_RESULT_OK = 34;
        /// <summary>
        /// シーケンスロギング停止の正常終了コード
        /// </summary>
        private const UInt32 SEQ_LOGGING_STOP_RESULT_OK = 35;
        #endregion

        #region 構造体
        /// <summary>
        /// シーケンスロギングモニタで使用する構造体です。
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ST_SEQ_LOG_MONITORDATA
        {
            /// <summary>シーケンスロギングステータス値</summary>
            public UInt32 SeqLogStatus;
            /// <summary>シーケンスロギングインターバル値</summary>
            public UInt32 SeqLogInterval;
        };
        #endregion

        #region 列挙型
        /// <summary>
        /// シーケンスロギングで使用する列挙体です。
        /// </summary>
        private enum SeqLogMonitorNo
        {
            /// <summary>シーケンスロギングステータス</summary>
            SeqLogStatusNo,
            /// <summary>シーケンスロギングインターバル</summary>
            SeqLogIntervalNo,
            /// <summary>
            /// The last member equals the count of monitored items, 2, and is not used as an index
            /// in the read.
            /// </summary>
            SeqLog_Count
        };
        #endregion

        #region メンバ変数
        /// <summary>
        /// DataTransClass： ファンクションコールクラスです。
        /// </summary>
        private DataTransClass mdataTrans;
        /// <summary>
        /// Timer： モニタタイマです。
        /// </summary>
        private Timer mMonitorTimer;
        /// <summary>
        /// int: IO番号です。
        /// </summary>
        private int mIONumber;
        /// <summary>
        /// ST_SEQ_LOG_MONITORDATA：シーケンスロギングモニタデータです。
        /// </summary>
        private ST_SEQ_LOG_MONITORDATA mstSeqLogData;
        #endregion

        #region プロパティ
        /// <summary>
        /// ST_SEQ_LOG_MONITORDATA: モニタデータにアクセスするプロパティです。
        /// </summary>
        public ST_SEQ_LOG_MONITORDATA stSeqLogData
        {
            // The struct is returned by value, so callers get a copy and cannot change the stored
            // monitor data through this property.
            get { return this.mstSeqLogData; }
        }
        #endregion

        #region ログ
        /// <summary>デフォルトのロガー</summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        #endregion

        #region イベント
        /// <summary>
        /// 表示更新イベント
        /// </summary>
        public event System.EventHandler UpdateForm;
        /// <summary>
        /// フォーム閉じるイベント
        /// </summary>
        public event System.EventHandler CloseForm;
        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="IONumber">IO番号です。</param>
        public SeqLogController(int IONumber)
            : base()
        {
            this.mIONumber = IONumber;
            this.mdataTrans = new DataTransClass();
            this.mstSeqLogData = new ST_SEQ_LOG_MONITORDATA();

            // A Windows Forms timer raises Tick on the UI thread, so the tick handler can show
            // dialogs and raise form events directly.
            this.mMonitorTimer = new System.Windows.Forms.Timer();
            this.mMonitorTimer.Interval = SEQ_LOGGING_TIMER;
            this.mMonitorTimer.Tick += new System.EventHandler(this.MonitorTimer_Tick);
        }

        /// <summary>
        /// 開始ボタンクリック時の処理
        /// </summary>
        /// <param name="form">自フォーム</param>
        /// <param name="logInterval">ロギング間隔</param>
        /// <returns>チェック結果 (true = 続行する false = 続行しない)</returns>
        public bool StartSeqLogging(System.Windows.Forms.Form form, int logInterval)
        {
            bool bResult = false;
            // The call fills three codes: the command result, a CAB result and an FPGA result, in
            // the order the success test below compares them.
            UInt32[] uiServerResult = new UInt32[3];

            // サポート状況をチェックを行う
            bResult = CheckUnitSupport(START_SEQ_LOGGING, form);
            // The three checks run in a fixed order, and a failure in any one ends the start
            // before the unit's start interface is called.
            if (!bResult)
            {
                return false;
            }

            // 機能＆バージョンチェック
            bResult = CheckUnitVersion();
            if (!bResult)
            {
                return false;
            }

            // シーケンスロギング中のチェック
            bResult = CheckSeqLogState(START_SEQ_LOGGING, form);
            if (!bResult)
            {
                return false;
            }

            //カーソルを砂時計にする
            Cursor.Current = Cursors.WaitCursor;

            // 開始IF呼び出し
            bResult = mdataTrans.StartSeqLogging(this.mIONumber, logInterval, ref uiServerResult);

            //カーソルを戻す
            Cursor.Current = Cursors.Default;

            // When the call itself fails, the codes gathered so far are handed to
            // ProcessingResultProc to report the error.
            if (!bResult)
            {
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }

            // All three codes must match. For example, a first code of 34 with a normal CAB code
            // but a non-normal FPGA code still takes the error branch.
            if (SEQ_LOGGING_START_RESULT_OK == uiServerResult[0] &&
                (UInt32)EN_SD_CABRET.EN_SD_CABRET_NORMAL == uiServerResult[1] &&
                (UInt32)EN_SD_FPGARET.EN_SD_FPGARET_NORMAL == uiServerResult[2])
            {
                // 正常終了
                MessageBox.Show(FlexUnitTool.Properties.Resources.SeqLogging_StartMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 停止ボタンクリック時の処理
        /// </summary>
        /// <param name="form">自フォーム</param>
        /// <returns>チェック結果 (true = 続行する false = 続行しない)</returns>
        public bool StopSeqLogging(System.Windows.Forms.Form form)
        {
            bool bResult = false;
            UInt32[] uiServerResult = new UInt32[3];

            // サポート状況をチェックを行う
            bResult = CheckUnitSupport(STOP_SEQ_LOGGING, form);
            // Stop uses the same check sequence as start, and the run-state check is given
            // STOP_SEQ_LOGGING so it applies the stop rules.
            if (!bResult)
            {
                return false;
            }

            // 機能＆バージョンチェック
            bResult = CheckUnitVersion();
            if (!bResult)
            {
                return false;
            }

            // シーケンスロギング中のチェック
            bResult = CheckSeqLogState(STOP_SEQ_LOGGING, form);
            if (!bResult)
            {
                return false;
            }

            //カーソルを砂時計にする
            Cursor.Current = Cursors.WaitCursor;

            // 停止IF呼び出し
            bResult = mdataTrans.StopSeqLogging(this.mIONumber, ref uiServerResult);

            //カーソルを戻す
            Cursor.Current = Cursors.Default;

            if (!bResult)
            {
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }

            // This is the same three-code test as for start, except the first code must equal the
            // stop success value of 35.
            if (SEQ_LOGGING_STOP_RESULT_OK == uiServerResult[0] &&
                (UInt32)EN_SD_CABRET.EN_SD_CABRET_NORMAL == uiServerResult[1] &&
                (UInt32)EN_SD_FPGARET.EN_SD_FPGARET_NORMAL == uiServerResult[2])
            {
                // 正常終了
                MessageBox.Show(FlexUnitTool.Properties.Resources.SeqLogging_StopMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }

            return true;
        }

        /// <summary>
        /// シーケンスロギングの稼働状態をチェックする
        /// </summary>
        /// <param name="procCategory">処理分類 fSeqLogController.START_SEQ_LOGGING：start ボタン押下 fSeqLogController.STOP_SEQ_LOGGING：stop ボタン押下</param>
        /// <param name="form">自フォーム</param>
        /// <returns>チェック結果 (true = 続行する false = 続行しない)</returns>
        public bool CheckSeqLog(int procCategory, Form form)
        {
            bool bResult = false;
            // サポート状況をチェックを行う
            bResult = CheckUnitSupport(procCategory, form);
            if (!bResult)
            {
                return false;
            }

            // 機能＆バージョンチェック
            bResult = CheckUnitVersion();

            // Runs only the support and version checks and skips the run-state query. It can be
            // given FORM_SEQ_LOGGING, which CheckUnitSupport maps to its own not-supported
            // message.
            return bResult;
        }
        #endregion

        #region private メソッド
        /// <summary>
        /// ロジアナモニタ開始
        /// </summary>
        /// <returns>true = 正常終了 false = 異常終了</returns>
        public bool StartMonitor()
        {
            bool bResult = false;

            // CABモニタ開始
            bResult = this.mdataTrans.StartCabMonitor(CABMONITOR_TIMER, 1, this.mIONumber);
            // If the CAB monitor cannot be opened, nothing has started yet, so nothing needs
            // undoing.
            if (!bResult)
            {
                return false;
            }

            // モニタテップ データ一回取得
            bResult = Update();
            // The first read also fails when no UpdateForm handler is attached. The CAB monitor
            // opened above is stopped so it is not left running with no timer.
            if (!bResult)
            {
                this.mdataTrans.StopCabMonitor();
                return false;
            }

            // モニタタイマスタート
            this.mMonitorTimer.Start();

            return true;
        }
        /// <summary>
        /// ロジアナモニタ終了
        /// </summary>
        public void StopMonitor()
        {
            // モニタタイマ破棄
            this.mMonitorTimer.Stop();
            // The timer is stopped before it is disposed so no further Tick fires. The CAB monitor
            // is closed last, once the timer can no longer read from it.
            this.mMonitorTimer.Dispose();

            // CABモニタ停止要求
            this.mdataTrans.StopCabMonitor();
        }

        /// <summary>
        /// シーケンスロギング開始/停止処理を行う際に、確認メッセージを表示する
        /// </summary>
        /// <param name="procCategory">処理分類 fSeqLogController.START_SEQ_LOGGING：start ボタン押下 fSeqLogController.STOP_SEQ_LOGGING：stop ボタン押下</param>
        /// <param name="form">自フォーム</param>
        /// <returns>チェック結果 (true = 続行する false = 続行しない)</returns>
        public bool LoggingStartStopBefore(int procCategory, Form form)
        {
            bool bResult = true;
            string strMsg = string.Empty;

            // ロギング開始の場合
            if (START_SEQ_LOGGING == procCategory)
            {
                strMsg = FlexUnitTool.Properties.Resources.SeqLogging_StartConfirmMsg;
            }
            else
            {
                // ロギング停止の場合
                strMsg = FlexUnitTool.Properties.Resources.SeqLogging_StopConfirmMsg;
            }

            DialogResult result = MessageBox.Show(form, strMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            // Only an explicit No cancels. The box offers only Yes and No, so every other outcome
            // keeps the default of true.
            if (DialogResult.No == result)
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Ioｻﾎﾟｰﾄｲﾍﾞﾝﾄ実行ユニットがシーケンスロギングをサポートしているかを確認
        /// </summary>
        /// <param name="procCategory">処理分類 fSeqLogController.START_SEQ_LOGGING：start ボタン押下 fSeqLogController.STOP_SEQ_LOGGING：stop ボタン押下</param>
        /// <param name="form">自フォーム</param>
        /// <returns>サポート状態 (true = 処理続行 false = 処理中断)</returns>
        private bool CheckUnitSupport(int procCategory, Form form)
        {
            UInt32[] uiServerResult = new UInt32[3];
            try
            {
                DataTransClass.WhoAreYou(mIONumber, ref uiServerResult);
                // A unit counts as unsupported only when the function code says no IO link while
                // both the loader and CAB codes are normal. Any other combination passes this
                // check and is left to later steps.
                if (((UInt32)EN_SD_FUNCRET.en_FUNCRET_NO_IOLINK == uiServerResult[0])
                && ((UInt32)EN_SD_PROCLOADERR.en_PROCLOAD_OK == uiServerResult[1])
                && ((UInt32)EN_SD_CABRET.EN_SD_CABRET_NORMAL == uiServerResult[2]))
                {
                    // IOサポートユニット不正
                    string message = string.Empty;
                    // For a category other than the three constants, the first part stays empty,
                    // and only the unit-number line follows the line break.
                    if (START_SEQ_LOGGING == procCategory)
                    {
                        message = FlexUnitTool.Properties.Resources.NoSupportUnit_StartSeqLog;
                    }
                    else if (STOP_SEQ_LOGGING == procCategory)
                    {
                        message = FlexUnitTool.Properties.Resources.NoSupportUnit_StopSeqLog;
                    }
                    else if (procCategory == FORM_SEQ_LOGGING)
                    {
                        message = FlexUnitTool.Properties.Resources.NoSupportUnit_SeqLogForm;
                    }
                    message = message + "\r\n";
                    message = message + string.Format(FlexUnitTool.Properties.Resources.NoSupportUnitNumber, mIONumber, DZClientManager.GetInstance(ApplicationMode.APP_MODE_NONE).GetUnitName());
                    MessageBox.Show(message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                // An exception is logged as a warning and reported through the result array, which
                // holds zeros except for anything WhoAreYou wrote before the exception.
                Logger.Warn(ex.Message);
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }
            return true;
        }

        /// <summary>
        /// バージョンチェック
        /// </summary>
        /// <returns>(true = 処理続行 false = 処理中断)</returns>
        private bool CheckUnitVersion()
        {
            int iFunc = 0;
            int iVers = 0;

            // If the version cannot be read, false is returned without any message, unlike the
            // unsupported case below.
            if (!this.mdataTrans.GetUnitVersion(this.mIONumber, ref iFunc, ref iVers))
            {
                return false;
            }

            // The function and version numbers read from the unit are checked against the SeqLog
            // requirement, and any result other than Supported_UnitVer stops with a message.
            if (ConstClass.UNITVERRESULT.Supported_UnitVer !=
                VersionManage.CheckUnitVersion(
                    FunctionId.SeqLog,
                    new ST_UnitVersion((int)iFunc, (int)iVers)))
            {
                System.Windows.Forms.MessageBox.Show(
                    FlexUnitTool.Properties.Resources.LogicAnalyzer_Unsupported_Msg,
                    ConstClass.APPLICATION_NAME,
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// シーケンスロギングの動作状態を表すステータスフラグ（b16～b31）が、処理分類で設定されている値の場合
        /// 停止（b31 b30 b29 b28  b31～b16 の値が “0” の場合を含む）ノーマル終了
        /// 動作中（b31 b30 b29 b28 の値が “0001”） ノーマル終了で、処理を続行する
        /// ポーズ中（b31 b30 b29 b28 の値が “0010”） エラー終了で、処理を中断する
        /// </summary>
        /// <param name="procCategory">処理分類 fSeqLogController.START_SEQ_LOGGING：start ボタン押下 fSeqLogController.STOP_SEQ_LOGGING：stop ボタン押下</param>
        /// <param name="form">自フォーム</param>
        /// <returns>処理続行状態 (true = 処理続行する false = 続行しない)</returns>
        private bool CheckSeqLogState(int procCategory, Form form)
        {
            bool bResult = false;
            UInt32[] uiServerResult = new UInt32[3];

            // シーケンスロギングの動作状態を判定する共通処理を呼び出す
            // IF名称：GetStateSeqLogging
            bResult = mdataTrans.GetStateSeqLogging(this.mIONumber, ref uiServerResult);
            // On success, element 2 of the result array holds the run state that the rules below
            // compare.
            if (!bResult)
            {
                DataTransClass.ProcessingResultProc(form, uiServerResult);
                return false;
            }

            // Start is refused while logging runs, stop is refused while it is paused, and both
            // are refused while it is stopped. For example, start while paused and stop while
            // running both reach the final true, as does any state value not named here.
            if ((START_SEQ_LOGGING == procCategory) &&
                ((UInt32)ConstClass.SeqLogMonitorRunStatus.eRUN == uiServerResult[2])) // 動作中（動作中の場合、エラー終了とする）
            {
                MessageBox.Show(
                    FlexUnitTool.Properties.Resources.SeqLogging_AlreadyRunning_ErrorMsg,
                    ConstClass.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }

            if ((STOP_SEQ_LOGGING == procCategory) &&
                ((UInt32)ConstClass.SeqLogMonitorRunStatus.ePOUSE == uiServerResult[2])) // ポーズ中（ポーズ中の場合、エラー終了とする）
            {
                MessageBox.Show(
                    FlexUnitTool.Properties.Resources.SeqLogging_AlreadyPaused_ErrorMsg,
                    ConstClass.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }
            // This test applies to every category, so a stopped state ends both start and stop.
            if (((UInt32)ConstClass.SeqLogMonitorRunStatus.eSTOP == uiServerResult[2])) // 停止（b31 b30 b29 b28  b31～b16 の値が “0” の場合を含む）
            {
                MessageBox.Show(
                    FlexUnitTool.Properties.Resources.SeqLogging_NotStartStop_ErrorMsg_TypeR,
                    ConstClass.APPLICATION_NAME,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// モニタ情報の表示処理
        /// </summary>
        private bool Update()
        {

            // IFデータ設定
            List<UInt16> addressList = new List<UInt16>();
            // The lists are passed empty by ref, so their contents afterward come entirely from
            // ReadRandomDeviceData. regDataList is checked for null below because a ref argument
            // can be replaced.
            List<UInt16> regDataList = new List<UInt16>();
            List<UInt64> regMonitorTriggerAddress = new List<UInt64>();
            List<UInt64> regMonitorTriggerData = new List<UInt64>();

            // レジスタにアクセスする
            bool bRet = this.mdataTrans.ReadRandomDeviceData(
                ref addressList,
                ref regDataList,
                ref regMonitorTriggerAddress,
                ref regMonitorTriggerData);

            // レジスタアクセス中にエラーが発生していた場合は、即終了する
            if (!bRet)
            {
                return bRet;
            }

            // モニタ情報を設定する
            if (regDataList == null)
            {
                return false;
            }

            // The 16-bit register values are widened into the 32-bit fields, with index 0 as
            // status and index 1 as interval. This relies on the read returning at least two
            // values.
            this.mstSeqLogData.SeqLogStatus = (UInt32)regDataList[(int)SeqLogMonitorNo.SeqLogStatusNo];
            this.mstSeqLogData.SeqLogInterval = (UInt32)regDataList[(int)SeqLogMonitorNo.SeqLogIntervalNo];
            // モニタ表示処理
            if (UpdateForm != null)
            {
                // Subscribers read the refreshed values through stSeqLogData during this call.
                UpdateForm(this, System.EventArgs.Empty);
            }
            else
            {
                // With no subscriber the read counts as failed, which makes StartMonitor back out
                // and makes the timer raise CloseForm.
                return false;
            }

            return true;
        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// モニタタイマ
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        public void MonitorTimer_Tick(object sender, System.EventArgs e)
        {
            // モニタタイマストップ
            this.mMonitorTimer.Stop();

            // モニタデータ取得
            bool bResult = Update();
            // The timer was stopped before the read, so ticks cannot pile up while the read or the
            // UpdateForm handler runs. The next tick comes 1000 ms after this one ends, not on a
            // fixed schedule.
            if (!bResult)
            {
                // On failure the timer stays stopped and CloseForm is invoked directly, so a
                // CloseForm handler must be attached before monitoring starts.
                this.CloseForm(this, System.EventArgs.Empty);
                return;
            }

            // モニタタイマスタート
            this.mMonitorTimer.Start();
        }
        #endregion
    }
}
