/*
 * Registers the aliases written in a MERGE statement as alias symbols, so later lookups of the
 * alias reach the aliased table. VisitScope handles two sources: the target table's correlation
 * name and the alias on a USING table source. Each goes through RegisterAlias, which adds one
 * symbol keyed by the alias's simple name and then closes the scope. The symbol is built in
 * CreateTableAlias as an AliasSymbol holding a SqlLazyScope that points at the table's qualified
 * key.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Miberia.AnsiSql.Loader;
namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class MergeStatementScopeLoader : AnonymousScopeLoader<SqlMergeStatement, SqlSymbolLoaderContext>
{

    public override int Priority => 0;
    protected override void VisitScope(SqlMergeStatement node, SqlSymbolLoaderContext ctx)
    {

        // The target alias is registered only when the target is a plain table name and both the
        // correlation clause and its name are present.
        if (node.Target is SqlMergeTargetName)
        {
            if (node.AsCorrelationName is { HasValue: true, Value.CorrelationName: { HasValue: true } correlationName })
                RegisterAlias(node.AsCorrelationName.Value, ctx, ((SqlMergeTargetName)node.Target).Name, correlationName.Value);
        }

        // The USING alias is registered only when the source gives both an alias and a table name;
        // otherwise nothing is added.
        if (node.MergeUsing is ISqlMergeUsingTableSource mergeUsing)
        {
            var aliasTable = mergeUsing.GetUsingAlias();
            if(aliasTable != null)
            {
                var tablename = mergeUsing.GetUsingTable();
                if (tablename != null)
                    RegisterAlias(node.MergeUsing, ctx, tablename, aliasTable);
            }
        }

    }

    /// <summary>
    /// The alias is owned by the given AST node, and CreateTableAlias is deferred into the callback
    /// so the symbol is built with the data the loader passes in.
    /// </summary>
    private void RegisterAlias<TOwner>(TOwner owner, SqlSymbolLoaderContext ctx, ISqlName tableName, ISqlName aliasName) where TOwner : class, ISqlCompound
    {
        var aliasKey = aliasName.GetName(NameFormat.Simple);
        ctx.SymbolTableLoader.AddSymbol(owner, ctx, new[] { new SymbolData(aliasKey) }, (TOwner _, SqlSymbolLoaderContext context, ref SymbolData data)
            => CreateTableAlias(context, tableName, data));
        ctx.SymbolTableLoader.CloseScope();
    }

    /// <summary>
    /// Each missing part is filled from the context. The database comes from the name or
    /// GlobalDatabase, and the schema from the name or the resolver's DefaultSchema. Parts that are
    /// still null or empty are dropped before joining, so database "sales", schema "dbo" and object
    /// "orders" give "sales.dbo.orders", while an empty database gives "dbo.orders".
    /// </summary>
    private ISymbol CreateTableAlias(SqlSymbolLoaderContext ctx, ISqlName tableName, SymbolData data)
    {
        var keyFactory = ctx.Factory.KeyFactory;
        var databaseName = Configuration.GetDatabaseName(tableName) ?? ctx.GlobalDatabase;
        var schemaName = Configuration.GetSchemaName(tableName) ?? ctx.SymbolResolver.DefaultSchema;
        var objectName = Configuration.GetObjectName(tableName);
        var qualifiedTableKey = string.Join(".", new[] { databaseName, schemaName, objectName }.Where(part => !string.IsNullOrEmpty(part)));
        var aliasTargetKey = keyFactory.CreateKey(qualifiedTableKey);

        // The lazy scope is keyed by the bare object name but targets the fully qualified key, and
        // it is rooted at the root scope.
        var lazyScope = new SqlLazyScope(keyFactory.CreateKey(objectName), objectName, aliasTargetKey, ctx.SymbolTableLoader.RootScope.ToScope(), keyFactory, schemaName);
        var aliasSymbol = new AliasSymbol(data.Key, data.Name, lazyScope.Key);

        (aliasSymbol as IRepositoryAwareObject)?.SetRepository(ctx.SymbolTableLoader.Repository);
        aliasSymbol.ToBuilder(false).AddSymbol(lazyScope);

        return aliasSymbol;
    }
}
