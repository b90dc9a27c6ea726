/*
 * Matches syntax-tree nodes for several Tpt constructs (case expressions, casts, column
 * specifications, consumer operator specs, data connectors, DDL) against patterns built from child
 * matchers, and writes each pattern back out as text. Every nested matcher class follows the same
 * three-part shape: Match checks the node's runtime type and then matches its properties in a
 * fixed order, stopping at the first failure. MultiMatchCompound enumerates every binding state
 * that satisfies all properties, passing the state produced by one property into the matcher for
 * the next. GenerateMatchinePattern writes the same properties, in the same order, into a textual
 * pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

using System.Linq;
using System.Text;

namespace Miberia.T12Data.Script.Ast.AMG
{
	/// <summary>
	/// Represents the base object for every matcher.
	/// </summary>
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		public partial class TdsTptCaseValueExprMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Fails at once for any other node type. Otherwise WhenThen is matched before Else,
			/// and each sub-result is folded into finalResult with Combine; the first failing
			/// sub-result is returned as it is, so the caller sees that failure rather than an
			/// accumulated one.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptCaseValueExpr)
				{
					TdsTptCaseValueExpr x = (TdsTptCaseValueExpr) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					// The sequence matcher is started at index 0, so the pattern is applied from
					// the first WhenThen element.
					tmp = WhenThenPropMatcher.Match(0, x.WhenThen);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					// Optional-property rule: the node's Else and the pattern's Else must agree on
					// presence. If both are present, the inner matcher decides. If both are
					// absent, the step succeeds and adds nothing. Otherwise it fails; for example,
					// a node with no Else checked against a pattern that specifies one gives
					// MatchResult.Fail.
					if (x.Else.HasValue && ElsePropMatcher.Specified)
						tmp = ElsePropMatcher.Matcher.MatchCompound(x.Else.Value);
					else if (!x.Else.HasValue && !ElsePropMatcher.Specified)
						tmp = new MatchResult(true);
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding state under which the node matches. For every state produced by
			/// the WhenThen sequence, the Else step is enumerated from that state, so the results
			/// form a depth-first product of both steps. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptCaseValueExpr)
				{
					TdsTptCaseValueExpr x = (TdsTptCaseValueExpr) compound;
					foreach (IMatchResult bs in WhenThenPropMatcher.MultiMatch(0, x.WhenThen, result, ctxt))
					{
						result = bs;
						IEnumerable<IMatchResult> iter;
						// The presence check does not depend on bs, so a mismatch is already known
						// on the first WhenThen result; break then leaves the loop and the
						// sequence ends empty. When both sides lack Else, the state is passed
						// through unchanged as a single-element sequence.
						if (x.Else.HasValue && ElsePropMatcher.Specified)
							iter = ElsePropMatcher.Matcher.MultiMatchCompound(x.Else.Value, result, ctxt);
						else if (!x.Else.HasValue && !ElsePropMatcher.Specified)
							iter = MatchResult.SingleElementSequence(result);
						else
							break;
						foreach (IMatchResult _bs_ in iter)
						{
							result = _bs_;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes the type name with the bound variable "_", then one parenthesised "@`_.Prop`
			/// :" group per property, joined by "&amp;", in the same order the matchers use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptCaseValueExpr _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.WhenThen` :");
				WhenThenPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append("&");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.Else` :");
				ElsePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptCaseWhenElseMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// Matches the NullOrValueExpr property, which holds one of two alternatives,
			/// identified by Kind.
			/// </summary>
			ChoiceMatcher NullOrValueExprPropMatcher;
			
			public TdsTptCaseWhenElseMatcher(ChoiceMatcher NullOrValueExprPropMatcher)
			{
				this.NullOrValueExprPropMatcher = NullOrValueExprPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptCaseWhenElse)
				{
					TdsTptCaseWhenElse x = (TdsTptCaseWhenElse) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					// The node's alternative must be the one the pattern chose. Kind 1 holds a
					// compound in Value1 and is matched with MatchCompound. Kind 2 holds an atom
					// in Value2 and is matched with MatchAtom. Any other Kind, and any Kind that
					// differs from the pattern's, fails.
					if (x.NullOrValueExpr.Kind == NullOrValueExprPropMatcher.Kind)
					{
						if (x.NullOrValueExpr.Kind == 1)
							tmp = NullOrValueExprPropMatcher.Matcher.MatchCompound(x.NullOrValueExpr.Value1);
						else if (x.NullOrValueExpr.Kind == 2)
							tmp = NullOrValueExprPropMatcher.Matcher.MatchAtom(x.NullOrValueExpr.Value2);
						else
							tmp = MatchResult.Fail;
					}
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Applies the same Kind rules as Match but enumerates the chosen matcher's binding
			/// states, starting from currBs. A differing or unknown Kind makes the sequence empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptCaseWhenElse)
				{
					TdsTptCaseWhenElse x = (TdsTptCaseWhenElse) compound;
					if (x.NullOrValueExpr.Kind == NullOrValueExprPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> iter;
						if (x.NullOrValueExpr.Kind == 1)
							iter = NullOrValueExprPropMatcher.Matcher.MultiMatchCompound(x.NullOrValueExpr.Value1, result, ctxt);
						else if (x.NullOrValueExpr.Kind == 2)
							iter = NullOrValueExprPropMatcher.Matcher.MultiMatchAtom(x.NullOrValueExpr.Value2, result, ctxt);
						else
							yield break;
						foreach (IMatchResult _bs_ in iter)
						{
							result = _bs_;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Output has the form "(TdsTptCaseWhenElse _: ((@`_.NullOrValueExpr` :&lt;choice
			/// pattern&gt;)))", where the inner part is written by the choice matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptCaseWhenElse _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.NullOrValueExpr` :");
				NullOrValueExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptCaseWhenThenMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// Matches the Searchcondition compound, which is checked before the result
			/// alternative.
			/// </summary>
			IMatcher SearchconditionPropMatcher;
			
			ChoiceMatcher NullOrValueExprPropMatcher;
			
			public TdsTptCaseWhenThenMatcher(IMatcher SearchconditionPropMatcher, ChoiceMatcher NullOrValueExprPropMatcher)
			{
				this.SearchconditionPropMatcher = SearchconditionPropMatcher;
				this.NullOrValueExprPropMatcher = NullOrValueExprPropMatcher;
			}
			
			/// <summary>
			/// Searchcondition is matched first, and a failure there ends the match before the
			/// choice is looked at. The choice step then uses the same Kind 1/Kind 2 rule as
			/// TdsTptCaseWhenElseMatcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptCaseWhenThen)
				{
					TdsTptCaseWhenThen x = (TdsTptCaseWhenThen) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					tmp = SearchconditionPropMatcher.MatchCompound(x.Searchcondition);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					if (x.NullOrValueExpr.Kind == NullOrValueExprPropMatcher.Kind)
					{
						if (x.NullOrValueExpr.Kind == 1)
							tmp = NullOrValueExprPropMatcher.Matcher.MatchCompound(x.NullOrValueExpr.Value1);
						else if (x.NullOrValueExpr.Kind == 2)
							tmp = NullOrValueExprPropMatcher.Matcher.MatchAtom(x.NullOrValueExpr.Value2);
						else
							tmp = MatchResult.Fail;
					}
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Each Searchcondition binding state is fed into the choice matcher, and every state
			/// the choice matcher produces is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptCaseWhenThen)
				{
					TdsTptCaseWhenThen x = (TdsTptCaseWhenThen) compound;
					foreach (IMatchResult bs in SearchconditionPropMatcher.MultiMatchCompound(x.Searchcondition, result, ctxt))
					{
						result = bs;
						// The Kind comparison does not depend on bs, so on a mismatch the
						// else-break leaves the loop on its first pass and nothing is yielded.
						if (x.NullOrValueExpr.Kind == NullOrValueExprPropMatcher.Kind)
						{
							IEnumerable<IMatchResult> iter;
							if (x.NullOrValueExpr.Kind == 1)
								iter = NullOrValueExprPropMatcher.Matcher.MultiMatchCompound(x.NullOrValueExpr.Value1, result, ctxt);
							else if (x.NullOrValueExpr.Kind == 2)
								iter = NullOrValueExprPropMatcher.Matcher.MultiMatchAtom(x.NullOrValueExpr.Value2, result, ctxt);
							else
								break;
							foreach (IMatchResult _bs_ in iter)
							{
								result = _bs_;
								yield return result;
							}
						}
						else break;
					}
				}
			}

			/// <summary>
			/// Writes Searchcondition and NullOrValueExpr as two "&amp;"-joined groups, in the same
			/// order as matching.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptCaseWhenThen _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.Searchcondition` :");
				SearchconditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append("&");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.NullOrValueExpr` :");
				NullOrValueExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a cast-null node by its DataType compound alone.
		/// </summary>
		public class TdsTptCastNullMatcher : BaseTypeMatcher
		{
				
			IMatcher DataTypePropMatcher;
			
			public TdsTptCastNullMatcher(IMatcher DataTypePropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptCastNull)
				{
					TdsTptCastNull x = (TdsTptCastNull) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					tmp = DataTypePropMatcher.MatchCompound(x.DataType);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Yields every binding state the DataType matcher produces from currBs; if it produces
			/// none, the node does not match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptCastNull)
				{
					TdsTptCastNull x = (TdsTptCastNull) compound;
					foreach (IMatchResult bs in DataTypePropMatcher.MultiMatchCompound(x.DataType, result, ctxt))
					{
						result = bs;
						yield return result;
					}
				}
			}

			/// <summary>
			/// For example, with an inner pattern P this writes "(TdsTptCastNull _: ((@`_.DataType`
			/// :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptCastNull _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptColumnSpecificationMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// Handles the optional Expression property, using the rule that node and pattern must
			/// agree on presence.
			/// </summary>
			OptionMatcher ExpressionPropMatcher;
			
			IMatcher ColumnNamePropMatcher;
			
			public TdsTptColumnSpecificationMatcher(OptionMatcher ExpressionPropMatcher, IMatcher ColumnNamePropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				this.ColumnNamePropMatcher = ColumnNamePropMatcher;
			}
			
			/// <summary>
			/// Expression is checked before ColumnName, so an Expression whose presence disagrees
			/// with the pattern fails without ColumnName being looked at.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptColumnSpecification)
				{
					TdsTptColumnSpecification x = (TdsTptColumnSpecification) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					if (x.Expression.HasValue && ExpressionPropMatcher.Specified)
						tmp = ExpressionPropMatcher.Matcher.MatchCompound(x.Expression.Value);
					else if (!x.Expression.HasValue && !ExpressionPropMatcher.Specified)
						tmp = new MatchResult(true);
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					tmp = ColumnNamePropMatcher.MatchCompound(x.ColumnName);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// For each state from the Expression step, every ColumnName state is enumerated from
			/// it and yielded. When both node and pattern lack Expression, currBs passes through as
			/// the single starting state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptColumnSpecification)
				{
					TdsTptColumnSpecification x = (TdsTptColumnSpecification) compound;
					IEnumerable<IMatchResult> iter;
					// A presence mismatch returns an empty sequence at once, before ColumnName is
					// enumerated.
					if (x.Expression.HasValue && ExpressionPropMatcher.Specified)
						iter = ExpressionPropMatcher.Matcher.MultiMatchCompound(x.Expression.Value, result, ctxt);
					else if (!x.Expression.HasValue && !ExpressionPropMatcher.Specified)
						iter = MatchResult.SingleElementSequence(result);
					else
						yield break;
					foreach (IMatchResult _bs_ in iter)
					{
						result = _bs_;
						foreach (IMatchResult bs in ColumnNamePropMatcher.MultiMatchCompound(x.ColumnName, result, ctxt))
						{
							result = bs;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Expression group before the ColumnName group, joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptColumnSpecification _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append("&");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptColumnSpecificationSequenceMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// A sequence matcher over TdsTptColumnSpecification elements, applied to the
			/// ColumnSequence list.
			/// </summary>
			ISeqMatcher<TdsTptColumnSpecification> ColumnSequencePropMatcher;
			
			public TdsTptColumnSpecificationSequenceMatcher(ISeqMatcher<TdsTptColumnSpecification> ColumnSequencePropMatcher)
			{
				this.ColumnSequencePropMatcher = ColumnSequencePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptColumnSpecificationSequence)
				{
					TdsTptColumnSpecificationSequence x = (TdsTptColumnSpecificationSequence) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					// Starts at index 0, so the pattern has to account for the list from its first
					// element.
					tmp = ColumnSequencePropMatcher.Match(0, x.ColumnSequence);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Forwards every binding state the sequence matcher finds from index 0, starting with
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptColumnSpecificationSequence)
				{
					TdsTptColumnSpecificationSequence x = (TdsTptColumnSpecificationSequence) compound;
					foreach (IMatchResult bs in ColumnSequencePropMatcher.MultiMatch(0, x.ColumnSequence, result, ctxt))
					{
						result = bs;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptColumnSpecificationSequence _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.ColumnSequence` :");
				ColumnSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptConsumerOperatorSpecMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// Literal is a required compound and is always matched first. The next two fields
			/// handle optional properties.
			/// </summary>
			IMatcher LiteralPropMatcher;
			
			OptionMatcher InstantCountPropMatcher;
			
			OptionMatcher AssignmentListPropMatcher;
			
			public TdsTptConsumerOperatorSpecMatcher(IMatcher LiteralPropMatcher, OptionMatcher InstantCountPropMatcher, OptionMatcher AssignmentListPropMatcher)
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
				this.InstantCountPropMatcher = InstantCountPropMatcher;
				this.AssignmentListPropMatcher = AssignmentListPropMatcher;
			}
			
			/// <summary>
			/// Properties are checked in this order: Literal, then InstantCount, then
			/// AssignmentList. The match stops at the first failure. Each optional property follows
			/// the presence-agreement rule, and when both node and pattern lack it the step
			/// contributes an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptConsumerOperatorSpec)
				{
					TdsTptConsumerOperatorSpec x = (TdsTptConsumerOperatorSpec) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					tmp = LiteralPropMatcher.MatchCompound(x.Literal);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					if (x.InstantCount.HasValue && InstantCountPropMatcher.Specified)
						tmp = InstantCountPropMatcher.Matcher.MatchCompound(x.InstantCount.Value);
					else if (!x.InstantCount.HasValue && !InstantCountPropMatcher.Specified)
						tmp = new MatchResult(true);
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					if (x.AssignmentList.HasValue && AssignmentListPropMatcher.Specified)
						tmp = AssignmentListPropMatcher.Matcher.MatchCompound(x.AssignmentList.Value);
					else if (!x.AssignmentList.HasValue && !AssignmentListPropMatcher.Specified)
						tmp = new MatchResult(true);
					else
						tmp = MatchResult.Fail;
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// Three nested enumerations: Literal states feed the InstantCount step, and its states
			/// feed the AssignmentList step. Only states that pass all three are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptConsumerOperatorSpec)
				{
					TdsTptConsumerOperatorSpec x = (TdsTptConsumerOperatorSpec) compound;
					foreach (IMatchResult bs in LiteralPropMatcher.MultiMatchCompound(x.Literal, result, ctxt))
					{
						result = bs;
						IEnumerable<IMatchResult> iter;
						// The InstantCount presence check does not depend on bs, so a mismatch
						// makes break end the Literal loop on its first pass and nothing is
						// yielded.
						if (x.InstantCount.HasValue && InstantCountPropMatcher.Specified)
							iter = InstantCountPropMatcher.Matcher.MultiMatchCompound(x.InstantCount.Value, result, ctxt);
						else if (!x.InstantCount.HasValue && !InstantCountPropMatcher.Specified)
							iter = MatchResult.SingleElementSequence(result);
						else
							break;
						foreach (IMatchResult _bs_ in iter)
						{
							result = _bs_;
							IEnumerable<IMatchResult> iter1;
							// An AssignmentList presence mismatch ends the whole enumeration
							// through yield break. States already yielded by earlier iterations
							// stay with the caller.
							if (x.AssignmentList.HasValue && AssignmentListPropMatcher.Specified)
								iter1 = AssignmentListPropMatcher.Matcher.MultiMatchCompound(x.AssignmentList.Value, result, ctxt);
							else if (!x.AssignmentList.HasValue && !AssignmentListPropMatcher.Specified)
								iter1 = MatchResult.SingleElementSequence(result);
							else
								yield break;
							foreach (IMatchResult _bs_1 in iter1)
							{
								result = _bs_1;
								yield return result;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes three "&amp;"-joined groups in the order Literal, InstantCount,
			/// AssignmentList.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptConsumerOperatorSpec _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append("&");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.InstantCount` :");
				InstantCountPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append("&");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.AssignmentList` :");
				AssignmentListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		public class TdsTptDataConnectorMatcher : BaseTypeMatcher
		{
				
			/// <summary>
			/// Matched against an atom, not a compound, so MatchAtom and MultiMatchAtom are the
			/// calls used for it.
			/// </summary>
			IMatcher ConsumerOrProducerPropMatcher;
			
			public TdsTptDataConnectorMatcher(IMatcher ConsumerOrProducerPropMatcher)
			{
				this.ConsumerOrProducerPropMatcher = ConsumerOrProducerPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptDataConnector)
				{
					TdsTptDataConnector x = (TdsTptDataConnector) compound;
					IMatchResult finalResult = new MatchResult(true);
					IMatchResult tmp;
					// ConsumerOrProducer is an atom value, so MatchAtom is used here, not
					// MatchCompound.
					tmp = ConsumerOrProducerPropMatcher.MatchAtom(x.ConsumerOrProducer);
					if (!tmp.Success) return tmp;
					finalResult = finalResult.Combine(tmp);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptDataConnector)
				{
					TdsTptDataConnector x = (TdsTptDataConnector) compound;
					// Yields each state the atom matcher produces from currBs.
					foreach (IMatchResult bs in ConsumerOrProducerPropMatcher.MultiMatchAtom(x.ConsumerOrProducer, result, ctxt))
					{
						result = bs;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptDataConnector _");
				/*Implicit*/builder.Append(": (");
				/*Implicit*/builder.Append("(");
				builder.Append("@`_.ConsumerOrProducer` :");
				ConsumerOrProducerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				/*Implicit*/builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Has no property matchers, so the node's type alone decides the match.
		/// </summary>
		public class TdsTptDdlMatcher : BaseTypeMatcher
		{
				
			public TdsTptDdlMatcher()
			{
			}
			
			/// <summary>
			/// Any TdsTptDdl node succeeds with an empty result, and any other node fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdsTptDdl)
				{
					TdsTptDdl x = (TdsTptDdl) compound;
					IMatchResult finalResult = new MatchResult(true);
					return finalResult;
				}
				else return MatchResult.Fail;
			}

			/// <summary>
			/// A matching node yields currBs unchanged exactly once, so no bindings are added. Any
			/// other node yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is TdsTptDdl)
				{
					TdsTptDdl x = (TdsTptDdl) compound;
					yield return result;
				} else yield break;
			}

			/// <summary>
			/// With no properties the pattern is just "(TdsTptDdl _)", without the ": (...)"
			/// property block.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdsTptDdl _");
				builder.Append(")");
			}
		}

	}
}
