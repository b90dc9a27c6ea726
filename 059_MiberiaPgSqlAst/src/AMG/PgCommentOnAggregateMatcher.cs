/*
 * Matches a PgCommentOnAggregate node by checking AggregateName and then AggregateSignature, each
 * against its own compound matcher. Match combines the two results and returns the first failure
 * unchanged. MultiMatchCompound runs the signature search once per name alternative, passing the
 * name's bindings down. GenerateMatchinePattern joins the two property patterns with & inside the
 * type pattern.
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
    public class PgCommentOnAggregateMatcher : BaseTypeMatcher
    {
      private IMatcher AggregateNamePropMatcher;
      private IMatcher AggregateSignaturePropMatcher;

      public PgCommentOnAggregateMatcher
               (IMatcher AggregateNamePropMatcher,
                IMatcher AggregateSignaturePropMatcher)
      {
        this.AggregateNamePropMatcher = AggregateNamePropMatcher;
        this.AggregateSignaturePropMatcher = AggregateSignaturePropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgCommentOnAggregate node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.AggregateNamePropMatcher
                            .MatchCompound(node.AggregateName);

          // Stopping on a name failure means the signature matcher is never consulted for that
          // node.
          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          bResult = this.AggregateSignaturePropMatcher
                            .MatchCompound(node.AggregateSignature);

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

        if (compound is PgCommentOnAggregate node)
        {
          // Example: if the name matcher yields bindings A1 and A2, and the signature matcher
          // yields one set from A1 and none from A2, exactly one result comes out, built on A1.
          foreach (var bResultOp in this.AggregateNamePropMatcher.MultiMatchCompound(node.AggregateName, bResult, ctxt))
          {
            bResult = bResultOp;

            foreach (var localBResult in this.AggregateSignaturePropMatcher.MultiMatchCompound(node.AggregateSignature, bResult, ctxt))
            {
              bResult = localBResult;
              yield return bResult;
            }
          }
        }
      }

      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");

        builder.Append("PgCommentOnAggregate _");
        builder.Append(": (");

        builder.Append("(");

        builder.Append("@`_.AggregateName` :");
        this.AggregateNamePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        // The & written between the two parenthesised property patterns matches the rule in Match
        // that both properties must succeed.
        builder.Append("&");

        builder.Append("(");

        builder.Append("@`_.AggregateSignature` :");
        this.AggregateSignaturePropMatcher.GenerateMatchinePattern(builder);

        builder.Append(")");

        builder.Append(")");

        builder.Append(")");
      }
    }
  }
}
