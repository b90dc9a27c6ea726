/*
 * Runs the business use case anchor scan for a project. It loads the code unit graph from the
 * project root, scans unit source for anchors, and groups them into fact sheets. It also counts
 * deployable units and writes everything as a versioned JSON artifact. A graph load failure is
 * returned as is, and any exception along the way is logged and turned into an ASM0013 failure
 * instead of escaping.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services;

public sealed class UseCaseAnchorsService : IUseCaseAnchorsService
{
    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<UseCaseAnchorsService> _logger;

    public UseCaseAnchorsService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<UseCaseAnchorsService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        // The loader is built here from the registry provider, so the provider itself is not kept
        // as a field.
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public Result<UseCaseAnchorsOutcome> Scan(UseCaseAnchorsRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            // Load and TryRead hand back either the graph or an error; on failure the error goes
            // straight to the caller and nothing is written.
            if (!_loader.Load(request.ProjectRoot).TryRead(out var graph, out var loadError))
            {
                return Result<UseCaseAnchorsOutcome>.Failure(loadError);
            }

            // One SourceText is shared by the pipeline and the header lookup below, so both read
            // from the same project root.
            var source = new SourceText(_fileSystem, request.ProjectRoot);
            var (scan, warehouseTargetType) = AnchorPipeline.Run(graph, source);
            // The lookup yields a unit's header only when the id resolves to a unit and its text
            // can be read; an unknown id or unreadable source gives an empty collection rather
            // than failing the build.
            var facts = AnchorFactSheets.Build(
                graph,
                scan.Anchors,
                id => graph.TryGetUnit(id, out var unit)
                    && source.Read(unit) is { } text
                    ? SourceText.Header(text)
                    : []);
            var deployable = UseCaseMembership.Deployable(graph, graph.Units.Keys);

            // The timestamp has a literal T and Z and six fractional digits, and is formatted
            // under the invariant culture so its separators don't follow the machine's locale; no
            // time zone conversion happens here.
            var artifact = new UseCaseAnchorsArtifact
            {
                SchemaVersion = 1,
                GeneratedAt =
                    request.GeneratedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture),
                Summary = new UseCaseAnchorsSummary
                {
                    Scan = scan.Counts,
                    Groups = facts.Groups.Count,
                    DeployableObjects = deployable.Count,
                    ReachedObjects = facts.Reached.Count,
                    FoundationObjects = facts.Foundation.Count,
                    WarehouseTargetType = warehouseTargetType,
                },
                Groups = facts.Groups,
                Anchors = scan.Anchors,
            };

            var outputPath = WavesArtifactPaths.Anchors(request.ProjectRoot);
            WavesJson.Write(_fileSystem, outputPath, artifact);
            _logger.LogInformation(
                "Wrote {Anchors} anchors in {Groups} groups to {Path}.",
                scan.Counts.Anchors,
                facts.Groups.Count,
                outputPath);

            return Result<UseCaseAnchorsOutcome>.Success(
                new UseCaseAnchorsOutcome { OutputPath = outputPath, Artifact = artifact });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Business use case anchor scan failed.");
            return Result<UseCaseAnchorsOutcome>.Failure(
                "ASM0013",
                "Business use case anchor scan failed: " + ex.Message);
        }
    }
}
