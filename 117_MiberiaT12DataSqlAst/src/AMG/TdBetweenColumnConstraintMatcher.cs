/*
 * Matches a TdBetweenColumnConstraint node against a pattern built from one sub-matcher per
 * property: the optional NameDefinition and Not, then the required Expr1 and Expr2. Match checks
 * the node's type and then each property in that fixed order. It stops at the first failure and
 * folds every success into one result with Combine. MultiMatchCompound does the same work lazily.
 * It threads the result from each property into the next as nested loops, so every combination of
 * alternative matches is yielded. GenerateMatchinePattern writes the same structure back out as
 * pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdBetweenColumnConstraintMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// These are optional-property matchers. Specified says whether the pattern constrains
            /// the property at all, and Matcher is only consulted when it does and the property has
            /// a value.
            /// </summary>
            private OptionMatcher NameDefinitionPropMatcher;
            private OptionMatcher NotPropMatcher;
            private IMatcher Expr1PropMatcher;
            private IMatcher Expr2PropMatcher;

            public TdBetweenColumnConstraintMatcher(OptionMatcher NameDefinitionPropMatcher, OptionMatcher NotPropMatcher, IMatcher Expr1PropMatcher, IMatcher Expr2PropMatcher)
            {
                this.NameDefinitionPropMatcher = NameDefinitionPropMatcher;
                this.NotPropMatcher = NotPropMatcher;
                this.Expr1PropMatcher = Expr1PropMatcher;
                this.Expr2PropMatcher = Expr2PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails outright, before any sub-matcher runs.
                if (compound is TdBetweenColumnConstraint typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    // For an optional property, the value's presence must agree with the pattern.
                    // A present value with a specified matcher delegates to that matcher, and an
                    // absent value with an unspecified matcher succeeds. Either mismatch fails,
                    // for example a NameDefinition that is present while the pattern leaves it
                    // unspecified.
                    var currResult_0 = typedCompound.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ? NameDefinitionPropMatcher.Matcher.MatchCompound(typedCompound.NameDefinition.Value) : (!typedCompound.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    // The failing sub-result is returned as is rather than MatchResult.Fail, and
                    // the later properties are never tried.
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    var currResult_1 = typedCompound.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MatchCompound(typedCompound.Not.Value) : (!typedCompound.Not.HasValue && !NotPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_1.Success) return currResult_1;
                    baseResult = baseResult.Combine(currResult_1);
                    var currResult_2 = Expr1PropMatcher.MatchCompound(typedCompound.Expr1);
                    if (!currResult_2.Success) return currResult_2;
                    baseResult = baseResult.Combine(currResult_2);
                    var currResult_3 = Expr2PropMatcher.MatchCompound(typedCompound.Expr2);
                    if (!currResult_3.Success) return currResult_3;
                    baseResult = baseResult.Combine(currResult_3);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                // A node of another type yields an empty sequence.
                if (compound is TdBetweenColumnConstraint typedCompound_0)
                {
                    // A presence mismatch produces null here, and yield break then ends the
                    // sequence with no results at all.
                    System.Collections.Generic.IEnumerable<IMatchResult> results_0 = typedCompound_0.NameDefinition.HasValue && NameDefinitionPropMatcher.Specified ? NameDefinitionPropMatcher.Matcher.MultiMatchCompound(typedCompound_0.NameDefinition.Value, lastResult, ctxt) : (!typedCompound_0.NameDefinition.HasValue && !NameDefinitionPropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                    if (results_0 == null) yield break;
                    // Each alternative from one property seeds the next property's matcher, so the
                    // output is the product of the alternatives. For example, two NameDefinition
                    // results and three Expr1 results, with one result for each other property,
                    // yield six results.
                    foreach (var result_0 in results_0)
                    {
                        lastResult = result_0;
                        System.Collections.Generic.IEnumerable<IMatchResult> results_1 = typedCompound_0.Not.HasValue && NotPropMatcher.Specified ? NotPropMatcher.Matcher.MultiMatchCompound(typedCompound_0.Not.Value, lastResult, ctxt) : (!typedCompound_0.Not.HasValue && !NotPropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                        // This check sits inside the loop, but its condition depends only on the
                        // node and the pattern. It therefore either ends the sequence on the first
                        // pass or never.
                        if (results_1 == null) yield break;
                        foreach (var result_1 in results_1)
                        {
                            lastResult = result_1;
                            foreach (var result_2 in Expr1PropMatcher.MultiMatchCompound(typedCompound_0.Expr1, lastResult, ctxt))
                            {
                                lastResult = result_2;
                                foreach (var result_3 in Expr2PropMatcher.MultiMatchCompound(typedCompound_0.Expr2, lastResult, ctxt))
                                {
                                    lastResult = result_3;
                                    yield return lastResult;
                                }
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The output has the form (TdBetweenColumnConstraint _: ((@`_.NameDefinition`
                // :…)&(@`_.Not` :…)&(@`_.Expr1` :…)&(@`_.Expr2` :…))). Each sub-matcher appends
                // its own text in place of its ellipsis, in the same order that Match checks the
                // properties.
                builder.Append("(");
                builder.Append("TdBetweenColumnConstraint _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.NameDefinition` :");
                NameDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Not` :");
                NotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr1` :");
                Expr1PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr2` :");
                Expr2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
