/*
 * Matches parsed sample-clause, sample-sequence, sample-when, schema-property, schema-with,
 * select-body and select-consume nodes against structural patterns built from per-property
 * sub-matchers. Each Match checks the node's runtime type, then tests its properties in a fixed
 * order, returning the first failing sub-result or else all successful sub-results combined.
 * MultiMatchCompound instead threads a running result through nested enumerations, so every
 * combination of alternative property matches is yielded lazily and each property sees the
 * bindings of the ones before it. GenerateMatchinePattern writes a textual form of the same
 * pattern, with each property tag followed by its sub-matcher's own text and joined by "&".
 * Optional properties are paired with option matchers whose Specified flag must agree with whether
 * the value is present.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Miberia.T12Data.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor {

	public partial class TdSampleClauseMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Checks the four optional atom properties With, Replacement, Randomized and Allocation in
		/// that order, then SampleValue, which holds one of two alternatives selected by Kind; any
		/// failure ends the match at once.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSampleClause) {
				IMatchResult sResult;
				var parsed = ((TdSampleClause)compound);
				// The running result starts as a bare success so that each passing property can be
				// folded into it with Combine.
				subResult = new MatchResult(true);
				// Presence rule for an optional property: a value with a specified matcher is
				// matched as an atom, and absence on both sides is a success. Any mismatch fails,
				// so a clause that has With while the pattern leaves With unspecified is rejected,
				// and so is the reverse.
				if (parsed.With.HasValue && WithPropMatcher.Specified) {
					sResult = WithPropMatcher.Matcher.MatchAtom(parsed.With.Value);
				}
				else if (!parsed.With.HasValue && !WithPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				// The failing sub-result itself is returned, not the accumulated one, and the
				// later properties are not examined.
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				if (parsed.Replacement.HasValue && ReplacementPropMatcher.Specified) {
					sResult = ReplacementPropMatcher.Matcher.MatchAtom(parsed.Replacement.Value);
				}
				else if (!parsed.Replacement.HasValue && !ReplacementPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				if (parsed.Randomized.HasValue && RandomizedPropMatcher.Specified) {
					sResult = RandomizedPropMatcher.Matcher.MatchAtom(parsed.Randomized.Value);
				}
				else if (!parsed.Randomized.HasValue && !RandomizedPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				if (parsed.Allocation.HasValue && AllocationPropMatcher.Specified) {
					sResult = AllocationPropMatcher.Matcher.MatchAtom(parsed.Allocation.Value);
				}
				else if (!parsed.Allocation.HasValue && !AllocationPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				// The node's Kind must equal the Kind the pattern expects, and only Kind 1
				// (Value1) and Kind 2 (Value2) can succeed; any other Kind fails even when both
				// sides agree on it.
				if (parsed.SampleValue.Kind == SampleValuePropMatcher.Kind) {
					if (parsed.SampleValue.Kind == 1) {
						sResult = SampleValuePropMatcher.Matcher.MatchCompound(parsed.SampleValue.Value1);
					}
					else if (parsed.SampleValue.Kind == 2) {
						sResult = SampleValuePropMatcher.Matcher.MatchCompound(parsed.SampleValue.Value2);
					}
					else {
						sResult = MatchResult.Fail;
					}
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				// A node of any other type fails outright; no property matcher is consulted.
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		/// <summary>
		/// Backtracking form of Match: each property's candidate results seed the next property's
		/// matcher, and only complete combinations reach the caller. For example, if With yields
		/// two results and Replacement yields three for each of them, up to six partial results go
		/// on to Randomized.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSampleClause) {
				IEnumerable<IMatchResult> rstEnum;
				var parsed = ((TdSampleClause)compound);
				if (parsed.With.HasValue && WithPropMatcher.Specified) {
					rstEnum = WithPropMatcher.Matcher.MultiMatchAtom(parsed.With.Value, currRs, ctxt);
				}
				else if (!parsed.With.HasValue && !WithPropMatcher.Specified) {
					// When both sides lack the property, the incoming result passes through
					// unchanged as the only candidate.
					rstEnum = MatchResult.SingleElementSequence(currRs);
				}
				else {
					// A presence mismatch on With means no combination can succeed, so the
					// sequence ends empty.
					yield break;
				}
				foreach (var ibs in rstEnum) {
					IEnumerable<IMatchResult> rst1Enum;
					currRs = ibs;
					if (parsed.Replacement.HasValue && ReplacementPropMatcher.Specified) {
						rst1Enum = ReplacementPropMatcher.Matcher.MultiMatchAtom(parsed.Replacement.Value, currRs, ctxt);
					}
					else if (!parsed.Replacement.HasValue && !ReplacementPropMatcher.Specified) {
						rst1Enum = MatchResult.SingleElementSequence(currRs);
					}
					else {
						// This break leaves the loop over With results, and since nothing follows
						// that loop, the whole sequence ends. The presence test does not depend on
						// the With result, so it would fail the same way for every remaining
						// candidate.
						break;
					}
					foreach (var ibs1 in rst1Enum) {
						IEnumerable<IMatchResult> rst2Enum;
						IEnumerable<IMatchResult> rst3Enum;
						currRs = ibs1;
						if (parsed.Randomized.HasValue && RandomizedPropMatcher.Specified) {
							rst2Enum = RandomizedPropMatcher.Matcher.MultiMatchAtom(parsed.Randomized.Value, currRs, ctxt);
						}
						else if (!parsed.Randomized.HasValue && !RandomizedPropMatcher.Specified) {
							rst2Enum = MatchResult.SingleElementSequence(currRs);
						}
						else {
							// A Randomized presence mismatch stops the whole enumeration, not just
							// this branch; results the caller has already received are unaffected.
							yield break;
						}
						foreach (var ibs2 in rst2Enum) {
							IEnumerable<IMatchResult> rst4Enum;
							currRs = ibs2;
							if (parsed.Allocation.HasValue && AllocationPropMatcher.Specified) {
								rst3Enum = AllocationPropMatcher.Matcher.MultiMatchAtom(parsed.Allocation.Value, currRs, ctxt);
							}
							else if (!parsed.Allocation.HasValue && !AllocationPropMatcher.Specified) {
								rst3Enum = MatchResult.SingleElementSequence(currRs);
							}
							else {
								yield break;
							}
							foreach (var ibs3 in rst3Enum) {
								currRs = ibs3;
								// Same Kind rule as in Match: the expected Kind must agree with
								// the node's, and only 1 and 2 select a value to match.
								if (parsed.SampleValue.Kind == SampleValuePropMatcher.Kind) {
									if (parsed.SampleValue.Kind == 1) {
										rst4Enum = SampleValuePropMatcher.Matcher.MultiMatchCompound(parsed.SampleValue.Value1, currRs, ctxt);
									}
									else if (parsed.SampleValue.Kind == 2) {
										rst4Enum = SampleValuePropMatcher.Matcher.MultiMatchCompound(parsed.SampleValue.Value2, currRs, ctxt);
									}
									else {
										yield break;
									}
								}
								else {
									yield break;
								}
								foreach (var ibs4 in rst4Enum) {
									currRs = ibs4;
									// Each yield is one complete assignment through all five
									// properties, carrying the bindings gathered along this path.
									yield return currRs;
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Emits text of the form "(TdSampleClause _: ((@`_.With` :…)&amp;(@`_.Replacement`
		/// :…)&amp;…&amp;(@`_.SampleValue` :…)))", where each "…" is written by that property's
		/// matcher. The parentheses must stay balanced: two close the property group, and the outer
		/// one closes the typed pattern.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSampleClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.With` :");
			WithPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Replacement` :");
			ReplacementPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Randomized` :");
			RandomizedPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Allocation` :");
			AllocationPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SampleValue` :");
			SampleValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a sample-sequence node by handing its Expr list to a single sequence matcher.
	/// </summary>
	public class TdSampleSequenceMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<SqlExpr> ExprPropMatcher;
		
		public TdSampleSequenceMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}
		
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSampleSequence) {
				IMatchResult sResult;
				var parsed = ((TdSampleSequence)compound);
				subResult = new MatchResult(true);
				// The sequence matcher is started at position 0 of the Expr list; how much of the
				// list it must consume is decided by that matcher.
				sResult = ExprPropMatcher.Match(0, parsed.Expr);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		/// <summary>
		/// For a node of another type, this yields an empty sequence rather than a failure result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSampleSequence) {
				var parsed = ((TdSampleSequence)compound);
				foreach (var ibs in ExprPropMatcher.MultiMatch(0, parsed.Expr, currRs, ctxt)) {
					currRs = ibs;
					yield return currRs;
				}
			}
		}
		
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSampleSequence _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a sample-when node by its Condition compound and then its ThenList expression
	/// sequence, in that order.
	/// </summary>
	public class TdSampleWhenMatcher : BaseTypeMatcher
	{
		private IMatcher ConditionPropMatcher;
		private ISeqMatcher<SqlExpr> ThenListPropMatcher;
		
		public TdSampleWhenMatcher(IMatcher ConditionPropMatcher, ISeqMatcher<SqlExpr> ThenListPropMatcher)
		{
			this.ConditionPropMatcher = ConditionPropMatcher;
			this.ThenListPropMatcher = ThenListPropMatcher;
		}
		
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSampleWhen) {
				IMatchResult sResult;
				var parsed = ((TdSampleWhen)compound);
				subResult = new MatchResult(true);
				// The condition is matched first; if it fails, ThenList is never examined.
				sResult = ConditionPropMatcher.MatchCompound(parsed.Condition);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				sResult = ThenListPropMatcher.Match(0, parsed.ThenList);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSampleWhen) {
				var parsed = ((TdSampleWhen)compound);
				// For each way the condition can match, the then-list is tried starting from the
				// result that condition match produced, so bindings made in the condition carry
				// into the list.
				foreach (var ibs in ConditionPropMatcher.MultiMatchCompound(parsed.Condition, currRs, ctxt)) {
					currRs = ibs;
					foreach (var ibs1 in ThenListPropMatcher.MultiMatch(0, parsed.ThenList, currRs, ctxt)) {
						currRs = ibs1;
						yield return currRs;
					}
				}
			}
		}
		
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSampleWhen _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Condition` :");
			ConditionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ThenList` :");
			ThenListPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a schema-property node by its PropertyName compound and then its PropertyValue
	/// compound.
	/// </summary>
	public class TdSchemaPropertyMatcher : BaseTypeMatcher
	{
		private IMatcher PropertyNamePropMatcher;
		private IMatcher PropertyValuePropMatcher;
		
		public TdSchemaPropertyMatcher(IMatcher PropertyNamePropMatcher, IMatcher PropertyValuePropMatcher)
		{
			this.PropertyNamePropMatcher = PropertyNamePropMatcher;
			this.PropertyValuePropMatcher = PropertyValuePropMatcher;
		}
		
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSchemaProperty) {
				IMatchResult sResult;
				var parsed = ((TdSchemaProperty)compound);
				subResult = new MatchResult(true);
				// The name is checked before the value, and a failing name returns its own result
				// without testing the value.
				sResult = PropertyNamePropMatcher.MatchCompound(parsed.PropertyName);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				sResult = PropertyValuePropMatcher.MatchCompound(parsed.PropertyValue);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSchemaProperty) {
				var parsed = ((TdSchemaProperty)compound);
				// Each successful name result becomes the starting point for matching the value,
				// and every name/value pairing that succeeds is yielded.
				foreach (var ibs in PropertyNamePropMatcher.MultiMatchCompound(parsed.PropertyName, currRs, ctxt)) {
					currRs = ibs;
					foreach (var ibs1 in PropertyValuePropMatcher.MultiMatchCompound(parsed.PropertyValue, currRs, ctxt)) {
						currRs = ibs1;
						yield return currRs;
					}
				}
			}
		}
		
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSchemaProperty _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.PropertyName` :");
			PropertyNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.PropertyValue` :");
			PropertyValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a schema-with node by its Properties list, using a sequence matcher over
	/// schema-property elements.
	/// </summary>
	public class TdSchemaWithMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<TdSchemaProperty> PropertiesPropMatcher;
		
		public TdSchemaWithMatcher(ISeqMatcher<TdSchemaProperty> PropertiesPropMatcher)
		{
			this.PropertiesPropMatcher = PropertiesPropMatcher;
		}
		
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSchemaWith) {
				IMatchResult sResult;
				var parsed = ((TdSchemaWith)compound);
				subResult = new MatchResult(true);
				// The whole property list goes to the sequence matcher from position 0;
				// per-element checks, such as a TdSchemaPropertyMatcher, live inside that matcher.
				sResult = PropertiesPropMatcher.Match(0, parsed.Properties);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSchemaWith) {
				var parsed = ((TdSchemaWith)compound);
				// Every alternative the sequence matcher produces is passed straight through to
				// the caller.
				foreach (var ibs in PropertiesPropMatcher.MultiMatch(0, parsed.Properties, currRs, ctxt)) {
					currRs = ibs;
					yield return currRs;
				}
			}
		}
		
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSchemaWith _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Properties` :");
			PropertiesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a select-body node by its three sequences: start options, columns and body clauses,
	/// in that order.
	/// </summary>
	public class TdSelectBodyMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsPropMatcher;
		private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher;
		private ISeqMatcher<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesPropMatcher;
		
		public TdSelectBodyMatcher(ISeqMatcher<Miberia.AnsiSql.AST.ISqlSelectBodyStartOption> StartOptionsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnsPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlSelectBodyClause> SelectBodyClausesPropMatcher)
		{
			this.StartOptionsPropMatcher = StartOptionsPropMatcher;
			this.ColumnsPropMatcher = ColumnsPropMatcher;
			this.SelectBodyClausesPropMatcher = SelectBodyClausesPropMatcher;
		}
		
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSelectBody) {
				IMatchResult sResult;
				var parsed = ((TdSelectBody)compound);
				subResult = new MatchResult(true);
				// The order is fixed: start options, then columns, then clauses; the first failure
				// is returned as is.
				sResult = StartOptionsPropMatcher.Match(0, parsed.StartOptions);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				sResult = ColumnsPropMatcher.Match(0, parsed.Columns);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				sResult = SelectBodyClausesPropMatcher.Match(0, parsed.SelectBodyClauses);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
		
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var currRs = currBs;
			if (compound is TdSelectBody) {
				var parsed = ((TdSelectBody)compound);
				// Nested enumeration: for instance, two ways to match the start options and one
				// way to match the columns give two attempts at matching the clauses, each
				// starting from a different running result.
				foreach (var ibs in StartOptionsPropMatcher.MultiMatch(0, parsed.StartOptions, currRs, ctxt)) {
					currRs = ibs;
					foreach (var ibs1 in ColumnsPropMatcher.MultiMatch(0, parsed.Columns, currRs, ctxt)) {
						currRs = ibs1;
						foreach (var ibs2 in SelectBodyClausesPropMatcher.MultiMatch(0, parsed.SelectBodyClauses, currRs, ctxt)) {
							currRs = ibs2;
							yield return currRs;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The textual pattern lists the three sequence properties in the same order in which they
		/// are matched.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdSelectBody _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.StartOptions` :");
			StartOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Columns` :");
			ColumnsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SelectBodyClauses` :");
			SelectBodyClausesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	public partial class TdSelectConsumeMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Required compound matchers for One and SelectBody; the three option matchers below cover
		/// the optional ordering, offset and fetch parts.
		/// </summary>
		private IMatcher OnePropMatcher;
		private IMatcher SelectBodyPropMatcher;
		private OptionMatcher OrderByPropMatcher;
		private OptionMatcher ResultOffsetPropMatcher;
		private OptionMatcher FetchFirstClausePropMatcher;
		
		public TdSelectConsumeMatcher(IMatcher OnePropMatcher, IMatcher SelectBodyPropMatcher, OptionMatcher OrderByPropMatcher, OptionMatcher ResultOffsetPropMatcher, OptionMatcher FetchFirstClausePropMatcher)
		{
			this.OnePropMatcher = OnePropMatcher;
			this.SelectBodyPropMatcher = SelectBodyPropMatcher;
			this.OrderByPropMatcher = OrderByPropMatcher;
			this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
			this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
		}
		
		/// <summary>
		/// Matches One and then SelectBody, then the three optional parts, returning the first
		/// failing sub-result or all of them combined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult subResult;
			if (compound is TdSelectConsume) {
				IMatchResult sResult;
				var parsed = ((TdSelectConsume)compound);
				subResult = new MatchResult(true);
				sResult = OnePropMatcher.MatchCompound(parsed.One);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				sResult = SelectBodyPropMatcher.MatchCompound(parsed.SelectBody);
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				// OrderBy, ResultOffset and FetchFirstClause are read through the node's
				// SqlSetQuery view rather than directly on the parsed node.
				var setQuery = (SqlSetQuery)parsed;
				// Same presence rule as for the sample-clause options, except that these values
				// are matched as compounds: present with a specified matcher means match, absent
				// with an unspecified matcher means success, and anything else fails.
				if (setQuery.OrderBy.HasValue && OrderByPropMatcher.Specified) {
					sResult = OrderByPropMatcher.Matcher.MatchCompound(setQuery.OrderBy.Value);
				}
				else if (!setQuery.OrderBy.HasValue && !OrderByPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				if (setQuery.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified) {
					sResult = ResultOffsetPropMatcher.Matcher.MatchCompound(setQuery.ResultOffset.Value);
				}
				else if (!setQuery.ResultOffset.HasValue && !ResultOffsetPropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
				if (setQuery.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified) {
					sResult = FetchFirstClausePropMatcher.Matcher.MatchCompound(setQuery.FetchFirstClause.Value);
				}
				else if (!setQuery.FetchFirstClause.HasValue && !FetchFirstClausePropMatcher.Specified) {
					sResult = new MatchResult(true);
				}
				else {
					sResult = MatchResult.Fail;
				}
				// FetchFirstClause is the last check; once it passes, the combined result covering
				// all five properties is returned.
				if(!sResult.Success)return sResult;
				subResult = subResult.Combine(sResult);
			}
			else {
				subResult = MatchResult.Fail;
			}
			return subResult;
		}
	}
}
