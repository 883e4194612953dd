/*
 * Works out orderings of a hand's cards from its PhomGraph. The constructor splits the graph into
 * connected pieces once. For each piece, GraphToTreeHelper gives a tree of paths, the deepest
 * leaves mark its longest paths, and each such path is read back into a card order with the
 * piece's other cards slotted in afterwards. getFirstWay joins one order per piece, largest pieces
 * first, while getAllWays joins every combination of each piece's orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PhomLib.Graph;
using CardLib.Model;
using PhomLib.Tree;
using PhomLib.Utility;
using PhomLib.Models;
using CardLib.Utilities;

namespace PhomLib.Helper
{
    public class ArrangeCardsHelper
    {
       private List<PhomGraph> childGraphs;
       /// <summary>
       /// Pieces are computed once here and reused by both public methods, so later changes to
       /// graph are not seen.
       /// </summary>
       public ArrangeCardsHelper(PhomGraph graph)
       {
           childGraphs = graph.getChildGraphs();
       }

       /// <summary>
       /// Keeps every leaf at the greatest Level, restarting the list when a deeper one turns up;
       /// leaf levels 2, 3, 3, 1 give the two level-3 leaves. The tree builder always records at
       /// least one leaf, so the result is never empty.
       /// </summary>
       private List<PhomTreeNode> getLeafsAtMaxLevel(PhomGraph graph)
       {
           PhomTree tree = new GraphToTreeHelper(graph).execute();

           List<PhomTreeNode> leafs = new List<PhomTreeNode>();

           foreach (PhomTreeNode leaf in tree.Leafs)
           {
               if (leafs.Count == 0) leafs.Add(leaf);
               else
               {
                   if (leaf.Level > leafs[0].Level)
                   {
                       leafs = new List<PhomTreeNode>();
                       leafs.Add(leaf);
                   }
                   else if (leaf.Level == leafs[0].Level)
                   {

                       leafs.Add(leaf);
                      
                   }
               }

           }

           return leafs;
       }

       /*
        * 
        * @return bộ bài đã xếp bài dàn hết
        * 
        * 
        * 
        * */
       private List<Card> getCardsFromLeaf(PhomTreeNode leaf, List<Card> sampleCards)
       {
           List<Card> result = new List<Card>();

           PhomTreeNode y = leaf;
           // Climbs from the leaf to the root while inserting at the front, so the result runs
           // root to leaf and leaves out the root's null card.
           for (PhomTreeNode x = leaf.getRoot(); y != x; y = (PhomTreeNode)y.Parent)
               result.Insert(0, y.Card);


           // Cards of the piece that are not on the path are placed one by one, after the last
           // card in the current result that forms a RANK pair with it, or at the end if none
           // does. Because result grows as cards are placed, a later card can land after one
           // placed earlier. Example: for path 5, 6, 7 of spades and a leftover 7 of hearts whose
           // pair with the 7 of spades is RANK, index becomes 3 and the card goes last.
           if (result.Count < sampleCards.Count)
           {
               foreach (Card c in sampleCards)
               {
                   if (result.IndexOf(c) == -1)
                   {

                       int index = -1;

                       for (int i = 0; i < result.Count; i++)
                       {

                           Card card = result[i];

                           if (PhomLogicCenter.caculateMeldType(new Card[] { card, c }.ToList()) == PhomMeldType.RANK)
                           {
                               // There is no break, so the last matching position wins.
                               index = i + 1;
                            
                                
                               
                           }
                       }

                       if (index == -1)
                           result.Add(c);
                       else
                           result.Insert(index, c);

                  

                   }
               }
           }
           return result;

       }

       public List<Card> getFirstWay()
       {
           List<Card> result = new List<Card>();



           int n = childGraphs.Count;

           
            
           PhomGraph[] phomGraphs = childGraphs.ToArray();
        

           // Exchange sort that puts pieces with more vertices first.
           for (int i = 0; i < n - 1; i++)
			{
                for(int j = i + 1; j<n; j++)
                {
                    if(phomGraphs[i].Vertexs.Count < phomGraphs[j].Vertexs.Count)
                    {
                        PhomGraph temp = phomGraphs[i];

                        phomGraphs[i] = phomGraphs[j];

                        phomGraphs[j] = temp; 
                    }
                }
			}


           foreach (PhomGraph graph in phomGraphs)
           {
               // Only the first deepest leaf of each piece is used.
               List<Card> cards = getCardsFromLeaf(getLeafsAtMaxLevel(graph)[0], graph.getCards());

               foreach (Card card in cards)
               {
                   result.Add(card);
               }
           }

            
           return result;

       }

       private List<Card> getListWithHighestCard(List<Card> list1, List<Card> list2)
       {
            // Compares the highest rank value in each list; on a tie list2 is returned.
            if(PhomLogicCenter.CardArrangement.sortCardsByRank(list1, SortOrderType.DESCENDING)[0].Rank.Value >PhomLogicCenter.CardArrangement.sortCardsByRank(list2, SortOrderType.DESCENDING)[0].Rank.Value )
           {
                return list1;
           }
            return list2;

       }

       /*
        * @return tất cả các cách xếp bài
        * 
        * 
        * */
       public List<Card []> getAllWays()
       {
           
           int n = childGraphs.Count;
           PhomGraph[] phomGraphs = childGraphs.ToArray();
           // Same size order as getFirstWay, plus a tie rule for equal sizes: among single-card
           // pieces the one with the lower top card moves first, and among larger pieces the one
           // with the higher top card does. For singletons K and 3 at i and j, sub is iCards, so
           // they swap and 3 comes first; equal top cards in larger pieces return jCards and so
           // always swap.
           for(int i = 0; i < n - 1; i++)
		   {
               for(int j = i + 1; j<n; j++)
               {
                   if(phomGraphs[i].Vertexs.Count < phomGraphs[j].Vertexs.Count)
                   {
                       PhomGraph temp = phomGraphs[i];

                       phomGraphs[i] = phomGraphs[j];

                       phomGraphs[j] = temp; 
                   }
                   else if(phomGraphs[i].Vertexs.Count == phomGraphs[j].Vertexs.Count)
                   {
                       List<Card> iCards = phomGraphs[i].getCards();
                       List<Card> jCards = phomGraphs[j].getCards();
                       List<Card> sub = getListWithHighestCard(iCards, jCards);
                       if(phomGraphs[i].Vertexs.Count == 1 && sub == iCards)
                       { 
                            PhomGraph temp = phomGraphs[i];

                            phomGraphs[i] = phomGraphs[j];

                            phomGraphs[j] = temp; 
                        }

                       if(phomGraphs[i].Vertexs.Count > 1 && sub == jCards)
                       { 
                            PhomGraph temp = phomGraphs[i];

                            phomGraphs[i] = phomGraphs[j];

                            phomGraphs[j] = temp; 
                        }

                   }
               }
		   }


           // Builds the cross product: every way so far is joined with every way of the current
           // piece, so pieces with 2 and 3 ways give 6. With no pieces, allWays stays null and
           // null is returned.
           List<Card[]> allWays = null;
           foreach (PhomGraph graph in phomGraphs)
           {
               List<Card[]> currentWays = new List<Card[]> ();


               List<PhomTreeNode> leafsAtMaxLevel = getLeafsAtMaxLevel(graph);

               foreach (PhomTreeNode leaf in leafsAtMaxLevel)
               {
                  
                   List<Card> cards = getCardsFromLeaf(leaf, graph.getCards());


                   Card[] arrangeWay = cards.ToArray();

                   currentWays.Add(arrangeWay);
               }

               if (allWays == null)
               {
                   allWays = currentWays;
               }
               else
               {
                   List<Card[]> subWays = new List<Card[]>();
                   for(int i = 0; i < allWays.Count; i++)
                   {
                       Card [] firstWay = allWays[i];
                       for(int j =0; j < currentWays.Count; j++)
                       {
                           Card[] secondWay = currentWays[j];

                           subWays.Add(firstWay.Concat(secondWay).ToArray<Card>());
                       }
                   }
                   allWays = subWays;

               }
           }


           return allWays;
       }
    }
}
