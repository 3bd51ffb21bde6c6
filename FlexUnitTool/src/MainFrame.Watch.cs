/*
 * Controls circuit monitoring and the watch windows of the main frame. Each work window's circuit
 * diagram enters monitor mode on its own, while mMonitorMode holds the frame-wide Start, Pause or
 * Stop state. ChangeMonitorMode records that state, requests the matching application state, and
 * calls UpdateMonitorProc, which runs the monitor thread only while monitoring is in Start or the
 * watch is in WatchStart. Watch transitions come from WatchManager events: before entering
 * WatchStart the unit's counter kinds are read, and a failed read vetoes the change.
 * ProcessMonitorError moves itself onto the UI thread and shuts down both monitor and watch.
 * InitializeWatchFunction must run before ChangeMonitorMode or the menu update, since both
 * dereference mWatchManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// Flexユニット作成ツールメインフレーム(モニタ・ウォッチ)
    /// </summary>
    public partial class MainFrame : Form
    {
        #region モニタ

        /// <summary>
        /// アクティブな作業ウィンドウの回路図でモニタを開始する
        /// </summary>
        private void StartMonitor()
        {
            // With no active work window or no matching circuit, nothing changes.
            CircuitBaseUC circuit = GetActiveWorkCircuit();
            if (circuit == null)
            {
                return;
            }

            // A circuit already in monitor mode is not entered again. Every circuit in monitor
            // mode is then restarted, including paused ones.
            if (!circuit.IsMonitorMode)
            {
                circuit.StartMonitorMode();
            }

            // 停止中の回路図も含めてモニタを再開する
            foreach (CircuitBaseUC monitorCircuit in GetMonitorModeCircuits())
            {
                monitorCircuit.StartMonitor();
            }

            ChangeMonitorMode(MonitorMode.Start);
        }

        /// <summary>
        /// モニタを停止(一時停止)する。モニタ表示は残る
        /// </summary>
        private void StopMonitor()
        {
            // Only a running monitor can be paused; in Pause or Stop this does nothing.
            if (mMonitorMode != MonitorMode.Start)
            {
                return;
            }

            foreach (CircuitBaseUC circuit in GetMonitorModeCircuits())
            {
                circuit.StopMonitor();
            }

            // Pause keeps each circuit's monitor display and maps to the monitor-stopping
            // application state.
            ChangeMonitorMode(MonitorMode.Pause);
        }

        /// <summary>
        /// アクティブな作業ウィンドウの回路図のモニタを終了する
        /// </summary>
        private void FinishMonitor()
        {
            CircuitBaseUC circuit = GetActiveWorkCircuit();
            // Only the active circuit leaves monitor mode; others keep monitoring.
            if ((circuit == null) || !circuit.IsMonitorMode)
            {
                return;
            }

            circuit.FinishMonitorMode();

            // The frame state becomes Stop only when the last monitoring circuit is finished, e.g.
            // finishing one of two monitored windows leaves the state unchanged.
            if (GetMonitorModeCircuits().Count == 0)
            {
                ChangeMonitorMode(MonitorMode.Stop);
            }
        }

        /// <summary>
        /// 開いている全ての作業ウィンドウの回路図でモニタを開始する
        /// </summary>
        private void StartMonitorAllWindow()
        {
            // With no work windows open, the frame state is left unchanged.
            List<CircuitBaseUC> circuits = GetWorkCircuits();
            if (circuits.Count == 0)
            {
                return;
            }

            foreach (CircuitBaseUC circuit in circuits)
            {
                if (!circuit.IsMonitorMode)
                {
                    circuit.StartMonitorMode();
                }
                circuit.StartMonitor();
            }

            ChangeMonitorMode(MonitorMode.Start);
        }

        /// <summary>
        /// 全ての作業ウィンドウの回路図のモニタを終了する
        /// </summary>
        private void FinishMonitorAllWindow()
        {
            // The state becomes Stop even if no circuit was in monitor mode.
            RemoveMonitorPanel();
            ChangeMonitorMode(MonitorMode.Stop);
        }

        /// <summary>
        /// モニタ異常時の処理。モニタとウォッチを終了し、異常内容を表示する
        /// </summary>
        /// <param name="commRes">処理結果(機能・通信・ユニット)</param>
        /// <param name="unitInOperationFlg">ユニット動作中フラグ</param>
        private void ProcessMonitorError(uint[] commRes, bool unitInOperationFlg)
        {
            // The error can be raised off the UI thread; BeginInvoke re-enters this method there
            // asynchronously, and the caller returns at once.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<uint[], bool>(ProcessMonitorError), commRes, unitInOperationFlg);
                return;
            }

            // commRes must hold at least three codes; each is logged in hex.
            Logger.Error(string.Format("Monitor error : {0:X} {1:X} {2:X}", commRes[0], commRes[1], commRes[2]));

            // Monitoring and watching are both shut down before the result is reported.
            FinishMonitorAllWindow();
            StopWatch();

            DataTransClass.ProcessingResultProc(this, commRes);
        }

        /// <summary>
        /// 全ての回路図からモニタ表示を取り除く
        /// </summary>
        private void RemoveMonitorPanel()
        {
            foreach (CircuitBaseUC circuit in GetMonitorModeCircuits())
            {
                circuit.FinishMonitorMode();
            }
        }

        /// <summary>
        /// モニタ状態を変更し、モニタスレッドとメニューを更新する
        /// </summary>
        private void ChangeMonitorMode(MonitorMode monitorMode)
        {
            // The mode is stored first because UpdateMonitorProc reads mMonitorMode.
            mMonitorMode = monitorMode;
            switch (monitorMode)
            {
                // Start maps to monitor-starting, Pause to monitor-stopping, and anything else,
                // Stop included, back to project editing.
                case MonitorMode.Start:
                    AppModeChgRequest(ApplicationState.STATE_MONITOR_STARTING);
                    break;
                case MonitorMode.Pause:
                    AppModeChgRequest(ApplicationState.STATE_MONITOR_STOPPING);
                    break;
                default:
                    AppModeChgRequest(ApplicationState.STATE_EDIT_PROJECT);
                    break;
            }

            // The toolbar is refreshed after the state request so the icons match the new mode.
            UpdateMonitorProc(mWatchManager.CurrentWatchState);
            ToolBarIconCntrl();
        }

        /// <summary>
        /// モニタスレッドを、回路図のモニタかウォッチのいずれかが動作中の間だけ動かす
        /// </summary>
        /// <param name="watchState">ウォッチの状態</param>
        private void UpdateMonitorProc(WatchState watchState)
        {
            // The thread runs if either user needs it, e.g. monitoring paused while the watch is
            // started keeps it running.
            if ((mMonitorMode == MonitorMode.Start) || (watchState == WatchState.WatchStart))
            {
                mDataTrans.MonitorProcStart(mIONumber);
            }
            else
            {
                mDataTrans.MonitorProcPause();
            }
        }

        /// <summary>
        /// アクティブな作業ウィンドウの回路図を取得する
        /// </summary>
        private CircuitBaseUC GetActiveWorkCircuit()
        {
            WindowManager.IManagedWindow activeWindow = mWindowManager.ActiveWorkWindow;
            if (activeWindow == null)
            {
                return null;
            }

            // The circuit is looked up by the window's title text.
            return GetDispTabUnitUC(activeWindow.Text);
        }

        /// <summary>
        /// 開いている作業ウィンドウの回路図を取得する
        /// </summary>
        private List<CircuitBaseUC> GetWorkCircuits()
        {
            var circuits = new List<CircuitBaseUC>();
            foreach (WindowManager.IManagedWindow window in mWindowManager.WorkWindowList)
            {
                CircuitBaseUC circuit = GetDispTabUnitUC(window.Text);
                // Windows whose titles resolve to the same circuit add it only once, and titles
                // with no circuit are skipped.
                if ((circuit != null) && !circuits.Contains(circuit))
                {
                    circuits.Add(circuit);
                }
            }

            return circuits;
        }

        /// <summary>
        /// モニタモード中の回路図を取得する
        /// </summary>
        private List<CircuitBaseUC> GetMonitorModeCircuits()
        {
            // Filters the open work circuits to those currently in monitor mode, so closed windows
            // never count.
            return GetWorkCircuits().Where(circuit => circuit.IsMonitorMode).ToList();
        }

        #endregion

        #region ウォッチ

        /// <summary>
        /// ウォッチ機能を初期化する
        /// </summary>
        private void InitializeWatchFunction()
        {
            // The manager is built over the four watch window controls.
            mWatchManager = new WatchManager(watchWindowUC1, watchWindowUC2, watchWindowUC3, watchWindowUC4);
            // The changing handler can veto a transition by returning false.
            mWatchManager.OnWatchStateChanging += WatchManager_OnWatchStateChanging;
            mWatchManager.OnWatchStateChanged += WatchManager_OnWatchStateChanged;
            mWatchManager.OnRegistered += Action_Registered;
            mWatchManager.OnShowRegistDlg += WatchManager_OnShowRegistDlg;

            foreach (var item in mWatchManager.WatchWindowUCDic)
            {
                // All watch grids share one context menu opening handler.
                item.Value.C1FlexGrid.ContextMenuStrip.Opening += ContextMenustrip_Opening;
            }

            onlineMenuItem_Watch_Start.Click += onlineMenuItem_Watch_Start_Click;
            onlineMenuItem_Watch_Stop.Click += onlineMenuItem_Watch_Stop_Click;
        }

        /// <summary>
        /// ウォッチを停止する
        /// </summary>
        private void StopWatch()
        {
            mWatchManager.ChangeWatchState(WatchState.WatchStop);
        }

        /// <summary>
        /// ウォッチ項目登録後、登録されたウォッチ窓を表示する
        /// </summary>
        /// <param name="isEditedFlagDic">ウォッチ窓毎の編集有無</param>
        /// <param name="lastSelectedWatchWindow">最後に選択していたウォッチ窓</param>
        private void ShowWatchWindowOnRegistered(Dictionary<string, bool> isEditedFlagDic, string lastSelectedWatchWindow)
        {
            // Only watch windows flagged as edited by the registration are shown in the docking
            // area.
            foreach (var item in isEditedFlagDic.Where(pair => pair.Value))
            {
                CustomDockContent dockContent = GetWatchDockContent(item.Key);
                if (dockContent != null)
                {
                    dockContent.Show(dockingArea);
                }
            }

            // The last selected window is activated only if it was among the edited ones.
            if ((lastSelectedWatchWindow != null) && isEditedFlagDic.ContainsKey(lastSelectedWatchWindow) && isEditedFlagDic[lastSelectedWatchWindow])
            {
                GetWatchDockContent(lastSelectedWatchWindow).Activate();
            }

            UpdateDockingMenuMode();
        }

        /// <summary>
        /// [オンライン]-[ウォッチ]メニューの有効・無効を更新する
        /// </summary>
        private void UpdateMenuBarWatch()
        {
            // A project counts as open in any state except the initial one.
            bool projectOpened = (mAppState != ApplicationState.STATE_INIT);
            bool watching = (mWatchManager.CurrentWatchState == WatchState.WatchStart);

            // Start needs an open project, no running watch, and the manager's own go-ahead.
            onlineMenuItem_Watch_Start.Enabled = projectOpened && !watching && mWatchManager.GetWatchStartEnabled();
            onlineMenuItem_Watch_Stop.Enabled = projectOpened && watching;
            onlineMenuItem_Watch_CoRgt.Enabled = projectOpened;
        }

        /// <summary>
        /// ユニットのカウンタ設定を読み出し、指定のウォッチ窓へユニットにある項目を一括登録する
        /// </summary>
        /// <param name="watchWindowName">ウォッチ窓名</param>
        private void WatchCoRgt(string watchWindowName)
        {
            // Counter kinds are read from the unit first; a failed read is already reported there,
            // so registration is skipped.
            if (!ReadCounterInfoFromFPGA())
            {
                return;
            }

            mWatchManager.WatchCoRgt(watchWindowName);
            ProjectManage.GetInstance().IsProjectEdited = true;
        }

        /// <summary>
        /// ウォッチ窓の表示状態変更時の処理
        /// </summary>
        private void WatchDockContentDockStateChanged()
        {
            UpdateDockingMenuMode();
        }

        /// <summary>
        /// ウォッチ状態の遷移前処理。遷移できる場合はtrueを返す
        /// </summary>
        /// <param name="nextState">遷移先の状態</param>
        private bool WatchManager_OnWatchStateChanging(WatchState nextState)
        {
            // Entering WatchStart first reads the counter kinds, and returning false blocks the
            // change.
            if (nextState == WatchState.WatchStart)
            {
                // ユニットのカウンタ種別を読み出してからウォッチを開始する
                if (!ReadCounterInfoFromFPGA())
                {
                    return false;
                }

                // The monitor thread starts before the watch timer, and on stop the timer halts
                // before the thread pauses, so the timer never runs without the thread.
                UpdateMonitorProc(nextState);
                mWatchManager.StartWatchTimer();
            }
            else
            {
                mWatchManager.StopWatchTimer();
                UpdateMonitorProc(nextState);
            }

            return true;
        }

        /// <summary>
        /// ウォッチ状態の遷移後処理
        /// </summary>
        private void WatchManager_OnWatchStateChanged()
        {
            // The counter check runs only after the state has become WatchStart.
            if (mWatchManager.CurrentWatchState == WatchState.WatchStart)
            {
                // ウォッチ中のカウンタがユニットに無い、または種別が違う場合は通知する
                mWatchManager.CheckCounter();
            }
        }

        /// <summary>
        /// ユニットのカウンタ種別(カウンタ毎1ワード)を読み出し、ウォッチのカウンタ情報にする
        /// </summary>
        /// <returns>読み出しに成功した場合true</returns>
        private bool ReadCounterInfoFromFPGA()
        {
            // One word per counter name, where index i belongs to CounterNames[i].
            ushort[] counterKinds = new ushort[ConstClass.CounterNames.Length];
            int comResult = 0;
            uint ret = mDzClientMng.Client.GetSettingCounterKind(mIONumber, ref counterKinds, ref comResult);
            // Both the call result and the communication result must be success; otherwise they
            // are reported as an error, function code first.
            if ((ret != DZClientManager.Success) || (comResult != 0))
            {
                DataTransClass.ProcessingResultProc(this, new uint[] { (uint)EN_SD_FUNCRET.en_FUNCRET_ERROR, ret, (uint)comResult });
                return false;
            }

            // A fresh dictionary replaces the manager's previous counter info as a whole.
            var counterInfoFromFPGADic = new Dictionary<string, CounterInfoFromFPGA>();
            for (int i = 0; i < ConstClass.CounterNames.Length; i++)
            {
                counterInfoFromFPGADic.Add(ConstClass.CounterNames[i], new CounterInfoFromFPGA(counterKinds[i]));
            }
            mWatchManager.CounterInfoFromFPGADic = counterInfoFromFPGADic;

            return true;
        }

        /// <summary>
        /// ウォッチ窓名からドッキングウィンドウを取得する
        /// </summary>
        private CustomDockContent GetWatchDockContent(string watchWindowName)
        {
            // Unknown names give null, and so does a control whose parent is not a
            // CustomDockContent.
            if (!mWatchManager.WatchWindowUCDic.ContainsKey(watchWindowName))
            {
                return null;
            }

            return mWatchManager.WatchWindowUCDic[watchWindowName].Parent as CustomDockContent;
        }

        /// <summary>
        /// [オンライン]-[ウォッチ]-[ウォッチ開始]クリックイベント
        /// </summary>
        private void onlineMenuItem_Watch_Start_Click(object sender, EventArgs e)
        {
            // Both menu handlers go through ChangeWatchState, so the changing and changed handlers
            // run for them.
            mWatchManager.ChangeWatchState(WatchState.WatchStart);
        }

        /// <summary>
        /// [オンライン]-[ウォッチ]-[ウォッチ停止]クリックイベント
        /// </summary>
        private void onlineMenuItem_Watch_Stop_Click(object sender, EventArgs e)
        {
            mWatchManager.ChangeWatchState(WatchState.WatchStop);
        }

        #endregion
    }
}
