/*
 * Matches OraFieldDefinitionIgnoreChars nodes by type alone, since this matcher holds no property
 * matchers. Match succeeds for that type and fails for anything else. MultiMatchCompound yields
 * the incoming binding state unchanged exactly once, or yields nothing. The pattern text is
 * (OraFieldDefinitionIgnoreChars _).
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionIgnoreCharsMatcher: BaseTypeMatcher {
		public OraFieldDefinitionIgnoreCharsMatcher() {
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionIgnoreChars @OraFieldDefinitionIgnoreChars) {
				res = new MatchResult(true);
			}
			else {
				res = MatchResult.Fail;
			}
			return res;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionIgnoreChars @OraFieldDefinitionIgnoreChars) {
				yield return retBs;
			}
		}
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionIgnoreChars _");
			builder.Append(")" );
		}
	}
}
