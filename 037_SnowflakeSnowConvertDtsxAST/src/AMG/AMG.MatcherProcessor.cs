/*
 * Tests DTSX AST nodes of three kinds against a pattern assembled from per-property sub-matchers.
 * Each Match first checks the node's runtime type, then runs one sub-matcher per property in a
 * fixed order, returns the first failing result as is and otherwise folds the successes together
 * with Combine. Optional properties go through an OptionMatcher: they succeed when the node has a
 * value and the pattern specifies that property (the inner matcher then decides), or when both are
 * absent; any other pairing fails. The first two matchers also enumerate every possible match
 * lazily, passing each partial result from one property to the next, and can print their pattern
 * as text in the same property order.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class DtsxLoggingOptionsPropertyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches one node in a single pass, checking TextContents, Property, Name, DataType
			/// and EventName in that order. A wrong node type returns MatchResult.Fail. A failing
			/// property returns that sub-matcher's own result rather than Fail, so the caller sees
			/// whatever it reported. Later properties are then never evaluated.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult PartialResult;
				if (compound is DtsxLoggingOptionsProperty)
				{
					IMatchResult localResult;
					DtsxLoggingOptionsProperty CurrentCompound = (DtsxLoggingOptionsProperty) compound;
					// Seeds the fold with a success so the first Combine has a result to merge
					// into.
					PartialResult = new MatchResult(true);
					localResult = TextContentsPropMatcher.MatchCompound(CurrentCompound.TextContents);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// Property uses the index-taking Match overload with position 0, unlike the
					// MatchCompound calls used for the other properties.
					localResult = PropertyPropMatcher.Match(0, CurrentCompound.Property);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					localResult = NamePropMatcher.MatchCompound(CurrentCompound.Name);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// Optional-property rule. If the node has a DataType and the pattern specifies
					// one, the inner matcher decides. If the node has none and the pattern
					// specifies none, the check succeeds without binding anything. Otherwise the
					// check fails: for example, a node with a DataType checked against a pattern
					// that leaves it unspecified.
					if (CurrentCompound.DataType.HasValue && DataTypePropMatcher.Specified)
					{
						localResult = DataTypePropMatcher.Matcher.MatchCompound(CurrentCompound.DataType.Value);
					}
					else if (!CurrentCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// EventName follows the same optional rule as DataType, so a mismatch in
					// presence alone fails the whole match.
					if (CurrentCompound.EventName.HasValue && EventNamePropMatcher.Specified)
					{
						localResult = EventNamePropMatcher.Matcher.MatchCompound(CurrentCompound.EventName.Value);
					}
					else if (!CurrentCompound.EventName.HasValue && !EventNamePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
				}
				else
				{
					// Any other node type fails outright, and no sub-matcher is consulted.
					PartialResult = MatchResult.Fail;
				}
				return PartialResult;
			}

			/// <summary>
			/// Lazily yields every way the node can match, starting from the bindings in currBs.
			/// Each nested loop feeds its result into the next level, so every yielded result
			/// carries bindings from all five properties. The number of results is the product of
			/// the alternatives at each level. For example, 2 TextContents results × 3 Name results
			/// × 1 each elsewhere gives 6. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partialResult = currBs;
				if (compound is DtsxLoggingOptionsProperty)
				{
					DtsxLoggingOptionsProperty CurrentCompound = (DtsxLoggingOptionsProperty) compound;
					foreach (IMatchResult res_1 in TextContentsPropMatcher.MultiMatchCompound(CurrentCompound.TextContents, partialResult, ctxt))
					{
						partialResult = res_1;
						// Property again uses the index-taking overload at position 0, this time
						// with the running partial result and context.
						foreach (IMatchResult res_2 in PropertyPropMatcher.MultiMatch(0, CurrentCompound.Property, partialResult, ctxt))
						{
							partialResult = res_2;
							foreach (IMatchResult res_3 in NamePropMatcher.MultiMatchCompound(CurrentCompound.Name, partialResult, ctxt))
							{
								IEnumerable<IMatchResult> iterator3;
								partialResult = res_3;
								if (CurrentCompound.DataType.HasValue && DataTypePropMatcher.Specified)
								{
									iterator3 = DataTypePropMatcher.Matcher.MultiMatchCompound(CurrentCompound.DataType.Value, partialResult, ctxt);
								}
								else if (!CurrentCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
								{
									// Both sides absent: the current partial result is passed
									// through unchanged as a one-item sequence, so the EventName
									// level still runs once.
									iterator3 = MatchResult.SingleElementSequence(partialResult);
								}
								else yield break;
								foreach (IMatchResult res_4 in iterator3)
								{
									IEnumerable<IMatchResult> iterator4;
									partialResult = res_4;
									if (CurrentCompound.EventName.HasValue && EventNamePropMatcher.Specified)
									{
										iterator4 = EventNamePropMatcher.Matcher.MultiMatchCompound(CurrentCompound.EventName.Value, partialResult, ctxt);
									}
									else if (!CurrentCompound.EventName.HasValue && !EventNamePropMatcher.Specified)
									{
										iterator4 = MatchResult.SingleElementSequence(partialResult);
									}
									else yield break;
									foreach (IMatchResult res_5 in iterator4)
									{
										partialResult = res_5;
										// Each value yielded here has passed all five properties
										// and is one complete alternative match.
										yield return partialResult;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes this matcher's pattern as text in the same property order that Match uses.
			/// Each property becomes a clause labelled with a quoted member path, and the clauses
			/// are joined with &amp;. Every sub-matcher appends its own pattern in place. With
			/// sub-patterns A to E the output reads (DtsxLoggingOptionsProperty _:
			/// ((@`_.TextContents` :A)&amp;(@`_.Property` :B)&amp;(@`_.Name` :C)&amp;(@`_.DataType`
			/// :D)&amp;(@`_.EventName` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxLoggingOptionsProperty _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TextContents` :");
				TextContentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Property` :");
				PropertyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EventName` :");
				EventNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// First closes the group of property clauses, then the outer parenthesis opened at
				// the start.
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matcher for DtsxLoggingOptionsPropertyProperty nodes. It works like the matcher above
		/// but checks only TextContents, Name and the optional DataType, using sub-matchers
		/// supplied to its constructor.
		/// </summary>
		public class DtsxLoggingOptionsPropertyPropertyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher applied to the node's TextContents. It is always consulted when the node
			/// type matches.
			/// </summary>
			private IMatcher TextContentsPropMatcher;

			private IMatcher NamePropMatcher;

			/// <summary>
			/// Wraps the DataType sub-matcher. Specified tells whether the pattern constrains
			/// DataType at all, and Matcher is only used when both it and the node's value are
			/// present.
			/// </summary>
			private OptionMatcher DataTypePropMatcher;

			/// <summary>
			/// Stores the three sub-matchers as given. The match methods dereference them without
			/// checks, so each must be non-null.
			/// </summary>
			public DtsxLoggingOptionsPropertyPropertyMatcher(IMatcher TextContentsPropMatcher, IMatcher NamePropMatcher, OptionMatcher DataTypePropMatcher)
			{
				this.TextContentsPropMatcher = TextContentsPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			/// <summary>
			/// Single-pass match in the order TextContents, Name, DataType. It stops at the first
			/// failing sub-result and returns it.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult PartialResult;
				if (compound is DtsxLoggingOptionsPropertyProperty)
				{
					IMatchResult localResult;
					DtsxLoggingOptionsPropertyProperty CurrentCompound = (DtsxLoggingOptionsPropertyProperty) compound;
					PartialResult = new MatchResult(true);
					localResult = TextContentsPropMatcher.MatchCompound(CurrentCompound.TextContents);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					localResult = NamePropMatcher.MatchCompound(CurrentCompound.Name);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// If the node has a DataType and the pattern specifies one, the inner matcher
					// decides. If both are absent, the check succeeds. If exactly one side is
					// present, the check fails.
					if (CurrentCompound.DataType.HasValue && DataTypePropMatcher.Specified)
					{
						localResult = DataTypePropMatcher.Matcher.MatchCompound(CurrentCompound.DataType.Value);
					}
					else if (!CurrentCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					// After this Combine, the result holds the bindings from all three properties.
					PartialResult = PartialResult.Combine(localResult);
				}
				else
				{
					PartialResult = MatchResult.Fail;
				}
				return PartialResult;
			}

			/// <summary>
			/// Enumerates all matches as nested iterations over TextContents, then Name, then
			/// DataType. Each level starts from the result the previous level yielded, beginning
			/// with currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult partialResult = currBs;
				if (compound is DtsxLoggingOptionsPropertyProperty)
				{
					DtsxLoggingOptionsPropertyProperty CurrentCompound = (DtsxLoggingOptionsPropertyProperty) compound;
					foreach (IMatchResult res_1 in TextContentsPropMatcher.MultiMatchCompound(CurrentCompound.TextContents, partialResult, ctxt))
					{
						partialResult = res_1;
						foreach (IMatchResult res_2 in NamePropMatcher.MultiMatchCompound(CurrentCompound.Name, partialResult, ctxt))
						{
							IEnumerable<IMatchResult> iterator3;
							partialResult = res_2;
							if (CurrentCompound.DataType.HasValue && DataTypePropMatcher.Specified)
							{
								iterator3 = DataTypePropMatcher.Matcher.MultiMatchCompound(CurrentCompound.DataType.Value, partialResult, ctxt);
							}
							else if (!CurrentCompound.DataType.HasValue && !DataTypePropMatcher.Specified)
							{
								// No DataType on either side: the running result is forwarded
								// once, so the Name alternatives still reach the output.
								iterator3 = MatchResult.SingleElementSequence(partialResult);
							}
							else yield break;
							foreach (IMatchResult res_3 in iterator3)
							{
								partialResult = res_3;
								yield return partialResult;
							}
						}
					}
				}
			}

			/// <summary>
			/// Prints the three-clause pattern in match order. With sub-patterns A, B and C it
			/// reads (DtsxLoggingOptionsPropertyProperty _: ((@`_.TextContents` :A)&amp;(@`_.Name`
			/// :B)&amp;(@`_.DataType` :C))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("DtsxLoggingOptionsPropertyProperty _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TextContents` :");
				TextContentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class DtsxOutputMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// RefId is the only property this matcher always checks. Every other property is
			/// optional and goes through an OptionMatcher.
			/// </summary>
			private IMatcher RefIdPropMatcher;

			private OptionMatcher NamePropMatcher;

			private OptionMatcher DescriptionPropMatcher;

			private OptionMatcher HasSideEffectsPropMatcher;

			private OptionMatcher DanglingPropMatcher;

			private OptionMatcher ErrorOrTruncationOperationPropMatcher;

			private OptionMatcher ErrorRowDispositionPropMatcher;

			private OptionMatcher TruncationRowDispositionPropMatcher;

			private OptionMatcher ExclusionGroupPropMatcher;

			private OptionMatcher SynchronousInputIdPropMatcher;

			private OptionMatcher DeleteOutputOnPathDetachedPropMatcher;

			private OptionMatcher IsErrorOutPropMatcher;

			private OptionMatcher IsSortedPropMatcher;

			private OptionMatcher PropertiesPropMatcher;

			private OptionMatcher OutputColumnsPropMatcher;

			private OptionMatcher ExternalMetadataColumnsPropMatcher;

			/// <summary>
			/// Takes one sub-matcher per checked property and stores them without validation. Match
			/// dereferences all sixteen, so none may be null.
			/// </summary>
			public DtsxOutputMatcher(IMatcher RefIdPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher HasSideEffectsPropMatcher, OptionMatcher DanglingPropMatcher, OptionMatcher ErrorOrTruncationOperationPropMatcher, OptionMatcher ErrorRowDispositionPropMatcher, OptionMatcher TruncationRowDispositionPropMatcher, OptionMatcher ExclusionGroupPropMatcher, OptionMatcher SynchronousInputIdPropMatcher, OptionMatcher DeleteOutputOnPathDetachedPropMatcher, OptionMatcher IsErrorOutPropMatcher, OptionMatcher IsSortedPropMatcher, OptionMatcher PropertiesPropMatcher, OptionMatcher OutputColumnsPropMatcher, OptionMatcher ExternalMetadataColumnsPropMatcher)
			{
				this.RefIdPropMatcher = RefIdPropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.DescriptionPropMatcher = DescriptionPropMatcher;
				this.HasSideEffectsPropMatcher = HasSideEffectsPropMatcher;
				this.DanglingPropMatcher = DanglingPropMatcher;
				this.ErrorOrTruncationOperationPropMatcher = ErrorOrTruncationOperationPropMatcher;
				this.ErrorRowDispositionPropMatcher = ErrorRowDispositionPropMatcher;
				this.TruncationRowDispositionPropMatcher = TruncationRowDispositionPropMatcher;
				this.ExclusionGroupPropMatcher = ExclusionGroupPropMatcher;
				this.SynchronousInputIdPropMatcher = SynchronousInputIdPropMatcher;
				this.DeleteOutputOnPathDetachedPropMatcher = DeleteOutputOnPathDetachedPropMatcher;
				this.IsErrorOutPropMatcher = IsErrorOutPropMatcher;
				this.IsSortedPropMatcher = IsSortedPropMatcher;
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.OutputColumnsPropMatcher = OutputColumnsPropMatcher;
				this.ExternalMetadataColumnsPropMatcher = ExternalMetadataColumnsPropMatcher;
			}

			/// <summary>
			/// Checks RefId and then fifteen optional properties in the order declared. It stops at
			/// the first failure, so that failure alone is returned and the properties after it are
			/// never examined. Putting more selective properties earlier would change which failure
			/// a caller sees.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult PartialResult;
				if (compound is DtsxOutput)
				{
					IMatchResult localResult;
					DtsxOutput CurrentCompound = (DtsxOutput) compound;
					PartialResult = new MatchResult(true);
					// RefId is checked unconditionally with MatchCompound, with no presence test.
					localResult = RefIdPropMatcher.MatchCompound(CurrentCompound.RefId);
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// Name is optional. The inner matcher runs only when the node has a Name and
					// the pattern specifies one. Both absent counts as success, and one-sided
					// presence fails.
					if (CurrentCompound.Name.HasValue && NamePropMatcher.Specified)
					{
						localResult = NamePropMatcher.Matcher.MatchCompound(CurrentCompound.Name.Value);
					}
					else if (!CurrentCompound.Name.HasValue && !NamePropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// Description and each optional property after it repeat the same three-way
					// rule. A pattern that leaves a property unspecified therefore requires the
					// node to lack it, rather than accepting any value.
					if (CurrentCompound.Description.HasValue && DescriptionPropMatcher.Specified)
					{
						localResult = DescriptionPropMatcher.Matcher.MatchCompound(CurrentCompound.Description.Value);
					}
					else if (!CurrentCompound.Description.HasValue && !DescriptionPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.HasSideEffects.HasValue && HasSideEffectsPropMatcher.Specified)
					{
						localResult = HasSideEffectsPropMatcher.Matcher.MatchCompound(CurrentCompound.HasSideEffects.Value);
					}
					else if (!CurrentCompound.HasSideEffects.HasValue && !HasSideEffectsPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.Dangling.HasValue && DanglingPropMatcher.Specified)
					{
						localResult = DanglingPropMatcher.Matcher.MatchCompound(CurrentCompound.Dangling.Value);
					}
					else if (!CurrentCompound.Dangling.HasValue && !DanglingPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// ErrorOrTruncationOperation: for example, a node holding a value checked
					// against an unspecified OptionMatcher lands in the else branch and fails the
					// whole match here.
					if (CurrentCompound.ErrorOrTruncationOperation.HasValue && ErrorOrTruncationOperationPropMatcher.Specified)
					{
						localResult = ErrorOrTruncationOperationPropMatcher.Matcher.MatchCompound(CurrentCompound.ErrorOrTruncationOperation.Value);
					}
					else if (!CurrentCompound.ErrorOrTruncationOperation.HasValue && !ErrorOrTruncationOperationPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.ErrorRowDisposition.HasValue && ErrorRowDispositionPropMatcher.Specified)
					{
						localResult = ErrorRowDispositionPropMatcher.Matcher.MatchCompound(CurrentCompound.ErrorRowDisposition.Value);
					}
					else if (!CurrentCompound.ErrorRowDisposition.HasValue && !ErrorRowDispositionPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.TruncationRowDisposition.HasValue && TruncationRowDispositionPropMatcher.Specified)
					{
						localResult = TruncationRowDispositionPropMatcher.Matcher.MatchCompound(CurrentCompound.TruncationRowDisposition.Value);
					}
					else if (!CurrentCompound.TruncationRowDisposition.HasValue && !TruncationRowDispositionPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.ExclusionGroup.HasValue && ExclusionGroupPropMatcher.Specified)
					{
						localResult = ExclusionGroupPropMatcher.Matcher.MatchCompound(CurrentCompound.ExclusionGroup.Value);
					}
					else if (!CurrentCompound.ExclusionGroup.HasValue && !ExclusionGroupPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// SynchronousInputId follows the same rule. Both absent succeeds and binds
					// nothing.
					if (CurrentCompound.SynchronousInputId.HasValue && SynchronousInputIdPropMatcher.Specified)
					{
						localResult = SynchronousInputIdPropMatcher.Matcher.MatchCompound(CurrentCompound.SynchronousInputId.Value);
					}
					else if (!CurrentCompound.SynchronousInputId.HasValue && !SynchronousInputIdPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.DeleteOutputOnPathDetached.HasValue && DeleteOutputOnPathDetachedPropMatcher.Specified)
					{
						localResult = DeleteOutputOnPathDetachedPropMatcher.Matcher.MatchCompound(CurrentCompound.DeleteOutputOnPathDetached.Value);
					}
					else if (!CurrentCompound.DeleteOutputOnPathDetached.HasValue && !DeleteOutputOnPathDetachedPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.IsErrorOut.HasValue && IsErrorOutPropMatcher.Specified)
					{
						localResult = IsErrorOutPropMatcher.Matcher.MatchCompound(CurrentCompound.IsErrorOut.Value);
					}
					else if (!CurrentCompound.IsErrorOut.HasValue && !IsErrorOutPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					if (CurrentCompound.IsSorted.HasValue && IsSortedPropMatcher.Specified)
					{
						localResult = IsSortedPropMatcher.Matcher.MatchCompound(CurrentCompound.IsSorted.Value);
					}
					else if (!CurrentCompound.IsSorted.HasValue && !IsSortedPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// Properties is optional like the scalar values and is checked with the same
					// presence rule before its inner matcher sees the value.
					if (CurrentCompound.Properties.HasValue && PropertiesPropMatcher.Specified)
					{
						localResult = PropertiesPropMatcher.Matcher.MatchCompound(CurrentCompound.Properties.Value);
					}
					else if (!CurrentCompound.Properties.HasValue && !PropertiesPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// OutputColumns: when both sides are present, the inner matcher receives the
					// unwrapped Value.
					if (CurrentCompound.OutputColumns.HasValue && OutputColumnsPropMatcher.Specified)
					{
						localResult = OutputColumnsPropMatcher.Matcher.MatchCompound(CurrentCompound.OutputColumns.Value);
					}
					else if (!CurrentCompound.OutputColumns.HasValue && !OutputColumnsPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					PartialResult = PartialResult.Combine(localResult);
					// ExternalMetadataColumns is the last property checked. It fails only after
					// every earlier property has already succeeded.
					if (CurrentCompound.ExternalMetadataColumns.HasValue && ExternalMetadataColumnsPropMatcher.Specified)
					{
						localResult = ExternalMetadataColumnsPropMatcher.Matcher.MatchCompound(CurrentCompound.ExternalMetadataColumns.Value);
					}
					else if (!CurrentCompound.ExternalMetadataColumns.HasValue && !ExternalMetadataColumnsPropMatcher.Specified)
					{
						localResult = new MatchResult(true);
					}
					else
					{
						localResult = MatchResult.Fail;
					}
					if (!localResult.Success)
					{
						return localResult;
					}
					// After this Combine, the result holds the bindings from RefId and every
					// optional property that both sides supplied.
					PartialResult = PartialResult.Combine(localResult);
				}
				else
				{
					// A node that is not a DtsxOutput fails without any sub-matcher running.
					PartialResult = MatchResult.Fail;
				}
				return PartialResult;
			}
		}
	}
}
