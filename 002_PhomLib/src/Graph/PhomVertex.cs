/*
 * Graph vertex holding one card; getNextVertex turns its edge list into the vertices at the other
 * ends, one per edge, so two edges to the same vertex list it twice.
 */
using CardLib.Graph;
using CardLib.Model;
using System;
using System.Collections.Generic;

namespace PhomLib.Graph
{
    public class PhomVertex : Vertex<PhomEdge>
    {
        private Card card;

        public Card Card
        {
            get { return card; }
            set { card = value; }
        }

        public PhomVertex(Card card)
        {
            this.card = card;
        }

        public List<PhomVertex> getNextVertex()
        {
            List<PhomVertex> result = new List<PhomVertex>();
            this.Edges.ForEach(e => result.Add(e.getVertexNext(this)));

            return result;
        }

        public override string ToString()
        {
            return Convert.ToString(Card);
        }
        
    }
}
