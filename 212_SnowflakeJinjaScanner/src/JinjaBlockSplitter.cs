using System;
using System.Collections.Generic;

namespace Snowflake.Jinja.Scanner;

/// <summary>
/// Stateful splitter that streams over a Jinja-heavy SQL string in a single pass,
/// emitting <see cref="JinjaBlock"/> records. String literals inside expression and
/// statement blocks are respected to avoid false closers; <c>{% raw %}</c> bodies
/// are skipped entirely.
/// </summary>
public static class JinjaBlockSplitter
{
    /// <summary>
    /// Splits <paramref name="text"/> into an ordered stream of blocks that,
    /// concatenated, reproduce the input verbatim.
    /// </summary>
    public static IEnumerable<JinjaBlock> Split(string text)
    {
        // The blocks are produced lazily. Each call to Split restarts from a new state, so
        // enumerating twice scans twice.
        var input = text ?? string.Empty;
        var pos = new SplitterState();

        // Every pass consumes at least one character, either as text or through an opener of
        // length 2 or more, so the loop always ends.
        while (pos.Position < input.Length)
        {
            // An opener at the current position starts a delimited block.
            var opener = TryMatchOpener(input, pos.Position, out var openLen, out var trimLeft);
            if (opener == OpenerKind.None)
            {
                var start = pos.Position;
                var eLine = pos.Line;
                var eCol = pos.Column;
                // Coalesce consecutive plain characters into a single text block.
                while (pos.Position < input.Length
                       && TryMatchOpener(input, pos.Position, out _, out _) == OpenerKind.None)
                {
                    pos.Advance(input[pos.Position]);
                }
                if (pos.Position > start)
                {
                    yield return new JinjaBlock(
                        JinjaBlockKind.Text,
                        input.Substring(start, pos.Position - start),
                        string.Empty,
                        start, eLine, eCol,
                        pos.Line, pos.Column,
                        OpenLen: 0, CloseLen: 0);
                }
                continue;
            }

            // Found an opener; consume it before scanning for the close.
            var openerLen = openLen;
            var position = pos.Position;
            var line = pos.Line;
            var column = pos.Column;

            for (var i = 0; i < openerLen; i++)
            {
                pos.Advance(input[position + i]);
            }

            // Scan the inner region for the matching close, respecting string literals.
            bool trimRight = false;
            int innerEnd;
            int closeLen;

            if (opener == OpenerKind.Comment)
            {
                // Comments skip quote handling, so a quote inside a comment never hides its #}.
                innerEnd = FindCommentClose(input, pos.Position, out closeLen);
            }
            else
            {
                var expectedCloseChar = opener == OpenerKind.Expression ? '}' : '%';
                // Statements close on %}, expressions on }}. A single } inside an expression does
                // not close it.
                innerEnd = FindDelimClose(input, pos.Position, expectedCloseChar, out closeLen, out trimRight);
            }

            // Closer may be missing near EOF; clamp and report zero close length.
            var innerEndEffective = innerEnd < 0 ? input.Length : innerEnd;
            var innerStart = pos.Position;

            while (pos.Position < innerEndEffective)
            {
                pos.Advance(input[pos.Position]);
            }

            var innerText = pos.Position > innerStart
                ? input.Substring(innerStart, pos.Position - innerStart)
                : string.Empty;

            // Consume the closer if present; otherwise mark the block as unclosed.
            if (innerEnd >= 0)
            {
                // Every character is passed through Advance so line and column stay right across
                // newlines inside the closer.
                for (var i = 0; i < closeLen; i++)
                {
                    pos.Advance(input[innerEnd + i]);
                }
            }
            else
            {
                closeLen = 0;
            }

            var totalLen = pos.Position - position;
            var blockKind = opener switch
            {
                OpenerKind.Expression => JinjaBlockKind.Expression,
                OpenerKind.Statement => JinjaBlockKind.Statement,
                OpenerKind.Comment => JinjaBlockKind.Comment,
                _ => JinjaBlockKind.Text
            };

            yield return new JinjaBlock(
                blockKind,
                input.Substring(position, totalLen),
                innerText,
                position, line, column,
                pos.Line, pos.Column,
                openerLen, closeLen,
                TrimLeft: trimLeft, TrimRight: trimRight);

            // {% raw %} ... {% endraw %}: emit the body as one pass-through block and skip it.
            if (blockKind == JinjaBlockKind.Statement && IsRawIdentifier(innerText))
            {
                var bodyStart = pos.Position;
                var bodyLine = pos.Line;
                var bodyCol = pos.Column;

                var bodyEnd = FindEndRawDelimiter(input, bodyStart);
                // With no endraw, the body runs to the end of the input and no further blocks are
                // produced.
                var effectiveBodyEnd = bodyEnd < 0 ? input.Length : bodyEnd;

                // An empty body, as in "{% raw %}{% endraw %}", produces no RawBody block.
                if (effectiveBodyEnd > bodyStart)
                {
                    while (pos.Position < effectiveBodyEnd) pos.Advance(input[pos.Position]);
                    yield return new JinjaBlock(
                        JinjaBlockKind.RawBody,
                        input.Substring(bodyStart, effectiveBodyEnd - bodyStart),
                        string.Empty,
                        bodyStart, bodyLine, bodyCol,
                        pos.Line, pos.Column,
                        OpenLen: 0, CloseLen: 0,
                        TrimLeft: false, TrimRight: false);
                }
                // Let the outer loop process the {% endraw ... %} that FindEndRawDelimiter pointed at.
                continue;
            }
        }
    }

