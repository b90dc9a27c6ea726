/*
 * Matchers that test whether a DTSX syntax-tree node has a given runtime type and whether each of
 * its properties satisfies its own sub-matcher. Each matcher offers up to three operations. Match
 * gives one yes/no result built by folding the property results together with Combine.
 * MultiMatchCompound lazily lists every way the properties can match, passing the bindings
 * gathered so far from one property's matcher to the next. GenerateMatchinePattern writes the
 * matcher as pattern text. Optional properties are checked by a rule that requires the node's
 * value and the matcher's Specified flag to agree.
 */
namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	using System.Collections;
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;
	
    
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
	
		public partial class DtsxForEachEnumeratorObjectDataMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Checks the node's type, then its single optional ForeachElement property. A node of
			/// any other type gives MatchResult.Fail rather than an exception.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is DtsxForEachEnumeratorObjectData))
				{
					DtsxForEachEnumeratorObjectData _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData)(compound));
					result = new MatchResult(true);
					IMatchResult submatcher;
					// The optional-property rule has three cases. A present value with a specified
					// matcher is delegated to that matcher. An absent value with an unspecified
					// matcher succeeds trivially. Either mismatch fails. For example, a node with
					// no ForeachElement tested against a matcher whose Specified is true falls to
					// the Fail branch.
					if (((_.ForeachElement.HasValue && ForeachElementPropMatcher.Specified)))
					{
						submatcher = ForeachElementPropMatcher.Matcher.MatchCompound(_.ForeachElement.Value);
					}
					else if (((!_.ForeachElement.HasValue && !ForeachElementPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					// The failed sub-result itself is returned rather than MatchResult.Fail, so
					// the caller gets whatever the sub-matcher reported.
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
				}
				else
				{
					// Only nodes whose runtime type is DtsxForEachEnumeratorObjectData can reach
					// the property checks.
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Lazily lists every successful binding set for this node, starting from the bindings
			/// in currBs. A node of the wrong type gives an empty sequence, not a failed result,
			/// because the iterator simply ends.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult sofar = currBs;
				if ((compound is DtsxForEachEnumeratorObjectData))
				{
					DtsxForEachEnumeratorObjectData _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData)(compound));
					IEnumerable<IMatchResult> resultIter;
					if (((_.ForeachElement.HasValue && ForeachElementPropMatcher.Specified)))
					{
						resultIter = ForeachElementPropMatcher.Matcher.MultiMatchCompound(_.ForeachElement.Value, sofar, ctxt);
					}
					else if (((!_.ForeachElement.HasValue && !ForeachElementPropMatcher.Specified)))
					{
						// When both the value and the matcher are absent, the incoming bindings
						// pass through unchanged as the only result.
						resultIter = MatchResult.SingleElementSequence(sofar);
					}
					else
					{
						// A mismatch between value presence and Specified ends the sequence with
						// no results.
						yield break;
					}
					// Each binding set from the property matcher is yielded as it arrives. Nothing
					// is buffered, so a caller that stops early never triggers the rest of the
					// search.
					foreach (var and in resultIter)
					{
						sofar = and;
						yield return sofar;
					}
				}
			}

			/// <summary>
			/// Writes the pattern as the type name bound to _, then one @`_.ForeachElement` clause
			/// holding the sub-matcher's own text. For example, with sub-pattern P it produces
			/// (DtsxForEachEnumeratorObjectData _: ((@`_.ForeachElement` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxForEachEnumeratorObjectData _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ForeachElement` :");
				ForeachElementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a DtsxForEachVariableMapping node on five properties, all required. Every
		/// property is always passed to its matcher, with no presence check.
		/// </summary>
		public class DtsxForEachVariableMappingMatcher : BaseTypeMatcher
		{
			
			private IMatcher CreationNamePropMatcher;
			
			private IMatcher DTSIDPropMatcher;
			
			private IMatcher ObjectNamePropMatcher;
			
			private IMatcher ValueIndexPropMatcher;
			
			private IMatcher VariableNamePropMatcher;
			
			/// <summary>
			/// The five sub-matchers are stored as given. Each is used without a null check, so
			/// each must be supplied.
			/// </summary>
			public DtsxForEachVariableMappingMatcher(IMatcher CreationNamePropMatcher, IMatcher DTSIDPropMatcher, IMatcher ObjectNamePropMatcher, IMatcher ValueIndexPropMatcher, IMatcher VariableNamePropMatcher)
			{
				this.CreationNamePropMatcher = CreationNamePropMatcher;
				this.DTSIDPropMatcher = DTSIDPropMatcher;
				this.ObjectNamePropMatcher = ObjectNamePropMatcher;
				this.ValueIndexPropMatcher = ValueIndexPropMatcher;
				this.VariableNamePropMatcher = VariableNamePropMatcher;
			}
			
			/// <summary>
			/// Checks CreationName, DTSID, ObjectName, ValueIndex and VariableName in that order.
			/// It stops at the first failing property and returns that failure, so later matchers
			/// are never run on a node that has already failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is DtsxForEachVariableMapping))
				{
					DtsxForEachVariableMapping _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping)(compound));
					result = new MatchResult(true);
					IMatchResult submatcher;
					submatcher = CreationNamePropMatcher.MatchCompound(_.CreationName);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = DTSIDPropMatcher.MatchCompound(_.DTSID);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = ObjectNamePropMatcher.MatchCompound(_.ObjectName);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = ValueIndexPropMatcher.MatchCompound(_.ValueIndex);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = VariableNamePropMatcher.MatchCompound(_.VariableName);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// The nested loops search depth-first, one level per property, in the same order as
			/// Match. Each inner matcher starts from the bindings produced by the level above. For
			/// example, if CreationName gives 2 binding sets and each of those lets DTSID give 3,
			/// while the other properties give one each, the method yields 6 results. If any level
			/// gives none, that branch yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult sofar = currBs;
				if ((compound is DtsxForEachVariableMapping))
				{
					DtsxForEachVariableMapping _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping)(compound));
					foreach (var and in CreationNamePropMatcher.MultiMatchCompound(_.CreationName, sofar, ctxt))
					{
						// sofar is overwritten on every outer step. Each inner iterator therefore
						// starts from the outer candidate that is current at that moment, not from
						// bindings left behind by a previous inner branch.
						sofar = and;
						foreach (var and0 in DTSIDPropMatcher.MultiMatchCompound(_.DTSID, sofar, ctxt))
						{
							sofar = and0;
							foreach (var and1 in ObjectNamePropMatcher.MultiMatchCompound(_.ObjectName, sofar, ctxt))
							{
								sofar = and1;
								foreach (var and2 in ValueIndexPropMatcher.MultiMatchCompound(_.ValueIndex, sofar, ctxt))
								{
									sofar = and2;
									foreach (var and3 in VariableNamePropMatcher.MultiMatchCompound(_.VariableName, sofar, ctxt))
									{
										sofar = and3;
										yield return sofar;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Joins one @`_.Property` clause per property with &amp;, in the same order that Match
			/// checks them. All clauses sit inside the outer type-binding parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxForEachVariableMapping _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CreationName` :");
				CreationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DTSID` :");
				DTSIDPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ObjectName` :");
				ObjectNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ValueIndex` :");
				ValueIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VariableName` :");
				VariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a DtsxInput node. RefId, Properties, InputColumns and ExternalMetadataColumns
		/// are required properties. The other seven are optional and each is held in an
		/// OptionMatcher.
		/// </summary>
		public class DtsxInputMatcher : BaseTypeMatcher
		{
			
			private IMatcher RefIdPropMatcher;
			
			/// <summary>
			/// An OptionMatcher carries a Specified flag and an inner Matcher. The inner matcher is
			/// used only when the node also has a value for that property.
			/// </summary>
			private OptionMatcher NamePropMatcher;
			
			private OptionMatcher DescriptionPropMatcher;
			
			private OptionMatcher HasSideEffectsPropMatcher;
			
			private OptionMatcher DanglingPropMatcher;
			
			private OptionMatcher ErrorOrTruncationOperationPropMatcher;
			
			private OptionMatcher ErrorRowDispositionPropMatcher;
			
			private OptionMatcher TruncationRowDispositionPropMatcher;
			
			private IMatcher PropertiesPropMatcher;
			
			private IMatcher InputColumnsPropMatcher;
			
			private IMatcher ExternalMetadataColumnsPropMatcher;
			
			public DtsxInputMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher HasSideEffectsPropMatcher, OptionMatcher DanglingPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, IMatcher PropertiesPropMatcher, IMatcher InputColumnsPropMatcher, IMatcher ExternalMetadataColumnsPropMatcher)
			{
				this.RefIdPropMatcher = RefIdPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.HasSideEffectsPropMatcher = HasSideEffectsPropMatcher;
				this.DanglingPropMatcher = DanglingPropMatcher;
				this.ErrorOrTruncationOperationPropMatcher = ErrorOrTruncationOperationPropMatcher;
				this.ErrorRowDispositionPropMatcher = ErrorRowDispositionPropMatcher;
				this.TruncationRowDispositionPropMatcher = TruncationRowDispositionPropMatcher;
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.InputColumnsPropMatcher = InputColumnsPropMatcher;
				this.ExternalMetadataColumnsPropMatcher = ExternalMetadataColumnsPropMatcher;
			}
			
			/// <summary>
			/// Checks properties in declaration order: RefId, then the seven optional ones, then
			/// Properties, InputColumns and ExternalMetadataColumns. It returns the first failing
			/// sub-result, and only a node passing all eleven checks yields the combined result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is DtsxInput))
				{
					DtsxInput _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInput)(compound));
					result = new MatchResult(true);
					IMatchResult submatcher;
					submatcher = RefIdPropMatcher.MatchCompound(_.RefId);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					// Same presence rule as the other optional properties. For example, a node
					// whose Name has a value, tested against a NamePropMatcher with Specified
					// false, fails here before Description is looked at.
					if (((_.Name.HasValue && NamePropMatcher.Specified)))
					{
						submatcher = NamePropMatcher.Matcher.MatchCompound(_.Name.Value);
					}
					else if (((!_.Name.HasValue && !NamePropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.Description.HasValue && DescriptionPropMatcher.Specified)))
					{
						submatcher = DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
					}
					else if (((!_.Description.HasValue && !DescriptionPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.HasSideEffects.HasValue && HasSideEffectsPropMatcher.Specified)))
					{
						submatcher = HasSideEffectsPropMatcher.Matcher.MatchCompound(_.HasSideEffects.Value);
					}
					else if (((!_.HasSideEffects.HasValue && !HasSideEffectsPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.Dangling.HasValue && DanglingPropMatcher.Specified)))
					{
						submatcher = DanglingPropMatcher.Matcher.MatchCompound(_.Dangling.Value);
					}
					else if (((!_.Dangling.HasValue && !DanglingPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)))
					{
						submatcher = ErrorOrTruncationOperationPropMatcher.Matcher.MatchCompound(_.ErrorOrTruncationOperation.Value);
					}
					else if (((!_.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)))
					{
						submatcher = ErrorRowDispositionPropMatcher.Matcher.MatchCompound(_.ErrorRowDisposition.Value);
					}
					else if (((!_.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					if (((_.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)))
					{
						submatcher = TruncationRowDispositionPropMatcher.Matcher.MatchCompound(_.TruncationRowDisposition.Value);
					}
					else if (((!_.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)))
					{
						submatcher = new MatchResult(true);
					}
					else
					{
						submatcher = MatchResult.Fail;
					}
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					// The three collection-like properties are required, so their matchers always
					// run once the optional checks pass.
					submatcher = PropertiesPropMatcher.MatchCompound(_.Properties);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = InputColumnsPropMatcher.MatchCompound(_.InputColumns);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
					submatcher = ExternalMetadataColumnsPropMatcher.MatchCompound(_.ExternalMetadataColumns);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Searches depth-first through all eleven properties. Each level iterates the binding
			/// sets of one property and passes each one as sofar to the next level. A result is
			/// yielded only after ExternalMetadataColumns matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult sofar = currBs;
				if ((compound is DtsxInput))
				{
					DtsxInput _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInput)(compound));
					foreach (var att in RefIdPropMatcher.MultiMatchCompound(_.RefId, sofar, ctxt))
					{
						sofar = att;
						IEnumerable<IMatchResult> resultIter;
						// This presence check depends only on the node and the matcher, not on
						// sofar. If it fails for one RefId candidate it would fail for every
						// candidate, so leaving the whole search loses no result.
						if (((_.Name.HasValue && NamePropMatcher.Specified)))
						{
							resultIter = NamePropMatcher.Matcher.MultiMatchCompound(_.Name.Value, sofar, ctxt);
						}
						else if (((!_.Name.HasValue && !NamePropMatcher.Specified)))
						{
							resultIter = MatchResult.SingleElementSequence(sofar);
						}
						else
						{
							// break leaves the RefId loop, and nothing follows that loop. The
							// iterator therefore ends with no further results, exactly as the
							// yield break used at the later levels does.
							break;
						}
						foreach (var and in resultIter)
						{
							sofar = and;
							IEnumerable<IMatchResult> resultIter0;
							if (((_.Description.HasValue && DescriptionPropMatcher.Specified)))
							{
								resultIter0 = DescriptionPropMatcher.Matcher.MultiMatchCompound(_.Description.Value, sofar, ctxt);
							}
							else if (((!_.Description.HasValue && !DescriptionPropMatcher.Specified)))
							{
								resultIter0 = MatchResult.SingleElementSequence(sofar);
							}
							else
							{
								// From here down, a presence mismatch ends the entire iterator.
								// Results already yielded from earlier branches stay with the
								// caller.
								yield break;
							}
							foreach (var and0 in resultIter0)
							{
								sofar = and0;
								IEnumerable<IMatchResult> resultIter1;
								if (((_.HasSideEffects.HasValue && HasSideEffectsPropMatcher.Specified)))
								{
									resultIter1 = HasSideEffectsPropMatcher.Matcher.MultiMatchCompound(_.HasSideEffects.Value, sofar, ctxt);
								}
								else if (((!_.HasSideEffects.HasValue && !HasSideEffectsPropMatcher.Specified)))
								{
									resultIter1 = MatchResult.SingleElementSequence(sofar);
								}
								else
								{
									yield break;
								}
								foreach (var and1 in resultIter1)
								{
									sofar = and1;
									IEnumerable<IMatchResult> resultIter2;
									if (((_.Dangling.HasValue && DanglingPropMatcher.Specified)))
									{
										resultIter2 = DanglingPropMatcher.Matcher.MultiMatchCompound(_.Dangling.Value, sofar, ctxt);
									}
									else if (((!_.Dangling.HasValue && !DanglingPropMatcher.Specified)))
									{
										resultIter2 = MatchResult.SingleElementSequence(sofar);
									}
									else
									{
										yield break;
									}
									foreach (var or in resultIter2)
									{
										sofar = or;
										IEnumerable<IMatchResult> resultIter3;
										if (((_.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)))
										{
											resultIter3 = ErrorOrTruncationOperationPropMatcher.Matcher.MultiMatchCompound(_.ErrorOrTruncationOperation.Value, sofar, ctxt);
										}
										else if (((!_.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)))
										{
											resultIter3 = MatchResult.SingleElementSequence(sofar);
										}
										else
										{
											yield break;
										}
										foreach (var or0 in resultIter3)
										{
											sofar = or0;
											IEnumerable<IMatchResult> resultIter4;
											if (((_.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)))
											{
												resultIter4 = ErrorRowDispositionPropMatcher.Matcher.MultiMatchCompound(_.ErrorRowDisposition.Value, sofar, ctxt);
											}
											else if (((!_.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)))
											{
												resultIter4 = MatchResult.SingleElementSequence(sofar);
											}
											else
											{
												yield break;
											}
											foreach (var or1 in resultIter4)
											{
												sofar = or1;
												IEnumerable<IMatchResult> resultIter5;
												if (((_.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)))
												{
													resultIter5 = TruncationRowDispositionPropMatcher.Matcher.MultiMatchCompound(_.TruncationRowDisposition.Value, sofar, ctxt);
												}
												else if (((!_.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)))
												{
													resultIter5 = MatchResult.SingleElementSequence(sofar);
												}
												else
												{
													yield break;
												}
												foreach (var or2 in resultIter5)
												{
													sofar = or2;
													// The required properties need no presence test.
													// Their matchers receive the bindings left by the
													// last optional property.
													foreach (var and2 in PropertiesPropMatcher.MultiMatchCompound(_.Properties, sofar, ctxt))
													{
														sofar = and2;
														foreach (var and3 in InputColumnsPropMatcher.MultiMatchCompound(_.InputColumns, sofar, ctxt))
														{
															sofar = and3;
															foreach (var and4 in ExternalMetadataColumnsPropMatcher.MultiMatchCompound(_.ExternalMetadataColumns, sofar, ctxt))
															{
																sofar = and4;
																// Every binding set that survives all eleven levels
																// is yielded at once. The loops then resume at the
																// innermost level that still has candidates.
																yield return sofar;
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
			/// Writes eleven &amp;-joined clauses in the same order Match uses. For each optional
			/// property the OptionMatcher writes its own pattern text, so the presence rule is
			/// reflected in whatever that matcher emits.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxInput _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RefId` :");
				RefIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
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
				builder.Append("@`_.HasSideEffects` :");
				HasSideEffectsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Dangling` :");
				DanglingPropMatcher.GenerateMatchinePattern(builder);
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
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.InputColumns` :");
				InputColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExternalMetadataColumns` :");
				ExternalMetadataColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a DtsxInputProperties node by handing its Properties list to a sequence matcher
		/// of DtsxProperty elements.
		/// </summary>
		public class DtsxInputPropertiesMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// A sequence matcher is called with a position and the whole list, rather than one
			/// compound at a time through MatchCompound.
			/// </summary>
			private ISeqMatcher<DtsxProperty> PropertiesPropMatcher;
			
			public DtsxInputPropertiesMatcher(ISeqMatcher<DtsxProperty> PropertiesPropMatcher)
			{
				this.PropertiesPropMatcher = PropertiesPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is DtsxInputProperties))
				{
					DtsxInputProperties _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInputProperties)(compound));
					result = new MatchResult(true);
					IMatchResult submatcher;
					// Passes 0 together with the full Properties list. Whether the list as a whole
					// matches is decided by the sequence matcher.
					submatcher = PropertiesPropMatcher.Match(0, _.Properties);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult sofar = currBs;
				if ((compound is DtsxInputProperties))
				{
					DtsxInputProperties _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInputProperties)(compound));
					// Each binding set that the sequence matcher reports for the list, starting
					// from position 0, is forwarded unchanged. A node of the wrong type yields
					// nothing.
					foreach (var and in PropertiesPropMatcher.MultiMatch(0, _.Properties, sofar, ctxt))
					{
						sofar = and;
						yield return sofar;
					}
				}
			}

			/// <summary>
			/// Produces (DtsxInputProperties _: ((@`_.Properties` :S))), where S is the sequence
			/// matcher's own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxInputProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class DtsxInputColumnsMatcher : BaseTypeMatcher
		{
			
			/// <summary>
			/// Sequence matcher applied to the node's list of DtsxInputColumn elements.
			/// </summary>
			private ISeqMatcher<DtsxInputColumn> ColumnsPropMatcher;
			
			public DtsxInputColumnsMatcher(ISeqMatcher<DtsxInputColumn> ColumnsPropMatcher)
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}
			
			/// <summary>
			/// Works like the properties matcher: a type check, then one sequence match of Columns
			/// from position 0. The sequence matcher's failure is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if ((compound is DtsxInputColumns))
				{
					DtsxInputColumns _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInputColumns)(compound));
					result = new MatchResult(true);
					IMatchResult submatcher;
					submatcher = ColumnsPropMatcher.Match(0, _.Columns);
					if ((submatcher.Success == false))
					{
						return submatcher;
					}
					result = result.Combine(submatcher);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Lazily forwards every binding set that the sequence matcher finds for Columns,
			/// extending currBs. A node of any other type gives an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult sofar = currBs;
				if ((compound is DtsxInputColumns))
				{
					DtsxInputColumns _ = ((Snowflake.SnowConvert.Dtsx.AST.DtsxInputColumns)(compound));
					foreach (var and in ColumnsPropMatcher.MultiMatch(0, _.Columns, sofar, ctxt))
					{
						sofar = and;
						yield return sofar;
					}
				}
			}
		}
	}
}
