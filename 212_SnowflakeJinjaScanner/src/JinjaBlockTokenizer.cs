/*
 * Breaks the inside of one expression or statement block into a lazily produced token stream of
 * whitespace runs, quoted strings, identifiers, digit runs, parentheses, commas, dots and
 * one-character operators. An index walks the block's raw text from just after the opening
 * delimiter to just before the closing one. A private state object advances absolute position,
 * line and column in step with it, so each token records where its first character sits in the
 * whole input.
 */
namespace Snowflake.Jinja.Scanner;

public static class JinjaBlockTokenizer
{
    public static IEnumerable<JinjaToken> TokenizeInner(JinjaBlock block)
    {
        if (block.Kind != JinjaBlockKind.Expression && block.Kind != JinjaBlockKind.Statement)
            yield break;

        string raw = block.RawText;
        // innerEndIdx is the first index of the closing delimiter, so a block with no inner text
        // yields nothing, e.g. RawText "{{}}" with OpenLen 2 and CloseLen 2 gives 2 <= 2.
        int innerEndIdx = raw.Length - block.CloseLen;
        if (innerEndIdx <= block.OpenLen)
            yield break;

        // Counting starts right after the opening delimiter; adding OpenLen to the column assumes
        // the delimiter itself holds no line break.
        var state = new TokenizerState(block.Position + block.OpenLen, block.Line, block.Column + block.OpenLen);
        int idx = block.OpenLen;
        while (idx < innerEndIdx)
        {
            char c = raw[idx];
            if (IsAsciiSpace(c))
            {
                int start = idx;
                // Every branch captures position, line and column before advancing, so each token
                // is stamped with the location of its first character.
                int pos = state.Position;
                int line = state.Line;
                int col = state.Column;
                while (idx < innerEndIdx && IsAsciiSpace(raw[idx]))
                {
                    state.Advance(raw[idx]);
                    idx++;
                }
                yield return new JinjaToken(JinjaTokenKind.Whitespace,
                    raw[start..idx], pos, line, col, false, false);
            }
            else if (c is '\'' or '"')
            {
                int start = idx;
                int pos = state.Position;
                int line = state.Line;
                int col = state.Column;
                char quote = c;
                state.Advance(c);
                idx++;
                // If no closing quote appears before innerEndIdx, the token stops at the closing
                // delimiter and keeps its unterminated text.
                while (idx < innerEndIdx)
                {
                    char x = raw[idx];
                    // A backslash consumes itself and the next character, so an escaped quote does
                    // not end the string; a backslash that is the last inner character is consumed
                    // as plain text.
                    if (x == '\\' && idx + 1 < innerEndIdx)
                    {
                        state.Advance(x);
                        idx++;
                        state.Advance(raw[idx]);
                        idx++;
                        continue;
                    }
                    if (x == quote)
                    {
                        state.Advance(x);
                        idx++;
                        break;
                    }
                    state.Advance(x);
                    idx++;
                }
                yield return new JinjaToken(JinjaTokenKind.StringLit,
                    raw[start..idx], pos, line, col, false, false);
            }
            else if (IsIdentifierStart(c))
            {
                int start = idx;
                int pos = state.Position;
                int line = state.Line;
                int col = state.Column;
                while (idx < innerEndIdx && IsIdentifierPart(raw[idx]))
                {
                    state.Advance(raw[idx]);
                    idx++;
                }
                yield return new JinjaToken(JinjaTokenKind.Identifier,
                    raw[start..idx], pos, line, col, false, false);
            }
            else if (c is >= '0' and <= '9')
            {
                int start = idx;
                int pos = state.Position;
                int line = state.Line;
                int col = state.Column;
                // Dots are accepted anywhere in the run, so "1.5" and "1.2.3" each become one
                // Number token; a leading dot goes to the Dot branch instead.
                while (idx < innerEndIdx && (raw[idx] is >= '0' and <= '9' || raw[idx] == '.'))
                {
                    state.Advance(raw[idx]);
                    idx++;
                }
                yield return new JinjaToken(JinjaTokenKind.Number,
                    raw[start..idx], pos, line, col, false, false);
            }
            else if (c == '(')
            {
                int pos = state.Position; int line = state.Line; int col = state.Column;
                state.Advance(c); idx++;
                yield return new JinjaToken(JinjaTokenKind.LParen, "(", pos, line, col, false, false);
            }
            else if (c == ')')
            {
                int pos = state.Position; int line = state.Line; int col = state.Column;
                state.Advance(c); idx++;
                yield return new JinjaToken(JinjaTokenKind.RParen, ")", pos, line, col, false, false);
            }
            else if (c == ',')
            {
                int pos = state.Position; int line = state.Line; int col = state.Column;
                state.Advance(c); idx++;
                yield return new JinjaToken(JinjaTokenKind.Comma, ",", pos, line, col, false, false);
            }
            else if (c == '.')
            {
                int pos = state.Position; int line = state.Line; int col = state.Column;
                state.Advance(c); idx++;
                yield return new JinjaToken(JinjaTokenKind.Dot, ".", pos, line, col, false, false);
            }
            else
            {
                // Any other character, such as '=', '|' or '{', becomes a one-character Operator
                // token, so "==" yields two tokens.
                int pos = state.Position;
                int line = state.Line;
                int col = state.Column;
                state.Advance(c);
                idx++;
                yield return new JinjaToken(JinjaTokenKind.Operator, c.ToString(),
                    pos, line, col, false, false);
            }
        }
    }

    private static bool IsAsciiSpace(char c) => c is ' ' or '\t' or '\r' or '\n';

    /// <summary>
    /// ASCII only: letters and underscore start an identifier and digits may follow, so a non-ASCII
    /// letter falls through to the Operator branch.
    /// </summary>
    private static bool IsIdentifierStart(char c) =>
        c == '_' || c is >= 'a' and <= 'z' || c is >= 'A' and <= 'Z';

    private static bool IsIdentifierPart(char c) =>
        IsIdentifierStart(c) || c is >= '0' and <= '9';

    /// <summary>
    /// Cursor shared by every branch of TokenizeInner; line and column stay correct only if it sees
    /// each consumed character once and in order.
    /// </summary>
    private sealed class TokenizerState(int position, int line, int column)
    {
        private bool lastWasCr;

        public int Position { get; private set; } = position;
        public int Line { get; private set; } = line;
        public int Column { get; private set; } = column;

        public void Advance(char consumed)
        {
            Position++;
            if (consumed == '\n')
            {
                if (!lastWasCr) { Line++; Column = 1; }
                lastWasCr = false;
                return;
            }
            if (consumed == '\r')
            {
                Line++; Column = 1; lastWasCr = true;
                return;
            }
            Column++;
            lastWasCr = false;
        }
    }
}
