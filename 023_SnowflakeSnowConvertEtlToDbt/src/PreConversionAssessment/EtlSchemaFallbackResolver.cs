/*
 * Looks up table and view names among the DDL symbols of the symbol table for the migration's
 * source language, and builds a fresh resolver for each public query. A name lookup first tries
 * with no current database, then scans each database scope, and settles a name defined in several
 * databases only by the given source database. Table, view-over-table and view-output queries all
 * build on that lookup. View lineage comes from the column origin resolver. Lookups change the
 * resolver's CurrentDatabase as they go.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/*
 * <summary>
 * Project-scoped schema fallback. It reads the DDL symbols of the converted
 * project's symbol table. Names come back as GetQualifiedName builds them.
 * </summary>
 */
[Export]
[Export(typeof(IEtlSchemaFallbackResolver))]
public sealed class EtlSchemaFallbackResolver : IEtlSchemaFallbackResolver
{
    private readonly IMigrationDataService migrationDataService;

    private readonly ISymbolTableProvider symbolTableProvider;

    private readonly IColumnOriginResolver originResolver;

    [ImportingConstructor]
    public EtlSchemaFallbackResolver(IMigrationDataService migrationDataService, [Import(AllowDefault = true)] ISymbolTableProvider symbolTableProvider, IColumnOriginResolver originResolver)
    {
        this.migrationDataService = migrationDataService;
        this.symbolTableProvider = symbolTableProvider;
        this.originResolver = originResolver;
    }

    /*
     * <inheritdoc/>
     */
    public bool DdlSymbolExists(string candidate, string? sourceDatabase = null)
    {
        // A name that several databases define, with no source database given, counts as not
        // existing here.
        return ResolveDdlSymbol(candidate, sourceDatabase) != null;
    }

    /*
     * <inheritdoc/>
     */
    public string? ResolveDdlName(string candidate, string? sourceDatabase = null)
    {
        var symbol = ResolveDdlSymbol(candidate, sourceDatabase);
        return symbol?.GetQualifiedName();
    }

    /*
     * <inheritdoc/>
     */
    public int DefiningDatabaseCount(string candidate)
    {
        if (string.IsNullOrWhiteSpace(candidate))
        {
            return 0;
        }

        var resolver = CreateResolver();
        // Only database scopes are counted, so the result is the number of databases whose own
        // scope resolves the name.
        return resolver == null ? 0 : DatabasesDefining(resolver, candidate).Count;
    }

    /*
     * <inheritdoc/>
     */
    public ITableSymbol? ResolveDdlTable(string candidate, string? sourceDatabase = null)
    {
        return ResolveDdlSymbol(candidate, sourceDatabase) as ITableSymbol;
    }

    /*
     * <inheritdoc/>
     */
    public ITableSymbol? ResolveUniquelyNamedDdlTable(string tableName)
    {
        if (string.IsNullOrWhiteSpace(tableName))
        {
            return null;
        }

        var resolver = CreateResolver();
        if (resolver == null)
        {
            return null;
        }
        // Builds (database, "container.table") keys: each storage symbol inside a database adds
        // one key with that database, and each top-level storage symbol that is not a database
        // adds one with no database. For example, database DB with schemas S1 and S2 and table T
        // gives (DB, "S1.T") and (DB, "S2.T").
        var candidates = new List<(string? Database, string Key)>();
        foreach (var storage in resolver.GetSymbols().OfType<IDataStorageSymbol>())
        {
            if (storage is IDatabaseSymbol database)
            {
                candidates.AddRange(database.NamedSymbols().OfType<IDataStorageSymbol>().Select(schema => ((string?)database.ObjectName, schema.ObjectName + "." + tableName)));
            }
            else
            {
                candidates.Add((null, storage.ObjectName + "." + tableName));
            }
        }

        ITableSymbol? winner = null;
        foreach (var (database, key) in candidates)
        {
            // The key carries only container and table, so the database has to be set on the
            // resolver for each candidate.
            resolver.CurrentDatabase = database;
            if (resolver.GetSymbol<IDdlSymbol>(key) is not ITableSymbol table)
            {
                continue;
            }
            // The first table found wins, and later hits with the same qualified name under the
            // key factory are ignored. A hit with a different name returns null, because the table
            // name is then not unique.
            if (winner == null || !SameName(winner.GetQualifiedName(), table.GetQualifiedName(), resolver.KeyFactory))
            {
                if (winner != null)
                {
                    return null;
                }
                winner = table;
            }
        }

        return winner;
    }

