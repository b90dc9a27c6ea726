/*
 * Tests whether a node is an OraAggregateClause and matches its ImplementationType property with
 * one inner matcher supplied at construction. Match gives a single result: it checks the type,
 * runs the inner matcher and folds that result into a success seed. MultiMatchCompound passes the
 * incoming partial result through the inner matcher and yields each result it returns.
 * GenerateMatchinePattern writes the same check as pattern text.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraAggregateClauseMatcher : BaseTypeMatcher
	{
    	private IMatcher ImplementationTypePropMatcher;
    	public OraAggregateClauseMatcher(
    		IMatcher ImplementationTypePropMatcher)
		{
			this.ImplementationTypePropMatcher = ImplementationTypePropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraAggregateClause)
			{
				IMatchResult Res_;
				// The success seed lets Combine fold in the property result.
				var compoundTypedAsBase = (ASTNodes.OraAggregateClause)compound;				ResPartial = new MatchResult(true);
				Res_ = ImplementationTypePropMatcher.MatchCompound(compoundTypedAsBase.ImplementationType);
				// A failing property result is returned unchanged, not swapped for
				// MatchResult.Fail.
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
			// Any other node type ends the iterator before it yields anything, which reads as no
			// match.
			if(compound is ASTNodes.OraAggregateClause)
			{
				var compoundTypedAsBase = (ASTNodes.OraAggregateClause)compound;				foreach(var m0 in ImplementationTypePropMatcher.MultiMatchCompound(compoundTypedAsBase.ImplementationType, currPartial, ctxt))
				{
					currPartial = m0;
					yield return currPartial;
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With an inner pattern P the output is "(OraAggregateClause _:
			// ((@`_.ImplementationType` :P)))".
			builder.Append("(");
			builder.Append("OraAggregateClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.ImplementationType` :");
			ImplementationTypePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
