/*
 * Lets the user resize a control by dragging its edges with the mouse, within a picture box's
 * display rectangle and a minimum size. The constructor hooks MouseDown, MouseMove and MouseUp on
 * a listener control. MouseDown records the press point, the target's size and which enabled edge
 * bands (from GetTop, GetBottom, GetLeft and GetRight) were hit, and captures the mouse if any
 * were. MouseMove always updates the cursor shape, and while captured with the left button held it
 * resizes or moves the target edge by edge; MouseUp releases capture. UpdateAreaForScaleChange
 * rescales the band width and minimum sizes from their initial values, and UpdateDisplayPictBox
 * swaps the bounding picture box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace FlexUnitTool
{
    /// <summary>
    /// 枠のズームを管理するクラス
    /// </summary>
    class SizeModifyClass
    {
        /// <summary>
        /// 矢印表示される領域のデフォルト値
        /// </summary>
        public const int CONST_COMMENT_SIZE_CHANGE_AREA_WIDTH = 10;
        /// <summary>
        /// 矢印表示される領域の最小値
        /// </summary>
        private const int MIN_SIZE_CHANGE_AREA = 3;

        /// <summary>
        /// ズームの操作をする範囲
        /// </summary>
        public enum SizeModifyArea
        {
            /// <summary>
            /// None is 0x0001 rather than zero, so it is a real bit: MouseDown starts mStatus at
            /// None and ORs edges onto it, and the status differs from None exactly when at least
            /// one edge was added. Each edge value is its own single bit (16, 256, 4096, 65536), so
            /// combinations such as Top | Left stay distinguishable.
            /// </summary>
            None = 0x0001,
            Top = 0x0010,
            Bottom = 0x0100,
            Left = 0x1000,
            Right = 0x10000,
            /// <summary>
            /// All sets every bit, so each edge test in the Get methods passes.
            /// </summary>
            All = None | Top | Bottom | Left | Right,
        }

        /// <summary>
        /// マウスのイベントを受け取るコントールオブジェクト
        /// </summary>
        private Control mMouseListner;
        /// <summary>
        /// ズームする対象のオブジェクト
        /// </summary>
        private Control mSizeModifyCtrl;
        /// <summary>
        /// イメージ表示しているオブジェクト
        /// </summary>
        private CustomPictureBox mDisplayPictBox;
        /// <summary>
        /// ズームで変更を受け付けるエリア
        /// </summary>
        private SizeModifyArea mSizeModifyArea;
        /// <summary>
        /// 前回クリックした位置のオブジェクトサイズ
        /// </summary>
        private Size mLastMouseDownSize;
        /// <summary>
        /// 前回クリックした位置
        /// </summary>
        private Point mLastMouseDownPoint;
        /// <summary>
        /// ズーム状態
        /// </summary>
        private SizeModifyArea mStatus;
        /// <summary>
        /// 初期のズーム可能な領域の幅。
        /// </summary>
        private int mInitSizeModifyAreaWidth;
        /// <summary>
        /// 画像の大きさの変更に合わせて最適化したズーム可能な領域の幅。
        /// </summary>
        private int mSizeModifyAreaWidth;
        /// <summary>
        /// オブジェクトのズーム可能の最小サイズ（高さ）
        /// </summary>
        private int mMinSizeHeight;
        /// <summary>
        /// オブジェクトのズーム可能の最小サイズ（幅）
        /// </summary>
        private int mMinSizeWidth;
        /// <summary>
        /// 初期のズーム可能の最小サイズ（高さ）
        /// </summary>
        private int mInitMinSizeHeight;
        /// <summary>
        /// 初期のズーム可能の最小サイズ（幅）
        /// </summary>
        private int mInitMinSizeWidth;
        /// <summary>
        /// Cursor the listener had at construction; MouseMove restores it whenever the pointer is
        /// outside every enabled edge band.
        /// </summary>
        private Cursor mDefaultCursor;

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mouseListner">マウスイベントを受け取るコントールオブジェクト</param>
        /// <param name="sizeModifyCtrl">ズームする対象のオブジェクト</param>
        /// <param name="displayPictBox">イメージ表示しているオブジェクト</param>
        /// <param name="sizeModifyArea">ズームできる領域</param>
        /// <param name="minSizeHeight">初期オブジェクトのズーム可能の最小サイズ（高さ）</param>
        /// <param name="minSizeWidth">初期オブジェクトのズーム可能の最小サイズ（幅）</param>
        public SizeModifyClass(Control mouseListner,  Control sizeModifyCtrl, CustomPictureBox displayPictBox, SizeModifyArea sizeModifyArea, int sizeModifyAreaWidth, int minSizeHeight, int minSizeWidth)
        {
            mMouseListner = mouseListner;
            mSizeModifyCtrl = sizeModifyCtrl;
            mDisplayPictBox = displayPictBox;

            // The initial band width and minimum sizes are kept apart from the working copies so
            // UpdateAreaForScaleChange always scales from them instead of compounding earlier
            // scaling.
            mInitSizeModifyAreaWidth = sizeModifyAreaWidth;
            mSizeModifyAreaWidth = sizeModifyAreaWidth;
            mSizeModifyArea = sizeModifyArea;

            mInitMinSizeHeight = minSizeHeight;
            mInitMinSizeWidth = minSizeWidth;
            mMinSizeHeight = minSizeHeight;
            mMinSizeWidth = minSizeWidth;

            // Read here, before any MouseMove has changed the listener's cursor.
            mDefaultCursor = mouseListner.Cursor;

            // The handlers receive points relative to the listener, the same space the edge
            // rectangles from GetTop and the others are built in.
            mMouseListner.MouseDown += new MouseEventHandler(mouseListner_MouseDown);
            mMouseListner.MouseMove += new MouseEventHandler(mouseListner_MouseMove);
            mMouseListner.MouseUp += new MouseEventHandler(mouseListner_MouseUp);
        }

        /// <summary>
        /// mMouseListner_MouseDown
        /// </summary>
        /// <param name="sender">イベント発生するオブジェクト</param>
        /// <param name="e">イベント引数</param>
        void mouseListner_MouseDown(object sender, MouseEventArgs e)
        {
            // Baseline for the drag: the Bottom and Right branches of MouseMove compute the new
            // size from this saved size plus the pointer offset.
            mLastMouseDownPoint = e.Location;
            mLastMouseDownSize = mSizeModifyCtrl.Size;

            // 上下左右の判定
            mStatus = SizeModifyArea.None;
            // The tests are independent, so a press in a corner sets two edges, for example Top |
            // Left, and both are resized during the drag; an edge not enabled in mSizeModifyArea
            // yields an empty rectangle and never matches.
            if (GetTop().Contains(e.Location))
            {
                mStatus |= SizeModifyArea.Top;
            }
            if (GetLeft().Contains(e.Location))
            {
                mStatus |= SizeModifyArea.Left;
            }
            if (GetBottom().Contains(e.Location))
            {
                mStatus |= SizeModifyArea.Bottom;
            }
            if (GetRight().Contains(e.Location))
            {
                mStatus |= SizeModifyArea.Right;
            }

            // Capture is taken only when an edge was hit, and MouseMove resizes only while
            // captured, so a press elsewhere leaves the target alone. Capture happens for any
            // button, but resizing also needs the left button.
            if (mStatus != SizeModifyArea.None)
            {
                mMouseListner.Capture = true;
            }
        }

        /// <summary>
        /// mMouseListner_MouseMove
        /// </summary>
        /// <param name="sender">イベント発生するオブジェクト</param>
        /// <param name="e">イベント引数</param>
        void mouseListner_MouseMove(object sender, MouseEventArgs e)
        {
            // カーソル変更
            if ((GetTop().Contains(e.Location) && GetLeft().Contains(e.Location))||
                (GetBottom().Contains(e.Location) && GetRight().Contains(e.Location)))
            {
                // Corner checks come first because a corner point also lies in a single-edge band;
                // top-left and bottom-right share the diagonal NWSE cursor.
                mMouseListner.Cursor = Cursors.SizeNWSE;
            }
            else if ((GetTop().Contains(e.Location) && GetRight().Contains(e.Location)) ||
                    (GetBottom().Contains(e.Location) && GetLeft().Contains(e.Location)))
            {
                mMouseListner.Cursor = Cursors.SizeNESW;
            }
            else if (GetTop().Contains(e.Location) || GetBottom().Contains(e.Location))
            {
                mMouseListner.Cursor = Cursors.SizeNS;
            }
            else if (GetLeft().Contains(e.Location) || GetRight().Contains(e.Location))
            {
                mMouseListner.Cursor = Cursors.SizeWE;
            }
            else
            {
                mMouseListner.Cursor = mDefaultCursor;
            }

            // マウスキャプチャーの状態かを判定
            if (!mMouseListner.Capture)
            {
                // The cursor is updated on every move, but resizing happens only between a
                // MouseDown that hit an edge and the next MouseUp.
                return;
            }

            // 左クリック時にマウスの動きに連動してズームする
            if (e.Button == MouseButtons.Left)
            {
                // Offsets from the press point in listener coordinates; positive values mean the
                // pointer moved right or down.
                int mouseXDiff = e.X - mLastMouseDownPoint.X;
                int mouseYDiff = e.Y - mLastMouseDownPoint.Y;

                // 上枠位置設定
                if ((mStatus & SizeModifyArea.Top) == SizeModifyArea.Top)
                {
                    // 今の高さ
                    int tmpHeight = mSizeModifyCtrl.Height;

                    // 全体からカスタムコントロールの canvasの高さを指定してもカスタムコントロールの大きさが
                    // 編集領域を超える場合は、一番上になるので最小で上げる
                    if (mMinSizeHeight > mSizeModifyCtrl.Height - mouseYDiff)
                    {
                        // The Top branch works from the current Height, not the saved size.
                        // Example: Height 100, Top 50, minimum 20 and a drag of +90 gives 100 - 90
                        // = 10 < 20, so Height is clamped to 20 and the shift below moves Top by
                        // 80 to 130.
                        mSizeModifyCtrl.Height = mMinSizeHeight;
                    }
                    else if (mDisplayPictBox.DisplayRectangle.Top <= mSizeModifyCtrl.Top + mouseYDiff)
                    {
                        // Example: Height 100, Top 50, display top 0 and a drag of -10 gives 0 <=
                        // 40, so Height becomes 110 and the shift below moves Top to 40.
                        mSizeModifyCtrl.Height -= mouseYDiff;
                    }

                    // キャンバスの上を押したときにマウスダウンを押したポイントの編集できるカスタムコントロールの上より
                    // マウスアップの編集できるカスタムコントロールの上が下にある（大きい値）ときに下に引っ張ってるので高さを元に戻す
                    if (mDisplayPictBox.DisplayRectangle.Top <= mSizeModifyCtrl.Top + mouseYDiff)
                    {
                        // Moving Top by the height change keeps the bottom edge where it was (150
                        // in both examples above). When the new top would pass above the display
                        // rectangle's top, both this shift and the height change are skipped, so
                        // that move is ignored rather than clamped.
                        mSizeModifyCtrl.Top += tmpHeight - mSizeModifyCtrl.Height;
                    }
                }

                // 下枠位置設定
                if ((mStatus & SizeModifyArea.Bottom) == SizeModifyArea.Bottom)
                {
                    // 編集できるカスタムコントロールの大きさを変えた時に編集できる領域を超える場合は超えれないようにする
                    // また最小サイズ以上に小さくさせないようにする
                    if (mMinSizeHeight > mLastMouseDownSize.Height + mouseYDiff)
                    {
                        // Saved height plus offset below the minimum pins the height at
                        // mMinSizeHeight.
                        mSizeModifyCtrl.Height = mMinSizeHeight;
                    }
                    else if (mDisplayPictBox.DisplayRectangle.Height >= mSizeModifyCtrl.Location.Y + mLastMouseDownSize.Height + mouseYDiff)
                    {
                        // Each move sets an absolute height from the MouseDown size. Example:
                        // saved Height 80, Y 50, display height 200 and a drag of +30 gives 50 +
                        // 110 = 160 <= 200, so Height becomes 110; a drag past the display height
                        // keeps the last accepted Height.
                        mSizeModifyCtrl.Height = mLastMouseDownSize.Height + mouseYDiff;
                    }
                }

                // 左枠位置設定
                if ((mStatus & SizeModifyArea.Left) == SizeModifyArea.Left)
                {
                    // 今の幅
                    int tmpWidth = mSizeModifyCtrl.Width;

                    // 全体からカスタムコントロールの canvasの幅を指定してもカスタムコントロールの大きさが
                    // 編集領域を超える場合は、一番上になるので最小で上げる
                    if (mMinSizeWidth > mSizeModifyCtrl.Width - mouseXDiff)
                    {
                        // Mirrors the Top branch horizontally: the current Width is reduced by the
                        // offset, clamped at mMinSizeWidth.
                        mSizeModifyCtrl.Width = mMinSizeWidth;
                    }
                    else if (mDisplayPictBox.DisplayRectangle.Left <= mSizeModifyCtrl.Left + mouseXDiff)
                    {
                        mSizeModifyCtrl.Width = mSizeModifyCtrl.Width - mouseXDiff;
                    }

                    // キャンバスの左を押したときにマウスダウンを押したポイントの編集できるカスタムコントロールの上より
                    // マウスアップの編集できるカスタムコントロールの左が大きい値にあるときに右に引っ張ってるので幅を元に戻す
                    if (mDisplayPictBox.DisplayRectangle.Left <= mSizeModifyCtrl.Left + mouseXDiff)
                    {
                        // Shifting Left by the width change keeps the right edge in place; a move
                        // that would carry the left edge past the display rectangle's left is
                        // ignored.
                        mSizeModifyCtrl.Left += tmpWidth - mSizeModifyCtrl.Width;
                    }
                }

                // 右枠位置設定
                if ((mStatus & SizeModifyArea.Right) == SizeModifyArea.Right)
                {
                    // 編集できるカスタムコントロールの大きさを変えた時に編集できる領域を超える場合は超えれないようにする
                    // また最小サイズ以上に小さくさせないようにする
                    if (mMinSizeWidth > mLastMouseDownSize.Width + mouseXDiff)
                    {
                        // Mirrors the Bottom branch: width is the MouseDown width plus the offset,
                        // clamped at the minimum and left unchanged when X plus the new width
                        // exceeds the display width.
                        mSizeModifyCtrl.Width = mMinSizeWidth;
                    }
                    else if (mDisplayPictBox.DisplayRectangle.Width >= mSizeModifyCtrl.Location.X + mLastMouseDownSize.Width + mouseXDiff)
                    {
                        mSizeModifyCtrl.Width = mLastMouseDownSize.Width + mouseXDiff;
                    }
                }
            }
        }

        /// <summary>
        /// mMouseListner_MouseUp
        /// </summary>
        /// <param name="sender">イベント発生するオブジェクト</param>
        /// <param name="e">イベント引数</param>
        void mouseListner_MouseUp(object sender, MouseEventArgs e)
        {
            // Only capture is released; mStatus keeps its value, but MouseMove ignores it until a
            // new MouseDown captures again.
            mMouseListner.Capture = false;
        }

        /// <summary>
        /// 表示しているのを変えたときにダイアログの編集領域の大きさを変更するため
        /// </summary>
        /// <param name="displayPictBox">イメージ表示しているオブジェクト</param>
        public void UpdateDisplayPictBox(CustomPictureBox displayPictBox)
        {
            // MouseMove reads DisplayRectangle from this box on every step, so replacing it
            // changes the limits from the next move on.
            mDisplayPictBox = displayPictBox;
        }

        /// <summary>
        /// スケールが変更されたときにズーム操作可能領域を再設定する
        /// </summary>
        /// <param name="obj">スケール情報を取得する対象</param>
        public void UpdateAreaForScaleChange(object obj)
        {
            // RoundNowScale is the factor applied to the initial values below.
            double NowScale = DataManage.GetInstance().NowDispScaleInfo(obj).RoundNowScale;

            // 矢印マークが表示される枠の値
            mSizeModifyAreaWidth = (int)(mInitSizeModifyAreaWidth * NowScale);
            // The cast truncates; an initial width of 10 at scale 0.25 gives 2, which is raised to
            // MIN_SIZE_CHANGE_AREA so the band stays 3 wide and can still be hit.
            if (MIN_SIZE_CHANGE_AREA > mSizeModifyAreaWidth)
            {
                mSizeModifyAreaWidth = MIN_SIZE_CHANGE_AREA;
            }

            // 最小サイズを変更する
            mMinSizeHeight = (int)(mInitMinSizeHeight * NowScale);
            // The minimum sizes get no floor; 25 at scale 0.5 truncates to 12.
            mMinSizeWidth = (int)(mInitMinSizeWidth * NowScale);
        }

        /// <summary>
        /// ポイントがズーム可能エリアに入っているか。
        /// </summary>
        /// <param name="p">判定するポイント</param>
        /// <returns>判定結果</returns>
        public bool ContainsSizeChangeArea(Point p)
        {
            // Uses the same enabled-edge bands as MouseDown, so this is true only where a press
            // would start a resize; p must be in the listener's client coordinates.
            if (GetTop().Contains(p) || GetBottom().Contains(p) || GetLeft().Contains(p) || GetRight().Contains(p))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 上側のズーム可能エリアを取得する
        /// </summary>
        /// <returns>上側のズーム可能エリア</returns>
        private Rectangle GetTop()
        {
            if ((mSizeModifyArea & SizeModifyArea.Top) == SizeModifyArea.Top)
            {
                // Band across the listener's full width at its top; each Get method rebuilds its
                // rectangle per call, so it follows the listener's current size and
                // mSizeModifyAreaWidth.
                return new Rectangle(0, 0, mMouseListner.Width, mSizeModifyAreaWidth);
            }
            else
            {
                // An empty rectangle contains no point, which turns this edge off.
                return new Rectangle();
            }
        }

        /// <summary>
        /// 下側のズーム可能エリアを取得する
        /// </summary>
        /// <returns>下側のズーム可能エリア</returns>
        private Rectangle GetBottom()
        {
            if ((mSizeModifyArea & SizeModifyArea.Bottom) == SizeModifyArea.Bottom)
            {
                // Starts one band width above the listener's bottom; if the listener is shorter
                // than two band widths the top and bottom bands overlap and a press there selects
                // both edges.
                return new Rectangle(0, mMouseListner.Height - mSizeModifyAreaWidth,
                                    mMouseListner.Width, mSizeModifyAreaWidth);
            }
            else
            {
                return new Rectangle();
            }
        }

        /// <summary>
        /// 左側のズーム可能エリアを取得する
        /// </summary>
        /// <returns>左側のズーム可能エリア</returns>
        private Rectangle GetLeft()
        {
            if ((mSizeModifyArea & SizeModifyArea.Left) == SizeModifyArea.Left)
            {
                // Band down the full height of the listener at its left side.
                return new Rectangle(0, 0, mSizeModifyAreaWidth, mMouseListner.Height);
            }
            else
            {
                return new Rectangle();
            }
        }

        /// <summary>
        /// 右側のズーム可能エリアを取得する
        /// </summary>
        /// <returns>右側のズーム可能エリア</returns>
        private Rectangle GetRight()
        {
            if ((mSizeModifyArea & SizeModifyArea.Right) == SizeModifyArea.Right)
            {
                // Starts one band width left of the listener's right side and spans its full
                // height.
                return new Rectangle(mMouseListner.Width - mSizeModifyAreaWidth, 0, mSizeModifyAreaWidth, mMouseListner.Height);
            }
            else
            {
                return new Rectangle();
            }
        }
    }
}
