/*
 * Exception with a fixed message saying a meld is invalid.
 */
using System;

namespace TLMNAlgorithmLib.Exception {
    public class TLMNMeldInvalidException : System.Exception {
        public TLMNMeldInvalidException() : base("TLMN meld is invalid") {

        }
    }
}
