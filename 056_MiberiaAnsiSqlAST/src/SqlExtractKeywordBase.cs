/*
 * Declares an abstract compound AST node whose constructors only forward their arguments to
 * SqlCompound, so each subclass picks which base initialization it uses.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlExtractKeywordBase : SqlCompound
    {
        public const string NodeName = "ExtractKeywordBase";

    	#region Constructors
        /// <summary>
        /// The int argument is ignored; the base always receives 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExtractKeywordBase(int __filler) : base(0) { }
        [ExcludeFromCodeCoverage]
        protected SqlExtractKeywordBase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected SqlExtractKeywordBase(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Same as the location-plus-flag overload, with the error flag fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExtractKeywordBase(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlExtractKeywordBase(PlainAtom node) : base(node) { }
    	#endregion

    }
}
