/*
 * Holds a type with numeric flags, precision and scale; IntegerLow and IntegerHigh default to
 * null.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedJsonConversion(
    string Type,
    bool IsInteger,
    bool IsNumber,
    int? Precision,
    int? Scale,
    long? IntegerLow = null,
    long? IntegerHigh = null);
