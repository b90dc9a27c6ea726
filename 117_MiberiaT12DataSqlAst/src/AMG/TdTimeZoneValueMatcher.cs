/*
 * Matches a TdTimeZoneValue node by optional Time and Zone atoms followed by a required Expr node,
 * always in that order. Match returns the first failing sub-result, or the Combine of all three
 * successes. MultiMatchCompound is a lazy search: each Time alternative seeds the Zone matcher,
 * and each Zone alternative seeds the Expr matcher. Every full combination is yielded.
 * GenerateMatchinePattern writes the same three-part structure as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdTimeZoneValueMatcher : BaseTypeMatcher
        {
            private OptionMatcher TimePropMatcher;
            private OptionMatcher ZonePropMatcher;
            /// <summary>
            /// This matcher is required, so unlike Time and Zone it has no Specified flag. It is
            /// matched against every TdTimeZoneValue that gets past the first two checks.
            /// </summary>
            private IMatcher ExprPropMatcher;

            public TdTimeZoneValueMatcher(OptionMatcher TimePropMatcher, OptionMatcher ZonePropMatcher, IMatcher ExprPropMatcher)
            {
                this.TimePropMatcher = TimePropMatcher;
                this.ZonePropMatcher = ZonePropMatcher;
                this.ExprPropMatcher = ExprPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdTimeZoneValue typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    // Time and Zone are atoms, matched with MatchAtom. Their presence must agree
                    // with Specified, or the node fails before Expr is considered.
                    var currResult_0 = typedCompound.Time.HasValue && TimePropMatcher.Specified ? TimePropMatcher.Matcher.MatchAtom(typedCompound.Time.Value) : (!typedCompound.Time.HasValue && !TimePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    var currResult_1 = typedCompound.Zone.HasValue && ZonePropMatcher.Specified ? ZonePropMatcher.Matcher.MatchAtom(typedCompound.Zone.Value) : (!typedCompound.Zone.HasValue && !ZonePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_1.Success) return currResult_1;
                    baseResult = baseResult.Combine(currResult_1);
                    // Expr is a nested node, so it uses MatchCompound. It is reached only after
                    // both optional checks have passed.
                    var currResult_2 = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                    if (!currResult_2.Success) return currResult_2;
                    baseResult = baseResult.Combine(currResult_2);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                if (compound is TdTimeZoneValue typedCompound_0)
                {
                    // Null signals a Time presence mismatch and ends the sequence before anything
                    // is yielded.
                    System.Collections.Generic.IEnumerable<IMatchResult> results_0 = typedCompound_0.Time.HasValue && TimePropMatcher.Specified ? TimePropMatcher.Matcher.MultiMatchAtom(typedCompound_0.Time.Value, lastResult, ctxt) : (!typedCompound_0.Time.HasValue && !TimePropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                    if (results_0 == null) yield break;
                    foreach (var result_0 in results_0)
                    {
                        lastResult = result_0;
                        System.Collections.Generic.IEnumerable<IMatchResult> results_1 = typedCompound_0.Zone.HasValue && ZonePropMatcher.Specified ? ZonePropMatcher.Matcher.MultiMatchAtom(typedCompound_0.Zone.Value, lastResult, ctxt) : (!typedCompound_0.Zone.HasValue && !ZonePropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                        // The same presence rule applies to Zone, evaluated with the result from
                        // the current Time alternative.
                        if (results_1 == null) yield break;
                        foreach (var result_1 in results_1)
                        {
                            lastResult = result_1;
                            // This is the innermost level. For instance, one Time result, two Zone
                            // results and two Expr results per Zone result give four yielded
                            // results, each built on its own chain of earlier results.
                            foreach (var result_2 in ExprPropMatcher.MultiMatchCompound(typedCompound_0.Expr, lastResult, ctxt))
                            {
                                lastResult = result_2;
                                yield return lastResult;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Output shape: (TdTimeZoneValue _: ((@`_.Time` :…)&(@`_.Zone` :…)&(@`_.Expr`
                // :…))), with the parts in the same order the matching uses.
                builder.Append("(");
                builder.Append("TdTimeZoneValue _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Time` :");
                TimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Zone` :");
                ZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expr` :");
                ExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
