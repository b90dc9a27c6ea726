using System.Linq;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Checks, before a row validation runs, that <c>indexColumnList</c> contains a primary key or a unique NOT NULL key
/// on each source table the validation compares by key.
///
/// When no such key is found in the source's catalog, the check warns and lists the tables, since doctor cannot
/// prove that the key columns are unique there.
/// </summary>
internal sealed class KeyUniquenessPrerequisiteCheck(ISourceQueryService sourceQuery, System.TimeSpan? queryBudget = null, System.TimeProvider? timeProvider = null) : ISourcePrerequisiteCheck
{
    public const string Label = "Index column uniqueness";
    public const string Suggestion =
        "Use a primary key, or a unique key on NOT NULL columns, as indexColumnList where the table has one. " +
        "Otherwise, after the run, check the row validation results for DUPLICATE_SOURCE, DUPLICATE_TARGET and " +
        "DUPLICATE_BOTH_SIDES: rows whose key repeats are reported there, and copies identical on both sides are not reported.";

    // Enough tables to act on and few enough to read.
    private const int ListedEntries = 10;

    /// <summary>The query budget <c>doctor</c> uses when the caller chooses none: the checks are bounded by it.</summary>
    public static readonly System.TimeSpan DefaultQueryBudget = System.TimeSpan.FromSeconds(30);

    /// <summary>
    /// A null budget falls back to the default, and the check reads time from the TimeProvider so
    /// the budget can be driven in tests.
    /// </summary>
    private readonly System.TimeSpan _queryBudget = queryBudget ?? DefaultQueryBudget;
    private readonly System.TimeProvider _timeProvider = timeProvider ?? System.TimeProvider.System;

    /// <summary>A scope's keys by table, in the names the catalog reports, with the comparer those names use.</summary>
    private sealed class TableKeys(System.Collections.Generic.IEqualityComparer<(string, string)> comparer, System.StringComparer names) : System.Collections.Generic.Dictionary<(string Schema, string Table), System.Collections.Generic.List<System.Collections.Generic.HashSet<string>>>(comparer)
    {
        /// <summary>
        /// The scope's comparer is kept here so IsCovered builds the index column set with the same
        /// rules the keys were parsed with.
        /// </summary>
        public System.StringComparer Names { get; } = names;
    }

    /// <summary>Table names compared with the given name comparer, schema and table alike.</summary>
    private sealed class TableNameComparer(System.StringComparer names) : System.Collections.Generic.IEqualityComparer<(string Schema, string Table)>
    {
        public bool Equals((string Schema, string Table) x, (string Schema, string Table) y) =>
            names.Equals(x.Schema, y.Schema) && names.Equals(x.Table, y.Table);

        public int GetHashCode((string Schema, string Table) obj) =>
            System.HashCode.Combine(names.GetHashCode(obj.Schema), names.GetHashCode(obj.Table));
    }

    /// <summary>Key names match ordinally, among keys of the same table.</summary>
    private sealed class KeyNameComparer(TableNameComparer tables) : System.Collections.Generic.IEqualityComparer<(string Schema, string Table, string KeyName)>
    {
        public bool Equals((string Schema, string Table, string KeyName) x, (string Schema, string Table, string KeyName) y) =>
            tables.Equals((x.Schema, x.Table), (y.Schema, y.Table)) &&
            System.StringComparer.Ordinal.Equals(x.KeyName, y.KeyName);

        public int GetHashCode((string Schema, string Table, string KeyName) obj) =>
            System.HashCode.Combine(tables.GetHashCode((obj.Schema, obj.Table)), obj.KeyName);
    }

    /// <summary>What the keys read found: the keys it did read, and why the read is unusable when it is not.</summary>
    private sealed record KeyLookup(System.Collections.Generic.IReadOnlyDictionary<string, TableKeys> Keys, string? Failure)
    {
        /// <summary>
        /// A failed lookup carries no keys, so callers must check Failure before reading Keys.
        /// </summary>
        public static KeyLookup Failed(string failure) =>
            new(new System.Collections.Generic.Dictionary<string, TableKeys>(), failure);
    }

