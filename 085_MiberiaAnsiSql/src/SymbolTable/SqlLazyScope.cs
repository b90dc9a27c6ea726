/*
 * Stands in for a scope that may not be defined yet and resolves it on demand. It looks up
 * `QualifiedKey` in a root scope, preferring the resolution context's root over a stored one. If
 * that fails, it retries with the name prefixed by `TopLevelSchema`. Both `Symbols` and
 * `ResolveSymbol` go through `GetSymbolReference`, and `ResolveSymbol` first records the context
 * root so that later calls without a context can still resolve. The stored root is copied by
 * clones but not serialized, so a deserialized instance resolves nothing until it receives a root
 * through `SetRoot` or a context.
 */
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Serialization;
using static Miberia.Common.SymbolTable.Scope;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.ComponentModel.Composition;


namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Keeps a symbol to a scope that may not have been defined yet.
    /// It has references to both the qualified symbol and the full identifier of it.
    /// On GetSymbol, it asks the context root and falls back to the stored root if needed.
    /// If the symbol is not found and there is a TopLevelSchema the full identifier is prefixed with it and looked for.
    /// </summary>
    public class SqlLazyScope : SqlScope, ISqlLazyScope
    {
        /// <summary>
        /// The last non-null root seen. It is kept across calls and never cleared, because
        /// `SetRoot` ignores null.
        /// </summary>
        private IScope root;

        internal SqlLazyScope(
            ISymbolKey key,
            string name,
            ISymbolKey qualifiedKey,
            IScope root,
            SqlSymbolKeyFactory keyFactory,
            string schema = null,
            string topLevelSchema = null)
            : base(name)
        {
            Key = key;
            // A null `root` here leaves the field null until a later `SetRoot` or a context
            // supplies one.
            SetRoot(root);
            QualifiedKey = qualifiedKey;
            KeyFactory = keyFactory;
            ObjectName = name;
            SchemaName = schema;
            TopLevelSchema = topLevelSchema;
        }
        private SqlLazyScope()
        { }

        /// <inheritdoc />
        public ISymbolKey Key { get; private set; }

        /// <inheritdoc />
        public ISymbolKey QualifiedKey { get; private set; }

        /// <inheritdoc />
        public SqlSymbolKeyFactory KeyFactory { get; private set; }

        /// <inheritdoc />
        public string SchemaName { get; private set; }
        /// <inheritdoc />
        public string ObjectName { get; private set; }

        /// <inheritdoc />
        public string TopLevelSchema { get; private set; }

        /// <summary>
        /// Resolves the full symbol and then returns all its children.
        /// </summary>
        /// <returns> List of children symbols </returns>
        public override IEnumerable<ISymbol> Symbols
        {
            get
            {
                // With a null context only the stored root is used. An unresolved target, or one
                // that is not an `IScopeSymbol`, yields an empty sequence rather than null.
                return (GetSymbolReference(null) as IScopeSymbol)?.Symbols
                    ?? [];
            }
        }

        /// <inheritdoc />
        public void SetRoot(IScope root)
        {
            // Ignoring null lets callers pass `context?.RootScope` freely without erasing a root
            // stored earlier.
            if (root != null)
            {
                this.root = root;
            }
        }

        /// <inheritdoc />
        public ISymbol GetSymbolReference(SymbolResolutionContext context, ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
        {
            // A root from the context wins over the stored one; with neither available, the result
            // stays null.
            var contextRoot = context?.RootScope ?? root;
            ISymbol result = null;
            if (contextRoot != null)
            {
                // The inner lookup gets no context and no exception handler, so it resolves purely
                // from the root.
                result = contextRoot.GetSymbol(
                    QualifiedKey,
                    context: null,
                    exceptionHandler: null,
                    cancellationToken
                );
                // Example: with `TopLevelSchema` "dbo" and a scope name "orders", a failed lookup
                // of `QualifiedKey` is retried with the key built from "dbo.orders".
                if (result == null && !string.IsNullOrEmpty(TopLevelSchema))
                {
                    // This uses `ScopeName` (the name given to the base constructor), not
                    // `SchemaName`, to build the key.
                    var fullyQualified = KeyFactory.CreateKey($"{TopLevelSchema}.{ScopeName}");
                    result = contextRoot.GetSymbol(
                        fullyQualified,
                        context: null,
                        exceptionHandler: null,
                        cancellationToken
                    );
                }
            }
            // A placeholder that resolves to another placeholder counts as unresolved, so callers
            // never get a lazy scope back as a target.
            if (result is ISqlLazyScope)
                return null;

            return result;
        }

        /// <inheritdoc />
        protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            // Stores the context root before resolving, so later `Symbols` calls, which pass no
            // context, use the same root.
            SetRoot(context?.RootScope);
            var reference = GetSymbolReference(context, exceptionHandler, cancellationToken) as IScopeSymbol;
            // The `as IScopeSymbol` cast also yields null for a resolved symbol that is not a
            // scope.
            if (reference is ISqlLazyScope or null)
                return null;
            // The lookup in the target runs with `CancellationToken.None` and no context, so the
            // caller's token and handler do not reach it.
            return reference.GetSymbol(symbolKey, context: null, exceptionHandler: null, CancellationToken.None);
        }

        /// <inheritdoc />
        protected override Scope CreateClone()
        {
            // The clone copies `root` as well, so it resolves against the same root without
            // needing a new context.
            return new SqlLazyScope
            {
                Key = Key,
                TopLevelSchema = TopLevelSchema,
                QualifiedKey = QualifiedKey,
                SchemaName = SchemaName,
                ObjectName = ObjectName,
                KeyFactory = KeyFactory,
                root = root
            };
        }

        [Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
        protected new class SqlLazyScopeSerializer : ScopeItemSerializer<SqlLazyScope>
        {
            public override long Key => 636955802800834989;

            protected override SqlLazyScope CreateObject(SerializerContext ctx)
            {
                return new SqlLazyScope();
            }

            protected override void DeserializeScope(SqlLazyScope node, SerializerContext ctx)
            {
                // `root` is not among the stored fields; a deserialized instance needs a root from
                // `SetRoot` or a context before it can resolve.
                node.Key = (ISymbolKey)ctx.Read();
                node.TopLevelSchema = (string)ctx.Read();
                node.QualifiedKey = (ISymbolKey)ctx.Read();
                node.SchemaName = (string)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.KeyFactory = (SqlSymbolKeyFactory)ctx.Read();
            }

            protected override void SerializeScope(SqlLazyScope node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.TopLevelSchema);
                ctx.Write(node.QualifiedKey);
                ctx.Write(node.SchemaName);
                ctx.Write(node.ObjectName);
                ctx.Write(node.KeyFactory);
            }
        }
    }
}
