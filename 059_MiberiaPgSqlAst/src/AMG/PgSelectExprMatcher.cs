/*
 * Matches a PgSelectExpr node on its Select and OrderBy properties, both required, and writes the
 * matching pattern as text. Match checks Select, then OrderBy, and returns the first failing
 * result or the merged success. MultiMatchCompound feeds each Select result into the OrderBy
 * matcher and yields every pair that both accept.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class PgSelectExprMatcher : BaseTypeMatcher
  {
    private IMatcher SelectPropMatcher;
    /// <summary>
    /// Unlike the OrderBy option in the nested-query matcher, this is a plain matcher with no
    /// presence test, so it always runs on the node's OrderBy.
    /// </summary>
    private IMatcher OrderByPropMatcher;

    public PgSelectExprMatcher(IMatcher SelectPropMatcher, IMatcher OrderByPropMatcher)
    {
      this.SelectPropMatcher = SelectPropMatcher;
      this.OrderByPropMatcher = OrderByPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgSelectExpr)
      {
         var _compound = (PgSelectExpr) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match Select
         mr = this.SelectPropMatcher.MatchCompound(_compound.Select);
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match OrderBy
         mr = this.OrderByPropMatcher.MatchCompound(_compound.OrderBy);
         // OrderBy is checked only after Select has matched; its failure result is returned as is.
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

      }
      else
      {
         mrs = MatchResult.Fail;
      }

      return mrs;
    }

	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult cb = currBs;

      if(compound is PgSelectExpr)
      {
         var _compound = (PgSelectExpr) compound;
                  
         //Match Select
         foreach(var res1 in this.SelectPropMatcher.MultiMatchCompound(_compound.Select, cb, ctxt))
         {
            cb = res1;
            // For each Select result, OrderBy starts from that result. With two Select results and
            // three OrderBy results for each, six results are yielded.
            foreach (var res2 in this.OrderByPropMatcher.MultiMatchCompound(_compound.OrderBy, cb, ctxt))
            {
               cb = res2;
               yield return cb;
            }
         }
      }

    }



    /// <summary>
    /// Prints (PgSelectExpr _: ((@`_.Select` :S)&amp;(@`_.OrderBy` :O))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgSelectExpr _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.Select` :"); 
		this.SelectPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.OrderBy` :"); 
		this.OrderByPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
