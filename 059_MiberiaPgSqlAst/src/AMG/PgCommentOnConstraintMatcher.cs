/*
 * Matches a PgCommentOnConstraint node over three properties in order: ConstraintName through a
 * compound matcher, an optional Domain atom through an OptionMatcher, and Target through another
 * compound matcher. Match stops at the first failing property and combines the rest.
 * MultiMatchCompound nests the three searches, so Domain sees the ConstraintName bindings and
 * Target sees both.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;

namespace Miberia.Pg.Sql.Ast.AMG
{
  partial class MatcherProcessor
  {
    public partial class PgCommentOnConstraintMatcher : BaseTypeMatcher
    {
      private IMatcher ConstraintNamePropMatcher;
      /// <summary>
      /// Domain is optional on the node, so this matcher pairs a Specified flag with a matcher that
      /// is applied through MatchAtom and MultiMatchAtom.
      /// </summary>
      private OptionMatcher DomainPropMatcher;
      private IMatcher TargetPropMatcher;

      public PgCommentOnConstraintMatcher
               (IMatcher ConstraintNamePropMatcher,
                OptionMatcher DomainPropMatcher,
                IMatcher TargetPropMatcher)
      {
        this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
        this.DomainPropMatcher = DomainPropMatcher;
        this.TargetPropMatcher = TargetPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;

        if (compound is PgCommentOnConstraint node)
        {
          IMatchResult bResult;

          result = new MatchResult(true);

          bResult = this.ConstraintNamePropMatcher
                            .MatchCompound(node.ConstraintName);

          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          // Domain presence must agree. Value and pattern both present delegates to MatchAtom,
          // both absent succeeds, and one without the other fails before Target is looked at.
          if (node.Domain.HasValue && this.DomainPropMatcher.Specified)
            bResult = this.DomainPropMatcher.Matcher.MatchAtom(node.Domain.Value);
          else if (!node.Domain.HasValue && !this.DomainPropMatcher.Specified)
            bResult = new MatchResult(true);
          else
            bResult = MatchResult.Fail;

          if (bResult.Success == false)
            return bResult;

          result = result.Combine(bResult);

          bResult = this.TargetPropMatcher
                            .MatchCompound(node.Target);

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

        if (compound is PgCommentOnConstraint node)
        {
          foreach (var bResultOp in this.ConstraintNamePropMatcher.MultiMatchCompound(node.ConstraintName, bResult, ctxt))
          {
            IEnumerable<IMatchResult> pendingBResults1;

            bResult = bResultOp;

            // A presence mismatch breaks out of the ConstraintName loop, ending the whole
            // enumeration with nothing yielded, because the same mismatch would recur for every
            // name alternative.
            if (node.Domain.HasValue && this.DomainPropMatcher.Specified)
              pendingBResults1 = this.DomainPropMatcher.Matcher.MultiMatchAtom(node.Domain.Value, bResult, ctxt);
            else if (!node.Domain.HasValue && !this.DomainPropMatcher.Specified)
              pendingBResults1 = MatchResult.SingleElementSequence(bResult);
            else
              break;

            foreach (var bResultOp1 in pendingBResults1)
            {
              bResult = bResultOp1;

              // Target is tried once per surviving Domain result, so the total count of results is
              // the sum, over those branches, of what the Target matcher yields.
              foreach (var op in this.TargetPropMatcher.MultiMatchCompound(node.Target, bResult, ctxt))
              {
                bResult = op;
                yield return bResult;
              }
            }
          }
        }
      }
    }
  }
}
