/*
 * Matchers that test DB2 ALTER TABLE AST nodes against a pattern and can write that pattern out as
 * text. Each nested matcher is built with one child matcher per node property. Its Match checks
 * the node's runtime type, then runs the child matchers on the properties in declaration order,
 * stopping at the first failure and otherwise folding each child result into one with Combine.
 * MultiMatchCompound does the same lazily: it nests one loop per property so each child's result
 * is handed to the next child, and it yields one result per full combination.
 * GenerateMatchinePattern writes the node type followed by each property's sub-pattern, joined
 * with &.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Generated type matching various process on the AST. AMG = AST Matcher Generator.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Matches a Db2AlterTableAddPeriod node whose PeriodDefinition property satisfies the
        /// single child matcher. Match and MultiMatchCompound only read the field, so one instance
        /// can serve any number of nodes.
        /// </summary>
        public class Db2AlterTableAddPeriodMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Applied to the node's PeriodDefinition through MatchCompound and MultiMatchCompound.
            /// It is also asked for its own text when the pattern is generated.
            /// </summary>
            private IMatcher PeriodDefinitionPropMatcher;
            

            /// <summary>
            /// Stores the child matcher reference as given, with no check on its value.
            /// </summary>
            public Db2AlterTableAddPeriodMatcher(IMatcher PeriodDefinitionPropMatcher)
            {
                this.PeriodDefinitionPropMatcher = PeriodDefinitionPropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for a node of any other type, and also for null, because
            /// the is-pattern is false for null. Otherwise the outcome rests entirely on the
            /// PeriodDefinition child.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddPeriod casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
            
                    //Attribute Matching for PeriodDefinitionPropMatcher
                    IMatchResult matchedPeriodDefinitionPropMatcher = 
                    	PeriodDefinitionPropMatcher.MatchCompound(casted.@PeriodDefinition);
                    // A failing child result is returned as is rather than replaced by
                    // MatchResult.Fail, so whatever the child reported reaches the caller.
                    if (!matchedPeriodDefinitionPropMatcher.Success)
                    	return matchedPeriodDefinitionPropMatcher;
                    // The fresh successful result is combined with the child's result, the same
                    // step the multi-property matchers repeat once per property.
                    currBs = currBs.Combine(matchedPeriodDefinitionPropMatcher);
            
                    return currBs;
                }
                else
                {
                    // Reached for null as well as for other node types.
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Unlike Match, a node of the wrong type produces an empty sequence instead of a Fail
            /// result. Each result the child yields for PeriodDefinition, starting from currBs, is
            /// passed straight through, so callers see exactly as many results as the child
            /// produces, in its order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddPeriod casted)
                {
                    // bs starts as the caller's result, so the child continues from whatever
                    // earlier matching produced.
                    IMatchResult bs = currBs;
            
            
            
                    //multimatching example for value PeriodDefinitionPropMatcher
                    foreach (var newBsForKidPeriodDefinitionPropMatcher in
                    	PeriodDefinitionPropMatcher.MultiMatchCompound(casted.@PeriodDefinition, bs, ctxt))
                    {
                    	// Here bs only carries the child's result to the yield; in the matchers
                    	// with several properties the same variable feeds the next child.
                    	bs = newBsForKidPeriodDefinitionPropMatcher;
                    	yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes a text form of the pattern. With a child that writes X, the output is
            /// (Db2AlterTableAddPeriod _: ((@`_.PeriodDefinition` :X))); the three closing
            /// parentheses close the property group, the property list and the outer group.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddPeriod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PeriodDefinition` :");
                PeriodDefinitionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a Db2AlterTableAddPartition node by three properties. PartitionName and
        /// PartitionProperties are optional on both the node and the pattern, while BoundarySpec is
        /// always handed to its child matcher.
        /// </summary>
        public class Db2AlterTableAddPartitionMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Option for PartitionName. Specified says whether the pattern expects a value, and
            /// Matcher is applied to the node's value only when both sides have one.
            /// </summary>
            private OptionMatcher PartitionNamePropMatcher;
            /// <summary>
            /// Plain child matcher, run on BoundarySpec whatever its value.
            /// </summary>
            private IMatcher BoundarySpecPropMatcher;
            /// <summary>
            /// Same option handling as PartitionNamePropMatcher, for PartitionProperties.
            /// </summary>
            private OptionMatcher PartitionPropertiesPropMatcher;
            

            public Db2AlterTableAddPartitionMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher BoundarySpecPropMatcher, OptionMatcher PartitionPropertiesPropMatcher)
            {
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
                this.BoundarySpecPropMatcher = BoundarySpecPropMatcher;
                this.PartitionPropertiesPropMatcher = PartitionPropertiesPropMatcher;
            }

            /// <summary>
            /// Checks PartitionName, then BoundarySpec, then PartitionProperties, and returns at
            /// the first failure, so later children are not run once an earlier one fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The type test comes first; a wrong type never reaches any child matcher.
                if (compound is Db2AlterTableAddPartition casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
                    //Attribute Matching for PartitionNamePropMatcher
                    IMatchResult matchedPartitionNamePropMatcher;
                    // There are four cases. A present value (not equal to default) with a
                    // specified pattern runs the child on the value. An absent value with an
                    // unspecified pattern succeeds. A present value with an unspecified pattern
                    // fails, and so does an absent value with a specified one. For example, a node
                    // with no partition name matched against a pattern that names one gives Fail.
                    if (default != casted.@PartitionName && PartitionNamePropMatcher.Specified)
                    {
                        // The child sees the unwrapped Value, not the optional wrapper.
                        matchedPartitionNamePropMatcher = PartitionNamePropMatcher.Matcher.MatchCompound(casted.@PartitionName.Value);
                    }
                    else if (default == casted.@PartitionName && !PartitionNamePropMatcher.Specified)
                    {
                        matchedPartitionNamePropMatcher = new MatchResult(true);
                    }
                    else //the status does not correspond
                    {
                        matchedPartitionNamePropMatcher = MatchResult.Fail;
                    }
                    if (!matchedPartitionNamePropMatcher.Success)
                    	return matchedPartitionNamePropMatcher;
                    // The running result grows by one child result per property step.
                    currBs = currBs.Combine(matchedPartitionNamePropMatcher);
            
                    //Attribute Matching for BoundarySpecPropMatcher
                    IMatchResult matchedBoundarySpecPropMatcher = 
                    	BoundarySpecPropMatcher.MatchCompound(casted.@BoundarySpec);
                    // BoundarySpec is not optional here: its value, default or not, is always
                    // given to BoundarySpecPropMatcher, which decides alone.
                    if (!matchedBoundarySpecPropMatcher.Success)
                    	return matchedBoundarySpecPropMatcher;
                    currBs = currBs.Combine(matchedBoundarySpecPropMatcher);
            
                    //Attribute Matching for PartitionPropertiesPropMatcher
                    IMatchResult matchedPartitionPropertiesPropMatcher;
                    // Same four-way presence rule as PartitionName, applied to
                    // PartitionProperties.
                    if (default != casted.@PartitionProperties && PartitionPropertiesPropMatcher.Specified)
                    {
                        matchedPartitionPropertiesPropMatcher = PartitionPropertiesPropMatcher.Matcher.MatchCompound(casted.@PartitionProperties.Value);
                    }
                    else if (default == casted.@PartitionProperties && !PartitionPropertiesPropMatcher.Specified)
                    {
                        matchedPartitionPropertiesPropMatcher = new MatchResult(true);
                    }
                    else //the status does not correspond
                    {
                        matchedPartitionPropertiesPropMatcher = MatchResult.Fail;
                    }
                    if (!matchedPartitionPropertiesPropMatcher.Success)
                    	return matchedPartitionPropertiesPropMatcher;
                    currBs = currBs.Combine(matchedPartitionPropertiesPropMatcher);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Enumerates every combined result depth-first: for each PartitionName result, every
            /// BoundarySpec result built from it, and for each of those every PartitionProperties
            /// result. If the name matcher yields 2 results, the boundary matcher 3 for each, and
            /// the properties matcher 1, six results come out, the first one using the first result
            /// of each child.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddPartition casted)
                {
                    // bs starts as the caller's result and is threaded through all three children.
                    IMatchResult bs = currBs;
            
                    //multimatching example for value PartitionNamePropMatcher
                    IEnumerable<IMatchResult> multiMatcherPartitionNamePropMatcher;
                    // If the option's presence disagrees with the pattern, the enumeration ends
                    // with no results. When the value is absent and the pattern unspecified, the
                    // current result is passed on as a one-element sequence, so the loop below
                    // still runs once.
                    if (default != casted.@PartitionName && PartitionNamePropMatcher.Specified)
                    {
                        multiMatcherPartitionNamePropMatcher = PartitionNamePropMatcher.Matcher.MultiMatchCompound(casted.@PartitionName.Value, bs, ctxt);
                    }
                    else if (default == casted.@PartitionName && !PartitionNamePropMatcher.Specified)
                    {
                        multiMatcherPartitionNamePropMatcher = MatchResult.SingleElementSequence(bs);
                    }
                    else //the status does not correspond
                    {
                        yield break;
                    }
                    foreach (var newBsForKidPartitionNamePropMatcher in
                    	multiMatcherPartitionNamePropMatcher)
                    {
                    	// Reassigning bs here makes this branch's result the starting point for
                    	// BoundarySpec. The next outer iteration overwrites it before any new
                    	// child call, so one branch's result never feeds another branch.
                    	bs = newBsForKidPartitionNamePropMatcher;
                    
                
                
                        //multimatching example for value BoundarySpecPropMatcher
                        foreach (var newBsForKidBoundarySpecPropMatcher in
                        	BoundarySpecPropMatcher.MultiMatchCompound(casted.@BoundarySpec, bs, ctxt))
                        {
                        	bs = newBsForKidBoundarySpecPropMatcher;
                        
                            //multimatching example for value PartitionPropertiesPropMatcher
                            IEnumerable<IMatchResult> multiMatcherPartitionPropertiesPropMatcher;
                            // This presence check reads only the node and the matcher, not bs, so
                            // it gives the same answer on every pass. When it fails, the yield
                            // break is reached before any result is yielded, and the whole
                            // sequence is empty.
                            if (default != casted.@PartitionProperties && PartitionPropertiesPropMatcher.Specified)
                            {
                                multiMatcherPartitionPropertiesPropMatcher = PartitionPropertiesPropMatcher.Matcher.MultiMatchCompound(casted.@PartitionProperties.Value, bs, ctxt);
                            }
                            else if (default == casted.@PartitionProperties && !PartitionPropertiesPropMatcher.Specified)
                            {
                                multiMatcherPartitionPropertiesPropMatcher = MatchResult.SingleElementSequence(bs);
                            }
                            else //the status does not correspond
                            {
                                yield break;
                            }
                            foreach (var newBsForKidPartitionPropertiesPropMatcher in
                            	multiMatcherPartitionPropertiesPropMatcher)
                            {
                            	bs = newBsForKidPartitionPropertiesPropMatcher;
                            	// Only chains that passed all three properties are yielded.
                            	yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// With children writing A, B and C, the output is (Db2AlterTableAddPartition _:
            /// ((@`_.PartitionName` :A)&amp;(@`_.BoundarySpec` :B)&amp;(@`_.PartitionProperties`
            /// :C))), with the properties in match order.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddPartition _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.PartitionName` :");
                PartitionNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BoundarySpec` :");
                BoundarySpecPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PartitionProperties` :");
                PartitionPropertiesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class Db2AlterTableAddDistributionClauseMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Fails for any other node type or null. Otherwise the outcome rests on
            /// DistributionClausePropMatcher applied to DistributionClause.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddDistributionClause casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
            
                    //Attribute Matching for DistributionClausePropMatcher
                    IMatchResult matchedDistributionClausePropMatcher = 
                    	DistributionClausePropMatcher.MatchCompound(casted.@DistributionClause);
                    // A child failure is returned unchanged, carrying the child's own result.
                    if (!matchedDistributionClausePropMatcher.Success)
                    	return matchedDistributionClausePropMatcher;
                    currBs = currBs.Combine(matchedDistributionClausePropMatcher);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Yields nothing for a node of another type. Otherwise it forwards each result the
            /// DistributionClause child produces from currBs, one for one.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddDistributionClause casted)
                {
                    IMatchResult bs = currBs;
            
            
            
                    //multimatching example for value DistributionClausePropMatcher
                    foreach (var newBsForKidDistributionClausePropMatcher in
                    	DistributionClausePropMatcher.MultiMatchCompound(casted.@DistributionClause, bs, ctxt))
                    {
                    	bs = newBsForKidDistributionClausePropMatcher;
                    	yield return bs;
                    }
                }
            }

            /// <summary>
            /// Output has the form (Db2AlterTableAddDistributionClause _: ((@`_.DistributionClause`
            /// :X))), where X is the child's text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddDistributionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.DistributionClause` :");
                DistributionClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a Db2AlterTableAddSecurityPolicy node by its SecurityPolicy property with one
        /// child matcher, built the same way as the period matcher.
        /// </summary>
        public class Db2AlterTableAddSecurityPolicyMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Applied to SecurityPolicy in all three operations.
            /// </summary>
            private IMatcher SecurityPolicyPropMatcher;
            

            public Db2AlterTableAddSecurityPolicyMatcher(IMatcher SecurityPolicyPropMatcher)
            {
                this.SecurityPolicyPropMatcher = SecurityPolicyPropMatcher;
            }

            /// <summary>
            /// Returns Fail for other types or null. Otherwise it returns the child's verdict, with
            /// a success folded into a fresh successful result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddSecurityPolicy casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
            
                    //Attribute Matching for SecurityPolicyPropMatcher
                    IMatchResult matchedSecurityPolicyPropMatcher = 
                    	SecurityPolicyPropMatcher.MatchCompound(casted.@SecurityPolicy);
                    // The child's failure result is returned as is.
                    if (!matchedSecurityPolicyPropMatcher.Success)
                    	return matchedSecurityPolicyPropMatcher;
                    currBs = currBs.Combine(matchedSecurityPolicyPropMatcher);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Produces an empty sequence for another node type. Otherwise it yields each
            /// SecurityPolicy child result built from currBs, in the child's order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddSecurityPolicy casted)
                {
                    IMatchResult bs = currBs;
            
            
            
                    //multimatching example for value SecurityPolicyPropMatcher
                    foreach (var newBsForKidSecurityPolicyPropMatcher in
                    	SecurityPolicyPropMatcher.MultiMatchCompound(casted.@SecurityPolicy, bs, ctxt))
                    {
                    	bs = newBsForKidSecurityPolicyPropMatcher;
                    	yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (Db2AlterTableAddSecurityPolicy _: ((@`_.SecurityPolicy` :X))) for a child
            /// writing X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddSecurityPolicy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SecurityPolicy` :");
                SecurityPolicyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a Db2AlterTableAddMaterialized node by four properties: first the optional atoms
        /// Materialized and Query, then SubQuery and RefreshableTable through plain child matchers.
        /// </summary>
        public class Db2AlterTableAddMaterializedMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Option over an atom. When both sides hold a value, its Matcher is applied with
            /// MatchAtom or MultiMatchAtom instead of the compound calls.
            /// </summary>
            private OptionMatcher MaterializedPropMatcher;
            /// <summary>
            /// Same atom option handling, for Query.
            /// </summary>
            private OptionMatcher QueryPropMatcher;
            /// <summary>
            /// Run on SubQuery whether or not it holds a value.
            /// </summary>
            private IMatcher SubQueryPropMatcher;
            /// <summary>
            /// Run on RefreshableTable last, after the other three have passed.
            /// </summary>
            private IMatcher RefreshableTablePropMatcher;
            

            public Db2AlterTableAddMaterializedMatcher(OptionMatcher MaterializedPropMatcher, OptionMatcher QueryPropMatcher, IMatcher SubQueryPropMatcher, IMatcher RefreshableTablePropMatcher)
            {
                this.MaterializedPropMatcher = MaterializedPropMatcher;
                this.QueryPropMatcher = QueryPropMatcher;
                this.SubQueryPropMatcher = SubQueryPropMatcher;
                this.RefreshableTablePropMatcher = RefreshableTablePropMatcher;
            }

            /// <summary>
            /// Checks run in the order Materialized, Query, SubQuery, RefreshableTable. The first
            /// failing step returns its result, and the rest are skipped.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddMaterialized casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
                    //Attribute Matching for MaterializedPropMatcher
                    IMatchResult matchedMaterializedPropMatcher;
                    // Atom properties follow the same four-way presence rule as the partition
                    // options. Both present runs MatchAtom on the unwrapped value, both absent
                    // succeeds, and a mismatch fails.
                    if (default != casted.@Materialized && MaterializedPropMatcher.Specified)
                    {
                        matchedMaterializedPropMatcher = MaterializedPropMatcher.Matcher.MatchAtom(casted.@Materialized.Value);
                    }
                    else if (default == casted.@Materialized && !MaterializedPropMatcher.Specified)
                    {
                        matchedMaterializedPropMatcher = new MatchResult(true);
                    }
                    else //the status does not correspond
                    {
                        matchedMaterializedPropMatcher = MatchResult.Fail;
                    }
                    if (!matchedMaterializedPropMatcher.Success)
                    	return matchedMaterializedPropMatcher;
                    currBs = currBs.Combine(matchedMaterializedPropMatcher);
            
                    //Attribute Matching for QueryPropMatcher
                    IMatchResult matchedQueryPropMatcher;
                    // A node with Query set, matched against a pattern whose QueryPropMatcher is
                    // unspecified, lands in the final branch and fails.
                    if (default != casted.@Query && QueryPropMatcher.Specified)
                    {
                        matchedQueryPropMatcher = QueryPropMatcher.Matcher.MatchAtom(casted.@Query.Value);
                    }
                    else if (default == casted.@Query && !QueryPropMatcher.Specified)
                    {
                        matchedQueryPropMatcher = new MatchResult(true);
                    }
                    else //the status does not correspond
                    {
                        matchedQueryPropMatcher = MatchResult.Fail;
                    }
                    if (!matchedQueryPropMatcher.Success)
                    	return matchedQueryPropMatcher;
                    currBs = currBs.Combine(matchedQueryPropMatcher);
            
                    //Attribute Matching for SubQueryPropMatcher
                    IMatchResult matchedSubQueryPropMatcher = 
                    	SubQueryPropMatcher.MatchCompound(casted.@SubQuery);
                    // SubQuery is always passed to its child matcher, even when it equals default.
                    if (!matchedSubQueryPropMatcher.Success)
                    	return matchedSubQueryPropMatcher;
                    currBs = currBs.Combine(matchedSubQueryPropMatcher);
            
                    //Attribute Matching for RefreshableTablePropMatcher
                    IMatchResult matchedRefreshableTablePropMatcher = 
                    	RefreshableTablePropMatcher.MatchCompound(casted.@RefreshableTable);
                    if (!matchedRefreshableTablePropMatcher.Success)
                    	return matchedRefreshableTablePropMatcher;
                    currBs = currBs.Combine(matchedRefreshableTablePropMatcher);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Four nested loops, one per property in the Match order, give a depth-first product
            /// of child results. A presence mismatch on either option yields nothing at all. With
            /// 1, 1, 2 and 2 results from the four children in turn, four results are yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddMaterialized casted)
                {
                    // The caller's result seeds the chain for the first property.
                    IMatchResult bs = currBs;
            
                    //multimatching example for value MaterializedPropMatcher
                    IEnumerable<IMatchResult> multiMatcherMaterializedPropMatcher;
                    if (default != casted.@Materialized && MaterializedPropMatcher.Specified)
                    {
                        multiMatcherMaterializedPropMatcher = MaterializedPropMatcher.Matcher.MultiMatchAtom(casted.@Materialized.Value, bs, ctxt);
                    }
                    else if (default == casted.@Materialized && !MaterializedPropMatcher.Specified)
                    {
                        // The value is absent and the pattern unspecified, so the current result
                        // is passed on as the only element and the inner loops still run.
                        multiMatcherMaterializedPropMatcher = MatchResult.SingleElementSequence(bs);
                    }
                    else //the status does not correspond
                    {
                        yield break;
                    }
                    foreach (var newBsForKidMaterializedPropMatcher in
                    	multiMatcherMaterializedPropMatcher)
                    {
                    	bs = newBsForKidMaterializedPropMatcher;
                    
                        //multimatching example for value QueryPropMatcher
                        IEnumerable<IMatchResult> multiMatcherQueryPropMatcher;
                        // Checked inside the Materialized loop, but it reads only the node and the
                        // matcher, so a mismatch here ends the sequence before anything is
                        // yielded.
                        if (default != casted.@Query && QueryPropMatcher.Specified)
                        {
                            multiMatcherQueryPropMatcher = QueryPropMatcher.Matcher.MultiMatchAtom(casted.@Query.Value, bs, ctxt);
                        }
                        else if (default == casted.@Query && !QueryPropMatcher.Specified)
                        {
                            multiMatcherQueryPropMatcher = MatchResult.SingleElementSequence(bs);
                        }
                        else //the status does not correspond
                        {
                            yield break;
                        }
                        foreach (var newBsForKidQueryPropMatcher in
                        	multiMatcherQueryPropMatcher)
                        {
                        	bs = newBsForKidQueryPropMatcher;
                        
                
                
                            //multimatching example for value SubQueryPropMatcher
                            foreach (var newBsForKidSubQueryPropMatcher in
                            	SubQueryPropMatcher.MultiMatchCompound(casted.@SubQuery, bs, ctxt))
                            {
                            	// The result after SubQuery becomes the starting point for
                            	// RefreshableTable in this branch.
                            	bs = newBsForKidSubQueryPropMatcher;
                            
                
                
                                //multimatching example for value RefreshableTablePropMatcher
                                foreach (var newBsForKidRefreshableTablePropMatcher in
                                	RefreshableTablePropMatcher.MultiMatchCompound(casted.@RefreshableTable, bs, ctxt))
                                {
                                	bs = newBsForKidRefreshableTablePropMatcher;
                                	// Each yielded result has passed all four properties.
                                	yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four property groups in match order, joined by &amp;, for example
            /// (Db2AlterTableAddMaterialized _: ((@`_.Materialized` :A)&amp;(@`_.Query`
            /// :B)&amp;(@`_.SubQuery` :C)&amp;(@`_.RefreshableTable` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddMaterialized _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Materialized` :");
                MaterializedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Query` :");
                QueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SubQuery` :");
                SubQueryPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefreshableTable` :");
                RefreshableTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a Db2AlterTableAddVersioning node by its HistoryTableName property with one
        /// child matcher.
        /// </summary>
        public class Db2AlterTableAddVersioningMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Applied to HistoryTableName through the compound calls in Match and
            /// MultiMatchCompound.
            /// </summary>
            private IMatcher HistoryTableNamePropMatcher;
            

            public Db2AlterTableAddVersioningMatcher(IMatcher HistoryTableNamePropMatcher)
            {
                this.HistoryTableNamePropMatcher = HistoryTableNamePropMatcher;
            }

            /// <summary>
            /// Returns Fail for other types or null. Otherwise the HistoryTableName child decides.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddVersioning casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
            
                    //Attribute Matching for HistoryTableNamePropMatcher
                    IMatchResult matchedHistoryTableNamePropMatcher = 
                    	HistoryTableNamePropMatcher.MatchCompound(casted.@HistoryTableName);
                    // On failure, the child's own result is handed back unchanged.
                    if (!matchedHistoryTableNamePropMatcher.Success)
                    	return matchedHistoryTableNamePropMatcher;
                    currBs = currBs.Combine(matchedHistoryTableNamePropMatcher);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Returns an empty sequence for a wrong type. Otherwise it passes through each result
            /// the child produces from currBs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddVersioning casted)
                {
                    IMatchResult bs = currBs;
            
            
            
                    //multimatching example for value HistoryTableNamePropMatcher
                    foreach (var newBsForKidHistoryTableNamePropMatcher in
                    	HistoryTableNamePropMatcher.MultiMatchCompound(casted.@HistoryTableName, bs, ctxt))
                    {
                    	bs = newBsForKidHistoryTableNamePropMatcher;
                    	yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (Db2AlterTableAddVersioning _: ((@`_.HistoryTableName` :X))) for a child
            /// writing X.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddVersioning _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HistoryTableName` :");
                HistoryTableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a Db2AlterTableAddRestrict node on type alone. It has no child matchers, so
        /// every node of that type matches.
        /// </summary>
        public class Db2AlterTableAddRestrictMatcher : BaseTypeMatcher
        {

            public Db2AlterTableAddRestrictMatcher()
            {
            }

            /// <summary>
            /// No properties are inspected: any Db2AlterTableAddRestrict node yields a fresh
            /// success, and any other node or null yields Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAddRestrict casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Yields currBs exactly once for a node of the right type and nothing otherwise, so it
            /// adds no combinations of its own to a larger multi-match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAddRestrict casted)
                {
                    IMatchResult bs = currBs;
            
            
                    yield return bs;
                }
            }

            /// <summary>
            /// The pattern is just the type with no property list: (Db2AlterTableAddRestrict _).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAddRestrict _");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Type-only matcher like the restrict matcher, for Db2AlterTableAlterCheck.
        /// </summary>
        public class Db2AlterTableAlterCheckMatcher : BaseTypeMatcher
        {

            public Db2AlterTableAlterCheckMatcher()
            {
            }

            /// <summary>
            /// Any Db2AlterTableAlterCheck node succeeds, and anything else, null included, gives
            /// Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (compound is Db2AlterTableAlterCheck casted)
                {
                    //the type of the node to match is correct
                    var currBs = new MatchResult(true);
            
                    return currBs;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
        
            /// <summary>
            /// Yields the incoming currBs once for the right type and an empty sequence otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                if (compound is Db2AlterTableAlterCheck casted)
                {
                    IMatchResult bs = currBs;
            
            
                    yield return bs;
                }
            }

            /// <summary>
            /// Writes (Db2AlterTableAlterCheck _), with no property groups.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("Db2AlterTableAlterCheck _");
                builder.Append(")");
            }
        }
        public partial class Db2AlterTableAlterConstraintMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Child matcher held for the Keyword property.
            /// </summary>
            private IMatcher KeywordPropMatcher;
            /// <summary>
            /// Child matcher held for the ConstraintName property.
            /// </summary>
            private IMatcher ConstraintNamePropMatcher;
            /// <summary>
            /// Child matcher held for the ConstraintAlteration property.
            /// </summary>
            private IMatcher ConstraintAlterationPropMatcher;
        }
    }
}
