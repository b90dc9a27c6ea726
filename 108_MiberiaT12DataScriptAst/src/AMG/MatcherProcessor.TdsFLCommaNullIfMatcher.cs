/*
 * Matches a TdsFLCommaNullIf node on an optional Equals atom followed by a required Value atom.
 * Match stops at the first failing property. MultiMatchCompound nests the Value alternatives
 * inside each Equals alternative, threading the running result from one to the next.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLCommaNullIfMatcher: BaseTypeMatcher {
			private OptionMatcher EqualsPropMatcher;
			private IMatcher ValuePropMatcher;
			public TdsFLCommaNullIfMatcher(OptionMatcher EqualsPropMatcher,IMatcher ValuePropMatcher) {
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLCommaNullIf) {
					TdsFLCommaNullIf c = (TdsFLCommaNullIf)compound;
					mr = new MatchResult(true);
					IMatchResult cmrEqualsProp;
					// Presence must agree. If Equals is present and the matcher is specified, the
					// inner matcher is used; if both are absent, the step counts as a neutral
					// success. Presence on one side only fails, for example a node with Equals
					// against a matcher that leaves it unspecified.
					if (c.Equals.HasValue && EqualsPropMatcher.Specified) { 
						cmrEqualsProp = EqualsPropMatcher.Matcher.MatchAtom(c.Equals.Value);
					} else if (!c.Equals.HasValue && !EqualsPropMatcher.Specified) { 
						cmrEqualsProp = new MatchResult(true);
					} else { cmrEqualsProp = MatchResult.Fail; }
					if(!cmrEqualsProp.Success) { return cmrEqualsProp; }
					mr = mr.Combine(cmrEqualsProp);
					IMatchResult cmrValueProp = ValuePropMatcher.MatchAtom(c.Value);
					if(!cmrValueProp.Success) { return cmrValueProp; }
					mr = mr.Combine(cmrValueProp);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLCommaNullIf) {
					TdsFLCommaNullIf c = (TdsFLCommaNullIf)compound;
					IEnumerable<IMatchResult> mr0s;
					if (c.Equals.HasValue && EqualsPropMatcher.Specified) { 
						mr0s = EqualsPropMatcher.Matcher.MultiMatchAtom(c.Equals.Value, nextBs, ctxt);	
					} else if (!c.Equals.HasValue && !EqualsPropMatcher.Specified) { 
						mr0s = MatchResult.SingleElementSequence(nextBs);
					} else { yield break; }
					foreach (IMatchResult mr0 in mr0s) {
						nextBs = mr0;
						// Value is matched starting from the result left by Equals, so each Equals
						// result yields as many results as Value accepts from it.
						foreach (IMatchResult mr1 in ValuePropMatcher.MultiMatchAtom(c.Value, nextBs, ctxt)) {
							nextBs = mr1;
							yield return nextBs;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLCommaNullIf _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.Equals` :");
				EqualsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
