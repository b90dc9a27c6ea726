/*
 * Replaces a DB_NAME call with a current-database call and attaches an issue decoration recording
 * that call, for both TSql and Sy sources. Calls that TryGetTranLocksLockDatabase recognizes in
 * the item instance are declined. The replacement is built without the call's arguments, so none
 * of them are carried over.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDbNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;
    protected override object SelectionKey => "DB_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => !TSqlTranLocksDecorations.TryGetTranLocksLockDatabase(node, ctx.ItemInstance, out _);

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var current_database = TSqlCurrentDatabaseCall.Create();
        this.EwiProcessor.AddEwiDecoration(current_database, ctx, IssueName.TSqlCurrentDatabaseCalled);
        return current_database;
    }
}
