/*
 * Matches OraUsableUnusableOption nodes by passing their Keyword atom to one inner matcher given
 * at construction. Match checks the type, then returns the inner result combined into a success
 * seed, or the failure. MultiMatchCompound yields each result of the inner atom search, starting
 * from the incoming partial result. GenerateMatchinePattern writes the same check as text.
 */
namespace Miberia.Ora.Sql.Ast.AMG;

using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using ASTNodes = Miberia.Ora.Sql.Ast;

public abstract partial class MatcherProcessor
{
    public class OraUsableUnusableOptionMatcher : BaseTypeMatcher
	{
    	private IMatcher KeywordPropMatcher;
    	public OraUsableUnusableOptionMatcher(
    		IMatcher KeywordPropMatcher)
		{
			this.KeywordPropMatcher = KeywordPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult ResPartial;
			if(compound is ASTNodes.OraUsableUnusableOption)
			{
				IMatchResult Res_;
				var compoundTypedAsBase = (ASTNodes.OraUsableUnusableOption)compound;				ResPartial = new MatchResult(true);
				// Keyword is an atom, so MatchAtom is used here rather than MatchCompound.
				Res_ = KeywordPropMatcher.MatchAtom(compoundTypedAsBase.Keyword);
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
			// Another node type makes the iterator yield nothing.
			if(compound is ASTNodes.OraUsableUnusableOption)
			{
				var compoundTypedAsBase = (ASTNodes.OraUsableUnusableOption)compound;				foreach(var m0 in KeywordPropMatcher.MultiMatchAtom(compoundTypedAsBase.Keyword, currPartial, ctxt))
				{
					currPartial = m0;
					yield return currPartial;
				}
			}
		}

		#region Machine pattern generation.
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With inner pattern P the output is "(OraUsableUnusableOption _: ((@`_.Keyword`
			// :P)))".
			builder.Append("(");
			builder.Append("OraUsableUnusableOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Keyword` :");
			KeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
		#endregion
	} 

}
