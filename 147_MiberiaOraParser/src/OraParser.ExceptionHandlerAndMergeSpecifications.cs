/*
 * Parser rules overriding SqlParser for exception handlers (WHEN … THEN), MERGE update and insert
 * specifications, window frame bounds and qualified names. Each method opens a cursor over its
 * token fragment with MλAlloc and records the starting root index. Sub-rules are attempted between
 * a Save and either Sync plus Commit, or Rollback. Optional parts are backtracked through bit
 * flags and Restore. A method builds its node after SyncParent on success; otherwise it resets the
 * cursor to the starting index and returns default.
 */
namespace Miberia.Ora.Parser
{
    using System.Collections.Generic;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.FailTest.Nullable;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Ora.Sql.Ast;
    
    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// Matches WHEN, then a comma-separated list of one or more exception conditions, then
        /// THEN, then as many statements as parse in a row. On success it builds the handler from
        /// the tokens and lists; on any failure it resets to r60 and returns default.
        /// </summary>
        protected override SqlExceptionHandler ExceptionHandler(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r60 = default;
            Token tkwhen = default;
            IList<SqlExceptionCondition> enr = default;
            IList<Token> ccomma = default;
            Token tkthen = default;
            IList<ISqlStatement> pl = default;
            int r64 = default;
            // If MλAlloc fails, control skips both branches and reaches L0, so the method returns
            // default.
            if (s.MλAlloc(ref c))
            {
                // r60 keeps the starting root index so that every failure path can Reset back to
                // it.
                r60 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!Tokens._WHEN.MλMatch(c.c.Value, this))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tkwhen = c.c.Value;
                        // This Save pairs with Sync and Commit if the condition list parses, or
                        // with Rollback at L1 if it fails.
                        c.c.Save();
                        var s1 = c.c.CreateFragment();
                        // Seq parses ExceptionCondition items separated by COMMA tokens. The
                        // conditions go into enr and the separators into ccomma, and the bounds 1
                        // and int.MaxValue require at least one condition.
                        var xr153 = true switch
                        {
                            true =>
                                base.Seq(this, ref s1, (p, s2) => p.ExceptionCondition(s2), Tokens._COMMA, ref enr, ref ccomma, false, 1, int.MaxValue),
                        };
                        if (xr153.MλIsFail())
                            goto L1;
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext())
                        {
                            if (!Tokens._THEN.MλMatch(c.c.Value, this))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                tkthen = c.c.Value;
                                // r64 counts the accepted statements; it is 0 while pl is still
                                // null.
                                r64 = pl?.Count ?? 0;
                                while (true)
                                {
                                    c.c.Save();
                                    var s2 = c.c.CreateFragment();
                                    // Each statement is parsed with SemicolonFollow. The first one
                                    // that fails ends the loop and its partial progress is rolled
                                    // back, so the handler ends just before the tokens that did
                                    // not form a statement.
                                    var n = LanguageStatement(s2, SemicolonFollow);
                                    if (n.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                    }
                                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref pl, n);
                                    r64 = pl?.Count ?? 0;
                                }
                                // pl is cut back to r64, the count taken after the last statement
                                // that succeeded.
                                pl.SetLength(r64);
                                goto L2;
                            }
                        }
                    }
                }
            }
// Common failure exit: the cursor goes back to r60 before default is returned.
L0:
            c.c.Reset(r60);
            goto L3;
L1:
            c.c.Rollback();
            goto L0;
L2:
            c.c.SyncParent();
            return CreateExceptionHandler(tkwhen, enr, ccomma, tkthen, pl);
