/*
 * Checks whether an AST node is a TdNoRangeUnknown whose two-way NoRangeOrUnknow choice agrees
 * with a ChoiceMatcher. The node's Kind must equal the matcher's Kind. Kind 1 sends the compound
 * Value1 to the compound methods of the inner matcher, and Kind 2 sends the atom Value2 to its
 * atom methods. A Kind mismatch, or any Kind other than 1 or 2, gives a failure from Match and an
 * empty sequence from MultiMatchCompound.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public partial class TdNoRangeUnknownMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Supplies the Kind the node must have and the inner Matcher for the chosen value.
    /// </summary>
    private ChoiceMatcher NoRangeOrUnknowPropMatcher;

    public TdNoRangeUnknownMatcher( ChoiceMatcher NoRangeOrUnknowPropMatcher)
    {
      this.NoRangeOrUnknowPropMatcher = NoRangeOrUnknowPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNoRangeUnknown)
      {
        var TdNoRangeUnknown = (TdNoRangeUnknown) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // The Kinds are compared before either value is read. For example, a node of Kind 1
        // against a matcher of Kind 2 fails without calling the inner matcher.
        if (TdNoRangeUnknown.NoRangeOrUnknow.Kind == this.NoRangeOrUnknowPropMatcher.Kind)
        {
          if (TdNoRangeUnknown.NoRangeOrUnknow.Kind == 1)
          {
            temp = this.NoRangeOrUnknowPropMatcher.Matcher
            .MatchCompound(TdNoRangeUnknown.NoRangeOrUnknow.Value1);
          }
          else if (TdNoRangeUnknown.NoRangeOrUnknow.Kind == 2)
          {
            // Kind 2 holds an atom, so MatchAtom is used on Value2 rather than MatchCompound.
            temp = this.NoRangeOrUnknowPropMatcher.Matcher
            .MatchAtom(TdNoRangeUnknown.NoRangeOrUnknow.Value2);
          }
          else
          {
            // Equal Kinds other than 1 or 2 are treated as a failure.
            temp = MatchResult.Fail;
          }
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

      if (compound is TdNoRangeUnknown)
      {
        var TdNoRangeUnknown = (TdNoRangeUnknown) compound;
               
        // A Kind mismatch skips the block, so nothing is yielded.
        if (TdNoRangeUnknown.NoRangeOrUnknow.Kind == this.NoRangeOrUnknowPropMatcher.Kind)
        {
          IEnumerable<IMatchResult> option1;

          if (TdNoRangeUnknown.NoRangeOrUnknow.Kind == 1)
          {
            option1 = this.NoRangeOrUnknowPropMatcher.Matcher
            .MultiMatchCompound(TdNoRangeUnknown.NoRangeOrUnknow.Value1, accuBs, ctxt);
          }
          else
          {
            // Any Kind other than 1 or 2 ends the enumeration with no results.
            if (TdNoRangeUnknown.NoRangeOrUnknow.Kind != 2)
            {
              yield break;
            }
            else
            {
              option1 = this.NoRangeOrUnknowPropMatcher.Matcher
              .MultiMatchAtom(TdNoRangeUnknown.NoRangeOrUnknow.Value2, accuBs, ctxt);
            }
          }
          // Each result from the inner compound or atom matcher is yielded in turn, starting from
          // the caller's running result.
          foreach (var tmpBs_NoRangeOrUnknow in option1)
          {
            accuBs = tmpBs_NoRangeOrUnknow;
            yield return accuBs;
          }
        }
      }
    }
  }
}
