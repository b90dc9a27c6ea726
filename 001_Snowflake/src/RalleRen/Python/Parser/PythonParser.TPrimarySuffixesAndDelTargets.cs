/*
 * Parses Python target suffixes and builds PyDelTarget nodes, as backtracking recursive-descent
 * rules over a token cursor. Each rule allocates a cursor from its input fragment, records
 * RootIndex as a mark, and runs each sub-rule on a child fragment between Save and either Rollback
 * on failure or Sync and Commit on success. A rule that succeeds calls SyncParent before returning
 * its node; a rule that fails resets to the mark and returns null. The generator-expression, call,
 * dot-name and braced-slice rules accept a match only when a check against token kinds 61, 75 and
 * 58 succeeds after it. DelTarget tries its dot-name, braced-slice and atom forms in that order.
 */
namespace Snowflake.SnowConvert.Python.Parser;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;

public partial class PythonParser : BaseParser<PySource>
{
    /// <summary>
    /// Tests one token against a kind and reports the outcome to the runtime: MλMatched on success,
    /// MλFailed otherwise, including when the token is null, so each call makes exactly one
    /// notification.
    /// </summary>
    private bool MatchTokenKind(Token? token, Int32 kind)
    {
        if (token != null && token.MλMatch(kind, this, default(RObjectType)))
        {
            this.MλMatched(token);
            return true;
        }

        this.MλFailed(token);
        return false;
    }

    private bool MatchTPrimaryLookahead(Token? token)
    {
        // Kinds are tried in the order 61, 75, 58 and stop at the first hit, so a token of kind 58
        // causes two failure notifications before its success.
        return MatchTokenKind(token, 61) || MatchTokenKind(token, 75) || MatchTokenKind(token, 58);
    }

    /// <summary>
    /// Returns a generator expression as a suffix node only if the item one position ahead of the
    /// cursor is of kind 61, 75 or 58; otherwise the cursor goes back to the mark and null is
    /// returned.
    /// </summary>
    private PyTPSGenExp TPSGenExp(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        PyGenExp? genExp = null;
        Token? lookahead = null;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            // This save brackets the GenExp attempt: Rollback undoes it on failure, and Sync with
            // Commit keeps the tokens it consumed on success.
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyGenExp? parsed = GenExp(in fragment);
            if (parsed.MλIsFail())
            {
                cursor.c.Rollback();
                cursor.c.Reset(mark);
                return null;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            genExp = parsed;
            // With no item one position ahead, nothing can confirm the suffix, so the rule fails
            // even though GenExp succeeded.
            if (!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 1, ref lookahead))
            {
                cursor.c.Reset(mark);
                return null;
            }

            if (MatchTokenKind(lookahead, 61))
            {
                cursor.c.SyncParent();
                return CreateTPSGenExp(genExp);
            }
        }

        // Kind 61 is checked inside the block and kinds 75 and 58 here; together they are the
        // three kinds MatchTPrimaryLookahead accepts.
        if (MatchTokenKind(lookahead, 75) || MatchTokenKind(lookahead, 58))
        {
            cursor.c.SyncParent();
            return CreateTPSGenExp(genExp);
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Parses an opening token of kind 61, optional Arguments and a closing token of kind 62,
    /// accepting only when the item after the closing token passes MatchTPrimaryLookahead. It makes
    /// two passes: first with Arguments, then from just after the opening token with no arguments.
    /// </summary>
    private PyTPSPar TPSPar(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        Token? open = null;
        PyArguments? arguments = null;
        Token? close = null;
        Token? lookahead = null;

        // Shared by both passes: advances to the closing kind-62 token, records it in close, and
        // reads the item one position further into lookahead for the follow check.
        bool ClosesCall()
        {
            if (!cursor.c.MoveNext() || !MatchTokenKind(cursor.c.Value, 62))
            {
                return false;
            }

            close = cursor.c.Value;
            return Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 1, ref lookahead)
                && MatchTPrimaryLookahead(lookahead);
        }

        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (!cursor.c.MoveNext() || !MatchTokenKind(cursor.c.Value, 61))
            {
                cursor.c.Reset(mark);
                return null;
            }

            open = cursor.c.Value;
            // Saved twice: the inner point is used up by the Arguments attempt through Rollback or
            // Commit, and the outer one stays for the Restore that starts the argument-free pass
            // and for the final Rollback.
            cursor.c.Save();
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyArguments? parsed = Arguments(in fragment);
            if (parsed.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                arguments = parsed;
                // Arguments parsed, but the closing or follow check can still fail; control then
                // falls through to the retry without arguments.
                if (ClosesCall())
                {
                    cursor.c.SyncParent();
                    return CreateTPSPar(open, arguments, close);
                }
            }
        }
        else if (MatchTokenKind(lookahead, 75) || MatchTokenKind(lookahead, 58))
        {
            cursor.c.SyncParent();
            return CreateTPSPar(open, arguments, close);
        }

