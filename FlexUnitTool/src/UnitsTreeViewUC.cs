/*
 * Lists the placeable unit kinds in a tree and starts a copy drag-and-drop when one is dragged.
 * The constructor fills the tree once, in this order: SSI, Parallel, a Counter parent with one
 * child per name in ConstClass.CounterNodeName, then Logical. It then expands every node. A drag
 * carries the parent text, the node text and the UnitsKind in a DragDropData.
 */
using System.Windows.Forms;

namespace FlexUnitTool
{
    /// <summary>
    /// 部品選択ウィンドウの部品一覧（全体図へドラッグして配置する）
    /// </summary>
    public class UnitsTreeViewUC : UserControl
    {
        private readonly CustomTreeView mTreeView;

        /// <summary>
        /// メインフレーム
        /// </summary>
        public MainFrame ParentMainForm { get; set; }

        public UnitsTreeViewUC()
        {
            mTreeView = new CustomTreeView();
            mTreeView.Dock = DockStyle.Fill;
            // Keeps the selected node highlighted after focus leaves the tree.
            mTreeView.HideSelection = false;
            mTreeView.ItemDrag += new ItemDragEventHandler(this.TreeView_ItemDrag);
            this.Controls.Add(mTreeView);

            AddUnitNode(mTreeView.Nodes, Properties.Resources.UnitSelectName_SSI, UnitsKind.SSI);
            AddUnitNode(mTreeView.Nodes, Properties.Resources.UnitSelectName_Parallel, UnitsKind.Parallel);
            // This parent has no Tag, so TreeView_ItemDrag ignores drags on it and only its
            // children can be dragged.
            TreeNode counterNode = mTreeView.Nodes.Add(Properties.Resources.UnitsSelect_ParentNode_Counter);
            foreach (string counterName in ConstClass.CounterNodeName)
            {
                AddUnitNode(counterNode.Nodes, counterName, UnitsKind.Counter);
            }
            AddUnitNode(mTreeView.Nodes, Properties.Resources.UnitsSelect_ParentNode_Logical, UnitsKind.Logic_Operation);
            mTreeView.ExpandAll();
        }

        private static void AddUnitNode(TreeNodeCollection nodes, string name, UnitsKind kind)
        {
            TreeNode node = nodes.Add(name);
            // TreeView_ItemDrag reads this Tag back and casts it.
            node.Tag = kind;
        }

        /// <summary>
        /// 部品一覧にフォーカスを移す
        /// </summary>
        public void FocusUnitsTree()
        {
            mTreeView.Focus();
        }

        private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode node = e.Item as TreeNode;
            // Untagged header nodes and non-left-button drags stop here without a drag.
            if (node == null || !(node.Tag is UnitsKind) || e.Button != MouseButtons.Left)
            {
                return;
            }
            mTreeView.SelectedNode = node;
            // Top-level nodes pass an empty parent name, and counter children pass the counter
            // parent's text.
            string parentName = (node.Parent != null) ? node.Parent.Text : string.Empty;
            DragDropData data = new DragDropData(parentName, node.Text, (UnitsKind)node.Tag);
            mTreeView.DoDragDrop(new DataObject(data), DragDropEffects.Copy);
        }
    }
}
