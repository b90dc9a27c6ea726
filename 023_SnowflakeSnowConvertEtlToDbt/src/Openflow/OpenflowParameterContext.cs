/*
 * Holds a named parameter context read from JSON, with its parameters and the names of the
 * contexts it inherits from.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// Description is the only property declared nullable.
/// </summary>
internal sealed record OpenflowParameterContext(
    [property: JsonPropertyName("componentType")] string ComponentType,
    [property: JsonPropertyName("description")] string? Description,
    [property: JsonPropertyName("inheritedParameterContexts")] IReadOnlyList<string> InheritedParameterContexts,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("parameters")] IReadOnlyList<OpenflowParameter> Parameters);
