/*
 * Matches an OraFieldDefinitionTrimSpec node by type and by its single Trim atom, which is always
 * passed to the matcher the constructor receives. Match returns either the Trim result combined
 * into a success or the failing Trim result itself. MultiMatchCompound yields one state per
 * binding the Trim matcher produces. The pattern renders as (OraFieldDefinitionTrimSpec _:
 * ((@`_.Trim` :…))).
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG;

public abstract partial class MatcherProcessor: BaseMatcherProcessor {
	public class OraFieldDefinitionTrimSpecMatcher: BaseTypeMatcher {
		private IMatcher TrimPropMatcher;
		public OraFieldDefinitionTrimSpecMatcher(
				IMatcher TrimPropMatcher) {
			this.TrimPropMatcher = TrimPropMatcher;
		}
		public override IMatchResult Match(ICompound compound) {
			IMatchResult res;
			if (compound is OraFieldDefinitionTrimSpec @OraFieldDefinitionTrimSpec) {
				res = new MatchResult(true);
				IMatchResult aux;
				aux = TrimPropMatcher.MatchAtom(@OraFieldDefinitionTrimSpec.Trim);
				if (!aux.Success) {
					return aux;
				}
				res = res.Combine(aux);
			}
			else {
				res = MatchResult.Fail;
			}
			return res;
		}
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
			var retBs = currBs;
			if (compound is OraFieldDefinitionTrimSpec @OraFieldDefinitionTrimSpec) {
				// If the Trim matcher produces no binding, nothing is yielded.
				foreach (var trim in TrimPropMatcher.MultiMatchAtom(@OraFieldDefinitionTrimSpec.Trim, retBs, ctxt)) {
					retBs = trim;
					yield return retBs;
				}
			}
		}
		public override void GenerateMatchinePattern(StringBuilder builder) {
			builder.Append("(");
			builder.Append("OraFieldDefinitionTrimSpec _");
			builder.Append(": (" );
			builder.Append("(" );
			builder.Append("@`_.Trim` :");
			this.TrimPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")" );
			builder.Append(")" );
			builder.Append(")" );
		}
	}
}
