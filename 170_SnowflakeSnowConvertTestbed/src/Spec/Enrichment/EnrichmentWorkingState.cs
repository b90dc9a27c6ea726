/*
 * Holds a working copy of a testbed state's tables, constraint sources, correlated groups,
 * temporal window bindings, predicate fills and contract facts, and applies enrichment entries to
 * it one section entry per call. Each Apply method checks its entry, adds problems to the shared
 * EnrichmentContext's error list, and records applied or skipped changes there; it stores nothing
 * for an entry once errors are found. Table-scoped sections go through MergeTable, which replaces
 * one table by its index with a transformed record copy. Contract-fact directives run against a
 * scratch context and a snapshot of the table list, so a refused directive can be undone before
 * the next one runs. ToState copies the working lists back over the original state.
 */
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.Spec.Models;
using Snowflake.SnowConvert.Testbed.Spec.Validation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Spec.Enrichment;

/// <summary>
/// Mutable, name-indexed working surface for applying enrichment entries over a copy of the
/// baseline state, so that tables the evidence never proposes for survive the enrichment unchanged.
/// <para>
/// The contract-fact merge runs inside <see cref="ApplyContractFactPlan"/> (the
/// <c>contract_facts</c> section): each directive is applied on its own and rolled back when it is
/// refused, then row counts are raised for pinned values and stale pins are reported.
/// </para>
/// </summary>
internal sealed class EnrichmentWorkingState
{
    /// <summary>
    /// Upper bound on the rows of one join_rows entry, and also on the sum of all row-scoped joins
    /// held by one table; ApplyJoinRows checks both limits against it.
    /// </summary>
    internal const int MaxJoinRowsPerTable = 1000000;

    /// <summary>
    /// Tail of the unique_where error raised when a key column is also the where column. It tells
    /// the author to drop that column from columns, because an empty columns list is read as a
    /// keyless rule (at most one matching row in the table).
    /// </summary>
    private const string KeylessSpelling =
        "leave it out of columns (an empty columns list means at most one such row in the table).";

    /// <summary>
    /// The input state. ToState copies it with the working lists; FindView and FindBranches read
    /// views and branches from it rather than from the working lists.
    /// </summary>
    private readonly TestbedState _original;
    /// <summary>
    /// Working table list. Entries are only replaced by position through the indexer, never
    /// inserted or removed, so the positions stored in _indexByName stay valid for the whole run.
    /// </summary>
    private readonly List<TestbedTableState> _tables;
    /// <summary>
    /// Case-insensitive map from table name to position in _tables, built once in the constructor.
    /// If two tables share a name, the later position overwrites the earlier one.
    /// </summary>
    private readonly Dictionary<string, int> _indexByName;
    /// <summary>
    /// Working constraint-source list; in this class only ApplyParamValue replaces entries, through
    /// ReplaceConstraintSource.
    /// </summary>
    private readonly List<TestbedConstraintSourceState> _constraintSources;
    /// <summary>
    /// Case-insensitive map from object name to position in _constraintSources. It is built with
    /// TryAdd, so for duplicate names the first position is kept.
    /// </summary>
    private readonly Dictionary<string, int> _sourceIndexByObject;
    /// <summary>
    /// Built on the first FindBranches call from _original and reused afterwards; null until then.
    /// </summary>
    private Dictionary<string, List<ProcedureBranchState>>? _branchesByGlobalId;

    /// <summary>
    /// Upserts an anti-join edge: a fraction of the child's foreign-key values is drawn outside
    /// the resolved parent key, so the child holds rows with no parent and ANTI JOIN has a sample
    /// of misses. The FK column resolves against
    /// <list type="bullet">
    /// <item>a <b>declared</b> foreign key; or</item>
    /// <item>else a group edge whose child tuple names the column.</item>
    /// </list>
    /// An anti-join is an instruction, so an FK that none of those resolve is an error, never a
    /// skip.
    /// </summary>
    internal EnrichmentWorkingState ApplyAntiJoin(AntiJoinEntry entry, EnrichmentContext ctx) =>
        MergeTable(entry.Table, "anti_join_tables", ctx, table =>
            MergeAntiJoin(table, entry, ctx));

    /// <summary>
    /// Runs inside MergeTable for the anti_join_tables section. The reference is resolved before
    /// the fraction is checked so that both problems can be reported in one pass. The table is
    /// returned unchanged when the reference is unresolved or ctx reports errors.
    /// </summary>
    private static TestbedTableState MergeAntiJoin(
        TestbedTableState table, AntiJoinEntry entry, EnrichmentContext ctx)
    {
        // Null when neither a declared foreign key nor a usable group edge names the column. The
        // error below is recorded, but the method goes on so the fraction check still runs and
        // reports too.
        var resolved = ResolveForeignKeyReference(table, entry.FkColumn);
        if (resolved is null)
        {
            ctx.Errors.Add(
                $"anti_join_tables: {entry.Table}.{entry.FkColumn} is not a "
                + "declared or inferred foreign key (an anti-join needs a resolvable parent "
                + "reference).");
        }

        // Adds an error for a fraction outside the unit interval; its boolean result is not needed
        // here because ctx.HasErrors is tested right after.
        ctx.RejectIfOutsideUnitInterval(
            entry.AntiJoinFraction,
            "anti_join_tables",
            $"{entry.Table}.{entry.FkColumn}",
            "fraction");

        // Testing resolved as well keeps the deconstruction below from reading a null tuple.
        if (ctx.HasErrors || resolved is null)
        {
            return table;
        }

        // fkColumn carries the spelling stored on the foreign key or group edge, which can differ
        // in case from the entry's spelling.
        var (fkColumn, referenceText) = resolved.Value;
        var updated = new AntiJoinState
        {
            FkColumn = fkColumn,
            ParentReference = referenceText,
            AntiJoinFraction = entry.AntiJoinFraction,
        };
        // AntiJoins is copied into a new list because the table record is replaced with a `with`
        // expression. The upsert replaces an edge on the same column, compared case-insensitively,
        // or appends one. For example an existing edge on CUST_ID with fraction 0.1 and an entry
        // for cust_id with 0.25 leave a single edge with fraction 0.25.
        var antiJoins = table.AntiJoins.ToList();
        antiJoins.UpsertBy(updated, a =>
            string.Equals(a.FkColumn, entry.FkColumn, StringComparison.OrdinalIgnoreCase));
        // InvariantCulture keeps the fraction's decimal separator a dot in the report on any
        // machine locale.
        ctx.RecordApplied(
            "anti_join_tables",
            entry.Table,
            entry.FkColumn,
            $"-> {referenceText} (fraction {entry.AntiJoinFraction.ToString(CultureInfo.InvariantCulture)})",
            null);
        return table with { AntiJoins = antiJoins };
    }

    /// <summary>
    /// The resolved parent reference for <paramref name="fkColumn"/>, in the
    /// <c>parent_table.parent_column</c> form the loader links a single-column edge into. Walks
    /// declared foreign keys, then group edges whose child tuple names the column.
    /// </summary>
    private static (string FkColumn, string ReferenceText)? ResolveForeignKeyReference(
        TestbedTableState table, string fkColumn)
    {
        // Declared single-column foreign keys are checked first, so one wins over a group edge
        // that names the same column.
        var declaredIndex = table.FindForeignKeyIndex(fkColumn);
        if (declaredIndex >= 0)
        {
            var declared = table.ForeignKeys[declaredIndex];
            return (declared.Column, declared.References);
        }

        // A group edge is skipped when it has no parent table or its child and parent column lists
        // differ in length, because the positional pairing below would have no parent column to
        // read. For a group with child columns (A, B) and parent columns (X, Y) on table P, a
        // request for b returns ("B", "P.Y").
        foreach (var group in table.ForeignKeyGroups)
        {
            if (group.ParentTable.Length > 0
                && group.ChildColumns.Count == group.ParentColumns.Count)
            {
                for (var i = 0; i < group.ChildColumns.Count; i++)
                {
                    if (string.Equals(group.ChildColumns[i], fkColumn, StringComparison.OrdinalIgnoreCase))
                    {
                        return (
                            group.ChildColumns[i],
                            $"{group.ParentTable}.{group.ParentColumns[i]}");
                    }
                }
            }
        }

        // No declared foreign key and no well-formed group edge names the column.
        return null;
    }

    /// <summary>
    /// Mutates the column named by <c>table.column</c> in place; every proposed value is checked
    /// against the column's kind before it lands, and a value the kind cannot represent is
    /// dropped with a skipped record instead of failing the file.
    /// </summary>
    internal EnrichmentWorkingState ApplyBranchValue(BranchValueEntry entry, EnrichmentContext ctx) =>
        MergeTable(entry.Table, "branch_values", ctx, table =>
            MergeBranchValue(table, entry, ctx));

    /// <summary>
    /// An unknown column is an error and leaves the table unchanged. The enum step runs before the
    /// must-include step, each building on the column the previous one returned, and the result is
    /// written back at the same index.
    /// </summary>
    private static TestbedTableState MergeBranchValue(
        TestbedTableState table, BranchValueEntry entry, EnrichmentContext ctx)
    {
        var columnIndex = table.FindColumnIndex(entry.Column);
        if (columnIndex < 0)
        {
            ctx.Errors.Add(
                $"branch_values: column '{entry.Table}.{entry.Column}' does not exist.");
            return table;
        }

        var column = table.Columns[columnIndex];
        // A null or empty list counts as absent, so an entry that only carries must-include values
        // leaves the enum alone.
        if (entry.InferredEnum is { Count: > 0 })
        {
            column = ApplyInferredEnum(column, entry.InferredEnum, entry.Table, entry.SourceEvidence, ctx);
        }

        if (entry.MustInclude is { Count: > 0 })
        {
            column = ApplyMustInclude(column, entry.MustInclude, entry.Table, entry.SourceEvidence, ctx);
        }

        return table.WithColumnAt(columnIndex, column);
    }

    /// <summary>
    /// Mutates the column named by <c>table.column</c> in place: a value bound, an inferred enum,
    /// must-include values, a null fraction and a derivation, each checked before it lands.
    /// </summary>
    internal EnrichmentWorkingState ApplyColumnEnrichment(
        ColumnEnrichmentEntry entry, EnrichmentContext ctx) =>
        MergeTable(entry.Table, "column_enrichments", ctx, table =>
            MergeColumnEnrichment(table, entry, ctx));

