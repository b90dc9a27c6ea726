/*
 * Immutable record describing a used type with its cast type and expression; the six category
 * flags default to false and both integer bounds default to null.
 */
namespace Miberia.Snow.Assessment.Testbed.Models
{
    public sealed record TestbedColumnUsedType(
        string Type,
        string CastType,
        string Expression,
        bool IsInteger = false,
        bool IsNumber = false,
        bool IsString = false,
        bool IsDate = false,
        bool IsBoolean = false,
        bool IsBinary = false,
        long? IntegerLow = null,
        long? IntegerHigh = null);
}
