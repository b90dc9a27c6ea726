/*
 * Matches a TdsFLDefineStatement node on three properties in a fixed order: the required
 * DefineKeyword atom, then the optional FieldNameSequence and DefineAssign compounds. Match runs
 * them once and stops at the first failure. MultiMatchCompound nests one loop per property, so
 * every combination of child alternatives is yielded, each starting from the result left by the
 * previous property. GenerateMatchinePattern writes the properties in that same order, joined by
 * &.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLDefineStatementMatcher: BaseTypeMatcher {
			private IMatcher DefineKeywordPropMatcher;
			/// <summary>
			/// These option matchers carry a Specified flag and an inner Matcher. Specified must
			/// agree with whether the node's value is present.
			/// </summary>
			private OptionMatcher FieldNameSequencePropMatcher;
			private OptionMatcher DefineAssignPropMatcher;
			public TdsFLDefineStatementMatcher(IMatcher DefineKeywordPropMatcher,OptionMatcher FieldNameSequencePropMatcher,OptionMatcher DefineAssignPropMatcher) {
				this.DefineKeywordPropMatcher = DefineKeywordPropMatcher;
				this.FieldNameSequencePropMatcher = FieldNameSequencePropMatcher;
				this.DefineAssignPropMatcher = DefineAssignPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLDefineStatement) {
					TdsFLDefineStatement c = (TdsFLDefineStatement)compound;
					mr = new MatchResult(true);
					IMatchResult cmrDefineKeywordProp = DefineKeywordPropMatcher.MatchAtom(c.DefineKeyword);
					if(!cmrDefineKeywordProp.Success) { return cmrDefineKeywordProp; }
					mr = mr.Combine(cmrDefineKeywordProp);
					IMatchResult cmrFieldNameSequenceProp;
					// If both are present, the inner matcher is used; if both are absent, the step
					// is a neutral success; presence on one side only fails. For example, a
					// statement with no field names, matched against a specified
					// FieldNameSequence, fails here before DefineAssign is checked.
					if (c.FieldNameSequence.HasValue && FieldNameSequencePropMatcher.Specified) { 
						cmrFieldNameSequenceProp = FieldNameSequencePropMatcher.Matcher.MatchCompound(c.FieldNameSequence.Value);
					} else if (!c.FieldNameSequence.HasValue && !FieldNameSequencePropMatcher.Specified) { 
						cmrFieldNameSequenceProp = new MatchResult(true);
					} else { cmrFieldNameSequenceProp = MatchResult.Fail; }
					if(!cmrFieldNameSequenceProp.Success) { return cmrFieldNameSequenceProp; }
					mr = mr.Combine(cmrFieldNameSequenceProp);
					IMatchResult cmrDefineAssignProp;
					if (c.DefineAssign.HasValue && DefineAssignPropMatcher.Specified) { 
						cmrDefineAssignProp = DefineAssignPropMatcher.Matcher.MatchCompound(c.DefineAssign.Value);
					} else if (!c.DefineAssign.HasValue && !DefineAssignPropMatcher.Specified) { 
						cmrDefineAssignProp = new MatchResult(true);
					} else { cmrDefineAssignProp = MatchResult.Fail; }
					if(!cmrDefineAssignProp.Success) { return cmrDefineAssignProp; }
					mr = mr.Combine(cmrDefineAssignProp);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLDefineStatement) {
					TdsFLDefineStatement c = (TdsFLDefineStatement)compound;
					// Each DefineKeyword alternative starts one pass over the optional properties.
					// With one keyword result, two FieldNameSequence results and one DefineAssign
					// result, two results are yielded.
					foreach (IMatchResult mr0 in DefineKeywordPropMatcher.MultiMatchAtom(c.DefineKeyword, nextBs, ctxt)) {
						nextBs = mr0;
						IEnumerable<IMatchResult> mr1s;
						if (c.FieldNameSequence.HasValue && FieldNameSequencePropMatcher.Specified) { 
							mr1s = FieldNameSequencePropMatcher.Matcher.MultiMatchCompound(c.FieldNameSequence.Value, nextBs, ctxt);	
						} else if (!c.FieldNameSequence.HasValue && !FieldNameSequencePropMatcher.Specified) { 
							mr1s = MatchResult.SingleElementSequence(nextBs);
						} else { yield break; }
						foreach (IMatchResult mr1 in mr1s) {
							nextBs = mr1;
							IEnumerable<IMatchResult> mr2s;
							if (c.DefineAssign.HasValue && DefineAssignPropMatcher.Specified) { 
								mr2s = DefineAssignPropMatcher.Matcher.MultiMatchCompound(c.DefineAssign.Value, nextBs, ctxt);	
							} else if (!c.DefineAssign.HasValue && !DefineAssignPropMatcher.Specified) { 
								mr2s = MatchResult.SingleElementSequence(nextBs);
							} else { yield break; }
							foreach (IMatchResult mr2 in mr2s) {
								nextBs = mr2;
								yield return nextBs;
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLDefineStatement _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.DefineKeyword` :");
				DefineKeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.FieldNameSequence` :");
				FieldNameSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("("); 
				builder.Append("@`_.DefineAssign` :");
				DefineAssignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
