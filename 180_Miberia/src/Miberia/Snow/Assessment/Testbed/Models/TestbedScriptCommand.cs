/*
 * Immutable record for one script command: its kind, text, optional target, table and database,
 * and parameters.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptCommand(
    TestbedScriptCommandKind Kind,
    string Text,
    string? Target,
    string? Table,
    string? Database,
    IReadOnlyList<TestbedScriptCommandParameter> Parameters);
