/*
 * Matches TdCreateZone nodes on a required Name and an optional ZoneRoot. Name goes to a plain
 * matcher, while ZoneRoot goes through an OptionMatcher whose Specified flag must agree with
 * whether the node has a ZoneRoot value. Match checks Name then ZoneRoot and stops at the first
 * failure. MultiMatchCompound nests the ZoneRoot results inside each Name result, carrying the
 * result bag from one to the next. GenerateMatchinePattern writes both parts as text.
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
        /// "Pattern matching tools for TdCreate.TdCreateZone"
        /// </summary>
        public class TdCreateZoneMatcher : BaseTypeMatcher
        {
            // typename Name First meta property matcher
            private IMatcher NamePropMatcher;

            // typename ZoneRoot Option meta property matcher
            private OptionMatcher ZoneRootPropMatcher;

            // Create a new TdCreateZone matcher tool.
            /// <param name="NamePropMatcher">Matcher for TdCreateZone.Name</param>
            /// <param name="ZoneRootPropMatcher">Option Matcher for TdCreateZone.ZoneRoot</param>
            public TdCreateZoneMatcher(IMatcher NamePropMatcher, OptionMatcher ZoneRootPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                // ZoneRootPropMatcher is an OptionMatcher rather than a plain IMatcher, because
                // its Specified flag decides whether a node without a ZoneRoot can match.
                this.ZoneRootPropMatcher = ZoneRootPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                if (compound is TdCreateZone nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `Name` : 'Unique' MatcherProcessor
                    Match = NamePropMatcher.MatchCompound(nodeNotNull.Name);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // A failing Name stops the match here, and ZoneRoot is never looked at.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);

                    // meta-model matching
                    // Checking `ZoneRoot` : 'Option' MatcherProcessor
                    if (nodeNotNull.ZoneRoot.HasValue && ZoneRootPropMatcher.Specified)
                    {
                        // The three branches form a truth table: a value and Specified both true
                        // hand the value to the inner matcher, both false succeed without a check,
                        // and any mismatch fails.
                        Match = ZoneRootPropMatcher.Matcher.MatchCompound(nodeNotNull.ZoneRoot.Value);
                    }
                    else if (!nodeNotNull.ZoneRoot.HasValue && !ZoneRootPropMatcher.Specified)
                    {
                        // Skipped because null, but it was not specified
                        Match = new MatchResult(true);
                    }
                    else
                    {
                        // For example, a node without a ZoneRoot checked against a pattern that
                        // specifies one lands here and fails, and so does a node with a ZoneRoot
                        // checked against a pattern that leaves it unspecified.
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

                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // currBag carries the bag from Name into ZoneRoot, so each ZoneRoot match starts
                // from the state left by the current Name result.
                var currBag = currBs;
                if (compound is TdCreateZone nodeNotNull)
                {
                    // meta-model matching
                    // Checking `Name` : 'Unique' MatcherProcessor
                    foreach (IMatchResult Match_2301688358OnceNode0 in NamePropMatcher.MultiMatchCompound(
                        nodeNotNull.Name,
                        currBag,
                        ctxt))
                    {
                        currBag = Match_2301688358OnceNode0;
                        // meta-model matching
                        // Checking `ZoneRoot` : 'Option' MatcherProcessor
                        IEnumerable<IMatchResult> iterableForOptionZoneRoot;
                        // The same three-way rule as in Match decides which sequence of ZoneRoot
                        // results is walked.
                        if (nodeNotNull.ZoneRoot.HasValue && ZoneRootPropMatcher.Specified)
                        {
                            iterableForOptionZoneRoot = ZoneRootPropMatcher.Matcher.MultiMatchCompound(
                                nodeNotNull.ZoneRoot
                                    .Value,
                                currBag,
                                ctxt);
                        }
                        else if (!nodeNotNull.ZoneRoot.HasValue && !ZoneRootPropMatcher.Specified)
                        {
                            // With neither a value nor a specified matcher, the current bag is
                            // passed on as the only element, so the loop below still yields it
                            // once.
                            iterableForOptionZoneRoot = MatchResult.SingleElementSequence(currBag);
                        }
                        else
                        {
                            // this match branch cannot succeed
                            break;
                        }

                        // The break in the mismatch branch leaves the Name loop; the mismatch
                        // depends only on the node and the option matcher, so it happens on the
                        // first Name result and nothing is yielded.
                        foreach (var singleResult in iterableForOptionZoneRoot)
                        {
                            currBag = singleResult;
                            // Each yielded bag follows one Name result and one ZoneRoot result, so
                            // 3 Name results with 1 ZoneRoot result each give 3 results.
                            yield return currBag;
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For patterns N and Z the text is (TdCreateZone _: ((@`_.Name` :N)&(@`_.ZoneRoot`
                // :Z))), where Z is whatever the OptionMatcher writes for itself.
                builder.Append("(");
                // for node *
                builder.Append("TdCreateZone _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // And 1
                builder.Append("(");
                builder.Append("@`_.ZoneRoot` :");
                ZoneRootPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
