/*
 * A small Windows Forms control that sits on a unit as one input or output connector. It carries
 * five-slot register address, value and change-flag arrays and a set of colours. An output can be
 * wired to an input only when both are visible, both sit on a unit, and their colour sets share a
 * colour. PluralConnectCheck decides whether a further wire is allowed, using the wires already
 * stored in the ConnectLine of the unit's CircuitBaseUC. Painting fills the square only while a
 * wire is attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ユニットの入出力コネクタ
    /// 接続先を示すレジスタ(RegAddr/RegData)を持ち、同じ色を持つ出力と入力が接続できる
    /// </summary>
    public class ConnectorUC : UserControl, IScalable
    {
        #region 列挙
        /// <summary>入力/出力</summary>
        public enum ConnectorKind : int
        {
            INPUT = 0,
            OUTPUT,
        }

        /// <summary>コネクタ種別</summary>
        public enum ConnectorType : int
        {
            Input = 0,
            Output,
            Latch,
            Preset,
            CountValue,
            Event,
            Clock,
            CamOutput,
            Data,
            Encoder,
            PGOutput,
            Run,
            Stop,
            Up,
            Down,
        }

        /// <summary>RegAddrの用途別の番号</summary>
        public enum RegAddrIndex : int
        {
            FPGAInit = 0,
        }

        /// <summary>RegDataの用途別の番号</summary>
        public enum RegDataIndex : int
        {
            FPGAInit = 0,
        }
        #endregion

        #region 定数
        /// <summary>1コネクタが持つレジスタ数</summary>
        private const int REG_COUNT = 5;
        /// <summary>コネクタのサイズ</summary>
        private static readonly Size CONNECTOR_SIZE = new Size(20, 20);

        // コネクタの色(同じ色同士が接続可能)
        public static readonly Color ColorNo001 = Color.FromArgb(0, 112, 192);
        public static readonly Color ColorNo002 = Color.FromArgb(0, 176, 80);
        public static readonly Color ColorNo003 = Color.FromArgb(255, 192, 0);
        public static readonly Color ColorNo004 = Color.FromArgb(112, 48, 160);
        public static readonly Color ColorNo005 = Color.FromArgb(255, 0, 0);
        public static readonly Color ColorNo006 = Color.FromArgb(0, 176, 240);
        public static readonly Color ColorNo007 = Color.FromArgb(146, 208, 80);
        public static readonly Color ColorNo008 = Color.FromArgb(255, 102, 204);
        public static readonly Color ColorNo009 = Color.FromArgb(128, 128, 0);
        public static readonly Color ColorNo010 = Color.FromArgb(128, 64, 0);
        #endregion

        #region Undo/Redo
        /// <summary>
        /// 配線のUndo/Redo用のコネクタ情報
        /// </summary>
        [Serializable]
        public class UndoRedoInfo
        {
            public string mParentDefaultName;   // ユニット定義名
            public ConnectorType mConnectType;  // コネクタ種別
            public string mConnectorName;       // コネクタ名
            public ushort[] mRegData;           // レジスタ値
            public bool[] mChanged;             // 変更有無

            /// <summary>
            /// RegData and Changed are cloned, so later edits on the connector do not alter the
            /// snapshot. The unit name comes from the current parent and is empty when the
            /// connector is not on a unit.
            /// </summary>
            public UndoRedoInfo(ConnectorUC connector)
            {
                mParentDefaultName = connector.MyParentDefaultName;
                mConnectType = connector.ConnectType;
                mConnectorName = connector.Name;
                mRegData = (ushort[])connector.RegData.Clone();
                mChanged = (bool[])connector.Changed.Clone();
            }
        }
        #endregion

        #region フィールド
        /// <summary>
        /// Never empty, because the constructor substitutes a single grey. OnPaint relies on this
        /// when it indexes the first and last colour.
        /// </summary>
        private readonly Color[] mColors;
        private bool mSelected;
        /// <summary>
        /// Kept apart from Control.Visible, which also reads false while a parent is hidden. The
        /// setter writes both.
        /// </summary>
        private bool mConnectorVisible = true;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="kind">入力/出力</param>
        /// <param name="type">コネクタ種別</param>
        /// <param name="name">コネクタ名</param>
        /// <param name="text">表示文字列</param>
        /// <param name="location">位置(倍率100%)</param>
        /// <param name="colors">色(接続可能な組)</param>
        public ConnectorUC(ConnectorKind kind, ConnectorType type, string name, string text, Point location, Color[] colors)
        {
            ConnectKind = kind;
            ConnectType = type;
            Name = name;
            Text = text;
            // Null or empty colours become one grey entry. An output and an input that were both
            // given no colours both get grey, so they can be connected.
            mColors = (colors != null && colors.Length > 0) ? colors : new Color[] { Color.Gray };
            // Only the constructor assigns these three arrays, because the setters are private.
            // Later changes edit the contents in place.
            RegAddr = new ushort[REG_COUNT];
            RegData = new ushort[REG_COUNT];
            Changed = new bool[REG_COUNT];
            LabelVisible = true;
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            // InitLocation and InitSize stay at 100% zoom and are what ConnectLine uses for
            // routes; Location and Size are the control's on-screen geometry.
            Location = location;
            Size = CONNECTOR_SIZE;
            InitLocation = location;
            InitSize = CONNECTOR_SIZE;
            Cursor = Cursors.Hand;
        }

        #region プロパティ
        public ConnectorKind ConnectKind { get; private set; }
        public ConnectorType ConnectType { get; private set; }

        /// <summary>表示文字列</summary>
        public override string Text { get; set; }

        /// <summary>レジスタアドレス</summary>
        public ushort[] RegAddr { get; private set; }
        /// <summary>レジスタ値</summary>
        public ushort[] RegData { get; private set; }
        /// <summary>初期値から変更されたレジスタ(出力対象)</summary>
        public bool[] Changed { get; private set; }

        /// <summary>初期表示座標</summary>
        public Point InitLocation { get; set; }
        /// <summary>初期表示サイズ</summary>
        public Size InitSize { get; set; }

        /// <summary>ユニット上にコネクタ名を表示するか</summary>
        public bool LabelVisible { get; set; }

        /// <summary>コネクタを使えるか(表示)</summary>
        public bool ConnectorVisible
        {
            get { return mConnectorVisible; }
            set
            {
                mConnectorVisible = value;
                Visible = value;
            }
        }

        /// <summary>配線の始点として選択中</summary>
        public bool Selected
        {
            get { return mSelected; }
            set
            {
                // Invalidate repaints the red selection frame drawn in OnPaint.
                mSelected = value;
                Invalidate();
            }
        }

        public UnitsKind MyParentKind
        {
            // Returns UnitsKind.None when the parent is not a unit.
            get { UnitsBaseUC unit = GetUnit(); return (unit != null) ? unit.MyKind : UnitsKind.None; }
        }

        public string MyParentDefaultName
        {
            get { UnitsBaseUC unit = GetUnit(); return (unit != null) ? unit.DefaultName : string.Empty; }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// ユニットのコネクタ一覧のキー
        /// </summary>
        public static string CreateKey(ConnectorType type, string name)
        {
            // Example: type Latch with name "L1" gives "Latch_L1".
            return type.ToString() + "_" + name;
        }

        /// <summary>このコネクタを持つユニット</summary>
        public UnitsBaseUC GetUnit()
        {
            // Null when there is no parent or the parent is another kind of control. Routing, wire
            // lookup and connect checks then treat the connector as not on a unit.
            return Parent as UnitsBaseUC;
        }

        /// <summary>
        /// 出力(このコネクタ)から入力へ配線できるか
        /// </summary>
        /// <param name="input">入力コネクタ</param>
        /// <param name="type">配線図の種別</param>
        public bool IsCanBeConnected(ConnectorUC input, DiagramType type)
        {
            // Only an OUTPUT may start a wire and only an INPUT may end it, so calling this on an
            // input returns false.
            if (input == null || ConnectKind != ConnectorKind.OUTPUT || input.ConnectKind != ConnectorKind.INPUT)
            {
                return false;
            }
            // A hidden connector, or one not on a unit, cannot take part. Next the colour sets are
            // compared: {ColorNo001, ColorNo002} can connect to {ColorNo002}, but {ColorNo001}
            // cannot connect to {ColorNo005}.
            if (!ConnectorVisible || !input.ConnectorVisible || GetUnit() == null || input.GetUnit() == null)
            {
                return false;
            }
            // 同じ色を持つもの同士が接続できる
            return mColors.Intersect(input.mColors).Any();
        }

        /// <summary>
        /// 入力(このコネクタ)が配線を受けられる状態か(相手が決まる前の確認)
        /// </summary>
        public bool IsCanBeConnectedBeforeCheck(DiagramType type)
        {
            // True only for a visible, enabled INPUT; the partner connector is not considered.
            return ConnectKind == ConnectorKind.INPUT && ConnectorVisible && Enabled;
        }

        /// <summary>
        /// 既に配線がある時にもう1本つなげられるか
        /// 全回路図の入力はレジスタが接続元のビット集合なので複数可(エンコーダ・データ入力は1本)、
        /// 詳細図の入力は1本。出力は何本でも可。
        /// </summary>
        /// <param name="type">配線図の種別</param>
        /// <param name="other">相手のコネクタ</param>
        public bool PluralConnectCheck(DiagramType type, ConnectorUC other)
        {
            // Wires are looked up through the parent unit's circuit. A connector not on a unit, or
            // on a unit outside a CircuitBaseUC with a ConnectLine, counts as having none.
            List<ConnectLineInfo> lines = GetConnectedLines();
            // Outputs, and inputs with no wire yet, accept another wire.
            if (ConnectKind == ConnectorKind.OUTPUT || lines.Count == 0)
            {
                return true;
            }
            // An existing wire to the same partner, in either direction, blocks a duplicate.
            if (lines.Exists(x => x.startPosConnect == other || x.endPosConnect == other))
            {
                return false;
            }
            // In a DETAIL diagram an input holds a single wire; elsewhere only Encoder and Data
            // inputs are limited to one. Example: a Latch input that already has one wire on a
            // non-DETAIL diagram returns true.
            if (type == DiagramType.DETAIL)
            {
                return false;
            }
            return ConnectType != ConnectorType.Encoder && ConnectType != ConnectorType.Data;
        }

        /// <summary>
        /// 配線があるか
        /// </summary>
        public bool PluralConnectCheck()
        {
            // True when at least one wire touches the connector at either end; OnPaint uses this
            // to choose the fill.
            return GetConnectedLines().Count > 0;
        }

        /// <summary>
        /// このコネクタの配線(ユニットを配置した回路図の配線から)
        /// </summary>
        private List<ConnectLineInfo> GetConnectedLines()
        {
            UnitsBaseUC unit = GetUnit();
            // The unit's ParentUC must be a CircuitBaseUC with a ConnectLine; otherwise an empty
            // list is returned.
            CircuitBaseUC circuit = (unit != null) ? unit.ParentUC as CircuitBaseUC : null;
            if (circuit == null || circuit.mConnectLine == null)
            {
                return new List<ConnectLineInfo>();
            }
            return circuit.mConnectLine.IsConnectedLine(this);
        }

        /// <summary>
        /// Undo/Redo情報からレジスタの状態を戻す
        /// </summary>
        public void GetUndoRedo(ConnectorUC.UndoRedoInfo undoRedo)
        {
            // Copies into the existing arrays rather than replacing them, up to the shorter
            // length. Null parts of the snapshot leave the current values as they are. Example: a
            // 3-entry snapshot overwrites slots 0–2 and keeps slots 3 and 4.
            if (undoRedo.mRegData != null)
            {
                Array.Copy(undoRedo.mRegData, RegData, Math.Min(RegData.Length, undoRedo.mRegData.Length));
            }
            if (undoRedo.mChanged != null)
            {
                Array.Copy(undoRedo.mChanged, Changed, Math.Min(Changed.Length, undoRedo.mChanged.Length));
            }
        }
        #endregion

        #region 描画
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The square is inset 2 pixels; at the 20x20 size it starts at (2,2) and is 15 wide
            // and 15 high.
            Rectangle rect = new Rectangle(2, 2, Width - 5, Height - 5);
            // The square is filled with the first colour while a wire is attached and is white
            // otherwise. The outline uses the last colour, which for a single-colour connector
            // matches the fill.
            using (SolidBrush brush = new SolidBrush(PluralConnectCheck() ? mColors[0] : Color.White))
            {
                e.Graphics.FillRectangle(brush, rect);
            }
            using (Pen pen = new Pen(mColors[mColors.Length - 1], 2))
            {
                e.Graphics.DrawRectangle(pen, rect);
            }
            // The selection frame lies one pixel outside the colour outline and covers (1,1) to
            // (Width-2, Height-2).
            if (mSelected)
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                }
            }
        }
        #endregion
    }
}
