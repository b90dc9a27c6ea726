/*
 * Immutable record pairing an integer position with a string value; equality compares both
 * members.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedMiddleValue(
    int Position,
    string Value
);
