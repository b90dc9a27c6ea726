/*
 * Checks whether an AST node is a TdMultipleColumns whose ColumnNames list is accepted by one
 * sequence sub-matcher, and writes that check as pattern text. Match gives a single result, and
 * MultiMatchCompound yields every result the sequence matcher produces from the incoming one.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdMultipleColumnsMatcher : BaseTypeMatcher
{
    private ISeqMatcher<SqlName> ColumnNamesPropMatcher;

    public TdMultipleColumnsMatcher( ISeqMatcher<SqlName> ColumnNamesPropMatcher)
    {
      this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdMultipleColumns)
      {
        var TdMultipleColumns = (TdMultipleColumns) compound;

        var result = new MatchResult(true);
        IMatchResult temp;

        // The whole ColumnNames list goes to the sequence matcher together with 0. Its failure is
        // returned unchanged.
        temp = this.ColumnNamesPropMatcher.Match(0, TdMultipleColumns.ColumnNames);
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

      if (compound is TdMultipleColumns)
      {
        var TdMultipleColumns = (TdMultipleColumns) compound;
               
        // The caller's running result is passed in. Each result yielded by the sequence matcher is
        // passed straight out, and a node of another type yields nothing.
        foreach (var tmpBs_ColumnNames in this.ColumnNamesPropMatcher.MultiMatch(0, TdMultipleColumns.ColumnNames, accuBs, ctxt))
        {
          accuBs = tmpBs_ColumnNames;
          yield return accuBs;
        }
      }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // With a child pattern C, this writes (TdMultipleColumns _: ((@`_.ColumnNames` :C))).
      builder.Append("(");

      builder.Append("TdMultipleColumns _");
      builder.Append(": (");

  builder.Append("(");
  builder.Append("@`_.ColumnNames` :");
  this.ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
  builder.Append(")");


      builder.Append(")");

      builder.Append(")");
    }
  }
}
