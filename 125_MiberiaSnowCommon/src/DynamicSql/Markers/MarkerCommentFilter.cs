using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.DynamicSql;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.DynamicSql.Markers;

/// <summary>
/// The analyzer's shared marker contract: isolation and consumption of the
/// `/*&lt;&lt; ... >>*/` markers. This utility can drop, not promote: the allowed
/// destinations are an isolated comment or no emission at all.
/// </summary>
public static class MarkerCommentFilter
{
    /// <summary>True when <paramref name="comment"/> is a surviving marker comment.</summary>
    public static bool IsAnalyzerMarker(IComment comment)
    {
        // Only block comments count as markers; a line comment starting with "<<" is never treated
        // as one, so it is neither pruned nor reported unresolved.
        return comment is BlockComment block
            && block.Lines is not null
            && block.Lines.Any(StartsWithMarkerBody);
    }

    /// <summary>
    /// Removes every surviving marker comment from <paramref name="node"/>.
    /// </summary>
    public static T PruneAnalyzerMarkers<T>(T node) where T : Compound
    {
        return PruneAnalyzerMarkers(node, null);
    }

    /// <summary>Removes marker comments while preserving production copy-tracker evidence.</summary>
    public static T PruneAnalyzerMarkers<T>(T node, ICopyTrackerTokenSource? copyTracker) where T : Compound
    {
        return CommentsManager.PruneComments(
            node,
            static (_, _, comment, _) => IsAnalyzerMarker(comment),
            copyTracker);
    }

    /// <summary>
    /// Applies the composed visitor's preservation contract in production order:
    /// copy tokenized source comments first, then remove analyzer markers from the result.
    /// </summary>
    public static void PreserveOriginalCommentsExceptMarkers<TDelegator, TContext, TResult>(
        this TDelegator node,
        ref TResult result,
        TContext ctx,
        bool preserveInnerComments)
        where TDelegator : class, IAst
        where TContext : ReplaceState, Zenletia.Common.Tools.Transform.IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, ILocationContext, ICopyTrackerTokenSource
        where TResult : Compound
    {
        AutoPreserveCommentUtils.PreserveOriginalComments(node, ref result, ctx, preserveInnerComments);
        // Pruning must follow preservation, because the copied source comments can themselves
        // carry markers; reversing the order would let copied markers survive.
        result = PruneAnalyzerMarkers(result, ctx);
        // Scrubbing runs after pruning, so it only touches comments that are not whole markers and
        // keeps their surrounding text.
        result = ScrubMarkerSubstringsFromComments(result, ctx);
    }

    /// <summary>
    /// Removes balanced marker substrings from retained comment text while retaining surrounding comment text. An
    /// opening marker missing its close through the comment end is removed too, so a dropped open marker cannot
    /// leave an executable overload call trapped inside a comment.
    /// </summary>
    public static T ScrubMarkerSubstringsFromComments<T>(
        T node,
        ICopyTrackerTokenSource? copyTracker = null) where T : Compound
    {
        return CommentsManager.ApplyToComments(
            node,
            (compound, _, builder, _) =>
            {
                for (var index = 0; index < builder.Count; index++)
                {
                    switch (builder[index])
                    {
                        case LineComment line:
                        {
                            var stripped = StripMarkerSubstrings(line.Text);
                            // StripMarkerSubstrings returns the same instance when nothing
                            // matched, so a reference check is enough to skip rebuilding an
                            // unchanged comment.
                            if (!ReferenceEquals(stripped, line.Text))
                            {
                                builder[index] = LineComment.Emit(stripped, compound.Services);
                            }
                            break;
                        }
                        case BlockComment block:
                        {
                            // Lines are copied into an array so the original comment stays
                            // untouched; a new block is emitted only when at least one line
                            // changed.
                            var lines = block.Lines.ToArray();
                            var changed = false;
                            for (var lineIndex = 0; lineIndex < lines.Length; lineIndex++)
                            {
                                var stripped = StripMarkerSubstrings(lines[lineIndex]);
                                if (!ReferenceEquals(stripped, lines[lineIndex]))
                                {
                                    lines[lineIndex] = stripped;
                                    changed = true;
                                }
                            }

                            if (changed)
                            {
                                builder[index] = BlockComment.Emit(compound.Services, lines);
                            }
                            break;
                        }
                    }
                }
            },
            Traversal.Default,
            copyTracker);
    }

