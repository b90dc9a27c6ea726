using System.Text;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.DynamicSql;

/// <summary>
/// Splits a SQL string into a flat sequence of coarse SQL tokens (words, quoted identifiers, quoted
/// strings, dollar-quoted strings, numbers and symbols).
///
/// It is NOT a SQL parser: it only needs to understand enough lexical structure to reliably find
/// the binding placeholders of a dynamic SQL template while never treating a <c>:</c> that appears
/// inside a string literal, a quoted identifier, a comment (<c>--</c> line comment, <c>/* */</c>
/// block comment) or a dollar-quoted string as a separate symbol.
///
/// Whitespace and comments produce no tokens. A string literal, quoted identifier or dollar-quoted
/// string left open at end of input is still recorded as a token spanning the rest of the input, and
/// the unclosed construct is reported through <see cref="Tokenize(string, out SqlOpenAtEnd)"/>'s
/// <c>openAtEnd</c>.
///
/// The lexer is total: it never throws on malformed/truncated input. Every token records its start
/// position in the source.
/// </summary>
internal static class SqlLexer
{
  // Multi-character symbols, matched before single-character fallback (longest match wins).
  // `||` (string concat), `:=` (assignment), `::` (cast), `=>` (named argument), `<=`, `>=`,
  // `<>`, `!=`.
  private static readonly string[] MultiCharSymbols = ["||", ":=", "::", "=>", "<=", ">=", "<>", "!="];

  /// <summary>
  /// Tokenizes <paramref name="sql"/> into a list of SQL tokens in source order.
  /// </summary>
  /// <remarks>
  /// A string literal or quoted identifier left open at end of input is still recorded as a token
  /// spanning the rest of the source; a comment left open produces no token.
  /// </remarks>
  public static List<SqlToken> Tokenize(string sql)
  {
    return Tokenize(sql, out _);
  }

  /// <summary>
  /// Tokenizes <paramref name="sql"/> and reports, through <paramref name="openAtEnd"/>, whether the
  /// input ended inside a string, comment or quoted identifier that was left unclosed.
  /// </summary>
  public static List<SqlToken> Tokenize(string sql, out SqlOpenAtEnd openAtEnd)
  {
    List<SqlToken> tokens = [];
    // Starts as None and is overwritten by every string, comment or identifier branch, so it
    // reflects only the last such construct; an open one can only be the last.
    openAtEnd = SqlOpenAtEnd.None;
    int i = 0;

    while (i < sql.Length)
    {
      char c = sql[i];

      // Whitespace: consumed without producing a token.
      if (char.IsWhiteSpace(c))
      {
        i++;
        continue;
      }

      // Line comment `-- ...` up to and including the end of line.
      if (c == '-' && Peek(sql, i + 1) == '-')
      {
        int lineEnd = sql.IndexOf('\n', i);
        bool closed = lineEnd >= 0;
        i = closed ? lineEnd + 1 : sql.Length;
        // A line comment without a trailing newline runs to end of input and is reported as an
        // open comment, e.g. "select 1 -- x" ends with Comment.
        openAtEnd = closed ? SqlOpenAtEnd.None : SqlOpenAtEnd.Comment;
        continue;
      }

      // Multi-line comment `/* ... */` (non-nesting). Skipped to the terminator or end of input — it
      // wins over any binding placeholder inside it.
      if (c == '/' && Peek(sql, i + 1) == '*')
      {
        int commentEnd = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
        bool closed = commentEnd >= 0;
        i = closed ? commentEnd + 2 : sql.Length;
        openAtEnd = closed ? SqlOpenAtEnd.None : SqlOpenAtEnd.Comment;
        continue;
      }

      // Single-quoted string literal: '' is an escaped quote; backslash escapes follow the PostgreSQL
      // convention (\n \t \r \0 \b \f; any other \X yields X).
      if (c == '\'')
      {
        (int next, bool closed) = ReadQuotedString(sql, i, tokens);
        i = next;
        openAtEnd = closed ? SqlOpenAtEnd.None : SqlOpenAtEnd.String;
        continue;
      }

      // Dollar-quoted string `$$ ... $$`: taken literally until the closing `$$` or end of input, so
      // it never yields a placeholder even if it contains a binding-shaped text.
      if (c == '$' && Peek(sql, i + 1) == '$')
      {
        // Searching from i + 2 keeps "$$$" from closing on the opener's own dollars; an empty body
        // "$$$$" closes at index i + 2.
        int close = sql.IndexOf("$$", i + 2, StringComparison.Ordinal);
        bool closed = close >= 0;
        int end = closed ? close + 2 : sql.Length;
        // The value excludes both delimiters; e.g. "$$ab$$" at 0 gives close 4, raw text "$$ab$$"
        // and value "ab".
        string value = sql[(i + 2)..(closed ? close : sql.Length)];
        tokens.Add(new SqlToken(SqlTokenKind.String, sql[i..end], value, i));
        i = end;
        openAtEnd = closed ? SqlOpenAtEnd.None : SqlOpenAtEnd.String;
        continue;
      }

      // Double-quoted identifier: "" is an escaped quote; nothing else is special inside.
      if (c == '"')
      {
        (int next, bool closed) = ReadQuotedIdentifier(sql, i, tokens);
        i = next;
        openAtEnd = closed ? SqlOpenAtEnd.None : SqlOpenAtEnd.QuotedIdentifier;
        continue;
      }

      // Number: a digit (or a `.` immediately followed by a digit), continuing over digits and dots.
      if (char.IsDigit(c) || (c == '.' && char.IsDigit(Peek(sql, i + 1))))
      {
        int start = i;
        // Dots are accepted repeatedly, so "1.2.3" becomes one Number token; no validation of the
        // numeric form is done.
        while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
        {
          i++;
        }

        tokens.Add(new SqlToken(SqlTokenKind.Number, sql[start..i], sql[start..i], start));
        continue;
      }

      // Bare word: starts with a letter or `_` and continues with letters, digits, `_` and `$`.
      if (char.IsLetter(c) || c == '_')
      {
        int start = i;
        // "$" continues a word but cannot start one, so "$$" at a word start is still seen as a
        // dollar quote.
        while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$'))
        {
          i++;
        }

        tokens.Add(new SqlToken(SqlTokenKind.Word, sql[start..i], sql[start..i], start));
        continue;
      }

      // Anything else: a multi-character symbol if one matches (longest first), otherwise the single
      // character.
      string symbol = MultiCharSymbols.FirstOrDefault(s => string.CompareOrdinal(sql, i, s, 0, s.Length) == 0)
                      ?? c.ToString();
      tokens.Add(new SqlToken(SqlTokenKind.Symbol, symbol, symbol, i));
      // Advancing by the symbol length keeps "::" from also yielding two ":" symbols.
      i += symbol.Length;
    }

    return tokens;
  }

