/*
 * A tree of card nodes that can rebuild the path from its Root down to any given node by following
 * Parent links upward.
 */
using System.Collections.Generic;
using PhomLib.Utility;
using CardLib.Model;

namespace PhomLib.Tree
{
    public class PhomTree : CardLib.Tree.Tree<PhomTreeNode>
    {
        /// <summary>
        /// Nothing in this class fills Leafs.
        /// </summary>
        private List<PhomTreeNode> leafs;

        public List<PhomTreeNode> Leafs
        {
            get { return leafs; }
            set { leafs = value; }
        }

        public List<PhomTreeNode> getNodesToRootFrom(PhomTreeNode node)
        {
            List<PhomTreeNode> ret = new List<PhomTreeNode>();
            PhomTreeNode cNode = node;
            while (cNode != this.Root)
            {
                // Inserting at the front reverses the upward walk, so the result runs Root first;
                // for Root itself it holds only Root.
                ret.Insert(0, cNode);
                cNode = (PhomTreeNode)cNode.Parent;
            }
            ret.Insert(0, this.Root);
            return ret;
        }
    }
}
