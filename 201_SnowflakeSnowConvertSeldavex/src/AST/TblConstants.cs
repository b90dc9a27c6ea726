/*
 * Assigns the numeric type ids of the Tbl AST. Document is the only compound id and Ident the only
 * leaf id, followed by the general Atom and Compound ids. TblTaggedConstants ORs each id with a
 * zero extent mask, so every tagged value equals its plain one.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Seldavex.AST
{
    [ExcludeFromCodeCoverage]
    public class TblConstants
    {
        /// <summary>
        /// The Last* markers bound the ranges: compound ids end at 0, leaf ids at 1 and all ids at
        /// 3, so a new id must go in its range and the matching marker must move with it.
        /// </summary>
        internal const int _Document = /*Compound*/ 0;
        internal const int LastCompoundValue = /*Compound*/ 0;
        
        internal const int _Ident = /*leaf*/ 1;
        internal const int _LastLeafValue = /*leaf*/ 1;
        
        internal const int _Atom = 2;
        internal const int _Compound = 3;
        internal const int _LastValue = 3;
        
        public static readonly int Document = _Document;
        public static readonly int Ident = _Ident;
        public static readonly int Atom = _Atom;
        public static readonly int Compound = _Compound;
    }

    [ExcludeFromCodeCoverage]
    public class TblTaggedConstants
    {
        /// <summary>
        /// Because the mask is zero, Document is 0 | 0 = 0 and Compound is 0 | 3 = 3, the same as
        /// in TblConstants.
        /// </summary>
        const int ExtentMask = /*no extent*/ 0;

        public static readonly int Document = ExtentMask | TblConstants.Document;
        public static readonly int Ident = ExtentMask | TblConstants.Ident;
        public static readonly int Atom = ExtentMask | TblConstants.Atom;
        public static readonly int Compound = ExtentMask | TblConstants.Compound;
    }
}
