using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Microsoft.Extensions.Logging;

namespace Miberia.AnsiSql.SymbolTable
{
    /// <summary>
    /// Base symbol resolver for Ansi AST processing.
    /// 
    /// A language specific symbol resolver will query its own 
    /// scopes and then query the base scopes in this AnsiSymbolResolver.
    /// </summary>
    public class AnsiSymbolResolver : SymbolResolver, IAnsiSymbolResolver
    {
        private IScope defaultSchemaScope;

        private IScope rootScope;

        /// <summary>
        /// Internal only to prevent any instance other than the SymbolTable
        /// from accidentally creating new symbol resovlers.
        /// </summary>
        /// <param name="scope">The root scope of symbols</param>
        protected internal AnsiSymbolResolver(IScope scope, Repository repository,
            SqlSymbolKeyFactory keyFactory, ILogger logger) : 
            base(scope, repository, logger)
        {
            this.KeyFactory = keyFactory;
        }

        /// <summary>
        /// The current schema to use when resolving symbols of objects with 
        /// signatures
        /// </summary>
        public string CurrentSchema
        {
            get; 
            set;
        }

        /// <summary>
        /// The current database to use when resolving symbols of different objects
        /// </summary>
        public string CurrentDatabase
        {
            get; 
            set;
        }

        /// <summary>
        /// The source file name for creating per-file temporary table schemas
        /// </summary>
        public string SourceFileName
        {
            get;
            set;
        }

        /// <summary>
        /// A system specific default schema
        /// </summary>
        public virtual string DefaultSchema
        {
            get { return null; }
        }

