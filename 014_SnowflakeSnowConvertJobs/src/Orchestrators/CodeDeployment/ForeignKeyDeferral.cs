/*
 * Separates the FOREIGN KEY constraints from a converted CREATE TABLE statement so they can be
 * deployed later with ALTER TABLE. The SQL is tokenized and comments are dropped. The parser then
 * reads past leading USE statements, the CREATE modifiers, TABLE, an optional IF NOT EXISTS and
 * the qualified name, and splits the parenthesised body on top-level commas. Out-of-line FOREIGN
 * KEY items and inline REFERENCES column constraints are collected as DeferredForeignKey records,
 * and their character spans are removed back-to-front from the original text. Split then rebuilds
 * each key as an ALTER TABLE ... ADD statement preceded by the collected USE statements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Splits a converted CREATE TABLE statement so its FOREIGN KEY
/// constraints can be deployed after the dependent tables exist.
/// Deferring the foreign keys removes the cross-table ordering dependency.
/// </summary>
public static class ForeignKeyDeferral
{
    /// <summary>
    /// Separates the foreign keys out of a converted CREATE TABLE statement.
    /// </summary>
    /// <param name="sql">The converted CREATE TABLE statement.</param>
    /// <returns>
    /// The statement rewritten without its foreign keys together with the
    /// leading context statements, the table name and the extracted foreign keys.
    /// The original statement is returned untouched in <see cref="Split.CreateSql"/>
    /// whenever it is not a CREATE [modifiers] TABLE statement this helper can parse
    /// or when it carries no foreign key, so unsupported statements are never
    /// half-rewritten.
    /// </returns>
    /// <remarks>
    /// The table name is returned in <see cref="Split.TableNameParts"/> as the
    /// parts of the qualified name as written in the statement.
    /// </remarks>
    public static Split SplitForeignKeys(string sql)
    {
        // Comments are dropped so keyword checks see neighbouring tokens, but token offsets still
        // index the original string, so any slice taken from it keeps the comment text between
        // tokens.
        var tokens = Tokenize(sql).Where(t => t.Kind != TokenKind.Comment).ToList();
        // Maps an inclusive token range to its source text, from the start of the first token to
        // the end of the last.
        string Text(int from, int to) => sql[tokens[from].Start..tokens[to].End];

        // Every bail-out below returns this value, so a statement that cannot be parsed is never
        // partly rewritten.
        var unsplit = new Split(sql, Array.Empty<string>(), string.Empty, Array.Empty<DeferredForeignKey>());

        // leading USE statements
        var leadingContext = new StringBuilder();
        var k = 0;
        while (k < tokens.Count)
        {
            // Stray semicolons between leading statements are skipped.
            if (tokens[k].IsSymbol(';'))
            {
                k++;
            }
            else if (tokens[k].IsWord("USE"))
            {
                // stopAtCreate makes a USE with no semicolon end at the following CREATE instead
                // of swallowing the table statement.
                var end = IndexOfStatementEnd(tokens, k, stopAtCreate: true);
                var hasTerminator = end < tokens.Count && tokens[end].IsSymbol(';');
                // Without a terminator, end points at CREATE or past the last token, so the span
                // stops at the token before it. For "USE db CREATE TABLE ...", end is the CREATE
                // index, the span is "USE db" and a semicolon is appended.
                var spanEnd = hasTerminator ? tokens[end].End : tokens[end - 1].End;
                leadingContext.Append(sql, tokens[k].Start, spanEnd - tokens[k].Start);
                if (!hasTerminator)
                {
                    leadingContext.Append(';');
                }
                leadingContext.Append('\n');
                // A terminator is consumed; otherwise k already sits on the token that ended the
                // statement.
                k = hasTerminator ? end + 1 : end;
            }
            else
            {
                break;
            }
        }
        // Anything other than USE or a semicolon before CREATE, or no CREATE at all, leaves the
        // statement unsplit.
        if (k >= tokens.Count || !tokens[k].IsWord("CREATE"))
        {
            return unsplit;
        }

        k++;
        // Modifiers are matched case-insensitively in any order and number, so CREATE OR REPLACE
        // TRANSIENT TABLE is accepted.
        while (k < tokens.Count && tokens[k].Kind == TokenKind.Word
                                && CreateTableModifiers.Contains(tokens[k].Text))
        {
            k++;
        }
        if (k >= tokens.Count || !tokens[k].IsWord("TABLE"))
        {
            return unsplit;
        }

        k++;
        if (k + 2 < tokens.Count && tokens[k].IsWord("IF") && tokens[k + 1].IsWord("NOT")
            && tokens[k + 2].IsWord("EXISTS"))
        {
            k += 3;
        }

        // An opening parenthesis must directly follow the name, so forms such as CREATE TABLE t AS
        // SELECT fall back to unsplit.
        var tableName = ReadQualifiedName(tokens, ref k);
        if (tableName.Count == 0 || k >= tokens.Count || !tokens[k].IsSymbol('('))
        {
            return unsplit;
        }

        // Unbalanced parentheses leave the statement unsplit.
        var close = IndexOfMatchingParen(tokens, k);
        if (close < 0)
        {
            return unsplit;
        }

        var items = SplitTopLevel(tokens, k + 1, close);
        var removals = new List<(int First, int Last)>();
        var foreignKeys = new List<DeferredForeignKey>();
        // Records whether a non-foreign-key item has already been seen; this decides which comma
        // is removed along with an out-of-line key.
        var sawInline = false;
        foreach (var (first, last, separator, nextSeparator) in items)
        {
            // Empty items come from a trailing comma such as "(a INT,)", where the final item
            // starts at the closing parenthesis.
            if (first > last)
            {
                continue;
            }

            if (IsOutOfLineForeignKey(tokens, first, last, out var outOfLineName))
            {
                var clause = Text(first, last);
                // The description is the constraint name when one is given, otherwise the clause
                // with its whitespace collapsed.
                foreignKeys.Add(new DeferredForeignKey(outOfLineName ?? Collapse(clause), clause));
                // remove the comma in front of the item when there is one, otherwise the
                // one behind it
                removals.Add(sawInline && separator >= 0
                    ? (tokens[separator].Start, tokens[last].End)
                    : (tokens[first].Start,
                        nextSeparator >= 0 ? SkipWhitespace(sql, tokens[nextSeparator].End)
                                           : tokens[last].End));
            }
            else
            {
                // Column definitions and other table constraints land here and are scanned for
                // inline REFERENCES clauses.
                sawInline = true;
                CollectInlineForeignKeys(tokens, first, last, sql, foreignKeys, removals);
            }
        }

        // Leading USE statements read above are discarded when no key was found.
        if (foreignKeys.Count == 0)
        {
            return unsplit;
        }

        var createSql = new StringBuilder(sql);
        // Spans are removed from the highest start offset down so earlier offsets remain valid.
        // Each span's second value is an exclusive end offset.
        foreach (var (first, last) in removals.OrderByDescending(r => r.First))
        {
            createSql.Remove(first, last - first);
        }

        return new Split(createSql.ToString(), tableName, leadingContext.ToString(), foreignKeys);
    }

    /// <summary>
    /// One foreign key removed from the converted CREATE TABLE statement.
    /// </summary>
    public sealed record DeferredForeignKey(string Description, string Clause);

    /// <summary>
    /// Result of <see cref="SplitForeignKeys"/>. When no foreign keys could be
    /// extracted the statement is returned unchanged with empty parts.
    /// </summary>
    public sealed record Split(
        string CreateSql,
        IReadOnlyList<string> TableNameParts,
        string ContextPreamble,
        IReadOnlyList<DeferredForeignKey> ForeignKeys)
    {
        /// <summary>
        /// The ALTER statement that adds <paramref name="foreignKey"/> back to the
        /// table, preceded by the <see cref="ContextPreamble"/>. When
        /// <paramref name="stripDatabaseQualifier"/> is set, the database part of a
        /// three-part table name is left out.
        /// </summary>
        public string AlterStatement(DeferredForeignKey foreignKey, bool stripDatabaseQualifier)
        {
            // A three-part name db.schema.table becomes schema.table; names with one or two parts
            // are used as written.
            IEnumerable<string> parts = stripDatabaseQualifier && TableNameParts.Count == 3
                ? TableNameParts.Skip(1)
                : TableNameParts;
            // The preamble already ends each USE statement with a newline, so the ALTER statement
            // starts on its own line.
            return $"{ContextPreamble}ALTER TABLE {string.Join(".", parts)} ADD {foreignKey.Clause};";
        }
    }

    /// <summary>
    /// Words accepted between CREATE and TABLE.
    /// </summary>
    private static readonly HashSet<string> CreateTableModifiers = new(StringComparer.OrdinalIgnoreCase)
    {
        "OR", "REPLACE", "LOCAL", "GLOBAL", "TEMP", "TEMPORARY", "VOLATILE", "TRANSIENT",
    };

    /// <summary>
    /// Constraint properties that take up a single token after an inline REFERENCES clause.
    /// </summary>
    private static readonly HashSet<string> SingleWordProperties = new(StringComparer.OrdinalIgnoreCase)
    {
        "ENFORCED", "DEFERRABLE", "ENABLE", "DISABLE", "VALIDATE", "NOVALIDATE", "RELY", "NORELY",
    };

    /// <summary>
    /// Used so that removing a leading out-of-line key also removes the whitespace after its comma,
    /// leaving the next item directly after the opening parenthesis.
    /// </summary>
    private static int SkipWhitespace(string sql, int index)
    {
        while (index < sql.Length && char.IsWhiteSpace(sql[index]))
        {
            index++;
        }
        return index;
    }

    /// <summary>
    /// Matches an item of the form [CONSTRAINT name] FOREIGN KEY. The name is the raw token text,
    /// with quotes kept. It can be set even when the method returns false, such as for CONSTRAINT
    /// pk PRIMARY KEY, but callers read it only on true.
    /// </summary>
    private static bool IsOutOfLineForeignKey(
        List<Token> tokens, int first, int last, out string? constraintName)
    {
        constraintName = null;
        var k = first;
        if (tokens[k].IsWord("CONSTRAINT") && k + 1 <= last)
        {
            constraintName = tokens[k + 1].Text;
            k += 2;
        }

        return k + 1 <= last && tokens[k].IsWord("FOREIGN") && tokens[k + 1].IsWord("KEY");
    }

    private static void CollectInlineForeignKeys(
        List<Token> tokens, int first, int last, string sql,
        List<DeferredForeignKey> foreignKeys, List<(int, int)> removals)
    {
        // The item's first token is taken as the column name, so "b INT REFERENCES p(x)" becomes
        // the clause "FOREIGN KEY (b) REFERENCES p(x)".
        var columnList = sql[tokens[first].Start..tokens[first].End];
        // Depth tracking ignores a REFERENCES word inside parentheses, such as within a type
        // argument or an expression.
        var depth = 0;
        for (var i = first + 1; i <= last; i++)
        {
            if (tokens[i].IsSymbol('('))
            {
                depth++;
                continue;
            }
            if (tokens[i].IsSymbol(')'))
            {
                depth--;
                continue;
            }
            if (depth > 0 || !tokens[i].IsWord("REFERENCES"))
            {
                continue;
            }

            // the inline column constraint this REFERENCES belongs to starts at the
            // preceding CONSTRAINT name or FOREIGN KEY keywords, when present
            var constraintStart = i;
            // The "> first" bound keeps the backward scan from consuming the column name. For "b
            // INT CONSTRAINT fk FOREIGN KEY REFERENCES p(x)", the start moves back to FOREIGN and
            // then to CONSTRAINT.
            if (constraintStart - 2 > first && tokens[constraintStart - 2].IsWord("FOREIGN")
                                            && tokens[constraintStart - 1].IsWord("KEY"))
            {
                constraintStart -= 2;
            }
            string? constraintName = null;
            if (constraintStart - 2 > first && tokens[constraintStart - 2].IsWord("CONSTRAINT"))
            {
                constraintName = tokens[constraintStart - 1].Text;
                constraintStart -= 2;
            }

            var k = i + 1;
            // A REFERENCES with no table name after it is not treated as a foreign key.
            if (ReadQualifiedName(tokens, ref k).Count == 0)
            {
                continue;
            }
            // An optional referenced column list must close within the same item.
            if (k <= last && tokens[k].IsSymbol('('))
            {
                var close = IndexOfMatchingParen(tokens, k);
                if (close < 0 || close > last)
                {
                    continue;
                }
                k = close + 1;
            }

            // constraintEnd is the last token consumed by the references clause and its
            // properties.
            k = SkipConstraintProperties(tokens, k, last);
            var constraintEnd = k - 1;
            var referencesClause = sql[tokens[i].Start..tokens[constraintEnd].End];
            var name = constraintName is null ? string.Empty : "CONSTRAINT " + constraintName + " ";
            // The clause is rebuilt in the out-of-line form so that ALTER TABLE ... ADD accepts
            // it.
            var clause = $"{name}FOREIGN KEY ({columnList}) {referencesClause}";
            foreignKeys.Add(new DeferredForeignKey(constraintName ?? Collapse(clause), clause));
            // Only the constraint is removed; the column definition and the whitespace before the
            // constraint stay in place.
            removals.Add((tokens[constraintStart].Start, tokens[constraintEnd].End));
            // The loop's increment then resumes after the constraint. Parentheses in the
            // referenced column list were skipped as a balanced pair, so depth is unchanged.
            i = constraintEnd;
        }
    }

    /// <summary>
    /// Advances past the trailing properties of an inline foreign-key constraint:
    /// the enforcement/validation options, the match type and the referential actions.
    /// </summary>
    private static int SkipConstraintProperties(List<Token> tokens, int k, int last)
    {
        while (k <= last)
        {
            var token = tokens[k];
            if (token.Kind == TokenKind.Word && SingleWordProperties.Contains(token.Text))
            {
                k++;
            }
            else if (token.IsWord("NOT") && k + 1 <= last && (tokens[k + 1].IsWord("ENFORCED")
                || tokens[k + 1].IsWord("DEFERRABLE")))
            {
                k += 2;
            }
            else if ((token.IsWord("MATCH") || token.IsWord("INITIALLY")) && k + 1 <= last)
            {
                // MATCH and INITIALLY each take one following word, such as MATCH FULL or
                // INITIALLY DEFERRED.
                k += 2;
            }
            else if (token.IsWord("ON") && k + 2 <= last
                     && (tokens[k + 1].IsWord("UPDATE") || tokens[k + 1].IsWord("DELETE")))
            {
                // After ON UPDATE or ON DELETE, NO ACTION and SET NULL or SET DEFAULT take two
                // tokens, while CASCADE or RESTRICT take one. For example, "ON DELETE SET NULL"
                // advances k by four.
                k += 2;
                k += (tokens[k].IsWord("NO") || tokens[k].IsWord("SET")) && k + 1 <= last
                    ? 2
                    : 1;
            }
            else
            {
                break;
            }
        }
        return k;
    }

    private static string Collapse(string text)
    {
        // Splitting on a null separator array splits on any whitespace, so "FOREIGN KEY (a)\n
        // REFERENCES p(x)" becomes single-spaced.
        return string.Join(' ', text.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
    }

    private static List<string> ReadQualifiedName(List<Token> tokens, ref int k)
    {
        var parts = new List<string>();
        // Reads words or quoted identifiers joined by dots and stops after the first part not
        // followed by a dot. Parts keep their quotes, and k is left on the next token.
        while (k < tokens.Count && tokens[k].Kind is TokenKind.Word or TokenKind.QuotedIdentifier)
        {
            parts.Add(tokens[k].Text);
            k++;
            if (k < tokens.Count && tokens[k].IsSymbol('.'))
            {
                k++;
                continue;
            }
            break;
        }
        return parts;
    }

    private static int IndexOfStatementEnd(List<Token> tokens, int from, bool stopAtCreate = false)
    {
        // Semicolons inside parentheses do not end the statement. Without a top-level semicolon,
        // the result is tokens.Count.
        var depth = 0;
        for (var i = from; i < tokens.Count; i++)
        {
            if (tokens[i].IsSymbol('('))
            {
                depth++;
            }
            else if (tokens[i].IsSymbol(')'))
            {
                depth--;
            }
            else if (depth == 0 && tokens[i].IsSymbol(';'))
            {
                return i;
            }
            else if (stopAtCreate && depth == 0 && i > from && tokens[i].IsWord("CREATE"))
            {
                // i > from keeps a statement that itself begins with CREATE from ending at once.
                return i;
            }
        }
        return tokens.Count;
    }

    private static int IndexOfMatchingParen(List<Token> tokens, int open)
    {
        var depth = 0;
        // Depth becomes 1 at the opening token, so the first return is its matching close. Without
        // one, the method returns -1.
        for (var i = open; i < tokens.Count; i++)
        {
            if (tokens[i].IsSymbol('('))
            {
                depth++;
            }
            else if (tokens[i].IsSymbol(')') && --depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Splits the items between <paramref name="from"/> and <paramref name="close"/>
    /// (the column list contents) on top-level commas, returning for each item the
    /// first and last token, the comma that precedes it (-1 for the first item) and
    /// the comma that follows it (-1 for the last item).
    /// </summary>
    private static List<(int First, int Last, int Separator, int NextSeparator)> SplitTopLevel(
        List<Token> tokens, int from, int close)
    {
        var items = new List<(int, int, int, int)>();
        var depth = 0;
        var first = from;
        var separator = -1;
        for (var i = from; i <= close; i++)
        {
            // The closing parenthesis acts as a final separator so that the last item is emitted.
            var isEnd = i == close;
            if (!isEnd && tokens[i].IsSymbol('('))
            {
                depth++;
                continue;
            }
            if (!isEnd && tokens[i].IsSymbol(')'))
            {
                depth--;
            }

            if (!isEnd && (depth != 0 || !tokens[i].IsSymbol(',')))
            {
                continue;
            }

            // For "(a INT, b INT)" with tokens ( a INT , b INT ) at indexes 0 to 6, the items are
            // (1,2,-1,3) and (4,5,3,-1).
            items.Add((first, i - 1, separator, isEnd ? -1 : i));
            separator = i;
            first = i + 1;
        }
        return items;
    }

    private static IEnumerable<Token> Tokenize(string sql)
    {
        var i = 0;
        while (i < sql.Length)
        {
            var c = sql[i];
            var start = i;
            if (char.IsWhiteSpace(c))
            {
                i++;
                continue;
            }

            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                // A line comment runs up to but not including the newline, or to the end of the
                // text.
                i = sql.IndexOf('\n', i);
                i = i < 0 ? sql.Length : i;
                yield return new Token(TokenKind.Comment, start, i, sql[start..i]);
                continue;
            }
            if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                // An unterminated block comment or dollar-quoted string extends to the end of the
                // text.
                var end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                yield return new Token(TokenKind.Comment, start, i, sql[start..i]);
                continue;
            }
            // Because this is checked before word characters, "$$" opens a string only at the
            // start of a token; inside a word, $ is consumed as part of the word.
            if (c == '$' && i + 1 < sql.Length && sql[i + 1] == '$')
            {
                var end = sql.IndexOf("$$", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                yield return new Token(TokenKind.String, start, i, sql[start..i]);
                continue;
            }
            if (c == '"' || c == '\'')
            {
                i = SkipQuoted(sql, i, c);
                yield return new Token(c == '"' ? TokenKind.QuotedIdentifier : TokenKind.String, start, i, sql[start..i]);
                continue;
            }
            if (IsWordChar(c))
            {
                while (i < sql.Length && IsWordChar(sql[i]))
                {
                    i++;
                }
                yield return new Token(TokenKind.Word, start, i, sql[start..i]);
                continue;
            }

            // Any other character becomes a one-character symbol, so multi-character operators
            // appear as several symbols.
            i++;
            yield return new Token(TokenKind.Symbol, start, i, sql[start..i]);
        }
    }

    private static int SkipQuoted(string sql, int open, char quote)
    {
        var i = open + 1;
        while (i < sql.Length)
        {
            // Backslash escapes apply only inside single-quoted strings and skip the escaped
            // character.
            if (quote == '\'' && sql[i] == '\\')
            {
                i += 2;
                continue;
            }
            if (sql[i] == quote)
            {
                // A doubled quote is an escaped quote. An unterminated literal runs to the end of
                // the text.
                if (i + 1 < sql.Length && sql[i + 1] == quote)
                {
                    i += 2;
                    continue;
                }
                return i + 1;
            }
            i++;
        }
        return sql.Length;
    }

    private static bool IsWordChar(char c)
    {
        // Letters, digits and _ # $ @ form words, so names such as #tmp or @v are read as a single
        // word token.
        return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c == '@';
    }

    private enum TokenKind
    {
        Word,
        QuotedIdentifier,
        String,
        Symbol,
        Comment,
    }

    private readonly record struct Token(TokenKind Kind, int Start, int End, string Text)
    {
        /// <summary>
        /// Keyword comparison ignores case and matches only Word tokens, never quoted identifiers
        /// or strings.
        /// </summary>
        public bool IsWord(string word) => Kind == TokenKind.Word
            && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);

        public bool IsSymbol(char symbol) => Kind == TokenKind.Symbol && Text.Length == 1 && Text[0] == symbol;
    }
}
