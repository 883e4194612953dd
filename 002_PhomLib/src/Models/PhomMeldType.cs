/*
 * Defines the meld categories a card group can have, with NONE as -1.
 */
using System;
using CardLib.Model;

namespace PhomLib.Models
{
    #region Enum

    public enum PhomMeldType
    {
        NONE = -1,
        RANK = 0,
        SUIT = 1,
        THREEPAIR = 2,
        FOURPAIR = 3
    }

    #endregion
}
