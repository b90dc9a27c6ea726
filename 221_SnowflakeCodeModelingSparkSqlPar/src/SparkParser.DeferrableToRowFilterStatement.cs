/*
 * Parses several Spark SQL clauses from token fragments with hand-written backtracking: a
 * deferrable clause, RELY or NORELY, a name followed by TIMESERIES, drop-column definitions, SET
 * SERDE with optional serde properties, and row filter clauses. Each method allocates a cursor
 * over its fragment with MλAlloc and records the root index. Keywords are matched one token at a
 * time with MoveNext and MλMatch. Sub-rules run on child fragments between a Save and either
 * Rollback (failure) or Sync and Commit (success). A successful method calls SyncParent and builds
 * its node through a Create factory; the standalone rules reset to the recorded root index and
 * return null on failure, while ConstraintCharacteristics and ColumnNameElement put the Spark
 * forms first and fall back to the base parser's rules.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Snowflake.CodeModeling.Spark.Sql.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : SqlParser
    {
        /// <summary>
        /// Accepts an optional NOT, an optional INITIALLY and a required DEFERRABLE, in that order.
        /// Each optional keyword is tried first; when it or anything after it fails, the cursor is
        /// restored to the save point taken before it and its token is put back. Example: NOT
        /// DEFERRABLE matches NOT, fails INITIALLY on the DEFERRABLE token, restores to before that
        /// token, then matches DEFERRABLE, giving a node with NOT and DEFERRABLE and a null
        /// INITIALLY.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlDeferrable Deferrable(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 1 set means the retry without INITIALLY is spent; bit 2 set means the retry
            // without NOT is spent.
            uint choices = 0u;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token notToken = null;
            Zenletia.Parsers.Coco.Token initiallyToken = null;
            Zenletia.Parsers.Coco.Token deferrableToken = null;
            // Values the optional tokens are put back to when their alternative is abandoned; both
            // are null here.
            Zenletia.Parsers.Coco.Token savedInitially = initiallyToken;
            Zenletia.Parsers.Coco.Token savedNot = notToken;
            // When allocation fails, the first pass skips every token match and goes straight to
            // the retry logic.
            bool allocated = s.MλAlloc(ref c);
            // Makes the NOT attempt happen only on the first pass; later passes of the outer loop
            // are the retries without NOT.
            bool atStart = true;
            while (true)
            {
                // notFailed skips the INITIALLY and DEFERRABLE steps when NOT did not match,
                // sending control straight to the retry without NOT; skipDeferrable suppresses the
                // DEFERRABLE match for one pass of the inner loop.
                bool notFailed = false;
                bool skipDeferrable = false;
                if (atStart)
                {
                    atStart = false;
                    if (!allocated)
                        skipDeferrable = true;
                    else
                    {
                        rootIndex = c.c.RootIndex;
                        c.c.Save();
                        // With no token left there is nothing to retry without NOT, so that
                        // alternative is marked spent.
                        if (!c.c.MoveNext())
                            choices |= 2u;
                        else
                        {
                            // A token exists, so the alternative without NOT stays open until the
                            // bottom of the outer loop.
                            choices &= ~2u;
                            savedNot = notToken;
                            // A null token value counts as a mismatch and is reported through
                            // MλFailed.
                            if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._NOT, this, default(Matcher.RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                notToken = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                                notFailed = true;
                            }
                        }
                    }
                }

                if (!notFailed)
                {
                    if (!skipDeferrable)
                    {
                        c.c.Save();
                        // Same scheme as NOT: no token marks the retry without INITIALLY as spent;
                        // a token keeps it open.
                        if (!c.c.MoveNext())
                            choices |= 1u;
                        else
                        {
                            choices &= ~1u;
                            savedInitially = initiallyToken;
                            if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._INITIALLY, this, default(Matcher.RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                initiallyToken = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                                // A token that is not INITIALLY skips the DEFERRABLE match, so the
                                // inner loop goes straight to the retry that restores to before
                                // this token and tests it again as DEFERRABLE.
                                skipDeferrable = true;
                            }
                        }
                    }

                    while (true)
                    {
                        // Reads the token after INITIALLY, or the token at the restored save point
                        // on a retry.
                        if (!skipDeferrable && c.c.MoveNext())
                        {
                            if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._DEFERRABLE, this, default(Matcher.RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                deferrableToken = c.c.Value;
                                // SyncParent passes the consumed position to the caller's cursor
                                // before the node is built.
                                c.c.SyncParent();
                                return CreateDeferrable(notToken, initiallyToken, deferrableToken);
                            }
                            MλFailed(c.c.Value);
                        }
                        // Clearing the flag makes the retry pass attempt the DEFERRABLE match.
                        skipDeferrable = false;
                        // Retry without INITIALLY: restore to the save point taken before it, mark
                        // bit 1 spent and drop any matched INITIALLY token.
                        if ((choices & 1u) == 0u)
                        {
                            c.c.Restore();
                            choices |= 1u;
                            initiallyToken = savedInitially;
                            continue;
                        }
                        // Both INITIALLY alternatives failed, so the save point taken before
                        // INITIALLY is discarded.
                        c.c.Rollback();
                        break;
                    }
                }

                // Retry without NOT, mirroring the INITIALLY retry with bit 2. On the next pass
                // atStart is false, so NOT is not tried again, and finding a token re-clears bit
                // 1, so both INITIALLY alternatives are tried again.
                if ((choices & 2u) == 0u)
                {
                    c.c.Restore();
                    choices |= 2u;
                    notToken = savedNot;
                    continue;
                }
                // All alternatives are spent: drop the save point, reset the cursor to the root
                // index recorded at entry and report failure with null.
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
        }

        /// <summary>
        /// Accepts a single RELY or NORELY token and wraps either one in a SparkNoRelyConstraint
        /// through CreateNoRelyConstraint. The NORELY branch reads c.c.Value without calling
        /// MoveNext again, so both keywords are tested against the same token and only one token is
        /// consumed either way. With no token at all, tryAlternative is false and the method goes
        /// straight to the reset and returns null.
        /// </summary>
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkNoRelyConstraint RelyNorely(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            uint choices = 0u;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token relyToken = null;
            bool tryAlternative = true;
            if (!s.MλAlloc(ref c))
                c.c.Restore();
            else
            {
                rootIndex = c.c.RootIndex;
                if (!c.c.MoveNext())
                    tryAlternative = false;
                else
                {
                    c.c.Save();
                    // A clear bit 1 means the NORELY alternative is still to be tried.
                    choices &= ~1u;
                    if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._RELY, this, default(Matcher.RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        relyToken = c.c.Value;
                        c.c.SyncParent();
                        return CreateNoRelyConstraint(relyToken);
                    }
                    MλFailed(c.c.Value);
                }
            }

            if (tryAlternative)
            {
                if ((choices & 1u) == 0u)
                {
                    choices |= 1u;
                    if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._NORELY, this, default(Matcher.RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        relyToken = c.c.Value;
                        c.c.SyncParent();
                        return CreateNoRelyConstraint(relyToken);
                    }
                    MλFailed(c.c.Value);
                }
                // Neither keyword matched, so the save point taken before RELY is dropped.
                c.c.Rollback();
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a name followed by the TIMESERIES keyword, which comes from Tokens rather than
        /// AnsiTokens. Example: ts_col TIMESERIES yields an item holding the name ts_col and the
        /// TIMESERIES token. If the name fails, or the next token is missing or different, the
        /// cursor is reset to the entry index and null is returned, which lets ColumnNameElement
        /// fall back to the base rule.
        /// </summary>
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkTimeSeriesColumnItem TimeseriesColumnItem(
           in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Miberia.AnsiSql.AST.SqlName parsedName = null;
            Miberia.AnsiSql.AST.SqlName columnName = null;
            Zenletia.Parsers.Coco.Token timeseriesToken = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                // Sub-rule pattern used throughout: take a save point, create a child fragment and
                // hand it to the sub-rule; on failure Rollback discards the attempt, on success
                // Sync and Commit keep what it consumed.
                c.c.Save();
                var fragment = c.c.CreateFragment();
                parsedName = Name(in fragment);
                if (ReferenceFailTest.MλIsFail(parsedName))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    columnName = parsedName;
                    if (c.c.MoveNext())
                    {
                        if (c.c.Value != null && c.c.Value.MλMatch(Tokens._TIMESERIES, this, default(Matcher.RObjectType)))
                        {
                            MλMatched(c.c.Value);
                            timeseriesToken = c.c.Value;
                            c.c.SyncParent();
                            return CreateTimeSeriesColumnItem(columnName, timeseriesToken);
                        }
                        MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }


        /// <summary>
        /// Tries the Spark RELY/NORELY form first and returns it, as ISqlConstraintCharacteristics,
        /// when it matches. Otherwise the cursor is reset to the entry index and the base parser
        /// parses the original fragment s, so the inherited characteristics still parse. The result
        /// is never null from this method's own path; any null comes from the base rule.
        /// </summary>
        protected override ISqlConstraintCharacteristics ConstraintCharacteristics(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SparkNoRelyConstraint parsed = null;
            SparkNoRelyConstraint constraint = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                parsed = RelyNorely(in fragment);
                if (ReferenceFailTest.MλIsFail(parsed))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    constraint = parsed;
                    c.c.SyncParent();
                    return constraint;
                }
            }
            c.c.Reset(rootIndex);
            return base.ConstraintCharacteristics(in s);
        }

        /// <summary>
        /// Gives the name TIMESERIES form priority over the base column name element. A plain name
        /// without TIMESERIES makes TimeseriesColumnItem fail, and the base rule then parses it
        /// from s.
        /// </summary>
        protected override SqlColumnNameElement ColumnNameElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SparkTimeSeriesColumnItem parsed = null;
            SparkTimeSeriesColumnItem item = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                parsed = TimeseriesColumnItem(in fragment);
                if (ReferenceFailTest.MλIsFail(parsed))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    item = parsed;
                    c.c.SyncParent();
                    return item;
                }
            }
            c.c.Reset(rootIndex);
            return base.ColumnNameElement(in s);
        }

        /// <summary>
        /// Parses the base column keyword, an optional IfNotExists clause, then a comma-separated
        /// list of names through Seq. IfNotExists is tried first; if it fails, or the names fail
        /// after it, the cursor is restored to the save point taken right after the keyword and the
        /// names are parsed again with ifNotExists null. Bit 1 of choices marks that retry as used,
        /// so the names are attempted at most twice. A failed keyword ends at once with a reset and
        /// null.
        /// </summary>
        protected override SqlDropColumnDefinition DropColumnDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            uint choices = 0u;
            int rootIndex = 0;
            SqlColumnKeyword parsedKeyword = null;
            SqlColumnKeyword columnKeyword = null;
            SqlIfNotExists parsedIfNotExists = null;
            SqlIfNotExists ifNotExists = null;
            IList<SqlName> names = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;
            SqlIfNotExists savedIfNotExists = ifNotExists;
            bool keywordFailed = false;
            bool tryNames = false;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var keywordFragment = c.c.CreateFragment();
                parsedKeyword = base.ColumnKeyword(in keywordFragment);
                if (ReferenceFailTest.MλIsFail(parsedKeyword))
                {
                    c.c.Rollback();
                    keywordFailed = true;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    columnKeyword = parsedKeyword;
                    // Save point for the optional IfNotExists; the retry below restores to here,
                    // directly after the column keyword.
                    c.c.Save();
                    choices &= ~1u;
                    savedIfNotExists = ifNotExists;
                    c.c.Save();
                    var ifNotExistsFragment = c.c.CreateFragment();
                    parsedIfNotExists = IfNotExists(in ifNotExistsFragment);
                    if (ReferenceFailTest.MλIsFail(parsedIfNotExists))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ifNotExists = parsedIfNotExists;
                        // tryNames is set only when IfNotExists matched; otherwise the first pass
                        // skips the names and goes straight to the retry without it.
                        tryNames = true;
                    }
                }
            }

            if (!keywordFailed)
            {
                while (true)
                {
                    if (tryNames)
                    {
                        c.c.Save();
                        var namesFragment = c.c.CreateFragment();
                        // Seq fills names and commas through its ref arguments, using Name for
                        // each element and COMMA as the separator.
                        if (!NullableFailTest.MλIsFail(Seq(this, in namesFragment,
                                new BaseParser.SequenceElementParser<SqlName, SparkParser>((parser, part) => parser.Name(in part)),
                                AnsiTokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateDropColumnDefinition(columnKeyword, ifNotExists, names, commas);
                        }
                        c.c.Rollback();
                    }
                    if ((choices & 1u) == 0u)
                    {
                        choices |= 1u;
                        // Return to just after the column keyword, forget any IfNotExists result
                        // and try the names from there.
                        c.c.Restore();
                        ifNotExists = savedIfNotExists;
                        tryNames = true;
                        continue;
                    }
                    // The names failed in both forms, so the optional's save point is dropped
                    // before the reset.
                    c.c.Rollback();
                    break;
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses SET SERDE, a literal expression that must be a SqlLiteralExpr, then an optional
        /// WITH SERDEPROPERTIES clause. When the properties clause fails, the cursor is restored to
        /// the save point just after the literal and the node is built with null properties, so SET
        /// SERDE followed by only a literal still succeeds. A missing SET or SERDE, a failed
        /// literal, or a literal result of another type ends with a reset and null.
        /// </summary>
        protected virtual Snowflake.CodeModeling.Spark.Sql.AST.SparkSetSerde SetSerde(
            in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            uint choices = 0u;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token setToken = null;
            Zenletia.Parsers.Coco.Token serdeToken = null;
            Miberia.AnsiSql.AST.SqlExpr parsedExpression = null;
            Miberia.AnsiSql.AST.SqlLiteralExpr serdeClass = null;
            SparkWithSerdeProperties parsedProperties = null;
            SparkWithSerdeProperties properties = null;
            SparkWithSerdeProperties savedProperties = properties;
            // This flag also selects the path that builds the node without properties; it starts
            // true only when no cursor could be allocated.
            bool restoreWithoutProperties = !s.MλAlloc(ref c);
            if (!restoreWithoutProperties)
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._SET, this, default(Matcher.RObjectType))))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        setToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._SERDE, this, default(Matcher.RObjectType))))
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                serdeToken = c.c.Value;
                                c.c.Save();
                                var literalFragment = c.c.CreateFragment();
                                parsedExpression = LiteralExpression(in literalFragment);
                                if (ReferenceFailTest.MλIsFail(parsedExpression))
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // LiteralExpression returns SqlExpr; only a SqlLiteralExpr is
                                    // taken as the serde class, and any other result falls through
                                    // to the reset.
                                    if (parsedExpression is Miberia.AnsiSql.AST.SqlLiteralExpr literal)
                                    {
                                        serdeClass = literal;
                                        // Save point for the optional properties clause, restored
                                        // below when WithSerdeProperties fails.
                                        c.c.Save();
                                        choices &= ~1u;
                                        savedProperties = properties;
                                        c.c.Save();
                                        var propertiesFragment = c.c.CreateFragment();
                                        parsedProperties = WithSerdeProperties(in propertiesFragment);
                                        if (ReferenceFailTest.MλIsFail(parsedProperties))
                                        {
                                            c.c.Rollback();
                                            restoreWithoutProperties = true;
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            properties = parsedProperties;
                                            c.c.SyncParent();
                                            return CreateSetSerde(setToken, serdeToken, serdeClass, properties);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (restoreWithoutProperties)
            {
                // First use of the no-properties alternative: go back to just after the literal
                // and finish with properties put back to null.
                if ((choices & 1u) == 0u)
                {
                    choices |= 1u;
                    c.c.Restore();
                    properties = savedProperties;
                    c.c.SyncParent();
                    return CreateSetSerde(setToken, serdeToken, serdeClass, properties);
                }
                c.c.Rollback();
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses WITH SERDEPROPERTIES followed by a parenthesized value expression, accepted only
        /// when that result is a SqlParenthesizedExpr. SetSerde treats a null result from here as
        /// the clause being absent rather than as an error.
        /// </summary>
        protected virtual SparkWithSerdeProperties WithSerdeProperties(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token withToken = null;
            Zenletia.Parsers.Coco.Token serdePropertiesToken = null;
            Miberia.AnsiSql.AST.SqlExpr parsedExpression = null;
            Miberia.AnsiSql.AST.SqlParenthesizedExpr propertyList = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._WITH, this, default(Matcher.RObjectType))))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        withToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._SERDEPROPERTIES, this, default(Matcher.RObjectType))))
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                serdePropertiesToken = c.c.Value;
                                c.c.Save();
                                var fragment = c.c.CreateFragment();
                                parsedExpression = ParenthesizedValueExpression(in fragment);
                                if (ReferenceFailTest.MλIsFail(parsedExpression))
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    if (parsedExpression is Miberia.AnsiSql.AST.SqlParenthesizedExpr parenthesized)
                                    {
                                        propertyList = parenthesized;
                                        c.c.SyncParent();
                                        return CreateWithSerdeProperties(withToken, serdePropertiesToken, propertyList);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches the two tokens ROW FILTER and builds a SparkRowFilter from them; if either is
        /// missing or different, it resets and returns null.
        /// </summary>
        protected SparkRowFilter RowFilter(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            Zenletia.Parsers.Coco.Token rowToken = null;
            Zenletia.Parsers.Coco.Token filterToken = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._ROW, this, default(Matcher.RObjectType))))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        rowToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._FILTER, this, default(Matcher.RObjectType))))
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                filterToken = c.c.Value;
                                c.c.SyncParent();
                                return CreateRowFilter(rowToken, filterToken);
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Builds a drop node from a ROW FILTER clause parsed by RowFilter. No other token is
        /// matched here, so the node holds only the ROW and FILTER tokens wrapped in a
        /// SparkRowFilter.
        /// </summary>
        protected SparkDropRowFilter DropRowFilter(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SparkRowFilter parsed = null;
            SparkRowFilter rowFilter = null;
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                parsed = RowFilter(in fragment);
                if (ReferenceFailTest.MλIsFail(parsed))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    rowFilter = parsed;
                    c.c.SyncParent();
                    return CreateDropRowFilter(rowFilter);
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses ROW FILTER, a name, ON, and a parenthesized comma-separated list of names.
        /// Example: ROW FILTER f ON (a, b) gives functionName f, columns a and b, one comma, and
        /// both parenthesis tokens. There is no retry: any part failing, including a missing
        /// closing parenthesis, resets to the entry index and returns null.
        /// </summary>
        protected SparkRowFilterStatement RowFilterStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default;
            int rootIndex = 0;
            SparkRowFilter parsedFilter = null;
            SparkRowFilter rowFilter = null;
            SqlName parsedName = null;
            SqlName functionName = null;
            Zenletia.Parsers.Coco.Token onToken = null;
            Zenletia.Parsers.Coco.Token leftParenthesis = null;
            Zenletia.Parsers.Coco.Token rightParenthesis = null;
            IList<SqlName> columns = null;
            IList<Zenletia.Parsers.Coco.Token> commas = null;

            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                parsedFilter = RowFilter(in fragment);
                if (ReferenceFailTest.MλIsFail(parsedFilter))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    rowFilter = parsedFilter;
                    c.c.Save();
                    // The fragment variable is reused, with a fresh fragment created for each
                    // sub-rule.
                    fragment = c.c.CreateFragment();
                    parsedName = Name(in fragment);
                    if (ReferenceFailTest.MλIsFail(parsedName))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        functionName = parsedName;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._ON, this, default(Matcher.RObjectType))))
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                onToken = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(Matcher.RObjectType))))
                                        MλFailed(c.c.Value);
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        leftParenthesis = c.c.Value;
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        // The column list is parsed by Seq on its own fragment,
                                        // filling columns and commas through ref; a failed list
                                        // rolls back and falls through to the reset.
                                        if (NullableFailTest.MλIsFail(Seq(this, in fragment,
                                                new BaseParser.SequenceElementParser<SqlName, SparkParser>((parser, part) => parser.Name(in part)),
                                                AnsiTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // The closing parenthesis must be the token directly
                                            // after the list.
                                            if (c.c.MoveNext())
                                            {
                                                if (!(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(Matcher.RObjectType))))
                                                    MλFailed(c.c.Value);
                                                else
                                                {
                                                    MλMatched(c.c.Value);
                                                    rightParenthesis = c.c.Value;
                                                    c.c.SyncParent();
                                                    return CreateRowFilterStatement(rowFilter, functionName, onToken, leftParenthesis, columns, commas, rightParenthesis);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
    }
}
