using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Languages;

/// <summary>
/// Counts how many rows a <c>RETURNS ARRAY</c> UDF returns by tracing the converted Snowflake
/// body as structured flow rather than counting <c>RETURN_ARR := array_append(...)</c> statements.
///
/// The tracer walks the converted body and keeps one frame per open construct. An append that
/// follows a <c>RETURN</c> makes the count unknown. An append contributes exactly one row only
/// while every enclosing construct is a plain block. An append inside a loop body, an
/// <c>IF</c> / <c>CASE</c> branch, or an exception handler makes the count unknown.
///
/// Only the shapes this converter emits are modeled. Statements that do not balance make the
/// count unknown rather than a guess.
/// </summary>
internal static partial class ReturnsArrayResultSetCounter
{
    public static int Count(string convertedDdl)
    {
        // Comments and quoted text are blanked first so keywords or appends inside them never open
        // frames or add rows.
        var code = StripCommentsAndLiterals(convertedDdl);
        if (!ReturnsArrayRegex().IsMatch(code))
        {
            // A body that never declares RETURNS ARRAY yields zero rows, not an unknown count.
            return 0;
        }

        // An unprovable count is reported as zero, the same as no rows.
        return CountUnconditionalAppends(code) ?? 0;
    }

    [GeneratedRegex(@"\bRETURNS\s+ARRAY\b", RegexOptions.IgnoreCase)]
    private static partial Regex ReturnsArrayRegex();

