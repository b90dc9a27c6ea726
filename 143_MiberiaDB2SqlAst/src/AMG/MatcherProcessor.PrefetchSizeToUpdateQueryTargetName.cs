/*
 * Matchers for several DB2 AST node types, each holding one sub-matcher per node property and
 * testing a node against them in up to three ways. Match checks a single node: it rejects a node
 * of the wrong type, then tests properties in declared order, returns the first failing result at
 * once and otherwise combines every success. MultiMatchCompound is a lazy iterator that threads a
 * binding result through nested loops, each property's alternatives feeding the next, and yields
 * one result per full combination. GenerateMatchinePattern appends a textual pattern built from
 * the node type name and each sub-matcher's own pattern.
 */
namespace Miberia.DB2.Sql.Ast.AMG 
{
#pragma warning disable 1591 
	
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Linq;
	using System.Xml.Serialization;
	using AST=Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
	#pragma warning restore 1591
		
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.NumberOfPagesOrAutomatic`%:%NumberOfPagesOrAutomaticPropMatcher%MyMatch%MyMultiMatch%@`_.SizeKind`%:%SizeKindPropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public partial class Db2PrefetchSizeMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Stores a choice matcher for NumberOfPagesOrAutomatic and an option matcher for
			/// SizeKind; Match and MultiMatchCompound read them only through Kind, Matcher and
			/// Specified.
			/// </summary>
			public Db2PrefetchSizeMatcher(ChoiceMatcher NumberOfPagesOrAutomaticPropMatcher, OptionMatcher SizeKindPropMatcher)
			{
				this.NumberOfPagesOrAutomaticPropMatcher = NumberOfPagesOrAutomaticPropMatcher;
				this.SizeKindPropMatcher = SizeKindPropMatcher;
			}

			
			
			/// <summary>
			/// Returns MatchResult.Fail for any node that is not a Db2PrefetchSize; otherwise
			/// starts from a success and folds in one result per property, NumberOfPagesOrAutomatic
			/// then SizeKind, stopping at the first failure so later properties are never tested.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2PrefetchSize)
				{
					Db2PrefetchSize c = (Db2PrefetchSize)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					// The node's choice Kind must equal the matcher's Kind before any value is
					// compared; kind 1 carries a compound in Value1 and kind 2 an atom in Value2,
					// so each goes to MatchCompound or MatchAtom. Example: node Kind 2 with
					// matcher Kind 2 calls MatchAtom on Value2, while node Kind 1 against matcher
					// Kind 2 fails here.
					if (c.NumberOfPagesOrAutomatic.Kind == NumberOfPagesOrAutomaticPropMatcher.Kind)
					{
						if (c.NumberOfPagesOrAutomatic.Kind == 1)
						{
							r1 = NumberOfPagesOrAutomaticPropMatcher.Matcher.MatchCompound(c.NumberOfPagesOrAutomatic.Value1);
						}
						else if (c.NumberOfPagesOrAutomatic.Kind == 2)
						{
							r1 = NumberOfPagesOrAutomaticPropMatcher.Matcher.MatchAtom(c.NumberOfPagesOrAutomatic.Value2);
						}
						else
						{
							// Any other kind, even when both sides agree on it, counts as no
							// match.
							r1 = MatchResult.Fail;
						}
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					// Returning the failing result itself, not a fresh Fail, hands the caller
					// whatever the sub-matcher reported.
					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
					// Optional property rule: both present delegates to the sub-matcher, both
					// absent counts as success, and a value on one side only fails. Example:
					// SizeKind absent on the node while the matcher is Specified lands in the
					// final branch.
					if (c.SizeKind.HasValue && SizeKindPropMatcher.Specified)
					{
						r1 = SizeKindPropMatcher.Matcher.MatchAtom(c.SizeKind.Value);
					}
					else if (!c.SizeKind.HasValue && !SizeKindPropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			/// <summary>
			/// Unlike Match, a node of another type yields an empty sequence rather than a Fail
			/// result. The iterator is lazy, so no sub-matcher runs until the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// b carries the bindings gathered so far; each nested level overwrites it with the
				// current alternative before passing it to the next property's sub-matcher.
				IMatchResult b = currBs;
				if (compound is Db2PrefetchSize)
				{
					Db2PrefetchSize c = (Db2PrefetchSize)compound;
					if (c.NumberOfPagesOrAutomatic.Kind == NumberOfPagesOrAutomaticPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> results;
						if (c.NumberOfPagesOrAutomatic.Kind == 1)
						{
							results = NumberOfPagesOrAutomaticPropMatcher.Matcher.MultiMatchCompound(c.NumberOfPagesOrAutomatic.Value1, b, ctxt);
						}
						else
						{
							if (c.NumberOfPagesOrAutomatic.Kind != 2)
							{
								// A choice kind other than 1 or 2 ends the sequence with no
								// results.
								yield break;
							}
							results = NumberOfPagesOrAutomaticPropMatcher.Matcher.MultiMatchAtom(c.NumberOfPagesOrAutomatic.Value2, b, ctxt);
						}

						// Each alternative from the first property is extended by every
						// alternative for SizeKind, so the output is their product: two results
						// here and one below give two yielded results.
						foreach(IMatchResult r in results)
						{
							IEnumerable<IMatchResult> results1;
							b = r;
							if (c.SizeKind.HasValue && SizeKindPropMatcher.Specified)
							{
								results1 = SizeKindPropMatcher.Matcher.MultiMatchAtom(c.SizeKind.Value, b, ctxt);
							}
							else if (!c.SizeKind.HasValue && !SizeKindPropMatcher.Specified)
							{
								// With the option absent on both sides, the incoming binding
								// passes through unchanged as a single result.
								results1 = MatchResult.SingleElementSequence(b);
							}
							else
							{
								// The mismatch test does not depend on r, so leaving the loop on
								// its first pass means nothing is yielded for this node.
								break;
							}

							foreach(IMatchResult r1 in results1)
							{
								b = r1;
								yield return b;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes a pattern of the form (Db2PrefetchSize _: ((@`_.NumberOfPagesOrAutomatic`
			/// :X)&amp;(@`_.SizeKind` :Y))), where X and Y are whatever the two sub-matchers
			/// append; the parentheses must stay balanced because the sub-patterns are nested
			/// inside.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2PrefetchSize _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.NumberOfPagesOrAutomatic` :");
					NumberOfPagesOrAutomaticPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.SizeKind` :");
					SizeKindPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.Autoresize`%:%AutoresizePropMatcher%MyMatch%MyMultiMatch%@`_.InitialSize`%:%InitialSizePropMatcher%MyMatch%MyMultiMatch%@`_.IncreaseSize`%:%IncreaseSizePropMatcher%MyMatch%MyMultiMatch%@`_.MaxSize`%:%MaxSizePropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public class Db2SizeAttributesMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// One option matcher per optional property; each is consulted through Specified, and
			/// its Matcher is used only when the node also has a value.
			/// </summary>
			private OptionMatcher AutoresizePropMatcher;
			private OptionMatcher InitialSizePropMatcher;
			private OptionMatcher IncreaseSizePropMatcher;
			private OptionMatcher MaxSizePropMatcher;
			