    /// <summary>
    /// Returns <paramref name="text"/> with every `/*&lt;&lt;...*/` and `/*>>...*/` marker substring removed,
    /// including an unterminated one running to the end of the text.
    /// </summary>
    public static string StripMarkerSubstrings(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }

        // A cheap ordinal precheck avoids running the regex on the common text that holds no
        // marker opener.
        if (!text.Contains("/*<<", StringComparison.Ordinal) &&
            !text.Contains("/*>>", StringComparison.Ordinal))
        {
            return text;
        }

        return MarkerSubstringRegex.Replace(text, string.Empty);
    }

    /// <summary>
    /// True when any surviving comment on <paramref name="node"/> still carries the `UNRESOLVED` flag.
    /// </summary>
    public static bool HasUnresolvedMarker(ICompound? node)
    {
        if (node is null)
        {
            return false;
        }

        var comments = new List<IComment>();
        CommentsManager.ExtractComments(node, ExtractOptions.All, ref comments);
        return comments.Any(comment => IsUnresolvedMarker(comment, CarriesUnresolvedFlag));
    }

    /// <summary>
    /// True when a surviving marker comment on <paramref name="node"/> carries the `UNRESOLVED` flag **inside its
    /// open marker** (`/*&lt;&lt;UNRESOLVED: ...`).
    /// </summary>
    public static bool HasUnresolvedOpenMarker(ICompound? node)
    {
        if (node is null)
        {
            return false;
        }

        var comments = new List<IComment>();
        CommentsManager.ExtractComments(node, ExtractOptions.All, ref comments);
        return comments.Any(comment => IsUnresolvedMarker(comment, CarriesUnresolvedOpenFlag));
    }

    private static bool IsUnresolvedMarker(IComment comment, Func<string, bool> carriesFlag)
    {
        return comment is BlockComment block && block.Lines is not null && block.Lines.Any(carriesFlag);
    }

    private static bool CarriesUnresolvedOpenFlag(string text)
    {
        // CarriesUnresolvedFlag already accepts both "<<" and ">>" prefixes, so this extra check
        // keeps only flags written in an open marker.
        return CarriesUnresolvedFlag(text) && text is not null && text.TrimStart().StartsWith("<<", StringComparison.Ordinal);
    }

    // `UNRESOLVED` is the analyzer's release flag, written right after the marker prefix.
    private static bool CarriesUnresolvedFlag(string text)
    {
        if (!StartsWithMarkerPrefix(text))
        {
            return false;
        }

        var body = text.TrimStart();
        if (body.StartsWith("<<", StringComparison.Ordinal))
        {
            // StartsWithMarkerPrefix has already guaranteed a "<<" or ">>" prefix, so the else
            // branch always strips ">>" and never cuts real text.
            body = body.Substring("<<".Length);
        }
        else
        {
            body = body.Substring(">>".Length);
        }

        // The match is ordinal and case-sensitive and needs the colon, so "<<unresolved:" or "<<
        // UNRESOLVED:" does not count.
        return body.StartsWith("UNRESOLVED:", StringComparison.Ordinal);
    }

    private static bool StartsWithMarkerPrefix(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return false;
        }

        var trimmed = text.TrimStart();
        return trimmed.StartsWith("<<", StringComparison.Ordinal) ||
               trimmed.StartsWith(">>", StringComparison.Ordinal);
    }

    // A marker body must start with a non-whitespace character that is not itself a marker delimiter. This rejects
    // bare open/close token comments.
    private static bool StartsWithMarkerBody(string text)
    {
        if (string.IsNullOrWhiteSpace(text) || !StartsWithMarkerPrefix(text))
        {
            return false;
        }

        var body = text.TrimStart();
        // Both prefixes are two characters long, so the "<<" length also serves as the body offset
        // for ">>" markers.
        var firstBodyIndex = "<<".Length;
        // A bare "<<" or ">>" has no body and is rejected here, as is "<< x" with whitespace right
        // after the prefix.
        return body.Length > firstBodyIndex && IsMarkerBodyStart(body[firstBodyIndex]);
    }

    private static bool IsMarkerBodyStart(char first)
    {
        return !char.IsWhiteSpace(first) && first != "<<"[0] && first != ">>"[0];
    }

    private static readonly Regex MarkerSubstringRegex = new(
        @"/\*<<[^*]*\*/|/\*>>[^*]*\*/|/\*<<[^*]*\z|/\*>>[^*]*\z",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);
}
