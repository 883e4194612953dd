/*
 * A meld of cards that keeps its cards a valid Phom combination and records what kind it is. Every
 * card goes through add, which asks okToAdd whether the current cards plus the new one still
 * classify as a meld through PhomLogicCenter.caculateMeldType. After each accepted card, Type is
 * recalculated from the full card list. createFromExistingCards checks a whole list before adding
 * any of it, and two melds are equal when their card lists are similar.
 */
using System;
using System.Collections.Generic;
using CardLib.Model;
using PhomLib.Exception;
using PhomLib.Utility;
using CardLib.Utilities;

namespace PhomLib.Models
{
    public class PhomMeld : Meld
    {
        private PhomMeldType type = PhomMeldType.NONE;

        public PhomMeldType Type
        {
            get { return type; }
            set { type = value; }
        }

        public void createFromExistingCards(List<Card> cards)
        {
            // The whole list is classified before anything is added, so an invalid list throws and
            // leaves this meld unchanged; add's return value is ignored for each card.
            if (PhomLogicCenter.caculateMeldType(cards) != PhomMeldType.NONE)
            {
                foreach (Card c in cards)
                {
                    this.add(c);
                }
            }
            else
            {
                throw new PhomMeldInvalidException();
            }
        }

        public Rank getBaseRank()
        {
            if (this.Type == PhomMeldType.RANK)
            {
                // Only a RANK meld has a base rank, read from its first card; any other Type,
                // including NONE, gives null.
                return this.Source[0].Rank;
            }
            return null;
        }

        public Suit getBaseSuit()
        {
            if (this.Type == PhomMeldType.SUIT)
            {
                return this.Source[0].Suit;
            }
            return null;
        }

        public override bool add(Card card)
        {
            if (this.okToAdd(card))
            {
                bool addOK = base.add(card);
                if (addOK)
                {
                    // Type follows the cards actually held and is recalculated only when the base
                    // add succeeds.
                    this.Type = PhomLogicCenter.caculateMeldType(this.Source);
                }
                return addOK;
            }
            return false;
        }


        public bool okToAdd(Card card)
        {
            List<Card> list = new List<Card>(Source);
            list.Add(card);

            // An empty meld accepts any single card without classifying it; after that, the copy
            // with the new card added must classify as something other than NONE.
            if (Source.Count == 0 || PhomLogicCenter.caculateMeldType(list) != PhomMeldType.NONE)
            {
                return true;
            }
            else
            {
               return false;
            }
        }

        public int[] getSourceAsIntArray()
        {
            int[] tmp = new int[Source.Count];
            for (int i = 0; i < Source.Count; i++)
            {
                tmp[i] = Source[i].Id;
            }
            return tmp;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // The cast means obj must be a PhomMeld; equality then depends only on the two card
            // lists.
            PhomMeld meld = (PhomMeld)obj;
            return CardGameCommonUtils.isSimilarLists(Source, meld.Source);
        }

        public int[] toIntArray()
        {
            int[] ret = new int[Source.Count];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = Source[i].Id;
            }
            return ret;
        }
    }
}
