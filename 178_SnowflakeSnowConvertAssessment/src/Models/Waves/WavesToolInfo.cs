using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Waves;

/// <summary>
/// Identifies the producer of an <c>AISlicingWaves.json</c> file. Embedded
/// in the artifact root so consumers can detect staleness against
/// <c>AISlicingManifest.json</c> and decide whether to re-run the command.
/// </summary>
public sealed record WavesToolInfo
{
    /// <summary>
    /// Generator version. Bumped when the artifact schema changes
    /// incompatibly. Currently <c>"1"</c>.
    /// </summary>
    [JsonPropertyOrder(0)]
    public string Version { get; init; } = "1";

    /// <summary>
    /// Identifier of the command that wrote the artifact — drives staleness
    /// detection. Currently <c>"assess-waves"</c>.
    /// </summary>
    [JsonPropertyOrder(1)]
    public string Subcommand { get; init; } = "";
}
