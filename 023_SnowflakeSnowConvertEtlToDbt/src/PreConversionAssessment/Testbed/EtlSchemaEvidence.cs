using System;
using System.Collections;
using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// The ETL adapter's schema-evidence channel: it collects table columns grouped by table
/// and origin, and contributes them to the assessment-scoped store unless the table
/// already has DDL evidence. Tables created from relationship endpoints name their key
/// columns and borrow a partner's type where their own is unknown.
/// </summary>
public sealed class EtlSchemaEvidence
{
    private const string TableObjectType = "TABLE";

    private readonly ITestbedSchemaStore? store;
    /// <summary>
    /// The store, path lookup and DDL check may be null at construction, but Flush dereferences all
    /// three whenever anything has been collected.
    /// </summary>
    private readonly Func<string, string?>? pathOf;
    private readonly Func<string, bool>? hasDdl;
    private readonly IEtlMiningContext context;

    // Endpoint evidence is grouped by table and deduplicated by column key. Producing one
    // TestbedTable per endpoint would make an otherwise corpus-sized evidence file grow
    // quadratically with the number of relationship keys; the store remains merge-only.
    private readonly Dictionary<
        (string Table, TestbedSchemaOrigin Origin), List<TestbedColumn>> collected = new();

    internal EtlSchemaEvidence(ITestbedSchemaStore? store, Func<string, string?>? pathOf,
        Func<string, bool>? hasDdl, IEtlMiningContext context)
    {
        this.store = store;
        this.pathOf = pathOf;
        this.hasDdl = hasDdl;
        this.context = context;
    }

    /// <summary>Builds a read-context column from its declared source type.</summary>
    internal TestbedColumn Column(
        string name, string? dataType, int? precision, int? scale) =>
        EtlTestbedColumns.FromReadColumn(name, dataType, precision, scale, context);

    /// <summary>
    /// Registers one column for <paramref name="table"/>; blank table or column names are
    /// ignored and a column name already present in the same origin group is not added again.
    /// </summary>
    internal void Add(string table, TestbedColumn column, TestbedSchemaOrigin origin)
    {
        if (string.IsNullOrWhiteSpace(table) || string.IsNullOrWhiteSpace(column.Name))
        {
            return;
        }

        // Grouping by table and origin keeps a Referenced group apart from other origins of the
        // same table, so they are merged as separate tables.
        var key = (table, origin);
        if (!collected.TryGetValue(key, out var columns))
        {
            columns = [];
            collected[key] = columns;
        }

        // Column names are compared case-insensitively, so "ID" and "id" count as one; the first
        // column added keeps its type.
        if (!columns.Any(existing => string.Equals(existing.Name, column.Name, StringComparison.OrdinalIgnoreCase)))
        {
            columns.Add(column);
        }
    }

    /// <summary>Contributes key columns from native relationship records.</summary>
    internal void AddEndpoints(IEnumerable<EtlJoinEdgeEmitter.EmittedEdge> edges)
    {
        foreach (var (record, leftKeys, rightKeys) in edges)
        {
            AddSide(record.LeftTable, leftKeys, rightKeys);
            AddSide(record.RightTable, rightKeys, leftKeys);
        }
    }

    /// <summary>Referenced-origin evidence from already-materialized relationship records.
    /// Each side uses its own resolved type and falls back to its partner key's type.</summary>
    internal void AddEndpoints(IEnumerable<JoinEdgeRecord> edges,
        Func<string, string, (string Type, int? Precision, int? Scale)?> typeOf)
    {
        foreach (var record in edges)
        {
            // Keys are paired by position; surplus columns on the longer side are ignored, for
            // example 3 left and 2 right columns give 2 pairs.
            for (var position = 0; position < Math.Min(
                record.LeftColumns.Count, record.RightColumns.Count); position++)
            {
                var left = record.LeftTable is not null
                    ? typeOf(record.LeftTable, record.LeftColumns[position])
                    : null;
                var right = record.RightTable is not null
                    ? typeOf(record.RightTable, record.RightColumns[position])
                    : null;
                // The left side prefers its own type and the right side prefers its own; when a
                // side has none it takes the partner's type, and when neither has one the type is
                // null.
                var partner = left ?? right;
                // A null table name reaches Add and is dropped there by the blank-name check.
                Add(record.LeftTable!, Column(record.LeftColumns[position],
                    partner?.Type, partner?.Precision, partner?.Scale),
                    TestbedSchemaOrigin.Referenced);
                Add(record.RightTable!, Column(record.RightColumns[position],
                    (right ?? left)?.Type,
                    (right ?? left)?.Precision, (right ?? left)?.Scale),
                    TestbedSchemaOrigin.Referenced);
            }
        }
    }

