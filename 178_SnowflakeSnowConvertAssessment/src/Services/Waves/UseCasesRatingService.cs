/*
 * Loads the dependency graph for a project root, reads that run's business use case drafts against
 * the graph, rates them and writes a versioned JSON artifact. The graph must load first because
 * the draft reader takes it as input. A failed load at either step returns that step's failure
 * unchanged and writes nothing. Any thrown exception is logged and becomes an ASM0013 failure
 * instead of propagating.
 */
namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using System;
using System.IO;

using Microsoft.Extensions.Logging;

using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

/// <summary>
/// Rates the business use cases read for the run against the dependency graph and persists
/// the rated list. See <see cref="BusinessUseCaseRater"/>.
/// </summary>
public sealed class UseCasesRatingService : IUseCasesRatingService
{
    /// <summary>At least one business use case was rated.</summary>
    public const string StatusOk = "ok";

    /// <summary>No business use case was rated.</summary>
    public const string StatusNoUseCases = "noUseCases";

    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<UseCasesRatingService> _logger;

    /// <summary>Initializes the service.</summary>
    /// <param name="registryProvider">Supplies the CodeUnit registry, which carries every statement.</param>
    /// <param name="fileSystem">File I/O abstraction.</param>
    /// <param name="logger">Logger.</param>
    /// <exception cref="ArgumentNullException">An argument is null.</exception>
    public UseCasesRatingService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<UseCasesRatingService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        // The loader shares the injected file system instance, so graph reads and the artifact
        // write go through one abstraction.
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <summary>Rates the run's business use cases and persists the artifact.</summary>
    public Result<UseCasesRatingOutcome> Rate(UseCasesRatingRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        try
        {
            var graphLoad = _loader.Load(request.ProjectRoot);
            if (!graphLoad.TryRead(out var graph, out var graphError))
            {
                return Result<UseCasesRatingOutcome>.Failure(graphError);
            }

            var draftLoad = BusinessUseCasesReader.Read(_fileSystem, request.ProjectRoot, graph);
            if (!draftLoad.TryRead(out var drafts, out var draftError))
            {
                return Result<UseCasesRatingOutcome>.Failure(draftError);
            }

            // Rating splits the drafts into rated and undeployable lists, which feed both the
            // summary counts and the artifact's two lists.
            var (rated, undeployable) = BusinessUseCaseRater.Rate(graph, drafts, true);

            // Status is "ok" only when at least one draft was rated; for example, 4 drafts with 0
            // rated give "noUseCases" while Identified still reports 4. The timestamp keeps six
            // fractional digits and a literal Z, with no time-zone conversion, so the request's
            // value must already be UTC; the invariant culture keeps the output the same on any
            // machine locale.
            var artifact = new UseCasesArtifact
            {
                SchemaVersion = 1,
                GeneratedAt = request.GeneratedAtUtc.ToString(
                    "yyyy-MM-ddTHH:mm:ss.ffffffZ",
                    System.Globalization.CultureInfo.InvariantCulture),
                Status = rated.Count > 0 ? StatusOk : StatusNoUseCases,
                Summary = new UseCasesSummary
                {
                    Identified = drafts.Count,
                    Rated = rated.Count,
                    Undeployable = undeployable.Count,
                },
                UseCases = rated,
                Undeployable = undeployable,
            };
            var path = WavesArtifactPaths.UseCases(request.ProjectRoot);
            // The artifact is written before success is returned, so a write exception lands in
            // the catch and no outcome is produced.
            WavesJson.Write(_fileSystem, path, artifact);
            _logger.LogInformation("Rated {Rated} business use case(s) into {Path}.", rated.Count, path);

            return Result<UseCasesRatingOutcome>.Success(new UseCasesRatingOutcome
            {
                OutputPath = path,
                Artifact = artifact,
            });
        }
        catch (Exception ex)
        {
            // Both exceptions from the loader or reader and write errors end here.
            _logger.LogError(ex, "Business use case rating failed.");
            return Result<UseCasesRatingOutcome>.Failure(
                "ASM0013",
                "Business use case rating failed: " + ex.Message);
        }
    }
}
