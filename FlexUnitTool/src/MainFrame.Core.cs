/*
 * Builds and drives the tool's main window: the argument constructor stores the first startup
 * argument, creates the all-circuit tab page, registers the fixed docking windows with the shared
 * WindowManager, hooks tree view, data manager and monitor events, and prepares menus and the undo
 * manager. Loaded project data flows through DeploymentUnitsData and DeploymentComment into the
 * all-circuit diagram and the counter detail diagrams. Counter tabs are created on first display,
 * keyed by the counter's title, and restored, closed or printed through the same WindowManager.
 * Edits are bracketed by a setUndo snapshot taken before the change and a setRedo snapshot taken
 * after it, both held by one UndoRedoManager.
 */
namespace FlexUnitTool {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using System.Resources;
	using System.Text;
	using System.Media;
	using System.Globalization;
	using System.Runtime.InteropServices;
	using System.Diagnostics;
	using C1.Win.C1FlexGrid;
	using C1.Win.C1Command;
	using FlexUnitTool.Properties;
	using System.Security.Permissions;
	using WeifenLuo.WinFormsUI.Docking;
	using C1.Win.C1FlexGrid.Util;
	using Microsoft.VisualBasic.CompilerServices;

	#region フォーム
	public partial class MainFrame : Form {
		/// <summary>
		/// Holds the first non-empty startup argument; it stays empty when no argument is given,
		/// and any further arguments are ignored.
		/// </summary>
		private string mStrIONumber = "";
		/// <summary>
		/// Starts as APP_MODE_NONE; the argument constructor sets it to APP_MODE_IQ_R before the
		/// IsGPPW3 check reads it.
		/// </summary>
		private ApplicationMode mAppMode = ApplicationMode.APP_MODE_NONE;
		/// <summary>
		/// Read-only view of mExecUndoRedo, which the constructor resets to false.
		/// </summary>
		public bool ExecUndoRedo {
			get {
				return mExecUndoRedo;
			}
		}
		private string m_ScaleTargetDispTitle = string.Empty;
		private List<bool> mMenuAndToolEnabledList = new List<bool>();
		/// <summary>
		/// Plain holder control that is added to the form last; CounterTabView places each new
		/// counter detail control here before moving it into its tab page.
		/// </summary>
		private Control mDummy = new Control();
		//---------------------------------------------------------------------
		// コンストラクタ 
		//---------------------------------------------------------------------
		private MainFrame() {
			this.InitializeComponent();
		}

		//---------------------------------------------------------------------
		// コンストラクタ 
		//   引数付き
		//---------------------------------------------------------------------
		public MainFrame(string[] args) {
			// Logs every argument with its index, so a first argument of 5 is written as "
			// Args[0] : (5)".
			if (args != null) {
				for (int i = 0; i < args.Length; i++) {
					Logger.Info("  Args[" + i + "] : " + "(" + args[i] + ")");
				}
			}

			if ((args.Length > 0) && (!string.IsNullOrEmpty(args[0]))) {
				// ※２つ目以降指定されている場合は何もしない
				this.mStrIONumber = args[0];
			}

			// The mode is fixed here, before InitializeComponent, so the later IsGPPW3 test sees
			// IQ_R.
			mAppMode = ApplicationMode.APP_MODE_IQ_R;

			this.InitializeComponent();

			this.Icon = ResourcesImage.GD2MainFrm_R;

			// Reads the menu strip background image from this form's own resources.
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MainFrame));
			this.menuStrip1.BackgroundImage = (Image)resources.GetObject("menuStrip_Background.Image");
			this.c1CommandDock1.BackColor = ConstClass.ColorTypeR.TOOL_BACKGROUND;
			this.flowLayoutPanel.BackColor = ConstClass.ColorTypeR.TOOL_BACKGROUND;
			this.c1ToolBar1.BackColor = ConstClass.ColorTypeR.TOOL_BACKGROUND;

			// When the mode counts as GPPW3, the language switch item is taken out of the display
			// menu rather than just hidden.
			if (CommonClass.IsGPPW3(mAppMode)) {
				this.dispMenuItem.DropDownItems.Remove(this.dispMenuItem_ChgLang);
			}

			this.navigationTreeViewUC1.ParentMainForm = this;
			this.unitsTreeViewUC1.ParentMainForm = this;

			// ユーザライブラリタブのUCを設定
			this.userLibraryViewUC.ParentMainForm = this;
			// mUserLibrary points at the same control as the tab, so the UserLibrary property
			// returns that control.
			this.mUserLibrary = this.userLibraryViewUC;

			//-----------------------------------------
			//イベントハンドラの追加
			//-----------------------------------------
			this.navigationTreeViewUC1.NaviTVMouseDoubleClickNotify += new NavigationTreeViewUC.NaviTV_MouseDoubleClick_EventHandler(this.NavigationTVMouseDoubleClickNotify);
			this.navigationTreeViewUC1.NaviAfterSelectNotify += new NavigationTreeViewUC.TreeViewEventHandler(this.NavigationTVAfterSelectNotify);
			this.c1DockingTab3.SelectedTabChanged += new EventHandler(this.c1DockingTab3_SelectedTabChanged);

			// The all-circuit page is built in code; its caption is the resource title that the
			// tab lookups later compare against, and its Resize goes to c1DockingTab3_Resize.
			this.mAllCircuitTabPage = new CustomDockingTabPage();
			this.mAllCircuitTabPage.CaptionVisible = true;
			this.mAllCircuitTabPage.Location = new Point(1, 23);
			this.mAllCircuitTabPage.Name = "AllCircuitDockingTabPage";
			this.mAllCircuitTabPage.Size = new Size(656, 887);
			this.mAllCircuitTabPage.TabIndex = 0;
			this.mAllCircuitTabPage.Text = Properties.Resources.AllCircuitTitleName;
			this.mAllCircuitTabPage.ToolTipText = Properties.Resources.AllCircuitTitleName;
			this.mAllCircuitTabPage.Resize += new EventHandler(this.c1DockingTab3_Resize);

