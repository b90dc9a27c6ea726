using System.Collections.Immutable;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Gates a source column that an insert target copies into a NOT NULL column of another table.
/// A copy into a NOT NULL column rejects NULL even though the source column is nullable, so the
/// observed nulls of such a column are suppressed. The suppression applies to the column itself and
/// to every foreign key over it. Columns that are already non-nullable or etl-computed are left as
/// they are.
/// </summary>
internal sealed class InsertTargetNotNullProjector : ITableEnrichmentPass
{
    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs)
        => Enrich(inputs.Tables, inputs.ConstraintSources);

    public IReadOnlyList<TestbedTableState> Enrich(IReadOnlyList<TestbedTableState> tables, IReadOnlyList<ITestbedConstraintSource> constraintSources)
    {
        var byName = TableIdentityIndex.ByObjectName(tables);
        var requirementsBySource = new Dictionary<string, List<NotNullCopy>>(StringComparer.OrdinalIgnoreCase);
        // Sources and their insert targets are visited in ordinal name order, so the copies
        // recorded per source, and the notes built from them, come out in the same order on every
        // run.
        foreach (var constraintSource in constraintSources.OrderBy(source => source.Object, StringComparer.Ordinal))
        {
            foreach (var insertTarget in (constraintSource.InsertTargets ?? Array.Empty<InsertTargetState>()).OrderBy(target => target.TargetTable, StringComparer.Ordinal))
            {
                Collect(insertTarget, byName, requirementsBySource);
            }
        }
        // Tables with no recorded copies are returned as the same instance, unchanged.
        return [.. tables.Select(table => requirementsBySource.TryGetValue(table.Object, out var copies) ? Apply(table, copies) : table)];
    }

    /// <summary>
    /// For every mapped copy into a NOT NULL target column, remember the source column behind it.
    /// A copy into a nullable target column keeps its legitimate nulls; an unresolvable mapping is
    /// not this pass's business.
    /// </summary>
    private static void Collect(InsertTargetState insertTarget, IReadOnlyDictionary<string, TestbedTableState> byName, Dictionary<string, List<NotNullCopy>> requirementsBySource)
    {
        if (!byName.TryGetValue(insertTarget.TargetTable, out var target))
        {
            return;
        }
        foreach (var mapping in insertTarget.Columns)
        {
            // A mapping with no source table or column (for instance a constant) has no source
            // column to gate.
            if (string.IsNullOrWhiteSpace(mapping.SourceTable) || string.IsNullOrWhiteSpace(mapping.SourceColumn))
            {
                continue;
            }
            var targetColumn = target.FindColumn(mapping.TargetColumn);
            // A target column that cannot be found, or that allows NULL, puts no requirement on
            // the source.
            if (targetColumn is null || targetColumn.Nullable)
            {
                continue;
            }
            // Keyed case-insensitively by source table, matching how tables are looked up by name.
            if (!requirementsBySource.TryGetValue(mapping.SourceTable, out var copies))
            {
                copies = new List<NotNullCopy>();
                requirementsBySource[mapping.SourceTable] = copies;
            }
            copies.Add(new NotNullCopy(mapping.SourceColumn, target.Object, targetColumn.Name));
        }
    }

    private static TestbedTableState Apply(TestbedTableState table, IReadOnlyList<NotNullCopy> copies)
    {
        var columns = table.Columns.ToList();
        var foreignKeys = table.ForeignKeys.ToList();
        var notes = new List<string>();
        var gated = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var columnsChanged = false;
        var foreignKeysChanged = false;
        foreach (var copy in copies)
        {
            var sourceIndex = table.FindColumnIndex(copy.SourceColumn);
            if (sourceIndex < 0)
            {
                notes.Add(
                    $"Column '{copy.SourceColumn}' that insert target '{copy.TargetTable}' copies into NOT NULL " +
                    $"column '{copy.TargetColumn}' is not declared by this table; nothing to constrain.");
                continue;
            }
            var source = columns[sourceIndex];
            // The set makes sure each source column is gated only once, even when several targets
            // copy it; later copies of the same column add no further note.
            if (!source.Nullable || source.IsEtlComputed || !gated.Add(source.Name))
            {
                continue;
            }
            var columnGated = SuppressColumnNulls(columns, sourceIndex);
            var foreignKeyGated = SuppressForeignKeyNulls(foreignKeys, source.Name);
            columnsChanged |= columnGated;
            foreignKeysChanged |= foreignKeyGated;
            // A note is written only if something actually changed, so a column whose nulls were
            // already zero gets none.
            if (columnGated || foreignKeyGated)
            {
                notes.Add(
                    $"Column '{source.Name}' generates no NULLs: insert target '{copy.TargetTable}' copies it " +
                    $"into NOT NULL column '{copy.TargetColumn}'.");
            }
        }
        // Notes already on the table are dropped, so running the pass again adds no duplicate
        // diagnostics and, when nothing else changed, returns the table untouched.
        var freshNotes = notes.Distinct(StringComparer.Ordinal).Where(note => !table.Diagnostics.Contains(note, StringComparer.Ordinal)).ToList();
        if (!columnsChanged && !foreignKeysChanged && freshNotes.Count == 0)
        {
            return table;
        }
        // Unchanged lists keep the original instances rather than the working copies.
        return table with
        {
            Columns = columnsChanged ? columns : table.Columns,
            ForeignKeys = foreignKeysChanged ? foreignKeys : table.ForeignKeys,
            Diagnostics = [.. table.Diagnostics, .. freshNotes],
        };
    }

    /// <summary>
    /// Zeroes the column's NULL fraction. A copy into a NOT NULL column rejects NULL even when the
    /// source column is nullable. Returns false only when the fraction is already zero.
    /// </summary>
    private static bool SuppressColumnNulls(List<ColumnState> columns, int columnIndex)
    {
        var column = columns[columnIndex];
        if (column.NullFraction is 0)
        {
            return false;
        }
        columns[columnIndex] = column with { NullFraction = 0d };
        return true;
    }

    /// <summary>
    /// Zeroes the NULLs on every foreign key referencing the column, so a foreign key sharing a
    /// gated column does not resurface the suppressed NULLs.
    /// </summary>
    private static bool SuppressForeignKeyNulls(List<ForeignKeyState> foreignKeys, string column)
    {
        var suppressed = false;
        for (var index = 0; index < foreignKeys.Count; index++)
        {
            // Every foreign key over the column is zeroed, not just the first, since several keys
            // may share it.
            if (string.Equals(foreignKeys[index].Column, column, StringComparison.OrdinalIgnoreCase)
                && foreignKeys[index].NullFraction is not 0)
            {
                foreignKeys[index] = foreignKeys[index] with { NullFraction = 0d };
                suppressed = true;
            }
        }
        return suppressed;
    }

    /// <summary>
    /// The source column behind a mapped copy into a NOT NULL target column.
    /// </summary>
    private sealed record NotNullCopy(string SourceColumn, string TargetTable, string TargetColumn);
}
