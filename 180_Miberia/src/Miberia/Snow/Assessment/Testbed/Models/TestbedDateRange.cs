/*
 * Immutable low/high date pair kept as unparsed strings, with record value equality.
 */
namespace Miberia.Snow.Assessment.Testbed.Models
{
    public sealed record TestbedDateRange(string Low, string High);
}
