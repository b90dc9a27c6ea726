/*
 * Turns a hand-written catalog draft into the business use case catalog and its bridge file. It
 * loads the code unit graph and reads the draft JSON. It then re-runs the anchor scan so the draft
 * is validated against the current source. The catalog is built only once the draft passes, and
 * the built bridge is then checked against the graph's unit ids. Draft problems fail with ASM0055
 * and a capped list of messages, while other exceptions are logged and fail with ASM0013.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Assessment.Services.Waves.Discovery;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.UseCases;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services;

public sealed class UseCaseCatalogService : IUseCaseCatalogService
{
    // Enough to act on in one run without flooding it.
    private const int ReportedProblems = 30;

    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;
    private readonly ILogger<UseCaseCatalogService> _logger;

    public UseCaseCatalogService(
        ICodeUnitRegistryProvider registryProvider,
        IFileSystemService fileSystem,
        ILogger<UseCaseCatalogService> logger)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);
        ArgumentNullException.ThrowIfNull(logger);
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
        _logger = logger;
    }

    public Result<UseCaseCatalogOutcome> Build(UseCaseCatalogRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);

        try
        {
            if (!_loader.Load(request.ProjectRoot).TryRead(out var graph, out var loadError))
            {
                return Result<UseCaseCatalogOutcome>.Failure(loadError);
            }

            var draftPath = WavesArtifactPaths.CatalogDraft(request.ProjectRoot);
            // A missing draft fails as ASM0055 through Invalid rather than through the catch
            // below.
            if (!_fileSystem.FileExists(draftPath))
            {
                return Invalid(
                    $"{draftPath} does not exist. The business-use-cases skill writes it from 'scai assessment waves anchors'.");
            }

            UseCaseCatalogDraftFile draft;
            try
            {
                draft = WavesJson.Read<UseCaseCatalogDraftFile>(_fileSystem, draftPath);
            }
            catch (JsonException ex)
            {
                // Only malformed JSON is caught here; other read errors fall through to the outer
                // catch and report ASM0013.
                return Invalid($"{draftPath} is not valid JSON: {ex.Message}");
            }

            // The warehouse target type from the pipeline is discarded; only the scan is needed to
            // validate and build.
            var (scan, _) = AnchorPipeline.Run(graph, new SourceText(_fileSystem, request.ProjectRoot));
            var problems = UseCaseCatalogBuilder.Validate(draft, scan).ToList();

            UseCaseCatalog? built = null;
            // Building is skipped while the draft has problems, so the contract check only runs on
            // a catalog built from a draft that passed validation.
            if (problems.Count == 0)
            {
                var generatedAt = request.GeneratedAtUtc.ToString(
                    "yyyy-MM-ddTHH:mm:ss.ffffffZ",
                    CultureInfo.InvariantCulture);
                built = UseCaseCatalogBuilder.Build(graph, scan, draft, generatedAt);
                // Unit ids go into an ordinal set, so bridge ids must match the graph's keys
                // exactly, including case.
                problems.AddRange(BusinessUseCaseContract.Validate(
                    built.Bridge,
                    new HashSet<string>(graph.Units.Keys, StringComparer.Ordinal)));
            }

            if (problems.Count > 0)
            {
                // At most 30 messages are joined; with 45 problems the first 30 appear, followed
                // by "; and 15 more".
                var shown = problems.Take(ReportedProblems).ToList();
                var elided = problems.Count > shown.Count
                    ? $"; and {problems.Count - shown.Count} more"
                    : string.Empty;
                return Invalid($"{draftPath}: " + string.Join("; ", shown) + elided);
            }

            var catalogPath = WavesArtifactPaths.Catalog(request.ProjectRoot);
            var businessPath = WavesArtifactPaths.BusinessUseCases(request.ProjectRoot);
            // built is non-null here because reaching this point means problems stayed empty,
            // which only happens after the block above assigned it.
            WavesJson.Write(_fileSystem, catalogPath, built!.Catalog);
            WavesJson.Write(_fileSystem, businessPath, built.Bridge);
            _logger.LogInformation(
                "Wrote {Count} business use cases to {Path}.",
                built.Catalog.Summary.UseCases,
                catalogPath);

            return Result<UseCaseCatalogOutcome>.Success(
                new UseCaseCatalogOutcome
                {
                    CatalogPath = catalogPath,
                    BusinessUseCasesPath = businessPath,
                    Artifact = built.Catalog,
                });
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Business use case catalog failed.");
            return Result<UseCaseCatalogOutcome>.Failure(
                "ASM0013",
                "Business use case catalog failed: " + ex.Message);
        }
    }

    /// <summary>
    /// Every draft problem shares the ASM0055 code, keeping it apart from the ASM0013 used for
    /// unexpected exceptions.
    /// </summary>
    private static Result<UseCaseCatalogOutcome> Invalid(string message) =>
        Result<UseCaseCatalogOutcome>.Failure("ASM0055", message);
}
