/*
 * Holds the Power BI repointing outcome that is deserialized from the JSON object
 * EngineResultJsonBuilder assembles. Each JsonPropertyName must match an entry in
 * EnginePowerBiResultsParser's key list, and keys missing from the details leave properties at
 * their defaults.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

public sealed record EnginePowerBiSummary()
{
    public static EnginePowerBiSummary Empty { get; } = new();

    /// <summary>
    /// Shared empty map, so that the map properties default to an empty map rather than null when
    /// their key is missing.
    /// </summary>
    private static IReadOnlyDictionary<string, int> EmptyDictionary { get; } = new Dictionary<string, int>(0);

    [JsonPropertyName("EnginePowerBiRepointingOutputPresent")]
    public bool RepointingOutputPresent { get; init; }

    [JsonPropertyName("EnginePowerBiRepointingProcessedFiles")]
    public int RepointingProcessedFiles { get; init; }

    [JsonPropertyName("EnginePowerBiSuccessfullyRepointedFiles")]
    public int SuccessfullyRepointedFiles { get; init; }

    [JsonPropertyName("EnginePowerBiTotalEntries")]
    public int TotalEntries { get; init; }

    [JsonPropertyName("EnginePowerBiContainsSqlCount")]
    public int ContainsSqlCount { get; init; }

    [JsonPropertyName("EnginePowerBiPendingWorkCount")]
    public int PendingWorkCount { get; init; }

    [JsonPropertyName("EnginePowerBiEntriesByStatus")]
    public IReadOnlyDictionary<string, int> EntriesByStatus { get; init; } = EmptyDictionary;

    [JsonPropertyName("EnginePowerBiEntriesByType")]
    public IReadOnlyDictionary<string, int> EntriesByType { get; init; } = EmptyDictionary;

    [JsonPropertyName("EnginePowerBiEntriesBySubtype")]
    public IReadOnlyDictionary<string, int> EntriesBySubtype { get; init; } = EmptyDictionary;

    /// <summary>
    /// Left out of JSON. It reads only RepointingOutputPresent, so nonzero counts with that flag
    /// false still report no processed items.
    /// </summary>
    [JsonIgnore]
    public bool HasProcessedItems => RepointingOutputPresent;
}
