/*
 * Lists cloud data-validation workflows by filling in the hooks of ListWorkflowsCommandBase.
 * Workflows come from the target's CloudDataValidation operations, the default config path is the
 * data-validation one, and affinity inference parses that config through
 * DataValidationConfigValidations.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Results;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

public class ListDataValidationWorkflowsCommand(
    CommandDependencies dependencies,
    IDatabaseOperationsFactory databaseOperationsFactory)
    : ListWorkflowsCommandBase<ListWorkflowsSettings>(dependencies, databaseOperationsFactory)
{
    protected override string CommandName => "CloudListValidationWorkflows";

    protected override string EmptyResultMessage => "No validation workflows found.";

    protected override string DefaultConfigPath => CliConstants.DefaultDataValidationConfigPath;

    protected override ICloudOperations GetCloudOperations(ITargetDatabaseOperations targetOperations) =>
        targetOperations.CloudDataValidation;

    protected override string? ReadConfigAffinity(string configContent)
    {
        var config = DataValidationConfigValidations.ValidateConfigContent(configContent);
        // Null content, a failed validation or a missing Data or Affinity all yield null, so the
        // base class lists workflows without an affinity filter.
        return config?.Ok == true ? config.Data?.Affinity : null;
    }
}
