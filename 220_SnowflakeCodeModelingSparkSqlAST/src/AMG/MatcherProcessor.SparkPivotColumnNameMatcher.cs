/*
 * Matches a SparkPivotColumnName node whose Name compound satisfies one sub-matcher. Match returns
 * Fail for other node types and otherwise returns the name's result combined with success.
 * MultiMatchCompound forwards every name binding unchanged. GenerateMatchinePattern prints the
 * node label around the name pattern.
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
  /// a top node <c>SparkPivotColumnName</c> as root, with 
  /// <c>Name</c> matching <c>_</c>.
  /// </summary>
  public class SparkPivotColumnNameMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Set only by the constructor and applied to the Name compound.
    /// </summary>
    private IMatcher NamePropMatcher;
    public SparkPivotColumnNameMatcher(IMatcher NamePropMatcher)
    {
      this.NamePropMatcher = NamePropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      var e = compound as SparkPivotColumnName;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        subResult = NamePropMatcher.MatchCompound(e.Name);
        // A failing name returns the sub-matcher's own result rather than the generic Fail.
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
      var c = compound as SparkPivotColumnName;
      if (c != null)
      {
        // There is one yield per binding from the name matcher, each starting from the caller's
        // bindings. A non-matching node type produces an empty sequence.
        foreach (var _s1 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
        {
          bs = _s1;
          yield return bs;
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      // For name pattern N the output reads (SparkPivotColumnName _: ((@`_.Name` :N))).
      builder.Append("SparkPivotColumnName _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
