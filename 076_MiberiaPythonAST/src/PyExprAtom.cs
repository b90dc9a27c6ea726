/*
 * Declares an abstract base for atomic Python expression nodes that adds only a node name and
 * constructors. Each constructor forwards its arguments unchanged to the PyExpr base, and the
 * overload taking only a location marks the node as an error by passing true.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public abstract partial class PyExprAtom : PyExpr
    {

        public const string NodeName = "ExprAtom";

        /// <summary>
        /// The int argument only distinguishes this overload; zero is passed on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprAtom(int __filler)
            : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprAtom(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprAtom(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprAtom(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExprAtom(PlainAtom node)
            : base(node)
        {
        }

    }
}
