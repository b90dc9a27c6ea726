using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// RFC-02 sec. 5.5, headline pass: the native fuzzer extracts the Lookup/Merge-Join join
/// keys straight off the SSIS XML, so a statically provable disjointness between a join's
/// key columns is checkable ahead of time -- no runtime can paper over a key domain that
/// cannot overlap. Fires on REAL declared datatypes and REAL enum/range domains only; where
/// either key column's domain is unmodelled the edge is silently skipped (the profiler is
/// the backstop, per the trust model).
/// </summary>
internal static class LookupOverlapChecker
{
    /// <summary>
    /// Reports at most one issue per join edge: the loop over key pairs stops at the first computed
    /// key or provably disjoint pair. Sources that are not ETL constraint sources, anti joins,
    /// edges with no keys or mismatched key counts, and edges missing a table name yield nothing.
    /// </summary>
    internal static IReadOnlyList<OverlapIssue> Check(
        IReadOnlyList<TestbedConstraintSourceState> sources,
        IReadOnlyList<TestbedTableState> tables)
    {
        var issues = new List<OverlapIssue>();
        // Indexed by table object. The per-table column lookups below assume every resolved
        // endpoint's object has an entry here, which holds when both come from the same table
        // list.
        var columnIndex = TableColumnIndex.Build(tables).Columns;
        var resolver = new EtlEdgeTableResolver<TestbedTableState>(tables, table => table.Object);
        foreach (var source in sources)
        {
            if (!((ITestbedObjectState)source).IsEtlConstraintSource) continue;
            foreach (var edge in source.Joins)
            {
                // RFC-04 sec. 4.1: an ANTI join's output is the rows with NO match -- it is
                // empty exactly when BOTH sides are populated (the vacuity case), so it is
                // never a positive agreement claim. Reported disjointness would be harmless
                // (no issue/profile row is created for an empty driver), but it would be wrong.
                if (edge.IsAnti) continue;
                // Key pairs are matched by position, so unequal counts leave no pairing to judge.
                // A keyless edge has nothing to compare.
                if (edge.LeftColumns.Count == 0 || edge.LeftColumns.Count != edge.RightColumns.Count)
                {
                    continue;
                }
                // RFC-04 sec. 3 + 5.7: resolve BY BASE COLUMN PRESENCE, deterministically, with
                // UNRESOLVED as an explicit result -- never an arbitrary Dictionary pick. SSIS
                // qualifies each join column by the edge's TRUE endpoint (RFC-03 sec. 5.3), so
                // the qualified name routes the lookup directly.
                if (string.IsNullOrEmpty(edge.LeftTable) || string.IsNullOrEmpty(edge.RightTable))
                {
                    continue;
                }
                var resolvedLeft = resolver.Resolve(edge.LeftTable);
                var resolvedRight = resolver.Resolve(edge.RightTable);
                if (resolvedLeft is null || resolvedRight is null)
                {
                    // The issue keeps the raw endpoint names from the edge, since at least one
                    // side has no table object to report.
                    issues.Add(BuildUnresolvedEndpointIssue(
                        new OverlapEdge(source, edge.LeftTable, edge.LeftColumns, edge.RightTable, edge.RightColumns),
                        leftResolved: resolvedLeft is not null,
                        rightResolved: resolvedRight is not null));
                    continue;
                }
                var leftTableObject = resolvedLeft.Object;
                var rightTableObject = resolvedRight.Object;
                // Built from resolved objects rather than the edge's qualified names, so both
                // spellings of a table land on one column map.
                var leftColumns = columnIndex[leftTableObject];
                var rightColumns = columnIndex[rightTableObject];
                for (var index = 0; index < edge.LeftColumns.Count; index++)
                {
                    // RFC-04 sec. 4.2: a key declared as a computed expression on either side
                    // has no physical column to bind to, so the edge is reported and the
                    // declared-type bounds below are not consulted for it.
                    var leftComputed = ComputedKey(edge.LeftColumnDefinitions, edge.LeftColumns[index]);
                    var rightComputed = ComputedKey(edge.RightColumnDefinitions, edge.RightColumns[index]);
                    // When both sides are computed, the left definition is the one reported.
                    var computed = leftComputed ?? rightComputed;
                    if (computed is not null)
                    {
                        issues.Add(BuildComputedKeyIssue(
                            new OverlapEdge(source, leftTableObject, edge.LeftColumns, rightTableObject, edge.RightColumns),
                            computed,
                            computedOnLeft: leftComputed is not null));
                        // A computed key makes the whole edge unbindable, so the remaining pairs
                        // are not examined.
                        break;
                    }
                    // A key column missing from its table's declared columns has an unmodelled
                    // domain. That pair is skipped, but later pairs on the same edge can still
                    // prove disjointness.
                    if (!leftColumns.TryGetValue(edge.LeftColumns[index], out var leftColumn)
                        || !rightColumns.TryGetValue(edge.RightColumns[index], out var rightColumn))
                    {
                        continue;
                    }
                    if (ProvablyDisjoint(leftColumn, rightColumn))
                    {
                        issues.Add(BuildIssue(
                            new OverlapEdge(source, leftTableObject, edge.LeftColumns, rightTableObject, edge.RightColumns),
                            leftColumn.Type,
                            rightColumn.Type));
                        // A composite key matches only when every pair can be equal. One disjoint
                        // pair is enough to rule out any match.
                        break;
                    }
                }
            }
        }
        return issues;
    }

