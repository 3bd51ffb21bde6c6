/*
 * Checks, before a user action runs, whether free physical memory covers a fixed requirement for
 * that action, given in megabytes. Each EVENT value is used as a position in mMemoryList, so the
 * enum and the table must keep the same order and length. ChkFreeMemory reads available physical
 * memory through ComputerInfo, converts the table's megabyte figure to bytes and compares the two.
 * When memory is short it can show an information message, chosen by MsgKind, and returns false;
 * otherwise it returns true without any message.
 */
using Microsoft.VisualBasic.Devices;
using System.Windows.Forms;

namespace FlexUnitTool {
    class MemoryClass {
        /// <summary>
        /// The numeric value of each member is its index into mMemoryList, so a new event goes just
        /// before MAX and needs an entry at the same position in the table.
        /// </summary>
        public enum EVENT {
            MULTIPLE_BOOT = 0,
            MENU_CLICK_NEW,
            MENU_CLICK_OPEN,
            MENU_CLICK_VERIFY,
            MENU_CLICK_UNDO,
            MENU_CLICK_REDO,
            MENU_CLICK_PASTE,
            MENU_CLICK_ADD_PASTE,
            MENU_CLICK_BLOCK_DELETE,
            MENU_CLICK_COMMENT_ADD,
            MENU_CLICK_ZOOM_IN,
            MENU_CLICK_ZOOM_OUT,
            MENU_CLICK_COMMENT_DISP,
            MENU_CLICK_UNIT_READ,
            MENU_CLICK_MONITOR_START,
            TOOLBAR_CLICK_NEW,
            TOOLBAR_CLICK_OPEN,
            TOOLBAR_CLICK_UNDO,
            TOOLBAR_CLICK_REDO,
            TOOLBAR_CLICK_PASTE,
            TOOLBAR_CLICK_COMMENT_ADD,
            TOOLBAR_CLICK_UNIT_READ,
            TOOLBAR_CLICK_MONITOR_START,
            TOOLBAR_CLICK_ZOOM_IN,
            TOOLBAR_CLICK_ZOOM_OUT,
            TOOLBAR_SCALE_COMBOBOX_KEYDOWN,
            TOOLBAR_SCALE_COMBOBOX_LIST_CLOSE,
            CIRCUIT_BASE_KEY_DOWN,
            ALLCIRCUIT_DROP,
            ALLCIRCUIT_CONTEXTMENU_COMMENT_ADD,
            ALLCIRCUIT_CONTEXTMENU_COMMENT_PASTE,
            ALLCIRCUIT_CONTEXTMENU_LINE_DELETE,
            COUNTERDETAIL_CONTEXTMENU_COMMENT_ADD,
            COUNTERDETAIL_CONTEXTMENU_COMMENT_PASTE,
            COUNTERDETAIL_CONTEXTMENU_LINE_DELETE,
            NAVIGATION_CONTEXTMENU_BLOCK_DELETE,
            PATTERN_GEN_ALL_DISP_CHECK,
            PRINT_FORM_PREVIEW_DISP,
            PRINT_FORM_PRINT,
            ZOOM_DLG_OK,
            UNIT_BASE_CONTEXTMENU_BLOCK_DELETE,
            UNIT_BASE_CONTEXTMENU_PASTE,
            UNIT_BASE_KEY_DOWN,
            UNIT_PATTERN_GEN_SETTEING_BTN,
            /// <summary>
            /// Count marker with no table entry; passing it to ChkFreeMemory indexes one past the
            /// end of mMemoryList and throws IndexOutOfRangeException.
            /// </summary>
            MAX
        };
        /// <summary>
        /// Required free memory sizes in megabytes, with the number itself as the enum value;
        /// ChkFreeMemory multiplies it by CONST_CONVERT_MB to get bytes.
        /// </summary>
        private enum MEMORY_VALUE
        {
            VALUE_50 = 50,
            VALUE_150 = 150,
            VALUE_250 = 250,
            VALUE_350 = 350,
            VALUE_500 = 500,
            VALUE_1024 = 1024,
        }
        /// <summary>
        /// Required megabytes per event, matched purely by position; for example MENU_CLICK_OPEN
        /// has value 2, so element 2 gives 350 MB, and reordering either list silently pairs events
        /// with the wrong size.
        /// </summary>
        private static int[] mMemoryList =
        {
            (int)MEMORY_VALUE.VALUE_1024,                                               //MULTIPLE_BOOT
            (int)MEMORY_VALUE.VALUE_250,                                                //MENU_CLICK_NEW
            (int)MEMORY_VALUE.VALUE_350,                                                //MENU_CLICK_OPEN
            (int)MEMORY_VALUE.VALUE_150,                                                //MENU_CLICK_VERIFY
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_UNDO
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_REDO
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_PASTE
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_ADD_PASTE
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_BLOCK_DELETE
            (int)MEMORY_VALUE.VALUE_150,                                                //MENU_CLICK_COMMENT_ADD
            (int)MEMORY_VALUE.VALUE_250,                                                //MENU_CLICK_ZOOM_IN
            (int)MEMORY_VALUE.VALUE_250,                                                //MENU_CLICK_ZOOM_OUT
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_COMMENT_DISP
            (int)MEMORY_VALUE.VALUE_250,                                                //MENU_CLICK_UNIT_READ
            (int)MEMORY_VALUE.VALUE_500,                                                //MENU_CLICK_MONITOR_START
            (int)MEMORY_VALUE.VALUE_250,                                                //TOOLBAR_CLICK_NEW
            (int)MEMORY_VALUE.VALUE_350,                                                //TOOLBAR_CLICK_OPEN
            (int)MEMORY_VALUE.VALUE_500,                                                //TOOLBAR_CLICK_UNDO
            (int)MEMORY_VALUE.VALUE_500,                                                //TOOLBAR_CLICK_REDO
            (int)MEMORY_VALUE.VALUE_500,                                                //TOOLBAR_CLICK_PASTE
            (int)MEMORY_VALUE.VALUE_150,                                                //TOOLBAR_CLICK_COMMENT_ADD
            (int)MEMORY_VALUE.VALUE_250,                                                //TOOLBAR_CLICK_UNIT_READ
            (int)MEMORY_VALUE.VALUE_500,                                                //TOOLBAR_CLICK_MONITOR_START
            (int)MEMORY_VALUE.VALUE_250,                                                //TOOLBAR_CLICK_ZOOM_IN
            (int)MEMORY_VALUE.VALUE_250,                                                //TOOLBAR_CLICK_ZOOM_OUT
            (int)MEMORY_VALUE.VALUE_250,                                                //TOOLBAR_SCALE_COMBOBOX_KEYDOWN
            (int)MEMORY_VALUE.VALUE_250,                                               //TOOLBAR_SCALE_COMBOBOX_LIST_CLOSE
            (int)MEMORY_VALUE.VALUE_500,                                                //CIRCUIT_BASE_KEY_DOWN
            (int)MEMORY_VALUE.VALUE_500,                                                //ALLCIRCUIT_DROP
            (int)MEMORY_VALUE.VALUE_150,                                                //ALLCIRCUIT_CONTEXTMENU_COMMENT_ADD
            (int)MEMORY_VALUE.VALUE_150,                                                //ALLCIRCUIT_CONTEXTMENU_COMMENT_PASTE
            (int)MEMORY_VALUE.VALUE_500,                                                //ALLCIRCUIT_CONTEXTMENU_LINE_DELETE
            (int)MEMORY_VALUE.VALUE_150,                                                //COUNTERDETAIL_CONTEXTMENU_COMMENT_ADD
            (int)MEMORY_VALUE.VALUE_150,                                                //COUNTERDETAIL_CONTEXTMENU_COMMENT_PASTE
            (int)MEMORY_VALUE.VALUE_350,                                                //COUNTERDETAIL_CONTEXTMENU_LINE_DELETE
            (int)MEMORY_VALUE.VALUE_350,                                                //NAVIGATION_CONTEXTMENU_BLOCK_DELETE
            (int)MEMORY_VALUE.VALUE_150,                                                //PATTERN_GEN_ALL_DISP_CHECK
            (int)MEMORY_VALUE.VALUE_250,                                                //PRINT_FORM_PREVIEW_DISP
            (int)MEMORY_VALUE.VALUE_250,                                                //PRINT_FORM_PRINT
            (int)MEMORY_VALUE.VALUE_250,                                                //ZOOM_DLG_OK
            (int)MEMORY_VALUE.VALUE_500,                                                //UNIT_BASE_CONTEXTMENU_BLOCK_DELETE
            (int)MEMORY_VALUE.VALUE_500,                                                //UNIT_BASE_CONTEXTMENU_PASTE
            (int)MEMORY_VALUE.VALUE_500,                                                //UNIT_BASE_KEY_DOWN
            (int)MEMORY_VALUE.VALUE_150,                                                //UNIT_PATTERN_GEN_SETTEING_BTN
        };


