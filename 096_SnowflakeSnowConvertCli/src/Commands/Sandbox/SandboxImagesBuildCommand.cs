/*
 * Builds a sandbox image from a recipe and uploads it to a Snowflake image repository through the
 * image service, then reports where it landed. The generic base holds the whole flow, so any
 * settings type derived from SandboxImagesRecipeSettings can reuse it. The sealed command only
 * binds the concrete settings type and command name. Credentials resolved by the base class must
 * exist before the service is called, and the result goes either to the JSON envelope or to
 * console fields, never both.
 */
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

public abstract class SandboxImagesBuildCommandBase<TSettings> : SandboxInstanceCommandBase<TSettings>
    where TSettings : SandboxImagesRecipeSettings
{
    private readonly ISandboxImageService _images;

    protected SandboxImagesBuildCommandBase(CommandDependencies dependencies, ISandboxImageService images)
        : base(dependencies)
    {
        _images = images;
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        TSettings settings,
        CancellationToken cancellationToken)
    {
        var resolved = ResolvedSnowflakeCredentials;
        // Without resolved Snowflake credentials the command ends as an invalid invocation before
        // the image service is touched.
        if (resolved is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // Build the image and upload it in one step.
        var outcome = await _images.BuildAsync(
            resolved, settings.Connection, settings.Recipe ?? string.Empty, settings.As,
            settings.Database, settings.Schema, settings.Repository, cancellationToken);
        // A missing recipe is passed to the service as an empty string rather than null. Any
        // service failure is returned as-is, so its error reaches the user unchanged.
        if (!outcome.TryRead(out var value, out var error))
        {
            return Result.Failure(error);
        }

        // In JSON mode the whole result object becomes the envelope result and nothing else is
        // printed, so machine output carries no prose.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(value);
        }
        else
        {
            WriteFields("Sandbox image built and uploaded",
                ("Repository", value.Repository),
                ("Image", value.SnowflakeImage),
                ("Registry", value.Destination));
            // The hint is printed only in console mode, because building does not start a service.
            Console.MarkupLine(ConsoleFormatters.Dim(
                "The image is in the account repository. It did not start a service. Use 'scai sandbox instance start --image' to start one."));
        }

        return Result.Success();
    }
}

public sealed class SandboxImagesBuildCommand : SandboxImagesBuildCommandBase<SandboxImagesBuildSettings>
{
    public SandboxImagesBuildCommand(CommandDependencies dependencies, ISandboxImageService images)
        : base(dependencies, images) { }

    protected override string CommandName => "SandboxImagesBuild";
}
