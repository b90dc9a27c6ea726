namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Settings for the workflow list command.
/// </summary>
public interface IListWorkflowSettings
{
    /// <summary>
    /// Null means no status filter is applied.
    /// </summary>
    string? StatusFilter { get; }
    int Limit { get; }
    string? AffinityFilter { get; }
    string? ConfigPath { get; }
}
