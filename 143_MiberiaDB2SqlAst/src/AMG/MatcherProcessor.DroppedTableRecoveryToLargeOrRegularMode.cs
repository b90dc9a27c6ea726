/*
 * Matchers that test DB2 SQL AST nodes against a pattern, one class per node type, each holding
 * sub-matchers for that node's properties. Match checks a node once and merges the property
 * results with Combine, stopping at the first failing sub-result. MultiMatchCompound does the same
 * lazily: nested loops pass the binding state from one property to the next, so every combination
 * of property alternatives is yielded, in property order. An optional property pairs with an
 * OptionMatcher and a two-way property with a ChoiceMatcher, and the node's presence or kind must
 * agree with the matcher's. GenerateMatchinePattern writes the same structure as pattern text,
 * joining properties with &.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class Db2DroppedTableRecoveryMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one result for each way the Keyword sub-matcher can match, starting from the
			/// incoming state currBs; a compound of any other node type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2DroppedTableRecovery)
				{
					Db2DroppedTableRecovery it = (Db2DroppedTableRecovery)compound;
					foreach (IMatchResult r1 in KeywordPropMatcher.MultiMatchAtom(it.Keyword, res, ctxt))
					{
						res = r1;
						yield return res;
					}
				}
			}
			/// <summary>
			/// Writes "(Db2DroppedTableRecovery _: ((@`_.Keyword` :" then the keyword matcher's own
			/// pattern, then ")))", so the parentheses balance around the nested text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DroppedTableRecovery _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a node with a required page count and an optional size kind; the page count is
		/// always checked first, in all three methods.
		/// </summary>
		public class Db2ExtentSizeMatcher : BaseTypeMatcher
		{
			IMatcher NumberOfPagesPropMatcher;
			/// <summary>
			/// Its Specified flag says whether the pattern expects a SizeKind at all; its Matcher
			/// is used only when both sides have one.
			/// </summary>
			OptionMatcher SizeKindPropMatcher;
			public Db2ExtentSizeMatcher(IMatcher NumberOfPagesPropMatcher, OptionMatcher SizeKindPropMatcher)
			{
				this.NumberOfPagesPropMatcher = NumberOfPagesPropMatcher;
				this.SizeKindPropMatcher = SizeKindPropMatcher;
			}
			/// <summary>
			/// Single-shot match: returns Fail for a wrong node type, the first failing property
			/// result, or the merge of all property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2ExtentSize)
				{
					Db2ExtentSize it = (Db2ExtentSize)compound;
					// Starts from an empty success, so each Combine only adds what a property
					// matcher contributed.
					IMatchResult result = new MatchResult(true);
					IMatchResult r1 = NumberOfPagesPropMatcher.MatchCompound(it.NumberOfPages);
					// Returns the sub-matcher's own failing result rather than Fail, so any detail
					// it carries reaches the caller.
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					// Presence must agree: a null SizeKind against a Specified option fails, and
					// so does a set SizeKind against an unspecified one; two absent sides match
					// with nothing bound.
					if (it.SizeKind.HasValue && SizeKindPropMatcher.Specified) { r1 = SizeKindPropMatcher.Matcher.MatchAtom(it.SizeKind.Value); }
					else if (!it.SizeKind.HasValue && !SizeKindPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Lazy backtracking match: for each NumberOfPages alternative, the SizeKind
			/// alternatives are tried from that state, and each full combination is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2ExtentSize)
				{
					Db2ExtentSize it = (Db2ExtentSize)compound;
					{
						foreach (IMatchResult r1 in NumberOfPagesPropMatcher.MultiMatchCompound(it.NumberOfPages, res, ctxt))
						{
							// Later property matchers start from this state, so bindings made by
							// the page count are in place when SizeKind is tested.
							res = r1;
							IEnumerable<IMatchResult> results1;
							// The presence check depends only on the node and the option, not on
							// res. A mismatch would recur for every page-count alternative, so
							// ending the whole sequence here loses no result.
							if (it.SizeKind.HasValue && SizeKindPropMatcher.Specified) { results1 = SizeKindPropMatcher.Matcher.MultiMatchAtom(it.SizeKind.Value, res, ctxt); }
							else if (!it.SizeKind.HasValue && !SizeKindPropMatcher.Specified) { results1 = MatchResult.SingleElementSequence(res); }
							else { yield break; }
							foreach (IMatchResult r2 in results1)
							{
								res = r2;
								yield return res;
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces "(Db2ExtentSize _: ((@`_.NumberOfPages` :P)&amp;(@`_.SizeKind` :K)))",
			/// where P and K are the sub-matchers' own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ExtentSize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NumberOfPages` :");
				NumberOfPagesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SizeKind` :");
				SizeKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a node whose only property is the optional No flag, so the presence rule alone
		/// can decide the outcome.
		/// </summary>
		public class Db2FileSystemCachingMatcher : BaseTypeMatcher
		{
			OptionMatcher NoPropMatcher;
			public Db2FileSystemCachingMatcher(OptionMatcher NoPropMatcher)
			{
				this.NoPropMatcher = NoPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2FileSystemCaching)
				{
					Db2FileSystemCaching it = (Db2FileSystemCaching)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult r1;
					// With No absent and the option unspecified, the result is a plain success and
					// the node matches on its type alone.
					if (it.No.HasValue && NoPropMatcher.Specified) { r1 = NoPropMatcher.Matcher.MatchAtom(it.No.Value); }
					else if (!it.No.HasValue && !NoPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2FileSystemCaching)
				{
					Db2FileSystemCaching it = (Db2FileSystemCaching)compound;
					{
						IEnumerable<IMatchResult> results1;
						// For two absent sides, the sequence holds only the incoming state, so the
						// caller gets exactly one result, unchanged.
						if (it.No.HasValue && NoPropMatcher.Specified) { results1 = NoPropMatcher.Matcher.MultiMatchAtom(it.No.Value, res, ctxt); }
						else if (!it.No.HasValue && !NoPropMatcher.Specified) { results1 = MatchResult.SingleElementSequence(res); }
						else { yield break; }
						foreach (IMatchResult r1 in results1)
						{
							res = r1;
							yield return res;
						}
					}
				}
			}
			/// <summary>
			/// Produces "(Db2FileSystemCaching _: ((@`_.No` :N)))", with N taken from the option
			/// matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2FileSystemCaching _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.No` :");
				NoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a partition range: a required first partition number, an optional To marker and
		/// an optional second partition number. They are checked in that order.
		/// </summary>
		public class Db2FromNToMMatcher : BaseTypeMatcher
		{
			IMatcher PartitionNumber1PropMatcher;
			OptionMatcher ToPropMatcher;
			/// <summary>
			/// Unlike the other options in this class, the second partition number is itself a
			/// compound, so its inner matcher is called with MatchCompound rather than MatchAtom.
			/// </summary>
			OptionMatcher PartitionNumber2PropMatcher;
			public Db2FromNToMMatcher(IMatcher PartitionNumber1PropMatcher, OptionMatcher ToPropMatcher, OptionMatcher PartitionNumber2PropMatcher)
			{
				this.PartitionNumber1PropMatcher = PartitionNumber1PropMatcher;
				this.ToPropMatcher = ToPropMatcher;
				this.PartitionNumber2PropMatcher = PartitionNumber2PropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2FromNToM)
				{
					Db2FromNToM it = (Db2FromNToM)compound;
					IMatchResult result = new MatchResult(true);
					// A failing first partition number returns at once, and the optional parts are
					// never examined.
					IMatchResult r1 = PartitionNumber1PropMatcher.MatchCompound(it.PartitionNumber1);
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					if (it.To.HasValue && ToPropMatcher.Specified) { r1 = ToPropMatcher.Matcher.MatchAtom(it.To.Value); }
					else if (!it.To.HasValue && !ToPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					// Same presence rule as To. Example: a node with To and PartitionNumber2 both
					// set passes only if both options are Specified and both inner matchers
					// succeed.
					if (it.PartitionNumber2.HasValue && PartitionNumber2PropMatcher.Specified) { r1 = PartitionNumber2PropMatcher.Matcher.MatchCompound(it.PartitionNumber2.Value); }
					else if (!it.PartitionNumber2.HasValue && !PartitionNumber2PropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields one result for each combination of alternatives from the three property
			/// matchers, each combination built on the state left by the previous property.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2FromNToM)
				{
					Db2FromNToM it = (Db2FromNToM)compound;
					{
						foreach (IMatchResult r1 in PartitionNumber1PropMatcher.MultiMatchCompound(it.PartitionNumber1, res, ctxt))
						{
							res = r1;
							IEnumerable<IMatchResult> results1;
							if (it.To.HasValue && ToPropMatcher.Specified) { results1 = ToPropMatcher.Matcher.MultiMatchAtom(it.To.Value, res, ctxt); }
							else if (!it.To.HasValue && !ToPropMatcher.Specified) { results1 = MatchResult.SingleElementSequence(res); }
							else { break; }
							foreach (IMatchResult r2 in results1)
							{
								res = r2;
								IEnumerable<IMatchResult> results2;
								// Checked again for every To alternative, but the outcome depends
								// only on the node and the option, so a mismatch ends the sequence
								// on the first pass.
								if (it.PartitionNumber2.HasValue && PartitionNumber2PropMatcher.Specified) { results2 = PartitionNumber2PropMatcher.Matcher.MultiMatchCompound(it.PartitionNumber2.Value, res, ctxt); }
								else if (!it.PartitionNumber2.HasValue && !PartitionNumber2PropMatcher.Specified) { results2 = MatchResult.SingleElementSequence(res); }
								else { yield break; }
								foreach (IMatchResult r3 in results2)
								{
									res = r3;
									yield return res;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Joins the three property patterns with &amp;, each one prefixed by its @`_.Name` :
			/// label, inside the outer "(Db2FromNToM _: (...))" wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2FromNToM _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionNumber1` :");
				PartitionNumber1PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.To` :");
				ToPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PartitionNumber2` :");
				PartitionNumber2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a size increase: a required size plus a property that holds one of two
		/// alternatives, chosen by its Kind.
		/// </summary>
		public class Db2IncreaseSizeMatcher : BaseTypeMatcher
		{
			IMatcher SizePropMatcher;
			/// <summary>
			/// Its Kind says which alternative the pattern expects. Its single Matcher is applied
			/// to Value1 when Kind is 1 and to Value2 when Kind is 2.
			/// </summary>
			ChoiceMatcher SizeKindOrPercentPropMatcher;
			public Db2IncreaseSizeMatcher(IMatcher SizePropMatcher, ChoiceMatcher SizeKindOrPercentPropMatcher)
			{
				this.SizePropMatcher = SizePropMatcher;
				this.SizeKindOrPercentPropMatcher = SizeKindOrPercentPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IncreaseSize)
				{
					Db2IncreaseSize it = (Db2IncreaseSize)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult r1 = SizePropMatcher.MatchCompound(it.Size);
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					// Kinds must be equal before any value is compared. Example: a node holding
					// Value2 (Kind 2) against a matcher of Kind 1 fails, whatever the values are.
					if (it.SizeKindOrPercent.Kind == SizeKindOrPercentPropMatcher.Kind) {
						// A shared Kind other than 1 or 2 also gives Fail, so only the two known
						// alternatives can ever match.
						if (it.SizeKindOrPercent.Kind == 1) r1 = SizeKindOrPercentPropMatcher.Matcher.MatchAtom(it.SizeKindOrPercent.Value1);
						else if (it.SizeKindOrPercent.Kind == 2) r1 = SizeKindOrPercentPropMatcher.Matcher.MatchAtom(it.SizeKindOrPercent.Value2);
						else r1 = MatchResult.Fail;;
					}
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2IncreaseSize)
				{
					Db2IncreaseSize it = (Db2IncreaseSize)compound;
					{
						foreach (IMatchResult r1 in SizePropMatcher.MultiMatchCompound(it.Size, res, ctxt))
						{
							res = r1;
							IEnumerable<IMatchResult> results1;
							// Uses the same kind test as Match, but inside the loop over size
							// alternatives; each result of the chosen alternative is yielded from
							// the current size state.
							if (it.SizeKindOrPercent.Kind == SizeKindOrPercentPropMatcher.Kind) {
								if (it.SizeKindOrPercent.Kind == 1) { results1 = SizeKindOrPercentPropMatcher.Matcher.MultiMatchAtom(it.SizeKindOrPercent.Value1, res, ctxt); }
								else if (it.SizeKindOrPercent.Kind == 2) { results1 = SizeKindOrPercentPropMatcher.Matcher.MultiMatchAtom(it.SizeKindOrPercent.Value2, res, ctxt); }
								else { break; }
							}
							else { break; }
							foreach (IMatchResult r2 in results1)
							{
								res = r2;
								yield return res;
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces "(Db2IncreaseSize _: ((@`_.Size` :S)&amp;(@`_.SizeKindOrPercent` :C)))",
			/// where C is the choice matcher's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IncreaseSize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SizeKindOrPercent` :");
				SizeKindOrPercentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a clause made of three optional markers (Database, Partition, Group) followed by
		/// a required group name, tested in that fixed order.
		/// </summary>
		public class Db2InDatabasePartitionGroupMatcher : BaseTypeMatcher
		{
			OptionMatcher DatabasePropMatcher;
			OptionMatcher PartitionPropMatcher;
			OptionMatcher GroupPropMatcher;
			/// <summary>
			/// The only required property here; it is matched as a compound and always last, so it
			/// sees the bindings made by the three markers.
			/// </summary>
			IMatcher GroupNamePropMatcher;
			public Db2InDatabasePartitionGroupMatcher(OptionMatcher DatabasePropMatcher, OptionMatcher PartitionPropMatcher, OptionMatcher GroupPropMatcher, IMatcher GroupNamePropMatcher)
			{
				this.DatabasePropMatcher = DatabasePropMatcher;
				this.PartitionPropMatcher = PartitionPropMatcher;
				this.GroupPropMatcher = GroupPropMatcher;
				this.GroupNamePropMatcher = GroupNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2InDatabasePartitionGroup)
				{
					Db2InDatabasePartitionGroup it = (Db2InDatabasePartitionGroup)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult r1;
					// Each of the three markers applies the presence rule in turn. Example:
					// Database absent and unspecified, Partition set and Specified, Group absent
					// but Specified fails at Group, and GroupName is never tried.
					if (it.Database.HasValue && DatabasePropMatcher.Specified) { r1 = DatabasePropMatcher.Matcher.MatchAtom(it.Database.Value); }
					else if (!it.Database.HasValue && !DatabasePropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					if (it.Partition.HasValue && PartitionPropMatcher.Specified) { r1 = PartitionPropMatcher.Matcher.MatchAtom(it.Partition.Value); }
					else if (!it.Partition.HasValue && !PartitionPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					if (it.Group.HasValue && GroupPropMatcher.Specified) { r1 = GroupPropMatcher.Matcher.MatchAtom(it.Group.Value); }
					else if (!it.Group.HasValue && !GroupPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					// Reached only when all three markers passed; its result is merged like the
					// others.
					r1 = GroupNamePropMatcher.MatchCompound(it.GroupName);
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Four levels of nesting: every surviving combination of marker alternatives feeds the
			/// group-name matcher, and each group-name alternative is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2InDatabasePartitionGroup)
				{
					Db2InDatabasePartitionGroup it = (Db2InDatabasePartitionGroup)compound;
					{
						IEnumerable<IMatchResult> results1;
						if (it.Database.HasValue && DatabasePropMatcher.Specified) { results1 = DatabasePropMatcher.Matcher.MultiMatchAtom(it.Database.Value, res, ctxt); }
						else if (!it.Database.HasValue && !DatabasePropMatcher.Specified) { results1 = MatchResult.SingleElementSequence(res); }
						else { yield break; }
						foreach (IMatchResult r1 in results1)
						{
							res = r1;
							IEnumerable<IMatchResult> results2;
							if (it.Partition.HasValue && PartitionPropMatcher.Specified) { results2 = PartitionPropMatcher.Matcher.MultiMatchAtom(it.Partition.Value, res, ctxt); }
							else if (!it.Partition.HasValue && !PartitionPropMatcher.Specified) { results2 = MatchResult.SingleElementSequence(res); }
							else { break; }
							foreach (IMatchResult r2 in results2)
							{
								res = r2;
								IEnumerable<IMatchResult> results3;
								if (it.Group.HasValue && GroupPropMatcher.Specified) { results3 = GroupPropMatcher.Matcher.MultiMatchAtom(it.Group.Value, res, ctxt); }
								else if (!it.Group.HasValue && !GroupPropMatcher.Specified) { results3 = MatchResult.SingleElementSequence(res); }
								else { yield break; }
								foreach (IMatchResult r3 in results3)
								{
									res = r3;
									// Starts from the state left by the Group step, so a name
									// bound earlier in the pattern can constrain this match.
									foreach (IMatchResult r4 in GroupNamePropMatcher.MultiMatchCompound(it.GroupName, res, ctxt))
									{
										res = r4;
										yield return res;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the four labelled property patterns joined by &amp;, in the same order they
			/// are matched, inside "(Db2InDatabasePartitionGroup _: (...))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2InDatabasePartitionGroup _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Database` :");
				DatabasePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Partition` :");
				PartitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Group` :");
				GroupPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.GroupName` :");
				GroupNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches an initial size: a required size followed by an optional size kind, the same
		/// layout as the extent-size matcher.
		/// </summary>
		public class Db2InitialSizeMatcher : BaseTypeMatcher
		{
			IMatcher SizePropMatcher;
			OptionMatcher SizeKindPropMatcher;
			public Db2InitialSizeMatcher(IMatcher SizePropMatcher, OptionMatcher SizeKindPropMatcher)
			{
				this.SizePropMatcher = SizePropMatcher;
				this.SizeKindPropMatcher = SizeKindPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2InitialSize)
				{
					Db2InitialSize it = (Db2InitialSize)compound;
					IMatchResult result = new MatchResult(true);
					// A size mismatch returns that failure at once, and SizeKind is not evaluated.
					IMatchResult r1 = SizePropMatcher.MatchCompound(it.Size);
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					// Presence must agree: a size written with a unit fails against a pattern that
					// leaves SizeKind unspecified, and the reverse fails too.
					if (it.SizeKind.HasValue && SizeKindPropMatcher.Specified) { r1 = SizeKindPropMatcher.Matcher.MatchAtom(it.SizeKind.Value); }
					else if (!it.SizeKind.HasValue && !SizeKindPropMatcher.Specified) { r1 = new MatchResult(true); }
					else r1 = MatchResult.Fail;;
					if (!r1.Success) return r1;
					result = result.Combine(r1);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is Db2InitialSize)
				{
					Db2InitialSize it = (Db2InitialSize)compound;
					{
						foreach (IMatchResult r1 in SizePropMatcher.MultiMatchCompound(it.Size, res, ctxt))
						{
							res = r1;
							IEnumerable<IMatchResult> results1;
							// Tried once for each size alternative, starting from that
							// alternative's state; each SizeKind result is yielded in turn.
							if (it.SizeKind.HasValue && SizeKindPropMatcher.Specified) { results1 = SizeKindPropMatcher.Matcher.MultiMatchAtom(it.SizeKind.Value, res, ctxt); }
							else if (!it.SizeKind.HasValue && !SizeKindPropMatcher.Specified) { results1 = MatchResult.SingleElementSequence(res); }
							else { break; }
							foreach (IMatchResult r2 in results1)
							{
								res = r2;
								yield return res;
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces "(Db2InitialSize _: ((@`_.Size` :S)&amp;(@`_.SizeKind` :K)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2InitialSize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Size` :");
				SizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SizeKind` :");
				SizeKindPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class Db2LargeOrRegularModeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// The sub-matcher for the node's Keyword, set once by the constructor.
			/// </summary>
			IMatcher KeywordPropMatcher;
			/// <summary>
			/// Takes the keyword sub-matcher supplied by the caller and keeps it for the matching
			/// methods.
			/// </summary>
			public Db2LargeOrRegularModeMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
		}
		
	}
}
