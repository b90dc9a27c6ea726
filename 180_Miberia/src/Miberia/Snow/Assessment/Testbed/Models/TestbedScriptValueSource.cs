/*
 * Record for one value source where only Kind is required; every other member is optional, null by
 * default and settable only at initialization.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment.Testbed.Models;

public sealed record TestbedScriptValueSource(
    TestbedScriptValueSourceKind Kind)
{
    public string? Path { get; init; }

    public string? ClrType { get; init; }

    /// <summary>
    /// A nullable int keeps an unset group apart from group zero.
    /// </summary>
    public int? Group { get; init; }

    public string? Column { get; init; }

    public int? Index { get; init; }

    public string? Value { get; init; }

    public string? Expression { get; init; }
}
