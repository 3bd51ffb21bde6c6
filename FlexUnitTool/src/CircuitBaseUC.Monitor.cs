/*
 * Switches a circuit drawing into and out of monitor mode. StartMonitorMode turns the mode on and
 * calls OnStartMonitorMode, where the derived class may set up mMonitorController. StartMonitor
 * and StopMonitor then only switch value updates on that controller, and FinishMonitorMode
 * disposes it. Connector clicks reach the controller only while one exists.
 */
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図の基底クラス(モニタ)
    /// </summary>
    public partial class CircuitBaseUC
    {
        /// <summary>
        /// モニタモードを開始する。派生クラスのOnStartMonitorModeがモニタコントローラを生成し、モニタ表示を置く
        /// </summary>
        public void StartMonitorMode()
        {
            // Selections and any pending wire start point are cleared before monitoring begins.
            UnselectedAll(true);
            // The flag is set before the hook runs, so IsMonitorMode already reads true inside
            // OnStartMonitorMode.
            mIsMonitorMode = true;
            OnStartMonitorMode();
            Refresh();
        }

        /// <summary>
        /// モニタ値の更新を開始する
        /// </summary>
        public void StartMonitor()
        {
            if (mMonitorController != null)
            {
                mMonitorController.Start();
            }
        }

        /// <summary>
        /// モニタ値の更新を停止する(モニタ表示は残る)
        /// </summary>
        public void StopMonitor()
        {
            if (mMonitorController != null)
            {
                mMonitorController.Stop();
            }
        }

        /// <summary>
        /// モニタモードを終了し、モニタ表示を取り除く
        /// </summary>
        public void FinishMonitorMode()
        {
            mIsMonitorMode = false;
            if (mMonitorController != null)
            {
                mMonitorController.Dispose();
                // Cleared after disposal, so StartMonitor, StopMonitor and connector clicks do
                // nothing until a new controller is made.
                mMonitorController = null;
            }
            Refresh();
        }

        /// <summary>
        /// モニタモード中にコネクタが選択された時の処理。コネクタのモニタ表示を切り替える
        /// </summary>
        /// <param name="obj">選択されたコネクタ</param>
        protected void SelectMonitorConnector(ConnectorUC obj)
        {
            if ((mMonitorController != null) && (obj != null))
            {
                mMonitorController.ChangeMonitorPoint(obj);
            }
        }

        /// <summary>
        /// モニタモード中にマウスポインタがコネクタに乗った時の処理。モニタ表示を切り替えられることをポインタ形状で示す
        /// </summary>
        /// <param name="obj">コネクタのインスタンス(コネクタから外れた時はnull)</param>
        protected void SetPointerForMonitorConnector(ConnectorUC obj)
        {
            // The hand pointer shows only when a controller exists and the pointer is over a
            // connector; leaving the connector (null) restores the default arrow.
            Cursor = ((mMonitorController != null) && (obj != null)) ? Cursors.Hand : Cursors.Default;
        }
    }
}
