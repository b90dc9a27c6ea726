/*
 * Accepts any AST node of type TdNoLimit, which has no properties to compare. Match succeeds on
 * type alone, and MultiMatchCompound passes the caller's result through once.
 */
namespace Miberia.T12Data.Sql.Ast.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

public abstract partial class MatcherProcessor
{
public class TdNoLimitMatcher : BaseTypeMatcher
{
    public TdNoLimitMatcher()
    {
    }

    public override IMatchResult Match(ICompound compound)
    {
      if (compound is TdNoLimit)
      {
        var TdNoLimit = (TdNoLimit) compound;

        // A plain success with nothing combined, since there are no sub-matchers.
        var result = new MatchResult(true);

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

      if (compound is TdNoLimit)
      {
        var TdNoLimit = (TdNoLimit) compound;
               
        // Exactly one result, the incoming one unchanged. A node of another type yields none.
        yield return accuBs;
      }
       yield break;
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
    {
      // Writes (TdNoLimit _), with no property clauses.
      builder.Append("(");

      builder.Append("TdNoLimit _");

      builder.Append(")");
    }
  }
}
