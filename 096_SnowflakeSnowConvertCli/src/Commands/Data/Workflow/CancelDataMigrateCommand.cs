/*
 * Two cancel commands share one flow from CancelWorkflowCommandBase: a confirmation unless --yes
 * or JSON output is set, then a cancel call. They differ only in command name, metadata schema and
 * which set of cloud operations on the target database they pick, so a migration cancel and a
 * validation cancel reach separate operations.
 */
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvertDesktop.Common.Constants;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// CLI command to cancel a raw data migration workflow.
/// </summary>
public class CancelDataMigrateCommand : CancelWorkflowCommandBase
{
    public CancelDataMigrateCommand(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory)
        : base(dependencies, databaseOperationsFactory) { }

    protected override string CommandName => "MigrateCancel";
    protected override string MetadataSchema => SnowConvertMetadata.MigrationSchema;
    /// <summary>
    /// Chooses the data-migration operations. The lambda is static, so it captures no state.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        static ops => ops.CloudDataMigration;
}

/// <summary>
/// CLI command to cancel a raw data validation workflow.
/// </summary>
public class CancelDataValidateCommand : CancelWorkflowCommandBase
{
    public CancelDataValidateCommand(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory)
        : base(dependencies, databaseOperationsFactory) { }

    protected override string CommandName => "ValidateCancel";
    protected override string MetadataSchema => SnowConvertMetadata.ValidationSchema;
    /// <summary>
    /// Chooses the data-validation operations instead, so a validation workflow is cancelled
    /// through its own operations.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        static ops => ops.CloudDataValidation;
}
