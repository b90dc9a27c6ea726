/*
 * Matches OraFieldDefinitionMissing nodes by type only, as there are no properties to check. Match
 * succeeds for that type and fails otherwise. MultiMatchCompound passes the incoming binding state
 * through once, or yields nothing for other types. The rendered pattern is
 * (OraFieldDefinitionMissing _).
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionMissingMatcher: BaseTypeMatcher {
		public OraFieldDefinitionMissingMatcher() {
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionMissing @OraFieldDefinitionMissing) {
				res = new MatchResult(true);
			}
			else {
				res = MatchResult.Fail;
			}
			return res;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionMissing @OraFieldDefinitionMissing) {
				yield return retBs;
			}
		}
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionMissing _");
			builder.Append(")" );
		}
	}
}
