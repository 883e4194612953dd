/*
 * Abstract edge joining two vertices of the same class, with a Visited flag that traversals can
 * set and clear.
 */
namespace CardLib.Graph
{
    public abstract class Edge<VertexClass> where VertexClass : class
    {
        private VertexClass from;
        private VertexClass to;

        private bool isVisited = false;

        public VertexClass From
        {
            get { return from; }
            set { from = value; }
        }

        public VertexClass To
        {
            get { return to; }
            set { to = value; }
        }

        /// <summary>
        /// Returns the endpoint opposite the given vertex, compared by reference. A vertex that is
        /// neither endpoint yields null, and when from and to are the same object the first branch
        /// returns to.
        /// </summary>
        public VertexClass getVertexNext(VertexClass vertex)
        {
            if (vertex == from)
            {
                return to;
            }
            else if (vertex == to)
            {
                return from;
            }

            return null;
        }

        public bool Visited
        {
            get { return isVisited; }
            set { isVisited = value; }
        }
    }
}
