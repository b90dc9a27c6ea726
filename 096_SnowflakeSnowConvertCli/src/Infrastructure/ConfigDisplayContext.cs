using Snowflake.SnowConvert.Cli.Console.Writers;

namespace Snowflake.SnowConvert.Cli;

/// <summary>
/// Per-run display state shared (as a singleton) between the data workflow commands and their
/// writers: the connection identity and the config files the run read, shown in the writers'
/// configuration block. Each value renders only when set.
/// </summary>
public sealed class ConfigDisplayContext
{
    public DataConnectionIdentity? Identity { get; set; }

    public string? WorkflowConfigPath { get; set; }

    public string? WorkerConfigPath { get; set; }
}
