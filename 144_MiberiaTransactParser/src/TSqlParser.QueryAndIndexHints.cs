/*
 * Parses T-SQL query hints and table hints from a token fragment. The forms covered are name/value
 * hints (a bare name, name = value, or a name followed by a value), USE HINT (...), USE PLAN
 * followed by an NLiteralExpr, NOEXPAND with an optional trailing index hint, INDEX in its
 * parenthesized and '=' expression forms, and FORCESEEK (...). Each method allocates a cursor over
 * the fragment it is given, tests tokens one at a time, and passes nested pieces to other rule
 * methods through a child fragment created from the cursor. A sub-parse counts as failed when
 * MλIsFail says so, after which the cursor is rolled back. A successful one is followed by Sync,
 * Commit and SyncParent before the matching Create method builds the node. Most failure exits
 * return null after resetting the cursor to the index where the method started.
 */
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses a hint of the form name [=] [value], where the name is any single token other
        /// than ')' or ',' and both the '=' and the value are optional. For 'MAXDOP = 4' this
        /// yields name MAXDOP, the '=' token and value 4. For 'FAST 10' the token after the name is
        /// not '=', so the cursor is restored to just after FAST and 10 is still parsed as the
        /// value with a null equalsToken. A lone 'RECOMPILE' leaves both equalsToken and value
        /// null.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlNameExprValue NameExprValue(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token name = null;
            global::Zenletia.Parsers.Coco.Token equalsToken = null;
            global::Miberia.AnsiSql.AST.SqlExpr value = null;
            // If no cursor can be allocated over s, the rule fails at once through Restore and
            // returns null without reading a name.
            if (s.MλAlloc(ref cursor))
            {
                int start = cursor.c.RootIndex;
                // A closing parenthesis or comma can never be taken as a name, so meeting one, or
                // running out of tokens, sends the cursor back to start and returns null.
                if (!cursor.c.MoveNext()
                    || cursor.c.Value.kind == global::Miberia.AnsiSql.Parser.Tokens._RPAR
                    || cursor.c.Value.kind == global::Miberia.AnsiSql.Parser.Tokens._COMMA)
                {
                    cursor.c.Reset(start);
                    return null;
                }
                name = cursor.c.Value;
                // Marks the position right after the name so that a token other than '=' can be
                // given back by the Restore below.
                cursor.c.Save();
                if (cursor.c.MoveNext())
                {
                    if (!ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        equalsToken = cursor.c.Value;
                    }
                    else
                    {
                        // Anything other than '=' is not kept: Restore rewinds to just after the
                        // name, so that token can be read as the value instead.
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                    }
                }
                // The value is optional. If NameExprValueExpr fails, both Rollback and Restore are
                // issued and value stays null, yet the hint is still built from the name and any
                // '='.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                global::Miberia.AnsiSql.AST.SqlExpr parsed = this.NameExprValueExpr(fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(parsed))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = parsed;
                }
            }
            else
            {
                cursor.c.Restore();
                return null;
            }
            // Reached whatever the value outcome was; CreateNameExprValue receives null for any
            // part that was not present.
            cursor.c.SyncParent();
            return CreateNameExprValue(name, equalsToken, value);
        }

        /// <summary>
        /// Parses the value of a name/value hint with two alternatives tried in order: first a full
        /// Expression, then any single token that is not ')' or ','. GetNameExprValueExpr turns
        /// that token into an expression, so a word that Expression cannot parse still serves as a
        /// value. The order matters: trying the single token first would stop after the first token
        /// of a longer expression such as 1 + 2.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlExpr NameExprValueExpr(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                // If Expression fails, only a Rollback is done here; the reset that follows
                // returns the cursor to start for the fallback.
                global::Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(ref fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(expr))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return expr;
                }
            }
            // Rewinds to the start index so the second alternative reads the same first token the
            // Expression attempt began with.
            cursor.c.Reset(start);

            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // The same delimiter test as in NameExprValue: a ')' or ',' here means there is no
                // value, and null is returned after the reset.
                if (cursor.c.MoveNext()
                    && cursor.c.Value.kind != global::Miberia.AnsiSql.Parser.Tokens._RPAR
                    && cursor.c.Value.kind != global::Miberia.AnsiSql.Parser.Tokens._COMMA)
                {
                    global::Zenletia.Parsers.Coco.Token token = cursor.c.Value;
                    cursor.c.SyncParent();
                    return GetNameExprValueExpr(token);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Wraps NameExprValue. A successful name/value parse becomes a TSqlNameExprQueryHint
        /// through CreateNameExprQueryHint. A result that MλIsFail flags leads to a rollback, a
        /// reset to start and a null return.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlNameExprQueryHint NameExprQueryHint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                global::Miberia.AnsiSql.AST.SqlNameExprValue value = this.NameExprValue(fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlNameExprValue>(value))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateNameExprQueryHint(value);
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses USE HINT followed by a parenthesized value list, and all three parts are
        /// required. USE is read from the ANSI token set, while HINT comes from this parser's own
        /// Tokens.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlUseHintName UseHintName(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // A mismatch is recorded through MλFailed but does not return at once; control
                    // drops out of the nested ifs to the common reset at the end.
                    if (ReferenceEquals(cursor.c.Value, null)
                        || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._USE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        global::Zenletia.Parsers.Coco.Token useToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (ReferenceEquals(cursor.c.Value, null)
                                || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._HINT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                global::Zenletia.Parsers.Coco.Token hintToken = cursor.c.Value;
                                // HINT has matched; the parenthesized list after it must now
                                // parse, otherwise the rollback leads to the common failure exit.
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                global::Miberia.AnsiSql.AST.SqlParenthesizedExpr names = this.ParenthesizedValueExpressionValue(fragment);
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr>(names))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateUseHintName(useToken, hintToken, names);
                                }
                            }
                        }
                    }
                }
            }
            // Single failure exit for all three steps. It resets to start even when USE or HINT
            // had already matched, so a partial match is not kept.
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses USE PLAN followed by an NLiteralExpr, with the same all-required shape as
        /// UseHintName. Both rules begin with USE, so only the second keyword (HINT or PLAN) tells
        /// them apart, and each resets to its own start index on failure rather than keeping the
        /// matched USE.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlUsePlanN UsePlanN(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (ReferenceEquals(cursor.c.Value, null)
                        || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._USE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        global::Zenletia.Parsers.Coco.Token useToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (ReferenceEquals(cursor.c.Value, null)
                                || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._PLAN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                global::Zenletia.Parsers.Coco.Token planToken = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                // The plan must parse as an NLiteralExpr; anything else fails the
                                // whole USE PLAN rule.
                                global::Miberia.AnsiSql.AST.SqlNLiteralExpr plan = this.NLiteralExpr(ref fragment);
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlNLiteralExpr>(plan))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateUsePlanN(useToken, planToken, plan);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses NOEXPAND with an optional trailing NoExpandValue. The keyword is required, and a
        /// missing or different token resets to start and returns null. 'NOEXPAND' alone builds a
        /// hint with a null value, while 'NOEXPAND, INDEX(ix)' carries the comma and the index hint
        /// inside the value.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlNoExpandHint NoExpandHint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            global::Zenletia.Parsers.Coco.Token noExpandToken = null;
            global::Miberia.Transact.Sql.Ast.TSqlNoExpandValue value = null;
            if (s.MλAlloc(ref cursor))
            {
                int start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(start);
                    return null;
                }
                if (ReferenceEquals(cursor.c.Value, null)
                    || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._NOEXPAND, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(start);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                noExpandToken = cursor.c.Value;
                // If NoExpandValue fails, Rollback and Restore undo its attempt and value stays
                // null; the hint is still returned with just the keyword.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlNoExpandValue parsed = this.NoExpandValue(fragment);
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlNoExpandValue>(parsed))
                {
                    cursor.c.Rollback();
                    cursor.c.Restore();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    value = parsed;
                }
            }
            else
            {
                cursor.c.Restore();
                return null;
            }
            cursor.c.SyncParent();
            return CreateNoExpandHint(noExpandToken, value);
        }

        /// <summary>
        /// Parses an optional comma followed by a required IndexHint. Bit 1 of flags records that
        /// the comma option is used up, either because no comma was found or because it was dropped
        /// after a failed attempt. The loop below therefore runs at most twice.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlNoExpandValue NoExpandValue(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint flags = 0u;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token commaToken = null;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // No token follows, so there is no comma to give back and only the flag is
                    // set.
                    flags |= 1u;
                }
                else if (!ReferenceEquals(cursor.c.Value, null)
                    && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    commaToken = cursor.c.Value;
                }
                else
                {
                    // A token other than a comma is restored so IndexHint can read it; for
                    // 'INDEX(ix)' this sends INDEX straight to the loop with commaToken null.
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Restore();
                    flags |= 1u;
                }
            }
            else
            {
                cursor.c.Restore();
                flags |= 1u;
            }
            // On the first pass IndexHint is tried after the comma, if one was matched. If that
            // fails and a comma had been consumed, Restore rewinds to before the comma, the flag
            // is set, commaToken is cleared and IndexHint is tried once more from there. A second
            // failure breaks out of the loop.
            while (true)
            {
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                global::Miberia.Transact.Sql.Ast.TSqlIndexHint indexHint = this.IndexHint(fragment);
                if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlIndexHint>(indexHint))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateNoExpandValue(commaToken, indexHint);
                }
                cursor.c.Rollback();
                if ((flags & 1u) != 0u)
                {
                    break;
                }
                cursor.c.Restore();
                flags |= 1u;
                commaToken = null;
            }
            // Both passes failed: the method rolls back, resets to start and returns null, which
            // NoExpandHint treats as an absent value.
            cursor.c.Rollback();
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses an index hint using two alternatives tried in order. The first is INDEX, an
        /// optional '=', then a ParenthesizedValueExpressionValue, as in 'INDEX(ix1, ix2)' or
        /// 'INDEX = (ix1)'. The second is INDEX, a required '=', then any Expression, as in 'INDEX
        /// = ix1'. Both build the node through CreateIndexHint, passing either the parenthesized
        /// list or the plain expression as the value.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlIndexHint IndexHint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            uint flags = 0u;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token indexToken = null;
            global::Zenletia.Parsers.Coco.Token equalsToken = null;
            // parseValue is cleared when the INDEX token itself is missing, so the first
            // alternative skips its value loop. Bit 1 of flags has the same meaning as in
            // NoExpandValue, marking the optional '=' as used up.
            bool parseValue = true;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    parseValue = false;
                }
                else if (ReferenceEquals(cursor.c.Value, null)
                    || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    this.MλFailed(cursor.c.Value);
                    parseValue = false;
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    indexToken = cursor.c.Value;
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        flags |= 1u;
                    }
                    else if (!ReferenceEquals(cursor.c.Value, null)
                        && cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλMatched(cursor.c.Value);
                        equalsToken = cursor.c.Value;
                    }
                    else
                    {
                        // A token other than '=' is restored so the parenthesized value can start
                        // at it, as in 'INDEX(ix1)'.
                        this.MλFailed(cursor.c.Value);
                        cursor.c.Restore();
                        flags |= 1u;
                    }
                }
            }
            else
            {
                cursor.c.Restore();
                flags |= 1u;
            }
            if (parseValue)
            {
                // Uses the same two-pass retry as NoExpandValue. If the parenthesized value fails
                // after a consumed '=', the '=' is given back, equalsToken is cleared and the
                // value is tried again starting at the '='.
                while (true)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    global::Miberia.AnsiSql.AST.SqlParenthesizedExpr value = this.ParenthesizedValueExpressionValue(fragment);
                    if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr>(value))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateIndexHint(indexToken, equalsToken, value);
                    }
                    cursor.c.Rollback();
                    if ((flags & 1u) != 0u)
                    {
                        break;
                    }
                    cursor.c.Restore();
                    flags |= 1u;
                    equalsToken = null;
                }
                cursor.c.Rollback();
            }
            // Trace for 'INDEX = ix1': the first alternative matches INDEX and '=' but fails on
            // ix1, which has no parentheses. It retries at '=', fails again, breaks and resets
            // here. The second alternative then matches INDEX, '=' and the Expression ix1.
            cursor.c.Reset(start);

            // The second alternative re-reads INDEX from start. Here '=' is required, and any miss
            // drops to the reset and a null return.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (ReferenceEquals(cursor.c.Value, null)
                        || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        global::Zenletia.Parsers.Coco.Token exprIndexToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (ReferenceEquals(cursor.c.Value, null)
                                || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._EQ, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                global::Zenletia.Parsers.Coco.Token exprEqualsToken = cursor.c.Value;
                                cursor.c.Save();
                                var fragment = cursor.c.CreateFragment();
                                global::Miberia.AnsiSql.AST.SqlExpr expr = this.Expression(ref fragment);
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(expr))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateIndexHint(exprIndexToken, exprEqualsToken, expr);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(start);
            return null;
        }

        /// <summary>
        /// Parses FORCESEEK followed by a required ParenthesizedValueExpressionValue. A bare
        /// FORCESEEK with no parenthesized part fails this rule and returns null after the reset.
        /// </summary>
        protected virtual global::Miberia.Transact.Sql.Ast.TSqlForceSeekHint ForceSeekHint(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            var cursor = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
            int start = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (ReferenceEquals(cursor.c.Value, null)
                        || !cursor.c.Value.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FORCESEEK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        global::Zenletia.Parsers.Coco.Token forceSeekToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        global::Miberia.AnsiSql.AST.SqlParenthesizedExpr value = this.ParenthesizedValueExpressionValue(fragment);
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlParenthesizedExpr>(value))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateForceSeekHint(forceSeekToken, value);
                        }
                    }
                }
            }
            // Shared failure exit for a missing FORCESEEK keyword and for a missing or unparsable
            // parenthesized value.
            cursor.c.Reset(start);
            return null;
        }
    }
}