    /// <summary>
    /// Steps run in a fixed order: value bound, inferred enum, must-include, then null fraction and
    /// derivation. The first three produce a new column that is stored once; the last two work on
    /// the whole table (the null fraction also updates a matching foreign key, the derivation reads
    /// other columns), so they run after the column is stored.
    /// </summary>
    private static TestbedTableState MergeColumnEnrichment(
        TestbedTableState table, ColumnEnrichmentEntry entry, EnrichmentContext ctx)
    {
        var columnIndex = table.FindColumnIndex(entry.Column);
        if (columnIndex < 0)
        {
            ctx.Errors.Add(
                $"column_enrichments: column '{entry.Table}.{entry.Column}' does not exist.");
            return table;
        }

        var column = table.Columns[columnIndex];
        // A bound is refused up front when the column's role rules it out; otherwise
        // ProposedValueBound decides whether it applies, adds nothing or is rejected.
        if (entry.ValueBound is { } proposedBound)
        {
            var obstacle = ValueBoundObstacle(table, column);
            column = obstacle is not null
                ? RejectValueBound(column, entry, obstacle, ctx)
                : ApplyValueBound(column, proposedBound, entry, ctx);
        }

        if (entry.InferredEnum is { Count: > 0 })
        {
            column = ApplyInferredEnum(column, entry.InferredEnum, entry.Table, entry.SourceEvidence, ctx);
        }

        if (entry.MustInclude is { Count: > 0 })
        {
            column = ApplyMustInclude(column, entry.MustInclude, entry.Table, entry.SourceEvidence, ctx);
        }

        // Stored before the table-level steps so ApplyNullFractionOverride and ApplyDerivation
        // read the column that already carries the enum and must-include changes.
        table = table.WithColumnAt(columnIndex, column);

        if (entry.NullFractionOverride is { } nullFraction)
        {
            table = ApplyNullFractionOverride(table, columnIndex, nullFraction, entry, ctx);
        }

        if (entry.Derivation is { } derivation)
        {
            table = ApplyDerivation(table, columnIndex, derivation, entry, ctx);
        }

        return table;
    }

    /// <summary>
    /// Why a value bound cannot be applied to <paramref name="column"/>: it is a foreign-key
    /// column, or a date column inside a key, unique index or identity; null when nothing stands
    /// in the way.
    /// </summary>
    private static string? ValueBoundObstacle(TestbedTableState table, ColumnState column)
    {
        // The foreign-key test comes first, so a date column that is also a foreign key gets the
        // foreign-key reason.
        if (table.FindForeignKeyIndex(column.Name) >= 0)
        {
            return "it is a foreign-key column, which takes its values from the parent key";
        }

        // Only non-time date columns inside a key, unique index or identity are refused here; any
        // other column returns null and goes on to ProposedValueBound.
        return column.IsDate && !column.IsTime
            && table.IsKeyForeignKeyOrIdentity(column)
                ? "it is a date column in a key or unique index, and repairing duplicate keys "
                + "ignores a date range"
                : null;
    }

    /// <summary>
    /// Rejects a value_bound that cannot be applied, leaving the column as it was.
    /// </summary>
    private static ColumnState RejectValueBound(
        ColumnState column, ColumnEnrichmentEntry entry, string reason, EnrichmentContext ctx)
    {
        ctx.Errors.Add(
            $"value_bound: {entry.Table}.{entry.Column} rejected ({reason}).");
        return column;
    }

    /// <summary>
    /// Narrows <paramref name="column"/> to the proposed bound through the
    /// <see cref="ProposedValueBound"/> verdict, records a skip when the bound adds nothing, or
    /// records the rejection.
    /// </summary>
    private static ColumnState ApplyValueBound(
        ColumnState column, ColumnValueBoundEntry proposed, ColumnEnrichmentEntry entry, EnrichmentContext ctx)
    {
        // A value bound needs evidence; an empty or whitespace-only source_evidence counts as
        // missing and rejects the bound.
        if (string.IsNullOrWhiteSpace(entry.SourceEvidence))
        {
            ctx.Errors.Add(
                $"value_bound: {entry.Table}.{entry.Column} rejected (source_evidence is required).");
            return column;
        }

        // Three outcomes: Bounded null means rejected, with Rejection as the reason; Bounded set
        // but Narrowed false means the bound adds nothing and is recorded as skipped; otherwise
        // the bounded column replaces the original.
        var outcome = new ProposedValueBound().Resolve(column, proposed);
        if (outcome.Bounded is null)
        {
            ctx.Errors.Add(
                $"value_bound: {entry.Table}.{entry.Column} rejected ({outcome.Rejection}).");
            return column;
        }

        if (!outcome.Narrowed)
        {
            ctx.RecordSkipped(
                "value_bound", entry.Table, entry.Column, outcome.Report, entry.SourceEvidence);
            return column;
        }

        ctx.RecordApplied(
            "value_bound", entry.Table, entry.Column, outcome.Report, entry.SourceEvidence);
        return outcome.Bounded;
    }

    /// <summary>
    /// Resolves a single-column derivation proposal and lands the resulting
    /// <see cref="ColumnDerivationState"/> on <paramref name="columnIndex"/>. An existing
    /// workload-mined (non-proposed) derivation wins, so a column already derived by the workload
    /// keeps its mined recipe.
    /// </summary>
    private static TestbedTableState ApplyDerivation(
        TestbedTableState table,
        int columnIndex,
        ColumnDerivationEntry proposed,
        ColumnEnrichmentEntry entry,
        EnrichmentContext ctx)
    {
        var column = table.Columns[columnIndex];
        var existing = column.Derivation;
        // Only a mined derivation (IsProposed false) blocks the proposal; a derivation set by an
        // earlier proposal can be replaced by a later one.
        if (existing is { IsProposed: false })
        {
            ctx.RecordSkipped(
                "derivation",
                entry.Table,
                entry.Column,
                $"the workload's own derivation from {existing.FromColumn} ({existing.MinedIn}) wins",
                entry.SourceEvidence);
            return table;
        }

        // ProposedDerivation gets the run date; when the entry has no evidence the section name is
        // passed in its place as the evidence text.
        var (state, reason) = new ProposedDerivation(ctx.RunDate).Resolve(
            table, column, proposed, entry.SourceEvidence ?? "column_enrichments");
        if (state is null)
        {
            ctx.Errors.Add(
                $"derivation: {entry.Table}.{entry.Column} rejected ({reason}).");
            return table;
        }

        ctx.RecordApplied(
            "derivation",
            entry.Table,
            entry.Column,
            $"derived from {state.FromColumn}",
            entry.SourceEvidence);
        // Only the Derivation field of the column changes; the rest of the column is kept as read
        // above.
        return table.WithColumnAt(columnIndex, column with { Derivation = state });
    }

    /// <summary>
    /// Proposes a bounded enum for a column that has no declared enum. The proposal is discarded
    /// (a skipped section) when the column already carries a declared enum; a proposed value the
    /// column's type rule cannot represent is dropped rather than failing the file.
    /// </summary>
    internal static ColumnState ApplyInferredEnum(
        ColumnState column,
        IReadOnlyList<string> proposed,
        string table,
        string? evidence,
        EnrichmentContext ctx)
    {
        // A declared enum blocks the proposal. An enum set by an earlier inference (EnumInferred
        // true) does not block it and is replaced wholesale by the kept values, not merged with
        // them.
        if (column.Enum is not null && !column.EnumInferred)
        {
            ctx.RecordSkipped(
                "inferred_enum", table, column.Name, "declared enum wins", evidence);
            return column;
        }

        var kept = new List<string>();
        // Each value is checked against the column's kind on its own; a rejected value is reported
        // with the validator's reason, and the others are kept in the order given.
        foreach (var value in proposed)
        {
            if (ColumnKindValidator.TryValidate(column, value, out var violation))
            {
                kept.Add(value);
            }
            else
            {
                ctx.RecordSkipped(
                    "inferred_enum", table, column.Name, $"dropped value '{value}': {violation}", evidence);
            }
        }

        // When every proposed value is dropped, the column keeps whatever enum it already had.
        if (kept.Count == 0)
        {
            ctx.RecordSkipped(
                "inferred_enum", table, column.Name, "no values fit the column", evidence);
            return column;
        }

        ctx.RecordApplied(
            "inferred_enum",
            table,
            column.Name,
            $"set enum [{string.Join(',', kept)}]",
            evidence);
        // EnumInferred marks the enum as proposed, so a later inference may replace it and
        // ProposedEnumReplacedBy can tell it from a declared one.
        return column with { Enum = kept, EnumInferred = true };
    }

    /// <summary>
    /// Unions the proposed values into the column's must-include floor. A value already present is
    /// a no-op; an invalid value is dropped with a skip.
    /// </summary>
    internal static ColumnState ApplyMustInclude(
        ColumnState column,
        IReadOnlyList<string> proposed,
        string table,
        string? evidence,
        EnrichmentContext ctx)
    {
        // Values are screened one by one against the column's kind, as in ApplyInferredEnum; a
        // rejected value is reported and the rest go on to the union.
        var kept = new List<string>();
        foreach (var value in proposed)
        {
            if (ColumnKindValidator.TryValidate(column, value, out var violation))
            {
                kept.Add(value);
            }
            else
            {
                ctx.RecordSkipped(
                    "must_include", table, column.Name, $"dropped value '{value}': {violation}", evidence);
            }
        }

        // The union is sorted and compared ordinally, so values differing only in case both stay.
        // With a stored floor [B, A] and proposed values [C, a], the new floor is [A, B, C, a].
        var union = new SortedSet<string>(StringComparer.Ordinal);
        if (column.MustInclude is not null)
        {
            union.UnionWith(column.MustInclude);
        }

        union.UnionWith(kept);

        // Reached only when the column had no floor and none of the proposed values passed
        // validation.
        if (union.Count == 0)
        {
            ctx.RecordSkipped(
                "must_include", table, column.Name, "no values fit the column", evidence);
            return column;
        }

        // SetEquals ignores the order and duplicates of the stored floor: a stored [B, A] with
        // proposed [A] is the same set, so it is recorded as skipped and the stored order is kept.
        if (column.MustInclude is not null && union.SetEquals(column.MustInclude))
        {
            ctx.RecordSkipped(
                "must_include", table, column.Name, "all values already present", evidence);
            return column;
        }

        ctx.RecordApplied(
            "must_include",
            table,
            column.Name,
            $"floor values [{string.Join(',', union)}]",
            evidence);
        // The stored floor is the union in sorted ordinal order, not the order the values were
        // proposed in.
        return column with { MustInclude = [.. union] };
    }

    /// <summary>
    /// Sets the column's null fraction, and the matching foreign key's null fraction when the
    /// column is a foreign-key column. A value outside the unit interval, a primary-key column and
    /// a NOT NULL column are refused.
    /// </summary>
    private static TestbedTableState ApplyNullFractionOverride(
        TestbedTableState table,
        int columnIndex,
        double value,
        ColumnEnrichmentEntry entry,
        EnrichmentContext ctx)
    {
        var column = table.Columns[columnIndex];
        // Domain check up front, before the constraint refusals.
        if (ctx.RejectIfOutsideUnitInterval(
            value,
            "null_fraction_override",
            $"{entry.Table}.{entry.Column}",
            "value"))
        {
            return table;
        }

        // Primary-key membership is tested by name, ignoring case. A column refused here keeps its
        // null fraction and no foreign key is touched.
        if (table.PrimaryKey.Contains(column.Name, StringComparer.OrdinalIgnoreCase)
            || !column.Nullable)
        {
            ctx.Errors.Add(
                $"null_fraction_override: {entry.Table}.{entry.Column} rejected "
                + "(column is a primary key or NOT NULL; a constraint bounds the override).");
            return table;
        }

        // The column is written first so the foreign-key lookup below reads the updated table.
        table = table.WithColumnAt(
            columnIndex,
            column with { NullFraction = value });
        // When the column is also a single-column foreign key, that key gets the same null
        // fraction so the two figures agree; group edges are not touched.
        var foreignKeyIndex = table.FindForeignKeyIndex(column.Name);
        if (foreignKeyIndex >= 0)
        {
            var updated = table.ForeignKeys.ToList();
            updated[foreignKeyIndex] = updated[foreignKeyIndex] with { NullFraction = value };
            table = table with { ForeignKeys = updated };
        }

        ctx.RecordApplied(
            "null_fraction_override",
            entry.Table,
            entry.Column,
            $"set null fraction {value.ToString(CultureInfo.InvariantCulture)}",
            entry.SourceEvidence);
        return table;
    }

