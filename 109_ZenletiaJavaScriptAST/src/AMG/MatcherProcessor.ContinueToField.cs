/*
 * Nested matcher classes that each test whether an AST compound is one specific JavaScript node
 * type and then check that node's child properties against sub-matchers. The sub-matchers are
 * passed to each constructor and kept in fields. Match returns one result: it fails on the wrong
 * type, returns the first failing property result unchanged, and otherwise folds every property
 * result into one successful result. MultiMatchCompound lazily yields every way the properties can
 * match. It carries a running result from one property matcher into the next, nesting one loop per
 * property in declaration order. GenerateMatchinePattern writes the same structure as text,
 * joining property sub-patterns with "&".
 */
namespace Zenletia.JavaScript.AST.AMG
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;


    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        #region Matchers definitions
        public partial class JSContinueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// A null or differently typed compound fails the `is` test and yields
            /// MatchResult.Fail. Otherwise each property is checked in the order Label, then
            /// Semicolon, and checking stops at the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSContinue)
                {
                    var t = (JSContinue)compound;

                    result = new MatchResult(true);

                    // An optional property matches in three ways. If the node has a label and the
                    // option matcher is specified, the label value is matched as an atom. If both
                    // are absent, the match passes trivially. A present label against an
                    // unspecified matcher, or the reverse, fails. For example, a bare `continue;`
                    // passes only when the label option is left unspecified.
                    var lResult =
                        t.Label.HasValue && LabelPropMatcher.Specified
                            ? LabelPropMatcher.Matcher.MatchAtom(t.Label.Value)
                            : (!t.Label.HasValue && !LabelPropMatcher.Specified
                                ? new MatchResult(true)
                                : MatchResult.Fail);

                    // The failing property result is returned as is, not Fail, so a caller sees
                    // the result the sub-matcher produced.
                    if (!lResult.Success)
                    {
                        return lResult;
                    }

                    // Combine is applied only to successful results, so the accumulated result
                    // stays a success up to the end of the method.
                    result = result.Combine(lResult);


                    // The semicolon uses the same presence rule as the label. A node with a
                    // semicolon therefore fails against an unspecified semicolon option, and a
                    // node without one fails against a specified option.
                    var sResult =
                        t.Semicolon.HasValue && SemicolonPropMatcher.Specified
                            ? SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value)
                            : (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified
                                ? new MatchResult(true)
                                : MatchResult.Fail);

                    if (!sResult.Success)
                    {
                        return sResult;
                    }

                    result = result.Combine(sResult);


                }
                else
                {
                    // Reached only when the compound is not a JSContinue, including when it is
                    // null.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Unlike Match, this enumerates every alternative result, starting from the incoming
            /// result currBs and extending it property by property. Nothing runs until the caller
            /// enumerates the sequence, and a wrong node type gives an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSContinue)
                {
                    var t = (JSContinue)compound;

                    IEnumerable<IMatchResult> LabelpropMatchResult;
                    // The presence check does not depend on any loop variable. A mismatch between
                    // the node's label and whether the label option is specified therefore ends
                    // the sequence before anything is yielded.
                    if (t.Label.HasValue && LabelPropMatcher.Specified)
                        LabelpropMatchResult = LabelPropMatcher.Matcher.MultiMatchAtom(t.Label.Value, currentResult, ctxt);
                    else if (!t.Label.HasValue && !LabelPropMatcher.Specified)
                    {
                        // With no label on either side, the current result is passed through
                        // unchanged as the only alternative, so the semicolon step still runs
                        // exactly once.
                        LabelpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else { yield break; }
                    // Each label alternative becomes the starting result for the semicolon step.
                    // If the label matcher yields two alternatives and the semicolon matcher
                    // yields one for each, two results come out.
                    foreach (var LabelMatchResult in LabelpropMatchResult)
                    {
                        currentResult = LabelMatchResult;
                        IEnumerable<IMatchResult> SemicolonpropMatchResult;
                        // This yield break sits inside the label loop, but it ends the whole
                        // sequence, not just this iteration. Because the condition depends only on
                        // the node and the matcher, it fires on the first pass, before any result
                        // is yielded.
                        if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                            SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, currentResult, ctxt);
                        else
                        if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                            SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else { yield break; }

                        // Every combined label-and-semicolon alternative is yielded. currentResult
                        // is reset from the outer loop variable before the next label alternative,
                        // so earlier semicolon results do not leak into it.
                        foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                        {
                            currentResult = SemicolonMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {
                    yield break;
                }
            }



            /// <summary>
            /// Writes the pattern text `(JSContinue _: ((@`_.Label` :L)&amp;(@`_.Semicolon` :S)))`,
            /// where L and S are whatever the two option matchers append. The parentheses opened
            /// here are closed by the two final appends, so the property sections must stay between
            /// them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSContinue _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Label` :");
                LabelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" separates property sub-patterns, so one is needed between every pair of
                // properties and none after the last.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSDebuggerStat node whose only checked property is its optional semicolon. It
        /// follows the same presence rule as the other optional properties in this file.
        /// </summary>
        public class JSDebuggerStatMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the option for the semicolon. Its Specified flag must agree with whether the
            /// node has a semicolon, or both matching methods fail.
            /// </summary>
            private OptionMatcher SemicolonPropMatcher;

            public JSDebuggerStatMatcher(OptionMatcher SemicolonPropMatcher)
            {
                this.SemicolonPropMatcher = SemicolonPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSDebuggerStat)
                {
                    var t = (JSDebuggerStat)compound;

                    result = new MatchResult(true);


                    var sResult =
                        t.Semicolon.HasValue && SemicolonPropMatcher.Specified
                            ? SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value)
                            : (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified
                                ? new MatchResult(true)
                                : MatchResult.Fail);

                    if (!sResult.Success)
                    {
                        return sResult;
                    }

                    result = result.Combine(sResult);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// With the wrong node type the empty else branch lets the iterator finish, so the
            /// result is an empty sequence, the same as an explicit yield break.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSDebuggerStat)
                {
                    var t = (JSDebuggerStat)compound;

                    IEnumerable<IMatchResult> SemicolonpropMatchResult;
                    if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                        SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, currentResult, ctxt);
                    else
                    if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    }
                    else { yield break; }

                    foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                    {
                        currentResult = SemicolonMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {

                }
            }



            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSDebuggerStat _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSDeleteExpr by delegating its single Expr child to one sub-matcher, which
        /// makes success depend entirely on that child.
        /// </summary>
        public class JSDeleteExprMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;

            public JSDeleteExprMatcher(IMatcher ExprPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSDeleteExpr)
                {
                    var t = (JSDeleteExpr)compound;

                    result = new MatchResult(true);


                    // The child is a compound node, so it is matched with MatchCompound, unlike
                    // the optional atoms that use MatchAtom.
                    var eResult = ExprPropMatcher.MatchCompound(t.Expr);

                    if (!eResult.Success)
                    {
                        return eResult;
                    }

                    result = result.Combine(eResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSDeleteExpr)
                {
                    var t = (JSDeleteExpr)compound;

                    // Every alternative from the Expr matcher is yielded as is. The sequence has
                    // exactly as many results as the sub-matcher yields for the child.
                    foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(t.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {

                }
            }



            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSDeleteExpr _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSDo node by its Body, its Expr and its optional Semicolon. Body is checked
        /// first and the semicolon last, in both matching methods.
        /// </summary>
        public class JSDoMatcher : BaseTypeMatcher
        {
            private IMatcher BodyPropMatcher;
            private IMatcher ExprPropMatcher;
            private OptionMatcher SemicolonPropMatcher;

            public JSDoMatcher(IMatcher BodyPropMatcher, IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.BodyPropMatcher = BodyPropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;

            }

            /// <summary>
            /// Checking stops at the first failing property. For example, if Body fails, the Expr
            /// and semicolon matchers are never called, and the Body failure result is what gets
            /// returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSDo)
                {
                    var t = (JSDo)compound;

                    result = new MatchResult(true);


                    var bResult = BodyPropMatcher.MatchCompound(t.Body);

                    if (!bResult.Success)
                    {
                        return bResult;
                    }

                    result = result.Combine(bResult);

                    var eResult = ExprPropMatcher.MatchCompound(t.Expr);

                    if (!eResult.Success)
                    {
                        return eResult;
                    }

                    result = result.Combine(eResult);


                    var sResult =
                        t.Semicolon.HasValue && SemicolonPropMatcher.Specified
                            ? SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value)
                            : (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified
                                ? new MatchResult(true)
                                : MatchResult.Fail);

                    if (!sResult.Success)
                    {
                        return sResult;
                    }

                    result = result.Combine(sResult);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSDo)
                {
                    var t = (JSDo)compound;

                    // The loops nest Body, then Expr, then Semicolon, so the results form a cross
                    // product built along one path. For example, 2 body alternatives with 3
                    // expression alternatives each and one semicolon alternative give 6 results.
                    // Each inner matcher starts from the result of the loop around it.
                    foreach (var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(t.Body, currentResult, ctxt))
                    {
                        currentResult = BodyMatchResult;

                        foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(t.Expr, currentResult, ctxt))
                        {
                            currentResult = ExprMatchResult;
                            IEnumerable<IMatchResult> SemicolonpropMatchResult;
                            // A semicolon presence mismatch ends the whole sequence at the first
                            // Body and Expr combination, before any yield, because the check
                            // ignores the loop values.
                            if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                                SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, currentResult, ctxt);
                            else
                            if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                            {
                                SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            }
                            else { yield break; }

                            foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                            {
                                currentResult = SemicolonMatchResult;
                                yield return currentResult;
                            }
                        }
                    }

                }
                else
                {
                    yield break;
                }
            }



            /// <summary>
            /// Writes `(JSDo _: ((@`_.Body` :B)&amp;(@`_.Expr` :E)&amp;(@`_.Semicolon` :S)))`, with
            /// the properties in the same order they are matched.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSDo _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Body` :");
                BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches any JSEmptyStat. The node has no properties to check, so the type test alone
        /// decides the result.
        /// </summary>
        public class JSEmptyStatMatcher : BaseTypeMatcher
        {
            public JSEmptyStatMatcher()
            {

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSEmptyStat)
                {
                    var t = (JSEmptyStat)compound;
                    result = new MatchResult(true);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSEmptyStat)
                {
                    var t = (JSEmptyStat)compound;
                    // The incoming result is yielded once, unchanged, so an empty statement adds
                    // exactly one alternative and no bindings of its own.
                    yield return currentResult;
                }
                else
                {

                    yield break;
                }
            }



            /// <summary>
            /// With no properties there is no ": (...)" section, and the pattern is just
            /// `(JSEmptyStat _)`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSEmptyStat _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a JSExprElementAccess by its owner expression and then its index expression.
        /// Both are compound children matched with MatchCompound.
        /// </summary>
        public class JSExprElementAccessMatcher : BaseTypeMatcher
        {
            private IMatcher OwnerExprPropMatcher;
            private IMatcher IndexExprPropMatcher;

            public JSExprElementAccessMatcher(IMatcher OwnerExprPropMatcher, IMatcher IndexExprPropMatcher)
            {
                this.OwnerExprPropMatcher = OwnerExprPropMatcher;
                this.IndexExprPropMatcher = IndexExprPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSExprElementAccess)
                {
                    var t = (JSExprElementAccess)compound;

                    result = new MatchResult(true);


                    var oResult = OwnerExprPropMatcher.MatchCompound(t.OwnerExpr);

                    if (!oResult.Success)
                    {
                        return oResult;
                    }

                    result = result.Combine(oResult);

                    var iResult = IndexExprPropMatcher.MatchCompound(t.IndexExpr);

                    if (!iResult.Success)
                    {
                        return iResult;
                    }

                    result = result.Combine(iResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSExprElementAccess)
                {
                    var t = (JSExprElementAccess)compound;

                    foreach (var OwnerExprMatchResult in OwnerExprPropMatcher.MultiMatchCompound(t.OwnerExpr, currentResult, ctxt))
                    {
                        currentResult = OwnerExprMatchResult;

                        // The index matcher starts from each owner alternative in turn, so a
                        // result is yielded only when both sides match together on one path.
                        foreach (var IndexExprMatchResult in IndexExprPropMatcher.MultiMatchCompound(t.IndexExpr, currentResult, ctxt))
                        {
                            currentResult = IndexExprMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {

                }
            }



            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSExprElementAccess _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.OwnerExpr` :");
                OwnerExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IndexExpr` :");
                IndexExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSExpressionStat by its expression and then its optional semicolon. The
        /// semicolon follows the same presence rule as in the other matchers in this file.
        /// </summary>
        public class JSExpressionStatMatcher : BaseTypeMatcher
        {
            private IMatcher ExprPropMatcher;
            private OptionMatcher SemicolonPropMatcher;

            public JSExpressionStatMatcher(IMatcher ExprPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.ExprPropMatcher = ExprPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSExpressionStat)
                {
                    var t = (JSExpressionStat)compound;

                    result = new MatchResult(true);


                    var eResult = ExprPropMatcher.MatchCompound(t.Expr);

                    if (!eResult.Success)
                    {
                        return eResult;
                    }

                    result = result.Combine(eResult);


                    var sResult =
                        t.Semicolon.HasValue && SemicolonPropMatcher.Specified
                            ? SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value)
                            : (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified
                                ? new MatchResult(true)
                                : MatchResult.Fail);

                    if (!sResult.Success)
                    {
                        return sResult;
                    }

                    result = result.Combine(sResult);


                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSExpressionStat)
                {
                    var t = (JSExpressionStat)compound;

                    foreach (var ExprMatchResult in ExprPropMatcher.MultiMatchCompound(t.Expr, currentResult, ctxt))
                    {
                        currentResult = ExprMatchResult;
                        IEnumerable<IMatchResult> SemicolonpropMatchResult;
                        if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                            SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, currentResult, ctxt);
                        else
                        if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        {
                            SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        }
                        else { yield break; }

                        foreach (var SemicolonMatchResult in SemicolonpropMatchResult)
                        {
                            currentResult = SemicolonMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {

                }
            }



            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSExpressionStat _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSExprMemberAccess by its owner expression and its member. The member is
        /// matched as an atom rather than a compound.
        /// </summary>
        public class JSExprMemberAccessMatcher : BaseTypeMatcher
        {
            private IMatcher OwnerExprPropMatcher;
            private IMatcher MemberPropMatcher;

            public JSExprMemberAccessMatcher(IMatcher OwnerExprPropMatcher, IMatcher MemberPropMatcher)
            {
                this.OwnerExprPropMatcher = OwnerExprPropMatcher;
                this.MemberPropMatcher = MemberPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSExprMemberAccess)
                {
                    var t = (JSExprMemberAccess)compound;

                    result = new MatchResult(true);


                    var oResult = OwnerExprPropMatcher.MatchCompound(t.OwnerExpr);

                    if (!oResult.Success)
                    {
                        return oResult;
                    }

                    result = result.Combine(oResult);

                    // Member is passed to MatchAtom directly, with no presence check. It is a
                    // required atom here, unlike the optional semicolon and label values.
                    var mResult = MemberPropMatcher.MatchAtom(t.Member);

                    if (!mResult.Success)
                    {
                        return mResult;
                    }

                    result = result.Combine(mResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSExprMemberAccess)
                {
                    var t = (JSExprMemberAccess)compound;

                    foreach (var OwnerExprMatchResult in OwnerExprPropMatcher.MultiMatchCompound(t.OwnerExpr, currentResult, ctxt))
                    {
                        currentResult = OwnerExprMatchResult;

                        // Every member alternative, built on each owner alternative, is yielded.
                        // If either matcher yields nothing for a path, that path adds no results.
                        foreach (var MemberMatchResult in MemberPropMatcher.MultiMatchAtom(t.Member, currentResult, ctxt))
                        {
                            currentResult = MemberMatchResult;
                            yield return currentResult;
                        }
                    }
                }
                else
                {

                }
            }



            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSExprMemberAccess _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.OwnerExpr` :");
                OwnerExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Member` :");
                MemberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        /// <summary>
        /// Matches a JSExtends node through its single Parent child, so the result is whatever the
        /// parent sub-matcher produces.
        /// </summary>
        public class JSExtendsMatcher : BaseTypeMatcher
        {
            private IMatcher ParentPropMatcher;

            public JSExtendsMatcher(IMatcher ParentPropMatcher)
            {
                this.ParentPropMatcher = ParentPropMatcher;

            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;

                if (compound is JSExtends)
                {
                    var t = (JSExtends)compound;

                    result = new MatchResult(true);


                    var pResult = ParentPropMatcher.MatchCompound(t.Parent);

                    if (!pResult.Success)
                    {
                        return pResult;
                    }

                    result = result.Combine(pResult);

                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currentResult = currBs;
                if (compound is JSExtends)
                {
                    var t = (JSExtends)compound;

                    foreach (var ParentMatchResult in ParentPropMatcher.MultiMatchCompound(t.Parent, currentResult, ctxt))
                    {
                        currentResult = ParentMatchResult;
                        yield return currentResult;
                    }
                }
                else
                {

                }
            }



            /// <summary>
            /// For example, if the parent matcher appends P, the text becomes `(JSExtends _:
            /// ((@`_.Parent` :P)))`.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSExtends _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Parent` :");
                ParentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")");
                builder.Append(")");


            }
        }
        public partial class JSFieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Static, Init and Semicolon are optional and are held as OptionMatcher, while Name is
            /// a required IMatcher. This is the same split between optional and required properties
            /// used by the matchers above.
            /// </summary>
            private OptionMatcher StaticPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher InitPropMatcher;
            private OptionMatcher SemicolonPropMatcher;

        }
        #endregion Matchers definitions
    }
}
