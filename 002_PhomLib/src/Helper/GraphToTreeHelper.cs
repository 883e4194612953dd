/*
 * Turns a PhomGraph into a tree of its simple paths. The root holds a null card at level 0, and
 * each node gets a child for every neighbour not already on its path from the root. Nodes with no
 * such neighbour become leaves, so a leaf's Level is the length of a path that cannot be extended.
 */
using CardLib.Model;
using PhomLib.Graph;
using PhomLib.Tree;
using System.Collections.Generic;
using CardLib.Tree;

namespace PhomLib.Helper
{
    public class GraphToTreeHelper
    {

        private PhomGraph graph;
        private PhomTreeNode root;
        private List<PhomTreeNode> leafs;

        public GraphToTreeHelper(PhomGraph graph)
        {
            this.graph = graph;
            
            root = new PhomTreeNode(null, 0);

            leafs = new List<PhomTreeNode> ();

        }


        /// <summary>
        /// Walks from currNode up to the root, comparing cards with ==, to tell whether the card is
        /// already on this path.
        /// </summary>
        private bool isBuiltOnTree(PhomTreeNode currNode, Card card)
        {
            PhomTreeNode y = currNode;
            for (PhomTreeNode x = root; y != x; y = (PhomTreeNode)y.Parent)
                if (y.Card == card) return true;

            return false;
        }

        private void build(PhomTreeNode currNode, List<PhomVertex> vertexs)
        {
            bool isLeaf = true;
            foreach (PhomVertex v in vertexs)
            {
                if (isBuiltOnTree(currNode, v.Card)) continue;
                
                
                isLeaf = false;
                int level = currNode.Level + 1;

                PhomTreeNode newNode = new PhomTreeNode(v.Card, level);
                currNode.addChildNode(newNode);
               
                build(newNode, v.getNextVertex());
            }
            if (isLeaf)
            {
                leafs.Add(currNode);
            }
        }

        /// <summary>
        /// Each call adds to the same root and leaf list, so calling it twice on one helper adds a
        /// second copy of every path.
        /// </summary>
        public PhomTree execute()
        {
            this.build(this.root, this.graph.Vertexs);
            return new PhomTree() {Root = this.root, Leafs = this.leafs };
        }
    }
}
