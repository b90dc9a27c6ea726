namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;

/// <summary>
/// Immutable snapshot of a migration run's merged parameter-set registry keyed by ParameterSet name.
/// </summary>
public record DsxMergedParameterSetSnapshot(
    IReadOnlyDictionary<string, DsxParameterSet> Sets,
    IReadOnlySet<string> ConflictingNames,
    IReadOnlyDictionary<string, IReadOnlyList<string>> OtherFilesJobKeys)
;
