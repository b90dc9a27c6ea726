/*
 * Matches a PgAggregateSignatureArgType node: after the type test, its ArgType list of
 * SqlParameterDeclarationValue items goes to a sequence matcher held from construction. Match
 * returns one result, and MultiMatchCompound lazily yields each alternative binding set built on
 * the caller's current one. GenerateMatchinePattern renders the pattern text for the same check.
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
    public class PgAggregateSignatureArgTypeMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Sequence matcher for the ArgType list; Match and MultiMatch both hand it the whole list
      /// with 0 as the first argument.
      /// </summary>
      private ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgTypePropMatcher;

      public PgAggregateSignatureArgTypeMatcher
               (ISeqMatcher<Miberia.AnsiSql.AST.SqlParameterDeclarationValue> ArgTypePropMatcher)
      {
        this.ArgTypePropMatcher = ArgTypePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAggregateSignatureArgType node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.ArgTypePropMatcher
                            .Match(0, node.ArgType);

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

        // A node of any other type ends the iterator without yielding anything, which is how
        // failure shows up in the multi-match form.
        if (compound is PgAggregateSignatureArgType node)
        {
          foreach (var bResultOp in this.ArgTypePropMatcher.MultiMatch(0, node.ArgType, bResult, ctxt))
          {
            bResult = bResultOp;
            yield return bResult;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgAggregateSignatureArgType _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.ArgType` :");
        this.ArgTypePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
