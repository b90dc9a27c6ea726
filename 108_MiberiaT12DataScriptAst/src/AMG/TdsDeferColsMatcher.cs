/*
 * Matches TdsDeferCols nodes against a pattern made of two property matchers: one for the optional
 * Equals field and one for the required N field. Match checks both fields once and returns a
 * single combined result. MultiMatchCompound lists every binding set it can reach by passing the
 * running result through Equals and then N. GenerateMatchinePattern writes the same pattern out as
 * text. Both matching paths check the fields in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public partial class TdsDeferColsMatcher: BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound) 
			{	
				// Any other node type fails at once, before any field is looked at.
				if (compound is TdsDeferCols)
				{
					TdsDeferCols c = (TdsDeferCols)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// Rule for the optional field: a present value needs a specified matcher and
					// is handed to it. An absent value needs an unspecified matcher and counts as
					// success. Any mix fails, such as Equals present while the pattern leaves it
					// out.
					if (c.Equals.HasValue && this.EqualsPropMatcher.Specified)
					{
						fieldMatch = this.EqualsPropMatcher.Matcher.MatchAtom(c.Equals.Value);
					}
					else if (!c.Equals.HasValue && !this.EqualsPropMatcher.Specified)
					{
						fieldMatch = new MatchResult(true);
					}
					else
					{
						fieldMatch = MatchResult.Fail;
					}
					
					// The field's own failing result is returned instead of ret, and N is never
					// checked.
					if (!fieldMatch.Success)
					{
						return fieldMatch;
					}
					ret = ret.Combine(fieldMatch);
					
					fieldMatch = this.NPropMatcher.MatchAtom(c.N);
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
				if (compound is TdsDeferCols)
				{
					TdsDeferCols c = (TdsDeferCols)compound;

					IEnumerable<IMatchResult> col1;
					if (c.Equals.HasValue && this.EqualsPropMatcher.Specified)
					{
						col1 = this.EqualsPropMatcher.Matcher.MultiMatchAtom(c.Equals.Value, currBs2, ctxt);
					}
					else if (!c.Equals.HasValue && !this.EqualsPropMatcher.Specified)
					{
						col1 = MatchResult.SingleElementSequence(currBs2);
					}
					else
					{
						yield break;
					}
					// Each Equals result is the starting point for matching N. So 2 Equals results
					// with 3 N results each give 6 binding sets, in Equals-major order.
					foreach (IMatchResult cp1 in col1)
					{
						currBs2 = cp1;
						
						foreach (IMatchResult cp2 in this.NPropMatcher.MultiMatchAtom(c.N, currBs2, ctxt))
						{
							currBs2 = cp2;
							yield return currBs2;
						}
					}
				}
			}


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the shape (TdsDeferCols _: ((@`_.Equals` :P1)&(@`_.N` :P2))), where
				// P1 and P2 are written by the property matchers.
				builder.Append("(");
				
				// Type descriminator
				builder.Append("TdsDeferCols _");
				
				// Component matches
				builder.Append(": (");
								
				builder.Append("(");
				
				builder.Append("@`_.Equals` :");
				EqualsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.N` :");
				NPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				
				builder.Append(")");
				
				
				builder.Append(")");
			}
			
		}
	}
}
