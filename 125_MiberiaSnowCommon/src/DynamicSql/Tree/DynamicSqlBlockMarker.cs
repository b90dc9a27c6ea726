// Added: the first commit uses this class (DynamicSqlBlockAssembler, DynamicSqlLiteralSourceReader,
// DynamicSqlMarkerOutline, OriginalShapeSelector, SplicedVariableReader) but does not hold it, nor the code
// that writes the markers; written from these callers and from the marker forms MarkerCommentFilter and
// DynamicSqlExprReplacer recognise (`/*<<...*/` opens a marker, `/*>>...*/` closes it, an `UNRESOLVED:`
// flag right after the prefix, `BARE:` for a bare variable hint).
//
// Marked text, as this parser reads it:
//   text   := (literal | marker)*
//   marker := "/*<<" head "*/" text "/*>>" [head] "*/"      a marker around the text it stands for
//           | "/*<<" head ">>*/"                            a marker with no content
//   head   := ["UNRESOLVED:"] ["BARE:" | "BRANCH:"] [id ":"] name
// where id is a decimal number and name the rest of the head (trimmed). A close marker that opens nothing,
// or an open marker that is never closed, is kept as literal text and flags the root as salvaged.
using System.Text;

namespace Miberia.Snow.Common.DynamicSql.Tree;

/// <summary>The marker syntax of the text a dynamic SQL block is printed to.</summary>
public static class DynamicSqlBlockMarker
{
    public const string OpenPrefix = "/*<<";
    public const string ClosePrefix = "/*>>";
    public const string CommentEnd = "*/";
    public const string EmptyMarkerEnd = ">>*/";
    public const string UnresolvedFlag = "UNRESOLVED:";
    public const string BareFlag = "BARE:";
    public const string BranchFlag = "BRANCH:";

    /// <summary>Whether <paramref name="c"/> can be part of a variable or object name.</summary>
    public static bool IsNamePart(char c) => char.IsLetterOrDigit(c) || c is '_' or '@' or '#' or '$';

    /// <summary>Whether <paramref name="c"/> can start a variable or object name (099 reads names in dynamic SQL).</summary>
    public static bool IsNameStart(char c) => char.IsLetter(c) || c is '_' or '@' or '#';

    /// <summary>The payload of a <c>~src=</c> branch origin marker: the branch's text as Base64 of its UTF-8 bytes.</summary>
    public static class SourceCodec
    {
        /// <summary>The branch text, or null when the payload is not valid Base64.</summary>
        public static string Decode(string payload)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(payload));
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The static text of marked text: each marker, with the runtime text it stands for, becomes the model slot
    /// character '\u0001' (the branch graft policies read the verb skeleton and its name slot from it).
    /// </summary>
    public static string ExtractStaticSkeleton(string text)
    {
        var skeleton = new StringBuilder();
        foreach (var node in new Parser().Parse(text).Children)
        {
            skeleton.Append(node is DynamicSqlLiteral literal ? literal.Text : "\u0001");
        }

        return skeleton.ToString();
    }

