/*
 * Immutable record of descriptive strings; each property defaults to null, and no combination of
 * them is required.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiCurSourceIdentity
{
    public string? ObjectType { get; init; }

    public string? Name { get; init; }

    public string? Platform { get; init; }

    public string? CustomKind { get; init; }

    public string? Database { get; init; }

    public string? Schema { get; init; }
}
