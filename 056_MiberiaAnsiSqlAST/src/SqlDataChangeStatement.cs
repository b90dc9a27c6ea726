/*
 * Serves as the shared abstract base for data-change statement nodes. It declares no members and
 * only forwards each construction path to SqlCompound: filler, location with error flag, raw text,
 * location-only error and plain atom.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;

namespace Miberia.AnsiSql.AST;

public abstract class SqlDataChangeStatement : SqlCompound
{
    public const string NodeName = "DataChangeStatement";

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeStatement(int __filler) : base(0)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeStatement(Sequence<PlainAtom> text) : base(text)
    { }

    /// <summary>
    /// Always passes true, so a node built from a location alone is an error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    { }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlDataChangeStatement(PlainAtom node) : base(node)
    { }
}
