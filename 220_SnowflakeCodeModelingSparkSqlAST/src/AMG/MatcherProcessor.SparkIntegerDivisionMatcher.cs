/*
 * Matches a SparkIntegerDivision node only when its left operand and then its right operand
 * satisfy the two compound sub-matchers supplied at construction. Match folds the successful
 * sub-results together with Combine and returns the first failing one unchanged.
 * MultiMatchCompound enumerates left bindings and, for each one, every right binding reachable
 * from it. GenerateMatchinePattern renders both operand patterns joined by an ampersand.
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
  /// a top node <c>SparkIntegerDivision</c> as root, with 
  /// <c>Left, Right</c> matching <c>_</c>.
  /// </summary>
  public class SparkIntegerDivisionMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Each is fixed by the constructor, and both are applied to compound operands.
    /// </summary>
    private IMatcher LeftPropMatcher, RightPropMatcher;
    public SparkIntegerDivisionMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
    {
      this.LeftPropMatcher = LeftPropMatcher;
      this.RightPropMatcher = RightPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // When the cast fails, Fail is returned and neither operand matcher runs.
      var e = compound as SparkIntegerDivision;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        subResult = LeftPropMatcher.MatchCompound(e.Left);
        // Returning early keeps the order left before right, so a failed left never costs a
        // right-side match.
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
        subResult = RightPropMatcher.MatchCompound(e.Right);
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
      var c = compound as SparkIntegerDivision;
      if (c != null)
      {
        // The right matcher starts from the bindings produced by the left one. As a result,
        // right-side patterns can depend on what left bound, and a left with no bindings yields
        // nothing at all.
        foreach (var _s1 in LeftPropMatcher.MultiMatchCompound(c.Left, bs, ctxt))
        {
          bs = _s1;
          foreach (var _s2 in RightPropMatcher.MultiMatchCompound(c.Right, bs, ctxt))
          {
            bs = _s2;
            yield return bs;
          }
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      // For sub-patterns L and R the text becomes (SparkIntegerDivision _: ((@`_.Left`
      // :L)&(@`_.Right` :R))).
      builder.Append("SparkIntegerDivision _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Left` :");
      LeftPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Right` :");
      RightPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
