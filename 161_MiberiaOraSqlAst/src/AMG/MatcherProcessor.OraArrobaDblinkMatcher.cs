/*
 * Tests whether a node is an OraArrobaDblink and matches its Dblink property with one inner
 * matcher given to the constructor. Match checks the type and returns the inner result, combined
 * into a success seed, or the first failure. MultiMatchCompound yields each result the inner
 * matcher produces from the incoming partial result. GenerateMatchinePattern writes the same check
 * as text.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraArrobaDblinkMatcher : BaseTypeMatcher
	{
    	private IMatcher DblinkPropMatcher;
    	public OraArrobaDblinkMatcher(
    		IMatcher DblinkPropMatcher)
		{
			this.DblinkPropMatcher = DblinkPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraArrobaDblink)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraArrobaDblink)compound;				ResPartial = new MatchResult(true);
				Res_ = DblinkPropMatcher.MatchCompound(compoundTypedAsBase.Dblink);
				// The failing inner result itself is returned, so its details reach the caller.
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
			// A node of another type makes the iterator yield nothing.
			if(compound is ASTNodes.OraArrobaDblink)
			{
				var compoundTypedAsBase = (ASTNodes.OraArrobaDblink)compound;				foreach(var m0 in DblinkPropMatcher.MultiMatchCompound(compoundTypedAsBase.Dblink, currPartial, ctxt))
				{
					currPartial = m0;
					yield return currPartial;
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With inner pattern P this appends "(OraArrobaDblink _: ((@`_.Dblink` :P)))".
			builder.Append("(");
			builder.Append("OraArrobaDblink _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Dblink` :");
			DblinkPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 
}
