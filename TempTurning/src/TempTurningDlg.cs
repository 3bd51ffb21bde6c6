/*
 * Builds and runs the temperature-tuning dialog for one selected module. The constructor loads the
 * culture's string table, adjusts the font, creates the designer controls, fills every caption,
 * menu item and grid header from numbered string IDs, and fixes the chart scroll range. Initialize
 * must run next. It lets the user pick a module through the handler, then reads the module's IO
 * start address, name, channel count and input-range texts. Only after that does it set up both
 * charts, because InitChart reads the channel count and range texts that were just stored.
 * InitChart parses channel 1's range text into the secondary Y-axis limits, tick spacing and label
 * format, records unit and resolution for each channel, and seeds hidden placeholder time series,
 * while Dispose releases the designer container and the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using Mileria.GXW3.Resource.StringTable.Managed;
using Mileria.GXW3.Standard.Managed;
using Mileria.GXW3.Standard.Managed.Globalization;
using Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.UnitToolCommonOperationController;

namespace Mileria.GXW3.Dialog.UnitTool.UnitToolOperation.Managed.UnitToolGroup.TempTurning
{
    /// <summary>
    /// TempTurning Dialog
    /// </summary>
    public partial class TempTurningDlg : System.Windows.Forms.Form
    {
        #region Definition of constant value
        /// <summary>
        /// Temp Turning data set for r60tctrt2tt2
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCTRT2TT2 = 0x60A0;

        /// <summary>
        /// Temp Turning data set for r60tctrt2tt2bw
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCTRT2TT2BW = 0x60A1;

        /// <summary>
        /// Temp Turning data set for r60tcrt4
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCRT4 = 0x60A2;

        /// <summary>
        /// Temp Turning data set for r60tcrt4bw
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCRT4BW = 0x60A3;

        /// <summary>
        /// Temp Turning data set for r60tctrt2tt2(Q-Mode)
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCTRT2TT2_QMODE = 0x60A4;

        /// <summary>
        /// Temp Turning data set for r60tctrt2tt2bw(Q-Mode)
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCTRT2TT2BW_QMODE = 0x60A5;

        /// <summary>
        /// Temp Turning data set for r60tcrt4(Q-Mode)
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCRT4_QMODE = 0x60A6;

        /// <summary>
        /// Temp Turning data set for r60tcrt4bw(Q-Mode)
        /// </summary>
        protected const uint TEMPTURNING_UNITCODE_R60TCRT4BW_QMODE = 0x60A7;

        /// <summary>
        /// ProtTimmer spacing
        /// </summary>
        protected const int TEMPTURNING_PROTTIMER_VAL = 5000;

        /// <summary>
        /// MonitorTimmer spacing
        /// </summary>
        protected const int TEMPTURNING_MONITORTIMER_VAL = 500;

        /// <summary>
        /// It is a formatting string that displays the basic address of the skeleton. 
        /// </summary>
        protected const string IO_UNIT_FORMAT = "{0:X4}:{1}";

        /// <summary>
        /// code format
        /// </summary>
        private const string CODE_FORMAT = "{0:X4}";

        /// <summary>
        /// Seconds　unit conversion value
        /// </summary>
        private const double TEMPTURNING_DATETIME_CONV_VALUE_SECOND = 0.0000115741;

        /// <summary>
        /// Minutes　unit conversion value
        /// </summary>
        private const double TEMPTURNING_DATETIME_CONV_VALUE_MINUTES = 0.0006944445;

        /// <summary>
        /// Hours　unit conversion value
        /// </summary>
        private const double TEMPTURNING_DATETIME_CONV_VALUE_HOUR = 0.0416666667;

        /// <summary>
        /// Maximum input range
        /// </summary>
        protected const ushort TEMPTURNING_CH_MAX = 4;

        /// <summary>
        /// Maximum data retention time
        /// </summary>
        private const int MAX_HISTORY = 10800;

        /// <summary>
        /// Chart legend display size
        /// </summary>
        private const int MARKER_SIZE = 3;

        /// <summary>
        /// Default output file name
        /// </summary>
        protected const string DEFAULT_FILE_STRING = "Output.csv";
        /// <summary>
        /// Alternating entries of display text and file pattern, separated by '|', so the parts
        /// always come in pairs.
        /// </summary>
        protected const string FILTER_FILE_STRING = "CSV ファイル|*.csv;|すべてのファイル (*.*)|*.*";
        protected const string CSV_FILE_TITLE = "LogFile Ver1.0.0.0";
        protected const string CSV_DATETIME = "日時";

        /// <summary>
        /// PROFILE_DATE_TIME_FORMAT Culture
        /// </summary>
        protected const string PROFILE_CULTURE_JA = "ja-JP";
        /// <summary>
        /// These culture names are compared with the string table's culture twice: in the
        /// constructor, where Korean and Traditional Chinese get a smaller font, and in InitChart's
        /// switch, which picks the input-range separator. German and Italian use the English
        /// separator there.
        /// </summary>
        protected const string PROFILE_CULTURE_EN = "en-US";
        protected const string PROFILE_CULTURE_KO = "ko-KR";
        protected const string PROFILE_CULTURE_ZH_CN = "zh-CN";
        protected const string PROFILE_CULTURE_ZH_HANT = "zh-TW";
        protected const string PROFILE_CULTURE_DE = "de-DE";
        protected const string PROFILE_CULTURE_IT = "it-IT";

        /// <summary>
        /// Parse character string　 input range
        /// </summary>
        protected const string PROFILE_ANALYSIS_JA = "～";
        /// <summary>
        /// This separator is four characters long, which is why InitChart sets iWordNum to 4
        /// whenever it picks it. The single-character separators keep iWordNum at its starting
        /// value of 1, so the upper-bound text always starts right after the separator.
        /// </summary>
        protected const string PROFILE_ANALYSIS_EN = " to ";
        protected const string PROFILE_ANALYSIS_KO = "~";
        protected const string PROFILE_ANALYSIS_ZH_CN = "～";    //Simplified Chinese
        protected const string PROFILE_ANALYSIS_ZH_HANT = "～";   //Traditional Chinese

        /// <summary>
        /// Maximum number of data retention.
        /// </summary>
        protected const int MAX_PROT_COUNT = 9216;

        /// <summary>
        /// Date display format
        /// </summary>
        private const string DATE_TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";
     
        #endregion
        #region Instance variable declaration
        /// <summary>
        /// Filer processing utility
        /// </summary>
        private TempTurningHandller m_handller;

        /// <summary>
        /// String table class member
        /// </summary>
        protected StringTable m_stringTable;

        /// <summary>
        /// Unit code
        /// </summary>
        protected uint m_unitCode;

        /// <summary>
        ///If there is the monitoring target servo unit and the present condition check error or the multiple daily protect error. 
        /// </summary>
        protected bool m_commErr;

        /// <summary>
        ///Skeleton (servo unit) name
        /// </summary>
        private string m_szUnitName;

        /// <summary>
        /// Monitoring flag at Initialize method
        /// true:First time from Initialize method,
        /// false:After the second round of monitoring
        /// </summary>
        private bool m_bIs_First_Prot;

        /// <summary>
        /// Monitoring start date and time
        /// </summary>
        private DateTime m_ProtStart_DateTime;

        /// <summary>
        /// Number of input channels
        /// </summary>
        public int m_iCH;

        /// <summary>
        /// Operation mode
        /// </summary>
        public short m_controlMode;

        /// <summary>
        /// Parameter monitoring grid data list
        /// </summary>
        private List<GRID_DATA> m_stMonParamGridDataList;

        /// <summary>
        /// Operation instruction grid data list
        /// </summary>
        private List<GRID_DATA> m_stCtrlOrderGridDataList;

        /// <summary>
        /// Additional information grid data list
        /// </summary>
        private List<GRID_DATA> m_stAppendInfoDataList;

        /// <summary>
        /// Error flag for Add chart series error handling.
        /// true: There is data necessary for Add chart series.
        /// false: Not all data required for Add chart series exists
        /// </summary>
        private bool m_bErrorFlg;

        /// <summary>
        /// Enquiry data for grid left display item
        /// </summary>
        public ENUM_ENG_UNIT m_engUnit_Left;
        /// <summary>
        /// The constructor starts the left side at percent units with zero decimal places.
        /// </summary>
        public ENUM_MIN_INC m_minInc_Left;

        /// <summary>
        /// Query data for right side display items of grid
        /// </summary>
        public ENUM_ENG_UNIT m_engUnit_Right;
        /// <summary>
        /// InitChart sets these from channel 1's range text only. The unit comes from its Celsius
        /// or Fahrenheit suffix, and the resolution becomes one decimal place when its lower bound
        /// contains a period; otherwise the resolution keeps its prior value.
        /// </summary>
        public ENUM_MIN_INC m_minInc_Right;

        /// <summary>
        /// Query data for each channel to be displayed on the right side of grid
        /// </summary>
        public ENUM_ENG_UNIT[] m_engUnit_CHList;
        /// <summary>
        /// These are per-channel counterparts of the right-side values. The constructor allocates
        /// them with TEMPTURNING_CH_MAX (4) slots, and InitChart fills channels 0 to m_iCH − 1. A
        /// channel whose range code matches no text keeps the enum's default value.
        /// </summary>
        public ENUM_MIN_INC[] m_minInc_CHList;

        /// <summary>
        /// Data protect interval(Default value is 5000)
        /// </summary>
        private double m_dProtInterval;

        /// <summary>
        /// Monitor column change flag
        /// true:changed,
        /// false:Not changed
        /// </summary>
        private bool m_bMonChangeFlg;

        /// <summary>
        /// Basic information
        /// </summary>
        private ST_BASIC_INFO m_BasicInfo;

        /// <summary>
        /// Parameter monitoring before resize
        /// </summary>
        private ST_GRIDSIZE_INFO m_MonStatusBeforeSize;

        /// <summary>
        /// Operation instruction before resize
        /// </summary>
        private ST_GRIDSIZE_INFO m_ControlOrderBeforeSize;

        /// <summary>
        /// Form CLOSE final processing judgment flag
        /// </summary>
        private bool m_FormCloseFg;

        /// <summary>
        /// Monitor stop judgment flag
        /// </summary>
        private bool m_bMonitorOffLineFg;

        /// <summary>
        /// Input range information read from the profile
        /// </summary>
        private List<Dictionary<int, Dictionary<int, string>>> m_InputRangeInfo = new List<Dictionary<int, Dictionary<int, string>>>();
        #endregion
        #region Controls
        /// <summary>
        /// This is the designer's container; Dispose releases it only when called with disposing
        /// set to true.
        /// </summary>
        private IContainer components;
        private MenuStrip m_menuStrip_MainMenu;
        private ToolStripMenuItem MenuItem_File;
        private ToolStripMenuItem MenuItem_Open;
        private ToolStripMenuItem MenuItem_Save;
        private ToolStripMenuItem MenuItem_Close;
        private ToolStripMenuItem MenuItem_Setting;
        private ToolStripMenuItem MenuItem_Operation;
        private ToolStripMenuItem MenuItem_ProtStart;
        private ToolStripMenuItem MenuItem_ProtStop;
        private ToolStripMenuItem MenuItem_Option;
        private ToolStripMenuItem MenuItem_Sensor;
        private Timer m_timer_Monitor;
        private Chart m_chart_BufferMemory;
        private ContextMenuStrip m_contextMenuStrip_ForC1FlexGrid;
        private ToolStripMenuItem m_ContextMenuItem_MonRegist;
        private ToolStripMenuItem m_ContextMenuItem_Delete;
        private ToolStripMenuItem m_ContextMenuItem_ColorChange;
        private ToolStripMenuItem MenuItem_MonDlgSetting;
        private ToolStripMenuItem MenuItem_MonRegist;
        private Chart m_chart_IOSignal;
        /// <summary>
        /// The constructor sets Maximum to MAX_HISTORY minus 24 minor-grid intervals of the
        /// buffer-memory chart, then adds LargeChange − 1, because a WinForms scroll bar's Value
        /// can only reach Maximum − LargeChange + 1. For example, with an interval of 5 and a
        /// LargeChange of 10, Maximum becomes 10800 − 120 + 9 = 10689, and Value can reach 10680.
        /// </summary>
        private HScrollBar m_hScrollBar_ForChart;
        private GroupBox m_groupBox_MonStatus;
        private Button m_button_ProtStatus;
        private Label m_label_ProtStatus;
        private Label m_label_TargetUnit;
        private Label m_label_UnitName;
        private Button m_button_ErrorClear;
        private Button m_button_ErrDetailDisp;
        private Label m_label_ErrorCode;
        private SplitContainer m_splitContainer_Left;
        private SplitContainer m_splitContainer_Right;
        private Label m_label_DateTimeDisp;
        private ImageList imageList1;
        private ToolStripMenuItem m_ContextMenuItem_ViewControl;
        private ToolStripMenuItem m_ContextMenuItem_OnView;
        private ToolStripMenuItem m_ContextMenuItem_OffView;
        private Label m_label_AlarmCode;
        private Label m_label_AlarmCode_Summary;
        private Label m_label_ErrorCode_Summary;
        private Label m_label_DateTime;
        private Timer m_timer_Prot;
        private Button m_button_TraceClear;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Both grids are public, and the constructor pairs each one with the split-container panel
        /// that holds it in an ST_GRIDSIZE_INFO.
        /// </summary>
        public C1FlexGrid m_c1FlexGrid_MonStatus;
        public C1FlexGrid m_c1FlexGrid_ControlOrder;
        private Label m_label_Guidance;
        #endregion
        #region Universality constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TempTurningDlg()
        {
            // String table initialization
            m_stringTable = StringTable.CreateStringTable<TempTurningDlg>(this);

            //Font alteration process
            FontSizeAdjustment.ChangeFontName(this, m_stringTable.GetFontName());
            //For Korean or Chinese(Traditional),Font size reduce.
            if(PROFILE_CULTURE_KO == m_stringTable.GetCulture() ||PROFILE_CULTURE_ZH_HANT == m_stringTable.GetCulture()){
                // Korean and Traditional Chinese switch to an 8-point font that keeps the current
                // name, style and character set. This happens before InitializeComponent creates
                // the child controls.
                int nFontSize = 8;
                this.Font = new Font(Font.Name, nFontSize, Font.Style, GraphicsUnit.Point, Font.GdiCharSet, Font.GdiVerticalFont);
            }
            // This creates every control. It must come after the string table is loaded and before
            // the caption assignments below, all of which need the controls to exist.
            InitializeComponent();

            IntelliTextRenderCtrl.ChgTextRender(this.Controls);

            //Drawing initialization drawing
            m_label_TargetUnit.Text = m_stringTable.GetString((GXW3StringID)2000001);
            m_groupBox_MonStatus.Text = m_stringTable.GetString((GXW3StringID)2000002);
            m_label_ErrorCode_Summary.Text = m_stringTable.GetString((GXW3StringID)2000007);
            m_label_AlarmCode_Summary.Text = m_stringTable.GetString((GXW3StringID)2000010);
            // The error-code and alarm-code labels both start with the same text, string 2000033.
            m_label_ErrorCode.Text = m_stringTable.GetString((GXW3StringID)2000033);
            m_label_AlarmCode.Text = m_stringTable.GetString((GXW3StringID)2000033);
            m_button_ErrDetailDisp.Text = m_stringTable.GetString((GXW3StringID)2000008);
            m_button_ErrorClear.Text = m_stringTable.GetString((GXW3StringID)2000009);
            m_label_DateTime.Text = m_stringTable.GetString((GXW3StringID)2000011);
            m_button_TraceClear.Text = m_stringTable.GetString((GXW3StringID)2000037);

            MenuItem_File.Text = m_stringTable.GetString((GXW3StringID)2000019);
            MenuItem_Open.Text = m_stringTable.GetString((GXW3StringID)2000020);
            MenuItem_Save.Text = m_stringTable.GetString((GXW3StringID)2000021);
            MenuItem_Close.Text = m_stringTable.GetString((GXW3StringID)2000022);
            MenuItem_Setting.Text = m_stringTable.GetString((GXW3StringID)2000023);
            MenuItem_MonDlgSetting.Text = m_stringTable.GetString((GXW3StringID)2000024);
            MenuItem_MonRegist.Text = m_stringTable.GetString((GXW3StringID)2000025);
            MenuItem_Operation.Text = m_stringTable.GetString((GXW3StringID)2000026);
            // The start menu item and the monitoring status button, set further below, share
            // string 2000005.
            MenuItem_ProtStart.Text = m_stringTable.GetString((GXW3StringID)2000005);
            MenuItem_ProtStop.Text = m_stringTable.GetString((GXW3StringID)2000006);
            MenuItem_Option.Text = m_stringTable.GetString((GXW3StringID)2000029);
            MenuItem_Sensor.Text = m_stringTable.GetString((GXW3StringID)2000030);

            m_ContextMenuItem_MonRegist.Text = m_stringTable.GetString((GXW3StringID)2000046);
            m_ContextMenuItem_Delete.Text = m_stringTable.GetString((GXW3StringID)2000047);
            m_ContextMenuItem_ColorChange.Text = m_stringTable.GetString((GXW3StringID)2000048);
            m_ContextMenuItem_ViewControl.Text = m_stringTable.GetString((GXW3StringID)2000049);
            m_ContextMenuItem_OnView.Text = m_stringTable.GetString((GXW3StringID)2000050);
            m_ContextMenuItem_OffView.Text = m_stringTable.GetString((GXW3StringID)2000051);
            m_label_Guidance.Text = m_stringTable.GetString((GXW3StringID)2000044);

            // These captions index the designer's columns directly: the monitoring grid needs at
            // least three columns and the control grid at least five.
            m_c1FlexGrid_MonStatus.Cols[0].Caption = m_stringTable.GetString((GXW3StringID)2001034);//Channel
            m_c1FlexGrid_MonStatus.Cols[1].Caption = m_stringTable.GetString((GXW3StringID)2000016);//Unit
            m_c1FlexGrid_MonStatus.Cols[2].Caption = m_stringTable.GetString((GXW3StringID)2001035);//Minimum resolution
            m_c1FlexGrid_ControlOrder.Cols[0].Caption = m_stringTable.GetString((GXW3StringID)2001034);//Channel
            // The four setting headers are one string with the digits 1 to 4 appended, and they
            // are written for four columns whatever m_iCH later turns out to be.
            m_c1FlexGrid_ControlOrder.Cols[1].Caption = m_stringTable.GetString((GXW3StringID)2000018) + "1";//Temperature setting(Picture element)
            m_c1FlexGrid_ControlOrder.Cols[2].Caption = m_stringTable.GetString((GXW3StringID)2000018) + "2";//Temperature setting(Picture element)
            m_c1FlexGrid_ControlOrder.Cols[3].Caption = m_stringTable.GetString((GXW3StringID)2000018) + "3";//Temperature setting(Picture element)
            m_c1FlexGrid_ControlOrder.Cols[4].Caption = m_stringTable.GetString((GXW3StringID)2000018) + "4";//Temperature setting(Picture element)

            //Title of this dialog
            this.Text = m_stringTable.GetString((GXW3StringID)2000000) + "(" + m_stringTable.GetString((GXW3StringID)2000003) + ")";

            m_label_ProtStatus.Text = m_stringTable.GetString((GXW3StringID)2000028);
            // The status button starts out showing the same text as the start menu item.
            m_button_ProtStatus.Text = m_stringTable.GetString((GXW3StringID)2000005);

            // In a .NET custom date format, '/' and ':' are placeholders, so the current culture's
            // date and time separators replace them in this label.
            m_label_DateTimeDisp.Text = DateTime.Now.ToString(DATE_TIME_FORMAT);

            //Data acquisition time (monitoring start time) : Current time (at the time of monitoring start)
            m_ProtStart_DateTime = DateTime.Now;

            // Setting this to true makes InitChart anchor each chart's X axis at
            // m_ProtStart_DateTime, which was captured just above.
            m_bIs_First_Prot = true;

            //Various initialization
            m_stMonParamGridDataList = new List<GRID_DATA>();
            m_stCtrlOrderGridDataList = new List<GRID_DATA>();
            m_stAppendInfoDataList = new List<GRID_DATA>();
            // Each ST_GRIDSIZE_INFO pairs a grid with its split-container panel. It is built after
            // InitializeComponent so that both objects already exist.
            m_MonStatusBeforeSize = new ST_GRIDSIZE_INFO(m_splitContainer_Right.Panel1, m_c1FlexGrid_MonStatus);
            m_ControlOrderBeforeSize = new ST_GRIDSIZE_INFO(m_splitContainer_Right.Panel2, m_c1FlexGrid_ControlOrder);
            m_engUnit_Left = ENUM_ENG_UNIT.ENG_UNIT_PERCENT;
            m_minInc_Left = ENUM_MIN_INC.MIN_INC_ZERO;
            // The interval starts from the 5000 default and is held as a double.
            m_dProtInterval = TEMPTURNING_PROTTIMER_VAL;
            // These arrays always have four slots. InitChart indexes them by channel number up to
            // m_iCH, so a profile that reports more than four channels would raise
            // IndexOutOfRangeException there.
            m_engUnit_CHList = new ENUM_ENG_UNIT[TEMPTURNING_CH_MAX];
            m_minInc_CHList = new ENUM_MIN_INC[TEMPTURNING_CH_MAX];

            //Event registration
            // EventHandler.FlexGrid
            m_c1FlexGrid_MonStatus.SetupEditor += new RowColEventHandler(this.FlexGrid_SetupEditor);
            //Scroll bar maximum value setting
            m_hScrollBar_ForChart.Maximum = MAX_HISTORY - (24 * (int)m_chart_BufferMemory.ChartAreas[0].AxisX.MinorGrid.Interval);
            //LargeChange
            m_hScrollBar_ForChart.Maximum += m_hScrollBar_ForChart.LargeChange - 1;
        }
        #endregion
        #region Public method
        /// <summary>
        /// Initialization
        /// </summary>
        public bool Initialize()
        {
            // The handler exists only once this line has run, which is why Dispose checks it for
            // null.
            m_handller = new TempTurningHandller();
            // The handler's selection dialog is offered the CPUs from UnitDB.GetSupportCpus. A
            // false result ends initialisation before anything else is read, and the caller gets
            // false. After a choice is made, the code is fetched before CreateDB, and the address
            // and name are read after it. ReadProfileData must run before either InitChart call,
            // because InitChart uses m_iCH and m_InputRangeInfo. IO_UNIT_FORMAT shows the address
            // as four hex digits, so address 0x20 with name N displays as "0020:N".
            if (!(m_handller.ShowUnitSelectDlg(UnitDB.GetSupportCpus())))
            {
                return false;
            }

            //Unit code acquisition
            m_unitCode = m_handller.GetProperCode();

            //Generation of DB related to servo unit
            m_handller.CreateDB(m_unitCode);

            //Servo unit IO start address acquisition
            ushort wIoAddress = m_handller.GetStartIO();
            //Skeleton name acquisition
            m_szUnitName = m_handller.GetUnitName();

            //Display of basic address
            m_label_UnitName.Text = String.Format(IO_UNIT_FORMAT, wIoAddress, m_szUnitName);

            //Profile information reading
            m_handller.ReadProfileData(m_szUnitName, ref m_iCH, ref m_InputRangeInfo);

            //Initialize chart(For Buffer memory)
            InitChart(m_chart_BufferMemory, ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR, false);

            //Initialize chart(For Control order)
            InitChart(m_chart_IOSignal,ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_CONTROL_ORDER,false);

            //Read mode operation mode(For lowest resolution)
            if (!(m_handller.GetControlMode(ref m_controlMode)))
            {
                // A failed mode read returns false after both charts are already initialised and
                // the unit label is set, and neither grid is initialised.
                return false;
            }

            //Initialise Temp Turn parameter monitoring grid
            InitMonParamGrid();

            //Initialise Temp Turn operation instruction grid
            InitControlOrderGrid();

            // The fixed 1024 × 728 size is applied only on success, after both grids are filled.
            this.Size = new Size(1024, 728);

            return true;
        }

        /// <summary>
        /// Memory release
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on the explicit disposal path, not when
            // disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            //Deleting the object of filer process
            if (m_handller != null)
            {
                // The handler is released on both paths whenever Initialize has created it; it
                // stays null if Initialize was never called.
                m_handller.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Private method
        #region Chart
        /// <summary>
        /// Chart initialize
        /// </summary>
        private bool InitChart(Chart chart, ENUM_TARGET_GRID_KIND Targetchart, bool bTraceClearReqest)
        {
            // CH's input range(°C or °F)
            short[] usCHInputRange = new short[TEMPTURNING_CH_MAX];
            // Both limits default to 0. If no range text matches channel 1's code, the secondary
            // axis becomes 0 to 0, and every interval computed below is 0.
            double dIMinimumvalue = 0;
            double dIMaximumvalue = 0;
            // The suffix stays empty unless channel 1's upper-bound text contains the Celsius or
            // Fahrenheit string, and only then is it appended to the axis label format.
            string strSuffixInfo = "";//°C or °F
            // This becomes true only when channel 1's lower bound contains a '.', which adds one
            // decimal place to the axis label format.
            bool bIsInclMinNum = false;

            chart.AntiAliasing = AntiAliasingStyles.None;

            //Display start time of horizontal axis(Initial value is the data acquisition start time)
            if (m_bIs_First_Prot)
            {
                // OLE Automation dates count in days, so the 0.125 added below makes the visible
                // window three hours long. That is the same span as MAX_HISTORY's 10800 seconds.
                double dIMinimumYdate = m_ProtStart_DateTime.ToOADate();

                chart.ChartAreas[0].AxisX.Minimum = dIMinimumYdate;

                chart.ChartAreas[0].AxisX.Maximum = dIMinimumYdate + 0.1250000001;

                // The scroll view opens at the left edge, which is the monitoring start time.
                chart.ChartAreas[0].AxisX.ScaleView.Position = dIMinimumYdate;
            }

            // Range parsing runs only for the buffer-memory chart and is skipped on trace-clear
            // requests. On such a call, the Y2 settings from the earlier call are left as they
            // were.
            if ((chart == m_chart_BufferMemory)&&(!bTraceClearReqest))
            {
                //Input range data acquisition
                if (!(m_handller.GetCHInputRange(ref usCHInputRange)))
                {
                    // A failed range read returns false before any placeholder series is added.
                    return false;
                }
                //Acquire character strings that Include input range
                Dictionary<int, string> dicUnitStr = new Dictionary<int, string>();//For temp. units (°C or °F)
                // TryGetValue replaces the empty dictionary created above. If the first entry has
                // no key 0, the variable becomes null and the foreach below throws
                // NullReferenceException; an empty m_InputRangeInfo throws
                // ArgumentOutOfRangeException on [0].
                m_InputRangeInfo[0].TryGetValue(0, out dicUnitStr);
                // For each channel, the loop looks for the channel's range code among the keys of
                // the text table.
                for (int i = 0; i < m_iCH; i++)
                {
                    foreach (KeyValuePair<int, string> kvPair in dicUnitStr)
                    {
                        // Only the first entry whose key equals the channel's code is used,
                        // because both branches at the end break out of the inner loop.
                        if (usCHInputRange[i] == kvPair.Key)
                        {
                            //Analyze input range and set upper and lower limit values for each CH(CH1Only,y axis:Upper and lower limit common)

                            //Character string of segmentation 
                            string strWord1 = "";
                            // iWordNum is the separator's length, so it is the offset from the
                            // separator's start to the first character of the upper bound.
                            int iWordNum = 1;
                            // German, Italian and any unlisted culture all use the English " to "
                            // separator with length 4. Japanese, Korean and both Chinese cultures
                            // use a single character.
                            switch (m_stringTable.GetCulture())
                            {
                                case PROFILE_CULTURE_JA:
                                    strWord1 = PROFILE_ANALYSIS_JA;
                                    break;
                                case PROFILE_CULTURE_EN:
                                    strWord1 = PROFILE_ANALYSIS_EN;
                                    iWordNum = 4;
                                    break;
                                case PROFILE_CULTURE_KO:
                                    strWord1 = PROFILE_ANALYSIS_KO;
                                    break;
                                case PROFILE_CULTURE_ZH_CN:
                                    strWord1 = PROFILE_ANALYSIS_ZH_CN;
                                    break;
                                case PROFILE_CULTURE_ZH_HANT:
                                    strWord1 = PROFILE_ANALYSIS_ZH_HANT;
                                    break;
                                case PROFILE_CULTURE_DE:
                                    strWord1 = PROFILE_ANALYSIS_EN;
                                    iWordNum = 4;
                                    break;
                                case PROFILE_CULTURE_IT:
                                    iWordNum = 4;
                                    strWord1 = PROFILE_ANALYSIS_EN;
                                    break;
                                default:
                                    strWord1 = PROFILE_ANALYSIS_EN;
                                    iWordNum = 4;//length of PROFILE_ANALYSIS_EN
                                    break;
                            }
                            string strInputRange = kvPair.Value;
                            // Only the first '(' and the first ')' count. For example, take the
                            // English text "X (0 to 400)": index1 is 2, index3 is 4 and index2 is
                            // 11, which gives a lower bound of "0" and an upper bound of "400". If
                            // '(', ')' or the separator is missing, IndexOf returns −1 and
                            // Substring throws ArgumentOutOfRangeException.
                            int index1 = strInputRange.IndexOf("(");
                            int index2 = strInputRange.IndexOf(")");
                            int index3 = strInputRange.IndexOf(strWord1);
                            //Data removing
                            string strWord2 = strInputRange.Substring(index1 + 1, index3 - (index1 + 1));
                            string strWord3 = strInputRange.Substring(index3 + iWordNum, index2 - (index3 + iWordNum));

                            //Judge if 3rd word is " °C" or " °F"
                            if (strWord3.Contains(m_stringTable.GetString((GXW3StringID)2000039)))
                            {
                                //" °C"
                                m_engUnit_CHList[i] = ENUM_ENG_UNIT.ENG_UNIT_TEMP_C;
                                // The Celsius branch trims one trailing character and the
                                // Fahrenheit branch trims two. What remains is the text that
                                // double.Parse sees for channel 1.
                                strWord3 = strWord3.Substring(0, strWord3.Length - 1);
                                // Only channel 1 decides the right-side unit and the suffix shown
                                // on the axis labels.
                                if (i == 0)
                                {
                                    m_engUnit_Right = ENUM_ENG_UNIT.ENG_UNIT_TEMP_C;
                                    strSuffixInfo = m_stringTable.GetString((GXW3StringID)2000039);
                                }
                            }
                            else if (strWord3.Contains(m_stringTable.GetString((GXW3StringID)2000040)))
                            {
                                //" °F"
                                m_engUnit_CHList[i] = ENUM_ENG_UNIT.ENG_UNIT_TEMP_F;
                                strWord3 = strWord3.Substring(0, strWord3.Length - 2);
                                if (i == 0)
                                {
                                    m_engUnit_Right = ENUM_ENG_UNIT.ENG_UNIT_TEMP_F;
                                    strSuffixInfo = m_stringTable.GetString((GXW3StringID)2000040);
                                }
                            }

                            //Judge if 1st word includes period
                            if (strWord2.Contains("."))
                            {
                                m_minInc_CHList[i] = ENUM_MIN_INC.MIN_INC_FIRST_PLACE;
                                if (i == 0)
                                {
                                    m_minInc_Right = ENUM_MIN_INC.MIN_INC_FIRST_PLACE;
                                    bIsInclMinNum = true;
                                }
                            }

                            // Channel 1 alone sets the numeric limits. double.Parse throws
                            // FormatException if the trimmed texts are not numbers in the format
                            // given by NumberFormat.DefaultInfo.
                            if (i == 0)
                            {
                                //Analysis of input range CH1 only
                                dIMinimumvalue = double.Parse(strWord2, NumberFormat.DefaultInfo);
                                dIMaximumvalue = double.Parse(strWord3, NumberFormat.DefaultInfo);
                                break;
                            }
                            else
                            {
                                //continue for CH's that not "CH1"
                                break;
                            }
                        }
                    }
                }

                //Input range part valid value(CH1 only to make common upper & lower limit value)
                chart.ChartAreas[0].AxisY2.Minimum = dIMinimumvalue;
                // Both limits come from channel 1 and are shared by every trace drawn on the
                // secondary axis.
                chart.ChartAreas[0].AxisY2.Maximum = dIMaximumvalue;
                //　Minus value
                if (0 > dIMinimumvalue)
                {
                    // With a negative lower bound, the span is |min| + max. For example, −200 to
                    // 1200 gives 1400: labels and major ticks every 140, the major grid every 70,
                    // and minor ticks every 14.
                    chart.ChartAreas[0].AxisY2.LabelStyle.Interval = (Math.Abs(dIMinimumvalue) + dIMaximumvalue) / 10;
                    chart.ChartAreas[0].AxisY2.MajorTickMark.Interval = (Math.Abs(dIMinimumvalue) + dIMaximumvalue) / 10;
                    chart.ChartAreas[0].AxisY2.MajorGrid.Interval = (Math.Abs(dIMinimumvalue) + dIMaximumvalue) / 20;
                    chart.ChartAreas[0].AxisY2.MinorTickMark.Interval = (Math.Abs(dIMinimumvalue) + dIMaximumvalue) / 100;
                }
                else
                {
                    // Otherwise only the maximum is used, even when the minimum is above zero. For
                    // example, 0 to 400 gives labels and major ticks every 40, the grid every 20,
                    // and minor ticks every 4.
                    chart.ChartAreas[0].AxisY2.LabelStyle.Interval = dIMaximumvalue / 10;
                    chart.ChartAreas[0].AxisY2.MajorTickMark.Interval = dIMaximumvalue / 10;
                    chart.ChartAreas[0].AxisY2.MajorGrid.Interval = dIMaximumvalue / 20;
                    chart.ChartAreas[0].AxisY2.MinorTickMark.Interval = dIMaximumvalue / 100;
                }
                //For Scale values display
                string strScaleValStr = "0";
                // This builds a .NET custom numeric format: "0" for whole numbers or "0.0" for one
                // decimal, with the unit suffix appended after the digits of every label.
                if (bIsInclMinNum == true)
                {
                    strScaleValStr += ".0";
                }
                if ("" != strSuffixInfo)
                {
                    strScaleValStr += strSuffixInfo;
                }
                chart.ChartAreas[0].AxisY2.LabelStyle.Format = strScaleValStr;

            }

            // Set x axis shadow
            Series Dummy1 = new Series();
            // A hidden placeholder series with empty points sets the X values as DateTime and
            // fixes the starting time range before any real data exist.
            Dummy1.IsVisibleInLegend = false;
            Dummy1.Name = "DummySeries";
            Dummy1.XAxisType = AxisType.Primary;
            Dummy1.XValueType = ChartValueType.DateTime;
            // On the monitoring chart the placeholder goes on the secondary Y axis as a line; on
            // any other chart it goes on the primary axis as a step line.
            if (Targetchart == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
            {
                Dummy1.YAxisType = AxisType.Secondary;
                Dummy1.ChartType = SeriesChartType.Line;
            }
            else
            {
                Dummy1.YAxisType = AxisType.Primary;
                Dummy1.ChartType = SeriesChartType.StepLine;
            }

            chart.Series.Add(Dummy1);

            DataPoint tmpP1 = new DataPoint();
            DataPoint tmpP2 = new DataPoint();

            //TimeSpan setting
            TimeSpan TimeSpan_1 = new TimeSpan(0, 0, 1);
            // These are points at the start time and one second later. Both are marked empty so
            // nothing is drawn. They go into the chart's first series, which is the placeholder
            // only when the chart held no series before.
            tmpP1.SetValueXY(m_ProtStart_DateTime, 0);
            tmpP1.IsEmpty = true;
            chart.Series[0].Points.Add(tmpP1);

            tmpP2.SetValueXY(m_ProtStart_DateTime + TimeSpan_1, 1);
            tmpP2.IsEmpty = true;
            chart.Series[0].Points.Add(tmpP2);

            // Only the monitoring chart gets a second hidden series, which is bound to the primary
            // Y axis.
            if (Targetchart == ENUM_TARGET_GRID_KIND.TARGET_GRID_KIND_MONITOR)
            {
                // Set x axis shadow
                Series Dummy2 = new Series();
                Dummy2.IsVisibleInLegend = false;
                Dummy2.Name = "DummySeries2";
                Dummy2.XAxisType = AxisType.Primary;
                Dummy2.XValueType = ChartValueType.DateTime;
                Dummy2.YAxisType = AxisType.Primary;
                Dummy2.ChartType = SeriesChartType.Line;

                chart.Series.Add(Dummy2);

                DataPoint tmpP3 = new DataPoint();
                DataPoint tmpP4 = new DataPoint();


                tmpP3.SetValueXY(m_ProtStart_DateTime, 0);
                tmpP3.IsEmpty = true;
                // These empty points are added to the series created just above.
                Dummy2.Points.Add(tmpP3);

                tmpP4.SetValueXY(m_ProtStart_DateTime + TimeSpan_1, 1);
                tmpP4.IsEmpty = true;
                Dummy2.Points.Add(tmpP4);
            }

            // The method also returns true for trace-clear calls and for the control-order chart,
            // where no range is read.
            return true;
        }
        #endregion
        #endregion
    }
}
