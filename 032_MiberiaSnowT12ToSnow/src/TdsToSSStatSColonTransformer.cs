/*
 * Decides what replaces a script statement that ends with a semicolon. IsApplicable skips
 * statements consumed by the drop-if-exists pattern. Transform takes the first matching case in
 * this order. A no-op BTEQ repeat expands to its request statements. Undecorated top-level SQL is
 * handed to its own transformer. An exit or quit in a unit with labels is handed on as well. An
 * unsupported non-SQL compound is commented out with an issue. Anything else is wrapped in a
 * SfStat whose semicolon flag comes from ShouldBeTransformedWithSColon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToSnow
{
  [Export("Script->Snow", typeof (IExtensibleAstDelegate))]
  public class TdsToSSStatSColonTransformer : 
    TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
  {
    /// <summary>
    /// The lookup compares exact runtime types through GetType, so subclasses of these types do not
    /// match.
    /// </summary>
    private static readonly IReadOnlySet<Type> NoSemicolonNodes = new HashSet<Type>()
    {
      typeof (TdsLabel),
      typeof (TdsGoto),
      typeof (TdsRemark),
      typeof (TdsEchoreq),
      typeof (TdsErrorOut),
      typeof (TdsErrorLevel),
      typeof (TdsRetry),
      typeof (TdsMessageOut)
    };

    protected override bool IsApplicable(
      TdsStatementSColon delegator,
      T12ScriptsToSnowTransformerContext context)
    {
      // A statement already folded into a drop-if-exists statement produces no output of its own.
      return !TdDecorations.IsConsumedByDropIfExistsPattern(delegator, context.ItemInstance);
    }

    protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
      // The repeat check comes first, so a no-op repeat is never commented out or wrapped.
      if (node.Statement is TdsRepeat repeat2 && TdDecorations.IsBteqNoOpRepeat(node, ctx.ItemInstance))
      {
        TdsToSSStatSColonTransformer.EmitNoOpRepeatRequest(node, repeat2, target, ctx);
      }
      else
      {
        // Decorated SQL skips this case and, being ISqlTopLevelStatement, also skips the
        // unsupported case, so it ends in the final case with semicolon false.
        if (node.Statement is ISqlTopLevelStatement statement && !Decorations.GetDecorationForTdQuery(statement, ctx.ItemInstance))
        {
          TargetUtils.SetTarget(statement, target, ctx);
        }
        else
        {
          if (ctx.UnitHasLabels && node.Statement is TdsExitOrQuit)
          {
            TargetUtils.SetTarget(node.Statement, target, ctx);
          }
          else
          {
            // Error nodes, SQL statements, supported nodes, removable retries and removable
            // message-out blocks all skip commenting out and go to the final case.
            if (node.Statement is Compound statement1 && !statement1.IsError && !(statement1 is ISqlTopLevelStatement) && !this.ConfigurationProvider.Configuration.IsNodeSupported(statement1, TargetLanguages.SnowScript) && !TdsToSSStatSColonTransformer.IsRemovableRetry(statement1, ctx) && !BteqMessageOutBlockMarker.IsRemovable(statement1, ctx))
            {
              (IssueName, string) tuple1 = TdsUnsupportedClauseDotCommand.GetIssueToApply(statement1) ?? (IssueName.ToSnowUnsupportedStatement, statement1.Services.GetCompoundName(statement1.TypeId));
              // The issue comes from the dot-command helper when it gives one; otherwise it is the
              // generic unsupported-statement issue with the compound's name.
              IssueName issueName = tuple1.Item1;
              string name = tuple1.Item2;
              ISqlStatement node1 = NodeCommentsUtils.CommentOutSqlNodeWithEwiAsQuery(statement1, node, ctx, issueName, name);
              TargetUtils.Add<ISqlStatement>(target, node1);
              // A commented-out skip-line also gets a null statement after the comment.
              if (statement1 is TdsSkipLine)
                TargetUtils.Add<SfStat>(target, Sf.Stat(Sql.NullStatement(new Comments()), new bool?(true), new Comments()));
              // The wrapper is marked migrated because its content was handled by commenting it
              // out.
              node.MarkTransformation(status: AssessmentStatus.Migrated, assessmentContext: ctx);
            }
            else
            {
              SfEmptyQuery node1 = Sf.EmptyQuery(new Comments());
              // The stat builder is added to the target first, and the inner statement then fills
              // its stat slot, with an empty query as the default.
              SfStat.Builder by = TargetUtils.AddSqlStatToBuilder<SfStat, SfStat.Builder>(target, SfStat.Factory);
              by.Semicolon = new bool?(this.ShouldBeTransformedWithSColon(node.Statement, ctx));
              MemberProxy<ISqlStatement> statSlot = by.GetStatSlot();
              node.Statement.SetTarget<ISqlStatement>(statSlot, node1, ctx);
            }
          }
        }
      }
    }

    private static bool IsRemovableRetry(Compound innerStatement, T12ScriptsToSnowTransformerContext ctx)
    {
      return innerStatement is TdsRetry tdsRetry && TdDecorations.IsBteqRetryRemovable(tdsRetry, ctx.ItemInstance);
    }

    private static void EmitNoOpRepeatRequest(
      TdsStatementSColon node,
      TdsRepeat repeat,
      IBuilderSlot target,
      T12ScriptsToSnowTransformerContext ctx)
    {
      // The wrapper, the repeat, its keyword and its loop argument are all marked migrated,
      // because the repeat itself yields no output.
      node.MarkTransformation(status: AssessmentStatus.Migrated, assessmentContext: ctx);
      repeat.MarkTransformation(status: AssessmentStatus.Migrated, assessmentContext: ctx);
      repeat.Repeat.MarkTransformation(status: AssessmentStatus.Migrated, assessmentContext: ctx);
      repeat.LoopArg.Value1.MarkTransformation(status: AssessmentStatus.Migrated, assessmentContext: ctx);
      Dictionary<CommentPos, List<IComment>> originalComments = CommentUtils.CopyNodeComments<TdsStatementSColon>(node, EmbeddedCommentsBehavior.None, new CommentPos?(), null);
      // An empty query is added only to carry the copied comments, and only when there are some.
      if (originalComments != null)
        TargetUtils.Add<SfEmptyQuery>(target, NodeCommentsUtils.AddOriginalComments<SfEmptyQuery>(Sf.EmptyQuery(new Comments()), originalComments, null));
      // Only the request statements that are top-level SQL are emitted; any others are dropped.
      foreach (ISqlTopLevelStatement topLevelStatement in  repeat.StatementRequest.OfType<ISqlTopLevelStatement>())
        TargetUtils.SetTarget(topLevelStatement, target, ctx);
    }

    private bool ShouldBeTransformedWithSColon(ICompound node, T12ScriptsToSnowTransformerContext ctx)
    {
      // Null, error nodes and the listed BTEQ command types get no semicolon.
      if (node == null || node.IsError || TdsToSSStatSColonTransformer.NoSemicolonNodes.Contains(node.GetType()))
        return false;
      // Non-SQL statements take one; top-level SQL takes one only inside a procedure file, a kind
      // this tree's FileExtensions does not have.
      return !(node is ISqlTopLevelStatement);
    }
  }
}
