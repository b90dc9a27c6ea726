/*
 * Defines the integer node-kind codes for the Sybase script AST in two forms: plain codes in
 * SysConstants, and tagged codes in SysTaggedConstants that add a fixed offset to each plain code.
 * The internal const values are the source. The public static readonly fields mirror them, and the
 * tagged values are derived from them, so renumbering one const changes both forms. SysUnit
 * reports SysConstants.Unit both as its AST type and as its builder's type id.
 */
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using SnowFlake.Common.Script.Ast;


namespace Miberia.Sybase.Script.Ast
{
    using Zenletia.Common;

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class SysConstants
    {
        /// <summary>
        /// Codes 0 through 2, closed by LastCompoundValue, are the three kinds that SysEmit builds
        /// from child members (EmptyStat, StatWithTermination, Unit).
        /// </summary>
        internal const int _EmptyStat = 0;
        internal const int _StatWithTermination = 1;
        internal const int _Unit = 2;
        internal const int LastCompoundValue = 2;
        /// <summary>
        /// Codes 3 through 9, ending at _LastLeafValue, are the tokens SysEmit builds from a kind
        /// or text plus comments, and codes 10 through 14 follow up to _LastValue; a kind added to
        /// a block needs its marker moved to stay inside the range.
        /// </summary>
        internal const int _Comma = 3;
        internal const int _Ident = 4;
        internal const int _Keyword = 5;
        internal const int _Literal = 6;
        internal const int _Operator = 7;
        internal const int _Punctuator = 8;
        internal const int _Whitespace = 9;
        internal const int _LastLeafValue = 9;
        internal const int _TextComment = 10;
        internal const int _Atom = 11;
        internal const int _Comment = 12;
        internal const int _Compound = 13;
        internal const int _Stat = 14;
        internal const int _LastValue = 14;
        /// <summary>
        /// These public copies are static readonly rather than const, so other assemblies read them
        /// at run time instead of compiling the number into their own code.
        /// </summary>
        public static readonly int EmptyStat = _EmptyStat;
        public static readonly int StatWithTermination = _StatWithTermination;
        public static readonly int Unit = _Unit;
        public static readonly int Comma = _Comma;
        public static readonly int Ident = _Ident;
        public static readonly int Keyword = _Keyword;
        public static readonly int Literal = _Literal;
        public static readonly int Operator = _Operator;
        public static readonly int Punctuator = _Punctuator;
        public static readonly int Whitespace = _Whitespace;
        public static readonly int TextComment = _TextComment;
        public static readonly int Atom = _Atom;
        public static readonly int Comment = _Comment;
        public static readonly int Compound = _Compound;
        public static readonly int Stat = _Stat;
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class SysTaggedConstants
    {
        /// <summary>
        /// 131072 is 2 to the power 17, so every code up to _LastValue stays in the low bits; for
        /// example, Ident becomes 131072 + 4 = 131076, and subtracting the mask gives 4 back.
        /// </summary>
        private const int ExtentMask = 131072;
        public static readonly int EmptyStat = ExtentMask + SysConstants._EmptyStat;
        public static readonly int StatWithTermination = ExtentMask + SysConstants._StatWithTermination;
        public static readonly int Unit = ExtentMask + SysConstants._Unit;
        public static readonly int Comma = ExtentMask + SysConstants._Comma;
        public static readonly int Ident = ExtentMask + SysConstants._Ident;
        public static readonly int Keyword = ExtentMask + SysConstants._Keyword;
        public static readonly int Literal = ExtentMask + SysConstants._Literal;
        public static readonly int Operator = ExtentMask + SysConstants._Operator;
        public static readonly int Punctuator = ExtentMask + SysConstants._Punctuator;
        public static readonly int Whitespace = ExtentMask + SysConstants._Whitespace;
        public static readonly int TextComment = ExtentMask + SysConstants._TextComment;
        public static readonly int Atom = ExtentMask + SysConstants._Atom;
        public static readonly int Comment = ExtentMask + SysConstants._Comment;
        public static readonly int Compound = ExtentMask + SysConstants._Compound;
        public static readonly int Stat = ExtentMask + SysConstants._Stat;
    }
}
