namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;

using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.Assessment.Models.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

/// <summary>
/// See <see cref="IWaveCoverageService"/>. Reads the dependency analysis, the workload and the
/// wave draft, measures how much of the business the waves deliver, and persists the composition
/// artifact.
/// </summary>
public sealed class WaveCoverageService : IWaveCoverageService
{
    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<WaveCoverageService> _logger;

    /// <summary>Initializes the service with its collaborators.</summary>
    /// <param name="registryProvider">Supplies the CodeUnit registry.</param>
    /// <param name="fileSystem">File I/O abstraction.</param>
    /// <param name="logger">Logger.</param>
    /// <exception cref="ArgumentNullException">An argument is null.</exception>
    public WaveCoverageService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<WaveCoverageService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <summary>Measures the draft's coverage of the business and persists the artifact.</summary>
    /// <param name="request">The request.</param>
    /// <returns>
    /// The outcome carrying the persisted artifact, or a failure when the analysis or the draft
    /// cannot be loaded.
    /// </returns>
    public Result<WaveCoverageOutcome> Measure(WaveCoverageRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        try
        {
            // This uses the same Load as Cluster. A failure to load the graph or the draft is
            // returned without writing an artifact.
            var loaded = Load(request.ProjectRoot, request.UseCasesPath);
            if (!loaded.TryRead(out var run, out var loadError))
            {
                return Result<WaveCoverageOutcome>.Failure(loadError);
            }

            var (workload, draft) = run;
            // Workload is always sized. Draft is null when no draft exists, so the artifact still
            // records the workload without a coverage measurement.
            var artifact = new WaveCoverageArtifact
            {
                SchemaVersion = 1,
                GeneratedAt = Timestamp(request.GeneratedAtUtc),
                Workload = WaveCoverageCalculator.Size(workload),
                Draft = draft is null ? null : WaveCoverageCalculator.Measure(workload, draft),
            };
            // The artifact is written only after the calculation has fully succeeded. An exception
            // in the calculation leaves no coverage file from this call.
            var path = WavesArtifactPaths.Coverage(request.ProjectRoot);
            WavesJson.Write(_fileSystem, path, artifact);
            _logger.LogInformation(
                "Measured {Roots} roots over {Objects} objects into {Path}.",
                artifact.Workload.Roots, artifact.Workload.Objects, path);

            return Result<WaveCoverageOutcome>.Success(new WaveCoverageOutcome
            {
                OutputPath = path,
                Artifact = artifact,
            });
        }
        catch (Exception ex)
        {
            // Every exception is reported with the same ASM0013 code as the other wave services;
            // the exception message is appended.
            _logger.LogError(ex, "Waves coverage failed.");
            return Result<WaveCoverageOutcome>.Failure(
                "ASM0013",
                "Waves coverage failed: " + ex.Message);
        }
    }

    /// <summary>Packs the migrable roots into executable bins and persists the artifact.</summary>
    /// <remarks>
    /// The wave draft is not required; when one exists it is passed to the builder as well.
    /// </remarks>
    /// <param name="request">The request.</param>
    /// <returns>The outcome, or a failure when the limits are out of range or the analysis cannot be loaded.</returns>
    public Result<WaveClusterOutcome> Cluster(WaveClusterRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Both bounds are inclusive. For example, MaxRoots 2050 and MaxCases 100 pass, while 2051
        // or 0 fail. They are checked before the try block, so bad limits fail with ASM0053
        // without touching disk.
        var captureCap = 2050;
        var renderCap = 100;
        // The check only looks at the numeric ranges. ProjectRoot and UseCasesPath are validated
        // later, by the loaders.
        if (request.MaxRoots < 1 || request.MaxRoots > captureCap
            || request.MaxCases < 1 || request.MaxCases > renderCap)
        {
            return Result<WaveClusterOutcome>.Failure(
                "ASM0053",
                $"--max-roots must be between 1 and {captureCap}, and --max-cases between 1 and {renderCap}.");
        }

        try
        {
            var loaded = Load(request.ProjectRoot, request.UseCasesPath);
            if (!loaded.TryRead(out var run, out var loadError))
            {
                return Result<WaveClusterOutcome>.Failure(loadError);
            }

            var (workload, draft) = run;
            // The draft may be null here, so the builder packs bins from the workload alone.
            var result = WaveClusterBuilder.Build(workload, draft, request.MaxRoots, request.MaxCases);
            var artifact = new WaveClustersArtifact
            {
                SchemaVersion = 1,
                GeneratedAt = Timestamp(request.GeneratedAtUtc),
                Summary = result.Summary,
                Bins = result.Bins,
                Plumbing = result.Plumbing,
                DataOnly = result.DataOnly,
            };
            var path = WavesArtifactPaths.Clusters(request.ProjectRoot);
            WavesJson.Write(_fileSystem, path, artifact);
            _logger.LogInformation(
                "Packed {Binned} roots into {Bins} bins in {Path}.",
                result.Summary.Binned, result.Summary.BinCount, path);

            return Result<WaveClusterOutcome>.Success(new WaveClusterOutcome
            {
                OutputPath = path,
                Artifact = artifact,
            });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Waves clustering failed.");
            return Result<WaveClusterOutcome>.Failure(
                "ASM0013",
                "Waves clustering failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Reads the dependency analysis and the workload from disk, and the wave draft when one
    /// exists.
    /// </summary>
    private Result<(WaveWorkload Workload, WaveDraft? Draft)> Load(string projectRoot, string? useCasesPath)
    {
        var graphLoad = _loader.Load(projectRoot);
        if (!graphLoad.TryRead(out var graph, out var graphError))
        {
            return Result<(WaveWorkload, WaveDraft?)>.Failure(graphError);
        }

        // An absent draft is not a failure and gives null Data. A draft that exists but cannot be
        // read fails the whole operation.
        var draftLoad = WaveDraftFile.Read(_fileSystem, projectRoot, useCasesPath);
        if (!draftLoad.Ok)
        {
            return Result<(WaveWorkload, WaveDraft?)>.Failure(draftLoad.Error);
        }

        // The workload is analyzed only after both reads have succeeded, so a bad draft file skips
        // the analysis.
        return Result<(WaveWorkload, WaveDraft?)>.Success((WaveWorkload.Analyze(graph), draftLoad.Data));
    }

    /// <summary>The artifact's <c>GeneratedAt</c>, with microsecond precision.</summary>
    private static string Timestamp(DateTime utc) => utc.ToString(
        "yyyy-MM-ddTHH:mm:ss.ffffffZ",
        System.Globalization.CultureInfo.InvariantCulture);
}
