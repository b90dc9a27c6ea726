/*
 * Abstract base for expression nodes that adds a node name and constructors forwarding to
 * PyCompound. The filler form builds a normal node, while the single-location form passes true and
 * so marks the node as an error.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public abstract class PyExpr : PyCompound
    {
        public const string NodeName = "Expr";
        [ExcludeFromCodeCoverage]
        protected PyExpr(int __filler) :
            base(0)
        { }
        [ExcludeFromCodeCoverage]
        protected PyExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected PyExpr(Sequence<PlainAtom> text) : base(text)
        { }
         [ExcludeFromCodeCoverage]
        protected PyExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyExpr(PlainAtom node) : base(node) { }
    }
}
