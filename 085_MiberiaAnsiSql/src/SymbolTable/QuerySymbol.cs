/*
 * Represents a query scope whose symbols are resolved first locally and then, depending on
 * SelectAll and TablesAllSelected, through nested scopes. GetLocalSymbol and GetChildSymbol both
 * end in GetQueryLocalSymbol, which tries the base local resolution and then the base GetSymbol
 * fallback when recursion is allowed. The ResolveSymbol override additionally walks named child
 * scopes, and a nested QuerySymbol searches recursively only if the parent selects all columns or
 * lists the child's alias. Lazy scopes found along the way get the context's root scope before
 * being turned into a symbol reference.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;

namespace Miberia.AnsiSql.SymbolTable
{
    public class QuerySymbol : SqlScope, IQuerySymbol, ITableReferenceSymbol
    {

        #region serialization

        /// <summary>
        /// Exported through MEF as ISerializerDelegate. It writes Key, Alias, SelectAll and
        /// TablesAllSelected in that order, and the reads must match this order.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class QuerySymbolSerializer : ScopeItemSerializer<QuerySymbol>
        {
            #region Properties

            public override long Key
            {
                get
                {
                    return 636955964140878888L;
                }
            }

            #endregion

            #region Methods

            protected override QuerySymbol CreateObject(SerializerContext ctx)
            {
                return new QuerySymbol();
            }

            protected override void DeserializeScope(QuerySymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();

                node.Alias = (string)ctx.Read();

                node.SelectAll = (bool)ctx.Read();

                // After a round trip the set compares ignoring case (OrdinalIgnoreCase), so alias
                // checks against it are case-insensitive. If ReadCollection returns null,
                // TablesAllSelected stays null.
                node.TablesAllSelected = ctx.ReadCollection(
                    n => new HashSet<string>(),
                    (i, set, ctx2) =>
                    {
                        set.Add(ctx2.Reader.ReadString());
                    })?.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
            }

            protected override void SerializeScope(QuerySymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);

                ctx.Write(node.Alias);

                ctx.Write(node.SelectAll);
                ctx.Write(node.TablesAllSelected, (item, ctx2) =>
                {
                    ctx2.Writer.Write(item);

                });
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// The alias is passed to the base as the scope name and also kept in Alias, so a query
        /// built this way is a table reference whenever the alias is non-empty.
        /// </summary>
        internal QuerySymbol(ISymbolKey key, string alias, bool selectAll = false, ImmutableHashSet<string> tablesAllSelected = null)
            : base(alias)
        {
            this.Alias = alias;
            this.Key = key;
            this.SelectAll = selectAll;
            this.TablesAllSelected = tablesAllSelected;
        }

        /// <summary>
        /// Leaves Alias and Key unset, so TableReference returns null for such a query until Alias
        /// is assigned.
        /// </summary>
        internal QuerySymbol(Repository repository, bool selectAll = false, ImmutableHashSet<string> tablesAllSelected = null)
            : base(repository)
        {
            this.SelectAll = selectAll;
            this.TablesAllSelected = tablesAllSelected;
        }

        protected QuerySymbol() { }

        #region ILocalScopeSymbol implementation

        /// <summary>
        /// Gets the Query alias.
        /// </summary>
        public string Alias { get; set; }
        public ISymbolKey Key { get; private set; }
        public bool SelectAll { get; private set; }
        public ImmutableHashSet<string> TablesAllSelected { get; private set; }

        public string SymbolTypeName => "QUERY";

        /// <summary>
        /// Only an aliased query can be used as a table reference; a null or empty alias makes this
        /// null.
        /// </summary>
        public Scope TableReference => string.IsNullOrEmpty(Alias) ? null : this;

        public override ISymbol GetLocalSymbol(
            ISymbolKey symbolKey,
            SymbolResolutionContext context,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            CancellationToken cancellationToken = default)
        {
            // Recursion is enabled when SelectAll is set or the set of fully selected tables is
            // non-empty. A null set counts as empty because the null comparison is false.
            bool recursiveSearch = TablesAllSelected?.Count > 0 || SelectAll;

            return GetQueryLocalSymbol(symbolKey, recursiveSearch, context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// TablesAllSelected is stored as is, so the entry may be null.
        /// </summary>
        public object Serialize(string name, IEnumerable<object> innerSymbols)
        {
            return new Dictionary<string, object>
            {
                { "NAME" , name },
                { "SYMBOLTYPE" , this.SymbolTypeName },
                { "SELECTALL" , SelectAll },
                { "TABLESALLSELECTED" , TablesAllSelected },
                { "INNERSYMBOLS" , innerSymbols }
            };
        }

        protected override ISymbol ResolveSymbol(
            ISymbolKey symbolKey,
            SymbolResolutionContext context,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            CancellationToken cancellationToken = default)
        {
            // The base result is kept so it can be returned last when no child scope supplies a
            // match.
            var symbol = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            // Qualified keys are answered only by the base resolution and never search child
            // scopes.
            if (symbolKey is IQualifiedSymbolKey)
            {
                return symbol;
            }
            if (symbol is IScopeSymbol symbolAsScope)
            {
                // A plain scope is returned directly. A lazy scope first gets the context's root
                // scope (null when the context is null) and is then replaced by the reference it
                // produces.
                if (symbolAsScope is not ISqlLazyScope lazyScope)
                {
                    return symbolAsScope;
                }

                lazyScope.SetRoot(context?.RootScope);
                return lazyScope.GetSymbolReference(context, exceptionHandler, cancellationToken);
            }

            // Here the base result is null or a non-scope symbol. The first named SQL child that
            // returns a non-null symbol wins, so a child match takes precedence over that base
            // result.
            foreach (var namedScope in base.GetNamedScopes())
            {
                if (namedScope is ISqlScope namedSqlScope)
                {
                    var result = GetChildSymbol(symbolKey, context, namedSqlScope as SqlScope, exceptionHandler, cancellationToken);

                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return symbol;
        }

        private ISymbol GetChildSymbol(
            ISymbolKey symbolKey,
            SymbolResolutionContext context,
            SqlScope child,
            Zenletia.Common.Tools.ExceptionHandler exceptionHandler = null,
            CancellationToken cancellationToken = default)
        {
            if (child is not QuerySymbol childQuery)
            {
                // Non-query children are searched with their own GetSymbol. The null-conditional
                // covers an ISqlScope that is not a SqlScope, for which the cast yields null and
                // the child contributes no match.
                return child?.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            }

            // The parent's flags decide the child's search. Example: with SelectAll false and
            // TablesAllSelected {"t1"}, a child aliased "t1" is searched recursively, while one
            // aliased "t2" is searched only locally.
            var recursiveSearch = SelectAll || (TablesAllSelected?.Count > 0 && !string.IsNullOrEmpty(childQuery.Alias) && TablesAllSelected.Contains(childQuery.Alias));

            return childQuery.GetQueryLocalSymbol(symbolKey, recursiveSearch, context, exceptionHandler, cancellationToken);
        }

        private ISymbol GetQueryLocalSymbol(
           ISymbolKey symbolKey,
           bool recursiveSearch,
           SymbolResolutionContext context,
           Zenletia.Common.Tools.ExceptionHandler exceptionHandler,
           CancellationToken cancellationToken
           )
        {
            // Local resolution runs first. A lazy scope is handled the same way as in
            // ResolveSymbol and returns immediately, skipping both the fallback and
            // SetupRepositoryIfRequired.
            var symbol = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);

            if (symbol is ISqlLazyScope lazyScope)
            {
                lazyScope.SetRoot(context?.RootScope);
                return lazyScope.GetSymbolReference(context, exceptionHandler, cancellationToken);
            }

            // The broader base GetSymbol is tried only when local resolution found nothing and
            // recursion is allowed.
            if (symbol is null && recursiveSearch)
            {
                symbol = base.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            }

            return SetupRepositoryIfRequired(symbol);
        }

        /// <summary>
        /// The clone carries only the four serialized fields; the TablesAllSelected set is shared,
        /// which is safe because it is immutable.
        /// </summary>
        protected override Scope CreateClone() =>
            new QuerySymbol()
            {
                Key = this.Key,
                Alias = this.Alias,
                SelectAll = this.SelectAll,
                TablesAllSelected = this.TablesAllSelected
            };
        #endregion
    }
}
