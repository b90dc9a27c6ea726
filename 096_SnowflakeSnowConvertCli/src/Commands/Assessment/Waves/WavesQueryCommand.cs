/*
 * Answers graph queries. It parses the --op name, checks the project root, copies the filters into
 * a WavesQueryRequest and hands the query service's response to WavesJsonOutput unchanged. The
 * answer is always JSON, either stored in the envelope or written to stdout, and never a formatted
 * console report.
 */
using Spectre.Console.Cli;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.Waves;

/// <summary>
/// Implements <c>scai assessment waves query</c>: asks the graph a question and
/// prints the answer as JSON for an agent to read.
/// </summary>
public sealed class WavesQueryCommand : AssessmentCommandBase<WavesQuerySettings>
{
    private readonly IWavesQueryService _service;

    /// <inheritdoc />
    protected override string CommandName => "query";

    /// <inheritdoc />
    protected override bool RequiresProject => true;

    /// <inheritdoc />
    protected override SnowflakeResolutionPolicy SnowflakePolicy =>
        SnowflakeResolutionPolicy.MetadataPreferred;

    /// <inheritdoc />
    protected override bool SupportsOfflineMode => true;

    /// <inheritdoc />
    protected override bool HandleOfflineMode() => true;

    /// <summary>
    /// Creates the command with its resolved dependencies and query service.
    /// </summary>
    public WavesQueryCommand(CommandDependencies dependencies, IWavesQueryService service)
        : base(dependencies)
    {
        _service = service ?? throw new ArgumentNullException(nameof(service));
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        WavesQuerySettings settings,
        CancellationToken cancellationToken)
    {
        // The operation is checked before the project root, so an unknown name fails with ASM0048,
        // listing the accepted names, even when no project is set.
        if (!WavesQueryOperations.TryParse(settings.Operation, out var operation))
        {
            return Task.FromResult(Result.Failure(
                "ASM0048",
                $"Unknown operation '{settings.Operation}'. Use one of: {string.Join(", ", WavesQueryOperations.Names)}."));
        }

        if (!WavesCommandRoot.Require(ProjectRoot).TryRead(out var projectRoot, out var error)) return Task.FromResult(Result.Failure(error));

        // Tier is trimmed and lower-cased, so " View " becomes "view". Blank IdsFile and Schema
        // become null, while Name is passed as given. Limit, Offset and MaxDownstream go through
        // without checks here.
        var request = new WavesQueryRequest
        {
            ProjectRoot = projectRoot,
            Operation = operation,
            Ids = settings.Ids,
            IdsFile = string.IsNullOrWhiteSpace(settings.IdsFile) ? null : settings.IdsFile,
            Name = settings.Name,
            Tier = settings.Tier?.Trim().ToLowerInvariant(),
            Schema = string.IsNullOrWhiteSpace(settings.Schema) ? null : settings.Schema,
            MaxDownstream = settings.MaxDownstream,
            Limit = settings.Limit,
            Offset = settings.Offset,
        };
        if (!_service.Query(request).TryRead(out var response, out var failure)) return Task.FromResult(Result.Failure(failure));

        // With the envelope inactive, WriteOrSet prints the response as plain JSON on stdout
        // instead.
        WavesJsonOutput.WriteOrSet(JsonEnvelope, response);
        return Task.FromResult(Result.Success());
    }
}
