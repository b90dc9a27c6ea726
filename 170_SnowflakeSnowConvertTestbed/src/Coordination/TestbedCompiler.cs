using System.IO.Abstractions;
using System.Reflection;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvert.Testbed.State;
using Snowflake.SnowConvert.Testbed.Generation;

namespace Snowflake.SnowConvert.Testbed.Coordination;

/// <summary>
/// Compiles scanned testbed state into the coordinated form: attaches constraint pools and
/// builds shared key families.
/// </summary>
public sealed class TestbedCompiler
{
    /// <summary>
    /// The schema version reported in the compile summary.
    /// </summary>
    private const int SummarySchemaVersion = 1;

    /// <summary>
    /// The compiler identity stamped as <c>compiledBy</c>: its InformationalVersion when the build
    /// exposes one, otherwise the assembly version. A state whose stamp differs from the running
    /// compiler recompiles instead of being treated up-to-date.
    /// </summary>
    private static readonly string CompilerVersion =
        typeof(TestbedCompiler).Assembly
            .GetCustomAttribute<System.Reflection.AssemblyInformationalVersionAttribute>()
            ?.InformationalVersion
        ?? typeof(TestbedCompiler).Assembly.GetName().Version?.ToString()
        ?? string.Empty;

    private readonly IStateStore _store;
    private readonly IScaiLogger? _logger;
    private readonly IConstraintCoordinator _coordinator;
    private readonly TemporalAlignmentCoordinator _temporalCoordinator;
    private readonly ExclusionConstraintCoordinator _exclusionCoordinator;
    private readonly IReadOnlyList<IEdgeSource> _edgeSources;
    private readonly IReadOnlyList<ITableEnrichmentPass> _enrichmentPasses;

    internal TestbedCompiler(IFileSystem fileSystem, IConstraintCoordinator coordinator,
        IReadOnlyList<IEdgeSource> edgeSources, IStateStore store,
        TemporalAlignmentCoordinator? temporalCoordinator = null,
        ExclusionConstraintCoordinator? exclusionCoordinator = null,
        IScaiLogger? logger = null,
        IReadOnlyList<ITableEnrichmentPass>? enrichmentPasses = null)
    {
        _store = store;
        _logger = logger;
        _coordinator = coordinator;
        _edgeSources = edgeSources;
        _temporalCoordinator = temporalCoordinator ?? new TemporalAlignmentCoordinator();
        _exclusionCoordinator = exclusionCoordinator ?? new ExclusionConstraintCoordinator();
        _enrichmentPasses = enrichmentPasses ?? DefaultEnrichmentPasses(logger);
    }

    /// <summary>
    /// The type names of the default table-enrichment chain, in the order
    /// <see cref="CompileHeldAsync"/> applies it when no <c>enrichmentPasses</c> override is supplied.
    /// </summary>
    internal static IEnumerable<string> DefaultEnrichmentPassNamesForTest =>
        DefaultEnrichmentPasses(logger: null).Select(p => p.GetType().Name);

    /// <summary>
    /// The enrichment chain in order:
    /// <c>PkSynthesizer → MergeKeyCorrelationMiner → LookupKeyCorrelationMiner → SemiAntiProbeResolver →
    /// ParameterExpressionConsolidator → InsertTargetUniquenessProjector → InsertTargetNotNullProjector</c>.
    /// </summary>
    private static IReadOnlyList<ITableEnrichmentPass> DefaultEnrichmentPasses(IScaiLogger? logger) =>
    [
        new PkSynthesizer(),
        new MergeKeyCorrelationMiner(),
        new LookupKeyCorrelationMiner(),
        new SemiAntiProbeResolver(logger),
        new ParameterExpressionConsolidator(),
        new InsertTargetUniquenessProjector(),
        new InsertTargetNotNullProjector()
    ];

