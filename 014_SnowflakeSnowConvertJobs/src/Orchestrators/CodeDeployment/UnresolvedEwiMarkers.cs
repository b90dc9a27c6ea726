/*
 * Reports unresolved "!!!RESOLVE EWI!!!" markers in SQL source, ignoring any that sit inside
 * comments, string literals, quoted identifiers or non-SQL dollar-quoted bodies. CodePositions
 * scans the text once with a small state machine and marks which characters are code. Find keeps
 * only the ActiveResolveMarkers matches whose start index is marked, and pairs each with its
 * 1-based line. DescribeFailure turns those hits into one error message. CodeWords follows recent
 * words so that a $$ right after AS opens a SQL routine body, which is scanned as code, rather
 * than an opaque string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Jobs.Services.CodeSync;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment
{
    /// <summary>
    /// Finds unresolved <c>!!!RESOLVE EWI!!!</c> markers in object source.
    /// </summary>
    public static class UnresolvedEwiMarkers
    {
        /// <summary>
        /// Text without the marker returns an empty list before the position scan runs; otherwise a
        /// match counts only when the character at its Index is code.
        /// </summary>
        public static IReadOnlyList<Hit> Find(string sql)
        {
            if (!sql.Contains("!!!RESOLVE EWI!!!", System.StringComparison.Ordinal))
            {
                return System.Array.Empty<Hit>();
            }

            var isCode = CodePositions(sql);
            return ActiveResolveMarkers.MatchAll(sql)
                .Where(m => isCode[m.Index])
                .Select(m => new Hit(m.Code, LineOf(sql, m.Index)))
                .ToList();
        }

        public static string DescribeFailure(string sql)
        {
            var hits = Find(sql);
            if (hits.Count == 0)
            {
                return null;
            }

            var codes = hits.GroupBy(h => h.Code, System.StringComparer.Ordinal).Select(g =>
            {
                var lines = g.Select(h => h.Line).Distinct().ToList();
                var where = lines.Count == 1 ? "line" : "lines";
                return $"{g.Key} ({where} {string.Join(", ", lines)})";
            });

            return $"Unresolved EWI marker(s): {string.Join(", ", codes)} - resolve before deploying";
        }

        private enum Region
        {
            Code,
            LineComment,
            BlockComment,
            String,
            QuotedIdentifier,
            DollarString,
        }

        /// <summary>
        /// Delimiters are never marked: quotes, comment openers and closers, and both $ of $$ are
        /// all left false. The newline that ends a line comment is marked as code. Because
        /// inRoutineBody only flips a flag, text between the $$ of a SQL routine body stays in
        /// Region.Code and its markers are reported, while a body opened any other way becomes a
        /// DollarString and is skipped whole.
        /// </summary>
        private static bool[] CodePositions(string sql)
        {
            var isCode = new bool[sql.Length];
            var region = Region.Code;
            var inRoutineBody = false;
            var words = new CodeWords();
            for (var i = 0; i < sql.Length; i++)
            {
                var current = sql[i];
                var next = i + 1 < sql.Length ? sql[i + 1] : '\0';
                switch (region)
                {
                    case Region.Code:
                        // The second $ is consumed through i++. Symbol clears the last word, so a
                        // body opener cannot be matched again right after.
                        if (current == '$' && next == '$')
                        {
                            if (inRoutineBody)
                            {
                                inRoutineBody = false;
                            }
                            else if (words.OpensSqlRoutineBody())
                            {
                                inRoutineBody = true;
                            }
                            else
                            {
                                region = Region.DollarString;
                            }

                            words.Symbol();
                            i++;
                            continue;
                        }

                        // A comment opener only ends the current word. The words remembered before
                        // it stay intact, so "AS -- note" followed by a newline and $$ still opens
                        // a routine body.
                        var opensComment = current == '-' && next == '-' || current == '/' && next == '*';
                        if (char.IsLetterOrDigit(current) || current == '_')
                        {
                            words.Letter(current);
                        }
                        else if (char.IsWhiteSpace(current) || opensComment)
                        {
                            words.Space();
                        }
                        else if (current == ';' && !inRoutineBody)
                        {
                            words.EndStatement();
                        }
                        else
                        {
                            words.Symbol();
                        }

                        if (current == '-' && next == '-')
                        {
                            region = Region.LineComment;
                            continue;
                        }

                        if (current == '/' && next == '*')
                        {
                            region = Region.BlockComment;
                            i++;
                            continue;
                        }

                        if (current == '\'')
                        {
                            region = Region.String;
                            continue;
                        }

                        if (current == '"')
                        {
                            region = Region.QuotedIdentifier;
                            continue;
                        }

                        isCode[i] = true;
                        break;

                    case Region.LineComment:
                        if (current == '\n')
                        {
                            region = Region.Code;
                            isCode[i] = true;
                        }

                        break;

                    case Region.BlockComment:
                        if (current == '*' && next == '/')
                        {
                            region = Region.Code;
                            i++;
                        }

                        break;

                    case Region.DollarString:
                        if (current == '$' && next == '$')
                        {
                            region = Region.Code;
                            i++;
                        }

                        break;

                    // A backslash skips the next character, so \' does not close the string. A
                    // doubled quote closes the string and reopens it on the very next character,
                    // so 'it''s' stays one literal.
                    case Region.String:
                        if (current == '\\')
                        {
                            // Escaped character; consumed without scanning it.
                            i++;
                            break;
                        }

                        if (current != '\'')
                        {
                            break;
                        }

                        region = Region.Code;
                        break;

                    case Region.QuotedIdentifier:
                        if (current != '"')
                        {
                            break;
                        }

                        region = Region.Code;
                        break;
                }
            }

            return isCode;
        }

        /// <summary>
        /// Tracks SQL words in code, so a routine body can be told apart
        /// from an ordinary dollar-quoted string.
        /// </summary>
        private sealed class CodeWords
        {
            /// <summary>
            /// last holds the most recent word since the last symbol, or null. language holds the
            /// word that followed LANGUAGE until the statement ends.
            /// </summary>
            private static bool Is(string word, string keyword) =>
                string.Equals(word, keyword, System.StringComparison.OrdinalIgnoreCase);

            private readonly System.Text.StringBuilder current =
                new System.Text.StringBuilder();

            private string last;
            private string language;

            public void Letter(char c) => current.Append(c);

            public void Space() => EndWord();

            public void Symbol()
            {
                EndWord();
                last = null;
            }

            public void EndStatement()
            {
                Symbol();
                language = null;
            }

            /// <summary>
            /// The pending word is flushed first, so in "AS$$" the AS counts. For example,
            /// "LANGUAGE SQL AS $$" and a plain "AS $$" both return true, while "LANGUAGE PYTHON
            /// ... AS $$" returns false.
            /// </summary>
            public bool OpensSqlRoutineBody()
            {
                EndWord();
                return Is(last, "AS") && (language == null || Is(language, "SQL"));
            }

            private void EndWord()
            {
                if (current.Length == 0)
                {
                    return;
                }

                var word = current.ToString();
                current.Clear();
                // The word is checked against LANGUAGE before last is overwritten, so only the
                // word directly after LANGUAGE is recorded.
                if (Is(last, "LANGUAGE"))
                {
                    language = word;
                }

                last = word;
            }
        }

        /// <summary>
        /// Code comes from the marker match, and Line is 1-based.
        /// </summary>
        public readonly record struct Hit(string Code, int Line);

        /// <summary>
        /// 1-based line of a 0-based index.
        /// </summary>
        private static int LineOf(string sql, int index)
        {
            var line = 1;
            for (var i = 0; i < index; i++)
            {
                if (sql[i] == '\n')
                {
                    line++;
                }
            }

            return line;
        }
    }
}
