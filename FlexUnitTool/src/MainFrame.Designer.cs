namespace FlexUnitTool
{
    public partial class MainFrame:System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrame));
            this.menuStrip1 = new FlexUnitTool.CustomMenuStrip();
            this.projectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_New = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Save_As = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.projectMenuItem_Comparison = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.projectMenuItem_Security = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Security_Enable = new System.Windows.Forms.ToolStripMenuItem();
            this.projectMenuItem_Security_Disable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.projectMenuItem_File_List = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.projectMenuItem_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.projectMenuItem_End = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_ChgLang = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_Zoom = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_Scaling = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_ZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_ZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_DockingWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_NavigationWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_UnitWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_ImageMapWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_CommentDisp = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_undo = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_redo = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_paste = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_paste_add = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenuItem_block_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenuItem_userBlock_regist = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.editMenuItem_userLib_regist = new System.Windows.Forms.ToolStripMenuItem();
            this.editMenuItem_userLib_delete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator_Comment = new System.Windows.Forms.ToolStripSeparator();
            this.editMenuItem_commentCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_StartIO_Setting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.onlineMenuItem_Unit_Write = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Unit_Write_Flash = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Unit_Read = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Uinit_Verify = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.onlineMenuItem_Uinit_Resuest = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_UnitStart = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_UnitEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Monitor = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_MonitorStart = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_MonitorStop = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_MonitorFinish = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenuItem_SimulationSet = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenuItem_LogicAnalyzer = new System.Windows.Forms.ToolStripMenuItem();
            this.debugMenuItem_SeqLogging = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem_AllWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem_DefaultLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem_Floating = new System.Windows.Forms.ToolStripMenuItem();
            this.windowMenuItem_Docking = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem_Tool_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem_UnitHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem_VersionInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.ComboBox_ScalingComboBox = new FlexUnitTool.CustomScalingComboBox();
            this.ToolTip_ScalingComboBox = new System.Windows.Forms.ToolTip(this.components);
            this.c1Command_ZoomIn = new C1.Win.C1Command.C1Command();
            this.c1Command_ZoomOut = new C1.Win.C1Command.C1Command();
            this.c1_ToorBar_ZoomIn = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_ZoomOut = new C1.Win.C1Command.C1CommandLink();
            this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.c1ToolBar1 = new C1.Win.C1Command.C1ToolBar();
            this.c1CommandHolder1 = new C1.Win.C1Command.C1CommandHolder();
            this.c1Command_Redo = new C1.Win.C1Command.C1Command();
            this.c1Command2 = new C1.Win.C1Command.C1Command();
            this.c1Command3 = new C1.Win.C1Command.C1Command();
            this.c1Command_CreateProject = new C1.Win.C1Command.C1Command();
            this.c1Command4 = new C1.Win.C1Command.C1Command();
            this.c1Command_NewProject = new C1.Win.C1Command.C1Command();
            this.c1Command5 = new C1.Win.C1Command.C1Command();
            this.c1Command6 = new C1.Win.C1Command.C1CommandControl();
            this.c1Command_Open = new C1.Win.C1Command.C1Command();
            this.c1Command_SaveAs = new C1.Win.C1Command.C1Command();
            this.c1Command_Save = new C1.Win.C1Command.C1Command();
            this.c1Command_Compare = new C1.Win.C1Command.C1Command();
            this.c1Command_Security = new C1.Win.C1Command.C1ContextMenu();
            this.c1CommandLink6 = new C1.Win.C1Command.C1CommandLink();
            this.c1Command_Undo = new C1.Win.C1Command.C1Command();
            this.c1Command_Copy = new C1.Win.C1Command.C1Command();
            this.c1Command_Paste = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitWrite_HW = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitWrite_FlashHw = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitRead = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitStart = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitStop = new C1.Win.C1Command.C1Command();
            this.c1Command_MonitorStart = new C1.Win.C1Command.C1Command();
            this.c1Command_MonitorStop = new C1.Win.C1Command.C1Command();
            this.c1Command_MonitorFinish = new C1.Win.C1Command.C1Command();
            this.c1Command_Simuration = new C1.Win.C1Command.C1Command();
            this.c1Command_UnitHelp = new C1.Win.C1Command.C1Command();
            this.c1Command1 = new C1.Win.C1Command.C1Command();
            this.c1Command_RegistLibrary = new C1.Win.C1Command.C1Command();
            this.c1Command_DeleteLibrary = new C1.Win.C1Command.C1Command();
            this.c1Command_Print = new C1.Win.C1Command.C1Command();
            this.c1Command_CreateComment = new C1.Win.C1Command.C1Command();
            this.c1Command_LogicAnalyzer = new C1.Win.C1Command.C1Command();
            this.c1_ToorBar_New = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Open = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Save = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Print = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Undo = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Redo = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Copy = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Paste = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_CreateComment = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitWrite_HW = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitWriteFlash = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitRead = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitStart = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitStop = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_MonitorStart = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_MonitorStop = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_MonitorFinish = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_Simuration = new C1.Win.C1Command.C1CommandLink();
            this.dispMenuItem_Tool_ChgLang = new System.Windows.Forms.ToolStripMenuItem();
            this.c1CommandDock1 = new C1.Win.C1Command.C1CommandDock();
            this.c1_ToolBar_LogicAnalyzer = new C1.Win.C1Command.C1CommandLink();
            this.c1_ToorBar_UnitHelp = new C1.Win.C1Command.C1CommandLink();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.dockingArea = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.navigationWinBase = new FlexUnitTool.CustomDockContent();
            this.unitWinBase = new FlexUnitTool.CustomDockContent();
            this.imageMapWinBase = new FlexUnitTool.CustomDockContent();
            this.workWinBase = new FlexUnitTool.CustomDockContent();
            this.c1DockingTab2 = new C1.Win.C1Command.C1DockingTab();
            this.c1DockingTabPage2 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTabPage5 = new C1.Win.C1Command.C1DockingTabPage();
            this.c1DockingTab3 = new FlexUnitTool.CustomDockingTab();
            this.TabPageContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dockContextMenuItem_Floating = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Docking = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.dockContextMenuItem_Move = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Resize = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.dockContextMenuItem_WindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Separator3 = new System.Windows.Forms.ToolStripSeparator();
            this.dockContextMenuItem_RightWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_LeftWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_Separator4 = new System.Windows.Forms.ToolStripSeparator();
            this.dockContextMenuItem_OtherWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.dockContextMenuItem_AllWindowClose = new System.Windows.Forms.ToolStripMenuItem();
            this.unitsTreeViewUC1 = new FlexUnitTool.UnitsTreeViewUC();
            this.userLibraryViewUC = new FlexUnitTool.UserLibraryViewUC();
            this.imageMapUC = new FlexUnitTool.ImageMapUC();
            this.navigationTreeViewUC1 = new FlexUnitTool.NavigationTreeViewUC();
            this.c1CommandLink1 = new C1.Win.C1Command.C1CommandLink();
            this.watchDockContent1 = new FlexUnitTool.CustomDockContent();
            this.watchDockContent2 = new FlexUnitTool.CustomDockContent();
            this.watchDockContent3 = new FlexUnitTool.CustomDockContent();
            this.watchDockContent4 = new FlexUnitTool.CustomDockContent();
            this.dispMenuItem_Watch1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_Watch2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_Watch3 = new System.Windows.Forms.ToolStripMenuItem();
            this.dispMenuItem_Watch4 = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_Start = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_Stop = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_CoRgt = new System.Windows.Forms.ToolStripMenuItem();
            this.watchWindowUC1 = new FlexUnitTool.WatchWindowUC();
            this.watchWindowUC2 = new FlexUnitTool.WatchWindowUC();
            this.watchWindowUC3 = new FlexUnitTool.WatchWindowUC();
            this.watchWindowUC4 = new FlexUnitTool.WatchWindowUC();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.onlineMenuItem_Watch_CoRgt_Watch1 = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_CoRgt_Watch2 = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_CoRgt_Watch3 = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_Watch_CoRgt_Watch4 = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_MonitorStartAllWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.onlineMenuItem_MonitorFinishAllWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.flowLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).BeginInit();
            this.c1CommandDock1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.dockingArea.SuspendLayout();
            this.navigationWinBase.SuspendLayout();
            this.unitWinBase.SuspendLayout();
            this.imageMapWinBase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).BeginInit();
            this.c1DockingTab2.SuspendLayout();
            this.c1DockingTabPage2.SuspendLayout();
            this.c1DockingTabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab3)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectMenuItem,
            this.editMenuItem,
            this.dispMenuItem,
            this.onlineMenuItem,
            this.debugMenuItem,
            this.windowMenuItem,
            this.helpMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 26);
            this.menuStrip1.TabIndex = 3;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.MenuActivate += new System.EventHandler(this.menuStrip1_MenuActivate);
            // 
            // projectMenuItem
            // 
            this.projectMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectMenuItem_New,
            this.projectMenuItem_Open,
            this.projectMenuItem_Close,
            this.projectMenuItem_Save,
            this.projectMenuItem_Save_As,
            this.toolStripSeparator1,
            this.projectMenuItem_Comparison,
            this.toolStripSeparator2,
            this.projectMenuItem_Security,
            this.toolStripSeparator3,
            this.projectMenuItem_File_List,
            this.toolStripSeparator4,
            this.toolStripSeparator9,
            this.projectMenuItem_Print,
            this.toolStripSeparator10,
            this.projectMenuItem_End});
            this.projectMenuItem.Name = "projectMenuItem";
            this.projectMenuItem.Size = new System.Drawing.Size(109, 22);
            this.projectMenuItem.Text = "プロジェクト(&P)";
            // 
            // projectMenuItem_New
            // 
            this.projectMenuItem_New.Image = ((System.Drawing.Image)(resources.GetObject("projectMenuItem_New.Image")));
            this.projectMenuItem_New.Name = "projectMenuItem_New";
            this.projectMenuItem_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.projectMenuItem_New.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_New.Text = "新規作成";
            this.projectMenuItem_New.Click += new System.EventHandler(this.projectMenuItem_New_Click);
            // 
            // projectMenuItem_Open
            // 
            this.projectMenuItem_Open.Image = ((System.Drawing.Image)(resources.GetObject("projectMenuItem_Open.Image")));
            this.projectMenuItem_Open.Name = "projectMenuItem_Open";
            this.projectMenuItem_Open.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.projectMenuItem_Open.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Open.Text = "開く";
            this.projectMenuItem_Open.Click += new System.EventHandler(this.projectMenuItem_Open_Click);
            // 
            // projectMenuItem_Close
            // 
            this.projectMenuItem_Close.Name = "projectMenuItem_Close";
            this.projectMenuItem_Close.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Close.Text = "閉じる";
            this.projectMenuItem_Close.Click += new System.EventHandler(this.projectMenuItem_Close_Click);
            // 
            // projectMenuItem_Save
            // 
            this.projectMenuItem_Save.Image = ((System.Drawing.Image)(resources.GetObject("projectMenuItem_Save.Image")));
            this.projectMenuItem_Save.Name = "projectMenuItem_Save";
            this.projectMenuItem_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.projectMenuItem_Save.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Save.Text = "上書き保存";
            this.projectMenuItem_Save.Click += new System.EventHandler(this.projectMenuItem_Save_Click);
            // 
            // projectMenuItem_Save_As
            // 
            this.projectMenuItem_Save_As.Name = "projectMenuItem_Save_As";
            this.projectMenuItem_Save_As.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Save_As.Text = "名前を付けて保存";
            this.projectMenuItem_Save_As.Click += new System.EventHandler(this.projectMenuItem_Save_As_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(180, 6);
            // 
            // projectMenuItem_Comparison
            // 
            this.projectMenuItem_Comparison.Name = "projectMenuItem_Comparison";
            this.projectMenuItem_Comparison.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Comparison.Text = "照合";
            this.projectMenuItem_Comparison.Click += new System.EventHandler(this.projectMenuItem_Comparison_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(180, 6);
            // 
            // projectMenuItem_Security
            // 
            this.projectMenuItem_Security.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.projectMenuItem_Security_Enable,
            this.projectMenuItem_Security_Disable});
            this.projectMenuItem_Security.Name = "projectMenuItem_Security";
            this.projectMenuItem_Security.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Security.Text = "セキュリティ";
            // 
            // projectMenuItem_Security_Enable
            // 
            this.projectMenuItem_Security_Enable.Name = "projectMenuItem_Security_Enable";
            this.projectMenuItem_Security_Enable.Size = new System.Drawing.Size(100, 22);
            this.projectMenuItem_Security_Enable.Text = "有効";
            this.projectMenuItem_Security_Enable.Click += new System.EventHandler(this.projectMenuItem_Security_Enable_Click);
            // 
            // projectMenuItem_Security_Disable
            // 
            this.projectMenuItem_Security_Disable.Name = "projectMenuItem_Security_Disable";
            this.projectMenuItem_Security_Disable.Size = new System.Drawing.Size(100, 22);
            this.projectMenuItem_Security_Disable.Text = "無効";
            this.projectMenuItem_Security_Disable.Click += new System.EventHandler(this.projectMenuItem_Security_Disable_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(180, 6);
            // 
            // projectMenuItem_File_List
            // 
            this.projectMenuItem_File_List.Name = "projectMenuItem_File_List";
            this.projectMenuItem_File_List.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_File_List.Text = "ファイル一覧";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(180, 6);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(180, 6);
            // 
            // projectMenuItem_Print
            // 
            this.projectMenuItem_Print.Image = ((System.Drawing.Image)(resources.GetObject("projectMenuItem_Print.Image")));
            this.projectMenuItem_Print.Name = "projectMenuItem_Print";
            this.projectMenuItem_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.projectMenuItem_Print.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_Print.Text = "印刷";
            this.projectMenuItem_Print.Click += new System.EventHandler(this.projectMenuItem_Print_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(180, 6);
            // 
            // projectMenuItem_End
            // 
            this.projectMenuItem_End.Name = "projectMenuItem_End";
            this.projectMenuItem_End.Size = new System.Drawing.Size(183, 22);
            this.projectMenuItem_End.Text = "終了";
            this.projectMenuItem_End.Click += new System.EventHandler(this.projectMenuItem_End_Click);
            // 
            // dispMenuItem
            // 
            this.dispMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dispMenuItem_ChgLang,
            this.dispMenuItem_Zoom,
            this.dispMenuItem_CommentDisp,
            this.dispMenuItem_DockingWindow});
            this.dispMenuItem.Name = "dispMenuItem";
            this.dispMenuItem.Size = new System.Drawing.Size(62, 22);
            this.dispMenuItem.Text = "表示(&V)";
            // 
            // dispMenuItem_ChgLang
            // 
            this.dispMenuItem_ChgLang.Name = "dispMenuItem_ChgLang";
            this.dispMenuItem_ChgLang.Size = new System.Drawing.Size(201, 22);
            this.dispMenuItem_ChgLang.Text = global::FlexUnitTool.Properties.Resources.MenuDispChangLang;
            this.dispMenuItem_ChgLang.Click += new System.EventHandler(this.dispMenuItem_chnglang_Click);
            // 
            // dispMenuItem_Zoom
            // 
            this.dispMenuItem_Zoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dispMenuItem_Scaling,
            this.dispMenuItem_ZoomIn,
            this.dispMenuItem_ZoomOut});
            this.dispMenuItem_Zoom.Name = "dispMenuItem_Zoom";
            this.dispMenuItem_Zoom.Size = new System.Drawing.Size(201, 22);
            this.dispMenuItem_Zoom.Text = global::FlexUnitTool.Properties.Resources.ZoomMenu;
            // 
            // dispMenuItem_Scaling
            // 
            this.dispMenuItem_Scaling.Name = "dispMenuItem_Scaling";
            this.dispMenuItem_Scaling.Size = new System.Drawing.Size(196, 22);
            this.dispMenuItem_Scaling.Text = global::FlexUnitTool.Properties.Resources.MenuZoomCmd;
            this.dispMenuItem_Scaling.Click += new System.EventHandler(this.dispMenuItem_Scaling_Click);
            // 
            // dispMenuItem_ZoomIn
            // 
            this.dispMenuItem_ZoomIn.Name = "dispMenuItem_ZoomIn";
            this.dispMenuItem_ZoomIn.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Add)));
            this.dispMenuItem_ZoomIn.ShortcutKeyDisplayString = global::FlexUnitTool.Properties.Resources.MenuExpansionShortcutKey; ;
            this.dispMenuItem_ZoomIn.ShowShortcutKeys = true;
            this.dispMenuItem_ZoomIn.Size = new System.Drawing.Size(196, 22);
            this.dispMenuItem_ZoomIn.Text = global::FlexUnitTool.Properties.Resources.MenuExpansionCmd;
            this.dispMenuItem_ZoomIn.Click += new System.EventHandler(this.dispMenuItem_ZoomIn_Click);
            // 
            // dispMenuItem_ZoomOut
            // 
            this.dispMenuItem_ZoomOut.Name = "dispMenuItem_ZoomOut";
            this.dispMenuItem_ZoomOut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Subtract)));
            this.dispMenuItem_ZoomOut.ShortcutKeyDisplayString = global::FlexUnitTool.Properties.Resources.MenuReductionShortcutKey;
            this.dispMenuItem_ZoomOut.ShowShortcutKeys = true;
            this.dispMenuItem_ZoomOut.Size = new System.Drawing.Size(196, 22);
            this.dispMenuItem_ZoomOut.Text = global::FlexUnitTool.Properties.Resources.MenuReductionCmd;
            this.dispMenuItem_ZoomOut.Click += new System.EventHandler(this.dispMenuItem_ZoomOut_Click);
            // 
            // dispMenuItem_CommentDisp
            // 
            this.dispMenuItem_CommentDisp.Name = "dispMenuItem_CommentDisp";
            this.dispMenuItem_CommentDisp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.dispMenuItem_CommentDisp.Size = new System.Drawing.Size(201, 22);
            this.dispMenuItem_CommentDisp.Text = "コメント表示";
            this.dispMenuItem_CommentDisp.CheckedChanged += new System.EventHandler(this.dispMenuItem_CommentDisp_CheckedChanged);
            this.dispMenuItem_CommentDisp.Click += new System.EventHandler(this.dispMenuItem_CommentDisp_Click);
            // 
            // dispMenuItem_DockingWindow
            // 
            this.dispMenuItem_DockingWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dispMenuItem_NavigationWindow,
            this.dispMenuItem_UnitWindow,
            this.dispMenuItem_ImageMapWindow,
            this.dispMenuItem_Watch1,
            this.dispMenuItem_Watch2,
            this.dispMenuItem_Watch3,
            this.dispMenuItem_Watch4});
            this.dispMenuItem_DockingWindow.Name = "dispMenuItem_DockingWindow";
            this.dispMenuItem_DockingWindow.Size = new System.Drawing.Size(292, 22);
            this.dispMenuItem_DockingWindow.Text = "ドッキングウィンドウ(&K)";
            this.dispMenuItem_DockingWindow.DropDownOpening += new System.EventHandler(this.dispMenuItem_DockingWindow_DropDownOpening);
            // 
            // dispMenuItem_NavigationWindow
            // 
            this.dispMenuItem_NavigationWindow.Name = "dispMenuItem_NavigationWindow";
            this.dispMenuItem_NavigationWindow.Size = new System.Drawing.Size(160, 22);
            this.dispMenuItem_NavigationWindow.Text = "ナビゲーション(&N)";
            this.dispMenuItem_NavigationWindow.Click += new System.EventHandler(this.dispMenuItem_NavigationWindow_Click);
            // 
            // dispMenuItem_UnitWindow
            // 
            this.dispMenuItem_UnitWindow.Name = "dispMenuItem_UnitWindow";
            this.dispMenuItem_UnitWindow.Size = new System.Drawing.Size(160, 22);
            this.dispMenuItem_UnitWindow.Text = "部品選択(&E)";
            this.dispMenuItem_UnitWindow.Click += new System.EventHandler(this.dispMenuItem_UnitWindow_Click);
            // 
            // dispMenuItem_ImageMapWindow
            // 
            this.dispMenuItem_ImageMapWindow.Name = "dispMenuItem_ImageMapWindow";
            this.dispMenuItem_ImageMapWindow.Size = new System.Drawing.Size(160, 22);
            this.dispMenuItem_ImageMapWindow.Text = "マップ表示(&M)";
            this.dispMenuItem_ImageMapWindow.Click += new System.EventHandler(this.dispMenuItem_ImageMapWindow_Click);
            // 
            // editMenuItem
            // 
            this.editMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editMenuItem_undo,
            this.editMenuItem_redo,
            this.editMenuItem_copy,
            this.editMenuItem_paste,
            this.editMenuItem_paste_add,
            this.ToolStripSeparator6,
            this.editMenuItem_block_delete,
            this.ToolStripSeparator7,
            this.editMenuItem_userBlock_regist,
            this.ToolStripSeparator8,
            this.editMenuItem_userLib_regist,
            this.editMenuItem_userLib_delete,
            this.toolStripSeparator_Comment,
            this.editMenuItem_commentCreate});
            this.editMenuItem.Name = "editMenuItem";
            this.editMenuItem.Size = new System.Drawing.Size(61, 22);
            this.editMenuItem.Text = "編集(&E)";
            // 
            // editMenuItem_undo
            // 
            this.editMenuItem_undo.Image = ((System.Drawing.Image)(resources.GetObject("editMenuItem_undo.Image")));
            this.editMenuItem_undo.Name = "editMenuItem_undo";
            this.editMenuItem_undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.editMenuItem_undo.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_undo.Text = "元に戻す";
            this.editMenuItem_undo.Click += new System.EventHandler(this.editMenuItem_undo_Click);
            // 
            // editMenuItem_redo
            // 
            this.editMenuItem_redo.Image = ((System.Drawing.Image)(resources.GetObject("editMenuItem_redo.Image")));
            this.editMenuItem_redo.Name = "editMenuItem_redo";
            this.editMenuItem_redo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.editMenuItem_redo.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_redo.Text = "やり直し";
            this.editMenuItem_redo.Click += new System.EventHandler(this.editMenuItem_redo_Click);
            // 
            // editMenuItem_copy
            // 
            this.editMenuItem_copy.Image = ((System.Drawing.Image)(resources.GetObject("editMenuItem_copy.Image")));
            this.editMenuItem_copy.Name = "editMenuItem_copy";
            this.editMenuItem_copy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.editMenuItem_copy.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_copy.Text = "コピー(&C)";
            this.editMenuItem_copy.Click += new System.EventHandler(this.editMenuItem_copy_Click);
            // 
            // editMenuItem_paste
            // 
            this.editMenuItem_paste.Image = ((System.Drawing.Image)(resources.GetObject("editMenuItem_paste.Image")));
            this.editMenuItem_paste.Name = "editMenuItem_paste";
            this.editMenuItem_paste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.editMenuItem_paste.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_paste.Text = "貼り付け(&P)";
            this.editMenuItem_paste.Click += new System.EventHandler(this.editMenuItem_paste_Click);
            // 
            // editMenuItem_paste_add
            // 
            this.editMenuItem_paste_add.Name = "editMenuItem_paste_add";
            this.editMenuItem_paste_add.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Insert)));
            this.editMenuItem_paste_add.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_paste_add.Text = "挿入して貼り付け(&L)";
            this.editMenuItem_paste_add.Click += new System.EventHandler(this.editMenuItem_paste_add_Click);
            // 
            // ToolStripSeparator6
            // 
            this.ToolStripSeparator6.Name = "ToolStripSeparator6";
            this.ToolStripSeparator6.Size = new System.Drawing.Size(238, 6);
            // 
            // editMenuItem_block_delete
            // 
            this.editMenuItem_block_delete.Name = "editMenuItem_block_delete";
            this.editMenuItem_block_delete.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_block_delete.Click += new System.EventHandler(this.editMenuItem_block_delete_Click);
            // 
            // ToolStripSeparator7
            // 
            this.ToolStripSeparator7.Name = "ToolStripSeparator7";
            this.ToolStripSeparator7.Size = new System.Drawing.Size(238, 6);
            // 
            // editMenuItem_userBlock_regist
            // 
            this.editMenuItem_userBlock_regist.Name = "editMenuItem_userBlock_regist";
            this.editMenuItem_userBlock_regist.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_userBlock_regist.Click += new System.EventHandler(this.editMenuItem_userBlock_regist_Click);
            // 
            // ToolStripSeparator8
            // 
            this.ToolStripSeparator8.Name = "ToolStripSeparator8";
            this.ToolStripSeparator8.Size = new System.Drawing.Size(238, 6);
            // 
            // editMenuItem_userLib_regist
            // 
            this.editMenuItem_userLib_regist.Name = "editMenuItem_userLib_regist";
            this.editMenuItem_userLib_regist.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_userLib_regist.Click += new System.EventHandler(this.editMenuItem_userLib_regist_Click);
            // 
            // editMenuItem_userLib_delete
            // 
            this.editMenuItem_userLib_delete.Name = "editMenuItem_userLib_delete";
            this.editMenuItem_userLib_delete.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_userLib_delete.Click += new System.EventHandler(this.editMenuItem_userLib_delete_Click);
            // 
            // toolStripSeparator_Comment
            // 
            this.toolStripSeparator_Comment.Name = "toolStripSeparator_Comment";
            this.toolStripSeparator_Comment.Size = new System.Drawing.Size(238, 6);
            // 
            // editMenuItem_commentCreate
            // 
            this.editMenuItem_commentCreate.Image = ((System.Drawing.Image)(resources.GetObject("editMenuItem_commentCreate.Image")));
            this.editMenuItem_commentCreate.Name = "editMenuItem_commentCreate";
            this.editMenuItem_commentCreate.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.editMenuItem_commentCreate.Size = new System.Drawing.Size(241, 22);
            this.editMenuItem_commentCreate.Click += new System.EventHandler(this.editMenuItem_commentCreate_Click);
            // 
            // onlineMenuItem
            // 
            this.onlineMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineMenuItem_StartIO_Setting,
            this.toolStripSeparator11,
            this.onlineMenuItem_Unit_Write,
            this.onlineMenuItem_Unit_Write_Flash,
            this.onlineMenuItem_Unit_Read,
            this.onlineMenuItem_Uinit_Verify,
            this.toolStripSeparator5,
            this.onlineMenuItem_Uinit_Resuest,
            this.toolStripSeparator14,
            this.onlineMenuItem_Monitor,
            this.toolStripSeparator15,
            this.onlineMenuItem_Watch});
            this.onlineMenuItem.Name = "onlineMenuItem";
            this.onlineMenuItem.Size = new System.Drawing.Size(99, 22);
            this.onlineMenuItem.Text = "オンライン(&O)";
            // 
            // onlineMenuItem_StartIO_Setting
            // 
            this.onlineMenuItem_StartIO_Setting.Name = "onlineMenuItem_StartIO_Setting";
            this.onlineMenuItem_StartIO_Setting.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_StartIO_Setting.Text = "先頭I/O番号設定";
            this.onlineMenuItem_StartIO_Setting.Click += new System.EventHandler(this.onlineMenuItem_StartIO_Setting_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(281, 6);
            // 
            // onlineMenuItem_Unit_Write
            // 
            this.onlineMenuItem_Unit_Write.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_Unit_Write.Image")));
            this.onlineMenuItem_Unit_Write.Name = "onlineMenuItem_Unit_Write";
            this.onlineMenuItem_Unit_Write.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Unit_Write.Text = "ユニット書込み(H/Wロジック)";
            this.onlineMenuItem_Unit_Write.Click += new System.EventHandler(this.onlineMenuItem_Unit_Write_Click);
            // 
            // onlineMenuItem_Unit_Write_Flash
            // 
            this.onlineMenuItem_Unit_Write_Flash.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_Unit_Write_Flash.Image")));
            this.onlineMenuItem_Unit_Write_Flash.Name = "onlineMenuItem_Unit_Write_Flash";
            this.onlineMenuItem_Unit_Write_Flash.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Unit_Write_Flash.Text = "ユニット書込み(Flash+H/Wロジック)";
            this.onlineMenuItem_Unit_Write_Flash.Click += new System.EventHandler(this.onlineMenuItem_Unit_Write_Flash_Click);
            // 
            // onlineMenuItem_Unit_Read
            // 
            this.onlineMenuItem_Unit_Read.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_Unit_Read.Image")));
            this.onlineMenuItem_Unit_Read.Name = "onlineMenuItem_Unit_Read";
            this.onlineMenuItem_Unit_Read.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Unit_Read.Text = "ユニット読出し";
            this.onlineMenuItem_Unit_Read.Click += new System.EventHandler(this.onlineMenuItem_Unit_Read_Click);
            // 
            // onlineMenuItem_Uinit_Verify
            // 
            this.onlineMenuItem_Uinit_Verify.Name = "onlineMenuItem_Uinit_Verify";
            this.onlineMenuItem_Uinit_Verify.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Uinit_Verify.Text = "ユニット照合";
            this.onlineMenuItem_Uinit_Verify.Click += new System.EventHandler(this.onlineMenuItem_Uinit_Verify_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(281, 6);
            // 
            // onlineMenuItem_Uinit_Resuest
            // 
            this.onlineMenuItem_Uinit_Resuest.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineMenuItem_UnitStart,
            this.onlineMenuItem_UnitEnd});
            this.onlineMenuItem_Uinit_Resuest.Name = "onlineMenuItem_Uinit_Resuest";
            this.onlineMenuItem_Uinit_Resuest.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Uinit_Resuest.Text = "ユニット動作";
            // 
            // onlineMenuItem_UnitStart
            // 
            this.onlineMenuItem_UnitStart.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_UnitStart.Image")));
            this.onlineMenuItem_UnitStart.Name = "onlineMenuItem_UnitStart";
            this.onlineMenuItem_UnitStart.Size = new System.Drawing.Size(185, 22);
            this.onlineMenuItem_UnitStart.Text = "開始";
            this.onlineMenuItem_UnitStart.Click += new System.EventHandler(this.onlineMenuItem_UnitStart_Click);
            // 
            // onlineMenuItem_UnitEnd
            // 
            this.onlineMenuItem_UnitEnd.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_UnitEnd.Image")));
            this.onlineMenuItem_UnitEnd.Name = "onlineMenuItem_UnitEnd";
            this.onlineMenuItem_UnitEnd.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.Alt)); ;
            this.onlineMenuItem_UnitEnd.ShortcutKeyDisplayString = global::FlexUnitTool.Properties.Resources.MenuOnlineUnitReqStopShortcutKey;
            this.onlineMenuItem_UnitEnd.Size =new System.Drawing.Size(185, 22);
            this.onlineMenuItem_UnitEnd.Text = "停止";
            this.onlineMenuItem_UnitEnd.Click += new System.EventHandler(this.onlineMenuItem_UnitStop_Click);
            // 
            // onlineMenuItem_Monitor
            // 
            this.onlineMenuItem_Monitor.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.onlineMenuItem_MonitorStartAllWindow,
            this.onlineMenuItem_MonitorFinishAllWindow,
            this.onlineMenuItem_MonitorStart,
            this.onlineMenuItem_MonitorStop,
            this.onlineMenuItem_MonitorFinish});
            this.onlineMenuItem_Monitor.Name = "onlineMenuItem_Monitor";
            this.onlineMenuItem_Monitor.Size = new System.Drawing.Size(284, 22);
            this.onlineMenuItem_Monitor.Text = "モニタ";
            // 
            // onlineMenuItem_MonitorStart
            // 
            this.onlineMenuItem_MonitorStart.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_MonitorStart.Image")));
            this.onlineMenuItem_MonitorStart.Name = "onlineMenuItem_MonitorStart";
            this.onlineMenuItem_MonitorStart.Size = new System.Drawing.Size(184, 22);
            this.onlineMenuItem_MonitorStart.Text = "モニタ開始";
            this.onlineMenuItem_MonitorStart.Click += new System.EventHandler(this.onlineMenuItem_MonitorStart_Click);
            // 
            // onlineMenuItem_MonitorStop
            // 
            this.onlineMenuItem_MonitorStop.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_MonitorStop.Image")));
            this.onlineMenuItem_MonitorStop.Name = "onlineMenuItem_MonitorStop";
            this.onlineMenuItem_MonitorStop.Size = new System.Drawing.Size(184, 22);
            this.onlineMenuItem_MonitorStop.Text = "モニタ停止";
            this.onlineMenuItem_MonitorStop.Click += new System.EventHandler(this.onlineMenuItem_MonitorStop_Click);
            // 
            // onlineMenuItem_MonitorFinish
            // 
            this.onlineMenuItem_MonitorFinish.Image = ((System.Drawing.Image)(resources.GetObject("onlineMenuItem_MonitorFinish.Image")));
            this.onlineMenuItem_MonitorFinish.Name = "onlineMenuItem_MonitorFinish";
            this.onlineMenuItem_MonitorFinish.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Alt))); ;
            this.onlineMenuItem_MonitorFinish.Size = new System.Drawing.Size(184, 22);
            this.onlineMenuItem_MonitorFinish.Text = "モニタ終了";
            this.onlineMenuItem_MonitorFinish.Click += new System.EventHandler(this.onlineMenuItem_MonitorFinish_Click);
            // 
            // debugMenuItem
            // 
            this.debugMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.debugMenuItem_SimulationSet,
            this.debugMenuItem_LogicAnalyzer,
            this.debugMenuItem_SeqLogging});
            this.debugMenuItem.Name = "debugMenuItem";
            this.debugMenuItem.Size = new System.Drawing.Size(87, 22);
            this.debugMenuItem.Text = "デバッグ(&D)";
            // 
            // debugMenuItem_SimulationSet
            // 
            this.debugMenuItem_SimulationSet.Image = ((System.Drawing.Image)(resources.GetObject("debugMenuItem_SimulationSet.Image")));
            this.debugMenuItem_SimulationSet.Name = "debugMenuItem_SimulationSet";
            this.debugMenuItem_SimulationSet.Size = new System.Drawing.Size(196, 22);
            this.debugMenuItem_SimulationSet.Text = "シミュレーション設定";
            this.debugMenuItem_SimulationSet.Click += new System.EventHandler(this.debugMenuItem_SimulationSet_Click);
            // 
            // debugMenuItem_LogicAnalyzer
            // 
            this.debugMenuItem_LogicAnalyzer.Image = ((System.Drawing.Image)(resources.GetObject("debugMenuItem_LogicAnalyzer.Image")));
            this.debugMenuItem_LogicAnalyzer.Name = "debugMenuItem_LogicAnalyzer";
            this.debugMenuItem_LogicAnalyzer.Size = new System.Drawing.Size(196, 22);
            this.debugMenuItem_LogicAnalyzer.Text = "ロジックアナライザ";
            this.debugMenuItem_LogicAnalyzer.Click += new System.EventHandler(this.debugMenuItem_LogicAnalyzer_Click);
            // 
            // debugMenuItem_SeqLogging
            // 
            this.debugMenuItem_SeqLogging.Name = "debugMenuItem_SeqLogging";
            this.debugMenuItem_SeqLogging.Size = new System.Drawing.Size(196, 22);
            this.debugMenuItem_SeqLogging.Text = "連続ロギング(&C)...";
            this.debugMenuItem_SeqLogging.Click += new System.EventHandler(this.debugMenuItem_SeqLogging_Click);
            // 
            // windowMenuItem
            // 
            this.windowMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.windowMenuItem_AllWindowClose,
            this.windowMenuItem_DefaultLayout,
            new System.Windows.Forms.ToolStripSeparator(),
            this.windowMenuItem_Floating,
            this.windowMenuItem_Docking});
            this.windowMenuItem.Name = "windowMenuItem";
            this.windowMenuItem.Size = new System.Drawing.Size(99, 22);
            this.windowMenuItem.Text = "ウィンドウ(&W)";
            this.windowMenuItem.DropDownOpening += new System.EventHandler(this.windowMenuItem_Window_DropDownOpening);
            // 
            // windowMenuItem_AllWindowClose
            // 
            this.windowMenuItem_AllWindowClose.Name = "dispMenuItem_AllWindowClose";
            this.windowMenuItem_AllWindowClose.Size = new System.Drawing.Size(292, 22);
            this.windowMenuItem_AllWindowClose.Text = "すべてのワークウィンドウを閉じる(&L)";
            this.windowMenuItem_AllWindowClose.Click += new System.EventHandler(this.windowMenuItem_AllWindowClose_Click);
            // 
            // windowMenuItem_DefaultLayout
            // 
            this.windowMenuItem_DefaultLayout.Name = "windowMenuItem_DefaultLayout";
            this.windowMenuItem_DefaultLayout.Size = new System.Drawing.Size(292, 22);
            this.windowMenuItem_DefaultLayout.Text = "ウィンドウレイアウトを初期状態に戻す(&R)";
            this.windowMenuItem_DefaultLayout.Click += new System.EventHandler(this.windowMenuItem_DefaultLayout_Click);
            // 
            // windowMenuItem_Floating
            // 
            this.windowMenuItem_Floating.Name = "windowMenuItem_Floating";
            this.windowMenuItem_Floating.Size = new System.Drawing.Size(292, 22);
            this.windowMenuItem_Floating.Text = "フローティング(&F)";
            this.windowMenuItem_Floating.Click += new System.EventHandler(this.windowMenuItem_Floating_Click);
            // 
            // windowMenuItem_Docking
            // 
            this.windowMenuItem_Docking.Name = "windowMenuItem_Docking";
            this.windowMenuItem_Docking.Size = new System.Drawing.Size(292, 22);
            this.windowMenuItem_Docking.Text = "ドッキング(&K)";
            this.windowMenuItem_Docking.Click += new System.EventHandler(this.windowMenuItem_Docking_Click);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuItem_Tool_Help,
            this.helpMenuItem_UnitHelp,
            this.helpMenuItem_VersionInfo});
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Size = new System.Drawing.Size(75, 22);
            this.helpMenuItem.Text = "ヘルプ(&H)";
            // 
            // helpMenuItem_Tool_Help
            // 
            this.helpMenuItem_Tool_Help.Name = "helpMenuItem_Tool_Help";
            this.helpMenuItem_Tool_Help.Size = new System.Drawing.Size(330, 22);
            this.helpMenuItem_Tool_Help.Text = "ツールヘルプ";
            this.helpMenuItem_Tool_Help.Click += new System.EventHandler(this.helpMenuItem_toolhelp_Click);
            // 
            // helpMenuItem_UnitHelp
            // 
            this.helpMenuItem_UnitHelp.Image = ((System.Drawing.Image)(resources.GetObject("helpMenuItem_UnitHelp.Image")));
            this.helpMenuItem_UnitHelp.Name = "helpMenuItem_UnitHelp";
            this.helpMenuItem_UnitHelp.Size = new System.Drawing.Size(330, 22);
            this.helpMenuItem_UnitHelp.Text = global::FlexUnitTool.Properties.Resources.MenuHelpUnitHelp;
            this.helpMenuItem_UnitHelp.Click += new System.EventHandler(this.helpMenuItem_unithelp_Click);
            // 
            // helpMenuItem_VersionInfo
            // 
            this.helpMenuItem_VersionInfo.Name = "helpMenuItem_VersionInfo";
            this.helpMenuItem_VersionInfo.Size = new System.Drawing.Size(330, 22);
            this.helpMenuItem_VersionInfo.Text = global::FlexUnitTool.Properties.Resources.MenuHelpVersionInfo;
            this.helpMenuItem_VersionInfo.Click += new System.EventHandler(this.helpMenuItem_version_Click);
            // 
            // ComboBox_ScalingComboBox
            // 
            this.ComboBox_ScalingComboBox.Items.AddRange(new object[] {
            "150%",
            "100%",
            "75%",
            "50%"});
            this.ComboBox_ScalingComboBox.Location = new System.Drawing.Point(625, 3);
            this.ComboBox_ScalingComboBox.Name = "ComboBox_ScalingComboBox";
            this.ComboBox_ScalingComboBox.Size = new System.Drawing.Size(80, 20);
            this.ComboBox_ScalingComboBox.TabIndex = 1;
            this.ComboBox_ScalingComboBox.Text = "100%";
            this.ToolTip_ScalingComboBox.SetToolTip(this.ComboBox_ScalingComboBox,global::FlexUnitTool.Properties.Resources.ToolMenuZoom);
            this.ComboBox_ScalingComboBox.DropDownClosed += new System.EventHandler(this.ComboBoxScalingComboBox_DropDownClosed);
            this.ComboBox_ScalingComboBox.TextChanged += new System.EventHandler(this.ComboBoxScalingComboBox_TextChange);
            this.ComboBox_ScalingComboBox.Enter += new System.EventHandler(this.ComboBoxScalingComboBox_Enter);
            this.ComboBox_ScalingComboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBoxScalingComboBox_KeyDown);
            this.ComboBox_ScalingComboBox.LostFocus += new System.EventHandler(this.ComboBoxScalingComboBox_LostFocus);
            this.ComboBox_ScalingComboBox.MouseActivate += new System.ComponentModel.CancelEventHandler(this.ComboBox_ScalingComboBox_MouseActivate);

            // 
            // ToolTip_ScalingComboBox
            // 
            this.ToolTip_ScalingComboBox.ShowAlways = true;
            // 
            // c1Command_ZoomIn
            // 
            this.c1Command_ZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_ZoomIn.Image")));
            this.c1Command_ZoomIn.Name = "c1Command_ZoomIn";
            this.c1Command_ZoomIn.ShortcutText = "";
            this.c1Command_ZoomIn.Text = "拡大";
            this.c1Command_ZoomIn.ToolTipText = FlexUnitTool.Properties.Resources.ToolMenuExpansion;
            this.c1Command_ZoomIn.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_ZoomIn);
            // 
            // c1Command_ZoomOut
            // 
            this.c1Command_ZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_ZoomOut.Image")));
            this.c1Command_ZoomOut.Name = "c1Command_ZoomOut";
            this.c1Command_ZoomOut.ShortcutText = "";
            this.c1Command_ZoomOut.Text = "縮小";
            this.c1Command_ZoomOut.ToolTipText = FlexUnitTool.Properties.Resources.ToolMenuReduction;
            this.c1Command_ZoomOut.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_ZoomOut);
            // 
            // c1_ToorBar_ZoomIn
            // 
            this.c1_ToorBar_ZoomIn.Command = this.c1Command_ZoomIn;
            this.c1_ToorBar_ZoomIn.Delimiter = true;
            this.c1_ToorBar_ZoomIn.SortOrder = 20;
            // 
            // c1_ToorBar_ZoomOut
            // 
            this.c1_ToorBar_ZoomOut.Command = this.c1Command_ZoomOut;
            this.c1_ToorBar_ZoomOut.SortOrder = 21;
            // 
            // flowLayoutPanel
            // 
            this.flowLayoutPanel.AutoSize = true;
            this.flowLayoutPanel.Controls.Add(this.c1ToolBar1);
            this.flowLayoutPanel.Controls.Add(this.ComboBox_ScalingComboBox);
            this.flowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel.Name = "flowLayoutPanel";
            this.flowLayoutPanel.Size = new System.Drawing.Size(708, 100);
            this.flowLayoutPanel.TabIndex = 0;
            this.flowLayoutPanel.WrapContents = false;
            // 
            // c1ToolBar1
            // 
            this.c1ToolBar1.ButtonLookEnforceHorz = true;
            this.c1ToolBar1.ButtonLookEnforceVert = true;
            this.c1ToolBar1.ButtonLookHorz = C1.Win.C1Command.ButtonLookFlags.Image;
            this.c1ToolBar1.ButtonLookVert = C1.Win.C1Command.ButtonLookFlags.Image;
            this.c1ToolBar1.ButtonWidth = 28;
            this.c1ToolBar1.CommandHolder = this.c1CommandHolder1;
            this.c1ToolBar1.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1_ToorBar_New,
            this.c1_ToorBar_Open,
            this.c1_ToorBar_Save,
            this.c1_ToorBar_Print,
            this.c1_ToorBar_Undo,
            this.c1_ToorBar_Redo,
            this.c1_ToorBar_Copy,
            this.c1_ToorBar_Paste,
            this.c1_ToorBar_CreateComment,
            this.c1_ToorBar_UnitWrite_HW,
            this.c1_ToorBar_UnitWriteFlash,
            this.c1_ToorBar_UnitRead,
            this.c1_ToorBar_UnitStart,
            this.c1_ToorBar_UnitStop,
            this.c1_ToorBar_MonitorStart,
            this.c1_ToorBar_MonitorStop,
            this.c1_ToorBar_MonitorFinish,
            this.c1_ToorBar_Simuration,
            this.c1CommandLink1,
            this.c1_ToorBar_UnitHelp,
            this.c1_ToorBar_ZoomIn,
            this.c1_ToorBar_ZoomOut});
            this.c1ToolBar1.Location = new System.Drawing.Point(3, 3);
            this.c1ToolBar1.MinButtonSize = 26;
            this.c1ToolBar1.Movable = false;
            this.c1ToolBar1.Name = "c1ToolBar1";
            this.c1ToolBar1.Size = new System.Drawing.Size(616, 26);
            this.c1ToolBar1.Text = "c1ToolBar1";
            this.c1ToolBar1.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
            // 
            // c1CommandHolder1
            // 
            this.c1CommandHolder1.Commands.Add(this.c1Command_Redo);
            this.c1CommandHolder1.Commands.Add(this.c1Command2);
            this.c1CommandHolder1.Commands.Add(this.c1Command3);
            this.c1CommandHolder1.Commands.Add(this.c1Command_CreateProject);
            this.c1CommandHolder1.Commands.Add(this.c1Command4);
            this.c1CommandHolder1.Commands.Add(this.c1Command_NewProject);
            this.c1CommandHolder1.Commands.Add(this.c1Command5);
            this.c1CommandHolder1.Commands.Add(this.c1Command6);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Open);
            this.c1CommandHolder1.Commands.Add(this.c1Command_SaveAs);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Save);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Compare);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Security);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Undo);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Copy);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Paste);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitWrite_HW);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitWrite_FlashHw);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitRead);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitStart);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitStop);
            this.c1CommandHolder1.Commands.Add(this.c1Command_MonitorStart);
            this.c1CommandHolder1.Commands.Add(this.c1Command_MonitorStop);
            this.c1CommandHolder1.Commands.Add(this.c1Command_MonitorFinish);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Simuration);
            this.c1CommandHolder1.Commands.Add(this.c1Command1);
            this.c1CommandHolder1.Commands.Add(this.c1Command_RegistLibrary);
            this.c1CommandHolder1.Commands.Add(this.c1Command_DeleteLibrary);
            this.c1CommandHolder1.Commands.Add(this.c1Command_ZoomIn);
            this.c1CommandHolder1.Commands.Add(this.c1Command_ZoomOut);
            this.c1CommandHolder1.Commands.Add(this.c1Command_Print);
            this.c1CommandHolder1.Commands.Add(this.c1Command_CreateComment);
            this.c1CommandHolder1.Commands.Add(this.c1Command_LogicAnalyzer);
            this.c1CommandHolder1.Commands.Add(this.c1Command_UnitHelp);
            this.c1CommandHolder1.Owner = this;
            this.c1CommandHolder1.VisualStyle = C1.Win.C1Command.VisualStyle.System;
            // 
            // c1Command_Redo
            // 
            this.c1Command_Redo.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Redo.Icon")));
            this.c1Command_Redo.Name = "c1Command_Redo";
            this.c1Command_Redo.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Redo.Text = "やり直し";
            this.c1Command_Redo.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Redo);
            // 
            // c1Command2
            // 
            this.c1Command2.Name = "c1Command2";
            this.c1Command2.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command2.Text = "新規コマンド";
            // 
            // c1Command3
            // 
            this.c1Command3.Name = "c1Command3";
            this.c1Command3.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command3.Text = "新規コマンド";
            // 
            // c1Command_CreateProject
            // 
            this.c1Command_CreateProject.Name = "c1Command_CreateProject";
            this.c1Command_CreateProject.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            // 
            // c1Command4
            // 
            this.c1Command4.Image = ((System.Drawing.Image)(resources.GetObject("c1Command4.Image")));
            this.c1Command4.Name = "c1Command4";
            this.c1Command4.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command4.Text = "新規作成(&N)";
            // 
            // c1Command_NewProject
            // 
            this.c1Command_NewProject.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_NewProject.Image")));
            this.c1Command_NewProject.Name = "c1Command_NewProject";
            this.c1Command_NewProject.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_NewProject.Text = "新規作成(&N)";
            this.c1Command_NewProject.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_NewProject);
            // 
            // c1Command5
            // 
            this.c1Command5.Image = ((System.Drawing.Image)(resources.GetObject("c1Command5.Image")));
            this.c1Command5.Name = "c1Command5";
            this.c1Command5.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command5.Text = "開く(&O)";
            // 
            // c1Command6
            // 
            this.c1Command6.Name = "c1Command6";
            this.c1Command6.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command6.Text = "新規コマンド";
            // 
            // c1Command_Open
            // 
            this.c1Command_Open.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_Open.Image")));
            this.c1Command_Open.Name = "c1Command_Open";
            this.c1Command_Open.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Open.Text = "開く(&O)";
            this.c1Command_Open.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Open);
            // 
            // c1Command_SaveAs
            // 
            this.c1Command_SaveAs.Name = "c1Command_SaveAs";
            this.c1Command_SaveAs.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            // 
            // c1Command_Save
            // 
            this.c1Command_Save.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_Save.Image")));
            this.c1Command_Save.Name = "c1Command_Save";
            this.c1Command_Save.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Save.Text = "上書き保存(&S)";
            this.c1Command_Save.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Save);
            // 
            // c1Command_Compare
            // 
            this.c1Command_Compare.Name = "c1Command_Compare";
            this.c1Command_Compare.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            // 
            // c1Command_Security
            // 
            this.c1Command_Security.CommandLinks.AddRange(new C1.Win.C1Command.C1CommandLink[] {
            this.c1CommandLink6});
            this.c1Command_Security.HideNonRecentLinks = false;
            this.c1Command_Security.Name = "c1Command_Security";
            this.c1Command_Security.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Security.ShowToolTips = true;
            this.c1Command_Security.Text = "新規コマンド";
            this.c1Command_Security.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
            // 
            // c1CommandLink6
            // 
            this.c1CommandLink6.Text = "新規コマンド";
            // 
            // c1Command_Undo
            // 
            this.c1Command_Undo.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Undo.Icon")));
            this.c1Command_Undo.Name = "c1Command_Undo";
            this.c1Command_Undo.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Undo.Text = "元に戻す(&U)";
            this.c1Command_Undo.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Undo);
            // 
            // c1Command_Copy
            // 
            this.c1Command_Copy.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Copy.Icon")));
            this.c1Command_Copy.Name = "c1Command_Copy";
            this.c1Command_Copy.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Copy.Text = "コピー(&C)";
            this.c1Command_Copy.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Copy);
            // 
            // c1Command_Paste
            // 
            this.c1Command_Paste.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Paste.Icon")));
            this.c1Command_Paste.Name = "c1Command_Paste";
            this.c1Command_Paste.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Paste.Text = "貼り付け(&P)";
            this.c1Command_Paste.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Paste);
            // 
            // c1Command_UnitWrite_HW
            // 
            this.c1Command_UnitWrite_HW.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitWrite_HW.Icon")));
            this.c1Command_UnitWrite_HW.Name = "c1Command_UnitWrite_HW";
            this.c1Command_UnitWrite_HW.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_UnitWrite_HW.Text = "ユニット書込み(H/Wロジック)";
            this.c1Command_UnitWrite_HW.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitWrite_HW);
            // 
            // c1Command_UnitWrite_FlashHw
            // 
            this.c1Command_UnitWrite_FlashHw.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitWrite_FlashHw.Icon")));
            this.c1Command_UnitWrite_FlashHw.Name = "c1Command_UnitWrite_FlashHw";
            this.c1Command_UnitWrite_FlashHw.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_UnitWrite_FlashHw.Text = "ユニット書込み(Flash+H/Wロジック)";
            this.c1Command_UnitWrite_FlashHw.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitWrite_FlashHW);
            // 
            // c1Command_UnitRead
            // 
            this.c1Command_UnitRead.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitRead.Icon")));
            this.c1Command_UnitRead.Name = "c1Command_UnitRead";
            this.c1Command_UnitRead.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_UnitRead.Text = "ユニット読出し";
            this.c1Command_UnitRead.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitRead);
            // 
            // c1Command_UnitStart
            // 
            this.c1Command_UnitStart.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitStart.Icon")));
            this.c1Command_UnitStart.Name = "c1Command_UnitStart";
            this.c1Command_UnitStart.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_UnitStart.Text = "ユニット動作開始";
            this.c1Command_UnitStart.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitStart);
            // 
            // c1Command_UnitStop
            // 
            this.c1Command_UnitStop.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitStop.Icon")));
            this.c1Command_UnitStop.Name = "c1Command_UnitStop";
            this.c1Command_UnitStop.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_UnitStop.Text = "ユニット動作停止";
            this.c1Command_UnitStop.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitStop);
            // 
            // c1Command_MonitorStart
            // 
            this.c1Command_MonitorStart.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_MonitorStart.Icon")));
            this.c1Command_MonitorStart.Name = "c1Command_MonitorStart";
            this.c1Command_MonitorStart.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_MonitorStart.Text = "モニタ開始";
            this.c1Command_MonitorStart.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_MonitorStart);
            // 
            // c1Command_MonitorStop
            // 
            this.c1Command_MonitorStop.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_MonitorStop.Icon")));
            this.c1Command_MonitorStop.Name = "c1Command_MonitorStop";
            this.c1Command_MonitorStop.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_MonitorStop.Text = "モニタ停止";
            this.c1Command_MonitorStop.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_MonitorStop);
            // 
            // c1Command_MonitorFinish
            // 
            this.c1Command_MonitorFinish.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_MonitorFinish.Icon")));
            this.c1Command_MonitorFinish.Name = "c1Command_MonitorFinish";
            this.c1Command_MonitorFinish.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_MonitorFinish.Text = "モニタ終了";
            this.c1Command_MonitorFinish.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_MonitorFinish);
            // 
            // c1Command_Simuration
            // 
            this.c1Command_Simuration.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Simuration.Icon")));
            this.c1Command_Simuration.Name = "c1Command_Simuration";
            this.c1Command_Simuration.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Simuration.Text = "シミュレーション";
            this.c1Command_Simuration.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Simuration);
            // 
            // c1Command_UnitHelp
            // 
            this.c1Command_UnitHelp.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_UnitHelp.Icon")));
            this.c1Command_UnitHelp.Name = "c1Command_UnitHelp";
            this.c1Command_UnitHelp.Text = "ヘルプ";
            this.c1Command_UnitHelp.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_UnitHelp);
            // 
            // c1Command1
            // 
            this.c1Command1.Name = "c1Command1";
            this.c1Command1.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command1.Text = "新規コマンド";
            // 
            // c1Command_RegistLibrary
            // 
            this.c1Command_RegistLibrary.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_RegistLibrary.Image")));
            this.c1Command_RegistLibrary.Name = "c1Command_RegistLibrary";
            this.c1Command_RegistLibrary.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_RegistLibrary.Text = "ライブラリ登録(&E)";
            this.c1Command_RegistLibrary.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_NewProject);
            // 
            // c1Command_DeleteLibrary
            // 
            this.c1Command_DeleteLibrary.Image = ((System.Drawing.Image)(resources.GetObject("c1Command_DeleteLibrary.Image")));
            this.c1Command_DeleteLibrary.Name = "c1Command_DeleteLibrary";
            this.c1Command_DeleteLibrary.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_DeleteLibrary.Text = "ライブラリ削除(&D)";
            this.c1Command_DeleteLibrary.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_NewProject);
            // 
            // c1Command_Print
            // 
            this.c1Command_Print.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_Print.Icon")));
            this.c1Command_Print.Name = "c1Command_Print";
            this.c1Command_Print.ShortcutText = FlexUnitTool.Properties.Resources.ComboBoxMaxDropDownItems;
            this.c1Command_Print.Text = "印刷";
            this.c1Command_Print.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_Print);
            // 
            // c1Command_CreateComment
            // 
            this.c1Command_CreateComment.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_CreateComment.Icon")));
            this.c1Command_CreateComment.Name = "c1Command_CreateComment";
            this.c1Command_CreateComment.ShortcutText = "";
            this.c1Command_CreateComment.Text = "コメント挿入";
            this.c1Command_CreateComment.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_CreateComment);
            // 
            // c1Command_LogicAnalyzer
            // 
            this.c1Command_LogicAnalyzer.Icon = ((System.Drawing.Icon)(resources.GetObject("c1Command_LogicAnalyzer.Icon")));
            this.c1Command_LogicAnalyzer.Name = "c1Command_LogicAnalyzer";
            this.c1Command_LogicAnalyzer.ShortcutText = "";
            this.c1Command_LogicAnalyzer.Text = "ロジックアナライザ";
            this.c1Command_LogicAnalyzer.Click += new C1.Win.C1Command.ClickEventHandler(this.C1_LogicAnalyzer);
            // 
            // c1_ToorBar_New
            // 
            this.c1_ToorBar_New.Command = this.c1Command_NewProject;
            // 
            // c1_ToorBar_Open
            // 
            this.c1_ToorBar_Open.Command = this.c1Command_Open;
            this.c1_ToorBar_Open.SortOrder = 1;
            // 
            // c1_ToorBar_Save
            // 
            this.c1_ToorBar_Save.Command = this.c1Command_Save;
            this.c1_ToorBar_Save.SortOrder = 2;
            // 
            // c1_ToorBar_Print
            // 
            this.c1_ToorBar_Print.Command = this.c1Command_Print;
            this.c1_ToorBar_Print.SortOrder = 3;
            // 
            // c1_ToorBar_Undo
            // 
            this.c1_ToorBar_Undo.Command = this.c1Command_Undo;
            this.c1_ToorBar_Undo.Delimiter = true;
            this.c1_ToorBar_Undo.SortOrder = 4;
            // 
            // c1_ToorBar_Redo
            // 
            this.c1_ToorBar_Redo.Command = this.c1Command_Redo;
            this.c1_ToorBar_Redo.SortOrder = 5;
            // 
            // c1_ToorBar_Copy
            // 
            this.c1_ToorBar_Copy.Command = this.c1Command_Copy;
            this.c1_ToorBar_Copy.Delimiter = true;
            this.c1_ToorBar_Copy.SortOrder = 6;
            // 
            // c1_ToorBar_Paste
            // 
            this.c1_ToorBar_Paste.Command = this.c1Command_Paste;
            this.c1_ToorBar_Paste.SortOrder = 7;
            // 
            // c1_ToorBar_CreateComment
            // 
            this.c1_ToorBar_CreateComment.Command = this.c1Command_CreateComment;
            this.c1_ToorBar_CreateComment.SortOrder = 8;
            // 
            // c1_ToorBar_UnitWrite_HW
            // 
            this.c1_ToorBar_UnitWrite_HW.Command = this.c1Command_UnitWrite_HW;
            this.c1_ToorBar_UnitWrite_HW.Delimiter = true;
            this.c1_ToorBar_UnitWrite_HW.SortOrder = 9;
            // 
            // c1_ToorBar_UnitWriteFlash
            // 
            this.c1_ToorBar_UnitWriteFlash.Command = this.c1Command_UnitWrite_FlashHw;
            this.c1_ToorBar_UnitWriteFlash.SortOrder = 10;
            // 
            // c1_ToorBar_UnitRead
            // 
            this.c1_ToorBar_UnitRead.Command = this.c1Command_UnitRead;
            this.c1_ToorBar_UnitRead.SortOrder = 11;
            this.c1_ToorBar_UnitRead.Text = "ユニット読出し(フラッシュROM)";
            // 
            // c1_ToorBar_UnitStart
            // 
            this.c1_ToorBar_UnitStart.Command = this.c1Command_UnitStart;
            this.c1_ToorBar_UnitStart.Delimiter = true;
            this.c1_ToorBar_UnitStart.SortOrder = 12;
            // 
            // c1_ToorBar_UnitStop
            // 
            this.c1_ToorBar_UnitStop.Command = this.c1Command_UnitStop;
            this.c1_ToorBar_UnitStop.SortOrder = 13;
            // 
            // c1_ToorBar_MonitorStart
            // 
            this.c1_ToorBar_MonitorStart.Command = this.c1Command_MonitorStart;
            this.c1_ToorBar_MonitorStart.Delimiter = true;
            this.c1_ToorBar_MonitorStart.SortOrder = 14;
            // 
            // c1_ToorBar_MonitorStop
            // 
            this.c1_ToorBar_MonitorStop.Command = this.c1Command_MonitorStop;
            this.c1_ToorBar_MonitorStop.SortOrder = 15;
            // 
            // c1_ToorBar_MonitorFinish
            // 
            this.c1_ToorBar_MonitorFinish.Command = this.c1Command_MonitorFinish;
            this.c1_ToorBar_MonitorFinish.SortOrder = 16;
            // 
            // c1_ToorBar_Simuration
            // 
            this.c1_ToorBar_Simuration.Command = this.c1Command_Simuration;
            this.c1_ToorBar_Simuration.Delimiter = true;
            this.c1_ToorBar_Simuration.SortOrder = 17;
            // 
            // c1CommandLink1
            // 
            this.c1CommandLink1.Command = this.c1Command_LogicAnalyzer;
            this.c1CommandLink1.SortOrder = 18;
            // 
            // dispMenuItem_Tool_ChgLang
            // 
            this.dispMenuItem_Tool_ChgLang.Name = "dispMenuItem_Tool_ChgLang";
            this.dispMenuItem_Tool_ChgLang.Size = new System.Drawing.Size(173, 22);
            this.dispMenuItem_Tool_ChgLang.Text = "ツール言語切替え";
            // 
            // c1CommandDock1
            // 
            this.c1CommandDock1.AllowFloat = false;
            this.c1CommandDock1.AutoDockBottom = false;
            this.c1CommandDock1.AutoDockLeft = false;
            this.c1CommandDock1.AutoDockRight = false;
            this.c1CommandDock1.AutoDockTop = false;
            this.c1CommandDock1.AutoSize = false;
            this.c1CommandDock1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1CommandDock1.Controls.Add(this.flowLayoutPanel);
            this.c1CommandDock1.Id = 9;
            this.c1CommandDock1.Location = new System.Drawing.Point(0, 26);
            this.c1CommandDock1.Name = "c1CommandDock1";
            this.c1CommandDock1.Size = new System.Drawing.Size(784, 30);
            // 
            // c1_ToolBar_LogicAnalyzer
            // 
            this.c1_ToolBar_LogicAnalyzer.Command = this.c1Command_LogicAnalyzer;
            this.c1_ToolBar_LogicAnalyzer.Delimiter = true;
            this.c1_ToolBar_LogicAnalyzer.SortOrder = 20;
            // 
            // c1_ToorBar_UnitHelp
            // 
            this.c1_ToorBar_UnitHelp.Command = this.c1Command_UnitHelp;
            this.c1_ToorBar_UnitHelp.Delimiter = true;
            this.c1_ToorBar_UnitHelp.SortOrder = 19;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 535);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 27);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(635, 22);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(134, 22);
            this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dockingArea
            // 
            this.dockingArea.Theme = new FlexUnitTool.CustomTheme();
            this.dockingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockingArea.Name = "DockPanel";
            this.dockingArea.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockingArea.ShowAutoHideContentOnHover = true;
            this.dockingArea.ActiveContentChanged += new System.EventHandler(this.dockingArea_ActiveContentChanged);

            // 
            // navigationWinBase
            // 
            this.navigationWinBase.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.navigationWinBase.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.navigationWinBase.HideOnClose = true;
            this.navigationWinBase.Controls.Add(navigationTreeViewUC1);
            this.navigationWinBase.Location = new System.Drawing.Point(1, 1);
            this.navigationWinBase.Name = "navigationWinBase";
            this.navigationWinBase.Size = new System.Drawing.Size(240, 475);
            this.navigationWinBase.TabIndex = 0;
            this.navigationWinBase.Text = "ナビゲーション";
            this.navigationWinBase.AllowDrop = true;
            this.navigationWinBase.DragEnter += new System.Windows.Forms.DragEventHandler(this.navigationWinBase_DragEnter);
            this.navigationWinBase.DragDrop += new System.Windows.Forms.DragEventHandler(this.navigationWinBase_DragDrop);
            // 
            // unitWinBase
            // 
            this.unitWinBase.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.unitWinBase.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.unitWinBase.HideOnClose = true;
            this.unitWinBase.Controls.Add(this.c1DockingTab2);
            this.unitWinBase.Name = "unitWinBase";
            this.unitWinBase.Text = "部品選択";
            // 
            // c1DockingTab2
            // 
            this.c1DockingTab2.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.c1DockingTab2.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.c1DockingTab2.TabAreaBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.c1DockingTab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab2.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.c1DockingTab2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage2);
            this.c1DockingTab2.Controls.Add(this.c1DockingTabPage5);
            this.c1DockingTab2.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab2.Name = "c1DockingTab2";
            this.c1DockingTab2.ShowCaption = false;
            this.c1DockingTab2.Size = new System.Drawing.Size(251, 241);
            this.c1DockingTab2.TabIndex = 0;
            this.c1DockingTab2.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.c1DockingTab2.TabsSpacing = 0;
            this.c1DockingTab2.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.c1DockingTab2.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
            // 
            // c1DockingTabPage2
            //
            this.c1DockingTabPage2.CaptionVisible = true;
            this.c1DockingTabPage2.Controls.Add(this.unitsTreeViewUC1);
            this.c1DockingTabPage2.Location = new System.Drawing.Point(4, 1);
            this.c1DockingTabPage2.Name = "c1DockingTabPage2";
            this.c1DockingTabPage2.Size = new System.Drawing.Size(246, 214);
            this.c1DockingTabPage2.TabIndex = 0;
            this.c1DockingTabPage2.Text = "部品一覧";
            this.c1DockingTabPage2.GotFocus += new System.EventHandler(this.c1DockingTabPage2_GotFocus);
            // 
            // c1DockingTabPage5
            // 
            this.c1DockingTabPage5.CaptionVisible = true;
            this.c1DockingTabPage5.Controls.Add(this.userLibraryViewUC);
            this.c1DockingTabPage5.Location = new System.Drawing.Point(4, 1);
            this.c1DockingTabPage5.Name = "c1DockingTabPage5";
            this.c1DockingTabPage5.Size = new System.Drawing.Size(246, 214);
            this.c1DockingTabPage5.TabIndex = 0;
            this.c1DockingTabPage5.Text = "ライブラリ";
            this.c1DockingTabPage5.GotFocus += new System.EventHandler(this.c1DockingTabPage5_GotFocus);
            // 
            // imageMapWinBase
            // 
            this.imageMapWinBase.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.imageMapWinBase.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.imageMapWinBase.HideOnClose = true;
            this.imageMapWinBase.Controls.Add(imageMapUC);
            this.imageMapWinBase.Location = new System.Drawing.Point(4, 4);
            this.imageMapWinBase.Name = "imageMapWinBase";
            this.imageMapWinBase.Size = new System.Drawing.Size(246, 231);
            this.imageMapWinBase.TabIndex = 0;
            this.imageMapWinBase.Text = "マップ表示";
            // 
            // workWinBase
            // 
            this.workWinBase.Controls.Add(this.c1DockingTab3);
            this.workWinBase.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.workWinBase.Name = "workWinBase";
            // 
            // c1DockingTab3
            //
            this.c1DockingTab3.CanCloseTabs = true;
            this.c1DockingTab3.CanMoveTabs = true;
            this.c1DockingTab3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1DockingTab3.ShowTabList = true;
            this.c1DockingTab3.TabAreaBackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.c1DockingTab3.Location = new System.Drawing.Point(0, 0);
            this.c1DockingTab3.Name = "c1DockingTab3";
            this.c1DockingTab3.SelectedIndex = 1;
            this.c1DockingTab3.ShowToolTips = true;
            this.c1DockingTab3.Size = new System.Drawing.Size(284, 477);
            this.c1DockingTab3.TabIndex = 0;
            this.c1DockingTab3.TabSizeMode = C1.Win.C1Command.TabSizeModeEnum.Fit;
            this.c1DockingTab3.TabsSpacing = 0;
            this.c1DockingTab3.TabStyle = C1.Win.C1Command.TabStyleEnum.Rounded;
            this.c1DockingTab3.VisualStyleBase = C1.Win.C1Command.VisualStyle.System;
            this.c1DockingTab3.SelectedIndexChanging += new C1.Win.C1Command.SelectedIndexChangingEventHandler(this.c1DockingTab3_SelectedIndexChanging);
            this.c1DockingTab3.SelectedIndexChanged += new System.EventHandler(this.c1DockingTab3_SelectedIndexChanged);
            this.c1DockingTab3.TabPageClosing += new C1.Win.C1Command.TabPageCancelEventHandler(this.c1DockingTab3_TabPageClosing);
            this.c1DockingTab3.TabPageClosed += new C1.Win.C1Command.TabPageEventHandler(this.c1DockingTab3_TabPageClosed);
            this.c1DockingTab3.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.c1DockingTab3_ControlAdded);
            this.c1DockingTab3.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.c1DockingTab3_ControlRemoved);
            this.c1DockingTab3.Click += new System.EventHandler(this.c1DockingTab3_Click);
            this.c1DockingTab3.DoubleClick += new System.EventHandler(this.c1DockingTab3_DoubleClick);
            this.c1DockingTab3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.c1DockingTab3_MouseDown);
            this.c1DockingTab3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.c1DockingTab3_MouseMove);
            this.c1DockingTab3.MouseUp += new System.Windows.Forms.MouseEventHandler(this.c1DockingTab3_MouseUp);
            // 
            // contextMenuStrip1
            //
            this.TabPageContextMenuStrip.Name = "contextMenuStrip1";
            this.TabPageContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            this.TabPageContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dockContextMenuItem_Floating,
            this.dockContextMenuItem_Docking,
            this.dockContextMenuItem_Separator1,
            this.dockContextMenuItem_Move,
            this.dockContextMenuItem_Resize,
            this.dockContextMenuItem_Separator2,
            this.dockContextMenuItem_WindowClose,
            this.dockContextMenuItem_Separator3,
            this.dockContextMenuItem_RightWindowClose,
            this.dockContextMenuItem_LeftWindowClose,
            this.dockContextMenuItem_Separator4,
            this.dockContextMenuItem_OtherWindowClose,
            this.dockContextMenuItem_AllWindowClose});
            this.TabPageContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.TabPageContextMenuStrip_Opening);
            // 
            // dockContextMenuItem_Floating
            // 
            this.dockContextMenuItem_Floating.Name = "floatingToolStripMenuItem";
            this.dockContextMenuItem_Floating.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_Floating.Text = "フローティング(&F)";
            this.dockContextMenuItem_Floating.Click += new System.EventHandler(this.dockContextMenuItem_Floating_Click);
            // 
            // dockContextMenuItem_Docking
            // 
            this.dockContextMenuItem_Docking.Name = "dockingToolStripMenuItem";
            this.dockContextMenuItem_Docking.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_Docking.Text = "ドッキング(&K)";
            this.dockContextMenuItem_Docking.Click += new System.EventHandler(this.dockContextMenuItem_Docking_Click);
            // 
            // dockContextMenuItem_Separator1
            // 
            this.dockContextMenuItem_Separator1.Name = "dockContextMenuItem_Separator1";
            this.dockContextMenuItem_Separator1.Size = new System.Drawing.Size(205, 6);
            // 
            // dockContextMenuItem_Move
            // 
            this.dockContextMenuItem_Move.Name = "dockContextMenuItem_Move";
            this.dockContextMenuItem_Move.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_Move.Text = "移動(&M)";
            this.dockContextMenuItem_Move.Click += new System.EventHandler(this.dockContextMenuItem_Move_Click);
            // 
            // dockContextMenuItem_Resize
            // 
            this.dockContextMenuItem_Resize.Name = "dockContextMenuItem_Resize";
            this.dockContextMenuItem_Resize.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_Resize.Text = "サイズ変更(&S)";
            this.dockContextMenuItem_Resize.Click += new System.EventHandler(this.dockContextMenuItem_Resize_Click);
            // 
            // dockContextMenuItem_Separator2
            // 
            this.dockContextMenuItem_Separator2.Name = "dockContextMenuItem_Separator2";
            this.dockContextMenuItem_Separator2.Size = new System.Drawing.Size(205, 6);
            // 
            // dockContextMenuItem_WindowClose
            // 
            this.dockContextMenuItem_WindowClose.Name = "dockContextMenuItem_WindowClose";
            this.dockContextMenuItem_WindowClose.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_WindowClose.Text = "このウィンドウを閉じる(&C)";
            this.dockContextMenuItem_WindowClose.Click += new System.EventHandler(this.dockContextMenuItem_WindowClose_Click);
            // 
            // dockContextMenuItem_Separator3
            // 
            this.dockContextMenuItem_Separator3.Name = "dockContextMenuItem_Separator3";
            this.dockContextMenuItem_Separator3.Size = new System.Drawing.Size(205, 6);
            // 
            // dockContextMenuItem_RightWindowClose
            // 
            this.dockContextMenuItem_RightWindowClose.Name = "dockContextMenuItem_RightWindowClose";
            this.dockContextMenuItem_RightWindowClose.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_RightWindowClose.Text = "このウィンドウから右を閉じる(&R)";
            this.dockContextMenuItem_RightWindowClose.Click += new System.EventHandler(this.dockContextMenuItem_RightWindowClose_Click);
            // 
            // dockContextMenuItem_LeftWindowClose
            // 
            this.dockContextMenuItem_LeftWindowClose.Name = "dockContextMenuItem_LeftWindowClose";
            this.dockContextMenuItem_LeftWindowClose.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_LeftWindowClose.Text = "このウィンドウから左を閉じる(&L)";
            this.dockContextMenuItem_LeftWindowClose.Click += new System.EventHandler(this.dockContextMenuItem_LeftWindowClose_Click);
            // 
            // dockContextMenuItem_Separator4
            // 
            this.dockContextMenuItem_Separator4.Name = "dockContextMenuItem_Separator4";
            this.dockContextMenuItem_Separator4.Size = new System.Drawing.Size(205, 6);
            // 
            // dockContextMenuItem_OtherWindowClose
            // 
            this.dockContextMenuItem_OtherWindowClose.Name = "dockContextMenuItem_OtherWindowClose";
            this.dockContextMenuItem_OtherWindowClose.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_OtherWindowClose.Text = "このウィンドウ以外をすべて閉じる(&O)";
            this.dockContextMenuItem_OtherWindowClose.Click += new System.EventHandler(this.dockContextMenuItem_OtherWindowClose_Click);
            // 
            // dockContextMenuItem_AllWindowClose
            // 
            this.dockContextMenuItem_AllWindowClose.Name = "dockContextMenuItem_AllWindowClose";
            this.dockContextMenuItem_AllWindowClose.Size = new System.Drawing.Size(208, 22);
            this.dockContextMenuItem_AllWindowClose.Text = "すべてのワークウィンドウを閉じる(&A)";
            this.dockContextMenuItem_AllWindowClose.Click += new System.EventHandler(this.dockContextMenuItem_AllWindowClose_Click);
            // 
            // floatingIcon
            // 
            this.floatingIcon = ((System.Drawing.Icon)(resources.GetObject("Floating.Icon")));
            // 
            // unitsTreeViewUC1
            // 
            this.unitsTreeViewUC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.unitsTreeViewUC1.Location = new System.Drawing.Point(0, 19);
            this.unitsTreeViewUC1.Name = "unitsTreeViewUC1";
            this.unitsTreeViewUC1.ParentMainForm = null;
            this.unitsTreeViewUC1.Size = new System.Drawing.Size(246, 195);
            this.unitsTreeViewUC1.TabIndex = 0;
            // 
            // userLibraryViewUC
            // 
            this.userLibraryViewUC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userLibraryViewUC.Location = new System.Drawing.Point(0, 19);
            this.userLibraryViewUC.Name = "userLibraryViewUC";
            this.userLibraryViewUC.ParentMainForm = null;
            this.userLibraryViewUC.Size = new System.Drawing.Size(246, 195);
            this.userLibraryViewUC.TabIndex = 0;
            // 
            // imageMapUC
            // 
            this.imageMapUC.BackColor = System.Drawing.SystemColors.Control;
            this.imageMapUC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageMapUC.Location = new System.Drawing.Point(0, 19);
            this.imageMapUC.MapSupendFlg = false;
            this.imageMapUC.Name = "imageMapUC";
            this.imageMapUC.Size = new System.Drawing.Size(246, 212);
            this.imageMapUC.TabIndex = 0;
            // 
            // navigationTreeViewUC1
            // 
            this.navigationTreeViewUC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.navigationTreeViewUC1.Location = new System.Drawing.Point(0, 19);
            this.navigationTreeViewUC1.Name = "navigationTreeViewUC1";
            this.navigationTreeViewUC1.ParentMainForm = null;
            this.navigationTreeViewUC1.Size = new System.Drawing.Size(240, 456);
            this.navigationTreeViewUC1.TabIndex = 14;

            //
            // watchDockContent1
            //
            this.watchDockContent1.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.watchDockContent1.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.watchDockContent1.HideOnClose = true;
            this.watchDockContent1.Controls.Add(watchWindowUC1);
            this.watchDockContent1.Name = "watchDockContent1";
            this.watchDockContent1.Text = "ウォッチ1";
            this.watchDockContent1.DockStateChanged += new System.EventHandler(this.WatchDockContent_DockStateChanged);
            //
            // watchDockContent2
            //
            this.watchDockContent2.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.watchDockContent2.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.watchDockContent2.HideOnClose = true;
            this.watchDockContent2.Controls.Add(watchWindowUC2);
            this.watchDockContent2.Name = "watchDockContent2";
            this.watchDockContent2.Text = "ウォッチ2";
            this.watchDockContent2.DockStateChanged += new System.EventHandler(this.WatchDockContent_DockStateChanged);
            //
            // watchDockContent3
            //
            this.watchDockContent3.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.watchDockContent3.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.watchDockContent3.HideOnClose = true;
            this.watchDockContent3.Controls.Add(watchWindowUC3);
            this.watchDockContent3.Name = "watchDockContent3";
            this.watchDockContent3.Text = "ウォッチ3";
            this.watchDockContent3.DockStateChanged += new System.EventHandler(this.WatchDockContent_DockStateChanged);
            //
            // watchDockContent4
            //
            this.watchDockContent4.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
                                                                                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
            this.watchDockContent4.TabPageContextMenuStrip = TabPageContextMenuStrip;
            this.watchDockContent4.HideOnClose = true;
            this.watchDockContent4.Controls.Add(watchWindowUC4);
            this.watchDockContent4.Name = "watchDockContent4";
            this.watchDockContent4.Text = "ウォッチ4";
            this.watchDockContent4.DockStateChanged += new System.EventHandler(this.WatchDockContent_DockStateChanged);
            //
            // watchWindowUC1
            //
            this.watchWindowUC1.Name = "watchWindowUC1";
            this.watchWindowUC1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.watchWindowUC1.AutoScroll = true;
            // 
            // watchWindowUC2
            //
            this.watchWindowUC2.Name = "watchWindowUC2";
            this.watchWindowUC2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.watchWindowUC2.AutoScroll = true;
            // 
            // watchWindowUC3
            //
            this.watchWindowUC3.Name = "watchWindowUC3";
            this.watchWindowUC3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.watchWindowUC3.AutoScroll = true;
            // 
            // watchWindowUC4
            //
            this.watchWindowUC4.Name = "watchWindowUC4";
            this.watchWindowUC4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.watchWindowUC4.AutoScroll = true;
            // 
            // dispMenuItem_Watch1
            // 
            this.dispMenuItem_Watch1.Name = "dispMenuItem_Watch1";
            this.dispMenuItem_Watch1.Size = new System.Drawing.Size(330, 22);
            this.dispMenuItem_Watch1.Text = "ウォッチ1(&1)";
            this.dispMenuItem_Watch1.Click += new System.EventHandler(this.dispMenuItem_Watch1_Click);
            // 
            // dispMenuItem_Watch2
            // 
            this.dispMenuItem_Watch2.Name = "dispMenuItem_Watch2";
            this.dispMenuItem_Watch2.Size = new System.Drawing.Size(330, 22);
            this.dispMenuItem_Watch2.Text = "ウォッチ2(&2)";
            this.dispMenuItem_Watch2.Click += new System.EventHandler(this.dispMenuItem_Watch2_Click);
            // 
            // dispMenuItem_Watch3
            // 
            this.dispMenuItem_Watch3.Name = "dispMenuItem_Watch3";
            this.dispMenuItem_Watch3.Size = new System.Drawing.Size(330, 22);
            this.dispMenuItem_Watch3.Text = "ウォッチ3(&3)";
            this.dispMenuItem_Watch3.Click += new System.EventHandler(this.dispMenuItem_Watch3_Click);
            // 
            // dispMenuItem_Watch4
            // 
            this.dispMenuItem_Watch4.Name = "dispMenuItem_Watch4";
            this.dispMenuItem_Watch4.Size = new System.Drawing.Size(330, 22);
            this.dispMenuItem_Watch4.Text = "ウォッチ4(&4)";
            this.dispMenuItem_Watch4.Click += new System.EventHandler(this.dispMenuItem_Watch4_Click);
            // 
            // onlineMenuItem_Watch
            // 
            this.onlineMenuItem_Watch.Name = "onelineMenuItem_Watch";
            this.onlineMenuItem_Watch.Text = "ウォッチ(&T)";
            this.onlineMenuItem_Watch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] 
            {
                this.onlineMenuItem_Watch_Start,
                this.onlineMenuItem_Watch_Stop,
                this.toolStripSeparator16,
                this.onlineMenuItem_Watch_CoRgt
            });
            this.onlineMenuItem_Watch.DropDownOpening += new System.EventHandler(this.onlineMenuItem_Watch_DropDownOpening);
            // 
            // onlineMenuItem_Watch_Start
            // 
            this.onlineMenuItem_Watch_Start.Name = "onelineMenuItem_Watch_Start";
            this.onlineMenuItem_Watch_Start.Text = "ウォッチ開始(&W)";
            // 
            // onlineMenuItem_Watch_Stop
            // 
            this.onlineMenuItem_Watch_Stop.Name = "onelineMenuItem_Watch_Stop";
            this.onlineMenuItem_Watch_Stop.Text = "ウォッチ停止(&P)";
            this.onlineMenuItem_Watch_Stop.ShortcutKeys = System.Windows.Forms.Keys.None;
            this.onlineMenuItem_Watch_Stop.ShowShortcutKeys = true;
            // 
            // onlineMenuItem_Watch_CoRgt
            // 
            this.onlineMenuItem_Watch_CoRgt.Name = "onelineMenuItem_Watch_CoRgt";
            this.onlineMenuItem_Watch_CoRgt.Text = "ウォッチ項目一括読出し(&H)";
            this.onlineMenuItem_Watch_CoRgt.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[]
            {
                this.onlineMenuItem_Watch_CoRgt_Watch1,
                this.onlineMenuItem_Watch_CoRgt_Watch2,
                this.onlineMenuItem_Watch_CoRgt_Watch3,
                this.onlineMenuItem_Watch_CoRgt_Watch4
            });

            // 
            // onlineMenuItem_Watch_CoRgt_Watch1
            //
            this.onlineMenuItem_Watch_CoRgt_Watch1.Name = "onlineMenuItem_Watch_CoRgt_Watch1";
            this.onlineMenuItem_Watch_CoRgt_Watch1.Text = "ウォッチ1(&1)";
            this.onlineMenuItem_Watch_CoRgt_Watch1.Click += new System.EventHandler(this.onlineMenuItem_Watch_CoRgt_Watch1_Click);
            //
            // onlineMenuItem_Watch_CoRgt_Watch2
            //
            this.onlineMenuItem_Watch_CoRgt_Watch2.Name = "onlineMenuItem_Watch_CoRgt_Watch2";
            this.onlineMenuItem_Watch_CoRgt_Watch2.Text = "ウォッチ2(&2)";
            this.onlineMenuItem_Watch_CoRgt_Watch2.Click += new System.EventHandler(this.onlineMenuItem_Watch_CoRgt_Watch2_Click);
            //
            // onlineMenuItem_Watch_CoRgt_Watch3
            //
            this.onlineMenuItem_Watch_CoRgt_Watch3.Name = "onlineMenuItem_Watch_CoRgt_Watch3";
            this.onlineMenuItem_Watch_CoRgt_Watch3.Text = "ウォッチ3(&3)";
            this.onlineMenuItem_Watch_CoRgt_Watch3.Click += new System.EventHandler(this.onlineMenuItem_Watch_CoRgt_Watch3_Click);
            //
            // onlineMenuItem_Watch_CoRgt_Watch4
            //
            this.onlineMenuItem_Watch_CoRgt_Watch4.Name = "onlineMenuItem_Watch_CoRgt_Watch4";
            this.onlineMenuItem_Watch_CoRgt_Watch4.Text = "ウォッチ4(&4)";
            this.onlineMenuItem_Watch_CoRgt_Watch4.Click += new System.EventHandler(this.onlineMenuItem_Watch_CoRgt_Watch4_Click);
            // 
            // toolStripSeparator14
            //
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(180, 6);
            // 
            // toolStripSeparator15
            //
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(180, 6);
            // 
            // toolStripSeparator16
            //
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(180, 6);
            // 
            // onlineMenuItem_MonitorStartAllWindow
            // 
            this.onlineMenuItem_MonitorStartAllWindow.Name = "onlineMenuItem_MonitorStartAllWindow";
            this.onlineMenuItem_MonitorStartAllWindow.Text = FlexUnitTool.Properties.Resources.MenuOnlineMonitorStartAllWindow;
            this.onlineMenuItem_MonitorStartAllWindow.Click += new System.EventHandler(this.onlineMenuItem_MonitorStartAllWindow_Click);
            // 
            // onlineMenuItem_MonitorFinishAllWindow
            // 
            this.onlineMenuItem_MonitorFinishAllWindow.Name = "onlineMenuItem_MonitorFinishAllWindow";
            this.onlineMenuItem_MonitorFinishAllWindow.Text = FlexUnitTool.Properties.Resources.MenuOnlineMonitorFinishAllWindow;
            this.onlineMenuItem_MonitorFinishAllWindow.Click += new System.EventHandler(this.onlineMenuItem_MonitorFinishAllWindow_Click);
            // 
            // MainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.dockingArea);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.c1CommandDock1);
            this.Controls.Add(this.menuStrip1);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainFrame";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Opacity = 0d;
            this.Activated += new System.EventHandler(this.MainFrame_Activated);
            this.Deactivate += new System.EventHandler(this.MainFrame_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrame_FormClosing);
            this.Load += new System.EventHandler(this.MainFrame_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainFrame_KeyDown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.flowLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandHolder1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1CommandDock1)).EndInit();
            this.c1CommandDock1.ResumeLayout(false);
            this.c1CommandDock1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.dockingArea.ResumeLayout(false);
            this.dockingArea.PerformLayout();
            this.navigationWinBase.ResumeLayout(false);
            this.unitWinBase.ResumeLayout(false);
            this.imageMapWinBase.ResumeLayout(false);
            this.workWinBase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab2)).EndInit();
            this.c1DockingTab2.ResumeLayout(false);
            this.c1DockingTabPage2.ResumeLayout(false);
            this.c1DockingTabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