        /// <summary>
        /// Chooses whether a failed check shows a message box (NORMAL) or returns false silently
        /// (NONE).
        /// </summary>
        public enum MsgKind
        {
            NONE = 0,
            NORMAL,
        }

        /// <summary>
        /// Bytes per megabyte, 1,048,576; held as ulong so the byte requirement is computed in
        /// ulong and compared directly with AvailablePhysicalMemory.
        /// </summary>
        private const ulong CONST_CONVERT_MB = 1024 * 1024;

        /// <summary>
        /// Returns true when available physical memory is at least the event's requirement; e.g.
        /// MULTIPLE_BOOT needs 1024 MB = 1,073,741,824 bytes, so with 800 MB free it returns false.
        /// </summary>
        public static bool ChkFreeMemory(EVENT eventKind, MsgKind messageKind)
        {
            /* インスタンスを作る */
            ComputerInfo ci = new ComputerInfo();

            /* 空き物理メモリをバイト単位で取得する */
            ulong nAvailablePhysicalMemSize = ci.AvailablePhysicalMemory;

            /* イベントに応じた必要メモリを取得する */
            ulong nNeedMemSize = (ulong)mMemoryList[(int)eventKind];

            /* 必要メモリ計算 */
            ulong nNeedMFreeMemSize = nNeedMemSize * CONST_CONVERT_MB;

            // Strict comparison: free memory exactly equal to the requirement still passes.
            if (nNeedMFreeMemSize > nAvailablePhysicalMemSize)
            {
                // With NONE no message is shown and only the false result reports the shortage.
                if (messageKind == MsgKind.NORMAL)
                {
                    // Text comes from the resource file and the title from
                    // ConstClass.APPLICATION_NAME; the call blocks until the user presses OK.
                    MessageBox.Show(Properties.Resources.Memory_NeedMemory_ErrMsg,
                        ConstClass.APPLICATION_NAME, 
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
                // Returned after any message, so the caller gets false whether or not a message
                // was shown.
                return false;
            }
            return true;
        }
    }
}
