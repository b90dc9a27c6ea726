using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// This will provide the symbol table to be used during the symbol-table-based analysis process
/// by all the factories that require it. This is specially useful when multiple factories
/// must access the same symbol table instance.
/// </summary>
public interface ITargetSymbolTableProvider
{
    /// <summary>
    /// Returns the symbol table of the target platform.
    /// </summary>
    ISqlSymbolTable GetSymbolTable();
}