    /// <summary>
    /// True when the two declared key columns cannot possibly hold an equal value: their
    /// domains are DISJOINT. A type-category mismatch (int key vs date key) is the loudest
    /// form; ENUM value sets or INTEGER RANGES that provably do not intersect are the
    /// subtler form.
    /// </summary>
    private static bool ProvablyDisjoint(ColumnState left, ColumnState right)
    {
        // Any one of the three proofs is sufficient. Each of them returns false when its own
        // information is absent, so unknown domains never count as disjoint.
        return !TypeCategory.Compatible(left, right)
            || DisjointEnums(left, right)
            || DisjointIntegerRanges(left, right);
    }

    /// <summary>
    /// True when both columns declare an ENUM value set and the sets share no value
    /// (case-insensitive). An absent or EMPTY declared domain is opaque -- an empty
    /// list means UNKNOWN, never 'unconstrained': disjointness against it is unprovable.
    /// </summary>
    private static bool DisjointEnums(ColumnState left, ColumnState right)
    {
        var leftEnum = left.Enum;
        var rightEnum = right.Enum;
        if (leftEnum is not { Count: > 0 } || rightEnum is not { Count: > 0 })
        {
            return false;
        }
        // For example, {"A","b"} against {"B","c"} shares "b" once case is ignored, so the two
        // sets are not disjoint.
        var leftValues = new HashSet<string>(leftEnum, StringComparer.OrdinalIgnoreCase);
        return !rightEnum.Any(leftValues.Contains);
    }

    /// <summary>
    /// True when both columns declare an integer range and the ranges do not intersect:
    /// one side's upper bound lies below the other's lower bound. An absent range on
    /// either side is opaque, never disjoint.
    /// </summary>
    private static bool DisjointIntegerRanges(ColumnState left, ColumnState right)
    {
        if (left.IntegerRange is not (var leftMin, var leftMax) || right.IntegerRange is not (var rightMin, var rightMax))
        {
            return false;
        }
        // Bounds are inclusive. For example, [1,10] against [10,20] overlaps at 10, while [1,9]
        // against [10,20] is disjoint.
        return leftMax < rightMin || rightMax < leftMin;
    }

    private static OverlapIssue BuildIssue(OverlapEdge edge, string? leftType, string? rightType)
    {
        // Composite keys are written joined with '+', for example "ORDER_ID+LINE_NO". The same
        // text goes into both the issue id and the detail message.
        var leftColumns = string.Join("+", edge.LeftColumns);
        var rightColumns = string.Join("+", edge.RightColumns);
        return new OverlapIssue
        {
            Id = IssueId.Compose(IdPrefix, "lookup_no_overlap", edge.Source.Object, edge.LeftTable, leftColumns, edge.RightTable, rightColumns),
            Kind = "lookup_no_overlap",
            Object = edge.Source.Object,
            LeftTable = edge.LeftTable,
            LeftColumns = edge.LeftColumns,
            RightTable = edge.RightTable,
            RightColumns = edge.RightColumns,
            LeftType = leftType,
            RightType = rightType,
            Detail = $"Lookup/Merge-Join key {edge.LeftTable}.{leftColumns} = {edge.RightTable}.{rightColumns} in '{edge.Source.Object}' has key domains that provably cannot overlap."
        };
    }