    /// <summary>
    /// Lands the contract-fact merge plan: report and skipped records from validation,
    /// constraint directives applied with individual refusal, then uncovered row counts and
    /// stale-pin reports over the final state.
    /// </summary>
    internal EnrichmentWorkingState ApplyContractFactPlan(ContractFactMergePlan plan, EnrichmentContext ctx)
    {
        // Report lines and skips from validation are copied first. The directives then run one by
        // one, and only after all of them are row counts raised and stale pins reported, because
        // both of those read the must-include floors the directives have just set.
        ctx.FactReport.AddRange(plan.Report);
        foreach (var skip in plan.Skips)
        {
            // Each skip's evidence is its sources rendered and joined with "; ".
            ctx.RecordSkipped(
                "contract_facts",
                skip.Table,
                skip.Column,
                skip.Reason,
                string.Join("; ", skip.Sources.Select(source => source.Render())));
        }

        // Directives run in plan order; a refused directive is undone before the next one starts,
        // so later directives see only accepted changes.
        foreach (var directive in plan.Directives)
        {
            ApplyDirective(directive, ctx);
        }

        RaiseRowCountsForPins(plan, ctx);
        ReportStalePins(plan, ctx);
        return this;
    }

    /// <summary>
    /// Applies one directive against a scratch context; a refusal (or a foreign key that would
    /// close a reference cycle) restores the tables and is reported against every source fact.
    /// </summary>
    private void ApplyDirective(ContractFactDirective directive, EnrichmentContext ctx)
    {
        // A directive the current state already satisfies is recorded as skipped and not run
        // again.
        if (directive.IsSatisfiedBy(this))
        {
            ctx.RecordSkipped(directive.Type, directive.Table, directive.Column, "already applied", directive.Evidence);
            return;
        }

        // Read before the directive runs, because afterwards the column holds the new enum and the
        // values it replaced are gone.
        var replaced = ProposedEnumReplacedBy(directive);
        // Every merge replaces table records rather than editing them, so a copy of the list is
        // enough to undo table changes.
        var snapshot = SnapshotTables();
        // A fresh context keeps this directive's errors apart, so the HasErrors test below sees
        // only this directive; the run date is the only value carried over.
        var scratch = new EnrichmentContext { RunDate = ctx.RunDate };
        directive.ApplyTo(this, scratch);
        var failure = scratch.HasErrors ? string.Join(" ", scratch.Errors) : null;
        // Only an FK-chain directive adds an edge, so only it is checked for a reference cycle,
        // across all working tables including the new edge.
        if (failure is null && directive is FkChainDirective)
        {
            var cycle = FkCycleDetector.FindCycle(_tables);
            if (cycle is not null)
            {
                failure = "the inferred foreign key would close a reference cycle: " + string.Join(" -> ", cycle);
            }
        }

        if (failure is not null)
        {
            // Writes every snapshot position back into _tables, undoing every table change this
            // directive made, including changes made before it hit its error.
            RestoreTables(snapshot);
            foreach (var source in directive.Sources)
            {
                // A directive with no column is reported with an empty column list; one report is
                // added per source fact.
                IReadOnlyList<string> columns = directive.Column is not null ? [directive.Column] : [];
                ctx.FactReport.Add(new ContractFactReport(
                    source.Object,
                    directive.Table,
                    columns,
                    directive.Type,
                    null,
                    "directive not made: " + failure,
                    RenderSpans(source.Evidence)));
            }

            return;
        }

        // Accepted temporal alignments are kept in DerivedAlignments, so callers can read which
        // alignments contract facts produced.
        if (directive is TemporalAlignmentDirective alignment)
        {
            DerivedAlignments.Add(alignment.Entry);
        }

        // The scratch records reach the caller's context only on success; a record without its own
        // evidence takes the directive's evidence. An inferred_enum change that overwrote a
        // different proposed enum gets the old values appended, for example " (replaces proposed
        // [A,B])".
        ctx.Applied.AddRange(scratch.Applied.Select(change => change with
        {
            Detail = replaced is not null && change.Type == "inferred_enum"
                ? change.Detail + " (replaces proposed [" + replaced + "])"
                : change.Detail,
            SourceEvidence = change.SourceEvidence ?? directive.Evidence,
        }));
        ctx.Skipped.AddRange(scratch.Skipped.Select(change => change with
        {
            SourceEvidence = change.SourceEvidence ?? directive.Evidence,
        }));
    }

    /// <summary>The proposed enum an inferred_enum directive replaces, or null.</summary>
    private string? ProposedEnumReplacedBy(ContractFactDirective directive)
    {
        // Returns the current values only when the directive is a column-enrichment inferred_enum,
        // its table and column exist, the column's enum was itself inferred, and the values differ
        // from the directive's in content or order. A declared enum gives null, since
        // ApplyInferredEnum keeps it anyway.
        if (directive is ColumnEnrichmentDirective enrichment
            && directive.Type == "inferred_enum"
            && TryGetTableIndex(directive.Table, out var tableIndex)
            && this[tableIndex].FindColumn(enrichment.Entry.Column) is { } column
            && column.Enum is { } current
            && column.EnumInferred
            && !current.SequenceEqual(enrichment.Entry.InferredEnum, StringComparer.Ordinal))
        {
            return string.Join(",", current);
        }

        return null;
    }

    /// <summary>
    /// Raises a table's row count so every must-include value has its own row; an ETL load target
    /// generates no rows, so its pins are reported instead.
    /// </summary>
    private void RaiseRowCountsForPins(ContractFactMergePlan plan, EnrichmentContext ctx)
    {
        // Only must_include directives count, grouped by table name ignoring case; a group whose
        // table is not found is passed over.
        var groups = plan.Directives
            .Where(d => d.Type == "must_include")
            .GroupBy(d => d.Table, StringComparer.OrdinalIgnoreCase);
        foreach (var group in groups)
        {
            if (!TryGetTableIndex(group.Key, out var tableIndex))
            {
                continue;
            }

            var table = this[tableIndex];
            // The largest floor on any column sets the minimum row count, so each pinned value of
            // that column can get a row of its own. With floors of 2 and 5 values and a row count
            // of 3, the count becomes 5; a row count of 5 or more is left alone. A table with no
            // floors gives 0.
            var needed = table.Columns.Max(column => column.MustInclude?.Count ?? 0);
            if (table.RowCount >= needed)
            {
                continue;
            }

            // Evidence is every distinct rendered source across the group's directives, joined
            // with "; ".
            var evidence = string.Join(
                "; ",
                group.SelectMany(d => d.Sources)
                    .Select(source => source.Render())
                    .Distinct(StringComparer.Ordinal));
            // An ETL load target keeps its row count; instead one report per distinct rendered
            // source says its some-rows values will have no row.
            if (table.IsEtlLoadTarget)
            {
                foreach (var source in group.SelectMany(d => d.Sources).DistinctBy(s => s.Render()))
                {
                    ctx.FactReport.Add(new ContractFactReport(
                        source.Object,
                        table.Object,
                        Array.Empty<string>(),
                        "value_set",
                        "some",
                        "the table is an ETL load target and generates no rows, so its some-rows values have no row",
                        RenderSpans(source.Evidence)));
                }

                continue;
            }

            // The message below reads RowCount from the record captured before this update, so it
            // shows the old count next to the new one.
            this[tableIndex] = table with { RowCount = needed };
            ctx.RecordApplied(
                "contract_facts",
                table.Object,
                null,
                $"row count raised from {table.RowCount} to {needed} so every some-rows value has its own row",
                evidence);
        }
    }

    /// <summary>Reports pinned values that an all-rows value set no longer admits.</summary>
    private void ReportStalePins(ContractFactMergePlan plan, EnrichmentContext ctx)
    {
        // For each all-rows value set, pins on the matching column are compared by canonical key,
        // so a pin spelled differently from an allowed value but with the same key is not
        // reported. Unknown tables and columns without pins are passed over.
        foreach (var allowed in plan.Allowed)
        {
            if (!TryGetTableIndex(allowed.Table, out var tableIndex))
            {
                continue;
            }

            var column = this[tableIndex].FindColumn(allowed.Column);
            if (column?.MustInclude is not { } pins)
            {
                continue;
            }

            // CanonicalKey gets the column so the pin is normalised by the column's own kind
            // before it is looked up in the allowed keys.
            var stale = pins
                .Where(pin => !allowed.Keys.Contains(ContractFactMerger.CanonicalKey(column, pin)))
                .ToArray();
            if (stale.Length == 0)
            {
                continue;
            }

            // One report per column lists every stale pin; the pins themselves stay in
            // must_include for the author to remove.
            ctx.FactReport.Add(new ContractFactReport(
                allowed.Objects,
                allowed.Table,
                [allowed.Column],
                "value_set",
                "all",
                $"pinned value(s) {string.Join(", ", stale.Select(v => "'" + v + "'"))} violate the all-rows set "
                + $"stated by {allowed.Objects}; remove them from must_include",
                string.Empty));
        }
    }

    /// <summary>
    /// Null while no fact has been accepted and the input state had none. ToState keeps the
    /// original facts when this list is null or empty.
    /// </summary>
    internal List<ContractFactState>? ContractFacts { get; private set; }