			// Eight slots indexed by a counter's MyAD; the array starts with null entries, and
			// CounterTabView expects the slot for a counter's MyAD to hold a page before that
			// counter is first shown.
			this.mCounterDetailTabPageArray = new CustomDockingTabPage[8];

			this.imageMapUC.ImageMapClickNotify += new ImageMapUC.Image_MouseClick_EventHandler(this.imageMapUC_ImageMapClickNotify);
			// Both managers are singletons shared with the rest of the program; the startup
			// arguments are handed on to the data manager.
			this.mDataMng = DataManage.GetInstance();
			this.mDataMng.StartupArgs = args;
			this.mDataMng.OnRequestWatchState += this.DataManage_OnRequestWatchState;

			// Only the fixed windows are registered here; counter detail pages are added to the
			// manager on demand in CounterTabView.
			this.mWindowManager = WindowManager.GetInstance();
			this.mWindowManager.MainFrame = this;
			this.mWindowManager.AddWindow(this.navigationWinBase);
			this.mWindowManager.AddWindow(this.unitWinBase);
			this.mWindowManager.AddWindow(this.imageMapWinBase);
			this.mWindowManager.AddWindow(this.watchDockContent1);
			this.mWindowManager.AddWindow(this.watchDockContent2);
			this.mWindowManager.AddWindow(this.watchDockContent3);
			this.mWindowManager.AddWindow(this.watchDockContent4);
			this.mWindowManager.DockContextMenuShow += new EventHandler(this.windowManager_DockContextMenuShow);
			this.mWindowManager.WorkWindowDocking += new EventHandler(this.windowManager_WorkWindowDocking);
			this.mWindowManager.WorkWindowRestore += new WindowManager.WorkWindowRestoreEventHandler(this.windowManager_WorkWindowRestore);
			this.mWindowManager.WorkWindowValidate += new CancelEventHandler(this.windowManager_WorkWindowValidate);
			this.mWindowManager.ActiveWorkWindowChange += new EventHandler(this.windowManager_ActiveWorkWindowChange);
			this.mDlg = new CmnDlg();
			SetFontConfig();
			//メニューバー・ツールバー状態の初期化
			this.SetMenuText();
			this.toolStripStatusLabel1.Text = "";
			this.toolStripStatusLabel2.Text = "";
			UpdateMenuBarStateInit();
			// Stops Windows from swapping an unresponsive window for a ghost copy, so this form
			// keeps its own window during long operations.
			Win32API.DisableProcessWindowsGhosting();
			SetParameterInfoFromRegistryToAPL();
			//最小サイズ制限
			Size titlebarAndMenubar = new Size(159, 0);
			Size borders = SystemInformation.FrameBorderSize + SystemInformation.FrameBorderSize;
			this.MinimumSize = titlebarAndMenubar + borders;

			//ユーザ操作編集抑制のフラッグ初期化
			this.mUndoRedoManager = new UndoRedoManager();
			this.mExecUndoRedo = false;
			UpdateMenuBarStateInit();

			// The monitor process is created with this form as its owner, and its errors are
			// routed through MonitorError to ProcessMonitorError.
			this.mDataTrans = new DataTransClass();
			this.mDataTrans.CreateMonitorProc(this);
			this.mDataTrans.MonitorErrorEvent += new MonitorErrorEventHandler(this.MonitorError);

			InitializeWatchFunction();

