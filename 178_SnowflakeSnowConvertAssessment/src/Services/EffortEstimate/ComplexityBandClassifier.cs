/*
 * Maps an object's per-severity issue counts to a complexity band: the most severe category with a
 * positive count decides the band, and Low is the fallback.
 */
using EffortModels = Snowflake.SnowConvert.Assessment.Models.EffortEstimate;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

internal static class ComplexityBandClassifier
{
    public static EffortModels.ComplexityBand Classify(
        EffortModels.ConversionOutcome status,
        ObjectIssueCounts issues)
    {
        // Checks run from most to least severe, so counts of Critical 0, High 2 and Medium 5 yield
        // High; zero or negative counts fall through.
        if (issues.Critical > 0)
        {
            return EffortModels.ComplexityBand.Critical;
        }

        if (issues.High > 0)
        {
            return EffortModels.ComplexityBand.High;
        }

        return issues.Medium > 0
            ? EffortModels.ComplexityBand.Medium
            : EffortModels.ComplexityBand.Low;
    }
}

internal readonly record struct ObjectIssueCounts
{
    public int Critical { get; init; }

    public int High { get; init; }

    public int Medium { get; init; }

    public int LowOrInfo { get; init; }
}
