/*
 * Matches nodes of an Oracle SQL syntax tree against patterns built from nested matchers, one
 * matcher class per node type. Each matcher receives its property sub-matchers through its
 * constructor and keeps them for its lifetime. Match tests one node: it checks the runtime type,
 * then each property in a fixed order, and stops at the first failing property. MultiMatchCompound
 * instead lazily yields every combination of bindings, passing the running result from each
 * property into the next. GenerateMatchinePattern writes a textual form of the pattern, with each
 * property's sub-pattern joined by "&". Optional properties require presence on the node and
 * Specified on the OptionMatcher to agree, and choice properties require equal Kind values.
 */
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;




#pragma warning disable IDE0051
#pragma warning disable IDE0017
#pragma warning disable CS0219
#pragma warning disable CS0105
#pragma warning disable CS0108
#pragma warning disable CS0114
namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraColumnClausesActionSequenceMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Writes the pattern text for this type. If the Items sub-matcher writes X, the
			/// builder receives "(OraColumnClausesActionSequence _: ((@`_.Items` :X)))", with the
			/// nested matcher appending its own text in the middle.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraColumnClausesActionSequence _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Items` :");
				ItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraDefaultCollationAlterTable node only when its Clause property also
		/// satisfies the sub-matcher supplied at construction.
		/// </summary>
		public class OraDefaultCollationAlterTableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the Clause property, assigned once in the constructor and read by
			/// all three methods.
			/// </summary>
			private IMatcher ClausePropMatcher;
			public OraDefaultCollationAlterTableMatcher(IMatcher ClausePropMatcher)
			{
				this.ClausePropMatcher = ClausePropMatcher;
			}
			/// <summary>
			/// A node of any other type gives MatchResult.Fail without consulting the sub-matcher.
			/// A failing sub-result is returned as it is rather than replaced by Fail, so the
			/// caller sees the failure the sub-matcher produced. A successful one is folded into a
			/// fresh successful result through Combine.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraDefaultCollationAlterTable c)
				{
					ret = new MatchResult(true);
					var res = ClausePropMatcher.MatchCompound(c.Clause);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// Yields one result for each way the Clause sub-matcher can match, each built on top
			/// of currBs. For another node type nothing is yielded, so an empty sequence means no
			/// match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraDefaultCollationAlterTable c)
				{
					foreach (var i0 in ClausePropMatcher.MultiMatchCompound(c.Clause, ret, ctxt))
					{
						ret = i0;
						yield return ret;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDefaultCollationAlterTable _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Clause` :");
				ClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches on the node type alone, because OraDropClustering has no properties to check.
		/// </summary>
		public class OraDropClusteringMatcher : BaseTypeMatcher
		{
			public OraDropClusteringMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraDropClustering c)
				{
					ret = new MatchResult(true);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// When the type matches, yields currBs unchanged exactly once, so the bindings
			/// gathered so far pass through as they are.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraDropClustering c)
				{
					yield return ret;
				}
			}
			/// <summary>
			/// Writes only "(OraDropClustering _)", since there are no property sub-patterns to
			/// add.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDropClustering _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraDropConstraintClause by one choice property and three optional properties,
		/// always checked in the order NameOrPrimaryOrUnique, Cascade, KeepDropIndex, Online.
		/// </summary>
		public class OraDropConstraintClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Holds the expected alternative in Kind and a single Matcher that is used for
			/// whichever alternative the node carries.
			/// </summary>
			private ChoiceMatcher NameOrPrimaryOrUniquePropMatcher;
			/// <summary>
			/// Specified tells whether the pattern expects the optional property to be present.
			/// Matcher is only consulted when both the node value and the pattern are present.
			/// </summary>
			private OptionMatcher CascadePropMatcher;
			private OptionMatcher KeepDropIndexPropMatcher;
			private OptionMatcher OnlinePropMatcher;
			public OraDropConstraintClauseMatcher(ChoiceMatcher NameOrPrimaryOrUniquePropMatcher, OptionMatcher CascadePropMatcher, OptionMatcher KeepDropIndexPropMatcher, OptionMatcher OnlinePropMatcher)
			{
				this.NameOrPrimaryOrUniquePropMatcher = NameOrPrimaryOrUniquePropMatcher;
				this.CascadePropMatcher = CascadePropMatcher;
				this.KeepDropIndexPropMatcher = KeepDropIndexPropMatcher;
				this.OnlinePropMatcher = OnlinePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraDropConstraintClause c)
				{
					ret = new MatchResult(true);
					IMatchResult res;
					// The node's alternative must equal the matcher's Kind before any value is
					// examined. Only kinds 1 and 2 reach the sub-matcher, through Value1 or
					// Value2, and any other kind fails. For example, a node of Kind 2 against a
					// matcher of Kind 1 fails here without a sub-match.
					if (c.NameOrPrimaryOrUnique.Kind == NameOrPrimaryOrUniquePropMatcher.Kind)
					{
						if (c.NameOrPrimaryOrUnique.Kind == 1)
						{
							res = NameOrPrimaryOrUniquePropMatcher.Matcher.MatchCompound(c.NameOrPrimaryOrUnique.Value1);
						}
						else if (c.NameOrPrimaryOrUnique.Kind == 2)
						{
							res = NameOrPrimaryOrUniquePropMatcher.Matcher.MatchCompound(c.NameOrPrimaryOrUnique.Value2);
						}
						else
						{
							res = MatchResult.Fail;
						}
					}
					else
					{
						res = MatchResult.Fail;
					}
					// Returning at the first failure skips the remaining properties, so later
					// sub-matchers are never run for a node that has already failed.
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					// Presence rule for optional properties: a present value with Specified is
					// sub-matched, and both absent succeeds with nothing bound. Any mismatch
					// fails. For example, a node carrying Cascade against a pattern that leaves
					// Cascade unspecified gives Fail.
					if (c.Cascade.HasValue && CascadePropMatcher.Specified)
					{
						res = CascadePropMatcher.Matcher.MatchAtom(c.Cascade.Value);
					}
					else if (!c.Cascade.HasValue && !CascadePropMatcher.Specified)
					{
						res = new MatchResult(true);
					}
					else
					{
						res = MatchResult.Fail;
					}
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					// KeepDropIndex holds a compound, so it goes through MatchCompound, while
					// Cascade and Online hold atoms and use MatchAtom.
					if (c.KeepDropIndex.HasValue && KeepDropIndexPropMatcher.Specified)
					{
						res = KeepDropIndexPropMatcher.Matcher.MatchCompound(c.KeepDropIndex.Value);
					}
					else if (!c.KeepDropIndex.HasValue && !KeepDropIndexPropMatcher.Specified)
					{
						res = new MatchResult(true);
					}
					else
					{
						res = MatchResult.Fail;
					}
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					if (c.Online.HasValue && OnlinePropMatcher.Specified)
					{
						res = OnlinePropMatcher.Matcher.MatchAtom(c.Online.Value);
					}
					else if (!c.Online.HasValue && !OnlinePropMatcher.Specified)
					{
						res = new MatchResult(true);
					}
					else
					{
						res = MatchResult.Fail;
					}
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// Nested loops produce the cross product of alternatives. Each level starts from the
			/// result of the alternative currently chosen one level up. If the first property
			/// yields two results and each later one yields one, the method yields two results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraDropConstraintClause c)
				{
					if (c.NameOrPrimaryOrUnique.Kind == NameOrPrimaryOrUniquePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> seq1;
						if (c.NameOrPrimaryOrUnique.Kind == 1)
						{
							seq1 = NameOrPrimaryOrUniquePropMatcher.Matcher.MultiMatchCompound(c.NameOrPrimaryOrUnique.Value1, ret, ctxt);
						}
						else if (c.NameOrPrimaryOrUnique.Kind == 2)
						{
							seq1 = NameOrPrimaryOrUniquePropMatcher.Matcher.MultiMatchCompound(c.NameOrPrimaryOrUnique.Value2, ret, ctxt);
						}
						else
						{
							// yield break ends the whole enumeration, so an unsupported Kind
							// produces an empty sequence, which means no match.
							yield break;
						}
						foreach (var i1 in seq1)
						{
							// ret is reassigned before the next property is tried, so the deeper
							// sequences extend this particular binding and not the original
							// currBs.
							ret = i1;
							IEnumerable<IMatchResult> seq2;
							if (c.Cascade.HasValue && CascadePropMatcher.Specified)
							{
								seq2 = CascadePropMatcher.Matcher.MultiMatchAtom(c.Cascade.Value, ret, ctxt);
							}
							else if (!c.Cascade.HasValue && !CascadePropMatcher.Specified)
							{
								// When the property is absent on both sides, the current result is
								// passed through as a one-element sequence so the nesting
								// continues without a special case.
								seq2 = MatchResult.SingleElementSequence(ret);
							}
							else
							{
								// This test depends only on the node and the matcher, not on i1.
								// It would fail for every outer alternative, so stopping the
								// entire iterator loses no results.
								yield break;
							}
							foreach (var i2 in seq2)
							{
								ret = i2;
								IEnumerable<IMatchResult> seq3;
								if (c.KeepDropIndex.HasValue && KeepDropIndexPropMatcher.Specified)
								{
									seq3 = KeepDropIndexPropMatcher.Matcher.MultiMatchCompound(c.KeepDropIndex.Value, ret, ctxt);
								}
								else if (!c.KeepDropIndex.HasValue && !KeepDropIndexPropMatcher.Specified)
								{
									seq3 = MatchResult.SingleElementSequence(ret);
								}
								else
								{
									yield break;
								}
								foreach (var i3 in seq3)
								{
									ret = i3;
									IEnumerable<IMatchResult> seq4;
									if (c.Online.HasValue && OnlinePropMatcher.Specified)
									{
										seq4 = OnlinePropMatcher.Matcher.MultiMatchAtom(c.Online.Value, ret, ctxt);
									}
									else if (!c.Online.HasValue && !OnlinePropMatcher.Specified)
									{
										seq4 = MatchResult.SingleElementSequence(ret);
									}
									else
									{
										yield break;
									}
									foreach (var i4 in seq4)
									{
										ret = i4;
										yield return ret;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Property sub-patterns are joined with "&amp;" in the same order that Match checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDropConstraintClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.NameOrPrimaryOrUnique` :");
				NameOrPrimaryOrUniquePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Cascade` :");
				CascadePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.KeepDropIndex` :");
				KeepDropIndexPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Online` :");
				OnlinePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraDropPeriodClause whose PeriodDefinition satisfies the supplied
		/// sub-matcher. It follows the same single-property flow as the collation matcher.
		/// </summary>
		public class OraDropPeriodClauseMatcher : BaseTypeMatcher
		{
			private IMatcher PeriodDefinitionPropMatcher;
			public OraDropPeriodClauseMatcher(IMatcher PeriodDefinitionPropMatcher)
			{
				this.PeriodDefinitionPropMatcher = PeriodDefinitionPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraDropPeriodClause c)
				{
					ret = new MatchResult(true);
					var res = PeriodDefinitionPropMatcher.MatchCompound(c.PeriodDefinition);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// Passes currBs into the PeriodDefinition sub-matcher and forwards each result it
			/// produces. No results means no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraDropPeriodClause c)
				{
					foreach (var i0 in PeriodDefinitionPropMatcher.MultiMatchCompound(c.PeriodDefinition, ret, ctxt))
					{
						ret = i0;
						yield return ret;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraDropPeriodClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PeriodDefinition` :");
				PeriodDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraKeepDropIndex by its KeepOrDrop property. That property is an atom, so the
		/// sub-matcher is called through MatchAtom and MultiMatchAtom instead of the compound
		/// methods.
		/// </summary>
		public class OraKeepDropIndexMatcher : BaseTypeMatcher
		{
			private IMatcher KeepOrDropPropMatcher;
			public OraKeepDropIndexMatcher(IMatcher KeepOrDropPropMatcher)
			{
				this.KeepOrDropPropMatcher = KeepOrDropPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraKeepDropIndex c)
				{
					ret = new MatchResult(true);
					// A failing atom match is returned directly, and a successful one is combined
					// into the fresh successful result.
					var res = KeepOrDropPropMatcher.MatchAtom(c.KeepOrDrop);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraKeepDropIndex c)
				{
					foreach (var i0 in KeepOrDropPropMatcher.MultiMatchAtom(c.KeepOrDrop, ret, ctxt))
					{
						ret = i0;
						yield return ret;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraKeepDropIndex _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.KeepOrDrop` :");
				KeepOrDropPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraLOBParametersItemStorageClause whose Clause compound satisfies the
		/// supplied sub-matcher.
		/// </summary>
		public class OraLOBParametersItemStorageClauseMatcher : BaseTypeMatcher
		{
			private IMatcher ClausePropMatcher;
			public OraLOBParametersItemStorageClauseMatcher(IMatcher ClausePropMatcher)
			{
				this.ClausePropMatcher = ClausePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraLOBParametersItemStorageClause c)
				{
					ret = new MatchResult(true);
					var res = ClausePropMatcher.MatchCompound(c.Clause);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// Yields every result of the Clause sub-matcher in turn, and nothing for a node of
			/// another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraLOBParametersItemStorageClause c)
				{
					foreach (var i0 in ClausePropMatcher.MultiMatchCompound(c.Clause, ret, ctxt))
					{
						ret = i0;
						yield return ret;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraLOBParametersItemStorageClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Clause` :");
				ClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Like the drop-clustering matcher, it matches OraModifyClustering by type alone and binds
		/// nothing.
		/// </summary>
		public class OraModifyClusteringMatcher : BaseTypeMatcher
		{
			public OraModifyClusteringMatcher()
			{
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraModifyClustering c)
				{
					ret = new MatchResult(true);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraModifyClustering c)
				{
					yield return ret;
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraModifyClustering _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an OraModifyCollectionRetrieval only when both its CollectionItem compound and
		/// its LocatorOrValue atom satisfy their sub-matchers, checked in that order.
		/// </summary>
		public class OraModifyCollectionRetrievalMatcher : BaseTypeMatcher
		{
			private IMatcher CollectionItemPropMatcher;
			private IMatcher LocatorOrValuePropMatcher;
			public OraModifyCollectionRetrievalMatcher(IMatcher CollectionItemPropMatcher, IMatcher LocatorOrValuePropMatcher)
			{
				this.CollectionItemPropMatcher = CollectionItemPropMatcher;
				this.LocatorOrValuePropMatcher = LocatorOrValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraModifyCollectionRetrieval c)
				{
					ret = new MatchResult(true);
					var res = CollectionItemPropMatcher.MatchCompound(c.CollectionItem);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					// The same res variable is reused for the second property. Its own failure is
					// returned as soon as it occurs, and its success is combined into the result.
					res = LocatorOrValuePropMatcher.MatchAtom(c.LocatorOrValue);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraModifyCollectionRetrieval c)
				{
					// For each binding produced for CollectionItem, LocatorOrValue is matched
					// starting from that binding. If the item yields two results and the value
					// matches once for each, two results are yielded.
					foreach (var i0 in CollectionItemPropMatcher.MultiMatchCompound(c.CollectionItem, ret, ctxt))
					{
						ret = i0;
						foreach (var i1 in LocatorOrValuePropMatcher.MultiMatchAtom(c.LocatorOrValue, ret, ctxt))
						{
							ret = i1;
							yield return ret;
						}
					}
				}
			}
			/// <summary>
			/// Writes the type name followed by both property sub-patterns joined by "&amp;", in
			/// the same order they are matched.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraModifyCollectionRetrieval _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CollectionItem` :");
				CollectionItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LocatorOrValue` :");
				LocatorOrValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraModifyColSubstituableMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sub-matcher for the ColumName compound, checked before the two optional atoms Not
			/// and Force.
			/// </summary>
			private IMatcher ColumNamePropMatcher;
			private OptionMatcher NotPropMatcher;
			private OptionMatcher ForcePropMatcher;
			public OraModifyColSubstituableMatcher(IMatcher ColumNamePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher ForcePropMatcher)
			{
				this.ColumNamePropMatcher = ColumNamePropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.ForcePropMatcher = ForcePropMatcher;
			}
			/// <summary>
			/// Checks ColumName first and then applies the optional-property presence rule to Not
			/// and to Force. Each failure is returned at once, and each success is combined into
			/// the result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult ret;
				if (compound is OraModifyColSubstituable c)
				{
					ret = new MatchResult(true);
					var res = ColumNamePropMatcher.MatchCompound(c.ColumName);
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					// A present Not needs a Specified pattern and an atom match. An absent Not
					// needs an unspecified pattern. Any mismatch fails.
					if (c.Not.HasValue && NotPropMatcher.Specified)
					{
						res = NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					}
					else if (!c.Not.HasValue && !NotPropMatcher.Specified)
					{
						res = new MatchResult(true);
					}
					else
					{
						res = MatchResult.Fail;
					}
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
					// Force follows the same presence rule as Not and is reached only after
					// ColumName and Not have both succeeded.
					if (c.Force.HasValue && ForcePropMatcher.Specified)
					{
						res = ForcePropMatcher.Matcher.MatchAtom(c.Force.Value);
					}
					else if (!c.Force.HasValue && !ForcePropMatcher.Specified)
					{
						res = new MatchResult(true);
					}
					else
					{
						res = MatchResult.Fail;
					}
					if (!res.Success)
					{
						return res;
					}
					ret = ret.Combine(res);
				}
				else
				{
					ret = MatchResult.Fail;
				}
				return ret;
			}
			/// <summary>
			/// Threads the running result through ColumName, then Not, then Force, and yields one
			/// result per surviving combination. A presence mismatch on either optional property
			/// stops the enumeration for the whole node.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var ret = currBs;
				if (compound is OraModifyColSubstituable c)
				{
					foreach (var i0 in ColumNamePropMatcher.MultiMatchCompound(c.ColumName, ret, ctxt))
					{
						ret = i0;
						IEnumerable<IMatchResult> seq1;
						if (c.Not.HasValue && NotPropMatcher.Specified)
						{
							seq1 = NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, ret, ctxt);
						}
						else if (!c.Not.HasValue && !NotPropMatcher.Specified)
						{
							// Absence on both sides keeps the current binding as the only
							// candidate, so the Force level still runs once for it.
							seq1 = MatchResult.SingleElementSequence(ret);
						}
						else
						{
							yield break;
						}
						foreach (var i1 in seq1)
						{
							ret = i1;
							IEnumerable<IMatchResult> seq2;
							if (c.Force.HasValue && ForcePropMatcher.Specified)
							{
								seq2 = ForcePropMatcher.Matcher.MultiMatchAtom(c.Force.Value, ret, ctxt);
							}
							else if (!c.Force.HasValue && !ForcePropMatcher.Specified)
							{
								seq2 = MatchResult.SingleElementSequence(ret);
							}
							else
							{
								yield break;
							}
							foreach (var i2 in seq2)
							{
								ret = i2;
								yield return ret;
							}
						}
					}
				}
			}
		}
	}
}
#pragma warning restore IDE0051
#pragma warning restore IDE0017
#pragma warning restore CS0219
#pragma warning restore CS0105
#pragma warning restore CS0108
#pragma warning restore CS0114