    public bool Applies(SourcePrerequisiteContext context) =>
        WorkflowPrerequisiteFacts.IsValidation(context.ConfigContent) &&
        WorkflowPrerequisiteFacts.RequestsRowValidation(context.ConfigContent) &&
        WorkflowPrerequisiteFacts.KeyedRowValidationEntries(context.ConfigContent).Count > 0;

    public bool QueriesSource => true;

    /// <summary>
    /// Looks up the source's primary keys and unique NOT NULL keys for the tables the row validation compares by key.
    /// </summary>
    public async System.Threading.Tasks.Task<DoctorCheck> RunAsync(
        SourcePrerequisiteContext context,
        System.Threading.CancellationToken cancellationToken)
    {
        if (context.SourceCredentials is not { } credentials)
        {
            return Skipped("No source connection to read the source's keys. Pass --source or configure the project source connection.");
        }

        var entries = WorkflowPrerequisiteFacts.KeyedRowValidationEntries(context.ConfigContent);

        // Platforms that do not enforce constraints warn before any catalog work, since even
        // declared keys would prove nothing there.
        if (UniqueKeyCatalog.UnenforcedPlatforms.Contains(credentials.DbType))
        {
            return Warning(
                $"{credentials.DbType} does not enforce PRIMARY KEY or UNIQUE constraints, so doctor cannot prove from the catalog " +
                $"that indexColumnList is unique on {Count(entries.Count)}.");
        }

        // A platform with no catalog support is skipped rather than warned about.
        var catalog = UniqueKeyCatalog.For(credentials.DbType);
        if (catalog is null)
        {
            return Skipped($"Doctor cannot read the keys of a {credentials.DbType} source yet.");
        }

        var queryable = entries.Where(entry => !entry.IsView && IsQueryable(entry.Table)).ToList();
        // Views and tables whose names cannot be used in the catalog query start out uncovered.
        // They are therefore always listed in the warning and never queried.
        var uncovered = new System.Collections.Generic.HashSet<KeyedValidationEntry>([.. entries.Except(queryable)]);
        if (queryable.Count > 0)
        {
            // Nothing can be looked up when the source cannot be reached from this host.
            if (context.SourceUnreachableFromHost is { } hostProblem)
            {
                return UnreachableFromHost.PrerequisiteNotChecked(Label, hostProblem,
                    "that indexColumnList is a primary key or unique key on each table", Suggestion);
            }

            var lookup = await ReadKeysAsync(catalog, credentials, queryable, cancellationToken);
            if (lookup.Failure is { } unusable)
            {
                // One failed scope makes every entry unverified, so the count covers all entries,
                // not just the queryable ones.
                return Warning(unusable + $" Doctor could not verify that indexColumnList is unique on {Count(entries.Count)}.");
            }

            // Queryable entries are added to the uncovered set only when no key in the lookup
            // covers them.
            uncovered.UnionWith(queryable.Where(entry => !IsCovered(entry, lookup.Keys, catalog)));
        }

        if (uncovered.Count == 0)
        {
            return new DoctorCheck
            {
                Label = Label,
                Status = DoctorCheckStatus.Pass,
                Detail = $"indexColumnList contains a primary key or a unique NOT NULL key on {Count(entries.Count)}.",
                Section = "Data validation",
            };
        }

        // Filtering entries instead of enumerating the set keeps the configuration's order in the
        // listing.
        var named = entries.Where(uncovered.Contains).ToList();
        var listed = string.Join(", ", named.Take(ListedEntries).Select(Describe));
        // With 13 uncovered entries, 10 are listed and the text ends "and 3 more".
        var notListed = named.Count > ListedEntries ? $" and {named.Count - ListedEntries} more" : "";
        return Warning(
            $"No primary key or unique NOT NULL key on the source is contained in indexColumnList for {Count(named.Count)} " +
            $"of {entries.Count}, so doctor cannot prove the key is unique: {listed}{notListed}.");
    }

