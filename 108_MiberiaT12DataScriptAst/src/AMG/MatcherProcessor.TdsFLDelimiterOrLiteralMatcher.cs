/*
 * Matches a TdsFLDelimiterOrLiteral node whose DelimiterOrL property is a two-way choice. Match
 * requires the node's Kind to equal the ChoiceMatcher's Kind. It then matches Value1 as an atom
 * for Kind 1 or Value2 as a compound for Kind 2; any other Kind, or a mismatch, gives Fail.
 */
using System.Dynamic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public partial class TdsFLDelimiterOrLiteralMatcher: BaseTypeMatcher {
			private ChoiceMatcher DelimiterOrLPropMatcher;
			public TdsFLDelimiterOrLiteralMatcher(ChoiceMatcher DelimiterOrLPropMatcher) {
				this.DelimiterOrLPropMatcher = DelimiterOrLPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLDelimiterOrLiteral) {
					TdsFLDelimiterOrLiteral c = (TdsFLDelimiterOrLiteral)compound;
					mr = new MatchResult(true);
					IMatchResult Tmr;
					if(c.DelimiterOrL.Kind == DelimiterOrLPropMatcher.Kind) {
						if(c.DelimiterOrL.Kind == 1) { 
							Tmr = DelimiterOrLPropMatcher.Matcher.MatchAtom(c.DelimiterOrL.Value1);
						} else if(c.DelimiterOrL.Kind == 2) { 
							Tmr = DelimiterOrLPropMatcher.Matcher.MatchCompound(c.DelimiterOrL.Value2);
						} else Tmr = MatchResult.Fail;
					} else Tmr = MatchResult.Fail;
					// A failure is returned exactly as the inner matcher reported it.
					if(!Tmr.Success) { return Tmr; }
					mr = mr.Combine(Tmr);
				} else mr = MatchResult.Fail;
				return mr;
			}

		}

	}

}
