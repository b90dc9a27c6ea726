/*
 * Immutable record pairing a root kind with a key and CLR type name.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptJsonRoot(
    TestbedScriptJsonRootKind Kind,
    string Key,
    string ClrType);