        // Back to just after the opening token, with arguments cleared so the second pass builds a
        // node with null arguments, which matches the opening token followed directly by the
        // closing one.
        cursor.c.Restore();
        arguments = null;
        if (ClosesCall())
        {
            cursor.c.SyncParent();
            return CreateTPSPar(open, arguments, close);
        }

        cursor.c.Rollback();
        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Parses a TPrimary followed by a DotName, and builds the node only when StopIfMatchTokenList
    /// does not fail for kinds 61, 75 and 58 afterwards; any failure resets the cursor to the mark.
    /// </summary>
    private PyTPrimaryDotName TPrimaryDotName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyTPrimary? primary = TPrimary(in fragment);
            if (primary.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                // A fresh save point for the second child, so a failed DotName rolls back only its
                // own attempt before the Reset to the mark.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                PyDotName? dotName = DotName(in fragment);
                if (dotName.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    if (!StopIfMatchTokenList(ref cursor.c, new[] { 61, 75, 58 }).MλIsFail())
                    {
                        cursor.c.SyncParent();
                        return CreateTPrimaryDotName(primary, dotName);
                    }
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Same shape as TPrimaryDotName with BracedSlices as the suffix; in between, ThereIsNewLine
    /// yields a newline flag that is passed by reference, so BracedSlices can refuse its opening
    /// token after a newline and write a new value back.
    /// </summary>
    private PyTPrimaryBracedSlices TPrimaryBracedSlices(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyTPrimary? primary = TPrimary(in fragment);
            if (primary.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                Boolean startsWithNewLine = ThereIsNewLine(ref cursor.c);
                if (!startsWithNewLine.MλIsFail())
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    PyBracedSlices? bracedSlices = BracedSlices(in fragment, ref startsWithNewLine);
                    if (bracedSlices.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (!StopIfMatchTokenList(ref cursor.c, new[] { 61, 75, 58 }).MλIsFail())
                        {
                            cursor.c.SyncParent();
                            return CreateTPrimaryBracedSlices(primary, bracedSlices);
                        }
                    }
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Parses a _DOT token, an optional token of kind 54 and a Name; if the kind-54 token is taken
    /// but Name then fails, a second pass from just after the dot tries Name without it.
    /// </summary>
    private PyDotName DotName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        Token? dot = null;
        Token? optionalToken = null;
        PyName? name = null;
        // Left unassigned here; it is only read below on the allocated path, which sets it,
        // because the else branch returns.
        Boolean canRetry;

        bool ParsesName()
        {
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyName? parsed = Name(in fragment);
            if (parsed.MλIsFail())
            {
                cursor.c.Rollback();
                return false;
            }

            cursor.c.Sync();
            cursor.c.Commit();
            name = parsed;
            return true;
        }

        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (!cursor.c.MoveNext() || !MatchTokenKind(cursor.c.Value, Tokens._DOT))
            {
                cursor.c.Reset(mark);
                return null;
            }

            dot = cursor.c.Value;
            cursor.c.Save();
            canRetry = false;
            // Example: for a dot, a kind-54 token X, then a token that Name rejects, the first
            // pass keeps X as optionalToken and fails; the retry lets Name start at X instead.
            if (cursor.c.MoveNext())
            {
                if (MatchTokenKind(cursor.c.Value, 54))
                {
                    optionalToken = cursor.c.Value;
                    canRetry = true;
                }
                else
                {
                    // Not kind 54: step back to just after the dot so Name sees this token;
                    // canRetry stays false, so there is no second pass.
                    cursor.c.Restore();
                }
            }

            if (ParsesName())
            {
                cursor.c.SyncParent();
                return CreateDotName(dot, optionalToken, name);
            }
        }
        else
        {
            // If allocation failed, there is nothing to retry.
            cursor.c.Reset(mark);
            return null;
        }

        // Only reached after the first Name attempt failed; the retry clears optionalToken so the
        // built node omits it.
        if (canRetry)
        {
            cursor.c.Restore();
            optionalToken = null;
            if (ParsesName())
            {
                cursor.c.SyncParent();
                return CreateDotName(dot, optionalToken, name);
            }
        }

        // Drops the save point set after the dot before resetting to the mark.
        cursor.c.Rollback();
        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Two alternatives over the same input: a regular parse of an opening token of kind 75, Slices
    /// and _RBRACKET, then a recovery parse where TryRecover supplies a PySliceMultiple in place of
    /// Slices. startWithNl comes in from the caller and, on the regular path, goes back out holding
    /// ThereIsNewLine's result after the closing token.
    /// </summary>
    private PyBracedSlices BracedSlices(in Fragment<Token> s, ref Boolean startWithNl)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // The opening token is accepted only when startWithNl is false, so a newline
                // reported before it makes this alternative fail.
                Token? open = MatchTokenAndCondition(ref cursor.c, 75, !startWithNl);
                if (!open.MλIsFail())
                {
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    PySlices? slices = Slices(in fragment);
                    if (slices.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext() && MatchTokenKind(cursor.c.Value, Tokens._RBRACKET))
                        {
                            Token? close = cursor.c.Value;
                            // ThereIsNewLine overwrites startWithNl here; the recovery path below
                            // leaves it unchanged.
                            if (!ThereIsNewLine(ref cursor.c, out startWithNl).MλIsFail())
                            {
                                cursor.c.SyncParent();
                                return CreateBracedSlices(open, slices, close);
                            }
                        }
                    }
                }
            }
        }

