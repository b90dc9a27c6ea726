/*
 * Matches a TdsFLCheckPointOrIndicators node, whose single property is a two-way choice tagged by
 * Kind, against a ChoiceMatcher that expects one particular Kind. Match and MultiMatchCompound
 * both first require the node's Kind to equal the matcher's, then dispatch on it. Kind 1 holds a
 * compound in Value1; Kind 2 holds an atom in Value2.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLCheckPointOrIndicatorsMatcher: BaseTypeMatcher {
			private ChoiceMatcher CheckpointOrIndicatorsPropMatcher;
			public TdsFLCheckPointOrIndicatorsMatcher(ChoiceMatcher CheckpointOrIndicatorsPropMatcher) {
				this.CheckpointOrIndicatorsPropMatcher = CheckpointOrIndicatorsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLCheckPointOrIndicators) {
					TdsFLCheckPointOrIndicators c = (TdsFLCheckPointOrIndicators)compound;
					mr = new MatchResult(true);
					IMatchResult Tmr;
					// A Kind mismatch gives Fail without consulting the inner matcher, and so do
					// equal Kinds outside 1 and 2. For example, a node of Kind 2 against a matcher
					// of Kind 1 fails here.
					if(c.CheckpointOrIndicators.Kind == CheckpointOrIndicatorsPropMatcher.Kind) {
						if(c.CheckpointOrIndicators.Kind == 1) { 
							Tmr = CheckpointOrIndicatorsPropMatcher.Matcher.MatchCompound(c.CheckpointOrIndicators.Value1);
						} else if(c.CheckpointOrIndicators.Kind == 2) { 
							Tmr = CheckpointOrIndicatorsPropMatcher.Matcher.MatchAtom(c.CheckpointOrIndicators.Value2);
						} else Tmr = MatchResult.Fail;
					} else Tmr = MatchResult.Fail;
					if(!Tmr.Success) { return Tmr; }
					mr = mr.Combine(Tmr);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLCheckPointOrIndicators) {
					TdsFLCheckPointOrIndicators c = (TdsFLCheckPointOrIndicators)compound;
					// When the Kinds differ this block is skipped and the sequence is empty. That
					// is the same outcome as the yield break for an unknown Kind below.
					if(c.CheckpointOrIndicators.Kind == CheckpointOrIndicatorsPropMatcher.Kind) {
						IEnumerable<IMatchResult> mrs;
						if (c.CheckpointOrIndicators.Kind == 1) { 
							
								mrs = CheckpointOrIndicatorsPropMatcher.Matcher.MultiMatchCompound(c.CheckpointOrIndicators.Value1, nextBs, ctxt);
						} else if (c.CheckpointOrIndicators.Kind == 2) { 
							
									mrs = CheckpointOrIndicatorsPropMatcher.Matcher.MultiMatchAtom(c.CheckpointOrIndicators.Value2, nextBs, ctxt);
						} else { yield break; }
						foreach (IMatchResult mr in mrs) {
							nextBs = mr;
							yield return nextBs;
						}
					}
				}
			}
			/// <summary>
			/// Renders "(TdsFLCheckPointOrIndicators _: ((@`_.CheckpointOrIndicators` : ...)))",
			/// with the choice matcher filling in the inner pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLCheckPointOrIndicators _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.CheckpointOrIndicators` :");
				CheckpointOrIndicatorsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
