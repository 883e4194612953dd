/*
 * Builds up to three orderings of a hand of one to thirteen cards, each grouping the cards into
 * combinations with a different priority. arrangeCards sorts the hand and gives each ordering its
 * own copy. On each copy, GetPair and GetFOK first take out pair runs and four-card ranks. Then a
 * WayUuTien method takes straights and multi-card ranks in its own order and appends the rest.
 * Every extractor groups cards through ConvertToDictionary and removes its picks from the list it
 * was given, so call order decides where a card lands.
 */
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;
using CardLib.Utilities;

public class TLMNLogicCenter {
    public static readonly List<Rank> RANK_VALUES = Rank.TWO_HIGH.ToList();
    public static readonly List<Suit> SUIT_VALUES = Suit.SPADE_CLUB_DIAMOND_HEART.ToList();
    private static CardArrangement cardArrangement;

    /// <summary>
    /// Built on first access and reused by every sort in this class.
    /// </summary>
    public static CardArrangement CardArrangement {
        get {
            if (cardArrangement == null) {
                cardArrangement = new CardArrangement(new RankComparator(RANK_VALUES), new SuitComparator(SUIT_VALUES));
            }
            return TLMNLogicCenter.cardArrangement;
        }
    }


    /// <summary>
    /// Returns an empty list for an empty hand or one over 13 cards. Otherwise it returns the
    /// ordering from WayUuTienDoi, then the one from WayUuTienSanh, then the one from
    /// WayUuTienTachSanhAllWay unless that matches the second.
    /// </summary>
    public static List<Card[]> arrangeCards(List<Card> cards) {
        cards = CardArrangement.sortCardsByRank(cards, SortOrderType.ASCENDING);
        List<Card[]> ways = new List<Card[]>();
        List<Card> wayTwos = new List<Card>();
        foreach (Card card in cards) {
            if (TLMNUnitilies.GetRank(card) == TLMNUnitilies.TWO_RANK) {
                wayTwos.Add(card);
            }
        }
        if (cards.Count > 0 && cards.Count <= 13) {
            // Each ordering starts from its own copy because every extractor removes what it
            // picks. Sharing one list would leave later orderings with only leftovers.
            List<Card> cardsForWayUuTienDoi = new List<Card>(cards);
            List<Card> pairForWayUuTienDoi = GetPair(cardsForWayUuTienDoi);
            List<Card> fokForWayUuTienDoi = GetFOK(cardsForWayUuTienDoi);
            List<Card> streightForWayUuTienDoi = WayUuTienDoi(cardsForWayUuTienDoi);
            List<Card> wayUuTienDoi = new List<Card>();
            // Eight or more cards in pair runs, for example four consecutive pairs, put the pairs
            // first. Otherwise four-card ranks lead, then pairs, then the rest.
            if (pairForWayUuTienDoi.Count >= 8) {
                wayUuTienDoi.AddRange(pairForWayUuTienDoi);
                wayUuTienDoi.AddRange(fokForWayUuTienDoi);
                wayUuTienDoi.AddRange(streightForWayUuTienDoi);
            } else {
                wayUuTienDoi.AddRange(fokForWayUuTienDoi);
                wayUuTienDoi.AddRange(pairForWayUuTienDoi);
                wayUuTienDoi.AddRange(streightForWayUuTienDoi);
            }
            List<Card> cardsForWayUuTienSanh = new List<Card>(cards);
            List<Card> pairForWayUuTienSanh = GetPair(cardsForWayUuTienSanh);
            List<Card> fokForWayUuTienSanh = GetFOK(cardsForWayUuTienSanh);
            List<Card> streightForWayUuTienSanh = WayUuTienSanh(cardsForWayUuTienSanh);
            List<Card> wayUuTienSanh = new List<Card>();
            if (pairForWayUuTienSanh.Count >= 8) {
                wayUuTienSanh.AddRange(pairForWayUuTienSanh);
                wayUuTienSanh.AddRange(fokForWayUuTienSanh);
                wayUuTienSanh.AddRange(streightForWayUuTienSanh);
            } else {
                wayUuTienSanh.AddRange(fokForWayUuTienSanh);
                wayUuTienSanh.AddRange(pairForWayUuTienSanh);
                wayUuTienSanh.AddRange(streightForWayUuTienSanh);
            }
            List<Card> cardsForWayUuTienTachSanhAllWay = new List<Card>(cards);
            List<Card> pairForWayUuTienTachSanhAllWay = GetPair(cardsForWayUuTienTachSanhAllWay);
            List<Card> fokForWayUuTienTachSanhAllWay = GetFOK(cardsForWayUuTienTachSanhAllWay);
            List<Card> streightForWayUuTienTachSanhAllWay = WayUuTienTachSanhAllWay(cardsForWayUuTienTachSanhAllWay);
            List<Card> wayUuTienTachSanhAllWay = new List<Card>();
            if (pairForWayUuTienSanh.Count >= 8) {
                wayUuTienTachSanhAllWay.AddRange(pairForWayUuTienTachSanhAllWay);
                wayUuTienTachSanhAllWay.AddRange(fokForWayUuTienTachSanhAllWay);
                wayUuTienTachSanhAllWay.AddRange(streightForWayUuTienTachSanhAllWay);
            } else {
                wayUuTienTachSanhAllWay.AddRange(fokForWayUuTienTachSanhAllWay);
                wayUuTienTachSanhAllWay.AddRange(pairForWayUuTienTachSanhAllWay);
                wayUuTienTachSanhAllWay.AddRange(streightForWayUuTienTachSanhAllWay);
            }
            // The third ordering is added only if some position holds a different card Id than in
            // the second, so identical results appear once.
            bool check = checkWay(wayUuTienSanh, wayUuTienTachSanhAllWay);
            ways.Add(wayUuTienDoi.ToArray());
            ways.Add(wayUuTienSanh.ToArray());
            if (!check) {
                ways.Add(wayUuTienTachSanhAllWay.ToArray());
            }
        }
        return ways;
    }

