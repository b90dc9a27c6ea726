/*
 * Maps each anti-pattern bucket to a display label through an extension method. Any value without
 * its own arm falls back to its enum name.
 */
#nullable enable

namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

public static class AntiPatternBucketExtensions
{
    public static string Label(this AntiPatternBucket bucket) =>
        bucket switch
        {
            AntiPatternBucket.PerformanceRisks => "Performance Risks",
            AntiPatternBucket.ArchitectureSecurity => "Architecture & Security Blockers",
            AntiPatternBucket.BehaviorSemantic => "Behavior & Semantic Risks",
            _ => bucket.ToString()
        };
}
