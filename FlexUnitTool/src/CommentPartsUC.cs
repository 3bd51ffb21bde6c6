/*
 * Implements a movable, resizable text note placed on a circuit drawing. Each note keeps its
 * position and size twice: Location and Size at the current display scale, and InitLocation and
 * InitSize at 100%. The 100% values are refreshed after drags, resizes and editing, and are used
 * for undo data. A note is read-only until double-clicked; leaving the text box or being
 * deselected ends editing and raises ChangeStateNotify. Static checks test the note count, the
 * total data size and the characters per note against DataManage's note list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図に置くコメント(移動・サイズ変更・文字入力)
    /// </summary>
    public class CommentPartsUC : UserControl, IScalable
    {
        #region 定数
        /// <summary>コメントの最大数</summary>
        private const int COMMENT_MAX_COUNT = 100;
        /// <summary>コメント全体の最大バイト数</summary>
        private const uint COMMENT_MAX_DATA_SIZE = 0x10000;
        /// <summary>1コメントの最大文字数</summary>
        private const int COMMENT_MAX_STR_COUNT = 256;
        /// <summary>最小サイズ</summary>
        private const int MIN_WIDTH = 40;
        /// <summary>
        /// Smallest height and width handed to the resize helper; BORDER is the padding between the
        /// frame and the text box.
        /// </summary>
        private const int MIN_HEIGHT = 20;
        private const int BORDER = 4;
        #endregion

        #region Undo/Redo
        /// <summary>
        /// Undo/Redo用のコメント情報
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            /// <summary>
            /// Captures a note's ID, parent, text, and its 100% location and size. SetUndoRedo
            /// refreshes the text, location and size from a live note, and GetUndoRedo writes them
            /// back.
            /// </summary>
            public int mCommentID;          // コメントID
            public string mParentName;      // 配置先(AllCircuitUC または カウンタの定義名)
            public FormKind mParentKind;    // 配置先の種別
            public string mText;            // 文字列
            public Point mLocation;         // 位置(倍率100%)
            public Size mSize;              // サイズ(倍率100%)

            public UndoRedoInfo(CommentPartsUC part)
            {
                mCommentID = part.CommentID;
                mParentName = part.GetParentName();
                mParentKind = part.ParentKind;
                mText = part.Text;
                mLocation = part.InitLocation;
                mSize = part.InitSize;
            }

            /// <summary>
            /// 情報からコメントを作る(配置先への登録は呼び出し元)
            /// </summary>
            public CommentPartsUC CreateComment(UserControl parent)
            {
                // Only the location is scaled here; the size is passed at 100% and the constructor
                // scales it. Example: a stored location of (200, 100) at scale 1.5 gives (300,
                // 150).
                double scale = (parent != null) ? DataManage.GetInstance().GetNowScale(parent) : 1.0;
                Point location = new Point((int)(mLocation.X * scale), (int)(mLocation.Y * scale));
                CommentPartsUC part = new CommentPartsUC(parent, mParentKind, mText, location, mSize);
                // The stored ID replaces the new one, so the restored note keeps its identity; the
                // shared counter has still advanced.
                part.CommentID = mCommentID;
                return part;
            }
        }
        #endregion

        #region イベント
        public delegate void ChangeState_EventHandler(bool editing);
        public event ChangeState_EventHandler ChangeStateNotify;
        public event EventHandler AllUnselectNotify;
        #endregion

        #region フィールド
        private static int sLastCommentID;
        private readonly CustomMultiLineTextBox mTextBox;
        private UserControl mBaseControl;
        private SizeModifyClass mSizeModify;
        private bool mSelect;
        private bool mDragging;
        private Point mDragStartPos;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="baseControl">配置先の回路図</param>
        /// <param name="kind">配置先の種別</param>
        /// <param name="text">文字列</param>
        /// <param name="location">位置(現在の倍率)</param>
        /// <param name="initSize">サイズ(倍率100%)</param>
        public CommentPartsUC(UserControl baseControl, FormKind kind, string text, Point location, Size initSize)
        {
            SuspendLayout();
            // IDs come from a static counter shared by all notes, starting at 1 for the first note
            // created.
            CommentID = ++sLastCommentID;
            ParentKind = kind;
            mBaseControl = baseControl;
            double scale = (baseControl != null) ? DataManage.GetInstance().GetNowScale(baseControl) : 1.0;
            Location = location;
            Size = new Size((int)(initSize.Width * scale), (int)(initSize.Height * scale));
            // The 100% location is found by dividing by the scale: location (300, 150) at scale
            // 1.5 gives (200, 100), and an initSize of 100x40 is shown as 150x60.
            InitLocation = new Point((int)(location.X / scale), (int)(location.Y / scale));
            InitSize = initSize;
            BackColor = Color.LightYellow;
            Padding = new Padding(BORDER);

            mTextBox = new CustomMultiLineTextBox();
            mTextBox.Dock = DockStyle.Fill;
            mTextBox.BorderStyle = BorderStyle.None;
            mTextBox.BackColor = BackColor;
            // Starts read-only; a double-click switches to input, and leaving the box returns to
            // normal.
            mTextBox.ReadOnly = true;
            mTextBox.Text = text ?? string.Empty;
            mTextBox.MouseDown += new MouseEventHandler(TextBox_MouseDown);
            mTextBox.DoubleClick += (s, e) => UpdateCommentState(ConstClass.CommentState.INPUT);
            mTextBox.Leave += (s, e) => UpdateCommentState(ConstClass.CommentState.NORMAL);
            Controls.Add(mTextBox);

            // 右クリックメニュー(コピー・切り取り)
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add(Properties.Resources.ContextMenuItem_CommentCopy, null, (s, e) => DataManage.GetInstance().CopyCommentParts(this, COPY_MODE.COPY));
            ContextMenuStrip.Items.Add(Properties.Resources.ContextMenuItem_CommentCut, null, (s, e) => CutComment());
            // The menu is cancelled while the text is being edited, and also when the parent is a
            // circuit drawing in monitor mode.
            ContextMenuStrip.Opening += (s, e) => e.Cancel = !mTextBox.ReadOnly || (mBaseControl is CircuitBaseUC && ((CircuitBaseUC)mBaseControl).IsMonitorMode);
            mTextBox.ContextMenuStrip = ContextMenuStrip;
            mTextBox.ContextMenu = null;    // 文字の上でもこのメニューを出す(既定の編集メニューを持つ環境向け)
            ResumeLayout();
        }

        #region プロパティ
        public int CommentID { get; private set; }
        public FormKind ParentKind { get; set; }
        public Point InitLocation { get; set; }
        public Size InitSize { get; set; }

        /// <summary>文字列</summary>
        public override string Text
        {
            // Falls back to base.Text while the text box has not yet been created.
            get { return (mTextBox != null) ? mTextBox.Text : base.Text; }
            set
            {
                if (mTextBox != null)
                {
                    mTextBox.Text = value ?? string.Empty;
                }
                base.Text = value;
            }
        }

        /// <summary>選択状態</summary>
        public new bool Select
        {
            get { return mSelect; }
            set
            {
                // Deselecting a selected note ends editing if it is active, which also stores the
                // note's 100% size.
                if (!value && mSelect)
                {
                    UpdateCommentState(ConstClass.CommentState.NORMAL);
                }
                mSelect = value;
                Invalidate();
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 配置先を設定する
        /// </summary>
        public void SetParent(UserControl baseControl)
        {
            mBaseControl = baseControl;
            CircuitBaseUC circuit = baseControl as CircuitBaseUC;
            // The resize helper is created once, and only when a circuit-drawing parent is set.
            // Later calls retarget it to the new drawing surface, or to none.
            if (circuit != null && mSizeModify == null)
            {
                mSizeModify = new SizeModifyClass(this, this, circuit.GetPictBox, SizeModifyClass.SizeModifyArea.All,
                    SizeModifyClass.CONST_COMMENT_SIZE_CHANGE_AREA_WIDTH, MIN_HEIGHT, MIN_WIDTH);
            }
            if (mSizeModify != null)
            {
                mSizeModify.UpdateDisplayPictBox(circuit != null ? circuit.GetPictBox : null);
                mSizeModify.UpdateAreaForScaleChange(this);
            }
        }

        /// <summary>配置先の名前(全回路図はコントロール名、詳細図はカウンタの定義名)</summary>
        private string GetParentName()
        {
            // A counter detail view is named by its counter's DefaultName; any other parent by its
            // control Name, or empty when there is no parent.
            CounterDetailUC detail = mBaseControl as CounterDetailUC;
            if (detail != null)
            {
                return detail.ParentCounterUnit.DefaultName;
            }
            return (mBaseControl != null) ? mBaseControl.Name : string.Empty;
        }

        /// <summary>
        /// 表示・入力の状態を切り替える
        /// </summary>
        public void UpdateCommentState(ConstClass.CommentState state)
        {
            bool editing = (state == ConstClass.CommentState.INPUT);
            // Nothing happens when the note is already in the requested state, so
            // ChangeStateNotify fires only on a real change.
            if (mTextBox.ReadOnly == !editing)
            {
                return;
            }
            mTextBox.ReadOnly = !editing;
            if (editing)
            {
                // Sets the field directly, bypassing the Select setter, and puts the caret at the
                // end of the text.
                mSelect = true;
                mTextBox.Focus();
                mTextBox.SelectionStart = mTextBox.Text.Length;
            }
            else
            {
                // Leaving input stores the size at 100%; for example, width 150 at scale 1.5 gives
                // 100.
                InitSize = new Size((int)(Width / GetScale()), (int)(Height / GetScale()));
            }
            Invalidate();
            if (ChangeStateNotify != null)
            {
                ChangeStateNotify(editing);
            }
        }

        /// <summary>
        /// 入力中の文字列が制限内か(超えていれば知らせて留まる)
        /// </summary>
        public bool CanLeave()
        {
            // More than 256 characters keeps the user in the note: a warning is shown, focus
            // returns to the text box and false is returned.
            if (mTextBox.Text.Length > COMMENT_MAX_STR_COUNT)
            {
                MessageBox.Show(Properties.Resources.MaxCommentDataSizeWarningMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                mTextBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 切り取り(コピーして配置先から外す、元に戻す対象)
        /// </summary>
        private void CutComment()
        {
            MainFrame frm = WindowManager.GetInstance().MainFrame;
            // The undo step is tied to this note's ID; the redo step is recorded only when the
            // undo step was.
            bool addUndo = (frm != null) && frm.setUndo("", 0, "", CommentID);
            DataManage dataMng = DataManage.GetInstance();
            // The note is copied in CUT mode before it is removed, then the project is marked as
            // edited.
            dataMng.CopyCommentParts(this, COPY_MODE.CUT);
            dataMng.DeleteCommentParts(this);
            ProjectManage.GetInstance().IsProjectEdited = true;
            if (addUndo)
            {
                frm.setRedo();
            }
        }

        private double GetScale()
        {
            // Uses the parent's rounded display scale, or 1.0 when there is no parent.
            return (mBaseControl != null) ? DataManage.GetInstance().NowDispScaleInfo(mBaseControl).RoundNowScale : 1.0;
        }
        #endregion

        #region 静的チェック
        /// <summary>
        /// コメント数が上限内か
        /// </summary>
        /// <param name="addCount">追加する数</param>
        /// <param name="removeCount">置き換えで消える数</param>
        /// <param name="showMsg">超えた時に知らせる</param>
        public static bool CheckCommentCount(int addCount, int removeCount, bool showMsg)
        {
            // Example: 99 notes plus 2 pasted notes that replace none gives 101, which is over the
            // limit of 100, so false is returned.
            int count = DataManage.GetInstance().CommentPartsList.Count - removeCount + addCount;
            if (count > COMMENT_MAX_COUNT)
            {
                if (showMsg)
                {
                    MessageBox.Show(Properties.Resources.MaxCommentDataCountWarningMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// コメントのデータサイズが上限内か
        /// </summary>
        /// <param name="addSize">追加するバイト数</param>
        /// <param name="removeSize">置き換えで消えるバイト数</param>
        /// <param name="showMsg">超えた時に知らせる</param>
        public static bool CheckCommentSize(uint addSize, uint removeSize, bool showMsg)
        {
            DataManage dataMng = DataManage.GetInstance();
            // Computed as long so that subtracting removeSize cannot wrap around as unsigned
            // arithmetic would.
            long size = (long)dataMng.GetCommentDataSize(dataMng.CommentPartsList, true) - removeSize + addSize;
            if (size > COMMENT_MAX_DATA_SIZE)
            {
                if (showMsg)
                {
                    MessageBox.Show(Properties.Resources.MaxCommentDataSizeWarningMsg, ConstClass.APPLICATION_NAME, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 全コメントの文字数が上限内か
        /// </summary>
        public static bool CheckCommentStrCountAll(bool showMsg)
        {
            // Only the first note over 256 characters is reported; with showMsg set, CanLeave
            // shows the warning and focuses that note.
            CommentPartsUC over = DataManage.GetInstance().CommentPartsList.FirstOrDefault(x => x.Text.Length > COMMENT_MAX_STR_COUNT);
            if (over == null)
            {
                return true;
            }
            if (showMsg)
            {
                over.CanLeave();
            }
            return false;
        }

        /// <summary>
        /// コメントが配置先の描画面からはみ出さない位置
        /// </summary>
        /// <param name="baseControl">配置先</param>
        /// <param name="size">コメントのサイズ(現在の倍率)</param>
        /// <param name="point">希望位置</param>
        /// <param name="inside">true:描画面の内側に収める</param>
        public static Point GetCommentLocation(UserControl baseControl, Size size, Point point, bool inside)
        {
            CircuitBaseUC circuit = baseControl as CircuitBaseUC;
            if (!inside || circuit == null)
            {
                return point;
            }
            Size area = circuit.GetPictBox.Size;
            // Min is applied before Max, so a note wider than the surface is placed at 0. Example:
            // surface width 500, note width 120 and X 450 give min(450, 380) = 380.
            int x = Math.Max(0, Math.Min(point.X, area.Width - size.Width));
            int y = Math.Max(0, Math.Min(point.Y, area.Height - size.Height));
            return new Point(x, y);
        }
        #endregion

        #region マウス操作
        private void TextBox_MouseDown(object sender, MouseEventArgs e)
        {
            // While editing, clicks stay with the text box for caret placement. Otherwise they are
            // forwarded with coordinates shifted by the box's offset, so they act as clicks on the
            // note.
            if (!mTextBox.ReadOnly)
            {
                return;
            }
            OnMouseDown(new MouseEventArgs(e.Button, e.Clicks, e.X + mTextBox.Left, e.Y + mTextBox.Top, e.Delta));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // On the first click of an unselected note, AllUnselectNotify is raised before
            // selecting it, so other selections can be cleared first.
            if (!mSelect)
            {
                if (AllUnselectNotify != null)
                {
                    AllUnselectNotify(this, EventArgs.Empty);
                }
                Select = true;
            }
            BringToFront();
            // A left press starts a drag unless it falls in the helper's resize area.
            if (e.Button == MouseButtons.Left && (mSizeModify == null || !mSizeModify.ContainsSizeChangeArea(e.Location)))
            {
                mDragging = true;
                mDragStartPos = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDragging && e.Button == MouseButtons.Left)
            {
                // The note moves by the pointer's offset from the press point, and never to a
                // negative coordinate.
                Location = new Point(Math.Max(0, Left + e.X - mDragStartPos.X), Math.Max(0, Top + e.Y - mDragStartPos.Y));
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            double scale = GetScale();
            // Any left press outside the resize area sets mDragging, so even a click without
            // movement stores both 100% values and marks the project as edited. Otherwise they are
            // stored only when the size at 100% has changed.
            if (mDragging || InitSize != new Size((int)(Width / scale), (int)(Height / scale)))
            {
                InitLocation = new Point((int)(Left / scale), (int)(Top / scale));
                InitSize = new Size((int)(Width / scale), (int)(Height / scale));
                ProjectManage.GetInstance().IsProjectEdited = true;
            }
            mDragging = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Pen pen = new Pen(mSelect ? Color.Blue : Color.Gray, mSelect ? 2 : 1))
            {
                // Selected notes get a 2-pixel blue frame, and others a 1-pixel gray one.
                e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
            }
        }
        #endregion

        #region Undo/Redo
        public void SetUndoRedo(CommentPartsUC.UndoRedoInfo undoRedo)
        {
            // Copies the current state into the undo record; the ID and parent fields are left as
            // captured.
            undoRedo.mText = Text;
            undoRedo.mLocation = InitLocation;
            undoRedo.mSize = InitSize;
        }

        public void GetUndoRedo(CommentPartsUC.UndoRedoInfo undoRedo)
        {
            Text = undoRedo.mText;
            ParentKind = undoRedo.mParentKind;
            InitLocation = undoRedo.mLocation;
            InitSize = undoRedo.mSize;
            // The stored 100% values are re-scaled to the current scale; for example, location
            // (200, 100) at scale 2 becomes (400, 200).
            double scale = GetScale();
            Location = new Point((int)(InitLocation.X * scale), (int)(InitLocation.Y * scale));
            Size = new Size((int)(InitSize.Width * scale), (int)(InitSize.Height * scale));
        }
        #endregion
    }
}
