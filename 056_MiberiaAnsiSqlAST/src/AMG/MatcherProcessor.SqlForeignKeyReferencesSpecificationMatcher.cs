/*
 * Matches a SqlForeignKeyReferencesSpecification node against a pattern made of three
 * sub-matchers: an optional column reference, the referenced table and columns, and the option
 * sequence. Match gives one combined result and stops at the first failing property.
 * MultiMatchCompound lists every way the properties can match, passing the bindings from one
 * property into the next. GenerateMatchinePattern writes the same structure as text, and all three
 * methods visit the properties in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlForeignKeyReferencesSpecificationMatcher : BaseTypeMatcher {
			/// <summary>
			/// Specified says whether the pattern expects a column reference at all; Matcher is
			/// used only when both the pattern and the node have one.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher ColumnReferencePropMatcher;
			private IMatcher ReferencedTableAndColumnsPropMatcher;
			private ISeqMatcher< ISqlColumnDefinitionOption> OptionsPropMatcher;
			public SqlForeignKeyReferencesSpecificationMatcher(Zenletia.Common.Tools.Matching.OptionMatcher ColumnReferencePropMatcher,IMatcher ReferencedTableAndColumnsPropMatcher,ISeqMatcher< ISqlColumnDefinitionOption> OptionsPropMatcher) {
				this.ColumnReferencePropMatcher = ColumnReferencePropMatcher;
				this.ReferencedTableAndColumnsPropMatcher = ReferencedTableAndColumnsPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if ((compound is SqlForeignKeyReferencesSpecification t)) {
					IMatchResult tmpBs;
					var t_0 = new MatchResult(true);
					// Three cases: if the node value and the pattern are both present, the inner
					// matcher decides; if both are absent, the step succeeds; if only one is
					// present, it fails. For example, a node with a ColumnReference checked
					// against a pattern whose Specified is false fails here.
					if ((((t.ColumnReference).HasValue) && (ColumnReferencePropMatcher.Specified))) { tmpBs = ColumnReferencePropMatcher.Matcher.MatchCompound(((t.ColumnReference).Value)); }
					else if (((!((t.ColumnReference).HasValue)) && (!(ColumnReferencePropMatcher.Specified)))) { tmpBs = new MatchResult(true); }
					else { tmpBs = MatchResult.Fail; }
					// Returning the failing result at once skips the later property matchers,
					// while each success is folded into t_0 so the bindings from every property
					// add up.
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					tmpBs = ReferencedTableAndColumnsPropMatcher.MatchCompound(t.ReferencedTableAndColumns);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);


					// The option sequence is matched starting at index 0, and only after the
					// column reference and table have succeeded.
					tmpBs = OptionsPropMatcher.Match(0, t.Options);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					return t_0;

				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlForeignKeyReferencesSpecification c)) {
					IEnumerable<IMatchResult> __;
					// The presence check depends only on the node and the pattern, not on
					// bindings, so a mismatch ends the enumeration before anything is yielded.
					if ((((c.ColumnReference).HasValue) && (ColumnReferencePropMatcher.Specified))) { __ = ColumnReferencePropMatcher.Matcher.MultiMatchCompound(((c.ColumnReference).Value), t_0, ctxt); }
					else if (((!((c.ColumnReference).HasValue)) && (!(ColumnReferencePropMatcher.Specified)))) { __ = t_0.SingleElementSequence(); }
					else { yield break; }

					// The nested loops form a backtracking search: each alternative for one
					// property becomes the starting bindings for the next, and a result is yielded
					// only when all three properties have matched. With 2 column-reference
					// alternatives and 3 table alternatives, up to 6 combinations reach the
					// options matcher.
					foreach (var tGen_0 in __) { t_0 = tGen_0;
					foreach (var tGen_1 in ReferencedTableAndColumnsPropMatcher.MultiMatchCompound(c.ReferencedTableAndColumns, t_0, ctxt)) { t_0 = tGen_1;
					foreach (var tGen_2 in OptionsPropMatcher.MultiMatch(0, c.Options, t_0, ctxt)) { t_0 = tGen_2;
					yield return t_0;} } }
				}
			}
			/// <summary>
			/// Writes, for example, (SqlForeignKeyReferencesSpecification _: ((@`_.ColumnReference`
			/// :X)&amp;(@`_.ReferencedTableAndColumns` :Y)&amp;(@`_.Options` :Z))), where X, Y and
			/// Z are the text that each sub-matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlForeignKeyReferencesSpecification _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnReference` :");
				ColumnReferencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReferencedTableAndColumns` :");
				ReferencedTableAndColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
