/*
 * Matches several dialect grammar rules: transaction isolation modes, SET SESSION collation,
 * calendar and constraint clauses, SET QUERY_BAND and single constraint assignments. It turns runs
 * of tokens into AST nodes through the Create… factories. Every rule follows one protocol:
 * allocate a cursor over the incoming fragment, remember its root index, and advance token by
 * token, reporting each MλMatched or MλFailed. On success the rule syncs the parent cursor and
 * builds a node. A nested rule gets a sub-fragment created after a Save checkpoint and is then
 * committed or rolled back. Any rule that fails resets the cursor to its root index and returns
 * null.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser
    {
        /// <summary>
        /// Matches ISOLATION LEVEL and then hands the rest of the fragment to IsolationLevel. The
        /// two keyword tokens and the nested result go to the base factory. The method returns
        /// null, with the cursor reset, if either keyword is missing or the nested rule fails.
        /// </summary>
        protected override SqlTransactionMode TransactionMode(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // rootIndex is captured so that every failure path can return the cursor to the
            // position where this rule began.
            var rootIndex = 0;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ISOLATION, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var isolation = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEVEL, this))
                            {
                                MλFailed(b.c.Value);
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                var level = b.c.Value;
                                // Checkpoint before the nested parse, so that a failed
                                // IsolationLevel can be rolled back to the position just after
                                // LEVEL.
                                b.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = b.c.CreateFragment();
                                var isolationLevel = IsolationLevel(in fragment);
                                if (isolationLevel.MλIsFail())
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    // Sync pulls in the position the nested rule reached, Commit
                                    // drops the checkpoint, and SyncParent publishes the final
                                    // position to the caller's cursor; the order matters because
                                    // the parent must see the position after the isolation level.
                                    b.c.Sync();
                                    b.c.Commit();
                                    b.c.SyncParent();
                                    return base.CreateTransactionModeIsolationLevel(isolation, level, isolationLevel);
                                }
                            }
                        }
                    }
                }
            }
            // Reached on any mismatch or at end of input; resetting to rootIndex undoes the tokens
            // consumed by MoveNext.
            b.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries four alternatives in a fixed order, each with a fresh cursor allocated from s:
        /// READ UNCOMMITTED, RU, SR, then SERIALIZABLE. The first that matches wins. For input SR,
        /// the first two attempts fail and reset, and the third builds the serializable acronym
        /// node.
        /// </summary>
        protected override SqlIsolationLevel IsolationLevel(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._READ, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var read = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNCOMMITTED, this))
                            {
                                MλFailed(b.c.Value);
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                var uncommitted = b.c.Value;
                                // UNCOMMITTED is the last token of this alternative, so no
                                // checkpoint is needed; SyncParent alone hands the position after
                                // it to the caller.
                                b.c.SyncParent();
                                return base.CreateIsolationLevelReadUncommitted(read, uncommitted);
                            }
                        }
                    }
                }
            }
            // Rewind so that the next alternative starts at the same token the previous one saw.
            b.c.Reset(rootIndex);

            if (s.MλAlloc(out b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    // RU and SR are checked against this parser's own token set rather than the
                    // ANSI one, and their nodes come from the acronym factories instead of the
                    // base ones.
                    if (b.c.Value == null || !b.c.Value.MλMatch(Tokens._RU, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var ru = b.c.Value;
                        b.c.SyncParent();
                        return CreateIsolationLevelReadUncommittedAcronym(ru);
                    }
                }
            }
            b.c.Reset(rootIndex);

            if (s.MλAlloc(out b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Tokens._SR, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var sr = b.c.Value;
                        b.c.SyncParent();
                        return CreateIsolationLevelSerializableAcronym(sr);
                    }
                }
            }
            // Reset again so that the full SERIALIZABLE keyword is tried from the starting token.
            b.c.Reset(rootIndex);

            if (s.MλAlloc(out b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SERIALIZABLE, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var serializable = b.c.Value;
                        b.c.SyncParent();
                        return base.CreateIsolationLevelSerializable(serializable);
                    }
                }
            }
            b.c.Reset(rootIndex);
            // None of the four alternatives matched, and the cursor is back at the root index.
            return null;
        }

        /// <summary>
        /// Matches COLLATION followed by one charset token. ASCII is checked inline; CHARSET_COLL,
        /// EBCDIC, HOST, JIS_COLL and MULTINATIONAL are checked by the local helper. The
        /// ssOrSetSession node is passed to CreateSetSessionCollation with the COLLATION token and
        /// the charset token.
        /// </summary>
        protected ISqlTopLevelStatement SetSessionCollationStatement(SqlSetSessionAbstract ssOrSetSession, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            Zenletia.Parsers.Coco.Token collation = null;
            // charsetMatched is the only success signal; the charset token itself is read from
            // b.c.Value after the branches, where the cursor still rests on it.
            var charsetMatched = false;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLLATION, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        collation = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            // Checkpoint on the charset token, so that a token matching none of
                            // the accepted names can be rolled back before the final reset.
                            b.c.Save();
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ASCII, this))
                            {
                                MλFailed(b.c.Value);
                                // ASCII failed on this token, so the same token is tried against
                                // the remaining charset names.
                                charsetMatched = MatchCollationCharset(b.c.Value);
                                if (!charsetMatched)
                                    b.c.Rollback();
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                charsetMatched = true;
                            }
                        }
                    }
                }
            }
            else
            {
                b.c.Restore();
                charsetMatched = MatchCollationCharset(b.c.Value);
                if (!charsetMatched)
                    b.c.Rollback();
            }

            // If COLLATION is missing or no token follows it, charsetMatched is still false, so
            // control falls through to the reset.
            if (charsetMatched)
            {
                // The cursor sits on the matched charset token, so Value is that token. For
                // example, COLLATION EBCDIC arrives here with charset holding the EBCDIC token.
                var charset = b.c.Value;
                b.c.SyncParent();
                return CreateSetSessionCollation(ssOrSetSession, collation, charset);
            }
            b.c.Reset(rootIndex);
            return null;

            // Tests one token against each accepted name in turn. It reports MλMatched for the
            // first hit and MλFailed for each miss before the next check. A null token fails all
            // five checks and yields false.
            bool MatchCollationCharset(Zenletia.Parsers.Coco.Token token)
            {
                if (token != null && token.MλMatch(Tokens._CHARSET_COLL, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                if (token != null && token.MλMatch(Tokens._EBCDIC, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                if (token != null && token.MλMatch(Tokens._HOST, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                if (token != null && token.MλMatch(Tokens._JIS_COLL, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                if (token != null && token.MλMatch(Tokens._MULTINATIONAL, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                return false;
            }
        }

        /// <summary>
        /// Matches CALENDAR = followed by COMPATIBLE, or by one of the two names tested in
        /// MatchCalendarName. The CALENDAR, equals and name tokens all go to
        /// CreateSetSessionCalendar together with setSession.
        /// </summary>
        protected ISqlTopLevelStatement SetSessionCalendarStatement(SqlSetSessionAbstract setSession, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            Zenletia.Parsers.Coco.Token calendar = null;
            Zenletia.Parsers.Coco.Token caleq = null;
            // As in the collation rule, a single flag carries success out of the nested branches,
            // and the name token is read from the cursor afterwards.
            var calendarMatched = false;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Tokens._CALENDAR, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        calendar = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(b.c.Value);
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                caleq = b.c.Value;
                                if (b.c.MoveNext())
                                {
                                    // Checkpoint on the name token, so that an unrecognised name
                                    // can be rolled back before the final reset.
                                    b.c.Save();
                                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMPATIBLE, this))
                                    {
                                        MλFailed(b.c.Value);
                                        // COMPATIBLE failed on this token, so the same token is
                                        // tried against the other calendar names.
                                        calendarMatched = MatchCalendarName(b.c.Value);
                                        if (!calendarMatched)
                                            b.c.Rollback();
                                    }
                                    else
                                    {
                                        MλMatched(b.c.Value);
                                        calendarMatched = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                b.c.Restore();
                calendarMatched = MatchCalendarName(b.c.Value);
                if (!calendarMatched)
                    b.c.Rollback();
            }

            if (calendarMatched)
            {
                // isoOrTd holds whichever name matched, including COMPATIBLE.
                var isoOrTd = b.c.Value;
                b.c.SyncParent();
                return CreateSetSessionCalendar(setSession, calendar, caleq, isoOrTd);
            }
            b.c.Reset(rootIndex);
            return null;

            // Checks ISO and then TERADATA against one token and reports each result. A null token
            // fails both checks and yields false.
            bool MatchCalendarName(Zenletia.Parsers.Coco.Token token)
            {
                if (token != null && token.MλMatch(Tokens._ISO, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                if (token != null && token.MλMatch(Tokens._TERADATA, this))
                {
                    MλMatched(token);
                    return true;
                }
                MλFailed(token);
                return false;
            }
        }

        /// <summary>
        /// Matches a comma-separated list of one or more Constraint entries. The base Seq helper
        /// does the repetition, with a minimum of 1 and int.MaxValue as the maximum. Seq fills
        /// constraints and commas through ref, and both lists go to CreateSetSessionConstraint.
        /// </summary>
        protected ISqlTopLevelStatement SetSessionConstraintStatement(SqlSetSessionAbstract setSession, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                // Checkpoint before the list, so that a failed sequence leaves no consumed tokens
                // behind.
                b.c.Save();
                Fragment<Zenletia.Parsers.Coco.Token> fragment = b.c.CreateFragment();
                IList<TdConstraint> constraints = null;
                IList<Zenletia.Parsers.Coco.Token> commas = null;
                if (!base.Seq<TdConstraint, TdParser>(this, fragment, (p, s2) => p.Constraint(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref constraints, ref commas, true, 1, int.MaxValue).MλIsFail())
                {
                    b.c.Sync();
                    // Seq's own result is checked first; the filled constraints list is then
                    // checked separately before anything is committed.
                    if (!constraints.MλIsFail())
                    {
                        b.c.Commit();
                        b.c.SyncParent();
                        return CreateSetSessionConstraint(setSession, constraints, commas);
                    }
                }
                // Either check failing rolls back to the checkpoint taken before the sequence.
                b.c.Rollback();
            }
            b.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches QUERY_BAND = expression, then an optional UPDATE, then a required FOR clause
        /// parsed by ForSetQueryBand. Without an accepted FOR clause the statement fails and
        /// returns null, even when the prefix matched.
        /// </summary>
        protected ISqlTopLevelStatement SetQueryBandStatement(Zenletia.Parsers.Coco.Token set, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            Zenletia.Parsers.Coco.Token queryBand = null;
            Zenletia.Parsers.Coco.Token equals = null;
            SqlExpr expression = null;
            Zenletia.Parsers.Coco.Token update = null;
            var withoutUpdate = false;
            // tryForClause tells the loop to read the next token as FOR. withoutUpdate marks that
            // the pass without UPDATE is running, so the loop stops after that pass.
            var tryForClause = false;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                var prefixMatched = false;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Tokens._QUERY_BAND, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        queryBand = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(b.c.Value);
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                equals = b.c.Value;
                                // Checkpoint before the expression sub-parse, so that a failed
                                // Expression is rolled back to the position just after the equals
                                // token.
                                b.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = b.c.CreateFragment();
                                var parsed = Expression(in fragment);
                                if (parsed.MλIsFail())
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    expression = parsed;
                                    prefixMatched = true;
                                }
                            }
                        }
                    }
                }

                // If QUERY_BAND = expression did not match, no UPDATE or FOR is attempted.
                if (!prefixMatched)
                {
                    b.c.Reset(rootIndex);
                    return null;
                }

                // This checkpoint, taken just after the expression, is the point the second pass
                // returns to.
                b.c.Save();
                if (!b.c.MoveNext())
                {
                    // No token follows the expression, so the FOR attempt finds nothing and the
                    // loop ends on its first pass.
                    withoutUpdate = true;
                    tryForClause = true;
                }
                else if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._UPDATE, this))
                {
                    // The token is not UPDATE, and tryForClause stays false. The first pass
                    // therefore skips FOR and goes straight to the retry, which reads this same
                    // token as FOR.
                    MλFailed(b.c.Value);
                }
                else
                {
                    MλMatched(b.c.Value);
                    update = b.c.Value;
                    tryForClause = true;
                }
            }

            // Runs at most two passes: first after UPDATE, then from the checkpoint without
            // UPDATE. For QUERY_BAND = x FOR …, the token after the expression fails UPDATE, and
            // the retry restores and matches FOR on it. For QUERY_BAND = x UPDATE FOR …, the first
            // pass succeeds.
            while (true)
            {
                if (tryForClause && b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var forToken = b.c.Value;
                        // Checkpoint after FOR, so that a rejected FOR clause can be rolled back
                        // before a retry or the final reset.
                        b.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> forFragment = b.c.CreateFragment();
                        var forClause = ForSetQueryBand(forToken, in forFragment);
                        if (forClause.MλIsFail())
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            b.c.Sync();
                            b.c.Commit();
                            b.c.SyncParent();
                            // update is null when the statement was matched on the pass without
                            // UPDATE.
                            return CreateSetQueryBand(set, queryBand, equals, expression, update, forClause);
                        }
                    }
                }

                if (withoutUpdate)
                    break;

                // Rewind to the position after the expression and clear update, so that the second
                // pass does not keep the UPDATE token.
                b.c.Restore();
                withoutUpdate = true;
                update = null;
                tryForClause = true;
            }

            // Both passes failed; roll back the checkpoint, then rewind to where the rule began.
            b.c.Rollback();
            b.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches CONSTRAINT = followed by one or more comma-separated expressions and builds one
        /// constraint entry. SetSessionConstraintStatement calls this method through Seq, once for
        /// each element of its list.
        /// </summary>
        protected TdConstraint Constraint(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var rootIndex = 0;
            if (s.MλAlloc(out var b))
            {
                rootIndex = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this))
                    {
                        MλFailed(b.c.Value);
                    }
                    else
                    {
                        MλMatched(b.c.Value);
                        var constraint = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value == null || !b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this))
                            {
                                MλFailed(b.c.Value);
                            }
                            else
                            {
                                MλMatched(b.c.Value);
                                var equals = b.c.Value;
                                // Checkpoint after the equals token, so that a failed expression
                                // list can be rolled back.
                                b.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = b.c.CreateFragment();
                                IList<SqlExpr> expressions = null;
                                IList<Zenletia.Parsers.Coco.Token> commas = null;
                                // Seq repeats Expression with COMMA as the separator, at least
                                // once. It fills expressions and commas for CreateConstraint.
                                if (!base.Seq<SqlExpr, TdParser>(this, fragment, (p, s2) => p.Expression(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue).MλIsFail())
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    b.c.SyncParent();
                                    return CreateConstraint(constraint, equals, expressions, commas);
                                }
                                // The expression list failed; roll back to the checkpoint after
                                // the equals token before the final reset.
                                b.c.Rollback();
                            }
                        }
                    }
                }
            }
            b.c.Reset(rootIndex);
            return null;
        }
    }
}
