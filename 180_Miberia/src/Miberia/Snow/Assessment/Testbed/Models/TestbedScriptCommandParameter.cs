/*
 * Immutable record for one command parameter: optional name, position, optional column and value
 * source.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptCommandParameter(
    string? Parameter,
    int Position,
    string? Column,
    TestbedScriptValueSource Source);
