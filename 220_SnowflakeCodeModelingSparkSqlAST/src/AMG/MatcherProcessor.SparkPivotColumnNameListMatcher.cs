/*
 * Matches a SparkPivotColumnNameList node by delegating its single ColumnNameList child to one
 * compound sub-matcher. Match succeeds only when the node type fits and the child matches.
 * MultiMatchCompound passes the child's bindings straight through. GenerateMatchinePattern wraps
 * the child's pattern in the node's label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG;

/// CodeModeler Sql93 AMG file
public abstract partial class MatcherProcessor
{
  /// <summary>
  /// This is a matcher class.
  /// It compares a ast against a pattern for trees that have
  /// a top node <c>SparkPivotColumnNameList</c> as root, with 
  /// <c>ColumnNameList</c> matching <c>_</c>.
  /// </summary>
  public class SparkPivotColumnNameListMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// This is the only sub-matcher; it is assigned once in the constructor.
    /// </summary>
    private IMatcher ColumnNameListPropMatcher;
    public SparkPivotColumnNameListMatcher(IMatcher ColumnNameListPropMatcher)
    {
      this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // Any other node type returns Fail without touching the child.
      var e = compound as SparkPivotColumnNameList;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        subResult = ColumnNameListPropMatcher.MatchCompound(e.ColumnNameList);
        if (!subResult.Success) return subResult;
        // With one child, the result is the initial success combined with that child's result.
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
      var c = compound as SparkPivotColumnNameList;
      if (c != null)
      {
        // Yields exactly as many bindings as the child matcher does, each extending the incoming
        // bindings. A wrong node type yields none.
        foreach (var _s1 in ColumnNameListPropMatcher.MultiMatchCompound(c.ColumnNameList, bs, ctxt))
        {
          bs = _s1;
          yield return bs;
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      // For child pattern P the output is (SparkPivotColumnNameList _: ((@`_.ColumnNameList`
      // :P))).
      builder.Append("SparkPivotColumnNameList _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.ColumnNameList` :");
      ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
