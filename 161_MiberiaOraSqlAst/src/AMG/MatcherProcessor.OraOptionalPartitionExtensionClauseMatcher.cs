/*
 * Matches OraOptionalPartitionExtensionClause nodes through one child matcher applied to their
 * Partition property. The pattern text is the node type plus a labelled Partition slot that holds
 * the child's own pattern. Match checks the type, runs the child once and merges its result into a
 * starting success. MultiMatchCompound forwards the incoming result into the child and yields each
 * of the child's results.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
    #pragma warning disable RCS1018, RCS1102
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public class OraOptionalPartitionExtensionClauseMatcher : BaseTypeMatcher
        {
            IMatcher PartitionPropMatcher;
            public OraOptionalPartitionExtensionClauseMatcher(IMatcher PartitionPropMatcher)
            {
                this.PartitionPropMatcher = PartitionPropMatcher;
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // For a child pattern P the output reads (OraOptionalPartitionExtensionClause _:
                // ((@`_.Partition` :P))). The three trailing Appends close the slot, the property
                // group and the outer group.
                builder.Append("(");
                builder.Append("OraOptionalPartitionExtensionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Partition` :");
                PartitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult Bs;
                if (compound is OraOptionalPartitionExtensionClause)
                {
                    var target = (OraOptionalPartitionExtensionClause)compound;
                    Bs = new MatchResult(true);
                    IMatchResult currBs = PartitionPropMatcher.MatchCompound(target.Partition);
                    // Returning here skips Combine, so the failure reported is the child's own
                    // result.
                    if (!currBs.Success) return currBs;
                    Bs = Bs.Combine(currBs);
                    
                }
                else Bs = MatchResult.Fail;
                return Bs;
            }
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBs1 = currBs;
                if (compound is OraOptionalPartitionExtensionClause)
                {
                    var target = (OraOptionalPartitionExtensionClause)compound;
                    // currBs1 carries the caller's partial result into the child. Each child
                    // result then replaces it and is yielded straight away.
                    foreach (var PartitionResult in PartitionPropMatcher.MultiMatchCompound(target.Partition, currBs1, ctxt))
                    {
                        currBs1 = PartitionResult;
                        yield return currBs1;
                        
                    }
                    
                }
            }
        }
    }
}
