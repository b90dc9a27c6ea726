/*
 * Proposes use case candidates for a project. It checks the request's numeric bounds, loads the
 * code unit graph, and lets the candidate finder pick and summarize candidates. The result is
 * written with a timestamp as a versioned JSON artifact. Bad bounds fail with ASM0052 before
 * anything is loaded, a graph load failure is passed through, and any exception is logged and
 * reported as ASM0013.
 */
using System.Globalization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services;

public sealed class UseCaseCandidatesService : IUseCaseCandidatesService
{
    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<UseCaseCandidatesService> _logger;

    public UseCaseCandidatesService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<UseCaseCandidatesService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public Result<UseCaseCandidatesOutcome> Propose(UseCaseCandidatesRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Checked before the graph is loaded, so a bad request costs no I/O: a limit of 0 or 501
        // is rejected while 1 and 500 pass, and a max downstream of 0 is allowed.
        if (request.MaxDownstream < 0 || request.Limit is < 1 or > 500)
        {
            return Result<UseCaseCandidatesOutcome>.Failure(
                "ASM0052",
                "--max-downstream must not be negative and --limit must be between 1 and 500.");
        }

        try
        {
            if (!_loader.Load(request.ProjectRoot).TryRead(out var graph, out var loadError))
            {
                return Result<UseCaseCandidatesOutcome>.Failure(loadError);
            }

            // The finder returns its own summary alongside the candidates, and the log line below
            // reports that summary's Returned and Considered counts rather than the list length.
            var (candidates, summary) = UseCaseCandidateFinder.Find(graph, request.MaxDownstream, request.Limit);
            var artifact = new UseCaseCandidatesArtifact
            {
                SchemaVersion = 1,
                GeneratedAt =
                    request.GeneratedAtUtc.ToString("yyyy-MM-ddTHH:mm:ss.ffffffZ", CultureInfo.InvariantCulture),
                Summary = summary,
                Candidates = candidates,
            };

            // The artifact is written before success is returned, so an exception from the write
            // surfaces as the ASM0013 failure.
            var outputPath = WavesArtifactPaths.Candidates(request.ProjectRoot);
            WavesJson.Write(_fileSystem, outputPath, artifact);
            _logger.LogInformation(
                "Wrote {Returned} of {Considered} use-case candidates to {Path}.",
                summary.Returned,
                summary.Considered,
                outputPath);

            return Result<UseCaseCandidatesOutcome>.Success(
                new UseCaseCandidatesOutcome { OutputPath = outputPath, Artifact = artifact });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Use-case candidate discovery failed.");
            return Result<UseCaseCandidatesOutcome>.Failure(
                "ASM0013",
                "Use-case candidate discovery failed: " + ex.Message);
        }
    }
}
