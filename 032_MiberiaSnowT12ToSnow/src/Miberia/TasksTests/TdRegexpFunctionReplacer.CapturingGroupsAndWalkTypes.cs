/*
 * Holds helpers for the regexp function replacer. Replacement text is built as a list of literal
 * pieces and CHR calls, which are joined by nested concatenation. The pattern from a quoted
 * literal second argument is scanned to count capturing groups, so that a backreference digit
 * above that count can be spotted. Extended-mode patterns are rewritten by dropping whitespace and
 * # comments outside bracket expressions, while bracket contents are copied as written. The nested
 * types and enums carry column-source and pattern-walk state for the rest of the class.
 */
using System.ComponentModel.Composition;
using System.Globalization;
using System.Text;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.Snow.T12ToSnow.Utilities;

namespace Miberia.TasksTests;

public partial class TdRegexpFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// These two of the four supported regexp names are listed as not needing a collate function.
    /// </summary>
    private readonly List<string> doesntRequireCollateFunction =
    [
        "REGEXP_INSTR",
        "REGEXP_SIMILAR"
    ];

    /// <summary>
    /// Flushes pending literal text first so the pieces keep source order, then adds two CHR calls
    /// for the backslash; for example, pending "ab" gives the pieces 'ab', CHR(code), CHR(code).
    /// </summary>
    private static void AppendSeparatedBackslash(StringBuilder literal, List<SqlExpr> pieces)
    {
        FlushReplacementLiteral(literal, pieces);
        pieces.Add(SnowflakeCharacter(BackslashCodePoint));
        pieces.Add(SnowflakeCharacter(BackslashCodePoint));
    }

    /// <summary>
    /// An empty buffer adds nothing, so no empty literals appear between pieces; otherwise the text
    /// becomes one literal and the buffer is reused.
    /// </summary>
    private static void FlushReplacementLiteral(StringBuilder literal, List<SqlExpr> pieces)
    {
        if (literal.Length == 0)
            return;
        pieces.Add(Sql.LiteralExpr(literal.ToString()));
        literal.Clear();
    }

    /// <summary>
    /// Folds left to right: pieces a, b, c become Concatenation(Concatenation(a, b), c). One piece
    /// is returned as it is, and no pieces yield an empty string literal.
    /// </summary>
    private static SqlExpr ConcatenateReplacement(List<SqlExpr> pieces)
    {
        if (pieces.Count == 0)
            return Sql.LiteralExpr(string.Empty);
        SqlExpr result = pieces[0];
        for (int index = 1; index < pieces.Count; index++)
            result = Sql.Concatenation(result, pieces[index]);
        return result;
    }

    // Builds CHR(<code>).
    private static SqlFunctionExpr SnowflakeCharacter(int codePoint)
    {
        var arguments = new List<SqlArgumentBase> { Sql.Argument(Sql.LiteralExpr(codePoint)) };
        return Sql.FunctionExpr(Sql.SingleNameExpr("CHR"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Only 1 to 9 count as backreference digits; 0 does not.
    /// </summary>
    private static bool IsBackreferenceDigit(char value) => value is >= '1' and <= '9';

    /// <summary>
    /// An unknown (null) count never marks a group absent; with a count of 2, digit '3' is absent
    /// and '2' is not.
    /// </summary>
    private static bool IsAbsentCapturingGroup(char digit, int? capturingGroupCount)
        => capturingGroupCount is int count && digit - '0' > count;

    /// <summary>
    /// A count is produced only when the second argument is a literal whose text is wrapped in
    /// single quotes; a column, an expression, a missing argument or an unquoted literal gives
    /// null, meaning unknown. The text is unquoted and its backslashes are undoubled before
    /// counting.
    /// </summary>
    private static int? CapturingGroupCount(List<SqlArgumentBase> arguments)
    {
        if (arguments.Count >= 2
            && arguments[1] is SqlArgument { Expr: SqlLiteralExpr literalExpr })
        {
            string text = literalExpr.Literal.Text;
            return text.Length >= 2 && text[0] == '\'' && text[^1] == '\''
                ? CountCapturingGroups(UndoublePatternBackslashes(UnquoteSqlLiteral(text)))
                : null;
        }
        return null;
    }

    /// <summary>
    /// Turns each doubled backslash into one, so that an escaped parenthesis is read as an escape
    /// when the groups are counted.
    /// </summary>
    private static string UndoublePatternBackslashes(string patternText)
        => patternText.Replace("\\\\", "\\", StringComparison.Ordinal);

    // Counts the capturing groups of a pattern; escaped and bracketed
    // characters are skipped.
    private static int CountCapturingGroups(string pattern)
    {
        // Escapes are stepped over two characters at a time and bracket expressions are skipped
        // whole, so a '(' inside [()] or after a backslash is not counted; "(a)[(]" followed by an
        // escaped "(b)" counts 1.
        int count = 0;
        int index = 0;
        while (index < pattern.Length)
        {
            if (pattern[index] == '\\')
                index = SkipEscape(pattern, index);
            else if (pattern[index] == '[')
                index = SkipCharacterClass(pattern, index);
            else if (pattern[index] == '(')
            {
                if (IsCapturingGroup(pattern, index))
                    count++;
                index++;
            }
            else
                index++;
        }
        return count;
    }

    // An escape is backslash plus whichever character follows it; a trailing
    // lone backslash consumes itself alone.
    private static int SkipEscape(string text, int index)
        => Math.Min(index + 2, text.Length);

    // Plain groups and named groups ((?'name' and (?<name>) capture; the other
    // (? constructs do not.
    private static bool IsCapturingGroup(string pattern, int openIndex)
    {
        // Traces: "(a" captures; "(?:" does not; "(?'n'" and "(?<n>" capture; the lookbehinds
        // "(?<=" and "(?<!" do not; a pattern ending right after "(?" or "(?<" does not.
        int next = openIndex + 1;
        if (next >= pattern.Length || pattern[next] != '?')
            return true;
        int introducer = next + 1;
        if (introducer >= pattern.Length)
            return false;
        if (pattern[introducer] == '\'')
            return true;
        if (pattern[introducer] != '<')
            return false;
        int token = introducer + 1;
        return token < pattern.Length && pattern[token] is not ('=' or '!');
    }

    /// <summary>
    /// Searches from just past "[:" for ":]" and returns the index after it. A ']' met first, or
    /// the end of text, gives -1, meaning this is not a POSIX class. For "[:digit:]" at index 0 the
    /// result is 9.
    /// </summary>
    private static int IndexAfterPosixClass(string text, int openIndex)
    {
        for (int index = openIndex + 2; index < text.Length; index++)
        {
            if (text[index] == ':' && index + 1 < text.Length && text[index + 1] == ']')
                return index + 2;
            if (text[index] == ']')
                return -1;
        }
        return -1;
    }

    /// <summary>
    /// After an optional '^', a ']' right after the opening bracket is a member, not the end.
    /// Escapes and POSIX classes are stepped over, and the next ']' closes the class. For "[]a]x"
    /// the result is 4. An unterminated class runs to the end of the text.
    /// </summary>
    private static int SkipCharacterClass(string text, int index)
    {
        index++;
        if (index < text.Length && text[index] == '^')
            index++;
        if (index < text.Length && text[index] == ']')
            index++;
        while (index < text.Length)
        {
            if (text[index] == '\\')
            {
                index = SkipEscape(text, index);
                continue;
            }
            if (text[index] == '[' && index + 1 < text.Length && text[index + 1] == ':')
            {
                int posixEnd = IndexAfterPosixClass(text, index);
                if (posixEnd >= 0)
                {
                    index = posixEnd;
                    continue;
                }
            }
            if (text[index] == ']')
                return index + 1;
            index++;
        }
        return index;
    }

    /// <summary>
    /// Unquotes the SQL literal, rewrites it as an extended pattern, then wraps it. Line breaks can
    /// survive only inside bracket expressions, and then the result goes through NlString.
    /// </summary>
    private SqlExpr RemoveWhitespacesFromLiteralPattern(string pattern)
        => PatternLiteral(RewriteExtendedLiteralPattern(UnquoteSqlLiteral(pattern)));

    // A pattern with an embedded line break is emitted through NlString.
    public static SqlLiteralExpr PatternLiteral(string text)
        => text.IndexOf('\n') >= 0 || text.IndexOf('\r') >= 0
            ? Sql.LiteralExpr(Sql.NlString(text))
            : Sql.LiteralExpr(text);

    /// <summary>
    /// Removes whitespace and # line comments outside character classes, and
    /// turns escaped spaces and # signs into plain ones.
    /// </summary>
    public static string RewriteExtendedLiteralPattern(string text)
    {
        // The order of checks matters: '[' is tested first so bracket contents are copied as
        // written, and escapes are tested before '#' so an escaped '#' is kept. A '#' comment runs
        // to and includes the next newline. For example, "a b # c", a newline, then an escaped
        // space and "d", becomes "ab d".
        StringBuilder result = new(text.Length);
        int index = 0;
        while (index < text.Length)
        {
            if (text[index] == '[')
                index = CopyCharacterClass(text, index, result);
            else if (TryConsumeEscapedLiteral(text, index, out int consumed, out string emitted))
            {
                result.Append(emitted);
                index += consumed;
            }
            else if (text[index] == '#')
            {
                index++;
                while (index < text.Length && text[index] != '\n')
                    index++;
                if (index < text.Length) index++;
            }
            else if (char.IsWhiteSpace(text[index]))
                index++;
            else
            {
                result.Append(text[index]);
                index++;
            }
        }
        return result.ToString();
    }

    /// <summary>
    /// Whitespace and '#' inside the class are kept, and only escaped spaces and '#' lose their
    /// backslash. An escaped ']' does not close the class. The returned index is just past the
    /// closing ']', or the text length if the class is unterminated.
    /// </summary>
    private static int CopyCharacterClass(string text, int index, StringBuilder builder)
    {
        builder.Append(text[index]);
        index++;
        if (index < text.Length && text[index] == '^')
        {
            builder.Append('^');
            index++;
        }
        if (index < text.Length && text[index] == ']')
        {
            builder.Append(']');
            index++;
        }
        while (index < text.Length)
        {
            if (TryConsumeEscapedLiteral(text, index, out int consumed, out string emitted))
            {
                builder.Append(emitted);
                index += consumed;
                continue;
            }
            if (text[index] == '[' && index + 1 < text.Length && text[index + 1] == ':')
            {
                // A POSIX class such as [:space:] is copied whole.
                int posixEnd = IndexAfterPosixClass(text, index);
                if (posixEnd >= 0)
                {
                    builder.Append(text, index, posixEnd - index);
                    index = posixEnd;
                    continue;
                }
            }
            char current = text[index];
            builder.Append(current);
            index++;
            if (current == ']')
                break;
        }
        return index;
    }

    /// <summary>
    /// Returns false unless the character at the index is a backslash. A lone trailing backslash is
    /// emitted as itself with one character consumed. An escaped space or '#' emits just that
    /// character, and any other escape, such as \d, stays two characters.
    /// </summary>
    private static bool TryConsumeEscapedLiteral(string text, int index, out int consumed, out string emitted)
    {
        consumed = 0;
        emitted = string.Empty;
        if (text[index] != '\\')
            return false;
        if (index + 1 >= text.Length)
        {
            consumed = 1;
            emitted = @"\";
            return true;
        }
        char escaped = text[index + 1];
        consumed = 2;
        if (escaped is ' ' or '#')
        {
            emitted = escaped.ToString();
            return true;
        }
        // Any other escape is copied whole.
        emitted = @"\" + escaped;
        return true;
    }

    /// <summary>
    /// Case-sensitive set of fourteen class names.
    /// </summary>
    private static readonly HashSet<string> SharedPosixClassNames = new(StringComparer.Ordinal)
    {
        "alpha", "alnum", "digit", "xdigit", "upper", "lower",
        "space", "blank", "punct", "graph", "print", "cntrl", "word", "ascii",
    };

    /// <summary>
    /// Formatted with the invariant culture, so the text does not depend on the current culture.
    /// </summary>
    private static readonly string RuntimeCountPlaceholder = 1000.ToString(CultureInfo.InvariantCulture);

    private static readonly object[] SupportedRegexpFunctions =
    {
        "REGEXP_REPLACE",
        "REGEXP_SUBSTR",
        "REGEXP_INSTR",
        "REGEXP_SIMILAR",
    };

    /// <summary>
    /// Null parts become empty strings, so callers can compare qualifier and name without null
    /// checks.
    /// </summary>
    private readonly struct PatternColumnReference
    {
        public PatternColumnReference(string qualifier, string name)
        {
            Qualifier = qualifier ?? string.Empty;
            Name = name ?? string.Empty;
        }

        public string Qualifier { get; }

        public string Name { get; }
    }

    /// <summary>
    /// A null name becomes empty; the expression is stored as given, even when null.
    /// </summary>
    private readonly struct DerivedOutputColumn
    {
        public DerivedOutputColumn(string name, SqlExpr expression)
        {
            Name = name ?? string.Empty;
            Expression = expression;
        }

        public string Name { get; }

        public SqlExpr Expression { get; }
    }

    /// <summary>
    /// A null column list is replaced by an empty list.
    /// </summary>
    private sealed class BaseColumnSource(List<string> columns, bool readable)
    {
        public List<string> Columns { get; } = columns ?? new List<string>();

        public bool Readable { get; } = readable;
    }

    /// <summary>
    /// Only the qualifier is defaulted, to an empty string; the query and the column list are
    /// stored as given.
    /// </summary>
    private sealed class DerivedColumnSource(
        string qualifier,
        SqlSubQuery query,
        List<DerivedOutputColumn> columns,
        bool readable)
    {
        public string Qualifier { get; } = qualifier ?? string.Empty;

        public SqlSubQuery Query { get; } = query;

        public List<DerivedOutputColumn> Columns { get; } = columns;

        public bool Readable { get; } = readable;
    }

    private readonly struct PatternLiteralScan(
        List<SqlLiteralExpr> literals,
        bool unprovenBackslash)
    {
        public List<SqlLiteralExpr> Literals { get; } = literals;

        public bool UnprovenBackslash { get; } = unprovenBackslash;
    }

    /// <summary>
    /// Entered and DoublesLiteral key on reference identity, so two structurally equal nodes are
    /// tracked separately. Pending is the stack of nodes still to visit.
    /// </summary>
    private sealed class PatternWalk(
        bool includeTrimCharacter,
        bool inspectUnprovenSubstring)
    {
        public HashSet<SqlExpr> Entered { get; } =
            new HashSet<SqlExpr>(ReferenceEqualityComparer.Instance);

        public Stack<SqlExpr> Pending { get; } =
            new Stack<SqlExpr>();

        public Dictionary<SqlExpr, bool> DoublesLiteral { get; } =
            new Dictionary<SqlExpr, bool>(ReferenceEqualityComparer.Instance);

        public bool IncludeTrimCharacter { get; } = includeTrimCharacter;

        public bool InspectUnprovenSubstring { get; } = inspectUnprovenSubstring;

        public bool UnprovenBackslash { get; set; }

        /// <summary>
        /// Returns false only for a node cached as false. Null nodes, uncached nodes and nodes
        /// cached as true all count as doubling.
        /// </summary>
        public bool Doubles(SqlExpr node)
            => node is null || !DoublesLiteral.TryGetValue(node, out bool cached) || cached;
    }

    private enum FromColumnProof
    {
        Absent,
        Proven,
        Unreadable,
    }

    private enum SameSelectWalk
    {
        None,
        Active,
        Finished,
        Queued,
    }

    private enum UnreadableAliasStep
    {
        Follow,
        Refuse,
        Leave,
    }
}