    /// <summary>
    /// Emits every accumulated table into evidence exactly once. Tables that already have
    /// DDL evidence are skipped; groups of the same table with different origins remain
    /// separate so neither can replace the other.
    /// </summary>
    internal void Flush()
    {
        foreach (var ((table, origin), columns) in collected)
        {
            // A table with DDL evidence is skipped for every origin, because DDL evidence takes
            // precedence over endpoint evidence.
            if (hasDdl!(table))
            {
                continue;
            }

            // ToList copies the columns so that the Clear below cannot empty a table that has
            // already been handed to the store.
            store!.Merge(pathOf!(table)!,
                new TestbedTable(table, TableObjectType, columns.ToList(),
                    null, null, null, null, null, [], null, null, null, null, null), origin);
        }

        // Clearing makes a second Flush emit nothing until more columns are added.
        collected.Clear();
    }

    // A column operand borrows the partner's type only when it has none of its own and all
    // column operands of the key name the same source.
    private void AddOperands(EtlValueOrigin key, EtlValueOrigin? partner)
    {
        var columns = new List<EtlValueOrigin>();
        CollectColumnOperands(key, columns);
        // For example, A.x + A.y counts as a single source only if both share one qualified name;
        // A.x + B.y counts as two, so neither borrows the partner type.
        var oneSource = columns.Select(column => column.QualifiedName)
            .Distinct(StringComparer.OrdinalIgnoreCase).Count() == 1;
        foreach (var column in columns)
        {
            // A column's own type wins; the partner type is borrowed only when there is one
            // source, and otherwise the type stays null.
            var borrowed = column.DataType is not null ? column : oneSource ? partner : null;
            Add(column.Table!, Column(column.Column!,
                borrowed?.DataType, borrowed?.Precision, borrowed?.Scale),
                TestbedSchemaOrigin.Referenced);
        }
    }

    // Iterative and identity-bounded: a reused operand graph is a DAG, but expanding it
    // recursively could multiply a crafted repeated expression exponentially.
    private static void CollectColumnOperands(EtlValueOrigin origin, List<EtlValueOrigin> columns)
    {
        var pending = new Stack<EtlValueOrigin>();
        // Reference identity bounds expansion, so a shared subexpression is expanded at most once
        // whatever its equality semantics are.
        var visited = new HashSet<EtlValueOrigin>(ReferenceEqualityComparer.Instance);
        PushOperandsReversed(pending, origin.Operands);
        while (pending.Count > 0)
        {
            var current = pending.Pop();
            // Column leaves are collected without a visited check, so a column reached through
            // several paths is listed more than once; Add later drops the duplicate names.
            if (current.IsColumn && current.Table is not null)
            {
                columns.Add(current);
            }
            else if (visited.Add(current))
            {
                PushOperandsReversed(pending, current.Operands);
            }
        }
    }

    /// <summary>
    /// Pushing in reverse makes the stack pop operands left to right, which keeps the order in
    /// which columns are collected.
    /// </summary>
    private static void PushOperandsReversed(
        Stack<EtlValueOrigin> stack, IReadOnlyList<EtlValueOrigin>? operands)
    {
        operands ??= Array.Empty<EtlValueOrigin>();
        for (var position = operands.Count - 1; position >= 0; position--)
        {
            stack.Push(operands[position]);
        }
    }

    private void AddSide(
        string table, IReadOnlyList<EtlValueOrigin> keys, IReadOnlyList<EtlValueOrigin> partners)
    {
        for (var position = 0; position < keys.Count; position++)
        {
            var key = keys[position];
            // Partners are matched by position; a key with no counterpart gets a null partner and
            // keeps only its own type.
            var partner = position < partners.Count ? partners[position] : null;
            // A non-column key, such as an expression, contributes the columns among its operands
            // instead of a column of its own.
            if (!key.IsColumn)
            {
                AddOperands(key, partner);
                continue;
            }

            var resolved = key.DataType is not null ? key : partner;
            Add(table, Column(key.Column!, resolved?.DataType,
                resolved?.Precision, resolved?.Scale), TestbedSchemaOrigin.Referenced);
        }
    }

}
