namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Tracks worklets that have been converted to DBT artifacts to prevent duplication.
/// This is needed because a worklet can be called multiple times in ISW workflows,
/// and each worklet can contain multiple tasks (each a separate task in the orchestrator).
/// </summary>
public interface IInfPcWorkletTracker
{
    /// <summary>
    /// Registers a worklet as being converted. Only the first registration will return true.
    /// All subsequent registration attempts with the same key (across all folders) will return false,
    /// indicating that the worklet has already been converted.
    /// </summary>
    /// <param name="key">The worklet key to register (PartName + PartType).</param>
    /// <returns>True if this is the first registration, false if already registered.</returns>
    bool TryRegisterWorklet(WorkletKey key);
}
