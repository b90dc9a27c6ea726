/*
 * Adds a yes flag to the shared lifecycle settings so the cancel command can skip its confirmation
 * prompt.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Settings for the workflow cancel command.
/// </summary>
[ExcludeFromCodeCoverage]
public class WorkflowCancelSettings : WorkflowLifecycleSettings
{
    [CommandOption("-y|--yes")]
    [Description("Skip the confirmation prompt.")]
    [DefaultValue(false)]
    public bool Yes { get; set; }
}
