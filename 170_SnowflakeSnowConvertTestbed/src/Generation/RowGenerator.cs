/*
 * Plans and then streams generated rows for every table in a testbed state. Generate runs all
 * planning eagerly when it is called. It orders tables, plans foreign keys and frozen-table
 * contributions, sizes key universes, then builds each table's demands and branch plans in
 * parallel. It materializes key literals, lays every table's value demands out in one flat list,
 * and returns a lazy iterator. That iterator pulls one backend batch per table and assembles the
 * table, in the same order as the planned tables. Diagnostics exposed as properties are replaced
 * per Generate call. The merge-by-source results are replaced only once the returned sequence has
 * been enumerated to the end.
 */
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Produces materialized table rows from testbed state. Orders tables by their
/// load dependencies, sizes each table against its key domains, and shapes each
/// table's rows from must_include floors, branch coverage, parameter pins,
/// constant predicates, run dates and predicate fills.
/// </summary>
internal sealed class RowGenerator
{
    /// <summary>
    /// Built in the constructor over the shared _branchCoverage instance, so table assembly and
    /// planning use one branch-coverage applier.
    /// </summary>
    private readonly TableAssembler _tableAssembler;

    /// <summary>
    /// Leading words of the diagnostic for a table whose row count was lowered by
    /// its declared key domain (see <see cref="CappedRowCount"/>). Declared once so
    /// readers of the diagnostics can recognize the sentence by these words.
    /// </summary>
    internal const string RowCountCapPrefix = "row count reduced";

    /// <summary>
    /// Leading phrase of the diagnostic for an ETL load target that was emitted with
    /// one row instead of none (see <see cref="LoadTargetClampWarning"/>).
    /// </summary>
    internal const string LoadTargetClampPhrase = "ETL load target was not emptied";

    /// <summary>
    /// Backend that turns the flattened demand list into value batches; GenerateTablesStreaming
    /// reads one batch per table that has any demands.
    /// </summary>
    private readonly IValueGenerator _backend;
    private readonly IMissSynthesizerResolver? _synthesizerResolver;
    private readonly LikeSyntax _likeSyntax;
    /// <summary>
    /// Replaced on each Generate call; it stays null until the first call, which is why
    /// CorrelatedGroupDiagnostics falls back to an empty list.
    /// </summary>
    private CorrelatedGroupBinder? _binder;

    /// <summary>
    /// Reflects the binder of the most recent Generate call, or an empty list before any call.
    /// </summary>
    public IReadOnlyList<string> CorrelatedGroupDiagnostics => _binder?.Diagnostics ?? Array.Empty<string>();

    public IReadOnlyList<string> TemporalWindowDiagnostics => _temporalWindowDiagnostics;

    /// <summary>
    /// Assigned only after GenerateTablesStreaming has yielded every table; a consumer that stops
    /// enumerating early leaves the previous value in place.
    /// </summary>
    public IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> MergeBySourceProvenance => _mergeBySourceProvenance;

    public IReadOnlyList<string> MergeBySourceDiagnostics => _mergeBySourceDiagnostics;

    /// <summary>
    /// Field initializers run before the constructor body, so this instance already exists when the
    /// constructor hands it to the TableAssembler.
    /// </summary>
    private readonly BranchCoverageApplier _branchCoverage = new BranchCoverageApplier();
    private IReadOnlyList<string> _temporalWindowDiagnostics = Array.Empty<string>();
    private IReadOnlyDictionary<string, IReadOnlyList<RowBranchProvenance>> _mergeBySourceProvenance =
        new Dictionary<string, IReadOnlyList<RowBranchProvenance>>();
    private IReadOnlyList<string> _mergeBySourceDiagnostics = Array.Empty<string>();

    /// <summary>
    /// Overwritten on each Generate call with the foreign-key plan's unbound edges.
    /// </summary>
    public UnboundEdgeDiagnostics UnboundEdges { get; private set; } = new UnboundEdgeDiagnostics();

    public RowGenerator(IValueGenerator backend, IMissSynthesizerResolver? synthesizerResolver = null, LikeSyntax? likeSyntax = null)
    {
        // Uses the already-initialized _branchCoverage, so assembler and planner share
        // boundary-row logic.
        _tableAssembler = new TableAssembler(_branchCoverage);
        _backend = backend;
        _synthesizerResolver = synthesizerResolver;
        // When no LIKE syntax is given, LikeSyntax.Standard is used for every predicate-reading
        // source built in Generate.
        _likeSyntax = likeSyntax ?? LikeSyntax.Standard;
    }

