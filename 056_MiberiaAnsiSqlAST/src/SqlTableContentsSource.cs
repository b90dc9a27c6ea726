/*
 * Serves as the abstract base for nodes that supply a table's contents. It declares no children of
 * its own; its constructors pass the normal, error, missing, text and pattern-matching forms on to
 * SqlCompound unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Subtypes add their own children and slots; this class only holds the shared constructor forms
/// and the ISqlTableContentsSource marker.
/// </summary>
public abstract class SqlTableContentsSource : SqlCompound, ISqlTableContentsSource
{
    public const string NodeName = "TableContentsSource";

/// <summary>Used by skeleton.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableContentsSource(int __filler) : base(0)
    {
    }

/// <summary>Error constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableContentsSource(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

/// <summary>Error or Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableContentsSource(Sequence<PlainAtom> text) : base(text)
    {
    }

/// <summary>Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableContentsSource(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

/// <summary>Used by pattern matching.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableContentsSource(PlainAtom node) : base(node)
    {
    }
}
