/*
 * Processing status codes; baseline_unavailable has the same text as
 * CoverageGap.BaselineUnavailable.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public static class CoverageProcessingStatus
{
    public const string Completed = "completed";
    public const string BaselineUnavailable = "baseline_unavailable";
}
