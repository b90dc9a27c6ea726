namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// A column-name pair used as a comparison key in a merge join. Left/Right names
/// correspond to keys on the corresponding input (SSIS uses the same name on both
/// sides in the common case but the binding still names them separately).
/// </summary>
public sealed record SsisMergeJoinKeyPair(
    string LeftName,
    string RightName);
