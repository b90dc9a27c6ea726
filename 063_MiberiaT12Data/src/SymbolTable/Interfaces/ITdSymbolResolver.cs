using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable.Interfaces;

/// <summary>
/// Adds a switch, set through EnableCrossDatabaseColumnResolution, letting unbound columns bind
/// outside the current database.
/// </summary>
public interface ITdSymbolResolver: IAnsiSymbolResolver, ISymbolResolver
{
    /// <summary>
    /// Teradata-specific opt-in for cross-database column resolution.
    /// </summary>
    public bool ResolvesUnboundColumnsAcrossDatabases { get; set; }
}
