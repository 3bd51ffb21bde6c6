/*
 * Saves and restores the main window's state, position and size, and a tree of docking-panel
 * layout records, under HKEY_CURRENT_USER. It also reads a few single values through the inherited
 * GetRegString, SetRegString and GetRegBinary helpers: a manual-viewer command, a log-viewer
 * location, binary connection data and a start IO number. Every window and docking method follows
 * one cycle: OpenWindowSizeRegPath puts one open key into mWindowSizeRegKey, the private
 * Get/SetWindowSizeReg overloads read or write named values on that key, and
 * CloseWindowSizeRegPath releases it. Since only one key is held at a time, each method closes the
 * current key before opening the next subkey. Arrays are stored as a Count value on a parent key
 * plus numbered subkeys, and the readers size their arrays from that Count.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using System.IO;

using IDZClientLibProxy;

using log4net;

namespace FlexUnitTool
{
    /// <summary>
    /// Holds at most one open window-layout key at a time, in mWindowSizeRegKey, so its methods
    /// must not be interleaved on one instance. Public methods report only a bool, while the
    /// private value helpers log exception messages as warnings.
    /// </summary>
    class RegistryOperation : RegistryAccesser
    {
        /// <summary>
        /// Used only by the four private value helpers at the end of the class, to log the message
        /// of any exception thrown while reading or writing a value.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);        
        
        // 一つ目のレジストリパス（FLEXIOのスタートアップするプロジェクトを指定する）
        private const string REGPATH_FLEXIO = @"SOFTWARE\MELVIRIX\SWnDNN-FLEXIO_iQ-RP\App";
        // 二つ目のレジストリキー名（上記のパスで開いた時のIO局番を設定するキー名）
        private const string START_IO_REG_KEY_NAME = "StartIONumber";

        // グラフィカルログビューワーのパス（シリアスデバッグ選択のみ）
        private const string LOGVIEWER_PATH = @"SOFTWARE\MELVIRIX\SWnDNN-VIEWER\App";
        // グラフィカルログビューワーのファイルキー名（シリアスデバッグ選択のみ）
        private const string FILE_LOCATION_REG_KEY_NAME = "File Location";
                
        // レジストリをオープンしたハンドルを保持する
        RegistryKey mWindowSizeRegKey;

        // ウィンドウサイズ関連 レジストリへのキー
        readonly string WINDOW_SIZE_REG_BASE = @"SOFTWARE\";
        /// <summary>
        /// Relative to WINDOW_SIZE_REG_BASE. OpenWindowSizeRegPath adds that prefix and opens the
        /// result under HKEY_CURRENT_USER, so this key holds the five main-window values below.
        /// </summary>
        readonly string WINDOW_SIZE_REG_PATH = @"MELVIRIX\SWnDNN-FLEXIO_iQ-RP\MainFrame2";
        /// <summary>
        /// Ends in a backslash so a layout name can be appended directly. Below name sit the
        /// subtrees Contents, Panes, DockWindows and FloatWindows, each read and written by its own
        /// GetDockingWindowReg / SetDockingWindowReg overload.
        /// </summary>
        readonly string WINDOW_SIZE_DOCKING_REG_PATH_BASE = @"MELVIRIX\SWnDNN-FLEXIO_iQ-RP\MainFrame2\DockingPanelLayout\";
        /// <summary>
        /// Value names under WINDOW_SIZE_REG_PATH. SetWindowReg writes all five as DWORDs through
        /// the int overload, and GetWindowReg reads them back as ints.
        /// </summary>
        readonly string WINDOW_SIZE_STATE = "WindowState";
        readonly string WINDOW_SIZE_POSITIOIN_X = "WindowPositionX";
        readonly string WINDOW_SIZE_POSITIOIN_Y = "WindowPositionY";
        readonly string WINDOW_SIZE_WIDTH = "Width";
        readonly string WINDOW_SIZE_HEIGHT = "Height";

        /// <summary>
        /// Read from HKEY_LOCAL_MACHINE by GetEManualViewerCommand, not from the current-user tree.
        /// It already starts with SOFTWARE, so it is passed without WINDOW_SIZE_REG_BASE.
        /// </summary>
        readonly string EMANUAL_VIEWER_REG = @"SOFTWARE\MELVIRIX\e-Manual Viewer";
        readonly string EMANUAL_VIEWER_APP_MAIN = "AppMain";

        /// <summary>
        /// Read by GetConnectionData as a binary value under HKEY_CURRENT_USER, not as a string.
        /// </summary>
        readonly string CONNECTION_DATA_PATH_GPPW2 = @"SOFTWARE\MELVIRIX\SWnDN-GPPW2\PC";
        readonly string CONNECTION_DATA_KEY_GPPW2 = @"CnctProjectData";

        /// <summary>
        /// Top-level docking record, stored directly on the key named by the layout name. The four
        /// portions are kept as string values, and the two indexes are DWORDs under the value names
        /// ActiveDocumentPane and ActivePane.
        /// </summary>
        public struct DockPanelStruct
        {
            public string DockLeftPortion;
            public string DockRightPortion;
            public string DockTopPortion;
            public string DockBottomPortion;
            public int IndexActiveDocumentPane;
            public int IndexActivePane;
        }

        /// <summary>
        /// One entry per ContentN subkey below Contents. The array index equals N, so reading and
        /// writing keep the order.
        /// </summary>
        public struct ContentStruct
        {
            public string PersistString;
            public string AutoHidePortion;
            /// <summary>
            /// IsHidden and IsFloat are stored and read as DWORD integers, not as booleans.
            /// </summary>
            public int IsHidden;
            public int IsFloat;
        }

        /// <summary>
        /// One entry per PaneN subkey below Panes. ZOrderIndex is never stored: the reader sets it
        /// to -1, and the writer does not write it.
        /// </summary>
        public struct PaneStruct
        {
            public int DockState;
            public int IndexActiveContent;
            /// <summary>
            /// Each element is the RefID value of one ContentN subkey below this pane. A null array
            /// is written as a Count of 0.
            /// </summary>
            public int[] IndexContent;		// ContentStruct
            public int ZOrderIndex;
        }

        /// <summary>
        /// One entry per NestedPanesN subkey below a dock or float window. IndexPane is stored
        /// under the value name RefID and IndexPrevPane under PrevPane, Alignment is a DWORD and
        /// Proportion is a string.
        /// </summary>
        public struct NestedPane
        {
            public int IndexPane;
            public int IndexPrevPane;
            public int Alignment;
            public string Proportion;
        }

        /// <summary>
        /// One entry per DockWindowN subkey below DockWindows. Besides DockState and ZOrderIndex,
        /// that subkey holds its own Count, which gives the number of NestedPanes subkeys.
        /// </summary>
        public struct DockWindowStruct
        {
            public int DockState;
            public int ZOrderIndex;
            public NestedPane[] NestedPanes;
        }

        /// <summary>
        /// Laid out like DockWindowStruct under FloatWindowN subkeys, except that Bounds is kept as
        /// a string in place of DockState.
        /// </summary>
        public struct FloatWindowStruct
        {
            public string Bounds;
            public int ZOrderIndex;
            public NestedPane[] NestedPanes;
        }

        /// <summary>
        /// No state is set up here; mWindowSizeRegKey stays null until a method opens a key.
        /// </summary>
        public RegistryOperation()
        {
        }

        /// <summary>
        /// Opens WINDOW_SIZE_REG_PATH for reading and reads WindowState, X, Y, Width and Height in
        /// that order, stopping at the first value that is missing or not a DWORD. Each ref
        /// argument is updated as soon as its value is read. Example: if X reads fine but Y is
        /// missing, windowPoint.X has already changed while Y, Width and Height keep the caller's
        /// values, and false is returned.
        /// </summary>
        public bool GetWindowReg(ref int windowState, ref System.Drawing.Point windowPoint, ref System.Drawing.Size windowSize)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

            // Only write mode creates a missing key, so on a first run, before anything has been
            // saved, the method fails here.
            retVal = OpenWindowSizeRegPath(WINDOW_SIZE_REG_PATH, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            // windowState is passed straight through, so it changes even if a later read fails.
            retVal = GetWindowSizeReg(WINDOW_SIZE_STATE, ref windowState);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            // Point.X and Point.Y are properties, which C# cannot pass by ref, so each value goes
            // through a local first.
            int x = 0, y = 0;

            retVal = GetWindowSizeReg(WINDOW_SIZE_POSITIOIN_X, ref x);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }
            windowPoint.X = x;

            retVal = GetWindowSizeReg(WINDOW_SIZE_POSITIOIN_Y, ref y);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }
            windowPoint.Y = y;

            // The same holds for Size.Width and Size.Height.
            int w = 0, h = 0;

            retVal = GetWindowSizeReg(WINDOW_SIZE_WIDTH, ref w);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }
            windowSize.Width = w;

            retVal = GetWindowSizeReg(WINDOW_SIZE_HEIGHT, ref h);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }
            windowSize.Height = h;

            // Closing on the success path too leaves mWindowSizeRegKey null for the next method
            // that opens a key.
            CloseWindowSizeRegPath();

            return true;
        }

        /// <summary>
        /// Opens WINDOW_SIZE_REG_PATH for writing, creating it if needed, and writes WindowState
        /// first. The other four values are written only when widnowStateOnly is false. Writing
        /// stops at the first failure, and values already written stay in the registry.
        /// </summary>
        public bool SetWindowReg(int windowState, System.Drawing.Point windowPoint, System.Drawing.Size windowSize, bool widnowStateOnly)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

            retVal = OpenWindowSizeRegPath(WINDOW_SIZE_REG_PATH, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = SetWindowSizeReg(WINDOW_SIZE_STATE, windowState);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }
            // State-only mode returns here, so the stored position and size keep their last saved
            // values.
            if (widnowStateOnly)
            {
                CloseWindowSizeRegPath();
                return true;
            }

            retVal = SetWindowSizeReg(WINDOW_SIZE_POSITIOIN_X, windowPoint.X);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg(WINDOW_SIZE_POSITIOIN_Y, windowPoint.Y);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg(WINDOW_SIZE_WIDTH, windowSize.Width);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg(WINDOW_SIZE_HEIGHT, windowSize.Height);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            // The key is released only after all five values are written, so a later open does not
            // drop a key that is still held.
            CloseWindowSizeRegPath();

            return true;
        }

        /// <summary>
        /// Reads the six DockPanelStruct values from the key for name. The four portions use the
        /// string overload, so a missing value yields null and the read still succeeds. The two
        /// indexes use the int overload, where a missing value fails the read.
        /// </summary>
        public bool GetDockingWindowReg(string name, ref DockPanelStruct dockPanelStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			// Example: name "Main" gives WINDOW_SIZE_REG_BASE + WINDOW_SIZE_DOCKING_REG_PATH_BASE
			// + "Main" under HKEY_CURRENT_USER.
			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name;
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = GetWindowSizeReg("DockLeftPortion", ref dockPanelStruct.DockLeftPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = GetWindowSizeReg("DockRightPortion", ref dockPanelStruct.DockRightPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = GetWindowSizeReg("DockTopPortion", ref dockPanelStruct.DockTopPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = GetWindowSizeReg("DockBottomPortion", ref dockPanelStruct.DockBottomPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = GetWindowSizeReg("ActiveDocumentPane", ref dockPanelStruct.IndexActiveDocumentPane);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = GetWindowSizeReg("ActivePane", ref dockPanelStruct.IndexActivePane);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            return true;
        }

        /// <summary>
        /// Reads Count from the Contents key, closes it, then reads one ContentN subkey per index.
        /// The caller's array is replaced before the entries are read, so on a false result it
        /// holds a new, partly filled array. A Count of 0 gives an empty array and true.
        /// </summary>
        public bool GetDockingWindowReg(string name, ref ContentStruct[] contentStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\Contents";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            int count = 0;
            retVal = GetWindowSizeReg("Count", ref count);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            // OpenWindowSizeRegPath overwrites mWindowSizeRegKey without closing it, so the parent
            // key is closed before the loop opens any child.
            CloseWindowSizeRegPath();

			// The array length comes only from the stored Count; subkeys with higher indexes are
			// not looked at.
			contentStruct = new ContentStruct[count];

            for (int i = 0; i < count; ++i)
            {
                // The index is appended with no separator: i = 2 gives ...\Contents\Content2,
                // which matches the names the writer creates.
                string sub_path = regPath + @"\Content" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                retVal = GetWindowSizeReg("PersistString", ref contentStruct[i].PersistString);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("AutoHidePortion", ref contentStruct[i].AutoHidePortion);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("IsHidden", ref contentStruct[i].IsHidden);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("IsFloat", ref contentStruct[i].IsFloat);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                    // Each ContentN key is closed before the next pass opens the following one.
                    CloseWindowSizeRegPath();
            }
            return true;
        }

        /// <summary>
        /// Reads three levels: Count on Panes; then each PaneN with DockState, ActiveContent and
        /// its own Count; then each ContentN under that pane with its RefID. As in the other
        /// readers, the caller's array is replaced early, so a failure leaves it partly filled.
        /// </summary>
        public bool GetDockingWindowReg(string name, ref PaneStruct[] paneStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\Panes";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            int count = 0;
            retVal = GetWindowSizeReg("Count", ref count);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            paneStruct = new PaneStruct[count];

            for (int i = 0; i < count; ++i)
            {
                string sub_path = regPath + @"\Pane" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                retVal = GetWindowSizeReg("DockState", ref paneStruct[i].DockState);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("ActiveContent", ref paneStruct[i].IndexActiveContent);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                // ZOrderIndex has no value in the registry and is set to -1 for every pane read
                // here.
                paneStruct[i].ZOrderIndex = -1;

                int contentCount = 0;
                // This Count sits on the PaneN key next to DockState and gives the number of
                // ContentN children of this pane, apart from the Count on the Panes key.
                retVal = GetWindowSizeReg("Count", ref contentCount);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                // The PaneN key is closed before its ContentN children are opened, because only
                // one key is held at a time.
                CloseWindowSizeRegPath();

                paneStruct[i].IndexContent = new int[contentCount];

                for (int c = 0; c < contentCount; c++)
                {
                    // Example: pane 1, content 0 gives ...\Panes\Pane1\Content0.
                    string contentpath = sub_path + @"\Content" + c;
                    retVal = OpenWindowSizeRegPath(contentpath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    retVal = GetWindowSizeReg("RefID", ref paneStruct[i].IndexContent[c]);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }

        /// <summary>
        /// Same three-level shape as the Panes reader. Each DockWindowN holds DockState,
        /// ZOrderIndex and a Count of nested panes, and each NestedPanesN child holds RefID,
        /// PrevPane, Alignment and Proportion.
        /// </summary>
        public bool GetDockingWindowReg(string name, ref DockWindowStruct[] dockWindowStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

            string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\DockWindows";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            int count = 0;
            retVal = GetWindowSizeReg("Count", ref count);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            dockWindowStruct = new DockWindowStruct[count];

            for (int i = 0; i < count; ++i)
            {
                string sub_path = regPath + @"\DockWindow" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                retVal = GetWindowSizeReg("DockState", ref dockWindowStruct[i].DockState);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("ZOrderIndex", ref dockWindowStruct[i].ZOrderIndex);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                int paneCount = 0;
                retVal = GetWindowSizeReg("Count", ref paneCount);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();

                dockWindowStruct[i].NestedPanes = new NestedPane[paneCount];

                for (int p = 0; p < paneCount; p++)
                {
                    // The subkey name is the plural "NestedPanes" plus the index, e.g.
                    // DockWindow0\NestedPanes1, and it must match what SetDockingWindowReg writes.
                    string panepath = sub_path + @"\NestedPanes" + p;
                    retVal = OpenWindowSizeRegPath(panepath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    // The stored RefID value fills IndexPane.
                    retVal = GetWindowSizeReg("RefID", ref dockWindowStruct[i].NestedPanes[p].IndexPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = GetWindowSizeReg("PrevPane", ref dockWindowStruct[i].NestedPanes[p].IndexPrevPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = GetWindowSizeReg("Alignment", ref dockWindowStruct[i].NestedPanes[p].Alignment);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    // Proportion is read as a string, so a missing value leaves null and does not
                    // stop the read.
                    retVal = GetWindowSizeReg("Proportion", ref dockWindowStruct[i].NestedPanes[p].Proportion);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }

        /// <summary>
        /// Reads FloatWindows the same way as the DockWindows overload, with a string Bounds value
        /// in place of DockState on each FloatWindowN key.
        /// </summary>
        public bool GetDockingWindowReg(string name, ref FloatWindowStruct[] floatWindowStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\FloatWindows";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            int count = 0;
            retVal = GetWindowSizeReg("Count", ref count);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

			floatWindowStruct = new FloatWindowStruct[count];

            for (int i = 0; i < count; ++i)
            {
                string sub_path = regPath + @"\FloatWindow" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                // Bounds goes through the string overload, so a missing value becomes null without
                // failing.
                retVal = GetWindowSizeReg("Bounds", ref floatWindowStruct[i].Bounds);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = GetWindowSizeReg("ZOrderIndex", ref floatWindowStruct[i].ZOrderIndex);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                int paneCount = 0;
                retVal = GetWindowSizeReg("Count", ref paneCount);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();

				floatWindowStruct[i].NestedPanes = new NestedPane[paneCount];

                for (int p = 0; p < paneCount; p++)
                {
                    string panepath = sub_path + @"\NestedPanes" + p;
                    retVal = OpenWindowSizeRegPath(panepath, REGISTRY_OPE_OPEN_MODE.MODE_READ);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    retVal = GetWindowSizeReg("RefID", ref floatWindowStruct[i].NestedPanes[p].IndexPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = GetWindowSizeReg("PrevPane", ref floatWindowStruct[i].NestedPanes[p].IndexPrevPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = GetWindowSizeReg("Alignment", ref floatWindowStruct[i].NestedPanes[p].Alignment);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = GetWindowSizeReg("Proportion", ref floatWindowStruct[i].NestedPanes[p].Proportion);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }

        /// <summary>
        /// Opens or creates the key for name and writes the six DockPanelStruct values. Null
        /// portion strings are stored as empty strings by the string helper, and writing stops at
        /// the first failure.
        /// </summary>
        public bool SetDockingWindowReg(string name, DockPanelStruct dockPanelStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name;
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = SetWindowSizeReg("DockLeftPortion", dockPanelStruct.DockLeftPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg("DockRightPortion", dockPanelStruct.DockRightPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg("DockTopPortion", dockPanelStruct.DockTopPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg("DockBottomPortion", dockPanelStruct.DockBottomPortion);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg("ActiveDocumentPane", dockPanelStruct.IndexActiveDocumentPane);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            retVal = SetWindowSizeReg("ActivePane", dockPanelStruct.IndexActivePane);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            return true;
        }

        /// <summary>
        /// Writes Count as the array length, then one ContentN subkey per element, creating any
        /// that are missing. Subkeys with higher indexes left from an earlier, larger save are not
        /// removed; the reader skips them because it loops only up to Count. Example: the last save
        /// had 5 entries, this one has 3, so Count becomes 3, Content0 to Content2 are overwritten
        /// and Content3 to Content4 stay.
        /// </summary>
        public bool SetDockingWindowReg(string name, ContentStruct[] contentStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\Contents";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            // Count is written before any entry, so a failure partway leaves Count at the new
            // length while later ContentN keys still hold older data or do not exist.
            retVal = SetWindowSizeReg("Count", contentStruct.Length);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            for (int i = 0; i < contentStruct.Length; ++i)
            {
                string sub_path = regPath + @"\Content" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                // A null PersistString is stored as an empty string, so after a save and reload it
                // comes back as "".
                retVal = SetWindowSizeReg("PersistString", contentStruct[i].PersistString);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("AutoHidePortion", contentStruct[i].AutoHidePortion);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("IsHidden", contentStruct[i].IsHidden);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("IsFloat", contentStruct[i].IsFloat);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();
            }
            return true;
        }

        /// <summary>
        /// Writes Panes in the same layout the reader expects: Count, then PaneN with DockState,
        /// ActiveContent and a Count, then ContentN children with RefID. ZOrderIndex is not
        /// written.
        /// </summary>
        public bool SetDockingWindowReg(string name, PaneStruct[] paneStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\Panes";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = SetWindowSizeReg("Count", paneStruct.Length);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

            for (int i = 0; i < paneStruct.Length; ++i)
            {
                string sub_path = regPath + @"\Pane" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                retVal = SetWindowSizeReg("DockState", paneStruct[i].DockState);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("ActiveContent", paneStruct[i].IndexActiveContent);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                int contentLength = 0;

                // A null IndexContent counts as empty: Count 0 is written and no ContentN children
                // are created.
                if (paneStruct[i].IndexContent != null)
                {
                    contentLength = paneStruct[i].IndexContent.Length;
                }
                retVal = SetWindowSizeReg("Count", contentLength);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();

                // Writes one RefID per content index. Children left from a save with more entries
                // stay, but the stored Count hides them from the reader.
                for (int c = 0; c < contentLength; ++c)
                {
                    string contentpath = sub_path + @"\Content" + c;
                    retVal = OpenWindowSizeRegPath(contentpath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    retVal = SetWindowSizeReg("RefID", paneStruct[i].IndexContent[c]);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors the DockWindows reader. Count goes on the DockWindows key, DockState,
        /// ZOrderIndex and a nested Count go on each DockWindowN, and the NestedPanesN children get
        /// RefID, PrevPane, Alignment and Proportion.
        /// </summary>
        public bool SetDockingWindowReg(string name, DockWindowStruct[] dockWindowStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\DockWindows";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = SetWindowSizeReg("Count", dockWindowStruct.Length);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

			for (int i = 0; i < dockWindowStruct.Length; ++i)
            {
                string sub_path = regPath + @"\DockWindow" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                retVal = SetWindowSizeReg("DockState", dockWindowStruct[i].DockState);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("ZOrderIndex", dockWindowStruct[i].ZOrderIndex);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                int nestedLength = 0;

                // Null NestedPanes counts as empty, so Count 0 is written and the inner loop does
                // not run.
                if (dockWindowStruct[i].NestedPanes != null)
                {
                    nestedLength = dockWindowStruct[i].NestedPanes.Length;
                }
                retVal = SetWindowSizeReg("Count", nestedLength);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();

                for (int n = 0; n < nestedLength; ++n)
                {
                    // Uses the same "NestedPanes" plus index naming as the reader, so a saved
                    // layout can be loaded back.
                    string nestedpath = sub_path + @"\NestedPanes" + n;
                    retVal = OpenWindowSizeRegPath(nestedpath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    retVal = SetWindowSizeReg("RefID", dockWindowStruct[i].NestedPanes[n].IndexPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("PrevPane", dockWindowStruct[i].NestedPanes[n].IndexPrevPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("Alignment", dockWindowStruct[i].NestedPanes[n].Alignment);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("Proportion", dockWindowStruct[i].NestedPanes[n].Proportion);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors the FloatWindows reader, with Bounds in place of DockState. Otherwise it works
        /// exactly like the DockWindows writer, including treating null NestedPanes as empty.
        /// </summary>
        public bool SetDockingWindowReg(string name, FloatWindowStruct[] floatWindowStruct)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;

			string regPath = WINDOW_SIZE_DOCKING_REG_PATH_BASE + name + @"\FloatWindows";
            retVal = OpenWindowSizeRegPath(regPath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

            retVal = SetWindowSizeReg("Count", floatWindowStruct.Length);
            if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
            {
                CloseWindowSizeRegPath();
                return false;
            }

            CloseWindowSizeRegPath();

			for (int i = 0; i < floatWindowStruct.Length; ++i)
            {
                string sub_path = regPath + @"\FloatWindow" + i;
                retVal = OpenWindowSizeRegPath(sub_path, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                // A null Bounds is stored as an empty string by the string helper.
                retVal = SetWindowSizeReg("Bounds", floatWindowStruct[i].Bounds);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                retVal = SetWindowSizeReg("ZOrderIndex", floatWindowStruct[i].ZOrderIndex);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                int nestedLength = 0;

                if (floatWindowStruct[i].NestedPanes != null)
                {
                    nestedLength = floatWindowStruct[i].NestedPanes.Length;
                }
                retVal = SetWindowSizeReg("Count", nestedLength);
                if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                {
                    CloseWindowSizeRegPath();
                    return false;
                }

                CloseWindowSizeRegPath();

                for (int n = 0; n < nestedLength; ++n)
                {
                    string nestedpath = sub_path + @"\NestedPanes" + n;
                    retVal = OpenWindowSizeRegPath(nestedpath, REGISTRY_OPE_OPEN_MODE.MODE_WRITE);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal) return false;

                    retVal = SetWindowSizeReg("RefID", floatWindowStruct[i].NestedPanes[n].IndexPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("PrevPane", floatWindowStruct[i].NestedPanes[n].IndexPrevPane);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("Alignment", floatWindowStruct[i].NestedPanes[n].Alignment);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    retVal = SetWindowSizeReg("Proportion", floatWindowStruct[i].NestedPanes[n].Proportion);
                    if (REGISTRY_OPE_RESULT.RESULT_SUCCESS != retVal)
                    {
                        CloseWindowSizeRegPath();
                        return false;
                    }

                    CloseWindowSizeRegPath();
                }
            }

            return true;
        }


        /// <summary>
        /// Reads the AppMain string from HKEY_LOCAL_MACHINE through the inherited GetRegString. It
        /// returns true only on RESULT_SUCCESS, and commandName holds whatever GetRegString put
        /// there.
        /// </summary>
        public bool GetEManualViewerCommand(ref string commandName) {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;
            bool bRet = false;
            string txName = "";

            txName = EMANUAL_VIEWER_REG;
            retVal = GetRegString(
                REGISTRY_OPE_REG_KIND.KIND_LOCAL_MACHINE
                , txName
                , EMANUAL_VIEWER_APP_MAIN
                , ref commandName
            );
            if (retVal == REGISTRY_OPE_RESULT.RESULT_SUCCESS)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Reads the connection value from HKEY_CURRENT_USER as raw bytes through the inherited
        /// GetRegBinary. The array is not parsed here, and true means only that GetRegBinary
        /// reported success.
        /// </summary>
        public bool GetConnectionData(ref byte[] bCnctData)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;
            bool bRet = false;

            retVal = GetRegBinary(
                REGISTRY_OPE_REG_KIND.KIND_CURRENT_USER,
                CONNECTION_DATA_PATH_GPPW2,
                CONNECTION_DATA_KEY_GPPW2,
                ref bCnctData
            );
            if (retVal == REGISTRY_OPE_RESULT.RESULT_SUCCESS)
            {
                bRet = true;
            }

            return bRet;
        }

        /// <summary>
        /// Reads StartIONumber from REGPATH_FLEXIO under HKEY_CURRENT_USER as a string. It is
        /// returned unparsed, so any conversion to a number is left to the caller.
        /// </summary>
        public bool GetRegStartIoNum(ref string szStrIoNumber)
        {
            REGISTRY_OPE_RESULT retVal = GetRegString(REGISTRY_OPE_REG_KIND.KIND_CURRENT_USER,
                                         REGPATH_FLEXIO,
                                         START_IO_REG_KEY_NAME,
                                         ref szStrIoNumber);
            if (retVal != REGISTRY_OPE_RESULT.RESULT_SUCCESS) 
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes the start IO number back as a string under HKEY_CURRENT_USER, to the same key and
        /// value name that GetRegStartIoNum reads.
        /// </summary>
        public bool SetRegStartIoNum(string szStrIoNumber)
        {
            REGISTRY_OPE_RESULT retVal = SetRegString(REGISTRY_OPE_REG_KIND.KIND_CURRENT_USER,
                                            REGPATH_FLEXIO,
                                            START_IO_REG_KEY_NAME,
                                            szStrIoNumber);
            if (retVal != REGISTRY_OPE_RESULT.RESULT_SUCCESS)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the File Location string from HKEY_LOCAL_MACHINE, so the path comes from a
        /// machine-wide key and not the per-user tree.
        /// </summary>
        public bool GetRegGXLogViewStartPath(ref string szLogViewerPath)
        {
            REGISTRY_OPE_RESULT retVal = GetRegString(REGISTRY_OPE_REG_KIND.KIND_LOCAL_MACHINE,
                                         LOGVIEWER_PATH,
                                         FILE_LOCATION_REG_KEY_NAME,
                                         ref szLogViewerPath);
            if (retVal != REGISTRY_OPE_RESULT.RESULT_SUCCESS)
            {
                return false;
            }
            return true;
        }

        // ウィンドウサイズ関連 レジストリへのパスをオープンして、ハンドル保持して関数のスコープを出ても、オープンした状態をキープし、
        // 関数外でクローズして初めて閉じる。
        private REGISTRY_OPE_RESULT OpenWindowSizeRegPath(string szRegPath, REGISTRY_OPE_OPEN_MODE openMode)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;
            bool bRet = false;
            string txRegPath = "";

            // The field is cleared first, so the outcome depends only on whether a new key lands
            // in it. Any key still held at this point is dropped without being closed, which is
            // why callers close before each open.
            mWindowSizeRegKey = null;

            // HKEY_CURRENT_USER のレジストリパスを作る
            txRegPath = WINDOW_SIZE_REG_BASE + szRegPath;
            // WINDOW_SIZE_REG_BASE adds SOFTWARE\ to the relative path, so every window and
            // docking key is opened under HKEY_CURRENT_USER.
            bRet = OpenRegPath(
                REGISTRY_OPE_REG_KIND.KIND_CURRENT_USER,
                txRegPath,
                ref mWindowSizeRegKey,
                openMode
            );
            if (!bRet)
            {
                // ウインドウサイズのレジストリのオープンに失敗し、登録モードならば新規にレジストリパスをつくる
                if (openMode == REGISTRY_OPE_OPEN_MODE.MODE_WRITE)
                {
                    // CreateSubKey opens the key if it exists, or creates it together with any
                    // missing parent keys, and returns it writable. Any exception is swallowed and
                    // leaves the field null, which becomes RESULT_OPEN_ERR below.
                    try
                    {
                        mWindowSizeRegKey = Registry.CurrentUser.CreateSubKey(txRegPath);
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            // Success depends on the field and not on bRet, so a key created in write mode counts
            // as a successful open.
            if (mWindowSizeRegKey == null)
            {
                retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
            }

            return retVal;
        }

        /// <summary>
        /// Does nothing when no key is held, so every exit path can call it. Resetting the field to
        /// null marks that no key is held.
        /// </summary>
        private void CloseWindowSizeRegPath()
        {
            if (mWindowSizeRegKey != null)
            {
                CloseRegPath(mWindowSizeRegKey);
                mWindowSizeRegKey = null;
            }
        }

        /// <summary>
        /// GetValue returns an object, and the cast unboxes it. A missing value gives null, whose
        /// unboxing throws, and a value stored as a string throws InvalidCastException. Both are
        /// logged and turned into RESULT_OPEN_ERR with iVal unchanged. When no key is held, nothing
        /// is read and RESULT_SUCCESS is returned.
        /// </summary>
        private REGISTRY_OPE_RESULT GetWindowSizeReg(string szRegKeyName, ref int iVal)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;

            if (mWindowSizeRegKey != null)
            {
                try
                {
                    iVal = (int)(mWindowSizeRegKey.GetValue(szRegKeyName));
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
                }
            }

            return retVal;
        }
        // レジストリ 値の設定 
        private REGISTRY_OPE_RESULT SetWindowSizeReg(string szRegKeyName, int iVal)
        {
            // Writes the int as a DWORD. Exceptions, such as writing to a key opened without write
            // access, are logged and reported as RESULT_OPEN_ERR. With no key held, nothing is
            // written and success is returned.
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;

            if (mWindowSizeRegKey != null)
            {
                try
                {
                    mWindowSizeRegKey.SetValue(szRegKeyName, iVal, RegistryValueKind.DWord);
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Casting null to string succeeds, so a missing value sets szVal to null and still returns
        /// success. A value of another kind, such as a DWORD, throws InvalidCastException, which is
        /// logged and returned as RESULT_OPEN_ERR.
        /// </summary>
        private REGISTRY_OPE_RESULT GetWindowSizeReg(string szRegKeyName, ref string szVal)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;

            if (mWindowSizeRegKey != null)
            {
                try
                {
                    szVal = (string)(mWindowSizeRegKey.GetValue(szRegKeyName));
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
                }
            }

            return retVal;
        }

        // レジストリ 値の設定 
        private REGISTRY_OPE_RESULT SetWindowSizeReg(string szRegKeyName, string szVal)
        {
            REGISTRY_OPE_RESULT retVal = REGISTRY_OPE_RESULT.RESULT_SUCCESS;

            // Null becomes an empty string because RegistryKey.SetValue throws on a null value.
            // This keeps missing strings from failing a whole save.
            string val = "";

            if (szVal != null)
            {
                val = szVal;
            }

            if (mWindowSizeRegKey != null)
            {
                try
                {
                    mWindowSizeRegKey.SetValue(szRegKeyName, val, RegistryValueKind.String);
                }
                catch (Exception e)
                {
                    Logger.Warn(e.Message);
                    retVal = REGISTRY_OPE_RESULT.RESULT_OPEN_ERR;
                }
            }

            return retVal;
        }
    }
}
