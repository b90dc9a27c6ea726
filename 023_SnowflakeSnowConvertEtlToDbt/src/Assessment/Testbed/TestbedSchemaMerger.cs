using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;

/// <summary>
/// Collapses every move of a schema one job file left behind into a single table whose columns
/// union those moves' intent by name: a column no move captured still reaches dbt, the narrowest
/// captured width survives, and a column the moves disagree on is settled by origin, then key
/// and nullability.
/// </summary>
public sealed class TestbedSchemaMerger
{
    /// <summary>
    /// The merged table and the origin its highest-priority move carries, the base an
    /// agreed-remote schema builds on and the provenance a testbed answer was read at.
    /// </summary>
    internal (TestbedTable Table, TestbedSchemaOrigin Origin) Merge(IReadOnlyList<TestbedSchemaEvidence> evidence)
    {
        // Throws on an empty list, since First needs at least one move; the store only creates a
        // list when it adds to it. Ties on origin go to the move with more columns, then to the
        // ordinally lowest signature, so the base does not depend on the order the moves were
        // added.
        var baseMove = evidence
            .OrderByDescending(candidate => candidate.Origin)
            .ThenByDescending(candidate => candidate.Table.Columns.Count())
            .ThenBy(candidate => ColumnSignature(candidate.Table), StringComparer.Ordinal)
            .First();
        // A single move is returned as captured, without the column dedupe the merge below
        // applies.
        if (evidence.Count == 1)
        {
            return (baseMove.Table, baseMove.Origin);
        }

        // Names are matched without case, so "Id" and "ID" from two moves count as one column and
        // the ranking decides which copy wins.
        var chosenByName = new Dictionary<string, (TestbedColumn Column, TestbedSchemaOrigin Origin)>(StringComparer.OrdinalIgnoreCase);
        foreach (var move in evidence)
        {
            foreach (var column in move.Table.Columns)
            {
                // The first move to name a column seeds it; a later move replaces it only if it
                // strictly outranks, so a full tie keeps the earlier copy.
                if (!chosenByName.TryGetValue(column.Name, out var current) || Outranks(column, move.Origin, current.Column, current.Origin))
                {
                    chosenByName[column.Name] = (column, move.Origin);
                }
            }
        }

        var columns = new List<TestbedColumn>();
        var placed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        // The base move's column order is kept; a name repeated within it is placed only once.
        foreach (var column in baseMove.Table.Columns)
        {
            if (placed.Add(column.Name))
            {
                columns.Add(chosenByName[column.Name].Column);
            }
        }

        // Columns the base never captured follow in case-insensitive order, ties broken ordinally,
        // so the output order is stable across runs.
        columns.AddRange(chosenByName
            .Where(entry => !placed.Contains(entry.Key))
            .OrderBy(entry => entry.Key, StringComparer.OrdinalIgnoreCase)
            .ThenBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(entry => entry.Value.Column));

        return (
            baseMove.Table with
            {
                Columns = columns,
                FlatFile = MergeFlatFiles(baseMove.Table.FlatFile, evidence),
            },
            baseMove.Origin);
    }

    /// <summary>
    /// One flat-file layout out of the moves' captures: the columns union the same way, every
    /// shared column keeps the narrowest write any move captured, and the sink name agrees only
    /// when every move names the same place.
    /// </summary>
    internal static TestbedFlatFileLayout? MergeFlatFiles(
        TestbedFlatFileLayout? primaryLayout,
        IReadOnlyList<TestbedSchemaEvidence> evidence)
    {
        var copies = evidence
            .Select(candidate => candidate.Table.FlatFile)
            .OfType<TestbedFlatFileLayout>()
            .ToList();
        var baseLayout = primaryLayout ?? copies.FirstOrDefault();
        // With fewer than two captured layouts there is nothing to fold, and a missing primary
        // layout falls back to the first one captured.
        if (baseLayout is null || copies.Count < 2)
        {
            return baseLayout;
        }

        var copiesByName = copies
            .SelectMany(layout => layout.Columns)
            .GroupBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.ToList(), StringComparer.OrdinalIgnoreCase);
        var leadNames = new HashSet<string>(baseLayout.Columns.Select(column => column.Name), StringComparer.OrdinalIgnoreCase);
        // Only the first copy of each added column is taken as its shape; Folded then overwrites
        // its width and sink fields from every copy.
        var addedColumns = copiesByName
            .Where(entry => !leadNames.Contains(entry.Key))
            .OrderBy(entry => entry.Key, StringComparer.OrdinalIgnoreCase)
            .ThenBy(entry => entry.Key, StringComparer.Ordinal)
            .Select(entry => entry.Value[0]);
        var columns = baseLayout.Columns.Concat(addedColumns)
            .Select(column => Folded(column, copiesByName[column.Name]))
            .ToList();
        return baseLayout with { Columns = columns };
    }

    private static TestbedFlatFileColumn Folded(TestbedFlatFileColumn column, IReadOnlyList<TestbedFlatFileColumn> copies)
    {
        // Width takes the minimum across copies, e.g. 40, 25 and 30 give 25; sink table and column
        // survive only when every copy agrees.
        return column with
        {
            SinkWidth = copies.Min(copy => copy.SinkWidth),
            SinkTable = Agreed(copies.Select(copy => copy.SinkTable)),
            SinkColumn = Agreed(copies.Select(copy => copy.SinkColumn)),
        };
    }

    /// <summary>
    /// The value every copy agrees on, compared without case; null when the copies differ,
    /// a copy without a value counting as a differing one.
    /// </summary>
    internal static string? Agreed(IEnumerable<string?> values)
    {
        // A null counts as its own distinct value, so one null among named copies gives two
        // entries and the result is null.
        var distinct = values.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
        return distinct.Count == 1 ? distinct[0] : null;
    }

    /// <summary>
    /// A move's answer over one already taken. A higher origin wins outright; within the same
    /// origin a primary key wins, then a non-nullable column, then the lower ordinal signature.
    /// </summary>
    private static bool Outranks(TestbedColumn candidate, TestbedSchemaOrigin candidateOrigin, TestbedColumn current, TestbedSchemaOrigin currentOrigin)
    {
        if (candidateOrigin != currentOrigin)
        {
            return candidateOrigin > currentOrigin;
        }

        if (candidate.PrimaryKey != current.PrimaryKey)
        {
            return candidate.PrimaryKey;
        }

        if (candidate.Nullable != current.Nullable)
        {
            return !candidate.Nullable;
        }

        // The last tie-break compares ToString output ordinally, so a full tie still resolves the
        // same way on every run.
        return string.CompareOrdinal(ColumnKey(candidate), ColumnKey(current)) < 0;
    }

    /// <summary>
    /// Falls back to an empty key so a null ToString cannot throw in the ordinal comparison.
    /// </summary>
    private static string ColumnKey(TestbedColumn column) => column.ToString() ?? string.Empty;

    private static string ColumnSignature(TestbedTable table)
    {
        return string.Join(",", table.Columns.Select(ColumnKey));
    }
}
