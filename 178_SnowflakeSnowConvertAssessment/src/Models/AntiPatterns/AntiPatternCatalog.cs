namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

/// <summary>
/// Priority levels for anti-pattern records, ordered by hierarchy.
/// </summary>
public enum AntiPatternPriority
{
    /// <summary>
    /// Declared from highest to lowest, so a smaller numeric value means a higher priority.
    /// </summary>
    Critical,
    High,
    Medium,
    Low
}

/// <summary>
/// Buckets used to group anti-pattern records by blast-radius of refactoring.
/// </summary>
public enum AntiPatternBucket
{
    PerformanceRisks,
    ArchitectureSecurity,
    BehaviorSemantic,
}
