/*
 * Matches a TdsFLDateForm node by its IntegerDateOrAnsidate property, which is treated as an atom.
 * Match asks the injected matcher for one result. MultiMatchCompound enumerates the matcher's
 * alternatives, starting from the caller's current result. GenerateMatchinePattern emits the
 * corresponding pattern text.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLDateFormMatcher: BaseTypeMatcher {
			private IMatcher IntegerDateOrAnsidatePropMatcher;
			public TdsFLDateFormMatcher(IMatcher IntegerDateOrAnsidatePropMatcher) {
				this.IntegerDateOrAnsidatePropMatcher = IntegerDateOrAnsidatePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLDateForm) {
					TdsFLDateForm c = (TdsFLDateForm)compound;
					mr = new MatchResult(true);
					IMatchResult cmrIntegerDateOrAnsidateProp = IntegerDateOrAnsidatePropMatcher.MatchAtom(c.IntegerDateOrAnsidate);
					// Stops at the child's failure and returns that result itself rather than a
					// combined one.
					if(!cmrIntegerDateOrAnsidateProp.Success) { return cmrIntegerDateOrAnsidateProp; }
					mr = mr.Combine(cmrIntegerDateOrAnsidateProp);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLDateForm) {
					TdsFLDateForm c = (TdsFLDateForm)compound;
					// Results are yielded lazily, one per child alternative. A node of another
					// type gives no results.
					foreach (IMatchResult mr in IntegerDateOrAnsidatePropMatcher.MultiMatchAtom(c.IntegerDateOrAnsidate, nextBs, ctxt)) {
						nextBs = mr;
						yield return nextBs;
					}
				}
			}
			/// <summary>
			/// Wraps the child pattern as "(TdsFLDateForm _: ((@`_.IntegerDateOrAnsidate` :
			/// ...)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLDateForm _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.IntegerDateOrAnsidate` :");
				IntegerDateOrAnsidatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
