/*
 * Keeps menus and toolbar in step with the application state and holds the handlers behind the
 * project, view, edit, help and window commands. AppModeChgRequest derives the enabled menu items
 * from ApplicationState, and ToolBarIconCntrl copies them to the toolbar commands.
 * UpdateAllMenuAndToolberEnabled disables everything for a while, using a nesting counter and a
 * saved list of prior states. The image map refreshes through short timers, so a burst of edits or
 * scrolls becomes one update. Undo and redo serialize the editor state into a byte array and
 * restore it with the image map suspended.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using C1.Win.C1Command;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// メインフレーム：起動・終了とプロジェクト・編集・表示・ウィンドウ・ヘルプの処理
    /// </summary>
    public partial class MainFrame : Form
    {
        /// <summary>
        /// アプリケーションの状態
        /// </summary>
        public enum ApplicationState
        {
            /// <summary>プロジェクト無し</summary>
            STATE_INIT = 0,
            /// <summary>プロジェクト編集中</summary>
            STATE_EDIT_PROJECT,
            /// <summary>モニタ実行中</summary>
            STATE_MONITOR_STARTING,
            /// <summary>モニタ停止中（モニタモードのまま更新を止めている）</summary>
            STATE_MONITOR_STOPPING,
        }

        /// <summary>ズームイン・アウトの倍率の刻み</summary>
        private const float ZOOM_STEP = 0.1f;
        /// <summary>イメージマップ再生成・表示範囲更新の遅延時間[ms]</summary>
        private const int IMAGE_MAP_DELAY = 100;
        /// <summary>メニュー・ツールバー一括無効化の入れ子の深さ</summary>
        private int mMenuAndToolDisableDepth;

        #region 入力確定

        /// <summary>
        /// 入力途中の項目を確定する
        /// </summary>
        /// <returns>true:確定できなかった（操作を中止する） false:確定した</returns>
        private bool ConfirmTheUnconfirmedItem()
        {
            // 入力中のテキストの検証（エラー時はフォーカスが残る）
            if (!this.Validate())
            {
                // A failed Validate leaves focus on the invalid control; returning true tells
                // callers such as Zoom to abort the command.
                return true;
            }

            // 編集中のコメント
            CommentPartsUC commentPartsUC = mDataMng.GetSelectedCommentPartsUC();
            // A comment still being edited may refuse to leave input mode, which also aborts.
            if (commentPartsUC != null && !commentPartsUC.CanLeave())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 入力途中のテキストを確定する（終了時）
        /// </summary>
        private void CheckInputText()
        {
            // Runs the same validation at exit but ignores its result, so closing goes on even
            // with an invalid value.
            this.Validate();
        }

        #endregion

        #region メニュー・ツールバー状態

        /// <summary>
        /// 起動時のメニューバー・ツールバー状態
        /// </summary>
        private void UpdateMenuBarStateInit()
        {
            // Undo and redo start disabled; AppModeChgRequest then sets everything else for the
            // no-project state.
            editMenuItem_undo.Enabled = false;
            editMenuItem_redo.Enabled = false;
            AppModeChgRequest(ApplicationState.STATE_INIT);
        }

        /// <summary>
        /// アプリケーションの状態を変更し、メニュー・ツールバーを状態に合わせる
        /// </summary>
        private void AppModeChgRequest(ApplicationState state)
        {
            // Stored first so that UnitRequestMenuChange can later reapply the same state from
            // mAppState.
            mAppState = state;

            // Example: STATE_MONITOR_STOPPING gives project true, edit false and monitor true.
            // Among the items set here, that leaves comment display, zoom, monitor start (to
            // resume), monitor finish and the two all-window items enabled.
            bool project = (ApplicationState.STATE_INIT != state);
            bool edit = (ApplicationState.STATE_EDIT_PROJECT == state);
            bool monitor = (ApplicationState.STATE_MONITOR_STARTING == state) || (ApplicationState.STATE_MONITOR_STOPPING == state);

            // プロジェクト
            projectMenuItem_New.Enabled = !monitor;
            projectMenuItem_Open.Enabled = !monitor;
            projectMenuItem_Close.Enabled = edit;
            projectMenuItem_Save.Enabled = edit;
            projectMenuItem_Save_As.Enabled = edit;
            projectMenuItem_Comparison.Enabled = !monitor;
            projectMenuItem_Security.Enabled = edit;
            projectMenuItem_Print.Enabled = edit;

            // 表示
            dispMenuItem_CommentDisp.Enabled = project;
            UpdateZoomToolBarEnable(project);
            UpdateZoomMenuIconCtrl();

            // オンライン
            onlineMenuItem_StartIO_Setting.Enabled = !monitor;
            onlineMenuItem_Unit_Write.Enabled = edit;
            onlineMenuItem_Unit_Write_Flash.Enabled = edit;
            onlineMenuItem_Unit_Read.Enabled = !monitor;
            onlineMenuItem_Uinit_Verify.Enabled = edit;
            // Start is offered while editing and while monitoring is stopped, but not with no
            // project or while monitoring is already running.
            onlineMenuItem_MonitorStart.Enabled = project && (ApplicationState.STATE_MONITOR_STARTING != state);
            onlineMenuItem_MonitorStop.Enabled = (ApplicationState.STATE_MONITOR_STARTING == state);
            onlineMenuItem_MonitorFinish.Enabled = monitor;
            // Copies the value computed just above, so this line must stay after it.
            onlineMenuItem_MonitorStartAllWindow.Enabled = onlineMenuItem_MonitorStart.Enabled;
            onlineMenuItem_MonitorFinishAllWindow.Enabled = monitor;

            // デバッグ
            debugMenuItem_SimulationSet.Enabled = edit;
            debugMenuItem_LogicAnalyzer.Enabled = edit;

            // 部品選択（ドラッグ元）
            EnableUnitsTreeView(edit);
            EnableUserLibTreeView(edit);

            UpdateEditMenuMode();
        }

        /// <summary>
        /// ツールバーアイコンの有効・無効をメニューに合わせる
        /// </summary>
        private void ToolBarIconCntrl()
        {
            // Only mirrors menu items into toolbar commands and computes no state itself, so call
            // it after the menu states change.
            c1Command_NewProject.Enabled = projectMenuItem_New.Enabled;
            c1Command_Open.Enabled = projectMenuItem_Open.Enabled;
            c1Command_Save.Enabled = projectMenuItem_Save.Enabled;
            c1Command_Print.Enabled = projectMenuItem_Print.Enabled;
            c1Command_Undo.Enabled = editMenuItem_undo.Enabled;
            c1Command_Redo.Enabled = editMenuItem_redo.Enabled;
            c1Command_Copy.Enabled = editMenuItem_copy.Enabled;
            c1Command_Paste.Enabled = editMenuItem_paste.Enabled;
            c1Command_CreateComment.Enabled = editMenuItem_commentCreate.Enabled;
            c1Command_RegistLibrary.Enabled = editMenuItem_userLib_regist.Enabled;
            c1Command_DeleteLibrary.Enabled = editMenuItem_userLib_delete.Enabled;
            c1Command_UnitWrite_HW.Enabled = onlineMenuItem_Unit_Write.Enabled;
            c1Command_UnitWrite_FlashHw.Enabled = onlineMenuItem_Unit_Write_Flash.Enabled;
            c1Command_UnitRead.Enabled = onlineMenuItem_Unit_Read.Enabled;
            c1Command_UnitStart.Enabled = onlineMenuItem_UnitStart.Enabled;
            c1Command_UnitStop.Enabled = onlineMenuItem_UnitEnd.Enabled;
            c1Command_MonitorStart.Enabled = onlineMenuItem_MonitorStart.Enabled;
            c1Command_MonitorStop.Enabled = onlineMenuItem_MonitorStop.Enabled;
            c1Command_MonitorFinish.Enabled = onlineMenuItem_MonitorFinish.Enabled;
            c1Command_Simuration.Enabled = debugMenuItem_SimulationSet.Enabled;
            c1Command_LogicAnalyzer.Enabled = debugMenuItem_LogicAnalyzer.Enabled;
            c1Command_UnitHelp.Enabled = helpMenuItem_UnitHelp.Enabled;
            UpdateZoomMenuIconCtrl();
        }

        /// <summary>
        /// メニュー・ツールバーの一括無効化と復帰（コメント入力中・アンドゥ中）
        /// 無効化は入れ子にでき、最初の無効化で記憶した状態に最後の復帰で戻す
        /// </summary>
        /// <param name="disableFg">true:現在の状態を記憶して全て無効にする false:記憶した状態に戻す</param>
        private void UpdateAllMenuAndToolberEnabled(bool disableFg)
        {
            // Captured on every call. The restore reads saved values back by position, so the
            // number and order of menu items and commands must match those at disable time.
            List<ToolStripItem> menuItems = menuStrip1.Items.Cast<ToolStripItem>().ToList();
            List<C1Command> commands = c1CommandHolder1.Commands.ToList();

            if (disableFg)
            {
                // Example: two nested disables raise the depth to 2. The first restore lowers it
                // to 1 and returns; the second reaches 0 and applies the states saved by the first
                // disable.
                mMenuAndToolDisableDepth++;
                if (1 < mMenuAndToolDisableDepth)
                {
                    // 既に無効化中
                    return;
                }
                // Snapshot order is top-level menu items, then commands, then the scaling combo
                // box.
                mMenuAndToolEnabledList.Clear();
                foreach (ToolStripItem item in menuItems)
                {
                    mMenuAndToolEnabledList.Add(item.Enabled);
                    item.Enabled = false;
                }
                foreach (C1Command command in commands)
                {
                    mMenuAndToolEnabledList.Add(command.Enabled);
                    command.Enabled = false;
                }
                mMenuAndToolEnabledList.Add(ComboBox_ScalingComboBox.Enabled);
                ComboBox_ScalingComboBox.Enabled = false;
            }
            else
            {
                // A restore at depth 0 is ignored and does not decrement, because of the
                // short-circuit. Otherwise the saved states are applied only when the decrement
                // reaches 0.
                if (0 == mMenuAndToolDisableDepth || 0 < --mMenuAndToolDisableDepth)
                {
                    return;
                }
                int index = 0;
                foreach (ToolStripItem item in menuItems)
                {
                    item.Enabled = mMenuAndToolEnabledList[index++];
                }
                foreach (C1Command command in commands)
                {
                    command.Enabled = mMenuAndToolEnabledList[index++];
                }
                // index now equals the menu count plus the command count, which points at the
                // combo box entry.
                ComboBox_ScalingComboBox.Enabled = mMenuAndToolEnabledList[index];
                mMenuAndToolEnabledList.Clear();

                // 無効化中に変わったアンドゥ・リドゥの状態を反映する
                editMenuItem_undo.Enabled = mUndoRedoManager.canUndo();
                editMenuItem_redo.Enabled = mUndoRedoManager.canRedo();
                // Pushes the restored and refreshed menu states to the toolbar.
                ToolBarIconCntrl();
            }
        }

        /// <summary>
        /// ユニットとの通信要求中のメニュー切替
        /// </summary>
        /// <param name="requesting">true:要求中（メニューを無効にする） false:要求終了（状態に戻す）</param>
        private void UnitRequestMenuChange(bool requesting)
        {
            if (requesting)
            {
                UpdateAllMenuAndToolberEnabled(true);
            }
            else
            {
                UpdateAllMenuAndToolberEnabled(false);
                // The snapshot alone may not match the current state, so the state rules are
                // applied again after it.
                AppModeChgRequest(mAppState);
            }
        }

        /// <summary>
        /// メニュー・ステータスバーのフォント設定
        /// </summary>
        private void SetFontConfig()
        {
            FontConfig config = mDataMng.GetFontConfig(FontPointConfig.mainMenu);
            // One Font instance is shared by the menu bar, the tab context menu and the status
            // bar.
            Font font = new Font(config.fontName, config.point);
            menuStrip1.Font = font;
            TabPageContextMenuStrip.Font = font;
            statusStrip1.Font = font;
        }

        #endregion

        #region イメージマップ

        /// <summary>
        /// 作業ウィンドウのイメージマップを生成する
        /// </summary>
        /// <param name="immediateFg">true:すぐに生成する false:表示が落ち着いてから生成する</param>
        private void CreateImageMap(bool immediateFg)
        {
            // Deferred mode restarts a 100 ms timer on every call, so a burst of calls leads to
            // one tick after the calls stop. The timer is created once and its handler attached
            // once.
            if (!immediateFg)
            {
                if (mCreateImageTimer == null)
                {
                    mCreateImageTimer = new System.Windows.Forms.Timer();
                    mCreateImageTimer.Interval = IMAGE_MAP_DELAY;
                    mCreateImageTimer.Tick += new EventHandler(this.CreateImageTimer_Tick);
                }
                // Stop followed by Start resets the countdown.
                mCreateImageTimer.Stop();
                mCreateImageTimer.Start();
                return;
            }

            // setUndoRedoStream sets this flag during a restore, and the capture is skipped while
            // it is on.
            if (imageMapUC.MapSupendFlg)
            {
                return;
            }

            CircuitBaseUC circuit = GetActiveCircuit();
            if (circuit == null)
            {
                // With no active work window, or a hidden one, the map is left empty.
                imageMapUC.ClearMapImage();
                return;
            }

            // Captures the whole circuit; the DisplayRectangle size is passed so the map can
            // relate the image to the scrollable area.
            Image image = circuit.GetCapture(CircuitBaseUC.ImageType.ImagePrint, PixelFormat.Format24bppRgb);
            imageMapUC.SetMapImage(image, circuit.DisplayRectangle.Size);
            UpdateDispRangeRectOnImageMap();
        }

        /// <summary>
        /// スクロールに合わせてイメージマップの表示範囲を更新する（連続したスクロールはまとめて1回）
        /// </summary>
        private void UpdateImageMapByScroll()
        {
            // Only the first scroll in a burst starts the timer; later scrolls return here while
            // m_DrawWaitFlg stays set.
            if (m_DrawWaitFlg)
            {
                return;
            }
            m_DrawWaitFlg = true;

            if (m_TinOutTimer == null)
            {
                m_TinOutTimer = new System.Windows.Forms.Timer();
                m_TinOutTimer.Interval = IMAGE_MAP_DELAY;
                m_TinOutTimer.Tick += new EventHandler(this.TinOutTimer_Tick);
            }
            m_TinOutTimer.Start();
        }

        /// <summary>
        /// イメージマップに作業ウィンドウの表示範囲を描く
        /// </summary>
        private void UpdateDispRangeRectOnImageMap()
        {
            CircuitBaseUC circuit = GetActiveCircuit();
            if (circuit == null)
            {
                return;
            }
            Point scroll = circuit.AutoScrollPosition;
            // AutoScrollPosition is negative when scrolled, so negating it gives the visible
            // top-left corner. Example: (-200, -50) yields a client-sized rectangle at (200, 50).
            imageMapUC.SetDispRange(new Rectangle(-scroll.X, -scroll.Y, circuit.ClientSize.Width, circuit.ClientSize.Height),
                                    circuit.DisplayRectangle.Size);
        }

        /// <summary>
        /// 表示中の作業ウィンドウの回路図
        /// </summary>
        private CircuitBaseUC GetActiveCircuit()
        {
            WindowManager.IManagedWindow window = mWindowManager.ActiveWorkWindow;
            // A hidden active window counts as no window; otherwise the circuit is looked up by
            // the window's text.
            if (window == null || window.IsHidden)
            {
                return null;
            }
            return GetDispTabUnitUC(window.Text);
        }

        #endregion

        #region 倍率

        /// <summary>
        /// [表示]-[倍率]：倍率ダイアログで倍率を変える
        /// </summary>
        private void Zoom()
        {
            // Aborts when an input cannot be confirmed or no work window is active.
            if (ConfirmTheUnconfirmedItem() || mWindowManager.ActiveWorkWindow == null)
            {
                return;
            }

            float nowScale = mDataMng.NowDispScaleInfo(mWindowManager.ActiveWorkWindow).nowScale;
            using (ZoomForm zoomForm = new ZoomForm(nowScale))
            {
                if (DialogResult.OK != zoomForm.ShowDialog(this))
                {
                    return;
                }
                // Free memory is checked after OK and before rescaling; too little memory abandons
                // the change.
                if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.ZOOM_DLG_OK, MemoryClass.MsgKind.NORMAL))
                {
                    return;
                }
                ScaleChangeActiveTabDisp(zoomForm.SelectedScale, true);
            }
        }

        /// <summary>
        /// ズームイン
        /// </summary>
        private void ZoomIn()
        {
            ZoomStep(ZOOM_STEP);
        }

        /// <summary>
        /// ズームアウト
        /// </summary>
        private void ZoomOut()
        {
            ZoomStep(-ZOOM_STEP);
        }

        /// <summary>
        /// 倍率を刻み分変える（30%～150%）
        /// </summary>
        private void ZoomStep(float step)
        {
            if (mWindowManager.ActiveWorkWindow == null)
            {
                return;
            }
            float nowScale = mDataMng.NowDispScaleInfo(mWindowManager.ActiveWorkWindow).nowScale;
            // The sum is rounded to two decimals before RoundValue gets it with 1.5 and 0.3, so
            // float error from repeated 0.1 steps does not build up. Example: nowScale 1.0 plus
            // step 0.1 becomes 1.1.
            float afterScale = CommonClass.RoundValue(1.5f, 0.3f, (float)Math.Round(nowScale + step, 2));
            ScaleChangeActiveTabDisp(afterScale, true);
        }

        /// <summary>
        /// 倍率コンボボックスの文字列を設定する（TextChangedを発生させない）
        /// </summary>
        private void SetScalingComboBoxValue(string value)
        {
            // Detaching around the assignment keeps a programmatic text change from running the
            // TextChanged handler. Removing with a new delegate for the same method detaches the
            // existing one.
            ComboBox_ScalingComboBox.TextChanged -= new EventHandler(this.ComboBoxScalingComboBox_TextChange);
            ComboBox_ScalingComboBox.Text = value;
            ComboBox_ScalingComboBox.TextChanged += new EventHandler(this.ComboBoxScalingComboBox_TextChange);
        }

        /// <summary>
        /// 倍率コンボボックスに倍率を表示する（1.0 → "100%"）
        /// </summary>
        private void SetScalingComboBoxValueFixed(float scale)
        {
            // Example: 1.25 becomes 125 and then "125%"; the invariant culture keeps the digits
            // plain.
            SetScalingComboBoxValue(((int)Math.Round(scale * 100)).ToString(CultureInfo.InvariantCulture) + "%");
        }

        /// <summary>
        /// 倍率コンボボックスの"%"の付け外し
        /// </summary>
        /// <param name="percentFg">true:付ける false:外す（数字だけを編集させる）</param>
        private void SetScalingComboBoxPercentStr(bool percentFg)
        {
            // TrimEnd drops every trailing "%": "80%" becomes "80", and with percentFg it becomes
            // "80%" again.
            string value = ComboBox_ScalingComboBox.Text.TrimEnd('%');
            if (percentFg)
            {
                value += "%";
            }
            SetScalingComboBoxValue(value);
        }

        /// <summary>
        /// 倍率コンボボックスの入力イベントの有効・無効
        /// </summary>
        private void EnableScalingComboBoxEvent(bool enable)
        {
            // Handlers are removed first, so enabling twice never subscribes twice; removing a
            // handler that is not attached does nothing.
            ComboBox_ScalingComboBox.TextChanged -= new EventHandler(this.ComboBoxScalingComboBox_TextChange);
            ComboBox_ScalingComboBox.Enter -= new EventHandler(this.ComboBoxScalingComboBox_Enter);
            ComboBox_ScalingComboBox.LostFocus -= new EventHandler(this.ComboBoxScalingComboBox_LostFocus);
            ComboBox_ScalingComboBox.DropDownClosed -= new EventHandler(this.ComboBoxScalingComboBox_DropDownClosed);
            if (enable)
            {
                ComboBox_ScalingComboBox.TextChanged += new EventHandler(this.ComboBoxScalingComboBox_TextChange);
                ComboBox_ScalingComboBox.Enter += new EventHandler(this.ComboBoxScalingComboBox_Enter);
                ComboBox_ScalingComboBox.LostFocus += new EventHandler(this.ComboBoxScalingComboBox_LostFocus);
                ComboBox_ScalingComboBox.DropDownClosed += new EventHandler(this.ComboBoxScalingComboBox_DropDownClosed);
            }
        }

        #endregion

        #region コメント

        /// <summary>
        /// [表示]-[コメント表示]：表示・非表示を切り替える
        /// </summary>
        private void DisplayComment()
        {
            // Only flips the check mark; SetCommentDisplayStatus is what copies it into DataManage
            // and the comments.
            dispMenuItem_CommentDisp.Checked = !dispMenuItem_CommentDisp.Checked;
        }

        /// <summary>
        /// コメント表示メニューのチェック状態をコメントに反映する
        /// </summary>
        private void SetCommentDisplayStatus()
        {
            mDataMng.CommentDispState = dispMenuItem_CommentDisp.Checked;
            UpdateCommentVisible(dispMenuItem_CommentDisp.Checked);
        }

        /// <summary>
        /// [編集]-[コメント挿入]：表示中の作業ウィンドウの中央にコメントを作り入力状態にする
        /// </summary>
        private void InsertComment()
        {
            // setUndo saves the state before the insertion, and its result says whether an undo
            // entry was added.
            bool addUndo = setUndo("", 0, "", 0);

            CommentPartsUC commentUC = CreateCommentForWindowCenter();
            if (commentUC != null)
            {
                ProjectManage.GetInstance().IsProjectEdited = true;
                // Clears the form's focused control before the comment goes into input mode.
                ActiveControl = null;
                commentUC.UpdateCommentState(ConstClass.CommentState.INPUT);
            }
            if (addUndo)
            {
                if (commentUC != null)
                {
                    // The redo snapshot is taken with menus and toolbar disabled. Being a matched
                    // disable/restore pair, it leaves the nesting depth unchanged.
                    UpdateAllMenuAndToolberEnabled(true);
                    setRedo("", 0, "", commentUC.CommentID);
                    UpdateAllMenuAndToolberEnabled(false);
                }
                else
                {
                    // Nothing was inserted, so the undo entry just added is removed.
                    eraseUndo();
                }
            }
        }

        #endregion

        #region アンドゥ・リドゥ

        /// <summary>
        /// 現在の編集状態をアンドゥ・リドゥ用に保存する
        /// </summary>
        private byte[] getUndoRedoStream(string name, ushort firstAddress, string blockName, int commentID)
        {
            UndoRedoInfo info = new UndoRedoInfo();

            info.allCircuitInfo = new AllCircuitUC.UndoRedoInfo();
            // Whole-circuit part of the snapshot, stored together with the focused name and
            // address.
            mAllCircuit.SetUndoRedo(info.allCircuitInfo, name, firstAddress);

            info.dataMagInfo = new DataManage.UndoRedoInfo();
            info.dataMagInfo.SetUnitData();
            info.dataMagInfo.SetCommentData();
            info.dataMagInfo.mIsProjectEdit = ProjectManage.GetInstance().IsProjectEdited;
            PrjYInfo[] yData;
            // GetYData returns a count, and the Y array is built only when at least one entry
            // comes back.
            if (0 < mDataMng.GetYData(out yData, GetYData_Caller.ProjectWrite))
            {
                // Y16～Y31 の初期値
                info.dataMagInfo.mYInfoArray = new PrjYInfo[16];
                foreach (PrjYInfo y in yData)
                {
                    // Only Y16..Y31 are kept, at slot address - 16, so Y20 goes to slot 4. Other
                    // addresses are dropped, and unfilled slots stay null.
                    if (16 <= y.y_Address && y.y_Address < 32)
                    {
                        info.dataMagInfo.mYInfoArray[y.y_Address - 16] = y;
                    }
                }
            }

            // Stored as positive offsets, the negation of AutoScrollPosition.
            info.scrollPosition = new Point(-mAllCircuit.AutoScrollPosition.X, -mAllCircuit.AutoScrollPosition.Y);
            info.formSize = mAllCircuit.Size;
            info.picBoxSize = mAllCircuit.GetPictBox.Size;
            info.selectedTab = GetDispTab();
            info.focusedName = name;
            info.focusedAddress = firstAddress;
            info.focusedBlockName = blockName;
            info.commentID = commentID;
            // Visible and active work windows are saved by their text, which is also the key the
            // restore looks them up by.
            info.tabNames = mWindowManager.VisibleWorkWindowList.Select(w => w.Text).ToList();
            info.activeWindowNames = mWindowManager.ActiveWorkWindowList.Select(w => w.Text).ToList();

            using (MemoryStream stream = new MemoryStream())
            {
                // BinaryFormatter needs UndoRedoInfo, and every object it reaches, to be
                // serializable.
                new BinaryFormatter().Serialize(stream, info);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// 保存した編集状態に戻す
        /// </summary>
        /// <returns>true:戻した</returns>
        private bool setUndoRedoStream(byte[] streamData)
        {
            UndoRedoInfo info;
            using (MemoryStream stream = new MemoryStream(streamData))
            {
                // Expects bytes produced by getUndoRedoStream; a format or cast error propagates
                // to the caller.
                info = (UndoRedoInfo)new BinaryFormatter().Deserialize(stream);
            }

            // Suspends image-map captures during the restore; the finally block clears the flag
            // even when a step throws.
            imageMapUC.MapSupendFlg = true;
            try
            {
                // ユニット・コメント → 配線の順に戻す
                mDataMng.GetUndoRedo(info.dataMagInfo, this);
                mAllCircuit.GetUndoRedo(info.allCircuitInfo, this);

                // タブ
                RecreateTabView(info.tabNames);
                mWindowManager.RestoreActiveWorkWindowList(info.activeWindowNames);
                WindowManager.IManagedWindow selected = mWindowManager.GetWindow(info.selectedTab);
                // A selected tab that is missing or hidden is not activated.
                if (selected != null && !selected.IsHidden)
                {
                    mWindowManager.Activate(selected);
                }

                navigationTreeViewUC1.CreateNavigationTreeView(ProjectManage.GetInstance().EditFileName);

                // コメント表示状態
                bool commentVisible = mDataMng.CommentDispState;
                dispMenuItem_CommentDisp.Checked = commentVisible;
                UpdateCommentVisible(commentVisible);

                mAllCircuit.Refresh();
            }
            finally
            {
                imageMapUC.MapSupendFlg = false;
            }
            // One deferred map rebuild replaces the captures skipped while the map was suspended.
            CreateImageMap(false);

            // Returns true whenever the steps complete; failures surface as exceptions instead.
            return true;
        }

        #endregion

        #region ヘルプ・バージョン・言語

        /// <summary>
        /// [ヘルプ]-[バージョン情報]
        /// </summary>
        private void DisplayVersion()
        {
            // mVersionForm refers to the dialog only while it is open and is set to null once the
            // dialog is disposed.
            using (mVersionForm = new VersionForm())
            {
                mVersionForm.ShowDialog(this);
            }
            mVersionForm = null;
        }

        /// <summary>
        /// [ヘルプ]-[ユニットヘルプ]：ユニットのマニュアルを開く
        /// マニュアルビューアが登録されていればそれで、無ければヘルプフォルダのPDFを開く
        /// </summary>
        private void DisplayUnitHelp()
        {
            try
            {
                string command = string.Empty;
                // A registered viewer command that is not empty takes priority over the PDF
                // folder.
                if (new RegistryOperation().GetEManualViewerCommand(ref command) && !string.IsNullOrEmpty(command))
                {
                    Process.Start(command);
                    return;
                }

                string folder = MyConfig.HelpPdfFolder;
                // A relative folder from the configuration is resolved against the application's
                // startup folder.
                if (!Path.IsPathRooted(folder))
                {
                    folder = Path.Combine(Application.StartupPath, folder);
                }
                // Picks the first .pdf path in sorted order; a missing folder, or a folder with no
                // PDF, gives null.
                string manual = Directory.Exists(folder) ? Directory.GetFiles(folder, "*.pdf").OrderBy(f => f).FirstOrDefault() : null;
                if (manual == null)
                {
                    // Thrown so that a missing manual reaches the same log-and-message path as the
                    // other failures.
                    throw new FileNotFoundException(folder);
                }
                Process.Start(manual);
            }
            catch (Exception ex)
            {
                // Any failure, including one from Process.Start, is logged as a warning and shown
                // as an information message.
                Logger.Warn(ex.Message);
                MessageBox.Show(Properties.Resources.InptFileOpenErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// [表示]-[言語切替]：表示言語を選び、次回起動時から使う
        /// </summary>
        private void ChangeDisplayLanguage()
        {
            UserSetting setting = UserSetting.Instance;
            string[] langs = setting.GetLang();
            // Without a language list there is nothing to choose, and no dialog is shown.
            if (langs == null)
            {
                return;
            }

            // A small dialog built in code; the using blocks dispose the form, the list and the
            // button.
            using (Form form = new Form())
            using (ListBox list = new ListBox())
            using (Button ok = new Button())
            {
                form.Text = Properties.Resources.MenuDispChangLang.TrimEnd('.');
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.ClientSize = new Size(220, 150);
                list.Items.AddRange(langs);
                // Preselects the current culture; if it is not in the list, nothing is selected.
                list.SelectedItem = setting.GetCulture();
                list.SetBounds(10, 10, 200, 100);
                ok.Text = Properties.Resources.OK;
                // The button's OK result closes the dialog, and as AcceptButton it also answers
                // the Enter key.
                ok.DialogResult = DialogResult.OK;
                ok.Location = new Point(135, 118);
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;

                // Cancelling, or pressing OK with nothing selected, changes nothing. Otherwise the
                // current culture is stored as the old one before the new one is set and written.
                if (DialogResult.OK == form.ShowDialog(this) && list.SelectedItem != null)
                {
                    setting.SetOldCulture(setting.GetCulture());
                    setting.SetCulture((string)list.SelectedItem);
                    setting.WriteUserSetting();
                }
            }
        }

        #endregion

        #region ドッキング・ウィンドウ

        /// <summary>
        /// 作業ウィンドウをメインフレームのタブにドッキングする
        /// </summary>
        private void DockTabPage(CustomDockingTabPage page)
        {
            // A page that already belongs to the tab control is not added again.
            if (page != null && page.Parent != c1DockingTab3)
            {
                c1DockingTab3.Controls.Add(page);
            }
        }

        /// <summary>
        /// レイアウト復元時：保存名（コントロール名）からドッキングウィンドウを取得する
        /// </summary>
        private IDockContent GetDockingWindow(string persistString)
        {
            // Used when a saved layout is restored: the persist string is the control Name written
            // by SaveDockingInfoToRegistry, and an unknown name returns null.
            CustomDockContent[] contents = {
                navigationWinBase, unitWinBase, imageMapWinBase, workWinBase,
                watchDockContent1, watchDockContent2, watchDockContent3, watchDockContent4 };
            return contents.FirstOrDefault(c => c.Name == persistString);
        }

        /// <summary>
        /// 既定のウィンドウレイアウト
        /// 左にナビゲーション・部品選択・イメージマップ、中央に作業ウィンドウ、下にウォッチ（非表示）
        /// </summary>
        private void SetDefaultLayout()
        {
            // Layout is suspended so the whole arrangement is applied at once, and it resumes in
            // the finally block even on error.
            dockingArea.SuspendLayout(true);
            try
            {
                workWinBase.Show(dockingArea, DockState.Document);

                navigationWinBase.Show(dockingArea, DockState.DockLeft);
                // The unit window is split off below the navigation pane and the image map below
                // the unit pane, with 0.6 and 0.4 as the split proportions.
                unitWinBase.Show(navigationWinBase.Pane, DockAlignment.Bottom, 0.6);
                imageMapWinBase.Show(unitWinBase.Pane, DockAlignment.Bottom, 0.4);
                dockingArea.DockLeftPortion = (double)WindowManager.WinSize.ProjectWinWidth;

                watchDockContent1.Show(dockingArea, DockState.DockBottom);
                // Watch windows 2 to 4 join watch 1's pane as tabs. All four are hidden once the
                // bottom area size is set, so they keep a place for when they are shown later.
                watchDockContent2.Show(watchDockContent1.Pane, null);
                watchDockContent3.Show(watchDockContent1.Pane, null);
                watchDockContent4.Show(watchDockContent1.Pane, null);
                dockingArea.DockBottomPortion = WindowManager.DEFAULT_DOCK_WIN_HEIGHT;
                watchDockContent1.Hide();
                watchDockContent2.Hide();
                watchDockContent3.Hide();
                watchDockContent4.Hide();

                // The navigation window ends up as the active one.
                navigationWinBase.Activate();
            }
            finally
            {
                dockingArea.ResumeLayout(true, true);
            }
        }

        /// <summary>
        /// ドッキングウィンドウのレイアウトをレジストリに保存する（LoadDockingInfoFromRegistryで復元）
        /// </summary>
        private void SaveDockingInfoToRegistry()
        {
            DockPanel panel = dockingArea;
            // List positions serve as identifiers in the saved data. Panes refer to contents by
            // index and nested panes refer to panes by index, with -1 where IndexOf finds nothing.
            List<IDockContent> contents = panel.Contents.ToList();
            List<DockPane> panes = panel.Panes.ToList();

            RegistryOperation.DockPanelStruct panelInfo = new RegistryOperation.DockPanelStruct();
            panelInfo.DockLeftPortion = panel.DockLeftPortion.ToString();
            panelInfo.DockRightPortion = panel.DockRightPortion.ToString();
            panelInfo.DockTopPortion = panel.DockTopPortion.ToString();
            panelInfo.DockBottomPortion = panel.DockBottomPortion.ToString();
            // IndexOf yields -1 when there is no active pane.
            panelInfo.IndexActiveDocumentPane = panes.IndexOf(panel.ActiveDocumentPane);
            panelInfo.IndexActivePane = panes.IndexOf(panel.ActivePane);

            // Contents are saved under their form's Name, which is the key GetDockingWindow
            // matches on restore.
            RegistryOperation.ContentStruct[] contentInfo = contents.Select(c => new RegistryOperation.ContentStruct
            {
                PersistString = c.DockHandler.Form.Name,
                AutoHidePortion = c.DockHandler.AutoHidePortion.ToString(),
                IsHidden = c.DockHandler.IsHidden ? 1 : 0,
                IsFloat = c.DockHandler.IsFloat ? 1 : 0,
            }).ToArray();

            RegistryOperation.PaneStruct[] paneInfo = panes.Select(p => new RegistryOperation.PaneStruct
            {
                DockState = (int)p.DockState,
                IndexActiveContent = contents.IndexOf(p.ActiveContent),
                IndexContent = p.Contents.Select(c => contents.IndexOf(c)).ToArray(),
            }).ToArray();

            // Shared by dock windows and float windows; each nested pane records its own index,
            // its previous pane's index, its alignment and its proportion.
            Func<IEnumerable<DockPane>, RegistryOperation.NestedPane[]> nested = list => list.Select(p => new RegistryOperation.NestedPane
            {
                IndexPane = panes.IndexOf(p),
                IndexPrevPane = panes.IndexOf(p.NestedDockingStatus.PreviousPane),
                Alignment = (int)p.NestedDockingStatus.Alignment,
                Proportion = p.NestedDockingStatus.Proportion.ToString(),
            }).ToArray();

            RegistryOperation.DockWindowStruct[] dockWinInfo = panel.DockWindows.Select(w => new RegistryOperation.DockWindowStruct
            {
                DockState = (int)w.DockState,
                ZOrderIndex = panel.Controls.IndexOf(w),
                NestedPanes = nested(w.NestedPanes),
            }).ToArray();

            // Bounds are written as invariant-culture strings, so their format does not change
            // with the locale.
            RectangleConverter converter = new RectangleConverter();
            RegistryOperation.FloatWindowStruct[] floatWinInfo = panel.FloatWindows.Select(w => new RegistryOperation.FloatWindowStruct
            {
                Bounds = converter.ConvertToInvariantString(w.Bounds),
                ZOrderIndex = panel.FloatWindows.IndexOf(w),
                NestedPanes = nested(w.NestedPanes),
            }).ToArray();

            RegistryOperation registryProc = new RegistryOperation();
            // Writing stops at the first failure, because of the short-circuit, and a warning is
            // logged. Structures after the failing one are not written.
            if (!registryProc.SetDockingWindowReg(panel.Name, panelInfo)
                || !registryProc.SetDockingWindowReg(panel.Name, contentInfo)
                || !registryProc.SetDockingWindowReg(panel.Name, paneInfo)
                || !registryProc.SetDockingWindowReg(panel.Name, dockWinInfo)
                || !registryProc.SetDockingWindowReg(panel.Name, floatWinInfo))
            {
                Logger.Warn("Docking layout not saved");
            }
        }

        #endregion

        #region ベリファイ・印刷

        /// <summary>
        /// ベリファイ結果画面を開けるか（開いている結果画面は閉じる）
        /// </summary>
        private bool CanOpenVerifyForm()
        {
            // Always returns true after closing any open verify list form.
            VerifyFormClose(VERIFY_KIND.ALL);
            return true;
        }

        /// <summary>
        /// ベリファイ結果画面を閉じる
        /// </summary>
        private void VerifyFormClose(VERIFY_KIND kind)
        {
            // The form is closed only if it is not already disposed, and the field is cleared
            // either way.
            if (mVerifyListForm != null)
            {
                if (!mVerifyListForm.IsDisposed)
                {
                    mVerifyListForm.Close();
                }
                mVerifyListForm = null;
            }
        }

        #endregion
    }
}
