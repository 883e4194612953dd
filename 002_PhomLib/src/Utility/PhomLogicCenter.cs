/*
 * Works out Phom melds for a hand and turns them into ordered card arrangements, taking into
 * account cards taken from other players (the stolen list). Candidate meld combinations come from
 * a PhomMeldHelper built on the shared, lazily created CardArrangement. The stolen-aware overloads
 * then drop any combination where one meld holds two stolen cards or a stolen card is left outside
 * every meld. The arrange methods feed each surviving combination's leftover cards into a
 * PhomGraph and put the meld cards in front of every way an ArrangeCardsHelper finds. The check
 * methods turn NoMeldForStolenCardException into false to decide whether a steal, a touch or a lay
 * is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;
using CardLib.Utilities;
using PhomLib.Models;
using PhomLib.Helper;
using PhomLib.Graph;
using PhomLib.Exception;

namespace PhomLib.Utility
{
    public class PhomLogicCenter
    {
        /// <summary>
        /// Rank order handed to the RankComparator of the shared CardArrangement; built once when
        /// the class is first used.
        /// </summary>
        public readonly static List<Rank> RANK_VALUES = Rank.KING_HIGH.ToList();

        /// <summary>
        /// Suit order handed to the SuitComparator of the shared CardArrangement.
        /// </summary>
        public readonly static List<Suit> SUIT_VALUES = Suit.SPADE_CLUB_DIAMOND_HEART.ToList();
        
        /// <summary>
        /// Backing field for CardArrangement; stays null until the property is first read.
        /// </summary>
        private static CardArrangement cardArrangement;

        public static CardArrangement CardArrangement
        {
            get
            {
                // Built on first read and then reused, so every PhomMeldHelper created in this
                // class sorts and compares cards with the same rank and suit order.
                if (cardArrangement == null)
                {
                    cardArrangement = new CardArrangement(new RankComparator(RANK_VALUES), new SuitComparator(SUIT_VALUES));
                } return PhomLogicCenter.cardArrangement;
            }
        }

        #region Arrange Cards - Rank & Suit

        /// <summary>
        /// Builds ways with the rank-first and the suit-first meld search and merges them. Each way
        /// of the longer list is followed by one from the shorter list, taken from its end
        /// backwards and wrapping round. Example: rank ways R0,R1,R2 and suit ways S0,S1 give
        /// R0,S1,R1,S0,R2,S1, so a way from the shorter list can appear more than once.
        /// </summary>
        public static List<Card[]> arrangeCardsRankAndSuit(List<Card> cards, List<Card> stolens)
        {
            List<Card[]> result = new List<Card[]>();
            List<Card[]> waysRank = arrangeCardsRankPriorityHigh(cards, stolens);
            List<Card[]> waysSuit = arrangeCardsSuitPriorityHigh(cards, stolens);

            // Similar here means the same count and each rank way matched by some suit way; in
            // that case only the rank ways are returned.
            if (isSimilarListWay(waysRank, waysSuit)) { return waysRank; }

            // Equal counts take this branch, so the rank ways lead.
            if (waysRank.Count >= waysSuit.Count)
            {
                int suitWayIndex = waysSuit.Count - 1;
                foreach (Card[] waysR in waysRank)
                {
                    result.Add(waysR);
                    // The index is negative only when the shorter list is empty, and then the
                    // longer list is copied as it is.
                    if (suitWayIndex >= 0)
                    {
                        result.Add(waysSuit[suitWayIndex]);
                        suitWayIndex--;
                        // Wraps back to the last suit way once the first one has been used.
                        if (suitWayIndex == -1) suitWayIndex = waysSuit.Count - 1;
                    }
                }
            }
            else
            {
                int rankWayIndex = waysRank.Count - 1;
                foreach (Card[] waysS in waysSuit)
                {
                    result.Add(waysS);
                    if (rankWayIndex >= 0)
                    {
                        result.Add(waysRank[rankWayIndex]);
                        rankWayIndex--;
                        if (rankWayIndex == -1) rankWayIndex = waysRank.Count - 1;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Arranges a hand without stolen cards. Only the single combination chosen by
        /// caculateExistingMelds is used: its meld cards go first, and each way found for the
        /// leftover cards is appended after them.
        /// </summary>
        public static List<Card[]> arrangeCards(List<Card> cards)
        {
            MeldsAndRemainingCards meldsAndRemainingCards = caculateExistingMelds(cards);

            // Flattens the melds, in order, into one prefix that every returned way shares.
            List<Card> cardInMelds = new List<Card>();
            if (meldsAndRemainingCards.Melds != null && meldsAndRemainingCards.Melds.Count > 0)
            {
                foreach (PhomMeld meld in meldsAndRemainingCards.Melds)
                {
                    foreach (Card card in meld.Source)
                    {
                        cardInMelds.Add(card);
                    }
                }
            }
            // The graph covers only the cards outside the chosen melds, so ArrangeCardsHelper
            // never splits a meld already taken.
            PhomGraph phomGraph = new PhomGraph();
            phomGraph.buildFromCards(meldsAndRemainingCards.RemainingCards);
            ArrangeCardsHelper arrangeCardsHelper = new ArrangeCardsHelper(phomGraph);
            List<Card[]> resultSmall = arrangeCardsHelper.getAllWays();
            if (resultSmall == null)
            {
                resultSmall = new List<Card[]>();
            }

            // When the leftovers give no way, a single way holding just the meld cards is
            // returned, so the result is never empty.
            if (resultSmall.Count == 0)
            {
                resultSmall.Add(cardInMelds.ToArray());
            }
            else
            {
                for (int i = 0; i < resultSmall.Count; i++)
                {
                    // Concat puts the meld cards before each way; for example, melds [3,4,5] and
                    // way [9,K] become [3,4,5,9,K].
                    resultSmall[i] = cardInMelds.Concat(resultSmall[i]).ToArray();
                }
            }
            return resultSmall;
        }

        /// <summary>
        /// Returns true only when the touched cards split completely into melds, with no card left
        /// over and every stolen card inside a meld. Each of those melds must also be layable
        /// without leaving the rest of the hand unable to hold its stolen cards. A stolen card with
        /// no meld is reported as false, not thrown.
        /// </summary>
        public static bool CheckMeldAndStolensCard(List<Card> cardTouchs, List<Card> currentHands, List<Card> stolenCards)
        {
            try
            {
                MeldsAndRemainingCards meldsAndRemainingCards = caculateExistingMelds(cardTouchs, stolenCards);
                if (meldsAndRemainingCards.Melds.Count > 0)
                {
                    // Any leftover touched card means the selection is not made up entirely of
                    // melds, so nothing is laid.
                    if (meldsAndRemainingCards.RemainingCards.Count == 0)
                        return layMelds(meldsAndRemainingCards.Melds, currentHands, stolenCards);
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            catch (NoMeldForStolenCardException)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks each meld in turn and stops at the first one that isValidLayMeld rejects; the
        /// list built along the way serves only as the pass or fail flag.
        /// </summary>
        private static bool layMelds(List<PhomMeld> melds, List<Card> currentHands, List<Card> stolenCards)
        {
            List<PhomMeld> resultList = new List<PhomMeld>();
            foreach (PhomMeld meld in melds)
            {
                if (isValidLayMeld(meld.Source, currentHands, stolenCards))
                {
                    resultList.Add(meld);
                }
                else
                {
                    resultList = null;
                    break;
                }
            }
            if (resultList != null)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Removes the meld's cards from the hand and asks whether the remaining cards still have a
        /// combination that keeps every stolen card still among them inside a meld. Stolen cards
        /// that were in the laid meld are no longer in the hand, so they cannot cause a rejection
        /// here.
        /// </summary>
        private static bool isValidLayMeld(List<Card> cardsInMeldToLay, List<Card> cardsOnHand, List<Card> stolenCards)
        {
            List<Card> cardsInHand = new List<Card>();
            foreach (Card card in cardsOnHand)
            {
                if (cardsInMeldToLay.IndexOf(card) == -1)
                {
                    cardsInHand.Add(card);
                }
            }
            try
            {
                // Only whether this throws matters; the returned combination is ignored.
                PhomLogicCenter.caculateExistingMelds(cardsInHand, stolenCards);
                return true;
            }
            catch (NoMeldForStolenCardException)
            {
                return false;
            }
        }

        /// <summary>
        /// Like the single-combination overload, but runs over every combination that passes the
        /// stolen-card filter. Ways from all combinations are joined and then thinned by
        /// GetWayDifferent, so two combinations that give the same rank order produce one way.
        /// </summary>
        public static List<Card[]> arrangeCards(List<Card> cards, List<Card> stolenCards)
        {
            List<Card[]> result = new List<Card[]>();

            // This list is empty when no combination keeps the stolen cards in melds; the loop
            // then adds nothing and an empty list is returned.
            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = caculateExistingMeldsInAllWay(cards, stolenCards);

            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<Card> cardInMelds = new List<Card>();
                if (meldsAndRemainingCards.Melds != null && meldsAndRemainingCards.Melds.Count > 0)
                {
                    foreach (PhomMeld meld in meldsAndRemainingCards.Melds)
                    {
                        foreach (Card card in meld.Source)
                        {
                            cardInMelds.Add(card);
                        }
                    }
                }
                PhomGraph phomGraph = new PhomGraph();
                phomGraph.buildFromCards(meldsAndRemainingCards.RemainingCards);
                ArrangeCardsHelper arrangeCardsHelper = new ArrangeCardsHelper(phomGraph);
                List<Card[]> resultSmall = arrangeCardsHelper.getAllWays();
                if (resultSmall == null)
                {
                    resultSmall = new List<Card[]>();
                }

                // As in arrangeCards(cards), an empty set of ways becomes one way made of the meld
                // cards alone.
                if (resultSmall.Count == 0)
                {
                    resultSmall.Add(cardInMelds.ToArray());
                }
                else
                {
                    for (int i = 0; i < resultSmall.Count; i++)
                    {
                        resultSmall[i] = cardInMelds.Concat(resultSmall[i]).ToArray();
                    }
                }
                result.AddRange(resultSmall);
            }
            // Keeps the first way of each rank sequence, in the order the combinations were found.
            return GetWayDifferent(result);
        }

        /// <summary>
        /// Same steps as arrangeCards(cards, stolenCards), but the candidate combinations come from
        /// the helper's suit-priority search.
        /// </summary>
        public static List<Card[]> arrangeCardsSuitPriorityHigh(List<Card> cards, List<Card> stolenCards)
        {
            List<Card[]> result = new List<Card[]>();

            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = caculateExistingMeldsSuitPriorityHigh(cards, stolenCards);

            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<Card> cardInMelds = new List<Card>();
                if (meldsAndRemainingCards.Melds != null && meldsAndRemainingCards.Melds.Count > 0)
                {
                    foreach (PhomMeld meld in meldsAndRemainingCards.Melds)
                    {
                        foreach (Card card in meld.Source)
                        {
                            cardInMelds.Add(card);
                        }
                    }
                }
                PhomGraph phomGraph = new PhomGraph();
                phomGraph.buildFromCards(meldsAndRemainingCards.RemainingCards);
                ArrangeCardsHelper arrangeCardsHelper = new ArrangeCardsHelper(phomGraph);
                List<Card[]> resultSmall = arrangeCardsHelper.getAllWays();
                if (resultSmall == null)
                {
                    resultSmall = new List<Card[]>();
                }

                if (resultSmall.Count == 0)
                {
                    resultSmall.Add(cardInMelds.ToArray());
                }
                else
                {
                    for (int i = 0; i < resultSmall.Count; i++)
                    {
                        resultSmall[i] = cardInMelds.Concat(resultSmall[i]).ToArray();
                    }
                }
                result.AddRange(resultSmall);
            }
            return GetWayDifferent(result);
        }

        /// <summary>
        /// Same steps as arrangeCards(cards, stolenCards), but the candidate combinations come from
        /// the helper's rank-priority search; arrangeCardsRankAndSuit returns only this result when
        /// both searches agree.
        /// </summary>
        public static List<Card[]> arrangeCardsRankPriorityHigh(List<Card> cards, List<Card> stolenCards)
        {
            List<Card[]> result = new List<Card[]>();

            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = caculateExistingMeldsRankPriorityHigh(cards, stolenCards);

            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<Card> cardInMelds = new List<Card>();
                if (meldsAndRemainingCards.Melds != null && meldsAndRemainingCards.Melds.Count > 0)
                {
                    foreach (PhomMeld meld in meldsAndRemainingCards.Melds)
                    {
                        foreach (Card card in meld.Source)
                        {
                            cardInMelds.Add(card);
                        }
                    }
                }
                PhomGraph phomGraph = new PhomGraph();
                phomGraph.buildFromCards(meldsAndRemainingCards.RemainingCards);
                ArrangeCardsHelper arrangeCardsHelper = new ArrangeCardsHelper(phomGraph);
                List<Card[]> resultSmall = arrangeCardsHelper.getAllWays();
                if (resultSmall == null)
                {
                    resultSmall = new List<Card[]>();
                }

                if(resultSmall.Count == 0)
                {
                    resultSmall.Add(cardInMelds.ToArray());
                }
                else
                {
                    for (int i = 0; i < resultSmall.Count; i++)
                    {
                        resultSmall[i] = cardInMelds.Concat(resultSmall[i]).ToArray();
                    }
                }
                result.AddRange(resultSmall);
            }
            return GetWayDifferent(result);
        }

        /// <summary>
        /// Keeps the first way of each group of ways that share the same rank sequence, in input
        /// order. Example: ways A, B, C where B has the same ranks as A gives A, C.
        /// </summary>
        private static List<Card[]> GetWayDifferent(List<Card[]> ways)
        {
            List<Card[]> duplicatedWays = new List<Card[]>();
            
            // The last way needs no outer pass because there are no later ways to compare it with.
            for (int p1 = 0; p1 < ways.Count - 1; p1++)
            {
                // IndexOf on Card[] compares array references, so ways are marked by identity; a
                // way already marked as a copy is not used to mark others.
                if (duplicatedWays.IndexOf(ways[p1]) != -1) continue;

                for (int p2 = p1 + 1; p2 < ways.Count; p2++)
                {
                    if (duplicatedWays.IndexOf(ways[p2]) != -1) continue;
                    if (isSimilarWay(ways[p1],ways[p2]))
                    {
                        duplicatedWays.Add(ways[p2]);
                    }
                }
            }

            // The second pass rebuilds the list without the marked ways, so the original order
            // survives.
            List<Card[]> result = new List<Card[]>();
            for (int p= 0; p < ways.Count; p++)
            {
                if (duplicatedWays.IndexOf(ways[p]) == -1)
                    result.Add(ways[p]);
            }

            return result;
        }

        /// <summary>
        /// This returns true when the two counts are equal and every way in the first list matches
        /// some way in the second list.
        /// </summary>
        private static bool isSimilarListWay(List<Card[]> way1, List<Card[]> way2)
        {
            // Two null lists count as equal and a single null as different; only after that are
            // the counts compared.
            if (way1 == way2 && way1 == null)
                return true;
            else if (way1 == null && way2 != null || way1 != null && way2 == null)
                return false;
            else if (way1.Count != way2.Count)
                return false;

            // Each way of the first list only has to match some way of the second; the inner loop
            // keeps going after a match.
            for (int i = 0; i < way1.Count; i++)
            {
                bool isSimilar = false;
                for (int j = 0; j < way2.Count; j++)
                {
                    if (isSimilarWay(way1[i], way2[j]))
                    {
                        isSimilar = true;
                    }
                }
                if (!isSimilar)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Compares two ways by rank at each position and ignores suits, so [5 of spades, 6 of
        /// spades] and [5 of hearts, 6 of hearts] are the same way. Arrays of different lengths
        /// differ, and two null arrays are equal.
        /// </summary>
        private static bool isSimilarWay(Card[] way1, Card[] way2)
        {
            if(way1 == way2 && way1 == null)
                return true;
            else if (way1 == null && way2 != null || way1 != null && way2 == null)
                return false;
            else if (way1.Length != way2.Length)
                return false;

            for (int i = 0; i < way1.Length; i++)
            {
                if (!way1[i].Rank.Equals(way2[i].Rank))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// tinh toan cac meld
        /// </summary>
        public static MeldsAndRemainingCards caculateExistingMelds(List<Card> cards)
        {
            // A null hand gives null rather than an empty result. Other input goes to a fresh
            // PhomMeldHelper, which returns one combination with no stolen-card rule applied.
            if (null == cards)
                return null;
            else
                return new PhomMeldHelper(CardArrangement).caculateExistingMelds(cards);
        }


        #endregion

        #region Check stolen card

        /// <summary>
        /// check card is required in melds of player hand
        /// </summary>
        public static bool RequireCardInMeld(Card card, List<Card> hand, List<Card> stolens)
        {
            // Missing or empty input means no stolen card can tie the touched card to a meld, so
            // the card is not required.
            if (card == null || hand == null || hand.Count == 0 || stolens == null || stolens.Count == 0)
                return false;
            List<Card> cardInMelds = ListCardInMeldWhenTouch(card, hand, stolens);
            // A null result means no meld holds both the touched card and a stolen card, so the
            // card is free. Exactly three cards means that meld falls apart once the touched card
            // is removed, so the card is required.
            if (cardInMelds == null) // TH: no stolen cards
                return false;
            if (cardInMelds.Count == 3) // TH: lung(3 cards)
                return true;
            // For any other size, the touched card is taken out and the rest of the meld is
            // searched again; if no meld is left, the card is holding that meld together and is
            // required.
            cardInMelds.Remove(card);
            MeldsAndRemainingCards mar = caculateExistingMelds(cardInMelds);
            if (mar.Melds.Count == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// list card tao thanh meld khi touch
        /// </summary>
        private static List<Card> ListCardInMeldWhenTouch(Card cardRetail, List<Card> hand, List<Card> stolens)
        {
            // Walks every combination that passes the stolen-card filter, in the helper's order,
            // and returns the card list of the first meld holding the touched card together with
            // any stolen card. Returns null when no meld does.
            List<MeldsAndRemainingCards> listMar = caculateExistingMeldsInAllWay(hand, stolens);
            List<Card> result = new List<Card>();
            foreach (MeldsAndRemainingCards mar in listMar)
            {
                List<PhomMeld> melds = mar.Melds;
                foreach (PhomMeld meld in melds)
                {
                    int countCard = 0;
                    bool valid = true;
                    foreach (Card card in stolens)
                    {
                        // The first stolen card found together with the touched card in one meld
                        // ends the search, since the count reaches one at once.
                        if (meld.Source.IndexOf(card) != -1 && meld.Source.IndexOf(cardRetail) != -1)
                        {
                            ++countCard;
                            if (countCard >= 1)
                            {
                                valid = false;
                                return meld.Source;
                            }
                        }
                    }
                    if (!valid)
                        return meld.Source;
                }
            }
            return null;

        }

        /// <summary>
        /// tinh toan cac meld
        /// </summary>
        public static MeldsAndRemainingCards caculateExistingMelds(List<Card> cards, List<Card> stolenCards)
        {
            // Picks the best combination that respects stolen cards. A combination is dropped when
            // one meld holds more than one stolen card or a stolen card is left among the
            // remaining cards. Among those kept, more melds wins, then fewer remaining cards.
            // Example: (2 melds, 4 left), (2 melds, 3 left), (1 meld, 1 left) picks the second.
            // When no combination is kept, NoMeldForStolenCardException is thrown.
            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = new PhomMeldHelper(CardArrangement).caculateExistingMeldsInAllWay(cards);

            // Collects, without repeats, the first stolen card left over in each rejected
            // combination, and is handed to the exception. Combinations dropped for two stolen
            // cards in one meld add nothing here.
            List<Card> stolenCardsInRemain = new List<Card>();
            List<MeldsAndRemainingCards> meldsAndRemainingCardsValidList = new List<MeldsAndRemainingCards>();
            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<PhomMeld> melds = meldsAndRemainingCards.Melds;
                bool meldValid = true;
                // A meld with two stolen cards rules out the whole combination; the inner break
                // ends the card scan and the outer break ends the meld scan.
                foreach (PhomMeld meld in melds)
                {
                    int countCard = 0;
                    foreach (Card card in stolenCards)
                    {
                        if (meld.Source.IndexOf(card) != -1)
                        {
                            ++countCard;
                            if (countCard > 1)
                            {
                                meldValid = false;
                                break;
                            }
                        }
                    }
                    if (!meldValid)
                    {
                        break;
                    }
                }
                if (!meldValid)
                    continue;
                List<Card> remainingCards = meldsAndRemainingCards.RemainingCards;
                bool stolenCardRemains = false;
                // Only the first stolen card found among the leftovers is recorded before the
                // combination is rejected.
                foreach (Card card in remainingCards)
                {
                    if (stolenCards.IndexOf(card) != -1)
                    {
                        if (stolenCardsInRemain.IndexOf(card) == -1)
                            stolenCardsInRemain.Add(card);
                        stolenCardRemains = true;
                        break;
                    }
                }
                if (!stolenCardRemains)
                {
                    meldsAndRemainingCardsValidList.Add(meldsAndRemainingCards);
                }
            }
            // With an empty stolen list, every combination from the helper passes both checks.
            if (meldsAndRemainingCardsValidList.Count == 1)
            {
                return meldsAndRemainingCardsValidList[0];
            }
            else if (meldsAndRemainingCardsValidList.Count > 1)
            {
                MeldsAndRemainingCards meldsAndRemainingCardsValid = null;
                foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsValidList)
                {
                    if (meldsAndRemainingCardsValid == null)
                    {
                        meldsAndRemainingCardsValid = meldsAndRemainingCards;
                    }
                    else
                    {
                        // Equal meld counts fall back to comparing leftovers; only strictly fewer
                        // remaining cards replace the current pick, so ties keep the earlier
                        // combination.
                        if (meldsAndRemainingCards.Melds.Count == meldsAndRemainingCardsValid.Melds.Count)
                        {
                            // them dk 'de' it, neu > 2 {phom, dealer cu~ng phom} thif lay cach an`  many melds first
                            if (meldsAndRemainingCards.RemainingCards.Count < meldsAndRemainingCardsValid.RemainingCards.Count)
                            {
                                meldsAndRemainingCardsValid = meldsAndRemainingCards;
                            }
                        }
                        else if (meldsAndRemainingCards.Melds.Count > meldsAndRemainingCardsValid.Melds.Count)
                        {
                            meldsAndRemainingCardsValid = meldsAndRemainingCards;
                        }
                    }
                }
                return meldsAndRemainingCardsValid;
            }
            else
            {
                // Also reached when the helper returns no combination at all; the exception then
                // carries an empty list.
                throw new NoMeldForStolenCardException(stolenCardsInRemain);
            }
        }

        /// <summary>
        /// Applies the same two stolen-card checks as caculateExistingMelds(cards, stolenCards) to
        /// the helper's suit-priority combinations. It returns every combination that passes, in
        /// the helper's order, and never throws.
        /// </summary>
        public static List<MeldsAndRemainingCards> caculateExistingMeldsSuitPriorityHigh(List<Card> cards, List<Card> stolenCards)
        {
            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = new PhomMeldHelper(CardArrangement).caculateExistingMeldsSuitPriorityHigh(cards); 

            List<Card> stolenCardsInRemain = new List<Card>();
            List<MeldsAndRemainingCards> meldsAndRemainingCardsValidList = new List<MeldsAndRemainingCards>();
            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<PhomMeld> melds = meldsAndRemainingCards.Melds;
                bool meldValid = true;
                foreach (PhomMeld meld in melds)
                {
                    int countCard = 0;
                    foreach (Card card in stolenCards)
                    {
                        if (meld.Source.IndexOf(card) != -1)
                        {
                            ++countCard;
                            if (countCard > 1)
                            {
                                meldValid = false;
                                break;
                            }
                        }
                    }
                    if (!meldValid)
                    {
                        break;
                    }
                }
                if (!meldValid)
                    continue;
                List<Card> remainingCards = meldsAndRemainingCards.RemainingCards;
                bool stolenCardRemains = false;
                foreach (Card card in remainingCards)
                {
                    if (stolenCards.IndexOf(card) != -1)
                    {
                        if (stolenCardsInRemain.IndexOf(card) == -1)
                            stolenCardsInRemain.Add(card);
                        stolenCardRemains = true;
                        break;
                    }
                }
                if (!stolenCardRemains)
                {
                    meldsAndRemainingCardsValidList.Add(meldsAndRemainingCards);
                }
            }
            return meldsAndRemainingCardsValidList;
        }

        /// <summary>
        /// Rank-priority counterpart of the method above: same filter, same order, and an empty
        /// list when nothing passes.
        /// </summary>
        public static List<MeldsAndRemainingCards> caculateExistingMeldsRankPriorityHigh(List<Card> cards, List<Card> stolenCards)
        {
            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = new PhomMeldHelper(CardArrangement).caculateExistingMeldsRankPriorityHigh(cards);

            List<Card> stolenCardsInRemain = new List<Card>();
            List<MeldsAndRemainingCards> meldsAndRemainingCardsValidList = new List<MeldsAndRemainingCards>();
            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<PhomMeld> melds = meldsAndRemainingCards.Melds;
                bool meldValid = true;
                foreach (PhomMeld meld in melds)
                {
                    int countCard = 0;
                    foreach (Card card in stolenCards)
                    {
                        if (meld.Source.IndexOf(card) != -1)
                        {
                            ++countCard;
                            if (countCard > 1)
                            {
                                meldValid = false;
                                break;
                            }
                        }
                    }
                    if (!meldValid)
                    {
                        break;
                    }
                }
                if (!meldValid)
                    continue;
                List<Card> remainingCards = meldsAndRemainingCards.RemainingCards;
                bool stolenCardRemains = false;
                foreach (Card card in remainingCards)
                {
                    if (stolenCards.IndexOf(card) != -1)
                    {
                        if (stolenCardsInRemain.IndexOf(card) == -1)
                            stolenCardsInRemain.Add(card);
                        stolenCardRemains = true;
                        break;
                    }
                }
                if (!stolenCardRemains)
                {
                    meldsAndRemainingCardsValidList.Add(meldsAndRemainingCards);
                }
            }
            return meldsAndRemainingCardsValidList;
        }
        /// <summary>
        /// Same filter over every combination the helper can find; arrangeCards(cards, stolenCards)
        /// and the touch check both start from this list.
        /// </summary>
        public static List<MeldsAndRemainingCards> caculateExistingMeldsInAllWay(List<Card> cards, List<Card> stolenCards)
        {
            List<MeldsAndRemainingCards> meldsAndRemainingCardsList = new PhomMeldHelper(CardArrangement).caculateExistingMeldsInAllWay(cards);

            List<Card> stolenCardsInRemain = new List<Card>();
            List<MeldsAndRemainingCards> meldsAndRemainingCardsValidList = new List<MeldsAndRemainingCards>();
            foreach (MeldsAndRemainingCards meldsAndRemainingCards in meldsAndRemainingCardsList)
            {
                List<PhomMeld> melds = meldsAndRemainingCards.Melds;
                bool meldValid = true;
                foreach (PhomMeld meld in melds)
                {
                    int countCard = 0;
                    foreach (Card card in stolenCards)
                    {
                        if (meld.Source.IndexOf(card) != -1)
                        {
                            ++countCard;
                            if (countCard > 1)
                            {
                                meldValid = false;
                                break;
                            }
                        }
                    }
                    if (!meldValid)
                    {
                        break;
                    }
                }
                if (!meldValid)
                    continue;
                List<Card> remainingCards = meldsAndRemainingCards.RemainingCards;
                bool stolenCardRemains = false;
                foreach (Card card in remainingCards)
                {
                    if (stolenCards.IndexOf(card) != -1)
                    {
                        if (stolenCardsInRemain.IndexOf(card) == -1)
                            stolenCardsInRemain.Add(card);
                        stolenCardRemains = true;
                        break;
                    }
                }
                if (!stolenCardRemains)
                {
                    meldsAndRemainingCardsValidList.Add(meldsAndRemainingCards);
                }
            }
            return meldsAndRemainingCardsValidList;
        }

        /// <summary>
        /// kiem tra meld chứa 3 doi la rank, suara hay ko
        /// </summary>
        public static PhomMeldType caculateMeldType(List<Card> cardList)
        {
            // Hands the classification to a new PhomMeldHelper that uses the shared
            // CardArrangement.
            return new PhomMeldHelper(CardArrangement).caculateMeldType(cardList);
        }

        #region Check valid steal card action
        /// <summary>
        /// kiem tra card on hand co the an dc card boc dc hay ko?
        /// </summary>
        public static bool shouldStealCardAction(Card card, List<Card> cardsOnHand, List<Card> stolenCards)
        {
            // Fewer than three cards on hand returns false at once. Otherwise the hand is
            // evaluated twice: once as it is, and once with the candidate card added both to the
            // hand and to the stolen list. The steal is advised only when the second evaluation
            // succeeds and has at least as many melds as the first.
            if (cardsOnHand.Count < 3)
                return false;
            // Copies keep the caller's hand and stolen list unchanged.
            List<Card> cardListBefore = new List<Card>(cardsOnHand);
            List<Card> stolenCardsBefore = new List<Card>(stolenCards);
            MeldsAndRemainingCards meldsAndRemainingCardsBefore;
            try
            {
                // If the current hand already breaks the stolen-card rule, the exception reaches
                // the caller instead of becoming false.
                meldsAndRemainingCardsBefore = caculateExistingMelds(cardListBefore, stolenCardsBefore);
            }
            catch (NoMeldForStolenCardException ex)
            {
                throw ex;
            }
            List<Card> cardListAfter = new List<Card>(cardsOnHand);
            List<Card> stolenCardsAfter = new List<Card>(stolenCards);
            MeldsAndRemainingCards meldsAndRemainingCardsAfter;
            try
            {
                // Adding the card to the stolen list as well forces it into a meld, so a card that
                // fits no meld makes the evaluation throw and the method return false.
                cardListAfter.Add(card);
                stolenCardsAfter.Add(card);
                meldsAndRemainingCardsAfter = caculateExistingMelds(cardListAfter, stolenCardsAfter);
            }
            catch (NoMeldForStolenCardException ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }
            int numberOfMeldBefore = meldsAndRemainingCardsBefore.Melds.Count;
            int numberOfMeldAfter = meldsAndRemainingCardsAfter.Melds.Count;
            // Example: one meld before and two after gives true; two before and one after gives
            // false.
            if (numberOfMeldAfter >= numberOfMeldBefore)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// kiem tra card on hand co the an dc card boc dc hay ko?
        /// </summary>
        public static bool isValidStealCardAction(Card card, List<Card> cardsOnHand, List<Card> stolenCards)
        {
            // A lighter check than shouldStealCardAction. It only asks whether the hand plus the
            // card, with the card counted as stolen, still has a valid combination, without
            // comparing meld counts or evaluating the current hand.
            if (cardsOnHand.Count < 3)
                return false;
            List<Card> cardListAfter = new List<Card>(cardsOnHand);
            List<Card> stolenCardsAfter = new List<Card>(stolenCards);
            try
            {
                cardListAfter.Add(card);
                stolenCardsAfter.Add(card);
                // The returned combination is not used; getting a result without an exception is
                // enough to allow the steal.
                caculateExistingMelds(cardListAfter, stolenCardsAfter);
                return true;
            }
            catch (NoMeldForStolenCardException ex)
            {
                System.Console.WriteLine(ex.Message);
                return false;
            }
        }
        #endregion

        #endregion
    }
}
