/*
 * Applies the DATA_MIGRATION schema for the resolved Snowflake connection by calling
 * RunMigrateSchemaAsync on the orchestrator service, along with a flag saying whether auto-update
 * is disabled. It needs a resolved connection ID and fails with DMG0009 without one. In console
 * mode it first prints a header and the data identity table, and warns when the deployed worker
 * config pins another metadata database. Success is reported either as a JSON result or as a
 * console panel.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Services.Updates;
using Snowflake.SnowConvert.Jobs.Extensions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Schema;

/// <summary>
/// Upgrades an existing workflow schema configuration to the latest version
/// </summary>
public class DataMigrateSchemaCommand(
    CommandDependencies dependencies,
    IOrchestratorService orchestratorService,
    IDewService dewService,
    IAutoUpdatePolicy autoUpdatePolicy)
    : SnowflakeSimpleCommandBase<DataMigrateSchemaSettings>(dependencies)
{
    protected override string CommandName => "migrate-schema";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.LocalMetadataOptional;

    protected override bool RequiresProject => false;

    /// <summary>
    /// Telemetry records only a fixed operation code and whether a connection ID was resolved.
    /// </summary>
    protected override object GetTelemetryPayloadForStartedEvent(DataMigrateSchemaSettings settings)
    {
        return new
        {
            Operation = "DMO",
            HasConnection = HasResolvedSnowflakeConnectionId,
        };
    }

    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        DataMigrateSchemaSettings settings,
        CancellationToken cancellationToken)
    {
        // The connection ID is checked before anything is printed or run.
        if (!HasResolvedSnowflakeConnectionId)
        {
            return Result.Failure("DMG0009");
        }

        if (!JsonEnvelope.IsActive)
        {
            Console.CliHeader("Migrate DATA_MIGRATION Schema");
            Console.Spacing();
            DataIdentitySection.WriteConfigTable(Console,
                ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema));
            Console.Spacing();
            // The pin check runs only in console mode and before the migration; it only warns and
            // never stops the command.
            WarnIfWorkerConfigPinsAnotherMetadataDatabase();
        }

        // The third argument tells the migration whether the auto-update policy is disabled.
        Result migrateResult = await Console.RunWithSpinnerAsync("Applying DATA_MIGRATION schema...",
            () => orchestratorService.RunMigrateSchemaAsync(
                ResolvedSnowflakeConnectionId,
                cancellationToken,
                autoUpdatePolicy.IsDisabled()));

        // A failed migration is returned unchanged, so its own error reaches the caller.
        if (!migrateResult.Ok)
            return migrateResult;

        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(new CloudMigrateSchemaJsonResult(
                "ok",
                ResolvedDataIdentity(SnowConvertMetadata.MigrationSchema)));
        }
        else
        {
            Console.SuccessPanel("DATA_MIGRATION schema is ready.");
            Console.Spacing();
        }

        return Result.Success();
    }

    /// <summary>
    /// Warns when the deployed worker's config cannot be loaded because its pinned <c>[metadata_database]</c> names a
    /// different database than the migration schema. Silent when the names match or there is nothing to compare.
    /// </summary>
    private void WarnIfWorkerConfigPinsAnotherMetadataDatabase()
    {
        // Content null means there is no worker config to compare, so nothing is printed.
        var resolved = dewService.ResolveConfig(null);
        if (resolved.Content is null)
        {
            return;
        }

        // The pinned database parsed from the config is compared with
        // SnowConvertMetadata.DatabaseName; the checker returns null when there is nothing to warn
        // about.
        var pinnedDatabase = DewConfigReader.TryParseMetadataDatabase(resolved.Content);
        var warning = DewConfigIntegrityChecks.MismatchedMetadataDatabasePinWarning(
            resolved.Path,
            pinnedDatabase,
            SnowConvertMetadata.DatabaseName);

        if (warning is null)
        {
            return;
        }

        // The same text is written to the log and to the console.
        Logger.LogWarning("{Warning}", warning);
        Console.Warning(warning);
        Console.Spacing();
    }
}
