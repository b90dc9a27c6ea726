/*
 * Resolves a table reference in a FROM clause to a scope symbol so its columns can be resolved. It
 * first looks for an existing DDL object, trying the name under the current top-level object's
 * database and schema and then its fully qualified form. Failing that, it looks for a common table
 * expression. If nothing is found it builds a SqlLazyScope that carries the qualified key. An
 * alias wraps the found or lazy scope in an AliasSymbol. References that name the top-level object
 * or the CTE being defined are rejected in IsApplicable, or make CreateScope return null.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable.Extensions;

namespace Miberia.AnsiSql.Loader;

[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
public abstract class FromTableLoader<TTableFactor, TContext> : BaseScopeLoader<TTableFactor, TContext>
    where TTableFactor : class, ISqlTableReference
    where TContext : SqlSymbolLoaderContext
{
    /// <summary>
    /// Yields one entry with PushScope off, named by the alias's simple name when there is one and
    /// otherwise by the object part of the name.
    /// </summary>
    protected sealed override IEnumerable<SymbolTable.ScopeData> CreateScopeData(TTableFactor node, TContext ctx)
    {
        var sqlInstance = node.GetName();
        var tableName = node.HasAlias() ? node.GetTableAlias().GetName(NameFormat.Simple) : Configuration.GetObjectName(sqlInstance);
        return new[]  { new SymbolTable.ScopeData(tableName) { PushScope = false } };
    }

    protected override IScopeSymbol? CreateScope(TTableFactor node, TContext ctx, ref SymbolTable.ScopeData data)
    {
        // The circular flag is checked before success because a failed DDL lookup can set it even
        // when the later CTE lookup succeeds; in that case no scope is created at all.
        var success = TryGetScope(node, ctx, ref data, out var scope, out var hasCircularReference);
        if (hasCircularReference)
            return null;
        
        if (success)
        {
            // Without an alias the resolved object itself is returned and flagged as an external
            // reference; with one, scope is already the AliasSymbol built by TryGetScope.
            if (!node.HasAlias())
                data.IsExternalReference = true;
                
            return scope;
        }
        
        var keyFactory = ctx.Factory.KeyFactory;

        // Only single-part names that differ from the top-level name get a parent context, such as
        // 'db.s' for a view in db.s; otherwise the lazy scope gets null.
        var parentContext = ShouldSearchInParentContext(node, ctx, out var searchInParentContext)
            ? searchInParentContext
            : null;
        
        var tableName = GetTableName(node);
        // Missing name parts fall back to the global database and the resolver's default schema.
        var database = Configuration.GetDatabaseName(tableName) ?? ctx.GlobalDatabase;
        var schema = Configuration.GetSchemaName(tableName) ?? ctx.SymbolResolver.DefaultSchema;
        var objectName = Configuration.GetObjectName(tableName);
        
        // Per-file temporary tables are redirected into the temporary database under the default
        // schema, whatever database the name gave.
        if (!string.IsNullOrEmpty(ctx.SymbolResolver.TempDatabase) && ctx.SymbolResolver.IsPerFileTemporaryTable(objectName))
        {
            database = ctx.SymbolResolver.TempDatabase;
            schema = ctx.SymbolResolver.DefaultSchema;
        }
        
        // Empty parts are dropped, so database 'db', an empty schema and object 't' give the key
        // for 'db.t'.
        var objectKey = GetQualifiedName(database, schema, objectName);
        var qualifiedNameKey = keyFactory.CreateKey(objectKey);
        
        // Without an alias the lazy scope takes the scope data's key with every qualifier
        // stripped, plus the fully qualified key.
        if (!node.HasAlias())
        {
            var nonQualifiedKey = GetNonQualifiedKey(data.Key);
            var lazyScope = new SqlLazyScope(nonQualifiedKey, data.Name, qualifiedNameKey, ctx.SymbolTableLoader.RootScope.ToScope(), keyFactory, schema, parentContext);
            return lazyScope;
        }
        
        // With an alias the lazy scope is keyed by the object name and added as a child of an
        // AliasSymbol keyed by the alias, and the alias is what gets returned.
        var aliasKey = keyFactory.CreateKey(objectName);
        var aliasNonQualifiedKey = GetNonQualifiedKey(aliasKey);
        scope = new SqlLazyScope(aliasNonQualifiedKey, objectName, qualifiedNameKey, ctx.SymbolTableLoader.RootScope.ToScope(), keyFactory, schema, parentContext);
            
        var aliasSymbol = new AliasSymbol(data.Key, data.Name, scope.Key);
        (aliasSymbol as IRepositoryAwareObject)?.SetRepository(ctx.SymbolTableLoader.Repository);

        var scopeBuilder = aliasSymbol.ToBuilder(false);
        scopeBuilder.AddSymbol(scope);

        return aliasSymbol;
    }

    /// <summary>
    /// The lookups in CreateScope and the circularity checks go through this, while CreateScopeData
    /// and the name-count limit in IsApplicable read node.GetName() directly.
    /// </summary>
    protected virtual ISqlName GetTableName(TTableFactor node)
    {
        return node.GetName();
    }
    
    protected override bool IsApplicable(TTableFactor node, TContext ctx, SymbolTable.ScopeData scope)
    {
        var sqlName = node.GetName();
        var namesCount = sqlName.Names.Count();
        var shouldBeIgnored = node.ShouldBeIgnored(ctx.ItemInstance);
        
        // A reference is skipped when it is an error node, marked ignored for this item, circular,
        // met at the root scope, or longer than the language's name limit, for example a four-part
        // name against a limit of three.
        return !node.IsError
               && !shouldBeIgnored
               && IsNotCircularReference(node, ctx)
               && !ctx.SymbolTableLoader.IsAtRoot
               && namesCount <= Configuration.LanguageNamesLimitCount;
    }

    protected override void ExitScope(TTableFactor node, TContext ctx)
    {
        // empty
    }

    /// <summary>
    /// A reference counts as circular only when it shares the top-level object's schema and its
    /// simple name equals the top-level name, for example view s.v reading from s.v.
    /// </summary>
    private bool IsNotCircularReference(TTableFactor node, TContext ctx)
    {
        var key = GetTableName(node).GetName(NameFormat.Simple).ToKey(ctx);
        var topLevelKey = ctx.CurrentTopLevelName.ToKey(ctx);
        return !HasSameParentScope(node, ctx) || !IsCircularReference(topLevelKey, key);
    }

    private bool HasSameParentScope(TTableFactor currentScope, SqlSymbolLoaderContext ctx)
    {
        return HasSameExplicitParentScope(currentScope, ctx) || HasSameImplicitParentScope(currentScope, ctx);
    }
    
    /// <summary>
    /// Both schemas empty counts as the same scope. Otherwise the top-level schema must be set and
    /// its key must equal the key of the table's schema, which falls back to the resolver's
    /// default.
    /// </summary>
    private bool HasSameExplicitParentScope(TTableFactor currentScope, SqlSymbolLoaderContext ctx)
    {
        var objectName = GetTableName(currentScope);
        var parentSchemaName = Configuration.GetSchemaName(objectName) ??
                            ctx.SymbolResolver.DefaultSchema;

        if (string.IsNullOrEmpty(parentSchemaName) && string.IsNullOrEmpty(ctx.CurrentTopLevelSchema))
            return true;
        
        return ctx.CurrentTopLevelSchema?.ToKey(ctx) is {} parentSchemaNameKey &&
                parentSchemaNameKey.Equals(parentSchemaName?.ToKey(ctx));
    }
    
    /// <summary>
    /// Covers an unqualified table with no default schema inside a top-level object that has a
    /// schema; such a table counts as sharing that object's schema.
    /// </summary>
    private bool HasSameImplicitParentScope(TTableFactor node, SqlSymbolLoaderContext ctx)
    {
        var objectName = GetTableName(node);
        var parentSchemaName = Configuration.GetSchemaName(objectName) ??
                            ctx.SymbolResolver.DefaultSchema;

        return !string.IsNullOrEmpty(ctx.CurrentTopLevelSchema) && string.IsNullOrEmpty(parentSchemaName);
    }
    
    /// <summary>
    /// With an alias, the found scope is added to an AliasSymbol keyed by the alias, with built-in
    /// DDL elements flagged as such. ShouldCopyChildSymbols is then set on the scope data.
    /// </summary>
    private bool TryGetScope(TTableFactor node, TContext ctx, ref SymbolTable.ScopeData data, out IScopeSymbol? scope, out bool hasCircularReference)
    {
        if (!TryGetScope(node, ctx, out scope, out hasCircularReference))
            return false;

        if (!node.HasAlias())
            return true;

        var alias = new AliasSymbol(data.Key, data.Name, scope!.Key);
        (alias as IRepositoryAwareObject)?.SetRepository(ctx.SymbolTableLoader.Repository);
        
        alias.ToBuilder(false).AddSymbol(scope!, scope is IDdlSymbol { IsBuiltInElement: true });

        scope = alias;
        data.ShouldCopyChildSymbols = true;
        return true;
    }
    
    private bool TryGetScope(TTableFactor node, SqlSymbolLoaderContext ctx, out IScopeSymbol? scope, out bool hasCircularReference)
    {
        // Lookups run in order and stop at the first success: DDL under the parent context, DDL by
        // fully qualified name, then a CTE. The DDL circular flag comes from the last DDL attempt,
        // and the CTE flag stays false unless that lookup ran.
        var objectName = Configuration.GetFullQualifiedName(GetTableName(node), ctx);
        var circularReference = false;
        var success = TryGetScopeAsDdl(node, ctx, out scope, out var hasAsDdlCircularReference)
                      || TryGetScopeAsDdl(objectName, ctx, out scope, out hasAsDdlCircularReference)
                      || TryGetScopeAsCte(objectName, ctx, out scope, out circularReference);

        hasCircularReference = hasAsDdlCircularReference || circularReference;
        return success;
    }

    private bool TryGetScopeAsDdl(TTableFactor node, SqlSymbolLoaderContext ctx, out IScopeSymbol? scope, out bool hasCircularReference)
    {
        scope = null;
        hasCircularReference = false;
        var objectName = GetTableName(node).GetName(NameFormat.Simple);

        if (!ShouldSearchInParentContext(node, ctx, out var parentContext))
            return false;

        // For example, parent context 'db.s' and table 't' give 'db.s.t'.
        var qualifiedName = parentContext + "." + objectName;

        return TryGetScopeAsDdl(qualifiedName, ctx, out scope, out hasCircularReference);
    }
    
    private bool TryGetScopeAsDdl(string qualifiedName, SqlSymbolLoaderContext ctx, out IScopeSymbol? scope, out bool hasCircularReference)
    {
        // The found object is circular when it holds a DDL symbol, keyed by the current top-level
        // name, that matches the current top-level schema, name and database; such a hit is
        // reported as failure.
        scope = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(qualifiedName);
        var currentTopLevelName = ctx.Factory.KeyFactory.CreateKey(ctx.CurrentTopLevelName);
        hasCircularReference = IsCircularReference(currentTopLevelName, scope, ctx);

        return scope != null && !hasCircularReference;
    }

    private bool TryGetScopeAsCte(string name, SqlSymbolLoaderContext ctx, out IScopeSymbol? scope, out bool hasCircularReference)
    {
        // A CTE with the same name as the one currently being defined is circular and is not
        // returned, even when it is found.
        scope = ctx.SymbolTableLoader
            .GetSymbol(name)
            as ICommonTableExpressionSymbol;
        
        var currentCommonTableExpression = ctx.CurrentCommonTableExpression.ToKey(ctx);
        hasCircularReference = IsCircularReference(currentCommonTableExpression, name.ToKey(ctx));

        return scope != null && !hasCircularReference;
    }

    private bool ShouldSearchInParentContext(TTableFactor node, SqlSymbolLoaderContext ctx, out string? parentContext)
    {
        parentContext = null;

        var objectName = GetTableName(node);
        var name = Configuration.GetObjectName(objectName);
        // Qualified names never use the parent context, and neither does a name equal to the
        // top-level object's; a context made of an empty database and an empty schema is also
        // refused.
        if (Configuration.NameCount(objectName) != 1)
            return false;

        if(IsCircularReference(ctx.CurrentTopLevelName.ToKey(ctx), name.ToKey(ctx)))
            return false;
        
        parentContext = GetQualifiedName(ctx.CurrentTopLevelDatabase, ctx.CurrentTopLevelSchema);

        return !string.IsNullOrEmpty(parentContext);
    }

    private bool IsCircularReference(ISymbolKey topLevelName, ISymbolKey currentName)
    {
        return currentName.Equals(topLevelName);
    }
    
    private bool IsCircularReference(ISymbolKey key, IScopeSymbol? scope, SqlSymbolLoaderContext ctx)
    {
        var symbol = scope?.GetSymbol(key);
        if (symbol is not IDdlSymbol symbolKey)
            return false;
        
        return symbolKey.Equals(ctx.CurrentTopLevelSchema, ctx.CurrentTopLevelName, ctx.CurrentTopLevelDatabase);
    }

    private ISymbolKey GetNonQualifiedKey(ISymbolKey key)
    {
        var semanticKey = key;
        // Loops while the key is qualified, replacing it with PruneParent's result, so the
        // returned key is never an IQualifiedSymbolKey.
        while (semanticKey is IQualifiedSymbolKey qualifiedKey)
        {
            semanticKey = qualifiedKey.PruneParent();
        }

        return semanticKey;
    }
    
    private string GetQualifiedName(params string[] names)
    {
        return string.Join(".", names.Where(x => !string.IsNullOrEmpty(x)));
    }
}
