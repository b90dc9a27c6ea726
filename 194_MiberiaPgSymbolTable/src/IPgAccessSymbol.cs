using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Pg.SymbolTable
{
    /// <summary>
    /// Represents an interface for a PL/Pg access symbol that is used for
    /// referencing other symbols such as tables or columns.
    /// </summary>
    public interface IPgAccessSymbol : ISqlSymbolType
    {
        /// <summary>
        /// Gets the referenced element associated with this access symbol.
        /// </summary>
        string ReferenceElement { get; }
    }
}
