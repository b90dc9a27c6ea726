namespace Snowflake.SnowConvert.Jobs.Infrastructure.Common.Interfaces;

/// <summary>
/// A desktop request server for one job kind (startJob, getJobProgress, getJobResult, cancelJob);
/// the state type is the one pushed in "jobStateChanged" messages.
/// </summary>
public interface IJobServer<TState>
    where TState : ICloneable<TState>
{
    /// <summary>The request prefix the adapter routes to this server.</summary>
    string Prefix { get; }
}
