/*
 * Binds the shared pause and resume workflow commands to data migration. Each class supplies its
 * command name, the migration metadata schema and a selector choosing CloudDataMigration, while
 * the inherited bases supply labels, error codes and the cloud call.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvertDesktop.Common.Constants;
using Spectre.Console.Cli;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Pauses a data-migration workflow through PauseWorkflowCommandBase.
/// </summary>
public class PauseDataMigrateCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : PauseWorkflowCommandBase(dependencies, databaseOperationsFactory)
{
    protected override string CommandName => "MigratePause";

    protected override string MetadataSchema => SnowConvertMetadata.MigrationSchema;

    /// <summary>
    /// The selector picks CloudDataMigration from the target operations, so the pause acts on
    /// migration workflows rather than validation ones.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        ops => ops.CloudDataMigration;
}

/// <summary>
/// Resumes a data-migration workflow through ResumeWorkflowCommandBase, mirroring the pause command
/// above.
/// </summary>
public class ResumeDataMigrateCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : ResumeWorkflowCommandBase(dependencies, databaseOperationsFactory)
{
    protected override string CommandName => "MigrateResume";

    protected override string MetadataSchema => SnowConvertMetadata.MigrationSchema;

    /// <summary>
    /// Same selector as the pause command, so both act on the same migration workflows.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        ops => ops.CloudDataMigration;
}
