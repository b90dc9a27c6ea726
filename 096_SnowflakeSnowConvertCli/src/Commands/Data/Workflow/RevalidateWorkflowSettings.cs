/*
 * Command-line settings for re-validating a finished workflow: a positional parent workflow name
 * plus options for naming the new workflow, rechecking schema, choosing the Snowflake connection,
 * waiting for completion and starting a local worker or orchestrator.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

[ExcludeFromCodeCoverage]
public class RevalidateWorkflowSettings : DataSnowflakeOverrideSettings
{
    /// <summary>
    /// Defaults to empty; the command rejects blank values before connecting.
    /// </summary>
    [CommandArgument(0, "<WORKFLOW_NAME>")]
    [Description("Name of the finished validation (or re-validation) workflow to retry.")]
    public string WorkflowName { get; set; } = string.Empty;

    /// <summary>
    /// Left null when not given, and passed to workflow creation as is.
    /// </summary>
    [CommandOption("--name")]
    [Description(
        "Optional name for the new re-validation workflow (default: REVALIDATION_OF_<parent name>)."
    )]
    public string? RevalidationWorkflowName { get; set; }

    [CommandOption("--recheck-schema")]
    [Description(
        "Re-run the full validation pipeline (re-checking schema) for tables whose schema validation failed. By default, re-validation reuses the parent's partition metadata and re-runs only the failing data partitions, skipping schema re-checks."
    )]
    [DefaultValue(false)]
    public bool RecheckSchema { get; set; } = false;

    [CommandOption("-c|--connection <CONNECTION>")]
    [Description(
        "Name of the Snowflake connection to use (from connections.toml). Uses default if not specified."
    )]
    public override string? Connection { get; set; }

    /// <summary>
    /// The command also watches when either start flag is set, whatever this value is.
    /// </summary>
    [CommandOption("-w|--watch")]
    [Description(
        "Wait for the workflow to complete. Without this flag, the command returns after the workflow is created."
    )]
    [DefaultValue(false)]
    public bool Watch { get; set; }

    /// <summary>
    /// When this is set, the command also listens for shutdown signals.
    /// </summary>
    [CommandOption("--start-worker")]
    [Description(
        "Start a local Data Exchange Worker alongside the workflow. Uses the default source connection for the project dialect and the resolved Snowflake connection. Implies --watch."
    )]
    [DefaultValue(false)]
    public bool StartWorker { get; set; }

    /// <summary>
    /// When set without --start-worker, the command prints a reminder that a worker must be
    /// running, and it looks up the parent workflow's affinity before starting.
    /// </summary>
    [CommandOption("--start-orchestrator")]
    [Description(
        "Start a local Data Migration Orchestrator alongside the workflow. Uses the resolved Snowflake connection. Cannot be combined with --start-service. Implies --watch."
    )]
    [DefaultValue(false)]
    public bool StartOrchestrator { get; set; }
}
