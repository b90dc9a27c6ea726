using System.Collections.Concurrent;
using System.IO.Abstractions;
using System.Linq;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvert.Testbed.Spec;
using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>Populates testbed.state.json from a project's mined artifacts.</summary>
/// <remarks>
/// Object artifacts are assembled in <b>parallel</b> (one work item per code unit) into a
/// thread-safe <see cref="TestbedStateAccumulator"/>, then a single <see cref="SourceFingerprint"/> is computed
/// over the merged rows.
/// </remarks>
public sealed class TestbedInitializer
{
    private const int SummarySchemaVersion = 2;
    private readonly ITestbedArtifactReader _reader;
    private readonly IObjectStateBuilderRegistry _builders;
    private readonly IStateStore _store;
    private readonly IFileSystem _fileSystem;
    private readonly FunctionReturnKindResolver _returnKinds;
    private readonly UnminedProcedureClassifier _unminedProcedures;
    private readonly PassThroughViewTargetResolver _viewTargets;

    internal TestbedInitializer(ITestbedArtifactReader reader, IObjectStateBuilderRegistry builders, IStateStore store, IFileSystem? fileSystem = null)
    {
        _reader = reader;
        _builders = builders;
        _fileSystem = fileSystem ?? new FileSystem();
        _store = store;
        _returnKinds = new FunctionReturnKindResolver(_fileSystem);
        _unminedProcedures = new UnminedProcedureClassifier(_fileSystem);
        _viewTargets = new PassThroughViewTargetResolver(_fileSystem);
    }

