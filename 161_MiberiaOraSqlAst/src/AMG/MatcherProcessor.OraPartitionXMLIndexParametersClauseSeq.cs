/*
 * Matches an OraPartitionXMLIndexParametersClauseSeq node by giving its
 * PartitionXMLIndexParametersClause collection to a sequence matcher typed for
 * OraPartitionXMLIndexParametersClause elements. Match returns one combined result.
 * MultiMatchCompound streams every state the sequence matcher yields from the caller's state.
 * GenerateMatchinePattern prints the sequence pattern inside the type-and-property wrapper. Nodes
 * of any other type fail, or yield no states.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public class OraPartitionXMLIndexParametersClauseSeqMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Typed sequence matcher for the node's clause collection. It is set only in the
            /// constructor and used by all three methods.
            /// </summary>
            private ISeqMatcher<OraPartitionXMLIndexParametersClause> PartitionXMLIndexParametersClausePropMatcher;
            
            public OraPartitionXMLIndexParametersClauseSeqMatcher(ISeqMatcher<OraPartitionXMLIndexParametersClause> PartitionXMLIndexParametersClausePropMatcher)
            {
                this.PartitionXMLIndexParametersClausePropMatcher = PartitionXMLIndexParametersClausePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPartitionXMLIndexParametersClauseSeq)
                {
                    OraPartitionXMLIndexParametersClauseSeq _ = (OraPartitionXMLIndexParametersClauseSeq)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // Called with 0 as the first argument, the same value MultiMatchCompound
                    // passes. A failure is returned unchanged, while a success is folded into the
                    // starting success.
                    propResult = this.PartitionXMLIndexParametersClausePropMatcher.Match(0, _.PartitionXMLIndexParametersClause);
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
                if (compound is OraPartitionXMLIndexParametersClauseSeq)
                {
                    OraPartitionXMLIndexParametersClauseSeq _ = (OraPartitionXMLIndexParametersClauseSeq)compound;
                    // Lazy enumeration: each state from the sequence matcher becomes bs and is
                    // yielded at once. The caller can stop early without the rest being computed.
                    foreach (IMatchResult item in PartitionXMLIndexParametersClausePropMatcher.MultiMatch(0, _.PartitionXMLIndexParametersClause, bs, ctxt))
                    {
                        bs = item;
                        yield return bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sequence pattern S this writes (OraPartitionXMLIndexParametersClauseSeq _:
                // ((@`_.PartitionXMLIndexParametersClause` :S))).
                builder.Append("(");
                builder.Append("OraPartitionXMLIndexParametersClauseSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionXMLIndexParametersClause` :");
                PartitionXMLIndexParametersClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
