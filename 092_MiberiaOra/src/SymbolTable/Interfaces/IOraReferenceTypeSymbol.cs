using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
namespace Miberia.Ora.SymbolTable.Interfaces
{
    /// <summary>
    /// Defines the interface for Oracle variable type references.
    /// </summary>
    public interface IOraReferenceTypeSymbol : ISqlSymbol, ISymbol, Miberia.AnsiSql.SymbolTable.Interfaces.ILocalScopeSymbol
    {
        /// <summary>
        /// Gets the access symbol.
        /// </summary>
        IOraAccessSymbol AccessKind { get; }
    }
}
