using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Recovers the key correlation of a MERGE: the source table's ON-key columns draw from the target's, so that the
/// generated source rows meet target rows on the MERGE's own key. The target is the one workspace table among the
/// MERGE's column references (as <see cref="Generation.MergeArmProvenanceSource"/> resolves it), the source each other
/// workspace table an ON equality (or one of the routine's key-equality joins) pairs with the target's key columns.
/// </summary>
/// <remarks>
/// A MERGE with a NOT MATCHED arm needs source rows that meet no target row, so its correlation matches only part of
/// the rows; one with only MATCHED arms matches every row. Columns a table already draws through a correlation or a
/// composite foreign key are not claimed again, a key column of the source is never drawn, and an edge that would
/// close a load-order cycle is left out.
/// </remarks>
internal sealed class MergeKeyCorrelationMiner : ITableEnrichmentPass
{
    private const string MergeConstruct = "MERGE";
    private const string WhenPrefix = "MERGE_WHEN_";
    private const string WhenMatched = "MERGE_WHEN_MATCHED";

    /// <summary>The share of source rows that meet a target row when the MERGE also inserts unmatched rows.</summary>
    private const double PartialMatchFraction = 3.0 / 4.0;

    public IReadOnlyList<TestbedTableState> Enrich(TableEnrichmentInputs inputs)
    {
        var tables = inputs.Tables;
        var byName = TableIdentityIndex.ByObjectName(tables);
        var ordering = new CorrelationOrderGraph(tables);
        var mined = new Dictionary<string, List<MergeKeyCorrelationState>>(StringComparer.OrdinalIgnoreCase);

        // Sources are walked in object order so the claims, and the edges the ordering takes, are stable.
        var sources = inputs.BranchSources
            .Concat(inputs.ConstraintSources.OfType<ITestbedBranchSource>())
            .DistinctBy(source => source.Object, StringComparer.OrdinalIgnoreCase)
            .OrderBy(source => source.Object, StringComparer.Ordinal);
        foreach (var source in sources)
        {
            var joins = (source as ITestbedConstraintSource)?.Joins ?? [];
            var branches = source.Branches;
            for (var index = 0; index < branches.Count; index++)
            {
                if (!IsKind(branches[index], MergeConstruct)
                    || ResolveTarget(branches[index], byName) is not { } target)
                {
                    continue;
                }

                var partial = ArmsOf(branches, index).Any(arm => !IsKind(arm, WhenMatched));
                foreach (var candidate in Candidates(branches[index], target, joins, byName, partial))
                {
                    var child = byName[candidate.Child];
                    if (!Admits(child, target, candidate.Correlation, mined)
                        || ordering.ClosesCycle(child, target))
                    {
                        continue;
                    }

                    ordering.Order(child, target);
                    if (!mined.TryGetValue(child.Object, out var list))
                    {
                        mined[child.Object] = list = [];
                    }

                    list.Add(candidate.Correlation);
                }
            }
        }

        return [.. tables.Select(table => mined.TryGetValue(table.Object, out var added) && added.Count > 0
            ? table with { MergeKeyCorrelations = [.. table.MergeKeyCorrelations, .. added] }
            : table)];
    }

