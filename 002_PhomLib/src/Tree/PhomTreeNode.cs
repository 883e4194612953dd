/*
 * A tree node that holds one card and its depth; the root node has a null card and level 0.
 * getRoot climbs Parent links until it reaches level 0, and ToString prints the card, or "root",
 * followed by the level.
 */
using PhomLib.Utility;
using CardLib.Model;

namespace PhomLib.Tree
{
    public class PhomTreeNode : CardLib.Tree.TreeNode
    {
        private Card card;

        public Card Card
        {
            get { return card; }
            set { card = value; }
        }

        public PhomTreeNode(Card card, int level)
            : base()
        {
            this.Card = card;
            base.Level = level;
        }

        public override string ToString()
        {
            // For example, a null card at level 0 prints "root#0".
            return (card == null ? "root" : "" + card) + "#" + Level;
        }

        public PhomTreeNode getRoot()
        {
            PhomTreeNode cNode = this;
            while (true)
            {
                // The root is recognised by Level 0, not by a null Parent, so levels must be set
                // correctly along the chain.
                if (cNode.Level == 0)
                {
                    return cNode;
                }
                cNode = (PhomTreeNode)cNode.Parent;
            }
        }
    }
}