    /// <summary>Whether a marker is glued to a name: a name character right before an opening marker or right after a closing one.</summary>
    public static bool SplitsLexicalRun(string text)
    {
        text ??= string.Empty;
        for (int i = text.IndexOf(OpenPrefix, StringComparison.Ordinal); i >= 0; i = text.IndexOf(OpenPrefix, i + 1, StringComparison.Ordinal))
        {
            if (i > 0 && IsNamePart(text[i - 1]))
            {
                return true;
            }

            // A marker with no content closes itself.
            int end = text.IndexOf(CommentEnd, i + OpenPrefix.Length, StringComparison.Ordinal);
            if (end >= 0 && text.AsSpan(i, end - i + CommentEnd.Length).EndsWith(EmptyMarkerEnd, StringComparison.Ordinal)
                && end + CommentEnd.Length < text.Length && IsNamePart(text[end + CommentEnd.Length]))
            {
                return true;
            }
        }

        for (int i = text.IndexOf(ClosePrefix, StringComparison.Ordinal); i >= 0; i = text.IndexOf(ClosePrefix, i + 1, StringComparison.Ordinal))
        {
            int end = text.IndexOf(CommentEnd, i + ClosePrefix.Length, StringComparison.Ordinal);
            if (end >= 0 && end + CommentEnd.Length < text.Length && IsNamePart(text[end + CommentEnd.Length]))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>Parses marked text into a tree whose root stands for the whole text.</summary>
    internal sealed class Parser
    {
        private string text = string.Empty;
        private int position;
        private bool salvaged;

        public DynamicSqlMarker Parse(string markedText)
        {
            text = markedText ?? string.Empty;
            position = 0;
            salvaged = false;
            var children = ParseSequence(closing: false);
            var root = new DynamicSqlMarker { OriginalInnerText = text };
            root.Children.AddRange(children);
            root.HasSalvagedMarkers = salvaged;
            return root;
        }

        /// <summary>Reads literals and markers up to the end of the text, or up to a close marker when <paramref name="closing"/>.</summary>
        private List<DynamicSqlNode> ParseSequence(bool closing)
        {
            var nodes = new List<DynamicSqlNode>();
            var literal = new StringBuilder();
            while (position < text.Length)
            {
                if (At(ClosePrefix))
                {
                    if (closing)
                    {
                        break;
                    }

                    // A close marker that opens nothing stays as text.
                    salvaged = true;
                    var end = CommentEndAfter(position + ClosePrefix.Length);
                    literal.Append(text, position, end - position);
                    position = end;
                    continue;
                }

                if (At(OpenPrefix) && TryParseMarker(literal, out var marker))
                {
                    Flush(literal, nodes);
                    nodes.Add(marker);
                    continue;
                }

                literal.Append(text[position]);
                position++;
            }

            Flush(literal, nodes);
            return nodes;
        }

        private bool TryParseMarker(StringBuilder precedingLiteral, out DynamicSqlMarker marker)
        {
            marker = null;
            int start = position;
            int headStart = start + OpenPrefix.Length;
            int headEnd = text.IndexOf(CommentEnd, headStart, StringComparison.Ordinal);
            if (headEnd < 0)
            {
                // An open marker without its comment end stays as text.
                salvaged = true;
                return false;
            }

            string head = text.Substring(headStart, headEnd - headStart);
            int leading = CountBlanksBackward(precedingLiteral);
            if (head.EndsWith(">>", StringComparison.Ordinal))
            {
                // A marker with no content: "/*<<head>>*/".
                position = headEnd + CommentEnd.Length;
                marker = Build(head.Substring(0, head.Length - 2), string.Empty, leading, CountBlanksForward(position));
                return true;
            }

            position = headEnd + CommentEnd.Length;
            int innerStart = position;
            var children = ParseSequence(closing: true);
            if (!At(ClosePrefix))
            {
                // Never closed: the open marker and what follows go back to being text.
                salvaged = true;
                position = start;
                return false;
            }

            string inner = text.Substring(innerStart, position - innerStart);
            position = CommentEndAfter(position + ClosePrefix.Length);
            marker = Build(head, inner, leading, CountBlanksForward(position));
            marker.Children.AddRange(children);
            return true;
        }

        private static DynamicSqlMarker Build(string head, string inner, int leading, int trailing)
        {
            string rest = head.Trim();
            bool unresolved = TakeFlag(ref rest, UnresolvedFlag);
            bool bare = TakeFlag(ref rest, BareFlag);
            bool branch = !bare && TakeFlag(ref rest, BranchFlag);
            int id = 0;
            int colon = rest.IndexOf(':');
            if (colon > 0 && int.TryParse(rest.AsSpan(0, colon), out var parsedId))
            {
                id = parsedId;
                rest = rest.Substring(colon + 1).Trim();
            }

            return new DynamicSqlMarker
            {
                Id = id,
                Name = rest,
                IsUnresolved = unresolved,
                IsBareVarHint = bare,
                IsBranchWrap = branch,
                LeadingWhitespace = leading,
                TrailingWhitespace = trailing,
                OriginalInnerText = inner,
            };
        }

        private static bool TakeFlag(ref string head, string flag)
        {
            if (!head.StartsWith(flag, StringComparison.Ordinal))
            {
                return false;
            }

            head = head.Substring(flag.Length).Trim();
            return true;
        }

        private bool At(string prefix) => string.CompareOrdinal(text, position, prefix, 0, prefix.Length) == 0;

        /// <summary>The position after the comment end that follows <paramref name="from"/> (the end of the text when there is none).</summary>
        private int CommentEndAfter(int from)
        {
            int end = text.IndexOf(CommentEnd, from, StringComparison.Ordinal);
            return end < 0 ? text.Length : end + CommentEnd.Length;
        }

        private int CountBlanksForward(int from)
        {
            int count = 0;
            while (from + count < text.Length && text[from + count] is ' ' or '\t')
            {
                count++;
            }

            return count;
        }

        private static int CountBlanksBackward(StringBuilder literal)
        {
            int count = 0;
            while (count < literal.Length && literal[literal.Length - 1 - count] is ' ' or '\t')
            {
                count++;
            }

            return count;
        }

        private static void Flush(StringBuilder literal, List<DynamicSqlNode> nodes)
        {
            if (literal.Length > 0)
            {
                nodes.Add(new DynamicSqlLiteral(literal.ToString()));
                literal.Clear();
            }
        }
    }
}
