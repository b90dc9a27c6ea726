/*
 * Matches a SparkMergeUpdateSpecification by its optional Pointer atom and its SetClauseList
 * sequence. The pointer check requires the node's value and the pattern's option to agree on
 * presence before any value comparison. After that, the set clause list is matched from index 0.
 * Match returns one combined result. MultiMatchCompound chains the pointer bindings into the list
 * matcher, and GenerateMatchinePattern prints both parts.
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
  /// a top node <c>SparkMergeUpdateSpecification</c> as root, with 
  /// <c>Pointer, SetClauseList</c> matching <c>_</c>.
  /// </summary>
  public partial class SparkMergeUpdateSpecificationMatcher : BaseTypeMatcher
  {
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      var e = compound as SparkMergeUpdateSpecification;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        // There are three cases. When both have a value, the atom is compared. When both are
        // absent, the check succeeds trivially. Any mismatch fails, such as a pointer on the node
        // with no pointer in the pattern.
        if (e.Pointer.HasValue && PointerPropMatcher.Specified)
          subResult = PointerPropMatcher.Matcher.MatchAtom(e.Pointer.Value);
        else if (!e.Pointer.HasValue && !PointerPropMatcher.Specified)
          subResult = new MatchResult(true);
        else subResult = MatchResult.Fail;
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
        // Matching starts at position 0, so the sequence pattern is applied to the whole list.
        subResult = SetClauseListPropMatcher.Match(0, e.SetClauseList);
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
      var c = compound as SparkMergeUpdateSpecification;
      if (c != null)
      {
        IEnumerable<IMatchResult> _s1;
        // This uses the same three-way presence rule as Match. Here a mismatch ends the iterator
        // with no yields instead of returning Fail.
        if (c.Pointer.HasValue && PointerPropMatcher.Specified)
          _s1 = PointerPropMatcher.Matcher.MultiMatchAtom(c.Pointer.Value, bs, ctxt);
        else if (!c.Pointer.HasValue && !PointerPropMatcher.Specified)
          _s1 = MatchResult.SingleElementSequence(bs);
        else yield break;
        // Every pointer binding seeds a separate enumeration of the set clause list matches, and
        // each resulting binding is yielded.
        foreach (var _s2 in _s1)
        {
          bs = _s2;
          foreach (var _s3 in SetClauseListPropMatcher.MultiMatch(0, c.SetClauseList, bs, ctxt))
          {
            bs = _s3;
            yield return bs;
          }
        }
      }
    }
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SparkMergeUpdateSpecification _");
      builder.Append(": (");
      builder.Append("(");
      // The option matcher prints its own form, so this text does not show whether the pointer is
      // present or absent.
      builder.Append("@`_.Pointer` :");
      PointerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SetClauseList` :");
      SetClauseListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
}

//
// end of file
