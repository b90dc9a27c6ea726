using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Builds a single table's rows: slots the per-column vectors, then applies the fill, boundary,
/// predicate, load-hazard, key, temporal and cardinality overlay passes in order, and returns the
/// table's CSV data with its provenance lists and warnings.
/// </summary>
internal sealed partial class TableAssembler
{
    /// <summary>
    /// Pseudo-column name that gives the table's overlay random stream a seed of its own, apart
    /// from the per-column value streams.
    /// </summary>
    private const string OverlayRngColumn = " __overlay__";

    internal const string NotNullViolationPhrase = "declared NOT NULL";
    internal const string AntiJoinShortfallPhrase = "anti-join miss could not be synthesized";
    internal const string ChildCheckUnsatisfiedPhrase = "no parent key satisfies this column's own CHECK";
    internal const string UnmetJoinFilterPhrase = "no generated row passes the join filter";
    internal const string ForeignKeyBoundDuplicatePhrase = "repeat a key value drawn from foreign key parent";
    private const string ForeignKeyValuesNeverRewritten = "foreign-key values are never rewritten (that would orphan the row)";
    private const string LowerRowCountAdvice = "Lower this table's row count to the parent's distinct key count, or raise the parent's row count.";

    private readonly BranchCoverageApplier _branchCoverage;
    private readonly ComputedColumnValues _computedValues = new();

    public TableAssembler(BranchCoverageApplier branchCoverage)
    {
        _branchCoverage = branchCoverage;
    }

