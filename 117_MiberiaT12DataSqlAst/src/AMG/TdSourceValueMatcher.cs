/*
 * Matches a TdSourceValue node by its two optional properties, Time and Zone. These go through
 * MatchAtom and MultiMatchAtom rather than the compound calls. Each property passes only when its
 * presence agrees with the pattern: present and specified delegates to the inner matcher, absent
 * and unspecified succeeds, and anything else fails. Match stops at the first failure.
 * MultiMatchCompound nests Time then Zone and yields each combination. GenerateMatchinePattern
 * writes the pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Text;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class TdSourceValueMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each field wraps a Specified flag and an inner Matcher. The inner Matcher is
            /// consulted only when Specified is true and the property has a value.
            /// </summary>
            private OptionMatcher TimePropMatcher;
            private OptionMatcher ZonePropMatcher;

            public TdSourceValueMatcher(OptionMatcher TimePropMatcher, OptionMatcher ZonePropMatcher)
            {
                this.TimePropMatcher = TimePropMatcher;
                this.ZonePropMatcher = ZonePropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if (compound is TdSourceValue typedCompound)
                {
                    var baseResult = new MatchResult(true);
                    // For example, a node with Time set but a pattern that leaves Time unspecified
                    // fails here, without Zone ever being looked at.
                    var currResult_0 = typedCompound.Time.HasValue && TimePropMatcher.Specified ? TimePropMatcher.Matcher.MatchAtom(typedCompound.Time.Value) : (!typedCompound.Time.HasValue && !TimePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_0.Success) return currResult_0;
                    baseResult = baseResult.Combine(currResult_0);
                    var currResult_1 = typedCompound.Zone.HasValue && ZonePropMatcher.Specified ? ZonePropMatcher.Matcher.MatchAtom(typedCompound.Zone.Value) : (!typedCompound.Zone.HasValue && !ZonePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
                    if (!currResult_1.Success) return currResult_1;
                    // With both properties absent and both matchers unspecified, the result is
                    // simply a Combine of two plain successes.
                    baseResult = baseResult.Combine(currResult_1);
                    return baseResult;
                }
                return MatchResult.Fail;
            }

            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var lastResult = currBs;

                if (compound is TdSourceValue typedCompound_0)
                {
                    // When the inner matcher is skipped, SingleElementSequence keeps the sequence
                    // shape, so the loop below runs exactly once with the incoming result.
                    System.Collections.Generic.IEnumerable<IMatchResult> results_0 = typedCompound_0.Time.HasValue && TimePropMatcher.Specified ? TimePropMatcher.Matcher.MultiMatchAtom(typedCompound_0.Time.Value, lastResult, ctxt) : (!typedCompound_0.Time.HasValue && !TimePropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                    if (results_0 == null) yield break;
                    foreach (var result_0 in results_0)
                    {
                        lastResult = result_0;
                        System.Collections.Generic.IEnumerable<IMatchResult> results_1 = typedCompound_0.Zone.HasValue && ZonePropMatcher.Specified ? ZonePropMatcher.Matcher.MultiMatchAtom(typedCompound_0.Zone.Value, lastResult, ctxt) : (!typedCompound_0.Zone.HasValue && !ZonePropMatcher.Specified ? MatchResult.SingleElementSequence(lastResult) : null);
                        // A Zone mismatch ends the whole sequence, including any Time alternatives
                        // not yet tried. Because it is seen on the first pass, nothing has been
                        // yielded by then.
                        if (results_1 == null) yield break;
                        foreach (var result_1 in results_1)
                        {
                            lastResult = result_1;
                            yield return lastResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (TdSourceValue _: ((@`_.Time` :…)&(@`_.Zone` :…))). Each option matcher
                // is asked for its own part whether or not it is specified.
                builder.Append("(");
                builder.Append("TdSourceValue _");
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
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}
