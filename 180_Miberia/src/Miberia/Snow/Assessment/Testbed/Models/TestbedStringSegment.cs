/*
 * Immutable record of an offset from the end, a width and an optional value domain, with constants
 * naming two domain strings.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedStringSegment(
    int OffsetFromEnd,
    int Width,
    string? ValueDomain = null
)
{
    public const string IntegerDomain = "integer";
    public const string DateDomain = "date";
}
