/*
 * Immutable MessagePack record pairing a parameter name with a list of column bindings and a flag,
 * each field at a fixed integer key.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureParameterBindingState
{
    [Key(0)]
    public string Parameter { get; init; } = string.Empty;

    [Key(1)]
    public IReadOnlyList<ProcedureColumnBindingState> Bindings { get; init; } = Array.Empty<ProcedureColumnBindingState>();

    [Key(2)]
    public bool BranchLinked { get; init; }
}
