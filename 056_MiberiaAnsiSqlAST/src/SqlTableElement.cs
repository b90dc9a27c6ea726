/*
 * Serves as the abstract base for table-definition elements such as SqlSecondaryIndex. It holds no
 * children, and each constructor passes its arguments to SqlCompound, with the missing form always
 * passing isError as true.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Subclasses provide their own slots and serialization; this type adds only the ISqlTableElement
/// marker and the shared constructor forms.
/// </summary>
public abstract class SqlTableElement : SqlCompound, ISqlTableElement
{
    public const string NodeName = "TableElement";

/// <summary>Used by skeleton.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableElement(int __filler) : base(0)
    {
    }

/// <summary>Error constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableElement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

/// <summary>Error or Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableElement(Sequence<PlainAtom> text) : base(text)
    {
    }

/// <summary>Missing constructor.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableElement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
    }

/// <summary>Used by pattern matching.</summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected SqlTableElement(PlainAtom node) : base(node)
    {
    }
}
