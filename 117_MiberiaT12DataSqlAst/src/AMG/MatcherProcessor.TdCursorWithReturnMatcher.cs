/*
 * Matches TdCursorWithReturn nodes on two optional properties, Only and Destination, each guarded
 * by an OptionMatcher whose Specified flag must agree with whether the node has a value. Only is
 * matched as an atom and Destination as a compound. Match checks Only then Destination and returns
 * the first failing result. MultiMatchCompound walks Destination results inside each Only result,
 * passing the result bag along, and GenerateMatchinePattern writes both parts as text.
 */
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        /// <summary>
        /// "Pattern matching tools for TdCreate.TdCursorWithReturn"
        /// </summary>
        public class TdCursorWithReturnMatcher : BaseTypeMatcher
        {
            // typename Only Option meta property matcher
            private OptionMatcher OnlyPropMatcher;

            // typename Destination Option meta property matcher
            private OptionMatcher DestinationPropMatcher;

            // Create a new TdCursorWithReturn matcher tool.
            /// <param name="OnlyPropMatcher">Option Matcher for TdCursorWithReturn.Only</param>
            /// <param name="DestinationPropMatcher">Option Matcher for TdCursorWithReturn.Destination</param>
            public TdCursorWithReturnMatcher(OptionMatcher OnlyPropMatcher, OptionMatcher DestinationPropMatcher)
            {
                this.OnlyPropMatcher = OnlyPropMatcher;
                // Both OptionMatchers are read in every match call through their Specified flag
                // and inner Matcher, so they must be non-null before any matching starts.
                this.DestinationPropMatcher = DestinationPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                if (compound is TdCursorWithReturn nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `Only` : 'Option' MatcherProcessor
                    if (nodeNotNull.Only.HasValue && OnlyPropMatcher.Specified)
                    {
                        // Only is handed to MatchAtom, not MatchCompound, so its inner matcher has
                        // to accept atom values.
                        Match = OnlyPropMatcher.Matcher.MatchAtom(nodeNotNull.Only.Value);
                    }
                    else if (!nodeNotNull.Only.HasValue && !OnlyPropMatcher.Specified)
                    {
                        // Skipped because null, but it was not specified
                        Match = new MatchResult(true);
                    }
                    else
                    {
                        // Reached when exactly one of value and Specified holds; for example, a
                        // cursor without Only checked against a pattern that specifies Only fails
                        // here.
                        Match = MatchResult.Fail;
                    }

                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // A failing Only ends the match before Destination is checked.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);

                    // meta-model matching
                    // Checking `Destination` : 'Option' MatcherProcessor
                    if (nodeNotNull.Destination.HasValue && DestinationPropMatcher.Specified)
                    {
                        // Destination goes through MatchCompound, unlike Only.
                        Match = DestinationPropMatcher.Matcher.MatchCompound(nodeNotNull.Destination.Value);
                    }
                    else if (!nodeNotNull.Destination.HasValue && !DestinationPropMatcher.Specified)
                    {
                        // Skipped because null, but it was not specified
                        Match = new MatchResult(true);
                    }
                    else
                    {
                        Match = MatchResult.Fail;
                    }

                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);
                }
                else
                {
                    toRet = MatchResult.Fail;
                }

                // On success toRet holds the type check and both property results, folded through
                // Combine in order.
                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // currBag is rebound at each level, so the Destination matcher starts from the bag
                // produced by the current Only result.
                var currBag = currBs;
                if (compound is TdCursorWithReturn nodeNotNull)
                {
                    // meta-model matching
                    // Checking `Only` : 'Option' MatcherProcessor
                    IEnumerable<IMatchResult> iterableForOptionOnly;
                    if (nodeNotNull.Only.HasValue && OnlyPropMatcher.Specified)
                    {
                        iterableForOptionOnly = OnlyPropMatcher.Matcher.MultiMatchAtom(nodeNotNull.Only.Value,
                            currBag,
                            ctxt);
                    }
                    else if (!nodeNotNull.Only.HasValue && !OnlyPropMatcher.Specified)
                    {
                        // An Only that is absent and unspecified is not checked; the incoming bag
                        // becomes the only element, so the loop below runs once.
                        iterableForOptionOnly = MatchResult.SingleElementSequence(currBag);
                    }
                    else
                    {
                        // this match branch cannot succeed
                        yield break;
                    }

                    // The yield break in the mismatch branch comes before any loop, so a mismatch
                    // on Only yields nothing at all.
                    foreach (IMatchResult MatchatomonlyForeachNode1 in iterableForOptionOnly)
                    {
                        currBag = MatchatomonlyForeachNode1;
                        // meta-model matching
                        // Checking `Destination` : 'Option' MatcherProcessor
                        IEnumerable<IMatchResult> iterableForOptionDestination;
                        if (nodeNotNull.Destination.HasValue && DestinationPropMatcher.Specified)
                        {
                            iterableForOptionDestination = DestinationPropMatcher.Matcher.MultiMatchCompound(
                                nodeNotNull.Destination
                                    .Value,
                                currBag,
                                ctxt);
                        }
                        else if (!nodeNotNull.Destination.HasValue && !DestinationPropMatcher.Specified)
                        {
                            // An absent and unspecified Destination is passed through the same
                            // way.
                            iterableForOptionDestination = MatchResult.SingleElementSequence(currBag);
                        }
                        else
                        {
                            // this match branch cannot succeed
                            break;
                        }

                        // The break in the mismatch branch leaves the Only loop; the mismatch does
                        // not depend on currBag, so it happens on the first Only result and
                        // nothing is yielded.
                        foreach (var singleResult in iterableForOptionDestination)
                        {
                            currBag = singleResult;
                            // Results are the product of both levels: 2 Only results, each
                            // followed by 3 Destination results, give 6 yielded bags.
                            yield return currBag;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For patterns O and D the text is (TdCursorWithReturn _: ((@`_.Only`
                // :O)&(@`_.Destination` :D))), with each part written by its OptionMatcher.
                builder.Append("(");
                // for node *
                builder.Append("TdCursorWithReturn _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.Only` :");
                OnlyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // And 1
                builder.Append("(");
                builder.Append("@`_.Destination` :");
                DestinationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
