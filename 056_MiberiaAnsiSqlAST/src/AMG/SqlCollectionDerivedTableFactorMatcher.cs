/*
 * Checks whether a SqlCollectionDerivedTableFactor node fits a pattern built from two
 * sub-matchers, one for its UnnestFunction and one for its Options sequence, and writes that
 * pattern out as text. Match gives a single result and stops at the first property that fails.
 * MultiMatchCompound lists every combination the two sub-matchers allow, and it feeds each
 * UnnestFunction result into the Options matcher as that matcher's starting state.
 * GenerateMatchinePattern nests each sub-matcher's own text under the label of its property.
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
        public class SqlCollectionDerivedTableFactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Runs against the UnnestFunction child, and runs first in both Match and
            /// MultiMatchCompound.
            /// </summary>
            IMatcher UnnestFunctionPropMatcher;
            /// <summary>
            /// A sequence matcher that is always started at element index 0 of Options.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            public SqlCollectionDerivedTableFactorMatcher(IMatcher UnnestFunctionPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.UnnestFunctionPropMatcher = UnnestFunctionPropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                // A compound of any other node type fails at once, and neither sub-matcher is
                // called.
                if (compound is SqlCollectionDerivedTableFactor node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    partialMatchResult = UnnestFunctionPropMatcher.MatchCompound((ICompound)node.UnnestFunction);
                    // On failure the sub-matcher's own result is returned unchanged, so
                    // OptionsPropMatcher never runs and nothing gathered so far is combined into
                    // it.
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    // Combine folds the successful partial result into the running result, which
                    // began as an empty success.
                    matchResult = matchResult.Combine(partialMatchResult);
                    partialMatchResult = OptionsPropMatcher.Match(0, (ISequence<ISqlTableFactorOption>)node.Options);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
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
                // currBs is the result built up by enclosing matchers; this level extends it and
                // passes the extension inward.
                IMatchResult currMatchResults = currBs;
                // A node of another type yields an empty sequence, which callers receive as no
                // match.
                if (compound is SqlCollectionDerivedTableFactor node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    partialMatchResult = UnnestFunctionPropMatcher.MultiMatchCompound(node.UnnestFunction, currMatchResults, ctxt);
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        // Each UnnestFunction result starts its own run of the Options matcher, so
                        // the output is a cross product: two UnnestFunction results with three
                        // Options results each yield six.
                        foreach (var r2 in OptionsPropMatcher.MultiMatch(0, node.Options, currMatchResults, ctxt))
                        {
                            currMatchResults = r2;
                            yield return currMatchResults;
                        }
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Produces (SqlCollectionDerivedTableFactor _: ((@`_.UnnestFunction`
                // :X)&(@`_.Options` :Y))), where X and Y are the sub-matchers' patterns; the
                // parentheses opened here are closed by the last two appends.
                builder.Append("(");
                builder.Append("SqlCollectionDerivedTableFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UnnestFunction` :");
                UnnestFunctionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
