/*
 * Records that hold what was pulled out of stored procedures: conditional branches with the
 * columns their predicates reference, and joins between tables with their column definitions. Each
 * is MessagePack-serialized by integer Key position, so renumbering or reusing a Key makes
 * previously stored data read back into the wrong member. Joins can be turned into lookup edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;

namespace Snowflake.SnowConvert.Testbed.State;

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureBranchState()
{
    [Key(0)]
    public int BranchId { get; init; }

    [Key(1)]
    public string ConstructKind { get; init; } = string.Empty;

    [Key(2)]
    public int Line { get; init; }

    [Key(3)]
    public string PredicateText { get; init; } = string.Empty;

    [Key(4)]
    public IReadOnlyList<BranchColumnRefState> Columns { get; init; } = Array.Empty<BranchColumnRefState>();

    [Key(5)]
    public ExprState? Predicate { get; init; }
}

/// <summary>
/// One column reference used by a branch; empty strings, not null, mark absent parts.
/// </summary>
[MessagePackObject(AllowPrivate = true)]
internal sealed record BranchColumnRefState()
{
    [Key(0)]
    public string Table { get; init; } = string.Empty;

    [Key(1)]
    public string Column { get; init; } = string.Empty;

    [Key(2)]
    public string Type { get; init; } = string.Empty;

    [Key(3)]
    public string ViaVariable { get; init; } = string.Empty;

    [Key(4)]
    public string Source { get; init; } = string.Empty;
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureJoinState()
{
    [Key(0)]
    public string LeftTable { get; init; } = string.Empty;

    [Key(1)]
    public IReadOnlyList<string> LeftColumns { get; init; } = Array.Empty<string>();

    [Key(2)]
    public string RightTable { get; init; } = string.Empty;

    [Key(3)]
    public IReadOnlyList<string> RightColumns { get; init; } = Array.Empty<string>();

    [Key(4)]
    public string JoinType { get; init; } = string.Empty;

    [Key(5)]
    public bool IsAnti { get; init; }

    [Key(6)]
    public IReadOnlyList<ProcedureColumnDefinitionState> LeftColumnDefinitions { get; init; } =
        Array.Empty<ProcedureColumnDefinitionState>();

    [Key(7)]
    public IReadOnlyList<ProcedureColumnDefinitionState> RightColumnDefinitions { get; init; } =
        Array.Empty<ProcedureColumnDefinitionState>();

    /// <summary>
    /// Takes the table names as parameters rather than using LeftTable and RightTable, and joins
    /// each column list with '+'; for example "T", "U" with columns [a, b] and [x, y] gives "T(a+b)
    /// = U(x+y)".
    /// </summary>
    public string Describe(string leftTable, string rightTable) =>
        $"{leftTable}({string.Join('+', LeftColumns)}) = {rightTable}({string.Join('+', RightColumns)})";

    public EtlLookupEdge? AsLookupEdge()
    {
        // Columns are paired by position, so the lists must be non-empty and equal in length; [a,
        // b] against [x] returns null, as do anti joins and blank table names.
        if (IsAnti
            || string.IsNullOrEmpty(LeftTable)
            || string.IsNullOrEmpty(RightTable)
            || LeftColumns.Count == 0
            || LeftColumns.Count != RightColumns.Count)
        {
            return null;
        }

        // Every edge built here gets the same fixed 0.25 as its last argument.
        return new EtlLookupEdge(LeftTable, LeftColumns, RightTable, RightColumns, 0.25);
    }
}

[MessagePackObject(AllowPrivate = true)]
internal sealed record ProcedureColumnDefinitionState()
{
    /// <summary>
    /// A value Kind may hold; nothing in this record requires Kind to take it.
    /// </summary>
    internal const string ExpressionKind = "expression";

    [Key(0)]
    public string Name { get; init; } = string.Empty;

    [Key(1)]
    public string Kind { get; init; } = string.Empty;

    [Key(2)]
    public string? Expression { get; init; }

    [Key(3)]
    public IReadOnlyList<string> SourceColumns { get; init; } = Array.Empty<string>();

    [Key(4)]
    public ExprState? ValueExpression { get; init; }
}