        /// <summary>
        /// A set of system specific builtin schemas
        /// </summary>
        public virtual IEnumerable<string> BuiltInSchemas
        {
            get 
            {
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// The symbol key factory instance to be used to generate keys using the
        /// rules and semantics of the implemented system
        /// </summary>
        public SqlSymbolKeyFactory KeyFactory
        {
            get;
        }

        /// <summary>
        /// Gets the name of the temporary database that is specific to the underlying database system being
        /// consumed.
        /// If the underlying system does not have a temp dtaabase, then this property returns string.Empty.
        /// </summary>
        public virtual string TempDatabase
        {
            get {
                return string.Empty;
            }
        }

        /// <summary>
        /// Finds the root of the scope path. This is either the database or the
        /// last user provided scope
        /// </summary>
        protected IScope RootScope
        {
            // Cached on first read from the last entry of ScopeStack, so scopes pushed later never
            // change it; a ScopeStack with no entries throws here, because LastOrDefault yields a
            // default tuple only for value tuples and Item1 is then null, which is cached and
            // re-read on every call.
            get
            {
                return rootScope ?? 
                    (rootScope = ScopeStack.LastOrDefault().Item1);
            }
        }

        /// <summary>
        /// Resolved once and cached; stays null when DefaultSchema is null or empty, or when the
        /// root has no scope symbol under that key, and a null result is looked up again on the
        /// next read.
        /// </summary>
        private IScope DefaultSchemaScope
        {
            get 
            {
                return defaultSchemaScope ?? 
                    (defaultSchemaScope =
                    !string.IsNullOrEmpty(DefaultSchema) ?
                    this.RootScope?.GetSymbol(KeyFactory.CreateKey(DefaultSchema)) as IScopeSymbol : null);
            }
        }

        public virtual bool IsTemporaryTable(string tableName)
        {
            return false;
        }

        public virtual bool IsPerFileTemporaryTable(string tableName)
        {
            return false;
        }

        public virtual string GetPerFileTemporaryTableSchema(string fileName)
        {
            return null;
        }

        /// <summary>
        /// Creates a new scope for the key provided
        /// </summary>
        /// <param name="key">The key to create the new scope</param>
        public bool OpenScope(string key, 
            ExceptionHandler exceptionHandler = default, 
            CancellationToken cancellationToken = default)
        {
            return this.OpenScope(KeyFactory.CreateKey(key), exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Creates a new scope for the node provided
        /// </summary>
        /// <param name="node">The node to create the new scope</param>
        public bool OpenScope(ISqlNodeWithSignatureDefinition node, 
            ExceptionHandler exceptionHandler = default, 
            CancellationToken cancellationToken = default)
        {
            return this.OpenScope(KeyFactory.CreateKey(node), exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Determine if the provided name represents a valid database
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsDatabase(string name)
        {
            return this.IsType<IDatabaseSymbol>(name);
        }

        /// <summary>
        /// Determine if the provided name represents a valid schema
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsSchema(string name)
        {
            return this.IsType<DbSchemaSymbol>(name);
        }

        /// <summary>
        /// Determine if the provided name represents a valid view
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsView(string name)
        {
            return this.IsType<IViewSymbol>(name);
        }
        
        /// <summary>
        /// Determine if the provided name represents a valid table
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsTable(string name)
        {
            return this.IsType<ITableSymbol>(name);
        }

        /// <summary>
        /// Determine if the provided name represents a valid procedure
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsProcedure(string name)
        {
            return this.IsType<IProcedureSymbol>(name, true);
        }

        /// <summary>
        /// Determine if the provided name represents a valid function
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsFunction(string name)
        {
            return this.IsType<IFunctionSymbol>(name, true);
        }

        /// <summary>
        /// Determine if the provided name represents a valid column
        /// </summary>
        /// <param name="name">The name to search</param>
        /// <returns>A boolean indicating if the the name is valid</returns>
        public bool IsColumn(string name)
        {
            return this.IsType<IColumnSymbol>(name);
        }

        public virtual bool IsMacro(string name)
        {
            return false;
        }

        /// <summary>
        /// Order of attempts: a scope on the stack named after the parent of a qualified key, then
        /// an ordinary lookup, then a DDL lookup qualified with the current database and schema.
        /// </summary>
        public virtual T GetSymbol<T>(string name) where T : ISymbol
        {
            ISymbolKey symbolKey = this.KeyFactory.CreateKey(name);

            ISymbol symbol = null;
            bool isType = false;

            // For "proc.var", the parent "proc" names a procedure or function, so the child is
            // looked up inside the open scope of that object rather than as a schema-qualified
            // name.
            if (symbolKey is IQualifiedSymbolKey qualifiedKey &&
                IsObjectWithSignatureName(qualifiedKey.PruneChild().Key))
            {
                symbol = CheckParentWithSignature(qualifiedKey);
                isType = symbol is T;
            }

            if (!isType)
            {
                symbol = GetSymbol(symbolKey);
                isType = symbol is T;
            }

            // Symbols that demand an explicit schema are hidden when the name was given
            // unqualified, even though the lookup found them.
            if (isType && symbol is IRequireExplicitSchema explicitSchema &&
                explicitSchema.RequireExplicitSchema && !(symbolKey is IQualifiedSymbolKey))
            {
                return default;
            }

            if (!isType)
            {
                // Only reached when T is IDdlSymbol or one of its base types, not when T is a more
                // specific DDL symbol type.
                if (typeof(T).IsAssignableFrom(typeof(IDdlSymbol)))
                {
                    symbol = GetDdlSymbol(name);
                }
            }

            return symbol is T typedSymbol ? typedSymbol : default;
        }

        /// <summary>
        /// If the node is a node with signature it uses the GetSymbol method that
        /// supports overloading, otherwise it calls the "name" based method
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="node"></param>
        /// <returns></returns>
        public T GetSymbol<T>(ISqlNamedElement node) where T : ISymbol
        {
            // For a signature node, an overload match is tried first and the plain name is the
            // fallback.
            return node is ISqlNodeWithSignature nodeWithSignature ?
                this.GetSymbol<T>(nodeWithSignature) ?? this.GetSymbol<T>(node.GetName())
                : this.GetSymbol<T>(node.GetName(), node is not ISqlNodeWithSignature);
        }

        public T GetSymbol<T>(ISqlName node, bool tryGetSymbolWithSignature = false) where T : ISymbol
        {
            if (node == null)
                return default;

            string nameArgument = node.GetName(NameFormat.SimpleQualified);

            // Try the simple symbol name first
            T value = this.GetSymbol<T>(nameArgument);

            // A null result falls back to matching any overload, but only when the caller asks for
            // it.
            if (value == null)
            {
                return tryGetSymbolWithSignature ? this.GetAnyOverload<T>(nameArgument) : default;
            }

            return value;
        }

        /// <summary>
        /// The default schema is tried before the current schema; with both null or empty, the name
        /// is looked up as given.
        /// </summary>
        public T GetAnyOverload<T>(string name) where T : ISymbol
        {
            ISymbolKey key = this.GetSymbolKeyGivenObjectNameOnly(name, this.DefaultSchema, true);
            ISymbol symbol = base.GetSymbol(key);

            if (symbol is not T)
            {
                key = this.GetSymbolKeyGivenObjectNameOnly(name, this.CurrentSchema, true);
                symbol = base.GetSymbol(key);
            }

            return symbol is T typedSymbol ? typedSymbol : default;
        }

        public virtual bool IsObjectWithSignatureName(string name)
        {
            return this.IsProcedure(name) ||
                   this.IsFunction(name);
        }

        /// <summary>
        /// Resolves a function call to a package-qualified synonym.
        /// Called when a SqlFunctionExpr uses SynonymName.FunctionName() syntax.
        /// </summary>
        /// <param name="functionExpr">The function call expression</param>
        /// <returns>The resolved object symbol, or null if not resolvable</returns>
        public virtual IDdlSymbol ResolvePackageSynonymFunctionCall(SqlFunctionExpr functionExpr)
        {
            return null;
        }

        /// <summary>
        /// Look for a synonym with the given unqualified name anywhere in the loaded
        /// symbol table. Returns null if none found or more than one found.
        /// Called when GetSymbol with the explicit schema fails.
        /// </summary>
        /// <param name="unqualifiedName">The unqualified object name to search for</param>
        /// <returns>The unique matching synonym symbol, or null if not found or ambiguous</returns>
        public virtual ISqlSynonymSymbol ResolveUniqueCrossSchemaTarget(string unqualifiedName)
        {
            return null;
        }

        /// <summary>
        /// Look for a unique user database containing a table/view named
        /// <paramref name="unqualifiedName"/> when neither a session-level temp
        /// table nor a current-database table is found. Returns null when zero
        /// or more than one user database contains the table.
        /// </summary>
        public virtual IDdlSymbol ResolveUnboundTableAcrossDatabases(string unqualifiedName)
        {
            return null;
        }

        /// <summary>
        /// When true, all common table expressions of a query are treated as
        /// recursive once any of them is found. Default is false.
        /// </summary>
        public virtual bool AreCommonTableExpressionsImplicitlyRecursive => false;

        /// <summary>
        /// Returns true when the given collation uses case-sensitive comparison.
        /// Default is false.
        /// </summary>
        /// <param name="collationName">The collation name (without surrounding quotes); unqualified.</param>
        public virtual bool IsCaseSensitiveCollation(string collationName)
        {
            return false;
        }

        /// <summary>
        /// Each scope on the stack is asked for the parent key in turn, and the first one that
        /// holds the child wins; only after all fail are the built-in schemas and then the default
        /// schema tried.
        /// </summary>
        protected override ISymbol GetSymbol(IQualifiedSymbolKey symbolKey, 
            SymbolResolutionContext context, ExceptionHandler exceptionHandler, 
            CancellationToken cancellationToken)
        {
            ISymbol symbol = null;

            foreach (var (scope,_) in ScopeStack)
            {
                ISymbol parentSymbol = scope.GetSymbol(symbolKey.ParentKey, context, exceptionHandler, cancellationToken);

                // May fix the root as a side effect, so this call must stay before the child
                // lookup.
                SetRootIfRequired(parentSymbol, context);

                symbol = this.GetChildSymbol(parentSymbol, symbolKey.PruneParent(), context, exceptionHandler, cancellationToken);

                if (symbol != null)
                {
                    return symbol;
                }
            }

            // Local scope is exhausted. Try the built-in schema names before
            // falling back to the default schema.
            return symbol
                   ?? GetBuiltInSchemaChildSymbol(symbolKey, context, exceptionHandler, cancellationToken)
                   ?? this.GetSymbolWithCustomMethod(symbolKey, context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Applies only when the parent part of the key equals one of the built-in schema names
        /// under the key factory's comparison rules.
        /// </summary>
        private ISymbol GetBuiltInSchemaChildSymbol(IQualifiedSymbolKey symbolKey, 
            SymbolResolutionContext context, ExceptionHandler exceptionHandler, 
            CancellationToken cancellationToken)
        {
            var name = BuiltInSchemas.FirstOrDefault(name => this.KeyFactory.CreateKey(name).Equals(symbolKey.ParentKey));

            if (name == null || BuiltInSchemaScope(name, exceptionHandler, cancellationToken) is not IScopeSymbol schemaSymbol)
            {
                return default;
            }

            return GetChildSymbol(schemaSymbol, symbolKey.PruneParent(), context, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// Built-in schemas are searched in the order BuiltInSchemas yields them, and the default
        /// schema comes last.
        /// </summary>
        protected override ISymbol GetSymbolWithCustomMethod(ISymbolKey symbolKey, 
            SymbolResolutionContext context, ExceptionHandler exceptionHandler, 
            CancellationToken cancellationToken)
        {
            foreach (var builtInSchema in this.BuiltInSchemas)
            {
                ISymbol typeSymbol = BuiltInSchemaScope(builtInSchema, exceptionHandler, cancellationToken)?.GetSymbol(symbolKey, null, exceptionHandler, cancellationToken);

                if (typeSymbol != null)
                {
                    return typeSymbol;
                }
            }

            return this.DefaultSchemaScope?.GetSymbol(symbolKey, null, exceptionHandler, cancellationToken);
        }

        /// <summary>
        /// A built-in schema name may resolve to a database; in that case the schema of the same
        /// name inside that database is used.
        /// </summary>
        private IScopeSymbol BuiltInSchemaScope(string schema,
            ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
        {
            var key = KeyFactory.CreateKey(schema);
            var symbol = RootScope?.GetSymbol(key, null, exceptionHandler, cancellationToken);

            if (symbol is not IDatabaseSymbol db)
            {
                return symbol as IScopeSymbol;
            }

            return db.GetSymbol(key, null, exceptionHandler, cancellationToken) as IScopeSymbol;
        }
        
        protected virtual ISymbol GetChildSymbol(ISymbol parentSymbol, ISymbolKey symbolKey, 
            SymbolResolutionContext context, ExceptionHandler exceptionHandler, 
            CancellationToken cancellationToken)
        {
            ISymbol symbol = null;

            if (parentSymbol is ISqlScope parentScope)
            {
                symbol = parentScope.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);
            }

            return symbol;
        }

        /// <summary>
        /// Tries the name as given, then prefixed with CurrentSchema; query symbols are asked again
        /// with the same key so their own members can match.
        /// </summary>
        protected bool IsType<T>(string name, bool hasSignature = false) where T : ISymbol
        {
            // When the root of the symbol table is the database we require a schema to resolve the name
            // This key will not have an explicit schema
            var symbolKey = this.GetSymbolKeyGivenObjectNameOnly(name, string.Empty, hasSignature);

            // This will resolve only if the code uses a schema name as the UDF
            var symbol = base.GetSymbol(symbolKey);

            if (symbol is IQuerySymbol querySymbol)
            {
                symbol = querySymbol.GetSymbol(symbolKey);
            }

            bool isType = symbol is T;

            // If it doesnt resolve, try with the current schema if it is defined
            if (!isType && !string.IsNullOrEmpty(this.CurrentSchema))
            {
                symbolKey = this.GetSymbolKeyGivenObjectNameOnly(name, this.CurrentSchema, hasSignature);
                symbol = base.GetSymbol(symbolKey);

                if (symbol is IQuerySymbol symbolOfQuery)
                {
                    symbol = symbolOfQuery.GetSymbol(symbolKey);
                }

                isType = symbol is T;
            }

            return isType;
        }

        /// <summary>
        /// A name the key factory already parses as qualified is never prefixed; otherwise "dbo"
        /// and "f" give "dbo.f". With hasSignature the key carries the one Any argument type, so
        /// it can match any overload.
        /// </summary>
        private ISymbolKey GetSymbolKeyGivenObjectNameOnly(string name, string customSchema, bool hasSignature) 
        {
            var containsKey = this.KeyFactory.CreateKey(name) is IQualifiedSymbolKey;

            var nameWithCustomSchema = (string.IsNullOrEmpty(customSchema) || containsKey) ?
                name :
                $"{customSchema}.{name}";

            return hasSignature ? this.KeyFactory.CreateKey(nameWithCustomSchema, [SqlType.AnyType], new List<string>(), new List<bool>(), true) 
                                : this.KeyFactory.CreateKey(nameWithCustomSchema);
        }

        /// <summary>
        /// Matches the last segment of the parent path against the names of open scopes, ignoring
        /// case; for "a.b.c" the parent is "a.b" and "b" is compared.
        /// </summary>
        private ISymbol CheckParentWithSignature(IQualifiedSymbolKey key)
        {
            var path = key.PruneChild().Key.Split('.');
            var name = path[path.Length - 1];

            foreach (var (scope, _) in ScopeStack)
            {
                if (scope is SqlScope sqlScope && name.Equals(sqlScope.ScopeName, System.StringComparison.OrdinalIgnoreCase))
                {
                    return sqlScope.GetSymbol(key.ChildKey);
                }
            }

            return default;
        }

        private T GetSymbol<T>(ISqlNodeWithSignature node) where T : ISymbol
        {
            return node switch
            {
                ISqlNodeWithSignatureDefinition definition => GetSymbol<T>(definition),
                ISqlNodeWithSignatureCall call => GetSymbol<T>(call),
                _ => default,
            };
        }

        private T GetSymbol<T>(ISqlNodeWithSignatureDefinition node) where T : ISymbol
        {
            var symbolKey = this.KeyFactory.CreateKey(node);
            ISymbol symbol = GetSymbol(symbolKey);

            // if it doesnt resolve, try with the current schema if it is defined
            if (symbol is not T && !string.IsNullOrEmpty(this.CurrentSchema))
            {
                var nextSymbolKey = this.KeyFactory.AddCustomSchemaToSignatureSymbolKey(symbolKey, this.CurrentSchema);
                symbol = GetSymbol(nextSymbolKey);
            }

            return symbol is T typedSymbol ? typedSymbol : default;
        }

        private T GetSymbol<T>(ISqlNodeWithSignatureCall node) where T : ISymbol
        {
            // Argument types in the call are resolved through the base lookup while the key is
            // being built, so overloads can be matched by argument types.
            var symbolKey = this.KeyFactory.CreateKey(node, getSymbol: key => base.GetSymbol(key));
            ISymbol symbol = GetSymbol(symbolKey);

            // if it doesnt resolve, try with the current schema if it is defined
            if (symbol is not T && !string.IsNullOrEmpty(this.CurrentSchema))
            {
                var nextSymbolKey = this.KeyFactory.AddCustomSchemaToSignatureSymbolKey(symbolKey, this.CurrentSchema);
                symbol = GetSymbol(nextSymbolKey);
            }

            return symbol is T typedSymbol ? typedSymbol : default;
        }

        /// <summary>
        /// A qualified key is split so the parent scope resolves the remainder; when the parent is
        /// missing, the whole key is tried against the root.
        /// </summary>
        private ISymbol GetDdlSymbol(string name)
        {
            var symbolKey = this.CreateDdlKey(name);

            if (symbolKey is not IQualifiedSymbolKey qualifiedKey)
            {
                return RootScope?.GetSymbol(symbolKey);
            }

            var scope = RootScope?.GetSymbol(qualifiedKey.ParentKey) as IScope;

            if (scope != null)
            {
                return scope.GetSymbol(qualifiedKey.PruneParent());
            }

            return RootScope?.GetSymbol(symbolKey);
        }

        /// <summary>
        /// A three-part name is kept as it is; shorter qualified names get CurrentDatabase in
        /// front, so "s.t" becomes "db.s.t", and a single name becomes "db.s.t" from the current
        /// database and schema, with empty parts dropped.
        /// </summary>
        private ISymbolKey CreateDdlKey(string name)
        {
            ISymbolKey key = this.KeyFactory.CreateKey(name);

            if (key is IQualifiedSymbolKey qualifiedKey)
            {
                if (qualifiedKey.KeyCount == 3)
                {
                    return key;
                }

                // When the key has less than 3 parts and a current database is available
                // we should use it to create the fully qualified name

                if (!string.IsNullOrEmpty(this.CurrentDatabase))
                {
                    return this.KeyFactory.CreateKey($"{this.CurrentDatabase}.{name}");
                }

                return key;
            }

            // If it is simple key name and the current database and schema are available
            // we should use both, otherwise we should use the name only otherwise we may
            // have a unresolvable key

            string[] parts = [this.CurrentDatabase, this.CurrentSchema, name];
            var fullyQualifiedName = string.Join('.', parts.Where(x => !string.IsNullOrEmpty(x)));

            return this.KeyFactory.CreateKey(fullyQualifiedName);
        }
    }
}
