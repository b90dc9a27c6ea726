using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.WorkloadInsights;

/// <summary>
/// Statement type classification (or <c>Call</c> for EXEC / CALLSTMT / QUERY form C).
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter<StatementType>))]
public enum StatementType
{
    [JsonStringEnumMemberName("SELECT")]
    Select,

    [JsonStringEnumMemberName("INSERT")]
    Insert,

    [JsonStringEnumMemberName("UPDATE")]
    Update,

    [JsonStringEnumMemberName("DELETE")]
    Delete,

    [JsonStringEnumMemberName("MERGE")]
    Merge,

    /// <summary>
    /// Serialized as mixed-case "Call", unlike the upper-case names of every other member.
    /// Consumers must match it exactly.
    /// </summary>
    [JsonStringEnumMemberName("Call")]
    Call,

    [JsonStringEnumMemberName("OTHER")]
    Other,
}
