/*
 * Recursive-descent rules over a token stream for an _LPAR-delimited expression followed by one or
 * more for-in-if clauses, and for argument tails with optional arguments, trailing comma and
 * backslash. Each rule gets a cursor from its input fragment, records its start index, and hands a
 * fresh fragment to each sub-rule. A sub-rule's success is kept with Sync then Commit and its
 * failure undone with Rollback; a rule that fails as a whole resets to its start and returns
 * default, which callers test with MλIsFail. Optional parts are tried first and, after a later
 * failure, retried once without them, with a bit in a local flags word recording the retry. The
 * public Parse methods wrap a rule and accept only when no token remains afterwards.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Matches _LPAR, Expr, a passing StopIfMatchToken check against kind 79, ForIfClauses,
        /// then _RPAR in that order, and builds the node from the two delimiter tokens, the
        /// expression and the clauses. Any miss falls to L1, resets to start and returns default,
        /// including running out of tokens before either delimiter.
        /// </summary>
        private PyGenExpExp GenExpExp(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token openParen = default;
            // Each sub-rule has a ...Result local holding the raw attempt and a second local that
            // is assigned only on success and passed to the builder.
            PyExpr exprResult = default;
            PyExpr expr = default;
            PyForIfClauses clausesResult = default;
            PyForIfClauses clauses = default;
            Token closeParen = default;
            // If the fragment yields no cursor, nothing below runs and control falls through to
            // L1.
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        !
                        (cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
                    )
                    {
                        MλFailed(cursor.c.Value);
                        goto L1;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        openParen = cursor.c.Value;
                        // This save point lets a failed Expr be rolled back to just after _LPAR;
                        // on success Sync then Commit keeps the tokens Expr consumed.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        exprResult = Expr(fragment);
                        if (exprResult.MλIsFail())
                        {
                            cursor.c.Rollback();
                            goto L1;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            expr = exprResult;
                            // StopIfMatchToken works on the cursor itself rather than on a
                            // fragment; the clauses are parsed only when it does not report
                            // failure, otherwise the rule fails at L1.
                            if (
                                !
                                StopIfMatchToken(ref cursor.c, 79).MλIsFail()
                            )
                            {
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                clausesResult = ForIfClauses(fragment);
                                if (clausesResult.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                    goto L1;
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    clauses = clausesResult;
                                    // _RPAR must be the very next token after the last clause; if
                                    // the tokens end here, neither branch runs and control reaches
                                    // L1.
                                    if (cursor.c.MoveNext())
                                    {
                                        if (
                                            !
                                            (cursor.c.Value != null
                                            && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                                        )
                                        {
                                            MλFailed(cursor.c.Value);
                                            goto L1;
                                        }
                                        else
                                        {
                                            MλMatched(cursor.c.Value);
                                            closeParen = cursor.c.Value;
                                            goto L0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared failure exit: every unmatched step jumps or falls here, the cursor goes back
            // to the index recorded at entry, and default is returned.
            L1:
            cursor.c.Reset(start);
            goto L2;
            // Success exit, reached only after _RPAR matched.
            L0:
            cursor.c.SyncParent();
            return CreateGenExpExp(openParen, expr, clauses, closeParen);
            L2:
            return default;
        }

        /// <summary>
        /// Runs ForIfClauses over a whole token sequence and returns the clauses only if every
        /// token was consumed. For example, if the rule stops with one token still unread, MoveNext
        /// below returns true, control reaches L1 and default is returned even though the clauses
        /// themselves parsed.
        /// </summary>
        public PyForIfClauses ParseForIfClauses(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default;
            int start = 0;
            PyForIfClauses clausesResult = default;
            PyForIfClauses clauses = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                clausesResult = ForIfClauses(fragment);
                if (clausesResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    clauses = clausesResult;
                    // MoveNext returning false means no token is left; SyncParent is called here,
                    // before the jump, because L0 only returns.
                    if (! cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            return clauses;
            L2:
            return default;
        }

        /// <summary>
        /// Matches one or more ForIfClause in a row: the first is required and the loop keeps
        /// taking clauses until one fails. For two clauses followed by the end of input, the first
        /// is added before the loop, the loop adds the second, the third attempt fails, and the
        /// list holds two entries.
        /// </summary>
        private PyForIfClauses ForIfClauses(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            PyForIfClause first = default;
            IList<PyForIfClause> clauses = default;
            PyForIfClause next = default;
            int count = 0;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                first = ForIfClause(fragment);
                if (first.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // AddBinding takes the list by ref, so the list is created by the first add;
                    // count is re-read after each add and later passed to SetLength.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, first);
                    count = clauses == null ? 0 : clauses.Count;
                    while (true)
                    {
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        next = ForIfClause(fragment);
                        // A failed attempt is rolled back so the tokens it examined are not
                        // consumed; breaking out here is the normal end of the loop, not a failure
                        // of the rule.
                        if (next.MλIsFail())
                        {
                            cursor.c.Rollback();
                            break;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, next);
                            count = clauses == null ? 0 : clauses.Count;
                        }
                    }
                    // SetLength fixes the list to the count recorded after the last successful
                    // clause before the node is built.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(clauses, count);
                    goto L0;
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return CreateForIfClauses(clauses);
            L2:
            return default;
        }

        /// <summary>
        /// Runs IfDisjunction over a complete token sequence; if the rule fails or any token is
        /// left after it, the result is default.
        /// </summary>
        public PyIfFExpr ParseIfDisjunction(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default;
            int start = 0;
            PyIfFExpr ifResult = default;
            PyIfFExpr ifExpr = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                ifResult = IfDisjunction(fragment);
                if (ifResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    ifExpr = ifResult;
                    if (! cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            return ifExpr;
            L2:
            return default;
        }

        /// <summary>
        /// Matches an _IF_ token followed by a Disjunction as the condition; both parts are
        /// required, and the node carries the keyword token and the condition.
        /// </summary>
        private PyIfFExpr IfDisjunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token ifToken = default;
            PyFExpr conditionResult = default;
            PyFExpr condition = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        !
                        (cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._IF_, this, default(RObjectType)))
                    )
                    {
                        MλFailed(cursor.c.Value);
                        goto L1;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        ifToken = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        conditionResult = Disjunction(fragment);
                        if (conditionResult.MλIsFail())
                        {
                            cursor.c.Rollback();
                            goto L1;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            condition = conditionResult;
                            goto L0;
                        }
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return CreateIfFExpr(ifToken, condition);
            L2:
            return default;
        }

        /// <summary>
        /// Matches an optional Async, then _FOR, StarTargets, _IN, a Disjunction as the iterable,
        /// and zero or more IfDisjunction filters. Bit 0 of flags records whether the form without
        /// Async has been tried: Async is attempted first, and any later miss reaches L1, which on
        /// the first visit restores the cursor, puts back the saved asyncKeyword and retries from
        /// L0. Example: when the first token is _FOR, Async fails, L1 sets bit 0 and restarts, and
        /// the clause then matches with asyncKeyword left default.
        /// </summary>
        private PyForIfClause ForIfClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            uint flags = 0;
            int start = 0;
            PyAsync asyncResult = default;
            PyAsync asyncKeyword = default;
            Token forToken = default;
            PyStarTargets targetsResult = default;
            PyStarTargets targets = default;
            Token inToken = default;
            PyFExpr iterableResult = default;
            PyFExpr iterable = default;
            PyIfFExpr ifClause = default;
            IList<PyIfFExpr> ifClauses = default;
            int ifCount = 0;
            // savedAsync holds asyncKeyword as it was before Async runs and is put back at L1 when
            // Async is dropped.
            PyAsync savedAsync = asyncKeyword;
            if (! s.MλAlloc(ref cursor))
            {
                goto L1;
            }
            start = cursor.c.RootIndex;
            // Outer save point; Restore at L1 goes back to it for the retry without Async, and the
            // Rollback at the final failure discards it.
            cursor.c.Save();
            // 4294967294u is ~1u, so this clears bit 0 to mark the retry without Async as not yet
            // taken.
            flags &= 4294967294u;
            savedAsync = asyncKeyword;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            asyncResult = Async(fragment);
            if (asyncResult.MλIsFail())
            {
                cursor.c.Rollback();
                // A missing Async is not fatal: L1 retries the clause without it.
                goto L1;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            asyncKeyword = asyncResult;
            L0:
            if (cursor.c.MoveNext())
            {
                if (
                    !
                    (cursor.c.Value != null
                    && cursor.c.Value.MλMatch(Tokens._FOR, this, default(RObjectType)))
                )
                {
                    // The failure branches in this chain do not jump; they fall out of the nested
                    // ifs to L1, which decides whether to retry or give up.
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    forToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    targetsResult = StarTargets(fragment);
                    if (targetsResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        targets = targetsResult;
                        if (cursor.c.MoveNext())
                        {
                            if (
                                !
                                (cursor.c.Value != null
                                && cursor.c.Value.MλMatch(Tokens._IN, this, default(RObjectType)))
                            )
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                inToken = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                iterableResult = Disjunction(fragment);
                                if (iterableResult.MλIsFail())
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    iterable = iterableResult;
                                    // ifClauses is still null here, so ifCount starts at 0; if no
                                    // filter matches, ifClauses stays null and is passed as null
                                    // to CreateForIfClause.
                                    ifCount = ifClauses == null ? 0 : ifClauses.Count;
                                    while (true)
                                    {
                                        cursor.c.Save();
                                        fragment = cursor.c.CreateFragment();
                                        // Each filter is its own IfDisjunction; a failed attempt
                                        // is rolled back and ends the loop without failing the
                                        // clause.
                                        ifClause = IfDisjunction(fragment);
                                        if (ifClause.MλIsFail())
                                        {
                                            cursor.c.Rollback();
                                            break;
                                        }
                                        else
                                        {
                                            cursor.c.Sync();
                                            cursor.c.Commit();
                                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ifClauses, ifClause);
                                            ifCount = ifClauses == null ? 0 : ifClauses.Count;
                                        }
                                    }
                                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(ifClauses, ifCount);
                                    goto L2;
                                }
                            }
                        }
                    }
                }
            }
            // Retry-or-fail point for every miss after the outer save. On the second visit bit 0
            // is set, so the outer save point is rolled back, the cursor reset to start and
            // default returned.
            L1:
            if ((flags & 1u)==0u)
            {
                flags |= 1u;
                cursor.c.Restore();
                asyncKeyword = savedAsync;
                goto L0;
            }
            cursor.c.Rollback();
            cursor.c.Reset(start);
            goto L3;
            L2:
            cursor.c.SyncParent();
            return CreateForIfClause(asyncKeyword, forToken, targets, inToken, iterable, ifClauses);
            L3:
            return default;
        }

        /// <summary>
        /// Matches a single _ASYNC token and wraps it; a different token or no token at all fails
        /// and resets the cursor.
        /// </summary>
        private PyAsync Async(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            Token asyncToken = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        !
                        (cursor.c.Value != null
                        && cursor.c.Value.MλMatch(Tokens._ASYNC, this, default(RObjectType)))
                    )
                    {
                        MλFailed(cursor.c.Value);
                        goto L1;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        asyncToken = cursor.c.Value;
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return CreateAsync(asyncToken);
            L2:
            return default;
        }

        /// <summary>
        /// Computes with ThereIsNewLine whether a new line comes first, then runs the two-argument
        /// overload with that value and returns its result unchanged; the value the overload writes
        /// back into startWithNl is not used here.
        /// </summary>
        private PyTailArguments TailArguments(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            bool newLine = false;
            bool startWithNl = false;
            PyTailArguments tailResult = default;
            PyTailArguments tail = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                // ThereIsNewLine takes the cursor by ref, and its bool result is tested with
                // MλIsFail before use.
                newLine = ThereIsNewLine(ref cursor.c);
                if (!newLine.MλIsFail())
                {
                    startWithNl = newLine;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    tailResult = TailArguments(fragment, ref startWithNl);
                    if (tailResult.MλIsFail())
                    {
                        cursor.c.Rollback();
                        goto L1;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        tail = tailResult;
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return tail;
            L2:
            return default;
        }

        /// <summary>
        /// Matches a token of kind 61, stored as lpar, only when startWithNl is false, then
        /// optional Arguments, a required _RPAR, an optional _BACKSLASH, and two end checks:
        /// StopIfMatchToken against kind 60 and ThereIsNewLine, whose out value goes back to the
        /// caller through startWithNl. Bit 1 of flags marks the form without Arguments as tried and
        /// bit 0 the form without the backslash. Failures fall back in order: drop the backslash
        /// (L2), then drop the arguments (L3), then reset and return default (L4). Example: when
        /// Arguments fails, L3 sets bit 1, restores to just after lpar and tries _RPAR at L0 with
        /// arguments left default.
        /// </summary>
        private PyTailArguments TailArguments(in Fragment<Token> s, ref bool startWithNl)
        {
            CursorForFragment<Token> cursor = default;
            uint flags = 0;
            int start = 0;
            Token lparResult = default;
            Token lpar = default;
            PyArguments argumentsResult = default;
            PyArguments arguments = default;
            Token rpar = default;
            Token backslash = default;
            // These saved copies are what L2 and L3 put back when an optional part is dropped, so
            // a dropped part always reaches the builder as default.
            Token savedBackslash = backslash;
            PyArguments savedArguments = arguments;
            if (! s.MλAlloc(ref cursor))
            {
                goto L2;
            }
            start = cursor.c.RootIndex;
            if (! cursor.c.MoveNext())
            {
                goto L4;
            }
            // Kind 61 is accepted only when the condition !startWithNl holds, so a new line
            // reported before the tail keeps this rule from matching.
            lparResult = MatchTokenAndCondition(ref cursor.c, 61, ! startWithNl);
            if (lparResult.MλIsFail())
            {
                goto L4;
            }
            lpar = lparResult;
            cursor.c.Save();
            // 4294967293u is ~2u, clearing bit 1 before the optional Arguments is tried.
            flags &= 4294967293u;
            savedArguments = arguments;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            argumentsResult = Arguments(fragment);
            if (argumentsResult.MλIsFail())
            {
                cursor.c.Rollback();
                goto L3;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            arguments = argumentsResult;
            // Reached first with arguments parsed and again, via L3, with them skipped; _RPAR must
            // follow in both cases.
            L0:
            if (! cursor.c.MoveNext())
            {
                goto L3;
            }
            if (
                !
                (cursor.c.Value != null
                && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
            )
            {
                MλFailed(cursor.c.Value);
                goto L3;
            }
            MλMatched(cursor.c.Value);
            rpar = cursor.c.Value;
            // Save point for the optional backslash; Restore at L2 returns here when the backslash
            // is dropped.
            cursor.c.Save();
            // If no token follows _RPAR, bit 0 is set at once, because there is no backslash to
            // drop on a later failure.
            if (! cursor.c.MoveNext())
            {
                flags |= 1u;
            }
            else
            {
                flags &= 4294967294u;
                savedBackslash = backslash;
                if (
                    !
                    (cursor.c.Value != null
                    && cursor.c.Value.MλMatch(Tokens._BACKSLASH, this, default(RObjectType)))
                )
                {
                    MλFailed(cursor.c.Value);
                    // A token other than _BACKSLASH jumps to L2, which restores to the save point
                    // and reruns the end checks without consuming that token.
                    goto L2;
                }
                MλMatched(cursor.c.Value);
                backslash = cursor.c.Value;
            }
            // Both end checks must pass; because of the short-circuit, ThereIsNewLine and its
            // write to startWithNl run only when StopIfMatchToken does not fail.
            L1:
            if (!StopIfMatchToken(ref cursor.c, 60).MλIsFail()
                && !ThereIsNewLine(ref cursor.c, out startWithNl).MλIsFail())
            {
                goto L5;
            }
            // On a visit with bit 0 clear the backslash is dropped and the end checks rerun;
            // otherwise the backslash save point is rolled back and control falls into L3.
            L2:
            if ((flags & 1u)==0u)
            {
                cursor.c.Restore();
                flags |= 1u;
                backslash = savedBackslash;
                goto L1;
            }
            cursor.c.Rollback();
            // On a visit with bit 1 clear the cursor goes back to just after lpar and the rule
            // retries without arguments; otherwise the outer save point is rolled back and control
            // falls into the reset at L4.
            L3:
            if ((flags & 2u)==0u)
            {
                flags |= 2u;
                cursor.c.Restore();
                arguments = savedArguments;
                goto L0;
            }
            cursor.c.Rollback();
            L4:
            cursor.c.Reset(start);
            goto L6;
            L5:
            cursor.c.SyncParent();
            return CreateTailArguments(lpar, arguments, rpar, backslash);
            L6:
            return default;
        }

        /// <summary>
        /// Matches Args, an optional Comma, then requires ContinueIfMatchToken against kind 62 to
        /// pass. Bit 0 of flags marks the form without Comma as tried: when Comma fails, or the
        /// check after it fails, L1 restores to just after Args, puts back the saved comma and
        /// reruns the check. A second failure rolls back and returns default. Args itself has no
        /// retry, so its failure goes straight to the reset at L2.
        /// </summary>
        private PyArguments Arguments(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            uint flags = 0;
            int start = 0;
            PyArgs argsResult = default;
            PyArgs args = default;
            PyComma commaResult = default;
            PyComma comma = default;
            PyComma savedComma = comma;
            if (! s.MλAlloc(ref cursor))
            {
                goto L1;
            }
            start = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            argsResult = Args(fragment);
            if (argsResult.MλIsFail())
            {
                cursor.c.Rollback();
                goto L2;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            args = argsResult;
            // Save point taken after Args; Restore at L1 returns here so the check at L0 is
            // repeated from the token that followed Args.
            cursor.c.Save();
            flags &= 4294967294u;
            savedComma = comma;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            commaResult = Comma(fragment);
            if (commaResult.MλIsFail())
            {
                cursor.c.Rollback();
                goto L1;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            comma = commaResult;
            // The check runs directly on the cursor without a fragment and decides whether the
            // rule succeeds; it is reached both with and without the comma.
            L0:
            if (!ContinueIfMatchToken(ref cursor.c, 62).MλIsFail())
            {
                goto L3;
            }
            L1:
            if ((flags & 1u)==0u)
            {
                flags |= 1u;
                cursor.c.Restore();
                comma = savedComma;
                goto L0;
            }
            cursor.c.Rollback();
            L2:
            cursor.c.Reset(start);
            goto L4;
            L3:
            cursor.c.SyncParent();
            return CreateArguments(args, comma);
            L4:
            return default;
        }

        /// <summary>
        /// Runs Args over a complete token sequence; returns default if Args fails or any token
        /// remains after it.
        /// </summary>
        public PyArgs ParseArgs(IEnumerable<Token> s)
        {
            CursorForEnum<Token> cursor = default;
            int start = 0;
            PyArgs argsResult = default;
            PyArgs args = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                argsResult = Args(fragment);
                if (argsResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    args = argsResult;
                    if (! cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        goto L0;
                    }
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            return args;
            L2:
            return default;
        }

        /// <summary>
        /// Ordered choice between ArgsExprs and ArgsKwargs: the first alternative that succeeds is
        /// returned as the PyArgs result, and ArgsKwargs is never tried once ArgsExprs has
        /// succeeded. If ArgsExprs fails, its cursor is reset to start and the second alternative
        /// runs on the same input fragment.
        /// </summary>
        private PyArgs Args(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int start = 0;
            PyArgsExprs exprsResult = default;
            PyArgsExprs exprs = default;
            Fragment<Token> fragment = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                exprsResult = ArgsExprs(fragment);
                if (exprsResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L1;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    exprs = exprsResult;
                    goto L0;
                }
            }
            L1:
            cursor.c.Reset(start);
            goto L2;
            L0:
            cursor.c.SyncParent();
            return exprs;
            // Second alternative: the cursor is allocated again from s and start is read again
            // before ArgsKwargs runs.
            L2:
            PyArgsKwargs kwargsResult = default;
            PyArgsKwargs kwargs = default;
            if (s.MλAlloc(ref cursor))
            {
                start = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                kwargsResult = ArgsKwargs(fragment);
                if (kwargsResult.MλIsFail())
                {
                    cursor.c.Rollback();
                    goto L3;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    kwargs = kwargsResult;
                    goto L4;
                }
            }
            // Both alternatives failed; the cursor is reset and default returned.
            L3:
            cursor.c.Reset(start);
            goto L5;
            L4:
            cursor.c.SyncParent();
            return kwargs;
            L5:
            return default;
        }
    }
}
