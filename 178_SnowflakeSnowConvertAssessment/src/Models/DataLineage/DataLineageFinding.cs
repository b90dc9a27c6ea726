/*
 * Immutable record of a finding's title and body; both are required, and Title serializes before
 * Body.
 */
namespace Snowflake.SnowConvert.Assessment.Models.DataLineage;

using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

public sealed record DataLineageFinding
{
    [JsonPropertyOrder(0)]
    public required string Title { get; init; }

    [JsonPropertyOrder(1)]
    public required string Body { get; init; }
}