    /// <summary>
    /// Reads the keys of the scopes the entries live in: one query per scope, with the budget tracked across them.
    /// </summary>
    private async System.Threading.Tasks.Task<KeyLookup> ReadKeysAsync(
        UniqueKeyCatalog catalog,
        DbCredentials credentials,
        System.Collections.Generic.IReadOnlyList<KeyedValidationEntry> tables,
        System.Threading.CancellationToken cancellationToken)
    {
        var started = _timeProvider.GetTimestamp();
        var keys = new System.Collections.Generic.Dictionary<string, TableKeys>(System.StringComparer.Ordinal);
        // Duplicate tables are dropped before grouping, so each scope's query lists a table once.
        // The loop makes one catalog query per scope the catalog reports.
        foreach (var scope in tables.Select(entry => entry.Table).Distinct().GroupBy(catalog.ScopeOf))
        {
            // The budget covers all scopes together, not each query. For example, with 30 s and a
            // first query taking 25 s, the second scope gets about 5 s.
            var remaining = _queryBudget - _timeProvider.GetElapsedTime(started);
            var query = catalog.BuildQuery(scope.Key, scope.ToList());
            Snowflake.SnowConvert.Results.Result<System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, object>>?> result;
            using (var queryLifetime = System.Threading.CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                var queryToken = queryLifetime.Token;
                try
                {
                    // Bounded query: a catalog that answers slowly records a failure instead of hanging `doctor`.
                    if (remaining <= System.TimeSpan.Zero)
                    {
                        throw new System.TimeoutException();
                    }

                    // The query gets the linked token so it can be cancelled on timeout. WaitAsync
                    // watches only the caller's token, so cancellation by the caller ends the wait
                    // as an OperationCanceledException.
                    result = await sourceQuery
                        .ExecuteQueryAsync(credentials, query, queryToken)
                        .WaitAsync(remaining, _timeProvider, cancellationToken);
                }
                catch (System.TimeoutException)
                {
                    // A query abandoned by its budget must not keep running: the connection outlives this call.
                    await queryLifetime.CancelAsync();
                    return KeyLookup.Failed(
                        $"The catalog query for the source's keys did not finish within {_queryBudget.TotalSeconds:0.#} s, so doctor stopped waiting for it.");
                }
                catch (System.Exception exception) when (exception is not System.OperationCanceledException || !cancellationToken.IsCancellationRequested)
                {
                    return KeyLookup.Failed($"Could not read the source's keys from the catalog: {exception.Message}");
                }
            }

            // A failed result, a null result or null data all make the whole lookup unusable. In
            // that case no entry is judged on partial keys.
            if (result is not { Ok: true, Data: { } rows })
            {
                return KeyLookup.Failed($"Could not read the source's keys from the catalog: {result?.Error?.Message ?? "the catalog query failed."}");
            }

            // Names the catalog marks case-sensitive are compared ordinally.
            keys[ScopeKey(scope.Key)] = ParseKeys(rows, NameComparer(rows, catalog));
        }

        return new KeyLookup(keys, null);
    }

    /// <summary>
    /// How the scope's names are compared back to the entries: ordinal when the catalog marks any of them
    /// case-sensitive, otherwise with the catalog's own name comparer.
    /// </summary>
    private static System.StringComparer NameComparer(
        System.Collections.Generic.IEnumerable<System.Collections.Generic.Dictionary<string, object>> rows,
        UniqueKeyCatalog catalog) =>
        rows.Any(row => IsSet(PrerequisiteSql.Cell(row, "IS_CASE_SENSITIVE"))) ? System.StringComparer.Ordinal : catalog.NameComparer;

    /// <summary>Groups catalog rows into each table's primary key and unique NOT NULL key column sets.</summary>
    private static TableKeys ParseKeys(System.Collections.Generic.IEnumerable<System.Collections.Generic.Dictionary<string, object>> rows, System.StringComparer names)
    {
        var tables = new TableNameComparer(names);
        var byTable = new TableKeys(tables, names);

        // Rows are grouped per key, with schema and table compared by the scope's name comparer
        // and the key name compared ordinally. Two keys with the same name on different tables
        // therefore stay apart.
        foreach (var key in rows.GroupBy(
            row => (Schema: Text(row, "SCHEMA_NAME"), Table: Text(row, "TABLE_NAME"), KeyName: Text(row, "KEY_NAME")),
            new KeyNameComparer(tables)))
        {
            // A primary key is kept even if a column is reported nullable. A unique key is kept
            // only when none of its columns is nullable, because repeated NULLs can slip past a
            // unique constraint.
            bool primaryKey = key.Any(row => IsSet(PrerequisiteSql.Cell(row, "IS_PRIMARY_KEY")));
            bool hasNullableColumn = key.Any(row => IsSet(PrerequisiteSql.Cell(row, "IS_NULLABLE")));
            if (!primaryKey && hasNullableColumn)
            {
                continue;
            }

            var table = (key.Key.Schema, key.Key.Table);
            if (!byTable.TryGetValue(table, out var keys))
            {
                // A table appears in the map only once it has at least one kept key. A table with
                // no qualifying key therefore misses the lookup in IsCovered.
                byTable[table] = keys = [];
            }

            keys.Add(new System.Collections.Generic.HashSet<string>(
                key.Select(row => Text(row, "COLUMN_NAME")),
                names));
        }

        return byTable;
    }

