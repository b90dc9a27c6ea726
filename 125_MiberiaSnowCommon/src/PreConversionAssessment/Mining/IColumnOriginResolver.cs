using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Resolves columns to base table/column origins, walking derived columns through SELECT INTO temp relations to real DDL columns.
/// </summary>
public interface IColumnOriginResolver
{
    /// <summary>
    /// Resolves a column to its immediate base table and column, walking chained temp relations (T-SQL INSERT INTO temp, or a fabricated SELECT INTO origin); identity for non-temp columns.
    /// </summary>
    ColumnOrigin ResolveBaseTableAndColumn(IColumnSymbol column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins);

    /// <summary>
    /// Resolves a column to its immediate base table and column with no temp walking (the source identity the positional map links to).
    /// </summary>
    ColumnOrigin ResolveBaseColumnIdentity(IColumnSymbol column);

    /// <summary>
    /// Resolves a merge endpoint operand (ON condition side, WHEN MATCHED SET target/value) against the MERGE's target relation or their FROM sources -- neither symbol-bound nor guaranteed a TableFactor FromSource, resolving to the other statement clause's table.
    /// </summary>
    ColumnOrigin ResolveMergeEndpoint(SqlExpr operand, IColumnSymbol column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins, IAnsiSymbolResolver resolver);

    /// <summary>
    /// Resolves a temp relation's individual column to its chained real base origin (fabricated temp points at real).
    /// </summary>
    ColumnOrigin ResolveTempEndpoint(string table, string column, IReadOnlyCollection<TempColumnOriginRecord> tempOrigins);
}
