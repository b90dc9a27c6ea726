/*
 * Matches OraByDefault nodes, whose only property, OnNull, is an optional compound. An
 * OptionMatcher compares whether the property is present with whether the pattern specifies it.
 * The wrapped matcher runs only when both hold a value. Match returns one result.
 * MultiMatchCompound yields each result of the inner search, or the incoming partial result once
 * when both sides lack the value.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraByDefaultMatcher : BaseTypeMatcher
	{
    	/// <summary>
    	/// Specified says whether the pattern expects OnNull to have a value.
    	/// </summary>
    	private OptionMatcher OnNullPropMatcher;
    	public OraByDefaultMatcher(
    		OptionMatcher OnNullPropMatcher)
		{
			this.OnNullPropMatcher = OnNullPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraByDefault)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraByDefault)compound;				ResPartial = new MatchResult(true);
				// Present and Specified: the inner matcher decides. Absent and not Specified:
				// success. Any mismatch in presence: failure.
				if(compoundTypedAsBase.OnNull.HasValue && OnNullPropMatcher.Specified)
				{
					// OnNull is a compound, so MatchCompound is used here rather than MatchAtom.
					Res_ = OnNullPropMatcher.Matcher.MatchCompound(compoundTypedAsBase.OnNull.Value);
				}
				else if(!compoundTypedAsBase.OnNull.HasValue && !OnNullPropMatcher.Specified)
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
			if(compound is ASTNodes.OraByDefault)
			{
				var compoundTypedAsBase = (ASTNodes.OraByDefault)compound;				IEnumerable<IMatchResult> MatchesFrom_;
				if(compoundTypedAsBase.OnNull.HasValue && OnNullPropMatcher.Specified)
				{
					MatchesFrom_ = OnNullPropMatcher.Matcher.MultiMatchCompound(compoundTypedAsBase.OnNull.Value, currPartial, ctxt);
				}
				else if(!compoundTypedAsBase.OnNull.HasValue && !OnNullPropMatcher.Specified)
				{
					// The partial result is passed on unchanged as the single result of this case.
					MatchesFrom_ = MatchResult.SingleElementSequence(currPartial);
				}
				else
				{
					// A presence mismatch yields nothing.
					yield break;
				}
				foreach(var m1 in MatchesFrom_)
				{
					currPartial = m1;
					yield return currPartial;
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With option pattern O the output is "(OraByDefault _: ((@`_.OnNull` :O)))".
			builder.Append("(");
			builder.Append("OraByDefault _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OnNull` :");
			OnNullPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
