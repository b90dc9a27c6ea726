/*
 * Checks whether a SqlDataDeleteStatement node fits a pattern by delegating its single Delete
 * property to one sub-matcher, and writes that pattern out as text. Match returns the
 * sub-matcher's failure unchanged, or its success combined onto an empty success.
 * MultiMatchCompound passes on each result the sub-matcher yields.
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
        public class SqlDataDeleteStatementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only property check; whether the node matches depends entirely on it.
            /// </summary>
            IMatcher DeletePropMatcher;
            public SqlDataDeleteStatementMatcher(IMatcher DeletePropMatcher)
            {
                this.DeletePropMatcher = DeletePropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                // Any other node type fails without calling the sub-matcher.
                if (compound is SqlDataDeleteStatement node)
                {
                    var matchResult = new MatchResult(true);
                    IMatchResult partialMatchResult;
                    // Delete is cast to ICompound before matching, and a failing result is
                    // returned as it is.
                    partialMatchResult = DeletePropMatcher.MatchCompound((ICompound)node.Delete);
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
                // A node of another type yields nothing.
                if (compound is SqlDataDeleteStatement node)
                {
                    IEnumerable<IMatchResult> partialMatchResult;
                    // The incoming result is handed to the sub-matcher, so each yielded result
                    // extends the caller's bindings.
                    partialMatchResult = DeletePropMatcher.MultiMatchCompound(node.Delete, currMatchResults, ctxt);
                    foreach (var r1 in partialMatchResult)
                    {
                        currMatchResults = r1;
                        yield return currMatchResults;
                    }
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Writes (SqlDataDeleteStatement _: ((@`_.Delete` :X))), where X is the
                // sub-matcher's pattern.
                builder.Append("(");
                builder.Append("SqlDataDeleteStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Delete` :");
                DeletePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
