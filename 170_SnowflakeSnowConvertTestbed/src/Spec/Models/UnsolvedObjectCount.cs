using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One object's count of unsolved, non-superseded constraint rows.
/// </summary>
public sealed record UnsolvedObjectCount(
    [property: JsonPropertyName("object_id")] string ObjectId,
    [property: JsonPropertyName("object_name")] string ObjectName,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    [property: JsonPropertyName("total")] int Total);
