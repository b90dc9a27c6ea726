/*
 * Provides tree-pattern matchers for a set of AST node types, each of which first checks the
 * node's runtime type and then hands each child property to the matcher injected through its
 * constructor for that property. Match checks the properties in a fixed order, stops at the first
 * failure and merges the successes with Combine. MultiMatchCompound instead enumerates every way
 * the children can match, passing the result built so far from each property's matcher into the
 * next one. GenerateMatchinePattern writes the same structure as pattern text, and a matcher's
 * only state is the child matchers it holds.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor: BaseMatcherProcessor {
		/// <summary>
		/// Matches a TdPeriodDiffFunctionExpr through three child matchers, one per property: left
		/// period expression, keyword and right period expression.
		/// </summary>
		public class TdPeriodDiffFunctionExprMatcher: BaseTypeMatcher {
			private IMatcher LeftPeriodVariableExprPropMatcher;
			private IMatcher KeywordPropMatcher;
			private IMatcher RightPeriodVariableExprPropMatcher;
			public TdPeriodDiffFunctionExprMatcher(IMatcher LeftPeriodVariableExprPropMatcher, IMatcher KeywordPropMatcher, IMatcher RightPeriodVariableExprPropMatcher) {
				this.LeftPeriodVariableExprPropMatcher = LeftPeriodVariableExprPropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.RightPeriodVariableExprPropMatcher = RightPeriodVariableExprPropMatcher;
			}
			/// <summary>
			/// Checks the children left, keyword, right, starting from a success result and
			/// combining each child's result into it; e.g. if the left part succeeds and the
			/// keyword fails, the keyword's own failing result is returned as is and the right
			/// matcher is never called.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPeriodDiffFunctionExpr TdPeriodDiffFunctionExpr) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.LeftPeriodVariableExprPropMatcher.MatchCompound(TdPeriodDiffFunctionExpr.LeftPeriodVariableExpr);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
					res = this.KeywordPropMatcher.MatchCompound(TdPeriodDiffFunctionExpr.Keyword);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
					res = this.RightPeriodVariableExprPropMatcher.MatchCompound(TdPeriodDiffFunctionExpr.RightPeriodVariableExpr);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			/// <summary>
			/// Lazily yields one result per combination of child results: with 2 left results, 1
			/// keyword result for each and 3 right results for each, 2*1*3 = 6 results come out; a
			/// node of the wrong type yields an empty sequence rather than a Fail value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPeriodDiffFunctionExpr TdPeriodDiffFunctionExpr) {
					foreach (IMatchResult res1 in this.LeftPeriodVariableExprPropMatcher.MultiMatchCompound(TdPeriodDiffFunctionExpr.LeftPeriodVariableExpr, newBs, ctxt)) {
						// Each level reassigns newBs before descending, so the next matcher always
						// starts from the enclosing level's current result rather than from
						// currBs.
						newBs = res1;
						foreach (IMatchResult res2 in this.KeywordPropMatcher.MultiMatchCompound(TdPeriodDiffFunctionExpr.Keyword, newBs, ctxt)) {
							newBs = res2;
							foreach (IMatchResult res3 in this.RightPeriodVariableExprPropMatcher.MultiMatchCompound(TdPeriodDiffFunctionExpr.RightPeriodVariableExpr, newBs, ctxt)) {
								newBs = res3;
								yield return newBs;
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes "(TdPeriodDiffFunctionExpr _: (" then one "(@`_.Prop` :" group per property
			/// joined by "&amp;", then closes the two open parentheses; each child writes its own
			/// pattern inside its group, and the paired Append calls must stay balanced.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPeriodDiffFunctionExpr _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.LeftPeriodVariableExpr` :");
					this.LeftPeriodVariableExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Keyword` :");
					this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.RightPeriodVariableExpr` :");
					this.RightPeriodVariableExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdPeriodLiteral by passing its single PeriodLiteral property to the child
		/// matcher.
		/// </summary>
		public class TdPeriodLiteralMatcher: BaseTypeMatcher {
			private IMatcher PeriodLiteralPropMatcher;
			public TdPeriodLiteralMatcher(IMatcher PeriodLiteralPropMatcher) {
				this.PeriodLiteralPropMatcher = PeriodLiteralPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPeriodLiteral TdPeriodLiteral) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.PeriodLiteralPropMatcher.MatchCompound(TdPeriodLiteral.PeriodLiteral);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			/// <summary>
			/// Yields exactly the child's results, so an empty child sequence means no match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPeriodLiteral TdPeriodLiteral) {
					foreach (IMatchResult res1 in this.PeriodLiteralPropMatcher.MultiMatchCompound(TdPeriodLiteral.PeriodLiteral, newBs, ctxt)) {
						newBs = res1;
						yield return newBs;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPeriodLiteral _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.PeriodLiteral` :");
					this.PeriodLiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdPivotInItem: Exprs goes to a plain matcher, while the optional Aas property
		/// goes to an OptionMatcher that records whether an alias is expected at all.
		/// </summary>
		public class TdPivotInItemMatcher: BaseTypeMatcher {
			private IMatcher ExprsPropMatcher;
			private OptionMatcher AasPropMatcher;
			public TdPivotInItemMatcher(IMatcher ExprsPropMatcher, OptionMatcher AasPropMatcher) {
				this.ExprsPropMatcher = ExprsPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPivotInItem TdPivotInItem) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.ExprsPropMatcher.MatchCompound(TdPivotInItem.Exprs);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
					// Presence must agree: alias present and matcher Specified delegates to the
					// inner matcher; both absent counts as success; a mismatch fails, e.g. a node
					// without alias against a Specified matcher gives Fail.
					if (TdPivotInItem.Aas.HasValue && this.AasPropMatcher.Specified)
						res = this.AasPropMatcher.Matcher.MatchCompound(TdPivotInItem.Aas.Value);
					else if (!TdPivotInItem.Aas.HasValue && !this.AasPropMatcher.Specified)
						res = new MatchResult(true);
					else
						res = MatchResult.Fail;
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPivotInItem TdPivotInItem) {
					foreach (IMatchResult res1 in this.ExprsPropMatcher.MultiMatchCompound(TdPivotInItem.Exprs, newBs, ctxt)) {
						newBs = res1;
						IEnumerable<IMatchResult> resopAas;
						// The Aas decision does not depend on res1, so on a presence mismatch the
						// break leaves the outer loop on its first pass and nothing is yielded;
						// with both absent, the single-element sequence passes the Exprs result
						// through unchanged.
						if (TdPivotInItem.Aas.HasValue && this.AasPropMatcher.Specified)
							resopAas = this.AasPropMatcher.Matcher.MultiMatchCompound(TdPivotInItem.Aas.Value, newBs, ctxt);
						else if (!TdPivotInItem.Aas.HasValue && !this.AasPropMatcher.Specified)
							resopAas = MatchResult.SingleElementSequence(newBs);
						else break;
						foreach (IMatchResult res2 in resopAas) {
							newBs = res2;
							yield return newBs;
						}
					}
				}
			}
			/// <summary>
			/// The Aas group is written by the OptionMatcher itself, so the text for absent versus
			/// present alias comes from there.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPivotInItem _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Exprs` :");
					this.ExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
					builder.Append("@`_.Aas` :");
					this.AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdPrintStatement through the matcher for its Ident property.
		/// </summary>
		public class TdPrintStatementMatcher: BaseTypeMatcher {
			private IMatcher IdentPropMatcher;
			public TdPrintStatementMatcher(IMatcher IdentPropMatcher) {
				this.IdentPropMatcher = IdentPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPrintStatement TdPrintStatement) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.IdentPropMatcher.MatchCompound(TdPrintStatement.Ident);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			/// <summary>
			/// Yields one result for each result of the Ident matcher, carrying the bindings it
			/// produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPrintStatement TdPrintStatement) {
					foreach (IMatchResult res1 in this.IdentPropMatcher.MultiMatchCompound(TdPrintStatement.Ident, newBs, ctxt)) {
						newBs = res1;
						yield return newBs;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPrintStatement _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Ident` :");
					this.IdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher with no child properties: Match succeeds on the type test alone,
		/// MultiMatchCompound yields currBs unchanged once, and the pattern is just the type name.
		/// </summary>
		public class TdPrivilegeCreatorMatcher: BaseTypeMatcher {
			public TdPrivilegeCreatorMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPrivilegeCreator TdPrivilegeCreator) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPrivilegeCreator TdPrivilegeCreator) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPrivilegeCreator _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same leaf shape as the creator matcher, for TdPrivilegeOwner.
		/// </summary>
		public class TdPrivilegeOwnerMatcher: BaseTypeMatcher {
			public TdPrivilegeOwnerMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdPrivilegeOwner TdPrivilegeOwner) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdPrivilegeOwner TdPrivilegeOwner) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdPrivilegeOwner _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdProcedureBody through the matcher for its single Statement property.
		/// </summary>
		public class TdProcedureBodyMatcher: BaseTypeMatcher {
			private IMatcher StatementPropMatcher;
			public TdProcedureBodyMatcher(IMatcher StatementPropMatcher) {
				this.StatementPropMatcher = StatementPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdProcedureBody TdProcedureBody) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.StatementPropMatcher.MatchCompound(TdProcedureBody.Statement);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			/// <summary>
			/// Results of the Statement matcher pass straight through, so any bindings it makes
			/// reach the caller.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdProcedureBody TdProcedureBody) {
					foreach (IMatchResult res1 in this.StatementPropMatcher.MultiMatchCompound(TdProcedureBody.Statement, newBs, ctxt)) {
						newBs = res1;
						yield return newBs;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdProcedureBody _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.Statement` :");
					this.StatementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a TdQualifiedAsteriskAll whose QualifiedAsterisk is a two-way choice; Kind 1
		/// selects Value1 and Kind 2 selects Value2, and the ChoiceMatcher names which kind it
		/// expects and which matcher then runs.
		/// </summary>
		public class TdQualifiedAsteriskAllMatcher: BaseTypeMatcher {
			private ChoiceMatcher QualifiedAsteriskPropMatcher;
			public TdQualifiedAsteriskAllMatcher(ChoiceMatcher QualifiedAsteriskPropMatcher) {
				this.QualifiedAsteriskPropMatcher = QualifiedAsteriskPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdQualifiedAsteriskAll TdQualifiedAsteriskAll) {
					IMatchResult res;
					bRes = new MatchResult(true);
					// The node's Kind must equal the matcher's Kind before the chosen value is
					// examined; e.g. node Kind 2 against matcher Kind 1 fails without calling the
					// inner matcher, and a Kind other than 1 or 2 fails even when both agree.
					if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == this.QualifiedAsteriskPropMatcher.Kind)
						if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == 1) {
							res = this.QualifiedAsteriskPropMatcher.Matcher.MatchCompound(TdQualifiedAsteriskAll.QualifiedAsterisk.Value1);
						} else if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == 2) {
							res = this.QualifiedAsteriskPropMatcher.Matcher.MatchCompound(TdQualifiedAsteriskAll.QualifiedAsterisk.Value2);
						} else {
							res = MatchResult.Fail;
						}
					else
						res = MatchResult.Fail;
					// Any failure here, wrong kind or inner mismatch, is returned directly.
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdQualifiedAsteriskAll TdQualifiedAsteriskAll) {
					// Same kind rule as Match, but a mismatch or unknown kind ends the iterator
					// with yield break, giving an empty sequence.
					if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == this.QualifiedAsteriskPropMatcher.Kind)
						if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == 1) {
							foreach (IMatchResult res1 in this.QualifiedAsteriskPropMatcher.Matcher.MultiMatchCompound(TdQualifiedAsteriskAll.QualifiedAsterisk.Value1, newBs, ctxt)) {
								newBs = res1;
								yield return newBs;
							}
						} else if (TdQualifiedAsteriskAll.QualifiedAsterisk.Kind == 2) {
							foreach (IMatchResult res1 in this.QualifiedAsteriskPropMatcher.Matcher.MultiMatchCompound(TdQualifiedAsteriskAll.QualifiedAsterisk.Value2, newBs, ctxt)) {
								newBs = res1;
								yield return newBs;
							}
						} else {
							yield break;
						}
					else
						yield break;
				}
			}
			/// <summary>
			/// The choice group text comes from the ChoiceMatcher, so the expected kind is shown
			/// there.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdQualifiedAsteriskAll _");
				builder.Append(": (");
				builder.Append("(");
					builder.Append("@`_.QualifiedAsterisk` :");
					this.QualifiedAsteriskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher for TdRdiffKeyword: succeeds on type alone and yields currBs unchanged
		/// once.
		/// </summary>
		public class TdRdiffKeywordMatcher: BaseTypeMatcher {
			public TdRdiffKeywordMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdRdiffKeyword TdRdiffKeyword) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdRdiffKeyword TdRdiffKeyword) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdRdiffKeyword _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher for TdLdiffKeyword, built the same way as the rdiff one.
		/// </summary>
		public class TdLdiffKeywordMatcher: BaseTypeMatcher {
			public TdLdiffKeywordMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdLdiffKeyword TdLdiffKeyword) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdLdiffKeyword TdLdiffKeyword) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdLdiffKeyword _");
				builder.Append(")");
			}
		}
		
		/// <summary>
		/// Leaf matcher for TdRenameAsKeyword; only the node's type is tested.
		/// </summary>
		public class TdRenameAsKeywordMatcher: BaseTypeMatcher {
			public TdRenameAsKeywordMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdRenameAsKeyword TdRenameAsKeyword) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdRenameAsKeyword TdRenameAsKeyword) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdRenameAsKeyword _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Leaf matcher for TdRenameToKeyword; only the node's type is tested.
		/// </summary>
		public class TdRenameToKeywordMatcher: BaseTypeMatcher {
			public TdRenameToKeywordMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdRenameToKeyword TdRenameToKeyword) {
					bRes = new MatchResult(true);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				IMatchResult newBs = currBs;
				if (compound is TdRenameToKeyword TdRenameToKeyword) {
					yield return newBs;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("TdRenameToKeyword _");
				builder.Append(")");
			}
		}
		public partial class TdRenameMacroMatcher: BaseTypeMatcher {
			/// <summary>
			/// Unlike the optional alias above, RenameAsTo is held as a plain IMatcher, so its
			/// property goes to it with no presence check.
			/// </summary>
			private IMatcher OldNamePropMatcher;
			private IMatcher RenameAsToPropMatcher;
			private IMatcher NewNamePropMatcher;
			public TdRenameMacroMatcher(IMatcher OldNamePropMatcher, IMatcher RenameAsToPropMatcher, IMatcher NewNamePropMatcher) {
				this.OldNamePropMatcher = OldNamePropMatcher;
				this.RenameAsToPropMatcher = RenameAsToPropMatcher;
				this.NewNamePropMatcher = NewNamePropMatcher;
			}
			/// <summary>
			/// Checks OldName, RenameAsTo and NewName in that order; the first failing child's
			/// result is returned and the later matchers are skipped, otherwise all three are
			/// combined into the initial success.
			/// </summary>
			public override IMatchResult Match(ICompound compound) {
				IMatchResult bRes;
				if (compound is TdRenameMacro TdRenameMacro) {
					IMatchResult res;
					bRes = new MatchResult(true);
					res = this.OldNamePropMatcher.MatchCompound(TdRenameMacro.OldName);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
					res = this.RenameAsToPropMatcher.MatchCompound(TdRenameMacro.RenameAsTo);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
					res = this.NewNamePropMatcher.MatchCompound(TdRenameMacro.NewName);
					if (!res.Success)
						return res;
					bRes = bRes.Combine(res);
				} else {
					bRes = MatchResult.Fail;
				}
				return bRes;
			}
		}
	}
}
