/*
 * Matches a SqlReferentialActionSetNull node by type only, with no sub-matchers and no stored
 * state. For a matching node, Match returns a new success and MultiMatchCompound yields currBs
 * once without adding bindings. Other nodes get MatchResult.Fail or an empty sequence.
 * GenerateMatchinePattern writes (SqlReferentialActionSetNull _).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlReferentialActionSetNullMatcher : BaseTypeMatcher {
			public SqlReferentialActionSetNullMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				return ((compound is SqlReferentialActionSetNull)) ? new MatchResult(true) : MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlReferentialActionSetNull c)) {
					yield return t_0;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferentialActionSetNull _");
				builder.Append(")");
			}
		}
	}
}
