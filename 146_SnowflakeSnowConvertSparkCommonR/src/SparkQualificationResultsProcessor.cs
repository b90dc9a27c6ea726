/*
 * Computes readiness scores from API usage inventories and picks between two candidate scores.
 * GetInventoryReadinessScore hands its inputs to a fresh ApiUsagesCalculator and returns that
 * calculator's total readiness score, passing the issues before totalFiles as LoadData expects.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

public static class SparkQualificationResultsProcessor
{
    public static double? GetInventoryReadinessScore(
        IEnumerable<ApiUsagesInventoryItem> inventory,
        IList<string> sparkApiFullNames,
        int totalFiles,
        IssuesCalculator issues,
        int codeFiles
    )
    {
        var calculatedReadiness = CalculateReadiness(inventory, sparkApiFullNames, totalFiles, issues, codeFiles);

        return calculatedReadiness;
    }

    public static double GetFinalCalculatedScore(
        double? genericScannerLightScore,
        double? sparkUsagesDeepScore
    )
    {
        if (genericScannerLightScore.HasValue && sparkUsagesDeepScore.HasValue)
        {
            // The deep score wins unless it is exactly 0.0. For example, (72.5, 80.1) gives 80.1
            // and (72.5, 0.0) gives 72.5.
            var finalScore = sparkUsagesDeepScore != 0.0 ? sparkUsagesDeepScore.Value : genericScannerLightScore.Value;

            return finalScore;
        }

        // If either score is null the result is 0.0 even when the other has a value; (null, 80.1)
        // gives 0.0.
        return 0.0;
    }

    private static double? CalculateReadiness(
        IEnumerable<ApiUsagesInventoryItem> entries,
        IList<string> sparkApiFullNames,
        int totalFiles,
        IssuesCalculator issues,
        int codeFiles
    )
    {
        ApiUsagesCalculator apiUsagesCalculator = new();
        apiUsagesCalculator.LoadData(entries, sparkApiFullNames, issues, totalFiles, codeFiles, null);
        return apiUsagesCalculator.CalculateTotalReadinessScore();
    }
}
