/*
 * Matches OraMergeInsertRecordBody nodes by passing their Expr property to one inner matcher
 * supplied at construction. Match checks the type and returns the inner result combined into a
 * success seed, or the failure. MultiMatchCompound yields each result the inner matcher produces
 * from the incoming partial result. GenerateMatchinePattern renders the same check as text.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraMergeInsertRecordBodyMatcher : BaseTypeMatcher
	{
    	private IMatcher ExprPropMatcher;
    	public OraMergeInsertRecordBodyMatcher(
    		IMatcher ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraMergeInsertRecordBody)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraMergeInsertRecordBody)compound;				ResPartial = new MatchResult(true);
				Res_ = ExprPropMatcher.MatchCompound(compoundTypedAsBase.Expr);
				// The inner result is returned unchanged when it fails.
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
			// Another node type yields an empty sequence.
			if(compound is ASTNodes.OraMergeInsertRecordBody)
			{
				var compoundTypedAsBase = (ASTNodes.OraMergeInsertRecordBody)compound;				foreach(var m0 in ExprPropMatcher.MultiMatchCompound(compoundTypedAsBase.Expr, currPartial, ctxt))
				{
					currPartial = m0;
					yield return currPartial;
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With inner pattern P this appends "(OraMergeInsertRecordBody _: ((@`_.Expr` :P)))".
			builder.Append("(");
			builder.Append("OraMergeInsertRecordBody _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
