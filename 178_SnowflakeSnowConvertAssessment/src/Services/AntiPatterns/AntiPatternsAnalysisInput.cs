using System;
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.AntiPatterns;

/// <summary>
/// Inputs for an anti-patterns analysis run.
/// </summary>
public sealed record AntiPatternsAnalysisInput
{
    /// <summary>Root folder of the conversion project.</summary>
    public required string ProjectRoot { get; init; }

    /// <summary>Source dialect of the project.</summary>
    public required SourceDialect SourceDialect { get; init; }

    /// <summary>
    /// Timestamp recorded for the analysis run.
    /// </summary>
    public required DateTime GeneratedAtUtc { get; init; }
}
