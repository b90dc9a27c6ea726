using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>A database: the scope holding its schemas.</summary>
public interface IDatabaseSymbol : IScopeSymbol
{
    /// <summary>The database name.</summary>
    string ObjectName { get; }
}
