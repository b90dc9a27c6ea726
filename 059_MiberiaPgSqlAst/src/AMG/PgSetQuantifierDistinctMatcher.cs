/*
 * Matches a PgSetQuantifierDistinct node on its optional OnExpression and writes the matching
 * pattern as text. Both Match and MultiMatchCompound use one presence rule. If the node has an
 * OnExpression and the pattern specifies one, the inner matcher decides. If neither has one, the
 * match succeeds unchanged. Any mix fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class PgSetQuantifierDistinctMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Specified tells whether the pattern expects an OnExpression. Its Matcher is used only when
    /// the node also has one.
    /// </summary>
    private OptionMatcher OnExpressionPropMatcher;

    public PgSetQuantifierDistinctMatcher(OptionMatcher OnExpressionPropMatcher)
    {
      this.OnExpressionPropMatcher = OnExpressionPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgSetQuantifierDistinct)
      {
         var _compound = (PgSetQuantifierDistinct) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match OnExpression
         if (_compound.OnExpression.HasValue && this.OnExpressionPropMatcher.Specified)
         {
            // The present value is matched as a compound by the option's inner matcher.
            mr = this.OnExpressionPropMatcher.Matcher.MatchCompound(_compound.OnExpression.Value);
         }
         else if (!_compound.OnExpression.HasValue && !this.OnExpressionPropMatcher.Specified)
         {
            // No OnExpression on either side counts as a success that adds no bindings.
            mr = new MatchResult(true);
         }
         else
         {
            // For example, a pattern that specifies an OnExpression fails against a plain DISTINCT
            // node that has none, and the reverse fails too.
            mr = MatchResult.Fail;
         }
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

      if(compound is PgSetQuantifierDistinct)
      {
         var _compound = (PgSetQuantifierDistinct) compound;
                  
         //Match OnExpression
            IEnumerable<IMatchResult> onExpressionResults;
            // The same three cases as Match, applied to the running result cb.
            if (_compound.OnExpression.HasValue && this.OnExpressionPropMatcher.Specified)
            {
               onExpressionResults = this.OnExpressionPropMatcher.Matcher.MultiMatchCompound(_compound.OnExpression.Value, cb, ctxt);
            }
            else if (!_compound.OnExpression.HasValue && !this.OnExpressionPropMatcher.Specified)
            {
               // With no OnExpression on either side, cb is passed on as the only candidate.
               onExpressionResults = MatchResult.SingleElementSequence(cb);
            }
            else
            {
               // A mismatch yields nothing, so the caller sees an empty sequence, the same as for
               // a node of another type.
               yield break;
            }
            foreach (var res1 in onExpressionResults)
            {
               cb = res1;
               yield return cb;
            }
      }

    }



    /// <summary>
    /// Prints (PgSetQuantifierDistinct _: ((@`_.OnExpression` :E))), where E is whatever the option
    /// matcher writes.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgSetQuantifierDistinct _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.OnExpression` :"); 
		this.OnExpressionPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
