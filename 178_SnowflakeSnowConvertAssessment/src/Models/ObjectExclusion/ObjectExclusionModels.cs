using System.Text.Json.Serialization;
using Snowflake.SnowConvert.Assessment.Core.Models;
using Snowflake.SnowConvert.Assessment.Services.ObjectExclusion;

namespace Snowflake.SnowConvert.Assessment.Models.ObjectExclusion;

/// <summary>
/// Exclusion category for database objects.
/// Keep in sync with Python enum in core/ml_models/core/config.py
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<ExclusionCategory>))]
public enum ExclusionCategory
{
    /// <summary>
    /// None is the default for unclassified objects. Members serialize by name, so renaming one
    /// changes the JSON and must be mirrored in the Python enum.
    /// </summary>
    None,
    TempStaging,
    DeprecatedLegacy,
    Testing,
}

/// <summary>
/// Controls whether the exclusion <c>analysisResults.json</c> file carries the
/// <c>objects</c> and <c>duplicateObjects</c> detail arrays, or writes
/// conversion-issue findings into the projectRoot registry instead. UI-facing
/// option, not part of the governed report payload (IAL §3.5).
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<ExclusionDetailLocation>))]
public enum ExclusionDetailLocation
{
    /// <summary>
    /// Also serialized by member name, so renaming Json or Registry changes accepted option values.
    /// </summary>
    Json,
    Registry,
}
