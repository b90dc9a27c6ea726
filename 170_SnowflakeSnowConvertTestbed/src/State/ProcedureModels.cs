#nullable enable
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.State;

/// <summary>
/// AllowPrivate lets MessagePack read and write this internal record; Kind is compared against
/// AntiKind or SemiKind.
/// </summary>
[MessagePack.MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureSemiAntiJoinState
{
    internal const string AntiKind = "ANTI";
    internal const string SemiKind = "SEMI";

    /// <summary>
    /// The integer keys set the serialized array layout, so existing keys must never be renumbered
    /// or reused; new members take the next unused number.
    /// </summary>
    [MessagePack.Key(0)]
    public string Kind { get; init; } = string.Empty;

    /// <summary>
    /// Table and Columns default to empty rather than null, but the nullable types mean
    /// deserialized data can still hold null, so readers must check.
    /// </summary>
    [MessagePack.Key(1)]
    public string? Table { get; init; } = string.Empty;

    [MessagePack.Key(2)]
    public IReadOnlyList<string>? Columns { get; init; } = Array.Empty<string>();

    [MessagePack.Key(3)]
    public string? ChildTable { get; init; }

    [MessagePack.Key(4)]
    public IReadOnlyList<string>? ChildColumns { get; init; }

    [MessagePack.Key(5)]
    public string? ParentTable { get; init; }

    [MessagePack.Key(6)]
    public IReadOnlyList<string>? ParentColumns { get; init; }

    [MessagePack.Key(7)]
    public bool NullAware { get; init; }
}

/// <summary>
/// A <c>WHERE</c>-clause predicate captured as an argument expression (see
/// <see cref="ExprState"/>). The operator is the SQL form (<c>=</c>, <c>&gt;</c>,
/// <c>IN</c>, <c>IS NULL</c>, …). <see cref="Values"/> carries the right-hand literals;
/// <see cref="Column"/> may be empty for column-less operators.
/// </summary>
[MessagePack.MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedurePredicateState
{
    internal const string RunDateValueKind = "run_date";
    internal const string LatestRunDateValueKind = "latest_run_date";
    internal const string ColumnExpressionValueKind = "column_expression";

    [MessagePack.Key(0)]
    public string? Table { get; init; }

    [MessagePack.Key(1)]
    public string Column { get; init; } = string.Empty;

    [MessagePack.Key(2)]
    public string Operator { get; init; } = string.Empty;

    [MessagePack.Key(3)]
    public IReadOnlyList<string>? Values { get; init; } = Array.Empty<string>();

    [MessagePack.Key(4)]
    public string? ValueKind { get; init; }

    [MessagePack.Key(5)]
    public ExprState? Value { get; init; }

    [MessagePack.Key(6)]
    public IReadOnlyList<string>? DependsOn { get; init; }

    /// <summary>
    /// The literal right-hand side of an <c>=</c> / <c>IN</c> / <c>NOT IN</c>
    /// equality test (raw SQL tokens, one entry per constant), or empty when the
    /// predicate is not a plain literal-equality test.
    /// </summary>
    [MessagePack.Key(7)]
    public IReadOnlyList<string>? LiteralValues { get; init; }

    /// <summary>
    /// Ignored by MessagePack, so it is recomputed from the stored fields after each
    /// deserialization. True only when Table is non-empty, LiteralValues has at least one entry and
    /// the operator is in the equality family; MemberNotNullWhen lets callers use Table and
    /// LiteralValues without null checks after a true result.
    /// </summary>
    [MessagePack.IgnoreMember]
    [System.Diagnostics.CodeAnalysis.MemberNotNullWhen(true, nameof(Table), nameof(LiteralValues))]
    internal bool IsLiteralEqualityTest
        => !string.IsNullOrEmpty(Table) && LiteralValues is { Count: > 0 } && PredicateOperators.IsEqualityFamily(Operator);

    /// <summary>
    /// Ordinal comparison, so a ValueKind differing only in case from RunDateValueKind does not
    /// match.
    /// </summary>
    [MessagePack.IgnoreMember]
    public bool IsRunDate
        => string.Equals(ValueKind, RunDateValueKind, StringComparison.Ordinal);

    /// <summary>
    /// Key 8 follows Key 7 although it is declared after IsRunDate; ignored members take no key, so
    /// declaration order does not matter.
    /// </summary>
    [MessagePack.Key(8)]
    public ExprState? LatestOf { get; init; }

    [MessagePack.IgnoreMember]
    public bool IsLatestRunDate
        => string.Equals(ValueKind, LatestRunDateValueKind, StringComparison.Ordinal);
}

/// <summary>
/// A parameter (<c>:variable</c>) assignment inside the procedure: <c>:var := a[1][k];</c>
/// or <c>SELECT ... INTO :var</c>. <see cref="ValueKind"/> is <c>"literal"</c> when the RHS
/// is a constant, otherwise <see cref="SourceTable"/>/<see cref="SourceColumn"/> point at
/// the column whose value should drive the parameter.
/// </summary>
[MessagePack.MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureAssignmentState
{
    internal const string LiteralValueKind = "literal";

    [MessagePack.Key(0)]
    public string Table { get; init; } = string.Empty;

    [MessagePack.Key(1)]
    public string Column { get; init; } = string.Empty;

    [MessagePack.Key(2)]
    public string Value { get; init; } = string.Empty;

    [MessagePack.Key(3)]
    public string? ValueKind { get; init; }

    [MessagePack.Key(4)]
    public string? SourceTable { get; init; }

    [MessagePack.Key(5)]
    public string? SourceColumn { get; init; }

    /// <summary>
    /// Ordinal and case-sensitive; a null ValueKind yields false.
    /// </summary>
    [MessagePack.IgnoreMember]
    public bool IsLiteral => string.Equals(ValueKind, LiteralValueKind, StringComparison.Ordinal);
}
