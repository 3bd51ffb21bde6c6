/*
 * Keeps one process-wide registry of dockable tool windows and tabbed work windows, records which
 * of them was activated most recently, and moves them between docked and floating states. A work
 * window floats by being moved into a new FloatForm, whose events feed back into this manager. For
 * each form kind the manager keeps the visibility, floating flag and float rectangle, so they can
 * be saved to and restored from a project file in binary form. An activation history, with the
 * current window at index 0, backs the active-window properties and drives the
 * ActiveWorkWindowChange event. A flag set around every float and dock transition makes that
 * history ignore the intermediate activations those transitions cause. Subscribers to
 * WorkWindowValidate can veto leaving the active work window, and a native message hook then gives
 * activation back to the window being left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using log4net;

using Microsoft.Win32;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// ウィンドウ管理クラス
    /// </summary>
    public class WindowManager
    {
        /// <summary>ログ出力用</summary>
        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>既定のドッキングウィンドウの高さ（比率)</summary>
        public const double DEFAULT_DOCK_WIN_HEIGHT = 0.25;
        /// <summary>
        /// WorkWindowの復元中に発生するイベント用のデリゲート
        /// </summary>
        /// <param name="sender">イベントの発生源</param>
        /// <param name="e">イベント引数</param>
        public delegate void WorkWindowRestoreEventHandler(object sender, WorkWindowRestoreEventArgs e);

        #region 構造体/列挙体

        /// <summary>
        /// WorkWindow復元中に発生するイベント用の引数を格納するクラス
        /// </summary>
        public class WorkWindowRestoreEventArgs : EventArgs
        {
            /// <summary>
            /// 復元を行うウィンドウ
            /// </summary>
            public WindowManager.IManagedWindow Window;
            /// <summary>復元先の表示/非表示状態</summary>
            public bool Visible;
            /// <summary>復元先の浮動状態/ドッキング状態</summary>
            public bool Floating;
        }

        /// <summary>
        /// WorkWindowのメッセージハンドルしていしてるNAtiveWindow
        /// </summary>
        private class MessageHook : NativeWindow
        {
            /// <summary>
            /// Signature for the callback that receives each message routed to a hooked window; m
            /// is passed by reference so the handler can set its result.
            /// </summary>
            public delegate void HookProc(ref System.Windows.Forms.Message m);

            /// <summary>
            /// Both instances in WindowManager subscribe HookWndProc in the constructor, so while a
            /// handle is assigned, its messages go to WindowManager.HookWndProc.
            /// </summary>
            public event HookProc HookWndProc;
            /// <summary>
            /// Overriding WndProc is how a NativeWindow sees the messages for the handle assigned
            /// to it.
            /// </summary>
            protected override void WndProc(ref System.Windows.Forms.Message m)
            {
                // With a subscriber, only the subscriber decides whether the original window
                // procedure sees the message.
                if (null != this.HookWndProc)
                {
                    this.HookWndProc(ref m);
                }
                else
                {
                    // With no subscriber, the message takes the normal NativeWindow path.
                    base.WndProc(ref m);
                }
            }
        }//class MessageHook

        /// <summary>
        /// WorkWindow用情報構造体
        /// </summary>
        private struct WorkWindowInfo
        {
            /// <summary>
            /// Starts an entry that is visible, docked and has no saved float rectangle;
            /// Rectangle.Empty is the marker the manager checks to choose between saved geometry
            /// and the 800x600 default.
            /// </summary>
            public WorkWindowInfo(FormKind kind)
            {
                this.kind = kind;
                this.floating = false;
                this.initialVisibility = true;
                this.floatInfo = Rectangle.Empty;
            }

            /// <summary>WorkWindowの種別</summary>
            public FormKind kind;
            /// <summary>浮動ウィンドウ状態</summary>
            public bool floating;
            /// <summary>表示/非表示状態</summary>
            public bool initialVisibility;
            /// <summary>浮動ウィンドウのサイズ情報</summary>
            public Rectangle floatInfo;
        }
        // 浮動ウィンドウサイズ
        /// <summary>浮動ウィンドウのサイズを表す列挙体</summary>
        private enum FloatWinSize
        {
            /// <summary>浮動ウィンドウの幅の初期値</summary>
            DEFAULT_FLOATING_WORKWINDOW_WIDTH = 800,
            /// <summary>浮動ウィンドウの高さの初期値</summary>
            DEFAULT_FLOATING_WORKWINDOW_HEIGHT = 600
        }
        /// <summary>ウィンドウメッセージ（主要な物のみ）</summary>
        public enum Message
        {
            /// <summary>ウィンドウのアクティブ状態が変更された</summary>
            WM_ACTIVATE = 0x0006,
            /// <summary>クローズメッセージ</summary>
            WM_CLOSE = 0x0010,
            /// <summary>マウスでクリックされた</summary>
            WM_MOUSEACTIVATE = 0x0021,
            /// <summary>NC領域の左マウスボタンが押された</summary>
            WM_NCLBUTTONDOWN = 0x00A1,
            /// <summary>NC領域の左マウスボタンがダブルクリックされた</summary>
            WM_NCLBUTTONDBLCLK = 0x00A3,
            /// <summary>NC領域の右マウスボタンが押された</summary>
            WM_NCRBUTTONDOWN = 0x00A4,
            /// <summary>アクセラレータキーが押された</summary>
            WM_SYSCOMMAND = 0x0112,
            /// <summary>クライアント領域の左マウスボタンが押された</summary>
            WM_LBUTTONDOWN = 0x0201,
            /// <summary>クライアント領域の左マウスボタンがダブルクリックされた</summary>
            WM_LBUTTONDBLCLK = 0x0203,
            /// <summary>ユーザー定義メッセージ</summary>
            WM_USER = 0x0400,
            /// <summary>アクティベートの抑制メッセージ</summary>
            WM_CANCELACTIVATEEND = 0x0401
        }
        /// <summary>WM_ACTIVATEのWParam用パラメータ</summary>
        public enum WmActivate
        {
            /// <summary>非アクティブ</summary>
            WA_INACTIVE = 0,
            /// <summary>アクティブ</summary>
            WA_ACTIVE = 1,
            /// <summary>リンク先をアクティブ化</summary>
            WA_CLICKACTIVE = 2
        }
        /// <summary>WM_MOUSEACTIVATEの戻り値用パラメータ</summary>
        public enum MouseActivate
        {
            /// <summary>ウィンドウをアクティブ化し、WMメッセージを適切な子ウィンドウに送信</summary>
            MA_ACTIVATE = 1,
            /// <summary>ウィンドウをアクティブ化し、WMメッセージを親に送信せず、適切な子ウィンドウに送信</summary>
            MA_ACTIVATEANDEAT,
            /// <summary>ウィンドウをアクティブ化せず、WMメッセージを適切な子ウィンドウに送信</summary>
            MA_NOACTIVATE,
            /// <summary>ウィンドウをアクティブ化せず、WMメッセージを親に送信せず、適切な子ウィンドウに送信</summary>
            MA_NOACTIVATEANDEAT
        }
        /// <summary>WM_NCLBUTTONDOWNのwParam用パラメータ</summary>
        public enum HitTest
        {
            /// <summary>HTCAPTION（タイトルバー上）</summary>
            HT_CAPTION = 2,
            /// <summary>HTCLIENT（クライアント領域上）</summary>
            HT_CLIENT = 1
        }
        /// <summary>WM_SYSCOMMANDのwParam用パラメータ</summary>
        public enum SysCommand
        {
            /// <summary>SC_SIZE（サイズ変更開始）</summary>
            SC_SIZE = 0xF000,
            /// <summary>SC_MOVE（ウィンドウ移動開始）</summary>
            SC_MOVE = 0xF010,
            /// <summary>SC_CLOSE（アプリケーション終了）</summary>
            SC_CLOSE = 0xF060
        }
        /// <summary>ウィンドウサイズ列挙体</summary>
        /// <remarks>ウィンドウの初期サイズ（設計サイズ）指定に使用する</remarks>
        public enum WinSize
        {
            /// <summary>プロジェクトウィンドウの幅</summary>
            ProjectWinWidth = 247,
            /// <summary>単体テスト単位ウィンドウの幅</summary>
            UnitsWinWidth = 251,
            /// <summary>ウォッチウィンドウの高さ</summary>
            WatchWinHeight = 300
        }

        #endregion

        #region メンバ
        /// <summary>WindowManagerのインスタンス</summary>
        private static WindowManager _Instance;
        /// <summary>メインフレームへの参照</summary>
        private MainFrame mMain = null;
        /// <summary>管理対象のウィンドウの一覧情報</summary>
        private List<IManagedWindow> mManagedWindowList = new List<IManagedWindow>();
        /// <summary>アクティブウィンドウの一覧情報</summary>
        /// <remarks>このリストの先頭がアクティブウィンドウ、以降が逆順となります。</remarks>
        private List<IManagedWindow> mActiveWindowList = new List<IManagedWindow>();
        /// <summary>WorkWindow用情報リスト</summary>
        private List<WorkWindowInfo> mWorkWinInfoList = new List<WorkWindowInfo>();
        /// <summary>WorkWindow用NativeWindow格納用（メッセージ捕捉用）</summary>
        private MessageHook mFromWinMH = new MessageHook();
        /// <summary>WorkWindow用NativeWindow格納用（メッセージ捕捉用）</summary>
        private MessageHook mToWinMH = new MessageHook();
        /// <summary>
        /// DockingWindowでShow（ShowContextMenu）が実行された時に発生します。
        /// </summary>
        /// <remarks>EventArgsはEmptyを返します。EventArgs.Empty</remarks>
        public event EventHandler DockContextMenuShow;
        /// <summary>
        /// WorkWindowのドッキング時に発生します。
        /// </summary>
        public event EventHandler WorkWindowDocking;
        /// <summary>
        /// WorkWindowの復元時に発生します。
        /// </summary>
        public event WorkWindowRestoreEventHandler WorkWindowRestore;
        /// <summary>
        /// キーイベント等の発生でActive状態のWorkWindowが変更される前に発生します。(Cancel可能)
        /// </summary>
        /// <remarks>
        /// モーダルダイアログには適応されません。
        /// </remarks>
        public event CancelEventHandler WorkWindowValidate;
        /// <summary>
        /// ActiveのWorkWindowが変更される時に発生します。(変更後に)
        /// </summary>
        public event EventHandler ActiveWorkWindowChange;

        #region プロパティ

        /// <summary>メインフレームを取得/設定※設定は起動時に1回のみ</summary>
        public MainFrame MainFrame
        {
            // The frame stored here is used to centre new floating windows, and it is activated
            // before docking and when IsDocking is set to true, so it must be assigned before any
            // of those paths run.
            get { return this.mMain; }
            set { this.mMain = value; }
        }
        /// <summary>
        /// ドッキングウィンドウのリストを取得する。
        /// </summary>
        public List<IManagedWindow> DockingWindowList
        {
            // Each of these list properties builds a new list with FindAll, so callers may change
            // the result without touching the manager's own lists.
            get { return this.mManagedWindowList.FindAll(delegate(IManagedWindow p) { return WindowType.DockingWindow == p.Type; }); }
        }
        /// <summary>
        /// WorkWindowのリストを取得する。
        /// </summary>
        public List<IManagedWindow> WorkWindowList
        {
            get { return this.mManagedWindowList.FindAll(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type; }); }
        }
        /// <summary>
        /// 表示状態のWorkWindowのリストを取得する。
        /// </summary>
        public List<IManagedWindow> VisibleWorkWindowList
        {
            // Returns only work windows whose IsHidden is false, in registration order.
            get { return this.mManagedWindowList.FindAll(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type && false == p.IsHidden; }); }
        }
        /// <summary>
        /// アクティブウィンドウのリストを取得する。
        /// </summary>
        public List<IManagedWindow> ActiveWorkWindowList
        {
            // Order follows the activation history, so index 0 is the work window activated most
            // recently.
            get { return this.mActiveWindowList.FindAll(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type; }); }
        }
        /// <summary>
        /// アクティブウィンドウを取得する。
        /// </summary>
        public IManagedWindow ActiveWindow
        {
            // Yields element 0 of the history, which SetActiveWindow keeps as the latest
            // activation, or null when the history is empty.
            get { return this.mActiveWindowList.Find(delegate(IManagedWindow p) { return (0 == this.mActiveWindowList.IndexOf(p)); }); }
        }
        /// <summary>
        /// アクティブだったまたはアクティブであるWorkWindowを取得する。
        /// </summary>
        public IManagedWindow ActiveWorkWindow
        {
            // The first work window in the history; it stays set while a docking window is at the
            // front and is null only when no work window is in the history.
            get { return this.mActiveWindowList.Find(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type; }); }
        }
        /// <summary>
        /// ドラッグ＆ドロップ実施中か判定し、値を設定する。
        /// </summary>
        public bool IsDocking
        {
            set
            {
                // 終了操作がIsDocking = ture中に発生
                if (true == value)
                {
                    // Setting true activates the main frame first, then raises the same flag that
                    // SetActiveWindow and UnsetActiveWindow check, so history updates stop until
                    // false is set.
                    this.mMain.Activate();
                }
                this.mIsFloatingOrDocking = value;
            }
            get
            {
                return this.mIsFloatingOrDocking;
            }
        }


        #endregion

        /// <summary>浮動化/ドッキング処理中かどうか</summary>
        private bool mIsFloatingOrDocking = false;

        #endregion

        /// <summary>
        /// WindowManagerの動的生成を行います。
        /// </summary>
        private WindowManager()
        {
            // The static SystemEvents subscription lets floating windows be pulled back onto the
            // screen after the display layout changes.
            SystemEvents.DisplaySettingsChanged += new EventHandler(this.SystemEvents_DisplaySettingsChanged);
            //IMP WorkWindow操作用（Themeによるウィンドウのチラつき改善のため）
            this.mFromWinMH.HookWndProc += new MessageHook.HookProc(HookWndProc);
            // Both hooks route to one handler; which hook receives a message depends only on the
            // handle ProcessActiveForm assigned to it.
            this.mToWinMH.HookWndProc += new MessageHook.HookProc(HookWndProc);
        }

        #region イベントハンドラ

        /// <summary>
        /// 表示解像度が変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            // 浮動ウィンドウの位置をチェック
            foreach (IManagedWindow win in this.mManagedWindowList)
            {
                // Only floating windows are checked, since docked ones sit inside the main frame.
                if (true == win.IsFloat)
                {
                    this.AdjustFormLocation(win.FloatWindow);
                }
            }
        }

        /// <summary>
        /// 浮動状態ウィンドウがアクティブになった時の処理
        /// </summary>
        private void FloatForm_Activated(object sender, EventArgs e)
        {
            // Any activation of a floating form counts as activation of the tab page it hosts,
            // which keeps that work window at the front of the history.
            this.SetActiveWindow((sender as FloatForm).GetTabPage());
        }
        /// <summary>
        /// 浮動状態ウィンドウのロード時処理
        /// </summary>
        private void FloatForm_Load(object sender, EventArgs e)
        {
            // Runs when the form first loads, so a saved position that lies off the current
            // screens is corrected before the form is seen.
            this.AdjustFormLocation(sender as Form);
        }
        /// <summary>
        /// 浮動状態ウィンドウのクローズ開始時処理
        /// </summary>
        private void FloatForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If another handler already cancelled the close, the bounds are not recorded.
            if (true == e.Cancel)
            {
                return;
            }
            // 処理
            CustomDockingTabPage page = (sender as FloatForm).GetTabPage();
            // Records the form's current bounds with floating set, so a later float or project
            // save reuses this position and size.
            this.SetWorkWinInfo(page.Kind, true, page.FloatWindow.Bounds);
        }
        /// <summary>
        /// 浮動状態ウィンドウのクローズ時処理
        /// </summary>
        private void FloatForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The page is read before RemoveTabPage detaches it from the form.
            CustomDockingTabPage page = (sender as FloatForm).GetTabPage();
            (sender as FloatForm).RemoveTabPage();

            // フォームクローズ中はフォーム遷移とはしない。
            if (true == this.mIsFloatingOrDocking)
            {
                // During a float or dock transition the close is part of that transition, so the
                // history is left alone and no other window is activated.
                return;
            }

            // Drops the closed page from the history and raises ActiveWorkWindowChange with a null
            // window.
            this.UnsetActiveWindow(page);
            // The preferred replacement is the most recently activated work window that is still
            // floating.
            IManagedWindow work = this.mActiveWindowList.Find(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type && true == p.IsFloat; });
            // CustomDockingTabPageを取得していないとき
            if (null == work)
            {
                // Failing that, the selected tab of the tab control that holds the most recent
                // work window is chosen.
                if (null != this.ActiveWorkWindow)
                {
                    CustomDockingTab tab = (this.ActiveWorkWindow as CustomDockingTabPage).Parent as CustomDockingTab;
                    if (null != tab)
                    {
                        work = tab.SelectedTab as CustomDockingTabPage;
                    }
                }
            }
            // 別のCustomDockingTabPageをアクティブにする
            if (null != work)
            {
                //work→明示的にアクティベートしないと、ToolStripの中に存在するToolStripが同時に復元してしまう。
                (work as CustomDockingTabPage).Activate();
            }
        }


        /// <summary>
        /// 浮動ウィンドウのコンテキストメニュー表示時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FloatForm_ContextMenuShow(object sender, EventArgs e)
        {
            // Forwards the float form's context-menu notification with the original sender, so
            // subscribers can see which FloatForm showed its menu.
            if (null != this.DockContextMenuShow)
            {
                this.DockContextMenuShow(sender, e);
            }
        }
        /// <summary>
        /// ウィンドウのドッキング要求処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FloatForm_WindowDocking(object sender, EventArgs e)
        {
            // A dock request from the floating form goes through DockWorkWindow, so
            // WorkWindowValidate can still cancel it.
            this.DockWorkWindow((sender as FloatForm).GetTabPage());
        }
        /// <summary>
        /// ウィンドウプロシージャのメッセージ補足時処理
        /// </summary>
        /// <param name="m"></param>
        private void HookWndProc(ref System.Windows.Forms.Message m)
        {
            // Runs only for handles that ProcessActiveForm assigned to mFromWinMH or mToWinMH
            // after a WorkWindowValidate cancel.
            switch (m.Msg)
            {
                // While a window is hooked, its activation and system-command messages are dropped
                // without reaching the original window procedure, so it cannot change activation
                // or start a move, size or close before the posted end message arrives.
                case ((int)Message.WM_ACTIVATE):
                case ((int)Message.WM_SYSCOMMAND):
                    break;
                // ProcessActiveForm posts this message to the window that was losing activation;
                // its lParam holds the intended target's handle, or zero.
                case ((int)Message.WM_CANCELACTIVATEEND):
                    {
                        // Releases the hook on the losing window first, so the Activate call below
                        // reaches its own window procedure instead of being dropped as
                        // WM_ACTIVATE.
                        NativeWindow.FromHandle(m.HWnd).ReleaseHandle();
                        Form form = Control.FromHandle(m.HWnd) as Form;
                        if (null != form)
                        {
                            // Activating the window that was being left undoes the switch that the
                            // validate handler cancelled.
                            form.Activate();
                        }
                        // A zero lParam means no target form was found, so mToWinMH was never
                        // assigned and there is nothing to release.
                        if (IntPtr.Zero != m.LParam)
                        {
                            NativeWindow.FromHandle(m.LParam).ReleaseHandle();
                        }
                    }
                    break;
                default:
                    // Any other message goes to the original window procedure through the
                    // NativeWindow wrapping this handle, so painting and input continue as usual.
                    NativeWindow.FromHandle(m.HWnd).DefWndProc(ref m);
                    break;
            }
        }
        #endregion
        #region public メソッド

        /// <summary>
        /// WindowManagerのインスタンスを取得します。
        /// </summary>
        /// <returns>WindowManagerのインスタンス</returns>
        public static WindowManager GetInstance()
        {
            // Created on the first call; every later call returns the same instance, so all
            // callers share one set of lists and events.
            if (null == WindowManager._Instance)
            {
                WindowManager._Instance = new WindowManager();
            }

            return WindowManager._Instance;
        }
        /// <summary>
        /// 指定したウィンドウを浮動させます。
        /// </summary>
        /// <param name="window">浮動状態にしたいウィンドウ</param>
        /// <param name="location">浮動ウィンドウの表示位置</param>
        /// <param name="active">おくられた時点でアクティブにするか</param>
        public void Float(IManagedWindow window, Point location, bool active = true)
        {
            // 処理
            if (null != window && false == window.IsFloat)
            {
                //引数チェック
                try
                {
                    // Type selects the concrete class, so a DockingWindow must be a
                    // CustomDockContent and a WorkWindow a CustomDockingTabPage; any other type is
                    // ignored.
                    if (WindowType.DockingWindow == window.Type)
                    {
                        //dockContent
                        this.FloatDockingWindow(window as CustomDockContent, active);
                    }
                    else if (WindowType.WorkWindow == window.Type)
                    {
                        //page
                        this.FloatWorkWindow(window as CustomDockingTabPage, location, active);
                    }
                }
                catch (Exception e)
                {
                    // Failures are logged and swallowed, so the caller cannot tell whether the
                    // window actually floated.
                    WindowManager.Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// 指定したウィンドウをドッキングをさせます。
        /// </summary>
        /// <param name="window">ドッキングさせたいウィンドウ</param>
        public void Dock(IManagedWindow window)
        {
            //処理
            if (null != window && true == window.IsFloat)
            {
                //引数チェック
                try
                {
                    // Same dispatch as Float: docking windows change state through the docking
                    // library, while work windows pass the validate check in DockWorkWindow.
                    if (WindowType.DockingWindow == window.Type)
                    {
                        //dockContent
                        this.DockDockingWindow(window as CustomDockContent);
                    }
                    else if (WindowType.WorkWindow == window.Type)
                    {
                        //page
                        this.DockWorkWindow(window as CustomDockingTabPage);
                    }
                }
                catch (Exception e)
                {
                    WindowManager.Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// 指定したウィンドウの移動要求を発行します。
        /// </summary>
        /// <param name="window">移動を行うウィンドウ</param>
        public void Move(IManagedWindow window)
        {
            // 処理
            if (null != window && true == window.IsFloat && null != window.FloatWindow)
            {
                // WM_SYSCOMMAND with SC_MOVE starts the system's move loop on the floating form;
                // SendMessage waits until the window procedure has handled it.
                WindowManager.SendMessage(window.FloatWindow.Handle, ((int)WindowManager.Message.WM_SYSCOMMAND), ((int)WindowManager.SysCommand.SC_MOVE), 0);
            }
        }
        /// <summary>
        /// 指定したウィンドウのサイズ変更要求を発行します。
        /// </summary>
        /// <param name="window">サイズ変更を行うウィンドウ</param>
        public void Resize(IManagedWindow window)
        {
            // 処理
            if (null != window && true == window.IsFloat && null != window.FloatWindow)
            {
                // Same as Move but with SC_SIZE, which starts the system's sizing loop.
                WindowManager.SendMessage(window.FloatWindow.Handle, ((int)WindowManager.Message.WM_SYSCOMMAND), ((int)WindowManager.SysCommand.SC_SIZE), 0);
            }
        }
        /// <summary>
        /// 指定したウィンドウを非表示状態にします。
        /// </summary>
        /// <param name="window">非表示化するウィンドウ</param>
        public void Close(IManagedWindow window)
        {
            // 処理
            if (null != window)
            {
                //引数チェック
                try
                {
                    // Close only hides the window; it stays registered and keeps its saved info
                    // until RemoveWindow is called.
                    if (WindowType.DockingWindow == window.Type)
                    {
                        //dockContent
                        (window as CustomDockContent).Hide();
                    }
                    else if (WindowType.WorkWindow == window.Type)
                    {
                        //page
                        (window as CustomDockingTabPage).Hide();
                    }
                }
                catch (Exception e)
                {
                    WindowManager.Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// 指定したウィンドウをアクティブ化します。
        /// </summary>
        /// <remarks>対象ウィンドウにAddWindow()済みであることを想定しています。</remarks>
        /// <param name="window">アクティブ化を行うウィンドウ</param>
        public void Activate(IManagedWindow window)
        {
            if (null != window)
            {
                //引数チェック
                try
                {
                    // Dispatches by Type to the concrete class's own Activate; any history update
                    // then depends on the activation events that class raises.
                    if (WindowType.DockingWindow == window.Type)
                    {
                        //『Activateするとイベント発生しない』
                        (window as CustomDockContent).Activate();
                    }
                    else if (WindowType.WorkWindow == window.Type)
                    {
                        //『Activateするとイベント発生しない』
                        (window as CustomDockingTabPage).Activate();
                    }
                }
                catch (Exception e)
                {
                    WindowManager.Logger.Error(e);
                }
            }
        }
        /// <summary>
        /// 表示状態のWorkWindowを、アクティブなWorkWindowを最後にしてクローズします。
        /// </summary>
        public void CloseVisibleWorkWindow()
        {
            // The active work window is read before the loop and closed last; if there is none,
            // the final Close receives null and does nothing.
            IManagedWindow current = this.ActiveWorkWindow;
            // The loop runs over a fresh list from VisibleWorkWindowList, so hiding windows inside
            // it does not change the sequence being iterated.
            foreach (IManagedWindow p in this.VisibleWorkWindowList)
            {
                if (current != p)
                {
                    this.Close(p);
                }
            }
            this.Close(current);
        }
        /// <summary>
        /// WindowManagerにIManagedWindowを引数で指定したIManagedWindoeオブジェクトを管理対象に追加します。
        /// </summary>
        /// <param name="window">追加を行うウィンドウ</param>
        /// <remarks>ウィンドウの復元前に管理対象に追加することで、復元した状態を重複して管理対象にしないようにします。</remarks>
        public void AddWindow(IManagedWindow window)
        {
            // 引数がNullではないのを確認
            // 引数がリストに存在しないのを確認
            if (null != window && false == this.mManagedWindowList.Contains(window))
            {
                // リストに追加
                this.mManagedWindowList.Add(window);

                // A work window gets a per-kind info entry unless one already exists, for example
                // one loaded by RestoreWorkWindowInfo, whose saved state must be kept.
                if (WindowType.WorkWindow == window.Type)
                {
                    // 復元用にウィンドウ情報を保持
                    CustomDockingTabPage work = window as CustomDockingTabPage;
                    // The info list holds structs, so Find returns a copy; an entry whose kind
                    // reads FormKind.None is treated as missing.
                    WindowManager.WorkWindowInfo info = this.mWorkWinInfoList.Find(delegate(WindowManager.WorkWindowInfo p) { return work.Kind == p.kind; });
                    if (FormKind.None == info.kind)
                    {
                        // The new entry is docked, visible and has an empty float rectangle.
                        this.SetWorkWinInfo(work.Kind, false, Rectangle.Empty);
                    }
                }
            }
        }
        /// <summary>
        /// WindowManagerにIManagedWindowを引数で指定したIManagedWindoeオブジェクトを管理対象から除去します。
        /// </summary>
        /// <param name="window">除去を行うウィンドウ</param>
        /// <remarks>管理対象状態の解除は、ウィンドウのクローズ時に行ってください。</remarks>
        public void RemoveWindow(IManagedWindow window)
        {
            // 引数がNullではないのを確認
            // 引数がリストに存在するのを確認
            if (null != window && true == this.mManagedWindowList.Contains(window))
            {
                // The info entry is dropped by kind, so a later AddWindow of the same kind starts
                // from defaults.
                if (WindowType.WorkWindow == window.Type)
                {
                    // WorkWindowの情報を削除
                    this.RemoveWorkWinInfo((window as CustomDockingTabPage).Kind);
                }
                // Removing the window from the history here raises no ActiveWorkWindowChange,
                // unlike UnsetActiveWindow.
                if (this.mActiveWindowList.Contains(window))
                {
                    this.mActiveWindowList.Remove(window);
                }
                // リストから削除
                this.mManagedWindowList.Remove(window);
            }
        }
        /// <summary>
        /// WindowManagerが管理するウィンドウを取得します。
        /// </summary>
        /// <param name="text">名前</param>
        public IManagedWindow GetWindow(string text)
        {
            // Matches on Text and returns the first match in registration order, or null;
            // RestoreActiveWorkWindowList uses this to map saved titles back to windows.
            return this.mManagedWindowList.Find(delegate(IManagedWindow p) { return text == p.Text; });
        }
        /// <summary>
        /// WorkWindowを復元します。
        /// </summary>
        public void RestoreWorkWindow(CustomDockingTabPage page)
        {
            if (null != page)
            {
                // Without an info entry for the page's kind, nothing is restored.
                WindowManager.WorkWindowInfo info = this.mWorkWinInfoList.Find(delegate(WindowManager.WorkWindowInfo p) { return page.Kind == p.kind; });
                if (FormKind.None != info.kind)
                {
                    // Visibility is read from the saved info before the event, so subscribers
                    // cannot change which branch runs below.
                    bool Visible = info.initialVisibility;

                    // イベント発生箇所で必要な操作を実施する（MainForm）
                    if (null != this.WorkWindowRestore)
                    {
                        // Subscribers receive the saved visibility and floating state and do the
                        // actual showing or floating; this method only updates its own lists
                        // afterwards.
                        WorkWindowRestoreEventArgs eventArgs = new WorkWindowRestoreEventArgs();
                        eventArgs.Window = page;
                        eventArgs.Visible = info.initialVisibility;
                        eventArgs.Floating = info.floating;
                        this.WorkWindowRestore(this, eventArgs);
                    }

                    if (true == Visible)
                    {
                        // 対象のウィンドウの削除
                        IManagedWindow temp = this.mManagedWindowList.Find(delegate(IManagedWindow p) { return page.Name == p.Name; });
                        // Any registered window with the same Name is replaced by this page, which
                        // goes to the end of the list, so a restored instance is registered
                        // exactly once.
                        if (null != temp)
                        {
                            this.mManagedWindowList.Remove(temp);
                        }
                        // 再度追加
                        this.mManagedWindowList.Add(page);

                        // 追加を行う前に発生したイベントによって、すでに追加が行われている場合を考慮する
                        // SetActiveWindowでは既に追加されているかの判断を持っていないので引数を
                        // 変更しないで済むようにここで処理する
                        if (false == this.mActiveWindowList.Contains(page))
                        {
                            // The page is added at the end of the history, not the front, so
                            // restoring does not change which window counts as active.
                            this.mActiveWindowList.Add(page);
                        }
                    }
                    else
                    {
                        // 再表示が行われない場合

                        int pos = this.mWorkWinInfoList.IndexOf(info);
                        // The entry is a struct copy, so the change is written back by index;
                        // resetting visibility to true means the next restore of this kind shows
                        // the window.
                        info.initialVisibility = true;
                        this.mWorkWinInfoList[pos] = info;
                    } //if ( true == Visible )
                } //if ( FormKind.None != info.kind )
            } //if ( null != page )
        } //public void RestoreWorkWindow( CustomDockingTabPage page )
        /// <summary>
        /// WindowManagerにウィンドウのアクティブ化情報を供給します。
        /// </summary>
        /// <param name="window">アクティブ化を行うウィンドウ</param>
        /// <param name="forceEvent">アクティブイベントを強制的に発生させる時はtrue</param>
        /// <remarks>ウィンドウの『アクティブ』イベント発生時にメインフレームから呼び出すことを想定しています。
        /// mActiveWindowList[0]がアクティブウィンドウとなるように挿入を行います。</remarks>
        public void SetActiveWindow(IManagedWindow window, bool forceEvent = false)
        {
            // Ignored during float or dock transitions, because the library and FloatForm activate
            // windows at intermediate steps.
            if (true == this.mIsFloatingOrDocking)
            {
                //アクティブウィンドウの履歴登録が行われないのを防ぐ
                return;
            }
            if (null != window)
            {
                // もしウィンドウが追加されていなかった場合、何もしない
                if (null != this.mManagedWindowList.Find(delegate(IManagedWindow p) { return window.Name == p.Name; }))
                {
                    // Windows are matched to the registry by Name, and unregistered windows never
                    // enter the history.
                    if (WindowType.DockingWindow == window.Type)
                    {
                        //既に登録されていたら、削除
                        if (true == this.mActiveWindowList.Contains(window))
                        {
                            // Removing and then inserting at 0 keeps each window in the history at
                            // most once, ordered from most to least recent.
                            this.mActiveWindowList.Remove(window);
                        }
                        //リスト先頭に挿入
                        this.mActiveWindowList.Insert(0, window);
                    }
                    else if (WindowType.WorkWindow == window.Type)
                    {
                        /*
                        * 条件：既に登録されていたWindowが、先頭にあるときはAcitveのイベント発生しない。
                        * 1.先頭に既に登録されているWindowは？
                        * 2.引数のwindowと比較して、違うときだけアクティブになったWindowにイベントが発生。
                        * 3.全てのWindowを非表示、閉じると非表示となるWindowにイベントが発生。
                       */
                        IManagedWindow oldActiveWorkWindow = this.mActiveWindowList.Find(delegate(IManagedWindow p) { return WindowType.WorkWindow == p.Type; });
                        //既に登録されていたら、削除
                        if (true == this.mActiveWindowList.Contains(window))
                        {
                            // For example, take history [A, D], with A a work window and D a
                            // docking window. Activating work window B gives [B, A, D] and raises
                            // the event, because B differs from A. Activating D then gives [D, B,
                            // A] with no event. Activating B again gives [B, D, A] and still
                            // raises no event, because B was already the latest work window.
                            this.mActiveWindowList.Remove(window);
                        }
                        //リスト先頭に挿入
                        this.mActiveWindowList.Insert(0, window);
                        // forceEvent lets a caller raise the change event even when the same work
                        // window is activated again.
                        if (window != oldActiveWorkWindow || true == forceEvent)
                        {
                            //WorkWindowのアクティブ変更時に発生する処理
                            if (null != this.ActiveWorkWindowChange)
                            {
                                // The newly active work window is passed as the sender.
                                this.ActiveWorkWindowChange(window, EventArgs.Empty);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// アクティブ化情報を更新します。
        /// </summary>
        /// <param name="window">非アクティブ化を行うウィンドウ</param>
        public void UnsetActiveWindow(IManagedWindow window)
        {
            // Skipped during transitions for the same reason as in SetActiveWindow.
            if (true == this.mIsFloatingOrDocking)
            {
                //非アクティブウィンドウの履歴登録が行われないのを防ぐ
                return;
            }
            // A window that is not in the history, including null, causes no change and no event.
            if (true == this.mActiveWindowList.Contains(window))
            {
                this.mActiveWindowList.Remove(window);
                //WorkWindowの場合はアクティブイベントを疑似発行する
                if (WindowType.WorkWindow == window.Type && null != this.ActiveWorkWindowChange)
                {
                    // A null sender tells subscribers that the work window was deactivated and
                    // this method chose no replacement.
                    this.ActiveWorkWindowChange(null, EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// WorkWindowのアクティブ化状態が解除された場合の再生成用リストを復元させる。
        /// </summary>
        /// <param name="textList">アクティブ状態だったWorkWindowのタイトルのリスト</param>
        public void RestoreActiveWorkWindowList(List<string> textList)
        {
            // Rebuilds the history from saved titles in the given order; titles that match no
            // registered window are skipped.
            List<IManagedWindow> activeList = new List<IManagedWindow>();
            foreach (string p in textList)
            {
                IManagedWindow works = this.GetWindow(p);
                if (null != works)
                {
                    activeList.Add(works);
                }
            }
            // Docking windows keep their current relative order but move behind all restored work
            // windows; work windows missing from textList leave the history.
            foreach (IManagedWindow dock in this.mActiveWindowList.FindAll(delegate(IManagedWindow p) { return WindowType.DockingWindow == p.Type; }))
            {
                activeList.Add(dock);
            }

            // The list is cleared and refilled rather than replaced, so the same list object stays
            // in use.
            this.mActiveWindowList.Clear();
            foreach (IManagedWindow w in activeList)
            {
                this.mActiveWindowList.Add(w);
            }
        }
        /// <summary>
        /// ウィンドウの情報を復元させる。
        /// </summary>
        /// <param name="winInfo">ウィンドウ情報</param>
        public void RestoreWorkWindowInfo(WindowInfo winInfo)
        {
            // A null list, which ReadWindowDataFromBinary returns after a read failure, leaves the
            // current info untouched.
            if (null != winInfo.winInfoDataList)
            {
                // Otherwise every existing entry is replaced by the saved ones.
                this.mWorkWinInfoList.Clear();

                foreach (WindowInfoData wid in winInfo.winInfoDataList)
                {
                    WorkWindowInfo info = new WorkWindowInfo((FormKind)wid.kind);
                    // Convert.ToBoolean treats any nonzero stored value as true.
                    info.initialVisibility = Convert.ToBoolean(wid.visible);
                    info.floating = Convert.ToBoolean(wid.floating);
                    // Left and top are read back as signed 16-bit values, which undoes the
                    // unsigned cast in GetData4ProjectFormat_Window. A left of -10 is saved as
                    // 65526 and read back as -10, so windows left of or above the primary screen
                    // keep their position.
                    info.floatInfo = new Rectangle((short)wid.left, (short)wid.top, wid.width, wid.height);
                    this.mWorkWinInfoList.Add(info);
                }
            }
        }
        /// <summary>
        /// ウィンドウの情報をファイル保存用に取得する。
        /// </summary>
        /// <param name="winInfo">情報の格納先</param>
        /// <returns>取得したウィンドウ情報の数</returns>
        public int GetData4ProjectFormat_Window(ref WindowInfo winInfo)
        {
            // Only registered work windows are saved; docking windows are not part of this data.
            List<WindowInfoData> list = new List<WindowInfoData>();
            foreach (IManagedWindow w in this.WorkWindowList)
            {
                // Note WorkWindowのみ記録
                CustomDockingTabPage page = (CustomDockingTabPage)w;
                // A floating page has its stored rectangle refreshed from the live form, with
                // floating set, before its data is saved.
                if (true == page.IsFloat)
                {
                    this.SetWorkWinInfo(page.Kind, true, page.FloatWindow.Bounds);
                }

                // 情報を取得
                WindowManager.WorkWindowInfo info = this.mWorkWinInfoList.Find(delegate(WindowManager.WorkWindowInfo p) { return page.Kind == p.kind; });
                if (FormKind.None != info.kind)
                {
                    WindowInfoData data = new WindowInfoData();
                    data.kind = (ushort)info.kind;
                    // Visibility comes from the page's current IsHidden, not from the stored
                    // initial visibility.
                    data.visible = Convert.ToUInt16(false == page.IsHidden);
                    data.floating = Convert.ToUInt16(info.floating);

                    //NOTE 浮動表示の時のみ、情報を取得
                    if (Rectangle.Empty != info.floatInfo)
                    {
                        // Coordinates are cast to unsigned 16-bit, so negative positions wrap and
                        // are reversed on load; without a saved rectangle these fields keep
                        // whatever a new WindowInfoData holds.
                        data.top = (ushort)info.floatInfo.Location.Y;
                        data.left = (ushort)info.floatInfo.Location.X;
                        data.width = (ushort)info.floatInfo.Size.Width;
                        data.height = (ushort)info.floatInfo.Size.Height;
                    }

                    list.Add(data);
                }
            }

            // ReadWindowDataFromBinary reads numWin records, so numWin is set from the list just
            // built.
            winInfo.numWin = (UInt16)list.Count;
            winInfo.winInfoDataList = list;

            return list.Count;
        }

        /// <summary>
        /// ウィンドウ情報をバイナリにて書き込みます。
        /// </summary>
        /// <param name="writer">出力先</param>
        /// <param name="winInfo">出力対象</param>
        public void WriteWindowDataToBinary(System.IO.BinaryWriter writer, WindowInfo winInfo)
        {
            // Layout: the window count first, then each record as ProjectFile.WriteTo serializes
            // it, in list order.
            writer.Write(winInfo.numWin);
            foreach (WindowInfoData w in winInfo.winInfoDataList)
            {
                // The count written above must equal the number of records written here, because
                // the reader loops numWin times.
                ProjectFile.WriteTo<WindowInfoData>(writer, w);
            }
        }

        /// <summary>
        ///  ウィンドウ情報をバイナリから読み込みます。
        /// </summary>
        /// <param name="reader">バイナリ入力用のreader</param>
        /// <returns>読み込んだデータ</returns>
        public WindowInfo ReadWindowDataFromBinary(System.IO.BinaryReader reader)
        {
            WindowInfo windows;
            windows = new WindowInfo();

            try
            {
                // The list is created before any read, so the catch block below always has a list
                // to clear.
                windows.winInfoDataList = new List<WindowInfoData>();
                // Reads the count that WriteWindowDataToBinary writes first.
                windows.numWin = reader.ReadUInt16();

                for (int i = 0; i < windows.numWin; ++i)
                {
                    WindowInfoData winData = ProjectFile.ReadFrom<WindowInfoData>(reader);
                    windows.winInfoDataList.Add(winData);
                }
            }
            catch (Exception)
            {
                //失敗したら
                //エラーだけど、ログには出力しない
                windows.winInfoDataList.Clear();
                // Any failure yields a null list and a zero count, which RestoreWorkWindowInfo
                // treats as nothing to restore; partly read records are discarded.
                windows.winInfoDataList = null;
                windows.numWin = 0;
            }
            return windows;
        }

        /// <summary>
        /// アクティベート（ウィンドウがアクティブかを識別して）メッセージかをチェックする。
        /// </summary>
        /// <param name="m">メッセージ</param>
        /// <returns>アクティベートのキャンセルを行うなら、true</returns>
        /// <remarks>WndProcの処理とは非常に相性が悪い処理なので、WndProcで真偽値により処理を制御しています。</remarks>
        public bool ProcessActiveForm(System.Windows.Forms.Message m)
        {
            // アクティベートではない（Activatedイベントではない）
            if (((int)Message.WM_ACTIVATE) != m.Msg)
            {
                // Only WM_ACTIVATE is examined; every other message passes.
                return false;
            }
            // 非アクティブ
            if (IntPtr.Zero != m.WParam)
            {
                // A nonzero wParam means this window is being activated; only the deactivation
                // case, WA_INACTIVE, can be vetoed.
                return false;
            }
            if (IntPtr.Zero != m.LParam)
            {
                // On deactivation, lParam holds the window being activated; a switch to a window
                // that is not a WinForms Form of this process, or to a modal dialog, is never
                // vetoed.
                Form form = Control.FromHandle(m.LParam) as Form;
                if (null == form || true == form.Modal)
                {
                    return false;
                }
            }
            // When lParam is zero, for example when activation leaves the application, the check
            // still runs.
            if (null != this.WorkWindowValidate)
            {
                // WorkWindowの操作用にハンドル情報を保持
                this.mFromWinMH.AssignHandle(m.HWnd);

                //アクティベートの抑制に関してはActiveWorkWindowを採用する。
                CancelEventArgs args = new CancelEventArgs();
                // The current active work window is sent as the sender; a handler sets Cancel to
                // keep it active.
                this.WorkWindowValidate(this.ActiveWorkWindow, args);

                if (true == args.Cancel)
                {
                    // ni carries the target's handle to the posted end message, or zero when no
                    // target form exists; posting rather than sending lets the current WM_ACTIVATE
                    // finish first.
                    int ni = 0;
                    Form form = Control.FromHandle(m.LParam) as Form;
                    if (null != form)
                    {
                        // WorkWindowの操作用にハンドル情報を保持
                        this.mToWinMH.AssignHandle(m.LParam);
                        ni = (int)m.LParam;
                    }
                    // アクティベート中に、アクティベートをしたいので、もう一度投げる
                    // Capture等するよりは簡潔。
                    WindowManager.PostMessage(m.HWnd, ((int)WindowManager.Message.WM_CANCELACTIVATEEND), 0, ni);
                }
                else
                {
                    // Not cancelled, so the hook assigned before the event is released at once and
                    // the window handles messages normally.
                    this.mFromWinMH.ReleaseHandle();
                }
                // Returning true tells the caller's WndProc to skip its own WM_ACTIVATE handling;
                // the hooks stay assigned until HookWndProc handles the posted end message.
                return args.Cancel;
            }
            // With no subscribers nothing can veto, so the hook is never assigned.
            return false;
        }

        /// <summary>
        /// アクティベート（ウィンドウがアクティブかを識別して）メッセージかをチェックする。
        /// </summary>
        /// <param name="window">フォーカス操作を受けるウインドウ</param>
        /// <returns>アクティベートのキャンセルを行うなら、true</returns>
        /// <remarks>EntryForm.DragDropでは、ウィンドウハンドルがメッセージに付かないので、ActiveWindowを参照する形とする。</remarks>
        public bool ProcessActiveWindow(IManagedWindow window)
        {
            // A docking content in the document area that hosts a CustomDockingTab stands for its
            // selected tab page, so the comparison below is made against a work window.
            if (window is CustomDockContent)
            {
                CustomDockContent work = window as CustomDockContent;
                if (DockState.Document == work.DockState && work.Controls[0] is CustomDockingTab)
                {
                    window = (work.Controls[0] as CustomDockingTab).SelectedTab as CustomDockingTabPage;
                }
            }
            // Only a switch to a different window is validated; the active work window is passed
            // as the sender, and no hook is used because this path has no message handles.
            if (window != this.ActiveWorkWindow && null != this.WorkWindowValidate)
            {
                //アクティベートの抑制に関してはActiveWorkWindowを採用する。
                CancelEventArgs args = new CancelEventArgs();
                this.WorkWindowValidate(this.ActiveWorkWindow, args);
                // true means the caller should not carry out the focus change.
                return args.Cancel;
            }
            return false;
        }

        #endregion

        #region private メソッド

        /// <summary>
        /// DockingWindowを浮動させる処理
        /// </summary>
        /// <param name="content">ドッキング状態</param>
        /// <param name="active">得後にアクティブ化するか</param>
        private void FloatDockingWindow(CustomDockContent content, bool active)
        {
            //ドッキング状態だったら、処理を進める
            if (false == content.IsFloat)
            {
                // 表示ウィンドウがautohide状態だった場合は解除
                if (DockHelper.IsDockStateAutoHide(content.Pane.DockState))
                {
                    // Auto-hidden content is switched to the matching pinned state before it is
                    // floated.
                    content.Pane.DockState = DockHelper.ToggleAutoHideState(content.Pane.DockState);
                }

                try
                {
                    // Setting IsFloat is where the docking library moves the content; the flag
                    // keeps the activations this causes out of the history and is cleared even if
                    // the call throws.
                    this.mIsFloatingOrDocking = true;
                    content.IsFloat = true;
                }
                finally
                {
                    this.mIsFloatingOrDocking = false;
                }
                //引数がtrueであれば、Activate
                if (true == active)
                {
                    // The single activation afterwards is what records the window in the history.
                    content.Activate();
                }
            }
        }
        /// <summary>
        /// DockingWindowをドッキング状態にする処理
        /// </summary>
        /// <param name="content">浮動状態ウィンドウ</param>
        private void DockDockingWindow(CustomDockContent content)
        {
            if (true == content.IsFloat)
            {
                try
                {
                    // Same pattern as FloatDockingWindow: the flag covers only the state change,
                    // and one Activate afterwards records the docked window.
                    this.mIsFloatingOrDocking = true;
                    content.IsFloat = false;
                }
                finally
                {
                    this.mIsFloatingOrDocking = false;
                }
                //ドッキング時にアクティブ化
                content.Activate();
            }
        }
        /// <summary>
        /// WorkWindowを浮動させる処理
        /// </summary>
        /// <param name="page">ドッキング状態ウィンドウ</param>
        /// <param name="location">浮動ウィンドウの表示位置</param>
        /// <param name="active">得後にアクティブ化するか</param>
        private FloatForm FloatWorkWindow(CustomDockingTabPage page, Point location, bool active)
        {
            // Returns the new FloatForm, or null when the page was already floating.
            FloatForm form = null;

            if (false == page.IsFloat)
            {
                // t owns the form until the end of the try block and is set to null only on
                // success, so the finally block disposes a half-built form if any step throws.
                FloatForm t = new FloatForm();
                try
                {
                    // 表示
                    t.Text = page.Text;
                    // FloatFormのイベント登録
                    t.Activated += new EventHandler(this.FloatForm_Activated);
                    // These handlers connect the form back to the manager for activation, first
                    // load, closing, context menu and dock requests.
                    t.Load += new EventHandler(this.FloatForm_Load);
                    t.FormClosing += new FormClosingEventHandler(this.FloatForm_FormClosing);
                    t.FormClosed += new FormClosedEventHandler(this.FloatForm_FormClosed);
                    t.ContextMenuShow += new EventHandler(this.FloatForm_ContextMenuShow);
                    t.WindowDocking += new EventHandler(this.FloatForm_WindowDocking);

                    WorkWindowInfo info = this.mWorkWinInfoList.Find(delegate(WorkWindowInfo p) { return page.Kind == p.kind; });
                    // Point.Empty asks for the default position: the saved float rectangle's
                    // location if there is one, otherwise an 800x600 area centred on the main
                    // frame.
                    if (Point.Empty == location)
                    {
                        if (FormKind.None != info.kind && Rectangle.Empty != info.floatInfo)
                        {
                            location = info.floatInfo.Location;
                        }
                        else
                        {
                            // For example, a main frame at (100, 50) sized 1200x900 gives x = 100
                            // + (1200 - 800) / 2 = 300 and y = 50 + (900 - 600) / 2 = 200.
                            int x = mMain.Location.X + (mMain.Size.Width - (int)WindowManager.FloatWinSize.DEFAULT_FLOATING_WORKWINDOW_WIDTH) / 2;
                            int y = mMain.Location.Y + (mMain.Size.Height - (int)WindowManager.FloatWinSize.DEFAULT_FLOATING_WORKWINDOW_HEIGHT) / 2;
                            location = new Point(x, y);
                        }
                    }
                    // A manual start position makes the form use Location instead of placing
                    // itself.
                    t.StartPosition = FormStartPosition.Manual;
                    t.Location = location;
                    // Size comes from the saved rectangle even when the caller passed an explicit
                    // location.
                    if (FormKind.None != info.kind && Rectangle.Empty != info.floatInfo)
                    {
                        t.Size = info.floatInfo.Size;
                    }
                    else
                    {
                        t.Size = new Size((int)WindowManager.FloatWinSize.DEFAULT_FLOATING_WORKWINDOW_WIDTH, (int)WindowManager.FloatWinSize.DEFAULT_FLOATING_WORKWINDOW_HEIGHT);
                    }

                    // 追加したページを表示
                    try
                    {
                        // The flag covers moving the page into the form and showing it, so the
                        // activations these steps cause are not recorded; showing with the main
                        // frame as owner makes the form an owned window of it.
                        this.mIsFloatingOrDocking = true;
                        t.AddTabPage(page);
                        t.Show(this.mMain);
                        page.Refresh();
                    }
                    finally
                    {
                        this.mIsFloatingOrDocking = false;
                    }

                    //引数がtrueであれば、Activate
                    if (true == active)
                    {
                        // Activation happens after the flag is cleared, so it is recorded in the
                        // history.
                        page.Activate();
                    }

                    // 浮動表示中であることをセット
                    this.SetWorkWinInfo(page.Kind, true, t.Bounds);

                    // Ownership passes to the return value; clearing t stops the finally block
                    // from disposing the shown form.
                    form = t;
                    t = null;
                }
                finally
                {
                    if (null != t)
                    {
                        t.Dispose();
                        t = null;
                    }
                }
            }
            return form;
        }
        /// <summary>
        /// WorkWindowをドッキングする処理
        /// </summary>
        /// <param name="page">浮動状態ウィンドウ</param>
        private void DockWorkWindow(CustomDockingTabPage page)
        {
            if (true == page.IsFloat)
            {
                // Validation runs with the floating page as the sender, and a cancel leaves the
                // page floating with nothing changed.
                if (null != this.WorkWindowValidate)
                {
                    CancelEventArgs args = new CancelEventArgs();
                    this.WorkWindowValidate(page, args);
                    if (true == args.Cancel)
                    {
                        return;
                    }
                }

                // ドッキングを行う前にメインフレームをアクティブ化
                try
                {
                    // The main frame is activated before the flag is set, so this activation is
                    // still processed normally.
                    this.mMain.Activate();
                    //ドッキング中であることをセット
                    this.mIsFloatingOrDocking = true;

                    // Bounds are read before Hide, so the saved rectangle is the floating form's
                    // last geometry; it is stored with floating false, so a later float reopens at
                    // the same place and size.
                    Rectangle info = page.FloatWindow.Bounds;
                    page.Hide();
                    this.SetWorkWinInfo(page.Kind, false, info);
                    if (null != this.WorkWindowDocking)
                    {
                        // Subscribers run while the flag is still set, so activations they trigger
                        // are not recorded; the page is activated once after the flag is cleared.
                        this.WorkWindowDocking(page, EventArgs.Empty);
                    }
                }
                finally
                {
                    //ドッキング完了時に解除
                    this.mIsFloatingOrDocking = false;
                }
                //ドッキング時にアクティブ化
                page.Activate();
                
            }
        }
        /// <summary>
        /// WorkWindowの情報を保持するメソッド。
        /// </summary>
        /// <param name="kind">フォーム種別</param>
        /// <param name="floating">浮動状態を保持したい場合true</param>
        /// <param name="floatInfo">浮動情報</param>
        private void SetWorkWinInfo(FormKind kind, bool floating, Rectangle floatInfo)
        {
            // FormKind.None is never stored, because lookups read that kind as a missing entry.
            if (FormKind.None != kind)
            {
                // A fresh struct replaces any existing entry whole, so every call resets
                // initialVisibility to true.
                WorkWindowInfo info = new WorkWindowInfo(kind);
                info.floating = floating;
                info.floatInfo = floatInfo;
                // An existing entry of the same kind is overwritten in place; otherwise a new
                // entry is appended.
                int pos = this.mWorkWinInfoList.FindIndex(delegate(WorkWindowInfo p) { return kind == p.kind; });
                if (-1 != pos)
                {
                    this.mWorkWinInfoList[pos] = info;
                }
                else
                {
                    this.mWorkWinInfoList.Add(info);
                }
            }
        }
        /// <summary>
        /// WorkWindowの情報から要素を削除するメソッド。
        /// </summary>
        /// <param name="kind">フォーム種別</param>
        private void RemoveWorkWinInfo(FormKind kind)
        {
            // Removes the first entry of that kind, if there is one.
            int pos = this.mWorkWinInfoList.FindIndex(delegate(WorkWindowInfo p) { return kind == p.kind; });
            if (0 <= pos)
            {
                this.mWorkWinInfoList.RemoveAt(pos);
            }
        }
        /// <summary>
        /// 位置調整処理：Form
        /// </summary>
        private void AdjustFormLocation(Form form)
        {
            //処理を行う前に全てのスクリーンに収まっているかを判定
            Rectangle bounds = SystemInformation.VirtualScreen;
            // VirtualScreen spans all monitors, and only the form's top-left corner is tested,
            // with the right and bottom edges counted as inside. For example, with a virtual
            // screen from (0, 0) to 1920x1080, a form at (2500, 100) fails the test and is moved
            // to (0, 0).
            if (bounds.Location.X <= form.Location.X && bounds.Location.Y <= form.Location.Y && bounds.Right >= form.Location.X && bounds.Bottom >= form.Location.Y)
            {
                return;
            }
            // 位置調整
            form.Location = new Point(0, 0);
        }

        #endregion

        #region win32API

#pragma warning disable 0246
        /// <summary>
        /// SendMessage calls the window procedure and waits for its result.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// PostMessage only queues the message and returns at once.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern int PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
#pragma warning restore 0246

        #endregion
        #region 非推奨Interface

        /// <summary>管理対象ウィンドウに必要なインターフェイス</summary>
        public interface IManagedWindow
        {
            /// <summary>ウィンドウの種別</summary>
            WindowType Type { get; }
            /// <summary>ウィンドウの名前</summary>
            string Name { get; }
            /// <summary>ウィンドウのテキスト</summary>
            string Text { get; }
            /// <summary>浮動状態かを取得する</summary>
            bool IsFloat { get; }
            /// <summary>非表示状態かを取得する</summary>
            bool IsHidden { get; }
            /// <summary>ウィンドウのハンドルを取得する</summary>
            Form FloatWindow { get; }
        }
        /// <summary>ウィンドウの種別に用いる列挙体</summary>
        public enum WindowType
        {
            /// <summary>ドッキングウィンドウ</summary>
            DockingWindow,
            /// <summary>ドキュメントウィンドウ</summary>
            WorkWindow,
        }
        #endregion
    }
}
