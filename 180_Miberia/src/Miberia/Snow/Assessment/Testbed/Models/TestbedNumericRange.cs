/*
 * Immutable record of low and high long bounds plus an optional period, which may be null.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedNumericRange(
    long Low,
    long High,
    long? Period
);
