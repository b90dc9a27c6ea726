/*
 * Parses the token-fragment grammar rules for a MODEL-style clause and adds APPLY handling in
 * front of the inherited join rule. The grammar pieces are RULES with three optional parts,
 * ITERATE with an optional UNTIL, DIMENSION BY and MEASURES column lists with an optional
 * PARTITION BY, and RETURN UPDATED/ALL ROWS. Each rule allocates a cursor on its fragment, matches
 * tokens in order and runs sub-rules on child fragments cut from that cursor. On success it calls
 * SyncParent and builds the node through a Create… factory. On any failure it resets the cursor to
 * its root index and returns default. Optional parts and keyword choices use an int bitmask named
 * alt, so that a failed attempt is tried once more along the other path before the rule gives up.
 */
using System.Collections.Generic;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

#pragma warning disable 414, 649, 162
#pragma warning disable 1591
#pragma warning disable 1998

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Matches RULES, then tries updateUpsertAll, autoSequentialOrder and modelClause in that
        /// order, each optional; any part that fails is left null and parsing resumes at the point
        /// before it.
        /// </summary>
        protected virtual OraModelRulesClauseRules ModelRulesClauseRules(in Fragment<Token> s)
        {
            // If no cursor can be allocated for the fragment, the rule fails at once and returns
            // default at the end of the method.
            if (s.MλAlloc(out var cursorForFragment))
            {
                // Every failure path resets the cursor to this index, so a failed rule hands back
                // a cursor that has consumed nothing.
                var root = cursorForFragment.RootIndex;

                // One bit per optional part (bit 2 updateUpsertAll, bit 1 autoSequentialOrder, bit
                // 0 modelClause); a set bit records that the part has already been given up and
                // skipped.
                var alt = 0;

                Token r___RULES = default;
                OraUpdateUpsertAll r___updateUpsertAll = default;
                OraAutomaticSequentialOrder r___autoSequentialOrder = default;
                OraModelIterateClause r___modelClause = default;

                // Backups of the result slots; when an optional part is skipped its slot is put
                // back to this value, so a half-parsed result never reaches the factory.
                OraUpdateUpsertAll b___updateUpsertAll = r___updateUpsertAll;
                OraAutomaticSequentialOrder b___autoSequentialOrder = r___autoSequentialOrder;
                OraModelIterateClause b___modelClause = r___modelClause;

                // alt 0 - (_RULES updateUpsertAll? autoSequentialOrder? modelClause?)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                // RULES is required: a missing or different first token fails the whole rule, with
                // no optional part tried.
                if (tokAlt0 == null || !tokAlt0.MλMatch(Tokens._RULES, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___RULES = tokAlt0;

                // opt 2 - updateUpsertAll
                cursorForFragment.Save();

                // Clearing the bit just before the attempt makes the first failure of this part go
                // down the skip path in failedOpt2.
                alt &= ~(1 << 2);

                b___updateUpsertAll = r___updateUpsertAll;

                // Two saves are stacked here: the inner one is dropped by Rollback or Commit
                // around the sub-rule call, leaving the outer one for Restore when the part is
                // skipped.
                cursorForFragment.Save();

                var t___updateUpsertAll = this.UpdateUpsertAll(cursorForFragment.CreateFragment());
                if (t___updateUpsertAll.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt2;
                }
                // Sync takes over the position the sub-rule reached, so the next part starts after
                // the tokens it consumed; Commit then drops the inner save.
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___updateUpsertAll = t___updateUpsertAll;

                afterOpt2:;

                // opt 1 - autoSequentialOrder
                cursorForFragment.Save();

                alt &= ~(1 << 1);

                b___autoSequentialOrder = r___autoSequentialOrder;

                cursorForFragment.Save();

                var t___autoSequentialOrder = this.AutomaticSequentialOrder(cursorForFragment.CreateFragment());
                if (t___autoSequentialOrder.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt1;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___autoSequentialOrder = t___autoSequentialOrder;

                afterOpt1:;

                // opt 0 - modelClause
                cursorForFragment.Save();

                alt &= ~(1 << 0);

                b___modelClause = r___modelClause;

                cursorForFragment.Save();

                var t___modelClause = this.ModelIterateClause(cursorForFragment.CreateFragment());
                if (t___modelClause.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___modelClause = t___modelClause;

                // Reaching here means all three optional parts matched, so the rule succeeds
                // directly.
                goto alt0;

                failedOpt0:;
                // For example, if ModelIterateClause fails, the bit is set, the cursor returns to
                // where it stood after the earlier parts, r___modelClause goes back to its backup
                // and the rule still succeeds without a model clause.
                if ((alt & (1 << 0)) == 0)
                {
                    alt |= 1 << 0;
                    cursorForFragment.Restore();
                    r___modelClause = b___modelClause;
                    goto alt0;
                }
                cursorForFragment.Rollback();

                failedOpt1:;
                if ((alt & (1 << 1)) == 0)
                {
                    alt |= 1 << 1;
                    cursorForFragment.Restore();
                    r___autoSequentialOrder = b___autoSequentialOrder;
                    // Jumps back to continue with modelClause, so skipping autoSequentialOrder
                    // does not stop the later part from being tried.
                    goto afterOpt1;
                }
                cursorForFragment.Rollback();

                failedOpt2:;
                if ((alt & (1 << 2)) == 0)
                {
                    alt |= 1 << 2;
                    cursorForFragment.Restore();
                    r___updateUpsertAll = b___updateUpsertAll;
                    // Resumes at autoSequentialOrder with the cursor where it was before
                    // updateUpsertAll was tried.
                    goto afterOpt2;
                }
                cursorForFragment.Rollback();

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                // default is the failure value that callers test with MλIsFail.
                return default;

                alt0:;

                // SyncParent passes the consumed position up to the caller's fragment, the
                // counterpart of the Sync the caller makes after a successful call.
                cursorForFragment.SyncParent();
                // Skipped optional parts arrive here as their backup values, which are the default
                // null.
                return CreateModelRulesClauseRules(r___RULES, r___updateUpsertAll, r___autoSequentialOrder, r___modelClause);
            }
            return default;
        }

        protected virtual OraUpdateUpsertAll UpdateUpsertAll(in Fragment<Token> s)
        {

            return null;
        }

        protected virtual OraAutomaticSequentialOrder AutomaticSequentialOrder(in Fragment<Token> s)
        {

            return null;
        }

        /// <summary>
        /// Matches ITERATE, a parenthesized expression and an optional UNTIL condition; the keyword
        /// and both parentheses are required.
        /// </summary>
        protected virtual OraModelIterateClause ModelIterateClause(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                var alt = 0;

                Token r___ITERATE = default;
                Token r___LPAR = default;
                SqlExpr r___iterateExpr = default;
                Token r___RPAR = default;
                OraUntilCondition r___untilcondition = default;

                // Backup used to clear the until slot again if UntilCondition fails.
                OraUntilCondition b___untilcondition = r___untilcondition;

                // alt 0 - (_ITERATE _LPAR iterateExpr _RPAR untilcondition?)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                if (tokAlt0 == null || !tokAlt0.MλMatch(Miberia.AnsiSql.Parser.Tokens._ITERATE, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___ITERATE = tokAlt0;

                // Running out of tokens is treated like a wrong token: the whole clause fails and
                // the cursor is reset.
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt1 = cursorForFragment.Value;
                if (tokAlt1 == null || !tokAlt1.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                {
                    MλFailed(tokAlt1);
                    goto failedAlt0;
                }
                MλMatched(tokAlt1);

                r___LPAR = tokAlt1;

                cursorForFragment.Save();

                // The iteration expression is required, so its failure goes straight to failedAlt0
                // with no alt bit involved.
                var t___iterateExpr = this.Expression(cursorForFragment.CreateFragment());
                if (t___iterateExpr.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedAlt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___iterateExpr = t___iterateExpr;

                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt3 = cursorForFragment.Value;
                if (tokAlt3 == null || !tokAlt3.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                {
                    MλFailed(tokAlt3);
                    goto failedAlt0;
                }
                MλMatched(tokAlt3);

                r___RPAR = tokAlt3;

                // opt 0 - untilcondition
                cursorForFragment.Save();

                // Only the until condition is optional here, so bit 0 is the only bit this method
                // uses.
                alt &= ~(1 << 0);

                b___untilcondition = r___untilcondition;

                cursorForFragment.Save();

                var t___untilcondition = this.UntilCondition(cursorForFragment.CreateFragment());
                if (t___untilcondition.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___untilcondition = t___untilcondition;

                goto alt0;

                failedOpt0:;
                // A failed UNTIL does not fail the clause: the cursor is restored to just after
                // the closing parenthesis and the node is built with a null until condition.
                if ((alt & (1 << 0)) == 0)
                {
                    alt |= 1 << 0;
                    cursorForFragment.Restore();
                    r___untilcondition = b___untilcondition;
                    goto alt0;
                }
                cursorForFragment.Rollback();

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                return CreateModelIterateClause(r___ITERATE, r___LPAR, r___iterateExpr, r___RPAR, r___untilcondition);
            }
            return default;
        }

        /// <summary>
        /// Matches UNTIL, an opening parenthesis, an expression and a closing parenthesis; all four
        /// are required, so no alt mask is kept.
        /// </summary>
        protected virtual OraUntilCondition UntilCondition(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                Token r___UNTIL = default;
                Token r___LPAR = default;
                SqlExpr r___Anchor = default;
                Token r___RPAR = default;

                // alt 0 - (_UNTIL _LPAR expression _RPAR)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                if (tokAlt0 == null || !tokAlt0.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNTIL, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___UNTIL = tokAlt0;

                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt1 = cursorForFragment.Value;
                if (tokAlt1 == null || !tokAlt1.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                {
                    MλFailed(tokAlt1);
                    goto failedAlt0;
                }
                MλMatched(tokAlt1);

                r___LPAR = tokAlt1;

                cursorForFragment.Save();

                // The condition expression is parsed on a child fragment and stored as r___Anchor,
                // which the factory receives as the third argument.
                var t___Anchor = this.Expression(cursorForFragment.CreateFragment());
                if (t___Anchor.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedAlt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___Anchor = t___Anchor;

                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt3 = cursorForFragment.Value;
                if (tokAlt3 == null || !tokAlt3.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                {
                    MλFailed(tokAlt3);
                    goto failedAlt0;
                }
                MλMatched(tokAlt3);

                r___RPAR = tokAlt3;

                goto alt0;

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                return CreateUntilCondition(r___UNTIL, r___LPAR, r___Anchor, r___RPAR);
            }
            return default;
        }

        /// <summary>
        /// Matches an optional PARTITION BY, then DIMENSION BY and MEASURES, each followed by a
        /// parenthesized column list.
        /// </summary>
        protected virtual OraModelColumnClauses ModelColumnClauses(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                var alt = 0;

                OraPartitionByExpression r___opt0 = default;
                Token r___DIMENSION = default;
                Token r___BY = default;
                SqlExpr r___Anchor = default;
                Token r___MEASURES = default;
                SqlExpr r___Anchor2 = default;

                // Backup of the partition slot, used to clear it when the rule is retried without
                // PARTITION BY.
                OraPartitionByExpression r___opt3 = r___opt0;

                // alt 0 - (partitionByExpression? _DIMENSION _BY parenthesizedColumnList _MEASURES parenthesizedColumnList)

                // opt 0 - partitionByExpression
                cursorForFragment.Save();

                // The bit is cleared once, before the afterOpt0 label, so the retry without
                // partition does not clear it again and a second failure ends the rule.
                alt &= ~(1 << 0);
                r___opt3 = r___opt0;
                cursorForFragment.Save();

                var t___opt0 = this.PartitionByExpression(cursorForFragment.CreateFragment());
                if (t___opt0.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___opt0 = t___opt0;
                // The retry without partition re-enters here, with the cursor restored to where
                // PARTITION BY would have begun.
                afterOpt0:;

                // Every failure from here on also jumps to failedOpt0, so a failure after a
                // matched PARTITION BY makes the whole remainder be tried again without it.
                if (!cursorForFragment.MoveNext()) goto failedOpt0;

                var tokAlt1 = cursorForFragment.Value;
                if (tokAlt1 == null || !tokAlt1.MλMatch(Tokens._DIMENSION, this))
                {
                    MλFailed(tokAlt1);
                    goto failedOpt0;
                }
                MλMatched(tokAlt1);

                r___DIMENSION = tokAlt1;

                if (!cursorForFragment.MoveNext()) goto failedOpt0;

                var tokAlt2 = cursorForFragment.Value;
                if (tokAlt2 == null || !tokAlt2.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this))
                {
                    MλFailed(tokAlt2);
                    goto failedOpt0;
                }
                MλMatched(tokAlt2);

                r___BY = tokAlt2;

                cursorForFragment.Save();

                // The same column-list rule is used for the DIMENSION BY list and the MEASURES
                // list.
                var t___Anchor = this.ModelParenthesizedColumnList(cursorForFragment.CreateFragment());
                if (t___Anchor.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___Anchor = t___Anchor;

                if (!cursorForFragment.MoveNext()) goto failedOpt0;

                var tokAlt4 = cursorForFragment.Value;
                if (tokAlt4 == null || !tokAlt4.MλMatch(Tokens._MEASURES, this))
                {
                    MλFailed(tokAlt4);
                    goto failedOpt0;
                }
                MλMatched(tokAlt4);

                r___MEASURES = tokAlt4;

                cursorForFragment.Save();

                var t___Anchor2 = this.ModelParenthesizedColumnList(cursorForFragment.CreateFragment());
                if (t___Anchor2.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedOpt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___Anchor2 = t___Anchor2;

                goto alt0;

                failedOpt0:;
                // For example, with PARTITION BY (p) DIMENSION BY (d) MEASURES but no list after
                // MEASURES, the first pass fails. The retry starts at PARTITION and fails on
                // DIMENSION, the bit is now set, and the rule returns default.
                if ((alt & (1 << 0)) == 0)
                {
                    alt |= 1 << 0;
                    cursorForFragment.Restore();
                    r___opt0 = r___opt3;
                    goto afterOpt0;
                }
                // Reached only after the retry without partition has also failed.
                cursorForFragment.Rollback();

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                return CreateModelColumnClauses(r___opt0, r___DIMENSION, r___BY, r___Anchor, r___MEASURES, r___Anchor2);
            }
            return default;
        }

        /// <summary>
        /// Matches PARTITION BY followed by a parenthesized column list; the result is used as the
        /// optional first part of the column clauses.
        /// </summary>
        protected virtual OraPartitionByExpression PartitionByExpression(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                Token r___PARTITION = default;
                Token r___BY = default;
                SqlExpr r___Anchor = default;

                // alt 0 - (_PARTITION _BY parenthesizedColumnList)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                if (tokAlt0 == null || !tokAlt0.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___PARTITION = tokAlt0;

                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt1 = cursorForFragment.Value;
                if (tokAlt1 == null || !tokAlt1.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this))
                {
                    MλFailed(tokAlt1);
                    goto failedAlt0;
                }
                MλMatched(tokAlt1);

                r___BY = tokAlt1;

                cursorForFragment.Save();

                var t___Anchor = this.ModelParenthesizedColumnList(cursorForFragment.CreateFragment());
                if (t___Anchor.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedAlt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___Anchor = t___Anchor;

                goto alt0;

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                return CreatePartitionByExpression(r___PARTITION, r___BY, r___Anchor);
            }
            return default;
        }

        /// <summary>
        /// Matches an opening parenthesis, one or more SelectSublist items separated by commas, and
        /// a closing parenthesis, returning them as a parenthesized expression.
        /// </summary>
        protected virtual SqlExpr ModelParenthesizedColumnList(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                Token r___LPAR = default;
                IList<SqlExpr> r___items = default;
                IList<Token> r___seps = default;
                Token r___RPAR = default;

                // alt 0 - (_LPAR selectSublist (_COMMA selectSublist)* _RPAR)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                if (tokAlt0 == null || !tokAlt0.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___LPAR = tokAlt0;

                cursorForFragment.Save();

                // Seq fills r___items and r___seps through the ref arguments, and 1 and
                // int.MaxValue are passed as the count bounds. With (a, b) the items are a and b
                // and the separators hold the one comma.
                if (Seq(this, cursorForFragment.CreateFragment(),
                        (parser, s2) => parser.SelectSublist(s2),
                        Miberia.AnsiSql.Parser.Tokens._COMMA, ref r___items, ref r___seps, false, 0 + 1, int.MaxValue).MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedAlt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                // The closing parenthesis is matched only after the list's consumed tokens have
                // been synced, so it is read from the token after the last item.
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt2 = cursorForFragment.Value;
                if (tokAlt2 == null || !tokAlt2.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this))
                {
                    MλFailed(tokAlt2);
                    goto failedAlt0;
                }
                MλMatched(tokAlt2);

                r___RPAR = tokAlt2;

                goto alt0;

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                // The factory gets the separator tokens along with the items, so the node keeps
                // the commas between the columns.
                return CreateParenthesizedExpr(r___LPAR, r___items, r___seps, r___RPAR);
            }
            return default;
        }

        protected virtual OraCellReferenceOptions CellReferenceOptions(in Fragment<Token> s)
        {

            return null;
        }

        /// <summary>
        /// Matches RETURN, then UPDATED or ALL, then ROWS; whichever of the two keywords matched is
        /// stored in r___UPDATED.
        /// </summary>
        protected virtual OraReturnRowClause ReturnRowClause(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                var alt = 0;

                Token r___RETURN = default;
                Token r___UPDATED = default;
                Token r___ROWS = default;

                // alt 0 - (_RETURN (_UPDATED | _ALL) _ROWS)
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                var tokAlt0 = cursorForFragment.Value;
                if (tokAlt0 == null || !tokAlt0.MλMatch(Miberia.AnsiSql.Parser.Tokens._RETURN, this))
                {
                    MλFailed(tokAlt0);
                    goto failedAlt0;
                }
                MλMatched(tokAlt0);

                r___RETURN = tokAlt0;

                // Advances to the keyword that must be UPDATED or ALL; the save that follows marks
                // that token, so a Restore returns to it.
                if (!cursorForFragment.MoveNext()) goto failedAlt0;

                cursorForFragment.Save();

                // Bit 0 set means the ALL branch has already been tried, so a later failure is
                // final.
                alt &= ~(1 << 0);

                var tokAlt1 = cursorForFragment.Value;
                // UPDATED is checked first; on a mismatch the same token is checked against ALL in
                // failedAlt1 without moving the cursor.
                if (tokAlt1 == null || !tokAlt1.MλMatch(Tokens._UPDATED, this))
                {
                    MλFailed(tokAlt1);
                    goto failedAlt1;
                }
                MλMatched(tokAlt1);

                // Both keyword branches join here, so the code after this label runs once for
                // whichever keyword matched.
                matchedAlt1:;
                // The slot takes the current token, which is either the UPDATED token or the ALL
                // token.
                r___UPDATED = cursorForFragment.Value;

                // A missing or wrong ROWS token goes through restoreAlt1, so the cursor is back on
                // the keyword before the ALL branch is considered.
                if (!cursorForFragment.MoveNext()) goto restoreAlt1;

                var tokAlt3 = cursorForFragment.Value;
                if (tokAlt3 == null || !tokAlt3.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROWS, this))
                {
                    MλFailed(tokAlt3);
                    goto restoreAlt1;
                }
                MλMatched(tokAlt3);

                r___ROWS = tokAlt3;

                goto alt0;

                restoreAlt1:;
                // Restore puts the cursor back on the UPDATED/ALL token taken by the save after
                // RETURN.
                cursorForFragment.Restore();

                failedAlt1:;
                // For RETURN ALL ROWS: UPDATED fails on ALL, the bit is set, ALL matches, the code
                // jumps to matchedAlt1, r___UPDATED holds the ALL token and ROWS completes the
                // clause.
                if ((alt & (1 << 0)) == 0)
                {
                    alt |= 1 << 0;
                    var tokAlt2 = cursorForFragment.Value;
                    // If UPDATED had matched and ROWS then failed, the token checked here is still
                    // UPDATED, so the ALL check fails and the rule returns default.
                    if (tokAlt2 != null && tokAlt2.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this))
                    {
                        MλMatched(tokAlt2);
                        goto matchedAlt1;
                    }
                    MλFailed(tokAlt2);
                }
                cursorForFragment.Rollback();

                failedAlt0:;

                // end - alternatives

                cursorForFragment.Reset(root);
                return default;

                alt0:;

                cursorForFragment.SyncParent();
                return CreateReturnRowClause(r___RETURN, r___UPDATED, r___ROWS);
            }
            return default;
        }

        protected virtual OraReferenceModel ReferenceModel(in Fragment<Token> s)
        {

            return null;
        }


        /// <summary>
        /// Tries a CROSS/OUTER APPLY clause first and falls back to the inherited join rule, so
        /// when both could match, the APPLY form wins.
        /// </summary>
        protected override SqlJoinElement JoinNode(in Fragment<Token> s)
        {
            if (s.MλAlloc(out var cursorForFragment))
            {
                var root = cursorForFragment.RootIndex;

                SqlCrossOuterApplyClause r___crossOuterApply = default;

                // alt 0 - (crossOuterApply | joinElement)
                cursorForFragment.Save();
                // The apply clause is parsed on a child fragment, so a failed attempt can be
                // rolled back without moving this cursor.
                var t___crossOuterApply = this.CrossOuterApplyClause(cursorForFragment.CreateFragment());
                if (t___crossOuterApply.MλIsFail())
                {
                    cursorForFragment.Rollback();
                    goto failedAlt0;
                }
                cursorForFragment.Sync();
                cursorForFragment.Commit();
                r___crossOuterApply = t___crossOuterApply;

                goto alt0;

                failedAlt0:;

                // alt 1 - joinElement
                cursorForFragment.Reset(root);
                // The cursor is reset to its root before the inherited rule runs on the original
                // fragment, so that rule starts from the same token the APPLY attempt saw.
                return base.JoinNode(s);

                alt0:;

                cursorForFragment.SyncParent();
                // The apply clause node is returned directly as the join element, without a
                // Create… factory call.
                return r___crossOuterApply;
            }
            // If no cursor could be allocated, the inherited join rule still gets the fragment, so
            // join parsing does not fail only because the APPLY attempt could not start.
            return base.JoinNode(s);
        }
    }
}
