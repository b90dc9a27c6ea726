/*
 * Binds the shared pause and resume workflow commands to data validation. Each class supplies its
 * command name, the validation metadata schema and a selector choosing CloudDataValidation, while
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
/// Pauses a data-validation workflow through PauseWorkflowCommandBase.
/// </summary>
public class PauseDataValidateCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : PauseWorkflowCommandBase(dependencies, databaseOperationsFactory)
{
    protected override string CommandName => "ValidatePause";

    protected override string MetadataSchema => SnowConvertMetadata.ValidationSchema;

    /// <summary>
    /// The selector picks CloudDataValidation from the target operations, so the pause acts on
    /// validation workflows rather than migration ones.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        ops => ops.CloudDataValidation;
}

/// <summary>
/// Resumes a data-validation workflow through ResumeWorkflowCommandBase, mirroring the pause
/// command above.
/// </summary>
public class ResumeDataValidateCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : ResumeWorkflowCommandBase(dependencies, databaseOperationsFactory)
{
    protected override string CommandName => "ValidateResume";

    protected override string MetadataSchema => SnowConvertMetadata.ValidationSchema;

    /// <summary>
    /// Same selector as the pause command, so both act on the same validation workflows.
    /// </summary>
    protected override Func<ITargetDatabaseOperations, ICloudOperations> CloudOperationsSelector =>
        ops => ops.CloudDataValidation;
}
