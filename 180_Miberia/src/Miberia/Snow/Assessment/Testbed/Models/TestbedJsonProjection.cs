/*
 * Pairs a ViewColumn string with a Column string, using value-based record equality.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedJsonProjection(string ViewColumn, string Column);
