/*
 * Matches a SqlReferencesSpecification node by its referenced table and columns and its option
 * sequence. These are the same two properties that SqlForeignKeyReferencesSpecificationMatcher
 * checks after its optional column reference. Match stops at the first failing property and folds
 * the successes together. MultiMatchCompound feeds every table-and-columns alternative into the
 * options matcher and yields each combined result, and GenerateMatchinePattern prints the matching
 * pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlReferencesSpecificationMatcher : BaseTypeMatcher {
			private IMatcher ReferencedTableAndColumnsPropMatcher;
			private ISeqMatcher< ISqlColumnDefinitionOption> OptionsPropMatcher;
			public SqlReferencesSpecificationMatcher(IMatcher ReferencedTableAndColumnsPropMatcher,ISeqMatcher< ISqlColumnDefinitionOption> OptionsPropMatcher) {
				this.ReferencedTableAndColumnsPropMatcher = ReferencedTableAndColumnsPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if ((compound is SqlReferencesSpecification t)) {
					IMatchResult tmpBs;
					var t_0 = new MatchResult(true);
					tmpBs = ReferencedTableAndColumnsPropMatcher.MatchCompound(t.ReferencedTableAndColumns);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);


					// The option sequence is matched from index 0, and only after the table and
					// columns have matched.
					tmpBs = OptionsPropMatcher.Match(0, t.Options);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					return t_0;

				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlReferencesSpecification c)) {
					foreach (var tGen_0 in ReferencedTableAndColumnsPropMatcher.MultiMatchCompound(c.ReferencedTableAndColumns, t_0, ctxt)) { t_0 = tGen_0;
					// Options are tried against each table-and-columns alternative in turn, so 2
					// table alternatives and 2 option alternatives yield up to 4 results.
					foreach (var tGen_1 in OptionsPropMatcher.MultiMatch(0, c.Options, t_0, ctxt)) { t_0 = tGen_1;
					yield return t_0;} }
				}
			}
			/// <summary>
			/// Output is (SqlReferencesSpecification _: ((@`_.ReferencedTableAndColumns`
			/// :X)&amp;(@`_.Options` :Y))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferencesSpecification _");
				builder.Append(": (");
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
