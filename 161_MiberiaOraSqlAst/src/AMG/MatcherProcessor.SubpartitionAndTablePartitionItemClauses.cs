/*
 * Builds tree-pattern matchers for Oracle subpartition and table-partition item nodes, one nested
 * matcher class per node type. Every matcher is handed its property sub-matchers through its
 * constructor and uses them in three ways. Match checks the node's runtime type, runs each
 * sub-matcher in declaration order, stops at the first failure and merges the successes.
 * MultiMatchCompound lazily yields every alternative binding state, threading the incoming state
 * through each sub-matcher in turn. GenerateMatchinePattern writes a textual form of the same
 * pattern into a shared StringBuilder, recursing into the sub-matchers.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast.AMG
{
	#region MatcherProcessor

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		
		public partial class OraSubPartitionOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Stores the choice matcher whose Kind selects which alternative of the option's
			/// property can match and whose inner Matcher tests that alternative's value.
			/// </summary>
			public OraSubPartitionOptionMatcher(ChoiceMatcher SubPartitionByRangeOrListOrHashPropMatcher)
			{
				this.SubPartitionByRangeOrListOrHashPropMatcher = SubPartitionByRangeOrListOrHashPropMatcher;
			}

			/// <summary>
			/// Gives a single yes/no answer: success only when the node is an OraSubPartitionOption
			/// and the chosen alternative matches.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSubPartitionOption))
					return MatchResult.Fail;

				var element = (OraSubPartitionOption)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The property is a two-way choice. If the node holds a different alternative than
				// the matcher expects, for example Kind 2 against a matcher built for Kind 1, the
				// match fails without consulting the inner matcher.
				if(element.SubPartitionByRangeOrListOrHash.Kind == SubPartitionByRangeOrListOrHashPropMatcher.Kind)
				{
					// Kind 1 reads Value1 and Kind 2 reads Value2, and both are matched as
					// compounds. No other Kind value has a branch.
					if(element.SubPartitionByRangeOrListOrHash.Kind == 1)
					{
						subResult = SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MatchCompound(element.SubPartitionByRangeOrListOrHash.Value1);
					}
					else if (element.SubPartitionByRangeOrListOrHash.Kind == 2)
					{
						subResult = SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MatchCompound(element.SubPartitionByRangeOrListOrHash.Value2);
					}
					else
					{
						// A Kind outside 1 and 2 fails even when the node and the matcher agree on
						// it.
						subResult = MatchResult.Fail;
					}
				}
				else
				{
					subResult = MatchResult.Fail;
				}
				// The failing sub-result itself is returned, not MatchResult.Fail, so whatever it
				// carries reaches the caller unchanged.
				if(!subResult.Success)
				{
					return subResult;
				}

				// Combining with the initial successful result gives a match that holds the
				// sub-matcher's bindings.
				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			/// <summary>
			/// Yields nothing when the node has the wrong type, when the Kinds differ, or when the
			/// Kind is neither 1 nor 2. Otherwise it yields each result the inner matcher produces,
			/// starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraSubPartitionOption)
				{
					var element = (OraSubPartitionOption)(compound);
				if(element.SubPartitionByRangeOrListOrHash.Kind == SubPartitionByRangeOrListOrHashPropMatcher.Kind)
				{
					if(element.SubPartitionByRangeOrListOrHash.Kind == 1)
					{
						foreach (var subResult in SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MultiMatchCompound(element.SubPartitionByRangeOrListOrHash.Value1, result, ctxt))
						{
							// Each yielded result becomes the state the enumeration carries on
							// from. Iteration is lazy, so the inner matcher runs only as far as
							// the caller enumerates.
							result = subResult;
							yield return result;
						}
					}
					else if (element.SubPartitionByRangeOrListOrHash.Kind == 2)
					{
						foreach (var subResult in SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MultiMatchCompound(element.SubPartitionByRangeOrListOrHash.Value2, result, ctxt))
						{
							result = subResult;
							yield return result;
						}
					}
				}
				}


			}

			/// <summary>
			/// Writes "(OraSubPartitionOption _: ((@`_.SubPartitionByRangeOrListOrHash` :" followed
			/// by the choice matcher's own text and then ")))". The bracket appends must stay
			/// balanced with the sub-matcher's output.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubPartitionOption _");
				builder.Append(": (");
				builder.Append("(");
				// The property label, the recursive call and the closing bracket share one line so
				// that each property appears as one bracketed group.
				builder.Append("@`_.SubPartitionByRangeOrListOrHash` :");SubPartitionByRangeOrListOrHashPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraSubpartitionSequenceOptions nodes on their single SubpartsSequence property,
		/// which is treated as one compound rather than as an element sequence.
		/// </summary>
		public class OraSubpartitionSequenceOptionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher applied to SubpartsSequence in all three operations.
			/// </summary>
			private IMatcher SubpartsSequencePropMatcher;

			public OraSubpartitionSequenceOptionsMatcher(IMatcher SubpartsSequencePropMatcher)
			{
				this.SubpartsSequencePropMatcher = SubpartsSequencePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSubpartitionSequenceOptions))
					return MatchResult.Fail;

				var element = (OraSubpartitionSequenceOptions)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The sub-matcher's result decides the outcome. On success it is merged into the
				// initial successful result, and on failure it is returned as is.
				subResult = SubpartsSequencePropMatcher.MatchCompound(element.SubpartsSequence);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraSubpartitionSequenceOptions)
				{
					var element = (OraSubpartitionSequenceOptions)(compound);
				// Passes the incoming state into the sub-matcher and re-yields each of its
				// results. A node of another type yields nothing.
				foreach (var subResult in SubpartsSequencePropMatcher.MultiMatchCompound(element.SubpartsSequence, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}

			/// <summary>
			/// Produces "(OraSubpartitionSequenceOptions _: ((@`_.SubpartsSequence` :" plus the
			/// sub-matcher's text plus ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionSequenceOptions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SubpartsSequence` :");SubpartsSequencePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraSubpartitionsOrSubpartitionTemplate nodes by their SubpartitionByHashOptions
		/// choice, using the same Kind-gated logic as the option matcher above, where both
		/// alternatives are compounds.
		/// </summary>
		public class OraSubpartitionsOrSubpartitionTemplateMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher SubpartitionByHashOptionsPropMatcher;

			public OraSubpartitionsOrSubpartitionTemplateMatcher(ChoiceMatcher SubpartitionByHashOptionsPropMatcher)
			{
				this.SubpartitionByHashOptionsPropMatcher = SubpartitionByHashOptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSubpartitionsOrSubpartitionTemplate))
					return MatchResult.Fail;

				var element = (OraSubpartitionsOrSubpartitionTemplate)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// A mismatch between the node's Kind and the matcher's Kind fails at once. Kind 1
				// tests Value1, Kind 2 tests Value2, and anything else fails.
				if(element.SubpartitionByHashOptions.Kind == SubpartitionByHashOptionsPropMatcher.Kind)
				{
					if(element.SubpartitionByHashOptions.Kind == 1)
					{
						subResult = SubpartitionByHashOptionsPropMatcher.Matcher.MatchCompound(element.SubpartitionByHashOptions.Value1);
					}
					else if (element.SubpartitionByHashOptions.Kind == 2)
					{
						subResult = SubpartitionByHashOptionsPropMatcher.Matcher.MatchCompound(element.SubpartitionByHashOptions.Value2);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
				}
				else
				{
					subResult = MatchResult.Fail;
				}
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraSubpartitionsOrSubpartitionTemplate)
				{
					var element = (OraSubpartitionsOrSubpartitionTemplate)(compound);
				// The multi-match version follows the same Kind gate but yields nothing instead of
				// returning a failure.
				if(element.SubpartitionByHashOptions.Kind == SubpartitionByHashOptionsPropMatcher.Kind)
				{
					if(element.SubpartitionByHashOptions.Kind == 1)
					{
						foreach (var subResult in SubpartitionByHashOptionsPropMatcher.Matcher.MultiMatchCompound(element.SubpartitionByHashOptions.Value1, result, ctxt))
						{
							result = subResult;
							yield return result;
						}
					}
					else if (element.SubpartitionByHashOptions.Kind == 2)
					{
						foreach (var subResult in SubpartitionByHashOptionsPropMatcher.Matcher.MultiMatchCompound(element.SubpartitionByHashOptions.Value2, result, ctxt))
						{
							result = subResult;
							yield return result;
						}
					}
				}
				}


			}

			/// <summary>
			/// Each property becomes an "@`_.Name` :" group holding the choice matcher's text,
			/// inside the type header "OraSubpartitionsOrSubpartitionTemplate _:".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionsOrSubpartitionTemplate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SubpartitionByHashOptions` :");SubpartitionByHashOptionsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraSubpartitionTemplate nodes by the choice in SubpartitonTemplateChoice. Unlike
		/// the other choice matchers here, its second alternative is an atom rather than a
		/// compound.
		/// </summary>
		public class OraSubpartitionTemplateMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher SubpartitonTemplateChoicePropMatcher;

			public OraSubpartitionTemplateMatcher(ChoiceMatcher SubpartitonTemplateChoicePropMatcher)
			{
				this.SubpartitonTemplateChoicePropMatcher = SubpartitonTemplateChoicePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraSubpartitionTemplate))
					return MatchResult.Fail;

				var element = (OraSubpartitionTemplate)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// As elsewhere, the node's Kind must equal the matcher's Kind before either
				// alternative is tested.
				if(element.SubpartitonTemplateChoice.Kind == SubpartitonTemplateChoicePropMatcher.Kind)
				{
					if(element.SubpartitonTemplateChoice.Kind == 1)
					{
						subResult = SubpartitonTemplateChoicePropMatcher.Matcher.MatchCompound(element.SubpartitonTemplateChoice.Value1);
					}
					else if (element.SubpartitonTemplateChoice.Kind == 2)
					{
						// Value2 is matched with MatchAtom, so the inner matcher must handle an
						// atom here, whereas Value1 goes through MatchCompound.
						subResult = SubpartitonTemplateChoicePropMatcher.Matcher.MatchAtom(element.SubpartitonTemplateChoice.Value2);
					}
					else
					{
						subResult = MatchResult.Fail;
					}
				}
				else
				{
					subResult = MatchResult.Fail;
				}
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraSubpartitionTemplate)
				{
					var element = (OraSubpartitionTemplate)(compound);
				if(element.SubpartitonTemplateChoice.Kind == SubpartitonTemplateChoicePropMatcher.Kind)
				{
					if(element.SubpartitonTemplateChoice.Kind == 1)
					{
						foreach (var subResult in SubpartitonTemplateChoicePropMatcher.Matcher.MultiMatchCompound(element.SubpartitonTemplateChoice.Value1, result, ctxt))
						{
							result = subResult;
							yield return result;
						}
					}
					else if (element.SubpartitonTemplateChoice.Kind == 2)
					{
						// The atom alternative is enumerated with MultiMatchAtom. Swapping it for
						// MultiMatchCompound would not fit the kind of value Value2 holds.
						foreach (var subResult in SubpartitonTemplateChoicePropMatcher.Matcher.MultiMatchAtom(element.SubpartitonTemplateChoice.Value2, result, ctxt))
						{
							result = subResult;
							yield return result;
						}
					}
				}
				}


			}

			/// <summary>
			/// The pattern text is the same for either alternative, because the choice matcher
			/// writes its own part.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraSubpartitionTemplate _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SubpartitonTemplateChoice` :");SubpartitonTemplateChoicePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraTableSubpartitioningClause nodes on two properties: an atom Keyword and a
		/// compound ColumnsList. Both must match.
		/// </summary>
		public class OraTableSubpartitioningClauseMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;
			private IMatcher ColumnsListPropMatcher;

			public OraTableSubpartitioningClauseMatcher(IMatcher KeywordPropMatcher, IMatcher ColumnsListPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ColumnsListPropMatcher = ColumnsListPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTableSubpartitioningClause))
					return MatchResult.Fail;

				var element = (OraTableSubpartitioningClause)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The keyword is checked first. A failure there returns before ColumnsList is
				// examined, so the columns matcher never runs on a clause whose keyword differs.
				subResult = KeywordPropMatcher.MatchAtom(element.Keyword);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				// Runs only after the keyword has matched. Its success is merged into the result
				// that already holds the keyword's bindings, so the final result carries both.
				subResult = ColumnsListPropMatcher.MatchCompound(element.ColumnsList);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			/// <summary>
			/// Enumerates the cross product of alternatives. For example, two keyword results, each
			/// with three column-list results, yield six states in keyword-major order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTableSubpartitioningClause)
				{
					var element = (OraTableSubpartitioningClause)(compound);
				// Each keyword result is the starting state for the column-list matcher, so
				// bindings made by the keyword are visible while the columns are matched.
				foreach (var subResult in KeywordPropMatcher.MultiMatchAtom(element.Keyword, result, ctxt))
				{
					result = subResult;
					foreach (var subResult2 in ColumnsListPropMatcher.MultiMatchCompound(element.ColumnsList, result, ctxt))
					{
						// Only states that have passed both properties are yielded. A keyword
						// alternative with no column-list match contributes nothing.
						result = subResult2;
						yield return result;
					}
				}


				}


			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTableSubpartitioningClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				// The "&" between the two bracketed property groups marks that both properties
				// must match. The output has the form "(OraTableSubpartitioningClause _:
				// ((@`_.Keyword` :K)&(@`_.ColumnsList` :C)))", where K and C are the sub-matchers'
				// text.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnsList` :");ColumnsListPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraTablePartitionDeferredSegmentItem nodes by passing their
		/// DeferredSegmentCreation compound to one sub-matcher.
		/// </summary>
		public class OraTablePartitionDeferredSegmentItemMatcher : BaseTypeMatcher
		{
			private IMatcher DeferredSegmentCreationPropMatcher;

			public OraTablePartitionDeferredSegmentItemMatcher(IMatcher DeferredSegmentCreationPropMatcher)
			{
				this.DeferredSegmentCreationPropMatcher = DeferredSegmentCreationPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTablePartitionDeferredSegmentItem))
					return MatchResult.Fail;

				var element = (OraTablePartitionDeferredSegmentItem)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The outcome is the sub-matcher's result, merged into the initial success when it
				// succeeds and returned directly when it fails.
				subResult = DeferredSegmentCreationPropMatcher.MatchCompound(element.DeferredSegmentCreation);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTablePartitionDeferredSegmentItem)
				{
					var element = (OraTablePartitionDeferredSegmentItem)(compound);
				// Re-yields each state the sub-matcher produces from the incoming one.
				foreach (var subResult in DeferredSegmentCreationPropMatcher.MultiMatchCompound(element.DeferredSegmentCreation, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTablePartitionDeferredSegmentItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DeferredSegmentCreation` :");DeferredSegmentCreationPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraTablePartitionDescriptionOptionItem nodes whose property is a sequence of
		/// OraTablePartitionDescriptionOption elements. Because the property is a sequence, it is
		/// matched through a sequence matcher rather than an IMatcher.
		/// </summary>
		public class OraTablePartitionDescriptionOptionItemMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Typed sequence matcher that decides how the element list is matched.
			/// </summary>
			private ISeqMatcher<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequencePropMatcher;

			public OraTablePartitionDescriptionOptionItemMatcher(ISeqMatcher<OraTablePartitionDescriptionOption> TableDescriptionOptionsSequencePropMatcher)
			{
				this.TableDescriptionOptionsSequencePropMatcher = TableDescriptionOptionsSequencePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTablePartitionDescriptionOptionItem))
					return MatchResult.Fail;

				var element = (OraTablePartitionDescriptionOptionItem)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The sequence matcher is called with 0 and the whole sequence, and its success or
				// failure decides this node's match.
				subResult = TableDescriptionOptionsSequencePropMatcher.Match(0, element.TableDescriptionOptionsSequence);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTablePartitionDescriptionOptionItem)
				{
					var element = (OraTablePartitionDescriptionOptionItem)(compound);
				// The multi-match form passes the same 0 and sequence, plus the running state and
				// context, and re-yields each alternative.
				foreach (var subResult in TableDescriptionOptionsSequencePropMatcher.MultiMatch(0, element.TableDescriptionOptionsSequence, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}

			/// <summary>
			/// The sequence matcher writes its own text inside the
			/// "@`_.TableDescriptionOptionsSequence` :" group.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTablePartitionDescriptionOptionItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableDescriptionOptionsSequence` :");TableDescriptionOptionsSequencePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraTablePartitionIlmClauseItem nodes by delegating their IlmClause compound to a
		/// single sub-matcher.
		/// </summary>
		public class OraTablePartitionIlmClauseItemMatcher : BaseTypeMatcher
		{
			private IMatcher IlmClausePropMatcher;

			public OraTablePartitionIlmClauseItemMatcher(IMatcher IlmClausePropMatcher)
			{
				this.IlmClausePropMatcher = IlmClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTablePartitionIlmClauseItem))
					return MatchResult.Fail;

				var element = (OraTablePartitionIlmClauseItem)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// A failing sub-result is returned directly. A success is merged into the starting
				// result.
				subResult = IlmClausePropMatcher.MatchCompound(element.IlmClause);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTablePartitionIlmClauseItem)
				{
					var element = (OraTablePartitionIlmClauseItem)(compound);
				// A node of another type yields no states, and otherwise every state of the
				// sub-matcher is passed through.
				foreach (var subResult in IlmClausePropMatcher.MultiMatchCompound(element.IlmClause, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}

			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTablePartitionIlmClauseItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IlmClause` :");IlmClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		/// <summary>
		/// Matches OraTablePartitionIndexingClauseItem nodes by delegating their IndexingClause
		/// compound to a single sub-matcher.
		/// </summary>
		public class OraTablePartitionIndexingClauseItemMatcher : BaseTypeMatcher
		{
			private IMatcher IndexingClausePropMatcher;

			public OraTablePartitionIndexingClauseItemMatcher(IMatcher IndexingClausePropMatcher)
			{
				this.IndexingClausePropMatcher = IndexingClausePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTablePartitionIndexingClauseItem))
					return MatchResult.Fail;

				var element = (OraTablePartitionIndexingClauseItem)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// The whole decision rests on this one sub-match.
				subResult = IndexingClausePropMatcher.MatchCompound(element.IndexingClause);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTablePartitionIndexingClauseItem)
				{
					var element = (OraTablePartitionIndexingClauseItem)(compound);
				// Threads the incoming state through the IndexingClause sub-matcher and yields
				// each result.
				foreach (var subResult in IndexingClausePropMatcher.MultiMatchCompound(element.IndexingClause, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}

			/// <summary>
			/// Emits "(OraTablePartitionIndexingClauseItem _: ((@`_.IndexingClause` :" plus the
			/// sub-matcher's text plus ")))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraTablePartitionIndexingClauseItem _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IndexingClause` :");IndexingClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		
		public partial class OraTablePartitionInmemoryClauseItemMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the InmemoryClause compound, used by both Match and MultiMatchCompound.
			/// </summary>
			private IMatcher InmemoryClausePropMatcher;

			public OraTablePartitionInmemoryClauseItemMatcher(IMatcher InmemoryClausePropMatcher)
			{
				this.InmemoryClausePropMatcher = InmemoryClausePropMatcher;
			}

			/// <summary>
			/// Succeeds only for OraTablePartitionInmemoryClauseItem nodes whose InmemoryClause
			/// satisfies the sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (!(compound is OraTablePartitionInmemoryClauseItem))
					return MatchResult.Fail;

				var element = (OraTablePartitionInmemoryClauseItem)(compound);

				IMatchResult compoundResult = new MatchResult(true);

				IMatchResult subResult;
				// As with the other single-property items, the first and only sub-result decides
				// the match.
				subResult = InmemoryClausePropMatcher.MatchCompound(element.InmemoryClause);
				if(!subResult.Success)
				{
					return subResult;
				}

				compoundResult = compoundResult.Combine(subResult);

				return compoundResult;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var result = currBs;

				if(compound is OraTablePartitionInmemoryClauseItem)
				{
					var element = (OraTablePartitionInmemoryClauseItem)(compound);
				// Yields each state the InmemoryClause matcher produces from the incoming state,
				// and yields nothing for other node types.
				foreach (var subResult in InmemoryClausePropMatcher.MultiMatchCompound(element.InmemoryClause, result, ctxt))
				{
					result = subResult;
					yield return result;
				}


				}


			}
		}
	}

	#endregion // MatcherProcessor


}
