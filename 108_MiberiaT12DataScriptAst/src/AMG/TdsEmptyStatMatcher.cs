/*
 * Matches TdsEmptyStat nodes, whose only field is an optional Point. Match and MultiMatchCompound
 * both require the node's Point presence to agree with the pattern's Specified flag and hand a
 * present value to the inner matcher. GenerateMatchinePattern writes the one-field pattern as
 * text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public class TdsEmptyStatMatcher: BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher;
			


			public TdsEmptyStatMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}


			public override IMatchResult Match(ICompound compound) 
			{	
				// Any other node type fails, even if it has a Point.
				if (compound is TdsEmptyStat)
				{
					TdsEmptyStat c = (TdsEmptyStat)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// Present and specified means delegate, absent and unspecified means success,
					// and a mix fails. For example, a node with no Point against a pattern that
					// names one gives Fail.
					if (c.Point.HasValue && this.PointPropMatcher.Specified)
					{
						fieldMatch = this.PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
					}
					else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					{
						fieldMatch = new MatchResult(true);
					}
					else
					{
						fieldMatch = MatchResult.Fail;
					}
					
					if (!fieldMatch.Success)
					{
						return fieldMatch;
					}
					ret = ret.Combine(fieldMatch);
					
					
					
					return ret;
				}
				else
				{
					return MatchResult.Fail;
				}
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult currBs2 = currBs;
				if (compound is TdsEmptyStat)
				{
					TdsEmptyStat c = (TdsEmptyStat)compound;

					IEnumerable<IMatchResult> col1;
					// An option mismatch gives an empty sequence. Otherwise the sequence is either
					// the inner matcher's results or just the incoming currBs.
					if (c.Point.HasValue && this.PointPropMatcher.Specified)
					{
						col1 = this.PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, currBs2, ctxt);
					}
					else if (!c.Point.HasValue && !this.PointPropMatcher.Specified)
					{
						col1 = MatchResult.SingleElementSequence(currBs2);
					}
					else
					{
						yield break;
					}

					// Point is the only field, so each result it gives is a complete binding set
					// and is yielded as is.
					foreach (IMatchResult cp1 in col1)
					{
						currBs2 = cp1;
						yield return currBs2;
					}
				}
			}


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the shape (TdsEmptyStat _: ((@`_.Point` :P))), where P is written
				// by the Point option matcher.
				builder.Append("(");
				
				// Type descriminator
				builder.Append("TdsEmptyStat _");
				
				// Component matches
				builder.Append(": (");
								
				builder.Append("(");
				
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				
				builder.Append(")");
				
				
				builder.Append(")");
			}
			
		}
	}
}
