using System;
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// A foreign-key column group drawn independently of any other table or row: the columns forming one FK grouping on a child table and the
/// distinct key tuples (<see cref="DistinctTuples"/>) they take.
/// </summary>
internal sealed record IndependentFkKeyGroup(
    IReadOnlyList<string> KeyColumns,
    IReadOnlyList<IReadOnlyList<object>> DistinctTuples);

/// <summary>
/// One FK binding on a child table: a column subset (<see cref="ChildColumns"/>) referencing <see cref="Target"/>, plus the ordered parent resolution
/// columns.
/// </summary>
/// <param name="ChildColumns">The child columns this FK binds, in order (index-aligned with <see cref="ParentColumnOrder"/>).</param>
/// <param name="Target">The declared FK target (see <see cref="FkTarget"/>).</param>
/// <param name="ParentColumnOrder">
/// The ordered parent resolution columns, index-aligned with <paramref name="ChildColumns"/>.
/// </param>
internal sealed record FkBinding(
    IReadOnlyList<string> ChildColumns,
    FkTarget Target,
    IReadOnlyList<string> ParentColumnOrder,
    double NullFraction,
    bool Nullable,
    double AntiJoinFraction = 0.0,
    string? AntiJoinParentColumn = null,
    double MatchFraction = 0.0,
    NumericKeyDomain? AntiJoinMissDomain = null)
{
    /// <summary>The parent key column(s) bound to <see cref="ChildColumns"/> by order.</summary>
    public IReadOnlyList<string> ParentColumnOrder { get; init; } = ParentColumnOrder;

    /// <summary>The share of children drawn NULL in this binding.</summary>
    public double NullFraction { get; init; } = NullFraction;

    /// <summary>Whether the binding's child columns are nullable.</summary>
    public bool Nullable { get; init; } = Nullable;

    /// <summary>The share of children that match no parent key.</summary>
    public double AntiJoinFraction { get; init; } = AntiJoinFraction;

    /// <summary>Parent column receiving the anti-join miss; <c>null</c> when there is none.</summary>
    public string? AntiJoinParentColumn { get; init; } = AntiJoinParentColumn;

    /// <summary>The share of children moved into the match group. At 0 the match does not fire.</summary>
    public double MatchFraction { get; init; } = MatchFraction;

    /// <summary>The key domain an anti-join miss is drawn from; <c>null</c> when there is none.</summary>
    public NumericKeyDomain? AntiJoinMissDomain { get; init; } = AntiJoinMissDomain;

    /// <summary>Additional FK bindings between the same child and parent; empty by default.</summary>
    public IReadOnlyList<FkBinding> ImpliedKeys { get; init; } = Array.Empty<FkBinding>();

    /// <summary>True when a candidate parent key tuple must be non-NULL on every parent key column.</summary>
    public bool RequiresNonNullParentKey { get; init; }

    /// <summary>The declared anchor columns of the binding; empty by default.</summary>
    public IReadOnlyList<string> AnchorColumns { get; init; } = Array.Empty<string>();

    /// <summary>The binding for the anchor alone when the binding is split into members; <c>null</c> otherwise.</summary>
    public FkBinding? AnchorAlone { get; init; }

    /// <summary>The number of child columns not covered by <see cref="ImpliedKeys"/>.</summary>
    public int AnchorColumnCount => ChildColumns.Count - ImpliedKeys.Count;

    /// <summary>The binding's FK members: this binding when unsplit, otherwise <see cref="AnchorAlone"/> followed by the implied keys.</summary>
    public IReadOnlyList<FkBinding> Parts =>
        AnchorAlone is { } alone
            ? [alone, .. ImpliedKeys]
            : [this];

    /// <summary>The FK member binding this child column belongs to, or <c>null</c>.</summary>
    public FkBinding? PartFor(string childColumn) =>
        Parts.FirstOrDefault(part =>
            part.ChildColumns.Contains(childColumn, StringComparer.OrdinalIgnoreCase));

    /// <summary>
    /// True when no match fraction applies and the parent column order covers every child column and exactly the target's canonical columns.
    /// </summary>
    public bool DrawsWholeParentTuple() =>
        MatchFraction <= 0.0
        && ParentColumnOrder.Count == ChildColumns.Count
        && ParentColumnOrder.Count == Target.CanonicalColumns.Count
        && ParentColumnOrder.All(Target.CanonicalIndex.ContainsKey);
}

/// <summary>
/// A child-to-parent FK binding scoped to one <see cref="User"/>, with the number of <see cref="Rows"/> it covers.
/// </summary>
internal sealed record RowScopedJoinBinding(string User, FkBinding Binding, int Rows)
{
    /// <summary>The first child column of the binding.</summary>
    public string Column => Binding.ChildColumns[0];
}
