/*
 * Immutable record pairing an optional JSON path with an optional CLR type name.
 */
namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptJsonMember(string? Path, string? ClrType);
