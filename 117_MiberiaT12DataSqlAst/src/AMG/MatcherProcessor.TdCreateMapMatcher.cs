/*
 * Matches TdCreateMap syntax nodes against a pattern built from three property matchers, one each
 * for SparseMapName, ContiguousMapName and AmpMap. Match gives a single result: it checks the node
 * type, then each property in that fixed order, and stops at the first property that fails.
 * MultiMatchCompound carries a running result bag through nested enumerations of the three
 * property matchers, so each combination of their results comes out as one result.
 * GenerateMatchinePattern writes the same pattern as text, with each property matcher appending
 * its own part between fixed delimiters.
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
        /// "Pattern matching tools for TdCreate.TdCreateMap"
        /// </summary>
        public partial class TdCreateMapMatcher : BaseTypeMatcher
        {
            // Create a new TdCreateMap matcher tool.
            /// <param name="SparseMapNamePropMatcher">Matcher for TdCreateMap.SparseMapName</param>
            /// <param name="ContiguousMapNamePropMatcher">Matcher for TdCreateMap.ContiguousMapName</param>
            /// <param name="AmpMapPropMatcher">Matcher for TdCreateMap.AmpMap</param>
            public TdCreateMapMatcher(IMatcher SparseMapNamePropMatcher, IMatcher ContiguousMapNamePropMatcher, IMatcher AmpMapPropMatcher)
            {
                // The three matchers are stored as given with no null check, so a null one only
                // shows up when Match, MultiMatchCompound or GenerateMatchinePattern calls into
                // it.
                this.SparseMapNamePropMatcher = SparseMapNamePropMatcher;
                this.ContiguousMapNamePropMatcher = ContiguousMapNamePropMatcher;
                this.AmpMapPropMatcher = AmpMapPropMatcher;
            }

            /// <inheritdoc />
            public override IMatchResult Match(ICompound compound)
            {
                var toRet = MatchResult.Fail;

                // A compound that is not a TdCreateMap, null included, fails the type test and
                // takes the else branch; there is no fallback for other node types.
                if (compound is TdCreateMap nodeNotNull)
                {
                    IMatchResult Match;

                    // SystemTypeMatcher
                    toRet = new MatchResult(true);

                    // meta-model matching
                    // Checking `SparseMapName` : 'Unique' MatcherProcessor
                    Match = SparseMapNamePropMatcher.MatchCompound(nodeNotNull.SparseMapName);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        // The property's own failing result is returned rather than
                        // MatchResult.Fail, and the later properties are never checked.
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);

                    // meta-model matching
                    // Checking `ContiguousMapName` : 'Unique' MatcherProcessor
                    Match = ContiguousMapNamePropMatcher.MatchCompound(nodeNotNull.ContiguousMapName);
                    // Propagate failed Match results
                    if (!Match.Success)
                    {
                        return Match;
                    }
                    // and yield the result of another Match Back
                    toRet = toRet.Combine(Match);

                    // meta-model matching
                    // Checking `AmpMap` : 'Unique' MatcherProcessor
                    Match = AmpMapPropMatcher.MatchCompound(nodeNotNull.AmpMap);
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

                // Reaching here with a TdCreateMap means all three property results succeeded and
                // were folded into toRet through Combine in declaration order.
                return toRet;
            }

            /// <inheritdoc />
            public override IEnumerable<IMatchResult> MultiMatchCompound(
                ICompound compound,
                IMatchResult currBs,
                IMatchContext ctxt)
            {
                // currBag starts as the bag passed in and is reassigned at each level, so each
                // property matcher is handed the result produced by the one before it.
                var currBag = currBs;
                // A compound of any other type yields an empty sequence, which is how this method
                // reports no match.
                if (compound is TdCreateMap nodeNotNull)
                {
                    // meta-model matching
                    // Checking `SparseMapName` : 'Unique' MatcherProcessor
                    foreach (IMatchResult Match_2301688352OnceNode0 in SparseMapNamePropMatcher.MultiMatchCompound(
                        nodeNotNull.SparseMapName,
                        currBag,
                        ctxt))
                    {
                        currBag = Match_2301688352OnceNode0;
                        // meta-model matching
                        // Checking `ContiguousMapName` : 'Unique' MatcherProcessor
                        foreach (IMatchResult Match_2301688352OnceNode1 in ContiguousMapNamePropMatcher.MultiMatchCompound(
                            nodeNotNull.ContiguousMapName,
                            currBag,
                            ctxt))
                        {
                            currBag = Match_2301688352OnceNode1;
                            // meta-model matching
                            // Checking `AmpMap` : 'Unique' MatcherProcessor
                            foreach (IMatchResult Match_2301688352OnceNode2 in AmpMapPropMatcher.MultiMatchCompound(
                                nodeNotNull.AmpMap,
                                currBag,
                                ctxt))
                            {
                                currBag = Match_2301688352OnceNode2;
                                // One result comes out per combination: if SparseMapName gives 2
                                // results, ContiguousMapName gives 1 for each and AmpMap gives 2
                                // for each, the caller sees 2 × 1 × 2 = 4 results, and nothing
                                // runs until the caller enumerates.
                                yield return currBag;
                            }
                        }
                    }
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For property patterns P1, P2 and P3 the text built is (TdCreateMap _:
                // ((@`_.SparseMapName` :P1)&(@`_.ContiguousMapName` :P2)&(@`_.AmpMap` :P3))), with
                // each P written by its own matcher.
                builder.Append("(");
                // for node *
                builder.Append("TdCreateMap _");
                builder.Append(": (");
                // And 0
                builder.Append("(");
                builder.Append("@`_.SparseMapName` :");
                SparseMapNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // An ampersand joins consecutive property parts and none follows the last one, so
                // the list holds exactly two separators for three parts.
                builder.Append("&");
                // And 1
                builder.Append("(");
                builder.Append("@`_.ContiguousMapName` :");
                ContiguousMapNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                // And 2
                builder.Append("(");
                builder.Append("@`_.AmpMap` :");
                AmpMapPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // End And
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
