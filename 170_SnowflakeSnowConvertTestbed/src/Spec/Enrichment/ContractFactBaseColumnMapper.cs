using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvert.Testbed.Emit;
namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Maps a contract fact about a view onto the base table the view reads.
///
/// A contract names the view's columns, because the customer reasons about the view. Generation
/// sizes tables, so a fact must be about a stateable table and column: the base column the view
/// reads.
///
/// The base column comes from three places, in order: a derivation fact from the view's contract
/// that names it, the view's projection assignments where the projection copies a source column,
/// and, where the view has no assignment for the column, the one base table the view reads that
/// has a column of that name.
/// </summary>
internal static class ContractFactBaseColumnMapper
{
    /// <summary>
    /// Resolves a fact's table and columns to the state's base table and its columns. A fact
    /// already about a state table maps to itself; a fact about a view maps to the base table
    /// its columns read.
    /// </summary>
    internal static Mapping Map(
        EnrichmentWorkingState state,
        ContractFactState fact,
        IReadOnlyList<ContractFactState> allFacts)
    {
        // A fact already on a state table skips lineage entirely; its columns are only checked and
        // respelled as the state spells them, so a later lookup by exact name still matches.
        if (state.TryGetTableIndex(fact.Table, out var directIndex))
        {
            var table = state[directIndex];
            var columns = new List<string>(fact.Columns.Count);

            foreach (var column in fact.Columns)
            {
                var found = table.FindColumn(column);

                if (found is null)
                {
                    // One missing column fails the whole fact rather than mapping the rest, since
                    // a fact about fewer columns would be a different claim.
                    return Mapping.Failed($"column '{table.Object}.{column}' is no longer in state");
                }

                columns.Add(found.Name);
            }

            return new Mapping(table.Object, columns, Array.Empty<ContractFactState>(), null);
        }

        var view = state.ConstraintSources.FirstOrDefault(source =>
            string.Equals(source.ObjectType, "VIEW", StringComparison.OrdinalIgnoreCase) &&
            string.Equals(source.Object, fact.Table, StringComparison.OrdinalIgnoreCase));

        if (view is null)
        {
            return Mapping.Failed($"table '{fact.Table}' is neither a state table nor a view");
        }

        // With no column there is nothing to follow, and the one-table check below would see an
        // empty set and fail with a misleading message.
        if (fact.Columns.Count == 0)
        {
            return Mapping.Failed($"a fact on view '{view.Object}' names no column to follow to a base table");
        }

        var lineage = new List<(string BaseTable, string BaseColumn)>();
        var using_ = new List<ContractFactState>();

        foreach (var column in fact.Columns)
        {
            // Resolution stops at the first column without lineage; the message names that column
            // so the contract can be fixed one column at a time.
            var resolved = Resolve(state, view, column, allFacts, out var why);

            if (resolved is null)
            {
                return Mapping.Failed($"view column '{view.Object}.{column}' has no lineage ({why}); state it with a derivation fact from the view's contract");
            }

            lineage.Add((resolved.Value.BaseTable, resolved.Value.BaseColumn));

            if (resolved.Value.AlignedBy is not null)
            {
                using_.Add(resolved.Value.AlignedBy);
            }
        }

        // Two view columns that read the same base table under different casing count as one table
        // here.
        var tables = lineage.Select(column => column.BaseTable)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToArray();

        // A fact is kept about one table, so view columns copied from, say, orders and customers
        // cannot be mapped even when each resolves alone.
        if (tables.Length != 1)
        {
            return Mapping.Failed($"the columns of view '{view.Object}' map to different base tables ({string.Join(", ", tables)}), but a fact is about one table");
        }

        // Base columns stay in the fact's column order and may repeat when two view columns copy
        // the same base column.
        IReadOnlyList<string> baseColumns = [.. lineage.Select(column => column.BaseColumn)];

        return new Mapping(tables[0], baseColumns, using_, null);
    }