    /// <summary>Initialises <c>testbed.state.json</c> from the registry's produced code units, checking <paramref name="cancellationToken"/> on every work item.</summary>
    /// <remarks>
    /// The first failure cancels the remaining work.
    /// </remarks>
    public async Task<Result<InitSummary>> InitializeAsync(string projectRoot, string workspace, string toolVersion, IReadOnlyList<CodeUnit> codeUnits, CancellationToken cancellationToken = default, bool mergeExisting = false)
    {
        var accumulator = new TestbedStateAccumulator();
        var diagnostics = new ConcurrentBag<string>();
        var rescannedOwners = new ConcurrentBag<string>();
        var errors = new ConcurrentDictionary<long, Error>();
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        try
        {
            // Each unit is paired with its input index before the parallel loop so that the error
            // reported later does not depend on scheduling.
            await Parallel.ForEachAsync(codeUnits.Select((unit, index) => (unit, index)), new ParallelOptions { CancellationToken = cts.Token }, async (item, token) =>
            {
                var (unit, index) = item;
                try
                {
                    var r = await AssembleObjectAsync(unit, projectRoot, accumulator, diagnostics, rescannedOwners, token);
                    if (!r.Ok)
                    {
                        // TryAdd keyed by index keeps only the first error per unit; indexes are
                        // unique, so no failure is lost.
                        errors.TryAdd(index, r.Error);
                        // Cancelling the linked source stops the remaining work items; the
                        // caller's own token is left untouched, so the catch below can tell a
                        // failure-triggered stop from a caller cancel.
                        cts.Cancel();
                    }
                }
                // Worker faults outside the result-based path are reported as errors and cancel the remaining work.
                catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
                {
                    errors.TryAdd(index, Result.Failure("TBD0006", $"Testbed init worker failed: {ex.Message}").Error);
                    cts.Cancel();
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    errors.TryAdd(index, Result.Failure("TBD0011", $"Testbed init failed assembling code unit '{unit.Id}': {ex.Message}").Error);
                    cts.Cancel();
                }
            });
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            // Cancellation triggered by another worker's failure surfaced through the driver; the failure
            // below still carries the real error, so fall through to it.
        }
        if (!errors.IsEmpty)
        {
            // Several workers can fail before cancellation takes hold; the error of the lowest
            // code-unit index is returned, so the reported failure follows input order rather than
            // which worker finished first.
            return Result<InitSummary>.Failure(errors[errors.Keys.Min()]);
        }

        IReadOnlyList<TestbedTableState> tables = accumulator.ToTableList();
        IReadOnlyList<TestbedConstraintSourceState> procedures = accumulator.ToConstraintSourceList();
        // Collapse ETL-owned table copies onto their code-unit-identified owners before anything
        // downstream keys off a table name.
        tables = DeduplicateEtlOwnedTables(tables, diagnostics);

        // The lease is taken only after assembly, so the parallel reads run without holding it; it
        // is held through the read of the existing file and the write, and released by the using
        // below on every return path.
        var lease = await _store.AcquireWriteLeaseAsync(workspace, cancellationToken);
        if (!lease.Ok)
        {
            return Result<InitSummary>.Failure(lease.Error);
        }
        using var _ = lease.Data;

        TestbedState? previous = null;
        // The existence check means a first run with mergeExisting set simply writes fresh state
        // instead of failing on a missing file.
        if (mergeExisting && _fileSystem.File.Exists(_store.ResolveStatePath(workspace)))
        {
            var existing = await _store.ReadAsync(workspace, cancellationToken);
            if (!existing.Ok)
            {
                return Result<InitSummary>.Failure(existing.Error);
            }
            // Workspace tables whose JSON document belongs to a view re-read this run are dropped before
            // reconciliation.
            previous = existing.Data;
            // View names are compared ignoring case, matching how table names are keyed elsewhere
            // here.
            var rereadViews = new HashSet<string>(procedures.Where(procedure => procedure.ObjectType == "VIEW").Select(procedure => procedure.Object), StringComparer.OrdinalIgnoreCase);
            IReadOnlyList<TestbedTableState> workspaceTables = [.. previous.Tables.Where(table => table.JsonDocument?.View is not { } doc || !rereadViews.Contains(doc))];
            // Rescanned owners are compared ordinally because they are normalised relative paths,
            // not SQL identifiers.
            var (registryTables, incomingTables) = ReconcileEtlOwnedTables(workspaceTables, tables, new HashSet<string>(rescannedOwners, StringComparer.Ordinal), diagnostics);
            tables = incomingTables;
            // Previous tables are merged after reconciliation, so ETL family members already moved
            // into the incoming set are not kept twice.
            tables = MergeObjects(registryTables, tables, static table => table.Object, static table => table.CodeUnitId);
            procedures = MergeObjects(previous.ConstraintSources, procedures, static procedure => procedure.Object, static procedure => procedure.CodeUnitId);
        }

        // Bare-name ETL-owned tables fold onto the registry table whose unqualified name they carry,
        // after the workspace merge.
        tables = FoldBareEtlOwnedTables(tables, diagnostics);
        // FK parent columns are resolved after every fold, so references point at the surviving
        // table names.
        tables = ForeignKeyParentColumnResolver.Apply(tables);
        // Resolve unqualified data-source names onto their qualified registry owners.
        var aliasDiagnostics = new List<string>();
        procedures = new SynonymTargetResolver().Apply(tables, procedures, codeUnits, aliasDiagnostics);
        // A plain view is a pass-through proxy: derive the unit it reads from from its own definition.
        procedures = _viewTargets.Apply(tables, procedures, codeUnits, projectRoot, aliasDiagnostics);
        // The resolvers below run in a fixed order; each consumes the tables and procedures
        // produced by the one before, so reordering changes what later steps can bind.
        tables = EtlComputedColumnResolver.Apply(tables, procedures, aliasDiagnostics);
        // Derived operands that carry no type of their own (`DATEDIFF(DAY,…)*-1`) take the
        // bounds of the names in their own arithmetic.
        tables = EtlDerivedOperandBoundResolver.Apply(tables, procedures, aliasDiagnostics);
        tables = new EtlNullArmOverflowResolver().Apply(tables, procedures, aliasDiagnostics);
        tables = EtlKeyUsageResolver.Apply(tables, procedures, aliasDiagnostics);
        tables = new WorkloadKeyColumnResolver().Apply(tables, procedures);
        tables = new ClosedLiteralDomainResolver().Apply(tables, procedures, aliasDiagnostics);
        tables = new AssignedSinkWidthResolver().Apply(tables, procedures, aliasDiagnostics);
        tables = new InsertColumnDerivationResolver().Apply(tables, procedures, aliasDiagnostics);
        tables = new FilterColumnDerivationResolver().Apply(tables, procedures, aliasDiagnostics);
        (tables, procedures) = new HttpAnswerSinkResolver().Apply(tables, procedures, aliasDiagnostics);
        // Resolve ETL load destinations against the resolved tables and workloads.
        var etlTargets = EtlLoadTargetResolver.Resolve(tables, procedures, codeUnits, aliasDiagnostics);
        tables = etlTargets.Tables;
        procedures = etlTargets.Procedures;
        // Bind flat-file sinks using the unit references the load-target resolution produced.
        tables = new FlatFileSinkResolver().Apply(tables, codeUnits, etlTargets.UnitReferences, aliasDiagnostics);
        // HTTP sources bind against the same resolved tables, sinks, workloads, and synonyms.
        procedures = new HttpResponseSourceResolver().Apply(tables, procedures, aliasDiagnostics);
        // Resolver diagnostics are collected in a plain list on this single thread and copied into
        // the shared bag only at the end.
        foreach (string alias in aliasDiagnostics)
        {
            diagnostics.Add(alias);
        }

        var context = new FingerprintContextBuilder();
        context.Add(tables);
        context.Add(procedures);
        // The fingerprint covers only the final tables and procedures; groups, bindings and fills
        // carried from the previous state do not affect it.
        var fingerprint = SourceFingerprint.Compute(context.Build());

        var state = new TestbedState
        {
            SourceFingerprint = fingerprint,
            ToolVersion = toolVersion,
            Tables = tables,
            ConstraintSources = procedures,
            Clusters = [],
            CorrelatedGroups = previous?.CorrelatedGroups ?? [],
            TemporalWindowBindings = previous?.TemporalWindowBindings ?? [],
            PredicateFills = previous?.PredicateFills ?? [],
            ContractFacts = previous?.ContractFacts,
            StateRevision = previous?.StateRevision,
            CompiledRevision = null,
            CompiledToolVersion = null,
        };

        var write = await _store.WriteAsync(workspace, state, cancellationToken);
        if (!write.Ok)
        {
            return Result<InitSummary>.Failure(write.Error);
        }

        return Result<InitSummary>.Success(new InitSummary(
            SummarySchemaVersion,
            tables.Count,
            procedures.Count,
            fingerprint,
            toolVersion,
            _store.ResolveStatePath(workspace),
            [.. diagnostics.OrderBy(static d => d, StringComparer.Ordinal)]));
    }

