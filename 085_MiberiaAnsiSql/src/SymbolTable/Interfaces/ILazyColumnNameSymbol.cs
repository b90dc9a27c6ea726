using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using System.Collections.Immutable;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// References a column in the select list of a query.
/// Create symbols from lazy column name symbols and cache the result!!
/// Eg.: NumRecords: select CategoryId as NumRecords from Products
/// </summary>
public interface ILazyColumnNameSymbol : ILazyColumn, ISqlLazyTypeSymbol
{
    /// <summary>
    /// The alias of the column referenced (NumRecords in the example).
    /// </summary>
    string ColumnReference { get; }
    /// <summary>
    /// Resolves ColumnReference to the column it names in the query's select list.
    /// </summary>
    IColumnSymbol GetReferencedColumn();
}
