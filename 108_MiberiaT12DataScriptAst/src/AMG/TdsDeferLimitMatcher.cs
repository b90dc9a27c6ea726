/*
 * Matches TdsDeferLimit nodes field by field: optional Equals, required N1, optional Comma,
 * required N2. Match stops at the first field that fails and otherwise combines all four results.
 * MultiMatchCompound nests one loop per field, so every result from one field becomes the input
 * bindings for the next, and a full binding set is yielded only after N2. GenerateMatchinePattern
 * writes the four field patterns joined by & in that same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public class TdsDeferLimitMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Equals and Comma are optional on the node, so their matchers carry a Specified flag
			/// that must agree with the field's HasValue. N1 and N2 always have a value and use
			/// plain matchers.
			/// </summary>
			private OptionMatcher EqualsPropMatcher;
			
			private IMatcher N1PropMatcher;
			
			private OptionMatcher CommaPropMatcher;
			
			private IMatcher N2PropMatcher;
			


			public TdsDeferLimitMatcher(OptionMatcher EqualsPropMatcher, IMatcher N1PropMatcher, OptionMatcher CommaPropMatcher, IMatcher N2PropMatcher)
			{
				this.EqualsPropMatcher = EqualsPropMatcher;
				this.N1PropMatcher = N1PropMatcher;
				this.CommaPropMatcher = CommaPropMatcher;
				this.N2PropMatcher = N2PropMatcher;
			}


			public override IMatchResult Match(ICompound compound) 
			{	
				// A node of another type fails without any field being inspected.
				if (compound is TdsDeferLimit)
				{
					TdsDeferLimit c = (TdsDeferLimit)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// If Equals is present but not specified, or specified but absent, the result
					// is Fail. If both are absent, the result is success with nothing new bound.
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
					
					if (!fieldMatch.Success)
					{
						return fieldMatch;
					}
					ret = ret.Combine(fieldMatch);
					
					// N1 is checked only after Equals has passed. The field order here matches the
					// nesting in MultiMatchCompound.
					fieldMatch = this.N1PropMatcher.MatchAtom(c.N1);
					if (!fieldMatch.Success)
					{
						return fieldMatch;
					}
					ret = ret.Combine(fieldMatch);
					
					// Comma follows the same presence rule as Equals. For example, a node with a
					// Comma against a pattern with no Comma matcher fails here, even if N1
					// matched.
					if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
					{
						fieldMatch = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
					}
					else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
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
					
					fieldMatch = this.N2PropMatcher.MatchAtom(c.N2);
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
				if (compound is TdsDeferLimit)
				{
					TdsDeferLimit c = (TdsDeferLimit)compound;

					IEnumerable<IMatchResult> col1;
					// A mismatch in Equals presence ends the enumeration before anything is
					// yielded.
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

					foreach (IMatchResult cp1 in col1)
					{
						currBs2 = cp1;
						
						// currBs2 now holds one Equals binding set, and N1 matching starts from
						// it.
						foreach (IMatchResult cp2 in this.N1PropMatcher.MultiMatchAtom(c.N1, currBs2, ctxt))
						{
							currBs2 = cp2;

							IEnumerable<IMatchResult> col2;
							if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
							{
								col2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, currBs2, ctxt);
							}
							else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
							{
								col2 = MatchResult.SingleElementSequence(currBs2);
							}
							else
							{
								// Comma presence does not depend on the loop, so a mismatch here
								// stops the whole sequence, including results left over from
								// earlier N1 candidates.
								yield break;
							}

							foreach (IMatchResult cp3 in col2)
							{
								currBs2 = cp3;
								
								// Each finished path through all four fields is yielded. For
								// example, 1 Equals result, 2 N1 results, 1 Comma result and 2 N2
								// results give 4 binding sets.
								foreach (IMatchResult cp4 in this.N2PropMatcher.MultiMatchAtom(c.N2, currBs2, ctxt))
								{
									currBs2 = cp4;
									yield return currBs2;
								}
							}
						}
					}
				}
			}
			


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the shape (TdsDeferLimit _: ((@`_.Equals` :..)&(@`_.N1`
				// :..)&(@`_.Comma` :..)&(@`_.N2` :..))).
				builder.Append("(");
				
				// Type descriminator
				builder.Append("TdsDeferLimit _");
				
				// Component matches
				builder.Append(": (");
								
				builder.Append("(");
				
				builder.Append("@`_.Equals` :");
				EqualsPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.N1` :");
				N1PropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.Comma` :");
				CommaPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.N2` :");
				N2PropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append(")");
				
				
				builder.Append(")");
			}
			
		}
	}
}
