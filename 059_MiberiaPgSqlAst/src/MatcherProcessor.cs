/*
 * Tests whether a PostgreSQL syntax-tree node fits a pattern that is built from one sub-matcher
 * per property, and writes that pattern out as text. Each nested matcher first checks the node's
 * runtime type and then checks its properties in declaration order with the sub-matchers it was
 * given. Match gives one result and stops at the first failing property. MultiMatchCompound passes
 * a running result through nested loops and yields one result for each combination of alternatives
 * the sub-matchers produce. Optional properties go through an OptionMatcher, whose Specified flag
 * must agree with whether the node has a value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Miberia.Assessment;
using Miberia.Pg.Sql.Ast;


 namespace Miberia.Pg.Sql.Ast
 { 
   namespace AMG 
   {
   	public abstract partial class MatcherProcessor : BaseMatcherProcessor
   	{ 

/* Any Matching Code */

#region PgAggregateOption
 
		public partial class PgAggregateOptionMatcher : BaseTypeMatcher
		{
		 
		/// <summary>
		/// Enumerates every way Keyword and then Equal can match, starting from currBs. A compound
		/// that is not a PgAggregateOption yields an empty sequence rather than a failure result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			// stepResult holds the bindings gathered so far. Each loop level overwrites it with
			// its current alternative before going deeper, so the next sub-matcher is called with
			// everything matched up to that point.
			IMatchResult stepResult = currBs;
			
			if (compound is PgAggregateOption)
			{
				PgAggregateOption node = (PgAggregateOption)compound;
								{
					// Keyword is matched as an atom. Each alternative it yields opens a separate
					// branch of the search, and the Equal check below runs once per branch.
					foreach (IMatchResult i0201 in KeywordPropMatcher.MultiMatchAtom(node.Keyword,stepResult,ctxt))
					{
						stepResult = i0201; 
						
						
						// Optional rule: if the node has Equal and the pattern specifies it, the
						// sub-matcher decides. If neither has it, the branch passes unchanged. Any
						// mismatch ends the whole enumeration with yield break. That is the same
						// as skipping, because the condition does not depend on the loop variable,
						// so no later Keyword alternative could succeed either.
						if (  node.Equal.HasValue && EqualPropMatcher.Specified) { foreach (IMatchResult i0202 in EqualPropMatcher.Matcher.MultiMatchAtom(node.Equal.Value,stepResult,ctxt)) { stepResult = i0202;
							
							
							// Results are yielded only at the innermost level, so each one already
							// includes both the Keyword binding and the Equal binding.
							yield return stepResult;
						} }
						else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) { yield return stepResult; }
						else { yield break; }
						
					}
				}
			}
		}
		
		 
		 

		/// <summary>
		/// Writes this matcher's pattern. With K and E standing for the sub-matchers' output, the
		/// result is (PgAggregateOption _: ((@`_.Keyword` :K)&amp;(@`_.Equal` :E))), where _ is the
		/// binding that the property paths refer to.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgAggregateOptionMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgAggregateOption _" /*PgAggregateOptionMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgAggregateOptionMatcher.Binding*/);


				// Each property constraint gets its own parentheses and is joined to the next by
				// &. The order is the same as the matching order.
				builder.Append("(" /*?*/);

				builder.Append("@`_.Keyword` :" );
				KeywordPropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Equal` :" );
				// The OptionMatcher always writes its pattern, whether or not Specified is set.
				// What appears for an unspecified option is up to OptionMatcher.
				EqualPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgAggregateOptionMatcher*/);
			// Two closers are needed: one for the ": (" constraint list and one for the outer
			// container parenthesis.
			builder.Append(")" /*PgAggregateOptionMatcher*/);
		}		
	}	
#endregion	
#region PgAggregateParallelOption
 
		/// <summary>
		/// Matches a PgAggregateParallelOption node by its Keyword, its optional Equal and its
		/// OptionParallel, in that order.
		/// </summary>
		public class PgAggregateParallelOptionMatcher : BaseTypeMatcher
		{
		 

						/// <summary>
						/// The constructor sets each field once, and each field is used by all
						/// three matching and pattern methods.
						/// </summary>
						private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
						/// <summary>
						/// Equal is optional on the node, so it is wrapped in an OptionMatcher. The
						/// wrapper holds the Specified flag and the real Matcher.
						/// </summary>
						private OptionMatcher EqualPropMatcher;
						private Zenletia.Common.Tools.Matching.IMatcher OptionParallelPropMatcher;
			/// <summary>
			/// The constructor stores the sub-matchers without checking them. A null one only shows
			/// up when matching or pattern generation reaches it.
			/// </summary>
			public PgAggregateParallelOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher OptionParallelPropMatcher)
			{
								this.KeywordPropMatcher = KeywordPropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.OptionParallelPropMatcher = OptionParallelPropMatcher;
							}
						
		/// <summary>
		/// Gives a single result and stops at the first failing property.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgAggregateParallelOption)
			{
				PgAggregateParallelOption node = (PgAggregateParallelOption)compound;
								// Starts from a successful result with nothing in it, so that each
								// successful submatch can be folded in with Combine.
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				submatch = KeywordPropMatcher.MatchAtom(node.Keyword);
				// Returns the failing submatch itself, not MatchResult.Fail, so the caller gets
				// that property's own failure. Properties after it are not tried.
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// Same presence rule as in the enumerating version. Equal present with Specified
				// true calls the matcher. Equal absent with Specified false counts as success. For
				// example, Equal present with Specified false gives MatchResult.Fail.
				if (  node.Equal.HasValue && EqualPropMatcher.Specified) { submatch = EqualPropMatcher.Matcher.MatchAtom(node.Equal.Value); }
				else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// OptionParallel is matched last and as an atom, so it is only reached once
				// Keyword and Equal have both passed.
				submatch = OptionParallelPropMatcher.MatchAtom(node.OptionParallel);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				// A node of any other type fails outright, without any property being looked at.
				return MatchResult.Fail;
			}
		}
		
		/// <summary>
		/// Enumerates the combinations of Keyword, Equal and OptionParallel alternatives. For
		/// example, 2 Keyword results, with Equal absent and unspecified, and 3 OptionParallel
		/// results each, yield 6 results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgAggregateParallelOption)
			{
				PgAggregateParallelOption node = (PgAggregateParallelOption)compound;
								{
					foreach (IMatchResult i0201 in KeywordPropMatcher.MultiMatchAtom(node.Keyword,stepResult,ctxt))
					{
						stepResult = i0201; 
						
						// The present-and-specified branch loops over Equal alternatives before
						// OptionParallel. The absent-and-unspecified branch below goes straight to
						// OptionParallel. The OptionParallel loop appears in both branches, so a
						// change to it has to be made twice.
						if (  node.Equal.HasValue && EqualPropMatcher.Specified) { foreach (IMatchResult i0202 in EqualPropMatcher.Matcher.MultiMatchAtom(node.Equal.Value,stepResult,ctxt)) { stepResult = i0202;
							
							foreach (IMatchResult i0203 in OptionParallelPropMatcher.MultiMatchAtom(node.OptionParallel,stepResult,ctxt))
							{
								stepResult = i0203; 
								
								
								
								// A result is yielded only after all three properties have matched
								// along this branch.
								yield return stepResult;
							}
						} }
						else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) {
							// With no Equal on either side, OptionParallel starts from the Keyword
							// result directly.
							foreach (IMatchResult i0204 in OptionParallelPropMatcher.MultiMatchAtom(node.OptionParallel,stepResult,ctxt))
							{
								stepResult = i0204; 
								
								
								
								yield return stepResult;
							}
						}
						else { yield break; }
						

						
					}
				}
			}
		}
		
		 
		 

		/// <summary>
		/// Writes three constraints, for Keyword, Equal and OptionParallel, in the same shape as
		/// the two-property version, with &amp; between neighbours.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgAggregateParallelOptionMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgAggregateParallelOption _" /*PgAggregateParallelOptionMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgAggregateParallelOptionMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.Keyword` :" );
				KeywordPropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Equal` :" );
				EqualPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				// An & goes between each pair of constraints and none after the last, which is why
				// the final closer below has no &.
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.OptionParallel` :" );
				OptionParallelPropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgAggregateParallelOptionMatcher*/);
			builder.Append(")" /*PgAggregateParallelOptionMatcher*/);
		}		
	}	
