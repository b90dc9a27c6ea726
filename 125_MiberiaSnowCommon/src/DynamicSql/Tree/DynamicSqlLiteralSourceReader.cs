using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.Snow.Common.DynamicSql.Markers;

namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>
/// Reads a printed dynamic SQL block back through the marker parser; every reader answers false
/// rather than throwing when the block cannot be read.
/// </summary>
public static class DynamicSqlLiteralSourceReader
{
    private static readonly char[] WhitespaceAndDashes = [' ', '\t', '\r', '\n', '-'];

    /// <summary>
    /// Returns the trimmed inner text of a block whose only content is one branch wrap with no
    /// nested markers, e.g. a block holding just literal SQL.
    /// </summary>
    public static bool TryGetLiteralSource(
        Miberia.AnsiSql.AST.SqlDynamicSqlBlockExpr? block,
        out string source
    )
    {
        source = string.Empty;
        // Only single-branch blocks are read; a null block, null branches or several branches all
        // fail here.
        if (block?.Branches is not { Count: 1 })
        {
            return false;
        }

        string? printed = PrintMarkedText(block);
        if (printed is null)
        {
            return false;
        }

        DynamicSqlMarker parsed = new DynamicSqlBlockMarker.Parser().Parse(printed);
        // Salvaged markers mean the printed form did not parse cleanly, so its text cannot stand
        // for the block body.
        if (parsed.HasSalvagedMarkers)
        {
            return false;
        }

        DynamicSqlMarker? branch = GetSingleBranchMarker(parsed.Children);
        if (
            branch is null
            || branch.OriginalInnerText is null
            || ContainsMarker(branch.Children)
        )
        {
            return false;
        }

        // Whitespace only counts as no source, so the method answers false for it.
        source = branch.OriginalInnerText.Trim();
        return source.Length > 0;
    }

    /// <summary>
    /// Reads the marked block as ordered output segments for later runtime code
    /// generation: every literal run and every named unresolved marker, in
    /// source order. Returns <c>false</c> for an unreadable printed form, salvaged
    /// markers, a block that is not a single span, an unsupported node, or an
    /// empty result.
    /// </summary>
    public static bool TryGetSourceSegments(
        Miberia.AnsiSql.AST.SqlDynamicSqlBlockExpr? block,
        out List<DynamicSqlSourceSegment> segments
    )
    {
        segments = new List<DynamicSqlSourceSegment>();
        if (block?.Branches is not { Count: 1 })
        {
            return false;
        }

        string? printed = PrintMarkedText(block);
        if (printed is null)
        {
            return false;
        }

        DynamicSqlMarker parsed = new DynamicSqlBlockMarker.Parser().Parse(printed);
        // Salvaged markers are rejected here as well, by treating the span as missing.
        DynamicSqlMarker? span = parsed.HasSalvagedMarkers
            ? null
            : GetSingleSpanMarker(parsed.Children);
        if (span is null)
        {
            return false;
        }

        // A span that yields no segments fails even when every child was read.
        return TryAddSegments(span, segments) && segments.Count > 0;
    }

    /// <summary>
    /// The literal prefix of a block whose first segment is one, e.g.
    /// <c>SELECT [@selectList=] FROM ...</c>: a literal run followed by a variable
    /// marker. Returns <c>false</c> when the block's first segment is itself a
    /// marker (nothing precedes the runtime call) or the literal is blank.
    /// </summary>
    public static bool TryGetLeadingLiteralText(
        Miberia.AnsiSql.AST.SqlDynamicSqlBlockExpr? block,
        out string leading
    )
    {
        leading = string.Empty;
        // When the segment read fails, the short-circuit keeps segments[0] from being indexed; on
        // success the list holds at least one segment.
        if (
            !TryGetSourceSegments(block, out List<DynamicSqlSourceSegment> segments)
            || segments[0].IsVariable
        )
        {
            return false;
        }

        leading = segments[0].Value.Trim();
        return leading.Length > 0;
    }

    /// <summary>
    /// The block's sole segment when it is a variable, carrying the marker name,
    /// e.g. <c>[@sql]</c> in <c>EXEC (@sql)</c>.
    /// </summary>
    public static bool TryGetSoleVariableName(
        Miberia.AnsiSql.AST.SqlDynamicSqlBlockExpr? block,
        out string name
    )
    {
        name = string.Empty;
        if (
            !TryGetSourceSegments(block, out List<DynamicSqlSourceSegment> segments)
            || segments.Count != 1
            || !segments[0].IsVariable
        )
        {
            return false;
        }

        name = segments[0].Value;
        return name.Length > 0;
    }

