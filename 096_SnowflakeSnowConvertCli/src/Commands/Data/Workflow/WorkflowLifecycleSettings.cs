/*
 * Declares the inputs shared by cancel and resume: an optional connection name that overrides the
 * base setting, and a required positional workflow name.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Settings shared by the workflow cancel and resume commands.
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkflowLifecycleSettings : DataSnowflakeOverrideSettings
{
    [CommandOption("-c|--connection <CONNECTION>")]
    [Description("Name of the Snowflake connection to use (from connections.toml). Uses default if not specified.")]
    public override string? Connection { get; set; }

    /// <summary>
    /// Defaults to an empty string rather than null until the first positional argument fills it.
    /// </summary>
    [CommandArgument(0, "<WORKFLOW_NAME>")]
    [Description("The name of the workflow to act on.")]
    public string WorkflowName { get; set; } = "";
}
