/*
 * Matchers nested here test whether a syntax-tree node of one concrete type fits a pattern, with
 * one sub-matcher per property of that node. Each matcher first checks the node's runtime type and
 * then visits the properties in a fixed order. Match returns one combined result and stops at the
 * first property that fails. MultiMatchCompound lazily yields every combined result: it nests one
 * loop per property, and each property's result becomes the starting state for the next property.
 * GenerateMatchinePattern writes the same properties, in the same order, as text into a shared
 * StringBuilder by recursing into each sub-matcher.
 */
#pragma warning disable IDE0090
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
	[ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{		
		public partial class OraCompositeHashPartitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates all ways the node can match, depth first, in the order Columns, then the
			/// optional sub-partition, then the two-kind choice. For example, if Columns yields 2
			/// results, the sub-partition yields 1 for each, and the choice yields 2 for each, then
			/// 4 results come out, and each one has been extended by all three properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// ctxtSt holds the running result. Each nesting level overwrites it with the
				// result it received, so the next property matcher builds on that result rather
				// than on currBs.
				IMatchResult ctxtSt = currBs;
				// A node of any other type gives an empty sequence rather than a failed result.
				if (compound is OraCompositeHashPartition)
				{
					var auxCompound = (OraCompositeHashPartition)compound;
					foreach (IMatchResult bs5 in ColumnsPropMatcher.MultiMatchCompound(auxCompound.Columns, ctxtSt, ctxt))// Columns
					{
						ctxtSt = bs5;
						IEnumerable<IMatchResult> bs6;
						// An optional property matches only when the node's presence agrees with
						// the pattern. If both have a value, the inner matcher decides. If both
						// lack one, the current state passes through unchanged. A mismatch hits
						// break, which leaves the Columns loop and ends the enumeration. The test
						// depends only on the node and the matcher, so a mismatch already stops on
						// the first Columns result and nothing is yielded.
						if (auxCompound.SubPartitionByRangeOrListOrHash.HasValue && SubPartitionByRangeOrListOrHashPropMatcher.Specified)
							bs6 = SubPartitionByRangeOrListOrHashPropMatcher.Matcher.MultiMatchCompound(auxCompound.SubPartitionByRangeOrListOrHash.Value, ctxtSt, ctxt); // SubPartitionByRangeOrListOrHash
						else if (!auxCompound.SubPartitionByRangeOrListOrHash.HasValue && !SubPartitionByRangeOrListOrHashPropMatcher.Specified)
							bs6 = MatchResult.SingleElementSequence(ctxtSt); // SubPartitionByRangeOrListOrHash
						else
							break;
						foreach (IMatchResult bs7 in bs6)
						{
							ctxtSt = bs7;
							IEnumerable<IMatchResult> bs8;
							// The choice matches only when the node's Kind equals the Kind the
							// matcher was built for. Kind 1 is matched against Value1 and Kind 2
							// against Value2. Any other Kind, or a Kind mismatch, ends the whole
							// enumeration through yield break.
							if (auxCompound.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Kind)
								if (auxCompound.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 1)
									bs8 = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MultiMatchCompound(auxCompound.IndividualHashPartitionsOrHashPartitionsByQuantity.Value1, ctxtSt, ctxt); // IndividualHashPartitionsOrHashPartitionsByQuantity
								else if (auxCompound.IndividualHashPartitionsOrHashPartitionsByQuantity.Kind == 2)
									bs8 = IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.Matcher.MultiMatchCompound(auxCompound.IndividualHashPartitionsOrHashPartitionsByQuantity.Value2, ctxtSt, ctxt); // IndividualHashPartitionsOrHashPartitionsByQuantity
								else 
									yield break;
							else
								yield break;
							// Each innermost result is a complete match of all three properties
							// and is yielded as soon as it is found. Later alternatives are
							// computed only if the caller keeps enumerating.
							foreach (IMatchResult bs9 in bs8)
							{
								ctxtSt = bs9;
								yield return ctxtSt ;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Emits a text pattern of the form "(OraCompositeHashPartition _: ((@`_.Columns`
			/// :…)&amp;(@`_.SubPartitionByRangeOrListOrHash`
			/// :…)&amp;(@`_.IndividualHashPartitionsOrHashPartitionsByQuantity` :…)))". Each … is
			/// filled in by the sub-matcher, and the order matches the order in which
			/// MultiMatchCompound visits the properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCompositeHashPartition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Columns` :"); // Columns
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SubPartitionByRangeOrListOrHash` :"); // SubPartitionByRangeOrListOrHash
				SubPartitionByRangeOrListOrHashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IndividualHashPartitionsOrHashPartitionsByQuantity` :"); // IndividualHashPartitionsOrHashPartitionsByQuantity
				IndividualHashPartitionsOrHashPartitionsByQuantityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node with three properties: two plain compound properties and a list property,
		/// which is checked through a sequence matcher.
		/// </summary>
		public class OraCompositeListPartitionsMatcher : BaseTypeMatcher
		{
			private IMatcher BodyPropMatcher;

			private IMatcher SubPartitionByRangeOrListOrHashPropMatcher;

			/// <summary>
			/// Sequence matcher for the list property. Both Match and MultiMatch call it with a
			/// start index of 0, so it works from the first element of the list.
			/// </summary>
			private ISeqMatcher<OraListPartitionDescription> ListPartitionDescPropMatcher;


			/// <summary>
			/// Stores the sub-matchers exactly as given; nothing here checks them for null.
			/// </summary>
			public OraCompositeListPartitionsMatcher(IMatcher BodyPropMatcher, IMatcher SubPartitionByRangeOrListOrHashPropMatcher, ISeqMatcher<OraListPartitionDescription> ListPartitionDescPropMatcher)
			{
				this.BodyPropMatcher = BodyPropMatcher;
				this.SubPartitionByRangeOrListOrHashPropMatcher = SubPartitionByRangeOrListOrHashPropMatcher;
				this.ListPartitionDescPropMatcher = ListPartitionDescPropMatcher;
			}
			
			
			/// <summary>
			/// Starts from a successful empty result and combines in each property's result in
			/// turn. On the first failure it returns that property's own result, not
			/// MatchResult.Fail, so the caller sees the failure detail from the failing
			/// sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraCompositeListPartitions)
				{
					var auxCompound = (OraCompositeListPartitions)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					bs2 = BodyPropMatcher.MatchCompound(auxCompound.Body);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					bs2 = SubPartitionByRangeOrListOrHashPropMatcher.MatchCompound(auxCompound.SubPartitionByRangeOrListOrHash);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					// The list is matched from index 0, so the sequence matcher works over the
					// whole list, not over a tail of it.
					bs2 = ListPartitionDescPropMatcher.Match(0, auxCompound.ListPartitionDesc);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// Three nested loops, one per property, in the same order as in Match. Every
			/// successful combination is yielded, so with 2 Body results, 3 sub-partition results
			/// and 1 list result for each, 6 results come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraCompositeListPartitions)
				{
					var auxCompound = (OraCompositeListPartitions)compound;
					foreach (IMatchResult bs3 in BodyPropMatcher.MultiMatchCompound(auxCompound.Body, ctxtSt, ctxt))// Body
					{
						ctxtSt = bs3;
						foreach (IMatchResult bs4 in SubPartitionByRangeOrListOrHashPropMatcher.MultiMatchCompound(auxCompound.SubPartitionByRangeOrListOrHash, ctxtSt, ctxt))// SubPartitionByRangeOrListOrHash
						{
							ctxtSt = bs4;
							foreach (IMatchResult bs5 in ListPartitionDescPropMatcher.MultiMatch(0, auxCompound.ListPartitionDesc, ctxtSt, ctxt))	// ListPartitionDesc
							{
								ctxtSt = bs5;
								yield return ctxtSt ;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the same parenthesised, &amp;-joined property layout used by every matcher
			/// here, with the Body, sub-partition and list sub-patterns in visit order.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCompositeListPartitions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Body` :"); // Body
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SubPartitionByRangeOrListOrHash` :"); // SubPartitionByRangeOrListOrHash
				SubPartitionByRangeOrListOrHashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ListPartitionDesc` :"); // ListPartitionDesc
				ListPartitionDescPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a node with a compound property, a second compound property and a list property
		/// that is matched from index 0 through a sequence matcher.
		/// </summary>
		public class OraCompositeRangePartitionsMatcher : BaseTypeMatcher
		{
			private IMatcher PartitionByRangePropMatcher;

			private IMatcher SubpartitionOptionPropMatcher;

			private ISeqMatcher<OraRangePartitionDesc> RangePartitionDescSequencePropMatcher;


			public OraCompositeRangePartitionsMatcher(IMatcher PartitionByRangePropMatcher, IMatcher SubpartitionOptionPropMatcher, ISeqMatcher<OraRangePartitionDesc> RangePartitionDescSequencePropMatcher)
			{
				this.PartitionByRangePropMatcher = PartitionByRangePropMatcher;
				this.SubpartitionOptionPropMatcher = SubpartitionOptionPropMatcher;
				this.RangePartitionDescSequencePropMatcher = RangePartitionDescSequencePropMatcher;
			}
			
			
			/// <summary>
			/// Combines the three property results in order and returns the first failing one
			/// unchanged. A node of any other type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraCompositeRangePartitions)
				{
					var auxCompound = (OraCompositeRangePartitions)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					bs2 = PartitionByRangePropMatcher.MatchCompound(auxCompound.PartitionByRange);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					bs2 = SubpartitionOptionPropMatcher.MatchCompound(auxCompound.SubpartitionOption);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					// The range description list is matched starting at its first element.
					bs2 = RangePartitionDescSequencePropMatcher.Match(0, auxCompound.RangePartitionDescSequence);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// Yields each combination of results from the first compound property, the second
			/// compound property and the range description list, depth first. Any property with no
			/// result cuts off the branches beneath it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraCompositeRangePartitions)
				{
					var auxCompound = (OraCompositeRangePartitions)compound;
					foreach (IMatchResult bs3 in PartitionByRangePropMatcher.MultiMatchCompound(auxCompound.PartitionByRange, ctxtSt, ctxt))// PartitionByRange
					{
						ctxtSt = bs3;
						foreach (IMatchResult bs4 in SubpartitionOptionPropMatcher.MultiMatchCompound(auxCompound.SubpartitionOption, ctxtSt, ctxt))// SubpartitionOption
						{
							ctxtSt = bs4;
							foreach (IMatchResult bs5 in RangePartitionDescSequencePropMatcher.MultiMatch(0, auxCompound.RangePartitionDescSequence, ctxtSt, ctxt))	// RangePartitionDescSequence
							{
								ctxtSt = bs5;
								yield return ctxtSt ;
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCompositeRangePartitions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionByRange` :"); // PartitionByRange
				PartitionByRangePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SubpartitionOption` :"); // SubpartitionOption
				SubpartitionOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RangePartitionDescSequence` :"); // RangePartitionDescSequence
				RangePartitionDescSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a node that has only a directory-name property, so its result is just that
		/// property's result combined onto an initial success.
		/// </summary>
		public class OraDefaultDirectoryMatcher : BaseTypeMatcher
		{
			private IMatcher DirectoryNamePropMatcher;


			public OraDefaultDirectoryMatcher(IMatcher DirectoryNamePropMatcher)
			{
				this.DirectoryNamePropMatcher = DirectoryNamePropMatcher;
			}
			
			
			/// <summary>
			/// One property to check. A failure is returned as the sub-matcher produced it, and a
			/// success is combined onto the initial success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraDefaultDirectory)
				{
					var auxCompound = (OraDefaultDirectory)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					bs2 = DirectoryNamePropMatcher.MatchCompound(auxCompound.DirectoryName);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// Passes through every result the directory-name matcher yields, starting from currBs.
			/// A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraDefaultDirectory)
				{
					var auxCompound = (OraDefaultDirectory)compound;
					foreach (IMatchResult bs3 in DirectoryNamePropMatcher.MultiMatchCompound(auxCompound.DirectoryName, ctxtSt, ctxt))// DirectoryName
					{
						ctxtSt = bs3;
						yield return ctxtSt ;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDefaultDirectory _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DirectoryName` :"); // DirectoryName
				DirectoryNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node with an optional compound directory name, an optional atom colon and a
		/// required atom location specifier.
		/// </summary>
		public class OraDirectoryLocationSpecifierMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// An OptionMatcher carries Specified, which says whether the pattern expects the
			/// property at all, and Matcher, which is the inner matcher used when it does.
			/// </summary>
			private OptionMatcher DirectoryNamePropMatcher;

			private OptionMatcher ColonPropMatcher;

			private IMatcher LocationSpecifierPropMatcher;


			public OraDirectoryLocationSpecifierMatcher(OptionMatcher DirectoryNamePropMatcher, OptionMatcher ColonPropMatcher, IMatcher LocationSpecifierPropMatcher)
			{
				this.DirectoryNamePropMatcher = DirectoryNamePropMatcher;
				this.ColonPropMatcher = ColonPropMatcher;
				this.LocationSpecifierPropMatcher = LocationSpecifierPropMatcher;
			}
			
			
			/// <summary>
			/// Each optional property is checked for agreement between the node's HasValue and the
			/// matcher's Specified before any inner matching happens. Absent in both counts as
			/// success. The colon and the location specifier are atoms, so MatchAtom is used for
			/// them instead of MatchCompound.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraDirectoryLocationSpecifier)
				{
					var auxCompound = (OraDirectoryLocationSpecifier)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					// Both present means the inner matcher decides. Both absent means success with
					// nothing to combine. Present in only one of the two means failure.
					if (auxCompound.DirectoryName.HasValue && DirectoryNamePropMatcher.Specified)
						bs2 = DirectoryNamePropMatcher.Matcher.MatchCompound(auxCompound.DirectoryName.Value);
					else if (!auxCompound.DirectoryName.HasValue && !DirectoryNamePropMatcher.Specified)
						bs2 = new MatchResult(true);
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					if (auxCompound.Colon.HasValue && ColonPropMatcher.Specified)
						bs2 = ColonPropMatcher.Matcher.MatchAtom(auxCompound.Colon.Value);
					else if (!auxCompound.Colon.HasValue && !ColonPropMatcher.Specified)
						bs2 = new MatchResult(true);
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					// The location specifier is required, so it is always matched directly, with
					// no presence check.
					bs2 = LocationSpecifierPropMatcher.MatchAtom(auxCompound.LocationSpecifier);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			/// <summary>
			/// Runs through the directory name, the colon and the location specifier in nested
			/// loops. An absent-and-unspecified optional property contributes exactly one
			/// pass-through result, so it neither multiplies nor removes alternatives.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraDirectoryLocationSpecifier)
				{
					var auxCompound = (OraDirectoryLocationSpecifier)compound;
					IEnumerable<IMatchResult> bs2;
					// A disagreement on the directory name ends the enumeration before anything is
					// yielded.
					if (auxCompound.DirectoryName.HasValue && DirectoryNamePropMatcher.Specified)
						bs2 = DirectoryNamePropMatcher.Matcher.MultiMatchCompound(auxCompound.DirectoryName.Value, ctxtSt, ctxt); // DirectoryName
					else if (!auxCompound.DirectoryName.HasValue && !DirectoryNamePropMatcher.Specified)
						bs2 = MatchResult.SingleElementSequence(ctxtSt); // DirectoryName
					else
						yield break;
					foreach (IMatchResult bs3 in bs2)
					{
						ctxtSt = bs3;
						IEnumerable<IMatchResult> bs4;
						// A disagreement on the colon hits break, which leaves the directory-name
						// loop. Nothing follows that loop, so the enumeration ends. The test does
						// not depend on the loop's current result, so this happens on the first
						// directory-name result.
						if (auxCompound.Colon.HasValue && ColonPropMatcher.Specified)
							bs4 = ColonPropMatcher.Matcher.MultiMatchAtom(auxCompound.Colon.Value, ctxtSt, ctxt); // Colon
						else if (!auxCompound.Colon.HasValue && !ColonPropMatcher.Specified)
							bs4 = MatchResult.SingleElementSequence(ctxtSt); // Colon
						else
							break;
						foreach (IMatchResult bs5 in bs4)
						{
							ctxtSt = bs5;
							// Each location-specifier result completes a match and is yielded at
							// once.
							foreach (IMatchResult bs6 in LocationSpecifierPropMatcher.MultiMatchAtom(auxCompound.LocationSpecifier, ctxtSt, ctxt))	// LocationSpecifier
							{
								ctxtSt = bs6;
								yield return ctxtSt ;
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDirectoryLocationSpecifier _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DirectoryName` :"); // DirectoryName
				DirectoryNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Colon` :"); // Colon
				ColonPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LocationSpecifier` :"); // LocationSpecifier
				LocationSpecifierPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node whose only property is a two-kind choice. The choice is checked through a
		/// ChoiceMatcher that is fixed to one Kind.
		/// </summary>
		public class OraGlobalPartitionedIndexMatcher : BaseTypeMatcher
		{
			private ChoiceMatcher RangeOrHashPropMatcher;


			public OraGlobalPartitionedIndexMatcher(ChoiceMatcher RangeOrHashPropMatcher)
			{
				this.RangeOrHashPropMatcher = RangeOrHashPropMatcher;
			}
			
			
			/// <summary>
			/// The choice succeeds only when the node's Kind equals the matcher's Kind and is 1 or
			/// 2. The matching value, Value1 or Value2, goes to the inner matcher. Anything else
			/// fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraGlobalPartitionedIndex)
				{
					var auxCompound = (OraGlobalPartitionedIndex)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					if (auxCompound.RangeOrHash.Kind == RangeOrHashPropMatcher.Kind)
						if (auxCompound.RangeOrHash.Kind == 1)
							bs2 = RangeOrHashPropMatcher.Matcher.MatchCompound(auxCompound.RangeOrHash.Value1);
						else if (auxCompound.RangeOrHash.Kind == 2)
							bs2 = RangeOrHashPropMatcher.Matcher.MatchCompound(auxCompound.RangeOrHash.Value2);
						else
							bs2 = MatchResult.Fail;
					else
						bs2 = MatchResult.Fail;
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraGlobalPartitionedIndex)
				{
					var auxCompound = (OraGlobalPartitionedIndex)compound;
					// When the Kinds differ, the block is skipped and the sequence is empty. This
					// is the multi-match counterpart of the Fail result in Match.
					if (auxCompound.RangeOrHash.Kind == RangeOrHashPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> bs2;
						if (auxCompound.RangeOrHash.Kind == 1)
							bs2 = RangeOrHashPropMatcher.Matcher.MultiMatchCompound(auxCompound.RangeOrHash.Value1, ctxtSt, ctxt); // RangeOrHash
						else if (auxCompound.RangeOrHash.Kind == 2)
							bs2 = RangeOrHashPropMatcher.Matcher.MultiMatchCompound(auxCompound.RangeOrHash.Value2, ctxtSt, ctxt); // RangeOrHash
						else 
							yield break;
						foreach (IMatchResult bs3 in bs2)
						{
							ctxtSt = bs3;
							yield return ctxtSt ;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraGlobalPartitionedIndex _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RangeOrHash` :"); // RangeOrHash
				RangeOrHashPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		/// <summary>
		/// Matches a node with a compound property followed by a list of clauses, which is matched
		/// from index 0.
		/// </summary>
		public class OraGlobalPartitionedRangeMatcher : BaseTypeMatcher
		{
			private IMatcher PartitionByRangePropMatcher;

			private ISeqMatcher<OraIndexPartitioningClause> IndexPartitioningClausesPropMatcher;


			public OraGlobalPartitionedRangeMatcher(IMatcher PartitionByRangePropMatcher, ISeqMatcher<OraIndexPartitioningClause> IndexPartitioningClausesPropMatcher)
			{
				this.PartitionByRangePropMatcher = PartitionByRangePropMatcher;
				this.IndexPartitioningClausesPropMatcher = IndexPartitioningClausesPropMatcher;
			}
			
			
			/// <summary>
			/// Checks the compound property first and the clause list second. The first failure is
			/// returned as it came from the sub-matcher.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult bs;
				if (compound is OraGlobalPartitionedRange)
				{
					var auxCompound = (OraGlobalPartitionedRange)compound;
					IMatchResult bs2;
					bs = new MatchResult(true);
					bs2 = PartitionByRangePropMatcher.MatchCompound(auxCompound.PartitionByRange);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
					bs2 = IndexPartitioningClausesPropMatcher.Match(0, auxCompound.IndexPartitioningClauses);
					if (!bs2.Success)
					{
						return bs2;
					}
					bs = bs.Combine(bs2);
				}
				else
				{
					bs = MatchResult.Fail;
				}
				return bs;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult ctxtSt = currBs;
				if (compound is OraGlobalPartitionedRange)
				{
					var auxCompound = (OraGlobalPartitionedRange)compound;
					foreach (IMatchResult bs3 in PartitionByRangePropMatcher.MultiMatchCompound(auxCompound.PartitionByRange, ctxtSt, ctxt))// PartitionByRange
					{
						ctxtSt = bs3;
						// For each result of the compound property, every way the clause list can
						// match from its first element is yielded, each one extending that
						// property's result.
						foreach (IMatchResult bs4 in IndexPartitioningClausesPropMatcher.MultiMatch(0, auxCompound.IndexPartitioningClauses, ctxtSt, ctxt))	// IndexPartitioningClauses
						{
							ctxtSt = bs4;
							yield return ctxtSt ;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraGlobalPartitionedRange _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionByRange` :"); // PartitionByRange
				PartitionByRangePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IndexPartitioningClauses` :"); // IndexPartitioningClauses
				IndexPartitioningClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraHashPartitionByQuantityMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the required quantity property. The other three properties are optional,
			/// so they go through OptionMatcher with its Specified and Matcher pair.
			/// </summary>
			private IMatcher HashPartitionQuantityPropMatcher;

			private OptionMatcher StoreInPropMatcher;

			private OptionMatcher TableOrIndexCompressionPropMatcher;

			private OptionMatcher OverflowPropMatcher;


			/// <summary>
			/// Stores one required and three optional sub-matchers. Their order follows the
			/// constructor parameters, not any matching order shown here.
			/// </summary>
			public OraHashPartitionByQuantityMatcher(IMatcher HashPartitionQuantityPropMatcher, OptionMatcher StoreInPropMatcher, OptionMatcher TableOrIndexCompressionPropMatcher, OptionMatcher OverflowPropMatcher)
			{
				this.HashPartitionQuantityPropMatcher = HashPartitionQuantityPropMatcher;
				this.StoreInPropMatcher = StoreInPropMatcher;
				this.TableOrIndexCompressionPropMatcher = TableOrIndexCompressionPropMatcher;
				this.OverflowPropMatcher = OverflowPropMatcher;
			}
		}
	}
}