#endregion	
#region PgAggregateTypeOption
 
		/// <summary>
		/// Matches a PgAggregateTypeOption node by its Keyword, its optional Equal and its Type.
		/// </summary>
		public class PgAggregateTypeOptionMatcher : BaseTypeMatcher
		{
		 

						private Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher;
						private OptionMatcher EqualPropMatcher;
						/// <summary>
						/// Type is a nested node, so this sub-matcher is called through
						/// MatchCompound and MultiMatchCompound rather than the atom methods.
						/// </summary>
						private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
			public PgAggregateTypeOptionMatcher(Zenletia.Common.Tools.Matching.IMatcher KeywordPropMatcher, OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher)
			{
								this.KeywordPropMatcher = KeywordPropMatcher;
				this.EqualPropMatcher = EqualPropMatcher;
				this.TypePropMatcher = TypePropMatcher;
							}
						
		/// <summary>
		/// Same short-circuit scheme as the other Match methods. Keyword and Equal are checked as
		/// atoms, then Type as a compound.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgAggregateTypeOption)
			{
				PgAggregateTypeOption node = (PgAggregateTypeOption)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				submatch = KeywordPropMatcher.MatchAtom(node.Keyword);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				if (  node.Equal.HasValue && EqualPropMatcher.Specified) { submatch = EqualPropMatcher.Matcher.MatchAtom(node.Equal.Value); }
				else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// Type is matched as a compound, so its own matcher's type check and property
				// checks apply recursively.
				submatch = TypePropMatcher.MatchCompound(node.Type);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		
		/// <summary>
		/// Same three-level enumeration as the parallel-option matcher, with Type as the last,
		/// compound level.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgAggregateTypeOption)
			{
				PgAggregateTypeOption node = (PgAggregateTypeOption)compound;
								{
					foreach (IMatchResult i0201 in KeywordPropMatcher.MultiMatchAtom(node.Keyword,stepResult,ctxt))
					{
						stepResult = i0201; 
						
						// Both Equal branches end in a copy of the same Type loop, so edit both.
						if (  node.Equal.HasValue && EqualPropMatcher.Specified) { foreach (IMatchResult i0202 in EqualPropMatcher.Matcher.MultiMatchAtom(node.Equal.Value,stepResult,ctxt)) { stepResult = i0202;
							
							// The nested node's matcher may yield several alternatives, and each
							// one becomes a separate result here.
							foreach (IMatchResult i0203 in TypePropMatcher.MultiMatchCompound(node.Type,stepResult,ctxt))
							{
								stepResult = i0203; 
								
								
								
								yield return stepResult;
							}
						} }
						else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) {
							// With no Equal, Type continues directly from the Keyword alternative.
							foreach (IMatchResult i0204 in TypePropMatcher.MultiMatchCompound(node.Type,stepResult,ctxt))
							{
								stepResult = i0204; 
								
								
								
								yield return stepResult;
							}
						}
						else { yield break; }
						

						
					}
				}
			}
		}
		
		 
		 

		/// <summary>
		/// Pattern constraints appear in the order Keyword, Equal, Type, the same order the
		/// matching methods use.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgAggregateTypeOptionMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgAggregateTypeOption _" /*PgAggregateTypeOptionMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgAggregateTypeOptionMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.Keyword` :" );
				KeywordPropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Equal` :" );
				EqualPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Type` :" );
				TypePropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgAggregateTypeOptionMatcher*/);
			builder.Append(")" /*PgAggregateTypeOptionMatcher*/);
		}		
	}	
