using System;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataExchangeAgent;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;

/// <summary>
/// Everything a source prerequisite check needs: the project config content, the source connection
/// (null when none was given), and the worker config bound to the workflow.
/// </summary>
public sealed record SourcePrerequisiteContext
{
    public string? ConfigContent { get; init; }

    public DbCredentials? SourceCredentials { get; init; }

    public string? WorkerConfigContent { get; init; }

    /// <summary>
    /// This is null! until the runner replaces it with a with-expression, so it is only usable
    /// inside SourcePrerequisiteRunner.RunAsync.
    /// </summary>
    internal Lazy<SpcsCloudDirectSetup> CloudDirectSetup { get; init; } = null!;

    /// <summary>
    /// Whether this machine's worker config describes the worker the workflow runs. When it does
    /// not, checks that read local worker settings skip rather than report on a different machine.
    /// </summary>
    public bool WorkerConfigInScope { get; init; } = true;

    /// <summary>
    /// Whether the worker runs on Snowpark Container Services rather than on a local host.
    /// </summary>
    public bool WorkerRunsInSpcs { get; init; }

    /// <summary>
    /// When the source endpoint is configured but not reachable from this host, checks that read
    /// the source catalog cannot tell whether the run's worker can reach it, so they stop rather
    /// than asserting about an endpoint this host cannot see.
    /// </summary>
    internal string? SourceUnreachableFromHost { get; init; }
}
