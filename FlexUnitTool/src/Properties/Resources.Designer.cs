namespace FlexUnitTool.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FlexUnitTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AbsoluteEncoder {
            get {
                return ResourceManager.GetString("AbsoluteEncoder", resourceCulture);
            }
        }
        
        internal static string AddCounterToWatchErrorMsg {
            get {
                return ResourceManager.GetString("AddCounterToWatchErrorMsg", resourceCulture);
            }
        }
        
        internal static string AddMode {
            get {
                return ResourceManager.GetString("AddMode", resourceCulture);
            }
        }
        
        internal static string AddUp {
            get {
                return ResourceManager.GetString("AddUp", resourceCulture);
            }
        }
        
        internal static string AddValue {
            get {
                return ResourceManager.GetString("AddValue", resourceCulture);
            }
        }
        
        internal static string AFall {
            get {
                return ResourceManager.GetString("AFall", resourceCulture);
            }
        }
        
        internal static string AHigh {
            get {
                return ResourceManager.GetString("AHigh", resourceCulture);
            }
        }
        
        internal static string AllCircuitTitleName {
            get {
                return ResourceManager.GetString("AllCircuitTitleName", resourceCulture);
            }
        }
        
        internal static string ALow {
            get {
                return ResourceManager.GetString("ALow", resourceCulture);
            }
        }
        
        internal static string AND {
            get {
                return ResourceManager.GetString("AND", resourceCulture);
            }
        }
        
        internal static string AppStarupError {
            get {
                return ResourceManager.GetString("AppStarupError", resourceCulture);
            }
        }
        
        internal static string ArgErrorMsg {
            get {
                return ResourceManager.GetString("ArgErrorMsg", resourceCulture);
            }
        }
        
        internal static string ArgNullErrorMsg {
            get {
                return ResourceManager.GetString("ArgNullErrorMsg", resourceCulture);
            }
        }
        
        internal static string ARise {
            get {
                return ResourceManager.GetString("ARise", resourceCulture);
            }
        }
        
        internal static string ArrangeUnitFailedMsg {
            get {
                return ResourceManager.GetString("ArrangeUnitFailedMsg", resourceCulture);
            }
        }
        
        internal static string BFall {
            get {
                return ResourceManager.GetString("BFall", resourceCulture);
            }
        }
        
        internal static string BHigh {
            get {
                return ResourceManager.GetString("BHigh", resourceCulture);
            }
        }
        
        internal static string Bit {
            get {
                return ResourceManager.GetString("Bit", resourceCulture);
            }
        }
        
        internal static string BitUnit {
            get {
                return ResourceManager.GetString("BitUnit", resourceCulture);
            }
        }
        
        internal static string BlockIsDifferent {
            get {
                return ResourceManager.GetString("BlockIsDifferent", resourceCulture);
            }
        }
        
        internal static string BlockIsNullMsg {
            get {
                return ResourceManager.GetString("BlockIsNullMsg", resourceCulture);
            }
        }
        
        internal static string BLow {
            get {
                return ResourceManager.GetString("BLow", resourceCulture);
            }
        }
        
        internal static string BRise {
            get {
                return ResourceManager.GetString("BRise", resourceCulture);
            }
        }
        
        internal static string CamOutput {
            get {
                return ResourceManager.GetString("CamOutput", resourceCulture);
            }
        }
        
        internal static string CamSwitch {
            get {
                return ResourceManager.GetString("CamSwitch", resourceCulture);
            }
        }
        
        internal static string Clock {
            get {
                return ResourceManager.GetString("Clock", resourceCulture);
            }
        }
        
        internal static string Coincidence {
            get {
                return ResourceManager.GetString("Coincidence", resourceCulture);
            }
        }
        
        internal static string ComboBoxMaxDropDownItems {
            get {
                return ResourceManager.GetString("ComboBoxMaxDropDownItems", resourceCulture);
            }
        }
        
        internal static string Compare_Format {
            get {
                return ResourceManager.GetString("Compare_Format", resourceCulture);
            }
        }
        
        internal static string Compare_Input_Operator_ValueA_Format {
            get {
                return ResourceManager.GetString("Compare_Input_Operator_ValueA_Format", resourceCulture);
            }
        }
        
        internal static string Compare_Input_Operator_ValueB_Format {
            get {
                return ResourceManager.GetString("Compare_Input_Operator_ValueB_Format", resourceCulture);
            }
        }
        
        internal static string Compare_Range0 {
            get {
                return ResourceManager.GetString("Compare_Range0", resourceCulture);
            }
        }
        
        internal static string Compare_Range1 {
            get {
                return ResourceManager.GetString("Compare_Range1", resourceCulture);
            }
        }
        
        internal static string CompareModeA {
            get {
                return ResourceManager.GetString("CompareModeA", resourceCulture);
            }
        }
        
        internal static string CompareModeB {
            get {
                return ResourceManager.GetString("CompareModeB", resourceCulture);
            }
        }
        
        internal static string CompareValueA {
            get {
                return ResourceManager.GetString("CompareValueA", resourceCulture);
            }
        }
        
        internal static string CompareValueB {
            get {
                return ResourceManager.GetString("CompareValueB", resourceCulture);
            }
        }
        
        internal static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture);
            }
        }
        
        internal static string CONNECT_LINE_STRING {
            get {
                return ResourceManager.GetString("CONNECT_LINE_STRING", resourceCulture);
            }
        }
        
        internal static string ConnectionData_API_Failed {
            get {
                return ResourceManager.GetString("ConnectionData_API_Failed", resourceCulture);
            }
        }
        
        internal static string Connector {
            get {
                return ResourceManager.GetString("Connector", resourceCulture);
            }
        }
        
        internal static string ContextMenuItem_CommentCopy {
            get {
                return ResourceManager.GetString("ContextMenuItem_CommentCopy", resourceCulture);
            }
        }
        
        internal static string ContextMenuItem_CommentCreate {
            get {
                return ResourceManager.GetString("ContextMenuItem_CommentCreate", resourceCulture);
            }
        }
        
        internal static string ContextMenuItem_CommentPaste {
            get {
                return ResourceManager.GetString("ContextMenuItem_CommentPaste", resourceCulture);
            }
        }
        
        internal static string ContextMenuItem_CommentCut {
            get {
                return ResourceManager.GetString("ContextMenuItem_CommentCut", resourceCulture);
            }
        }
        
        internal static string ContextMenuItem_LineDelete {
            get {
                return ResourceManager.GetString("ContextMenuItem_LineDelete", resourceCulture);
            }
        }
        
        internal static string CountEnable {
            get {
                return ResourceManager.GetString("CountEnable", resourceCulture);
            }
        }
        
        internal static string Counter_16bitSigned {
            get {
                return ResourceManager.GetString("Counter_16bitSigned", resourceCulture);
            }
        }
        
        internal static string Counter_16bitSigned_Format {
            get {
                return ResourceManager.GetString("Counter_16bitSigned_Format", resourceCulture);
            }
        }
        
        internal static string Counter_16bitUnsigned {
            get {
                return ResourceManager.GetString("Counter_16bitUnsigned", resourceCulture);
            }
        }
        
        internal static string Counter_16bitUnsigned_Format {
            get {
                return ResourceManager.GetString("Counter_16bitUnsigned_Format", resourceCulture);
            }
        }
        
        internal static string Counter_32bitSigned {
            get {
                return ResourceManager.GetString("Counter_32bitSigned", resourceCulture);
            }
        }
        
        internal static string Counter_32bitSigned_Format {
            get {
                return ResourceManager.GetString("Counter_32bitSigned_Format", resourceCulture);
            }
        }
        
        internal static string Counter_32bitUnsigned {
            get {
                return ResourceManager.GetString("Counter_32bitUnsigned", resourceCulture);
            }
        }
        
        internal static string Counter_32bitUnsigned_Format {
            get {
                return ResourceManager.GetString("Counter_32bitUnsigned_Format", resourceCulture);
            }
        }
        
        internal static string COUNTER_DETAIL_STRING {
            get {
                return ResourceManager.GetString("COUNTER_DETAIL_STRING", resourceCulture);
            }
        }
        
        internal static string Counter_Format {
            get {
                return ResourceManager.GetString("Counter_Format", resourceCulture);
            }
        }
        
        internal static string CounterSSIConectingMsg {
            get {
                return ResourceManager.GetString("CounterSSIConectingMsg", resourceCulture);
            }
        }
        
        internal static string CounterTimer_16bitSigned_Format {
            get {
                return ResourceManager.GetString("CounterTimer_16bitSigned_Format", resourceCulture);
            }
        }
        
        internal static string CounterTimer_16bitUnsigned_Format {
            get {
                return ResourceManager.GetString("CounterTimer_16bitUnsigned_Format", resourceCulture);
            }
        }
        
        internal static string CounterTimer_32bitSigned_Format {
            get {
                return ResourceManager.GetString("CounterTimer_32bitSigned_Format", resourceCulture);
            }
        }
        
        internal static string CounterTimer_32bitUnsigned_Format {
            get {
                return ResourceManager.GetString("CounterTimer_32bitUnsigned_Format", resourceCulture);
            }
        }
        
        internal static string CounterTimer_Format {
            get {
                return ResourceManager.GetString("CounterTimer_Format", resourceCulture);
            }
        }
        
        internal static string CounterTimerBlock {
            get {
                return ResourceManager.GetString("CounterTimerBlock", resourceCulture);
            }
        }
        
        internal static string CountMode {
            get {
                return ResourceManager.GetString("CountMode", resourceCulture);
            }
        }
        
        internal static string CountValue {
            get {
                return ResourceManager.GetString("CountValue", resourceCulture);
            }
        }
        
        internal static string CsvOpenFileDlgTitle {
            get {
                return ResourceManager.GetString("CsvOpenFileDlgTitle", resourceCulture);
            }
        }
        
        internal static string CsvSaveFileDlgTitle {
            get {
                return ResourceManager.GetString("CsvSaveFileDlgTitle", resourceCulture);
            }
        }
        
        internal static string CsvSaveLoggingDlgTitle {
            get {
                return ResourceManager.GetString("CsvSaveLoggingDlgTitle", resourceCulture);
            }
        }
        
        internal static string CWCCWMinus {
            get {
                return ResourceManager.GetString("CWCCWMinus", resourceCulture);
            }
        }
        
        internal static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        internal static string DataFrameLength {
            get {
                return ResourceManager.GetString("DataFrameLength", resourceCulture);
            }
        }
        
        internal static string DataFrameLengthCheckMsg {
            get {
                return ResourceManager.GetString("DataFrameLengthCheckMsg", resourceCulture);
            }
        }
        
        internal static string DataFrameSetting {
            get {
                return ResourceManager.GetString("DataFrameSetting", resourceCulture);
            }
        }
        
        internal static string DataLength {
            get {
                return ResourceManager.GetString("DataLength", resourceCulture);
            }
        }
        
        internal static string DebugMenuLogicAnalyzer {
            get {
                return ResourceManager.GetString("DebugMenuLogicAnalyzer", resourceCulture);
            }
        }
        
        internal static string DebugMenuSimulation {
            get {
                return ResourceManager.GetString("DebugMenuSimulation", resourceCulture);
            }
        }
        
        internal static string Decimal {
            get {
                return ResourceManager.GetString("Decimal", resourceCulture);
            }
        }
        
        internal static string DefaultNumberExcess {
            get {
                return ResourceManager.GetString("DefaultNumberExcess", resourceCulture);
            }
        }
        
        internal static string DelayTime {
            get {
                return ResourceManager.GetString("DelayTime", resourceCulture);
            }
        }
        
        internal static string DelayTimeUnit {
            get {
                return ResourceManager.GetString("DelayTimeUnit", resourceCulture);
            }
        }
        
        internal static string Detail {
            get {
                return ResourceManager.GetString("Detail", resourceCulture);
            }
        }
        
        internal static string DetectorSelect {
            get {
                return ResourceManager.GetString("DetectorSelect", resourceCulture);
            }
        }
        
        internal static string DetectorSelect_Format {
            get {
                return ResourceManager.GetString("DetectorSelect_Format", resourceCulture);
            }
        }
        
        internal static string Direction {
            get {
                return ResourceManager.GetString("Direction", resourceCulture);
            }
        }
        
        internal static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        internal static string DispMenuCommentDisp {
            get {
                return ResourceManager.GetString("DispMenuCommentDisp", resourceCulture);
            }
        }
        
        internal static string DockButtonClose {
            get {
                return ResourceManager.GetString("DockButtonClose", resourceCulture);
            }
        }
        
        internal static string DockButtonTabList {
            get {
                return ResourceManager.GetString("DockButtonTabList", resourceCulture);
            }
        }
        
        internal static string DockContextMenuAllWindowClose {
            get {
                return ResourceManager.GetString("DockContextMenuAllWindowClose", resourceCulture);
            }
        }
        
        internal static string DockContextMenuDocking {
            get {
                return ResourceManager.GetString("DockContextMenuDocking", resourceCulture);
            }
        }
        
        internal static string DockContextMenuFloating {
            get {
                return ResourceManager.GetString("DockContextMenuFloating", resourceCulture);
            }
        }
        
        internal static string DockContextMenuMove {
            get {
                return ResourceManager.GetString("DockContextMenuMove", resourceCulture);
            }
        }
        
        internal static string DockContextMenuResize {
            get {
                return ResourceManager.GetString("DockContextMenuResize", resourceCulture);
            }
        }
        
        internal static string DockContextMenuWindowClose {
            get {
                return ResourceManager.GetString("DockContextMenuWindowClose", resourceCulture);
            }
        }
        
        internal static string DockContextMenuWindowLeftWindowClose {
            get {
                return ResourceManager.GetString("DockContextMenuWindowLeftWindowClose", resourceCulture);
            }
        }
        
        internal static string DockContextMenuWindowOtherWindowClose {
            get {
                return ResourceManager.GetString("DockContextMenuWindowOtherWindowClose", resourceCulture);
            }
        }
        
        internal static string DockContextMenuWindowRightWindowClose {
            get {
                return ResourceManager.GetString("DockContextMenuWindowRightWindowClose", resourceCulture);
            }
        }
        
        internal static string DockingTabPage1Title {
            get {
                return ResourceManager.GetString("DockingTabPage1Title", resourceCulture);
            }
        }
        
        internal static string Down {
            get {
                return ResourceManager.GetString("Down", resourceCulture);
            }
        }
        
        internal static string DragDrop_IncorrectDataMsg {
            get {
                return ResourceManager.GetString("DragDrop_IncorrectDataMsg", resourceCulture);
            }
        }
        
        internal static string DZClientlib_ConnectionData_Failed {
            get {
                return ResourceManager.GetString("DZClientlib_ConnectionData_Failed", resourceCulture);
            }
        }
        
        internal static string DZClientlib_Failed {
            get {
                return ResourceManager.GetString("DZClientlib_Failed", resourceCulture);
            }
        }
        
        internal static string DZClientlib_FailedMsg {
            get {
                return ResourceManager.GetString("DZClientlib_FailedMsg", resourceCulture);
            }
        }
        
        internal static string DZClientlib_Iinitialize_Failed {
            get {
                return ResourceManager.GetString("DZClientlib_Iinitialize_Failed", resourceCulture);
            }
        }
        
        internal static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        internal static string EnableForcedOutput {
            get {
                return ResourceManager.GetString("EnableForcedOutput", resourceCulture);
            }
        }
        
        internal static string EncoderResolution {
            get {
                return ResourceManager.GetString("EncoderResolution", resourceCulture);
            }
        }
        
        internal static string EncoderResolutionCheckMsg {
            get {
                return ResourceManager.GetString("EncoderResolutionCheckMsg", resourceCulture);
            }
        }
        
        internal static string EncoderType {
            get {
                return ResourceManager.GetString("EncoderType", resourceCulture);
            }
        }
        
        internal static string Equal {
            get {
                return ResourceManager.GetString("Equal", resourceCulture);
            }
        }
        
        internal static string ErrMsgNoGetData {
            get {
                return ResourceManager.GetString("ErrMsgNoGetData", resourceCulture);
            }
        }
        
        internal static string ErrMsgOutOfLength {
            get {
                return ResourceManager.GetString("ErrMsgOutOfLength", resourceCulture);
            }
        }
        
        internal static string ErrorTimeOutputMode {
            get {
                return ResourceManager.GetString("ErrorTimeOutputMode", resourceCulture);
            }
        }
        
        internal static string Even {
            get {
                return ResourceManager.GetString("Even", resourceCulture);
            }
        }
        
        internal static string Event_Format {
            get {
                return ResourceManager.GetString("Event_Format", resourceCulture);
            }
        }
        
        internal static string ExceptionMsg {
            get {
                return ResourceManager.GetString("ExceptionMsg", resourceCulture);
            }
        }
        
        internal static string ExternalTerminalMonitor {
            get {
                return ResourceManager.GetString("ExternalTerminalMonitor", resourceCulture);
            }
        }
        
        internal static string FileOpenNotExistsText {
            get {
                return ResourceManager.GetString("FileOpenNotExistsText", resourceCulture);
            }
        }
        
        internal static string FileOverWriteDlg {
            get {
                return ResourceManager.GetString("FileOverWriteDlg", resourceCulture);
            }
        }
        
        internal static string FilterTime {
            get {
                return ResourceManager.GetString("FilterTime", resourceCulture);
            }
        }
        
        internal static string FilterTimePulseInputMode {
            get {
                return ResourceManager.GetString("FilterTimePulseInputMode", resourceCulture);
            }
        }
        
        internal static string ForcedOutput {
            get {
                return ResourceManager.GetString("ForcedOutput", resourceCulture);
            }
        }
        
        internal static string Forward {
            get {
                return ResourceManager.GetString("Forward", resourceCulture);
            }
        }
        
        internal static string FPGA_ReadConfirmation {
            get {
                return ResourceManager.GetString("FPGA_ReadConfirmation", resourceCulture);
            }
        }
        
        internal static string GeneralInput {
            get {
                return ResourceManager.GetString("GeneralInput", resourceCulture);
            }
        }
        
        internal static string GrayCode {
            get {
                return ResourceManager.GetString("GrayCode", resourceCulture);
            }
        }
        
        internal static string Greater {
            get {
                return ResourceManager.GetString("Greater", resourceCulture);
            }
        }
        
        internal static string GreaterOrEqual {
            get {
                return ResourceManager.GetString("GreaterOrEqual", resourceCulture);
            }
        }
        
        internal static string Half {
            get {
                return ResourceManager.GetString("Half", resourceCulture);
            }
        }
        
        internal static string HelpPdfFolder {
            get {
                return ResourceManager.GetString("HelpPdfFolder", resourceCulture);
            }
        }
        
        internal static string Hexadecimal {
            get {
                return ResourceManager.GetString("Hexadecimal", resourceCulture);
            }
        }
        
        internal static string High {
            get {
                return ResourceManager.GetString("High", resourceCulture);
            }
        }
        
        internal static string ImageMapTitleName {
            get {
                return ResourceManager.GetString("ImageMapTitleName", resourceCulture);
            }
        }
        
        internal static string IN_Format {
            get {
                return ResourceManager.GetString("IN_Format", resourceCulture);
            }
        }
        
        internal static string InitialState {
            get {
                return ResourceManager.GetString("InitialState", resourceCulture);
            }
        }
        
        internal static string InptFileOpenErr {
            get {
                return ResourceManager.GetString("InptFileOpenErr", resourceCulture);
            }
        }
        
        internal static string Input {
            get {
                return ResourceManager.GetString("Input", resourceCulture);
            }
        }
        
        internal static string Input_A {
            get {
                return ResourceManager.GetString("Input_A", resourceCulture);
            }
        }
        
        internal static string Input_B {
            get {
                return ResourceManager.GetString("Input_B", resourceCulture);
            }
        }
        
        internal static string Input_Format {
            get {
                return ResourceManager.GetString("Input_Format", resourceCulture);
            }
        }
        
        internal static string InputDataType {
            get {
                return ResourceManager.GetString("InputDataType", resourceCulture);
            }
        }
        
        internal static string InputEmptyFileNameError {
            get {
                return ResourceManager.GetString("InputEmptyFileNameError", resourceCulture);
            }
        }
        
        internal static string InputFileReadOnlyErr {
            get {
                return ResourceManager.GetString("InputFileReadOnlyErr", resourceCulture);
            }
        }
        
        internal static string InputFileSaveErr {
            get {
                return ResourceManager.GetString("InputFileSaveErr", resourceCulture);
            }
        }
        
        internal static string InputFileSaveErrByInvalidPath {
            get {
                return ResourceManager.GetString("InputFileSaveErrByInvalidPath", resourceCulture);
            }
        }
        
        internal static string InputRangeErr {
            get {
                return ResourceManager.GetString("InputRangeErr", resourceCulture);
            }
        }
        
        internal static string InputSignalEvent {
            get {
                return ResourceManager.GetString("InputSignalEvent", resourceCulture);
            }
        }
        
        internal static string InSSIConectingMsg {
            get {
                return ResourceManager.GetString("InSSIConectingMsg", resourceCulture);
            }
        }
        
        internal static string Invalid_IO_Number {
            get {
                return ResourceManager.GetString("Invalid_IO_Number", resourceCulture);
            }
        }
        
        internal static string Inversion {
            get {
                return ResourceManager.GetString("Inversion", resourceCulture);
            }
        }
        
        internal static string IsOverwriteBlockDlgText {
            get {
                return ResourceManager.GetString("IsOverwriteBlockDlgText", resourceCulture);
            }
        }
        
        internal static string IsSaveDlgText {
            get {
                return ResourceManager.GetString("IsSaveDlgText", resourceCulture);
            }
        }
        
        internal static string ItemizationPrefix {
            get {
                return ResourceManager.GetString("ItemizationPrefix", resourceCulture);
            }
        }
        
        internal static string KiloHerz {
            get {
                return ResourceManager.GetString("KiloHerz", resourceCulture);
            }
        }
        
        internal static string KiloPulsePerSecond {
            get {
                return ResourceManager.GetString("KiloPulsePerSecond", resourceCulture);
            }
        }
        
        internal static string Latch {
            get {
                return ResourceManager.GetString("Latch", resourceCulture);
            }
        }
        
        internal static string Latch_Format {
            get {
                return ResourceManager.GetString("Latch_Format", resourceCulture);
            }
        }
        
        internal static string LatchEvent {
            get {
                return ResourceManager.GetString("LatchEvent", resourceCulture);
            }
        }
        
        internal static string LatchValue {
            get {
                return ResourceManager.GetString("LatchValue", resourceCulture);
            }
        }
        
        internal static string Less {
            get {
                return ResourceManager.GetString("Less", resourceCulture);
            }
        }
        
        internal static string LessOrEqual {
            get {
                return ResourceManager.GetString("LessOrEqual", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_LoggingData {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_LoggingData", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_No {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_No", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_Read {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_Read", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_Start {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_Start", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_Stop {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_Stop", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_Write {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_Write", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Button_Yes {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Button_Yes", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_ChkBox_FlashWrite {
            get {
                return ResourceManager.GetString("LogicAnalyzer_ChkBox_FlashWrite", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_FormTitle {
            get {
                return ResourceManager.GetString("LogicAnalyzer_FormTitle", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_AfterTrigaPoints {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_AfterTrigaPoints", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_AutoTriga {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_AutoTriga", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_BeforeTrigaPoints {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_BeforeTrigaPoints", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_BlockNo {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_BlockNo", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_EventSignalNo {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_EventSignalNo", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_SamplingInterval {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_SamplingInterval", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_SamplingPoints {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_SamplingPoints", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_TrigaKind {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_TrigaKind", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Label_TrigaOnOff {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Label_TrigaOnOff", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Status_Running {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Status_Running", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Status_Stopped {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Status_Stopped", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Unsupported_Msg {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Unsupported_Msg", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzer_Write_ChkMsg {
            get {
                return ResourceManager.GetString("LogicAnalyzer_Write_ChkMsg", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzerStartErrMsg {
            get {
                return ResourceManager.GetString("LogicAnalyzerStartErrMsg", resourceCulture);
            }
        }
        
        internal static string LogicAnalyzerStartMsg {
            get {
                return ResourceManager.GetString("LogicAnalyzerStartMsg", resourceCulture);
            }
        }
        
        internal static string LogicOperation_Format {
            get {
                return ResourceManager.GetString("LogicOperation_Format", resourceCulture);
            }
        }
        
        internal static string LogicSelect {
            get {
                return ResourceManager.GetString("LogicSelect", resourceCulture);
            }
        }
        
        internal static string LogicSelect_INOUT {
            get {
                return ResourceManager.GetString("LogicSelect_INOUT", resourceCulture);
            }
        }
        
        internal static string Low {
            get {
                return ResourceManager.GetString("Low", resourceCulture);
            }
        }
        
        internal static string LowerLimit {
            get {
                return ResourceManager.GetString("LowerLimit", resourceCulture);
            }
        }
        
        internal static string LowerLimitOutputState {
            get {
                return ResourceManager.GetString("LowerLimitOutputState", resourceCulture);
            }
        }
        
        internal static string LowHigh {
            get {
                return ResourceManager.GetString("LowHigh", resourceCulture);
            }
        }
        
        internal static string MaxCommentDataCountWarningMsg {
            get {
                return ResourceManager.GetString("MaxCommentDataCountWarningMsg", resourceCulture);
            }
        }
        
        internal static string MaxCommentDataSizeWarningMsg {
            get {
                return ResourceManager.GetString("MaxCommentDataSizeWarningMsg", resourceCulture);
            }
        }
        
        internal static string MegaHerz {
            get {
                return ResourceManager.GetString("MegaHerz", resourceCulture);
            }
        }
        
        internal static string Memory_NeedMemory_ErrMsg {
            get {
                return ResourceManager.GetString("Memory_NeedMemory_ErrMsg", resourceCulture);
            }
        }
        
        internal static string Menuc1ToolBar1 {
            get {
                return ResourceManager.GetString("Menuc1ToolBar1", resourceCulture);
            }
        }
        
        internal static string MenuDebugSeqLog {
            get {
                return ResourceManager.GetString("MenuDebugSeqLog", resourceCulture);
            }
        }
        
        internal static string MenuDebugTitle {
            get {
                return ResourceManager.GetString("MenuDebugTitle", resourceCulture);
            }
        }
        
        internal static string MenuDispChangLang {
            get {
                return ResourceManager.GetString("MenuDispChangLang", resourceCulture);
            }
        }
        
        internal static string MenuDispDockingWindow {
            get {
                return ResourceManager.GetString("MenuDispDockingWindow", resourceCulture);
            }
        }
        
        internal static string MenuDispImageMapWindow {
            get {
                return ResourceManager.GetString("MenuDispImageMapWindow", resourceCulture);
            }
        }
        
        internal static string MenuDispNavigationWindow {
            get {
                return ResourceManager.GetString("MenuDispNavigationWindow", resourceCulture);
            }
        }
        
        internal static string MenuDispTitle {
            get {
                return ResourceManager.GetString("MenuDispTitle", resourceCulture);
            }
        }
        
        internal static string MenuDispUnitWindow {
            get {
                return ResourceManager.GetString("MenuDispUnitWindow", resourceCulture);
            }
        }
        
        internal static string MenuEditCommentInsertCmd {
            get {
                return ResourceManager.GetString("MenuEditCommentInsertCmd", resourceCulture);
            }
        }
        
        internal static string MenuEditCopy {
            get {
                return ResourceManager.GetString("MenuEditCopy", resourceCulture);
            }
        }
        
        internal static string MenuEditDeleteBlock {
            get {
                return ResourceManager.GetString("MenuEditDeleteBlock", resourceCulture);
            }
        }
        
        internal static string MenuEditDeleteUserLibrary {
            get {
                return ResourceManager.GetString("MenuEditDeleteUserLibrary", resourceCulture);
            }
        }
        
        internal static string MenuEditInsertPasteCmd {
            get {
                return ResourceManager.GetString("MenuEditInsertPasteCmd", resourceCulture);
            }
        }
        
        internal static string MenuEditPaste {
            get {
                return ResourceManager.GetString("MenuEditPaste", resourceCulture);
            }
        }
        
        internal static string MenuEditRedo {
            get {
                return ResourceManager.GetString("MenuEditRedo", resourceCulture);
            }
        }
        
        internal static string MenuEditRedoCmd {
            get {
                return ResourceManager.GetString("MenuEditRedoCmd", resourceCulture);
            }
        }
        
        internal static string MenuEditRegistUserBlock {
            get {
                return ResourceManager.GetString("MenuEditRegistUserBlock", resourceCulture);
            }
        }
        
        internal static string MenuEditRegistUserLibrary {
            get {
                return ResourceManager.GetString("MenuEditRegistUserLibrary", resourceCulture);
            }
        }
        
        internal static string MenuEditTitle {
            get {
                return ResourceManager.GetString("MenuEditTitle", resourceCulture);
            }
        }
        
        internal static string MenuEditUndo {
            get {
                return ResourceManager.GetString("MenuEditUndo", resourceCulture);
            }
        }
        
        internal static string MenuEditUndoCmd {
            get {
                return ResourceManager.GetString("MenuEditUndoCmd", resourceCulture);
            }
        }
        
        internal static string MenuExpansionCmd {
            get {
                return ResourceManager.GetString("MenuExpansionCmd", resourceCulture);
            }
        }
        
        internal static string MenuExpansionShortcutKey {
            get {
                return ResourceManager.GetString("MenuExpansionShortcutKey", resourceCulture);
            }
        }
        
        internal static string MenuHelpTitle {
            get {
                return ResourceManager.GetString("MenuHelpTitle", resourceCulture);
            }
        }
        
        internal static string MenuHelpToolHelp {
            get {
                return ResourceManager.GetString("MenuHelpToolHelp", resourceCulture);
            }
        }
        
        internal static string MenuHelpUnitHelp {
            get {
                return ResourceManager.GetString("MenuHelpUnitHelp", resourceCulture);
            }
        }
        
        internal static string MenuHelpVersionInfo {
            get {
                return ResourceManager.GetString("MenuHelpVersionInfo", resourceCulture);
            }
        }
        
        internal static string MenuNewProjectCmd {
            get {
                return ResourceManager.GetString("MenuNewProjectCmd", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitor {
            get {
                return ResourceManager.GetString("MenuOnlineMonitor", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitorFinish {
            get {
                return ResourceManager.GetString("MenuOnlineMonitorFinish", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitorFinishAllWindow {
            get {
                return ResourceManager.GetString("MenuOnlineMonitorFinishAllWindow", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitorStart {
            get {
                return ResourceManager.GetString("MenuOnlineMonitorStart", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitorStartAllWindow {
            get {
                return ResourceManager.GetString("MenuOnlineMonitorStartAllWindow", resourceCulture);
            }
        }
        
        internal static string MenuOnlineMonitorStop {
            get {
                return ResourceManager.GetString("MenuOnlineMonitorStop", resourceCulture);
            }
        }
        
        internal static string MenuOnlineStartIOSetting {
            get {
                return ResourceManager.GetString("MenuOnlineStartIOSetting", resourceCulture);
            }
        }
        
        internal static string MenuOnlineTitle {
            get {
                return ResourceManager.GetString("MenuOnlineTitle", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitRead {
            get {
                return ResourceManager.GetString("MenuOnlineUnitRead", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitReqest {
            get {
                return ResourceManager.GetString("MenuOnlineUnitReqest", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitReqStart {
            get {
                return ResourceManager.GetString("MenuOnlineUnitReqStart", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitReqStop {
            get {
                return ResourceManager.GetString("MenuOnlineUnitReqStop", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitReqStopShortcutKey {
            get {
                return ResourceManager.GetString("MenuOnlineUnitReqStopShortcutKey", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitVerify {
            get {
                return ResourceManager.GetString("MenuOnlineUnitVerify", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitWrite {
            get {
                return ResourceManager.GetString("MenuOnlineUnitWrite", resourceCulture);
            }
        }
        
        internal static string MenuOnlineUnitWriteFlash {
            get {
                return ResourceManager.GetString("MenuOnlineUnitWriteFlash", resourceCulture);
            }
        }
        
        internal static string MenuProjectClose {
            get {
                return ResourceManager.GetString("MenuProjectClose", resourceCulture);
            }
        }
        
        internal static string MenuProjectCompare {
            get {
                return ResourceManager.GetString("MenuProjectCompare", resourceCulture);
            }
        }
        
        internal static string MenuProjectEnd {
            get {
                return ResourceManager.GetString("MenuProjectEnd", resourceCulture);
            }
        }
        
        internal static string MenuProjectFileList {
            get {
                return ResourceManager.GetString("MenuProjectFileList", resourceCulture);
            }
        }
        
        internal static string MenuProjectFileOpen {
            get {
                return ResourceManager.GetString("MenuProjectFileOpen", resourceCulture);
            }
        }
        
        internal static string MenuProjectFileOpenCmd {
            get {
                return ResourceManager.GetString("MenuProjectFileOpenCmd", resourceCulture);
            }
        }
        
        internal static string MenuProjectNewFileTitle {
            get {
                return ResourceManager.GetString("MenuProjectNewFileTitle", resourceCulture);
            }
        }
        
        internal static string MenuProjectPrint {
            get {
                return ResourceManager.GetString("MenuProjectPrint", resourceCulture);
            }
        }
        
        internal static string MenuProjectSave {
            get {
                return ResourceManager.GetString("MenuProjectSave", resourceCulture);
            }
        }
        
        internal static string MenuProjectSaveAs {
            get {
                return ResourceManager.GetString("MenuProjectSaveAs", resourceCulture);
            }
        }
        
        internal static string MenuProjectSecurity {
            get {
                return ResourceManager.GetString("MenuProjectSecurity", resourceCulture);
            }
        }
        
        internal static string MenuProjectSecurityDisable {
            get {
                return ResourceManager.GetString("MenuProjectSecurityDisable", resourceCulture);
            }
        }
        
        internal static string MenuProjectSecurityEnable {
            get {
                return ResourceManager.GetString("MenuProjectSecurityEnable", resourceCulture);
            }
        }
        
        internal static string MenuProjectTitle {
            get {
                return ResourceManager.GetString("MenuProjectTitle", resourceCulture);
            }
        }
        
        internal static string MenuReductionCmd {
            get {
                return ResourceManager.GetString("MenuReductionCmd", resourceCulture);
            }
        }
        
        internal static string MenuReductionShortcutKey {
            get {
                return ResourceManager.GetString("MenuReductionShortcutKey", resourceCulture);
            }
        }
        
        internal static string MenuSimuration {
            get {
                return ResourceManager.GetString("MenuSimuration", resourceCulture);
            }
        }
        
        internal static string MenuStrip1Text {
            get {
                return ResourceManager.GetString("MenuStrip1Text", resourceCulture);
            }
        }
        
        internal static string MenuWindowAllWindowClose {
            get {
                return ResourceManager.GetString("MenuWindowAllWindowClose", resourceCulture);
            }
        }
        
        internal static string MenuWindowDefaultLayout {
            get {
                return ResourceManager.GetString("MenuWindowDefaultLayout", resourceCulture);
            }
        }
        
        internal static string MenuWindowDocking {
            get {
                return ResourceManager.GetString("MenuWindowDocking", resourceCulture);
            }
        }
        
        internal static string MenuWindowFloating {
            get {
                return ResourceManager.GetString("MenuWindowFloating", resourceCulture);
            }
        }
        
        internal static string MenuWindowTitle {
            get {
                return ResourceManager.GetString("MenuWindowTitle", resourceCulture);
            }
        }
        
        internal static string MenuZoomCmd {
            get {
                return ResourceManager.GetString("MenuZoomCmd", resourceCulture);
            }
        }
        
        internal static string MicroSecond {
            get {
                return ResourceManager.GetString("MicroSecond", resourceCulture);
            }
        }
        
        internal static string MilliSecond {
            get {
                return ResourceManager.GetString("MilliSecond", resourceCulture);
            }
        }
        
        internal static string MonitorDataOff {
            get {
                return ResourceManager.GetString("MonitorDataOff", resourceCulture);
            }
        }
        
        internal static string MonitorDataOn {
            get {
                return ResourceManager.GetString("MonitorDataOn", resourceCulture);
            }
        }
        
        internal static string MonoflopTime {
            get {
                return ResourceManager.GetString("MonoflopTime", resourceCulture);
            }
        }
        
        internal static string MultiTurn {
            get {
                return ResourceManager.GetString("MultiTurn", resourceCulture);
            }
        }
        
        internal static string MultiTurnDataLength {
            get {
                return ResourceManager.GetString("MultiTurnDataLength", resourceCulture);
            }
        }
        
        internal static string MultiTurnStartBit {
            get {
                return ResourceManager.GetString("MultiTurnStartBit", resourceCulture);
            }
        }
        
        internal static string MultiTurnStartBitAndDataLengthCheckMsg {
            get {
                return ResourceManager.GetString("MultiTurnStartBitAndDataLengthCheckMsg", resourceCulture);
            }
        }
        
        internal static string MyConfigName {
            get {
                return ResourceManager.GetString("MyConfigName", resourceCulture);
            }
        }
        
        internal static string NanoSecond {
            get {
                return ResourceManager.GetString("NanoSecond", resourceCulture);
            }
        }
        
        internal static string NaviTVCounterLabel {
            get {
                return ResourceManager.GetString("NaviTVCounterLabel", resourceCulture);
            }
        }
        
        internal static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        internal static string NonInversion {
            get {
                return ResourceManager.GetString("NonInversion", resourceCulture);
            }
        }
        
        internal static string NormalTextBoxDefaultText {
            get {
                return ResourceManager.GetString("NormalTextBoxDefaultText", resourceCulture);
            }
        }
        
        internal static string NoSupportUnit_SeqLogForm {
            get {
                return ResourceManager.GetString("NoSupportUnit_SeqLogForm", resourceCulture);
            }
        }
        
        internal static string NoSupportUnit_StartSeqLog {
            get {
                return ResourceManager.GetString("NoSupportUnit_StartSeqLog", resourceCulture);
            }
        }
        
        internal static string NoSupportUnit_StopSeqLog {
            get {
                return ResourceManager.GetString("NoSupportUnit_StopSeqLog", resourceCulture);
            }
        }
        
        internal static string NoSupportUnitNumber {
            get {
                return ResourceManager.GetString("NoSupportUnitNumber", resourceCulture);
            }
        }
        
        internal static string NotEqual {
            get {
                return ResourceManager.GetString("NotEqual", resourceCulture);
            }
        }
        
        internal static string NumberOfStep {
            get {
                return ResourceManager.GetString("NumberOfStep", resourceCulture);
            }
        }
        
        internal static string ObjNotFound {
            get {
                return ResourceManager.GetString("ObjNotFound", resourceCulture);
            }
        }
        
        internal static string Odd {
            get {
                return ResourceManager.GetString("Odd", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OpenDlgTitle {
            get {
                return ResourceManager.GetString("OpenDlgTitle", resourceCulture);
            }
        }
        
        internal static string OpenFileTypeNamePatternData {
            get {
                return ResourceManager.GetString("OpenFileTypeNamePatternData", resourceCulture);
            }
        }
        
        internal static string OpenFileTypeNameProject {
            get {
                return ResourceManager.GetString("OpenFileTypeNameProject", resourceCulture);
            }
        }
        
        internal static string OpenFileTypeNameSimInputData {
            get {
                return ResourceManager.GetString("OpenFileTypeNameSimInputData", resourceCulture);
            }
        }
        
        internal static string OpenFileTypeNameUserBlock {
            get {
                return ResourceManager.GetString("OpenFileTypeNameUserBlock", resourceCulture);
            }
        }
        
        internal static string OR {
            get {
                return ResourceManager.GetString("OR", resourceCulture);
            }
        }
        
        internal static string OUT_DC_Format {
            get {
                return ResourceManager.GetString("OUT_DC_Format", resourceCulture);
            }
        }
        
        internal static string OUT_DIF_Format {
            get {
                return ResourceManager.GetString("OUT_DIF_Format", resourceCulture);
            }
        }
        
        internal static string OUT_UserAddressSetting {
            get {
                return ResourceManager.GetString("OUT_UserAddressSetting", resourceCulture);
            }
        }
        
        internal static string Output {
            get {
                return ResourceManager.GetString("Output", resourceCulture);
            }
        }
        
        internal static string Output_Format {
            get {
                return ResourceManager.GetString("Output_Format", resourceCulture);
            }
        }
        
        internal static string Overflow {
            get {
                return ResourceManager.GetString("Overflow", resourceCulture);
            }
        }
        
        internal static string ParallelEncoder {
            get {
                return ResourceManager.GetString("ParallelEncoder", resourceCulture);
            }
        }
        
        internal static string Parity {
            get {
                return ResourceManager.GetString("Parity", resourceCulture);
            }
        }
        
        internal static string PatternGenerator {
            get {
                return ResourceManager.GetString("PatternGenerator", resourceCulture);
            }
        }
        
        internal static string PatternGeneratorOutput {
            get {
                return ResourceManager.GetString("PatternGeneratorOutput", resourceCulture);
            }
        }
        
        internal static string PatternLength {
            get {
                return ResourceManager.GetString("PatternLength", resourceCulture);
            }
        }
        
        internal static string PatternNo {
            get {
                return ResourceManager.GetString("PatternNo", resourceCulture);
            }
        }
        
        internal static string PatternOpenFileDlgTitle {
            get {
                return ResourceManager.GetString("PatternOpenFileDlgTitle", resourceCulture);
            }
        }
        
        internal static string PatternSetting {
            get {
                return ResourceManager.GetString("PatternSetting", resourceCulture);
            }
        }
        
        internal static string Preset {
            get {
                return ResourceManager.GetString("Preset", resourceCulture);
            }
        }
        
        internal static string PresetStop {
            get {
                return ResourceManager.GetString("PresetStop", resourceCulture);
            }
        }
        
        internal static string PresetValue {
            get {
                return ResourceManager.GetString("PresetValue", resourceCulture);
            }
        }
        
        internal static string Print_Button_Preview {
            get {
                return ResourceManager.GetString("Print_Button_Preview", resourceCulture);
            }
        }
        
        internal static string Print_Label_Windows {
            get {
                return ResourceManager.GetString("Print_Label_Windows", resourceCulture);
            }
        }
        
        internal static string Print_NotSelected_Msg {
            get {
                return ResourceManager.GetString("Print_NotSelected_Msg", resourceCulture);
            }
        }
        
        internal static string ProgressTitleWrite {
            get {
                return ResourceManager.GetString("ProgressTitleWrite", resourceCulture);
            }
        }
        
        internal static string ProjectFile_DataLengthFailed {
            get {
                return ResourceManager.GetString("ProjectFile_DataLengthFailed", resourceCulture);
            }
        }
        
        internal static string ProjectFile_SmallInSizeMsg {
            get {
                return ResourceManager.GetString("ProjectFile_SmallInSizeMsg", resourceCulture);
            }
        }
        
        internal static string ProjectPathTooLong {
            get {
                return ResourceManager.GetString("ProjectPathTooLong", resourceCulture);
            }
        }
        
        internal static string ProjectPathTooLong_ExceptMsg {
            get {
                return ResourceManager.GetString("ProjectPathTooLong_ExceptMsg", resourceCulture);
            }
        }
        
        internal static string ProjectSaveReadOnly {
            get {
                return ResourceManager.GetString("ProjectSaveReadOnly", resourceCulture);
            }
        }
        
        internal static string PulseInputMode {
            get {
                return ResourceManager.GetString("PulseInputMode", resourceCulture);
            }
        }
        
        internal static string PureBinary {
            get {
                return ResourceManager.GetString("PureBinary", resourceCulture);
            }
        }
        
        internal static string Range {
            get {
                return ResourceManager.GetString("Range", resourceCulture);
            }
        }
        
        internal static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        internal static string Reverse {
            get {
                return ResourceManager.GetString("Reverse", resourceCulture);
            }
        }
        
        internal static string RiseFallHighLowPair_Format {
            get {
                return ResourceManager.GetString("RiseFallHighLowPair_Format", resourceCulture);
            }
        }
        
        internal static string RiseFallHighLowSingle_Format {
            get {
                return ResourceManager.GetString("RiseFallHighLowSingle_Format", resourceCulture);
            }
        }
        
        internal static string Run {
            get {
                return ResourceManager.GetString("Run", resourceCulture);
            }
        }
        
        internal static string SaveCSVFileExtention {
            get {
                return ResourceManager.GetString("SaveCSVFileExtention", resourceCulture);
            }
        }
        
        internal static string SaveDlgTitle {
            get {
                return ResourceManager.GetString("SaveDlgTitle", resourceCulture);
            }
        }
        
        internal static string SaveFileTypeNameProject {
            get {
                return ResourceManager.GetString("SaveFileTypeNameProject", resourceCulture);
            }
        }
        
        internal static string SaveFileTypeNameSimInputData {
            get {
                return ResourceManager.GetString("SaveFileTypeNameSimInputData", resourceCulture);
            }
        }
        
        internal static string SaveFileTypeNameSimLoggingData {
            get {
                return ResourceManager.GetString("SaveFileTypeNameSimLoggingData", resourceCulture);
            }
        }
        
        internal static string SaveFileTypeNameUserBlock {
            get {
                return ResourceManager.GetString("SaveFileTypeNameUserBlock", resourceCulture);
            }
        }
        
        internal static string SaveUserBlockFileExtention {
            get {
                return ResourceManager.GetString("SaveUserBlockFileExtention", resourceCulture);
            }
        }
        
        internal static string SelectBox {
            get {
                return ResourceManager.GetString("SelectBox", resourceCulture);
            }
        }
        
        internal static string SelectDlgTitle {
            get {
                return ResourceManager.GetString("SelectDlgTitle", resourceCulture);
            }
        }
        
        internal static string SeqLogging_AlreadyPaused_ErrorMsg {
            get {
                return ResourceManager.GetString("SeqLogging_AlreadyPaused_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string SeqLogging_AlreadyRunning_ErrorMsg {
            get {
                return ResourceManager.GetString("SeqLogging_AlreadyRunning_ErrorMsg", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Button_Start {
            get {
                return ResourceManager.GetString("SeqLogging_Button_Start", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Button_Stop {
            get {
                return ResourceManager.GetString("SeqLogging_Button_Stop", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Label_Interval {
            get {
                return ResourceManager.GetString("SeqLogging_Label_Interval", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Label_SetInterval {
            get {
                return ResourceManager.GetString("SeqLogging_Label_SetInterval", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Label_Status {
            get {
                return ResourceManager.GetString("SeqLogging_Label_Status", resourceCulture);
            }
        }
        
        internal static string SeqLogging_NotStartStop_ErrorMsg_TypeR {
            get {
                return ResourceManager.GetString("SeqLogging_NotStartStop_ErrorMsg_TypeR", resourceCulture);
            }
        }
        
        internal static string SeqLogging_StartConfirmMsg {
            get {
                return ResourceManager.GetString("SeqLogging_StartConfirmMsg", resourceCulture);
            }
        }
        
        internal static string SeqLogging_StartMsg {
            get {
                return ResourceManager.GetString("SeqLogging_StartMsg", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Status_Paused {
            get {
                return ResourceManager.GetString("SeqLogging_Status_Paused", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Status_Running {
            get {
                return ResourceManager.GetString("SeqLogging_Status_Running", resourceCulture);
            }
        }
        
        internal static string SeqLogging_Status_Stopped {
            get {
                return ResourceManager.GetString("SeqLogging_Status_Stopped", resourceCulture);
            }
        }
        
        internal static string SeqLogging_StopConfirmMsg {
            get {
                return ResourceManager.GetString("SeqLogging_StopConfirmMsg", resourceCulture);
            }
        }
        
        internal static string SeqLogging_StopMsg {
            get {
                return ResourceManager.GetString("SeqLogging_StopMsg", resourceCulture);
            }
        }
        
        internal static string Set {
            get {
                return ResourceManager.GetString("Set", resourceCulture);
            }
        }
        
        internal static string SetReset_Format {
            get {
                return ResourceManager.GetString("SetReset_Format", resourceCulture);
            }
        }
        
        internal static string SI_Format {
            get {
                return ResourceManager.GetString("SI_Format", resourceCulture);
            }
        }
        
        internal static string SignalErrorDetection {
            get {
                return ResourceManager.GetString("SignalErrorDetection", resourceCulture);
            }
        }
        
        internal static string SignedDoubleWord {
            get {
                return ResourceManager.GetString("SignedDoubleWord", resourceCulture);
            }
        }
        
        internal static string SignedWord {
            get {
                return ResourceManager.GetString("SignedWord", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Button_LoggingData {
            get {
                return ResourceManager.GetString("SimulationSetting_Button_LoggingData", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Button_Run {
            get {
                return ResourceManager.GetString("SimulationSetting_Button_Run", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Button_Write {
            get {
                return ResourceManager.GetString("SimulationSetting_Button_Write", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Column_No {
            get {
                return ResourceManager.GetString("SimulationSetting_Column_No", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Label_Input {
            get {
                return ResourceManager.GetString("SimulationSetting_Label_Input", resourceCulture);
            }
        }
        
        internal static string SimulationSetting_Label_Logger {
            get {
                return ResourceManager.GetString("SimulationSetting_Label_Logger", resourceCulture);
            }
        }
        
        internal static string SingleTurn {
            get {
                return ResourceManager.GetString("SingleTurn", resourceCulture);
            }
        }
        
        internal static string SingleTurnDataLength {
            get {
                return ResourceManager.GetString("SingleTurnDataLength", resourceCulture);
            }
        }
        
        internal static string SingleTurnStartBit {
            get {
                return ResourceManager.GetString("SingleTurnStartBit", resourceCulture);
            }
        }
        
        internal static string SingleTurnStartBitAndDataLengthCheckMsg {
            get {
                return ResourceManager.GetString("SingleTurnStartBitAndDataLengthCheckMsg", resourceCulture);
            }
        }
        
        internal static string SSI {
            get {
                return ResourceManager.GetString("SSI", resourceCulture);
            }
        }
        
        internal static string SSIEncoder {
            get {
                return ResourceManager.GetString("SSIEncoder", resourceCulture);
            }
        }
        
        internal static string SSIEncoder_Format {
            get {
                return ResourceManager.GetString("SSIEncoder_Format", resourceCulture);
            }
        }
        
        internal static string SSINotPastePossibleMsg {
            get {
                return ResourceManager.GetString("SSINotPastePossibleMsg", resourceCulture);
            }
        }
        
        internal static string SSIWiringIsNotPossibleMsg {
            get {
                return ResourceManager.GetString("SSIWiringIsNotPossibleMsg", resourceCulture);
            }
        }
        
        internal static string StartIo_Save_ErrMsg {
            get {
                return ResourceManager.GetString("StartIo_Save_ErrMsg", resourceCulture);
            }
        }
        
        internal static string StartIONumber_StatusBar {
            get {
                return ResourceManager.GetString("StartIONumber_StatusBar", resourceCulture);
            }
        }
        
        internal static string StartupMemoryFailed {
            get {
                return ResourceManager.GetString("StartupMemoryFailed", resourceCulture);
            }
        }
        
        internal static string StatusBarModeNormal {
            get {
                return ResourceManager.GetString("StatusBarModeNormal", resourceCulture);
            }
        }
        
        internal static string statusStrip1Text {
            get {
                return ResourceManager.GetString("statusStrip1Text", resourceCulture);
            }
        }
        
        internal static string StepNo_Format {
            get {
                return ResourceManager.GetString("StepNo_Format", resourceCulture);
            }
        }
        
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        internal static string StopPreset {
            get {
                return ResourceManager.GetString("StopPreset", resourceCulture);
            }
        }
        
        internal static string SYNC {
            get {
                return ResourceManager.GetString("SYNC", resourceCulture);
            }
        }
        
        internal static string TitleBarNoProject {
            get {
                return ResourceManager.GetString("TitleBarNoProject", resourceCulture);
            }
        }
        
        internal static string TitleReadOnly {
            get {
                return ResourceManager.GetString("TitleReadOnly", resourceCulture);
            }
        }
        
        internal static string ToolMenuCommentInsert {
            get {
                return ResourceManager.GetString("ToolMenuCommentInsert", resourceCulture);
            }
        }
        
        internal static string ToolMenuEditCopy {
            get {
                return ResourceManager.GetString("ToolMenuEditCopy", resourceCulture);
            }
        }
        
        internal static string ToolMenuEditPaste {
            get {
                return ResourceManager.GetString("ToolMenuEditPaste", resourceCulture);
            }
        }
        
        internal static string ToolMenuExpansion {
            get {
                return ResourceManager.GetString("ToolMenuExpansion", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineMonitorFinish {
            get {
                return ResourceManager.GetString("ToolMenuOnlineMonitorFinish", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineMonitorStart {
            get {
                return ResourceManager.GetString("ToolMenuOnlineMonitorStart", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineMonitorStop {
            get {
                return ResourceManager.GetString("ToolMenuOnlineMonitorStop", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineUnitRead {
            get {
                return ResourceManager.GetString("ToolMenuOnlineUnitRead", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineUnitStart {
            get {
                return ResourceManager.GetString("ToolMenuOnlineUnitStart", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineUnitStop {
            get {
                return ResourceManager.GetString("ToolMenuOnlineUnitStop", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineUnitWrite {
            get {
                return ResourceManager.GetString("ToolMenuOnlineUnitWrite", resourceCulture);
            }
        }
        
        internal static string ToolMenuOnlineUnitWriteFlash {
            get {
                return ResourceManager.GetString("ToolMenuOnlineUnitWriteFlash", resourceCulture);
            }
        }
        
        internal static string ToolMenuProjectFileOpen {
            get {
                return ResourceManager.GetString("ToolMenuProjectFileOpen", resourceCulture);
            }
        }
        
        internal static string ToolMenuProjectNewFileTitle {
            get {
                return ResourceManager.GetString("ToolMenuProjectNewFileTitle", resourceCulture);
            }
        }
        
        internal static string ToolMenuProjectPrint {
            get {
                return ResourceManager.GetString("ToolMenuProjectPrint", resourceCulture);
            }
        }
        
        internal static string ToolMenuProjectSave {
            get {
                return ResourceManager.GetString("ToolMenuProjectSave", resourceCulture);
            }
        }
        
        internal static string ToolMenuReduction {
            get {
                return ResourceManager.GetString("ToolMenuReduction", resourceCulture);
            }
        }
        
        internal static string ToolMenuUnitHelp {
            get {
                return ResourceManager.GetString("ToolMenuUnitHelp", resourceCulture);
            }
        }
        
        internal static string ToolMenuZoom {
            get {
                return ResourceManager.GetString("ToolMenuZoom", resourceCulture);
            }
        }
        
        internal static string toolStripStatusLabel2Text {
            get {
                return ResourceManager.GetString("toolStripStatusLabel2Text", resourceCulture);
            }
        }
        
        internal static string TransmissionSpeed {
            get {
                return ResourceManager.GetString("TransmissionSpeed", resourceCulture);
            }
        }
        
        internal static string Underflow {
            get {
                return ResourceManager.GetString("Underflow", resourceCulture);
            }
        }
        
        internal static string UnitMaxExcess {
            get {
                return ResourceManager.GetString("UnitMaxExcess", resourceCulture);
            }
        }
        
        internal static string UnitNameTypeR {
            get {
                return ResourceManager.GetString("UnitNameTypeR", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_Counter_16_signed {
            get {
                return ResourceManager.GetString("UnitSelectName_Counter_16_signed", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_Counter_16_unsigned {
            get {
                return ResourceManager.GetString("UnitSelectName_Counter_16_unsigned", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_Counter_32_signed {
            get {
                return ResourceManager.GetString("UnitSelectName_Counter_32_signed", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_Counter_32_unsigned {
            get {
                return ResourceManager.GetString("UnitSelectName_Counter_32_unsigned", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_Parallel {
            get {
                return ResourceManager.GetString("UnitSelectName_Parallel", resourceCulture);
            }
        }
        
        internal static string UnitSelectName_SSI {
            get {
                return ResourceManager.GetString("UnitSelectName_SSI", resourceCulture);
            }
        }
        
        internal static string UnitsSelect_ParentNode_Counter {
            get {
                return ResourceManager.GetString("UnitsSelect_ParentNode_Counter", resourceCulture);
            }
        }
        
        internal static string UnitsSelect_ParentNode_Logical {
            get {
                return ResourceManager.GetString("UnitsSelect_ParentNode_Logical", resourceCulture);
            }
        }
        
        internal static string UnitWindowTagName_UnitSel {
            get {
                return ResourceManager.GetString("UnitWindowTagName_UnitSel", resourceCulture);
            }
        }
        
        internal static string UnitWindowTagName_UserLib {
            get {
                return ResourceManager.GetString("UnitWindowTagName_UserLib", resourceCulture);
            }
        }
        
        internal static string UnitWindowTitleName {
            get {
                return ResourceManager.GetString("UnitWindowTitleName", resourceCulture);
            }
        }
        
        internal static string UnsignedDoubleWord {
            get {
                return ResourceManager.GetString("UnsignedDoubleWord", resourceCulture);
            }
        }
        
        internal static string UnsignedWord {
            get {
                return ResourceManager.GetString("UnsignedWord", resourceCulture);
            }
        }
        
        internal static string Up {
            get {
                return ResourceManager.GetString("Up", resourceCulture);
            }
        }
        
        internal static string UpperLimit {
            get {
                return ResourceManager.GetString("UpperLimit", resourceCulture);
            }
        }
        
        internal static string UserAddressDefaultText {
            get {
                return ResourceManager.GetString("UserAddressDefaultText", resourceCulture);
            }
        }
        
        internal static string UserAddressDuplicateErr {
            get {
                return ResourceManager.GetString("UserAddressDuplicateErr", resourceCulture);
            }
        }
        
        internal static string UserBlockFileExtention {
            get {
                return ResourceManager.GetString("UserBlockFileExtention", resourceCulture);
            }
        }
        
        internal static string UserBlockSaveFileDlgTitle {
            get {
                return ResourceManager.GetString("UserBlockSaveFileDlgTitle", resourceCulture);
            }
        }
        
        internal static string UserLibVersionMissmatchErrMsg {
            get {
                return ResourceManager.GetString("UserLibVersionMissmatchErrMsg", resourceCulture);
            }
        }
        
        internal static string UserSetting {
            get {
                return ResourceManager.GetString("UserSetting", resourceCulture);
            }
        }
        
        internal static string Version_Format {
            get {
                return ResourceManager.GetString("Version_Format", resourceCulture);
            }
        }
        
        internal static string VersionDifferentMsg {
            get {
                return ResourceManager.GetString("VersionDifferentMsg", resourceCulture);
            }
        }
        
        internal static string VersionMissmatchErrMsg {
            get {
                return ResourceManager.GetString("VersionMissmatchErrMsg", resourceCulture);
            }
        }
        
        internal static string Watch {
            get {
                return ResourceManager.GetString("Watch", resourceCulture);
            }
        }
        
        internal static string Watch1 {
            get {
                return ResourceManager.GetString("Watch1", resourceCulture);
            }
        }
        
        internal static string Watch2 {
            get {
                return ResourceManager.GetString("Watch2", resourceCulture);
            }
        }
        
        internal static string Watch3 {
            get {
                return ResourceManager.GetString("Watch3", resourceCulture);
            }
        }
        
        internal static string Watch4 {
            get {
                return ResourceManager.GetString("Watch4", resourceCulture);
            }
        }
        
        internal static string WatchCounterKindMismatch {
            get {
                return ResourceManager.GetString("WatchCounterKindMismatch", resourceCulture);
            }
        }
        
        internal static string WatchCounterOutput0Comment {
            get {
                return ResourceManager.GetString("WatchCounterOutput0Comment", resourceCulture);
            }
        }
        
        internal static string WatchCountValue {
            get {
                return ResourceManager.GetString("WatchCountValue", resourceCulture);
            }
        }
        
        internal static string WatchDelete {
            get {
                return ResourceManager.GetString("WatchDelete", resourceCulture);
            }
        }
        
        internal static string WatchDeployErrorMsg {
            get {
                return ResourceManager.GetString("WatchDeployErrorMsg", resourceCulture);
            }
        }
        
        internal static string WatchError {
            get {
                return ResourceManager.GetString("WatchError", resourceCulture);
            }
        }
        
        internal static string WatchInComment {
            get {
                return ResourceManager.GetString("WatchInComment", resourceCulture);
            }
        }
        
        internal static string WatchNoCounterOnFPGA {
            get {
                return ResourceManager.GetString("WatchNoCounterOnFPGA", resourceCulture);
            }
        }
        
        internal static string WatchNoValue {
            get {
                return ResourceManager.GetString("WatchNoValue", resourceCulture);
            }
        }
        
        internal static string WatchONOFF {
            get {
                return ResourceManager.GetString("WatchONOFF", resourceCulture);
            }
        }
        
        internal static string WatchOutComment {
            get {
                return ResourceManager.GetString("WatchOutComment", resourceCulture);
            }
        }
        
        internal static string WatchOutDifComment {
            get {
                return ResourceManager.GetString("WatchOutDifComment", resourceCulture);
            }
        }
        
        internal static string WatchRegist {
            get {
                return ResourceManager.GetString("WatchRegist", resourceCulture);
            }
        }
        
        internal static string WatchRegistDlgAdd {
            get {
                return ResourceManager.GetString("WatchRegistDlgAdd", resourceCulture);
            }
        }
        
        internal static string WatchRegistDlgCancel {
            get {
                return ResourceManager.GetString("WatchRegistDlgCancel", resourceCulture);
            }
        }
        
        internal static string WatchRegistDlgCounterKind {
            get {
                return ResourceManager.GetString("WatchRegistDlgCounterKind", resourceCulture);
            }
        }
        
        internal static string WatchRegistDlgDelete {
            get {
                return ResourceManager.GetString("WatchRegistDlgDelete", resourceCulture);
            }
        }
        
        internal static string WatchSchelfRgt {
            get {
                return ResourceManager.GetString("WatchSchelfRgt", resourceCulture);
            }
        }
        
        internal static string WatchStart {
            get {
                return ResourceManager.GetString("WatchStart", resourceCulture);
            }
        }
        
        internal static string WatchState_WatchStart {
            get {
                return ResourceManager.GetString("WatchState_WatchStart", resourceCulture);
            }
        }
        
        internal static string WatchStop {
            get {
                return ResourceManager.GetString("WatchStop", resourceCulture);
            }
        }
        
        internal static string WatchWindow1 {
            get {
                return ResourceManager.GetString("WatchWindow1", resourceCulture);
            }
        }
        
        internal static string WatchWindow2 {
            get {
                return ResourceManager.GetString("WatchWindow2", resourceCulture);
            }
        }
        
        internal static string WatchWindow3 {
            get {
                return ResourceManager.GetString("WatchWindow3", resourceCulture);
            }
        }
        
        internal static string WatchWindow4 {
            get {
                return ResourceManager.GetString("WatchWindow4", resourceCulture);
            }
        }
        
        internal static string WiringIsNotPossible_NotMsg {
            get {
                return ResourceManager.GetString("WiringIsNotPossible_NotMsg", resourceCulture);
            }
        }
        
        internal static string WiringIsNotPossibleMsg {
            get {
                return ResourceManager.GetString("WiringIsNotPossibleMsg", resourceCulture);
            }
        }
        
        internal static string WiringIsOverlap {
            get {
                return ResourceManager.GetString("WiringIsOverlap", resourceCulture);
            }
        }
        
        internal static string XOR {
            get {
                return ResourceManager.GetString("XOR", resourceCulture);
            }
        }
        
        internal static string XPhaseMultipleOfX_CWCCW_Format {
            get {
                return ResourceManager.GetString("XPhaseMultipleOfX_CWCCW_Format", resourceCulture);
            }
        }
        
        internal static string XPhaseMultipleOfX_CWCCWPlus_Format {
            get {
                return ResourceManager.GetString("XPhaseMultipleOfX_CWCCWPlus_Format", resourceCulture);
            }
        }
        
        internal static string XPhaseMultipleOfX_Format {
            get {
                return ResourceManager.GetString("XPhaseMultipleOfX_Format", resourceCulture);
            }
        }
        
        internal static string XPhaseMultipleOfXMinus_Format {
            get {
                return ResourceManager.GetString("XPhaseMultipleOfXMinus_Format", resourceCulture);
            }
        }
        
        internal static string XPhaseMultipleOfXPlus_Format {
            get {
                return ResourceManager.GetString("XPhaseMultipleOfXPlus_Format", resourceCulture);
            }
        }
        
        internal static string Y_Format {
            get {
                return ResourceManager.GetString("Y_Format", resourceCulture);
            }
        }
        
        internal static string ZoomMenu {
            get {
                return ResourceManager.GetString("ZoomMenu", resourceCulture);
            }
        }
        
        internal static string ZoomOutOfRangeMsg {
            get {
                return ResourceManager.GetString("ZoomOutOfRangeMsg", resourceCulture);
            }
        }
        
        internal static string NoSupportUnit_Online {
            get {
                return ResourceManager.GetString("NoSupportUnit_Online", resourceCulture);
            }
        }
        
        internal static string UnitBusy_ErrMsg {
            get {
                return ResourceManager.GetString("UnitBusy_ErrMsg", resourceCulture);
            }
        }
        
        internal static string UnitComm_ErrMsg {
            get {
                return ResourceManager.GetString("UnitComm_ErrMsg", resourceCulture);
            }
        }
        
        internal static string UnitReadData_ErrMsg {
            get {
                return ResourceManager.GetString("UnitReadData_ErrMsg", resourceCulture);
            }
        }
        
        internal static string VerifyList_Disp {
            get {
                return ResourceManager.GetString("VerifyList_Disp", resourceCulture);
            }
        }
        
        internal static string VerifyList_Item {
            get {
                return ResourceManager.GetString("VerifyList_Item", resourceCulture);
            }
        }
        
        internal static string VerifyList_Parts {
            get {
                return ResourceManager.GetString("VerifyList_Parts", resourceCulture);
            }
        }
        
        internal static string VerifyList_Tab {
            get {
                return ResourceManager.GetString("VerifyList_Tab", resourceCulture);
            }
        }
        
        internal static string VerifyMatch_Msg {
            get {
                return ResourceManager.GetString("VerifyMatch_Msg", resourceCulture);
            }
        }
    }
}
