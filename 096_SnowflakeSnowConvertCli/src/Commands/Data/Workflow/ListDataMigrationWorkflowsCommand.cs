/*
 * Lists cloud data-migration workflows by filling in the hooks of ListWorkflowsCommandBase: the
 * command name, the empty-list text, the default migration config path, the migration cloud
 * operations and how to read the affinity from a config file's content.
 */
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Cli.Commands.Data;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow;
using Snowflake.SnowConvert.Cli.Infrastructure.Constants;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class ListDataMigrationWorkflowsCommand : ListWorkflowsCommandBase<ListWorkflowsSettings>
{
    public ListDataMigrationWorkflowsCommand(
        CommandDependencies dependencies,
        IDatabaseOperationsFactory databaseOperationsFactory)
        : base(dependencies, databaseOperationsFactory) { }

    protected override string CommandName => "CloudListMigrationWorkflows";
    protected override string EmptyResultMessage => "No migration workflows found.";
    protected override string? DefaultConfigPath => CliConstants.DefaultDataMigrationConfigPath;

    protected override ICloudOperations GetCloudOperations(ITargetDatabaseOperations targetOperations)
        => targetOperations.CloudDataMigration;

    protected override string? ReadConfigAffinity(string configContent)
    {
        // The content is validated as a migration config. The affinity is returned only when
        // validation succeeds, so invalid content gives null instead of an error.
        var parseResult = Snowflake.SnowConvert.Jobs.Services.Data.DataMigrationConfigValidations.ValidateConfigContent(configContent);
        return parseResult is { Ok: true } ? parseResult.Data?.Affinity : null;
    }
}
