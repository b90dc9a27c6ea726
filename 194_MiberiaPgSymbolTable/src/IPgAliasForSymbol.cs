using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    /// <summary>
    /// Interface representing an alias for a symbol in PL/Pg. This interface
    /// defines the properties needed to create alias symbols in the
    /// SymbolTable.
    /// </summary>
    public interface IPgAliasForSymbol : ISymbol
    {
        /// <summary>
        /// Gets the name of the alias symbol.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the name of the referenced Symbol.
        /// </summary>
        string ReferenceSymbolName { get; }
    }
}
