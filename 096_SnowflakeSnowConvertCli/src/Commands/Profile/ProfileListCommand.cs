/*
 * Lists every profile in the project's profile document, sorted by name without regard to case,
 * and marks the default. Profiles are loaded with required set to false. Each one is projected
 * into a row holding its name, description, the three connection fields and a default flag. In
 * JSON envelope mode those rows and the default name become the command result and nothing is
 * printed; otherwise they are written as a table.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Profile;

/// <summary>
/// Lists all profiles, indicating which one is the default.
/// </summary>
public sealed class ProfileListCommand : ProfileCommandBase<ProfileListSettings>
{
    /// <inheritdoc />
    protected override string CommandName => "ProfileList";

    public ProfileListCommand(CommandDependencies dependencies, IProfileService profileService)
        : base(dependencies, profileService)
    {
    }

    /// <inheritdoc />
    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        ProfileListSettings settings,
        CancellationToken cancellationToken)
    {
        // Among these profile commands, only this one passes required: false; show, remove and
        // set-default pass true.
        var loadResult = ProfileService.LoadProfiles(ProjectRoot, required: false);
        if (!loadResult.Ok)
        {
            return Task.FromResult(Result.Failure(loadResult.Error!));
        }

        var doc = loadResult.Data!;

        // OrdinalIgnoreCase sorting orders "alpha", "Beta", "gamma" as written, where ordinal
        // sorting would put "Beta" first. The default flag uses the same case-insensitive
        // comparison, so a default of "Dev" marks the key "dev".
        var rows = doc.Profiles
            .OrderBy(kv => kv.Key, StringComparer.OrdinalIgnoreCase)
            .Select(kv => new
            {
                Name = kv.Key,
                kv.Value.Description,
                kv.Value.SnowflakeConnection,
                kv.Value.SourceConnection,
                kv.Value.DatabaseBindings,
                IsDefault = string.Equals(kv.Key, doc.Default, StringComparison.OrdinalIgnoreCase),
            })
            .ToArray();

        // In JSON mode the method returns before any table is built, so the envelope carries the
        // only output.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                Default = doc.Default,
                Profiles = rows,
            });
            return Task.FromResult(Result.Success());
        }

        // The column order here must match the argument order passed to AddSafeRow below.
        var table = ConsoleFormatters.CreateTable()
            .AddColumn("NAME")
            .AddColumn("DEFAULT")
            .AddColumn("SNOWFLAKE")
            .AddColumn("SOURCE")
            .AddColumn("BINDINGS")
            .AddColumn("DESCRIPTION");

        foreach (var row in rows)
        {
            // Null connection, binding and description values are passed as empty strings. The
            // DEFAULT cell is blank, not "no", for non-default profiles.
            ConsoleFormatters.AddSafeRow(
                table,
                row.Name,
                row.IsDefault ? "yes" : string.Empty,
                row.SnowflakeConnection ?? string.Empty,
                row.SourceConnection ?? string.Empty,
                row.DatabaseBindings ?? string.Empty,
                row.Description ?? string.Empty);
        }

        Console.Write(table);
        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the <c>scai profile list</c> command.
/// </summary>
public sealed class ProfileListSettings : CommandSettings
{
}
