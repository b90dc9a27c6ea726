/*
 * Matches Snowflake syntax tree nodes, with one matcher class per node type and one sub-matcher
 * per property of that node. Match gives a single result: it checks the node type, runs each
 * property's sub-matcher in a fixed order, returns the first failed sub-result as soon as it
 * appears, and otherwise merges all successes with Combine. MultiMatchCompound instead lazily
 * lists every way the properties can match, using one nested loop per property and handing each
 * partial result on to the next property's matcher. GenerateMatchinePattern writes the same
 * structure as text, listing the properties in the same order the matching methods use. Optional
 * properties go through an OptionMatcher and match only when the node's value and the matcher
 * agree on whether a value is present.
 */
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Script.Ast;
using System.Linq;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	using Miberia.SnowFlake.Sql.Ast;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SfListMatcher : BaseTypeMatcher
		{
			 /// <summary>
			 /// Lists every combined result for an SfList: each StagePath result becomes the
			 /// starting state for matching PatternOption, so bindings made on StagePath are
			 /// visible to PatternOption.
			 /// </summary>
			 public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Starts from the caller's partial result, so any bindings made earlier in an
				// enclosing match carry through.
				IMatchResult rbs = currBs;
				// For any other node type, nothing is yielded, so the caller sees an empty
				// sequence rather than a failure value.
				if (compound is SfList)
				{
					var realCompound = (SfList)compound;
					foreach (var rbsStagePathPropMatcher in StagePathPropMatcher.MultiMatchCompound (realCompound.StagePath, rbs, ctxt))
					{
						rbs = rbsStagePathPropMatcher;
						IEnumerable<IMatchResult> rbsPatternOptionPropMatcherChoiceIntoPatternOptionPropMatcher;
						// Presence must agree: a value and a specified matcher delegate to the
						// matcher; no value and no matcher pass; any other pairing fails.
						if (realCompound.PatternOption.HasValue && PatternOptionPropMatcher.Specified)
						{
							rbsPatternOptionPropMatcherChoiceIntoPatternOptionPropMatcher = PatternOptionPropMatcher.Matcher.MultiMatchCompound (realCompound.PatternOption.Value, rbs, ctxt);
						}
						else if (!realCompound.PatternOption.HasValue && !PatternOptionPropMatcher.Specified)
						{
							// When both sides are absent, the current result is passed on
							// unchanged as the only choice.
							rbsPatternOptionPropMatcherChoiceIntoPatternOptionPropMatcher = MatchResult.SingleElementSequence(rbs);
						}
						else
						{
							// The presence check reads only the node and the matcher, never rbs,
							// so a mismatch shows up on the first StagePath result; leaving the
							// loop there means no result is ever yielded.
							break;
						}
						foreach (var rbsPatternOptionPropMatcher in rbsPatternOptionPropMatcherChoiceIntoPatternOptionPropMatcher)
						{
							rbs = rbsPatternOptionPropMatcher;
							// Results are produced lazily, so a caller that stops after the first
							// result never runs the remaining branches.
							yield return rbs;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(SfList _: ((@`_.StagePath` :S)&amp;(@`_.PatternOption` :P)))", where S and
			/// P are the texts the two property matchers append in turn.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfList _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StagePath` :");
				StagePathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The "&" joins the property clauses, and each clause is labelled with the
				// property path it applies to.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PatternOption` :");
				PatternOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfMaxDataExtensionTime by its single Days property, which is treated as an atom
		/// rather than a compound.
		/// </summary>
		public class SfMaxDataExtensionTimeMatcher : BaseTypeMatcher
		{
			private IMatcher DaysPropMatcher;

			public SfMaxDataExtensionTimeMatcher (IMatcher DaysPropMatcher)
			{
				this.DaysPropMatcher = DaysPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfMaxDataExtensionTime)
				{
					var realCompound = (SfMaxDataExtensionTime)compound;
					// The match starts as a success, so with no failing property, Combine returns
					// a success that holds the sub-matcher's bindings.
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// Days goes through the atom entry point, so the sub-matcher must be able to
					// match leaf values.
					subMatch = DaysPropMatcher.MatchAtom(realCompound.Days);
					if (!subMatch.Success)
					{
						// The sub-matcher's own failure is returned, not MatchResult.Fail, so
						// whatever detail it carries reaches the caller.
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				// Any other node type fails here. The multi-match version yields nothing instead.
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfMaxDataExtensionTime)
				{
					var realCompound = (SfMaxDataExtensionTime)compound;
					// Each Days result is yielded as it comes, so the number of results equals the
					// number of ways Days matches.
					foreach (var rbsDaysPropMatcher in DaysPropMatcher.MultiMatchAtom (realCompound.Days, rbs, ctxt))
					{
						rbs = rbsDaysPropMatcher;
						yield return rbs;
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfMaxDataExtensionTime _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Days` :");
				DaysPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfNameExprGetOption by its compound Value property. It follows the same steps as
		/// the put-option matcher below and differs only in the node type it accepts.
		/// </summary>
		public class SfNameExprGetOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public SfNameExprGetOptionMatcher (IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfNameExprGetOption)
				{
					var realCompound = (SfNameExprGetOption)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// Value is a compound, so it goes through MatchCompound, unlike the atom Days
					// above.
					subMatch = ValuePropMatcher.MatchCompound(realCompound.Value);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfNameExprGetOption)
				{
					var realCompound = (SfNameExprGetOption)compound;
					// Each Value result is passed through unchanged, so this node adds no bindings
					// of its own.
					foreach (var rbsValuePropMatcher in ValuePropMatcher.MultiMatchCompound (realCompound.Value, rbs, ctxt))
					{
						rbs = rbsValuePropMatcher;
						yield return rbs;
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Produces "(SfNameExprGetOption _: ((@`_.Value` :V)))", where V is the text of
				// the Value matcher.
				builder.Append("(");
				builder.Append("SfNameExprGetOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfNameExprPutOption by its compound Value property, in the same way as the
		/// get-option matcher.
		/// </summary>
		public class SfNameExprPutOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public SfNameExprPutOptionMatcher (IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfNameExprPutOption)
				{
					var realCompound = (SfNameExprPutOption)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					subMatch = ValuePropMatcher.MatchCompound(realCompound.Value);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfNameExprPutOption)
				{
					var realCompound = (SfNameExprPutOption)compound;
					// Each Value result continues from the caller's partial result and is yielded
					// directly.
					foreach (var rbsValuePropMatcher in ValuePropMatcher.MultiMatchCompound (realCompound.Value, rbs, ctxt))
					{
						rbs = rbsValuePropMatcher;
						yield return rbs;
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfNameExprPutOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfObjectConstruct by its atom Name first, then by its compound
		/// JsonObjectContent.
		/// </summary>
		public class SfObjectConstructMatcher : BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher JsonObjectContentPropMatcher;

			public SfObjectConstructMatcher (IMatcher NamePropMatcher,
								IMatcher JsonObjectContentPropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.JsonObjectContentPropMatcher = JsonObjectContentPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfObjectConstruct)
				{
					var realCompound = (SfObjectConstruct)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// Name is checked first, so when it fails, JsonObjectContent is never
					// examined.
					subMatch = NamePropMatcher.MatchAtom(realCompound.Name);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					// In the single-result path, the content matcher does not see Name's result.
					// The two are merged only afterward, by Combine.
					subMatch = JsonObjectContentPropMatcher.MatchCompound(realCompound.JsonObjectContent);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfObjectConstruct)
				{
					var realCompound = (SfObjectConstruct)compound;
					// Name results drive the outer loop. With 2 Name results and 3 content results
					// for each, up to 6 results come out, all of the first Name result's before
					// any of the second's.
					foreach (var rbsNamePropMatcher in NamePropMatcher.MultiMatchAtom (realCompound.Name, rbs, ctxt))
					{
						rbs = rbsNamePropMatcher;
						// The content matcher receives the Name result as its start, so bindings
						// made on Name constrain or extend those made on the content.
						foreach (var rbsJsonObjectContentPropMatcher in JsonObjectContentPropMatcher.MultiMatchCompound (realCompound.JsonObjectContent, rbs, ctxt))
						{
							rbs = rbsJsonObjectContentPropMatcher;
							yield return rbs;
						}
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Property clauses are written in the order Name, then JsonObjectContent, which is
				// the same order the matching methods use.
				builder.Append("(");
				builder.Append("SfObjectConstruct _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.JsonObjectContent` :");
				JsonObjectContentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfObjectConstructEntry by its Key, then its Value, both treated as compounds.
		/// </summary>
		public class SfObjectConstructEntryMatcher : BaseTypeMatcher
		{
			private IMatcher KeyPropMatcher;
			private IMatcher ValuePropMatcher;

			public SfObjectConstructEntryMatcher (IMatcher KeyPropMatcher,
								IMatcher ValuePropMatcher)
			{
				this.KeyPropMatcher = KeyPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfObjectConstructEntry)
				{
					var realCompound = (SfObjectConstructEntry)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// A failure on Key returns at once, so Value is only matched for entries whose
					// key already fits.
					subMatch = KeyPropMatcher.MatchCompound(realCompound.Key);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					subMatch = ValuePropMatcher.MatchCompound(realCompound.Value);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfObjectConstructEntry)
				{
					var realCompound = (SfObjectConstructEntry)compound;
					// The Key results form the outer loop, and every Value result is built on top
					// of one of them.
					foreach (var rbsKeyPropMatcher in KeyPropMatcher.MultiMatchCompound (realCompound.Key, rbs, ctxt))
					{
						rbs = rbsKeyPropMatcher;
						foreach (var rbsValuePropMatcher in ValuePropMatcher.MultiMatchCompound (realCompound.Value, rbs, ctxt))
						{
							rbs = rbsValuePropMatcher;
							yield return rbs;
						}
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfObjectConstructEntry _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Key` :");
				KeyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfParameterDeclaration. Name, ParameterMode and DefaultClause are optional and
		/// must agree in presence with their OptionMatcher, while DataType is always matched.
		/// </summary>
		public class SfParameterDeclarationMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher carries a Specified flag and, when set, the inner Matcher that is
			/// used for a present value.
			/// </summary>
			private OptionMatcher NamePropMatcher;
			private OptionMatcher ParameterModePropMatcher;
			private IMatcher DataTypePropMatcher;
			private OptionMatcher DefaultClausePropMatcher;

			public SfParameterDeclarationMatcher (OptionMatcher NamePropMatcher,
								OptionMatcher ParameterModePropMatcher,
								IMatcher DataTypePropMatcher,
								OptionMatcher DefaultClausePropMatcher)
			{
				this.NamePropMatcher = NamePropMatcher;
				this.ParameterModePropMatcher = ParameterModePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfParameterDeclaration)
				{
					var realCompound = (SfParameterDeclaration)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// An example: a parameter with no name and a matcher whose Name is unspecified
					// passes at the second branch and binds nothing; if Name were specified, the
					// third branch would fail the whole match.
					if (realCompound.Name.HasValue && NamePropMatcher.Specified)
					{
						subMatch = NamePropMatcher.Matcher.MatchCompound(realCompound.Name.Value);
					}
					else if (!realCompound.Name.HasValue && !NamePropMatcher.Specified)
					{
						subMatch = new MatchResult(true);
					}
					else
					{
						// A presence mismatch fails with the generic MatchResult.Fail, because no
						// sub-matcher was run that could give a more specific failure.
						subMatch = MatchResult.Fail;
					}
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					if (realCompound.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
					{
						subMatch = ParameterModePropMatcher.Matcher.MatchCompound(realCompound.ParameterMode.Value);
					}
					else if (!realCompound.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
					{
						subMatch = new MatchResult(true);
					}
					else
					{
						subMatch = MatchResult.Fail;
					}
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					// DataType is required on the node, so it is matched directly with no presence
					// check.
					subMatch = DataTypePropMatcher.MatchCompound(realCompound.DataType);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					// The default clause is checked last, so a parameter whose DefaultClause
					// presence differs from the matcher's still goes through Name, ParameterMode
					// and DataType before it fails.
					if (realCompound.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
					{
						subMatch = DefaultClausePropMatcher.Matcher.MatchCompound(realCompound.DefaultClause.Value);
					}
					else if (!realCompound.DefaultClause.HasValue && !DefaultClausePropMatcher.Specified)
					{
						subMatch = new MatchResult(true);
					}
					else
					{
						subMatch = MatchResult.Fail;
					}
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Nests the loops in the order Name, ParameterMode, DataType, DefaultClause. Each
			/// level starts from the result of the level above it, and only fully matched
			/// combinations are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfParameterDeclaration)
				{
					var realCompound = (SfParameterDeclaration)compound;
					IEnumerable<IMatchResult> rbsNamePropMatcherChoiceIntoNamePropMatcher;
					if (realCompound.Name.HasValue && NamePropMatcher.Specified)
					{
						rbsNamePropMatcherChoiceIntoNamePropMatcher = NamePropMatcher.Matcher.MultiMatchCompound (realCompound.Name.Value, rbs, ctxt);
					}
					else if (!realCompound.Name.HasValue && !NamePropMatcher.Specified)
					{
						rbsNamePropMatcherChoiceIntoNamePropMatcher = MatchResult.SingleElementSequence(rbs);
					}
					else
					{
						// A Name presence mismatch ends the enumeration before anything is
						// matched, so the caller receives an empty sequence.
						yield break;
					}
					foreach (var rbsNamePropMatcher in rbsNamePropMatcherChoiceIntoNamePropMatcher)
					{
						rbs = rbsNamePropMatcher;
						IEnumerable<IMatchResult> rbsParameterModePropMatcherChoiceIntoParameterModePropMatcher;
						if (realCompound.ParameterMode.HasValue && ParameterModePropMatcher.Specified)
						{
							rbsParameterModePropMatcherChoiceIntoParameterModePropMatcher = ParameterModePropMatcher.Matcher.MultiMatchCompound (realCompound.ParameterMode.Value, rbs, ctxt);
						}
						else if (!realCompound.ParameterMode.HasValue && !ParameterModePropMatcher.Specified)
						{
							rbsParameterModePropMatcherChoiceIntoParameterModePropMatcher = MatchResult.SingleElementSequence(rbs);
						}
						else
						{
							// Leaving the Name loop here reaches the end of the method, so the
							// effect is the same as yield break: no results.
							break;
						}
						foreach (var rbsParameterModePropMatcher in rbsParameterModePropMatcherChoiceIntoParameterModePropMatcher)
						{
							rbs = rbsParameterModePropMatcher;
							foreach (var rbsDataTypePropMatcher in DataTypePropMatcher.MultiMatchCompound (realCompound.DataType, rbs, ctxt))
							{
								rbs = rbsDataTypePropMatcher;
								IEnumerable<IMatchResult> rbsDefaultClausePropMatcherChoiceIntoDefaultClausePropMatcher;
								if (realCompound.DefaultClause.HasValue && DefaultClausePropMatcher.Specified)
								{
									rbsDefaultClausePropMatcherChoiceIntoDefaultClausePropMatcher = DefaultClausePropMatcher.Matcher.MultiMatchCompound (realCompound.DefaultClause.Value, rbs, ctxt);
								}
								else if (!realCompound.DefaultClause.HasValue && !DefaultClausePropMatcher.Specified)
								{
									rbsDefaultClausePropMatcherChoiceIntoDefaultClausePropMatcher = MatchResult.SingleElementSequence(rbs);
								}
								else
								{
									// The presence check does not depend on rbs, so a mismatch
									// would fail for every combination. Stopping the whole
									// enumeration therefore loses no valid result.
									yield break;
								}
								foreach (var rbsDefaultClausePropMatcher in rbsDefaultClausePropMatcherChoiceIntoDefaultClausePropMatcher)
								{
									rbs = rbsDefaultClausePropMatcher;
									yield return rbs;
								}
							}
						}
					}
				}
			}

			 /// <summary>
			 /// Optional properties are written by their OptionMatcher, which supplies its own text
			 /// for both the specified and the unspecified case.
			 /// </summary>
			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfParameterDeclaration _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterMode` :");
				ParameterModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DefaultClause` :");
				DefaultClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfPipeStatement by its Source, then its Consumer, both treated as compounds.
		/// </summary>
		public class SfPipeStatementMatcher : BaseTypeMatcher
		{
			private IMatcher SourcePropMatcher;
			private IMatcher ConsumerPropMatcher;

			public SfPipeStatementMatcher (IMatcher SourcePropMatcher,
								IMatcher ConsumerPropMatcher)
			{
				this.SourcePropMatcher = SourcePropMatcher;
				this.ConsumerPropMatcher = ConsumerPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfPipeStatement)
				{
					var realCompound = (SfPipeStatement)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// Source is matched first. When it fails, Consumer is skipped and Source's
					// failure is returned.
					subMatch = SourcePropMatcher.MatchCompound(realCompound.Source);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					subMatch = ConsumerPropMatcher.MatchCompound(realCompound.Consumer);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfPipeStatement)
				{
					var realCompound = (SfPipeStatement)compound;
					// Each Source result seeds the Consumer match, so the results are the
					// Source–Consumer pairs that succeed together.
					foreach (var rbsSourcePropMatcher in SourcePropMatcher.MultiMatchCompound (realCompound.Source, rbs, ctxt))
					{
						rbs = rbsSourcePropMatcher;
						foreach (var rbsConsumerPropMatcher in ConsumerPropMatcher.MultiMatchCompound (realCompound.Consumer, rbs, ctxt))
						{
							rbs = rbsConsumerPropMatcher;
							yield return rbs;
						}
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfPipeStatement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Source` :");
				SourcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Consumer` :");
				ConsumerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches SfProcedureJsBody by its compound ProcedureBody property, delegating the whole
		/// body to a single sub-matcher.
		/// </summary>
		public class SfProcedureJsBodyMatcher : BaseTypeMatcher
		{
			private IMatcher ProcedureBodyPropMatcher;

			public SfProcedureJsBodyMatcher (IMatcher ProcedureBodyPropMatcher)
			{
				this.ProcedureBodyPropMatcher = ProcedureBodyPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfProcedureJsBody)
				{
					var realCompound = (SfProcedureJsBody)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					subMatch = ProcedureBodyPropMatcher.MatchCompound(realCompound.ProcedureBody);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound (ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult rbs = currBs;
				if (compound is SfProcedureJsBody)
				{
					var realCompound = (SfProcedureJsBody)compound;
					// Each body result is yielded as it comes, continuing from the caller's
					// partial result.
					foreach (var rbsProcedureBodyPropMatcher in ProcedureBodyPropMatcher.MultiMatchCompound (realCompound.ProcedureBody, rbs, ctxt))
					{
						rbs = rbsProcedureBodyPropMatcher;
						yield return rbs;
					}
				}
			}

			 public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfProcedureJsBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ProcedureBody` :");
				ProcedureBodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class SfPutMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// File and Stage are compounds, each with one matcher, while Options is a list of
			/// SfPutOption and is matched by a sequence matcher.
			/// </summary>
			private IMatcher FilePropMatcher;
			private IMatcher StagePropMatcher;
			private ISeqMatcher<SfPutOption> OptionsPropMatcher;

			/// <summary>
			/// Takes one matcher per property, in the order the properties are checked: File,
			/// Stage, then Options.
			/// </summary>
			public SfPutMatcher (IMatcher FilePropMatcher,
								IMatcher StagePropMatcher,
								ISeqMatcher<SfPutOption> OptionsPropMatcher)
			{
				this.FilePropMatcher = FilePropMatcher;
				this.StagePropMatcher = StagePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SfPut)
				{
					var realCompound = (SfPut)compound;
					IMatchResult rbs = new MatchResult(true);
					var subMatch = default(IMatchResult);
					// File is checked before Stage, and the first failure between them is returned
					// unchanged.
					subMatch = FilePropMatcher.MatchCompound(realCompound.File);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					subMatch = StagePropMatcher.MatchCompound(realCompound.Stage);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					rbs = rbs.Combine(subMatch);

					// The sequence matcher starts at position 0 of the Options list, and it is
					// reached only after File and Stage have both matched.
					subMatch = OptionsPropMatcher.Match(0, realCompound.Options);
					if (!subMatch.Success)
					{
						return subMatch;
					}
					// Merges the Options result with the File and Stage results, so the returned
					// result holds the bindings from all three.
					rbs = rbs.Combine(subMatch);

					return rbs;
				}
				return MatchResult.Fail;
			}
		}
	}
}
