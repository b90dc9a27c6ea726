/*
 * Matches token sequences for Python pattern syntax (keyword patterns, patterns with an optional
 * capture target, dotted attributes and literal patterns) and builds AST nodes from them through
 * the Create* methods. Each public Parse* method wraps one fragment rule over a whole token
 * sequence and returns the node only when that rule uses up every token; otherwise it returns
 * null. The fragment rules call one another: Pattern uses OrPattern and AsPatternCaptureTarget,
 * and LiteralPatternOrStr uses LiteralPattern and AtomStrings. Every sub-rule attempt is bracketed
 * by Save, then either Rollback on failure or Sync and Commit on success. Ordered alternatives are
 * tracked by bits in a tried mask so each runs once, and a rule that fails as a whole calls Reset
 * to its root index and returns null.
 */
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : Zenletia.Common.Tools.Parser.BaseParser<Snowflake.SnowConvert.Python.AST.PySource>
    {
        /// <summary>
        /// Entry point for a keyword pattern over a whole token sequence: it runs KeywordPattern on
        /// a fragment and keeps the result only if MoveNext then returns false, meaning no token is
        /// left. For example, comma, name, equal and pattern followed by one more token returns
        /// null even though KeywordPattern itself matched.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyKeywordPattern ParseKeywordPattern(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var attempt = default(Snowflake.SnowConvert.Python.AST.PyKeywordPattern);
            var result = default(Snowflake.SnowConvert.Python.AST.PyKeywordPattern);
    
            // When MλAlloc returns false nothing is parsed, and control falls through to the reset
            // and the null return.
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
            {
                // i keeps the root index so the failure path can Reset to where this parse began.
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                attempt = this.KeywordPattern(in fragment);
        
                // A failed attempt is undone with Rollback; a successful one is synced and
                // committed before the end-of-input check.
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = attempt;
                        // A remaining token makes the whole parse fail, so a result followed by
                        // extra input is discarded.
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            goto LBL_ACTION1;
                        }
                }
            }
    
            // Reached on every failure path, including a successful match that left tokens over.
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION1: ;
            return result;
    
            LBL_FAILED: ;
            return null;
        }
        /// <summary>
        /// Matches COMMA, then Name, then EQUAL, then Pattern, in that order, and passes all four
        /// parts to CreateKeywordPattern. The comma belongs to this rule, so input that does not
        /// start with a comma fails here; the overload below takes the comma from its caller
        /// instead. Any step that fails drops out of the nested ifs to Reset and returns null.
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyKeywordPattern KeywordPattern(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var comma = default(Zenletia.Parsers.Coco.Token);
            var nameAttempt = default(Snowflake.SnowConvert.Python.AST.PyName);
            var name = default(Snowflake.SnowConvert.Python.AST.PyName);
            var equal = default(Zenletia.Parsers.Coco.Token);
            var patternAttempt = default(Snowflake.SnowConvert.Python.AST.PyPattern);
            var pattern = default(Snowflake.SnowConvert.Python.AST.PyPattern);
    
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
    
                if (c.c.MoveNext())
                {
                    // The null check makes an absent token count as a mismatch instead of calling
                    // MλMatch on null; MλFailed or MλMatched is then called with the token in the
                    // matching branch.
                    if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default)))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        comma = c.c.Value;
                        // Save comes before the Name sub-rule so that Rollback undoes only this
                        // attempt if Name fails.
                        c.c.Save();
                        var nameFragment = c.c.CreateFragment();
                        nameAttempt = this.Name(in nameFragment);
            
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameAttempt))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            name = nameAttempt;
                            // EQUAL must directly follow the name; if no next token exists, the
                            // rule fails.
                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._EQUAL, this, default)))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    equal = c.c.Value;
                                    c.c.Save();
                                    var patternFragment = c.c.CreateFragment();
                                    // The right-hand side is a full Pattern, so it may carry its
                                    // own optional capture target.
                                    patternAttempt = this.Pattern(in patternFragment);
                        
                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(patternAttempt))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        pattern = patternAttempt;
                                        goto LBL_ACTION0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
    
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION0: ;
            // SyncParent runs only on success, just before the node is built; the failure path
            // returns null without it.
            c.c.SyncParent();
            return this.CreateKeywordPattern(comma, name, equal, pattern);
    
            LBL_FAILED: ;
            return null;
        }

        /// <summary>
        /// Follows the same sequence as the other KeywordPattern but does not read a comma:
        /// matching starts at Name, and the comma token passed in is stored in the node unchanged.
        /// It suits a caller that has already matched the comma itself.
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyKeywordPattern KeywordPattern(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token comma)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var nameAttempt = default(Snowflake.SnowConvert.Python.AST.PyName);
            var name = default(Snowflake.SnowConvert.Python.AST.PyName);
            var equal = default(Zenletia.Parsers.Coco.Token);
            var patternAttempt = default(Snowflake.SnowConvert.Python.AST.PyPattern);
            var pattern = default(Snowflake.SnowConvert.Python.AST.PyPattern);
    
            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                // No MoveNext comes before Name here, because in this overload Name reads from the
                // start of the fragment.
                c.c.Save();
                var nameFragment = c.c.CreateFragment();
                nameAttempt = this.Name(in nameFragment);
    
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(nameAttempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name = nameAttempt;
                    if (c.c.MoveNext())
                    {
                        if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._EQUAL, this, default)))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            equal = c.c.Value;
                            c.c.Save();
                            var patternFragment = c.c.CreateFragment();
                            patternAttempt = this.Pattern(in patternFragment);
                
                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(patternAttempt))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                pattern = patternAttempt;
                                goto LBL_ACTION0;
                            }
                        }
                    }
                }
            }
    
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION0: ;
            c.c.SyncParent();
            // comma here is the caller's token, not one matched by this method.
            return this.CreateKeywordPattern(comma, name, equal, pattern);
    
            LBL_FAILED: ;
            return null;
        }
        /// <summary>
        /// Whole-sequence entry for Pattern, under the same rule as the other Parse* methods: the
        /// pattern must use every token, or the result is null.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyPattern ParsePattern(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var attempt = default(Snowflake.SnowConvert.Python.AST.PyPattern);
            var result = default(Snowflake.SnowConvert.Python.AST.PyPattern);
    
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                attempt = this.Pattern(in fragment);
        
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = attempt;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            goto LBL_ACTION1;
                        }
                }
            }
    
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION1: ;
            return result;
    
            LBL_FAILED: ;
            return null;
        }
        /// <summary>
        /// Matches an OrPattern followed by an optional AsPatternCaptureTarget and passes both to
        /// CreatePattern. If OrPattern fails, control jumps to LBL_ACTION0, resets to the root
        /// index and returns null. If OrPattern succeeds but the capture target does not, bit 0x1
        /// of tried lets the method restore the saved position once and build the node with the
        /// saved capture target, which is still the default. For example, an OrPattern with nothing
        /// after it yields CreatePattern(orPattern, null).
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyPattern Pattern(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var tried = 0u;
            var rootIndex = 0;
            var orPatternAttempt = default(Snowflake.SnowConvert.Python.AST.PyOrPattern);
            var orPattern = default(Snowflake.SnowConvert.Python.AST.PyOrPattern);
            var captureTargetAttempt = default(Snowflake.SnowConvert.Python.AST.PyAsPatternCaptureTarget);
            var captureTarget = default(Snowflake.SnowConvert.Python.AST.PyAsPatternCaptureTarget);
            // savedCaptureTarget is the value put back when the optional capture target is
            // skipped.
            var savedCaptureTarget = captureTarget;
    
            if (s.MλAlloc(ref c))
            {
                rootIndex = c.c.RootIndex;
                c.c.Save();
                var orFragment = c.c.CreateFragment();
                orPatternAttempt = this.OrPattern(in orFragment);
    
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(orPatternAttempt))
                {
                    c.c.Rollback();
                    // An OrPattern failure skips the optional part entirely and goes straight to
                    // the failure path.
                    goto LBL_ACTION0;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    orPattern = orPatternAttempt;
                    // The first Save marks the position before the optional capture target, which
                    // Restore uses when the target is skipped; the second Save brackets the
                    // sub-rule attempt itself.
                    c.c.Save();
                    // Clearing bit 0x1 marks the skip branch as not yet taken for this attempt.
                    tried &= 0xfffffffe;
                    savedCaptureTarget = captureTarget;
                    c.c.Save();
                    var captureFragment = c.c.CreateFragment();
                        captureTargetAttempt = this.AsPatternCaptureTarget(in captureFragment);
            
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(captureTargetAttempt))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            captureTarget = captureTargetAttempt;
                            goto LBL_ACTION1;
                        }
                }
            }
    
            // Reached when the capture target fails. Bit 0x1 is still clear, so it is set, the
            // position saved before the optional part is restored, and the pattern completes
            // without a capture target. The bit limits this branch to a single run.
            if ((tried & 0x1) == 0)
            {
                tried |= 0x1;
                    c.c.Restore();
                    captureTarget = savedCaptureTarget;
                    goto LBL_ACTION1;
            }
            // Reached only when bit 0x1 was already set, and the attempt is then abandoned.
            c.c.Rollback();
    
            LBL_ACTION0: ;
            c.c.Reset(rootIndex);
            goto LBL_FAILED;
    
            LBL_ACTION1: ;
            c.c.SyncParent();
            return this.CreatePattern(orPattern, captureTarget);
    
            LBL_FAILED: ;
            return null;
        }

        /// <summary>
        /// Whole-sequence entry for Attr: the dotted name must cover every token, or the result is
        /// null.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyAttr ParseAttr(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var attempt = default(Snowflake.SnowConvert.Python.AST.PyAttr);
            var result = default(Snowflake.SnowConvert.Python.AST.PyAttr);

            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                attempt = this.Attr(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = attempt;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            goto LBL_ACTION1;
                        }
                }
            }

            c.c.Reset(i);
            goto LBL_FAILED;

            LBL_ACTION1: ;
            return result;

            LBL_FAILED: ;
            return null;
        }
        /// <summary>
        /// Builds an attribute from tokens collected by Seq, which is given NAME and DOT and fills
        /// names and dots through its ref parameters. A failed sequence or a failed names list
        /// rolls back and returns null; otherwise CreateAttr receives both lists.
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyAttr Attr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var names = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);
            var dots = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                {
                    var sequence = this.Seq(ref fragment, Tokens._NAME, Tokens._DOT, ref names, ref dots);

                    if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(sequence))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();

                        // Even when Seq itself has not failed, the names list it produced is
                        // tested separately, and a failed list rolls back the attempt.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(names))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Commit();
                            goto LBL_ACTION1;
                        }
                    }
                }
            }

            c.c.Reset(i);
            goto LBL_FAILED;

            LBL_ACTION1: ;
            c.c.SyncParent();
            return this.CreateAttr(names, dots);

            LBL_FAILED: ;
            return null;
        }

        /// <summary>
        /// Whole-sequence entry for LiteralPatternOrStr, returning null unless the rule matches and
        /// no token remains.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr ParseLiteralPatternOrStr(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var attempt = default(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr);
            var result = default(Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr);
    
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                attempt = this.LiteralPatternOrStr(in fragment);
        
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = attempt;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            goto LBL_ACTION1;
                        }
                }
            }
    
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION1: ;
            return result;
    
            LBL_FAILED: ;
            return null;
        }
        /// <summary>
        /// Tries LiteralPattern first and, only if it fails, AtomStrings, then builds the node with
        /// the CreateLiteralPatternOrStr overload that fits whichever matched. The order matters,
        /// because input that LiteralPattern accepts never reaches AtomStrings. Each branch resets
        /// to its own root index before moving on or returning null.
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyLiteralPatternOrStr LiteralPatternOrStr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var literalAttempt = default(Snowflake.SnowConvert.Python.AST.PyLiteralPattern);
            var literal = default(Snowflake.SnowConvert.Python.AST.PyLiteralPattern);
            var fragment = s;

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                literalAttempt = this.LiteralPattern(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalAttempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    literal = literalAttempt;
                        goto LBL_ACTION0;
                }
            }

            c.c.Reset(i);
            goto LBL_FAILED;

            LBL_ACTION0: ;
            c.c.SyncParent();
            return this.CreateLiteralPatternOrStr(literal);

            // The second alternative calls MλAlloc on s again, so it starts over at the beginning
            // of the fragment rather than where the first attempt stopped.
            LBL_FAILED: ;
            {
            var stringsAttempt = default(Snowflake.SnowConvert.Python.AST.PyAtomStrings);
            var strings = default(Snowflake.SnowConvert.Python.AST.PyAtomStrings);

            if (s.MλAlloc(ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                stringsAttempt = this.AtomStrings(in fragment);

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(stringsAttempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    strings = stringsAttempt;
                        goto LBL_ACTION1;
                }
            }

            // With both alternatives failed, the method returns null.
            c.c.Reset(i);
            goto LBL_FAILED1;

            LBL_ACTION1: ;
            c.c.SyncParent();
            return this.CreateLiteralPatternOrStr(strings);
            }

            LBL_FAILED1: ;
            return null;
        }
        /// <summary>
        /// Tries two alternatives in order. The first is INTLITERAL, then an operator that is PLUS
        /// or MINUS, then another INTLITERAL, built with the three-token CreateLiteralPattern. The
        /// second, reached from LBL_FAILED, is a single token from TRUE, FALSE, NONE, FLOATLITERAL
        /// or INTLITERAL, built with the one-token overload. For example, a lone INTLITERAL passes
        /// the first token of the first alternative, finds no next token, resets, and is then
        /// matched by the INTLITERAL case of the second.
        /// </summary>
        Snowflake.SnowConvert.Python.AST.PyLiteralPattern LiteralPattern(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            var tried = 0u;
            var rootIndex = 0;
            var leftToken = default(Zenletia.Parsers.Coco.Token);
            var operatorToken = default(Zenletia.Parsers.Coco.Token);
            var rightToken = default(Zenletia.Parsers.Coco.Token);

            if (!s.MλAlloc(ref c))
            {
                goto LBL_RESTORE;
            }

            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto LBL_RESET;
            }

            if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._INTLITERAL, this, default)))
            {
                this.MλFailed(c.c.Value);
                goto LBL_RESET;
            }

            this.MλMatched(c.c.Value);
            leftToken = c.c.Value;
            // Without a token after the left integer the binary form cannot match, and the reset
            // hands control to the single-token alternative.
            if (!c.c.MoveNext())
            {
                goto LBL_RESET;
            }

            // Save marks the operator position, which Restore returns to before MINUS is tested
            // after a failed right operand.
            c.c.Save();
            // Bit 0x1 records whether MINUS has been tried; it is cleared before PLUS is tested.
            tried &= 0xfffffffe;
            if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._PLUS, this, default)))
            {
                this.MλFailed(c.c.Value);
                // A token that is not PLUS goes straight to the MINUS test without Restore, since
                // the position has not moved past the operator yet.
                goto LBL_ACTION2;
            }

            this.MλMatched(c.c.Value);

            // Shared by PLUS and MINUS: the current token is stored as the operator, and the right
            // operand must be an INTLITERAL.
            LBL_ACTION1: ;
            operatorToken = c.c.Value;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._INTLITERAL, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    rightToken = c.c.Value;
                    goto LBL_ACTION0;
                }
            }

            // Reached when the right operand is missing or is not an INTLITERAL: Restore returns
            // to the position saved before the operator, and then the MINUS alternative is tested.
            LBL_RESTORE: ;
            c.c.Restore();

            LBL_ACTION2: ;
            // Each operator is tried at most once: after bit 0x1 is set, a later pass falls
            // through to Rollback and the reset. For example, INTLITERAL PLUS NAME matches PLUS,
            // fails on NAME, restores, tests MINUS, and on its failure rolls back.
            if ((tried & 0x1) == 0)
            {
                tried |= 0x1;
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._MINUS, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto LBL_ACTION1;
                }
            }

            c.c.Rollback();

            // Reset returns to the root index, so the single-token alternative below starts from
            // the beginning of the fragment.
            LBL_RESET: ;
            c.c.Reset(rootIndex);
            goto LBL_FAILED;

            LBL_ACTION0: ;
            c.c.SyncParent();
            return this.CreateLiteralPattern(leftToken, operatorToken, rightToken);

            LBL_FAILED: ;
            {
            var literalToken = default(Zenletia.Parsers.Coco.Token);

            if (!s.MλAlloc(ref c))
            {
                goto LBL_RESTORE1;
            }

            rootIndex = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto LBL_RESET1;
            }

            // These four masks clear bits 0x10, 0x8, 0x4 and 0x2 so that each remaining
            // alternative can be tried once; TRUE is tested first and needs no bit.
            c.c.Save();
            tried &= 0xffffffef;
            tried &= 0xfffffff7;
            tried &= 0xfffffffb;
            tried &= 0xfffffffd;
            if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._TRUE, this, default)))
            {
                this.MλFailed(c.c.Value);
                goto LBL_ALTERNATIVE;
            }

            this.MλMatched(c.c.Value);

            // Common exit for every single-token alternative: the matched token becomes the
            // literal.
            LBL_ACTION3: ;
            literalToken = c.c.Value;
            goto LBL_ACTION4;

            LBL_ALTERNATIVE: ;
            // The remaining alternatives are checked in the fixed order FALSE, NONE, FLOATLITERAL,
            // INTLITERAL; each test sets its bit first so it never repeats, and the first match
            // jumps to LBL_ACTION3.
            if ((tried & 0x2) == 0)
            {
                tried |= 0x2;
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._FALSE, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto LBL_ACTION3;
                }
            }

            if ((tried & 0x4) == 0)
            {
                tried |= 0x4;
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._NONE, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto LBL_ACTION3;
                }
            }

            if ((tried & 0x8) == 0)
            {
                tried |= 0x8;
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._FLOATLITERAL, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto LBL_ACTION3;
                }
            }

            if ((tried & 0x10) == 0)
            {
                tried |= 0x10;
                if (!(c.c.Value is null ? false : c.c.Value.MλMatch<RObjectType>(Tokens._INTLITERAL, this, default)))
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    goto LBL_ACTION3;
                }
            }

            // No alternative matched the token, so the attempt is rolled back and the rule fails.
            c.c.Rollback();

            LBL_RESET1: ;
            c.c.Reset(rootIndex);
            goto LBL_FAILED1;

            LBL_RESTORE1: ;
            c.c.Restore();
            goto LBL_ALTERNATIVE;

            // Only one token is used here; any tokens after it are left for the caller, and the
            // Parse* wrappers reject them.
            LBL_ACTION4: ;
            c.c.SyncParent();
            return this.CreateLiteralPattern(literalToken);
            }

            LBL_FAILED1: ;
            return null;
        }
        /// <summary>
        /// Entry point for Stat over a whole token sequence, following the same steps as the other
        /// Parse* methods: it returns the statement only when Stat matches and no token remains,
        /// and returns null otherwise.
        /// </summary>
        public Snowflake.SnowConvert.Python.AST.PyStat ParseStat(IEnumerable<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForEnum<Zenletia.Parsers.Coco.Token> c = default;
            var i = 0;
            var attempt = default(Snowflake.SnowConvert.Python.AST.PyStat);
            var result = default(Snowflake.SnowConvert.Python.AST.PyStat);
    
            if (Zenletia.Matchine.Runtime.Matcher.AllocOps.MλAlloc(s, ref c))
            {
                i = c.c.RootIndex;
                c.c.Save();
                var fragment = c.c.CreateFragment();
                attempt = this.Stat(in fragment);
        
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(attempt))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    result = attempt;
                        if (!c.c.MoveNext())
                        {
                            c.c.SyncParent();
                            goto LBL_ACTION1;
                        }
                }
            }
    
            c.c.Reset(i);
            goto LBL_FAILED;
    
            LBL_ACTION1: ;
            return result;
    
            LBL_FAILED: ;
            return null;
        }
    }
}
