/*
 * Immutable error record holding a code, a location and a message text.
 */
namespace Snowflake.SnowConvert.Assessment.Models.PowerBi;

public sealed record PowerBiEnrichmentError
{
    public required string Code { get; init; }

    public required string Location { get; init; }

    public required string Message { get; init; }
}
