/*
 * Abstract base for PyNamedExpr variants such as PyNamedExprExpr, so that PyGenExp can hold any of
 * them in one field. It declares no members of its own; each constructor only forwards to
 * PyCompound for normal, located, error or text-based nodes.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
  public abstract class PyNamedExpr : PyCompound
  {
    public const string NodeName = "NamedExpr";
    [ExcludeFromCodeCoverage]
    protected PyNamedExpr( int __filler)
    : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyNamedExpr(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError) {}

    [ExcludeFromCodeCoverage]
    protected PyNamedExpr(Sequence<PlainAtom> text)
    : base(text) {}

    [ExcludeFromCodeCoverage]
    protected PyNamedExpr(ref LocationInfo locationInfo)
    : base(ref locationInfo, true) {}

    [ExcludeFromCodeCoverage]
    protected PyNamedExpr(PlainAtom node)
    : base(node) {}
  }
}
