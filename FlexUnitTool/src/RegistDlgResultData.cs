/*
 * Holds what the watch-item registration dialog returns as four values, all set once in the
 * constructor and then exposed through read-only properties. Three are string-keyed dictionaries
 * and the fourth is a single name.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 監視項目登録ダイアログの結果
    /// </summary>
    public class RegistDlgResultData
    {
        /// <summary>
        /// Keeps the passed objects as references, without copying them. Any later change the
        /// caller makes to these dictionaries or lists shows through the properties. No argument is
        /// checked for null.
        /// </summary>
        public RegistDlgResultData(Dictionary<string, Dictionary<string, CounterInfo>> counterInfoDicDic,
                                   Dictionary<string, List<TreeNode>> rightTreeViewRootNodeDic,
                                   Dictionary<string, bool> isEditedFlagDic,
                                   string lastSelectedWatchWindow)
        {
            CounterInfoDicDic = counterInfoDicDic;
            RightTreeViewRootNodeDic = rightTreeViewRootNodeDic;
            IsEditedFlagDic = isEditedFlagDic;
            LastSelectedWatchWindow = lastSelectedWatchWindow;
        }

        /// <summary>ウォッチ窓毎のカウンタ情報(カウンタ名→カウンタ情報)</summary>
        public Dictionary<string, Dictionary<string, CounterInfo>> CounterInfoDicDic { get; private set; }

        /// <summary>ウォッチ窓毎の登録項目ツリーのルートノード(チェックされたノードを表示する)</summary>
        public Dictionary<string, List<TreeNode>> RightTreeViewRootNodeDic { get; private set; }

        /// <summary>ウォッチ窓毎の編集有無</summary>
        public Dictionary<string, bool> IsEditedFlagDic { get; private set; }

        /// <summary>最後に選択していたウォッチ窓</summary>
        public string LastSelectedWatchWindow { get; private set; }
    }
}
