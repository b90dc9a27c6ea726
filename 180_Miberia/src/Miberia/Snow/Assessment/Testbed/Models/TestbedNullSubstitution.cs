/*
 * Immutable record holding an expression string and a value-kind string, compared by value.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedNullSubstitution(
    string Expression,
    string ValueKind
);
