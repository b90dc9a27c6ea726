using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST;


/// <summary>
/// Abstract Base Class. Class representing Python TrailerExpr AST nodes. Instances are 
/// MemberAccessExpr and SubscriptExpr. Both of them can appear in the same TrailerExprSeq.
/// </summary>
public abstract class PyTrailerExpr : PyExpr
{
    /// <summary>
    /// No constructor here validates anything; each subclass checks its own children.
    /// </summary>
    public const string NodeName = "TrailerExpr";

    /// <summary>
    /// The int only picks this overload apart from the others and is passed to the base as 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTrailerExpr(int __filler)
        : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExpr(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExpr(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Passes true as isError, so this overload always makes an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PyTrailerExpr(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected PyTrailerExpr(PlainAtom node)
        : base(node)
    {
    }
}