    /// <summary>Compiles the workspace, acquiring and releasing the write lease around the load→compile→write.</summary>
    public async Task<Result<CompileSummary>> CompileAsync(
        string workspace,
        SourceDialect? sourceDialect = null,
        CancellationToken cancellationToken = default)
    {
        var lease = await _store.AcquireWriteLeaseAsync(workspace, cancellationToken);
        if (!lease.Ok)
        {
            return Result<CompileSummary>.Failure(lease.Error);
        }

        // Disposing the lease at method exit releases the write lease only after the compiled
        // state has been written, so no other writer can slip in between the read and the write.
        using var heldLease = lease.Data;

        // The state is read only after the lease is held, so the compile works from the same
        // revision it overwrites.
        var state = await _store.ReadAsync(workspace, cancellationToken);
        if (!state.TryRead(out var statePeeked, out var error))
        {
            return Result<CompileSummary>.Failure(error);
        }

        var compiled = await CompileHeldAsync(workspace, heldLease, statePeeked, sourceDialect, cancellationToken);
        return compiled.TryRead(out var compiledState, out var compileError)
            ? Result<CompileSummary>.Success(compiledState.Summary)
            : Result<CompileSummary>.Failure(compileError);
    }

    internal async Task<Result<CompiledState>> CompileHeldAsync(
        string workspace,
        StateWriteLease heldLease,
        TestbedState state,
        SourceDialect? sourceDialect,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(heldLease);
        var statePath = _store.ResolveStatePath(workspace);
        // An up-to-date state returns before the duplicate checks and enrichment run, so a state
        // stamped by this compiler is never re-validated or rewritten.
        if (state.IsCompiledBy(CompilerVersion))
        {
            // Up to date for this compiler version: repeat the summary without rewriting.
            return Result<CompiledState>.Success(new CompiledState(state, Summarize(state, upToDate: true, statePath)));
        }

        // A duplicate identity would break the name-keyed lookups below. A table and its table-valued source share
        // the identity but are different node types, so the constraint-source pool is checked separately.
        var tableDuplicate = DuplicateObjectFailure(state.Tables.Select(table => table.Object), "table");
        if (tableDuplicate is not null)
        {
            return Result<CompiledState>.Failure(tableDuplicate);
        }

        // Both pools are taken from the unenriched state; enrichment passes receive these sources
        // but only the tables they return are carried forward.
        IReadOnlyList<ITestbedConstraintSource> constraintSources = [.. state.GetObjects().OfType<ITestbedConstraintSource>()];
        var constraintSourceDuplicate = DuplicateObjectFailure(constraintSources.Select(source => source.Object), "constraint-source");
        if (constraintSourceDuplicate is not null)
        {
            return Result<CompiledState>.Failure(constraintSourceDuplicate);
        }
        // Join endpoints are resolved here, before table enrichment, off the table identity index.
        constraintSources = new EtlJoinEndpointResolver().Resolve(
            constraintSources,
            TableIdentityIndex.ByObjectName(state.Tables));

        IReadOnlyList<ITestbedBranchSource> branchSources = [.. state.GetObjects().OfType<ITestbedBranchSource>()];

        // Table enrichment is a chain of independent passes, each an ITableEnrichmentPass consuming the accumulated
        // picture and returning a (possibly updated) set of tables. This loop carries no notion of which concrete
        // pass it runs — the chain is wired once, above.
        IReadOnlyList<TestbedTableState> tables = state.Tables;
        // Order matters: each pass sees the tables returned by the previous one, so reordering the
        // chain changes what later passes can infer.
        foreach (var pass in _enrichmentPasses)
        {
            tables = pass.Enrich(new TableEnrichmentInputs(tables, branchSources, constraintSources));
        }

        // The key-universe builder reads the enriched `tables` and `constraintSources` and produces the compiled
        // state's KeyUniverses and DerivedKeys.
        var keyUniverseResult = new EtlKeyUniverseBuilder().Build(tables, constraintSources);
        LogKeyUniverses(keyUniverseResult);

        // Every mined branch arm is checked against the obligation ledger built from the enriched tables.
        var obligationLedger = new ObligationLedgerBuilder(LikeSyntax.For(sourceDialect))
            .Build(state with { Tables = tables });
        LogObligationTotality(ObligationTotalityCheck.Evaluate(
            ObligationTotalityCheck.MinedObligations(state), obligationLedger));

        // ToDictionary throws on a case-insensitive key collision; this holds only if no
        // enrichment pass adds a table whose name matches another's, since the duplicate check ran
        // before enrichment.
        var tablesByName = tables.ToDictionary(table => table.Object, StringComparer.OrdinalIgnoreCase);

        // Uses the same case-insensitive comparer as DuplicateObjectFailure, so the earlier check
        // guarantees this cannot throw on a duplicate source identity.
        var constraintSourcesByName = constraintSources.ToDictionary(source => source.Object, StringComparer.OrdinalIgnoreCase);

        var clusters = new ClusterBuilder(new CouplingInputs(tablesByName, constraintSources), _edgeSources).Build();

        IReadOnlyList<ClusterState> coordinatedClusters =
        [
            .. clusters.Select(cluster =>
            {
                // Cluster members that name neither a table nor a constraint source are dropped
                // silently; a member can land in either list, or both when a table and a source
                // share the identity.
                IReadOnlyList<TestbedTableState> memberTables =
                    [.. cluster.Members.Where(tablesByName.ContainsKey).Select(name => tablesByName[name])];
                IReadOnlyList<ITestbedConstraintSource> clusterSources =
                    [.. cluster.Members.Where(constraintSourcesByName.ContainsKey).Select(name => constraintSourcesByName[name])];
                return cluster with
                {
                    SharedKeys = _coordinator.Coordinate(memberTables),
                    CompositeSharedKeys = _coordinator.CoordinateComposite(memberTables),
                    TemporalAlignments = _temporalCoordinator.Coordinate(memberTables),
                    ExclusionConstraints = _exclusionCoordinator.Coordinate(clusterSources, memberTables)
                };
            })
        ];

        // The compiler stamp is applied last, so a state is marked compiled only together with its
        // coordinated clusters and key universes.
        var compiledState = (state with
        {
            Tables = tables,
            Clusters = coordinatedClusters,
            KeyUniverses = keyUniverseResult.Universes,
            DerivedKeys = keyUniverseResult.DerivedKeys ?? [],
            ObligationLedger = obligationLedger
        }).CompiledBy(CompilerVersion);

        // A failed write returns the error without a summary; the lease is still released by the
        // using declaration.
        var written = await _store.WriteAsync(workspace, compiledState, cancellationToken);
        if (!written.Ok)
        {
            return Result<CompiledState>.Failure(written.Error);
        }

        return Result<CompiledState>.Success(new CompiledState(compiledState, Summarize(compiledState, upToDate: false, statePath)));
    }

