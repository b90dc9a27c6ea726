/*
 * Type matchers for several AST node kinds, used to test a node against a pattern and to rebuild
 * that pattern as text. A matcher first checks the node's runtime type. It then checks the node's
 * properties in a fixed order, each against its own sub-matcher. An optional property is paired
 * with an OptionMatcher, and it matches only when the property's presence on the node agrees with
 * the matcher's Specified flag. Match gives one combined result and stops at the first failure,
 * MultiMatchCompound yields every binding set through nested enumeration from the incoming
 * bindings, and GenerateMatchinePattern appends the equivalent pattern text.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		// Type matcher classes.
		
		public partial class TdsTptNullPredicateMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches Expr first and then the optional Not, threading each binding set from one
			/// property into the next, so the sequence holds one result per successful combination.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Starting from the caller's bindings lets each property matcher extend them
				// rather than begin afresh.
				IMatchResult result = currBs;
				// Any other node type falls through and yields an empty sequence, which callers
				// read as no match.
				if(compound is TdsTptNullPredicate)
				{
					TdsTptNullPredicate _ = (TdsTptNullPredicate)compound;
					// Each binding set produced for Expr becomes the starting point for the Not
					// check below.
					foreach (IMatchResult mr1 in this.ExprPropMatcher.MultiMatchCompound(_.Expr, result,
						ctxt))
					{
						result = mr1;
						IEnumerable<IMatchResult> oneMatchResult;
						// If both the node value and the pattern are present, Not is matched as an
						// atom; if both are absent, the binding passes through unchanged; any
						// other case breaks out of the outer loop. That condition does not depend
						// on mr1, so it ends the enumeration with no results.
						if (_.Not.HasValue && this.NotPropMatcher.Specified)
							oneMatchResult = this.NotPropMatcher.Matcher.MultiMatchAtom(_.Not.Value, result,
								ctxt);
						else if (!_.Not.HasValue && !this.NotPropMatcher.Specified)
							oneMatchResult = MatchResult.SingleElementSequence(result);
						else
							break;
						// Every binding yielded here already includes what Expr bound, since it
						// was built on mr1.
						foreach (IMatchResult mr2 in oneMatchResult)
						{
							result = mr2;
							yield return result;
						}
					}
				}
			}
			
			/// <summary>
			/// Appends text shaped as "(TdsTptNullPredicate _: ((@`_.Expr` :E)&amp;(@`_.Not`
			/// :N)))", where E and N come from the sub-matchers; the opening and closing appends
			/// must stay paired for the parentheses to balance.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptNullPredicate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				this.NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptNumericValueExpression with the optional StringValueExpr, the optional
		/// FactorWithSign and the required Factor, checked in that order.
		/// </summary>
		public class TdsTptNumericValueExpressionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Its Specified flag must equal whether the node has a StringValueExpr, or the match
			/// fails.
			/// </summary>
			private OptionMatcher StringValueExprPropMatcher;
			
			private OptionMatcher FactorWithSignPropMatcher;
			
			private IMatcher FactorPropMatcher;
			
			public TdsTptNumericValueExpressionMatcher(OptionMatcher StringValueExprPropMatcher,
													   OptionMatcher FactorWithSignPropMatcher,
													   IMatcher FactorPropMatcher)
			{
				this.StringValueExprPropMatcher = StringValueExprPropMatcher;
				this.FactorWithSignPropMatcher = FactorWithSignPropMatcher;
				this.FactorPropMatcher = FactorPropMatcher;
			}
			
			/// <summary>
			/// Single-result match with no backtracking: each property is tried once, and the first
			/// failing property's own result is returned as it stands, not MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptNumericValueExpression)
				{
					TdsTptNumericValueExpression _ = (TdsTptNumericValueExpression)compound;
					IMatchResult iterationResult;
					// A successful empty result is the seed that each property's result is
					// combined into.
					result = new MatchResult(true);
					// Presence must agree: node value and Specified both true means match the
					// compound, both false means trivial success, and a mismatch fails.
					if (_.StringValueExpr.HasValue && this.StringValueExprPropMatcher.Specified)
						iterationResult = this.StringValueExprPropMatcher.Matcher.MatchCompound(
							_.StringValueExpr.Value);
					else if (!_.StringValueExpr.HasValue && !this.StringValueExprPropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					// Returning here skips the later properties, so FactorWithSign and Factor are
					// never examined after a failure.
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					// Combine folds this property's result into the running total before the next
					// property is tried.
					result = result.Combine(iterationResult);
					if (_.FactorWithSign.HasValue && this.FactorWithSignPropMatcher.Specified)
						iterationResult = this.FactorWithSignPropMatcher.Matcher.MatchCompound(
							_.FactorWithSign.Value);
					else if (!_.FactorWithSign.HasValue && !this.FactorWithSignPropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
					// Factor has no presence check and is always matched.
					iterationResult = this.FactorPropMatcher.MatchCompound(_.Factor);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Backtracking form: nested loops try every binding for StringValueExpr, then
			/// FactorWithSign, then Factor. For example, 2 bindings times 1 times 3 give 6 yielded
			/// results. A presence mismatch on StringValueExpr ends the sequence with yield break
			/// before any loop starts.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptNumericValueExpression)
				{
					TdsTptNumericValueExpression _ = (TdsTptNumericValueExpression)compound;
					IEnumerable<IMatchResult> oneMatchResult;
					if (_.StringValueExpr.HasValue && this.StringValueExprPropMatcher.Specified)
						oneMatchResult = this.StringValueExprPropMatcher.Matcher.MultiMatchCompound(
							_.StringValueExpr.Value, result, ctxt);
					else if (!_.StringValueExpr.HasValue && !this.StringValueExprPropMatcher.Specified)
						oneMatchResult = MatchResult.SingleElementSequence(result);
					else
						yield break;
					foreach (IMatchResult mr1 in oneMatchResult)
					{
						result = mr1;
						// Reassigning oneMatchResult does not disturb the loop above, because
						// foreach took its enumerator once at the start. A FactorWithSign presence
						// mismatch breaks the outer loop on its first pass, so nothing is yielded.
						if (_.FactorWithSign.HasValue && this.FactorWithSignPropMatcher.Specified)
							oneMatchResult = this.FactorWithSignPropMatcher.Matcher.MultiMatchCompound(
								_.FactorWithSign.Value, result, ctxt);
						else if (!_.FactorWithSign.HasValue && !this.FactorWithSignPropMatcher.Specified)
							oneMatchResult = MatchResult.SingleElementSequence(result);
						else
							break;
						foreach (IMatchResult mr2 in oneMatchResult)
						{
							result = mr2;
							// Factor is matched last, once for each binding set that has come
							// through both optional properties.
							foreach (var mr3 in this.FactorPropMatcher.MultiMatchCompound(_.Factor, result,
										ctxt))
							{	
								result = mr3;
								yield return result;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Same layout as the other patterns, with three property terms joined by "&amp;" in
			/// the order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptNumericValueExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StringValueExpr` :");
				this.StringValueExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FactorWithSign` :");
				this.FactorWithSignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Factor` :");
				this.FactorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptOfOperator, checking the optional Operator atom and then the required
		/// OperatorName compound.
		/// </summary>
		public class TdsTptOfOperatorMatcher : BaseTypeMatcher
		{
			private OptionMatcher OperatorPropMatcher;
			
			private IMatcher OperatorNamePropMatcher;
			
			public TdsTptOfOperatorMatcher(OptionMatcher OperatorPropMatcher,
										   IMatcher OperatorNamePropMatcher)
			{
				this.OperatorPropMatcher = OperatorPropMatcher;
				this.OperatorNamePropMatcher = OperatorNamePropMatcher;
			}
			
			/// <summary>
			/// Stops at the first failing property and returns that property's result; if both
			/// succeed, their results are combined into the seed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptOfOperator)
				{
					TdsTptOfOperator _ = (TdsTptOfOperator)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					// Operator holds an atom, so MatchAtom is used instead of MatchCompound; the
					// presence rule is the same as for optional compounds.
					if (_.Operator.HasValue && this.OperatorPropMatcher.Specified)
						iterationResult = this.OperatorPropMatcher.Matcher.MatchAtom(_.Operator.Value);
					else if (!_.Operator.HasValue && !this.OperatorPropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
					iterationResult = this.OperatorNamePropMatcher.MatchCompound(_.OperatorName);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// For each binding from Operator, or the single pass-through when both sides lack it,
			/// enumerates every OperatorName match. A presence mismatch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptOfOperator)
				{
					TdsTptOfOperator _ = (TdsTptOfOperator)compound;
					IEnumerable<IMatchResult> compoundMatchResult1;
					if (_.Operator.HasValue && this.OperatorPropMatcher.Specified)
						compoundMatchResult1 = this.OperatorPropMatcher.Matcher.MultiMatchAtom(
							_.Operator.Value, result, ctxt);
					else if (!_.Operator.HasValue && !this.OperatorPropMatcher.Specified)
						compoundMatchResult1 = MatchResult.SingleElementSequence(result);
					else
						yield break;
					foreach (IMatchResult mr1 in compoundMatchResult1)
					{
						result = mr1;
						// Each result yielded here carries the bindings of both properties.
						foreach (var mr2 in this.OperatorNamePropMatcher.MultiMatchCompound(_.OperatorName,
									result, ctxt))
						{
							result = mr2;
							yield return result;
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsTptOfOperator _: ((@`_.Operator` :O)&amp;(@`_.OperatorName` :N)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptOfOperator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Operator` :");
				this.OperatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OperatorName` :");
				this.OperatorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptOperatorSpecification, checking the required Literal first and then the
		/// optional AssignmentList.
		/// </summary>
		public class TdsTptOperatorSpecificationMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			
			private OptionMatcher AssignmentListPropMatcher;
			
			public TdsTptOperatorSpecificationMatcher(IMatcher LiteralPropMatcher,
													  OptionMatcher AssignmentListPropMatcher)
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
				this.AssignmentListPropMatcher = AssignmentListPropMatcher;
			}
			
			/// <summary>
			/// Literal is checked first, so a failure there returns before AssignmentList is looked
			/// at.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptOperatorSpecification)
				{
					TdsTptOperatorSpecification _ = (TdsTptOperatorSpecification)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					iterationResult = this.LiteralPropMatcher.MatchCompound(_.Literal);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
					// Presence of AssignmentList on the node must agree with Specified; both
					// absent counts as success.
					if (_.AssignmentList.HasValue && this.AssignmentListPropMatcher.Specified)
						iterationResult = this.AssignmentListPropMatcher.Matcher.MatchCompound(
							_.AssignmentList.Value);
					else if (!_.AssignmentList.HasValue && !this.AssignmentListPropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Enumerates Literal matches and extends each one through AssignmentList, yielding
			/// every combined binding set.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptOperatorSpecification)
				{
					TdsTptOperatorSpecification _ = (TdsTptOperatorSpecification)compound;
					foreach (IMatchResult mr1 in this.LiteralPropMatcher.MultiMatchCompound(_.Literal, result,
						ctxt))
					{
						result = mr1;
						IEnumerable<IMatchResult> oneMatchResult;
						// A mismatch breaks the outer loop; since the test ignores mr1, it happens
						// on the first Literal binding and nothing is yielded.
						if (_.AssignmentList.HasValue && this.AssignmentListPropMatcher.Specified)
							oneMatchResult = this.AssignmentListPropMatcher.Matcher.MultiMatchCompound(
								_.AssignmentList.Value, result, ctxt);
						else if (!_.AssignmentList.HasValue && !this.AssignmentListPropMatcher.Specified)
							oneMatchResult = MatchResult.SingleElementSequence(result);
						else
							break;
						foreach (IMatchResult mr2 in oneMatchResult)
						{
							result = mr2;
							yield return result;
						}
					}
				}
			}
			
			/// <summary>
			/// Property terms appear in the same order as the match checks them: Literal, then
			/// AssignmentList.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptOperatorSpecification _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				this.LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AssignmentList` :");
				this.AssignmentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptOperatorTypeWithSchema with two required properties, Operatortype and
		/// SchemaReference, and no presence checks.
		/// </summary>
		public class TdsTptOperatorTypeWithSchemaMatcher : BaseTypeMatcher
		{
			private IMatcher OperatortypePropMatcher;
			
			private IMatcher SchemaReferencePropMatcher;
			
			public TdsTptOperatorTypeWithSchemaMatcher(IMatcher OperatortypePropMatcher,
													   IMatcher SchemaReferencePropMatcher)
			{
				this.OperatortypePropMatcher = OperatortypePropMatcher;
				this.SchemaReferencePropMatcher = SchemaReferencePropMatcher;
			}
			
			/// <summary>
			/// Two sequential checks, with the first failure's result returned unchanged and
			/// successes combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptOperatorTypeWithSchema)
				{
					TdsTptOperatorTypeWithSchema _ = (TdsTptOperatorTypeWithSchema)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					// Operatortype is checked before SchemaReference, so SchemaReference is never
					// examined when Operatortype fails.
					iterationResult = this.OperatortypePropMatcher.MatchCompound(_.Operatortype);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
					iterationResult = this.SchemaReferencePropMatcher.MatchCompound(_.SchemaReference);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// A plain nested enumeration: every Operatortype binding is extended by every
			/// SchemaReference binding that matches on top of it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptOperatorTypeWithSchema)
				{
					TdsTptOperatorTypeWithSchema _ = (TdsTptOperatorTypeWithSchema)compound;
					// The loop starts from currBs, so bindings made earlier by enclosing matchers
					// are kept.
					foreach (IMatchResult mr1 in this.OperatortypePropMatcher.MultiMatchCompound(
												_.Operatortype, result, ctxt))
					{
						result = mr1;
						foreach (var mr2 in this.SchemaReferencePropMatcher.MultiMatchCompound(_.SchemaReference,
									result, ctxt))
						{
							result = mr2;
							yield return result;
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsTptOperatorTypeWithSchema _: ((@`_.Operatortype`
			/// :T)&amp;(@`_.SchemaReference` :S)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptOperatorTypeWithSchema _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Operatortype` :");
				this.OperatortypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SchemaReference` :");
				this.SchemaReferencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptOsCommand by type alone, since it has no property matchers.
		/// </summary>
		public class TdsTptOsCommandMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Nothing to store: the type test is the whole pattern.
			/// </summary>
			public TdsTptOsCommandMatcher()
			{
			}
			
			/// <summary>
			/// Succeeds for any TdsTptOsCommand and fails for every other node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptOsCommand)
				{
					TdsTptOsCommand _ = (TdsTptOsCommand)compound;
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields the incoming bindings unchanged exactly once for a TdsTptOsCommand, and
			/// yields nothing for any other node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptOsCommand)
				{
					TdsTptOsCommand _ = (TdsTptOsCommand)compound;
					yield return result;
				}
			}
			
			/// <summary>
			/// With no properties, the pattern has no ": (...)" section and is just the node type
			/// in parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptOsCommand _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptOutputSchemaSpec, checking the optional Output atom and then the
		/// required SchemaReference.
		/// </summary>
		public class TdsTptOutputSchemaSpecMatcher : BaseTypeMatcher
		{
			private OptionMatcher OutputPropMatcher;
			
			private IMatcher SchemaReferencePropMatcher;
			
			public TdsTptOutputSchemaSpecMatcher(OptionMatcher OutputPropMatcher,
												 IMatcher SchemaReferencePropMatcher)
			{
				this.OutputPropMatcher = OutputPropMatcher;
				this.SchemaReferencePropMatcher = SchemaReferencePropMatcher;
			}
			
			/// <summary>
			/// Output is checked as an atom under the presence rule, and then SchemaReference; the
			/// first failing result is returned unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptOutputSchemaSpec)
				{
					TdsTptOutputSchemaSpec _ = (TdsTptOutputSchemaSpec)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					// A node with Output set fails against a pattern that leaves it unspecified,
					// and the reverse also fails.
					if (_.Output.HasValue && this.OutputPropMatcher.Specified)
						iterationResult = this.OutputPropMatcher.Matcher.MatchAtom(_.Output.Value);
					else if (!_.Output.HasValue && !this.OutputPropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
					iterationResult = this.SchemaReferencePropMatcher.MatchCompound(_.SchemaReference);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Enumerates Output bindings, or the single pass-through, and extends each one through
			/// SchemaReference. A presence mismatch ends the sequence before anything is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptOutputSchemaSpec)
				{
					TdsTptOutputSchemaSpec _ = (TdsTptOutputSchemaSpec)compound;
					IEnumerable<IMatchResult> oneMatchResult;
					if (_.Output.HasValue && this.OutputPropMatcher.Specified)
						oneMatchResult = this.OutputPropMatcher.Matcher.MultiMatchAtom(_.Output.Value,
							result, ctxt);
					else if (!_.Output.HasValue && !this.OutputPropMatcher.Specified)
						oneMatchResult = MatchResult.SingleElementSequence(result);
					else
						yield break;
					// Each Output binding is a separate branch, and SchemaReference is matched
					// again in each one.
					foreach (IMatchResult mr1 in oneMatchResult)
					{
						result = mr1;
						foreach (var mr2 in this.SchemaReferencePropMatcher.MultiMatchCompound(_.SchemaReference,
									result, ctxt))
						{
							result = mr2;
							yield return result;
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsTptOutputSchemaSpec _: ((@`_.Output` :O)&amp;(@`_.SchemaReference`
			/// :S)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptOutputSchemaSpec _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Output` :");
				this.OutputPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SchemaReference` :");
				this.SchemaReferencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a TdsTptParenthesizedDelimitedTableName with a single optional property,
		/// SchemaOrDelimitedTableName.
		/// </summary>
		public class TdsTptParenthesizedDelimitedTableNameMatcher : BaseTypeMatcher
		{
			private OptionMatcher SchemaOrDelimitedTableNamePropMatcher;
			
			public TdsTptParenthesizedDelimitedTableNameMatcher(
				OptionMatcher SchemaOrDelimitedTableNamePropMatcher)
			{
				this.SchemaOrDelimitedTableNamePropMatcher = SchemaOrDelimitedTableNamePropMatcher;
			}
			
			/// <summary>
			/// The only check is the presence rule on SchemaOrDelimitedTableName. If the node and
			/// pattern both lack it, any node of this type matches.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptParenthesizedDelimitedTableName)
				{
					TdsTptParenthesizedDelimitedTableName _ = (TdsTptParenthesizedDelimitedTableName)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					// Both present means the value is matched as a compound, both absent means
					// success, and a mismatch returns Fail.
					if (_.SchemaOrDelimitedTableName.HasValue &&
						this.SchemaOrDelimitedTableNamePropMatcher.Specified)
						iterationResult = this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MatchCompound(
							_.SchemaOrDelimitedTableName.Value);
					else if (!_.SchemaOrDelimitedTableName.HasValue &&
							 !this.SchemaOrDelimitedTableNamePropMatcher.Specified)
						iterationResult = new MatchResult(true);
					else
						iterationResult = MatchResult.Fail;
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields one result per binding from SchemaOrDelimitedTableName, or the incoming
			/// bindings once when the node and pattern both lack it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if(compound is TdsTptParenthesizedDelimitedTableName)
				{
					TdsTptParenthesizedDelimitedTableName _ = (TdsTptParenthesizedDelimitedTableName)compound;
					IEnumerable<IMatchResult> oneMatchResult;
					// A mismatch in presence ends the sequence with yield break, so no results are
					// produced.
					if (_.SchemaOrDelimitedTableName.HasValue &&
						this.SchemaOrDelimitedTableNamePropMatcher.Specified)
						oneMatchResult = this.SchemaOrDelimitedTableNamePropMatcher.Matcher.MultiMatchCompound(
							_.SchemaOrDelimitedTableName.Value, result, ctxt);
					else if (!_.SchemaOrDelimitedTableName.HasValue &&
							 !this.SchemaOrDelimitedTableNamePropMatcher.Specified)
						oneMatchResult = MatchResult.SingleElementSequence(result);
					else
						yield break;
					// There is no later property, so each binding is yielded as it arrives.
					foreach (IMatchResult mr1 in oneMatchResult)
					{
						result = mr1;
						yield return result;
					}
				}
			}
			
			/// <summary>
			/// Produces "(TdsTptParenthesizedDelimitedTableName _:
			/// ((@`_.SchemaOrDelimitedTableName` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptParenthesizedDelimitedTableName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SchemaOrDelimitedTableName` :");
				this.SchemaOrDelimitedTableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class TdsTptParenthesizedValueExpressionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher for the node's ValueExpression; no presence check applies.
			/// </summary>
			private IMatcher ValueExpressionPropMatcher;
			
			public TdsTptParenthesizedValueExpressionMatcher(
				IMatcher ValueExpressionPropMatcher)
			{
				this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
			}
			
			/// <summary>
			/// Succeeds only for a TdsTptParenthesizedValueExpression whose ValueExpression
			/// matches; a failed inner match is returned as it stands.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if(compound is TdsTptParenthesizedValueExpression)
				{
					TdsTptParenthesizedValueExpression _ = (TdsTptParenthesizedValueExpression)compound;
					IMatchResult iterationResult;
					result = new MatchResult(true);
					iterationResult = this.ValueExpressionPropMatcher.MatchCompound(_.ValueExpression);
					if(!iterationResult.Success)
					{
						return iterationResult;
					}
					result = result.Combine(iterationResult);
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
