/*
 * Matches a SqlMatchMatchType node by checking its single MatchAlias atom with one sub-matcher.
 * Match folds that sub-result into a new success or returns its failure unchanged.
 * MultiMatchCompound yields one result for each way the alias matches, given the incoming
 * bindings. A node of any other type gets MatchResult.Fail or an empty sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	[ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlMatchMatchTypeMatcher : BaseTypeMatcher {
			private IMatcher MatchAliasPropMatcher;
			public SqlMatchMatchTypeMatcher(IMatcher MatchAliasPropMatcher) {
				this.MatchAliasPropMatcher = MatchAliasPropMatcher;
			}
			public override IMatchResult Match(ICompound compound) {
				if ((compound is SqlMatchMatchType t)) {
					IMatchResult tmpBs;
					var t_0 = new MatchResult(true);
					// MatchAlias is checked with MatchAtom rather than MatchCompound, unlike the
					// table and period properties matched elsewhere here.
					tmpBs = MatchAliasPropMatcher.MatchAtom(t.MatchAlias);
					if ((!(tmpBs.Success))) { return tmpBs; }
					t_0 = t_0.Combine(tmpBs);

					return t_0;

				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlMatchMatchType c)) {
					foreach (var tGen_0 in MatchAliasPropMatcher.MultiMatchAtom(c.MatchAlias, t_0, ctxt)) { t_0 = tGen_0;
					yield return t_0;}
				}
			}
			/// <summary>
			/// Produces (SqlMatchMatchType _: ((@`_.MatchAlias` :X))), where X is whatever the
			/// alias matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlMatchMatchType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.MatchAlias` :");
				MatchAliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
