/*
 * Contract that decides whether values are kept for an insert-on-conflict shape on a table.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow;

public interface IPgInsertOnConflictKeyTypes
{
    /// <summary>
    /// keyPositions holds index positions, which presumably point into insertColumns, alongside the
    /// symbol resolver and the type solver.
    /// </summary>
    bool KeepValues(
        PgInsertOnConflictShape shape,
        ITableSymbol table,
        IAnsiSymbolResolver resolver,
        AnsiTypeSolver typeSolver,
        IReadOnlyList<string> insertColumns,
        IReadOnlyList<int> keyPositions);
}
