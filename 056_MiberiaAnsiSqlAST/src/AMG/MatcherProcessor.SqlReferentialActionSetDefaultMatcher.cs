/*
 * Matches a SqlReferentialActionSetDefault node purely by its type. Match answers with a new
 * success or MatchResult.Fail. MultiMatchCompound passes currBs through once for a matching node
 * and yields nothing otherwise. GenerateMatchinePattern writes (SqlReferentialActionSetDefault _),
 * and the parameterless constructor holds no state.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public class SqlReferentialActionSetDefaultMatcher : BaseTypeMatcher {
			public SqlReferentialActionSetDefaultMatcher() {
			}
			public override IMatchResult Match(ICompound compound) {
				return ((compound is SqlReferentialActionSetDefault)) ? new MatchResult(true) : MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlReferentialActionSetDefault c)) {
					yield return t_0;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferentialActionSetDefault _");
				builder.Append(")");
			}
		}
	}
}
