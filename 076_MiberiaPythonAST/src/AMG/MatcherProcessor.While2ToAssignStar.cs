/*
 * Structural matchers for a Python while loop with an optional else and for several assignment
 * node kinds. Each matcher holds one child matcher per node property and checks the node's runtime
 * type before reading any property. Match walks the properties in a fixed order, stops at the
 * first failing child and otherwise folds the child results together with Combine.
 * MultiMatchCompound instead enumerates every combination of child alternatives, passing the
 * result built so far into each next child. GenerateMatchinePattern writes a textual pattern in
 * the same property order, recursing into the child matchers.
 */
namespace Miberia.Python.AST.AMG {
	using System.Collections;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Diagnostics.CodeAnalysis;
	using System.Text;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		/// <summary>
		/// Matches a PyWhile2 node by its Condition, Body and optional Else, handing each property
		/// to the child matcher supplied for it.
		/// </summary>
		public class PyWhile2Matcher : BaseTypeMatcher {

			private IMatcher ConditionPropMatcher;
			private IMatcher BodyPropMatcher;
			/// <summary>
			/// Paired with the optional Else. Its Specified flag says whether the pattern expects
			/// an else branch at all, and its Matcher is consulted only when both the node and the
			/// pattern have one.
			/// </summary>
			private OptionMatcher ElsePropMatcher;

			public PyWhile2Matcher(IMatcher  ConditionPropMatcher, IMatcher  BodyPropMatcher, OptionMatcher  ElsePropMatcher)
			{
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
			}
			
			/// <summary>
			/// Returns the first failing child result unchanged rather than MatchResult.Fail, so
			/// the caller sees the child's own failure. Only a node of another type gets
			/// MatchResult.Fail directly.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyWhile2)
				{
					var currNode = (PyWhile2)compound;
					
					// Seed for Combine: a bare success into which each successful child result is
					// merged, in property order.
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					matchResult = this.ConditionPropMatcher.MatchCompound(currNode.Condition);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					// Merging happens only after the success check, so a failing child never
					// contributes to the combined result.
					result = result.Combine(matchResult);
					
					
					matchResult = this.BodyPropMatcher.MatchCompound(currNode.Body);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);

					
					
					// Presence must agree. If the node has an else branch and the matcher is
					// specified, matching is delegated; if neither is present, the step succeeds
					// without looking at anything. An else branch against an unspecified matcher
					// fails, and so does a specified matcher against a loop with no else.
					if(currNode.Else.HasValue && ElsePropMatcher.Specified)
					{
						matchResult = this.ElsePropMatcher.Matcher.MatchCompound(currNode.Else.Value);
					}
					else if (!currNode.Else.HasValue && !ElsePropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields every way the three properties can match together, depth first: each
			/// condition alternative, then each body alternative under it, then each else
			/// alternative under that. Each child call starts from the result accumulated so far,
			/// so later properties are matched in the light of earlier ones. A node of another type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyWhile2)
				{
					var currNode = (PyWhile2)compound;
					// Each child enumeration is created once, when its foreach starts, with the
					// value currentResult has at that moment. Later reassignments inside inner
					// loops do not alter enumerations that already exist.
					foreach(var conditionMatchResult in this.ConditionPropMatcher.MultiMatchCompound(currNode.Condition, currentResult, ctxt))
					{
						currentResult = conditionMatchResult; 
						
						// Starts from the condition alternative just produced. For example, two
						// condition alternatives with three body alternatives each send up to six
						// candidates into the else stage.
						foreach(var BodyMatchResult in this.BodyPropMatcher.MultiMatchCompound(currNode.Body, currentResult, ctxt))
						{
							currentResult = BodyMatchResult; 
							
							
							
							IEnumerable<IMatchResult> ElsepropMatchResult;
							// Same presence rule as in Match. When both are absent, the current
							// result passes through unchanged as a one-element sequence.
							if(currNode.Else.HasValue && ElsePropMatcher.Specified)
							{
							ElsepropMatchResult = this.ElsePropMatcher.Matcher.MultiMatchCompound(currNode.Else.Value, currentResult,ctxt);
							}
							else if (!currNode.Else.HasValue && !ElsePropMatcher.Specified)
							{
								ElsepropMatchResult= MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								// The mismatch depends only on the node and the matcher, not on
								// the alternatives chosen so far, so it would hold on every
								// iteration. Ending the whole enumeration at the first one means
								// the method yields no results.
								yield break;
							}
							// Each else alternative is a complete match of the node and is yielded
							// as is.
							foreach(var ElseMatchResult in ElsepropMatchResult)
							{
								currentResult = ElseMatchResult; 
								yield return currentResult;
							}
						}
					}
					
					yield break;
				}
				
			}
			
