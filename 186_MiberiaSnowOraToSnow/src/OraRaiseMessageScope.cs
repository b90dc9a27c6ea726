using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Per-routine state for RAISE_APPLICATION_ERROR statements.
/// </summary>
public sealed class OraRaiseMessageScope
{
    /// <summary>
    /// One scope per routine, so raises in one routine never mix with another's names.
    /// </summary>
    public OraRaiseMessageScope(ISqlCodeUnit routine) => Routine = routine;

    /// <summary>Routine root the state is scoped to.</summary>
    public ISqlCodeUnit Routine { get; }
    /// <summary>Variable + OUT alias names the subtree references.</summary>
    public HashSet<string> Names { get; } = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>RAISE_APPLICATION_ERROR calls recorded for the routine.</summary>
    public List<OraPlProcedureCall> Raises { get; } = new();
}
