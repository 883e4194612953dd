/*
 * Abstract graph that keeps lists of vertices and edges. Subclasses react to additions through
 * progressAddVertex and progressAddEdge, which run only when the item is not already listed and
 * before it is appended. Removal only drops the item from its list and calls no hook. The list
 * properties can be replaced wholesale, which bypasses both hooks.
 */
using System.Collections.Generic;

namespace CardLib.Graph
{
    public abstract class Graph<EdgeClass, VertexClass> where EdgeClass : class where VertexClass : class
    {
        private List<VertexClass> vertexs = new List<VertexClass>();
        private List<EdgeClass> edges = new List<EdgeClass>();

        public List<VertexClass> Vertexs
        {
            get { return vertexs; }
            set { vertexs = value; }
        }

        public List<EdgeClass> Edges
        {
            get { return edges; }
            set { edges = value; }
        }

        public abstract void progressAddEdge(EdgeClass edge);

        public abstract void progressAddVertex(VertexClass vertex);

        public void addVertex(VertexClass vertex)
        {
            // IndexOf uses the element's Equals, so a vertex already present is skipped and its
            // hook is not run a second time.
            if (vertexs.IndexOf(vertex) == -1)
            {
                // The hook runs first, so during the call the new vertex is not yet in Vertexs.
                progressAddVertex(vertex);
                vertexs.Add(vertex);
            }
        }

        public void removeVertex(VertexClass vertex)
        {
            vertexs.Remove(vertex);
        }

        public void addEdge(EdgeClass edge)
        {
            // Same duplicate check as addVertex: an edge already in Edges is ignored and
            // progressAddEdge is not called.
            if (edges.IndexOf(edge) == -1)
            {
                progressAddEdge(edge);
                edges.Add(edge);
            }
        }

        public void removeEdge(EdgeClass edge)
        {
            edges.Remove(edge);
        }

        /// <summary>
        /// Builds two lines with every item followed by a space, e.g. vertices a and b give
        /// "vertex: a b " and then an "edges : " line.
        /// </summary>
        override public string ToString()
        {
            string result = "";
            string s1 = "";
            foreach (VertexClass item in this.Vertexs)
            {
                s1 += item.ToString() + " ";
            }
            string s2 = "";
            foreach (EdgeClass item in this.Edges)
            {
                s2 += item.ToString() + " ";
            }
            result += "vertex: " + s1 + "\n";
            result += "edges : " + s2;
            return result;
        }
    }
}
