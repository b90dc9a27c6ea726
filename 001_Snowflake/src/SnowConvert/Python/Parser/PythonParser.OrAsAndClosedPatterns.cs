/*
 * Parses token sequences into Python pattern syntax nodes (or-patterns, closed patterns,
 * as-capture targets, value, group and literal patterns) by recursive descent with ordered choice.
 * Each public Parse* method wraps the private rule of the same name: it runs that rule on a
 * fragment of an IEnumerable<Token> cursor and accepts the result only when no token is left over.
 * Each private rule takes a Fragment<Token>, tries its alternatives in a fixed order and returns
 * the first one that succeeds, or null. Every attempt follows the same sequence: Save, build a
 * sub-fragment, call the sub-rule, then Rollback on failure or Sync, Commit and SyncParent on
 * success.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser
    {
        /// <summary>
        /// Ordered choice between an open sequence pattern and a plain pattern. Pattern is tried
        /// only when OpenSequencePattern fails, so any input that OpenSequencePattern accepts never
        /// produces a plain PyPattern here.
        /// </summary>
        private PyPatterns Patterns(in Fragment<Token> s)
        {
            // One cursor serves both alternatives. MλAlloc re-prepares it from the same fragment
            // for each attempt, and root records where that attempt started.
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            PyOpenSequencePattern opv = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    // Save is taken before the sub-fragment is created, so Rollback on a failed
                    // sub-rule undoes only what that sub-rule consumed.
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mopv = OpenSequencePattern(in subInput);
                    if (mopv.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        // Sync, Commit and then SyncParent make up the success sequence used by
                        // every rule in this file. SyncParent comes last, right before the return.
                        c.c.Sync();
                        c.c.Commit();
                        opv = mopv;
                        c.c.SyncParent();
                        return opv;
                    }
                }
                // Reset(root) returns the cursor to where this alternative began, so the next
                // alternative sees the same tokens.
                c.c.Reset(root);
            }
            PyPattern op = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mop = Pattern(in subInput);
                    if (mop.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        op = mop;
                        c.c.SyncParent();
                        return op;
                    }
                }
                c.c.Reset(root);
            }
            // Neither alternative matched. null is the failure value that callers check with
            // MλIsFail.
            return null;
        }

        /// <summary>
        /// Whole-input entry point for an or-pattern. It succeeds only if OrPattern matches and
        /// consumes every token of s.
        /// </summary>
        public PyOrPattern ParseOrPattern(System.Collections.Generic.IEnumerable<Token> s)
        {
            // A CursorForEnum is used here, not a CursorForFragment, because the input is a plain
            // IEnumerable<Token>. The rule itself still receives a fragment built from it.
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyOrPattern result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = OrPattern(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        // If MoveNext still finds a token after the rule has finished, input is
                        // left over and the method falls through to Reset and returns null. For
                        // example, with tokens a | b ), OrPattern stops before ), and this check
                        // then rejects the whole input.
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Parses one or more closed patterns separated by pipe tokens. head collects the closed
        /// patterns and bodyPipes collects the pipe tokens between them. When it succeeds, head
        /// always holds exactly one more entry than bodyPipes.
        /// </summary>
        private PyOrPattern OrPattern(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            {
                // Both lists start as null and are filled only through AddBinding. bodyPipes
                // therefore stays null when the input holds a single closed pattern with no pipe.
                System.Collections.Generic.IList<PyClosedPattern> head = null;
                System.Collections.Generic.IList<Token> bodyPipes = null;
                {
                    if (s.MλAlloc(ref c))
                    {
                        root = c.c.RootIndex;
                        c.c.Save();
                        var subInput = c.c.CreateFragment();
                        var mhead = ClosedPattern(in subInput);
                        if (mhead.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            // The first closed pattern is required. If it fails, the method skips
                            // the loop and ends at Reset and null.
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref head, mhead);
                            // These snapshots are the list lengths taken at the start of the
                            // latest loop pass. They are used after the loop to drop anything that
                            // pass added before it failed.
                            var oldCps = 0;
                            var oldPipes = 0;
                            var atEnd = false;
                            while (true)
                            {
                                // Each pass saves its starting position so the final Rollback can
                                // return to the point before the token that ended the loop.
                                c.c.Save();
                                // Running out of tokens is a clean stop. The break happens before
                                // the snapshots are refreshed, and atEnd skips the truncation
                                // step.
                                if (!c.c.MoveNext())
                                {
                                    atEnd = true;
                                    break;
                                }
                                // The counts are taken before this pass adds anything. If this
                                // pass later fails, both lists can be cut back to these lengths.
                                oldCps = head == null ? 0 : head.Count;
                                oldPipes = bodyPipes == null ? 0 : bodyPipes.Count;
                                // A token other than a pipe ends the loop. Nothing has been added
                                // in this pass, so the truncation below leaves both lists
                                // unchanged.
                                if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._PIPE, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                    break;
                                }
                                this.MλMatched(c.c.Value);
                                // The pipe is recorded before it is known whether a closed pattern
                                // follows it. That is why a failure on the next step needs the
                                // truncation below.
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref bodyPipes, c.c.Value);
                                c.c.Save();
                                subInput = c.c.CreateFragment();
                                var mtail = ClosedPattern(in subInput);
                                // A pipe with no valid closed pattern after it is not part of this
                                // or-pattern. The pipe token stays unconsumed for whoever parses
                                // next.
                                if (mtail.MλIsFail())
                                {
                                    c.c.Rollback();
                                    break;
                                }
                                c.c.Sync();
                                c.c.Commit();
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref head, mtail);
                                c.c.Commit();
                            }
                            // Trace for tokens a | b | ): the first pass ends with head [a, b] and
                            // pipes [|]. The second pass snapshots 2 and 1, adds a second pipe,
                            // then fails on ). Truncation restores head to length 2 and pipes to
                            // length 1.
                            if (!atEnd)
                            {
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(head, oldCps);
                                Zenletia.Matchine.Runtime.MatcherOps.SetLength(bodyPipes, oldPipes);
                            }
                            // Rollback returns to the latest Save made in the loop. This leaves
                            // the cursor before the pipe or token that stopped the loop, and that
                            // point is where the parent resumes.
                            c.c.Rollback();
                            c.c.SyncParent();
                            // The node receives n closed patterns and n-1 pipes. A single pattern
                            // arrives with a null pipe list.
                            return CreateOrPattern(head, bodyPipes);
                        }
                    }
                    c.c.Reset(root);
                }

                return null;
            }

        }

        /// <summary>
        /// Whole-input entry point for an as-capture target. Trailing tokens after the capture make
        /// it return null.
        /// </summary>
        public PyAsPatternCaptureTarget ParseAsPatternCaptureTarget(System.Collections.Generic.IEnumerable<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyAsPatternCaptureTarget result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = AsPatternCaptureTarget(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Matches an as keyword followed by a capture pattern. Both are required, and either one
        /// failing gives null.
        /// </summary>
        private PyAsPatternCaptureTarget AsPatternCaptureTarget(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            {
                Token as_ = null;
                PyCapturePattern capture = null;
                {
                    if (s.MλAlloc(ref c))
                    {
                        root = c.c.RootIndex;
                        // An empty fragment fails at once, because MoveNext finds no token to test
                        // against _AS.
                        if (c.c.MoveNext())
                        {
                            // The keyword is tested on the current token in place, with no Save.
                            // Only the capture pattern after it runs as a sub-rule that can be
                            // rolled back.
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._AS, this, default(RObjectType))))
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                as_ = c.c.Value;
                                c.c.Save();
                                var subInput = c.c.CreateFragment();
                                // The capture pattern is parsed from a fresh fragment that starts
                                // after the as token.
                                var mcapture = CapturePattern(in subInput);
                                if (mcapture.MλIsFail())
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    capture = mcapture;
                                    c.c.SyncParent();
                                    // Both the as token and the capture node are passed on, so the
                                    // node keeps the keyword token as well as the target.
                                    return CreateAsPatternCaptureTarget(as_, capture);
                                }
                            }
                        }
                    }
                    c.c.Reset(root);
                }

                return null;
            }

        }

        /// <summary>
        /// Whole-input entry point for a single closed pattern. It rejects any input that leaves
        /// tokens unconsumed.
        /// </summary>
        public PyClosedPattern ParseClosedPattern(System.Collections.Generic.IEnumerable<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyClosedPattern result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = ClosedPattern(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Ordered choice over eight closed-pattern forms. The first form that succeeds is
        /// returned, so the order decides which node type wins when several forms could accept the
        /// same tokens. Each failed form resets the cursor to root before the next form is tried.
        /// </summary>
        private PyClosedPattern ClosedPattern(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            PyCPLiteralPatternOrStr klpos = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mklpos = CPLiteralPatternOrStr(in subInput);
                    if (mklpos.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        klpos = mklpos;
                        c.c.SyncParent();
                        return klpos;
                    }
                }
                c.c.Reset(root);
            }
            // Capture is tried before the underscore and value forms. Any input that
            // CapturePattern accepts therefore never reaches CPUnderscore or ValuePattern.
            PyCapturePattern kcp = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkcp = CapturePattern(in subInput);
                    if (mkcp.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kcp = mkcp;
                        c.c.SyncParent();
                        return kcp;
                    }
                }
                c.c.Reset(root);
            }
            // Underscore form. It is reached only when both the literal form and the capture form
            // have failed.
            PyCPUnderscore kcpu = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkcpu = CPUnderscore(in subInput);
                    if (mkcpu.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kcpu = mkcpu;
                        c.c.SyncParent();
                        return kcpu;
                    }
                }
                c.c.Reset(root);
            }
            // Value form. It is tried after the three forms above and before the bracketed forms.
            PyValuePattern kvp = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkvp = ValuePattern(in subInput);
                    if (mkvp.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kvp = mkvp;
                        c.c.SyncParent();
                        return kvp;
                    }
                }
                c.c.Reset(root);
            }
            // Group form, tried before the sequence form.
            PyGroupPattern kgp = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkgp = GroupPattern(in subInput);
                    if (mkgp.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kgp = mkgp;
                        c.c.SyncParent();
                        return kgp;
                    }
                }
                c.c.Reset(root);
            }
            // Sequence form. It is reached only when the group form has failed on the same tokens.
            PySequencePattern ksp = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mksp = SequencePattern(in subInput);
                    if (mksp.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ksp = mksp;
                        c.c.SyncParent();
                        return ksp;
                    }
                }
                c.c.Reset(root);
            }
            // Mapping form, tried second to last.
            PyMappingPattern kmp = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkmp = MappingPattern(in subInput);
                    if (mkmp.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kmp = mkmp;
                        c.c.SyncParent();
                        return kmp;
                    }
                }
                c.c.Reset(root);
            }
            // Class form is the last alternative. If it fails, the method returns null.
            PyClassPattern kcp0 = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mkcp0 = ClassPattern(in subInput);
                    if (mkcp0.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        kcp0 = mkcp0;
                        c.c.SyncParent();
                        return kcp0;
                    }
                }
                c.c.Reset(root);
            }
            // None of the eight forms matched.
            return null;
        }

        /// <summary>
        /// Whole-input entry point for a value pattern. It returns null if any token remains after
        /// the match.
        /// </summary>
        public PyValuePattern ParseValuePattern(System.Collections.Generic.IEnumerable<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyValuePattern result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = ValuePattern(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Matches an Attr, then requires three StopIfMatchToken checks to pass before building the
        /// value pattern.
        /// </summary>
        private PyValuePattern ValuePattern(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            {
                PyAttr attr = null;
                {
                    if (s.MλAlloc(ref c))
                    {
                        root = c.c.RootIndex;
                        c.c.Save();
                        var subInput = c.c.CreateFragment();
                        // The attribute is parsed first. The follow-up checks run only once it has
                        // been committed.
                        var mattr = Attr(in subInput);
                        if (mattr.MλIsFail())
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            attr = mattr;
                            // The three checks take the numeric codes given and are joined by &&.
                            // The first failing check skips the rest, and the method then resets
                            // and returns null, even though Attr had succeeded.
                            if (!StopIfMatchToken(ref c.c, 58).MλIsFail()
                                && !StopIfMatchToken(ref c.c, 61).MλIsFail()
                                && !StopIfMatchToken(ref c.c, 60).MλIsFail()
                            )
                            {
                                c.c.SyncParent();
                                // The value pattern is built from the attribute alone. The checks
                                // contribute no tokens to the node.
                                return CreateValuePattern(attr);
                            }
                        }
                    }
                    c.c.Reset(root);
                }

                return null;
            }

        }

        /// <summary>
        /// Whole-input entry point for a group pattern. Trailing tokens after the closing
        /// parenthesis cause null to be returned.
        /// </summary>
        public PyGroupPattern ParseGroupPattern(System.Collections.Generic.IEnumerable<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyGroupPattern result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = GroupPattern(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Matches a left parenthesis, one pattern, then a right parenthesis. All three are
        /// required.
        /// </summary>
        private PyGroupPattern GroupPattern(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            {
                Token token = null;
                PyPattern opattern = null;
                PyPattern pattern = null;
                Token rpar = null;
                {
                    if (s.MλAlloc(ref c))
                    {
                        root = c.c.RootIndex;
                        // An empty fragment fails here before any token is tested.
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                token = c.c.Value;
                                c.c.Save();
                                var subInput = c.c.CreateFragment();
                                var mopattern = Pattern(in subInput);
                                // opattern is assigned before the failure test. Only pattern,
                                // which is set after a successful match, reaches the node.
                                opattern = mopattern;
                                if (mopattern.MλIsFail())
                                    c.c.Rollback();
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    pattern = opattern;
                                    // The closing token is read directly after the inner pattern.
                                    // A missing token or one that is not _RPAR leads to Reset and
                                    // null.
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value != null && c.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                            this.MλFailed(c.c.Value);
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            rpar = c.c.Value;
                                            c.c.SyncParent();
                                            // Both parenthesis tokens are passed along with the
                                            // inner pattern, so the node keeps the delimiters.
                                            return CreateGroupPattern(token, pattern, rpar);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    c.c.Reset(root);
                }

                return null;
            }

        }

        /// <summary>
        /// Whole-input entry point for the closed-pattern literal form. It succeeds only when the
        /// literal consumes every token.
        /// </summary>
        public PyCPLiteralPatternOrStr ParseCPLiteralPatternOrStr(System.Collections.Generic.IEnumerable<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Token> c = default;
            var root = 0;
            PyCPLiteralPatternOrStr result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = CPLiteralPatternOrStr(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            return result;
                        }
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }

        /// <summary>
        /// Wraps a successful LiteralPatternOrStr match in the closed-pattern node type. This is
        /// how literals take part in the ClosedPattern choice.
        /// </summary>
        private PyCPLiteralPatternOrStr CPLiteralPatternOrStr(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Token> c = default;
            var root = 0;
            // result holds the inner PyLiteralPatternOrStr. It is not itself the
            // PyCPLiteralPatternOrStr that this method returns.
            PyLiteralPatternOrStr result = null;
            {
                if (s.MλAlloc(ref c))
                {
                    root = c.c.RootIndex;
                    c.c.Save();
                    var subInput = c.c.CreateFragment();
                    var mresult = LiteralPatternOrStr(in subInput);
                    if (mresult.MλIsFail())
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        result = mresult;
                        c.c.SyncParent();
                        // The wrapper node is built only on success. A failed inner match ends at
                        // Reset and returns null.
                        return CreateCPLiteralPatternOrStr(result);
                    }
                }
                c.c.Reset(root);
            }

            return null;
        }
    }
}
