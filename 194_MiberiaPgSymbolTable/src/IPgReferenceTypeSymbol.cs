using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    /// <summary>
    /// Represents a local PL/Pg symbol whose type is given through an
    /// access symbol.
    /// </summary>
    public interface IPgReferenceTypeSymbol :
        ISqlSymbol,
        ILocalScopeSymbol
    {
        /// <summary>
        /// Gets the kind of variable access as specified in the original source
        /// code.
        /// </summary>
        IPgAccessSymbol AccessKind { get; }
    }
}
