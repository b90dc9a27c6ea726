/*
 * Holds one endpoint of a connection as read from JSON, with each property keyed by a camelCase
 * name.
 */
using System;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Openflow;

/// <summary>
/// GroupId ties the endpoint to its containing group.
/// </summary>
internal sealed record OpenflowConnectable(
    [property: JsonPropertyName("comments")] string Comments,
    [property: JsonPropertyName("groupId")] string GroupId,
    [property: JsonPropertyName("id")] string Id,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("type")] string Type);
