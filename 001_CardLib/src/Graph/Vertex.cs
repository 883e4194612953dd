/*
 * Abstract vertex that keeps its own list of incident edges and a Visited flag. addEdged appends
 * without a duplicate check, unlike Graph.addEdge.
 */
using System.Collections.Generic;

namespace CardLib.Graph
{
    public abstract class Vertex<EdgeClass> where EdgeClass : class
    {
        private List<EdgeClass> edges = new List<EdgeClass>();
        private bool isVisited = false;

        public List<EdgeClass> Edges
        {
            get { return edges; }
            set { edges = value; }
        }

        public bool Visited
        {
            get { return isVisited; }
            set { isVisited = value; }
        }


        public void addEdged(EdgeClass edge)
        {
            edges.Add(edge);
        }

        public void removeEdge(EdgeClass edge)
        {
            edges.Remove(edge);
        }
    }
}
