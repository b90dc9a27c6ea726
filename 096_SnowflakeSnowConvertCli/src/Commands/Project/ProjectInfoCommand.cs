/*
 * Reports a project's metadata and its connection defaults, either as a structured JSON envelope
 * result or as console info lines followed by summary tables. ExecuteCommandAsync reads
 * ProjectMetadata and ProjectRoot from the base class and builds the dialect and project-type
 * display strings that both output paths use. It then branches on JsonEnvelope.IsActive. In JSON
 * mode it loads the shared and local defaults itself, while console mode leaves the table output
 * to WriteProjectConnectionDefaultsSummaryTables. The records at the end describe the JSON shape
 * of those defaults: a Snowflake section and a Source section, each with a Shared layer and a
 * Local layer.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Project;

using System.Globalization;
using Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

public class ProjectInfoCommand : SimpleCommandBase<ProjectInfoSettings>
{
    protected override string CommandName => "ProjectInfo";

    // Reads only the local project metadata YAML — never opens a Snowflake
    // session, so this stays usable when the workspace is disconnected.
    protected override bool SupportsOfflineMode => true;

    // The connection-defaults tables in this command read only local project YAML
    // (no live session is opened), so this information-only command opts out of the
    // resolution banner and its interactive side effects.
    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;

    public ProjectInfoCommand(CommandDependencies dependencies) : base(dependencies)
    {
    }

    protected override object GetTelemetryPayloadForCompletedEvent(ProjectInfoSettings settings, Result result) => new
    {
        SourceDialect = ProjectMetadata?.SourceDialect.ToString(),
    };

    protected override Task<Result> ExecuteCommandAsync(CommandContext context, ProjectInfoSettings settings, CancellationToken cancellationToken)
    {
        var metadata = ProjectMetadata;
        // Both output paths need a non-null root to read the defaults, so a missing root is
        // treated as a broken precondition and thrown rather than returned as a Result.
        var projectRoot = ProjectRoot ?? throw new InvalidOperationException("Project root was not resolved; ValidateProjectIfRequired should have set it.");

        // SourceDialect.Unknown is shown as "Not specified" rather than the raw enum name.
        var sourceDialectDisplay = metadata.SourceDialect == Databases.Abstractions.SourceDialect.Unknown
            ? "Not specified"
            : metadata.SourceDialect.ToString();

        var effectiveProjectType = metadata.EffectiveProjectType;
        // Any effective type other than Full, not only one specific value, falls into the "Code
        // conversion only" label and explanation.
        var projectTypeDisplay = effectiveProjectType == ProjectType.Full
            ? "Full"
            : "Code conversion only";
        var projectTypeExplanation = effectiveProjectType == ProjectType.Full
            ? "Full workflow (extract from source DB, convert, deploy). Used for SqlServer, Redshift, Teradata, Postgresql, and when the project uses the new split folder structure."
            : "Convert and deploy only; add source code manually or via code add. Used when the project uses the code conversion only folder layout.";

        // In JSON mode nothing is written to the console; the only output is the result set on the
        // envelope.
        if (JsonEnvelope.IsActive)
        {
            var defaultsLoad = ProjectService.LoadProjectDefaults(projectRoot);
            if (!defaultsLoad.TryRead(out var loadedDefaults, out var loadError))
            {
                // A failed load whose error is null is treated as an internal bug and throws
                // instead of returning an empty failure.
                return Task.FromResult(Result.Failure(loadError ?? throw new InvalidOperationException("LoadProjectDefaults returned a failed Result with no error details.")));
            }

            // Shared and local are kept as separate layers so the JSON can show each one rather
            // than a merged value.
            var (shared, local) = loadedDefaults;
            JsonEnvelope.SetResult(ProjectInfoJsonResult.From(
                metadata,
                shared,
                local,
                sourceDialectDisplay,
                projectTypeDisplay,
                projectTypeExplanation,
                $"Workspace-local values are read from {ProjectPaths.ProjectLocalYaml} (this working copy; not committed by default).",
                CultureInfo.InvariantCulture));
            return Task.FromResult(Result.Success());
        }

        this.Console.Header("Project " + metadata.Name + " information:");
        this.Console.InfoLine("Project ID", metadata.ProjectId);
        this.Console.InfoLine("Source Language", sourceDialectDisplay);
        this.Console.InfoLine("Project type", projectTypeDisplay);
        this.Console.InfoLine("  ", projectTypeExplanation);
        this.Console.InfoLine("Created At", metadata.CreatedAt.ToString(CultureInfo.InvariantCulture));
        // Optional fields that are null or empty are left out instead of printing a blank line.
        if (!string.IsNullOrEmpty(metadata.CreatedBy))
        {
            this.Console.InfoLine("Created By", metadata.CreatedBy);
        }

        if (!string.IsNullOrEmpty(metadata.Description))
        {
            this.Console.InfoLine("Description", metadata.Description);
        }

        if (!string.IsNullOrEmpty(metadata.CloudProjectId))
        {
            this.Console.InfoLine("Cloud Project ID", metadata.CloudProjectId);
        }

        var connectionDefaultsSummary = this.Console.WriteProjectConnectionDefaultsSummaryTables(ProjectService, projectRoot, true);
        // Success depends on the defaults tables; a failed result without an error throws, as in
        // the JSON path.
        return Task.FromResult(connectionDefaultsSummary.Ok
            ? Result.Success()
            : Result.Failure(connectionDefaultsSummary.Error ?? throw new InvalidOperationException("WriteProjectConnectionDefaultsSummaryTables returned a failed Result with no error details.")));
    }
}

/// <summary>
/// The Snowflake layer carries warehouse, database, schema and role next to the connection name,
/// while the source layer below carries only the connection name.
/// </summary>
public sealed record ProjectInfoSnowflakeDefaultsLayerJson(string ConnectionName, string Warehouse, string Database, string Schema, string Role);

public sealed record ProjectInfoSourceDefaultsLayerJson(string ConnectionName);

public sealed record ProjectInfoSnowflakeConnectionDefaultsJson(ProjectInfoSnowflakeDefaultsLayerJson Shared, ProjectInfoSnowflakeDefaultsLayerJson Local);

public sealed record ProjectInfoSourceConnectionDefaultsJson(ProjectInfoSourceDefaultsLayerJson Shared, ProjectInfoSourceDefaultsLayerJson Local);

/// <summary>
/// The top-level defaults object pairs the Snowflake and Source sections, each split into Shared
/// and Local layers.
/// </summary>
public sealed record ProjectInfoConnectionDefaultsJson(ProjectInfoSnowflakeConnectionDefaultsJson Snowflake, ProjectInfoSourceConnectionDefaultsJson Source);
