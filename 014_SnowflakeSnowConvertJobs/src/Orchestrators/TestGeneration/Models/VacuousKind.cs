using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

/// <summary>
/// Discriminates the sources of vacuous data-integrity coverage.
/// <para>
/// Wire format is lowercase snake_case.
/// </para>
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<VacuousKind>))]
public enum VacuousKind
{
    /// <summary>
    /// The member names here set the wire strings; renaming the C# member does not change them.
    /// </summary>
    [JsonStringEnumMemberName("source_error")]
    SourceError,
    [JsonStringEnumMemberName("no_rows")]
    NoRows,
    [JsonStringEnumMemberName("only_nulls")]
    OnlyNulls
}
