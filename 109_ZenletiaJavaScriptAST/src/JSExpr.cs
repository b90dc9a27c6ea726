/*
 * Abstract base for every JavaScript expression node. It requires each subclass to report its
 * Precedence, which JSPrecedenceVerifier reads. Its constructors mirror the compound base: a
 * normal one, ones for located, error, raw-text and plain-atom nodes.
 */
using Zenletia.Common.AST;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Expr
    /// </summary>
    public abstract class JSExpr : JSCompound
    {
        /// <summary>
        /// Read by JSPrecedenceVerifier, which narrows it to a byte to compare operator binding
        /// strength.
        /// </summary>
        public abstract Precedence Precedence { get; }

        public const string NodeName = "Expr";

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSExpr(int __filler)
          : base(0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSExpr(Sequence<PlainAtom> text)
          : base(text) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JSExpr(PlainAtom node) : base(node) { }
    }
}
