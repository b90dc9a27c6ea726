/*
 * Matches a SqlReferentialActionRestrict node by its type alone, since there are no properties to
 * check. Match returns a new success or MatchResult.Fail. MultiMatchCompound yields the incoming
 * bindings once, unchanged, or nothing for other types. GenerateMatchinePattern prints
 * (SqlReferentialActionRestrict _).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {
		public partial class SqlReferentialActionRestrictMatcher : BaseTypeMatcher {
			public override IMatchResult Match(ICompound compound) {
				return ((compound is SqlReferentialActionRestrict)) ? new MatchResult(true) : MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
				var t_0 = currBs;
				if ((compound is SqlReferentialActionRestrict c)) {
					yield return t_0;
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
				builder.Append("(");
				builder.Append("SqlReferentialActionRestrict _");
				builder.Append(")");
			}
		}
	}
}
