using Zenletia.Common.Store;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable.Interfaces
{
    /// <summary>
    /// Defines the interface of Oracle scope loaders.
    /// </summary>
    public interface IOraScopeLoader : IAnsiScopeLoader
    {
        /// <summary>
        /// Gets the loader's repository.
        /// </summary>
        Repository LoaderRepository { get; }
    }
}
