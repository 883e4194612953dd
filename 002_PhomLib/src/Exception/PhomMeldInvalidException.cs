/*
 * Exception with one fixed message, used for a meld that is invalid.
 */
using System;

namespace PhomLib.Exception
{
    class PhomMeldInvalidException : System.Exception
    {
        public PhomMeldInvalidException():base("Phom meld is invalid"){}

    }
}