  /// <summary>Returns the character at <paramref name="index"/>, or `'\0'` past the end of input.</summary>
  private static char Peek(string sql, int index) =>
    index < sql.Length ? sql[index] : '\0';

  /// <summary>
  /// Reads a PostgreSQL-style single-quoted string starting at <paramref name="start"/>; a doubled `''`
  /// embeds one quote, and a backslash introduces a C-style escape (`\n` `\t` `\r` `\0` `\b` `\f`, any
  /// other `\X` yields `X`). Returns the index just past the literal (or the end of input if it never
  /// closes) and whether it closed.
  /// </summary>
  private static (int Next, bool Closed) ReadQuotedString(string sql, int start, List<SqlToken> tokens)
  {
    StringBuilder value = new();
    int i = start + 1;
    bool closed = false;

    while (i < sql.Length)
    {
      char ch = sql[i];
      if (ch == '\'' && Peek(sql, i + 1) == '\'')
      {
        value.Append('\'');
        i += 2;
        continue;
      }

      if (ch == '\'')
      {
        i++;
        closed = true;
        break;
      }

      // A trailing backslash at end of input is not an escape and is kept as a literal character,
      // leaving the string unclosed.
      if (ch == '\\' && i + 1 < sql.Length)
      {
        value.Append(Unescape(sql[i + 1]));
        i += 2;
        continue;
      }

      value.Append(ch);
      i++;
    }

    // Min guards the slice, though i never exceeds sql.Length; an unclosed literal spans to end of
    // input.
    tokens.Add(new SqlToken(SqlTokenKind.String, sql[start..Math.Min(i, sql.Length)], value.ToString(), start));
    return (i, closed);
  }

  private static string Unescape(char escaped) => escaped switch
  {
    'n' => "\n",
    't' => "\t",
    'r' => "\r",
    '0' => "\0",
    'b' => "\b",
    'f' => "\f",
    _ => escaped.ToString()
  };

  /// <summary>
  /// Reads a double-quoted identifier starting at <paramref name="start"/>; a doubled `""` embeds
  /// one quote. Returns the index just past the literal (or the end of input if it never closes) and
  /// whether it closed.
  /// </summary>
  private static (int Next, bool Closed) ReadQuotedIdentifier(string sql, int start, List<SqlToken> tokens)
  {
    StringBuilder value = new();
    int i = start + 1;
    bool closed = false;

    while (i < sql.Length)
    {
      // The doubled-quote check must come before the closing-quote check, otherwise "" would end
      // the identifier early.
      if (sql[i] == '"' && Peek(sql, i + 1) == '"')
      {
        value.Append('"');
        i += 2;
        continue;
      }

      if (sql[i] == '"')
      {
        i++;
        closed = true;
        break;
      }

      value.Append(sql[i]);
      i++;
    }

    tokens.Add(
      new SqlToken(SqlTokenKind.QuotedIdentifier, sql[start..Math.Min(i, sql.Length)], value.ToString(), start));
    return (i, closed);
  }
}
