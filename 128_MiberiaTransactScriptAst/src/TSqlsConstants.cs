/*
 * Assigns the integer node-type codes for the T-SQL script tree: compound kinds take 0 to 4, leaf
 * kinds 5 to 9, and the remaining kinds 10 to 13. The internal constants are compile-time values
 * that can be used in switch cases and patterns, and the public static readonly fields expose the
 * same numbers. The tagged class ORs each code with bit 16, so a tagged value never equals a raw
 * code, but its low bits still hold that code.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast
{
    /// <summary/>
    [ExcludeFromCodeCoverage]
    public class TSqlsConstants
    {
        // to be used in pattern-matching only:
        internal const int _Batch = 0;
        internal const int _EmptyStat = 1;
        internal const int _Go = 2;
        internal const int _Stat = 3;
        internal const int _Unit = 4;
        /// <summary>
        /// Upper bound of the first group: codes 0 (Batch) through 4 (Unit) lie at or below this
        /// bound.
        /// </summary>
        internal const int LastCompoundValue = _Unit;
        internal const int _Ident = 5;
        internal const int _Keyword = 6;
        internal const int _Punctuator = 7;
        internal const int _StatementTermination = 8;
        internal const int _WhiteSpace = 9;
        /// <summary>
        /// Upper bound of the second group, 5 (Ident) through 9 (WhiteSpace).
        /// </summary>
        internal const int _LastLeafValue = _WhiteSpace;
        internal const int _Atom = 10;
        internal const int _Command = 11;
        internal const int _Comment = 12;
        internal const int _Compound = 13;
        /// <summary>
        /// Highest code of all, 13; every code fits well below bit 16.
        /// </summary>
        internal const int _LastValue = _Compound;

        /// <summary/>
        public static readonly int 
            Batch = _Batch,
            EmptyStat = _EmptyStat,
            Go = _Go,
            Stat = _Stat,
            Unit = _Unit,
            Ident = _Ident,
            Keyword = _Keyword,
            Punctuator = _Punctuator,
            StatementTermination = _StatementTermination,
            WhiteSpace = _WhiteSpace,
            Atom = _Atom,
            Command = _Command,
            Comment = _Comment,
            Compound = _Compound;
    }

    /// <summary/>
    [ExcludeFromCodeCoverage]
    public class TSqlsTaggedConstants
    {
        /// <summary>
        /// Bit 16 (65536). Since no code exceeds 13, ORing cannot collide with a code's own bits;
        /// for example Unit becomes 0x010004 = 65540, and value &amp; 0xFFFF gives back 4.
        /// </summary>
        const int ExtentMask = 0x010000;

        /// <summary/>
        public static readonly int 
            Batch = ExtentMask | TSqlsConstants.Batch,
            EmptyStat = ExtentMask | TSqlsConstants.EmptyStat,
            Go = ExtentMask | TSqlsConstants.Go,
            Stat = ExtentMask | TSqlsConstants.Stat,
            Unit = ExtentMask | TSqlsConstants.Unit,
            Ident = ExtentMask | TSqlsConstants.Ident,
            Keyword = ExtentMask | TSqlsConstants.Keyword,
            Punctuator = ExtentMask | TSqlsConstants.Punctuator,
            StatementTermination = ExtentMask | TSqlsConstants.StatementTermination,
            WhiteSpace = ExtentMask | TSqlsConstants.WhiteSpace,
            Atom = ExtentMask | TSqlsConstants.Atom,
            Command = ExtentMask | TSqlsConstants.Command,
            Comment = ExtentMask | TSqlsConstants.Comment,
            Compound = ExtentMask | TSqlsConstants.Compound;
    }
}
