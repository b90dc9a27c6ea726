/*
 * Matches Oracle ALTER TYPE sub-clause nodes, plus ALTER FUNCTION and ALTER PACKAGE nodes, against
 * patterns built from one sub-matcher per node property. Each matcher receives its property
 * matchers through its constructor and keeps them in private fields. Match gives a single
 * yes-or-no result: it checks the properties in declaration order, merges their bindings with
 * Combine, and stops at the first failure. MultiMatchCompound lazily yields every possible binding
 * set. It runs nested loops, so each binding set from one property becomes the starting bindings
 * for the next. GenerateMatchinePattern writes a textual pattern that joins the property patterns
 * with "&".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Linq;
using System.Text;
using Opt = Zenletia.Common.AST.Option;
namespace Miberia.Ora.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		// MATCHER for type
		public class OraAlterTypeDropMethodMatcher: BaseTypeMatcher {
			/// <summary>
			/// The MethodSpec matcher checks a compound property. DependentHandling is an
			/// OptionMatcher, and when it is not Specified the pattern requires that property to be
			/// absent on the node.
			/// </summary>
			public OraAlterTypeDropMethodMatcher( IMatcher MethodSpecPropMatcher, OptionMatcher DependentHandlingPropMatcher) {
				this.MethodSpecPropMatcher = MethodSpecPropMatcher;
				this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
			}
			private IMatcher MethodSpecPropMatcher;
			private OptionMatcher DependentHandlingPropMatcher;
			// Match function for checking object OraAlterTypeDropMethod against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				// Any node of another type fails at once, and no sub-matcher is consulted.
				if (compound is OraAlterTypeDropMethod o) {
					IMatchResult currResult2;
					// Starts from an empty success so that each later Combine adds that property's
					// bindings to the result.
					result = new MatchResult(true);
					// MethodSpec is checked first, and its failure is returned unchanged, so
					// DependentHandling is never looked at when MethodSpec fails.
					currResult2 = MethodSpecPropMatcher.MatchCompound(o.MethodSpec);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					// Optional-property rule: if the value is present and the pattern gives a
					// matcher, the matcher decides; if both are absent, the result is success with
					// no bindings; any mismatch fails. For example, a node with DependentHandling
					// against a pattern that leaves it unspecified gives Fail.
					if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
						currResult2 = DependentHandlingPropMatcher.Matcher.MatchCompound(o.DependentHandling.Value);
					}
					else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// A generator that yields every binding set under which the node matches, with each
			/// set built on top of currBs. If the node is another type, the sequence is empty.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeDropMethod o) {
					IEnumerable<IMatchResult> currResult2;
					// The results multiply through the loops: if MethodSpec yields two binding
					// sets and DependentHandling yields one for each, the caller receives two
					// results.
					foreach (IMatchResult currBs2 in MethodSpecPropMatcher.MultiMatchCompound(o.MethodSpec, bindings, ctxt)) {
						bindings = currBs2;
						if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
							currResult2 = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(o.DependentHandling.Value, bindings, ctxt);
						}
						else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
							currResult2 = MatchResult.SingleElementSequence(bindings);
						}
						else {
							// The presence mismatch does not depend on the bindings, so it would
							// fail on every iteration. Breaking out of the loop therefore ends the
							// sequence, and nothing is yielded.
							break;
						}
						foreach (IMatchResult currBs3 in currResult2) {
							bindings = currBs3;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes "(OraAlterTypeDropMethod _: ((@`_.MethodSpec` :" followed by the sub-pattern,
			/// then ")&amp;(@`_.DependentHandling` :" followed by the sub-pattern, then ")))". The
			/// nested text comes from each sub-matcher appending to the same builder.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeDropMethod _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MethodSpec` :");
				MethodSpecPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DependentHandling` :");
				DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterTypeExceptionsClause. Force is an optional atom and is checked before
		/// the compound TableName.
		/// </summary>
		public class OraAlterTypeExceptionsClauseMatcher: BaseTypeMatcher {
			public OraAlterTypeExceptionsClauseMatcher( OptionMatcher ForcePropMatcher, IMatcher TableNamePropMatcher) {
				this.ForcePropMatcher = ForcePropMatcher;
				this.TableNamePropMatcher = TableNamePropMatcher;
			}
			private OptionMatcher ForcePropMatcher;
			private IMatcher TableNamePropMatcher;
			// Match function for checking object OraAlterTypeExceptionsClause against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterTypeExceptionsClause o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					if ((o.Force.HasValue) && ForcePropMatcher.Specified) {
						// Force holds an atom, not a compound, so MatchAtom is used here instead
						// of MatchCompound.
						currResult2 = ForcePropMatcher.Matcher.MatchAtom(o.Force.Value);
					}
					else if (( !o.Force.HasValue ) && !ForcePropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						// The Force presence differs between the node and the pattern, so the node
						// fails before TableName is checked.
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					currResult2 = TableNamePropMatcher.MatchCompound(o.TableName);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeExceptionsClause o) {
					IEnumerable<IMatchResult> currResult2;
					// The option check happens before any enumeration, so a presence mismatch ends
					// the sequence at once with no results.
					if ((o.Force.HasValue) && ForcePropMatcher.Specified) {
						currResult2 = ForcePropMatcher.Matcher.MultiMatchAtom(o.Force.Value, bindings, ctxt);
					}
					else if (( !o.Force.HasValue ) && !ForcePropMatcher.Specified) {
						currResult2 = MatchResult.SingleElementSequence(bindings);
					}
					else {
						yield break;
					}
					foreach (IMatchResult currBs2 in currResult2) {
						bindings = currBs2;
						// Each binding set accepted for Force is extended through TableName, and
						// only sets that survive both properties are yielded.
						foreach (IMatchResult currBs3 in TableNamePropMatcher.MultiMatchCompound(o.TableName, bindings, ctxt)) {
							bindings = currBs3;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// The pattern text lists Force before TableName, the same order the match methods use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeExceptionsClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Force` :");
				ForcePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterTypeIncludingTableData whose only property, Not, is an optional atom.
		/// </summary>
		public class OraAlterTypeIncludingTableDataMatcher: BaseTypeMatcher {
			public OraAlterTypeIncludingTableDataMatcher( OptionMatcher NotPropMatcher) {
				this.NotPropMatcher = NotPropMatcher;
			}
			private OptionMatcher NotPropMatcher;
			// Match function for checking object OraAlterTypeIncludingTableData against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterTypeIncludingTableData o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					// When both sides have Not, the atom matcher decides. When both lack it, the
					// node matches with no bindings.
					if ((o.Not.HasValue) && NotPropMatcher.Specified) {
						currResult2 = NotPropMatcher.Matcher.MatchAtom(o.Not.Value);
					}
					else if (( !o.Not.HasValue ) && !NotPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeIncludingTableData o) {
					IEnumerable<IMatchResult> currResult2;
					if ((o.Not.HasValue) && NotPropMatcher.Specified) {
						currResult2 = NotPropMatcher.Matcher.MultiMatchAtom(o.Not.Value, bindings, ctxt);
					}
					else if (( !o.Not.HasValue ) && !NotPropMatcher.Specified) {
						currResult2 = MatchResult.SingleElementSequence(bindings);
					}
					else {
						// A presence mismatch yields nothing, which is the same as Match returning
						// Fail.
						yield break;
					}
					foreach (IMatchResult currBs2 in currResult2) {
						bindings = currBs2;
						yield return bindings;
					}
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeIncludingTableData _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Not` :");
				NotPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterTypeModifyAttribute. It checks four properties in this order: the
		/// optional Lpar atom, the Attributes sequence of SqlColumnDefinition, the optional Rpar
		/// atom, and the optional compound DependentHandling.
		/// </summary>
		public class OraAlterTypeModifyAttributeMatcher: BaseTypeMatcher {
			public OraAlterTypeModifyAttributeMatcher( OptionMatcher LparPropMatcher, ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher DependentHandlingPropMatcher) {
				this.LparPropMatcher = LparPropMatcher;
				this.AttributesPropMatcher = AttributesPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
			}
			private OptionMatcher LparPropMatcher;
			private ISeqMatcher<SqlColumnDefinition> AttributesPropMatcher;
			private OptionMatcher RparPropMatcher;
			private OptionMatcher DependentHandlingPropMatcher;
			// Match function for checking object OraAlterTypeModifyAttribute against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterTypeModifyAttribute o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					if ((o.Lpar.HasValue) && LparPropMatcher.Specified) {
						currResult2 = LparPropMatcher.Matcher.MatchAtom(o.Lpar.Value);
					}
					else if (( !o.Lpar.HasValue ) && !LparPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					// The sequence matcher is applied to the whole Attributes list starting at
					// position 0. Its failure stops the match before Rpar and DependentHandling
					// are checked.
					currResult2 = AttributesPropMatcher.Match(0, o.Attributes);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					// Rpar follows the same presence rule as Lpar, so a node that has Rpar fails
					// against a pattern that leaves Rpar unspecified.
					if ((o.Rpar.HasValue) && RparPropMatcher.Specified) {
						currResult2 = RparPropMatcher.Matcher.MatchAtom(o.Rpar.Value);
					}
					else if (( !o.Rpar.HasValue ) && !RparPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					// DependentHandling here holds a compound, so MatchCompound is used, unlike
					// the atom checks for Lpar and Rpar.
					if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
						currResult2 = DependentHandlingPropMatcher.Matcher.MatchCompound(o.DependentHandling.Value);
					}
					else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeModifyAttribute o) {
					IEnumerable<IMatchResult> currResult2;
					// The Lpar presence check runs before any enumeration, so a mismatch returns
					// an empty sequence at once.
					if ((o.Lpar.HasValue) && LparPropMatcher.Specified) {
						currResult2 = LparPropMatcher.Matcher.MultiMatchAtom(o.Lpar.Value, bindings, ctxt);
					}
					else if (( !o.Lpar.HasValue ) && !LparPropMatcher.Specified) {
						currResult2 = MatchResult.SingleElementSequence(bindings);
					}
					else {
						yield break;
					}
					foreach (IMatchResult currBs2 in currResult2) {
						IEnumerable<IMatchResult> currResult3;
						bindings = currBs2;
						// The sequence matcher may yield several binding sets for the same list,
						// and each one is passed separately through the Rpar and DependentHandling
						// checks.
						foreach (IMatchResult currBs3 in AttributesPropMatcher.MultiMatch(0, o.Attributes, bindings, ctxt)) {
							IEnumerable<IMatchResult> currResult4;
							bindings = currBs3;
							if ((o.Rpar.HasValue) && RparPropMatcher.Specified) {
								currResult3 = RparPropMatcher.Matcher.MultiMatchAtom(o.Rpar.Value, bindings, ctxt);
							}
							else if (( !o.Rpar.HasValue ) && !RparPropMatcher.Specified) {
								currResult3 = MatchResult.SingleElementSequence(bindings);
							}
							else {
								// This yield break ends the whole generator, not just the current
								// loop. The Rpar presence test gives the same answer for every
								// binding set, so the first test already decides.
								yield break;
							}
							foreach (IMatchResult currBs4 in currResult3) {
								bindings = currBs4;
								if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
									currResult4 = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(o.DependentHandling.Value, bindings, ctxt);
								}
								else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
									currResult4 = MatchResult.SingleElementSequence(bindings);
								}
								else {
									// Ends the whole sequence in the same way for a
									// DependentHandling presence mismatch. Any binding sets
									// already yielded stay with the caller.
									yield break;
								}
								foreach (IMatchResult currBs5 in currResult4) {
									bindings = currBs5;
									yield return bindings;
								}
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes four "@`_.Prop` :" groups joined by "&amp;", in the same order that Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeModifyAttribute _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Attributes` :");
				AttributesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DependentHandling` :");
				DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterTypeModifyElementType: a required compound ElementType followed by an
		/// optional compound DependentHandling, in the same shape as the drop-method matcher.
		/// </summary>
		public class OraAlterTypeModifyElementTypeMatcher: BaseTypeMatcher {
			public OraAlterTypeModifyElementTypeMatcher( IMatcher ElementTypePropMatcher, OptionMatcher DependentHandlingPropMatcher) {
				this.ElementTypePropMatcher = ElementTypePropMatcher;
				this.DependentHandlingPropMatcher = DependentHandlingPropMatcher;
			}
			private IMatcher ElementTypePropMatcher;
			private OptionMatcher DependentHandlingPropMatcher;
			// Match function for checking object OraAlterTypeModifyElementType against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterTypeModifyElementType o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					// ElementType is checked first, and its failure is returned as is.
					currResult2 = ElementTypePropMatcher.MatchCompound(o.ElementType);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
						currResult2 = DependentHandlingPropMatcher.Matcher.MatchCompound(o.DependentHandling.Value);
					}
					else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
						currResult2 = new MatchResult(true);
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeModifyElementType o) {
					IEnumerable<IMatchResult> currResult2;
					// Every ElementType binding set becomes the starting bindings for the
					// DependentHandling step.
					foreach (IMatchResult currBs2 in ElementTypePropMatcher.MultiMatchCompound(o.ElementType, bindings, ctxt)) {
						bindings = currBs2;
						if ((o.DependentHandling.HasValue) && DependentHandlingPropMatcher.Specified) {
							currResult2 = DependentHandlingPropMatcher.Matcher.MultiMatchCompound(o.DependentHandling.Value, bindings, ctxt);
						}
						else if (( !o.DependentHandling.HasValue ) && !DependentHandlingPropMatcher.Specified) {
							currResult2 = MatchResult.SingleElementSequence(bindings);
						}
						else {
							// The presence mismatch holds for every ElementType result, so
							// breaking out of the loop gives an empty sequence.
							break;
						}
						foreach (IMatchResult currBs3 in currResult2) {
							bindings = currBs3;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeModifyElementType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ElementType` :");
				ElementTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DependentHandling` :");
				DependentHandlingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterTypeTableDataHandling, whose Handling is a two-way choice. The
		/// pattern's ChoiceMatcher fixes which alternative it expects through its Kind.
		/// </summary>
		public class OraAlterTypeTableDataHandlingMatcher: BaseTypeMatcher {
			public OraAlterTypeTableDataHandlingMatcher( ChoiceMatcher HandlingPropMatcher) {
				this.HandlingPropMatcher = HandlingPropMatcher;
			}
			private ChoiceMatcher HandlingPropMatcher;
			// Match function for checking object OraAlterTypeTableDataHandling against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterTypeTableDataHandling o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					// The alternatives must agree before any value is checked. For example, a node
					// Kind of 2 with a matcher Kind of 2 sends Value2 to the matcher; a node Kind
					// of 1 with a matcher Kind of 2 fails at once.
					if (o.Handling.Kind == HandlingPropMatcher.Kind) {
						if (o.Handling.Kind == 1) {
							currResult2 = HandlingPropMatcher.Matcher.MatchCompound(o.Handling.Value1);
						}
						else if (o.Handling.Kind == 2) {
							currResult2 = HandlingPropMatcher.Matcher.MatchCompound(o.Handling.Value2);
						}
						else {
							currResult2 = MatchResult.Fail;
						}
					}
					else {
						currResult2 = MatchResult.Fail;
					}
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterTypeTableDataHandling o) {
					// A Kind mismatch, or a Kind outside 1 and 2, skips both loops and yields an
					// empty sequence.
					if (o.Handling.Kind == HandlingPropMatcher.Kind) {
						if (o.Handling.Kind == 1) {
							// Only the value for the selected alternative is enumerated, and each
							// binding set from it is yielded unchanged.
							foreach (IMatchResult currBs2 in HandlingPropMatcher.Matcher.MultiMatchCompound(o.Handling.Value1, bindings, ctxt)) {
								bindings = currBs2;
								yield return bindings;
							}
						}
						else if (o.Handling.Kind == 2) {
							foreach (IMatchResult currBs2 in HandlingPropMatcher.Matcher.MultiMatchCompound(o.Handling.Value2, bindings, ctxt)) {
								bindings = currBs2;
								yield return bindings;
							}
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// The pattern text has a single Handling group, built by the ChoiceMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterTypeTableDataHandling _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Handling` :");
				HandlingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an OraAlterFunction by two required compound properties: FunctionName first,
		/// then Action.
		/// </summary>
		public class OraAlterFunctionMatcher: BaseTypeMatcher {
			public OraAlterFunctionMatcher( IMatcher FunctionNamePropMatcher, IMatcher ActionPropMatcher) {
				this.FunctionNamePropMatcher = FunctionNamePropMatcher;
				this.ActionPropMatcher = ActionPropMatcher;
			}
			private IMatcher FunctionNamePropMatcher;
			private IMatcher ActionPropMatcher;
			// Match function for checking object OraAlterFunction against current pattern instance
			public override IMatchResult Match(ICompound compound) {
				IMatchResult result;
				if (compound is OraAlterFunction o) {
					IMatchResult currResult2;
					result = new MatchResult(true);
					// FunctionName is checked first, and its failure is returned without checking
					// Action.
					currResult2 = FunctionNamePropMatcher.MatchCompound(o.FunctionName);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
					currResult2 = ActionPropMatcher.MatchCompound(o.Action);
					if (!currResult2.Success) {
						return currResult2;
					}
					result = result.Combine(currResult2);
				}
				else {
					result = MatchResult.Fail;
				}
				return result;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult bindings = currBs;
				if (compound is OraAlterFunction o) {
					// Each FunctionName binding set is extended through Action. A function name
					// that matches in several ways can therefore produce several results.
					foreach (IMatchResult currBs2 in FunctionNamePropMatcher.MultiMatchCompound(o.FunctionName, bindings, ctxt)) {
						bindings = currBs2;
						foreach (IMatchResult currBs3 in ActionPropMatcher.MultiMatchCompound(o.Action, bindings, ctxt)) {
							bindings = currBs3;
							yield return bindings;
						}
					}
				}
				yield break;
			}
			/// <summary>
			/// Writes the FunctionName and Action groups joined by "&amp;", inside an
			/// "OraAlterFunction _" header.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("OraAlterFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionName` :");
				FunctionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Action` :");
				ActionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class OraAlterPackageMatcher: BaseTypeMatcher {
			/// <summary>
			/// Stores the sub-matchers for the package name and the action. They are kept the same
			/// way as the function matcher's name and action matchers.
			/// </summary>
			public OraAlterPackageMatcher( IMatcher PackageNamePropMatcher, IMatcher ActionPropMatcher) {
				this.PackageNamePropMatcher = PackageNamePropMatcher;
				this.ActionPropMatcher = ActionPropMatcher;
			}
			private IMatcher PackageNamePropMatcher;
			private IMatcher ActionPropMatcher;
		}
	}// MatcherProcessor
}// Miberia.Ora.Sql.Ast.AMG
