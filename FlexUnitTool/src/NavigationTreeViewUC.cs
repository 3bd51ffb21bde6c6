/*
 * Hosts the navigation tree: a root named after the project file holding an all-circuit node and a
 * counter group whose children are the counter titles. Nodes are found by their text, so a
 * counter's title is its key both in the tree and, at level 2, when it is mapped back to its unit
 * through DataManage. Selection and double-click are forwarded to subscribers, and right-clicking
 * a counter node while a project is being edited opens a menu that raises copy, paste, delete or
 * user-block events with the unit as sender. When the program itself moves the selection to match
 * the selected unit, mSelectUpdating keeps that change from being forwarded.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// ナビゲーションウィンドウ（プロジェクト名 ― 全体図 / カウンタ ― 各カウンタ詳細図）
    /// </summary>
    public class NavigationTreeViewUC : UserControl
    {
        /// <summary>
        /// Delegate types match the standard tree handlers; the four unit events pass the unit as
        /// sender and EventArgs.Empty.
        /// </summary>
        public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);
        public delegate void NaviTV_MouseDoubleClick_EventHandler(object sender, TreeNodeMouseClickEventArgs e);
        public delegate void UnitRemove_EventHandler(object sender, EventArgs e);
        public delegate void RegistUserBlock_EventHandler(object sender, EventArgs e);
        public delegate void UnitCopyRequest_EventHandler(object sender, EventArgs e);
        public delegate void UnitPasteRequest_EventHandler(object sender, EventArgs e);

        /// <summary>ノードが選択された</summary>
        public event TreeViewEventHandler NaviAfterSelectNotify;
        /// <summary>ノードがダブルクリックされた</summary>
        public event NaviTV_MouseDoubleClick_EventHandler NaviTVMouseDoubleClickNotify;
        /// <summary>ユニット削除要求（sender:ユニット）</summary>
        public event UnitRemove_EventHandler UnitRemove;
        /// <summary>ユーザーブロック登録要求（sender:ユニット）</summary>
        public event RegistUserBlock_EventHandler RegistUserBlockRequest;
        /// <summary>コピー要求（sender:ユニット）</summary>
        public event UnitCopyRequest_EventHandler UnitCopyRequest;
        /// <summary>貼り付け要求（sender:ユニット）</summary>
        public event UnitPasteRequest_EventHandler UnitPasteRequest;

        private readonly TreeView mTreeView;
        private readonly ContextMenuStrip mContextMenu;
        private readonly ToolStripMenuItem mMenuCopy;
        private readonly ToolStripMenuItem mMenuPaste;
        private readonly ToolStripMenuItem mMenuDelete;
        private readonly ToolStripMenuItem mMenuRegistUserBlock;
        /// <summary>
        /// True only while UpdateSelectNavigationTreeView assigns SelectedNode, so that change is
        /// not reported back as a user selection.
        /// </summary>
        private bool mSelectUpdating;

        /// <summary>
        /// メインフレーム
        /// </summary>
        public MainFrame ParentMainForm { get; set; }

        public NavigationTreeViewUC()
        {
            mTreeView = new TreeView();   // CustomTreeView drops WM_LBUTTONDBLCLK: NodeMouseDoubleClick would never come
            mTreeView.Dock = DockStyle.Fill;
            mTreeView.HideSelection = false;
            mTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_AfterSelect);
            mTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseDoubleClick);
            mTreeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseClick);
            this.Controls.Add(mTreeView);

            // Each lambda reads its event when the item is clicked, so handlers added after
            // construction are still reached.
            mMenuCopy = new ToolStripMenuItem(Properties.Resources.MenuEditCopy, null, (s, e) => RaiseUnitEvent(this.UnitCopyRequest));
            mMenuPaste = new ToolStripMenuItem(Properties.Resources.MenuEditPaste, null, (s, e) => RaiseUnitEvent(this.UnitPasteRequest));
            mMenuDelete = new ToolStripMenuItem(Properties.Resources.MenuEditDeleteBlock, null, (s, e) => RaiseUnitEvent(this.UnitRemove));
            mMenuRegistUserBlock = new ToolStripMenuItem(Properties.Resources.MenuEditRegistUserBlock, null, (s, e) => RaiseUnitEvent(this.RegistUserBlockRequest));
            mContextMenu = new ContextMenuStrip();
            mContextMenu.Items.AddRange(new ToolStripItem[] { mMenuCopy, mMenuPaste, mMenuDelete, mMenuRegistUserBlock });
        }

        /// <summary>
        /// プロジェクトのツリーを作る
        /// </summary>
        public void CreateNavigationTreeView(string fileName)
        {
            // The whole tree is rebuilt between BeginUpdate and EndUpdate so it is redrawn once.
            mTreeView.BeginUpdate();
            mTreeView.Nodes.Clear();
            TreeNode root = mTreeView.Nodes.Add(GetProjectName(fileName));
            root.Nodes.Add(Properties.Resources.AllCircuitTitleName);
            TreeNode counterNode = root.Nodes.Add(Properties.Resources.NaviTVCounterLabel);
            // Counters appear in the order GetAllCounterUnit returns them.
            foreach (CounterUnit counter in DataManage.GetInstance().GetAllCounterUnit())
            {
                counterNode.Nodes.Add(counter.TitleName);
            }
            mTreeView.ExpandAll();
            mTreeView.EndUpdate();
        }

        /// <summary>
        /// カウンタのノードを追加する
        /// </summary>
        public void AddNavigationTreeView(string titleName)
        {
            TreeNode counterNode = GetCounterNode();
            // Nothing is added when the tree has no counter group or the title is already listed.
            if (counterNode == null || FindNode(counterNode, titleName) != null)
            {
                return;
            }
            // 名前順に並べる
            int index = counterNode.Nodes.Cast<TreeNode>().Count(n => string.CompareOrdinal(n.Text, titleName) < 0);
            counterNode.Nodes.Insert(index, titleName);
            counterNode.Expand();
        }

        /// <summary>
        /// カウンタのノードを削除する
        /// </summary>
        public void RemoveNavigationTreeView(string titleName)
        {
            TreeNode counterNode = GetCounterNode();
            // A missing group or title leaves the tree unchanged.
            TreeNode node = counterNode == null ? null : FindNode(counterNode, titleName);
            if (node != null)
            {
                node.Remove();
            }
        }

        /// <summary>
        /// ツリーを空にする
        /// </summary>
        public void AllClearNavigationTreeView()
        {
            // With no root, GetCounterNode returns null, so adding, removing and selecting
            // counters do nothing until the tree is created again.
            mTreeView.Nodes.Clear();
        }

        /// <summary>
        /// 選択中のユニットのノードを選択状態にする
        /// </summary>
        public void UpdateSelectNavigationTreeView()
        {
            UnitsBaseUC unit = DataManage.GetInstance().GetSelectedUnit();
            TreeNode counterNode = GetCounterNode();
            // The unit is matched to a counter node by its title; non-counter units have no node
            // and leave the selection alone.
            TreeNode node = (unit == null || counterNode == null) ? null : FindNode(counterNode, unit.TitleName);
            if (node != null && mTreeView.SelectedNode != node)
            {
                // The flag brackets the assignment so the AfterSelect it raises is not forwarded.
                mSelectUpdating = true;
                mTreeView.SelectedNode = node;
                mSelectUpdating = false;
            }
        }

        /// <summary>
        /// プロジェクト名を表示する
        /// </summary>
        public void ViewProjectName(string fileName)
        {
            // An empty tree gets only the root, with no all-circuit or counter children.
            if (mTreeView.Nodes.Count == 0)
            {
                mTreeView.Nodes.Add(GetProjectName(fileName));
            }
            else
            {
                mTreeView.Nodes[0].Text = GetProjectName(fileName);
            }
        }

        private static string GetProjectName(string fileName)
        {
            // A null or empty file name shows the resource text; otherwise the file name without
            // extension, e.g. "line1.fux" becomes "line1".
            return string.IsNullOrEmpty(fileName) ? Properties.Resources.TitleBarNoProject : Path.GetFileNameWithoutExtension(fileName);
        }

        private TreeNode GetCounterNode()
        {
            // The counter group is found under the root by its resource label.
            return (mTreeView.Nodes.Count == 0) ? null : FindNode(mTreeView.Nodes[0], Properties.Resources.NaviTVCounterLabel);
        }

        private static TreeNode FindNode(TreeNode parent, string text)
        {
            // Compares text exactly and returns the first match, or null.
            return parent.Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == text);
        }

        /// <summary>
        /// ノードのユニット（カウンタのノードのみ）
        /// </summary>
        private UnitsBaseUC GetNodeUnit(TreeNode node)
        {
            // Level 2 nodes are the counters under the counter group; the root, the all-circuit
            // node and the group itself map to no unit.
            if (node == null || node.Level != 2)
            {
                return null;
            }
            return DataManage.GetInstance().GetUnitData4TitleName(node.Text);
        }

        private void RaiseUnitEvent(Delegate handler)
        {
            UnitsBaseUC unit = GetNodeUnit(mTreeView.SelectedNode);
            if (unit != null && handler != null)
            {
                // DynamicInvoke is needed because the event arrives as a plain Delegate; an
                // exception from a handler comes back wrapped in TargetInvocationException.
                handler.DynamicInvoke(unit, EventArgs.Empty);
            }
        }

        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Forwards with this control as sender; selections made during mSelectUpdating are
            // dropped.
            if (!mSelectUpdating && this.NaviAfterSelectNotify != null)
            {
                this.NaviAfterSelectNotify(this, e);
            }
        }

        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (this.NaviTVMouseDoubleClickNotify != null)
            {
                this.NaviTVMouseDoubleClickNotify(this, e);
            }
        }

        private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // The right-clicked node is selected first, because the menu actions act on
            // SelectedNode.
            mTreeView.SelectedNode = e.Node;
            UnitsBaseUC unit = GetNodeUnit(e.Node);
            // The menu opens only for counter nodes and only in the project-editing state.
            if (unit == null || this.ParentMainForm == null
                || this.ParentMainForm.AppState != MainFrame.ApplicationState.STATE_EDIT_PROJECT)
            {
                return;
            }
            DataManage dataMng = DataManage.GetInstance();
            // Item states are recomputed each time from the copy buffer and the unit's kind.
            mMenuPaste.Enabled = dataMng.IsUnitCopied();
            mMenuDelete.Enabled = dataMng.IsPossibleKindBlockDelete(unit.MyKind);
            mMenuRegistUserBlock.Enabled = dataMng.IsPossibleKindBlockExport(unit.MyKind);
            mContextMenu.Show(mTreeView, e.Location);
        }
    }
}
