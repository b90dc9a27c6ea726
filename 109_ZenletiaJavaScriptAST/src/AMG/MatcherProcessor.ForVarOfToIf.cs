/*
 * Matches syntax-tree nodes of the types JSForVarOf, JSForVar, JSFunction, JSFunctionExpr,
 * JSGetterPropertyAssignment and JSIf against patterns built from one sub-matcher per node
 * property. Each type matcher first checks the node's runtime type, then tests the properties in a
 * fixed order, handing each property value to its sub-matcher as an atom, a compound or a
 * sequence. Match returns a single combined result and stops at the first property that fails.
 * MultiMatchCompound lazily lists every way the whole node can match by nesting each property's
 * alternatives inside the previous ones and passing the running result along.
 * GenerateMatchinePattern writes the pattern as text in the same property order. Optional
 * properties go through an OptionMatcher and match only when node and pattern agree on whether a
 * value is present.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST.AMG 
{
	public abstract partial class MatcherProcessor:  BaseMatcherProcessor
	{		
		
		
		public partial class JSForVarOfMatcher : 
			BaseTypeMatcher
		{
			
			/// <summary>
			/// Any node that is not a JSForVarOf gets MatchResult.Fail. Otherwise the four
			/// properties are checked in order, and the first failing sub-result is returned as it
			/// is rather than replaced by Fail, so the caller sees what that sub-matcher reported.
			/// </summary>
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSForVarOf)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSForVarOf)compound;
					// The walk starts from a plain success so the first Combine has something to
					// merge into; when all four properties succeed, the returned value carries all
					// four combined.
					matchResult = new MatchResult(true);
			        
					// The declaration keyword is matched as an atom, while the other three
					// properties are compounds, so each value goes to the entry point for its
					// kind.
					matchResult_1 = VarDeclarationKeywordPropMatcher.MatchAtom(concreteAtom.VarDeclarationKeyword);
			        if(!matchResult_1.Success)
			        {
			            // Returning here skips the rest; for example, if IterationVar fails,
			            // CollectionExpr and Body are never visited.
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = IterationVarPropMatcher.MatchCompound(concreteAtom.IterationVar);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = CollectionExprPropMatcher.MatchCompound(concreteAtom.CollectionExpr);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = BodyPropMatcher.MatchCompound(concreteAtom.Body);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			
			
			/// <summary>
			/// Runs as an iterator, so no matching happens until the caller enumerates. Each
			/// property's matcher starts from the result of the one before it, so bindings build up
			/// along the chain, and the nested loops act as backtracking with Body varying fastest.
			/// Example: one keyword result, two IterationVar results and one result each for the
			/// rest give two yields, the first built on IterationVar's first result. A node of
			/// another type, or a property with no results, yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if(compound is JSForVarOf)
				{
					var concreteAtom = (JSForVarOf)compound;					
					foreach(var VarDeclarationKeywordMatchResult in VarDeclarationKeywordPropMatcher.MultiMatchAtom(concreteAtom.VarDeclarationKeyword, currentResult, ctxt))
					{
						// Each inner matcher call reads currentResult when its loop begins, so
						// every inner enumeration starts from the current alternative of the level
						// around it.
						currentResult = VarDeclarationKeywordMatchResult;
						
						foreach(var IterationVarMatchResult in IterationVarPropMatcher.MultiMatchCompound(concreteAtom.IterationVar, currentResult, ctxt))
						{
							currentResult = IterationVarMatchResult;
							
							foreach(var CollectionExprMatchResult in CollectionExprPropMatcher.MultiMatchCompound(concreteAtom.CollectionExpr, currentResult, ctxt))
							{
								currentResult = CollectionExprMatchResult;
								
								foreach(var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(concreteAtom.Body, currentResult, ctxt))
								{
									currentResult = BodyMatchResult;
									// A result reaches the caller only after it has passed all
									// four properties.
									yield return currentResult;
								}
							}						
						}
					}
					
				}
				else
				{
				}
			}
			
			
			/// <summary>
			/// Writes the type name with the binder _, then one bracketed "@`_.Prop` :" section per
			/// property, joined by &amp;, each followed by its sub-matcher's own text. If the
			/// sub-matchers write A, B, C and D, the output is "(JSForVarOf _:
			/// ((@`_.VarDeclarationKeyword` :A)&amp;(@`_.IterationVar` :B)&amp;(@`_.CollectionExpr`
			/// :C)&amp;(@`_.Body` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSForVarOf _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VarDeclarationKeyword` :");
				VarDeclarationKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IterationVar` :");
				IterationVarPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CollectionExpr` :");
				CollectionExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				// These two closing brackets balance the "(" and ": (" written at the start; each
				// property section closes its own bracket.
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches JSForVar nodes using five property sub-matchers, in the order
		/// VarDeclarationKeyword, InitDeclarators, Condition, Increment, Body. Condition and
		/// Increment may be missing on the node and may be left unspecified in the pattern.
		/// </summary>
		public class JSForVarMatcher : 
			BaseTypeMatcher
		{
			
			private IMatcher VarDeclarationKeywordPropMatcher;
			
			/// <summary>
			/// Matches the declarator list as a sequence of JSVarDecl elements rather than as a
			/// single node.
			/// </summary>
			private ISeqMatcher<JSVarDecl> InitDeclaratorsPropMatcher;
			
			/// <summary>
			/// Specified says whether the pattern expects a Condition; Matcher is consulted only
			/// when the node has one as well.
			/// </summary>
			private OptionMatcher ConditionPropMatcher;
			
			private OptionMatcher IncrementPropMatcher;
			
			private IMatcher BodyPropMatcher;
			
			/// <summary>
			/// Stores the sub-matchers exactly as given, with no checks, and every method below
			/// calls them directly.
			/// </summary>
			public JSForVarMatcher(IMatcher VarDeclarationKeywordPropMatcher, ISeqMatcher<JSVarDecl> InitDeclaratorsPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher IncrementPropMatcher, IMatcher BodyPropMatcher)		{
				this.VarDeclarationKeywordPropMatcher = VarDeclarationKeywordPropMatcher;
				this.InitDeclaratorsPropMatcher = InitDeclaratorsPropMatcher;
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.IncrementPropMatcher = IncrementPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
}
			
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSForVar)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSForVar)compound;
					matchResult = new MatchResult(true);
			        
					matchResult_1 = VarDeclarationKeywordPropMatcher.MatchAtom(concreteAtom.VarDeclarationKeyword);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					// The whole InitDeclarators value goes to the sequence matcher with 0 as the
					// first argument, unlike the single-value properties, which pass one node.
					matchResult_1 = InitDeclaratorsPropMatcher.Match(0, concreteAtom.InitDeclarators); 
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					// Optional-property rule: a value on the node with a specified pattern
					// delegates to the inner matcher, absence on both sides succeeds, and any
					// mismatch fails. For example, a node with a Condition checked against a
					// pattern whose Condition is unspecified fails here.
					if(concreteAtom.Condition.HasValue && this.ConditionPropMatcher.Specified)
					{
						matchResult_1 = this.ConditionPropMatcher.Matcher.MatchCompound(concreteAtom.Condition.Value);
					}
					else if(!concreteAtom.Condition.HasValue && !this.ConditionPropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					// The same presence rule applies to Increment, after Condition has succeeded.
					if(concreteAtom.Increment.HasValue && this.IncrementPropMatcher.Specified)
					{
						matchResult_1 = this.IncrementPropMatcher.Matcher.MatchCompound(concreteAtom.Increment.Value);
					}
					else if(!concreteAtom.Increment.HasValue && !this.IncrementPropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = BodyPropMatcher.MatchCompound(concreteAtom.Body);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			
			
			/// <summary>
			/// Same lazy backtracking as the single-node matchers, with the declarator sequence
			/// matched through MultiMatch. For an optional property, the alternatives come either
			/// from the inner matcher or from a one-element sequence holding currentResult
			/// unchanged, so the absent-on-both case adds no bindings but lets the chain go on.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if(compound is JSForVar)
				{
					var concreteAtom = (JSForVar)compound;					
					foreach(var VarDeclarationKeywordMatchResult in VarDeclarationKeywordPropMatcher.MultiMatchAtom(concreteAtom.VarDeclarationKeyword, currentResult, ctxt))
					{
						currentResult = VarDeclarationKeywordMatchResult;
						
						foreach(var InitDeclaratorsMatchResult in InitDeclaratorsPropMatcher.MultiMatch(0, concreteAtom.InitDeclarators, currentResult, ctxt))
						{
							currentResult = InitDeclaratorsMatchResult;
							
							// Node presence and Specified never change during the enumeration, so
							// a mismatch is met on the first pass, before anything has been
							// yielded; yield break then leaves the sequence empty.
							IEnumerable<IMatchResult> ConditionpropMatchResult;
							if(concreteAtom.Condition.HasValue && this.ConditionPropMatcher.Specified)
								ConditionpropMatchResult = ConditionPropMatcher.Matcher.MultiMatchCompound(concreteAtom.Condition.Value, currentResult,  ctxt );
							else if(!concreteAtom.Condition.HasValue && !this.ConditionPropMatcher.Specified)
							{
								ConditionpropMatchResult = MatchResult.SingleElementSequence(currentResult);
							}
							else
								yield break;
							foreach(var ConditionMatchResult in ConditionpropMatchResult)
							{
								currentResult = ConditionMatchResult;
								
								// Increment follows the same three cases, and its mismatch
								// likewise ends the enumeration with no results.
								IEnumerable<IMatchResult> IncrementpropMatchResult;
								if(concreteAtom.Increment.HasValue && this.IncrementPropMatcher.Specified)
									IncrementpropMatchResult = IncrementPropMatcher.Matcher.MultiMatchCompound(concreteAtom.Increment.Value, currentResult,  ctxt );
								else if(!concreteAtom.Increment.HasValue && !this.IncrementPropMatcher.Specified)
								{
									IncrementpropMatchResult = MatchResult.SingleElementSequence(currentResult);
								}
								else
									yield break;
							
								foreach(var IncrementMatchResult in IncrementpropMatchResult)
								{
									currentResult = IncrementMatchResult;
									
									foreach(var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(concreteAtom.Body, currentResult, ctxt))
									{
										currentResult = BodyMatchResult;
										// Each yield is one complete assignment covering all five
										// properties.
										yield return currentResult;
									}
								}							
							}						
						}					
					}					
				}
				else
				{
				}
			}
			
			
			/// <summary>
			/// The text keeps the property order used by Match; the two OptionMatcher fields write
			/// their own text, whatever their Specified state.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSForVar _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VarDeclarationKeyword` :");
				VarDeclarationKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InitDeclarators` :");
				InitDeclaratorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Increment` :");
				IncrementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches JSFunction nodes on Asterisk, Name, Params and Body. Only Asterisk is optional,
		/// so a function pattern always constrains the name through NamePropMatcher.
		/// </summary>
		public class JSFunctionMatcher : 
			BaseTypeMatcher
		{
			
			private OptionMatcher AsteriskPropMatcher;
			
			private IMatcher NamePropMatcher;
			
			private IMatcher ParamsPropMatcher;
			
			private IMatcher BodyPropMatcher;
			
			/// <summary>
			/// Stores the four sub-matchers as given, with no checks.
			/// </summary>
			public JSFunctionMatcher(OptionMatcher AsteriskPropMatcher, IMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher)		{
				this.AsteriskPropMatcher = AsteriskPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParamsPropMatcher = ParamsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
}
			
			/// <summary>
			/// Same early-exit scheme as the other Match methods: another node type gives Fail, and
			/// the first failing property's own result is returned.
			/// </summary>
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSFunction)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSFunction)compound;
					matchResult = new MatchResult(true);
			        
					// Asterisk is an atom that may be absent; a node with an asterisk checked
					// against a pattern whose Asterisk is unspecified fails before Name is
					// examined.
					if(concreteAtom.Asterisk.HasValue && this.AsteriskPropMatcher.Specified)
					{
						matchResult_1 = this.AsteriskPropMatcher.Matcher.MatchAtom(concreteAtom.Asterisk.Value);
					}
					else if(!concreteAtom.Asterisk.HasValue && !this.AsteriskPropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					// Name is required here and matched directly as an atom, unlike the
					// JSFunctionExpr matcher, where it is optional.
					matchResult_1 = NamePropMatcher.MatchAtom(concreteAtom.Name); 
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = ParamsPropMatcher.MatchCompound(concreteAtom.Params);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = BodyPropMatcher.MatchCompound(concreteAtom.Body);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			
			
			/// <summary>
			/// Asterisk is resolved first into either the inner matcher's alternatives or the
			/// unchanged current result, then Name, Params and Body are nested inside it. A
			/// presence mismatch yields nothing at all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if(compound is JSFunction)
				{
					var concreteAtom = (JSFunction)compound;					
					IEnumerable<IMatchResult> AsteriskpropMatchResult;
					if(concreteAtom.Asterisk.HasValue && this.AsteriskPropMatcher.Specified)
						AsteriskpropMatchResult = AsteriskPropMatcher.Matcher.MultiMatchAtom(concreteAtom.Asterisk.Value, currentResult,  ctxt );
					else if(!concreteAtom.Asterisk.HasValue && !this.AsteriskPropMatcher.Specified)
					{
						AsteriskpropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}
					else
						yield break;
				
					// Each Asterisk alternative restarts the Name, Params and Body enumerations
					// from that alternative's result.
					foreach(var AsteriskMatchResult in AsteriskpropMatchResult)
					{
						currentResult = AsteriskMatchResult;
						
						foreach(var NameMatchResult in NamePropMatcher.MultiMatchAtom(concreteAtom.Name, currentResult, ctxt))
						{
							currentResult = NameMatchResult;
							
							foreach(var ParamsMatchResult in ParamsPropMatcher.MultiMatchCompound(concreteAtom.Params, currentResult, ctxt))
							{
								currentResult = ParamsMatchResult;
								
								foreach(var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(concreteAtom.Body, currentResult, ctxt))
								{
									currentResult = BodyMatchResult;
									yield return currentResult;
								}
							}						
						}
					}
					
				}
				else
				{
				}
			}
			
			
			/// <summary>
			/// The Asterisk section shows the OptionMatcher's own text, so the pattern text records
			/// whether the asterisk is required.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Asterisk` :");
				AsteriskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Params` :");
				ParamsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches JSFunctionExpr nodes; both Asterisk and Name are optional, so a pattern can
		/// require, forbid or constrain the name of a function expression.
		/// </summary>
		public class JSFunctionExprMatcher : 
			BaseTypeMatcher
		{
			
			private OptionMatcher AsteriskPropMatcher;
			
			private OptionMatcher NamePropMatcher;
			
			private IMatcher ParamsPropMatcher;
			
			private IMatcher BodyPropMatcher;
			
			/// <summary>
			/// Stores the sub-matchers as given; both optional ones must be OptionMatcher
			/// instances.
			/// </summary>
			public JSFunctionExprMatcher(OptionMatcher AsteriskPropMatcher, OptionMatcher NamePropMatcher, IMatcher ParamsPropMatcher, IMatcher BodyPropMatcher)		{
				this.AsteriskPropMatcher = AsteriskPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ParamsPropMatcher = ParamsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
}
			
			/// <summary>
			/// Checks Asterisk, Name, Params and Body in that order; the two optional properties
			/// each use the presence rule before the required ones are tried.
			/// </summary>
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSFunctionExpr)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSFunctionExpr)compound;
					matchResult = new MatchResult(true);
			        
					if(concreteAtom.Asterisk.HasValue && this.AsteriskPropMatcher.Specified)
					{
						matchResult_1 = this.AsteriskPropMatcher.Matcher.MatchAtom(concreteAtom.Asterisk.Value);
					}
					else if(!concreteAtom.Asterisk.HasValue && !this.AsteriskPropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					// A nameless expression matches only a pattern whose Name is unspecified, and
					// a named one only a pattern whose Name is specified and whose inner matcher
					// accepts the name atom.
					if(concreteAtom.Name.HasValue && this.NamePropMatcher.Specified)
					{
						matchResult_1 = this.NamePropMatcher.Matcher.MatchAtom(concreteAtom.Name.Value);
					}
					else if(!concreteAtom.Name.HasValue && !this.NamePropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = ParamsPropMatcher.MatchCompound(concreteAtom.Params); 
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = BodyPropMatcher.MatchCompound(concreteAtom.Body);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			
			
			/// <summary>
			/// Two optional levels come before Params and Body, and each one chooses its
			/// alternative source from the presence rule.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if(compound is JSFunctionExpr)
				{
					var concreteAtom = (JSFunctionExpr)compound;					
					IEnumerable<IMatchResult> AsteriskpropMatchResult;
					if(concreteAtom.Asterisk.HasValue && this.AsteriskPropMatcher.Specified)
						AsteriskpropMatchResult = AsteriskPropMatcher.Matcher.MultiMatchAtom(concreteAtom.Asterisk.Value, currentResult,  ctxt );
					else if(!concreteAtom.Asterisk.HasValue && !this.AsteriskPropMatcher.Specified)
					{
						AsteriskpropMatchResult = MatchResult.SingleElementSequence(currentResult);
					}
					else
						yield break;
				
					foreach(var AsteriskMatchResult in AsteriskpropMatchResult)
					{
						currentResult = AsteriskMatchResult;
						
						IEnumerable<IMatchResult> NamepropMatchResult;
						// The Name check runs inside the Asterisk loop, but since presence is
						// fixed, a mismatch is met on the first pass and yield break empties the
						// whole sequence.
						if(concreteAtom.Name.HasValue && this.NamePropMatcher.Specified)
							NamepropMatchResult = NamePropMatcher.Matcher.MultiMatchAtom(concreteAtom.Name.Value, currentResult,  ctxt );
						else if(!concreteAtom.Name.HasValue && !this.NamePropMatcher.Specified)
						{
							NamepropMatchResult = MatchResult.SingleElementSequence(currentResult);
						}
						else
							yield break;
						foreach(var NameMatchResult in NamepropMatchResult)
						{
							currentResult = NameMatchResult;
							
							foreach(var ParamsMatchResult in ParamsPropMatcher.MultiMatchCompound(concreteAtom.Params, currentResult, ctxt))
							{
								currentResult = ParamsMatchResult;
								
								foreach(var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(concreteAtom.Body, currentResult, ctxt))
								{
									currentResult = BodyMatchResult;
									yield return currentResult;
								}
							}						
						}					
					}					
				}
				else
				{
				}
			}
			
			
			/// <summary>
			/// Same layout as the JSFunction text, with both optional sections written by their
			/// OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSFunctionExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Asterisk` :");
				AsteriskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Params` :");
				ParamsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches JSGetterPropertyAssignment nodes on two required properties: PropertyName as an
		/// atom and Body as a compound.
		/// </summary>
		public class JSGetterPropertyAssignmentMatcher : 
			BaseTypeMatcher
		{
			
			private IMatcher PropertyNamePropMatcher;
			
			private IMatcher BodyPropMatcher;
			
			/// <summary>
			/// Stores both sub-matchers as given.
			/// </summary>
			public JSGetterPropertyAssignmentMatcher(IMatcher PropertyNamePropMatcher, IMatcher BodyPropMatcher)		{
				this.PropertyNamePropMatcher = PropertyNamePropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
}
			
			/// <summary>
			/// Fails for other node types; otherwise PropertyName must succeed before Body is
			/// tried, and the first failure is returned as it is.
			/// </summary>
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSGetterPropertyAssignment)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSGetterPropertyAssignment)compound;
					matchResult = new MatchResult(true);
			        
					matchResult_1 = PropertyNamePropMatcher.MatchAtom(concreteAtom.PropertyName);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = BodyPropMatcher.MatchCompound(concreteAtom.Body);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}
			
			
			/// <summary>
			/// Two levels of backtracking, one PropertyName alternative at a time, each tried
			/// against every Body result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var currentResult = currBs;
				if(compound is JSGetterPropertyAssignment)
				{
					var concreteAtom = (JSGetterPropertyAssignment)compound;					
					foreach(var PropertyNameMatchResult in PropertyNamePropMatcher.MultiMatchAtom(concreteAtom.PropertyName, currentResult, ctxt))
					{
						currentResult = PropertyNameMatchResult;
						
						foreach(var BodyMatchResult in BodyPropMatcher.MultiMatchCompound(concreteAtom.Body, currentResult, ctxt))
						{
							currentResult = BodyMatchResult;
							yield return currentResult;
						}
					}
					
				}
				else
				{
				}
			}
			
			
			/// <summary>
			/// Writes two property sections joined by &amp;, inside the usual type header and
			/// closing brackets.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("JSGetterPropertyAssignment _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PropertyName` :");
				PropertyNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");				
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class JSIfMatcher : 
			BaseTypeMatcher
		{
			
			/// <summary>
			/// The Condition and Then sub-matchers are required compounds, while Else is optional
			/// on both node and pattern.
			/// </summary>
			private IMatcher ConditionPropMatcher;
			
			private IMatcher ThenPropMatcher;
			
			private OptionMatcher ElsePropMatcher;
			
			/// <summary>
			/// Stores the three sub-matchers as given.
			/// </summary>
			public JSIfMatcher(IMatcher ConditionPropMatcher, IMatcher ThenPropMatcher, OptionMatcher ElsePropMatcher)		{
				this.ConditionPropMatcher = ConditionPropMatcher;
				this.ThenPropMatcher = ThenPropMatcher;
				this.ElsePropMatcher = ElsePropMatcher;
}
			
			/// <summary>
			/// Checks Condition, then Then, then Else under the presence rule. An if statement with
			/// an else branch therefore fails against a pattern whose Else is unspecified, and one
			/// without an else branch fails against a pattern that specifies one.
			/// </summary>
			public override  IMatchResult Match(ICompound compound)
			{
			    IMatchResult matchResult;
				if(compound is JSIf)
				{
			        IMatchResult matchResult_1;
					var concreteAtom = (JSIf)compound;
					matchResult = new MatchResult(true);
			        
					matchResult_1 = ConditionPropMatcher.MatchCompound(concreteAtom.Condition);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					matchResult_1 = ThenPropMatcher.MatchCompound(concreteAtom.Then);
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);					
					if(concreteAtom.Else.HasValue && this.ElsePropMatcher.Specified)
					{
						matchResult_1 = this.ElsePropMatcher.Matcher.MatchCompound(concreteAtom.Else.Value);
					}
					else if(!concreteAtom.Else.HasValue && !this.ElsePropMatcher.Specified)
					{
						matchResult_1 = new MatchResult(true);
					}
					else			
						matchResult_1 = MatchResult.Fail;
			        if(!matchResult_1.Success)
			        {
			            return matchResult_1;
			        }
			        matchResult = matchResult.Combine(matchResult_1);
				}
				else
				{
					matchResult = MatchResult.Fail;
				}
				return matchResult;
			}	
		}
		
	}
}
