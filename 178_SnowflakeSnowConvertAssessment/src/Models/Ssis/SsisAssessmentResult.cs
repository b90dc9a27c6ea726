/*
 * Pairs the assessment summary with its packages, which default to an empty array rather than
 * null.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

public sealed record SsisAssessmentResult
{
    public required SsisAssessmentSummary Summary { get; init; }
    public IReadOnlyList<SsisPackage> Packages { get; init; } = Array.Empty<SsisPackage>();
}
