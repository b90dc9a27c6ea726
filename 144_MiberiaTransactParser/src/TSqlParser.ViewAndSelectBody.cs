/*
 * Parses the T-SQL parts of CREATE VIEW statements and of SELECT bodies as part of TSqlParser,
 * layered over the ANSI SqlParser. Each rule takes a token fragment, allocates a cursor over it,
 * and records the root index so that a failed match can Reset to where it started and return null.
 * Each sub-rule runs on a fragment created right after Save. A match is kept with Sync and Commit,
 * and a failure is undone with Rollback. SyncParent hands the consumed tokens back to the caller
 * just before the node is built. Overrides try the T-SQL alternatives first and only then defer to
 * the base parser.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;

using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;

using AST = Miberia.Transact.Sql.Ast;

using Zenletia.Common.Tools;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {

        #region Views

        /// <summary>
        /// Matches WITH followed by one or more comma-separated view attributes, optionally wrapped
        /// in parentheses. It builds the clause from the WITH token, the '(' token, the attributes,
        /// the commas and the ')' token. For example, "WITH (SCHEMABINDING, ENCRYPTION)" yields t
        /// and al set with two attributes and one comma, while "WITH SCHEMABINDING" yields t and al
        /// both null.
        /// </summary>
        protected virtual AST.TSqlViewWithClause ViewWithClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Fragment<Token> d;
            // Bit 0 of e records that the "no closing parenthesis" choice has been taken, and bit
            // 1 the "no opening parenthesis" choice; a set bit means that optional token has no
            // alternative left to try.
            int e = ((0));
            int l = ((0));
            int n = ((0));
            Token r = null;
            Token t = null;
            IList<ITSqlViewAttribute> w = null;
            IList<Token> z = null;
            Slice<Token> aj = default(Slice<Token>);
            Token al = null;
            // am and an keep the values al and t had before each optional match, so backtracking
            // can put them back (both start as null).
            Token am = al;
            Token an = t;
            if (!s.MλAlloc(ref c))
                goto L2;
            // n is the start position that Reset returns to when the whole clause fails, undoing
            // the WITH token as well.
            n = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto L4;
            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this) ?? false)) {
                MλFailed(c.c.Value);
                goto L4;
            }
            MλMatched(c.c.Value);
            r = c.c.Value;
            // The position right after WITH is saved so that a failed attempt with '(' can restart
            // from here without it.
            c.c.Save();
            // With no token left, the opening parenthesis counts as absent and its bit is set, so
            // no retry happens for it.
            if (!c.c.MoveNext()) {
                e |= (((1 << 1)));
            }
            else {
                e &= (((~(1 << 1))));
                an = t;

                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    // A token other than '(' sends control to L3, which restores the position
                    // after WITH and parses the attribute list again with t left null.
                    goto L3;
                }
                MλMatched(c.c.Value);
                t = c.c.Value;
            }
        L0:
            c.c.Save();
            d = c.c.CreateFragment();
            // At least one attribute is required (minimum 1, maximum int.MaxValue); w receives the
            // ViewAttribute results and z the comma tokens between them.
            if ((Seq<ITSqlViewAttribute, TSqlParser>(this, ref d, (TSqlParser p, Fragment<Token> s2) => { return p.ViewAttribute(in s2); }, Miberia.AnsiSql.Parser.Tokens._COMMA, ref w, ref z, false, (1), (int.MaxValue)).MλIsFail())) {
                // An empty or invalid list is undone, and L3 then retries without '(' if that
                // choice has not been taken yet.
                goto L5;
            }
            c.c.Sync();
            c.c.Commit();
            // l is the index just past the attribute list, where the slice taken at L1 starts.
            l = c.c.RootIndex + 1;
            c.c.Save();
            if (!c.c.MoveNext()) {
                e |= ((1));
            }
            else {
                e &= ((~((1))));
                am = al;

                // If the next token is not ')', L2 restores the position so that token stays for
                // the caller, puts al back to null and rechecks the balance as if no ')' were
                // present.
                if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto L2;
                }
                MλMatched(c.c.Value);
                al = c.c.Value;
            }
        L1:
			c.c.CreateSlice((l), ref aj);
            // Both parentheses present or both absent is the only accepted shape. With "WITH
            // SCHEMABINDING)" the lone ')' is given back by L2 and the clause ends before it. With
            // "WITH (SCHEMABINDING AS", t is set and al null, so control falls through L2 into L3,
            // which retries without '('.
            if (t == null && al == null || t != null && al != null)
                goto L6;
        L2:
            if ((e & (((1)))) == ((0))) {
                c.c.Restore();
                e |= ((1));
                al = am;
                goto L1;
            }
            c.c.Rollback();
        L3:
            if ((e & (((1 << 1)))) == ((0))) {
                c.c.Restore();
                e |= ((1 << 1));
                t = an;
                goto L0;
            }
            c.c.Rollback();
        L4:
            c.c.Reset((n));
            goto L7;
        L5:
            c.c.Rollback();
            goto L3;
        L6:
            c.c.SyncParent();
            // The clause is built from the tokens kept in r, t, z and al and the attribute list w.
            return CreateViewWithClause(r, t, w, z, al);
        L7:
            return null;
        }

        /// <summary>
        /// Tries a keyword attribute through ViewAttributeItem and, if that fails, a distribution
        /// option; the first match is returned, and null means neither matched.
        /// </summary>
        protected virtual AST.ITSqlViewAttribute ViewAttribute(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int d = ((0));
            AST.TSqlViewAttributeItem f = null;
            AST.TSqlViewAttributeItem g = null;
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                f = ViewAttributeItem((c.c.CreateFragment()));
                if (f.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    g = f;
                    goto L0;
                }
            }
            // Reached when the first alternative fails or allocation fails; resetting to d puts
            // the cursor back before the second alternative reuses it.
            c.c.Reset((d));
            goto L1;
        L0:
            c.c.SyncParent();
            return g;
        L1:
            AST.TSqlTableOptionDistribution m = null;
            AST.TSqlTableOptionDistribution n = null;
            // The second alternative is tried on a fresh allocation over the same fragment s.
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                m = DistributionOption((c.c.CreateFragment()));
                if (m.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    n = m;
                    goto L2;
                }
            }
            c.c.Reset((d));
            goto L3;
        L2:
            c.c.SyncParent();
            return n;
        L3:
            return null;
        }

        /// <summary>
        /// Consumes one token that must be ENCRYPTION, SCHEMABINDING or VIEW_METADATA and wraps it
        /// with CreateViewAttributeItem; any other token resets the cursor to e and returns null.
        /// </summary>
        protected virtual AST.TSqlViewAttributeItem ViewAttributeItem(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint d = ((0));
            int e = ((0));
            Token f = null;
            if (!s.MλAlloc(ref c))
                goto L3;
            e = c.c.RootIndex;
            if ((!c.c.MoveNext()))
                goto L2;
            c.c.Save();
            // The low two bits of d record which of the remaining keywords have already been
            // tested, so each one is tried at most once from L1.
            d &= ((unchecked((uint)(~(1 << 1)))));
            d &= ((unchecked((uint)(~(1)))));
            if (!(c.c.Value?.MλMatch(Tokens._ENCRYPTION, this) ?? false)) {
                MλFailed(c.c.Value);
                goto L1;
            }
            MλMatched(c.c.Value);
        L0:
            f = c.c.Value;
            goto L4;
        L1:
            if ((d & 1) == ((0))) {
                d |= 1;
                if (c.c.Value?.MλMatch(Tokens._SCHEMABINDING, this) ?? false)
                {
                    MλMatched(c.c.Value);
                    goto L0;
                }
                MλFailed(c.c.Value);
            }
            if ((d & 1 << 1) == ((0))) {
                d |= 1 << 1;
                if (c.c.Value?.MλMatch(Tokens._VIEW_METADATA, this) ?? false)
                {
                    MλMatched(c.c.Value);
                    goto L0;
                }
                MλFailed(c.c.Value);
            }
            // All three keywords failed, so the saved position is dropped and the cursor goes back
            // to e.
            c.c.Rollback();
        L2:
            c.c.Reset((e));
            goto L5;
        L3:
            c.c.Restore();
            goto L1;
        L4:
            c.c.SyncParent();
            return CreateViewAttributeItem(f);
        L5:
            return null;
        }

        /// <summary>
        /// Tries a T-SQL materialized view first. If CreateMaterializedView fails, the cursor is
        /// reset and the base rule parses an ordinary CREATE VIEW from the same start with the same
        /// isNested flag.
        /// </summary>
        protected override SqlCreateView CreateView(in Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int d = ((0));
            SqlCreateMaterializedView f = null;
            SqlCreateMaterializedView g = null;
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                f = CreateMaterializedView((c.c.CreateFragment()), isNested);
                if (f.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    g = f;
                    goto L0;
                }
            }
            c.c.Reset((d));
            goto L1;
        L0:
            c.c.SyncParent();
            return g;
        L1:
            return base.CreateView(in s, isNested);
        }

        /// <summary>
        /// Matches, in this order, CREATE, the materialized view start, a name, zero or more view
        /// specifications, AS, the view query and zero or more view options, then passes the pieces
        /// to the base CreateMaterializedView. Failing any required piece resets to n and returns
        /// null. ad and aq are only assigned by AddBinding, so they stay null when no item matched.
        /// </summary>
        protected virtual SqlCreateMaterializedView CreateMaterializedView(in Fragment<Token> s, bool isNested)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int h = ((0));
            int l = ((0));
            int n = ((0));
            Token r = null;
            SqlViewStart t = null;
            SqlViewStart v = null;
            SqlName y = null;
            SqlName z = null;
            ISqlViewSpecification ac = null;
            IList<ISqlViewSpecification> ad = null;
            Token ag = null;
            SqlViewQuery aj = null;
            SqlViewQuery ak = null;
            ISqlViewOption an = null;
            IList<ISqlViewOption> aq = null;
            if (!s.MλAlloc(ref c))
                goto L1;
            n = c.c.RootIndex;
            if ((!c.c.MoveNext()))
                goto L1;
            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this) ?? false)) {
                MλFailed(c.c.Value);
                goto L1;
            }
            MλMatched(c.c.Value);
            r = c.c.Value;
            c.c.Save();
            // The CREATE token already matched is handed to the start rule along with a fresh
            // fragment.
            t = CreateMaterializedViewStart(r, (c.c.CreateFragment()));
            if (t.MλIsFail()) {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            v = t;
            c.c.Save();
            y = Name((c.c.CreateFragment()));
            if (y.MλIsFail()) {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            z = y;
            // h holds the list length after the last accepted specification, and SetLength trims
            // ad back to it once a failed attempt ends the loop.
            h = ad == null ? (((0))) : ad.Count;
            while (true)
            {
                c.c.Save();
                ac = ViewSpecification((c.c.CreateFragment()));
                if (ac.MλIsFail()) {
                    c.c.Rollback();
                    break; 
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlViewSpecification, ISqlViewSpecification>(ref ad, ac);
                h = ad == null ? (((0))) : ad.Count;
            } 
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(ad, h);
            if ((!c.c.MoveNext()))
                goto L1;
            // AS is required between the specifications and the query; its token is kept in ag for
            // the node.
            if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this) ?? false)) {
                MλFailed(c.c.Value);
                goto L1;
            }
            MλMatched(c.c.Value);
            ag = c.c.Value;
            c.c.Save();
            aj = ViewQuery((c.c.CreateFragment()));
            if (aj.MλIsFail()) {
                c.c.Rollback();
                goto L1;
            }
            c.c.Sync();
            c.c.Commit();
            ak = aj;
            l = aq == null ? (((0))) : aq.Count;
            while (true)
            {
                c.c.Save();
                // Options are parsed with the inverse of isNested: a nested view passes false and
                // a top-level view passes true.
                an = ViewOptions((c.c.CreateFragment()), !isNested);
                if (an.MλIsFail()) {
                    c.c.Rollback();
                    break; 
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlViewOption, ISqlViewOption>(ref aq, an);
                l = aq == null ? (((0))) : aq.Count;
            } 
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(aq, l);
            goto L0;
        L1:
            c.c.Reset((n));
            goto L2;
        L0:
            c.c.SyncParent();
            return base.CreateMaterializedView(v, z, ad, ag, ak, aq);
        L2:
            return null;
        }

        /// <summary>
        /// Parses a SELECT body as zero or more start options (a TOP clause among them), a required
        /// select list, then zero or more trailing options, and builds it with CreateSelectBody.
        /// Any failure in the required part resets to n and returns null.
        /// </summary>
        protected override SqlSelectBody SelectBody(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int l = ((0));
            int m = ((0));
            int n = ((0));
            ISqlSelectBodyStartOption o = null;
            IList<ISqlSelectBodyStartOption> p = null;
            IList<SqlExpr> t = null;
            IList<Token> v = null;
            Slice<Token> w = default(Slice<Token>);
            SqlSelectBodyClause x = null;
            IList<SqlSelectBodyClause> y = null;
            int ac = ((0));
            if (!s.MλAlloc(ref c))
                goto L0;
            n = c.c.RootIndex;
            // Start options are collected into p until SelectBodyStartOptions fails; ac keeps the
            // accepted count for SetLength.
            ac = p == null ? (((0))) : p.Count;
            while (true)
            {
                c.c.Save();
                o = SelectBodyStartOptions((c.c.CreateFragment()));
                if (o.MλIsFail()) {
                    c.c.Rollback();
                    break; 
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlSelectBodyStartOption, ISqlSelectBodyStartOption>(ref p, o);
                ac = p == null ? (((0))) : p.Count;
            } 
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(p, ac);
            c.c.Save();
            // SelectList returns its expressions in t and tokens in v; either a failed call or a
            // failed t rolls back and ends the rule with null.
            if ((SelectList((c.c.CreateFragment()), out t, out v)).MλIsFail()) {
                goto L1;
            }
            c.c.Sync();
            if (t.MλIsFail()) {
                goto L1;
            }
            c.c.Commit();
            // AllowAliasWithSquaredBrackets(false) acts as a gate after the select list: a false
            // result resets to n and the whole body fails.
            if (!(AllowAliasWithSquaredBrackets(false))) {
                goto L0;
            }
            // l marks where the trailing options start; each accepted option extends the slice w
            // from l to the current position.
            l = c.c.RootIndex + 1;
            m = y == null ? (((0))) : y.Count;
            while (true)
            {
                c.c.Save();
                x = SelectBodyOption((c.c.CreateFragment()));
                if (x.MλIsFail()) {
                    c.c.Rollback();
                    break; 
                }
                c.c.Sync();
                c.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<SqlSelectBodyClause, SqlSelectBodyClause>(ref y, x);
                c.c.CreateSlice((l), ref w);
                m = y == null ? (((0))) : y.Count;
            } 
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(y, m);
            // The body is built only if the select list, the trailing options or the start options
            // are non-null; otherwise control falls into L0 and returns null.
            if (t != null || y != null || p != null) {
                goto L2;
            }
        L0:
            c.c.Reset((n));
            goto L3;
        L1:
            c.c.Rollback();
            goto L0;
        L2:
            c.c.SyncParent();
            return CreateSelectBody(p, t, v, y);
        L3:
            return null;
        }

        /// <summary>
        /// Tries a FOR clause and then an OPTION clause, each on a fresh allocation over the same
        /// fragment, and defers to the base rule when neither matches.
        /// </summary>
        protected override SqlSelectBodyClause SelectBodyOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int d = ((0));
            TSqlForClause f = null;
            TSqlForClause g = null;
            TSqlOptionClause m = null;
            TSqlOptionClause n = null;
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                f = ForClause((c.c.CreateFragment()));
                if (f.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    g = f;
                    goto L0;
                }
            }
            c.c.Reset((d));
            goto L1;
        L0:
            c.c.SyncParent();
            return g;
        L1:
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                m = OptionClause((c.c.CreateFragment()));
                if (m.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    n = m;
                    goto L2;
                }
            }
            c.c.Reset((d));
            goto L3;
        L2:
            c.c.SyncParent();
            return n;
        L3:
            return base.SelectBodyOption(in s);
        }

        /// <summary>
        /// Tries a TOP clause before the base start options. A parsed TOP is returned only when
        /// AllowAliasWithSquaredBrackets(true) also returns true; otherwise the cursor is reset and
        /// the base rule runs from the start.
        /// </summary>
        protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int d = ((0));
            TSqlTopClause f = null;
            TSqlTopClause g = null;
            if (s.MλAlloc(ref c)) {
                d = c.c.RootIndex;
                c.c.Save();
                f = TopClause((c.c.CreateFragment()));
                if (f.MλIsFail()) {
                    c.c.Rollback();
                }
                else {
                    c.c.Sync();
                    c.c.Commit();
                    g = f;
                    // When the gate returns false, the committed TOP is discarded by the Reset to
                    // d below.
                    if (AllowAliasWithSquaredBrackets(true)) {
                        goto L0;
                    }
                }
            }
            c.c.Reset((d));
            goto L1;
        L0:
            c.c.SyncParent();
            return g;
        L1:
            return base.SelectBodyStartOptions(in s);
        }

        #endregion

    }
}
