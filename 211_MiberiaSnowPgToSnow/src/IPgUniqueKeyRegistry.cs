/*
 * Contract for storing and reading unique keys per table. Both calls take the symbol resolver as
 * well as the table.
 */
using Miberia.AnsiSql.SymbolTable.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow;

public interface IPgUniqueKeyRegistry
{
    void AddKey(IAnsiSymbolResolver resolver, ITableSymbol table, PgUniqueKey key);
    /// <summary>
    /// Returns a read-only collection for the given table and resolver.
    /// </summary>
    IReadOnlyCollection<PgUniqueKey> GetKeys(IAnsiSymbolResolver resolver, ITableSymbol table);
}
