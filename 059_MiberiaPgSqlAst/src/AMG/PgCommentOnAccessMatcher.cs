/*
 * Matches a PgCommentOnAccess node by its type and then its ObjectName, which is passed to the
 * single compound matcher stored at construction. Match reports one result, and MultiMatchCompound
 * streams each binding set the ObjectName matcher produces from the caller's current one.
 * GenerateMatchinePattern writes the equivalent pattern text.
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
    public class PgCommentOnAccessMatcher : BaseTypeMatcher
    {
      private IMatcher ObjectNamePropMatcher;

      public PgCommentOnAccessMatcher
               (IMatcher ObjectNamePropMatcher)
      {
        this.ObjectNamePropMatcher = ObjectNamePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgCommentOnAccess node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.ObjectNamePropMatcher
                            .MatchCompound(node.ObjectName);

          // The ObjectName failure is returned directly rather than combined, which ends the match
          // at once.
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

        // A node of a different type leaves the iterator empty.
        if (compound is PgCommentOnAccess node)
        {
          foreach (var bResultOp in this.ObjectNamePropMatcher.MultiMatchCompound(node.ObjectName, bResult, ctxt))
          {
            bResult = bResultOp;
            yield return bResult;
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // For an ObjectName sub-pattern P, the output is (PgCommentOnAccess _: ((@`_.ObjectName`
        // :P))).
        builder.Append("(");

        builder.Append("PgCommentOnAccess _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.ObjectName` :");
        this.ObjectNamePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
