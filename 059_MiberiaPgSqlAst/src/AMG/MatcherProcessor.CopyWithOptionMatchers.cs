/*
 * Pattern matchers for the COPY WITH option nodes of the Pg SQL tree. The matcher classes test
 * that a compound has one node type, cast it, and check its properties in a fixed order with
 * sub-matchers held in fields. Match returns a single result by combining the property results and
 * stops at the first failure. MultiMatchCompound lazily enumerates every binding result by
 * threading the running result through the properties one after another. GenerateMatchinePattern
 * writes the textual pattern. Optional properties go through an OptionMatcher and two-kind
 * properties through a ChoiceMatcher; either must agree with the node on presence or kind before
 * any sub-matcher runs.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Pg.Sql.Ast;
using System.Collections.Immutable;
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;

namespace Miberia.Pg.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class PgCopyWithEscapeMatcher : BaseTypeMatcher {
			/// <summary>
			/// Single-result match with no backtracking. Each property takes the first answer its
			/// sub-matcher gives.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithEscape) {
					PgCopyWithEscape actualCompound = (PgCopyWithEscape)compound;
					// Starts as success so that Combine can fold in each property's result. If
					// nothing fails, the return value is the combination of both property results.
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Option rule: if the node has an Aas and the matcher specifies one, the
					// unwrapped atom is matched. If both are absent, the result is success with
					// nothing bound. If only one side has it, the result is Fail. For example, a
					// node without Aas checked against a matcher that specifies one fails here,
					// and EscapeExpr is never looked at.
					subresult = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MatchAtom(actualCompound.Aas.Value) : !actualCompound.Aas.HasValue && !AasPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
					// The failing subresult itself is returned rather than MatchResult.Fail, so
					// the caller gets whatever the sub-matcher reported, and later properties are
					// skipped.
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);

					subresult = EscapeExprPropMatcher.MatchCompound(actualCompound.EscapeExpr);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					// Any other node type, including other COPY WITH options, fails at once.
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Iterator over every way the node can match. currBs carries the bindings gathered so
			/// far and seeds the first property. One result is yielded per complete match of all
			/// properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				IEnumerable<IMatchResult> subresult2;
				// On a wrong node type the iterator ends with no results, which is the multi-mode
				// counterpart of Fail.
				if(compound is PgCopyWithEscape) {
					PgCopyWithEscape actualCompound = (PgCopyWithEscape)compound;
					// Same presence rule as Match, in sequence form. A mismatch gives an empty
					// array, so the loop runs zero times and nothing is yielded. Both absent gives
					// a one-element sequence holding the unchanged accumulator, so EscapeExpr is
					// still matched exactly once.
					subresult1 = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MultiMatchAtom(actualCompound.Aas.Value, matchAccumResult, ctxt) : actualCompound.Aas.HasValue || AasPropMatcher.Specified ? new IMatchResult[0] : MatchResult.SingleElementSequence(matchAccumResult));
					// The nested loops form a backtracking product. Each Aas result seeds its own
					// EscapeExpr match. If Aas gives 2 results and EscapeExpr gives 3 for each, 6
					// results come out, ordered by Aas alternative first.
					foreach(IMatchResult matchResult in subresult1) {
						// Reset on every outer pass, so the inner loop's overwrite does not carry
						// into the EscapeExpr call for the next Aas alternative.
						matchAccumResult = matchResult;
						subresult2 = EscapeExprPropMatcher.MultiMatchCompound(actualCompound.EscapeExpr, matchAccumResult, ctxt);
						foreach(IMatchResult innerMatchResult in subresult2) {
							matchAccumResult = innerMatchResult;
							// Results are produced lazily. A consumer that stops after the first
							// result keeps later alternatives from being computed at all.
							yield return matchAccumResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithEscape _: ((@`_.Aas` :A)&amp;(@`_.EscapeExpr` :E)))", where A and
			/// E are the text the sub-matchers append. Property clauses appear in the same order
			/// Match checks them and are joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithEscape "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.EscapeExpr` :");
				EscapeExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithForceNotNull through its one required property, ColumnList, checked
		/// as a compound.
		/// </summary>
		public class PgCopyWithForceNotNullMatcher : BaseTypeMatcher {
			/// <summary>
			/// Sub-matcher applied to ColumnList. It is set only by the constructor.
			/// </summary>
			IMatcher ColumnListPropMatcher;

			public PgCopyWithForceNotNullMatcher(IMatcher ColumnListPropMatcher) {
				this.ColumnListPropMatcher = ColumnListPropMatcher;
			}

			/// <summary>
			/// With a single property, the result is success combined with the column-list result,
			/// or that result itself when it fails.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithForceNotNull) {
					PgCopyWithForceNotNull actualCompound = (PgCopyWithForceNotNull)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// ColumnList is not optional, so it goes straight to MatchCompound with no
					// presence check.
					subresult = ColumnListPropMatcher.MatchCompound(actualCompound.ColumnList);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Passes through every result the column-list matcher yields for currBs, unchanged. It
			/// yields nothing if the type is wrong or the column list cannot match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithForceNotNull) {
					PgCopyWithForceNotNull actualCompound = (PgCopyWithForceNotNull)compound;
					subresult1 = ColumnListPropMatcher.MultiMatchCompound(actualCompound.ColumnList, matchAccumResult, ctxt);
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						yield return matchAccumResult;
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithForceNotNull _: ((@`_.ColumnList` :C)))", where C comes from the
			/// column-list matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithForceNotNull "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same shape as the ForceNotNull matcher but tests for PgCopyWithForceNull, so a
		/// ForceNotNull node never matches here and the reverse also holds.
		/// </summary>
		public class PgCopyWithForceNullMatcher : BaseTypeMatcher {
			IMatcher ColumnListPropMatcher;

			public PgCopyWithForceNullMatcher(IMatcher ColumnListPropMatcher) {
				this.ColumnListPropMatcher = ColumnListPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithForceNull) {
					PgCopyWithForceNull actualCompound = (PgCopyWithForceNull)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Required property, matched directly as a compound.
					subresult = ColumnListPropMatcher.MatchCompound(actualCompound.ColumnList);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields each column-list result in order; a wrong type yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithForceNull) {
					PgCopyWithForceNull actualCompound = (PgCopyWithForceNull)compound;
					subresult1 = ColumnListPropMatcher.MultiMatchCompound(actualCompound.ColumnList, matchAccumResult, ctxt);
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						yield return matchAccumResult;
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithForceNull _: ((@`_.ColumnList` :C)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithForceNull "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnList` :");
				ColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithForceQuote whose OperatorOrColumn holds one of two kinds. Kind 1 is
		/// an atom in Value1 and kind 2 is a compound in Value2.
		/// </summary>
		public class PgCopyWithForceQuoteMatcher : BaseTypeMatcher {
			/// <summary>
			/// ChoiceMatcher carrying the expected Kind and the Matcher used for that kind.
			/// </summary>
			ChoiceMatcher OperatorOrColumnPropMatcher;

			public PgCopyWithForceQuoteMatcher(ChoiceMatcher OperatorOrColumnPropMatcher) {
				this.OperatorOrColumnPropMatcher = OperatorOrColumnPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithForceQuote) {
					PgCopyWithForceQuote actualCompound = (PgCopyWithForceQuote)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// The node's kind must equal the matcher's kind before anything is compared. A
					// kind-2 node checked against a kind-1 choice fails without calling the
					// sub-matcher.
					if(actualCompound.OperatorOrColumn.Kind == OperatorOrColumnPropMatcher.Kind) {
						// Kind 1 takes the atom path via MatchAtom on Value1; kind 2 takes the
						// compound path on Value2.
						if(actualCompound.OperatorOrColumn.Kind == 1) {
							subresult = OperatorOrColumnPropMatcher.Matcher.MatchAtom(actualCompound.OperatorOrColumn.Value1);
						} else if(actualCompound.OperatorOrColumn.Kind == 2) {
							subresult = OperatorOrColumnPropMatcher.Matcher.MatchCompound(actualCompound.OperatorOrColumn.Value2);
						} else
							subresult = MatchResult.Fail;
					} else
						subresult = MatchResult.Fail;

					// A kind other than 1 or 2 also reaches this check as Fail.
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithForceQuote) {
					PgCopyWithForceQuote actualCompound = (PgCopyWithForceQuote)compound;
					// If the kinds differ, this branch is skipped and the iterator yields nothing.
					if(actualCompound.OperatorOrColumn.Kind == OperatorOrColumnPropMatcher.Kind) {
						if(actualCompound.OperatorOrColumn.Kind == 1) {
							subresult1 = OperatorOrColumnPropMatcher.Matcher.MultiMatchAtom(actualCompound.OperatorOrColumn.Value1, matchAccumResult, ctxt);
						} else if(actualCompound.OperatorOrColumn.Kind == 2) {
							// Either branch hands the same currBs to the sub-matcher, so both
							// kinds take part in the same binding chain.
							subresult1 = OperatorOrColumnPropMatcher.Matcher.MultiMatchCompound(actualCompound.OperatorOrColumn.Value2, matchAccumResult, ctxt);
						} else
							yield break;
						// Kinds other than 1 and 2 have already ended the iterator with yield
						// break, so subresult1 is always assigned here.
						foreach(IMatchResult matchResult in subresult1) {
							matchAccumResult = matchResult;
							yield return matchAccumResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithForceQuote _: ((@`_.OperatorOrColumn` :X)))", where X is what the
			/// ChoiceMatcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithForceQuote "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OperatorOrColumn` :");
				OperatorOrColumnPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithFormat through its required FormatName compound.
		/// </summary>
		public class PgCopyWithFormatMatcher : BaseTypeMatcher {
			IMatcher FormatNamePropMatcher;

			public PgCopyWithFormatMatcher(IMatcher FormatNamePropMatcher) {
				this.FormatNamePropMatcher = FormatNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithFormat) {
					PgCopyWithFormat actualCompound = (PgCopyWithFormat)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Single required property. Success depends only on the FormatName
					// sub-matcher.
					subresult = FormatNamePropMatcher.MatchCompound(actualCompound.FormatName);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithFormat) {
					PgCopyWithFormat actualCompound = (PgCopyWithFormat)compound;
					// Yields each FormatName result in order; a wrong type yields none.
					subresult1 = FormatNamePropMatcher.MultiMatchCompound(actualCompound.FormatName, matchAccumResult, ctxt);
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						yield return matchAccumResult;
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithFormat _: ((@`_.FormatName` :F)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithFormat "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FormatName` :");
				FormatNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithFreeze with an optional Value. Unlike Aas, the unwrapped Value is a
		/// compound and is matched with MatchCompound.
		/// </summary>
		public class PgCopyWithFreezeMatcher : BaseTypeMatcher {
			/// <summary>
			/// OptionMatcher: Specified says whether a Value is required, and Matcher checks it
			/// when present.
			/// </summary>
			OptionMatcher ValuePropMatcher;

			public PgCopyWithFreezeMatcher(OptionMatcher ValuePropMatcher) {
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithFreeze) {
					PgCopyWithFreeze actualCompound = (PgCopyWithFreeze)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Presence must agree on both sides. For example, a node with no Value and a
					// matcher with Specified false succeeds with nothing bound, while a node with
					// a Value and Specified false fails.
					subresult = (actualCompound.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MatchCompound(actualCompound.Value.Value) : !actualCompound.Value.HasValue && !ValuePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithFreeze) {
					PgCopyWithFreeze actualCompound = (PgCopyWithFreeze)compound;
					// Presence mismatch gives an empty array, so there are no results. Both absent
					// gives one result, currBs unchanged. Both present gives whatever the Value
					// matcher yields.
					subresult1 = (actualCompound.Value.HasValue && ValuePropMatcher.Specified ? ValuePropMatcher.Matcher.MultiMatchCompound(actualCompound.Value.Value, matchAccumResult, ctxt) : actualCompound.Value.HasValue || ValuePropMatcher.Specified ? new IMatchResult[0] : MatchResult.SingleElementSequence(matchAccumResult));
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						yield return matchAccumResult;
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithFreeze _: ((@`_.Value` :V)))"; the OptionMatcher writes V itself.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithFreeze "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithHeader, which has no properties to check, so the node type alone
		/// decides the outcome.
		/// </summary>
		public class PgCopyWithHeaderMatcher : BaseTypeMatcher {
			/// <summary>
			/// Parameterless: there are no property sub-matchers to store.
			/// </summary>
			public PgCopyWithHeaderMatcher() {
			}

			/// <summary>
			/// Returns a fresh success with nothing combined in, so no bindings are added.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithHeader) {
					PgCopyWithHeader actualCompound = (PgCopyWithHeader)compound;
					IMatchResult localResult = new MatchResult(true);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields currBs once, unchanged, so earlier bindings pass straight through. A wrong
			/// type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				if(compound is PgCopyWithHeader) {
					PgCopyWithHeader actualCompound = (PgCopyWithHeader)compound;
					yield return matchAccumResult;
				} else
					yield break;
			}

			/// <summary>
			/// Writes "(PgCopyWithHeader _)" with no ": (...)" property section, since there are no
			/// properties.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithHeader "+ "_");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithHeaderExpr by its two-kind ExprOrKeyword. The kind order is the
		/// reverse of ForceQuote: kind 1 is a compound in Value1 and kind 2 is an atom in Value2.
		/// </summary>
		public class PgCopyWithHeaderExprMatcher : BaseTypeMatcher {
			/// <summary>
			/// ChoiceMatcher whose Kind must equal the node's kind for any match.
			/// </summary>
			ChoiceMatcher ExprOrKeywordPropMatcher;

			public PgCopyWithHeaderExprMatcher(ChoiceMatcher ExprOrKeywordPropMatcher) {
				this.ExprOrKeywordPropMatcher = ExprOrKeywordPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithHeaderExpr) {
					PgCopyWithHeaderExpr actualCompound = (PgCopyWithHeaderExpr)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// A kind mismatch fails without calling the sub-matcher.
					if(actualCompound.ExprOrKeyword.Kind == ExprOrKeywordPropMatcher.Kind) {
						if(actualCompound.ExprOrKeyword.Kind == 1) {
							// Kind 1 goes through MatchCompound and kind 2 through MatchAtom,
							// matching the value types stored for each kind.
							subresult = ExprOrKeywordPropMatcher.Matcher.MatchCompound(actualCompound.ExprOrKeyword.Value1);
						} else if(actualCompound.ExprOrKeyword.Kind == 2) {
							subresult = ExprOrKeywordPropMatcher.Matcher.MatchAtom(actualCompound.ExprOrKeyword.Value2);
						} else
							subresult = MatchResult.Fail;
					} else
						subresult = MatchResult.Fail;

					// Kinds other than 1 and 2 also arrive here as Fail.
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				if(compound is PgCopyWithHeaderExpr) {
					PgCopyWithHeaderExpr actualCompound = (PgCopyWithHeaderExpr)compound;
					// Differing kinds skip the body, so nothing is yielded.
					if(actualCompound.ExprOrKeyword.Kind == ExprOrKeywordPropMatcher.Kind) {
						if(actualCompound.ExprOrKeyword.Kind == 1) {
							subresult1 = ExprOrKeywordPropMatcher.Matcher.MultiMatchCompound(actualCompound.ExprOrKeyword.Value1, matchAccumResult, ctxt);
						} else if(actualCompound.ExprOrKeyword.Kind == 2) {
							subresult1 = ExprOrKeywordPropMatcher.Matcher.MultiMatchAtom(actualCompound.ExprOrKeyword.Value2, matchAccumResult, ctxt);
						} else
							yield break;
						// Only kinds 1 and 2 reach this loop; any other kind has ended the
						// iterator already.
						foreach(IMatchResult matchResult in subresult1) {
							matchAccumResult = matchResult;
							yield return matchAccumResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithHeaderExpr _: ((@`_.ExprOrKeyword` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithHeaderExpr "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ExprOrKeyword` :");
				ExprOrKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithNull by an optional Aas atom, then a required Value compound. It
		/// uses the same two-step flow as the Escape matcher.
		/// </summary>
		public class PgCopyWithNullMatcher : BaseTypeMatcher {
			/// <summary>
			/// OptionMatcher for Aas. Its Specified flag must agree with whether the node has an
			/// Aas.
			/// </summary>
			OptionMatcher AasPropMatcher;

			/// <summary>
			/// Sub-matcher for the required Value property.
			/// </summary>
			IMatcher ValuePropMatcher;

			public PgCopyWithNullMatcher(OptionMatcher AasPropMatcher, IMatcher ValuePropMatcher) {
				this.AasPropMatcher = AasPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithNull) {
					PgCopyWithNull actualCompound = (PgCopyWithNull)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Aas presence must agree on both sides before MatchAtom runs. A one-sided Aas
					// fails here, and Value is never checked.
					subresult = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MatchAtom(actualCompound.Aas.Value) : !actualCompound.Aas.HasValue && !AasPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);

					// Reached only after Aas has succeeded, either by matching or because both
					// sides were absent.
					subresult = ValuePropMatcher.MatchCompound(actualCompound.Value);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				IEnumerable<IMatchResult> subresult2;
				if(compound is PgCopyWithNull) {
					PgCopyWithNull actualCompound = (PgCopyWithNull)compound;
					// Presence mismatch gives an empty array, so the outer loop yields nothing.
					// Both absent gives currBs once, so Value is matched exactly once.
					subresult1 = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MultiMatchAtom(actualCompound.Aas.Value, matchAccumResult, ctxt) : actualCompound.Aas.HasValue || AasPropMatcher.Specified ? new IMatchResult[0] : MatchResult.SingleElementSequence(matchAccumResult));
					// Each Aas alternative starts its own Value match. The total count yielded is
					// the sum over Aas results of the Value results for each.
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						subresult2 = ValuePropMatcher.MultiMatchCompound(actualCompound.Value, matchAccumResult, ctxt);
						foreach(IMatchResult innerMatchResult in subresult2) {
							matchAccumResult = innerMatchResult;
							yield return matchAccumResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithNull _: ((@`_.Aas` :A)&amp;(@`_.Value` :V)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithNull "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a PgCopyWithQuote. It has the same structure as the Null matcher, with an
		/// optional Aas atom before a required Value compound; only the node type tested differs.
		/// </summary>
		public class PgCopyWithQuoteMatcher : BaseTypeMatcher {
			OptionMatcher AasPropMatcher;

			IMatcher ValuePropMatcher;

			public PgCopyWithQuoteMatcher(OptionMatcher AasPropMatcher, IMatcher ValuePropMatcher) {
				this.AasPropMatcher = AasPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				if(compound is PgCopyWithQuote) {
					PgCopyWithQuote actualCompound = (PgCopyWithQuote)compound;
					IMatchResult localResult = new MatchResult(true);
					IMatchResult subresult;

					// Option rule: both present, match the atom; both absent, succeed; one-sided,
					// Fail. The Value step is skipped on failure.
					subresult = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MatchAtom(actualCompound.Aas.Value) : !actualCompound.Aas.HasValue && !AasPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);

					// Value is required and is matched directly as a compound.
					subresult = ValuePropMatcher.MatchCompound(actualCompound.Value);
					if(!subresult.Success) {
						return subresult;
					}
					localResult = localResult.Combine(subresult);
					return localResult;
				} else {
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult matchAccumResult = currBs;
				IEnumerable<IMatchResult> subresult1;
				IEnumerable<IMatchResult> subresult2;
				if(compound is PgCopyWithQuote) {
					PgCopyWithQuote actualCompound = (PgCopyWithQuote)compound;
					// An empty array on a presence mismatch means no results. A single-element
					// sequence when both are absent lets Value still run once.
					subresult1 = (actualCompound.Aas.HasValue && AasPropMatcher.Specified ? AasPropMatcher.Matcher.MultiMatchAtom(actualCompound.Aas.Value, matchAccumResult, ctxt) : actualCompound.Aas.HasValue || AasPropMatcher.Specified ? new IMatchResult[0] : MatchResult.SingleElementSequence(matchAccumResult));
					foreach(IMatchResult matchResult in subresult1) {
						matchAccumResult = matchResult;
						subresult2 = ValuePropMatcher.MultiMatchCompound(actualCompound.Value, matchAccumResult, ctxt);
						// Each Value result for the current Aas alternative is yielded in order
						// before the next Aas alternative is tried.
						foreach(IMatchResult innerMatchResult in subresult2) {
							matchAccumResult = innerMatchResult;
							yield return matchAccumResult;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(PgCopyWithQuote _: ((@`_.Aas` :A)&amp;(@`_.Value` :V)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("PgCopyWithQuote "+ "_");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class PgCopyBinaryOptionMatcher : BaseTypeMatcher {
			/// <summary>
			/// Parameterless constructor; it takes and stores no property sub-matchers.
			/// </summary>
			public PgCopyBinaryOptionMatcher() {
			}
		}
	}
}
