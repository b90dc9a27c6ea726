/*
 * Immutable value-equality record: a type, its source type and consumer, with nullable integer
 * bounds and an optional MaxLength defaulting to null.
 */
namespace Miberia.Snow.Assessment.Testbed.Models
{
    public sealed record TestbedColumnConsumerType(
        string Type,
        string SourceType,
        string Consumer,
        long? IntegerLow,
        long? IntegerHigh,
        int? MaxLength = null);
}
