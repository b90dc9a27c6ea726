/*
 * Immutable record pairing a required identifier and kind with a missing flag and an optional
 * source.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiCurCatalogEntry
{
    public required string Id { get; init; }

    public required string Kind { get; init; }

    public bool IsMissing { get; init; }

    public PowerBiCurSourceIdentity? Source { get; init; }
}
