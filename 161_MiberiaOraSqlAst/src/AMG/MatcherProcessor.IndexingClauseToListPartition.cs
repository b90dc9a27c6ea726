/*
 * Matches partitioning and indexing clause nodes of a SQL syntax tree against patterns built from
 * per-property matchers. Each matcher first checks that the compound is its node type and returns
 * MatchResult.Fail for any other type. Match tests the node's properties in a fixed order, folds
 * each success into one result with Combine, and returns the first failing result unchanged.
 * MultiMatchCompound passes a binding result through one nested loop per property, so each
 * property matcher starts from the binding left by the ones before it, and it yields every
 * complete combination. GenerateMatchinePattern writes a text pattern that joins the property
 * patterns with '&'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraHashPartitionByQuantityMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The quantity atom is required and is matched first. StoreIn, TableOrIndexCompression
			/// and Overflow are optional and are then checked in that order, each under the
			/// presence rule described below.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraHashPartitionByQuantity)
				{
					var c = (OraHashPartitionByQuantity)compound;
					// mr starts as a success, so when every property passes the caller gets the
					// combination of their results. useableResult keeps each property's own
					// result, so a failure is returned exactly as the property matcher produced
					// it, not replaced by Fail.
					IMatchResult mr = new MatchResult(true), useableResult;
					if ((useableResult = HashPartitionQuantityPropMatcher.MatchAtom(c.HashPartitionQuantity)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					// Presence rule, repeated for every optional property in this file. If the
					// node has a value and the pattern specifies one, the inner matcher decides.
					// If both are absent, the result is a plain success. If only one side is
					// present, the result is Fail. For example, a node carrying StoreIn tested
					// against a pattern built without StoreIn fails here.
					if ((c.StoreIn.HasValue && StoreInPropMatcher.Specified))
						useableResult = StoreInPropMatcher.Matcher.MatchCompound(c.StoreIn.Value);
					else if ((!c.StoreIn.HasValue && !StoreInPropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					// Returning at the first failure means later properties are never evaluated,
					// and nothing already combined into mr is returned.
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.TableOrIndexCompression.HasValue && TableOrIndexCompressionPropMatcher.Specified))
						useableResult = TableOrIndexCompressionPropMatcher.Matcher.MatchCompound(c.TableOrIndexCompression.Value);
					else if ((!c.TableOrIndexCompression.HasValue && !TableOrIndexCompressionPropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.Overflow.HasValue && OverflowPropMatcher.Specified))
						useableResult = OverflowPropMatcher.Matcher.MatchCompound(c.Overflow.Value);
					else if ((!c.Overflow.HasValue && !OverflowPropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields every binding under which the whole node matches, starting from currBs. The
			/// result is an empty sequence for a different node type, or when the first matcher
			/// yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// b is the running binding. Each loop level overwrites it with its own element
				// before descending, so every inner matcher receives the binding chosen by all the
				// outer levels at that moment.
				IMatchResult b = currBs;
				if (compound is OraHashPartitionByQuantity)
				{
					var c = (OraHashPartitionByQuantity)compound;
	// C : Required Multisatisfiable -> FirstNode : a.HashPartitionQuantity //PID_HASHPARTITIONBYQUANTITY_HASHPARTITIONQUANTITY
					foreach (var b_01 in HashPartitionQuantityPropMatcher.MultiMatchAtom(c.HashPartitionQuantity, b, ctxt))
					{
						// Reassigning b on every outer iteration discards whatever the inner loops
						// left in it during the previous iteration.
						b = b_01;
						IEnumerable<IMatchResult> MultiMatchesFor_StoreIn;
						// A presence mismatch depends only on the node and the pattern, not on b.
						// It is therefore reached on the first outer iteration, before anything is
						// yielded. Here it exits the only enclosing loop, which ends the method
						// with an empty sequence.
						if ((c.StoreIn.HasValue && StoreInPropMatcher.Specified))
							MultiMatchesFor_StoreIn = (StoreInPropMatcher.Matcher.MultiMatchCompound(c.StoreIn.Value, b, ctxt));
						else if ((!c.StoreIn.HasValue && !StoreInPropMatcher.Specified))
							MultiMatchesFor_StoreIn = (MatchResult.SingleElementSequence(b));
						else
							break;
						foreach (var b_02 in MultiMatchesFor_StoreIn)
						{
							b = b_02;
							IEnumerable<IMatchResult> MultiMatchesFor_TableOrIndexCompression;
							// As above, a presence mismatch is found on the first pass through
							// this level, before any inner yield. yield break therefore also
							// leaves the sequence empty.
							if ((c.TableOrIndexCompression.HasValue && TableOrIndexCompressionPropMatcher.Specified))
								MultiMatchesFor_TableOrIndexCompression = (TableOrIndexCompressionPropMatcher.Matcher.MultiMatchCompound(c.TableOrIndexCompression.Value, b, ctxt));
							else if ((!c.TableOrIndexCompression.HasValue && !TableOrIndexCompressionPropMatcher.Specified))
								MultiMatchesFor_TableOrIndexCompression = (MatchResult.SingleElementSequence(b));
							else
								yield break;
							foreach (var b_03 in MultiMatchesFor_TableOrIndexCompression)
							{
								b = b_03;
								IEnumerable<IMatchResult> MultiMatchesFor_Overflow;
								if ((c.Overflow.HasValue && OverflowPropMatcher.Specified))
									MultiMatchesFor_Overflow = (OverflowPropMatcher.Matcher.MultiMatchCompound(c.Overflow.Value, b, ctxt));
								else if ((!c.Overflow.HasValue && !OverflowPropMatcher.Specified))
									MultiMatchesFor_Overflow = (MatchResult.SingleElementSequence(b));
								else
									yield break;
								// The number of results is the product of the counts each level
								// yields. For example, 2 quantity bindings × 1 × 1 × 3 overflow
								// bindings gives 6 bindings.
								foreach (var b_04 in MultiMatchesFor_Overflow)
								{
									b = b_04;
									// Each yielded b is the binding after all four properties have
									// matched. The next iteration of any level replaces it.
									yield return b;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// For property patterns P1 to P4 the output is (OraHashPartitionByQuantity _:
			/// ((@`_.HashPartitionQuantity` :P1)&amp;(@`_.StoreIn`
			/// :P2)&amp;(@`_.TableOrIndexCompression` :P3)&amp;(@`_.Overflow` :P4))). The
			/// properties appear in the same order Match tests them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraHashPartitionByQuantity _");
				builder.Append(": (");
				builder.Append('(');
				builder.Append("@`_.HashPartitionQuantity` :");
				this.HashPartitionQuantityPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.StoreIn` :");
				this.StoreInPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.TableOrIndexCompression` :");
				this.TableOrIndexCompressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.Overflow` :");
				this.OverflowPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				// The first closing parenthesis closes the group opened after ": (", and the
				// second closes the one opened at the start.
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches an indexing clause node through its single OnOrOff atom. The result is whatever
		/// the atom matcher returns, combined into a success.
		/// </summary>
		public class OraIndexingClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Supplied by the constructor and never reassigned. It is used as an atom matcher by
			/// both matching methods and by the pattern writer.
			/// </summary>
			private IMatcher OnOrOffPropMatcher;

			public OraIndexingClauseMatcher(IMatcher OnOrOffPropMatcher)
			{
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;

			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexingClause)
				{
					var c = (OraIndexingClause)compound;
					IMatchResult mr = new MatchResult(true), useableResult;
					if ((useableResult = OnOrOffPropMatcher.MatchAtom(c.OnOrOff)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one binding per result of the OnOrOff atom matcher, each starting from
			/// currBs. It yields nothing for any other node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is OraIndexingClause)
				{
					var c = (OraIndexingClause)compound;
	// C : Required Multisatisfiable -> FirstNode : a.OnOrOff //PID_INDEXINGCLAUSE_ONORBOFF
					foreach (var b_01 in OnOrOffPropMatcher.MultiMatchAtom(c.OnOrOff, b, ctxt))
					{
						b = b_01;
						yield return b;
					}
				}
			}

			/// <summary>
			/// Produces (OraIndexingClause _: ((@`_.OnOrOff` :P))), where P is the atom matcher's
			/// own pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraIndexingClause _");
				builder.Append(": (");
				builder.Append('(');
				builder.Append("@`_.OnOrOff` :");
				this.OnOrOffPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches an index partitioning clause. PartitionName is optional, RangeValuesClause is a
		/// required compound, and SegmentAttributeClause is a sequence of segment attribute or
		/// index compression items.
		/// </summary>
		public class OraIndexPartitioningClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// OptionMatcher: Specified records whether the pattern expects a partition name, and
			/// Matcher is the inner matcher used when it does.
			/// </summary>
			private OptionMatcher PartitionNamePropMatcher;
			private IMatcher RangeValuesClausePropMatcher;
			/// <summary>
			/// The sequence matcher receives the node's whole SegmentAttributeClause collection
			/// rather than single elements.
			/// </summary>
			private ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttributeClausePropMatcher;

			public OraIndexPartitioningClauseMatcher(OptionMatcher PartitionNamePropMatcher, IMatcher RangeValuesClausePropMatcher, ISeqMatcher<OraSegmentAttrOrIndexCompression> SegmentAttributeClausePropMatcher)
			{
				this.PartitionNamePropMatcher = PartitionNamePropMatcher;
				this.RangeValuesClausePropMatcher = RangeValuesClausePropMatcher;
				this.SegmentAttributeClausePropMatcher = SegmentAttributeClausePropMatcher;
			}

			/// <summary>
			/// The order is PartitionName, RangeValuesClause, then SegmentAttributeClause. Only the
			/// first failure in that order is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndexPartitioningClause)
				{
					var c = (OraIndexPartitioningClause)compound;
					IMatchResult mr = new MatchResult(true), useableResult;
					if ((c.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
						useableResult = PartitionNamePropMatcher.Matcher.MatchCompound(c.PartitionName.Value);
					else if ((!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((useableResult = RangeValuesClausePropMatcher.MatchCompound(c.RangeValuesClause)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					// Called with 0 as its first argument, the same value MultiMatchCompound
					// passes to MultiMatch for this property.
					if ((useableResult = SegmentAttributeClausePropMatcher.Match(0, c.SegmentAttributeClause)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// The nesting order matches Match: partition name, range values, then the segment
			/// attribute sequence. Each yielded binding has passed all three.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is OraIndexPartitioningClause)
				{
					var c = (OraIndexPartitioningClause)compound;
	// E : Required SingleCompound -> FirstNode : a.PartitionName //PID_INDEXPARTITIONINGCLAUSE_PARTITIONNAME
					IEnumerable<IMatchResult> MultiMatchesFor_PartitionName;
					// At this first level a presence mismatch ends the method before any loop
					// runs, giving an empty sequence.
					if ((c.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
						MultiMatchesFor_PartitionName = (PartitionNamePropMatcher.Matcher.MultiMatchCompound(c.PartitionName.Value, b, ctxt));
					else if ((!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified))
						MultiMatchesFor_PartitionName = (MatchResult.SingleElementSequence(b));
					else
						yield break;
					foreach (var b_PartitionName in MultiMatchesFor_PartitionName)
					{
						b = b_PartitionName;
	// C : Required Multisatisfiable -> FirstNode : a.RangeValuesClause //PID_INDEXPARTITIONINGCLAUSE_RANGEVALUESCLAUSE
						foreach (var b_01 in RangeValuesClausePropMatcher.MultiMatchCompound(c.RangeValuesClause, b, ctxt))
						{
							b = b_01;
	// C : Required Multisatisfiable -> FirstNode : a.SegmentAttributeClause //PID_INDEXPARTITIONINGCLAUSE_SEGMENTATTRIBUTECLAUSE
							foreach (var b_02 in SegmentAttributeClausePropMatcher.MultiMatch(0, c.SegmentAttributeClause, b, ctxt))
							{
								// This is the innermost level. Each sequence-matcher binding is
								// yielded as a complete match of the clause.
								b = b_02;
								yield return b;
							}
						}
					}
				}
			}

			/// <summary>
			/// Produces (OraIndexPartitioningClause _: ((@`_.PartitionName`
			/// :P1)&amp;(@`_.RangeValuesClause` :P2)&amp;(@`_.SegmentAttributeClause` :P3))). For
			/// PartitionName, the option matcher writes its own pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraIndexPartitioningClause _");
				builder.Append(": (");
				builder.Append('(');
				builder.Append("@`_.PartitionName` :");
				this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.RangeValuesClause` :");
				this.RangeValuesClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.SegmentAttributeClause` :");
				this.SegmentAttributeClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches one individually listed hash partition. Partition is a required atom, followed
		/// by five optional compounds, each handled by the presence rule.
		/// </summary>
		public class OraIndividualHashPartitionItemMatcher : BaseTypeMatcher
		{
			private IMatcher PartitionPropMatcher;
			/// <summary>
			/// All five optional properties use OptionMatcher. A node and a pattern must agree on
			/// whether each one is present.
			/// </summary>
			private OptionMatcher PartitionNamePropMatcher;
			private OptionMatcher ReadOnlyClausePropMatcher;
			private OptionMatcher IndexingClausePropMatcher;
			private OptionMatcher SegmentPropMatcher;
			private OptionMatcher PartitioningStorageClausePropMatcher;

			public OraIndividualHashPartitionItemMatcher(IMatcher PartitionPropMatcher, OptionMatcher PartitionNamePropMatcher, OptionMatcher ReadOnlyClausePropMatcher, OptionMatcher IndexingClausePropMatcher, OptionMatcher SegmentPropMatcher, OptionMatcher PartitioningStorageClausePropMatcher)
			{
				this.PartitionPropMatcher = PartitionPropMatcher;
				this.PartitionNamePropMatcher = PartitionNamePropMatcher;
				this.ReadOnlyClausePropMatcher = ReadOnlyClausePropMatcher;
				this.IndexingClausePropMatcher = IndexingClausePropMatcher;
				this.SegmentPropMatcher = SegmentPropMatcher;
				this.PartitioningStorageClausePropMatcher = PartitioningStorageClausePropMatcher;
			}

			/// <summary>
			/// The checks run in field order: Partition, PartitionName, ReadOnlyClause,
			/// IndexingClause, Segment, PartitioningStorageClause. The first failing property's
			/// result is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndividualHashPartitionItem)
				{
					var c = (OraIndividualHashPartitionItem)compound;
					IMatchResult mr = new MatchResult(true), useableResult;
					// Partition is checked with MatchAtom rather than MatchCompound, the same way
					// the other single-value required properties in this file are matched.
					if ((useableResult = PartitionPropMatcher.MatchAtom(c.Partition)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
						useableResult = PartitionNamePropMatcher.Matcher.MatchCompound(c.PartitionName.Value);
					else if ((!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.ReadOnlyClause.HasValue && ReadOnlyClausePropMatcher.Specified))
						useableResult = ReadOnlyClausePropMatcher.Matcher.MatchCompound(c.ReadOnlyClause.Value);
					else if ((!c.ReadOnlyClause.HasValue && !ReadOnlyClausePropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.IndexingClause.HasValue && IndexingClausePropMatcher.Specified))
						useableResult = IndexingClausePropMatcher.Matcher.MatchCompound(c.IndexingClause.Value);
					else if ((!c.IndexingClause.HasValue && !IndexingClausePropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.Segment.HasValue && SegmentPropMatcher.Specified))
						useableResult = SegmentPropMatcher.Matcher.MatchCompound(c.Segment.Value);
					else if ((!c.Segment.HasValue && !SegmentPropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					if ((c.PartitioningStorageClause.HasValue && PartitioningStorageClausePropMatcher.Specified))
						useableResult = PartitioningStorageClausePropMatcher.Matcher.MatchCompound(c.PartitioningStorageClause.Value);
					else if ((!c.PartitioningStorageClause.HasValue && !PartitioningStorageClausePropMatcher.Specified))
						useableResult = new MatchResult(true);
					else
						useableResult = MatchResult.Fail;
					if (useableResult.Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// There are six nested levels, one per property, in the same order as Match. Every
			/// complete combination of bindings is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is OraIndividualHashPartitionItem)
				{
					var c = (OraIndividualHashPartitionItem)compound;
	// C : Required Multisatisfiable -> FirstNode : a.Partition //PID_INDIVIDUALHASHPARTITIONITEM_PARTITION
					foreach (var b_01 in PartitionPropMatcher.MultiMatchAtom(c.Partition, b, ctxt))
					{
						b = b_01;
	// E : Required SingleCompound -> FirstNode : a.PartitionName //PID_INDIVIDUALHASHPARTITIONITEM_PARTITIONNAME
						IEnumerable<IMatchResult> MultiMatchesFor_PartitionName;
						// break here exits the Partition loop on its first iteration, before any
						// yield, so a PartitionName presence mismatch gives an empty sequence.
						if ((c.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
							MultiMatchesFor_PartitionName = (PartitionNamePropMatcher.Matcher.MultiMatchCompound(c.PartitionName.Value, b, ctxt));
						else if ((!c.PartitionName.HasValue && !PartitionNamePropMatcher.Specified))
							MultiMatchesFor_PartitionName = (MatchResult.SingleElementSequence(b));
						else
							break;
						foreach (var b_PartitionName in MultiMatchesFor_PartitionName)
						{
							b = b_PartitionName;
	// E : Required SingleCompound -> FirstNode : a.ReadOnlyClause //PID_INDIVIDUALHASHPARTITIONITEM_READONLYCLAUSE
							IEnumerable<IMatchResult> MultiMatchesFor_ReadOnlyClause;
							// Each deeper level stops with yield break on a presence mismatch.
							// Since the check depends only on the node and the pattern, it fires
							// before anything is yielded.
							if ((c.ReadOnlyClause.HasValue && ReadOnlyClausePropMatcher.Specified))
								MultiMatchesFor_ReadOnlyClause = (ReadOnlyClausePropMatcher.Matcher.MultiMatchCompound(c.ReadOnlyClause.Value, b, ctxt));
							else if ((!c.ReadOnlyClause.HasValue && !ReadOnlyClausePropMatcher.Specified))
								MultiMatchesFor_ReadOnlyClause = (MatchResult.SingleElementSequence(b));
							else
								yield break;
							foreach (var b_ReadOnlyClause in MultiMatchesFor_ReadOnlyClause)
							{
								b = b_ReadOnlyClause;
	// E : Required SingleCompound -> FirstNode : a.IndexingClause //PID_INDIVIDUALHASHPARTITIONITEM_INDEXINGCLAUSE
								IEnumerable<IMatchResult> MultiMatchesFor_IndexingClause;
								if ((c.IndexingClause.HasValue && IndexingClausePropMatcher.Specified))
									MultiMatchesFor_IndexingClause = (IndexingClausePropMatcher.Matcher.MultiMatchCompound(c.IndexingClause.Value, b, ctxt));
								else if ((!c.IndexingClause.HasValue && !IndexingClausePropMatcher.Specified))
									MultiMatchesFor_IndexingClause = (MatchResult.SingleElementSequence(b));
								else
									yield break;
								foreach (var b_IndexingClause in MultiMatchesFor_IndexingClause)
								{
									b = b_IndexingClause;
	// E : Required SingleCompound -> FirstNode : a.Segment //PID_INDIVIDUALHASHPARTITIONITEM_SEGMENT
									IEnumerable<IMatchResult> MultiMatchesFor_Segment;
									if ((c.Segment.HasValue && SegmentPropMatcher.Specified))
										MultiMatchesFor_Segment = (SegmentPropMatcher.Matcher.MultiMatchCompound(c.Segment.Value, b, ctxt));
									else if ((!c.Segment.HasValue && !SegmentPropMatcher.Specified))
										MultiMatchesFor_Segment = (MatchResult.SingleElementSequence(b));
									else
										yield break;
									foreach (var b_Segment in MultiMatchesFor_Segment)
									{
										// A binding from the Segment matcher starts the storage
										// clause matcher. The storage clause is the last property,
										// so its results are final.
										b = b_Segment;
										// E : Required SingleCompound -> FirstNode : a.PartitioningStorageClause //PID_INDIVIDUALHASHPARTITIONITEM_PARTITIONINGSTORAGECLAUSE
										IEnumerable<IMatchResult> MultiMatchesFor_PartitioningStorageClause;
										if ((c.PartitioningStorageClause.HasValue && PartitioningStorageClausePropMatcher.Specified))
											MultiMatchesFor_PartitioningStorageClause = (PartitioningStorageClausePropMatcher.Matcher.MultiMatchCompound(c.PartitioningStorageClause.Value, b, ctxt));
										else if ((!c.PartitioningStorageClause.HasValue && !PartitioningStorageClausePropMatcher.Specified))
											MultiMatchesFor_PartitioningStorageClause = (MatchResult.SingleElementSequence(b));
										else
											yield break;
										foreach (var b_PartitioningStorageClause in MultiMatchesFor_PartitioningStorageClause)
										{
											b = b_PartitioningStorageClause;
											// The yielded binding reflects all six properties.
											yield return b;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the six property patterns in Match order, joined with '&amp;', inside
			/// (OraIndividualHashPartitionItem _: ( … )).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraIndividualHashPartitionItem _");
				builder.Append(": (");
				builder.Append('(');
				builder.Append("@`_.Partition` :");
				this.PartitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.PartitionName` :");
				this.PartitionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.ReadOnlyClause` :");
				this.ReadOnlyClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.IndexingClause` :");
				this.IndexingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.Segment` :");
				this.SegmentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append('&');
				builder.Append('(');
				builder.Append("@`_.PartitioningStorageClause` :");
				this.PartitioningStorageClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		/// <summary>
		/// Matches a list of individual hash partition items by passing the node's whole Items
		/// collection to one sequence matcher.
		/// </summary>
		public class OraIndividualHashPartitionsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This matcher decides how the Items elements are matched as a sequence. Each element
			/// is of type OraIndividualHashPartitionItem.
			/// </summary>
			private ISeqMatcher<OraIndividualHashPartitionItem> ItemsPropMatcher;

			public OraIndividualHashPartitionsMatcher(ISeqMatcher<OraIndividualHashPartitionItem> ItemsPropMatcher)
			{
				this.ItemsPropMatcher = ItemsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraIndividualHashPartitions)
				{
					var c = (OraIndividualHashPartitions)compound;
					IMatchResult mr = new MatchResult(true), useableResult;
					// 0 is passed as the first argument, as in MultiMatch below. A failure from
					// the sequence matcher is returned unchanged.
					if ((useableResult = ItemsPropMatcher.Match(0, c.Items)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}

			/// <summary>
			/// Yields each binding the sequence matcher produces for Items, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is OraIndividualHashPartitions)
				{
					var c = (OraIndividualHashPartitions)compound;
	// C : Required Multisatisfiable -> FirstNode : a.Items //PID_INDIVIDUALHASHPARTITIONS_ITEMS
					foreach (var b_01 in ItemsPropMatcher.MultiMatch(0, c.Items, b, ctxt))
					{
						b = b_01;
						yield return b;
					}
				}
			}

			/// <summary>
			/// Produces (OraIndividualHashPartitions _: ((@`_.Items` :P)), where P is the sequence
			/// matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append('(');
				builder.Append("OraIndividualHashPartitions _");
				builder.Append(": (");
				builder.Append('(');
				builder.Append("@`_.Items` :");
				this.ItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(')');
				builder.Append(')');
				builder.Append(')');
			}
		}

		public partial class OraListPartitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches the Body compound of a list partition. Its result comes first in the
			/// combined result.
			/// </summary>
			private IMatcher BodyPropMatcher;
			/// <summary>
			/// Matches the list partition's Items collection as a sequence of OraListPartitionItem.
			/// </summary>
			private ISeqMatcher<OraListPartitionItem> ItemsPropMatcher;

			public OraListPartitionMatcher(IMatcher BodyPropMatcher, ISeqMatcher<OraListPartitionItem> ItemsPropMatcher)
			{
				this.BodyPropMatcher = BodyPropMatcher;
				this.ItemsPropMatcher = ItemsPropMatcher;
			}

			/// <summary>
			/// Body is tested before Items. If Body fails, its result is returned and Items is
			/// never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraListPartition)
				{
					var c = (OraListPartition)compound;
					IMatchResult mr = new MatchResult(true), useableResult;
					if ((useableResult = BodyPropMatcher.MatchCompound(c.Body)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					// Items is checked only after Body succeeds. Its result is folded into mr, the
					// same way as in the other matchers here.
					if ((useableResult = ItemsPropMatcher.Match(0, c.Items)).Success == false)
						return useableResult;
					mr = mr.Combine(useableResult);
					return mr;
				}
				else
					return MatchResult.Fail;
			}
		}
	}
}
