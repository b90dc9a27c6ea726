/*
 * Matches an OraPartitionODCIParametersSeq node by handing its PartitionODCIParametersSeq
 * collection to a sequence sub-matcher. Match wants one pass-or-fail answer. MultiMatchCompound
 * streams each state the sequence matcher yields, starting from the caller's state.
 * GenerateMatchinePattern prints the pattern inside the usual type-and-property wrapper.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public partial class OraPartitionODCIParametersSeqMatcher : BaseTypeMatcher 
        {
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPartitionODCIParametersSeq)
                {
                    OraPartitionODCIParametersSeq _ = (OraPartitionODCIParametersSeq)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    // The sequence matcher is called with 0 as its first argument. The same 0 is
                    // passed in MultiMatchCompound, so both paths ask the same question.
                    propResult = this.PartitionODCIParametersSeqPropMatcher.Match(0, _.PartitionODCIParametersSeq);
                    // A failing sequence result is returned unchanged instead of MatchResult.Fail.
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
                if (compound is OraPartitionODCIParametersSeq)
                {
                    OraPartitionODCIParametersSeq _ = (OraPartitionODCIParametersSeq)compound;
                    // Lazy: nothing is matched until the caller enumerates. A node of another type
                    // ends the method without yielding any state.
                    foreach (IMatchResult item in PartitionODCIParametersSeqPropMatcher.MultiMatch(0, _.PartitionODCIParametersSeq, bs, ctxt))
                    {
                        bs = item;
                        yield return bs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With sequence pattern S this writes (OraPartitionODCIParametersSeq _:
                // ((@`_.PartitionODCIParametersSeq` :S))).
                builder.Append("(");
                builder.Append("OraPartitionODCIParametersSeq _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionODCIParametersSeq` :");
                PartitionODCIParametersSeqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
