using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Miberia.Snow.Common.DynamicSql.Markers;

namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>
/// Decides whether a marker's original framing, carried as text on
/// <see cref="DynamicSqlMarker.OriginalInnerText"/> and parsed back into a tree, should replace
/// the marker's current children after a round trip rewrote or duplicated them.
/// </summary>
internal static class OriginalShapeSelector
{
    private const int MinConcatLength = 4;
    private const int MinOriginalNwsLength = 30;

    /// <summary>
    /// Chooses between the native children (false) and the parse of <paramref name="marker"/>'s
    /// original inner text (true), returning the chosen children and whether substitution applies.
    /// </summary>
    public static (IList<DynamicSqlNode> Children, bool Substituted) Select(DynamicSqlMarker marker, bool frameDisplacedByRoundTrip = false)
    {
        // Without original text there is nothing to restore, so the native children are kept
        // whatever the flags say.
        if (string.IsNullOrEmpty(marker.OriginalInnerText))
        {
            return (marker.Children, false);
        }

        var originalTree = new DynamicSqlBlockMarker.Parser().Parse(marker.OriginalInnerText);

        if (frameDisplacedByRoundTrip)
        {
            return (originalTree.Children, true);
        }

        if (marker.IsSiblingDisplaced)
        {
            return (originalTree.Children, true);
        }

        var originalFlat = Flatten(originalTree.Children);
        var currentFlat = Flatten(marker.Children);

        // Identical text apart from whitespace means the original tree carries the same content,
        // so restoring only recovers the framing.
        if (EqualIgnoringWhitespace(originalFlat, currentFlat))
        {
            return (originalTree.Children, true);
        }

        if (HasMarkerSetMismatch(marker.Children, originalTree.Children))
        {
            return (originalTree.Children, true);
        }

        if (LooksLikeRoundTripCorruption(originalFlat, currentFlat))
        {
            return (originalTree.Children, true);
        }

        // The marker's own name seeds the chain, so it is never judged foreign against itself.
        if (HasPollutedForeignMarker(marker.Children, new[] { marker.Name })
            || HasPollutedNestedMarker(marker.Children, originalTree.Children))
        {
            return (originalTree.Children, true);
        }

        // Framing that shrank by more than half lost content in a round trip.
        if (LooksLikeContentTruncation(originalFlat, currentFlat))
        {
            return (originalTree.Children, true);
        }

        return (marker.Children, false);
    }