    /// <summary>
    /// Scans sortedCards pass after pass, growing a run card by card and closing it at anchor
    /// ranks. Every closed run of three or more leaves sortedCards. The picked cards are then
    /// removed from cards and returned run after run.
    /// </summary>
    private static List<Card> GetStaightAllWay(List<Card> cards) {
        List<Card> sortedCards = SortCardByRankAndSuit(cards);
        // Anchor ranks are where a run may have to break: the lowest rank, repeated ranks and
        // ranks beside a gap.
        List<Rank> rankAnchor = FindRankAnchor(sortedCards);
        List<Card> allWayStaight = new List<Card>();
        List<List<Card>> allStaightCards = new List<List<Card>>();
        bool isStaightLoop = true;
        // isStaightLoop forces at least one pass. After that, passes continue while more than two
        // cards remain, and isEnd stops the loop after a pass that closed no run.
        while (sortedCards.Count > 2 || isStaightLoop) {
            bool isEnd = true;
            isStaightLoop = false;
            List<Card> staightCards = new List<Card>();
            for (int i = 0; i < sortedCards.Count; i++) {
                if (rankAnchor.IndexOf(sortedCards[i].Rank) != -1) {
                    if (staightCards.Find(e => e.Rank == sortedCards[i].Rank) == null) {
                        if (staightCards.Count == 0 || IsNext(staightCards[staightCards.Count - 1], sortedCards[i])) {
                            staightCards.Add(sortedCards[i]);
                        } else {
                            // A run of three or more is closed and its cards leave sortedCards. i
                            // steps back once per removed card so it still points at the current
                            // card, which opens the next run.
                            if (staightCards.Count > 2) {
                                allStaightCards.Add(staightCards);
                                foreach (Card item in staightCards) {
                                    sortedCards.Remove(item);
                                    i--;
                                }
                                staightCards = new List<Card>();
                                staightCards.Add(sortedCards[i]);
                                isEnd = false;
                            } else if (!IsNext(staightCards[staightCards.Count - 1], sortedCards[i])) {
                                staightCards = new List<Card>();
                                staightCards.Add(sortedCards[i]);
                            }
                        }
                    } else {
                        // The current card repeats a rank already in the run: a long enough run is
                        // closed the same way, and a shorter one only grows if the card follows
                        // its last card.
                        if (staightCards.Count > 2) {
                            allStaightCards.Add(staightCards);
                            foreach (Card item in staightCards) {
                                sortedCards.Remove(item);
                                i--;
                            }
                            staightCards = new List<Card>();
                            staightCards.Add(sortedCards[i]);
                            isEnd = false;
                        } else {
                            if (IsNext(staightCards[staightCards.Count - 1], sortedCards[i])) {
                                staightCards.Add(sortedCards[i]);
                            }
                        }
                    }
                } else {
                    // A card whose rank is not an anchor is added only when it follows the run's
                    // last card; otherwise it is skipped for this pass.
                    if (IsNext(staightCards[staightCards.Count - 1], sortedCards[i])) {
                        staightCards.Add(sortedCards[i]);
                    }
                }
            }
            // The run still open at the end of the pass is closed too; IndexOf compares list
            // references.
            if (staightCards.Count > 2 && allStaightCards.IndexOf(staightCards) == -1) {
                allStaightCards.Add(staightCards);
                foreach (Card item in staightCards) {
                    sortedCards.Remove(item);
                }
                isEnd = false;
            }
            if (isEnd) {
                break;
            }
        }
        // Each closed run then absorbs leftover cards one rank below its first card or one above
        // its last, e.g. run 6-7-8 with a leftover 5 becomes 5-6-7-8.
        foreach (var item in allStaightCards) {
            Card removingItem = null;
            foreach (var item1 in sortedCards) {
                if (IsNext(item1, item[0])) {
                    item.Insert(0, item1);
                    removingItem = item1;
                } else if (IsNext(item[item.Count - 1], item1)) {
                    item.Add(item1);
                    removingItem = item1;
                }
            }
            if (removingItem != null) {
                sortedCards.Remove(removingItem);
            }
            allWayStaight.AddRange(item);
        }
        // Removes the returned cards from the caller's list so later extractors see only
        // leftovers.
        for (int i = 0; i < allWayStaight.Count; i++) {
            cards.Remove(allWayStaight[i]);
        }
        return allWayStaight;
    }

