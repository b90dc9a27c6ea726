/*
 * Extends the ANSI SQL parser with Snowflake query-tail rules. It parses a query expression
 * followed by optional QUALIFY, ORDER BY, offset, fetch-first and LIMIT/FETCH clauses, a
 * parenthesised nested query, a TOP prefix on the select body, a LIMIT pair met where a
 * correlation name is expected, a partition column with optional collation, and the LIMIT and
 * OFFSET pieces. The rules share one pattern: allocate a cursor over the incoming token fragment,
 * remember its root index, and hand sub-fragments to child rules between Save and Sync/Commit or
 * Rollback. Most rules call SyncParent before building a node on success, and Reset to the
 * remembered index and return default on failure, which callers test with MλIsFail. Optional parts
 * are tracked by bits in a choice mask, so each can be dropped once and parsing resumed without
 * it.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.SnowFlake.Parser;

public partial class SnowParser : SqlParser
{
    // QuerySyntax → SfExpression [ Qualify ] [ OrderBy ] [ ResultOffsetClause ] [ FetchFirstClause ] [ FetchLimit ]
    private ISqlSetQuery QuerySyntax(in Fragment<Token> s)
    {
        // Parses a required SfExpression followed by up to five optional clauses in a fixed order:
        // Qualify, OrderBy, ResultOffsetClause, FetchFirstClause, FetchLimit. If only ORDER BY
        // follows the expression, Qualify fails and is skipped, OrderBy is kept, and the last
        // three fail in turn and are left out as default values.
        var c = new CursorForFragment<Token>();
        // Bit mask of optional clauses already given up: 0x10 Qualify, 0x08 OrderBy, 0x04
        // ResultOffsetClause, 0x02 FetchFirstClause, 0x01 FetchLimit. A set bit stops a fail label
        // from skipping that clause a second time.
        var choice = default(uint);
        // Root index at entry; Reset(t) returns the cursor here when the whole rule fails.
        var t = default(int);

        var spbqe_choice_0 = default(ISqlQuery);
        var spbqe_choice_1 = default(ISqlQuery);

        var sqfr_opt_0 = default(SqlQualify);
        var sqfr_opt_1 = default(SqlQualify);

        var spol_opt_0 = default(SqlOrderBy);
        var spol_opt_1 = default(SqlOrderBy);

        var sroc_opt_0 = default(SqlResultOffsetClause);
        var sroc_opt_1 = default(SqlResultOffsetClause);

        var sfopt_0 = default(SqlFetchFirstClause);
        var sfopt_1 = default(SqlFetchFirstClause);

        var sflopt_0 = default(SfFetchLimit);
        var sflopt_1 = default(SfFetchLimit);

        // Values each optional slot reverts to when its clause is skipped; each is refreshed just
        // before its attempt.
        var sflopt_alt_1 = sflopt_1;
        var sfopt_alt_1 = sfopt_1;
        var sroc_opt_alt_1 = sroc_opt_1;
        var spol_opt_alt_1 = spol_opt_1;
        var sqfr_opt_alt_1 = sqfr_opt_1;

        if (!s.MλAlloc(out c)) goto sflopt_fail;
        t = c.c.RootIndex; // saving index for a possible rollback

        c.c.Save();

        // SfExpression is mandatory: if it fails, none of the clauses are tried and the rule
        // returns default from nextMatcher.
        spbqe_choice_0 = this.SfExpression(c.c.CreateFragment());
        if (spbqe_choice_0.MλIsFail())
        {
            c.c.Rollback();
            goto nextMatcher;
        }
        // Sync moves this cursor past the tokens the child rule consumed, and Commit drops the
        // checkpoint taken before it, so the next clause starts after the expression.
        c.c.Sync();
        c.c.Commit();

        spbqe_choice_1 = spbqe_choice_0;

        // Two checkpoints are taken per optional slot: a failed attempt Rolls back the inner one,
        // and the fail label then Restores to the outer one before moving on without the clause.
        c.c.Save();
        // Clearing the bit marks Qualify as not yet skipped.
        choice &= ~0x10u;

        sqfr_opt_alt_1 = sqfr_opt_1;
        c.c.Save();

        sqfr_opt_0 = this.Qualify(c.c.CreateFragment());
        if (sqfr_opt_0.MλIsFail())
        {
            c.c.Rollback();
            goto sqfr_fail;
        }
        c.c.Sync();
        c.c.Commit();

        sqfr_opt_1 = sqfr_opt_0;

    // OrderBy slot, bit 0x08; the Qualify fail label resumes here once it has dropped Qualify.
    qfr_next:
        c.c.Save();
        choice &= ~0x08u;

        spol_opt_alt_1 = spol_opt_1;
        c.c.Save();

        spol_opt_0 = this.OrderBy(c.c.CreateFragment());
        if (spol_opt_0.MλIsFail())
        {
            c.c.Rollback();
            goto spol_fail;
        }
        c.c.Sync();
        c.c.Commit();

        spol_opt_1 = spol_opt_0;

    // ResultOffsetClause slot, bit 0x04.
    ob_next:
        c.c.Save();
        choice &= ~0x04u;

        sroc_opt_alt_1 = sroc_opt_1;
        c.c.Save();

        sroc_opt_0 = this.ResultOffsetClause(c.c.CreateFragment());
        if (sroc_opt_0.MλIsFail())
        {
            c.c.Rollback();
            goto sroc_fail;
        }
        c.c.Sync();
        c.c.Commit();

        sroc_opt_1 = sroc_opt_0;

    // FetchFirstClause slot, bit 0x02.
    roc_next:
        c.c.Save();
        choice &= ~0x02u;

        sfopt_alt_1 = sfopt_1;
        c.c.Save();

        sfopt_0 = this.FetchFirstClause(c.c.CreateFragment());
        if (sfopt_0.MλIsFail())
        {
            c.c.Rollback();
            goto sfopt_fail;
        }
        c.c.Sync();
        c.c.Commit();

        sfopt_1 = sfopt_0;

    // FetchLimit slot, bit 0x01. As the last clause, a success goes straight to building the node
    // instead of through a next label.
    spfoptimize_39_next:
        c.c.Save();
        choice &= ~0x01u;

        sflopt_alt_1 = sflopt_1;
        c.c.Save();

        sflopt_0 = this.FetchLimit(c.c.CreateFragment());
        if (sflopt_0.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            sflopt_1 = sflopt_0;
            goto foptimize_and_next;
        }

    // Fail labels run from the last clause to the first. On its first visit each sets its bit,
    // Restores the slot's checkpoint, resets the slot to its empty value and continues with the
    // following clause; only when its bit is already set does it Roll back and fall through to the
    // previous clause's label.
    sflopt_fail:
        if ((choice & 0x01u) == 0)
        {
            choice |= 0x01u;
            c.c.Restore();
            sflopt_1 = sflopt_alt_1;
            goto foptimize_and_next;
        }
        c.c.Rollback();

    sfopt_fail:
        if ((choice & 0x02u) == 0)
        {
            choice |= 0x02u;
            c.c.Restore();
            sfopt_1 = sfopt_alt_1;
            goto spfoptimize_39_next;
        }
        c.c.Rollback();

    sroc_fail:
        if ((choice & 0x04u) == 0)
        {
            choice |= 0x04u;
            c.c.Restore();
            sroc_opt_1 = sroc_opt_alt_1;
            goto roc_next;
        }
        c.c.Rollback();

    spol_fail:
        if ((choice & 0x08u) == 0)
        {
            choice |= 0x08u;
            c.c.Restore();
            spol_opt_1 = spol_opt_alt_1;
            goto ob_next;
        }
        c.c.Rollback();

    sqfr_fail:
        if ((choice & 0x10u) == 0)
        {
            choice |= 0x10u;
            c.c.Restore();
            sqfr_opt_1 = sqfr_opt_alt_1;
            goto qfr_next;
        }
        c.c.Rollback();

    // Reached when SfExpression fails or the fail labels run out: the cursor returns to the entry
    // index and default signals failure.
    nextMatcher:
        c.c.Reset(t);
        return default;

    // SyncParent hands this cursor's position to the caller's fragment, so the caller continues
    // after the last matched clause.
    foptimize_and_next:
        c.c.SyncParent();
        return CreateQuerySyntax(spbqe_choice_1, sqfr_opt_1, spol_opt_1, sroc_opt_1, sfopt_1, sflopt_1);
    }

    // QueryExpressionPrimary → Select
    //            | '(' QueryOperatorQuerySyntax [OrderBy] [ResultOffsetClause] [FetchFirstClause] ')'
    protected SqlQuery QueryExpressionPrimary(in Fragment<Token> s)
    {
        // Tries two alternatives in order, each on a fresh cursor from the same fragment: a SELECT
        // keyword handed to Select, then a parenthesised set query with optional trailing clauses.
        // If both fail, the cursor is reset and default is returned.
        var c = new CursorForFragment<Token>();
        // Bits for the parenthesised branch: 0x04 OrderBy, 0x02 ResultOffsetClause, 0x01
        // FetchFirstClause.
        var choice = default(uint);
        var t = default(int);
        var tk = default(Token);
        var spsel_choice_0 = default(ISqlQuery);
        var spsel_choice_1 = default(SqlSetQuery);

        var tk_0 = default(Token);
        var tk_1 = default(Token);
        var spbqe_choice_2 = default(ISqlSetQuery);
        var spbqe_choice_3 = default(ISqlSetQuery);
        var spol_opt_0 = default(SqlOrderBy);
        var spol_opt_2 = default(SqlOrderBy);
        var sroc_opt_0 = default(SqlResultOffsetClause);
        var sroc_opt_2 = default(SqlResultOffsetClause);
        var sfopt_0 = default(SqlFetchFirstClause);
        var sfopt_2 = default(SqlFetchFirstClause);
        var sfopt_alt_2 = sfopt_2;
        var sroc_opt_alt_2 = sroc_opt_2;
        var spol_opt_alt_2 = spol_opt_2;

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex;
            if (c.c.MoveNext())
            { //terminal
                // The first token must be SELECT; it is consumed here and passed to Select, which
                // parses the rest from the following fragment.
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._SELECT, this))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    tk = c.c.Value;

                    c.c.Save();
                    spsel_choice_0 = this.Select(tk, c.c.CreateFragment());

                    if (spsel_choice_0.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();           //synchronizing cursor
                        c.c.Commit();
                        // A Select result that is not an SqlSetQuery is not returned; control
                        // falls to the reset below and the parenthesised alternative is tried.
                        if (spsel_choice_0 is SqlSetQuery set)
                        {
                            spsel_choice_1 = set;
                            c.c.SyncParent();
                            return spsel_choice_1;
                        }
                    }
                }
            }
        }
        // Returning to the entry index lets the second alternative see the same tokens.
        c.c.Reset(t);

        if (!s.MλAlloc(out c)) goto sfopt_fail2;
        t = c.c.RootIndex; // saving index for a possible rollback

        if (!c.c.MoveNext()) goto sup_nextMatcher;
        // The second alternative opens with '('; its token is kept for the nested query node.
        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LPAR, this))
        { //terminal
            MλFailed(c.c.Value);
            goto sup_nextMatcher;
        }
        MλMatched(c.c.Value);
        tk_0 = c.c.Value;

        c.c.Save();

        // The inner query is mandatory; if it fails, the whole alternative fails.
        spbqe_choice_2 = this.QueryOperatorQuerySyntax(c.c.CreateFragment());
        if (spbqe_choice_2.MλIsFail())
        {
            c.c.Rollback();
            goto sup_nextMatcher;
        }

        c.c.Sync();
        c.c.Commit();

        spbqe_choice_3 = spbqe_choice_2;

        // Three optional clauses follow in the same two-checkpoint pattern as QuerySyntax.
        c.c.Save();
        choice &= ~0x04u;
        spol_opt_alt_2 = spol_opt_2;
        c.c.Save();

        spol_opt_0 = this.OrderBy(c.c.CreateFragment());
        if (spol_opt_0.MλIsFail())
        {
            c.c.Rollback();
            goto spol_fail2;
        }

        c.c.Sync();
        c.c.Commit();
        spol_opt_2 = spol_opt_0;

    ob_next2:
        c.c.Save();
        choice &= ~0x02u;
        sroc_opt_alt_2 = sroc_opt_2;
        c.c.Save();

        sroc_opt_0 = this.ResultOffsetClause(c.c.CreateFragment());
        if (sroc_opt_0.MλIsFail())
        {
            c.c.Rollback();
            goto sroc_fail2;
        }

        c.c.Sync();
        c.c.Commit();
        sroc_opt_2 = sroc_opt_0;

    roc_next2:
        c.c.Save();
        choice &= ~0x01u;
        sfopt_alt_2 = sfopt_2;
        c.c.Save();

        sfopt_0 = this.FetchFirstClause(c.c.CreateFragment());
        if (sfopt_0.MλIsFail())
        {
            c.c.Rollback();
            goto sfopt_fail2;
        }

        c.c.Sync();
        c.c.Commit();
        sfopt_2 = sfopt_0;

    // The closing ')' is required. If it is absent, control falls into the fail labels, which
    // backtrack: the first visit to sfopt_fail2 drops a matched FetchFirstClause and retries ')',
    // and further failures unwind to ResultOffsetClause and OrderBy, each dropping its clause once
    // and re-parsing the later steps from its checkpoint.
    foptimize_once_next2:
        if (c.c.MoveNext())
        { //terminal
            if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._RPAR, this))
            {
                MλFailed(c.c.Value);
            }
            else
            {
                MλMatched(c.c.Value);
                tk_1 = c.c.Value;
                c.c.SyncParent();
                // Both parenthesis tokens are passed so the node keeps them alongside the inner
                // query and its clauses.
                return CreateNestedQuery(tk_0, (ISqlQuery)spbqe_choice_3, spol_opt_2, sroc_opt_2, sfopt_2, tk_1);
            }
        }

    sfopt_fail2:
        if ((choice & 0x01u) == 0)
        {
            choice |= 0x01u;
            c.c.Restore();
            sfopt_2 = sfopt_alt_2;
            goto foptimize_once_next2;
        }
        c.c.Rollback();

    sroc_fail2:
        if ((choice & 0x02u) == 0)
        {
            choice |= 0x02u;
            c.c.Restore();
            sroc_opt_2 = sroc_opt_alt_2;
            goto roc_next2;
        }
        c.c.Rollback();

    spol_fail2:
        if ((choice & 0x04u) == 0)
        {
            choice |= 0x04u;
            c.c.Restore();
            spol_opt_2 = spol_opt_alt_2;
            goto ob_next2;
        }
        c.c.Rollback();

    // Reached when '(' or the inner query fails, or when the fail labels run out with ')' still
    // missing.
    sup_nextMatcher:
        c.c.Reset(t);
        return default;
    }

    protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s)
    {
        // Gives a Snowflake TOP clause priority at the start of a select body; if Top fails, the
        // cursor is reset and the base rule parses the same fragment instead.
        var c = new CursorForFragment<Token>();

        var t = default(int);
        var sfpr_choice_1 = default(SfTop);
        var sfpr_choice_0 = default(SfTop);

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            c.c.Save();

            // A successful TOP is returned at once, so the base options are not tried after it.
            sfpr_choice_0 = Top(c.c.CreateFragment());
            if (sfpr_choice_0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                sfpr_choice_1 = sfpr_choice_0;
                c.c.SyncParent();
                return sfpr_choice_1;
            }
        }
        c.c.Reset(t);

        return base.SelectBodyStartOptions(in s);
    }

    // TOP → "TOP" INTCON
    private SfTop Top(in Fragment<Token> s)
    {
        // Matches exactly two tokens: TOP, checked against Tokens rather than SqlTokens, then an
        // integer literal. For "TOP 10" both tokens go to CreateTop; any other pair resets the
        // cursor and returns default.
        var c = new CursorForFragment<Token>();

        var t = default(int);
        var tk = default(Token);
        var tk_1 = default(Token);

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            //Terminal
            if (c.c.MoveNext())
            {
                if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._TOP, this))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    tk = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._INTCON, this))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            tk_1 = c.c.Value;

                            c.c.SyncParent();
                            return CreateTop(tk, tk_1);
                        }
                    }
                }
            }
        }
        c.c.Reset(t);

        return default;
    }

    // AsCorrelationName → [ "AS" ] Name
    //     | LIMIT INTCON      -- SF hack
    protected override SqlAsCorrelationName AsCorrelationName(in Fragment<Token> s)
    {
        // First consumes LIMIT followed by an integer literal; that pair is synced to the parent
        // but the result is default, so no alias node is built from them. Otherwise the cursor is
        // reset and an optional AS plus a Name is parsed.
        var c = new CursorForFragment<Token>();
        // Bit 0x01 set means the optional AS path is finished, so ca_reduce stops retrying and
        // fails.
        var choice = default(uint);
        var t = default(int);
        var tk = default(Token);
        var id = default(SqlName);
        var id_1 = default(SqlName);
        // The value tk falls back to when AS is dropped; tk is still default here, so a name
        // without AS gets a default keyword token.
        var tk_0 = tk;

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            // Terminal string
            if (c.c.MoveNext())
            {
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LIMIT, this))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);

                    if (c.c.MoveNext())
                    {
                        if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._INTCON, this))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            c.c.SyncParent();
                            return default;
                        }
                    }
                }
            }
        }
        // Back to the entry index so the alias alternative starts at the first token again.
        c.c.Reset(t);

        if (!s.MλAlloc(out c)) goto ca_reduce;

        t = c.c.RootIndex; // saving index for a possible rollback

        c.c.Save();

        // With no token left, the bit is set up front, so the Name attempt below fails once and
        // ca_reduce does not retry.
        if (!c.c.MoveNext())
        {
            choice |= 1;
        }
        else
        { // Terminal
            choice &= ~0x01u;
            tk_0 = tk;
            // A token other than AS sends control to ca_reduce, which restores to the checkpoint
            // before it and retries Name from that same token. For "t", the AS test fails and Name
            // then reads t with tk left default; for "AS t", tk keeps the AS token and Name reads
            // t.
            if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._AS, this))
            {
                MλFailed(c.c.Value);
                goto ca_reduce;
            }
            MλMatched(c.c.Value);
            tk = c.c.Value;
        }

    casocional_next0:
        c.c.Save();
        id = Name(c.c.CreateFragment(), NamesValidation);
        if (id.MλIsFail())
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();
            id_1 = id;

            c.c.SyncParent();
            return CreateAsCorrelationName(tk, id_1);
        }

    // If Name fails after AS, the first visit here restores to before AS and tries Name once more
    // without it; a second failure rolls back, resets and returns default.
    ca_reduce:
        if ((choice & 0x01) == 0)
        {
            c.c.Restore();
            choice |= 1;
            tk = tk_0;
            goto casocional_next0;
        }
        c.c.Rollback();
        c.c.Reset(t);

        return default;
    }

    // WindowPartitionColumnReference → Expression [ Collate ]
    protected override SqlExpr WindowPartitionColumnReference(in Fragment<Token> s)
    {
        // Parses a required expression and an optional collation. If Expression fails the rule
        // returns default; if Collate fails, the step after the block restores the checkpoint
        // taken before it and builds the node with a default collation.
        var c = new CursorForFragment<Token>();
        var choice = default(uint);
        var spbqe_1 = default(SqlExpr);
        var t = default(int);
        var spbqe_0 = default(SqlExpr);
        var cll_opt_0 = default(SqlCollate);
        var cll_opt_1 = default(SqlCollate);

        var cll_opt_alt = cll_opt_1;

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            c.c.Save();

            spbqe_0 = this.Expression(c.c.CreateFragment());
            if (spbqe_0.MλIsFail())
            {
                c.c.Rollback();
                goto nextMatcher;
            }
            c.c.Sync();
            c.c.Commit();

            spbqe_1 = spbqe_0;

            c.c.Save();

            choice &= ~0x01u;

            cll_opt_alt = cll_opt_1;
            c.c.Save();

            cll_opt_0 = this.Collate(c.c.CreateFragment());
            if (cll_opt_0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                cll_opt_1 = cll_opt_0;
                goto cll_next;
            }
        }

        // Reached when Collate failed: its bit was cleared before the attempt, so the first pass
        // drops the collation and goes on to build the node.
        if ((choice & 0x01u) == 0)
        {
            choice |= 0x01u;
            c.c.Restore();
            cll_opt_1 = cll_opt_alt;
            goto cll_next;
        }
        c.c.Rollback();

    nextMatcher:
        c.c.Reset(t);
        return default;

    cll_next:
        c.c.SyncParent();
        return CreateWindowPartitionColumnReference(spbqe_1, cll_opt_1);
    }

    // FetchLimit → Limit | Fetch
    private SfFetchLimit FetchLimit(in Fragment<Token> s)
    {
        // Ordered choice: Limit is tried first, and only if it fails is the cursor reset and Fetch
        // tried on a fresh cursor from the same fragment. The first success is returned; if both
        // fail, default.
        var c = new CursorForFragment<Token>();

        var t = default(int);
        var sflt_choice_0 = default(SfLimit);
        var sflt_choice_1 = default(SfLimit);
        var spbqe_choice_0 = default(SfFetch);
        var spbqe_choice_1 = default(SfFetch);

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            c.c.Save();

            sflt_choice_0 = Limit(c.c.CreateFragment());
            if (sflt_choice_0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                sflt_choice_1 = sflt_choice_0;
                c.c.SyncParent();
                return sflt_choice_1;
            }
        }
        c.c.Reset(t);

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            c.c.Save();

            spbqe_choice_0 = Fetch(c.c.CreateFragment());
            if (spbqe_choice_0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                spbqe_choice_1 = spbqe_choice_0;
                c.c.SyncParent();
                return spbqe_choice_1;
            }
        }
        c.c.Reset(t);

        return default;
    }

    // Limit → LIMIT Expression [ Offset ]
    private SfLimit Limit(in Fragment<Token> s)
    {
        // Parses LIMIT, a required expression and an optional Offset. For "LIMIT 10 OFFSET 5", the
        // LIMIT token, the expression 10 and the Offset node go to CreateLimit; for "LIMIT 10" the
        // offset slot stays default.
        var c = new CursorForFragment<Token>();

        var choice = default(uint);
        var t = default(int);
        var tk = default(Token);
        var spbqe_choice_0 = default(SqlExpr);
        var spbqe_choice_1 = default(SqlExpr);
        var sflt_choice_0 = default(SfOffset);
        var sflt_choice_1 = default(SfOffset);
        var sflt_choice_alt = sflt_choice_1;

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback

            // A missing or non-LIMIT first token fails the whole rule.
            if (!c.c.MoveNext()) goto foptimize_39_next;
            if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._LIMIT, this))
            { // Terminal
                MλFailed(c.c.Value);
                goto foptimize_39_next;
            }
            MλMatched(c.c.Value);
            tk = c.c.Value;
            c.c.Save();

            spbqe_choice_0 = this.Expression(c.c.CreateFragment());
            if (spbqe_choice_0.MλIsFail())
            {
                c.c.Rollback();
                goto foptimize_39_next;
            }
            c.c.Sync();
            c.c.Commit();

            spbqe_choice_1 = spbqe_choice_0;

            c.c.Save();
            choice &= ~0x01u;
            sflt_choice_alt = sflt_choice_1;
            c.c.Save();

            sflt_choice_0 = Offset(c.c.CreateFragment());
            if (sflt_choice_0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();

                sflt_choice_1 = sflt_choice_0;
                goto sflfr_next;
            }
        }

        // Reached when Offset failed; its bit was cleared before the attempt, so the first pass
        // restores the checkpoint and keeps the limit without an offset.
        if ((choice & 0x01u) == 0)
        {
            choice |= 0x01u;
            c.c.Restore();
            sflt_choice_1 = sflt_choice_alt;
            goto sflfr_next;
        }
        c.c.Rollback();

    foptimize_39_next:
        c.c.Reset(t);
        return default;

    sflfr_next:
        c.c.SyncParent();
        return CreateLimit(tk, spbqe_choice_1, sflt_choice_1);
    }

    // Offset → OFFSET Expression
    private SfOffset Offset(in Fragment<Token> s)
    {
        // Matches OFFSET followed by an expression and builds the node from both; any mismatch
        // resets the cursor and returns default.
        var c = new CursorForFragment<Token>();

        var t = default(int);
        var tk = default(Token);
        var spbqe_choice_0 = default(SqlExpr);
        var spbqe_choice_1 = default(SqlExpr);

        if (s.MλAlloc(out c))
        {
            t = c.c.RootIndex; // saving index for a possible rollback
            if (c.c.MoveNext())
            { // Terminal
                if (c.c.Value == null || !c.c.Value.MλMatch(SqlTokens._OFFSET, this))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    tk = c.c.Value;
                    c.c.Save();

                    spbqe_choice_0 = this.Expression(c.c.CreateFragment());
                    if (spbqe_choice_0.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        spbqe_choice_1 = spbqe_choice_0;
                        c.c.SyncParent();

                        return CreateOffset(tk, spbqe_choice_1);
                    }
                }
            }
        }
        c.c.Reset(t);
        return default;
    }
}
