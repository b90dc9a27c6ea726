/*
 * Matches a PgOnExpression node by handing its Expr sequence to a sequence matcher, and writes the
 * matching pattern as text. Match returns one result. MultiMatchCompound yields each result the
 * sequence matcher produces from the running result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class PgOnExpressionMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Matches the Expr sequence as a whole and is always called with 0 as its first argument.
    /// </summary>
    private ISeqMatcher<SqlExpr> ExprPropMatcher;

    public PgOnExpressionMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgOnExpression)
      {
         var _compound = (PgOnExpression) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match Expr
         mr = this.ExprPropMatcher.Match(0, _compound.Expr);
         // A failure returns the sequence matcher's own result. Otherwise that result is merged
         // into mrs.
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

      if(compound is PgOnExpression)
      {
         var _compound = (PgOnExpression) compound;
                  
         //Match Expr
         foreach(var res1 in this.ExprPropMatcher.MultiMatch(0, _compound.Expr, cb, ctxt))
            {
               // Each sequence result is yielded as is. A node of another type yields nothing at
               // all.
               cb = res1;
               yield return cb;
            }
      }

    }



    /// <summary>
    /// For a sequence pattern E the text is (PgOnExpression _: ((@`_.Expr` :E))).
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgOnExpression _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.Expr` :"); 
		this.ExprPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
