/*
 * Recognizes the parameter forms of Python function signatures as part of a recursive-descent
 * parser over a token stream: a parameter with an optional default, a parameter whose annotation
 * is a star expression, a parameter with a required default, and a type-comment suffix. Each
 * private rule takes a fragment of the caller's cursor and tries its alternatives in a fixed
 * order. When one succeeds, it syncs its progress back to the parent cursor and returns a node
 * built by a Create method. When all fail, it resets the cursor to where it began and returns
 * default, so the caller can try its next alternative from the same token. The public Parse
 * methods wrap a rule for a whole token sequence and succeed only when the rule consumes every
 * token.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Parsers.Coco;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser:BaseParser<PySource>
    {
        /// <summary>
        /// Tries two alternatives from the same start. The first is a parameter, an optional
        /// default and a trailing comma, which is consumed and stored in the node. The second is a
        /// parameter and an optional default followed by a token of kind 62, which is only
        /// inspected and is not put in the node. In each alternative, the version with the default
        /// is tried first. If the closing token does not match, the same parameter is retried
        /// without the default. For example, tokens for `x = 1 ,` return the parameter, its default
        /// and the comma on the first pass.
        /// </summary>
        private PyParamMaybeDefault ParamMaybeDefault(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            var failed = false;
            // Decides whether the first closing check runs with the default in place or is skipped
            // straight to the retry.
            var defaultMatched = false;
            PyParam param = null;
            PyDefault paramDefault = null;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                // Saving before each sub-rule lets Rollback undo only that sub-rule's tokens while
                // keeping what was already committed.
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParam param1;
                // Param reads from a fragment of this cursor, and its progress is adopted only by
                // the Sync and Commit below.
                param1=Param(fragment);
                if(param1.MλIsFail())
                {
                    c.c.Rollback();
                    // Skips the comma loop entirely, so the cursor is reset and the second
                    // alternative starts from the same token.
                    failed = true;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    param=param1;
                    // Two saves are made: one is used up by the Default attempt's Rollback or
                    // Commit, and the other keeps the position just after the parameter for the
                    // retry's Restore.
                    c.c.Save();
                    c.c.Save();
                    fragment=c.c.CreateFragment();
                    PyDefault default1;
                    // The default is optional here, so its failure only rolls back its own tokens
                    // and does not fail the alternative.
                    default1=Default(fragment);
                    if(default1.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        paramDefault=default1;
                        defaultMatched = true;
                    }
                }
            }
            if(!failed)
            {
                var retried = false;
                // Without a default, the first pass skips the check and the retry tests for a
                // comma right after the parameter. For example, with `x ,` Default fails, the pass
                // is skipped, Restore runs, the comma matches, and the node has a null default.
                var tryComma = defaultMatched;
                while(true)
                {
                    // If no token remains, this pass counts as failed and falls through to the
                    // retry logic.
                    if(tryComma && c.c.MoveNext())
                    {
                        if(c.c.Value==default||!c.c.Value.MλMatch(Tokens._COMMA,this))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            var comma = c.c.Value;
                            c.c.SyncParent();
                            return CreateParamMaybeDefaultComma(param, paramDefault, comma, default);
                        }
                    }
                    // At most two passes are made: the second failure rolls back and ends this
                    // alternative.
                    if(retried)
                    {
                        c.c.Rollback();
                        break;
                    }
                    retried = true;
                    // Restore returns to the position saved after the parameter, dropping any
                    // default tokens. The default is then cleared so the retry builds a node
                    // without it. For example, with `x = 1 y` the comma check fails on `y`, and
                    // the retry then fails on `=`.
                    c.c.Restore();
                    paramDefault = null;
                    tryComma = true;
                }
            }
            // The second alternative must re-read the parameter from the same start token as the
            // first.
            c.c.Reset(start);

            var start2 = 0;
            var sliceStart = 0;
            var slice = default(Slice<Token>);
            failed = false;
            defaultMatched = false;
            PyParam param2 = null;
            PyDefault paramDefault2 = null;
            if(s.MλAlloc(ref c))
            {
                start2 = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParam param3;
                param3=Param(fragment);
                if(param3.MλIsFail())
                {
                    c.c.Rollback();
                    failed = true;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    param2=param3;
                    // Records one past the root index reached after the parameter. This is the
                    // start later given to CreateSlice.
                    sliceStart=c.c.RootIndex+1;
                    c.c.Save();
                    // As in the first alternative, the extra save keeps the position after the
                    // parameter for the retry.
                    c.c.Save();
                    fragment=c.c.CreateFragment();
                    PyDefault default3;
                    default3=Default(fragment);
                    if(default3.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        paramDefault2=default3;
                        defaultMatched = true;
                    }
                }
            }
            if(!failed)
            {
                var retried = false;
                // Same two-pass scheme as the comma loop, but the closing check looks ahead
                // instead of reading a token.
                var tryLookahead = defaultMatched;
                while(true)
                {
                    if(tryLookahead)
                    {
                        c.c.CreateSlice(sliceStart, ref slice);
                        Token next = null;
                        // Fetches the token at relative offset 1 into next instead of advancing
                        // with MoveNext. If nothing is there, this pass fails without a match
                        // report.
                        if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref c.c, 1, ref next))
                        {
                            // The token must match kind 62. The result is reported through
                            // MλFailed or MλMatched, as in the comma check.
                            if(next==default||!next.MλMatch(62,this))
                            {
                                MλFailed(next);
                            }
                            else
                            {
                                MλMatched(next);
                                c.c.SyncParent();
                                // The node holds only the parameter and the default that survived
                                // the passes, not the inspected token.
                                return CreateParamMaybeDefault(param2, paramDefault2, default);
                            }
                        }
                    }
                    if(retried)
                    {
                        c.c.Rollback();
                        break;
                    }
                    retried = true;
                    c.c.Restore();
                    paramDefault2 = null;
                    tryLookahead = true;
                }
            }
            c.c.Reset(start2);
            // Both alternatives failed: the cursor is back at the start, and default signals
            // failure to the caller.
            return default;
        }
        /// <summary>
        /// Runs ParamNoDefaultStarAnnotation on a standalone token sequence. It returns the node
        /// only if the rule leaves no token behind; a failed rule or any trailing token resets the
        /// cursor and returns default.
        /// </summary>
        public PyParamNoDefaultStarAnnotation ParseParamNoDefaultStarAnnotation(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamNoDefaultStarAnnotation result;
                result=ParamNoDefaultStarAnnotation(fragment);
                if(result.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // MoveNext returning false means the rule used all the input.
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// An ordered choice between the comma form and the form that needs a token of kind 62
        /// after it. Both start with ParamStarAnnotation, so when the comma is absent the annotated
        /// parameter is parsed a second time from the start. The first success is returned as is.
        /// </summary>
        private PyParamNoDefaultStarAnnotation ParamNoDefaultStarAnnotation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamNoDefStarAnnotationComma withComma;
                withComma=ParamNoDefStarAnnotationComma(fragment);
                if(withComma.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return withComma;
                }
            }
            // Resetting puts the second alternative back at the same start token as the first.
            c.c.Reset(start);
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamNoDefStarAnnotation withoutComma;
                withoutComma=ParamNoDefStarAnnotation(fragment);
                if(withoutComma.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return withoutComma;
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Matches an annotated parameter followed by a comma, and keeps the comma token in the
        /// node. A missing or different next token resets the cursor and returns default.
        /// </summary>
        private PyParamNoDefStarAnnotationComma ParamNoDefStarAnnotationComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamStarAnnotation paramStarAnnotation;
                paramStarAnnotation=ParamStarAnnotation(fragment);
                if(paramStarAnnotation.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // The comma is read on this cursor with no save of its own, so a mismatch is
                    // undone only by the Reset at the end.
                    if(c.c.MoveNext())
                    {
                        if(c.c.Value==default||!c.c.Value.MλMatch(Tokens._COMMA,this))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            var comma = c.c.Value;
                            c.c.SyncParent();
                            return CreateParamNoDefStarAnnotationComma(paramStarAnnotation, comma, default);
                        }
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }

        /// <summary>
        /// Matches an annotated parameter that must be followed by a token of kind 62, checked
        /// through ContinueIfMatchToken. The node holds only the annotated parameter.
        /// </summary>
        private PyParamNoDefStarAnnotation ParamNoDefStarAnnotation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamStarAnnotation paramStarAnnotation;
                paramStarAnnotation=ParamStarAnnotation(fragment);
                if(paramStarAnnotation.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // Only the failure state of ContinueIfMatchToken is used; its value is not
                    // stored.
                    if(!ContinueIfMatchToken(ref c.c, 62).MλIsFail())
                    {
                        c.c.SyncParent();
                        return CreateParamNoDefStarAnnotation(paramStarAnnotation, default);
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// The same whole-input wrapper as ParseParamNoDefaultStarAnnotation, applied to
        /// ParamStarAnnotation.
        /// </summary>
        public PyParamStarAnnotation ParseParamStarAnnotation(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamStarAnnotation result;
                result=ParamStarAnnotation(fragment);
                if(result.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Requires a name directly followed by a star annotation; both parts are mandatory. For
        /// example, a name token, a colon and a star expression give a node holding the name and
        /// the annotation.
        /// </summary>
        private PyParamStarAnnotation ParamStarAnnotation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyName name;
                name=Name(fragment);
                if(name.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.Save();
                    fragment=c.c.CreateFragment();
                    PyStarAnnotation starAnnotation;
                    starAnnotation=StarAnnotation(fragment);
                    if(starAnnotation.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        c.c.SyncParent();
                        return CreateParamStarAnnotation(name, starAnnotation);
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// The same whole-input wrapper, applied to StarAnnotation.
        /// </summary>
        public PyStarAnnotation ParseStarAnnotation(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyStarAnnotation result;
                result=StarAnnotation(fragment);
                if(result.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Reads one token with MoveNext and requires it to be a colon, then a StarExpr. The colon
        /// token itself is stored in the node. A missing colon or a failed StarExpr resets to the
        /// start.
        /// </summary>
        private PyStarAnnotation StarAnnotation(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value==default||!c.c.Value.MλMatch(Tokens._COLON,this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        var colon = c.c.Value;
                        c.c.Save();
                        var fragment=c.c.CreateFragment();
                        PyStarExpr starExpr;
                        starExpr=StarExpr(fragment);
                        if(starExpr.MλIsFail())
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateStarAnnotation(colon, starExpr);
                        }
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }

        /// <summary>
        /// The same whole-input wrapper, applied to ParamWithDefault.
        /// </summary>
        public PyParamWithDefault ParseParamWithDefault(IEnumerable<Token> s)
        {
            CursorForEnum<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParamWithDefault result;
                result=ParamWithDefault(fragment);
                if(result.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return result;
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Both alternatives require a parameter and a default; unlike in ParamMaybeDefault, a
        /// missing default fails the alternative. The first alternative then needs a consumed comma
        /// and accepts an optional BackSlash. The second alternative needs a token of kind 62,
        /// checked through ContinueIfMatchToken.
        /// </summary>
        private PyParamWithDefault ParamWithDefault(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            var failed = false;
            var backSlashMatched = false;
            PyParam param = null;
            PyDefault paramDefault = null;
            Token comma = null;
            Token backSlash = null;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParam param1;
                param1=Param(fragment);
                if(param1.MλIsFail())
                {
                    c.c.Rollback();
                    failed = true;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    param=param1;
                    c.c.Save();
                    fragment=c.c.CreateFragment();
                    PyDefault default1;
                    default1=Default(fragment);
                    if(default1.MλIsFail())
                    {
                        c.c.Rollback();
                        failed = true;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        paramDefault=default1;
                        // Running out of tokens after the default fails this alternative, just as
                        // a non-comma token does.
                        if(!c.c.MoveNext())
                        {
                            failed = true;
                        }
                        else if(c.c.Value==default||!c.c.Value.MλMatch(Tokens._COMMA,this))
                        {
                            MλFailed(c.c.Value);
                            failed = true;
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            comma = c.c.Value;
                            c.c.Save();
                            // Two saves are made: the BackSlash attempt uses one, and the other
                            // keeps the position just after the comma for the Restore below.
                            c.c.Save();
                            fragment=c.c.CreateFragment();
                            Token backSlash1;
                            // BackSlash is optional: its failure only rolls back its tokens, and
                            // backSlash stays null.
                            backSlash1=BackSlash(fragment);
                            if(backSlash1.MλIsFail())
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                backSlash=backSlash1;
                                backSlashMatched = true;
                            }
                        }
                    }
                }
            }
            if(!failed)
            {
                // With no backslash, Restore goes back to the position saved right after the
                // comma, so the result ends at the comma.
                if(!backSlashMatched)
                {
                    c.c.Restore();
                }
                c.c.SyncParent();
                // For example, `y = 2 ,` with nothing after it gives the parameter, the default,
                // the comma and a null backslash.
                return CreateParamWithDefaultComma(param, paramDefault, comma, backSlash, default);
            }
            // Reached when the parameter, the default or the comma was missing; the second
            // alternative restarts from the same token.
            c.c.Reset(start);
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyParam param2;
                param2=Param(fragment);
                if(param2.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.Save();
                    fragment=c.c.CreateFragment();
                    PyDefault default2;
                    default2=Default(fragment);
                    if(default2.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // The token of kind 62 is checked but not stored in the node.
                        if(!ContinueIfMatchToken(ref c.c, 62).MλIsFail())
                        {
                            c.c.SyncParent();
                            return CreateParamWithDefault(param2, default2, default);
                        }
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// An ordered choice between the comma form and TypeCommentSuffixSingle. The node from
        /// whichever matches first is returned as the shared suffix type.
        /// </summary>
        private PyTypeCommentSuffix TypeCommentSuffix(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyTypeCommentSuffixComma suffixComma;
                suffixComma=TypeCommentSuffixComma(fragment);
                if(suffixComma.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return suffixComma;
                }
            }
            // Resetting lets the single form start from the same token the comma form began at.
            c.c.Reset(start);
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var fragment=c.c.CreateFragment();
                PyTypeCommentSuffixSingle suffixSingle;
                suffixSingle=TypeCommentSuffixSingle(fragment);
                if(suffixSingle.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return suffixSingle;
                }
            }
            c.c.Reset(start);
            return default;
        }
        /// <summary>
        /// Matches exactly one comma token and builds the node from it. An absent or different
        /// token resets the cursor and returns default.
        /// </summary>
        private PyTypeCommentSuffixComma TypeCommentSuffixComma(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var start = 0;
            if(s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    if(c.c.Value==default||!c.c.Value.MλMatch(Tokens._COMMA,this))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        var comma = c.c.Value;
                        c.c.SyncParent();
                        return CreateTypeCommentSuffixComma(comma, default);
                    }
                }
            }
            c.c.Reset(start);
            return default;
        }
    }
}
