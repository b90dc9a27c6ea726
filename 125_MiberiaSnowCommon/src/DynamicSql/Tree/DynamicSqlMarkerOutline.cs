using System.Collections.Generic;
using System.Linq;
using Miberia.Snow.Common.DynamicSql.Markers;

namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>
/// Textual reading of printed marked SQL as an outline of the dynamic-SQL tree:
/// literal runs and markers in source order, built through the tree's
/// <see cref="IDynamicSqlNodeVisitor{TResult}"/> contract.
/// </summary>
public sealed class DynamicSqlMarkerOutline
{
    /// <summary>
    /// The ordered parts of this outline: for a marker outline, its children in
    /// source order (literal segments and nested markers alike).
    /// </summary>
    public IReadOnlyList<DynamicSqlMarkerOutline> Parts { get; } = [];

    /// <summary>
    /// The marker parts of this outline, in source order.
    /// </summary>
    public IReadOnlyList<DynamicSqlMarkerOutline> Pairs { get; } = [];

    /// <summary>
    /// The literal run's text for literal outlines; <c>null</c> for markers,
    /// whose content is <see cref="Parts"/>.
    /// </summary>
    public string? Text { get; }

    /// <summary>
    /// True for a nested marker that is neither a bare hint nor a branch wrap;
    /// literals and the root outline are never values.
    /// </summary>
    public bool IsValue { get; }

    /// <summary>
    /// True when this outline's marker is unresolved.
    /// </summary>
    public bool IsUnresolved { get; }

    /// <summary>
    /// True when the pair carries textual evidence somewhere beneath it —
    /// its own literal or any descendant marker's.
    /// </summary>
    public bool HasText { get; }

    /// <summary>
    /// True when this outline's own literal text, or one of its literal parts,
    /// is not blank.
    /// </summary>
    public bool HasOwnText { get; }

    /// <summary>
    /// One stateless builder is shared by every outline, since the visitor keeps no state of its
    /// own.
    /// </summary>
    private static readonly OutlineBuilder Builder = new();

    private DynamicSqlMarkerOutline(string text)
    {
        Text = text;
        // A literal counts as text only when it is not blank; whitespace runs are kept but carry
        // no evidence.
        HasOwnText = !string.IsNullOrWhiteSpace(text);
        HasText = HasOwnText;
    }

    private DynamicSqlMarkerOutline(DynamicSqlMarker marker, bool isBranch)
    {
        // The root always passes isBranch true, so it is never a value, whatever its flags are.
        IsValue = !isBranch && !marker.IsBareVarHint && !marker.IsBranchWrap;
        IsUnresolved = marker.IsUnresolved;
        var children = new List<DynamicSqlMarkerOutline>();
        children.AddRange(marker.Children.Select(child => child.Accept(Builder)));
        Parts = children;
        var nestedOutlines = new List<DynamicSqlMarkerOutline>();
        // Literal outlines always have non-null text, so a null Text picks out exactly the nested
        // marker outlines.
        nestedOutlines.AddRange(Parts.Where(part => part.Text is null));
        Pairs = nestedOutlines;
        // Only direct literal parts count here; text from nested markers counts toward HasText
        // alone.
        HasOwnText = Parts.Any(part => part.Text is not null && part.HasText);
        HasText = Parts.Any(part => part.HasText);
    }

    /// <summary>
    /// Reads printed marked SQL into its ordered outline; the root outline is
    /// never a value.
    /// </summary>
    /// <param name="text">Printed marked SQL.</param>
    public static DynamicSqlMarkerOutline Read(string text) =>
        new(new DynamicSqlBlockMarker.Parser().Parse(text), true);

    private sealed class OutlineBuilder : IDynamicSqlNodeVisitor<DynamicSqlMarkerOutline>
    {
        public DynamicSqlMarkerOutline VisitLiteral(DynamicSqlLiteral node) =>
            new(node.Text);

        public DynamicSqlMarkerOutline VisitMarker(DynamicSqlMarker node) => new(node, false);
    }
}
