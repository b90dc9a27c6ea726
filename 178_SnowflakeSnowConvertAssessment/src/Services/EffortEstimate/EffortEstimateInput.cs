/*
 * Holds the three required inputs, the project root, the source dialect and a UTC timestamp, which
 * must all be set in the object initializer.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Services.EffortEstimate;

public sealed record EffortEstimateInput
{
    public required string ProjectRoot { get; init; }
    public required SourceDialect SourceDialect { get; init; }
    public required DateTime GeneratedAtUtc { get; init; }
}
