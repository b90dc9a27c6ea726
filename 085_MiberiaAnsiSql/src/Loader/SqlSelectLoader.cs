/*
 * Builds symbol-table scopes and column symbols for SELECT nodes during full semantic analysis.
 * CreateScopeData picks one of two scopes. A select body with a name not yet bound to an SQL
 * symbol gets a named top-level table scope; any other select gets a plain query scope.
 * CreateScope turns that choice into a SqlTableSymbol or a QuerySymbol. VisitScope then adds one
 * column symbol per projected column to the current scope. A plain or aliased name is resolved
 * through a chain of steps: an existing symbol, then the FROM tables, then a lazy per-file
 * temporary-table scope, then a bare name. A wildcard copies columns from the FROM tables, or is
 * deferred when it reads a per-file temporary table.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.Tools;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

using System.Text.RegularExpressions;
using System.Collections.Generic;
namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlSelectLoader : BaseScopeLoader<SqlSelect, SqlSymbolLoaderContext>
{
    /// <summary>
    /// Prefix marking a global temporary table, for example "##orders".
    /// </summary>
    private const string GlobalTemporaryTableStart = "##";
    /// <summary>
    /// Matches one leading '#' followed by a non-'#' character, so "#t" counts as a local temporary
    /// table while "##t" and a lone "#" do not.
    /// </summary>
    private static readonly Regex LocalTemporaryTableRegex = new("^#[^#]");
    public override int Priority => 0;

    protected override IEnumerable<ScopeData> CreateScopeData(SqlSelect node, SqlSymbolLoaderContext ctx)
    {
        // Used only when the select does not become a named table.
        var scopeName = node.GetScopeSymbolName(ctx.ItemInstance);

        var name = node.SelectBody?.GetName();
        // The select-body name is split into object, schema and database parts. Missing parts fall
        // back to the resolver's default schema and the current top-level database.
        var tableName = Configuration.GetObjectName(name);
        var tableSchemaName = Configuration.GetSchemaName(name)
                              ?? ctx.SymbolResolver.DefaultSchema;

        var tableDatabaseName = Configuration.GetDatabaseName(name) ?? ctx.CurrentTopLevelDatabase;
        // When the name already resolves to an SQL symbol, no new table is created and the select
        // falls back to a plain query scope.
        var existingTableSymbol = tableName != null && (ctx.SymbolTableLoader.GetSymbol(tableName) is ISqlSymbol);

        // Temporary tables in Transact sources move to the temp database under the default schema.
        // A per-file temporary table takes the parent file's own schema when the resolver supplies
        // one.
        if (ctx.CurrentItem.Source is { Language: "Transact" }
            && tableName is not null
            && ctx.SymbolResolver.IsTemporaryTable(tableName))
        {
            tableSchemaName = ctx.SymbolResolver.DefaultSchema;
            tableDatabaseName = ctx.SymbolResolver.TempDatabase;

            if (ctx.SymbolResolver.IsPerFileTemporaryTable(tableName)
                && ctx.SymbolResolver.GetPerFileTemporaryTableSchema(ctx.ParentFileName) is { } perFileSchema)
            {
                tableSchemaName = perFileSchema;
            }
        }

        // Exactly one ScopeData is returned. The four-argument form is the named table; the
        // single-name form is an ordinary query scope.
        return
        [
            tableName is not null && !existingTableSymbol
                ? new ScopeData(tableName, true, tableSchemaName, tableDatabaseName)
                : new ScopeData(scopeName)
        ];
    }

    protected override IScopeSymbol CreateScope(SqlSelect node, SqlSymbolLoaderContext ctx,
        ref ScopeData data)
    {
        // Top-level data comes only from the named-table branch of CreateScopeData.
        if (data.IsTopLevel)
        {
            // "##x" gives global=true and local=false, "#x" gives the reverse, and "x" gives both
            // false.
            var isGlobalTemp = data.Name.StartsWith(GlobalTemporaryTableStart);
            var isLocalTemp = LocalTemporaryTableRegex.IsMatch(data.Name);
            return new SqlTableSymbol(data.Key, data.Name, GetTableSchemaName(data, ctx), ImmutableList<string>.Empty,
                false, data.Database, isLocalTemp, isGlobalTemp);
        }

        // Only the first column is checked. It must be a bare "*" whose ReferencedTable is the
        // empty string, so "t.*" does not count.
        var allSelectedResult = node.SelectBody.Columns.First is ISqlSelectAllColumns star && star.HasAsterisk &&
                                star.ReferencedTable == "";
        var tablesAllSelected = GetTablesAllSelected(node);
        // Without a key, the query symbol is built from the loader repository rather than a name.
        if (data.Key == null)
        {
            return new QuerySymbol(ctx.SymbolTableLoader.Repository, allSelectedResult, tablesAllSelected);
        }

        return new QuerySymbol(data.Key, data.Name, allSelectedResult, tablesAllSelected);
    }

    protected override void VisitScope(SqlSelect node, SqlSymbolLoaderContext ctx)
    {
        // SelectBody is assumed non-null here.
        foreach (var column in node.SelectBody!.Columns)
        {
            AddColumnSymbolToCurrentScope(node, ctx, column);
        }
    }

    private void AddColumnSymbolToCurrentScope(SqlSelect node, SqlSymbolLoaderContext ctx, SqlExpr column)
    {
        // Catching per column means one bad column is logged against that column and the rest of
        // the projection is still loaded.
        try
        {
            switch (column)
            {
                // A bare "*" expands over every FROM table. "alias.*" expands only the table that
                // alias names.
                case ISqlSelectAllColumns ssa and { HasAsterisk: true }:
                    var referencedTable = ssa.ReferencedTable;
                    var ignoredColumns = ssa.IgnoredColumns;
                    if (string.IsNullOrEmpty(referencedTable))
                        SelectAll(node, ignoredColumns, ctx);
                    else
                        SelectAllQualified(referencedTable, node, ignoredColumns, ctx);
                    break;
                // Aliased and plain-name columns take separate overloads. Any other column shape
                // adds no symbol.
                case ISqlColumnAlias column2:
                    AddColumnSymbolToCurrentScope(column2, ctx, node);
                    break;
                case SqlExprName column1:
                    AddColumnSymbolToCurrentScope(column1, ctx, node);
                    break;
            }
        }
        catch (Exception e)
        {
            ctx.LogError(column, e, GetType().Name);
        }
    }

    private void AddColumnSymbolToCurrentScope(ISqlColumnAlias column, SqlSymbolLoaderContext ctx, SqlSelect select)
    {
        var aliasName = column.GetAliasName();
        // An alias over a plain name reuses name resolution with the alias as the output name. Any
        // other expression is stored under the alias together with the expression itself.
        switch (column.GetExpression())
        {
            case SqlExprName sqlExprName:
                AddColumnSymbolToCurrentScope(sqlExprName, ctx, select, aliasName);
                break;
            default:
                ctx.SymbolTableLoader.AddColumn(aliasName, column.GetExpression());
                break;
        }
    }

    private void AddColumnSymbolToCurrentScope(ISqlName node, SqlSymbolLoaderContext ctx, SqlSelect? select,
        string? alias = null)
    {
        // The qualified form is used for lookup, while the simple name is used for the output name
        // and for matching against FROM tables.
        var name = node.GetName(NameFormat.SimpleQualified);
        var currentSymbol = GetColumnSymbol(name, ctx);

        var targetName = alias ?? node.GetName();

        // Lazy symbols are not copied; they fall through to resolution against the FROM tables.
        if (currentSymbol != null && currentSymbol is not ILazySymbol)
        {
            // The output column takes the resolved type, constraints, target name and parent. Its
            // origin name is kept only when the output renames the column.
            ctx.SymbolTableLoader.AddColumn(targetName,
                currentSymbol.Type,
                currentSymbol.ColumnConstraintTypes,
                currentSymbol.ColumnTargetName,
                currentSymbol.Parent,
                OriginNameFor(currentSymbol, targetName));
        }
        else
        {
            // We are referencing columns in a new select context, get them from froms

            if (select != null && ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is not null &&
                ResolveColumnFromFromTables(select, node.GetName(), ctx) is { } columnSymbol)
            {
                // A lazy column-name symbol is added by reference, because its type is not known
                // yet.
                if (columnSymbol is ILazyColumnNameSymbol lazyColumnNameSymbol)
                {
                    ctx.SymbolTableLoader.AddColumn(targetName, lazyColumnNameSymbol.ColumnReference,
                        columnSymbol.Parent);
                }
                else
                {
                    ctx.SymbolTableLoader.AddColumn(targetName,
                        columnSymbol.Type,
                        columnSymbol.ColumnConstraintTypes,
                        columnSymbol.ColumnTargetName,
                        columnSymbol.Parent,
                        OriginNameFor(columnSymbol, targetName));
                }
            }
            else if (select != null
                     && ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is not null
                     && CreateLinkedLocalTemporaryTableScope(select, ctx) is { } sourceTable)
            {
                // Links the column by its simple name to the lazy temporary-table scope, so it can
                // be resolved once that table is loaded.
                ctx.SymbolTableLoader.AddColumn(targetName,
                    node.GetName(),
                    sourceTable);
            }
            else
            {
                // Last resort: the column is recorded by its qualified name only.
                ctx.SymbolTableLoader.AddColumn(targetName, name);
            }
        }
    }

    private IScope? CreateLinkedLocalTemporaryTableScope(SqlSelect select, SqlSymbolLoaderContext ctx)
    {
        var tempDatabase = ctx.SymbolResolver.TempDatabase;
        // With no temp database configured, no linked scope can be built.
        if (string.IsNullOrEmpty(tempDatabase))
        {
            return null;
        }

        using var tables = GetTables(select).GetEnumerator();
        // Exactly one named FROM table is required. For example, "FROM #a JOIN #b" and a missing
        // FROM both return null.
        if (!tables.MoveNext() || tables.Current.GetName() is not { } tableName || tables.MoveNext())
        {
            return null;
        }

        var tableObjectName = Configuration.GetObjectName(tableName);
        if (!ctx.SymbolResolver.IsPerFileTemporaryTable(tableObjectName))
        {
            return null;
        }

        var keyFactory = ctx.Factory.KeyFactory;
        var tempSchema = ctx.SymbolResolver.DefaultSchema;
        // The parent key joins database, schema and object with dots. Database "T", schema "s" and
        // table "#t" give "T.s.#t".
        var parentKey = keyFactory.CreateKey($"{tempDatabase}.{tempSchema}.{tableObjectName}");
        // The lazy scope is keyed by the bare object name and hangs off the root scope.
        return new SqlLazyScope(keyFactory.CreateKey(tableObjectName), tableObjectName,
            parentKey, ctx.SymbolTableLoader.RootScope.ToScope(), keyFactory, tempSchema);
    }

    // The name of the underlying column when the output column renames it;
    // null when the output name already equals the source name.
    private static string? OriginNameFor(IColumnSymbol source, string outputName)
    {
        // A source carrying an OriginName passes it on, so the chain points to the earliest name.
        // Source "id" with output "ID" gives null because case is ignored; output "user_id" gives
        // "id".
        var sourceName = source.OriginName ?? source.Name;
        return string.Equals(sourceName, outputName, StringComparison.OrdinalIgnoreCase)
            ? null
            : sourceName;
    }

    private IColumnSymbol? ResolveColumnFromFromTables(SqlSelect select, string columnName, SqlSymbolLoaderContext ctx)
    {
        var keyFactory = ctx.SymbolResolver.KeyFactory;
        // Both names are compared through key-factory keys rather than as raw strings. A column
        // name that yields no key returns null.
        var columnKey = keyFactory.CreateKey(columnName);
        if (columnKey == null)
        {
            return null;
        }

        // The first match wins, in the order GetTables yields the tables. Unnamed tables, tables
        // without a qualified key, non-table symbols and tables with no referenced scope are
        // skipped.
        foreach (var table in GetTables(select))
        {
            var tableName = table.GetName();
            if (tableName == null)
            {
                continue;
            }

            var key = Configuration.GetFullQualifiedName(tableName, ctx);
            if (string.IsNullOrEmpty(key))
            {
                continue;
            }

            if (ctx.SymbolTableLoader.GetSymbol(key) is not ITableReferenceSymbol tableReferenceSymbol)
            {
                continue;
            }

            if (tableReferenceSymbol.TableReference is not { } scope)
            {
                continue;
            }

            foreach (var symbol in scope.Symbols)
            {
                if (symbol is IColumnSymbol columnSymbol
                    && columnKey.Equals(keyFactory.CreateKey(columnSymbol.Name)))
                {
                    return columnSymbol;
                }
            }
        }

        return null;
    }

    private IColumnSymbol? GetColumnSymbol(string fullName, SqlSymbolLoaderContext ctx)
    {
        var symbol = ctx.SymbolTableLoader.GetSymbol(fullName);
        // A column symbol is used as is. A type symbol is wrapped in a new column named fullName
        // and placed in the current scope; anything else yields null.
        var currentSymbol = symbol switch
        {
            IColumnSymbol columnSymbol => columnSymbol,
            ISqlTypeSymbol typeSymbol => new ColumnSymbol(typeSymbol.Key, fullName, typeSymbol.Type, [], fullName,
                ctx.SymbolTableLoader.CurrentScope.ToScope()
            ),
            _ => null
        };
        return currentSymbol;
    }

    private void SelectAll(SqlSelect node, ISet<string> ignoredColumns, SqlSymbolLoaderContext ctx)
    {
        // Each named FROM table is expanded in turn. Expansion is deferred when it yields no
        // columns, or when the source is a per-file temporary table that this file projects by
        // wildcard; in the second case it is deferred even though columns were already copied.
        var tables = GetTables(node);

        foreach (var table in tables)
        {
            if (table.GetName() != null)
            {
                var key = Configuration.GetFullQualifiedName(table.GetName()!, ctx);
                if (!string.IsNullOrEmpty(key))
                {
                    var sourceObjectName = Configuration.GetObjectName(table.GetName());
                    var resolvedColumns = SelectAll(key, ignoredColumns, ctx);
                    if (!resolvedColumns
                        || (ctx.SymbolResolver.IsPerFileTemporaryTable(sourceObjectName)
                            && ctx.SymbolTableLoader.IsWildcardProjectionTarget(ctx.ParentFileName, sourceObjectName)))
                    {
                        DeferLocalTemporaryTableProjection(node, key, sourceObjectName, ignoredColumns, ctx);
                    }
                }
            }
        }
    }

    private bool SelectAll(string key, ISet<string> ignoredColumns, SqlSymbolLoaderContext ctx)
    {
        // Returns false when the key is not a table reference or has no referenced scope, so the
        // caller can defer.
        if (ctx.SymbolTableLoader.GetSymbol(key) is not ITableReferenceSymbol tableReferenceSymbol)
        {
            return false;
        }

        if (tableReferenceSymbol.TableReference is not { } referencedSymbol)
        {
            return false;
        }

        var hasColumns = false;
        ctx.SymbolTableLoader.AddSymbols(referencedSymbol, symbol =>
        {
            if (symbol is not IColumnSymbol columnSymbol)
            {
                return null;
            }

            // This is set for ignored columns too. If every column is excluded the result is still
            // true, and nothing is deferred.
            hasColumns = true;

            // The selector returns null for non-column symbols and for ignored names, and the
            // column symbol itself otherwise.
            return ignoredColumns.Contains(columnSymbol.Name) ? null : columnSymbol;
        });
        return hasColumns;
    }

    // Defers the wildcard expansion over a per-file temporary table whose columns are not yet known.
    private void DeferLocalTemporaryTableProjection(SqlSelect node, string tableName, string? sourceObjectName,
        ISet<string> ignoredColumns, SqlSymbolLoaderContext ctx)
    {
        // Deferral applies only while a table scope is being built and the source is a per-file
        // temporary table.
        if (ctx.SymbolTableLoader.CurrentScope.As<SqlTableSymbol>() is null
            || !ctx.SymbolResolver.IsPerFileTemporaryTable(sourceObjectName))
        {
            return;
        }

        // Recomputes this node's scope data to get the target table's qualified name; a non-table
        // scope means there is nothing to defer.
        var scopeData = CreateScopeData(node, ctx).FirstOrDefault();
        if (scopeData is not { IsTopLevel: true })
        {
            return;
        }

        // The sequence is fixed at 0, and the ignored columns are snapshotted into an immutable
        // set.
        ctx.SymbolTableLoader.DeferWildcardProjection(new DeferredWildcardProjection(
            ctx.ParentFileName,
            Sequence: 0,
            scopeData.QualifiedName,
            scopeData.Name,
            tableName,
            sourceObjectName!,
            ignoredColumns.ToImmutableHashSet()));
    }

    private void SelectAllQualified(string alias, SqlSelect node, ISet<string> ignoredColumns,
        SqlSymbolLoaderContext ctx)
    {
        // Only the first table whose alias matches is expanded. The method returns there even when
        // that table has no qualified key.
        foreach (var table in GetTables(node))
        {
            if (table.GetName() != null && AliasMatches(table, alias))
            {
                var key = Configuration.GetFullQualifiedName(table.GetName()!, ctx);
                if (!string.IsNullOrEmpty(key))
                {
                    SelectAll(key, ignoredColumns, ctx);
                }

                return;
            }
        }

        // Unrecognized alias: look it up directly.
        SelectAll(alias, ignoredColumns, ctx);
    }

    /// <summary>
    /// An explicit alias takes precedence over the table name. With "FROM dbo.Users u", "u" matches
    /// and "Users" does not; with "FROM dbo.Users", "users" matches because case is ignored.
    /// </summary>
    private static bool AliasMatches(ISqlTableReference table, string alias)
    {
        var tableAlias = table.GetTableAlias()?.GetName(NameFormat.Simple);
        if (!string.IsNullOrEmpty(tableAlias))
        {
            return string.Equals(tableAlias, alias, StringComparison.OrdinalIgnoreCase);
        }

        // Unaliased table: compare against the table's own name.
        var tableName = ((ISqlNamedElement)table).GetName()?.GetName(NameFormat.Simple);
        return string.Equals(tableName, alias, StringComparison.OrdinalIgnoreCase);
    }

    private ImmutableHashSet<string> GetTablesAllSelected(SqlSelect node)
    {
        // Collects the qualifier of each "x.*" column into a case-insensitive set. For "SELECT
        // a.*, B.*" the result is {a, B}, and it contains "A".
        var result = new HashSet<string>();
        foreach (var col in node.SelectBody.Columns)
        {
            if (col is SqlQualifiedAsterisk { QualifiedAsterisk: { HasValue1: true } selectAll })
            {
                var str = selectAll.Value1.AsteriskedIdent.AsteristkedIdentifier.Ident.Text;
                result.Add(str);
            }
        }
        
        return result.ToImmutableHashSet(StringComparer.OrdinalIgnoreCase);
    }

    private IEnumerable<ISqlTableReference> GetTables(SqlSelect select)
    {
        // A missing or erroneous FROM clause yields no tables. Joined tables are flattened, and
        // FROM entries of any other kind are skipped.
        if (select.SelectBody.FromClause != null)
        {
            if (select.SelectBody.FromClause.IsError)
            {
                yield break;
            }
            foreach (var from in select.SelectBody.FromClause.Tables)
            {
                switch (from)
                {
                    case ISqlTableReference table:
                        yield return table;
                        break;
                    case SqlJoinedTable joinedTable:
                    {
                        foreach (var joinTable in GetJoinedTables(joinedTable))
                        {
                            yield return joinTable;
                        }

                        break;
                    }
                }
            }
        }
    }

    private static string GetTableSchemaName(ScopeData data, SqlSymbolLoaderContext ctx)
    {
        // A per-file temporary table in the temp database uses the default schema here, replacing
        // any per-file schema chosen in CreateScopeData.
        if (!string.IsNullOrEmpty(ctx.SymbolResolver.TempDatabase)
            && string.Equals(data.Database, ctx.SymbolResolver.TempDatabase, StringComparison.OrdinalIgnoreCase)
            && ctx.SymbolResolver.IsPerFileTemporaryTable(data.Name))
        {
            return ctx.SymbolResolver.DefaultSchema;
        }

        return data.Schema;
    }

    private IEnumerable<ISqlTableReference> GetJoinedTables(SqlJoinedTable node)
    {
        // The left side is yielded first, recursively, then the right side. "(A JOIN B) JOIN C"
        // yields A, B, C.
        switch (node.TableReference)
        {
            case ISqlTableReference tableReference:
                yield return tableReference;
                break;
            case SqlJoinedTable joinedTable:
            {
                foreach (var table in GetJoinedTables(joinedTable))
                {
                    yield return table;
                }

                break;
            }
        }

        if (node.Join.TableReference2.Value is ISqlTableReference t2)
        {
            yield return t2;
        }
        else if (node.Join.TableReference2.Value is SqlJoinedTable rightJoinedTable)
        {
            foreach (var rightTable in GetJoinedTables(rightJoinedTable))
            {
                yield return rightTable;
            }
        }
    }
}