    /// <summary>The branches right after the MERGE that are its WHEN arms.</summary>
    private static IEnumerable<ProcedureBranchState> ArmsOf(IReadOnlyList<ProcedureBranchState> branches, int merge) =>
        branches.Skip(merge + 1).TakeWhile(branch => branch.ConstructKind.StartsWith(WhenPrefix, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// The MERGE's correlations, one per other table paired with the target's key: from the equalities of the ON
    /// condition's AND spine, else from the routine's joins onto the target.
    /// </summary>
    private static IEnumerable<(string Child, MergeKeyCorrelationState Correlation)> Candidates(
        ProcedureBranchState merge,
        TestbedTableState target,
        IReadOnlyList<ProcedureJoinState> joins,
        IReadOnlyDictionary<string, TestbedTableState> byName,
        bool partial)
    {
        var refs = new Dictionary<string, BranchColumnRefState>(StringComparer.OrdinalIgnoreCase);
        foreach (var column in merge.Columns)
        {
            refs.TryAdd($"{column.Table}.{column.Column}", column);
        }

        // (child table, child column, target column) for every pairing found.
        var pairs = new List<(TestbedTableState Child, string ChildColumn, string TargetColumn)>();
        foreach (var equality in Equalities(merge.Predicate))
        {
            if (Resolve(equality.Left, refs, byName) is not { } left || Resolve(equality.Right, refs, byName) is not { } right)
            {
                continue;
            }

            if (SameTable(left.Table, target) && !SameTable(right.Table, target))
            {
                pairs.Add((right.Table, right.Column, left.Column));
            }
            else if (SameTable(right.Table, target) && !SameTable(left.Table, target))
            {
                pairs.Add((left.Table, left.Column, right.Column));
            }
        }

        if (pairs.Count == 0)
        {
            foreach (var join in joins.Where(join => !join.IsAnti && join.LeftColumns.Count == join.RightColumns.Count))
            {
                if (!byName.TryGetValue(join.LeftTable, out var left) || !byName.TryGetValue(join.RightTable, out var right))
                {
                    continue;
                }

                var (other, otherColumns, targetColumns) = SameTable(left, target) && !SameTable(right, target)
                    ? (right, join.RightColumns, join.LeftColumns)
                    : SameTable(right, target) && !SameTable(left, target)
                        ? (left, join.LeftColumns, join.RightColumns)
                        : (null, [], []);
                if (other is null)
                {
                    continue;
                }

                for (var i = 0; i < otherColumns.Count; i++)
                {
                    pairs.Add((other, otherColumns[i], targetColumns[i]));
                }
            }
        }

        foreach (var group in pairs.GroupBy(pair => pair.Child.Object, StringComparer.OrdinalIgnoreCase)
                     .OrderBy(group => group.Key, StringComparer.Ordinal))
        {
            var distinct = group.DistinctBy(pair => pair.ChildColumn, StringComparer.OrdinalIgnoreCase).ToList();
            var parentColumns = distinct.Select(pair => pair.TargetColumn).ToList();
            yield return (group.Key, new MergeKeyCorrelationState
            {
                TargetTable = target.Object,
                ChildColumns = [.. distinct.Select(pair => pair.ChildColumn)],
                ParentColumns = parentColumns,
                // Matching a whole key fully only makes sense when nothing is inserted unmatched.
                MatchFraction = partial ? PartialMatchFraction : 1.0,
            });
        }
    }

    /// <summary>
    /// Whether the correlation can be drawn: every column resolves and can hold the target's values, no child column
    /// is a key or part of a composite foreign key, and none is claimed already.
    /// </summary>
    private static bool Admits(
        TestbedTableState child,
        TestbedTableState target,
        MergeKeyCorrelationState correlation,
        IReadOnlyDictionary<string, List<MergeKeyCorrelationState>> mined)
    {
        if (correlation.ChildColumns.Count == 0
            || child.MergeKeyCorrelations.Any(existing => string.Equals(existing.TargetTable, correlation.TargetTable, StringComparison.OrdinalIgnoreCase)))
        {
            return false;
        }

        var claimed = child.MergeKeyCorrelations
            .Concat(mined.GetValueOrDefault(child.Object) ?? [])
            .SelectMany(existing => existing.ChildColumns)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        return correlation.ChildColumns.Zip(correlation.ParentColumns).All(pair =>
            child.FindColumn(pair.First) is { } childColumn
            && target.FindColumn(pair.Second) is { } targetColumn
            && !claimed.Contains(childColumn.Name)
            && !child.IsKeyColumn(childColumn.Name)
            && !child.ForeignKeyGroups.Any(group => group.ChildColumns.Contains(childColumn.Name, StringComparer.OrdinalIgnoreCase))
            && BindingTypeCompatibility.CanHold(childColumn, targetColumn));
    }

    /// <summary>The one workspace table among the MERGE's qualified column references, or null.</summary>
    private static TestbedTableState? ResolveTarget(ProcedureBranchState merge, IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        var tables = merge.Columns
            .Where(column => !string.IsNullOrEmpty(column.Table) && !string.IsNullOrEmpty(column.Column))
            .Select(column => byName.TryGetValue(column.Table, out var table) ? table : null)
            .OfType<TestbedTableState>()
            .DistinctBy(table => table.Object, StringComparer.OrdinalIgnoreCase)
            .ToList();
        return tables.Count == 1 ? tables[0] : null;
    }

    /// <summary>The column-to-column equalities on the AND spine of an ON condition.</summary>
    private static IEnumerable<(string Left, string Right)> Equalities(ExprState? node)
    {
        if (node is null)
        {
            yield break;
        }

        if (node.Op == "and")
        {
            foreach (var equality in (node.Args ?? []).SelectMany(Equalities))
            {
                yield return equality;
            }

            yield break;
        }

        var view = ExprAtoms.View(node);
        if (view is { IsPlain: true, Columns.Count: 2, Values.Count: 0, Parameters.Count: 0 }
            && view.Operator is "=" or "==")
        {
            yield return (view.Columns[0], view.Columns[1]);
        }
    }

    /// <summary>A qualified column reference resolved to its workspace table and declared column name.</summary>
    private static (TestbedTableState Table, string Column)? Resolve(
        string reference,
        IReadOnlyDictionary<string, BranchColumnRefState> refs,
        IReadOnlyDictionary<string, TestbedTableState> byName)
    {
        string tableName;
        string columnName;
        if (refs.TryGetValue(reference, out var known))
        {
            tableName = known.Table;
            columnName = known.Column;
        }
        else
        {
            var parts = IdentifierNormalizer.SplitQualifiedName(reference);
            if (parts.Count < 2)
            {
                return null;
            }

            tableName = string.Join(".", parts.Take(parts.Count - 1));
            columnName = parts[^1];
        }

        return byName.TryGetValue(tableName, out var table) && table.FindColumn(columnName) is { } column
            ? (table, column.Name)
            : null;
    }

    private static bool SameTable(TestbedTableState table, TestbedTableState other) =>
        string.Equals(table.Object, other.Object, StringComparison.OrdinalIgnoreCase);

    private static bool IsKind(ProcedureBranchState branch, string kind) =>
        string.Equals(branch.ConstructKind, kind, StringComparison.OrdinalIgnoreCase);
}
