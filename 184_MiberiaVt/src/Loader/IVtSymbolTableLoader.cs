using Miberia.Vt.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;

namespace Miberia.Vt.Loader
{
    /// <summary>
    /// Interface for the Vertica symbol table loader.
    /// </summary>
    public interface IVtSymbolTableLoader : ISymbolTableLoader
    {
        /// <summary>
        /// Loads the scopes using the Vertica scope loader.
        /// </summary>
        new IVtScopeLoader SymbolTableLoader { get; set; }
    }
}
