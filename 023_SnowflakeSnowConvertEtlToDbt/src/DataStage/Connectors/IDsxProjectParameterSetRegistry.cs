using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Holds parameter sets observed across many jobs during a DSX project load. Routines that bind
/// a set via the `{Category=Parameter Sets}` capture convention register their resolved
/// <see cref="DsxParameterSet"/> entry as their schema columns are parsed; migration-owned
/// convention directories load as a fallback. The merged catalog is then read by the
/// routine callback to resolve declared parameters against the registry.
/// </summary>
public interface IDsxProjectParameterSetRegistry
{
    /// <summary>
    /// Adds sets under a source identity, so each source can be replaced or merged independently.
    /// </summary>
    void Register(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets);

    /// <summary>
    /// Candidate parameter sets per job name, stored under the source identity.
    /// </summary>
    void RegisterJobCandidates(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxJobParameterSetCandidateSet> candidatesByJobName);

    /// <summary>
    /// Empties the registry before a new project load, so sets from one project do not leak into
    /// the next.
    /// </summary>
    void Clear();

    /// <summary>
    /// Union of every registered source.
    /// </summary>
    IReadOnlyDictionary<string, DsxParameterSet> GetMerged();

    /// <summary>
    /// Merged view as if these sets were registered under this identity.
    /// </summary>
    DsxMergedParameterSetSnapshot GetMergedWith(
        string sourceIdentity,
        IReadOnlyDictionary<string, DsxParameterSet> parameterSets);
}
