/*
 * Loads CREATE INDEX statements as top-level index scopes during full analysis, running at
 * priority 1 where the other loaders shown use 0. When the index name is scoped to a table, the
 * scope and the stored index name use a table-scoped name built by
 * SqlCreateIndexSymbol.GetTableScopedName. Only indexes whose definition is an IIndexOverTable are
 * added. For those, VisitScope copies the referenced table's column symbols into the index scope
 * and records the index name on the table symbol. The table used for these lookups is the write
 * target when it resolves, and the referenced table otherwise.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Miberia.Common.SymbolTable.Interfaces;
using System.Runtime.InteropServices.ComTypes;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlCreateIndexStatementLoader : TopLevelScopeLoader<SqlCreateIndex,SqlSymbolLoaderContext>
{
    public override int Priority => 1;

    protected override IEnumerable<ISqlName> GetSymbolName(SqlCreateIndex node, SqlSymbolLoaderContext ctx)
    {
        // This reads IndexName.Value, so the index is assumed to be named here.
        return [node.IndexName.Value];
    }

    protected override IEnumerable<ScopeData> CreateScopeData(SqlCreateIndex node, SqlSymbolLoaderContext ctx)
    {
        var nameScopeTableNames = GetNameScopeTableNames(node);
        if (nameScopeTableNames is null)
        {
            // Without a name-scope table, or without an index name, the base class builds the
            // scope data.
            return base.CreateScopeData(node, ctx);
        }

        // Only the last name part is replaced, so any database and schema parts stay as written.
        nameScopeTableNames[^1] = SqlCreateIndexSymbol.GetTableScopedName(nameScopeTableNames[^1],GetIndexName(node));

        char? quotedIdentifier = null;
        if (Configuration.IsEnclosedQualifiedName(node.IndexName.Value))
            quotedIdentifier = Configuration.QuotedIdentifiersCharacter;

        // The top-level information is set before the ScopeData is built, because the ScopeData
        // reads its name, schema and database from the context.
        ctx.SetTopLevelSymbolInformation(nameScopeTableNames);

        return [new ScopeData(ctx.CurrentTopLevelName, true, ctx.CurrentTopLevelSchema, ctx.CurrentTopLevelDatabase, false, quotedIdentifier)];
    }

    protected override bool ShouldAddTopLevelObject(SqlCreateIndex node, SqlSymbolLoaderContext ctx)
    {
        return node.IndexDefinition is IIndexOverTable;
    }

    protected override IScopeSymbol? CreateScope(SqlCreateIndex node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // The cast relies on the same IIndexOverTable test that ShouldAddTopLevelObject makes.
        var indexOverTable = (IIndexOverTable)node.IndexDefinition;
        var name = node.IndexName.Value.GetName(NameFormat.SimpleQualified);
        var referencedTable = indexOverTable.GetReferencedTable();
        var referencedColumns = indexOverTable.GetReferencedColumns();

        return new SqlCreateIndexSymbol(data.Key, name, data.Database, data.Schema, referencedTable, 
                referencedColumns, node.IsUniqueIndex(), node.IsClusteredIndex(), false, GetNameScopeTableNames(node)?[^1]);
    }

    protected override void VisitScope(SqlCreateIndex node, SqlSymbolLoaderContext ctx)
    {
        var indexOverTable = (IIndexOverTable)node.IndexDefinition;
        var targetTableName = GetTargetTableLookupName(node, indexOverTable, ctx);
        
        foreach (var referencedColumn in indexOverTable.GetReferencedColumns())
        {
            // Only the text before the first dot is used as the column name, so "price.x" looks up
            // "price".
            var columnName = referencedColumn.Split('.')[0];

            // Referenced columns that do not resolve to a column symbol on the target table are
            // skipped.
            if (ctx.SymbolTableLoader.GetSymbol(targetTableName + "." + columnName, true) is IColumnSymbol columnSymbol)
            {
                ctx.SymbolTableLoader.AddColumn(columnName, columnSymbol.Type, columnSymbol.ColumnConstraintTypes, columnSymbol.ColumnTargetName, ctx.SymbolTableLoader.CurrentScope.ToScope());
            }
        }

        // The index name is recorded, and the table revision persisted, only for a named index
        // whose target resolves to a SqlTableSymbol.
        if (node.IndexName.HasValue && ctx.SymbolTableLoader.GetSymbol(targetTableName, true) is SqlTableSymbol table)
        {
            table.AddIndexName(GetIndexSymbolName(node, ctx));
            ctx.SymbolTableLoader.PersistRevision(table);
        }
    }

    /// <summary>
    /// Falls back to the referenced table name unless the write target gives a non-empty last name
    /// part that already exists as a symbol.
    /// </summary>
    private string GetTargetTableLookupName(SqlCreateIndex node, IIndexOverTable indexOverTable, SqlSymbolLoaderContext ctx)
    {
        var referencedTable = indexOverTable.GetReferencedTable();
        var writeTarget = node.GetWriteTarget();

        if (writeTarget is null)
            return referencedTable;

        var writeTargetNames = Configuration.GetObjectNames(
            writeTarget,
            ctx.GlobalDatabase,
            ctx.GlobalSchema ?? ctx.SymbolResolver.DefaultSchema,
            includeFullObjectName: true);
        var lookupName = writeTargetNames[^1];

        if (string.IsNullOrEmpty(lookupName))
            return referencedTable;

        return ctx.SymbolTableLoader.GetSymbol(lookupName, true) is null ? referencedTable : lookupName;
    }

    private IList<string>? GetNameScopeTableNames(SqlCreateIndex node)
    {
        // Returns null when there is no name-scope table or no index name, and callers then use
        // the non-scoped paths.
        if (node.GetNameScopeTable() is not { } nameScopeTableNames || !node.IndexName.HasValue)
            return null;

        return Configuration.GetObjectNames(nameScopeTableNames);
    }

    private string GetIndexName(SqlCreateIndex node)
    {
        var indexNames = Configuration.GetObjectNames(node.IndexName.Value);
        return indexNames[^1];
    }

    private string GetIndexSymbolName(SqlCreateIndex node, SqlSymbolLoaderContext ctx)
    {
        var nameScopeTableNames = GetNameScopeTableNames(node);
        if (nameScopeTableNames is null)
            return node.IndexName.Value.GetName(NameFormat.SimpleQualified);

        // Entries 0 and 1 are read as database and schema, and null entries are filled from the
        // globals. The names [null, "dbo", "orders"] with global database "sales" give "sales",
        // "dbo" and the scoped name.
        var indexSymbolNameParts = new[]
        {
            nameScopeTableNames[0] ?? ctx.GlobalDatabase,
            nameScopeTableNames[1] ?? ctx.GlobalSchema ?? ctx.SymbolResolver.DefaultSchema,
            SqlCreateIndexSymbol.GetTableScopedName(nameScopeTableNames[^1], GetIndexName(node))
        };

        // Empty parts are dropped, so an empty database leaves only the schema and the scoped
        // name.
        return string.Join(".", indexSymbolNameParts.Where(part => !string.IsNullOrEmpty(part)));
    }
}