    /// <summary>
    /// Plans every table in load order and streams the generated tables. Row counts
    /// come from <see cref="ResolveRowCount"/> and are capped by the key domains; a
    /// table scope restricts generation to the named tables, and frozen tables
    /// supply captured rows that parents and correlated groups are planned against.
    /// </summary>
    public IEnumerable<TableData> Generate(
        TestbedState state,
        int? rows = null,
        int? seed = null,
        IReadOnlySet<string>? tableScope = null,
        IReadOnlyList<FrozenTableData>? frozenTables = null,
        SourceDialect? sourceDialect = null,
        DateOnly? runDate = null)
    {
        // Everything below is keyed by table name; several later sets and dictionaries use
        // OrdinalIgnoreCase, so names differing only in case are treated as one table there.
        var tablesByName = TableIndex.ByName(state.Tables);
        var etlEdges = state.GetEtlLookupEdges();
        var keyUniverses = KeyUniverseIndex.From(state, tablesByName);
        // The built order supplies the load sequence (Order), each table's level (LevelByTable),
        // and the row-scoped joins and correlations it had to skip.
        var order = new TableOrderBuilder(tablesByName, etlEdges, keyUniverses).Build();
        var fkPool = new FkPool(_synthesizerResolver);
        var levelByTable = order.LevelByTable;
        // Built once here, not once per table: both the sizing pass and the planning loop read them.
        var indexBudgetsByTable = tablesByName.ToDictionary(
            entry => entry.Key,
            entry => new IndexKeyBudget.Builder(entry.Value).Build(),
            StringComparer.OrdinalIgnoreCase);
        var fkPlan = new ForeignKeyPlan(tablesByName, fkPool, etlEdges, indexBudgetsByTable, keyUniverses);
        // Planning must precede the calls below: they adjust or read the plan (repeated keys,
        // dropped joins, frozen contributions).
        fkPlan.Plan();
        // Each temporal window binding lets its parent key columns repeat, so the planner does not
        // demand distinct parent keys for them.
        foreach (var binding in state.TemporalWindowBindings)
            fkPlan.AllowRepeatedKey(binding.ParentTable, binding.ParentKeyColumns);
        UnboundEdges = fkPlan.UnboundEdges;
        // Skipped row-scoped joins whose parent is loaded from disk are kept; the others are
        // dropped from the plan and reported on the child table.
        var pooledFromDisk = (frozenTables ?? Array.Empty<FrozenTableData>())
            .Where(frozen => frozen.RowCount > 0)
            .Select(frozen => frozen.Table.Object)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
        // Warnings for dropped joins are collected per child table here and merged into that
        // child's warnings inside the parallel loop.
        var skippedJoinWarnings = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        foreach (var skipped in order.SkippedRowScopedJoins
            .Where(skipped => !pooledFromDisk.Contains(skipped.Join.ParentTable)))
        {
            // A skipped join whose parent has no captured rows is removed from the FK plan, so
            // later reads of RowScopedJoinsFor no longer include it.
            fkPlan.DropRowScopedJoin(skipped.Child, skipped.Join.Column, skipped.Join.User);
            if (!skippedJoinWarnings.TryGetValue(skipped.Child, out var joinWarnings))
            {
                joinWarnings = [];
                skippedJoinWarnings[skipped.Child] = joinWarnings;
            }
            joinWarnings.Add(skipped.Warning);
        }
        // The frozen tables' captured rows contribute parent keys and derived key sources.
        foreach (var frozen in (frozenTables ?? Array.Empty<FrozenTableData>())
            .OrderBy(f => f.Table.Object, StringComparer.Ordinal))
        {
            fkPlan.AddFrozenParentContributions(frozen);
            // The column accessor returns null for a column absent from the captured data, so
            // missing columns contribute no derived source values.
            keyUniverses.CaptureDerivedSources(
                frozen.Table.Object,
                name => frozen.RawColumns.TryGetValue(name, out var raw) ? raw : null,
                frozen.RowCount);
        }
        var branchSource = new BranchCoverageSource(state, _likeSyntax);
        var parameterPinSource = new ParameterPinSource(_likeSyntax);
        var constantPredicateSource = new ConstantPredicateCoverageSource(state, _likeSyntax);
        var runDateSource = new RunDateCoverageSource(state, runDate);
        var mustIncludeSource = new MustIncludeSource();
        var predicateFillSource = new PredicateFillSource(state, _likeSyntax);
        // The resolver is built from the predicates of every branch of every branch source in the
        // state, not only the scoped tables.
        ParameterValueResolver parameterResolver = ParameterValueResolver.FromPredicates(
            state.GetObjects()
                .OfType<ITestbedBranchSource>()
                .SelectMany(source => source.Branches)
                .Select(branch => branch.Predicate),
            _likeSyntax);
        var cardinality = new CardinalitySource(state, parameterResolver, 0.7);
        var mergeArmProvenanceSource = new MergeArmProvenanceSource(state);
        var mergeBySourceProvenanceSource = new MergeBySourceProvenanceSource(state, mergeArmProvenanceSource);
        // Without an explicit seed the binder uses 42, the same default the temporal binder and
        // key-universe materialization use, so unseeded runs are repeatable.
        var correlatedGroupBinder = new CorrelatedGroupBinder(
            state.CorrelatedGroups, tablesByName, seed ?? 42, fkPlan, order.Order);
        _binder = correlatedGroupBinder;
        if (frozenTables is { Count: > 0 })
        {
            // TryAdd keeps the first frozen entry per table name (case-insensitive); later
            // duplicates are ignored for hydration and stale-anchor reporting.
            var topLevel = new Dictionary<string, FrozenTableData>(StringComparer.OrdinalIgnoreCase);
            foreach (var frozen in frozenTables)
                topLevel.TryAdd(frozen.Table.Object, frozen);
            // Hydration walks the load order rather than the frozen list, so parents are hydrated
            // before the children that follow them in load order.
            foreach (var tableName in order.Order)
            {
                if (!topLevel.TryGetValue(tableName, out var frozen))
                    continue;
                correlatedGroupBinder.Hydrate(frozen.Table, frozen.RawColumns, frozen.RowCount);
            }

            // Stale anchors are reported only for scoped runs, using each frozen table's captured
            // row count.
            if (tableScope is not null)
                correlatedGroupBinder.ReportStaleAnchors(
                    tableScope, topLevel.ToDictionary(pair => pair.Key, pair => pair.Value.RowCount, StringComparer.OrdinalIgnoreCase));
        }

        var temporalWindowBinder = new TemporalWindowBinder(
            state.TemporalWindowBindings, tablesByName, seed ?? 42);
        _temporalWindowDiagnostics = temporalWindowBinder.Diagnostics;
        var branchPredicateIndex = new BranchPredicateIndex(state);
        var parentJoinFilters = new ParentJoinFilters(state, fkPlan, branchPredicateIndex, _likeSyntax);
        // RunContext bundles every shared planner and source; ResolveRowCount reads its FkPlan and
        // RowsOverride, and the assembler receives it for every table.
        var runContext = new RunContext(
            fkPlan, branchSource, rows, seed, correlatedGroupBinder, temporalWindowBinder,
            cardinality, mergeArmProvenanceSource, mergeBySourceProvenanceSource,
            keyUniverses, branchPredicateIndex, _likeSyntax,
            new LatestRunWitness(state, runDate), parentJoinFilters);
        // Key universes are sized from each table's key-domain-capped row count.
        keyUniverses.SizeUniverses(
            table => KeyDomainCappedRowCount(
                table, ResolveRowCount(table, runContext).RowCount, fkPlan,
                indexBudgetsByTable[table.Object], keyUniverses),
            tablesByName);
        // A scope keeps the load order but drops unnamed tables; matching follows whatever
        // comparer the caller's scope set carries.
        var order_ = tableScope is null
            ? order.Order
            : new List<string>(order.Order.Where(tableScope.Contains));
        // Per-table results live in arrays indexed like order_; each parallel iteration writes
        // only its own index t, which lets the loop below fill them without coordinating.
        var rowCounts = new int[order_.Count];
        var mainDemands = new ValueDemand[order_.Count][];
        var branchPlans = new IReadOnlyList<BranchColumnPlan>[order_.Count];
        var boundaryRows = new int[order_.Count];
        var fractionDemands = new ValueDemand[order_.Count][];
        // Warnings gathered while planning a table; stamped onto its TableData
        // so the diagnostic file stays in generation order.
        var planWarnings = new List<string>?[order_.Count];
        var indexBudgets = new IndexKeyBudget[order_.Count];
        var rowBudgets = new RowByteBudget[order_.Count];
        var placedFills = new IReadOnlyList<PlacedFill>[order_.Count];
        var redirectedPlans = new IReadOnlyList<BranchColumnPlan>[order_.Count];
        var foreignKeyPinPlans = new IReadOnlyList<BranchColumnPlan>[order_.Count];
        var minedBranchIds = new IReadOnlyList<string>?[order_.Count];
        var rowScopedGroups = new IReadOnlyList<RowScopedJoinGroup>?[order_.Count];
        // Skipped correlations are grouped once; the lookup is queried below per table.
        var skippedCorrelationWarnings = order.SkippedCorrelations
            .Where(skipped => !pooledFromDisk.Contains(skipped.Correlation.TargetTable))
            .ToLookup(skipped => skipped.Child, skipped => skipped.Warning, StringComparer.OrdinalIgnoreCase);

        // Each table is planned independently. The shared planners (fkPlan, keyUniverses, sources,
        // binder) are called from several threads at once.
        Parallel.For(0, order_.Count, t =>
        {
            var table = tablesByName[order_[t]];
            var rowCountDecision = ResolveRowCount(table, runContext);
            var rowCount = rowCountDecision.RowCount;
            // A run-wide seed overrides each table's own seed for every draw in this table.
            var tableSeed = runContext.SeedOverride ?? table.Seed;
            var columns = table.Columns;
            var indexByName = table.ColumnIndexByName();
            var demands = new ValueDemand[columns.Count];
            var indexBudget = indexBudgetsByTable[order_[t]];
            indexBudgets[t] = indexBudget;
            // Warnings are gathered in a fixed order: skipped correlations, skipped joins, the
            // row-count decision, caps, the contract floor, row-scoped layout, then per-column and
            // plan warnings.
            var tableWarnings = new List<string>(skippedCorrelationWarnings[table.Object]);
            if (skippedJoinWarnings.TryGetValue(table.Object, out var skippedJoins))
            {
                tableWarnings.AddRange(skippedJoins);
            }

            var emptyLoadTargetWarning = rowCountDecision.Warning;
            if (emptyLoadTargetWarning is not null) tableWarnings.Add(emptyLoadTargetWarning);
            // Caps apply after ResolveRowCount, so a count raised for join groups or a load target
            // can still be lowered. Example: asked 7, key domain 5 gives 5 with a warning.
            rowCount = CappedRowCount(
                table, rowCount, fkPlan, indexBudget, keyUniverses, tableWarnings);
            // Compares the capped count against the pre-cap decision so the warning can tell a
            // key-domain cap apart from a small configured count.
            var contractFloorWarning = ContractFloorWarning(table, rowCount, rowCountDecision.RowCount, runContext.RowsOverride);
            if (contractFloorWarning is not null) tableWarnings.Add(contractFloorWarning);
            // Row-scoped join groups are placed on the final capped count, so fewer rows than the
            // groups need shows up as layout warnings rather than a raised count.
            var (rowScopedGroupsForTable, rowScopedWarnings) = RowScopedJoinLayout.Place(table.Object, fkPlan.RowScopedJoinsFor(table.Object), rowCount);
            rowScopedGroups[t] = rowScopedGroupsForTable;
            tableWarnings.AddRange(rowScopedWarnings);
            tableWarnings.AddRange(fkPlan.RowScopedJoinWarningsFor(table.Object));
            rowCounts[t] = rowCount;

            for (var colIdx = 0; colIdx < columns.Count; colIdx++)
            {
                var demand = ColumnDemandBuilder.Build(table, columns[colIdx], rowCount, tableSeed);
                // A column other tables draw their keys from must hold distinct values; otherwise
                // a fixed domain smaller than the row count repeats. Example: domain 10, 50 rows
                // gives the repetition warning.
                if (ParentKeyDistinctness.IsCandidate(table, columns[colIdx], fkPlan, keyUniverses))
                {
                    demand = demand with { Unique = true };
                }
                else if (ParentKeyDistinctness.FixedDomainSize(table, columns[colIdx], fkPlan, keyUniverses) is { } choiceDomain
                    && choiceDomain < rowCount)
                {
                    tableWarnings.Add(
                        $"{table.Object}.{columns[colIdx].Name}: other tables draw their keys from this column, which "
                        + $"can hold only {choiceDomain} distinct value(s), so it repeats across {rowCount} rows; a lookup that "
                        + "de-duplicates by it keeps at most that many.");
                }

                // Each note from the layout builder is prefixed with table and column so it can be
                // traced in the diagnostics.
                foreach (var droppedNote in StringLayoutBuilder.DescribeDroppedSegments(demand.StringLayout)
                    .Concat(StringLayoutBuilder.DescribeDroppedMiddleValues(demand.StringLayout)))
                    tableWarnings.Add($"{table.Object}.{columns[colIdx].Name}: {droppedNote}");

                // A composable layout wider than a positive declared MaxLength is reported but
                // kept. The else-branch reports a layout whose composed minimum is below the
                // column's own layout minimum.
                if (demand.StringLayout is { IsComposable: true } checkedLayout &&
                    demand.MaxLength is { } checkedWidth and > 0 &&
                    checkedLayout.ComposedWidth > checkedWidth)
                {
                    tableWarnings.Add(
                        $"{table.Object}.{columns[colIdx].Name}: the mined string layout composes {checkedLayout.ComposedWidth} "
                        + $"character(s), exceeding the declared width {checkedWidth} — the value may fail to load "
                        + "(truncation); the layout was likely mined from a wider column.");
                }
                else if (demand.StringLayout is { IsComposable: true } nonTruncatingLayout
                    && columns[colIdx].StringLayout?.MinLength is { } mustIncludeMinLength
                    && nonTruncatingLayout.MinLength is { } composedMinLength
                    && composedMinLength < mustIncludeMinLength)
                {
                    tableWarnings.Add(
                        $"{table.Object}.{columns[colIdx].Name}: the mined string layout's minimum length {mustIncludeMinLength} "
                        + $"was capped at the declared width {composedMinLength} so the values load; "
                        + "the layout was likely mined from a wider column.");
                }

                // A key column is narrowed to the width its key constraint allows, so the key
                // and every column derived from it agree on one width.
                var pinnedWidth = fkPlan.KeyConstraintFor(table.Object, columns[colIdx].Name)?.EffectiveWidth;
                demand = ClampToWidth(demand, pinnedWidth, table.Object, columns[colIdx], tableWarnings, NarrowingReason.ForeignKey);
                // Checked after the FK clamp because that clamp may already have capped the
                // layout's minimum length.
                if (demand.StringLayout is { IsComposable: true } widthClampedLayout &&
                    indexBudget.LayoutAllowanceFor(columns[colIdx].Name) is { } layoutAllowance &&
                    widthClampedLayout.ComposedWidth > layoutAllowance)
                {
                    // The layout is deliberately not truncated: that would shift the positional
                    // slices a consumer reads.
                    tableWarnings.Add(
                        $"{table.Object}.{columns[colIdx].Name}: the mined string layout composes {widthClampedLayout.ComposedWidth} "
                        + $"character(s) but the index-key budget allowed {layoutAllowance} — the layout is "
                        + "deliberately not truncated (that would shift the positional slices a consumer reads), so this index key entry can exceed the platform key-byte limit; narrow the layout or drop the column from the index key.");
                }

                // Only the index-budget clamp's result is stored; the FK-clamped demand feeds it.
                demands[colIdx] = ClampToWidth(demand, indexBudget.KeyWidthFor(columns[colIdx].Name), table.Object, columns[colIdx], tableWarnings, NarrowingReason.IndexKeyBudget);
            }

            // FK child columns stay out of independent value drawing (an
            // independently drawn value is not a parent key).
            var fkMask = FkColumnMask(table, fkPlan, indexByName);
            // Marks which of this table's columns are universe-bound; IsBound calls later in this
            // iteration and after the loop depend on it.
            keyUniverses.MarkBound(table.Object, indexByName, fkMask);

            // Every source is asked for the same capped row count and seed, so their plans agree
            // on the rows available.
            var (floorPlans, floorWarnings) = mustIncludeSource.ForTable(table, rowCount, tableSeed);
            tableWarnings.AddRange(floorWarnings);
            var fillResult = predicateFillSource.ForTable(table, rowCount, tableSeed);
            tableWarnings.AddRange(fillResult.Diagnostics);
            var (branchPlans_, branchWarnings, _) =
                branchSource.ForTable(table, rowCount, tableSeed);
            tableWarnings.AddRange(branchWarnings);
            // Records the branch ids of the branch-source plans only, before zero-gating or
            // clamping drops any of them.
            minedBranchIds[t] = [.. branchPlans_.Select(plan => plan.BranchId)];
            var (branchArmPlans, branchArmWarnings) = constantPredicateSource.ForTable(table, rowCount, tableSeed);
            tableWarnings.AddRange(branchArmWarnings);

            var (runDatePlans, runDateWarnings) =
                runDateSource.ForTable(table, rowCount, tableSeed);
            tableWarnings.AddRange(runDateWarnings);
            // Fills on columns bound to a key universe are settled against the universe instead.
            placedFills[t] = [.. fillResult.Placed.Where(fill => !keyUniverses.IsBound(table.Object, columns[fill.ColumnIndex].Name))];

            // Plans in precedence order: free columns keep their plans after the zero gate,
            // universe-bound key columns are redirected onto key literals, and satisfying
            // plans on other key columns become foreign-key pins.
            var zeroGate = new ZeroGateKeyValues(table, runContext.CardinalitySource);
            var survivingPlans = new List<BranchColumnPlan>();
            var redirected = new List<BranchColumnPlan>();
            var foreignKeyPins = new List<BranchColumnPlan>();
            // Every plan takes exactly one route: unmasked columns are gated, masked
            // universe-bound columns are redirected, other masked columns may become FK pins, and
            // the rest are discarded without a warning.
            foreach (var plan in InPrecedenceOrder(
                floorPlans, branchPlans_, parameterPinSource.ForTable(table, rowCount, tableSeed).Plans,
                branchArmPlans, runDatePlans, fillResult.Plans))
            {
                var column = columns[plan.ColumnIndex];
                if (!fkMask[plan.ColumnIndex])
                {
                    var gated = zeroGate.Without(plan);
                    // Warns only for a plan with a required value whose gated form lost boundary
                    // values. Example: 2 boundary values gated to 1, or a null gated plan counting
                    // as 0, warns.
                    if (plan.RequiredValue is { } required
                        && (gated?.BoundaryValues.Count ?? 0) < plan.BoundaryValues.Count)
                    {
                        tableWarnings.Add(MustIncludeSource.ForbiddenByZeroGateWarning(table.Object, column, required.Literal));
                    }

                    if (gated is not null) survivingPlans.Add(gated);
                }
                else if (keyUniverses.IsBound(table.Object, column.Name))
                {
                    // A plan that yields a key literal is redirected; a range-only plan on a
                    // universe-bound column cannot be, and is reported instead.
                    if (WithKeyLiteral(plan) is { } keyPlan)
                    {
                        redirected.Add(keyPlan);
                    }
                    else if (plan.FractionDemand is { } fractionDemand
                        && (fractionDemand.RangeLow is not null || fractionDemand.RangeHigh is not null))
                    {
                        tableWarnings.Add(UnredirectedKeyRangeWarning(table.Object, column, plan));
                    }
                }
                else if (plan.Arm == BranchArm.Satisfying
                    && (plan.RequiredValue is not null || plan.FillVerified is not null))
                {
                    foreignKeyPins.Add(plan);
                }
            }

            redirectedPlans[t] = redirected;
            foreignKeyPinPlans[t] = foreignKeyPins;
            // Surviving plans get the same two clamps as the demands, FK width then index-key
            // width, so plan literals fit the column their demand produces.
            IReadOnlyList<BranchColumnPlan> plans = [.. survivingPlans.Select(plan =>
            {
                var column = columns[plan.ColumnIndex];
                var foreignKeyClamped = ClampBranchPlanToWidth(
                    plan, fkPlan.KeyConstraintFor(table.Object, column.Name)?.EffectiveWidth,
                    table.Object, column, tableWarnings, NarrowingReason.ForeignKey);
                return ClampBranchPlanToWidth(
                    foreignKeyClamped, indexBudget.KeyWidthFor(column.Name),
                    table.Object, column, tableWarnings, NarrowingReason.IndexKeyBudget);
            })];
            // The row budget is built from the already-narrowed demands and plans and leaves the
            // protected columns untouched.
            var rowBudget = new RowByteBudget.Builder(
                table, demands, plans, RowBudgetBoundColumns(table, fkPlan, keyUniverses, correlatedGroupBinder)).Build();
            rowBudgets[t] = rowBudget;
            // This clamp overwrites entries of demands in place, so mainDemands receives the
            // row-budget-narrowed demands.
            plans = ClampToRowBudget(table, demands, plans, rowBudget, tableWarnings);
            mainDemands[t] = demands;
            branchPlans[t] = plans;
            // Boundary rows are computed on the final plans and row count; fraction draws then
            // fill the rows beyond them.
            boundaryRows[t] = _branchCoverage.ComputeBoundaryRows(plans, rowCount);
            // Each fraction draw becomes a demand whose Count is the number of rows that draw
            // covers.
            fractionDemands[t] = _branchCoverage
                .FractionDraws(plans, boundaryRows[t], rowCount)
                .Select(draw => draw.Fraction with { Count = draw.Count })
                .ToArray();
            // Budget and FK warnings come last, after every clamp has had a chance to add its own
            // warnings.
            tableWarnings.AddRange(indexBudget.Warnings);
            tableWarnings.AddRange(rowBudget.Warnings);
            tableWarnings.AddRange(fkPlan.DiagnosticsFor(table.Object));
            tableWarnings.AddRange(fkPlan.WarningsFor(table.Object));
            planWarnings[t] = tableWarnings;
        });

        // Key literals pinned by the plans are materialized into the key universes.
        if (!keyUniverses.IsEmpty)
        {
            var keyLiterals = new List<KeyLiteral>();
            for (var t = 0; t < order_.Count; t++)
                AddKeyLiterals(keyLiterals, tablesByName[order_[t]], redirectedPlans[t]);

            // Universe members outside the planned tables still contribute the literals their
            // plans would pin.
            var plannedTables = new HashSet<string>(order_, StringComparer.OrdinalIgnoreCase);
            foreach (var member in keyUniverses.MemberTables())
            {
                if (plannedTables.Contains(member) || !tablesByName.TryGetValue(member, out var unplanned)) continue;

                var reached = unplanned;
                var reachedRows = ResolveRowCount(reached, runContext);
                // Passing null warnings caps the count silently; this table emits no rows, so its
                // warnings have nowhere to go.
                var reachedCount = CappedRowCount(
                    reached, reachedRows.RowCount, fkPlan, indexBudgetsByTable[member], keyUniverses, null);
                var reachedSeed = runContext.SeedOverride ?? reached.Seed;
                var plans = InPrecedenceOrder(
                    mustIncludeSource.ForTable(reached, reachedCount, reachedSeed).Plans,
                    branchSource.ForTable(reached, reachedCount, reachedSeed).Plans,
                    parameterPinSource.ForTable(reached, reachedCount, reachedSeed).Plans,
                    constantPredicateSource.ForTable(reached, reachedCount, reachedSeed).Plans,
                    runDateSource.ForTable(reached, reachedCount, reachedSeed).Plans,
                    predicateFillSource.ForTable(reached, reachedCount, reachedSeed).Plans);
                // Only plans on universe-bound columns that resolve to a key literal contribute; a
                // null from WithKeyLiteral is filtered by OfType.
                AddKeyLiterals(keyLiterals, reached, plans
                    .Where(p => keyUniverses.IsBound(reached.Object, reached.Columns[p.ColumnIndex].Name))
                    .Select(WithKeyLiteral)
                    .OfType<BranchColumnPlan>());
            }

            // Materialization uses the same default seed as the binders when none is given.
            keyUniverses.Materialize(seed ?? 42, keyLiterals);
        }

        var tablePlans = new TablePlan[order_.Count];
        // All demands for all tables go into one list: table t's column demands, then its fraction
        // demands. Example: table A with 3 columns and 2 fractions uses 0 to 4, so the next
        // table's DemandOffset is 5.
        var allDemands = new List<ValueDemand>();
        for (var t = 0; t < order_.Count; t++)
        {
            var demandOffset = allDemands.Count;
            // The dialect is stamped here, after all clamping, so every demand sent to the backend
            // carries it.
            allDemands.AddRange(StampDialect(mainDemands[t], sourceDialect));
            var fractionOffset = allDemands.Count;
            allDemands.AddRange(StampDialect(fractionDemands[t], sourceDialect));
            tablePlans[t] = new TablePlan(
                tablesByName[order_[t]],
                rowCounts[t],
                demandOffset,
                branchPlans[t],
                boundaryRows[t],
                fractionOffset,
                planWarnings[t] ?? [],
                indexBudgets[t],
                rowBudgets[t],
                placedFills[t],
                redirectedPlans[t],
                foreignKeyPinPlans[t],
                minedBranchIds[t],
                rowScopedGroups[t]);
        }

        // The planning above has already run; only value generation and assembly wait for
        // enumeration.
        return GenerateTablesStreaming(
            tablePlans, runContext, allDemands, levelByTable);
    }