			public Db2SizeAttributesMatcher(OptionMatcher AutoresizePropMatcher, OptionMatcher InitialSizePropMatcher, OptionMatcher IncreaseSizePropMatcher, OptionMatcher MaxSizePropMatcher)
			{
				this.AutoresizePropMatcher = AutoresizePropMatcher;
				this.InitialSizePropMatcher = InitialSizePropMatcher;
				this.IncreaseSizePropMatcher = IncreaseSizePropMatcher;
				this.MaxSizePropMatcher = MaxSizePropMatcher;
			}

			
			
			/// <summary>
			/// Tests the four optional properties in the order Autoresize, InitialSize,
			/// IncreaseSize, MaxSize, with the same present/absent rule for each, and returns the
			/// first failure unchanged. Example: a node with only MaxSize set matches only when
			/// MaxSize alone is Specified and its sub-matcher accepts that value.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2SizeAttributes)
				{
					Db2SizeAttributes c = (Db2SizeAttributes)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					if (c.Autoresize.HasValue && AutoresizePropMatcher.Specified)
					{
						r1 = AutoresizePropMatcher.Matcher.MatchCompound(c.Autoresize.Value);
					}
					else if (!c.Autoresize.HasValue && !AutoresizePropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					// Combine accumulates each successful property's bindings into r; the order of
					// these blocks fixes the order in which sub-matchers run.
					r = r.Combine(r1);
					if (c.InitialSize.HasValue && InitialSizePropMatcher.Specified)
					{
						r1 = InitialSizePropMatcher.Matcher.MatchCompound(c.InitialSize.Value);
					}
					else if (!c.InitialSize.HasValue && !InitialSizePropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
					if (c.IncreaseSize.HasValue && IncreaseSizePropMatcher.Specified)
					{
						r1 = IncreaseSizePropMatcher.Matcher.MatchCompound(c.IncreaseSize.Value);
					}
					else if (!c.IncreaseSize.HasValue && !IncreaseSizePropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
					if (c.MaxSize.HasValue && MaxSizePropMatcher.Specified)
					{
						r1 = MaxSizePropMatcher.Matcher.MatchCompound(c.MaxSize.Value);
					}
					else if (!c.MaxSize.HasValue && !MaxSizePropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			/// <summary>
			/// Four nested loops, one per property in the same order as Match, each feeding its
			/// current binding into the next; a result is yielded only from the innermost loop,
			/// after MaxSize has matched.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is Db2SizeAttributes)
				{
					Db2SizeAttributes c = (Db2SizeAttributes)compound;
					IEnumerable<IMatchResult> results;
					if (c.Autoresize.HasValue && AutoresizePropMatcher.Specified)
					{
						results = AutoresizePropMatcher.Matcher.MultiMatchCompound(c.Autoresize.Value, b, ctxt);
					}
					else
					{
						// Only the mismatch case remains here, since both-present was handled
						// above; it ends the sequence before any loop starts.
						if (c.Autoresize.HasValue || AutoresizePropMatcher.Specified)
						{
							yield break;
						}
						results = MatchResult.SingleElementSequence(b);
					}

					foreach(IMatchResult r in results)
					{
						IEnumerable<IMatchResult> results1;
						b = r;
						if (c.InitialSize.HasValue && InitialSizePropMatcher.Specified)
						{
							results1 = InitialSizePropMatcher.Matcher.MultiMatchCompound(c.InitialSize.Value, b, ctxt);
						}
						else if (!c.InitialSize.HasValue && !InitialSizePropMatcher.Specified)
						{
							results1 = MatchResult.SingleElementSequence(b);
						}
						else
						{
							// This break and the yield break statements below all end the
							// sequence, because the mismatch test depends only on the node and
							// matcher, not on the current binding.
							break;
						}

						foreach(IMatchResult r1 in results1)
						{
							IEnumerable<IMatchResult> results2;
							b = r1;
							if (c.IncreaseSize.HasValue && IncreaseSizePropMatcher.Specified)
							{
								results2 = IncreaseSizePropMatcher.Matcher.MultiMatchCompound(c.IncreaseSize.Value, b, ctxt);
							}
							else if (!c.IncreaseSize.HasValue && !IncreaseSizePropMatcher.Specified)
							{
								results2 = MatchResult.SingleElementSequence(b);
							}
							else
							{
								yield break;
							}

							foreach(IMatchResult r2 in results2)
							{
								IEnumerable<IMatchResult> results3;
								b = r2;
								if (c.MaxSize.HasValue && MaxSizePropMatcher.Specified)
								{
									results3 = MaxSizePropMatcher.Matcher.MultiMatchCompound(c.MaxSize.Value, b, ctxt);
								}
								else if (!c.MaxSize.HasValue && !MaxSizePropMatcher.Specified)
								{
									results3 = MatchResult.SingleElementSequence(b);
								}
								else
								{
									yield break;
								}

								// Each yielded result has passed all four properties; with 1, 2, 1
								// and 3 alternatives along the path, six results come out.
								foreach(IMatchResult r3 in results3)
								{
									b = r3;
									yield return b;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Appends the four property sub-patterns joined by &amp; inside the type header, in
			/// the same order that Match tests them.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2SizeAttributes _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Autoresize` :");
					AutoresizePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.InitialSize` :");
					InitialSizePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.IncreaseSize` :");
					IncreaseSizePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.MaxSize` :");
					MaxSizePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.StorageGroupName`%:%StorageGroupNamePropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public class Db2StorageGroupMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Plain matcher for the required StorageGroupName property; no presence check is made
			/// before calling it.
			/// </summary>
			private IMatcher StorageGroupNamePropMatcher;
			
			public Db2StorageGroupMatcher(IMatcher StorageGroupNamePropMatcher)
			{
				this.StorageGroupNamePropMatcher = StorageGroupNamePropMatcher;
			}

			
			
			/// <summary>
			/// With one required property, the result is the Fail for a wrong node type, the
			/// sub-matcher's own failure, or a success combined with its bindings.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2StorageGroup)
				{
					Db2StorageGroup c = (Db2StorageGroup)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					r1 = StorageGroupNamePropMatcher.MatchCompound(c.StorageGroupName);
					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			/// <summary>
			/// Yields exactly what the name sub-matcher yields for the property, starting from the
			/// incoming bindings; a wrong node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is Db2StorageGroup)
				{
					Db2StorageGroup c = (Db2StorageGroup)compound;
					foreach(IMatchResult r in StorageGroupNamePropMatcher.MultiMatchCompound(c.StorageGroupName, b, ctxt))
					{
						b = r;
						yield return b;
					}
				}
			}
			/// <summary>
			/// Produces (Db2StorageGroup _: ((@`_.StorageGroupName` :X))) with X appended by the
			/// name sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2StorageGroup _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.StorageGroupName` :");
					StorageGroupNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.Containers`%:%ContainersPropMatcher%MyMatch%MyMultiMatch%@`_.OnDBPartitions`%:%OnDBPartitionsPropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public class Db2SystemContainerMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Sequence matcher for the Containers list, which is handed the whole list rather than
			/// one element at a time.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ContainersPropMatcher;
			private OptionMatcher OnDBPartitionsPropMatcher;
			
			public Db2SystemContainerMatcher(ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ContainersPropMatcher, OptionMatcher OnDBPartitionsPropMatcher)
			{
				this.ContainersPropMatcher = ContainersPropMatcher;
				this.OnDBPartitionsPropMatcher = OnDBPartitionsPropMatcher;
			}

			
			
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2SystemContainer)
				{
					Db2SystemContainer c = (Db2SystemContainer)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					// Containers is required, so it is tested first with no presence check, the
					// call passing 0 together with the whole list.
					r1 = ContainersPropMatcher.Match(0, c.Containers);
					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
					if (c.OnDBPartitions.HasValue && OnDBPartitionsPropMatcher.Specified)
					{
						r1 = OnDBPartitionsPropMatcher.Matcher.MatchCompound(c.OnDBPartitions.Value);
					}
					else if (!c.OnDBPartitions.HasValue && !OnDBPartitionsPropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			/// <summary>
			/// Each way the sequence matcher can match Containers is extended by the OnDBPartitions
			/// option; a present/absent mismatch on that option leaves the loop before anything is
			/// yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is Db2SystemContainer)
				{
					Db2SystemContainer c = (Db2SystemContainer)compound;
					foreach(IMatchResult r in ContainersPropMatcher.MultiMatch(0, c.Containers, b, ctxt))
					{
						IEnumerable<IMatchResult> results;
						b = r;
						if (c.OnDBPartitions.HasValue && OnDBPartitionsPropMatcher.Specified)
						{
							results = OnDBPartitionsPropMatcher.Matcher.MultiMatchCompound(c.OnDBPartitions.Value, b, ctxt);
						}
						else if (!c.OnDBPartitions.HasValue && !OnDBPartitionsPropMatcher.Specified)
						{
							results = MatchResult.SingleElementSequence(b);
						}
						else
						{
							break;
						}

						foreach(IMatchResult r1 in results)
						{
							b = r1;
							yield return b;
						}
					}
				}
			}
			/// <summary>
			/// The pattern lists Containers and OnDBPartitions joined by &amp;, each wrapped in its
			/// own parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2SystemContainer _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Containers` :");
					ContainersPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.OnDBPartitions` :");
					OnDBPartitionsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.SystemOrUser`%:%SystemOrUserPropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public class Db2SystemUserTemporaryMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Option matcher for SystemOrUser, whose value is matched as an atom rather than a
			/// compound.
			/// </summary>
			private OptionMatcher SystemOrUserPropMatcher;
			
			public Db2SystemUserTemporaryMatcher(OptionMatcher SystemOrUserPropMatcher)
			{
				this.SystemOrUserPropMatcher = SystemOrUserPropMatcher;
			}

			
			
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2SystemUserTemporary)
				{
					Db2SystemUserTemporary c = (Db2SystemUserTemporary)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					// Same optional rule as the other matchers: both present delegates via
					// MatchAtom, both absent succeeds, either one alone fails.
					if (c.SystemOrUser.HasValue && SystemOrUserPropMatcher.Specified)
					{
						r1 = SystemOrUserPropMatcher.Matcher.MatchAtom(c.SystemOrUser.Value);
					}
					else if (!c.SystemOrUser.HasValue && !SystemOrUserPropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is Db2SystemUserTemporary)
				{
					Db2SystemUserTemporary c = (Db2SystemUserTemporary)compound;
					IEnumerable<IMatchResult> results;
					if (c.SystemOrUser.HasValue && SystemOrUserPropMatcher.Specified)
					{
						results = SystemOrUserPropMatcher.Matcher.MultiMatchAtom(c.SystemOrUser.Value, b, ctxt);
					}
					else
					{
						// Reached only when not both are present, so a single-sided value ends the
						// sequence; with both absent the incoming binding is yielded once.
						if (c.SystemOrUser.HasValue || SystemOrUserPropMatcher.Specified)
						{
							yield break;
						}
						results = MatchResult.SingleElementSequence(b);
					}

					foreach(IMatchResult r in results)
					{
						b = r;
						yield return b;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2SystemUserTemporary _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SystemOrUser` :");
					SystemOrUserPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.MillsecondsOrInherit`%:%MillsecondsOrInheritPropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public class Db2TransferrateMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Choice matcher for MillsecondsOrInherit; its Kind must equal the node's before the
			/// value is compared.
			/// </summary>
			private ChoiceMatcher MillsecondsOrInheritPropMatcher;
			
			public Db2TransferrateMatcher(ChoiceMatcher MillsecondsOrInheritPropMatcher)
			{
				this.MillsecondsOrInheritPropMatcher = MillsecondsOrInheritPropMatcher;
			}

			
			
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2Transferrate)
				{
					Db2Transferrate c = (Db2Transferrate)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					// Kinds are mirrored relative to the prefetch matcher: here kind 1 is an atom
					// in Value1 and kind 2 a compound in Value2. Example: node Kind 1 with matcher
					// Kind 1 calls MatchAtom on Value1.
					if (c.MillsecondsOrInherit.Kind == MillsecondsOrInheritPropMatcher.Kind)
					{
						if (c.MillsecondsOrInherit.Kind == 1)
						{
							r1 = MillsecondsOrInheritPropMatcher.Matcher.MatchAtom(c.MillsecondsOrInherit.Value1);
						}
						else if (c.MillsecondsOrInherit.Kind == 2)
						{
							r1 = MillsecondsOrInheritPropMatcher.Matcher.MatchCompound(c.MillsecondsOrInherit.Value2);
						}
						else
						{
							r1 = MatchResult.Fail;
						}
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}

			
			/// <summary>
			/// Only the sub-matcher's results for the chosen kind are yielded; a kind mismatch or a
			/// kind other than 1 or 2 gives an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult b = currBs;
				if (compound is Db2Transferrate)
				{
					Db2Transferrate c = (Db2Transferrate)compound;
					if (c.MillsecondsOrInherit.Kind == MillsecondsOrInheritPropMatcher.Kind)
					{
						IEnumerable<IMatchResult> results;
						if (c.MillsecondsOrInherit.Kind == 1)
						{
							results = MillsecondsOrInheritPropMatcher.Matcher.MultiMatchAtom(c.MillsecondsOrInherit.Value1, b, ctxt);
						}
						else
						{
							if (c.MillsecondsOrInherit.Kind != 2)
							{
								yield break;
							}
							results = MillsecondsOrInheritPropMatcher.Matcher.MultiMatchCompound(c.MillsecondsOrInherit.Value2, b, ctxt);
						}

						foreach(IMatchResult r in results)
						{
							b = r;
							yield return b;
						}
					}
				}
			}
			/// <summary>
			/// Appends (Db2Transferrate _: ((@`_.MillsecondsOrInherit` :X))) with X written by the
			/// choice matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2Transferrate _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.MillsecondsOrInherit` :");
					MillsecondsOrInheritPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
			#pragma warning restore 1591
		}
		///<summary>
		///%MyMatchResult%MyParametricDecl%@`_.QueryTargetName`%:%QueryTargetNamePropMatcher%MyMatch%MyMultiMatch%@`_.AsCorrelationName`%:%AsCorrelationNamePropMatcher%MyMatch%MyMultiMatch
		///</summary>
		///<remarks>@type</remarks>
		public partial class Db2UpdateQueryTargetNameMatcher : BaseTypeMatcher
		{
		#pragma warning disable 1591
			
			/// <summary>
			/// Required target-name matcher and optional correlation-name matcher, tested in that
			/// order.
			/// </summary>
			private IMatcher QueryTargetNamePropMatcher;
			private OptionMatcher AsCorrelationNamePropMatcher;
			
			public Db2UpdateQueryTargetNameMatcher(IMatcher QueryTargetNamePropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
			{
				this.QueryTargetNamePropMatcher = QueryTargetNamePropMatcher;
				this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
			}

			
			
			/// <summary>
			/// The target name is matched unconditionally first; the correlation name then follows
			/// the present/absent rule, so a node with a correlation name against an unspecified
			/// option fails even when the target name matched.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				IMatchResult r;
				if (compound is Db2UpdateQueryTargetName)
				{
					Db2UpdateQueryTargetName c = (Db2UpdateQueryTargetName)compound;
					r = new MatchResult(true);
					IMatchResult r1;
					r1 = QueryTargetNamePropMatcher.MatchCompound(c.QueryTargetName);
					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
					if (c.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
					{
						r1 = AsCorrelationNamePropMatcher.Matcher.MatchCompound(c.AsCorrelationName.Value);
					}
					else if (!c.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
					{
						r1 = new MatchResult(true);
					}
					else
					{
						r1 = MatchResult.Fail;
					}

					if (!r1.Success)
						return r1;
					r = r.Combine(r1);
				}
				else
				{
				r = MatchResult.Fail;
				}
				return r;
			}
			#pragma warning restore 1591
		}
	}
}