        cursor.c.Reset(mark);

        // The recovery alternative starts over from a fresh cursor on s.
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            Token previous = null;
            // The item at relative offset -1 is read into previous so it can be passed with kind
            // 75 to PreviousTokenInTheSameLine; a failed read or a failing previous value skips
            // recovery.
            if (cursor.c.MoveNext()
                && Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, -1, ref previous)
                && !previous.MλIsFail())
            {
                if (!PreviousTokenInTheSameLine(ref cursor.c, 75, previous).MλIsFail())
                {
                    Token? open = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // BracedSliceRecovery and PySliceMultiple.Factory are handed to TryRecover; a
                    // failed recovery rolls back to before its fragment.
                    PySliceMultiple? recovered = TryRecover<PySliceMultiple>(ref fragment, BracedSliceRecovery, PySliceMultiple.Factory);
                    if (recovered.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        if (cursor.c.MoveNext() && MatchTokenKind(cursor.c.Value, Tokens._RBRACKET))
                        {
                            Token? close = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateBracedSlices(open, recovered, close);
                        }
                    }
                }
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Entry point over a plain token sequence: allocates a CursorForEnum through AllocOps, runs
    /// DelTarget on a fragment of it, and returns that node unchanged, or null with the cursor
    /// reset.
    /// </summary>
    PyDelTarget? ParseDelTarget(IEnumerable<Token> s)
    {
        CursorForEnum<Token> cursor = default;
        Int32 mark = 0;
        if (AllocOps.MλAlloc(s, ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyDelTarget? target = DelTarget(in fragment);
            if (target.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return target;
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Ordered choice of three alternatives, each on a cursor freshly allocated from s after
    /// Reset(mark), so every one starts at the same position and the first success wins; input that
    /// parses as both a dot-name and a braced-slice target yields the dot-name node.
    /// </summary>
    PyDelTarget? DelTarget(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            PyDelTPrimaryDotName? dotName = DelTPrimaryDotName(in fragment);
            if (dotName.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dotName;
            }
        }

        cursor.c.Reset(mark);

        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            PyDelTPrimaryBracedSlices? bracedSlices = DelTPrimaryBracedSlices(in fragment);
            if (bracedSlices.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return bracedSlices;
            }
        }

        cursor.c.Reset(mark);

        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            PyDelTAtom? atom = DelTAtom(in fragment);
            if (atom.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return atom;
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Same wrapper as ParseDelTarget, but for the dot-name form alone.
    /// </summary>
    PyDelTPrimaryDotName? ParseDelTPrimaryDotName(IEnumerable<Token> s)
    {
        CursorForEnum<Token> cursor = default;
        Int32 mark = 0;
        if (AllocOps.MλAlloc(s, ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyDelTPrimaryDotName? dotName = DelTPrimaryDotName(in fragment);
            if (dotName.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return dotName;
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Wraps a successful TPrimaryDotName in a PyDelTPrimaryDotName.
    /// </summary>
    PyDelTPrimaryDotName? DelTPrimaryDotName(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyTPrimaryDotName? dotName = TPrimaryDotName(in fragment);
            if (dotName.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateDelTPrimaryDotName(dotName);
            }
        }

        cursor.c.Reset(mark);
        return null;
    }

    /// <summary>
    /// Braced-slice counterpart of DelTPrimaryDotName, wrapping a successful TPrimaryBracedSlices
    /// in a PyDelTPrimaryBracedSlices.
    /// </summary>
    PyDelTPrimaryBracedSlices? DelTPrimaryBracedSlices(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        Int32 mark = 0;
        if (s.MλAlloc(ref cursor))
        {
            mark = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PyTPrimaryBracedSlices? bracedSlices = TPrimaryBracedSlices(in fragment);
            if (bracedSlices.MλIsFail())
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return CreateDelTPrimaryBracedSlices(bracedSlices);
            }
        }

        cursor.c.Reset(mark);
        return null;
    }
}
