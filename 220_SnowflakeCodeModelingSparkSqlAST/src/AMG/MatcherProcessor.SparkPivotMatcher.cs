/*
 * Matches a SparkPivot node on three parts in a fixed order. The aggregate expression list comes
 * first, then the pivot column list, then the IN clause. Match stops at the first part that fails
 * and otherwise combines all three sub-results. MultiMatchCompound nests three enumerations so
 * that each part's bindings become the starting state of the next. GenerateMatchinePattern prints
 * the three sub-patterns joined by ampersands.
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
  /// a top node <c>SparkPivot</c> as root, with 
  /// <c>AggregateExprs, PivotColumnList, PivotInClause</c> matching <c>_</c>.
  /// </summary>
  public class SparkPivotMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// The aggregates are a list of SqlExpr and use a sequence matcher. The other two properties
    /// are single compounds.
    /// </summary>
    private ISeqMatcher<SqlExpr> AggregateExprsPropMatcher;
    private IMatcher PivotColumnListPropMatcher, PivotInClausePropMatcher;
    public SparkPivotMatcher(ISeqMatcher<SqlExpr> AggregateExprsPropMatcher, IMatcher PivotColumnListPropMatcher, IMatcher PivotInClausePropMatcher)
    {
      this.AggregateExprsPropMatcher = AggregateExprsPropMatcher;
      this.PivotColumnListPropMatcher = PivotColumnListPropMatcher;
      this.PivotInClausePropMatcher = PivotInClausePropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // A node of another type fails at once, and none of the three sub-matchers runs.
      var e = compound as SparkPivot;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        // The aggregate list is matched from index 0, that is, over the whole list.
        subResult = AggregateExprsPropMatcher.Match(0, e.AggregateExprs);
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
        subResult = PivotColumnListPropMatcher.MatchCompound(e.PivotColumnList);
        // The early returns mean that a failed aggregate skips both later checks, and a failed
        // column list skips the IN clause.
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
        subResult = PivotInClausePropMatcher.MatchCompound(e.PivotInClause);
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
      var c = compound as SparkPivot;
      if (c != null)
      {
        // The number of yields multiplies across the levels. For example, two aggregate bindings,
        // each leading to one column binding and three IN-clause bindings, give six results. An
        // empty level at any depth yields nothing for that branch.
        foreach (var _s1 in AggregateExprsPropMatcher.MultiMatch(0, c.AggregateExprs, bs, ctxt))
        {
          bs = _s1;
          foreach (var _s2 in PivotColumnListPropMatcher.MultiMatchCompound(c.PivotColumnList, bs, ctxt))
          {
            bs = _s2;
            foreach (var _s3 in PivotInClausePropMatcher.MultiMatchCompound(c.PivotInClause, bs, ctxt))
            {
              bs = _s3;
              yield return bs;
            }
          }
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SparkPivot _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.AggregateExprs` :");
      AggregateExprsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PivotColumnList` :");
      PivotColumnListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.PivotInClause` :");
      PivotInClausePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
