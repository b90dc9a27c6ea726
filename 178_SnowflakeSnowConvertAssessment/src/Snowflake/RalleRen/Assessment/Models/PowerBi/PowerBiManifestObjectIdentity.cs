/*
 * Records that identify an object named in a manifest and describe the evidence for that
 * reference. Every member is an optional string left null unless set, so readers must handle any
 * combination of null fields.
 */
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiManifestObjectIdentity
{
    public string? ObjectType { get; init; }
    public string? Platform { get; init; }
    public string? CustomKind { get; init; }
    public string? Database { get; init; }
    public string? Schema { get; init; }
    public string? Name { get; init; }
    public string? CanonicalName { get; init; }
}

public sealed record PowerBiManifestEvidence
{
    public string? Kind { get; init; }
    public string? Reference { get; init; }
    public string? Expression { get; init; }
}