#endregion	
#region PgAggregateOptionClause
 
		/// <summary>
		/// Matches a PgAggregateOptionClause by its list of aggregate options, using a sequence
		/// matcher.
		/// </summary>
		public class PgAggregateOptionClauseMatcher : BaseTypeMatcher
		{
		 

						/// <summary>
						/// The element type is the interface IPgAggregateOption, so the list can
						/// hold any node implementing it.
						/// </summary>
						private ISeqMatcher<IPgAggregateOption> AggregateOptionPropMatcher;
			public PgAggregateOptionClauseMatcher(ISeqMatcher<IPgAggregateOption> AggregateOptionPropMatcher)
			{
								this.AggregateOptionPropMatcher = AggregateOptionPropMatcher;
							}
						
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgAggregateOptionClause)
			{
				PgAggregateOptionClause node = (PgAggregateOptionClause)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				// Index 0 makes the sequence matcher start at the first element of the list.
				submatch = AggregateOptionPropMatcher.Match(0, node.AggregateOption);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgAggregateOptionClause)
			{
				PgAggregateOptionClause node = (PgAggregateOptionClause)compound;
								{
					// Each alternative fit that the sequence matcher finds, starting at index 0,
					// is passed up unchanged as one result.
					foreach (IMatchResult i0201 in AggregateOptionPropMatcher.MultiMatch(0, node.AggregateOption, stepResult,ctxt))
					{
						stepResult = i0201; 
						
						
						
						yield return stepResult;
					}
				}
			}
		}
		
		 
		 

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgAggregateOptionClauseMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgAggregateOptionClause _" /*PgAggregateOptionClauseMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgAggregateOptionClauseMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.AggregateOption` :" );
				// The sequence matcher writes the pattern for the whole list inside this one
				// constraint.
				AggregateOptionPropMatcher.GenerateMatchinePattern(builder); /*SeqProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgAggregateOptionClauseMatcher*/);
			builder.Append(")" /*PgAggregateOptionClauseMatcher*/);
		}		
	}	