    /// <summary>
    /// Stamps the source dialect onto every demand when one was given.
    /// </summary>
    private static IEnumerable<ValueDemand> StampDialect(
        IEnumerable<ValueDemand> demands, SourceDialect? dialect)
        => dialect is null
            ? demands
            : demands.Select(d => d with { SourceDialect = dialect });

    /// <summary>
    /// An iterator: nothing runs, not even the backend call, until the first table is requested.
    /// The backend is expected to return one batch per table that has demands, in table order.
    /// </summary>
    private IEnumerable<TableData> GenerateTablesStreaming(
        TablePlan[] tablePlans,
        RunContext run,
        IReadOnlyList<ValueDemand> allDemands,
        IReadOnlyDictionary<string, int> levelByTable)
    {
        // The enumerator is created once and disposed in the finally block, also when the consumer
        // stops early or an exception escapes.
        var batches = _backend.GenerateStreaming(allDemands).GetEnumerator();
        try
        {
            for (var i = 0; i < tablePlans.Length; i++)
            {
                var offset = tablePlans[i].DemandOffset;
                // Despite its name, this is the number of demands for table i, read from the next
                // table's offset. Example: offsets 0 and 5 give 5 for the first table.
                var end = (i + 1 < tablePlans.Length ? tablePlans[i + 1].DemandOffset : allDemands.Count) - offset;
                var tableName = tablePlans[i].Table.Object;
                IReadOnlyList<IReadOnlyList<object>> batch;
                // A table with no columns and no fraction demands consumes no batch, keeping the
                // batches in step with the tables that sent demands.
                if (end == 0)
                {
                    batch = Array.Empty<IReadOnlyList<object>>();
                }
                else
                {
                    try
                    {
                        batches.MoveNext();
                        batch = batches.Current;
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException)
                    {
                        throw new TableGenerationException(tableName, TableGenerationStage.ValueGeneration, ex);
                    }
                }

                TableData table;
                try
                {
                    table = _tableAssembler.GenerateTable(tablePlans[i], run, batch);
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    throw new TableGenerationException(tableName, TableGenerationStage.Assembly, ex);
                }

                // Order is the position in this run's plan list; a table missing from the level
                // map gets level 0.
                yield return table with
                {
                    Order = i,
                    LoadLevel = levelByTable.GetValueOrDefault(tablePlans[i].Table.Object),
                };
            }

            // Reached only after the last table is yielded, so these results cover every table of
            // the run.
            _mergeBySourceProvenance = run.MergeBySource.Build();
            _mergeBySourceDiagnostics = run.MergeBySource.Diagnostics;
        }
        finally
        {
            batches.Dispose();
        }
    }

