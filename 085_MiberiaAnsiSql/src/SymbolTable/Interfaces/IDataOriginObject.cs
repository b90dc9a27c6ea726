using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A symbol whose rows come from a query scope.
/// </summary>
public interface IDataOriginObject
{
    /// <summary>
    /// The scope for the statement, containing the the selects, inserts, deletes, merges and create tables.
    /// </summary>
    IScope? Query { get; }
}
