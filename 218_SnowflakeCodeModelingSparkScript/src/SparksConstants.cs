/*
 * Defines integer kind codes for the Sparks syntax nodes, plus a tagged copy of each code. The
 * codes are numbered in groups, and each group has a marker holding its last value, so a code can
 * be classed by comparing it with those markers. SparksConstants keeps each code as an internal
 * constant and exposes it again as a public read-only field. SparksTaggedConstants builds its
 * values from those public fields by setting one extra bit.
 */
using Zenletia.Common.AST;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Script.AST
{
    [ExcludeFromCodeCoverage]
    public class SparksConstants 
	{
        /// <summary>
        /// Codes 0 to 2 form the first group, which ends at LastCompoundValue. Codes 3 to 9 form
        /// the second group, which ends at _LastLeafValue. Codes 10 to 14 follow and end at
        /// _LastValue. A new code has to keep this ordering, or the markers no longer bound their
        /// groups.
        /// </summary>
        internal const System.Int32 _EmptyStat = 0;
        internal const System.Int32 _StatWithTermination = 1;
        internal const System.Int32 _Unit = 2;
        internal const System.Int32 LastCompoundValue = _Unit;
        internal const System.Int32 _Comma = 3;
        internal const System.Int32 _Ident = 4;
        internal const System.Int32 _Keyword = 5;
        internal const System.Int32 _Literal = 6;
        internal const System.Int32 _Operator = 7;
        internal const System.Int32 _Punctuator = 8;
        internal const System.Int32 _Whitespace = 9;
        internal const System.Int32 _LastLeafValue = _Whitespace;
        internal const System.Int32 _TextComment = 10;
        internal const System.Int32 _Atom = 11;
        internal const System.Int32 _Comment = 12;
        internal const System.Int32 _Compound = 13;
        internal const System.Int32 _Stat = 14;
        internal const System.Int32 _LastValue = _Stat;

        /// <summary>
        /// Public static readonly fields are read at run time, so other assemblies pick up the
        /// value when they load rather than compiling the number into their own code.
        /// </summary>
        public static readonly Int32 EmptyStat = _EmptyStat;
        public static readonly Int32 StatWithTermination = _StatWithTermination;
        public static readonly Int32 Unit = _Unit;
        public static readonly Int32 Comma = _Comma;
        public static readonly Int32 Ident = _Ident;
        public static readonly Int32 Keyword = _Keyword;
        public static readonly Int32 Literal = _Literal;
        public static readonly Int32 Operator = _Operator;
        public static readonly Int32 Punctuator = _Punctuator;
        public static readonly Int32 Whitespace = _Whitespace;
        public static readonly Int32 TextComment = _TextComment;
        public static readonly Int32 Atom = _Atom;
        public static readonly Int32 Comment = _Comment;
        public static readonly Int32 Compound = _Compound;
        public static readonly Int32 Stat = _Stat;
    }

    [ExcludeFromCodeCoverage]
    public class SparksTaggedConstants
    {
        /// <summary>
        /// 0x10000 is bit 16, and every code here is at most 14, so OR-ing it in acts like adding
        /// 65536 and the low 16 bits still give the code back. For example, Ident is 4 | 0x10000 =
        /// 0x10004, which is 65540.
        /// </summary>
        const Int32 ExtentMask = 0x10000;

        /// <summary>
        /// Each value reads the matching public field of SparksConstants, so that class's static
        /// fields are initialised before these are computed.
        /// </summary>
        public static readonly Int32 EmptyStat    = ExtentMask | SparksConstants.EmptyStat;
        public static readonly Int32 StatWithTermination    = ExtentMask | SparksConstants.StatWithTermination;
        public static readonly Int32 Unit    = ExtentMask | SparksConstants.Unit;
        public static readonly Int32 Comma    = ExtentMask | SparksConstants.Comma;
        public static readonly Int32 Ident    = ExtentMask | SparksConstants.Ident;
        public static readonly Int32 Keyword    = ExtentMask | SparksConstants.Keyword;
        public static readonly Int32 Literal    = ExtentMask | SparksConstants.Literal;
        public static readonly Int32 Operator    = ExtentMask | SparksConstants.Operator;
        public static readonly Int32 Punctuator    = ExtentMask | SparksConstants.Punctuator;
        public static readonly Int32 Whitespace    = ExtentMask | SparksConstants.Whitespace;
        public static readonly Int32 TextComment    = ExtentMask | SparksConstants.TextComment;
        public static readonly Int32 Atom    = ExtentMask | SparksConstants.Atom;
        public static readonly Int32 Comment    = ExtentMask | SparksConstants.Comment;
        public static readonly Int32 Compound    = ExtentMask | SparksConstants.Compound;
        public static readonly Int32 Stat    = ExtentMask | SparksConstants.Stat;
    }
}
