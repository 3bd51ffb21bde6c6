/*
 * Base for units that can be added to a watch window, either from context menu entries for watch
 * windows 1 to 4 or by dragging the unit beyond the visible circuit area. Both paths build the
 * item with IdNameUtility.CreateWatchItemData. If that yields an item, the menu path raises
 * AddWatch and the drag path hands the item to a Windows Forms copy drag. mWatchDragging stops
 * OnDragMove from starting a second drag while one runs, and EndDrag clears it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ウォッチウィンドウに登録できるユニットの基底クラス
    /// (メニューからの登録と、回路図の外へのドラッグによる登録)
    /// </summary>
    public class WatchableBaseUC : UnitsBaseUC, IAddWatch
    {
        /// <summary>ウォッチへの登録要求</summary>
        public event EventHandler<AddWatchEventArgs> AddWatch;

        private bool mWatchDragging;

        public WatchableBaseUC(UnitsKind kind, ushort address, int ad, string defName, string title, Point p, Size sz)
            : base(kind, address, ad, defName, title, p, sz)
        {
        }

        /// <summary>
        /// ウォッチへの登録要求を通知する
        /// </summary>
        public void OnAddWatch(object sender, AddWatchEventArgs args)
        {
            // Raised only when a handler is attached.
            if (AddWatch != null)
            {
                AddWatch(sender, args);
            }
        }

        /// <summary>
        /// ウォッチウィンドウ1～4への登録メニュー
        /// </summary>
        protected override void AddContextMenuItems(ContextMenuStrip menu)
        {
            string[] windows = { EnumToString.WatchWindowAreaEnumToString.Watch1, EnumToString.WatchWindowAreaEnumToString.Watch2,
                                 EnumToString.WatchWindowAreaEnumToString.Watch3, EnumToString.WatchWindowAreaEnumToString.Watch4 };
            foreach (string window in windows)
            {
                // The loop variable is copied so each menu item's handler keeps its own target
                // window name.
                string target = window;
                menu.Items.Add(target, null, (s, e) =>
                {
                    AddableWatchItemData data = IdNameUtility.CreateWatchItemData(this, target);
                    // When no item data is created, nothing is raised.
                    if (data != null)
                    {
                        OnAddWatch(this, new AddWatchEventArgs(data));
                    }
                });
            }
        }

        /// <summary>
        /// 回路図の表示範囲の外へドラッグしたらウォッチ登録のドラッグに切り替える
        /// </summary>
        protected override void OnDragMove(MouseEventArgs e)
        {
            if (mWatchDragging)
            {
                return;
            }
            // A unit whose parent is not a circuit never switches to the watch drag.
            CircuitBaseUC circuit = ParentUC as CircuitBaseUC;
            Point screen = PointToScreen(e.Location);
            // Compared in screen coordinates because the mouse position is relative to this unit
            // and the client area to the circuit.
            bool outside = (circuit != null) && !circuit.RectangleToScreen(circuit.ClientRectangle).Contains(screen);
            if (!outside)
            {
                return;
            }
            AddableWatchItemData data = IdNameUtility.CreateWatchItemData(this);
            if (data == null)
            {
                return;
            }
            // Ends the unit's own move drag before flagging and starting the watch drag.
            CancelDrag();
            mWatchDragging = true;
            try
            {
                DataObject dataObject = new DataObject();
                // Stored under the item's runtime type, so a drop target must ask for that type to
                // get the item.
                dataObject.SetData(data.GetType(), data);
                // DoDragDrop blocks until the drop completes or is cancelled; finally then resets
                // the flag whatever the outcome.
                DoDragDrop(dataObject, DragDropEffects.Copy);
            }
            finally
            {
                EndDrag();
            }
        }

        /// <summary>
        /// ウォッチ登録のドラッグを終える
        /// </summary>
        public void EndDrag()
        {
            mWatchDragging = false;
            CancelDrag();
        }
    }
}
