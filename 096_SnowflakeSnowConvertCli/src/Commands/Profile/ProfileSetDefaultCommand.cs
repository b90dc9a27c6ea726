/*
 * Makes an existing profile the default. The trimmed name is validated, profiles are loaded with
 * required set to true, and the name must already be a key in the document. Then the default is
 * updated and the document saved. A confirmation goes to the JSON envelope in JSON mode and to the
 * console otherwise.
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
/// Sets the default profile. The target profile must already exist.
/// </summary>
public sealed class ProfileSetDefaultCommand : ProfileCommandBase<ProfileSetDefaultSettings>
{
    /// <inheritdoc />
    protected override string CommandName => "ProfileSetDefault";

    public ProfileSetDefaultCommand(CommandDependencies dependencies, IProfileService profileService)
        : base(dependencies, profileService)
    {
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProfileSetDefaultSettings settings,
        CancellationToken cancellationToken)
    {
        // A null, empty or whitespace-only name fails with PFL0008 before anything is loaded.
        // Surrounding spaces are dropped, so " prod " is stored as "prod".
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
        // Rejecting unknown names keeps the default pointing at a profile that exists in the saved
        // document.
        if (!doc.Profiles.ContainsKey(name))
        {
            return Task.FromResult(Result.Failure("PFL0001", ("name", name)));
        }

        // The trimmed input is stored, not the key found in the dictionary, so its casing is
        // whatever the user typed.
        doc.Default = name;
        // When saving fails nothing is printed, and the save error is returned as is.
        var saveResult = ProfileService.Save(ProjectRoot, doc);
        if (!saveResult.Ok)
        {
            return Task.FromResult(saveResult);
        }

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new { Default = name });
        }
        else
        {
            Console.MarkupLine($"Default profile set to '{name}'.");
        }

        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the <c>scai profile set-default NAME</c> command.
/// </summary>
public sealed class ProfileSetDefaultSettings : CommandSettings
{
    [CommandArgument(0, "<NAME>")]
    public string Name { get; set; } = string.Empty;
}