    private static (string BaseTable, string BaseColumn, ContractFactState? AlignedBy)? Resolve(
        EnrichmentWorkingState state,
        TestbedConstraintSourceState view,
        string column,
        IReadOnlyList<ContractFactState> allFacts,
        out string why)
    {
        why = string.Empty;

        // First, the contract looking downward: a derivation fact on this view column names the
        // base column it comes from. The customer states in the file what the view's projection
        // does, which is exactly the reading a fact already is.
        var derivation = new List<(ContractFactState Fact, string Other)>();

        foreach (var fact in allFacts)
        {
            // Only a single-column derivation on this exact view and column counts; a multi-column
            // derivation names no one base column.
            if (fact.Kind == "derivation" &&
                fact.Other is { } other &&
                fact.Columns.Count == 1 &&
                ContractFactMerger.IsSameObject(fact.Object, view.Object) &&
                string.Equals(fact.Table, view.Object, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(fact.Columns[0], column, StringComparison.OrdinalIgnoreCase))
            {
                derivation.Add((fact, other));
            }
        }

        var targets = derivation.Select(d => d.Other).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();

        // Derivations that agree on the target, even when stated twice, count as one; two
        // different targets make the column unresolvable rather than picking one.
        if (targets.Length > 1)
        {
            why = "the view's contract names two different base columns";
            return null;
        }

        if (targets.Length == 1)
        {
            var (baseTable, baseColumn) = Emit.IdentifierNormalizer.SplitTableAndColumn(targets[0]);

            // A derivation naming a base column absent from state is not an error: resolution
            // falls through to the projection assignments.
            if (FindBase(state, baseTable, baseColumn) is { } onTable)
            {
                // The first matching derivation is reported as the lineage fact; any duplicates
                // name the same target.
                return (onTable.Table, onTable.Column, derivation[0].Fact);
            }
        }

        // The constraint sources hold the view projection's assignments
        // (SourceTable.SourceColumn -> View.ViewColumn): a copied column is followed to the base
        // column it reads.
        var assigned = new List<(string BaseTable, string BaseColumn)>();
        var computed = false;

        foreach (var assignment in view.Assignments.Where(a =>
                     string.Equals(a.Column, column, StringComparison.OrdinalIgnoreCase)))
        {
            // An assignment with no source column, or one whose source is not in state, is treated
            // as computed.
            if (assignment.SourceTable is not null &&
                assignment.SourceColumn is not null &&
                FindBase(state, assignment.SourceTable, assignment.SourceColumn) is { } copied)
            {
                assigned.Add(copied);
            }
            else
            {
                computed = true;
            }
        }

        var distinct = assigned.Distinct().ToArray();

        // Two assignments to one view column, as in a union's branches, must copy the same base
        // column to resolve.
        if (distinct.Length > 1)
        {
            why = "its assignments copy different base columns";
            return null;
        }

        // A copied source wins even when another assignment for the same column is computed.
        if (distinct.Length == 1)
        {
            return (distinct[0].BaseTable, distinct[0].BaseColumn, null);
        }

        // The name-match fallback below is tried only when the view has no assignment for the
        // column at all.
        if (computed)
        {
            why = "the output is computed, not copied from one column";
            return null;
        }

        var candidates = new List<(string BaseTable, string BaseColumn)>();

        foreach (var table in ReadTables(view))
        {
            if (FindBase(state, table, column) is { } candidate &&
                !candidates.Contains(candidate))
            {
                candidates.Add(candidate);
            }
        }

        // The fallback needs exactly one read table with that column name; with two, as in a join
        // on shared key names, it refuses to guess.
        if (candidates.Count == 1)
        {
            return (candidates[0].BaseTable, candidates[0].BaseColumn, null);
        }

        why = candidates.Count > 1 ? $"{candidates.Count} base tables the view reads have a column of that name" : "no base table the view reads has a column of that name";

        return null;
    }

    /// <summary>
    /// Tables come from branch columns, predicates and both join sides; blank names, including
    /// predicates with no table, are dropped.
    /// </summary>
    private static IEnumerable<string> ReadTables(TestbedConstraintSourceState view) =>
        view.Branches.SelectMany(b => b.Columns.Select(c => c.Table))
            .Concat(view.Predicates.Select(p => p.Table ?? string.Empty))
            .Concat(view.Joins.SelectMany(j => new[] { j.LeftTable, j.RightTable }))
            .Where(table => table.Length > 0)
            .Distinct(StringComparer.OrdinalIgnoreCase);

    private static (string Table, string Column)? FindBase(EnrichmentWorkingState state, string table, string column)
    {
        ColumnState? hit;
        TestbedTableState? owner = null;

        // An exact state table name is preferred over a suffix match.
        if (state.TryGetTableIndex(table, out var tableIndex))
        {
            owner = state[tableIndex];
        }
        else
        {
            // A table the view names may carry another prefix than the state table: it is
            // matched by suffix when exactly one state table fits.
            var matches = state.Tables.Where(t => IdentifierNormalizer.SameTableBySuffix(t.Object, table)).ToArray();
            // Several suffix matches are as unresolved as none, so an ambiguous prefix never picks
            // a table.
            owner = matches.Length == 1 ? matches[0] : null;
        }

        hit = owner?.FindColumn(column);

        return hit is null ? null : (owner!.Object, hit.Name);
    }

    /// <summary>
    /// The base table and columns a fact maps to, the facts that stated the lineage, and the
    /// reason when it could not be mapped.
    /// </summary>
    internal sealed record Mapping(
        string? Table,
        IReadOnlyList<string> Columns,
        IReadOnlyList<ContractFactState> Lineage,
        string? Reason)
    {
        /// <summary>
        /// A failed mapping carries empty lists rather than null, so callers can test Reason alone.
        /// </summary>
        internal static Mapping Failed(string reason) =>
            new(null, Array.Empty<string>(), Array.Empty<ContractFactState>(), reason);
    }
}
