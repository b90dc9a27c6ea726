/*
 * Matches a SqlReferencePeriodSpecification node through one compound sub-matcher applied to its
 * ApplicationTimePeriodName. Match folds the sub-result into a new success and returns a failure
 * unchanged. MultiMatchCompound passes the incoming bindings to the sub-matcher and yields each
 * result it produces. GenerateMatchinePattern prints the corresponding pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlReferencePeriodSpecificationMatcher : BaseTypeMatcher {
			private IMatcher ApplicationTimePeriodNamePropMatcher;
			public SqlReferencePeriodSpecificationMatcher(IMatcher ApplicationTimePeriodNamePropMatcher) {
				this.ApplicationTimePeriodNamePropMatcher = ApplicationTimePeriodNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if ((compound is SqlReferencePeriodSpecification t)) {
					IMatchResult tmpBs;
					var t_0 = new MatchResult(true);
					tmpBs = ApplicationTimePeriodNamePropMatcher.MatchCompound(t.ApplicationTimePeriodName);
					if ((!(tmpBs.Success))) { return tmpBs; }
					// Folding into t_0, which starts as a plain success, gives the same result
					// shape as matchers that have several properties.
					t_0 = t_0.Combine(tmpBs);

					return t_0;

				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				// For a node of another type the loop is never reached, so the sequence is empty
				// rather than holding a failure result.
				var t_0 = currBs;
				if ((compound is SqlReferencePeriodSpecification c)) {
					foreach (var tGen_0 in ApplicationTimePeriodNamePropMatcher.MultiMatchCompound(c.ApplicationTimePeriodName, t_0, ctxt)) { t_0 = tGen_0;
					yield return t_0;}
				}
			}
			/// <summary>
			/// Output is (SqlReferencePeriodSpecification _: ((@`_.ApplicationTimePeriodName`
			/// :X))).
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferencePeriodSpecification _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ApplicationTimePeriodName` :");
				ApplicationTimePeriodNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
