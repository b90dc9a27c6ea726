/*
 * Checks whether an AST node is a TdMovingFunction whose Name, Value, Width and Sort each pass a
 * sub-matcher supplied at construction, and writes the same check as pattern text. Match returns
 * one combined result and stops at the first property that fails. MultiMatchCompound passes a
 * running result through the four sub-matchers in the same order and lazily yields every
 * combination they accept.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdMovingFunctionMatcher : BaseTypeMatcher
{
    /// <summary>
    /// Set once by the constructor. Name, Value and Width are matched as single compounds, and Sort
    /// as a sequence of SqlOrderDirection.
    /// </summary>
    private IMatcher NamePropMatcher;

    private IMatcher ValuePropMatcher;

    private IMatcher WidthPropMatcher;

    private ISeqMatcher<SqlOrderDirection> SortPropMatcher;

    public TdMovingFunctionMatcher( IMatcher NamePropMatcher,
   IMatcher ValuePropMatcher,
   IMatcher WidthPropMatcher,
   ISeqMatcher<SqlOrderDirection> SortPropMatcher)
    {
      this.NamePropMatcher = NamePropMatcher;
      this.ValuePropMatcher = ValuePropMatcher;
      this.WidthPropMatcher = WidthPropMatcher;
      this.SortPropMatcher = SortPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdMovingFunction)
      {
        var TdMovingFunction = (TdMovingFunction) compound;

        // Starts as a success so that each passing property can be merged in with Combine.
        var result = new MatchResult(true);
        IMatchResult temp;

        temp = this.NamePropMatcher.MatchCompound(TdMovingFunction.Name);
        if (!temp.Success)
        {
          // The failing sub-result is returned as it is, so later properties are not tried and the
          // results gathered so far are dropped.
          return temp;
        }
        
        result = result.Combine(temp);
    
        temp = this.ValuePropMatcher.MatchCompound(TdMovingFunction.Value);
        if (!temp.Success)
        {
          return temp;
        }
        
        result = result.Combine(temp);
    
        temp = this.WidthPropMatcher.MatchCompound(TdMovingFunction.Width);
        if (!temp.Success)
        {
          return temp;
        }
        
        result = result.Combine(temp);
    
        // Sort is a list, so it goes to the sequence matcher with 0 and the whole Sort sequence.
        temp = this.SortPropMatcher.Match(0, TdMovingFunction.Sort);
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

      if (compound is TdMovingFunction)
      {
        var TdMovingFunction = (TdMovingFunction) compound;
               
        // Each loop feeds the result yielded by the loop around it into the next sub-matcher, so
        // the order is Name, Value, Width, Sort. For example, if Name yields 2 results and Value
        // yields 3 for each of them, 6 branches reach Width.
        foreach (var tmpBs_Name in this.NamePropMatcher.MultiMatchCompound(TdMovingFunction.Name, accuBs, ctxt))
        {
          accuBs = tmpBs_Name;

          foreach (var tmpBs_Value in this.ValuePropMatcher.MultiMatchCompound(TdMovingFunction.Value, accuBs, ctxt))
          {
            accuBs = tmpBs_Value;

            foreach (var tmpBs_Width in this.WidthPropMatcher.MultiMatchCompound(TdMovingFunction.Width, accuBs, ctxt))
            {
              accuBs = tmpBs_Width;

              foreach (var tmpBs_Sort in this.SortPropMatcher.MultiMatch(0, TdMovingFunction.Sort, accuBs, ctxt))
              {
                accuBs = tmpBs_Sort;
                // Only complete four-property combinations reach the caller. A sub-matcher that
                // yields nothing ends its branch without output.
                yield return accuBs;
              }
            }
          }
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // With child patterns N, V, W and S, this writes (TdMovingFunction _: ((@`_.Name`
      // :N)&(@`_.Value` :V)&(@`_.Width` :W)&(@`_.Sort` :S))).
      builder.Append("(");

      builder.Append("TdMovingFunction _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.Name` :");
  this.NamePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");

  builder.Append("&");
  builder.Append("(");
  builder.Append("@`_.Value` :");
  this.ValuePropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");

  builder.Append("&");
  builder.Append("(");
  builder.Append("@`_.Width` :");
  this.WidthPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");

  builder.Append("&");
  builder.Append("(");
  builder.Append("@`_.Sort` :");
  this.SortPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
