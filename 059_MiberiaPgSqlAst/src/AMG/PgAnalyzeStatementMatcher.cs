/*
 * Matches a PgAnalyzeStatement node through three property matchers held by the class: an atom
 * matcher for Analyze and sequence matchers for AnalyzeOptions and TableColumn. Match runs them in
 * that order and returns the first failing result. MultiMatchCompound nests three loops so
 * bindings flow from Analyze into AnalyzeOptions into TableColumn, yielding only when all three
 * succeed. GenerateMatchinePattern writes the three property patterns joined by &.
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
    public partial class PgAnalyzeStatementMatcher : BaseTypeMatcher
    {
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAnalyzeStatement node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          // Analyze is matched as an atom, so it goes through MatchAtom instead of MatchCompound.
          bResult = this.AnalyzePropMatcher
                            .MatchAtom(node.Analyze);

          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          // Both list properties are handed to their sequence matchers whole, with 0 as the first
          // argument.
          bResult = this.AnalyzeOptionsPropMatcher
                            .Match(0, node.AnalyzeOptions);

          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          bResult = this.TableColumnPropMatcher
                            .Match(0, node.TableColumn);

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

        if (compound is PgAnalyzeStatement node)
        {
          // Each level reassigns bResult before the next loop starts, so an inner matcher always
          // receives the bindings of the alternative being explored. An empty sequence at any
          // level yields nothing for that branch.
          foreach (var bResultOp in this.AnalyzePropMatcher.MultiMatchAtom(node.Analyze, bResult, ctxt))
          {
            bResult = bResultOp;

            foreach (var resOp in this.AnalyzeOptionsPropMatcher.MultiMatch(0, node.AnalyzeOptions, bResult, ctxt))
            {
              bResult = resOp;

              foreach (var op in this.TableColumnPropMatcher.MultiMatch(0, node.TableColumn, bResult, ctxt))
              {
                bResult = op;
                yield return bResult;
              }
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgAnalyzeStatement _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.Analyze` :");
        this.AnalyzePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append("&");

        builder.Append("(");

        builder.Append("@`_.AnalyzeOptions` :");
        this.AnalyzeOptionsPropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append("&");

        builder.Append("(");

        builder.Append("@`_.TableColumn` :");
        this.TableColumnPropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