L3:
            return default;
        }

        /// <summary>
        /// Matches UPDATE SET, an expression list, an optional WHERE clause and an optional DELETE
        /// WHERE part. r68 holds flags for optional parts already abandoned: 0x2 for the WHERE
        /// after SET, 0x1 for the DELETE part.
        /// </summary>
        protected override SqlMergeUpdateSpecification MergeUpdateSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint r68 = default;
            int r69 = default;
            Token tkupdate = default;
            Token tkset = default;
            IList<SqlExpr> xrleft = default;
            IList<Token> ttcomparison = default;
            SqlWhereClause xxsetclauses = default;
            SqlWhereClause xr151 = xxsetclauses;
            SqlWhereClause rwhere = default;
            Token tkdelete = default;
            SqlWhereClause rdwhere = default;
            SqlWhereClause rdwhere1 = default;
            // s_globals125 snapshots rdwhere and tkdelete so that backing out of the DELETE part
            // can restore them.
            var s_globals125 = new { rdwhere, tkdelete };
            if (!s.MλAlloc(ref c))
                goto L1;
            r69 = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto L3;
            if (!Tokens._UPDATE.MλMatch(c.c.Value, this))
            {
                this.MλFailed(c.c.Value);
                goto L3;
            }
            this.MλMatched(c.c.Value);
            tkupdate = c.c.Value;
            if (!c.c.MoveNext())
                goto L3;
            if (!Tokens._SET.MλMatch(c.c.Value, this))
            {
                this.MλFailed(c.c.Value);
                goto L3;
            }
            this.MλMatched(c.c.Value);
            tkset = c.c.Value;
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                // ExpressionList fills xrleft and ttcomparison. If it fails, control goes to L4,
                // which rolls back and resets to r69.
                if (this.ExpressionList(s1, out xrleft, out ttcomparison).MλIsFail())
                    goto L4;
            }
            c.c.Sync();
            if (xrleft.MλIsFail())
                goto L4;
            c.c.Commit();
            // The outer Save is the point that L2 Restores to when the optional WHERE is dropped;
            // the inner Save that follows is rolled back by the failing WHERE attempt itself.
            c.c.Save();
            // Clearing bit 0x2 marks the WHERE as not yet abandoned. xr151 keeps the current
            // xxsetclauses so it can be put back.
            r68 = r68 & 0xFFFFFFFD;
            xr151 = xxsetclauses;
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                rwhere = this.WhereClause(s1);
                if (rwhere.MλIsFail())
                {
                    c.c.Rollback();
                    goto L2;
                }
            }
            c.c.Sync();
            c.c.Commit();
            xxsetclauses = rwhere;
// The DELETE part is optional: if no token is left here, bit 0x1 is set and the rule succeeds
// without it.
L0:
            c.c.Save();
            if (!c.c.MoveNext())
            {
                r68 = r68 | 0x00000001;
                goto L5;
            }
            r68 = r68 & 0xFFFFFFFE;
            // The snapshot is taken before DELETE is matched, so it holds the pre-attempt tkdelete
            // and rdwhere1.
            s_globals125 = new { rdwhere = rdwhere1, tkdelete };
            if (!Tokens._DELETE.MλMatch(c.c.Value, this))
            {
                this.MλFailed(c.c.Value);
            }
            else
            {
                this.MλMatched(c.c.Value);
                tkdelete = c.c.Value;
                c.c.Save();
                {
                    var s1 = c.c.CreateFragment();
                    rdwhere = this.WhereClause(s1);
                    if (rdwhere.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        rdwhere1 = rdwhere;
                        goto L5;
                    }
                }
            }
// Reached when DELETE does not match or its WHERE fails. While bit 0x1 is clear, the cursor is
// Restored to the Save at L0 and the bit is set. rdwhere1 and tkdelete then take their snapshot
// values, so the result has no DELETE part. For example, a next token other than DELETE still
// yields a successful update specification.
L1:
            if ((r68 & 0x00000001) == 0)
            {
                c.c.Restore();
                r68 = r68 | 0x00000001;
                rdwhere1 = s_globals125.rdwhere;
                tkdelete = s_globals125.tkdelete;
                goto L5;
            }
            c.c.Rollback();
// Reached when the WHERE after SET fails. With bit 0x2 clear, the cursor is Restored, xxsetclauses
// gets xr151 back, and parsing resumes at L0 without the WHERE.
L2:
            if ((r68 & 0x00000002) == 0)
            {
                r68 = r68 | 0x00000002;
                c.c.Restore();
                xxsetclauses = xr151;
                goto L0;
            }
            c.c.Rollback();
// Final failure: reset to r69 and return default.
L3:
            c.c.Reset(r69);
            goto L6;
L4:
            c.c.Rollback();
            goto L3;
L5:
            c.c.SyncParent();
            // tkdelete and rdwhere1 hold their pre-attempt values when the DELETE part was
            // skipped.
            return CreateMergeUpdateSpecification(tkupdate, tkset, xrleft, ttcomparison, xxsetclauses, tkdelete, rdwhere1);
