/*
 * Matches OraFieldDefinitionReject nodes purely by type. Match succeeds for that type and fails
 * otherwise. MultiMatchCompound yields the incoming binding state once unchanged, or nothing for
 * other types. The pattern text is (OraFieldDefinitionReject _).
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionRejectMatcher: BaseTypeMatcher {
		public OraFieldDefinitionRejectMatcher() {
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionReject @OraFieldDefinitionReject) {
				res = new MatchResult(true);
			}
			else {
				res = MatchResult.Fail;
			}
			return res;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionReject @OraFieldDefinitionReject) {
				yield return retBs;
			}
		}
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionReject _");
			builder.Append(")" );
		}
	}
}
