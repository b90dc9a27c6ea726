/*
 * Runs a wave-planning analysis over a project's code unit registry and returns the path of the
 * JSON report it writes. Run validates the project root, loads a narrow set of registry fields,
 * and drops custom units and then out-of-scope units. It builds a dependency graph from what
 * remains, groups the nodes, partitions the groups into waves, assembles the report, writes it to
 * disk and syncs each unit's assignment back into the registry. Each stage runs only if the one
 * before it succeeded, and stage failures come back as Result failures rather than exceptions. The
 * instance holds only its four injected services and keeps no state between runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Waves;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.GraphBuilding;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Implementation of <see cref="IWavesAnalysisService"/> backed by the code unit registry.
/// </summary>
/// <remarks>
/// Pipeline:
/// 1. Load code units from the registry via <see cref="ICodeUnitRegistryProvider"/>.
/// 2. Drop non-deployable (custom) units and out-of-scope units.
/// 3. Aggregate ETL part units back into their declaring ETL package.
/// 4. Materialize dependency groups and build their DAG.
/// 5. Partition into size-bounded waves.
/// 6. Serialize to JSON under <c>assessment/&lt;file&gt;.json</c>.
/// 7. Persist wave assignments to the registry.
/// </remarks>
public sealed class WavesAnalysisService : IWavesAnalysisService
{
    /// <summary>Fields loaded from the registry. Deliberately narrow — no source code text.</summary>
    private static readonly IReadOnlyList<string> RegistryFields =
    [
        "id",
        "kind",
        "inScope",
        "isMissing",
        "source",
        "target",
        "dependencies.dependsOn",
        "parts",
        "planning.wave",
        "planning.waveRank",
    ];

    /// <summary>
    /// Used for three registry operations: the initialization check, the field-limited FindAll
    /// read, and the batched write-back of wave assignments.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<WavesAnalysisService> _logger;
    private readonly IRegistryGraphBuilder<CodeUnit> _registryGraphBuilder;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    public WavesAnalysisService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        IRegistryGraphBuilder<CodeUnit> registryGraphBuilder,
        ILogger<WavesAnalysisService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(registryGraphBuilder);
        ArgumentNullException.ThrowIfNull(logger);
        _registryProvider = registryProvider;
        _fileSystem = fileSystem;
        _registryGraphBuilder = registryGraphBuilder;
        _logger = logger;
    }

    /// <inheritdoc />
    public Result<string> Run(WavesAnalysisInput input)
    {
        // This guard sits outside the try block, so a null input throws to the caller instead of
        // becoming an ASM0013 failure.
        ArgumentNullException.ThrowIfNull(input);

        // Validation and load failures keep their own ASM0011 codes, while any exception thrown
        // later (assembly, serialization, file or registry I/O) is logged and turned into an
        // ASM0013 failure.
        try
        {
            var validation = ValidateInputs(input);
            if (!validation.Ok)
            {
                return Result<string>.Failure(validation.Error);
            }

            // On failure the out value is still an empty array, never null.
            var loadResult = LoadCodeUnits(input, out var registryUnits);
            if (!loadResult.Ok)
            {
                return Result<string>.Failure(loadResult.Error);
            }

            _logger.LogInformation("Loaded {Count} code units from registry.", registryUnits.Count);

            // Custom units are removed before the scope check, so removedNodeIds holds only
            // out-of-scope ids and edges pointing at custom units are not pruned here.
            var deployableUnits = ExcludeNonDeployableUnits(registryUnits);
            var (graphInputUnits, removedNodeIds) = ExcludeOutOfScopeUnits(deployableUnits);
            // ETL parts are rolled into their declaring package before graphing; this runs
            // after both filters above.
            var aggregatedUnits = EtlPartDependencyAggregator.Aggregate(graphInputUnits);
            // Keys and neighbour ids that name an out-of-scope unit are stripped from the built
            // graph, so grouping and partitioning never follow an edge into a unit that was
            // filtered out.
            var graph = WithoutEdgesInto(BuildGraph(aggregatedUnits), removedNodeIds);

            // Missing units are derived from the filtered units as they were before ETL
            // aggregation, checked against the graph's node map.
            var missingCodeUnits = MissingCodeUnitsBuilder.Build(graphInputUnits, graph.Nodes);

            var allGroups = DependencyGroups.FindAll(graph);
            var (dagByGroup, groupByNodeId) = DependencyGroups.BuildDag(graph, allGroups);

            // Computed before partitioning because its ids feed NonSeedNodes below; the same set
            // is used again after partitioning.
            var emptySchemas = EmptySchemasBuilder.Build(graphInputUnits);

            // The four option values here are also copied into the report metadata by
            // BuildMetadata, so the report records the settings the partitioner actually used.
            var partitionOptions = new WavePartitionerInput(
                Graph: graph,
                Nodes: graph.Nodes,
                Groups: allGroups,
                GroupDag: dagByGroup,
                NodeToGroup: groupByNodeId,
                PrioritizePatterns: input.Options.PrioritizePatterns,
                MinSize: input.Options.MinSize,
                MaxSize: input.Options.MaxSize,
                CategoryWavesEnabled: input.Options.CategoryWavesEnabled)
            {
                NonSeedNodes = emptySchemas.CodeUnits
                    .Select(static s => s.Id)
                    .ToHashSet(StringComparer.Ordinal),
            };

            var partitionResult = WavePartitioner.Partition(partitionOptions);
            if (!partitionResult.Ok)
            {
                return Result<string>.Failure(partitionResult.Error);
            }

            // The picked-node set is built as a union across all partitions and then has
            // empty-schema ids removed in place, before the assembler receives it.
            var pickedGroupObjectIds = PickedGroupObjectIds(partitionResult.Data);
            ExcludeEmptySchemasFromSeeds(pickedGroupObjectIds, emptySchemas);

            var assemblerInput = new WavesAssemblerInput(
                BuildMetadata(input),
                graph,
                missingCodeUnits,
                allGroups,
                groupByNodeId,
                partitionResult.Data.Partitions,
                pickedGroupObjectIds,
                emptySchemas);

            // The JSON file is written before the registry update, so it stays on disk even when
            // the later registry write makes Run return a failure.
            var result = WavesJsonAssembler.Assemble(assemblerInput);
            var outputPath = WriteOutputJson(input.ProjectRoot, result);

            // Only the filtered, pre-aggregation units are offered for write-back, and each is
            // matched by id against the report's objects.
            var registryUpdate = UpdateRegistryAssignments(input.ProjectRoot, graphInputUnits, result);
            if (!registryUpdate.Ok)
            {
                return Result<string>.Failure(registryUpdate.Error!);
            }

            return Result<string>.Success(outputPath);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Waves analysis failed.");
            return Result<string>.Failure(
                "ASM0013",
                $"Waves analysis failed: {ex.Message}");
        }
    }

    /// <summary>
    /// These keys match the planning entries in RegistryFields, so the values read and written use
    /// the same field paths.
    /// </summary>
    private const string PlanningWaveKey = "planning.wave";
    private const string PlanningWaveRankKey = "planning.waveRank";

    /// <summary>
    /// Creates the assessment directory if needed and returns the full path of the written file.
    /// </summary>
    private string WriteOutputJson(string projectRoot, WavesAnalysisResult result)
    {
        var assessmentDir = Path.Combine(projectRoot, "assessment");
        if (!_fileSystem.DirectoryExists(assessmentDir))
        {
            _fileSystem.CreateDirectory(assessmentDir);
        }

        // The timestamp comes from the current UTC clock, not input.GeneratedAtUtc, so the file
        // name and the report's generatedAt can differ. It has one-second resolution.
        var fileName = $"waves_analysis_{DateTime.UtcNow.ToString("yyyyMMdd_HHmmss", CultureInfo.InvariantCulture)}.json";
        var filePath = Path.Combine(assessmentDir, fileName);

        var json = JsonSerializer.Serialize(result, WavesJsonOptions.Instance);
        _fileSystem.WriteAllText(filePath, json);

        _logger.LogInformation(
            "Waves analysis written to {Path} ({Bytes} bytes).",
            filePath,
            json.Length);

        return filePath;
    }

    /// <summary>
    /// Persists each code unit's wave assignment to its registry entry's
    /// <c>planning.wave</c> / <c>planning.waveRank</c> fields, so the registry carries
    /// the grouping in project state and is reusable by every downstream command without
    /// re-running waves. Writes the registry with recomputed file checksums
    /// (<see cref="ChecksumMode.Recompute"/>).
    /// </summary>
    private Result UpdateRegistryAssignments(
        string projectRoot,
        IReadOnlyList<CodeUnit> codeUnits,
        WavesAnalysisResult result)
    {
        // ToDictionary throws on a duplicate object id. Run's catch turns that into an ASM0013
        // failure.
        var assignments = result.Objects.ToDictionary(
            static o => o.Id,
            static o => (Wave: o.PartitionNumber, WaveRank: o.Rank),
            StringComparer.Ordinal);

        var updates = new List<(string Key, IDictionary<string, object> Fields)>();
        foreach (var codeUnit in codeUnits)
        {
            // Units with a blank id or no object in the report are skipped and keep whatever
            // planning values they already carry.
            if (string.IsNullOrWhiteSpace(codeUnit.Id) ||
                !assignments.TryGetValue(codeUnit.Id, out var assignment))
            {
                continue;
            }

            // Idempotent sync: units whose (wave, waveRank) already match are not rewritten.
            if (codeUnit.Planning?.Wave == assignment.Wave &&
                codeUnit.Planning?.WaveRank == assignment.WaveRank)
            {
                continue;
            }

            updates.Add((codeUnit.Id, new Dictionary<string, object>
            {
                [PlanningWaveKey] = assignment.Wave,
                [PlanningWaveRankKey] = assignment.WaveRank,
            }));
        }

        // When nothing changed, the registry is not written at all, so its checksums stay as they
        // were.
        if (updates.Count == 0)
        {
            _logger.LogInformation(
                "Registry already current: {WaveAssigned} wave assignment(s) unchanged, nothing written.",
                assignments.Count);
            return Result.Success();
        }

        var writeResult = _registryProvider.UpdateBatch(
            projectRoot,
            updates,
            new WriteOptions { ChecksumMode = ChecksumMode.Recompute });
        if (!writeResult.Ok)
        {
            // The error detail falls back from Details to Message to a fixed text, so the log and
            // the failure always carry a non-null string.
            var detail = writeResult.Error?.Details ?? writeResult.Error?.Message ?? "unknown error";
            _logger.LogError("Failed to update registry with wave assignments: {Error}", detail);
            return Result.Failure("ASM0013", $"Failed to persist wave assignments: {detail}");
        }

        // Data is assumed present once Ok is true. A partial write (for example 2 failed of 5)
        // still fails the whole run, after each failed id is logged.
        var failures = writeResult.Data!.Failed;
        if (failures.Count > 0)
        {
            foreach (var failure in failures)
            {
                _logger.LogError(
                    "Registry wave assignment failed for {Id}: {Message}",
                    failure.Id,
                    failure.Error?.Message ?? string.Empty);
            }

            return Result.Failure(
                "ASM0013",
                $"Failed to persist wave assignments for {failures.Count} of {updates.Count} code unit(s).");
        }

        _logger.LogInformation(
            "Registry updated: {CodeUnits} code units, {WaveAssigned} with wave assignment, {Written} changed and written.",
            codeUnits.Count,
            assignments.Count,
            updates.Count);
        return Result.Success();
    }

    /// <summary>
    /// Uses ordinal comparison, so ids differing only in case stay distinct, and a node picked in
    /// several partitions appears once.
    /// </summary>
    private static HashSet<string> PickedGroupObjectIds(WavePartitionerResult partitionResult)
    {
        var retained = new HashSet<string>(StringComparer.Ordinal);
        foreach (var partition in partitionResult.Partitions)
        {
            foreach (var nodeId in partition.PickedGroupNodes)
            {
                retained.Add(nodeId);
            }
        }

        return retained;
    }

    private void ExcludeEmptySchemasFromSeeds(
        HashSet<string> pickedGroupObjectIds,
        WavesEmptySchemas emptySchemas)
    {
        // With no empty schemas there is nothing to remove, and the warning is skipped.
        if (emptySchemas.TotalCount == 0)
        {
            return;
        }

        foreach (var schema in emptySchemas.CodeUnits)
        {
            pickedGroupObjectIds.Remove(schema.Id);
        }

        // The count is the full total, but at most ten canonical names are listed.
        _logger.LogWarning(
            "{Count} schema unit(s) are not targeted by any in-scope object and are not wave seeds: {Names}",
            emptySchemas.TotalCount,
            string.Join(", ", emptySchemas.CodeUnits.Take(10).Select(static s => s.CanonicalName)));
    }

    /// <summary>
    /// Checks run in order: blank root, missing directory, then uninitialized registry. The first
    /// failure is returned, and all of them use ASM0011.
    /// </summary>
    private Result ValidateInputs(WavesAnalysisInput input)
    {
        if (string.IsNullOrWhiteSpace(input.ProjectRoot))
        {
            return Result.Failure("ASM0011", "ProjectRoot must not be empty.");
        }

        if (!_fileSystem.DirectoryExists(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0011",
                $"Project root '{input.ProjectRoot}' does not exist.");
        }

        if (!_registryProvider.IsRegistryInitialized(input.ProjectRoot))
        {
            return Result.Failure(
                "ASM0011",
                $"Registry is not initialized under '{input.ProjectRoot}'.");
        }

        return Result.Success();
    }

    private IReadOnlyList<CodeUnit> ExcludeNonDeployableUnits(
        IReadOnlyList<CodeUnit> registryUnits)
    {
        // Only Kind Custom is removed; every other kind, including units flagged as missing, goes
        // on to the scope filter.
        var deployable = registryUnits.Where(static cu => cu.Kind != CodeUnitKind.Custom).ToList();

        var excluded = registryUnits.Count - deployable.Count;
        if (excluded > 0)
        {
            _logger.LogInformation(
                "Excluded {Count} custom (non-deployable) code unit(s) from wave planning; they are reporting assets, not deployable units.",
                excluded);
        }

        return deployable;
    }

    /// <summary>
    /// Returns the in-scope units plus the ids of removed units. An out-of-scope unit with a null
    /// or empty id is dropped but not recorded, so edges into it cannot be pruned by id.
    /// </summary>
    private (IReadOnlyList<CodeUnit> GraphInputUnits, IReadOnlySet<string> RemovedNodeIds) ExcludeOutOfScopeUnits(
        IReadOnlyList<CodeUnit> codeUnits)
    {
        var graphInputUnits = new List<CodeUnit>(codeUnits.Count);
        var removedNodeIds = new HashSet<string>(StringComparer.Ordinal);

        foreach (var unit in codeUnits)
        {
            if (!unit.IsOutOfScope())
            {
                graphInputUnits.Add(unit);
                continue;
            }

            if (!string.IsNullOrEmpty(unit.Id))
            {
                removedNodeIds.Add(unit.Id);
            }
        }

        if (graphInputUnits.Count < codeUnits.Count)
        {
            _logger.LogInformation(
                "Excluded {Count} out-of-scope code unit(s) from wave planning; {InScope} in-scope unit(s) remain.",
                codeUnits.Count - graphInputUnits.Count,
                graphInputUnits.Count);
        }

        return (graphInputUnits, removedNodeIds);
    }

    private DependencyCodeUnitsGraph<CodeUnit> BuildGraph(
        IReadOnlyList<CodeUnit> graphInputUnits)
    {
        // An empty input skips the graph builder and returns empty ordinal-keyed maps, so later
        // stages see an empty graph rather than null.
        if (graphInputUnits.Count == 0)
        {
            return new DependencyCodeUnitsGraph<CodeUnit>()
            {
                Forward = new Dictionary<string, IReadOnlySet<string>>(StringComparer.Ordinal),
                Reverse = new Dictionary<string, IReadOnlySet<string>>(StringComparer.Ordinal),
                Nodes = new Dictionary<string, CodeUnit>(StringComparer.Ordinal),
            };
        }

        return _registryGraphBuilder
            .FromRegistry(graphInputUnits)
            .Build();
    }

    /// <summary>
    /// For example, Forward {A:{B,X}, X:{A}} with X removed becomes {A:{B}}. The X entry and the A
    /// to X edge both disappear.
    /// </summary>
    private static DependencyCodeUnitsGraph<CodeUnit> WithoutEdgesInto(
        DependencyCodeUnitsGraph<CodeUnit> graph,
        IReadOnlySet<string> removedIds)
    {
        // With nothing removed, the original graph instance is returned unchanged.
        if (removedIds.Count == 0)
        {
            return graph;
        }

        IReadOnlyDictionary<string, IReadOnlySet<string>> Clean(
            IReadOnlyDictionary<string, IReadOnlySet<string>> adjacency) =>
            adjacency
                .Where(kv => !removedIds.Contains(kv.Key))
                .ToDictionary(
                    static kv => kv.Key,
                    kv => (IReadOnlySet<string>)kv.Value.Where(id => !removedIds.Contains(id)).ToHashSet(StringComparer.Ordinal),
                    StringComparer.Ordinal);

        // Nodes is the same dictionary as in the input graph. Only the Forward and Reverse
        // adjacency maps are rebuilt.
        return new DependencyCodeUnitsGraph<CodeUnit>
        {
            Forward = Clean(graph.Forward),
            Reverse = Clean(graph.Reverse),
            Nodes = graph.Nodes,
        };
    }

    private Result LoadCodeUnits(
        WavesAnalysisInput input,
        out IReadOnlyList<CodeUnit> codeUnits)
    {
        // The out parameter is assigned before the call so every return path leaves it non-null.
        codeUnits = Array.Empty<CodeUnit>();

        var result = _registryProvider.FindAll(
            input.ProjectRoot,
            new FindOptions { Fields = RegistryFields });

        if (!result.Ok)
        {
            return Result.Failure(
                "ASM0011",
                $"Failed to load code unit registry: {result.Error?.Message ?? "unknown error"}");
        }

        // A successful read with null Data yields the empty array.
        codeUnits = result.Data ?? codeUnits;
        return Result.Success();
    }

    private static WavesMetadata BuildMetadata(WavesAnalysisInput input)
    {
        return new WavesMetadata
        {
            GeneratedAt = input.GeneratedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture),
            Tool = new WavesToolInfo
            {
                Version = GetAssemblyVersion(),
                Subcommand = "assessment waves",
            },
            Parameters = new WavesParametersInfo
            {
                MinSize = input.Options.MinSize,
                MaxSize = input.Options.MaxSize,
                PrioritizePatterns = input.Options.PrioritizePatterns,
                CategoryWavesEnabled = input.Options.CategoryWavesEnabled,
            },
        };
    }

    private static string GetAssemblyVersion()
    {
        // An assembly without a version falls back to "0.0.0".
        return typeof(WavesAnalysisService).Assembly.GetName().Version?.ToString() ?? "0.0.0";
    }
}
