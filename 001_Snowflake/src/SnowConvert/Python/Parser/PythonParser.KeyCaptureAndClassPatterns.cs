/*
 * Recognizes key, key-value, double-star, capture and class patterns in Python pattern syntax from
 * a token stream and builds AST nodes through the Create* factory calls. Each rule method
 * allocates a cursor over its fragment and runs subrules on child fragments. Around each subrule
 * it calls Save, then either Rollback on failure or Sync and Commit on success, and calls
 * SyncParent before it returns a node. Every failing path resets the cursor to the recorded start
 * index and returns null, which callers detect with the fail tests. The public Parse* entry points
 * run one rule over a plain token sequence and accept the result only when no token is left after
 * it.
 */
using System;
using System.Collections.Immutable;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Snowflake.SnowConvert.Python.AST;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Snowflake.SnowConvert.Python.Parser
{
    public  partial class PythonParser
    {


        /// <summary>
        /// Matches a key pattern, a colon token and a value pattern in that order. For `"a": x` the
        /// key is the string, the colon is consumed directly, and `x` is parsed by Pattern before
        /// all three go to CreateKeyValuePattern. A failure at any of the three steps returns null.
        /// </summary>
        PyKeyValuePattern KeyValuePattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            PyKeyPattern key = null;
            Token colon = null;
            PyPattern value = null;
            // If allocation fails, control skips every step and falls through to the reset and
            // null return.
            if (s.MλAlloc(ref c))
            {
                // RootIndex is recorded here so that every failure path below can rewind to the
                // position this rule started at.
                start = c.c.RootIndex;
                // Save marks a restore point, so that a failed key subrule can be undone by
                // Rollback without disturbing this cursor.
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyKeyPattern keyMatch = KeyPattern(in fragment);
                if (AnyFail.MλIsFail<PyKeyPattern>(keyMatch))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and Commit adopt the tokens the key subrule consumed, so MoveNext below
                    // reads the token right after the key.
                    c.c.Sync();
                    c.c.Commit();
                    key = keyMatch;
                    // If no token follows the key, there can be no colon, and the whole rule
                    // fails.
                    if (c.c.MoveNext())
                    {
                        // The null check keeps MλMatch from being invoked on a missing token, and
                        // a null token counts as a mismatch.
                        bool matched = c.c.Value != null
                            && c.c.Value.MλMatch<RObjectType>(Tokens._COLON, this, default(RObjectType));
                        if (!matched)
                        {
                            // The mismatched token is reported through MλFailed before the rule
                            // rewinds.
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            // The colon token is kept so that it becomes part of the built node.
                            colon = c.c.Value;
                            c.c.Save();
                            fragment = c.c.CreateFragment();
                            PyPattern valueMatch = Pattern(in fragment);
                            if (AnyFail.MλIsFail<PyPattern>(valueMatch))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                value = valueMatch;
                                // SyncParent passes this cursor's progress back to the caller's
                                // fragment. Without it, the caller would not advance past the
                                // key-value pair.
                                c.c.SyncParent();
                                return CreateKeyValuePattern(key, colon, value);
                            }
                        }
                    }
                }
            }
            // Shared exit for every failure, which rewinds to start so the caller can try another
            // alternative from the same position.
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Ordered choice between two key forms. A literal or string key is tried first, and an
        /// attribute key is tried only if it fails. The first success is returned as a
        /// PyKeyPattern.
        /// </summary>
        PyKeyPattern KeyPattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                PyKPLiteralPatternOrStr literalMatch = KPLiteralPatternOrStr(in fragment);
                if (AnyFail.MλIsFail<PyKPLiteralPatternOrStr>(literalMatch))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return literalMatch;
                }
            }
            // Rewinding here ensures the attribute alternative starts from the same token as the
            // literal alternative did.
            c.c.Reset(start);

            // The same cursor variable is allocated again for the second alternative.
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                PyKeyAttrPattern attrMatch = KeyAttrPattern(in fragment);
                if (AnyFail.MλIsFail<PyKeyAttrPattern>(attrMatch))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return attrMatch;
                }
            }
            // Reached only when both alternatives failed.
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Public entry that succeeds only if the literal-or-string key spans the entire input. For
        /// tokens `"k" y` the rule matches `"k"`, but a token remains, so the method returns null.
        /// </summary>
        public PyKPLiteralPatternOrStr ParseKPLiteralPatternOrStr(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if (AllocOps.MλAlloc<Token>(s, ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyKPLiteralPatternOrStr result = KPLiteralPatternOrStr(in fragment);
                if (AnyFail.MλIsFail<PyKPLiteralPatternOrStr>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // A false result from MoveNext means the input is exhausted, and that is the
                    // only case in which the result is returned.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Wraps whatever LiteralPatternOrStr matches in a key-pattern node and adds no tokens of
        /// its own.
        /// </summary>
        PyKPLiteralPatternOrStr KPLiteralPatternOrStr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyLiteralPatternOrStr literal = LiteralPatternOrStr(in fragment);
                if (AnyFail.MλIsFail<PyLiteralPatternOrStr>(literal))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateKPLiteralPatternOrStr(literal);
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Whole-input entry for KeyAttrPattern. Leftover tokens make the parse fail, just as in
        /// the other Parse* methods.
        /// </summary>
        public PyKeyAttrPattern ParseKeyAttrPattern(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if (AllocOps.MλAlloc<Token>(s, ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyKeyAttrPattern result = KeyAttrPattern(in fragment);
                if (AnyFail.MλIsFail<PyKeyAttrPattern>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Accepts an attribute as a key by wrapping the result of Attr in a key-pattern node.
        /// </summary>
        PyKeyAttrPattern KeyAttrPattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyAttr attr = Attr(in fragment);
                if (AnyFail.MλIsFail<PyAttr>(attr))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return CreateKeyAttrPattern(attr);
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Whole-input entry for DoubleStarPattern. Success requires the double-star token and
        /// capture to consume every token.
        /// </summary>
        public PyDoubleStarPattern ParseDoubleStarPattern(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if (AllocOps.MλAlloc<Token>(s, ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyDoubleStarPattern result = DoubleStarPattern(in fragment);
                if (AnyFail.MλIsFail<PyDoubleStarPattern>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Matches a double-star token followed by a capture pattern, as in `**rest`. The token and
        /// the capture are both passed to CreateDoubleStarPattern.
        /// </summary>
        PyDoubleStarPattern DoubleStarPattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            Token doubleStar = null;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // The double-star token is read directly without a Save, because on mismatch the
                // final Reset(start) alone restores the position.
                if (c.c.MoveNext())
                {
                    bool matched = c.c.Value != null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._DOUBLE_STAR, this, default(RObjectType));
                    if (!matched)
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        doubleStar = c.c.Value;
                        // Save is taken only after the token is consumed, so Rollback of a failed
                        // capture keeps the cursor just past the double star.
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        PyCapturePattern capture = CapturePattern(in fragment);
                        if (AnyFail.MλIsFail<PyCapturePattern>(capture))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateDoubleStarPattern(doubleStar, capture);
                        }
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Whole-input entry for CapturePattern, which rejects input with tokens left after the
        /// captured name.
        /// </summary>
        public PyCapturePattern ParseCapturePattern(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if (AllocOps.MλAlloc<Token>(s, ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyCapturePattern result = CapturePattern(in fragment);
                if (AnyFail.MλIsFail<PyCapturePattern>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Matches a single name as a capture pattern, guarded by token checks before and after it.
        /// Any failed check, or a failed Name subrule, makes the rule return null.
        /// </summary>
        PyCapturePattern CapturePattern(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // The StopIfMatchToken result is tested with the nullable fail test, and a fail
                // result rejects the capture before the name is parsed.
                if (!NullableFail.MλIsFail<bool>(StopIfMatchToken(ref c.c, 101)))
                {
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    PyName name = Name(in fragment);
                    if (AnyFail.MλIsFail<PyName>(name))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // All three checks after the name must pass, evaluated left to right with
                        // short-circuiting. The first failure rejects the capture even though the
                        // name itself matched.
                        if (!NullableFail.MλIsFail<bool>(StopIfMatchToken(ref c.c, 58))
                            && !NullableFail.MλIsFail<bool>(StopIfMatchToken(ref c.c, 61))
                            && !NullableFail.MλIsFail<bool>(StopIfMatchToken(ref c.c, 60)))
                        {
                            c.c.SyncParent();
                            return CreateCapturePattern(name);
                        }
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


        /// <summary>
        /// Whole-input entry for ClassPattern. A class pattern followed by extra tokens yields
        /// null.
        /// </summary>
        public PyClassPattern ParseClassPattern(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if (AllocOps.MλAlloc<Token>(s, ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                PyClassPattern result = ClassPattern(in fragment);
                if (AnyFail.MλIsFail<PyClassPattern>(result))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The result is returned only when no token remains. Otherwise control falls
                    // through to the reset below.
                    if (!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return null;
        }


    }
}
