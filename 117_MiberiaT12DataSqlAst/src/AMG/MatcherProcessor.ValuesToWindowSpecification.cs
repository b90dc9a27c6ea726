/*
 * Defines type matchers that test whether an AST compound is a given node type and, for node types
 * with properties, whether each property satisfies a child matcher supplied to the constructor.
 * Each matcher answers in two ways. Match returns one combined result, checking properties in
 * declared order and stopping at the first failure. MultiMatchCompound lazily yields every binding
 * state reachable by passing the current state through one nested enumeration per property.
 * Optional properties use an OptionMatcher whose Specified flag must agree with whether the node
 * has the value, and GenerateMatchinePattern writes the same structure as a textual pattern.
 */
using System.Text;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
//DONT REMOVE IMPORTS, THESE ARE CLASSES ADDED BY THIRD PARTIES IN THEIR EXTENSIONS.
namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    
    {
    public partial class TdValuesMatcher : BaseTypeMatcher
    {
    	/// <summary>
    	/// TdValues has no properties checked here, so any TdValues node succeeds with an empty
    	/// MatchResult(true). Any other compound gets MatchResult.Fail, and so does null, because a
    	/// type test on null is false.
    	/// </summary>
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdValues)
    		{
    			TdValues TdValuesInstance = (TdValues)compound;
    			
    			result = new MatchResult(true);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	/// <summary>
    	/// For a TdValues node this yields the incoming binding state unchanged exactly once, so an
    	/// enclosing loop continues with the same state. For any other compound it yields nothing,
    	/// which the caller sees as no match.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdValues)
            {
            	TdValues TdValuesInstance = (TdValues)compound;
            	
                yield return currRes;
            }
        }
        
        /// <summary>
        /// Writes "(TdValues _)", a bare type test with the underscore wildcard and no property
        /// clause.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
    		builder.Append("("); // Start instanceof
    		builder.Append("TdValues" + ' ' + "_");
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Property-less type test for TdHash, built the same way as the TdValues matcher: success on
    /// type alone, one unchanged state from MultiMatchCompound, and the pattern "(TdHash _)".
    /// </summary>
    public class TdHashMatcher : BaseTypeMatcher
    {
    	public TdHashMatcher()
    	{
    	}
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdHash)
    		{
    			TdHash TdHashInstance = (TdHash)compound;
    			
    			result = new MatchResult(true);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdHash)
            {
            	TdHash TdHashInstance = (TdHash)compound;
            	
                yield return currRes;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
    		builder.Append("("); // Start instanceof
    		builder.Append("TdHash" + ' ' + "_");
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Checks a TdValuesSequence node and its single optional property, Sequenced, through an
    /// OptionMatcher.
    /// </summary>
    public class TdValuesSequenceMatcher : BaseTypeMatcher
    {
    	/// <summary>
    	/// Option wrapper for Sequenced; its Specified flag states whether the pattern expects the
    	/// node to carry a value, and Matcher is consulted only when both sides have one.
    	/// </summary>
    	private OptionMatcher SequencedPropMatcher;
    	public TdValuesSequenceMatcher(OptionMatcher SequencedPropMatcher)
    	{
    		this.SequencedPropMatcher = SequencedPropMatcher;
    	}
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdValuesSequence)
    		{
    			IMatchResult tempResult;
    			TdValuesSequence TdValuesSequenceInstance = (TdValuesSequence)compound;
    			
    			result = new MatchResult(true);
    			// The rule is presence agreement. If the node has Sequenced and the option is
    			// Specified, the inner matcher decides. If both are absent, the property matches
    			// with no bindings. In the two mixed cases the result is Fail, for example a node
    			// carrying Sequenced against an unspecified option.
    			if(TdValuesSequenceInstance.Sequenced.HasValue && SequencedPropMatcher.Specified)
    			{
    				tempResult = SequencedPropMatcher.Matcher.MatchAtom((Atom)TdValuesSequenceInstance.Sequenced.Value);
    			}
    			else if(!TdValuesSequenceInstance.Sequenced.HasValue && !SequencedPropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			// The failing result itself is returned rather than MatchResult.Fail, so whatever
    			// the inner matcher reported reaches the caller.
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			// Only a successful property result is merged into the running result through
    			// Combine.
    			result = result.Combine(tempResult);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdValuesSequence)
            {
            	TdValuesSequence TdValuesSequenceInstance = (TdValuesSequence)compound;
            	
            	
            	IEnumerable<IMatchResult> SequencedPropMatches;
    			// Same presence-agreement rule as in Match, but here it produces a sequence of
    			// states instead of a single result.
    			if(TdValuesSequenceInstance.Sequenced.HasValue && SequencedPropMatcher.Specified)
    			{
    			   	SequencedPropMatches = SequencedPropMatcher.Matcher.MultiMatchAtom(TdValuesSequenceInstance.Sequenced.Value, currRes, ctxt);
    			}
    			else if(!TdValuesSequenceInstance.Sequenced.HasValue && !SequencedPropMatcher.Specified) {
    				// When both sides lack the value, the property contributes exactly one state,
    				// the incoming one, so enumeration continues without change.
    				SequencedPropMatches = MatchResult.SingleElementSequence(currRes);
    			} else {
    				// A presence mismatch ends the enumeration before anything is yielded, so the
    				// node produces no matches.
    				yield break;
    			}
                    // Each state from the Sequenced matcher is yielded as a complete match,
                    // because this is the last and only property.
                    foreach(IMatchResult res1 in SequencedPropMatches)
                    {
                        currRes = res1;
                        yield return currRes;
                    };			
    		}
    	}
    	
    	/// <summary>
    	/// Produces "(TdValuesSequence _: ((@`_.Sequenced` :&lt;option pattern&gt;)))". The three
    	/// closing parentheses close the property clause, the property group and the type test, in
    	/// that order.
    	/// </summary>
    	public override void GenerateMatchinePattern(StringBuilder builder)
    	{
    		builder.Append("("); // Start instanceof
    		builder.Append("TdValuesSequence" + ' ' + "_");
    		builder.Append(":" + ' ');
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Sequenced`" + ' ' + ":");
    		SequencedPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Matches TdVersionChar nodes whose required VersionChar property satisfies a compound
    /// matcher. Unlike the option-based matchers, there is no presence check here.
    /// </summary>
    public class TdVersionCharMatcher : BaseTypeMatcher
    {
    	private IMatcher VersionCharPropMatcher;
    	public TdVersionCharMatcher(IMatcher VersionCharPropMatcher)
    	{
    		this.VersionCharPropMatcher = VersionCharPropMatcher;
    	}
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdVersionChar)
    		{
    			IMatchResult tempResult;
    			TdVersionChar TdVersionCharInstance = (TdVersionChar)compound;
    			
    			result = new MatchResult(true);
    			// VersionChar is passed straight to MatchCompound, so any absent-value handling is
    			// up to the child matcher.
    			tempResult = VersionCharPropMatcher.MatchCompound(TdVersionCharInstance.VersionChar);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdVersionChar)
            {
            	TdVersionChar TdVersionCharInstance = (TdVersionChar)compound;
            	
            	
            	{
               	// Every state the child matcher yields for VersionChar, starting from the incoming
               	// state, becomes a result of this matcher.
               	IEnumerable<IMatchResult> VersionCharPropMatches = VersionCharPropMatcher.MultiMatchCompound(TdVersionCharInstance.VersionChar, currRes, ctxt);
                    foreach(IMatchResult res1 in VersionCharPropMatches)
                    {
                        currRes = res1;
                        yield return currRes;
                    };
                }			
    		}
    	}
    	
    	/// <summary>
    	/// Produces "(TdVersionChar _: ((@`_.VersionChar` :&lt;child pattern&gt;)))", with the
    	/// child matcher writing its own pattern in place.
    	/// </summary>
    	public override void GenerateMatchinePattern(StringBuilder builder)
    	{
    		builder.Append("("); // Start instanceof
    		builder.Append("TdVersionChar" + ' ' + "_");
    		builder.Append(":" + ' ');
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.VersionChar`" + ' ' + ":");
    		VersionCharPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Property-less type test for TdVolatileTableScope. It succeeds on type alone, yields the
    /// incoming state once, and writes "(TdVolatileTableScope _)".
    /// </summary>
    public class TdVolatileTableScopeMatcher : BaseTypeMatcher
    {
    	public TdVolatileTableScopeMatcher()
    	{
    	}
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdVolatileTableScope)
    		{
    			TdVolatileTableScope TdVolatileTableScopeInstance = (TdVolatileTableScope)compound;
    			
    			result = new MatchResult(true);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdVolatileTableScope)
            {
            	TdVolatileTableScope TdVolatileTableScopeInstance = (TdVolatileTableScope)compound;
            	
                yield return currRes;
            }
        }
        
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
    		builder.Append("("); // Start instanceof
    		builder.Append("TdVolatileTableScope" + ' ' + "_");
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Matches TdWhenElse nodes across five properties: Condition (compound), ThenList,
    /// AdditionalWhen and ElseList (sequences) and Else (optional).
    /// </summary>
    public class TdWhenElseMatcher : BaseTypeMatcher
    {
    	private IMatcher ConditionPropMatcher;
    	/// <summary>
    	/// Sequence matchers receive a start position and the whole list, so they decide how list
    	/// elements are consumed.
    	/// </summary>
    	private ISeqMatcher<SqlExpr> ThenListPropMatcher;
    	private ISeqMatcher<TdSampleWhen> AdditionalWhenPropMatcher;
    	private OptionMatcher ElsePropMatcher;
    	private ISeqMatcher<SqlExpr> ElseListPropMatcher;
    	public TdWhenElseMatcher(IMatcher ConditionPropMatcher, ISeqMatcher<SqlExpr> ThenListPropMatcher, ISeqMatcher<TdSampleWhen> AdditionalWhenPropMatcher, OptionMatcher ElsePropMatcher, ISeqMatcher<SqlExpr> ElseListPropMatcher)
    	{
    		this.ConditionPropMatcher = ConditionPropMatcher;
    		this.ThenListPropMatcher = ThenListPropMatcher;
    		this.AdditionalWhenPropMatcher = AdditionalWhenPropMatcher;
    		this.ElsePropMatcher = ElsePropMatcher;
    		this.ElseListPropMatcher = ElseListPropMatcher;
    	}
    	/// <summary>
    	/// Properties are checked in the fixed order Condition, ThenList, AdditionalWhen, Else,
    	/// ElseList. The first failing check is returned at once and later properties are not
    	/// evaluated.
    	/// </summary>
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdWhenElse)
    		{
    			IMatchResult tempResult;
    			TdWhenElse TdWhenElseInstance = (TdWhenElse)compound;
    			
    			result = new MatchResult(true);
    			tempResult = ConditionPropMatcher.MatchCompound(TdWhenElseInstance.Condition);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			// Sequence matching starts at position 0 of ThenList, so the child matcher sees
    			// the list from its first element.
    			tempResult = ThenListPropMatcher.Match(0, TdWhenElseInstance.ThenList);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			tempResult = AdditionalWhenPropMatcher.Match(0, TdWhenElseInstance.AdditionalWhen);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			// Presence agreement for Else: both present means the inner atom matcher decides,
    			// both absent means success, and a mix means Fail.
    			if(TdWhenElseInstance.Else.HasValue && ElsePropMatcher.Specified)
    			{
    				tempResult = ElsePropMatcher.Matcher.MatchAtom((Atom)TdWhenElseInstance.Else.Value);
    			}
    			else if(!TdWhenElseInstance.Else.HasValue && !ElsePropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			tempResult = ElseListPropMatcher.Match(0, TdWhenElseInstance.ElseList);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	/// <summary>
    	/// States are threaded through five nested loops in the same property order as Match, and
    	/// each loop starts from the state chosen by the loop outside it. The number of results is
    	/// the product of the alternatives: for example, 2 Condition states times 3 ThenList
    	/// states, with one state for every other property, gives 6 yielded matches.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdWhenElse)
            {
            	TdWhenElse TdWhenElseInstance = (TdWhenElse)compound;
            	
            	{
               	IEnumerable<IMatchResult> ConditionPropMatches = ConditionPropMatcher.MultiMatchCompound(TdWhenElseInstance.Condition, currRes, ctxt);
                    foreach(IMatchResult res1 in ConditionPropMatches)
                    {
                    	currRes = res1;
                    	
                    	{
                       	// The inner call receives currRes as set by the enclosing loop, so
                       	// bindings made for Condition are visible while ThenList is matched.
                       	IEnumerable<IMatchResult> ThenListPropMatches = ThenListPropMatcher.MultiMatch(0, TdWhenElseInstance.ThenList, currRes, ctxt);
                            foreach(IMatchResult res2 in ThenListPropMatches)
                            {
                            	currRes = res2;
                            	
                            	{
                               	IEnumerable<IMatchResult> AdditionalWhenPropMatches = AdditionalWhenPropMatcher.MultiMatch(0, TdWhenElseInstance.AdditionalWhen, currRes, ctxt);
                                    foreach(IMatchResult res3 in AdditionalWhenPropMatches)
                                    {
                                    	currRes = res3;
                                    	
                                    	IEnumerable<IMatchResult> ElsePropMatches;
                    			// The Else presence check runs inside the AdditionalWhen loop, but
                    			// its outcome does not depend on the loop state.
                    			if(TdWhenElseInstance.Else.HasValue && ElsePropMatcher.Specified)
                    			{
                    			   	ElsePropMatches = ElsePropMatcher.Matcher.MultiMatchAtom(TdWhenElseInstance.Else.Value, currRes, ctxt);
                    			}
                    			else if(!TdWhenElseInstance.Else.HasValue && !ElsePropMatcher.Specified) {
                    				ElsePropMatches = MatchResult.SingleElementSequence(currRes);
                    			} else {
                    				// Results are yielded only in the innermost loop, so a
                    				// presence mismatch here stops the enumeration before any
                    				// result has been produced.
                    				yield break;
                    			}
                                        foreach(IMatchResult res4 in ElsePropMatches)
                                        {
                                            currRes = res4;
                                            
                                            {
                                           	IEnumerable<IMatchResult> ElseListPropMatches = ElseListPropMatcher.MultiMatch(0, TdWhenElseInstance.ElseList, currRes, ctxt);
                                                foreach(IMatchResult res5 in ElseListPropMatches)
                                                {
                                                    currRes = res5;
                                                    // Only states that have passed all five properties
                                                    // reach this point and are yielded as full matches.
                                                    yield return currRes;
                                                };
                                            }
                                            
                                        };
                                    };
                                }
                                
                            };
                            }
                            
                        };
                    }
                
            }
        }
        
        /// <summary>
        /// Clauses are joined with "&amp;". For example: "(TdWhenElse _: ((@`_.Condition`
        /// :C)&amp;(@`_.ThenList` :T)&amp;(@`_.AdditionalWhen` :A)&amp;(@`_.Else`
        /// :E)&amp;(@`_.ElseList` :L)))", where each letter stands for the corresponding child
        /// pattern.
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
    		builder.Append("("); // Start instanceof
    		builder.Append("TdWhenElse" + ' ' + "_");
    		builder.Append(":" + ' ');
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Condition`" + ' ' + ":");
    		ConditionPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.ThenList`" + ' ' + ":");
    		ThenListPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.AdditionalWhen`" + ' ' + ":");
    		AdditionalWhenPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Else`" + ' ' + ":");
    		ElsePropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.ElseList`" + ' ' + ":");
    		ElseListPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
        }
    }
    /// <summary>
    /// Matches TdWindowOrderBy nodes through a Columns sequence and three optional properties:
    /// Reset, When and Expression.
    /// </summary>
    public class TdWindowOrderByMatcher : BaseTypeMatcher
    {
    	private ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher;
    	private OptionMatcher ResetPropMatcher;
    	private OptionMatcher WhenPropMatcher;
    	private OptionMatcher ExpressionPropMatcher;
    	public TdWindowOrderByMatcher(ISeqMatcher<SqlOrderByValue> ColumnsPropMatcher, OptionMatcher ResetPropMatcher, OptionMatcher WhenPropMatcher, OptionMatcher ExpressionPropMatcher)
    	{
    		this.ColumnsPropMatcher = ColumnsPropMatcher;
    		this.ResetPropMatcher = ResetPropMatcher;
    		this.WhenPropMatcher = WhenPropMatcher;
    		this.ExpressionPropMatcher = ExpressionPropMatcher;
    	}
    	/// <summary>
    	/// Columns is checked first from position 0, then each optional property in turn under the
    	/// presence-agreement rule. The first failure ends the method with that failing result.
    	/// </summary>
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdWindowOrderBy)
    		{
    			IMatchResult tempResult;
    			TdWindowOrderBy TdWindowOrderByInstance = (TdWindowOrderBy)compound;
    			
    			result = new MatchResult(true);
    			tempResult = ColumnsPropMatcher.Match(0, TdWindowOrderByInstance.Columns);
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowOrderByInstance.Reset.HasValue && ResetPropMatcher.Specified)
    			{
    				// Reset and When go through MatchAtom while Expression goes through
    				// MatchCompound, so each option's inner matcher has to handle that kind of
    				// value.
    				tempResult = ResetPropMatcher.Matcher.MatchAtom((Atom)TdWindowOrderByInstance.Reset.Value);
    			}
    			else if(!TdWindowOrderByInstance.Reset.HasValue && !ResetPropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowOrderByInstance.When.HasValue && WhenPropMatcher.Specified)
    			{
    				tempResult = WhenPropMatcher.Matcher.MatchAtom(TdWindowOrderByInstance.When.Value);
    			}
    			else if(!TdWindowOrderByInstance.When.HasValue && !WhenPropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowOrderByInstance.Expression.HasValue && ExpressionPropMatcher.Specified)
    			{
    				tempResult = ExpressionPropMatcher.Matcher.MatchCompound(TdWindowOrderByInstance.Expression.Value);
    			}
    			else if(!TdWindowOrderByInstance.Expression.HasValue && !ExpressionPropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    	/// <summary>
    	/// Nests Columns, Reset, When and Expression in that order, passing each state inward; a
    	/// state is yielded only after Expression has been processed.
    	/// </summary>
    	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    	{
    		IMatchResult currRes = currBs;
    		if (compound is TdWindowOrderBy)
            {
            	TdWindowOrderBy TdWindowOrderByInstance = (TdWindowOrderBy)compound;
            	
            	{
               	IEnumerable<IMatchResult> ColumnsPropMatches = ColumnsPropMatcher.MultiMatch(0, TdWindowOrderByInstance.Columns, currRes, ctxt);
                    foreach(IMatchResult res1 in ColumnsPropMatches)
                    {
                    	currRes = res1;
                    	
                    	IEnumerable<IMatchResult> ResetPropMatches;
    			if(TdWindowOrderByInstance.Reset.HasValue && ResetPropMatcher.Specified)
    			{
    			   	ResetPropMatches = ResetPropMatcher.Matcher.MultiMatchAtom(TdWindowOrderByInstance.Reset.Value, currRes, ctxt);
    			}
    			else if(!TdWindowOrderByInstance.Reset.HasValue && !ResetPropMatcher.Specified) {
    				ResetPropMatches = MatchResult.SingleElementSequence(currRes);
    			} else {
    				// Any of the three presence mismatches ends the whole enumeration, because
    				// nothing has been yielded before the innermost loop.
    				yield break;
    			}
                        foreach(IMatchResult res2 in ResetPropMatches)
                        {
                            currRes = res2;
                            
                            IEnumerable<IMatchResult> WhenPropMatches;
    			if(TdWindowOrderByInstance.When.HasValue && WhenPropMatcher.Specified)
    			{
    			   	WhenPropMatches = WhenPropMatcher.Matcher.MultiMatchAtom(TdWindowOrderByInstance.When.Value, currRes, ctxt);
    			}
    			else if(!TdWindowOrderByInstance.When.HasValue && !WhenPropMatcher.Specified) {
    				WhenPropMatches = MatchResult.SingleElementSequence(currRes);
    			} else {
    				yield break;
    			}
                            foreach(IMatchResult res3 in WhenPropMatches)
                            {
                                currRes = res3;
                                
                                IEnumerable<IMatchResult> ExpressionPropMatches;
    			if(TdWindowOrderByInstance.Expression.HasValue && ExpressionPropMatcher.Specified)
    			{
    			   	ExpressionPropMatches = ExpressionPropMatcher.Matcher.MultiMatchCompound(TdWindowOrderByInstance.Expression.Value, currRes, ctxt);
    			}
    			else if(!TdWindowOrderByInstance.Expression.HasValue && !ExpressionPropMatcher.Specified) {
    				// With Expression absent on both sides, the state coming out of When passes
    				// through unchanged as one final match.
    				ExpressionPropMatches = MatchResult.SingleElementSequence(currRes);
    			} else {
    				yield break;
    			}
                                foreach(IMatchResult res4 in ExpressionPropMatches)
                                {
                                    currRes = res4;
                                    yield return currRes;
                                };			
                            };
                        };
                    };
                }
                
            }
        }
        
        /// <summary>
        /// Produces "(TdWindowOrderBy _: ((@`_.Columns` :C)&amp;(@`_.Reset` :R)&amp;(@`_.When`
        /// :W)&amp;(@`_.Expression` :E)))". Each property opens its own parenthesis, and every
        /// clause except the last is followed by "&amp;".
        /// </summary>
        public override void GenerateMatchinePattern(StringBuilder builder)
        {
    		builder.Append("("); // Start instanceof
    		builder.Append("TdWindowOrderBy" + ' ' + "_");
    		builder.Append(":" + ' ');
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Columns`" + ' ' + ":");
    		ColumnsPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Reset`" + ' ' + ":");
    		ResetPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.When`" + ' ' + ":");
    		WhenPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")" + "&");
    		builder.Append("("); // Start pattern property matching //
    		builder.Append("@`_.Expression`" + ' ' + ":");
    		ExpressionPropMatcher.GenerateMatchinePattern(builder);
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
    		builder.Append(")"); // End instanceof
        }
    }
    public partial class TdWindowSpecificationMatcher : BaseTypeMatcher
    {
    	/// <summary>
    	/// All five window-specification properties are optional and are held as OptionMatcher
    	/// values, passed to the constructor in the same order as the fields.
    	/// </summary>
    	private OptionMatcher ExistingWindowNamePropMatcher;
    	private OptionMatcher PartitionClausePropMatcher;
    	private OptionMatcher OrderByClausePropMatcher;
    	private OptionMatcher WithTiesPropMatcher;
    	private OptionMatcher FrameClausePropMatcher;
    	public TdWindowSpecificationMatcher(OptionMatcher ExistingWindowNamePropMatcher, OptionMatcher PartitionClausePropMatcher, OptionMatcher OrderByClausePropMatcher, OptionMatcher WithTiesPropMatcher, OptionMatcher FrameClausePropMatcher)
    	{
    		this.ExistingWindowNamePropMatcher = ExistingWindowNamePropMatcher;
    		this.PartitionClausePropMatcher = PartitionClausePropMatcher;
    		this.OrderByClausePropMatcher = OrderByClausePropMatcher;
    		this.WithTiesPropMatcher = WithTiesPropMatcher;
    		this.FrameClausePropMatcher = FrameClausePropMatcher;
    	}
    	/// <summary>
    	/// Checks the properties in order: ExistingWindowName, PartitionClause, OrderByClause,
    	/// WithTies, FrameClause. Each one goes through MatchCompound and must satisfy presence
    	/// agreement. The first failing result is returned immediately; otherwise every partial
    	/// result is combined.
    	/// </summary>
    	public override IMatchResult Match(ICompound compound)
    	{
    		IMatchResult result;
    		if (compound is TdWindowSpecification)
    		{
    			IMatchResult tempResult;
    			TdWindowSpecification TdWindowSpecificationInstance = (TdWindowSpecification)compound;
    			
    			result = new MatchResult(true);
    			// Example: a node without ExistingWindowName, matched against an option that is
    			// not Specified, passes with an empty success. The same node against a Specified
    			// option fails before PartitionClause is ever looked at.
    			if(TdWindowSpecificationInstance.ExistingWindowName.HasValue && ExistingWindowNamePropMatcher.Specified)
    			{
    				tempResult = ExistingWindowNamePropMatcher.Matcher.MatchCompound(TdWindowSpecificationInstance.ExistingWindowName.Value);
    			}
    			else if(!TdWindowSpecificationInstance.ExistingWindowName.HasValue && !ExistingWindowNamePropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowSpecificationInstance.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
    			{
    				tempResult = PartitionClausePropMatcher.Matcher.MatchCompound(TdWindowSpecificationInstance.PartitionClause.Value);
    			}
    			else if(!TdWindowSpecificationInstance.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowSpecificationInstance.OrderByClause.HasValue && OrderByClausePropMatcher.Specified)
    			{
    				tempResult = OrderByClausePropMatcher.Matcher.MatchCompound(TdWindowSpecificationInstance.OrderByClause.Value);
    			}
    			else if(!TdWindowSpecificationInstance.OrderByClause.HasValue && !OrderByClausePropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			// WithTies follows the same rule even though it is probably a flag, so a pattern
    			// that leaves it unspecified rejects any node where it has a value.
    			if(TdWindowSpecificationInstance.WithTies.HasValue && WithTiesPropMatcher.Specified)
    			{
    				tempResult = WithTiesPropMatcher.Matcher.MatchCompound(TdWindowSpecificationInstance.WithTies.Value);
    			}
    			else if(!TdWindowSpecificationInstance.WithTies.HasValue && !WithTiesPropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			result = result.Combine(tempResult);
    			if(TdWindowSpecificationInstance.FrameClause.HasValue && FrameClausePropMatcher.Specified)
    			{
    				tempResult = FrameClausePropMatcher.Matcher.MatchCompound(TdWindowSpecificationInstance.FrameClause.Value);
    			}
    			else if(!TdWindowSpecificationInstance.FrameClause.HasValue && !FrameClausePropMatcher.Specified) {
    				tempResult = new MatchResult(true);
    			} else {
    				tempResult = MatchResult.Fail;
    			}
    				
    			if(!tempResult.Success) {
    				return tempResult;
    			}				
    			// When this line runs, all five properties have passed, and result holds the
    			// combination of their individual results.
    			result = result.Combine(tempResult);
    			}
    			else
    			{
    			   result = MatchResult.Fail;
    			}
    		return result;
    	}
    }
    }
}
