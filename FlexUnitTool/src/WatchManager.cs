/*
 * Coordinates the four watch windows. Each window control is keyed by a name from
 * ConstClass.WatchWindowNames, and its grid key presses, context-menu items and add-watch requests
 * are routed to a WatchHandler. A 250 ms timer's ticks go to that handler for value refresh. State
 * changes pass through CurrentWatchState, which asks OnWatchStateChanging for permission and then
 * raises OnWatchStateChanged, so captions and menu enablement follow the WatchStart/WatchStop
 * state. While watching, per-counter data in CounterInfoFromFPGADic overrides each window's
 * offline counter information, which feeds the registration dialog, CheckCounter's error marking
 * and AddWatchItem's validation. Dialog results come back as checked tree nodes mapped onto grid
 * row visibility, and OnRegistered reports which windows were edited.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using FlexUnitTool.ExtensionMethods.Watch;
using FlexUnitTool.ExtensionMethods.Watch.RegistDlg;
using FlexUnitTool.Properties;
using WeifenLuo.WinFormsUI.Docking;
using log4net;
using System.Reflection;

namespace FlexUnitTool
{
    /// <summary>
    /// 監視機能を管理するクラス
    /// 作成する際は、引数にWatchWindowUCを4つ与えてください。
    /// </summary>
    public class WatchManager
    {
        /// <summary>
        /// Logger named after the declaring type; it brackets state transitions, value updates and
        /// the applying of dialog selections in the log.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ウォッチ動作のタイマー間隔
        /// </summary>
        public const int WatchTimerInterval = 250;

        /// <summary>
        /// 登録ダイアログを表示する際に発行するイベントのdelegate
        /// </summary>
        public delegate void ShowRegistDlgEventHandler(out DataTransClass dataTrans);

        /// <summary>
        /// 監視状態が遷移した際に発生するイベント
        /// </summary>
        public event Action OnWatchStateChanged;

        /// <summary>
        /// 監視状態が遷移する前に発生するイベント
        /// </summary>
        public event Func<WatchState, bool> OnWatchStateChanging;

        /// <summary>
        /// ウォッチ項目が登録された際に発生するイベント
        /// </summary>
        /// <remarks>
        /// このイベントには
        /// * Dictionary<string, bool>
        /// * string(Lastに明示的に表示されていた窓)
        /// がわたされる。前者は、プロジェクトを保存したかどうか否か。trueが保存する必要がある窓。falseが保存する必要が無い窓。
        /// </remarks>
        public event Action<Dictionary<string, bool>, string> OnRegistered;

        /// <summary>
        /// 登録ダイアログを表示する際に発行するイベント
        /// </summary>
        public event ShowRegistDlgEventHandler OnShowRegistDlg;

        /// <summary>
        /// Backing field for the watch state. The constructor sets it directly to WatchStop, and
        /// ChangingNextWatchState writes it only after a transition is accepted.
        /// </summary>
        private WatchState currentWatchState;
        public WatchState CurrentWatchState
        {
            get
            {
                return this.currentWatchState;
            }

            private set
            {
                // Assigning the state it already has does nothing: no log entries, no
                // OnWatchStateChanging query and no OnWatchStateChanged event.
                if (value != this.currentWatchState)
                {
                    Logger.Info("Changing WatchState. CurrentWatchState is " + this.currentWatchState.ToString()
                        + ", NextWatchState is " + value.ToString());
                    // The transition can be refused, so the following log line reports the state
                    // actually in effect, which may still be the old one.
                    ChangingNextWatchState(value);
                    Logger.Info("CurrentWatchState is " + this.currentWatchState.ToString());
                }
            }
        }

        /// <summary>
        /// Holds one entry per window name, paired by position with the controls passed to the
        /// constructor; every per-window loop in this class walks this dictionary.
        /// </summary>
        private Dictionary<string, WatchWindowUC> watchWindowUCDic;
        public Dictionary<string, WatchWindowUC> WatchWindowUCDic
        {
            get
            {
                return this.watchWindowUCDic;
            }
        }

        /// <summary>
        /// Counter existence and kind reported from the FPGA, keyed by counter name. It is replaced
        /// from outside through the property and read by the override helpers, CoRgt and the
        /// WatchStart check in AddWatchItem.
        /// </summary>
        private Dictionary<string, CounterInfoFromFPGA> counterInfoFromFPGADic;
        public Dictionary<string, CounterInfoFromFPGA> CounterInfoFromFPGADic
        {
            get
            {
                return this.counterInfoFromFPGADic;
            }

            set
            {
                this.counterInfoFromFPGADic = value;
            }
        }

        /// <summary>
        /// Receives this manager in its constructor and handles all the grid, menu, timer and
        /// state-change events wired below.
        /// </summary>
        private WatchHandler watchHandler;
        /// <summary>
        /// A Windows Forms timer, so its Tick runs on the UI thread; StartWatchTimer and
        /// StopWatchTimer control it.
        /// </summary>
        private Timer watchTimer;

        public WatchHandler WatchHandler
        {
            get { return watchHandler; }
        }

        /// <summary>
        /// The four controls are paired with window names by argument position, so the order
        /// decides which control becomes which named window.
        /// </summary>
        public WatchManager(WatchWindowUC w1, WatchWindowUC w2, WatchWindowUC w3, WatchWindowUC w4)
        {
            // Created before any wiring because the subscriptions below attach its methods.
            this.watchHandler = new WatchHandler(this);
            InitializeWatchWindowUCDic(new WatchWindowUC[] { w1, w2, w3, w4 });

            foreach (var item in this.watchWindowUCDic)
            {
                // Gives each control the same name as its dictionary key.
                item.Value.Name = item.Key;
            }

            this.counterInfoFromFPGADic = new Dictionary<string, CounterInfoFromFPGA>();
            this.watchTimer = new Timer();
            this.watchTimer.Interval = WatchTimerInterval;
            // Set on the field rather than the property, so no transition events fire during
            // construction.
            this.currentWatchState = WatchState.WatchStop;
            // Each tick lets the handler refresh displayed values.
            this.watchTimer.Tick += this.watchHandler.UpdateCurrentValue_Tick;
            // Caption updates become a state-change listener, so every accepted transition
            // refreshes the tab texts.
            this.OnWatchStateChanged += this.watchHandler.UpdateCaptionText_WatchStateChangedAction;

            foreach (var item in this.watchWindowUCDic)
            {
                item.Value.C1FlexGrid.KeyDown += this.watchHandler.FlexGrid_KeyDown;
                // Menu items are addressed by index: 0 register, 1 delete, 2 start watch, 3 stop
                // watch. The two UpdateContextMenuWatch helpers rely on this same order.
                var items = item.Value.C1FlexGrid.ContextMenuStrip.Items;
                items[0].Click += this.watchHandler.Regist_Click;
                items[1].Click += this.watchHandler.Delete_Click;
                items[2].Click += this.WatchHandler.WatchStart_Click;
                items[3].Click += this.WatchHandler.WatchStop_Click;

                // The window's AddWatch event is forwarded to the handler, which can lead to
                // AddWatchItem.
                item.Value.AddWatch += this.watchHandler.Unit_AddWatch;
            }
        }

        /// <summary>
        /// Finalizer detaches the tick handler and stops the timer so no further ticks reach the
        /// handler.
        /// </summary>
        ~WatchManager()
        {
            this.watchTimer.Tick -= this.watchHandler.UpdateCurrentValue_Tick;
            this.watchTimer.Stop();
        }

        /// <summary>
        /// 監視項目を作成する
        /// </summary>
        /// <param name="watchWindowUCs"></param>
        private void InitializeWatchWindowUCDic(WatchWindowUC[] watchWindowUCs)
        {
            // Controls are paired with names by index, so the dictionary is built only when the
            // number of controls equals the number of names.
            if (watchWindowUCs.Count() != ConstClass.WatchWindowNames.Count())
            {
                return;
            }

            this.watchWindowUCDic = new Dictionary<string, WatchWindowUC>();
            for (int i = 0; i < ConstClass.WatchWindowNames.Count(); i++)
            {
                this.watchWindowUCDic.Add(ConstClass.WatchWindowNames[i], watchWindowUCs[i]);
            }

        }

        /// <summary>
        /// 全ての監視ウィンドウの中身をクリアします。
        /// </summary>
        public void ClearAllWatchWindows()
        {
            // Clears the grid of every window regardless of its visibility or the watch state.
            foreach (KeyValuePair<string, WatchWindowUC> item in this.watchWindowUCDic)
            {
                item.Value.ClearGrid();
            }
        }

        /// <summary>
        /// RGTの判定方法
        /// (1)上から配置したときにFlexUnitで判定できるか
        /// (2)上から配置したときにDMCで判定できるか⇒未確定
        /// (3)個別にRGTしたときにFlexUnitで判定できるか
        /// (4)個別にRGTしたときにDMCで判定できるか⇒未確定
        /// (1)と(4)は双方向で確認する必要あり
        /// </summary>
        /// <param name="watchWindowName">RGTしたUnitがある窓の名前</param>
        public void WatchCoRgt(string watchWindowName)
        {
            // CoRgt resets counter kinds and row visibility of the named window from the FPGA
            // data. The notification below is raised even when the name is unknown and CoRgt
            // changed nothing.
            CoRgt(watchWindowName);
            //OnChangeWatchItemが発行するイベントのためのDictionaryを作成する
            //様はTrueの時は、プロジェクト保存しておいて。Falseの時は保存しなくてもいいよって通知するDictionary
            var isEditedFlagDic = new Dictionary<string, bool>();
            // Example: with names A, B, C, D and watchWindowName B, the dictionary becomes
            // {A:false, B:true, C:false, D:false}, so only B is reported as edited.
            foreach (var watchControl in ConstClass.WatchWindowNames)
            {
                if (watchControl == watchWindowName)
                {
                    isEditedFlagDic.Add(watchControl, true);
                }
                else
                {
                    isEditedFlagDic.Add(watchControl, false);
                }
            }

            // Raised only when someone is subscribed; the second argument names the window treated
            // as last shown.
            if (OnRegistered != null)
            {
                OnRegistered(isEditedFlagDic, watchWindowName);
            }

        }

        /// <summary>
        /// ウォッチの状態を変更する
        /// </summary>
        /// <param name="watchState"></param>
        public void ChangeWatchState(WatchState watchState)
        {
            // Goes through the property setter so OnWatchStateChanging can still refuse the
            // change.
            CurrentWatchState = watchState;
        }

        /// <summary>
        /// 監視タイマーを開始する
        /// </summary>
        public void StartWatchTimer()
        {
            // Starts ticking every WatchTimerInterval milliseconds; the handler's tick method does
            // the refresh.
            this.watchTimer.Start();
        }

        /// <summary>
        /// 監視タイマーを停止する
        /// </summary>
        public void StopWatchTimer()
        {
            this.watchTimer.Stop();
        }

        /// <summary>
        /// 監視値を更新する
        /// </summary>
        public void UpdateCurrentValues()
        {
            Logger.Info("Before UpdataCurrentValues");
            // MonitorData is copied once into a new list, so all windows update from the same
            // snapshot even if the shared data changes during the loop.
            var monitorData = new List<ushort>(CommonData.GetInstance().MonitorData);
            foreach (KeyValuePair<string, WatchWindowUC> item in this.watchWindowUCDic)
            {
                item.Value.UpdateCurrentValues(monitorData);
            }
            Logger.Info("After UpdateCurrentValues");
        }

        /// <summary>
        /// ウォッチ窓のキャプション名を更新します。
        /// </summary>
        public void UpdateCaptionText()
        {
            // Collects each window's hosting dock content by window name before any caption is
            // touched.
            Dictionary<string, CustomDockContent> targetDockDic = new Dictionary<string, CustomDockContent>();

            foreach (KeyValuePair<string, WatchWindowUC> item in this.watchWindowUCDic)
            {
                var dockPanel = item.Value.Parent as CustomDockContent;
                // If any window is not hosted directly in a CustomDockContent, the method returns
                // before changing any caption, so captions change for all windows or none.
                if (dockPanel == null)
                {
                    return;
                }

                targetDockDic.Add(item.Key, dockPanel);
            }

            // Only WatchStart and WatchStop produce captions; other states leave the tab texts as
            // they are.
            switch (this.currentWatchState)
            {
                case WatchState.WatchStart:
                    foreach (KeyValuePair<string, CustomDockContent> item in targetDockDic)
                    {
                        var newTabText = item.Key.ConvertToDisplayText();
                        // In WatchStart the caption is the window's display text followed by the
                        // WatchState_WatchStart resource; in WatchStop the suffix is dropped.
                        newTabText += Resources.WatchState_WatchStart;
                        item.Value.TabText = newTabText;
                        item.Value.Text = item.Value.TabText; // ウィンドウ最小化時に稼働するキャプション欄
                    }

                    break;

                case WatchState.WatchStop:
                    foreach (KeyValuePair<string, CustomDockContent> item in targetDockDic)
                    {
                        var newTabText = item.Key.ConvertToDisplayText();
                        item.Value.TabText = newTabText;
                        item.Value.Text = item.Value.TabText; // ウィンドウ最小化時に稼働するキャプション欄
                    }

                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 監視スタートボタンの有効判定を取得この関数から、再度、プロジェクトへ影響を与えると何が作成されているか解らなくなるのでやめて
        /// </summary>
        /// <returns></returns>
        public bool GetWatchStartEnabled()
        {
            var result = false;
            var anyWindowVisible = false;
            // First pass only asks whether any window's dock content is not hidden and stops at
            // the first shown one. A window without a CustomDockContent parent met before that
            // makes the result false.
            foreach (var item in this.watchWindowUCDic)
            {
                var dockPanel = item.Value.Parent as CustomDockContent;
                if (dockPanel == null)
                {
                    return false;
                }

                if (!dockPanel.IsHidden)
                {
                    anyWindowVisible = true;
                    break;
                }
            }

            // With every window hidden, start is disabled without looking at rows.
            if (anyWindowVisible == false)
            {
                return false;
            }

            var anyRowVisible = false;
            // Second pass needs one window that is both shown and has at least one visible row.
            // Example: one shown window with zero visible rows plus a hidden window full of rows
            // gives false.
            foreach (var item in this.watchWindowUCDic)
            {
                var dockPanel = item.Value.Parent as CustomDockContent;
                if (dockPanel == null)
                {
                    return false;
                }

                if (!dockPanel.IsHidden && item.Value.GetRowVisibleCount() > 0)
                {
                    anyRowVisible = true;
                    break;
                }
            }

            // Past the early return anyWindowVisible is always true, so the result is simply
            // anyRowVisible.
            result = anyWindowVisible == false ? false : anyRowVisible;
            return result;
        }

        /// <summary>
        /// ウォッチ用コンテキストメニューのEnabled属性を更新します。
        /// </summary>
        /// <param name="appState">アプリケーションの状態</param>
        /// <param name="sender">コンテキストメニュー</param>
        public void UpdateContextMenuWatch(MainFrame.ApplicationState appState, object sender)
        {
            // Only a ContextMenuStrip sender is handled; anything else leaves the menu unchanged.
            var c = sender as ContextMenuStrip;
            if (c == null)
            {
                return;
            }

            // STATE_INIT disables all four items. Editing and monitor starting/stopping set them
            // from mouse position and watch state. Any other application state leaves the items
            // unchanged.
            switch (appState)
            {
                case MainFrame.ApplicationState.STATE_INIT:
                    UpdateContextMenuWatchStateInit(c);
                    break;

                case MainFrame.ApplicationState.STATE_EDIT_PROJECT:
                case MainFrame.ApplicationState.STATE_MONITOR_STARTING:
                case MainFrame.ApplicationState.STATE_MONITOR_STOPPING:
                    UpdateContextMenuWatchExceptStateInit(c);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 監視項目登録ダイアログを表示します。
        /// </summary>
        /// <param name="targetWatchWindowUC">対象ウォッチウィンドウ</param>
        public void ShowRegistDlg(WatchWindowUC targetWatchWindowUC)
        {
            if (targetWatchWindowUC == null)
            {
                return;
            }

            // Grids keyed by window name, handed to the dialog together with per-window counter
            // information and the current state.
            var grids = this.watchWindowUCDic.ToDictionary(item => item.Key, item => item.Value.C1FlexGrid);
            var counterInfoDics = new Dictionary<string, Dictionary<string, CounterInfo>>();

            // Each window contributes its offline counter information. While watching, that
            // information is overridden with the FPGA data, using the window's visible-counter
            // dictionary to tell registered counters from unregistered ones.
            foreach (var item in this.watchWindowUCDic)
            {
                var counterInfoDic = item.Value.GetCurrentOfflineCounterInfo();
                if (this.currentWatchState == WatchState.WatchStart)
                {
                    var visibleDic = item.Value.GetCurrentCounterVisibleDic();
                    OverrideCounterInfoDic(counterInfoDic, this.counterInfoFromFPGADic, visibleDic);
                }

                counterInfoDics.Add(item.Key, counterInfoDic);
            }

            var input = new RegistDlgInputData(grids, counterInfoDics, this.currentWatchState);
            {
                // targetWatchWindowUCから、対象ウォッチ窓の名前を探す
                var findTargetResult = watchWindowUCDic.FirstOrDefault(pair => pair.Value == targetWatchWindowUC);
                // FirstOrDefault yields the default pair when the control is not one of the
                // managed windows. Comparing against that default detects an unknown control, and
                // then no dialog is shown.
                if (findTargetResult.Equals(default(KeyValuePair<string, WatchWindowUC>)))
                {
                    return;
                }

                // The dialog caption is the window's dictionary key, not its display text.
                string dlgCaption = findTargetResult.Key;
                using (var dlg = new RegistDlg(input, dlgCaption))
                {
                    dlg.StartPosition = FormStartPosition.CenterParent;

                    // 監視動作中の際には、CounterBox項目の使用可否情報を更新するため、
                    // PLCからCounterBox情報を読み込む
                    DataTransClass dataTransClass = null;
                    // While watching, OnShowRegistDlg must supply a DataTransClass through its out
                    // parameter; when it supplies none, the dialog is not shown at all.
                    if (this.currentWatchState == WatchState.WatchStart)
                    {
                        OnShowRegistDlg(out dataTransClass);
                        if (dataTransClass == null)
                        {
                            return;
                        }

                        // The dialog receives monitor errors only while it is open. The handler is
                        // removed after ShowDialog returns, whatever the result, so the data
                        // object holds no handler into the disposed dialog.
                        dataTransClass.MonitorErrorEventForDialog
                            += dlg.RegistDlg_MonitorErrorEventForDlalog;
                    }

                    DialogResult dr = dlg.ShowDialog();
                    // Only OK applies the selection and marks the project edited; any other result
                    // leaves the grids and the edited flag untouched.
                    if (dr == DialogResult.OK)
                    {
                        Logger.Info("Before setting watch item");
                        // RegistDlg(本画面)で、Registボタンが押下されたとき
                        // ウォッチ画面にセレクトしたノード情報を反映させる
                        RegistButtonClick(dlg);
                        Logger.Info("After setting watch item");
                        // プロジェクトの更新状態を設定
                        ProjectManage.GetInstance().IsProjectEdited = true;
                    }

                    if (dataTransClass != null)
                    {
                        dataTransClass.MonitorErrorEventForDialog
                            -= dlg.RegistDlg_MonitorErrorEventForDlalog;
                    }
                }
            }
        }

        /// <summary>
        /// 選択されたノードを削除します。
        /// </summary>
        /// <param name="watchWindowUC"></param>
        public void DeleteSelectedRow(WatchWindowUC watchWindowUC)
        {
            if (watchWindowUC == null)
            {
                return;
            }

            watchWindowUC.DeleteSelectedNode();
        }

        /// <summary>
        /// 監視項目登録ダイアログから登録ボタンが押下された際の処理
        /// </summary>
        /// <param name="registDlg">監視項目登録ダイアログ</param>
        public void RegistButtonClick(RegistDlg registDlg)
        {
            if (registDlg == null)
            {
                return;
            }

            // The result carries, per window name, the dialog's root tree nodes, the counter
            // information, the edited flags and the last selected window.
            RegistDlgResultData resultData = registDlg.GetResultData();

            // 監視項目(window)ごとに処理
            foreach (KeyValuePair<string, List<TreeNode>> rootNodeListInfo in resultData.RightTreeViewRootNodeDic)
            {
                // Window names not managed here are skipped, as are windows without a
                // CounterInfoDicDic entry; neither gets a visibility update.
                if (this.watchWindowUCDic.ContainsKey(rootNodeListInfo.Key))
                {
                    WatchWindowUC targetWindow = this.watchWindowUCDic[rootNodeListInfo.Key];

                    if (resultData.CounterInfoDicDic.ContainsKey(rootNodeListInfo.Key))
                    {
                        Dictionary<string, CounterInfo> counterInfoDic = resultData.CounterInfoDicDic[rootNodeListInfo.Key];

                        // Every counter's error kind is reset to None before applying, so offline
                        // registration starts error-free. UpdateRowsVisibleByRegist later copies
                        // these kinds onto the grid rows.
                        foreach (KeyValuePair<string, CounterInfo> info in counterInfoDic)
                        {
                            // チェック済みのアイテムをオフラインで更新した時はエラー
                            // (CounterInfo辞書側でエラーの場合があるので初期化しておく)
                            info.Value.ErrorKindValue = WatchErrorKind.None;
                        }

                        UpdateRowsVisibleByRegist(rootNodeListInfo.Value, targetWindow, counterInfoDic);
                    }
                }
            }

            // Raised even when no window was updated, passing the dialog's edited flags and last
            // selected window.
            if (OnRegistered != null)
            {
                OnRegistered(resultData.IsEditedFlagDic, resultData.LastSelectedWatchWindow);
            }
        }

        /// <summary>
        /// FlexGridでのキーイベント発生時の処理
        /// </summary>
        /// <param name="watchWindowUC">対象の監視ウィンドウ</param>
        /// <param name="args">キーイベントの引数</param>
        public void FlexGridKeyDown(WatchWindowUC watchWindowUC, KeyEventArgs args)
        {
            // Missing window or arguments make the key press a no-op.
            if (watchWindowUC == null || args == null)
            {
                return;
            }

            // The three checks are independent. Delete removes the selected node, Return calls
            // ChangeSelectedNodeExpaded, and Ctrl+A selects all.
            if (args.KeyCode == Keys.Delete)
            {
                watchWindowUC.DeleteSelectedNode();
            }

            if (args.KeyCode == Keys.Return)
            {
                watchWindowUC.ChangeSelectedNodeExpaded();
            }

            if (args.KeyCode == Keys.A && args.Control)
            {
                watchWindowUC.SelectAll();
            }
        }

        /// <summary>
        /// 監視操作で使用するカウンタが存在するか，カウンタの種類が一致するか確認
        /// </summary>
        public void CheckCounter()
        {
            // Records, per window name, whether any counter row in that window ended up with an
            // error.
            var errorTargetWindow = new Dictionary<string, bool>();
            var counterInfoDics = new Dictionary<string, Dictionary<string, CounterInfo>>();

            foreach (var item in this.watchWindowUCDic)
            {
                var counterInfoDic = item.Value.GetCurrentOfflineCounterInfo();
                var visibleDic = item.Value.GetCurrentCounterVisibleDic();
                // The visible-counter dictionary is fetched for every window but used only while
                // watching; offline, the window's own counter information is checked unchanged.
                if (this.currentWatchState == WatchState.WatchStart)
                {
                    OverrideCounterInfoDic(counterInfoDic, this.counterInfoFromFPGADic, visibleDic);
                }

                counterInfoDics.Add(item.Key, counterInfoDic);
            }

            foreach (var item in this.watchWindowUCDic)
            {
                var grid = item.Value.C1FlexGrid;
                var counterInfoDic = counterInfoDics[item.Key];

                errorTargetWindow.Add(item.Key, false);

                // Scans rows below the fixed header rows and skips rows that are not tree nodes.
                for (int row = grid.Rows.Fixed; row < grid.Rows.Count; row++)
                {
                    var target = grid.Rows[row];

                    if (!target.IsNode)
                    {
                        continue;
                    }

                    // A row with an error gets its node and every descendant collapsed, and its
                    // window is flagged for the message.
                    if (UpdateRowErrorKind(target.Node, counterInfoDic))
                    {
                        RecursiveProcWithChildren(target.Node, (Node node) =>
                        {
                            node.Collapsed = true;
                        });
                        errorTargetWindow[item.Key] = true;
                    }
                }
            }

            string errorMsg;
            // The message appears only when at least one window is flagged. Each flagged window
            // adds a new line, the itemization prefix and its display name, and the list is
            // inserted into the WatchError format; two flagged windows give two prefixed lines.
            if (errorTargetWindow.Any(pair => pair.Value))
            {
                var errorTargetWindowNameBuilder = new StringBuilder();
                string ItemizationPrefix = Resources.ItemizationPrefix; // リソースの取得は多分重い、かつEnumerableが結構呼ばれるはずなので．．
                foreach (var targetWindow in errorTargetWindow.Where(pair => pair.Value))
                {
                    errorTargetWindowNameBuilder.Append(Environment.NewLine)
                                                .Append(ItemizationPrefix)
                                                .Append(targetWindow.Key.ConvertToDisplayText());
                }

                errorMsg = string.Format(Application.CurrentCulture,
                                          Resources.WatchError,
                                          errorTargetWindowNameBuilder.ToString());

                MessageBox.Show(errorMsg, ConstClass.APPLICATION_NAME,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// ウォッチ設定を作成
        /// </summary>
        /// <returns>ウォッチ設定待避クラスのオブジェクト</returns>
        public SerializableWatchData CreateWatchData()
        {
            SerializableWatchData result = null;
            // One read-only node collection per window, combined with the project's watch
            // extension data into the saved object.
            var watchItemNodesDic = CollectAllWatchItemData();
            var extensionData = ProjectManage.GetInstance().WatchExtensionData;

            result = new SerializableWatchData(watchItemNodesDic, extensionData);

            return result;
        }

        /// <summary>
        /// ウォッチ設定を展開
        /// </summary>
        /// <param name="watchData">ウォッチ設定保存クラスのオブジェクト</param>
        public void DeployWatchData(SerializableWatchData watchData)
        {
            if (watchData == null)
            {
                return;
            }

            var result = true;
            // A null item dictionary counts as success, so the error message appears only when
            // DeployWatchItemData reports a failing window.
            if (watchData.WatchItemNodesDic != null)
            {
                result = DeployWatchItemData(watchData.WatchItemNodesDic);
            }
            else
            {
                result = true;
            }

            if (!result)
            {
                MessageBox.Show(Resources.WatchDeployErrorMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// ウォッチ登録用TreeViewからウォッチ登録を行います。
        /// </summary>
        /// <param name="watchItemData">ウォッチ項目データ</param>
        public void AddWatchItem(AddableWatchItemData watchItemData)
        {
            if (watchItemData == null)
            {
                return;
            }

            // Items naming a window not managed here are silently ignored.
            if (!this.watchWindowUCDic.ContainsKey(watchItemData.WatchWindowName))
            {
                return;
            }

            var counterKindData = watchItemData as AddableCounterKindData;
            // The counter check runs only while watching and only for AddableCounterKindData
            // items; offline additions and other item kinds go straight to the window.
            if (this.currentWatchState == WatchState.WatchStart && counterKindData != null)
            {
                // カウンタインデックスの整合性
                if (0 > counterKindData.CounterIndex ||
                    ConstClass.CounterNames.Length <= counterKindData.CounterIndex)
                {
                    return; // カウンタインデックスが範囲外
                }

                // カウンタの整合性
                var counterName = ConstClass.CounterNames[counterKindData.CounterIndex];
                // The index is known to be within CounterNames here, and the counter's name
                // selects its FPGA entry. Example: FPGA reports the counter present but with
                // another kind, giving CounterKindMismatch, so a message is shown and nothing is
                // added.
                var fpgaInfo = this.counterInfoFromFPGADic[counterName];
                var errorKind = WatchErrorKind.None;
                // A counter missing on the FPGA is reported as NoCounterOnFPGA before any kind
                // comparison.
                if (!fpgaInfo.Exsist)
                {
                    errorKind = WatchErrorKind.NoCounterOnFPGA;
                }
                else if (fpgaInfo.CounterKindValue != counterKindData.CounterKindValue)
                {
                    errorKind = WatchErrorKind.CounterKindMismatch;
                }

                if (errorKind != WatchErrorKind.None)
                {
                    MessageBox.Show(Resources.AddCounterToWatchErrorMsg, ConstClass.APPLICATION_NAME,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            var targetWatchWindow = this.watchWindowUCDic[watchItemData.WatchWindowName];

            // 項目の追加
            var added = targetWatchWindow.AddWatchItem(watchItemData);
            // The hosting dock panel is shown only when the window actually accepted the item.
            if (added)
            {
                // 監視ウィンドウの表示
                var dockPanel = targetWatchWindow.Parent as CustomDockContent;
                dockPanel.Show();
            }
        }

        /// <summary>
        /// RegistDialog.csでRegistボタンが押下された場合に呼び出されるメソッド
        /// </summary>
        /// <param name="rootNodeList"></param>
        /// <param name="target"></param>
        /// <param name="counterInfoDic"></param>
        private void UpdateRowsVisibleByRegist(List<TreeNode> rootNodeList, WatchWindowUC target, Dictionary<string, CounterInfo> counterInfoDic)
        {
            var grid = target.C1FlexGrid;
            // One flag per grid row, fixed rows included, indexed by row index. Rows never reached
            // from the dialog's tree stay false and so end up hidden.
            var visibleArray = new bool[grid.Rows.Count];
            for (int i = 0; i < visibleArray.Count(); i++)
            {
                visibleArray[i] = false;
            }

            // BeginUpdate and EndUpdate suspend grid redraw across the marking and the visibility
            // changes.
            grid.BeginUpdate();

            foreach (var rootNode in rootNodeList)
            {
                // Each root tree node marks its matching grid row and descendants with their
                // checked state.
                UpdateRowData(rootNode, grid, ref visibleArray);
            }

            Node watchTargetNode;

            // 可視属性のセットはスクロールバー更新やCircularMemoryの更新など，フラグセットだけでなく
            // 項目の再描画などの負荷の高い処理を呼び出すので，変更を加えた可能性のある行のみ再設定する
            for (int row = grid.Rows.Fixed; row < grid.Rows.Count; row++)
            {
                if (grid.Rows[row].Visible != visibleArray[row])
                {
                    grid.Rows[row].Visible = visibleArray[row];

                    // 可視属性がセットされるのは，選択された項目をウォッチに登録し，
                    // 項目の可視属性が変更されなかったとき or 登録した項目の可視属性が変更されたとき
                    // のいずれか．
                    // 表示/非表示属性の変更は開いているノードのみ有効なので，Expandedの再設定も必要．
                    // また，既にグリッドにあるものを可視属性だけ変更する時には，
                    // CounterKindなどの保存のために使用しているUserDataを上書きしてはならない．
                    //
                    // また，可視属性の変更は表示内容が変更されていなくても，スクロールバーが
                    // リセットされてしまうので，表示が変更される場合にのみ実行する必要がある．

                    if (visibleArray[row])
                    {
                        // A node row that becomes visible has its Connector's current-value string
                        // reset, and the node and every ancestor are expanded so the row can
                        // actually appear.
                        var watchTarget = grid.Rows[row];
                        if (grid.Rows[row].IsNode)
                        {
                            var targetConnector = (watchTarget.UserData as Connector);
                            if (targetConnector != null)
                            {
                                targetConnector.InitializeCurrentValueStr();
                            }

                            // 親項目も可視属性を再設定する必要がある
                            RecursiveProcWithParent(watchTarget.Node, (Node node) =>
                            {
                                node.Expanded = true;
                            });
                        }
                    }
                }
            }

            grid.EndUpdate();

            // アイテムの登録情報(CounterKind)をオフラインでも更新する
            foreach (var counterInfo in counterInfoDic)
            {
                // Counter kind and error kind are applied after EndUpdate to every counter of the
                // dialog's information whose name is found in the grid; names not found are
                // skipped.
                watchTargetNode = grid.FindGridNode(counterInfo.Key);
                if (watchTargetNode != null)
                {
                    UpdateRowCounterKind(watchTargetNode, counterInfoDic);
                    UpdateRowErrorKind(watchTargetNode, counterInfoDic);
                }
            }

            // If the selected row has just been hidden, selection moves to the first visible
            // non-fixed row in the same column; if no row is visible, the selection stays.
            if (!grid.Rows[grid.Row].Visible)
            {
                for (int row = grid.Rows.Fixed; row < grid.Rows.Count; row++)
                {
                    if (grid.Rows[row].Visible)
                    {
                        grid.Select(row, grid.Col);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// RegistDlg.csで表示されているtreeViewの内容からウォッチ窓のノード情報を更新する
        /// </summary>
        /// <param name="node"></param>
        /// <param name="grid"></param>
        /// <param name="visibleArray"></param>
        private void UpdateRowData(TreeNode node, C1FlexGrid grid, ref bool[] visibleArray)
        {
            // The root tree node is matched to a grid node by its text. With no match, the whole
            // subtree is skipped and its rows keep false.
            var gridNode = grid.FindGridNode(node.Text);
            if (gridNode == null)
            {
                return;
            }

            // A row is visible exactly when its tree node is checked. Children are resolved by the
            // overload that searches beneath the matched grid node.
            visibleArray[gridNode.Row.Index] = node.Checked;

            foreach (TreeNode childNode in node.Nodes)
            {
                UpdateRowData(childNode, gridNode, ref visibleArray);
            }
        }

        /// <summary>
        /// Acts only on counter rows (CounterBN) whose column-0 name appears in the dictionary.
        /// When the kind differs, the row adopts the new kind, every node in its subtree has its
        /// Connector value reset and is expanded.
        /// </summary>
        private void UpdateRowCounterKind(Node gridNode, Dictionary<string, CounterInfo> counterInfoDic)
        {
            var userData = gridNode.Row.UserData as CounterBN;
            if (userData == null)
            {
                return;
            }

            var nodeName = gridNode.Row[0].ToString();

            if (!counterInfoDic.ContainsKey(nodeName))
            {
                return;
            }

            if (userData.CounterKindValue != counterInfoDic[nodeName].CounterKindValue)
            {
                // カウンタ変更時はユーザが認識できるようにツリーを展開しておく
                userData.CounterKindValue = counterInfoDic[nodeName].CounterKindValue;
                Action<Node> proc = (node) =>
                    {
                        var connector = node.Row.UserData as Connector;
                        if (connector != null)
                        {
                            connector.InitializeCurrentValueStr();
                        }

                        node.Expanded = true;
                    };

                RecursiveProcWithChildren(gridNode, proc);
            }
        }

        /// <summary>
        /// Copies a counter row's error kind from the dictionary and returns true only when that
        /// kind is not None. Non-counter rows and counters missing from the dictionary return false
        /// and keep their previous error kind.
        /// </summary>
        private bool UpdateRowErrorKind(Node gridNode, Dictionary<string, CounterInfo> counterInfoDic)
        {
            var userData = gridNode.Row.UserData as CounterBN;
            if (userData != null)
            {
                var nodeName = gridNode.Row[0].ToString();
                if (!counterInfoDic.ContainsKey(nodeName))
                {
                    return false;
                }

                var errorKind = counterInfoDic[nodeName].ErrorKindValue;
                // Example: a row showing CounterKindMismatch whose dictionary entry is now None
                // gets its subtree expanded, its error cleared, and the method returns false.
                if (userData.ErrorKind != WatchErrorKind.None && errorKind == WatchErrorKind.None)
                {
                    // エラーがなくなったときはユーザが認識できるように展開
                    RecursiveProcWithChildren(gridNode, (node) =>
                    {
                        node.Expanded = true;
                    });
                }

                userData.ErrorKind = errorKind;
                // Refreshes the owning grid so the row is redrawn with its new error kind.
                gridNode.Row.Grid.Refresh();

                if (userData.ErrorKind != WatchErrorKind.None)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Child overload: looks for the tree node's text only beneath the parent grid node, then
        /// recurses with the match.
        /// </summary>
        private void UpdateRowData(TreeNode node, Node gridNode, ref bool[] visibleArray)
        {
            // treeNode.TreeViewで親ノードを探すと子ノードが抜ける場合があるのでgridNodeから探す
            var childGridNode = gridNode.FindGridNode(node.Text);
            if (childGridNode != null)
            {
                // Marks the matched child row with the tree node's checked state; a child without
                // a matching grid node leaves its whole subtree unmarked.
                visibleArray[childGridNode.Row.Index] = node.Checked;
                foreach (TreeNode childNode in node.Nodes)
                {
                    UpdateRowData(childNode, childGridNode, ref visibleArray);
                }
            }
        }

        /// <summary>
        /// In the initial application state register, delete, start and stop are all disabled.
        /// </summary>
        private void UpdateContextMenuWatchStateInit(ContextMenuStrip contextMenuStrip)
        {
            contextMenuStrip.Items[0].Enabled = false;
            contextMenuStrip.Items[1].Enabled = false;
            contextMenuStrip.Items[2].Enabled = false;
            contextMenuStrip.Items[3].Enabled = false;
        }

        private void UpdateContextMenuWatchExceptStateInit(ContextMenuStrip contextMenuStrip)
        {
            // The grid that opened the menu supplies the mouse position; if the source is not a
            // C1FlexGrid, nothing changes.
            var grid = contextMenuStrip.SourceControl as C1FlexGrid;
            if (grid == null)
            {
                return;
            }

            // Register is always enabled outside the initial state.
            contextMenuStrip.Items[0].Enabled = true;

            // Delete is disabled when the mouse is outside any cell (row or column -1) or on row
            // 0.
            if (grid.MouseRow == -1 || grid.MouseCol == -1 || grid.MouseRow == 0)
            {
                contextMenuStrip.Items[1].Enabled = false;
            }
            else
            {
                contextMenuStrip.Items[1].Enabled = true;
            }

            // Start and stop are never enabled together. WatchStart enables only stop; WatchStop
            // enables start only if GetWatchStartEnabled agrees; other states leave both items
            // unchanged.
            switch (this.currentWatchState)
            {
                case WatchState.WatchStart:
                    contextMenuStrip.Items[2].Enabled = false;
                    contextMenuStrip.Items[3].Enabled = true;
                    break;

                case WatchState.WatchStop:
                    contextMenuStrip.Items[2].Enabled = GetWatchStartEnabled();
                    contextMenuStrip.Items[3].Enabled = false;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// 次の状態に遷移させる
        /// </summary>
        /// <param name="value">次の状態</param>
        private void ChangingNextWatchState(WatchState value)
        {
            // With no OnWatchStateChanging subscriber the result stays false and the transition is
            // refused, so a handler returning true is required. With several subscribers, the
            // multicast call returns the last handler's value.
            var result = false;
            if (OnWatchStateChanging != null)
            {
                result = OnWatchStateChanging(value);
            }

            if (result == true)
            {
                // The new state is stored before OnWatchStateChanged fires, so listeners such as
                // the caption update read the new state.
                this.currentWatchState = value;

                if (this.OnWatchStateChanged != null)
                {
                    this.OnWatchStateChanged();
                }
            }
        }

        //表示しているウィンドウの情報によって、登録ダイアログに見せるカウンタの情報を変更する
        private void OverrideCounterInfoDic(Dictionary<string, CounterInfo> counterInfoDic,
                                                  Dictionary<string, CounterInfoFromFPGA> onlineCounterInfoDic,
                                                  Dictionary<string, bool> registeredDic)
        {
            // Walks the window's registered-counter dictionary; a counter missing from either the
            // offline or the FPGA dictionary is left untouched.
            foreach (var item in registeredDic)
            {
                var counterName = item.Key;
                var registered = item.Value;
                if (counterInfoDic.ContainsKey(counterName) && onlineCounterInfoDic.ContainsKey(counterName))
                {
                    OverrideCounterInfo(counterInfoDic[counterName], onlineCounterInfoDic[counterName], registered);
                }
            }
        }

        private void OverrideCounterInfo(CounterInfo counterInfo, CounterInfoFromFPGA onlineCounterInfo, bool registered)
        {
            // A counter absent on the FPGA keeps its kind. If registered it gets NoCounterOnFPGA,
            // if not its error kind is unchanged, and in both cases Exsist becomes false.
            if (!onlineCounterInfo.Exsist)
            {
                // 存在しない場合は強制書き込みしない
                if (registered)
                {
                    counterInfo.ErrorKindValue = WatchErrorKind.NoCounterOnFPGA;
                }

                counterInfo.Exsist = false;
                return;
            }

            // Example: a registered counter held offline as 16-bit unsigned while the FPGA reports
            // 32-bit signed gets CounterKindMismatch and takes the 32-bit signed kind. Equal kinds
            // clear the error instead.
            if (registered)
            {
                // すでに登録されている項目のカウンタ種別が変化した場合は上書き禁止
                if (counterInfo.CounterKindValue != onlineCounterInfo.CounterKindValue)
                {
                    // エラーを通知（上書きではわからない）
                    counterInfo.ErrorKindValue = WatchErrorKind.CounterKindMismatch;

                    // 入れ物（監視ウインドウ）のカウンタ種別は上書き
                    counterInfo.CounterKindValue = onlineCounterInfo.CounterKindValue;
                }
                else
                {
                    // エラーなし
                    counterInfo.ErrorKindValue = WatchErrorKind.None;
                }
            }
            else
            {
                // 存在する場合は，強制的に書き込み
                counterInfo.CounterKindValue = onlineCounterInfo.CounterKindValue;
            }
        }

        //特定の監視窓にRGTされているアイテムをオフライン(監視開始せずに)をRGTするときに呼ばれるメソッド
        private void CoRgt(string targetWatchWindowName)
        {
            // An unknown window name leaves everything unchanged.
            if (!watchWindowUCDic.ContainsKey(targetWatchWindowName))
            {
                return;
            }

            var targetWatchWindow = watchWindowUCDic[targetWatchWindowName];
            var nodes = targetWatchWindow.C1FlexGrid.Nodes;
            // Counter nodes (CounterBN) are reconciled with the FPGA data; every other node is
            // shown together with all its descendants.
            foreach (var node in nodes)
            {
                // カウンタ項目は可視属性を再設定
                var nodeValue = node.Row.UserData;
                var counterType = nodeValue as CounterBN;
                if (counterType != null)
                {
                    var counterName = node.Row[0].ToString();
                    // A counter with no FPGA entry keeps its current visibility, kind and error.
                    if (counterInfoFromFPGADic.ContainsKey(counterName))
                    {
                        var fpgaInfo = counterInfoFromFPGADic[counterName];
                        if (!fpgaInfo.Exsist)
                        {
                            // カウンタが存在しない場合は非表示
                            node.Row.Visible = false;
                            // A counter missing on the FPGA is hidden together with all its
                            // descendants.
                            ChangeChildGridNodeVisible(node, false);
                        }
                        else
                        {
                            // カウンタが存在する場合はカウンタ種別を更新
                            counterType.CounterKindValue = fpgaInfo.CounterKindValue;
                            // A counter present on the FPGA takes its kind, has its error cleared
                            // and is shown.
                            counterType.ErrorKind = WatchErrorKind.None;

                            // また，カウンタ種別に応じたCounterBox項目の可視属性を再設定
                            node.Row.Visible = true;
                            foreach (var childNode in node.Nodes)
                            {
                                // Example: a 16-bit kind shows every CounterTimerBN child with its
                                // descendants. A 32-bit kind keeps visible only the child named by
                                // CreateDisplayText for Counter_Counter_Timer with index 0 and
                                // hides the others with their descendants. Other kinds leave these
                                // children unchanged.
                                var childUserData = childNode.Row.UserData as CounterTimerBN;
                                if (childUserData != null)
                                {
                                    var childName = childNode.Row[0].ToString();
                                    switch (fpgaInfo.CounterKindValue)
                                    {
                                        case CounterKind.CounterTimer16bit_signed:
                                        case CounterKind.CounterTimer16bit_unsigned:
                                            childNode.Row.Visible = true;
                                            ChangeChildGridNodeVisible(childNode, true);
                                            break;

                                        case CounterKind.CounterTimer32bit_signed:
                                        case CounterKind.CounterTimer32bit_unsigned:
                                            if (childName == DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Counter_Timer, 0))
                                            {
                                                childNode.Row.Visible = true;
                                                ChangeChildGridNodeVisible(childNode, true);
                                            }
                                            else
                                            {
                                                childNode.Row.Visible = false;
                                                ChangeChildGridNodeVisible(childNode, false);
                                            }

                                            break;

                                        default:
                                            break;
                                    }
                                }
                                else
                                {
                                    // Children that are not CounterTimerBN are shown, but their
                                    // own descendants keep their visibility.
                                    childNode.Row.Visible = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    node.Row.Visible = true;
                    ChangeChildGridNodeVisible(node, true);
                }
            }
        }

        /// <summary>
        /// 子孫ノードを再帰的に再設定
        /// </summary>
        private void ChangeChildGridNodeVisible(Node node, bool visible)
        {
            // Sets every descendant's row, but not the node's own row; callers set that
            // separately.
            foreach (var childNode in node.Nodes)
            {
                childNode.Row.Visible = visible;
                ChangeChildGridNodeVisible(childNode, visible);
            }
        }

        /// <summary>
        /// 子孫ノードを再帰的に呼び出し
        /// </summary>
        /// <param name="target">対象のC1FlexGridのRow</param>
        /// <param name="proc">実行する処理</param>
        private void RecursiveProcWithChildren(Node target, Action<Node> proc)
        {
            // Pre-order walk: the target is processed before its descendants, depth first.
            proc(target);
            foreach (var node in target.Nodes)
            {
                RecursiveProcWithChildren(node, proc);
            }
        }

        /// <summary>
        /// 親ノードを再帰的に呼び出し
        /// </summary>
        /// <param name="target">対象のC1FlexGridのRow</param>
        /// <param name="proc">実行する処理</param>
        private void RecursiveProcWithParent(Node target, Action<Node> proc)
        {
            // Processes the target first, then each parent in turn up to the root.
            proc(target);
            if (target.Parent != null)
            {
                RecursiveProcWithParent(target.Parent, proc);
            }
        }

        /// <summary>
        /// 各ウォッチウィンドウの全ウォッチアイテムデータを収集
        /// </summary>
        /// <returns>収集したウォッチアイテムデータ</returns>
        private Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>> CollectAllWatchItemData()
        {
            Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>> watchItemNodesDic = new Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>>();
            ReadOnlyCollection<SerializableWatchItemNode> readOnlyWatchItemNodeCollection;
            // One entry per managed window, keyed by window name, holding that window's collected
            // items.
            foreach (var watchWindowUC in WatchWindowUCDic)
            {
                readOnlyWatchItemNodeCollection = null;
                readOnlyWatchItemNodeCollection = watchWindowUC.Value.CollectWatchItemData();
                watchItemNodesDic.Add(watchWindowUC.Key, readOnlyWatchItemNodeCollection);
            }

            return watchItemNodesDic;
        }

        /// <summary>
        /// 各ウォッチウィンドウにウォッチアイテム情報を配置
        /// </summary>
        /// <param name="watchItemNodesDic">配置するウォッチアイテムデータ</param>
        /// <returns>成功ならtrue，失敗ならfalse</returns>
        private bool DeployWatchItemData(Dictionary<string, ReadOnlyCollection<SerializableWatchItemNode>> watchItemNodesDic)
        {
            // Stops at the first window that fails, so later windows are not deployed. Keys naming
            // no managed window are skipped without counting as failure.
            foreach (var watchItemNodesInfo in watchItemNodesDic)
            {
                if (this.watchWindowUCDic.ContainsKey(watchItemNodesInfo.Key))
                {
                    if (!this.watchWindowUCDic[watchItemNodesInfo.Key].DeployWatchItemData(watchItemNodesInfo.Value))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
