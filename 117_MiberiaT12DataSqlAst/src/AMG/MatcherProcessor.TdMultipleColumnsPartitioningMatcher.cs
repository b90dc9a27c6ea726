/*
 * Checks whether an AST node is a TdMultipleColumnsPartitioning and hands its single
 * MultipleColumns property to one sub-matcher, writing the same check as pattern text. Match
 * returns a success or the sub-matcher's failure, and MultiMatchCompound yields whatever the
 * sub-matcher yields from the caller's running result.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdMultipleColumnsPartitioningMatcher : BaseTypeMatcher
{
    private IMatcher MultipleColumnsPropMatcher;

    public TdMultipleColumnsPartitioningMatcher( IMatcher MultipleColumnsPropMatcher)
    {
      this.MultipleColumnsPropMatcher = MultipleColumnsPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      // Null or any other node type gives MatchResult.Fail, because the type test is false.
      if (compound is TdMultipleColumnsPartitioning)
      {
        var TdMultipleColumnsPartitioning = (TdMultipleColumnsPartitioning) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // MultipleColumns is matched as a single compound, not as a list, so the sub-matcher
        // decides how its contents are checked.
        temp = this.MultipleColumnsPropMatcher.MatchCompound(TdMultipleColumnsPartitioning.MultipleColumns);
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

      if (compound is TdMultipleColumnsPartitioning)
      {
        var TdMultipleColumnsPartitioning = (TdMultipleColumnsPartitioning) compound;
               
        // Each result from the sub-matcher is yielded at once. A node of another type produces an
        // empty sequence instead of a failure.
        foreach (var tmpBs_MultipleColumns in this.MultipleColumnsPropMatcher.MultiMatchCompound(TdMultipleColumnsPartitioning.MultipleColumns, accuBs, ctxt))
        {
          accuBs = tmpBs_MultipleColumns;
          yield return accuBs;
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // With a child pattern M, this writes (TdMultipleColumnsPartitioning _:
      // ((@`_.MultipleColumns` :M))).
      builder.Append("(");

      builder.Append("TdMultipleColumnsPartitioning _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.MultipleColumns` :");
  this.MultipleColumnsPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