			/// <summary>
			/// Appends text of the form (PyWhile2 _: ((@`_.Condition` :C)&amp;(@`_.Body`
			/// :B)&amp;(@`_.Else` :E))), where C, B and E are whatever the child matchers append in
			/// turn.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyWhile2 _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				this.ConditionPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				this.BodyPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Else` :");
				// Called on the OptionMatcher itself, not on its inner Matcher, so this line runs
				// even when no else pattern is specified.
				this.ElsePropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				// The previous parenthesis closes the group opened after the colon; this one
				// closes the outermost group.
				builder.Append(")");
			}		
		}

		/// <summary>
		/// Matches a PyAssignAnnotatedRhs node through its single AnnottatedRhs property.
		/// </summary>
		public class PyAssignAnnotatedRhsMatcher : BaseTypeMatcher {

			private IMatcher AnnottatedRhsPropMatcher;

			public PyAssignAnnotatedRhsMatcher(IMatcher  AnnottatedRhsPropMatcher)
			{
				this.AnnottatedRhsPropMatcher = AnnottatedRhsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignAnnotatedRhs)
				{
					var currNode = (PyAssignAnnotatedRhs)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// With only one property, the result is either the seed combined with this
					// child's result or the child's failure returned as is.
					matchResult = this.AnnottatedRhsPropMatcher.MatchCompound(currNode.AnnottatedRhs);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);

					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Yields one result per alternative of the only child, each starting from currBs. For
			/// a node of another type the method body simply ends, giving an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyAssignAnnotatedRhs)
				{
					var currNode = (PyAssignAnnotatedRhs)compound;
					foreach(var AnnottatedRhsMatchResult in this.AnnottatedRhsPropMatcher.MultiMatchCompound(currNode.AnnottatedRhs, currentResult, ctxt))
					{
						currentResult = AnnottatedRhsMatchResult; 
						yield return currentResult;
					}
				}
				
			}
			
			/// <summary>
			/// Produces (PyAssignAnnotatedRhs _: ((@`_.AnnottatedRhs` :X))), where X is appended by
			/// the child matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAssignAnnotatedRhs _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.AnnottatedRhs` :");
				this.AnnottatedRhsPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}		
		}

		/// <summary>
		/// Matches a PyAssignAugAssign node on three required properties, SingleTarget, AugAssign
		/// and Annotated, with no optional stage.
		/// </summary>
		public class PyAssignAugAssignMatcher : BaseTypeMatcher {

			private IMatcher SingleTargetPropMatcher;
			private IMatcher AugAssignPropMatcher;
			private IMatcher AnnotatedPropMatcher;

			public PyAssignAugAssignMatcher(IMatcher  SingleTargetPropMatcher, IMatcher  AugAssignPropMatcher, IMatcher  AnnotatedPropMatcher)
			{
				this.SingleTargetPropMatcher = SingleTargetPropMatcher;
				this.AugAssignPropMatcher = AugAssignPropMatcher;
				this.AnnotatedPropMatcher = AnnotatedPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignAugAssign)
				{
					var currNode = (PyAssignAugAssign)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// A failing target returns at once, so the AugAssign and Annotated matchers
					// are never run for that node.
					matchResult = this.SingleTargetPropMatcher.MatchCompound(currNode.SingleTarget);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					matchResult = this.AugAssignPropMatcher.MatchCompound(currNode.AugAssign);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					matchResult = this.AnnotatedPropMatcher.MatchCompound(currNode.Annotated);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);

					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Three nested enumerations with no presence check. With one target alternative, two
			/// AugAssign alternatives and two Annotated alternatives under each, four results are
			/// yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyAssignAugAssign)
				{
					var currNode = (PyAssignAugAssign)compound;
					foreach(var SingleTargetMatchResult in this.SingleTargetPropMatcher.MultiMatchCompound(currNode.SingleTarget, currentResult, ctxt))
					{
						currentResult = SingleTargetMatchResult; 
						
						foreach(var AugAssignMatchResult in this.AugAssignPropMatcher.MultiMatchCompound(currNode.AugAssign, currentResult, ctxt))
						{
							currentResult = AugAssignMatchResult; 
							
							// Innermost stage: each of its alternatives already carries the target
							// and operator results, so it is yielded directly.
							foreach(var AnnotatedMatchResult in this.AnnotatedPropMatcher.MultiMatchCompound(currNode.Annotated, currentResult, ctxt))
							{
								currentResult = AnnotatedMatchResult; 
								yield return currentResult;
							}
						}
					}
				}
				
			}
			
			/// <summary>
			/// Three groups joined by &amp;, in the same order that Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAssignAugAssign _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.SingleTarget` :");
				this.SingleTargetPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AugAssign` :");
				this.AugAssignPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Annotated` :");
				this.AnnotatedPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}		
		}

		/// <summary>
		/// Matches a PyAssignName node by Name, Expr and an optional AssignAnnotatedRhs.
		/// </summary>
		public class PyAssignNameMatcher : BaseTypeMatcher {

			private IMatcher NamePropMatcher;
			private IMatcher ExprPropMatcher;
			/// <summary>
			/// Optional right-hand side, under the same presence rule as the while loop's else.
			/// </summary>
			private OptionMatcher AssignAnnotatedRhsPropMatcher;

			public PyAssignNameMatcher(IMatcher  NamePropMatcher, IMatcher  ExprPropMatcher, OptionMatcher  AssignAnnotatedRhsPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignName)
				{
					var currNode = (PyAssignName)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// Name goes through MatchAtom, the only property in this file matched that way
					// rather than with MatchCompound.
					matchResult = this.NamePropMatcher.MatchAtom(currNode.Name);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					matchResult = this.ExprPropMatcher.MatchCompound(currNode.Expr);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					
					// For example, a node with no AssignAnnotatedRhs matches only when the option
					// is unspecified; a specified option against that node fails the whole match.
					if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(currNode.AssignAnnotatedRhs.Value);
					}
					else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyAssignName)
				{
					var currNode = (PyAssignName)compound;
					// MultiMatchAtom mirrors the MatchAtom call in Match, so both paths treat Name
					// the same way.
					foreach(var NameMatchResult in this.NamePropMatcher.MultiMatchAtom(currNode.Name, currentResult, ctxt))
					{
						currentResult = NameMatchResult; 
						foreach(var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(currNode.Expr, currentResult, ctxt))
						{
							currentResult = ExprMatchResult; 
							
							
							
							IEnumerable<IMatchResult> AssignAnnotatedRhspropMatchResult;
							if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
							{
							AssignAnnotatedRhspropMatchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(currNode.AssignAnnotatedRhs.Value, currentResult,ctxt);
							}
							else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
							{
								AssignAnnotatedRhspropMatchResult= MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								// Ends the enumeration entirely; the presence mismatch cannot
								// change between iterations, so no alternative could succeed.
								yield break;
							}
							foreach(var AssignAnnotatedRhsMatchResult in AssignAnnotatedRhspropMatchResult)
							{
								currentResult = AssignAnnotatedRhsMatchResult; 
								yield return currentResult;
							}
						}
					}
					
					yield break;
				}
				
			}
			
			/// <summary>
			/// Same layout as the other patterns, with the optional right-hand side written through
			/// the OptionMatcher as the last group.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAssignName _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.Name` :");
				this.NamePropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignAnnotatedRhs` :");
				this.AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}		
		}

		/// <summary>
		/// Matches a PyAssignSingle node by SingleTarget, Expr and an optional AssignAnnotatedRhs.
		/// The steps are the same as for the name form, except that the target is matched as a
		/// compound.
		/// </summary>
		public class PyAssignSingleMatcher : BaseTypeMatcher {

			private IMatcher SingleTargetPropMatcher;
			private IMatcher ExprPropMatcher;
			private OptionMatcher AssignAnnotatedRhsPropMatcher;

			public PyAssignSingleMatcher(IMatcher  SingleTargetPropMatcher, IMatcher  ExprPropMatcher, OptionMatcher  AssignAnnotatedRhsPropMatcher)
			{
				this.SingleTargetPropMatcher = SingleTargetPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignSingle)
				{
					var currNode = (PyAssignSingle)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// Target first, then Expr, then the optional part; the first failure in this
					// order is the one returned.
					matchResult = this.SingleTargetPropMatcher.MatchCompound(currNode.SingleTarget);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					matchResult = this.ExprPropMatcher.MatchCompound(currNode.Expr);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					
					// Node and option must agree on presence; only when both have the value does
					// the inner Matcher run.
					if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(currNode.AssignAnnotatedRhs.Value);
					}
					else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// Depth-first product of target, Expr and optional right-hand side alternatives, each
			/// stage starting from the result of the one before.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyAssignSingle)
				{
					var currNode = (PyAssignSingle)compound;
					foreach(var SingleTargetMatchResult in this.SingleTargetPropMatcher.MultiMatchCompound(currNode.SingleTarget, currentResult, ctxt))
					{
						currentResult = SingleTargetMatchResult; 
						foreach(var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(currNode.Expr, currentResult, ctxt))
						{
							currentResult = ExprMatchResult; 
							
							
							
							IEnumerable<IMatchResult> AssignAnnotatedRhspropMatchResult;
							if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
							{
							AssignAnnotatedRhspropMatchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(currNode.AssignAnnotatedRhs.Value, currentResult,ctxt);
							}
							else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
							{
								// No right-hand side on either side: the result reached after Expr
								// is yielded as a finished match.
								AssignAnnotatedRhspropMatchResult= MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								yield break;
							}
							foreach(var AssignAnnotatedRhsMatchResult in AssignAnnotatedRhspropMatchResult)
							{
								currentResult = AssignAnnotatedRhsMatchResult; 
								yield return currentResult;
							}
						}
					}
					
					yield break;
				}
				
			}
			
			/// <summary>
			/// Writes the SingleTarget, Expr and AssignAnnotatedRhs groups, joined by &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAssignSingle _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.SingleTarget` :");
				this.SingleTargetPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignAnnotatedRhs` :");
				this.AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}		
		}

		/// <summary>
		/// Matches a PyAssignSingleSubs node. It has the same shape as PyAssignSingleMatcher and
		/// differs only in the target property it reads.
		/// </summary>
		public class PyAssignSingleSubsMatcher : BaseTypeMatcher {

			private IMatcher SingleSubscrptAttributeTargetPropMatcher;
			private IMatcher ExprPropMatcher;
			private OptionMatcher AssignAnnotatedRhsPropMatcher;

			public PyAssignSingleSubsMatcher(IMatcher  SingleSubscrptAttributeTargetPropMatcher, IMatcher  ExprPropMatcher, OptionMatcher  AssignAnnotatedRhsPropMatcher)
			{
				this.SingleSubscrptAttributeTargetPropMatcher = SingleSubscrptAttributeTargetPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.AssignAnnotatedRhsPropMatcher = AssignAnnotatedRhsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignSingleSubs)
				{
					var currNode = (PyAssignSingleSubs)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// The target property here is SingleSubscrptAttributeTarget; a failure returns
					// before Expr is examined.
					matchResult = this.SingleSubscrptAttributeTargetPropMatcher.MatchCompound(currNode.SingleSubscrptAttributeTarget);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					matchResult = this.ExprPropMatcher.MatchCompound(currNode.Expr);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					
					// Presence rule: matched, skipped as a success, or failed, depending on
					// whether the node and the option each have a right-hand side.
					if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MatchCompound(currNode.AssignAnnotatedRhs.Value);
					}
					else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					else
					{
						matchResult = MatchResult.Fail;
					}
					
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					return result; 
				}
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult  = currBs;
				if(compound is PyAssignSingleSubs)
				{
					var currNode = (PyAssignSingleSubs)compound;
					// Each target alternative seeds its own Expr enumeration, which in turn seeds
					// the optional stage.
					foreach(var SingleSubscrptAttributeTargetMatchResult in this.SingleSubscrptAttributeTargetPropMatcher.MultiMatchCompound(currNode.SingleSubscrptAttributeTarget, currentResult, ctxt))
					{
						currentResult = SingleSubscrptAttributeTargetMatchResult; 
						foreach(var ExprMatchResult in this.ExprPropMatcher.MultiMatchCompound(currNode.Expr, currentResult, ctxt))
						{
							currentResult = ExprMatchResult; 
							
							
							
							IEnumerable<IMatchResult> AssignAnnotatedRhspropMatchResult;
							if(currNode.AssignAnnotatedRhs.HasValue && AssignAnnotatedRhsPropMatcher.Specified)
							{
							AssignAnnotatedRhspropMatchResult = this.AssignAnnotatedRhsPropMatcher.Matcher.MultiMatchCompound(currNode.AssignAnnotatedRhs.Value, currentResult,ctxt);
							}
							else if (!currNode.AssignAnnotatedRhs.HasValue && !AssignAnnotatedRhsPropMatcher.Specified)
							{
								AssignAnnotatedRhspropMatchResult= MatchResult.SingleElementSequence(currentResult);
							}
							else
							{
								// Stops the whole sequence, because this mismatch would repeat for
								// every target and Expr alternative.
								yield break;
							}
							foreach(var AssignAnnotatedRhsMatchResult in AssignAnnotatedRhspropMatchResult)
							{
								currentResult = AssignAnnotatedRhsMatchResult; 
								yield return currentResult;
							}
						}
					}
					
					yield break;
				}
				
			}
			
			/// <summary>
			/// The pattern names the node type and then the three properties in matching order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("PyAssignSingleSubs _");
				builder.Append(": ("); 
				builder.Append("(");
				builder.Append("@`_.SingleSubscrptAttributeTarget` :");
				this.SingleSubscrptAttributeTargetPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignAnnotatedRhs` :");
				this.AssignAnnotatedRhsPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}		
		}

		public partial class PyAssignStarMatcher : BaseTypeMatcher {

			/// <summary>
			/// A sequence matcher over the list of star targets, so the list is matched as one
			/// collection rather than through an IMatcher per element.
			/// </summary>
			private ISeqMatcher<PyStarTargetsAssign> StarTargetsAssignPropMatcher;
			private IMatcher AnnotatedRhsPropMatcher;

			public PyAssignStarMatcher(ISeqMatcher<PyStarTargetsAssign>  StarTargetsAssignPropMatcher, IMatcher  AnnotatedRhsPropMatcher)
			{
				this.StarTargetsAssignPropMatcher = StarTargetsAssignPropMatcher;
				this.AnnotatedRhsPropMatcher = AnnotatedRhsPropMatcher;
			}
			
			/// <summary>
			/// Unlike the other Match methods here, the first property is a sequence, and the whole
			/// StarTargetsAssign list is handed to the sequence matcher in a single call.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is PyAssignStar)
				{
					var currNode = (PyAssignStar)compound;
					
					IMatchResult result = new MatchResult(true);
					IMatchResult matchResult;
					
					// Called with 0 and the full list; its result is then checked and combined
					// exactly like a single child's result.
					matchResult = this.StarTargetsAssignPropMatcher.Match(0, currNode.StarTargetsAssign);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);
					
					
					// Reached only when the star targets matched; the right-hand side is the last
					// property checked.
					matchResult = this.AnnotatedRhsPropMatcher.MatchCompound(currNode.AnnotatedRhs);
					
					if(!matchResult.Success)
					{
						return matchResult;
					}
					result = result.Combine(matchResult);

					
					// The seed combined with both successful child results.
					return result; 
				}
				return MatchResult.Fail;
			}
		}
	}
}
