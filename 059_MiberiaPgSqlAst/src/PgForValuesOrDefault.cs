/*
 * Gives the concrete partition-bound node types a shared abstract base under PgCompound. It
 * declares no members of its own, and each protected constructor just calls a PgCompound
 * constructor.
 */
namespace Miberia.Pg.Sql.Ast;

/// <summary>
///     PostgreSQL CREATE TABLE ... PARTITION OF: FOR VALUES ... | DEFAULT
///     Abstract base for the concrete partition-bound variants.
/// </summary>
public abstract class PgForValuesOrDefault : PgCompound
{
    public const string NodeName = "ForValuesOrDefault";

    /// <summary>
    /// The int argument is ignored, and the base constructor always receives 0.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForValuesOrDefault(int __filler)
        : base(0)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForValuesOrDefault(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForValuesOrDefault(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Passes true for isError, so a node built from a location alone is marked as an error node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForValuesOrDefault(ref Zenletia.Common.AST.LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected PgForValuesOrDefault(Zenletia.Common.AST.PlainAtom node)
        : base(node)
    {
    }
}
