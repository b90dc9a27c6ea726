/*
 * Matches a PgCommentOnCast node by its type and then by its CastNode, which is delegated to the
 * one compound matcher supplied at construction. Match yields a single combined result, and
 * MultiMatchCompound forwards each binding set the CastNode matcher builds from the caller's
 * current one. GenerateMatchinePattern produces the matching pattern text.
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
    public class PgCommentOnCastMatcher : BaseTypeMatcher
    {
      private IMatcher CastNodePropMatcher;

      public PgCommentOnCastMatcher
               (IMatcher CastNodePropMatcher)
      {
        this.CastNodePropMatcher = CastNodePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgCommentOnCast node)
        {
          IMatchResult bResult;

          // Starting from a plain success means the returned value is the CastNode result combined
          // onto that success.
          result = new MatchResult(true);

          bResult = this.CastNodePropMatcher
                            .MatchCompound(node.CastNode);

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

        if (compound is PgCommentOnCast node)
        {
          // Iteration is lazy; the CastNode matcher runs only as the caller pulls results.
          foreach (var bResultOp in this.CastNodePropMatcher.MultiMatchCompound(node.CastNode, bResult, ctxt))
          {
            bResult = bResultOp;
            yield return bResult;
          }
        }
      }

      /// <summary>
      /// Given sub-pattern P, the text is (PgCommentOnCast _: ((@`_.CastNode` :P))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgCommentOnCast _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.CastNode` :");
        this.CastNodePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
