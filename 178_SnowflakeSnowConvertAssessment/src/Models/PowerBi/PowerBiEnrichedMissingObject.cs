/*
 * Immutable record pairing a missing object's code unit identifier with an action and its manifest
 * identity.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiEnrichedMissingObject
{
    public required string CodeUnitId { get; init; }

    public required PowerBiUnitAction Action { get; init; }

    public required PowerBiManifestObjectIdentity Identity { get; init; }
}
