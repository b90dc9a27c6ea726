using System.Collections;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.AST;
using Miberia.Transact.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using System.Collections.Immutable;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
#pragma warning disable 219, 1591, 436
namespace Miberia.Transact.Parser
{
    public partial class TSqlParser
    {
        protected virtual Miberia.Transact.Sql.Ast.TSqlWithTableHintLimitedClause WithTableHintLimitedClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint e = 0u;
            int l = 0;
            Zenletia.Parsers.Coco.Token n = null;
            Zenletia.Parsers.Coco.Token p = null;
            Miberia.Transact.Sql.Ast.TSqlTableHintLimited r = null;
            IList<Miberia.Transact.Sql.Ast.TSqlTableHintLimited> t = null;
            Zenletia.Parsers.Coco.Token v = null;
            int ag = 0;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if ((object)c.c.Value == null ? true : (c.c.Value.MλMatch(Tokens._WITH, this, default(RObjectType)) == false))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        n = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if ((object)c.c.Value == null ? true : (c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)) == false))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                p = c.c.Value;
                                e &= 4294967294u;
                                ag = t == null ? 0 : t.Count;
                                for (; ; )
                                {
                                    c.c.Save();
                                    r = this.TableHintLimited(c.c.CreateFragment());
                                    if (r.MλIsFail())
                                    {
                                        c.c.Rollback();
                                        break;
                                    }
                                    c.c.Sync();
                                    c.c.Commit();
                                    MatcherOps.AddBinding(ref t, r);
                                    e |= 1u;
                                    ag = t == null ? 0 : t.Count;
                                }
                                if ((e & 1u) != 0u)
                                {
                                    MatcherOps.SetLength(t, ag);
                                    if (c.c.MoveNext())
                                    {
                                        if ((object)c.c.Value == null ? true : (c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)) == false))
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            v = c.c.Value;
                                            goto L0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(l);
            goto L1;
        L0:
            {
                c.c.SyncParent();
                return CreateWithTableHintLimitedClause(n, p, t, v);
            }
        L1:;
            return null;
        }

        protected override Miberia.AnsiSql.AST.SqlUpdateTarget UpdateTarget(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint e = 0u;
            int l = 0;
            Miberia.AnsiSql.AST.SqlTableValuedFunctionCall n = null;
            Miberia.AnsiSql.AST.SqlTableValuedFunctionCall p = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName r = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName t = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName v = t;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                n = this.TableValuedFunctionCall(ref f);
                if (n.MλIsFail())
                {
                    c.c.Rollback();
                    goto L0;
                }
                c.c.Sync();
                c.c.Commit();
                p = n;
                c.c.Save();
                e &= 4294967294u;
                v = t;
                c.c.Save();
                f = c.c.CreateFragment();
                r = this.AsCorrelationName(ref f);
                if (r.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = r;
                    goto L1;
                }
            }
            if ((e & 1u) == 0u)
            {
                e |= 1u;
                c.c.Restore();
                t = v;
                goto L1;
            }
            c.c.Rollback();
        L0:
            c.c.Reset(l);
            goto L2;
        L1:
            {
                c.c.SyncParent();
                return CreateUpdateTableValuedFunctionCall(p, t);
            }
        L2:;
            Miberia.AnsiSql.AST.SqlName al = null;
            Miberia.AnsiSql.AST.SqlName @as = null;
            Miberia.Transact.Sql.Ast.TSqlWithTableHintLimitedClause bc = null;
            Miberia.Transact.Sql.Ast.TSqlWithTableHintLimitedClause bt = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName by = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName ch = null;
            Miberia.AnsiSql.AST.SqlAsCorrelationName ci = ch;
            Miberia.Transact.Sql.Ast.TSqlWithTableHintLimitedClause cl = bt;
            if (!s.MλAlloc(ref c))
            {
                goto L4;
            }
            l = c.c.RootIndex;
            c.c.Save();
            al = this.AtNameOrName(c.c.CreateFragment());
            if (al.MλIsFail())
            {
                c.c.Rollback();
                goto L6;
            }
            c.c.Sync();
            c.c.Commit();
            @as = al;
            c.c.Save();
            e &= 4294967291u;
            cl = bt;
            c.c.Save();
            bc = this.WithTableHintLimitedClause(c.c.CreateFragment());
            if (bc.MλIsFail())
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            bt = bc;
        L3:
            c.c.Save();
            e &= 4294967293u;
            ci = ch;
            c.c.Save();
            f = c.c.CreateFragment();
            by = this.AsCorrelationName(ref f);
            if (by.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ch = by;
                goto L7;
            }
        L4:
            if ((e & 2u) == 0u)
            {
                e |= 2u;
                c.c.Restore();
                ch = ci;
                goto L7;
            }
            c.c.Rollback();
        L5:
            if ((e & 4u) == 0u)
            {
                e |= 4u;
                c.c.Restore();
                bt = cl;
                goto L3;
            }
            c.c.Rollback();
        L6:
            c.c.Reset(l);
            goto L8;
        L7:
            {
                c.c.SyncParent();
                return CreateUpdateTargetName(@as, bt, ch);
            }
        L8:;
            return null;
        }

        protected override Miberia.AnsiSql.AST.ISqlDml UpdateStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint e = 0u;
            int l = 0;
            Miberia.AnsiSql.AST.SqlUpdateStart n = null;
            Miberia.AnsiSql.AST.SqlUpdateStart p = null;
            Miberia.Transact.Sql.Ast.TSqlTopClause r = null;
            Miberia.Transact.Sql.Ast.TSqlTopClause t = null;
            Miberia.AnsiSql.AST.SqlUpdateTarget v = null;
            Miberia.AnsiSql.AST.SqlUpdateTarget ag = null;
            Miberia.AnsiSql.AST.SqlUpdateSetClause al = null;
            Miberia.AnsiSql.AST.SqlUpdateSetClause @as = null;
            Miberia.AnsiSql.AST.SqlUpdateOption bc = null;
            IList<Miberia.AnsiSql.AST.SqlUpdateOption> bt = null;
            int by = 0;
            Miberia.Transact.Sql.Ast.TSqlTopClause ch = t;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            l = c.c.RootIndex;
            c.c.Save();
            f = c.c.CreateFragment();
            n = this.UpdateStart(ref f);
            if (n.MλIsFail())
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            p = n;
            c.c.Save();
            e &= 4294967294u;
            ch = t;
            c.c.Save();
            r = this.TopClause(c.c.CreateFragment());
            if (r.MλIsFail())
            {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
        L0:
            c.c.Save();
            v = this.UpdateTarget(c.c.CreateFragment());
            if (v.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ag = v;
                c.c.Save();
                f = c.c.CreateFragment();
                al = this.UpdateSetClause(ref f);
                if (al.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @as = al;
                    by = bt == null ? 0 : bt.Count;
                    for (; ; )
                    {
                        c.c.Save();
                        f = c.c.CreateFragment();
                        bc = this.UpdateOption(ref f);
                        if (bc.MλIsFail())
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        MatcherOps.AddBinding(ref bt, bc);
                        by = bt == null ? 0 : bt.Count;
                    }
                    MatcherOps.SetLength(bt, by);
                    goto L3;
                }
            }
        L1:
            if ((e & 1u) == 0u)
            {
                e |= 1u;
                c.c.Restore();
                t = ch;
                goto L0;
            }
            c.c.Rollback();
        L2:
            c.c.Reset(l);
            goto L4;
        L3:
            {
                c.c.SyncParent();
                return CreateUpdateStatement(p, t, ag, @as, bt);
            }
        L4:;
            return null;
        }

        protected override Miberia.AnsiSql.AST.SqlUpdateOption UpdateOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int e = 0;
            Miberia.AnsiSql.AST.SqlUpdateOption l = null;
            Miberia.AnsiSql.AST.SqlUpdateOption n = null;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                l = this.UpdateFromClause(ref f);
                if (l.MλIsFail())
                {
                    c.c.Rollback();
                }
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
        L0:
            {
                c.c.SyncParent();
                return n;
            }
        L1:;
            Miberia.AnsiSql.AST.SqlUpdateOption r = null;
            Miberia.AnsiSql.AST.SqlUpdateOption t = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                r = this.UpdateOptionsClauseOption(c.c.CreateFragment());
                if (r.MλIsFail())
                {
                    c.c.Rollback();
                }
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
        L2:
            {
                c.c.SyncParent();
                return t;
            }
        L3:;
            Miberia.AnsiSql.AST.SqlUpdateOption v = null;
            Miberia.AnsiSql.AST.SqlUpdateOption ag = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                v = this.UpdateOutputClauseOption(c.c.CreateFragment());
                if (v.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ag = v;
                    goto L4;
                }
            }
            c.c.Reset(e);
            goto L5;
        L4:
            {
                c.c.SyncParent();
                return ag;
            }
        L5:;
            return base.UpdateOption(in s);
        }

        protected virtual Miberia.AnsiSql.AST.SqlUpdateOption UpdateOutputClauseOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int e = 0;
            Miberia.AnsiSql.AST.SqlOutputClause l = null;
            Miberia.AnsiSql.AST.SqlOutputClause n = null;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                l = this.OutputClause(ref f);
                if (l.MλIsFail())
                {
                    c.c.Rollback();
                }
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
        L0:
            {
                c.c.SyncParent();
                return CreateUpdateOutputClauseOption(n);
            }
        L1:;
            return null;
        }

        protected virtual Miberia.AnsiSql.AST.SqlUpdateOption UpdateOptionsClauseOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int e = 0;
            Miberia.Transact.Sql.Ast.TSqlOptionClause l = null;
            Miberia.Transact.Sql.Ast.TSqlOptionClause n = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                l = this.OptionClause(c.c.CreateFragment());
                if (l.MλIsFail())
                {
                    c.c.Rollback();
                }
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
        L0:
            {
                c.c.SyncParent();
                return CreateUpdateOptionsClauseOption(n);
            }
        L1:;
            return null;
        }

        protected override Miberia.AnsiSql.AST.SqlUpdateSetElement UpdateSetElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int e = 0;
            Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement l = null;
            Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement n = null;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                l = this.UpdateSetArgumentElement(c.c.CreateFragment());
                if (l.MλIsFail())
                {
                    c.c.Rollback();
                }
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
        L0:
            {
                c.c.SyncParent();
                return n;
            }
        L1:;
            return base.UpdateSetElement(in s);
        }

        protected virtual Miberia.Transact.Sql.Ast.TSqlUpdateSetArgumentElement UpdateSetArgumentElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int e = 0;
            Miberia.AnsiSql.AST.SqlName l = null;
            Miberia.AnsiSql.AST.SqlName n = null;
            Miberia.AnsiSql.AST.SqlArgumentList p = null;
            Miberia.AnsiSql.AST.SqlArgumentList r = null;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                l = this.Name(ref f);
                if (l.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = l;
                    c.c.Save();
                    f = c.c.CreateFragment();
                    p = this.ArgumentList(ref f);
                    if (p.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r = p;
                        goto L0;
                    }
                }
            }
            c.c.Reset(e);
            goto L1;
        L0:
            {
                c.c.SyncParent();
                return CreateUpdateSetArgumentElement(n, r);
            }
        L1:;
            return null;
        }

        protected override Miberia.AnsiSql.AST.SqlUpdateSetExprElement UpdateSetExprElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint e = 0u;
            int l = 0;
            Miberia.AnsiSql.AST.SqlName n = null;
            Miberia.AnsiSql.AST.SqlName p = null;
            Zenletia.Parsers.Coco.Token r = null;
            Zenletia.Parsers.Coco.Token t = null;
            Miberia.AnsiSql.AST.SqlExpr v = null;
            Miberia.AnsiSql.AST.SqlExpr ag = null;
            Fragment<Zenletia.Parsers.Coco.Token> f;
            #region initialize labeled tuple
            var _label2 = (operatorV: t, updateSetName: p);
            #endregion
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            l = c.c.RootIndex;
            c.c.Save();
            e &= 4294967294u;
            c.c.Save();
            n = this.AtNameOrName(c.c.CreateFragment());
            if (n.MλIsFail())
            {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            p = n;
            c.c.Save();
            r = this.SetLocalVariableOperator(c.c.CreateFragment());
            if (r.MλIsFail())
            {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
        L0:
            c.c.Save();
            f = c.c.CreateFragment();
            v = this.Expression(ref f);
            if (v.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ag = v;
                goto L2;
            }
        L1:
            if ((e & 1u) == 0u)
            {
                e |= 1u;
                c.c.Restore();
                t = _label2.operatorV;
                p = _label2.updateSetName;
                goto L0;
            }
            c.c.Rollback();
            c.c.Reset(l);
            goto L3;
        L2:
            {
                c.c.SyncParent();
                return CreateUpdateSetExprElement(p, t, ag);
            }
        L3:;
            return null;
        }
    }
}