			this.Controls.Add(mDummy);
		}

		/// <summary>
		/// Shift+F10 is always reported as handled so the base class never sees it; F4 is blocked
		/// while not in ON_LINE mode.
		/// </summary>
		[SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.UnmanagedCode)]
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			if ((keyData & Keys.Shift) == Keys.Shift) {
				if ((keyData & Keys.KeyCode) == Keys.F10) {
					return true;
				}
			}

			#region 回数判定中はメニューのキー操作を禁止する
			// Only the KeyCode bits are compared, so F4 is swallowed with any modifier held.
			if (MonitorMode.ON_LINE != this.mMonitorMode) {
				if ((keyData & Keys.KeyCode) == Keys.F4) {
					return true;
				}
			}
			#endregion
			return base.ProcessCmdKey(ref msg, keyData);

		}

		/// <summary>
		/// Converts the screen cursor position into all-circuit client coordinates and checks it
		/// against the client rectangle; returns false when no all-circuit diagram exists.
		/// </summary>
		public bool IsDropControl() {
			bool ret = false;
			if (this.mAllCircuit != null) {
				Point cp = Cursor.Position;     // プライマリスクリーンに対してのカーソル位置
				Rectangle rect = this.mAllCircuit.ClientRectangle;
				Point p = this.mAllCircuit.PointToClient(cp);
				ret = rect.Contains(p);
			}
			return ret;
		}

		public void SetDropHiLightDisable() {
			if (this.mAllCircuit != null) {
				// Setting the next layer number to -1 removes the drop highlight, and RefreshPB
				// repaints it.
				this.mAllCircuit.NextArrangeLayerNo = -1;
				this.mAllCircuit.RefreshPB();
			}
		}

		public void EnableNavigationWindow(bool enable) {
			this.navigationTreeViewUC1.Enabled = enable;
		}

		public void EnableUnitsTreeView(bool enable) {
			this.unitsTreeViewUC1.Enabled = enable;
		}

		public void EnableUserLibTreeView(bool enable) {
			this.userLibraryViewUC.Enabled = enable;
		}

		public MonitorMode NowMonitorMode {
			get { return mMonitorMode; }
		}

		public int IONumber {
			get { return mIONumber; }
		}

		public TransMode NowTransMode {
			get { return mNowTransMode; }
			set { mNowTransMode = value; }
		}

		public ApplicationState AppState {
			get { return mAppState; }
		}

		public AllCircuitUC AllCircuit {
			get { return mAllCircuit; }
		}

		public UserLibraryViewUC UserLibrary {
			get { return mUserLibrary; }
		}

		public bool UnitDragEnable {
			get { return mUnitDragEnable; }
			set { mUnitDragEnable = value; }
		}

		public bool UserLibDragEnable {
			get { return mUserLibDragEnable; }
			set { mUserLibDragEnable = value; }
		}

		public UnitsBaseUC DispSettingUnit {
			get { return mDispSettingUnit; }
			set { mDispSettingUnit = value; }
		}
		public Button DispSettingBtn {
			get { return mDispSettingBtn; }
			set { mDispSettingBtn = value; }
		}

		/// <summary>
		/// ナビゲーションツリーにカウンタのノードを追加する
		/// </summary>
		/// <param name="cu"></param>
		public void NaviTVAddCounterNode(CounterUnit cu) {
			// The node is named by the counter's TitleName; NaviTVRemoveCounterNode must be given
			// the same title to remove it.
			this.navigationTreeViewUC1.AddNavigationTreeView(cu.TitleName);
		}

		/// <summary>
		/// ナビゲーションツリーからカウンタのノードを削除する
		/// </summary>
		/// <param name="titleName"></param>
		public void NaviTVRemoveCounterNode(String titleName) {
			this.navigationTreeViewUC1.RemoveNavigationTreeView(titleName);
		}

		/// <summary>
		/// プロジェクトデータ配置
		/// </summary>
		/// <param name="prjData"></param>
		public void DeploymentUnitsData(DiagramArrangeMode arrangeMode, PrjFileStruct_OverAll prjData, SsiEncoderInfo ssiData, CompareInfo compData, PatternDataInfo patternData) {
			// The panel stays disabled and the image map suspended for the whole load; the finally
			// block undoes both even when a step throws, and the exception is logged and rethrown
			// unchanged.
			try {
				this.flowLayoutPanel.Enabled = false;

				//プロジェクト作成 
				CreateProject();
				if (this.imageMapUC != null) {
					this.imageMapUC.MapSupendFlg = true;
				}

				this.navigationTreeViewUC1.CreateNavigationTreeView(ProjectManage.GetInstance().EditFileName);

				//プロジェクトデータ配置
				if (this.mAllCircuit != null) {
					// The pattern generator data is set before the units are arranged, and both
					// are skipped when no all-circuit diagram exists.
					PatternGenerator.SetPatternGeneratorData(patternData.pattern);
					this.mAllCircuit.UnitsArrange(arrangeMode, prjData.prjData, ssiData, compData);
				}

				//セキュリティ情報
				if ((prjData.addInfoSecurity.addId == 1) &&
					((prjData.addInfoSecurity.enable[0] == (byte)'0') ||
					(prjData.addInfoSecurity.enable[0] == (byte)'1'))
					) {
					mDataMng.SecurityEnable = prjData.addInfoSecurity.enable[0] == (byte)'1';
					projectMenuItem_Security_Enable.Checked = mDataMng.SecurityEnable;
					projectMenuItem_Security_Disable.Checked = !mDataMng.SecurityEnable;
				} else {
					mDataMng.SecurityEnable = false;
					projectMenuItem_Security_Enable.Checked = mDataMng.SecurityEnable;
					projectMenuItem_Security_Disable.Checked = !mDataMng.SecurityEnable;
				}

				//状態遷移
				AppModeChgRequest(ApplicationState.STATE_EDIT_PROJECT);

			} catch (System.Exception e) {
				Logger.Warn(e.Message);
				throw;
			} finally {
				if (this.imageMapUC != null) {
					this.imageMapUC.MapSupendFlg = false;
				}
				this.flowLayoutPanel.Enabled = true;
			}
		}

		/// <summary>
		/// プロジェクトコメント配置
		/// </summary>
		/// <param name="commentInfo"></param>
		public void DeploymentComment(CommentInfo commentInfo) {
			// A null list returns at once, leaving the comment display menu and visibility
			// untouched.
			if (commentInfo.commentList == null) {
				return;
			}
			//-----------------------------------------
			//プロジェクトコメント配置
			//-----------------------------------------
			List<CounterUnit> counterUnitList = mDataMng.GetAllCounterUnit();
			CommentPartsUC cmblk;
			// Each comment is hidden, then added to the all-circuit diagram or to every counter
			// whose form kind matches its parent kind; a comment matching no counter is not added
			// anywhere.
			foreach (CommentInfoData commentData in commentInfo.commentList) {
				cmblk = mDataMng.ConvertCommentInfoStruct(commentData);
				cmblk.Visible = false;

				if (FormKind.AllCircuit == cmblk.ParentKind) {
					if (mAllCircuit != null) {
						AddComment(this.mAllCircuit, cmblk, false);
					}
				} else {
					if (counterUnitList != null) {
						foreach (CounterUnit cu in counterUnitList) {
							if (cmblk.ParentKind == mDataMng.GetFormKind(cu)) {
								AddComment(cu.DetailDiagram, cmblk, false);
							}
						}
					}
				}
			}
			//-----------------------------------------
			//プロジェクトコメント表示状態反映
			//-----------------------------------------
			bool visibleFg = Convert.ToBoolean(commentInfo.header.visibleFg);
			this.dispMenuItem_CommentDisp.Checked = visibleFg;
			UpdateCommentVisible(visibleFg);
		}

		#region ソフト終了処理

		/// <summary>
		/// Refreshes the process data so the virtual memory size is current, and collects only
		/// above the fixed threshold; the second Collect picks up objects released by the
		/// finalizers that ran in between.
		/// </summary>
		public static void GabageCollectExecute()
		{
			Process p = Process.GetCurrentProcess();
			p.Refresh();
			long mem = p.VirtualMemorySize64;

			if (mem > 0x3E800000) {
				System.GC.Collect();

				System.GC.WaitForPendingFinalizers();
				System.GC.Collect();
			}
		}
		#endregion

		#region メッセージボックス処理
		public static DialogResult msgboxshow(string message, string title, MessageBoxButtons button, MessageBoxIcon icon) {
			return MessageBox.Show(message, title, button, icon);
		}
		/// <summary>
		/// Shows the shared static error message when it is non-empty; otherwise it beeps only if
		/// beepFlag is true. The message is not cleared here.
		/// </summary>
		public static void ErrorMsgboxShow(bool beepFlag = false) {
			if (mInputErrorMsg.Length > 0) {
				MessageBox.Show(mInputErrorMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			} else {
				if (beepFlag) {
					//アラーム開始
					System.Media.SystemSounds.Beep.Play();
				}
			}
		}
		#endregion


		#region 制御メソッド
		
		/// <summary>
		/// WM_SETREDRAW with 0 stops the control from painting; calls must be paired with
		/// EndControlUpdate or the control stays frozen.
		/// </summary>
		public static void BeginControlUpdate(Control control) {
			SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
		}
		public static void EndControlUpdate(Control control) {
			// Re-enabling redraw does not repaint by itself, so Invalidate forces the pending
			// paint.
			SendMessage(new HandleRef(control, control.Handle), WM_SETREDRAW, new IntPtr(1), IntPtr.Zero);
			control.Invalidate();
		}
		#endregion 制御メソッド

		public void UnitRequestMenuChanges() {
			// Skips the menu update once the form has been disposed.
			if (!this.IsDisposed) {
				this.UnitRequestMenuChange(false);
			}
		}

		#region Undo/Redo
		/// <summary>
		/// The value-comparing overloads take a snapshot only when the value really changed, so
		/// setting 3 over 3 returns false and records nothing.
		/// </summary>
		public bool setUndo(uint oldValue, uint newValue, string name = "", ushort firstAddress = 0, string blockName = "") {
			bool ret = false;
			if (oldValue != newValue) {
				ret = setUndo(name, firstAddress, blockName);
			}
			return ret;
		}

		public bool setUndo(string oldValue, string newValue, string name = "", ushort firstAddress = 0, string blockName = "") {
			bool ret = false;
			if (oldValue != newValue) {
				ret = setUndo(name, firstAddress, blockName);
			}
			return ret;
		}
		public bool setUndo(string oldValue, string newValue, int commentID) {
			bool ret = false;
			if (oldValue != newValue) {
				ret = setUndo(commentID);
			}
			return ret;
		}
		/// <summary>
		/// Comment edits are snapshotted with an empty control name and zero address, identified
		/// only by commentID.
		/// </summary>
		public bool setUndo(int commentID) {
			return setUndo("", 0, "", commentID);
		}

		/// <summary>
		/// A snapshot is taken only when undo is not invalidated and no undo is already pending, so
		/// nested setUndo calls keep the first, outermost state.
		/// </summary>
		public bool setUndo(string name = "", ushort firstAddress = 0, string blockName = "", int commentID = 0) {
			bool ret = false;
			if (!(this.mUndoRedoManager.InvalidUndo || this.mUndoRedoManager.settedUndo())) {
				byte[] streamData = getUndoRedoStream(name, firstAddress, blockName, commentID);
				ret = this.mUndoRedoManager.setUndo(streamData, name, firstAddress, blockName, commentID);
			}
			return ret;
		}

		/// <summary>
		/// With cancelFlag set the pending undo is discarded instead of being completed with a redo
		/// snapshot.
		/// </summary>
		public void setRedo(bool cancelFlag, string name = "", ushort firstAddress = 0, string blockName = "", int commentID = 0) {
			if (cancelFlag) {
				this.mUndoRedoManager.eraseUndo();
			} else {
				setRedo(name, firstAddress, blockName, commentID);
			}
		}
		public void setRedo(string name = "", ushort firstAddress = 0, string blockName = "", int commentID = 0) {
			// Does nothing unless setUndo left a pending undo; an empty name reuses the control,
			// address and block stored with that undo, e.g. setUndo("txtA", 16, "blk") followed by
			// setRedo() snapshots txtA/16/blk again.
			if (this.mUndoRedoManager.settedUndo()) {
				if ((name == "") && (this.mUndoRedoManager.ControlName.Length > 0)) {
					firstAddress = this.mUndoRedoManager.FistrAddress;
					name = this.mUndoRedoManager.ControlName;
					blockName = this.mUndoRedoManager.BlockName;
				} else if ((commentID == 0) && (this.mUndoRedoManager.CommentID > 0)) {
					commentID = this.mUndoRedoManager.CommentID;
				}

				byte[] streamData = getUndoRedoStream(name, firstAddress, blockName, commentID);
				this.mUndoRedoManager.setRedo(streamData);

				// After a completed pair, undo becomes available and redo is cleared.
				this.editMenuItem_undo.Enabled = true;
				this.editMenuItem_redo.Enabled = false;
				ToolBarIconCntrl();
			}
		}

		public void eraseUndo() {
			this.mUndoRedoManager.eraseUndo();
		}

		#endregion

		#region タブ制御
		/// <summary>
		/// アクティブなタブがAllCircuitであるかどうかを判定する
		/// </summary>
		/// <returns>bool</returns>
		public bool IsSelectedAllCircuitTab() {
			// Tabs are identified by caption, so the all-circuit tab is detected by comparing the
			// active window's text with the resource title.
			if ((this.mWindowManager.ActiveWorkWindow != null)
				&& (Resources.AllCircuitTitleName == this.mWindowManager.ActiveWorkWindow.Text)) {
				return true;
			}

			return false;
		}

		/// <summary>
		/// AllCircuitTabを表示する
		/// </summary>
		public void AllCircuitTabView() {

			// A hidden page must be restored before it can be activated.
			if (this.mAllCircuitTabPage.IsHidden) {
				this.mWindowManager.RestoreWorkWindow(this.mAllCircuitTabPage);
			}

			this.mWindowManager.Activate(this.mAllCircuitTabPage);

		}

		/// <summary>
		/// Counterタブを表示する
		/// </summary>
		/// <param name="obj"></param>
		public void CounterTabView(UnitsBaseUC obj, bool tabChangeFlg = true) {
			CustomDockingTabPage windowobj = null;
			// Only counter units have a detail tab; any other kind, or null, is ignored.
			if ((obj != null) && (obj.MyKind == UnitsKind.Counter)) {
				CounterUnit counterObj = obj as CounterUnit;
				if (counterObj != null) {
					windowobj = this.mWindowManager.GetWindow(counterObj.TitleName) as CustomDockingTabPage;
					// A page is looked up by the counter's title; a missing page is built once, a
					// hidden one is only restored.
					if ((windowobj == null) || (windowobj.IsHidden)) {
						// 生成されていなかったら生成する
						if (windowobj == null) {
							CounterDetailUC counterDetailUC = counterObj.DetailDiagram;
							counterDetailUC.CommentAddNotify += new CircuitBaseUC.CommentAdd_EventHandler(this.CommentAddNotify);
							counterDetailUC.CommentPasteNotify += new CircuitBaseUC.CommentPaste_EventHandler(this.CommentPasteNotify);
							counterDetailUC.ScrollNotify += new EventHandler(this.CircuitUC_ScrollNotify);
							counterDetailUC.ImageMapRefreshRequestNotify += new EventHandler(this.ImagemapUCRefreshRequestNotify);
							// The detail control is placed in the holder control first, then moved
							// into the preassigned page for MyAD and registered under the
							// counter's title.
							this.mDummy.Controls.Add(counterDetailUC);
							windowobj = this.mCounterDetailTabPageArray[obj.MyAD];
							windowobj.Text = counterObj.TitleName;
							windowobj.ToolTipText = counterObj.TitleName;
							windowobj.Name = "CounterDetailDockingTabPage" + obj.MyAD;
							windowobj.Kind = this.mDataMng.GetFormKind(counterDetailUC);
							windowobj.Controls.Add(counterDetailUC);
							this.mWindowManager.AddWindow(windowobj);
						}

						// CommandDockのイベントを抑制する
						this.c1DockingTab3.SelectedIndexChanged -= new EventHandler(this.c1DockingTab3_SelectedIndexChanged);
						this.c1DockingTab3.SelectedTabChanged -= new EventHandler(this.c1DockingTab3_SelectedTabChanged);

						this.mWindowManager.RestoreWorkWindow(windowobj);

						// CommandDockのイベントを再設定する
						this.c1DockingTab3.SelectedIndexChanged += new EventHandler(this.c1DockingTab3_SelectedIndexChanged);
						this.c1DockingTab3.SelectedTabChanged += new EventHandler(this.c1DockingTab3_SelectedTabChanged);
					}
					// RecreateTabView passes false so pages are restored without stealing focus
					// from the current tab.
					if (tabChangeFlg) {
						this.mWindowManager.Activate(windowobj);
					}
				}
			}
		}

		/// <summary>
		/// Counterタブを削除する
		/// </summary>
		/// <param name="cu"></param>
		public void RemoveCounterTabView(CounterUnit cu) {
			WindowManager.IManagedWindow window = this.mWindowManager.GetWindow(cu.TitleName);
			if (window != null) {
				// The window is closed before it is removed, so it leaves the docking layout and
				// the manager; the page object in the slot array is left as it is.
				this.mWindowManager.Close(window);
				this.mWindowManager.RemoveWindow(window);
			}
		}

		/// <summary>
		/// タブの状態を復元する
		/// </summary>
		/// <param name="tabNames"></param>
		public void RecreateTabView(List<string> tabNames) {
			// Titles are restored in list order; a title that names no unit is skipped, and the
			// all-circuit page is restored without being activated.
			for (int loop = 0; loop < tabNames.Count; loop++) {
				if (tabNames[loop] == Resources.AllCircuitTitleName) {
					// AllCircuit
					this.mWindowManager.RestoreWorkWindow(this.mAllCircuitTabPage);
				}
				else {
					// Counter
					UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(tabNames[loop]);
					if (unit != null) {
						CounterTabView(unit, false);
					}
				}
			}
		}

		/// <summary>
		/// タブを開いているかどうかを判定する
		/// </summary>
		/// <param name="tabName"></param>
		/// <returns></returns>
		public bool IsOpenedTab(string tabName) {
			bool ret = false;
			WindowManager.IManagedWindow window = mWindowManager.GetWindow(tabName);
			// A tab counts as open only when it is registered and not hidden.
			if ((window != null) && (!window.IsHidden)) {
				return true;
			}
			return ret;
		}

		/// <summary>
		/// 表示中タブ名を取得する
		/// </summary>
		/// <returns></returns>
		public string GetDispTab() {
			if (this.mWindowManager.ActiveWorkWindow != null) {
				return this.mWindowManager.ActiveWorkWindow.Text;
			}
            return string.Empty;
        }

		/// <summary>
		/// アクティブタブの番号を取得する
		/// </summary>
		/// <returns></returns>
		public int GetActiveTabForUnitSelWindow() {
			// Returns 2 when c1DockingTabPage5 is selected and 1 for any other tab.
			int ret = 1;
			if(this.c1DockingTab2.SelectedTab == this.c1DockingTabPage5) {
				ret = 2;
			}
			return ret;
		}

		/// <summary>
		///　印刷するタブ分のイメージを取得
		/// </summary>
		/// <param name="tabName"></param>
		/// <param name="prtInfo"></param>
		public void GetPrintImage(string tabName, ref List<PrintImageInfo> prtInfo) {
			// The tab title decides which capture runs, using the same caption matching as the
			// other tab methods.
			if (Resources.AllCircuitTitleName == tabName) {
				GetAllCircuitPrintImage(ref prtInfo);
			} else {
				GetCounterDetailPrintImage(tabName, ref prtInfo);
			}
		}

		/// <summary>
		///　印刷する全回路タブ分のイメージを取得
		/// </summary>
		/// <param name="prtInfo"></param>
		public void GetAllCircuitPrintImage(ref List<PrintImageInfo> prtInfo) {
			// closeDockingTab becomes true when the page was visible; in that case the page is not
			// closed after capturing.
			bool closeDockingTab = false;
			Image allcircuitimage = null;
			PrintImageInfo prtImg = new PrintImageInfo();

			bool beforeValue = mAllCircuit.DrawStopFg;

			// Drawing is stopped during the capture, and the finally block restores the earlier
			// flag even when a step fails.
			try {
				this.mAllCircuit.DrawStopFg = true;
				closeDockingTab = false;

				if (mAllCircuit != null) {
					// SSI
					mAllCircuit.SSIUnit_DataFrameSetting_Close();

					// アンフ
					if (mAllCircuit.GetUserAddressSetting.ActiveBtn != null) {
						mAllCircuit.ActiveControl = mAllCircuit.GetUserAddressSetting.ActiveBtn;
					}
					mAllCircuit.OutUnit_UserAddressSetting_Close();
					mAllCircuit.UnselectedAll();
				}
				CustomDockingTab parent = null;

				if (!mAllCircuitTabPage.IsHidden) {
					closeDockingTab = true;
					if (mAllCircuitTabPage.IsFloat) {
						parent = mAllCircuitTabPage.Parent as CustomDockingTab;
					}
				}

				// A hidden or floating page is put back into c1DockingTab3 before capture; e.g. a
				// hidden page is added, captured and then closed again below.
				if ((!closeDockingTab) || (parent != null)) {
					// 印刷実行時やWindowListから開くと親が外れた状態なので親を戻す。
					this.c1DockingTab3.Controls.Add(this.mAllCircuitTabPage);
				}

				// 念のため、全回路をアクティブにしておく。
				if (mAllCircuitTabPage != this.c1DockingTab3.SelectedTab) {
					this.c1DockingTab3.SelectedTab = this.mAllCircuitTabPage;
				}

				// 全回路の強制拡大
				ScaleInfo sc = mDataMng.NowDispScaleInfo(this.mAllCircuit);
				// The capture is always taken at scale 1, and the previous scale is put back
				// afterwards.
				if (1 != sc.nowScale) {
					ScaleChange(this.mAllCircuit, 1, false);
				}
				allcircuitimage = this.AllCircuit.GetCapture(CircuitBaseUC.ImageType.ImagePrint,
																								System.Drawing.Imaging.PixelFormat.Format24bppRgb);
				// The image is copied into the print stream and the bitmap is disposed right
				// after; the list receives the all-circuit image first, then SSI, then output
				// images.
				prtImg.imgStream = new ImageStream(allcircuitimage);
				allcircuitimage.Dispose();
				prtImg.PrintKind = PrintKind.PrtAllCircuit;
				prtImg.strHeaderInfo = Resources.AllCircuitTitleName;
				prtInfo.Add(prtImg);

				// SSI出力
				GetSsiImage(ref prtInfo);

				// アンフ出力
				GetOutImage(ref prtInfo);

				// スケールを元に戻す
				if (1 != sc.nowScale) {
					ScaleChange(this.mAllCircuit, sc.nowScale, false);
				}

				if (!closeDockingTab) {
					this.c1DockingTab3.Close(mAllCircuitTabPage);
				} else {
					// A floating page is returned to the floating tab it was taken from.
					if (parent != null) {
						parent.Controls.Add(this.mAllCircuitTabPage);
					}
				}

			} finally {
				this.mAllCircuit.DrawStopFg = beforeValue;
			}
		}

		//---------------------------------------------------------------------
		// スケール表示変更
		//---------------------------------------------------------------------
		public void UpdateChangeScaleByWheel(string targetDispTitle, float chgScale) {
			// Wheel zoom is ignored whenever the zoom-in menu item is disabled.
			if (false == this.dispMenuItem_ZoomIn.Enabled) {
				// スケール調整が可能な時のみ処理を行う
				return;
			}

			// Every wheel step is accumulated, e.g. three steps of +0.1 within one wait add 0.3;
			// only the first step of a wait starts the timer and records the target title.
			this.m_IntervalChgScale += chgScale;

			if (this.m_ScaleDrawWaitFlg) {
				return;
			}

			this.m_ScaleDrawWaitFlg = true;


			m_ScaleTargetDispTitle = targetDispTitle;

			// The 500 ms timer is created once on first use and reused afterwards.
			if (this.m_ScaleTimer == null) {
				this.m_ScaleTimer = new System.Windows.Forms.Timer();
				this.m_ScaleTimer.Interval = 500;
				this.m_ScaleTimer.Tick += new System.EventHandler(this.ScaleTimer_Tick);
			}

			this.m_ScaleTimer.Start();
		}

		//---------------------------------------------------------------------
		// スケール表示変更
		//     「次へ」や「戻る」ボタン操作で表示ユニットが変更された場合に
		//     画面表示されている拡大率を表示ユニット単位に変更を行う
		//---------------------------------------------------------------------
		public void ScaleChangeActiveTabDisp(float afterScale, bool updateMapFg = true) {
			// Does nothing without an active window; the all-circuit diagram closes its user
			// address popup before rescaling.
			if (this.mWindowManager.ActiveWorkWindow == null) {
				return;
			}

			WindowManager.IManagedWindow window = this.mWindowManager.ActiveWorkWindow;
			if (Resources.AllCircuitTitleName == window.Text) {
				// AllCircuitの場合
				this.mAllCircuit.OutUnit_UserAddressSetting_Close();
				ScaleChange(mAllCircuit, afterScale, updateMapFg);
			} else {
				// それ以外
				UnitsBaseUC unit = this.mDataMng.GetUnitData4TitleName(window.Text);
				if (unit != null) {
					// Any title other than the all-circuit one is treated as a counter, and the
					// unit is cast to CounterUnit.
					CounterDetailUC target = ((CounterUnit)unit).DetailDiagram;
					ScaleChange(target, afterScale, updateMapFg);
				}
			}

		}

		#endregion
		#region プロジェクトコメント制御
		//---------------------------------------------------------------------
		// コメントパーツ生成
		//  引　数：baseControl  コメント生成先のタブコントローラー
		//          point        生成位置(タブコントローラー内の論理位置(100%))
		//          initSize     初期サイズ(共通のサイズ(100%))
		//          strText      テキスト文字列(""で空文字)
		//  戻り値：CommentPartsUC 生成オブジェクトのアドレス(生成できなかったら"NULL")
		//---------------------------------------------------------------------
		public CommentPartsUC CreateComment(UserControl baseControl, Point point, Size initSize, String commentText) {
			// Refuses creation when one more comment would break the count limit.
			if (false == CommentPartsUC.CheckCommentCount(1, 0, true)) {
				//下限チェック
				return null;
			}

			// 文字列を合わせたサイズを計算
			UInt32 dataSize = this.mDataMng.GetCommentDataFixSize();
			UInt32 textSize = 0;
			if (commentText != null) {
				textSize = (UInt32)Encoding.UTF8.GetByteCount(commentText);
			}

			if (false == CommentPartsUC.CheckCommentSize(dataSize + textSize, 0, true)) {
				return null;
			}

			FormKind formKind = mDataMng.GetFormKind(baseControl);
			double dScale = mDataMng.GetNowScale(baseControl);
			// The size is scaled only to place the comment, e.g. 100x50 at scale 1.5 is placed as
			// 150x75, while the control is built with the unscaled size.
			Size calSize = new Size((int)(initSize.Width * dScale), (int)(initSize.Height * dScale));
			point = CommentPartsUC.GetCommentLocation(baseControl, calSize, point, true);

			CommentPartsUC obj = new CommentPartsUC(baseControl, formKind, commentText, point, initSize);
			CommentPartsUC ret = null;
			try {
				obj.Text = commentText;
				AddComment(baseControl, obj, true);
				ret = obj;
				// Clearing obj hands ownership to the panel; the finally block disposes the
				// control only when AddComment threw.
				obj = null;
			} finally {
				if (obj != null) {
					obj.Dispose();
					obj = null;
				}
			}
			return ret;
		}

		//---------------------------------------------------------------------
		// コメントパーツ追加
		//  引　数：baseControl    コメント生成先のタブコントローラー
		//          parts          コメントパーツ
		//          VislbleFg      表示フラグ(false:非表示,true表示)
		//  戻り値：なし
		//---------------------------------------------------------------------
		public void AddComment(UserControl baseControl, CommentPartsUC parts, Boolean VislbleFg) {
			// Without a custom panel for the target the comment is dropped before any event is
			// wired or list entry made.
			CustomPanel panel = mDataMng.GetCustomPanel(baseControl);
			if (panel == null) {
				return;
			}

			parts.ChangeStateNotify += new CommentPartsUC.ChangeState_EventHandler(this.UpdateAllMenuAndToolberEnabled);
			AddCommentEvent(baseControl, parts);

			parts.SetParent(baseControl);

			// Every added comment is tracked in the shared list, and a visible add switches
			// comment display on for all comments.
			mDataMng.CommentPartsList.Add(parts);
			if (VislbleFg) {
				this.dispMenuItem_CommentDisp.Checked = true;
				UpdateCommentVisible(true);
			}

			panel.Controls.Add(parts);
			parts.BringToFront();
		}

		#endregion

		#region ウィンドウメッセージ処理
		protected override void WndProc(ref Message m) {
			const int WM_ACTIVATE = 0x0006;
			// 0x0006 is WM_ACTIVATE; when the window manager handles it, the base processing is
			// skipped.
			if ((m.Msg == WM_ACTIVATE) && this.mWindowManager.ProcessActiveForm(m)) {
				return;
			}
			base.WndProc(ref m);
		}
		#endregion

		#region フォームイベント
		private void MainFrame_Load(object sender, EventArgs e) {
			LoadForm();
		}

		private void MainFrame_FormClosing(object sender, FormClosingEventArgs e) {
			// CloseForm returning true cancels closing.
			e.Cancel = CloseForm();
		}

		private void MainFrame_Activated(object sender, EventArgs e) {
			ActivateForm();
		}

		private void MainFrame_Deactivate(object sender, EventArgs e) {
			// Losing activation ends a work window drag, restoring key preview and cursor, and
			// also ends drags in the image map and all-circuit diagram.
			if (this.mWorkWinDragging) {
				this.KeyPreview = false;
				this.Cursor = Cursors.Default;
				this.mWorkWinDragging = false;
			}
			this.imageMapUC.EndDrag();
			if (this.AllCircuit != null) {
				this.AllCircuit.EndDrag();
			}
		}
		#endregion

		#region ユニット・ナビゲーションイベント
		private void UnitMouseDoubleClickNotify(object sender, MouseEventArgs e) {
			DisplaySelectedUnitTab(sender as UnitsBaseUC);
		}

		private void UnitMouseClickNotify(object sender, MouseEventArgs e) {
			SelectUnit(sender as UnitsBaseUC);
		}

		private void UnitRemoveNotify(object sender, EventArgs e) {
			RemoveUnitTab(sender as UnitsBaseUC);
		}

		private void NavigationTVAfterSelectNotify(object sender, TreeViewEventArgs e) {
			SelectUnitByTVNode(e.Node);
		}

		private void NavigationTVMouseDoubleClickNotify(object sender, TreeNodeMouseClickEventArgs e) {
			DisplaySelectedUnitTabByTVNode(e.Node);
		}

		private void MonitorError(object sender, MonitorErrorEventArgs e) {
			ProcessMonitorError(e.commRes, e.unitInOperationFlg);
		}
		#endregion

		#region ウィンドウ管理イベント
		private void windowManager_WorkWindowDocking(object sender, EventArgs e) {
			DockTabPage(sender as CustomDockingTabPage);
		}

		private void windowManager_WorkWindowRestore(object sender, WindowManager.WorkWindowRestoreEventArgs e) {
			if (e.Visible) {
				CustomDockingTabPage page = e.Window as CustomDockingTabPage;
				if (page != null) {
					if (e.Floating) {
						this.mWindowManager.Float(page, Point.Empty, false);
						AddTabPage(page);
					} else {
						DockTabPage(page);
					}
				}
			}
		}

		private void windowManager_ActiveWorkWindowChange(object sender, EventArgs e) {
			UpdateWorkWindowByActiveWorkWindow();
		}

		private void windowManager_DockContextMenuShow(object sender, EventArgs e) {
			this.TabPageContextMenuStrip.Show(sender as Control, (e as MouseEventArgs).Location);
		}

		private void dockingArea_ActiveContentChanged(object sender, EventArgs e) {
			this.mWindowManager.SetActiveWindow(this.dockingArea.ActiveContent as CustomDockContent, false);
		}

		private void windowManager_WorkWindowValidate(object sender, CancelEventArgs e) {
			WindowManager.IManagedWindow window = sender as WindowManager.IManagedWindow;
			if (window != null) {
				// The circuit shown in the window must validate before the switch; a failure
				// cancels it, and success moves focus to the picture box.
				CircuitBaseUC circuit = GetDispTabUnitUC(window.Text);
				if (circuit != null) {
					if (!circuit.Validate()) {
						e.Cancel = true;
						return;
					}
					if (circuit.ActiveControl != null) {
						circuit.ActiveControl = circuit.GetPictBox;
					}
				}
			}
		}
		#endregion

		#region メニューイベント
		private void menuStrip1_MenuActivate(object sender, EventArgs e) {
			// Pending input is confirmed whenever the menu bar opens, before any command runs.
			ConfirmTheUnconfirmedItem();
		}

		private void projectMenuItem_New_Click(object sender, EventArgs e) {
			// New, Open and Verify check free memory first and stop when the check fails; Save and
			// Close do not check.
			if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_NEW, MemoryClass.MsgKind.NORMAL)) {
				return;
			}
			NewProject();
		}

		private void projectMenuItem_Open_Click(object sender, EventArgs e) {
			if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_OPEN, MemoryClass.MsgKind.NORMAL)) {
				return;
			}
			OpenProject();
		}

		private void projectMenuItem_Close_Click(object sender, EventArgs e) {
			CloseProject();
		}

		private void projectMenuItem_Save_As_Click(object sender, EventArgs e) {
			SaveAsProject();
		}

		private void projectMenuItem_Save_Click(object sender, EventArgs e) {
			SaveProject();
		}

		private void projectMenuItem_Comparison_Click(object sender, EventArgs e) {
			if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.MENU_CLICK_VERIFY, MemoryClass.MsgKind.NORMAL)) {
				return;
			}
			VerifyProject();
		}

		private void projectMenuItem_Security_Enable_Click(object sender, EventArgs e) {
			EnableSecurity();
		}

		private void projectMenuItem_Security_Disable_Click(object sender, EventArgs e) {
			DisableSecurity();
		}
		#endregion
	}
	#endregion
}
