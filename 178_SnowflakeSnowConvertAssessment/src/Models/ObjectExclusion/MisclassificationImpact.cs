using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Details of potentially misclassified objects depended upon by normal objects
/// </summary>
public sealed record MisclassificationImpact
{
    /// <summary>
    /// Number of normal objects that depend on misclassified objects
    /// </summary>
    public int NormalDependentCount { get; init; }

    /// <summary>
    /// Names of normal objects that depend on misclassified objects
    /// </summary>
    public IReadOnlyList<string> NormalDependentNames { get; init; } = [];
}
