/*
 * Matches a SparkPivotInClause node by running a sequence matcher over its ExpressionList of
 * SqlExpr items. Match applies the sequence matcher once from the first position.
 * MultiMatchCompound enumerates every way the sequence pattern can bind against the list.
 * GenerateMatchinePattern prints the sequence pattern under the node label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG;

/// CodeModeler Sql93 AMG file
public abstract partial class MatcherProcessor
{
  /// <summary>
  /// This is a matcher class.
  /// It compares a ast against a pattern for trees that have
  /// a top node <c>SparkPivotInClause</c> as root, with 
  /// <c>ExpressionList</c> matching <c>_</c>.
  /// </summary>
  public class SparkPivotInClauseMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// This is a sequence matcher rather than a compound one, because the property holds a list of
    /// expressions.
    /// </summary>
    private ISeqMatcher<SqlExpr> ExpressionListPropMatcher;
    public SparkPivotInClauseMatcher(ISeqMatcher<SqlExpr> ExpressionListPropMatcher)
    {
      this.ExpressionListPropMatcher = ExpressionListPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // Other node types return Fail, and the list is never inspected.
      var e = compound as SparkPivotInClause;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        // Index 0 starts the match at the first expression, so the pattern must account for the
        // list from its beginning.
        subResult = ExpressionListPropMatcher.Match(0, e.ExpressionList);
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
      }
      else
        result = MatchResult.Fail;
      return result;
    }
    public override IEnumerable<IMatchResult> MultiMatchCompound(
      ICompound compound,
      IMatchResult currBs,
      IMatchContext ctxt)
    {
      var bs = currBs;
      var c = compound as SparkPivotInClause;
      if (c != null)
      {
        // A sequence pattern can bind the list in several ways, and each binding, built on the
        // caller's bindings, is yielded in turn.
        foreach (var _s1 in ExpressionListPropMatcher.MultiMatch(0, c.ExpressionList, bs, ctxt))
        {
          bs = _s1;
          yield return bs;
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      // For sequence pattern S the output is (SparkPivotInClause _: ((@`_.ExpressionList` :S))).
      builder.Append("SparkPivotInClause _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.ExpressionList` :");
      ExpressionListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