L6:
            return default;
        }


        /// <summary>
        /// Matches INSERT, an optional column list, an optional override clause, a required
        /// MergeInsertBody and an optional WHERE. r72 flags abandoned options: 0x4 for the column
        /// list, 0x2 for the override clause, 0x1 for the WHERE. g152, g146 and g140 hold the
        /// values to put back when an option is dropped.
        /// </summary>
        protected override SqlMergeInsertSpecification MergeInsertSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint r72 = default;
            int r74 = default;
            Token tkinsert = default;
            SqlInsertColumnList rlst = default;
            SqlInsertColumnList rlst1 = default;
            SqlOverrideClause rover = default;
            SqlOverrideClause pover = default;
            SqlMergeInsertBaseBody pbct = default;
            SqlMergeInsertBaseBody pbct1 = default;
            SqlWhereClause rwhere = default;
            SqlWhereClause rwhere1 = default;
            SqlWhereClause g140 = rwhere1;
            SqlOverrideClause g146 = pover;
            SqlInsertColumnList g152 = rlst1;
            if (!s.MλAlloc(ref c))
                goto L2;
            r74 = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto L5;
            if (!Tokens._INSERT.MλMatch(c.c.Value, this))
            {
                this.MλFailed(c.c.Value);
                goto L5;
            }
            this.MλMatched(c.c.Value);
            tkinsert = c.c.Value;
            c.c.Save();
            // Clearing bit 0x4 and saving rlst1 into g152 prepare a possible retry without the
            // column list.
            r72 = r72 & 0xFFFFFFFB;
            g152 = rlst1;
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                rlst = this.InsertColumnList(s1);
                if (rlst.MλIsFail())
                {
                    c.c.Rollback();
                    goto L4;
                }
            }
            c.c.Sync();
            c.c.Commit();
            rlst1 = rlst;
// Bit 0x2 is cleared again here, so after a retry without the column list the override clause is
// attempted once more.
L0:
            c.c.Save();
            r72 = r72 & 0xFFFFFFFD;
            g146 = pover;
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                rover = this.OverrideClause(s1);
                if (rover.MλIsFail())
                {
                    c.c.Rollback();
                    goto L3;
                }
            }
            c.c.Sync();
            c.c.Commit();
            pover = rover;
// The body is required. If it fails, L3 first retries without the override clause, and only then
// does L4 retry without the column list.
L1:
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                pbct = this.MergeInsertBody(s1);
                if (pbct.MλIsFail())
                {
                    c.c.Rollback();
                    goto L3;
                }
            }
            c.c.Sync();
            c.c.Commit();
            pbct1 = pbct;
            c.c.Save();
            r72 = r72 & 0xFFFFFFFE;
            g140 = rwhere1;
            c.c.Save();
            {
                var s1 = c.c.CreateFragment();
                rwhere = this.WhereClause(s1);
                if (rwhere.MλIsFail())
                {
                    c.c.Rollback();
                    goto L2;
                }
            }
            c.c.Sync();
            c.c.Commit();
            rwhere1 = rwhere;
            goto L6;
// The WHERE failed: with bit 0x1 clear, it is dropped, rwhere1 gets g140 back, and the result is
// built.
L2:
            if ((r72 & 0x00000001) == 0)
            {
                r72 = r72 | 0x00000001;
                c.c.Restore();
                rwhere1 = g140;
                goto L6;
            }
            c.c.Rollback();
// Worked path: INSERT, a column list and an override clause parse, but the body fails. Bit 0x2 is
// clear, so it is set, the cursor is Restored, pover is reset and the body is retried from L1. If
// the body fails again, bit 0x2 is already set, so control falls to L4. L4 sets 0x4, drops the
// column list and resumes at L0.
L3:
            if ((r72 & 0x00000002) == 0)
            {
                r72 = r72 | 0x00000002;
                c.c.Restore();
                pover = g146;
                goto L1;
            }
            c.c.Rollback();
L4:
            if ((r72 & 0x00000004) == 0)
            {
                r72 = r72 | 0x00000004;
                c.c.Restore();
                rlst1 = g152;
                goto L0;
            }
            c.c.Rollback();
// Once every option has been abandoned, the cursor resets to r74 and default is returned.
L5:
            c.c.Reset(r74);
            goto L7;
L6:
            c.c.SyncParent();
            return CreateMergeInsertSpecification(tkinsert, rlst1, pover, pbct1, rwhere1);
L7:
            return default;
        }


        /// <summary>
        /// Tries three alternatives in order and returns the first that succeeds: a
        /// MergeInsertValuesBody, a default-values body, then VALUES followed by one expression.
        /// Each alternative allocates its own cursor from s, and a failed alternative resets to r76
        /// before the next one starts.
        /// </summary>
        protected override SqlMergeInsertBaseBody MergeInsertBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r76 = default;
            SqlMergeInsertValuesBody valvsbc = default;
            SqlMergeInsertValuesBody r154 = default;
            if (s.MλAlloc(ref c))
            {
                r76 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                valvsbc = this.MergeInsertValuesBody(s1);
                if (valvsbc.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r154 = valvsbc;
                    goto L0;
                }
            }
            c.c.Reset(r76);
            goto L1;
