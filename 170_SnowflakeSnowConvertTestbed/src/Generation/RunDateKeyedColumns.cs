using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The run-date COLUMNS per table, taken from the captured predicates that are bound to the run date. The
/// constant columns the emitted INSERT statements write are also collected, per target table. Together they
/// decide which columns of a parent row are drawn independently.
/// </summary>
internal sealed class RunDateKeyedColumns
{
    private readonly Dictionary<string, SortedSet<string>> _columnsByTable =
        new(StringComparer.Ordinal);

    /// <summary>
    /// Every constant the emitted INSERTS write, keyed by the normalized COLUMN name, with each written target
    /// table carried beside it so the table's schema qualifier is kept.
    /// </summary>
    private readonly ILookup<string, string> _statementConstantTables;

    /// <summary>
    /// Predicates and insert targets both come from the state's constraint sources, so the list is
    /// built once and walked twice.
    /// </summary>
    public RunDateKeyedColumns(TestbedState state)
    {
        IReadOnlyList<ITestbedConstraintSource> sources = [.. state.GetObjects().OfType<ITestbedConstraintSource>()];

        foreach (var predicate in sources.SelectMany(source => source.Predicates))
        {
            // Only predicates bound to the run date count; a predicate without a table or column
            // is skipped, not treated as an error.
            if (predicate is not { IsRunDate: true }) continue;
            var table = predicate.Table;
            if (string.IsNullOrEmpty(table)) continue;
            var column = predicate.Column;
            if (string.IsNullOrEmpty(column)) continue;

            Add(table, column);
        }

        // A target with no insert list or no constant columns adds nothing; a column written by
        // several tables keeps every table in the lookup.
        _statementConstantTables = sources
            .SelectMany(source => source.InsertTargets ?? Array.Empty<InsertTargetState>())
            .SelectMany(target => (target.StatementConstantColumns ?? Array.Empty<string>())
                .Select(column => (target.TargetTable, column)))
            .ToLookup(written => IdentifierNormalizer.NormalizeForComparison(written.column), written => written.TargetTable, StringComparer.Ordinal);
    }

    /// <summary>
    /// An unknown table gets an empty set, never null, so callers can check Count and Contains
    /// without a guard.
    /// </summary>
    public IReadOnlyCollection<string> Of(string table) =>
        _columnsByTable.TryGetValue(IdentifierNormalizer.NormalizeForComparison(table), out var columns)
            ? columns
            : new SortedSet<string>();

    /// <summary>The table's RUN-DATE columns, in the table's column order.</summary>
    public IReadOnlyList<ColumnState> KeyColumnsOf(TestbedTableState table)
    {
        var keyed = Of(table.Object);

        // Filters the table's own column list rather than the set, so the result follows the
        // table's column order and not the set's sorted order.
        return [.. table.Columns.Where(column => keyed.Contains(IdentifierNormalizer.NormalizeForComparison(column.Name)))];
    }

    /// <summary>
    /// The indexes of the COLUMNS a parent row is DRAWN for: every column except a run-date column, a column the
    /// DDL supplies itself (derived, default, COMPUTED, ETL-maintained), a key, FOREIGN KEY or IDENTITY column, or
    /// a column the emitted INSERT fixes to a CONSTANT. A table without run-date columns draws none.
    /// </summary>
    public IReadOnlyList<int> DrawnColumnsOf(TestbedTableState table)
    {
        var keyed = Of(table.Object);

        // With no run-date column nothing is drawn, even if every other column would qualify.
        return keyed.Count == 0
            ? Array.Empty<int>()
            : Enumerable.Range(0, table.Columns.Count)
                .Where(index => IsDrawn(table, table.Columns[index], keyed))
                .ToArray();
    }

    /// <summary>
    /// A column is drawn only when every check passes; any derivation, default, computed or ETL
    /// mark, key role or statement constant excludes it.
    /// </summary>
    private bool IsDrawn(TestbedTableState table, ColumnState column, IReadOnlyCollection<string> keyed) =>
        !keyed.Contains(IdentifierNormalizer.NormalizeForComparison(column.Name))
        && column is { Derivation: null, HasDefault: false, DefaultValue: null, IsEtlComputed: false }
        && column.IsComputed != true
        && !table.IsKeyForeignKeyOrIdentity(column)
        && !IsStatementConstant(table, column);

    /// <summary>
    /// Whether an emitted statement writes this column a CONSTANT INTO <paramref name="table"/> — matched on the
    /// normalized column and the schema-blind table suffix, because the names may or may not be schema-qualified.
    /// </summary>
    private bool IsStatementConstant(TestbedTableState table, ColumnState column) =>
        _statementConstantTables[IdentifierNormalizer.NormalizeForComparison(column.Name)]
            .Any(written => IdentifierNormalizer.SameTableBySuffix(written, table.Object));

    private void Add(string table, string column)
    {
        // Table and column are both normalized on the way in, matching the normalized lookups in
        // Of and KeyColumnsOf.
        var key = IdentifierNormalizer.NormalizeForComparison(table);
        if (!_columnsByTable.TryGetValue(key, out var columns))
        {
            columns = new SortedSet<string>(StringComparer.Ordinal);
            _columnsByTable[key] = columns;
        }

        // The set is a SortedSet, so a column bound by several predicates is stored once.
        columns.Add(IdentifierNormalizer.NormalizeForComparison(column));
    }
}