    /// <summary>
    /// Row count decision for one table, with an optional diagnostic explaining
    /// a count that differs from what was asked for.
    /// </summary>
    private readonly record struct RowCountDecision(int RowCount, string? Warning);

    /// <summary>
    /// Returns the count before key-domain caps, with at most one warning. Example: override 5,
    /// largest must_include list 8, joins needing 7, gives 8 and no warning.
    /// </summary>
    private static RowCountDecision ResolveRowCount(TestbedTableState table, RunContext runContext)
    {
        // An ETL load target is written by the workload, so it is emitted empty unless
        // a NOT NULL foreign key elsewhere needs a parent row from it.
        if (table.IsEtlLoadTarget)
        {
            // A load target yields exactly 0 or 1 rows and ignores the override, the contract
            // floor and row-scoped joins.
            if (!runContext.FkPlan.RequiresNonEmptyParent(table.Object))
            {
                return new RowCountDecision(0, null);
            }

            return new RowCountDecision(1, LoadTargetClampWarning(table.Object));
        }

        var overrideRows = runContext.RowsOverride;
        // Negative counts become 0; an override of 0 stays 0 through the next two rules and only
        // joins can raise it.
        var rowCount = Math.Max(0, overrideRows ?? table.RowCount);
        // A positive --rows override is still raised to the contract floor so every
        // must_include value can be drawn.
        if (overrideRows is > 0)
        {
            rowCount = Math.Max(rowCount, ContractFloorRows(table));
        }

        // The one-row raise applies only without an override, so an explicit override of 0 can
        // leave a required parent empty.
        if (overrideRows is null && rowCount == 0 && runContext.FkPlan.RequiresNonEmptyParent(table.Object))
        {
            // One row gives a NOT NULL child key a real parent value to draw.
            rowCount = 1;
        }

        // Each row-scoped join group needs its own rows.
        var joinRows = (int)Math.Min(
            runContext.FkPlan.RowScopedJoinsFor(table.Object).Sum(join => (long)join.Rows), int.MaxValue);
        if (joinRows > rowCount)
        {
            return new RowCountDecision(joinRows, RowScopedJoinRowCountWarning(table.Object, rowCount, joinRows));
        }

        return new RowCountDecision(rowCount, null);
    }

