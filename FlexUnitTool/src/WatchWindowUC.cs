/*
 * Hosts a tree grid of watch rows for the unit's inputs, outputs and counter/timer blocks, all
 * built once in the constructor and kept for the control's lifetime. Every row is created hidden,
 * and adding, deleting, clearing or restoring a watch only changes row visibility, expansion and
 * the counter kind held in the row's user data. Rows are found by the id name of their user data,
 * either along a backslash-separated path in AddWatchItem or through a saved tree in
 * DeployWatchItemData, and CollectWatchItemData writes the visible rows back into that tree form.
 * Dropped watch data is not applied here; it is stamped with this control's Name and passed on
 * through the AddWatch event. Column 0 draws an icon for connector rows and an error icon for
 * counter blocks whose ErrorKind is set, with matching tooltips, and UpdateCurrentValues feeds
 * monitor data to the visible connector rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using FlexUnitTool.ExtensionMethods;
using FlexUnitTool.ExtensionMethods.Watch;
using FlexUnitTool.Properties;

namespace FlexUnitTool
{
    public class WatchWindowUC : UserControl, IAddWatch
    {
        //--------------------------------------------------------------
        const string Combo1 = "Combo1";
        /// <summary>
        /// Error icon size relative to the normal row icon; for a 32 by 32 icon the constructor
        /// yields 25 by 25, since 25.6 is truncated by the int cast.
        /// </summary>
        const float ErrorImageScale = 0.8f;
        /// <summary>
        /// Initial display widths in pixels for columns 0 to 4, in the same order as the name,
        /// current value, display type, data type and comment values that AddRow writes.
        /// </summary>
        const int NameDefWidth = 250;
        const int CurrentValueDefWidth = 100;
        const int DisplayTypeDefWidth = 100;
        const int DataTypeDefWidth = 150;
        const int CommentDefWidth = 250;
        //--------------------------------------------------------------
        Image normalImage;
        /// <summary>
        /// Both images belong to this control and are released in Dispose; the error image is a
        /// scaled copy of the system error icon.
        /// </summary>
        Image errorImage;

        /// <summary>
        /// Container that owns the context menu and tooltip, so Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Single grid holding the whole tree; column 0 is the tree column, and the grid starts
        /// with only the header row before rows are appended.
        /// </summary>
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRegist;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWatchStart;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemWatchStop;
        /// <summary>
        /// Shows the error text of the row under the mouse in column 0; it is cleared whenever the
        /// mouse leaves a cell.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Exposes the grid itself, so callers can change rows and selection outside the methods
        /// here.
        /// </summary>
        public C1.Win.C1FlexGrid.C1FlexGrid C1FlexGrid { get { return this.c1FlexGrid1; } }

        //--------------------------------------------------------------
        public WatchWindowUC()
        {
            // Designer setup must run first because it creates the grid and every other field used
            // below.
            InitializeComponent();

            //ウォッチウィンドウ固有の文字列をローカライズ
            this.toolStripMenuItemRegist.Text = Resources.WatchRegist;
            this.toolStripMenuItemDelete.Text = Resources.WatchDelete;
            this.toolStripMenuItemWatchStart.Text = Resources.WatchStart;
            this.toolStripMenuItemWatchStop.Text = Resources.WatchStop;

            //フォント設定
            var fontConfig = DataManage.GetInstance().GetFontConfig(FontPointConfig.unitFont);
            // The control and the grid each get their own Font built from the unit font setting.
            this.Font = new Font(fontConfig.fontName, fontConfig.point);
            this.c1FlexGrid1.Font = new Font(fontConfig.fontName, fontConfig.point);

            // Builds every watch row up front, all hidden; EnableShowErrorImage then switches the
            // grid to owner drawing for the column 0 icons.
            InitializeGrid();
            EnableShowErrorImage();

            // Icon for connector rows; its size also sets the size of the error icon.
            this.normalImage = ResourcesImage.PrgAcGvlDev.ToBitmap();
            // The error icon is redrawn at ErrorImageScale of the normal icon, so it fits the same
            // cell; for example, 32x32 becomes 25x25.
            this.errorImage = new Bitmap(
                SystemIcons.Error.ToBitmap(),
                new Size((int)(this.normalImage.Size.Width * ErrorImageScale), (int)(this.normalImage.Size.Height * ErrorImageScale))
                );
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_MouseDown(object sender, MouseEventArgs e)
        {
            // These small handlers forward to the matching methods that take only the event data.
            C1FlexGrid1MouseDown(e);
        }

        //--------------------------------------------------------------
        void EnableShowErrorImage()
        {
            // OwnerDraw is required for OwnerDrawCell to be raised, and that handler is where the
            // icons are placed in column 0.
            this.c1FlexGrid1.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.c1FlexGrid1.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(c1FlexGrid1_OwnerDrawCell);
            // The enter and leave handlers set and clear the error tooltip for each cell.
            this.c1FlexGrid1.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid1_MouseEnterCell);
            this.c1FlexGrid1.MouseLeaveCell += new C1.Win.C1FlexGrid.RowColEventHandler(c1FlexGrid1_MouseLeaveCell);
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_OwnerDrawCell(object sender, C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            C1FlexGrid1OwnerDrawCell(e);
        }

        //--------------------------------------------------------------
        /// <summary>
        /// リソース リストを解除する
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Images are released only on an explicit Dispose and then set to null, so a second
            // call skips them.
            if (disposing)
            {
                if (this.normalImage != null)
                {
                    this.normalImage.Dispose();
                    this.normalImage = null;
                }
                if (this.errorImage != null)
                {
                    this.errorImage.Dispose();
                    this.errorImage = null;
                }
            }

            // components holds the context menu and tooltip; the grid is a child control and is
            // released by the base Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------------
        public event EventHandler<AddWatchEventArgs> AddWatch;
        /// <summary>
        /// Raises AddWatch with the given sender; with no subscriber nothing happens, so a drop
        /// changes nothing unless a handler is attached.
        /// </summary>
        public void OnAddWatch(
            object sender,
            AddWatchEventArgs args)
        {
            if (AddWatch != null)
            {
                AddWatch(sender, args);
            }
        }

        //--------------------------------------------------------------
        void AutoSelectAfterDelete()
        {
            // After rows have been hidden, picks the first visible, uncollapsed row at or below
            // the cursor row and keeps the current column.
            for (int row = this.c1FlexGrid1.Row; row < this.c1FlexGrid1.Rows.Count; row++)
            {
                var rowData = this.c1FlexGrid1.Rows[row];
                if (rowData.Visible && !rowData.IsCollapsed)
                {
                    this.c1FlexGrid1.Select(row, this.c1FlexGrid1.Col);
                    return;
                }
            }

            // Otherwise searches upward from the last row; the loop stops before row Fixed, so
            // that row is reached only through the fallback below.
            for (int row = this.c1FlexGrid1.Rows.Count - 1; this.c1FlexGrid1.Rows.Fixed < row; row--)
            {
                var rowData = this.c1FlexGrid1.Rows[row];
                if (rowData.Visible && !rowData.IsCollapsed)
                {
                    this.c1FlexGrid1.Select(row, this.c1FlexGrid1.Col);
                    return;
                }
            }
            // Fallback puts the cursor at row Fixed and column Cols.Fixed, even when that row is
            // hidden.
            this.c1FlexGrid1.Select(this.c1FlexGrid1.Rows.Fixed, this.c1FlexGrid1.Cols.Fixed);
        }

        //--------------------------------------------------------------
        void UpdateParentNodeVisible(C1.Win.C1FlexGrid.Node parent)
        {
            // A parent stays visible only while at least one direct child row is visible; the
            // check then climbs to the grandparent, because hiding this parent may leave it with
            // no visible child as well.
            bool isVisible = false;
            foreach (var node in parent.Nodes)
            {
                if (node.Row.Visible)
                {
                    isVisible = true;
                    break;
                }
            }
            parent.Row.Visible = isVisible;

            var ParentNode = parent.Parent;
            if (ParentNode != null)
            {
                UpdateParentNodeVisible(ParentNode);
            }
        }

        //--------------------------------------------------------------
        void InitializeGrid()
        {
            // The Combo1 style must exist before AddRow, which assigns it to the display type cell
            // of count value rows.
            this.c1FlexGrid1.Styles.Add(Combo1);

            // Every column holds strings, including the current value column.
            foreach (C1.Win.C1FlexGrid.Column col in this.c1FlexGrid1.Cols)
            {
                col.DataType = typeof(string);
            }

            // This order fixes the row layout: header, then the In block, the Out and OutDif
            // blocks, and one block per counter name, since each AddRow appends at the end.
            InitializeHeader();
            InitializeInRow();
            InitializeOutRow();
            InitializeCounterBlock();

            // The cursor starts at the first data row, which stays hidden until a watch is added.
            this.c1FlexGrid1.Select(
                this.c1FlexGrid1.Rows.Fixed,
                this.c1FlexGrid1.Cols.Fixed
                );

            //列幅の定義（とりあえず初期設定）
            this.c1FlexGrid1.Cols[0].WidthDisplay = NameDefWidth;
            // These widths need at least five columns; the indexes follow the WatchRowValues order
            // used in AddRow.
            this.c1FlexGrid1.Cols[1].WidthDisplay = CurrentValueDefWidth;
            this.c1FlexGrid1.Cols[2].WidthDisplay = DisplayTypeDefWidth;
            this.c1FlexGrid1.Cols[3].WidthDisplay = DataTypeDefWidth;
            this.c1FlexGrid1.Cols[4].WidthDisplay = CommentDefWidth;
        }

        //--------------------------------------------------------------
        void InitializeHeader()
        {
            // Row 0 is the header and cannot be edited; data rows are made read-only one by one in
            // AddRow.
            var headerRow = this.c1FlexGrid1.Rows[0];
            headerRow.AllowEditing = false;

            // If the grid has fewer columns than header names, no header text is written at all,
            // rather than a partial header.
            if (this.C1FlexGrid.Cols.Count < ConstClass.WatchHeaderNames.Count())
            {
                return;
            }

            for (int headerIndex = 0; headerIndex < ConstClass.WatchHeaderNames.Count(); headerIndex++)
            {
                headerRow[headerIndex] = ConstClass.WatchHeaderNames[headerIndex];
            }
        }

        //--------------------------------------------------------------
        void InitializeInRow()
        {
            // ルート ブロック
            var ioBlockRoot = new ExternalIOBN(ExternalIOBN.BlockKind.In);
            // Root rows leave current value, display type and data type empty; both the name and
            // the comment use the block comment text.
            var rootDefaults = new WatchRowValues(
                Resources.WatchInComment,
                string.Empty,
                string.Empty,
                string.Empty,
                Resources.WatchInComment,
                ""
                );
            // Level 0 makes this a top-level node; the level 1 connector rows added after it
            // become its children.
            AddRow(rootDefaults, 0, ioBlockRoot);

            // 子ブロック
            for (int index = 0; index < ConstClass.InNames.Count(); index++)
            {
                // Each input connector holds its position in InNames and starts with CurrentValue
                // set to false.
                var connector = new InCN(index);
                connector.CurrentValue = false;
                connector.ConnectorIndex = index;
                var defaults = new WatchRowValues(
                    ConstClass.InNames[index],
                    Resources.WatchNoValue,
                    Resources.WatchONOFF,
                    Resources.Bit,
                    Resources.WatchInComment,
                    ""
                    );
                AddRow(defaults, 1, connector);
            }
        }

        //--------------------------------------------------------------
        void InitializeOutRow()
        {
            // ルート ブロック
            var ioBlockRoot = new ExternalIOBN(ExternalIOBN.BlockKind.Out);
            var rootDefaults = new WatchRowValues(
                Resources.WatchOutComment,
                string.Empty,
                string.Empty,
                string.Empty,
                Resources.WatchOutComment,
                ""
                );
            AddRow(rootDefaults, 0, ioBlockRoot);

            // 子ブロック
            for (int outIdx = 0; outIdx < ConstClass.OutNames.Count(); outIdx++)
            {
                // OutKind.Out marks these as regular outputs; the index is the position in
                // OutNames.
                var connector = new OutCN(outIdx, OutCN.OutKind.Out);
                connector.CurrentValue = false;
                connector.ConnectorIndex = outIdx;
                var defaults = new WatchRowValues(
                    ConstClass.OutNames[outIdx],
                    Resources.WatchNoValue,
                    Resources.WatchONOFF,
                    Resources.Bit,
                    Resources.WatchOutComment,
                    ""
                    );
                AddRow(defaults, 1, connector);
            }

            // ルート ブロック2
            var ioBlockRoot2 = new ExternalIOBN(ExternalIOBN.BlockKind.OutDif);
            var rootDefaults2 = new WatchRowValues(
                Resources.WatchOutDifComment,
                string.Empty,
                string.Empty,
                string.Empty,
                Resources.WatchOutDifComment,
                ""
                );
            // A second level-0 root for the OutDif outputs, built the same way as the Out block.
            AddRow(rootDefaults2, 0, ioBlockRoot2);

            // 子ブロック2
            for (int outIdx = 0; outIdx < ConstClass.OutDifNames.Count(); outIdx++)
            {
                var connector = new OutCN(outIdx, OutCN.OutKind.OutDif);
                connector.CurrentValue = false;
                // OutDif connectors restart the constructor index at 0 but place ConnectorIndex
                // after all regular outputs; with 8 OutNames, for example, the first OutDif row
                // gets 8.
                connector.ConnectorIndex = outIdx + ConstClass.OutNames.Count();
                var defaults = new WatchRowValues(
                    ConstClass.OutDifNames[outIdx],
                    Resources.WatchNoValue,
                    Resources.WatchONOFF,
                    Resources.Bit,
                    Resources.WatchOutDifComment,
                    ""
                    );
                AddRow(defaults, 1, connector);
            }
        }

        //--------------------------------------------------------------
        void InitializeCounterBlock()
        {
            // One counter block is built per CounterNames entry, each starting with the 16-bit
            // signed kind; AddWatchItemLocal can change the kind later.
            for (int i = 0; i < ConstClass.CounterNames.Count(); i++)
            {
                AddCounterBlock(i, ConstClass.CounterNames[i], CounterKind.CounterTimer16bit_signed);
            }
        }

        //--------------------------------------------------------------
        void AddCounterBlock(int counterIndex, string name, CounterKind counterKind)
        {
            // The counter root's comment shows the text of its counter kind, and the root is
            // appended after the I/O blocks.
            var rootDefaults = new WatchRowValues(
                name,
                string.Empty,
                string.Empty,
                string.Empty,
                counterKind.ConvertToStirng(),
                ""
                );
            // The root's CounterBN carries the counter index and kind; the kind-change check and
            // the error icon both depend on this type.
            var rootConnector = new CounterBN(counterIndex);
            rootConnector.CounterKindValue = counterKind;
            AddRow(rootDefaults, 0, rootConnector);
            // The counter output row is named from CounterUnitsKind.Counter_Output with number 0
            // and sits at level 1 under the counter root.
            var countOutDefaults = new WatchRowValues(
                DisplayTextUtility.CreateDisplayText(CounterUnitsKind.Counter_Output, 0),
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.WatchCounterOutput0Comment,
                ""
                );
            var countOutConnector = new CounterOutputCN();
            countOutConnector.CounterIndex = counterIndex;
            countOutConnector.CurrentValue = false;
            AddRow(countOutDefaults, 1, countOutConnector);

            // Each counter-timer sub-block is appended after the output row, so it also falls
            // under this counter root at level 1, with its connectors at level 2.
            for (int i = 0; i < ConstClass.CounterTimerNames.Count(); i++)
            {
                AddCounterTimerBlock(
                    counterIndex,
                    i,    //使用されるカウンタ/タイマの相対添え字
                    ConstClass.CounterTimerNames[i],
                    counterKind
                    );
            }
        }

        //--------------------------------------------------------------
        void AddCounterTimerBlock(int counterIndex, int counterTimerIndex, string name, CounterKind counterKind)
        {
            // A sub-block root at level 1; its CounterTimerBN decides through GetAddable whether a
            // given counter kind may be added.
            var rootDefaults = new WatchRowValues(
                name,
                string.Empty,
                string.Empty,
                string.Empty,
                Resources.CounterTimerBlock,
                ""
                );
            var rootConnector = new CounterTimerBN(counterTimerIndex);
            rootConnector.CounterKindValue = counterKind;
            AddRow(rootDefaults, 1, rootConnector);

            // The Run, Stop, Up, Down and Preset rows are built alike: bit values shown as ON/OFF,
            // with both the counter index and the counter-timer index set on the connector.
            var run = new WatchRowValues(
                Resources.Run,
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.Run + Resources.Connector,
                ""
                );
            var runConnector = new RunCN();
            runConnector.CounterIndex = counterIndex;
            runConnector.CounterTimerIndex = counterTimerIndex;
            runConnector.CurrentValue = false;
            AddRow(run, 2, runConnector);

            var stop = new WatchRowValues(
                Resources.Stop,
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.Stop + Resources.Connector,
                ""
                );
            var stopConnector = new StopCN();
            stopConnector.CounterIndex = counterIndex;
            stopConnector.CounterTimerIndex = counterTimerIndex;
            stopConnector.CurrentValue = false;
            AddRow(stop, 2, stopConnector);


            var up = new WatchRowValues(
                Resources.Up,
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.Up + Resources.Connector,
                ""
                );
            var upConnector = new UpCN();
            upConnector.CounterIndex = counterIndex;
            upConnector.CounterTimerIndex = counterTimerIndex;
            upConnector.CurrentValue = false;
            AddRow(up, 2, upConnector);


            var down = new WatchRowValues(
                Resources.Down,
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.Down + Resources.Connector,
                ""
                );
            var downConnector = new DownCN();
            downConnector.CounterIndex = counterIndex;
            downConnector.CounterTimerIndex = counterTimerIndex;
            downConnector.CurrentValue = false;
            AddRow(down, 2, downConnector);


            var preset = new WatchRowValues(
                Resources.Preset,
                Resources.WatchNoValue,
                Resources.WatchONOFF,
                Resources.Bit,
                Resources.Preset + Resources.Connector,
                ""
                );
            var presetConnector = new PresetCN();
            presetConnector.CounterIndex = counterIndex;
            presetConnector.CounterTimerIndex = counterTimerIndex;
            presetConnector.CurrentValue = false;
            AddRow(preset, 2, presetConnector);

            // The count value row shows a number, takes its data type text from the counter kind,
            // and offers decimal or hexadecimal as a list separated with the grid's pipe list
            // syntax.
            var countValue = new WatchRowValues(
                Resources.CountValue,
                Resources.WatchNoValue,
                Resources.Decimal,
                counterKind.ConvertToDataTypeStr(),
                Resources.WatchCountValue,
                Resources.Decimal + "|" + Resources.Hexadecimal
                );
            var countValueConnector = new CountValueCN(counterIndex, counterTimerIndex, CounterKind.CounterTimer16bit_signed);
            // Only this row passes enabledComboList, so only count value cells get the Combo1
            // drop-down.
            AddRow(countValue, 2, countValueConnector, true);
        }

        //--------------------------------------------------------------
        C1.Win.C1FlexGrid.Row AddRow(WatchRowValues defaultRowValues, int level, CustomUserData customUserData, bool enabledComboList = false)
        {
            // Appends one row at the end, so the new row always has the last index; this is why
            // call order alone defines the tree.
            this.c1FlexGrid1.Rows.Add(1);
            var newRow = this.c1FlexGrid1.Rows[this.c1FlexGrid1.Rows.Count - 1];

            // Cells 0 to 4 follow the column order set in InitializeGrid.
            newRow[0] = defaultRowValues.Name;
            newRow[1] = defaultRowValues.CurrentValue;
            newRow[2] = defaultRowValues.DisplayType;
            newRow[3] = defaultRowValues.DataType;
            newRow[4] = defaultRowValues.Comment;

            // Combo1 is one shared style, so setting ComboList here changes the list for every
            // cell already using it; every current caller passes the same list.
            if(enabledComboList && defaultRowValues.DisplayTypeCombo != null)
            {
                this.c1FlexGrid1.Styles[Combo1].ComboList = defaultRowValues.DisplayTypeCombo;
                var cellRange = this.c1FlexGrid1.GetCellRange(this.c1FlexGrid1.Rows.Count - 1, 2);
                cellRange.Style = this.c1FlexGrid1.Styles[Combo1];
            }

            // Every row is a tree node, and its level alone places it under the nearest preceding
            // row with a lower level.
            newRow.IsNode = true;// 子がいるかどうか
            newRow.Node.Level = level;

            // The user data keeps a back reference to its row, and the row keeps the user data for
            // lookups by id name and by type.
            customUserData.Parent = newRow;
            newRow.UserData = customUserData;

            // Rows start hidden and read-only; a watch is added by making rows visible, never by
            // inserting rows.
            newRow.Visible = false;
            newRow.AllowEditing = false;

            return newRow;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// あるノードの子孫全てのノードを非表示にする
        /// </summary>
        /// <param name="gridNode">削除したいノード</param>
        void DeleteChildren(C1.Win.C1FlexGrid.Node gridNode)
        {
            // Hides every descendant row at all depths but leaves the node itself unchanged; no
            // rows are removed from the grid.
            foreach (C1.Win.C1FlexGrid.Node childNodae in gridNode.Nodes)
            {
                childNodae.Row.Visible = false;
                DeleteChildren(childNodae);
            }
        }

        //--------------------------------------------------------------
        void C1FlexGrid1OwnerDrawCell(C1.Win.C1FlexGrid.OwnerDrawCellEventArgs e)
        {
            // Only column 0 gets an icon; other cells are drawn the grid's default way.
            if(e.Col != 0)
            {
                return;
            }
            var row = c1FlexGrid1.Rows[e.Row];
            // Connector rows always show the normal icon, and counter roots show the error icon
            // only for NoCounterOnFPGA or CounterKindMismatch; any other row gets no image.
            var connector = row.UserData as Connector;
            if (connector != null)
            {
                e.Image = this.normalImage;
            }
            else
            {
                var counter = row.UserData as CounterBN;
                if(counter != null)
                {
                    switch (counter.ErrorKind)
                    {
                        case WatchErrorKind.None:
                            break;
                        case WatchErrorKind.NoCounterOnFPGA:
                        case WatchErrorKind.CounterKindMismatch:
                            e.Image = errorImage;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //--------------------------------------------------------------
        string GetErrorDisplayText(CustomUserData customUserData)
        {
            // Maps ErrorKind to tooltip text: empty for None, a resource text for each of the two
            // counter errors, and null for any other kind.
            string text = null;

            switch (customUserData.ErrorKind)
            {
                case WatchErrorKind.None:
                    text = string.Empty;
                    break;
                case WatchErrorKind.NoCounterOnFPGA:
                    text = Resources.WatchNoCounterOnFPGA;
                    break;
                case WatchErrorKind.CounterKindMismatch:
                    text = Resources.WatchCounterKindMismatch;
                    break;
                default:
                    break;
            }
            return text;
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_MouseEnterCell(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1FlexGrid1MouseEnterCell(e);
        }
        //--------------------------------------------------------------
        void C1FlexGrid1MouseEnterCell(C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // The tooltip changes only on column 0 cells whose row has CustomUserData; other cells
            // keep the current text until MouseLeaveCell clears it.
            if (e.Col != 0)
            {
                return;
            }
            string toolText = null;
            var row = c1FlexGrid1.Rows[e.Row];
            var customUserData = row.UserData as CustomUserData;
            if (customUserData != null)
            {
                toolText = GetErrorDisplayText(customUserData);
                toolTip1.SetToolTip(c1FlexGrid1, toolText);
            }
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_MouseLeaveCell(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1FlexGrid1MouseLeaveCell();
        }

        //--------------------------------------------------------------
        void C1FlexGrid1MouseLeaveCell()
        {
            // Empty text removes the tooltip when the mouse leaves any cell.
            toolTip1.SetToolTip(c1FlexGrid1, string.Empty);
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_BeforeCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1FlexGrid1BeforeCollapse(e);
        }
        //--------------------------------------------------------------
        void C1FlexGrid1BeforeCollapse(C1.Win.C1FlexGrid.RowColEventArgs args)
        {
            // When the node reports Collapsed at this point, selection is cleared from the hidden
            // rows inside collapsed subtrees below it.
            var row = this.c1FlexGrid1.Rows[args.Row];
            var node = row.Node;
            if (node.Collapsed)
            {
                ClearCollapsedRowSelect(node);
            }
        }

        //--------------------------------------------------------------
        void c1FlexGrid1_AfterCollapse(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            C1FlexGrid1AfterCollapse(e);
        }
        //--------------------------------------------------------------
        void C1FlexGrid1AfterCollapse(C1.Win.C1FlexGrid.RowColEventArgs args)
        {
            var row = this.c1FlexGrid1.Rows[args.Row];
            var node = row.Node;
            if (node.Collapsed)
            {
                ClearCollapsedRowSelect(node);
            }

            // If the cursor row has ended up inside a collapsed part, the cursor moves to the row
            // that was collapsed, in the event's column.
            var currentRow = this.c1FlexGrid1.Rows[this.c1FlexGrid1.Row];

            if(currentRow.IsCollapsed)
            {
                this.c1FlexGrid1.Select(args.Row, args.Col);
            }
        }

        //--------------------------------------------------------------
        void ClearCollapsedRowSelect(C1.Win.C1FlexGrid.Node node)
        {
            // Recurses over all descendants and unselects each row inside a collapsed node, so
            // DeleteSelectedNode and ChangeSelectedNodeExpaded, which work on Rows.Selected, skip
            // rows that cannot be seen.
            foreach(C1.Win.C1FlexGrid.Node childNode in node.Nodes)
            {
                if(childNode.Row.IsCollapsed)
                {
                    childNode.Row.Selected = false; 
                }
                ClearCollapsedRowSelect(childNode);
            }
        }

        //--------------------------------------------------------------
        void C1FlexGrid1MouseDown(MouseEventArgs e)
        {
            // A right-click gives the grid focus and moves the cursor to the clicked row; header
            // rows and hits outside any row, where the hit row is below Fixed, are ignored.
            if (e.Button == MouseButtons.Right)
            {
                c1FlexGrid1.Focus();
                var hit = this.c1FlexGrid1.HitTest(e.X, e.Y);

                if (this.c1FlexGrid1.Rows.Fixed <= hit.Row)
                {
                    // When the clicked row is already selected, the selection is saved, the cursor
                    // is moved, and every saved row is selected again, so a multi-row selection
                    // survives the right-click that opens the context menu.
                    if (this.c1FlexGrid1.Rows[hit.Row].Selected)
                    {
                        var selectedRows = new List<C1.Win.C1FlexGrid.Row>();
                        foreach (C1.Win.C1FlexGrid.Row sRow in this.c1FlexGrid1.Rows.Selected)
                        {
                            selectedRows.Add(sRow);
                        }
                        this.c1FlexGrid1.Select(hit.Row, hit.Column);
                        foreach (var sRow in selectedRows)
                        {
                            sRow.Selected = true;
                        }
                        return;
                    }
                    else
                    {
                        // An unselected row becomes the only selection.
                        this.c1FlexGrid1.Select(hit.Row, hit.Column);
                    }
                }
            }
        }

        //--------------------------------------------------------------
        private SerializableWatchItemNode GetWatchItemNode(C1.Win.C1FlexGrid.Node gridNode)
        {
            // Builds the saved form of one node and its visible descendants; rows without
            // CustomUserData return null and are left out by the caller.
            SerializableWatchItemNode serializableWatchItemNode = null;

            var customUserData = gridNode.Row.UserData as CustomUserData;
            if (customUserData == null)
            {
                return null;
            }

            SerializableWatchItemData serializableWatchItemData = null;
            // Counter-kind nodes store their current kind together with the id name, so restoring
            // can set the kind again.
            var counterKind = customUserData as ICounterKind;
            if (counterKind != null)
            {
                serializableWatchItemData = new SerializableCounterKindData(
                    customUserData.IdName,
                    counterKind.CounterKindValue
                    );
            }
            else
            {
                serializableWatchItemData = new SerializableWatchItemData(customUserData.IdName);
            }

            ReadOnlyCollection<SerializableWatchItemNode> watchItemNodes = null;

            var childSerializableWatchItemNodes = new List<SerializableWatchItemNode>();
            // Only visible children are saved, and children that return null are skipped.
            if (0 < gridNode.Nodes.Length)
            {
                var visibleChild = gridNode.Nodes.Where(node => node.Row.Visible);
                foreach(var childNode in visibleChild)
                {
                    var childSerializableWatchItemNode = GetWatchItemNode(childNode);
                    if (childSerializableWatchItemNode != null)
                    {
                        childSerializableWatchItemNodes.Add(childSerializableWatchItemNode);
                    }
                }
            }
            // With no saved children the node's child list stays null rather than empty;
            // GetAddWatchItem treats null as a leaf.
            if(0 < childSerializableWatchItemNodes.Count)
            {
                watchItemNodes = childSerializableWatchItemNodes.AsReadOnly();
            }

            serializableWatchItemNode =
                new SerializableWatchItemNode(
                serializableWatchItemData,
                watchItemNodes
                );

            return serializableWatchItemNode;
        }

        //--------------------------------------------------------------
        private ReadOnlyCollection<C1.Win.C1FlexGrid.Node> GetAddWatchItems(
            ReadOnlyCollection<SerializableWatchItemNode> watchItemNodes,
            C1.Win.C1FlexGrid.Node[] gridNodes
            )
        {
            // All or nothing: if any top-level saved node fails to match, the whole result is
            // null.
            var addWatchItem = new List<C1.Win.C1FlexGrid.Node>();

            foreach(var watchItemNode in watchItemNodes)
            {
                var addWatchItemsInNode = GetAddWatchItem(watchItemNode, gridNodes);
                if(addWatchItemsInNode == null)
                {
                    return null;
                }
                addWatchItem.AddRange(addWatchItemsInNode);
            }

            return addWatchItem.AsReadOnly();
        }

        //--------------------------------------------------------------
        private ReadOnlyCollection<C1.Win.C1FlexGrid.Node> GetAddWatchItem(
            SerializableWatchItemNode watchItemNode,
            C1.Win.C1FlexGrid.Node[] gridNodes
            )
        {
            var addWatchItem = new List<C1.Win.C1FlexGrid.Node>();

            // The id name is searched only in the given node array, which is either the grid's
            // top-level nodes or the children of the parent match.
            var target = gridNodes.FindWithIdName(watchItemNode.WatchItemData.WatchItemIdName);
            if (target == null)
            {
                return null;
            }

            // A saved counter kind needs a counter-kind target, and a counter-timer target must
            // also accept that kind through GetAddable.
            var counterKindData = watchItemNode.WatchItemData as SerializableCounterKindData;
            if(counterKindData != null)
            {
                var counterKindTarget = target.Row.UserData as ICounterKind;
                if (counterKindTarget == null)
                {
                    return null;
                }

                var counterTimerTarget = counterKindTarget as CounterTimerBN;
                if (counterTimerTarget != null && !counterTimerTarget.GetAddable(counterKindData.CounterKindValue))
                {
                    return null;
                }
                // The kind is written during the search, before the children of this node are
                // matched.
                counterKindTarget.CounterKindValue = counterKindData.CounterKindValue;
            }

            // The result lists each target before its descendants, in depth-first order.
            addWatchItem.Add(target);

            if(watchItemNode.ChildNodes == null)
            {
                return addWatchItem.AsReadOnly();
            }

            foreach(var childWatchItemNode in watchItemNode.ChildNodes)
            {
                // Children are matched only under this target, and any failure returns null up
                // through every level.
                var childAddWatchItems = GetAddWatchItem(childWatchItemNode, target.Nodes);
                if(childAddWatchItems == null)
                {
                    return null;
                }
                addWatchItem.AddRange(childAddWatchItems);
            }

            return addWatchItem.AsReadOnly();
        }

        //--------------------------------------------------------------
        private void WatchWindowUC_DragEnter(object sender, DragEventArgs e)
        {
            WatchWindowDragEnter(e);
        }

        private void WatchWindowDragEnter(DragEventArgs args)
        {
            // Null event data is ignored.
            if(args == null)
            {
                return;
            }
            // Copy is offered only for the two watch data types; any other drag shows the no-drop
            // effect.
            if (args.Data.GetDataPresent(typeof(AddableWatchItemData)) ||
                args.Data.GetDataPresent(typeof(AddableCounterKindData)))
            {
                args.Effect = DragDropEffects.Copy;
            }
            else
            {
                args.Effect = DragDropEffects.None;
            }
        }

        //--------------------------------------------------------------
        private void WatchWindowUC_DragDrop(object sender, DragEventArgs e)
        {
            WatchWindowDragDrop(e);
        }
        private void WatchWindowDragDrop(DragEventArgs args)
        {
            if (args == null)
            {
                return;
            }
            // Acts only when DragEnter allowed Copy; the data is stamped with this control's Name
            // before being passed on in AddWatchEventArgs, and no row is changed here.
            if (DragDropEffects.Copy == args.Effect)
            {
                var dataObject = args.Data;
                if (dataObject.GetDataPresent(typeof(AddableWatchItemData)))
                {
                    var data = (AddableWatchItemData)dataObject.GetData(typeof(AddableWatchItemData));

                    data.WatchWindowName = this.Name;
                    var addWatchEventArgs = new AddWatchEventArgs(data);
                    OnAddWatch(this, addWatchEventArgs);
                }
                else if (dataObject.GetDataPresent(typeof(AddableCounterKindData)))
                {
                    var data = (AddableCounterKindData)dataObject.GetData(typeof(AddableCounterKindData));

                    data.WatchWindowName = this.Name;
                    var addWatchEventArgs = new AddWatchEventArgs(data);
                    OnAddWatch(this, addWatchEventArgs);
                }
            }
        }

        //--------------------------------------------------------------
        bool AddWatchItemLocal(C1.Win.C1FlexGrid.Node node, CounterKind counterKindValue, bool strictCheackCounterTimer = false)
        {
            // On the counter-kind path, false is returned only when a counter-timer target rejects
            // the kind; otherwise the kind is stored, and the node is shown and expanded.
            var counterKindTarget = node.Row.UserData as ICounterKind;
            if (counterKindTarget != null)
            {
                //カウンタ種別が違う場合、以前に追加されている同じ系統のウォッチを削除する
                var counterTarget = node.Row.UserData as CounterBN;
                // Giving a counter root a different kind first hides it and its whole subtree,
                // dropping watches added under the previous kind; the root itself is shown again
                // below.
                if (counterKindTarget.CounterKindValue != counterKindValue && counterTarget != null)// カウンタのチェック部分
                {
                    node.Row.Visible = false;
                    DeleteChildren(node);
                }

                var counterTimerTarget = node.Row.UserData as CounterTimerBN;
                if (counterTimerTarget != null && !counterTimerTarget.GetAddable(counterKindValue))
                {
                    return false;
                }
                counterKindTarget.CounterKindValue = counterKindValue;
            }

            if (!node.Row.Visible)
            {
                node.Row.Visible = true;
            }
            // Expanding the node keeps its visible children from staying hidden under a collapsed
            // parent.
            node.Expanded = true;

            return true;
        }
        //--------------------------------------------------------------
        bool AddWatchItemLocal(C1.Win.C1FlexGrid.Node node)
        {
            // Plain watch data cannot add a node with a counter kind; any ICounterKind node
            // returns false, which makes AddWatchItem stop.
            var counterKindTarget = node.Row.UserData as ICounterKind;
            if (counterKindTarget != null)
            {
                return false;
            }

            if (!node.Row.Visible)
            {
                node.Row.Visible = true;
            }
            node.Expanded = true;

            return true;
        }

        //--------------------------------------------------------------
        void VisualizeNodes(C1.Win.C1FlexGrid.Node[] nodes)
        {
            // Shows every descendant at all depths without changing expansion or counter kinds.
            foreach(var node in nodes)
            {
                if(!node.Row.Visible)
                {
                    node.Row.Visible = true;
                }
                VisualizeNodes(node.Nodes);
            }
        }

        //--------------------------------------------------------------
        void VisualizeNodes(C1.Win.C1FlexGrid.Node[] nodes, CounterKind counterKindValue)
        {
            // Goes through AddWatchItemLocal, so each node is also given the kind and expanded; a
            // node that refuses the kind is not shown and its subtree is skipped, while its
            // siblings still go on.
            foreach (var node in nodes)
            {
                if (AddWatchItemLocal(node, counterKindValue))
                {
                    VisualizeNodes(node.Nodes, counterKindValue);
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 表示している行数を取得する
        /// </summary>
        /// <returns>表示行数</returns>
        public int GetRowVisibleCount()
        {
            // Counts visible data rows by the Visible flag only; the header row is excluded.
            int rowCount = 0;
            for (int row = this.c1FlexGrid1.Rows.Fixed; row < this.c1FlexGrid1.Rows.Count; row++)
            {
                var rowData = this.c1FlexGrid1.Rows[row];
                if (rowData.Visible)
                {
                    rowCount++;
                }
            }
            return rowCount;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// ドキュメントタブに付けるエラーマークの有無を取得する
        /// </summary>
        /// <returns>true ):いずれかの監視中の項目でエラー有り</returns>
        public bool GetIsError()
        {
            // Returns true at the first visible row whose ErrorKind is NoCounterOnFPGA or
            // CounterKindMismatch; hidden rows are skipped.
            for (int row = this.c1FlexGrid1.Rows.Fixed; row < this.c1FlexGrid1.Rows.Count; row++)
            {
                var rowData = this.c1FlexGrid1.Rows[row];
                if (!rowData.Visible)
                {
                    continue;
                }
                var customUserData = rowData.UserData as CustomUserData;
                if (customUserData == null)
                {
                    return false;
                }

                switch (customUserData.ErrorKind)
                {
                    case WatchErrorKind.None:
                        break;
                    case WatchErrorKind.NoCounterOnFPGA:
                    case WatchErrorKind.CounterKindMismatch:
                        return true;
                    default:
                        break;
                }
            }
            return false;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 現在表示中のカウンタタイマ ブロック情報を辞書にして返す
        /// </summary>
        /// <returns>
        /// key ：カウンタ タイマ名    value ：カウンタ情報
        /// 全てのカウンタ タイマ名が含まれます。
        /// 追加前のもの            ：CounterKind.CounterTimer16bit_signed
        /// </returns>
        public Dictionary<string, CounterInfo> GetCurrentOfflineCounterInfo()
        {
            // Values are filled in three layers, each overriding the last: 16-bit signed with no
            // error for every counter name, then the kind from the unit settings, then the kind
            // and error of each counter block shown in the watch.
            var currentCounters = new Dictionary<string, CounterInfo>();

            var counterVisibleDic = GetCurrentCounterVisibleDic();

            foreach(string displayText in ConstClass.CounterNames)
            {
                currentCounters.Add(displayText, new CounterInfo(true, CounterKind.CounterTimer16bit_signed, WatchErrorKind.None));
            }

            //ユニット設定の読み込み
            var units = DataManage.GetInstance().UnitsList;
            // Keys are built with the same display text as the counter names, so a unit matches a
            // counter only when its MyAD yields one of those names; two units with equal text make
            // ToDictionary throw.
            var counterUnits = units
                .Where(pair => pair.Value.GetType() == typeof(CounterUnit))
                .ToDictionary(
                    item => DisplayTextUtility.CreateDisplayText(UnitsKind.Counter, item.Value.MyAD),
                    item => (CounterUnit)item.Value
                );

            //ユニット設定のカウンタ種別
            foreach(var pair in counterUnits)
            {
                if(currentCounters.ContainsKey(pair.Key))
                {
                    currentCounters[pair.Key].CounterKindValue = pair.Value.MyCounterKind;
                }
            }

            //ウォッチに表示中のカウンタ
            foreach(var pair in counterVisibleDic)
            {
                var name = pair.Key;
                var visible = pair.Value;
                // Only counters visible in the watch override the settings, and each block is
                // found among the top-level nodes by its column 0 text.
                if (visible && currentCounters.ContainsKey(name))
                {
                    var target = this.c1FlexGrid1.Nodes.FirstOrDefault(node => node.Row[0].Equals(name));
                    if (target != null)
                    {
                        var counter = target.Row.UserData as CounterBN;
                        if (counter != null)
                        {
                            currentCounters[name].CounterKindValue = counter.CounterKindValue;
                            currentCounters[name].ErrorKindValue = counter.ErrorKind;
                        }
                    }
                }
            }

            return currentCounters;
        }


        //--------------------------------------------------------------
        /// <summary>
        /// 現在表示中のカウンタタイマ ブロック可視性を辞書にして返す
        /// </summary>
        /// <returns>
        /// key ：カウンタ タイマ名    value ：可視性
        /// 表示:true    非表示：false
        /// </returns>
        public Dictionary<string, bool> GetCurrentCounterVisibleDic()
        {
            // Looks up each counter name among the top-level nodes by column 0 text; names with no
            // matching row are left out of the result.
            var counterVisible = new Dictionary<string, bool>();

            for (int i = 0; i < ConstClass.CounterNames.Count(); ++i)
            {
                var name = ConstClass.CounterNames[i];
                var target = this.c1FlexGrid1.Nodes.FirstOrDefault(node => node.Row[0].Equals(name));
                if (target != null)
                {
                    counterVisible.Add(name, target.Row.Visible);
                }
            }

            return counterVisible;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// グリッドをクリアする
        /// </summary>
        public void ClearGrid()
        {
            // ヘッダーを残して行削除
            for (int row = this.c1FlexGrid1.Rows.Fixed; row < this.c1FlexGrid1.Rows.Count; row++)
            {
                // Rows stay in the grid for later reuse; hiding them, clearing errors and
                // resetting displayed values leaves counter kinds and expansion as they were.
                var rowData = this.c1FlexGrid1.Rows[row];
                // 非表示
                rowData.Visible = false;
                //エラーなど削除
                var customUserData = rowData.UserData as CustomUserData;
                if(customUserData != null)
                {
                    customUserData.ErrorKind = WatchErrorKind.None;
                }
                //表示する値のクリア
                var connector = rowData.UserData as Connector;
                if(connector != null)
                {
                    connector.InitializeCurrentValueStr();
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// ウォッチの各行を更新する
        /// </summary>
        public void UpdateCurrentValues(List<ushort> monitorData)
        {
            // Only visible connector rows receive the monitor data, and hidden ones keep their
            // last value; rows without Connector data, such as the header, are skipped.
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid1.Rows)
            {
                var connector = row.UserData as Connector;
                if (connector != null && row.Visible)
                {
                    connector.Update(monitorData);
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// グリッドの選択したノードを削除する
        /// </summary>
        public void DeleteSelectedNode()
        {
            // Each selected row is hidden together with all its descendants; every data row made
            // by AddRow is a node.
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid1.Rows.Selected)
            {
                if (!row.IsNode)
                {
                    return;
                }
                row.Visible = false;
                DeleteChildren(row.Node);
            }

            // Then each selected row's parent chain is checked again, hiding parents that have no
            // visible child left; parents that are already hidden are skipped.
            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid1.Rows.Selected)
            {
                var parent = row.Node.Parent;
                if (parent != null && parent.Row.Visible)
                {
                    UpdateParentNodeVisible(parent);
                }
            }

            // The cursor moves to a nearby visible row, and the project is marked as edited.
            AutoSelectAfterDelete();
            ProjectManage.GetInstance().IsProjectEdited = true;//プロジェクトの編集フラグを立てる
        }

        //--------------------------------------------------------------
        /// <summary>
        /// グリッド内のノードのExpanded変更する
        /// </summary>
        public void ChangeSelectedNodeExpaded()
        {
            // Selected nodes are grouped by level, with one bucket for each level from 0 up to the
            // tree's maximum level.
            var orderdNodes = new Dictionary<int, List<C1.Win.C1FlexGrid.Node>>();
            int i;

            for (i = 0; i <= this.c1FlexGrid1.Tree.MaximumLevel; ++i)
            {
                orderdNodes.Add(i, new List<C1.Win.C1FlexGrid.Node>());
            }

            foreach (C1.Win.C1FlexGrid.Row row in this.c1FlexGrid1.Rows.Selected)
            {
                if (!row.IsNode)
                {
                    return;
                }
                var nodes = orderdNodes[row.Node.Level];
                nodes.Add(row.Node);
            }

            // Toggles the deepest level first, so children change before their ancestors; for
            // example, selected level 2 rows toggle before their level 1 and level 0 parents.
            for (i = this.c1FlexGrid1.Tree.MaximumLevel; 0 <= i; --i)
            {
                var nodes = orderdNodes[i];
                foreach (var node in nodes)
                {
                    node.Expanded = !node.Expanded;
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 表示している行をすべて選択する
        /// </summary>
        public void SelectAll()
        {
            // ヘッダーを残して表示している行をすべて選択
            for (int row = this.c1FlexGrid1.Rows.Fixed; row < this.c1FlexGrid1.Rows.Count; row++)
            {
                var rowData = this.c1FlexGrid1.Rows[row];
                if (rowData.Visible)
                {
                    rowData.Selected = true; 
                }
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 指定のウォッチを追加する
        /// </summary>
        /// <param name="watchItemData">追加するウォッチ アイテム情報</param>
        public bool AddWatchItem(AddableWatchItemData watchItemData)
        {
            // Null data returns false without changing any row.
            if (watchItemData == null)
            {
                return false;
            }

            C1.Win.C1FlexGrid.Node addedNode = null;

            // The full path is split on backslashes, and each part is matched by id name among the
            // children of the previous match, starting at the top-level nodes; a two-part path,
            // for example, finds its second part only under the first.
            var splitItems = watchItemData.WatchItemFullPath.Split('\\');
            var addableCounterKindData = watchItemData as AddableCounterKindData;

            C1.Win.C1FlexGrid.Node[] searchingArea = this.C1FlexGrid.Nodes;
            foreach(string itemName in splitItems)
            {
                var gridNode = searchingArea.FindWithIdName(itemName);//再帰的に捜査範囲を狭めていく
                if (gridNode == null)
                {
                    return false;
                }

                var customUserData = gridNode.Row.UserData as CustomUserData;
                if (customUserData == null)
                {
                    return false;
                }
                // The error state is cleared on every node along the path before that node is
                // added again.
                customUserData.ErrorKind = WatchErrorKind.None;

                bool isAdded = true;
                if (addableCounterKindData != null)
                {
                    // Counter-kind data goes through the kind-aware overload; plain data fails on
                    // any counter-kind node, which ends the add with false.
                    isAdded = AddWatchItemLocal(gridNode, addableCounterKindData.CounterKindValue, true);
                }
                else
                {
                    isAdded = AddWatchItemLocal(gridNode);
                }
                if (!isAdded)   //ブレークのタイミングの都合上、追加できなければfalseを返す
                {
                    return false;
                }

                addedNode = gridNode;

                // A match with no children ends the walk even if path parts remain, and the add
                // still counts as a success.
                if (gridNode.Nodes.Length == 0)
                {
                    break;
                }

                searchingArea = gridNode.Nodes; 
            }

            // Below the last matched node the whole subtree is shown; with kind data, each node is
            // checked and given the kind.
            if (addedNode != null)
            {
                if (addableCounterKindData != null)
                {
                    VisualizeNodes(addedNode.Nodes, addableCounterKindData.CounterKindValue);
                }
                else
                {
                    VisualizeNodes(addedNode.Nodes);
                }
            }

            // Only successful adds reach this point and mark the project as edited.
            ProjectManage.GetInstance().IsProjectEdited = true;   //プロジェクトの編集フラグを立てる

            return true;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 現在のウォッチ項目を収集し、プロジェクトファイルに保存可能な形式にして返す
        /// </summary>
        public ReadOnlyCollection<SerializableWatchItemNode> CollectWatchItemData()
        {
            var watchItemNodes = new List<SerializableWatchItemNode>();

            // Only visible top-level blocks are saved, each together with its visible subtree.
            var visibleRoot = this.c1FlexGrid1.Nodes.Where(node => node.Row.Visible);
            foreach(var rootNode in visibleRoot)
            {
                var watchItemNode = GetWatchItemNode(rootNode);
                if(watchItemNode != null)
                {
                    watchItemNodes.Add(watchItemNode);
                }
            }

            return watchItemNodes.AsReadOnly();
        }

        //--------------------------------------------------------------
        public bool DeployWatchItemData(ReadOnlyCollection<SerializableWatchItemNode> watchItemNodes)
        {
            // Null input throws here, whereas AddWatchItem returns false for null.
            if(watchItemNodes == null)
            {
                throw new ArgumentNullException("watchItemNodes");
            }

            ReadOnlyCollection<C1.Win.C1FlexGrid.Node> addWatchItems = null;
            // Matching runs over the whole saved tree first; if any item fails, nothing is shown
            // and false is returned, but counter kinds written during matching are kept.
            addWatchItems = GetAddWatchItems(watchItemNodes, this.c1FlexGrid1.Nodes);
            if(addWatchItems == null)
            {
                return false;
            }

            // Each matched node is shown and expanded; the grid is not cleared first, so rows that
            // were already visible stay shown.
            foreach(var item in addWatchItems)
            {
                if(!item.Row.Visible)
                {
                    item.Row.Visible = true;
                }
                item.Expanded = true;
            }

            return true;
        }

        //--------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WatchWindowUC));
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRegist = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWatchStart = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWatchStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.c1FlexGrid1.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.c1FlexGrid1, "c1FlexGrid1");
            this.c1FlexGrid1.ContextMenuStrip = this.contextMenuStrip1;
            this.c1FlexGrid1.ExtendLastCol = true;
            this.c1FlexGrid1.HighLight = C1.Win.C1FlexGrid.HighLightEnum.WithFocus;
            this.c1FlexGrid1.KeyActionEnter = C1.Win.C1FlexGrid.KeyActionEnum.None;
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.Count = 1;
            this.c1FlexGrid1.Rows.DefaultSize = 18;
            this.c1FlexGrid1.SelectionMode = C1.Win.C1FlexGrid.SelectionModeEnum.ListBox;
            this.c1FlexGrid1.StyleInfo = resources.GetString("c1FlexGrid1.StyleInfo");
            this.c1FlexGrid1.Tree.Column = 0;
            this.c1FlexGrid1.BeforeCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_BeforeCollapse);
            this.c1FlexGrid1.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.c1FlexGrid1_AfterCollapse);
            this.c1FlexGrid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1FlexGrid1_MouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRegist,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemWatchStart,
            this.toolStripMenuItemWatchStop});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItemRegist
            // 
            this.toolStripMenuItemRegist.Name = "toolStripMenuItemRegist";
            resources.ApplyResources(this.toolStripMenuItemRegist, "toolStripMenuItemRegist");
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            // 
            // toolStripMenuItemWatchStart
            // 
            this.toolStripMenuItemWatchStart.Name = "toolStripMenuItemWatchStart";
            resources.ApplyResources(this.toolStripMenuItemWatchStart, "toolStripMenuItemWatchStart");
            // 
            // toolStripMenuItemWatchStop
            // 
            this.toolStripMenuItemWatchStop.Name = "toolStripMenuItemWatchStop";
            resources.ApplyResources(this.toolStripMenuItemWatchStop, "toolStripMenuItemWatchStop");
            // 
            // WatchWindowUC
            // 
            this.AllowDrop = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.c1FlexGrid1);
            this.Name = "WatchWindowUC";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.WatchWindowUC_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.WatchWindowUC_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
