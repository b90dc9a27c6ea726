using System;
using System.Collections.Generic;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
///     A value fill for one column a migrated unit depends on. It names where
///     the column lives and the value the generator writes, so a predicate
///     seam resolves.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record PredicateFillState
{
    /// <summary>
    ///     The fill identifier.
    /// </summary>
    [Key(0)]
    public string FillId { get; init; } = string.Empty;

    /// <summary>
    ///     The branch identifier the predicate belongs to.
    /// </summary>
    [Key(1)]
    public string BranchId { get; init; } = string.Empty;

    /// <summary>
    ///     The table the seam column lives in.
    /// </summary>
    [Key(2)]
    public string Table { get; init; } = string.Empty;

    /// <summary>
    ///     The column whose value the migrated gate depends on.
    /// </summary>
    [Key(3)]
    public string Column { get; init; } = string.Empty;

    /// <summary>
    ///     The value written to the column. Null when no value can be grounded.
    /// </summary>
    [Key(4)]
    public string? Value { get; init; }

    /// <summary>
    ///     Named parameter values bound for this fill.
    /// </summary>
    [Key(5)]
    public IReadOnlyList<ParameterBindingState> Parameters { get; init; } = Array.Empty<ParameterBindingState>();

    /// <summary>
    ///     The reason the fill cannot be covered, or null when it can.
    /// </summary>
    [Key(6)]
    public string? NonCoverableReason { get; init; }

    /// <summary>
    ///     True when the fill has been verified by a run.
    /// </summary>
    [Key(7)]
    public bool Verified { get; init; }

    /// <summary>
    ///     The predicate text for this branch.
    /// </summary>
    [Key(8)]
    public string Predicate { get; init; } = string.Empty;

    /// <summary>
    ///     The operator of the gate.
    /// </summary>
    [Key(9)]
    public string Operator { get; init; } = string.Empty;

    /// <summary>
    ///     The ordered operands of the operator. Empty means the operator has no
    ///     explicit operand.
    /// </summary>
    [Key(10)]
    public IReadOnlyList<string> OperandValues { get; init; } = Array.Empty<string>();

    /// <summary>
    /// A fill counts only when it names a column and carries a value; an empty column or a null
    /// value (no grounded value) makes it not a fill, whatever the other fields hold.
    /// </summary>
    [IgnoreMember]
    public bool IsFill =>
        !string.IsNullOrEmpty(Column)
        && Value is not null;

    /// <summary>
    /// The gate is known whenever an operator string is present, even one that IsModelled rejects;
    /// whitespace alone still counts as known here.
    /// </summary>
    [IgnoreMember]
    public bool HasKnownGate =>
        !string.IsNullOrEmpty(Operator);
}
