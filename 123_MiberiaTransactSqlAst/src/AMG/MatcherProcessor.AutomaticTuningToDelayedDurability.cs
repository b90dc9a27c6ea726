/*
 * Matches T-SQL AST nodes for database options against patterns built from per-property matchers.
 * Each nested matcher class checks that the node has its own concrete type, then hands each
 * property to the sub-matcher it holds. Match returns one combined result and stops at the first
 * property that fails. MultiMatchCompound passes a binding set through the properties in
 * declaration order and yields every binding set that satisfies all of them.
 * GenerateMatchinePattern writes the same structure as text: one parenthesised "@`_.Property` :"
 * clause per property, joined with "&".
 */
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor
	: BaseMatcherProcessor
	{


		public partial class TSqlAutomaticTuningMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Single-result match for the choice-typed KeywordValue property, which is matched as
			/// an atom rather than a compound. A node of any other type fails outright.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlAutomaticTuning)
				{
					TSqlAutomaticTuning unit = (TSqlAutomaticTuning)compound;
					// The accumulator starts as an empty success, so with no sub-results the match
					// simply succeeds. Each passing property is folded into it with Combine.
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = MatchResult.Fail;
							
					// Choice dispatch. The node's Kind must equal the Kind the choice matcher was
					// built for. Kind 1 then matches Value1 and Kind 2 matches Value2, and any
					// other Kind fails. Example: a node of Kind 2 under a matcher of Kind 2 calls
					// MatchAtom(Value2). The same node under a matcher of Kind 1 fails without
					// calling the inner matcher.
					subResult = 
						(unit.KeywordValue.Kind == KeywordValuePropMatcher.Kind) ? 
							((unit.KeywordValue.Kind == 1) ? //Atom
								KeywordValuePropMatcher.Matcher.MatchAtom(unit.KeywordValue.Value1) :
								((unit.KeywordValue.Kind == 2) ?
									KeywordValuePropMatcher.Matcher.MatchAtom(unit.KeywordValue.Value2) :
										MatchResult.Fail)) : 
							MatchResult.Fail;
									
					// The failing sub-result itself is returned, not MatchResult.Fail, so whatever
					// it carries reaches the caller unchanged.
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
							
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// An iterator, so nothing runs, including the type test, until the caller enumerates
			/// it. A node of another type, or a Kind mismatch, yields an empty sequence rather than
			/// a failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlAutomaticTuning)
				{
					TSqlAutomaticTuning unit = (TSqlAutomaticTuning)compound;
					if(unit.KeywordValue.Kind == KeywordValuePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> res = null;
						// Same Kind-to-Value dispatch as in Match. An unexpected Kind gives an
						// empty sequence, which ends the enumeration without a yield.
						res = 
						(unit.KeywordValue.Kind == KeywordValuePropMatcher.Kind) ? 
							((unit.KeywordValue.Kind == 1) ? //Atom
								KeywordValuePropMatcher.Matcher.MultiMatchAtom(unit.KeywordValue.Value1, prevBindings, ctxt) :
								((unit.KeywordValue.Kind == 2) ?
									KeywordValuePropMatcher.Matcher.MultiMatchAtom(unit.KeywordValue.Value2, prevBindings, ctxt) :
											Enumerable.Empty<IMatchResult>())) :
										Enumerable.Empty<IMatchResult>();						
					// Each binding set produced by the choice's matcher is passed on as it is;
					// this matcher adds no bindings of its own.
					foreach(var match in res) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits the pattern text, for example "(TSqlAutomaticTuning _: ((@`_.KeywordValue`
			/// :&lt;choice pattern&gt;)))". The opening and closing Append calls must stay
			/// balanced, or the text for the surrounding pattern breaks.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlAutomaticTuning _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.KeywordValue` :");
				KeywordValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlAutomaticTuningMatcher




		public class TSqlChangeRetentionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the RetentionPeriod compound; KeywordPropMatcher below matches the Keyword
			/// atom.
			/// </summary>
			private IMatcher RetentionPeriodPropMatcher;
			private IMatcher KeywordPropMatcher;
			public TSqlChangeRetentionMatcher(  IMatcher RetentionPeriodPropMatcher ,   IMatcher KeywordPropMatcher ) 
			{
				this.RetentionPeriodPropMatcher = RetentionPeriodPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Checks RetentionPeriod first and then Keyword, returning at the first failure.
			/// Keyword is not examined when RetentionPeriod fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlChangeRetention)
				{
					TSqlChangeRetention unit = (TSqlChangeRetention)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					// RetentionPeriod is a compound node, so it goes through MatchCompound.
					// Keyword further down is an atom and goes through MatchAtom.
					subResult = RetentionPeriodPropMatcher.MatchCompound(unit.RetentionPeriod);
							
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Nested enumeration. For each binding set that RetentionPeriod accepts, Keyword is
			/// tried with that binding set as its input. Results therefore cover every combination
			/// of the two. Example: 2 RetentionPeriod bindings, each accepted by Keyword once, give
			/// 2 yields. Any RetentionPeriod binding that Keyword rejects gives nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlChangeRetention)
				{
					TSqlChangeRetention unit = (TSqlChangeRetention)compound;
					foreach(var match in RetentionPeriodPropMatcher.MultiMatchCompound(unit.RetentionPeriod, prevBindings, ctxt)) {
						prevBindings = match;
						// The inner matcher starts from the binding set the outer loop just
						// produced, so bindings made by RetentionPeriod constrain Keyword.
						foreach(var keywordMatch in KeywordPropMatcher.MultiMatchAtom(unit.Keyword, prevBindings, ctxt)) {
							prevBindings = keywordMatch;
							yield return prevBindings;
						} //For end
						} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Produces "(TSqlChangeRetention _: ((@`_.RetentionPeriod` :…)&amp;(@`_.Keyword`
			/// :…)))". The clauses appear in the same order the match methods test the properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlChangeRetention _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RetentionPeriod` :");
				RetentionPeriodPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlChangeRetentionMatcher




		public class TSqlChangeTrackingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the single Value compound of a TSqlChangeTracking node.
			/// </summary>
			private IMatcher ValuePropMatcher;
			public TSqlChangeTrackingMatcher(  IMatcher ValuePropMatcher ) 
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			/// <summary>
			/// Succeeds exactly when the node is a TSqlChangeTracking and its Value compound
			/// matches. The sub-result is folded into a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlChangeTracking)
				{
					TSqlChangeTracking unit = (TSqlChangeTracking)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = ValuePropMatcher.MatchCompound(unit.Value);
							
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields each binding set the Value matcher produces from currBs. It yields nothing
			/// when the type differs or Value does not match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlChangeTracking)
				{
					TSqlChangeTracking unit = (TSqlChangeTracking)compound;
					foreach(var match in ValuePropMatcher.MultiMatchCompound(unit.Value, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlChangeTracking _: ((@`_.Value` :…)))" around the Value matcher's own
			/// pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlChangeTracking _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlChangeTrackingMatcher




		public class TSqlChangeTrackingOnOffMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			/// <summary>
			/// Optional-property matcher. Specified says whether the pattern expects an OptionList,
			/// and Matcher matches it when it does.
			/// </summary>
			private OptionMatcher OptionListPropMatcher;
			public TSqlChangeTrackingOnOffMatcher(  IMatcher KeywordPropMatcher ,   OptionMatcher OptionListPropMatcher ) 
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.OptionListPropMatcher = OptionListPropMatcher;
			}
			/// <summary>
			/// Keyword must match first. OptionList is checked only after that.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlChangeTrackingOnOff)
				{
					TSqlChangeTrackingOnOff unit = (TSqlChangeTrackingOnOff)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					// Optional-property rule with three outcomes. If the node has an OptionList
					// and the pattern specifies one, the inner matcher decides. If both lack one,
					// it is a success that adds nothing. If only one side has it, the match fails.
					// Example: a node without OptionList under a pattern that specifies one gives
					// Fail.
					subResult =
						(unit.OptionList.HasValue && OptionListPropMatcher.Specified) ?
							OptionListPropMatcher.Matcher.MatchCompound(unit.OptionList.Value) :
							(!unit.OptionList.HasValue && !OptionListPropMatcher.Specified) ?
								new MatchResult(true) :
								MatchResult.Fail;
					
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Keyword bindings come first. Each binding set is then checked against OptionList
			/// under the same three-way optional rule.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlChangeTrackingOnOff)
				{
					TSqlChangeTrackingOnOff unit = (TSqlChangeTrackingOnOff)compound;
					foreach(var match in KeywordPropMatcher.MultiMatchAtom(unit.Keyword, prevBindings, ctxt)) {
						prevBindings = match;
						IEnumerable<IMatchResult> res = null;
						// When both sides lack an OptionList, SingleElementSequence passes the
						// current bindings through unchanged as one result. A one-sided option
						// gives an empty sequence, which drops that Keyword binding.
						res = (unit.OptionList.HasValue && OptionListPropMatcher.Specified) ?
							OptionListPropMatcher.Matcher.MultiMatchCompound(unit.OptionList.Value, prevBindings, ctxt) :
							(!unit.OptionList.HasValue && !OptionListPropMatcher.Specified) ?
								MatchResult.SingleElementSequence(prevBindings) :
								Enumerable.Empty<IMatchResult>();
						
						foreach(var optionMatch in res) {
							prevBindings = optionMatch;
							yield return prevBindings;
						} //For end
						} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// The OptionList clause is written through the optional matcher's own pattern method,
			/// so that matcher decides how the Specified and unspecified cases are spelled.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlChangeTrackingOnOff _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OptionList` :");
				OptionListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlChangeTrackingOnOffMatcher




		public class TSqlChangeTrackingOptionListMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matcher over the node's list of option entries, rather than a single-node
			/// matcher.
			/// </summary>
			private ISeqMatcher<ITSqlChangeTrackingOptionList> OptionListPropMatcher;
			public TSqlChangeTrackingOptionListMatcher(  ISeqMatcher<ITSqlChangeTrackingOptionList> OptionListPropMatcher ) 
			{
				this.OptionListPropMatcher = OptionListPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlChangeTrackingOptionList)
				{
					TSqlChangeTrackingOptionList unit = (TSqlChangeTrackingOptionList)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					// The whole OptionList is handed to the sequence matcher together with 0. The
					// sequence matcher alone decides how list length and order are matched.
					subResult = OptionListPropMatcher.Match(0, unit.OptionList);
								
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlChangeTrackingOptionList)
				{
					TSqlChangeTrackingOptionList unit = (TSqlChangeTrackingOptionList)compound;
					// Yields each binding set the sequence matcher produces for the list, given
					// the incoming bindings and the same 0 argument as Match.
					foreach(var match in OptionListPropMatcher.MultiMatch(0, unit.OptionList, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Writes the sequence matcher's pattern inside the "@`_.OptionList` :" clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlChangeTrackingOptionList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OptionList` :");
				OptionListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlChangeTrackingOptionListMatcher




		public class TSqlCleanupPolicyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the NumberValue compound of a cleanup policy node.
			/// </summary>
			private IMatcher NumberValuePropMatcher;
			public TSqlCleanupPolicyMatcher(  IMatcher NumberValuePropMatcher ) 
			{
				this.NumberValuePropMatcher = NumberValuePropMatcher;
			}
			/// <summary>
			/// Succeeds only for a TSqlCleanupPolicy whose NumberValue compound matches. A failing
			/// sub-result is returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlCleanupPolicy)
				{
					TSqlCleanupPolicy unit = (TSqlCleanupPolicy)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = NumberValuePropMatcher.MatchCompound(unit.NumberValue);
							
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes through every binding set the NumberValue matcher yields. A wrong node type
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlCleanupPolicy)
				{
					TSqlCleanupPolicy unit = (TSqlCleanupPolicy)compound;
					foreach(var match in NumberValuePropMatcher.MultiMatchCompound(unit.NumberValue, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlCleanupPolicy _: ((@`_.NumberValue` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCleanupPolicy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NumberValue` :");
				NumberValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlCleanupPolicyMatcher




		public class TSqlCompatibilityLevelOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the OptionValue compound.
			/// </summary>
			private IMatcher OptionValuePropMatcher;
			public TSqlCompatibilityLevelOptionMatcher(  IMatcher OptionValuePropMatcher ) 
			{
				this.OptionValuePropMatcher = OptionValuePropMatcher;
			}
			/// <summary>
			/// Type test followed by a single compound match on OptionValue.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlCompatibilityLevelOption)
				{
					TSqlCompatibilityLevelOption unit = (TSqlCompatibilityLevelOption)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = OptionValuePropMatcher.MatchCompound(unit.OptionValue);
							
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Streams the OptionValue matcher's binding sets. Each one starts from the caller's
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlCompatibilityLevelOption)
				{
					TSqlCompatibilityLevelOption unit = (TSqlCompatibilityLevelOption)compound;
					foreach(var match in OptionValuePropMatcher.MultiMatchCompound(unit.OptionValue, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlCompatibilityLevelOption _: ((@`_.OptionValue` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCompatibilityLevelOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OptionValue` :");
				OptionValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlCompatibilityLevelOptionMatcher




		public class TSqlContainmentMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Atom matcher for the node's Keyword.
			/// </summary>
			private IMatcher KeywordPropMatcher;
			public TSqlContainmentMatcher(  IMatcher KeywordPropMatcher ) 
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// The only property is the Keyword atom, so the result is that atom match folded into
			/// a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlContainment)
				{
					TSqlContainment unit = (TSqlContainment)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields each binding set from matching Keyword as an atom against currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlContainment)
				{
					TSqlContainment unit = (TSqlContainment)compound;
					foreach(var match in KeywordPropMatcher.MultiMatchAtom(unit.Keyword, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlContainment _: ((@`_.Keyword` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlContainment _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlContainmentMatcher




		public class TSqlCursorDefaultMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Atom matcher for the cursor default Keyword.
			/// </summary>
			private IMatcher KeywordPropMatcher;
			public TSqlCursorDefaultMatcher(  IMatcher KeywordPropMatcher ) 
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Same single-Keyword check as the containment matcher, but it accepts only
			/// TSqlCursorDefault nodes.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlCursorDefault)
				{
					TSqlCursorDefault unit = (TSqlCursorDefault)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields the Keyword atom's binding sets. A node of another type gives an empty
			/// sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlCursorDefault)
				{
					TSqlCursorDefault unit = (TSqlCursorDefault)compound;
					foreach(var match in KeywordPropMatcher.MultiMatchAtom(unit.Keyword, prevBindings, ctxt)) {
						prevBindings = match;
						yield return prevBindings;
					} //For end
					}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlCursorDefault _: ((@`_.Keyword` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlCursorDefault _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlCursorDefaultMatcher




		public class TSqlDefaultLanguageOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			/// <summary>
			/// Choice matcher for Value. Its Kind selects which alternative of the node's Value it
			/// accepts.
			/// </summary>
			private ChoiceMatcher ValuePropMatcher;
			public TSqlDefaultLanguageOptionMatcher(  IMatcher KeywordPropMatcher ,   ChoiceMatcher ValuePropMatcher ) 
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			/// <summary>
			/// Keyword is matched as an atom first. Value is then dispatched by Kind to a compound
			/// match, unlike the atom dispatch in the automatic tuning matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlDefaultLanguageOption)
				{
					TSqlDefaultLanguageOption unit = (TSqlDefaultLanguageOption)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					// Value must hold the same Kind as the choice matcher; Kind 1 uses Value1 and
					// Kind 2 uses Value2. Any other Kind, or a mismatch, fails after Keyword has
					// already matched.
					subResult =
						(unit.Value.Kind == ValuePropMatcher.Kind) ? 
							((unit.Value.Kind == 1) ?
								ValuePropMatcher.Matcher.MatchCompound(unit.Value.Value1) :
								((unit.Value.Kind == 2) ?
									ValuePropMatcher.Matcher.MatchCompound(unit.Value.Value2) :
										MatchResult.Fail)) : 
							MatchResult.Fail;
									
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
			/// <summary>
			/// For each Keyword binding, the Value alternative picked by Kind is enumerated
			/// starting from that binding. A Kind mismatch contributes no results for that Keyword
			/// binding.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, 
				IMatchResult currBs, 
				IMatchContext ctxt)
			{
				
				IMatchResult prevBindings = currBs;
				if (compound is TSqlDefaultLanguageOption)
				{
					TSqlDefaultLanguageOption unit = (TSqlDefaultLanguageOption)compound;
					foreach(var match in KeywordPropMatcher.MultiMatchAtom(unit.Keyword, prevBindings, ctxt)) {
						prevBindings = match;
						IEnumerable<IMatchResult> res = null;
						res = 
						(unit.Value.Kind == ValuePropMatcher.Kind) ? 
							((unit.Value.Kind == 1) ?
								ValuePropMatcher.Matcher.MultiMatchCompound(unit.Value.Value1, prevBindings, ctxt) :
								((unit.Value.Kind == 2) ?
									ValuePropMatcher.Matcher.MultiMatchCompound(unit.Value.Value2, prevBindings, ctxt) :
											Enumerable.Empty<IMatchResult>())) :
										Enumerable.Empty<IMatchResult>();						
					// Each binding set yielded here already includes the Keyword bindings, because
					// the Value matcher started from them.
					foreach(var valueMatch in res) {
						prevBindings = valueMatch;
						yield return prevBindings;
					} //For end
					}}
				} //End Multimatch Compound
				
			/// <summary>
			/// Emits "(TSqlDefaultLanguageOption _: ((@`_.Keyword` :…)&amp;(@`_.Value` :…)))". The
			/// Value clause holds the choice matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TSqlDefaultLanguageOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			
		} //Match class: TSqlDefaultLanguageOptionMatcher




		public partial class TSqlDelayedDurabilityMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Atom matcher for the delayed durability Keyword, set once by the constructor.
			/// </summary>
			private IMatcher KeywordPropMatcher;
			public TSqlDelayedDurabilityMatcher(  IMatcher KeywordPropMatcher ) 
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			/// <summary>
			/// Accepts only TSqlDelayedDurability nodes whose Keyword atom matches. The result is
			/// that atom match folded into a fresh success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				
				if (compound is TSqlDelayedDurability)
				{
					TSqlDelayedDurability unit = (TSqlDelayedDurability)compound;
					IMatchResult result = new MatchResult(true);
							
					IMatchResult subResult = null;
					subResult = KeywordPropMatcher.MatchAtom(unit.Keyword);
					if(!subResult.Success)
						return subResult;
							
					result = result.Combine(subResult);
					return result; 
				}
				
				return MatchResult.Fail;
			}
		} //Match class: TSqlDelayedDurabilityMatcher


	}
}
