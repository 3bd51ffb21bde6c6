/*
 * Provides the shared behaviour of the circuit drawings: a scrollable control holding one
 * CustomPictureBox drawing surface, with wire handling, context menus, keyboard and wheel
 * scrolling, and image capture. Derived classes supply the selection and wire deletion logic
 * through the abstract members, while the wire list in mConnectLine is read here for deletion and
 * drawing. Each scroll change ends by raising ScrollNotify through
 * CallImageMapRectRefreshRequestNotify, so listeners can follow the visible area. Undoable
 * deletions are bracketed by setUndo and setRedo on the main frame. Monitor mode, held in
 * mIsMonitorMode, blocks wire deletion and comment editing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図(全回路図・カウンタ詳細図)の基底クラス
    /// 描画面・ユニット配置パネル・配線管理・コンテキストメニュー・キー操作・モニタモード・コメント通知
    /// </summary>
    public abstract partial class CircuitBaseUC : UserControl
    {
        /// <summary>
        /// ログ出力
        /// </summary>
        public static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region 定数
        /// <summary>
        /// Window messages for the vertical and horizontal wheel; ProcessMouseWheel treats any
        /// message other than WM_MOUSEHWHEEL as vertical.
        /// </summary>
        protected const int WM_MOUSEWHEEL = 0x020A;
        protected const int WM_MOUSEHWHEEL = 0x020E;
        /// <summary>ホイール1ノッチのスクロール量</summary>
        private const int WHEEL_SCROLL_STEP = 60;
        /// <summary>矢印キーのスクロール量</summary>
        private const int KEY_SCROLL_STEP = 20;
        #endregion

        #region 列挙
        /// <summary>取得する画像の用途</summary>
        public enum ImageType
        {
            ImagePrint = 0,     // 印刷
        }
        #endregion

        #region イベント
        /// <summary>
        /// Comment add and paste requests carry the point where the context menu was opened, taken
        /// from mClickPos.
        /// </summary>
        public delegate void CommentAdd_EventHandler(object sender, EventArgs e, Point point);
        public event CommentAdd_EventHandler CommentAddNotify;
        public delegate void CommentPaste_EventHandler(object sender, EventArgs e, Point point);
        public event CommentPaste_EventHandler CommentPasteNotify;

        /// <summary>イメージマップの作り直し要求</summary>
        public event EventHandler ImageMapRefreshRequestNotify;
        /// <summary>表示範囲(スクロール)が変わった</summary>
        public event EventHandler ScrollNotify;
        #endregion

        #region フィールド
        /// <summary>
        /// The drawing surface sits at the control's origin; because AutoScroll is on, this control
        /// scrolls it when it is larger than the client area.
        /// </summary>
        protected CustomPictureBox CircuitPB;
        protected ContextMenuStrip contextMenuStrip1;
        protected ToolStripMenuItem toolStripMenuItem_CommentAdd;
        protected ToolStripMenuItem toolStripMenuItem_CommentPaste;

        /// <summary>ユニット配置パネル</summary>
        public CustomPanel mUnitPanel;
        /// <summary>配線管理</summary>
        public ConnectLine mConnectLine;

        protected ConnectorUC mFirstConnectObj;         // 配線の始点に選んだコネクタ
        protected bool mConnectStartFlg;                // 配線中
        protected List<ConnectLineInfo> mToolTipLines;  // コンテキストメニューに表示中の配線
        protected ConnectLineInfo mToolTipSelectedLine; // メニューで選ばれた配線
        protected Point mClickPos;                      // コンテキストメニューを開いた位置
        protected bool mImageMapRefreshStopFg;          // イメージマップ更新を止める
        protected MonitorController mMonitorController; // モニタ制御

        /// <summary>
        /// Set and cleared only by StartMonitorMode and FinishMonitorMode. It is read by the Delete
        /// key handling, the comment menu and the IsMonitorMode property.
        /// </summary>
        private bool mIsMonitorMode;
        #endregion

        /// <summary>
        /// Builds the drawing surface and a context menu holding the comment add and paste items,
        /// with layout suspended while the controls are added.
        /// </summary>
        protected CircuitBaseUC()
        {
            SuspendLayout();
            CircuitPB = new CustomPictureBox();
            CircuitPB.Location = new Point(0, 0);
            CircuitPB.TabStop = true;
            // Clicking the surface gives it keyboard focus, so later key presses go to it rather
            // than to a previously focused control.
            CircuitPB.MouseDown += new MouseEventHandler(CircuitPB_MouseDown);

            contextMenuStrip1 = new ContextMenuStrip();
            toolStripMenuItem_CommentAdd = new ToolStripMenuItem();
            toolStripMenuItem_CommentPaste = new ToolStripMenuItem();
            contextMenuStrip1.Items.Add(toolStripMenuItem_CommentAdd);
            contextMenuStrip1.Items.Add(toolStripMenuItem_CommentPaste);
            // The menu is attached to the drawing surface, so it opens from right clicks there.
            CircuitPB.ContextMenuStrip = contextMenuStrip1;

            AutoScroll = true;
            Controls.Add(CircuitPB);
            ResumeLayout();
        }

        #region プロパティ
        /// <summary>描画面</summary>
        public CustomPictureBox GetPictBox { get { return CircuitPB; } }

        /// <summary>配線管理</summary>
        public ConnectLine GetConnectLine { get { return mConnectLine; } }

        /// <summary>モニタモード中か</summary>
        public bool IsMonitorMode { get { return mIsMonitorMode; } }

        /// <summary>配線の描画を止める(印刷用の画像作成中など)</summary>
        public bool DrawStopFg { get; set; }
        #endregion

        #region 選択
        /// <summary>
        /// 選択状態を全て解除する(配線中のコネクタも解除)
        /// </summary>
        public void UnselectedAll()
        {
            // The public form always clears a pending wire start point as well.
            UnselectedAll(true);
        }

        /// <summary>
        /// 選択状態を全て解除する
        /// </summary>
        /// <param name="conUnSelectFg">true:配線中のコネクタも解除する</param>
        protected abstract void UnselectedAll(bool conUnSelectFg);

        /// <summary>
        /// 選択中の配線を削除する
        /// </summary>
        /// <returns>削除した配線数</returns>
        protected abstract int DeleteSelectedConnectLine(bool refreshFg);

        /// <summary>
        /// 配線の始点の選択を解除する
        /// </summary>
        public void UnselectedConnector()
        {
            // Ends any wiring in progress: the start connector loses its highlight and the wiring
            // flag is cleared. The pointer then returns to the default arrow, because ResetPointer
            // reads the flag after it is cleared.
            if (mFirstConnectObj != null)
            {
                mFirstConnectObj.Selected = false;
                mFirstConnectObj.Refresh();
            }
            mConnectStartFlg = false;
            ResetPointer();
        }

        private void CircuitPB_MouseDown(object sender, MouseEventArgs e)
        {
            CircuitPB.Focus();
        }
        #endregion

        #region スクロール
        /// <summary>
        /// ユニットが表示領域の中央に来るようにスクロールする
        /// </summary>
        public void CenterScroll(UnitsBaseUC unit)
        {
            if (unit == null)
            {
                return;
            }
            // Example: a unit at Left 1000 with Width 200 and a client width of 600 gives x = 1000
            // + 100 - 300 = 800. Negative results near the top or left edge are clamped to 0.
            int x = unit.Left + unit.Width / 2 - ClientSize.Width / 2;
            int y = unit.Top + unit.Height / 2 - ClientSize.Height / 2;
            AutoScrollPosition = new Point(Math.Max(0, x), Math.Max(0, y));
            CallImageMapRectRefreshRequestNotify();
        }

        /// <summary>
        /// マウスホイールによるスクロール
        /// </summary>
        /// <returns>true:処理した</returns>
        protected bool ProcessMouseWheel(ref Message m)
        {
            // The wheel delta sits in the high word of WParam and is read as a signed 16-bit
            // value, so backward rotation gives a negative number.
            int delta = (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);
            // Integer division by one notch (120) means a delta under one notch gives step 0, and
            // the message is reported as unhandled. A delta of 240 gives 2 notches, which is 120
            // pixels.
            int step = (delta / 120) * WHEEL_SCROLL_STEP;
            if (step == 0)
            {
                return false;
            }
            // AutoScrollPosition reads back as negative offsets but is set with positive ones,
            // hence the sign flip here and in ProcessKeyDown.
            Point pos = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            if (m.Msg == WM_MOUSEHWHEEL)
            {
                // The horizontal wheel adds the step, so a positive delta moves right; the
                // vertical wheel subtracts it, so forward rotation moves up.
                pos.X = Math.Max(0, pos.X + step);
            }
            else
            {
                pos.Y = Math.Max(0, pos.Y - step);
            }
            AutoScrollPosition = pos;
            CallImageMapRectRefreshRequestNotify();
            return true;
        }

        /// <summary>
        /// 描画面でのキー操作(Delete:選択配線の削除、Esc:選択解除、矢印:スクロール)
        /// </summary>
        protected void ProcessKeyDown(Keys keyCode, Keys modifiers)
        {
            // Key handling is skipped entirely when the free memory check fails.
            if (!MemoryClass.ChkFreeMemory(MemoryClass.EVENT.CIRCUIT_BASE_KEY_DOWN, MemoryClass.MsgKind.NORMAL))
            {
                return;
            }
            Point pos = new Point(-AutoScrollPosition.X, -AutoScrollPosition.Y);
            switch (keyCode)
            {
                case Keys.Delete:
                    // Delete acts only outside monitor mode, and only when at least one selected
                    // wire is not a fixed wire.
                    if (!mIsMonitorMode && mConnectLine != null && mConnectLine.ConnectLines.Exists(x => x.selected && !x.fixedWire))
                    {
                        MainFrame frm = WindowManager.GetInstance().MainFrame;
                        // With no main frame no undo step is recorded, and setRedo is called only
                        // after setUndo has reported true.
                        bool undo = (frm != null) ? frm.setUndo("", 0, "", 0) : false;
                        DeleteSelectedConnectLine(true);
                        if (undo)
                        {
                            frm.setRedo("", 0, "", 0);
                        }
                    }
                    break;
                case Keys.Escape:
                    UnselectedAll(true);
                    break;
                case Keys.Up:
                    // Up and Left clamp at 0; Down and Right add the step with no bound applied in
                    // this method.
                    AutoScrollPosition = new Point(pos.X, Math.Max(0, pos.Y - KEY_SCROLL_STEP));
                    CallImageMapRectRefreshRequestNotify();
                    break;
                case Keys.Down:
                    AutoScrollPosition = new Point(pos.X, pos.Y + KEY_SCROLL_STEP);
                    CallImageMapRectRefreshRequestNotify();
                    break;
                case Keys.Left:
                    AutoScrollPosition = new Point(Math.Max(0, pos.X - KEY_SCROLL_STEP), pos.Y);
                    CallImageMapRectRefreshRequestNotify();
                    break;
                case Keys.Right:
                    AutoScrollPosition = new Point(pos.X + KEY_SCROLL_STEP, pos.Y);
                    CallImageMapRectRefreshRequestNotify();
                    break;
            }
        }
        #endregion

        #region マウスポインタ
        /// <summary>パネル上の移動時のポインタ(配線中は十字)</summary>
        protected void SetPointerForConnectLine()
        {
            // Shows a cross pointer while a wire start connector is chosen and the default arrow
            // otherwise; ResetPointer applies the same rule.
            Cursor = mConnectStartFlg ? Cursors.Cross : Cursors.Default;
        }

        /// <summary>コネクタから離れた時のポインタ</summary>
        protected void ResetPointer()
        {
            Cursor = mConnectStartFlg ? Cursors.Cross : Cursors.Default;
        }
        #endregion

        #region 配線のコンテキストメニュー
        /// <summary>
        /// メニューに表示する配線の名前(始点ユニット 始点コネクタ → 終点ユニット 終点コネクタ)
        /// </summary>
        protected string CreateToolTipLabel(ConnectorUC start, ConnectorUC end)
        {
            // Either unit may be missing, which leaves its name empty. Example: units titled A and
            // B with connectors X and Y give "A X -> B Y".
            UnitsBaseUC startUnit = start.GetUnit();
            UnitsBaseUC endUnit = end.GetUnit();
            return string.Format("{0} {1} -> {2} {3}",
                (startUnit != null) ? startUnit.TitleName : string.Empty, start.Text,
                (endUnit != null) ? endUnit.TitleName : string.Empty, end.Text);
        }

        /// <summary>
        /// メニューで指した配線だけを選択状態にする
        /// </summary>
        protected void SelectToolTipLine(string label)
        {
            if (mToolTipLines == null)
            {
                return;
            }
            foreach (ConnectLineInfo info in mToolTipLines)
            {
                // The label is rebuilt for each wire and compared to the given one, so every wire
                // with an equal label is selected and all others are cleared.
                info.selected = (CreateToolTipLabel(info.startPosConnect, info.endPosConnect) == label);
            }
            CircuitPB.Refresh();
        }

        /// <summary>
        /// メニューで選んでいる配線を上下キーで移す
        /// </summary>
        protected void ChangeToolTipLine(int step)
        {
            if (mToolTipLines == null || mToolTipLines.Count == 0 || step == 0)
            {
                return;
            }
            int index = mToolTipLines.FindIndex(x => x.selected);
            // With nothing selected, the first wire is chosen; otherwise the index wraps. Example:
            // 3 wires, selected 0 and step -1 gives (0 - 1 + 3) % 3 = 2.
            index = (index < 0) ? 0 : (index + step + mToolTipLines.Count) % mToolTipLines.Count;
            for (int i = 0; i < mToolTipLines.Count; i++)
            {
                mToolTipLines[i].selected = (i == index);
            }
            CircuitPB.Refresh();
        }

        /// <summary>
        /// メニューで選んだ配線を削除する
        /// </summary>
        protected void DeleteToolTipLine()
        {
            // Fixed wires cannot be deleted from the menu. All other selections are cleared first,
            // so DeleteSelectedConnectLine removes only the chosen wire.
            if (mToolTipSelectedLine == null || mToolTipSelectedLine.fixedWire)
            {
                return;
            }
            mConnectLine.AllSelectedReset();
            mToolTipSelectedLine.selected = true;
            MainFrame frm = WindowManager.GetInstance().MainFrame;
            bool undo = (frm != null) ? frm.setUndo("", 0, "", 0) : false;
            DeleteSelectedConnectLine(true);
            if (undo)
            {
                frm.setRedo("", 0, "", 0);
            }
            // Cleared afterwards, so a second call does nothing until a new wire is chosen.
            mToolTipSelectedLine = null;
        }

        /// <summary>
        /// メニューをコメント用(追加・貼り付け)に戻す
        /// </summary>
        protected void ResetCommentContextMenuStrip()
        {
            // Items are cleared and re-added, which drops any other entries from the menu.
            contextMenuStrip1.Items.Clear();
            contextMenuStrip1.Items.Add(toolStripMenuItem_CommentAdd);
            contextMenuStrip1.Items.Add(toolStripMenuItem_CommentPaste);
        }

        /// <summary>
        /// メニューの表示内容を切り替える
        /// </summary>
        /// <param name="lineMenu">true:配線の一覧、false:コメント用</param>
        protected void UpdateContextMenuVisibleAndEnable(bool lineMenu)
        {
            // For the wire list the menu is left as it is. The comment menu is rebuilt, with add
            // blocked in monitor mode and paste also needing a copied comment.
            if (lineMenu)
            {
                return;
            }
            ResetCommentContextMenuStrip();
            DataManage dataMng = DataManage.GetInstance();
            toolStripMenuItem_CommentAdd.Enabled = !mIsMonitorMode;
            toolStripMenuItem_CommentPaste.Enabled = !mIsMonitorMode && (dataMng.CommentCopyData.copyPart != null);
        }
        #endregion

        #region 通知
        /// <summary>イメージマップの作り直しを要求する</summary>
        protected void CallImageMapRefreshRequestNotify()
        {
            // Suppressed while mImageMapRefreshStopFg is set; nothing is raised without a
            // subscriber.
            if (!mImageMapRefreshStopFg && ImageMapRefreshRequestNotify != null)
            {
                ImageMapRefreshRequestNotify(this, EventArgs.Empty);
            }
        }

        /// <summary>表示範囲が変わったことを通知する</summary>
        protected void CallImageMapRectRefreshRequestNotify()
        {
            if (ScrollNotify != null)
            {
                ScrollNotify(this, EventArgs.Empty);
            }
        }

        /// <summary>表示範囲が変わったことを通知する(スクロール位置指定)</summary>
        protected void CallImageMapRectRefreshRequestNotify(Point scrollPosition)
        {
            CallImageMapRectRefreshRequestNotify();
        }

        /// <summary>コメント追加を要求する(メニューを開いた位置)</summary>
        protected void CallCommentAddNotify()
        {
            if (CommentAddNotify != null)
            {
                CommentAddNotify(this, EventArgs.Empty, mClickPos);
            }
        }

        /// <summary>コメント貼り付けを要求する(メニューを開いた位置)</summary>
        protected void CallCommentPasteNotify()
        {
            if (CommentPasteNotify != null)
            {
                CommentPasteNotify(this, EventArgs.Empty, mClickPos);
            }
        }
        #endregion

        #region 描画
        /// <summary>
        /// 描画面の背景(配線)を描く
        /// </summary>
        protected void DrawBackGroundImage(Graphics g, CustomPictureBox pictureBox, float scale, ConnectLine connectLine)
        {
            // Wires are skipped while DrawStopFg is set or when there is no wire list.
            if (DrawStopFg || connectLine == null)
            {
                return;
            }
            connectLine.Draw(g, scale);
        }

        /// <summary>配線を描き直す</summary>
        protected void UpdateBackGroundImage()
        {
            CircuitPB.Invalidate();
        }

        /// <summary>
        /// 回路図全体の画像を取得する
        /// </summary>
        public Image GetCapture(ImageType type, PixelFormat format)
        {
            // The bitmap is at least 1x1 even for an empty surface. DrawStopFg is turned off
            // during the capture so the wires appear in the image, then restored to the caller's
            // value.
            Bitmap bmp = new Bitmap(Math.Max(1, CircuitPB.Width), Math.Max(1, CircuitPB.Height), format);
            bool drawStop = DrawStopFg;
            DrawStopFg = false;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                DrawControl(g, CircuitPB, Point.Empty);
            }
            DrawStopFg = drawStop;
            return bmp;
        }

        /// <summary>
        /// コントロールを子コントロール(ユニット、コメント等)も含めて描く
        /// (Mono の DrawToBitmap は子コントロールを描かないため、子は奥から順に重ねる)
        /// </summary>
        internal static void DrawControl(Graphics g, Control control, Point location)
        {
            // Zero-sized controls are skipped, along with all their children.
            if ((control.Width <= 0) || (control.Height <= 0))
            {
                return;
            }
            using (Bitmap part = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(part, new Rectangle(0, 0, part.Width, part.Height));
                g.DrawImage(part, location);
            }
            // Children are drawn from the last index down to index 0. In WinForms, index 0 is the
            // front of the z-order, so it is painted last and ends up on top. Each child's offset
            // is added to its parent's, and hidden children are skipped along with their
            // descendants.
            for (int index = control.Controls.Count - 1; index >= 0; index--)
            {
                Control child = control.Controls[index];
                if (child.Visible)
                {
                    DrawControl(g, child, new Point(location.X + child.Left, location.Y + child.Top));
                }
            }
        }
        #endregion

        #region モニタモード
        /// <summary>
        /// モニタモード開始時の処理(派生クラスでモニタ制御を作る)
        /// </summary>
        protected virtual void OnStartMonitorMode()
        {
            // The base behaviour only cancels a pending wire start.
            UnselectedConnector();
        }
        #endregion
    }
}
