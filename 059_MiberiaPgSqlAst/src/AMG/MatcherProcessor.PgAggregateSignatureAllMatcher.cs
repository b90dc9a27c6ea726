/*
 * Matches a PgAggregateSignatureAll node by checking its type and then handing its Value to the
 * one sub-matcher given at construction. Match gives a single pass/fail result. MultiMatchCompound
 * streams every binding set the sub-matcher yields from the caller's current one.
 * GenerateMatchinePattern writes the same shape as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{
  partial class MatcherProcessor
  {
    public class PgAggregateSignatureAllMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sub-matcher for node.Value; every method delegates to it, so it has to be set before any
      /// of them runs.
      /// </summary>
      private IMatcher ValuePropMatcher;

      public PgAggregateSignatureAllMatcher
               (IMatcher ValuePropMatcher)
      {
        this.ValuePropMatcher = ValuePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAggregateSignatureAll node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.ValuePropMatcher
                            .MatchCompound(node.Value);

          // A failing Value match is returned as is, so the caller sees the sub-matcher's own
          // failure rather than a combined result.
          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);
        }
        else
        {
          result = MatchResult.Fail;
        }

        return result;
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bResult = currBs;

        if (compound is PgAggregateSignatureAll node)
        {
          foreach (var bResultOp in this.ValuePropMatcher.MultiMatchCompound(node.Value, bResult, ctxt))
          {
            bResult = bResultOp;
            yield return bResult;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgAggregateSignatureAll _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.Value` :");
        this.ValuePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
