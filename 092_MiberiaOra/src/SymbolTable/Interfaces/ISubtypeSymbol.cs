using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable.Interfaces
{
    /// <summary>
    /// Interface for the types that represents Subtype Symbols
    /// </summary>
    public interface ISubtypeSymbol : ISqlSymbolType, ILocalScopeSymbol
    {
        /// <summary>
        /// The Sql Symbol Type of the Subtype
        /// </summary>
        Miberia.AnsiSql.SymbolTable.SqlSymbolType Type { get; }

        /// <summary>
        /// Gets the access symbol, shaped like the one on reference type symbols.
        /// </summary>
        IOraAccessSymbol AccessKind { get; }
    }
}
