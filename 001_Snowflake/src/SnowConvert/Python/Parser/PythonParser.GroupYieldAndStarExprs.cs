/*
 * Recursive-descent rules of the Python parser for name, group, generator and ellipsis atoms, for
 * yield expressions and for comma-separated starred expressions. Each rule opens a cursor over its
 * token fragment, records the starting root index and then tries its pieces in order. Sub-rules
 * are called on a fresh fragment, between a Save and either a Rollback on failure or a Sync and
 * Commit on success. A successful rule calls SyncParent and builds its node through a Create
 * method. A failed rule resets to the recorded start and returns the default value, which callers
 * test with MλIsFail. Group, YieldExpr and StarExpr are ordered choices where the first success
 * wins, and the two public Parse methods wrap a rule and accept it only if no token follows it.
 */
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using System.Collections.Generic;
using System;
using System.Collections.Immutable;
using AllocOps = Zenletia.Matchine.Runtime.Matcher.AllocOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser
    {
        // : ⟨ name ⟩ ;
        private PyAtomName AtomName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyName? n = null;
            PyName? names = default;

            // Everything below runs only when MλAlloc succeeds on the fragment; otherwise control
            // drops straight to the reset and the default result.
            if (s.MλAlloc(ref c))
            {
                // The root index is taken before any token is consumed, so every failure path can
                // reset the cursor to where this rule began.
                matchStart = c.c.RootIndex;
                c.c.Save();
                // Name gets its own fragment, and on success its node is wrapped by
                // CreateAtomName, so the atom holds exactly one PyName.
                n = this.Name(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    names = n;
                    c.c.SyncParent();
                    return CreateAtomName(names);
                }
            }

            // On this failure path, callers detect the default PyAtomName as a failed match.
            c.c.Reset(matchStart);

            return default(PyAtomName);
        }

        // : ⟨ group ⟩ ;
        private PyAtomGroup AtomGroup(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyGroup? n = null;
            PyGroup? group = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                // Same steps as AtomName; only the wrapped sub-rule, Group, and the builder,
                // CreateAtomGroup, differ.
                n = this.Group(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    group = n;
                    c.c.SyncParent();
                    return CreateAtomGroup(group);
                }
            }

            c.c.Reset(matchStart);

            return default(PyAtomGroup);
        }

        // :
        // | ⟨ groupYieldExpr ⟩
        // | ⟨ groupNamedExpr ⟩ ;
        private PyGroup Group(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyGroupYieldExpr? n = null;
            PyGroupYieldExpr? yieldexpr = default;
            Fragment<Token> x;

            // The first alternative is a parenthesized yield expression. It is tried before the
            // named-expression form, so input that both could accept ends up as a
            // PyGroupYieldExpr.
            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                n = this.GroupYieldExpr(x);
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    yieldexpr = n;
                    c.c.SyncParent();
                    // The yield node is returned directly as the PyGroup result, with no extra
                    // wrapper.
                    return yieldexpr;
                }
            }

            // Resetting to matchStart before the second alternative makes it start from the same
            // token the first one saw.
            c.c.Reset(matchStart);

            PyGroupNamedExpr? y = null;
            PyGroupNamedExpr? namedexpr = default;

            // For the second alternative, the cursor is allocated again from the same fragment s
            // and GroupNamedExpr is tried from the start.
            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                y = this.GroupNamedExpr(x);
                if (FailOps.MλIsFail(y))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    namedexpr = y;
                    c.c.SyncParent();
                    return namedexpr;
                }
            }

            c.c.Reset(matchStart);

            // Neither alternative matched, so Group fails with the default value.
            return default(PyGroup);
        }

        // : ⟨ LPAR ⋆ yieldExpr ⋆ RPAR ⟩ ;
        private PyGroupYieldExpr GroupYieldExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            Token? lpara = default;
            PyYieldExpr? n = null;
            PyYieldExpr? expr = default;
            Token? rpara = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                // Tokens are read in the order LPAR, the yield expression as a sub-rule, then
                // RPAR. Any missing or wrong token leaves every branch without a return, and
                // control reaches the reset below.
                if (c.c.MoveNext())
                {
                    // A null token value counts as a mismatch, so MλMatch is never called on null.
                    bool lparMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                    if (!lparMatched)
                    {
                        // Every token tested is reported, through MλFailed when it does not match
                        // and through MλMatched when it does.
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        lpara = c.c.Value;
                        c.c.Save();
                        // YieldExpr runs on a fragment taken after LPAR, so the inner expression
                        // starts right after the opening parenthesis.
                        n = this.YieldExpr(c.c.CreateFragment());
                        if (FailOps.MλIsFail(n))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expr = n;
                            // RPAR must follow the expression directly. If input ends here, no
                            // branch returns and the method falls through to the reset.
                            if (c.c.MoveNext())
                            {
                                bool rparMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                                if (!rparMatched)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    rpara = c.c.Value;
                                    c.c.SyncParent();
                                    // All three parts are passed on, so the node keeps both
                                    // parenthesis tokens as well as the expression.
                                    return CreateGroupYieldExpr(lpara, expr, rpara);
                                }
                            }
                        }
                    }
                }
            }

            // Every failure in this rule reaches this reset, including a matched LPAR followed by
            // a bad body, so the whole group is undone back to matchStart.
            c.c.Reset(matchStart);

            return default(PyGroupYieldExpr);
        }

        // : ⟨ LPAR ⋆ namedExpr[true] ⋆ RPAR ⟩ ;
        private PyGroupNamedExpr GroupNamedExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            Token? lpara = default;
            PyNamedExpr? n = null;
            PyNamedExpr? expr = default;
            Token? rpara = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                // Same token sequence as GroupYieldExpr, with a named expression in place of the
                // yield expression.
                if (c.c.MoveNext())
                {
                    bool lparMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType));
                    if (!lparMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        lpara = c.c.Value;
                        c.c.Save();
                        n = this.NamedExpr(c.c.CreateFragment(), true);
                        if (FailOps.MλIsFail(n))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            expr = n;
                            if (c.c.MoveNext())
                            {
                                bool rparMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType));
                                if (!rparMatched)
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    rpara = c.c.Value;
                                    c.c.SyncParent();
                                    // On success the node holds LPAR, the named expression and
                                    // RPAR, in that order.
                                    return CreateGroupNamedExpr(lpara, expr, rpara);
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(matchStart);

            return default(PyGroupNamedExpr);
        }

        // : ⟨ genExp ⟩ ;
        private PyAtomGenExp AtomGenExp(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyGenExp? n = null;
            PyGenExp? genexp = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                // GenExp is the only piece. Its node is wrapped by CreateAtomGenExp after the same
                // save, try and commit steps as the other atom wrappers.
                n = this.GenExp(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    genexp = n;
                    c.c.SyncParent();
                    return CreateAtomGenExp(genexp);
                }
            }

            c.c.Reset(matchStart);

            return default(PyAtomGenExp);
        }

        // : ⟨ ELLIPSIS ⟩ ;
        private PyAtomEllipsis AtomEllipsis(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            Token? ellipsis = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                // A single token is tested, with no sub-rule, so no Save or Commit is needed
                // around it.
                if (c.c.MoveNext())
                {
                    bool ellipsisMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._ELLIPSIS, this, default(RObjectType));
                    if (!ellipsisMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ellipsis = c.c.Value;
                        c.c.SyncParent();
                        // The ELLIPSIS token itself is kept in the node.
                        return CreateAtomEllipsis(ellipsis);
                    }
                }
            }

            c.c.Reset(matchStart);

            return default(PyAtomEllipsis);
        }

        // : ⟨ starExpr ⋆ (COMMA ⋆ starExpr)* ⋆ COMMA ? ⟩ ;
        private PyStarExprs StarExprs(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyStarExpr? n = null;
            PyStarExpr? next = null;
            IList<PyStarExpr>? exprs = null;
            IList<Token>? commas = null;
            Token? comma = default;
            // A snapshot of the exprs and commas lengths, taken before each COMMA attempt, lets a
            // half-matched repetition be cut back when the loop stops early.
            SequenceCounts<int, int>? counts = null;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                // At least one starExpr is required. If the first one fails, the rule returns
                // default here, and this is the only place it does so.
                n = this.StarExpr(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                    c.c.Reset(matchStart);
                    return default(PyStarExprs);
                }

                c.c.Sync();
                c.c.Commit();
                // exprs and commas start as null and are passed by reference to AddBinding for
                // each item bound.
                MatcherOps.AddBinding(ref exprs, n);

                // inputEnded records whether the loop stopped because no token was left, rather
                // than on a failed COMMA, CheckNoNewLine or starExpr.
                bool inputEnded = false;
                while (true)
                {
                    // Each repetition, a COMMA followed by a starExpr, starts with its own Save.
                    c.c.Save();
                    if (!c.c.MoveNext())
                    {
                        inputEnded = true;
                        break;
                    }

                    // counts is set only once a token exists, so it stays null if input ends on
                    // the first iteration; for this reason the trim below is skipped when
                    // inputEnded is true. For example, after "a , b" the next iteration records
                    // (2, 1).
                    counts = new SequenceCounts<int, int>(exprs == null ? 0 : exprs.Count, commas == null ? 0 : commas.Count);
                    bool commaMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType));
                    if (!commaMatched)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }

                    this.MλMatched(c.c.Value);
                    // The comma is bound before it is known whether a starExpr follows it. A comma
                    // with no expression after it therefore leaves commas one too long until the
                    // trim below.
                    MatcherOps.AddBinding(ref commas, c.c.Value);
                    // When CheckNoNewLine fails after the comma, the loop ends with that comma
                    // still counted, and the trim removes it.
                    if (NullableFailOps.MλIsFail(CheckNoNewLine(ref c.c)))
                    {
                        break;
                    }

                    c.c.Save();
                    next = this.StarExpr(c.c.CreateFragment());
                    if (FailOps.MλIsFail(next))
                    {
                        c.c.Rollback();
                        break;
                    }

                    c.c.Sync();
                    c.c.Commit();
                    // Each complete repetition adds one expression after the one comma bound
                    // above, which keeps commas.Count equal to exprs.Count minus one.
                    MatcherOps.AddBinding(ref exprs, next);
                    // The two Commit calls here balance the two Save calls made in this iteration.
                    c.c.Commit();
                }

                // The trim runs only when the loop broke on a mismatch or a failed step, and it
                // sets both lists back to the lengths recorded before the last COMMA. For "a , b
                // ," the last iteration records (2, 1), binds a second comma, finds no starExpr
                // and breaks, so commas is cut from 2 back to 1.
                if (!inputEnded)
                {
                    MatcherOps.SetLength(exprs, counts!.exprs);
                    MatcherOps.SetLength(commas, counts.commas);
                }

                // After the loop, the optional trailing COMMA is tried on its own, with a fresh
                // Save.
                c.c.Rollback();
                c.c.Save();
                // If no token is left, there is no trailing comma, and the node is built with
                // comma still null.
                if (!c.c.MoveNext())
                {
                    c.c.SyncParent();
                    return CreateStarExprs(exprs, commas, comma);
                }

                bool trailingMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType));
                // A matched trailing COMMA is stored apart from the commas list, in the comma
                // argument.
                if (trailingMatched)
                {
                    this.MλMatched(c.c.Value);
                    comma = c.c.Value;
                    c.c.SyncParent();
                    return CreateStarExprs(exprs, commas, comma);
                }

                this.MλFailed(c.c.Value);
            }

            // A token that is not a COMMA lands here. The rule still succeeds, with the
            // expressions gathered so far and no trailing comma.
            c.c.Restore();
            c.c.SyncParent();
            return CreateStarExprs(exprs, commas, comma);
        }

        // : ⟨ yieldExpr ⋆ $ ⟩ ;
        public PyYieldExpr ParseYieldExpr(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            int matchStart = 0;
            PyYieldExpr? n = null;
            PyYieldExpr? yieldexpr = default;

            // This public entry point allocates the cursor over an IEnumerable of tokens through
            // AllocOps, instead of over a fragment.
            if (AllocOps.MλAlloc(s, ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                n = this.YieldExpr(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    yieldexpr = n;
                    // This is the $ in the grammar: the parse is accepted only if MoveNext finds
                    // no further token, so "yield x )" fails as a whole even though YieldExpr
                    // matched its start.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return yieldexpr;
                    }
                }
            }

            c.c.Reset(matchStart);

            // Any failure, including leftover tokens, gives the default PyYieldExpr rather than a
            // partial node.
            return default(PyYieldExpr);
        }

        // :
        // | ⟨ yieldExprFrom ⟩
        // | ⟨ yieldExprStar ⟩ ;
        private PyYieldExpr YieldExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyYieldExprFrom? n = null;
            PyYieldExprFrom? yieldexprfrom = default;
            Fragment<Token> x;

            // yieldExprFrom is tried first because YieldExprStar succeeds as soon as YIELD
            // matches. If the star form came first, it could take the YIELD of "yield from x" and
            // leave FROM unconsumed.
            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                n = this.YieldExprFrom(x);
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    yieldexprfrom = n;
                    c.c.SyncParent();
                    return yieldexprfrom;
                }
            }

            c.c.Reset(matchStart);

            PyYieldExprStar? n0 = null;
            PyYieldExprStar? yieldexprstar = default;

            // The second alternative restarts from the same fragment after the reset above.
            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                n0 = this.YieldExprStar(x);
                if (FailOps.MλIsFail(n0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    yieldexprstar = n0;
                    c.c.SyncParent();
                    return yieldexprstar;
                }
            }

            c.c.Reset(matchStart);

            return default(PyYieldExpr);
        }

        // : ⟨ YIELD ⋆ FROM ⋆ expr ⟩ ;
        private PyYieldExprFrom YieldExprFrom(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            Token? yieldToken = default;
            Token? fromToken = default;
            PyExpr? n = null;
            PyExpr? expr = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // YIELD and FROM must be the next two tokens, in that order. Exactly one
                    // expression follows them, parsed by Expr rather than by StarExprs.
                    bool yieldMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._YIELD, this, default(RObjectType));
                    if (!yieldMatched)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        yieldToken = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            bool fromMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._FROM_, this, default(RObjectType));
                            if (!fromMatched)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                fromToken = c.c.Value;
                                c.c.Save();
                                // If Expr fails after a valid YIELD FROM, the whole rule resets
                                // and returns default, so YieldExpr goes on to try the star form.
                                n = this.Expr(c.c.CreateFragment());
                                if (FailOps.MλIsFail(n))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    expr = n;
                                    c.c.SyncParent();
                                    return CreateYieldExprFrom(yieldToken, fromToken, expr);
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(matchStart);

            return default(PyYieldExprFrom);
        }

        // : ⟨ YIELD ⋆ starExprs ? ⟩ ;
        private PyYieldExprStar YieldExprStar(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            Token? yieldToken = default;
            PyStarExprs? n = null;
            PyStarExprs? exprs = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                // A missing or wrong YIELD token makes this rule return default early, after
                // resetting to matchStart.
                if (!c.c.MoveNext())
                {
                    c.c.Reset(matchStart);
                    return default(PyYieldExprStar);
                }

                bool yieldMatched = c.c.Value is not null && c.c.Value.MλMatch(Tokens._YIELD, this, default(RObjectType));
                if (!yieldMatched)
                {
                    this.MλFailed(c.c.Value);
                    c.c.Reset(matchStart);
                    return default(PyYieldExprStar);
                }

                this.MλMatched(c.c.Value);
                yieldToken = c.c.Value;
                c.c.Save();
                // The expression list is tried only when CheckNoNewLine passes right after YIELD.
                if (!NullableFailOps.MλIsFail(CheckNoNewLine(ref c.c)))
                {
                    c.c.Save();
                    // starExprs is optional here. If it fails, the method does not fail but falls
                    // through to the final return with exprs still null.
                    n = this.StarExprs(c.c.CreateFragment());
                    if (FailOps.MλIsFail(n))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        exprs = n;
                        c.c.SyncParent();
                        return CreateYieldExprStar(yieldToken, exprs);
                    }
                }
            }

            // A bare "yield" ends here, with the node built from the YIELD token and a null exprs.
            // Once YIELD has matched, this rule never returns default.
            c.c.Restore();
            c.c.SyncParent();
            return CreateYieldExprStar(yieldToken, exprs);
        }

        // : ⟨ starExpr ⋆ $ ⟩ ;
        public PyStarExpr ParseStarExpr(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            int matchStart = 0;
            PyStarExpr? n = null;
            PyStarExpr? starexpr = default;

            // Same wrapper as ParseYieldExpr, here around StarExpr, so the whole token sequence
            // must form one starred or plain expression.
            if (AllocOps.MλAlloc(s, ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                n = this.StarExpr(c.c.CreateFragment());
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    starexpr = n;
                    // The parse succeeds only at the end of input; in "a , b" the COMMA is left
                    // over after StarExpr, so the parse fails.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return starexpr;
                    }
                }
            }

            c.c.Reset(matchStart);

            return default(PyStarExpr);
        }

        // :
        // | ⟨ starExprStar ⟩
        // | ⟨ starExprExpr ⟩ ;
        private PyStarExpr StarExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int matchStart = 0;
            PyStarExprStar? n = null;
            PyStarExprStar? starexprstar = default;
            Fragment<Token> x;

            // The starred form is tried first, then the plain expression form, and the first one
            // that matches is returned directly as the PyStarExpr.
            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                n = this.StarExprStar(x);
                if (FailOps.MλIsFail(n))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    starexprstar = n;
                    c.c.SyncParent();
                    return starexprstar;
                }
            }

            // This reset before the second try lets StarExprExpr see the same first token that
            // StarExprStar rejected.
            c.c.Reset(matchStart);

            PyStarExprExpr? n0 = null;
            PyStarExprExpr? starexprexpr = default;

            if (s.MλAlloc(ref c))
            {
                matchStart = c.c.RootIndex;
                c.c.Save();
                x = c.c.CreateFragment();
                n0 = this.StarExprExpr(x);
                if (FailOps.MλIsFail(n0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    starexprexpr = n0;
                    c.c.SyncParent();
                    return starexprexpr;
                }
            }

            c.c.Reset(matchStart);

            // Both forms failed; StarExprs and ParseStarExpr treat this default as a failed match.
            return default(PyStarExpr);
        }
    }
}
