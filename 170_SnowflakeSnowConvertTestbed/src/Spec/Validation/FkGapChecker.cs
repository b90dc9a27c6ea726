using Snowflake.SnowConvert.Testbed.Spec.Enrichment;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Review gate for declared foreign keys the generator cannot honour as declared: a parent table the workspace does
/// not hold (or holds only under another spelling), a referenced column the parent lacks, a parent with no key or a
/// reference onto a non-key column, a composite key whose arity does not match, and a foreign-key cycle (blocking
/// when every edge of the cycle is NOT NULL, so no row can be inserted first).
/// </summary>
internal static class FkGapChecker
{
    private const string IdPrefix = "fk_gap";

    /// <summary>Produces this run's foreign-key gaps over the full table pool, child table by child table.</summary>
    internal static IReadOnlyList<FkGapIssue> Check(IReadOnlyList<TestbedTableState> tables)
    {
        var (byName, _) = TableColumnIndex.Build(tables);
        var issues = new List<FkGapIssue>();
        foreach (var child in tables)
        {
            var grouped = new HashSet<string>(
                child.ForeignKeyGroups.SelectMany(group => group.ChildColumns), StringComparer.OrdinalIgnoreCase);
            foreach (var group in child.ForeignKeyGroups)
            {
                issues.AddRange(Gaps(child, group.ChildColumns, group.ParentTable, group.ParentColumns, tables, byName));
            }

            // A single-column key that a composite group already covers is checked with the group.
            foreach (var foreignKey in child.ForeignKeys.Where(fk => !grouped.Contains(fk.Column)))
            {
                issues.AddRange(Gaps(child, [foreignKey.Column], foreignKey.ParentTable, [foreignKey.ReferencedColumn], tables, byName));
            }
        }

        issues.AddRange(CycleGaps(tables, byName));
        return issues;
    }

    private static IEnumerable<FkGapIssue> Gaps(
        TestbedTableState child,
        IReadOnlyList<string> childColumns,
        string parentName,
        IReadOnlyList<string> parentColumns,
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        var edge = $"{child.Object}.{string.Join("+", childColumns)} -> {parentName}.{string.Join("+", parentColumns)}";
        if (string.IsNullOrEmpty(parentName))
        {
            yield return Issue(ValidationKinds.MissingParentTable, child, childColumns, parentName, parentColumns,
                $"FK {edge} names no parent table.");
            yield break;
        }

        if (!byName.TryGetValue(parentName, out var parent))
        {
            var candidates = tables
                .Where(table => TestbedObjectName.Matches(parentName, table.Object))
                .Select(table => "'" + table.Object + "'")
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            yield return candidates.Count > 0
                ? Issue(ValidationKinds.UnresolvedParentReference, child, childColumns, parentName, parentColumns,
                    $"FK {edge}: no table in state is named '{parentName}'; {string.Join(", ", candidates)} match it once "
                    + "qualification and quoting are set aside.")
                : Issue(ValidationKinds.MissingParentTable, child, childColumns, parentName, parentColumns,
                    $"FK {edge}: the parent table '{parentName}' is not in the mined workspace.");
            yield break;
        }

        if (childColumns.Count != parentColumns.Count
            || (parentColumns.Count > 1 && parent.PrimaryKey.Count > 0 && parent.PrimaryKey.Count != parentColumns.Count
                && !IsUniqueKey(parent, parentColumns)))
        {
            yield return Issue(ValidationKinds.FkArityMismatch, child, childColumns, parent.Object, parentColumns,
                $"FK {edge} pairs {childColumns.Count} child column(s) with {parentColumns.Count} parent column(s), and "
                + $"the parent key of '{parent.Object}' has {parent.PrimaryKey.Count}.");
            yield break;
        }

        var missing = parentColumns.FirstOrDefault(column => parent.FindColumn(column) is null);
        if (missing is not null)
        {
            yield return Issue(ValidationKinds.MissingParentColumn, child, childColumns, parent.Object, parentColumns,
                $"FK {edge}: '{parent.Object}' has no column '{missing}'.");
            yield break;
        }

        if (!HasKey(parent))
        {
            yield return Issue(ValidationKinds.ParentMissingKey, child, childColumns, parent.Object, parentColumns,
                $"FK {edge}: '{parent.Object}' declares no primary or unique key.");
            yield break;
        }

        if (!IsUniqueKey(parent, parentColumns))
        {
            yield return Issue(ValidationKinds.FkReferencesNonKey, child, childColumns, parent.Object, parentColumns,
                $"FK {edge}: ({string.Join(", ", parentColumns)}) is not a primary or unique key of '{parent.Object}'.");
        }
    }

