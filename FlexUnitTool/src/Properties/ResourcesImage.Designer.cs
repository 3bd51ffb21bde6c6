namespace FlexUnitTool.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourcesImage {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcesImage() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FlexUnitTool.Properties.ResourcesImage", typeof(ResourcesImage).Assembly);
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
        
        internal static System.Drawing.Icon CF_DevMem {
            get {
                object obj = ResourceManager.GetObject("CF_DevMem", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_Il {
            get {
                object obj = ResourceManager.GetObject("CF_Il", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_Ld {
            get {
                object obj = ResourceManager.GetObject("CF_Ld", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_MLd {
            get {
                object obj = ResourceManager.GetObject("CF_MLd", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_MSfc {
            get {
                object obj = ResourceManager.GetObject("CF_MSfc", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_Sfc {
            get {
                object obj = ResourceManager.GetObject("CF_Sfc", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_St {
            get {
                object obj = ResourceManager.GetObject("CF_St", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CF_VerifyResult {
            get {
                object obj = ResourceManager.GetObject("CF_VerifyResult", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Copy {
            get {
                object obj = ResourceManager.GetObject("Copy", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CSVExport {
            get {
                object obj = ResourceManager.GetObject("CSVExport", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon CSVImport {
            get {
                object obj = ResourceManager.GetObject("CSVImport", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_BreakDevice {
            get {
                object obj = ResourceManager.GetObject("DK_BreakDevice", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_BreakPoint {
            get {
                object obj = ResourceManager.GetObject("DK_BreakPoint", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Crossref {
            get {
                object obj = ResourceManager.GetObject("DK_Crossref", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_DeviceAssignment {
            get {
                object obj = ResourceManager.GetObject("DK_DeviceAssignment", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_DeviceUseList {
            get {
                object obj = ResourceManager.GetObject("DK_DeviceUseList", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Gsearch {
            get {
                object obj = ResourceManager.GetObject("DK_Gsearch", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Guide {
            get {
                object obj = ResourceManager.GetObject("DK_Guide", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_InteliWatch {
            get {
                object obj = ResourceManager.GetObject("DK_InteliWatch", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Navigation {
            get {
                object obj = ResourceManager.GetObject("DK_Navigation", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Output {
            get {
                object obj = ResourceManager.GetObject("DK_Output", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Selection {
            get {
                object obj = ResourceManager.GetObject("DK_Selection", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_SkipRange {
            get {
                object obj = ResourceManager.GetObject("DK_SkipRange", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DK_Watch {
            get {
                object obj = ResourceManager.GetObject("DK_Watch", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DL_ShortCutKey {
            get {
                object obj = ResourceManager.GetObject("DL_ShortCutKey", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon DL_Templete {
            get {
                object obj = ResourceManager.GetObject("DL_Templete", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon GD2MainFrm {
            get {
                object obj = ResourceManager.GetObject("GD2MainFrm", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon GD2MainFrm_Debug {
            get {
                object obj = ResourceManager.GetObject("GD2MainFrm_Debug", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon GD2MainFrm_R {
            get {
                object obj = ResourceManager.GetObject("GD2MainFrm_R", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon GD2MainFrmDoc {
            get {
                object obj = ResourceManager.GetObject("GD2MainFrmDoc", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon MonitorEnd {
            get {
                object obj = ResourceManager.GetObject("MonitorEnd", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon MonitorStart {
            get {
                object obj = ResourceManager.GetObject("MonitorStart", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon MonitorStop {
            get {
                object obj = ResourceManager.GetObject("MonitorStop", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon NonIconMemu {
            get {
                object obj = ResourceManager.GetObject("NonIconMemu", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon ParentMenu {
            get {
                object obj = ResourceManager.GetObject("ParentMenu", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Paste {
            get {
                object obj = ResourceManager.GetObject("Paste", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcFB {
            get {
                object obj = ResourceManager.GetObject("PrgAcFB", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcFUN {
            get {
                object obj = ResourceManager.GetObject("PrgAcFUN", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcGvlConst {
            get {
                object obj = ResourceManager.GetObject("PrgAcGvlConst", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcGvlDev {
            get {
                object obj = ResourceManager.GetObject("PrgAcGvlDev", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcGvlNone {
            get {
                object obj = ResourceManager.GetObject("PrgAcGvlNone", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcGvlVar {
            get {
                object obj = ResourceManager.GetObject("PrgAcGvlVar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlConst {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlConst", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlInOut {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlInOut", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlInput {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlInput", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlNone {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlNone", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlOutput {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlOutput", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlRetain {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlRetain", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcLvlVar {
            get {
                object obj = ResourceManager.GetObject("PrgAcLvlVar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcMFB {
            get {
                object obj = ResourceManager.GetObject("PrgAcMFB", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcMfbGvlConst {
            get {
                object obj = ResourceManager.GetObject("PrgAcMfbGvlConst", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcMfbGvlVar {
            get {
                object obj = ResourceManager.GetObject("PrgAcMfbGvlVar", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcNone {
            get {
                object obj = ResourceManager.GetObject("PrgAcNone", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcOperator {
            get {
                object obj = ResourceManager.GetObject("PrgAcOperator", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcOrder {
            get {
                object obj = ResourceManager.GetObject("PrgAcOrder", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon PrgAcStruct {
            get {
                object obj = ResourceManager.GetObject("PrgAcStruct", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon problem {
            get {
                object obj = ResourceManager.GetObject("problem", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Redo {
            get {
                object obj = ResourceManager.GetObject("Redo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Simulation {
            get {
                object obj = ResourceManager.GetObject("Simulation", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon ToolBarCreateData {
            get {
                object obj = ResourceManager.GetObject("ToolBarCreateData", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon ToolBarDataCopy {
            get {
                object obj = ResourceManager.GetObject("ToolBarDataCopy", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon ToolBarDataPaste {
            get {
                object obj = ResourceManager.GetObject("ToolBarDataPaste", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon ToolBarProperty {
            get {
                object obj = ResourceManager.GetObject("ToolBarProperty", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Undo {
            get {
                object obj = ResourceManager.GetObject("Undo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon UnitActionStart {
            get {
                object obj = ResourceManager.GetObject("UnitActionStart", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon UnitActionStop {
            get {
                object obj = ResourceManager.GetObject("UnitActionStop", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon UnitRead {
            get {
                object obj = ResourceManager.GetObject("UnitRead", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon UnitWrite {
            get {
                object obj = ResourceManager.GetObject("UnitWrite", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon UnitWrite_Flash {
            get {
                object obj = ResourceManager.GetObject("UnitWrite_Flash", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
