using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

/// <summary>
/// Status values for a unit's <c>dynamicSqlReview</c> triage block — deliberately
/// distinct from the usage summary's AI-facing <c>pending/reviewed</c> (§5.5).
/// </summary>
public static class DynamicSqlStatus
{
    /// <summary>
    /// Upper-case on purpose to stay distinct from the lower-case usage-summary values; match the
    /// exact text.
    /// </summary>
    public const string Pending = "PENDING";
    public const string Reviewed = "REVIEWED";
}
