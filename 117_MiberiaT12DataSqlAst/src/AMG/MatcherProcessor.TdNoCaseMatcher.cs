/*
 * Checks whether an AST node is a TdNoCase whose optional OrUnknown property agrees with an
 * OptionMatcher, and writes the check as pattern text. The value and the matcher must be both
 * present or both absent. When both are present, the value goes to the inner matcher. When both
 * are absent, the node passes with nothing added. When only one is present, Match fails and
 * MultiMatchCompound yields nothing.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdNoCaseMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Specified tells whether a pattern was given for OrUnknown, and Matcher is used only when
    /// Specified is true and the node has a value.
    /// </summary>
    private OptionMatcher OrUnknownPropMatcher;

    public TdNoCaseMatcher( OptionMatcher OrUnknownPropMatcher)
    {
      this.OrUnknownPropMatcher = OrUnknownPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNoCase)
      {
        var TdNoCase = (TdNoCase) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // Three cases. With a value and a pattern, the inner matcher decides. With neither, the
        // result is a plain success. With only one of the two, the match fails.
        if (TdNoCase.OrUnknown.HasValue && this.OrUnknownPropMatcher.Specified)
        {
          temp = this.OrUnknownPropMatcher.Matcher.MatchCompound(TdNoCase.OrUnknown.Value);
        }
        else if (!TdNoCase.OrUnknown.HasValue && !this.OrUnknownPropMatcher.Specified)
        {
          temp = new MatchResult(true);
        }
        else
        {
          temp = MatchResult.Fail;
        }
        if (!temp.Success)
        {
          return temp;
        }
        
        result = result.Combine(temp);
    
        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      var accuBs = currBs;

      if (compound is TdNoCase)
      {
        var TdNoCase = (TdNoCase) compound;
               
        IEnumerable<IMatchResult> option1;

        if (TdNoCase.OrUnknown.HasValue && this.OrUnknownPropMatcher.Specified)
        {
          option1 = this.OrUnknownPropMatcher.Matcher.MultiMatchCompound(TdNoCase.OrUnknown.Value, accuBs, ctxt);
        }        
        else
        {
          // Reached only when the first test failed, so here at least one side is absent. If the
          // other side is present, this node matches in no way.
          if (TdNoCase.OrUnknown.HasValue || this.OrUnknownPropMatcher.Specified)
          {
            yield break;
          }
          else
          {
            // Both sides are absent, so the caller's running result is passed on once, unchanged.
            option1 = MatchResult.SingleElementSequence(accuBs);
          }
        }
        // In the present case this yields each result from the inner matcher. In the absent case
        // it yields exactly one result.
        foreach (var tmpBs_OrUnknown in option1)
        {
          accuBs = tmpBs_OrUnknown;
          yield return accuBs;
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("TdNoCase _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.OrUnknown` :");
  this.OrUnknownPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
