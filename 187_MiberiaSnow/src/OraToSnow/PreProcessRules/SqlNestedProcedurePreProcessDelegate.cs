using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow.PreProcessRules {
  /// <summary>
  /// Abstraction that exposes a common contract for classifying nested procedures by their embedment level: the only
  /// nesting level Snow Scripting supports (a procedure nested inside a top-level procedure), a procedure no other
  /// procedure contains, or a procedure embedded deeper than that.
  /// </summary>
  public abstract class SqlNestedProcedurePreProcessDelegate<TContext> : BaseSearchAstDelegate<ISqlNestedProcedureDefinition, TContext>
    where TContext : PreProcessContext {
    /// <summary>
    /// The traversal state machine running this delegate: the nesting-level counter is updated before, and restored
    /// after, walking the children, and the inside-procedure flag is set while the node's subtree is walked.
    /// </summary>
    protected sealed override void BeforeChildren(ISqlNestedProcedureDefinition node, TContext ctx) {
      // The level is raised before the children are walked, so Visit sees this node's own depth: 1
      // for a procedure that no other procedure contains, and 2 for one directly inside it.
      ++ctx.ProcedureEmbedmentLevel;
      // The flag is a plain boolean; ExitNode recomputes it from the enclosing nodes so it stays set
      // while an outer procedure is still open.
      ctx.IsInsideProcedure = true;

      ExtendedBeforeChildren(node, ctx);
    }

    /// <summary>
    /// Hook invoked before the node's children are walked, for callers that classify additional
    /// data points on the node outside of the shared nesting-level classification.
    /// </summary>
    protected virtual void ExtendedBeforeChildren(ISqlNestedProcedureDefinition node, TContext ctx) {
    }

    /// <summary>
    /// Visit, BeforeChildren and ExitNode are sealed so subclasses can't skip the counter
    /// bookkeeping. They extend the behaviour through the Extended hooks instead.
    /// </summary>
    protected sealed override void Visit(ISqlNestedProcedureDefinition node, TContext ctx) {
      if (IsInsideValidTopLevelObject(ctx)) {
        switch (ctx.ProcedureEmbedmentLevel) {
          // Only level 2 is marked valid, and level 1 falls through with no classification. The
          // guard narrows "<= 2" to exactly 2.
          case <= 2 when ctx.ProcedureEmbedmentLevel == 2:
            node.SetValidNestedProcedure(ctx.ItemInstance);
            break;
          // Any level from 3 upward goes to the overridable classifier, which by default marks the
          // node with an invalid nesting level.
          case > 2:
            ClassifyNestingDeeperThanSupported(node, ctx);
            break;
        }
      }

      // ExtendedVisit runs for every node, whatever the nesting classification was.
      ExtendedVisit(node, ctx);
    }

    /// <summary>
    /// Classifies a nested procedure embedded below the only supported nesting level (a procedure nested inside a
    /// top-level procedure). Snow Scripting only supports that single level, so by default the node is marked with
    /// an invalid nesting level.
    /// </summary>
    protected virtual void ClassifyNestingDeeperThanSupported(ISqlNestedProcedureDefinition node, TContext ctx) {
      node.SetInvalidNestingLevelForNestedProcedure(ctx.ItemInstance);
    }

    /// <summary>
    /// Hook invoked on every node visited by the counter state machine, for callers that classify additional data
    /// points on the node outside of the shared nesting-level classification.
    /// </summary>
    protected virtual void ExtendedVisit(ISqlNestedProcedureDefinition node, TContext ctx) {
    }

    protected sealed override void ExitNode(ISqlNestedProcedureDefinition node, TContext ctx) {
      // Lowering the level here undoes the increment in BeforeChildren, so sibling procedures are
      // classified at the same depth.
      --ctx.ProcedureEmbedmentLevel;
      ctx.IsInsideProcedure = ctx.GetParents().Any(parent => parent is SqlCreateProcedure or ISqlNestedProcedureDefinition);

      ExtendedExitNode(node, ctx);
    }

    /// <summary>
    /// Hook invoked after the counter restores the nesting level and the inside-procedure flag once the
    /// node's subtree has been exited.
    /// </summary>
    protected virtual void ExtendedExitNode(ISqlNestedProcedureDefinition node, TContext ctx) {
    }

    /// <summary>
    /// Whether the nested procedure being visited lives inside a top-level procedure at all. Overrides may narrow
    /// this to the specific top-level definitions they recognize.
    /// </summary>
    protected virtual bool IsInsideValidTopLevelObject(TContext ctx) => ctx.IsInsideTopLevelProcedure;
  }
}
