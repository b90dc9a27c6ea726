/*
 * Gives every loop body an I532 warning and rebuilds it. While the body's children are walked, the
 * context's LoopCounter is raised by one. The copy uses the parent loop's decorated label as its
 * end label when one exists. Its statements are filled only when none of them is executable.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow {
  [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
  [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
  public class SqlLoopBodyReplacer : SingleReplaceAstDelegate<SqlLoopBody, SqlLoopBody, ToSnowContext> {
    protected override void AfterChildren(SqlLoopBody node, ToSnowContext ctx) {
      // This undoes the increment in BeforeChildren, so the counter equals the number of enclosing
      // loop bodies. For example, a body nested in another reads 2 while its children are walked
      // and 1 after it exits.
      ctx.LoopCounter--;
      base.AfterChildren(node, ctx);
    }

    protected override void BeforeChildren(SqlLoopBody node, ToSnowContext ctx) {
      ctx.LoopCounter++;
      base.BeforeChildren(node, ctx);
    }

    protected override SqlLoopBody NewNode(SqlLoopBody node, ToSnowContext ctx) {
      EwiProcessor.AddEwiDecoration(node, ctx, IssueName.I532_LoopMayContainNonExecutableStatements);

      // The label is read from the loop node above the body. A null or empty result keeps the
      // body's own end label.
      var loopLabel = Decorations.GetDecorationLabelOfLoop(ctx.Parent, ctx.ItemInstance);

      return node.Copy(KeepBodyCreatable(node, ctx),
        endLabelName:
          string.IsNullOrEmpty(loopLabel) ? node.EndLabelName : Sql.SimpleName(Sql.Ident(loopLabel)), trackerTokenSource:
          ctx);
    }

    /// <summary>
    /// Returns null when the body already has an executable statement. Otherwise it returns the
    /// statements from EmptyBranchGuard.EnsureNonEmpty as the new body.
    /// </summary>
    private static Sequence<ISqlStatement> KeepBodyCreatable(SqlLoopBody node, ToSnowContext ctx) {
      if (EmptyBranchGuard.HasExecutableStatement(node.Statements, ctx.ItemInstance)) {
        return null;
      }

      return Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance));
    }
  }
}
