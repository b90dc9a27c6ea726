using System.Collections.Generic;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Parses Seldavex repointing details using only the four listed keys.
/// </summary>
public static class EngineSeldavexRepointingResultsParser
{
    /// <summary>
    /// Keys must match the JsonPropertyName values on EngineSeldavexRepointingSummary for values to
    /// bind.
    /// </summary>
    private static readonly string[] Keys =
    [
        "EngineSeldavexRepointingOutputPresent",
        "EngineSeldavexRepointingProcessedFiles",
        "EngineSeldavexSuccessfullyRepointedFiles",
        "EngineSeldavexTotalEntries"
    ];

    public static Result<EngineSeldavexRepointingSummary> Parse(IReadOnlyDictionary<string, string>? details)
        => EngineResultJsonBuilder.Parse(details, Keys, EngineSeldavexRepointingSummary.Empty);
}