    /// <summary>
    /// Lists ranks where a straight may have to break: the first rank, any rank seen twice, and the
    /// ranks on each side of a gap. E.g. ranks 5 6 6 7 9 give [5, 6, 7, 9]: 6 repeats, and 7 and 9
    /// border the gap.
    /// </summary>
    private static List<Rank> FindRankAnchor(List<Card> cards) {
        cards = CardArrangement.sortCardsByRank(cards, SortOrderType.ASCENDING);
        Rank rankTmp = null;
        List<Rank> rankAnchor = new List<Rank>();
        for (int i = 0; i < cards.Count; i++) {
            Card card = cards[i];
            if (i == 0) {
                if (rankAnchor.IndexOf(card.Rank) == -1) rankAnchor.Add(cards[i].Rank);
            } else {
                if (rankTmp == card.Rank) {
                    if (rankAnchor.IndexOf(card.Rank) == -1) rankAnchor.Add(card.Rank);
                } else {
                    // The Rank overload of IsNext never treats two as adjacent, so a two always
                    // marks a gap edge.
                    if (!IsNext(rankTmp, card.Rank)) {
                        if (rankAnchor.IndexOf(rankTmp) == -1) rankAnchor.Add(rankTmp);
                        if (rankAnchor.IndexOf(card.Rank) == -1) rankAnchor.Add(card.Rank);
                    }
                }
            }
            rankTmp = card.Rank;
        }
        return rankAnchor;
    }

    /// <summary>
    /// True when card2's GetRank value is exactly one above card1's; this overload has no special
    /// case for two.
    /// </summary>
    private static bool IsNext(Card card1, Card card2) {
        int rank1 = TLMNUnitilies.GetRank(card1);
        int rank2 = TLMNUnitilies.GetRank(card2);
        return (rank2 - rank1) == 1;
    }

    /// <summary>
    /// Two is never adjacent to any rank here, in either direction.
    /// </summary>
    private static bool IsNext(Rank rank1, Rank rank2) {
        if (TLMNUnitilies.GetRank(rank1) == TLMNUnitilies.GetRank(Rank.TWO) || TLMNUnitilies.GetRank(rank2) == TLMNUnitilies.GetRank(Rank.TWO)) {
            return false;
        }
        int rankValue1 = TLMNUnitilies.GetRank(rank1);
        int rankValue2 = TLMNUnitilies.GetRank(rank2);
        return (rankValue2 - rankValue1) == 1;
    }

