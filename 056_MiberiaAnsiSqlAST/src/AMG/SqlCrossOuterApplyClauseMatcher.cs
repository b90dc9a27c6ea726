/*
 * Checks whether a SqlCrossOuterApplyClause node fits a pattern on three properties in a fixed
 * order: the CrossOuter atom, then the optional TableReference2, then the optional RightNode. It
 * also writes that pattern out as text. Match returns one result and stops at the first property
 * that fails. MultiMatchCompound nests three loops, so each CrossOuter result is extended by each
 * TableReference2 result and then by each RightNode result; every level passes its current result
 * in as the starting point of the next. The two optional properties succeed only when the node
 * value and the matcher agree on whether the property is present.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using MCAST = Miberia.AnsiSql.AST;
using System.Text;
using Miberia.AnsiSql.AST.AMG;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using static System.String;

namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class SqlCrossOuterApplyClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to CrossOuter as an atom rather than as a compound.
            /// </summary>
            IMatcher CrossOuterPropMatcher;
            /// <summary>
            /// Optional matchers whose Specified flag must agree with whether the node holds the
            /// matching property.
            /// </summary>
            OptionMatcher TableReference2PropMatcher;
            OptionMatcher RightNodePropMatcher;
            public SqlCrossOuterApplyClauseMatcher(IMatcher CrossOuterPropMatcher, OptionMatcher TableReference2PropMatcher, OptionMatcher RightNodePropMatcher)
            {
                this.CrossOuterPropMatcher = CrossOuterPropMatcher;
                this.TableReference2PropMatcher = TableReference2PropMatcher;
                this.RightNodePropMatcher = RightNodePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SqlCrossOuterApplyClause node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // CrossOuter is cast to Atom and checked first; if it fails, both optional
                    // checks are skipped.
                    partialMatchResult = CrossOuterPropMatcher.MatchAtom((Atom)node.CrossOuter);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Three cases. If the value and the matcher are both present, the sub-matcher
                    // runs. If both are absent, the check succeeds with nothing bound. Any other
                    // pairing fails.
                    if (node.TableReference2.HasValue && TableReference2PropMatcher.Specified)
                    {
                        partialMatchResult = TableReference2PropMatcher.Matcher.MatchCompound(node.TableReference2.Value);
                    }
                    else if (!node.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // The same presence rule applies to RightNode, which is reached only after
                    // CrossOuter and TableReference2 have both succeeded.
                    if (node.RightNode.HasValue && RightNodePropMatcher.Specified)
                    {
                        partialMatchResult = RightNodePropMatcher.Matcher.MatchCompound(node.RightNode.Value);
                    }
                    else if (!node.RightNode.HasValue && !RightNodePropMatcher.Specified)
                    {
                        partialMatchResult = new MatchResult(true);
                    }
                    else
                    {
                        partialMatchResult = MatchResult.Fail;
                    }
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    // At this point the result holds the combined bindings of all three
                    // properties.
                    matchResult = matchResult.Combine(partialMatchResult);
                    return matchResult;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currMatchResults = currBs;
                if (compound is SqlCrossOuterApplyClause node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    // Atoms go through MultiMatchAtom, and each result it yields drives one pass
                    // of the inner loops.
                    partialMatchResult = CrossOuterPropMatcher.MultiMatchAtom(node.CrossOuter, currMatchResults, ctxt);
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        IEnumerable<IMatchResult> tableReference2MatchResults;
                        // This presence test depends only on the node and the matcher, not on r1,
                        // so it gives the same outcome on every pass.
                        if (node.TableReference2.HasValue && TableReference2PropMatcher.Specified)
                        {
                            tableReference2MatchResults = TableReference2PropMatcher.Matcher.MultiMatchCompound(node.TableReference2.Value, currMatchResults, ctxt);
                        }
                        else if (!node.TableReference2.HasValue && !TableReference2PropMatcher.Specified)
                        {
                            tableReference2MatchResults = MatchResult.SingleElementSequence(currMatchResults);
                        }
                        else
                        {
                            // break leaves the loop over CrossOuter results. Nothing follows that
                            // loop, so the method yields nothing more.
                            break;
                        }
                        foreach (var r2 in tableReference2MatchResults)
                        {
                            currMatchResults = r2;
                            IEnumerable<IMatchResult> rightNodeMatchResults;
                            if (node.RightNode.HasValue && RightNodePropMatcher.Specified)
                            {
                                rightNodeMatchResults = RightNodePropMatcher.Matcher.MultiMatchCompound(node.RightNode.Value, currMatchResults, ctxt);
                            }
                            else if (!node.RightNode.HasValue && !RightNodePropMatcher.Specified)
                            {
                                // When both are absent, the result from the TableReference2 level
                                // flows through unchanged as the only RightNode outcome.
                                rightNodeMatchResults = MatchResult.SingleElementSequence(currMatchResults);
                            }
                            else
                            {
                                // This test also ignores the current result, so a mismatch is met
                                // on the first pass, before anything is yielded, and the
                                // enumeration ends empty.
                                yield break;
                            }
                            // Example: two CrossOuter results, one TableReference2 result and
                            // three RightNode results give six yielded results.
                            foreach (var r3 in rightNodeMatchResults)
                            {
                                currMatchResults = r3;
                                yield return currMatchResults;
                            }
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes (SqlCrossOuterApplyClause _: ((@`_.CrossOuter` :A)&(@`_.TableReference2`
                // :B)&(@`_.RightNode` :C))), joining the three labelled sub-patterns with & in the
                // same order that matching uses.
                builder.Append("(");
                builder.Append("SqlCrossOuterApplyClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CrossOuter` :");
                CrossOuterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableReference2` :");
                TableReference2PropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RightNode` :");
                RightNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
