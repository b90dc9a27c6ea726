/*
 * Matches OraAsAlias nodes on two properties in order. The first is the optional atom Aas, which
 * an OptionMatcher checks. The second is the compound Alias, which a plain IMatcher checks. Match
 * stops at the first failing property. MultiMatchCompound nests the searches so that each Alias
 * search starts from one Aas result.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraAsAliasMatcher : BaseTypeMatcher
	{
    	/// <summary>
    	/// Specified tells whether the pattern expects Aas to be present.
    	/// </summary>
    	private OptionMatcher AasPropMatcher;
    	private IMatcher AliasPropMatcher;
    	public OraAsAliasMatcher(
    		OptionMatcher AasPropMatcher,
    		IMatcher AliasPropMatcher)
		{
			this.AasPropMatcher = AasPropMatcher;
			this.AliasPropMatcher = AliasPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraAsAlias)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraAsAlias)compound;				ResPartial = new MatchResult(true);
				// There are four cases. Aas present and Specified: the inner matcher decides. Aas
				// absent and not Specified: success. Aas present but not Specified, or absent but
				// Specified: failure.
				if(compoundTypedAsBase.Aas.HasValue && AasPropMatcher.Specified)
				{
					Res_ = AasPropMatcher.Matcher.MatchAtom(compoundTypedAsBase.Aas.Value);
				}
				else if(!compoundTypedAsBase.Aas.HasValue && !AasPropMatcher.Specified)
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
				// Alias is reached only after Aas succeeded.
				Res_ = AliasPropMatcher.MatchCompound(compoundTypedAsBase.Alias);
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
			if(compound is ASTNodes.OraAsAlias)
			{
				var compoundTypedAsBase = (ASTNodes.OraAsAlias)compound;				IEnumerable<IMatchResult> MatchesFrom_;
				if(compoundTypedAsBase.Aas.HasValue && AasPropMatcher.Specified)
				{
					MatchesFrom_ = AasPropMatcher.Matcher.MultiMatchAtom(compoundTypedAsBase.Aas.Value, currPartial, ctxt);
				}
				else if(!compoundTypedAsBase.Aas.HasValue && !AasPropMatcher.Specified)
				{
					// When Aas is absent on both sides, the partial result passes on as a
					// one-element sequence, so the Alias loop below still runs once.
					MatchesFrom_ = MatchResult.SingleElementSequence(currPartial);
				}
				else
				{
					// A presence mismatch ends the sequence with nothing yielded.
					yield break;
				}
				foreach(var m1 in MatchesFrom_)
				{
					currPartial = m1;
					// currPartial was just set to this Aas result, so the Alias search continues
					// from it.
					foreach(var m3 in AliasPropMatcher.MultiMatchCompound(compoundTypedAsBase.Alias, currPartial, ctxt))
					{
						currPartial = m3;
						yield return currPartial;
					}
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With patterns A and B the output is "(OraAsAlias _: ((@`_.Aas` :A)&(@`_.Alias`
			// :B)))", where & joins the property checks.
			builder.Append("(");
			builder.Append("OraAsAlias _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Aas` :");
			AasPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Alias` :");
			AliasPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
