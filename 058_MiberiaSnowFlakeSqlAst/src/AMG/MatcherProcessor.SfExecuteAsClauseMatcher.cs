/*
 * Matches a SfExecuteAsClause node by passing its CallerOrOwner field to the one matcher supplied
 * at construction. Match returns that sub-matcher's failure directly or combines its success.
 * MultiMatchCompound relays every alternative the sub-matcher yields, and GenerateMatchinePattern
 * nests the sub-pattern under the field name.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

#nullable disable

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class SfExecuteAsClauseMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// This field is required, so it is matched with MatchCompound directly, with no
            /// presence check.
            /// </summary>
            IMatcher CallerOrOwnerPropMatcher;
            public SfExecuteAsClauseMatcher(IMatcher CallerOrOwnerPropMatcher)
            {
                this.CallerOrOwnerPropMatcher = CallerOrOwnerPropMatcher;
            }
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is SfExecuteAsClause theSfExecuteAsClause)
                {
                    var result = new MatchResult(true);
                    var subMatchResult = this.CallerOrOwnerPropMatcher.MatchCompound(theSfExecuteAsClause.CallerOrOwner);
                    // A failure is returned as the sub-matcher produced it.
                    if (!subMatchResult.Success)
                        return subMatchResult;
                    result = result.Combine(subMatchResult);
                    return result;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            /// <summary>
            /// Yields one result per alternative of the CallerOrOwner matcher, each built on
            /// currBs. A non-SfExecuteAsClause node yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is SfExecuteAsClause theSfExecuteAsClause)
                {
                    foreach (var mr0 in this.CallerOrOwnerPropMatcher.MultiMatchCompound(theSfExecuteAsClause.CallerOrOwner, mr, ctxt))
                    {
                        mr = mr0;
                        yield return mr;
                    }
                }
            }
            /// <summary>
            /// With a sub-pattern X, the output is "(SfExecuteAsClause _: ((@`_.CallerOrOwner`
            /// :X)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfExecuteAsClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.CallerOrOwner` :");
                this.CallerOrOwnerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
