/*
 * Holds the Seldavex repointing outcome bound from the four keys
 * EngineSeldavexRepointingResultsParser lists. It has no per-category maps and no
 * HasProcessedItems flag.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Seldavex repointing outcome; property names must match the parser's key list.
/// </summary>
public sealed record EngineSeldavexRepointingSummary()
{
    /// <summary>
    /// The parser returns this when the details are null or empty, or when deserialization yields
    /// null.
    /// </summary>
    public static EngineSeldavexRepointingSummary Empty { get; } = new();

    [JsonPropertyName("EngineSeldavexRepointingOutputPresent")]
    public bool RepointingOutputPresent { get; init; }

    [JsonPropertyName("EngineSeldavexRepointingProcessedFiles")]
    public int RepointingProcessedFiles { get; init; }

    [JsonPropertyName("EngineSeldavexSuccessfullyRepointedFiles")]
    public int SuccessfullyRepointedFiles { get; init; }

    [JsonPropertyName("EngineSeldavexTotalEntries")]
    public int TotalEntries { get; init; }
}
