using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec;

/// <summary>
/// The calendar-version constraints — one 'calendar_column' row per drawn column of each table whose run-date key is known, with its
/// detail drawn from the mined state: type with nullability, precision/scale where the column carries them, CHECK text as mined, and
/// semantic type. The first mined filter with a value supplies the row's operands; 'hintPath' and 'relatedTo' stay null.
/// </summary>
internal sealed class CalendarColumnConstraints
{
    private readonly IReadOnlyList<TestbedTableState> _tables;
    private readonly RunDateKeyedColumns _keyed;
    private readonly ColumnPredicateIndex _predicates;
    private readonly PredicateDetailRenderer _renderer = new();

    public CalendarColumnConstraints(TestbedState state)
    {
        _tables = state.Tables;
        _keyed = new RunDateKeyedColumns(state);
        _predicates = new ColumnPredicateIndex(state.ConstraintSources);
    }

    /// <summary>Every calendar-version constraint, tables in state order with each table's drawn columns in the order the keyed-column lookup yields them.</summary>
    public IEnumerable<UnsolvedConstraint> Rows()
        => _tables.Where(IsTable).SelectMany(RowsOf);

    /// <summary>One table's rows — its run-date key names the columns every detail refers to, and a constraint row only exists when the key is known.</summary>
    private IEnumerable<UnsolvedConstraint> RowsOf(TestbedTableState table)
    {
        var runDate = new List<ConstraintColumn>();
        runDate.AddRange(_keyed.KeyColumnsOf(table).Select(key => new ConstraintColumn(table.Object, key.Name)));
        IReadOnlyList<ConstraintColumn> constraintColumns = [.. runDate];
        // A table with no known run-date key yields no rows, because each detail names the key
        // columns a lookup reads by.
        if (constraintColumns.Count == 0) return [];
        return _keyed.DrawnColumnsOf(table).Select(index => Row(table, index, constraintColumns));
    }

    private UnsolvedConstraint Row(TestbedTableState table, int index, IReadOnlyList<ConstraintColumn> runDate)
    {
        var column = table.Columns[index];
        // One row per (table, column): the first mined filter with a value carries the operand and becomes the row's detail; every such filter's provenance
        // joins the row's evidence, in mine order.
        var filter = _predicates.On(table.Object, column.Name).Where(filter => filter.Predicate.Value != null).ToList();
        IReadOnlyList<MinedPredicate> filters = [.. filter];
        // Only the first remaining filter, in mine order, supplies the operands, and the rest add
        // evidence alone.
        var detail = filters.Count > 0 ? Render(filters[0].Predicate) : (PredicateDetail?)null;
        return new UnsolvedConstraint(
            Object: table.Object,
            Table: table.Object,
            Column: column.Name,
            Kind: "calendar_column",
            Detail: Detail(column, runDate),
            SourceEvidence: [$"columns[{index}]", .. filters.Select(filter => filter.Evidence)],
            BranchId: null,
            Parameters: null,
            Columns: runDate,
            Left: detail?.Left,
            Op: detail?.Op,
            Right: detail?.Right is { Count: > 0 } right ? right : null);

    }

    /// <summary>The mined predicate, rendered by the shared predicate renderer.</summary>
    private PredicateDetail Render(ProcedurePredicateState predicate)
        => _renderer.RenderPredicate(predicate.Column, predicate.Operator, predicate.Values, predicate.Value);

    /// <summary>Type first: type with nullability, precision/scale, CHECK text, semantic type, then the run-date key columns.</summary>
    private static string Detail(ColumnState column, IReadOnlyList<ConstraintColumn> runDate)
        => string.Join(", ",
               new[]
               {
                   (column.Type + (column.Nullable ? string.Empty : " NOT NULL")).Trim(),
                   column.Precision is { } precision ? $"precision {precision}" : null,
                   column.Scale is { } scale ? $"scale {scale}" : null,
                   column.Check?.Raw is { Length: > 0 } check ? "CHECK " + check : null,
                   column.SemanticType is { Length: > 0 } semanticType ? "semantic type " + semanticType : null
               }.Where(part => part is { Length: > 0 }))
        + "; drawn on the run date's row, which a lookup reads by " + string.Join(", ", runDate.Select(key => key.Column));

    /// <summary>Tables only; other object types yield no rows.</summary>
    private static bool IsTable(TestbedTableState table)
        => string.Equals(table.ObjectType, "TABLE", System.StringComparison.OrdinalIgnoreCase);
}

internal sealed record DatePairRead(TestbedTableState Table, int Start, int End, IReadOnlyList<string> Evidence,
                                    string Span);
