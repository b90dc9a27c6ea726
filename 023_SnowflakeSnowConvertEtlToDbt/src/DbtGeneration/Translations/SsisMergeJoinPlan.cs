using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Translation-time carrier for a SSIS merge join, produced by the translator from the
/// model after upstream output resolution. <paramref name="LeftAlias"/> and
/// <paramref name="RightAlias"/> are the CTE alias names assigned to each side.
/// </summary>
public sealed record SsisMergeJoinPlan(
    Transformation LeftTransformation,
    Transformation RightTransformation,
    string LeftAlias,
    string RightAlias,
    JoinType JoinType,
    bool TreatNullAsEqual,
    IReadOnlyList<SsisMergeJoinKeyPair> KeyPairs,
    IReadOnlyList<SsisMergeJoinProjection> Projections);
