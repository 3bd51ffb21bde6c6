/*
 * Runs the main window's start-up, shutdown and activation. LoadForm checks the hexadecimal start
 * I/O number string, creates the DZClientManager when none exists, fills the menu, toolbar, status
 * bar and docking captions from resources, and then restores the docking layout from the registry
 * or falls back to a maximised default layout. CloseForm stops watch and monitor activity and asks
 * the selected comment part whether it may be left. It then offers to save an edited project, and
 * either cancels closing by returning true, restarting the monitor, or tears down: it finishes
 * monitoring, writes the I/O number and layout to the registry, clears the project, detaches
 * handlers and disposes the client manager. The two share mDzClientMng, mIONumber, mMonitorMode
 * and bFormLoadDone, and CloseForm only writes the layout back once LoadForm has set
 * bFormLoadDone. ActivateForm brings the data transfer form to the front during FPGA write modes.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using C1.Win.C1Command;
using FlexUnitTool;
using Melvirix.FlexUnitTool;
using WeifenLuo.WinFormsUI.Docking;
using log4net;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace FlexUnitTool
{
    public partial class MainFrame : Form
    {
        private const ushort OFFSET_PLCTYPE = 42;

        private UndoRedoManager mUndoRedoManager;
        private Boolean mExecUndoRedo;

        private UnitsBaseUC mDispSettingUnit;
        private Button mDispSettingBtn;

        public bool mIsPrinting = false;
        public FormWindowState mWindowState = FormWindowState.Normal;
        private VersionForm mVersionForm;

        /// <summary>
        /// CloseForm treats any value other than NonStart as a live monitor session that must be
        /// paused and later finished, but only Start makes it restart monitoring when closing is
        /// cancelled.
        /// </summary>
        private MonitorMode mMonitorMode;

        /// <summary>
        /// CloseForm walks slots 0 through 7 of this array and skips null slots, so by the time the
        /// form closes the array must exist and hold at least eight elements.
        /// </summary>
        private CustomDockingTabPage[] mCounterDetailTabPageArray;
        /// <summary>
        /// CloseForm detaches c1DockingTab3_Resize from this page's Resize event without a null
        /// check, so the page must have been created before closing.
        /// </summary>
        private CustomDockingTabPage mAllCircuitTabPage;
        /// <summary>
        /// CloseForm asks this for the selected comment part, so it can refuse to close while that
        /// part cannot be left.
        /// </summary>
        private DataManage mDataMng;
        /// <summary>
        /// CloseForm iterates WorkWindowList and uses each window's Text as the key for finding the
        /// circuit control shown in that tab.
        /// </summary>
        private WindowManager mWindowManager;
        private AllCircuitUC mAllCircuit;
        private CmnDlg mDlg;
        private const int FILEPATH_LENGTH_MAX = 60;
        /// <summary>
        /// Numeric form of the start I/O number, which LoadForm parses as hexadecimal from
        /// mStrIONumber (for example "0010" gives 16). CloseForm passes it to MonitorProcStart when
        /// it resumes a monitor.
        /// </summary>
        private int mIONumber;

        /// <summary>
        /// ユニット書き込み起動モード
        /// </summary>
        private TransMode mNowTransMode;

        /// <summary>
        /// アプリケーションの状態
        /// </summary>
        private MainFrame.ApplicationState mAppState;

        /// <summary>
        /// ﾕｰｻﾞﾗｲﾌﾞﾗﾘ
        /// </summary>
        private UserLibraryViewUC mUserLibrary;

        /// <summary>
        /// ﾕﾆｯﾄﾄﾞﾗｯｸﾞ許可
        /// </summary>
        private bool mUnitDragEnable;
        /// <summary>
        /// ﾕｰｻﾞﾗｲﾌﾞﾗﾘﾄﾞﾗｯｸﾞ許可
        /// </summary>
        private bool mUserLibDragEnable;

        /// <summary>
        /// スケールアップ処理：ディレイ時間用タイマー
        /// </summary>
        private System.Windows.Forms.Timer m_ScaleTimer;
        /// <summary>
        /// スケールアップ処理：描画抑止フラグ
        /// </summary>
        private Boolean m_ScaleDrawWaitFlg;
        /// <summary>
        /// スケールアップ描画処理：変化する拡大率
        /// </summary>
        private float m_IntervalChgScale;
        /// <summary>
        /// スケール値表示処理：現在値保持バッファ
        /// </summary>
        private string m_PreInputScaleValue;

        /// <summary>
        /// タイムアウト：タイマー
        /// </summary>
        private System.Windows.Forms.Timer m_TinOutTimer;

        /// <summary>
        /// 描画抑止フラグ
        /// </summary>
        private Boolean m_DrawWaitFlg;

        /// <summary>
        /// イメージマップ生成タイマ
        /// </summary>
        private System.Windows.Forms.Timer mCreateImageTimer;

        /// <summary>
        /// DZClient.dll クラスのインスタンス
        /// </summary>
        private DZClientManager mDzClientMng;

        /// <summary>
        /// ﾃﾞｰﾀ転送用クラスインスタンス
        /// </summary>
        private DataTransClass mDataTrans;
        /// <summary>
        /// ActivateForm brings this form to the front only while an FPGA write mode is active, and
        /// it skips the step when the field is null.
        /// </summary>
        private DataTransForm mDataTransFm;

        /// <summary>
        /// Set at the end of LoadForm. CloseForm writes the docking layout and parameter info to
        /// the registry only when this is true, so a close that happens before loading has finished
        /// does not overwrite the stored layout.
        /// </summary>
        private bool bFormLoadDone;

        private VerifyListForm mVerifyListForm;
        private WatchManager mWatchManager;
        /// <summary>
        /// Win32 message that, when sent with SendMessage, turns a window's redrawing off (wParam
        /// zero) or back on (wParam non-zero).
        /// </summary>
        private const int WM_SETREDRAW = 0x000B;
        /// <summary>
        /// Direct user32 call. Passing a HandleRef keeps the managed owner of the window handle
        /// alive until the native call returns.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern int SendMessage(HandleRef hWnd, int msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// ウィンドウサイズの変更中フラグ
        /// </summary>
        private bool mWorkWinDragging;

        private System.ComponentModel.IContainer components;
        private CustomMenuStrip menuStrip1;
        private ToolStripMenuItem projectMenuItem;
        private ToolStripMenuItem projectMenuItem_New;
        private ToolStripMenuItem projectMenuItem_Open;
        private ToolStripMenuItem dispMenuItem;
        private ToolStripMenuItem dispMenuItem_Tool_ChgLang;
        private ToolStripMenuItem dispMenuItem_ChgLang;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem onlineMenuItem;
        private ToolStripMenuItem helpMenuItem;
        private ToolStripMenuItem helpMenuItem_Tool_Help;
        private ToolStripMenuItem helpMenuItem_UnitHelp;
        private ToolStripMenuItem helpMenuItem_VersionInfo;
        private ToolStripMenuItem onlineMenuItem_Unit_Write;
        private ToolStripMenuItem onlineMenuItem_Unit_Read;
        private ToolStripMenuItem onlineMenuItem_Uinit_Verify;
        private ToolStripMenuItem editMenuItem_undo;
        private ToolStripMenuItem editMenuItem_redo;
        private ToolStripMenuItem editMenuItem_copy;
        private ToolStripMenuItem editMenuItem_paste;
        private ToolStripMenuItem editMenuItem_paste_add;
        private ToolStripMenuItem editMenuItem_userLib_regist;
        private ToolStripMenuItem editMenuItem_userLib_delete;
        private ToolStripMenuItem editMenuItem_block_delete;
        private ToolStripMenuItem editMenuItem_userBlock_regist;
        private ToolStripMenuItem editMenuItem_commentCreate;
        private ToolStripMenuItem projectMenuItem_Save_As;
        private ToolStripMenuItem projectMenuItem_Save;
        private ToolStripMenuItem projectMenuItem_Comparison;
        private ToolStripMenuItem projectMenuItem_File_List;
        private ToolStripMenuItem projectMenuItem_Security;
        private ToolStripMenuItem projectMenuItem_Security_Enable;
        private ToolStripMenuItem projectMenuItem_Security_Disable;
        private ToolStripMenuItem projectMenuItem_Print;
        private ToolStripMenuItem debugMenuItem;
        private ToolStripMenuItem debugMenuItem_SimulationSet;
        private C1CommandHolder c1CommandHolder1;
        private C1Command c1Command_Redo;
        private C1CommandDock c1CommandDock1;
        private C1ToolBar c1ToolBar1;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private DockPanel dockingArea;
        private CustomDockContent navigationWinBase;
        private CustomDockContent unitWinBase;
        private CustomDockContent imageMapWinBase;
        private CustomDockContent workWinBase;
        private C1Command c1Command2;
        private C1Command c1Command3;
        private C1DockingTab c1DockingTab2;
        private C1DockingTabPage c1DockingTabPage2;
        /// <summary>
        /// LoadForm sets localised entries in this tab's UIStrings table, and CloseForm removes its
        /// SelectedTabChanged handler.
        /// </summary>
        private CustomDockingTab c1DockingTab3;
        private UnitsTreeViewUC unitsTreeViewUC1;
        private ImageMapUC imageMapUC;
        private C1DockingTabPage c1DockingTabPage5;
        private UserLibraryViewUC userLibraryViewUC;
        private ContextMenuStrip TabPageContextMenuStrip;
        private ToolStripMenuItem dockContextMenuItem_Floating;
        private ToolStripMenuItem dockContextMenuItem_Docking;
        private ToolStripSeparator dockContextMenuItem_Separator1;
        private ToolStripMenuItem dockContextMenuItem_Move;
        private ToolStripMenuItem dockContextMenuItem_Resize;
        private ToolStripSeparator dockContextMenuItem_Separator2;
        private ToolStripMenuItem dockContextMenuItem_WindowClose;
        private ToolStripSeparator dockContextMenuItem_Separator3;
        private ToolStripMenuItem dockContextMenuItem_RightWindowClose;
        private ToolStripMenuItem dockContextMenuItem_LeftWindowClose;
        private ToolStripSeparator dockContextMenuItem_Separator4;
        private ToolStripMenuItem dockContextMenuItem_OtherWindowClose;
        private ToolStripMenuItem dockContextMenuItem_AllWindowClose;
        private Icon floatingIcon;
        private NavigationTreeViewUC navigationTreeViewUC1;
        private ToolStripMenuItem onlineMenuItem_Monitor;
        private ToolStripMenuItem onlineMenuItem_MonitorStart;
        private ToolStripMenuItem onlineMenuItem_MonitorStop;
        private ToolStripMenuItem onlineMenuItem_MonitorFinish;
        private C1Command c1Command_CreateProject;
        private C1Command c1Command4;
        private C1Command c1Command_NewProject;
        private C1Command c1Command5;
        private C1CommandControl c1Command6;
        private C1CommandLink c1_ToorBar_New;
        private C1Command c1Command_Open;
        private C1CommandLink c1_ToorBar_Open;
        private C1Command c1Command_SaveAs;
        private C1Command c1Command_Save;
        private C1CommandLink c1_ToorBar_Save;
        private C1Command c1Command_Compare;
        private C1CommandLink c1_ToorBar_Undo;
        private C1ContextMenu c1Command_Security;
        private C1CommandLink c1CommandLink6;
        private C1CommandLink c1_ToorBar_Redo;
        private C1CommandLink c1_ToorBar_Copy;
        private C1CommandLink c1_ToorBar_Paste;
        private C1CommandLink c1_ToorBar_UnitWrite_HW;
        private C1CommandLink c1_ToorBar_UnitWriteFlash;
        private C1CommandLink c1_ToorBar_UnitRead;
        private C1CommandLink c1_ToorBar_UnitStart;
        private C1CommandLink c1_ToorBar_UnitStop;
        private C1CommandLink c1_ToorBar_MonitorStart;
        private C1CommandLink c1_ToorBar_Print;
        private C1CommandLink c1_ToorBar_CreateComment;
        private ToolStripMenuItem projectMenuItem_End;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem onlineMenuItem_Uinit_Resuest;
        private ToolStripMenuItem onlineMenuItem_UnitStart;
        private ToolStripMenuItem onlineMenuItem_UnitEnd;
        private ToolStripMenuItem onlineMenuItem_Unit_Write_Flash;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private C1Command c1Command_Undo;
        private C1Command c1Command_Copy;
        private C1Command c1Command_Paste;
        private C1Command c1Command_UnitWrite_HW;
        private C1Command c1Command_UnitWrite_FlashHw;
        private C1Command c1Command_UnitRead;
        private C1Command c1Command_UnitStart;
        private C1Command c1Command_UnitStop;
        private C1Command c1Command_MonitorStart;
        private C1Command c1Command_MonitorStop;
        private C1Command c1Command_MonitorFinish;
        private C1Command c1Command_Simuration;
        private C1Command c1Command_Print;
        private C1Command c1Command_CreateComment;
        private C1CommandLink c1_ToorBar_MonitorStop;
        private C1CommandLink c1_ToorBar_MonitorFinish;
        private C1CommandLink c1_ToorBar_Simuration;
        private C1Command c1Command1;
        private C1Command c1Command_RegistLibrary;
        private C1Command c1Command_DeleteLibrary;
        private ToolStripSeparator ToolStripSeparator6;
        private ToolStripSeparator ToolStripSeparator7;
        private ToolStripSeparator ToolStripSeparator8;
        private ToolStripMenuItem projectMenuItem_Close;
        private ToolStripMenuItem onlineMenuItem_StartIO_Setting;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem debugMenuItem_LogicAnalyzer;
        private C1Command c1Command_LogicAnalyzer;
        private C1CommandLink c1_ToolBar_LogicAnalyzer;
        private ToolStripMenuItem debugMenuItem_SeqLogging;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private CustomScalingComboBox ComboBox_ScalingComboBox;
        private ToolTip ToolTip_ScalingComboBox;
        private C1Command c1Command_ZoomIn;
        private C1CommandLink c1_ToorBar_ZoomIn;
        private C1Command c1Command_ZoomOut;
        private C1CommandLink c1_ToorBar_ZoomOut;
        private C1Command c1Command_UnitHelp;
        private C1CommandLink c1_ToorBar_UnitHelp;
        private ToolStripMenuItem dispMenuItem_Zoom;
        private ToolStripMenuItem dispMenuItem_ZoomIn;
        private ToolStripMenuItem dispMenuItem_ZoomOut;
        private ToolStripMenuItem dispMenuItem_Scaling;
        private ToolStripMenuItem dispMenuItem_DockingWindow;
        private ToolStripMenuItem dispMenuItem_NavigationWindow;
        private ToolStripMenuItem dispMenuItem_UnitWindow;
        private ToolStripMenuItem dispMenuItem_ImageMapWindow;
        private ToolStripMenuItem dispMenuItem_CommentDisp;
        private ToolStripSeparator toolStripSeparator_Comment;
        private FlowLayoutPanel flowLayoutPanel;
        private C1CommandLink c1CommandLink1;
        private WatchWindowUC watchWindowUC1;
        private WatchWindowUC watchWindowUC2;
        private WatchWindowUC watchWindowUC3;
        private WatchWindowUC watchWindowUC4;
        /// <summary>
        /// LoadForm gives each of the four watch dock contents a caption from resources and copies
        /// that caption into its tab text.
        /// </summary>
        private CustomDockContent watchDockContent1;
        private CustomDockContent watchDockContent2;
        private CustomDockContent watchDockContent3;
        private CustomDockContent watchDockContent4;
        private ToolStripMenuItem dispMenuItem_Watch1;
        private ToolStripMenuItem dispMenuItem_Watch2;
        private ToolStripMenuItem dispMenuItem_Watch3;
        private ToolStripMenuItem dispMenuItem_Watch4;
        private ToolStripMenuItem onlineMenuItem_Watch;
        private ToolStripMenuItem onlineMenuItem_Watch_Start;
        private ToolStripMenuItem onlineMenuItem_Watch_Stop;
        private ToolStripMenuItem onlineMenuItem_Watch_CoRgt;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem onlineMenuItem_Watch_CoRgt_Watch1;
        private ToolStripMenuItem onlineMenuItem_Watch_CoRgt_Watch2;
        private ToolStripMenuItem onlineMenuItem_Watch_CoRgt_Watch3;
        private ToolStripMenuItem onlineMenuItem_Watch_CoRgt_Watch4;
        private ToolStripMenuItem onlineMenuItem_MonitorStartAllWindow;
        private ToolStripMenuItem onlineMenuItem_MonitorFinishAllWindow;
        private ToolStripMenuItem windowMenuItem;
        private ToolStripMenuItem windowMenuItem_AllWindowClose;
        private ToolStripMenuItem windowMenuItem_DefaultLayout;
        private ToolStripMenuItem windowMenuItem_Floating;
        private ToolStripMenuItem windowMenuItem_Docking;
        public bool ctrlDownFg;

        /// <summary>
        /// Start-up sequence. It validates the start I/O number and sets up the DZClient manager
        /// before it touches any captions, so an invalid start parameter or a client failure is
        /// reported first. Captions come next, and layout restoration comes last.
        /// </summary>
        private void LoadForm()
        {
            // Any exception thrown up to the layout restore falls into the catch blocks below.
            // Each of them logs the problem, shows a message and closes the form.
            try
            {
                // Called before anything else in this method writes to the log.
                CommonClass.LogFileRolling();

                //タイトル名に表示されているプロジェクト名のファイル名を取得
                SetFileNameToTitleBar();

                // ステータスバーにモードを表示
                toolStripStatusLabel1.Text = Properties.Resources.StatusBarModeNormal;

                //起動パラメータの確認
                Regex regex = new Regex("^[a-fA-F0-9]+$");
                // The string must be hexadecimal only, must have '0' as its first and fourth
                // characters, and its second and third characters must not be "FF". For example,
                // "0010" passes, while "0FF0" and "1010" are rejected and lead to the
                // Invalid_IO_Number exception.
                if (regex.IsMatch(mStrIONumber) && mStrIONumber[0] == '0' && mStrIONumber[3] == '0' && mStrIONumber.Substring(1, 2).Equals("FF") != true)
                {
                    //ＩＯ番号設定
                    mIONumber = Convert.ToInt32(mStrIONumber, 16);
                    // The {0,0:X4} format writes the value as at least four upper-case hex digits,
                    // so 16 is logged as "0010".
                    Logger.Info(string.Format(" IO Number : {0,0:X4}", mIONumber));

                    //DZClientクラスの初期化
                    uint ret = DZClientManager.Error;
                    // The client manager is only created here when none exists yet. ret starts at
                    // Error and becomes Success only if CreateProject returns Success.
                    if (mDzClientMng == null)
                    {
                        // Only application modes that IsGPPW3 accepts may create the client. Any
                        // other mode throws the DZClientlib_Failed message, which the generic
                        // catch turns into the client failure dialog.
                        if (CommonClass.IsGPPW3(mAppMode))
                        {
                            mDzClientMng = DZClientManager.GetInstance(mAppMode);
                            if (mDzClientMng == null)
                            {
                                // A null instance is reported with the same message text as an
                                // unsupported mode, so both end up in the same catch branch.
                                throw new Exception(Properties.Resources.DZClientlib_Failed);
                            }

                            ret = mDzClientMng.CreateProject();
                        }
                        else
                        {
                            Exception exp = new Exception(Properties.Resources.DZClientlib_Failed);
                            throw exp;
                        }
                    }

                    // Failure is reported here rather than thrown. Close does not leave this
                    // method, so the caption and layout steps below still run.
                    if (ret != DZClientManager.Success)
                    {
                        Logger.Error(Properties.Resources.DZClientlib_Iinitialize_Failed);
                        MessageBox.Show(Properties.Resources.DZClientlib_FailedMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        this.Close();
                    }
                }
                else
                {
                    // The catch block recognises this case only by comparing the exception message
                    // with this resource string, so that resource text has to stay distinct from
                    // the other error messages.
                    throw new Exception(Properties.Resources.Invalid_IO_Number);
                }

                //メニュー・コマンドの文字列を取得&設定
                menuStrip1.Text                 = Properties.Resources.MenuStrip1Text;
                // These captions are assigned at run time from resources, so the displayed
                // language follows the resource culture instead of designer text.
                c1Command_Redo.Text             = Properties.Resources.MenuEditRedoCmd;
                c1Command4.Text                 = Properties.Resources.MenuNewProjectCmd;
                c1Command5.Text                 = Properties.Resources.MenuProjectFileOpenCmd;
                c1Command_Undo.Text             = Properties.Resources.MenuEditUndoCmd;
                c1Command_Copy.Text             = Properties.Resources.ToolMenuEditCopy;
                c1Command_Paste.Text            = Properties.Resources.ToolMenuEditPaste;
                c1Command_CreateComment.Text    = Properties.Resources.ToolMenuCommentInsert;
                c1Command_Simuration.Text       = Properties.Resources.MenuSimuration;
                c1Command_UnitHelp.Text         = Properties.Resources.ToolMenuUnitHelp;

                //ツールバーのテキストを取得＆設定
                c1ToolBar1.Text = Properties.Resources.Menuc1ToolBar1;

                //ステータスバーのテキストを取得＆設定
                statusStrip1.Text               = Properties.Resources.statusStrip1Text;
                toolStripStatusLabel2.Text      = Properties.Resources.toolStripStatusLabel2Text;

                // ドッキング表示領域の各種文言を取得&設定
                int tempDock = 13;//Version1.07　ｵﾍﾟｺ対応のための繰り上げ変数
                // With tempDock at 13, the two indices work out to 13-13 = 0 for the close button
                // text and 17-13 = 4 for the tab list text.
                c1DockingTab3.UIStrings.SetValueAt((13 - tempDock), Properties.Resources.DockButtonClose);
                c1DockingTab3.UIStrings.SetValueAt((17 - tempDock), Properties.Resources.DockButtonTabList);
                navigationWinBase.Text                  = Properties.Resources.DockingTabPage1Title;
                unitWinBase.Text                        = Properties.Resources.UnitWindowTitleName;
                imageMapWinBase.Text                    = Properties.Resources.ImageMapTitleName;
                // FixedTabText is given the same strings as Text for the navigation, unit and
                // image map windows, so their tabs keep these names.
                navigationWinBase.FixedTabText          = Properties.Resources.DockingTabPage1Title;
                unitWinBase.FixedTabText                = Properties.Resources.UnitWindowTitleName;
                imageMapWinBase.FixedTabText            = Properties.Resources.ImageMapTitleName;

                c1DockingTabPage2.Text                  = Properties.Resources.UnitWindowTagName_UnitSel;
                c1DockingTabPage5.Text                  = Properties.Resources.UnitWindowTagName_UserLib;

                // Each watch window's TabText is copied from its caption, so both always match the
                // resource text.
                watchDockContent1.Text = Properties.Resources.WatchWindow1;
                watchDockContent1.TabText = watchDockContent1.Text;
                watchDockContent2.Text = Properties.Resources.WatchWindow2;
                watchDockContent2.TabText = watchDockContent2.Text;
                watchDockContent3.Text = Properties.Resources.WatchWindow3;
                watchDockContent3.TabText = watchDockContent3.Text;
                watchDockContent4.Text = Properties.Resources.WatchWindow4;
                watchDockContent4.TabText = watchDockContent4.Text;

                // C1Commandの文字列を取得&設定
                this.c1Command_NewProject.Text = Properties.Resources.ToolMenuProjectNewFileTitle;
                this.c1Command_Open.Text = Properties.Resources.ToolMenuProjectFileOpen;
                this.c1Command_Save.Text = Properties.Resources.ToolMenuProjectSave;
                this.c1Command_Print.Text = Properties.Resources.ToolMenuProjectPrint;
                this.c1Command_UnitWrite_HW.Text = Properties.Resources.ToolMenuOnlineUnitWrite;
                this.c1Command_UnitWrite_FlashHw.Text = Properties.Resources.ToolMenuOnlineUnitWriteFlash;
                this.c1Command_UnitRead.Text = Properties.Resources.ToolMenuOnlineUnitRead;
                this.c1Command_UnitStart.Text = Properties.Resources.ToolMenuOnlineUnitStart;
                this.c1Command_UnitStop.Text = Properties.Resources.ToolMenuOnlineUnitStop;
                this.c1Command_LogicAnalyzer.Text = Properties.Resources.LogicAnalyzer_FormTitle;
                this.c1Command_MonitorStart.Text = Properties.Resources.ToolMenuOnlineMonitorStart;
                this.c1Command_MonitorStop.Text = Properties.Resources.ToolMenuOnlineMonitorStop;
                this.c1Command_MonitorFinish.Text = Properties.Resources.ToolMenuOnlineMonitorFinish;

                //レジストリのドッキングウィンドウの情報を読み込み、復元する
                //情報が存在しない時は、デフォルトのレイアウトを適用する
                if (!this.LoadDockingInfoFromRegistry(new DeserializeDockContent(GetDockingWindow)))
                {
                    // The default layout and maximised state are applied only when nothing could
                    // be restored. Otherwise the stored layout is left as it is.
                    SetDefaultLayout();
                    //ウィンドウを最大化にする
                    this.WindowState = FormWindowState.Maximized;
                }
            }
            catch(GXW2NotIntalledException gxw2Exp)
            {
                // This exception's own message is what the user sees, unlike the other branches,
                // which show fixed resource texts.
                Logger.Error(gxw2Exp.Message);
                MessageBox.Show(gxw2Exp.Message, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            catch (Exception exp)
            {
                // Errors are told apart by exact equality between the message and a resource
                // string, so a changed resource text moves that error into the final generic
                // branch.
                if (exp.Message.Equals(Properties.Resources.Invalid_IO_Number))
                {
                    MessageBox.Show(Properties.Resources.AppStarupError, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Logger.Error(Properties.Resources.Invalid_IO_Number);
                    this.Close();
                }
                else if (exp.Message.Equals(Properties.Resources.DZClientlib_Failed) || exp.Message.Equals(Properties.Resources.DZClientlib_Iinitialize_Failed))
                {
                    Logger.Error(exp.Message);
                    MessageBox.Show(Properties.Resources.DZClientlib_FailedMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
                else if (exp.Message.Equals(Properties.Resources.DZClientlib_ConnectionData_Failed))
                {
                    // For connection data failures, the same resource text is both logged and
                    // shown to the user.
                    Logger.Error(exp.Message);
                    MessageBox.Show(Properties.Resources.DZClientlib_ConnectionData_Failed, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
                else
                {
                    // Every other exception, including ones raised by caption or layout code, is
                    // shown to the user as a DZClient failure.
                    Logger.Error(exp.Message);
                    MessageBox.Show(Properties.Resources.DZClientlib_FailedMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    this.Close();
                }
            }

            // These two lines run after success and after every handled failure, so the status bar
            // always shows the raw start I/O string and bFormLoadDone is true whenever LoadForm
            // returns.
            this.toolStripStatusLabel2.Text = Properties.Resources.StartIONumber_StatusBar + ":" + mStrIONumber;
            this.bFormLoadDone = true;
        }
        /// <summary>
        /// フォーム終了処理
        /// </summary>
        /// <returns>
        /// true：フォームを閉じない（注文・コメント編集時、保存ダイアログでキャンセルを押されたとき）
        /// false：正常時、フォームクローズ
        /// </returns>
        /// <remarks>
        /// 1. 変更確認
        ///    [はい] ：保存後にクロージングを実行
        ///    [いいえ]：保存せずにクロージングを実行
        ///    [キャンセル]：クロージングを中止
        /// 2. 他フォーム破棄
        /// </remarks>
        private Boolean CloseForm()
        {
            // Returns true to cancel closing. It starts as false, so a project with no unsaved
            // edits goes straight to teardown.
            Boolean ret = false;

            // Watch activity is stopped before anything else, whether or not closing is later
            // cancelled.
            StopWatch();
            // モニタ終了処理
            if (mMonitorMode != MonitorMode.NonStart)
            {
                // The transfer object can be null here, so the pause is skipped when it has not
                // been created.
                if (mDataTrans != null)
                {
                    mDataTrans.MonitorProcPause();
                }

                // Each work window's title is used to find the circuit control in its tab. Windows
                // that have no such control are skipped.
                foreach (WindowManager.IManagedWindow window in mWindowManager.WorkWindowList)
                {
                    CircuitBaseUC baseUC = this.GetDispTabUnitUC(window.Text);
                    if (baseUC != null)
                    {
                        baseUC.StopMonitor();
                    }
                }
            }

            CheckInputText();
            // A comment part that is still being edited can veto closing. In that case the method
            // returns true at once and skips saving and teardown.
            CommentPartsUC naviCommentPartsUC = this.mDataMng.GetSelectedCommentPartsUC();
            if (naviCommentPartsUC != null)
            {
                if (!naviCommentPartsUC.CanLeave())
                {
                    ret = true;
                    return (ret);
                }
            }
            // The save prompt appears only for an edited project. The result of SaveProjectFile
            // decides whether closing goes ahead.
            if (ProjectManage.GetInstance().IsProjectEdited == true)
            {
                ret = this.SaveProjectFile();
            }

            // 保存に成功していたら終了処理（キャンセルしていたら終了処理しない）
            if (ret == true)
            {
                // モニタ再開処理
                if (mMonitorMode == MonitorMode.Start)
                {
                    // When closing is cancelled while monitoring was running, both the data
                    // transfer and each work window's monitor are started again, reversing the
                    // pause made above.
                    mDataTrans.MonitorProcStart(mIONumber);
                    foreach (WindowManager.IManagedWindow window in mWindowManager.WorkWindowList)
                    {
                        CircuitBaseUC baseUC = this.GetDispTabUnitUC(window.Text);
                        if (baseUC != null)
                        {
                            baseUC.StartMonitor();
                        }
                    }
                }

                return (ret);
            }

            //モニタしながら終了した場合、後始末してからモニタ中止
            //モニタ中止後にタイマー動作が起こるため、タイマー停止してからモニタ中止処理を行う
            if (mMonitorMode != MonitorMode.NonStart)
            {
                // Monitoring is finished before its panel is removed, which matches the order of
                // the pause step earlier in this method.
                MonitorDataTransFinish();
                RemoveMonitorPanel();
            }

            // レジストリにIO番号を格納
            RegistryOperation regOpe = new RegistryOperation();
            // The raw start I/O string is stored. If this fails, the user sees a message but
            // closing still continues.
            bool bRet = regOpe.SetRegStartIoNum(mStrIONumber);
            if (bRet == false)
            {
                MessageBox.Show(Properties.Resources.StartIo_Save_ErrMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            if (this.bFormLoadDone == true)
            {
                //ドッキングウィンドウの情報をレジストリに格納
                this.SaveDockingInfoToRegistry();

                // Both registry writes happen only after a completed LoadForm, which keeps a
                // half-initialised layout from being saved.
                this.SetParameterInfoFromAPLToRegistry();
            }

            // The project is cleared before handlers are detached and the client manager is
            // disposed.
            ClearProject();

            //メンバ変数のイベント登録を解除
            this.c1DockingTab3.SelectedTabChanged -= new System.EventHandler(this.c1DockingTab3_SelectedTabChanged);
            this.mAllCircuitTabPage.Resize -= new EventHandler(this.c1DockingTab3_Resize);

            // The loop bound of 8 matches the slot count that CloseForm expects in
            // mCounterDetailTabPageArray. Null slots have no handler to remove.
            for (int loop = 0; loop < 8; loop++)
            {
                if (this.mCounterDetailTabPageArray[loop] != null)
                {
                    this.mCounterDetailTabPageArray[loop].Resize -= new EventHandler(this.c1DockingTab3_Resize);
                }
            }
            // The navigation tree's select and double-click notifications are detached, so they no
            // longer call back into this form after teardown.
            this.navigationTreeViewUC1.NaviAfterSelectNotify -= new NavigationTreeViewUC.TreeViewEventHandler(this.NavigationTVAfterSelectNotify);
            this.navigationTreeViewUC1.NaviTVMouseDoubleClickNotify -= new NavigationTreeViewUC.NaviTV_MouseDoubleClick_EventHandler(this.NavigationTVMouseDoubleClickNotify);

            // The field is set to null after disposal, so a second call to CloseForm does not
            // dispose the manager again.
            if (mDzClientMng != null)
            {
                mDzClientMng.Dispose();
                mDzClientMng = null;
            }
            // The project singleton is cleared last, after everything that might still read from
            // it.
            ProjectManage.GetInstance().Clear();

            // On this path ret is still false, which tells the caller to close the form.
            return (ret);
        }

        /// <summary>
        /// フォームアクティベート処理
        /// </summary>
        private void ActivateForm()
        {
            MethodInvoker methodInvoker = null;
            // Only the FPGA write modes (UnitWriteFPGA and UnitWriteFlash_FPGA) bring the transfer
            // form forward. In every other mode this method does nothing.
            if (this.NowTransMode == TransMode.UnitWriteFPGA || this.NowTransMode == TransMode.UnitWriteFlash_FPGA)
            {
                if (this.mDataTransFm != null)
                {
                    try
                    {
                        if (methodInvoker == null)
                        {
                            methodInvoker = delegate ()
                            {
                                this.mDataTransFm.Activate();
                            };
                        }
                        // Invoke runs the delegate on the thread that owns this form's handle and
                        // waits for it to finish, so this call also works from a worker thread.
                        this.Invoke(methodInvoker);
                    }
                    catch (Exception exp)
                    {
                        // Any exception from the invoke or activation is logged as a warning and
                        // swallowed, so activating the main form is never interrupted.
                        Logger.Warn(exp.Message);
                    }
                }
            }
        }
    }
}
