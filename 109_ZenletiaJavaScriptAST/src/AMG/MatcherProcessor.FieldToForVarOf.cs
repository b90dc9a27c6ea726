/*
 * Matchers that test whether an AST node is a JSField, JSFor, JSForIn, JSForVarIn, JSForOf or
 * JSForVarOf node, and whether each of its properties satisfies a sub-matcher passed to the
 * constructor. Each full matcher offers Match, a single-answer check that visits properties in a
 * fixed order and stops at the first failure. MultiMatchCompound enumerates every combination of
 * sub-matcher results by nesting one loop per property and passing the accumulated result inward.
 * GenerateMatchinePattern writes a textual pattern listing the same properties in the same order.
 * Optional properties use OptionMatcher, and they match only when the node's presence of a value
 * agrees with the option's Specified flag.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zenletia.JavaScript.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class JSFieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores the four property matchers read by Match, MultiMatchCompound and
            /// GenerateMatchinePattern. Static, Init and Semicolon are optional properties, so they
            /// come as OptionMatcher values whose Specified flag must agree with the node. Name is
            /// always present and takes a plain IMatcher.
            /// </summary>
            public JSFieldMatcher(OptionMatcher StaticPropMatcher, IMatcher NamePropMatcher, OptionMatcher InitPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StaticPropMatcher = StaticPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.InitPropMatcher = InitPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// Returns a failure when the node is not a JSField. Otherwise it checks Static, Name,
            /// Init and Semicolon in that order and folds each successful property result into the
            /// running result with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The is-test is false for null and for any other node type, so both fall to the
                // else branch and fail.
                if (compound is JSField)
                {
                    JSField expectedJSField = (JSField)compound;

                    // Starts from a successful seed so the first Combine has something to join. A
                    // full match returns this seed combined with all four property results in
                    // order.
                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;



                    // Presence rule for optional properties: if the node has Static and the option
                    // is Specified, the inner matcher decides. If both are absent, the check
                    // succeeds trivially. If one is present without the other, it fails. For
                    // example, a field without a Static value, checked against a matcher whose
                    // Static option is Specified, takes the third branch and fails.
                    if (expectedJSField.Static.HasValue && this.StaticPropMatcher.Specified)
                        propMatchResult = StaticPropMatcher.Matcher.MatchAtom(expectedJSField.Static.Value);
                    else if (!expectedJSField.Static.HasValue && !StaticPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    // Returns the failing property's own result, not the combined one. Later
                    // properties are never examined, and the successes gathered so far are
                    // dropped.
                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);
                    // Name is not optional, so its matcher is applied to the atom directly with no
                    // presence check.
                    propMatchResult = NamePropMatcher.MatchAtom(expectedJSField.Name);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);


                    // Init is matched with MatchCompound, while Static and Semicolon go through
                    // MatchAtom; the same three-way presence rule applies.
                    if (expectedJSField.Init.HasValue && this.InitPropMatcher.Specified)
                        propMatchResult = InitPropMatcher.Matcher.MatchCompound(expectedJSField.Init.Value);
                    else if (!expectedJSField.Init.HasValue && !InitPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);


                    // Semicolon is the last optional atom checked and follows the same presence
                    // rule as Static.
                    if (expectedJSField.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                        propMatchResult = SemicolonPropMatcher.Matcher.MatchAtom(expectedJSField.Semicolon.Value);
                    else if (!expectedJSField.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    // Reached only when all four property checks succeeded.
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Enumerates every way the node can match, starting from currBs and passing ctxt
            /// unchanged to every sub-matcher. Each loop level hands its element to the next
            /// property's matcher, so every yielded result carries the contributions of all four
            /// properties. If any sub-matcher yields nothing, that branch produces nothing. Being
            /// an iterator, none of this runs until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the result handed from level to level. Each loop body overwrites it with
                // its own element so the next inner matcher extends the right partial result.
                IMatchResult currentResult = currBs;
                // For a node that is not a JSField, the empty else reaches the end of the iterator
                // without yielding, so callers get an empty sequence rather than a failure result.
                if (compound is JSField)
                {
                    JSField expectedJSField = (JSField)compound;
                    IEnumerable<IMatchResult> StaticpropMatchResult;
                    // Uses the same presence rule as Match, with two differences. A mismatch ends
                    // the whole sequence with yield break. When both are absent, currentResult
                    // passes through unchanged as a one-element sequence, so the loop structure
                    // stays the same in every case.
                    if (expectedJSField.Static.HasValue && this.StaticPropMatcher.Specified)
                        StaticpropMatchResult = StaticPropMatcher.Matcher.MultiMatchAtom(expectedJSField.Static.Value, currentResult, ctxt);
                    else if (!expectedJSField.Static.HasValue && !this.StaticPropMatcher.Specified)
                        StaticpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    foreach (IMatchResult StaticMatchResult in StaticpropMatchResult)
                    {
                        // Reassigning at the top of each iteration resets currentResult after
                        // deeper levels have overwritten it. Each new Static alternative then
                        // starts from its own value rather than a leftover inner result.
                        currentResult = StaticMatchResult;
                        foreach (IMatchResult NameMatchResult in NamePropMatcher.MultiMatchAtom(expectedJSField.Name, currentResult, ctxt))
                        {
                            currentResult = NameMatchResult;
                            IEnumerable<IMatchResult> InitpropMatchResult;
                            // This presence check depends only on the node and the option, never
                            // on the loop variables. If it fails, it fails on the first pass,
                            // before any result has been yielded.
                            if (expectedJSField.Init.HasValue && this.InitPropMatcher.Specified)
                                InitpropMatchResult = InitPropMatcher.Matcher.MultiMatchCompound(expectedJSField.Init.Value, currentResult, ctxt);
                            else if (!expectedJSField.Init.HasValue && !this.InitPropMatcher.Specified)
                                InitpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            else
                                yield break;
                            // Example: if Static gives 1 result, Name 2, Init 3 and Semicolon 1,
                            // the innermost yield runs 1×2×3×1 = 6 times. The order is
                            // depth-first, with the Semicolon loop varying fastest and Name
                            // slowest.
                            foreach (IMatchResult InitMatchResult in InitpropMatchResult)
                            {
                                currentResult = InitMatchResult;
                                IEnumerable<IMatchResult> SemicolonpropMatchResult;
                                if (expectedJSField.Semicolon.HasValue && this.SemicolonPropMatcher.Specified)
                                    SemicolonpropMatchResult = SemicolonPropMatcher.Matcher.MultiMatchAtom(expectedJSField.Semicolon.Value, currentResult, ctxt);
                                else if (!expectedJSField.Semicolon.HasValue && !this.SemicolonPropMatcher.Specified)
                                    SemicolonpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                                else
                                    yield break;
                                foreach (IMatchResult SemicolonMatchResult in SemicolonpropMatchResult)
                                {
                                    currentResult = SemicolonMatchResult;
                                    // Each yielded value is a complete match of all four
                                    // properties. The consumer may stop enumerating at any point,
                                    // and the remaining alternatives are then never computed.
                                    yield return currentResult;
                                }
                            }
                        }
                    }
                }

                else
                {

                }

            }

            /// <summary>
            /// Appends a textual pattern for this matcher to builder, listing properties in the
            /// same order Match tests them. Each entry is a backtick-quoted property path on the
            /// bound name _, followed by the sub-matcher's own pattern, and entries are joined by
            /// &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The opening parenthesis here and the one in ": (" below are closed by the final
                // two Append calls. Adding or removing one without its partner leaves the pattern
                // unbalanced.
                builder.Append("(");
                builder.Append("JSField _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Static` :");
                // Delegates to the option matcher, which writes its own text into the group opened
                // just above.
                this.StaticPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Init` :");
                this.InitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                this.SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }

        }
        /// <summary>
        /// Matches JSFor nodes whose Init, Condition and Increment properties are optional and
        /// whose Body is required. It has the same three-member structure as JSFieldMatcher.
        /// </summary>
        public class JSForMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each optional-clause matcher carries a Specified flag that must agree with whether
            /// the JSFor node has a value for that property.
            /// </summary>
            private OptionMatcher InitPropMatcher;
            private OptionMatcher ConditionPropMatcher;
            private OptionMatcher IncrementPropMatcher;
            /// <summary>
            /// Body has no presence check anywhere in this class, so it is held as a plain
            /// IMatcher.
            /// </summary>
            private IMatcher BodyPropMatcher;

            /// <summary>
            /// The three optional-clause matchers come first, in the same order they are tested,
            /// enumerated and printed; Body comes last.
            /// </summary>
            public JSForMatcher(OptionMatcher InitPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher IncrementPropMatcher, IMatcher BodyPropMatcher)
            {
                this.InitPropMatcher = InitPropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.IncrementPropMatcher = IncrementPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Checks Init, Condition, Increment and then Body, all as compounds. It returns the
            /// first failing property's result unchanged and returns the combined result only when
            /// all four succeed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSFor)
                {
                    JSFor expectedJSFor = (JSFor)compound;

                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;



                    // Example: a node with no values for Init, Condition and Increment passes
                    // these three checks only when none of the three options is Specified. A node
                    // with only Init needs Init Specified and the other two unspecified.
                    if (expectedJSFor.Init.HasValue && this.InitPropMatcher.Specified)
                        propMatchResult = InitPropMatcher.Matcher.MatchCompound(expectedJSFor.Init.Value);
                    else if (!expectedJSFor.Init.HasValue && !InitPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);


                    if (expectedJSFor.Condition.HasValue && this.ConditionPropMatcher.Specified)
                        propMatchResult = ConditionPropMatcher.Matcher.MatchCompound(expectedJSFor.Condition.Value);
                    else if (!expectedJSFor.Condition.HasValue && !ConditionPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);


                    if (expectedJSFor.Increment.HasValue && this.IncrementPropMatcher.Specified)
                        propMatchResult = IncrementPropMatcher.Matcher.MatchCompound(expectedJSFor.Increment.Value);
                    else if (!expectedJSFor.Increment.HasValue && !IncrementPropMatcher.Specified)
                        propMatchResult = new MatchResult(true);
                    else
                        propMatchResult = MatchResult.Fail;

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    // Body is checked last and unconditionally, so its matcher runs only after all
                    // three optional clauses have agreed with the node.
                    propMatchResult = BodyPropMatcher.MatchCompound(expectedJSFor.Body);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Nests loops in the order Init, Condition, Increment, Body, handing the current
            /// result inward at each level. Nodes that are not JSFor yield an empty sequence.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSFor)
                {
                    JSFor expectedJSFor = (JSFor)compound;
                    IEnumerable<IMatchResult> InitpropMatchResult;
                    // An absent and unspecified clause contributes a one-element sequence holding
                    // currentResult. That level adds nothing to the result but still passes it
                    // inward.
                    if (expectedJSFor.Init.HasValue && this.InitPropMatcher.Specified)
                        InitpropMatchResult = InitPropMatcher.Matcher.MultiMatchCompound(expectedJSFor.Init.Value, currentResult, ctxt);
                    else if (!expectedJSFor.Init.HasValue && !this.InitPropMatcher.Specified)
                        InitpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                    else
                        yield break;
                    foreach (IMatchResult InitMatchResult in InitpropMatchResult)
                    {
                        // Resets the threaded result for each Init alternative, discarding
                        // whatever the inner levels wrote during the previous one.
                        currentResult = InitMatchResult;
                        IEnumerable<IMatchResult> ConditionpropMatchResult;
                        // The outcome depends only on the node and the option. A mismatch
                        // therefore triggers yield break on the first pass, before anything has
                        // been yielded.
                        if (expectedJSFor.Condition.HasValue && this.ConditionPropMatcher.Specified)
                            ConditionpropMatchResult = ConditionPropMatcher.Matcher.MultiMatchCompound(expectedJSFor.Condition.Value, currentResult, ctxt);
                        else if (!expectedJSFor.Condition.HasValue && !this.ConditionPropMatcher.Specified)
                            ConditionpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                        else
                            yield break;
                        foreach (IMatchResult ConditionMatchResult in ConditionpropMatchResult)
                        {
                            currentResult = ConditionMatchResult;
                            IEnumerable<IMatchResult> IncrementpropMatchResult;
                            if (expectedJSFor.Increment.HasValue && this.IncrementPropMatcher.Specified)
                                IncrementpropMatchResult = IncrementPropMatcher.Matcher.MultiMatchCompound(expectedJSFor.Increment.Value, currentResult, ctxt);
                            else if (!expectedJSFor.Increment.HasValue && !this.IncrementPropMatcher.Specified)
                                IncrementpropMatchResult = MatchResult.SingleElementSequence(currentResult);
                            else
                                yield break;
                            foreach (IMatchResult IncrementMatchResult in IncrementpropMatchResult)
                            {
                                currentResult = IncrementMatchResult;
                                // Body is enumerated once for every combination of the three
                                // clause results, and each Body alternative yields one complete
                                // result.
                                foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(expectedJSFor.Body, currentResult, ctxt))
                                {
                                    currentResult = BodyMatchResult;
                                    yield return currentResult;
                                }
                            }
                        }
                    }
                }

                else
                {

                }

            }

            /// <summary>
            /// Produces (JSFor _: ((@`_.Init` :I)&amp;(@`_.Condition` :C)&amp;(@`_.Increment`
            /// :N)&amp;(@`_.Body` :B))), where I, C, N and B are the sub-matchers' own patterns, in
            /// match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSFor _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.Init` :");
                this.InitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Condition` :");
                this.ConditionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Increment` :");
                this.IncrementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }

        }
        /// <summary>
        /// Matches JSForIn nodes. All three properties are required, so there are no presence
        /// checks, and each compound goes straight to its matcher.
        /// </summary>
        public class JSForInMatcher : BaseTypeMatcher
        {
            private IMatcher IterationExprPropMatcher;
            private IMatcher CollectionExprPropMatcher;
            private IMatcher BodyPropMatcher;

            public JSForInMatcher(IMatcher IterationExprPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
            {
                this.IterationExprPropMatcher = IterationExprPropMatcher;
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Tests IterationExpr, CollectionExpr and Body in that order. It stops at the first
            /// failing property and returns that property's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSForIn)
                {
                    JSForIn expectedJSForIn = (JSForIn)compound;

                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;

                    propMatchResult = IterationExprPropMatcher.MatchCompound(expectedJSForIn.IterationExpr);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = CollectionExprPropMatcher.MatchCompound(expectedJSForIn.CollectionExpr);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = BodyPropMatcher.MatchCompound(expectedJSForIn.Body);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Three nested loops carry currentResult inward. For example, 2 IterationExpr
            /// alternatives, each with 1 CollectionExpr alternative and 2 Body alternatives, give 4
            /// results. Any level that yields nothing prunes its whole branch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSForIn)
                {
                    JSForIn expectedJSForIn = (JSForIn)compound;
                    foreach (IMatchResult IterationExprMatchResult in IterationExprPropMatcher.MultiMatchCompound(expectedJSForIn.IterationExpr, currentResult, ctxt))
                    {
                        // Resetting at each iteration start discards what the inner levels wrote
                        // for the previous IterationExpr alternative.
                        currentResult = IterationExprMatchResult;
                        foreach (IMatchResult CollectionExprMatchResult in CollectionExprPropMatcher.MultiMatchCompound(expectedJSForIn.CollectionExpr, currentResult, ctxt))
                        {
                            currentResult = CollectionExprMatchResult;
                            foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(expectedJSForIn.Body, currentResult, ctxt))
                            {
                                currentResult = BodyMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }

                else
                {

                }

            }

            /// <summary>
            /// Produces (JSForIn _: ((@`_.IterationExpr` :X)&amp;(@`_.CollectionExpr`
            /// :C)&amp;(@`_.Body` :B))), in the same property order as Match.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSForIn _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.IterationExpr` :");
                this.IterationExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CollectionExpr` :");
                this.CollectionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }

        }
        /// <summary>
        /// Matches JSForVarIn nodes. VarDeclarationKeyword is matched as an atom, while
        /// IterationVar, CollectionExpr and Body are matched as compounds; all four are required.
        /// </summary>
        public class JSForVarInMatcher : BaseTypeMatcher
        {
            private IMatcher VarDeclarationKeywordPropMatcher;
            private IMatcher IterationVarPropMatcher;
            private IMatcher CollectionExprPropMatcher;
            private IMatcher BodyPropMatcher;

            public JSForVarInMatcher(IMatcher VarDeclarationKeywordPropMatcher, IMatcher IterationVarPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
            {
                this.VarDeclarationKeywordPropMatcher = VarDeclarationKeywordPropMatcher;
                this.IterationVarPropMatcher = IterationVarPropMatcher;
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Checks the keyword first, then IterationVar, CollectionExpr and Body. The first
            /// failure's own result is returned.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSForVarIn)
                {
                    JSForVarIn expectedJSForVarIn = (JSForVarIn)compound;

                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;

                    // The keyword is the only property of this node type matched with MatchAtom;
                    // the other three use MatchCompound.
                    propMatchResult = VarDeclarationKeywordPropMatcher.MatchAtom(expectedJSForVarIn.VarDeclarationKeyword);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = IterationVarPropMatcher.MatchCompound(expectedJSForVarIn.IterationVar);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = CollectionExprPropMatcher.MatchCompound(expectedJSForVarIn.CollectionExpr);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = BodyPropMatcher.MatchCompound(expectedJSForVarIn.Body);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// The keyword forms the outermost loop via MultiMatchAtom, and the three compound
            /// properties are nested inside it via MultiMatchCompound. Each complete path yields
            /// one result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSForVarIn)
                {
                    JSForVarIn expectedJSForVarIn = (JSForVarIn)compound;
                    foreach (IMatchResult VarDeclarationKeywordMatchResult in VarDeclarationKeywordPropMatcher.MultiMatchAtom(expectedJSForVarIn.VarDeclarationKeyword, currentResult, ctxt))
                    {
                        // Resets the threaded result for each keyword alternative before the inner
                        // levels extend it.
                        currentResult = VarDeclarationKeywordMatchResult;
                        foreach (IMatchResult IterationVarMatchResult in IterationVarPropMatcher.MultiMatchCompound(expectedJSForVarIn.IterationVar, currentResult, ctxt))
                        {
                            currentResult = IterationVarMatchResult;
                            foreach (IMatchResult CollectionExprMatchResult in CollectionExprPropMatcher.MultiMatchCompound(expectedJSForVarIn.CollectionExpr, currentResult, ctxt))
                            {
                                currentResult = CollectionExprMatchResult;
                                foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(expectedJSForVarIn.Body, currentResult, ctxt))
                                {
                                    currentResult = BodyMatchResult;
                                    yield return currentResult;
                                }
                            }
                        }
                    }
                }

                else
                {

                }

            }

            /// <summary>
            /// Writes VarDeclarationKeyword first, matching the order used by Match and
            /// MultiMatchCompound, followed by the other three properties joined by &amp;.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSForVarIn _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.VarDeclarationKeyword` :");
                this.VarDeclarationKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IterationVar` :");
                this.IterationVarPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CollectionExpr` :");
                this.CollectionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }

        }
        /// <summary>
        /// Matches JSForOf nodes with the same three required properties as JSForInMatcher:
        /// IterationExpr, CollectionExpr and Body, all compounds.
        /// </summary>
        public class JSForOfMatcher : BaseTypeMatcher
        {
            private IMatcher IterationExprPropMatcher;
            private IMatcher CollectionExprPropMatcher;
            private IMatcher BodyPropMatcher;

            public JSForOfMatcher(IMatcher IterationExprPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
            {
                this.IterationExprPropMatcher = IterationExprPropMatcher;
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }

            /// <summary>
            /// Runs a type test on JSForOf, then checks IterationExpr, CollectionExpr and Body in
            /// order. It stops at the first failing property and returns its result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is JSForOf)
                {
                    JSForOf expectedJSForOf = (JSForOf)compound;

                    IMatchResult result = new MatchResult(true);
                    IMatchResult propMatchResult;

                    propMatchResult = IterationExprPropMatcher.MatchCompound(expectedJSForOf.IterationExpr);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = CollectionExprPropMatcher.MatchCompound(expectedJSForOf.CollectionExpr);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    propMatchResult = BodyPropMatcher.MatchCompound(expectedJSForOf.Body);

                    if (!propMatchResult.Success) return propMatchResult;

                    result = result.Combine(propMatchResult);

                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Lazily nests IterationExpr, CollectionExpr and Body loops, carrying the accumulated
            /// result inward. Nodes that are not JSForOf yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currentResult = currBs;
                if (compound is JSForOf)
                {
                    JSForOf expectedJSForOf = (JSForOf)compound;
                    foreach (IMatchResult IterationExprMatchResult in IterationExprPropMatcher.MultiMatchCompound(expectedJSForOf.IterationExpr, currentResult, ctxt))
                    {
                        // Resets the threaded result for each IterationExpr alternative before
                        // CollectionExpr and Body extend it.
                        currentResult = IterationExprMatchResult;
                        foreach (IMatchResult CollectionExprMatchResult in CollectionExprPropMatcher.MultiMatchCompound(expectedJSForOf.CollectionExpr, currentResult, ctxt))
                        {
                            currentResult = CollectionExprMatchResult;
                            foreach (IMatchResult BodyMatchResult in BodyPropMatcher.MultiMatchCompound(expectedJSForOf.Body, currentResult, ctxt))
                            {
                                currentResult = BodyMatchResult;
                                yield return currentResult;
                            }
                        }
                    }
                }

                else
                {

                }

            }

            /// <summary>
            /// Produces (JSForOf _: ((@`_.IterationExpr` :X)&amp;(@`_.CollectionExpr`
            /// :C)&amp;(@`_.Body` :B))), with each sub-pattern supplied by its matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("JSForOf _");
                builder.Append(": (");

                builder.Append("(");
                builder.Append("@`_.IterationExpr` :");
                this.IterationExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CollectionExpr` :");
                this.CollectionExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Body` :");
                this.BodyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");

            }

        }
        public partial class JSForVarOfMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the keyword, iteration variable, collection expression and body,
            /// each fixed once at construction.
            /// </summary>
            private IMatcher VarDeclarationKeywordPropMatcher;
            private IMatcher IterationVarPropMatcher;
            private IMatcher CollectionExprPropMatcher;
            private IMatcher BodyPropMatcher;

            /// <summary>
            /// Parameters follow the same order as JSForVarInMatcher's constructor: keyword,
            /// iteration variable, collection expression, then body.
            /// </summary>
            public JSForVarOfMatcher(IMatcher VarDeclarationKeywordPropMatcher, IMatcher IterationVarPropMatcher, IMatcher CollectionExprPropMatcher, IMatcher BodyPropMatcher)
            {
                this.VarDeclarationKeywordPropMatcher = VarDeclarationKeywordPropMatcher;
                this.IterationVarPropMatcher = IterationVarPropMatcher;
                this.CollectionExprPropMatcher = CollectionExprPropMatcher;
                this.BodyPropMatcher = BodyPropMatcher;
            }
        }
    }
}
