namespace Snowflake.SnowConvert.Testing.Coverage.Models;

/// <summary>
/// One covering emission in the transpiled SQL, indexed per target table and walked
/// in execution order by the alignment pass.
/// </summary>
/// <param name="Kind">the kind of the covering node</param>
/// <param name="TargetTable">the target table key the emission belongs to</param>
/// <param name="NormalizedText">normalized text of the emission, used for pattern comparison</param>
/// <param name="OrderIndex">0-based position within the target table's ordered list —
/// the integer the alignment pass walks monotonically</param>
/// <param name="MatchKey">pre-rendered match key of the covering node's start,
/// attached verbatim to the finished <see cref="CoverableNode"/></param>
public sealed record ConvertedLeaf(
    string Kind,
    string TargetTable,
    string NormalizedText,
    int OrderIndex,
    string MatchKey);
