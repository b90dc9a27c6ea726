/*
 * Checks whether a node is a SparkFromInSchema whose keyword atom and name compound satisfy the
 * two sub-matchers given to the constructor. Match returns a single result, tests the keyword
 * before the name and stops at the first failure. MultiMatchCompound feeds each keyword binding
 * into the name matcher and yields every combined binding. GenerateMatchinePattern writes the same
 * pattern as text by nesting the sub-matchers' own output.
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
  /// a top node <c>SparkFromInSchema</c> as root, with 
  /// <c>FromOrInKeyword, Name</c> matching <c>_</c>.
  /// </summary>
  public class SparkFromInSchemaMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Both are set once in the constructor. The keyword matcher is applied to an atom value and
    /// the name matcher to a compound.
    /// </summary>
    private IMatcher FromOrInKeywordPropMatcher, NamePropMatcher;
    public SparkFromInSchemaMatcher(IMatcher FromOrInKeywordPropMatcher, IMatcher NamePropMatcher)
    {
      this.FromOrInKeywordPropMatcher = FromOrInKeywordPropMatcher;
      this.NamePropMatcher = NamePropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult result;
      // A node of any other type, null included, fails without calling either sub-matcher.
      var e = compound as SparkFromInSchema;
      if (e != null)
      {
        IMatchResult subResult;
        result = new MatchResult(true);
        subResult = FromOrInKeywordPropMatcher.MatchAtom(e.FromOrInKeyword);
        // The sub-matcher's own failing result is returned, so the name matcher is never consulted
        // when the keyword fails.
        if (!subResult.Success) return subResult;
        result = result.Combine(subResult);
        subResult = NamePropMatcher.MatchCompound(e.Name);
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
      var c = compound as SparkFromInSchema;
      if (c != null)
      {
        // Each keyword binding is the start state for the name matcher, so two keyword bindings
        // with three name bindings each give six yields. A node of another type yields an empty
        // sequence instead of a failure.
        foreach (var _s1 in FromOrInKeywordPropMatcher.MultiMatchAtom(c.FromOrInKeyword, bs, ctxt))
        {
          bs = _s1;
          foreach (var _s2 in NamePropMatcher.MultiMatchCompound(c.Name, bs, ctxt))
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
      // If the sub-matchers print K and N, the whole text reads (SparkFromInSchema _:
      // ((@`_.FromOrInKeyword` :K)&(@`_.Name` :N))).
      builder.Append("SparkFromInSchema _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.FromOrInKeyword` :");
      FromOrInKeywordPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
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
