/*
 * Drives the main form's menus and the project and edit commands behind them. It loads localized
 * menu texts and recomputes enabled and checked states of the edit, display, window and dock
 * context menus from the application state, the data manager's selection and the window manager.
 * It also runs new, open, close, save, verify, print, security, undo and redo. Project state is
 * shared through the ProjectManage singleton, whose IsProjectEdited flag and EditFileName steer
 * saving. New, open, close, undo and redo raise mUndoRedoManager.InvalidUndo while they rebuild
 * state. New and close first offer SaveProjectFile and continue only when it returns false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading.Tasks;
using FlexUnitTool.Controls;
using FlexUnitTool.UnitOperation;
using static FlexUnitTool.WindowManager;
using IDZClientLibProxy;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    public partial class MainFrame : Form
    {
        /// <summary>
        /// メニュー名を再設定する
        /// </summary>
        private void SetMenuText()
        {
            #region メニューの文言設定処理
            #region プロジェクトメニュー

            // Every text is read from Properties.Resources, which resolves strings against the
            // resource culture at the moment of the call, so running this method again refreshes
            // all captions for the current culture.
            projectMenuItem.Text = Properties.Resources.MenuProjectTitle;
            projectMenuItem_New.Text = Properties.Resources.MenuProjectNewFileTitle;
            projectMenuItem_Open.Text = Properties.Resources.MenuProjectFileOpen;
            projectMenuItem_Close.Text = Properties.Resources.MenuProjectClose;
            projectMenuItem_Save_As.Text = Properties.Resources.MenuProjectSaveAs;
            projectMenuItem_Save.Text = Properties.Resources.MenuProjectSave;
            projectMenuItem_Comparison.Text = Properties.Resources.MenuProjectCompare;
            projectMenuItem_File_List.Text = Properties.Resources.MenuProjectFileList;
            projectMenuItem_Security.Text = Properties.Resources.MenuProjectSecurity;
            projectMenuItem_Security_Enable.Text = Properties.Resources.MenuProjectSecurityEnable;
            projectMenuItem_Security_Disable.Text = Properties.Resources.MenuProjectSecurityDisable;
            projectMenuItem_Print.Text = Properties.Resources.MenuProjectPrint;
            projectMenuItem_End.Text = Properties.Resources.MenuProjectEnd;

            // Visibility here is fixed rather than derived from state: comparison and security are
            // shown, the file list is hidden.
            projectMenuItem_Comparison.Visible = true;
            projectMenuItem_File_List.Visible = false;
            projectMenuItem_Security.Visible = true;
            // The security flag is forced on each time this runs. Both check marks are then
            // derived from that single flag, so exactly one of Enable and Disable is checked.
            mDataMng.SecurityEnable = true;
            projectMenuItem_Security_Enable.Checked = mDataMng.SecurityEnable;
            projectMenuItem_Security_Disable.Checked = !mDataMng.SecurityEnable;

            // Only the first two project-menu separators remain visible; separators 3 and 4 are
            // hidden alongside the hidden file list item.
            toolStripSeparator1.Visible = true;
            toolStripSeparator2.Visible = true;
            toolStripSeparator3.Visible = false;
            toolStripSeparator4.Visible = false;
            #endregion

            #region 表示メニュー
            dispMenuItem.Text = Properties.Resources.MenuDispTitle;
            dispMenuItem_ChgLang.Text = Properties.Resources.MenuDispChangLang;
            dispMenuItem_CommentDisp.Text = Properties.Resources.DispMenuCommentDisp;
            dispMenuItem_DockingWindow.Text = Properties.Resources.MenuDispDockingWindow;
            dispMenuItem_NavigationWindow.Text = Properties.Resources.MenuDispNavigationWindow;
            dispMenuItem_UnitWindow.Text = Properties.Resources.MenuDispUnitWindow;
            dispMenuItem_ImageMapWindow.Text = Properties.Resources.MenuDispImageMapWindow;
            dispMenuItem_Watch1.Text = Properties.Resources.Watch1;
            dispMenuItem_Watch2.Text = Properties.Resources.Watch2;
            dispMenuItem_Watch3.Text = Properties.Resources.Watch3;
            dispMenuItem_Watch4.Text = Properties.Resources.Watch4;
            #endregion

            #region 編集メニュー
            editMenuItem.Text = Properties.Resources.MenuEditTitle;
            editMenuItem_undo.Text = Properties.Resources.MenuEditUndo;
            editMenuItem_redo.Text = Properties.Resources.MenuEditRedo;
            editMenuItem_copy.Text = Properties.Resources.MenuEditCopy;
            editMenuItem_paste.Text = Properties.Resources.MenuEditPaste;
            editMenuItem_paste_add.Text = Properties.Resources.MenuEditInsertPasteCmd;
            editMenuItem_userLib_regist.Text = Properties.Resources.MenuEditRegistUserLibrary;
            editMenuItem_userLib_delete.Text = Properties.Resources.MenuEditDeleteUserLibrary;
            editMenuItem_userBlock_regist.Text = Properties.Resources.MenuEditRegistUserBlock;
            editMenuItem_block_delete.Text = Properties.Resources.MenuEditDeleteBlock;
            editMenuItem_commentCreate.Text = Properties.Resources.MenuEditCommentInsertCmd;

            editMenuItem.Click += new EventHandler(this.editMenuItem_Click);
            editMenuItem_undo.Visible = true;
            editMenuItem_redo.Visible = true;

            editMenuItem.DropDownOpening += new EventHandler(editMenuItem_DropDownOpening);
            #endregion 編集メニュー

            #region オンラインメニュー
            // 開始IO設定
            onlineMenuItem_StartIO_Setting.Text = Properties.Resources.MenuOnlineStartIOSetting;
            // The start IO setting item is made visible and enabled unconditionally; no other
            // method here changes its state.
            onlineMenuItem_StartIO_Setting.Visible = true;
            onlineMenuItem_StartIO_Setting.Enabled = true;

            onlineMenuItem.Text = Properties.Resources.MenuOnlineTitle;
            onlineMenuItem_Unit_Write.Text = Properties.Resources.MenuOnlineUnitWrite;
            onlineMenuItem_Unit_Write_Flash.Text = Properties.Resources.MenuOnlineUnitWriteFlash;
            onlineMenuItem_Unit_Read.Text = Properties.Resources.MenuOnlineUnitRead;
            onlineMenuItem_Monitor.Text = Properties.Resources.MenuOnlineMonitor;
            onlineMenuItem_MonitorStart.Text = Properties.Resources.MenuOnlineMonitorStart;
            onlineMenuItem_MonitorStop.Text = Properties.Resources.MenuOnlineMonitorStop;
            onlineMenuItem_MonitorFinish.Text = Properties.Resources.MenuOnlineMonitorFinish;
            // デバッグ用メニュー
            onlineMenuItem_Uinit_Verify.Text = Properties.Resources.MenuOnlineUnitVerify;
            // These four online items are shown unconditionally, and their captions are assigned a
            // few lines further down.
            onlineMenuItem_Uinit_Verify.Visible = true;
            onlineMenuItem_Uinit_Resuest.Visible = true;
            onlineMenuItem_UnitStart.Visible = true;
            onlineMenuItem_UnitEnd.Visible = true;
            // デバッグ用メニュー
            onlineMenuItem_Uinit_Resuest.Text = Properties.Resources.MenuOnlineUnitReqest;
            onlineMenuItem_UnitStart.Text = Properties.Resources.MenuOnlineUnitReqStart;
            onlineMenuItem_UnitEnd.Text = Properties.Resources.MenuOnlineUnitReqStop;
            // デバッグ用メニュー 
            onlineMenuItem_MonitorStartAllWindow.Text = Properties.Resources.MenuOnlineMonitorStartAllWindow;
            onlineMenuItem_MonitorFinishAllWindow.Text = Properties.Resources.MenuOnlineMonitorFinishAllWindow;
            onlineMenuItem_Watch.Text = Properties.Resources.Watch;
            onlineMenuItem_Watch_Start.Text = Properties.Resources.WatchStart;
            onlineMenuItem_Watch_Stop.Text = Properties.Resources.WatchStop;
            onlineMenuItem_Watch_CoRgt.Text = Properties.Resources.WatchSchelfRgt;
            onlineMenuItem_Watch_CoRgt_Watch1.Text = Properties.Resources.Watch1;
            onlineMenuItem_Watch_CoRgt_Watch2.Text = Properties.Resources.Watch2;
            onlineMenuItem_Watch_CoRgt_Watch3.Text = Properties.Resources.Watch3;
            onlineMenuItem_Watch_CoRgt_Watch4.Text = Properties.Resources.Watch4;
            #endregion

            #region デバッグメニュー
            // The debug menu itself is forced visible, so its three items are reachable regardless
            // of application state.
            debugMenuItem.Text = Properties.Resources.MenuDebugTitle;
            debugMenuItem_SimulationSet.Text = Properties.Resources.DebugMenuSimulation;
            debugMenuItem_LogicAnalyzer.Text = Properties.Resources.DebugMenuLogicAnalyzer;
            debugMenuItem_SeqLogging.Text = Properties.Resources.MenuDebugSeqLog;
            debugMenuItem.Visible = true;
            #endregion

            #region ウィンドウメニュー
            windowMenuItem.Text = Properties.Resources.MenuWindowTitle;
            windowMenuItem_AllWindowClose.Text = Properties.Resources.MenuWindowAllWindowClose;
            windowMenuItem_DefaultLayout.Text = Properties.Resources.MenuWindowDefaultLayout;
            windowMenuItem_Floating.Text = Properties.Resources.MenuWindowFloating;
            windowMenuItem_Docking.Text = Properties.Resources.MenuWindowDocking;
            #endregion

            #region ヘルプメニュー
            helpMenuItem.Text = Properties.Resources.MenuHelpTitle;
            helpMenuItem_Tool_Help.Text = Properties.Resources.MenuHelpToolHelp;
            // The tool help item still gets its caption but stays hidden; only unit help and
            // version info are offered.
            helpMenuItem_Tool_Help.Visible = false;
            helpMenuItem_UnitHelp.Text = Properties.Resources.MenuHelpUnitHelp;
            helpMenuItem_VersionInfo.Text = Properties.Resources.MenuHelpVersionInfo;
            #endregion
            #endregion

            #region ドッキングコンテキストメニューの文言設定処理
            // The dock context menu captions are set once here; which of these items are enabled
            // or present is decided per opening in UpdateDockContextMenuMode.
            dockContextMenuItem_Floating.Text = Properties.Resources.DockContextMenuFloating;
            dockContextMenuItem_Docking.Text = Properties.Resources.DockContextMenuDocking;
            dockContextMenuItem_Move.Text = Properties.Resources.DockContextMenuMove;
            dockContextMenuItem_Resize.Text = Properties.Resources.DockContextMenuResize;
            dockContextMenuItem_WindowClose.Text = Properties.Resources.DockContextMenuWindowClose;
            dockContextMenuItem_RightWindowClose.Text = Properties.Resources.DockContextMenuWindowRightWindowClose;
            dockContextMenuItem_LeftWindowClose.Text = Properties.Resources.DockContextMenuWindowLeftWindowClose;
            dockContextMenuItem_OtherWindowClose.Text = Properties.Resources.DockContextMenuWindowOtherWindowClose;
            dockContextMenuItem_AllWindowClose.Text = Properties.Resources.DockContextMenuAllWindowClose;
            #endregion
        }

        /// <summary>
        /// 編集メニューのモード更新処理
        /// </summary>
        private void UpdateEditMenuMode()
        {
            // Eight edit items are decided here. Copy needs a selected unit. Paste needs copied
            // data and a selected unit. Insert-paste needs copied data and passes a kind check.
            // Delete and block registration depend on the selected unit's kind. The toolbar icons
            // are re-evaluated at the end.
            bool isAllCircuitSelected;
            // 回路図タブ選択
            isAllCircuitSelected = IsSelectedAllCircuitTab();

            // All the per-item checks apply only while editing a project; in any other state the
            // else branch disables all eight items.
            if (ApplicationState.STATE_EDIT_PROJECT == AppState)
            {
                bool unitSelected;
                unitSelected = mDataMng.IsUnitSelected();

                // Without the circuit tab in front, the five circuit-related items are disabled
                // regardless of what is selected or copied.
                if (!isAllCircuitSelected)
                {
                    // メニューを操作不可能にする
                    editMenuItem_copy.Enabled = false;
                    editMenuItem_paste.Enabled = false;
                    editMenuItem_paste_add.Enabled = false;
                    editMenuItem_block_delete.Enabled = false;
                    editMenuItem_userBlock_regist.Enabled = false;
                }
                else
                {
                    if (unitSelected == false)
                    {
                        editMenuItem_copy.Enabled = false;
                    }
                    else
                    {
                        editMenuItem_copy.Enabled = true;
                    }

                    // Paste requires both conditions. Copied data with no selected unit leaves
                    // paste disabled, while insert-paste below can still be enabled because it
                    // does not look at the selection.
                    if (mDataMng.IsUnitCopied() && unitSelected != false)
                    {
                        editMenuItem_paste.Enabled = true;
                    }
                    else
                    {
                        editMenuItem_paste.Enabled = false;
                    }

                    // Insert-paste ignores the selection but still asks the data manager whether
                    // the copied kind may be added and pasted.
                    if (mDataMng.IsUnitCopied())
                    {
                        // 回路要素を図面中心へ貼り付け取可能か？
                        editMenuItem_paste_add.Enabled = mDataMng.IsPossibleKindAddAndPaste();
                    }
                    else
                    {
                        editMenuItem_paste_add.Enabled = false;
                    }

                    // GetSelectedUnit is only dereferenced inside this branch, where
                    // IsUnitSelected has just reported a selection; the unit's MyKind decides both
                    // delete and user block export.
                    if (unitSelected)
                    {
                        // 回路要素削除可能か？
                        UnitsBaseUC unit = mDataMng.GetSelectedUnit();
                        editMenuItem_block_delete.Enabled = mDataMng.IsPossibleKindBlockDelete(unit.MyKind);
                        // 回路要素ユーザブロック登録可能か？
                        editMenuItem_userBlock_regist.Enabled = mDataMng.IsPossibleKindBlockExport(unit.MyKind);
                    }
                    else
                    {
                        editMenuItem_block_delete.Enabled = false;
                        editMenuItem_userBlock_regist.Enabled = false;
                    }
                }

                // Only when GetActiveTabForUnitSelWindow returns 2 do the user library items
                // follow the library view's register and delete icon states; any other return
                // value disables both.
                if (2 == GetActiveTabForUnitSelWindow())
                {
                    // ユーザライブラリ登録有効判定
                    editMenuItem_userLib_regist.Enabled = mUserLibrary.GetLibRegistIconEnabled();
                    // ユーザライブラリ削除有効判定
                    editMenuItem_userLib_delete.Enabled = mUserLibrary.GetLibDeleteIconEnabled();
                }
                else
                {
                    // ユーザライブラリ登録有効判定
                    editMenuItem_userLib_regist.Enabled = false;
                    // ユーザライブラリ削除有効判定
                    editMenuItem_userLib_delete.Enabled = false;
                }
                // 前面表示のタブ種別
                string disptab = GetDispTab();
                // This is string value equality, so only an empty string disables comment
                // creation; a null result is not equal to string.Empty and enables it.
                if (string.Empty == disptab)
                {
                    editMenuItem_commentCreate.Enabled = false;
                }
                else
                {
                    editMenuItem_commentCreate.Enabled = true;
                }
            }
            else
            {
                // メニューを操作不可能にする
                editMenuItem_copy.Enabled = false;
                // Outside the project edit state the circuit, library and comment items are
                // switched off together, matching the eight items handled in the branch above.
                editMenuItem_paste.Enabled = false;
                editMenuItem_paste_add.Enabled = false;
                editMenuItem_block_delete.Enabled = false;
                editMenuItem_userBlock_regist.Enabled = false;
                editMenuItem_userLib_regist.Enabled = false;
                editMenuItem_userLib_delete.Enabled = false;
                editMenuItem_commentCreate.Enabled = false;
            }
            // ツールバーアイコンの有効・無効判定
            ToolBarIconCntrl();
        }

        /// <summary>
        /// 表示メニューのモード更新処理
        /// </summary>
        private void UpdateDockingMenuMode()
        {
            // Each check mark is the inverse of the dock content's IsHidden, so the display menu
            // reflects the current panel visibility at the moment this runs.
            dispMenuItem_NavigationWindow.Checked = !navigationWinBase.IsHidden;
            dispMenuItem_UnitWindow.Checked = !unitWinBase.IsHidden;
            dispMenuItem_ImageMapWindow.Checked = !imageMapWinBase.IsHidden;
            dispMenuItem_Watch1.Checked = !watchDockContent1.IsHidden;
            dispMenuItem_Watch2.Checked = !watchDockContent2.IsHidden;
            dispMenuItem_Watch3.Checked = !watchDockContent3.IsHidden;
            dispMenuItem_Watch4.Checked = !watchDockContent4.IsHidden;
        }

        /// <summary>
        /// ウィンドウメニューのモード更新処理
        /// </summary>
        private void UpdateWindowMenuMode()
        {
            // The same visible work window list drives both the Enabled state of close-all and the
            // rebuilt window entries at the end of the method.
            List<IManagedWindow> workWindowList = mWindowManager.VisibleWorkWindowList;

            // 全ウィンドウ閉じるメニューを活性化する
            if (0 < workWindowList.Count)
            {
                // Close-all is enabled as soon as at least one visible work window exists; an
                // empty list disables it.
                windowMenuItem_AllWindowClose.Enabled = true;
            }
            else
            {
                windowMenuItem_AllWindowClose.Enabled = false;
            }

            // 既定のレイアウトメニューを活性化する
            windowMenuItem_DefaultLayout.Enabled = true;

            // Floating and docking are mutually exclusive for an active window: a floating one
            // offers only docking, a docked one only floating. With no active window, both are
            // disabled.
            IManagedWindow activeWindow = mWindowManager.ActiveWindow;
            if (activeWindow != null)
            {
                if (true == activeWindow.IsFloat)
                {
                    windowMenuItem_Floating.Enabled = false;
                    windowMenuItem_Docking.Enabled = true;
                }
                else
                {
                    windowMenuItem_Floating.Enabled = true;
                    windowMenuItem_Docking.Enabled = false;
                }
            }
            else
            {
                windowMenuItem_Floating.Enabled = false;
                windowMenuItem_Docking.Enabled = false;
            }

            // ドッキングのアイテムの次のアイテムから最後のアイテム迄削除する
            int idx = windowMenuItem.DropDownItems.IndexOf(windowMenuItem_Docking);
            // Everything after the docking item is treated as dynamically added entries from the
            // previous call and removed from the end backwards, so indices still to be visited do
            // not shift.
            for (int i = windowMenuItem.DropDownItems.Count - 1; i > idx; i--)
            {
                ToolStripItem removedItem = windowMenuItem.DropDownItems[i];
                // The font is captured while the item is still in the drop-down, and it is
                // disposed only when it is not the drop-down's own font object. Items created
                // below carry their own Font, whose native handle is released here.
                Font removedFont = ReferenceEquals(removedItem.Font, windowMenuItem.DropDown.Font) ? null : removedItem.Font;
                windowMenuItem.DropDownItems.RemoveAt(i);
                removedItem.Dispose();
                removedFont?.Dispose();
            }

            // The window list is rebuilt only when there are visible work windows; otherwise the
            // menu ends at the docking item.
            if (0 < workWindowList.Count)
            {
                IManagedWindow actWorkWindow = mWindowManager.ActiveWorkWindow;

                // Every dynamic entry gets a new font built from the main menu font configuration,
                // which is why removed entries dispose their fonts above.
                FontConfig mainMenuFontConfig = mDataMng.GetFontConfig(FontPointConfig.mainMenu);

                List<ToolStripMenuItem> tmpMenuItem = new List<ToolStripMenuItem>();
                // The loop runs from the last window to the first, so the menu shows the list in
                // reverse: windows A, B, C appear as C, B, A.
                for (int i = workWindowList.Count - 1; i >= 0; i--)   // 文字順
                {
                    ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
                    // Ownership pattern: the item is set to null once it is stored in tmpMenuItem,
                    // so the finally block disposes it only if an exception occurred before that
                    // hand-off.
                    try
                    {
                        toolStripMenuItem.Text = workWindowList[i].Text;

                        toolStripMenuItem.Font = new System.Drawing.Font(mainMenuFontConfig.fontName, mainMenuFontConfig.point);

                        // Reference comparison against the active work window places the check
                        // mark on at most the entry for that same window object.
                        if (actWorkWindow == workWindowList[i])
                        {
                            toolStripMenuItem.Checked = true;
                        }

                        toolStripMenuItem.Click += new EventHandler(windowMenuItem_WindowItem_Click);

                        tmpMenuItem.Add(toolStripMenuItem);
                        toolStripMenuItem = null;
                    }
                    finally
                    {
                        if (toolStripMenuItem != null)
                        {
                            toolStripMenuItem.Dispose();
                        }
                    }
                }

                // The separator is added after the docking item, so the removal loop at the top of
                // the next call clears it together with the window entries.
                windowMenuItem.DropDownItems.Add(new ToolStripSeparator());
                windowMenuItem.DropDownItems.AddRange(tmpMenuItem.ToArray());
            }
        }

        /// <summary>
        /// ドッキングコンテキストメニューのモード更新処理
        /// </summary>
        private void UpdateDockContextMenuMode()
        {
            // A floating window enables docking, move and resize and disables floating; a docked
            // window enables only floating.
            IManagedWindow page = mWindowManager.ActiveWindow;
            if (page.IsFloat)
            {
                dockContextMenuItem_Floating.Enabled = false;
                dockContextMenuItem_Docking.Enabled = true;
                dockContextMenuItem_Move.Enabled = true;
                dockContextMenuItem_Resize.Enabled = true;
            }
            else
            {
                dockContextMenuItem_Floating.Enabled = true;
                dockContextMenuItem_Docking.Enabled = false;
                dockContextMenuItem_Move.Enabled = false;
                dockContextMenuItem_Resize.Enabled = false;
            }

            // For docking windows the close-related items are removed from the strip entirely
            // rather than disabled.
            if (page is CustomDockContent)
            {
                // ドッキングウィンドウの場合

                //  右クリックされたタブページに対してドッキングコンテキストメニューを開くと、
                //　既定のウィンドウレイアウト設定（DockPanel.LoffFromXml()）が正常とならない
                //   ドッキングウィンドウの場合もドッキングのウィンドウ個別メニューを対象にする
                //
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_Separator3, false);
                // The separators are removed along with the close items, so no stray separator
                // remains at the end of the strip.
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_RightWindowClose, false);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_LeftWindowClose, false);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_Separator4, false);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_OtherWindowClose, false);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_AllWindowClose, false);
            }
            else if (WindowType.WorkWindow == page.Type)
            {
                // 作業ウィンドウの場合

                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_Separator3, true);
                // ChangeVisibleToolStripItem appends missing items at the end of the strip, so
                // this call order fixes their final order: separator, right, left, separator,
                // others, all.
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_RightWindowClose, true);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_LeftWindowClose, true);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_Separator4, true);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_OtherWindowClose, true);
                ChangeVisibleToolStripItem(TabPageContextMenuStrip, dockContextMenuItem_AllWindowClose, true);

                // 右側ウィンドウ閉じる・左側ウィンドウ閉じるを活性状態を判定する
                dockContextMenuItem_RightWindowClose.Enabled = false;
                // Both directional close items start disabled and are enabled only for a docked
                // work window whose tab has neighbours; a floating work window keeps both
                // disabled.
                dockContextMenuItem_LeftWindowClose.Enabled = false;

                if (false == page.IsFloat)
                {
                    // The neighbour check uses the containing CustomDockingTab; if the page's
                    // parent is not one, the cast yields null and both items stay disabled.
                    CustomDockingTab customTab = (page as CustomDockingTabPage).Parent as CustomDockingTab;
                    if (null != customTab)
                    {
                        // Position comes from the tab's SelectedIndex. With three tabs and index
                        // 1, 2 > 1 enables right-close and 0 < 1 enables left-close. At index 2
                        // only left-close is enabled, and at index 0 only right-close.
                        if ((customTab.TabPages.Count - 1) > customTab.SelectedIndex)
                        {
                            // 右のタブがある
                            dockContextMenuItem_RightWindowClose.Enabled = true;
                        }
                        if (0 < customTab.SelectedIndex)
                        {
                            // 左のタブがある
                            dockContextMenuItem_LeftWindowClose.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ドッキングコンテキストメニューバーアイテムの表示を制御する
        /// </summary>
        /// <param name="strip">コンテキストメニューバー</param>
        /// <param name="item">表示を制御するアイテム</param>
        /// <param name="visible">表示</param>
        private void ChangeVisibleToolStripItem(ToolStrip strip, ToolStripItem item, bool visible)
        {
            // Visibility is done by adding or removing the item from the strip instead of setting
            // Visible. The Contains checks make repeated calls idempotent: no duplicate adds and
            // no removal of an absent item.
            if (true == visible)
            {
                if (false == strip.Items.Contains(item))
                {
                    strip.Items.Add(item);
                }
            }
            else
            {
                if (true == strip.Items.Contains(item))
                {
                    strip.Items.Remove(item);
                }
            }
        }

        /// <summary>
        /// ドッキングウィンドウ表示状態切り替え処理
        /// (※アニメーションが表示される)
        /// </summary>
        /// <param name="page">対象ウィンドウ</param>
        /// <param name="visible">表示状態</param>
        private void ChangeVisibleDockingWindow(CustomDockContent page, bool visible)
        {
            // Contents whose DockState is Unknown are left untouched in both directions.
            if (DockState.Unknown != page.DockState)
            {
                if (true == visible)
                {
                    page.Show();

                    // For an auto-hide content, Show alone leaves it collapsed to its side strip;
                    // making it the panel's ActiveAutoHideContent slides it out.
                    if (DockHelper.IsDockStateAutoHide(page.DockState))
                    {
                        dockingArea.ActiveAutoHideContent = page;
                    }

                    // アクティブ化する場合はActivateメソッドを呼ばないと表示がチカチカする問題が発生する。
                    page.Activate();
                }
                else
                {
                    // Hiding keeps the content's dock state, so a later Show returns it to the
                    // same place.
                    page.Hide();
                }
            }
        }

        /// <summary>
        /// 新規作成時の処理
        /// </summary>
        private void NewProject()
        {
            // 保存処理確認
            bool rtnSaveFlg = false;

            // 元に戻す操作の場合は「元に戻す」状態が解除されるとこ回避
            mUndoRedoManager.InvalidUndo = true;

            // プロジェクトを作成するときは編集状態になる
            if (true == ProjectManage.GetInstance().IsProjectEdited)
            {
                // The save prompt runs only when the project has unsaved edits; otherwise
                // rtnSaveFlg stays false and the new project is created directly.
                rtnSaveFlg = SaveProjectFile();
            }

            // A true result from SaveProjectFile leaves the current project and application state
            // unchanged.
            if (false == rtnSaveFlg)
            {
                // プロジェクト情報初期化
                ProjectManage.GetInstance().Clear();
                SetFileNameToTitleBar();

                #region Graph画面表示クリア
                // 停止にしないと描画の関係で残りのデータが更新されてしまう
                mWatchManager.ChangeWatchState(WatchState.WatchStop);

                // 時刻歴データのクリア
                mWatchManager.ClearAllWatchWindows();

                #endregion

                // 初期表示にする
                ((Control)dockingArea).Refresh();

                #region フローティングウィンドウのリフレッシュ処理
                // Floating windows are separate forms not covered by refreshing the docking area,
                // so each one is refreshed explicitly.
                foreach (FloatWindow floatWindow in dockingArea.FloatWindows)
                {
                    floatWindow.Refresh();
                }
                #endregion

                // The new project is marked edited immediately, so closing or replacing it
                // afterwards triggers the save prompt even with no user changes.
                CreateProject();        // プロジェクトを作成する
                ProjectManage.GetInstance().IsProjectEdited = true;
                // The navigation tree is built from EditFileName after CreateProject, so it
                // reflects the name set for the new project.
                navigationTreeViewUC1.CreateNavigationTreeView(ProjectManage.GetInstance().EditFileName);
                AppModeChgRequest(ApplicationState.STATE_EDIT_PROJECT);
            }

            // InvalidUndo is lowered on both paths, including when the save prompt cancels
            // creation.
            mUndoRedoManager.InvalidUndo = false;
        }

        /// <summary>
        /// ファイルオープン時の処理
        /// </summary>
        private void OpenProject()
        {
            // 元に戻す操作の場合は「元に戻す」状態が解除されるとこ回避
            mUndoRedoManager.InvalidUndo = true;

            DialogResult result;
            // The dialog fills path by reference; only an OK result leads to OpenProjectFile, and
            // any other result just restores InvalidUndo.
            string path = "";
            result = mDlg.ShowOpenDialog(Properties.Resources.OpenDlgTitle, ConstClass.PROJECT_FILE_EXTENSION, ref path);
            if (result == DialogResult.OK)
            {
                OpenProjectFile(path);
            }

            mUndoRedoManager.InvalidUndo = false;
        }

        /// <summary>
        /// ファイルクローズ時の処理
        /// </summary>
        private void CloseProject()
        {
            // 保存処理確認
            bool rtnSaveFlg = false;

            // Unlike NewProject, InvalidUndo is raised only after the save prompt has let closing
            // continue.
            if (true == ProjectManage.GetInstance().IsProjectEdited)
            {
                rtnSaveFlg = SaveProjectFile();
            }
            if (false == rtnSaveFlg)
            {
                // 元に戻す操作の場合は「元に戻す」状態が解除されるとこ回避
                mUndoRedoManager.InvalidUndo = true;

                // The displayed project is cleared before the project data, then the application
                // returns to the initial state and the title bar is refreshed from the cleared
                // file name.
                ClearProject();
                ProjectManage.GetInstance().Clear();    // プロジェクト情報初期化
                AppModeChgRequest(ApplicationState.STATE_INIT);
                SetFileNameToTitleBar();

                mUndoRedoManager.InvalidUndo = false;
            }
        }

        /// <summary>
        /// プロジェクトを別名で保存する
        /// </summary>
        private void SaveAsProject()
        {
            // The save dialog is seeded with the current EditFileName, and nothing is written
            // unless it returns OK with a non-empty path.
            DialogResult result;
            string path = "";
            result = mDlg.ShowSaveDialog(Properties.Resources.SaveDlgTitle, ConstClass.PROJECT_FILE_EXTENSION,
                                                ProjectManage.GetInstance().EditFileName, ref path);
            if ((result == DialogResult.OK) && (string.IsNullOrEmpty(path) == false))
            {
                WriteProjectFile(path);
                SetFileNameToTitleBar();
            }
        }

        /// <summary>
        /// プロジェクトを保存する
        /// </summary>
        private void SaveProject()
        {
            DialogResult result;
            string path = "";
            // Three cases. An existing writable file is overwritten in place with no dialog and no
            // title change. An existing read-only file asks Yes/No and then offers save-as. A
            // missing file goes straight to save-as.
            if (File.Exists(ProjectManage.GetInstance().EditFileName) == true)
            {
                if (ProjectManage.GetInstance().IsProjectReadOnly == false)
                {
                    WriteProjectFile(ProjectManage.GetInstance().EditFileName);
                    return;
                }
                else
                {
                    // Answering No to the read-only warning abandons the save, leaving the file
                    // and the edited flag as they were.
                    result = MessageBox.Show(this, Properties.Resources.ProjectSaveReadOnly
                           , ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (DialogResult.Yes == result)
                    {
                        result = mDlg.ShowSaveDialog(Properties.Resources.SaveDlgTitle, ConstClass.PROJECT_FILE_EXTENSION,
                                                ProjectManage.GetInstance().EditFileName, ref path);
                        if ((result == DialogResult.OK) && (string.IsNullOrEmpty(path) == false))
                        {
                            WriteProjectFile(path);
                            SetFileNameToTitleBar();
                        }
                    }
                }
            }
            else
            {
                // A project that has never been written, or whose file was removed, is handled
                // like save-as, with the dialog seeded from EditFileName.
                result = mDlg.ShowSaveDialog(Properties.Resources.SaveDlgTitle, ConstClass.PROJECT_FILE_EXTENSION,
                                                ProjectManage.GetInstance().EditFileName, ref path);
                if ((result == DialogResult.OK) && (string.IsNullOrEmpty(path) == false))
                {
                    WriteProjectFile(path);
                    SetFileNameToTitleBar();
                }
            }
        }

        /// <summary>
        /// ベリファイ
        /// </summary>
        private void VerifyProject()
        {
            // The sequence is: gate check, file selection, monitor pause, project file read, a
            // transfer dialog running on another thread while Verify runs here, then dialog
            // shutdown and monitor restart.
            String path = "";
            // Returning here, or after a cancelled dialog, happens before the monitor is paused,
            // so no restart is needed on these paths.
            if (CanOpenVerifyForm() == false)
            {
                return;
            }
            if (mDlg.ShowOpenDialog(
                Properties.Resources.SelectDlgTitle, ConstClass.PROJECT_FILE_EXTENSION, ref path) != DialogResult.OK)
            {
                return;
            }

            // モニタスレッドを一時停止します。
            mDataTrans.MonitorProcPause();

            // デバイスにｸﾗｽﾃﾞｰﾀ転送要求を発行
            NowTransMode = TransMode.ProjectVerify;

            // Cursor.Current lasts only while this thread keeps processing without returning to
            // the message loop, and it is set back explicitly at the end.
            Cursor.Current = Cursors.WaitCursor;

            ProjectManage proj = ProjectManage.GetInstance();
            // Projectファイルのプロジェクトデータ部の読み込む（QVSを読み込む）
            SerializableData serializableData_ = null;
            // Only prjFs.prjData and the encoder, compare and pattern information feed Verify; the
            // other outputs are read but unused here. If the read fails, control jumps to the
            // cleanup after this block.
            if (proj.ReadProjectFile(path, CHECK_READONLY.NONE, out PrjFileStruct_OverAll prjFs, out WindowInfo wInfo, 
                out SsiEncoderInfo ssiEncoderInfo, out CompareInfo compareInfo, out PatternDataInfo patternDataInfo,
                out StartIoDataInfo startIoDataInfo, out LogicAnalyzerDataInfo logicAnalyzerDataInfo, 
                out CommentInfo commentInfo, out serializableData_ ) == true)
            {
                // The using statement assigns the mDataTransFm field and disposes that form when
                // the block ends, after the dialog thread has finished.
                using (mDataTransFm = new DataTransForm(this, NowTransMode))
                {
                    // ShowDialog runs on a task thread so this thread can keep working. WaitOne
                    // blocks until the form signals its reset event, so Verify starts only once
                    // the transfer dialog is up.
                    var resultStatus_ = Task.Factory.StartNew(() => mDataTransFm.ShowDialog());
                    mDataTransFm.GetManualResetEvent.WaitOne();

                    // Verify runs on the calling thread while the transfer dialog stays modal on
                    // its own thread.
                    Verify(prjFs.prjData, ssiEncoderInfo, compareInfo, patternDataInfo, VERIFY_KIND.PROJECT_VERIFY, path);

                    // データ転送画面の終了
                    DataTransForm.DataTransFinal_Delegate transFinalDg = mDataTransFm.FinalProc;
                    // FinalProc receives a fresh three-element array as its single argument.
                    // BeginInvoke queues the call on the form's own thread instead of calling
                    // across threads directly.
                    uint[] ch = new uint[3];
                    object[] args = { ch };
                    mDataTransFm.BeginInvoke(transFinalDg, args);

                    // データ転送画面終了待ち
                    resultStatus_.Wait();
                    resultStatus_.Dispose();
                    resultStatus_ = null;

                    // ベリファイ結果が存在したら、ウィンドウィのフォーカスを変更してUIを表示前に移動する。
                    Win32API.ClearWinMsg();
                    if (null != mVerifyListForm)
                    {
                        // Toggling TopMost on and off brings the verify list form to the front
                        // without leaving it permanently above other windows.
                        mVerifyListForm.TopMost = true;
                        mVerifyListForm.TopMost = false;
                    }
                }
            }
            // Mode and cursor are reset whether or not the file was read. The monitor restarts
            // only when a watch is running, so a paused monitor with no active watch stays paused.
            NowTransMode = TransMode.ModeNone;
            Cursor.Current = Cursors.Default;
            if (WatchState.WatchStart == mWatchManager.CurrentWatchState)
            {
                mDataTrans.MonitorProcStart(IONumber);
            }
        }

        /// <summary>
        /// Securityを有効にする
        /// </summary>
        private void EnableSecurity()
        {
            // The edited flag is set only on an actual change: enabling security when it is
            // already enabled leaves IsProjectEdited untouched.
            if (mDataMng.SecurityEnable == false)
            {
                ProjectManage.GetInstance().IsProjectEdited = true;
            }
            mDataMng.SecurityEnable = true;
            projectMenuItem_Security_Enable.Checked = mDataMng.SecurityEnable;
            projectMenuItem_Security_Disable.Checked = !mDataMng.SecurityEnable;
        }

        /// <summary>
        /// Securutyを無効にする
        /// </summary>
        private void DisableSecurity()
        {
            // Disabling marks the project edited only when security was on; the check marks are
            // then derived from the single flag, as in SetMenuText.
            if (mDataMng.SecurityEnable == true)
            {
                ProjectManage.GetInstance().IsProjectEdited = true;
            }
            mDataMng.SecurityEnable = false;
            projectMenuItem_Security_Enable.Checked = mDataMng.SecurityEnable;
            projectMenuItem_Security_Disable.Checked = !mDataMng.SecurityEnable;
        }

        /// <summary>
        /// 印刷
        /// </summary>
        private void PrintProject()
        {
            try
            {
                // The image map's suspend flag is set for the duration of printing and cleared in
                // finally, so it is reset on both success and exception.
                imageMapUC.MapSupendFlg = true;  // 印刷


                // The print form receives the selected index of c1DockingTab3 and is disposed by
                // the using block once the dialog closes.
                using (PrintForm pform = new PrintForm(this, c1DockingTab3.SelectedIndex))
                {
                    pform.Load += new EventHandler(this.PrintForm_Load); 
                    pform.FormClosing += new FormClosingEventHandler(this.PrintForm_FormClosing);

                    // 以前に登録したイベントをクリアして登録する
                    pform.SelectIndexChangeRequest -= new PrintForm.SelectedIndexChange_EventHandler(this.ChangeWorkWindowSelectTab);
                    // Removing a handler that is not registered is a no-op, so this
                    // remove-then-add pair contributes a single registration of
                    // ChangeWorkWindowSelectTab.
                    pform.SelectIndexChangeRequest += new PrintForm.SelectedIndexChange_EventHandler(this.ChangeWorkWindowSelectTab);

                    // If the print form reports it cannot show its dialog, the method ends
                    // silently apart from resetting the map flag.
                    bool canShowDialog = pform.CanShowDialog();
                    if (canShowDialog)
                    {
                        pform.ShowDialog(this);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from building or showing the print form is logged as a warning and
                // swallowed, so printing failures do not propagate to the menu handler.
                Logger.Warn(ex.Message);
            }
            finally
            {
                imageMapUC.MapSupendFlg = false;  // 印刷

            }
        }

        /// <summary>
        /// 編集のキャンセル
        /// </summary>
        private void Undo()
        {
            // 元に戻す操作の場合は「元に戻す」状態が解除されるとこ回避
            mUndoRedoManager.InvalidUndo = true;

            // メニュー等から元に戻す操作した為、　CheckStateChangedが走った場合の動作の回避
            mExecUndoRedo = true;

            // bUpdateFlg stays false when there is no undo data, which also skips the enable
            // bracket around the toolbar update.
            bool bUpdateFlg = false;

            Cursor.Current = Cursors.WaitCursor;

            // getUndo yields null when nothing is available. Otherwise setUndoRedoStream restores
            // the stored bytes and reports whether an update occurred.
            byte[] undoRedoByte = mUndoRedoManager.getUndo();
            if (undoRedoByte != null)
            {
                bUpdateFlg = setUndoRedoStream(undoRedoByte);

                // GC.Collect はかなり時間を要する Notepad.exeでGC.Collect実行前に比べて２倍GC.Collect実行時間を要する
                GabageCollectExecute();
            }

            // UpdateAllMenuAndToolberEnabled is called with true before and false after
            // ToolBarIconCntrl, bracketing the toolbar re-evaluation only when state was restored.
            if (true == bUpdateFlg)
            {
                UpdateAllMenuAndToolberEnabled(true);
            }

            // Undo is disabled once the manager has no more steps, while redo is enabled
            // unconditionally, even when getUndo returned null.
            if (!mUndoRedoManager.canUndo())
            {
                editMenuItem_undo.Enabled = false;
            }
            editMenuItem_redo.Enabled = true;

            ToolBarIconCntrl();

            if (true == bUpdateFlg)
            {
                UpdateAllMenuAndToolberEnabled(false);
            }

            Cursor.Current = Cursors.Default;

            // Both guard flags are lowered only after menus and toolbar are updated, so handlers
            // triggered during the restore still see them raised.
            mUndoRedoManager.InvalidUndo = false;

            // メニュー等から元に戻す操作した為、　CheckStateChangedが走った場合の動作の回避
            mExecUndoRedo = false;
        }

        /// <summary>
        /// 編集のやり直し
        /// </summary>
        private void Redo()
        {
            // 元に戻す操作の場合は「元に戻す」状態が解除されるとこ回避
            mUndoRedoManager.InvalidUndo = true;

            // メニュー等から元に戻す操作した為、　CheckStateChangedが走った場合の動作の回避
            mExecUndoRedo = true;

            // Redo mirrors Undo step for step, with getRedo and canRedo in place of their undo
            // counterparts.
            bool bUpdateFlg = false;

            Cursor.Current = Cursors.WaitCursor;

            // A null result from getRedo leaves bUpdateFlg false and skips the restore and the
            // enable bracket.
            byte[] undoRedoByte = mUndoRedoManager.getRedo();

            if (undoRedoByte != null)
            {
                bUpdateFlg = setUndoRedoStream(undoRedoByte);

                // GC.Collect はかなり時間を要する Notepad.exeでGC.Collect実行前に比べて２倍GC.Collect実行時間を要する
                GabageCollectExecute();
            }

            // As in Undo, the toolbar re-evaluation is bracketed by the true and false calls only
            // when a state was actually restored.
            if (true == bUpdateFlg)
            {
                UpdateAllMenuAndToolberEnabled(true);
            }

            // Redo is disabled when no further step exists, and undo is re-enabled unconditionally
            // afterwards.
            if (!mUndoRedoManager.canRedo())
            {
                editMenuItem_redo.Enabled = false;
            }

            editMenuItem_undo.Enabled = true;

            ToolBarIconCntrl();

            if (true == bUpdateFlg)
            {
                UpdateAllMenuAndToolberEnabled(false);
            }

            Cursor.Current = Cursors.Default;

            // Lowering InvalidUndo and mExecUndoRedo last keeps both guards active through the
            // menu and toolbar updates above.
            mUndoRedoManager.InvalidUndo = false;

            // メニュー等から元に戻す操作した為、　CheckStateChangedが走った場合の動作の回避
            mExecUndoRedo = false;
        }

        /// <summary>
        /// 回路図要素のコピー
        /// </summary>
        private void Copy()
        {
            // 回路図領域の回路図要素をユーザライブラリにコピーする
            mAllCircuit.CircuitPBCopy();
        }

        /// <summary>
        /// 回路図要素の貼り付け
        /// </summary>
        private void Paste()
        {
            // Viewポートに回路図要素を貼り付けおこなう
            mAllCircuit.CircuitPBPaste();
        }

        /// <summary>
        /// 回路図要素の挿入
        /// </summary>
        private void InsertPaste()
        {
            // Viewポートに回路図要素を挿入する
            mAllCircuit.CircuitPBAddAndPaste();
        }

        /// <summary>
        /// ユーザーライブラリの登録
        /// </summary>
        private void RegisterUserLibrary()
        {
            // リストアップされたユーザーライブラリを選択されている回路図要素から登録
            userLibraryViewUC.RegistUserLib();
        }

        /// <summary>
        /// ユーザーライブラリの削除
        /// </summary>
        private void DeleteUserlibrary()
        {
            // 選択されたユーザーライブラリを削除する
            userLibraryViewUC.DeleteUserLib();
        }

        /// <summary>
        /// ブロックの削除
        /// </summary>
        private void DeleteBlock()
        {
            // 選択されている回路図要素を削除する
            UnitsBaseUC unit = mDataMng.GetSelectedUnit();
            // A null selection makes the delete command a no-op instead of reaching RemoveUnit.
            if(unit != null){
                mAllCircuit.RemoveUnit(unit);
            }
        }

        /// <summary>
        /// ユーザーブロックの登録
        /// </summary>
        private void RegisterUserBlock()
        {
            // Like DeleteBlock, this acts only on the current selection and does nothing when no
            // unit is selected.
            UnitsBaseUC unit = mDataMng.GetSelectedUnit();
            if (unit != null)
            {
                // The selected unit is passed unchanged; whether its kind may be exported is
                // checked when the edit menu is refreshed, not here.
                mAllCircuit.RegisterUserBlock(unit);
            }
        }
    }
}
