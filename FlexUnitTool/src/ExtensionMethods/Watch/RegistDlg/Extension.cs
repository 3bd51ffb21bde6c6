/*
 * Search helpers for the registration dialog: one collects tree nodes by exact text, and the other
 * finds a grid node by the value in its first column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace FlexUnitTool.ExtensionMethods.Watch.RegistDlg
{
    public static class Extension
    {
        public static TreeNode[] FindWithText(this TreeNodeCollection collection, string key, Boolean searchAllChildren)
        {
            List<TreeNode> list = new List<TreeNode>();

            // Pre-order walk: a matching node is added before any matches among its descendants;
            // with searchAllChildren false, only this level is checked.
            foreach (TreeNode ele in collection)
            {
                if (ele.Text.Equals(key))
                {
                    list.Add(ele);
                }
                if (searchAllChildren)
                {
                    if (ele.Nodes.Count > 0)
                    {
                        list.AddRange(FindWithText(ele.Nodes, key, true));
                    }
                }
            }

            return list.ToArray();
        }
        
        public static Node FindGridNode(this C1FlexGrid grid, string text)
        {
            Node retNode = null;

            // Compares each first-column cell with text through the cell object's own Equals, so
            // only a string cell with the same characters matches; returns null when none does.
            retNode = grid.Nodes.FirstOrDefault<Node>((n) => n.Row[0].Equals(text));

            if (retNode != null)
            {
                return retNode;
            }

            return retNode;
        }

        public static Node FindGridNode(this Node parentGridNode, string text)
        {
            Node retNode = null;

            // Same rule, searched among the parent node's Nodes.
            retNode = parentGridNode.Nodes.FirstOrDefault<Node>((n) => n.Row[0].Equals(text));

            if (retNode != null)
            {
                return retNode;
            }

            return retNode;
        }
    }
}
