/*
 * Matches Scala type-related AST nodes (self types, simple types and type parameters) against
 * pattern matchers, and renders those matchers back into pattern text. Each nested matcher class
 * first tests that a node is one concrete node class, then checks that node's properties with
 * child matchers given to its constructor, always in the same property order. Match gives a single
 * result: it folds each property's result in with Combine and stops at the first failure.
 * MultiMatchCompound passes a binding result through nested loops over the child alternatives and
 * yields every combination. GenerateMatchinePattern writes a parenthesised pattern that names the
 * node class and each property, joined with &, and recurses into the child matchers.
 */
namespace Snowflake.SnowConvert.Scala.AST.AMG {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using System.Text.RegularExpressions;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		public partial class SclSelfTypeThisMatcher : BaseTypeMatcher {

			/// <summary>
			/// Returns MatchResult.Fail when the node is another class. Otherwise it starts from a
			/// successful result and combines in the Type property's result, or returns the child's
			/// own failure unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSelfTypeThis) {
					IMatchResult subMatchRes;
					SclSelfTypeThis actual = (SclSelfTypeThis)compound;
					matchRes = new MatchResult(true);
					// Type is a compound property, so MatchCompound is used. The child result is
					// folded in with Combine only when it succeeds.
					subMatchRes = this.TypePropMatcher.MatchCompound(actual.Type);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Yields nothing when the node is another class, so the caller sees no alternatives.
			/// Otherwise it hands the incoming bindings to the Type matcher and yields each
			/// alternative that matcher produces.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSelfTypeThis) {
					SclSelfTypeThis actual = (SclSelfTypeThis)compound;
					// Enumeration is lazy, so a child alternative is produced only when the caller
					// pulls the next result.
					foreach (IMatchResult typeRes in this.TypePropMatcher.MultiMatchCompound(actual.Type, subCurrBs, ctxt)) {
						subCurrBs = typeRes;
						yield return subCurrBs;
					}
				}
			}

			/// <summary>
			/// For child pattern T this writes (SclSimpleTypeThis _: ((@`_.Type` :T))). Each
			/// opening parenthesis has a matching close later in the method, so the text stays
			/// balanced when it is nested in a parent's pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSelfTypeThis {{{
				builder.Append("SclSelfTypeThis _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Type` :");
				this.TypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSelfTypeThis
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypeId node by its SympleType compound property and then its Id atom
		/// property. Both child matchers are required and are set only in the constructor.
		/// </summary>
		public class SclSimpleTypeIdMatcher : BaseTypeMatcher {

			/// <summary>
			/// Child matcher for the SympleType property. It is assigned once, by the constructor.
			/// </summary>
			private IMatcher SympleTypePropMatcher;

			private IMatcher IdPropMatcher;

			public SclSimpleTypeIdMatcher(IMatcher SympleTypePropMatcher, IMatcher IdPropMatcher) {
				this.SympleTypePropMatcher = SympleTypePropMatcher;
				this.IdPropMatcher = IdPropMatcher;
			}

			/// <summary>
			/// Properties are checked in the order SympleType, then Id. If SympleType fails, the Id
			/// matcher is never called and the SympleType failure is returned as it is.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypeId) {
					IMatchResult subMatchRes;
					SclSimpleTypeId actual = (SclSimpleTypeId)compound;
					matchRes = new MatchResult(true);
					subMatchRes = this.SympleTypePropMatcher.MatchCompound(actual.SympleType);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					// Id is matched with MatchAtom rather than MatchCompound, which is the atom
					// form of the child matcher's check.
					subMatchRes = this.IdPropMatcher.MatchAtom(actual.Id);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Produces the cross product of alternatives: for each SympleType result, the Id
			/// matcher runs from that result's bindings. For example, 2 SympleType alternatives
			/// that each allow 3 Id alternatives yield 6 results, and all Id results for the first
			/// SympleType alternative come first.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypeId) {
					SclSimpleTypeId actual = (SclSimpleTypeId)compound;
					foreach (IMatchResult typeRes in this.SympleTypePropMatcher.MultiMatchCompound(actual.SympleType, subCurrBs, ctxt)) {
						subCurrBs = typeRes;
						// subCurrBs was just set to the outer alternative, so each Id enumeration
						// starts from that alternative's bindings and not from an earlier inner
						// result.
						foreach (IMatchResult pRes in this.IdPropMatcher.MultiMatchAtom(actual.Id, subCurrBs, ctxt)) {
							subCurrBs = pRes;
							yield return subCurrBs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypeId {{{
				builder.Append("SclSimpleTypeId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SympleType` :");
				this.SympleTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				this.IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypeId
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypePathType node through its single Path compound property.
		/// </summary>
		public class SclSimpleTypePathTypeMatcher : BaseTypeMatcher {

			private IMatcher PathPropMatcher;

			public SclSimpleTypePathTypeMatcher(IMatcher PathPropMatcher) {
				this.PathPropMatcher = PathPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node class. Otherwise it returns the Path
			/// result combined onto a fresh successful result, or the Path failure itself.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypePathType) {
					IMatchResult subMatchRes;
					SclSimpleTypePathType actual = (SclSimpleTypePathType)compound;
					matchRes = new MatchResult(true);
					subMatchRes = this.PathPropMatcher.MatchCompound(actual.Path);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Yields one result per Path alternative, each built from the incoming bindings. A
			/// node of another class yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypePathType) {
					SclSimpleTypePathType actual = (SclSimpleTypePathType)compound;
					foreach (IMatchResult pRes in this.PathPropMatcher.MultiMatchCompound(actual.Path, subCurrBs, ctxt)) {
						subCurrBs = pRes;
						yield return subCurrBs;
					}
				}
			}

			/// <summary>
			/// For child pattern P this writes (SclSimpleTypePathType _: ((@`_.Path` :P))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypePathType {{{
				builder.Append("SclSimpleTypePathType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Path` :");
				this.PathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypePathType
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypeStableId node through its single StableId compound property,
		/// using the same single-property scheme as the path-type matcher.
		/// </summary>
		public class SclSimpleTypeStableIdMatcher : BaseTypeMatcher {

			private IMatcher StableIdPropMatcher;

			public SclSimpleTypeStableIdMatcher(IMatcher StableIdPropMatcher) {
				this.StableIdPropMatcher = StableIdPropMatcher;
			}

			/// <summary>
			/// Fails with MatchResult.Fail on another node class. A StableId failure is returned
			/// directly instead of being combined.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypeStableId) {
					IMatchResult subMatchRes;
					SclSimpleTypeStableId actual = (SclSimpleTypeStableId)compound;
					matchRes = new MatchResult(true);
					subMatchRes = this.StableIdPropMatcher.MatchCompound(actual.StableId);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Each StableId alternative is yielded as soon as the child produces it, starting from
			/// currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypeStableId) {
					SclSimpleTypeStableId actual = (SclSimpleTypeStableId)compound;
					foreach (IMatchResult pRes in this.StableIdPropMatcher.MultiMatchCompound(actual.StableId, subCurrBs, ctxt)) {
						subCurrBs = pRes;
						yield return subCurrBs;
					}
				}
			}

			/// <summary>
			/// For child pattern S this writes (SclSimpleTypeStableId _: ((@`_.StableId` :S))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypeStableId {{{
				builder.Append("SclSimpleTypeStableId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.StableId` :");
				this.StableIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypeStableId
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypeTypeArgs node by SympleType and then TypeArgs, both of which are
		/// compound properties.
		/// </summary>
		public class SclSimpleTypeTypeArgsMatcher : BaseTypeMatcher {

			private IMatcher SympleTypePropMatcher;

			private IMatcher TypeArgsPropMatcher;

			public SclSimpleTypeTypeArgsMatcher(IMatcher SympleTypePropMatcher, IMatcher TypeArgsPropMatcher) {
				this.SympleTypePropMatcher = SympleTypePropMatcher;
				this.TypeArgsPropMatcher = TypeArgsPropMatcher;
			}

			/// <summary>
			/// Stops at the first failing property in the order SympleType, TypeArgs, so TypeArgs
			/// is never evaluated when SympleType has already failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypeTypeArgs) {
					IMatchResult subMatchRes;
					SclSimpleTypeTypeArgs actual = (SclSimpleTypeTypeArgs)compound;
					matchRes = new MatchResult(true);
					subMatchRes = this.SympleTypePropMatcher.MatchCompound(actual.SympleType);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					subMatchRes = this.TypeArgsPropMatcher.MatchCompound(actual.TypeArgs);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// TypeArgs alternatives are nested inside SympleType alternatives. The bindings from
			/// each SympleType alternative are passed through subCurrBs into the TypeArgs matcher.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypeTypeArgs) {
					SclSimpleTypeTypeArgs actual = (SclSimpleTypeTypeArgs)compound;
					foreach (IMatchResult typeRes in this.SympleTypePropMatcher.MultiMatchCompound(actual.SympleType, subCurrBs, ctxt)) {
						subCurrBs = typeRes;
						foreach (IMatchResult pRes in this.TypeArgsPropMatcher.MultiMatchCompound(actual.TypeArgs, subCurrBs, ctxt)) {
							subCurrBs = pRes;
							yield return subCurrBs;
						}
					}
				}
			}

			/// <summary>
			/// For child patterns S and A this writes (SclSimpleTypeTypeArgs _: ((@`_.SympleType`
			/// :S)&amp;(@`_.TypeArgs` :A))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypeTypeArgs {{{
				builder.Append("SclSimpleTypeTypeArgs _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SympleType` :");
				this.SympleTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeArgs` :");
				this.TypeArgsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypeTypeArgs
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypeTypeBound node whose LowerType and UpperType are optional. Each
		/// bound gets an OptionMatcher, whose Specified flag says whether a child matcher is given
		/// for it.
		/// </summary>
		public class SclSimpleTypeTypeBoundMatcher : BaseTypeMatcher {

			/// <summary>
			/// Wrapper for the lower-bound matcher. When Specified is false, it accepts only nodes
			/// that have no LowerType.
			/// </summary>
			private OptionMatcher LowerTypePropMatcher;

			private OptionMatcher UpperTypePropMatcher;

			public SclSimpleTypeTypeBoundMatcher(OptionMatcher LowerTypePropMatcher, OptionMatcher UpperTypePropMatcher) {
				this.LowerTypePropMatcher = LowerTypePropMatcher;
				this.UpperTypePropMatcher = UpperTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypeTypeBound) {
					IMatchResult subMatchRes;
					SclSimpleTypeTypeBound actual = (SclSimpleTypeTypeBound)compound;
					matchRes = new MatchResult(true);
					// Presence rule: a present value with a specified matcher is matched. An
					// absent value with no specified matcher succeeds with a fresh result. A
					// present value with no matcher, or an absent value with a matcher, fails. For
					// example, a node with only an upper bound fails against a matcher that
					// specifies a lower bound.
					if (actual.LowerType.HasValue && this.LowerTypePropMatcher.Specified) {
						subMatchRes = this.LowerTypePropMatcher.Matcher.MatchCompound(actual.LowerType.Value);
					} else if (!actual.LowerType.HasValue && !this.LowerTypePropMatcher.Specified) {
						subMatchRes = new MatchResult(true);
					} else {
						subMatchRes = MatchResult.Fail;
					}
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					// UpperType follows the same presence rule, and it is checked only after
					// LowerType has succeeded.
					if (actual.UpperType.HasValue && this.UpperTypePropMatcher.Specified) {
						subMatchRes = this.UpperTypePropMatcher.Matcher.MatchCompound(actual.UpperType.Value);
					} else if (!actual.UpperType.HasValue && !this.UpperTypePropMatcher.Specified) {
						subMatchRes = new MatchResult(true);
					} else {
						subMatchRes = MatchResult.Fail;
					}
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Applies the same presence rule as Match, but to sequences. A mismatch ends
			/// enumeration before anything is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypeTypeBound) {
					SclSimpleTypeTypeBound actual = (SclSimpleTypeTypeBound)compound;
					IEnumerable<IMatchResult> iterableLowerType;
					if (actual.LowerType.HasValue && this.LowerTypePropMatcher.Specified) {
						iterableLowerType = this.LowerTypePropMatcher.Matcher.MultiMatchCompound(actual.LowerType.Value, subCurrBs, ctxt);
					} else if (!actual.LowerType.HasValue && !this.LowerTypePropMatcher.Specified) {
						// An absent bound paired with an unspecified matcher becomes a one-element
						// sequence holding the current bindings. The loop then runs once and
						// passes those bindings on unchanged.
						iterableLowerType = MatchResult.SingleElementSequence(subCurrBs);
					} else {
						// A presence mismatch on LowerType ends the sequence immediately.
						yield break;
					}
					foreach (IMatchResult typeRes in iterableLowerType) {
						subCurrBs = typeRes;
						IEnumerable<IMatchResult> iterableUpperType;
						if (actual.UpperType.HasValue && this.UpperTypePropMatcher.Specified) {
							iterableUpperType = this.UpperTypePropMatcher.Matcher.MultiMatchCompound(actual.UpperType.Value, subCurrBs, ctxt);
						} else if (!actual.UpperType.HasValue && !this.UpperTypePropMatcher.Specified) {
							iterableUpperType = MatchResult.SingleElementSequence(subCurrBs);
						} else {
							// The UpperType check does not depend on the lower alternative, so on
							// a mismatch this leaves the loop on its first pass. The method then
							// ends with nothing yielded.
							break;
						}
						foreach (IMatchResult upperTypeRes in iterableUpperType) {
							subCurrBs = upperTypeRes;
							yield return subCurrBs;
						}
					}
				}
			}

			/// <summary>
			/// Each OptionMatcher writes its own text for its bound, giving (SclSimpleTypeTypeBound
			/// _: ((@`_.LowerType` :L)&amp;(@`_.UpperType` :U))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypeTypeBound {{{
				builder.Append("SclSimpleTypeTypeBound _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LowerType` :");
				this.LowerTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UpperType` :");
				this.UpperTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypeTypeBound
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclSimpleTypeTypes node through its Types compound property alone.
		/// </summary>
		public class SclSimpleTypeTypesMatcher : BaseTypeMatcher {

			private IMatcher TypesPropMatcher;

			public SclSimpleTypeTypesMatcher(IMatcher TypesPropMatcher) {
				this.TypesPropMatcher = TypesPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail on another node class. Otherwise it returns the combined
			/// Types result, or the Types failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclSimpleTypeTypes) {
					IMatchResult subMatchRes;
					SclSimpleTypeTypes actual = (SclSimpleTypeTypes)compound;
					matchRes = new MatchResult(true);
					subMatchRes = this.TypesPropMatcher.MatchCompound(actual.Types);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Yields one result per Types alternative, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclSimpleTypeTypes) {
					SclSimpleTypeTypes actual = (SclSimpleTypeTypes)compound;
					foreach (IMatchResult pRes in this.TypesPropMatcher.MultiMatchCompound(actual.Types, subCurrBs, ctxt)) {
						subCurrBs = pRes;
						yield return subCurrBs;
					}
				}
			}

			/// <summary>
			/// For child pattern T this writes (SclSimpleTypeTypes _: ((@`_.Types` :T))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclSimpleTypeTypes {{{
				builder.Append("SclSimpleTypeTypes _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Types` :");
				this.TypesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclSimpleTypeTypes
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SclTypeParamId node over six properties: the Id atom, three optional
		/// compounds (TypeParamClause, LowerType, UpperType) and two lists (ViewTypes, ColonTypes).
		/// The two lists are handled by sequence matchers.
		/// </summary>
		public class SclTypeParamIdMatcher : BaseTypeMatcher {

			private IMatcher IdPropMatcher;

			private OptionMatcher TypeParamClausePropMatcher;

			private OptionMatcher LowerTypePropMatcher;

			private OptionMatcher UpperTypePropMatcher;

			/// <summary>
			/// Sequence matchers are typed by element class. They receive the whole property list
			/// together with a leading 0 argument.
			/// </summary>
			private ISeqMatcher<SclViewType> ViewTypesPropMatcher;

			private ISeqMatcher<SclColonType> ColonTypesPropMatcher;

			public SclTypeParamIdMatcher(IMatcher IdPropMatcher, OptionMatcher TypeParamClausePropMatcher, OptionMatcher LowerTypePropMatcher, OptionMatcher UpperTypePropMatcher, ISeqMatcher<SclViewType> ViewTypesPropMatcher, ISeqMatcher<SclColonType> ColonTypesPropMatcher) {
				this.IdPropMatcher = IdPropMatcher;
				this.TypeParamClausePropMatcher = TypeParamClausePropMatcher;
				this.LowerTypePropMatcher = LowerTypePropMatcher;
				this.UpperTypePropMatcher = UpperTypePropMatcher;
				this.ViewTypesPropMatcher = ViewTypesPropMatcher;
				this.ColonTypesPropMatcher = ColonTypesPropMatcher;
			}

			/// <summary>
			/// Checks the properties in the order Id, TypeParamClause, LowerType, UpperType,
			/// ViewTypes, ColonTypes and returns the first failure. The three optional properties
			/// use the same presence rule as the type-bound matcher, so a presence mismatch returns
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult matchRes;
				if (compound is SclTypeParamId) {
					IMatchResult subMatchRes;
					SclTypeParamId actual = (SclTypeParamId)compound;
					matchRes = new MatchResult(true);
					// Id is an atom property, so it is matched with MatchAtom, as in the
					// simple-type-id matcher.
					subMatchRes = this.IdPropMatcher.MatchAtom(actual.Id);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					if (actual.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified) {
						subMatchRes = this.TypeParamClausePropMatcher.Matcher.MatchCompound(actual.TypeParamClause.Value);
					} else if (!actual.TypeParamClause.HasValue && !this.TypeParamClausePropMatcher.Specified) {
						subMatchRes = new MatchResult(true);
					} else {
						subMatchRes = MatchResult.Fail;
					}
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					if (actual.LowerType.HasValue && this.LowerTypePropMatcher.Specified) {
						subMatchRes = this.LowerTypePropMatcher.Matcher.MatchCompound(actual.LowerType.Value);
					} else if (!actual.LowerType.HasValue && !this.LowerTypePropMatcher.Specified) {
						subMatchRes = new MatchResult(true);
					} else {
						subMatchRes = MatchResult.Fail;
					}
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					if (actual.UpperType.HasValue && this.UpperTypePropMatcher.Specified) {
						subMatchRes = this.UpperTypePropMatcher.Matcher.MatchCompound(actual.UpperType.Value);
					} else if (!actual.UpperType.HasValue && !this.UpperTypePropMatcher.Specified) {
						subMatchRes = new MatchResult(true);
					} else {
						subMatchRes = MatchResult.Fail;
					}
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					// ViewTypes and ColonTypes have no presence check. Their full lists go
					// straight to the sequence matchers, and each result is combined like any
					// other property result.
					subMatchRes = this.ViewTypesPropMatcher.Match(0, actual.ViewTypes);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
					subMatchRes = this.ColonTypesPropMatcher.Match(0, actual.ColonTypes);
					if (!subMatchRes.Success) {
						return subMatchRes;
					}
					matchRes = matchRes.Combine(subMatchRes);
				} else {
					matchRes = MatchResult.Fail;
				}
				return matchRes;
			}

			/// <summary>
			/// Uses six nested loops, one per property, in the same order as Match. Each level
			/// starts its child enumeration from the bindings of the enclosing alternative, and
			/// only the innermost ColonTypes loop yields. With exactly one alternative at every
			/// level, the method yields exactly one result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult subCurrBs = currBs;
				if (compound is SclTypeParamId) {
					SclTypeParamId actual = (SclTypeParamId)compound;
					foreach (IMatchResult pRes in this.IdPropMatcher.MultiMatchAtom(actual.Id, subCurrBs, ctxt)) {
						subCurrBs = pRes;
						IEnumerable<IMatchResult> iterableTypeParamClause;
						if (actual.TypeParamClause.HasValue && this.TypeParamClausePropMatcher.Specified) {
							iterableTypeParamClause = this.TypeParamClausePropMatcher.Matcher.MultiMatchCompound(actual.TypeParamClause.Value, subCurrBs, ctxt);
						} else if (!actual.TypeParamClause.HasValue && !this.TypeParamClausePropMatcher.Specified) {
							iterableTypeParamClause = MatchResult.SingleElementSequence(subCurrBs);
						} else {
							// A TypeParamClause mismatch happens on the first Id alternative,
							// before anything is yielded. Leaving the Id loop then ends the
							// sequence, the same effect as the yield break used for LowerType and
							// UpperType.
							break;
						}
						foreach (IMatchResult typeRes in iterableTypeParamClause) {
							subCurrBs = typeRes;
							IEnumerable<IMatchResult> iterableLowerType;
							if (actual.LowerType.HasValue && this.LowerTypePropMatcher.Specified) {
								iterableLowerType = this.LowerTypePropMatcher.Matcher.MultiMatchCompound(actual.LowerType.Value, subCurrBs, ctxt);
							} else if (!actual.LowerType.HasValue && !this.LowerTypePropMatcher.Specified) {
								iterableLowerType = MatchResult.SingleElementSequence(subCurrBs);
							} else {
								yield break;
							}
							foreach (IMatchResult lowerTypeRes in iterableLowerType) {
								subCurrBs = lowerTypeRes;
								IEnumerable<IMatchResult> iterableUpperType;
								if (actual.UpperType.HasValue && this.UpperTypePropMatcher.Specified) {
									iterableUpperType = this.UpperTypePropMatcher.Matcher.MultiMatchCompound(actual.UpperType.Value, subCurrBs, ctxt);
								} else if (!actual.UpperType.HasValue && !this.UpperTypePropMatcher.Specified) {
									iterableUpperType = MatchResult.SingleElementSequence(subCurrBs);
								} else {
									yield break;
								}
								foreach (IMatchResult upperTypeRes in iterableUpperType) {
									subCurrBs = upperTypeRes;
									// Each ViewTypes alternative feeds its bindings into the
									// ColonTypes sequence matcher. The result count is the product
									// of the alternatives at every level.
									foreach (IMatchResult viewTypesRes in this.ViewTypesPropMatcher.MultiMatch(0, actual.ViewTypes, subCurrBs, ctxt)) {
										subCurrBs = viewTypesRes;
										foreach (IMatchResult colonTypesRes in this.ColonTypesPropMatcher.MultiMatch(0, actual.ColonTypes, subCurrBs, ctxt)) {
											subCurrBs = colonTypesRes;
											yield return subCurrBs;
										}
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes six &amp;-joined property groups in the same order as Match, for example
			/// (SclTypeParamId _: ((@`_.Id` :I)&amp;(@`_.TypeParamClause`
			/// :C)&amp;…&amp;(@`_.ColonTypes` :K))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				// Add Type Matcher: SclTypeParamId {{{
				builder.Append("SclTypeParamId _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				this.IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypeParamClause` :");
				this.TypeParamClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LowerType` :");
				this.LowerTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UpperType` :");
				this.UpperTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ViewTypes` :");
				this.ViewTypesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColonTypes` :");
				this.ColonTypesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
 				// }}}
 				builder.Append(")"); // Close for SclTypeParamId
				builder.Append(")");
			}
		}

		public partial class SclTypeParamUnderscoreMatcher : BaseTypeMatcher {

			/// <summary>
			/// Has the same fields as SclTypeParamIdMatcher except that there is no Id matcher. The
			/// three OptionMatcher fields carry a Specified flag, and the two sequence matchers are
			/// typed by element class.
			/// </summary>
			private OptionMatcher TypeParamClausePropMatcher;

			private OptionMatcher LowerTypePropMatcher;

			private OptionMatcher UpperTypePropMatcher;

			private ISeqMatcher<SclViewType> ViewTypesPropMatcher;

			private ISeqMatcher<SclColonType> ColonTypesPropMatcher;
		}
	}
}