    // Tokens that open or close a construct, plus spans that only look like one:
    // `IF [NOT] EXISTS`, `BEGIN TRANSACTION | TRAN | WORK`, `CURSOR FOR`, the `REPEAT(` string
    // function and (UN)PIVOT clauses (matched with their balanced parentheses) are consumed
    // without opening a frame.
    [GeneratedRegex(
        @"\b(?:
    END \s+ (?<closer> IF | WHILE | FOR | LOOP | REPEAT | CASE ) \b
  | (?<handler> EXCEPTION \s+ WHEN ) \b
  | (?<append> array_append \s* \( \s* return_arr \s* , )
  | IF \s+ (?: NOT \s+ )? EXISTS \b
  | BEGIN \s+ (?: TRANSACTION | TRAN | WORK ) \b
  | CURSOR \s+ FOR \b
  | REPEAT \s* \(
  | (?:UN)?PIVOT \s* \( (?> [^()]+ | \( (?<depth>) | \) (?<-depth>) )* (?(depth)(?!)) \)
  | (?<keyword> BEGIN | END | CASE | IF | WHILE | FOR | LOOP | REPEAT | DO | RETURN ) \b
)",
        RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace)]
    private static partial Regex TokenRegex();

    // An exception section whose every handler body is made only of `RAISE` statements.
    [GeneratedRegex(
        @"\A\s*EXCEPTION(?:\s+WHEN\s+\w+(?:\s+OR\s+\w+)*\s+THEN(?:\s+RAISE\b[^;]*;)+)+\s*\z",
        RegexOptions.IgnoreCase)]
    private static partial Regex ReraiseOnlyHandlerRegex();

    /// <summary>
    /// Walks the code once and returns how many rows reach the result set, or <c>null</c> when no
    /// single exact count is provable.
    /// </summary>
    private static int? CountUnconditionalAppends(string code)
    {
        var frames = new Stack<OpenFrame>();
        var parserUnsupported = false;
        var postReturnAppend = false;
        var unconditionalAppends = 0;

        foreach (Match token in TokenRegex().Matches(code))
        {
            if (token.Groups["append"].Success)
            {
                // A single append under any non-block frame, or after any RETURN, makes the whole
                // count unknown, not just that append.
                if (postReturnAppend || frames.Any(frame => frame.Kind != Frame.Block))
                {
                    return null;
                }

                foreach (var frame in frames)
                {
                    // Every open frame is marked, so an enclosing handler later knows rows were
                    // appended before it.
                    frame.ContainsAppend = true;
                }

                unconditionalAppends++;
                continue;
            }

            if (token.Groups["closer"].Success)
            {
                // END CASE must close a CASE frame; END IF, WHILE, FOR, LOOP and REPEAT all close
                // a Conditional frame.
                var closed = token.Groups["closer"].Value.Equals("CASE", System.StringComparison.OrdinalIgnoreCase)
                    ? Frame.Case
                    : Frame.Conditional;
                // A closer with nothing open, or of the wrong kind, means unbalanced structure, so
                // the count is unknown.
                if (!frames.TryPop(out var opened) || opened.Kind != closed)
                {
                    return null;
                }

                continue;
            }

            if (token.Groups["handler"].Success)
            {
                // EXCEPTION WHEN turns the open block into a handler frame; it carries the block's
                // append flag so its END can check it.
                if (!frames.TryPop(out var opened) || opened.Kind != Frame.Block)
                {
                    return null;
                }

                frames.Push(new OpenFrame(Frame.Handler, token.Index) { ContainsAppend = opened.ContainsAppend });
                continue;
            }

            if (!token.Groups["keyword"].Success)
            {
                continue;
            }

            var keyword = token.Groups["keyword"].Value.ToUpperInvariant();
            switch (keyword)
            {
                case "BEGIN":
                    frames.Push(new OpenFrame(Frame.Block, token.Index));
                    break;
                case "CASE":
                    frames.Push(new OpenFrame(Frame.Case, token.Index));
                    break;
                case "END":
                    // A plain END cannot close an IF or loop; those need their typed END, so this
                    // is treated as unbalanced.
                    if (!frames.TryPop(out var opened) || opened.Kind == Frame.Conditional)
                    {
                        return null;
                    }

                    if (opened.Kind == Frame.Handler && opened.ContainsAppend)
                    {
                        // Rows appended before a handler only count when the handler does
                        // nothing but re-raise.
                        var handlerBody = code[opened.Start..token.Index];
                        // For example `EXCEPTION WHEN OTHER THEN RAISE;` keeps the count, while a
                        // handler that returns or assigns makes it unknown.
                        if (!ReraiseOnlyHandlerRegex().IsMatch(handlerBody))
                        {
                            return null;
                        }
                    }

                    break;
                case "IF" or "REPEAT":
                    frames.Push(new OpenFrame(Frame.Conditional, token.Index));
                    break;
                case "WHILE" or "FOR":
                    frames.Push(new OpenFrame(Frame.Conditional, token.Index));
                    // Set until DO or LOOP arrives; it stops the loop's own LOOP keyword from
                    // opening a second frame.
                    parserUnsupported = true; // the LOOP keyword that follows belongs to this frame
                    break;
                case "DO":
                    // A `WHILE ... DO` / `FOR ... DO` body takes no separate LOOP keyword.
                    parserUnsupported = false;
                    break;
                case "LOOP":
                    if (parserUnsupported)
                    {
                        // This LOOP is the body keyword of the WHILE or FOR frame already pushed,
                        // so no new frame is opened.
                        parserUnsupported = false;
                        break;
                    }

                    frames.Push(new OpenFrame(Frame.Conditional, token.Index));
                    break;
                case "RETURN":
                    // Any RETURN, even inside a branch, blocks counting of every later append.
                    postReturnAppend = true;
                    break;
            }
        }

        // Frames still open at the end mean unbalanced input, so no count is given.
        return frames.Count == 0 ? unconditionalAppends : null;
    }

    /// <summary>
    /// Replaces comments, double-quoted identifiers, and single-quoted literals with a single space.
    /// Otherwise a literal string that echoes the UDF's DDL would double-count every marker it
    /// contains, and a quoted name that happens to be a keyword would read as an opening block or
    /// a closing END with no matching partner. Backslash-escaped quotes stay inside strings.
    /// </summary>
    private static string StripCommentsAndLiterals(string sql)
    {
        var builder = new StringBuilder(sql.Length);
        var i = 0;
        while (i < sql.Length)
        {
            var current = sql[i];
            var next = i + 1 < sql.Length ? sql[i + 1] : '\0';
            // Both `--` and `//` start a line comment; the newline is kept so line structure
            // survives.
            if (current is '-' && next is '-' || current is '/' && next is '/')
            {
                // Line comment.
                var end = sql.IndexOf('\n', i);
                i = end < 0 ? sql.Length : end;
                builder.Append(' ');
            }
            else if (current is '/' && next is '*')
            {
                // An unterminated block comment consumes the rest of the input.
                var end = sql.IndexOf("*/", i + 2, System.StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                builder.Append(' ');
            }
            else if (current is '"' or '\'')
            {
                // Each quoted span becomes one space, keeping tokens on either side separate.
                i = SkipQuoted(sql, i, current);
                builder.Append(' ');
            }
            else
            {
                builder.Append(current);
                i++;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Returns the index just past the string or identifier that opens at <paramref name="start"/>.
    /// An unterminated quote runs to end of input. Backslash escapes are honored for string
    /// literals, and a doubled quote is an escaped quote inside the string or identifier.
    /// </summary>
    private static int SkipQuoted(string sql, int start, char quote)
    {
        var index = start + 1;
        while (index < sql.Length)
        {
            if (quote == '\'' && sql[index] == '\\')
            {
                // Skips the backslash and the escaped character, so `\'` does not end the string;
                // this can step past the end, which the loop bound handles.
                index += 2;
            }
            else if (sql[index] != quote)
            {
                index++;
            }
            else if (index + 1 < sql.Length && sql[index + 1] == quote)
            {
                // A doubled quote is an escaped quote, so scanning continues inside the span.
                index += 2;
            }
            else
            {
                return index + 1;
            }
        }

        return sql.Length;
    }

    private enum Frame { Block, Handler, Case, Conditional }

    /// <summary>
    /// Start is the token index, used to slice a handler's text from EXCEPTION up to its END.
    /// </summary>
    private sealed record OpenFrame(Frame Kind, int Start)
    {
        public bool ContainsAppend { get; set; }
    }
}
