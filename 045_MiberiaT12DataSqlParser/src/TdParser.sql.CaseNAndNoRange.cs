/*
 * Recursive-descent rules over a token fragment that recognize a CASE_N call, an AND-prefixed
 * expression, and NO CASE / NO RANGE clauses with an optional OR UNKNOWN or , UNKNOWN tail,
 * building AST nodes through the Create* factory methods. CaseN calls NoCaseUnknown, which calls
 * NoCase; NoRangeUnknown calls NoRange; both NoCase and NoRange call OrUnknownCommaUnknown, which
 * picks between OrUnknown and CommaUnknown. A rule allocates a cursor with MλAlloc and records its
 * RootIndex as the start. It wraps each sub-rule call in Save, then Sync and Commit on success or
 * Rollback on failure, and calls SyncParent before building its node. On failure it resets the
 * cursor to the start and returns null. Optional parts are handled by goto backtracking, with bits
 * in a local mask recording which part has already been dropped, so each fallback runs at most
 * once.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        #region /*-G-*/ AndEndExpress**, ANY
        /// <summary>
        /// Matches AND, then an optional TIMES token, then an optional Expression, and succeeds
        /// only if TIMES or the expression is present. For example, "AND x" fails the TIMES test on
        /// x, falls back through fail_30, parses x as the expression and returns with t1_1 null;
        /// AND with nothing after it returns null.
        /// </summary>
        protected virtual TdAndEndExpression /*-||-*/  AndEndExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_0;
            // Bit 0x1 is set once the expression has been dropped; bit 0x2 is set once TIMES has
            // been dropped or there was no token to test for it.
            uint /*-H-*/ mask_4 = 0;
            int /*-I-*/ main_index = 0;
            int /*-I-*/ start_index = 0;
            Token /*-t-*/ t0_2 = null;
            Token /*-t-*/ t1_1 = null;
            Slice<Token> /*-F-*/ fragment_0 = default;
            SqlExpr /*-r-*/ r0 = null;
            SqlExpr /*-r-*/ r1 = null;
            // The prev_ copies hold the captures to put back when an optional part is abandoned.
            SqlExpr /*-r-*/ prev_r0 = r1;
            Token /*-t-*/ prev_t1_1 = t1_1;
            if (!s.MλAlloc(out p_0)) goto fail_6;
            start_index = p_0.RootIndex;
            if (!p_0.MoveNext()) goto fail_41;
            // AND is mandatory, so a mismatch goes straight to fail_41 without any backtracking.
            if (!(p_0.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._AND, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
            {
                MλFailed(p_0.Value);
                goto fail_41;
            }
            MλMatched(p_0.Value);
            t0_2 = p_0.Value;
            // This saved position, just after AND, is what fail_30 restores to when it retries
            // without TIMES.
            p_0.Save();
            // With no token left, TIMES counts as absent and bit 0x2 stops fail_30 from retrying
            // it.
            if (!p_0.MoveNext())
                mask_4 |= 0b10;
            else
            {
                mask_4 &= 0b11111101;
                prev_t1_1 = t1_1;
                if (!(p_0.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TIMES, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_0.Value);
                    goto fail_30;
                }
                MλMatched(p_0.Value);
                t1_1 = p_0.Value;
            }
        // loop_1 is entered once after the TIMES step and possibly once more from fail_30 with
        // TIMES dropped. Clearing bit 0x1 here lets the expression be dropped once on each pass.
        loop_1: // (#3)* loop
            main_index = p_0.RootIndex + 1;
            p_0.Save();
            mask_4 &= 0b11111110;
            prev_r0 = r1;
            p_0.Save();
            // The expression is parsed once per pass; a failure rolls back its own save and treats
            // the expression as missing via fail_6.
            r0 = Expression(p_0.CreateFragment());
            if (r0.MλIsFail())
            {
                p_0.Rollback();
                goto fail_6;
            }
            p_0.Sync();
            p_0.Commit();
            r1 = r0;
        loop_1_0: ; // (#3)* +restore-pos
            p_0.CreateSlice(main_index, ref fragment_0);
            // AND alone is rejected: at least one of TIMES or the expression must have been
            // captured.
            if (t1_1 is null && r1 is null)
                goto fail_6;
            else
                goto pass;
        // The first failure drops the expression, restores the position and re-runs the presence
        // check. A second failure, after the expression is already dropped, falls through to
        // fail_16.
        fail_6: // (#3)* failure
            if ((mask_4 & 0x1) == 0)
            {
                mask_4 |= 0x1;
                p_0.Restore();
                r1 = prev_r0;
                goto loop_1_0;
            }
            else
                goto fail_16;
        // fail_16 rolls back and then falls into fail_30 so the TIMES choice can be reconsidered.
        fail_16: // (['AND', ['TIMES' .]?, #3]).,$ failure
            p_0.Rollback();
        // The first time through, this restores to just after AND, forgets TIMES and reparses from
        // loop_1. Once bit 0x2 is set the rule gives up.
        fail_30: // (['AND' , ['TIMES' .]?, #3]).,$ failure
            if ((mask_4 & 0x2) == 0)
            {
                p_0.Restore();
                mask_4 |= 0x2;
                t1_1 = prev_t1_1;
                goto loop_1;
            }
            else
                goto fail_34;
        fail_34: // (['AND', ['TIMES', .]?, #3]).,$ failure
            p_0.Rollback();
        // Resetting to start_index leaves the caller's position unchanged when the rule returns
        // null.
        fail_41: // (['AND', ['TIMES', .]?, #3]).,$ failure
            p_0.Reset(start_index);
            goto norm;
        // SyncParent runs before building the node, so the caller's cursor reflects what this rule
        // consumed.
        pass:
            p_0.SyncParent();
            // -B-
            return CreateAndEndExpression(t0_2, t1_1, r1);
        norm:
            return null;
        }
        #endregion
        #region /*-G-*/ CaseN**, ANY
        /// <summary>
        /// Matches CASE_N, "(", one or more comma-separated expressions, an optional NoCaseUnknown
        /// tail and ")". It passes every captured piece to CreateCaseN, with r1_0 null when the
        /// tail is absent.
        /// </summary>
        protected virtual TdCaseN /*-||-*/  CaseN(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_2;
            // Only bit 0x1 is used; it records that the NoCaseUnknown tail has been dropped.
            uint /*-H-*/ mask_2 = 0;
            int /*-I-*/ start_index_0 = 0;
            Token /*-t-*/ t0_1 = null;
            Token /*-t-*/ t1_2 = null;
            IList<SqlExpr> /*-Le-*/ le0 = null;
            IList<Token> /*-Lt-*/ lt0_0 = null;
            TdNoCaseUnknown /*-r-*/ r_1;
            TdNoCaseUnknown /*-r-*/ r0_2 = null;
            TdNoCaseUnknown /*-r-*/ r1_0 = null;
            Token /*-t-*/ t2 = null;
            TdNoCaseUnknown /*-r-*/ prev_r0_2 = r1_0;
            // The keyword and "(" are mandatory; either one missing leads to fail, which resets
            // and returns null.
            if (!s.MλAlloc(out p_2)) goto fail_2;
            start_index_0 = p_2.RootIndex;
            if (!p_2.MoveNext()) goto fail;
            if (!(p_2.Value is Token _t0 && _t0.MλMatch(Tokens._CASE_N, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
            {
                MλFailed(p_2.Value);
                goto fail;
            }
            MλMatched(p_2.Value);
            t0_1 = p_2.Value;
            if (!p_2.MoveNext()) goto fail;
            if (!(p_2.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
            {
                MλFailed(p_2.Value);
                goto fail;
            }
            MλMatched(p_2.Value);
            t1_2 = p_2.Value;
            p_2.Save();
            // Seq parses Expression repeatedly with COMMA between items, requiring at least 1 and
            // at most int.MaxValue items. It fills le0 with the expressions and lt0_0 with the
            // token list passed on to CreateCaseN. An empty list fails through fail_13.
            if (Seq<SqlExpr, TdParser>(this, p_2.CreateFragment(), (p, f) => p.Expression(in f), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref le0, ref lt0_0, false, 1, int.MaxValue).MλIsFail())
                goto fail_13;
            p_2.Sync();
            // The list is checked as well as the Seq result before the parse is committed.
            if (le0.MλIsFail())
                goto fail_13;
            p_2.Commit();
            // n3:$
            p_2.Save();
            mask_2 &= 0b11111110;
            prev_r0_2 = r1_0;
            p_2.Save();
            // The tail begins with its own COMMA, so it is tried where the expression list stops.
            r_1 = NoCaseUnknown(p_2.CreateFragment());
            if (r_1.MλIsFail())
            {
                p_2.Rollback();
                goto fail_2;
            }
            p_2.Sync();
            p_2.Commit();
            r1_0 = r_1;
        // loop_1 is reached with the tail parsed or, from fail_2, with it dropped. In both cases
        // ")" must come next.
        loop_1: // n3:.. loop
            if (!p_2.MoveNext())
                goto fail_2;
            if (p_2.Value is Token _t2 && _t2.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default))
                MλMatched(p_2.Value);
            else
            {
                MλFailed(p_2.Value);
                goto fail_2;
            }
            t2 = p_2.Value;
            goto pass;
        // The first failure, whether from the tail or from a missing ")" after it, restores to the
        // saved position and retries ")" without the tail. A second failure means ")" is missing
        // even without the tail.
        fail_2: // n3:.. failure
            if ((mask_2 & 0x1) == 0)
            {
                mask_2 |= 0x1;
                p_2.Restore();
                r1_0 = prev_r0_2;
                goto loop_1;
            }
            else
                goto fail_5;
        // Both fail_5 and fail_13 roll back and then reset the whole rule through fail.
        fail_5: // [#1, '(', n3:(#4 . #1 n3:$), ')'] failure
            p_2.Rollback();
            goto fail;
        fail_13: // [#1, '(', n3:(#4 . #1 n3:$), ')'] failure
            p_2.Rollback();
            goto fail;
        pass:
            p_2.SyncParent();
            // -B-
            return CreateCaseN(t0_1,t1_2,le0,lt0_0,r1_0,t2);
        fail:
            p_2.Reset(start_index_0);
            return null;
        }
        #endregion
        #region /*-G-*/ NoCaseUnknown**, ANY
        /// <summary>
        /// Matches a COMMA, then an optional NoCase, then an optional UNKNOWN, and needs at least
        /// one of the two. For ", NO CASE" followed by ")", the UNKNOWN test on ")" fails, so
        /// UNKNOWN is dropped and the node holds only the NoCase. For ", UNKNOWN", NoCase fails,
        /// fail_36 drops it, and UNKNOWN is matched.
        /// </summary>
        TdNoCaseUnknown  /*-||-*/ NoCaseUnknown(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_6;
            // Bit 0x2 marks NoCase as dropped; bit 0x1 marks UNKNOWN as dropped or as having no
            // token to test.
            uint /*-H-*/ mask_3 = 0;
            int /*-I-*/ main_index_0 = 0;
            int /*-I-*/ start_index_1 = 0;
            Token /*-t-*/ t0_4 = null;
            TdNoCase /*-r-*/ r0_7 = null;
            TdNoCase /*-r-*/ r1_2 = null;
            Token /*-t-*/ t1_4 = null;
            Slice<Token> /*-F-*/ fragment_3 = default;
            Token /*-t-*/ prev_t1_4 = t1_4;
            TdNoCase /*-r-*/ prev_r0_6 = r1_2;
            if (!s.MλAlloc(out p_6)) goto fail_17;
            start_index_1 = p_6.RootIndex;
            // A missing leading COMMA returns null at once through norm; no alternative is tried.
            if (!p_6.MoveNext()) goto norm;
            if (!(p_6.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._COMMA, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
            {
                MλFailed(p_6.Value);
                goto norm;
            }
            MλMatched(p_6.Value);
            t0_4 = p_6.Value;
            p_6.Save();
            mask_3 &= 0b11111101;
            prev_r0_6 = r1_2;
            p_6.Save();
            // A NoCase failure rolls back its own save and jumps to fail_36, which retries without
            // it.
            r0_7 = NoCase(p_6.CreateFragment());
            if (r0_7.MλIsFail())
            {
                p_6.Rollback();
                goto fail_36;
            }
            p_6.Sync();
            p_6.Commit();
            r1_2 = r0_7;
        // loop_1 is reached after NoCase succeeds, or once from fail_36 with NoCase dropped.
        loop_1: // (...)* loop
            main_index_0 = p_6.RootIndex + 1;
            p_6.Save();
            // At end of input UNKNOWN is treated as absent and is not retried.
            if (!p_6.MoveNext())
                mask_3 |= 0b01;
            else
            {
                mask_3 &= 0b11111110;
                prev_t1_4 = t1_4;
                if (!(p_6.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UNKNOWN, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_6.Value);
                    goto fail_17;
                }
                MλMatched(p_6.Value);
                t1_4 = p_6.Value;
            }
        loop_1_0: // (...)* +restore-pos
            p_6.CreateSlice(main_index_0, ref fragment_3);
            // The comma alone is rejected.
            if (r1_2 is null && t1_4 is null)
                goto fail_17;
            else
                goto pass;
        // The first failure drops UNKNOWN and re-checks presence. A later failure rolls back in
        // fail_29 and falls into fail_36.
        fail_17: // (...)* failure
            if ((mask_3 & 0x1) == 0)
            {
                p_6.Restore();
                mask_3 |= 0x1;
                t1_4 = prev_t1_4;
                goto loop_1_0;
            }
            else
                goto fail_29;
        fail_29: // ([',', #4, #4]).,$ failure
            p_6.Rollback();
        // The first time through, this restores to just after the comma, forgets NoCase and
        // reparses from loop_1. Once bit 0x2 is set the rule ends with null.
        fail_36: // ([',' , #4, #4]).,$ failure
            if ((mask_3 & 0x2) == 0)
            {
                mask_3 |= 0x2;
                p_6.Restore();
                r1_2 = prev_r0_6;
                goto loop_1;
            }
            else
                goto fail_49;
        fail_49: // ([',', #4, #4]).,$ failure
            p_6.Rollback();
            goto norm;
        pass:
            p_6.SyncParent();
            // -B-
            return CreateNoCaseUnknown(t0_4, r1_2, t1_4);
        norm:
            p_6.Reset(start_index_1);
            return null;
        }
        #endregion
        #region /*-G-*/ NoCase**, ANY
        /// <summary>
        /// Matches NO and CASE, then optionally OrUnknownCommaUnknown. "NO CASE" alone succeeds
        /// with r0_4 null, and "NO CASE OR UNKNOWN" captures the tail.
        /// </summary>
        TdNoCase  /*-||-*/ NoCase(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_1;
            int /*-I-*/ start_index_2 = 0;
            uint /*-H-*/ mask_0 = 0;
            Token /*-t-*/ t0_0 = null;
            Token /*-t-*/ t1_0 = null;
            TdOrUnknownCommaUnknown /*-r-*/ arc0 = null;
            TdOrUnknownCommaUnknown /*-r-*/ r0_4 = null;
            TdOrUnknownCommaUnknown /*-r-*/ prev_r0_4 = r0_4;
            // Execution reaches the code after this block only when the tail failed or the cursor
            // could not be allocated. A missing NO or CASE jumps to fail_7 instead.
            if (s.MλAlloc(out p_1))
            {
                start_index_2 = p_1.RootIndex;
                if (!p_1.MoveNext()) goto fail_7;
                if (!(p_1.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NO, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_1.Value);
                    goto fail_7;
                }
                MλMatched(p_1.Value);
                t0_0 = p_1.Value;
                if (!p_1.MoveNext()) goto fail_7;
                if (!(p_1.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._CASE, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_1.Value);
                    goto fail_7;
                }
                MλMatched(p_1.Value);
                t1_0 = p_1.Value;
                p_1.Save();
                // n2:$
                mask_0 &= 0b11111110;
                prev_r0_4 = r0_4;
                p_1.Save();
                // A successful tail goes straight to pass; a failed one rolls back its own save.
                arc0 = OrUnknownCommaUnknown(p_1.CreateFragment());
                if (arc0.MλIsFail())
                    p_1.Rollback();
                else
                {
                    p_1.Sync();
                    p_1.Commit();
                    r0_4 = arc0;
                    goto pass;
                }
            }
            // Bit 0x1 was cleared just before the tail attempt, so this branch runs. It restores
            // to just after CASE and passes with r0_4 reset to prev_r0_4.
            if ((mask_0 & 0x1) == 0)
            {
                p_1.Restore();
                mask_0 |= 0x1;
                r0_4 = prev_r0_4;
                goto pass;
            }
            else
                p_1.Rollback();
        // fail_7 means NO or CASE was missing or input ended, and leads to a reset and null.
        fail_7: // n2:.. failure
            goto norm_2;
        pass:
            p_1.SyncParent();
            // -B-
         return CreateNoCase(t0_0,t1_0,r0_4);
        norm_2:
            p_1.Reset(start_index_2);
            return null;
        }
        #endregion
        #region /*-G-*/ NoRangeUnknown**, ANY
        /// <summary>
        /// Same shape as NoCaseUnknown but built on NoRange: a COMMA, then an optional NoRange,
        /// then an optional UNKNOWN, with at least one of the two required.
        /// </summary>
        TdNoRangeUnknown  /*-||-*/ NoRangeUnknown(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_10;
            // Bit 0x2 marks NoRange as dropped; bit 0x1 marks UNKNOWN as dropped.
            uint /*-H-*/ mask_5 = 0;
            int /*-I-*/ main_index_1 = 0;
            int /*-I-*/ start_index_10 = 0;
            Token /*-t-*/ t0_7 = null;
            TdNoRange /*-r-*/ r0_8 = null;
            TdNoRange /*-r-*/ r1_4 = null;
            Token /*-t-*/ t1_5 = null;
            Slice<Token> /*-F-*/ fragment_7 = default;
            Token /*-t-*/ prev_t1_5 = t1_5;
            TdNoRange /*-r-*/ prev_r0_8 = r1_4;
            if (!s.MλAlloc(out p_10)) goto fail_35;
            start_index_10 = p_10.RootIndex;
            // Without a leading COMMA the rule returns null through norm.
            if (!p_10.MoveNext()) goto norm;
            if (!(p_10.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._COMMA, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
            {
                MλFailed(p_10.Value);
                goto norm;
            }
            MλMatched(p_10.Value);
            t0_7 = p_10.Value;
            p_10.Save();
            mask_5 &= 0b11111101;
            prev_r0_8 = r1_4;
            p_10.Save();
            r0_8 = NoRange(p_10.CreateFragment());
            if (r0_8.MλIsFail())
            {
                p_10.Rollback();
                goto fail_54;
            }
            p_10.Sync();
            p_10.Commit();
            r1_4 = r0_8;
        // loop_1 runs after NoRange succeeds, or once from fail_54 with NoRange dropped.
        loop_1: // (...)* loop
            main_index_1 = p_10.RootIndex + 1;
            p_10.Save();
            if (!p_10.MoveNext())
                mask_5 |= 0b01;
            else
            {
                mask_5 &= 0b11111110;
                prev_t1_5 = t1_5;
                if (!(p_10.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UNKNOWN, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_10.Value);
                    goto fail_35;
                }
                MλMatched(p_10.Value);
                t1_5 = p_10.Value;
            }
        loop_1_0: // (...)* +restore-pos
            p_10.CreateSlice(main_index_1, ref fragment_7);
            // The comma alone is rejected here.
            if (r1_4 is null && t1_5 is null)
                goto fail_35;
            else
                goto pass;
        // The first failure drops UNKNOWN and re-checks; the next rolls back and falls into
        // fail_54.
        fail_35: // (...)* failure
            if ((mask_5 & 0x1) == 0)
            {
                mask_5 |= 0x1;
                p_10.Restore();
                t1_5 = prev_t1_5;
                goto loop_1_0;
            }
            else
                goto fail_47;
        fail_47: // ([',', #4, #4]).,$ failure
            p_10.Rollback();
        // This fallback drops NoRange once and tries UNKNOWN directly after the comma. Once bit
        // 0x2 is set the result is null.
        fail_54: // ([',' , #4, #4]).,$ failure
            if ((mask_5 & 0x2) == 0)
            {
                mask_5 |= 0x2;
                p_10.Restore();
                r1_4 = prev_r0_8;
                goto loop_1;
            }
            else
                goto fail_67;
        fail_67: // ([',', #4, #4]).,$ failure
            p_10.Rollback();
            goto norm;
        pass:
            p_10.SyncParent();
            // -B-
          return CreateNoRangeUnknown(t0_7, r1_4, t1_5);
        norm:
            p_10.Reset(start_index_10);
            return null;
        }
        #endregion
        #region /*-G-*/ NoRange**, ANY
        /// <summary>
        /// Matches NO and RANGE, then optionally OrUnknownCommaUnknown. A failed tail still
        /// succeeds with r0_6 null, for example for "NO RANGE" followed by ")".
        /// </summary>
        TdNoRange  /*-||-*/ NoRange(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_8;
            int /*-I-*/ start_index_11 = 0;
            uint /*-H-*/ mask_1 = 0;
            Token /*-t-*/ t0_5 = null;
            Token /*-t-*/ t1_2 = null;
            TdOrUnknownCommaUnknown /*-r-*/ arc0 = null;
            TdOrUnknownCommaUnknown /*-r-*/ r0_6 = null;
            TdOrUnknownCommaUnknown /*-r-*/ prev_r0_10 = r0_6;
            // Both keywords are mandatory; a mismatch or end of input goes to fail_19 and then to
            // a reset with null.
            if (s.MλAlloc(out p_8))
            {
                start_index_11 = p_8.RootIndex;
                if (!p_8.MoveNext()) goto fail_19;
                if (!(p_8.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NO, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_8.Value);
                    goto fail_19;
                }
                MλMatched(p_8.Value);
                t0_5 = p_8.Value;
                if (!p_8.MoveNext()) goto fail_19;
                if (!(p_8.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RANGE, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(p_8.Value);
                    goto fail_19;
                }
                MλMatched(p_8.Value);
                t1_2 = p_8.Value;
                p_8.Save();
                // n4:$
                mask_1 &= 0b11111110;
                prev_r0_10 = r0_6;
                p_8.Save();
                arc0 = OrUnknownCommaUnknown(p_8.CreateFragment());
                if (arc0.MλIsFail())
                    p_8.Rollback();
                else
                {
                    p_8.Sync();
                    p_8.Commit();
                    r0_6 = arc0;
                    goto pass;
                }
            }
            // Reached after the tail fails. Bit 0x1 was cleared beforehand, so the rule restores
            // to just after RANGE and passes without the tail.
            if ((mask_1 & 0x1) == 0)
            {
                mask_1 |= 0x1;
                p_8.Restore();
                r0_6 = prev_r0_10;
                goto pass;
            }
            else
                p_8.Rollback();
        fail_19: // n4:.. failure
            goto norm_3;
        pass:
            p_8.SyncParent();
            // -B-
           return CreateNoRange(t0_5,t1_2,r0_6);
        norm_3:
            p_8.Reset(start_index_11);
            return null;
        }
        #endregion
        #region /*-G-*/ OrUnknownCommaUnknown**, ANY
        /// <summary>
        /// Ordered choice: OrUnknown is tried first, and CommaUnknown only if it fails. Whichever
        /// succeeds is returned as TdOrUnknownCommaUnknown; if neither does, the result is null.
        /// </summary>
        TdOrUnknownCommaUnknown  /*-||-*/ OrUnknownCommaUnknown(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_9;
            int /*-I-*/ index = 0;
            TdOrUnknown /*-r-*/ r_6 = null;
            TdOrUnknown /*-r-*/ r0_0 = null;
            Fragment<Token> /*-F-*/ fragment_4;
            // The first alternative parses inside its own Save so that a failure can roll back
            // cleanly.
            if (s.MλAlloc(out p_9))
            {
                index = p_9.RootIndex;
                p_9.Save();
                fragment_4 = p_9.CreateFragment();
                r_6 = OrUnknown(in fragment_4);
                if (r_6.MλIsFail())
                    p_9.Rollback();
                else
                {
                    p_9.Sync();
                    p_9.Commit();
                    r0_0 = r_6;
                    goto pass;
                }
            }
            // Resetting to the recorded index makes the second alternative start at the same token
            // as the first.
            p_9.Reset(index);
            goto norm;
        pass:
            p_9.SyncParent();
            // -B-
           return r0_0;
        // norm starts the second alternative with a fresh cursor allocated from the same fragment
        // s.
        norm:
            TdCommaUnknown /*-r-*/ r_7 = null;
            TdCommaUnknown /*-r-*/ r0_7 = null;
            if (s.MλAlloc(out p_9))
            {
                index = p_9.RootIndex;
                p_9.Save();
                fragment_4 = p_9.CreateFragment();
                r_7 = CommaUnknown(in fragment_4);
                if (r_7.MλIsFail())
                    p_9.Rollback();
                else
                {
                    p_9.Sync();
                    p_9.Commit();
                    r0_7 = r_7;
                    goto pass_0;
                }
            }
            // The cursor is reset again so a total failure leaves nothing consumed.
            p_9.Reset(index);
            goto norm_4;
        pass_0:
            p_9.SyncParent();
            // -B-
           return r0_7;
        norm_4:
            return null;
        }
        #endregion
        #region /*-G-*/ OrUnknown**, ANY
        /// <summary>
        /// Matches exactly the two tokens OR and UNKNOWN in sequence. A mismatch on either, or
        /// running out of tokens, leads to a reset and null.
        /// </summary>
        TdOrUnknown  /*-||-*/ OrUnknown(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_4;
            int /*-I-*/ start_index_12 = 0;
            Token /*-t-*/ t0_3 = null;
            Token /*-t-*/ t1_3 = null;

            if (s.MλAlloc(out p_4))
            {
                start_index_12 = p_4.RootIndex;
                // If the fragment is already empty, the if blocks are skipped and control reaches
                // _ec_00.
                if (p_4.MoveNext())
                {
                    if (!(p_4.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._OR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                    {
                        MλFailed(p_4.Value);
                        goto _ec_00;
                    }
                    MλMatched(p_4.Value);
                    t0_3 = p_4.Value;
                    if (p_4.MoveNext())
                    {
                        if (!(p_4.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UNKNOWN, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                        {
                            MλFailed(p_4.Value);
                            goto _ec_00;
                        }
                        MλMatched(p_4.Value);
                        t1_3 = p_4.Value;
                        goto pass;
                    }
                }
            }
        // Every mismatch path converges here before the shared reset in norm.
        _ec_00:
            goto norm;
        pass:
            p_4.SyncParent();
            // -B-
            return CreateOrUnknown(t0_3,t1_3);
        norm:
            p_4.Reset(start_index_12);
            return null;
        }
        #endregion
        #region /*-G-*/ CommaUnknown**, ANY
        /// <summary>
        /// Matches exactly COMMA followed by UNKNOWN. It fails the same way as OrUnknown: on a
        /// mismatch or end of input it resets to start_index_13 and returns null.
        /// </summary>
        TdCommaUnknown  /*-||-*/ CommaUnknown(in Fragment<Token> s)
        {
            CursorForFragment<Token> /*-V-*/ p_5;
            int /*-I-*/ start_index_13 = 0;
            Token /*-t-*/ t0_6 = null;
            Token /*-t-*/ t1_6 = null;
            if (s.MλAlloc(out p_5))
            {
                start_index_13 = p_5.RootIndex;
                if (p_5.MoveNext())
                {
                    if (!(p_5.Value is Token _t0 && _t0.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._COMMA, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                    {
                        MλFailed(p_5.Value);
                        goto _ec_00;
                    }
                    MλMatched(p_5.Value);
                    t0_6 = p_5.Value;
                    // With COMMA matched but no token after it, the rule still fails, because only
                    // a matched UNKNOWN reaches pass.
                    if (p_5.MoveNext())
                    {
                        if (!(p_5.Value is Token _t1 && _t1.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UNKNOWN, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                        {
                            MλFailed(p_5.Value);
                            goto _ec_00;
                        }
                        MλMatched(p_5.Value);
                        t1_6 = p_5.Value;
                        goto pass;
                    }
                }
            }
        _ec_00:
            goto norm;
        pass:
            p_5.SyncParent();
            // -B-
            return CreateCommaUnknown(t0_6,t1_6);
        norm:
            p_5.Reset(start_index_13);
            return null;
        }
        #endregion
    }
}
