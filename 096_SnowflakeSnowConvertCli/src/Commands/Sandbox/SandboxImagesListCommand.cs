/*
 * Lists the image tags in a Snowflake repository chosen by the database, schema and repository
 * settings, once the base command has resolved Snowflake credentials. Service failures are
 * returned unchanged. Success is reported as a JSON object or as a single console field.
 */
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

public sealed class SandboxImagesListCommand : SandboxInstanceCommandBase<SandboxImagesListSettings>
{
    private readonly ISandboxImageService _images;

    public SandboxImagesListCommand(CommandDependencies dependencies, ISandboxImageService images)
        : base(dependencies)
    {
        _images = images;
    }

    protected override string CommandName => "SandboxImagesList";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SandboxImagesListSettings settings,
        CancellationToken cancellationToken)
    {
        var resolved = ResolvedSnowflakeCredentials;
        if (resolved is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        var outcome = await _images.ListAsync(
            resolved, settings.Database, settings.Schema, settings.Repository, cancellationToken);
        // The error from the service is passed through as the command's failure without being
        // rewrapped.
        if (!outcome.TryRead(out var tags, out var error))
        {
            return Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            // Wrapping the list in an anonymous object gives the JSON result a named Tags member
            // instead of a bare array.
            JsonEnvelope.SetResult(new { Tags = tags });
        }
        else
        {
            // An empty list prints "(none)"; otherwise the tags are comma-joined, so ["a","b"]
            // prints "a, b".
            WriteFields("Sandbox images", ("Tags", tags.Count == 0 ? "(none)" : string.Join(", ", tags)));
        }

        return Result.Success();
    }
}
