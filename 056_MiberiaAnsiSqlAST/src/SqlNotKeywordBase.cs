/*
 * Abstract base for SqlNotKeyword that holds no members of its own. Each of its constructor forms
 * forwards to SqlCompound, so derived classes can build valid nodes, error nodes at a location,
 * and text-based error nodes.
 */
#pragma warning disable 1591
namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.Collections.Immutable;

    /// <summary>
    /// Provides support for NotKeywordBase nodes
    /// </summary>
    public abstract partial class SqlNotKeywordBase : SqlCompound
    {
        public new const string NodeName = "NotKeywordBase";

        /// <summary>
        /// Reached from SqlNotKeyword's filler constructor; the int only separates the signature,
        /// and the base receives 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeywordBase(int __filler)
            : base(0) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeywordBase(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeywordBase(global::Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passes true as isError, so this form always builds an error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeywordBase(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) 
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlNotKeywordBase(PlainAtom node)
            : base(node) 
        { }

    }
}

#pragma warning restore 1591
