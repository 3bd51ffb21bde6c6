/*
 * Routes the main window's menu, toolbar, context-menu, tab-control, timer and notification events
 * to MainFrame's working methods, mostly with one forwarding call each. Most editing, display and
 * online actions first pass up to two gates: a true result from ConfirmTheUnconfirmedItem abandons
 * the action, and so does a false result from MemoryClass.ChkFreeMemory, whose EVENT argument
 * names the triggering command. Which gates run, and in which order, differs from handler to
 * handler. Unit transfers pass their kind through the shared NowTransMode field, which is set
 * before WriteUnit or ReadUnit is called. Dragging a tab out is spread over the mouse-down,
 * mouse-move, mouse-up and Escape handlers, linked by mWorkWinDragging and KeyPreview. While the
 * print form is open, the mIsPrinting flag makes the tab handlers return early, and three timers
 * defer scaling and image-map work until they tick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Util.Configuration;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using FlexUnitTool.Properties;
using log4net;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// Flexユニット作成ツールメインフレーム
    /// </summary>
    public partial class MainFrame : Form
    {
        #region "ログ出力用変数"
        /// <summary>
        /// A single logger for the class, named after the type that reflection reports for the
        /// running static initializer (MainFrame), so every partial file of MainFrame logs under
        /// the same name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region "変数定義"
        /// <summary>
        /// Because the field is public and static, one message string is shared by every MainFrame
        /// instance and by any code that writes to it. It starts empty.
        /// </summary>
        public static string mInputErrorMsg = "";           //入力チェック用エラーメッセージ
        #endregion

        #region "アンドゥ・リドゥ"
        /// <summary>
        /// プロジェクト[印刷]クリックイベント
        /// </summary>
        private void projectMenuItem_Print_Click(object sender, EventArgs e)
        {
            // A true result means an edit still in progress was not settled, and printing is
            // abandoned. No free-memory check runs for printing, from either the menu or the
            // toolbar.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            PrintProject();
        }

        /// <summary>
        /// プロジェクト[終了]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void projectMenuItem_End_Click(object sender, System.EventArgs e)
        {
            // Closing goes through the Form's normal closing sequence, so any FormClosing handling
            // registered for this form still decides whether the window really closes.
            Close();
        }

        /// <summary>
        /// プロジェクト[編集]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// プロジェクト[編集]ドロップオープンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // The Edit menu's item states are recomputed every time it drops down, so enablement
            // reflects the moment of opening.
            UpdateEditMenuMode();
        }

        /// <summary>
        /// プロジェクト[編集→アンドゥ]クリックイベント
        /// </summary>
        private void editMenuItem_undo_Click(object sender, System.EventArgs e)
        {
            // For the menu undo, the memory check comes first and the pending-input check second;
            // the toolbar undo handler runs the same two checks in the opposite order. The EVENT
            // value tells MemoryClass which command asked.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_UNDO, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            // Reached only when memory is sufficient and no unconfirmed input blocks. The toolbar
            // path ends in the same Undo call.
            Undo();
        }

        /// <summary>
        /// プロジェクト[編集→リドゥ]クリックイベント
        /// </summary>
        private void editMenuItem_redo_Click(object sender, System.EventArgs e)
        {
            // Mirrors the undo handler: memory first, then pending input. Either failure ends the
            // click here without further action.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_REDO, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            Redo();
        }
        #endregion

        #region "コピー・ペースト"
        /// <summary>
        /// プロジェクト[編集→コピー]クリックイベント
        /// </summary>
        private void editMenuItem_copy_Click(object sender, System.EventArgs e)
        {
            // Copy is guarded only by the pending-input check and skips the free-memory check that
            // paste uses.
            if (ConfirmTheUnconfirmedItem()) return;
            Copy();
        }

        /// <summary>
        /// プロジェクト[編集→ペースト]クリックイベント
        /// </summary>
        private void editMenuItem_paste_Click(object sender, System.EventArgs e)
        {
            // Same gate order as the menu undo and redo handlers: memory first, then pending
            // input.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_PASTE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            Paste();
        }

        /// <summary>
        /// プロジェクト[編集→ペースト(追加)]クリックイベント
        /// </summary>
        private void editMenuItem_paste_add_Click(object sender, EventArgs e)
        {
            // Insert-paste is guarded by the memory check alone. Unlike plain paste, no
            // ConfirmTheUnconfirmedItem call comes before InsertPaste here.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_ADD_PASTE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            InsertPaste();
        }

        /// <summary>
        /// プロジェクト[編集→ユーザー登録]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_userLib_regist_Click(object sender, System.EventArgs e)
        {
            // This handler applies neither gate before RegisterUserLibrary.
            RegisterUserLibrary();
        }

        /// <summary>
        /// プロジェクト[編集→ユーザー抹消]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_userLib_delete_Click(object sender, EventArgs e)
        {
            // Like registration, removal runs without either gate in this handler.
            DeleteUserlibrary();
        }
        #endregion

        #region "編集メニュー→削除"
        /// <summary>
        /// 削除(右クリックコンテキストを含む)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_block_delete_Click(object sender, EventArgs e)
        {
            // Block deletion checks memory but not pending input before DeleteBlock runs.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_BLOCK_DELETE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            DeleteBlock();
        }

        /// <summary>
        /// 編集→ユーザーブロック登録
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_userBlock_regist_Click(object sender, System.EventArgs e)
        {
            // User-block registration is forwarded with no gate.
            RegisterUserBlock();
        }
        #endregion

        #region "コメント"
        /// <summary>
        /// メニュー[編集]-[コメント]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void editMenuItem_commentCreate_Click(object sender, EventArgs e)
        {
            // Here pending input is checked before memory, the reverse of the menu undo, redo and
            // paste handlers.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_COMMENT_ADD, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            InsertComment();
        }
        #endregion

        #region "表示メニュー"
        /// <summary>
        /// 表示[言語]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_chnglang_Click(object sender, EventArgs e)
        {
            // Switching the display language runs with no pending-input or memory check.
            ChangeDisplayLanguage();
        }

        /// <summary>
        /// 表示[ズームイン]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_ZoomIn_Click(object sender, EventArgs e)
        {
            // The menu zoom-in uses the same order as its toolbar counterpart C1_ZoomIn (pending
            // input, then memory), but passes the menu-specific EVENT value.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_ZOOM_IN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            ZoomIn();
        }

        /// <summary>
        /// 表示[ズームアウト]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_ZoomOut_Click(object sender, EventArgs e)
        {
            // Same gates and order as zoom-in, with the zoom-out EVENT value.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_ZOOM_OUT, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            ZoomOut();
        }

        /// <summary>
        /// [表示] -> [倍率]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_Scaling_Click(object sender, EventArgs e)
        {
            // The scaling item calls Zoom directly without either gate, unlike the zoom-in and
            // zoom-out items.
            Zoom();
        }

        /// <summary>
        /// [表示] -> [コメント表示]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_CommentDisp_Click(object sender, EventArgs e)
        {
            // The comment-display toggle is gated like the zoom items: pending input first, then
            // memory.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_COMMENT_DISP, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            DisplayComment();
        }

        /// <summary>
        /// [表示] -> [コメント表示] CheckedChangedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_CommentDisp_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on any change of the item's Checked state, whether that change comes from a
            // click or from code that assigns Checked.
            SetCommentDisplayStatus();
        }

        /// <summary>
        /// [表示] -> [ドッキングウィンドウ]ドロップオープンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_DockingWindow_DropDownOpening(object sender, EventArgs e)
        {
            // Refreshes the docking submenu each time it opens. The click handlers below read
            // Checked, so the marks set here decide which way they toggle.
            UpdateDockingMenuMode();
        }

        /// <summary>
        /// [表示] -> [部品一覧]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_NavigationWindow_Click(object sender, EventArgs e)
        {
            // Passes the negation of the current check mark: a checked item asks for false and an
            // unchecked one for true.
            ChangeVisibleDockingWindow(this.navigationWinBase, !dispMenuItem_NavigationWindow.Checked);
        }

        /// <summary>
        /// [表示] -> [ファンクション一覧]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_UnitWindow_Click(object sender, EventArgs e)
        {
            // Same toggle pattern, applied to the function list window.
            ChangeVisibleDockingWindow(this.unitWinBase, !dispMenuItem_UnitWindow.Checked);
        }

        /// <summary>
        /// [表示] -> [イメージマップ]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dispMenuItem_ImageMapWindow_Click(object sender, EventArgs e)
        {
            // Same toggle pattern, applied to the image map window.
            ChangeVisibleDockingWindow(this.imageMapWinBase, !dispMenuItem_ImageMapWindow.Checked);
        }
        #endregion

        #region "オンラインメニュー"
        /// <summary>
        /// オンライン[スタート信号設定]イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_StartIO_Setting_Click(object sender, EventArgs e)
        {
            // Start-signal setup runs without the pending-input or memory gate.
            ProcessStartIOSetting();
        }

        /// <summary>
        /// [オンライン] -> [ユニット書き込み]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_Unit_Write_Click(object sender, EventArgs e)
        {
            // WriteUnit is reached with NowTransMode already set, and the flash variant below
            // differs only in the mode value. This handler does not put the mode back to ModeNone
            // afterwards, unlike the read and verify handlers.
            NowTransMode = TransMode.UnitWriteFPGA;
            WriteUnit();
        }

        /// <summary>
        /// [オンライン] -> [ユニット書き込み(フラッシュ)]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_Unit_Write_Flash_Click(object sender, EventArgs e)
        {
            // Selects the flash write mode and then calls the same WriteUnit.
            NowTransMode = TransMode.UnitWriteFlash_FPGA;
            WriteUnit();
        }

        /// <summary>
        /// [オンライン] -> [ユニット読み込み]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_Unit_Read_Click(object sender, EventArgs e)
        {
            // From the menu, a read needs enough free memory and then an explicit Yes. Answering
            // No leaves NowTransMode untouched.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_UNIT_READ, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            // The dialog is owned by this form, so it stays above the main frame and blocks it
            // until it is answered.
            DialogResult dlg = MessageBox.Show(this, Resources.FPGA_ReadConfirmation, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dlg == DialogResult.Yes)
            {
                // The mode is held only around ReadUnit and returned to ModeNone afterwards. No
                // try/finally wraps the call, so the reset runs only if ReadUnit returns normally.
                NowTransMode = TransMode.UnitRead;
                ReadUnit();
                NowTransMode = TransMode.ModeNone;
            }
        }

        /// <summary>
        /// [オンライン] -> [ユニット照合]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_Uinit_Verify_Click(object sender, EventArgs e)
        {
            // Verification shares ReadUnit with the read command; the UnitVerify mode is what
            // tells the two calls apart. CanOpenVerifyForm decides whether verification starts at
            // all, and no memory check or confirmation dialog runs here.
            if (CanOpenVerifyForm())
            {
                NowTransMode = TransMode.UnitVerify;
                ReadUnit();
                NowTransMode = TransMode.ModeNone;
            }
        }

        /// <summary>
        /// [オンライン] -> [ユニット動作開始]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_UnitStart_Click(object sender, EventArgs e)
        {
            // From the menu, start calls straight through; the toolbar version adds the
            // pending-input check.
            StartUnitMotion();
        }

        /// <summary>
        /// [オンライン] -> [ユニット動作停止]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_UnitStop_Click(object sender, EventArgs e)
        {
            // Stop is also ungated from the menu.
            StopUnitMotion();
        }

        /// <summary>
        /// [オンライン] -> [モニタ開始]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_MonitorStart_Click(object sender, EventArgs e)
        {
            // Starting the monitor from the menu checks memory only; the toolbar version also
            // checks pending input first.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_MONITOR_START, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            StartMonitor();
        }

        /// <summary>
        /// [オンライン] -> [モニタ停止]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_MonitorStop_Click(object sender, EventArgs e)
        {
            // Stopping the monitor needs no check from the menu.
            StopMonitor();
        }

        /// <summary>
        /// [オンライン] -> [モニタ終了]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onlineMenuItem_MonitorFinish_Click(object sender, System.EventArgs e)
        {
            // Finishing the monitor is likewise ungated here.
            FinishMonitor();
        }
        #endregion

        #region "ウィンドウメニュー"
        /// <summary>
        /// [ウィンドウ]-ドロップオープンイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_Window_DropDownOpening(object sender, EventArgs e)
        {
            // Window menu items are refreshed on every drop-down, as the Edit menu's are.
            UpdateWindowMenuMode();
        }

        /// <summary>
        /// [ウィンドウ] -> [すべてのウィンドウを閉じる]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_AllWindowClose_Click(object sender, EventArgs e)
        {
            // Closes the visible work windows through the window manager. The dock context menu's
            // close-all item calls the same method.
            mWindowManager.CloseVisibleWorkWindow();
        }

        /// <summary>
        /// [ウィンドウ] -> [初期レイアウトに戻す]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_DefaultLayout_Click(object sender, EventArgs e)
        {
            // Restores the default layout with no gate.
            SetDefaultLayout();
        }

        /// <summary>
        /// [ウィンドウ]-[フローティング化]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_Floating_Click(object sender, EventArgs e)
        {
            // Floats whichever window the manager reports as active. Point.Empty is passed here,
            // where the tab-drag path passes the drop point in screen coordinates.
            mWindowManager.Float(mWindowManager.ActiveWindow, Point.Empty, true);
        }

        /// <summary>
        /// [ウィンドウ]-[ドッキング]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_Docking_Click(object sender, EventArgs e)
        {
            // Docks the window the manager currently holds as active.
            mWindowManager.Dock(mWindowManager.ActiveWindow);
        }

        /// <summary>
        /// [ウィンドウ]-選択したウィンドウ(サブメニュー)クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void windowMenuItem_WindowItem_Click(object sender, EventArgs e)
        {
            // The window is looked up by the clicked item's Text, so each item's text must match a
            // name the window manager knows. A sender that is not a ToolStripItem, or a name that
            // returns no window, does nothing.
            ToolStripItem windowItem = sender as ToolStripItem;
            if (windowItem != null)
            {
                WindowManager.IManagedWindow window = mWindowManager.GetWindow(windowItem.Text);
                if (window != null)
                {
                    mWindowManager.Activate(window);
                }
            }
        }
        #endregion

        #region "デバッグメニュー"
        /// <summary>
        /// [デバッグ] -> [シミュレーション設定]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void debugMenuItem_SimulationSet_Click(object sender, EventArgs e)
        {
            // Opens the simulation settings without a gate; the toolbar entry C1_Simuration adds
            // the pending-input check.
            DisplaySimulationSetting();
        }

        /// <summary>
        /// [デバッグ] -> [ロジックアナライザ]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void debugMenuItem_LogicAnalyzer_Click(object sender, EventArgs e)
        {
            // The logic analyzer opens ungated from the menu; C1_LogicAnalyzer adds the
            // pending-input check.
            DisplayLogicAnalyzer();
        }

        /// <summary>
        /// [デバッグメニュー -> [シーケンスログ]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void debugMenuItem_SeqLogging_Click(object sender, EventArgs e)
        {
            // The sequence log form opens with no checks.
            this.DisplaySeqLoggingForm();
        }
        #endregion

        #region "ヘルプメニュー"
        /// <summary>
        /// [ヘルプ] -> [ツールヘルプ]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpMenuItem_toolhelp_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// [ヘルプ] -> [ユニットヘルプ]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpMenuItem_unithelp_Click(object sender, EventArgs e)
        {
            // From the menu, unit help opens ungated; C1_UnitHelp checks pending input first.
            DisplayUnitHelp();
        }

        /// <summary>
        /// [ヘルプ] -> [バージョン情報]クリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void helpMenuItem_version_Click(object sender, EventArgs e)
        {
            // Shows the version information with no checks.
            DisplayVersion();
        }
        #endregion

        #region "ツールバー押下イベント"
        /// <summary>
        /// ツールバー[新規]押下
        /// </summary>
        private void C1_NewProject(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // The toolbar handlers check pending input first and free memory second, the reverse
            // of several menu handlers. A new project is created only after both checks pass.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_NEW, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            NewProject();
        }

        /// <summary>
        /// ツールバー[開く]押下
        /// </summary>
        private void C1_Open(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Opening a project uses the same two gates, in the same order, as creating a new one.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_OPEN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            OpenProject();
        }

        /// <summary>
        /// ツールバー[保存]押下
        /// </summary>
        private void C1_Save(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Saving checks only pending input; this handler applies no memory check before
            // SaveProject.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            SaveProject();
        }

        /// <summary>
        /// ツールバー[印刷]押下
        /// </summary>
        private void C1_Print(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar printing has the same single pending-input gate as the menu print item.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            PrintProject();
        }

        /// <summary>
        /// ツールバー[アンドゥ]押下
        /// </summary>
        private void C1_Undo(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar undo: pending input first, then memory, the reverse of the menu order.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_UNDO, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            Undo();
        }

        /// <summary>
        /// ツールバー[リドゥ]押下
        /// </summary>
        private void C1_Redo(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar redo uses the same gate order as toolbar undo.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_REDO, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            Redo();
        }

        /// <summary>
        /// ツールバー[コピー]押下
        /// </summary>
        private void C1_Copy(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // As in the menu, copy has only the pending-input gate.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            Copy();
        }

        /// <summary>
        /// ツールバー[ペースト]押下
        /// </summary>
        private void C1_Paste(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar paste: pending input first, then memory.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_PASTE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            Paste();
        }

        /// <summary>
        /// ツールバー[コメント作成]押下
        /// </summary>
        private void C1_CreateComment(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Creating a comment from the toolbar uses the same order as the menu comment item:
            // pending input, then memory.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_COMMENT_ADD, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            InsertComment();
        }

        /// <summary>
        /// ツールバー[ユニット書込み]押下
        /// </summary>
        private void C1_UnitWrite_HW(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // The toolbar write differs from the menu write only in first requiring settled input.
            // NowTransMode is then set the same way, and is likewise not reset here.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            NowTransMode = TransMode.UnitWriteFPGA;
            WriteUnit();
        }

        /// <summary>
        /// ツールバー[ユニット書込み(フラッシュ)]押下
        /// </summary>
        private void C1_UnitWrite_FlashHW(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Same as the toolbar write above, but with the flash write mode.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            NowTransMode = TransMode.UnitWriteFlash_FPGA;
            WriteUnit();
        }

        /// <summary>
        /// ツールバー[ユニット読込み]押下
        /// </summary>
        private void C1_UnitRead(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Puts the pending-input check in front of the same sequence the menu read uses:
            // memory check, Yes/No confirmation, set the mode, read, reset the mode.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_UNIT_READ, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            DialogResult dlg = MessageBox.Show(this, Resources.FPGA_ReadConfirmation, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (dlg == DialogResult.Yes)
            {
                NowTransMode = TransMode.UnitRead;
                ReadUnit();
                NowTransMode = TransMode.ModeNone;
            }
        }

        /// <summary>
        /// ツールバー[ユニット動作開始]押下
        /// </summary>
        private void C1_UnitStart(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // From the toolbar, starting the unit also requires settled input.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            StartUnitMotion();
        }

        /// <summary>
        /// ツールバー[ユニット動作停止]押下
        /// </summary>
        private void C1_UnitStop(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar stop is gated only by pending input.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            StopUnitMotion();
        }

        /// <summary>
        /// ツールバー[モニター開始]押下
        /// </summary>
        private void C1_MonitorStart(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar monitor start: pending input first, then memory.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_MONITOR_START, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            StartMonitor();
        }

        /// <summary>
        /// ツールバー[モニター停止]押下
        /// </summary>
        private void C1_MonitorStop(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Stopping the monitor from the toolbar needs only settled input.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            StopMonitor();
        }

        /// <summary>
        /// ツールバー[モニター終了]押下
        /// </summary>
        private void C1_MonitorFinish(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Finishing the monitor from the toolbar needs only settled input.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            FinishMonitor();
        }

        /// <summary>
        /// ツールバー[シミュレーション]押下
        /// </summary>
        private void C1_Simuration(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // The toolbar spelling "Simuration" is the handler's name as wired. It shows the same
            // settings as the menu item after the pending-input check.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            DisplaySimulationSetting();
        }

        /// <summary>
        /// ツールバー[ロジックアナライザ]押下
        /// </summary>
        private void C1_LogicAnalyzer(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar logic analyzer: pending-input check only.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            DisplayLogicAnalyzer();
        }

        /// <summary>
        /// ツールバー[ユニットヘルプ]押下
        /// </summary>
        private void C1_UnitHelp(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar unit help: pending-input check only.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            DisplayUnitHelp();
        }

        /// <summary>
        /// ツールバー[ズームイン]押下
        /// </summary>
        private void C1_ZoomIn(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar zoom-in runs the same gates and order as the menu item, with the toolbar
            // EVENT value.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_ZOOM_IN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            ZoomIn();
        }

        /// <summary>
        /// ツールバー[ズームアウト]押下
        /// </summary>
        private void C1_ZoomOut(object sender, C1.Win.C1Command.ClickEventArgs e)
        {
            // Toolbar zoom-out mirrors toolbar zoom-in.
            if (ConfirmTheUnconfirmedItem())
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_CLICK_ZOOM_OUT, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            ZoomOut();
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスEnter時
        /// </summary>
        private void ComboBoxScalingComboBox_Enter(object sender, EventArgs e)
        {
            // Entering the combobox calls EditScalingText. A typed value is applied only by Return
            // in the KeyDown handler or by closing the drop-down list.
            EditScalingText();
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスＴｅｘｔＣｈａｎｇｅイベント
        /// </summary>
        private void ComboBoxScalingComboBox_TextChange(object sender, EventArgs e)
        {
            // Runs on every text change, so CheckScalingText sees each keystroke in turn, not only
            // the final entry.
            CheckScalingText();
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスフォーカス消失イベント
        /// </summary>
        private void ComboBoxScalingComboBox_LostFocus(object sender, EventArgs e)
        {
            // Leaving the combobox passes the active work window's current nowScale to
            // SetScalingComboBoxValueFixed. The value comes from the data manager, not from the
            // text that was typed.
            SetScalingComboBoxValueFixed(mDataMng.NowDispScaleInfo(mWindowManager.ActiveWorkWindow).nowScale);
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスキーボタン押下イベント
        /// </summary>
        private void ComboBoxScalingComboBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Return applies the typed scale; every other key returns at once. e.Handled is
            // not set, so Return also reaches the control's default handling.
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_SCALE_COMBOBOX_KEYDOWN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            SetScalingText();
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスドロッブダウンリスト閉じる時
        /// </summary>
        private void ComboBoxScalingComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Closing the list leads to CheckScalingItem once memory allows, whether or not an
            // item was picked.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.TOOLBAR_SCALE_COMBOBOX_LIST_CLOSE, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }

            CheckScalingItem();
        }

        /// <summary>
        /// ツールバー[倍率]コンボボックスマウスアクティブメッセージ受信時のイベント
        /// 他のツールバー(メニュー)を有効にするためのイベント
        /// </summary>
        private void ComboBox_ScalingComboBox_MouseActivate(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the mouse activation keeps the combobox from taking focus while
            // unconfirmed input remains.
            if (ConfirmTheUnconfirmedItem())
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region "黒点コンテキストメニュー"
        /// <summary>
        /// 黒点コンテキストメニュー表示時
        /// </summary>
        private void TabPageContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While input is unconfirmed, the tab context menu does not open at all. Otherwise its
            // item states are refreshed just before it shows.
            if (ConfirmTheUnconfirmedItem())
            {
                e.Cancel = true;
                return;
            }

            UpdateDockContextMenuMode();
        }

        /// <summary>
        /// These context-menu items act on mWindowManager.ActiveWindow. c1DockingTab3_Click
        /// activates the right-clicked tab before showing the menu, which makes that tab the
        /// target.
        /// </summary>
        private void dockContextMenuItem_Floating_Click(object sender, EventArgs e)
        {
            mWindowManager.Float(mWindowManager.ActiveWindow, Point.Empty, true);
        }

        /// <summary>
        /// Docks the active window, the same call as the Window menu's docking item.
        /// </summary>
        private void dockContextMenuItem_Docking_Click(object sender, EventArgs e)
        {
            mWindowManager.Dock(mWindowManager.ActiveWindow);
        }

        /// <summary>
        /// Move and resize are both forwarded with the active window as the only argument.
        /// </summary>
        private void dockContextMenuItem_Move_Click(object sender, EventArgs e)
        {
            mWindowManager.Move(mWindowManager.ActiveWindow);
        }

        /// <summary>
        /// Resizes the active window through the manager.
        /// </summary>
        private void dockContextMenuItem_Resize_Click(object sender, EventArgs e)
        {
            mWindowManager.Resize(mWindowManager.ActiveWindow);
        }

        /// <summary>
        /// Close
        /// </summary>
        private void dockContextMenuItem_WindowClose_Click(object sender, EventArgs e)
        {
            // Closes only the active window.
            mWindowManager.Close(mWindowManager.ActiveWindow);
        }

        /// <summary>
        /// 右のウィンドウをすべて閉じる
        /// </summary>
        private void dockContextMenuItem_RightWindowClose_Click(object sender, EventArgs e)
        {
            // The tab pages are copied into an array first, so the indexes stay fixed even if
            // Close removes pages from the live collection. The copy requires every page to be an
            // IManagedWindow.
            WindowManager.IManagedWindow[] targetHolder = new WindowManager.IManagedWindow[c1DockingTab3.TabPages.Count];
            c1DockingTab3.TabPages.CopyTo(targetHolder);

            // Example: with five tabs and index 2 selected, indexes 3 and 4 are closed. With no
            // selection (SelectedIndex -1), the loop starts at 0 and closes every tab.
            for (int i = c1DockingTab3.SelectedIndex + 1; i < targetHolder.Length; i++)
            {
                mWindowManager.Close(targetHolder[i]);
            }
        }

        /// <summary>
        /// 左のウィンドウをすべて閉じる
        /// </summary>
        private void dockContextMenuItem_LeftWindowClose_Click(object sender, EventArgs e)
        {
            // Takes the same snapshot as the right-hand variant, for the same reason.
            WindowManager.IManagedWindow[] targetHolder = new WindowManager.IManagedWindow[c1DockingTab3.TabPages.Count];
            c1DockingTab3.TabPages.CopyTo(targetHolder);

            // i holds the selected index and j walks from 0 up to it, leaving it out. With index 3
            // selected, tabs 0, 1 and 2 close; with index 0 or -1 the loop body never runs.
            for (int i = c1DockingTab3.SelectedIndex, j = 0; j < i; j++)
            {
                mWindowManager.Close(targetHolder[j]);
            }
        }

        /// <summary>
        /// アクティブウィンドウ以外を閉じる
        /// </summary>
        private void dockContextMenuItem_OtherWindowClose_Click(object sender, EventArgs e)
        {
            // The active work window is captured once before the loop and compared by reference.
            // Every other entry of VisibleWorkWindowList is closed.
            WindowManager.IManagedWindow activeWindow = mWindowManager.ActiveWorkWindow;
            foreach (WindowManager.IManagedWindow work in mWindowManager.VisibleWorkWindowList)
            {
                if (activeWindow != work)
                {
                    mWindowManager.Close(work);
                }
            }
        }

        private void dockContextMenuItem_AllWindowClose_Click(object sender, EventArgs e)
        {
            mWindowManager.CloseVisibleWorkWindow();
        }
        #endregion

        #region "WorkWindowタブページ動作系イベント"
        /// <summary>
        /// C1DockingTab選択タブ変更前
        /// </summary>
        private void c1DockingTab3_SelectedIndexChanging(object sender, C1.Win.C1Command.SelectedIndexChangingEventArgs e)
        {
            // A sender of any other type reaches UnselectTabPage as null.
            C1.Win.C1Command.C1DockingTab tabControl = sender as C1.Win.C1Command.C1DockingTab;
            this.UnselectTabPage(tabControl);
        }

        /// <summary>
        /// C1DockingTab選択タブ変更後
        /// </summary>
        private void c1DockingTab3_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The changing event is handled before the switch and this one after it, so
            // UnselectTabPage runs before SelectTabPage for a given selection change.
            C1.Win.C1Command.C1DockingTab tabControl = sender as C1.Win.C1Command.C1DockingTab;
            this.SelectTabPage(tabControl);
        }

        /// <summary>
        /// C1DockingTab選択タブクローズ前
        /// </summary>
        private void c1DockingTab3_TabPageClosing(object sender, C1.Win.C1Command.TabPageCancelEventArgs e)
        {
            // Closing a tab uses its own pair of methods instead of the ordinary selection pair,
            // one called before the page is closed and one after.
            C1.Win.C1Command.C1DockingTab tabControl = sender as C1.Win.C1Command.C1DockingTab;
            this.UnselectTabPageForTabClosing(tabControl);
        }

        /// <summary>
        /// C1DockingTab選択タブクローズ後
        /// </summary>
        private void c1DockingTab3_TabPageClosed(object sender, C1.Win.C1Command.TabPageEventArgs e)
        {
            C1.Win.C1Command.C1DockingTab tabControl = sender as C1.Win.C1Command.C1DockingTab;
            this.SelectTabPageForTabClosing(tabControl);
        }

        /// <summary>
        /// C1DockingTabコントロール追加イベント
        /// </summary>
        private void c1DockingTab3_ControlAdded(object sender, ControlEventArgs e)
        {
            // Each control added to the tab control is passed on as a C1DockingTabPage; anything
            // else arrives as null.
            this.AddTabPage(e.Control as C1.Win.C1Command.C1DockingTabPage);
        }

        /// <summary>
        /// C1DockingTabコントロール削除イベント
        /// </summary>
        private void c1DockingTab3_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Removals are ignored while the print form is open, so the window manager's
            // active-window state is left as it is.
            if (mIsPrinting)
            {
                return;
            }

            // The removed page is cleared as active first. If that left the tab control empty, the
            // manager's current active work window is activated explicitly, because with no tab
            // left no SelectedTabChanged activation follows.
            mWindowManager.UnsetActiveWindow(e.Control as CustomDockingTabPage);
            if (c1DockingTab3.TabPages.Count == 0)
            {
                mWindowManager.Activate(mWindowManager.ActiveWorkWindow);
            }
        }
        #endregion

        #region "ウィンドウ切り替え"

        /// <summary>
        /// ウィンドウ切り替えイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="index"></param>
        private void ChangeWorkWindowSelectTab(object sender, EventArgs e, int index)
        {
            // Assigning SelectedIndex goes through the tab control's own selection change, so the
            // changing, changed and SelectedTabChanged handlers in this file run as a result. The
            // null check allows the call when the tab control does not exist.
            if (this.c1DockingTab3 != null)
            {
                this.c1DockingTab3.SelectedIndex = index;
            }
        }
        #endregion

        #region "タブページ用イベント"

        /// <summary>
        /// C1DockingTabコントロールクリックイベント
        /// </summary>
        private void c1DockingTab3_Click(object sender, EventArgs e)
        {
            // The click arguments are read as MouseEventArgs to get the button. Only right clicks
            // over a tab open the context menu.
            if ((e as MouseEventArgs).Button == MouseButtons.Right)
            {
                // 右クリック
                CustomDockingTabPage selTabPage = this.c1DockingTab3.GetHotTabPage() as CustomDockingTabPage;
                if (selTabPage != null)
                {
                    // Unconfirmed input stops the right click before activation, so neither the
                    // active window nor the menu changes.
                    if (ConfirmTheUnconfirmedItem()) return;
                    // Activation comes before the menu is shown because the menu's items act on
                    // the active window, which must be the tab under the pointer.
                    mWindowManager.Activate(selTabPage);
                    // The location is in c1DockingTab3's client coordinates, and the menu is shown
                    // relative to that same control.
                    TabPageContextMenuStrip.Show(this.c1DockingTab3, (e as MouseEventArgs).Location);
                }
            }
        }

        /// <summary>
        /// C1DockingTabコントロールダブルクリックイベント
        /// </summary>
        private void c1DockingTab3_DoubleClick(object sender, EventArgs e)
        {
            // A left double click on a tab floats it at once, at Point.Empty.
            if ((e as MouseEventArgs).Button == MouseButtons.Left)
            {
                // ダブルクリック
                C1.Win.C1Command.C1DockingTabPage selTabPage = this.c1DockingTab3.GetHotTabPage();
                if (selTabPage != null)
                {
                    // タブページのフローティング化
                    mWindowManager.Float(selTabPage as CustomDockingTabPage, Point.Empty, true);
                    // Clearing the drag flag keeps the mouse-up that follows from treating the
                    // same gesture as a drag and floating the tab again.
                    mWorkWinDragging = false;
                }
            }
        }

        /// <summary>
        /// C1DockingTabコントロールマウスダウンイベント
        /// </summary>
        private void c1DockingTab3_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press starts a possible drag only when it lands on a tab. mWorkWinDragging
            // links this press to MouseMove, MouseUp and the Escape handler.
            if (e.Button == MouseButtons.Left)
            {
                // マウスダウン
                C1.Win.C1Command.C1DockingTabPage workWin = this.c1DockingTab3.GetHotTabPage();
                if (workWin != null)
                {
                    mWorkWinDragging = true;
                }
            }
        }

        /// <summary>
        /// C1DockingTabコントロールマウスムーブイベント
        /// </summary>
        private void c1DockingTab3_MouseMove(object sender, MouseEventArgs e)
        {
            // With the left button held after a press on a tab, the floating cursor appears once
            // the pointer is over no tab, and the default cursor returns while it is over one.
            if (e.Button == MouseButtons.Left && mWorkWinDragging == true)
            {
                // マウスムーブ
                // タブページがタブコントロール外
                if (this.c1DockingTab3.GetHotTabPage() == null)
                {
                    // KeyPreview lets MainFrame_KeyDown see Escape even while the tab control has
                    // focus, so the drag can be cancelled from the keyboard.
                    this.KeyPreview = true;
                    // A new Cursor is built from floatingIcon's handle on each such move.
                    Cursor = new Cursor(floatingIcon.Handle);
                }
                else
                {
                    Cursor = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        /// <summary>
        /// C1DockingTabコントロールマウスアップイベント
        /// </summary>
        private void c1DockingTab3_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the left button ends any drag. If the pointer is then over no tab, the
            // selected tab is floated at the release point, converted to screen coordinates.
            if (e.Button == MouseButtons.Left)
            {
                // マウスアップ
                if (mWorkWinDragging == true)
                {
                    if (this.c1DockingTab3.GetHotTabPage() == null)
                    {
                        // SelectedTab is floated rather than the hot tab, because at this point
                        // the pointer is over no tab and GetHotTabPage returns null.
                        mWindowManager.Float(this.c1DockingTab3.SelectedTab as CustomDockingTabPage, c1DockingTab3.PointToScreen(e.Location), true);
                    }
                    mWorkWinDragging = false;
                }
                // KeyPreview and the cursor are restored on every left release, whether or not a
                // drag was in progress.
                this.KeyPreview = false;
                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// メインフレームのキー押下で処理
        /// </summary>
        private void MainFrame_KeyDown(object sender, KeyEventArgs e)
        {
            // Escキー押下時はドラッグを終了して、カーソルをデフォルトに戻す
            if (e.KeyCode == Keys.Escape && mWorkWinDragging == true)
            {
                // Escape undoes what MouseMove set and clears the flag, so the mouse-up that
                // follows finds no drag and floats nothing.
                this.KeyPreview = false;
                Cursor = System.Windows.Forms.Cursors.Default;

                mWorkWinDragging = false;
                // Marking the key as handled keeps this Escape from being processed further by the
                // focused control.
                e.Handled = true;
            }
        }
        #endregion

        #region "ユニットリストウィンドウ用イベント"
        /// <summary>
        /// ユニットリストコントロールフォーカスイベント
        /// </summary>
        private void c1DockingTabPage2_GotFocus(object sender, EventArgs e)
        {
            // Focus on the unit list page is forwarded to SetUnitsWindowFocus.
            this.SetUnitsWindowFocus();
        }
        #endregion

        #region "ユーザーライブラリグリッドリストイベント"
        /// <summary>
        /// ユーザーライブラリグリッドリストフォーカスイベント
        /// </summary>
        private void c1DockingTabPage5_GotFocus(object sender, EventArgs e)
        {
            // Focus on the user library page is forwarded the same way; the method name is spelled
            // as declared.
            this.SetUserLibraryWindowFcous();
        }
        #endregion

        #region "ファンクションウィンドウ用イベント"

        /// <summary>
        /// ロジックコントロールのタブ切換えイベント
        /// </summary>
        private void c1DockingTab3_SelectedTabChanged(object sender, EventArgs e)
        {
            // Tab changes are ignored while printing. Otherwise the newly selected page becomes
            // the manager's active window, or null is passed if it is not a CustomDockingTabPage.
            if (mIsPrinting)
            {
                return;
            }

            mWindowManager.Activate(c1DockingTab3.SelectedTab as CustomDockingTabPage);
        }

        /// <summary>
        /// ファンクションコントロールのサイズ変更イベント
        /// </summary>
        private void c1DockingTab3_Resize(object sender, EventArgs e)
        {
            // アクティブとなったファンクションのスクロールポジションに画像位置を移動
            if (mWindowManager.ActiveWorkWindow == null)
            {
                // Without an active work window there is no scroll position to follow, so a resize
                // leaves the image map alone.
                return;
            }

            UpdateImageMapByScroll();
        }

        /// <summary>
        /// サーキットコントロールのスクロール通知
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CircuitUC_ScrollNotify(object sender, System.EventArgs e)
        {
            // Circuit-control scroll notifications and tab-control resizes share
            // UpdateImageMapByScroll.
            UpdateImageMapByScroll();
        }

        #endregion

        #region "イメージマップ用イベント"
        /// <summary>
        /// イメージマップ更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImagemapUCRefreshRequestNotify(object sender, System.EventArgs e)
        {
            // A refresh request rebuilds the image map with the same true argument the creation
            // timer uses.
            CreateImageMap(true);
        }

        /// <summary>
        /// イメージマップのクリック通知イベント
        /// </summary>
        private void imageMapUC_ImageMapClickNotify(object sender, MouseEventArgs e)
        {
            // A click on the image map leads to UpdateImageMap, without the true flag used by the
            // rebuild paths.
            this.UpdateImageMap();
        }

        #endregion

        #region "部品一覧用イベント"

        /// <summary>
        /// 部品一覧のドラッグエンターイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navigationWinBase_DragEnter(object sender, DragEventArgs e)
        {
            // The effect shown while dragging over the parts list comes from
            // GetDragDropEffectsForNavigation, applied to the dragged data.
            e.Effect = this.GetDragDropEffectsForNavigation(e.Data);
        }
        /// <summary>
        /// 部品一覧のドロップイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void navigationWinBase_DragDrop(object sender, DragEventArgs e)
        {
            // A drop hands the data object to OpenProjectByDataObject; whether anything opens
            // depends on that method.
            this.OpenProjectByDataObject(e.Data);
        }
        #endregion

        #region "コメント用イベント"
        /// <summary>
        /// コメントの追加イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CommentAddNotify(object sender, EventArgs e, Point point)
        {
            // These handlers take an extra Point, so they match a custom delegate rather than
            // EventHandler. The point is passed on unchanged.
            AddComment(point);
        }

        /// <summary>
        /// コメントの貼り付けイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void CommentPasteNotify(object sender, EventArgs e, System.Drawing.Point point)
        {
            // The paste position is forwarded as received.
            PasteComment(point);
        }

        /// <summary>
        /// コメントの作成イベント
        /// </summary>
        /// <param name="baseUC"></param>
        /// <param name="partsList"></param>
        void CommentCreateNotify(UserControl baseUC, List<CommentPartsUC> partsList)
        {
            // Forwards the base control and the list of comment parts to CreateComment as given.
            CreateComment(baseUC, partsList);
        }

        #endregion

        #region ウォッチウインドウ

        private void dispMenuItem_Watch1_Click(object sender, EventArgs e)
        {
            // Each watch item toggles its own dock content by negating its Checked mark, the same
            // pattern as the panel items in the View menu.
            this.ChangeVisibleDockingWindow(this.watchDockContent1, !this.dispMenuItem_Watch1.Checked);
        }

        private void dispMenuItem_Watch2_Click(object sender, EventArgs e)
        {
            // Same toggle, for the second watch content.
            this.ChangeVisibleDockingWindow(this.watchDockContent2, !this.dispMenuItem_Watch2.Checked);
        }

        private void dispMenuItem_Watch3_Click(object sender, EventArgs e)
        {
            // Same toggle, for the third watch content.
            this.ChangeVisibleDockingWindow(this.watchDockContent3, !this.dispMenuItem_Watch3.Checked);
        }

        private void dispMenuItem_Watch4_Click(object sender, EventArgs e)
        {
            // Same toggle, for the fourth watch content.
            this.ChangeVisibleDockingWindow(this.watchDockContent4, !this.dispMenuItem_Watch4.Checked);
        }

        private void WatchDockContent_DockStateChanged(object sender, EventArgs e)
        {
            // sender is ignored, so any of the watch contents can share this handler and lead to
            // the same refresh.
            WatchDockContentDockStateChanged();
        }

        #endregion

        #region ウォッチウインドウ(体系化対象)

        private void onlineMenuItem_Watch_DropDownOpening(object sender, EventArgs e)
        {
            // Watch menu items are refreshed each time the menu drops down.
            UpdateMenuBarWatch();
        }

        private void ContextMenustrip_Opening(object sender, EventArgs e)
        {
            // The opening menu strip and the current mAppState are handed to the watch manager,
            // which updates that menu's watch items.
            mWatchManager.UpdateContextMenuWatch(mAppState, sender);
        }

        private void onlineMenuItem_Watch_CoRgt_Watch1_Click(object sender, EventArgs e)
        {
            // The four handlers differ only in the watch window name string they pass to
            // WatchCoRgt.
            this.WatchCoRgt("Watch1");
        }

        private void onlineMenuItem_Watch_CoRgt_Watch2_Click(object sender, EventArgs e)
        {
            // Registers to the second watch window.
            this.WatchCoRgt("Watch2");
        }

        private void onlineMenuItem_Watch_CoRgt_Watch3_Click(object sender, EventArgs e)
        {
            // Registers to the third watch window.
            this.WatchCoRgt("Watch3");
        }

        private void onlineMenuItem_Watch_CoRgt_Watch4_Click(object sender, EventArgs e)
        {
            // Registers to the fourth watch window.
            this.WatchCoRgt("Watch4");
        }

        private void Action_Registered(Dictionary<string, bool> isEditedFlagDic, string lastSelectedWatchWindow)
        {
            // The per-window edited flags and the last selected window name are passed on
            // unchanged.
            this.ShowWatchWindowOnRegistered(isEditedFlagDic, lastSelectedWatchWindow);
        }
        #endregion

        #region マルチウインドウ(体系化対象)

        private void onlineMenuItem_MonitorStartAllWindow_Click(object sender, EventArgs e)
        {
            // Starts monitoring across all windows with no gate in this handler.
            this.StartMonitorAllWindow();
        }

        private void onlineMenuItem_MonitorFinishAllWindow_Click(object sender, EventArgs e)
        {
            // Finishes monitoring across all windows, also ungated.
            this.FinishMonitorAllWindow();
        }

        #endregion

        #region ウォッチウインドウ(共通処理)

        /// <summary>
        /// 登録ダイアログ表示時のデータ転送クラス取得
        /// </summary>
        private void WatchManager_OnShowRegistDlg(out DataTransClass dataTrans)
        {
            // Handed out through an out parameter, so the caller receives this frame's mDataTrans
            // reference.
            dataTrans = mDataTrans;
        }

        /// <summary>
        /// 現在のウォッチ状態取得
        /// </summary>
        private WatchState DataManage_OnRequestWatchState()
        {
            // Answers the data manager's request with the watch manager's current state at the
            // moment of the call.
            return mWatchManager.CurrentWatchState;
        }

        #endregion

        #region 印刷関係(共通処理)
        /// <summary>
        /// 印刷画面Load時
        /// </summary>
        private void PrintForm_Load(object sender, EventArgs e)
        {
            // Opening the print form minimizes the main frame, brings the print form forward, and
            // raises mIsPrinting, which makes the tab-removal and tab-change handlers return
            // early.
            this.MinimizeForm();
            (sender as Form).Activate();
            mIsPrinting = true;
        }

        /// <summary>
        /// 印刷画面Close時
        /// </summary>
        private void PrintForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is lowered before the frame is restored, so tab events work again as the
            // main window returns.
            mIsPrinting = false;
            this.NormalizeForm();
        }
        #endregion

        #region 画像作成遅延用タイマーイベント

        void TinOutTimer_Tick(object sender, EventArgs e)
        {
            // A one-shot delay: the display rectangle on the image map is updated, the timer is
            // stopped, and m_DrawWaitFlg is cleared so that a later delayed draw can be requested.
            UpdateDispRangeRectOnImageMap();
            m_TinOutTimer.Stop();
            m_DrawWaitFlg = false;
        }
        #endregion

        #region [ツールバー]：倍率変更制御タイマー処理

        /// <summary>
        /// [ツールバー]：倍率変更制御タイマー処理
        /// 処理実行までの待ち時間後に処理を実行する。
        /// 待ち時間内に連続してイベントが発生した場合は、イベント最終発生から起算して待ち時間後になる。
        /// </summary>
        private void ScaleTimer_Tick(object sender, EventArgs e)
        {
            //タイマー停止
            if (m_ScaleTimer != null)
            {
                // Stopping first makes each wait period fire once; the null check covers a timer
                // that does not exist. The change is then dropped if another function tab is now
                // displayed or input is unconfirmed. Otherwise the new scale is the active
                // window's nowScale plus m_IntervalChgScale, so 100 plus 20 applies 120.
                // InitScaleTimerParam resets the parameters on all three paths.
                m_ScaleTimer.Stop();
            }

            //対象以外のファンクションが選択されている場合はキャンセル扱いとする
            if (this.GetDispTab() != m_ScaleTargetDispTitle)
            {
                //以下の初期化必要
                InitScaleTimerParam();

                //処理を中止する
                return;
            }

            //[倍率]アイテムの入力チェック。チェックに引っかかった場合は処理を中止する。
            if (ConfirmTheUnconfirmedItem())
            {
                //以下の初期化必要
                InitScaleTimerParam();

                //処理を中止する
                return;
            }

            //倍率更新
            ScaleChangeActiveTabDisp(mDataMng.NowDispScaleInfo(mWindowManager.ActiveWorkWindow).nowScale + m_IntervalChgScale, true);

            //以下の初期化必要
            InitScaleTimerParam();
        }
        #endregion

        #region イメージマップ作成タイマー処理

        /// <summary>
        /// イメージマップ作成タイマー処理
        /// </summary>
        private void CreateImageTimer_Tick(object sender, EventArgs e)
        {
            // Stopping before CreateImageMap means each start of the timer produces a single
            // rebuild.
            mCreateImageTimer.Stop();
            CreateImageMap(true);
        }
        #endregion

    }
}
