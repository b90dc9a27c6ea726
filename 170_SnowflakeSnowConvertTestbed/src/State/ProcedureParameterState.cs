/*
 * Immutable MessagePack record holding what is kept about one procedure parameter, from name and
 * type text to nested column, forwarding, range and observed-value records. Integer keys 0 through
 * 21 fix each field's position in the serialized array. Renumbering or reusing an existing key
 * would stop previously serialized state from reading back into the right fields.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureParameterState
{
    [Key(0)]
    public string Name { get; init; } = string.Empty;
    [Key(1)]
    public string Type { get; init; } = string.Empty;
    
    [Key(2)]
    public string ParamKind { get; init; }
    [Key(3)]
    public string? Default { get; init; }
    
    [Key(4)]
    public int? Precision { get; init; }
    
    [Key(5)]
    public string? Direction { get; init; }
    
    [Key(6)]
    public bool Readonly { get; init; }
    
    /// <summary>
    /// Defaults to an empty array rather than null, so readers can enumerate it without a null
    /// check when the field was never set.
    /// </summary>
    [Key(7)]
    public IReadOnlyList<ProcedureParameterColumnState> TableShape { get; init; } = Array.Empty<ProcedureParameterColumnState>();
    
    [Key(8)]
    public string? TypeCategory { get; init; }
    
    [Key(9)]
    public IReadOnlyList<string>? ObservedValues { get; init; }

    [Key(10)]
    public bool? Referenced { get; init; }

    [Key(11)]
    public bool? NotNull { get; init; }

    [Key(12)]
    public IReadOnlyList<ProcedureParameterForwardState>? ForwardedTo { get; init; }

    [Key(13)]
    public string? DefaultKind { get; init; }

    [Key(14)]
    public NullSubstitutionState? NullSubstitution { get; init; }

    [Key(15)]
    public IReadOnlyList<ObservedArgumentState>? ObservedArguments { get; init; }

    [Key(16)]
    public ParameterRangeState? Range { get; init; }

    [Key(17)]
    public IReadOnlyList<PredicateDiagnosticState>? RangeDiagnostics { get; init; }

    [Key(18)]
    public int? Scale { get; init; }

    /// <summary>
    /// Each bound is nullable on its own, so either end can be absent.
    /// </summary>
    [Key(19)]
    public long? IntegerLow { get; init; }

    [Key(20)]
    public long? IntegerHigh { get; init; }

    [Key(21)]
    public IReadOnlyList<string>? SuppliedValues { get; init; }

}