    /*
     * <inheritdoc/>
     */
    public EtlViewOverTable? ResolveViewOverTable(string candidate, string? sourceDatabase, SqlSymbolKeyFactory keyFactory)
    {
        if (ResolveDdlSymbol(candidate, sourceDatabase) is not IViewSymbol view)
        {
            return null;
        }
        var viewName = view.GetQualifiedName();
        // Pairs each column in the view's query with its base-column origin; a view with no query
        // or symbols gives an empty list.
        var columnOrigins = view.Query?.Symbols?.OfType<IColumnSymbol>().Select(column => (Column: column, Origin: originResolver.ResolveBaseColumnIdentity(column))).ToList()
                           ?? new List<(IColumnSymbol Column, ColumnOrigin Origin)>();
        // Collects distinct base tables, ignoring empty names and the view itself,
        // case-insensitively. Taking two is enough to tell one table from many: ORDERS and orders
        // count as one, while ORDERS and CUSTOMERS give null below.
        var distinctBaseTables = columnOrigins
            .Select(column => column.Origin.Table!)
            .Where(table => !string.IsNullOrEmpty(table) && !string.Equals(table, viewName, StringComparison.OrdinalIgnoreCase))
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Take(2)
            .ToList();
        if (distinctBaseTables == null || distinctBaseTables.Count != 1)
        {
            return null;
        }
        var baseTable = distinctBaseTables[0];
        // The base table is resolved under the same source-database rule as the view.
        if (ResolveDdlTable(baseTable, sourceDatabase) is not { } table)
        {
            return null;
        }
        var declared = table.Symbols!.OfType<IColumnSymbol>().Select(column => column.Name).ToList();
        // A column is shared only if it comes from the base table, keeps its origin name and is
        // declared by that table. For example, in SELECT id, name AS full_name over T, only id is
        // shared.
        var shared = columnOrigins
            .Where(column => string.Equals(column.Origin.Table, baseTable, StringComparison.OrdinalIgnoreCase)
                          && SameName(column.Origin.Column!, column.Column.Name!, keyFactory)
                          && declared.Any(declaredName => SameName(declaredName, column.Origin.Column!, keyFactory)))
            .Select(column => column.Column.Name!)
            .ToList();
        return new EtlViewOverTable(viewName, baseTable, shared);
    }

    /*
     * <inheritdoc/>
     */
    public EtlViewOutput? ResolveViewOutput(string candidate, string? sourceDatabase)
    {
        if (ResolveDdlSymbol(candidate, sourceDatabase) is not IViewSymbol view)
        {
            return null;
        }
        // Column names keep the order of the view query's symbols.
        var columns = view.Query?.Symbols?.OfType<IColumnSymbol>().Select(column => column.Name!).ToList() ?? new List<string>();
        return new EtlViewOutput(view.GetQualifiedName(), columns);
    }

    private static bool SameName(string left, string right, SqlSymbolKeyFactory keyFactory)
    {
        // The symbol table's own key factory decides whether two names are one.
        var leftKey = keyFactory.CreateKey(left)?.Key;
        // A name with no key, or an empty key, never matches, even another keyless name.
        return !string.IsNullOrEmpty(leftKey) && string.Equals(leftKey, keyFactory.CreateKey(right)?.Key, StringComparison.Ordinal);
    }

    /*
     * <summary>
     * Databases whose own scope defines <paramref name="candidate"/>, in the
     * resolver's enumeration order.
     * </summary>
     */
    public static IReadOnlyList<string> DatabasesDefining(IAnsiSymbolResolver resolver, string candidate)
    {
        // The loop leaves CurrentDatabase at the last database scanned, so callers set it again
        // before their next lookup.
        var defining = new List<string>();
        foreach (var database in resolver.GetSymbols().OfType<IDatabaseSymbol>())
        {
            resolver.CurrentDatabase = database.ObjectName;
            if (resolver.GetSymbol<IDdlSymbol>(candidate) != null)
            {
                defining.Add(database.ObjectName!);
            }
        }

        return defining;
    }

    // When several databases define one name, only the source database decides;
    // without one the name stays unresolved.
    private IDdlSymbol? ResolveDdlSymbol(string candidate, string? sourceDatabase)
    {
        if (string.IsNullOrWhiteSpace(candidate))
        {
            return null;
        }

        var resolver = CreateResolver();
        if (resolver == null)
        {
            return null;
        }

        // A hit with no current database wins before any per-database scan.
        resolver.CurrentDatabase = null;
        if (resolver.GetSymbol<IDdlSymbol>(candidate) is { } whereCurrent)
        {
            return whereCurrent;
        }

        var inDatabases = DatabasesDefining(resolver, candidate);
        if (inDatabases.Count == 0)
        {
            return null;
        }

        if (inDatabases.Count == 1)
        {
            resolver.CurrentDatabase = inDatabases[0];
            // With one definer, the lookup is repeated under that database so that its own symbol
            // is returned.
            return resolver.GetSymbol<IDdlSymbol>(candidate);
        }

        if (string.IsNullOrWhiteSpace(sourceDatabase))
        {
            return null;
        }

        // Several definers and a known database: only an exact database answer.
        resolver.CurrentDatabase = sourceDatabase;
        return resolver.GetSymbol<IDdlSymbol>(candidate);
    }

    private IAnsiSymbolResolver? CreateResolver()
    {
        // Builds a new resolver on each call, because callers change its CurrentDatabase. The
        // result is null when there is no provider or no symbol table for the source language.
        return (IAnsiSymbolResolver?)(symbolTableProvider?.GetSymbolTable(migrationDataService.SourceLanguage))?.CreateSymbolResolver();
    }
}
