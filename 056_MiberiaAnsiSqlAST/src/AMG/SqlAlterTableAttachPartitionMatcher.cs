/*
 * Matches a SqlAlterTableAttachPartition node, whose only checked property is the optional
 * PartitionName sub-node. Match succeeds when PartitionName is present on both the node and the
 * pattern and the inner matcher accepts it, or when it is absent from both. MultiMatchCompound
 * applies the same rule to an incoming binding set and yields each binding set the inner matcher
 * produces. GenerateMatchinePattern writes the single property pattern.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class SqlAlterTableAttachPartitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Optional pattern for PartitionName. Specified must agree with whether the node has a
            /// value, and Matcher tests that value with MatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher;
            
            /// <summary>
            /// Stores the matcher as given; every method below reads it.
            /// </summary>
            public SqlAlterTableAttachPartitionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PartitionNamePropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
            }
            
            /// <summary>
            /// With a single property, the outcome is that property's check: its failing result is
            /// returned as it is, or combined into the initial success. Other node types get
            /// MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAlterTableAttachPartition))
                {
                    SqlAlterTableAttachPartition parsedObject = ((SqlAlterTableAttachPartition)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    // Example: a node with a PartitionName checked against an unspecified pattern
                    // passes neither test, so the result is Fail. The same node against a
                    // specified pattern is decided by the inner matcher.
                    if ((parsedObject.PartitionName.HasValue 
                                && (this.PartitionNamePropMatcher.Specified == true)))
                    {
                        matchRes = PartitionNamePropMatcher.Matcher.MatchCompound(parsedObject.PartitionName.Value);
                    }
                    else
                    {
                        if (((parsedObject.PartitionName.HasValue == false) 
                                    && (this.PartitionNamePropMatcher.Specified == false)))
                        {
                            matchRes = new MatchResult(true);
                        }
                        else
                        {
                            matchRes = MatchResult.Fail;
                        }
                    }
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields every binding set the PartitionName matcher grows from currBs, yields currBs
            /// once when PartitionName is absent on both sides, and yields nothing on a presence
            /// mismatch or a different node type.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAlterTableAttachPartition))
                {
                    SqlAlterTableAttachPartition parsedObject = ((SqlAlterTableAttachPartition)(compound));
                    System.Collections.Generic.IEnumerable<IMatchResult> matchResSeq;
                    if ((parsedObject.PartitionName.HasValue 
                                && (this.PartitionNamePropMatcher.Specified == true)))
                    {
                        matchResSeq = PartitionNamePropMatcher.Matcher.MultiMatchCompound(parsedObject.PartitionName.Value, currBSubset, ctxt);
                    }
                    else
                    {
                        if (((parsedObject.PartitionName.HasValue 
                                    || (this.PartitionNamePropMatcher.Specified == true)) 
                                    == false))
                        {
                            matchResSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(currBSubset);
                        }
                        else
                        {
                            // Presence mismatch: the enumeration ends without yielding.
                            yield break;
                        }
                    }
                    foreach (IMatchResult currBsMatchRes in matchResSeq)
                    {
                        currBSubset = currBsMatchRes;
                        yield return currBSubset;
                    }
                }
            }
            
            /// <summary>
            /// Emits "(SqlAlterTableAttachPartition _: ((@`_.PartitionName` :…)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SqlAlterTableAttachPartition _");
                builder.Append(": (");builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