    /// <summary>True when one of the table's keys' columns are all among the columns the entry compares on.</summary>
    private static bool IsCovered(
        KeyedValidationEntry entry,
        System.Collections.Generic.IReadOnlyDictionary<string, TableKeys> keys,
        UniqueKeyCatalog catalog)
    {
        if (!keys.TryGetValue(ScopeKey(catalog.ScopeOf(entry.Table)), out var byTable) ||
            !byTable.TryGetValue((catalog.Resolve(entry.Table.QueriedSchema), catalog.Resolve(entry.Table.Name)), out var tableKeys))
        {
            // No usable key found on the source for this table.
            return false;
        }

        // The index columns are resolved like the catalog's names and compared with the scope's comparer.
        var indexColumns = new System.Collections.Generic.HashSet<string>(entry.IndexColumns.Select(catalog.Resolve), byTable.Names);
        // Any key whose columns all appear in indexColumnList proves uniqueness. For example, key
        // {ID} covers index columns (ID, REGION), because a unique subset makes the wider tuple
        // unique too. An empty key set is a subset of anything, but ParseKeys only adds sets built
        // from catalog rows.
        return tableKeys.Any(key => key.IsSubsetOf(indexColumns));
    }

    /// <summary>True when the table has a schema and every part of its name is a plain identifier the catalog query can use.</summary>
    private static bool IsQueryable(CatalogTable table) =>
        table.Schema is { } schema &&
        PrerequisiteSql.IsIdentifier(schema) &&
        PrerequisiteSql.IsIdentifier(table.Name) &&
        (table.Database is null || PrerequisiteSql.IsIdentifier(table.Database));

    /// <summary>The table and the columns the entry's key comparison runs against, missing ends left out.</summary>
    private static string Describe(KeyedValidationEntry entry)
    {
        var table = string.Join(".", new[] { entry.Table.Database, entry.Table.Schema, entry.Table.Name }.OfType<string>());
        var columns = entry.IsView ? "view, no keys" : string.Join(", ", entry.IndexColumns);
        return $"{table} ({columns})";
    }

    private static string Count(int tables) => tables == 1 ? "1 table" : $"{tables} tables";

    private static string Text(
        System.Collections.Generic.IReadOnlyDictionary<string, object> row,
        string key) =>
        PrerequisiteSql.Cell(row, key)?.ToString()?.Trim() ?? "";

    /// <summary>True for a nonzero number, a <c>true</c> flag, or their textual forms.</summary>
    private static bool IsSet(object? value) => value switch
    {
        null => false,
        bool flag => flag,
        string text => text.Trim() == "1" || (bool.TryParse(text.Trim(), out var parsed) && parsed),
        System.IConvertible number => System.Convert.ToDecimal(number, System.Globalization.CultureInfo.InvariantCulture) != 0,
        _ => false,
    };

    private static DoctorCheck Warning(string detail) =>
        new()
        {
            Label = Label,
            Status = DoctorCheckStatus.Warning,
            Detail = detail,
            Suggestion = Suggestion,
            Section = "Data validation",
        };

    private static DoctorCheck Skipped(string detail) =>
        new()
        {
            Label = Label,
            Status = DoctorCheckStatus.Skipped,
            Detail = detail,
            Section = "Data validation",
        };

    /// <summary>Dictionary-safe scope key: a null scope becomes the empty key.</summary>
    private static string ScopeKey(string? scope) => scope ?? "";
}