    /// <summary>
    /// Fails compile on an exact identity collision without grouping or choosing a source. Distinct table and
    /// constraint-source types can share an object, so each pool checks its own identity namespace.
    /// </summary>
    private static Error? DuplicateObjectFailure(IEnumerable<string> objectNames, string noun)
    {
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var objectName in objectNames)
        {
            // HashSet.Add returns false on a repeat, so the first collision fails the compile;
            // names differing only in case count as the same identity.
            if (!seen.Add(objectName))
            {
                return Result.CreateError(
                    "TBD0005",
                    $"Testbed state has a duplicate {noun} object identity: '{objectName}'.",
                    ("objectKind", noun), ("object", objectName));
            }
        }
        return null;
    }

    /// <summary>
    /// An ETL join edge that could not be aligned to a shared key universe may match no generated rows,
    /// so the residue logs as one WARN with both counts and the per-reason breakdown.
    /// </summary>
    private void LogKeyUniverses(KeyUniverseBuildResult result)
    {
        // Nothing unaligned: silent.
        if (_logger is null || result.ResidualEdges.Count == 0)
        {
            return;
        }

        // ResidualEdges maps a reason to an edge count, so the total is the sum of values; for
        // example {a=2, b=1} logs 3 unaligned edges and "a=2, b=1".
        var unalignedEdgeCount = result.ResidualEdges.Values.Sum();
        var unalignedByReason = string.Join(", ", result.ResidualEdges
            .Select(reason => $"{reason.Key}={reason.Value}"));
        _logger.Warn(
            $"Testbed compile: {unalignedEdgeCount} ETL join edge(s) could not be aligned to a shared key universe " +
            $"({result.AlignedEdges} were); their joins may match no generated rows. By reason: {unalignedByReason}.",
            new Dictionary<string, object?>
            {
                ["alignedEdgeCount"] = result.AlignedEdges,
                ["unalignedEdgeCount"] = unalignedEdgeCount,
                ["unalignedByReason"] = unalignedByReason,
                ["keyUniverseCount"] = result.Universes.Count,
            });
    }

    /// <summary>
    /// The compile log keys for obligation totality: the totality description plus a
    /// remaining-gap count, so a violation WARNS with those counts and a holding totality logs Info.
    /// </summary>
    internal const string ObligationTotalityKey = "obligationTotality";
    internal const string MinedArmCountKey = "minedArmCount";
    internal const string UnaccountedArmCountKey = "unaccountedArmCount";
    internal const string FirstUnaccountedArmsKey = "firstUnaccountedArms";

    internal const string TotalityHoldsMessage = "Testbed compile: every mined branch arm is accounted for.";
    internal const string TotalityBrokenMessage = "Testbed compile: branch arm(s) are unaccounted or unknown.";

    private void LogObligationTotality(ObligationTotalityReport report)
    {
        // No mined obligations: totality holds trivially and nothing is logged.
        if (_logger is null || report.Plan.Total == 0)
        {
            return;
        }

        var properties = new Dictionary<string, object?>
        {
            [ObligationTotalityKey] = report.Describe(),
            [MinedArmCountKey] = report.Plan.Total,
            [UnaccountedArmCountKey] = report.UnaccountedArms,
        };

        if (report.Holds)
        {
            _logger.Info(TotalityHoldsMessage, properties);
            return;
        }

        // Up to three unaccounted or unknown keys, so an operator can find the residue without a full dump.
        var firstUnaccounted = report.Plan.Unaccounted
            .Concat(report.Plan.Unknown)
            .Concat(report.List.Unaccounted)
            .Concat(report.List.Unknown)
            .Distinct()
            .Take(3)
            .Select(key => $"{key.Object} {key.BranchId} {key.Arm}");
        properties[FirstUnaccountedArmsKey] = string.Join(", ", firstUnaccounted);

        _logger.Warn(TotalityBrokenMessage, properties);
    }

    private static CompileSummary Summarize(TestbedState state, bool upToDate, string statePath)
    {
        var clusters = state.Clusters;
        // Only clusters with two or more members count as clustered tables; for example clusters
        // of sizes 3, 1 and 2 give 5 clustered tables, 1 singleton and a maximum of 3.
        var clusteredTableCount = clusters
            .Where(cluster => cluster.Members.Count > 1)
            .Sum(cluster => cluster.Members.Count);
        return new CompileSummary(
            SummarySchemaVersion,
            clusters.Count,
            clusteredTableCount,
            clusters.Count(cluster => cluster.Members.Count == 1),
            clusters.Count == 0 ? 0 : clusters.Max(cluster => cluster.Members.Count),
            statePath,
            state.StateRevision ?? 0,
            UpToDate: upToDate);
    }
}

/// <summary>The compile summary and the state its counts describe.</summary>
internal sealed record CompiledState(TestbedState State, CompileSummary Summary);
