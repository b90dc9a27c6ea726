/*
 * Matches a SparkSelectExceptClause node whose ExpressionList satisfies a single compound
 * sub-matcher. Match returns Fail for other node types and otherwise returns the child's result
 * combined with success. MultiMatchCompound passes each child binding through.
 * GenerateMatchinePattern wraps the child pattern in the node label.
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
  /// a top node <c>SparkSelectExceptClause</c> as root, with 
  /// <c>ExpressionList</c> matching <c>_</c>.
  /// </summary>
  public class SparkSelectExceptClauseMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// The expression list here is treated as one compound rather than a sequence, so a compound
    /// matcher is used.
    /// </summary>
    private IMatcher ExpressionListPropMatcher;
    public SparkSelectExceptClauseMatcher(IMatcher ExpressionListPropMatcher)
    {
      this.ExpressionListPropMatcher = ExpressionListPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // A node of any other type, null included, returns Fail.
      var e = compound as SparkSelectExceptClause;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        subResult = ExpressionListPropMatcher.MatchCompound(e.ExpressionList);
        // A failing child result is returned as is, which keeps whatever failure detail the
        // sub-matcher supplied.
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
      var c = compound as SparkSelectExceptClause;
      if (c != null)
      {
        // Each binding from the child matcher extends the caller's bindings and is yielded once. A
        // wrong node type yields an empty sequence.
        foreach (var _s1 in ExpressionListPropMatcher.MultiMatchCompound(c.ExpressionList, bs, ctxt))
        {
          bs = _s1;
          yield return bs;
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      // For child pattern E the output reads (SparkSelectExceptClause _: ((@`_.ExpressionList`
      // :E))).
      builder.Append("SparkSelectExceptClause _");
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
