/*
 * Projects uniqueness from insert targets back onto the source tables they read from, adding
 * UNIQUE index states to those source tables. Enrich walks every constraint source's insert
 * targets in ordinal order, and Collect turns each primary key or unique index of a known target
 * table into a ProjectedKey through Project. The keys are grouped per source table, and the first
 * projection per identity is kept. ApplyChanges then rebuilds the table list: it appends indexes
 * not already enforced and records a diagnostic for projections naming undeclared columns.
 */
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Projects the primary key and unique indexes of insert-target tables
/// back onto the source table their key columns are read from, as
/// declared UNIQUE indexes.
/// </summary>
internal sealed class InsertTargetUniquenessProjector : ITableEnrichmentPass
{
    /// <summary>
    /// Generated index names start with this prefix. For target Orders and its primary key, the
    /// name becomes "(projected from Orders.PRIMARY KEY)".
    /// </summary>
    private const string ProjectedIndexNamePrefix = "(projected from ";
    private const string PrimaryKeyName = "PRIMARY KEY";

    /// <summary>
    /// Unpacks the pass inputs and delegates to the overload that takes tables and constraint
    /// sources directly.
    /// </summary>
    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs)
    {
        return Enrich(inputs.Tables, inputs.ConstraintSources);
    }

    public IReadOnlyList<TestbedTableState> Enrich(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<ITestbedConstraintSource> constraintSources)
    {
        var byName = TableIdentityIndex.ByObjectName(tables);
        // The outer key is the source table name and the inner key is the projection identity,
        // both case-insensitive, so names differing only in case merge.
        var projectionsBySource = new Dictionary<string, Dictionary<string, ProjectedKey>>(
            StringComparer.OrdinalIgnoreCase);
        // Sources and targets are sorted by ordinal name so that, when identities collide, the
        // projection kept by TryAdd is the same on every run.
        foreach (var source in constraintSources.OrderBy(source => source.Object, StringComparer.Ordinal))
        {
            foreach (var insertTarget in (source.InsertTargets ?? Array.Empty<InsertTargetState>())
                         .OrderBy(target => target.TargetTable, StringComparer.Ordinal))
            {
                Collect(insertTarget, byName, projectionsBySource);
            }
        }

        return ApplyChanges(tables, projectionsBySource);
    }

    private static void Collect(
        InsertTargetState insertTarget,
        IReadOnlyDictionary<string, TestbedTableState> byName,
        Dictionary<string, Dictionary<string, ProjectedKey>> projectionsBySource)
    {
        // Insert targets that name a table absent from the input list contribute nothing.
        if (!byName.TryGetValue(insertTarget.TargetTable, out var target))
        {
            return;
        }

        foreach (var (keyName, keyColumns) in UniqueKeys(target))
        {
            var projection = Project(insertTarget, target, keyName, keyColumns);
            if (projection is null)
            {
                continue;
            }

            if (!projectionsBySource.TryGetValue(projection.SourceTable, out var forSource))
            {
                forSource = new Dictionary<string, ProjectedKey>(StringComparer.OrdinalIgnoreCase);
                projectionsBySource[projection.SourceTable] = forSource;
            }

            // Identity ignores the key name, so two keys of one target that map to the same source
            // columns collapse. The primary key is yielded first and therefore wins.
            forSource.TryAdd(projection.Identity, projection);
        }
    }

    /// <summary>
    /// Yields the primary key first when it has columns, then every unique index with at least one
    /// column.
    /// </summary>
    private static IEnumerable<(string KeyName, IReadOnlyList<string> Columns)> UniqueKeys(TestbedTableState target)
    {
        if (target.PrimaryKey.Count > 0)
        {
            yield return (PrimaryKeyName, target.PrimaryKey);
        }

        foreach (var index in target.Indexes.Where(index => index.IsUnique && index.Columns.Count > 0))
        {
            yield return (index.Name, index.Columns);
        }
    }

    private static ProjectedKey? Project(
        InsertTargetState insertTarget,
        TestbedTableState target,
        string keyName,
        IReadOnlyList<string> keyColumns)
    {
        // A complete GROUP BY whose columns all lie within the key yields no projection for that
        // key.
        if (IsDistinctByGrouping(insertTarget, keyColumns))
        {
            return null;
        }

        // Statement constants are skipped; every other key column must map
        // to a source column of one and the same source table.
        string? sourceTable = null;
        var projected = new List<string>(keyColumns.Count);
        var constants = new HashSet<string>(
            insertTarget.StatementConstantColumns ?? Array.Empty<string>(),
            StringComparer.OrdinalIgnoreCase);
        foreach (var keyColumn in keyColumns)
        {
            // Key columns filled by statement constants are skipped. For example, key (Id, Region)
            // with Region constant and Id read from Src.SrcId projects as Src(SrcId).
            if (constants.Contains(keyColumn))
            {
                continue;
            }

            var column = insertTarget.Columns.FirstOrDefault(
                column => string.Equals(column.TargetColumn, keyColumn, StringComparison.OrdinalIgnoreCase));
            // A key column with no mapping, or a mapping lacking a source table or column, cancels
            // the whole projection.
            if (column is null || string.IsNullOrWhiteSpace(column.SourceTable) || string.IsNullOrWhiteSpace(column.SourceColumn))
            {
                return null;
            }

            // Only an explicit false cancels; a null CarriesIdentity is accepted.
            if (column.CarriesIdentity == false)
            {
                return null;
            }

            sourceTable ??= column.SourceTable;
            // Key columns drawn from two different source tables cancel the projection.
            if (!string.Equals(sourceTable, column.SourceTable, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            projected.Add(column.SourceColumn);
        }

        // When every key column was a constant, no source table was found and nothing is
        // projected.
        return sourceTable is null
            ? null
            : new ProjectedKey(sourceTable, target.Object, keyName, projected);
    }

    /// <summary>
    /// True when the statement has a complete, non-empty GROUP BY whose
    /// columns are all key columns.
    /// </summary>
    private static bool IsDistinctByGrouping(InsertTargetState insertTarget, IReadOnlyList<string> keyColumns)
    {
        // Requires GroupByComplete to be exactly true and at least one grouping column; otherwise
        // grouping does not suppress the projection.
        if (insertTarget.GroupByComplete != true
            || insertTarget.GroupByColumns is not { Count: > 0 } grouping)
        {
            return false;
        }

        var keys = new HashSet<string>(keyColumns, StringComparer.OrdinalIgnoreCase);
        return grouping.All(keys.Contains);
    }

    /// <summary>
    /// Appends projections as declared, UNIQUE index states; projections
    /// referencing columns the table does not declare become diagnostics.
    /// </summary>
    private static IReadOnlyList<TestbedTableState> ApplyChanges(
        IReadOnlyList<TestbedTableState> tables,
        Dictionary<string, Dictionary<string, ProjectedKey>> projectionsBySource)
    {
        // Produces one entry per input table in the same order, with tables that have no
        // projections passed through unchanged.
        IReadOnlyList<TestbedTableState> enriched = [.. tables.Select(table =>
        {
            if (!projectionsBySource.TryGetValue(table.Object, out var source) || source.Count == 0)
            {
                return table;
            }

            var appended = new List<IndexState>();
            var deferrals = new List<string>();
            foreach (var projection in source.Values
                         .OrderBy(projection => projection.Identity, StringComparer.Ordinal))
            {
                // Every projected source column must be declared on the source table; otherwise
                // the projection becomes a diagnostic note instead of an index.
                if (!Resolves(table, projection.SourceColumns))
                {
                    deferrals.Add(
                        $"Unique key ({string.Join(", ", projection.SourceColumns)}) projected from insert " +
                        $"target '{projection.TargetTable}' references a column this table does not declare; " +
                        "projection dropped.");
                    continue;
                }

                // Skips keys already covered by the primary key, by a single unique column, or by
                // an existing or just-appended unique index, so rerunning the pass adds no
                // duplicates.
                if (AlreadyEnforced(table, projection.SourceColumns, appended))
                {
                    continue;
                }

                appended.Add(new IndexState
                {
                    Columns = [.. projection.SourceColumns],
                    Name = $"{ProjectedIndexNamePrefix}{projection.TargetTable}"
                        + (projection.TargetIndexName is null ? string.Empty : $".{projection.TargetIndexName}")
                        + ")",
                    IsUnique = true,
                    IsClustered = false,
                    IsProjected = true,
                });
            }

            // Notes already on the table are filtered out, so repeated runs do not stack identical
            // diagnostics.
            var fresh = deferrals
                .Where(note => !table.Diagnostics.Contains(note, StringComparer.Ordinal))
                .ToList();
            // Returns the original instance when nothing was added, avoiding a needless copy.
            if (appended.Count == 0 && fresh.Count == 0)
            {
                return table;
            }

            return table with
            {
                Indexes = [.. table.Indexes, .. appended],
                Diagnostics = [.. table.Diagnostics, .. fresh],
            };
        })];

        return enriched;
    }

    /// <summary>
    /// True only when each listed column matches a declared column name, ignoring case.
    /// </summary>
    private static bool Resolves(TestbedTableState table, IReadOnlyList<string> columns) =>
        columns.All(column => table.Columns.Any(
            declared => string.Equals(declared.Name, column, StringComparison.OrdinalIgnoreCase)));

    /// <summary>True when the table or the indexes appended so far already enforce the key.</summary>
    private static bool AlreadyEnforced(
        TestbedTableState table,
        IReadOnlyList<string> columns,
        IReadOnlyList<IndexState> appended) =>
        SameKey(table.PrimaryKey, columns)
        || (columns.Count == 1 && table.Columns.Any(
            declared => string.Equals(declared.Name, columns[0], StringComparison.OrdinalIgnoreCase)
                && declared.Unique))
        || table.Indexes.Concat(appended).Any(
            index => index.IsUnique && SameKey(index.Columns, columns));

    /// <summary>
    /// Compares keys as case-insensitive sets, so (A, b) and (B, a) count as the same key. The
    /// count check rejects lists of different lengths before the sets are built.
    /// </summary>
    private static bool SameKey(IReadOnlyList<string> left, IReadOnlyList<string> right)
        => left.Count == right.Count
            && left.ToHashSet(StringComparer.OrdinalIgnoreCase)
                .SetEquals(right.ToHashSet(StringComparer.OrdinalIgnoreCase));

    /// <summary>
    /// One unique key projected onto a source table from one insert
    /// target. The first projection per identity wins.
    /// </summary>
    private sealed record ProjectedKey(
        string SourceTable,
        string TargetTable,
        string TargetIndexName,
        IReadOnlyList<string> SourceColumns)
    {
        /// <summary>
        /// Joins the source table, the target table and the source columns with a control-character
        /// separator, so plain names cannot run together into a false match.
        /// </summary>
        internal string Identity => $"{SourceTable}\u001F{TargetTable}\u001F{string.Join('\u001F', SourceColumns)}";
    }
}
