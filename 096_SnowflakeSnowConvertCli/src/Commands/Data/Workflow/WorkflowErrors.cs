namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Error codes used by a workflow command for its configuration and resource checks.
/// </summary>
public sealed record WorkflowErrors(
    string ConfigPathRequired,
    string ConfigFileNotFound,
    string ConfigFileInvalidFormat,
    string ConfigFileInvalidSchema,
    string ComputePoolRequired,
    string WarehouseRequired);