    #region way
    /// <summary>
    /// True when way1 and way2 hold cards with the same Id at every index of way1.
    /// </summary>
    private static bool checkWay(List<Card> way1, List<Card> way2) {
        for (int i = 0; i < way1.Count; i++) {
            if (way1[i].Id != way2[i].Id) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Straights from GetStaightAllWay come first, then every rank still holding several cards,
    /// then the leftovers.
    /// </summary>
    private static List<Card> WayUuTienTachSanhAllWay(List<Card> cards) {
        List<Card> way = new List<Card>();
        way.AddRange(GetStaightAllWay(cards));
        way.AddRange(GetTwoPair(cards));
        way.AddRange(cards);
        return way;
    }

    /// <summary>
    /// Straights from GetStaight come first, then multi-card ranks, then leftovers.
    /// </summary>
    private static List<Card> WayUuTienSanh(List<Card> cards) {
        List<Card> way = new List<Card>();
        way.AddRange(GetStaight(cards));
        way.AddRange(GetTwoPair(cards));
        way.AddRange(cards);
        return way;
    }

    /// <summary>
    /// Multi-card ranks come first, then straights from what they left, then leftovers.
    /// </summary>
    private static List<Card> WayUuTienDoi(List<Card> cards) {
        List<Card> way = new List<Card>();
        way.AddRange(GetTwoPair(cards));
        way.AddRange(GetStaight(cards));
        way.AddRange(cards);
        return way;
    }

    #endregion


    #region get card combinations

    #region Convert card to dictionary
    /// <summary>
    /// Groups cards by GetRank value rather than by Rank object; each key is the Rank of the first
    /// card seen with that value. Keys are added in ascending rank order, and the extractors below
    /// read Keys and Values by position in that order.
    /// </summary>
    private static Dictionary<Rank, List<Card>> ConvertToDictionary(List<Card> cards) {
        Dictionary<Rank, List<Card>> cardDictionary = new Dictionary<Rank, List<Card>>();
        List<Card> sortedCards = CardArrangement.sortCardsByRank(cards, SortOrderType.ASCENDING);
        foreach (Card card in sortedCards) {
            bool isContainKey = false;
            foreach (Rank item in cardDictionary.Keys) {
                if (TLMNUnitilies.GetRank(card) == TLMNUnitilies.GetRank(item)) {
                    cardDictionary[item].Add(card);
                    isContainKey = true;
                }
            }
            if (!isContainKey) {
                List<Card> cardListTmp = new List<Card>();
                cardListTmp.Add(card);
                cardDictionary.Add(card.Rank, cardListTmp);
            }
        }
        for (int i = 0; i < cardDictionary.Keys.Count; i++) {
            Rank rank = cardDictionary.Keys.ElementAt(i);
            // Within each rank the cards are sorted by suit, so index 0 holds the first card in
            // ascending suit order.
            cardDictionary[rank] = CardArrangement.sortCardsBySuit(cardDictionary[rank], SortOrderType.ASCENDING);
        }
        return cardDictionary;
    }

    private static List<Card> SortCardByRankAndSuit(List<Card> cards) {
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        List<Card> sortedCard = new List<Card>();
        foreach (List<Card> item in cardDictionary.Values) {
            sortedCard.AddRange(item);
        }
        return sortedCard;
    }
    #endregion


    #region Get Dragon Staight

    /// <summary>
    /// Yields a result only for 13 distinct rank values: one card per rank, the first in suit
    /// order, each removed from cards. Otherwise it returns an empty list and leaves cards
    /// unchanged.
    /// </summary>
    public static List<Card> GetDragonStaight(List<Card> cards) {
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        List<Card> listDragon = new List<Card>();
        if (cardDictionary.Keys.Count == 13) {
            foreach (List<Card> item in cardDictionary.Values) {
                listDragon.Add(item[0]);
            }
        }
        for (int i = 0; i < listDragon.Count; i++) {
            cards.Remove(listDragon[i]);
        }
        return listDragon;
    }
    #endregion


    #region Get twopair
    /// <summary>
    /// Takes every card of each rank holding two or more, so a triple gives three cards and a four
    /// gives four, and removes them from cards.
    /// </summary>
    public static List<Card> GetTwoPair(List<Card> cards) {
        List<Card> twoPairCards = new List<Card>();
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        foreach (Rank key in cardDictionary.Keys) {
            if (cardDictionary[key].Count > 1) {
                twoPairCards.AddRange(cardDictionary[key]);
            }
        }
        for (int i = 0; i < twoPairCards.Count; i++) {
            cards.Remove(twoPairCards[i]);
        }
        return twoPairCards;
    }
    #endregion


    #region Get Staight
    /// <summary>
    /// Scans ranks for runs of three or more consecutive values, taking one card per rank and
    /// removing it from cards. Scanning repeats where cards were taken, so 5 6 6 7 7 8 8 gives
    /// 5-6-7-8 then 6-7-8.
    /// </summary>
    public static List<Card> GetStaight(List<Card> cards) {
        List<Card> staightCards = new List<Card>();
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        for (int i = 0; i < cardDictionary.Keys.Count; i++) {
            // Position j continues the run only if its value equals currentValue + (j − i), so
            // each rank is one above the one before it.
            int currentValue = TLMNUnitilies.GetRank(cardDictionary.Values.ToList<List<Card>>()[i][0]);
            int j = i + 1;
            while (j < cardDictionary.Keys.Count &&
                    (TLMNUnitilies.GetRank(cardDictionary.Values.ToList<List<Card>>()[j][0]) == currentValue + j - i)) {
                j++;
            }
            if (j - i > 2) {
                bool isRemoveIndex = false;
                for (int k = i; k < j; k++) {
                    staightCards.Add(cardDictionary.Values.ToList<List<Card>>()[k][0]);
                    cards.Remove(cardDictionary.Values.ToList<List<Card>>()[k][0]);
                    // A rank left empty is dropped from the dictionary, and k and j step back
                    // because later ranks shift down. Otherwise only its first card goes, from the
                    // same list the dictionary holds.
                    if (cardDictionary.Values.ToList<List<Card>>()[k].Count == 1) {
                        isRemoveIndex = true;
                        cardDictionary.Remove(cardDictionary.Values.ToList<List<Card>>()[k][0].Rank);
                        k--;
                        j--;
                    } else {
                        cardDictionary.Values.ToList<List<Card>>()[k].RemoveAt(0);
                    }
                }
                // Stepping i back makes the loop re-read position i after removals, so leftovers
                // can form another straight.
                if (isRemoveIndex) i--;
            }
        }
        return staightCards;
    }
    #endregion


    #region Get FOK 
    /// <summary>
    /// Takes every card of each rank with exactly four cards and removes them from cards.
    /// </summary>
    public static List<Card> GetFOK(List<Card> cards) {
        List<Card> allFOK = new List<Card>();
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        foreach (Rank key in cardDictionary.Keys) {
            if (cardDictionary[key].Count == 4) {
                allFOK.AddRange(cardDictionary[key]);
            }
        }
        for (int i = 0; i < allFOK.Count; i++) {
            cards.Remove(allFOK[i]);
        }
        return allFOK;
    }
    #endregion


    #region Get Pair
    /// <summary>
    /// Collects runs of three or more consecutive ranks that each hold at least two cards. A triple
    /// or a four gives only its first two cards.
    /// </summary>
    public static List<Card> GetPair(List<Card> cards) {
        List<Card> pairCards = new List<Card>();
        Dictionary<Rank, List<Card>> cardDictionary = ConvertToDictionary(cards);
        for (int i = 0; i < cardDictionary.Values.Count; i++) {
            if (cardDictionary.Values.ToList<List<Card>>()[i].Count == 1) {
                continue;
            }
            // currentValue is the GetRank value at position i. The run goes on while each next
            // rank holds two or more cards and is one higher.
            int currentValue = TLMNUnitilies.GetRank(cardDictionary.Keys.ToList<Rank>()[i]);
            int j = i + 1;
            while (j < cardDictionary.Values.Count &&
                    (cardDictionary.Values.ToList<List<Card>>()[j].Count > 1) &&
                    (TLMNUnitilies.GetRank(cardDictionary.Keys.ToList<Rank>()[j]) == currentValue + j - i)) {

                j++;
            }

            // Example: ranks 5, 6, 7 holding 2, 2 and 3 cards yield six cards: both 5s, both 6s
            // and the first two 7s in suit order.
            if (j - i > 2) {
                for (int k = i; k < j; k++) {
                    if (cardDictionary.Values.ToList<List<Card>>()[k].Count == 2) {
                        pairCards.AddRange(cardDictionary.Values.ToList<List<Card>>()[k]);
                    } else if (cardDictionary.Values.ToList<List<Card>>()[k].Count > 2) {
                        pairCards.AddRange(cardDictionary.Values.ToList<List<Card>>()[k].GetRange(0, 2));
                    }
                }
                // Only ranks whose two cards were both taken leave the dictionary, with k and j
                // stepping back; a rank with three or four cards keeps its entry.
                for (int k = i; k < j; k++) {
                    if (cardDictionary.Values.ToList<List<Card>>()[k].Count == 2) {
                        cardDictionary.Remove(cardDictionary.Values.ToList<List<Card>>()[k][0].Rank);
                        k--;
                        j--;
                    }
                }
                // The scan goes on at the first rank after this run.
                i = j - 1;

                for (int k = 0; k < pairCards.Count; k++) {
                    cards.Remove(pairCards[k]);
                }
            }
        }
        return pairCards;
    }
    #endregion

    #endregion
}
