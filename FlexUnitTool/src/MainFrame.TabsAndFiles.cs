/*
 * Manages the work-window tabs of the main form and the project file lifecycle. Tab titles act as
 * keys: the all-circuit title stands for the single overall diagram in mAllCircuit, and any other
 * title is looked up in mDataMng to find a counter unit whose detail diagram the tab shows. The
 * same title also keys each tab's zoom scale. Selecting, leaving and closing tabs moves scale and
 * focus between diagrams and closes open setting popups. Creating, clearing, opening and saving a
 * project rebuild the overall diagram and reset the detail-tab pool, undo history, watches and
 * image map in a fixed order.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Resources;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using FlexUnitTool;
using WeifenLuo.WinFormsUI.Docking;
using log4net.Config;
using log4net;
using log4net.Plugin;
using log4net.Appender;
using FlexPcbDataIO;


namespace FlexUnitTool {
    public partial class MainFrame : System.Windows.Forms.Form {

        /// <summary>
        /// Stores the current window state in mWindowState so that NormalizeForm can return to it.
        /// Calling NormalizeForm without an earlier MinimizeForm restores whatever mWindowState
        /// last held.
        /// </summary>
        private void MinimizeForm() {
            this.mWindowState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
            // Mono ではタスクバー表示の変更でハンドルが作り直され、子コントロールのハンドルも破棄される(図のデータが解放される)
            if (Type.GetType("Mono.Runtime") == null) {
                this.ShowInTaskbar = false;
            }
        }

        /// <summary>
        /// Shows the taskbar entry again and then restores the state saved by MinimizeForm, undoing
        /// its two steps in reverse order.
        /// </summary>
        private void NormalizeForm() {
            this.ShowInTaskbar = true;
            this.WindowState = this.mWindowState;
        }

        /// <summary>
        /// Before the selection leaves a tab, closes the popups owned by the diagram on
        /// c1DockingTab3's selected tab. For a counter detail diagram these are its two detector
        /// select boxes; for the overall diagram they are the SSI data-frame and user-address
        /// settings. A title that matches no unit closes nothing.
        /// </summary>
        private void UnselectTabPage(C1.Win.C1Command.C1DockingTab obj) {
            if (obj != null && obj.SelectedIndex != -1 && this.c1DockingTab3.TabPages[obj.SelectedIndex] != null) {
                if (this.c1DockingTab3.SelectedTab.Text != FlexUnitTool.Properties.Resources.AllCircuitTitleName) {
                    // 詳細図の場合
                    UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(this.c1DockingTab3.SelectedTab.Text);
                    if (unit != null) {
                        CounterDetailUC detailUC = ((CounterUnit)unit).DetailDiagram;
                        detailUC.InputSignalEvent_DetectorSelectBox_Close();
                        detailUC.LatchEvent_DetectorSelectBox_Close();
                    }
                }
                else {
                    // 全体図の場合
                    this.mAllCircuit.SSIUnit_DataFrameSetting_Close();
                    this.mAllCircuit.OutUnit_UserAddressSetting_Close();
                }
            }
        }

        /// <summary>
        /// Makes the newly selected tab's zoom scale current and moves keyboard focus to its
        /// diagram's picture box. InitScaleTimerParam runs before the switch. ChangeActiveTabScale
        /// then picks the scale stored under the tab's title, and the zoom combo box shows that
        /// scale.
        /// </summary>
        private void SelectTabPage(C1.Win.C1Command.C1DockingTab obj) {
            if (obj != null && obj.SelectedIndex != -1) {
                // タブ切り替え時のスケール値を設定
                InitScaleTimerParam();
                this.mDataMng.ChangeActiveTabScale(obj.TabPages[obj.SelectedIndex].Text);
                this.SetScalingComboBoxValueFixed(this.mDataMng.NowDispScaleInfo(obj.TabPages[obj.SelectedIndex]).nowScale);

                // アクティブとなったタブのピクチャボックスにフォーカスを移す
                // ※タブ切替え後でないとアクティブにならない。
                if (obj.TabPages[obj.SelectedIndex].Controls != null && 0 < obj.TabPages[obj.SelectedIndex].Controls.Count) {
                    // Only the first control whose runtime type name is AllCircuitUC or
                    // CounterDetailUC gets focus, and the loop stops there. Because matching uses
                    // the simple type name, a subclass of either control would not match.
                    foreach (System.Windows.Forms.Control temp in obj.TabPages[obj.SelectedIndex].Controls) {
                        string controlName = temp.GetType().Name;
                        if (controlName.Equals("AllCircuitUC")) {
                            AllCircuitUC allCircuitUC = temp as AllCircuitUC;
                            if (allCircuitUC == null) break;
                            allCircuitUC.GetPictBox.Select();
                            break;
                        }
                        else if (controlName.Equals("CounterDetailUC")) {
                            CounterDetailUC counterUC = temp as CounterDetailUC;
                            if (counterUC == null) break;
                            counterUC.GetPictBox.Select();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the same popups as UnselectTabPage, for a tab that is about to close. It first
        /// resets the scale timer state so that the closing tab's pending scale work is discarded.
        /// </summary>
        private void UnselectTabPageForTabClosing(C1.Win.C1Command.C1DockingTab obj) {
            if (obj != null && obj.SelectedIndex != -1) {
                // 閉じられるときのタブのスケースケール値を破棄する
                InitScaleTimerParam();

                if (this.c1DockingTab3.SelectedTab.Text != FlexUnitTool.Properties.Resources.AllCircuitTitleName) {
                    // 詳細図の場合
                    UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(this.c1DockingTab3.SelectedTab.Text);
                    if (unit != null) {
                        CounterDetailUC detailUC = ((CounterUnit)unit).DetailDiagram;
                        detailUC.InputSignalEvent_DetectorSelectBox_Close();
                        detailUC.LatchEvent_DetectorSelectBox_Close();
                    }
                }
                else {
                    // 全体図の場合
                    this.mAllCircuit.SSIUnit_DataFrameSetting_Close();
                    this.mAllCircuit.OutUnit_UserAddressSetting_Close();
                }
            }
        }

        /// <summary>
        /// After a tab has closed, the zoom tool bar and menu are disabled once no visible work
        /// window remains. The zoom combo box then takes the scale stored for whichever window the
        /// manager now reports as active. With no active window, the combo box keeps its last
        /// value.
        /// </summary>
        private void SelectTabPageForTabClosing(C1.Win.C1Command.C1DockingTab obj) {
            // ウインドウが無い場合は、ズームメニューを更新する
            if( 0 >= this.mWindowManager.VisibleWorkWindowList.Count ) {
                this.UpdateZoomToolBarEnable( false );
                this.UpdateZoomMenuIconCtrl();
            }

            // アクティベートウインドウのスケール情報
            WindowManager.IManagedWindow activeWindow = this.mWindowManager.ActiveWorkWindow;
            if (activeWindow != null) {
                this.mDataMng.ChangeActiveTabScale(activeWindow.Text);
                this.SetScalingComboBoxValueFixed(this.mDataMng.NowDispScaleInfo(activeWindow).nowScale);
            }
        }

        /// <summary>
        /// Registers scale info under the tab's title, the key later used by ChangeActiveTabScale
        /// and NowDispScaleInfo. Zooming is enabled because at least one work window now exists.
        /// </summary>
        private void AddTabPage(C1.Win.C1Command.C1DockingTabPage tabPage) {
            this.mDataMng.AddAllScaleInfo(tabPage.Text);
            this.UpdateZoomToolBarEnable(true);
            this.UpdateZoomMenuIconCtrl();
        }

        private void SetUnitsWindowFocus() {
            this.unitsTreeViewUC1.FocusUnitsTree();
        }

        private void SetUserLibraryWindowFcous() {
            this.userLibraryViewUC.FocusUserLibTree();
        }

        /// <summary>
        /// Brings the tab UI in line with the window the window manager considers active. It
        /// refreshes that window's diagram and registers and selects its tab, or it disables zoom
        /// when there is no active window. The image map and edit menu are rebuilt in both cases.
        /// </summary>
        private void UpdateWorkWindowByActiveWorkWindow() {
            WindowManager.IManagedWindow activeWindow = this.mWindowManager.ActiveWorkWindow;

            if (activeWindow != null) {
                // アクティブウインドウの回路図を最新の情報に更新する
                CircuitBaseUC circuitUC = this.GetDispTabUnitUC(activeWindow.Text);
                if (circuitUC != null)
                    circuitUC.Refresh();

                // デザインは出来たが、現在のアクティブが表示されていないので強制的に表示する
                this.AddTabPage(activeWindow as CustomDockingTabPage);
                this.SelectTabPage((activeWindow as CustomDockingTabPage).Parent as CustomDockingTab);

            }
            else {
                // アクティブウインドウが無い場合
                // ズームツールバー、ズームメニューを無効にする
                this.UpdateZoomToolBarEnable(false);
                this.UpdateZoomMenuIconCtrl();
            }

            // イメージマップを再生成し、スクロールを更新する
            this.CreateImageMap(false);

            this.UpdateEditMenuMode();
        }

        /// <summary>
        /// Copies the scroll position chosen in the image map onto the active diagram, then lets
        /// UpdateImageMapByScroll redraw from it. Nothing happens when there is no active window,
        /// or when a detail tab's title no longer resolves to a unit.
        /// </summary>
        private void UpdateImageMap() {
            if( this.mWindowManager.ActiveWorkWindow == null ) {
                return;
            }

            // アクティブウインドウがある場合はスクロール値を修正する
            Point scrollPoint = this.imageMapUC.GetMovementScrollPosition();
            // Only the target differs between the two branches: the overall diagram or the
            // counter's detail diagram gets the same point as its AutoScrollPosition.
            if( Properties.Resources.AllCircuitTitleName == this.mWindowManager.ActiveWorkWindow.Text ) {
                // 全体図の場合
                this.mAllCircuit.AutoScrollPosition = scrollPoint;
            }
            else {
                // 詳細図の場合
                UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(this.mWindowManager.ActiveWorkWindow.Text);
                if (unit != null) {
                    CounterDetailUC detailUC = ((CounterUnit)unit).DetailDiagram;
                    detailUC.AutoScrollPosition = scrollPoint;
                }
                else {
                    return;
                }
            }

            this.UpdateImageMapByScroll();
        }

        /// <summary>
        /// Accepts a drag only for a file drop whose first path ends with the project extension, is
        /// longer than that extension alone, and passes the dialog helper's path-length check.
        /// Every other case yields DragDropEffects.None, including any exception. Only names[0] is
        /// examined, so any further dropped files are ignored.
        /// </summary>
        private DragDropEffects GetDragDropEffectsForNavigation(IDataObject data) {
            DragDropEffects retEffects = DragDropEffects.None;

            try {
                if (data.GetDataPresent(DataFormats.FileDrop)) {
                    string[] names = (string[])data.GetData(DataFormats.FileDrop, false);
                    if (0 < names.Count()) {
                        // 拡張子
                        string fileExte = names[0].Substring(names[0].Length - ConstClass.SAVE_PROJECT_FILE_EXTENSION.Length, ConstClass.SAVE_PROJECT_FILE_EXTENSION.Length);
                        // ファイル名
                        string fileName = System.IO.Path.GetFileName(names[0]);


                        if (fileExte.Equals(ConstClass.SAVE_PROJECT_FILE_EXTENSION)) {
                            // 拡張子が".pic"は開く
                            if (fileName.Equals(fileExte)) {
                                // ファイル名が「.pic」の場合はNG（拡張子なしなので）
                                return retEffects;
                            }
                            if (!this.mDlg.CheckFilePathLength(names[0], false)) {
                                return retEffects;
                            }
                            retEffects = DragDropEffects.All;
                        }
                    }
                }
            }
            catch (Exception) {
                return retEffects;
            }

            return retEffects;
        }

        /// <summary>
        /// Opens the first dropped file. The extension and path checks are not repeated here, so
        /// the drop must already have been accepted through GetDragDropEffectsForNavigation.
        /// </summary>
        private void OpenProjectByDataObject(IDataObject data) {
            string[] names = (string[])data.GetData(DataFormats.FileDrop, false);
            if (0 < names.Count()) {
                // ドラッグの為アンドゥリドゥをクリアしない
                this.mUndoRedoManager.InvalidUndo = true;

                // ファイルを開く
                this.OpenProjectFile(names[0]);

                // アンドゥリドゥを有効にする
                this.mUndoRedoManager.InvalidUndo = false;
            }
        }

        private void DisplaySelectedUnitTab(UnitsBaseUC obj) {
            if (obj != null) {
                // タブ表示制御
                this.CounterTabView(obj, true);
            }
        }

        /// <summary>
        /// Maps a navigation tree node to a tab. A level-1 node with the all-circuit title opens
        /// the overall diagram. A level-2 node under the counter label opens the detail tab of the
        /// unit titled with the node's text. Nodes at any other level do nothing.
        /// </summary>
        private void DisplaySelectedUnitTabByTVNode(TreeNode node) {
            if( node.Level == 1 && node.Text == FlexUnitTool.Properties.Resources.AllCircuitTitleName ) {
                this.AllCircuitTabView();
            }
            else if( node.Level == 2 && node.Parent.Text == FlexUnitTool.Properties.Resources.NaviTVCounterLabel) {
                UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(node.Text);
                if (unit != null) {
                    // タブ表示制御
                    this.CounterTabView(unit, true);
                }
            }

        }

        /// <summary>
        /// Only counter units own a work window, found by their title. That window is closed first
        /// if it is visible and is then removed from the window manager. Selection state is
        /// refreshed on every call, including null or non-counter units, by sending a click
        /// notification with null sender and arguments.
        /// </summary>
        private void RemoveUnitTab(UnitsBaseUC unit) {
            if (unit != null && unit.MyKind == UnitsKind.Counter) {
                // カウンタユニットの場合
                CounterUnit counterUnit = unit as CounterUnit;
                if (counterUnit != null) {
                    WindowManager.IManagedWindow managedWindow = this.mWindowManager.GetWindow(counterUnit.TitleName);
                    if (managedWindow != null) {
                        if(!managedWindow.IsHidden) {
                            this.mWindowManager.Close(managedWindow);
                        }
                        this.mWindowManager.RemoveWindow(managedWindow);
                    }
                }
            }

            // カウント図が削除されたら選択情報を更新する
            UnitMouseClickNotify(null, null);
        }

        /// <summary>
        /// Closes every visible counter detail window, then rebuilds the pool of eight
        /// CustomDockingTabPage objects used for detail tabs. A window counts as a detail window
        /// when its first control is a CounterDetailUC.
        /// </summary>
        private void CounterDetailTabPageClear() {
            // 詳細図を表示しているタブを閉じる
            WindowManager.IManagedWindow activeWindowCopy = this.mWindowManager.ActiveWorkWindow;
            foreach(WindowManager.IManagedWindow window in this.mWindowManager.VisibleWorkWindowList) {
                CustomDockingTabPage tabPage = window as CustomDockingTabPage;
                if( tabPage != null && activeWindowCopy != window ) {
                    if(tabPage.Controls[0] is CounterDetailUC) {
                        this.mWindowManager.Close(window);
                    }
                }
            }

            // アクティベートウインドウを閉じる
            CustomDockingTabPage activeWindow = activeWindowCopy as CustomDockingTabPage;
            if( activeWindow != null ) {
                if (activeWindow.Controls[0] is CounterDetailUC) {
                    this.mWindowManager.Close(activeWindowCopy);
                }
            }

            /* タブ領域を解放して再度生成する */

            // タブ配列を解放する
            if (this.mCounterDetailTabPageArray == null) {
                this.mCounterDetailTabPageArray = new CustomDockingTabPage[8];
            }
            else {
                for (int i = 0; i < this.mCounterDetailTabPageArray.Length; i++) {
                    if (this.mCounterDetailTabPageArray[i] != null) {
                        this.mWindowManager.RemoveWindow(this.mCounterDetailTabPageArray[i]);
                        this.mCounterDetailTabPageArray[i].Dispose();
                        this.mCounterDetailTabPageArray[i] = null;
                    }
                }
            }

            // タブ配列を生成する
            for (int i = 0; i < this.mCounterDetailTabPageArray.Length; i++) {
                this.mCounterDetailTabPageArray[i] = new CustomDockingTabPage();
                this.mCounterDetailTabPageArray[i].Resize += new System.EventHandler(c1DockingTab3_Resize);
            }
        }

        /// <summary>
        /// Resolves the diagram control for the tab named by GetDispTab, using the title rules of
        /// the string overload below.
        /// </summary>
        private System.Windows.Forms.UserControl GetDispTabUnitUC() {
            string dispTabName = this.GetDispTab();

            return GetDispTabUnitUC(dispTabName);
        }

        /// <summary>
        /// Returns mAllCircuit for the all-circuit title, which may be null after ClearAllCircuit.
        /// Otherwise it returns the detail diagram of the counter unit with that title, or null
        /// when no unit has that title.
        /// </summary>
        private CircuitBaseUC GetDispTabUnitUC(string dispTabName) {
            if (Properties.Resources.AllCircuitTitleName == dispTabName) {
                return this.mAllCircuit;
            }
            else {
                UnitsBaseUC unitUC = this.mDataMng.GetUnitData4TitleName(dispTabName);
                if (unitUC != null) {
                    return ((CounterUnit)unitUC).DetailDiagram;
                }
            }

            return null;
        }

        /// <summary>
        /// Updates the copy and paste items, the tool bar and the navigation tree selection after a
        /// unit selection changes. It does nothing during monitoring, or while a tab other than the
        /// overall diagram is shown.
        /// </summary>
        private void SelectUnit(UnitsBaseUC obj) {
            if (this.NowMonitorMode != MonitorMode.None)
                return;

            // 表示されているタブが全体図の場合のみアクティブにする
            bool isAllCircuitSelected = this.IsSelectedAllCircuitTab();
            if (!isAllCircuitSelected) {
                return;
            }

            bool isSelect = false;

            if (obj != null) {
                isSelect = obj.Selected;
            }
            else {
                // With no unit given, the data manager decides whether any unit is selected.
                isSelect = this.mDataMng.IsUnitSelected();
            }

            // Copy needs a selection. Paste needs both copied data and a selection. Paste-add
            // needs copied data of a kind the data manager allows to be added, but no selection.
            editMenuItem_copy.Enabled = isSelect;
            // ペースト
            if (this.mDataMng.IsUnitCopied() && isSelect != false) {
                editMenuItem_paste.Enabled = true;
            }
            else {
                editMenuItem_paste.Enabled = false;
            }
            // ペースト追加
            if (this.mDataMng.IsUnitCopied() && this.mDataMng.IsPossibleKindAddAndPaste()) {
                editMenuItem_paste_add.Enabled = true;
            }
            else {
                editMenuItem_paste_add.Enabled = false;
            }

            this.ToolBarIconCntrl();

            // ツリービューの選択状態を更新する
            this.navigationTreeViewUC1.UpdateSelectNavigationTreeView();
        }

        /// <summary>
        /// Scrolls the overall diagram to the unit named by the node, but only when that diagram
        /// exists and its tab is not hidden. The unit is then selected whether or not it was
        /// scrolled to. An already selected unit is left alone, so SelectUnit is not called on it
        /// again.
        /// </summary>
        private void SelectUnitByTVNode(TreeNode node) {
            // 表示している場合は、ユニット選択までスクロールする
            if (this.mAllCircuit != null && !this.mAllCircuitTabPage.IsHidden) {
                this.mAllCircuit.CenterScroll(node.Text);
            }
            UnitsBaseUC obj = this.mDataMng.GetUnitData4TitleName(node.Text);
            if (obj != null) {
                if (!obj.Selected) {
                    obj.SelectUnit();
                }
            }
        }

        /// <summary>
        /// Builds the window title from the application name, an iQ-L marker in that mode, and
        /// either the edited file path or the no-project text when nothing has been saved. The path
        /// gets a read-only suffix when the project is read-only.
        /// </summary>
        private void SetFileNameToTitleBar() {
            string editFileName = ProjectManage.GetInstance().EditFileName;
            // Long paths keep their tail: Substring starts at Length - FILEPATH_LENGTH_MAX + 3,
            // and the three dots make up the rest, so the result is exactly FILEPATH_LENGTH_MAX
            // characters. Example with a limit of 20 and a 30-character path: it starts at index
            // 13, keeps the last 17 characters and prefixes the dots.
            if (editFileName.Length > FILEPATH_LENGTH_MAX) {
                editFileName = "..." + editFileName.Substring(editFileName.Length - FILEPATH_LENGTH_MAX + 3);
            }

            string appModeMsg = "";
            if (ApplicationMode.APP_MODE_IQ_L == this.mAppMode) {
                appModeMsg = " [iQ-L]";
            }
            if (ProjectManage.GetInstance().IsProjectSaved) {
                if (!ProjectManage.GetInstance().IsProjectReadOnly) {
                    this.Text = ConstClass.APPLICATION_NAME + appModeMsg + "   " + editFileName;
                }
                else {
                    this.Text = ConstClass.APPLICATION_NAME + appModeMsg + "   " + editFileName + " " + FlexUnitTool.Properties.Resources.TitleReadOnly;
                }
            }
            else {
                this.Text = ConstClass.APPLICATION_NAME + appModeMsg + "   " + FlexUnitTool.Properties.Resources.TitleBarNoProject;
            }

            // The navigation tree receives the full path, not the shortened one.
            this.navigationTreeViewUC1.ViewProjectName(ProjectManage.GetInstance().EditFileName);
        }

        /// <summary>
        /// Starts an empty project. Everything from the old one is torn down first: dialogs, detail
        /// tabs, scales, comments, logic analyzer data and the overall diagram. A new AllCircuitUC
        /// is then built for the current application mode and IO number, wired up, placed in its
        /// tab and shown. Pattern data and undo history are reset last. Comment display is switched
        /// on here, whereas ClearProject switches it off.
        /// </summary>
        private void CreateProject() {
            // ダイアログを全て閉じる
            this.VerifyFormClose(VERIFY_KIND.ALL);

            // カウンタ詳細図ページの初期化
            this.CounterDetailTabPageClear();

            //全ユニットを削除する
            this.mDataMng.initAllScaleValue();
            this.mDataMng.DeleteAllCommentParts();
            this.dispMenuItem_CommentDisp.Checked = true;
            this.mDataMng.InitialLogicAnalyzerData();

            // 全体図の初期化
            this.ClearAllCircuit();

            // 描画領域を休止する
            this.c1DockingTab3.SuspendLayout();
            this.mAllCircuitTabPage.SuspendLayout();

            // 全体図を作成してタブページに追加
            this.mAllCircuit = new AllCircuitUC(this.mAppMode, this.mIONumber);

            // イベントハンドラを登録する
            this.mAllCircuit.UnitRemove += new AllCircuitUC.UnitRemove_EventHandler(this.UnitRemoveNotify);
            this.mAllCircuit.UnitMouseDoubleClickNotify += new AllCircuitUC.Unit_MouseDoubleClick_EventHandler(UnitMouseDoubleClickNotify);
            this.mAllCircuit.UnitMouseClickNotify += new AllCircuitUC.Unit_MouseClick_EventHandler(UnitMouseClickNotify);
            this.mAllCircuit.CommentAddNotify += new CircuitBaseUC.CommentAdd_EventHandler(CommentAddNotify);
            this.mAllCircuit.CommentPasteNotify += new CircuitBaseUC.CommentPaste_EventHandler(CommentPasteNotify);
            this.mAllCircuit.CommentCreateNotify += new AllCircuitUC.CommentCreate_EventHandler(CommentCreateNotify);
            this.mAllCircuit.ScrollNotify += new EventHandler(CircuitUC_ScrollNotify);
            this.mAllCircuit.ImageMapRefreshRequestNotify += new EventHandler(ImagemapUCRefreshRequestNotify);
            // AddWatch passes watch requests raised on the diagram to the watch handler.
            this.mAllCircuit.AddWatch += new EventHandler<AddWatchEventArgs>(mWatchManager.WatchHandler.Unit_AddWatch);

            // ナビゲーションウインドウにハンドラを登録する
            this.navigationTreeViewUC1.UnitRemove += new NavigationTreeViewUC.UnitRemove_EventHandler(this.mAllCircuit.UnitRemoveNotify4Navigation);
            this.navigationTreeViewUC1.RegistUserBlockRequest += new NavigationTreeViewUC.RegistUserBlock_EventHandler(this.mAllCircuit.RegistUserBlockNotify4Navigation);
            this.navigationTreeViewUC1.UnitCopyRequest += new NavigationTreeViewUC.UnitCopyRequest_EventHandler(this.mAllCircuit.UnitCopyNotify4Navigation);
            this.navigationTreeViewUC1.UnitPasteRequest += new NavigationTreeViewUC.UnitPasteRequest_EventHandler(this.mAllCircuit.UnitPasteNotify4Navigation);

            // セキュリティ設定有効に設定
            this.mDataMng.SecurityEnable = true;
            this.projectMenuItem_Security_Enable.Checked = this.mDataMng.SecurityEnable;
            this.projectMenuItem_Security_Disable.Checked = !this.mDataMng.SecurityEnable;

            // イメージマップコントロールを休止状態とする
            this.imageMapUC.MapSupendFlg = true;

            // 一時的にDesignPanelの子コントロールとして登録する
            this.mDummy.Controls.Add(this.mAllCircuit);

            // 全体図のタブを生成、選択する
            this.mAllCircuitTabPage.Controls.Add(this.mAllCircuit);
            this.mAllCircuitTabPage.Kind = this.mDataMng.GetFormKind(this.mAllCircuit);
            // AddWindow registers the tab and RestoreWorkWindow clears its hidden state, which the
            // IsHidden check below then reads.
            this.mWindowManager.AddWindow(this.mAllCircuitTabPage);
            // 全体図の非表示を解除する
            this.mWindowManager.RestoreWorkWindow(this.mAllCircuitTabPage);

            this.mAllCircuitTabPage.ResumeLayout();
            this.c1DockingTab3.ResumeLayout();

            // イメージマップコントロールの休止状態を解除する
            this.imageMapUC.MapSupendFlg = false;

            // 非表示の場合は描画しない
            if (!this.mAllCircuitTabPage.IsHidden) {
                this.mAllCircuit.Refresh();
            }

            // The image map is rebuilt only after its suspension flag has been cleared.
            this.CreateImageMap(false);

            // パターンジェネレータデータを初期化する
            DataManage.GetInstance().ClearPatternGeneratorData();
        
            //アンドゥリドゥをクリアする
            this.mUndoRedoManager.Clear();
            editMenuItem_undo.Enabled = false;
            editMenuItem_redo.Enabled = false;

            this.ToolBarIconCntrl();
        }

        /// <summary>
        /// Tears down the current project without creating a new one. The try/finally takes the
        /// image map out of suspension even when closing dialogs or clearing the diagram throws.
        /// The image map, undo history, watches and docking windows are then reset and redrawn.
        /// </summary>
        private void ClearProject() {
            try {
                // イメージマップコントロールを休止状態とする
                this.imageMapUC.MapSupendFlg = true;

                // ダイアログを全て閉じる
                this.VerifyFormClose(VERIFY_KIND.ALL);

                // カウンタ詳細図ページの初期化
                this.CounterDetailTabPageClear();

                //全ユニットを削除する
                this.mDataMng.initAllScaleValue();
                this.mDataMng.DeleteAllCommentParts();
                this.dispMenuItem_CommentDisp.Checked = false;

                // 全体図の初期化
                this.ClearAllCircuit();
            }
            finally {
                // イメージマップコントロールの休止状態を解除する
                this.imageMapUC.MapSupendFlg = false;
            }

            CreateImageMap(false);

            //アンドゥリドゥをクリアする
            this.mUndoRedoManager.Clear();
            editMenuItem_undo.Enabled = false;
            editMenuItem_redo.Enabled = false;

            this.ToolBarIconCntrl();

            // ウォッチをクリアする
            this.mWatchManager.ChangeWatchState(WatchState.WatchStop);
            this.mWatchManager.ClearAllWatchWindows();
      
            this.dockingArea.Refresh();
            foreach (var floatWnd in this.dockingArea.FloatWindows) {
                floatWnd.Refresh();
            }
        }

        /// <summary>
        /// Dismantles the overall diagram in this order: window manager, containers, event
        /// handlers, disposal. The tab is closed and unregistered and both tab containers are
        /// emptied. The handlers added in CreateProject are detached, except AddWatch, and the
        /// control is disposed and the field set to null. When mAllCircuit is already null the
        /// method does nothing, so a second call returns at once.
        /// </summary>
        private void ClearAllCircuit() {
            if (this.mAllCircuit != null) {
                if (0 < this.mAllCircuitTabPage.Controls.Count) {
                    
                    this.mWindowManager.Close(this.mAllCircuitTabPage);
                    this.mWindowManager.RemoveWindow(this.mAllCircuitTabPage);
                    this.mAllCircuitTabPage.Controls.Clear();
                    this.mAllCircuitTabPage.Refresh();
                }

                if (0 < this.c1DockingTab3.Controls.Count) {
                    this.c1DockingTab3.Controls.Clear();
                    this.c1DockingTab3.Refresh();
                }

                // イベントハンドラを解除する
                this.mAllCircuit.UnitMouseDoubleClickNotify -= new AllCircuitUC.Unit_MouseDoubleClick_EventHandler(UnitMouseDoubleClickNotify);
                this.mAllCircuit.UnitMouseClickNotify -= new AllCircuitUC.Unit_MouseClick_EventHandler(UnitMouseClickNotify);
                this.mAllCircuit.UnitRemove -= new AllCircuitUC.UnitRemove_EventHandler(this.UnitRemoveNotify);
                this.mAllCircuit.CommentAddNotify -= new CircuitBaseUC.CommentAdd_EventHandler(CommentAddNotify);
                this.mAllCircuit.CommentPasteNotify -= new CircuitBaseUC.CommentPaste_EventHandler(CommentPasteNotify);
                this.mAllCircuit.CommentCreateNotify -= new AllCircuitUC.CommentCreate_EventHandler(CommentCreateNotify);
                this.mAllCircuit.ScrollNotify -= new EventHandler(CircuitUC_ScrollNotify);
                this.mAllCircuit.ImageMapRefreshRequestNotify -= new EventHandler(ImagemapUCRefreshRequestNotify);


                // ナビゲーションウインドウのハンドラを解除する
                this.navigationTreeViewUC1.UnitRemove -= new NavigationTreeViewUC.UnitRemove_EventHandler(this.mAllCircuit.UnitRemoveNotify4Navigation);
                this.navigationTreeViewUC1.RegistUserBlockRequest -= new NavigationTreeViewUC.RegistUserBlock_EventHandler(this.mAllCircuit.RegistUserBlockNotify4Navigation);
                this.navigationTreeViewUC1.UnitCopyRequest -= new NavigationTreeViewUC.UnitCopyRequest_EventHandler(this.mAllCircuit.UnitCopyNotify4Navigation);
                this.navigationTreeViewUC1.UnitPasteRequest -= new NavigationTreeViewUC.UnitPasteRequest_EventHandler(this.mAllCircuit.UnitPasteNotify4Navigation);

                this.mAllCircuit.Dispose();
                this.mAllCircuit = null;
                this.navigationTreeViewUC1.AllClearNavigationTreeView();
                this.navigationWinBase.Refresh();
            }
        }

        /// <summary>
        /// Asks whether to save the edited project. Returns true when the caller must abandon its
        /// action: on Cancel, when a save dialog or the save-as prompt is declined, or when writing
        /// fails. Choosing No returns false without saving, as does a successful write.
        /// </summary>
        private bool SaveProjectFile() {
            bool ret = false;
            DialogResult result = DialogResult.OK;
            
            // 保存確認ダイアログを表示する
            result = MessageBox.Show(FlexUnitTool.Properties.Resources.IsSaveDlgText, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            switch (result) {
                case DialogResult.Yes: {
                    // 保存が選択された
                    if (ProjectManage.GetInstance().IsProjectSaved && !ProjectManage.GetInstance().IsProjectReadOnly) {
                        // 保存済みで読取専用でない場合はそのまま上書き保存する
                        bool bRet = WriteProjectFile(ProjectManage.GetInstance().EditFileName);
                        if (!bRet) {
                            ret = true;
                        }
                        break;
                    }

                    // A saved but read-only project is not overwritten here. The user must agree
                    // to choose another name, and declining counts as cancel.
                    if (ProjectManage.GetInstance().IsProjectSaved) {
                        // 読取専用でファイル保存の場合は別名で保存かを確認
                        result = MessageBox.Show(this, FlexUnitTool.Properties.Resources.ProjectSaveReadOnly, ConstClass.APPLICATION_NAME, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (DialogResult.Yes == result) {
                            // 別名をつけて保存する
                            string outPath = string.Empty;
                            result = this.mDlg.ShowSaveDialog(FlexUnitTool.Properties.Resources.SaveDlgTitle, ConstClass.PROJECT_FILE_EXTENSION, ProjectManage.GetInstance().EditFileName, ref outPath);
                            if (DialogResult.OK == result) {
                                bool bRet = WriteProjectFile(outPath);
                                if (!bRet) {
                                    ret = true;
                                }
                            }
                            else {
                                ret = true;
                            }
                        }
                        else {
                            ret = true;
                        }
                    }
                    else {
                        // A never-saved project goes straight to the save dialog, prefilled with
                        // the current edit name.
                        bool bRet;
                        // 一度も保存されていないので名前をつけて保存する
                        string outPath = string.Empty;
                        result = this.mDlg.ShowSaveDialog(FlexUnitTool.Properties.Resources.SaveDlgTitle, ConstClass.PROJECT_FILE_EXTENSION, ProjectManage.GetInstance().EditFileName, ref outPath);
                        if (DialogResult.OK == result) {
                            bRet = WriteProjectFile(outPath);
                            if (!bRet) {
                                ret = true;
                            }
                        }
                        else {
                            ret = true;
                        }
                    }
                }
                break;

                case DialogResult.No:
                    // 保存なしの場合は何もしない
                    break;

                case DialogResult.Cancel:
                    ret = true;
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Replaces the current project with the file at fileName. When unsaved edits exist the
        /// save prompt runs first, and a true result stops everything. Otherwise the old project is
        /// cleared in the UI and in ProjectManage before reading. A failed read therefore leaves an
        /// empty project and moves the application to its initial state, while success moves it to
        /// project editing. The title bar is updated either way.
        /// </summary>
        private void OpenProjectFile(string fileName) {
            bool bCancel = false;

            // 編集中の場合は保存確認ダイアログを表示する
            if (ProjectManage.GetInstance().IsProjectEdited) {
                bCancel = this.SaveProjectFile();
            }

            // キャンセルの場合は何もしない
            if (!bCancel) {
                // 編集データをクリアする
                this.ClearProject();
                ProjectManage.GetInstance().Clear();

                bool bRet = this.ReadProjectFile(fileName);
                if (bRet) {
                    this.AppModeChgRequest(ApplicationState.STATE_EDIT_PROJECT);
                }
                else {
                    this.AppModeChgRequest(ApplicationState.STATE_INIT);
                }

                this.SetFileNameToTitleBar();
            }

        }

        /// <summary>
        /// Loads a project file and rebuilds the editor from it in a fixed order: IO number, window
        /// layout, units, logic analyzer data, comments, then watches. Returns false for a missing
        /// file (after a message box), a read that ProjectManage refuses, or any exception, which
        /// is only logged. Cursor, undo history and tool bar are reset in finally whatever the
        /// outcome.
        /// </summary>
        private bool ReadProjectFile(string fileName) {
            bool bRet = false;
            if (File.Exists(fileName)) {
                // カーソルを休止状態とする
                Cursor savedCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;
                try {
                    PrjFileStruct_OverAll prjFileData;
                    WindowInfo windowData;
                    SsiEncoderInfo ssiEncoderData;
                    CompareInfo compareData;
                    PatternDataInfo patternData;
                    StartIoDataInfo startIoData;
                    LogicAnalyzerDataInfo logicAnalyzerInfo;
                    CommentInfo comInfo;
                    SerializableData serializeData = null;

                    ProjectManage prjMng = ProjectManage.GetInstance();

                    // プロジェクトファイルを読み込む
                    if (prjMng.ReadProjectFile(fileName, CHECK_READONLY.CHECK, out prjFileData, out windowData, out ssiEncoderData, out compareData, out patternData, out startIoData, out logicAnalyzerInfo, out comInfo, out serializeData)) {
                        // 起動時IO番号を取得
                        string strIONumber = startIoData.StartIoNumber.ToString("X4");
                        strIONumber = IONumberCheckUtility.TryParseStrToIONumber(strIONumber);
                        this.mStrIONumber = strIONumber;
                        this.mIONumber = Int32.Parse(strIONumber, System.Globalization.NumberStyles.HexNumber);
                        // 起動時IO番号（アプリ起動時の引数）を表示
                        this.mDataMng.StartupArgs[0] = strIONumber;
                        toolStripStatusLabel2.Text = FlexUnitTool.Properties.Resources.StartIONumber_StatusBar + ":" + mStrIONumber;


                        // ウインドウ情報を復元する
                        this.mWindowManager.RestoreWorkWindowInfo(windowData);

                        // ユニット情報を復元する
                        DeploymentUnitsData(DiagramArrangeMode.PROJECT, prjFileData, ssiEncoderData, compareData, patternData);

                        //ロジックアナライザーデータを設定する
                        DataManage.GetInstance().SetLogicAnalyzer_ForProjectFormat(logicAnalyzerInfo);

                        // コメント情報を設定する
                        this.DeploymentComment(comInfo);

                        // ウォッチ情報を復元する
                        if (serializeData != null && serializeData.WatchData != null) {
                            this.mWatchManager.DeployWatchData(serializeData.WatchData);
                        }

                        // 読み込んだ情報は編集されていない
                        prjMng.IsProjectEdited = false;
                        bRet = true;

                        // スクロールバー情報も更新する
                        this.CreateImageMap(false);
                    }
                    else {
                        this.Cursor = savedCursor;
                        bRet = false;
                    }
                }
                catch (Exception ex) {
                    bRet = false;
                    // 読込失敗時はLog出力させる
                    Logger.Warn(ex.Message);
                }
                finally {
                    this.Cursor = savedCursor;
                    //アンドゥリドゥをクリアする
                    this.mUndoRedoManager.Clear();
                    editMenuItem_undo.Enabled = false;
                    editMenuItem_redo.Enabled = false;

                    this.ToolBarIconCntrl();
                }
            }
            else {
                MessageBox.Show(FlexUnitTool.Properties.Resources.InptFileOpenErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// Saves the project to fileName. It shows an error message and returns false in three
        /// cases: the comment data fails ChkEditingDataForComment, fileName is the path of the
        /// loaded read-only project, or ProjectManage fails to write. With no overall diagram
        /// nothing is written and true is returned.
        /// </summary>
        private bool WriteProjectFile(string fileName) {
            bool bRet = this.ChkEditingDataForComment();
            if( bRet ) {
                // 編集済みで読み取り専用なら同じパスは保存を行わない
                if (ProjectManage.GetInstance().IsProjectSaved && ProjectManage.GetInstance().IsProjectReadOnly && ProjectManage.GetInstance().EditFileName.Equals(fileName)) {
                    bRet = false;
                }
            }
            if (!bRet) {
                MessageBox.Show(FlexUnitTool.Properties.Resources.InputFileSaveErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            Cursor savedCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;


            if (this.mAllCircuit != null) {
                // 編集情報をファイルに出力する
                ProjectManage prjMng = ProjectManage.GetInstance();
                SerializableData serializeData = this.PackingSerializableData();

                // On failure the cursor is restored before the error message, so the wait cursor
                // does not stay up while the dialog is shown.
                bRet = prjMng.WriteProjectFile(fileName, serializeData);
                if (!bRet) {
                    this.Cursor = savedCursor;
                    MessageBox.Show(FlexUnitTool.Properties.Resources.InputFileSaveErr, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            this.Cursor = savedCursor;

            return true;
        }

        /// <summary>
        /// Combines the watch data with ProjectManage's ExtensionDataObject. In data contract
        /// serialization, that object holds members read from a file that map to no property, so
        /// writing it back keeps those members in the saved file.
        /// </summary>
        private SerializableData PackingSerializableData() {
            SerializableData retData = null;

            // ウォッチ情報を取得
            SerializableWatchData watchData = this.mWatchManager.CreateWatchData();
            // その他情報を取得
            ExtensionDataObject extensionData = ProjectManage.GetInstance().ExtensionData;

            retData = new SerializableData(watchData, extensionData);

            return retData;
        }
    }
}
