/*
 * Abstract base for yield expression nodes, deriving from PyCompound rather than PyExpr; it adds
 * only the node name and constructors that forward to the base.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;

public abstract class PyYieldExpr : PyCompound
{
    public const string NodeName = "YieldExpr";

    [ExcludeFromCodeCoverage]
    protected PyYieldExpr(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyYieldExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyYieldExpr(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// This location-only constructor marks the node as an error by passing isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyYieldExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyYieldExpr(PlainAtom node)
        : base(node)
    {
    }
}
