/*
 * Matches a SqlCreateTypeElement whose TypeElement property holds one of two alternatives, told
 * apart by its Kind. The ChoiceMatcher passed to the constructor carries the Kind it expects, plus
 * a matcher for that alternative. The node matches only when the two kinds agree. The chosen
 * alternative's value (Value1 for kind 1, Value2 for kind 2) is then matched as a compound.
 * MultiMatchCompound makes the same selection lazily, and GenerateMatchinePattern writes the
 * choice pattern under @`_.TypeElement`.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeElementMatcher : BaseTypeMatcher
  {
    private ChoiceMatcher TypeElementPropMatcher;
    public SqlCreateTypeElementMatcher(ChoiceMatcher TypeElementPropMatcher)
    {
      this.TypeElementPropMatcher = TypeElementPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeElement;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // Kind is compared first: a ChoiceMatcher for kind 2, checked against an element holding
        // kind 1, fails without Value1 ever being looked at.
        if (thisValue.TypeElement.Kind == TypeElementPropMatcher.Kind)
        {
          // Any kind other than 1 or 2 fails, even when it equals the matcher's Kind.
          if ((int)thisValue.TypeElement.Kind == 1)
          {
            resProp = TypeElementPropMatcher.Matcher.MatchCompound(thisValue.TypeElement.Value1);
          } else if ((int)thisValue.TypeElement.Kind == 2)
          {
            resProp = TypeElementPropMatcher.Matcher.MatchCompound(thisValue.TypeElement.Value2);
          } else {
            resProp = MatchResult.Fail;
          }
        } else {
          resProp = MatchResult.Fail;
        }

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
      var thisValue = compound as SqlCreateTypeElement;
      if (thisValue != null)
      {
        // A kind mismatch or an unknown kind makes this method yield no results at all, rather
        // than a failed result.
        if (thisValue.TypeElement.Kind == TypeElementPropMatcher.Kind)
        {
          IEnumerable<IMatchResult> resProp;
          if ((int)thisValue.TypeElement.Kind == 1)
          {
            resProp = TypeElementPropMatcher.Matcher.MultiMatchCompound(thisValue.TypeElement.Value1, resBase, ctxt);
          } else if ((int)thisValue.TypeElement.Kind == 2)
          {
            resProp = TypeElementPropMatcher.Matcher.MultiMatchCompound(thisValue.TypeElement.Value2, resBase, ctxt);
          } else {
            yield break;
          }

          foreach (var res in resProp)
          {
            resBase = res;
            yield return resBase;
          }
        }
      }
    }
    
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("SqlCreateTypeElement _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.TypeElement` :");
      TypeElementPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
