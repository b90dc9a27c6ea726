/*
 * Matches a PgAggregateSignatureOrderBy node, whose two SqlParameterDeclarationValue lists,
 * ArgType and OrderByArgType, each go to their own sequence matcher. Match checks them in that
 * order and stops at the first failure. MultiMatchCompound nests the two searches so that every
 * OrderByArgType alternative is tried on top of each ArgType alternative. GenerateMatchinePattern
 * joins the two property patterns with &.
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
    public class PgAggregateSignatureOrderByMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgTypePropMatcher;
      private ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> OrderByArgTypePropMatcher;

      public PgAggregateSignatureOrderByMatcher
               (ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgTypePropMatcher,
                ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> OrderByArgTypePropMatcher)
      {
        this.ArgTypePropMatcher = ArgTypePropMatcher;
        this.OrderByArgTypePropMatcher = OrderByArgTypePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAggregateSignatureOrderBy node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.ArgTypePropMatcher
                            .Match(0, node.ArgType);

          // Returning here skips the OrderByArgType check, so after a failed ArgType match the
          // second matcher is never called.
          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          bResult = this.OrderByArgTypePropMatcher
                            .Match(0, node.OrderByArgType);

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

        if (compound is PgAggregateSignatureOrderBy node)
        {
          // The nested loops yield the cross product of alternatives: if ArgType gives 2 binding
          // sets and OrderByArgType gives 3 for each of them, 6 results come out, each carrying
          // bindings from both properties.
          foreach (var bResultOp in this.ArgTypePropMatcher.MultiMatch(0, node.ArgType, bResult, ctxt))
          {
            bResult = bResultOp;

            // Passing bResult, just set by the outer loop, lets the inner matcher build on the
            // current ArgType bindings instead of on currBs.
            foreach (var op in this.OrderByArgTypePropMatcher.MultiMatch(0, node.OrderByArgType, bResult, ctxt))
            {
              bResult = op;
              yield return bResult;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgAggregateSignatureOrderBy _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.ArgType` :");
        this.ArgTypePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append("&");

        builder.Append("(");

        builder.Append("@`_.OrderByArgType` :");
        this.OrderByArgTypePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
