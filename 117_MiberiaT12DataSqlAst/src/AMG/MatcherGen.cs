/*
 * Matches syntax-tree nodes for temporal DELETE, INSERT and MERGE statements, and a temporal
 * SELECT, against patterns built from child matchers. Each statement matcher holds an optional
 * ValidTime sub-matcher and a required sub-matcher for the wrapped statement. Match checks the
 * node type, then the ValidTime slot, then the wrapped statement, stopping at the first failure
 * and combining results otherwise. MultiMatchCompound follows the same path lazily, feeding each
 * ValidTime result into the wrapped-statement matcher and yielding every combination.
 * GenerateMatchinePattern writes the same structure as pattern text, placing its own fragments
 * around the text its sub-matchers append.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections.Immutable;
using Zenletia.Common.AST;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;


namespace Miberia.T12Data.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	/// <summary>
	/// Matches a TdTemporalDelete node by its optional ValidTime and its required Delete child.
	/// </summary>
	public class TdTemporalDeleteMatcher: BaseTypeMatcher {
		/// <summary>
		/// Specified says whether the pattern expects a ValidTime at all; only when it does is
		/// Matcher consulted.
		/// </summary>
		private OptionMatcher ValidTimePropMatcher;
		private IMatcher DeletePropMatcher;
		

		public TdTemporalDeleteMatcher(
			OptionMatcher ValidTimePropMatcher,
			IMatcher DeletePropMatcher
		) {
			this.ValidTimePropMatcher = ValidTimePropMatcher;
			this.DeletePropMatcher = DeletePropMatcher;
		}
		/// <summary>
		/// Builds a successful result, then folds in the ValidTime result and the Delete result
		/// with Combine, in that order.
		/// </summary>
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if(compound is TdTemporalDelete) {
				var CompoundConcreteCasted = (TdTemporalDelete)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				IMatchResult MatchResult;
				// A ValidTime is checked only when the node has one and the pattern asks for one.
				// Both absent counts as success, and any mismatch fails: a pattern without
				// ValidTime against a node that carries one gives Fail.
				if(CompoundConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					MatchResult = ValidTimePropMatcher.Matcher.MatchCompound(CompoundConcreteCasted.ValidTime.Value);
				}
				else {
					if(!CompoundConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				// Returns the failing child result itself rather than the accumulated result, so
				// Delete is never examined after a ValidTime failure.
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
				// Delete is required on the node, so it is always passed to its matcher with no
				// presence check.
				MatchResult = DeletePropMatcher.MatchCompound(CompoundConcreteCasted.Delete);
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
			}
			else {
				// A compound of any other type fails without touching the sub-matchers.
				result = MatchResult.Fail;
			}
			return result;
		}
		/// <summary>
		/// Enumerates every way the node can match, starting from the results already gathered in
		/// currBs. A compound of another type yields an empty sequence.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			TdTemporalDelete TdTemporalDeleteConcreteCasted;
			if(compound is TdTemporalDelete) {
				TdTemporalDeleteConcreteCasted = (TdTemporalDelete) compound;
				// The incoming results are the starting point for the ValidTime step, or pass
				// through unchanged when there is no ValidTime.
				var _ = currBs;
				IEnumerable<IMatchResult> ValidTimeResults;
				if(TdTemporalDeleteConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					ValidTimeResults = ValidTimePropMatcher.Matcher.MultiMatchCompound(TdTemporalDeleteConcreteCasted.ValidTime.Value, _, ctxt);
				}
				else {
					if(!TdTemporalDeleteConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						// When ValidTime is absent on both sides, the incoming results are wrapped
						// as a sequence so the Delete loop below still runs against them.
						ValidTimeResults = MatchResult.SingleElementSequence(_);
					}
					else {
						// A presence mismatch ends the sequence with no results, which is how
						// MultiMatchCompound reports failure.
						yield break;
					}
				}
				// Each ValidTime result is fed into the Delete matcher as its starting point, so
				// two ValidTime results and three Delete results per input can yield up to six
				// results.
				foreach(var __ in ValidTimeResults) {
					foreach(var ___ in DeletePropMatcher.MultiMatchCompound(TdTemporalDeleteConcreteCasted.Delete, __, ctxt)) {

						#line (441,12)-(441,24) 1 "MatcherGen.cs"
						yield return ___;

						#line hidden
						
					}
				}
			}
		}
		/// <summary>
		/// Writes text of the form (TdTemporalDelete _: ((@`_.ValidTime` :V)&amp;(@`_.Delete`
		/// :D))), where V and D are the text the two sub-matchers append. The opening and closing
		/// parentheses must stay balanced.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("TdTemporalDelete _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ValidTime` :");
			ValidTimePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Delete` :");
			DeletePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
	/// <summary>
	/// Works like the delete matcher, but with Insert as the required child; ValidTime follows the
	/// same presence rule.
	/// </summary>
	public class TdTemporalInsertMatcher: BaseTypeMatcher {
		private OptionMatcher ValidTimePropMatcher;
		private IMatcher InsertPropMatcher;
		

		public TdTemporalInsertMatcher(
			OptionMatcher ValidTimePropMatcher,
			IMatcher InsertPropMatcher
		) {
			this.ValidTimePropMatcher = ValidTimePropMatcher;
			this.InsertPropMatcher = InsertPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if(compound is TdTemporalInsert) {
				var CompoundConcreteCasted = (TdTemporalInsert)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				IMatchResult MatchResult;
				// Both present leads to the sub-matcher, both absent to success, and either side
				// alone to Fail.
				if(CompoundConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					MatchResult = ValidTimePropMatcher.Matcher.MatchCompound(CompoundConcreteCasted.ValidTime.Value);
				}
				else {
					if(!CompoundConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
				// Reached only after ValidTime succeeded; its failing result is returned as is.
				MatchResult = InsertPropMatcher.MatchCompound(CompoundConcreteCasted.Insert);
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
			}
			else {
				// Other node types fail here.
				result = MatchResult.Fail;
			}
			return result;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			TdTemporalInsert TdTemporalInsertConcreteCasted;
			if(compound is TdTemporalInsert) {
				TdTemporalInsertConcreteCasted = (TdTemporalInsert) compound;
				var _ = currBs;
				IEnumerable<IMatchResult> ValidTimeResults;
				if(TdTemporalInsertConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					ValidTimeResults = ValidTimePropMatcher.Matcher.MultiMatchCompound(TdTemporalInsertConcreteCasted.ValidTime.Value, _, ctxt);
				}
				else {
					if(!TdTemporalInsertConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						ValidTimeResults = MatchResult.SingleElementSequence(_);
					}
					else {
						// Ends with no results when only one side has a ValidTime.
						yield break;
					}
				}
				// Every ValidTime result starts its own run of the Insert matcher, and each Insert
				// result is yielded as it is found.
				foreach(var __ in ValidTimeResults) {
					foreach(var ___ in InsertPropMatcher.MultiMatchCompound(TdTemporalInsertConcreteCasted.Insert, __, ctxt)) {

						#line (839,12)-(839,24) 1 "MatcherGen.cs"
						yield return ___;

						#line hidden
						
					}
				}
			}
		}
		/// <summary>
		/// Produces (TdTemporalInsert _: ((@`_.ValidTime` :V)&amp;(@`_.Insert` :I))) with the
		/// sub-matcher text substituted.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("TdTemporalInsert _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ValidTime` :");
			ValidTimePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Insert` :");
			InsertPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
	/// <summary>
	/// Same structure as the delete and insert matchers, applied to TdTemporalMerge with its
	/// required Merge child.
	/// </summary>
	public class TdTemporalMergeMatcher: BaseTypeMatcher {
		private OptionMatcher ValidTimePropMatcher;
		private IMatcher MergePropMatcher;
		

		public TdTemporalMergeMatcher(
			OptionMatcher ValidTimePropMatcher,
			IMatcher MergePropMatcher
		) {
			this.ValidTimePropMatcher = ValidTimePropMatcher;
			this.MergePropMatcher = MergePropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult result;
			if(compound is TdTemporalMerge) {
				var CompoundConcreteCasted = (TdTemporalMerge)compound;
				result = new Zenletia.Common.Tools.Matching.MatchResult(true);
				IMatchResult MatchResult;
				// The node's ValidTime and the pattern's Specified flag must agree. When both are
				// set, the value is matched; when both are unset, the step succeeds.
				if(CompoundConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					MatchResult = ValidTimePropMatcher.Matcher.MatchCompound(CompoundConcreteCasted.ValidTime.Value);
				}
				else {
					if(!CompoundConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						MatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else {
						MatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
				}
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
				// Merge is checked second, so its result is combined after the ValidTime result.
				MatchResult = MergePropMatcher.MatchCompound(CompoundConcreteCasted.Merge);
				if(!MatchResult.Success) {
					return MatchResult;
				}
				result = result.Combine(MatchResult);
			}
			else {
				result = MatchResult.Fail;
			}
			return result;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			TdTemporalMerge TdTemporalMergeConcreteCasted;
			if(compound is TdTemporalMerge) {
				TdTemporalMergeConcreteCasted = (TdTemporalMerge) compound;
				var _ = currBs;
				IEnumerable<IMatchResult> ValidTimeResults;
				if(TdTemporalMergeConcreteCasted.ValidTime.HasValue&&ValidTimePropMatcher.Specified) {
					ValidTimeResults = ValidTimePropMatcher.Matcher.MultiMatchCompound(TdTemporalMergeConcreteCasted.ValidTime.Value, _, ctxt);
				}
				else {
					if(!TdTemporalMergeConcreteCasted.ValidTime.HasValue&&!ValidTimePropMatcher.Specified) {
						// Wraps the incoming results so the Merge loop still runs when ValidTime
						// is absent on both sides.
						ValidTimeResults = MatchResult.SingleElementSequence(_);
					}
					else {
						yield break;
					}
				}
				foreach(var __ in ValidTimeResults) {
					// The results are the nested product of the ValidTime and Merge matches,
					// produced lazily.
					foreach(var ___ in MergePropMatcher.MultiMatchCompound(TdTemporalMergeConcreteCasted.Merge, __, ctxt)) {

						#line (1237,12)-(1237,24) 1 "MatcherGen.cs"
						yield return ___;

						#line hidden
						
					}
				}
			}
		}
		/// <summary>
		/// Produces (TdTemporalMerge _: ((@`_.ValidTime` :V)&amp;(@`_.Merge` :M))) with each
		/// sub-matcher's text filled in.
		/// </summary>
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("TdTemporalMerge _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ValidTime` :");
			ValidTimePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Merge` :");
			MergePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		}
	public partial class TdTemporalSelectMatcher: BaseTypeMatcher {
		/// <summary>
		/// Optional time-option clause; as with ValidTime above, Specified tells whether the
		/// pattern expects one.
		/// </summary>
		private OptionMatcher TimeOptionExpressionPropMatcher;
		/// <summary>
		/// The only required child here, which is why it is a plain IMatcher rather than an
		/// OptionMatcher.
		/// </summary>
		private IMatcher SelectPropMatcher;
		/// <summary>
		/// The ORDER BY, offset and fetch-first clauses are each optional, so each is held in an
		/// OptionMatcher.
		/// </summary>
		private OptionMatcher OrderByPropMatcher;
		private OptionMatcher ResultOffsetPropMatcher;
		private OptionMatcher FetchFirstClausePropMatcher;
		

		/// <summary>
		/// Stores the five sub-matchers as given, without checks; their order matches the field
		/// order above.
		/// </summary>
		public TdTemporalSelectMatcher(
			OptionMatcher TimeOptionExpressionPropMatcher,
			IMatcher SelectPropMatcher,
			OptionMatcher OrderByPropMatcher,
			OptionMatcher ResultOffsetPropMatcher,
			OptionMatcher FetchFirstClausePropMatcher
		) {
			this.TimeOptionExpressionPropMatcher = TimeOptionExpressionPropMatcher;
			this.SelectPropMatcher = SelectPropMatcher;
			this.OrderByPropMatcher = OrderByPropMatcher;
			this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
			this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
		}
		}
	}
}
