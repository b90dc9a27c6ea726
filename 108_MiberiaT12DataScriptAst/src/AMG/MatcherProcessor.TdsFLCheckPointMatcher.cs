/*
 * Matches a TdsFLCheckPoint node by passing its Integer property to one injected matcher. Match
 * asks for a single result, MultiMatchCompound enumerates alternative results lazily, and
 * GenerateMatchinePattern renders the equivalent pattern text.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLCheckPointMatcher: BaseTypeMatcher {
			private IMatcher IntegerPropMatcher;
			public TdsFLCheckPointMatcher(IMatcher IntegerPropMatcher) {
				this.IntegerPropMatcher = IntegerPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLCheckPoint) {
					TdsFLCheckPoint c = (TdsFLCheckPoint)compound;
					mr = new MatchResult(true);
					IMatchResult cmrIntegerProp = IntegerPropMatcher.MatchCompound(c.Integer);
					// A failing child result is returned as it is, not replaced by
					// MatchResult.Fail, so whatever the child reports reaches the caller.
					if(!cmrIntegerProp.Success) { return cmrIntegerProp; }
					mr = mr.Combine(cmrIntegerProp);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLCheckPoint) {
					TdsFLCheckPoint c = (TdsFLCheckPoint)compound;
					// Each result of the Integer matcher is passed straight through. A node that
					// is not a TdsFLCheckPoint, or a child with no results, yields an empty
					// sequence.
					foreach (IMatchResult mr in IntegerPropMatcher.MultiMatchCompound(c.Integer, nextBs, ctxt)) {
						nextBs = mr;
						yield return nextBs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLCheckPoint _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.Integer` :");
				IntegerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
