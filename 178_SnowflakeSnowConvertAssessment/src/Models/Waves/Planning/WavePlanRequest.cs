using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>
/// Parameters for generating a deterministic wave plan.
/// </summary>
public sealed record WavePlanRequest
{
    /// <summary>
    /// Applied whenever a caller leaves the wave size unset.
    /// </summary>
    public const int DefaultPendingWaveSize = 100;

    /// <summary>
    /// Path to an existing SnowConvert project root.
    /// </summary>
    public required string ProjectRoot { get; init; }

    /// <summary>
    /// Optional use-case candidate identifiers to include as wave blocks.
    /// </summary>
    public IReadOnlyList<string> UseCaseIds { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Optional object identifiers, formatted as schema.objectName or qualified name.
    /// </summary>
    public IReadOnlyList<string> ObjectIds { get; init; } = Array.Empty<string>();

    /// <summary>
    /// Maximum objects per generated wave.
    /// </summary>
    public int PendingWaveSize { get; init; } = DefaultPendingWaveSize;

    /// <summary>
    /// Optional source dialect filter.
    /// </summary>
    public SourceDialect? SourceDialect { get; init; }

    /// <summary>
    /// Deterministic timestamp for generated wave metadata.
    /// </summary>
    public required DateTime GeneratedAtUtc { get; init; }
}