    private static string RowScopedJoinRowCountWarning(string table, int requested, int raised)
        => $"{table}: row count raised from {requested} to {raised} so its join_rows groups fit; each group needs its own rows.";

    /// <summary>
    /// The floor is the longest must_include list across the columns; a table without columns has
    /// floor 0.
    /// </summary>
    private static int ContractFloorRows(TestbedTableState table)
        => table.Columns.Count == 0 ? 0 : table.Columns.Max(column => column.MustInclude?.Count ?? 0);

    /// <summary>
    /// Fires when the emitted row count is below the contract floor (the largest
    /// must_include list), naming the must_include values that are dropped and why.
    /// An explicit <c>--rows 0</c> suppresses it.
    /// </summary>
    private static string? ContractFloorWarning(
        TestbedTableState table, int rowCount, int resolvedRowCount, int? rowsOverride)
    {
        var floorRows = ContractFloorRows(table);
        // Example: must_include lists of 3 and 5 values with 2 rows gives floor 5, and each longer
        // list reports the values past the first 2.
        if (rowCount >= floorRows || rowsOverride is 0)
        {
            return null;
        }

        // An ETL load target is named first; otherwise a count below the resolved one means a cap
        // lowered it.
        var reason = table.IsEtlLoadTarget ? "the table is an ETL load target"
            : rowCount < resolvedRowCount ? "a key-domain cap lowered the count"
            : $"the table's row count is {resolvedRowCount}";
        var dropped = new List<string>();
        foreach (var column in table.Columns)
        {
            if (column.MustInclude is { } values && values.Count > rowCount)
            {
                dropped.Add(
                    $"{column.Name} ({string.Join(", ", values.Skip(rowCount).Select(v => "'" + v + "'"))})");
            }
        }

        return $"{table.Object}: the contract floor needs {floorRows} rows but {rowCount} can be emitted, so must_include values are dropped ({reason}): "
            + $"{string.Join("; ", dropped)}.";
    }