#endregion	
#region PgAggregateOrderBy
 
		/// <summary>
		/// Matches a PgAggregateOrderBy by its Argument list, in the same way as the option-clause
		/// matcher.
		/// </summary>
		public class PgAggregateOrderByMatcher : BaseTypeMatcher
		{
		 

						private ISeqMatcher<PgAggregateArgument> ArgumentPropMatcher;
			public PgAggregateOrderByMatcher(ISeqMatcher<PgAggregateArgument> ArgumentPropMatcher)
			{
								this.ArgumentPropMatcher = ArgumentPropMatcher;
							}
						
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgAggregateOrderBy)
			{
				PgAggregateOrderBy node = (PgAggregateOrderBy)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				// The Argument list is matched from index 0. A failure comes back as the sequence
				// matcher's own result.
				submatch = ArgumentPropMatcher.Match(0, node.Argument);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgAggregateOrderBy)
			{
				PgAggregateOrderBy node = (PgAggregateOrderBy)compound;
								{
					// Every fit of the Argument sequence is yielded with no further checks,
					// because this node has no other properties.
					foreach (IMatchResult i0201 in ArgumentPropMatcher.MultiMatch(0, node.Argument, stepResult,ctxt))
					{
						stepResult = i0201; 
						
						
						
						yield return stepResult;
					}
				}
			}
		}
		
		 
		 

		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgAggregateOrderByMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgAggregateOrderBy _" /*PgAggregateOrderByMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgAggregateOrderByMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.Argument` :" );
				// The whole list appears in the pattern as a single constraint.
				ArgumentPropMatcher.GenerateMatchinePattern(builder); /*SeqProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgAggregateOrderByMatcher*/);
			builder.Append(")" /*PgAggregateOrderByMatcher*/);
		}		
	}	
