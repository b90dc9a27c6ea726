/*
 * Matches a PgAnalyzeTableColumn node: its Name always goes to a compound matcher, while its
 * optional ColumnNameList is checked against an OptionMatcher that may or may not carry a
 * sub-matcher. Match and MultiMatchCompound check Name first, then apply the same three-way rule
 * to the list. GenerateMatchinePattern leaves the list part to the OptionMatcher itself.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG
{
  partial class MatcherProcessor
  {
    public class PgAnalyzeTableColumnMatcher : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;
      /// <summary>
      /// Specified tells whether a ColumnNameList pattern was given; its Matcher is read only when
      /// Specified is true.
      /// </summary>
      private OptionMatcher ColumnNameListPropMatcher;

      public PgAnalyzeTableColumnMatcher
               (IMatcher NamePropMatcher,
                OptionMatcher ColumnNameListPropMatcher)
      {
        this.NamePropMatcher = NamePropMatcher;
        this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgAnalyzeTableColumn node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.NamePropMatcher
                            .MatchCompound(node.Name);

          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          // Presence must agree. A list plus a given pattern delegates to that pattern. No list
          // and no pattern succeeds with nothing to combine. A list without a pattern, or a
          // pattern without a list, fails.
          if (node.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
            bResult = this.ColumnNameListPropMatcher.Matcher.MatchCompound(node.ColumnNameList.Value);
          else if (!node.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
            bResult = new MatchResult(true);
          else
            bResult = MatchResult.Fail;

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

        if (compound is PgAnalyzeTableColumn node)
        {
          foreach (var bResultOp in this.NamePropMatcher.MultiMatchCompound(node.Name, bResult, ctxt))
          {
            IEnumerable<IMatchResult> pendingBResults1;

            bResult = bResultOp;

            // When presence disagrees, break leaves the loop over Name alternatives altogether.
            // The check does not depend on the Name bindings, so later alternatives would fail the
            // same way, and nothing is yielded.
            if (node.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
              pendingBResults1 = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(node.ColumnNameList.Value, bResult, ctxt);
            else if (!node.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
              pendingBResults1 = MatchResult.SingleElementSequence(bResult);
            else
              break;

            foreach (var bResultOp1 in pendingBResults1)
            {
              bResult = bResultOp1;
              yield return bResult;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgAnalyzeTableColumn _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.Name` :");
        this.NamePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append("&");

        builder.Append("(");

        builder.Append("@`_.ColumnNameList` :");
        this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