L0:
            c.c.SyncParent();
            // The values body is returned as parsed, without going through a Create method.
            return r154;
L1:;
            SqlInsertValuesDefaultValues valdv = default;
            SqlInsertValuesDefaultValues r156 = default;
            if (s.MλAlloc(ref c))
            {
                r76 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                valdv = this.InsertValuesDefaultValues(s1);
                if (valdv.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r156 = valdv;
                    goto L2;
                }
            }
            c.c.Reset(r76);
            goto L3;
L2:
            c.c.SyncParent();
            return CreateMergeInsertDefaultValuesBody(r156);
L3:;
            // Last alternative: if VALUES or the expression after it fails, the method returns
            // default.
            Token tkvals = default;
            SqlExpr valstp = default;
            SqlExpr r160 = default;
            if (s.MλAlloc(ref c))
            {
                r76 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!Tokens._VALUES.MλMatch(c.c.Value, this))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        tkvals = c.c.Value;
                        c.c.Save();
                        var s1 = c.c.CreateFragment();
                        valstp = this.Expression(s1);
                        if (valstp.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            r160 = valstp;
                            goto L4;
                        }
                    }
                }
            }
            c.c.Reset(r76);
            goto L5;
L4:
            c.c.SyncParent();
            return CreateOraMergeInsertRecordBody(tkvals, r160);
L5:;
            return default;
        }



        /// <summary>
        /// Matches an Expression followed by FOLLOWING. If either part fails, the cursor resets to
        /// r86 and default is returned.
        /// </summary>
        protected override SqlWindowFrameFollowing WindowFrameFollowing(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r86 = default;
            SqlExpr xbvalue = default;
            SqlExpr r168 = default;
            Token tkfollowing = default;
            if (s.MλAlloc(ref c))
            {
                r86 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                xbvalue = this.Expression(s1);
                if (xbvalue.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r168 = xbvalue;
                    if (c.c.MoveNext())
                    {
                        if (!Tokens._FOLLOWING.MλMatch(c.c.Value, this))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            tkfollowing = c.c.Value;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(r86);
            goto L1;
L0:
            c.c.SyncParent();
            return CreateWindowFrameFollowing(r168, tkfollowing);
L1:;
            return default;
        }


        /// <summary>
        /// Same shape as WindowFrameFollowing, but the expression must be followed by PRECEDING.
        /// </summary>
        protected override SqlWindowFramePreceding WindowFramePreceding(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r88 = default;
            SqlExpr xbvalue = default;
            SqlExpr r170 = default;
            Token tkpreceding = default;
            if (s.MλAlloc(ref c))
            {
                r88 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                xbvalue = this.Expression(s1);
                if (xbvalue.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r170 = xbvalue;
                    if (c.c.MoveNext())
                    {
                        if (!Tokens._PRECEDING.MλMatch(c.c.Value, this))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            tkpreceding = c.c.Value;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(r88);
            goto L1;
L0:
            c.c.SyncParent();
            return CreateWindowFramePreceding(r170, tkpreceding);
L1:;
            return default;
        }


        /// <summary>
        /// Tries AtDbLinkNameExpr first and returns it unchanged. Only if that fails does it parse
        /// a NameSeq and build a member access expression from it.
        /// </summary>
        protected override SqlExpr QualifiedNameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int r100 = default;
            OraAtDbLinkNameExpr tmp = default;
            OraAtDbLinkNameExpr r178 = default;
            if (s.MλAlloc(ref c))
            {
                r100 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                tmp = this.AtDbLinkNameExpr(s1);
                if (tmp.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r178 = tmp;
                    goto L0;
                }
            }
            c.c.Reset(r100);
            goto L1;
L0:
            c.c.SyncParent();
            return r178;
L1:;
            IList<Token> objpar = default;
            IList<Token> rlst = default;
            if (s.MλAlloc(ref c))
            {
                r100 = c.c.RootIndex;
                c.c.Save();
                var s1 = c.c.CreateFragment();
                // NameSeq outputs two token lists, objpar and rlst, which are passed to
                // CreateMemberAccessExprName as they are.
                if (!base.NameSeq(s1, out objpar, out rlst).MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    goto L2;
                }
                c.c.Rollback();
            }
            c.c.Reset(r100);
            goto L3;
L2:
            c.c.SyncParent();
            return CreateMemberAccessExprName(objpar, rlst);
L3:;
            return default;
        }

    }
}