    private static string LoadTargetClampWarning(string table)
        => $"{table}: {LoadTargetClampPhrase} — the workload writes it and never reads it, so it would generate 0 rows, but a "
           + "NOT NULL foreign key in another table requires a non-empty parent; "
           + "1 row is emitted so that child has a real key to draw. Make the child's key nullable, or stop generating it, to leave this load target truly empty.";

    /// <param name="drawnFromColumn">The parent key column whose domain limits the count, when one does.</param>
    private static string RowCountCapWarning(string table, int requested, int capped, string? drawnFromColumn = null)
        => $"{table}: {RowCountCapPrefix} from {requested} to {capped} — the declared key domain "
           + $"cannot hold {requested} distinct key values; emitting {capped} rows so the key loads without duplicates."
           + (drawnFromColumn is null ? string.Empty : $" The limiting column is {drawnFromColumn}, which other tables draw their keys from.");

    /// <summary>
    /// Caps a row count at the number of distinct rows the table's keys can hold,
    /// then at the rows a key universe covers exactly, adding a warning for each cap.
    /// </summary>
    private static int CappedRowCount(
        TestbedTableState table, int rowCount, ForeignKeyPlan fkPlan, IndexKeyBudget? indexBudget,
        KeyUniverseIndex keyUniverses, List<string>? warnings)
    {
        // The key-domain cap is applied first, then the exact-coverage cap, each only when it
        // lowers the count, so each adds at most one warning.
        var domainCapped = KeyDomainCappedRowCount(table, rowCount, fkPlan, indexBudget, keyUniverses);
        if (domainCapped < rowCount)
        {
            warnings?.Add(RowCountCapWarning(
                table.Object, rowCount, domainCapped,
                LimitingParentKeyColumn(table, domainCapped, fkPlan, indexBudget, keyUniverses)));
            rowCount = domainCapped;
        }

        // A universe covered exactly by a fixed row count caps the table to that count; the
        // universe gives no column name for the warning.
        if (keyUniverses.ExactCoverageRows(table.Object) is { } exactRows && rowCount > exactRows)
        {
            warnings?.Add(RowCountCapWarning(table.Object, rowCount, exactRows));
            rowCount = exactRows;
        }

        return rowCount;
    }

    private static int KeyDomainCappedRowCount(
        TestbedTableState table, int rowCount, ForeignKeyPlan fkPlan, IndexKeyBudget? indexBudget,
        KeyUniverseIndex keyUniverses)
    {
        var columns = table.Columns;
        var indexByName = table.ColumnIndexByName();
        var achievableRows = AchievableDistinctRows(table, columns, indexByName, fkPlan, indexBudget,
            keyUniverses);
        // The cap never goes below 1, even for a zero-capacity domain, but a requested count of 0
        // stays 0. Example: requested 50, capacity 26 gives 26.
        return (int)Math.Min(rowCount, Math.Max(1L, achievableRows));
    }

    /// <summary>
    /// The parent key column the distinct-capacity cap bites on, for the warning message;
    /// null when the table's own constraints already limit it.
    /// </summary>
    private static string? LimitingParentKeyColumn(
        TestbedTableState table, int capped, ForeignKeyPlan fkPlan, IndexKeyBudget? indexBudget,
        KeyUniverseIndex keyUniverses)
    {
        // Capacity without parent-key columns is measured first; if that already reaches the cap,
        // the table's own constraints limit it and no column is named.
        if (AchievableDistinctRows(table, table.Columns, table.ColumnIndexByName(), fkPlan, indexBudget, keyUniverses, false)
            <= capped)
        {
            return null;
        }

        // Names the first parent-key candidate whose capacity does not exceed the cap, in column
        // order.
        return table.Columns
            .Where(column => ParentKeyDistinctness.IsCandidate(table, column, fkPlan, keyUniverses)
                && !(ColumnDistinctDomain(column, TableAssembler.KeyWidth(fkPlan, indexBudget, table.Object, column)) > capped))
            .Select(column => column.Name)
            .FirstOrDefault();
    }

    /// <summary>
    /// Distinct-row capacity measured from the uniqueness constraints: the primary key
    /// and unique indexes as tuples, single unique columns on their own and, when
    /// requested, the columns other tables draw their keys from.
    /// </summary>
    private static long AchievableDistinctRows(
        TestbedTableState table,
        IReadOnlyList<ColumnState> columns,
        Dictionary<string, int> indexByName,
        ForeignKeyPlan fkPlan,
        IndexKeyBudget? indexBudget,
        KeyUniverseIndex keyUniverses,
        bool includeParentKeys = true)
    {
        // Multiplies member capacities with saturation. A key naming a column the table lacks
        // returns long.MaxValue, so it imposes no limit.
        long TupleDomain(IReadOnlyList<string> key)
        {
            long product = 1L;
            foreach (var member in key)
            {
                if (!indexByName.TryGetValue(member, out var memberIndex)) return long.MaxValue;

                var memberWidth = TableAssembler.KeyWidth(fkPlan, indexBudget, table.Object, columns[memberIndex]);
                product = SaturatingProduct(product, ColumnDistinctDomain(columns[memberIndex], memberWidth));
            }

            return product;
        }

        // Starts unbounded; each constraint can only lower it, so a table with no constraints
        // reports long.MaxValue.
        var achievableRows = long.MaxValue;
        // The primary key is one constraint, unique as a tuple.
        if (table.PrimaryKey.Count > 0) achievableRows = Math.Min(achievableRows, TupleDomain(table.PrimaryKey));
        var compositeMembers = TableAssembler.CompositeUniqueMembers(table);
        for (var colIdx = 0; colIdx < columns.Count; colIdx++)
        {
            // Members of composite unique sets are skipped as single columns, so only standalone
            // unique columns count on their own.
            if (columns[colIdx].Unique && !compositeMembers.Contains(columns[colIdx].Name))
                achievableRows = Math.Min(achievableRows,
                    ColumnDistinctDomain(columns[colIdx], TableAssembler.KeyWidth(fkPlan, indexBudget, table.Object, columns[colIdx])));
        }

        foreach (var index in table.Indexes)
        {
            if (index is { IsUnique: true, Columns.Count: > 0 })
                achievableRows = Math.Min(achievableRows, TupleDomain(index.Columns));
        }

        // The unbraced foreach is the body of this if, so parent-key candidates count only when
        // includeParentKeys is true.
        if (includeParentKeys)
        foreach (var column in columns)
        {
            if (ParentKeyDistinctness.IsCandidate(table, column, fkPlan, keyUniverses))
                achievableRows = Math.Min(achievableRows,
                    ColumnDistinctDomain(column, TableAssembler.KeyWidth(fkPlan, indexBudget, table.Object, column)));
        }

        return achievableRows;
    }