    /// <summary>Keeps the previous rows that no incoming row replaces (by name, or by code unit id) and
    /// adds the incoming rows, ordered by name.</summary>
    private static IReadOnlyList<T> MergeObjects<T>(IReadOnlyList<T> previous, IReadOnlyList<T> incoming, Func<T, string> objectName, Func<T, string?> codeUnitId)
    {
        // Names are matched ignoring case but ids ordinally: a previous row is dropped if either
        // its name or its non-empty code unit id appears among the incoming rows. Example:
        // previous "dbo.T" with id "u1" is replaced by incoming "DBO.T", or by any incoming row
        // carrying "u1".
        var incomingNames = new HashSet<string>(incoming.Select(objectName), StringComparer.OrdinalIgnoreCase);
        var incomingIds = new HashSet<string>(incoming.Select(codeUnitId).Where(id => !string.IsNullOrEmpty(id)).OfType<string>(), StringComparer.Ordinal);
        return [.. previous
            .Where(item => !incomingNames.Contains(objectName(item)) && (string.IsNullOrEmpty(codeUnitId(item)) || !incomingIds.Contains(codeUnitId(item)!)))
            .Concat(incoming)
            .OrderBy(objectName, StringComparer.Ordinal)];
    }

    /// <summary>
    /// Reconciles the previous workspace tables against this re-initialisation's scan, returning the
    /// previous tables to keep and the incoming tables with any ETL family members folded in:
    /// <list type="bullet">
    /// <item>an ETL-owned table whose owner was re-mined this run is removed, loudly when the owner no
    /// longer mines its name;</item>
    /// <item>an ETL-owned table whose name the incoming or previous tables already carry joins the
    /// incoming set, deduplicated against it;</item>
    /// <item>otherwise it is kept, with the re-mined owners stripped from its stamp.</item>
    /// </list>
    /// A registry-bound previous table joins the incoming set when its name is an ETL family name that
    /// no incoming registry table carries, and is kept otherwise.
    /// </summary>
    private static (IReadOnlyList<TestbedTableState> RegistryTables, IReadOnlyList<TestbedTableState> IncomingTables) ReconcileEtlOwnedTables(IReadOnlyList<TestbedTableState> previous, IReadOnlyList<TestbedTableState> incoming, IReadOnlySet<string> rescannedOwners, ConcurrentBag<string> diagnostics)
    {
        // These sets are keyed by object name, not by id: registryNames holds incoming names
        // without a code unit, registryIds holds incoming names that have one.
        var registryNames = new HashSet<string>(incoming.Where(t => string.IsNullOrEmpty(t.CodeUnitId)).Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        var registryIds = new HashSet<string>(incoming.Where(t => !string.IsNullOrEmpty(t.CodeUnitId)).Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        var previousIds = new HashSet<string>(previous.Where(t => !string.IsNullOrEmpty(t.CodeUnitId)).Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        var registryObjects = new HashSet<string>(incoming.Select(t => t.Object), StringComparer.OrdinalIgnoreCase);
        var registryTables = new List<TestbedTableState>(previous.Count);
        var workspaceEtlTables = new List<TestbedTableState>();
        var registryBoundTables = new List<TestbedTableState>();
        foreach (var table in previous)
        {
            bool registryBoundTable = !string.IsNullOrEmpty(table.CodeUnitId);
            // The owner is taken from the artifacts path only for unbound tables; a path with no
            // "/tables/" segment yields no owner and the row is kept as-is.
            string? owner = registryBoundTable ? null : OwnerArtifactsPath(table.ArtifactsPath);
            if (registryBoundTable)
            {
                // Registry-bound tables are placed once the family names are known.
                registryBoundTables.Add(table);
            }
            else if (owner is null)
            {
                registryTables.Add(table);
            }
            else if (rescannedOwners.Contains(owner))
            {
                // A re-mined owner's table is always removed from the previous set; the diagnostic
                // fires only when no incoming row carries the name, since otherwise the incoming
                // copy replaces it.
                if (!registryObjects.Contains(table.Object))
                {
                    diagnostics.Add($"Removed ETL-owned table '{table.Object}': its owning unit '{owner}' was re-initialized " +
                        "and no longer mines it. Re-initialize any other ETL unit that still reads it to restore it.");
                }
                // else: the incoming registry block already carries the owned table.
            }
            else if (registryNames.Contains(table.Object) || registryIds.Contains(table.Object) || previousIds.Contains(table.Object))
            {
                // A family member: it is deduplicated against the incoming tables.
                workspaceEtlTables.Add(WithoutOwners(table, rescannedOwners));
            }
            else
            {
                registryTables.Add(WithoutOwners(table, rescannedOwners));
            }
        }

        // Family names must be complete before registry-bound tables are placed, which is why
        // those were deferred during the first loop.
        var familyNames = new HashSet<string>(registryNames, StringComparer.OrdinalIgnoreCase);
        familyNames.UnionWith(workspaceEtlTables.Select(table => table.Object));
        foreach (var table in registryBoundTables)
        {
            // A bound table whose name is already bound among incoming rows stays with the
            // previous tables; MergeObjects later lets the incoming row replace it.
            if (familyNames.Contains(table.Object) && !registryIds.Contains(table.Object))
            {
                workspaceEtlTables.Add(WithoutOwners(table, rescannedOwners));
            }
            else
            {
                registryTables.Add(WithoutOwners(table, rescannedOwners));
            }
        }

        return (
            registryTables,
            workspaceEtlTables.Count == 0 ? incoming : DeduplicateEtlOwnedTables([.. workspaceEtlTables, .. incoming], diagnostics));
    }

    /// <summary>Drops re-mined owners from a table's stamp; a table left with no owner is unstamped.</summary>
    private static TestbedTableState WithoutOwners(TestbedTableState table, IReadOnlySet<string> rescannedOwners)
    {
        var owners = table.EtlOwnerArtifactsPaths;
        // The table instance is returned unchanged when no owner matches, so callers that compare
        // by reference still find it.
        if (owners is null || owners.Count == 0 || !owners.Any(rescannedOwners.Contains))
        {
            return table;
        }

        IReadOnlyList<string> kept = [.. owners.Where(o => !rescannedOwners.Contains(o))];
        return table with { EtlOwnerArtifactsPaths = kept.Count == 0 ? null : kept };
    }

    /// <summary>Merges the ETL-owned copies of each table name and folds them onto a same-named
    /// code-unit-identified table, unioning columns and owners; diagnosed per fold. The result is ordered by name.</summary>
    private static IReadOnlyList<TestbedTableState> DeduplicateEtlOwnedTables(IReadOnlyList<TestbedTableState> tables, ConcurrentBag<string> diagnostics)
    {
        var byName = new Dictionary<string, List<TestbedTableState>>(StringComparer.OrdinalIgnoreCase);
        var registryTablesByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        var kept = new List<TestbedTableState>(tables.Count);
        // Sorting by artifacts path with ordinal comparison makes "first copy" deterministic, so
        // the merged copy's base layout and primary key do not depend on parallel accumulation
        // order.
        foreach (var table in tables.OrderBy(static t => t.ArtifactsPath ?? string.Empty, StringComparer.Ordinal))
        {
            if (!string.IsNullOrEmpty(table.CodeUnitId))
            {
                // When two registry tables share a name ignoring case, only the first is a fold
                // target; later ones are kept but receive no folds.
                registryTablesByName.TryAdd(table.Object, kept.Count);
                kept.Add(table);
                continue;
            }

            if (!byName.TryGetValue(table.Object, out var copies))
            {
                copies = [];
                byName[table.Object] = copies;
            }

            copies.Add(table);
        }

        foreach (var copies in byName.Values)
        {
            var merged = MergeOwnedCopies(copies);
            // A registry-identified table is the author's: owned copies fold onto it rather than
            // coexisting (same name, one table).
            if (registryTablesByName.TryGetValue(merged.Object, out var registryIndex))
            {
                // The index recorded earlier stays valid because kept is only appended to until
                // the final sort.
                kept[registryIndex] = FoldIntoRegistryTable(kept[registryIndex], merged);
                diagnostics.Add($"Folded ETL-owned table '{merged.Object}' into registry table '{kept[registryIndex].Object}' " +
                    $"(code unit '{kept[registryIndex].CodeUnitId}'); owners: {string.Join(", ", merged.EtlOwnerArtifactsPaths ?? ["unrecorded"])}.");
                continue;
            }

            kept.Add(merged);
        }

        kept.Sort(static (a, b) => string.CompareOrdinal(a.Object, b.Object));
        return kept;
    }

    /// <summary>Folds bare-name ETL-owned tables (no code unit, no flat-file or JSON descriptor, an
    /// unqualified name) onto the registry-bound table that <see cref="TableNameResolver"/> binds their
    /// unqualified name to. A name that several registry tables carry is dropped loudly rather than
    /// guessed. FKs parented at a folded-away member rebind to its owner's name.</summary>
    private static IReadOnlyList<TestbedTableState> FoldBareEtlOwnedTables(IReadOnlyList<TestbedTableState> tables, ConcurrentBag<string> diagnostics)
    {
        var resolver = new TableNameResolver(tables.Where(static t => !string.IsNullOrEmpty(t.CodeUnitId)));
        // Slots are keyed by reference so two equal records still map to their own positions.
        var tableSlots = new Dictionary<TestbedTableState, int>(ReferenceEqualityComparer.Instance);
        for (var i = 0; i < tables.Count; i++)
        {
            tableSlots[tables[i]] = i;
        }

        List<TestbedTableState?> kept = [.. tables];
        var foldedInto = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var member in tables.Where(IsBareNameCandidate))
        {
            var match = resolver.ResolveUnqualified(member.Object);
            if (match.Kind == TableNameMatchKind.Bound && match.Table is { } owner)
            {
                // The owner comes from the bound tables passed to the resolver, which are
                // instances from the same list, so the lookup finds it.
                int ownerIndex = tableSlots[owner];
                // kept may already hold a merged version of this owner from an earlier fold;
                // folding onto that keeps every member's columns and owners.
                var merged = FoldIntoRegistryTable(kept[ownerIndex] ?? owner, member);
                kept[ownerIndex] = merged;
                kept[tableSlots[member]] = null;
                // Only the first name segment is keyed; candidates are unqualified, so that
                // segment is the whole name.
                foldedInto[IdentifierNormalizer.SplitQualifiedName(member.Object)[0]] = merged.Object;
                diagnostics.Add($"Folded ETL-owned table '{member.Object}' into registry table '{merged.Object}' " +
                    $"(code unit '{merged.CodeUnitId}'), whose unqualified name it is; " +
                    $"owners: {OwnersOf(member)}.");
            }
            else if (match.Kind == TableNameMatchKind.AmbiguousSuffix)
            {
                kept[tableSlots[member]] = null;
                var candidates = string.Join(", ", match.Candidates.Select(t => "'" + t.Object + "'").Order(StringComparer.Ordinal));
                diagnostics.Add($"Dropped ETL-owned table '{member.Object}': it is the unqualified name of {match.Candidates.Count} registry tables ({candidates}), so no table of its " +
                    $"own is kept; owners: {OwnersOf(member)}. Qualify the table in the owning mappings to bind it.");
            }
        }

        // When nothing was folded or dropped, the original list instance is returned.
        if (foldedInto.Count == 0 && kept.All(static t => t is not null))
        {
            return tables;
        }

        // Children parented at a folded-away member rebind to its owner's name.
        return kept.OfType<TestbedTableState>().Select(t => RebindFoldedParents(t, foldedInto)).ToList();

        // Owners are read from the table's stamp; "unrecorded" stands in when none exist.
        static string OwnersOf(TestbedTableState owned) => string.Join(", ", owned.EtlOwnerArtifactsPaths ?? ["unrecorded"]);
    }

    private static bool IsBareNameCandidate(TestbedTableState table) =>
        string.IsNullOrEmpty(table.CodeUnitId)
        && table.FlatFile is null
        && table.JsonDocument is null
        && IdentifierNormalizer.SplitQualifiedName(table.Object).Count == 1;

    /// <summary>Rebinds a table's own FKs whose parent is unqualified and was folded away onto the
    /// owner's qualified name. FK parents carry user casing (<c>Ranges</c>) while the folded table's
    /// <c>Object</c> carries the resolved owner's, so the map is case-insensitive.</summary>
    private static TestbedTableState RebindFoldedParents(TestbedTableState table, IReadOnlyDictionary<string, string> foldedInto)
    {
        // The cheap scans avoid allocating a new record for tables with no affected FK.
        if (foldedInto.Count == 0
            || (!table.ForeignKeys.Any(fk => Resolve(TableRef(fk)) is not null)
                && !table.ForeignKeyGroups.Any(group => Resolve(group.ParentTable) is not null)))
        {
            return table;
        }

        return table with
        {
            ForeignKeys = [.. table.ForeignKeys.Select(fk => Resolve(TableRef(fk)) is { } owner ? fk with { References = owner + "." + IdentifierNormalizer.SplitTableAndColumn(fk.References).ColumnPart } : fk)],
            ForeignKeyGroups = [.. table.ForeignKeyGroups.Select(group => Resolve(group.ParentTable) is { } owner ? group with { ParentTable = owner } : group)],
        };

        static string TableRef(ForeignKeyState fk) => IdentifierNormalizer.SplitTableAndColumn(fk.References).TablePart;

        string? Resolve(string parentTable) =>
            parentTable.Length > 0
            && IdentifierNormalizer.SplitQualifiedName(parentTable) is [var unqualified]
            && foldedInto.TryGetValue(unqualified, out var owner)
                ? owner
                : null;
    }

    /// <summary>
    /// The registry table's column layout wins; the owned copy contributes only columns the layout
    /// lacks, and its owners are unioned into the registry table's.
    /// </summary>
    private static TestbedTableState FoldIntoRegistryTable(TestbedTableState registryTable, TestbedTableState owned)
    {
        // Owners from both sides are deduplicated and sorted ordinally; an empty union is stored
        // as null rather than an empty list.
        IReadOnlyList<string> owners = [.. (registryTable.EtlOwnerArtifactsPaths ?? []).Concat(owned.EtlOwnerArtifactsPaths ?? []).Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal)];
        return registryTable with
        {
            Columns = UnionColumns(registryTable.Columns, [owned]),
            EtlOwnerArtifactsPaths = owners.Count == 0 ? null : owners,
        };
    }

    /// <summary>Keeps the base columns and appends, ordered by name, every other column whose name
    /// (ignoring case) is not yet present.</summary>
    private static IReadOnlyList<ColumnState> UnionColumns(IReadOnlyList<ColumnState> baseColumns, IEnumerable<TestbedTableState> others)
    {
        var seen = new HashSet<string>(baseColumns.Select(static c => c.Name), StringComparer.OrdinalIgnoreCase);
        var added = new List<ColumnState>();
        foreach (var other in others)
        {
            foreach (var column in other.Columns)
            {
                // HashSet.Add returns false for a name seen before, so among the other tables the
                // first one listing a column wins.
                if (seen.Add(column.Name))
                {
                    added.Add(column);
                }
            }
        }

        // Base column order is kept as-is; only the appended columns are sorted, so the registry
        // layout's positions never shift.
        return [.. baseColumns, .. added.OrderBy(static c => c.Name, StringComparer.Ordinal)];
    }

    private static TestbedTableState MergeOwnedCopies(IReadOnlyList<TestbedTableState> copies)
    {
        var merged = copies[0];
        // Owners come both from each copy's own artifacts path and from its existing stamp, so
        // re-merging an already-merged table keeps its earlier owners.
        var owners = copies.Select(static c => OwnerArtifactsPath(c.ArtifactsPath))
            .Concat(copies.SelectMany(static c => c.EtlOwnerArtifactsPaths ?? Array.Empty<string>()))
            .OfType<string>().Distinct(StringComparer.Ordinal).Order(StringComparer.Ordinal).ToArray();
        // A single copy is only stamped; no layout merge or clamping is applied to it.
        if (copies.Count == 1)
        {
            return owners.Length is 0 ? merged : merged with { EtlOwnerArtifactsPaths = owners };
        }

        // A non-empty key beats an empty one.
        IReadOnlyList<string> primaryKey = merged.PrimaryKey.Count is > 0
            ? merged.PrimaryKey
            : copies.Select(static c => c.PrimaryKey).FirstOrDefault(static pk => pk.Count > 0) ?? [];
        var layout = MergeFlatFileLayouts(copies);
        IReadOnlyList<ColumnState> unclampedColumns = UnionColumns(merged.Columns, copies.Skip(1));
        return merged with
        {
            Columns = layout?.ClampTableColumns(unclampedColumns) ?? unclampedColumns,
            PrimaryKey = primaryKey,
            EtlOwnerArtifactsPaths = owners.Length is 0 ? null : owners,
            FlatFile = layout,
        };
    }

    /// <summary>
    /// Takes the first copy's layout and settles each of its columns against the same-named columns of
    /// every copy: the narrowest positive width wins, and the sinks the other copies add are shared.
    /// Copies without a layout contribute nothing.
    /// </summary>
    private static FlatFileLayoutState? MergeFlatFileLayouts(IReadOnlyList<TestbedTableState> copies)
    {
        // The first copy that has a layout sets the column set; columns only other copies have are
        // not added to the layout.
        if (copies.Select(static c => c.FlatFile).FirstOrDefault(static f => f is not null) is not { } primary)
        {
            return null;
        }
        var columns = primary.Columns.Select(column =>
        {
            List<FlatFileColumnState> allCopyColumns = [.. copies.SelectMany(static c => c.FlatFile?.Columns ?? [])
                .Where(other => string.Equals(other.Name, column.Name, StringComparison.OrdinalIgnoreCase))];
            // Non-positive and null widths are ignored; if none remain, Min yields null and the
            // column's width becomes null. Example: widths 10, 0 and 8 settle on 8.
            int? narrowest = allCopyColumns.Select(static other => other.EffectiveWidth).Where(static width => width is > 0).Min();
            var seenSinks = column.Sinks().ToList();
            var addedSinks = new List<FlatFileSinkState>();
            foreach (var sink in allCopyColumns.SelectMany(static other => other.Sinks()))
            {
                // Sinks are matched ignoring case on table and column; the column's own sinks
                // count as already seen, so only new ones are shared.
                if (!seenSinks.Any(seen => SameSink(seen, sink)))
                {
                    seenSinks.Add(sink);
                    addedSinks.Add(sink);
                }
            }
            // The original column instance is returned when nothing changed, avoiding a needless
            // copy.
            if (narrowest == column.EffectiveWidth && addedSinks.Count == 0)
            {
                return column;
            }
            return column with
            {
                EffectiveWidth = narrowest,
                SharedSinks = addedSinks.Count == 0 ? column.SharedSinks : [.. column.SharedSinks ?? [], .. addedSinks],
            };
        }).ToList();
        return primary with { Columns = columns };
    }

    private static bool SameSink(FlatFileSinkState left, FlatFileSinkState right) =>
        string.Equals(left.Table, right.Table, StringComparison.OrdinalIgnoreCase)
        && string.Equals(left.Column, right.Column, StringComparison.OrdinalIgnoreCase);

    private static string? OwnerArtifactsPath(string? tableArtifactsPath)
    {
        if (string.IsNullOrEmpty(tableArtifactsPath))
        {
            return null;
        }

        var normalized = TestbedTableState.NormalizeOwnerArtifactsPath(tableArtifactsPath);
        const string proven = "/tables/";
        int slash = normalized.LastIndexOf(proven, StringComparison.Ordinal);
        // A match at index 0 is treated as no owner, so a path beginning with "/tables/" has no
        // owning directory. Example: "etl/pkg/tables/t1" yields "etl/pkg".
        if (slash <= 0)
        {
            return null;
        }

        return normalized[..slash];
    }

    private async Task<Result> AssembleObjectAsync(CodeUnit unit, string projectRoot, TestbedStateAccumulator accumulator, ConcurrentBag<string> diagnostics, ConcurrentBag<string> rescannedOwners, CancellationToken cancellationToken)
    {
        // A unit with no id or no artifacts path is skipped with a diagnostic, not failed, so one
        // incomplete registry entry does not stop the run.
        if (unit.Id is null || unit.Files?.Artifacts?.Path is not { } artifactsPath)
        {
            diagnostics.Add($"Skipped code unit '{unit.Id ?? "(no id)"}': missing id or artifacts path.");
            return Result.Success();
        }
        // The path is checked before it is combined with the project root, so rooted paths and
        // ".." segments never reach the file system.
        if (IsUnsafeArtifactsPath(artifactsPath))
        {
            return Result.Failure("PRJ0014", $"Code unit '{unit.Id}' has an unsafe artifacts path '{artifactsPath}' (absolute or contains '..').");
        }

        string objectDir = _fileSystem.Path.GetFullPath(_fileSystem.Path.Combine(projectRoot, artifactsPath));

        // A packaged ETL unit carries its own owned tables; they are assembled first and the unit is
        // recorded as re-scanned.
        if (unit.Kind is CodeUnitKind.PackagedEtlUnit)
        {
            // The unit is recorded as re-scanned only after its owned tables read successfully; a
            // failed read leaves previous owned tables untouched in reconciliation.
            var owned = await AssembleOwnedTablesAsync(objectDir, projectRoot, accumulator, diagnostics, cancellationToken);
            if (!owned.Ok)
            {
                return owned;
            }
            rescannedOwners.Add(PosixPath.RelativeTo(_fileSystem.Path, projectRoot, objectDir));
        }

        var read = await _reader.ReadObjectArtifactAsync(objectDir, cancellationToken);
        if (!read.Ok)
        {
            return Result.Failure(read.Error);
        }

        var discovered = read.Data;
        // A missing artifact is not an error; only table units get a diagnostic about it.
        if (discovered is null)
        {
            if ((unit.Source?.ObjectType ?? unit.Target?.ObjectType) == ObjectType.TABLE)
            {
                diagnostics.Add($"Table '{unit.Id}' has no mined testbed artifact under '{artifactsPath}'; it gets no table spec.");
            }

            return Result.Success();
        }

        string? objectType = discovered.Artifact.ObjectType
            ?? (unit.Source?.ObjectType ?? unit.Target?.ObjectType)?.ToString().ToUpperInvariant();
        if (string.IsNullOrWhiteSpace(objectType))
        {
            return Result.Failure("TBD0009", $"Object '{discovered.Artifact.ResolvedName(discovered.Stem)}' has no object_type in its artifact " +
                $"or its registry entry ('{unit.Id}'); object_type is required.");
        }

        var builder = _builders.GetBuilder(objectType);
        if (builder is not null)
        {
            var context = new ObjectBuildContext(discovered.Artifact, discovered.Stem, objectType, unit.Id, artifactsPath, accumulator, unit.Source?.Database, unit.Source?.Schema, unit.Source?.Name, unit.Target?.Database, unit.Target?.Schema, unit.Target?.Name, SourceColumnCaseRule.For(unit), _returnKinds.Resolve(unit, objectType, projectRoot, diagnostics.Add));
            builder.Build(context);
            _unminedProcedures.Report(context, unit, projectRoot, diagnostics.Add);
        }
        else
        {
            diagnostics.Add(SkipDiagnostic(discovered.Artifact.ResolvedName(discovered.Stem), objectType));
        }

        return Result.Success();
    }

    private async Task<Result> AssembleOwnedTablesAsync(string objectDir, string projectRoot, TestbedStateAccumulator accumulator, ConcurrentBag<string> diagnostics, CancellationToken cancellationToken)
    {
        var read = await _reader.ReadOwnedTableArtifactsAsync(objectDir, cancellationToken);
        if (!read.Ok)
        {
            return Result.Failure(read.Error);
        }

        foreach (var owned in read.Data)
        {
            // Owned artifacts without a type are built as tables.
            string objectType = owned.Discovered.Artifact.ObjectType ?? "TABLE";
            var builder = _builders.GetBuilder(objectType);
            if (builder is not null)
            {
                string ownedArtifactsPath = PosixPath.RelativeTo(_fileSystem.Path, projectRoot, owned.ArtifactsDirectory);
                // Owned tables are built with no code unit id or names, which is what marks them
                // as ETL-owned in the dedup and reconciliation steps.
                builder.Build(new ObjectBuildContext(owned.Discovered.Artifact, owned.Discovered.Stem, objectType, null, ownedArtifactsPath, accumulator, null, null, null, null, null, null, null, null));
            }
            else
            {
                diagnostics.Add(SkipDiagnostic(owned.Discovered.Artifact.ResolvedName(owned.Discovered.Stem), objectType));
            }
        }

        return Result.Success();
    }

    /// <summary>The diagnostic for an object the testbed has no builder for.</summary>
    private static string SkipDiagnostic(string objectName, string objectType)
    {
        return $"Skipped object '{objectName}' ({objectType}): no state builder registered for this type.";
    }

    private bool IsUnsafeArtifactsPath(string path)
    {
        // A leading backslash is rejected separately because IsPathRooted may not treat it as
        // rooted on every platform.
        return _fileSystem.Path.IsPathRooted(path) || path.StartsWith('\\') || path.Split(['/', '\\']).Contains("..");
    }
}
