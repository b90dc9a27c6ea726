/*
 * Turns a Scala token stream into syntax-tree nodes for top-level statement scripts and
 * expressions, using backtracking recursive descent. The rules share one shape: allocate a cursor
 * over the incoming fragment, save it, and run a sub-rule on a child fragment. On failure the
 * cursor is rolled back; on success it is synced and committed, and the parent cursor is then
 * synced so the caller sees the consumed tokens. A rule with several alternatives tries them in
 * order, resets the cursor to its start index between tries and returns the first success; null
 * means nothing matched. The narrower Expr, ExprExpr1, ExprLambda and ExprLambdaBindings overloads
 * fill in fixed flags and forward to fuller versions, with ExprLambda also checking the timeout.
 */
namespace Snowflake.SnowConvert.Scala.Parser;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Snowflake.SnowConvert.Scala.AST;
using System.Collections.Generic;

using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;

public partial class ScalaParser : BaseParser<SclSource>
{
    /// <summary>
    /// Parses one template statement followed by any number of separator-plus-statement pairs,
    /// keeping statements in t0 and separators in t1 for CreateTopStatScript. It fails with null
    /// only when the first statement cannot be parsed; a failed later pair just ends the list.
    /// </summary>
    SclTopStatScript TopStatScript(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclTemplateStat? p0 = null;
        IList<SclTemplateStat>? t0 = null;
        Token? x1 = null;
        IList<Token>? t1 = null;
        SclTemplateStat? p1 = null;
        // Trims both lists back to the counts recorded after the last complete pair, so a
        // separator that was read but not followed by a statement is dropped. For "a ; b ;" the
        // loop ends with two statements and two separators, k0 is (2, 1), and t1 is cut to one.
        void b1((int tmplsts, int semis) counts) { t0.SetLength(counts.tmplsts); t1.SetLength(counts.semis); }
        if (s.MλAlloc(ref c))
        {
            // The start index is kept so Reset can return the cursor here if the rule fails.
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p0 = TemplateStat(in f);
            // Rolling back restores the position saved just before the attempt, so a failed
            // TemplateStat consumes nothing.
            if (p0.MλIsFail()) { c.c.Rollback(); }
            else
            {
                c.c.Sync(); c.c.Commit();
                BindingOps.AddBinding(ref t0, p0);
                var k0 = (tmplsts: t0?.Count ?? default, semis: t1?.Count ?? default);
                for (; ; )
                {
                    // The separator rule reads the cursor directly; when it fails, the loop ends
                    // without touching either list.
                    x1 = SemiAsTokenOrTmplStatRecovery(ref c.c);
                    if (x1.MλIsFail()) { break; }
                    BindingOps.AddBinding(ref t1, x1);
                    c.c.Save();
                    f = c.c.CreateFragment();
                    p1 = TemplateStat(in f);
                    // Only the failed statement is rolled back; the separator already added to t1
                    // is removed later by b1.
                    if (p1.MλIsFail()) { c.c.Rollback(); break; }
                    c.c.Sync(); c.c.Commit();
                    BindingOps.AddBinding(ref t0, p1);
                    k0 = (tmplsts: t0?.Count ?? default, semis: t1?.Count ?? default);
                }
                b1(k0); goto bb0;
            }
        }
        // The failure path resets to the start index and returns null. The success path syncs the
        // parent cursor with the consumed tokens before building the node.
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return CreateTopStatScript(t0, t1);
        fb0:
        return null;
    }

