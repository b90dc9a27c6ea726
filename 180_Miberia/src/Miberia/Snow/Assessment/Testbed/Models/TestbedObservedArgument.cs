/*
 * Immutable record holding an expression string and its value-kind string, with value-based
 * equality.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedObservedArgument(
    string Expression,
    string ValueKind
);
