/*
 * Finds, classifies and rewrites `~NAME~` tokens in SQL override text, then attaches the dbt model
 * relation under a bind alias so the bound columns resolve. `Scan`, `TryGetFullQueryPort` and
 * `HasMultipleStatements` only inspect the text. `TrySubstituteConnectedValues` turns each quoted
 * whole-name token into a placeholder-qualified column. `TryInjectModelRelation` then restores the
 * placeholder as `tilde_bind` and adds `{{ this }}` through `USING`, `FROM`, `SELECT` or `CROSS
 * JOIN`, depending on the leading verb, so substitution has to run before injection. The helpers
 * share no state beyond the static regexes and keyword sets. Most of them recompute
 * `SqlTextMasking`'s masked copy and index it at the same positions as the original text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations
{
    /// <summary>
    /// Support for the INFORMATICA PC <c>~NAME~</c> token convention.
    ///
    /// <para>A <b>SQL Transform override query</b> may reference names as <c>~NAME~</c> tokens:</para>
    /// <code>
    /// DELETE FROM ~TARGET_TABLE_OWNER~.~TARGET_TABLE_NAME~ WHERE ~FILTER~;
    /// SELECT * FROM ~SRC_TABLE_NAME~ WHERE ~FILTER~;
    /// </code>
    ///
    /// <para>DBT compiles Jinja before Snowflake receives SQL. A quoted whole-name token becomes a column of a
    /// bind alias over the model relation. A query that cannot be bound is left to the caller to report as
    /// unmodeled.</para>
    /// </summary>
    internal static class InfPcSqlTransformTildeBinding
    {
        /// <summary>
        /// Letters-only marker that substitution writes before each bound column;
        /// `RestoreBindAlias` later replaces it, with or without surrounding double quotes or
        /// brackets and in any case, by `BindAlias`.
        /// </summary>
        internal const string AliasPlaceholder = "ZZTILDEALIASZZ";
        /// <summary>
        /// Alias given to the model relation in injected SQL; `BoundColumns` finds bound columns by
        /// searching for this alias followed by a dot.
        /// </summary>
        internal const string BindAlias = "tilde_bind";
        /// <summary>
        /// Alias attached to the `DELETE`/`UPDATE` target, and the prefix that
        /// `QualifyBoundColumns` adds to unqualified references to bound column names.
        /// </summary>
        internal const string TargetAlias = "tilde_target";
        /// <summary>
        /// Used by `QualifyInsertSource` only when the single `INSERT` source table has no alias of
        /// its own.
        /// </summary>
        internal const string SourceAlias = "tilde_src";
        /// <summary>
        /// Jinja expression emitted verbatim as the relation; `TryReadNameAtom` accepts a `{{ ...
        /// }}` atom as a table name, so this expression can also be read back as a table.
        /// </summary>
        internal const string ModelRelation = "{{ this }}";

        /// <summary>
        /// One token occurrence: the name without its tildes, plus how its surrounding context was
        /// classified.
        /// </summary>
        internal readonly record struct Site(string Name, SiteKind Kind);

        internal enum SiteKind
        {
            /// <summary>
            /// A token standing alone in a single-quoted string, such as `'~FILTER~'` or `'
            /// ~FILTER~ '`.
            /// </summary>
            ValueLiteral = 0,
            /// <summary>
            /// A bare token, a token alone inside a double-quoted identifier, or any token inside
            /// square brackets.
            /// </summary>
            Identifier = 1,
            /// <summary>
            /// A token inside a comment, inside a quoted context that holds more than the token, or
            /// inside an unterminated quoted context.
            /// </summary>
            Ambiguous = 2,
        }

        /// <summary>
        /// Unanchored, so it finds tokens inside longer text; the name must start with a letter or
        /// underscore, so `~1A~` is not a token.
        /// </summary>
        private static readonly Regex TildeToken = new(
            @"~([A-Za-z_][A-Za-z0-9_]*)~",
            RegexOptions.Compiled);

        /// <summary>
        /// Anchored at both ends, so nothing may surround the token; callers trim before matching.
        /// </summary>
        private static readonly Regex FullQuery = new(
            @"^~([A-Za-z_][A-Za-z0-9_]*)~$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Whitespace inside the quotes is allowed, so `' ~A~ '` still counts as a whole-name
        /// token.
        /// </summary>
        private static readonly Regex QuotedTilde = new(
            @"^\s*~([A-Za-z_][A-Za-z0-9_]*)~\s*$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Keywords that end a `FROM` list. `TryReadSingleTable` refuses them as aliases, and
        /// `IndexOfTopLevelClause` uses all of them except `PIVOT` to place the cross join.
        /// </summary>
        private static readonly HashSet<string> FromTerminators = new(StringComparer.OrdinalIgnoreCase)
        {
            "WHERE", "GROUP", "ORDER", "HAVING", "QUALIFY", "WINDOW", "LIMIT", "UNION", "EXCEPT", "INTERSECT", "PIVOT",
        };

        /// <summary>
        /// A single table followed by one of these words is not treated as a single-table source.
        /// </summary>
        private static readonly HashSet<string> JoinKeywords = new(StringComparer.OrdinalIgnoreCase)
        {
            "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "NATURAL", "OUTER", "ON", "USING",
        };

        /// <summary>Return whether the whole override query is a single <c>~NAME~</c> token, yielding its name.</summary>
        internal static bool TryGetFullQueryPort(string sql, out string portName)
        {
            // The semicolon is removed before the final trim, so `"~Q~ ;"` yields `Q`; null
            // becomes empty text, which fails the match.
            var trimmed = StripTrailingSemicolon(sql ?? string.Empty).Trim();
            var match = FullQuery.Match(trimmed);
            if (!match.Success)
            {
                portName = string.Empty;
                return false;
            }

            // Group 1 holds the name without its tildes.
            portName = match.Groups[1].Value;
            return true;
        }

        /// <summary>
        /// Return every <c>~NAME~</c> occurrence in left-to-right order. A bare token is an identifier site.
        /// A string or quoted identifier holding exactly one whole token gives a value-literal or identifier
        /// site; partial quoted contexts and line/block comments give ambiguous sites. An unterminated quoted
        /// context still emits its ambiguous names. A duplicate remains a distinct site.
        /// </summary>
        internal static IReadOnlyList<Site> Scan(string sql)
        {
            // Single left-to-right pass. Each branch consumes a whole context, so a token inside a
            // comment or quote is never also counted as a bare token.
            var sites = new List<Site>();
            var text = sql ?? string.Empty;
            var index = 0;
            while (index < text.Length)
            {
                // A line comment runs up to the newline (exclusive), or to the end of the text;
                // every token inside it is `Ambiguous`.
                if (IsAt(text, index, "--"))
                {
                    var end = text.IndexOf('\n', index);
                    if (end < 0)
                    {
                        end = text.Length;
                    }

                    Collect(text, index, end, SiteKind.Ambiguous, sites);
                    index = end;
                    continue;
                }

                if (IsAt(text, index, "/*"))
                {
                    var end = text.IndexOf("*/", index + 2, StringComparison.Ordinal);
                    if (end < 0)
                    {
                        end = text.Length;
                    }
                    else
                    {
                        end += 2;
                    }

                    Collect(text, index, end, SiteKind.Ambiguous, sites);
                    index = end;
                    continue;
                }

                if (text[index] == '\'')
                {
                    // `EndOfQuoted` returns `text.Length` for an unterminated quote;
                    // `ClassifyQuoted` then marks the rest of the text as ambiguous, and
                    // `Math.Min` keeps `index` in range.
                    var close = EndOfQuoted(text, index, '\'');
                    ClassifyQuoted(text, index, close, '\'', sites);
                    index = Math.Min(text.Length, close + 1);
                    continue;
                }

                if (text[index] == '"')
                {
                    var close = EndOfQuoted(text, index, '"');
                    ClassifyQuoted(text, index, close, '"', sites);
                    index = Math.Min(text.Length, close + 1);
                    continue;
                }

                // A bracket context has no escape handling, so the first `]` closes it; an
                // unterminated bracket covers the rest of the text. Tokens inside are `Identifier`
                // even when the token is only part of the content.
                if (text[index] == '[')
                {
                    var close = text.IndexOf(']', index + 1);
                    if (close < 0)
                    {
                        close = text.Length - 1;
                    }

                    Collect(text, index, close + 1, SiteKind.Identifier, sites);
                    index = close + 1;
                    continue;
                }

                // A tilde that does not begin a valid token falls through and advances one
                // character. For `"~~A~"`, the match from index 0 is found at index 1, so that
                // check fails; the next pass then records `A`.
                if (text[index] == '~')
                {
                    var match = TildeToken.Match(text, index);
                    if (match.Success && match.Index == index)
                    {
                        sites.Add(new Site(match.Groups[1].Value, SiteKind.Identifier));
                        index += match.Length;
                        continue;
                    }
                }

                index++;
            }

            return sites;
        }

        /// <summary>
        /// Return whether a top-level statement separator, other than a trailing one, is found. Semicolons
        /// inside string, quoted-identifier, and comment contexts remain content.
        /// </summary>
        internal static bool HasMultipleStatements(string sql)
        {
            // The loop bound comes from the original text while characters are read from the
            // masked copy, which relies on both having the same length.
            var text = sql ?? string.Empty;
            var masked = SqlTextMasking.MaskLiteralsAndComments(text);
            var parenthesesDepth = 0;
            var topLevelSemicolons = 0;
            var index = 0;
            while (index < text.Length)
            {
                if (char.IsWhiteSpace(masked[index]))
                {
                    index++;
                    continue;
                }

                if (masked[index] == '(')
                {
                    parenthesesDepth++;
                }
                else if (masked[index] == ')')
                {
                    // Depth is clamped at zero so a stray `)` cannot make later semicolons look
                    // nested and go uncounted.
                    parenthesesDepth = Math.Max(0, parenthesesDepth - 1);
                }
                else if (masked[index] == ';' && parenthesesDepth == 0 && !IsOnlyTrailingSemicolon(text, index))
                {
                    // For `"DELETE FROM t; SELECT 1;"` the first semicolon counts and the final
                    // one is skipped, so the result is true; `"DELETE FROM t;"` alone gives false.
                    topLevelSemicolons++;
                }

                index++;
            }

            return topLevelSemicolons > 0;
        }

        /// <summary>
        /// Replace every connected quoted whole-name binding for one operator family. A remaining
        /// occurrence of a connected name means the caller must leave the query Unmodeled.
        /// </summary>
        internal static bool TrySubstituteConnectedValues(
            string sql,
            IReadOnlyDictionary<string, string> tildeNameToColumn,
            out string substituted)
        {
            // Mappings are applied one at a time in dictionary order. The pattern accepts an
            // optional `N` prefix and whitespace inside single quotes, ignoring case. For example,
            // `WHERE id = '~KEY~'` with `KEY`→`CUST_ID` becomes `WHERE id =
            // ZZTILDEALIASZZ.CUST_ID`.
            substituted = sql;
            foreach (var (name, column) in tildeNameToColumn)
            {
                substituted = Regex.Replace(
                    substituted,
                    @"(?i)N?'\s*~" + Regex.Escape(name) + @"~\s*'",
                    AliasPlaceholder + "." + column);
                // After replacement, any remaining occurrence of this name, such as a bare,
                // double-quoted or commented one, fails the whole call; `substituted` then holds
                // the partly rewritten text.
                if (Regex.IsMatch(substituted, "~" + Regex.Escape(name) + "~", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each side of the placeholder may independently have a double quote or bracket. Both
        /// `"ZZTILDEALIASZZ".COL` and `[ZZTILDEALIASZZ].COL` become `tilde_bind.COL`.
        /// </summary>
        internal static string RestoreBindAlias(string sql)
        {
            return Regex.Replace(
                sql,
                @"(?:""|\[)?" + AliasPlaceholder + @"(?:""|\])?",
                BindAlias,
                RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// Add the dbt relation and correlated predicates that restore the service's update/delete
        /// semantics. Unsupported shapes return null so the caller emits a truthful manual migration
        /// comment rather than SQL with an unbindable alias.
        /// </summary>
        internal static string TryInjectModelRelation(string migratedSql)
        {
            // The alias is restored first so `BoundColumns` can find the `tilde_bind.` prefixes.
            // Empty text and text with more than one statement both give null.
            var sql = RestoreBindAlias(migratedSql ?? string.Empty).Trim();
            if (sql.Length == 0 || HasMultipleStatements(sql))
            {
                return null;
            }

            // The trailing semicolon is dropped so injected clauses that are appended at the end
            // land after the last real token.
            sql = StripTrailingSemicolon(sql).TrimEnd();
            var verb = LeadingVerb(sql);
            if (verb is "DELETE" or "UPDATE")
            {
                // Unqualified names that match a bound column are pointed at the target. For
                // `DELETE FROM T WHERE ID = tilde_bind.ID`, the bound set is `{ID}` and the
                // `WHERE` becomes `tilde_target.ID = tilde_bind.ID`.
                sql = QualifyBoundColumns(sql, BoundColumns(sql));
            }

            // Continuing the `DELETE` example, the result is `DELETE FROM T tilde_target USING {{
            // this }} tilde_bind WHERE tilde_target.ID = tilde_bind.ID`. An `UPDATE` without a
            // top-level `SET`, or any other verb, gives null.
            return verb switch
            {
                "DELETE" => InjectBeforeWhereOrEnd(
                    sql,
                    " " + TargetAlias + " USING " + ModelRelation + " " + BindAlias),
                "UPDATE" when IndexOfTopLevelKeyword(sql, "SET") >= 0 => InjectUpdate(sql),
                "INSERT" => InjectInsert(sql),
                _ => null,
            };
        }

        /// <summary>
        /// Example after qualification: `UPDATE T SET tilde_target.X = tilde_bind.X WHERE K = 1`
        /// becomes `UPDATE T tilde_target SET ... = tilde_bind.X FROM {{ this }} tilde_bind WHERE K
        /// = 1`. The `setAt` guard returns the text unchanged, but the only caller checks for `SET`
        /// first.
        /// </summary>
        private static string InjectUpdate(string sql)
        {
            var setAt = IndexOfTopLevelKeyword(sql, "SET");
            if (setAt < 0)
            {
                return sql;
            }

            sql = sql[..setAt] + TargetAlias + " " + sql[setAt..];
            return InjectBeforeWhereOrEnd(sql, " FROM " + ModelRelation + " " + BindAlias);
        }

        /// <summary>
        /// Collects each identifier that follows `tilde_bind.`, ignoring case, so `ID` and `id` are
        /// one entry. The search is on the unmasked text, and `Math.Max` guarantees progress when
        /// no identifier follows the dot.
        /// </summary>
        private static HashSet<string> BoundColumns(string sql)
        {
            var columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var marker = BindAlias + ".";
            var search = 0;
            while ((search = sql.IndexOf(marker, search, StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                var start = search + marker.Length;
                var end = start;
                while (end < sql.Length && IsIdentifierChar(sql[end]))
                {
                    end++;
                }

                if (end > start)
                {
                    columns.Add(sql[start..end]);
                }

                search = Math.Max(end, search + marker.Length);
            }

            return columns;
        }

        /// <summary>
        /// Insert <c>tilde_target.</c> on every unqualified reference to a bind-qualified column, so the
        /// target's columns and the bind alias's columns resolve unambiguously. Context masking keeps string,
        /// identifier, and comment content inert.
        /// </summary>
        private static string QualifyBoundColumns(string sql, HashSet<string> columns)
        {
            // With nothing bound there is nothing to qualify, so the text is returned as it is.
            if (columns.Count == 0)
            {
                return sql;
            }

            var output = new System.Text.StringBuilder(sql.Length + columns.Count * 16);
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var index = 0;
            while (index < sql.Length)
            {
                // Positions that are whitespace in the masked copy are copied from the original
                // unchanged.
                if (char.IsWhiteSpace(masked[index]))
                {
                    output.Append(sql[index]);
                    index++;
                    continue;
                }

                if (char.IsLetter(sql[index]) || sql[index] == '_')
                {
                    var start = index;
                    index++;
                    while (index < sql.Length && IsIdentifierChar(sql[index]))
                    {
                        index++;
                    }

                    var word = sql[start..index];
                    // A word directly after a dot is already qualified (as in `tilde_bind.ID`) and
                    // is left alone. Only free occurrences of a bound name gain the
                    // `tilde_target.` prefix.
                    var qualifier = start > 0 && sql[start - 1] == '.';
                    if (!qualifier && columns.Contains(word))
                    {
                        output.Append(TargetAlias).Append('.');
                    }

                    output.Append(word);
                    continue;
                }

                output.Append(sql[index]);
                index++;
            }

            return output.ToString();
        }

        /// <summary>
        /// Handles two source shapes: a single-row `VALUES` list, or a `SELECT`. Null means the
        /// shape cannot take the model relation.
        /// </summary>
        private static string InjectInsert(string sql)
        {
            var valuesAt = IndexOfTopLevelKeyword(sql, "VALUES");
            if (valuesAt >= 0)
            {
                // The next non-whitespace character after `VALUES` must be `(`; anything else
                // gives null.
                var open = IndexOfToken(sql, '(', valuesAt + "VALUES".Length);
                if (open < 0)
                {
                    return null;
                }

                var close = MatchingParen(sql, open);
                if (close < 0)
                {
                    return null;
                }

                // Only a single row list can become one SELECT over the model relation.
                if (IndexOfToken(sql, ',', close + 1) >= 0)
                {
                    return null;
                }

                // Example: `INSERT INTO T (A) VALUES (tilde_bind.A)` becomes `INSERT INTO T (A)
                // SELECT tilde_bind.A FROM {{ this }} tilde_bind`. Any text after the closing
                // parenthesis is kept.
                var list = sql[(open + 1)..close];
                return sql[..valuesAt].TrimEnd()
                    + $" SELECT {list.Trim()} FROM {ModelRelation} {BindAlias}"
                    + sql[(close + 1)..];
            }

            // Without `VALUES`, the source must be a top-level `SELECT`.
            var selectAt = IndexOfTopLevelKeyword(sql, "SELECT");
            if (selectAt < 0)
            {
                return null;
            }

            var fromAt = IndexOfTopLevelKeyword(sql, "FROM");
            if (fromAt < 0)
            {
                // A `SELECT` with no `FROM` just gains one: `INSERT INTO T SELECT tilde_bind.A`
                // ends with `FROM {{ this }} tilde_bind`.
                return sql + " FROM " + ModelRelation + " " + BindAlias;
            }

            // A `SELECT` that appears after the `FROM`, or a top-level bare `*`, is refused; a
            // bare `*` would also take the model relation's columns once it is cross-joined.
            if (selectAt > fromAt || HasBareSelectStar(sql, selectAt, fromAt))
            {
                return null;
            }

            var columns = BoundColumns(sql);
            var hasSingleTable = TryReadSingleTable(
                sql,
                fromAt + "FROM".Length,
                out var factorStart,
                out var factorEnd,
                out var existingAlias);
            // The skip range covers the table name and its alias, so they are not read as
            // unqualified column references.
            var skipStart = -1;
            var skipEnd = -1;
            if (hasSingleTable)
            {
                skipStart = factorStart;
                skipEnd = factorEnd;
            }

            // An unqualified name matching a bound column would become ambiguous beside
            // `tilde_bind`. It can only be qualified when the source is one table; otherwise the
            // call gives up.
            if (HasUnqualifiedBoundColumn(sql, selectAt, skipStart, skipEnd, columns))
            {
                if (!hasSingleTable)
                {
                    return null;
                }

                sql = QualifyInsertSource(sql, selectAt, factorStart, factorEnd, existingAlias, columns);
            }

            // The model relation is cross-joined, so each source row pairs with each model row,
            // and the join is placed before the first top-level clause that follows the sources.
            var clauseAt = IndexOfTopLevelClause(sql, IndexOfTopLevelKeyword(sql, "FROM"));
            var crossJoin = "CROSS JOIN " + ModelRelation + " " + BindAlias;
            // Example: `INSERT INTO T SELECT A, tilde_bind.B FROM S WHERE A > 0` becomes `... FROM
            // S CROSS JOIN {{ this }} tilde_bind WHERE A > 0`. With no later clause, the join is
            // appended at the end.
            return clauseAt < 0
                ? sql + " " + crossJoin
                : sql[..clauseAt] + crossJoin + " " + sql[clauseAt..];
        }

        /// <summary>
        /// Returns the first top-level `FromTerminators` keyword other than `PIVOT` at or after
        /// `start`, or -1. The keyword is matched as a whole word, ignoring case, in the masked
        /// copy.
        /// </summary>
        private static int IndexOfTopLevelClause(string sql, int start)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var parenthesesDepth = 0;
            for (var index = Math.Max(0, start); index < masked.Length; index++)
            {
                if (masked[index] == '(')
                {
                    parenthesesDepth++;
                }
                else if (masked[index] == ')')
                {
                    parenthesesDepth = Math.Max(0, parenthesesDepth - 1);
                }
                else if (parenthesesDepth == 0 && FromTerminators.Any(keyword =>
                    !string.Equals(keyword, "PIVOT", StringComparison.OrdinalIgnoreCase) && IsKeywordAt(masked, index, keyword)))
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Looks at top-level characters between `SELECT` and `FROM`. `SELECT t.*` and `SELECT
        /// COUNT(*)` give false, while `SELECT *` gives true.
        /// </summary>
        private static bool HasBareSelectStar(string sql, int selectAt, int fromAt)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var index = selectAt + "SELECT".Length;
            var parenthesesDepth = 0;
            while (index < fromAt)
            {
                if (char.IsWhiteSpace(masked[index]))
                {
                    index++;
                    continue;
                }

                if (masked[index] == '(')
                {
                    parenthesesDepth++;
                }
                else if (masked[index] == ')')
                {
                    parenthesesDepth = Math.Max(0, parenthesesDepth - 1);
                }
                else if (parenthesesDepth == 0 && masked[index] == '*'
                    && (index == 0 || sql[index - 1] != '.'))
                {
                    return true;
                }

                index++;
            }

            return false;
        }

        /// <summary>
        /// True only when the `FROM` list is one name with an optional alias. The name may be
        /// dotted or a `{{ ... }}` atom. Outputs the span of the name and alias, and the alias,
        /// which is null when there is none. `FROM S s WHERE ...` yields alias `s`; `FROM S, R`,
        /// `FROM S JOIN R` and `FROM (SELECT ...)` give false.
        /// </summary>
        private static bool TryReadSingleTable(
            string sql,
            int start,
            out int factorStart,
            out int factorEnd,
            out string alias)
        {
            factorStart = -1;
            factorEnd = -1;
            alias = null;
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var index = start;
            SkipNonCode(masked, ref index);
            // A derived table, or nothing after `FROM`, is not a single table.
            if (index >= sql.Length || sql[index] == '(')
            {
                return false;
            }

            factorStart = index;
            if (!TryReadTableName(sql, masked, ref index))
            {
                return false;
            }

            // Remembered so that, when no alias is read, `factorEnd` returns to just after the
            // name rather than past the following whitespace.
            var afterName = index;
            SkipNonCode(masked, ref index);
            // The check needs `AS` as a whole word, so a name like `ASSETS` is not taken for it;
            // `index += 2` steps over the keyword.
            if (IsKeywordAt(sql, index, "AS"))
            {
                index += 2;
                SkipNonCode(masked, ref index);
                if (!TryReadIdentifier(sql, index, out alias, out index))
                {
                    return false;
                }
            }
            else if (TryReadIdentifier(sql, index, out var candidate, out var candidateEnd) &&
                     !IsFromTerminator(candidate) && !IsJoinKeyword(candidate))
            {
                // A bare token is an alias only when what follows it terminates the factor. Without this,
                // "FROM CUSTOMERS WHERE ..."-style shapes would misread the WHERE keyword as an alias.
                var after = candidateEnd;
                SkipNonCode(masked, ref after);
                // For `FROM S s WHERE x`, the `WHERE` after `s` ends the factor, so `s` is the
                // alias; in `FROM S s t`, `t` does not end it, so the call fails.
                var terminates = after >= sql.Length
                    || sql[after] == ','
                    || sql[after] == ')'
                    || (TryReadIdentifier(sql, after, out var following, out _)
                        && (IsFromTerminator(following) || IsJoinKeyword(following)));
                if (!terminates)
                {
                    return false;
                }

                alias = candidate;
                index = candidateEnd;
            }
            else
            {
                index = afterName;
            }

            // The factor ends after the alias if one was read, otherwise right after the name.
            factorEnd = index;
            SkipNonCode(masked, ref index);
            if (index >= sql.Length || sql[index] == ')')
            {
                return true;
            }

            if (sql[index] == ',')
            {
                return false;
            }

            // After the factor, the end of text, `)` or any word other than a join keyword (such
            // as `WHERE`) means a single table; a comma or join keyword does not.
            return !TryReadIdentifier(sql, index, out var next, out _) || !IsJoinKeyword(next);
        }

        /// <summary>
        /// Reads atoms separated by dots, with whitespace allowed around each dot. On success,
        /// `index` stops just past the last atom, because the lookahead uses a separate `separator`
        /// variable.
        /// </summary>
        private static bool TryReadTableName(string sql, string masked, ref int index)
        {
            if (!TryReadNameAtom(sql, ref index))
            {
                return false;
            }

            while (true)
            {
                var separator = index;
                SkipNonCode(masked, ref separator);
                if (separator >= sql.Length || sql[separator] != '.')
                {
                    return true;
                }

                index = separator + 1;
                SkipNonCode(masked, ref index);
                if (!TryReadNameAtom(sql, ref index))
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// A Jinja expression up to the first `}}` counts as one atom. Quoted or bracketed names
        /// are not atoms, so a `FROM` naming one is not read as a single table.
        /// </summary>
        private static bool TryReadNameAtom(string sql, ref int index)
        {
            if (IsAt(sql, index, "{{"))
            {
                var close = sql.IndexOf("}}", index + 2, StringComparison.Ordinal);
                if (close < 0)
                {
                    return false;
                }

                index = close + 2;
                return true;
            }

            return TryReadIdentifier(sql, index, out _, out index);
        }

        /// <summary>
        /// An identifier starts with a letter or underscore and continues with letters, digits or
        /// underscores. On failure, `ident` is empty and `end` equals `index`.
        /// </summary>
        private static bool TryReadIdentifier(string sql, int index, out string ident, out int end)
        {
            ident = string.Empty;
            end = index;
            if (index >= sql.Length || (!char.IsLetter(sql[index]) && sql[index] != '_'))
            {
                return false;
            }

            var start = index;
            index++;
            while (index < sql.Length && IsIdentifierChar(sql[index]))
            {
                index++;
            }

            ident = sql[start..index];
            end = index;
            return true;
        }

        private static bool IsFromTerminator(string word)
        {
            return FromTerminators.Contains(word);
        }

        private static bool IsJoinKeyword(string word)
        {
            return JoinKeywords.Contains(word);
        }

        /// <summary>
        /// Scans from `SELECT` to the end of the text, jumping over the skip range, and stops at
        /// the first bound name not preceded by a dot. With bound set `{B}`, `SELECT B FROM S`
        /// gives true, while `SELECT s.B FROM S s` and `tilde_bind.B` do not.
        /// </summary>
        private static bool HasUnqualifiedBoundColumn(
            string sql,
            int start,
            int skipStart,
            int skipEnd,
            HashSet<string> columns)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var index = start;
            while (index < sql.Length)
            {
                if (skipStart >= 0 && index >= skipStart && index < skipEnd)
                {
                    index = skipEnd;
                    continue;
                }

                if (char.IsWhiteSpace(masked[index]))
                {
                    index++;
                    continue;
                }

                if (char.IsLetter(sql[index]) || sql[index] == '_')
                {
                    var wordStart = index;
                    if (!TryReadIdentifier(sql, index, out var word, out index))
                    {
                        index++;
                        continue;
                    }

                    if (!(wordStart > 0 && sql[wordStart - 1] == '.') && columns.Contains(word))
                    {
                        return true;
                    }

                    continue;
                }

                index++;
            }

            return false;
        }

        /// <summary>
        /// Copies the text before `SELECT` as it is. From `SELECT` on, it prefixes unqualified
        /// bound names with the source alias and copies the table factor verbatim. Example with
        /// bound set `{B}`: `INSERT INTO T SELECT B, tilde_bind.B FROM S WHERE B &gt; 0` becomes
        /// `... SELECT tilde_src.B, tilde_bind.B FROM S tilde_src WHERE tilde_src.B &gt; 0`.
        /// </summary>
        private static string QualifyInsertSource(
            string sql,
            int selectAt,
            int factorStart,
            int factorEnd,
            string existingAlias,
            HashSet<string> columns)
        {
            var @alias = existingAlias ?? SourceAlias;
            var output = new StringBuilder(sql.Length + 32);
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            output.Append(sql, 0, selectAt);
            var index = selectAt;
            // Starts as true when the table already has an alias, so no second alias is written.
            var inserted = existingAlias is not null;
            while (index < sql.Length)
            {
                // This check comes before the factor copy so the alias is written exactly at the
                // factor's end; the factor is copied one character at a time, so `index` does land
                // on `factorEnd`.
                if (!inserted && index == factorEnd)
                {
                    output.Append(' ').Append(alias);
                    inserted = true;
                }

                if (index >= factorStart && index < factorEnd)
                {
                    output.Append(sql[index]);
                    index++;
                    continue;
                }

                if (char.IsWhiteSpace(masked[index]))
                {
                    output.Append(sql[index]);
                    index++;
                    continue;
                }

                if (char.IsLetter(sql[index]) || sql[index] == '_')
                {
                    var wordStart = index;
                    TryReadIdentifier(sql, index, out var word, out index);
                    var qualifier = wordStart > 0 && sql[wordStart - 1] == '.';
                    if (!qualifier && columns.Contains(word))
                    {
                        output.Append(alias).Append('.');
                    }

                    output.Append(word);
                    continue;
                }

                output.Append(sql[index]);
                index++;
            }

            if (!inserted)
            {
                // When the factor ends the text, the loop never reaches `factorEnd`, so the alias
                // is appended here instead.
                output.Append(' ').Append(alias);
            }

            return output.ToString();
        }

        /// <summary>
        /// Inserts the clause before the first top-level `WHERE`, or appends it at the end. When
        /// inserting, the clause's leading space is dropped and a space is added before `WHERE`.
        /// </summary>
        private static string InjectBeforeWhereOrEnd(string sql, string clause)
        {
            var whereAt = IndexOfTopLevelKeyword(sql, "WHERE");
            return whereAt < 0
                ? sql + clause
                : sql[..whereAt] + clause.TrimStart() + " " + sql[whereAt..];
        }

        /// <summary>
        /// `close` equal to `text.Length`, or a mismatched closing character, means the quote is
        /// unterminated, so every token from the opener to the end of the text is ambiguous.
        /// </summary>
        private static void ClassifyQuoted(string text, int open, int close, char quote, List<Site> sites)
        {
            if (close >= text.Length || text[close] != quote)
            {
                Collect(text, open, text.Length, SiteKind.Ambiguous, sites);
                return;
            }

            var inner = text[(open + 1)..close];
            // Doubled quotes are unescaped before the whole-token test, so `'it''s'` is tested as
            // `it's`.
            var value = quote == '\'' ? inner.Replace("''", "'", StringComparison.Ordinal) : inner.Replace("\"\"", "\"", StringComparison.Ordinal);
            var whole = QuotedTilde.Match(value);
            if (whole.Success)
            {
                // A single-quoted whole token is a value; a double-quoted one is an identifier.
                // Anything else inside the quotes, such as `'x ~A~'`, falls through and is
                // collected as ambiguous.
                sites.Add(new Site(
                    whole.Groups[1].Value,
                    quote == '\'' ? SiteKind.ValueLiteral : SiteKind.Identifier));
                return;
            }

            Collect(text, open, close + 1, SiteKind.Ambiguous, sites);
        }

        private static void Collect(string text, int start, int end, SiteKind kind, List<Site> sites)
        {
            // Adds one site per token match in the half-open range from `start` to `end`, all with
            // the same kind.
            foreach (Match match in TildeToken.Matches(text[start..end]))
            {
                sites.Add(new Site(match.Groups[1].Value, kind));
            }
        }

        /// <summary>Return the uppercase masked leading verb of <paramref name="sql"/>, skipping inert context.</summary>
        internal static string LeadingVerb(string sql)
        {
            // The verb is the leading run of letters and underscores, uppercased: `delete from t`
            // gives `DELETE`, and text starting with `(` gives an empty string.
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql).TrimStart();
            var index = 0;
            while (index < masked.Length && (char.IsLetter(masked[index]) || masked[index] == '_'))
            {
                index++;
            }

            return masked[..index].ToUpperInvariant();
        }

        /// <summary>
        /// Returns the first whole-word, case-insensitive match at parenthesis depth zero, so a
        /// `WHERE` inside a subquery is not found. The position is valid in the original text
        /// because the two are indexed alike.
        /// </summary>
        private static int IndexOfTopLevelKeyword(string sql, string keyword)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var parenthesesDepth = 0;
            var index = 0;
            while (index < masked.Length)
            {
                if (char.IsWhiteSpace(masked[index]))
                {
                    index++;
                    continue;
                }

                if (masked[index] == '(')
                {
                    parenthesesDepth++;
                }
                else if (masked[index] == ')')
                {
                    parenthesesDepth = Math.Max(0, parenthesesDepth - 1);
                }
                else if (parenthesesDepth == 0 && IsKeywordAt(masked, index, keyword))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Expects `open` to point at `(`. Returns the index where depth returns to zero, or -1
        /// when the parentheses never balance.
        /// </summary>
        private static int MatchingParen(string sql, int open)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            var depth = 0;
            for (var index = open; index < masked.Length; index++)
            {
                if (char.IsWhiteSpace(masked[index]))
                {
                    continue;
                }

                if (masked[index] == '(')
                {
                    depth++;
                }
                else if (masked[index] == ')')
                {
                    depth--;
                    if (depth == 0)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Looks only at the first non-whitespace character from `start`: `VALUES (` returns the
        /// `(` position, `VALUES ROW(` returns -1.
        /// </summary>
        private static int IndexOfToken(string sql, char token, int start)
        {
            var masked = SqlTextMasking.MaskLiteralsAndComments(sql);
            for (var index = start; index < masked.Length; index++)
            {
                if (char.IsWhiteSpace(masked[index]))
                {
                    continue;
                }

                return masked[index] == token ? index : -1;
            }

            return -1;
        }

        /// <summary>
        /// Advances past whitespace in the masked copy; `index` may end up equal to the length.
        /// </summary>
        private static void SkipNonCode(string masked, ref int index)
        {
            while (index < masked.Length && char.IsWhiteSpace(masked[index]))
            {
                index++;
            }
        }

        /// <summary>
        /// A doubled quote is an escaped quote and is skipped, so `'it''s'` closes at its last
        /// quote. An unterminated quote returns `text.Length`.
        /// </summary>
        private static int EndOfQuoted(string text, int open, char quote)
        {
            for (var index = open + 1; index < text.Length; index++)
            {
                if (text[index] != quote)
                {
                    continue;
                }

                if (index + 1 < text.Length && text[index + 1] == quote)
                {
                    index++;
                    continue;
                }

                return index;
            }

            return text.Length;
        }

        private static bool IsOnlyTrailingSemicolon(string text, int semicolon)
        {
            // Reads the original text, so a comment after the semicolon counts as content and
            // makes it a real separator.
            for (var index = semicolon + 1; index < text.Length; index++)
            {
                if (!char.IsWhiteSpace(text[index]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Trims, then removes at most one trailing semicolon: `x;;` becomes `x;`.
        /// </summary>
        private static string StripTrailingSemicolon(string sql)
        {
            var trimmed = sql.Trim();
            return trimmed.EndsWith(';') ? trimmed[..^1].TrimEnd() : trimmed;
        }

        /// <summary>
        /// Case-insensitive, with identifier characters as word boundaries: `WHERE` is not found
        /// inside `NOWHERE` or `WHERE_X`.
        /// </summary>
        private static bool IsKeywordAt(string text, int index, string keyword)
        {
            if (index < 0 || index + keyword.Length > text.Length)
            {
                return false;
            }

            if (!text.AsSpan(index, keyword.Length).Equals(keyword, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if ((index > 0 && IsIdentifierChar(text[index - 1]))
                || (index + keyword.Length < text.Length && IsIdentifierChar(text[index + keyword.Length])))
            {
                return false;
            }

            return true;
        }

        private static bool IsIdentifierChar(char value)
        {
            return char.IsLetterOrDigit(value) || value == '_';
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison, bounds-checked so a token running past the end gives
        /// false.
        /// </summary>
        private static bool IsAt(string text, int index, string token)
        {
            return index + token.Length <= text.Length
                && string.CompareOrdinal(text, index, token, 0, token.Length) == 0;
        }
    }
}
