/*
 * Matches OraAtDbLinkName nodes on two compound properties, Left then Right, each with its own
 * inner matcher. Match returns the first failing result or a success that combines both.
 * MultiMatchCompound searches Right once for each Left result and yields every pair that succeeds.
 * Each inner call receives the current partial result.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{

    public class OraAtDbLinkNameMatcher : BaseTypeMatcher
	{
    	private IMatcher LeftPropMatcher;
    	private IMatcher RightPropMatcher;
    	public OraAtDbLinkNameMatcher(
    		IMatcher LeftPropMatcher,
    		IMatcher RightPropMatcher)
		{
			this.LeftPropMatcher = LeftPropMatcher;
			this.RightPropMatcher = RightPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraAtDbLinkName)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraAtDbLinkName)compound;				ResPartial = new MatchResult(true);
				// Left is checked first, and a Left failure returns before Right is examined.
				Res_ = LeftPropMatcher.MatchCompound(compoundTypedAsBase.Left);
				if(!Res_.Success)
				{
					return Res_;
				}
				ResPartial = ResPartial.Combine(Res_);
				Res_ = RightPropMatcher.MatchCompound(compoundTypedAsBase.Right);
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
			if(compound is ASTNodes.OraAtDbLinkName)
			{
				// Backtracking order: all Right results for the first Left result are yielded
				// before the second Left result is tried.
				var compoundTypedAsBase = (ASTNodes.OraAtDbLinkName)compound;				foreach(var m0 in LeftPropMatcher.MultiMatchCompound(compoundTypedAsBase.Left, currPartial, ctxt))
				{
					// currPartial is reset to each Left result before Right is searched, so Right
					// builds on that Left result rather than on the previous Right result.
					currPartial = m0;
					foreach(var m2 in RightPropMatcher.MultiMatchCompound(compoundTypedAsBase.Right, currPartial, ctxt))
					{
						currPartial = m2;
						yield return currPartial;
					}
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With patterns L and R this appends "(OraAtDbLinkName _: ((@`_.Left` :L)&(@`_.Right`
			// :R)))".
			builder.Append("(");
			builder.Append("OraAtDbLinkName _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Left` :");
			LeftPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Right` :");
			RightPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
