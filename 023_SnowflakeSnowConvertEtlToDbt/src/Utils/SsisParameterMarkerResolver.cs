using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Keyed walk over the parser yields, in document order, only the markers the statement grammar survived to retain, while
/// <see cref="Snowflake.SnowConvert.EtlToDbt.Conversion.EtlQueryVisitor"/> binds ONE reference per marker token the walk reached. A query whose grammar derails
/// before a marker keeps fewer references than markers: pairing by order of appearance would then silently bind the wrong scoping package to every
/// reference after the first miss, and a count mismatch declines the whole query instead of only the marker that was unresolved.
/// </summary>
public static class SsisParameterMarkerResolver
{
    /// <summary>
    /// Realigns derailed ordinal references onto the markers they positionally denote. <see cref="SsisStatementRewriter.Substitute"/> numbers markers sequentially and
    /// SSIS 'question_mark' parameters are ordinal by specification, so a binding named by its 0-based ordinal can be filed under the marker it denotes even when the keyed
    /// walk dropped an earlier marker. Named parameters carry no positional meaning, duplicate ordinals are ambiguous, and an ordinal with no marker remains an unresolved gap
    /// for the count defence to refuse.
    /// </summary>
    public static IReadOnlyList<EtlParameterBindingReference> ByMarkerPosition(
        IReadOnlyList<EtlParameterBindingReference> bindings)
    {
        // Reordering is meaningful only when every binding is named by an ordinal; any named
        // parameter returns the list unchanged.
        if (!AreAllOrdinals(bindings))
        {
            return bindings;
        }

        EtlParameterBindingReference[] ordered = new EtlParameterBindingReference[bindings.Count];
        // Counts claims per slot so a duplicated ordinal can be detected after the loop rather
        // than silently keeping the last binding.
        int[] seen = new int[bindings.Count];
        foreach (EtlParameterBindingReference binding in bindings)
        {
            // Ordinals at or beyond the binding count are left out here, so their slots stay null
            // and surface as gaps for the count check.
            if (TryParseOrdinal(binding.ParameterName, out int ordinal) && ordinal < bindings.Count)
            {
                seen[ordinal]++;
                ordered[ordinal] = binding;
            }
        }

        for (int i = 0; i < ordered.Length; i++)
        {
            if (seen[i] > 1)
            {
                // A slot claimed twice is ambiguous, so it is emptied instead of guessing which
                // binding belongs there.
                ordered[i] = null!;
            }
        }

        return ordered;
    }

    /// <summary>
    /// True when all bindings are ordinals and one points past the last marker, e.g. ordinal 3 with
    /// markerCount 3.
    /// </summary>
    public static bool HasOrdinalWithoutMarker(IReadOnlyList<EtlParameterBindingReference> bindings, int markerCount)
        => AreAllOrdinals(bindings) && bindings.Any(binding => TryParseOrdinal(binding.ParameterName, out int ordinal) && ordinal >= markerCount);

    /// <summary>
    /// Maps each raw-text offset to the 0-based marker index <see cref="SsisStatementRewriter"/> substituted it with, from the same parser tree.
    /// Walking the raw text separately could disagree on where an unusual literal or comment begins and renumber the markers against binding ordinals.
    /// </summary>
    public static IReadOnlyDictionary<int, int> MarkerPositionsByOffset(
        ICompound root,
        AstLocatorToken locator)
    {
        // A sorted set keeps offsets ascending and unique, so the rank of each offset is its
        // marker index in text order.
        SortedSet<int> offsets = new();
        Zenletia.Common.Tools.Searcher search = new();
        search.Spec = Zenletia.Common.Tools.Spec.New<SqlDynamicParameterSpecification>(
            marker => { if (TryGetMarkerOffset(marker, locator, out int offset)) { offsets.Add(offset); } });
        search.Execute(root, Zenletia.Common.Visitor.Traversal.Preorder);
        // Offsets 12, 40 and 57 map to indices 0, 1 and 2.
        return offsets.Select((offset, position) => (offset, position)).ToDictionary(marker => marker.offset, marker => marker.position);
    }

    /// <summary>
    /// Offset is only meaningful when this returns true; otherwise it holds the default location's
    /// offset.
    /// </summary>
    public static bool TryGetMarkerOffset(SqlDynamicParameterSpecification marker, AstLocatorToken locator, out int offset)
    {
        Zenletia.Common.AST.Location location = default;
        marker.QuestionMark.GetLocation(locator, ref location);
        bool found = location.Line > 0;
        offset = location.Offset1;
        return found;
    }

    private static bool AreAllOrdinals(IReadOnlyList<EtlParameterBindingReference> bindings)
        => bindings.All(binding => TryParseOrdinal(binding.ParameterName, out _));

    private static bool TryParseOrdinal(string parameterName, out int ordinal)
        => int.TryParse(parameterName, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out ordinal);
}
