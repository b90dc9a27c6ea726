/*
 * Supplies the data-migration pieces that WorkflowStatusCommandBase needs to report a cloud
 * migration workflow: the command name, the not-found error code, the report subdirectory, the
 * metadata schema and the loading options. It also supplies the rendering hooks. Each rendering
 * hook first checks whether the injected writer is a CloudDataMigrationWriter. With any other
 * writer, the header and live display do nothing and the final status becomes a single plain line.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataMigration.Cloud.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvertDesktop.Common.Constants;

using Spectre.Console.Rendering;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class DataMigrationStatusCommand
    : WorkflowStatusCommandBase<
        CloudDataMigrationOptions,
        CloudDataMigrationLoadingOptions,
        CloudDataMigrationState,
        ICloudDataMigrationOperations>
{
    private readonly CloudDataMigrationCsvReportWriter _reportWriter;

    public DataMigrationStatusCommand(
        CommandDependencies commandDependencies,
        CloudDataMigrationOrchestrator orchestrator,
        IResultWriter<CloudDataMigrationOptions, CloudDataMigrationState> writer,
        CloudDataMigrationCsvReportWriter reportWriter,
        ConfigDisplayContext configDisplayContext)
        : base(commandDependencies, orchestrator, writer, configDisplayContext)
    {
        _reportWriter = reportWriter;
    }

    protected override string CommandName => "CloudDataMigrationStatus";
    protected override string WorkflowNotFoundErrorCode => "DMG0005";
    protected override string ReportsSubdirectory => "data-migration";

    /// <summary>
    /// The loading options carry only the credentials id and workflow name that the base class
    /// passes in.
    /// </summary>
    protected override CloudDataMigrationLoadingOptions BuildLoadingOptions(
        string credentialsId,
        string workflowName) => new()
    {
        CredentialsId = credentialsId,
        WorkflowName = workflowName
    };

    protected override string MetadataSchema => SnowConvertMetadata.MigrationSchema;

    protected override void DoWriteStatusHeader(string workflowName)
    {
        if (Writer is CloudDataMigrationWriter dataMigrationWriter)
        {
            dataMigrationWriter.WriteStatusHeader(workflowName);
        }
    }

    protected override IRenderable BuildLiveDisplay(CloudDataMigrationState state)
        => CloudDataMigrationWriter.BuildPartitionProgressDisplay(state);

    protected override async Task RunLiveDisplayAsync(
        System.Func<Spectre.Console.LiveDisplayContext, System.Threading.Tasks.Task> action)
    {
        // With any other writer type, the action is never invoked, so no live progress is shown.
        if (Writer is CloudDataMigrationWriter dataMigrationWriter)
        {
            await dataMigrationWriter.WriteLiveUpdatesAsync(action);
        }
    }

    protected override void WriteFinalStatus(CloudDataMigrationState state)
    {
        if (Writer is CloudDataMigrationWriter dataMigrationWriter)
        {
            dataMigrationWriter.WriteStatus(state);
        }
        else
        {
            // The fallback prints a fixed message and does not read the state.
            Writer.WriteProgressStatus("Data Migration job finished.");
        }
    }

    protected override bool IsStateFinished(CloudDataMigrationState state) => state.IsFinished;

    /// <summary>
    /// The CSV reports are written synchronously, so the task returned has already completed and
    /// nothing needs to be awaited.
    /// </summary>
    protected override Task WriteCsvReportsAsync(string outputDir, CloudDataMigrationState state)
    {
        _reportWriter.WriteReports(outputDir, state);
        return Task.CompletedTask;
    }
}