#endregion	
#region PgCreateAggregateStatement
 
		/// <summary>
		/// Matches a PgCreateAggregateStatement by OrReplace, Name, ArgumentList and
		/// AggregateOptions. Three of the four are optional.
		/// </summary>
		public class PgCreateAggregateStatementMatcher : BaseTypeMatcher
		{
		 

						/// <summary>
						/// The three OptionMatcher fields are the optional properties. Each one
						/// must agree with the node's HasValue in the way described for Equal.
						/// </summary>
						private OptionMatcher OrReplacePropMatcher;
						private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
						private OptionMatcher ArgumentListPropMatcher;
						private OptionMatcher AggregateOptionsPropMatcher;
			public PgCreateAggregateStatementMatcher(OptionMatcher OrReplacePropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher, OptionMatcher ArgumentListPropMatcher, OptionMatcher AggregateOptionsPropMatcher)
			{
								this.OrReplacePropMatcher = OrReplacePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ArgumentListPropMatcher = ArgumentListPropMatcher;
				this.AggregateOptionsPropMatcher = AggregateOptionsPropMatcher;
							}
						
		/// <summary>
		/// Checks the four properties in order and returns the first failing submatch. Every one of
		/// them is matched as a compound.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgCreateAggregateStatement)
			{
				PgCreateAggregateStatement node = (PgCreateAggregateStatement)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				if (  node.OrReplace.HasValue && OrReplacePropMatcher.Specified) { submatch = OrReplacePropMatcher.Matcher.MatchCompound(node.OrReplace.Value); }
				else if ( !node.OrReplace.HasValue && !OrReplacePropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				submatch = NamePropMatcher.MatchCompound(node.Name);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// ArgumentList follows the same presence rule. For example, a node with an
				// argument list against a pattern whose ArgumentList is not Specified fails at
				// this point, even if Name matched.
				if (  node.ArgumentList.HasValue && ArgumentListPropMatcher.Specified) { submatch = ArgumentListPropMatcher.Matcher.MatchCompound(node.ArgumentList.Value); }
				else if ( !node.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// AggregateOptions is the last check. A node and pattern that both lack it pass
				// with an empty success.
				if (  node.AggregateOptions.HasValue && AggregateOptionsPropMatcher.Specified) { submatch = AggregateOptionsPropMatcher.Matcher.MatchCompound(node.AggregateOptions.Value); }
				else if ( !node.AggregateOptions.HasValue && !AggregateOptionsPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		
		/// <summary>
		/// Enumerates combinations along nested branches for the three optional properties. For
		/// example, OrReplace absent and unspecified, 2 Name results, ArgumentList present with 1
		/// result, and AggregateOptions absent and unspecified yield 2 results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgCreateAggregateStatement)
			{
				PgCreateAggregateStatement node = (PgCreateAggregateStatement)compound;
								{
					// The OrReplace-present branch nests the full Name, ArgumentList and
					// AggregateOptions logic. That logic is repeated in the OrReplace-absent
					// branch below, so edits must keep both copies the same.
					if (  node.OrReplace.HasValue && OrReplacePropMatcher.Specified) { foreach (IMatchResult i0201 in OrReplacePropMatcher.Matcher.MultiMatchCompound(node.OrReplace.Value,stepResult,ctxt)) { stepResult = i0201;
						
						
						foreach (IMatchResult i0206 in NamePropMatcher.MultiMatchCompound(node.Name,stepResult,ctxt))
						{
							stepResult = i0206; 
							
							// Inside each Name alternative, ArgumentList again splits into a
							// matched branch and a pass-through branch.
							if (  node.ArgumentList.HasValue && ArgumentListPropMatcher.Specified) { foreach (IMatchResult i0204 in ArgumentListPropMatcher.Matcher.MultiMatchCompound(node.ArgumentList.Value,stepResult,ctxt)) { stepResult = i0204;
								
								// AggregateOptions is the deepest level, and it is the only place
								// where results are yielded.
								if (  node.AggregateOptions.HasValue && AggregateOptionsPropMatcher.Specified) { foreach (IMatchResult i0202 in AggregateOptionsPropMatcher.Matcher.MultiMatchCompound(node.AggregateOptions.Value,stepResult,ctxt)) { stepResult = i0202;
									
									
									
									yield return stepResult;
								} }
								else if ( !node.AggregateOptions.HasValue && !AggregateOptionsPropMatcher.Specified) {
									
									
									
									// With AggregateOptions absent on both sides, the result after
									// ArgumentList is yielded as it is.
									yield return stepResult;
								}
								else { yield break; }
								
							} }
							else if ( !node.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified) {
								// With no ArgumentList, AggregateOptions continues directly from
								// the Name alternative.
								if (  node.AggregateOptions.HasValue && AggregateOptionsPropMatcher.Specified) { foreach (IMatchResult i0205 in AggregateOptionsPropMatcher.Matcher.MultiMatchCompound(node.AggregateOptions.Value,stepResult,ctxt)) { stepResult = i0205;
									
									
									
									yield return stepResult;
								} }
								else if ( !node.AggregateOptions.HasValue && !AggregateOptionsPropMatcher.Specified) {
									
									
									
									yield return stepResult;
								}
								else { yield break; }
								
							}
							else { yield break; }
							

							
						}
					} }
					else if ( !node.OrReplace.HasValue && !OrReplacePropMatcher.Specified) {
						
						// The same nesting as the OrReplace-present branch, but Name starts from
						// currBs because there is no OrReplace step.
						foreach (IMatchResult i0206 in NamePropMatcher.MultiMatchCompound(node.Name,stepResult,ctxt))
						{
							stepResult = i0206; 
							
							if (  node.ArgumentList.HasValue && ArgumentListPropMatcher.Specified) { foreach (IMatchResult i0204 in ArgumentListPropMatcher.Matcher.MultiMatchCompound(node.ArgumentList.Value,stepResult,ctxt)) { stepResult = i0204;
								
								if (  node.AggregateOptions.HasValue && AggregateOptionsPropMatcher.Specified) { foreach (IMatchResult i0202 in AggregateOptionsPropMatcher.Matcher.MultiMatchCompound(node.AggregateOptions.Value,stepResult,ctxt)) { stepResult = i0202;
									
									
									
									yield return stepResult;
								} }
								else if ( !node.AggregateOptions.HasValue && !AggregateOptionsPropMatcher.Specified) {
									
									
									
									yield return stepResult;
								}
								else { yield break; }
								
							} }
							else if ( !node.ArgumentList.HasValue && !ArgumentListPropMatcher.Specified) {
								if (  node.AggregateOptions.HasValue && AggregateOptionsPropMatcher.Specified) { foreach (IMatchResult i0205 in AggregateOptionsPropMatcher.Matcher.MultiMatchCompound(node.AggregateOptions.Value,stepResult,ctxt)) { stepResult = i0205;
									
									
									
									yield return stepResult;
								} }
								else if ( !node.AggregateOptions.HasValue && !AggregateOptionsPropMatcher.Specified) {
									
									
									
									yield return stepResult;
								}
								else { yield break; }
								
							}
							else { yield break; }
							

							
						}
					}
					else { yield break; }
					

					
				}
			}
		}
		
		 
		 

		/// <summary>
		/// Writes four constraints in the order OrReplace, Name, ArgumentList, AggregateOptions,
		/// the same order as matching.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgCreateAggregateStatementMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgCreateAggregateStatement _" /*PgCreateAggregateStatementMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgCreateAggregateStatementMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.OrReplace` :" );
				// OrReplace is optional, yet it always gets a constraint. Its content comes from
				// the OptionMatcher.
				OrReplacePropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Name` :" );
				NamePropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.ArgumentList` :" );
				ArgumentListPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.AggregateOptions` :" );
				AggregateOptionsPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgCreateAggregateStatementMatcher*/);
			builder.Append(")" /*PgCreateAggregateStatementMatcher*/);
		}		
	}	
#endregion	
#region PgEncodingAttribute
 
		/// <summary>
		/// Matches a PgEncodingAttribute by its optional Equal and then its Encode value. There is
		/// no Keyword property, so Equal is the first check.
		/// </summary>
		public class PgEncodingAttributeMatcher : BaseTypeMatcher
		{
		 

						private OptionMatcher EqualPropMatcher;
						private Zenletia.Common.Tools.Matching.IMatcher EncodePropMatcher;
			public PgEncodingAttributeMatcher(OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher EncodePropMatcher)
			{
								this.EqualPropMatcher = EqualPropMatcher;
				this.EncodePropMatcher = EncodePropMatcher;
							}
						
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgEncodingAttribute)
			{
				PgEncodingAttribute node = (PgEncodingAttribute)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				// Because Equal comes first, a mismatch in its presence fails before Encode is
				// looked at.
				if (  node.Equal.HasValue && EqualPropMatcher.Specified) { submatch = EqualPropMatcher.Matcher.MatchAtom(node.Equal.Value); }
				else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// Encode is matched as an atom, the same way as Keyword in the option matchers.
				submatch = EncodePropMatcher.MatchAtom(node.Encode);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs,IMatchContext ctxt)
		{
			IMatchResult stepResult = currBs;
			
			if (compound is PgEncodingAttribute)
			{
				PgEncodingAttribute node = (PgEncodingAttribute)compound;
								{
					// With Equal present and Specified, each Equal alternative is followed by the
					// Encode loop. Otherwise the branch below matches Encode starting from currBs.
					if (  node.Equal.HasValue && EqualPropMatcher.Specified) { foreach (IMatchResult i0201 in EqualPropMatcher.Matcher.MultiMatchAtom(node.Equal.Value,stepResult,ctxt)) { stepResult = i0201;
						
						foreach (IMatchResult i0203 in EncodePropMatcher.MultiMatchAtom(node.Encode,stepResult,ctxt))
						{
							stepResult = i0203; 
							
							
							
							yield return stepResult;
						}
					} }
					else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) {
						// With no Equal on either side, Encode is matched directly from the
						// starting result.
						foreach (IMatchResult i0204 in EncodePropMatcher.MultiMatchAtom(node.Encode,stepResult,ctxt))
						{
							stepResult = i0204; 
							
							
							
							yield return stepResult;
						}
					}
					else { yield break; }
					

					
				}
			}
		}
		
		 
		 

		/// <summary>
		/// Writes two constraints, Equal then Encode, joined by &amp;.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			/*########[   Element Container to accept the current Matcher.  ]########*/
			builder.Append("(" /*PgEncodingAttributeMatcher*/);

			/*########[   Element Binding Section  ]########*/
			builder.Append("PgEncodingAttribute _" /*PgEncodingAttributeMatcher.Binding*/); 

			/*########[   Constraints Array Section  ]########*/
			builder.Append(": (" /*PgEncodingAttributeMatcher.Binding*/);


				builder.Append("(" /*?*/);

				builder.Append("@`_.Equal` :" );
				EqualPropMatcher.GenerateMatchinePattern(builder); /*ROptProp.Single*/
				builder.Append(")" /*?*/);builder.Append("&");
				builder.Append("(" /*?*/);

				builder.Append("@`_.Encode` :" );
				EncodePropMatcher.GenerateMatchinePattern(builder); /*RProp.Single*/
				builder.Append(")" /*?*/);
				 
				
				builder.Append(")" /*PgEncodingAttributeMatcher*/);
			builder.Append(")" /*PgEncodingAttributeMatcher*/);
		}		
	}	
#endregion	
#region PgOwnerAttribute
 
		public partial class PgOwnerAttributeMatcher : BaseTypeMatcher
		{
		 

						/// <summary>
						/// Equal is optional and checked with the presence rule. Name is a nested
						/// node, matched as a compound.
						/// </summary>
						private OptionMatcher EqualPropMatcher;
						private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
			public PgOwnerAttributeMatcher(OptionMatcher EqualPropMatcher, Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher)
			{
								this.EqualPropMatcher = EqualPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
							}
						
		/// <summary>
		/// Checks the optional Equal first and then Name, returning the first failing submatch or
		/// the combined result.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			if (compound is PgOwnerAttribute)
			{
				PgOwnerAttribute node = (PgOwnerAttribute)compound;
								IMatchResult result = new MatchResult(true);
				IMatchResult submatch;
				if (  node.Equal.HasValue && EqualPropMatcher.Specified) { submatch = EqualPropMatcher.Matcher.MatchAtom(node.Equal.Value); }
				else if ( !node.Equal.HasValue && !EqualPropMatcher.Specified) { submatch = new MatchResult(true); }
				else { submatch = MatchResult.Fail; }
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				// Name is matched with MatchCompound, so the owner name is checked by its own node
				// matcher.
				submatch = NamePropMatcher.MatchCompound(node.Name);
				if (!submatch.Success) return submatch;
				result = result.Combine(submatch);
				return result;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
	}	
#endregion	
	}
}
}