    /// <summary>
    /// The single branch-wrap or bare-hint marker among the children, ignoring
    /// literals made only of whitespace and dashes; <c>null</c> otherwise.
    /// </summary>
    private static DynamicSqlMarker? GetSingleSpanMarker(List<DynamicSqlNode> children)
    {
        DynamicSqlMarker? span = null;
        foreach (DynamicSqlNode child in children)
        {
            switch (child)
            {
                // Dashes are ignored as well as whitespace, so filler around the span, such as a
                // run of dashes, does not count as a second child.
                case DynamicSqlLiteral literal
                    when literal.Text.Trim(WhitespaceAndDashes).Length == 0:
                    continue;
                case DynamicSqlMarker marker when marker.IsBranchWrap || marker.IsBareVarHint:
                    if (span is null)
                    {
                        span = marker;
                        continue;
                    }

                    // A second qualifying marker makes the span ambiguous, so the search returns
                    // null.
                    goto default;
                default:
                    return null;
            }
        }

        return span;
    }

    private static bool TryAddSegments(
        DynamicSqlMarker span,
        List<DynamicSqlSourceSegment> segments
    )
    {
        // A span that kept its printed inner text is read again from that text.
        if (span.OriginalInnerText is not null)
        {
            // The nested parse is held to the same rule as the outer one: any salvaged marker
            // fails the whole read.
            DynamicSqlMarker reparsed = new DynamicSqlBlockMarker.Parser().Parse(
                span.OriginalInnerText
            );
            return !reparsed.HasSalvagedMarkers && TryAddSegments(reparsed.Children, segments);
        }

        return TryAddSegments(span.Children, segments);
    }

    private static bool TryAddSegments(
        List<DynamicSqlNode> children,
        List<DynamicSqlSourceSegment> segments
    )
    {
        foreach (DynamicSqlNode child in children)
        {
            switch (child)
            {
                case DynamicSqlLiteral literal:
                    // Empty literals are dropped, but whitespace-only literals are kept so spacing
                    // between parts survives.
                    if (literal.Text.Length > 0)
                    {
                        segments.Add(new DynamicSqlSourceSegment(literal.Text, false));
                    }

                    break;
                case DynamicSqlMarker marker:
                    // An unresolved marker with a name ends the descent and becomes a variable
                    // segment; an unresolved marker without a name is walked like any other
                    // marker.
                    if (marker.IsUnresolved && marker.Name.Length > 0)
                    {
                        segments.Add(new DynamicSqlSourceSegment(marker.Name, true));
                        break;
                    }

                    if (TryAddSegments(marker, segments))
                    {
                        break;
                    }

                    // One unreadable nested marker fails the whole read, and segments added before
                    // it stay in the list.
                    return false;
                default:
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The printed form of a block, or <c>null</c> when the printer
    /// cannot render it.
    /// </summary>
    private static string? PrintMarkedText(Miberia.AnsiSql.AST.SqlDynamicSqlBlockExpr block)
    {
        try
        {
            // Any exception from the printer is turned into null, so the public readers answer
            // false instead of throwing.
            return CommonUtils.PrettyPrint(block, null, true, false);
        }
        catch (System.Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// The single branch-wrap marker among the children, ignoring blank
    /// literals; <c>null</c> otherwise.
    /// </summary>
    private static DynamicSqlMarker? GetSingleBranchMarker(List<DynamicSqlNode> children)
    {
        DynamicSqlMarker? branch = null;
        foreach (DynamicSqlNode child in children)
        {
            switch (child)
            {
                // Here only whitespace counts as blank; a dash literal is unlike
                // GetSingleSpanMarker and makes the search fail.
                case DynamicSqlLiteral literal when literal.Text.Trim().Length == 0:
                    continue;
                case DynamicSqlMarker { IsBranchWrap: true } marker:
                    if (branch is null)
                    {
                        branch = marker;
                        continue;
                    }

                    goto default;
                default:
                    return null;
            }
        }

        return branch;
    }

    /// <summary>
    /// Checks direct children only, not deeper descendants.
    /// </summary>
    private static bool ContainsMarker(List<DynamicSqlNode> children)
    {
        foreach (DynamicSqlNode child in children)
        {
            if (child is DynamicSqlMarker)
            {
                return true;
            }
        }

        return false;
    }
}
