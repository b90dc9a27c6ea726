/*
 * Matches AST nodes against patterns. Each nested matcher class first checks the compound's
 * runtime type, then tests the node's properties in a fixed order against sub-matchers held in its
 * fields. Match gives one result: either the first failing property's result, or all property
 * results folded together with Combine. MultiMatchCompound instead lazily lists every way the
 * properties can match, passing the result from each property's matcher into the next through
 * nested loops. GenerateMatchinePattern writes the matcher back out as pattern text, in the same
 * property order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Atom = Zenletia.Common.AST.Atom;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class OraConstructorSpecOutDefinitionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields every result reached by matching Self, In, Out, DataType, Comma and
			/// ParameterList in that order. Each step starts from a result produced by the step
			/// before. A compound of any other type yields nothing, because the type test fails and
			/// the iterator simply ends.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// tempIMatchResult holds the result built up so far. Each loop sets it from its
				// own element before going deeper, so an inner level always starts from the
				// current outer candidate, not from what a sibling branch left behind.
				IMatchResult tempIMatchResult = currBs;
				if (compound is OraConstructorSpecOutDefinition)
				{
					OraConstructorSpecOutDefinition c = (OraConstructorSpecOutDefinition)(compound);

					IEnumerable<IMatchResult> SelfPropRetVal;
					// An optional property takes one of three paths. If both the node value and
					// the OptionMatcher are present, the inner matcher decides. If both are
					// absent, the current result passes through unchanged as a one-element
					// sequence. If only one is present, the enumeration ends with no results.
					if (c.Self.HasValue && this.SelfPropMatcher.Specified)
						SelfPropRetVal = this.SelfPropMatcher.Matcher.MultiMatchAtom(c.Self.Value, tempIMatchResult, ctxt);
					else if ((!c.Self.HasValue && !this.SelfPropMatcher.Specified))
						SelfPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
					else
					{
						// A presence mismatch depends only on the node and this matcher, not on
						// any earlier result. No combination could succeed, so the whole sequence
						// stops here rather than just skipping a branch.
						yield break;
					}

					foreach (var SelfProp in SelfPropRetVal)
					{
						tempIMatchResult = SelfProp;
						IEnumerable<IMatchResult> InPropRetVal;
						// The mismatch case here uses a plain break, which leaves the Self loop.
						// Nothing follows that loop, so the sequence ends just as it would with
						// yield break.
						if (c.In.HasValue && this.InPropMatcher.Specified)
							InPropRetVal = this.InPropMatcher.Matcher.MultiMatchAtom(c.In.Value, tempIMatchResult, ctxt);
						else if ((!c.In.HasValue && !this.InPropMatcher.Specified))
							InPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
						else break;
						foreach (var InProp in InPropRetVal)
						{
							tempIMatchResult = InProp;
							IEnumerable<IMatchResult> OutPropRetVal;
							if (c.Out.HasValue && this.OutPropMatcher.Specified)
								OutPropRetVal = this.OutPropMatcher.Matcher.MultiMatchAtom(c.Out.Value, tempIMatchResult, ctxt);
							else if ((!c.Out.HasValue && !this.OutPropMatcher.Specified))
								OutPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
							else yield break;
							foreach (var OutProp in OutPropRetVal)
							{
								tempIMatchResult = OutProp;
								IEnumerable<IMatchResult> DataTypePropRetVal;
								// DataType is a compound, so its inner matcher is called through
								// MultiMatchCompound rather than MultiMatchAtom.
								if (c.DataType.HasValue && this.DataTypePropMatcher.Specified)
									DataTypePropRetVal = this.DataTypePropMatcher.Matcher.MultiMatchCompound(c.DataType.Value, tempIMatchResult, ctxt);
								else if ((!c.DataType.HasValue && !this.DataTypePropMatcher.Specified))
									DataTypePropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
								else yield break;
								foreach (var DataTypeProp in DataTypePropRetVal)
								{
									tempIMatchResult = DataTypeProp;
									IEnumerable<IMatchResult> CommaPropRetVal;
									if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
										CommaPropRetVal = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, tempIMatchResult, ctxt);
									else if ((!c.Comma.HasValue && !this.CommaPropMatcher.Specified))
										CommaPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
									else yield break;
									foreach (var CommaProp in CommaPropRetVal)
									{
										tempIMatchResult = CommaProp;
										// ParameterList has no presence check and is matched
										// unconditionally. Its matcher alone decides how many
										// results each Comma candidate produces, possibly none.
										foreach (var ParameterListProp in ParameterListPropMatcher.MultiMatchCompound(c.ParameterList, tempIMatchResult, ctxt))
										{
											tempIMatchResult = ParameterListProp;
											// Each complete path through the six properties yields
											// one result. For example, if Self gives 2 results and
											// every later step gives exactly 1, the caller
											// receives 2 results.
											yield return tempIMatchResult;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the node type, then one group per property joined by '&amp;', each group
			/// filled in by that property's matcher. If the matchers write A to F, the text is
			/// (OraConstructorSpecOutDefinition _: ((@`_.Self` :A)&amp;(@`_.In` :B)&amp;(@`_.Out`
			/// :C)&amp;(@`_.DataType` :D)&amp;(@`_.Comma` :E)&amp;(@`_.ParameterList` :F))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConstructorSpecOutDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Self` :");
				this.SelfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.In` :");
				this.InPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Out` :");
				this.OutPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				this.DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParameterList` :");
				this.ParameterListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property group opened by ": (".
				builder.Append(")");
				// Closes the outermost parenthesis opened at the start of the method.
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraCreateTypeElementSpec nodes. It checks two list properties through sequence
		/// matchers and two optional properties through OptionMatchers, all supplied once through
		/// the constructor.
		/// </summary>
		public class OraCreateTypeElementSpecMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Sequence matchers take a start index and the whole list; every call in this class
			/// passes index 0.
			/// </summary>
			private ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausesPropMatcher;
			private ISeqMatcher<OraCreateTypeElementSpecItem> SpecItemPropMatcher;
			/// <summary>
			/// Comma is matched as an atom, while RestrictReferences is matched as a compound.
			/// </summary>
			private OptionMatcher CommaPropMatcher;
			private OptionMatcher RestrictReferencesPropMatcher;

			public OraCreateTypeElementSpecMatcher(ISeqMatcher<OraCreateTypeInheritanceClause> InheritanceClausesPropMatcher, ISeqMatcher<OraCreateTypeElementSpecItem> SpecItemPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher RestrictReferencesPropMatcher)
			{
				this.InheritanceClausesPropMatcher = InheritanceClausesPropMatcher;
				this.SpecItemPropMatcher = SpecItemPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.RestrictReferencesPropMatcher = RestrictReferencesPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeElementSpec)
				{
					OraCreateTypeElementSpec c = (OraCreateTypeElementSpec)(compound);

					// Starts from a plain success so that the first Combine has a base to fold
					// into.
					IMatchResult retVal = new MatchResult(true);

					IMatchResult r = InheritanceClausesPropMatcher.Match(0, c.InheritanceClauses);
					// Returning early means later properties are never examined once an earlier
					// one fails. The caller gets that property's own failing result, not a
					// combined one.
					if (!r.Success)
						return r;
					retVal = retVal.Combine(r);

					r = SpecItemPropMatcher.Match(0, c.SpecItem);
					if (!r.Success)
						return r;
					retVal = retVal.Combine(r);

					// When the node's Comma and the OptionMatcher disagree on presence, r becomes
					// MatchResult.Fail, and the check just below returns it.
					if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
						r = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
					else if ((!c.Comma.HasValue && !this.CommaPropMatcher.Specified))
						r = new MatchResult(true);
					else r = (MatchResult.Fail);
					// This check also covers an inner matcher that ran but did not match.
					if (!r.Success)
						return r;
					retVal = retVal.Combine(r);

					// Same three-way presence rule as Comma, but the inner matcher is called with
					// MatchCompound because RestrictReferences is a compound.
					if (c.RestrictReferences.HasValue && this.RestrictReferencesPropMatcher.Specified)
						r = this.RestrictReferencesPropMatcher.Matcher.MatchCompound(c.RestrictReferences.Value);
					else if ((!c.RestrictReferences.HasValue && !this.RestrictReferencesPropMatcher.Specified))
						r = new MatchResult(true);
					else r = (MatchResult.Fail);
					if (!r.Success)
						return r;
					retVal = retVal.Combine(r);
					return retVal;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Same property order as Match, but every alternative is enumerated. Each way
			/// InheritanceClausesPropMatcher matches the list seeds the SpecItem matching, and so
			/// on down the chain. An alternative that leads nowhere just adds no results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var tempIMatchResult = currBs;
				if (compound is OraCreateTypeElementSpec)
				{
					OraCreateTypeElementSpec c = (OraCreateTypeElementSpec)(compound);

					foreach (var InheritanceClausesProp in InheritanceClausesPropMatcher.MultiMatch(0, c.InheritanceClauses, tempIMatchResult, ctxt))
					{
						tempIMatchResult = InheritanceClausesProp;
						foreach (var SpecItemProp in SpecItemPropMatcher.MultiMatch(0, c.SpecItem, tempIMatchResult, ctxt))
						{
							tempIMatchResult = SpecItemProp;
							IEnumerable<IMatchResult> CommaPropRetVal;
							// A presence mismatch on an optional property ends the whole
							// enumeration, since it would fail for every alternative alike.
							if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
								CommaPropRetVal = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, tempIMatchResult, ctxt);
							else if ((!c.Comma.HasValue && !this.CommaPropMatcher.Specified))
								CommaPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
							else yield break;
							foreach (var CommaProp in CommaPropRetVal)
							{
								tempIMatchResult = CommaProp;
								IEnumerable<IMatchResult> RestrictReferencesPropRetVal;
								if (c.RestrictReferences.HasValue && this.RestrictReferencesPropMatcher.Specified)
									RestrictReferencesPropRetVal = this.RestrictReferencesPropMatcher.Matcher.MultiMatchCompound(c.RestrictReferences.Value, tempIMatchResult, ctxt);
								else if ((!c.RestrictReferences.HasValue && !this.RestrictReferencesPropMatcher.Specified))
									RestrictReferencesPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
								else yield break;
								foreach (var RestrictReferencesProp in RestrictReferencesPropRetVal)
								{
									tempIMatchResult = RestrictReferencesProp;
									// One result per surviving chain. For example, 2 list
									// alignments times 3 SpecItem alignments, with both optionals
									// passing through, give 6 results.
									yield return tempIMatchResult;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// With matchers writing A to D, the output is (OraCreateTypeElementSpec _:
			/// ((@`_.InheritanceClauses` :A)&amp;(@`_.SpecItem` :B)&amp;(@`_.Comma`
			/// :C)&amp;(@`_.RestrictReferences` :D))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeElementSpec _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InheritanceClauses` :");
				this.InheritanceClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SpecItem` :");
				this.SpecItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				this.CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RestrictReferences` :");
				this.RestrictReferencesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraCreateTypeInheritanceClause nodes, which have an optional Not atom followed
		/// by a required OverridingOrFinalOrInstantiable atom.
		/// </summary>
		public class OraCreateTypeInheritanceClauseMatcher : BaseTypeMatcher
		{
			private OptionMatcher NotPropMatcher;
			private IMatcher OverridingOrFinalOrInstantiablePropMatcher;

			public OraCreateTypeInheritanceClauseMatcher(OptionMatcher NotPropMatcher, IMatcher OverridingOrFinalOrInstantiablePropMatcher)
			{
				this.NotPropMatcher = NotPropMatcher;
				this.OverridingOrFinalOrInstantiablePropMatcher = OverridingOrFinalOrInstantiablePropMatcher;
			}

			/// <summary>
			/// Checks Not first, then OverridingOrFinalOrInstantiable, returning the first failure.
			/// A node of another type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraCreateTypeInheritanceClause)
				{
					OraCreateTypeInheritanceClause c = (OraCreateTypeInheritanceClause)(compound);

					IMatchResult retVal = new MatchResult(true);

					IMatchResult NotRslt;
					if (c.Not.HasValue && this.NotPropMatcher.Specified)
						NotRslt = this.NotPropMatcher.Matcher.MatchAtom(c.Not.Value);
					else if ((!c.Not.HasValue && !this.NotPropMatcher.Specified))
						NotRslt = new MatchResult(true);
					else NotRslt = (MatchResult.Fail);
					if (!NotRslt.Success)
						return NotRslt;
					retVal = retVal.Combine(NotRslt);
					// This property is required, so it is matched directly with no presence check.
					IMatchResult OverridingOrFinalOrInstantiableRslt = this.OverridingOrFinalOrInstantiablePropMatcher.MatchAtom(c.OverridingOrFinalOrInstantiable);
					if (!OverridingOrFinalOrInstantiableRslt.Success)
						return OverridingOrFinalOrInstantiableRslt;
					retVal = retVal.Combine(OverridingOrFinalOrInstantiableRslt);
					return retVal;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Enumerates every result for Not and, for each one, every result of the required atom
			/// matcher. A presence mismatch on Not yields nothing at all.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var tempIMatchResult = currBs;
				if (compound is OraCreateTypeInheritanceClause)
				{
					OraCreateTypeInheritanceClause c = (OraCreateTypeInheritanceClause)(compound);

					IEnumerable<IMatchResult> NotMultiMatchRetVal;
					if (c.Not.HasValue && this.NotPropMatcher.Specified)
						NotMultiMatchRetVal = this.NotPropMatcher.Matcher.MultiMatchAtom(c.Not.Value, tempIMatchResult, ctxt);
					else if ((!c.Not.HasValue && !this.NotPropMatcher.Specified))
						NotMultiMatchRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
					else yield break;
					// When Not is absent on both sides, this loop runs once with the incoming
					// result unchanged.
					foreach (var NotProp in NotMultiMatchRetVal)
					{
						tempIMatchResult = NotProp;
						foreach (var OverridingOrFinalOrInstantiableProp in OverridingOrFinalOrInstantiablePropMatcher.MultiMatchAtom(c.OverridingOrFinalOrInstantiable, tempIMatchResult, ctxt))
						{
							tempIMatchResult = OverridingOrFinalOrInstantiableProp;
							yield return tempIMatchResult;
						}
					}
				}
			}

			/// <summary>
			/// With matchers writing N and O, the output is (OraCreateTypeInheritanceClause _:
			/// ((@`_.Not` :N)&amp;(@`_.OverridingOrFinalOrInstantiable` :O))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraCreateTypeInheritanceClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				this.NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OverridingOrFinalOrInstantiable` :");
				this.OverridingOrFinalOrInstantiablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraMapOrderFunctionSpec nodes. It checks three required properties (two atoms
		/// and the Definition compound) followed by two optional ones (the IsAs atom and the Body
		/// compound).
		/// </summary>
		public class OraMapOrderFunctionSpecMatcher :
			BaseTypeMatcher
		{
			private IMatcher MapOrOrderPropMatcher;
			private IMatcher MemberOrStaticPropMatcher;
			private IMatcher DefinitionPropMatcher;
			private OptionMatcher IsAsPropMatcher;
			private OptionMatcher BodyPropMatcher;
			public OraMapOrderFunctionSpecMatcher(IMatcher MapOrOrderPropMatcher, IMatcher MemberOrStaticPropMatcher, IMatcher DefinitionPropMatcher, OptionMatcher IsAsPropMatcher, OptionMatcher BodyPropMatcher)
			{
				this.MapOrOrderPropMatcher = MapOrOrderPropMatcher;
				this.MemberOrStaticPropMatcher = MemberOrStaticPropMatcher;
				this.DefinitionPropMatcher = DefinitionPropMatcher;
				this.IsAsPropMatcher = IsAsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			/// <summary>
			/// Checks properties in the order MapOrOrder, MemberOrStatic, Definition, IsAs, Body,
			/// and stops at the first failure. A node of another type gets MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraMapOrderFunctionSpec)
				{
					OraMapOrderFunctionSpec c = (OraMapOrderFunctionSpec)(compound);

					IMatchResult retVal = new MatchResult(true);

					IMatchResult MapOrOrderRslt = this.MapOrOrderPropMatcher.MatchAtom(c.MapOrOrder);
					if (!MapOrOrderRslt.Success)
						return MapOrOrderRslt;
					retVal = retVal.Combine(MapOrOrderRslt);

					IMatchResult MemberOrStaticRslt = this.MemberOrStaticPropMatcher.MatchAtom(c.MemberOrStatic);
					if (!MemberOrStaticRslt.Success)
						return MemberOrStaticRslt;
					retVal = retVal.Combine(MemberOrStaticRslt);

					// Definition is a compound, so it goes through MatchCompound rather than
					// MatchAtom.
					IMatchResult DefinitionRslt = this.DefinitionPropMatcher.MatchCompound(c.Definition);
					if (!DefinitionRslt.Success)
						return DefinitionRslt;
					retVal = retVal.Combine(DefinitionRslt);

					IMatchResult IsAsRslt;
					if (c.IsAs.HasValue && this.IsAsPropMatcher.Specified)
						IsAsRslt = this.IsAsPropMatcher.Matcher.MatchAtom(c.IsAs.Value);
					else if ((!c.IsAs.HasValue && !this.IsAsPropMatcher.Specified))
						IsAsRslt = new MatchResult(true);
					else IsAsRslt = (MatchResult.Fail);
					if (!IsAsRslt.Success)
						return IsAsRslt;
					retVal = retVal.Combine(IsAsRslt);

					IMatchResult BodyRslt;
					// Body is an optional compound. It follows the same three-way presence rule as
					// IsAs, but uses MatchCompound.
					if (c.Body.HasValue && this.BodyPropMatcher.Specified)
						BodyRslt = this.BodyPropMatcher.Matcher.MatchCompound(c.Body.Value);
					else if ((!c.Body.HasValue && !this.BodyPropMatcher.Specified))
						BodyRslt = new MatchResult(true);
					else BodyRslt = (MatchResult.Fail);
					if (!BodyRslt.Success)
						return BodyRslt;
					retVal = retVal.Combine(BodyRslt);
					return retVal;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Nests one loop per property, each fed by the result of the loop around it. For
			/// example, if MapOrOrder gives 1 result, MemberOrStatic gives 2, and Definition gives
			/// 3 for each of those, then with both optionals passing through the method yields 6
			/// results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var tempIMatchResult = currBs;
				if (compound is OraMapOrderFunctionSpec)
				{
					OraMapOrderFunctionSpec c = (OraMapOrderFunctionSpec)(compound);

					foreach (var MapOrOrderProp in this.MapOrOrderPropMatcher.MultiMatchAtom(c.MapOrOrder, tempIMatchResult, ctxt))
					{
						tempIMatchResult = MapOrOrderProp;
						foreach (var MemberOrStaticProp in this.MemberOrStaticPropMatcher.MultiMatchAtom(c.MemberOrStatic, tempIMatchResult, ctxt))
						{
							tempIMatchResult = MemberOrStaticProp;
							foreach (var DefinitionProp in this.DefinitionPropMatcher.MultiMatchCompound(c.Definition, tempIMatchResult, ctxt))
							{
								tempIMatchResult = DefinitionProp;
								IEnumerable<IMatchResult> IsAsPropResult;
								// A presence mismatch on IsAs or Body ends the entire enumeration,
								// including alternatives not yet tried, because the mismatch does
								// not depend on them.
								if (c.IsAs.HasValue && this.IsAsPropMatcher.Specified)
									IsAsPropResult = this.IsAsPropMatcher.Matcher.MultiMatchAtom(c.IsAs.Value, tempIMatchResult, ctxt);
								else if ((!c.IsAs.HasValue && !this.IsAsPropMatcher.Specified))
									IsAsPropResult = MatchResult.SingleElementSequence(tempIMatchResult);
								else yield break;
								foreach (var IsAsProp in IsAsPropResult)
								{
									tempIMatchResult = IsAsProp;
									IEnumerable<IMatchResult> BodyPropRetVal;
									if (c.Body.HasValue && this.BodyPropMatcher.Specified)
										BodyPropRetVal = this.BodyPropMatcher.Matcher.MultiMatchCompound(c.Body.Value, tempIMatchResult, ctxt);
									else if ((!c.Body.HasValue && !this.BodyPropMatcher.Specified))
										BodyPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
									else yield break;
									foreach (var BodyProp in BodyPropRetVal)
									{
										tempIMatchResult = BodyProp;
										yield return tempIMatchResult;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// With matchers writing A to E, the output is (OraMapOrderFunctionSpec _:
			/// ((@`_.MapOrOrder` :A)&amp;(@`_.MemberOrStatic` :B)&amp;(@`_.Definition`
			/// :C)&amp;(@`_.IsAs` :D)&amp;(@`_.Body` :E))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraMapOrderFunctionSpec _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MapOrOrder` :");
				this.MapOrOrderPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MemberOrStatic` :");
				this.MemberOrStaticPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Definition` :");
				this.DefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsAs` :");
				this.IsAsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				this.BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}


		public partial class OraSubProgramSpecMatcher :
			BaseTypeMatcher
		{
			/// <summary>
			/// Same layout as OraMapOrderFunctionSpecMatcher but without MapOrOrder. MemberOrStatic
			/// and Definition are required, while IsAs and Body are optional and follow the
			/// presence rule.
			/// </summary>
			private IMatcher MemberOrStaticPropMatcher;
			private IMatcher DefinitionPropMatcher;
			private OptionMatcher IsAsPropMatcher;
			private OptionMatcher BodyPropMatcher;
			public OraSubProgramSpecMatcher(IMatcher MemberOrStaticPropMatcher, IMatcher DefinitionPropMatcher, OptionMatcher IsAsPropMatcher, OptionMatcher BodyPropMatcher)
			{
				this.MemberOrStaticPropMatcher = MemberOrStaticPropMatcher;
				this.DefinitionPropMatcher = DefinitionPropMatcher;
				this.IsAsPropMatcher = IsAsPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}
			/// <summary>
			/// Returns the first failing property's result, the combined results when all pass, or
			/// MatchResult.Fail for a node of another type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is OraSubProgramSpec)
				{
					OraSubProgramSpec c = (OraSubProgramSpec)(compound);

					IMatchResult retVal = new MatchResult(true);

					// MemberOrStatic is required, so a failure here returns before Definition is
					// examined.
					IMatchResult MemberOrStaticRslt = this.MemberOrStaticPropMatcher.MatchAtom(c.MemberOrStatic);
					if (!MemberOrStaticRslt.Success)
						return MemberOrStaticRslt;
					retVal = retVal.Combine(MemberOrStaticRslt);

					IMatchResult DefinitionRslt = this.DefinitionPropMatcher.MatchCompound(c.Definition);
					if (!DefinitionRslt.Success)
						return DefinitionRslt;
					retVal = retVal.Combine(DefinitionRslt);

					IMatchResult IsAsRslt;
					if (c.IsAs.HasValue && this.IsAsPropMatcher.Specified)
						IsAsRslt = this.IsAsPropMatcher.Matcher.MatchAtom(c.IsAs.Value);
					else if ((!c.IsAs.HasValue && !this.IsAsPropMatcher.Specified))
						IsAsRslt = new MatchResult(true);
					else IsAsRslt = (MatchResult.Fail);
					if (!IsAsRslt.Success)
						return IsAsRslt;
					retVal = retVal.Combine(IsAsRslt);

					IMatchResult BodyRslt;
					if (c.Body.HasValue && this.BodyPropMatcher.Specified)
						BodyRslt = this.BodyPropMatcher.Matcher.MatchCompound(c.Body.Value);
					else if ((!c.Body.HasValue && !this.BodyPropMatcher.Specified))
						BodyRslt = new MatchResult(true);
					else BodyRslt = (MatchResult.Fail);
					if (!BodyRslt.Success)
						return BodyRslt;
					retVal = retVal.Combine(BodyRslt);
					return retVal;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Lazily yields each combination of MemberOrStatic, Definition, IsAs and Body results.
			/// A compound of another type, or a presence mismatch on an optional property, yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var tempIMatchResult = currBs;
				if (compound is OraSubProgramSpec)
				{
					OraSubProgramSpec c = (OraSubProgramSpec)(compound);

					foreach (var MemberOrStaticProp in this.MemberOrStaticPropMatcher.MultiMatchAtom(c.MemberOrStatic, tempIMatchResult, ctxt))
					{
						tempIMatchResult = MemberOrStaticProp;
						foreach (var DefinitionProp in this.DefinitionPropMatcher.MultiMatchCompound(c.Definition, tempIMatchResult, ctxt))
						{
							tempIMatchResult = DefinitionProp;
							IEnumerable<IMatchResult> IsAsPropResult;
							if (c.IsAs.HasValue && this.IsAsPropMatcher.Specified)
								IsAsPropResult = this.IsAsPropMatcher.Matcher.MultiMatchAtom(c.IsAs.Value, tempIMatchResult, ctxt);
							else if ((!c.IsAs.HasValue && !this.IsAsPropMatcher.Specified))
								IsAsPropResult = MatchResult.SingleElementSequence(tempIMatchResult);
							else yield break;
							foreach (var IsAsProp in IsAsPropResult)
							{
								tempIMatchResult = IsAsProp;
								IEnumerable<IMatchResult> BodyPropRetVal;
								if (c.Body.HasValue && this.BodyPropMatcher.Specified)
									BodyPropRetVal = this.BodyPropMatcher.Matcher.MultiMatchCompound(c.Body.Value, tempIMatchResult, ctxt);
								else if ((!c.Body.HasValue && !this.BodyPropMatcher.Specified))
									BodyPropRetVal = MatchResult.SingleElementSequence(tempIMatchResult);
								else yield break;
								foreach (var BodyProp in BodyPropRetVal)
								{
									tempIMatchResult = BodyProp;
									// Each yielded result already includes every earlier
									// property's result, because each step was seeded with the one
									// before it.
									yield return tempIMatchResult;
								}
							}
						}
					}
				}
			}

		}

	}
}
