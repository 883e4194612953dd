/*
 * Models a hand as a graph: each card is a vertex, and two cards get an edge when
 * PhomLogicCenter.caculateMeldType gives their pair a type other than NONE. getAllChildGraph
 * splits the graph into connected pieces with a depth-first walk that marks edges visited,
 * clearing the marks before each walk. It rebuilds each piece as a fresh PhomGraph from that
 * piece's cards, so no vertex or edge object is shared with the children.
 */
using CardLib.Graph;
using CardLib.Model;
using PhomLib.Models;
using PhomLib.Tree;
using PhomLib.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PhomLib.Graph
{
    public class PhomGraph : Graph<PhomEdge, PhomVertex>
    {
      
        public override void progressAddEdge(PhomEdge edge)
        {
            
        }
        /// <summary>
        /// Compares the new card with every card in Vertexs; for each pairing it creates one edge
        /// and registers it on the graph and on both vertices, so either endpoint can follow it.
        /// </summary>
        public override void progressAddVertex(PhomVertex newVertex)
        {
            foreach (PhomVertex vertex in Vertexs)
            {
                

                Card[] cards = { newVertex.Card, vertex.Card };

                if (PhomLogicCenter.caculateMeldType(cards.ToList()) != PhomMeldType.NONE)
                {

                    PhomEdge edge = new PhomEdge(vertex, newVertex);

                    addEdge(edge);

                    vertex.addEdged(edge);

                    newVertex.addEdged(edge);

                }
            }
        }



        public List<Card> getCards()
        {
            List<Card> cards = new List<Card>();
            foreach (PhomVertex vertex in Vertexs)
            {
                cards.Add(vertex.Card);
            }
            return cards;
        }

        /// <summary>
        /// One vertex per card, in list order; equal cards each get their own vertex.
        /// </summary>
        public void buildFromCards(List<Card> cards)
        {
            PhomVertex vertex;
            foreach (Card c in cards)
            {
                vertex = new PhomVertex(c);
                this.addVertex(vertex);
            }
            
        }

        public List<PhomGraph> getChildGraphs()
        {
            return getAllChildGraph();
            
        }

        public List<Card> getArrangedCards()
        {
            return null;
        }

        /// <summary>
        /// Collects every vertex reachable from vertex into array. Marking an edge before recursing
        /// stops the walk from crossing it back and looping; a vertex reached over several edges is
        /// entered again but listed only once because of the IndexOf check.
        /// </summary>
        private void visitVertex(PhomVertex vertex, List<PhomVertex> array)
        {
            List<PhomEdge> edges = vertex.Edges;

            if (array.IndexOf(vertex) == -1) array.Add(vertex);

            foreach (PhomEdge edge in edges)
            {
                if (!edge.Visited)
                {
                    edge.Visited = true;
                    visitVertex(edge.getVertexNext(vertex), array);
                }
            }
            
        }

        private List<Card> getCardOnVertex(List<PhomVertex> vertexs)
        {
            List<Card> cards = new List<Card>();
            foreach (PhomVertex v in vertexs)
            {
                if (v != null)
                {
                    cards.Add(v.Card);
                }
            }
            return cards;
        }


        private void resetEdgeVisited()
        {
            foreach (PhomEdge edge in Edges)
            {
                edge.Visited = false;
            }
            
        }


        /// <summary>
        /// Each vertex not yet collected starts a walk, and the vertices that walk reaches form one
        /// child. For example, with an edge only between X and Y, cards X, Y, Z give two children,
        /// [X, Y] and [Z], in the order their first vertices appear in Vertexs.
        /// </summary>
        private List<PhomGraph> getAllChildGraph()
        {
            List<PhomGraph> phomGraphs = new List<PhomGraph>();

            List<PhomVertex> visitedVertexs = new List<PhomVertex>();

            foreach (PhomVertex vertex in Vertexs)
            {
                if(visitedVertexs.IndexOf(vertex) != -1)
                {
                     continue;
                }
                // Marks left by the previous walk would otherwise block edges this walk needs.
                resetEdgeVisited();

                List<PhomVertex> childVertexs = new List<PhomVertex>();

                visitVertex(vertex,childVertexs);
                
                PhomGraph childGraph = new PhomGraph();

                childGraph.buildFromCards(getCardOnVertex(childVertexs));

                

                phomGraphs.Add(childGraph);

                foreach (PhomVertex v in childVertexs)
                {
                    visitedVertexs.Add(v);
                }

            }

            
            return phomGraphs;
        }
    }
}
