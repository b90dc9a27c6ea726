namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Input passed to the Python waves engine.
/// </summary>
public sealed record WavesAnalysisInput
{
    /// <summary>
    /// Gets the original or normalized project root path requested by the SQL command.
    /// </summary>
    public required string ProjectRoot { get; init; }

    /// <summary>
    /// Gets the wave engine options.
    /// </summary>
    public required WavesPartitionOptions Options { get; init; }

    /// <summary>
    /// Gets the UTC timestamp used by the Wave engine.
    /// </summary>
    public required DateTime GeneratedAtUtc { get; init; }
}