    private static long ColumnDistinctDomain(ColumnState column, int? keyWidth)
    {
        if (column.IsBinary)
        {
            // Binary capacity is computed from twice the precision (1 when none is declared), with
            // the binary flag set.
            return UniquenessRepair.DistinctCapacity(2 * (column.Precision ?? 1), true);
        }

        if (column.IsString)
        {
            // A string's capacity follows its key width; without one it is unbounded.
            return keyWidth is { } charCount
                ? UniquenessRepair.DistinctCapacity(charCount, false)
                : long.MaxValue;
        }

        // A range capacity is the domain size, computed in long.
        if (column.IsInteger || column.DecimalMagnitudeRange is not null)
        {
            // Integer and decimal columns without a key domain are unbounded; the range size
            // saturates rather than overflowing.
            if (TableAssembler.NumericKeyDomainFor(column) is { } range)
                return TableAssembler.SaturatingRangeSize(range.Low, range.High);
            return long.MaxValue;
        }

        // Booleans hold two distinct values; any other type is unbounded.
        return column.IsBoolean ? 2L : long.MaxValue;
    }

    private static long SaturatingProduct(long left, long right)
    {
        // A zero factor yields zero before dividing, which also avoids division by zero.
        if (left == 0L || right == 0L)
        {
            return 0L;
        }

        // Saturates instead of overflowing. Example: 100 times 100 is 10000, while any product
        // past long.MaxValue returns long.MaxValue.
        return left > long.MaxValue / right ? long.MaxValue : left * right;
    }

    /// <summary>
    /// Warning for an enum domain whose members were truncated to a narrower width,
    /// possibly collapsing members that share a prefix.
    /// </summary>
    private static string EnumNarrowedWarning(
        string table,
        ColumnState column,
        int width,
        int declaredMembers,
        int narrowedMembers,
        NarrowingReason reason)
    {
        // The collapse note appears only when fitting to the width merged members. Example: 3
        // declared members, 2 distinct after fitting.
        var collapseNote = narrowedMembers < declaredMembers
            ? $", collapsing to {narrowedMembers} distinct value(s) (members sharing the first {width} character(s))"
            : string.Empty;
        return $"{table}.{column.Name}: {column.Type} is {NarrowingCause(width, reason)}, so its {declaredMembers} declared IN/enum member(s) were "
               + $"truncated{collapseNote}; the emitted values are prefixes and no longer satisfy the declared IN predicate.";
    }

    private static string BranchLiteralNarrowedWarning(
        string table,
        ColumnState column,
        int width,
        int truncated,
        NarrowingReason reason)
        => $"{table}.{column.Name}: {column.Type} is {NarrowingCause(width, reason)}, so {truncated} branch-coverage "
           + "boundary literal(s) were truncated; a row pinned to a truncated literal may not actually exercise the branch its provenance records.";

    /// <summary>
    /// Why a column's width is what it is, named once per narrowing producer.
    /// </summary>
    private static string NarrowingCause(int width, NarrowingReason reason) => reason switch
    {
        NarrowingReason.ForeignKey =>
            "a pooled key column narrowed to " + width + " character(s) by its narrowest referencing child (a foreign key "
            + "or a MERGE correlation that copies its value)",
        NarrowingReason.IndexKeyBudget =>
            "an index-key column narrowed to " + width + " character(s) to fit the index-key byte budget",
        NarrowingReason.RowByteBudget =>
            "a string column shortened to " + width + " character(s) to fit the row byte budget",
        _ => "a key column narrowed to " + width + " character(s)",
    };

    /// <summary>
    /// Warning for a string layout narrowed to a key width: either its minimum length
    /// was capped, or its fixed slices still compose past the width.
    /// </summary>
    private static string LayoutNarrowedWarning(
        string table, ColumnState column, int? minLength, int width, int composedWidth)
    {
        // With a composed width within the limit, only the minimum length was capped; otherwise
        // the fixed slices still overrun the width.
        if (composedWidth <= width)
        {
            return $"{table}.{column.Name}: {column.Type} is {NarrowingCause(width, NarrowingReason.ForeignKey)}, so its string layout's minimum "
                + $"length {minLength} was capped at {width}; a slice read past character {width} now finds a "
                + "shorter value.";
        }

        return $"{table}.{column.Name}: {column.Type} is {NarrowingCause(width, NarrowingReason.ForeignKey)}, but its string layout still "
            + $"composes {composedWidth} character(s), wider than {width}, because its fixed slices cannot be "
            + "shortened; MERGE-correlated rows keep their own value instead, and a foreign-key child receives a value longer than it declares.";
    }

    /// <summary>
    /// Precedence order as a lazy concatenation rather than a list: the caller walks the
    /// plans once.
    /// </summary>
    private static IEnumerable<BranchColumnPlan> InPrecedenceOrder(
        IEnumerable<BranchColumnPlan> floors,
        IEnumerable<BranchColumnPlan> branchArms,
        IEnumerable<BranchColumnPlan> parameterPins,
        IEnumerable<BranchColumnPlan> constants,
        IEnumerable<BranchColumnPlan> runDates,
        IEnumerable<BranchColumnPlan> fills)
        => floors.Concat(branchArms).Concat(parameterPins).Concat(constants).Concat(runDates).Concat(fills);

    /// <summary>
    /// The plan a universe-bound key column is redirected onto: a plan with boundary
    /// values stays as it is; one without takes a single-member enum domain of its
    /// fraction demand as its boundary value. Null when there is no key value at all.
    /// </summary>
    private static BranchColumnPlan? WithKeyLiteral(BranchColumnPlan? plan)
    {
        // A null plan returns null; a plan that already has boundary values is returned unchanged.
        if (plan is null || plan.BoundaryValues is { Count: > 0 })
        {
            return plan;
        }

        if (plan.FractionDemand?.EnumDomain is { Count: > 0 } keyValues)
        {
            // A single non-null enum member becomes one boundary value, marked satisfying when the
            // plan's arm is Satisfying. A multi-member enum returns the plan unchanged with no
            // boundary values, so it adds no key literal.
            return keyValues.Count == 1 && keyValues[0] is { } keyValue
                ? plan with
                {
                    BoundaryValues = [new BranchBoundaryValue(keyValue, plan.Arm == BranchArm.Satisfying)],
                }
                : plan;
        }

        return null;
    }

    /// <summary>
    /// Names a range coverage plan on a universe-bound key column that could not be
    /// redirected onto a key literal.
    /// </summary>
    private static string UnredirectedKeyRangeWarning(string table, ColumnState column, BranchColumnPlan plan)
        => $"{table}.{column.Name}: coverage plan {plan.BranchId} ('{plan.Predicate}') asks for a range on a column drawn "
           + "from an ETL key universe, which holds only its universe's values, so no row is pinned to it or credited with it.";

