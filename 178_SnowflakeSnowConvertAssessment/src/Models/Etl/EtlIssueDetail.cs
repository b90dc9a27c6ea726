using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.Etl;

/// <summary>
/// One distinct issue of a package or workflow, listed under its issue type in
/// <c>issue_details</c>.
/// </summary>
public sealed record EtlIssueDetail
{
    [JsonPropertyName("code")]
    public required string Code { get; init; }

    [JsonPropertyName("description")]
    public required string Description { get; init; }

    [JsonPropertyName("severity")]
    public required string Severity { get; init; }
}
