namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Watches the output of a local data process (worker or orchestrator) for the lines that show it
/// has fully booted.
/// </summary>
public interface ILocalProcessReadinessDetector
{
    /// <summary>True once the process has reported itself ready.</summary>
    bool IsReady { get; }

    /// <summary>Feeds one output line; returns true when this line made the process ready.</summary>
    bool Observe(string line);
}
