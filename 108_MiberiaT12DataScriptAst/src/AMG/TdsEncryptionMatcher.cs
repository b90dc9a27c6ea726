/*
 * Matches TdsEncryption nodes on three optional fields, in this order: Point, Set, OnOrOff. For
 * each field, the node's HasValue must agree with the pattern's Specified flag, and a present
 * value is handed to the inner matcher. Match returns the first failing field's result or the
 * combination of all three. MultiMatchCompound nests one loop per field, threading each binding
 * set into the next field, and yields only sets that pass all three.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;


namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor
	{
		
		public partial class TdsEncryptionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// All three fields use OptionMatcher, because each field may be absent from the node.
			/// </summary>
			private OptionMatcher PointPropMatcher;
			
			private OptionMatcher SetPropMatcher;
			
			private OptionMatcher OnOrOffPropMatcher;
			


			public TdsEncryptionMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
				this.SetPropMatcher = SetPropMatcher;
				this.OnOrOffPropMatcher = OnOrOffPropMatcher;
			}


			public override IMatchResult Match(ICompound compound) 
			{	
				if (compound is TdsEncryption)
				{
					TdsEncryption c = (TdsEncryption)compound;
					IMatchResult ret = new MatchResult(true);
					
					IMatchResult fieldMatch;
					// A present Point needs a specified matcher, an absent Point needs an
					// unspecified one, and any mix fails.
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
					
					// Set is reached only if Point passed, and follows the same presence rule.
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
					
					// For example, a node with OnOrOff present against a pattern with OnOrOff
					// unspecified fails here, even after Point and Set matched.
					if (c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
					{
						fieldMatch = this.OnOrOffPropMatcher.Matcher.MatchAtom(c.OnOrOff.Value);
					}
					else if (!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified)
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
				// A node of another type gives an empty sequence.
				if (compound is TdsEncryption)
				{
					TdsEncryption c = (TdsEncryption)compound;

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

					// Each Point binding set starts a separate Set match. Results are produced
					// depth-first across the three fields.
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
							// break leaves the Point loop and the method ends, so a Set presence
							// mismatch yields nothing further.
							break;
						}
						foreach (IMatchResult cp2 in col2)
						{
							currBs2 = cp2;
							
							IEnumerable<IMatchResult> col3;
							if (c.OnOrOff.HasValue && this.OnOrOffPropMatcher.Specified)
							{
								col3 = this.OnOrOffPropMatcher.Matcher.MultiMatchAtom(c.OnOrOff.Value, currBs2, ctxt);
							}
							else if (!c.OnOrOff.HasValue && !this.OnOrOffPropMatcher.Specified)
							{
								col3 = MatchResult.SingleElementSequence(currBs2);
							}
							else
							{
								// yield break stops the whole enumeration, skipping any remaining
								// Point or Set candidates.
								yield break;
							}

							// Every OnOrOff result is a full binding set. For example, 2 Set
							// results with 1 OnOrOff result each give 2 yields per Point result.
							foreach (IMatchResult cp3 in col3)
							{
								currBs2 = cp3;
								yield return currBs2;
							}
						}
					}
				}
			}
			
		}
	}
}
