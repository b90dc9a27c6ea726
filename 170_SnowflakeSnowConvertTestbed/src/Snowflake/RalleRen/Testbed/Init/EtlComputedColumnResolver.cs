using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Marks the column a job like <c>INSERT INTO T (A, B...) (SELECT A, COMPUTE(B), ... FROM S)</c>
/// computes in the load itself, found by attribution over the whole script.
/// </summary>
/// <remarks>
/// <para>
/// A marked column is flagged as computed by the load and drawn entirely as
/// NULL, so the writer supplies no value of its own for it.
/// </para>
/// <para>
/// A column declared NOT NULL is not marked and is still supplied: omitting
/// it would fail the load. A name declared by more than one table is not
/// marked either, because the mined form carries no owning table.
/// </para>
/// </remarks>
internal static class EtlComputedColumnResolver
{
    internal static IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        ICollection<string> diagnostics
    )
    {
        // Names are de-duplicated case-insensitively here but attributed later by the
        // delimiter-insensitive comparer, so 'c' and '[c]' can both reach attribution; the
        // per-table set then holds the column once.
        var names = CollectDerivedColumnNames(procedures);

        // With no derived names or no marked column the input list itself is returned, not a copy.
        if (names.Count == 0)
        {
            return tables;
        }

        var marked = AttributeNames(names, tables, diagnostics);

        if (marked.Count == 0)
        {
            return tables;
        }

        return MarkComputedColumns(tables, marked);
    }

    /// <summary>
    /// Every column a derivation names as produced by the load, once, in the
    /// order the scripts name them.
    /// </summary>
    private static IReadOnlyList<string> CollectDerivedColumnNames(
        IReadOnlyList<TestbedConstraintSourceState> procedures
    ) =>
        procedures
            .SelectMany(
                procedure => procedure.DerivedColumns ?? System.Array.Empty<string>()
            )
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

    /// <summary>
    /// Attributes each name to its owning table and collects the matching
    /// columns, tables in load order and columns in declaration order.
    /// </summary>
    /// <remarks>
    /// Attribution is by name alone.
    /// </remarks>
    private static Dictionary<int, HashSet<ColumnState>> AttributeNames(
        IReadOnlyList<string> names,
        IReadOnlyList<TestbedTableState> tables,
        ICollection<string> diagnostics
    )
    {
        var marked = new Dictionary<int, HashSet<ColumnState>>();
        var attribution = new EtlColumnAttribution(tables);

        foreach (var column in names)
        {
            // Unknown, ambiguous or NOT NULL names are skipped; only the last two leave a
            // diagnostic.
            if (!TryAttributeToTable(column, attribution, diagnostics, out var table))
            {
                continue;
            }

            if (!marked.TryGetValue(table, out var columns))
            {
                // Reference identity: columns carry no identity of their own,
                // and two columns can be value-equal by accident of their
                // flags. The same instance is found back through the same
                // attribution, so marking by reference is an identity test.
                columns = new HashSet<ColumnState>(ReferenceEqualityComparer.Instance);
                marked[table] = columns;
            }

            // AttributedColumn throws only if the index and the table disagree, since the table
            // was found by declaring this name.
            columns.Add(attribution.AttributedColumn(table, column));
        }

        return marked;
    }

    /// <summary>
    /// The declaring table, excluding -- with a diagnostic -- ambiguity and
    /// declarations that cannot take a value to supply.
    /// </summary>
    private static bool TryAttributeToTable(
        string name,
        EtlColumnAttribution attribution,
        ICollection<string> diagnostics,
        out int tableIndex
    )
    {
        // -1 is never a table index, so a failed attempt cannot look like table 0.
        tableIndex = -1;
        var tables = attribution.Tables;
        var declaring = attribution.DeclaringTableIndexes(name);

        if (declaring.Count == 0)
        {
            return false;
        }

        // Two declaring tables give no owner, so neither is marked.
        if (declaring.Count > 1)
        {
            diagnostics.Add(
                $"ETL-computed column '{name}' is declared by more than one table "
                    + $"({string.Join(", ", declaring.Select(candidate => tables[candidate].Object))}); "
                    + "the mined form carries no owning table, so no column was marked."
            );
            return false;
        }

        var table = declaring[0];
        var column = attribution.AttributedColumn(table, name);

        // A NOT NULL column drawn all NULL would fail the load, so it keeps being generated.
        if (!column.Nullable)
        {
            diagnostics.Add(
                $"ETL-computed column '{tables[table].Object}.{column.Name}' is NOT NULL; "
                    + "a value is still generated because omitting it would fail the load."
            );
            return false;
        }

        tableIndex = table;
        return true;
    }

    private static IReadOnlyList<TestbedTableState> MarkComputedColumns(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyDictionary<int, HashSet<ColumnState>> marked
    )
    {
        var resolved = new List<TestbedTableState>(tables.Count);

        // Unmarked tables keep their instance; marked ones are replaced by copies, in the same
        // order, so indexes stay valid.
        for (var tableIndex = 0; tableIndex < tables.Count; tableIndex++)
        {
            if (!marked.TryGetValue(tableIndex, out var columns))
            {
                resolved.Add(tables[tableIndex]);
                continue;
            }

            // Contains compares by reference, so only the exact instances found by attribution
            // become computed, with NullFraction 1.0 so every drawn value is NULL.
            resolved.Add(
                tables[tableIndex] with
                {
                    Columns = tables[tableIndex]
                        .Columns.Select(column =>
                            columns.Contains(column)
                                ? column with
                                {
                                    IsEtlComputed = true,
                                    NullFraction = 1.0
                                }
                                : column
                        )
                        .ToList()
                }
            );
        }

        return resolved;
    }
}
