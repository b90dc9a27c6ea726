/*
 * Pattern matchers for the collect-statistics syntax nodes: each matcher checks that a compound is
 * of its own node type, then tests that node's properties in a fixed order with sub-matchers
 * passed in from outside. Optional properties follow one rule throughout: a present value with a
 * specified sub-matcher is delegated, an absent value with an unspecified sub-matcher passes
 * unchanged, and either mixed case fails. Match returns one combined result and stops at the first
 * failing property. MultiMatchCompound is a lazy iterator whose nested loops feed each partial
 * result into the next property's matcher and yield every complete combination. The
 * GenerateMatchinePattern methods write the same properties, in the same order, as a textual
 * pattern.
 */
namespace Miberia.T12Data.Sql.Ast.AMG
{
    using System.Linq;
    using System.Text;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using Miberia.Assessment.AssessmentMode;
	
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdCollectStatisticsAlternateOptimizerFormMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Lazy iterator: nothing runs until the caller enumerates it. Properties are tried in
			/// the order Summary, Statistics, CollectUsing, On, TemporaryOrVolatile,
			/// TableOrIndexName, ColumnOrIndex, FromOption, and one loop nests inside another for
			/// each. The count of yielded results is the product of the branch counts. For example,
			/// 2 Summary results that each give 3 Statistics results lead to 6 paths into the
			/// CollectUsing step.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Each loop body reassigns this running result first, so the next property's
				// matcher continues from the branch being explored and not from the caller's
				// original state.
				IMatchResult current = currBs;
				// A compound of any other node type yields an empty sequence rather than a failure
				// result.
				if ((compound is TdCollectStatisticsAlternateOptimizerForm))
				{
					TdCollectStatisticsAlternateOptimizerForm form = ((TdCollectStatisticsAlternateOptimizerForm)(compound));
					IEnumerable<IMatchResult> summaryResults;
					// An atom-valued optional property: its sub-matcher is called only when the
					// value exists and the pattern specifies a constraint for it.
					if (((form.Summary.HasValue && SummaryPropMatcher.Specified)))
					{
						summaryResults = SummaryPropMatcher.Matcher.MultiMatchAtom(form.Summary.Value, current, ctxt);
					}
					else
					{
						// Mixed case, for example a Summary value present while the matcher is
						// unspecified: the form cannot match, so enumeration ends with no results.
						if (((form.Summary.HasValue || SummaryPropMatcher.Specified)))
						{
							yield break;
						}
						// Both absent: the property adds no constraint, so exactly one branch
						// carries the current result forward unchanged.
						summaryResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult summaryResult in summaryResults)
					{
						IEnumerable<IMatchResult> collectUsingResults;
						current = summaryResult;
						// Statistics has no HasValue check and is always handed to its property
						// matcher, so it behaves as a required property.
						foreach (IMatchResult statisticsResult in StatisticsPropMatcher.MultiMatchCompound(form.Statistics, current, ctxt))
						{
							current = statisticsResult;
							if (((form.CollectUsing.HasValue && CollectUsingPropMatcher.Specified)))
							{
								collectUsingResults = CollectUsingPropMatcher.Matcher.MultiMatchCompound(form.CollectUsing.Value, current, ctxt);
							}
							else
							{
								// The same optional rule as for Summary, now applied to a
								// compound-valued property, so MultiMatchCompound is used instead
								// of MultiMatchAtom.
								if (((!(form.CollectUsing.HasValue) 
											&& !(CollectUsingPropMatcher.Specified))))
								{
									collectUsingResults = MatchResult.SingleElementSequence(current);
								}
								else
								{
									// This check depends only on the form and the matcher and not
									// on the branch, so it fires on the first path, before any
									// result is yielded, and the whole sequence comes out empty.
									yield break;
								}
							}
							foreach (IMatchResult collectUsingResult in collectUsingResults)
							{
								IEnumerable<IMatchResult> onResults;
								IEnumerable<IMatchResult> temporaryOrVolatileResults;
								current = collectUsingResult;
								// On is an atom-valued optional property and follows the same
								// three-way rule.
								if (((form.On.HasValue && OnPropMatcher.Specified)))
								{
									onResults = OnPropMatcher.Matcher.MultiMatchAtom(form.On.Value, current, ctxt);
								}
								else
								{
									if (((!(form.On.HasValue) 
												&& !(OnPropMatcher.Specified))))
									{
										onResults = MatchResult.SingleElementSequence(current);
									}
									else
									{
										yield break;
									}
								}
								foreach (IMatchResult onResult in onResults)
								{
									IEnumerable<IMatchResult> columnOrIndexResults;
									current = onResult;
									// TemporaryOrVolatile is also atom-valued; a mixed case here
									// ends the whole enumeration, as with the earlier properties.
									if (((form.TemporaryOrVolatile.HasValue && TemporaryOrVolatilePropMatcher.Specified)))
									{
										temporaryOrVolatileResults = TemporaryOrVolatilePropMatcher.Matcher.MultiMatchAtom(form.TemporaryOrVolatile.Value, current, ctxt);
									}
									else
									{
										if (((!(form.TemporaryOrVolatile.HasValue) 
													&& !(TemporaryOrVolatilePropMatcher.Specified))))
										{
											temporaryOrVolatileResults = MatchResult.SingleElementSequence(current);
										}
										else
										{
											yield break;
										}
									}
									foreach (IMatchResult temporaryOrVolatileResult in temporaryOrVolatileResults)
									{
										IEnumerable<IMatchResult> fromOptionResults;
										current = temporaryOrVolatileResult;
										// Like Statistics, TableOrIndexName is always matched with
										// no presence check.
										foreach (IMatchResult tableOrIndexNameResult in TableOrIndexNamePropMatcher.MultiMatchCompound(form.TableOrIndexName, current, ctxt))
										{
											current = tableOrIndexNameResult;
											// ColumnOrIndex and FromOption are compound-valued
											// optional properties, so their sub-matchers use
											// MultiMatchCompound.
											if (((form.ColumnOrIndex.HasValue && ColumnOrIndexPropMatcher.Specified)))
											{
												columnOrIndexResults = ColumnOrIndexPropMatcher.Matcher.MultiMatchCompound(form.ColumnOrIndex.Value, current, ctxt);
											}
											else
											{
												if (((!(form.ColumnOrIndex.HasValue) 
															&& !(ColumnOrIndexPropMatcher.Specified))))
												{
													columnOrIndexResults = MatchResult.SingleElementSequence(current);
												}
												else
												{
													yield break;
												}
											}
											foreach (IMatchResult columnOrIndexResult in columnOrIndexResults)
											{
												current = columnOrIndexResult;
												if (((form.FromOption.HasValue && FromOptionPropMatcher.Specified)))
												{
													fromOptionResults = FromOptionPropMatcher.Matcher.MultiMatchCompound(form.FromOption.Value, current, ctxt);
												}
												else
												{
													if (((!(form.FromOption.HasValue) 
																&& !(FromOptionPropMatcher.Specified))))
													{
														fromOptionResults = MatchResult.SingleElementSequence(current);
													}
													else
													{
														yield break;
													}
												}
												// Innermost loop: once every property has been
												// satisfied on this path, each FromOption branch is
												// one complete match and is yielded as it is found.
												foreach (IMatchResult fromOptionResult in fromOptionResults)
												{
													current = fromOptionResult;
													yield return current;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern as "(TdCollectStatisticsAlternateOptimizerForm _: ((@`_.Summary`
			/// :…)&amp;(@`_.Statistics` :…)&amp;…))". Each property's sub-matcher appends its own
			/// text inside its parentheses, in the order MultiMatchCompound uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectStatisticsAlternateOptimizerForm _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Summary` :");
				this.SummaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Statistics` :");
				this.StatisticsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CollectUsing` :");
				this.CollectUsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.On` :");
				this.OnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TemporaryOrVolatile` :");
				this.TemporaryOrVolatilePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableOrIndexName` :");
				this.TableOrIndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnOrIndex` :");
				this.ColumnOrIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FromOption` :");
				this.FromOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group opened by ": (" and then the outer group.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node whose only tested property is its UsingOptions sequence.
		/// </summary>
		public class TdCollectUsingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A sequence matcher, so it is given the whole UsingOptions collection rather than
			/// single elements.
			/// </summary>
			private ISeqMatcher<TdCollectUsingOptions> UsingOptionsPropMatcher;

			public TdCollectUsingMatcher(ISeqMatcher<TdCollectUsingOptions> UsingOptionsPropMatcher)
			{
				this.UsingOptionsPropMatcher = UsingOptionsPropMatcher;
			}

			/// <summary>
			/// Single-answer match: a wrong node type gives MatchResult.Fail, and otherwise the
			/// outcome is decided by the one sequence match.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is TdCollectUsing))
				{
					IMatchResult propertyResult;
					TdCollectUsing collectUsing = ((TdCollectUsing)(compound));
					// Starts from a success so that Combine can merge the property's result into
					// it.
					result = new MatchResult(true);
					propertyResult = UsingOptionsPropMatcher.Match(0, collectUsing.UsingOptions);
					if (!(propertyResult.Success))
					{
						// The failing result is returned as it stands, not replaced by
						// MatchResult.Fail.
						return propertyResult;
					}
					result = result.Combine(propertyResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Lazy counterpart of Match: every way the sequence matcher can match UsingOptions,
			/// starting from currBs, is yielded as a separate result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				// Any other node type yields nothing.
				if ((compound is TdCollectUsing))
				{
					TdCollectUsing collectUsing = ((TdCollectUsing)(compound));
					foreach (IMatchResult optionsResult in UsingOptionsPropMatcher.MultiMatch(0, collectUsing.UsingOptions, current, ctxt))
					{
						current = optionsResult;
						yield return current;
					}
				}
			}

			/// <summary>
			/// Produces "(TdCollectUsing _: ((@`_.UsingOptions` :…)))", with the sequence matcher
			/// filling in the inner part.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectUsing _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.UsingOptions` :");
				this.UsingOptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node with three optional properties: System, Number and ForCurrent.
		/// </summary>
		public class TdCollectUsingMaxIntervalsOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// System and Number hold atom values, and ForCurrent holds a compound value; each uses
			/// its matcher's Specified flag to say whether the pattern constrains it.
			/// </summary>
			private OptionMatcher SystemPropMatcher;
			private OptionMatcher NumberPropMatcher;
			private OptionMatcher ForCurrentPropMatcher;

			public TdCollectUsingMaxIntervalsOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher ForCurrentPropMatcher)
			{
				this.SystemPropMatcher = SystemPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
				this.ForCurrentPropMatcher = ForCurrentPropMatcher;
			}

			/// <summary>
			/// Checks the properties in order and returns at the first one that fails. Otherwise
			/// each property result is merged into the running result with Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is TdCollectUsingMaxIntervalsOption))
				{
					IMatchResult propertyResult;
					TdCollectUsingMaxIntervalsOption option = ((TdCollectUsingMaxIntervalsOption)(compound));
					result = new MatchResult(true);
					// Optional-property rule: value present and matcher specified means delegate;
					// both absent counts as success; one without the other fails.
					if (((option.System.HasValue && SystemPropMatcher.Specified)))
					{
						propertyResult = SystemPropMatcher.Matcher.MatchAtom(option.System.Value);
					}
					else
					{
						if (((!(option.System.HasValue) 
									&& !(SystemPropMatcher.Specified))))
						{
							// Absent and unconstrained, so an empty success is merged and changes
							// nothing.
							propertyResult = new MatchResult(true);
						}
						else
						{
							// For example, a Number value present under an unspecified matcher
							// ends up here and makes the whole Match fail.
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.Number.HasValue && NumberPropMatcher.Specified)))
					{
						propertyResult = NumberPropMatcher.Matcher.MatchAtom(option.Number.Value);
					}
					else
					{
						if (((!(option.Number.HasValue) 
									&& !(NumberPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)))
					{
						// ForCurrent is a compound, so it is matched with MatchCompound instead of
						// MatchAtom.
						propertyResult = ForCurrentPropMatcher.Matcher.MatchCompound(option.ForCurrent.Value);
					}
					else
					{
						if (((!(option.ForCurrent.HasValue) 
									&& !(ForCurrentPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
				}
				else
				{
					// A compound of a different node type never has its properties examined.
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Lazy multi-result form of Match with the same property order. Each System result is
			/// carried into the Number step, and each of those into the ForCurrent step.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if ((compound is TdCollectUsingMaxIntervalsOption))
				{
					TdCollectUsingMaxIntervalsOption option = ((TdCollectUsingMaxIntervalsOption)(compound));
					IEnumerable<IMatchResult> systemResults;
					if (((option.System.HasValue && SystemPropMatcher.Specified)))
					{
						systemResults = SystemPropMatcher.Matcher.MultiMatchAtom(option.System.Value, current, ctxt);
					}
					else
					{
						// A System value without a matcher, or a matcher without a value, ends
						// enumeration before anything is yielded.
						if (((option.System.HasValue || SystemPropMatcher.Specified)))
						{
							yield break;
						}
						// Nothing to constrain, so a single branch continues with the incoming
						// result.
						systemResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult systemResult in systemResults)
					{
						IEnumerable<IMatchResult> numberResults;
						current = systemResult;
						if (((option.Number.HasValue && NumberPropMatcher.Specified)))
						{
							numberResults = NumberPropMatcher.Matcher.MultiMatchAtom(option.Number.Value, current, ctxt);
						}
						else
						{
							if (((!(option.Number.HasValue) 
										&& !(NumberPropMatcher.Specified))))
							{
								numberResults = MatchResult.SingleElementSequence(current);
							}
							else
							{
								break;
							}
						}
						// If System gave 2 branches and Number gives 2 for each, up to 4 paths
						// reach ForCurrent.
						foreach (IMatchResult numberResult in numberResults)
						{
							IEnumerable<IMatchResult> forCurrentResults;
							current = numberResult;
							if (((option.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)))
							{
								forCurrentResults = ForCurrentPropMatcher.Matcher.MultiMatchCompound(option.ForCurrent.Value, current, ctxt);
							}
							else
							{
								if (((!(option.ForCurrent.HasValue) 
											&& !(ForCurrentPropMatcher.Specified))))
								{
									forCurrentResults = MatchResult.SingleElementSequence(current);
								}
								else
								{
									// Because this depends only on the node and the matcher, it
									// ends the whole sequence on the first path to reach it.
									yield break;
								}
							}
							// Each ForCurrent branch completes a match and is yielded at once.
							foreach (IMatchResult forCurrentResult in forCurrentResults)
							{
								current = forCurrentResult;
								yield return current;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(TdCollectUsingMaxIntervalsOption _: ((@`_.System` :…)&amp;(@`_.Number`
			/// :…)&amp;(@`_.ForCurrent` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectUsingMaxIntervalsOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.System` :");
				this.SystemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				this.NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForCurrent` :");
				this.ForCurrentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same shape as the max-intervals matcher, but it accepts only
		/// TdCollectUsingMaxValueLengthOption nodes.
		/// </summary>
		public class TdCollectUsingMaxValueLengthOptionMatcher : BaseTypeMatcher
		{
			private OptionMatcher SystemPropMatcher;
			private OptionMatcher NumberPropMatcher;
			private OptionMatcher ForCurrentPropMatcher;

			public TdCollectUsingMaxValueLengthOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher ForCurrentPropMatcher)
			{
				this.SystemPropMatcher = SystemPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
				this.ForCurrentPropMatcher = ForCurrentPropMatcher;
			}

			/// <summary>
			/// Same fail-fast sequence over System, Number and ForCurrent; a node of any other type
			/// gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is TdCollectUsingMaxValueLengthOption))
				{
					IMatchResult propertyResult;
					TdCollectUsingMaxValueLengthOption option = ((TdCollectUsingMaxValueLengthOption)(compound));
					result = new MatchResult(true);
					// Delegates only when the value and the constraint both exist; both absent
					// succeeds, and a mixed case fails.
					if (((option.System.HasValue && SystemPropMatcher.Specified)))
					{
						propertyResult = SystemPropMatcher.Matcher.MatchAtom(option.System.Value);
					}
					else
					{
						if (((!(option.System.HasValue) 
									&& !(SystemPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.Number.HasValue && NumberPropMatcher.Specified)))
					{
						propertyResult = NumberPropMatcher.Matcher.MatchAtom(option.Number.Value);
					}
					else
					{
						if (((!(option.Number.HasValue) 
									&& !(NumberPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)))
					{
						// A compound-valued property, hence MatchCompound.
						propertyResult = ForCurrentPropMatcher.Matcher.MatchCompound(option.ForCurrent.Value);
					}
					else
					{
						if (((!(option.ForCurrent.HasValue) 
									&& !(ForCurrentPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Lazy, with nested loops over System, Number and ForCurrent, yielding one result for
			/// each complete combination of branches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if ((compound is TdCollectUsingMaxValueLengthOption))
				{
					TdCollectUsingMaxValueLengthOption option = ((TdCollectUsingMaxValueLengthOption)(compound));
					IEnumerable<IMatchResult> systemResults;
					if (((option.System.HasValue && SystemPropMatcher.Specified)))
					{
						systemResults = SystemPropMatcher.Matcher.MultiMatchAtom(option.System.Value, current, ctxt);
					}
					else
					{
						// A mixed System case means no result at all.
						if (((option.System.HasValue || SystemPropMatcher.Specified)))
						{
							yield break;
						}
						systemResults = MatchResult.SingleElementSequence(current);
					}
					foreach (IMatchResult systemResult in systemResults)
					{
						IEnumerable<IMatchResult> numberResults;
						current = systemResult;
						if (((option.Number.HasValue && NumberPropMatcher.Specified)))
						{
							numberResults = NumberPropMatcher.Matcher.MultiMatchAtom(option.Number.Value, current, ctxt);
						}
						else
						{
							if (((!(option.Number.HasValue) 
										&& !(NumberPropMatcher.Specified))))
							{
								numberResults = MatchResult.SingleElementSequence(current);
							}
							else
							{
								break;
							}
						}
						foreach (IMatchResult numberResult in numberResults)
						{
							IEnumerable<IMatchResult> forCurrentResults;
							current = numberResult;
							if (((option.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)))
							{
								forCurrentResults = ForCurrentPropMatcher.Matcher.MultiMatchCompound(option.ForCurrent.Value, current, ctxt);
							}
							else
							{
								if (((!(option.ForCurrent.HasValue) 
											&& !(ForCurrentPropMatcher.Specified))))
								{
									forCurrentResults = MatchResult.SingleElementSequence(current);
								}
								else
								{
									// A ForCurrent mismatch ends the whole sequence, not only this
									// branch.
									yield break;
								}
							}
							foreach (IMatchResult forCurrentResult in forCurrentResults)
							{
								current = forCurrentResult;
								yield return current;
							}
						}
					}
				}
			}

			/// <summary>
			/// Pattern text for this node type, with its properties in the same order as the match
			/// methods.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdCollectUsingMaxValueLengthOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.System` :");
				this.SystemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Number` :");
				this.NumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForCurrent` :");
				this.ForCurrentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class TdCollectUsingSampleOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Five optional properties. System, No, Number and Percent are matched as atoms, and
			/// ForCurrent as a compound.
			/// </summary>
			private OptionMatcher SystemPropMatcher;
			private OptionMatcher NoPropMatcher;
			private OptionMatcher NumberPropMatcher;
			private OptionMatcher PercentPropMatcher;
			private OptionMatcher ForCurrentPropMatcher;

			/// <summary>
			/// Stores the sub-matchers in the order the properties are checked.
			/// </summary>
			public TdCollectUsingSampleOptionMatcher(OptionMatcher SystemPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher NumberPropMatcher, OptionMatcher PercentPropMatcher, OptionMatcher ForCurrentPropMatcher)
			{
				this.SystemPropMatcher = SystemPropMatcher;
				this.NoPropMatcher = NoPropMatcher;
				this.NumberPropMatcher = NumberPropMatcher;
				this.PercentPropMatcher = PercentPropMatcher;
				this.ForCurrentPropMatcher = ForCurrentPropMatcher;
			}

			/// <summary>
			/// Checks System, No, Number, Percent and ForCurrent in that order and stops at the
			/// first failure. For example, if System passes and No has a value while its matcher is
			/// unspecified, No's Fail result is returned and Number is never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is TdCollectUsingSampleOption))
				{
					IMatchResult propertyResult;
					TdCollectUsingSampleOption option = ((TdCollectUsingSampleOption)(compound));
					result = new MatchResult(true);
					if (((option.System.HasValue && SystemPropMatcher.Specified)))
					{
						propertyResult = SystemPropMatcher.Matcher.MatchAtom(option.System.Value);
					}
					else
					{
						if (((!(option.System.HasValue) 
									&& !(SystemPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					// No follows the same present-and-specified, absent-and-unspecified rule as
					// the other properties.
					if (((option.No.HasValue && NoPropMatcher.Specified)))
					{
						propertyResult = NoPropMatcher.Matcher.MatchAtom(option.No.Value);
					}
					else
					{
						if (((!(option.No.HasValue) 
									&& !(NoPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.Number.HasValue && NumberPropMatcher.Specified)))
					{
						propertyResult = NumberPropMatcher.Matcher.MatchAtom(option.Number.Value);
					}
					else
					{
						if (((!(option.Number.HasValue) 
									&& !(NumberPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					// Percent is matched as an atom in the same way as Number.
					if (((option.Percent.HasValue && PercentPropMatcher.Specified)))
					{
						propertyResult = PercentPropMatcher.Matcher.MatchAtom(option.Percent.Value);
					}
					else
					{
						if (((!(option.Percent.HasValue) 
									&& !(PercentPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					result = result.Combine(propertyResult);
					if (((option.ForCurrent.HasValue && ForCurrentPropMatcher.Specified)))
					{
						// The last property, and the only compound-valued one, uses MatchCompound.
						propertyResult = ForCurrentPropMatcher.Matcher.MatchCompound(option.ForCurrent.Value);
					}
					else
					{
						if (((!(option.ForCurrent.HasValue) 
									&& !(ForCurrentPropMatcher.Specified))))
						{
							propertyResult = new MatchResult(true);
						}
						else
						{
							propertyResult = MatchResult.Fail;
						}
					}
					if (!(propertyResult.Success))
					{
						return propertyResult;
					}
					// Reached only when all five properties passed, so the result combines all
					// five outcomes.
					result = result.Combine(propertyResult);
				}
				else
				{
					// Wrong node type: fails without looking at any property.
					result = MatchResult.Fail;
				}
				return result;
			}
		}
	}
}
