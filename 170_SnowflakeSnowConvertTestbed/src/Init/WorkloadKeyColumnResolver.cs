/*
 * Flags the columns that procedures and dynamic-SQL sources use as keys, so the returned tables
 * mark them as workload-keyed. Each source's joins, equality predicates, equality parameter
 * bindings, semi/anti-join probes and key usages feed one shared KeyedColumns accumulator. That
 * accumulator maps each reference through the lineage attribution to the positions of the tables
 * that declare the column. Only after every source is walked are the collected names stamped onto
 * copies of the affected tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Identifies study-workload key columns by correlating each procedure or
/// dynamic-SQL source's structured references with the corpus tables those
/// references resolve to. Attribution runs through the column lineage: a
/// column may be claimed by every table that declares it.
/// </summary>
internal sealed class WorkloadKeyColumnResolver
{
    public IReadOnlyList<TestbedTableState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures)
    {
        // The attribution is built from the same list later passed to MarkOn, so the table indices
        // it yields line up with the positions MarkOn reads.
        var keyed = new KeyedColumns(new EtlColumnAttribution(tables));
        foreach (var procedure in procedures)
            MarkProcedure(procedure, keyed);
        // Marking runs once, after all procedures, so a column referenced by any single procedure
        // ends up flagged.
        return keyed.MarkOn(tables);
    }

    private static void MarkProcedure(
        TestbedConstraintSourceState procedure,
        KeyedColumns keyed)
    {
        MarkJoins(procedure.Joins, keyed);
        MarkEqualityPredicates(procedure.Predicates, keyed);
        MarkEqualityBindings(procedure.ParameterBindings, keyed);
        MarkSemiAntiProbes(procedure.SemiAntiJoins, keyed);
        MarkKeyUsages(procedure.KeyUsages, keyed);
    }

    private static void MarkJoins(
        IEnumerable<ProcedureJoinState> joins,
        KeyedColumns keyed)
    {
        foreach (var join in joins)
        {
            keyed.MarkAll(join.LeftTable, join.LeftColumns);
            keyed.MarkAll(join.RightTable, join.RightColumns);
        }
    }

    private static void MarkEqualityPredicates(
        IEnumerable<ProcedurePredicateState> predicates,
        KeyedColumns keyed)
    {
        // Range or other non-equality operators leave the column unmarked.
        foreach (var predicate in predicates.Where(
            predicate => PredicateOperators.IsEqualityFamily(predicate.Operator)))
            keyed.Mark(predicate.Table, predicate.Column);
    }

    private static void MarkEqualityBindings(
        IEnumerable<ProcedureParameterBindingState> parameterBindings,
        KeyedColumns keyed)
    {
        // Same protection rule as predicates: only equality-family
        // parameter bindings mark their base column.
        foreach (var binding in parameterBindings
            .SelectMany(group => group.Bindings)
            .Where(binding => PredicateOperators.IsEqualityFamily(binding.Operator)))
            keyed.Mark(binding.Table, binding.Column);
    }

    private static void MarkSemiAntiProbes(
        IEnumerable<ProcedureSemiAntiJoinState> probes,
        KeyedColumns keyed)
    {
        // Both sides of a relationship probe are protected. Subquery form:
        // the parent side falls back to the outer table.
        foreach (var probe in probes)
            if (probe.ChildTable != null || probe.ParentColumns != null)
            {
                keyed.MarkAll(probe.ChildTable, probe.ChildColumns);
                keyed.MarkAll(probe.ParentTable ?? probe.Table, probe.ParentColumns);
            }
            else
            {
                // With neither a child table nor parent columns, the probe's own columns are
                // marked on its own table.
                keyed.MarkAll(probe.Table, probe.Columns);
            }
    }

    private static void MarkKeyUsages(
        IEnumerable<KeyUsageState> usages,
        KeyedColumns keyed)
    {
        // Columns recorded as key usages are marked keyed as they stand.
        foreach (var usage in usages ?? [])
            keyed.MarkAll(usage.Table, usage.Columns);
    }

    /// <summary>Per-table column marking through lineage attribution.</summary>
    private sealed class KeyedColumns(EtlColumnAttribution attribution)
    {
        /// <summary>
        /// Keys are table positions in the input list; each set compares names case-insensitively.
        /// </summary>
        private readonly Dictionary<int, HashSet<string>> byTable = new();

        public void Mark(string? table, string? column)
        {
            // The stripped form is stored so it matches the stripped comparison in MarkColumns.
            var name = IdentifierNormalizer.StripPart(column);
            // One reference can mark several tables: every index the attribution returns receives
            // the name.
            foreach (var index in attribution.TablesDeclaring(table, column)!)
            {
                if (!byTable.TryGetValue(index, out var names))
                    byTable[index] = names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                names.Add(name);
            }
        }

        public void MarkAll(string? table, IEnumerable<string>? columns)
        {
            foreach (var column in columns ?? [])
                Mark(table, column);
        }

        public IReadOnlyList<TestbedTableState> MarkOn(IReadOnlyList<TestbedTableState> tables)
        {
            // When nothing was marked, the caller gets back the input list itself.
            if (byTable.Count == 0) return tables;
            // Tables without marks pass through unchanged; marked ones are replaced by modified
            // copies at the same position.
            return [.. tables.Select((table, index) =>
                byTable.TryGetValue(index, out var columns) ? MarkColumns(table, columns) : table)];
        }

        private static TestbedTableState MarkColumns(TestbedTableState table, HashSet<string> columns)
        {
            // Matching columns only get WorkloadKeyed set to true, and other columns are copied as
            // they are, so an existing flag is never cleared.
            return table with
            {
                Columns = [.. table.Columns.Select(c =>
                    columns.Contains(IdentifierNormalizer.StripPart(c.Name))
                        ? c with { WorkloadKeyed = true }
                        : c)],
            };
        }
    }
}
