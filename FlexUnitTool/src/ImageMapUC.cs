/*
 * Thumbnail map of a circuit diagram, with a red frame marking the visible range. Callers give the
 * image with SetMapImage and then the range with SetDispRange. A left press or drag centres the
 * frame on the pointer, clamps it inside the diagram and raises ImageMapClickNotify. The listener
 * then reads the new top-left corner from GetMovementScrollPosition. All positions are kept in
 * diagram coordinates and are scaled only for drawing and hit-testing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// イメージマップ（作業ウィンドウの回路図全体の縮小図と表示範囲。クリック・ドラッグで表示範囲を動かす）
    /// </summary>
    public class ImageMapUC : UserControl
    {
        public delegate void Image_MouseClick_EventHandler(object sender, MouseEventArgs e);

        /// <summary>
        /// 表示範囲が動かされた（GetMovementScrollPosition で移動先を得る）
        /// </summary>
        public event Image_MouseClick_EventHandler ImageMapClickNotify;

        private Image mMapImage;
        /// <summary>回路図全体の大きさ</summary>
        private Size mFullSize;
        /// <summary>表示範囲（回路図の座標）</summary>
        private Rectangle mDispRange;
        private bool mDragging;
        private bool mMapSupendFlg;

        public ImageMapUC()
        {
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
        }

        /// <summary>
        /// 休止状態（true の間は描画・操作しない）
        /// </summary>
        public bool MapSupendFlg
        {
            get { return mMapSupendFlg; }
            // Only resuming forces a repaint. Suspending leaves the current picture in place until
            // the next paint, which then draws nothing.
            set
            {
                mMapSupendFlg = value;
                if (!value)
                {
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// 縮小図にする回路図のイメージを設定する
        /// </summary>
        /// <param name="image">回路図のイメージ（本コントロールが破棄する）</param>
        /// <param name="fullSize">回路図全体の大きさ</param>
        public void SetMapImage(Image image, Size fullSize)
        {
            // The previous image is disposed first, and from here on the control owns the new one.
            ClearMapImage();
            mMapImage = image;
            mFullSize = fullSize;
            Invalidate();
        }

        /// <summary>
        /// 縮小図を消す
        /// </summary>
        public void ClearMapImage()
        {
            if (mMapImage != null)
            {
                mMapImage.Dispose();
                mMapImage = null;
            }
            mFullSize = Size.Empty;
            // Clearing also drops the range. After SetMapImage, the frame stays hidden and clicks
            // do nothing until SetDispRange is called.
            mDispRange = Rectangle.Empty;
            Invalidate();
        }

        /// <summary>
        /// 表示範囲を設定する
        /// </summary>
        /// <param name="range">表示範囲（回路図の座標）</param>
        /// <param name="fullSize">回路図全体の大きさ</param>
        public void SetDispRange(Rectangle range, Size fullSize)
        {
            mDispRange = range;
            mFullSize = fullSize;
            Invalidate();
        }

        /// <summary>
        /// 動かした表示範囲の左上（回路図のスクロール位置）
        /// </summary>
        public Point GetMovementScrollPosition()
        {
            return mDispRange.Location;
        }

        /// <summary>
        /// ドラッグを終える
        /// </summary>
        public void EndDrag()
        {
            mDragging = false;
            this.Capture = false;
        }

        /// <summary>
        /// 回路図からコントロールへの縮尺
        /// </summary>
        private float MapScale
        {
            get
            {
                if (mFullSize.Width <= 0 || mFullSize.Height <= 0)
                {
                    return 0;
                }
                // Takes the smaller of the two ratios, so the whole diagram fits and keeps its
                // aspect ratio. Example: a 200x100 client with a 1000x400 diagram gives min(0.2,
                // 0.25) = 0.2, drawn at 200x80. A scale of zero means no size is known.
                return Math.Min((float)ClientSize.Width / mFullSize.Width, (float)ClientSize.Height / mFullSize.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float scale = MapScale;
            if (mMapSupendFlg || mMapImage == null || scale <= 0)
            {
                return;
            }
            e.Graphics.DrawImage(mMapImage, 0, 0, mFullSize.Width * scale, mFullSize.Height * scale);
            if (!mDispRange.IsEmpty)
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    e.Graphics.DrawRectangle(pen, mDispRange.X * scale, mDispRange.Y * scale, mDispRange.Width * scale, mDispRange.Height * scale);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Dragging starts only if the press actually moved the frame. Capture keeps mouse
            // moves arriving while the pointer is outside the control.
            if (e.Button == MouseButtons.Left && MoveDispRange(e))
            {
                mDragging = true;
                this.Capture = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mDragging)
            {
                MoveDispRange(e);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            EndDrag();
        }

        /// <summary>
        /// 表示範囲の中心を指した位置に動かし通知する
        /// </summary>
        private bool MoveDispRange(MouseEventArgs e)
        {
            float scale = MapScale;
            if (mMapSupendFlg || mMapImage == null || scale <= 0 || mDispRange.IsEmpty)
            {
                return false;
            }
            // Example: with scale 0.2, a click at (50, 40) and a 300x200 range in a 1000x400
            // diagram, x = 250 - 150 = 100 and y = 200 - 100 = 100. Both are within the clamp
            // limits of 700 and 200.
            int x = (int)(e.X / scale) - mDispRange.Width / 2;
            int y = (int)(e.Y / scale) - mDispRange.Height / 2;
            // If the range is larger than the diagram, the upper limit is negative and the result
            // is 0.
            x = Math.Max(0, Math.Min(x, mFullSize.Width - mDispRange.Width));
            y = Math.Max(0, Math.Min(y, mFullSize.Height - mDispRange.Height));
            mDispRange.Location = new Point(x, y);
            Invalidate();
            if (this.ImageMapClickNotify != null)
            {
                // The listener receives the raw mouse event, not the new position.
                this.ImageMapClickNotify(this, e);
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mMapImage != null)
            {
                mMapImage.Dispose();
                mMapImage = null;
            }
            base.Dispose(disposing);
        }
    }
}