    /// <summary>One issue per edge of the declared foreign-key cycle, if there is one.</summary>
    private static IEnumerable<FkGapIssue> CycleGaps(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        if (FkCycleDetector.FindCycle(tables) is not { Count: > 1 } cycle)
        {
            yield break;
        }

        var edges = new List<(TestbedTableState Child, IReadOnlyList<string> Columns, string Parent, IReadOnlyList<string> ParentColumns, bool NotNull)>();
        for (var index = 0; index + 1 < cycle.Count; index++)
        {
            if (!byName.TryGetValue(cycle[index], out var child))
            {
                yield break;
            }

            var parentName = cycle[index + 1];
            var (columns, parentColumns) = EdgeColumns(child, parentName);
            var notNull = columns.Count > 0 && columns.All(column => child.FindColumn(column) is { Nullable: false });
            edges.Add((child, columns, parentName, parentColumns, notNull));
        }

        // A cycle can be inserted in order only when one of its edges may start out NULL.
        var blocking = edges.All(edge => edge.NotNull);
        var walk = string.Join(" -> ", cycle.Select(name => "'" + name + "'"));
        foreach (var edge in edges)
        {
            yield return Issue(
                blocking ? ValidationKinds.FkCycleNotNull : ValidationKinds.FkCycle,
                edge.Child, edge.Columns, edge.Parent, edge.ParentColumns,
                blocking
                    ? $"FK cycle {walk}: every edge is NOT NULL, so no table of it can be inserted first."
                    : $"FK cycle {walk}: generation inserts one edge NULL first.");
        }
    }

    /// <summary>The child columns of the child's foreign key onto the parent, and the parent columns they reference.</summary>
    private static (IReadOnlyList<string> Columns, IReadOnlyList<string> ParentColumns) EdgeColumns(TestbedTableState child, string parent)
    {
        if (child.ForeignKeyGroups.FirstOrDefault(group => string.Equals(group.ParentTable, parent, StringComparison.OrdinalIgnoreCase)) is { } group)
        {
            return (group.ChildColumns, group.ParentColumns);
        }

        var keys = child.ForeignKeys.Where(fk => string.Equals(fk.ParentTable, parent, StringComparison.OrdinalIgnoreCase)).ToList();
        return ([.. keys.Select(fk => fk.Column)], [.. keys.Select(fk => fk.ReferencedColumn)]);
    }

    private static bool HasKey(TestbedTableState table) =>
        table.PrimaryKey.Count > 0
        || table.Columns.Any(column => column.Unique || column.InferredUnique)
        || table.Indexes.Any(index => index.IsUnique);

    /// <summary>Whether the columns are the whole primary key, a unique column, or the columns of a unique index.</summary>
    private static bool IsUniqueKey(TestbedTableState table, IReadOnlyList<string> columns) =>
        table.IsWholePrimaryKey(columns)
        || (columns.Count == 1 && table.IsKeyColumn(columns[0]))
        || table.Indexes.Any(index => index.IsUnique
                                      && index.Columns.Count == columns.Count
                                      && index.Columns.All(column => columns.Contains(column, StringComparer.OrdinalIgnoreCase)));

    private static FkGapIssue Issue(
        string kind,
        TestbedTableState child,
        IReadOnlyList<string> childColumns,
        string parentTable,
        IReadOnlyList<string> parentColumns,
        string detail) => new()
    {
        Id = IssueId.Compose(IdPrefix, kind, child.Object, string.Join("+", childColumns)),
        ChildObject = child.Object,
        ChildColumns = childColumns,
        ParentTable = parentTable ?? string.Empty,
        ParentColumns = parentColumns,
        Kind = kind,
        Detail = detail,
    };
}
