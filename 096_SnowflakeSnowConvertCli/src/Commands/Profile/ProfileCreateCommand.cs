/*
 * Creates a named profile in the project's profile document. The command first normalizes and
 * cross-checks the options, then has the profile service validate the Snowflake connection and, if
 * one is given, the source connection. It resolves and checks the bindings file path, loads the
 * profile document and refuses a name that already exists. Only then does it add the entry and
 * save. Success is reported either as a JSON envelope result or as console lines.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Profiles;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Profile;

public sealed class ProfileCreateCommand : ProfileCommandBase<ProfileCreateSettings>
{
    protected override string CommandName => "ProfileCreate";

    public ProfileCreateCommand(
        CommandDependencies dependencies,
        IProfileService profileService) : base(dependencies, profileService)
    {
    }

    protected override async Task<Results.Result> ExecuteCommandAsync(CommandContext context, ProfileCreateSettings settings, CancellationToken cancellationToken)
    {
        // Trimming here lets a whitespace-only name reach the empty check below, for example " "
        // becomes "" and then fails with PFL0008.
        var profileName = settings.Name?.Trim();
        var snowflakeConnection = settings.SnowflakeConnection?.Trim();
        var sourceConnection = settings.SourceConnection?.Trim();
        // A blank source connection is turned into null, so the later checks treat
        // "--source-connection ' '" the same as leaving the option out.
        if (string.IsNullOrWhiteSpace(sourceConnection))
        {
            sourceConnection = null;
        }

        // Blank bindings become null, so the path resolution and file check below are skipped
        // entirely.
        var databaseBindings = settings.DatabaseBindings?.Trim();
        if (string.IsNullOrWhiteSpace(databaseBindings))
        {
            databaseBindings = null;
        }

        // Each missing required field fails with PFL0008, and the fieldName argument names the
        // field that is missing.
        if (string.IsNullOrWhiteSpace(profileName))
        {
            return Results.Result.Failure("PFL0008", ("fieldName", "name"));
        }

        if (string.IsNullOrWhiteSpace(snowflakeConnection))
        {
            return Results.Result.Failure("PFL0008", ("fieldName", "snowflake_connection"));
        }

        // The explicit opt-out conflicts with a source connection that is actually given; a blank
        // one was already made null and does not trigger PFL0013.
        if (settings.NoSourceConnection && sourceConnection != null)
        {
            return Results.Result.Failure("PFL0013");
        }

        // A source connection is required unless --sandbox or --no-source-connection is set. For
        // example, sandbox=true with no source passes, while both flags false with no source
        // fails.
        if (sourceConnection == null && !settings.Sandbox && !settings.NoSourceConnection)
        {
            return Results.Result.Failure("PFL0008", ("fieldName", "source_connection"));
        }

        // The Snowflake connection is checked before the source connection, and its failure result
        // is returned unchanged.
        var identityValidation = await this.ProfileService.ValidateConnectionExistsAsync(
            profileName, snowflakeConnection, DbType.Snowflake);
        if (!identityValidation.Ok)
        {
            return identityValidation;
        }

        // The source connection is validated against the project's source dialect. This needs
        // project metadata (PRJ0013) and a dialect that maps to a DbType (PRJ0009).
        if (sourceConnection != null)
        {
            if (this.ProjectMetadata == null)
            {
                return Results.Result.Failure("PRJ0013");
            }

            var sourceDb = this.ProjectMetadata.SourceDialect.ToDbType();
            if (sourceDb == null)
            {
                return Results.Result.Failure("PRJ0009");
            }

            var sourceValidation = await this.ProfileService.ValidateConnectionExistsAsync(
                profileName, sourceConnection, sourceDb.Value);
            if (!sourceValidation.Ok)
            {
                return sourceValidation;
            }
        }

        if (databaseBindings != null)
        {
            // The path is resolved against the project root and must exist as a file. The value
            // actually stored is the form returned by ToStoredBindingsPath, not the text the user
            // typed.
            var resolvedPath = ProfileArgsExpander.ResolveBindingsPath(databaseBindings, ProjectRoot);
            if (!File.Exists(resolvedPath))
            {
                return Results.Result.Failure("PFL0012", ("path", resolvedPath));
            }

            databaseBindings = ProfileArgsExpander.ToStoredBindingsPath(resolvedPath, ProjectRoot);
        }

        // The profile document is loaded only after every check above has passed, so Save below is
        // never reached on a validation failure.
        var loadResult = this.ProfileService.LoadProfiles(this.ProjectRoot, required: false);
        if (!loadResult.Ok)
        {
            // The load error is wrapped in a new failure rather than returning the typed load
            // result directly.
            return Results.Result.Failure(loadResult.Error);
        }

        var document = loadResult.Data!;
        // An existing profile with the same name is never overwritten; the command fails with
        // PFL0004 instead.
        if (document.Profiles.ContainsKey(profileName))
        {
            return Results.Result.Failure("PFL0004", ("name", profileName));
        }

        // The entry stores the trimmed and nulled values. Description is stored exactly as given,
        // without trimming.
        document.Profiles[profileName] = new ProfileEntry
        {
            Name = profileName,
            Description = settings.Description,
            Sandbox = settings.Sandbox,
            SnowflakeConnection = snowflakeConnection,
            SourceConnection = sourceConnection,
            DatabaseBindings = databaseBindings
        };

        var saveResult = this.ProfileService.Save(this.ProjectRoot, document);
        if (!saveResult.Ok)
        {
            return saveResult;
        }

        // In JSON envelope mode the outcome is emitted as a structured object with snake_case keys
        // instead of the console messages.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                name = profileName,
                snowflake_connection = snowflakeConnection,
                source_connection = sourceConnection,
                database_bindings = databaseBindings,
                sandbox = settings.Sandbox,
            });
        }
        else
        {
            this.Console.MarkupLine($"Created profile '{profileName}'.");
            this.Console.MarkupLine($"Use it with --profile {profileName}.");
        }

        return Results.Result.Success();
    }
}

/// <summary>
/// Name is the positional argument. SnowflakeConnection defaults to an empty string, so leaving the
/// option out fails the PFL0008 check.
/// </summary>
public sealed class ProfileCreateSettings : CommandSettings
{
    [CommandArgument(0, "<NAME>")]
    public string Name { get; init; } = string.Empty;

    [CommandOption("--snowflake-connection <CONNECTION>")]
    [Description("Snowflake connection name for this profile.")]
    public string SnowflakeConnection { get; init; } = string.Empty;

    [CommandOption("--source-connection <CONNECTION>")]
    [Description("Source connection name for this profile. Optional with --sandbox.")]
    public string? SourceConnection { get; init; }

    [CommandOption("--no-source-connection")]
    [Description("Create the profile without a source connection, for a project with nothing to extract whose ETL source side runs through an external_command launcher. Cannot be combined with --source-connection.")]
    public bool NoSourceConnection { get; init; }

    [CommandOption("--description <TEXT>")]
    [Description("Human-readable profile description.")]
    public string? Description { get; init; }

    [CommandOption("--sandbox")]
    [Description("Enable sandbox agent runs for this profile.")]
    public bool Sandbox { get; init; }

    [CommandOption("--database-bindings <PATH>")]
    [Description("Path to a database-bindings YAML file stored on this profile.")]
    public string? DatabaseBindings { get; init; }
}
