/*
 * Converts Power BI detail strings into an EnginePowerBiSummary by passing a fixed key list to
 * EngineResultJsonBuilder.Parse, which returns Empty for null or empty details.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

public static class EnginePowerBiResultsParser
{
    /// <summary>
    /// Each key must equal a JsonPropertyName on EnginePowerBiSummary to bind, and detail entries
    /// under any other key are dropped.
    /// </summary>
    private static readonly string[] Keys =
    [
        "EnginePowerBiRepointingOutputPresent",
        "EnginePowerBiRepointingProcessedFiles",
        "EnginePowerBiSuccessfullyRepointedFiles",
        "EnginePowerBiTotalEntries",
        "EnginePowerBiContainsSqlCount",
        "EnginePowerBiPendingWorkCount",
        "EnginePowerBiEntriesByStatus",
        "EnginePowerBiEntriesByType",
        "EnginePowerBiEntriesBySubtype"
    ];

    public static Result<EnginePowerBiSummary> Parse(IReadOnlyDictionary<string, string>? details)
        => EngineResultJsonBuilder.Parse(details, Keys, EnginePowerBiSummary.Empty);
}