    public TableData GenerateTable(
        TablePlan plan,
        RunContext run,
        IReadOnlyList<IReadOnlyList<object?>> block)
    {
        var table = plan.Table;
        var rowCount = plan.RowCount;
        var fkPlan = run.FkPlan;
        var binder = run.Binder;
        var temporal = run.Temporal;
        // A run-wide seed override replaces the table's own seed for the overlay stream and for
        // every seeded pass below.
        var seed = run.SeedOverride ?? table.Seed;
        // Every overlay draw below (FK cells, MERGE matches, null fractions) comes from this one
        // stream in call order. Adding, removing or reordering a draw shifts every later value in
        // the table.
        var tableRandom = new Random(Seeding.SeedFor(seed, table.Object, OverlayRngColumn));
        var columns = table.Columns;
        var warnings = new List<string>(plan.PlanWarnings);
        var slots = SlotColumnVectors(plan, table, fkPlan, rowCount, columns, block);
        var byName = slots.ByName;
        var indexByName = slots.IndexByName;
        var bindings = slots.Bindings;
        var cells = slots.Buffers.Cells;
        var fkBound = slots.Buffers.FkBound;
        var branchBound = slots.Buffers.BranchBound;
        var fkColumn = slots.Buffers.FkColumn;

        // Key-universe membership is marked before any cell is drawn, so the draws that follow can
        // tell which columns are bound.
        run.KeyUniverses.MarkBound(table.Object, indexByName, fkColumn);
        var mergeArmRows = new List<RowBranchProvenance>();
        DrawForeignKeyCells(bindings, run, table, rowCount, fkPlan, tableRandom, cells, fkBound, indexByName, mergeArmRows, warnings);
        foreach (var group in run.KeyUniverses.GroupsFor(table.Object))
        {
            KeyUniverseIndex.Draw(group, seed, cells, fkBound, indexByName, rowCount);
            // A zero-row table is never warned about. Otherwise each universe key the table does
            // not emit is reported as a join miss.
            if (rowCount > 0 && rowCount < group.Universe.Rows)
            {
                warnings.Add(KeyUniverseShortfallWarning(table.Object, group, rowCount));
            }
        }

        foreach (var derived in run.KeyUniverses.DerivedFor(table.Object))
        {
            // A zero-row table skips derived key draws completely, so it produces no derived-key
            // warnings.
            if (rowCount == 0) continue;
            var single = IsSingleColumnKey(table, derived.Column);
            var draw = KeyUniverseIndex.DrawDerived(derived, seed, cells, fkBound, indexByName, rowCount, single);
            if (draw.Unloadable > 0)
            {
                warnings.Add(DerivedKeyUnloadableWarning(table.Object, derived, draw));
            }
            // A negative key count means no keys were computed at all. A count above rowCount
            // means surplus keys. For example, 12 keys over 10 rows leave 2 computed keys with no
            // row.
            if (draw.Keys < 0 || draw.Keys > rowCount)
            {
                warnings.Add(DerivedKeyShortfallWarning(table.Object, derived, draw.Keys, rowCount));
            }
            else if (single && draw.Keys > 0 && draw.Keys < rowCount)
            {
                warnings.Add(DerivedUniqueKeySurplusWarning(table.Object, derived, draw.Keys, rowCount));
            }
        }

        warnings.AddRange(fkPlan.UnboundLookupWarningsFor(table.Object));
        warnings.AddRange(fkPlan.BindingTypeWarningsFor(table.Object));
        RowScopedJoinApplier.Apply(
            plan.RowScopedJoins ?? [],
            table,
            fkPlan,
            seed,
            slots.Buffers,
            indexByName,
            warnings);

        var buffers = slots.Buffers;
        // Branch coverage runs after the FK and key-universe draws, so its pins are written over
        // cells those draws have already filled.
        var (provenance, boundaryPins, fractionPins) = _branchCoverage.ApplyBranchCoverage(plan, block, buffers);

        // One predicate fill (slice D.3): pin each chosen atom value into the row the applier allots
        // the branch, then enforce every fill's gate over the full materialized row — an earlier
        // atom's rewrite can satisfy a later atom, so no individual atom is trusted alone.
        var keyLookup = new ParentKeyLookup(table, bindings, fkPlan);
        var enforcedPins = ForeignKeyValuePinner.Pin(plan, keyLookup, buffers, warnings);
        var placedFills = enforcedPins.Fills;
        new FillCompanionWriter(table, keyLookup).Write(
            placedFills,
            [.. boundaryPins, .. enforcedPins.Pins],
            buffers,
            warnings);

        // Nullability, flat-file cleanup and key repair all happen before binding and the CHECK
        // passes, so those later passes see repaired keys.
        ApplyForcedNullabilityAndNullFraction(table, plan, run, fkPlan, indexByName, rowCount, columns, cells, fkBound, branchBound, fkColumn, tableRandom, warnings);
        binder.Bind(table, cells, indexByName, rowCount, branchBound, run.KeyUniverses, run.JoinFilters);
        // This full CHECK pass runs before cardinality and temporal rewrites. Only the CLR text
        // checks are re-run after the column derivations, further down.
        new TableCheckEnforcer(table, seed, rowCount, fkColumn, run.LikeSyntax).Enforce(cells, warnings, branchBound);
        var cardinalityPlans = run.CardinalitySource.ForTable(table);
        var cardinalityEnforcer = cardinalityPlans.Count == 0
            ? null
            : new TableCardinalityEnforcer(table, rowCount, fkColumn, run.LikeSyntax, fkPlan);
        cardinalityEnforcer?.Enforce(cardinalityPlans, cells, warnings, branchBound);

        // Temporal alignment runs after the cardinality gates, so rewritten rows keep aligned windows.
        TemporalAlignmentEnforcer.Enforce(table, cells, fkBound, branchBound, rowCount, warnings);
        // Clamp child windows into their parents, then normalize the parent windows.
        temporal.ClampChild(table, cells, indexByName, rowCount, fkBound, branchBound);
        temporal.NormalizeParent(table, cells, indexByName, rowCount);
        var suppressed = FilteredUniqueEnforcer.Enforce(
            table,
            buffers,
            rowCount,
            warnings,
            run.LikeSyntax,
            row => temporal.HasInvertedParentWindow(table, cells, indexByName, row));
        run.LatestRuns.Apply(table, rowCount, new GenerationBuffers(cells, fkBound, branchBound, fkColumn), UniqueKeyColumnMask(table, columns), warnings);

        // Run-date separation after the latest-run assignment, which chooses the CC boundary: a
        // row reaching a time-filtered subset on an untagged table gets a recent batch stamp, while
        // a branch-credited boundary row (the temporal endpoint stream's) is never displaced.
        var repairMask = UniqueKeyColumnMask(table, columns);
        new RunDateWindowSeparator(run.LikeSyntax, run.LatestRuns)
            .Separate(table, rowCount, boundaryPins, new GenerationBuffers(cells, fkBound, branchBound, fkColumn), repairMask, warnings);
        new ColumnDerivationApplier(table, run.LikeSyntax).Apply(rowCount, cells, fkColumn, repairMask, warnings);
        // This second pass re-applies only the CLR text checks, because the derivations above may
        // have rewritten text cells.
        new TableCheckEnforcer(table, seed, rowCount, fkColumn, run.LikeSyntax).EnforceClrTextChecks(cells, warnings, branchBound);
        WarnDisplacedFillPins(placedFills, [.. boundaryPins, .. enforcedPins.Pins], cells, table.Object, warnings);
        var rowPredicates = new RowPredicateEvaluator(columns, indexByName, run.LikeSyntax);
        // Displaced boundary pins are reconciled before fraction credits are dropped, so a credit
        // that has moved to another row is judged at that row.
        provenance = ReconcileDisplacedPins(provenance, boundaryPins, plan.BoundaryRows, cells);
        provenance = DropDemotedFractionCredits(provenance, suppressed, plan.BoundaryRows);
        provenance = DropRewrittenFractionCredits(provenance, fractionPins, rowPredicates, cells);
        // Passing rowCount as the boundary block means that, once any enforced pin has moved,
        // every entry is rebuilt from the pins alone.
        var enforcedPinProvenance = ReconcileDisplacedPins(enforcedPins.Provenance, enforcedPins.Pins, rowCount, cells);
        provenance = new RowBranchProvenanceMerge().Merge(provenance, enforcedPinProvenance);
        var wholePredicateCheck = new WholePredicateCheck(
            run.BranchPredicates,
            table,
            rowPredicates,
            cells,
            // Only placed fills are run-scoped: branch coverage and pinned-FK fills take the exact
            // block row regardless of the slice, so their parameters stay scope-free.
            FillParametersByBranch(placedFills));
        // The credit check has to run before ReconcilePredicateFills, which relies on both its
        // kept credits and its dropped credits.
        var creditCheck = ReconcileCreditsWithWholePredicate(provenance, wholePredicateCheck);
        provenance = creditCheck.Kept;
        ReconcilePredicateFills(placedFills, table, run, fkPlan, creditCheck, fkBound, byName, rowCount, columns, cells, indexByName, warnings);
        // Credit arms the table emits on incidentally — a later overlay (correlated group, CHECK
        // repair, cardinality gate or filtered-uniqueness rewrite) moved a cell onto a value that
        // satisfies another branch's whole predicate, and the row is genuinely there. Runs after
        // reconciliation, so predicate fills keep their explicit shortfall warnings, and before
        // the cardinality-enforcer merge, so cardinality credits keep their Exactly mechanism.
        var mergeRows = new RowBranchProvenanceMerge();
        provenance = mergeRows.Merge(provenance, wholePredicateCheck.CreditUncreditedArms(plan.BranchPlans, provenance, rowCount));
        // The parent index is taken from the final cells, after every overlay that can move a
        // value.
        temporal.IndexParent(table, cells, indexByName, rowCount);
        // The cardinality gates add their own at-least provenance, read from the final cells.
        if (cardinalityEnforcer is not null)
        {
            provenance = mergeRows.Merge(
                provenance,
                cardinalityEnforcer.CollectAtLeastProvenance(cardinalityPlans, cells));
        }
        // MERGE arm credits recorded while the correlated foreign keys were drawn.
        provenance = mergeRows.Merge(provenance, mergeArmRows);
        // Parent plans chosen by redirected groups are absent from BranchPlans and therefore have no
        // visit row yet. The whole-predicate check proves the selected sibling acquired the plan's
        // value and every other conjunct before the parent is credited.
        if (plan.RedirectedPlans.Count > 0)
        {
            var redirectedRows = CreditRedirectedPlans(plan.RedirectedPlans, cells, table.Object, columns, run.KeyUniverses);
            var redirectedCheck = ReconcileCreditsWithWholePredicate(redirectedRows, wholePredicateCheck);
            provenance = mergeRows.Merge(provenance, redirectedCheck.Kept);
        }

        // A starved arm is exactly as uncoverable as an uncovered merge arm when no amount of row
        // synthesis could have credited it (slice F.5), so it lands in the same explicit bucket.
        warnings.AddRange(RowBudgetStarvedArmWarnings(plan, provenance));

        // Rows are rendered once here. The required-value, ETL-key and budget checks below all
        // compare these rendered strings, not the raw cells.
        var rowValues = new List<IReadOnlyList<string?>>(rowCount);
        for (var row = 0; row < rowCount; row++)
        {
            var values = new string?[columns.Count];
            for (var column = 0; column < columns.Count; column++)
            {
                values[column] = ValueStringifier.Stringify(cells[column][row]);
            }
            rowValues.Add(values);
        }

        // Redirected plans are included, so their required literals are checked against the
        // emitted rows as well.
        WitnessRequiredValues([.. plan.BranchPlans, .. plan.RedirectedPlans], rowValues, columns, table.Object, warnings);
        WarnRepeatedEtlKeys(table, rowValues, columns, warnings);
        var overBudgetWarning = plan.RowBudget.OverBudgetRowsWarning(rowValues);
        if (overBudgetWarning is not null)
        {
            warnings.Add(overBudgetWarning);
        }

        var exportedColumnNames = new List<string>();
        // Exported column names are stripped of identifier quoting, while the manifest keeps the
        // parent-key and identity flags in the same column order.
        exportedColumnNames.AddRange(columns.Select(c => IdentifierNormalizer.StripPart(c.Name)));
        var columnNames = exportedColumnNames;
        var manifestColumns = new List<ManifestColumn>();
        manifestColumns.AddRange(columns.Select(column =>
            new ManifestColumn(
                fkPlan.IsParentKey(table.Object, column.Name),
                column.IsIdentity,
                IdentifierNormalizer.StripPart(column.Name))));
        TableData tableData = new(
            IdentifierNormalizer.StripQualifiedName(table.Object),
            columnNames,
            rowValues,
            provenance,
            table.ArtifactsPath,
            warnings,
            manifestColumns)
        {
            Object = table.Object,
            SourceDatabase = IdentifierNormalizer.StripPartOrNull(table.SourceDatabase),
            SourceSchema = IdentifierNormalizer.StripPartOrNull(table.SourceSchema),
            SourceName = IdentifierNormalizer.StripPartOrNull(table.SourceName),
            TargetDatabase = SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetDatabase),
            TargetSchema = SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetSchema),
            TargetName = SnowflakeIdentifierFolding.NormalizeSnowflakeIdentifier(table.TargetName),
            WrittenByEtl = table.WrittenByEtl,
            IsEtlLoadTarget = table.IsEtlLoadTarget,
            UtcOffsetColumns = UtcOffsetCells.ColumnFlags(columnNames, columns),
            UnplacedBranchIds = ManifestEntry.Unrecorded(plan.MinedBranchIds ?? [], provenance),
        };

        return tableData;
    }

    /// <summary>
    /// Materializes the per-column value vectors (padded/truncated to the resolved row count), then
    /// orders the FK bindings: plain bindings first, MERGE match-correlated ones last, each group by
    /// ascending minimum child column index, so a later binding that shares a column with an
    /// earlier one overrides it.
    /// </summary>
    private SlottedColumns SlotColumnVectors(
        TablePlan plan,
        TestbedTableState table,
        ForeignKeyPlan fkPlan,
        int rowCount,
        IReadOnlyList<ColumnState> columns,
        IReadOnlyList<IReadOnlyList<object?>> block)
    {
        var indexByName = table.ColumnIndexByName();
        var cells = new object?[columns.Count][];
        var byName = new Dictionary<string, object?[]>(StringComparer.OrdinalIgnoreCase);
        for (var i = 0; i < columns.Count; i++)
        {
            // Each vector is copied to exactly rowCount entries, whatever the length of the block
            // column.
            cells[i] = Materialize(block[i], rowCount);
            byName[columns[i].Name] = cells[i];
        }

        var fkBound = new bool[columns.Count][];
        var fkColumn = new bool[columns.Count];
        var branchBound = new bool[columns.Count][];
        for (var i = 0; i < columns.Count; i++)
        {
            fkBound[i] = new bool[rowCount];
            branchBound[i] = new bool[rowCount];
        }

        var orderedBindings = new List<FkBinding>();
        orderedBindings.AddRange(
            fkPlan.BindingsFor(table.Object)
                .OrderBy(b => b.MatchFraction > 0 ? 1 : 0)
                .ThenBy(b => MinIndex(b.ChildColumns, indexByName)));
        var bindings = orderedBindings;
        // MERGE match-correlated columns are not marked as FK columns: a row keeps its own value
        // unless a match lands, so the later overlays may still touch them.
        foreach (var binding in bindings)
        {
            // Match-correlated columns stay unmarked, so the null fraction and key repairs may
            // still touch them.
            if (binding.MatchFraction > 0)
            {
                continue;
            }

            foreach (var child in binding.ChildColumns)
            {
                if (indexByName.TryGetValue(child, out var bi))
                {
                    fkColumn[bi] = true;
                }
            }
        }

        return new SlottedColumns(new GenerationBuffers(cells, fkBound, branchBound, fkColumn), byName, indexByName, bindings);
    }

    /// <summary>
    /// Post-CHECK/cardinality reconciliation: warn about any predicate fill whose pinned cell did
    /// not survive the full-row gate (so the branch coverage it was attached for silently didn't
    /// materialize), then run the shared generation outcomes — NOT NULL hazards, declared width,
    /// parent-key capture and join-filter observations.
    /// </summary>
    private void ReconcilePredicateFills(
        IReadOnlyList<PlacedFill> placedFills,
        TestbedTableState table,
        RunContext run,
        ForeignKeyPlan fkPlan,
        CreditCheckOutcome creditCheck,
        bool[][] fkBound,
        Dictionary<string, object?[]> byName,
        int rowCount,
        IReadOnlyList<ColumnState> columns,
        object?[][] cells,
        Dictionary<string, int> indexByName,
        List<string> warnings)
    {
        WarnUnplacedFills(placedFills, creditCheck, cells, rowCount, table.Object, warnings);
        for (var c = 0; c < columns.Count; c++)
        {
            if (columns[c].Nullable)
            {
                continue;
            }

            var nulls = 0;
            var fkNulls = 0;
            for (var r = 0; r < rowCount; r++)
            {
                if (LoadsAsNull(cells[c][r]))
                {
                    nulls++;
                    if (fkBound[c][r])
                    {
                        fkNulls++;
                    }
                }
            }

            if (nulls > 0)
            {
                warnings.Add(NotNullViolationWarning(table.Object, columns[c], nulls, rowCount, fkNulls));
            }
        }

        WarnDeclaredWidthViolations(table, cells, fkBound, rowCount, warnings);
        _computedValues.AddValues(
            table,
            byName,
            rowCount,
            column => fkPlan.IsParentKey(table.Object, column));
        fkPlan.AddParentContributions(table.Object, byName, rowCount);
        run.JoinFilters.Capture(table, cells, byName, rowCount);
        run.KeyUniverses.CaptureDerivedSources(
            table.Object,
            name => byName.TryGetValue(name, out var values) ? values : null,
            rowCount);
        if (run.MergeBySource.HasTargets)
        {
            run.MergeBySource.RecordTargetRows(table.Object, byName, rowCount);
        }
    }

    /// <summary>
    /// Applies NULL-forcing CHECK hints and each nullable column's null fraction, cleans flat-file
    /// cells, then repairs the unique columns, the primary key and the unique indexes.
    /// </summary>
    private void ApplyForcedNullabilityAndNullFraction(
        TestbedTableState table,
        TablePlan plan,
        RunContext run,
        ForeignKeyPlan fkPlan,
        Dictionary<string, int> indexByName,
        int rowCount,
        IReadOnlyList<ColumnState> columns,
        object?[][] cells,
        bool[][] fkBound,
        bool[][] branchBound,
        bool[] fkColumn,
        Random tableRandom,
        List<string> warnings)
    {
        // NULL-requiring CHECK hints ("IS NULL", "LIKE NULL", "[x] = NULL", "[z] BETWEEN NULL AND
        // NULL") are satisfied only by a NULL: a nullable column is pinned to NULL here. A NOT NULL
        // hint exempts the column from the null fraction below.
        var forceNotNull = new bool[columns.Count];
        for (var c = 0; c < columns.Count; c++)
        {
            var hint = CheckHintFolder.Fold(columns[c].Check, columns[c].Name);
            if (hint.ForceNull && columns[c].Nullable)
            {
                // The whole column becomes NULL, including FK-bound and branch-bound cells. The
                // key repairs and later passes still run after this.
                Array.Fill(cells[c], null);
            }
            else if (hint.ForceNotNull)
            {
                forceNotNull[c] = true;
            }
        }

        var uniqueKeyMask = UniqueKeyColumnMask(table, columns);
        var parentKeyDistinct = ParentKeyDistinctMask(table, columns, fkPlan, run.KeyUniverses);
        // FK columns and forced NOT NULL columns keep their values; key columns and bound cells
        // are skipped per row.
        for (var c = 0; c < columns.Count; c++)
        {
            var column = columns[c];
            // FK columns and NOT NULL-hinted columns never receive the random null fraction.
            if (column.Nullable && !fkColumn[c] && !forceNotNull[c])
            {
                var requireNonNullKey =
                    // A key constraint that requires a non-null value keeps the whole column filled.
                    run.FkPlan.KeyConstraintFor(table.Object, column.Name)?.RequireNonNull == true;
                // A column whose answer CLR type is not nullable cannot carry NULL.
                var nullableDecimalChild = ClrFieldType.Parse(column.AnswerClrType) is { Nullable: false };
                // With the default fraction of 0.02, a 1000-row column gets roughly 20 NULLs
                // before the skips below are applied.
                var fraction = column.NullFraction ?? 0.02;
                for (var r = 0; r < rowCount; r++)
                {
                    // NextDouble is drawn for every row before the skip checks below. This keeps
                    // the stream's consumption independent of which cells are bound or keyed. A
                    // fraction of 0 never nulls a cell, and a fraction of 1 or more always passes
                    // this draw.
                    if (tableRandom.NextDouble() >= fraction)
                    {
                        continue;
                    }

                    // Branch-bound and FK-bound cells, key columns, and columns flagged by
                    // nullableDecimalChild keep their values even when the draw falls under the
                    // fraction.
                    if (branchBound[c][r] || fkBound[c][r] || requireNonNullKey || uniqueKeyMask[c] || nullableDecimalChild)
                    {
                        continue;
                    }

                    cells[c][r] = null;
                }
            }
        }

        // A flat-file layout cleans its cells first; the characters it forbids are kept out of
        // repaired keys.
        string? repairExcludes = null;
        // Cleanup runs before the key repairs, so the characters it forbids are passed on and kept
        // out of the keys those repairs generate.
        if (table.FlatFile is { } cleanupLayout)
        {
            var cleanup = new FlatFileValueGuard();
            cleanup.CleanCells(table.Object, cleanupLayout, columns, cells, fkColumn, warnings);
            repairExcludes = cleanup.ForbiddenCharacters(cleanupLayout);
        }

        var repair = new KeyRepairContext(
            plan,
            table,
            fkPlan,
            rowCount,
            columns,
            cells,
            fkBound,
            branchBound,
            indexByName,
            repairExcludes,
            new ZeroGateKeyValues(table, run.CardinalitySource),
            parentKeyDistinct);
        // The single-column and primary-key repair runs first. The unique-index pass then skips
        // the cases that repair already handled, so this order must be kept.
        RepairUniquenessAndPrimaryKey(repair, warnings);

        RepairUniqueIndexes(repair, warnings);
    }

    /// <summary>
    /// Re-uniquifies every unique secondary index whose columns are neither all in the primary key
    /// nor also declared unique — the cases the single-column uniqueness and composite primary-key
    /// repairs above do not cover. Single-column, and composite over columns that each vary
    /// independently, cases use the same key-ordinal path as primary keys, so they are unique across
    /// runs too. A composite index with a foreign key somewhere in it is repaired in cell space
    /// instead: a catalog foreign key or an observed-correlation binding is never rewritten by a
    /// repair pass (doing so would necessarily break its own parent referential integrity), so a member drawn from
    /// one is treated as immovable, and the pass re-uniquifies only the key's non-FK members,
    /// counting on high-cardinality members to spread tuples apart.
    /// </summary>
    private static void RepairUniqueIndexes(KeyRepairContext repair, List<string> warnings)
    {
        var table = repair.Table;
        var columns = repair.Columns;
        var cells = repair.Cells;
        var fkBound = repair.FkBound;
        var branchBound = repair.BranchBound;
        var indexByName = repair.IndexByName;
        var repairExcludes = repair.RepairExcludes;
        var zeroGateKeys = repair.ZeroGateKeys;
        // With a single-column primary key, the generator cannot mark that column
        // Unique = true (only composite PKs and standalone UNIQUE indexes put gen_*
        // into unique-index lists), so the unique-column and single-column unique-index passes
        // below would otherwise recreate the key as a synthesis-order-only ascending integer on
        // direct CTAS/INSERT targets.
        var singlePrimaryKeyName = table.PrimaryKey.Count == 1 ? table.PrimaryKey[0] : null;
        var primaryKeyColumns = new HashSet<string>(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);
        var compositeUniqueMembers = CompositeUniqueMembers(table);
        foreach (var index in table.Indexes)
        {
            if (!index.IsUnique || index.Columns.Count == 0)
            {
                continue;
            }

            // The index's columns are compared with the primary key as a set, so an index covering
            // exactly the primary-key columns in any order is skipped.
            if (index.Columns.Count == primaryKeyColumns.Count && index.Columns.All(primaryKeyColumns.Contains))
            {
                continue;
            }

            // An index naming a column the table does not carry is skipped.
            var indices = new List<int>(index.Columns.Count);
            var allPresent = true;
            foreach (var name in index.Columns)
            {
                if (!indexByName.TryGetValue(name, out var resolved))
                {
                    allPresent = false;
                    break;
                }
                indices.Add(resolved);
            }

            if (!allPresent)
            {
                continue;
            }

            if (indices.Count == 1)
            {
                var single = indices[0];
                // A column that is declared unique, or is the sole primary-key column, was already
                // repaired by the column pass.
                if (columns[single].Unique
                    || (singlePrimaryKeyName is not null
                        && string.Equals(columns[single].Name, singlePrimaryKeyName, StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }

                // A binary column takes two hex digits per byte of precision; others take their key width.
                var binary = columns[single].IsBinary;
                // A binary column with no precision defaults to one byte, giving a width of 2.
                var width = binary
                    ? 2 * columns[single].Precision.GetValueOrDefault(1)
                    : repair.KeyWidthOf(single);
                var singleReserved = repair.KeyReservedMaskOf(single);

                var unrepairedSingle = UniquenessRepair.RepairColumn(
                    cells[single],
                    singleReserved,
                    new ColumnRepairDomain(
                        width,
                        binary,
                        null,
                        repairExcludes,
                        zeroGateKeys.For(single)));
                WarnForeignKeyBoundDuplicates(repair.FkPlan, table.Object, columns[single], cells[single], fkBound[single], warnings);
                if (unrepairedSingle > 0)
                {
                    warnings.Add(UniquenessWarning(table.Object, columns[single], unrepairedSingle, repair.RowCount));
                }
            }
            else
            {
                var members = new List<CompositeComponent>(indices.Count);
                foreach (var i in indices)
                {
                    // Primary-key members and standalone unique columns are left in place here.
                    var immovable = primaryKeyColumns.Contains(columns[i].Name)
                        || (columns[i].Unique && !compositeUniqueMembers.Contains(columns[i].Name));
                    // An immovable member is given an all-true mask, so the composite repair can
                    // only change its other members.
                    members.Add(new CompositeComponent(
                        cells[i],
                        immovable ? Enumerable.Repeat(true, repair.RowCount).ToArray() : Or(fkBound[i], branchBound[i]),
                        repair.KeyWidthOf(i),
                        NumericKeyDomainFor(columns[i]),
                        zeroGateKeys.For(i)));
                }

                // On success this has already overwritten the key cells with distinct tuples, so
                // the composite repair must not run on top of it.
                if (TryDrawIndependentFkKeyTuples(repair, index.Columns, indices))
                {
                    continue;
                }

                var unrepaired = UniquenessRepair.RepairComposite(members, repairExcludes);
                if (unrepaired > 0)
                {
                    warnings.Add(CompositeKeyWarning(
                        repair.FkPlan,
                        table.Object,
                        "unique index",
                        index.Columns,
                        indices,
                        fkBound,
                        unrepaired,
                        repair.RowCount));
                }
            }
        }
    }

    /// <summary>
    /// Re-uniquifies every column declared or implied (parent key) unique, then the whole primary
    /// key. Parent-key members repair even without a declared UNIQUE flag: the TPC-H-style guess
    /// that an actualized integer column is a primary key regenerates that column's whole value
    /// space every run, which is the ordinal encoding, so every such candidate gets a stable
    /// key-ordinal above the encoding samplers. A member bound by one of our own foreign keys (or
    /// a drawn branch boundary) is pinned, never rewritten, and a composite key containing one may
    /// keep duplicates an honest full-row mining would show, since data rows and warnings say so
    /// explicitly rather than claiming impossible uniqueness.
    /// </summary>
    private static void RepairUniquenessAndPrimaryKey(KeyRepairContext repair, List<string> warnings)
    {
        var table = repair.Table;
        var columns = repair.Columns;
        var cells = repair.Cells;
        var fkBound = repair.FkBound;
        var branchBound = repair.BranchBound;
        var indexByName = repair.IndexByName;
        var repairExcludes = repair.RepairExcludes;
        var zeroGateKeys = repair.ZeroGateKeys;
        var parentKeyDistinct = repair.ParentKeyDistinct;
        var singlePrimaryKeyName = table.PrimaryKey.Count == 1 ? table.PrimaryKey[0] : null;
        for (var c = 0; c < columns.Count; c++)
        {
            var declaredSinglePk = singlePrimaryKeyName is not null
                && string.Equals(columns[c].Name, singlePrimaryKeyName, StringComparison.OrdinalIgnoreCase);
            if (!(columns[c].Unique || declaredSinglePk || parentKeyDistinct[c]))
            {
                continue;
            }

            // A binary column takes two hex digits per byte of precision; others take their key width.
            var binary = columns[c].IsBinary;
            var width = binary
                ? 2 * columns[c].Precision.GetValueOrDefault(1)
                : repair.KeyWidthOf(c);

            // Reserved cells go through the zero-gate release, so a zero-gate key value may free a
            // cell that would otherwise stay locked.
            var reserved = repair.Released(c, KeyReservedMask(fkBound[c], branchBound[c], cells[c]));
            var unrepaired = UniquenessRepair.RepairColumn(
                cells[c],
                reserved,
                new ColumnRepairDomain(
                    width,
                    binary,
                    NumericKeyDomainFor(columns[c]),
                    repairExcludes,
                    zeroGateKeys.For(c)));
            WarnForeignKeyBoundDuplicates(repair.FkPlan, table.Object, columns[c], cells[c], fkBound[c], warnings);
            if (unrepaired > 0)
            {
                // A null domain gives a size of 0 here, but that result is used only when the
                // domain is non-null.
                var domain = NumericKeyDomainFor(columns[c]);
                var domainSize = SaturatingRangeSize(domain?.Low ?? 0, domain?.High ?? 0);
                // The narrow-domain note replaces the uniqueness warning only when the numeric
                // domain has fewer values than rows and the column is not the declared single
                // primary key. For example, a domain of [0, 9] holds 10 values, so a 50-row table
                // gets the note.
                warnings.Add(domain is not null && domainSize < repair.RowCount && !declaredSinglePk
                    ? NarrowNumericDomainNote(table.Object, columns[c], domain.Value, repair.RowCount, unrepaired)
                    : UniquenessWarning(table.Object, columns[c], unrepaired, repair.RowCount));
            }
        }

        if (table.PrimaryKey.Count > 1)
        {
            var members = new List<CompositeComponent>(table.PrimaryKey.Count);
            var pkIndices = new List<int>(table.PrimaryKey.Count);
            var pkResolved = true;
            foreach (var name in table.PrimaryKey)
            {
                if (!indexByName.TryGetValue(name, out var c))
                {
                    pkResolved = false;
                    break;
                }

                pkIndices.Add(c);
                members.Add(new CompositeComponent(
                    cells[c],
                    repair.Released(c, Or(fkBound[c], branchBound[c])),
                    repair.KeyWidthOf(c),
                    NumericKeyDomainFor(columns[c]),
                    zeroGateKeys.For(c)));
            }

            // If a primary-key name does not resolve to a column, both the tuple draw and the
            // composite repair are skipped, and no warning is issued.
            if (pkResolved && !TryDrawIndependentFkKeyTuples(repair, repair.Table.PrimaryKey, pkIndices))
            {
                var unrepaired = UniquenessRepair.RepairComposite(members, repairExcludes);
                if (unrepaired > 0)
                {
                    warnings.Add(CompositeKeyWarning(
                        repair.FkPlan,
                        table.Object,
                        "primary key",
                        repair.Table.PrimaryKey,
                        pkIndices,
                        fkBound,
                        unrepaired,
                        repair.RowCount));
                }
            }
        }
    }

    /// <summary>
    /// Draws the FK-bound cells for every binding: null fraction, anti-join orphans, distinct-key
    /// draws and plain parent draws. MERGE match-correlated bindings bypass the null and orphan
    /// path: a row drawn below the match fraction takes a parent key that fits the child widths and
    /// credits the matched arm; every other row credits the not-matched arm.
    /// </summary>
    private void DrawForeignKeyCells(
        IReadOnlyList<FkBinding> bindings,
        RunContext run,
        TestbedTableState table,
        int rowCount,
        ForeignKeyPlan fkPlan,
        Random tableRandom,
        object?[][] cells,
        bool[][] fkBound,
        Dictionary<string, int> indexByName,
        List<RowBranchProvenance> mergeArmRows,
        List<string> warnings)
    {
        var orphanCells = new HashSet<(int Column, int Row)>();
        foreach (var binding in bindings)
        {
            // Only the anchor columns, the first AnchorColumnCount child columns, decide whether
            // NULL is forbidden for the whole binding.
            var anchorRequiresNonNull = binding.ChildColumns
                .Take(binding.AnchorColumnCount)
                .Any(column => run.FkPlan.KeyConstraintFor(table.Object, column)?.RequireNonNull == true);
            var impliedRequiresNonNull = binding.ImpliedKeys
                .Select(impliedKey => run.FkPlan.KeyConstraintFor(table.Object, impliedKey.ChildColumns[0])?.RequireNonNull == true)
                .ToArray();
            var impliedWriter = new ImpliedKeyCellWriter(
                binding,
                impliedRequiresNonNull,
                fkPlan,
                new ForeignKeyCells(cells, fkBound, indexByName));
            var mergeArm = binding.MatchFraction > 0
                ? run.MergeArmProvenanceSource.ForTarget(binding.Target.ParentTable, binding.Target.CanonicalColumns)
                : null;
            var allowedTuples = TuplesAllowedByChildChecks(fkPlan, table, binding, warnings);
            var joinFilter = JoinFilterDrawFor(run, table, binding, allowedTuples, warnings);
            var distinctDraw = fkPlan.DistinctKeyDrawFor(table, binding, allowedTuples);
            var missShortfall = 0;
            // Widths are collected only for match-correlated bindings. Plain bindings pass an
            // empty array, which FitsWidths always accepts.
            int?[] childWidths = binding.MatchFraction > 0 ? CorrelationChildWidths(table, binding, indexByName) : [];
            var overWide = 0;
            for (var row = 0; row < rowCount; row++)
            {
                if (binding.MatchFraction > 0)
                {
                    // A row is matched with a probability of MatchFraction. For example, 0.3
                    // matches about 30% of rows, and every other row credits the not-matched arm.
                    if (tableRandom.NextDouble() >= binding.MatchFraction)
                    {
                        CreditMergeArm(mergeArmRows, mergeArm, matched: false, row);
                    }
                    else if (HasUnreferenceableAnchor(binding, cells, indexByName, orphanCells, row))
                    {
                        CreditMergeArm(mergeArmRows, mergeArm, matched: false, row);
                    }
                    else
                    {
                        var matchDraw = fkPlan.Draw(binding, tableRandom, joinFilter.Among(row, allowedTuples));
                        if (matchDraw.Status == FkDrawStatus.Drawn && FitsWidths(matchDraw.Values, childWidths))
                        {
                            for (var i = 0; i < binding.ChildColumns.Count; i++)
                            {
                                if (indexByName.TryGetValue(binding.ChildColumns[i], out var index))
                                {
                                    cells[index][row] = matchDraw.Values[i];
                                    fkBound[index][row] = true;
                                }
                            }

                            CreditMergeArm(mergeArmRows, mergeArm, matched: true, row);
                            if (run.MergeBySource.HasTargets)
                            {
                                run.MergeBySource.RecordMatched(binding.Target, binding.ParentColumnOrder, matchDraw.Values);
                            }
                        }
                        else
                        {
                            if (matchDraw.Status == FkDrawStatus.Drawn)
                            {
                                // overWide counts only matched draws that are rejected for width.
                                // Draws with any other status fall through without being counted.
                                overWide++;
                            }

                            CreditMergeArm(mergeArmRows, mergeArm, matched: false, row);
                        }
                    }

                    continue;
                }

                // Implied-key nulls are rolled on every non-correlated row before the binding's
                // own null draw, and they consume the stream even when the row is not nulled.
                impliedWriter.RollNulls(tableRandom);
                if (binding.Nullable && tableRandom.NextDouble() < binding.NullFraction && !anchorRequiresNonNull)
                {
                    SetChildCells(binding, cells, indexByName, row, null);
                    impliedWriter.DrawFromOwnParents(row, tableRandom);
                    continue;
                }

                var antiJoin = binding.AntiJoinFraction > 0
                    && binding.AntiJoinParentColumn != null
                    && tableRandom.NextDouble() < binding.AntiJoinFraction;
                // If the anchor-alone miss fails, antiJoin is cleared, so the row falls back to a
                // distinct or plain draw for the whole binding.
                if (antiJoin && binding.AnchorAlone is { } anchorAlone)
                {
                    var miss = fkPlan.DrawMiss(anchorAlone, tableRandom);
                    if (miss.Status == FkDrawStatus.Orphan && indexByName.TryGetValue(anchorAlone.ChildColumns[0], out var anchorIndex))
                    {
                        cells[anchorIndex][row] = miss.Values[0];
                        fkBound[anchorIndex][row] = true;
                        orphanCells.Add((anchorIndex, row));
                        impliedWriter.DrawFromOwnParents(row, tableRandom);
                        continue;
                    }

                    if (miss.Status == FkDrawStatus.MissUnavailable)
                    {
                        missShortfall++;
                    }

                    antiJoin = false;
                }

                var result = antiJoin
                    ? fkPlan.DrawMiss(binding, tableRandom)
                    : distinctDraw is not null && distinctDraw.TryDraw(tableRandom, out var distinct)
                        ? distinct
                        : fkPlan.Draw(binding, tableRandom, joinFilter.Among(row, allowedTuples));
                // When no miss can be synthesized, a distinct-key tuple taken without consuming
                // the stream is kept with the MissUnavailable status. The row then references a
                // real parent and is still counted in the shortfall.
                if (result.Status == FkDrawStatus.MissUnavailable && distinctDraw is not null && distinctDraw.TryTakeWithoutRng(out var taken))
                {
                    result = taken with { Status = FkDrawStatus.MissUnavailable };

                }

                if (result.Status == FkDrawStatus.MissUnavailable)
                {
                    missShortfall++;
                }

                // A MissUnavailable result still writes its values, which are a real parent key,
                // and marks the anchor cells FK-bound. Only Orphan cells are added to orphanCells.
                if (result.Status is FkDrawStatus.Drawn or FkDrawStatus.Orphan or FkDrawStatus.MissUnavailable)
                {
                    for (var i = 0; i < binding.AnchorColumnCount; i++)
                    {
                        if (indexByName.TryGetValue(binding.ChildColumns[i], out var index))
                        {
                            cells[index][row] = result.Values[i];
                            fkBound[index][row] = true;
                            if (result.Status == FkDrawStatus.Orphan)
                            {
                                orphanCells.Add((index, row));
                            }
                        }
                    }

                    impliedWriter.WriteFromAnchorRow(row, result.Values, tableRandom);
                }
                else
                {
                    // For any other status, the row tries the single-column anchor alone. If that
                    // fails and the binding allows it, the row's anchor cells are nulled.
                    // Otherwise they keep their generated values.
                    var anchorPlaced = false;
                    if (binding.AnchorAlone is { } alone)
                    {
                        var aloneDraw = fkPlan.Draw(alone, tableRandom, null);
                        if (aloneDraw.Status == FkDrawStatus.Drawn && indexByName.TryGetValue(alone.ChildColumns[0], out var aloneIndex))
                        {
                            cells[aloneIndex][row] = aloneDraw.Values[0];
                            fkBound[aloneIndex][row] = true;
                            anchorPlaced = true;
                        }
                    }

                    if (!anchorPlaced && binding.Nullable && !anchorRequiresNonNull)
                    {
                        SetChildCells(binding, cells, indexByName, row, null);
                    }

                    impliedWriter.DrawFromOwnParents(row, tableRandom);
                }
            }

            if (missShortfall > 0)
            {
                warnings.Add(AntiJoinShortfallWarning(table.Object, binding.AnchorAlone ?? binding, missShortfall));
            }

            if (overWide > 0)
            {
                warnings.Add(OverWideCorrelationWarning(table.Object, binding, overWide));
            }
        }
    }

    /// <summary>The parent tuples the child's own CHECK constraints admit, or <see langword="null"/>
    /// when they impose no restriction. When no parent tuple satisfies them, the method warns and
    /// returns <see langword="null"/>, so the foreign key draws from every parent key.</summary>
    private static IReadOnlyList<IReadOnlyList<object>>? TuplesAllowedByChildChecks(
        ForeignKeyPlan fkPlan,
        TestbedTableState table,
        FkBinding binding,
        List<string> warnings)
    {
        var allowed = fkPlan.TuplesAllowedByChildChecks(table, binding);
        // A null result means no restriction. An empty list means nothing satisfies the CHECK, so
        // the method warns and returns null so that the draw uses every parent key.
        if (allowed is null || allowed.Count > 0)
        {
            return allowed;
        }

        warnings.Add(ChildCheckUnsatisfiedWarning(table.Object, binding));
        return null;
    }

    /// <summary>
    /// Slice B.6 beyond-FK join-filter coordination for the plain draw: for co-captured table pairs
    /// this FK binds, returns the join-filter draw that steers each row toward a parent row passing
    /// the filters some branch requires of the pair; a branch that gets no partner is warned about.
    /// </summary>
    private static JoinFilterDraw JoinFilterDrawFor(
        RunContext run,
        TestbedTableState table,
        FkBinding binding,
        IReadOnlyList<IReadOnlyList<object>>? allowedTuples,
        List<string> warnings)
    {
        // A draw restricted by the child's own CHECKs keeps to its allowed tuples.
        if (allowedTuples is not null)
        {
            return JoinFilterDraw.None;
        }

        var draw = run.JoinFilters.DrawFor(binding);
        warnings.AddRange(draw.UnmetBranches.Select(branch => UnmetJoinFilterWarning(table.Object, binding, branch)));
        return draw;
    }

    /// <summary>
    /// Whether <paramref name="binding"/>'s anchor — the child columns it draws and must reference —
    /// cannot be drawn for <paramref name="row"/>: a NULL anchor keeps its unconditional NULL path
    /// (slice F.13), and a distinct-key-capacity orphan (<paramref name="orphanCells"/>) drew its
    /// value outside the parent key space, so an anchor tuple antijoined against that same parent
    /// would silently find a match and lose the intended non-match row.
    /// </summary>
    private static bool HasUnreferenceableAnchor(
        FkBinding binding,
        object?[][] cells,
        Dictionary<string, int> indexByName,
        HashSet<(int Column, int Row)> orphanCells,
        int row)
    {
        foreach (var column in binding.AnchorColumns)
        {
            if (indexByName.TryGetValue(column, out var index))
            {
                // A missing anchor column is ignored. A NULL cell, or a cell drawn as an orphan by
                // an earlier binding, marks the anchor as unreferenceable.
                if (cells[index][row] is null || orphanCells.Contains((index, row)))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Warns for every required exact literal that no emitted row carries, comparing rendered values.
    /// </summary>
    private static void WitnessRequiredValues(
        IReadOnlyList<BranchColumnPlan> plans,
        IReadOnlyList<IReadOnlyList<string?>> rows,
        IReadOnlyList<ColumnState> columns,
        string table,
        List<string> warnings)
    {
        foreach (var group in plans.Where(p => p.RequiredValue is not null).GroupBy(p => p.ColumnIndex))
        {
            var column = group.Key;
            var required = new HashSet<string>(group.Select(p => p.RequiredValue!.Canonical), StringComparer.Ordinal);
            var observed = new HashSet<string>(StringComparer.Ordinal);
            // The scan stops as soon as every required value has been seen, so a column whose
            // values all appear early is not scanned to the end.
            for (var row = 0; row < rows.Count && observed.Count < required.Count; row++)
            {
                var value = rows[row][column];
                if (value is not null && required.Contains(value))
                {
                    observed.Add(value);
                }
            }

            foreach (var plan in group)
            {
                var requiredValue = plan.RequiredValue!;
                if (!observed.Contains(requiredValue.Canonical))
                {
                    warnings.Add(MustIncludeSource.NotEmittedWarning(table, columns[column], requiredValue.Literal));
                }
            }
        }
    }

    /// <summary>
    /// One warning per requested arm of a plan left without rows by the table's row budget, unless
    /// some provenance row already credits that arm.
    /// </summary>
    private IEnumerable<string> RowBudgetStarvedArmWarnings(
        TablePlan plan,
        IReadOnlyList<RowBranchProvenance> branchRows)
    {
        // Arms already credited by provenance are never reported, even when the plan had no rows
        // of its own.
        var credited = WholePredicateCheck.CreditedArms(branchRows);
        foreach (var starvedPlan in _branchCoverage.PlansWithoutRows(plan.BranchPlans, plan.BoundaryRows, plan.RowCount))
        {
            // A plan carrying several credits (a derived IN's matched and ABSENT arms, a boundary's
            // below/at/above arms) must not dedup the warning away on its first unserved arm alone.
            foreach (var credit in WholePredicateCheck.RequestedCredits([starvedPlan]))
            {
                // The shared credited set also deduplicates across starved plans, so a (branch,
                // arm) pair requested by two plans is warned about only once.
                if (!credited.Add((credit.BranchId, credit.Arm)))
                {
                    continue;
                }

                yield return $"{plan.Table.Object}.{plan.Table.Columns[starvedPlan.ColumnIndex].Name}: branch {credit.BranchId} " +
                             $"({BranchArmText.Render(credit.Arm, credit.Predicate)}) got no rows: the {plan.RowCount}-row budget " +
                             "was used up by other coverage plans, and no row exercises it.";
            }
        }
    }

    /// <summary>
    /// Element-wise OR of two masks.
    /// </summary>
    private static bool[] Or(bool[] a, bool[] b)
    {
        var combined = new bool[a.Length];
        for (var i = 0; i < a.Length; i++)
        {
            combined[i] = a[i] || b[i];
        }

        return combined;
    }

    /// <summary>
    /// Cells a key repair must not rewrite: every FK-bound cell, and a branch-bound cell while its
    /// value is not already held by another reserved cell.
    /// </summary>
    private static bool[] KeyReservedMask(bool[] fkBound, bool[] branchBound, object?[] cells)
    {
        var mask = new bool[fkBound.Length];
        var boundaryValues = new HashSet<object>();
        for (var r = 0; r < mask.Length; r++)
        {
            if (fkBound[r])
            {
                mask[r] = true;
                if (cells[r] is { } bound)
                {
                    boundaryValues.Add(bound);
                }
            }
        }

        for (var r = 0; r < mask.Length; r++)
        {
            if (!mask[r])
            {
                // A branch-bound cell is reserved only if its value is not yet in the reserved
                // set, because HashSet.Add returns false for a repeat. For example, if an FK-bound
                // row already holds 7, a branch-bound row also holding 7 stays movable and the
                // repair may rewrite it. Only the first of two branch-bound rows sharing a value
                // is kept.
                mask[r] = branchBound[r] && cells[r] is { } bound && boundaryValues.Add(bound);
            }
        }

        return mask;
    }

    /// <summary>Credits a merge condition's arm on the row; null or demand-free arms are skipped.</summary>
    private static void CreditMergeArm(List<RowBranchProvenance> rows, MergeArmProvenance? arm, bool matched, int row)
    {
        if (arm is null)
        {
            return;
        }

        var ids = matched ? arm.MatchedBranchIds : arm.NotMatchedBranchIds;
        if (ids.Count == 0)
        {
            return;
        }

        var predicate = matched ? arm.MatchedPredicate : arm.NotMatchedPredicate;
        rows.Add(
            RowBranchProvenanceFactory.Build(
                ids.Select(id => new BranchCredit(BranchArm.Satisfying, id, predicate, null, CreditMechanism.AntiJoinPair)).ToList(),
                row + 1));
    }

    /// <summary>Declared character widths of a correlated binding's string child columns; other
    /// columns carry no width.</summary>
    private static int?[] CorrelationChildWidths(
        TestbedTableState table,
        FkBinding binding,
        Dictionary<string, int> indexByName)
    {
        return binding.ChildColumns.Select(name =>
            indexByName.TryGetValue(name, out var index) &&
            ColumnDemandBuilder.Classify(table.Columns[index]) == ValueKind.String
                ? IndexKeyBudget.DeclaredWidth(table.Columns[index])
                : null).ToArray();
    }

    /// <summary>A correlated parent draw "fits" when none of its string cells would be silently
    /// truncated by its own child column's declared bound.</summary>
    private static bool FitsWidths(IReadOnlyList<object> values, int?[] widths)
    {
        for (var i = 0; i < widths.Length && i < values.Count; i++)
        {
            if (widths[i] is not { } width)
            {
                continue;
            }

            var str = ValueStringifier.Stringify(values[i]);
            // Width is compared against the rendered string length, so a non-string value is
            // measured as its rendered text.
            if (str is not null && str.Length > width)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Flags any pinned predicate-fill cell a later overlay (correlated group, CHECK repair) rewrote:
    /// the fill's coverage was only valid if the ORIGINAL value landed, so a rewrite documents the
    /// broken coverage explicitly.
    /// </summary>
    private static void WarnDisplacedFillPins(
        IReadOnlyList<PlacedFill> placed,
        IReadOnlyList<BoundaryPin> boundaryPins,
        object?[][] cells,
        string table,
        List<string> warnings)
    {
        foreach (var (fill, pin) in PlacedFillPins.Pair(placed, boundaryPins))
        {
            var now = cells[pin.ColumnIndex][pin.Row];
            // Equals compares boxed values by type as well as value. A cell that now holds the
            // same number as a different numeric type counts as displaced.
            if (!Equals(now, pin.Value))
            {
                warnings.Add(PredicateFillDisplacedWarning(table, fill.Fill, pin.Row, now));
            }
        }
    }

    private static string PredicateFillDisplacedWarning(
        string table,
        PredicateFillState fill,
        int row,
        object? now)
    {
        return $"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}' pinned {table}.{fill.Column} = " +
               $"'{fill.Value}' " +
               $"on row {row + 1}, but a later overlay (correlated group, table CHECK, cardinality gate, or filtered " +
               $"uniqueness) rewrote it to '{ValueStringifier.Stringify(now) ?? "NULL"}'; the fill's credit follows the value, not the row.";
    }

    /// <summary>
    /// Re-points boundary credits after a later whole-value overlay moved a pinned cell. A credit
    /// stays with its intended chronological boundary instance when that other row now holds the
    /// same value; rows already credited by their own generated pin remain independent evidence.
    /// </summary>
    private static IReadOnlyList<RowBranchProvenance> ReconcileDisplacedPins(
        IReadOnlyList<RowBranchProvenance> provenance,
        IReadOnlyList<BoundaryPin> boundaryPins,
        int boundaryRows,
        IReadOnlyList<object?[]> cells)
    {
        var anyDisplaced = false;
        foreach (var pin in boundaryPins)
        {
            if (!Equals(cells[pin.ColumnIndex][pin.Row], pin.Value))
            {
                anyDisplaced = true;
                break;
            }
        }

        if (!anyDisplaced)
        {
            return provenance;
        }

        var holders = new Dictionary<int, Dictionary<object, int>>();
        var creditedRows = new Dictionary<int, List<BranchCredit>>();
        foreach (var pin in boundaryPins)
        {
            // A pin whose cell still holds its value keeps its own row. Otherwise its credit moves
            // to the first row holding the pinned value, or is dropped if no row holds it.
            var row = Equals(cells[pin.ColumnIndex][pin.Row], pin.Value)
                ? pin.Row
                : FirstRowHolding(holders, cells, pin.ColumnIndex, pin.Value);
            if (row is null)
            {
                continue;
            }

            if (!creditedRows.TryGetValue(row.Value, out var credits))
            {
                credits = [];
                creditedRows[row.Value] = credits;
            }

            credits.Add(pin.Credit);
        }

        var result = new List<RowBranchProvenance>(provenance.Count);
        // Reconciled credits of the boundary rows first, in row order; rows past the boundary
        // block keep their original entries.
        for (var row = 0; row < boundaryRows; row++)
        {
            if (creditedRows.TryGetValue(row, out var credits))
            {
                result.Add(RowBranchProvenanceFactory.Build(credits, row + 1));
            }
        }

        foreach (var entry in provenance)
        {
            // entry.Row is 1-based. Entries inside the boundary block are replaced by the
            // reconciled credits above.
            if (entry.Row - 1 >= boundaryRows)
            {
                result.Add(entry);
            }
        }

        return result;
    }

    /// <summary>
    /// Drops the credits of rows past the boundary block that the filtered-uniqueness repair demoted.
    /// </summary>
    private static IReadOnlyList<RowBranchProvenance> DropDemotedFractionCredits(
        IReadOnlyList<RowBranchProvenance> provenance,
        IReadOnlySet<int> demotedPins,
        int boundaryRows)
    {
        if (demotedPins.Count == 0)
        {
            return provenance;
        }

        // Boundary rows keep their credits.
        var filtered = new List<RowBranchProvenance>();
        // demotedPins holds 0-based rows, while entry.Row is 1-based.
        filtered.AddRange(provenance.Where(entry => entry.Row - 1 < boundaryRows || !demotedPins.Contains(entry.Row - 1)));
        IReadOnlyList<RowBranchProvenance> result = filtered;
        return result;
    }

    private static IReadOnlyList<RowBranchProvenance> DropRewrittenFractionCredits(
        IReadOnlyList<RowBranchProvenance> provenance,
        IReadOnlyList<FractionPin> fractionPins,
        RowPredicateEvaluator rowPredicates,
        object?[][] cells)
    {
        HashSet<int>? rewrittenRows = null;
        foreach (var pin in fractionPins)
        {
            // A rewritten cell still counts while the pin's own predicate holds on the final row.
            if (!Equals(cells[pin.ColumnIndex][pin.Row], pin.Value) &&
                rowPredicates.Evaluate(pin.OwnPredicate, cells, pin.Row) != default)
            {
                (rewrittenRows ??= []).Add(pin.Row);
            }
        }

        if (rewrittenRows is null)
        {
            return provenance;
        }

        var filtered = new List<RowBranchProvenance>();
        filtered.AddRange(provenance.Where(entry => !rewrittenRows.Contains(entry.Row - 1)));
        IReadOnlyList<RowBranchProvenance> result = filtered;
        return result;
    }

    /// <summary>Predicate-fill parameters, by the branch that planned them.</summary>
    private static Dictionary<string, ParameterValueResolver> FillParametersByBranch(IReadOnlyList<PlacedFill> fills)
    {
        var map = new Dictionary<string, ParameterValueResolver>(StringComparer.Ordinal);
        foreach (var filled in fills.Where(f => f.Fill.Parameters.Count > 0))
        {
            // TryAdd keeps the first fill's parameters when one branch has several fills.
            map.TryAdd(
                filled.Fill.BranchId,
                ParameterValueResolver.FromValues(filled.Fill.Parameters.Select(p => KeyValuePair.Create(p.Name, p.Value))));
        }

        return map;
    }

    /// <summary>Warns per fill whose pinned value no kept satisfying credit of its branch carries
    /// (coverage silently lost rather than traded for a real row).</summary>
    private static void WarnUnplacedFills(
        IReadOnlyList<PlacedFill> placed,
        CreditCheckOutcome creditCheck,
        object?[][] cells,
        int rowCount,
        string table,
        List<string> warnings)
    {
        if (placed.Count == 0)
        {
            return;
        }

        var creditedRows = new Dictionary<string, List<int>>(StringComparer.Ordinal);
        foreach (var entry in creditCheck.Kept)
        {
            // Provenance rows are 1-based, and rows past rowCount are ignored.
            if (entry.Row - 1 >= rowCount)
            {
                continue;
            }

            foreach (var arm in entry.BranchArms ?? [])
            {
                // Only satisfying arms count as coverage for a fill.
                if (Emit.BranchArmText.TryParse(arm.Arm) != BranchArm.Satisfying)
                {
                    continue;
                }

                if (!creditedRows.TryGetValue(arm.BranchId, out var rset))
                {
                    creditedRows[arm.BranchId] = rset = [];
                }

                rset.Add(entry.Row - 1);
            }
        }

        foreach (var fill in placed)
        {
            if (creditedRows.TryGetValue(fill.Fill.BranchId, out var rowsForBranch) &&
                rowsForBranch.Any(rowIndex => Equals(cells[fill.ColumnIndex][rowIndex], fill.PinnedValue)))
            {
                continue;
            }

            // A dropped credit whose row still holds the pinned value means the value landed but
            // the gate's other atoms are false there.
            var gateDrop = creditCheck.Dropped.Any(credit =>
                credit.BranchId == fill.Fill.BranchId &&
                credit.Row < rowCount &&
                Equals(cells[fill.ColumnIndex][credit.Row], fill.PinnedValue));
            warnings.Add(gateDrop
                ? PredicateFillGateFalseWarning(table, fill.Fill)
                : PredicateFillNoCoverageWarning(table, fill.Fill));
        }
    }

    private static string PredicateFillGateFalseWarning(string table, PredicateFillState fill)
    {
        return
            $"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}' pinned {table}.{fill.Column} = '{fill.Value}' and the value landed, but the gate's other atoms are false on " +
            "that row, so the branch is not taken there. No positive coverage for this gate.";
    }

    private static string PredicateFillNoCoverageWarning(string table, PredicateFillState fill)
    {
        return
            $"Predicate fill '{fill.FillId}' for branch '{fill.BranchId}' pinned {table}.{fill.Column} = '{fill.Value}' but no credited row carries that value: a later overlay " +
            "(correlated group, table CHECK, or cardinality gate) moved the cell, the value was narrowed to a key width, or the table's boundary-row budget was exhausted. No positive coverage for this gate.";
    }

    /// <summary>First row holding <paramref name="value"/> in column vector <paramref name="columnIndex"/>,
    /// memoized per column, or null when no row holds it, so a displaced boundary credit follows
    /// the value rather than being dropped.</summary>
    private static int? FirstRowHolding(
        Dictionary<int, Dictionary<object, int>> cache,
        IReadOnlyList<object?[]> cells,
        int columnIndex,
        object value)
    {
        if (!cache.TryGetValue(columnIndex, out var byValue))
        {
            byValue = [];
            var vector = cells[columnIndex];
            for (var row = 0; row < vector.Length; row++)
            {
                if (vector[row] is { } cell)
                {
                    // TryAdd keeps the earliest row for each value, and NULL cells are never
                    // indexed.
                    byValue.TryAdd(cell, row);
                }
            }

            cache[columnIndex] = byValue;
        }

        return byValue.TryGetValue(value, out var found) ? found : null;
    }

    private static string UniquenessWarning(string table, ColumnState column, int unrepaired, int rowCount)
    {
        var binary = column.IsBinary;
        // A binary column's capacity is two hex digits per byte. Without a precision, a non-binary
        // column gets the generic message.
        var capacity = binary ? 2 * column.Precision.GetValueOrDefault(1) : column.Precision;
        var domain = capacity is { } digits
            ? $"{column.Type} holds at most {UniquenessRepair.DistinctCapacity(digits, binary)} distinct values"
            : $"{column.Type} cannot hold enough distinct values";
        return $"{table}.{column.Name}: {domain}, but {rowCount} rows require a distinct unique/primary-key " +
               $"value each; {unrepaired} row(s) could not be made unique.";
    }

    /// <summary>
    /// Explanatory companion for the "cannot hold enough distinct values" case (slice F.9):
    /// in a composite key the narrow column is only the high-order member, so distinctness
    /// is carried by the wider members and nothing is wrong in practice.
    /// </summary>
    private static string NarrowNumericDomainNote(
        string table,
        ColumnState column,
        NumericKeyDomain domain,
        int rowCount,
        int unrepaired)
    {
        var values = SaturatingRangeSize(domain.Low, domain.High);
        var low = FormatScaled(domain.Low, domain.Scale);
        var high = FormatScaled(domain.High, domain.Scale);
        return $"{table}.{column.Name}: {column.Type} spans only {values} distinct value(s) in " +
               $"[{low}, {high}], fewer than the {rowCount} rows, so {unrepaired} row(s) repeat. " +
               $"This is expected when the column is part of a composite key (distinctness is carried by the " +
               $"wider members); reduce the row count only if it is enforced as a standalone unique key.";
    }

    private static string FormatScaled(long units, int scale) =>
        scale > 0
            ? NumericKeyDomain.UnitsToDecimal(units, scale).ToString(CultureInfo.InvariantCulture)
            : units.ToString(CultureInfo.InvariantCulture);

    /// <summary>
    /// The column's numeric repair domain, with any foldable CHECK bounds narrowing it further.
    /// </summary>
    internal static NumericKeyDomain? NumericKeyDomainFor(ColumnState column)
    {
        if (column.GetNumericDomain() is not { } declared)
        {
            return null;
        }

        // A column with no CHECK keeps its declared domain unchanged.
        return column.Check is null ? declared : NarrowWithCheck(declared, CheckHintFolder.Fold(column.Check!, column.Name));
    }

    /// <summary>Draws the <paramref name="keyIndices"/> columns as independent cross products:
    /// when every key cell is FK-valued and the cross product of each FK group's distinct parent
    /// tuples holds at least as many tuples as the table has rows, every row gets a distinct tuple.</summary>
    private static bool TryDrawIndependentFkKeyTuples(KeyRepairContext repair, IReadOnlyList<string> keyColumns, IReadOnlyList<int> keyIndices)
    {
        var groups = repair.FkPlan.IndependentFkKeyGroups(repair.Table, keyColumns);
        // Tuples are drawn only when every key cell is a non-null FK value and the cross product
        // can cover every row. Otherwise the caller falls back to the ordinary composite repair.
        if (groups is null || !AllCellsAreFkValues(repair, keyIndices) || CrossProductSize(groups) < repair.RowCount)
        {
            return false;
        }

        WriteDistinctTuples(repair, groups);
        return true;
    }

    private static bool AllCellsAreFkValues(KeyRepairContext repair, IReadOnlyList<int> keyIndices)
    {
        foreach (var index in keyIndices)
        {
            for (var row = 0; row < repair.RowCount; row++)
            {
                // A single NULL or a single cell not bound by a foreign key anywhere in the key
                // disqualifies the whole cross-product draw.
                if (!repair.FkBound[index][row] || repair.Cells[index][row] is null)
                {
                    return false;
                }
            }
        }

        return true;
    }

    private static long CrossProductSize(IReadOnlyList<IndependentFkKeyGroup> groups)
    {
        long size = 1;
        foreach (var group in groups)
        {
            // size is at most int.MaxValue and each count is an int, so the product fits in a long
            // before it is clamped. For example, groups with 3 and 4 distinct tuples give 12,
            // which covers a table of up to 12 rows.
            size = Math.Min(size * group.DistinctTuples.Count, int.MaxValue);
        }

        return size;
    }

    private static void WriteDistinctTuples(KeyRepairContext repair, IReadOnlyList<IndependentFkKeyGroup> groups)
    {
        var groupColumnIndices = groups
            .Select(group => group.KeyColumns.Select(column => repair.IndexByName[column]).ToArray())
            .ToArray();
        // Each group's odometer digit indexes into its own distinct tuples, and the last group
        // turns fastest. With counts 2 and 3 the rows get (0,0), (0,1), (0,2), (1,0) and so on.
        // The caller has already checked that the cross product is at least RowCount, so no tuple
        // repeats.
        var odometer = new int[groups.Count];
        for (var row = 0; row < repair.RowCount; row++)
        {
            for (var g = 0; g < groups.Count; g++)
            {
                var tuple = groups[g].DistinctTuples[odometer[g]];
                for (var member = 0; member < groupColumnIndices[g].Length; member++)
                {
                    repair.Cells[groupColumnIndices[g][member]][row] = tuple[member];
                }
            }

            AdvanceOdometer(odometer, groups);
        }
    }

    private static void AdvanceOdometer(int[] odometer, IReadOnlyList<IndependentFkKeyGroup> groups)
    {
        // After a full cycle every digit wraps back to zero. This never produces a repeat here
        // because the row count never exceeds the cross product.
        for (var g = groups.Count - 1; g >= 0; g--)
        {
            if (++odometer[g] < groups[g].DistinctTuples.Count)
            {
                return;
            }

            odometer[g] = 0;
        }
    }

    /// <summary>Explains why a composite key kept duplicate tuples.</summary>
    private static string CompositeKeyWarning(
        ForeignKeyPlan fkPlan,
        string table,
        string keyKind,
        IReadOnlyList<string> key,
        IReadOnlyList<int> keyIndices,
        bool[][] fkBound,
        int unrepaired,
        int rowCount)
    {
        var prefix = $"{table} ({keyKind} {string.Join(", ", key)}): ";
        var tail = $"{unrepaired} row(s) could not be made unique.";
        var fkMembers = new List<string>();
        var movableMembers = new List<string>();
        for (var i = 0; i < key.Count; i++)
        {
            (fkBound[keyIndices[i]].Contains(true) ? fkMembers : movableMembers).Add(key[i]);
        }

        if (fkMembers.Count == 0)
        {
            return prefix + $"the declared column widths cannot hold {rowCount} distinct key tuples; {tail}";
        }

        var source = string.Join(", ", fkMembers.SelectMany(member => BindingsFilling(fkPlan, table, member))
            .Select(binding => binding.Target.ParentTable).Distinct(StringComparer.OrdinalIgnoreCase));
        if (movableMembers.Count > 0)
        {
            return prefix + string.Join(", ", fkMembers) +
                " are drawn from foreign key parent " + source +
                " and are never rewritten, and the declared widths of " + string.Join(", ", movableMembers) +
                " cannot separate the repeated tuples; " + tail;
        }

        return prefix +
            $"every member is drawn from foreign key parent {source}, and " + ForeignKeyValuesNeverRewritten + ", " +
            "so its repeated tuples cannot be separated; " + tail + " " + LowerRowCountAdvice;
    }

    private static void WarnForeignKeyBoundDuplicates(
        ForeignKeyPlan fkPlan,
        string table,
        ColumnState column,
        object?[] cells,
        bool[] fkBound,
        List<string> warnings)
    {
        var unrepairable = UniquenessRepair.CountMaskedDuplicates(cells, fkBound);
        if (unrepairable == 0)
        {
            return;
        }

        var parents = string.Join(", ", BindingsFilling(fkPlan, table, column.Name)
            .Select(binding => $"{binding.Target.ParentTable} ({fkPlan.DistinctParentKeys(binding, column.Name)} distinct key(s))"));
        warnings.Add($"{table}.{column.Name}: {unrepairable} of {cells.Length} row(s) {ForeignKeyBoundDuplicatePhrase} {parents}, and " +
                     $"{ForeignKeyValuesNeverRewritten}. {LowerRowCountAdvice}");
    }

    private static IEnumerable<FkBinding> BindingsFilling(ForeignKeyPlan fkPlan, string table, string column) =>
        fkPlan.BindingsFor(table).Where(binding => binding.ChildColumns.Contains(column, StringComparer.OrdinalIgnoreCase));

    /// <summary>Un-nulled mask for one-to-one referential integrity: primary-key and standalone
    /// unique columns must not receive NULLs.</summary>
    private static bool[] UniqueKeyColumnMask(TestbedTableState table, IReadOnlyList<ColumnState> columns)
    {
        var keyNames = new HashSet<string>(table.PrimaryKey, StringComparer.OrdinalIgnoreCase);
        foreach (var index in table.Indexes)
        {
            if (index.IsUnique)
            {
                foreach (var column in index.Columns)
                {
                    keyNames.Add(column);
                }
            }
        }

        var mask = new bool[columns.Count];
        for (var i = 0; i < columns.Count; i++)
        {
            // Names from the primary key and from unique indexes are matched case-insensitively.
            mask[i] = columns[i].Unique || keyNames.Contains(columns[i].Name);
        }

        return mask;
    }

    /// <summary>
    /// Single-column key-ordinal vs per-table-seed decision (see
    /// <see cref="ParentKeyDistinctness.IsCandidate"/>).
    /// </summary>
    private static bool[] ParentKeyDistinctMask(
        TestbedTableState table,
        IReadOnlyList<ColumnState> columns,
        ForeignKeyPlan fkPlan,
        KeyUniverseIndex keyUniverses)
    {
        var mask = new bool[columns.Count];
        for (var i = 0; i < columns.Count; i++)
        {
            mask[i] = ParentKeyDistinctness.IsCandidate(table, columns[i], fkPlan, keyUniverses);
        }

        return mask;
    }

    /// <summary>
    /// Columns of composite (multi-column) unique indexes on the table. Single-column unique
    /// columns are surrogate keys and may safely be ordinal; only composite-index members must draw
    /// independent per-table seeds so the full member tuple is distinct, not merely each member.
    /// </summary>
    internal static HashSet<string> CompositeUniqueMembers(TestbedTableState table)
    {
        var composite = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var index in table.Indexes)
        {
            if (index.IsUnique && index.Columns.Count > 1)
            {
                foreach (var column in index.Columns)
                {
                    composite.Add(column);
                }
            }
        }

        return composite;
    }

    /// <summary>
    /// Inclusive integer range size <c>high - low + 1</c>, saturating at <see cref="long.MaxValue"/>
    /// so a full <see cref="long"/>-span domain (e.g. <c>[long.MinValue, long.MaxValue]</c>) is not overflow-rejected.
    /// An inverted bound yields 0.
    /// </summary>
    internal static long SaturatingRangeSize(long low, long high)
    {
        if (high < low)
        {
            return 0;
        }

        // The subtraction is done unchecked and read as ulong, so spans wider than long.MaxValue
        // do not wrap negative. For example, [-5, 5] gives 11, and [long.MinValue, long.MaxValue]
        // gives a span of 2^64-1, which saturates to long.MaxValue instead of overflowing on the
        // +1.
        var span = unchecked((ulong)(high - low));
        return span >= long.MaxValue ? long.MaxValue : unchecked((long)span + 1);
    }

    /// <summary>
    /// Repeated-value report for columns an ETL artifact selects rows by (keyed INSERT..SELECT,
    /// UPDATE and DELETE targets and lookup sources). A declared unique column or the table's only
    /// primary-key column is exempt: its uniqueness is repaired elsewhere.
    /// </summary>
    private static void WarnRepeatedEtlKeys(
        TestbedTableState table,
        IReadOnlyList<IReadOnlyList<string?>> rows,
        IReadOnlyList<ColumnState> columns,
        List<string> warnings)
    {
        var singlePrimaryKeyName = table.PrimaryKey.Count == 1 ? table.PrimaryKey[0] : null;
        for (var c = 0; c < columns.Count; c++)
        {
            var column = columns[c];
            var declaredSinglePrimaryKey = column.Unique
                || (singlePrimaryKeyName is not null
                    && string.Equals(column.Name, singlePrimaryKeyName, StringComparison.OrdinalIgnoreCase));
            if (!column.EtlKeyed || declaredSinglePrimaryKey)
            {
                continue;
            }

            var seen = new HashSet<string>(StringComparer.Ordinal);
            // Only repeats after a value's first occurrence are counted, and NULLs are ignored.
            // For example, a, a, b, a counts 2.
            var repeats = rows.Count(row => row[c] is { } value && !seen.Add(value));
            if (repeats == 0)
            {
                continue;
            }

            warnings.Add(
                $"{table.Object}.{column.Name}: an ETL package addresses rows by this column, but {repeats} of " +
                $"{rows.Count} row(s) repeat an earlier value, so a keyed UPDATE, DELETE or lookup on it touches " +
                "more than one row.");
        }
    }

    /// <summary>
    /// Declared-width sanity check (slice F.11): every generated value of a string column must
    /// fit the width the DDL declares. Every violation, with whether it rode along on a foreign
    /// key, is reported explicitly.
    /// </summary>
    private static void WarnDeclaredWidthViolations(
        TestbedTableState table,
        object?[][] cells,
        bool[][] fkBound,
        int rowCount,
        List<string> warnings)
    {
        var columns = table.Columns;
        for (var c = 0; c < columns.Count; c++)
        {
            if (ColumnDemandBuilder.Classify(columns[c]) != ValueKind.String
                || IndexKeyBudget.DeclaredWidth(columns[c]) is not { } width)
            {
                continue;
            }

            int overWide = 0, fkCopied = 0, longest = 0;
            for (var r = 0; r < rowCount; r++)
            {
                var text = ValueStringifier.Stringify(cells[c][r]);
                // A NULL cell renders to null and is never over-wide.
                if (text is not null && text.Length > width)
                {
                    overWide++;
                    longest = Math.Max(longest, text.Length);
                    if (fkBound[c][r])
                    {
                        fkCopied++;
                    }
                }
            }

            if (overWide > 0)
            {
                warnings.Add(DeclaredWidthViolationWarning(
                    table.Object,
                    columns[c],
                    new WidthViolation(width, overWide, rowCount, fkCopied, longest)));
            }
        }
    }

    private static string DeclaredWidthViolationWarning(
        string table,
        ColumnState column,
        WidthViolation violation)
    {
        var (width, overWide, rowCount, fkCopied, longest) = violation;
        return $"{table}.{column.Name}: {column.Type} declares {width} character(s), but {overWide} of {rowCount} " +
               $"generated row(s) are longer (up to {longest}), so those rows cannot be loaded. " +
               (fkCopied > 0
                   ? $"{fkCopied} of them were copied from a parent key by a foreign-key or MERGE-correlation draw, so the " +
                     $"over-wide value is the parent's."
                   : "None were copied from a parent key; the column's own value source, such as its string layout, produced them.");
    }

    /// <summary>
    /// Whether <paramref name="cell"/> loads as SQL NULL: a null cell, or a string the CSV writer
    /// encodes as NULL.
    /// </summary>
    private static bool LoadsAsNull(object? cell)
    {
        // A non-null, non-string cell never counts as NULL here.
        return cell is string text ? CsvWriter.EncodesAsNull(text) : cell is null;
    }

    private static string NotNullViolationWarning(
        string table,
        ColumnState column,
        int nulls,
        int rowCount,
        int fkInherited)
    {
        return $"{table}.{column.Name}: {column.Type} is {NotNullViolationPhrase}, but {nulls} of {rowCount} generated " +
               $"row(s) are null, so those rows cannot be loaded. " +
               (fkInherited > 0
                   ? $"{fkInherited} of them were written by a foreign-key draw, so the null is in the parent key."
                   : "None were written by a foreign-key draw; the remaining candidates are a value generator that returned " +
                     "fewer values than requested and a correlated-group sample tuple containing a null.");
    }

    private static string ChildCheckUnsatisfiedWarning(string table, FkBinding binding)
    {
        var parents = $"{binding.Target.ParentTable}.{string.Join(", ", binding.ParentColumnOrder)}";
        return $"{table}.{string.Join(", ", binding.ChildColumns)}: {ChildCheckUnsatisfiedPhrase} on {parents}; the foreign key draws from " +
               "every parent key, so its rows may break this table's CHECK.";
    }

    private static string UnmetJoinFilterWarning(string table, FkBinding binding, string branchId)
    {
        return $"{table}.{string.Join(", ", binding.ChildColumns)}: on {binding.Target.ParentTable}, {UnmetJoinFilterPhrase} " +
               $"of branch {branchId}, so a query joining the two through it returns no row.";
    }

    private static string AntiJoinShortfallWarning(string table, FkBinding binding, int shortfall)
    {
        return $"{table}.{string.Join(", ", binding.ChildColumns)}: {AntiJoinShortfallPhrase} for {shortfall} row(s) against parent key " +
               $"{binding.Target.ParentTable}.{binding.AntiJoinParentColumn}, whose observed values leave no room " +
               "in its declared domain; those rows reference a real parent instead, so this table has fewer " +
               "anti-join orphans than anti_join_fraction requested.";
    }

    /// <summary>
    /// Disclosure for MERGE-correlation rows whose drawn target key is wider than this table's key
    /// column: the row keeps its own value (WHEN NOT MATCHED) rather than a matched draw the column
    /// cannot store.
    /// </summary>
    private static string OverWideCorrelationWarning(string table, FkBinding binding, int overWide)
    {
        return $"{table}.{string.Join(", ", binding.ChildColumns)}: {overWide} MERGE-correlated row(s) drew a " +
               $"{binding.Target.ParentTable} key wider than this table declares, so they keep their own value (WHEN NOT " +
               "MATCHED) instead; the target composes keys this table cannot hold, likely from a string layout whose fixed slices are wider than this column.";
    }

    private static string KeyUniverseShortfallWarning(string table, KeyUniverseIndex.MemberGroup group, int rowCount)
    {
        return $"{table}.{string.Join(", ", group.Columns)}: emits {rowCount} row(s) but its ETL key universe " +
               $"{group.Universe.State.Id} holds {group.Universe.Rows}, so {group.Universe.Rows - rowCount} universe key(s) " +
               "are absent here and a join from another member on them matches no row of this table.";
    }

    private static string DerivedKeyShortfallWarning(string table, KeyUniverseIndex.DerivedBinding derived, int keys, int rowCount)
    {
        if (keys < 0)
        {
            return $"{table}.{derived.Column}: no keys were computed from {derived.SourceTable} for this ETL lookup (the " +
                   "source was not generated first, or its key expression could not be evaluated), so the column " +
                   "keeps independent values and the lookup matches no computed key.";
        }

        return $"{table}.{derived.Column}: {derived.SourceTable} computes {keys} distinct ETL lookup key(s) but this " +
               $"table emits {rowCount} row(s), so {keys - rowCount} computed key(s) find no row here.";
    }

    /// <summary>
    /// One or more keys that this table's key column cannot hold were left out rather than
    /// rewritten, and the source rows computing them find no row here.
    /// </summary>
    private static string DerivedKeyUnloadableWarning(string table, KeyUniverseIndex.DerivedBinding derived, DerivedDraw draw)
    {
        return $"{table}.{derived.Column}: {draw.Unloadable} of the {draw.Keys + draw.Unloadable} distinct ETL lookup key(s) " +
               $"{derived.SourceTable} computes cannot load into {derived.ReferenceColumn.Type} or fall outside its declared enum or CHECK " +
               $"(e.g. '{draw.FirstUnloadable}'), so they are left out rather than rewritten and the source rows computing them find no row here" +
               (draw.Keys == 0 ? "; with none left, the column keeps independent values." : ".");
    }

    /// <summary>
    /// A unique key column receives fewer computed keys than rows; the remaining rows keep
    /// generated values.
    /// </summary>
    private static string DerivedUniqueKeySurplusWarning(
        string table,
        KeyUniverseIndex.DerivedBinding derived,
        int keys,
        int rowCount)
    {
        return $"{table}.{derived.Column}: {derived.SourceTable} computes only {keys} distinct ETL lookup key(s) for this " +
               $"unique key, so the other {rowCount - keys} row(s) hold generated values no computed key looks up.";
    }

    /// <summary>
    /// Whether <paramref name="column"/> is the table's only unique key (its sole primary-key column
    /// or its sole column under a standalone unique index), so a derived key set must be distinct
    /// across the whole column.
    /// </summary>
    private static bool IsSingleColumnKey(TestbedTableState table, string column)
    {
        var keys = KeyUniverseIndex.UniqueKeysWithin(
            table,
            new HashSet<string>([column], StringComparer.OrdinalIgnoreCase));
        // The column counts as a single key only if at least one unique key lies entirely within
        // that one column.
        return keys.Count > 0;
    }

    /// <summary>
    /// Provenance for redirected branch plans the emission loop never visited: each boundary value
    /// credits the first row whose cell renders to it, and a plan without boundary values credits
    /// its arm on the earliest row holding any literal of its enum domain.
    /// </summary>
    private static IReadOnlyList<RowBranchProvenance> CreditRedirectedPlans(
        IReadOnlyList<BranchColumnPlan> plans,
        object?[][] cells,
        string table,
        IReadOnlyList<ColumnState> columns,
        KeyUniverseIndex keyUniverses)
    {
        var result = new List<RowBranchProvenance>();
        var holders = new Dictionary<int, Dictionary<string, int>>();
        foreach (var plan in plans)
        {
            if (!holders.TryGetValue(plan.ColumnIndex, out var byValue))
            {
                byValue = new Dictionary<string, int>(StringComparer.Ordinal);
                var cellsOfColumn = cells[plan.ColumnIndex];
                for (var row = 0; row < cellsOfColumn.Length; row++)
                {
                    if (ValueStringifier.Stringify(cellsOfColumn[row]) is { } rendered)
                    {
                        // The first row rendering each string wins, so a boundary credit lands on
                        // the earliest holder.
                        byValue.TryAdd(rendered, row);
                    }
                }

                holders[plan.ColumnIndex] = byValue;
            }

            var columnName = columns[plan.ColumnIndex].Name;
            foreach (var boundary in plan.BoundaryValues)
            {
                var rendered = keyUniverses.RenderedInClass(table, columnName, boundary.Value);
                if (rendered is not null && byValue.TryGetValue(rendered, out var rowIndex))
                {
                    result.Add(RowBranchProvenanceFactory.Build(
                        [plan.CreditOn(boundary.Arm)],
                        rowIndex + 1));
                }
            }

            if (plan.BoundaryValues.Count == 0 && plan.FractionDemand?.EnumDomain is { Count: > 0 } enumDomain)
            {
                var firstHolder = enumDomain
                    .Select(literal => keyUniverses.RenderedInClass(table, columnName, literal) is { } rendered
                        && byValue.TryGetValue(rendered, out var holderRow)
                            ? holderRow
                            : (int?)null)
                    .Min();
                if (firstHolder is { } firstRow)
                {
                    result.Add(RowBranchProvenanceFactory.Build(
                        [plan.CreditOn(plan.Arm)],
                        firstRow + 1));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Sets every column referenced by <paramref name="binding"/>'s first (anchor) relationship to <paramref name="value"/>.
    /// </summary>
    private static void SetChildCells(FkBinding binding, object?[][] cells, IReadOnlyDictionary<string, int> indexByName, int row, object? value)
    {
        // Only the anchor columns are written. Implied-key columns beyond them are handled by the
        // implied-key writer.
        foreach (var column in binding.ChildColumns.Take(binding.AnchorColumnCount))
        {
            if (indexByName.TryGetValue(column, out var index))
            {
                cells[index][row] = value;
            }
        }
    }

    /// <summary>
    /// Smallest column index among <paramref name="childColumns"/> that exist in <paramref name="indexByName"/>.
    /// </summary>
    private static int MinIndex(IReadOnlyList<string> childColumns, IReadOnlyDictionary<string, int> indexByName)
    {
        var min = int.MaxValue;
        foreach (var column in childColumns)
        {
            if (indexByName.TryGetValue(column, out var index) && index < min)
            {
                min = index;
            }
        }

        return min;
    }

    /// <summary>
    /// Copies a column's value vector into a fresh array sized <paramref name="rowCount"/>, padding
    /// with nulls (capacity shortfall) or trimming (capacity overrun) so a column's vector always
    /// matches the table's resolved row count regardless of its drawer's natural length.
    /// </summary>
    private static object?[] Materialize(IReadOnlyList<object?> values, int rowCount)
    {
        var buffer = new object?[rowCount];
        // For example, 5 drawn values with a rowCount of 8 leave rows 5 to 7 NULL, and 10 values
        // with a rowCount of 8 drop the last two.
        var count = Math.Min(rowCount, values.Count);
        for (var i = 0; i < count; i++)
        {
            buffer[i] = values[i];
        }

        return buffer;
    }

    /// <summary>A key column's effective width: the narrower of its own declared bound and its key
    /// constraint's effective width, or null when neither applies.</summary>
    private static int? FkKeyWidth(ForeignKeyPlan fkPlan, string table, ColumnState column)
    {
        var declared = IndexKeyBudget.DeclaredWidth(column);
        var key = fkPlan.KeyConstraintFor(table, column.Name)?.EffectiveWidth;
        return ForeignKeyPlan.MinWidth(declared, key);
    }

    /// <summary>Combines the declared/passthrough width with every repository width-limiting index
    /// role: primary-key, foreign-key child, and unique-index/composite-key max-char widths. The
    /// fk-width term preserves the historical min(declared, fk) bound for non-key columns.</summary>
    internal static int? KeyWidth(
        ForeignKeyPlan fkPlan,
        IndexKeyBudget indexBudget,
        string table,
        ColumnState column) =>
        ForeignKeyPlan.MinWidth(
            ForeignKeyPlan.MinWidth(
                FkKeyWidth(fkPlan, table, column),
                indexBudget.KeyWidthFor(column.Name)),
            indexBudget.LayoutKeyWidthFor(column.Name));

    /// <summary>
    /// Narrows a declared domain by the column's folded CHECK bounds (numeric keys only),
    /// preserving the scaled-long representation the key generators share.
    /// </summary>
    private static NumericKeyDomain NarrowWithCheck(NumericKeyDomain declared, CheckHint hint)
    {
        var low = declared.Low;
        var high = declared.High;
        // A lower bound is rounded up and an upper bound down. At scale 2, "1.005" becomes 100.5
        // units, so the low bound is 101 and the high bound is 100.
        if (TryParseScaledBound(hint.Low, declared.Scale, ceiling: true, out var scaledLow))
        {
            low = Math.Max(low, scaledLow);
        }

        if (TryParseScaledBound(hint.High, declared.Scale, ceiling: false, out var scaledHigh))
        {
            high = Math.Min(high, scaledHigh);
        }

        // A contradictory (unsatisfiable) CHECK pair leaves the declared domain as the cap.
        if (low > high)
        {
            // The declared domain is kept whenever the folded bounds cross.
            return declared;
        }

        // narrowed is a struct copy, as the Value use elsewhere shows, so the declared domain
        // itself is not changed.
        var narrowed = declared with { Low = low, High = high };
        return narrowed;
    }

    /// <summary>
    /// Scales a folded decimal bound into the column's 10^scale integer units,
    /// rounding toward the safe side per direction (ceiling for lower bounds, floor for upper).
    /// False when the bound is absent or unparseable.
    /// </summary>
    private static bool TryParseScaledBound(string? bound, int scale, bool ceiling, out long scaled)
    {
        scaled = 0;
        if (bound is null ||
            !decimal.TryParse(bound, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value))
        {
            return false;
        }

        try
        {
            var units = value * NumericKeyDomain.DecimalScaleFactor(scale);
            // A decimal multiply or long conversion that overflows throws OverflowException, and
            // that bound is treated as absent.
            scaled = (long)(ceiling ? Math.Ceiling(units) : Math.Floor(units));
            return true;
        }
        catch (OverflowException)
        {
            return false;
        }
    }

    /// <summary>
    /// Shared inputs of the key repair passes for one table.
    /// </summary>
    private readonly record struct KeyRepairContext(
        TablePlan Plan,
        TestbedTableState Table,
        ForeignKeyPlan FkPlan,
        int RowCount,
        IReadOnlyList<ColumnState> Columns,
        object?[][] Cells,
        bool[][] FkBound,
        bool[][] BranchBound,
        Dictionary<string, int> IndexByName,
        string? RepairExcludes,
        ZeroGateKeyValues ZeroGateKeys,
        bool[] ParentKeyDistinct)
    {
        /// <summary>
        /// A key-bearing column's fixed key width (characters) per <see cref="KeyWidth"/>, or
        /// null when the column carries no key constraint.
        /// </summary>
        public int? KeyWidthOf(int column) =>
            TableAssembler.KeyWidth(FkPlan, Plan.IndexBudget, Table.Object, Columns[column]);

        /// <summary>
        /// The locked-cell mask telling the repair passes which cells travel with parent keys or
        /// targeted branches and so must not be rewritten on their own.
        /// </summary>
        public bool[] KeyReservedMaskOf(int column) =>
            Released(column, TableAssembler.KeyReservedMask(FkBound[column], BranchBound[column], Cells[column]));

        /// <summary>
        /// Passes a column's reserved mask through <see cref="ZeroGateKeyValues"/>.
        /// </summary>
        public bool[] Released(int column, bool[] reserved) =>
            ZeroGateKeys.Release(column, reserved, FkBound[column], Cells[column]);
    }

    /// <summary>
    /// Credits kept by the whole-predicate check, and the (branch, row) credits it dropped.
    /// </summary>
    internal sealed record CreditCheckOutcome(
        IReadOnlyList<RowBranchProvenance> Kept,
        IReadOnlySet<(string BranchId, int Row)> Dropped);

    /// <summary>
    /// Over-wide values found in one string column.
    /// </summary>
    private readonly record struct WidthViolation(int Width, int OverWide, int RowCount, int FkCopied, int Longest);
}
