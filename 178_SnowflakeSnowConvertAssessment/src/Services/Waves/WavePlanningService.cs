/*
 * Plans migration waves for a project and writes two JSON artifacts under its root: the wave plan
 * and an effort estimate for it. Plan loads the code-unit graph and turns the requested use-case
 * and object ids into seeds with ResolveSeeds. It then runs the wave planner, uses TechnicalReach
 * to classify deferred units, and prices the resulting waves with PriceWaves. Load errors, seed
 * problems and any exception thrown inside Plan's try block come back as a failed Result. The plan
 * file is written before the effort file, so a failure while pricing can leave a plan on disk
 * beside a failed result.
 */
using System.Globalization;
using Snowflake.SnowConvert.Results;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Models.EffortEstimate;
using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.EffortEstimate;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Planning;
using Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <inheritdoc />
public sealed class WavePlanningService : IWavePlanningService
{
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<WavePlanningService> _logger;
    /// <summary>
    /// Built from the same injected registry provider and file system, and asked to load the graph
    /// again from the request's project root on every Plan call.
    /// </summary>
    private readonly CurGraphLoader _loader;

    public WavePlanningService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<WavePlanningService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);

        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _logger = logger;
        _loader = new CurGraphLoader(registryProvider, fileSystem);
    }

    /// <inheritdoc />
    public Result<WavePlanOutcome> Plan(WavePlanRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        // A size below 1 is rejected before any file is read. It uses ASM0051, the same code that
        // ResolveSeeds uses for bad ids.
        if (request.PendingWaveSize < 1)
        {
            return Result<WavePlanOutcome>.Failure(
                "ASM0051",
                $"the wave size must be at least 1, not {request.PendingWaveSize}");
        }

        try
        {
            // Each Result is unwrapped with TryRead; on failure its error is forwarded unchanged
            // rather than wrapped in ASM0013.
            if (!_loader.Load(request.ProjectRoot).TryRead(out var graph, out var loadError))
                return Result<WavePlanOutcome>.Failure(loadError);

            if (!ResolveSeeds(graph, request).TryRead(out var seeds, out var seedError))
                return Result<WavePlanOutcome>.Failure(seedError);

            // objectByFile.Count is used below as the total number of objects placed in any wave,
            // pending ones included; the deferred units feed EstateClassifier.
            var (waves, objectByFile, deferred) = WavePlanner.Plan(graph, seeds, request.PendingWaveSize);

            // The pending waves and the objects they hold.
            var runnablePending = waves.Where(wave => wave.Seed.Kind == "pending").ToList();
            // A pending wave with a null PendingObjectCount adds 0. For example, 120 planned
            // objects and two pending waves holding 15 and 5 give PlannedObjectCount 100 and
            // PendingObjectCount 20.
            var runnablePendingObjectCount = runnablePending.Sum(wave => wave.PendingObjectCount ?? 0);

            var artifact = new WavePlanArtifact
            {
                SchemaVersion = 1,
                GeneratedAt = request.GeneratedAtUtc.ToString(
                    "yyyy-MM-ddTHH:mm:ss.ffffffZ",
                    CultureInfo.InvariantCulture),
                Summary = new WavePlanSummary
                {
                    WaveCount = waves.Count,
                    PlannedObjectCount = objectByFile.Count - runnablePendingObjectCount,
                    PendingObjectCount = runnablePendingObjectCount,
                    PendingWaveCount = runnablePending.Count,
                    PendingReasons = EstateClassifier.Classify(
                            graph,
                            deferred,
                            TechnicalReach(graph, request.ProjectRoot))
                        .Counts
                },
                Waves = waves
            };

            var outputPath = WavesArtifactPaths.Plan(request.ProjectRoot);
            // The plan artifact is written before pricing starts, so it exists even if estimating
            // effort throws afterwards.
            WavesJson.Write(_fileSystem, outputPath, artifact);

            // This logs objectByFile.Count, which includes pending objects, unlike
            // Summary.PlannedObjectCount.
            _logger.LogInformation(
                "Planned {Waves} wave(s), {Objects} object(s), into {Path}.",
                waves.Count,
                objectByFile.Count,
                outputPath);

            // Pricing receives the same waves list that was just written to the plan, so both
            // artifacts describe the same waves and wave numbers.
            var effort = PriceWaves(graph, waves, request);
            var effortPath = WavesArtifactPaths.UseCaseEffort(request.ProjectRoot);
            _fileSystem.WriteAllText(effortPath, System.Text.Json.JsonSerializer.Serialize(
            effort,
            EffortEstimateJsonOptions.Instance));

            return Result<WavePlanOutcome>.Success(
                new WavePlanOutcome
                {
                    OutputPath = outputPath,
                    Artifact = artifact,
                    EffortPath = effortPath,
                    Effort = effort
                });
        }
        catch (Exception ex)
        {
            // Anything thrown inside the try, including I/O failures from TechnicalReach or the
            // writers, becomes ASM0013 carrying the exception's message.
            _logger.LogError(ex, "Wave planning failed.");
            return Result<WavePlanOutcome>.Failure("ASM0013", "Wave planning failed: " + ex.Message);
        }
    }

    /// <summary>The units the catalog's technical groups reach. A missing or invalid catalog, or one
    /// without technical groups, yields an empty set.</summary>
    private IReadOnlySet<string> TechnicalReach(CurGraph graph, string projectRoot)
    {
        // Without a catalog file the reach is empty, so EstateClassifier sees no technically
        // reached units.
        var plannedPath = WavesArtifactPaths.Catalog(projectRoot);
        if (!_fileSystem.FileExists(plannedPath))
        {
            return new HashSet<string>();
        }

        IReadOnlyList<TechnicalGroupDraft> groups;
        try
        {
            // A null document or a null TechnicalGroups property both become an empty list.
            groups = WavesJson.Read<CatalogTechnicalGroups>(_fileSystem, plannedPath)?.TechnicalGroups
                     ?? Array.Empty<TechnicalGroupDraft>();
        }
        catch (System.Text.Json.JsonException ex)
        {
            // Only malformed JSON is downgraded to a warning here; other read errors propagate to
            // Plan's catch.
            _logger.LogWarning(
                ex,
                "Ignoring the technical groups in {Path}: it is not valid JSON.",
                plannedPath);
            return new HashSet<string>();
        }

        if (groups.Count == 0)
        {
            return new HashSet<string>();
        }

        // Only the first element of the anchor pipeline's result, the misses, is passed on to the
        // catalog builder.
        var misses = AnchorPipeline.Run(graph, new SourceText(_fileSystem, projectRoot)).Item1;
        return UseCaseCatalogBuilder.TechnicalReach(graph, misses, groups);
    }

    /// <summary>Prices the proposed waves: the use-case waves (<c>useCases</c>) and the pending waves
    /// (<c>pendingWaves</c>), each over the objects of its ranks. Status is <c>unsupported_dialect</c>
    /// when the source dialect is missing or not supported by the estimator (empty lists in the same
    /// shape).</summary>
    private UseCaseEffortArtifact PriceWaves(
        CurGraph graph,
        IEnumerable<PlannedWave> waves,
        WavePlanRequest request)
    {
        var generatedAt = request.GeneratedAtUtc.ToString(
            "yyyy-MM-ddTHH:mm:ss.ffffffZ",
            CultureInfo.InvariantCulture);

        // The pattern binds dialect only when SourceDialect has a value. A null or unsupported
        // dialect returns the same shape with empty lists and no SourceDialect or EffortModel.
        if (request.SourceDialect is not { } dialect
            || !EffortEstimator.Supports(dialect))
        {
            return new UseCaseEffortArtifact
            {
                SchemaVersion = 1,
                GeneratedAt = generatedAt,
                Status = "unsupported_dialect",
                UseCases = Array.Empty<UseCaseEffort>(),
                PendingWaves = Array.Empty<UseCaseEffort>()
            };
        }

        // This local function captures graph, dialect and _logger. It flattens every rank's
        // objects and looks each id up in graph.Units before estimating.
        UseCaseEffort Price(PlannedWave wave)
        {
            var computation = EffortEstimator.Estimate(
                wave.Ranks.SelectMany(rank => rank.Objects)
                    .Select(summary => graph.Units[summary.Id])
                    .ToList(),
                dialect,
                _logger);
            return new UseCaseEffort
            {
                Id = wave.Seed.Id,
                Name = wave.Seed.Name,
                WaveNumber = wave.WaveNumber,
                ObjectCount = wave.ObjectCount,
                Repetition = computation.Repetition,
                Summary = computation.Summary,
                TopIssues = computation.TopIssues,
                CalculatorRows = computation.CalculatorRows,
                TotalEstimatedHours = computation.TotalEstimatedHours
            };
        }

        return new UseCaseEffortArtifact
        {
            SchemaVersion = 1,
            GeneratedAt = generatedAt,
            Status = "ok",
            SourceDialect = System.Text.Json.JsonNamingPolicy.SnakeCaseLower.ConvertName(dialect.ToString()),
            EffortModel = EffortEstimator.Model.Name,
            UseCases = waves.Where(wave => wave.Seed.Kind == "useCase").Select(Price).ToList(),
            PendingWaves = waves.Where(wave => wave.Seed.Kind == "pending").Select(Price).ToList()
        };
    }

    /// <summary>
    /// Validates the request's ids and resolves them into planning seeds: the requested business use cases
    /// (or, with none, every deployable one of the estate — business-use-cases.json restricted to the
    /// deployable seeds) and the requested objects.
    /// </summary>
    private Result<IReadOnlyList<WaveSeedRequest>> ResolveSeeds(
        CurGraph graph,
        WavePlanRequest request)
    {
        var problems = new List<string>();

        // Duplicates are checked across both lists together with ordinal comparison, so an id
        // given once as a use case and once as an object is also reported. Problems are collected
        // rather than returned early, so one failure lists every bad id.
        foreach (var duplicate in request.UseCaseIds.Concat(request.ObjectIds)
                     .GroupBy(id => id, StringComparer.Ordinal)
                     .Where(group => group.Count() > 1))
        {
            problems.Add($"'{duplicate.Key}' is requested more than once");
        }

        var seeds = new List<WaveSeedRequest>();

        // Use cases and objects may be requested together; with neither, every deployable use case
        // is planned.
        if (request.UseCaseIds.Count > 0 || request.ObjectIds.Count == 0)
        {
            IReadOnlyList<BusinessUseCaseDraft> drafts;
            if (!BusinessUseCasesReader.Read(_fileSystem, request.ProjectRoot, graph)
                    .TryRead(out drafts!, out var readError))
            {
                // A read failure returns at once, and any duplicate problems already collected are
                // dropped.
                return Result<IReadOnlyList<WaveSeedRequest>>.Failure(readError);
            }

            var (deployable, undeployable) = BusinessUseCaseRater.Rate(graph, drafts);
            var draftById = drafts.ToDictionary(draft => draft.Id, StringComparer.Ordinal);

            // With no explicit use cases, every deployable one is planned.
            var requestedUseCaseIds = request.UseCaseIds.Count > 0
                ? request.UseCaseIds
                : deployable.Select(useCase => useCase.Id).ToList();

            // Distinct stops a duplicated id from producing two seeds; the duplicate itself was
            // already reported above.
            foreach (var useCaseId in requestedUseCaseIds.Distinct(StringComparer.Ordinal))
            {
                if (deployable.FirstOrDefault(useCase => useCase.Id == useCaseId) is { } rated)
                {
                    seeds.Add(new WaveSeedRequest(
                        new WaveSeed { Kind = "useCase", Id = useCaseId, Name = rated.Name },
                        BusinessUseCaseRater.SeedsOf(draftById[useCaseId]),
                        BusinessUseCaseRater.Grow(graph, draftById[useCaseId]).Item1));
                }
                else if (undeployable.FirstOrDefault(useCase => useCase.Id == useCaseId)
                         is { } hollow)
                {
                    problems.Add($"use case '{useCaseId}': {hollow.Reason}");
                }
                else
                {
                    problems.Add($"'{useCaseId}' is not a business use case id in business-use-cases.json");
                }
            }

            // This can only be true on the default path, when nothing was requested and no use
            // case rated as deployable.
            if (requestedUseCaseIds.Count == 0)
            {
                problems.Add("there are no deployable business use cases to plan");
            }
        }

        foreach (var objectId in request.ObjectIds.Distinct(StringComparer.Ordinal))
        {
            if (!graph.TryGetUnit(objectId, out var unit))
            {
                problems.Add($"'{objectId}' is not a code unit id");
                continue;
            }

            // An object whose slice from itself alone is empty cannot form a wave and is reported
            // instead of seeded.
            if (WaveSliceBuilder.Build(graph, [objectId]).IsEmpty)
            {
                problems.Add($"object '{objectId}' has nothing deployable");
                continue;
            }

            seeds.Add(new WaveSeedRequest(
                new WaveSeed { Kind = "object", Id = objectId, Name = WaveUnitFacts.DisplayName(unit) },
                [objectId],
                null));
        }

        // Any single problem discards all resolved seeds and reports every problem joined with
        // semicolons under ASM0051.
        return problems.Count > 0
            ? Result<IReadOnlyList<WaveSeedRequest>>.Failure(
                "ASM0051",
                string.Join("; ", problems))
            : Result<IReadOnlyList<WaveSeedRequest>>.Success(seeds);
    }

    /// <summary>
    /// Reads only the TechnicalGroups property of the catalog, whatever else the file holds.
    /// </summary>
    private sealed record CatalogTechnicalGroups
    {
        public IReadOnlyList<TechnicalGroupDraft>? TechnicalGroups { get; init; }
    }
}
