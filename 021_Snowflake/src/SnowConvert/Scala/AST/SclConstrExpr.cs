/*
 * Abstract base for Scala constructor-expression nodes; it adds no members and only forwards each
 * constructor to SclCompound.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST;

public abstract class SclConstrExpr : SclCompound
{
    /// <summary>
    /// The native node name as defined in the grammar.
    /// </summary>
    public new const string NodeName = "ConstrExpr";

    [ExcludeFromCodeCoverage]
    protected SclConstrExpr(int __filler) : base(0)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclConstrExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclConstrExpr(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Passes isError true, so a node created from only a location is marked as an error node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SclConstrExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected SclConstrExpr(PlainAtom node) : base(node)
    {
    }
}
