/*
 * Keeps the list of wires between unit connectors on one diagram picture box and answers hit
 * tests, selection and routing over it, all in coordinates at 100% zoom. A wire's route is rebuilt
 * from its connectors' units when it is added or when the list is reassigned or rerouted. Drawing
 * multiplies those points by the zoom factor. Most changes end in OnChanged, which invalidates the
 * picture box and raises Changed; AllSelectedReset and AddLines with noNotify skip it. Removals
 * invalidate both connectors because their fill shows whether they still have wires.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace FlexUnitTool
{
    /// <summary>
    /// 回路図の配線管理(配線の追加・削除・選択・経路・描画)
    /// 座標は倍率100%の回路図座標
    /// </summary>
    public class ConnectLine : IDisposable
    {
        /// <summary>
        /// 配線の向き(コネクタ種別)の比較用
        /// </summary>
        public static class ConnectState
        {
            /// <summary>入力コネクタ</summary>
            public const ConnectorUC.ConnectorKind IN = ConnectorUC.ConnectorKind.INPUT;
        }

        /// <summary>当たり判定の幅</summary>
        private const int HIT_WIDTH = 4;
        /// <summary>コネクタから折れ点までの距離</summary>
        private const int LINE_MARGIN = 10;

        /// <summary>配線が変わった</summary>
        public event EventHandler Changed;

        /// <summary>
        /// May be null, in which case OnChanged only raises the event. Dispose sets it to null.
        /// </summary>
        private CustomPictureBox mPictureBox;
        /// <summary>
        /// List order matters for hit testing: GetCrossPointLineInfo returns the first wire in this
        /// list at a point.
        /// </summary>
        private List<ConnectLineInfo> mConnectLines = new List<ConnectLineInfo>();

        public ConnectLine(CustomPictureBox pictureBox)
        {
            mPictureBox = pictureBox;
        }

        /// <summary>配線一覧</summary>
        public List<ConnectLineInfo> ConnectLines
        {
            get { return mConnectLines; }
            // Null is replaced by an empty list. Every wire's route is then recomputed from
            // current unit positions, so any points stored in the assigned list are overwritten,
            // and OnChanged fires even for an empty list.
            set
            {
                mConnectLines = value ?? new List<ConnectLineInfo>();
                ReCrossPoint();
            }
        }

        #region 追加・削除
        /// <summary>
        /// 配線を追加する
        /// </summary>
        /// <param name="start">出力コネクタ</param>
        /// <param name="end">入力コネクタ</param>
        /// <param name="selected">選択状態で追加する</param>
        /// <param name="hidden">非表示で追加する</param>
        /// <param name="fixedWire">固定配線</param>
        /// <param name="noNotify">変更通知をしない(読込時)</param>
        /// <returns>false:追加できない(既に接続済み等)</returns>
        public bool AddLines(ConnectorUC start, ConnectorUC end, bool selected, bool hidden, bool fixedWire, bool noNotify)
        {
            // Rejects a missing end, a wire from a connector to itself, and a pair already joined
            // in either direction, since GetLineInfo matches both orders.
            if (start == null || end == null || start == end || IsConnectedPair(start, end))
            {
                return false;
            }
            ConnectLineInfo info = new ConnectLineInfo(start, end, fixedWire);
            info.selected = selected;
            info.Visible = !hidden;
            // The route is built before the wire is added, so hit tests and drawing see it
            // complete. If either connector has no unit parent, the route stays empty and the wire
            // is kept but is never drawn or hit.
            CreateRoute(info);
            mConnectLines.Add(info);
            // Both connectors repaint because their fill depends on whether they have a wire.
            start.Invalidate();
            end.Invalidate();
            // With noNotify set, neither the picture box invalidation nor the Changed event
            // happens.
            if (!noNotify)
            {
                OnChanged();
            }
            return true;
        }

        /// <summary>
        /// 選択中の配線を削除する
        /// </summary>
        /// <param name="start">削除した配線の出力コネクタ</param>
        /// <param name="end">削除した配線の入力コネクタ</param>
        /// <param name="keepFixed">true:固定配線は削除しない</param>
        /// <returns>削除した数</returns>
        public int RemoveLines(out List<ConnectorUC> start, out List<ConnectorUC> end, bool keepFixed)
        {
            start = new List<ConnectorUC>();
            end = new List<ConnectorUC>();
            // ToList materialises the targets before any removal, so mConnectLines is not modified
            // while it is being enumerated. With keepFixed true, selected fixed wires stay in the
            // list and stay selected.
            List<ConnectLineInfo> targets = mConnectLines.Where(x => x.selected && !(keepFixed && x.fixedWire)).ToList();
            foreach (ConnectLineInfo info in targets)
            {
                mConnectLines.Remove(info);
                start.Add(info.startPosConnect);
                end.Add(info.endPosConnect);
                info.startPosConnect.Invalidate();
                info.endPosConnect.Invalidate();
            }
            // Nothing is signalled when no wire was removed.
            if (targets.Count > 0)
            {
                OnChanged();
            }
            return targets.Count;
        }

        /// <summary>
        /// コネクタの配線を全て削除し、入力側のレジスタ情報から外す
        /// </summary>
        /// <returns>削除した数</returns>
        public int RemoveLines(ConnectorUC connector, DiagramType type)
        {
            // This is a copy of the wires that touch the connector at either end, so removing from
            // mConnectLines inside the loop is allowed.
            List<ConnectLineInfo> targets = IsConnectedLine(connector);
            foreach (ConnectLineInfo info in targets)
            {
                mConnectLines.Remove(info);
                UnitsBaseUC endUnit = info.endPosConnect.GetUnit();
                if (endUnit != null)
                {
                    // For each removed wire, the end connector's unit is called with the last
                    // argument true. A wire whose end connector has no unit parent skips this
                    // step.
                    endUnit.SetConnectLineData(info.startPosConnect, info.endPosConnect, type, true);
                }
                info.startPosConnect.Invalidate();
                info.endPosConnect.Invalidate();
            }
            if (targets.Count > 0)
            {
                OnChanged();
            }
            return targets.Count;
        }

        /// <summary>全配線を削除する</summary>
        public void ClearConnectLines()
        {
            // Clears the list without invalidating connectors or calling units. Only the picture
            // box and Changed listeners are notified.
            mConnectLines.Clear();
            OnChanged();
        }
        #endregion

        #region 検索
        /// <summary>2つのコネクタが接続済みか</summary>
        public bool IsConnectedPair(ConnectorUC start, ConnectorUC end)
        {
            return GetLineInfo(start, end) != null;
        }

        /// <summary>2つのコネクタ間の配線</summary>
        public ConnectLineInfo GetLineInfo(ConnectorUC start, ConnectorUC end)
        {
            // Direction is ignored: (A,B) also matches a wire stored as (B,A). Returns null when
            // no wire matches.
            return mConnectLines.FirstOrDefault(x =>
                (x.startPosConnect == start && x.endPosConnect == end) || (x.startPosConnect == end && x.endPosConnect == start));
        }

        /// <summary>コネクタにつながる配線</summary>
        public List<ConnectLineInfo> IsConnectedLine(ConnectorUC connector)
        {
            // A new list is built on each call, so callers may change it without affecting the
            // stored list. The ConnectLineInfo objects inside it are shared.
            return mConnectLines.Where(x => x.startPosConnect == connector || x.endPosConnect == connector).ToList();
        }

        /// <summary>
        /// コネクタにつながる配線(selectFg:見つけた配線を選択状態にする)
        /// </summary>
        public List<ConnectLineInfo> IsConnectedLine(ConnectorUC connector, bool selectFg)
        {
            List<ConnectLineInfo> lines = IsConnectedLine(connector);
            if (selectFg)
            {
                // Only the selection flags are set; nothing is repainted or signalled here.
                lines.ForEach(x => x.selected = true);
            }
            return lines;
        }

        /// <summary>コネクタに固定配線があるか</summary>
        public bool IsFixedWireConnector(ConnectorUC connector)
        {
            // False when the connector has no wires.
            return IsConnectedLine(connector).Exists(x => x.fixedWire);
        }

        /// <summary>
        /// 指定位置にある配線(最初の1本)
        /// </summary>
        public ConnectLineInfo GetCrossPointLineInfo(Point pos, ConnectLineInfo exclude = null)
        {
            // The exclude argument skips one wire object. Hidden wires never match, because
            // IsOnLine returns false for them.
            return mConnectLines.FirstOrDefault(x => x != exclude && IsOnLine(x, pos));
        }

        /// <summary>指定位置にある配線の一覧</summary>
        public List<ConnectLineInfo> GetSelectConnectLine(Point pos)
        {
            return mConnectLines.Where(x => IsOnLine(x, pos)).ToList();
        }

        /// <summary>
        /// 指定位置にある配線を選択状態にする
        /// </summary>
        /// <param name="pos">位置</param>
        /// <param name="toggle">true:選択状態を反転する</param>
        /// <param name="keepOthers">true:他の配線の選択状態を残す</param>
        public void CheckSelectConnectLine(Point pos, bool toggle, bool keepOthers)
        {
            // Each wire under the point is selected, or flipped when toggle is true. Wires
            // elsewhere are cleared unless keepOthers is true. Example: toggle false and
            // keepOthers false leaves exactly the visible wires at pos selected. OnChanged fires
            // even when nothing changed.
            foreach (ConnectLineInfo info in mConnectLines)
            {
                if (IsOnLine(info, pos))
                {
                    info.selected = toggle ? !info.selected : true;
                }
                else if (!keepOthers)
                {
                    info.selected = false;
                }
            }
            OnChanged();
        }

        /// <summary>
        /// ユニットの上を通る配線
        /// </summary>
        public bool CheckLineOnUnit(UnitsBaseUC unit, out List<ConnectLineInfo> lines)
        {
            // Uses the unit's 100% location and size, which match the route coordinates.
            Rectangle rect = new Rectangle(unit.InitLocation, unit.InitSize);
            lines = new List<ConnectLineInfo>();
            foreach (ConnectLineInfo info in mConnectLines)
            {
                // Wires attached to this unit are skipped, so only wires passing over it are
                // reported.
                if (info.startPosConnect.GetUnit() == unit || info.endPosConnect.GetUnit() == unit)
                {
                    continue;
                }
                // A wire is added at most once, because the first segment that meets the rectangle
                // ends its check.
                for (int i = 0; i + 1 < info.linePonitList.Count; i++)
                {
                    if (IntersectsSegment(rect, info.linePonitList[i], info.linePonitList[i + 1]))
                    {
                        lines.Add(info);
                        break;
                    }
                }
            }
            return lines.Count > 0;
        }
        #endregion

        #region 選択
        /// <summary>選択状態を解除する(通知なし)</summary>
        public void AllSelectedReset()
        {
            mConnectLines.ForEach(x => x.selected = false);
        }

        /// <summary>選択状態を解除する</summary>
        public void AllUnSelect()
        {
            AllSelectedReset();
            OnChanged();
        }
        #endregion

        #region 経路
        /// <summary>全配線の経路を作り直す</summary>
        public void ReCrossPoint()
        {
            // Every wire is rerouted, including any whose connector lacks a unit; such a wire ends
            // up with an empty route.
            mConnectLines.ForEach(CreateRoute);
            OnChanged();
        }

        /// <summary>
        /// ユニットの配置後に全配線を引き直す
        /// </summary>
        /// <returns>false:引き直せない配線がある</returns>
        public bool ReConnectingLines()
        {
            // Stops at the first wire left with fewer than two points, which is one whose
            // connector has no unit. In that case the later wires keep their old routes and no
            // OnChanged is raised.
            foreach (ConnectLineInfo info in mConnectLines)
            {
                CreateRoute(info);
                if (info.linePonitList.Count < 2)
                {
                    return false;
                }
            }
            OnChanged();
            return true;
        }

        /// <summary>
        /// 出力コネクタの右端から入力コネクタの左端まで直角に曲がる経路を作る
        /// </summary>
        private void CreateRoute(ConnectLineInfo info)
        {
            // The old route is cleared first, so a wire whose connector lacks a unit parent ends
            // with zero points, which Draw and IsOnLine ignore.
            info.ClearInnerTable();
            UnitsBaseUC startUnit = info.startPosConnect.GetUnit();
            UnitsBaseUC endUnit = info.endPosConnect.GetUnit();
            if (startUnit == null || endUnit == null)
            {
                return;
            }
            ConnectorUC s = info.startPosConnect;
            ConnectorUC e = info.endPosConnect;
            // p0 is the right edge of the output connector at its vertical middle: unit position
            // plus connector offset plus connector width. Example: a unit at (100,50) with a
            // connector at (80,30) of size 20x20 gives p0 = (200,90).
            Point p0 = new Point(startUnit.InitLocation.X + s.InitLocation.X + s.InitSize.Width, startUnit.InitLocation.Y + s.InitLocation.Y + s.InitSize.Height / 2);
            // p1 is the left edge of the input connector at its vertical middle.
            Point p1 = new Point(endUnit.InitLocation.X + e.InitLocation.X, endUnit.InitLocation.Y + e.InitLocation.Y + e.InitSize.Height / 2);

            info.linePonitList.Add(new LinePoint(p0.X, p0.Y));
            // When the input lies at least 2×LINE_MARGIN = 20 to the right, the route has three
            // segments and bends at the midpoint x. Example: p0 (200,90) and p1 (300,40) give
            // (200,90), (250,90), (250,40), (300,40).
            if (p1.X - p0.X >= LINE_MARGIN * 2)
            {
                int xm = (p0.X + p1.X) / 2;
                info.linePonitList.Add(new LinePoint(xm, p0.Y));
                info.linePonitList.Add(new LinePoint(xm, p1.Y));
            }
            else
            {
                // 戻る配線は両ユニットの下を回る
                int yBottom = Math.Max(startUnit.InitLocation.Y + startUnit.InitSize.Height, endUnit.InitLocation.Y + endUnit.InitSize.Height) + LINE_MARGIN;
                // Otherwise the route has six points. It steps 10 right from the output, goes down
                // to 10 past the larger unit bottom edge, runs left to 10 before the input, then
                // climbs back. Example: p0 (200,90), p1 (150,40) and unit bottoms 120 and 100 give
                // yBottom 130 and points (200,90), (210,90), (210,130), (140,130), (140,40),
                // (150,40).
                info.linePonitList.Add(new LinePoint(p0.X + LINE_MARGIN, p0.Y));
                info.linePonitList.Add(new LinePoint(p0.X + LINE_MARGIN, yBottom));
                info.linePonitList.Add(new LinePoint(p1.X - LINE_MARGIN, yBottom));
                info.linePonitList.Add(new LinePoint(p1.X - LINE_MARGIN, p1.Y));
            }
            info.linePonitList.Add(new LinePoint(p1.X, p1.Y));
        }

        /// <summary>
        /// A point hits a wire when it lies inside any segment's bounding box widened by HIT_WIDTH
        /// on every side. For a segment from (200,90) to (250,90), that box covers x 196–253 and y
        /// 86–93, because Rectangle.Contains excludes the right and bottom edges.
        /// </summary>
        private static bool IsOnLine(ConnectLineInfo info, Point pos)
        {
            if (!info.Visible)
            {
                return false;
            }
            for (int i = 0; i + 1 < info.linePonitList.Count; i++)
            {
                LinePoint a = info.linePonitList[i];
                LinePoint b = info.linePonitList[i + 1];
                Rectangle rect = Rectangle.FromLTRB(Math.Min(a.X, b.X) - HIT_WIDTH, Math.Min(a.Y, b.Y) - HIT_WIDTH,
                                                    Math.Max(a.X, b.X) + HIT_WIDTH, Math.Max(a.Y, b.Y) + HIT_WIDTH);
                if (rect.Contains(pos))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The +1 makes the segment rectangle include its right and bottom end points. A segment
        /// ending exactly on the unit's left or top edge therefore counts as touching it.
        /// </summary>
        private static bool IntersectsSegment(Rectangle rect, LinePoint a, LinePoint b)
        {
            Rectangle seg = Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X) + 1, Math.Max(a.Y, b.Y) + 1);
            return rect.IntersectsWith(seg);
        }
        #endregion

        #region 描画
        /// <summary>
        /// 配線を描画する
        /// </summary>
        public void Draw(Graphics g, float scale)
        {
            // Routes are stored at 100% zoom and multiplied by scale here, and the int cast
            // truncates. Example: at scale 1.5, (201,90) is drawn at (301,135).
            foreach (ConnectLineInfo info in mConnectLines)
            {
                if (!info.Visible || info.linePonitList.Count < 2)
                {
                    continue;
                }
                Point[] points = info.linePonitList.Select(p => new Point((int)(p.X * scale), (int)(p.Y * scale))).ToArray();
                // Selected wires are red and 3 pixels wide, which overrides the fixed-wire grey;
                // all other wires are 1 pixel wide.
                Color color = info.selected ? Color.Red : (info.fixedWire ? Color.DimGray : Color.Black);
                using (Pen pen = new Pen(color, info.selected ? 3 : 1))
                {
                    g.DrawLines(pen, points);
                }
            }
        }
        #endregion

        /// <summary>
        /// The picture box is invalidated before listeners run.
        /// </summary>
        private void OnChanged()
        {
            if (mPictureBox != null)
            {
                mPictureBox.Invalidate();
            }
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Clears the wires and detaches listeners and the picture box, so a later OnChanged does
        /// nothing. Connectors and ConnectLineInfo objects are not disposed.
        /// </summary>
        public void Dispose()
        {
            mConnectLines.Clear();
            Changed = null;
            mPictureBox = null;
        }
    }
}
