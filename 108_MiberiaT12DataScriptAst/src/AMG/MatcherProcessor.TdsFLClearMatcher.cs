/*
 * Matches TdsFLClear nodes by type alone, since the node carries no properties to check. Match
 * succeeds, and MultiMatchCompound yields the incoming result unchanged exactly once; any other
 * node fails or yields nothing. The pattern text is just the type name with the _ binder.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLClearMatcher: BaseTypeMatcher {
			public TdsFLClearMatcher() {
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLClear) {
					TdsFLClear c = (TdsFLClear)compound;
					mr = new MatchResult(true);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLClear) {
					TdsFLClear c = (TdsFLClear)compound;
					yield return nextBs;
				} else { yield break; }
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLClear _");
				builder.Append(")");
			}

			
		}

	}

}
