/*
 * Matches an OraAggregateBody node against a pattern made of one sub-matcher for its
 * OraAggregateClause property. Match gives a single pass-or-fail result. MultiMatchCompound
 * streams every match state the clause matcher produces from a starting state.
 * GenerateMatchinePattern writes the pattern back out as text. All three first check the node's
 * runtime type, so any other node fails in Match and yields no states in MultiMatchCompound.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public class OraAggregateBodyMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Sub-matcher for the node's OraAggregateClause. It is set only by the constructor and
            /// used by all three methods, so the pattern cannot change after construction.
            /// </summary>
            private IMatcher OraAggregateClausePropMatcher;
            
            public OraAggregateBodyMatcher(IMatcher OraAggregateClausePropMatcher)
            {
                this.OraAggregateClausePropMatcher = OraAggregateClausePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraAggregateBody)
                {
                    OraAggregateBody _ = (OraAggregateBody)compound;
                    // Starts from a success and folds each property result into it with Combine,
                    // keeping the value Combine returns.
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.OraAggregateClausePropMatcher.MatchCompound(_.OraAggregateClause);
                    // A failed property result is returned as it is rather than MatchResult.Fail,
                    // so the caller sees the sub-matcher's own failure.
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }
            
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bs = currBs;
                if (compound is OraAggregateBody)
                {
                    OraAggregateBody _ = (OraAggregateBody)compound;
                    // Runs lazily as the caller enumerates. The clause matcher starts from currBs,
                    // and each state it yields is passed straight on.
                    foreach (IMatchResult item in this.OraAggregateClausePropMatcher.MultiMatchCompound(_.OraAggregateClause, bs, ctxt))
                    {
                        bs = item;
                        yield return bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For a clause pattern P this writes (OraAggregateBody _:
                // ((@`_.OraAggregateClause` :P))). The last three appends close the property
                // group, the body group and the outer group.
                builder.Append("(");
                builder.Append("OraAggregateBody _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OraAggregateClause` :");
                this.OraAggregateClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