    /// <summary>
    /// Validates and records a group of contract facts; a fact already held is skipped.
    /// </summary>
    internal EnrichmentWorkingState ApplyContractFacts(ContractFactGroupEntry group, EnrichmentContext ctx)
    {
        // Each fact is judged on its own: errorsBefore is the error count before this fact, so an
        // error from an earlier fact or entry does not block a later one.
        for (var i = 0; i < group.Facts.Count; i++)
        {
            var fact = group.Facts[i];
            var label = group.Label(i);
            var errorsBefore = ctx.Errors.Count;
            // Kind, rows and evidence errors are recorded, but ResolveFact still runs, so table
            // and column errors for the same fact come out in the same pass.
            if (!ContractFactKinds.All.Contains(fact.Kind))
            {
                ctx.Errors.Add(
                    $"{label}: kind '{fact.Kind}' is not one of: {string.Join(", ", ContractFactKinds.Ordered)}.");
            }

            if (fact.Rows is not null && !ContractFactRows.Ordered.Contains(fact.Rows))
            {
                ctx.Errors.Add(
                    $"{label}: rows '{fact.Rows}' is not one of: {string.Join(", ", ContractFactRows.Ordered)}.");
            }

            if (fact.Evidence.Count == 0)
            {
                ctx.Errors.Add(label + ": a fact needs at least one evidence span.");
            }

            // A fact is kept only when ResolveFact returned a state and no error was added while
            // checking this fact.
            var accepted = ResolveFact(group, fact, label, ctx);
            if (accepted is null || ctx.Errors.Count > errorsBefore)
            {
                continue;
            }

            // Created on the first accepted fact when the state had none.
            ContractFacts ??= [];
            // An exact repeat, as IsSameFact judges it, is recorded as skipped rather than as an
            // error, so feeding the same group twice adds nothing the second time.
            if (ContractFacts.Any(held => IsSameFact(held, accepted)))
            {
                ctx.RecordSkipped(
                    "contract_facts",
                    accepted.Table,
                    JoinedColumns(accepted),
                    "already recorded: " + Describe(accepted),
                    RenderSpans(accepted));
            }
            else
            {
                ContractFacts.Add(accepted);
                ctx.RecordApplied(
                    "contract_facts",
                    accepted.Table,
                    JoinedColumns(accepted),
                    Describe(accepted),
                    RenderSpans(accepted));
            }
        }

        return this;
    }

    /// <summary>
    /// The name is looked up among working tables first and then among views of the original state.
    /// For a table, column names are replaced by the table's own spelling; unknown ones are
    /// reported and left out, but a state is still returned and the caller's error count then drops
    /// it.
    /// </summary>
    private ContractFactState? ResolveFact(
        ContractFactGroupEntry group, ContractFactEntry fact, string label, EnrichmentContext ctx)
    {
        if (!TryGetTableIndex(fact.Table, out var tableIndex))
        {
            var view = FindView(fact.Table);
            if (view is not null)
            {
                return ResolveViewFact(group, fact, view, label, ctx);
            }

            ctx.Errors.Add(label + ": table '" + fact.Table + "' does not exist.");
            return null;
        }

        var table = this[tableIndex];
        var columns = new List<string>(fact.Columns.Count);
        foreach (var name in fact.Columns)
        {
            var column = table.FindColumn(name);
            if (column is not null)
            {
                columns.Add(column.Name);
            }
            else
            {
                ctx.Errors.Add($"{label}: column '{fact.Table}.{name}' does not exist.");
            }
        }

        // Other must name a column as table.column; it is stored in canonical spelling, and an
        // unresolved reference is reported and stored as null.
        string? other = null;
        if (fact.Other is not null)
        {
            other = ResolveReference(fact.Other);
            if (other is null)
            {
                ctx.Errors.Add(label + ": other '" + fact.Other + "' does not resolve to a table column.");
            }
        }

        return new ContractFactState
        {
            Object = group.Object,
            Table = table.Object,
            Columns = columns,
            Kind = fact.Kind,
            Values = [.. fact.Values ?? Array.Empty<string>()],
            Other = other,
            Rows = fact.Rows,
            Evidence = [.. fact.Evidence.Select(PersistedSpan)],
        };
    }

    /// <summary>
    /// The view named <paramref name="name"/>: an exact match, else the single view with the same
    /// name key, else the single view matching by suffix.
    /// </summary>
    private TestbedConstraintSourceState? FindView(string name)
    {
        // Views are the original state's constraint sources whose ObjectType is VIEW, compared
        // ignoring case; views are never changed by this class.
        var views = _original.ConstraintSources
            .Where(source => string.Equals(source.ObjectType, "VIEW", StringComparison.OrdinalIgnoreCase))
            .ToArray();
        var exact = views.FirstOrDefault(v => string.Equals(v.Object, name, StringComparison.OrdinalIgnoreCase));
        if (exact is not null)
        {
            return exact;
        }

        // The name-key and suffix steps return a view only when exactly one candidate matches; two
        // or more matches give null, the same as none.
        var byKey = views
            .Where(v => IdentifierNormalizer.NameKey(v.Object) == IdentifierNormalizer.NameKey(name))
            .ToArray();
        if (byKey.Length == 1)
        {
            return byKey[0];
        }

        var bySuffix = views.Where(v => IdentifierNormalizer.SameTableBySuffix(v.Object, name)).ToArray();
        return bySuffix.Length == 1 ? bySuffix[0] : null;
    }

    /// <summary>
    /// Views have no working columns here, so the fact's columns are copied as given without
    /// checks, and Table takes the view's stored name.
    /// </summary>
    private ContractFactState ResolveViewFact(
        ContractFactGroupEntry group,
        ContractFactEntry fact,
        TestbedConstraintSourceState view,
        string label,
        EnrichmentContext ctx)
    {
        string? other = null;
        if (fact.Other is not null)
        {
            other = ResolveReference(fact.Other);
            if (other is null)
            {
                ctx.Errors.Add(label + ": other '" + fact.Other + "' does not resolve to a table column.");
            }
        }

        return new ContractFactState
        {
            Object = group.Object,
            Table = view.Object,
            Columns = [.. fact.Columns],
            Kind = fact.Kind,
            Values = [.. fact.Values ?? Array.Empty<string>()],
            Other = other,
            Rows = fact.Rows,
            Evidence = [.. fact.Evidence.Select(PersistedSpan)],
        };
    }

    /// <summary>
    /// The file path is normalised through SourceSpanVerifier.PersistedPath; line and quote are
    /// copied as given.
    /// </summary>
    private static SourceSpanState PersistedSpan(SourceSpanEntry span) =>
        new()
        {
            File = SourceSpanVerifier.PersistedPath(span.File),
            Line = span.Line,
            Quote = span.Quote,
        };

    /// <summary>A <c>table.column</c> reference in its canonical spelling, or null.</summary>
    private string? ResolveReference(string reference)
    {
        // Succeeds only when the table part is non-empty and both table and column exist; the
        // result uses the stored spellings, so "orders.id" against a table stored as ORDERS with
        // column ID gives "ORDERS.ID".
        var (tableName, columnName) = IdentifierNormalizer.SplitTableAndColumn(reference);
        if (tableName.Length > 0
            && TryGetTableIndex(tableName, out var tableIndex)
            && this[tableIndex].FindColumn(columnName) is { } column)
        {
            return this[tableIndex].Object + "." + column.Name;
        }

        return null;
    }

    /// <summary>
    /// Object, table, columns and other compare ignoring case; kind, values and rows compare
    /// ordinally. Columns, values and evidence must match in the same order, so the same columns
    /// listed in another order count as a new fact.
    /// </summary>
    private static bool IsSameFact(ContractFactState held, ContractFactState next) =>
        string.Equals(held.Object, next.Object, StringComparison.OrdinalIgnoreCase)
        && string.Equals(held.Table, next.Table, StringComparison.OrdinalIgnoreCase)
        && held.Columns.SequenceEqual(next.Columns, StringComparer.OrdinalIgnoreCase)
        && string.Equals(held.Kind, next.Kind, StringComparison.Ordinal)
        && held.Values.SequenceEqual(next.Values, StringComparer.Ordinal)
        && string.Equals(held.Other, next.Other, StringComparison.OrdinalIgnoreCase)
        && string.Equals(held.Rows, next.Rows, StringComparison.Ordinal)
        && held.Evidence.SequenceEqual(next.Evidence);

    /// <summary>
    /// Null when the fact has no columns, so the applied or skipped record carries no column.
    /// </summary>
    private static string? JoinedColumns(ContractFactState fact) =>
        fact.Columns.Count != 0 ? string.Join(", ", fact.Columns) : null;

    /// <summary>
    /// Builds a one-line summary from only the parts present: kind K on table T with columns A and
    /// B, values x and y, and rows all gives "K on T(A, B) [x, y] on all rows".
    /// </summary>
    private static string Describe(ContractFactState fact)
    {
        var columns = fact.Columns.Count == 0 ? string.Empty : "(" + string.Join(", ", fact.Columns) + ")";
        var values = fact.Values.Count == 0 ? string.Empty : " [" + string.Join(", ", fact.Values) + "]";
        var other = fact.Other is null ? string.Empty : " with " + fact.Other;
        var rows = fact.Rows is null ? string.Empty : " on " + fact.Rows + " rows";
        return $"{fact.Kind} on {fact.Table}{columns}{values}{other}{rows}";
    }

    internal static string RenderSpans(ContractFactState fact) => RenderSpans(fact.Evidence);

    /// <summary>
    /// Each span renders as file:line "quote", and spans are joined with "; ".
    /// </summary>
    internal static string RenderSpans(IEnumerable<SourceSpanState> spans) =>
        string.Join("; ", spans.Select(span => $"{span.File}:{span.Line} \"{span.Quote}\""));

    /// <summary>Validates and upserts a correlated group spanning two or more tables.</summary>
    internal EnrichmentWorkingState ApplyCorrelatedGroup(CorrelatedGroupEntry entry, EnrichmentContext ctx)
    {
        // Every check below runs and records its error before the single return, so one pass
        // reports all problems; the label stands in for a missing id in the messages.
        var id = entry.GroupId;
        var label = string.IsNullOrWhiteSpace(id) ? "<missing group_id>" : id;
        if (string.IsNullOrWhiteSpace(id))
        {
            ctx.Errors.Add("correlated_groups: entry is missing a group_id.");
        }

        // A correlated group links values across tables, so it must list at least two.
        if (entry.Tables.Count < 2)
        {
            ctx.Errors.Add("correlated_groups: group '" + label + "' must span at least 2 tables.");
        }

        if (entry.TupleColumns.Count == 0)
        {
            ctx.Errors.Add("correlated_groups: group '" + label + "' has no tuple_columns.");
        }

        // Fewer than three sample tuples is refused.
        if (entry.SampleTuples.Count < 3)
        {
            ctx.Errors.Add("correlated_groups: group '" + label + "' must supply at least 3 sample_tuples.");
        }

        if (entry.Repeat < 1)
        {
            ctx.Errors.Add("correlated_groups: group '" + label + "' repeat must be >= 1.");
        }

        // Every sample tuple needs one value per tuple column: with tuple_columns [A.x, B.y], a
        // tuple of three values is reported with arity 3, expected 2.
        foreach (var tuple in entry.SampleTuples)
        {
            if (tuple.Count != entry.TupleColumns.Count)
            {
                ctx.Errors.Add(
                    $"correlated_groups: group '{label}' has a sample tuple of arity {tuple.Count}, "
                    + $"expected {entry.TupleColumns.Count}.");
            }
        }

        // An unknown table is reported and its columns are not checked, since there is no table to
        // look them up in.
        foreach (var groupTable in entry.Tables)
        {
            if (!TryGetTableIndex(groupTable.Table, out var tableIndex))
            {
                ctx.Errors.Add(
                    $"correlated_groups: group '{label}' references unknown table '{groupTable.Table}'.");
                continue;
            }

            var table = this[tableIndex];
            foreach (var column in groupTable.Columns)
            {
                if (table.FindColumnIndex(column) < 0)
                {
                    ctx.Errors.Add(
                        $"correlated_groups: group '{label}' references unknown column '{groupTable.Table}.{column}'.");
                }
            }
        }

        // Each tuple column is split into table and column and must be listed, ignoring case,
        // under that table in tables[]; "A.x" needs an entry for table A whose columns include x.
        foreach (var tupleColumn in entry.TupleColumns)
        {
            var (tcTable, tcColumn) = IdentifierNormalizer.SplitTableAndColumn(tupleColumn);
            if (!entry.Tables.Any(gt =>
                    string.Equals(gt.Table, tcTable, StringComparison.OrdinalIgnoreCase)
                    && gt.Columns.Contains(tcColumn, StringComparer.OrdinalIgnoreCase)))
            {
                ctx.Errors.Add(
                    $"correlated_groups: group '{label}' tuple column '{tupleColumn}' is not covered by its tables[].");
            }
        }

        // Nothing is stored while ctx holds errors.
        if (ctx.HasErrors)
        {
            return this;
        }

        // The entry's lists are copied into new collections on the state record, and each sample
        // tuple becomes its own array.
        var group = new CorrelatedGroupState
        {
            GroupId = id,
            Tables = [.. entry.Tables.Select(t => new CorrelatedGroupTableState
            {
                Table = t.Table,
                Columns = [.. t.Columns],
            })],
            TupleColumns = [.. entry.TupleColumns],
            SampleTuples = [.. entry.SampleTuples.Select(t => (IReadOnlyList<string>)t.ToArray())],
            Repeat = entry.Repeat,
        };
        // Upsert by exact, case-sensitive group id: a group with the same id is replaced in place,
        // otherwise the group is appended.
        CorrelatedGroups.UpsertBy(group, g => string.Equals(g.GroupId, id, StringComparison.Ordinal));
        ctx.RecordApplied(
            "correlated_groups",
            null,
            null,
            $"'{id}' upserted ({entry.Tables.Count} tables, {entry.SampleTuples.Count} tuples, repeat {entry.Repeat})",
            null);
        return this;
    }

