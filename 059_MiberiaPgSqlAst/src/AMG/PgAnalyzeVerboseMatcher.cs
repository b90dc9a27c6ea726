/*
 * Matches the PgAnalyzeVerbose node by type alone, since this matcher holds no property matchers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{
  partial class MatcherProcessor
  {
    public class PgAnalyzeVerboseMatcher : BaseTypeMatcher
    {
      public PgAnalyzeVerboseMatcher()
      {
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAnalyzeVerbose)
        {
          result = new MatchResult(true);
        }
        else
        {
          result = MatchResult.Fail;
        }

        return result;
      }
      /// <summary>
      /// On a type match, the multi-match form yields the caller's bindings unchanged exactly once;
      /// otherwise it yields nothing. It never adds or removes bindings.
      /// </summary>
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var result = currBs;

        if (compound is PgAnalyzeVerbose)
        {
            {
                yield return result;
                yield break;
            }
        }
        else
        {
            yield break;
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        // The pattern has no property section, only the type and its placeholder, giving
        // (PgAnalyzeVerbose _).
        builder.Append("PgAnalyzeVerbose _");

        builder.Append(")");
      }
    }
  }
}
