/*
 * Matches TdsEchoreq nodes. All three of their fields are optional: Point, Set and
 * EchoreqParameters. Each field passes only when the node's HasValue agrees with the pattern's
 * Specified flag, and a present value is then handed to the inner matcher. Match stops at the
 * first failing field and otherwise combines all results. MultiMatchCompound nests one loop per
 * field, so a binding set from Point feeds Set, then EchoreqParameters, and only complete sets are
 * yielded. GenerateMatchinePattern writes the three field patterns in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public class TdsEchoreqMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Each field has an OptionMatcher. The Specified flag records whether the pattern
			/// expects the field at all, and Matcher is used only when it does.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			
			private OptionMatcher SetPropMatcher;
			
			private OptionMatcher EchoreqParametersPropMatcher;
			


			public TdsEchoreqMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher EchoreqParametersPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.EchoreqParametersPropMatcher = EchoreqParametersPropMatcher;
			}


			public override IMatchResult Match(ICompound compound) 
			{	
				if (compound is TdsEchoreq)
				{
					TdsEchoreq c = (TdsEchoreq)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// Point rule: present and specified means delegate to the matcher, absent and
					// unspecified means success, and any mix means Fail. A node with no Point
					// against a pattern that names one therefore fails.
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
					
					// A failing field returns its own result, and later fields are not evaluated.
					if (!fieldMatch.Success)
					{
						return fieldMatch;
					}
					ret = ret.Combine(fieldMatch);
					
					// Set is checked only after Point has passed, and uses the same presence rule.
					if (c.Set.HasValue && this.SetPropMatcher.Specified)
					{
						fieldMatch = this.SetPropMatcher.Matcher.MatchAtom(c.Set.Value);
					}
					else if (!c.Set.HasValue && !this.SetPropMatcher.Specified)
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
					
					// EchoreqParameters is the last field, so ret after this step holds all three
					// combined results.
					if (c.EchoreqParameters.HasValue && this.EchoreqParametersPropMatcher.Specified)
					{
						fieldMatch = this.EchoreqParametersPropMatcher.Matcher.MatchAtom(c.EchoreqParameters.Value);
					}
					else if (!c.EchoreqParameters.HasValue && !this.EchoreqParametersPropMatcher.Specified)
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
				// A node of another type yields an empty sequence.
				if (compound is TdsEchoreq)
				{
					TdsEchoreq c = (TdsEchoreq)compound;

					IEnumerable<IMatchResult> col1;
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

					// Each Point binding set is the input for Set matching. Results are produced
					// depth-first, so all sets from the first Point result come before any from
					// the second.
					foreach (IMatchResult cp1 in col1)
					{
						currBs2 = cp1;
						
						IEnumerable<IMatchResult> col2;
						if (c.Set.HasValue && this.SetPropMatcher.Specified)
						{
							col2 = this.SetPropMatcher.Matcher.MultiMatchAtom(c.Set.Value, currBs2, ctxt);
						}
						else if (!c.Set.HasValue && !this.SetPropMatcher.Specified)
						{
							col2 = MatchResult.SingleElementSequence(currBs2);
						}
						else
						{
							// break leaves the Point loop and the method then ends. So a Set
							// presence mismatch, like the other mismatches, yields nothing
							// further.
							break;
						}
						foreach (IMatchResult cp2 in col2)
						{
							currBs2 = cp2;
							
							IEnumerable<IMatchResult> col3;
							if (c.EchoreqParameters.HasValue && this.EchoreqParametersPropMatcher.Specified)
							{
								col3 = this.EchoreqParametersPropMatcher.Matcher.MultiMatchAtom(c.EchoreqParameters.Value, currBs2, ctxt);
							}
							else if (!c.EchoreqParameters.HasValue && !this.EchoreqParametersPropMatcher.Specified)
							{
								col3 = MatchResult.SingleElementSequence(currBs2);
							}
							else
							{
								// yield break ends the whole enumeration, including any Point or
								// Set candidates not yet tried.
								yield break;
							}

							// With 2 Point results, 1 Set result and 1 EchoreqParameters result
							// each, 2 binding sets are yielded.
							foreach (IMatchResult cp3 in col3)
							{
								currBs2 = cp3;
								yield return currBs2;
							}
						}
					}
				}
			}


			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the shape (TdsEchoreq _: ((@`_.Point` :..)&(@`_.Set`
				// :..)&(@`_.EchoreqParameters` :..))).
				builder.Append("(");
				
				// Type descriminator
				builder.Append("TdsEchoreq _");
				
				// Component matches
				builder.Append(": (");
								
				builder.Append("(");
				
				builder.Append("@`_.Point` :");
				PointPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.Set` :");
				SetPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.EchoreqParameters` :");
				EchoreqParametersPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				
				builder.Append(")");
				
				
				builder.Append(")");
			}
			
		}
	}
}
