/*
 * Serves as the base for SQL scopes and adds two-step resolution of qualified keys. The parent
 * part of the key is resolved through the base lookup, then the rest is asked of that parent
 * through `GetLocalSymbol`, which subclasses can override to change what a direct lookup searches.
 * Two helpers support loading on demand: one gives lazy symbols this scope's repository, and one
 * loads scope references that are not yet in memory.
 */
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.Threading;


namespace Miberia.AnsiSql.SymbolTable
{
    public abstract class SqlScope : Scope, ISqlScope
    {
        // This is a tmp fix just to bypass the issue some times we need to re resolve
        // some select statements because they have missing local symbols in the
        // SELECT * case (See IT-452 and IT-485)
        public bool IsProvided { get; set; }

        protected SqlScope(string name) : base(name)
        {
        }

        protected SqlScope(Repository repository) : base(repository)
        {
        }

        protected SqlScope()
        { }

        public virtual string Name => ScopeName;

        /// <inheritdoc />
        public virtual ISymbol GetLocalSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default) => base.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        /// <summary>
        /// Example: for a key such as `s.t`, `s` is resolved first, then `t` is looked up locally
        /// inside `s`.
        /// </summary>
        protected override ISymbol GetSymbol(IQualifiedSymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            ISymbol symbol = null;
            // A parent that is missing or not an `ISqlScope` makes the whole qualified lookup
            // return null.
            if (base.GetSymbol(symbolKey.ParentKey, context, exceptionHandler, cancellationToken) is ISqlScope parent)
            {
                symbol = parent.GetLocalSymbol(symbolKey.PruneParent(), context, exceptionHandler, cancellationToken);
            }
            return symbol;
        }

        protected ISymbol SetupRepositoryIfRequired(ISymbol symbol)
        {
            // Gives the lazy symbol's parent this scope's repository so it can load later; nothing
            // changes when this scope has no repository.
            if (symbol is ILazySymbol lazySymbol && Repository != null)
                lazySymbol.Parent.SetRepository(Repository);
            return symbol;
        }

        protected IScope GetScopeFromReference(Miberia.Common.SymbolTable.ScopeRef scope, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            var item = scope?.Item;
            // The repository is consulted only when the reference is not already loaded. A null
            // `scope` gives null either way.
            if (item is null && Repository is not null)
                item = scope?.GetItem(Repository, exceptionHandler, cancellationToken);
            return item;
        }
    }
}