    // ------------------------------------------------------------------
    // Opener matching
    // ------------------------------------------------------------------

    /// <summary>Which opener, if any, starts a block at a given position.</summary>
    private enum OpenerKind
    {
        /// <summary>No opener matched; the character belongs to a text block.</summary>
        None,

        /// <summary><c>{{</c> or <c>{{-</c></summary>
        Expression,

        /// <summary><c>{%</c> or <c>{%-</c></summary>
        Statement,

        /// <summary><c>{#</c></summary>
        Comment
    }

    /// <summary>
    /// Returns the kind of opener at <paramref name="pos"/>, filling
    /// <paramref name="length"/> (delimiter length including the trim
    /// marker, 0 if none) and <paramref name="trimLeft"/> (true when the
    /// opener carries the <c>-</c> marker).
    /// </summary>
    private static OpenerKind TryMatchOpener(string input, int pos, out int length, out bool trimLeft)
    {
        length = 0;
        trimLeft = false;

        // Checks bounds before indexing, so a "{" at the end of the input is treated as text.
        if (pos >= input.Length || input[pos] != '{') return OpenerKind.None;
        if (pos + 1 >= input.Length) return OpenerKind.None;

        var c = input[pos + 1];
        // A trim marker is recorded only when it follows directly after the brace pair.
        var hasTrim = pos + 2 < input.Length && input[pos + 2] == '-';

        switch (c)
        {
            case '%':
                length = hasTrim ? 3 : 2;
                trimLeft = hasTrim;
                return OpenerKind.Statement;

            case '#':
                // {# comments never carry a left-trim marker.
                length = 2;
                return OpenerKind.Comment;
        }

        // "{{" is checked after the switch. The result is the same as a third case.
        if (c == '{')
        {
            length = hasTrim ? 3 : 2;
            trimLeft = hasTrim;
            return OpenerKind.Expression;
        }

        return OpenerKind.None;
    }

    /// <summary>
    /// Finds the index of the matching delimiter close, starting at
    /// <paramref name="from"/>. Respects quoted string literals (with
    /// backslash escapes) so a <c>}}</c> or <c>%}</c> inside
    /// <c>'foo %}'</c> or <c>"x }} y"</c> does not falsely close the
    /// block. Returns -1 if no close found before EOF.
    /// </summary>
    /// <param name="expectedCloseChar">
    /// The character before <c>}</c> that signals a block close — typically
    /// <c>%</c> for statements, <c>}</c> for expressions. Plain <c>{expr}</c>
    /// (single brace) is NOT treated as an expression opener or a close,
    /// because it is a common SQL pattern for struct literals, map literals,
    /// and JSON-like text.
    /// This predicate accepts <c>-</c>+close (trim markers) and the single
    /// expected close char.
    /// </param>
    private static int FindDelimClose(string input, int from, char expectedCloseChar,
                                      out int closeLen, out bool trimRight)
    {
        closeLen = 0;
        trimRight = false;
        var i = from;

        while (i < input.Length)
        {
            var c = input[i];

            // Skip quoted string literals entirely, respecting backslash escapes.
            if (c == '\'' || c == '"')
            {
                var quote = c;
                i++;
                while (i < input.Length)
                {
                    // A backslash skips the next character, so \' does not end the literal. A
                    // quote left open swallows the rest of the input and the block ends up
                    // unclosed.
                    if (input[i] == '\\' && i + 1 < input.Length) { i += 2; continue; }
                    if (input[i] == quote) { i++; break; }
                    i++;
                }
                continue;
            }

            // Trim-marked close: -}} or -%}
            if (c == '-' && i + 2 < input.Length && input[i + 1] == expectedCloseChar && input[i + 2] == '}')
            {
                closeLen = 3;
                trimRight = true;
                return i;
            }

            // Normal close: }} or %} (expectedCloseChar + })
            if (c == expectedCloseChar && i + 1 < input.Length && input[i + 1] == '}')
            {
                closeLen = 2;
                return i;
            }

            i++;
        }

        return -1;
    }

