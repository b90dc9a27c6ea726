using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>
/// specifies why a source ETL artifact does not have a corpus seed folder
/// </summary>
internal enum EtlSeedSkipReason
{
    /// <summary>
    /// indicates the source artifact did not expose any eligible parts
    /// </summary>
    NoEligibleParts,

    /// <summary>
    /// indicates the source artifact could not expose an artifacts path
    /// </summary>
    NoArtifactsPath,

    /// <summary>
    /// indicates the converted parts mix recognized formats
    /// </summary>
    MixedFormat,

    /// <summary>
    /// indicates the converted parts are in a known format without a seed generator yet
    /// </summary>
    PendingFormat,

    /// <summary>
    /// indicates the converted parts did not match a known format
    /// </summary>
    UnknownFormat,

    /// <summary>
    /// indicates the format requires dependency resolution not implemented (e.g. DBT manifest, T12)
    /// </summary>
    MissingDependency,

    /// <summary>
    /// indicates the derived EtlRecipe.v1 has no write dependencies, so the runner would have nothing to run
    /// </summary>
    NoWriteDependencies,

    /// <summary>
    /// indicates the derived EtlRecipe.v1 did not record a canonical name
    /// </summary>
    MissingCanonicalName,

    /// <summary>
    /// indicates the package isn't a supported target platform (e.g. Coalesce SQL Server package)
    /// </summary>
    UnsupportedPlatform,

    /// <summary>
    /// indicates the package has no executable entry point (e.g. Airflow DAGs with no converted build code)
    /// </summary>
    NoExecutableEntryPoint,

    /// <summary>
    /// indicates a DBT project's target profile didn't resolve to a concrete database
    /// </summary>
    UnresolvableDbtProject,

    /// <summary>
    /// indicates the seed generator backed off because the app package preserved edits the converter can't round-trip
    /// </summary>
    UnmigratableUserEditsPreserved,
}

/// <summary>
/// serializes skip reasons as snake_case codes so the diagnostic file doesn't carry enum-type knowledge
/// </summary>
internal static class EtlSeedSkipReasonExtensions
{
    /// <summary>
    /// converts a typed skip reason into the stable snake_case code the diagnostic file exposes
    /// </summary>
    internal static string ToReasonCode(this EtlSeedSkipReason reason) =>
        JsonNamingPolicy.SnakeCaseLower.ConvertName(reason.ToString());

    /// <summary>
    /// groups a set of (appName, appDir, reason) tuples by reason code with counts, sorted for deterministic output
    /// </summary>
    internal static Dictionary<string, int> SummarizeByReason(
        this IEnumerable<(string AppName, string AppDir, EtlSeedSkipReason Reason)> skipped) =>
        skipped.GroupBy(skip => skip.Reason)
            .Select(group => (Reason: group.Key, Count: group.Count()))
            .OrderByDescending(entry => entry.Count)
            .ThenBy(entry => entry.Reason.ToReasonCode(), System.StringComparer.Ordinal)
            .ToDictionary(entry => entry.Reason.ToReasonCode(), entry => entry.Count);
}