    /// <summary>
    /// Entry point for a standalone token sequence: parses one expression and succeeds only if the
    /// whole sequence is used.
    /// </summary>
    SclExpr? ParseExpression(IEnumerable<Token> s)
    {
        CursorForEnum<Token> c = default;
        var i0 = 0;
        SclExpr? p1 = null;
        SclExpr? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p1 = Expr(in f);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else
            {
                c.c.Sync(); c.c.Commit();
                t1 = p1;
                // MoveNext returning false means no tokens remain after the expression. Any
                // trailing token sends control to the reset path, so "x y" yields null even though
                // "x" parsed.
                if (!c.c.MoveNext()) { c.c.SyncParent(); goto bb0; }
            }
        }
        c.c.Reset(i0); goto fb0; bb0: return t1;
        fb0:
        return null;
    }
    /// <summary>
    /// Uses fixed settings: no new line allowed before parameters, not inside a lambda, and a tail
    /// allowed.
    /// </summary>
    SclExpr? Expr(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExpr? p1 = null;
        SclExpr? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p1 = Expr(in f, allowParamNewLine: false, forLambda: false, hasTail: true);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t1;
        fb0:
        return null;
    }
    /// <summary>
    /// Like the one-argument form, but lets the caller choose allowParamNewLine; forLambda stays
    /// false and hasTail stays true.
    /// </summary>
    SclExpr? Expr(in Fragment<Token> s, bool allowParamNewLine)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExpr? p1 = null;
        SclExpr? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p1 = Expr(in f, allowParamNewLine: allowParamNewLine, forLambda: false, hasTail: true);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t1;
        fb0:
        return null;
    }
    /// <summary>
    /// Ordered choice between a lambda, whose parameters are parsed under isLambdaParam, and a
    /// plain Expr1 with forLambda fixed to false.
    /// </summary>
    SclExpr? Expr(in Fragment<Token> s, bool allowParamNewLine, bool isLambdaParam)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExprLambda? p2 = null;
        SclExprLambda? t2 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p2 = ExprLambda(in f, isLambdaParam);
            if (p2.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t2 = p2; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t2;
        // The second alternative reuses the same cursor variable. The Reset above put it back at
        // the start index, so Expr1 sees the same tokens the lambda attempt saw.
        fb0:
        SclExpr? p3 = null;
        SclExpr? t3 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p3 = ExprExpr1(in f, allowParamNewLine: allowParamNewLine, forLambda: false, hasTail: true);
            if (p3.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t3 = p3; goto bb1; }
        }
        c.c.Reset(i0); goto fb1; bb1: c.c.SyncParent(); return t3;
        fb1:
        return null;
    }
    /// <summary>
    /// The same two-way choice as above, but the lambda is parsed with isLambdaParam false and all
    /// three flags are forwarded to Expr1. Because the lambda is tried first, input that parses as
    /// a lambda never reaches Expr1.
    /// </summary>
    SclExpr? Expr(in Fragment<Token> s, bool allowParamNewLine, bool forLambda, bool hasTail)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExprLambda? p2 = null;
        SclExprLambda? t2 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p2 = ExprLambda(in f);
            if (p2.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t2 = p2; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t2;
        fb0:
        SclExpr? p3 = null;
        SclExpr? t3 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p3 = ExprExpr1(in f, allowParamNewLine: allowParamNewLine, forLambda: forLambda, hasTail: hasTail);
            if (p3.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t3 = p3; goto bb1; }
        }
        c.c.Reset(i0); goto fb1; bb1: c.c.SyncParent(); return t3;
        fb1:
        return null;
    }

    /// <summary>
    /// Forwards with the same fixed settings as the one-argument Expr.
    /// </summary>
    SclExpr? ExprExpr1(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExpr? p1 = null;
        SclExpr? t1 = null;

        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p1 = ExprExpr1(in f, allowParamNewLine: false, forLambda: false, hasTail: true);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t1;
        fb0:
        return null;
    }
    SclExpr? ExprExpr1(in Fragment<Token> s, bool allowParamNewLine, bool forLambda, bool hasTail)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExpr1? p1 = null;
        SclExpr1? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            // When CheckTimeout reports failure, the rule fails without attempting Expr1 and
            // returns null.
            if (!CheckTimeout(ref c.c).MλIsFail())
            {
                c.c.Save();
                var f = c.c.CreateFragment();
                p1 = Expr1(in f, allowParamNewLine, forLambda, hasTail);
                if (p1.MλIsFail()) { c.c.Rollback(); }
                else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
            }
        }
        // The Expr1 node is wrapped by CreateExprExpr1, so callers receive an SclExpr.
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return CreateExprExpr1(t1);
        fb0:
        return null;
    }

    /// <summary>
    /// Checks the timeout, then parses a lambda with isLambdaParam false.
    /// </summary>
    SclExprLambda? ExprLambda(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExprLambda? p1 = null;
        SclExprLambda? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            if (!CheckTimeout(ref c.c).MλIsFail())
            {
                c.c.Save();
                var f = c.c.CreateFragment();
                p1 = ExprLambda(in f, isLambdaParam: false);
                if (p1.MλIsFail()) { c.c.Rollback(); }
                else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
            }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t1;
        fb0:
        return null;
    }

    /// <summary>
    /// Tries three lambda shapes in order: parameter bindings, a single identifier, then the
    /// underscore form. The first match is returned as an SclExprLambda.
    /// </summary>
    SclExprLambda? ExprLambda(in Fragment<Token> s, bool isLambdaParam)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExprLambdaBindings? p1 = null;
        SclExprLambdaBindings? t5 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            // isLambdaParam is passed down only to the bindings form; the identifier and
            // underscore forms take no flags.
            p1 = ExprLambdaBindings(in f, isLambdaParam);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t5 = p1; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t5;
        fb0:
        SclExprLambdaId? p2 = null;
        SclExprLambdaId? x6 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p2 = ExprLambdaId(in f);
            if (p2.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); x6 = p2; goto bb1; }
        }
        c.c.Reset(i0); goto fb1; bb1: c.c.SyncParent(); return x6;
        fb1:
        SclExprLambdaUnderscore? p3 = null;
        SclExprLambdaUnderscore? x7 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p3 = ExprLambdaUnderscore(in f);
            if (p3.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); x7 = p3; goto bb2; }
        }
        c.c.Reset(i0); goto fb2; bb2: c.c.SyncParent(); return x7;
        fb2:
        return null;
    }

    SclExprLambdaBindings? ExprLambdaBindings(in Fragment<Token> s)
    {
        CursorForFragment<Token> c = default;
        var i0 = 0;
        SclExprLambdaBindings? p1 = null;
        SclExprLambdaBindings? t1 = null;
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            p1 = ExprLambdaBindings(in f, isLambdaParam: false);
            if (p1.MλIsFail()) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); t1 = p1; goto bb0; }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return t1;
        fb0:
        return null;
    }
    /// <summary>
    /// Recognizes bindings, then an arrow token, then one or more body expressions; x4, x5 and t5
    /// are handed to CreateExprLambdaBindings.
    /// </summary>
    SclExprLambdaBindings? ExprLambdaBindings(in Fragment<Token> s, bool isLambdaParam)
    {
        CursorForFragment<Token> c = default;
        // Bit 0 of m0 records whether at least one body expression was parsed.
        var m0 = 0uL;
        var i0 = 0;
        SclBindings? t4 = null;
        SclBindings? x4 = null;
        Token? x5 = null;
        SclExpr? p5 = null;
        IList<SclExpr>? t5 = null;
        // Trims t5 to the count taken after the last successful expression.
        void b0(int _) => t5.SetLength(_);
        if (s.MλAlloc(ref c))
        {
            i0 = c.c.RootIndex;
            c.c.Save();
            var f = c.c.CreateFragment();
            t4 = Bindings(in f);
            if (t4.MλIsFail()) { c.c.Rollback(); }
            else
            {
                c.c.Sync(); c.c.Commit();
                x4 = t4;
                // If no token follows the bindings, the rule fails, because the arrow is required.
                if (c.c.MoveNext())
                {
                    // A token other than the arrow is reported through MλFailed, and the rule
                    // falls through to the reset path.
                    if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._RIGHTARROW, this, default(RObjectType))))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        x5 = c.c.Value;
                        // Clears bit 0 before the body loop, so the flag reflects only this pass.
                        m0 &= 4294967294uL;
                        var k0 = t5?.Count ?? default;
                        for (; ; )
                        {
                            c.c.Save();
                            f = c.c.CreateFragment();
                            // Body expressions take forLambda from isLambdaParam, so a lambda
                            // parsed as a parameter parses its body in that mode.
                            p5 = Expr(in f, allowParamNewLine: false, forLambda: isLambdaParam, hasTail: true);
                            if (p5.MλIsFail()) { c.c.Rollback(); break; }
                            c.c.Sync(); c.c.Commit();
                            BindingOps.AddBinding(ref t5, p5);
                            m0 |= 0x1uL;
                            k0 = t5?.Count ?? default;
                        }
                        // With no body expression the flag stays clear and the rule fails, so
                        // bindings and an arrow with nothing parseable after them give null.
                        if ((m0 & 0x1uL) != 0) { b0(k0); goto bb0; }
                    }
                }
            }
        }
        c.c.Reset(i0); goto fb0; bb0: c.c.SyncParent(); return CreateExprLambdaBindings(x4, x5, t5);
        fb0:
        return null;
    }
}