    /// <summary>
    /// Same as calling the constructor.
    /// </summary>
    public static EnrichmentWorkingState From(TestbedState state) => new(state);

    /// <summary>
    /// Filled by ApplyDirective with the entries of accepted temporal-alignment directives, in the
    /// order they were accepted.
    /// </summary>
    internal List<TemporalAlignmentEntry> DerivedAlignments { get; } = [];

    /// <summary>
    /// Copies every list of the input state, so the working state can change its lists without
    /// touching the input's. The table and source records themselves are shared until a merge
    /// replaces them.
    /// </summary>
    public EnrichmentWorkingState(TestbedState state)
    {
        _original = state;
        _tables = state.Tables.ToList();
        _indexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < _tables.Count; i++)
        {
            _indexByName[_tables[i].Object] = i;
        }

        _constraintSources = state.ConstraintSources.ToList();
        _sourceIndexByObject = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < _constraintSources.Count; i++)
        {
            // TryAdd keeps the first object of a duplicated name; the table index above keeps the
            // last.
            _sourceIndexByObject.TryAdd(_constraintSources[i].Object, i);
        }

        CorrelatedGroups = state.CorrelatedGroups.ToList();
        TemporalWindowBindings = state.TemporalWindowBindings.ToList();
        PredicateFills = state.PredicateFills.ToList();
        // Stays null when the input had no contract facts, so ToState can fall back to the
        // original.
        ContractFacts = state.ContractFacts?.ToList();
    }

    public List<CorrelatedGroupState> CorrelatedGroups { get; }

    public List<TemporalWindowBindingState> TemporalWindowBindings { get; }

    public List<PredicateFillState> PredicateFills { get; }

    public IReadOnlyList<TestbedTableState> Tables => _tables;

    public IReadOnlyList<TestbedConstraintSourceState> ConstraintSources => _constraintSources;

    public bool TryGetConstraintSourceIndex(string obj, out int index) =>
        _sourceIndexByObject.TryGetValue(obj, out index);

    /// <summary>
    /// A new list holding the same table records; enough for rollback because merges replace
    /// records rather than edit them.
    /// </summary>
    private List<TestbedTableState> SnapshotTables() => _tables.ToList();

    /// <summary>
    /// Writes each snapshot position back; this matches because _tables keeps its length for the
    /// whole run.
    /// </summary>
    private void RestoreTables(List<TestbedTableState> snapshot)
    {
        for (var i = 0; i < snapshot.Count; i++)
        {
            _tables[i] = snapshot[i];
        }
    }

    public bool TryGetTableIndex(string table, out int index) =>
        _indexByName.TryGetValue(table, out index);

    /// <summary>
    /// The setter replaces a table by position without touching _indexByName, so a replacement has
    /// to keep the same Object name for name lookups to keep finding it; every merge here uses
    /// `with`, which keeps it.
    /// </summary>
    public TestbedTableState this[int index]
    {
        get => _tables[index];
        set => _tables[index] = value;
    }

    /// <summary>
    /// Lookup ignores case; an unknown id returns an empty list. Branches come from the original
    /// state, not the working lists.
    /// </summary>
    public IReadOnlyList<ProcedureBranchState> FindBranches(string globalBranchId)
    {
        _branchesByGlobalId ??= BuildBranchIndex(_original);
        return _branchesByGlobalId.TryGetValue(globalBranchId, out var branches)
            ? branches
            : new List<ProcedureBranchState>();
    }

    /// <summary>
    /// Shared wrapper for table-scoped sections: an unknown table adds an error tagged with the
    /// section name and merge is not called; otherwise merge's result replaces the table at its
    /// position, even when merge returned the table unchanged.
    /// </summary>
    private EnrichmentWorkingState MergeTable(
        string tableName,
        string section,
        EnrichmentContext ctx,
        Func<TestbedTableState, TestbedTableState> merge)
    {
        if (!TryGetTableIndex(tableName, out var index))
        {
            ctx.Errors.Add(section + ": table '" + tableName + "' does not exist.");
            return this;
        }

        this[index] = merge(this[index]);
        return this;
    }

    /// <summary>
    /// Copies each working list into a new collection on a copy of the original. ContractFacts
    /// falls back to the original's facts when the working list is null or empty, so an empty list
    /// never replaces them.
    /// </summary>
    public TestbedState ToState() =>
        _original with
        {
            Tables = [.. _tables],
            ConstraintSources = [.. _constraintSources],
            CorrelatedGroups = [.. CorrelatedGroups],
            TemporalWindowBindings = [.. TemporalWindowBindings],
            PredicateFills = [.. PredicateFills],
            ContractFacts = ContractFacts is { Count: > 0 } ? [.. ContractFacts] : _original.ContractFacts,
        };

    private void ReplaceConstraintSource(int index, TestbedConstraintSourceState source)
    {
        _constraintSources[index] = source;
    }

    /// <summary>
    /// Groups every branch of every object implementing ITestbedBranchSource under the global id
    /// the source builds from the branch id. Ids compare ignoring case, and branches sharing an id
    /// stay together in the order they were met.
    /// </summary>
    private static Dictionary<string, List<ProcedureBranchState>> BuildBranchIndex(TestbedState state)
    {
        var index = new Dictionary<string, List<ProcedureBranchState>>(StringComparer.OrdinalIgnoreCase);
        foreach (var source in state.GetObjects().OfType<ITestbedBranchSource>())
        {
            foreach (var branch in source.Branches)
            {
                var globalId = source.BranchGlobalId(branch.BranchId);
                if (!index.TryGetValue(globalId, out var branches))
                {
                    index[globalId] = branches = [];
                }

                branches.Add(branch);
            }
        }

        return index;
    }

    /// <summary>
    /// Adds an inferred foreign key from the child column to the parent key column, or retracts a
    /// previously inferred one. An existing declared or inferred edge on the child column wins.
    /// </summary>
    internal EnrichmentWorkingState ApplyFkChain(FkChainEntry entry, EnrichmentContext ctx)
    {
        // Table checks return at once because the column checks need the tables; the column,
        // confidence and hop-depth checks all run, and then stop together at the HasErrors test.
        if (!TryGetTableIndex(entry.ChildTable, out var childIndex))
        {
            ctx.Errors.Add("fk_chains: child table '" + entry.ChildTable + "' does not exist.");
            return this;
        }

        if (!TryGetTableIndex(entry.ParentTable, out var parentIndex))
        {
            ctx.Errors.Add("fk_chains: parent table '" + entry.ParentTable + "' does not exist.");
            return this;
        }

        var child = this[childIndex];
        var childColumnIndex = child.FindColumnIndex(entry.ChildCol);
        if (childColumnIndex < 0)
        {
            ctx.Errors.Add(
                $"fk_chains: child column '{entry.ChildTable}.{entry.ChildCol}' does not exist.");
        }

        var parentColumnIndex = this[parentIndex].FindColumnIndex(entry.ParentCol);
        if (parentColumnIndex < 0)
        {
            ctx.Errors.Add(
                $"fk_chains: parent column '{entry.ParentTable}.{entry.ParentCol}' does not exist.");
        }

        // Confidence must lie in the unit interval; it is stored on the new edge below.
        ctx.RejectIfOutsideUnitInterval(
            entry.Confidence, "fk_chains", entry.ChildTable + "." + entry.ChildCol, "confidence");
        if (entry.HopDepth < 1)
        {
            ctx.Errors.Add(
                $"fk_chains: hop_depth {entry.HopDepth} for {entry.ChildTable}.{entry.ChildCol} must be >= 1.");
        }

        if (ctx.HasErrors)
        {
            return this;
        }

        // Retract is taken only when the flag is true; null counts as false and adds an edge. The
        // column records are passed along so the retract matches on their stored spellings.
        if (entry.Retract == true)
        {
            return RetractFkChain(
                entry,
                childIndex,
                parentIndex,
                child.Columns[childColumnIndex],
                this[parentIndex].Columns[parentColumnIndex],
                ctx);
        }

        // Any edge already on the child column, single or grouped, whatever its parent, wins; the
        // entry is skipped rather than refused.
        var hasForeignKey = child.ForeignKeys.Any(fk =>
            string.Equals(fk.Column, entry.ChildCol, StringComparison.OrdinalIgnoreCase));
        var inGroup = child.ForeignKeyGroups.Any(g =>
            g.ChildColumns.Contains(entry.ChildCol, StringComparer.OrdinalIgnoreCase));
        if (hasForeignKey || inGroup)
        {
            ctx.RecordSkipped("fk_chains", entry.ChildTable, entry.ChildCol, "existing declared/inferred FK", null);
            return this;
        }

        var childColumn = child.Columns[childColumnIndex];
        var parentColumn = this[parentIndex].Columns[parentColumnIndex];
        // Compatibility goes by TypeCategory; the error names both categories so the mismatch can
        // be seen.
        if (!TypeCategory.Compatible(childColumn, parentColumn))
        {
            ctx.Errors.Add(
                $"fk_chains: {entry.ChildTable}.{entry.ChildCol} ({TypeCategory.Of(childColumn)}) is not type-compatible with "
                + $"parent key {entry.ParentTable}.{entry.ParentCol} ({TypeCategory.Of(parentColumn)}).");
            return this;
        }

        // Adds an error and returns true unless the parent column is a referenceable key or
        // implicit_pk is set.
        if (RejectUnlessParentKey(entry, this[parentIndex], parentColumn, ctx))
        {
            return this;
        }

        // The null fraction is the child column's own when set; otherwise the baseline for a
        // nullable column, which depends on whether it has a default; otherwise 0 for NOT NULL.
        // Confidence is always set, which is how IsInferredEdge later tells this edge from a
        // declared one.
        var foreignKey = new ForeignKeyState
        {
            Column = childColumn.Name,
            References = this[parentIndex].Object + "." + parentColumn.Name,
            NullFraction = childColumn.NullFraction
                ?? (childColumn.Nullable ? SpecDefaults.BaselineNullFraction(childColumn.HasDefault) : 0d),
            Confidence = entry.Confidence,
        };
        // child is the record read at the start; nothing changed it since, so appending to its
        // list keeps every existing key.
        this[childIndex] = child with { ForeignKeys = [.. child.ForeignKeys, foreignKey] };

        // implicit_pk also marks the parent column InferredUnique, so later reads of that flag,
        // such as RejectIfUniqueOrKey, treat it as unique.
        if (entry.ImplicitPk == true)
        {
            var parent = this[parentIndex];
            // The parent is read again after the child was stored, so when child and parent are
            // the same table this record already carries the new foreign key.
            var keyIndex = parent.FindColumnIndex(entry.ParentCol);
            this[parentIndex] = parent.WithColumnAt(keyIndex, parent.Columns[keyIndex] with { InferredUnique = true });
            ctx.RecordApplied(
                "fk_chains", entry.ParentTable, entry.ParentCol, "implicit_pk flags parent column InferredUnique", null);
        }

        ctx.RecordApplied(
            "fk_chains",
            entry.ChildTable,
            entry.ChildCol,
            $"-> {entry.ParentTable}.{entry.ParentCol} (confidence {entry.Confidence.ToString(CultureInfo.InvariantCulture)})",
            null);
        return this;
    }

    /// <summary>
    /// Removes an FK that fk_chains inferred; a declared or mined FK cannot be retracted.
    /// </summary>
    private EnrichmentWorkingState RetractFkChain(
        FkChainEntry entry,
        int childIdx,
        int parentIdx,
        ColumnState resolvedChildColumn,
        ColumnState resolvedParentColumn,
        EnrichmentContext ctx)
    {
        // Combining implicit_pk with retract is refused, because a retract removes only the edge
        // and would leave the parent column's inferred uniqueness in place.
        if (entry.ImplicitPk == true)
        {
            ctx.Errors.Add(
                $"fk_chains: {entry.ChildTable}.{entry.ChildCol}: implicit_pk cannot be combined with "
                + "retract; a retract removes only the inferred FK and leaves the parent column's inferred "
                + "uniqueness as it is.");
            return this;
        }

        var child = this[childIdx];
        var childColumn = resolvedChildColumn.Name;
        var parentTable = this[parentIdx].Object;
        var parentColumn = resolvedParentColumn.Name;
        var target = entry.ParentTable + "." + entry.ParentCol;
        // Keeps every foreign key except inferred edges from this child column to this parent
        // table and column; fewer kept than before means at least one edge was retracted.
        var kept = child.ForeignKeys
            .Where(fk => !IsInferredEdge(fk, childColumn, parentTable, parentColumn))
            .ToList();
        if (kept.Count < child.ForeignKeys.Count)
        {
            this[childIdx] = child with { ForeignKeys = kept };
            ctx.RecordApplied("fk_chains", entry.ChildTable, entry.ChildCol, "retracted -> " + target, null);
            return this;
        }

        // Nothing was removed, but a matching edge still exists, so it is a declared or mined one
        // and cannot be retracted; with no edge at all the entry is only skipped.
        if (child.HasForeignKeyEdgeOnKeys(parentTable, [childColumn], [parentColumn]))
        {
            ctx.Errors.Add(
                $"fk_chains: cannot retract {entry.ChildTable}.{entry.ChildCol} -> {target}: it is a "
                + "declared or mined foreign key, and only an FK that fk_chains inferred can be retracted.");
            return this;
        }

        ctx.RecordSkipped(
            "fk_chains", entry.ChildTable, entry.ChildCol, "no inferred FK -> " + target + " to retract", null);
        return this;
    }

    /// <summary>
    /// An edge counts as inferred only when it carries a Confidence, which ApplyFkChain sets on
    /// every edge it adds; names compare ignoring case.
    /// </summary>
    private static bool IsInferredEdge(
        ForeignKeyState fk, string childColumn, string parentTable, string parentColumn) =>
        fk.Confidence.HasValue
        && string.Equals(fk.Column, childColumn, StringComparison.OrdinalIgnoreCase)
        && string.Equals(fk.ParentTable, parentTable, StringComparison.OrdinalIgnoreCase)
        && string.Equals(fk.ReferencedColumn, parentColumn, StringComparison.OrdinalIgnoreCase);

    private static bool RejectUnlessParentKey(
        FkChainEntry entry, TestbedTableState parent, ColumnState parentKeyColumn, EnrichmentContext ctx)
    {
        // A parent with no referenceable key columns accepts any column; implicit_pk accepts any
        // column too.
        var keys = parent.ReferenceableKeyColumns();
        if (keys.Count == 0 || keys.Contains(parentKeyColumn.Name) || entry.ImplicitPk == true)
        {
            return false;
        }

        ctx.Errors.Add(
            $"fk_chains: {entry.ParentTable}.{entry.ParentCol} is not a key of {entry.ParentTable} "
            + $"(key: {string.Join(", ", keys.Order(StringComparer.OrdinalIgnoreCase))}), so {entry.ChildTable}.{entry.ChildCol} "
            + "cannot reference it. A join on a non-key column is a peer join: emit it under correlated_groups, "
            + "or set implicit_pk only if " + entry.ParentCol + " is unique in the source.");
        return true;
    }

    /// <summary>
    /// Adds a row-scoped join: a number of the table's rows take their column value from a parent
    /// key column for the view or procedure that joins them.
    /// </summary>
    internal EnrichmentWorkingState ApplyJoinRows(JoinRowsEntry entry, EnrichmentContext ctx)
    {
        // Every input check runs first and adds its error; a single guard below then returns, so
        // one pass reports every problem.
        var label = entry.Table + "." + entry.Column;
        if (!TryGetTableIndex(entry.Table, out var tableIndex))
        {
            ctx.Errors.Add("join_rows: table '" + entry.Table + "' does not exist.");
            return this;
        }

        var table = this[tableIndex];
        var columnIndex = table.FindColumnIndex(entry.Column);
        if (columnIndex < 0)
        {
            ctx.Errors.Add("join_rows: column '" + label + "' does not exist.");
        }

        var (parentTableName, parentColumnName) = IdentifierNormalizer.SplitTableAndColumn(entry.Parent);
        var parentIndex = -1;
        var parentColumnIndex = -1;
        // The parent must split into a non-empty table and column. The else-if chain stops at the
        // first failure, so an unknown table does not also produce a column error.
        if (parentTableName.Length == 0 || parentColumnName.Length == 0)
        {
            ctx.Errors.Add($"join_rows: parent '{entry.Parent}' for {label} must be '<table>.<column>'.");
        }
        else if (!TryGetTableIndex(parentTableName, out parentIndex))
        {
            ctx.Errors.Add("join_rows: parent table '" + parentTableName + "' does not exist.");
        }
        else if ((parentColumnIndex = this[parentIndex].FindColumnIndex(parentColumnName)) < 0)
        {
            ctx.Errors.Add($"join_rows: parent column '{parentTableName}.{parentColumnName}' does not exist.");
        }

        // rows must lie between 1 and MaxJoinRowsPerTable for a single entry; the table-wide sum
        // is checked later.
        if (entry.Rows < 1)
        {
            ctx.Errors.Add($"join_rows: rows {entry.Rows} for {label} must be >= 1.");
        }
        else if (entry.Rows > MaxJoinRowsPerTable)
        {
            ctx.Errors.Add(
                $"join_rows: rows {entry.Rows} for {label} is above the limit of {MaxJoinRowsPerTable} rows for one table.");
        }

        if (string.IsNullOrWhiteSpace(entry.User))
        {
            ctx.Errors.Add("join_rows: user for " + label + " must name the view or procedure that joins it.");
        }

        // Repeats the failed conditions so the indexes used below are known valid;
        // parentColumnIndex stays -1 whenever parent resolution failed at any step.
        if (columnIndex < 0
            || parentColumnIndex < 0
            || entry.Rows < 1
            || entry.Rows > MaxJoinRowsPerTable
            || string.IsNullOrWhiteSpace(entry.User))
        {
            return this;
        }

        var parent = this[parentIndex];
        var column = table.Columns[columnIndex];
        var parentColumn = parent.Columns[parentColumnIndex];
        // A column cannot take values from its own table, because the parent's rows must exist
        // before the child's are generated.
        if (parentIndex == tableIndex)
        {
            ctx.Errors.Add(
                $"join_rows: {label} cannot take its values from {entry.Parent}, a column of its own table; "
                + "a table is never generated before itself.");
            return this;
        }

        // Identity and computed columns are filled by generation, so a join cannot supply their
        // values.
        if (column.IsIdentity || column.IsComputed == true)
        {
            ctx.Errors.Add(
                $"join_rows: {label} is an {(column.IsIdentity ? "identity" : "computed")} column; generation owns its values.");
            return this;
        }

        // A derived column is recomputed on every row, which would overwrite any joined value.
        if (column.Derivation is not null)
        {
            ctx.Errors.Add(
                "join_rows: " + label
                + " is derived from another column, which computes its value on every row, so a join cannot set it.");
            return this;
        }

        if (!TypeCategory.Compatible(column, parentColumn))
        {
            ctx.Errors.Add(
                $"join_rows: {label} ({TypeCategory.Of(column)}) is not type-compatible with "
                + $"parent key {parent.Object}.{parentColumn.Name} ({TypeCategory.Of(parentColumn)}).");
            return this;
        }

        // As in RejectUnlessParentKey, a parent with no referenceable keys accepts any column, but
        // there is no implicit_pk override here.
        var keys = parent.ReferenceableKeyColumns();
        if (keys.Count > 0 && !keys.Contains(parentColumn.Name))
        {
            ctx.Errors.Add(
                $"join_rows: {parent.Object}.{parentColumn.Name} is not a key of {parent.Object} "
                + $"(key: {string.Join(", ", keys.Order(StringComparer.OrdinalIgnoreCase))}), so rows of {label} "
                + "cannot take its values. A join on a non-key column is a peer join: emit it under correlated_groups.");
            return this;
        }

        // A single-column foreign key to the same parent column already covers every row, so the
        // entry is skipped. A group edge (Declared false) or a key to another parent wins over the
        // join and the entry is refused.
        if (DeclaredForeignKeyParent(table, column.Name) is { } existing)
        {
            var target = parent.Object + "." + parentColumn.Name;
            if (existing.Declared && string.Equals(existing.Parent, target, StringComparison.OrdinalIgnoreCase))
            {
                ctx.RecordSkipped(
                    "join_rows", entry.Table, column.Name, "an existing foreign key already joins every row to it", null);
            }
            else
            {
                ctx.Errors.Add(
                    $"join_rows: {label} already has a foreign key to {existing.Parent}, which wins over a row-scoped "
                    + $"join to {target} for '{entry.User}'. Retract an inferred foreign key with fk_chains retract, "
                    + "or drop this entry.");
            }

            return this;
        }

        var next = new RowScopedJoinState
        {
            Column = column.Name,
            User = entry.User,
            ParentTable = parent.Object,
            ParentColumn = parentColumn.Name,
            Rows = entry.Rows,
        };
        // RowScopedJoins may be null on a table that has none yet.
        var joins = (table.RowScopedJoins ?? Array.Empty<RowScopedJoinState>()).ToList();
        // Upsert by column and user, ignoring case: a repeated entry for the same pair replaces
        // the old row count instead of adding to it.
        joins.UpsertBy(next, existingJoin =>
            string.Equals(existingJoin.Column, next.Column, StringComparison.OrdinalIgnoreCase)
            && string.Equals(existingJoin.User, next.User, StringComparison.OrdinalIgnoreCase));
        // Summed as long so a total above int range cannot wrap. With existing joins of 600000 and
        // 500000 rows on other pairs, any new entry exceeds the limit; an entry replacing the
        // 600000 group with 400000 gives 900000 and passes.
        var totalRows = joins.Sum(join => (long)join.Rows);
        if (totalRows > MaxJoinRowsPerTable)
        {
            ctx.Errors.Add(
                $"join_rows: the groups of {entry.Table} add up to {totalRows} rows, above the limit of "
                + $"{MaxJoinRowsPerTable} rows for one table.");
            return this;
        }

        // Stored only after the total passes; a failed total leaves the earlier joins as they
        // were.
        this[tableIndex] = table with { RowScopedJoins = joins };
        ctx.RecordApplied(
            "join_rows",
            entry.Table,
            column.Name,
            $"{entry.Rows} row(s) for '{entry.User}' -> {next.ParentTable}.{next.ParentColumn}",
            entry.SourceEvidence);
        return this;
    }

    /// <summary>
    /// The parent of a foreign key on <paramref name="column"/>: a single-column FK's reference
    /// (declared), else a group edge's parent table; null when the column has none.
    /// </summary>
    private static (string Parent, bool Declared)? DeclaredForeignKeyParent(TestbedTableState table, string column)
    {
        // A single-column key reports its full References text with Declared true; a group edge
        // reports only its parent table with Declared false, so the caller's target comparison can
        // only match the single-column case.
        var foreignKey = table.ForeignKeys.FirstOrDefault(fk =>
            string.Equals(fk.Column, column, StringComparison.OrdinalIgnoreCase));
        if (foreignKey is not null)
        {
            return (foreignKey.References, true);
        }

        var group = table.ForeignKeyGroups.FirstOrDefault(g =>
            g.ChildColumns.Contains(column, StringComparer.OrdinalIgnoreCase));
        if (group is not null)
        {
            return (group.ParentTable, false);
        }

        return null;
    }

    /// <summary>
    /// Supplies call-site values for an input parameter of a procedure or function.
    /// </summary>
    internal EnrichmentWorkingState ApplyParamValue(ParamValueEntry entry, EnrichmentContext ctx)
    {
        // Checks run in order and each returns at its first failure, except value validation,
        // which reports every bad value before returning.
        var label = $"param_values: {entry.Object} {entry.Parameter}";
        if (entry.Values.Count == 0)
        {
            ctx.Errors.Add(label + ": values is empty; supply at least one value.");
            return this;
        }

        if (!TryGetConstraintSourceIndex(entry.Object, out var sourceIndex))
        {
            ctx.Errors.Add("param_values: object '" + entry.Object + "' does not exist.");
            return this;
        }

        var source = _constraintSources[sourceIndex];
        if (!ExecLogPlanner.IsCallable(source))
        {
            ctx.Errors.Add(
                $"{label}: '{source.Object}' is a {source.ObjectType}, not a callable PROCEDURE or FUNCTION.");
            return this;
        }

        // Parameter names compare trimmed and ignoring case; the error lists the declared names so
        // the author can correct the spelling.
        var parameterIndex = source.Parameters.ToList().FindIndex(p =>
            string.Equals(p.Name.Trim(), entry.Parameter.Trim(), StringComparison.OrdinalIgnoreCase));
        if (parameterIndex < 0)
        {
            ctx.Errors.Add(
                $"{label}: '{source.Object}' declares no such parameter; it declares "
                + $"{string.Join(", ", source.Parameters.Select(p => p.Name))}.");
            return this;
        }

        var parameter = source.Parameters[parameterIndex];
        if (ProcedureBindingShape.IsOutput(parameter))
        {
            ctx.Errors.Add(label + ": is an OUTPUT parameter; a call site supplies no value for it.");
            return this;
        }

        if (ExecLogPlanner.IsTableValued(parameter))
        {
            ctx.Errors.Add(label + ": is a table-valued parameter; a call site cannot supply it as a scalar.");
            return this;
        }

        // Every value is validated against the parameter and every failure reported; none is
        // stored if any fails.
        var valid = true;
        foreach (var value in entry.Values)
        {
            if (!ParameterValueValidator.TryValidate(parameter, value, out var problem))
            {
                ctx.Errors.Add(label + ": " + problem);
                valid = false;
            }
        }

        if (!valid)
        {
            return this;
        }

        // For a boolean parameter, each value BooleanLiteral parses is rewritten to lowercase true
        // or false before duplicates are removed ordinally, so two spellings that both parse as
        // true leave one "true".
        var isBoolean = parameter.TypeCategory?.Trim().Equals("boolean", StringComparison.OrdinalIgnoreCase) ?? false;
        var values = entry.Values
            .Select(v => isBoolean && BooleanLiteral.TryParse(v, out var flag) ? (flag ? "true" : "false") : v)
            .Distinct(StringComparer.Ordinal)
            .ToArray();
        // Only the target parameter's SuppliedValues changes, and an earlier list is replaced, not
        // merged; other parameters are carried over unchanged.
        ReplaceConstraintSource(sourceIndex, source with
        {
            Parameters = [.. source.Parameters.Select((p, i) => i != parameterIndex ? p : p with { SuppliedValues = values })],
        });
        ctx.RecordApplied(
            "param_values",
            null,
            null,
            $"{source.Object} {parameter.Name} = {string.Join(", ", values.Select(v => "'" + v + "'"))}",
            entry.SourceEvidence);
        return this;
    }

    internal EnrichmentWorkingState ApplyTemporalAlignment(TemporalAlignmentEntry entry, EnrichmentContext ctx) =>
        MergeTable(entry.Table, "temporal_alignment", ctx, table =>
            MergeTemporalAlignment(table, entry, ctx));

    /// <summary>
    /// Both columns must exist, differ, and be date or timestamp columns; must_span is optional.
    /// Every check runs, and the table is returned unchanged if any fails.
    /// </summary>
    private static TestbedTableState MergeTemporalAlignment(
        TestbedTableState table, TemporalAlignmentEntry entry, EnrichmentContext ctx)
    {
        var start = table.FindColumn(entry.ColumnDeb);
        var end = table.FindColumn(entry.ColumnFin);
        if (start is null)
        {
            ctx.Errors.Add($"temporal_alignment: column '{entry.Table}.{entry.ColumnDeb}' does not exist.");
        }

        if (end is null)
        {
            ctx.Errors.Add($"temporal_alignment: column '{entry.Table}.{entry.ColumnFin}' does not exist.");
        }

        // Pairing a column with itself is refused, comparing names ignoring case.
        if (string.Equals(entry.ColumnDeb, entry.ColumnFin, StringComparison.OrdinalIgnoreCase))
        {
            ctx.Errors.Add($"temporal_alignment: {entry.Table} pairs column '{entry.ColumnDeb}' with itself.");
        }

        if (start is not null && !start.IsDate)
        {
            ctx.Errors.Add($"temporal_alignment: {entry.Table}.{entry.ColumnDeb} is not a date/timestamp column.");
        }

        if (end is not null && !end.IsDate)
        {
            ctx.Errors.Add($"temporal_alignment: {entry.Table}.{entry.ColumnFin} is not a date/timestamp column.");
        }

        // must_span must match yyyy-MM-dd exactly under the invariant culture; another layout or a
        // day that does not exist in the calendar fails.
        var mustSpan = entry.MustSpan;
        if (mustSpan is not null
            && !DateOnly.TryParseExact(mustSpan, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
        {
            ctx.Errors.Add(
                $"temporal_alignment: {entry.Table} must_span '{mustSpan}' is not a valid ISO date (yyyy-MM-dd).");
        }

        if (ctx.HasErrors)
        {
            return table;
        }

        var alignment = new TemporalAlignmentState
        {
            ColumnDeb = entry.ColumnDeb,
            ColumnFin = entry.ColumnFin,
            MustSpan = entry.MustSpan,
        };
        // Upsert by the (start, end) pair ignoring case: a repeat replaces its must_span, while a
        // different pair adds a second alignment.
        var alignments = table.TemporalAlignments.ToList();
        alignments.UpsertBy(alignment, a =>
            string.Equals(a.ColumnDeb, entry.ColumnDeb, StringComparison.OrdinalIgnoreCase)
            && string.Equals(a.ColumnFin, entry.ColumnFin, StringComparison.OrdinalIgnoreCase));
        ctx.RecordApplied(
            "temporal_alignment", entry.Table, null, "aligned " + entry.ColumnDeb + " -> " + entry.ColumnFin, null);
        return table with { TemporalAlignments = alignments };
    }

    /// <summary>
    /// Validates and upserts a binding that clamps a child date into its parent's date window over
    /// a foreign-key edge.
    /// </summary>
    internal EnrichmentWorkingState ApplyTemporalWindowBinding(TemporalWindowBindingEntry entry, EnrichmentContext ctx)
    {
        // Every check runs and reports its problem before the single HasErrors return; the label
        // stands in for a missing id in messages.
        var id = entry.BindingId;
        var label = string.IsNullOrWhiteSpace(id) ? "<missing binding_id>" : id;
        if (string.IsNullOrWhiteSpace(id))
        {
            ctx.Errors.Add("temporal_window_bindings: entry is missing a binding_id.");
        }

        var childFound = TryGetTableIndex(entry.ChildTable, out var childIndex);
        if (!childFound)
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' references unknown child table '{entry.ChildTable}'.");
        }

        var parentFound = TryGetTableIndex(entry.ParentTable, out var parentIndex);
        if (!parentFound)
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' references unknown parent table '{entry.ParentTable}'.");
        }

        // The child date column must be a date or integer column, outside any unique or primary
        // key, and not a foreign-key child column.
        if (childFound)
        {
            var child = this[childIndex];
            RequireDateOrIntColumn(child, entry.ChildDateColumn, "child_date_column", label, ctx);
            RejectIfUniqueOrKey(child, entry.ChildDateColumn, "child_date_column", label, ctx);
            RejectIfForeignKeyChild(child, entry.ChildDateColumn, "child_date_column", label, ctx);
        }

        // Both parent window columns must be date or integer columns outside any unique or primary
        // key; each filter column must exist on the parent.
        if (parentFound)
        {
            var parent = this[parentIndex];
            RequireDateOrIntColumn(parent, entry.ParentFromColumn, "parent_from_column", label, ctx);
            RequireDateOrIntColumn(parent, entry.ParentToColumn, "parent_to_column", label, ctx);
            RejectIfUniqueOrKey(parent, entry.ParentFromColumn, "parent_from_column", label, ctx);
            RejectIfUniqueOrKey(parent, entry.ParentToColumn, "parent_to_column", label, ctx);
            foreach (var filter in entry.ParentFilters ?? Array.Empty<TemporalWindowFilterEntry>())
            {
                if (parent.FindColumnIndex(filter.Column) < 0)
                {
                    ctx.Errors.Add(
                        $"temporal_window_bindings: binding '{label}' filter references unknown parent column "
                        + $"'{entry.ParentTable}.{filter.Column}'.");
                }
            }
        }

        // Key lists must be non-empty and of equal length, since child and parent key columns are
        // paired by position.
        if (entry.ChildKeyColumns.Count == 0 || entry.ParentKeyColumns.Count == 0)
        {
            ctx.Errors.Add(
                "temporal_window_bindings: binding '" + label + "' must declare at least one child and parent key column.");
        }
        else if (entry.ChildKeyColumns.Count != entry.ParentKeyColumns.Count)
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' child_key_columns arity {entry.ChildKeyColumns.Count} "
                + $"!= parent_key_columns arity {entry.ParentKeyColumns.Count}.");
        }

        if (childFound)
        {
            RequireColumns(this[childIndex], entry.ChildKeyColumns, "child_key_columns", label, ctx);
        }

        if (parentFound)
        {
            RequireColumns(this[parentIndex], entry.ParentKeyColumns, "parent_key_columns", label, ctx);
        }

        // A foreign-key edge from child to parent on exactly these key columns is required; it is
        // checked only when both tables exist.
        if (childFound
            && parentFound
            && !this[childIndex].HasForeignKeyEdgeOnKeys(entry.ParentTable, entry.ChildKeyColumns, entry.ParentKeyColumns))
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' requires a foreign key edge from '{entry.ChildTable}' "
                + $"to '{entry.ParentTable}' on the declared key columns, but none was found.");
        }

        if (ctx.HasErrors)
        {
            return this;
        }

        var binding = new TemporalWindowBindingState
        {
            BindingId = id,
            ChildTable = entry.ChildTable,
            ChildDateColumn = entry.ChildDateColumn,
            ParentTable = entry.ParentTable,
            ParentFromColumn = entry.ParentFromColumn,
            ParentToColumn = entry.ParentToColumn,
            ChildKeyColumns = [.. entry.ChildKeyColumns],
            ParentKeyColumns = [.. entry.ParentKeyColumns],
            ParentFilters = [.. (entry.ParentFilters ?? Array.Empty<TemporalWindowFilterEntry>())
                .Select(f => new TemporalWindowFilterState { Column = f.Column, Value = f.Value })],
        };
        // Upsert by exact, case-sensitive binding id: a binding with the same id is replaced,
        // otherwise appended.
        TemporalWindowBindings.UpsertBy(binding, b => string.Equals(b.BindingId, id, StringComparison.Ordinal));
        ctx.RecordApplied(
            "temporal_window_bindings",
            null,
            null,
            $"'{id}' upserted ({entry.ChildTable}.{entry.ChildDateColumn} into {entry.ParentTable}"
            + $"[{entry.ParentFromColumn},{entry.ParentToColumn}], {entry.ParentFilters?.Count ?? 0} filter(s))",
            null);
        return this;
    }

    /// <summary>
    /// Reports a missing column, or one that is neither date nor integer; only one of the two
    /// errors can come from a single call.
    /// </summary>
    private static void RequireDateOrIntColumn(
        TestbedTableState table, string columnName, string role, string label, EnrichmentContext ctx)
    {
        var column = table.FindColumn(columnName);
        if (column is null)
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' {role} references unknown column '{table.Object}.{columnName}'.");
            return;
        }

        if (!column.IsDate && !column.IsInteger)
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' {role} '{table.Object}.{columnName}' must be a date or integer column.");
        }
    }

    /// <summary>
    /// A missing column is already reported by RequireDateOrIntColumn, so it is passed over here to
    /// avoid a second error.
    /// </summary>
    private static void RejectIfUniqueOrKey(
        TestbedTableState table, string columnName, string role, string label, EnrichmentContext ctx)
    {
        var column = table.FindColumn(columnName);
        if (column is null)
        {
            return;
        }

        if (column.Unique
            || column.InferredUnique
            || table.PrimaryKey.Contains(columnName, StringComparer.OrdinalIgnoreCase))
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' {role} '{table.Object}.{columnName}' participates in a "
                + "UNIQUE or PRIMARY KEY constraint and cannot be clamped (the clamp runs after uniqueness repair).");
        }
    }

    /// <summary>
    /// Foreign-key columns get their values from the parent key, so a clamp on them is refused.
    /// </summary>
    private static void RejectIfForeignKeyChild(
        TestbedTableState table, string columnName, string role, string label, EnrichmentContext ctx)
    {
        if (table.IsForeignKeyChildColumn(columnName))
        {
            ctx.Errors.Add(
                $"temporal_window_bindings: binding '{label}' {role} '{table.Object}.{columnName}' is itself a "
                + "foreign-key column; the clamp cannot own it (FK draws take precedence), so it cannot be a clamp target.");
        }
    }

    /// <summary>
    /// Reports each key column the table lacks, one error per name.
    /// </summary>
    private static void RequireColumns(
        TestbedTableState table, IReadOnlyList<string> columns, string role, string label, EnrichmentContext ctx)
    {
        foreach (var column in columns)
        {
            if (table.FindColumnIndex(column) < 0)
            {
                ctx.Errors.Add(
                    $"temporal_window_bindings: binding '{label}' {role} references unknown column '{table.Object}.{column}'.");
            }
        }
    }

    internal EnrichmentWorkingState ApplyUniqueWhere(UniqueWhereEntry entry, EnrichmentContext ctx) =>
        MergeTable(entry.Table, "unique_where", ctx, table =>
            MergeUniqueWhere(table, entry, ctx));

    /// <summary>
    /// Upserts a filtered uniqueness rule: at most one row per key tuple among the rows whose
    /// where column holds the given value.
    /// </summary>
    private static TestbedTableState MergeUniqueWhere(
        TestbedTableState table, UniqueWhereEntry entry, EnrichmentContext ctx)
    {
        // errorsBefore lets only this entry's errors stop it. Key column names are replaced by the
        // table's spelling; unknown ones are reported.
        var errorsBefore = ctx.Errors.Count;
        var columns = new List<string>(entry.Columns.Count);
        foreach (var name in entry.Columns)
        {
            var column = table.FindColumn(name);
            if (column is not null)
            {
                columns.Add(column.Name);
            }
            else
            {
                ctx.Errors.Add($"unique_where: column '{entry.Table}.{name}' does not exist.");
            }
        }

        // The where column is checked in order: it must exist, must not also be a key column, must
        // not be protected from generation, and must accept the value for its kind. Only the first
        // failing check reports.
        var whereColumn = table.FindColumn(entry.Where.Column);
        if (whereColumn is null)
        {
            ctx.Errors.Add($"unique_where: column '{entry.Table}.{entry.Where.Column}' does not exist.");
        }
        else if (entry.Columns.Contains(whereColumn.Name, StringComparer.OrdinalIgnoreCase))
        {
            ctx.Errors.Add(
                $"unique_where: {entry.Table}.{whereColumn.Name} is both a key column and the where column; {KeylessSpelling}");
        }
        else if (table.IsGenerationProtected(whereColumn, out var protection))
        {
            ctx.Errors.Add(
                $"unique_where: {entry.Table}.{whereColumn.Name} is {protection}; generation cannot move it off '{entry.Where.Value}'.");
        }
        else
        {
            // The value must coerce to the column's value kind; the coerced value is discarded and
            // the text is stored as given.
            var kind = ColumnDemandBuilder.Classify(whereColumn);
            if (!kind.TryCoerce(entry.Where.Value, out _))
            {
                ctx.Errors.Add(
                    $"unique_where: '{entry.Where.Value}' is not a {kind} value for {entry.Table}.{whereColumn.Name}.");
            }
        }

        // The whereColumn test also lets the compiler treat it as non-null below.
        if (ctx.Errors.Count > errorsBefore || whereColumn is null)
        {
            return table;
        }

        var next = new FilteredUniqueState
        {
            Columns = columns,
            WhereColumn = whereColumn.Name,
            WhereValue = entry.Where.Value,
        };
        var flagKind = ColumnDemandBuilder.Classify(whereColumn);
        var uniques = (table.FilteredUniques ?? Array.Empty<FilteredUniqueState>()).ToList();
        // Upsert through IsSameConstraint: a matching rule is replaced, otherwise the new one is
        // appended.
        uniques.UpsertBy(next, u => IsSameConstraint(u, next, flagKind));
        ctx.RecordApplied("unique_where", entry.Table, whereColumn.Name, Describe(next), entry.SourceEvidence);
        return table with { FilteredUniques = uniques };
    }

    /// <summary>
    /// Rules match on the where column and on the key column set, order and case ignored. A keyed
    /// rule also matches with a different where value, so columns [A] where F = 1 replaces columns
    /// [A] where F = 0; a keyless rule matches only when the where values are equal for the
    /// column's kind.
    /// </summary>
    private static bool IsSameConstraint(FilteredUniqueState existing, FilteredUniqueState next, ValueKind kind)
    {
        var sameWhere = string.Equals(existing.WhereColumn, next.WhereColumn, StringComparison.OrdinalIgnoreCase);
        var sameColumns = existing.Columns.ToHashSet(StringComparer.OrdinalIgnoreCase).SetEquals(next.Columns);
        var keyed = next.Columns.Count > 0;
        return sameWhere && sameColumns && (keyed || kind.ValuesEqual(existing.WhereValue, next.WhereValue));
    }

    /// <summary>
    /// Keyed: "at most one row per (A, B) where F = 1"; keyless: "at most one row where F = 1".
    /// </summary>
    private static string Describe(FilteredUniqueState unique)
    {
        if (unique.Columns.Count != 0)
        {
            return $"at most one row per ({string.Join(", ", unique.Columns)}) where {unique.WhereColumn} = {unique.WhereValue}";
        }

        return "at most one row where " + unique.WhereColumn + " = " + unique.WhereValue;
    }
}
