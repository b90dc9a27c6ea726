using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Infrastructure.Hosting;

/// <summary>
/// Applies --profile connection values to the settings object. Mirrors ProfileArgsExpander
/// for the command scope. No-op when profileName is blank. Fails if an explicit connection
/// value is also supplied — ambiguity is not resolved silently.
/// </summary>
internal static class ProfileConnectionApplicator
{
    public static Result Apply(
        CommandSettings settings,
        string? profileName,
        string? projectRoot,
        IProfileService profiles)
    {
        if (string.IsNullOrWhiteSpace(profileName))
        {
            return Result.Success();
        }

        // Skip if the parse-phase expander already injected connection flags.
        if (ProfileArgsExpander.InjectedConnectionFlags.Count > 0)
        {
            return Result.Success();
        }

        // An explicit connection means we must not also apply the profile connection.
        if (
            (settings is ISnowflakeConnectionSettings snowflakeExplicit && !string.IsNullOrWhiteSpace(snowflakeExplicit.Connection))
            || (settings is ISourceConnectionSettings sourceExplicit && !string.IsNullOrWhiteSpace(sourceExplicit.SourceConnection))
        )
        {
            return Result.Failure("PFL0010");
        }

        var resolved = profiles.ResolveActiveProfile(projectRoot, profileName);

        if (!resolved.Ok)
        {
            return Result.Failure(resolved.Error!);
        }

        if (resolved.Data is null)
        {
            return Result.Failure("PFL0001", ("name", profileName));
        }

        // Blank profile values leave the existing setting untouched instead of clearing it.
        if (settings is ISnowflakeConnectionSettings fromSettings
            && !string.IsNullOrWhiteSpace(resolved.Data.Profile.SnowflakeConnection))
        {
            fromSettings.Connection = resolved.Data.Profile.SnowflakeConnection;
        }

        if (settings is ISourceConnectionSettings sourceSettings
            && !string.IsNullOrWhiteSpace(resolved.Data.Profile.SourceConnection))
        {
            sourceSettings.SourceConnection = resolved.Data.Profile.SourceConnection;
        }

        return Result.Success();
    }
}
