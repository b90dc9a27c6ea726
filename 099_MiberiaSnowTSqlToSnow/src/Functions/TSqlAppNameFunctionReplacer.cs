/*
 * Replaces a T-SQL APP_NAME call that has no arguments with a Snowflake CURRENT_CLIENT call and
 * marks the new node with an EWI issue; it is exported only under the TSql->Snow contract.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlAppNameFunctionReplacer
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey
        => "APP_NAME";

    /// <summary>
    /// A call with any arguments is never rewritten by this delegate.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => node.ArgumentList.Arguments.Count == 0; // at the moment we know the function does not have arguments. Just re-confirming

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        SqlFunctionExpr retValue = Sql.FunctionExpr(
            Sql.SingleNameExpr("CURRENT_CLIENT"),
            null);

        // The issue is attached to the replacement node rather than the original, so it stays with
        // the emitted CURRENT_CLIENT call.
        EwiProcessor.AddEwiDecoration(retValue, ctx, IssueName.AppNameConvertedToCurrentClient);

        return retValue;
    }
}
