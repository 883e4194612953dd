/*
 * Abstract tree node with a lazily created child list, a parent link and a settable level.
 * addChildNode sets the child's Parent but leaves Level unchanged, so callers must set Level
 * themselves.
 */
using System.Collections.Generic;
using System.Linq;

namespace CardLib.Tree
{
    public abstract class TreeNode
    {
        private List<TreeNode> childNodes;
        private TreeNode parent;
        private int level;

        public TreeNode Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public TreeNode[] getChildNodes()
        {
            // A node with no children yields an empty array, never null, and the result is a new
            // array, so changing it does not alter the child list.
            if (childNodes == null) return new TreeNode[0];
            return childNodes.ToArray();
        }

        public void addChildNode(TreeNode childNode)
        {
            if (childNodes == null) childNodes = new List<TreeNode>();
            childNodes.Add(childNode);
            childNode.Parent = this;//make this node to root of childNode
        }
    }
}
