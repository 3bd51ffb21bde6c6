/*
 * Routes watch-window UI events to a shared WatchManager. A timer tick refreshes current values,
 * and the context-menu Register and Delete clicks work out which watch window was right-clicked
 * before calling the manager. Start and stop clicks switch the watch state, and grid key presses
 * are forwarded together with their window. Two callbacks update the caption text and add watch
 * items. The handler keeps no state besides the manager reference passed to its constructor.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace FlexUnitTool
{
    /// <summary>
    /// One instance can serve several watch windows, because each click or key handler finds its
    /// window from the event sender instead of storing it.
    /// </summary>
    public class WatchHandler
    {
        /// <summary>
        /// 監視ウィンドウマネージャクラスの参照
        /// </summary>
        private WatchManager watchManager;

        public WatchHandler(WatchManager watchManager)
        {
            this.watchManager = watchManager;
        }

        /// <summary>
        /// UpdateCurrentValueタイマ・ティックイベント
        /// タイマ駆動による現在値の更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void UpdateCurrentValue_Tick(object sender, EventArgs e)
        {
            watchManager.UpdateCurrentValues();
        }

        /// <summary>
        /// WatchContextMenu_登録_Clickイベント
        /// コンテキストメニュー　登録クリック
        /// </summary>
        /// <param name="sender">発行元</param>
        /// <param name="e">引数</param>
        public void Regist_Click(object sender, EventArgs e)
        {
            //発行元判定
            ToolStripItem contextMenuItem = sender as ToolStripItem;
            // Each step of the chain is checked: menu item, then owning ContextMenuStrip, then
            // SourceControl grid, then parent WatchWindowUC. Any mismatch ends the click silently,
            // so a menu item attached to anything other than a grid placed directly inside a
            // WatchWindowUC does nothing.
            if (contextMenuItem == null)
            {
                return;
            }

            ContextMenuStrip contextMenu = contextMenuItem.Owner as ContextMenuStrip;
            if (contextMenu == null)
            {
                return;
            }

            // SourceControl is the control the menu was opened over, which is how one shared menu
            // knows which window's grid was clicked.
            C1FlexGrid sourceControl = contextMenu.SourceControl as C1FlexGrid;
            if (sourceControl == null)
            {
                return;
            }

            WatchWindowUC watchWindow = sourceControl.Parent as WatchWindowUC;
            if (watchWindow == null)
            {
                return;
            }

            //ハンドラからマネージャー経由で各ハンドラへ
            watchManager.ShowRegistDlg(watchWindow);
            
        }

        /// <summary>
        /// WatchContextMenu_削除_Clickイベント
        /// コンテキストメニュー　削除クリック
        /// </summary>
        /// <param name="sender">発行元</param>
        /// <param name="e">引数</param>
        public void Delete_Click(object sender, EventArgs e)
        {
            //発行元判定
            ToolStripItem contextMenuItem = sender as ToolStripItem;
            // Uses the same sender chain as the register click; only the final manager call
            // differs.
            if (contextMenuItem == null)
            {
                return;
            }

            ContextMenuStrip contextMenu = contextMenuItem.Owner as ContextMenuStrip;
            if (contextMenu == null)
            {
                return;
            }

            C1FlexGrid sourceControl = contextMenu.SourceControl as C1FlexGrid;
            if (sourceControl == null)
            {
                return;
            }

            WatchWindowUC watchWindow = sourceControl.Parent as WatchWindowUC;
            if (watchWindow == null)
            {
                return;
            }

            //ハンドラからマネージャー経由で各ハンドラへ
            watchManager.DeleteSelectedRow(watchWindow);
        }

        /// <summary>
        /// 監視開始処理クリック
        /// 監視開始もしくは監視停止メニューへ変更を行う
        /// </summary>
        /// <param name="sender">発行元</param>
        /// <param name="e">引数</param>
        public void WatchStart_Click(object sender, EventArgs e)
        {
            watchManager.ChangeWatchState(WatchState.WatchStart);
        }

        /// <summary>
        /// 監視停止処理クリック
        /// 監視開始もしくは監視停止メニューへ変更を行う
        /// </summary>
        /// <param name="sender">発行元</param>
        /// <param name="e">引数</param>
        public void WatchStop_Click(object sender, EventArgs e)
        {
            // Start and stop differ only in the WatchState value they pass to the manager.
            watchManager.ChangeWatchState(WatchState.WatchStop);
        }

        /// <summary>
        /// 監視ウィンドウキー押下処理
        /// </summary>
        /// <param name="sender">発行元</param>
        /// <param name="e">引数</param>
        public void FlexGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Unlike the menu handlers, the sender here is the grid itself, so only the
            // grid-to-window step is needed.
            C1FlexGrid sourceControl = sender as C1FlexGrid;
            if (sourceControl == null)
            {
                return;
            }

            WatchWindowUC watchWindow = sourceControl.Parent as WatchWindowUC;
            if (watchWindow == null)
            {
                return;
            }

            //ハンドラからマネージャー経由で各ハンドラへ
            watchManager.FlexGridKeyDown(watchWindow, e);

        }
        
        /// <summary>
        /// 監視状態変更コールバック
        /// ヘッダの表記を変更する
        /// </summary>
        public void UpdateCaptionText_WatchStateChangedAction()
        {
            watchManager.UpdateCaptionText();
        }

        /// <summary>
        /// 監視アイテム追加コールバック
        /// </summary>
        public void Unit_AddWatch(object sender, AddWatchEventArgs args)
        {
            // Null arguments are ignored, but args.Data is passed on without a null check.
            if (args == null)
            {
                return;
            }

            AddableWatchItemData watchItemData = args.Data;
            watchManager.AddWatchItem(watchItemData);
        }
    }
}
