/*
 * A Windows Forms dialog that lets the user pick watch items from a tree of every grid row on the
 * left and collect them in a per-window tree on the right. The constructor builds one right-hand
 * TreeView per watch window from that window's visible grid rows and stacks them all in
 * panelRight. The watch window combo box then decides which right tree is shown and which window's
 * rows fill the left tree. Add and delete actions edit only the shown right tree and mark that
 * window as edited. After the dialog closes, GetResultData reports the root nodes of each edited
 * window along with the counter information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FlexUnitTool.ExtensionMethods.Watch;
using FlexUnitTool.ExtensionMethods.Watch.RegistDlg;
using FlexUnitTool.Properties;

namespace FlexUnitTool
{
    /// <summary>
    /// 監視項目登録ダイアログ
    /// 左のツリー(ウォッチ可能な項目)から右のツリー(登録項目)へ項目を追加・削除する
    /// </summary>
    public class RegistDlg : Form
    {
        /// <summary>
        /// Both dictionaries are keyed by watch window name: one TreeView per window stays alive
        /// for the dialog's lifetime, so edits survive switching windows, and the flag records
        /// whether that window's tree or counter kind was changed.
        /// </summary>
        private readonly RegistDlgInputData mInput;
        private readonly Dictionary<string, TreeView> mRightTreeViewDic = new Dictionary<string, TreeView>();
        private readonly Dictionary<string, bool> mIsEditedFlagDic = new Dictionary<string, bool>();

        private ComboBox comboBoxWatchWindow;
        private TreeView treeViewLeft;
        private Panel panelRight;
        private ComboBox comboBoxCounterKind;
        private Label labelCounterKind;
        private Button buttonAdd;
        private Button buttonDelete;
        private Button buttonRegist;
        private Button buttonCancel;

        /// <summary>
        /// 監視項目登録ダイアログ
        /// </summary>
        /// <param name="input">ウォッチ窓毎のグリッドとカウンタ情報、ウォッチ状態</param>
        /// <param name="watchWindowName">対象のウォッチ窓名</param>
        public RegistDlg(RegistDlgInputData input, string watchWindowName)
        {
            InitializeComponent();

            mInput = input;
            this.Text = Resources.WatchRegist;
            this.labelCounterKind.Text = Resources.WatchRegistDlgCounterKind;
            this.buttonAdd.Text = Resources.WatchRegistDlgAdd;
            this.buttonDelete.Text = Resources.WatchRegistDlgDelete;
            this.buttonRegist.Text = Resources.WatchRegist.TrimEnd('.');
            this.buttonCancel.Text = Resources.WatchRegistDlgCancel;
            // The item order must match the CounterKind values, because the combo index is cast to
            // and from CounterKind elsewhere.
            this.comboBoxCounterKind.Items.AddRange(ConstClass.CounterNodeName);

            foreach (var item in mInput.GridDic)
            {
                var rightTree = new TreeView();
                rightTree.Dock = DockStyle.Fill;
                rightTree.HideSelection = false;
                rightTree.Visible = false;
                // Hidden grid rows are left out at every depth, so the right tree starts as the
                // currently displayed watch items.
                foreach (C1.Win.C1FlexGrid.Node gridNode in item.Value.Nodes.Where(node => node.Row.Visible))
                {
                    rightTree.Nodes.Add(CreateTreeNode(gridNode, true));
                }
                rightTree.ExpandAll();
                this.panelRight.Controls.Add(rightTree);

                mRightTreeViewDic.Add(item.Key, rightTree);
                mIsEditedFlagDic.Add(item.Key, false);
                // Items are added in the same order as GridDic.Keys, which SelectedWatchWindowName
                // relies on to map an index back to a key.
                this.comboBoxWatchWindow.Items.Add(item.Key.ConvertToDisplayText());
            }

            // IndexOf returns -1 for an unknown name, so Math.Max falls back to the first window;
            // setting the index raises SelectedIndexChanged, which shows the matching right tree
            // and builds the left tree.
            this.comboBoxWatchWindow.SelectedIndex = Math.Max(0, mInput.GridDic.Keys.ToList().IndexOf(watchWindowName));
        }

        /// <summary>
        /// ダイアログの結果を取得する
        /// </summary>
        public RegistDlgResultData GetResultData()
        {
            var rightTreeViewRootNodeDic = new Dictionary<string, List<TreeNode>>();
            // Windows that were never touched are left out of the result, so only their flag
            // (false) is reported.
            foreach (var item in mRightTreeViewDic.Where(pair => mIsEditedFlagDic[pair.Key]))
            {
                rightTreeViewRootNodeDic.Add(item.Key, item.Value.Nodes.Cast<TreeNode>().ToList());
            }

            return new RegistDlgResultData(mInput.CounterInfoDicDic, rightTreeViewRootNodeDic,
                                           new Dictionary<string, bool>(mIsEditedFlagDic), SelectedWatchWindowName);
        }

        /// <summary>
        /// モニタ異常時はダイアログを閉じる(異常はメイン画面が表示する)
        /// </summary>
        public void RegistDlg_MonitorErrorEventForDlalog(object sender, MonitorErrorEventArgs e)
        {
            if (this.InvokeRequired)
            {
                // Events from another thread are re-posted to the UI thread, and the return keeps
                // the close from running off that thread.
                this.BeginInvoke(new MonitorErrorEventHandler(RegistDlg_MonitorErrorEventForDlalog), sender, e);
                return;
            }

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private string SelectedWatchWindowName
        {
            // ElementAt relies on the combo items and GridDic.Keys sharing the same order.
            get { return mInput.GridDic.Keys.ElementAt(this.comboBoxWatchWindow.SelectedIndex); }
        }

        private TreeView RightTreeView
        {
            get { return mRightTreeViewDic[SelectedWatchWindowName]; }
        }

        private Dictionary<string, CounterInfo> CounterInfoDic
        {
            get { return mInput.CounterInfoDicDic[SelectedWatchWindowName]; }
        }

        /// <summary>
        /// グリッドのノードからツリーノードを作成する(Tagにグリッドのノード)
        /// </summary>
        /// <param name="gridNode">グリッドのノード</param>
        /// <param name="visibleOnly">表示中の子だけを含める場合true</param>
        private static TreeNode CreateTreeNode(C1.Win.C1FlexGrid.Node gridNode, bool visibleOnly)
        {
            // Column 0 of the row becomes the node text, and that text is what later steps use to
            // match nodes between the trees.
            var treeNode = new TreeNode(gridNode.Row[0].ToString());
            // The grid node in Tag lets later steps read Row.UserData to tell counters and
            // counter/timer items apart.
            treeNode.Tag = gridNode;
            treeNode.Checked = true;
            foreach (C1.Win.C1FlexGrid.Node childNode in gridNode.Nodes.Where(node => !visibleOnly || node.Row.Visible))
            {
                treeNode.Nodes.Add(CreateTreeNode(childNode, visibleOnly));
            }

            return treeNode;
        }

        /// <summary>
        /// カウンタ種別で登録できない子(32bit時のカウンタ・タイマ1)を取り除く
        /// </summary>
        private static void RemoveNotAddableNodes(TreeNode treeNode, CounterKind counterKind)
        {
            // Only direct children are checked. The list copy allows removing nodes while
            // iterating, and children whose UserData is not a CounterTimerBN are kept.
            foreach (TreeNode childNode in treeNode.Nodes.Cast<TreeNode>().ToList())
            {
                var counterTimer = ((C1.Win.C1FlexGrid.Node)childNode.Tag).Row.UserData as CounterTimerBN;
                if ((counterTimer != null) && !counterTimer.GetAddable(counterKind))
                {
                    childNode.Remove();
                }
            }
        }

        /// <summary>
        /// 選択中のウォッチ窓の左ツリー(全項目)を作成する
        /// </summary>
        private void UpdateLeftTreeView()
        {
            this.treeViewLeft.BeginUpdate();
            this.treeViewLeft.Nodes.Clear();
            foreach (C1.Win.C1FlexGrid.Node gridNode in mInput.GridDic[SelectedWatchWindowName].Nodes)
            {
                // Unlike the right tree, hidden rows are included here, so every item can be
                // picked.
                this.treeViewLeft.Nodes.Add(CreateTreeNode(gridNode, false));
            }
            this.treeViewLeft.EndUpdate();
            UpdateCounterKindComboBox();
        }

        /// <summary>
        /// 左ツリーで選択中のカウンタの種別を表示する(ウォッチ中はユニットの種別なので変更不可)
        /// </summary>
        private void UpdateCounterKindComboBox()
        {
            string counterName = GetSelectedCounterName();
            bool isCounter = (counterName != null) && CounterInfoDic.ContainsKey(counterName);
            this.comboBoxCounterKind.Enabled = isCounter && (mInput.WatchStateValue == WatchState.WatchStop);
            // Casting the kind gives the combo index, and -1 clears the display for items outside
            // any counter.
            this.comboBoxCounterKind.SelectedIndex = isCounter ? (int)CounterInfoDic[counterName].CounterKindValue : -1;
        }

        /// <summary>
        /// 左ツリーで選択中の項目が属するカウンタ名(カウンタ以外はnull)
        /// </summary>
        private string GetSelectedCounterName()
        {
            TreeNode node = this.treeViewLeft.SelectedNode;
            if (node == null)
            {
                return null;
            }
            // Counter membership is decided by the root item: for example, selecting a child two
            // levels under a counter root returns that root's text, which is the CounterInfoDic
            // key.
            while (node.Parent != null)
            {
                node = node.Parent;
            }

            return (((C1.Win.C1FlexGrid.Node)node.Tag).Row.UserData is CounterBN) ? node.Text : null;
        }

        /// <summary>
        /// 左ツリーで選択中の項目を(親を含めて)右ツリーへ追加する
        /// </summary>
        private void AddSelectedNode()
        {
            TreeNode selected = this.treeViewLeft.SelectedNode;
            if (selected == null)
            {
                return;
            }

            // 選択項目までの経路
            var path = new List<TreeNode>();
            for (TreeNode node = selected; node != null; node = node.Parent)
            {
                // Inserting at the front builds the path root-first; for example, selecting Timer1
                // under Group under CounterA yields [CounterA, Group, Timer1].
                path.Insert(0, node);
            }

            string counterName = GetSelectedCounterName();
            if (counterName != null)
            {
                CounterInfo counterInfo = CounterInfoDic[counterName];
                // Every node on the path must pass GetAddable for the counter's current kind, not
                // only the selected item.
                bool addable = counterInfo.Exsist && path.All(node =>
                    {
                        var counterTimer = ((C1.Win.C1FlexGrid.Node)node.Tag).Row.UserData as CounterTimerBN;
                        return (counterTimer == null) || counterTimer.GetAddable(counterInfo.CounterKindValue);
                    });
                if (!addable)
                {
                    MessageBox.Show(Resources.AddCounterToWatchErrorMsg, ConstClass.APPLICATION_NAME,
                                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            TreeNodeCollection targetNodes = this.RightTreeView.Nodes;
            foreach (TreeNode node in path)
            {
                // Matching is by Text alone, so an existing right-tree node with the same name at
                // this level is reused or replaced.
                TreeNode target = targetNodes.FindWithText(node.Text, false).FirstOrDefault();
                if (node == selected)
                {
                    if (target != null)
                    {
                        target.Remove();
                    }
                    // The selected item replaces any existing node of the same name with a full
                    // clone of its left-tree subtree. Ancestors, by contrast, are only created as
                    // empty shells when missing, so their other registered children stay
                    // untouched.
                    target = (TreeNode)node.Clone();
                    if (counterName != null)
                    {
                        RemoveNotAddableNodes(target, CounterInfoDic[counterName].CounterKindValue);
                    }
                    targetNodes.Add(target);
                    target.ExpandAll();
                    this.RightTreeView.SelectedNode = target;
                }
                else if (target == null)
                {
                    target = new TreeNode(node.Text);
                    target.Tag = node.Tag;
                    target.Checked = true;
                    targetNodes.Add(target);
                    target.Expand();
                }
                // Descending into the matched or newly created node keeps the next path element at
                // the correct depth.
                targetNodes = target.Nodes;
            }

            mIsEditedFlagDic[SelectedWatchWindowName] = true;
        }

        /// <summary>
        /// 右ツリーで選択中の項目を削除する(子の無くなった親も削除する)
        /// </summary>
        private void DeleteSelectedNode()
        {
            TreeNode node = this.RightTreeView.SelectedNode;
            if (node == null)
            {
                return;
            }

            // The parent is captured before Remove, which detaches the node. The loop then removes
            // ancestors left childless; for example, deleting the only Timer1 under Group under
            // CounterA removes all three nodes.
            TreeNode parent = node.Parent;
            node.Remove();
            while ((parent != null) && (parent.Nodes.Count == 0))
            {
                node = parent;
                parent = node.Parent;
                node.Remove();
            }

            mIsEditedFlagDic[SelectedWatchWindowName] = true;
        }

        /// <summary>
        /// カウンタ種別の変更。登録済みのカウンタからは新しい種別で登録できない項目を取り除く
        /// </summary>
        private void ChangeCounterKind()
        {
            string counterName = GetSelectedCounterName();
            if ((counterName == null) || !this.comboBoxCounterKind.Enabled || (this.comboBoxCounterKind.SelectedIndex < 0))
            {
                return;
            }

            CounterInfo counterInfo = CounterInfoDic[counterName];
            var counterKind = (CounterKind)this.comboBoxCounterKind.SelectedIndex;
            // An unchanged kind returns early, so the window is not marked as edited.
            if (counterInfo.CounterKindValue == counterKind)
            {
                return;
            }
            // The new kind is written into the CounterInfo taken from CounterInfoDic, which comes
            // from the same CounterInfoDicDic that GetResultData hands back.
            counterInfo.CounterKindValue = counterKind;

            // Only the registered counter root with this name is pruned, and only its direct
            // children are re-checked.
            TreeNode registered = this.RightTreeView.Nodes.FindWithText(counterName, false).FirstOrDefault();
            if (registered != null)
            {
                RemoveNotAddableNodes(registered, counterKind);
            }

            mIsEditedFlagDic[SelectedWatchWindowName] = true;
        }

        private void comboBoxWatchWindow_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (var item in mRightTreeViewDic)
            {
                // Only the selected window's tree is visible, so the right-tree panel shows one
                // window at a time.
                item.Value.Visible = (item.Key == SelectedWatchWindowName);
            }
            UpdateLeftTreeView();
        }

        private void treeViewLeft_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateCounterKindComboBox();
        }

        private void treeViewLeft_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            AddSelectedNode();
        }

        private void comboBoxCounterKind_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ChangeCounterKind();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            AddSelectedNode();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedNode();
        }

        /// <summary>
        /// The register and cancel buttons carry DialogResult values and serve as
        /// AcceptButton/CancelButton, so clicking them, Enter or Esc closes the dialog with OK or
        /// Cancel without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxWatchWindow = new System.Windows.Forms.ComboBox();
            this.treeViewLeft = new System.Windows.Forms.TreeView();
            this.panelRight = new System.Windows.Forms.Panel();
            this.labelCounterKind = new System.Windows.Forms.Label();
            this.comboBoxCounterKind = new System.Windows.Forms.ComboBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonRegist = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // comboBoxWatchWindow
            // 
            this.comboBoxWatchWindow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWatchWindow.Location = new System.Drawing.Point(12, 12);
            this.comboBoxWatchWindow.Name = "comboBoxWatchWindow";
            this.comboBoxWatchWindow.Size = new System.Drawing.Size(200, 20);
            this.comboBoxWatchWindow.SelectedIndexChanged += new System.EventHandler(this.comboBoxWatchWindow_SelectedIndexChanged);
            // 
            // treeViewLeft
            // 
            this.treeViewLeft.HideSelection = false;
            this.treeViewLeft.Location = new System.Drawing.Point(12, 40);
            this.treeViewLeft.Name = "treeViewLeft";
            this.treeViewLeft.Size = new System.Drawing.Size(250, 330);
            this.treeViewLeft.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLeft_AfterSelect);
            this.treeViewLeft.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewLeft_NodeMouseDoubleClick);
            // 
            // panelRight
            // 
            this.panelRight.Location = new System.Drawing.Point(362, 40);
            this.panelRight.Name = "panelRight";
            this.panelRight.Size = new System.Drawing.Size(250, 330);
            // 
            // labelCounterKind
            // 
            this.labelCounterKind.AutoSize = true;
            this.labelCounterKind.Location = new System.Drawing.Point(12, 382);
            this.labelCounterKind.Name = "labelCounterKind";
            this.labelCounterKind.Text = "カウンタ種別";
            // 
            // comboBoxCounterKind
            // 
            this.comboBoxCounterKind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCounterKind.Location = new System.Drawing.Point(100, 378);
            this.comboBoxCounterKind.Name = "comboBoxCounterKind";
            this.comboBoxCounterKind.Size = new System.Drawing.Size(162, 20);
            this.comboBoxCounterKind.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCounterKind_SelectionChangeCommitted);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(272, 160);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(80, 25);
            this.buttonAdd.Text = "追加 >>";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(272, 195);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(80, 25);
            this.buttonDelete.Text = "<< 削除";
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonRegist
            // 
            this.buttonRegist.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonRegist.Location = new System.Drawing.Point(436, 380);
            this.buttonRegist.Name = "buttonRegist";
            this.buttonRegist.Size = new System.Drawing.Size(85, 25);
            this.buttonRegist.Text = "登録";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(527, 380);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(85, 25);
            this.buttonCancel.Text = "キャンセル";
            // 
            // RegistDlg
            // 
            this.AcceptButton = this.buttonRegist;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(624, 417);
            this.Controls.Add(this.comboBoxWatchWindow);
            this.Controls.Add(this.treeViewLeft);
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.labelCounterKind);
            this.Controls.Add(this.comboBoxCounterKind);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonRegist);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RegistDlg";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
