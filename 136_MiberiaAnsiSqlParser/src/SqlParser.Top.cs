/*
 * Parses several SQL grammar productions from a fragment of tokens. Each method tries one or more
 * ordered alternatives with a cursor and returns an AST node built from the matched tokens and
 * sub-results, or null when no alternative matches. Every attempt follows the same pattern:
 * allocate a cursor from the fragment, remember its root index, match keywords with MλMatch and
 * report each with MλMatched or MλFailed, and parse nested rules on a fragment created right after
 * Save. A failed sub-rule is undone with Rollback and a successful one is kept with Sync then
 * Commit. A failed alternative is Reset to the root index so the next alternative starts from the
 * same place, and SyncParent runs before a node is built. The productions covered are the temporal
 * period after FOR, the lateral, derived and data-change table factors, and the choice of
 * statement inside a data-change table.
 */
using System.Collections.Generic;
using System.Linq;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.AnsiSql.Parser
{
    using AST = Miberia.AnsiSql.AST;
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<global::Miberia.AnsiSql.AST.SqlSource>, ISqlParser
    {
        #region keyword rules
        /// <summary>
        /// Parses the period part after a FOR token and a time token, both already consumed by the
        /// caller and passed in as fr and st. It tries three alternatives in order: AS OF expr,
        /// BETWEEN [ASYMMETRIC|SYMMETRIC] expr, and FROM expr TO expr. The first one that completes
        /// is returned, and null means none did.
        /// </summary>
        protected virtual AST.SqlForKeywordTime ForKeywordTimePeriodAfter(Token fr,
                Token st,
                in Fragment<Token> s)
        {
            // The same cursor variable is reused by all three alternatives; each one re-allocates
            // it from s with MλAlloc.
            var b = new CursorForFragment<Token>();
            // Two bit flags used only by the BETWEEN alternative to record which modifier choices
            // have been tried, so that backtracking ends.
            uint f = 0;
            // Root index of the current attempt; a failed alternative rewinds to it.
            int r = 0;
            Token _as = null, of = null;
            AST.SqlExpr periodExp = null;
            AST.SqlExpr periodExpAfter = null;

            // AS OF alternative: it needs AS, then OF, then a complete expression. Any mismatch or
            // a failed expression falls through to the Reset below.
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        _as = b.c.Value;
                        if (b.c.MoveNext())
                        {
                            if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._OF, this, default(RObjectType)))
                            {
                                this.MλMatched(b.c.Value);
                                of = b.c.Value;
                                // Marks the position after OF so that a failed expression can be
                                // undone by Rollback.
                                b.c.Save();
                                var periodFragment = b.c.CreateFragment();
                                periodExp = this.Expression(in periodFragment);
                                if (MatcherOps.MλIsFail(periodExp))
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    // Only a parsed expression reaches the return label. For
                                    // example, "AS OF x" yields a SqlForKeywordPeriodAs whose last
                                    // part is the expression for x.
                                    periodExpAfter = periodExp;
                                    goto MλL_0;
                                }
                            }
                            else
                            {
                                this.MλFailed(b.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(b.c.Value);
                    }
                }
            }

            // Reached on any failure of AS OF. Rewinding to r lets BETWEEN start from the same
            // token.
            b.c.Reset(r);
            goto MλL_1;
            MλL_0:
            b.c.SyncParent();
            // ToAtom wraps each token with its keyword kind, and ToSystemBusinessTimeKeyword
            // converts the time token passed in by the caller.
            return new AST.SqlForKeywordPeriodAs(
                   ToAtom(fr, AST.Keyword.For),
                   ToSystemBusinessTimeKeyword(st),
                   ToAtom(_as, AST.Keyword.Aas),
                   ToAtom(of, AST.Keyword.Of),
                   periodExpAfter);
            MλL_1:;

            // BETWEEN alternative. The variable asymmetric ends up holding whichever modifier
            // token matched (ASYMMETRIC or SYMMETRIC), or null when there is none. missingToken
            // keeps that null so it can be put back when the bare form is retried.
            Token _between = null, asymmetric = null;
            AST.SqlExpr periodExpBetweenStart = null;
            AST.SqlExpr periodExpBetweenEnd = null;
            Token missingToken = asymmetric;

            if (!s.MλAlloc(ref b))
            {
                goto MλL_4;
            }
            r = b.c.RootIndex;
            if (!b.c.MoveNext())
            {
                goto MλL_6;
            }
            if (!(b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._BETWEEN, this, default(RObjectType))))
            {
                this.MλFailed(b.c.Value);
                goto MλL_6;
            }
            this.MλMatched(b.c.Value);
            _between = b.c.Value;
            // Position saved just after BETWEEN, used when modifier choices are retried.
            b.c.Save();
            // If BETWEEN is the last token, only the bare form is possible: flag 0x2 marks it as
            // tried and the expression parse is attempted directly.
            if (!b.c.MoveNext())
            {
                b.c.Restore();
                f |= 0x2u;
                goto MλL_2;
            }

            // Both flags are cleared: 0x1 means SYMMETRIC has been tried and 0x2 means the form
            // without a modifier has been tried. ASYMMETRIC is tried first and needs no flag
            // because this path runs it once.
            f &= ~0x2u;
            missingToken = asymmetric;
            f &= ~0x1u;
            if (!(b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._ASYMMETRIC, this, default(RObjectType))))
            {
                this.MλFailed(b.c.Value);
                goto MλL_7;
            }
            this.MλMatched(b.c.Value);
            // Shared landing point for a matched modifier. It stores ASYMMETRIC here, or SYMMETRIC
            // when reached by the jump from the SYMMETRIC check below.
            MλL_3:
            asymmetric = b.c.Value;
            // Shared expression step for every modifier choice; one expression must cover both
            // bounds.
            MλL_2:
            b.c.Save();
            var betweenFragment = b.c.CreateFragment();
            periodExpBetweenStart = this.Expression(in betweenFragment);
            if (MatcherOps.MλIsFail(periodExpBetweenStart))
            {
                b.c.Rollback();
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                periodExpBetweenEnd = periodExpBetweenStart;
                // The bounds must come back as a single SqlAnd node, as "x AND y" would. Any other
                // expression, or a failed parse, goes to the retry logic below.
                if (periodExpBetweenEnd is AST.SqlAnd)
                {
                    goto MλL_5;
                }
            }
            // Retry dispatcher: if the bare form was already tried, every choice is used up and
            // the alternative fails.
            MλL_4:
            if (0x2u == (f & 0x2u))
            {
                b.c.Rollback();
                goto MλL_6;
            }
            // Otherwise the cursor is restored before the next choice is tried.
            b.c.Restore();
            MλL_7:
            if (0x1u != (f & 0x1u))
            {
                f |= 0x1u;
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._SYMMETRIC, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto MλL_3;
                }
                this.MλFailed(b.c.Value);
            }
            // Third choice, no modifier: asymmetric is set back to null so that no token from an
            // earlier choice is reported. Trace for "BETWEEN x AND y": ASYMMETRIC fails on x,
            // SYMMETRIC fails on x, then 0x2 is set, "x AND y" parses as SqlAnd, and the method
            // returns with a null modifier.
            if (0x2u != (f & 0x2u))
            {
                f |= 0x2u;
                b.c.Restore();
                asymmetric = missingToken;
                goto MλL_2;
            }
            // All three choices failed: the saved position is dropped and control falls through to
            // the rewind.
            b.c.Rollback();
            MλL_6:
            b.c.Reset(r);
            goto MλL_8;
            MλL_5:
            b.c.SyncParent();
            // CreateForKeywordPeriodBetween gets the raw tokens, the optional modifier token and
            // the SqlAnd holding both bounds.
            return  CreateForKeywordPeriodBetween(fr, st, _between, asymmetric, periodExpBetweenEnd);
            MλL_8:;

            // FROM ... TO alternative, the last one tried.
            Token from = null, to = null;
            AST.SqlExpr fromExp = null;
            AST.SqlExpr periodExpFrom = null;
            AST.SqlExpr toExp = null;
            AST.SqlExpr periodExpTo = null;


            // Requires FROM, an expression, TO and a second expression, in that order. A failure
            // at any point rewinds to r and leads to the null return.
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._FROM_, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        from = b.c.Value;
                        b.c.Save();
                        {
                            var fromFragment = b.c.CreateFragment();
                            fromExp = this.Expression(in fromFragment);
                        }
                        if (MatcherOps.MλIsFail(fromExp))
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            b.c.Sync();
                            b.c.Commit();
                            periodExpFrom = fromExp;
                            // TO is looked for only after the FROM expression has been accepted
                            // and committed.
                            if (b.c.MoveNext())
                            {
                                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._TO_, this, default(RObjectType)))
                                {
                                    this.MλMatched(b.c.Value);
                                    to = b.c.Value;
                                    b.c.Save();
                                    {
                                        var toFragment = b.c.CreateFragment();
                                        toExp = this.Expression(in toFragment);
                                    }
                                    if (MatcherOps.MλIsFail(toExp))
                                    {
                                        b.c.Rollback();
                                    }
                                    else
                                    {
                                        b.c.Sync();
                                        b.c.Commit();
                                        periodExpTo = toExp;
                                        goto MλL_9;
                                    }
                                }
                                else
                                {
                                    this.MλFailed(b.c.Value);
                                }
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(b.c.Value);
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_10;
            MλL_9:
            b.c.SyncParent();
            return new AST.SqlForKeywordPeriodFrom(
                   ToAtom(fr, AST.Keyword.For),
                   ToSystemBusinessTimeKeyword(st),
                   ToAtom(from, AST.Keyword.From),
                   periodExpFrom,
                   ToAtom(to, AST.Keyword.To),
                   periodExpTo
                );

            // The tokens after FOR and the time keyword match none of the three forms.
            MλL_10:

            return null;
        }
        #endregion
        #region SqlTableSource.SqlTableFactor rules
        /// <summary>
        /// Parses LATERAL, then a subquery, then a sequence of table-factor options. It returns
        /// null if LATERAL is absent, the subquery fails, or the option sequence reports failure.
        /// </summary>
        protected virtual AST.SqlLateralTableFactor LateralTableFactor(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            int r = 0;
            Token _lateral = null;
            AST.SqlSubQuery subq = null;
            AST.SqlSubQuery subQuery = null;
            IList<AST.ISqlTableFactorOption> options = null;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._LATERAL, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        _lateral = b.c.Value;
                        // The nested fragment lets SubQuery parse from the position after LATERAL;
                        // if it fails, Rollback undoes it.
                        b.c.Save();
                        {
                            var subQueryFragment = b.c.CreateFragment();
                            subq = this.SubQuery(in subQueryFragment);
                        }
                        if (MatcherOps.MλIsFail(subq))
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            b.c.Sync();
                            b.c.Commit();
                            subQuery = subq;
                            // Options are parsed as a second nested step. The rule succeeds only
                            // when SeqTableFactorOption does not fail, and options receives its
                            // out list.
                            b.c.Save();
                            {
                                var optionsFragment = b.c.CreateFragment();
                                if (!MatcherOps.MλIsFail(this.SeqTableFactorOption(in optionsFragment, out options)))
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    goto MλL_11;
                                }
                            }
                            // The options failed after the subquery succeeded. This attempt is
                            // undone and the whole factor fails; it is not returned without
                            // options.
                            b.c.Rollback();
                        }
                    }
                    else
                    {
                        this.MλFailed(b.c.Value);
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_12;
            MλL_11:
            b.c.SyncParent();
            return this.CreateLateralTableFactor(_lateral, subQuery, options);
            MλL_12:

            return null;
        }
        /// <summary>
        /// Same shape as LateralTableFactor but with no leading keyword: a subquery followed by
        /// table-factor options, or null if either fails.
        /// </summary>
        protected virtual AST.SqlDerivedTableFactor DerivedTableFactor(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            int r = 0;
            AST.SqlSubQuery sub = null;
            AST.SqlSubQuery subQuery = null;
            IList<AST.ISqlTableFactorOption> options = null;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                // No MoveNext happens before Save here, so SubQuery starts where the fragment
                // itself starts.
                b.c.Save();
                {
                    var subQueryFragment = b.c.CreateFragment();
                    sub = this.SubQuery(in subQueryFragment);
                }
                if (MatcherOps.MλIsFail(sub))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    subQuery = sub;
                    b.c.Save();
                    {
                        var optionsFragment = b.c.CreateFragment();
                        if (!MatcherOps.MλIsFail(this.SeqTableFactorOption(in optionsFragment, out options)))
                        {
                            b.c.Sync();
                            b.c.Commit();
                            goto MλL_13;
                        }
                    }
                    b.c.Rollback();
                }
            }
            b.c.Reset(r);
            goto MλL_14;
            MλL_13:
            b.c.SyncParent();
            return this.CreateDerivedTableFactor(subQuery, options);
            MλL_14:
            return null;
        }
        /// <summary>
        /// Parses a data-change delta table, then table-factor options, and combines both through
        /// CreateDataChangeFactor. It returns null if either part fails.
        /// </summary>
        protected virtual AST.SqlDataChangeFactor DataChangeFactor(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            int r = 0;

            AST.SqlDataChangeDeltaTable deltaTable = null;
            AST.SqlDataChangeDeltaTable deltaTable1 = null;
            IList<AST.ISqlTableFactorOption> options = null;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                b.c.Save();
                {
                    var deltaTableFragment = b.c.CreateFragment();
                    deltaTable = this.DataChangeDeltaTable(in deltaTableFragment);
                }
                if (MatcherOps.MλIsFail(deltaTable))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    deltaTable1 = deltaTable;
                    b.c.Save();
                    {
                        var optionsFragment = b.c.CreateFragment();
                        if (!MatcherOps.MλIsFail(this.SeqTableFactorOption(in optionsFragment, out options)))
                        {
                            b.c.Sync();
                            b.c.Commit();
                            goto MλL_15;
                        }
                    }
                    b.c.Rollback();
                }
            }
            b.c.Reset(r);
            goto MλL_16;
            MλL_15:
            b.c.SyncParent();
            return this.CreateDataChangeFactor(deltaTable1, options);
            MλL_16:
            return null;
        }
        /// <summary>
        /// Parses a prefix keyword (FINAL, NEW or OLD), then TABLE, a left parenthesis, a
        /// data-change statement and a right parenthesis. The matched prefix is stored in _final
        /// whichever keyword it is, so the token passed to CreateDataChangeDeltaTable is what tells
        /// them apart.
        /// </summary>
        protected virtual AST.SqlDataChangeDeltaTable DataChangeDeltaTable(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            // Flags for prefix choices already tried: 0x1 for NEW and 0x2 for OLD. FINAL is tried
            // first and has no flag.
            uint f = 0;
            int r = 0;
            Token _final = null, table = null, lpar = null;
            AST.SqlDataChangeStatement changeStmt = null;
            AST.SqlDataChangeStatement changeStmt1 = null;
            Token rpar = null;
            if (!s.MλAlloc(ref b))
            {
                goto MλL_18;
            }

            r = b.c.RootIndex;
            if (!b.c.MoveNext())
            {
                goto MλL_17;
            }

            // Saves the position of the prefix token so that each prefix choice can be retried
            // after a later failure.
            b.c.Save();
            f &= ~0x2u;

            f &= ~0x1u;

            if (!(b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._FINAL, this, default(RObjectType))))
            {
                this.MλFailed(b.c.Value);
                goto MλL_21;
            }
            this.MλMatched(b.c.Value);
            // Shared path once any prefix keyword has matched; the rest of the rule is the same
            // for all three.
            MλL_19:
            _final = b.c.Value;
            if (b.c.MoveNext())
            {
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    table = b.c.Value;
                    if (b.c.MoveNext())
                    {
                        if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)))
                        {
                            this.MλMatched(b.c.Value);
                            lpar = b.c.Value;
                            b.c.Save();
                            {
                                var statementFragment = b.c.CreateFragment();
                                changeStmt = this.DataChangeStatement(in statementFragment);
                            }
                            if (MatcherOps.MλIsFail(changeStmt))
                            {
                                b.c.Rollback();
                            }
                            else
                            {
                                b.c.Sync();
                                b.c.Commit();
                                changeStmt1 = changeStmt;
                                if (b.c.MoveNext())
                                {
                                    if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)))
                                    {
                                        this.MλMatched(b.c.Value);
                                        rpar = b.c.Value;
                                        // Only a complete prefix TABLE ( statement ) sequence
                                        // reaches the success label.
                                        goto MλL_20;
                                    }
                                    this.MλFailed(b.c.Value);
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(b.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(b.c.Value);
                }
            }

            // Reached when something after the prefix fails; the cursor is restored before the
            // remaining prefix keywords are tried.
            MλL_18:
            b.c.Restore();
        MλL_21:

            if (0x1u != (f & 0x1u))
            {
                f |= 0x1u;
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._NEW, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto MλL_19;
                }
                this.MλFailed(b.c.Value);
            }
            // OLD is the last choice. If it also fails, the saved position is dropped and the rule
            // fails.
            if (0x2u != (f & 0x2u))
            {
                f |= 0x2u;
                if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._OLD, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto MλL_19;
                }
                this.MλFailed(b.c.Value);
            }
            b.c.Rollback();

        // Rewinds to the fragment root; the method then returns null.
        MλL_17:
            b.c.Reset(r);

            goto MλL_22;
            MλL_20:
            b.c.SyncParent();
            return this.CreateDataChangeDeltaTable(_final, table, lpar, changeStmt1, rpar);
            MλL_22:

            return null;
        }
        #endregion
        #region SqlDmlStatement rules
        /// <summary>
        /// Tries four data-change statements in order: DELETE, MERGE, UPDATE, INSERT. The first
        /// that parses is wrapped in its matching SqlData...Statement node, and null means none
        /// parsed.
        /// </summary>
        protected virtual AST.SqlDataChangeStatement DataChangeStatement(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            int r = 0;
            Token deleteToken = null;
            AST.ISqlDml dml = null;
            AST.SqlDeleteStatement deleteStmt = null;
            AST.SqlDeleteStatement deleteStmt1;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                if (b.c.MoveNext())
                {
                    // Only DELETE is matched as a keyword here. The token is passed to Delete,
                    // which parses the rest from the nested fragment.
                    if (b.c.Value != null && b.c.Value.MλMatch<RObjectType>(Tokens._DELETE, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        deleteToken = b.c.Value;
                        b.c.Save();
                        {
                            var deleteFragment = b.c.CreateFragment();
                            dml = this.Delete(deleteToken, in deleteFragment);
                        }
                        if (MatcherOps.MλIsFail(dml))
                        {
                            b.c.Rollback();
                        }
                        else
                        {
                            b.c.Sync();
                            b.c.Commit();
                            // Delete returns an ISqlDml, and only a SqlDeleteStatement result is
                            // accepted. Any other type falls to the rewind and then to the MERGE
                            // attempt.
                            deleteStmt1 = dml as AST.SqlDeleteStatement;
                            if (deleteStmt1 != null)
                            {
                                deleteStmt = deleteStmt1;
                                goto MλL_23;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(b.c.Value);
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_24;
            MλL_23:
            b.c.SyncParent();
            return new AST.SqlDataDeleteStatement(deleteStmt);
            MλL_24:;
            AST.SqlMergeStatement mergeStmt = null;
            AST.SqlMergeStatement mergeStmt1 = null;
            // MERGE, UPDATE and INSERT match no leading keyword here; each sub-rule parses from
            // the fragment's start after the rewind.
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                b.c.Save();
                {
                    var mergeFragment = b.c.CreateFragment();
                    mergeStmt = this.MergeStatement(in mergeFragment);
                }
                if (MatcherOps.MλIsFail(mergeStmt))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    // The null check means the merge result counts only when it is an actual node.
                    if (mergeStmt != null)
                    {
                        mergeStmt1 = mergeStmt;
                        goto MλL_25;
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_26;
            MλL_25:
            b.c.SyncParent();
            return new AST.SqlDataMergeStatement(mergeStmt1);
            MλL_26:;

            AST.ISqlDml statement = null;
            AST.SqlUpdateStatement updateStmt = null;
            AST.SqlUpdateStatement updateStmt1;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                b.c.Save();
                {
                    var updateFragment = b.c.CreateFragment();
                    statement = this.UpdateStatement(in updateFragment);
                }
                if (MatcherOps.MλIsFail(statement))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    // The UpdateStatement result is accepted only when it is a SqlUpdateStatement;
                    // otherwise INSERT is tried next.
                    updateStmt1 = statement as AST.SqlUpdateStatement;
                    if (updateStmt1 != null)
                    {
                        updateStmt = updateStmt1;
                        goto MλL_27;
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_28;
            MλL_27:
            b.c.SyncParent();
            return new AST.SqlDataUpdateStatement(updateStmt);
            MλL_28:;
            AST.SqlInsertStatement insertStmt = null;
            AST.SqlInsertStatement insertStmt1 = null;
            if (s.MλAlloc(ref b))
            {
                r = b.c.RootIndex;
                b.c.Save();
                {
                    var insertFragment = b.c.CreateFragment();
                    insertStmt = this.InsertStatement(in insertFragment);
                }
                if (MatcherOps.MλIsFail(insertStmt))
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    // INSERT is the last choice, so a null or failed result here leads to the
                    // method's null return.
                    if (insertStmt != null)
                    {
                        insertStmt1 = insertStmt;
                        goto MλL_29;
                    }
                }
            }
            b.c.Reset(r);
            goto MλL_30;
            MλL_29:
            b.c.SyncParent();
            return new AST.SqlDataInsertStatement(insertStmt1);
            // None of the four statements parsed.
            MλL_30:
            return null;
        }
        #endregion
    }
}
