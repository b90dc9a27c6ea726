/*
 * Matches TdDeferredByName nodes on two optional atom properties, By and Name, each guarded by an
 * OptionMatcher whose Specified flag must agree with whether the node has a value. Match checks By
 * then Name and returns the first failing result. MultiMatchCompound walks Name results inside
 * each By result, carrying the bag between them, and GenerateMatchinePattern writes both parts as
 * text.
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
        /// "Pattern matching tools for TdCreate.TdDeferredByName"
        /// </summary>
        public class TdDeferredByNameMatcher : BaseTypeMatcher
        {
            // typename By Option meta property matcher
            private OptionMatcher ByPropMatcher;

            // typename Name Option meta property matcher
            private OptionMatcher NamePropMatcher;

            // Create a new TdDeferredByName matcher tool.
            /// <param name="ByPropMatcher">Option Matcher for TdDeferredByName.By</param>
            /// <param name="NamePropMatcher">Option Matcher for TdDeferredByName.Name</param>
            public TdDeferredByNameMatcher(OptionMatcher ByPropMatcher, OptionMatcher NamePropMatcher)
            {
                this.ByPropMatcher = ByPropMatcher;
                // Both are OptionMatchers because either property may be absent on the node; each
                // Specified flag decides whether absence passes or fails.
                this.NamePropMatcher = NamePropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // A null or differently typed compound fails the type test and takes the else
                // branch.
                if (compound is TdDeferredByName nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `By` : 'Option' MatcherProcessor
                    if (nodeNotNull.By.HasValue && ByPropMatcher.Specified)
                    {
                        // Both properties go through MatchAtom, and the inner matcher only ever
                        // sees the unwrapped Value, never the absent case.
                        Match = ByPropMatcher.Matcher.MatchAtom(nodeNotNull.By.Value);
                    }
                    else if (!nodeNotNull.By.HasValue && !ByPropMatcher.Specified)
                    {
                        // Skipped because null, but it was not specified
                        Match = new MatchResult(true);
                    }
                    else
                    {
                        // For example, a node without By checked against a pattern whose By
                        // matcher is specified fails here, while a node without By against an
                        // unspecified By matcher passes with no check.
                        Match = MatchResult.Fail;
                    }

                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // A failing By stops the match here, so Name is never checked.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);

                    // meta-model matching
                    // Checking `Name` : 'Option' MatcherProcessor
                    if (nodeNotNull.Name.HasValue && NamePropMatcher.Specified)
                    {
                        Match = NamePropMatcher.Matcher.MatchAtom(nodeNotNull.Name.Value);
                    }
                    else if (!nodeNotNull.Name.HasValue && !NamePropMatcher.Specified)
                    {
                        // Skipped because null, but it was not specified
                        Match = new MatchResult(true);
                    }
                    else
                    {
                        // Name follows the same truth table as By: both present delegate, both
                        // absent succeed, and a mismatch fails.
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
                // currBag is rebound at each level, so the Name matcher starts from the bag
                // produced by the current By result.
                var currBag = currBs;
                if (compound is TdDeferredByName nodeNotNull)
                {
                    // meta-model matching
                    // Checking `By` : 'Option' MatcherProcessor
                    IEnumerable<IMatchResult> iterableForOptionBy;
                    if (nodeNotNull.By.HasValue && ByPropMatcher.Specified)
                    {
                        iterableForOptionBy = ByPropMatcher.Matcher.MultiMatchAtom(nodeNotNull.By.Value,
                            currBag,
                            ctxt);
                    }
                    else if (!nodeNotNull.By.HasValue && !ByPropMatcher.Specified)
                    {
                        // An absent and unspecified By passes the incoming bag on as the only
                        // element, so the loop below runs once.
                        iterableForOptionBy = MatchResult.SingleElementSequence(currBag);
                    }
                    else
                    {
                        // this match branch cannot succeed
                        yield break;
                    }

                    // The yield break in the mismatch branch comes before any loop, so a By
                    // mismatch yields nothing at all.
                    foreach (IMatchResult MatchatomByForeachNode1 in iterableForOptionBy)
                    {
                        currBag = MatchatomByForeachNode1;
                        // meta-model matching
                        // Checking `Name` : 'Option' MatcherProcessor
                        IEnumerable<IMatchResult> iterableForOptionName;
                        if (nodeNotNull.Name.HasValue && NamePropMatcher.Specified)
                        {
                            iterableForOptionName = NamePropMatcher.Matcher.MultiMatchAtom(nodeNotNull.Name.Value,
                                currBag,
                                ctxt);
                        }
                        else if (!nodeNotNull.Name.HasValue && !NamePropMatcher.Specified)
                        {
                            // An absent and unspecified Name is passed through the same way.
                            iterableForOptionName = MatchResult.SingleElementSequence(currBag);
                        }
                        else
                        {
                            // this match branch cannot succeed
                            break;
                        }

                        // The break in the mismatch branch leaves the By loop; the mismatch
                        // depends only on the node and NamePropMatcher, not on currBag, so it
                        // happens on the first By result and nothing is yielded.
                        foreach (var singleResult in iterableForOptionName)
                        {
                            currBag = singleResult;
                            // Results multiply across levels: 1 By result followed by 2 Name
                            // results gives 2 yielded bags.
                            yield return currBag;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For patterns B and N the text is (TdDeferredByName _: ((@`_.By` :B)&(@`_.Name`
                // :N))), with each part written by its OptionMatcher.
                builder.Append("(");
                // for node *
                builder.Append("TdDeferredByName _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.By` :");
                ByPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // And 1
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
