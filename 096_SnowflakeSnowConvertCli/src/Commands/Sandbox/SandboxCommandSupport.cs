/*
 * Declares the command-line options for the sandbox image upload, list and build commands, and a
 * generic base for sandbox instance commands plus a catalog command. The base's TryResolveTarget
 * turns a --name value, optionally with --database and --schema, into a checked, uppercased
 * database, schema and name triple, or into an SBX0001 failure that explains the problem.
 * WriteFields prints a titled two-column table of field and value pairs. The catalog command reads
 * SandboxCatalog.All without a Snowflake connection and prints it either as a JSON envelope result
 * or as a console table.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Services.Sandbox;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

/// <summary>
/// Each repository location option is nullable, and null means the option was not passed.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class SandboxImageSettingsBase : SandboxInstanceSettingsBase
{
    [CommandOption("--database <DATABASE>")]
    [Description("Image repository database. Defaults to the saved connection's database.")]
    public string? Database { get; set; }

    [CommandOption("--schema <SCHEMA>")]
    [Description("Image repository schema. Defaults to the saved connection's schema.")]
    public string? Schema { get; set; }

    [CommandOption("--repository <REPOSITORY>")]
    [Description("Image repository name. Defaults to AIM_SANDBOX_REPO in the connection's database and schema.")]
    public string? Repository { get; set; }
}

[ExcludeFromCodeCoverage]
public sealed class SandboxImagesUploadSettings : SandboxImageSettingsBase
{
    /// <summary>
    /// Image and Path are both optional here, and nothing in these settings enforces that one of
    /// them is given.
    /// </summary>
    [CommandOption("--image <IMAGE>")]
    [Description("Image already in local Docker, NAME:TAG. Optional when --path is set.")]
    public string? Image { get; set; }

    [CommandOption("--path <PATH>")]
    [Description("Image archive or directory on disk. Docker is optional when --path is set. Upload does not build.")]
    public string? Path { get; set; }

    [CommandOption("--as <NAME>")]
    [Description("Repository tag. Defaults to the local image name and tag.")]
    public string? As { get; set; }
}

/// <summary>
/// The list command takes only the shared repository and instance options.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class SandboxImagesListSettings : SandboxImageSettingsBase;

/// <summary>
/// Shared by recipe-driven commands such as build, which add only Recipe and the target tag.
/// </summary>
[ExcludeFromCodeCoverage]
public abstract class SandboxImagesRecipeSettings : SandboxImageSettingsBase
{
    [CommandOption("--recipe <PATH>")]
    [Description("Local recipe file or platform directory. Any platform folder, not only Oracle. scai does not clone migrations-sandbox-envs.")]
    public string? Recipe { get; set; }

    [CommandOption("--as <NAME>")]
    [Description("Tag to build and upload, NAME:TAG. This command builds the image and uploads it. It does not start a service.")]
    public string? As { get; set; }
}

[ExcludeFromCodeCoverage]
public sealed class SandboxImagesBuildSettings : SandboxImagesRecipeSettings;


public abstract class SandboxInstanceCommandBase<TSettings> : SnowflakeSimpleCommandBase<TSettings>
    where TSettings : SandboxInstanceSettingsBase
{
    protected const string SnowflakeConnectionRequired = "A saved Snowflake connection is required.";

    protected SandboxInstanceCommandBase(CommandDependencies dependencies)
        : base(dependencies)
    {
    }

    protected override bool RequiresProject => false;

    /// <summary>
    /// Every validation failure in TryResolveTarget goes through this helper, so callers always see
    /// code SBX0001 with the text under the "message" key.
    /// </summary>
    protected static Result Invalid(string message)
        => Result.Failure("SBX0001", ("message", message));

    /// <summary>
    /// Returns true with a filled target and a success result. Otherwise it returns false, leaves
    /// target at its default and puts the first problem found in failure.
    /// </summary>
    internal static bool TryResolveTarget(
        SandboxInstanceTargetSettings settings,
        out (string Database, string Schema, string Name) target,
        out Result failure)
    {
        // Both out values must be set before any return, so failure starts as a success result for
        // the true path.
        target = default;
        failure = Result.Success();

        if (string.IsNullOrWhiteSpace(settings.Name))
        {
            failure = Invalid("--name is required.");
            return false;
        }

        // Trimming before the conflict check and the split keeps stray spaces from becoming part
        // of an identifier.
        var raw = settings.Name.Trim();
        // A non-null value is the error text itself and is reported unchanged.
        var conflict = SandboxInstanceSql.LocationConflict(raw, settings.Database, settings.Schema);
        if (conflict is not null)
        {
            failure = Invalid(conflict);
            return false;
        }

        (var database, var schema, var name) = SandboxInstanceSql.SplitName(
            raw,
            settings.Database,
            settings.Schema);

        // Only database and schema are checked for blanks here. The name part is checked in the
        // identifier loop below.
        if (string.IsNullOrWhiteSpace(database) || string.IsNullOrWhiteSpace(schema))
        {
            failure = Invalid("Pass --name DB.SCHEMA.NAME, or --name NAME with --database and --schema.");
            return false;
        }

        // Parts are checked in the order database, schema, name, and only the first invalid one is
        // reported, with its label.
        foreach ((var label, var part) in new[]
        {
            ("database", database),
            ("schema", schema),
            ("name", name),
        })
        {
            if (!SandboxInstanceSql.IsValidIdentifier(part))
            {
                failure = Invalid($"{label} must be an unquoted Snowflake identifier: '{part}'.");
                return false;
            }
        }

        // Unquoted identifiers are stored uppercased; normalize so the target matches
        // the canonical service name.
        target = (database.ToUpperInvariant(), schema.ToUpperInvariant(), name.ToUpperInvariant());

        // This check runs on the uppercased parts, so input such as "dev", "raw", "box" reaches it
        // as "DEV", "RAW", "BOX" regardless of how it was typed.
        if (SandboxInstanceSql.IsProtectedQualificationService(target.Database, target.Schema, target.Name))
        {
            failure = Invalid(
                "AIM_WIN_QA6.SSIS_QUALIFICATION_1027.WINDOWS_SSIS and pool " +
                "SSIS_QA6_1027_TEST_CP are protected. scai will not create, pause, or delete them.");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Null values show as "-". Both columns are escaped so that square brackets in names are not
    /// read as Spectre markup.
    /// </summary>
    protected void WriteFields(string title, params (string Field, string Value)[] fields)
    {
        Console.Header(title);
        var table = ConsoleFormatters.CreateTable().AddColumn("Field").AddColumn("Value");
        foreach ((var field, var value) in fields)
        {
            table.AddRow(field.EscapeMarkup(), (value ?? "-").EscapeMarkup());
        }

        Console.Write(table);
    }

}

public sealed class SandboxCatalogCommand : SandboxInstanceCommandBase<SandboxCatalogSettings>
{
    public SandboxCatalogCommand(CommandDependencies dependencies)
        : base(dependencies)
    {
    }

    protected override string CommandName => "SandboxCatalog";

    /// <summary>
    /// Together with the None policy below, this lets the catalog be listed without any Snowflake
    /// connection.
    /// </summary>
    protected override bool SupportsOfflineMode => true;

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SandboxCatalogSettings settings,
        CancellationToken cancellationToken)
    {
        var entries = SandboxCatalog.All;

        // In JSON mode the command returns before anything is written to the console table.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new
            {
                catalog = entries.Select(entry => new
                {
                    name = entry.Name,
                    imageTag = entry.ImageTag,
                    port = entry.Port,
                }),
            });
            return Task.FromResult(Result.Success());
        }

        var table = ConsoleFormatters.CreateTable()
            .AddColumn("Base")
            .AddColumn("Image tag")
            .AddColumn("Port");

        foreach (var entry in entries)
        {
            // Invariant culture keeps the port digits free of locale-specific formatting.
            table.AddRow(entry.Name, entry.ImageTag, entry.Port.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        Console.Header("Sandbox catalog");
        Console.Write(table);
        return Task.FromResult(Result.Success());
    }
}
