/*
 * Builds ANSI SQL symbol scopes while a loader walks parsed SQL, keeping a stack of open scope
 * builders (from the base loader) whose top is the current scope and whose bottom is the root.
 * Callers add routines, files, columns and parameters; each is keyed by the key factory and then
 * either attached to a parent scope, pushed as the new current scope, or both. Databases and
 * schemas are created on demand under the root, guarded by static locks so several loaders can
 * share one root. Lookups walk the open scopes and resolve qualified keys one parent level at a
 * time. Every scope pushed here is expected to be popped again through CloseScope or the
 * file-discard path.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.Collections.Immutable;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Scope loader that adds database and schema containers and column renaming on top of the base
/// scope stack.
/// </summary>
public class AnsiScopeLoader : ScopeLoader, IAnsiScopeLoader
{
    /// <summary>
    /// Symbol key factory.
    /// </summary>
    protected readonly SqlSymbolKeyFactory keyFactory;

    /// <summary>
    /// Repository handed to every scope this loader opens or attaches, so those scopes share one
    /// store.
    /// </summary>
    protected readonly Repository repository;

    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="repository"></param>
    /// <param name="scope"></param>
    /// <param name="keyFactory"></param>
    protected internal AnsiScopeLoader(
        Repository repository,
        IScope scope,
        SqlSymbolKeyFactory keyFactory) : base(repository, scope)
    {
        this.repository = repository;
        this.keyFactory = keyFactory;
    }

    Repository IAnsiScopeLoader.Repository => repository;

    /// <summary>
    /// Gets database name to use to store temporary objects.
    /// </summary>
    public virtual string TempDatabase => string.Empty;

    /// <summary>
    /// Gets parent scope builder.
    /// </summary>
    public IScopeBuilder? Parent => scopeStack.Count>1?scopeStack.ElementAt(1):null;

    /// <summary>
    /// True while at most the root scope is open, since Parent needs a second entry below the top.
    /// </summary>
    bool IAnsiScopeLoader.IsAtRoot => scopeStack.Count < 2;

    /// <summary>
    /// Gets symbol key factory in use.
    /// </summary>
    protected SqlSymbolKeyFactory KeyFactory =>keyFactory;

    /// <summary>
    /// Empty here, which turns off the default-schema fallback in GetSymbol unless a subclass
    /// overrides it.
    /// </summary>
    protected virtual string DefaultSchema => string.Empty;
    /// <summary>
    /// Static, so schema creation is serialized across all loader instances that may share parent
    /// scopes.
    /// </summary>
    private static readonly object SchemaLock = new();

    /// <inheritdoc/>
    public ISymbolKey? AddScopeSymbol<TNode, TContext>(
        TNode node,
        TContext ctx,
        ref ScopeData data,
        CreateScopeDelegate<TNode, TContext> createScopeDelegate, out bool wasDuplicate
        )
        where TNode : class, ICompound
        where TContext : SqlSymbolLoaderContext
    {
        // Reset first so that every early return reports no duplicate.
        wasDuplicate = false;
        // Unqualified key built from the bare name and signature; the delegate receives it through
        // data and may change or clear it.
        data.Key = keyFactory.CreateKey(
            data.Name,
            data.ParameterTypes,
            data.ParameterNames,
            data.OptionalValues,
            false);

        // A null symbol means the delegate chose not to create one, so nothing is added or pushed.
        IScopeSymbol? symbol = createScopeDelegate(node, ctx, ref data);
        if (symbol == null)
        {
            return null;
        }

        // Only DDL symbols carry the quoting character; other symbol kinds ignore it.
        if (data.QuotedIdentifierCharacter is not null && symbol is IDdlSymbol ddl)
        {
            ddl.QuotedIdentifierCharacter = data.QuotedIdentifierCharacter;
        }

        // With no key the symbol can't be looked up, so it is only pushed as a scope and the
        // caller gets no key.
        if (data.Key == null)
        {
            AddScope(symbol);
            return null;
        }

        // Flags are checked in this order, so ModifyScope wins over IsTopLevel, IsShared and
        // IsExternalReference when several are set.
        if (data.ModifyScope)
        {
            OpenScope(symbol);
        }
        else if (data.IsTopLevel)
        {
            // When this is true the object was not attached and no scope was pushed, so the stack
            // is unchanged.
            wasDuplicate = AddTopLevelObject(symbol, data.Database, data.Schema);
        }
        else if (data.IsShared)
        {
            RootScope.AddSymbol(symbol);
        }
        else if (data.IsExternalReference)
        {
            // The second argument is true only for DDL symbols marked as built-in elements.
            CurrentScope.AddSymbol(symbol, symbol is IDdlSymbol { IsBuiltInElement: true });
        }
        else
        {
            AddSymbol(symbol, data.PushScope);
        }

        // The returned key uses the qualified name rather than the bare name used to store the
        // symbol.
        return keyFactory.CreateKey(
            data.QualifiedName,
            data.ParameterTypes,
            data.ParameterNames,
            data.OptionalValues,
            false);
    }

    /// <inheritdoc/>
    public ISymbolKey AddFileSymbol<TNode, TContext>(
        TNode node,
        TContext ctx,
        ref ScopeData data,
        CreateScopeDelegate<TNode, TContext> createScopeDelegate
    )
        where TNode : class, ICompound
        where TContext : SqlSymbolLoaderContext
    {
        // Files are keyed by path, and the key is set before the delegate runs so it can see it.
        data.Key = keyFactory.CreatePathKey(data.Name);
        IScopeSymbol? symbol = createScopeDelegate(node, ctx, ref data);
        AddSymbol(symbol);
        return data.Key!;
    }

    /// <inheritdoc/>
    public void AddSymbol<TNode, TContext>(
        TNode node,
        TContext ctx,
        IEnumerable<SymbolData> data,
        CreateSymbolDelegate<TNode, TContext> createSymbolDelegate)
        where TNode : class, ISqlCompound
        where TContext : SqlSymbolLoaderContext
    {
        foreach (var info in data)
        {
            // A foreach variable can't be passed by ref, so each entry is copied before its key is
            // set and handed to the delegate.
            var infocp = info;
            infocp.Key = keyFactory.CreateKey(info.Name);

            var symbol = createSymbolDelegate(node, ctx, ref infocp);
            AddSymbol(symbol);
        }
    }

    /// <inheritdoc/>
    IScopeSymbol IAnsiScopeLoader.AddDatabase(string databaseName) => AddDatabase(databaseName);

    /// <summary>
    /// Always places the schema inside the named database, creating the database first if it is
    /// missing.
    /// </summary>
    public IScopeSymbol AddSchemaToDatabase(string schema, string database)
    {
        return AddSchema(schema, database, AddDatabase(database));
    }

    /// <inheritdoc/>
    public IScopeSymbol AddSchema(string schema, string database)
    {
        // This is for the database build in elements case, otherwise we are going into an infinite loop
        if (!string.IsNullOrEmpty(database) && keyFactory.CreateKey(schema).Equals(keyFactory.CreateKey(database)))
        {
            return AddSchema(schema, database, AddDatabase(database));
        }

        // Without a matching database name the schema is found or created in the current scope,
        // not the root.
        var scope = CurrentScope.ToScope();
        return scope.GetSymbol(keyFactory.CreateKey(schema)) is DbSchemaSymbol symbol
            ? symbol
            : LockAndCreateSchemaSymbol(schema, database, scope);
    }



    /// <inheritdoc/>
    public void AddDataOriginColumn(string columnName, string referenceName)
    {
        // As the null check shows, the result may be null; the column is added only when the
        // current scope is a data-origin object, and its query scope is used as the parent.
        var currentScope = CurrentScope.As<IDataOriginObject>()!;
        if (currentScope != null)
        {
            AddColumn(columnName, referenceName, currentScope.Query);
        }
    }

    /// <inheritdoc/>
    public void AddDataOriginColumn(string columnName, ICompound referenceExpression)
    {
        var currentScope = CurrentScope.As<IDataOriginObject>()!;
        if (currentScope != null)
        {
            AddColumn(columnName, referenceExpression, currentScope.Query);
        }
    }

    /// <inheritdoc/>
    public void AddColumn(
        string columnName, SqlSymbolType columnType,
        ImmutableHashSet<string> columnConstraintTypes,
        string columnTarget, IScope parent, string? originName = null)
    {
        var columnSymbol = new ColumnSymbol(
            keyFactory.CreateKey(columnName),
            columnName,
            columnType,
            columnConstraintTypes,
            columnTarget,
            parent, originName: originName);

        AddSymbol(columnSymbol);
    }

    /// <inheritdoc/>
    public void AddColumn(string columnName, string referenceName, IScope? parent = null)
    {
        // The column keeps only the referenced name and the key factory, so its target is resolved
        // later rather than now.
        var columnSymbol = new LazyColumnNameSymbol(
            keyFactory.CreateKey(columnName),
            columnName, referenceName,
            parent ?? CurrentScope.ToScope(), keyFactory);

        AddSymbol(columnSymbol);
    }

    /// <inheritdoc/>
    public virtual void AddColumn(string columnName, ICompound referenceExpression, IScope? parent = null)
    {
        // Holds the defining expression instead of a type, leaving resolution to the lazy symbol.
        var columnSymbol = new LazyColumnExpressionSymbol(
            keyFactory.CreateKey(columnName),
            columnName, referenceExpression,
            parent ?? CurrentScope.ToScope());

        AddSymbol(columnSymbol);
    }

    /// <inheritdoc/>
    public void AddParameter(string parameterName, SqlSymbolType parameterType, ParameterModeKind parameterMode, SqlExpr? defaultValue = null)
    {
        var paramSymbol = new ParameterSymbol(keyFactory.CreateKey(parameterName), parameterName, parameterType, parameterMode, defaultValue);
        AddSymbol(paramSymbol);
    }

    /// <inheritdoc/>
    public void OpenScope(IScope scope)
    {
        // The scope is pushed without being attached to a parent, so it must already be reachable
        // from elsewhere if it should be found after closing.
        scope.SetRepository(repository);
        scopeStack.Push(scope.ToBuilder(false));
    }

    /// <inheritdoc/>
    public void AddColumns(string[] columnNames)
    {
        var currentScope = CurrentScope.As<IDataOriginObject>()!;
        if (currentScope is null)
        {
            return;
        }

        // Renaming starts at the first query column; see the indexed AddSymbols overload for how
        // names are matched.
        int index = 0;
        AddSymbols((Scope)currentScope.Query, ref index, columnNames);
    }

    /// <inheritdoc/>
    public void AddColumns()
    {
        var currentScope = CurrentScope.As<IDataOriginObject>()!;
        if (currentScope is not null)
        {
            AddSymbols((Scope)currentScope.Query, (symbol) => symbol as IColumnSymbol);
        }
    }

    /// <inheritdoc/>
    public virtual ISymbol? GetSymbol(string symbolName, bool searchInDefaultSchema = false)
    {
        // The plain name is tried first; the default schema is tried only when this fails, the
        // caller asked for it and a default schema exists.
        var key = keyFactory.CreateKey(symbolName);
        var result = GetSymbol(key);
        if (result is not null || !searchInDefaultSchema || string.IsNullOrEmpty(DefaultSchema))
        {
            return result;
        }

        // For example, with DefaultSchema "dbo" a lookup of "T" retries with the key for "dbo.T".
        key = keyFactory.CreateKey(DefaultSchema + "." + symbolName);
        result = GetSymbol(key);
        return result;
    }

    /// <summary>
    /// Returns true when the object could not be attached because the target scope refused it.
    /// </summary>
    public virtual bool AddTopLevelObject(IScopeSymbol scope, string databaseName, string schemaName)
    {
        if (!string.IsNullOrEmpty(schemaName))
        {
            return AddTopLevelObjectToScope(scope, databaseName, schemaName, RootScope.ToScope());
        }

        // Both branches attach the object directly under the root and open it; only a schema name
        // routes it through a database and schema.
        return scopeStack.Peek().As<IFileSymbol>() != null
            ? AddTopLevelObjectToScope(scope, RootScope.ToScope())
            : AddAndOpenScopeChild(scope, RootScope.ToScope());
    }

    /// <summary>
    /// Adds the given scope to the parent and opens it.
    /// </summary>
    /// <returns>True when the scope could not be added to the parent.</returns>
    private bool AddAndOpenScopeChild(IScopeSymbol scope, IScope parent)
    {
        // The builder gets the repository before being attached so it is ready when opened.
        var scopeBuilder = scope.ToBuilder(false);
        scopeBuilder.SetRepository(repository);
        // A refused add leaves the stack untouched; the true result is what AddScopeSymbol reports
        // as a duplicate.
        if (!parent.ToBuilder(true).AddScope(scopeBuilder))
        {
            return true;
        }

        scopeStack.Push(scopeBuilder);
        return false;
    }

    /// <summary>
    /// Ends current scope.
    /// </summary>
    /// <param name="serialize"></param>
    /// <param name="exceptionHandler"></param>
    /// <param name="cancellationToken"></param>
    public void CloseScope(bool serialize = true, ExceptionHandler? exceptionHandler = null, CancellationToken cancellationToken = default)
    {
        // Serializing goes through the base loader's close; otherwise the scope is just popped and
        // nothing is written.
        if (serialize)
        {
            base.CloseScope(exceptionHandler, cancellationToken);
        }
        else
        {
            // Popping an empty stack would throw, so an unserialized close with nothing open does
            // nothing.
            if (scopeStack.Count > 0)
            {
                scopeStack.Pop();
            }
        }
    }

    /// <inheritdoc/>
    void IAnsiScopeLoader.RemoveCurrentFileSymbolFromRootScope()
    {
        // Runs only when the top of the stack is a file symbol; otherwise the stack and scopes are
        // left unchanged.
        var fileSymbol = scopeStack.Peek().As<FileSymbol>();

        if (fileSymbol is null)
        {
            return;
        }

        // The file is detached before popping, because Parent is read from the entry just below
        // the top.
        RemoveFileScopeFromItsRegisteredParent(fileSymbol);

        PopDiscardedFileScope();
    }

    /// <summary>
    /// Removes the given file scope from its registered parent.
    /// If parent is not registered, falls back to the root scope.
    /// </summary>
    /// <param name="symbol">The <see cref="FileSymbol"/> to remove.</param>
    private void RemoveFileScopeFromItsRegisteredParent(FileSymbol symbol)
    {
        // Falls back to the root when the file scope is the only entry on the stack.
        var fileScopeParent = Parent ?? RootScope;
        fileScopeParent.RemoveSymbol(symbol);
    }

    /// <summary>
    /// Pops the last scope which is expected to be a discarded <see cref="FileSymbol"/>.
    /// </summary>
    private void PopDiscardedFileScope()
    {
        this.scopeStack.Pop();
    }

    /// <summary>
    /// Gives the scope's column symbols new names taken in order from names, starting at
    /// columnIndex and advancing it past the names used.
    /// </summary>
    protected internal virtual void AddSymbols(Scope scope, ref int columnIndex, string[] names)
    {
        if (scope is null)
        {
            return;
        }
        var length = names.Length;
        // A ref parameter can't be captured by a lambda, so a local copy is advanced and written
        // back afterwards.
        var tempIndex = columnIndex;

        AddSymbols(scope, (symbol) =>
        {
            IColumnSymbol? result = null;
            // Only column symbols use up a name; other symbols, and columns after the names run
            // out, yield null. For example, three columns and two names rename the first two only.
            if (tempIndex < length && symbol is IColumnSymbol columnSymbol)
            {
                var name = names[tempIndex++];
                result = CreateColumnWithCustomName(name, columnSymbol, scope);
            }

            return result!;
        });

        // Lets a caller continue renaming from where this call stopped.
        columnIndex = tempIndex;
    }

    protected bool AddTopLevelObjectToScope(IScopeSymbol scope, string databaseName, string schemaName, IScope parentScope)
    {
        // With no database name the schema sits directly in the given parent with no database
        // recorded; otherwise it goes inside the database under the root.
        var schema = string.IsNullOrEmpty(databaseName)
            ? AddSchema(schemaName, null, parentScope)
            : AddSchema(schemaName, databaseName, AddDatabase(databaseName));

        return AddAndOpenScopeChild(scope, schema);
    }

    protected bool AddTopLevelObjectToScope(IScopeSymbol scope,
        IScope parentScope)
    {
        return AddAndOpenScopeChild(scope, parentScope);
    }

    /// <summary>
    /// Checked once without the lock so existing databases are found without locking.
    /// </summary>
    private IDatabaseSymbol? AddDatabase(string database)
    {
        return (RootScope.GetSymbol(KeyFactory.CreateKey(database)) as IDatabaseSymbol) ??
               LockAndCreateDatabaseSymbol(database);
    }

    /// <summary>
    /// Public and static, so any code holding it is serialized with database creation in every
    /// loader.
    /// </summary>
    public static readonly object DATABASE_LOCK = new();

    private IDatabaseSymbol? LockAndCreateDatabaseSymbol(string database)
    {
        IDatabaseSymbol? result;
        // Checked again under the lock because another thread may have created the database since
        // the unlocked check.
        lock (DATABASE_LOCK)
        {
            result = RootScope.GetSymbol(KeyFactory.CreateKey(database))
                as IDatabaseSymbol;
            result ??= CreateDatabaseSymbol(database);
        }

        return result;
    }

    private IDatabaseSymbol CreateDatabaseSymbol(string database)
    {
        var key = KeyFactory.CreateKey(database);
        // Runs inside DATABASE_LOCK and may call AddDatabase again; the monitor is re-entrant on
        // the same thread, so this does not block.
        MoveForeignSchemaOutOfRootSlot(key);

        // If the root slot for this key already holds a database, that one is returned instead of
        // adding a second.
        if (RootScope.GetSymbol(key) is IDatabaseSymbol result)
        {
            return result;
        }

        // A schema with no database stored under the same key at the root is moved inside the new
        // database, e.g. schema SALES added before database SALES.
        var schema = TakeSchemaOfNoDatabaseOutOfRootSlot(key);
        result = new DatabaseSymbol(key, database);
        RootScope.AddSymbol(result);
        if (schema != null)
        {
            result.ToBuilder(true).AddSymbol(schema);
        }

        return result;
    }

    /// <summary>
    /// Returns null, leaving the root untouched, unless the slot holds a schema with an empty
    /// database name.
    /// </summary>
    private DbSchemaSymbol? TakeSchemaOfNoDatabaseOutOfRootSlot(ISymbolKey databaseKey)
    {
        if (RootScope.GetSymbol(databaseKey) is not DbSchemaSymbol schema ||
            !string.IsNullOrEmpty(schema.DatabaseName))
        {
            return null;
        }

        RootScope.RemoveSymbol(schema);
        return schema;
    }

    private void MoveForeignSchemaOutOfRootSlot(ISymbolKey databaseKey)
    {
        // Acts only on a schema in this key's root slot that names a different database.
        if (RootScope.GetSymbol(databaseKey) is not DbSchemaSymbol schema ||
            string.IsNullOrEmpty(schema.DatabaseName) ||
            KeyFactory.CreateKey(schema.DatabaseName).Equals(databaseKey))
        {
            return;
        }

        // The schema is placed inside its own database; it is not re-added anywhere if that
        // database can't be made or already has a symbol with this key.
        RootScope.RemoveSymbol(schema);
        var database = AddDatabase(schema.DatabaseName);
        if (database is null)
        {
            return;
        }

        if (database.GetSymbol(databaseKey) is null)
        {
            database.ToBuilder(true).AddSymbol(schema);
        }
    }

    private DbSchemaSymbol? AddSchema(string schema, string? database, IScope parent)
    {
        return parent.GetSymbol(keyFactory.CreateKey(schema)) is DbSchemaSymbol symbol
            ? symbol
            : LockAndCreateSchemaSymbol(schema, database, parent);
    }

    /// <summary>
    /// Same double-checked pattern as databases, under the schema lock.
    /// </summary>
    private DbSchemaSymbol LockAndCreateSchemaSymbol(string schema, string? database, IScope parent)
    {
        lock (SchemaLock) // To create the schema in a given database
        {
            return parent.GetSymbol(keyFactory.CreateKey(schema)) is DbSchemaSymbol symbol
                ? symbol
                : CreateSchemaSymbol(schema, database, parent);
        }
    }

    private DbSchemaSymbol CreateSchemaSymbol(string schema, string? database, IScope parent)
    {
        // The schema records the database name it was created for, which may be null; the
        // root-slot moves above rely on this name.
        DbSchemaSymbol databaseSchemaSymbol = new(keyFactory.CreateKey(schema), schema, database);
        parent.ToBuilder(true).AddSymbol(databaseSchemaSymbol);
        return databaseSchemaSymbol;
    }


    private IColumnSymbol CreateColumnWithCustomName(string name, IColumnSymbol column, Scope parent)
    {
        var cs = keyFactory.CreateKey(name);
        // Lazy columns stay lazy and point at the original column's name; concrete columns copy
        // type, constraints and target under the new name.
        return column is not ILazySymbol symbol
            ? new ColumnSymbol(cs, name,
                column.Type, column.ColumnConstraintTypes,
                column.ColumnTargetName, parent)
            : new LazyColumnNameSymbol(cs, name,
                symbol.Name, parent, keyFactory);
    }

    private ISymbol? GetSymbol(ISymbolKey key)
    {
        ISymbol result = null!;
        // Qualified keys are resolved through their parent key instead of walking the stack.
        if (key is IQualifiedSymbolKey IQualifiedSymbolKey)
        {
            return GetSymbol(IQualifiedSymbolKey);
        }

        // Open scopes are searched in stack order and the first match is returned, so the
        // innermost definition hides outer ones.
        foreach (IScopeBuilder ancestor in scopeStack)
        {
            result = ancestor?.GetSymbol(key)!;
            if (result != null)
            {
                return result;
            }
        }

        return result;
    }

    private ISymbol? GetSymbol(IQualifiedSymbolKey symbolKey)
    {
        var result = default(ISymbol);

        // The parent key is resolved recursively and then the rest of the key is looked up inside
        // it; if the parent is missing or not a scope the result is null.
        if (GetSymbol(symbolKey.ParentKey) is IScope scope)
        {
            result = scope.GetSymbol(symbolKey.PruneParent());
        }

        return result;
    }

    private void AddScope(IScopeSymbol symbol)
    {
        var scopeBuilder = symbol.ToBuilder(false);
        scopeBuilder.SetRepository(repository);
        // A symbol already open on the stack is pushed again without being added as a child, so no
        // scope becomes its own descendant.
        if (!scopeStack.Any(ancestor => ancestor.ToScope() == symbol))
        {
            CurrentScope.AddScope(scopeBuilder);
        }

        // Pushed in both cases, so the caller still closes it once.
        scopeStack.Push(scopeBuilder);
    }
}
