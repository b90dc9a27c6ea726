namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Shared store for per-task SSIS conversion snapshots. Keyed by
/// <c>(packageFilePath, executableRefId)</c>. Exposes three orthogonal
/// lookups (original / orchestration target /per-package map) and a
/// merge operation for combining an existing original with a new
/// orchestration target.
/// </summary>
public interface ISsisExecutableOutputTracker
{
    /// <summary>
    /// Keyed by package path and executable ref id; Record stores the original snapshot.
    /// </summary>
    void Record(string packageFilePath, string executableRefId, SsisExecutableConversionRecord record);

    /// <summary>
    /// Combines an orchestration target with the original already recorded for the same key.
    /// </summary>
    void MergeOrchestrationTarget(string packageFilePath, string executableRefId, SsisExecutableConversionRecord record);

    /// <summary>
    /// Null when nothing is recorded for the key.
    /// </summary>
    SsisExecutableConversionRecord? Get(string packageFilePath, string executableRefId);

    IReadOnlyDictionary<string, SsisExecutableConversionRecord> GetAllForPackage(string packageFilePath);
}
