using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// The witness for a column width that procedures copy columns into but which no DDL
/// pins down. The value is the wider of the two columns and lands in the narrower one,
/// which is exactly the value that breaks the INSERT at run time.
/// The column is made no narrower than the widest literal procedures copy into it,
/// so the schema holds what the procedures write.
/// </summary>
internal sealed class AssignedSinkWidthResolver
{
    public IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics)
    {
        EtlColumnAttribution attribution = new(tables);
        IReadOnlyList<Copy> copies = CollectCopies(tables, procedures, attribution);
        if (copies.Count == 0)
        {
            return tables;
        }
        Dictionary<ColumnRef, Narrowing> narrowed = NarrowToFixedPoint(tables, procedures, copies, diagnostics);
        if (narrowed.Count == 0)
        {
            return tables;
        }
        TestbedTableState[] resolved = tables.ToArray();
        foreach (IGrouping<int, KeyValuePair<ColumnRef, Narrowing>> group in narrowed.GroupBy(entry => entry.Key.Table))
        {
            TestbedTableState table = tables[group.Key];
            ColumnState[] columns = table.Columns.ToArray();
            foreach ((ColumnRef target, Narrowing narrowing) in group)
            {
                ColumnState column = columns[target.Column];
                diagnostics.Add($"'{table.Object}.{column.Name}' is copied into '{narrowing.Sink}' by " +
                    $"'{narrowing.Writer}': {Describe(column.Precision)} → {narrowing.Width} characters.");
                columns[target.Column] = column with { Precision = narrowing.Width };
            }
            resolved[group.Key] = table with { Columns = columns };
        }
        return resolved;
    }

    /// <summary>Narrowing one column widens another, so the copies repeat until no width moves.</summary>
    private static Dictionary<ColumnRef, Narrowing> NarrowToFixedPoint(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        IReadOnlyList<Copy> copies,
        ICollection<string> diagnostics)
    {
        Dictionary<ColumnRef, Narrowing> narrowed = new();
        int? WidthOf(ColumnRef column) => narrowed.TryGetValue(column, out Narrowing? current) ? current.Width : Precision(tables, column);
        HashSet<Copy> reported = new();
        for (int pass = 0; pass <= copies.Count; pass++)
        {
            bool changed = false;
            foreach (Copy copy in copies)
            {
                if (reported.Contains(copy))
                {
                    continue;
                }
                int? target = WidthOf(copy.Target);
                int? source = WidthOf(copy.Source);
                if (!target.HasValue || (source.HasValue && source.Value <= target.Value))
                {
                    continue;
                }
                TestbedTableState table = tables[copy.Source.Table];
                ColumnState column = table.Columns[copy.Source.Column];
                string sink = tables[copy.Target.Table].Object + "." + tables[copy.Target.Table].Columns[copy.Target.Column].Name;
                int width = target.Value;
                // Narrowing the source truncates any literal that does not fit, so we only
                // narrow where we can check that every literal the procedures can emit
                // still fits; otherwise the inserts fail either way.
                string? exceeding = RequiredLiterals(table, column, procedures)
                    .FirstOrDefault(literal => literal.Length > width);
                if (exceeding is not null)
                {
                    reported.Add(copy);
                    diagnostics.Add($"'{table.Object}.{column.Name}' is copied into '{sink}' ({width} characters) by " +
                        $"'{copy.Writer}', but it must hold '{exceeding}' ({exceeding.Length} characters); this copy does not " +
                        $"narrow it, and it keeps {Describe(WidthOf(copy.Source))}.");
                    continue;
                }
                narrowed[copy.Source] = new Narrowing(width, sink, copy.Writer);
                changed = true;
            }
            if (!changed)
            {
                break;
            }
        }
        return narrowed;
    }

    private static int? Precision(IReadOnlyList<TestbedTableState> tables, ColumnRef column)
    {
        int? precision = tables[column.Table].Columns[column.Column].Precision;
        return precision is > 0 ? precision : null;
    }

    /// <summary>
    /// Every literal the procedures can write into a column: its value sets, its column
    /// default, and the values it is compared against and so must still be able to hold.
    /// Only towards those can the closed domains above that derive their width be narrowed.
    /// </summary>
    private static IEnumerable<string> RequiredLiterals(
        TestbedTableState table,
        ColumnState column,
        IReadOnlyList<TestbedConstraintSourceState> procedures) =>
        (column.Enum ?? [])
            .Concat(column.ClosedLiteralDomain ?? [])
            .Concat(column.MustInclude ?? [])
            .Concat(column.DefaultValue is null ? [] : [column.DefaultValue])
            .Concat(procedures
                .SelectMany(procedure => procedure.Predicates)
                .Where(predicate => PredicateOperators.IsEqualityFamily(predicate.Operator)
                    && EtlColumnAttribution.ColumnNames.Equals(predicate.Column, column.Name)
                    && predicate.Table is { Length: > 0 } qualifier
                    && IdentifierNormalizer.EndsWithSegments(
                        IdentifierNormalizer.SplitQualifiedName(table.Object),
                        IdentifierNormalizer.SplitQualifiedName(qualifier)))
                .SelectMany(predicate => predicate.LiteralValues ?? []));

    private static string Describe(int? width) =>
        width is null ? "unbounded" : width.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " characters";

    private static IReadOnlyList<Copy> CollectCopies(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        EtlColumnAttribution attribution)
    {
        List<Copy> copies = [];
        foreach (TestbedConstraintSourceState procedure in procedures)
        {
            foreach (ProcedureAssignmentState assignment in procedure.Assignments)
            {
                if (string.IsNullOrEmpty(assignment.SourceTable) || string.IsNullOrEmpty(assignment.SourceColumn))
                {
                    continue;
                }
                if (Resolve(tables, attribution, assignment.SourceTable, assignment.SourceColumn) is not { } source
                    || Resolve(tables, attribution, assignment.Table, assignment.Column) is not { } target)
                {
                    continue;
                }
                if (source == target)
                {
                    continue;
                }
                copies.Add(new Copy(source, target, procedure.Object));
            }
        }
        return copies;
    }

    private static ColumnRef? Resolve(
        IReadOnlyList<TestbedTableState> tables, EtlColumnAttribution attribution, string table, string column)
    {
        int tableIndex;
        IReadOnlyList<int>? owners = attribution.TablesDeclaring(table, column);
        if (owners is not null && owners.Count == 1)
        {
            tableIndex = owners[0];
        }
        else
        {
            return null;
        }

        IReadOnlyList<ColumnState> columns = tables[tableIndex].Columns;
        for (int ordinal = 0; ordinal < columns.Count; ordinal++)
        {
            if (!EtlColumnAttribution.ColumnNames.Equals(columns[ordinal].Name, column))
            {
                continue;
            }
            return IsText(columns[ordinal]) ? new ColumnRef(tableIndex, ordinal) : null;
        }
        return null;
    }

    private static bool IsText(ColumnState column) => column?.IsString == true && !column.IsBinary;

    private readonly record struct ColumnRef(int Table, int Column);

    /// <summary>One <c>INSERT ... SELECT</c> step inside a procedure.</summary>
    private sealed record Copy(ColumnRef Source, ColumnRef Target, string Writer);

    /// <summary>The width already chosen for a column which one copy narrows to.</summary>
    private sealed record Narrowing(int Width, string Sink, string Writer);
}
