/*
 * Parser rules for INSERT value sources and column lists, DELETE, OPEN, DECLARE cursor statements
 * and their updatability and READ ONLY clauses. Each rule gets a token fragment, allocates a
 * cursor over it with MλAlloc and records the cursor's root index. It then matches keyword tokens
 * and hands new fragments from CreateFragment to sub-rules, and on success calls SyncParent and
 * builds the node through a Create* method. Optional clauses are tried and, when they fail,
 * skipped through labelled blocks guarded by bits in branch_0. A failed required part resets the
 * cursor to the recorded index and the rule returns default, which callers detect with the
 * MλIsFail helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
        /// <summary>
        /// Parses the VALUES keyword, then one or more comma-separated expressions, then an
        /// optional USING clause. cl and oc come from the caller and reach
        /// CreateInsertValuesConstructor unchanged. Returns default when VALUES or the expression
        /// list is missing, so a caller can try another INSERT source form.
        /// </summary>
        protected virtual SqlInsertValuesConstructor InsertValuesConstructor(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 of branch_0 guards the skip path for the optional USING clause. index_0 keeps
            // the root index captured at entry, so any failure can reset the cursor to where this
            // rule began.
            uint branch_0 = 0; int index_0 = 0;
            Token T_0 = null;
            IList<SqlExpr> list_1 = null;
            IList<Token> list_1_sep = null;
            SqlUsing e2_ = null;
            SqlUsing extra_1 = null;
            // result_1 snapshots extra_1 before USING is attempted, so the skip path can put
            // extra_1 back to that value (null here) if the attempt fails.
            SqlUsing result_1 = extra_1;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                // When MoveNext fails there is no current token: MλFailed is not called and
                // control falls to MipAlt0, which resets and fails.
                if (sCursor.c.MoveNext())
                {
                    //MIP LL-SQL column adquisition
                    if (sCursor.c.Value == null ? Tokens._VALUES == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._VALUES, (this), default(RObjectType)))
                    {
                        // A null current token counts as VALUES only if the constant itself is
                        // null; otherwise MλMatch decides. The matched token is kept in T_0 for
                        // the node.
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        // This save brackets the expression list. It is undone by Rollback if Seq
                        // fails, or closed by Sync and Commit if Seq succeeds.
                        sCursor.c.Save();
                        var f0 = sCursor.c.CreateFragment();
                        // Seq fills list_1 and list_1_sep through ref, using Expression for items
                        // and COMMA as separator. The 1 and int.MaxValue arguments bound the item
                        // count, so VALUES with no expression after it fails here.
                        // ColumnsValuesRecovery and SqlParenthesizedExpr.Factory are handed to
                        // Seq; the plain QualifiedNameExpr list in InsertColumnList gets neither.
                        if (!(FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlExpr, SqlParser, SqlParenthesizedExpr>(this, in f0, (SqlParser p, Fragment<Token> s) => p.Expression(s), Tokens._COMMA, ColumnsValuesRecovery, SqlParenthesizedExpr.Factory/*MipFactory1*/, ref list_1, ref list_1_sep, false, 1, int.MaxValue/*AssigmentCatch*/))))
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            sCursor.c.Save();
                            // Clearing bit 1 arms MipSeq0, so the first failure of USING is
                            // treated as "clause absent" rather than as a failure of the whole
                            // rule.
                            branch_0 &= ~(uint)1;
                            //Save getters and setters for extra cursor alloc
                            result_1 = extra_1;
                            // A separate save for the USING attempt, so rolling it back on failure
                            // leaves the earlier save from before this clause in place for MipSeq0
                            // to Restore.
                            sCursor.c.Save();
                            SqlParser p0 = (this);
                            var f0_ = sCursor.c.CreateFragment();
                            e2_ = p0.Using(f0_);
                            // On failure the USING save is rolled back and MipSeq0 decides whether
                            // to skip the clause; on success the result is committed and the node
                            // is built directly.
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUsing>(e2_))
                            {
                                sCursor.c.Rollback();
                                goto MipSeq0;
                            }
                            else
                            {
                                sCursor.c.Sync();
                                sCursor.c.Commit();
                                extra_1 = e2_;
                                goto MipAction0;
                            }
                        }
                        else { sCursor.c.Rollback(); }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        // Skip path for the optional USING. On the first arrival it sets bit 1, calls Restore
        // against the save taken before the clause, puts extra_1 back to its snapshot and builds
        // the node without USING. A second arrival only rolls back and falls into the failure
        // path.
        MipSeq0:
            if ((branch_0 & 1) == 0)
            {
                branch_0 |= 1;
                sCursor.c.Restore();
                extra_1 = result_1;
                goto MipAction0;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // Failure path: the cursor is reset to the root index recorded at entry before default is
        // returned.
        MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        // Every success path calls SyncParent just before the factory. The two null arguments are
        // passed as literals at this call.
        MipAction0:
            sCursor.c.SyncParent();
            return CreateInsertValuesConstructor(cl, oc, T_0,
                null,
                list_1,
                list_1_sep,
                null,
                extra_1
            );
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Parses "(" followed by one or more comma-separated qualified names and ")". T_0 and T_2
        /// keep the parenthesis tokens for the node, and a missing ")" makes the whole rule fail.
        /// </summary>
        protected virtual SqlInsertColumnList InsertColumnList(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_0 = 0;
            Token T_0 = null;
            IList<SqlExpr> list_1 = null;
            IList<Token> list_1_sep = null;
            Token T_2 = null;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                if (sCursor.c.MoveNext())
                {
                    //MIP LL(k) initial set
                    if (sCursor.c.Value == null ? Tokens._LPAR == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, (this), default(RObjectType)))
                    {
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        sCursor.c.Save();
                        var f0 = sCursor.c.CreateFragment();
                        // The same Seq helper as in InsertValuesConstructor, with
                        // QualifiedNameExpr as the item rule, at least one item, and no recovery
                        // or factory arguments.
                        if (!(FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq(this, in f0, (SqlParser p, Fragment<Token> s) => p.QualifiedNameExpr(s), Tokens._COMMA, ref list_1, ref list_1_sep, false, 1, int.MaxValue))))
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            // The closing parenthesis must follow the committed name list. A
                            // mismatch calls MλFailed and the rule resets to index_0, even though
                            // the list itself was already committed.
                            if (sCursor.c.MoveNext())
                            {
                                //MIP LL(k) initial set
                                if (sCursor.c.Value == null ? Tokens._RPAR == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, (this), default(RObjectType)))
                                {
                                    MλMatched(sCursor.c.Value);
                                    T_2 = sCursor.c.Value;
                                    goto MipAction0;
                                }
                                else { MλFailed(sCursor.c.Value); }
                            }
                        }
                        else { sCursor.c.Rollback(); }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        MipSeq0:
            MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            return CreateInsertColumnList(T_0,
                list_1,
                list_1_sep,
                T_2
            );
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Matches the two tokens DEFAULT and VALUES in that order and builds a node from them.
        /// </summary>
        protected virtual SqlInsertValuesDefaultValues InsertValuesDefaultValues(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_0 = 0;
            Token T_0 = null;
            Token T_1 = null;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                if (sCursor.c.MoveNext())
                {
                    //MIP LL-SQL column adquisition
                    if (sCursor.c.Value == null ? Tokens._DEFAULT == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, (this), default(RObjectType)))
                    {
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        // No save sits between the two keywords, so a missing VALUES after DEFAULT
                        // goes straight to the reset of index_0 and the rule fails.
                        if (sCursor.c.MoveNext())
                        {
                            //MIP LL(k) initial set
                            if (sCursor.c.Value == null ? Tokens._VALUES == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._VALUES, (this), default(RObjectType)))
                            {
                                MλMatched(sCursor.c.Value);
                                T_1 = sCursor.c.Value;
                                goto MipAction0;
                            }
                            else { MλFailed(sCursor.c.Value); }
                        }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        MipSeq0:
            MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            return CreateInsertValuesDefaultValues(T_0, T_1
            );
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Parses the rest of a DELETE statement as three optional clauses in fixed order: FROM,
        /// WHERE, USING. init is passed unchanged to CreateDelete and to TryRecover. Each clause
        /// that fails is skipped and the next is still tried. For example, if FROM succeeds, WHERE
        /// fails and USING succeeds, the result is CreateDelete(init, from, null, using).
        /// </summary>
        protected virtual ISqlDml Delete(Token init, in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Each optional clause owns one bit of branch_0: 4 for FROM, 2 for WHERE, 1 for USING.
            // A clause's bit is cleared just before its attempt and set on the first pass through
            // its skip label.
            uint branch_0 = 0; int index_0 = 0;
            SqlFromClause from_1 = null;
            SqlFromClause extra_1 = null;
            SqlWhereClause where_2 = null;
            SqlWhereClause extra_2 = null;
            SqlUsing using_3 = null;
            SqlUsing extra_3 = null;
            // These snapshots hold the extra_* values from before each attempt, so a skipped
            // clause leaves its slot null in CreateDelete.
            SqlUsing result_3 = extra_3;
            SqlWhereClause result_2 = extra_2;
            SqlFromClause result_1 = extra_1;
            if (!s.MλAlloc(out sCursor))
            {
                goto MipSeq3;
            }
            index_0 = sCursor.c.RootIndex;
            //Save getters and setters for extra cursor alloc
            sCursor.c.Save();
            // Arms the FROM skip path at MipAlt1 before From is called.
            branch_0 &= ~(uint)4;
            result_1 = extra_1;
            sCursor.c.Save();
            SqlParser p3 = (this);
            var f0_ = sCursor.c.CreateFragment();
            // From gets a fresh fragment at the current position. A failure rolls back its save
            // and jumps to MipAlt1, which then continues with WHERE.
            from_1 = p3.From(f0_);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlFromClause>(from_1))
            {
                sCursor.c.Rollback();
                goto MipAlt1;
            }
            else
            {
                sCursor.c.Sync();
                sCursor.c.Commit();
                extra_1 = from_1;
            }
        // WHERE is tried next, whether or not FROM matched; MipAlt1 jumps back here after skipping
        // FROM.
        MipSeq0:
            //Save getters and setters for extra cursor alloc
            sCursor.c.Save();
            branch_0 &= ~(uint)2;
            result_2 = extra_2;
            sCursor.c.Save();
            SqlParser p0 = (this);
            var f1_ = sCursor.c.CreateFragment();
            // A failed WhereClause rolls back and goes to MipAlt0, which skips WHERE and jumps to
            // MipSeq1 to try USING.
            where_2 = p0.WhereClause(f1_);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlWhereClause>(where_2))
            {
                sCursor.c.Rollback();
                goto MipAlt0;
            }
            else
            {
                sCursor.c.Sync();
                sCursor.c.Commit();
                extra_2 = where_2;
            }
        // USING is the last clause. Its success goes straight to MipAction0, and its failure falls
        // through into MipSeq3.
        MipSeq1:
            //Save getters and setters for extra cursor alloc
            sCursor.c.Save();
            branch_0 &= ~(uint)1;
            result_3 = extra_3;
            sCursor.c.Save();
            SqlParser p1 = (this);
            var f2_ = sCursor.c.CreateFragment();
            using_3 = p1.Using(f2_);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUsing>(using_3))
            {
                sCursor.c.Rollback();
            }
            else
            {
                sCursor.c.Sync();
                sCursor.c.Commit();
                extra_3 = using_3;
                goto MipAction0;
            }
        // Skip path for USING: on the first arrival it sets bit 1, calls Restore, clears extra_3
        // back to its snapshot and builds the node. This is also the target when MλAlloc fails at
        // entry.
        MipSeq3:
            if ((branch_0 & 1) == 0)
            {
                branch_0 |= 1;
                sCursor.c.Restore();
                extra_3 = result_3;
                goto MipAction0;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // Skip path for WHERE: it sets bit 2, calls Restore, restores extra_2 and continues at
        // MipSeq1 rather than failing, because USING may still follow.
        MipAlt0:
            if ((branch_0 & 2) == 0)
            {
                branch_0 |= 2;
                sCursor.c.Restore();
                extra_2 = result_2;
                goto MipSeq1;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // Skip path for FROM: it sets bit 4, calls Restore, restores extra_1 and continues at
        // MipSeq0 with WHERE.
        MipAlt1:
            if ((branch_0 & 4) == 0)
            {
                branch_0 |= 4;
                sCursor.c.Restore();
                extra_1 = result_1;
                goto MipSeq0;
            }
            else
            {
                sCursor.c.Rollback();
            }
            // Only reached when a skip label is hit a second time for the same attempt. It resets
            // to index_0 and goes to the recovery block.
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            // Built on the success path even when all three clauses are absent, in which case the
            // clause arguments are all null.
            return CreateDelete(init, extra_1, extra_2, extra_3);
        MipFail0:
            SqlDeleteStatement e0_ = null;
            SqlDeleteStatement e1_ = null;
            // Recovery: TryRecover is given init, the original fragment, DeleteRecovery and
            // SqlDeleteStatement.Factory. A result that MλIsFail does not reject is returned in
            // place of a normally built node.
            e0_ = TryRecover<SqlDeleteStatement>(init, in s, DeleteRecovery, SqlDeleteStatement.Factory);
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlDeleteStatement>(e0_))
            {
                e1_ = e0_;
                return e1_;
            }
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Parses OPEN, a required name and an optional USING clause. It fails if OPEN or the name
        /// is missing.
        /// </summary>
        protected virtual ISqlTopLevelStatement OpenStatement(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint branch_0 = 0; int index_0 = 0;
            Token T_0 = null;
            SqlName e1_ = null;
            SqlName extra_1 = null;
            SqlUsing using_2 = null;
            SqlUsing extra_2 = null;
            SqlUsing result_2 = extra_2;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                if (sCursor.c.MoveNext())
                {
                    //MIP LL(k) initial set
                    if (sCursor.c.Value == null ? Tokens._OPEN == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._OPEN, (this), default(RObjectType)))
                    {
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        sCursor.c.Save();
                        SqlParser p1 = (this);
                        var f1_ = sCursor.c.CreateFragment();
                        // The name is required: a failed Name rolls back its save and jumps to
                        // MipAlt0, so the whole rule fails.
                        e1_ = p1.Name(f1_);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(e1_))
                        {
                            sCursor.c.Rollback();
                            goto MipAlt0;
                        }
                        else
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            extra_1 = e1_;
                        }
                        sCursor.c.Save();
                        // Arms the USING skip path at MipSeq0, following the same bit 1 pattern as
                        // InsertValuesConstructor.
                        branch_0 &= ~(uint)1;
                        //Save getters and setters for extra cursor alloc
                        result_2 = extra_2;
                        sCursor.c.Save();
                        SqlParser p0 = (this);
                        var f0_ = sCursor.c.CreateFragment();
                        // On success the USING node is committed and the statement is built at
                        // once. On failure MipSeq0 builds it with extra_2 reset to null.
                        using_2 = p0.Using(f0_);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUsing>(using_2))
                        {
                            sCursor.c.Rollback();
                            goto MipSeq0;
                        }
                        else
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            extra_2 = using_2;
                            goto MipAction0;
                        }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        // The first failure of USING sets bit 1, calls Restore and builds the node without USING.
        // Any later arrival only rolls back and fails.
        MipSeq0:
            if ((branch_0 & 1) == 0)
            {
                branch_0 |= 1;
                sCursor.c.Restore();
                extra_2 = result_2;
                goto MipAction0;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // Resets to the entry index so a caller that tries another statement rule starts from the
        // same token.
        MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            return CreateOpenStatement(T_0, extra_1, extra_2);
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Parses DECLARE, a name, cursor properties, FOR, then a query or name, and finally an
        /// optional updatability clause. All parts except the last are required, and each failure
        /// among them jumps to MipAlt0, where the cursor is reset and default returned.
        /// </summary>
        protected virtual ISqlTopLevelStatement CursorDeclare(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint branch_0 = 0; int index_0 = 0;
            Token T_0 = null;
            SqlName n_1 = null;
            SqlName extra_1 = null;
            SqlCursorProperties cursor_properties_2 = null;
            SqlCursorProperties extra_2 = null;
            Token T_3 = null;
            SqlCursorSetQueryOrName cursor_expr_4 = null;
            SqlCursorSetQueryOrName extra_4 = null;
            SqlUpdatabilityClause updability_sentence_5 = null;
            SqlUpdatabilityClause extra_5 = null;
            SqlUpdatabilityClause result_5 = extra_5;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                if (sCursor.c.MoveNext())
                {
                    //MIP LL(k) initial set
                    if (sCursor.c.Value == null ? Tokens._DECLARE == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._DECLARE, (this), default(RObjectType)))
                    {
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        sCursor.c.Save();
                        SqlParser p4 = (this);
                        var f1_ = sCursor.c.CreateFragment();
                        // The cursor name is the first required sub-rule. Its failure rolls back
                        // and abandons the whole declaration.
                        n_1 = p4.Name(f1_);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(n_1))
                        {
                            sCursor.c.Rollback();
                            goto MipAlt0;
                        }
                        else
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            extra_1 = n_1;
                        }
                        sCursor.c.Save();
                        SqlParser p3 = (this);
                        var f2_ = sCursor.c.CreateFragment();
                        // CursorProperties must succeed as well; it is called on a fragment that
                        // starts after the committed name.
                        cursor_properties_2 = p3.CursorProperties(f2_);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCursorProperties>(cursor_properties_2))
                        {
                            sCursor.c.Rollback();
                            goto MipAlt0;
                        }
                        else
                        {
                            sCursor.c.Sync();
                            sCursor.c.Commit();
                            extra_2 = cursor_properties_2;
                        }
                        // The FOR keyword must directly follow the committed properties. A missing
                        // token or end of input both lead to the reset at MipAlt0.
                        if (sCursor.c.MoveNext())
                        {
                            //MIP LL(k) initial set
                            if (sCursor.c.Value == null ? Tokens._FOR == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, (this), default(RObjectType)))
                            {
                                MλMatched(sCursor.c.Value);
                                T_3 = sCursor.c.Value;
                                sCursor.c.Save();
                                SqlParser p2 = (this);
                                var f3_ = sCursor.c.CreateFragment();
                                // The target of FOR is parsed by CursorSetQueryOrName, which tries
                                // its own alternatives; a failure of all of them fails the
                                // declaration.
                                cursor_expr_4 = p2.CursorSetQueryOrName(f3_);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCursorSetQueryOrName>(cursor_expr_4))
                                {
                                    sCursor.c.Rollback();
                                    goto MipAlt0;
                                }
                                else
                                {
                                    sCursor.c.Sync();
                                    sCursor.c.Commit();
                                    extra_4 = cursor_expr_4;
                                }
                                sCursor.c.Save();
                                // Only the updatability clause is optional, and bit 1 guards its
                                // skip path at MipSeq0.
                                branch_0 &= ~(uint)1;
                                //Save getters and setters for extra cursor alloc
                                result_5 = extra_5;
                                sCursor.c.Save();
                                SqlParser p1 = (this);
                                var f4_ = sCursor.c.CreateFragment();
                                // On failure the clause is skipped via MipSeq0 and extra_5 goes
                                // back to null; on success the declaration is built with it.
                                updability_sentence_5 = p1.UpdatabilityClause(f4_);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUpdatabilityClause>(updability_sentence_5))
                                {
                                    sCursor.c.Rollback();
                                    goto MipSeq0;
                                }
                                else
                                {
                                    sCursor.c.Sync();
                                    sCursor.c.Commit();
                                    extra_5 = updability_sentence_5;
                                    goto MipAction0;
                                }
                            }
                            else { MλFailed(sCursor.c.Value); }
                        }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        // Skip path for the updatability clause: the first arrival sets bit 1, calls Restore and
        // builds the node with extra_5 as it was before the attempt.
        MipSeq0:
            if ((branch_0 & 1) == 0)
            {
                branch_0 |= 1;
                sCursor.c.Restore();
                extra_5 = result_5;
                goto MipAction0;
            }
            else
            {
                sCursor.c.Rollback();
            }
        MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            // T_0 and T_3 are the DECLARE and FOR tokens; the extra_* values are the committed
            // sub-rule results.
            return CreateCursorDeclare(T_0, extra_1, extra_2, T_3,
                extra_4,
                extra_5);
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Tries three alternatives in order: QueryExpressionBody, Name, WithClause. The first that
        /// succeeds is committed and returned, and a later one is only tried after the earlier one
        /// fails. Moving an alternative earlier changes which node wins whenever more than one
        /// could match.
        /// </summary>
        protected virtual SqlCursorSetQueryOrName CursorSetQueryOrName(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_0 = 0;
            ISqlSetQuery cursor_expr_1 = null;
            ISqlSetQuery extra_1 = null;
            // Each alternative allocates its own cursor from the original fragment s, so every
            // attempt starts at the same position.
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                //MIP LL-SQL column adquisition
                sCursor.c.Save();
                SqlParser p0 = (this);
                var f0_ = sCursor.c.CreateFragment();
                // First alternative: QueryExpressionBody. Success returns at MipAction0.
                cursor_expr_1 = p0.QueryExpressionBody(f0_);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlSetQuery>(cursor_expr_1))
                {
                    sCursor.c.Rollback();
                }
                else
                {
                    sCursor.c.Sync();
                    sCursor.c.Commit();
                    extra_1 = cursor_expr_1;
                    goto MipAction0;
                }
            }
            // After a failed first alternative the cursor is reset to its root index and the Name
            // alternative is tried.
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipAlt0;
        MipAction0:
            sCursor.c.SyncParent();
            return CreateCursorSetQueryOrName(extra_1);
        MipAlt0:
            SqlName n_2 = null;
            SqlName extra_2 = null;
            // Second alternative, on a new cursor from s. index_0 is overwritten with this
            // cursor's root index before the attempt.
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                //MIP LL-SQL column adquisition
                sCursor.c.Save();
                SqlParser p1 = (this);
                var f1_ = sCursor.c.CreateFragment();
                // A committed Name goes to MipAction1; a failure resets and moves on to
                // WithClause.
                n_2 = p1.Name(f1_);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(n_2))
                {
                    sCursor.c.Rollback();
                }
                else
                {
                    sCursor.c.Sync();
                    sCursor.c.Commit();
                    extra_2 = n_2;
                    goto MipAction1;
                }
            }
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipAlt1;
        MipAction1:
            sCursor.c.SyncParent();
            return CreateCursorSetQueryOrName(extra_2);
        MipAlt1:
            ISqlSetQuery cursor_expr_3 = null;
            ISqlSetQuery extra_3 = null;
            // Last alternative: WithClause. Its failure is the only path to MipFail0 and the
            // default result.
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                //MIP LL-SQL column adquisition
                sCursor.c.Save();
                SqlParser p2 = (this);
                var f2_ = sCursor.c.CreateFragment();
                cursor_expr_3 = p2.WithClause(f2_);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlSetQuery>(cursor_expr_3))
                {
                    sCursor.c.Rollback();
                }
                else
                {
                    sCursor.c.Sync();
                    sCursor.c.Commit();
                    extra_3 = cursor_expr_3;
                    goto MipAction2;
                }
            }
            // All three alternatives failed: the reset leaves the position unchanged and default
            // tells the caller nothing matched.
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction2:
            sCursor.c.SyncParent();
            return CreateCursorSetQueryOrName(extra_3);
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Parses FOR followed by an optional READ ONLY and an optional update-of-column-name part,
        /// and needs at least one of them. For example, FOR READ ONLY gives
        /// CreateUpdatabilityClause(FOR, readOnly, null), while FOR with neither part fails.
        /// </summary>
        protected virtual SqlUpdatabilityClause UpdatabilityClause(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 2 of branch_0 guards the READ ONLY skip path at MipAlt1, and bit 1 guards the
            // column-name skip path at MipSeq2. index_1 records where the slice after FOR begins.
            uint branch_0 = 0; int index_0 = 0;
            int index_1 = 0;
            Token T_0 = null;
            SqlReadOnly read_only_clause_2 = null;
            SqlReadOnly extra_2 = null;
            // Filled by CreateSlice at MipAction1, starting at index_1 and ending at the cursor's
            // position there.
            Slice<Token> updatability_clause_3 = default(Slice<Token>);
            SqlUpdateOfColumnName column_name_4 = null;
            SqlUpdateOfColumnName extra_4 = null;
            SqlUpdateOfColumnName result_4 = extra_4;
            SqlReadOnly result_2 = extra_2;
            if (!s.MλAlloc(out sCursor))
            {
                goto MipSeq2;
            }
            index_0 = sCursor.c.RootIndex;
            // End of input and a token other than FOR both lead to MipAlt2, which resets and
            // fails; only the mismatch calls MλFailed.
            if (!sCursor.c.MoveNext())
            {
                goto MipAlt2;
            }
            //MIP LL(k) initial set
            if (!(sCursor.c.Value == null ? Tokens._FOR == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._FOR, (this), default(RObjectType))))
            {
                MλFailed(sCursor.c.Value);
                goto MipAlt2;
            }
            MλMatched(sCursor.c.Value);
            T_0 = sCursor.c.Value;
            sCursor.c.Save();
            // Arms the READ ONLY skip path before ReadOnly is called. result_2 snapshots extra_2
            // for that path.
            branch_0 &= ~(uint)2;
            result_2 = extra_2;
            sCursor.c.Save();
            SqlParser p2 = (this);
            var f0_ = sCursor.c.CreateFragment();
            // A failed ReadOnly goes to MipAlt1, which skips it and retries from MipSeq1 with only
            // the column-name part.
            read_only_clause_2 = p2.ReadOnly(f0_);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlReadOnly>(read_only_clause_2))
            {
                sCursor.c.Rollback();
                goto MipAlt1;
            }
            else
            {
                sCursor.c.Sync();
                sCursor.c.Commit();
                extra_2 = read_only_clause_2;
            }
        MipSeq1:
            index_1 = sCursor.c.RootIndex + 1;
            sCursor.c.Save();
            branch_0 &= ~(uint)1;
            result_4 = extra_4;
            sCursor.c.Save();
            SqlParser p0 = (this);
            var f1_ = sCursor.c.CreateFragment();
            // A failed UpdateOfColumnName goes to MipSeq2, which skips it once and jumps back to
            // MipAction1 with extra_4 null.
            column_name_4 = p0.UpdateOfColumnName(f1_);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlUpdateOfColumnName>(column_name_4))
            {
                sCursor.c.Rollback();
                goto MipSeq2;
            }
            else
            {
                sCursor.c.Sync();
                sCursor.c.Commit();
                extra_4 = column_name_4;
            }
        MipAction1:
            sCursor.c.CreateSlice(index_1, out updatability_clause_3);
            // Requires at least one of the two optional parts. If both are null, control falls
            // into MipSeq2 and MipAlt1, whose bits are already set, so both roll back and the rule
            // fails at MipAlt2.
            if ((extra_2) != null || (extra_4) != null)
            {
                goto MipAction0;
            }
        // First arrival after a failed column-name part: it sets bit 1, calls Restore, restores
        // extra_4 and re-enters MipAction1 to run the at-least-one check.
        MipSeq2:
            if ((branch_0 & 1) == 0)
            {
                branch_0 |= 1;
                sCursor.c.Restore();
                extra_4 = result_4;
                goto MipAction1;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // First arrival after a failed ReadOnly: it sets bit 2, calls Restore, nulls extra_2 and
        // tries the column-name part alone from MipSeq1.
        MipAlt1:
            if ((branch_0 & 2) == 0)
            {
                branch_0 |= 2;
                sCursor.c.Restore();
                extra_2 = result_2;
                goto MipSeq1;
            }
            else
            {
                sCursor.c.Rollback();
            }
        // Reached when FOR is missing or neither optional part matched; resets to the entry index
        // before default is returned.
        MipAlt2:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            // T_0 is the FOR token. Either of the other two arguments may be null, but not both,
            // because of the check at MipAction1.
            return CreateUpdatabilityClause(T_0, extra_2,
                extra_4
            );
        MipFail0:
            return default/*ReturnFail*/;
        }
        /// <summary>
        /// Matches READ then ONLY, with no save between them, so a READ not followed by ONLY resets
        /// to index_0 and returns default.
        /// </summary>
        protected virtual SqlReadOnly ReadOnly(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> sCursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int index_0 = 0;
            Token T_0 = null;
            Token T_1 = null;
            if (s.MλAlloc(out sCursor))
            {
                index_0 = sCursor.c.RootIndex;
                if (sCursor.c.MoveNext())
                {
                    //MIP LL(k) initial set
                    if (sCursor.c.Value == null ? Tokens._READ == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._READ, (this), default(RObjectType)))
                    {
                        MλMatched(sCursor.c.Value);
                        T_0 = sCursor.c.Value;
                        // The second keyword must be the very next token; end of input here fails
                        // without a call to MλFailed.
                        if (sCursor.c.MoveNext())
                        {
                            //MIP LL(k) initial set
                            if (sCursor.c.Value == null ? Tokens._ONLY == null : sCursor.c.Value.MλMatch<RObjectType>(Tokens._ONLY, (this), default(RObjectType)))
                            {
                                MλMatched(sCursor.c.Value);
                                T_1 = sCursor.c.Value;
                                goto MipAction0;
                            }
                            else { MλFailed(sCursor.c.Value); }
                        }
                    }
                    else { MλFailed(sCursor.c.Value); }
                }
                goto MipAlt0;
            }
        MipSeq0:
            MipAlt0:
            sCursor.c.Reset(index_0/*IndexRestore*/);
            goto MipFail0;
        MipAction0:
            sCursor.c.SyncParent();
            // Both tokens are kept in T_0 and T_1 and passed to the factory.
            return CreateReadOnly(T_0, T_1
            );
        MipFail0:
            return default/*ReturnFail*/;
        }
    }
}
