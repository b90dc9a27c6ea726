using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Defines the interface of a database link symbol.
    /// </summary>
    public interface IOraDbLinkSymbol : ISymbolWithReferences, IDdlSymbol
    {
        /// <summary>
        /// Gets the database link name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the remote database user name.
        /// </summary>
        string UserName { get; }
        /// <summary>
        /// Gets the remote database user password.
        /// </summary>
        string UserPassword { get; }
        /// <summary>
        /// Gets the database connection string.
        /// </summary>
        string ConnectionString { get; }
    }
}
