/*
 * Matches TdsDeferTransOrDeferLimit nodes. These have an optional BomOrNoBom field and a
 * DeferTransOrLimit field that holds one of two alternatives, marked by Kind. Match checks the
 * option, then requires the node's Kind to equal the pattern's Kind and passes the chosen
 * alternative to the matcher. Kind 1 is matched as an atom and Kind 2 as a compound.
 * MultiMatchCompound follows the same order, passing each BomOrNoBom binding set into the
 * alternative's matcher. GenerateMatchinePattern writes both field patterns as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public class TdsDeferTransOrDeferLimitMatcher: BaseTypeMatcher
		{
			private OptionMatcher BomOrNoBomPropMatcher;
			
			/// <summary>
			/// The choice matcher's Kind picks which alternative it accepts. Its inner Matcher must
			/// handle an atom for Kind 1 and a compound for Kind 2.
			/// </summary>
			private ChoiceMatcher DeferTransOrLimitPropMatcher;
			


			public TdsDeferTransOrDeferLimitMatcher(OptionMatcher BomOrNoBomPropMatcher, ChoiceMatcher DeferTransOrLimitPropMatcher)
			{
				this.BomOrNoBomPropMatcher = BomOrNoBomPropMatcher;
				this.DeferTransOrLimitPropMatcher = DeferTransOrLimitPropMatcher;
			}


			public override IMatchResult Match(ICompound compound) 
			{	
				if (compound is TdsDeferTransOrDeferLimit)
				{
					TdsDeferTransOrDeferLimit c = (TdsDeferTransOrDeferLimit)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// If BomOrNoBom is present, the pattern must specify a matcher for it. If it
					// is absent, the pattern must leave it unspecified. Any other combination
					// fails.
					if (c.BomOrNoBom.HasValue && this.BomOrNoBomPropMatcher.Specified)
					{
						fieldMatch = this.BomOrNoBomPropMatcher.Matcher.MatchAtom(c.BomOrNoBom.Value);
					}
					else if (!c.BomOrNoBom.HasValue && !this.BomOrNoBomPropMatcher.Specified)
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
					
					// Kinds are compared before any value is read. For example, a node holding
					// Kind 2 against a choice pattern of Kind 1 fails, whatever the value is.
					if (c.DeferTransOrLimit.Kind == this.DeferTransOrLimitPropMatcher.Kind)
					{
					
						// Value1 is read only for Kind 1 and Value2 only for Kind 2. Any other
						// Kind, even one both sides share, falls through to Fail.
						if (c.DeferTransOrLimit.Kind == 1)
						{
							fieldMatch = this.DeferTransOrLimitPropMatcher.Matcher.MatchAtom(c.DeferTransOrLimit.Value1);
						}
						
						else if (c.DeferTransOrLimit.Kind == 2)
						{
							fieldMatch = this.DeferTransOrLimitPropMatcher.Matcher.MatchCompound(c.DeferTransOrLimit.Value2);
						}
						
						else
						{
							fieldMatch = MatchResult.Fail;
						}
					
					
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
				if (compound is TdsDeferTransOrDeferLimit)
				{
					TdsDeferTransOrDeferLimit c = (TdsDeferTransOrDeferLimit)compound;

					IEnumerable<IMatchResult> col1;
					// An option mismatch gives an empty sequence.
					if (c.BomOrNoBom.HasValue && this.BomOrNoBomPropMatcher.Specified)
					{
						col1 = this.BomOrNoBomPropMatcher.Matcher.MultiMatchAtom(c.BomOrNoBom.Value, currBs2, ctxt);
					}
					else if (!c.BomOrNoBom.HasValue && !this.BomOrNoBomPropMatcher.Specified)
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
						
						IEnumerable<IMatchResult> col2;
						// Kind does not change between iterations, so a mismatch here fails every
						// BomOrNoBom candidate alike.
						if (c.DeferTransOrLimit.Kind == this.DeferTransOrLimitPropMatcher.Kind)
						{
						
							if (c.DeferTransOrLimit.Kind == 1)
							{
								col2 = this.DeferTransOrLimitPropMatcher.Matcher.MultiMatchAtom(c.DeferTransOrLimit.Value1, currBs2, ctxt);
							}
							
							else if (c.DeferTransOrLimit.Kind == 2)
							{
								col2 = this.DeferTransOrLimitPropMatcher.Matcher.MultiMatchCompound(c.DeferTransOrLimit.Value2, currBs2, ctxt);
							}
							
							else
							{
								// break leaves the outer foreach. Nothing more is yielded, which
								// has the same effect as yield break here.
								break;
							}
						
						
						}
						else
						{
							break;
						}												
						// Each alternative result is a full binding set, because DeferTransOrLimit
						// is the last field.
						foreach (IMatchResult cp2 in col2)
						{
							currBs2 = cp2;
							yield return currBs2;
						}
					}
				}
			}



			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the shape (TdsDeferTransOrDeferLimit _: ((@`_.BomOrNoBom`
				// :..)&(@`_.DeferTransOrLimit` :..))).
				builder.Append("(");
				
				// Type descriminator
				builder.Append("TdsDeferTransOrDeferLimit _");
				
				// Component matches
				builder.Append(": (");
								
				builder.Append("(");
				
				builder.Append("@`_.BomOrNoBom` :");
				BomOrNoBomPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				builder.Append("&");
				
				
				builder.Append("(");
				
				builder.Append("@`_.DeferTransOrLimit` :");
				DeferTransOrLimitPropMatcher.GenerateMatchinePattern(builder);
				
				builder.Append(")");
				
				
				
				builder.Append(")");
				
				
				builder.Append(")");
			}
		
		}
	}
}
