/*
 * Shows one profile. The trimmed name is validated, profiles are loaded with required set to true,
 * and the named profile is looked up, failing with PFL0001 when it is absent. The default flag
 * comes from a case-insensitive comparison with the document's default name. In JSON envelope mode
 * the name, the flag and the whole profile object become the result; otherwise each field is
 * printed on its own line with escaped text.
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
/// Shows a single profile's connection bindings and marks it as default when applicable.
/// </summary>
public sealed class ProfileShowCommand : ProfileCommandBase<ProfileShowSettings>
{
    /// <inheritdoc />
    protected override string CommandName => "ProfileShow";

    public ProfileShowCommand(CommandDependencies dependencies, IProfileService profileService)
        : base(dependencies, profileService)
    {
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProfileShowSettings settings,
        CancellationToken cancellationToken)
    {
        // A null, empty or whitespace-only name fails with PFL0008 before anything is loaded.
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
        if (!doc.Profiles.TryGetValue(name, out var profile))
        {
            return Task.FromResult(Result.Failure("PFL0001", ("name", name)));
        }

        var isDefault = string.Equals(doc.Default, name, StringComparison.OrdinalIgnoreCase);

        // JSON output returns before any console line is written.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                Name = name,
                IsDefault = isDefault,
                Profile = profile,
            });
            return Task.FromResult(Result.Success());
        }

        // The name and fields are escaped before MarkupLine, so text with square brackets prints
        // as written.
        Console.MarkupLine($"Name: {Markup.Escape(name)}");
        Console.MarkupLine($"Default: {(isDefault ? "yes" : "no")}");
        // Wrapping the value in an interpolated string turns a null connection into an empty
        // string. Markup.Escape therefore always receives text, and the line prints with an empty
        // value.
        Console.MarkupLine($"Snowflake connection: {Markup.Escape($"{profile.SnowflakeConnection}")}");
        Console.MarkupLine($"Source connection: {Markup.Escape($"{profile.SourceConnection}")}");
        Console.MarkupLine($"Database bindings: {Markup.Escape($"{profile.DatabaseBindings}")}");
        // Sandbox is a bool printed as a literal true or false, so it needs no escaping.
        Console.MarkupLine($"Sandbox: {(profile.Sandbox ? "true" : "false")}");
        // Description prints only when it has non-whitespace text, unlike the connection lines,
        // which always print.
        if (!string.IsNullOrWhiteSpace(profile.Description))
        {
            Console.MarkupLine($"Description: {Markup.Escape(profile.Description)}");
        }

        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the <c>scai profile show NAME</c> command.
/// </summary>
public sealed class ProfileShowSettings : CommandSettings
{
    [CommandArgument(0, "<NAME>")]
    public string Name { get; set; } = string.Empty;
}
