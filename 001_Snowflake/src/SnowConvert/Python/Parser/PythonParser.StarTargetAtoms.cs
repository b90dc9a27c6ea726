/*
 * Recognises assignment-target syntax from a token stream, built from hand-written ordered-choice
 * routines that each take a token fragment and return a node, or null when nothing matches.
 * StarTarget is the top entry: it either takes a star token and recurses into itself, or goes
 * through StarTargetWithStarAtom into TargetWithStarAtom and StarAtom. StarAtom's parenthesised
 * form recurses back into TargetWithStarAtom, so nesting depth is limited only by the input. Every
 * routine follows the same cursor protocol: Save before calling a sub-rule, then Sync, Commit and
 * SyncParent when it succeeds, or Rollback when it fails, and Reset(root) before trying the next
 * alternative or returning null.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Ordered choice between a starred target and a target with a star atom; the first
        /// alternative that succeeds is returned, so a leading star is always tried first.
        /// </summary>
        private PyStarTarget StarTarget(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var star = StarTargetStar(in fragment);
                if (star.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return star;
                }
            }

            // Resets to the fragment's root so the second alternative re-reads from the same
            // starting token as the first.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var withStarAtom = StarTargetWithStarAtom(in fragment);
                if (withStarAtom.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return withStarAtom;
                }
            }

            cursor.c.Reset(root);
            // Null means neither alternative matched; callers treat this as failure.
            return null;
        }

        /// <summary>
        /// Matches the star token, then recursively matches a whole StarTarget after it, so a run
        /// of several stars nests one PyStarTargetStar per star.
        /// </summary>
        private PyStarTargetStar StarTargetStar(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token star = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    // The null check guards MλMatch; a null Value counts as a mismatch and is
                    // reported through MλFailed.
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        star = cursor.c.Value;
                        // The token after the star is checked with StopIfMatchToken using the
                        // code's fixed argument; only when that check does not fail does the
                        // recursive target get parsed.
                        if (!StopIfMatchToken(ref cursor.c, 65).MλIsFail())
                        {
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            // The recursion goes back through StarTarget, so the operand of a star
                            // may itself be starred or be any target with a star atom.
                            var target = StarTarget(in fragment);
                            if (target.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateStarTargetStar(star, target);
                            }
                        }
                    }
                }
            }

            // Reached when no token is available, the first token is not a star, the stop check
            // fails or the recursive target fails; nothing is consumed.
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses an optional leading backslash token followed by a TargetWithStarAtom, trying the
        /// form with the backslash first and then the form without it. The outer Save marks the
        /// start of the fragment so Restore can rewind to it for the second attempt.
        /// </summary>
        private PyStarTargetWithStarAtom StarTargetWithStarAtom(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            // Becomes true once the "no backslash" attempt has been set up; it ends the retry loop
            // after at most two attempts.
            bool optionDone = false;
            int root = 0;
            Token backslash = null;
            // Whether the next loop pass should try to parse the target at the current position.
            bool tryTarget;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                // An exhausted fragment skips the backslash attempt and goes straight to the
                // target attempt, which is then the final one.
                if (!cursor.c.MoveNext())
                {
                    optionDone = true;
                    tryTarget = true;
                }
                else
                {
                    bool matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BACKSLASH, this, default(RObjectType));
                    // A token other than a backslash does not end the rule; it only means the
                    // first pass skips the target and the loop moves on to the no-backslash form.
                    if (!matched)
                    {
                        MλFailed(cursor.c.Value);
                        tryTarget = false;
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        backslash = cursor.c.Value;
                        tryTarget = true;
                    }
                }
            }
            else
            {
                tryTarget = false;
            }

            // At most two passes: the first after a matched backslash, the second from the
            // restored start with no backslash. For example, with a backslash followed by a valid
            // target, the first pass returns with backslash set; with just a target, the first
            // pass is skipped and the second one succeeds.
            while (true)
            {
                if (tryTarget)
                {
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var target = TargetWithStarAtom(in fragment);
                    if (!target.MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateStarTargetWithStarAtom(backslash, target);
                    }

                    cursor.c.Rollback();
                }

                // Stops the loop once the no-backslash form has also been tried.
                if (optionDone)
                    break;

                // Rewinds to the position saved before the backslash test, so the target parse
                // starts at the fragment's first token.
                cursor.c.Restore();
                optionDone = true;
                backslash = null;
                tryTarget = true;
            }

            // Rollback matches the Save taken before the backslash test, then Reset returns to the
            // root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice among three target shapes: the dot form, then the brace form, then the
        /// star-atom form. The order matters because the first success wins and later alternatives
        /// are never tried after it.
        /// </summary>
        private PyTargetWithStarAtom TargetWithStarAtom(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Each alternative gets a fresh fragment taken after Save, so a failed attempt can
                // be rolled back without affecting the next one.
                var dot = TWSADot(in fragment);
                if (dot.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dot;
                }
            }

            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var brace = TWSABrace(in fragment);
                if (brace.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return brace;
                }
            }

            // Same reset as after the dot attempt, so the star-atom alternative also starts at the
            // root.
            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var star = TWSAStar(in fragment);
                if (star.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return star;
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a successful TPrimaryDotName result in a PyTWSADot node; any failure leaves the
        /// position at the root and returns null.
        /// </summary>
        private PyTWSADot TWSADot(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var dotName = TPrimaryDotName(in fragment);
                if (dotName.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTWSADot(dotName);
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a successful TPrimaryBracedSlices result in a PyTWSABrace node, using the same
        /// single-alternative pattern as TWSADot.
        /// </summary>
        private PyTWSABrace TWSABrace(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var bracedSlices = TPrimaryBracedSlices(in fragment);
                if (bracedSlices.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTWSABrace(bracedSlices);
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps a StarAtom result in a PyTWSAStar node, which is the last choice in
        /// TargetWithStarAtom.
        /// </summary>
        private PyTWSAStar TWSAStar(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var starAtom = StarAtom(in fragment);
                if (starAtom.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTWSAStar(starAtom);
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Ordered choice among four atoms: a plain name, a parenthesised single target, a
        /// parenthesised tuple sequence and a bracketed list sequence. The parenthesised target is
        /// tried before the parenthesised sequence, so input that fits both is returned as
        /// PyStarAtomPTarget.
        /// </summary>
        private PyStarAtom StarAtom(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // StarAtomName succeeds whenever Name does, so a bare name never reaches the
                // bracketed alternatives.
                var name = StarAtomName(in fragment);
                if (name.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return name;
                }
            }

            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var parenTarget = StarAtomPTarget(in fragment);
                if (parenTarget.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return parenTarget;
                }
            }

            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Reached only when StarAtomPTarget failed; this alternative also accepts an empty
                // pair of parentheses.
                var parenStar = StarAtomPStar(in fragment);
                if (parenStar.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return parenStar;
                }
            }

            cursor.c.Reset(root);

            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Last alternative; a failure here makes StarAtom return null after the reset
                // below.
                var bracketStar = StarAtomBStar(in fragment);
                if (bracketStar.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return bracketStar;
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Adapts a Name result into a PyStarAtomName node so that it can be returned as a
        /// PyStarAtom.
        /// </summary>
        private PyStarAtomName StarAtomName(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var name = Name(in fragment);
                if (name.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateStarAtomName(name);
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches a left parenthesis, one TargetWithStarAtom and a right parenthesis, in that
        /// order. A missing token or a wrong token at any point resets to the root and returns
        /// null.
        /// </summary>
        private PyStarAtomPTarget StarAtomPTarget(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int root = 0;
            Token lparen = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    bool opened = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens.LPAR, this, default(RObjectType));
                    if (!opened)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        lparen = cursor.c.Value;
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        // Recursing into TargetWithStarAtom allows nested parenthesised targets,
                        // each layer consuming one matching pair of parentheses.
                        var target = TargetWithStarAtom(in fragment);
                        if (target.MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            // After the inner target has been committed, the closing token is read
                            // directly from this cursor; SyncParent is deferred until it matches,
                            // so a missing right parenthesis still leads to the reset below.
                            if (cursor.c.MoveNext())
                            {
                                bool closed = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens.RPAR, this, default(RObjectType));
                                if (!closed)
                                {
                                    MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    MλMatched(cursor.c.Value);
                                    var rparen = cursor.c.Value;
                                    // The node keeps both parenthesis tokens along with the inner
                                    // target.
                                    cursor.c.SyncParent();
                                    return CreateStarAtomPTarget(lparen, target, rparen);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches a left parenthesis, an optional StarTargetsTupleSeq and a right parenthesis. It
        /// first tries the form with a sequence, then rewinds to just after the left parenthesis
        /// and tries the empty form. For example, tokens LPAR, sequence, RPAR return a node with
        /// targets set, and LPAR, RPAR return one with targets null.
        /// </summary>
        private PyStarAtomPStar StarAtomPStar(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            bool optionDone = false;
            int root = 0;
            Token lparen = null;
            // Stays null when the empty-parentheses form is the one that matches, so the created
            // node carries no sequence.
            PyStarTargetsTupleSeq targets = null;
            bool tryClose;
            if (!s.MλAlloc(ref cursor))
            {
                tryClose = false;
            }
            else
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }

                bool opened = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens.LPAR, this, default(RObjectType));
                if (!opened)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }

                MλMatched(cursor.c.Value);
                lparen = cursor.c.Value;
                // Two saves: the inner one is consumed by the sequence attempt (Commit or
                // Rollback), and the outer one stays as the rewind point just after the left
                // parenthesis for Restore and the final Rollback.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var sequence = StarTargetsTupleSeq(in fragment);
                if (sequence.MλIsFail())
                {
                    // A failed sequence skips the closing-token test in the first pass; the loop
                    // then tries the empty form instead.
                    cursor.c.Rollback();
                    tryClose = false;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    targets = sequence;
                    tryClose = true;
                }
            }

            // At most two passes. The first tests for the closing token after a parsed sequence.
            // The second, after Restore, tests for it directly after the left parenthesis. A
            // sequence that parses but is not followed by a right parenthesis also falls through
            // to the empty form.
            while (true)
            {
                // Short-circuit order matters: MoveNext is called only when a close is being
                // attempted, so no token is consumed on a skipped pass.
                if (tryClose && cursor.c.MoveNext())
                {
                    bool closed = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens.RPAR, this, default(RObjectType));
                    if (closed)
                    {
                        MλMatched(cursor.c.Value);
                        var rparen = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateStarAtomPStar(lparen, targets, rparen);
                    }

                    MλFailed(cursor.c.Value);
                }

                if (optionDone)
                    break;

                // The flag is set before Restore so that the next failure breaks out of the loop
                // instead of retrying again.
                optionDone = true;
                cursor.c.Restore();
                targets = null;
                tryClose = true;
            }

            // Discards the outer save taken after the left parenthesis, then returns to the
            // fragment's root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Same two-pass shape as StarAtomPStar, but with bracket tokens and a StarTargetsListSeq.
        /// For example, LBRACKET, sequence, RBRACKET keep the sequence, while LBRACKET, RBRACKET
        /// give a node whose targets are null.
        /// </summary>
        private PyStarAtomBStar StarAtomBStar(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            bool optionDone = false;
            int root = 0;
            Token lbracket = null;
            PyStarTargetsListSeq targets = null;
            bool tryClose;
            if (!s.MλAlloc(ref cursor))
            {
                tryClose = false;
            }
            else
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }

                bool opened = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LBRACKET, this, default(RObjectType));
                if (!opened)
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }

                MλMatched(cursor.c.Value);
                lbracket = cursor.c.Value;
                // As in StarAtomPStar, the outer save marks the position just after the left
                // bracket and the inner one belongs to the sequence attempt.
                cursor.c.Save();
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var sequence = StarTargetsListSeq(in fragment);
                if (sequence.MλIsFail())
                {
                    cursor.c.Rollback();
                    tryClose = false;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    targets = sequence;
                    tryClose = true;
                }
            }

            // The first pass closes after the parsed list sequence; the second closes straight
            // after the restored left bracket.
            while (true)
            {
                if (tryClose && cursor.c.MoveNext())
                {
                    bool closed = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RBRACKET, this, default(RObjectType));
                    if (closed)
                    {
                        MλMatched(cursor.c.Value);
                        var rbracket = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateStarAtomBStar(lbracket, targets, rbracket);
                    }

                    MλFailed(cursor.c.Value);
                }

                if (optionDone)
                    break;

                optionDone = true;
                cursor.c.Restore();
                targets = null;
                tryClose = true;
            }

            // Both passes failed to find a right bracket, so the outer save is dropped and the
            // position goes back to the root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Public entry point that takes any token enumerable, parses one SingleTarget and succeeds
        /// only if every token was consumed. For example, tokens forming a target and then one
        /// extra token still parse the target, but MoveNext finds the extra token, so the method
        /// returns null.
        /// </summary>
        public PySingleTarget ParseSingleTarget(IEnumerable<Token> s)
        {
            var cursor = default(CursorForEnum<Token>);
            int root = 0;
            if (AllocOps.MλAlloc(s, ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var target = SingleTarget(in fragment);
                if (target.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // MoveNext returning false is the end-of-input check; any leftover token makes
                    // the whole parse fail.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return target;
                    }
                }
            }

            // Reached when SingleTarget fails, when tokens remain after it, or when the allocation
            // fails.
            cursor.c.Reset(root);
            return null;
        }
    }
}
