using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable.Interfaces
{
    /// <summary>
    /// Defines the interface of record custom type symbols.
    /// </summary>
    public interface IOraRecordCustomTypeSymbol : ISqlMemberNamesSymbol, ISqlSymbolType
    {
        /// <summary>
        /// Gets whether the record type is a builtin or not.
        /// </summary>
        bool IsBuiltIn { get; }
    }
}
