/*
 * Lists the compare results that did not match, one row per item. The list's last column is headed
 * with the name of the compared source. The constructor sets the kind, builds the list through
 * InitializeComponent, then adds columns and rows, so UnmatchCount is valid right after
 * construction.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 照合結果一覧画面(一致しなかった項目を一覧表示する)
    /// </summary>
    public class VerifyListForm : Form
    {
        private ListView mListView;

        /// <param name="kind">照合種別(ユニット照合/プロジェクト照合)</param>
        /// <param name="readName">比較先の名前(ファイル名またはユニット名)</param>
        /// <param name="verifyList">VerifyInfoClassで作成した照合結果</param>
        internal VerifyListForm(VERIFY_KIND kind, string readName, List<VerifyInfoClass.stVerifyControlInfo> verifyList)
        {
            this.Kind = kind;
            InitializeComponent();

            // Project comparison gets the project-compare title, and any other kind gets the
            // online unit verify title. The & menu mnemonic marker is removed before the compared
            // name is appended.
            string title = (VERIFY_KIND.PROJECT_VERIFY == kind) ? Properties.Resources.MenuProjectCompare : Properties.Resources.MenuOnlineUnitVerify;
            this.Text = title.Replace("&", "") + " - " + readName;

            this.mListView.Columns.Add(Properties.Resources.VerifyList_Tab, 140);
            this.mListView.Columns.Add(Properties.Resources.VerifyList_Parts, 140);
            this.mListView.Columns.Add(Properties.Resources.VerifyList_Item, 180);
            this.mListView.Columns.Add(Properties.Resources.VerifyList_Disp, 140);
            this.mListView.Columns.Add(readName, 140);

            // Matching entries are skipped, so the row count equals the number of unmatched items.
            foreach (VerifyInfoClass.stVerifyControlInfo info in verifyList)
            {
                if (VerifyInfoClass.VERIFY_RESULT.MATCH == info.Result)
                {
                    continue;
                }
                // Falls back to the read side's part name when the displayed part name is empty.
                string parts = string.IsNullOrEmpty(info.DispPartsName) ? info.ReadPartsName : info.DispPartsName;
                ListViewItem item = new ListViewItem(new string[] { info.TabName, parts, info.ObjName, info.DispValue, info.ReadValue });
                // Each row keeps its source result in Tag.
                item.Tag = info;
                this.mListView.Items.Add(item);
            }
        }

        /// <summary>
        /// 照合種別
        /// </summary>
        public VERIFY_KIND Kind { get; private set; }

        /// <summary>
        /// 一致しなかった項目の数
        /// </summary>
        public int UnmatchCount
        {
            get { return this.mListView.Items.Count; }
        }

        private void InitializeComponent()
        {
            this.mListView = new ListView();
            this.SuspendLayout();

            this.mListView.Dock = DockStyle.Fill;
            this.mListView.View = View.Details;
            this.mListView.FullRowSelect = true;
            this.mListView.GridLines = true;
            this.mListView.HideSelection = false;
            this.mListView.MultiSelect = false;

            this.ClientSize = new Size(760, 360);
            this.Controls.Add(this.mListView);
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "VerifyListForm";
            this.ResumeLayout(false);
        }
    }
}
