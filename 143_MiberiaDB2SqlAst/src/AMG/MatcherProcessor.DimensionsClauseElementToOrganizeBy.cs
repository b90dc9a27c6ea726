/*
 * Matchers for a run of DB2 syntax-tree node types. Each one checks that a node has the expected
 * type and that every property satisfies the sub-matcher it was built with. Match gives one
 * combined result: it starts from a success, folds in each property's result with Combine, and
 * returns the first failing result unchanged. MultiMatchCompound instead threads the current
 * bindings through the properties in declaration order with nested loops, and yields every
 * combination the sub-matchers allow. GenerateMatchinePattern writes a textual pattern of the same
 * shape, with one parenthesised group per property and the groups joined by "&".
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class Db2DimensionsClauseElementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches a Db2DimensionsClauseElement by its two-way ElementValue property, whose
			/// matcher carries a Kind that must agree with the node's Kind before either branch is
			/// tried. Example: a node with ElementValue.Kind 2 and a property matcher of Kind 2 is
			/// matched against Value2. If the matcher's Kind were 1, the result is MatchResult.Fail
			/// and no sub-matcher is consulted. Kinds other than 1 or 2 also fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				// A node of any other type fails outright with MatchResult.Fail; no property is
				// inspected.
				if(compound is Db2DimensionsClauseElement) {
					Db2DimensionsClauseElement src = (Db2DimensionsClauseElement)compound;
					// Starts from an empty success so that Combine can fold in the property
					// result.
					Bs = new MatchResult(true);
					IMatchResult MBs;
					if(src.ElementValue.Kind == ElementValuePropMatcher.Kind) {
						if(src.ElementValue.Kind == 1) {
							MBs = ElementValuePropMatcher.Matcher.MatchCompound(src.ElementValue.Value1);
						} else if(src.ElementValue.Kind == 2) {
							MBs = ElementValuePropMatcher.Matcher.MatchCompound(src.ElementValue.Value2);
						} else {
							MBs = MatchResult.Fail;
						}
					} else {
						MBs = MatchResult.Fail;
					}
					// The sub-matcher's own failing result is returned rather than
					// MatchResult.Fail, so whatever it carries reaches the caller.
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// When the node type or Kind differs, this yields nothing rather than a failed result,
			/// so callers see no match as an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2DimensionsClauseElement) {
					Db2DimensionsClauseElement src = (Db2DimensionsClauseElement)compound;
					if(src.ElementValue.Kind == ElementValuePropMatcher.Kind) {
						IEnumerable<IMatchResult> MBsenum;
						if(src.ElementValue.Kind == 1) {
							MBsenum = ElementValuePropMatcher.Matcher.MultiMatchCompound(src.ElementValue.Value1, Bs, ctxt);
						} else if(src.ElementValue.Kind == 2) {
							MBsenum = ElementValuePropMatcher.Matcher.MultiMatchCompound(src.ElementValue.Value2, Bs, ctxt);
						} else {
							// Kind agreed with the matcher but is neither 1 nor 2, so the sequence
							// ends empty.
							yield break;
						}
						// Each alternative produced from currBs is yielded as it is, since no
						// further property follows.
						foreach(IMatchResult MBs in MBsenum) {
							Bs = MBs;
							yield return Bs;
						}
					}
				}
			}
			
			/// <summary>
			/// Writes, for example, "(Db2DimensionsClauseElement _: ((@`_.ElementValue` :" followed
			/// by the property pattern and ")))". The opening and closing Append calls must stay
			/// paired for the brackets to balance.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DimensionsClauseElement _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.ElementValue` :");
					ElementValuePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2DistributeByOn node through its single ByOn property, which is tested with
		/// the atom form of the sub-matcher.
		/// </summary>
		public class Db2DistributeByOnMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Supplied at construction and used by Match, MultiMatchCompound and pattern
			/// generation alike, so all three describe the same condition.
			/// </summary>
			IMatcher ByOnPropMatcher;
			
			public Db2DistributeByOnMatcher(IMatcher ByOnPropMatcher)
			{
				this.ByOnPropMatcher=ByOnPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2DistributeByOn) {
					Db2DistributeByOn src = (Db2DistributeByOn)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					// ByOn goes to MatchAtom here and to MultiMatchAtom below, so the same
					// sub-matcher has to handle both calls.
					MBs = ByOnPropMatcher.MatchAtom(src.ByOn);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// With a single property, every result the sub-matcher yields from currBs is passed
			/// straight through. A node of another type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2DistributeByOn) {
					Db2DistributeByOn src = (Db2DistributeByOn)compound;
					foreach(IMatchResult MBs in ByOnPropMatcher.MultiMatchAtom(src.ByOn, Bs, ctxt)) {
						Bs = MBs;
						yield return Bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2DistributeByOn _: ((@`_.ByOn` :P)))", where P is whatever the ByOn
			/// sub-matcher writes.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DistributeByOn _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.ByOn` :");
					ByOnPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2DistributionClause by two compound properties, DistributeOption and then
		/// Value.
		/// </summary>
		public class Db2DistributionClauseMatcher : BaseTypeMatcher
		{
			IMatcher DistributeOptionPropMatcher;
			IMatcher ValuePropMatcher;
			
			public Db2DistributionClauseMatcher(IMatcher DistributeOptionPropMatcher, IMatcher ValuePropMatcher)
			{
				this.DistributeOptionPropMatcher=DistributeOptionPropMatcher;
				this.ValuePropMatcher=ValuePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2DistributionClause) {
					Db2DistributionClause src = (Db2DistributionClause)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					// DistributeOption is checked first, and a failure there returns before Value
					// is looked at.
					MBs = DistributeOptionPropMatcher.MatchCompound(src.DistributeOption);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					MBs = ValuePropMatcher.MatchCompound(src.Value);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Backtracking join: for each binding set produced for DistributeOption, Value is
			/// matched starting from that set. Example: if the first matcher yields A and B, and
			/// the second yields two results from A and none from B, the caller receives two
			/// results, both descending from A.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2DistributionClause) {
					Db2DistributionClause src = (Db2DistributionClause)compound;
					foreach(IMatchResult MBs in DistributeOptionPropMatcher.MultiMatchCompound(src.DistributeOption, Bs, ctxt)) {
						Bs = MBs;
						// The inner call receives Bs as the outer loop set it. Reassigning Bs
						// inside the inner loop does not change the sequence already requested,
						// and the next outer iteration resets Bs anyway.
						foreach(IMatchResult MBs1 in ValuePropMatcher.MultiMatchCompound(src.Value, Bs, ctxt)) {
							Bs = MBs1;
							yield return Bs;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DistributionClause _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.DistributeOption` :");
					DistributeOptionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					// Property groups are joined by "&", giving "(Db2DistributionClause _:
					// ((@`_.DistributeOption` :D)&(@`_.Value` :V)))".
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Value` :");
					ValuePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2DistributionClauseColumnName with one required compound property,
		/// ColumnNameList, and three optional atom properties: Hash, Using and HASHING.
		/// </summary>
		public class Db2DistributionClauseColumnNameMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher pairs a Specified flag with an inner Matcher, and the node's
			/// optional properties are compared against it under the presence rule applied in
			/// Match.
			/// </summary>
			OptionMatcher HashPropMatcher;
			IMatcher ColumnNameListPropMatcher;
			OptionMatcher UsingPropMatcher;
			OptionMatcher HASHINGPropMatcher;
			
			public Db2DistributionClauseColumnNameMatcher(OptionMatcher HashPropMatcher, IMatcher ColumnNameListPropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher HASHINGPropMatcher)
			{
				this.HashPropMatcher=HashPropMatcher;
				this.ColumnNameListPropMatcher=ColumnNameListPropMatcher;
				this.UsingPropMatcher=UsingPropMatcher;
				this.HASHINGPropMatcher=HASHINGPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2DistributionClauseColumnName) {
					Db2DistributionClauseColumnName src = (Db2DistributionClauseColumnName)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					// Presence rule for an optional property: if it is present on the node and
					// specified on the matcher, the inner matcher runs; if it is absent on both,
					// that counts as success; if it is present on only one side, the match fails.
					// Example: Hash set on the node with the matcher not specified gives
					// MatchResult.Fail.
					if(src.Hash.HasValue && HashPropMatcher.Specified) {
						MBs = HashPropMatcher.Matcher.MatchAtom(src.Hash.Value);
					} else if(!src.Hash.HasValue && !HashPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					// ColumnNameList is not optional, so it is always handed to the compound
					// matcher.
					MBs = ColumnNameListPropMatcher.MatchCompound(src.ColumnNameList);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					// Same presence rule as Hash, applied to Using.
					if(src.Using.HasValue && UsingPropMatcher.Specified) {
						MBs = UsingPropMatcher.Matcher.MatchAtom(src.Using.Value);
					} else if(!src.Using.HasValue && !UsingPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					// Same presence rule, applied to HASHING. The combined result is returned only
					// after all four checks succeed.
					if(src.HASHING.HasValue && HASHINGPropMatcher.Specified) {
						MBs = HASHINGPropMatcher.Matcher.MatchAtom(src.HASHING.Value);
					} else if(!src.HASHING.HasValue && !HASHINGPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Four nested stages in declaration order: Hash, ColumnNameList, Using, HASHING. Each
			/// stage starts from the bindings reached by the stages before it, and each yield is
			/// one complete path through all four.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2DistributionClauseColumnName) {
					Db2DistributionClauseColumnName src = (Db2DistributionClauseColumnName)compound;
					IEnumerable<IMatchResult> MBsenum;
					if(src.Hash.HasValue && HashPropMatcher.Specified) {
						MBsenum = HashPropMatcher.Matcher.MultiMatchAtom(src.Hash.Value, Bs, ctxt);
					} else if(!src.Hash.HasValue && !HashPropMatcher.Specified) {
						// When the option is absent on both sides, the current bindings pass on
						// unchanged as a one-element sequence, which keeps the nesting below
						// uniform.
						MBsenum = MatchResult.SingleElementSequence(Bs);
					} else {
						// A one-sided option yields nothing at all.
						yield break;
					}
					foreach(IMatchResult MBs in MBsenum) {
						Bs = MBs;
						foreach(IMatchResult MBs1 in ColumnNameListPropMatcher.MultiMatchCompound(src.ColumnNameList, Bs, ctxt)) {
							Bs = MBs1;
							IEnumerable<IMatchResult> MBsenum1;
							if(src.Using.HasValue && UsingPropMatcher.Specified) {
								MBsenum1 = UsingPropMatcher.Matcher.MultiMatchAtom(src.Using.Value, Bs, ctxt);
							} else if(!src.Using.HasValue && !UsingPropMatcher.Specified) {
								MBsenum1 = MatchResult.SingleElementSequence(Bs);
							} else {
								// Whether Using is present or specified does not change between
								// iterations. So this exit is taken on the first pass, before
								// anything has been yielded, and the whole sequence is empty.
								yield break;
							}
							foreach(IMatchResult MBs2 in MBsenum1) {
								Bs = MBs2;
								IEnumerable<IMatchResult> MBsenum2;
								if(src.HASHING.HasValue && HASHINGPropMatcher.Specified) {
									MBsenum2 = HASHINGPropMatcher.Matcher.MultiMatchAtom(src.HASHING.Value, Bs, ctxt);
								} else if(!src.HASHING.HasValue && !HASHINGPropMatcher.Specified) {
									MBsenum2 = MatchResult.SingleElementSequence(Bs);
								} else {
									// This condition is likewise fixed for the whole call, so it
									// ends the sequence before any result is yielded.
									yield break;
								}
								foreach(IMatchResult MBs3 in MBsenum2) {
									Bs = MBs3;
									yield return Bs;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the four groups joined by "&amp;" in the order Hash, ColumnNameList, Using,
			/// HASHING. The option matchers are asked for their pattern in the same way as the
			/// plain one.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DistributionClauseColumnName _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Hash` :");
					HashPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.ColumnNameList` :");
					ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Using` :");
					UsingPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.HASHING` :");
					HASHINGPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2DistributionClauseKeyword by its Keyword property, which is treated as an
		/// atom.
		/// </summary>
		public class Db2DistributionClauseKeywordMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			
			public Db2DistributionClauseKeywordMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher=KeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2DistributionClauseKeyword) {
					Db2DistributionClauseKeyword src = (Db2DistributionClauseKeyword)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					MBs = KeywordPropMatcher.MatchAtom(src.Keyword);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Passes each alternative the Keyword sub-matcher yields from currBs straight through.
			/// A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2DistributionClauseKeyword) {
					Db2DistributionClauseKeyword src = (Db2DistributionClauseKeyword)compound;
					foreach(IMatchResult MBs in KeywordPropMatcher.MultiMatchAtom(src.Keyword, Bs, ctxt)) {
						Bs = MBs;
						yield return Bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2DistributionClauseKeyword _: ((@`_.Keyword` :K)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DistributionClauseKeyword _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Keyword` :");
					KeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2EndingAt node whose only property, At, is optional.
		/// </summary>
		public class Db2EndingAtMatcher : BaseTypeMatcher
		{
			OptionMatcher AtPropMatcher;
			
			public Db2EndingAtMatcher(OptionMatcher AtPropMatcher)
			{
				this.AtPropMatcher=AtPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2EndingAt) {
					Db2EndingAt src = (Db2EndingAt)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					// A node without At and an unspecified matcher succeed together. If At is
					// present and the matcher is specified, the inner atom matcher decides. Any
					// mix of the two fails.
					if(src.At.HasValue && AtPropMatcher.Specified) {
						MBs = AtPropMatcher.Matcher.MatchAtom(src.At.Value);
					} else if(!src.At.HasValue && !AtPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Same presence rule, but a one-sided case yields an empty sequence instead of a
			/// failed result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2EndingAt) {
					Db2EndingAt src = (Db2EndingAt)compound;
					IEnumerable<IMatchResult> MBsenum;
					if(src.At.HasValue && AtPropMatcher.Specified) {
						MBsenum = AtPropMatcher.Matcher.MultiMatchAtom(src.At.Value, Bs, ctxt);
					} else if(!src.At.HasValue && !AtPropMatcher.Specified) {
						MBsenum = MatchResult.SingleElementSequence(Bs);
					} else {
						yield break;
					}
					foreach(IMatchResult MBs in MBsenum) {
						Bs = MBs;
						yield return Bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2EndingAt _: ((@`_.At` :A)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2EndingAt _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.At` :");
					AtPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2NotLoggedInitially node with three optional properties: Not and Initially
		/// as atoms, and OnRollback as a compound.
		/// </summary>
		public class Db2NotLoggedInitiallyMatcher : BaseTypeMatcher
		{
			OptionMatcher NotPropMatcher;
			OptionMatcher InitiallyPropMatcher;
			OptionMatcher OnRollbackPropMatcher;
			
			public Db2NotLoggedInitiallyMatcher(OptionMatcher NotPropMatcher, OptionMatcher InitiallyPropMatcher, OptionMatcher OnRollbackPropMatcher)
			{
				this.NotPropMatcher=NotPropMatcher;
				this.InitiallyPropMatcher=InitiallyPropMatcher;
				this.OnRollbackPropMatcher=OnRollbackPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2NotLoggedInitially) {
					Db2NotLoggedInitially src = (Db2NotLoggedInitially)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					if(src.Not.HasValue && NotPropMatcher.Specified) {
						MBs = NotPropMatcher.Matcher.MatchAtom(src.Not.Value);
					} else if(!src.Not.HasValue && !NotPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					if(src.Initially.HasValue && InitiallyPropMatcher.Specified) {
						MBs = InitiallyPropMatcher.Matcher.MatchAtom(src.Initially.Value);
					} else if(!src.Initially.HasValue && !InitiallyPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
					// OnRollback is optional but holds a nested node, so the inner matcher's
					// compound form is used, unlike for Not and Initially.
					if(src.OnRollback.HasValue && OnRollbackPropMatcher.Specified) {
						MBs = OnRollbackPropMatcher.Matcher.MatchCompound(src.OnRollback.Value);
					} else if(!src.OnRollback.HasValue && !OnRollbackPropMatcher.Specified) {
						MBs = new MatchResult(true);
					} else {
						MBs = MatchResult.Fail;
					}
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Three nested stages, Not, Initially and OnRollback, each seeded with the bindings
			/// from the stage before. A one-sided option at any stage leaves the sequence empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2NotLoggedInitially) {
					Db2NotLoggedInitially src = (Db2NotLoggedInitially)compound;
					IEnumerable<IMatchResult> MBsenum;
					if(src.Not.HasValue && NotPropMatcher.Specified) {
						MBsenum = NotPropMatcher.Matcher.MultiMatchAtom(src.Not.Value, Bs, ctxt);
					} else if(!src.Not.HasValue && !NotPropMatcher.Specified) {
						MBsenum = MatchResult.SingleElementSequence(Bs);
					} else {
						yield break;
					}
					foreach(IMatchResult MBs in MBsenum) {
						Bs = MBs;
						IEnumerable<IMatchResult> MBsenum1;
						if(src.Initially.HasValue && InitiallyPropMatcher.Specified) {
							MBsenum1 = InitiallyPropMatcher.Matcher.MultiMatchAtom(src.Initially.Value, Bs, ctxt);
						} else if(!src.Initially.HasValue && !InitiallyPropMatcher.Specified) {
							MBsenum1 = MatchResult.SingleElementSequence(Bs);
						} else {
							// This break leaves the loop over the Not results, and since nothing
							// follows that loop, the sequence ends. Initially's presence is the
							// same on every pass, so this happens before any yield.
							break;
						}
						foreach(IMatchResult MBs1 in MBsenum1) {
							Bs = MBs1;
							IEnumerable<IMatchResult> MBsenum2;
							if(src.OnRollback.HasValue && OnRollbackPropMatcher.Specified) {
								MBsenum2 = OnRollbackPropMatcher.Matcher.MultiMatchCompound(src.OnRollback.Value, Bs, ctxt);
							} else if(!src.OnRollback.HasValue && !OnRollbackPropMatcher.Specified) {
								MBsenum2 = MatchResult.SingleElementSequence(Bs);
							} else {
								// If OnRollback is one-sided, this is also reached on the first
								// pass and ends the sequence empty.
								yield break;
							}
							foreach(IMatchResult MBs2 in MBsenum2) {
								Bs = MBs2;
								yield return Bs;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2NotLoggedInitially _: ((@`_.Not` :N)&amp;(@`_.Initially`
			/// :I)&amp;(@`_.OnRollback` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NotLoggedInitially _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.Not` :");
					NotPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Initially` :");
					InitiallyPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.OnRollback` :");
					OnRollbackPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Matches a Db2OnRollback node by its DeletePreserve property, which is treated as an
		/// atom.
		/// </summary>
		public class Db2OnRollbackMatcher : BaseTypeMatcher
		{
			IMatcher DeletePreservePropMatcher;
			
			public Db2OnRollbackMatcher(IMatcher DeletePreservePropMatcher)
			{
				this.DeletePreservePropMatcher=DeletePreservePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult Bs;
				if(compound is Db2OnRollback) {
					Db2OnRollback src = (Db2OnRollback)compound;
					Bs = new MatchResult(true);
					IMatchResult MBs;
					MBs = DeletePreservePropMatcher.MatchAtom(src.DeletePreserve);
					if(!MBs.Success)
						return MBs;
					Bs = Bs.Combine(MBs);
				} else {
					Bs = MatchResult.Fail;
				}
				return Bs;
			}
			
			/// <summary>
			/// Passes through each alternative the DeletePreserve sub-matcher yields from currBs. A
			/// node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult Bs = currBs;
				if(compound is Db2OnRollback) {
					Db2OnRollback src = (Db2OnRollback)compound;
					foreach(IMatchResult MBs in DeletePreservePropMatcher.MultiMatchAtom(src.DeletePreserve, Bs, ctxt)) {
						Bs = MBs;
						yield return Bs;
					}
				}
			}
			
			/// <summary>
			/// Produces "(Db2OnRollback _: ((@`_.DeletePreserve` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2OnRollback _");
				builder.Append(": (");
				{
					builder.Append("(");
					builder.Append("@`_.DeletePreserve` :");
					DeletePreservePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				}
				builder.Append(")");
				builder.Append(")");
			}
		}
		
		public partial class Db2OrganizeByMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Declared as a plain IMatcher rather than an OptionMatcher, so no presence flag goes
			/// with it.
			/// </summary>
			IMatcher ValuePropMatcher;
		}
		
	}
	
}
