/*
 * Abstract base for expression nodes; it is the element type of comma-separated expression lists
 * and the base of the embedded expression node. It holds no children. Every constructor just
 * forwards to PyCompound, and the location-only one marks the node as an error.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyExpr : PyCompound
    {
        public const string NodeName = "Expr";

        [ExcludeFromCodeCoverage]
        protected PyExpr(int __filler)
          : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyExpr(PlainAtom node)
          : base(node)
        {
        }
    }
}
