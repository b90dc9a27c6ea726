/*
 * Matches a PgUpdateTargetOnly node against three property matchers, Only, Name and
 * AsCorrelationName, checked in that order. Match gives one pass or fail result: it stops at the
 * first property that fails and otherwise combines the per-property results. MultiMatchCompound
 * instead yields every way the pattern can match, passing each partial result on as the start for
 * the next property. GenerateMatchinePattern writes the same three-property pattern as text.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public partial class PgUpdateTargetOnlyMatcher : BaseTypeMatcher
        {
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails at once, before any property matcher runs.
                if (!(compound is PgUpdateTargetOnly target))
                {
                    return MatchResult.Fail;
                }

                IMatchResult result = new MatchResult(true);
                IMatchResult step;

                // An optional property matches only when the value's presence agrees with whether
                // a matcher was specified: if both are present the property matcher decides, if
                // both are absent the step succeeds, and any other mix fails.
                if (target.Only.HasValue && OnlyPropMatcher.Specified)
                {
                    step = OnlyPropMatcher.Matcher.MatchAtom(target.Only.Value);
                }
                else if (!target.Only.HasValue && !OnlyPropMatcher.Specified)
                {
                    step = new MatchResult(true);
                }
                else
                {
                    step = MatchResult.Fail;
                }

                // The failing step is returned as it is, so later properties are never tried and
                // nothing combined so far is kept.
                if (!step.Success)
                {
                    return step;
                }

                result = result.Combine(step);

                // Name is not optional, so its matcher is always called once Only has passed.
                step = NamePropMatcher.MatchCompound(target.Name);
                if (!step.Success)
                {
                    return step;
                }

                result = result.Combine(step);

                var correlationName = target.AsCorrelationName;
                if (correlationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                {
                    step = AsCorrelationNamePropMatcher.Matcher.MatchCompound(correlationName.Value);
                }
                else if (!correlationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                {
                    step = new MatchResult(true);
                }
                else
                {
                    step = MatchResult.Fail;
                }

                if (!step.Success)
                {
                    return step;
                }

                // On success the result merges the initial true result with all three steps.
                return result.Combine(step);
            }

            /// <summary>
            /// Results are produced lazily, and each yielded result has passed through all three
            /// property matchers in turn.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (!(compound is PgUpdateTargetOnly target))
                {
                    yield break;
                }

                IEnumerable<IMatchResult> onlyResults;
                if (target.Only.HasValue && OnlyPropMatcher.Specified)
                {
                    onlyResults = OnlyPropMatcher.Matcher.MultiMatchAtom(target.Only.Value, currBs, ctxt);
                }
                else if (!target.Only.HasValue && !OnlyPropMatcher.Specified)
                {
                    // With no Only value and no Only matcher, the incoming result passes through
                    // unchanged as the single alternative.
                    onlyResults = MatchResult.SingleElementSequence(currBs);
                }
                else
                {
                    yield break;
                }

                foreach (IMatchResult onlyResult in onlyResults)
                {
                    // Every Only alternative is fed into the Name matcher, so the output is the
                    // product of the alternatives across properties. For example, two Only results
                    // that each give three Name results lead to six runs of the correlation step.
                    foreach (IMatchResult nameResult in NamePropMatcher.MultiMatchCompound(target.Name, onlyResult, ctxt))
                    {
                        IEnumerable<IMatchResult> correlationResults;
                        var correlationName = target.AsCorrelationName;
                        if (correlationName.HasValue && AsCorrelationNamePropMatcher.Specified)
                        {
                            correlationResults = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(correlationName.Value, nameResult, ctxt);
                        }
                        else if (!correlationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
                        {
                            correlationResults = MatchResult.SingleElementSequence(nameResult);
                        }
                        else
                        {
                            // Whether the correlation name is present does not change between
                            // iterations, so a mismatch here ends the sequence on the first pass,
                            // before anything is yielded.
                            yield break;
                        }

                        foreach (IMatchResult correlationResult in correlationResults)
                        {
                            yield return correlationResult;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Property clauses are joined with "&" in the order Match checks them, and each is
                // labelled with its property path.
                builder.Append("(").Append("PgUpdateTargetOnly _").Append(": (");

                builder.Append("(").Append("@`_.Only` :");
                OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(").Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append("&");

                builder.Append("(").Append("@`_.AsCorrelationName` :");
                AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");

                builder.Append(")").Append(")");
            }
        }
    }
}