    /// <summary>
    /// RFC-03 sec. 5.1(c) / RFC-04 sec. 5.4: a lookup-type edge endpoint that resolves to
    /// no mined table (unmined, ambiguous, or simply not mined here) is an explicit
    /// UNRESOLVED state, and the edge's key overlap is unjudgeable, so the edge is
    /// reported, never silently skipped.
    /// </summary>
    private static OverlapIssue BuildUnresolvedEndpointIssue(OverlapEdge edge, bool leftResolved, bool rightResolved)
    {
        // When both sides are unresolved, the message names both tables.
        var unresolved = leftResolved
            ? $"'{edge.RightTable}' does not resolve"
            : rightResolved
                ? $"'{edge.LeftTable}' does not resolve"
                : $"neither '{edge.LeftTable}' nor '{edge.RightTable}' resolves";
        var leftColumns = string.Join("+", edge.LeftColumns);
        var rightColumns = string.Join("+", edge.RightColumns);
        return new OverlapIssue
        {
            Id = IssueId.Compose(IdPrefix, "lookup_endpoint_unresolved", edge.Source.Object, edge.LeftTable, leftColumns, edge.RightTable, rightColumns),
            Kind = "lookup_endpoint_unresolved",
            Object = edge.Source.Object,
            LeftTable = edge.LeftTable,
            LeftColumns = edge.LeftColumns,
            RightTable = edge.RightTable,
            RightColumns = edge.RightColumns,
            Detail = $"Lookup/Merge-Join edge {edge.LeftTable} = {edge.RightTable} in '{edge.Source.Object}': {unresolved} to a mined table (unmined or ambiguous), so its key overlap is unprovable."
        };
    }

    /// <summary>
    /// The definition from the endpoint's own definition list (RFC-03 sec. 5.1(d)) whose
    /// name matches this column, when that binding declares the column as a computed
    /// expression.
    /// </summary>
    private static ProcedureColumnDefinitionState? ComputedKey(
        IReadOnlyList<ProcedureColumnDefinitionState>? definitions,
        string column)
    {
        if (definitions is null)
        {
            return null;
        }
        foreach (var definition in definitions)
        {
            // The column name is matched ignoring case, but the kind must be exactly "expression".
            if (string.Equals(definition.Name, column, StringComparison.OrdinalIgnoreCase)
                && string.Equals(definition.Kind, "expression", StringComparison.Ordinal))
            {
                return definition;
            }
        }
        return null;
    }

    private static OverlapIssue BuildComputedKeyIssue(OverlapEdge edge, ProcedureColumnDefinitionState computed, bool computedOnLeft)
    {
        // The message names the side the computed key would have to bind to, which is the side
        // that is not computed.
        var otherSide = computedOnLeft
            ? $"{edge.RightTable}.{string.Join("+", edge.RightColumns)}"
            : $"{edge.LeftTable}.{string.Join("+", edge.LeftColumns)}";
        var leftColumns = string.Join("+", edge.LeftColumns);
        var rightColumns = string.Join("+", edge.RightColumns);
        return new OverlapIssue
        {
            Id = IssueId.Compose(IdPrefix, "computed_key_unbindable", edge.Source.Object, edge.LeftTable, leftColumns, edge.RightTable, rightColumns),
            Kind = "computed_key_unbindable",
            Object = edge.Source.Object,
            LeftTable = edge.LeftTable,
            LeftColumns = edge.LeftColumns,
            RightTable = edge.RightTable,
            RightColumns = edge.RightColumns,
            Expression = computed.Expression,
            Detail = $"Lookup/Merge-Join key column '{computed.Name}' in '{edge.Source.Object}' is a computed expression with no physical column behind it, so it cannot bind to {otherSide}. Expression: {computed.Expression}"
        };
    }

    private const string IdPrefix = "overlap";

    private sealed record OverlapEdge(
        TestbedConstraintSourceState Source,
        string LeftTable,
        IReadOnlyList<string> LeftColumns,
        string RightTable,
        IReadOnlyList<string> RightColumns);
}
