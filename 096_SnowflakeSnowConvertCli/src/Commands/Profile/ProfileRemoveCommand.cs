/*
 * Removes one profile by name. The trimmed name is validated, the profile document is loaded with
 * required set to true, the entry is removed, and the document is saved back. If the removed
 * profile was the default, the default is cleared before saving so it no longer names a missing
 * profile. A confirmation then goes to the JSON envelope or to the console.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Profile;

/// <summary>
/// Removes a named profile. Clears the default pointer when the default is removed.
/// </summary>
public sealed class ProfileRemoveCommand : ProfileCommandBase<ProfileRemoveSettings>
{
    /// <inheritdoc />
    protected override string CommandName => "ProfileRemove";

    public ProfileRemoveCommand(CommandDependencies dependencies, IProfileService profileService)
        : base(dependencies, profileService)
    {
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProfileRemoveSettings settings,
        CancellationToken cancellationToken)
    {
        // Trimming means " dev " removes "dev". A null, empty or whitespace-only name fails with
        // PFL0008 before the profiles are loaded.
        var name = settings.Name?.Trim();
        if (string.IsNullOrWhiteSpace(name))
        {
            return Task.FromResult(Result.Failure("PFL0008", ("fieldName", "name")));
        }

        var loadResult = ProfileService.LoadProfiles(ProjectRoot, required: true);
        if (!loadResult.Ok)
        {
            return Task.FromResult(Result.Failure(loadResult.Error!));
        }

        var doc = loadResult.Data!;
        // Remove returns false when no entry matches; that becomes a PFL0001 failure and nothing
        // is saved.
        if (!doc.Profiles.Remove(name))
        {
            return Task.FromResult(Result.Failure("PFL0001", ("name", name)));
        }

        // Compared case-insensitively, so removing "dev" also clears a default stored as "Dev".
        if (string.Equals(doc.Default, name, StringComparison.OrdinalIgnoreCase))
        {
            doc.Default = null;
        }

        // On failure the save result is returned unchanged and no confirmation is printed.
        var saveResult = ProfileService.Save(ProjectRoot, doc);
        if (!saveResult.Ok)
        {
            return Task.FromResult(saveResult);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new { Removed = name });
        }
        else
        {
            Console.MarkupLine($"Removed profile '{name}'.");
        }

        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the <c>scai profile remove NAME</c> command.
/// </summary>
public sealed class ProfileRemoveSettings : CommandSettings
{
    [CommandArgument(0, "<NAME>")]
    public string Name { get; set; } = string.Empty;
}
