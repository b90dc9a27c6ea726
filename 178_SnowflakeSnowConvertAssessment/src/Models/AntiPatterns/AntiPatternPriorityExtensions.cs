/*
 * Turns a priority into a display label. The four named priorities map to matching text, and any
 * other value falls back to ToString.
 */
#nullable enable

namespace Snowflake.SnowConvert.Assessment.Models.AntiPatterns;

public static class AntiPatternPriorityExtensions
{
    public static string Label(this AntiPatternPriority priority) =>
        priority switch
        {
            AntiPatternPriority.Critical => "Critical",
            AntiPatternPriority.High => "High",
            AntiPatternPriority.Medium => "Medium",
            AntiPatternPriority.Low => "Low",
            _ => priority.ToString()
        };
}
