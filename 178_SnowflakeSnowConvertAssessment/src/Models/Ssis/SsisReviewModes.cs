/*
 * Defines the two review-mode strings and an All list that holds both in declaration order.
 */
namespace Snowflake.SnowConvert.Assessment.Models.Ssis;

/// <summary>
/// Known values for <see cref="SsisAssessmentSummary.ReviewMode"/>.
/// </summary>
public static class SsisReviewModes
{
    public const string GenerateOnly = "generate-only";
    public const string AutoReviewAll = "auto-review-all";

    public static readonly IReadOnlyList<string> All = [GenerateOnly, AutoReviewAll];
}
