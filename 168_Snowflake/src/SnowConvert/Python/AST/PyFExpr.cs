/*
 * Abstract base for a separate category of compound nodes; it derives from PyCompound directly
 * rather than from the expression base. It declares no children or behaviour of its own. Each
 * constructor passes its arguments to PyCompound, and the location-only overload flags the node as
 * an error.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#nullable enable
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyFExpr : PyCompound
    {
        public const string NodeName = "FExpr";

        [ExcludeFromCodeCoverage]
        protected PyFExpr(int __filler)
          : base(0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExpr(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExpr(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExpr(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyFExpr(PlainAtom node)
          : base(node)
        {
        }
    }
}
