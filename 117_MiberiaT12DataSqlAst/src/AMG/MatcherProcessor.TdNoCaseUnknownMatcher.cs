/*
 * Checks whether an AST node is a TdNoCaseUnknown whose two-way NoCaseOrUnknow choice agrees with
 * a ChoiceMatcher, and writes the check as pattern text. The node's Kind must equal the matcher's
 * Kind. Kind 1 holds a compound in Value1, which goes to MatchCompound or MultiMatchCompound. Kind
 * 2 holds an atom in Value2, which goes to MatchAtom or MultiMatchAtom. Any other Kind, or a Kind
 * mismatch, makes Match fail and MultiMatchCompound yield nothing.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdNoCaseUnknownMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Holds the Kind that the node's choice must have and the inner Matcher used for the chosen
    /// value.
    /// </summary>
    private ChoiceMatcher NoCaseOrUnknowPropMatcher;

    public TdNoCaseUnknownMatcher( ChoiceMatcher NoCaseOrUnknowPropMatcher)
    {
      this.NoCaseOrUnknowPropMatcher = NoCaseOrUnknowPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNoCaseUnknown)
      {
        var TdNoCaseUnknown = (TdNoCaseUnknown) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // The Kind test comes first, so the inner matcher never sees a value of the wrong kind.
        // For example, a node of Kind 2 against a matcher of Kind 1 fails here.
        if (TdNoCaseUnknown.NoCaseOrUnknow.Kind == this.NoCaseOrUnknowPropMatcher.Kind)
        {
          if (TdNoCaseUnknown.NoCaseOrUnknow.Kind == 1)
          {
            // Kind 1 is a compound, so it uses the compound entry point on Value1.
            temp = this.NoCaseOrUnknowPropMatcher.Matcher
            .MatchCompound(TdNoCaseUnknown.NoCaseOrUnknow.Value1);
          }
          else if (TdNoCaseUnknown.NoCaseOrUnknow.Kind == 2)
          {
            // Kind 2 is an atom, so it uses MatchAtom on Value2 instead.
            temp = this.NoCaseOrUnknowPropMatcher.Matcher
            .MatchAtom(TdNoCaseUnknown.NoCaseOrUnknow.Value2);
          }
          else
          {
            // Kinds are equal but are neither 1 nor 2, and this is treated as a failure.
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

      if (compound is TdNoCaseUnknown)
      {
        var TdNoCaseUnknown = (TdNoCaseUnknown) compound;
               
        // A Kind mismatch skips the whole block, so the enumeration ends empty.
        if (TdNoCaseUnknown.NoCaseOrUnknow.Kind == this.NoCaseOrUnknowPropMatcher.Kind)
        {
          IEnumerable<IMatchResult> option1;

          if (TdNoCaseUnknown.NoCaseOrUnknow.Kind == 1)
          {
            option1 = this.NoCaseOrUnknowPropMatcher.Matcher
            .MultiMatchCompound(TdNoCaseUnknown.NoCaseOrUnknow.Value1, accuBs, ctxt);
          }
          else
          {
            // Reached when Kind is not 1. Any Kind other than 2 ends with no results.
            if (TdNoCaseUnknown.NoCaseOrUnknow.Kind != 2)
            {
              yield break;
            }
            else
            {
              option1 = this.NoCaseOrUnknowPropMatcher.Matcher
              .MultiMatchAtom(TdNoCaseUnknown.NoCaseOrUnknow.Value2, accuBs, ctxt);
            }
          }
          // Each result from the inner compound or atom matcher is yielded as it arrives.
          foreach (var tmpBs_NoCaseOrUnknow in option1)
          {
            accuBs = tmpBs_NoCaseOrUnknow;
            yield return accuBs;
          }
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("TdNoCaseUnknown _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.NoCaseOrUnknow` :");
  // The ChoiceMatcher writes its own text for the chosen Kind inside the property clause.
  this.NoCaseOrUnknowPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
