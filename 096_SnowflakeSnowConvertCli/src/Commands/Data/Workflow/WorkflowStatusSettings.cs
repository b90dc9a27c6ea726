using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Settings for workflow status commands.
/// </summary>
[ExcludeFromCodeCoverage(Justification = "Spectre.Console.Cli attribute-decorated settings class")]
public class WorkflowStatusSettings : DataSnowflakeOverrideSettings
{
    /// <summary>
    /// Gets the workflow name placeholder from CLI args.
    /// </summary>
    [CommandArgument(0, "<WORKFLOW_NAME>")]
    [Description("The workflow name to check status for.")]
    public string WorkflowName { get; set; } = string.Empty;

    /// <inheritdoc />
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether workflow status should be polled until completion.
    /// </summary>
    [CommandOption("-w|--watch")]
    [Description("Display progress and poll for updates until workflow completes")]
    [DefaultValue(false)]
    public bool Watch { get; set; }
}
