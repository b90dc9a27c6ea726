/*
 * Matches a SqlCreateTypeStart on two properties, in order. The first is the StartOptions
 * collection, matched by a sequence matcher starting at index 0. The second is the Type atom.
 * Match stops at the first failing property and returns its result; otherwise it combines both
 * results into a fresh success. MultiMatchCompound enumerates every sequence result and, for each
 * one, every Type result built on it. GenerateMatchinePattern joins the two labelled patterns with
 * &.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeStartMatcher : BaseTypeMatcher
  {
    private ISeqMatcher<SqlStartOption> StartOptionsPropMatcher;
    private IMatcher TypePropMatcher;
    public SqlCreateTypeStartMatcher(ISeqMatcher<SqlStartOption> StartOptionsPropMatcher, IMatcher TypePropMatcher)
    {
      this.StartOptionsPropMatcher = StartOptionsPropMatcher;
      this.TypePropMatcher = TypePropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeStart;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // StartOptions is matched before Type, so if the options do not match, the Type matcher is
        // never called.
        resProp = StartOptionsPropMatcher.Match(0, thisValue.StartOptions);

        if (!resProp.Success)
        {
            return resProp;
        }
        resBase = resBase.Combine(resProp);
        resProp = TypePropMatcher.MatchAtom(thisValue.Type);

        if (!resProp.Success)
        {
            return resProp;
        }
        resBase = resBase.Combine(resProp);
      }
      else
      {
        resBase = MatchResult.Fail;
      }
      return resBase;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult resBase = currBs;
      var thisValue = compound as SqlCreateTypeStart;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        // For example, if the options can be fitted 2 ways and Type matches once for each, two
        // results come out, each carrying its own options match.
        resProp = StartOptionsPropMatcher.MultiMatch(0, thisValue.StartOptions, resBase, ctxt);

        foreach (var res in resProp)
        {
          resBase = res;
          IEnumerable<IMatchResult> resProp0;
          resProp0 = TypePropMatcher.MultiMatchAtom(thisValue.Type, resBase, ctxt);

          foreach (var res0 in resProp0)
          {
            resBase = res0;
            yield return resBase;
          }
        }
      }
    }
    
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("SqlCreateTypeStart _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.StartOptions` :");
      StartOptionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Type` :");
      TypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
