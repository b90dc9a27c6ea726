/*
 * Matches a SqlCreateTypeOption on two atom properties, in order: an optional Not and a required
 * TypeOption. Not follows the OptionMatcher presence rule. A present value with a specified
 * matcher goes to MatchAtom, both absent passes, and one without the other fails. TypeOption is
 * always matched as an atom. MultiMatchCompound nests the two steps so that each Not result seeds
 * the TypeOption match, and GenerateMatchinePattern joins the two labelled patterns with &.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeOptionMatcher : BaseTypeMatcher
  {
    private OptionMatcher NotPropMatcher;
    private IMatcher TypeOptionPropMatcher;
    public SqlCreateTypeOptionMatcher(OptionMatcher NotPropMatcher, IMatcher TypeOptionPropMatcher)
    {
      this.NotPropMatcher = NotPropMatcher;
      this.TypeOptionPropMatcher = TypeOptionPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeOption;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // For example, an option without Not, checked against a matcher whose Not is specified,
        // fails here before TypeOption is examined.
        if (thisValue.Not.HasValue && NotPropMatcher.Specified)
        {
          resProp = NotPropMatcher.Matcher.MatchAtom(thisValue.Not.Value);
        } else if (!thisValue.Not.HasValue && !NotPropMatcher.Specified)
        {
          resProp = new MatchResult(true);
        } else {
          resProp = MatchResult.Fail;
        }

        if (!resProp.Success)
        {
            return resProp;
        }
        resBase = resBase.Combine(resProp);
        // Reached only after the Not check has passed; the TypeOption result is then folded into
        // resBase.
        resProp = TypeOptionPropMatcher.MatchAtom(thisValue.TypeOption);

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
      var thisValue = compound as SqlCreateTypeOption;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        if (thisValue.Not.HasValue && NotPropMatcher.Specified)
        {
          resProp = NotPropMatcher.Matcher.MultiMatchAtom(thisValue.Not.Value, resBase, ctxt);
        } else if (!thisValue.Not.HasValue && !NotPropMatcher.Specified)
        {
          resProp = MatchResult.SingleElementSequence(resBase);
        } else {
          // A presence mismatch on Not ends the enumeration before anything is yielded.
          yield break;
        }

        foreach (var res in resProp)
        {
          resBase = res;
          IEnumerable<IMatchResult> resProp0;
          // Atom properties go through MultiMatchAtom rather than MultiMatchCompound, with the Not
          // step's result as the base.
          resProp0 = TypeOptionPropMatcher.MultiMatchAtom(thisValue.TypeOption, resBase, ctxt);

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

      builder.Append("SqlCreateTypeOption _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Not` :");
      NotPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TypeOption` :");
      TypeOptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
