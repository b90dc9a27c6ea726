/*
 * Scans each table of the pool for child/parent key pairs whose type families clash. Each table is
 * checked in input order against four sources: single-column foreign keys, multi-column foreign
 * key groups, merge key correlations, and its own enum and must_include values. Parent tables and
 * their columns are looked up through indexes built once from the whole pool. Each clash becomes
 * one TypeConflictIssue whose Id is composed from a shared prefix, the kind, the child object and
 * the child column names.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>Review gate (Bible §4): the FK binding contract guarantees a generated child value is
/// EXISTING after declaration mapping — so a child key column and its parent key column must be
/// type-COMPATIBLE, or a generator is forced to write one type into another column.
/// Three reasoned signals: a declared parent in the same schema (fk_type_mismatch /
/// inferred_fk_type_mismatch), a key correlation
/// (binding_type_mismatch — generate skips the binding, so an incompatible one still falsifies), and
/// inferred enrichment rules that do not fit their own column. Unknown type families contradict
/// nothing (empty-default).</summary>
internal static class TypeConflictChecker
{
    /// <summary>
    /// Shared first part of every issue Id built here, placed ahead of the kind and the child
    /// object.
    /// </summary>
    private const string IdPrefix = "type_conflict";

    /// <summary>Produces this run's type conflicts from the full bootstrapped table pool.</summary>
    internal static IReadOnlyList<TypeConflictIssue> Check(IReadOnlyList<TestbedTableState> tables)
    {
        // Built once for the whole pool, so a child can reach a parent from any table in the list;
        // byName resolves the parent table and columnIndex, keyed by table name, resolves its
        // columns.
        var (byName, columnIndex) = TableColumnIndex.Build(tables);
        var issues = new List<TypeConflictIssue>();
        // Issues come out grouped by table, and within a table in the order single FKs, FK groups,
        // correlations, then enrichment rules.
        foreach (var child in tables)
        {
            var childCols = OwnColumnIndex(child);
            issues.AddRange(SingleColumnFkConflicts(child, childCols, byName, columnIndex));
            issues.AddRange(GroupFkConflicts(child, childCols, byName, columnIndex));
            issues.AddRange(CorrelationConflicts(child, byName));
            issues.AddRange(EnrichmentConflicts(child));
        }

        return issues;
    }

    private static Dictionary<string, ColumnState> OwnColumnIndex(TestbedTableState child)
    {
        var cols = new Dictionary<string, ColumnState>(System.StringComparer.OrdinalIgnoreCase);
        foreach (var col in child.Columns)
        {
            // Lookup ignores case, and TryAdd keeps the first of any duplicate names instead of
            // throwing.
            cols.TryAdd(col.Name, col);
        }

        return cols;
    }

    private static IEnumerable<TypeConflictIssue> SingleColumnFkConflicts(TestbedTableState child,
        Dictionary<string, ColumnState> childCols, Dictionary<string, TestbedTableState> byName,
        Dictionary<string, Dictionary<string, ColumnState>> columnIndex)
    {
        foreach (var fk in child.ForeignKeys)
        {
            // A key is skipped when its parent table or either column cannot be resolved, or when
            // the families are compatible; short-circuiting means the columnIndex indexer runs
            // only after byName found the parent. Example: an integer child against a number
            // parent both map to number and pass, and unknown against date passes too.
            if (!byName.TryGetValue(fk.ParentTable, out var parent) || !childCols.TryGetValue(fk.Column, out var child_)
                || !columnIndex[fk.ParentTable].TryGetValue(fk.ReferencedColumn, out var parentCol)
                || TypeCategory.Compatible(child_, parentCol))
            {
                continue;
            }

            // A FK with no Confidence is reported as fk_type_mismatch; one carrying a Confidence
            // value becomes inferred_fk_type_mismatch.
            var kind = fk.Confidence is null ? "fk_type_mismatch" : "inferred_fk_type_mismatch";
            yield return FkMismatch(kind, child, new[] { fk.Column }, parent.Object, new[] { parentCol.Name },
                child_.Type, parentCol.Type);
        }
    }

    private static IEnumerable<TypeConflictIssue> GroupFkConflicts(TestbedTableState child,
        Dictionary<string, ColumnState> childCols, Dictionary<string, TestbedTableState> byName,
        Dictionary<string, Dictionary<string, ColumnState>> columnIndex)
    {
        foreach (var group in child.ForeignKeyGroups)
        {
            // Child and parent columns pair by position, so a group with unequal counts has no
            // pairing to check and is skipped.
            if (!byName.TryGetValue(group.ParentTable, out var parent) || group.ChildColumns.Count != group.ParentColumns.Count)
            {
                continue;
            }

            var mismatch = FirstGroupMismatch(group, childCols, columnIndex[group.ParentTable]);
            // A null result means every resolvable pair was compatible; otherwise the first
            // clashing pair supplies the reported types.
            if (mismatch is not var (child_, parentCol))
            {
                continue;
            }

            // The issue names all group columns while the types come from one pair: for A+B -> X+Y
            // where only B (string) clashes with Y (date), Detail reads A+B -> X+Y with B's and
            // Y's types.
            yield return FkMismatch("fk_type_mismatch", child, group.ChildColumns, parent.Object,
                group.ParentColumns, child_.Type, parentCol.Type);
        }
    }

    private static (ColumnState Child, ColumnState Parent)? FirstGroupMismatch(ForeignKeyGroupState group,
        Dictionary<string, ColumnState> childCols, Dictionary<string, ColumnState> parentCols)
    {
        // Pairs with a column missing on either side are skipped rather than counted as clashes,
        // and the loop returns at the first incompatible pair, so later clashes in the same group
        // go unreported.
        for (var i = 0; i < group.ChildColumns.Count; i++)
        {
            if (childCols.TryGetValue(group.ChildColumns[i], out var child)
                && parentCols.TryGetValue(group.ParentColumns[i], out var parent)
                && !TypeCategory.Compatible(child, parent))
            {
                return (child, parent);
            }
        }

        return null;
    }

    private static IEnumerable<TypeConflictIssue> CorrelationConflicts(TestbedTableState child,
        Dictionary<string, TestbedTableState> byName)
    {
        foreach (var corr in child.MergeKeyCorrelations)
        {
            // Correlations whose target table is not in the pool are ignored.
            if (!byName.TryGetValue(corr.TargetTable, out var parent))
            {
                continue;
            }

            // The comparison itself is left to BindingTypeCompatibility.FirstMismatch; a non-null
            // result becomes a binding_type_mismatch issue.
            var mismatch = BindingTypeCompatibility.FirstMismatch(child, corr.ChildColumns, parent, corr.ParentColumns);
            if (mismatch is not var (child_, parentCol))
            {
                continue;
            }

            yield return BindingMismatch(child, corr, parent.Object, child_.Type, parentCol.Type);
        }
    }

    private static IEnumerable<TypeConflictIssue> EnrichmentConflicts(TestbedTableState child)
    {
        foreach (var col in child.Columns)
        {
            // Enum values are checked only when the enum was inferred, while must_include values
            // are checked whatever their origin, so one column can yield two issues. ValueFits
            // passes anything for string and unknown families, so only number, date and boolean
            // columns can fail, for example a date column whose values include 'not-a-date'.
            if (col.EnumInferred && col.Enum is { Count: > 0 } && System.Linq.Enumerable.Any(col.Enum, v => !TypeCategory.ValueFits(col, v)))
            {
                yield return EnrichmentMismatch(child, col, "enum", "inferred enum value");
            }

            if (col.MustInclude is { Count: > 0 } && System.Linq.Enumerable.Any(col.MustInclude, v => !TypeCategory.ValueFits(col, v)))
            {
                yield return EnrichmentMismatch(child, col, "must_include", "must_include value");
            }
        }
    }

    /// <summary>
    /// Shared builder for both FK kinds; column lists are joined with '+' in the Id and Detail, so
    /// ['A','B'] appears as A+B.
    /// </summary>
    private static TypeConflictIssue FkMismatch(string kind, TestbedTableState child, IReadOnlyList<string> childCols,
        string parent, IReadOnlyList<string> parentCols, string left, string right) => new()
    {
        Id = IssueId.Compose(IdPrefix, kind, child.Object, string.Join("+", childCols)),
        Kind = kind,
        ChildObject = child.Object,
        ChildColumns = childCols,
        ParentTable = parent,
        ParentColumns = parentCols,
        LeftType = left,
        RightType = right,
        Detail = $"FK {child.Object}.{string.Join("+", childCols)} -> {parent}.{string.Join("+", parentCols)} child type '{left}' is "
                 + $"category-incompatible with parent key type '{right}'."
    };

    /// <summary>
    /// Uses the correlation's own column lists, and Detail notes that generate skips the binding.
    /// </summary>
    private static TypeConflictIssue BindingMismatch(TestbedTableState child, MergeKeyCorrelationState correlation,
        string parent, string left, string right) => new()
    {
        Id = IssueId.Compose(IdPrefix, "binding_type_mismatch", child.Object, string.Join("+", correlation.ChildColumns)),
        Kind = "binding_type_mismatch",
        ChildObject = child.Object,
        ChildColumns = correlation.ChildColumns,
        ParentTable = parent,
        ParentColumns = correlation.ParentColumns,
        LeftType = left,
        RightType = right,
        Detail = $"Key correlation {child.Object}.{string.Join("+", correlation.ChildColumns)} (type '{left}') cannot hold the values of "
                 + $"{parent}.{string.Join("+", correlation.ParentColumns)} (type '{right}'); generate skips the binding."
    };

    /// <summary>
    /// An enrichment issue has no parent side, so ParentTable, ParentColumns and RightType stay
    /// null; source goes into the Id so enum and must_include issues on one column get different
    /// Ids.
    /// </summary>
    private static TypeConflictIssue EnrichmentMismatch(TestbedTableState child, ColumnState col, string source, string label) => new()
    {
        Id = IssueId.Compose(IdPrefix, "enrichment_type_mismatch", child.Object, col.Name, source),
        Kind = "enrichment_type_mismatch",
        ChildObject = child.Object,
        ChildColumns = new[] { col.Name },
        ParentTable = null,
        ParentColumns = null,
        LeftType = col.Type,
        RightType = null,
        Detail = $"{child.Object}.{col.Name}: a {label} does not fit column type '{col.Type}'."
    };
}
