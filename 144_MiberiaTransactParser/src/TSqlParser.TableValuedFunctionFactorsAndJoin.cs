/*
 * Adds T-SQL parsing rules for an OPENXML-style WITH table name, table-valued function options,
 * OPENQUERY calls, variable table factors, variable assignment in select lists, table contents
 * sources and joins. Every rule uses the same cursor routine: allocate a cursor over the incoming
 * fragment and remember its root index. Each sub-rule call is wrapped in Save and then either
 * Rollback on failure or Sync plus Commit on success, and a rule that succeeds calls SyncParent
 * before it builds its node. Alternatives are tried in order and the first success wins; a failed
 * alternative rewinds with Reset before the next one starts. Rules that find no match return
 * default, except SelectSublist and JoinNode, which fall back to the base SqlParser rule.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {
        /// <summary>
        /// All three alternatives start with WITH and a Name. The first two only look ahead: if the
        /// token after the name is an opening parenthesis, or is AS followed by an opening
        /// parenthesis, the method returns default right after SyncParent. Only the third
        /// alternative, WITH and a name followed by anything else, builds a clause. For example,
        /// WITH t ( is stopped by the first branch, while WITH t alone reaches
        /// CreateOpenXmlWithTableNameClause.
        /// </summary>
        protected virtual TSqlOpenXmlWithTableNameClause OpenXmlWithTableNameClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(SqlName);
            var n = default(Token);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(_WITH, this, default(Matcher.RObjectType)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        c.c.Save();
                        var r = c.c.CreateFragment();
                        l = this.Name(in r);
                        if(l.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // Fetches the token at relative offset 1 after the name. If there is
                            // none, this alternative falls through to the Reset below.
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref n))
                                if (!n.MλMatch(_LPAR, this, default(Matcher.RObjectType)))
                                    this.MλFailed(n);
                                else
                                {
                                    this.MλMatched(n);
                                    goto L0;
                                }
                        }
                    }
                }
            }
            // Every failure path of the first alternative ends here, so the second alternative
            // starts again from the same root index.
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            // A match declines the construct: the cursor is synced, but no clause is returned.
            return default;
            L1: ;
            var t = default(SqlName);
            var v = default(Token);
            var ag = default(Token);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(_WITH, this, default(Matcher.RObjectType)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        c.c.Save();
                        var r = c.c.CreateFragment();
                        t = this.Name(in r);
                        if(t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // Offset 1 must be AS and offset 2 an opening parenthesis. Only then
                            // is this form declined.
                            if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref v))
                                if (!v.MλMatch(_AS, this, default(Matcher.RObjectType)))
                                    this.MλFailed(v);
                                else
                                {
                                    this.MλMatched(v);
                                    if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 2, ref ag))
                                        if (!ag.MλMatch(_LPAR, this, default(Matcher.RObjectType)))
                                            this.MλFailed(ag);
                                        else
                                        {
                                            this.MλMatched(ag);
                                            goto L2;
                                        }
                                }
                        }
                    }
                }
            }
            c.c.Reset(e);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return default;
            L3: ;
            var al = default(Token);
            var @as = default(SqlName);
            var bc = default(SqlName);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(_WITH, this, default(Matcher.RObjectType)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        // Only this alternative keeps the WITH token, because only this one builds
                        // a node.
                        al = c.c.Value;
                        c.c.Save();
                        var r = c.c.CreateFragment();
                        @as = this.Name(in r);
                        if(@as.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            bc = @as;
                            goto L4;
                        }
                    }
                }
            }
            c.c.Reset(e);
            goto L5;
            L4: ;
            c.c.SyncParent();

            return CreateOpenXmlWithTableNameClause(al, bc);
            // Reached only when no alternative matched WITH followed by a name.
            L5: ;
            return default;
        }
        /// <summary>
        /// Parses zero or more table-valued function call options, appending each to options until
        /// the first attempt fails. It returns true even when nothing matched, and in that case
        /// options stays at its default. It returns false only when MλAlloc cannot allocate the
        /// cursor.
        /// </summary>
        protected virtual bool SeqTableValuedFunctionCallFactorOption(in Fragment<Token> s, out IList<ISqlTableFactorOption> options)
        {
            options = default;
            var c = default(CursorForFragment<Token>);
                var e = default(int);
                var l = default(ISqlTableFactorOption);
                var n = default(int);
                if (s.MλAlloc(ref c))
                {
                    e = c.c.RootIndex;
                    // options starts at default, so n starts at 0.
                    n = options == null ? 0 : options.Count;
                    while (true)
                    {
                        c.c.Save();
                        var p = c.c.CreateFragment();
                        // The option rule receives the list built so far, so each new option is
                        // parsed with the earlier ones in view.
                        l = this.TableValuedFunctionCallFactorOption(in p, options);
                        if(l.MλIsFail())
                        {
                            c.c.Rollback();
                            // The failed attempt was rolled back, so its tokens stay unconsumed
                            // for whatever follows the sequence.
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlTableFactorOption, ISqlTableFactorOption>(ref options, l);
                        // n is recounted after each append, so it always holds the count as of the
                        // last successful option.
                        n = options == null ? 0 : options.Count;
                    }
                    // SetLength receives that last recorded count. With no matches this is options
                    // at its default and n at 0.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(options, n);
                }
                else
                {
                    c.c.Reset(e);
                    goto L0;
                }
                c.c.SyncParent();
                return true;
            L0: ;
            return false;
        }
        /// <summary>
        /// Tries two alternatives in order: the T-SQL WITH hint clause first, then the generic
        /// table factor option.
        /// </summary>
        protected virtual ISqlTableFactorOption TableValuedFunctionCallFactorOption(in Fragment<Token> s, IList<ISqlTableFactorOption> options)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(TSqlWithTableHintClause);
            var n = default(TSqlWithTableHintClause);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var p = c.c.CreateFragment();
                // Because this alternative is tried first, input that fits both rules becomes a
                // TSqlWithTableHintClause.
                l = this.TableValuedFunctionCallWithClause(in p);
                if(l.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    goto L0;
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return n;
            L1: ;
            var r = default(ISqlTableFactorOption);
            var t = default(ISqlTableFactorOption);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var p = c.c.CreateFragment();
                // The options parsed so far are passed through unchanged to the generic rule.
                r = this.TableFactorOption(in p, options);
                if(r.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = r;
                    goto L2;
                }
            }
            c.c.Reset(e);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return t;
            L3: ;
            return default;
        }
        /// <summary>
        /// Recognises an OPENQUERY token, an argument list and a sequence of table factor options.
        /// All three must succeed in this order, or the cursor is reset and default is returned.
        /// </summary>
        protected virtual SqlTableValuedFunctionCall InsertTableValuedFunctionCall(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(Token);
            var n = default(SqlArgumentList);
            var p = default(SqlArgumentList);
            var r = default(IList<ISqlTableFactorOption>);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!c.c.Value.MλMatch(Tokens._OPENQUERY, this, default(Matcher.RObjectType)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        // The OPENQUERY token is kept and becomes the first input to
                        // CreateTableValuedFunctionCall.
                        l = c.c.Value;
                        c.c.Save();
                        var v = c.c.CreateFragment();
                        n = this.ArgumentList(in v);
                        if(n.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            p = n;
                            c.c.Save();
                            v = c.c.CreateFragment();
                            // The option sequence must not report failure. Whatever list it puts
                            // in r becomes the call's options.
                            if (!this.SeqTableFactorOption(in v, out r).MλIsFail())
                            {
                                c.c.Sync();
                                c.c.Commit();
                                goto L0;
                            }
                            c.c.Rollback();
                        }
                    }
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return CreateTableValuedFunctionCall(l, p, r);
            L1: ;
            return default;
        }

        /// <summary>
        /// Parses an @-name, an optional argument list and a table factor option sequence. It
        /// backtracks once: it first tries with the argument list, then again without it from just
        /// after the name. Here l holds the root index, and e is a flag word.
        /// </summary>
        protected virtual TSqlVariableFactor VariableFactor(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            // Bit 0 of e records that the retry without an argument list has already begun.
            var e = 0U;
            var l = default(int);
            var n = default(SqlName);
            var p = default(SqlName);
            var r = default(SqlArgumentList);
            var t = default(SqlArgumentList);
            var v = default(IList<ISqlTableFactorOption>);
            // ag keeps the empty argument list, so t can be cleared before the retry.
            var ag = t;
            if (!s.MλAlloc(ref c))
                goto L4;
            l = c.c.RootIndex;
            c.c.Save();
            var as1 = c.c.CreateFragment();
            n = this.AtName(in as1);
            if(n.MλIsFail())
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            p = n;
        
            // This save marks the point just after the name. Restore returns here for the retry.
            c.c.Save();
            e &= 0xFFFFFFFE;
            ag = t;
            c.c.Save();
            as1 = c.c.CreateFragment();
            r = this.ArgumentList(in as1);
            if(r.MλIsFail())
            {
                c.c.Rollback();
                // A missing argument list is not fatal: control goes to L1, which starts the retry
                // without one.
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
        
            // Both attempts meet here to parse the options.
            L0: ;
            c.c.Save();
            as1 = c.c.CreateFragment();
            if (!this.SeqTableFactorOption(in as1, out v).MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                goto L3;
            }
            c.c.Rollback();
            L1: ;
            // Example: for @t followed by something other than an argument list, ArgumentList
            // fails while bit 0 is clear. Bit 0 is set, the cursor returns to just after @t, t is
            // reset to its default, and options are parsed again. A second failure finds bit 0 set
            // and gives up.
            if ((e & 1) == 0)
            {
                e |= 1;
                c.c.Restore();
                t = ag;
                goto L0;
            }
            // Both attempts have failed. This drops the save taken after the name, and the cursor
            // is then reset to the root index.
            c.c.Rollback();
            L2: ;
            c.c.Reset(l);
            goto L4;
            L3: ;
            c.c.SyncParent();
            // t is still at its default when only the retry without arguments succeeded.
            return CreateVariableFactor(p, t, v);
            L4: ;
            return default;
        }

        /// <summary>
        /// Tries a T-SQL local-variable assignment first. If it fails, the cursor is reset and the
        /// base select-sublist rule runs on the original fragment.
        /// </summary>
        protected override SqlExpr SelectSublist(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(TSqlLocalVariableAssignExpression);
            var n = default(TSqlLocalVariableAssignExpression);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var p = c.c.CreateFragment();
                l = this.SetLocalVariableAssignExpression(in p);
                if (l.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    goto L0;
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return n;
            L1: ;
            return base.SelectSublist(in s);
        }
        /// <summary>
        /// Tries a table element list, then an AS-subquery clause. Unlike the other overrides it
        /// has no base fallback, so it returns default when neither matches.
        /// </summary>
        protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(SqlTableElementList);
            var n = default(SqlTableElementList);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var p = c.c.CreateFragment();
                l = this.TableElementList(in p);
                if(l.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    goto L0;
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();

            return n;
            L1: ;
            var r = default(SqlAsSubqueryClause);
            var t = default(SqlAsSubqueryClause);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var p = c.c.CreateFragment();
                // Reached only after the element-list attempt has reset the cursor to the root
                // index.
                r = this.AsSubqueryClause(in p);
                if(r.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = r;
                    goto L2;
                }
            }
            c.c.Reset(e);
            goto L3;
            L2: ;
            c.c.SyncParent();

            return t;
            L3: ;
            return default;
        }

        /// <summary>
        /// Requires three parts in order: an @-name expression, a token chosen by
        /// CompoundAssignmentOperatorSelector, and an expression. If any part fails, the cursor
        /// resets to the root index and default is returned.
        /// </summary>
        protected virtual TSqlLocalVariableAssignExpression SetLocalVariableAssignExpression(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(SqlExpr);
            var n = default(SqlExpr);
            var p = default(Token);
            var r = default(Token);
            var t = default(SqlExpr);
            var v = default(SqlExpr);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var ag = c.c.CreateFragment();
                l = this.AtNameExpr(in ag);
                if(l.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    c.c.Save();
                    ag = c.c.CreateFragment();
                    // The selector returns the operator token itself, which is passed unchanged to
                    // CreateLocalVariable.
                    p = CompoundAssignmentOperatorSelector(in ag);
                    if(p.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r = p;
                        c.c.Save();
                        ag = c.c.CreateFragment();
                        // The right-hand side uses the full Expression rule, so it may be any
                        // expression that rule accepts.
                        t = this.Expression(in ag);
                        if(t.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            v = t;
                            goto L0;
                        }
                    }
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return CreateLocalVariable(n, r, v);
            L1: ;
            return default;
        }
        /// <summary>
        /// CrossOuterApplyClause is tried first. The base join rule sees the input only after that
        /// attempt fails and the cursor has been reset.
        /// </summary>
        protected override SqlJoinElement JoinNode(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);
            var l = default(TSqlCrossOuterApplyClause);
            var n = default(TSqlCrossOuterApplyClause);
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                var r = c.c.CreateFragment();
                l = this.CrossOuterApplyClause(in r);
                if(l.MλIsFail())
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    goto L0;
                }
            }
            c.c.Reset(e);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return n;
            L1: ;
            // The original fragment s is handed to the base rule, so it starts from the same
            // tokens.
            return base.JoinNode(in s);
        }
    }
}
