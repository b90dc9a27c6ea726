/*
 * Matches nodes of the DTSX syntax tree (input columns, literals and logging options) against
 * compiled patterns, and prints those patterns back as text. Each matcher first tests the node's
 * runtime type, then checks the node's properties in a fixed order, passing an IMatchResult from
 * one property matcher to the next so that the results build up. The multi-match methods are
 * nested iterators that yield every combination of the sub-matchers' alternatives, depth first.
 * The single Match methods stop at the first property that fails. GenerateMatchinePattern visits
 * the properties in the same order to write the pattern text.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using System.Collections.Immutable;
	using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class DtsxInputColumnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates every way this pattern can match an input column, starting from currBs.
			/// Each property adds a nested loop over the alternatives its sub-matcher yields. Only
			/// a chain that passes all properties through Properties reaches the innermost yield.
			/// For example, if Name yields 2 alternatives and Properties yields 3 for each of them,
			/// and every other property yields 1, up to 6 results come out, ordered by the Name
			/// alternative first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// result is overwritten at each level with the alternative being explored. Each
				// inner call is handed that value, so what earlier properties matched is visible
				// to the later ones.
				var result = currBs;
				// Any other node type yields an empty sequence, which the caller treats as no
				// match.
				if (compound is DtsxInputColumn)
				{
					var _ = (DtsxInputColumn)compound;
					// RefId is matched unconditionally, with no presence check, unlike the
					// optional properties below.
					foreach (var tmp8119 in RefIdPropMatcher.MultiMatchCompound(_.RefId, result, ctxt))
					{
						result = tmp8119;
						IEnumerable<IMatchResult> nameMatches;
						// An optional property matches only when its presence on the node agrees
						// with the pattern. If both have it, the sub-matcher decides.
						if (_.Name.HasValue && NamePropMatcher.Specified)
						{
							nameMatches = NamePropMatcher.Matcher.MultiMatchCompound(_.Name.Value, result, ctxt);
						}
						else if (!_.Name.HasValue && !NamePropMatcher.Specified)
						{
							// When the node lacks the value and the pattern does not specify it,
							// the current result passes through once, unchanged.
							nameMatches = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// yield break ends the whole iterator, not just this branch. The test
							// reads only the node and the pattern, never result, so every branch
							// would take the same path. Nothing has been yielded before this
							// point, so the overall outcome is an empty sequence.
							yield break;
						}

						foreach (var tmp8120 in nameMatches)
						{
							result = tmp8120;
							IEnumerable<IMatchResult> descriptionMatches;
							if (_.Description.HasValue && DescriptionPropMatcher.Specified)
							{
								descriptionMatches = DescriptionPropMatcher.Matcher.MultiMatchCompound(_.Description.Value,
									result, ctxt);
							}
							else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
							{
								descriptionMatches = MatchResult.SingleElementSequence(result);
							}
							else
							{
								yield break;
							}

							foreach (var tmp8121 in descriptionMatches)
							{
								result = tmp8121;
								// LineageId is required like RefId and goes straight to its
								// matcher.
								foreach (var tmp8122 in LineageIdPropMatcher.MultiMatchCompound(_.LineageId, result,
									         ctxt))
								{
									result = tmp8122;
									// ErrorOrTruncationOperation, ErrorRowDisposition and
									// TruncationRowDisposition each follow the same
									// presence-agreement rule as Name.
									IEnumerable<IMatchResult> errorOrTruncationOperationMatches;
									if (_.ErrorOrTruncationOperation.HasValue &&
									    ErrorOrTruncationOperationPropMatcher.Specified)
									{
										errorOrTruncationOperationMatches = ErrorOrTruncationOperationPropMatcher.Matcher
											.MultiMatchCompound(_.ErrorOrTruncationOperation.Value, result, ctxt);
									}
									else if (!_.ErrorOrTruncationOperation.HasValue &&
									         !ErrorOrTruncationOperationPropMatcher.Specified)
									{
										errorOrTruncationOperationMatches = MatchResult.SingleElementSequence(result);
									}
									else
									{
										yield break;
									}

									foreach (var tmp8123 in errorOrTruncationOperationMatches)
									{
										result = tmp8123;
										IEnumerable<IMatchResult> errorRowDispositionMatches;
										if (_.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
										{
											errorRowDispositionMatches = ErrorRowDispositionPropMatcher.Matcher.MultiMatchCompound(
												_.ErrorRowDisposition.Value, result, ctxt);
										}
										else if (!_.ErrorRowDisposition.HasValue &&
										         !ErrorRowDispositionPropMatcher.Specified)
										{
											errorRowDispositionMatches = MatchResult.SingleElementSequence(result);
										}
										else
										{
											yield break;
										}

										foreach (var tmp8124 in errorRowDispositionMatches)
										{
											result = tmp8124;
											IEnumerable<IMatchResult> truncationRowDispositionMatches;
											if (_.TruncationRowDisposition.HasValue &&
											    TruncationRowDispositionPropMatcher.Specified)
											{
												truncationRowDispositionMatches = TruncationRowDispositionPropMatcher.Matcher
													.MultiMatchCompound(_.TruncationRowDisposition.Value, result, ctxt);
											}
											else if (!_.TruncationRowDisposition.HasValue &&
											         !TruncationRowDispositionPropMatcher.Specified)
											{
												truncationRowDispositionMatches = MatchResult.SingleElementSequence(result);
											}
											else
											{
												yield break;
											}

											foreach (var tmp8125 in truncationRowDispositionMatches)
											{
												result = tmp8125;
												// ExternalMetadataColumnId and UsageType are
												// optional in the same way. Reordering these blocks
												// changes the order in which results are yielded and
												// which earlier matches each sub-matcher can see.
												IEnumerable<IMatchResult> externalMetadataColumnIdMatches;
												if (_.ExternalMetadataColumnId.HasValue &&
												    ExternalMetadataColumnIdPropMatcher.Specified)
												{
													externalMetadataColumnIdMatches = ExternalMetadataColumnIdPropMatcher.Matcher
														.MultiMatchCompound(_.ExternalMetadataColumnId.Value, result, ctxt);
												}
												else if (!_.ExternalMetadataColumnId.HasValue &&
												         !ExternalMetadataColumnIdPropMatcher.Specified)
												{
													externalMetadataColumnIdMatches = MatchResult.SingleElementSequence(result);
												}
												else
												{
													yield break;
												}

												foreach (var tmp8126 in externalMetadataColumnIdMatches)
												{
													result = tmp8126;
													IEnumerable<IMatchResult> usageTypeMatches;
													if (_.UsageType.HasValue && UsageTypePropMatcher.Specified)
													{
														usageTypeMatches = UsageTypePropMatcher.Matcher.MultiMatchCompound(
															_.UsageType.Value, result, ctxt);
													}
													else if (!_.UsageType.HasValue && !UsageTypePropMatcher.Specified)
													{
														usageTypeMatches = MatchResult.SingleElementSequence(result);
													}
													else
													{
														yield break;
													}

													foreach (var tmp8127 in usageTypeMatches)
													{
														result = tmp8127;
														// Each Cached property that follows (name, sort key
														// position, precision, scale, length, data type,
														// codepage, comparison flags) uses the same
														// three-way presence check.
														IEnumerable<IMatchResult> cachedNameMatches;
														if (_.CachedName.HasValue && CachedNamePropMatcher.Specified)
														{
															cachedNameMatches = CachedNamePropMatcher.Matcher.MultiMatchCompound(
																_.CachedName.Value, result, ctxt);
														}
														else if (!_.CachedName.HasValue && !CachedNamePropMatcher.Specified)
														{
															cachedNameMatches = MatchResult.SingleElementSequence(result);
														}
														else
														{
															yield break;
														}

														foreach (var tmp8128 in cachedNameMatches)
														{
															result = tmp8128;
															IEnumerable<IMatchResult> cachedSortKeyPositionMatches;
															if (_.CachedSortKeyPosition.HasValue &&
															    CachedSortKeyPositionPropMatcher.Specified)
															{
																cachedSortKeyPositionMatches = CachedSortKeyPositionPropMatcher.Matcher
																	.MultiMatchCompound(_.CachedSortKeyPosition.Value, result, ctxt);
															}
															else if (!_.CachedSortKeyPosition.HasValue &&
															         !CachedSortKeyPositionPropMatcher.Specified)
															{
																cachedSortKeyPositionMatches = MatchResult.SingleElementSequence(result);
															}
															else
															{
																yield break;
															}

															foreach (var tmp8129 in cachedSortKeyPositionMatches)
															{
																result = tmp8129;
																IEnumerable<IMatchResult> cachedPrecisionMatches;
																if (_.CachedPrecision.HasValue &&
																    CachedPrecisionPropMatcher.Specified)
																{
																	cachedPrecisionMatches = CachedPrecisionPropMatcher.Matcher
																		.MultiMatchCompound(_.CachedPrecision.Value, result, ctxt);
																}
																else if (!_.CachedPrecision.HasValue &&
																         !CachedPrecisionPropMatcher.Specified)
																{
																	cachedPrecisionMatches = MatchResult.SingleElementSequence(result);
																}
																else
																{
																	yield break;
																}

																foreach (var tmp8130 in cachedPrecisionMatches)
																{
																	result = tmp8130;
																	IEnumerable<IMatchResult> cachedScaleMatches;
																	if (_.CachedScale.HasValue &&
																	    CachedScalePropMatcher.Specified)
																	{
																		cachedScaleMatches = CachedScalePropMatcher.Matcher
																			.MultiMatchCompound(_.CachedScale.Value, result, ctxt);
																	}
																	else if (!_.CachedScale.HasValue &&
																	         !CachedScalePropMatcher.Specified)
																	{
																		cachedScaleMatches = MatchResult.SingleElementSequence(result);
																	}
																	else
																	{
																		yield break;
																	}

																	foreach (var tmp8131 in cachedScaleMatches)
																	{
																		result = tmp8131;
																		IEnumerable<IMatchResult> cachedLengthMatches;
																		if (_.CachedLength.HasValue &&
																		    CachedLengthPropMatcher.Specified)
																		{
																			cachedLengthMatches = CachedLengthPropMatcher.Matcher
																				.MultiMatchCompound(_.CachedLength.Value, result, ctxt);
																		}
																		else if (!_.CachedLength.HasValue &&
																		         !CachedLengthPropMatcher.Specified)
																		{
																			cachedLengthMatches = MatchResult.SingleElementSequence(result);
																		}
																		else
																		{
																			yield break;
																		}

																		foreach (var tmp8132 in cachedLengthMatches)
																		{
																			result = tmp8132;
																			IEnumerable<IMatchResult> cachedDataTypeMatches;
																			if (_.CachedDataType.HasValue &&
																			    CachedDataTypePropMatcher.Specified)
																			{
																				cachedDataTypeMatches = CachedDataTypePropMatcher.Matcher
																					.MultiMatchCompound(_.CachedDataType.Value, result, ctxt);
																			}
																			else if (!_.CachedDataType.HasValue &&
																			         !CachedDataTypePropMatcher.Specified)
																			{
																				cachedDataTypeMatches = MatchResult.SingleElementSequence(result);
																			}
																			else
																			{
																				yield break;
																			}

																			foreach (var tmp8133 in cachedDataTypeMatches)
																			{
																				result = tmp8133;
																				IEnumerable<IMatchResult> cachedCodepageMatches;
																				if (_.CachedCodepage.HasValue &&
																				    CachedCodepagePropMatcher.Specified)
																				{
																					cachedCodepageMatches = CachedCodepagePropMatcher.Matcher
																						.MultiMatchCompound(_.CachedCodepage.Value, result, ctxt);
																				}
																				else if (!_.CachedCodepage.HasValue &&
																				         !CachedCodepagePropMatcher.Specified)
																				{
																					cachedCodepageMatches = MatchResult.SingleElementSequence(result);
																				}
																				else
																				{
																					yield break;
																				}

																				foreach (var tmp8134 in cachedCodepageMatches)
																				{
																					result = tmp8134;
																					IEnumerable<IMatchResult> cachedComparisonFlagsMatches;
																					if (_.CachedComparisonFlags.HasValue &&
																					    CachedComparisonFlagsPropMatcher.Specified)
																					{
																						cachedComparisonFlagsMatches = CachedComparisonFlagsPropMatcher.Matcher
																							.MultiMatchCompound(_.CachedComparisonFlags.Value, result, ctxt);
																					}
																					else if (!_.CachedComparisonFlags.HasValue &&
																					         !CachedComparisonFlagsPropMatcher.Specified)
																					{
																						cachedComparisonFlagsMatches = MatchResult.SingleElementSequence(result);
																					}
																					else
																					{
																						yield break;
																					}

																					foreach (var tmp8135 in cachedComparisonFlagsMatches)
																					{
																						result = tmp8135;
																						// Properties is a sequence, so its matcher starts at
																						// index 0 of the list and may yield several
																						// alignments of the pattern against the elements.
																						foreach (var tmp8136 in PropertiesPropMatcher
																							         .MultiMatch(0,
																								         _.Properties,
																								         result, ctxt))
																						{
																							result = tmp8136;
																							// Each yielded value is one complete match covering
																							// every property of the column.
																							yield return result;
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
			/// Writes the pattern as text in the form "(DtsxInputColumn _: ((@`_.RefId`
			/// :R)&amp;(@`_.Name` :N)&amp;...&amp;(@`_.Properties` :P)))", where each letter is the
			/// text its property matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxInputColumn ");
				builder.Append("_");
				// The ": (" opened here groups all the property clauses. It is closed by the
				// second-to-last Append.
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RefId` :");
				RefIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// "&" goes only between property clauses, so there is none after the last one. The
				// clauses appear in the same order as the match loops.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Description` :");
				DescriptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LineageId` :");
				LineageIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ErrorOrTruncationOperation` :");
				ErrorOrTruncationOperationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ErrorRowDisposition` :");
				ErrorRowDispositionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TruncationRowDisposition` :");
				TruncationRowDispositionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExternalMetadataColumnId` :");
				ExternalMetadataColumnIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UsageType` :");
				UsageTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedName` :");
				CachedNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedSortKeyPosition` :");
				CachedSortKeyPositionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedPrecision` :");
				CachedPrecisionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedScale` :");
				CachedScalePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedLength` :");
				CachedLengthPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedDataType` :");
				CachedDataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedCodepage` :");
				CachedCodepagePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CachedComparisonFlags` :");
				CachedComparisonFlagsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closing parentheses balance ": (" and the opening "(", so the text
				// stays well formed when it is nested inside a parent pattern.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a DtsxLiteral by its single Value property, which is an atom and not a compound
		/// node.
		/// </summary>
		public class DtsxLiteralMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for Value, supplied by the constructor and used by all three methods.
			/// </summary>
			private IMatcher ValuePropMatcher;
			public DtsxLiteralMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			/// <summary>
			/// Single-answer match. It gives a failing result for the wrong node type, and
			/// otherwise whatever the Value matcher decides.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is DtsxLiteral)
				{
					var _ = (DtsxLiteral)compound;
					// The result starts as an empty success so that Combine can merge the property
					// result into it.
					result = new MatchResult(true);
					var tmp8137 = ValuePropMatcher.MatchAtom(_.Value);
					if (!tmp8137.Success)
					{
						// The failing sub-result is returned as it is, not replaced with
						// MatchResult.Fail, so the caller sees the property's own failure.
						return tmp8137;
					}

					result = result.Combine(tmp8137);
				}
				else
				{
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Yields one result for each alternative that the Value matcher produces from currBs.
			/// A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
				IMatchContext ctxt)
			{
				var result = currBs;
				if (compound is DtsxLiteral)
				{
					var _ = (DtsxLiteral)compound;
					// MultiMatchAtom is used here because Value is an atom, not a compound node.
					foreach (var tmp8138 in ValuePropMatcher.MultiMatchAtom(_.Value, result, ctxt))
					{
						result = tmp8138;
						yield return result;
					}
				}
			}

			/// <summary>
			/// Produces "(DtsxLiteral _: ((@`_.Value` :V)))", where V is written by the Value
			/// matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxLiteral ");
				builder.Append("_");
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
		/// Matches a DtsxLoggingOptions node: two list properties matched as sequences, plus four
		/// optional properties whose presence must agree with the pattern.
		/// </summary>
		public class DtsxLoggingOptionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The sequence matchers handle the Properties and PropertyExpressions lists. The
			/// OptionMatcher fields wrap an optional sub-matcher together with its Specified flag.
			/// </summary>
			private ISeqMatcher<DtsxLoggingOptionsProperty> PropertiesPropMatcher;
			private ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher;
			private OptionMatcher SelectedLogProvidersPropMatcher;
			private OptionMatcher LoggingModePropMatcher;
			private OptionMatcher FilterKindPropMatcher;
			private OptionMatcher EventFilterPropMatcher;
			public DtsxLoggingOptionsMatcher(
				ISeqMatcher<DtsxLoggingOptionsProperty> PropertiesPropMatcher,
				ISeqMatcher<DtsxPropertyExpression> PropertyExpressionsPropMatcher,
				OptionMatcher SelectedLogProvidersPropMatcher, OptionMatcher LoggingModePropMatcher,
				OptionMatcher FilterKindPropMatcher, OptionMatcher EventFilterPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.PropertyExpressionsPropMatcher = PropertyExpressionsPropMatcher;
				this.SelectedLogProvidersPropMatcher = SelectedLogProvidersPropMatcher;
				this.LoggingModePropMatcher = LoggingModePropMatcher;
				this.FilterKindPropMatcher = FilterKindPropMatcher;
				this.EventFilterPropMatcher = EventFilterPropMatcher;
			}

			/// <summary>
			/// Checks the properties in order: Properties, PropertyExpressions,
			/// SelectedLogProviders, LoggingMode, FilterKind, EventFilter. It returns the first
			/// result that is not a success, so later properties are not evaluated once one fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is DtsxLoggingOptions)
				{
					var _ = (DtsxLoggingOptions)compound;
					result = new MatchResult(true);
					// List matching starts at element 0, so the whole list is compared against the
					// sequence pattern.
					var tmp8139 = PropertiesPropMatcher.Match(0, _.Properties);
					if (!tmp8139.Success)
					{
						return tmp8139;
					}

					result = result.Combine(tmp8139);
					var tmp8140 = PropertyExpressionsPropMatcher.Match(0, _.PropertyExpressions);
					if (!tmp8140.Success)
					{
						return tmp8140;
					}

					result = result.Combine(tmp8140);
					// Three-way rule. If both the node and the pattern have the value, the
					// sub-matcher's MatchCompound decides. If both lack it, the result is a
					// success that adds nothing. If only one has it, the result is
					// MatchResult.Fail.
					var tmp8141 = _.SelectedLogProviders.HasValue && SelectedLogProvidersPropMatcher.Specified
						? SelectedLogProvidersPropMatcher.Matcher.MatchCompound(_.SelectedLogProviders.Value)
						: !_.SelectedLogProviders.HasValue && !SelectedLogProvidersPropMatcher.Specified
							? new MatchResult(true)
							: MatchResult.Fail;
					if (!tmp8141.Success)
					{
						return tmp8141;
					}

					result = result.Combine(tmp8141);
					var tmp8142 = _.LoggingMode.HasValue && LoggingModePropMatcher.Specified
						? LoggingModePropMatcher.Matcher.MatchCompound(_.LoggingMode.Value)
						: !_.LoggingMode.HasValue && !LoggingModePropMatcher.Specified
							? new MatchResult(true)
							: MatchResult.Fail;
					if (!tmp8142.Success)
					{
						return tmp8142;
					}

					result = result.Combine(tmp8142);
					var tmp8143 = _.FilterKind.HasValue && FilterKindPropMatcher.Specified
						? FilterKindPropMatcher.Matcher.MatchCompound(_.FilterKind.Value)
						: !_.FilterKind.HasValue && !FilterKindPropMatcher.Specified
							? new MatchResult(true)
							: MatchResult.Fail;
					if (!tmp8143.Success)
					{
						return tmp8143;
					}

					result = result.Combine(tmp8143);
					var tmp8144 = _.EventFilter.HasValue && EventFilterPropMatcher.Specified
						? EventFilterPropMatcher.Matcher.MatchCompound(_.EventFilter.Value)
						: !_.EventFilter.HasValue && !EventFilterPropMatcher.Specified
							? new MatchResult(true)
							: MatchResult.Fail;
					if (!tmp8144.Success)
					{
						return tmp8144;
					}

					// Only a node whose six checks all succeeded reaches this point, carrying the
					// combination of every sub-result.
					result = result.Combine(tmp8144);
				}
				else
				{
					// A node of the wrong type fails outright.
					result = MatchResult.Fail;
				}

				return result;
			}

			/// <summary>
			/// Multi-result version of Match. It walks the same six properties, nesting one loop
			/// per property and threading result through each level.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs,
				IMatchContext ctxt)
			{
				var result = currBs;
				if (compound is DtsxLoggingOptions)
				{
					var _ = (DtsxLoggingOptions)compound;
					foreach (var tmp8145 in PropertiesPropMatcher.MultiMatch(0, _.Properties, result, ctxt))
					{
						result = tmp8145;
						// PropertyExpressions is matched against each alignment that the
						// Properties list matcher produced, so each pairing of the two lists'
						// alternatives is explored.
						foreach (var tmp8146 in PropertyExpressionsPropMatcher.MultiMatch(0, _.PropertyExpressions,
							         result, ctxt))
						{
							result = tmp8146;
							IEnumerable<IMatchResult> selectedLogProvidersMatches;
							if (_.SelectedLogProviders.HasValue && SelectedLogProvidersPropMatcher.Specified)
							{
								selectedLogProvidersMatches = SelectedLogProvidersPropMatcher.Matcher.MultiMatchCompound(
									_.SelectedLogProviders.Value, result, ctxt);
							}
							else if (!_.SelectedLogProviders.HasValue && !SelectedLogProvidersPropMatcher.Specified)
							{
								selectedLogProvidersMatches = MatchResult.SingleElementSequence(result);
							}
							else
							{
								// The presence mismatch depends only on the node and the pattern,
								// so every branch would break here. Since nothing has been yielded
								// before this point, the iterator ends empty.
								yield break;
							}

							foreach (var tmp8147 in selectedLogProvidersMatches)
							{
								result = tmp8147;
								IEnumerable<IMatchResult> loggingModeMatches;
								if (_.LoggingMode.HasValue && LoggingModePropMatcher.Specified)
								{
									loggingModeMatches = LoggingModePropMatcher.Matcher.MultiMatchCompound(_.LoggingMode.Value,
										result, ctxt);
								}
								else if (!_.LoggingMode.HasValue && !LoggingModePropMatcher.Specified)
								{
									loggingModeMatches = MatchResult.SingleElementSequence(result);
								}
								else
								{
									yield break;
								}

								foreach (var tmp8148 in loggingModeMatches)
								{
									result = tmp8148;
									IEnumerable<IMatchResult> filterKindMatches;
									if (_.FilterKind.HasValue && FilterKindPropMatcher.Specified)
									{
										filterKindMatches = FilterKindPropMatcher.Matcher.MultiMatchCompound(_.FilterKind.Value,
											result, ctxt);
									}
									else if (!_.FilterKind.HasValue && !FilterKindPropMatcher.Specified)
									{
										filterKindMatches = MatchResult.SingleElementSequence(result);
									}
									else
									{
										yield break;
									}

									foreach (var tmp8149 in filterKindMatches)
									{
										result = tmp8149;
										IEnumerable<IMatchResult> eventFilterMatches;
										if (_.EventFilter.HasValue && EventFilterPropMatcher.Specified)
										{
											eventFilterMatches = EventFilterPropMatcher.Matcher.MultiMatchCompound(
												_.EventFilter.Value, result, ctxt);
										}
										else if (!_.EventFilter.HasValue && !EventFilterPropMatcher.Specified)
										{
											eventFilterMatches = MatchResult.SingleElementSequence(result);
										}
										else
										{
											yield break;
										}

										foreach (var tmp8150 in eventFilterMatches)
										{
											result = tmp8150;
											// Each yield is a result that has passed all six
											// properties. The count is the product of the
											// alternatives at each level.
											yield return result;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes "(DtsxLoggingOptions _: ((@`_.Properties` :A)&amp;(@`_.PropertyExpressions`
			/// :B)&amp;...&amp;(@`_.EventFilter` :F)))", with the clauses in the same order as
			/// Match.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxLoggingOptions ");
				builder.Append("_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PropertyExpressions` :");
				PropertyExpressionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SelectedLogProviders` :");
				SelectedLogProvidersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LoggingMode` :");
				LoggingModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FilterKind` :");
				FilterKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EventFilter` :");
				EventFilterPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class DtsxLoggingOptionsPropertyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Plain matchers for TextContents and Name, and a sequence matcher for the Property
			/// list.
			/// </summary>
			private IMatcher TextContentsPropMatcher;
			private ISeqMatcher<DtsxLoggingOptionsPropertyProperty> PropertyPropMatcher;
			private IMatcher NamePropMatcher;
			/// <summary>
			/// DataType and EventName are optional, so each is wrapped in an OptionMatcher that
			/// records whether the pattern specifies it.
			/// </summary>
			private OptionMatcher DataTypePropMatcher;
			private OptionMatcher EventNamePropMatcher;
			/// <summary>
			/// Only stores the five sub-matchers. No matching happens until a match method is
			/// called.
			/// </summary>
			public DtsxLoggingOptionsPropertyMatcher(IMatcher TextContentsPropMatcher,
				ISeqMatcher<DtsxLoggingOptionsPropertyProperty> PropertyPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher,
				OptionMatcher EventNamePropMatcher)
			{
				this.TextContentsPropMatcher = TextContentsPropMatcher;
				this.PropertyPropMatcher = PropertyPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.EventNamePropMatcher = EventNamePropMatcher;
			}
		}
	}
}
