/*
 * Matches a SqlCreateTypeBody node against matchers for three optional properties, checked in the
 * order SubtypeClause, TypeDefinition, OptionList. Each property passes in one of two cases.
 * Either the node has the value, the property matcher is specified, and the inner compound match
 * succeeds, or both are absent. If only one of the two is present, the property fails. Match
 * produces one result, while MultiMatchCompound walks the same three steps lazily, feeding every
 * result of one property into the next. GenerateMatchinePattern writes a text pattern that joins
 * the three property patterns with &.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public partial class SqlCreateTypeBodyMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// The first failing property's own result is returned unchanged, so the caller sees that
    /// property's failure rather than a combined one. A compound of any other type gets
    /// MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeBody;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // Presence rule: a body with no SubtypeClause, checked against a specified SubtypeClause
        // matcher, gets MatchResult.Fail without the inner matcher being called.
        if (thisValue.SubtypeClause.HasValue && SubtypeClausePropMatcher.Specified)
        {
          resProp = SubtypeClausePropMatcher.Matcher.MatchCompound(thisValue.SubtypeClause.Value);
        } else if (!thisValue.SubtypeClause.HasValue && !SubtypeClausePropMatcher.Specified)
        {
          resProp = new MatchResult(true);
        } else {
          resProp = MatchResult.Fail;
        }

        if (!resProp.Success)
        {
            return resProp;
        }
        // Successful results are folded into resBase with Combine in property order, so the final
        // result carries what all three property matches contributed.
        resBase = resBase.Combine(resProp);
        if (thisValue.TypeDefinition.HasValue && TypeDefinitionPropMatcher.Specified)
        {
          resProp = TypeDefinitionPropMatcher.Matcher.MatchCompound(thisValue.TypeDefinition.Value);
        } else if (!thisValue.TypeDefinition.HasValue && !TypeDefinitionPropMatcher.Specified)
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
        if (thisValue.OptionList.HasValue && OptionListPropMatcher.Specified)
        {
          resProp = OptionListPropMatcher.Matcher.MatchCompound(thisValue.OptionList.Value);
        } else if (!thisValue.OptionList.HasValue && !OptionListPropMatcher.Specified)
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
      }
      else
      {
        resBase = MatchResult.Fail;
      }
      return resBase;
    }

    /// <summary>
    /// This is the lazy, multi-result form: currBs is the result built so far, each property
    /// matcher extends it, and the nested loops enumerate every combination. If SubtypeClause
    /// yields 2 results and TypeDefinition yields 3 for each of them, up to 6 results come out. A
    /// compound of another type yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult resBase = currBs;
      var thisValue = compound as SqlCreateTypeBody;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        if (thisValue.SubtypeClause.HasValue && SubtypeClausePropMatcher.Specified)
        {
          resProp = SubtypeClausePropMatcher.Matcher.MultiMatchCompound(thisValue.SubtypeClause.Value, resBase, ctxt);
        } else if (!thisValue.SubtypeClause.HasValue && !SubtypeClausePropMatcher.Specified)
        {
          resProp = MatchResult.SingleElementSequence(resBase);
        } else {
          yield break;
        }

        foreach (var res in resProp)
        {
          resBase = res;

          IEnumerable<IMatchResult> resProp0;
          if (thisValue.TypeDefinition.HasValue && TypeDefinitionPropMatcher.Specified)
          {
            resProp0 = TypeDefinitionPropMatcher.Matcher.MultiMatchCompound(thisValue.TypeDefinition.Value, resBase, ctxt);
          } else if (!thisValue.TypeDefinition.HasValue && !TypeDefinitionPropMatcher.Specified)
          {
            resProp0 = MatchResult.SingleElementSequence(resBase);
          } else {
            // Whether TypeDefinition is present does not depend on res, so a mismatch here stops
            // on the first pass, before anything has been yielded.
            yield break;
          }

          foreach (var res0 in resProp0)
          {
            resBase = res0;

            IEnumerable<IMatchResult> resProp1;
            if (thisValue.OptionList.HasValue && OptionListPropMatcher.Specified)
            {
              resProp1 = OptionListPropMatcher.Matcher.MultiMatchCompound(thisValue.OptionList.Value, resBase, ctxt);
            } else if (!thisValue.OptionList.HasValue && !OptionListPropMatcher.Specified)
            {
              resProp1 = MatchResult.SingleElementSequence(resBase);
            } else {
              yield break;
            }

            foreach (var res1 in resProp1)
            {
              resBase = res1;
              yield return resBase;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Writes (SqlCreateTypeBody _: ((@`_.SubtypeClause` :p1)&amp;(@`_.TypeDefinition`
    /// :p2)&amp;(@`_.OptionList` :p3))), where each p is written by that property's matcher into
    /// the same builder.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("SqlCreateTypeBody _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.SubtypeClause` :");
      SubtypeClausePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TypeDefinition` :");
      TypeDefinitionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.OptionList` :");
      OptionListPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
