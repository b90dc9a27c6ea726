/*
 * Replaces an OBJECT_NAME call that reads @@PROCID, outside a DECLARE in a SnowScript script node,
 * with a literal holding the current procedure or function name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using IReplacerEwiProcessorContext = Miberia.Snow.Assessment.IReplacerEwiProcessorContext;
using StringComparison = System.StringComparison;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSObjectNameReplacer
  : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlLiteralExpr, TSqlToSnowContext>
{
  private const string OBJECTNAME = "OBJECT_NAME";

  public override PriorityLevel SCPriority => PriorityLevel.Normal;

  protected override object SelectionKey => OBJECTNAME;

  protected override bool IsApplicable(
    SqlFunctionExpr node,
    TSqlToSnowContext context) =>
    !context.IsInsideDeclare &&
    node.ArgumentList.Arguments[0].GetEnd().Text.Equals(
      "@@PROCID", StringComparison.OrdinalIgnoreCase) &&
    context.ShouldMigrateToSnowScript &&
    context.IsInsideScriptNode();

  /// <summary>
  /// Unlike the DECLARE variant, the name goes into the literal as stored, with no quote trimming
  /// or name transform.
  /// </summary>
  protected override SqlLiteralExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx) =>
    Sql.LiteralExpr(ctx.ProcedureOrFunctionName);
}
