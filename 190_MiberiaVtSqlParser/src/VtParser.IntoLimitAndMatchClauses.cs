/*
 * Parses the INTO, ON COMMIT, LIMIT, MATCH and select-body option clauses of the Vt SQL dialect,
 * extending or overriding the base SqlParser rules. Each rule allocates a cursor over the token
 * fragment it is given, tests keywords through TrackMatch, and hands sub-fragments to other rules.
 * Around each sub-rule it takes a Save, then either Rollback on failure or Sync and Commit on
 * success. On success a rule calls SyncParent and builds its node with a Create factory or
 * constructor. On failure it resets the cursor to the root index it recorded and returns null,
 * except LimitClause and SelectBodyOption, which defer to the base parser's rule.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;
using System;
using System.Collections.Generic;
using static Zenletia.Matchine.Runtime.Collections.FragmentExtensions;
using NullFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using BoolFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : SqlParser
    {
        /*
         *  Into:
         *  "INTO" [ "LOCAL" | "GLOBAL" ] [ "TEMP" | "TEMPORARY" ] [ "TABLE" ] ArgsListNoParenthesis OnCommitScope
         */
        protected override SqlInto Into(in Fragment<Token> s)
        {
            // parentIndex stays 0 when allocation fails, and the final Reset uses whatever value
            // it holds.
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                // The first token must be INTO; any other token goes straight to the Reset and the
                // null result.
                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INTO, this, default)))
                {
                    var intoToken = c.c.Value;

                    IList<SqlArgumentBase> args = null;
                    IList<Token> parenthesisTokens = null;

                    // This save point lets the Restore below put the cursor back just after INTO
                    // when neither LOCAL nor GLOBAL is present.
                    c.c.Save();

                    Token scopeToken = null;
                    if (c.c.MoveNext()
                        && (TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LOCAL, this, default))
                            || TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._GLOBAL, this, default))))
                    {
                        scopeToken = c.c.Value;
                    }
                    else
                    {
                        c.c.Restore();
                    }

                    // Three nested loops, one for each optional level (scope, TEMP/TEMPORARY,
                    // TABLE), wrap the required argument list and ON COMMIT part; each level has
                    // its own save point and its own cleanup after the inner levels fail.
                    while (true)
                    {
                        c.c.Save();

                        Token tempToken = null;
                        if (c.c.MoveNext()
                            && (TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TEMP, this, default))
                                || TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TEMPORARY, this, default))))
                        {
                            tempToken = c.c.Value;
                        }
                        else
                        {
                            c.c.Restore();
                        }

                        while (true)
                        {
                            c.c.Save();

                            Token tableToken = null;
                            if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default)))
                            {
                                tableToken = c.c.Value;
                            }
                            else
                            {
                                c.c.Restore();
                            }

                            while (true)
                            {
                                c.c.Save();

                                // Success needs two checks: the bool returned by
                                // ArgsListNoParenthesis, then the args it produced through the out
                                // parameter, which is tested separately below.
                                if (BoolFailTest.MλIsFail<bool>(ArgsListNoParenthesis(c.c.CreateFragment(), out args, out parenthesisTokens)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();

                                    if (NullFailTest.MλIsFail(args))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        // Commit keeps the argument tokens consumed, and the new
                                        // save point covers only the ON COMMIT attempt.
                                        c.c.Commit();

                                        c.c.Save();

                                        // OnCommitScope is required here, not optional: if it
                                        // fails, this attempt rolls back just as a failed argument
                                        // list does.
                                        var vtOnCommitScope = OnCommitScope(c.c.CreateFragment());

                                        if (NullFailTest.MλIsFail(vtOnCommitScope))
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();

                                            c.c.SyncParent();

                                            // For example, "INTO TEMP TABLE t ON COMMIT DELETE
                                            // ROWS" arrives here with scopeToken null, tempToken
                                            // TEMP and tableToken TABLE.
                                            return CreateVtIntoClause(intoToken, scopeToken, tempToken, tableToken, args, parenthesisTokens, vtOnCommitScope);
                                        }
                                    }
                                }

                                // If no TABLE token was taken at this level, it rolls back and
                                // hands control to the TEMP level. Otherwise it restores to the
                                // save point taken at the top of this loop and clears tableToken
                                // before the loop runs again.
                                if (tableToken == null)
                                {
                                    c.c.Rollback();
                                    break;
                                }

                                c.c.Restore();
                                tableToken = null;
                            }

                            // Same cleanup one level up: with no TEMP/TEMPORARY token it rolls
                            // back and leaves. Otherwise it restores and clears tempToken.
                            if (tempToken == null)
                            {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Restore();
                            tempToken = null;
                        }

                        // Same cleanup at the outer level for the LOCAL/GLOBAL token.
                        if (scopeToken == null)
                        {
                            c.c.Rollback();
                            break;
                        }

                        c.c.Restore();
                        scopeToken = null;
                    }
                }
            }

            // Every failure path in this rule ends here, so the cursor goes back to the root index
            // recorded at allocation.
            c.c.Reset(parentIndex);

            return null;
        }

        /*
         *  ON COMMIT OnCommitScope;
         *  
         *  OnCommitScope:
         *  "ON" "COMMIT" ("DELETE" | "PRESERVE") "ROWS"
         *  
         */
        protected virtual VtOnCommitScope OnCommitScope(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                // ON must come first and COMMIT right after it; a mismatch at either point fails
                // the rule.
                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default)))
                {
                    var onToken = c.c.Value;

                    if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COMMIT, this, default)))
                    {
                        var commitToken = c.c.Value;

                        // Only one token is read for the action, so both attempts below test the
                        // same current token.
                        if (c.c.MoveNext())
                        {
                            c.c.Save();

                            // Attempt 0 tests DELETE and attempt 1 tests PRESERVE. A DELETE
                            // mismatch is still reported through TrackMatch's failure path before
                            // PRESERVE is tried.
                            for (var attempt = 0; attempt < 2; attempt++)
                            {
                                var isMatch = attempt == 0
                                    ? TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DELETE, this, default))
                                    : TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._PRESERVE, this, default));

                                if (!isMatch)
                                {
                                    continue;
                                }

                                var actionToken = c.c.Value;

                                // ROWS must immediately follow the action keyword for the scope to
                                // be built.
                                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default)))
                                {
                                    var rowsToken = c.c.Value;

                                    c.c.SyncParent();

                                    return CreateOnCommitScope(onToken, commitToken, actionToken, rowsToken);
                                }

                                // Going back to the save point from before the loop puts the
                                // action token back under the cursor for the next attempt.
                                c.c.Restore();
                            }

                            // Neither DELETE ROWS nor PRESERVE ROWS matched, so the save point is
                            // dropped before the reset.
                            c.c.Rollback();
                        }
                    }
                }
            }

            c.c.Reset(parentIndex);

            return null;
        }


        /// <summary>
        /// Two Vt forms are tried, each on its own cursor allocation from the start of s: "LIMIT
        /// ALL" first, then LIMIT with an optional offset and over part.
        /// </summary>
        protected override SqlLimitClause LimitClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            // Test the Fragment partitions.
            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                // LimitClause: "LIMIT" "ALL";
                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LIMIT, this, default)))
                {
                    var limitTkn = c.c.Value;

                    c.c.Save();

                    // For "LIMIT ALL", LimitClauseAll matches ALL; for "LIMIT 10" it fails, and
                    // the first alternative rolls back.
                    var allToken = LimitClauseAll(c.c.CreateFragment());

                    if (NullFailTest.MλIsFail(allToken))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // Return the AST.
                        c.c.SyncParent();
                        // This form has no offset part, so the offset slot gets the type's
                        // default.
                        return CreateLimitClause(limitTkn, default(SqlOffsetWithinLimitClause), allToken);
                    }
                }
            }

            // The reset makes the second alternative read LIMIT again from the start of the
            // fragment.
            c.c.Reset(parentIndex);

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                /*
                 *  LimitClause:
                 *  "LIMIT" [ OffsetWithinLimitClause ] Expression [ OverExpression ]
                 */
                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LIMIT, this, default)))
                {
                    var limitKeyword = c.c.Value;

                    // Two save points are stacked here. The outer one marks the position just
                    // after LIMIT for a later retry, and the inner one covers the optional
                    // OffsetWithin attempt.
                    c.c.Save();

                    c.c.Save();
                    var within = OffsetWithin(c.c.CreateFragment());
                    // withinSkipped is true when the cursor sits just after LIMIT, with no offset
                    // part consumed.
                    var withinSkipped = NullFailTest.MλIsFail(within);
                    if (withinSkipped)
                    {
                        // A failed OffsetWithin pops both save points, returning to just after
                        // LIMIT, and leaves within null.
                        c.c.Rollback();
                        c.c.Restore();
                        within = null;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                    }

                    // Expression is attempted at most twice: first after a matched offset part,
                    // then, if that fails, again just after LIMIT with the offset dropped.
                    while (true)
                    {
                        c.c.Save();
                        var expr = Expression(c.c.CreateFragment());
                        if (!NullFailTest.MλIsFail(expr))
                        {
                            c.c.Sync();
                            c.c.Commit();

                            // OverExpression uses the same double save as the offset part. Its
                            // failure only leaves overBy null and does not undo the Expression
                            // match.
                            c.c.Save();

                            c.c.Save();
                            var overBy = OverExpression(c.c.CreateFragment());
                            if (NullFailTest.MλIsFail(overBy))
                            {
                                c.c.Rollback();
                                c.c.Restore();
                                overBy = null;
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                            }

                            c.c.SyncParent();

                            return CreateLimitClause(limitKeyword, within, expr, overBy);
                        }

                        // Expression failed at the current position.
                        c.c.Rollback();

                        // Already just after LIMIT, so there is no second try; this extra Rollback
                        // removes the outer save point from the start of the second alternative.
                        if (withinSkipped)
                        {
                            c.c.Rollback();
                            break;
                        }

                        // For example, in "LIMIT a b", if OffsetWithin consumed a but Expression
                        // failed at b, the cursor returns to just after LIMIT and Expression is
                        // parsed from a.
                        c.c.Restore();
                        within = null;
                        withinSkipped = true;
                    }
                }
            }

            c.c.Reset(parentIndex);

            // Neither Vt form matched, so the base LIMIT rule runs on the original fragment s.
            return base.LimitClause(s);
        }


        protected virtual VtLimitAll LimitClauseAll(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ALL, this, default)))
                {
                    var allToken = c.c.Value;
                    // Return the AST.
                    c.c.SyncParent();
                    // The ALL token is wrapped as an atom tagged with Keyword.All.
                    return new VtLimitAll(base.ToAtom(allToken, AnsiSql.AST.Keyword.All));
                }
            }

            c.c.Reset(parentIndex);

            return null;
        }

        /// <summary>
        /// Tries MatchClause, TimeseriesClause and ForUpdate in that order, each on a fresh cursor
        /// allocation from s. The first success is returned, so an earlier alternative wins when
        /// input fits more than one, and base.SelectBodyOption runs only when all three fail.
        /// </summary>
        protected override SqlSelectBodyClause SelectBodyOption(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            // Test the Fragment partitions.
            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                c.c.Save();
                var match = MatchClause(c.c.CreateFragment());
                if (NullFailTest.MλIsFail(match))
                {
                    // If isn't succesful roll it back.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // return AST
                    c.c.SyncParent();
                    return match;
                }
            }

            // The reset returns to the recorded root so the next alternative starts at the
            // beginning of the fragment.
            c.c.Reset(parentIndex);

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                c.c.Save();
                var timeseriesClause = TimeseriesClause(c.c.CreateFragment());
                if (NullFailTest.MλIsFail(timeseriesClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();

                    c.c.SyncParent();
                    return timeseriesClause;
                }
            }

            c.c.Reset(parentIndex);

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                c.c.Save();
                var forUpdate = ForUpdate(c.c.CreateFragment());
                if (NullFailTest.MλIsFail(forUpdate))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return forUpdate;
                }
            }

            c.c.Reset(parentIndex);

            return base.SelectBodyOption(s);
        }



        /// <summary>
        /// Both the MATCH keyword and a body from MatchClauseBody are required; otherwise the rule
        /// resets and returns null.
        /// </summary>
        protected virtual VtMatchClause MatchClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var parentIndex = 0;

            if (s.MλAlloc(ref c))
            {
                parentIndex = c.c.RootIndex;

                // MatchClause: "MATCH" MatchClauseBody;
                if (c.c.MoveNext() && TrackMatch(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._MATCH, this, default)))
                {
                    var matchToken = c.c.Value;

                    c.c.Save();
                    var body = MatchClauseBody(c.c.CreateFragment());
                    if (NullFailTest.MλIsFail(body))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // Return the AST.
                        c.c.SyncParent();
                        return CreateMatchClause(matchToken, body);
                    }

                    // The input does not have the right form, revert : fail.
                }
            }

            c.c.Reset(parentIndex);

            return null;
        }

        /// <summary>
        /// Reports each keyword test to MλMatched or MλFailed and returns isMatch unchanged, so
        /// callers can write it inline in their conditions. The token may be null, because the
        /// callers' null check sits inside isMatch, not around this call.
        /// </summary>
        private bool TrackMatch(Token token, bool isMatch)
        {
            if (isMatch)
            {
                this.MλMatched(token);
            }
            else
            {
                this.MλFailed(token);
            }

            return isMatch;
        }

    }
}
