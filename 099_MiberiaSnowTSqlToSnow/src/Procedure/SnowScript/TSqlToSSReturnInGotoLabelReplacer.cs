/*
 * Inside a procedure with GOTO labels, turns each RETURN into an assignment to the variable named
 * by GotoReturnValueVariable. It runs at First priority, ahead of Normal-priority delegates.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSReturnInGotoLabelReplacer
  : TSqlSingleReplaceAstDelegate<SqlReturnStatement, ISqlStatement, TSqlToSnowContext>
{
  public override PriorityLevel SCPriority => PriorityLevel.First;

  protected override bool IsApplicable(SqlReturnStatement node, TSqlToSnowContext context) =>
    context.IsInsideProcedureWithGotoLabel &&
    context.ShouldMigrateToSnowScript &&
    context.IsInsideScriptNode();

  protected override ISqlStatement NewNode(
    SqlReturnStatement node, TSqlToSnowContext context)
  {
    // A bare RETURN with no value assigns NULL, so the variable is always set.
    SqlExpr expr = node.ReturnValue.HasValue
      ? (SqlExpr)node.ReturnValue.Value
      : Sql.SingleNameExpr("NULL");
    return Sf.AssignStat(
      Sql.SimpleName(context.GotoReturnValueVariable), expr);
  }
}
