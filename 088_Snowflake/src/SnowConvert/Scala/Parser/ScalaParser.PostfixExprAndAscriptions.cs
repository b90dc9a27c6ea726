/*
 * Parses what may follow an already parsed postfix expression: an assignment `= Expr` onto a call
 * or identifier target, a `:` ascription, or a `match { ... }` block, and falls back to the bare
 * expression when none applies. Each rule opens a cursor over the token fragment it is given and
 * records the cursor's root index. It runs sub-rules on child fragments created after `Save`, and
 * on success calls `Sync` and `Commit`. On failure it calls `Rollback` and resets to the recorded
 * index, so the next alternative starts from the same token. Alternatives are tried in a fixed
 * order and the first success wins, so reordering them changes which tree is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;


using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;

using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.Parser
{
    public partial class ScalaParser:BaseParser<SclSource>
    {
        /// <summary>
        /// Parses an optional argument-expression list and then a required `=` and `Expr` after
        /// `simpleExpr`. It makes at most two passes: first with the argument list, then, if
        /// anything later fails, once more without it. Returns null when both passes fail.
        /// </summary>
        private SclExpr1 ArgAssignExpr1Remaining(in Fragment<Zenletia.Parsers.Coco.Token> s, SclSimpleExprBase simpleExpr) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 0 of `m` records that the retry without the argument list has already been used;
            // once it is set, the next failure gives up.
            uint m = 0;
            int p = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclParArgumentExprs t = null, x = null;
            Zenletia.Parsers.Coco.Token @as = null;
            global::Snowflake.SnowConvert.Scala.AST.SclExpr at = null, by = null;
            // `ch` keeps the value `x` had before the argument list was tried (null), so the retry
            // can put `x` back to it.
            global::Snowflake.SnowConvert.Scala.AST.SclParArgumentExprs ch = x; // Init (Rep):x
            if (!(s.MλAlloc(out c))) goto L1;
            /* First(Rep): Any */
            p = c.RootIndex;
            // This outer `Save` marks the position before the argument list; `c.Restore` on the
            // retry path returns the cursor here.
            c.Save();
            m &= 0xfffffffeU;
            ch = x; // SaveBefore
            c.Save();
            var cl = c.CreateFragment();
            t = ParArgumentExprs(in cl);
            // A missing argument list is not fatal: control goes to the retry path, which then
            // continues without arguments.
            if ((MatcherOps.MλIsFail(t))) { c.Rollback(); goto L1; }
            c.Sync();
            c.Commit();
            x = t;
            // The assignment is accepted only if `simpleExpr` has tail expressions, is a
            // call-function expression, or an argument list was parsed. A plain simple expression
            // with no tail and no arguments fails here even when `=` follows.
            L0:
            if ((!MatcherOps.MλIsFail(IsTrue(ref c.c, simpleExpr.TailExpr.Any() || simpleExpr is global::Snowflake.SnowConvert.Scala.AST.SclCallFunctionExpr || x != null)))
            && (c.MoveNext()))
            {
                /* Reps First((_ASSIGN) Expr) */
                if ((c.Value is null ? Tokens._ASSIGN == null : c.Value.MλMatch(Tokens._ASSIGN, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L1; }
                // The `=` token is kept so the built node can carry it.
                @as = c.Value;
                c.Save();
                cl = c.CreateFragment();
                at = Expr(in cl);
                if ((MatcherOps.MλIsFail(at))) { c.Rollback(); goto L1; }
                c.Sync();
                c.Commit();
                by = at;
                goto L2;
            }
            // Trace: arguments parse but no `=` follows. The first arrival sets bit 0, restores
            // the cursor to before the arguments, clears `x` and re-checks the guard with `x`
            // null. A second failure finds the bit set and falls through to give up.
            L1:
            if (((m & 0x1U) == 0U))
            {
                m |= 0x1U;
                c.Restore();
                x = ch; // RestoreBefore
                goto L0;
            }
            // End Rep /* Nested(Rep) */
            c.Rollback();
            // Resetting to the root index `p` leaves the caller's position as if nothing had been
            // consumed.
            c.Reset(p);
            goto L3;
            L2:
            c.SyncParent();
            // `x` is null here when the accepted pass ran without an argument list.
            return CreateArgAssignExpr1(simpleExpr, x, @as, by);
            L3:
            return null;
        }
        /// <summary>
        /// Returns `expr` unchanged, ignores the fragment and consumes no tokens.
        /// </summary>
        private SclExpr Expr1(in Fragment<Zenletia.Parsers.Coco.Token> s, SclExpr expr) {
            return expr;
        }
        /// <summary>
        /// Tries four forms in order: `= Expr` onto a call-function target, `= Expr` onto an
        /// identifier target, an ascription, then a `match` block. If all fail, the expression is
        /// wrapped as is, so this method never returns null.
        /// </summary>
        private SclExpr1 PostfixExpr(SclPostfixExpr expr, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            Zenletia.Parsers.Coco.Token p = null;
            global::Snowflake.SnowConvert.Scala.AST.SclCallFunctionExpr t = null, x = null;
            global::Snowflake.SnowConvert.Scala.AST.SclExpr @as = null, at = null;
            Fragment<Zenletia.Parsers.Coco.Token> ch;
            if ((s.MλAlloc(out c)))
            {
                // `m` is reused by each alternative below to reset the cursor to the same starting
                // token.
                m = c.RootIndex;
                if (c.MoveNext())
                {
                    /* _ASSIGN Expr */
                    if ((c.Value is null ? Tokens._ASSIGN == null : c.Value.MλMatch(Tokens._ASSIGN, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                    p = c.Value;
                    // The call-function target is derived from `expr` before the right-hand side
                    // is parsed, so a non-call `expr` abandons this alternative without parsing
                    // `Expr`.
                    t = GetCallFunctionExpr(ref c.c, expr);
                    if (!(MatcherOps.MλIsFail(t)))
                    {
                        /* NonTerminal(CallFunctionExpr) */
                        x = t;
                        c.Save();
                        ch = c.CreateFragment();
                        @as = Expr(in ch);
                        if ((MatcherOps.MλIsFail(@as))) { c.Rollback(); goto L0; }
                        c.Sync();
                        c.Commit();
                        at = @as;
                        goto L1;
                    }
                }
            }
            // The reset lets the identifier-assignment alternative read the same `=` token again.
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            // Passes null for the argument list; the call expression `x` stands in the position
            // that `simpleExpr` takes in the other caller.
            return CreateArgAssignExpr1(x, null, p, at);
            L2:
            Zenletia.Parsers.Coco.Token cl = null;
            global::Snowflake.SnowConvert.Scala.AST.SclExpr df = null, @do = null;
            global::Snowflake.SnowConvert.Scala.AST.SclIdAssignExpr1 dp = null, dq = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                if (c.MoveNext())
                {
                    /* _ASSIGN Expr */
                    if ((c.Value is null ? Tokens._ASSIGN == null : c.Value.MλMatch(Tokens._ASSIGN, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L3; }
                    cl = c.Value;
                    c.Save();
                    ch = c.CreateFragment();
                    df = Expr(in ch);
                    if ((MatcherOps.MλIsFail(df))) { c.Rollback(); goto L3; }
                    c.Sync();
                    c.Commit();
                    @do = df;
                    // Unlike the first alternative, this target check runs only after `Expr` has
                    // been parsed. If it fails, the tokens that `Expr` consumed are undone at
                    // `L3`.
                    dp = GetIdAssignExpr1(ref c.c, expr, cl, @do);
                    if (!(MatcherOps.MλIsFail(dp)))
                    {
                        /* NonTerminal(IdAssignExpr1) */
                        dq = dp;
                        goto L4;
                    }
                }
            }
            // Reached when `=` is missing, `Expr` fails, or `expr` is not a valid identifier
            // target.
            L3:
            c.Reset(m);
            goto L5;
            L4:
            c.SyncParent();
            return dq;
            L5:
            global::Snowflake.SnowConvert.Scala.AST.SclExpr1PostfixAscription dr = null, ds = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                global::Snowflake.SnowConvert.Scala.AST.SclPostfixExpr eg = expr;
                ch = c.CreateFragment();
                // Ascription is tried before `match`, so an expression followed by `:` never
                // reaches the `match` alternative.
                dr = PostfixExprAscription(eg, in ch);
                if ((MatcherOps.MλIsFail(dr))) { c.Rollback(); goto L6; }
                c.Sync();
                c.Commit();
                ds = dr;
                goto L7;
            }
            L6:
            c.Reset(m);
            goto L8;
            L7:
            c.SyncParent();
            return ds;
            L8:
            global::Snowflake.SnowConvert.Scala.AST.SclExpr1PostfixExpr dt = null, du = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                global::Snowflake.SnowConvert.Scala.AST.SclPostfixExpr ei = expr;
                ch = c.CreateFragment();
                // Only tried after both assignments and the ascription have failed.
                dt = PostfixExprMatch(ei, in ch);
                if ((MatcherOps.MλIsFail(dt))) { c.Rollback(); goto L9; }
                c.Sync();
                c.Commit();
                du = dt;
                goto L10;
            }
            L9:
            c.Reset(m);
            goto L11;
            L10:
            c.SyncParent();
            return du;
            // The fallback consumes no tokens and wraps `expr` unchanged, so callers always
            // receive a node.
            L11:
            return CreateExpr1PostfixExpr(expr);
        }
        /// <summary>
        /// Requires exactly `match`, `{`, case clauses and `}` in sequence. A mismatched token or
        /// running out of tokens (when `MoveNext` is false) goes to `L0` and returns null.
        /// </summary>
        private SclExpr1PostfixExpr PostfixExprMatch(SclPostfixExpr expr, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            Zenletia.Parsers.Coco.Token p = null, t = null;
            global::Snowflake.SnowConvert.Scala.AST.SclCaseClauses x = null, @as = null;
            Zenletia.Parsers.Coco.Token at = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                if (c.MoveNext())
                {
                    /* _MATCH */
                    if ((c.Value is null ? Tokens._MATCH == null : c.Value.MλMatch(Tokens._MATCH, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                    p = c.Value;
                    if (c.MoveNext())
                    {
                        /* _LBRACE */
                        if ((c.Value is null ? Tokens._LBRACE == null : c.Value.MλMatch(Tokens._LBRACE, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                        t = c.Value;
                        c.Save();
                        var ch = c.CreateFragment();
                        x = CaseClauses(in ch);
                        // A failed case-clause parse is rolled back before the whole match is
                        // abandoned.
                        if ((MatcherOps.MλIsFail(x))) { c.Rollback(); goto L0; } else { c.Sync(); c.Commit(); }
                        /* NonTerminal(CaseClauses) */
                        @as = x;
                        if (c.MoveNext())
                        {
                            /* _RBRACE */
                            if ((c.Value is null ? Tokens._RBRACE == null : c.Value.MλMatch(Tokens._RBRACE, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                            at = c.Value;
                            goto L1;
                        }
                    }
                }
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            // All four pieces, both braces and the `match` token included, are passed on, so the
            // node keeps its source tokens.
            return CreateExpr1PostfixMatch(expr, p, t, @as, at);
            L2:
            return null;
        }
        /// <summary>
        /// Wraps the result of `Ascription` together with `expr`; returns null when no ascription
        /// follows.
        /// </summary>
        private SclExpr1PostfixAscription PostfixExprAscription(SclPostfixExpr expr, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclAscription p = null, t = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var x = c.CreateFragment();
                p = Ascription(in x);
                if ((MatcherOps.MλIsFail(p))) { c.Rollback(); goto L0; }
                c.Sync();
                c.Commit();
                t = p;
                goto L1;
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            return CreateExpr1PostfixAscription(expr, t);
            L2:
            return null;
        }
        /// <summary>
        /// Requires a leading `:` and then hands the colon token to the overload, so every
        /// ascription node records the colon.
        /// </summary>
        private SclAscription Ascription(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            Zenletia.Parsers.Coco.Token p = null;
            global::Snowflake.SnowConvert.Scala.AST.SclAscription t = null, x = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                if (c.MoveNext())
                {
                    /* _COLON */
                    if ((c.Value is null ? Tokens._COLON == null : c.Value.MλMatch(Tokens._COLON, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                    p = c.Value;
                    c.Save();
                    var cl = p;
                    var df = c.CreateFragment();
                    t = Ascription(cl, in df);
                    // A failure in any ascription form also discards the matched colon, because
                    // the cursor resets to `m`.
                    if ((MatcherOps.MλIsFail(t))) { c.Rollback(); goto L0; }
                    c.Sync();
                    c.Commit();
                    x = t;
                    goto L1;
                }
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            // The overload's node is returned as is, without any further wrapper.
            return x;
            L2:
            return null;
        }
        /// <summary>
        /// Tries three ascription forms after the colon, in this order: `_ *`, an infix type, then
        /// one or more annotations. The first form that succeeds is returned. Each attempt restarts
        /// at the root index `m`.
        /// </summary>
        private SclAscription Ascription(Zenletia.Parsers.Coco.Token cl, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclAscriptionUnderscoreAsterisk p = null, t = null;
            Fragment<Zenletia.Parsers.Coco.Token> x;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var @do = cl;
                x = c.CreateFragment();
                // `_ *` is checked first, so when it matches, the infix-type and annotation forms
                // are never tried.
                p = AscriptionUnderscoreAsterisk(@do, in x);
                if ((MatcherOps.MλIsFail(p))) { c.Rollback(); goto L0; }
                c.Sync();
                c.Commit();
                t = p;
                goto L1;
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            return t;
            L2:
            global::Snowflake.SnowConvert.Scala.AST.SclAscriptionInfixType @as = null, at = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var dq = cl;
                x = c.CreateFragment();
                // Reached only after the `_ *` form failed and the cursor was reset.
                @as = AscriptionInfixType(dq, in x);
                if ((MatcherOps.MλIsFail(@as))) { c.Rollback(); goto L3; }
                c.Sync();
                c.Commit();
                at = @as;
                goto L4;
            }
            L3:
            c.Reset(m);
            goto L5;
            L4:
            c.SyncParent();
            return at;
            // Annotations are the last choice; if they also fail, the method returns null and the
            // caller drops the colon.
            L5:
            global::Snowflake.SnowConvert.Scala.AST.SclAscriptionAnnotation by = null, ch = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var ds = cl;
                x = c.CreateFragment();
                by = AscriptionAnnotation(ds, in x);
                if ((MatcherOps.MλIsFail(by))) { c.Rollback(); goto L6; }
                c.Sync();
                c.Commit();
                ch = by;
                goto L7;
            }
            L6:
            c.Reset(m);
            goto L8;
            L7:
            c.SyncParent();
            return ch;
            L8:
            return null;
        }
        /// <summary>
        /// Parses an infix type and wraps it with the colon token `cl`; returns null when no infix
        /// type parses.
        /// </summary>
        private SclAscriptionInfixType AscriptionInfixType(Zenletia.Parsers.Coco.Token cl, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclInfixType p = null, t = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var x = c.CreateFragment();
                p = InfixType(in x);
                if ((MatcherOps.MλIsFail(p))) { c.Rollback(); goto L0; }
                c.Sync();
                c.Commit();
                t = p;
                goto L1;
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            return CreateAscriptionInfixType(cl, t);
            L2:
            return null;
        }
        /// <summary>
        /// Collects one or more annotations greedily. Trace on two annotations: the first two parse
        /// and are added, the third attempt fails and is rolled back, and the list ends with two
        /// entries.
        /// </summary>
        private SclAscriptionAnnotation AscriptionAnnotation(Zenletia.Parsers.Coco.Token cl, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint m = 0;
            int p = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclAnnotation t = null;
            // `x` stays null until the first annotation is added through `MatcherOps.AddBinding`.
            System.Collections.Generic.IList<global::Snowflake.SnowConvert.Scala.AST.SclAnnotation> x = null; // Init (Rep):
            int @as = 0; // Init (Rep):
            if ((s.MλAlloc(out c)))
            {
                /* First(Rep): _AT */
                p = c.RootIndex;
                m &= 0xfffffffeU;
                // `@as` is the count to trim back to; it starts at 0 because `x` is null at this
                // point.
                @as = (x == null) ? (0) : (x.Count); // SaveCount
                while (true)
                {
                    c.Save();
                    var at = c.CreateFragment();
                    t = Annotation(in at);
                    // Only the failed attempt is rolled back; annotations already added stay in
                    // the list.
                    if ((MatcherOps.MλIsFail(t))) { c.Rollback(); break; }
                    c.Sync();
                    c.Commit();
                    MatcherOps.AddBinding(ref x, t);
                    // Bit 0 marks that at least one annotation was parsed, which is required for
                    // success.
                    m |= 0x1U;
                    // The saved count is refreshed after each success, so it always equals the
                    // length of the last good list.
                    @as = (x == null) ? (0) : (x.Count);
                }
                // When no annotation parsed, control skips to the reset at `p` and returns null,
                // so a colon followed by nothing usable fails this form.
                if (((m & 0x1U) != 0U))
                {
                    // Trims `x` to the last saved count before the node is built.
                    MatcherOps.SetLength(x, @as); // RestoreCount
                    goto L0;
                }
            }
            // End Rep /* Nested(Rep) */
            c.Reset(p);
            goto L1;
            L0:
            c.SyncParent();
            return CreateAscriptionAnnotation(cl, x);
            L1:
            return null;
        }
        /// <summary>
        /// Matches exactly the two tokens `_` and `*`, in this order, and builds the node with the
        /// caller's colon `cl` and both tokens.
        /// </summary>
        private SclAscriptionUnderscoreAsterisk AscriptionUnderscoreAsterisk(Zenletia.Parsers.Coco.Token cl, in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            Zenletia.Parsers.Coco.Token p = null, t = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                if (c.MoveNext())
                {
                    /* _UNDERSCORE */
                    if ((c.Value is null ? Tokens._UNDERSCORE == null : c.Value.MλMatch(Tokens._UNDERSCORE, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                    p = c.Value;
                    if (c.MoveNext())
                    {
                        /* _ASTERISK */
                        if ((c.Value is null ? Tokens._ASTERISK == null : c.Value.MλMatch(Tokens._ASTERISK, this, default(RObjectType)))) { MλMatched(c.Value); } else { MλFailed(c.Value); goto L0; }
                        t = c.Value;
                        goto L1;
                    }
                }
            }
            // Missing either token resets the cursor to `m` and returns null.
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            return CreateAscriptionUnderscoreAsterisk(cl, p, t);
            L2:
            return null;
        }
        /// <summary>
        /// Runs the four-argument `PostfixExpr` overload with fixed flags `false, false, true` on a
        /// child fragment. Returns its node unchanged, or null after a reset when it fails.
        /// </summary>
        private SclPostfixExpr PostfixExpr(in Fragment<Zenletia.Parsers.Coco.Token> s) {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int m = 0;
            global::Snowflake.SnowConvert.Scala.AST.SclPostfixExpr p = null, t = null;
            if ((s.MλAlloc(out c)))
            {
                m = c.RootIndex;
                c.Save();
                var x = c.CreateFragment();
                p = PostfixExpr(in x, false, false, true);
                if ((MatcherOps.MλIsFail(p))) { c.Rollback(); goto L0; }
                c.Sync();
                c.Commit();
                t = p;
                goto L1;
            }
            L0:
            c.Reset(m);
            goto L2;
            L1:
            c.SyncParent();
            return t;
            L2:
            return null;
        }
    }
}
