/*
 * Wraps every IF condition that is not already parenthesized in parentheses. When the output is
 * Snow scripting, it also passes the IF branch's statements through
 * EmptyBranchGuard.EnsureNonEmpty. ElseIf and Else are carried over unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow {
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
  public class SqlIfStatementReplacer : SingleReplaceAstDelegate<SqlIfStatement, SqlIfStatement, ToSnowContext> {
    protected override bool IsApplicable(SqlIfStatement node, ToSnowContext context) {
      // For example, "IF x > 1" is rewritten but "IF (x > 1)" is not. Since the output is always
      // parenthesized, this check keeps a rewritten node from being wrapped again.
      return node.ConditionalExpression is not SqlParenthesizedExpr;
    }

    protected override SqlIfStatement NewNode(SqlIfStatement node, ToSnowContext ctx) {
      // Only the first branch goes through the guard. ElseIf and Else branches are passed along
      // unchanged.
      var statements = ctx.ShouldMigrateToSnowScript
        ? Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(node.Statements, ctx.ItemInstance))
        : node.Statements;

      return Sql.IfStatement(Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(node.ConditionalExpression)), statements, node.ElseIf, node.Else.Value);
    }
  }
}
