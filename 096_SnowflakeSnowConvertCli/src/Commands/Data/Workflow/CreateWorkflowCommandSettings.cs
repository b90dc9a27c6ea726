using System.ComponentModel;
using Snowflake.SnowConvert.Cli.Attributes;
using Snowflake.SnowConvert.Cli.Commands.Data.Workflow.Config;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Settings shared by every workflow create command. The options are combined and checked in
/// CreateWorkflowCommandBase.PrepareExecutionAsync.
/// </summary>
[SkipConnectionResolution(typeof(MigrateSyncConfigDto))]
[ConnectionSkipCheck]
public sealed class CreateWorkflowCommandSettings<TConfigDto> : BaseCommandSettings
{
    [CommandOption("--config-path <path>")]
    [Description(CommandOptions.ConfigPath)]
    [Localized(nameof(Localization.Strings.CommandOptionConfigPath))]
    public string? ConfigPath { get; set; }

    [CommandOption("--compute-pool <name>")]
    [Description(CommandOptions.ComputePool)]
    [Localized(nameof(Localization.Strings.CommandOptionComputePool))]
    public string? ComputePool { get; set; }

    [CommandOption("--start-service")]
    [Description(CommandOptions.StartService)]
    [Localized(nameof(Localization.Strings.CommandOptionStartService))]
    public bool StartService { get; set; }

    [CommandOption("--start-orchestrator")]
    [Description(CommandOptions.StartOrchestrator)]
    [Localized(nameof(Localization.Strings.CommandOptionStartOrchestrator))]
    public bool StartOrchestrator { get; set; }

    [CommandOption("--start-worker")]
    [Description(CommandOptions.StartWorker)]
    [Localized(nameof(Localization.Strings.CommandOptionStartWorker))]
    public bool StartWorker { get; set; }

    [CommandOption("--direct")]
    [Description(CommandOptions.Direct)]
    [Localized(nameof(Localization.Strings.CommandOptionDirect))]
    public bool Direct { get; set; }

    [CommandOption("--skip-reports")]
    [Description(CommandOptions.SkipReports)]
    [Localized(nameof(Localization.Strings.CommandOptionSkipReports))]
    public bool SkipReports { get; set; }

    [CommandOption("--skip-doctor")]
    [Description(CommandOptions.SkipDoctor)]
    [Localized(nameof(Localization.Strings.CommandOptionSkipDoctor))]
    public bool SkipDoctor { get; set; }

    /// <summary>
    /// When true, PrepareExecutionAsync skips the environment setup step and goes straight to
    /// reading the config.
    /// </summary>
    internal bool EnvironmentAlreadyPrepared { get; set; }

    /// <summary>
    /// --direct is rejected without this flag. --start-worker, --start-orchestrator and --direct
    /// all turn watching on.
    /// </summary>
    [CommandOption("--watch")]
    [Description(CommandOptions.Watch)]
    [Localized(nameof(Localization.Strings.CommandOptionWatch))]
    public bool Watch { get; set; }

    /// <summary>
    /// In-memory schema override applied to the validated config DTO before
    /// the options translation. Populated only via direct settings.
    /// </summary>
    internal string? InMemorySourceSchema { get; set; }
    internal string? InMemoryTargetDatabase { get; set; }
    internal string? InMemoryTargetSchema { get; set; }

    /// <summary>
    /// In-memory JSON snapshot of the configuration this run executes. Populated by
    /// the JSON entrance for a config <c>sourcePath</c>: the response then names the file the
    /// run read — byte-stable and detached from file moves — instead of the original path.
    /// </summary>
    internal string? InMemoryExecutedConfigSnapshotJson { get; set; }

    internal ConfigFileSource? ConfigSource { get; set; }
}
