/*
 * Nested matcher classes that test one kind of SQL syntax node each against per-property
 * sub-matchers, and that print the pattern they stand for. Each matcher offers three operations.
 * Match gives one combined yes/no result and stops at the first failing property.
 * MultiMatchCompound lazily lists every binding state that can satisfy all properties, passing the
 * state left by one property into the next. GenerateMatchinePattern writes the node type and its
 * property patterns, joined with "&". Optional properties follow one presence rule: value present
 * and matcher specified means delegate, both absent means pass unchanged, and any mismatch means
 * fail.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class VtAddTableElementMatcher : BaseTypeMatcher {
			/// <summary>
			/// Checks the properties in a fixed order: Column, IfNotExists, Lpar, Elements, Rpar.
			/// Each result is folded into rslt, which starts as a plain success. The first failing
			/// property ends the method, so later properties are never examined after a failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtAddTableElement typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					// Presence rule for an optional property. If the node has a Column and
					// ColumnPropMatcher is specified, the atom is matched. If the node has no
					// Column and no pattern was specified, the result is a bare success. If only
					// one side is present, for example a Column on the node but no pattern for it,
					// the result is MatchResult.Fail.
					IMatchResult localRslt = (typedCompound.Column.HasValue && ColumnPropMatcher.Specified) ? ColumnPropMatcher.Matcher.MatchAtom(typedCompound.Column.Value) : ((!typedCompound.Column.HasValue && !ColumnPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
					// Returns the failing result itself rather than MatchResult.Fail, so whatever
					// the sub-matcher put into its failure reaches the caller.
					if (!localRslt.Success) return localRslt;
					// Combine merges this property's result into the running result, so the value
					// returned at the end carries what every property contributed.
					rslt = rslt.Combine(localRslt);
					localRslt = (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) ? IfNotExistsPropMatcher.Matcher.MatchCompound(typedCompound.IfNotExists.Value) : ((!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					localRslt = (typedCompound.Lpar.HasValue && LparPropMatcher.Specified) ? LparPropMatcher.Matcher.MatchAtom(typedCompound.Lpar.Value) : ((!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					// Elements is not optional here. It is matched as a sequence starting at
					// position 0, and an empty list is passed to the sequence matcher like any
					// other.
					localRslt = ElementsPropMatcher.Match(0, typedCompound.Elements);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					localRslt = (typedCompound.Rpar.HasValue && RparPropMatcher.Specified) ? RparPropMatcher.Matcher.MatchAtom(typedCompound.Rpar.Value) : ((!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				// Any compound of another node type fails outright, so this matcher can also serve
				// as a type test.
				return MatchResult.Fail;
			}
			/// <summary>
			/// Backtracking generator. Each nested loop takes one candidate state from the previous
			/// property and uses it as the starting state for the next property. Each state yielded
			/// at the innermost level is one consistent way to match all five properties. Results
			/// are produced on demand, so a caller that stops enumerating stops the remaining
			/// search.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtAddTableElement typedCompound) {
					IEnumerable<IMatchResult> subRslt;
					// A presence mismatch ends the whole enumeration with no results. When the
					// property and its pattern are both absent, the incoming state is passed on as
					// a one-element sequence, so the loops below still run once.
					if (typedCompound.Column.HasValue && ColumnPropMatcher.Specified) subRslt = ColumnPropMatcher.Matcher.MultiMatchAtom(typedCompound.Column.Value, currBsx, ctxt); else if (!typedCompound.Column.HasValue && !ColumnPropMatcher.Specified) subRslt = MatchResult.SingleElementSequence(currBsx); else yield break;
					foreach (IMatchResult chsnBs0 in subRslt) {
						currBsx = chsnBs0;
						// Reassigning subRslt here does not disturb the enclosing foreach, because
						// that loop already holds its own enumerator over the earlier sequence.
						// The yield break can end everything at once because the presence test
						// depends only on the node and the matcher, not on the candidate state, so
						// it would fail for every candidate alike.
						if (typedCompound.IfNotExists.HasValue && IfNotExistsPropMatcher.Specified) subRslt = IfNotExistsPropMatcher.Matcher.MultiMatchCompound(typedCompound.IfNotExists.Value, currBsx, ctxt); else if (!typedCompound.IfNotExists.HasValue && !IfNotExistsPropMatcher.Specified) subRslt = MatchResult.SingleElementSequence(currBsx); else yield break;
						foreach (IMatchResult chsnBs1 in subRslt) {
							currBsx = chsnBs1;
							if (typedCompound.Lpar.HasValue && LparPropMatcher.Specified) subRslt = LparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Lpar.Value, currBsx, ctxt); else if (!typedCompound.Lpar.HasValue && !LparPropMatcher.Specified) subRslt = MatchResult.SingleElementSequence(currBsx); else yield break;
							foreach (IMatchResult chsnBs2 in subRslt) {
								currBsx = chsnBs2;
								// Elements has no presence test. Each way the sequence matcher can
								// bind the list from position 0 becomes a separate branch.
								foreach (IMatchResult chsnBs3 in ElementsPropMatcher.MultiMatch(0, typedCompound.Elements, currBsx, ctxt)) {
									currBsx = chsnBs3;
									if (typedCompound.Rpar.HasValue && RparPropMatcher.Specified) subRslt = RparPropMatcher.Matcher.MultiMatchAtom(typedCompound.Rpar.Value, currBsx, ctxt); else if (!typedCompound.Rpar.HasValue && !RparPropMatcher.Specified) subRslt = MatchResult.SingleElementSequence(currBsx); else yield break;
									foreach (IMatchResult chsnBs4 in subRslt) {
										currBsx = chsnBs4;
										// One yield for each surviving combination. For example,
										// two Column alternatives and three Elements alternatives,
										// with the other properties fixed, give up to six results.
										yield return currBsx;
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Produces text of the form (VtAddTableElement _: ((@`_.Column`
			/// :P1)&amp;(@`_.IfNotExists` :P2)&amp;...&amp;(@`_.Rpar` :P5))). Each Pi is written by
			/// the property's own matcher into the same builder. The order of the properties
			/// matches the order used by Match.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtAddTableElement _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Column` :");
				this.ColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IfNotExists` :");
				this.IfNotExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				this.LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Elements` :");
				this.ElementsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				this.RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a VtAlterTableConstraintDefinition by three required properties. ConstraintName
		/// is matched as a compound, Keyword as an atom, and Characteristics as a sequence of
		/// constraint characteristics.
		/// </summary>
		public class VtAlterTableConstraintDefinitionMatcher : BaseTypeMatcher {
			IMatcher ConstraintNamePropMatcher;
			IMatcher KeywordPropMatcher;
			ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher;
			/// <summary>
			/// Stores the three sub-matchers as given. Every later operation calls them, so each
			/// must be non-null before Match, MultiMatchCompound or GenerateMatchinePattern is
			/// used.
			/// </summary>
			public VtAlterTableConstraintDefinitionMatcher(
					IMatcher ConstraintNamePropMatcher, 
					IMatcher KeywordPropMatcher, 
					ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher) {
				this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.CharacteristicsPropMatcher = CharacteristicsPropMatcher;
			}
			/// <summary>
			/// Same fold as the other matchers: start from success, combine each property in
			/// declaration order, and return early on the first failure.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtAlterTableConstraintDefinition typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = ConstraintNamePropMatcher.MatchCompound(typedCompound.ConstraintName);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					localRslt = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					// Characteristics is matched from index 0 of the node's list, as a sequence
					// rather than as a single compound.
					localRslt = CharacteristicsPropMatcher.Match(0, typedCompound.Characteristics);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Three nested levels, with no presence tests because all three properties are
			/// required. An empty sequence from any sub-matcher leaves this generator with no
			/// results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtAlterTableConstraintDefinition typedCompound) {
					foreach (IMatchResult chsnBs0 in ConstraintNamePropMatcher.MultiMatchCompound(typedCompound.ConstraintName, currBsx, ctxt)) {
						currBsx = chsnBs0;
						foreach (IMatchResult chsnBs1 in KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, currBsx, ctxt)) {
							currBsx = chsnBs1;
							foreach (IMatchResult chsnBs2 in CharacteristicsPropMatcher.MultiMatch(0, typedCompound.Characteristics, currBsx, ctxt)) {
								currBsx = chsnBs2;
								yield return currBsx;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes (VtAlterTableConstraintDefinition _: ((@`_.ConstraintName`
			/// :P)&amp;(@`_.Keyword` :P)&amp;(@`_.Characteristics` :P))), with each P written by
			/// the matching sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtAlterTableConstraintDefinition _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConstraintName` :");
				this.ConstraintNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Characteristics` :");
				this.CharacteristicsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Single-property matcher for VtAlterTableSet; the node matches exactly when its Action
		/// compound matches.
		/// </summary>
		public class VtAlterTableSetMatcher : BaseTypeMatcher {
			IMatcher ActionPropMatcher;
			public VtAlterTableSetMatcher(
					IMatcher ActionPropMatcher) {
				this.ActionPropMatcher = ActionPropMatcher;
			}
			/// <summary>
			/// With one property, the combined result is the Action result merged into a plain
			/// success, and a failure is returned as is.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtAlterTableSet typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = ActionPropMatcher.MatchCompound(typedCompound.Action);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Passes on every state that the Action matcher yields from the incoming state, with
			/// nothing added.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtAlterTableSet typedCompound) {
					foreach (IMatchResult chsnBs0 in ActionPropMatcher.MultiMatchCompound(typedCompound.Action, currBsx, ctxt)) {
						currBsx = chsnBs0;
						yield return currBsx;
					}
				}
			}
			/// <summary>
			/// The pattern has one labelled section, for _.Action.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtAlterTableSet _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Action` :");
				this.ActionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Two required compound properties, matched in order: EncodingClause first, then
		/// ProjectionsList.
		/// </summary>
		public class VtEncodingProjectionsMatcher : BaseTypeMatcher {
			IMatcher EncodingClausePropMatcher;
			IMatcher ProjectionsListPropMatcher;
			public VtEncodingProjectionsMatcher(
					IMatcher EncodingClausePropMatcher, 
					IMatcher ProjectionsListPropMatcher) {
				this.EncodingClausePropMatcher = EncodingClausePropMatcher;
				this.ProjectionsListPropMatcher = ProjectionsListPropMatcher;
			}
			/// <summary>
			/// Stops at EncodingClause if it fails, so ProjectionsList is only checked when the
			/// first property succeeds.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtEncodingProjections typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = EncodingClausePropMatcher.MatchCompound(typedCompound.EncodingClause);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					localRslt = ProjectionsListPropMatcher.MatchCompound(typedCompound.ProjectionsList);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Each EncodingClause binding is extended by every ProjectionsList binding, giving the
			/// product of the two result sets.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtEncodingProjections typedCompound) {
					foreach (IMatchResult chsnBs0 in EncodingClausePropMatcher.MultiMatchCompound(typedCompound.EncodingClause, currBsx, ctxt)) {
						currBsx = chsnBs0;
						foreach (IMatchResult chsnBs1 in ProjectionsListPropMatcher.MultiMatchCompound(typedCompound.ProjectionsList, currBsx, ctxt)) {
							currBsx = chsnBs1;
							yield return currBsx;
						}
					}
				}
			}
			/// <summary>
			/// Two sections joined by "&amp;", in the same order as Match uses.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtEncodingProjections _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.EncodingClause` :");
				this.EncodingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ProjectionsList` :");
				this.ProjectionsListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtForceOuter through its single Integer property, which is passed to
		/// MatchCompound as a compound, not matched as an atom.
		/// </summary>
		public class VtForceOuterMatcher : BaseTypeMatcher {
			IMatcher IntegerPropMatcher;
			public VtForceOuterMatcher(
					IMatcher IntegerPropMatcher) {
				this.IntegerPropMatcher = IntegerPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtForceOuter typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = IntegerPropMatcher.MatchCompound(typedCompound.Integer);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields each state that the Integer matcher produces from currBs. A node of any other
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtForceOuter typedCompound) {
					foreach (IMatchResult chsnBs0 in IntegerPropMatcher.MultiMatchCompound(typedCompound.Integer, currBsx, ctxt)) {
						currBsx = chsnBs0;
						yield return currBsx;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtForceOuter _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Integer` :");
				this.IntegerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches VtMergeout through its single Value property, in the same way as
		/// VtForceOuterMatcher.
		/// </summary>
		public class VtMergeoutMatcher : BaseTypeMatcher {
			IMatcher ValuePropMatcher;
			public VtMergeoutMatcher(
					IMatcher ValuePropMatcher) {
				this.ValuePropMatcher = ValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtMergeout typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = ValuePropMatcher.MatchCompound(typedCompound.Value);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// One level of enumeration; every Value binding is passed on unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtMergeout typedCompound) {
					foreach (IMatchResult chsnBs0 in ValuePropMatcher.MultiMatchCompound(typedCompound.Value, currBsx, ctxt)) {
						currBsx = chsnBs0;
						yield return currBsx;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtMergeout _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// VtPartitionReorganize has a required PartitionClause and an optional Reorganize atom.
		/// The optional part is handled through the OptionMatcher's Specified and Matcher members.
		/// </summary>
		public class VtPartitionReorganizeMatcher : BaseTypeMatcher {
			IMatcher PartitionClausePropMatcher;
			OptionMatcher ReorganizePropMatcher;
			public VtPartitionReorganizeMatcher(
					IMatcher PartitionClausePropMatcher, 
					OptionMatcher ReorganizePropMatcher) {
				this.PartitionClausePropMatcher = PartitionClausePropMatcher;
				this.ReorganizePropMatcher = ReorganizePropMatcher;
			}
			/// <summary>
			/// PartitionClause is checked first, so a failing partition clause is reported even
			/// when the Reorganize presence also mismatches.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtPartitionReorganize typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					IMatchResult localRslt = PartitionClausePropMatcher.MatchCompound(typedCompound.PartitionClause);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					// Presence rule for Reorganize. If the node has a Reorganize atom and the
					// option is specified, the atom is matched. If neither has one, the result is
					// a bare success. Otherwise the result is MatchResult.Fail.
					localRslt = (typedCompound.Reorganize.HasValue && ReorganizePropMatcher.Specified) ? ReorganizePropMatcher.Matcher.MatchAtom(typedCompound.Reorganize.Value) : ((!typedCompound.Reorganize.HasValue && !ReorganizePropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
					if (!localRslt.Success) return localRslt;
					rslt = rslt.Combine(localRslt);
					return rslt;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtPartitionReorganize typedCompound) {
					foreach (IMatchResult chsnBs0 in PartitionClausePropMatcher.MultiMatchCompound(typedCompound.PartitionClause, currBsx, ctxt)) {
						currBsx = chsnBs0;
						IEnumerable<IMatchResult> subRslt;
						// The presence test sits inside the PartitionClause loop, but its outcome
						// does not depend on the candidate state. On a mismatch, yield break
						// therefore ends the search after the first PartitionClause binding, and
						// no result is ever produced.
						if (typedCompound.Reorganize.HasValue && ReorganizePropMatcher.Specified) subRslt = ReorganizePropMatcher.Matcher.MultiMatchAtom(typedCompound.Reorganize.Value, currBsx, ctxt); else if (!typedCompound.Reorganize.HasValue && !ReorganizePropMatcher.Specified) subRslt = MatchResult.SingleElementSequence(currBsx); else yield break;
						foreach (IMatchResult chsnBs1 in subRslt) {
							currBsx = chsnBs1;
							yield return currBsx;
						}
					}
				}
			}
			/// <summary>
			/// The Reorganize section is written by the OptionMatcher itself, so how a missing
			/// option looks in the text is decided there.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtPartitionReorganize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PartitionClause` :");
				this.PartitionClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Reorganize` :");
				this.ReorganizePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matcher with no properties; a VtRemovePartitioning node matches by its type alone.
		/// </summary>
		public class VtRemovePartitioningMatcher : BaseTypeMatcher {
			public VtRemovePartitioningMatcher(
					) {
			}
			/// <summary>
			/// Any VtRemovePartitioning gives a bare success, and every other node gives Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtRemovePartitioning typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields the incoming state exactly once when the type fits, which adds no bindings,
			/// and yields nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtRemovePartitioning typedCompound) {
					yield return currBsx;
				} else {
					yield break;
				}
			}
			/// <summary>
			/// The pattern has no property section, only the type and the bound variable:
			/// (VtRemovePartitioning _).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtRemovePartitioning _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Property-free type test for VtReorganize, with the same behavior as
		/// VtRemovePartitioningMatcher.
		/// </summary>
		public class VtReorganizeMatcher : BaseTypeMatcher {
			public VtReorganizeMatcher(
					) {
			}
			public override IMatchResult Match(ICompound compound) {
				if (compound is VtReorganize typedCompound) {
					IMatchResult rslt = new MatchResult(true);
					return rslt;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Either passes the incoming state through once or produces an empty sequence,
			/// depending only on the node's type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult currBsx = currBs;
				if (compound is VtReorganize typedCompound) {
					yield return currBsx;
				} else {
					yield break;
				}
			}
			/// <summary>
			/// Writes (VtReorganize _), with no property section.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("VtReorganize _");
				builder.Append(")");
			}
		}
	}
}
