using CardLib.CallBack;

namespace CardLib.Tree
{
    public abstract class Tree<NodeClass> where NodeClass : TreeNode
    {
        private NodeClass root;

        public NodeClass Root
        {
            get { return root; }
            set { root = value; }
        }
        /// <summary>
        /// browse the tree recursively
        /// </summary>
        private void _browseNode(NodeClass currNode, BrowseCallBack callback)
        {
            callback.apply(currNode);
            foreach (TreeNode n in currNode.getChildNodes())
            {
                // Every child must be a NodeClass, otherwise the cast throws.
                this._browseNode((NodeClass)n, callback);
            }
        }
        /// <summary>
        /// a public utility method to browse the tree
        /// </summary>
        public void browse(BrowseCallBack callback)
        {
            this._browseNode(root, callback);
        }
    }
}
