/*
 * Parses several SQL clauses by backtracking recursive descent: SEARCH, CYCLE, WITH and
 * TABLESAMPLE, along with their item rules. Each rule gets a token fragment and allocates a cursor
 * on it. It then reads tokens one by one and runs sub-rules on child fragments, bracketed by Save
 * with Sync/Commit on success or Rollback on failure. On success a rule calls SyncParent and
 * builds an AST node. On failure it resets the cursor to its start index and returns null, and
 * callers test results with MλIsFail. Optional tokens and alternatives are tracked with bits in a
 * local flag word w, and each retry starts again from a saved position.
 */
using Tok = Zenletia.Parsers.Coco.Token;
using ReferenceFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SequenceFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;


namespace Miberia.AnsiSql.Parser
{
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.AnsiSql.AST;

    public partial class SqlParser
    : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>
    , ISqlParser
    {
        /// <summary>
        /// Expects SEARCH, a RecursiveSearchOrder, SET and a Name, in that order and all required.
        /// For SEARCH DEPTH FIRST BY a, b SET ord, recursive2 holds the order node and name2 holds
        /// ord. Keyword tokens become atoms through ToAtom. The result is null if any part is
        /// missing.
        /// </summary>
        protected virtual SqlSearchClause SearchClause(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            int C = 0; Tok LSEARCH = default(Tok);
            SqlRecursiveSearchOrder recursive = default(SqlRecursiveSearchOrder);
            SqlRecursiveSearchOrder recursive2 = default(SqlRecursiveSearchOrder);
            Tok LSET = default(Tok);
            SqlName name = default(SqlName);
            SqlName name2 = default(SqlName);
            // Every later step runs only while ok is still true. The first token or sub-rule that
            // fails skips all remaining steps and falls through to the reset at the end.
            bool ok = s.MλAlloc(ref c);
            if (ok)
            {
                // C keeps the index where this rule began, so the failure path can return the
                // cursor to that exact spot.
                C = c.c.RootIndex;
                ok = c.c.MoveNext();
            }
            if (ok)
            {
                // A null Value is treated as a mismatch, so the match call is never made on a
                // missing token.
                ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SEARCH, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    LSEARCH = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                // The sub-rule parses a child fragment created at the current position. Success is
                // kept with Sync and Commit, and failure undoes this Save with Rollback.
                c.c.Save();
                recursive = RecursiveSearchOrder(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(recursive);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    recursive2 = recursive;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                // MoveNext comes before the SET test because the cursor rests on the last token
                // consumed, not on the next one.
                ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        LSET = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (ok)
            {
                c.c.Save();
                name = Name(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(name);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    name2 = name;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                // SyncParent is called only on the success path, just before the node is built.
                c.c.SyncParent();
                return new SqlSearchClause(
                    ToAtom(LSEARCH, Keyword.Search),
                    recursive2,
                    ToAtom(LSET, Keyword.Set),
                    name2
                    );
            }
            // Reset(C) puts the cursor back at the rule's start, so the caller can try another
            // alternative from the same token.
            c.c.Reset(C);
            return null;
        }

        /// <summary>
        /// Expects DEPTH or BREADTH, then FIRST BY, then a comma list of one or more SearchOderName
        /// items. DEPTH is tried first. Bit 1 of w records that the BREADTH alternative is in
        /// progress, so the loop runs at most twice. For BREADTH FIRST BY a, b, DEPTH fails, the
        /// bit is set, BREADTH matches, and the node holds two names and one comma.
        /// </summary>
        protected virtual SqlRecursiveSearchOrder RecursiveSearchOrder(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            uint w = 0;
            int S = 0;
            Tok LDEPTH = default(Tok);
            Tok LFIRST = default(Tok);
            Tok LBY = default(Tok);
            IList<SqlSearchOderName> sequence = default(IList<SqlSearchOderName>);
            IList<Tok> commas = default(IList<Tok>);
            bool matched = false;
            // restore says whether the cursor may be past the saved mark and must be put back
            // before the next alternative. It is cleared once the first token has been read.
            bool restore = true;
            if (s.MλAlloc(ref c))
            {
                S = c.c.RootIndex;
                // An empty fragment fails at once, before any Save, so there is no mark to undo.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(S);
                    return null;
                }
                // The mark is taken on the first token, after MoveNext, so both keyword
                // alternatives are compared against that same token.
                c.c.Save();
                // Clears bit 1 because the DEPTH alternative is the one being tried.
                w &= 4294967294u;
                matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DEPTH, this, default(RObjectType));
                if (matched)
                {
                    MλMatched(c.c.Value);
                }
                else
                {
                    MλFailed(c.c.Value);
                }
                // A failed DEPTH test has not moved the cursor, so BREADTH can be tested without a
                // Restore.
                restore = false;
            }
            while (true)
            {
                if (matched)
                {
                    // LDEPTH receives whichever of DEPTH or BREADTH matched. ToDepthBreadthKeyword
                    // turns that token into the keyword value.
                    LDEPTH = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._FIRST, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            LFIRST = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    LBY = c.c.Value;
                                    c.c.Save();
                                    Fragment<Tok> fragment = c.c.CreateFragment();
                                    // Seq parses SearchOderName items separated by COMMA tokens
                                    // into sequence and commas, with the count bounds 1 and
                                    // int.MaxValue.
                                    if (!SequenceFail.MλIsFail<bool>(base.Seq<SqlSearchOderName, SqlParser>(this, ref fragment, (p, s2) => p.SearchOderName(in s2), Tokens._COMMA, ref sequence, ref commas, false, 1, int.MaxValue)))
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        c.c.SyncParent();
                                        // ToCommaSeq combines the item list and the separator
                                        // list. For a, b, c these hold three items and two commas.
                                        return new SqlRecursiveSearchOrder(
                                            ToDepthBreadthKeyword(LDEPTH),
                                            ToAtom(LFIRST, Keyword.First),
                                            ToAtom(LBY, Keyword.By),
                                            ToCommaSeq(sequence, commas));
                                    }
                                    c.c.Rollback();
                                }
                            }
                        }
                    }
                    // Once a keyword has matched, any later failure may leave the cursor ahead of
                    // the mark, so the next pass must restore it.
                    restore = true;
                }
                if (restore)
                {
                    c.c.Restore();
                }
                // If bit 1 is already set, the alternative that just failed was BREADTH, and no
                // alternatives remain.
                if ((w & 1u) != 0u)
                {
                    break;
                }
                w |= 1u;
                // Tests BREADTH on the first token. On a match the loop goes back through the
                // shared FIRST BY path.
                matched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BREADTH, this, default(RObjectType));
                if (!matched)
                {
                    MλFailed(c.c.Value);
                    break;
                }
                MλMatched(c.c.Value);
            }
            // Both alternatives failed. The mark is dropped and the cursor reset to S, so the
            // caller sees no tokens consumed.
            c.c.Rollback();
            c.c.Reset(S);
            return null;
        }

        /// <summary>
        /// Parses one Name and wraps it with CreateSearchOderName. It serves as the item rule for
        /// the list in RecursiveSearchOrder, and returns null when Name fails.
        /// </summary>
        protected virtual SqlSearchOderName SearchOderName(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            int C = 0;
            SqlName name = default(SqlName);
            SqlName name2 = default(SqlName);
            if (s.MλAlloc(ref c))
            {
                C = c.c.RootIndex;
                c.c.Save();
                name = Name(c.c.CreateFragment());
                if (ReferenceFail.MλIsFail(name))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name2 = name;
                    c.c.SyncParent();
                    return CreateSearchOderName(name2);
                }
            }
            c.c.Reset(C);
            return null;
        }

        /// <summary>
        /// Expects CYCLE, a comma list of one or more names, SET column, TO expr, DEFAULT expr and
        /// USING expr, all required and in that order. For CYCLE id SET flag TO 1 DEFAULT 0 USING
        /// path, names is [id] with no commas, column2 is flag, and the three expressions are 1, 0
        /// and path.
        /// </summary>
        protected virtual SqlCycleClause CycleClause(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            int C = 0; Tok LCYCLE = default(Tok); IList<SqlName> names = null;
            IList<Tok> commas = null; Tok LSET = default(Tok);
            SqlName column = default(SqlName); SqlName column2 = default(SqlName);
            Tok LTO = default(Tok); SqlExpr toValue = null; SqlExpr toValue2 = default(SqlExpr);
            Tok LDEFAULT = default(Tok); SqlExpr defaultValue = null; SqlExpr defaultValue2 = default(SqlExpr);
            Tok LUSING = default(Tok); SqlExpr usingValue = null; SqlExpr usingValue2 = default(SqlExpr);
            // Uses the same ok-chain as SearchClause: one failed step skips the rest and leads to
            // Reset(C).
            bool ok = s.MλAlloc(ref c);
            if (ok)
            {
                C = c.c.RootIndex;
                ok = c.c.MoveNext();
            }
            if (ok)
            {
                ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._CYCLE, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    LCYCLE = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            if (ok)
            {
                c.c.Save();
                Fragment<Tok> fragment = c.c.CreateFragment();
                // Seq parses Name items separated by COMMA into names and commas, with the count
                // bounds 1 and int.MaxValue.
                ok = !SequenceFail.MλIsFail<bool>(base.Seq<SqlName, SqlParser>(this, ref fragment, (p, s2) => p.Name(in s2), Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue));
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        LSET = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (ok)
            {
                c.c.Save();
                column = Name(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(column);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    column2 = column;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
                if (ok)
                {
                    // Tokens._TO_ is the token compared against for the TO keyword.
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        LTO = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (ok)
            {
                c.c.Save();
                // Expression runs on its own child fragment and may consume any number of tokens.
                // The next MoveNext then reads the token right after the expression.
                toValue = Expression(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(toValue);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    toValue2 = toValue;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        LDEFAULT = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (ok)
            {
                c.c.Save();
                defaultValue = Expression(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(defaultValue);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    defaultValue2 = defaultValue;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                ok = c.c.MoveNext();
                if (ok)
                {
                    ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._USING, this, default(RObjectType));
                    if (ok)
                    {
                        MλMatched(c.c.Value);
                        LUSING = c.c.Value;
                    }
                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }
            }
            if (ok)
            {
                c.c.Save();
                usingValue = Expression(c.c.CreateFragment());
                ok = !ReferenceFail.MλIsFail(usingValue);
                if (ok)
                {
                    c.c.Sync();
                    c.c.Commit();
                    usingValue2 = usingValue;
                }
                else
                {
                    c.c.Rollback();
                }
            }
            if (ok)
            {
                c.c.SyncParent();
                // All eleven collected values go to CreateCycleClause, including the raw keyword
                // tokens and the comma list.
                return CreateCycleClause(LCYCLE, names, commas, LSET, column2, LTO, toValue2, LDEFAULT, defaultValue2, LUSING, usingValue2);
            }
            c.c.Reset(C);
            return null;
        }

        /// <summary>
        /// Parses one CommonTableExpression and returns it as the SqlWithElement. It is the item
        /// rule for the comma list in WithClause, and returns null on failure.
        /// </summary>
        protected virtual SqlWithElement WithElementBase(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            int C = 0; SqlCommonTableExpression tableExpression = default(SqlCommonTableExpression);
            SqlCommonTableExpression tableExpression2 = default(SqlCommonTableExpression);
            if (s.MλAlloc(ref c))
            {
                C = c.c.RootIndex;
                c.c.Save();
                tableExpression = CommonTableExpression(c.c.CreateFragment());
                if (ReferenceFail.MλIsFail(tableExpression))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    tableExpression2 = tableExpression;
                    c.c.SyncParent();
                    return tableExpression2;
                }
            }
            c.c.Reset(C);
            return null;
        }

        /// <summary>
        /// Expects an optional LPAR, WITH, a comma list of with elements, an optional RP, a
        /// DmlOrQuery and an optional RPAR. Bits of w mark optional tokens whose absent alternative
        /// has been tried: 4 for LPAR, 2 for RP and 1 for RPAR. The present form of each token is
        /// tried first. When the paren check rejects a result, the innermost optional token is
        /// retried as absent first.
        /// </summary>
        protected virtual ISqlSetQuery WithClause(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            uint w = 0;
            int S = 0; int sliceStart = 0; Tok LPAR = default(Tok);
            Tok LWITH = default(Tok); IList<SqlWithElement> elements = null;
            IList<Tok> commas = null; Tok RP = default(Tok);
            ISqlDml dml = null; ISqlDml wq = default(ISqlDml);
            Slice<Tok> slice = default(Slice<Tok>);
            Tok RPAR = null; Tok savedRPAR = RPAR; Tok savedRP = RP;
            Tok savedLPAR = LPAR;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                c.c.CreateSlice(sliceStart, ref slice);
                c.c.SyncParent();
                return CreateWith(LPAR, LWITH, elements, commas, wq, RP, RPAR);
            }
            // S is the index the rule resets to when every combination fails.
            S = c.c.RootIndex;
            c.c.Save();
            bool lparOk;
            // With no token left, LPAR cannot be present. Bit 4 is set at once and parsing goes on
            // as if LPAR were absent.
            if (!c.c.MoveNext())
            {
                w |= 4;
                lparOk = true;
            }
            else
            {
                // Clears bit 4 because the present-LPAR alternative is being tried. savedLPAR
                // keeps the earlier value for use on the absent retry.
                w &= 4294967291u;
                savedLPAR = LPAR;
                lparOk = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
                if (lparOk)
                {
                    MλMatched(c.c.Value);
                    LPAR = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }

            while (true)
            {
                if (lparOk)
                {
                    bool withOk = c.c.MoveNext();
                    if (withOk)
                    {
                        withOk = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._WITH, this, default(RObjectType));
                        if (!withOk)
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            LWITH = c.c.Value;
                            c.c.Save();
                            Fragment<Tok> fragment = c.c.CreateFragment();
                            // Seq parses one or more WithElementBase items separated by COMMA. If
                            // it fails, the whole WITH branch fails.
                            if (SequenceFail.MλIsFail<bool>(base.Seq<SqlWithElement, SqlParser>(this, ref fragment, (p, s2) => p.WithElementBase(in s2), Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                            {
                                c.c.Rollback();
                                withOk = false;
                            }
                        }
                    }
                    if (withOk)
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // This fresh mark, taken after the elements, is the point the absent-RP
                        // retry returns to.
                        c.c.Save();
                        bool rpOk;
                        // Handles RP the same way as LPAR: with no token left, bit 2 is set and RP
                        // counts as absent.
                        if (!c.c.MoveNext())
                        {
                            w |= 2;
                            rpOk = true;
                        }
                        else
                        {
                            w &= 4294967293u;
                            savedRP = RP;
                            rpOk = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                            if (rpOk)
                            {
                                MλMatched(c.c.Value);
                                RP = c.c.Value;
                            }
                            else
                            {
                                MλFailed(c.c.Value);
                            }
                        }

                        while (true)
                        {
                            if (rpOk)
                            {
                                c.c.Save();
                                dml = DmlOrQuery(c.c.CreateFragment());
                                if (ReferenceFail.MλIsFail(dml))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    wq = dml;
                                    // sliceStart is the index just after the last token consumed
                                    // by the query. CreateSlice takes its slice from there.
                                    sliceStart = c.c.RootIndex + 1;
                                    c.c.Save();
                                    bool rparOk;
                                    if (!c.c.MoveNext())
                                    {
                                        w |= 1;
                                        rparOk = true;
                                    }
                                    else
                                    {
                                        w &= 4294967294u;
                                        savedRPAR = RPAR;
                                        rparOk = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
                                        if (rparOk)
                                        {
                                            MλMatched(c.c.Value);
                                            RPAR = c.c.Value;
                                        }
                                        else
                                        {
                                            MλFailed(c.c.Value);
                                        }
                                    }

                                    while (true)
                                    {
                                        if (rparOk)
                                        {
                                            c.c.CreateSlice(sliceStart, ref slice);
                                            // Accepts either no parentheses at all, or LPAR plus
                                            // exactly one of RP and RPAR. ( WITH t AS q ) SELECT 1
                                            // has LPAR and RP, and ( WITH t AS q SELECT 1 ) has
                                            // LPAR and RPAR. A closing token without LPAR, or LPAR
                                            // with both or neither closing token, is rejected.
                                            if ((LPAR == null && RP == null && RPAR == null)
                                                || (LPAR != null && (RP != null && RPAR == null || RP == null && RPAR != null)))
                                            {
                                                c.c.SyncParent();
                                                return CreateWith(LPAR, LWITH, elements, commas, wq, RP, RPAR);
                                            }
                                        }
                                        // If absent RPAR has already been tried, this level is
                                        // exhausted. Otherwise the cursor returns to the mark
                                        // before RPAR, RPAR is set back to its earlier value, and
                                        // the accept check runs again without it.
                                        if ((w & 1u) != 0u)
                                        {
                                            break;
                                        }
                                        c.c.Restore();
                                        w |= 1u;
                                        RPAR = savedRPAR;
                                        rparOk = true;
                                    }
                                    c.c.Rollback();
                                }
                            }
                            // Same retry for RP: once bit 2 is set, this level gives up and rolls
                            // back to the WITH-part mark.
                            if ((w & 2u) != 0u)
                            {
                                break;
                            }
                            c.c.Restore();
                            w |= 2u;
                            RP = savedRP;
                            rpOk = true;
                        }
                        c.c.Rollback();
                    }
                }
                // The last retry treats LPAR as absent and starts again from the saved start
                // position. For WITH t AS q SELECT 1, the first pass fails on WITH as LPAR, and
                // this retry matches WITH directly.
                if ((w & 4u) != 0u)
                {
                    break;
                }
                c.c.Restore();
                w |= 4u;
                LPAR = savedLPAR;
                lparOk = true;
            }
            // Every combination failed. The mark is dropped and the cursor reset to S, so no
            // tokens count as consumed.
            c.c.Rollback();
            c.c.Reset(S);
            return null;
        }

        /// <summary>
        /// Expects TABLESAMPLE, an optional method keyword SYSTEM or BERNOULLI, an ArgumentList and
        /// an optional RepeatableClause. Methods are tried in the order SYSTEM, BERNOULLI, then
        /// none. Bit 2 of w marks BERNOULLI as tried, bit 4 the no-method attempt, and bit 1 a
        /// missing repeatable clause. LSYSTEM ends up holding the method token that matched, or its
        /// earlier value when there is none.
        /// </summary>
        protected virtual SqlTableSampleClause TableSampleClause(in Fragment<Tok> s)
        {
            CursorForFragment<Tok> c = default(CursorForFragment<Tok>);
            uint w = 0;
            int S = 0; Tok LTABLESAMPLE = default(Tok);
            Tok LSYSTEM = default(Tok); SqlArgumentList sqlArgumentList = default(SqlArgumentList);
            SqlArgumentList sqlArgumentList2 = default(SqlArgumentList);
            SqlRepeatableClause repeatableClause = default(SqlRepeatableClause);
            SqlRepeatableClause repeatableClause2 = default(SqlRepeatableClause);
            SqlRepeatableClause savedRepeatableClause = repeatableClause2;
            Tok savedMethod = LSYSTEM;
            if (!s.MλAlloc(ref c))
            {
                c.c.Restore();
                repeatableClause2 = savedRepeatableClause;
                c.c.SyncParent();
                return CreateTableSampleClause(LTABLESAMPLE, LSYSTEM, sqlArgumentList2, repeatableClause2);
            }
            S = c.c.RootIndex;
            bool ok = c.c.MoveNext();
            if (ok)
            {
                ok = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._TABLESAMPLE, this, default(RObjectType));
                if (ok)
                {
                    MλMatched(c.c.Value);
                    LTABLESAMPLE = c.c.Value;
                }
                else
                {
                    MλFailed(c.c.Value);
                }
            }
            // Without TABLESAMPLE there is no alternative to retry, so the rule resets to S and
            // fails at once.
            if (!ok)
            {
                c.c.Reset(S);
                return null;
            }
            c.c.Save();
            bool methodMatched;
            bool parseArguments;
            // With no token after TABLESAMPLE, only the no-method alternative remains. Bit 4 is
            // set and ArgumentList is attempted directly.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                w |= 4;
                methodMatched = false;
                parseArguments = true;
            }
            else
            {
                w &= 4294967291u;
                savedMethod = LSYSTEM;
                w &= 4294967293u;
                methodMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._SYSTEM, this, default(RObjectType));
                if (methodMatched)
                {
                    MλMatched(c.c.Value);
                }
                else
                {
                    MλFailed(c.c.Value);
                }
                // A failed SYSTEM test skips argument parsing on this pass and goes on to the
                // BERNOULLI test.
                parseArguments = methodMatched;
            }

            while (true)
            {
                if (parseArguments)
                {
                    if (methodMatched)
                    {
                        // The current token is stored as the method only when a keyword matched.
                        // On the no-method pass LSYSTEM keeps savedMethod.
                        LSYSTEM = c.c.Value;
                    }
                    c.c.Save();
                    sqlArgumentList = ArgumentList(c.c.CreateFragment());
                    if (!ReferenceFail.MλIsFail(sqlArgumentList))
                    {
                        c.c.Sync();
                        c.c.Commit();
                        sqlArgumentList2 = sqlArgumentList;
                        c.c.Save();
                        w &= 4294967294u;
                        savedRepeatableClause = repeatableClause2;
                        c.c.Save();
                        // RepeatableClause is optional. When it fails, its mark is rolled back,
                        // bit 1 is set and the earlier value is restored, but the clause is still
                        // returned without it.
                        repeatableClause = RepeatableClause(c.c.CreateFragment());
                        if (ReferenceFail.MλIsFail(repeatableClause))
                        {
                            c.c.Rollback();
                            w |= 1u;
                            c.c.Restore();
                            repeatableClause2 = savedRepeatableClause;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            repeatableClause2 = repeatableClause;
                        }
                        c.c.SyncParent();
                        return CreateTableSampleClause(LTABLESAMPLE, LSYSTEM, sqlArgumentList2, repeatableClause2);
                    }
                    c.c.Rollback();
                    // If ArgumentList failed with bit 4 already set, all method alternatives are
                    // spent and the loop ends.
                    if ((w & 4u) != 0u)
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Restore();
                }
                // BERNOULLI is tested only once, guarded by bit 2. On a match the loop goes back
                // to argument parsing with BERNOULLI as the method token.
                if ((w & 2u) == 0u)
                {
                    w |= 2u;
                    methodMatched = c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._BERNOULLI, this, default(RObjectType));
                    if (methodMatched)
                    {
                        MλMatched(c.c.Value);
                        parseArguments = true;
                        continue;
                    }
                    MλFailed(c.c.Value);
                }
                if ((w & 4u) != 0u)
                {
                    c.c.Rollback();
                    break;
                }
                // The final alternative drops the method keyword. The cursor returns to the mark
                // taken after TABLESAMPLE, and ArgumentList is parsed from there, giving a clause
                // whose LSYSTEM is savedMethod.
                w |= 4u;
                c.c.Restore();
                LSYSTEM = savedMethod;
                methodMatched = false;
                parseArguments = true;
            }
            // Resetting to S makes a failed clause leave no tokens consumed.
            c.c.Reset(S);
            return null;
        }
    }
}
