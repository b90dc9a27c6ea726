using Miberia.AnsiSql.SymbolTable.Interfaces;
namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Defines the interface of a package symbol.
    /// </summary>
    public interface IOraPackageSymbol : IDdlSymbol, ISqlQualifiedSymbol
    {
        /// <summary>
        /// Gets the package name.
        /// </summary>
        string PackageName { get; }
    }
}