    /// <summary>
    /// Ids of <paramref name="parent"/>'s child markers whose left separator lost trailing
    /// bytes compared with the parse of the parent's original text.
    /// </summary>
    public static HashSet<int> FindLeftDisplacedNestedMarkers(DynamicSqlMarker parent)
    {
        var result = new HashSet<int>();
        if (string.IsNullOrEmpty(parent.OriginalInnerText))
        {
            return result;
        }

        var currentLefts = CollectLeftSeparators(parent.Children);
        if (currentLefts.Count == 0)
        {
            return result;
        }

        var originalLefts = CollectLeftSeparators(new DynamicSqlBlockMarker.Parser().Parse(parent.OriginalInnerText).Children);
        foreach (var (id, currentPairs) in currentLefts)
        {
            if (!originalLefts.TryGetValue(id, out var originalPairs))
            {
                continue;
            }

            // Only occurrences present on both sides are compared, position by position; extra
            // occurrences on either side are ignored.
            var pair = Math.Min(currentPairs.Count, originalPairs.Count);
            for (var i = 0; i < pair; i++)
            {
                if (LostSeparatorTail(currentPairs[i], originalPairs[i]))
                {
                    result.Add(id);
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// For each marker with a non-zero id, the non-whitespace projection of the literal text
    /// since the previous marker, in document order, keyed by marker id.
    /// </summary>
    private static Dictionary<int, List<string>> CollectLeftSeparators(IEnumerable<DynamicSqlNode> children)
    {
        var result = new Dictionary<int, List<string>>();
        var pending = new StringBuilder();
        foreach (var child in children)
        {
            if (child is DynamicSqlMarker marker)
            {
                // Markers with id zero are not recorded but still end the pending separator, so
                // the next marker's separator starts after them.
                if (marker.Id != 0)
                {
                    if (!result.TryGetValue(marker.Id, out var pairs))
                    {
                        pairs = new List<string>();
                        result[marker.Id] = pairs;
                    }

                    pairs.Add(NonWhitespaceProjection(pending.ToString()));
                }

                pending.Clear();
            }
            else if (child is DynamicSqlLiteral literal)
            {
                pending.Append(literal.Text);
            }
        }

        return result;
    }

    /// <summary>
    /// <paramref name="current"/>'s left separator lost the trailing bytes
    /// <paramref name="original"/> still carries.
    /// </summary>
    private static bool LostSeparatorTail(string current, string original)
        => current.Length < original.Length && original.StartsWith(current, StringComparison.Ordinal);

    /// <summary>
    /// The text with the whitespace removed.
    /// </summary>
    private static string NonWhitespaceProjection(string text)
        => string.Concat(SplitWords(text));

    /// <summary>
    /// Two adjacent words of the original text appear fused together in the current text.
    /// </summary>
    private static bool LooksLikeRoundTripCorruption(string originalFlat, string currentFlat)
    {
        var words = SplitWords(originalFlat);
        if (words.Count < 2)
        {
            return false;
        }

        for (var i = 0; i < words.Count - 1; i++)
        {
            var left = words[i];
            var right = words[i + 1];
            // Pairs shorter than four characters in total are skipped because short fused
            // fragments match too easily by chance; for example "a" + "b" never counts, while "ab"
            // + "cd" does.
            if (left.Length + right.Length < MinConcatLength || MeetAtSeparator(left, right))
            {
                continue;
            }

            // The first word has no predecessor, and IsTailOfPreviousWord treats an empty previous
            // word as no match.
            var previous = i > 0 ? words[i - 1] : string.Empty;
            if (ContainsOnTokenBoundaries(currentFlat, left + right, previous))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The two tokens already end at a separator on their own, so joining them would not
    /// fuse distinct names.
    /// </summary>
    private static bool MeetAtSeparator(string left, string right)
    {
        // Callers pass words from SplitWords, which are never empty, so indexing the last and
        // first characters is in range.
        char leftEnd = left[left.Length - 1];
        if (leftEnd == '(' || leftEnd == ',')
        {
            return true;
        }

        char rightStart = right[0];
        return rightStart == ')' || rightStart == ',';
    }

    /// <summary>
    /// The concatenation appears at least once where it is not fused with a preceding
    /// identifier-part, or where the name text before it is the suffix of the previous word.
    /// </summary>
    private static bool ContainsOnTokenBoundaries(string text, string concat, string previous)
    {
        for (var index = text.IndexOf(concat, StringComparison.Ordinal);
            index >= 0;
            index = text.IndexOf(concat, index + 1, StringComparison.Ordinal))
        {
            // A match counts when it starts the text, follows a non-name character, begins with a
            // non-name character, or when the name text glued before it is the end of the
            // preceding original word, as in "x ab cd" flattened to "xabcd".
            if (index == 0
                || !DynamicSqlBlockMarker.IsNamePart(text[index - 1])
                || !DynamicSqlBlockMarker.IsNamePart(concat[0])
                || IsTailOfPreviousWord(text, index, previous))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The bytes from <paramref name="start"/> back to the start of its word are the
    /// suffix of <paramref name="previous"/>.
    /// </summary>
    private static bool IsTailOfPreviousWord(string text, int start, string previous)
    {
        var begin = start;
        while (begin > 0 && DynamicSqlBlockMarker.IsNamePart(text[begin - 1]))
        {
            begin--;
        }

        // When start is itself at a word boundary the substring is empty, and any non-empty
        // previous word ends with it, so the check passes.
        return previous.Length > 0 && previous.EndsWith(text.Substring(begin, start - begin), StringComparison.Ordinal);
    }

    /// <summary>
    /// Whitespace-separated tokens of <paramref name="text"/>.
    /// </summary>
    private static List<string> SplitWords(string text)
    {
        var words = new List<string>();
        var start = -1;
        for (var i = 0; i < text.Length; i++)
        {
            if (char.IsWhiteSpace(text[i]))
            {
                if (start >= 0)
                {
                    words.Add(text.Substring(start, i - start));
                    start = -1;
                }
            }
            else if (start < 0)
            {
                start = i;
            }
        }

        if (start >= 0)
        {
            words.Add(text.Substring(start));
        }

        return words;
    }

    /// <summary>
    /// True when a named marker that is not on the chain carries original text that does not
    /// match its current content.
    /// </summary>
    private static bool HasPollutedForeignMarker(IEnumerable<DynamicSqlNode> children, IReadOnlyCollection<string> chainNames)
    {
        foreach (var child in children)
        {
            if (child is not DynamicSqlMarker marker)
            {
                continue;
            }

            var nextChain = chainNames;
            // Only bare variable hints extend the chain for their descendants; other markers pass
            // the chain unchanged.
            if (marker.IsBareVarHint && !string.IsNullOrEmpty(marker.Name))
            {
                nextChain = chainNames.Concat(new[] { marker.Name }).ToArray();
            }

            var isNameless = marker.IsBareVarHint || marker.IsBranchWrap || string.IsNullOrEmpty(marker.Name);
            // The chain comparison ignores case, while a null name is treated as nameless before
            // this matters.
            var onChain = chainNames.Contains(marker.Name, StringComparer.OrdinalIgnoreCase);

            if (!isNameless && !onChain
                && !string.IsNullOrEmpty(marker.OriginalInnerText)
                && ContentDiffersFromOriginal(marker))
            {
                return true;
            }

            if (HasPollutedForeignMarker(marker.Children, nextChain))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Nested markers keyed by name and id, with the right separator of each occurrence
    /// compared against the same occurrence on the original side.
    /// </summary>
    private static bool HasPollutedNestedMarker(
        IEnumerable<DynamicSqlNode> currentChildren,
        IEnumerable<DynamicSqlNode> originalChildren)
    {
        var currentMarkers = CollectRightSeparators(currentChildren);
        if (currentMarkers.Count == 0)
        {
            return false;
        }

        var originalSeparators = new Dictionary<(string Name, int Id), List<string>>();
        foreach (var (marker, separator) in CollectRightSeparators(originalChildren))
        {
            var key = (marker.Name, marker.Id);
            if (!originalSeparators.TryGetValue(key, out var separators))
            {
                separators = new List<string>();
                originalSeparators[key] = separators;
            }

            separators.Add(separator);
        }

        var seen = new Dictionary<(string Name, int Id), int>();
        foreach (var (marker, separator) in currentMarkers)
        {
            var key = (marker.Name, marker.Id);
            // The occurrence counter pairs the n-th current marker with the n-th original marker
            // of the same name and id.
            var index = seen.GetValueOrDefault(key);
            seen[key] = index + 1;

            // A lost separator head alone is not enough; the marker's content must also have
            // drifted from its own original.
            if (originalSeparators.TryGetValue(key, out var expected)
                && index < expected.Count
                && LostSeparatorHead(separator, expected[index])
                && ContentDiffersFromOriginal(marker))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every named marker that carries original text, paired with the non-whitespace
    /// projection of the separator text that followed it: between consecutive markers, or — for
    /// the last one — between the marker and the end of its parent.
    /// </summary>
    private static List<(DynamicSqlMarker Marker, string Separator)> CollectRightSeparators(
        IEnumerable<DynamicSqlNode> children)
    {
        var result = new List<(DynamicSqlMarker, string)>();
        DynamicSqlMarker? last = null;
        var pending = new StringBuilder();

        void Close()
        {
            if (last != null)
            {
                result.Add((last, NonWhitespaceProjection(pending.ToString())));
            }

            last = null;
            pending.Clear();
        }

        void Walk(IEnumerable<DynamicSqlNode> nodes)
        {
            foreach (var child in nodes)
            {
                if (child is DynamicSqlLiteral literal)
                {
                    pending.Append(literal.Text);
                    continue;
                }

                // Named markers end the running separator; unnamed, hint and wrap markers are
                // walked through so their literals join the separator of the enclosing named
                // marker.
                if (child is DynamicSqlMarker { IsBareVarHint: false, IsBranchWrap: false, Name: { Length: > 0 } } marker)
                {
                    Close();
                    // A named marker without original text still closes the previous separator but
                    // starts no new one, so the text after it is dropped.
                    if (!string.IsNullOrEmpty(marker.OriginalInnerText))
                    {
                        last = marker;
                    }

                    continue;
                }

                if (child is DynamicSqlMarker unnamed)
                {
                    Walk(unnamed.Children);
                }
            }
        }

        Walk(children);
        Close();
        return result;
    }

    /// <summary>
    /// <paramref name="current"/>'s right separator dropped the leading bytes
    /// <paramref name="original"/> still carries.
    /// </summary>
    private static bool LostSeparatorHead(string current, string original)
        => current.Length < original.Length && original.EndsWith(current, StringComparison.Ordinal);

    /// <summary>
    /// True when <paramref name="marker"/>'s current content no longer matches its own
    /// original text.
    /// </summary>
    private static bool ContentDiffersFromOriginal(DynamicSqlMarker marker)
    {
        var originalFlat = marker.OriginalInnerText;
        if (originalFlat.Contains("/*<<", StringComparison.Ordinal))
        {
            originalFlat = Flatten(new DynamicSqlBlockMarker.Parser().Parse(originalFlat).Children);
        }

        return !EqualIgnoringWhitespace(Flatten(marker.Children), originalFlat);
    }

    /// <summary>
    /// The original is long enough and the current text kept less than half of its
    /// non-whitespace characters.
    /// </summary>
    private static bool LooksLikeContentTruncation(string originalFlat, string currentFlat)
    {
        var originalLength = NonWhitespaceLength(originalFlat);
        // Originals under 30 non-whitespace characters are never judged truncated, since small
        // ranges shrink by half too easily.
        if (originalLength < MinOriginalNwsLength)
        {
            return false;
        }

        // A shrink that introduces a bare `?` placeholder collapsed the range on
        // purpose — keep the rendered children.
        if (currentFlat.IndexOf('?') >= 0 && originalFlat.IndexOf('?') < 0)
        {
            return false;
        }

        // Strictly less than half: with 40 original characters, 19 kept triggers truncation and 20
        // does not.
        return NonWhitespaceLength(currentFlat) * 2 < originalLength;
    }

    /// <summary>
    /// The count of non-whitespace characters in <paramref name="text"/>.
    /// </summary>
    private static int NonWhitespaceLength(string text)
    {
        var count = 0;
        for (var i = 0; i < text.Length; i++)
        {
            if (!char.IsWhiteSpace(text[i]))
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// The (id, name) keys appearing in <paramref name="currentChildren"/> are not the same
    /// set as those in <paramref name="originalChildren"/> — a round trip changed which
    /// markers live in this displaced range.
    /// </summary>
    private static bool HasMarkerSetMismatch(IEnumerable<DynamicSqlNode> currentChildren, IEnumerable<DynamicSqlNode> originalChildren)
    {
        var originalKeys = new HashSet<MarkerKey>();
        CollectMarkerKeys(originalChildren, originalKeys);

        var currentKeys = new HashSet<MarkerKey>();
        CollectMarkerKeys(currentChildren, currentKeys);

        // Duplicates collapse in the sets, so a key repeated a different number of times on each
        // side still counts as matching.
        return !originalKeys.SetEquals(currentKeys);
    }

    /// <summary>
    /// Adds the (id, name) key of every marker in <paramref name="children"/>, at any depth,
    /// to <paramref name="sink"/>.
    /// </summary>
    private static void CollectMarkerKeys(IEnumerable<DynamicSqlNode> children, HashSet<MarkerKey> sink)
    {
        var collector = new MarkerKeyCollector(sink);
        foreach (var child in children)
        {
            child.Accept(collector);
        }
    }

    /// <summary>
    /// Finds the single <see cref="DynamicSqlMarker.IsBranchWrap"/> marker among
    /// <paramref name="children"/>. Returns false when there is none, when a second wrap
    /// appears, or when a marker that is not a wrap appears.
    /// </summary>
    public static bool TryFindSingleBranchWrap(IList<DynamicSqlNode> children, out DynamicSqlMarker wrap)
    {
        var finder = new BranchWrapFinder();
        foreach (var child in children)
        {
            if (!child.Accept(finder))
            {
                wrap = null!;
                return false;
            }
        }

        // A list with only literals leaves Candidate null, which returns false with wrap set to
        // null.
        wrap = finder.Candidate!;
        return finder.Candidate is not null;
    }

    /// <summary>
    /// Concatenates the literal text of every node in <paramref name="children"/>, at any
    /// depth, in document order.
    /// </summary>
    internal static string Flatten(IEnumerable<DynamicSqlNode> children)
    {
        var sb = new StringBuilder();
        var visitor = new FlattenVisitor(sb);
        foreach (var child in children)
        {
            child.Accept(visitor);
        }

        return sb.ToString();
    }

    /// <summary>
    /// True when <paramref name="a"/> and <paramref name="b"/> have the same non-whitespace
    /// characters in the same order. Tolerates the whitespace-boundary differences round
    /// trips introduce without treating those as content edits.
    /// </summary>
    private static bool EqualIgnoringWhitespace(string a, string b)
    {
        int i = 0, j = 0;
        while (i < a.Length && j < b.Length)
        {
            // Whitespace is skipped independently on each side, so "a b" equals "ab"; trailing
            // whitespace on either side is consumed after the loop.
            if (char.IsWhiteSpace(a[i])) { i++; continue; }
            if (char.IsWhiteSpace(b[j])) { j++; continue; }
            if (a[i] != b[j]) return false;
            i++; j++;
        }

        while (i < a.Length && char.IsWhiteSpace(a[i])) i++;
        while (j < b.Length && char.IsWhiteSpace(b[j])) j++;
        return i == a.Length && j == b.Length;
    }

    private sealed class FlattenVisitor : IDynamicSqlNodeAction
    {
        private readonly StringBuilder _sb;

        public FlattenVisitor(StringBuilder sb)
        {
            _sb = sb;
        }

        public void VisitLiteral(DynamicSqlLiteral node)
        {
            _sb.Append(node.Text);
        }

        public void VisitMarker(DynamicSqlMarker node)
        {
            foreach (var child in node.Children)
            {
                child.Accept(this);
            }
        }
    }

    /// <summary>
    /// Visitor that records the first <see cref="DynamicSqlMarker.IsBranchWrap"/> marker
    /// visited and aborts on a second one or on any other marker, exposing the result via
    /// <see cref="Candidate"/>.
    /// </summary>
    private sealed class BranchWrapFinder : IDynamicSqlNodeVisitor<bool>
    {
        /// <summary>
        /// The branch-wrap marker visited, or null if no visit has found one yet.
        /// </summary>
        public DynamicSqlMarker? Candidate { get; private set; }

        /// <summary>
        /// Continues the traversal at a literal leaf without recording a match.
        /// </summary>
        public bool VisitLiteral(DynamicSqlLiteral node) => true;

        /// <summary>
        /// Records a first wrap marker; aborts the traversal on a marker that is not a wrap
        /// or on a second wrap marker.
        /// </summary>
        public bool VisitMarker(DynamicSqlMarker node)
        {
            if (Candidate is not null || !node.IsBranchWrap)
            {
                return false;
            }

            Candidate = node;
            return true;
        }
    }

    /// <summary>
    /// The (Id, Name) identity of a <see cref="DynamicSqlMarker"/>.
    /// </summary>
    private readonly record struct MarkerKey(int Id, string? Name);

    /// <summary>
    /// Visitor that records (Id, Name) of every <see cref="DynamicSqlMarker"/> encountered
    /// during traversal into a caller-owned set.
    /// </summary>
    private sealed class MarkerKeyCollector : IDynamicSqlNodeAction
    {
        private readonly HashSet<MarkerKey> _sink;

        public MarkerKeyCollector(HashSet<MarkerKey> sink)
        {
            _sink = sink;
        }

        public void VisitLiteral(DynamicSqlLiteral node)
        {
        }

        public void VisitMarker(DynamicSqlMarker node)
        {
            _sink.Add(new MarkerKey(node.Id, node.Name));
            foreach (var child in node.Children)
            {
                child.Accept(this);
            }
        }
    }
}
