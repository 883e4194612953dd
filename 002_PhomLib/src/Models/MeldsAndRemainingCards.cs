/*
 * Pairs a list of melds with the cards left outside them, and gives the pair value equality. Two
 * instances are equal when their meld lists match meld by meld, ignoring order, and their
 * remaining-card lists pass the shared list-similarity check. ToString renders both lists for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardLib.Model;
using CardLib.Utilities;

namespace PhomLib.Models
{
    public class MeldsAndRemainingCards
    {
        private List<PhomMeld> melds;
        private List<Card> remainingCards;

        public List<PhomMeld> Melds
        {
            get { return melds; }
            set { melds = value; }
        }
        public List<Card> RemainingCards
        {
            get { return remainingCards; }
            set { remainingCards = value; }
        }

        public override string ToString()
        {
            return Melds.Count + " melds: " + CardGameCommonUtils.implode(Melds, ", ") + " -- remaining cards: " + CardGameCommonUtils.implode(RemainingCards, " ");
        }

        public bool isRemainingCardsEquals(MeldsAndRemainingCards other)
        {
            return CardGameCommonUtils.isSimilarLists(this.RemainingCards, other.RemainingCards);
        }

        /// <summary>
        /// Order does not matter here: when the counts are equal, each meld in other must Equals
        /// some meld in this, so [A,B] and [B,A] match.
        /// </summary>
        public bool isMeldListEquals(MeldsAndRemainingCards other)
        {
            if (other == null || other.Melds.Count != this.Melds.Count)
            {
                return false;
            }
            List<PhomMeld> tempMelds = new List<PhomMeld>(this.melds);
            foreach (var otherMeld in other.Melds)
            {
                bool otherFound = false;
                foreach (var meld in tempMelds)
                {
                    if (meld.Equals(otherMeld))
                    {
                        otherFound = true;
                        break;
                    }
                }
                if (!otherFound)
                {
                    tempMelds.Add(otherMeld);
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // A null obj stays null after the cast, and isMeldListEquals then returns false. Melds
            // are compared first, so remaining cards are checked only when the melds match.
            MeldsAndRemainingCards other = (MeldsAndRemainingCards)obj;
            return isMeldListEquals(other) && isRemainingCardsEquals(other);
        }
    }
}
