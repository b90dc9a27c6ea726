using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Readiness summary for the object named in the _REFRESHED file.
/// `ready` tells whether the object has no blocking unsolved constraints;
/// `blocking` is the number of blocking rows and `parents` is the list of
/// constraint parent object IDs.
/// </summary>
public sealed record ReadinessVerdict(
    [property: JsonPropertyName("object_id")] string ObjectId,
    [property: JsonPropertyName("object_name")] string ObjectName,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    [property: JsonPropertyName("ready")] bool Ready,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)]
    [property: JsonPropertyName("blocking")] int Blocking,
    [property: JsonPropertyName("parents")] IReadOnlyList<string> Parents);
