/*
 * Checks whether a SqlDataChangeFactor node fits a pattern on its DataChange compound and then its
 * Options sequence, and writes that pattern out as text. Match combines the two partial results
 * and returns whichever one fails first. MultiMatchCompound feeds each DataChange result into the
 * Options sequence matcher and yields every result that comes out.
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
        public class SqlDataChangeFactorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checked first, against DataChange as a compound.
            /// </summary>
            IMatcher DataChangePropMatcher;
            /// <summary>
            /// Always applied from index 0 of the Options sequence.
            /// </summary>
            ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
            public SqlDataChangeFactorMatcher(IMatcher DataChangePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
            {
                this.DataChangePropMatcher = DataChangePropMatcher;
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                // Nodes of any other type fail without calling either sub-matcher.
                if (compound is SqlDataChangeFactor node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // DataChange goes to MatchCompound directly; if it fails, Options is not
                    // tried.
                    partialMatchResult = DataChangePropMatcher.MatchCompound(node.DataChange);
                    if (!partialMatchResult.Success)
                    {
                        return partialMatchResult;
                    }
                    matchResult = matchResult.Combine(partialMatchResult);
                    // Options is matched from its first element, and a failure returns the
                    // sequence matcher's own result.
                    partialMatchResult = OptionsPropMatcher.Match(0, node.Options);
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
                IMatchResult currMatchResults = currBs;
                // A node of another type yields an empty sequence.
                if (compound is SqlDataChangeFactor node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    partialMatchResult = DataChangePropMatcher.MultiMatchCompound(node.DataChange, currMatchResults, ctxt);
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        // Every DataChange result starts a fresh Options enumeration, so the
                        // yielded count is the sum of the Options counts over all DataChange
                        // results.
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
                // Produces (SqlDataChangeFactor _: ((@`_.DataChange` :A)&(@`_.Options` :B))).
                builder.Append("(");
                builder.Append("SqlDataChangeFactor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DataChange` :");
                DataChangePropMatcher.GenerateMatchinePattern(builder);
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