    /// <summary>
    /// Adds every boundary value the plans pin as a key literal of its table and column.
    /// </summary>
    private static void AddKeyLiterals(
        List<KeyLiteral> literals, TestbedTableState table, IEnumerable<BranchColumnPlan> plans)
    {
        // Adds one literal per boundary value per plan, so the same value pinned by two plans is
        // added twice.
        foreach (var plan in plans)
        {
            var column = table.Columns[plan.ColumnIndex].Name;
            foreach (var value in plan.BoundaryValues)
            {
                literals.Add(new KeyLiteral(table.Object, column, value.Value));
            }
        }
    }

    /// <summary>
    /// The mask is indexed by column position; child names not found in the table are ignored.
    /// </summary>
    private static bool[] FkColumnMask(
        TestbedTableState table, ForeignKeyPlan fkPlan, IReadOnlyDictionary<string, int> indexByName)
    {
        var mask = new bool[table.Columns.Count];
        foreach (var binding in fkPlan.BindingsFor(table.Object))
        {
            // Only bindings without a positive match fraction mask their child columns.
            if (binding.MatchFraction > 0) continue;
            foreach (var child in binding.ChildColumns)
            {
                if (indexByName.TryGetValue(child, out var childIndex))
                    mask[childIndex] = true;
            }
        }

        return mask;
    }

    // Columns the row byte budget must not trim: pinned correlated-group columns, FK child
    // columns, parent keys, key-constrained columns, universe-bound columns and derived
    // universe columns.
    private static HashSet<string> RowBudgetBoundColumns(
        TestbedTableState table, ForeignKeyPlan fkPlan, KeyUniverseIndex keyUniverses, CorrelatedGroupBinder binder)
    {
        // The set is case-insensitive, matching the lookups RowByteBudget makes by column name.
        var protectedColumns = new HashSet<string>(binder.PinnedColumns(table.Object), StringComparer.OrdinalIgnoreCase);
        foreach (var binding in fkPlan.BindingsFor(table.Object))
            protectedColumns.UnionWith(binding.ChildColumns);
        foreach (var column in table.Columns)
            if (fkPlan.IsParentKey(table.Object, column.Name) || fkPlan.KeyConstraintFor(table.Object, column.Name) is not null
                || keyUniverses.IsBound(table.Object, column.Name))
                protectedColumns.Add(column.Name);

        foreach (var derived in keyUniverses.DerivedFor(table.Object))
            protectedColumns.Add(derived.Column);

        return protectedColumns;
    }

    /// <summary>
    /// Narrows demands and branch plans to the widths the row byte budget allows.
    /// </summary>
    private static IReadOnlyList<BranchColumnPlan> ClampToRowBudget(
        TestbedTableState table,
        ValueDemand[] demands,
        IReadOnlyList<BranchColumnPlan> plans,
        RowByteBudget rowBudget,
        List<string> warnings)
    {
        // The demands array is narrowed in place; the caller's mainDemands entry is this same
        // array.
        var columns = table.Columns;
        for (var i = 0; i < columns.Count; i++)
            demands[i] = ClampToWidth(
                demands[i], rowBudget.WidthFor(columns[i].Name), table.Object, columns[i], warnings, NarrowingReason.RowByteBudget);

        // Plans are clamped to the same per-column row-budget widths as the demands, into a new
        // list.
        var narrowed = new List<BranchColumnPlan>();
        narrowed.AddRange(plans.Select(plan => ClampBranchPlanToWidth(
                plan, rowBudget.WidthFor(columns[plan.ColumnIndex].Name), table.Object,
                columns[plan.ColumnIndex], warnings, NarrowingReason.RowByteBudget)));
        return narrowed;
    }

    private static ValueDemand ClampToWidth(
        ValueDemand demand, int? width, string table, ColumnState column, ICollection<string>? warnings,
        NarrowingReason reason)
    {
        // Only string demands narrow; a null width leaves the demand unchanged.
        if (demand.Kind != ValueKind.String || width is not { } target)
        {
            return demand;
        }

        // The clamped width is ForeignKey.MinWidth of the current MaxLength and the target,
        // falling back to the target when that is null.
        var clamped = ForeignKeyPlan.MinWidth(demand.MaxLength, target) ?? target;
        // A foreign-key narrowing caps a composable layout's minimum length; its fixed
        // slices are never shortened.
        if (reason == NarrowingReason.ForeignKey && demand.StringLayout is { IsComposable: true } layoutSpec)
        {
            var capped = layoutSpec.CapMinLengthAt(clamped);
            var composedWidth = capped.ComposedWidth;
            // An overflow counts only when the clamp is below the declared width (or none is
            // declared). The warning fires when the layout changed by reference or overflows.
            var overflows = composedWidth > clamped
                && clamped < (IndexKeyBudget.DeclaredWidth(column) ?? int.MaxValue);
            if ((!ReferenceEquals(capped, layoutSpec) || overflows) && warnings is not null)
            {
                warnings.Add(LayoutNarrowedWarning(table, column, layoutSpec.MinLength, clamped, composedWidth));
            }

            demand = demand with { StringLayout = capped };
        }

        // Enum members are refit only when some member exceeds the width; Distinct then merges
        // members that fit to the same string.
        if (demand.EnumDomain is { Count: > 0 } enumerations &&
            enumerations.Any(member => member.Length > clamped))
        {
            var narrowed = new List<string>();
            narrowed.AddRange(enumerations
                .Select(member => SyntheticStringWidths.FitToWidth(member, clamped))
                .Distinct(StringComparer.Ordinal));
            IReadOnlyList<string> collapsed = narrowed;
            if (warnings is not null)
            {
                warnings.Add(EnumNarrowedWarning(table, column, clamped, enumerations.Count, collapsed.Count, reason));
            }

            // The narrowed enum returns here with MaxLength set, skipping the final check.
            return demand with { EnumDomain = collapsed, MaxLength = clamped };
        }

        // Unchanged width returns the same demand instance.
        return demand.MaxLength == clamped ? demand : demand with { MaxLength = clamped };
    }

    // Names the producer that narrowed a column, so each warning states its own cause.
    private enum NarrowingReason
    {
        ForeignKey,
        IndexKeyBudget,
        RowByteBudget,
    }

    private static BranchColumnPlan ClampBranchPlanToWidth(
        BranchColumnPlan plan, int? width, string table, ColumnState column, ICollection<string>? warnings,
        NarrowingReason reason)
    {
        if (width is not { } target)
        {
            return plan;
        }

        // Counts only string boundary values longer than the target; other values and shorter
        // strings are kept as they are.
        var truncated = plan.BoundaryValues.Count(boundary => boundary.Value is string text && text.Length > target);
        var boundaryValues = truncated == 0
            ? plan.BoundaryValues
            : new List<BranchBoundaryValue>(plan.BoundaryValues.Select(boundary =>
                boundary.Value is string text && text.Length > target
                    ? boundary with { Value = SyntheticStringWidths.FitToWidth(text, target) }
                    : boundary));
        // One warning per plan, carrying the number of literals that were refit.
        if (truncated > 0 && warnings is not null)
        {
            warnings.Add(BranchLiteralNarrowedWarning(table, column, target, truncated, reason));
        }

        // The fraction demand is clamped with no warning list, so it adds no second warning for
        // the same narrowing.
        var fractionDemand = plan.FractionDemand is not null
            ? ClampToWidth(plan.FractionDemand, width, table, column, null, reason)
            : null;
        return plan with { BoundaryValues = boundaryValues, FractionDemand = fractionDemand };
    }
}
