using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Traces a value expression (VALUES cell or assignment source) to the origin of the column it copies -- direct (CTE/subquery chains) or via join equalities.
/// </summary>
public interface ICopiedColumnTracer
{
    /// <summary>
    /// The column a value expression reproduces (bare column, NULLIF(c, 'x'), COALESCE(c, ...)), null when it does not reproduce a fork column.
    /// </summary>
    ColumnOrigin? Trace(SqlExpr value, IAnsiSymbolResolver resolver);
}
