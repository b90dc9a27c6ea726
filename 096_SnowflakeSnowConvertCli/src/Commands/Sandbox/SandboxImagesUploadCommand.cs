/*
 * Uploads an existing image into a Snowflake image repository. The settings are packed into a
 * SandboxImageUploadRequest and passed, with the resolved credentials and connection, to the image
 * service. The outcome is reported in JSON or console form. Unlike the build command, it has no
 * recipe step and prints no follow-up hint.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

public sealed class SandboxImagesUploadCommand : SandboxInstanceCommandBase<SandboxImagesUploadSettings>
{
    private readonly ISandboxImageService _images;

    public SandboxImagesUploadCommand(CommandDependencies dependencies, ISandboxImageService images)
        : base(dependencies)
    {
        _images = images;
    }

    protected override string CommandName => "SandboxImagesUpload";

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SandboxImagesUploadSettings settings,
        CancellationToken cancellationToken)
    {
        var resolved = ResolvedSnowflakeCredentials;
        if (resolved is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // A missing image is sent as an empty string, which leaves any check on it to the service.
        // Path, As, database, schema and repository pass through as given.
        var request = new SandboxImageUploadRequest(
            settings.Image ?? string.Empty,
            settings.Path,
            settings.As,
            settings.Database,
            settings.Schema,
            settings.Repository);

        var outcome = await _images.UploadAsync(resolved, settings.Connection, request, cancellationToken);
        // On failure the service's error is returned directly and nothing is printed.
        if (!outcome.TryRead(out var value, out var error))
        {
            return Result.Failure(error);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(value);
        }
        else
        {
            WriteFields("Sandbox image uploaded",
                ("Repository", value.Repository),
                ("Image", value.SnowflakeImage),
                ("Registry", value.Destination));
        }

        return Result.Success();
    }
}
