/*
 * Matches OraTrackingStatisticsClause nodes on four properties in a fixed order: TimeInterval,
 * Keyw, the optional No, then Keyw2. All four are atoms, so they go through MatchAtom or
 * MultiMatchAtom. Match stops at the first failure and otherwise combines all four results into a
 * success seed. MultiMatchCompound nests the four searches so that each one starts from a result
 * of the one before. The whole sequence is empty if No's presence disagrees with the pattern.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public partial class OraTrackingStatisticsClauseMatcher : BaseTypeMatcher
	{
    	/// <summary>
    	/// Each matcher is stored for use by Match, MultiMatchCompound and GenerateMatchinePattern.
    	/// NoPropMatcher is an OptionMatcher because No may be absent.
    	/// </summary>
    	public OraTrackingStatisticsClauseMatcher(
    		IMatcher TimeIntervalPropMatcher,
    		IMatcher KeywPropMatcher,
    		OptionMatcher NoPropMatcher,
    		IMatcher Keyw2PropMatcher)
		{
			this.TimeIntervalPropMatcher = TimeIntervalPropMatcher;
			this.KeywPropMatcher = KeywPropMatcher;
			this.NoPropMatcher = NoPropMatcher;
			this.Keyw2PropMatcher = Keyw2PropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraTrackingStatisticsClause)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraTrackingStatisticsClause)compound;				ResPartial = new MatchResult(true);
				Res_ = TimeIntervalPropMatcher.MatchAtom(compoundTypedAsBase.TimeInterval);
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				// Keyw is reached only if TimeInterval succeeded. The same holds for each later
				// property.
				Res_ = KeywPropMatcher.MatchAtom(compoundTypedAsBase.Keyw);
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				// No is checked in four cases. Present and Specified: the inner matcher decides.
				// Absent and not Specified: success. Present but not Specified, or absent but
				// Specified: failure.
				if(compoundTypedAsBase.No.HasValue && NoPropMatcher.Specified)
				{
					Res_ = NoPropMatcher.Matcher.MatchAtom(compoundTypedAsBase.No.Value);
				}
				else if(!compoundTypedAsBase.No.HasValue && !NoPropMatcher.Specified)
				{
					Res_ = new MatchResult(true);
				}
				else
				{
					Res_ = MatchResult.Fail;
				}
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				// Keyw2 runs only after the No check passed.
				Res_ = Keyw2PropMatcher.MatchAtom(compoundTypedAsBase.Keyw2);
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				
			}
			else
			{
				ResPartial = MatchResult.Fail;
			}
			return ResPartial;
		}
			
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, 
			IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult currPartial = currBs;
			if(compound is ASTNodes.OraTrackingStatisticsClause)
			{
				var compoundTypedAsBase = (ASTNodes.OraTrackingStatisticsClause)compound;				foreach(var m0 in TimeIntervalPropMatcher.MultiMatchAtom(compoundTypedAsBase.TimeInterval, currPartial, ctxt))
				{
					currPartial = m0;
					// Keyw is searched once for each TimeInterval result, starting from that
					// result.
					foreach(var m2 in KeywPropMatcher.MultiMatchAtom(compoundTypedAsBase.Keyw, currPartial, ctxt))
					{
						currPartial = m2;
						IEnumerable<IMatchResult> MatchesFrom_;
						if(compoundTypedAsBase.No.HasValue && NoPropMatcher.Specified)
						{
							MatchesFrom_ = NoPropMatcher.Matcher.MultiMatchAtom(compoundTypedAsBase.No.Value, currPartial, ctxt);
						}
						else if(!compoundTypedAsBase.No.HasValue && !NoPropMatcher.Specified)
						{
							// When No is absent on both sides, the Keyw result moves on unchanged
							// to the Keyw2 search.
							MatchesFrom_ = MatchResult.SingleElementSequence(currPartial);
						}
						else
						{
							// This yield break ends the whole sequence, not only this branch. The
							// condition depends only on the node and the pattern, so it fires on
							// the first pass, before anything is yielded.
							yield break;
						}
						foreach(var m4 in MatchesFrom_)
						{
							currPartial = m4;
							// Each result yielded here has passed all four properties in order.
							foreach(var m6 in Keyw2PropMatcher.MultiMatchAtom(compoundTypedAsBase.Keyw2, currPartial, ctxt))
							{
								currPartial = m6;
								yield return currPartial;
							}
						}
					}
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With patterns T, K, N and K2 the output is "(OraTrackingStatisticsClause _:
			// ((@`_.TimeInterval` :T)&(@`_.Keyw` :K)&(@`_.No` :N)&(@`_.Keyw2` :K2)))".
			builder.Append("(");
			builder.Append("OraTrackingStatisticsClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TimeInterval` :");
			TimeIntervalPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Keyw` :");
			KeywPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.No` :");
			NoPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Keyw2` :");
			Keyw2PropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