    /// <summary>
    /// Finds the comment's <c>#}</c>; a trailing <c>-#}</c> marker leaves
    /// its <c>-</c> in the inner text.
    /// </summary>
    private static int FindCommentClose(string input, int from, out int closeLen)
    {
        closeLen = 0;
        // Stops one before the end so that i + 1 is always in range.
        for (var i = from; i + 1 < input.Length; i++)
        {
            if (input[i] != '#' || input[i + 1] != '}') continue;
            closeLen = 2;
            return i;
        }
        return -1;
    }

    // ------------------------------------------------------------------
    // {% raw %} body scanning
    // ------------------------------------------------------------------

    /// <summary>
    /// True when the inner text starts with the identifier <c>raw</c> (after
    /// leading whitespace): the statement that opens a
    /// <c>{% raw %}…{% endraw %}</c> region.
    /// </summary>
    private static bool IsRawIdentifier(string innerText)
    {
        var i = 0;
        while (i < innerText.Length && IsAsciiSpace(innerText[i])) i++;
        var start = i;
        while (i < innerText.Length && IsIdentifierPart(innerText[i])) i++;
        // Requires exactly three identifier characters, so "rawx" or "ra" do not open a raw
        // region.
        return i - start == 3
               && innerText[start] == 'r'
               && innerText[start + 1] == 'a'
               && innerText[start + 2] == 'w';
    }

    /// <summary>
    /// Finds the start of the next <c>{% endraw %}</c> statement,
    /// accepting any whitespace (including newlines) and either optional
    /// trim marker on both sides; -1 when there is none before EOF.
    /// </summary>
    internal static int FindEndRawDelimiter(string input, int from)
    {
        for (var i = from; i + 1 < input.Length; i++)
        {
            if (input[i] != '{' || input[i + 1] != '%') continue;
            var j = i + 2;
            // Only one trim "-" is allowed right after "{%". Whitespace may follow it.
            if (j < input.Length && input[j] == '-') j++;
            while (j < input.Length && IsAsciiSpace(input[j])) j++;
            // Needs room for the six letters of "endraw". A shorter tail fails here, and the loop
            // keeps scanning forward.
            if (j + 6 > input.Length) continue;
            if (input[j] != 'e' || input[j + 1] != 'n' || input[j + 2] != 'd'
                || input[j + 3] != 'r' || input[j + 4] != 'a' || input[j + 5] != 'w') continue;
            var k = j + 6;
            // The word must end after "endraw", so "endrawx" is skipped as an identifier.
            if (k < input.Length && IsIdentifierPart(input[k])) continue;
            while (k < input.Length && IsAsciiSpace(input[k])) k++;
            if (k < input.Length && input[k] == '-') k++;
            // Returns the index of the "{" so that the outer loop lexes the endraw statement
            // itself as an ordinary block.
            if (k + 1 < input.Length && input[k] == '%' && input[k + 1] == '}')
                return i;
        }
        return -1;
    }

    internal static bool IsAsciiSpace(char c) =>
        c is ' ' or '\t' or '\r' or '\n';

    internal static bool IsIdentifierStart(char c) =>
        c is '_' or >= 'a' and <= 'z' or >= 'A' and <= 'Z';

    internal static bool IsIdentifierPart(char c) =>
        IsIdentifierStart(c) || c is >= '0' and <= '9';

    // ------------------------------------------------------------------
    // Per-file position tracking
    // ------------------------------------------------------------------

    /// <summary>
    /// Mutable position tracker: character offset plus 1-based line/column, with
    /// CRLF, LF, and CR all advancing the line counter.
    /// </summary>
    private sealed class SplitterState
    {
        /// <summary>0-based offset of the next character to consume.</summary>
        public int Position { get; private set; }

        /// <summary>1-based line of <see cref="Position"/>.</summary>
        public int Line { get; private set; } = 1;

        /// <summary>1-based column of <see cref="Position"/>.</summary>
        public int Column { get; private set; } = 1;

        /// <summary>
        /// This flag remembers a CR so that the LF of a CRLF pair does not count a second line.
        /// </summary>
        private bool _lastWasCr;

        /// <summary>
        /// Marks the character at <see cref="Position"/> as consumed and
        /// updates line/column.
        /// </summary>
        /// <param name="consumed">The consumed character, used to advance the line/column counters.</param>
        public void Advance(char consumed)
        {
            Position++;
            if (consumed == '\n')
            {
                // After a CR, the line has already advanced. The LF only clears the flag, so CRLF
                // counts as one line and the column stays at 1.
                if (!_lastWasCr)
                {
                    Line++;
                    Column = 1;
                }
                _lastWasCr = false;
                return;
            }
            if (consumed == '\r')
            {
                Line++;
                Column = 1;
                _lastWasCr = true;
                return;
            }
            Column++;
            _lastWasCr = false;
        }
    }
}
