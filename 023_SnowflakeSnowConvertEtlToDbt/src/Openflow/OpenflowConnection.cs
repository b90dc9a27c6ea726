/*
 * Describes one connection between two components as read from JSON, with Source and Destination
 * holding its two endpoints as connectable records.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// System.Text.Json fills this positional record through its constructor, matching each JSON key by
/// the name in its attribute. Bends is typed as object, so each element arrives as a JsonElement
/// rather than a typed point. BackPressureDataSizeThreshold and FlowFileExpiration stay raw
/// strings, so any size or duration they hold is left unparsed.
/// </summary>
internal sealed record OpenflowConnection(
    [property: JsonPropertyName("backPressureDataSizeThreshold")] string BackPressureDataSizeThreshold,
    [property: JsonPropertyName("backPressureObjectThreshold")] int BackPressureObjectThreshold,
    [property: JsonPropertyName("bends")] IReadOnlyList<object> Bends,
    [property: JsonPropertyName("componentType")] string ComponentType,
    [property: JsonPropertyName("destination")] OpenflowConnectable Destination,
    [property: JsonPropertyName("flowFileExpiration")] string FlowFileExpiration,
    [property: JsonPropertyName("groupIdentifier")] string GroupIdentifier,
    [property: JsonPropertyName("identifier")] string Identifier,
    [property: JsonPropertyName("labelIndex")] int LabelIndex,
    [property: JsonPropertyName("loadBalanceCompression")] string LoadBalanceCompression,
    [property: JsonPropertyName("loadBalanceStrategy")] string LoadBalanceStrategy,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("partitioningAttribute")] string PartitioningAttribute,
    [property: JsonPropertyName("prioritizers")] IReadOnlyList<string> Prioritizers,
    [property: JsonPropertyName("selectedRelationships")] IReadOnlyList<string> SelectedRelationships,
    [property: JsonPropertyName("source")] OpenflowConnectable Source,
    [property: JsonPropertyName("zIndex")] int ZIndex);
