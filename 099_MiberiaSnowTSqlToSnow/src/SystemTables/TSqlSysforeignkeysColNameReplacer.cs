/*
 * Replaces a COL_NAME call in a sysforeignkeys query with a bare column name. It applies only when
 * the call has exactly two arguments whose texts form a known pair. COL_NAME(fkeyid, fkey) becomes
 * COLUMN_NAME, and COL_NAME(rkeyid, rkey) becomes REFERENCED_COLUMN_NAME. NewNode repeats the same
 * mapping and returns the node unchanged when no pair matches.
 */
namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSysforeignkeysColNameReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string ColNameFunction = "COL_NAME";

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// The function name serves as the selection key for this delegate.
    /// </summary>
    protected override object SelectionKey => ColNameFunction;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (!TSqlDecorations.IsSysTableSysforeignkeys(node, context.ItemInstance))
        {
            return false;
        }

        var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.UnQuoted);
        if (string.IsNullOrEmpty(functionName) || !functionName.Equals(ColNameFunction, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var arguments = node.ArgumentList.Arguments;
        // Requiring exactly two arguments keeps argument indexes 0 and 1 below valid.
        if (arguments.Count != 2)
        {
            return false;
        }

        return MapArgumentsToColumn(
            TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 0),
            TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 1)) != null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var functionArgumentText = TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 0);
        var columnArgumentText = TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 1);

        var columnName = MapArgumentsToColumn(functionArgumentText, columnArgumentText);
        if (columnName == null)
        {
            return node;
        }

        // The result is an unqualified column name, so any table alias on the call's arguments is
        // not carried over.
        return Sql.SingleNameExpr(Sql.Ident(columnName));
    }

    private static string MapArgumentsToColumn(string objectArgument, string columnArgument)
    {
        // Both arguments must match as a pair, so COL_NAME(fkeyid, rkey) maps to nothing and the
        // call is left as it is.
        if (objectArgument.Equals("FKEYID", StringComparison.OrdinalIgnoreCase)
            && columnArgument.Equals("FKEY", StringComparison.OrdinalIgnoreCase))
        {
            return "COLUMN_NAME";
        }

        if (objectArgument.Equals("RKEYID", StringComparison.OrdinalIgnoreCase)
            && columnArgument.Equals("RKEY", StringComparison.OrdinalIgnoreCase))
        {
            return "REFERENCED_COLUMN_NAME";
        }

        return null;
    }
}
