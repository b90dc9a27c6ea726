/*
 * Matches a SqlReferencedTableAndColumns node: a required table name followed by five optional
 * parts, namely the parenthesis atoms, the referenced column list, a comma atom and a referenced
 * period specification. Each optional part uses an OptionMatcher, so the node and the pattern must
 * agree on whether the part is present before its inner matcher runs. Match walks the six parts in
 * order and returns the first failure. MultiMatchCompound nests six loops so that each part's
 * alternatives build on the bindings of the parts before it, and GenerateMatchinePattern prints
 * the parts in the same order, joined by &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlReferencedTableAndColumnsMatcher : BaseTypeMatcher {
			private IMatcher TableNamePropMatcher;
			/// <summary>
			/// Lpar, Comma and Rpar are matched as atoms; ReferencedColumnList and
			/// ReferencedPeriodSpecification are matched as compounds.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ReferencedColumnListPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher ReferencedPeriodSpecificationPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher;
			public SqlReferencedTableAndColumnsMatcher(IMatcher TableNamePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher LparPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher ReferencedColumnListPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher CommaPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher ReferencedPeriodSpecificationPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher RparPropMatcher) {
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.LparPropMatcher = LparPropMatcher;
				this.ReferencedColumnListPropMatcher = ReferencedColumnListPropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.ReferencedPeriodSpecificationPropMatcher = ReferencedPeriodSpecificationPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if ((compound is SqlReferencedTableAndColumns t)) {
					IMatchResult tmpBs;
					var t_0 = new MatchResult(true);
					// The table name is required, so its matcher is called directly without a
					// presence check.
					tmpBs = TableNamePropMatcher.MatchCompound(t.TableName);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);


					// The presence rule, repeated for each optional part: if both are present the
					// inner matcher decides, if both are absent the step succeeds, and a mismatch
					// fails. For example, a node with no Lpar checked against a pattern whose
					// LparPropMatcher is specified fails here, before the column list is looked
					// at.
					if ((((t.Lpar).HasValue) && (LparPropMatcher.Specified))) { tmpBs = LparPropMatcher.Matcher.MatchAtom(((t.Lpar).Value)); }
					else if (((!((t.Lpar).HasValue)) && (!(LparPropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					// The column list is a compound, so MatchCompound runs on the unwrapped Value.
					if ((((t.ReferencedColumnList).HasValue) && (ReferencedColumnListPropMatcher.Specified))) { tmpBs = ReferencedColumnListPropMatcher.Matcher.MatchCompound(((t.ReferencedColumnList).Value)); }
					else if (((!((t.ReferencedColumnList).HasValue)) && (!(ReferencedColumnListPropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					if ((((t.Comma).HasValue) && (CommaPropMatcher.Specified))) { tmpBs = CommaPropMatcher.Matcher.MatchAtom(((t.Comma).Value)); }
					else if (((!((t.Comma).HasValue)) && (!(CommaPropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					if ((((t.ReferencedPeriodSpecification).HasValue) && (ReferencedPeriodSpecificationPropMatcher.Specified))) { tmpBs = ReferencedPeriodSpecificationPropMatcher.Matcher.MatchCompound(((t.ReferencedPeriodSpecification).Value)); }
					else if (((!((t.ReferencedPeriodSpecification).HasValue)) && (!(ReferencedPeriodSpecificationPropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					if ((((t.Rpar).HasValue) && (RparPropMatcher.Specified))) { tmpBs = RparPropMatcher.Matcher.MatchAtom(((t.Rpar).Value)); }
					else if (((!((t.Rpar).HasValue)) && (!(RparPropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					// Every failure above returns the sub-matcher's own result rather than
					// MatchResult.Fail, so the caller receives whatever the failing part reported.
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					// Reached only when all six parts succeeded; t_0 holds the combination of
					// their results.
					return t_0;

				}
				// The node is not a SqlReferencedTableAndColumns.
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlReferencedTableAndColumns c)) {
					// Each loop sets t_0 to its current alternative, and the next part's matcher
					// starts from it, so bindings flow left to right. When an inner loop finishes,
					// the next outer alternative overwrites t_0 again.
					foreach (var tGen_0 in TableNamePropMatcher.MultiMatchCompound(c.TableName, t_0, ctxt)) { t_0 = tGen_0;
					IEnumerable<IMatchResult> __;
					// When both Lpar and its pattern are absent, SingleElementSequence wraps the
					// current bindings, so the nested loop runs once with them unchanged.
					if ((((c.Lpar).HasValue) && (LparPropMatcher.Specified))) { __ = LparPropMatcher.Matcher.MultiMatchAtom(((c.Lpar).Value), t_0, ctxt); }
					else if (((!((c.Lpar).HasValue)) && (!(LparPropMatcher.Specified)))) { __ = t_0.SingleElementSequence(); }
					else { yield break; }

					// The yield break choices depend only on the node and the pattern, not on t_0.
					// A mismatch is therefore hit on the first pass, before any result is yielded,
					// and the whole sequence is empty.
					foreach (var tGen_1 in __) { t_0 = tGen_1;
					IEnumerable<IMatchResult> __1;
					if ((((c.ReferencedColumnList).HasValue) && (ReferencedColumnListPropMatcher.Specified))) { __1 = ReferencedColumnListPropMatcher.Matcher.MultiMatchCompound(((c.ReferencedColumnList).Value), t_0, ctxt); }
					else if (((!((c.ReferencedColumnList).HasValue)) && (!(ReferencedColumnListPropMatcher.Specified)))) { __1 = t_0.SingleElementSequence(); }
					else { yield break; }

					foreach (var tGen_2 in __1) { t_0 = tGen_2;
					IEnumerable<IMatchResult> __2;
					if ((((c.Comma).HasValue) && (CommaPropMatcher.Specified))) { __2 = CommaPropMatcher.Matcher.MultiMatchAtom(((c.Comma).Value), t_0, ctxt); }
					else if (((!((c.Comma).HasValue)) && (!(CommaPropMatcher.Specified)))) { __2 = t_0.SingleElementSequence(); }
					else { yield break; }

					foreach (var tGen_3 in __2) { t_0 = tGen_3;
					IEnumerable<IMatchResult> __3;
					if ((((c.ReferencedPeriodSpecification).HasValue) && (ReferencedPeriodSpecificationPropMatcher.Specified))) { __3 = ReferencedPeriodSpecificationPropMatcher.Matcher.MultiMatchCompound(((c.ReferencedPeriodSpecification).Value), t_0, ctxt); }
					else if (((!((c.ReferencedPeriodSpecification).HasValue)) && (!(ReferencedPeriodSpecificationPropMatcher.Specified)))) { __3 = t_0.SingleElementSequence(); }
					else { yield break; }

					foreach (var tGen_4 in __3) { t_0 = tGen_4;
					IEnumerable<IMatchResult> __4;
					if ((((c.Rpar).HasValue) && (RparPropMatcher.Specified))) { __4 = RparPropMatcher.Matcher.MultiMatchAtom(((c.Rpar).Value), t_0, ctxt); }
					else if (((!((c.Rpar).HasValue)) && (!(RparPropMatcher.Specified)))) { __4 = t_0.SingleElementSequence(); }
					else { yield break; }

					// One result is yielded for each surviving combination. With 2 table-name
					// alternatives, 2 column-list alternatives and one alternative elsewhere, up
					// to 4 results come out, ordered by the outer loops.
					foreach (var tGen_5 in __4) { t_0 = tGen_5;
					yield return t_0;} } } } } }
				}
			}
			/// <summary>
			/// Writes (SqlReferencedTableAndColumns _: ((@`_.TableName` :A)&amp;(@`_.Lpar`
			/// :B)&amp;...&amp;(@`_.Rpar` :F))), where the optional parts print through their
			/// OptionMatcher's own GenerateMatchinePattern.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferencedTableAndColumns _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReferencedColumnList` :");
				ReferencedColumnListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReferencedPeriodSpecification` :");
				ReferencedPeriodSpecificationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
