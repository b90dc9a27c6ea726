/*
 * Matches an OraPartitionXMLIndexParametersClause node with a required PartitionName sub-matcher
 * and an optional XMLIndexParametersClause sub-matcher. The optional part passes only when the
 * node's value being present agrees with the OptionMatcher being Specified. Match checks
 * PartitionName first and returns its failure before looking at the clause. MultiMatchCompound
 * feeds every PartitionName state into the clause step, so each result carries bindings from both
 * parts. GenerateMatchinePattern prints the two part patterns joined with "&".
 */
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor
    {
        public class OraPartitionXMLIndexParametersClauseMatcher : BaseTypeMatcher 
        {
            /// <summary>
            /// Required part: the node's PartitionName is always matched as a compound, with no
            /// presence check.
            /// </summary>
            private IMatcher PartitionNamePropMatcher;
            /// <summary>
            /// Optional part. Specified states whether the pattern expects a clause, and Matcher is
            /// consulted only when the node has one too.
            /// </summary>
            private OptionMatcher XMLIndexParametersClausePropMatcher;
            
            public OraPartitionXMLIndexParametersClauseMatcher(IMatcher PartitionNamePropMatcher, OptionMatcher XMLIndexParametersClausePropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.XMLIndexParametersClausePropMatcher = XMLIndexParametersClausePropMatcher;
            }
            
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is OraPartitionXMLIndexParametersClause)
                {
                    OraPartitionXMLIndexParametersClause _ = (OraPartitionXMLIndexParametersClause)compound;
                    result = new MatchResult(true);
                    IMatchResult propResult;
                    propResult = this.PartitionNamePropMatcher.MatchCompound(_.PartitionName);
                    if (!propResult.Success) return propResult;
                    result = result.Combine(propResult);
                    // Four cases. Present on both sides lets the inner matcher decide. Absent on
                    // both sides succeeds. A node with a clause against an unspecified matcher
                    // fails, and so does a node without a clause against a specified one.
                    if (_.XMLIndexParametersClause.HasValue && this.XMLIndexParametersClausePropMatcher.Specified)
                    {
                        propResult = this.XMLIndexParametersClausePropMatcher.Matcher.MatchCompound(_.XMLIndexParametersClause.Value);
                    }
                    else if (!_.XMLIndexParametersClause.HasValue && !this.XMLIndexParametersClausePropMatcher.Specified)
                    {
                        propResult = new MatchResult(true);
                    }
                    else
                    {
                        propResult = MatchResult.Fail;
                    }
                    // The clause result, including the plain success from the both-absent case, is
                    // folded into result only after the failure check.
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
                if (compound is OraPartitionXMLIndexParametersClause)
                {
                    OraPartitionXMLIndexParametersClause _ = (OraPartitionXMLIndexParametersClause)compound;
                    // Each PartitionName state becomes bs, the starting state for the clause step.
                    // With several PartitionName states, each one is extended separately.
                    foreach (IMatchResult item in this.PartitionNamePropMatcher.MultiMatchCompound(_.PartitionName, bs, ctxt))
                    {
                        bs = item;
                        if (_.XMLIndexParametersClause.HasValue && this.XMLIndexParametersClausePropMatcher.Specified)
                        {
                            // Every clause state built on the current bs is yielded, so the number
                            // of results is the sum, over PartitionName states, of the clause
                            // states each one produces.
                            foreach (IMatchResult clauseItem in this.XMLIndexParametersClausePropMatcher.Matcher.MultiMatchCompound(_.XMLIndexParametersClause.Value, bs, ctxt))
                            {
                                bs = clauseItem;
                                yield return bs;
                            }
                        }
                        else if (!_.XMLIndexParametersClause.HasValue && !this.XMLIndexParametersClausePropMatcher.Specified)
                        {
                            yield return bs;
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // With patterns P and C this writes (OraPartitionXMLIndexParametersClause _:
                // ((@`_.PartitionName` :P)&(@`_.XMLIndexParametersClause` :C))).
                builder.Append("(");
                builder.Append("OraPartitionXMLIndexParametersClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.XMLIndexParametersClause` :");
                this.XMLIndexParametersClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
