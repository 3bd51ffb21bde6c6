using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using C1.Win.C1FlexGrid;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    public partial class TempTurningDlg
    {
        /// <summary>
        /// 対象グリッド（チャート）種別
        /// </summary>
        public enum ENUM_TARGET_GRID_KIND
        {
            TARGET_GRID_KIND_MONITOR,
            TARGET_GRID_KIND_CONTROL_ORDER
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_menuStrip_MainMenu = new MenuStrip();
            this.MenuItem_File = new ToolStripMenuItem();
            this.MenuItem_Open = new ToolStripMenuItem();
            this.MenuItem_Save = new ToolStripMenuItem();
            this.MenuItem_Close = new ToolStripMenuItem();
            this.MenuItem_Setting = new ToolStripMenuItem();
            this.MenuItem_MonDlgSetting = new ToolStripMenuItem();
            this.MenuItem_MonRegist = new ToolStripMenuItem();
            this.MenuItem_Operation = new ToolStripMenuItem();
            this.MenuItem_ProtStart = new ToolStripMenuItem();
            this.MenuItem_ProtStop = new ToolStripMenuItem();
            this.MenuItem_Option = new ToolStripMenuItem();
            this.MenuItem_Sensor = new ToolStripMenuItem();
            this.m_timer_Monitor = new Timer(this.components);
            this.m_timer_Prot = new Timer(this.components);
            this.m_contextMenuStrip_ForC1FlexGrid = new ContextMenuStrip(this.components);
            this.m_ContextMenuItem_MonRegist = new ToolStripMenuItem();
            this.m_ContextMenuItem_Delete = new ToolStripMenuItem();
            this.m_ContextMenuItem_ColorChange = new ToolStripMenuItem();
            this.m_ContextMenuItem_ViewControl = new ToolStripMenuItem();
            this.m_ContextMenuItem_OnView = new ToolStripMenuItem();
            this.m_ContextMenuItem_OffView = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.splitContainer1 = new SplitContainer();
            this.m_splitContainer_Left = new SplitContainer();
            this.m_splitContainer_Right = new SplitContainer();
            this.m_chart_BufferMemory = new Chart();
            this.m_chart_IOSignal = new Chart();
            this.m_hScrollBar_ForChart = new HScrollBar();
            this.m_groupBox_MonStatus = new GroupBox();
            this.m_label_TargetUnit = new Label();
            this.m_label_UnitName = new Label();
            this.m_label_ErrorCode_Summary = new Label();
            this.m_label_ErrorCode = new Label();
            this.m_label_AlarmCode_Summary = new Label();
            this.m_label_AlarmCode = new Label();
            this.m_button_ErrDetailDisp = new Button();
            this.m_button_ErrorClear = new Button();
            this.m_label_ProtStatus = new Label();
            this.m_button_ProtStatus = new Button();
            this.m_button_TraceClear = new Button();
            this.m_label_DateTime = new Label();
            this.m_label_DateTimeDisp = new Label();
            this.m_label_Guidance = new Label();
            this.m_c1FlexGrid_MonStatus = new C1FlexGrid();
            this.m_c1FlexGrid_ControlOrder = new C1FlexGrid();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_menuStrip_MainMenu
            // 
            this.m_menuStrip_MainMenu.Items.AddRange(new ToolStripItem[] { this.MenuItem_File, this.MenuItem_Setting, this.MenuItem_Operation, this.MenuItem_Option });
            this.MenuItem_File.DropDownItems.AddRange(new ToolStripItem[] { this.MenuItem_Open, this.MenuItem_Save, this.MenuItem_Close });
            this.MenuItem_Setting.DropDownItems.AddRange(new ToolStripItem[] { this.MenuItem_MonDlgSetting, this.MenuItem_MonRegist });
            this.MenuItem_Operation.DropDownItems.AddRange(new ToolStripItem[] { this.MenuItem_ProtStart, this.MenuItem_ProtStop });
            this.MenuItem_Option.DropDownItems.AddRange(new ToolStripItem[] { this.MenuItem_Sensor });
            this.MenuItem_Open.Click += new System.EventHandler(this.MenuItem_Open_Click);
            this.MenuItem_Save.Click += new System.EventHandler(this.MenuItem_Save_Click);
            this.MenuItem_Close.Click += new System.EventHandler(this.MenuItem_Close_Click);
            this.MenuItem_MonDlgSetting.Click += new System.EventHandler(this.MenuItem_MonDlgSetting_Click);
            this.MenuItem_MonRegist.Click += new System.EventHandler(this.MenuItem_MonRegist_Click);
            this.MenuItem_ProtStart.Click += new System.EventHandler(this.MenuItem_ProtStart_Click);
            this.MenuItem_ProtStop.Click += new System.EventHandler(this.MenuItem_ProtStop_Click);
            this.MenuItem_Sensor.Click += new System.EventHandler(this.MenuItem_Sensor_Click);
            // 
            // m_timer_Monitor, m_timer_Prot
            // 
            this.m_timer_Monitor.Interval = TEMPTURNING_MONITORTIMER_VAL;
            this.m_timer_Monitor.Tick += new System.EventHandler(this.m_timer_Monitor_Tick);
            this.m_timer_Prot.Interval = TEMPTURNING_PROTTIMER_VAL;
            this.m_timer_Prot.Tick += new System.EventHandler(this.m_timer_Prot_Tick);
            // 
            // m_contextMenuStrip_ForC1FlexGrid
            // 
            this.m_contextMenuStrip_ForC1FlexGrid.Items.AddRange(new ToolStripItem[] { this.m_ContextMenuItem_MonRegist, this.m_ContextMenuItem_Delete, this.m_ContextMenuItem_ColorChange, this.m_ContextMenuItem_ViewControl });
            this.m_ContextMenuItem_ViewControl.DropDownItems.AddRange(new ToolStripItem[] { this.m_ContextMenuItem_OnView, this.m_ContextMenuItem_OffView });
            this.m_ContextMenuItem_MonRegist.Click += new System.EventHandler(this.m_ContextMenuItem_MonRegist_Click);
            this.m_ContextMenuItem_Delete.Click += new System.EventHandler(this.m_ContextMenuItem_Delete_Click);
            this.m_ContextMenuItem_ColorChange.Click += new System.EventHandler(this.m_ContextMenuItem_ColorChange_Click);
            this.m_ContextMenuItem_OnView.Click += new System.EventHandler(this.m_ContextMenuItem_OnView_Click);
            this.m_ContextMenuItem_OffView.Click += new System.EventHandler(this.m_ContextMenuItem_OffView_Click);
            // 
            // top of the left side: unit, monitor status, trace status and time
            // 
            this.m_label_TargetUnit.Location = new Point(8, 8);
            this.m_label_TargetUnit.Size = new Size(100, 18);
            this.m_label_UnitName.Location = new Point(110, 8);
            this.m_label_UnitName.Size = new Size(250, 18);
            this.m_label_UnitName.BorderStyle = BorderStyle.Fixed3D;
            this.m_groupBox_MonStatus.Location = new Point(8, 30);
            this.m_groupBox_MonStatus.Size = new Size(430, 70);
            this.m_groupBox_MonStatus.Controls.AddRange(new Control[] { this.m_label_ErrorCode_Summary, this.m_label_ErrorCode, this.m_label_AlarmCode_Summary, this.m_label_AlarmCode, this.m_button_ErrDetailDisp, this.m_button_ErrorClear });
            this.m_label_ErrorCode_Summary.Location = new Point(8, 20);
            this.m_label_ErrorCode_Summary.Size = new Size(90, 18);
            this.m_label_ErrorCode.Location = new Point(100, 20);
            this.m_label_ErrorCode.Size = new Size(80, 18);
            this.m_label_ErrorCode.BorderStyle = BorderStyle.Fixed3D;
            this.m_label_AlarmCode_Summary.Location = new Point(8, 44);
            this.m_label_AlarmCode_Summary.Size = new Size(90, 18);
            this.m_label_AlarmCode.Location = new Point(100, 44);
            this.m_label_AlarmCode.Size = new Size(80, 18);
            this.m_label_AlarmCode.BorderStyle = BorderStyle.Fixed3D;
            this.m_button_ErrDetailDisp.Location = new Point(196, 18);
            this.m_button_ErrDetailDisp.Size = new Size(110, 44);
            this.m_button_ErrDetailDisp.Click += new System.EventHandler(this.m_button_ErrDetailDisp_Click);
            this.m_button_ErrorClear.Location = new Point(312, 18);
            this.m_button_ErrorClear.Size = new Size(110, 44);
            this.m_button_ErrorClear.Click += new System.EventHandler(this.m_button_ErrorClear_Click);
            this.m_label_ProtStatus.Location = new Point(450, 36);
            this.m_label_ProtStatus.Size = new Size(110, 18);
            this.m_button_ProtStatus.Location = new Point(450, 58);
            this.m_button_ProtStatus.Size = new Size(110, 36);
            this.m_button_ProtStatus.Click += new System.EventHandler(this.m_button_Prot_Click);
            this.m_button_TraceClear.Location = new Point(566, 58);
            this.m_button_TraceClear.Size = new Size(90, 36);
            this.m_button_TraceClear.Click += new System.EventHandler(this.m_button_TraceClear_Click);
            this.m_label_DateTime.Location = new Point(380, 8);
            this.m_label_DateTime.Size = new Size(70, 18);
            this.m_label_DateTimeDisp.Location = new Point(450, 8);
            this.m_label_DateTimeDisp.Size = new Size(150, 18);
            // 
            // m_chart_BufferMemory, m_chart_IOSignal: time axis in seconds, a 24-interval view
            // 
            foreach (Chart chart in new[] { this.m_chart_BufferMemory, this.m_chart_IOSignal })
            {
                ChartArea area = new ChartArea("ChartArea1");
                area.AxisX.MinorGrid.Interval = 5;
                area.AxisX.MinorTickMark.Interval = 5;
                area.AxisX.MajorGrid.Interval = 20;
                area.AxisX.ScaleView.Size = 120;
                area.AxisY.Minimum = 0;
                area.AxisY.Maximum = 100;
                area.AxisY.LabelStyle.Format = "0";
                chart.ChartAreas.Add(area);
                chart.Dock = DockStyle.Fill;
            }
            this.m_chart_BufferMemory.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.m_chart_IOSignal.ChartAreas[0].AxisY.Maximum = 2;
            this.m_chart_IOSignal.ChartAreas[0].AxisY.LabelStyle.Format = "0.0";
            this.m_chart_BufferMemory.MouseDown += new MouseEventHandler(this.m_chart_BufferMemory_MouseDown);
            // 
            // m_splitContainer_Left: buffer-memory chart above the I/O signal chart, the scroll bar below
            // 
            this.m_splitContainer_Left.Orientation = Orientation.Horizontal;
            this.m_splitContainer_Left.Location = new Point(0, 104);
            this.m_splitContainer_Left.Size = new Size(660, 540);
            this.m_splitContainer_Left.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_splitContainer_Left.SplitterDistance = 360;
            this.m_splitContainer_Left.Panel1.Controls.Add(this.m_chart_BufferMemory);
            this.m_splitContainer_Left.Panel2.Controls.Add(this.m_chart_IOSignal);
            this.m_hScrollBar_ForChart.Location = new Point(0, 646);
            this.m_hScrollBar_ForChart.Size = new Size(660, 17);
            this.m_hScrollBar_ForChart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_hScrollBar_ForChart.LargeChange = 10;
            this.m_hScrollBar_ForChart.ValueChanged += new System.EventHandler(this.m_hScrollBar_ForChart_ValueChanged);
            // 
            // m_c1FlexGrid_MonStatus: parameter name (tree), monitor colour, value
            // 
            this.m_c1FlexGrid_MonStatus.Dock = DockStyle.Fill;
            this.m_c1FlexGrid_MonStatus.Rows.Count = 1;
            this.m_c1FlexGrid_MonStatus.Rows.Fixed = 1;
            this.m_c1FlexGrid_MonStatus.Cols.Count = 3;
            this.m_c1FlexGrid_MonStatus.Cols.Fixed = 0;
            this.m_c1FlexGrid_MonStatus.Cols[0].Width = 190;
            this.m_c1FlexGrid_MonStatus.Cols[1].Width = 40;
            this.m_c1FlexGrid_MonStatus.Cols[2].Width = 100;
            this.m_c1FlexGrid_MonStatus.Tree.Column = 0;
            this.m_c1FlexGrid_MonStatus.ContextMenuStrip = this.m_contextMenuStrip_ForC1FlexGrid;
            this.m_c1FlexGrid_MonStatus.BeforeEdit += new RowColEventHandler(this.m_c1FlexGrid_MonStatus_BeforeEdit);
            this.m_c1FlexGrid_MonStatus.AfterEdit += new RowColEventHandler(this.m_c1FlexGrid_MonStatus_AfterEdit);
            this.m_c1FlexGrid_MonStatus.AfterResizeColumn += new RowColEventHandler(this.m_c1FlexGrid_MonStatus_AfterResizeColumn);
            this.m_c1FlexGrid_MonStatus.BeforeScroll += new RangeEventHandler(this.m_c1FlexGrid_MonStatus_BeforeScroll);
            this.m_c1FlexGrid_MonStatus.MouseDown += new MouseEventHandler(this.m_c1FlexGrid_MonStatus_MouseDown);
            // 
            // m_c1FlexGrid_ControlOrder: command name (tree), then one column per channel
            // 
            this.m_c1FlexGrid_ControlOrder.Dock = DockStyle.Fill;
            this.m_c1FlexGrid_ControlOrder.Rows.Count = 1;
            this.m_c1FlexGrid_ControlOrder.Rows.Fixed = 1;
            this.m_c1FlexGrid_ControlOrder.Cols.Count = 5;
            this.m_c1FlexGrid_ControlOrder.Cols.Fixed = 0;
            this.m_c1FlexGrid_ControlOrder.Cols[0].Width = 150;
            for (int i = 1; i < 5; i++) this.m_c1FlexGrid_ControlOrder.Cols[i].Width = 46;
            this.m_c1FlexGrid_ControlOrder.Tree.Column = 0;
            this.m_c1FlexGrid_ControlOrder.BeforeEdit += new RowColEventHandler(this.m_c1FlexGrid_ControlOrder_BeforeEdit);
            this.m_c1FlexGrid_ControlOrder.AfterEdit += new RowColEventHandler(this.m_c1FlexGrid_ControlOrder_AfterEdit);
            this.m_c1FlexGrid_ControlOrder.AfterResizeColumn += new RowColEventHandler(this.m_c1FlexGrid_ControlOrder_AfterResizeColumn);
            // 
            // m_splitContainer_Right: monitor grid above the control-order grid
            // 
            this.m_label_Guidance.Dock = DockStyle.Top;
            this.m_label_Guidance.Height = 22;
            this.m_splitContainer_Right.Dock = DockStyle.Fill;
            this.m_splitContainer_Right.Orientation = Orientation.Horizontal;
            this.m_splitContainer_Right.SplitterDistance = 420;
            this.m_splitContainer_Right.Panel1.Controls.Add(this.m_c1FlexGrid_MonStatus);
            this.m_splitContainer_Right.Panel2.Controls.Add(this.m_c1FlexGrid_ControlOrder);
            this.m_splitContainer_Right.Panel1.SizeChanged += new System.EventHandler(this.Panel1_SizeChanged);
            this.m_splitContainer_Right.Panel2.SizeChanged += new System.EventHandler(this.Panel2_SizeChanged);
            // 
            // splitContainer1: charts on the left, grids on the right
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Size = new Size(1008, 666);
            this.splitContainer1.SplitterDistance = 664;
            this.splitContainer1.Panel1.Controls.AddRange(new Control[] { this.m_label_TargetUnit, this.m_label_UnitName, this.m_groupBox_MonStatus, this.m_label_ProtStatus, this.m_button_ProtStatus, this.m_button_TraceClear, this.m_label_DateTime, this.m_label_DateTimeDisp, this.m_splitContainer_Left, this.m_hScrollBar_ForChart });
            this.splitContainer1.Panel2.Controls.Add(this.m_splitContainer_Right);
            this.splitContainer1.Panel2.Controls.Add(this.m_label_Guidance);
            // 
            // TempTurningDlg
            // 
            this.ClientSize = new Size(1008, 690);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_menuStrip_MainMenu);
            this.MainMenuStrip = this.m_menuStrip_MainMenu;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.TempTurningDlg_Load);
            this.FormClosing += new FormClosingEventHandler(this.TempTurningDlg_FormClosing);
            // Mono's SplitterPanel.Width reads 0 until the form is visible, so the grids are fitted
            // to their panels again once it is shown.
            this.Shown += new System.EventHandler(this.Panel1_SizeChanged);
            this.Shown += new System.EventHandler(this.Panel2_SizeChanged);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
