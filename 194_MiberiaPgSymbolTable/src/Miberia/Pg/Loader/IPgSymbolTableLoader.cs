using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.Loader;
using Miberia.Pg.SymbolTable.Interfaces;

namespace Miberia.Pg.Loader
{
    /// <summary>
    /// Defines a contract for loading symbol tables with specific scope
    /// requirements tailored to PL/Pg constructs. This interface extends
    /// <seealso cref="ISymbolTableLoader"/> to incorporate additional
    /// functionality specific to PL/Pg.
    /// </summary>
    public interface IPgSymbolTableLoader :
        ISymbolTableLoader,
        IExtensibleAstDelegateContext
    {
        /// <summary>
        /// Gets or sets the context-aware scope loader specifically used in
        /// the context of PL/Pg symbols. Enables resolution and management of
        /// symbol tables based on scope.
        /// </summary>
        new IPgScopeLoader SymbolTableLoader { get; set; }
    }
}
