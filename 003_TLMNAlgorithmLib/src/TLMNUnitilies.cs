/*
 * GetRank turns a rank's Value into the number the arrangement code compares: 0 becomes ACE_RANK
 * 13, 1 becomes TWO_RANK 15, and every other value passes through unchanged.
 */
using CardLib.Model;

public enum TypeCardTLMN {
    NONE,
    STAIGHT,
    TWO_PAIR,
    THREE_PAIR,
    FOUR_PAIR,
    FIVE_PAIR,
    FOK,
    DRAGON_STAIGHT,
}


public class TLMNUnitilies {
    public static readonly int ACE_RANK = 13;
    public static readonly int TWO_RANK = 15;

    /// <summary>
    /// Both overloads apply the same mapping, so two sorts above ace and the two values are never
    /// one apart.
    /// </summary>
    public static int GetRank(Card card) {
        switch (card.Rank.Value) {
            case 0:
                return TLMNUnitilies.ACE_RANK;
            case 1:
                return TLMNUnitilies.TWO_RANK;
            default:
                return card.Rank.Value;
        }
    }

    public static int GetRank(Rank rank) {
        switch (rank.Value) {
            case 0:
                return TLMNUnitilies.ACE_RANK;
            case 1:
                return TLMNUnitilies.TWO_RANK;
            default:
                return rank.Value;
        }
    }
}
