/*
 * Abstract syntax-tree node type derived from SqlCompound that adds a node name and forwards each
 * protected constructor to the base.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST;

#pragma warning disable
public abstract class SqlTableTypeOptions : SqlCompound
{
    [ExcludeFromCodeCoverage]
    protected SqlTableTypeOptions(int __filler) : base(0) {}

    /// <summary>
    /// The new modifier hides the inherited NodeName, so references through this type resolve to
    /// "TableTypeOptions".
    /// </summary>
    public new const string NodeName = "TableTypeOptions";

    [ExcludeFromCodeCoverage]
    protected SqlTableTypeOptions(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected SqlTableTypeOptions(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Always passes true as isError, marking nodes built from a location alone as errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected SqlTableTypeOptions(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected SqlTableTypeOptions(PlainAtom node) : base(node) { }
}
