/*
 * Replaces a one-argument OBJECT_NAME call in a sysforeignkeys query with a column name chosen by
 * its argument text. CONSTID maps to CONSTRAINT_NAME, FKEYID to TABLE_NAME and RKEYID to
 * REFERENCED_TABLE_NAME, ignoring case. IsApplicable accepts the call only when its argument maps
 * to a column. NewNode maps it again and leaves the node unchanged if the mapping fails.
 */
namespace Miberia.Snow.TSqlToSnow.SystemTables;

using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlSysforeignkeysObjectNameReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string ObjectNameFunction = "OBJECT_NAME";

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override object SelectionKey => ObjectNameFunction;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (!TSqlDecorations.IsSysTableSysforeignkeys(node, context.ItemInstance))
        {
            return false;
        }

        var functionName = FunctionArgumentUtils.GetFunctionName(node, NameFormat.UnQuoted);
        if (string.IsNullOrEmpty(functionName) || !functionName.Equals(ObjectNameFunction, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var arguments = node.ArgumentList.Arguments;
        // A call with any other argument count is left for other delegates, and the
        // single-argument rule keeps index 0 valid.
        if (arguments.Count != 1)
        {
            return false;
        }

        return MapArgumentToColumn(TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 0)) != null;
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var functionArgumentText = TSqlSystemTablesUtilities.GetFunctionArgumentText(node, 0);
        var columnName = MapArgumentToColumn(functionArgumentText);

        if (columnName == null)
        {
            return node;
        }

        // Only the column name is emitted, with no qualifier, so OBJECT_NAME(f.fkeyid) becomes
        // TABLE_NAME when the argument text maps.
        return Sql.SingleNameExpr(Sql.Ident(columnName));
    }

    private static string MapArgumentToColumn(string argumentText)
    {
        if (argumentText.Equals("CONSTID", StringComparison.OrdinalIgnoreCase))
        {
            return "CONSTRAINT_NAME";
        }

        if (argumentText.Equals("FKEYID", StringComparison.OrdinalIgnoreCase))
        {
            return "TABLE_NAME";
        }

        if (argumentText.Equals("RKEYID", StringComparison.OrdinalIgnoreCase))
        {
            return "REFERENCED_TABLE_NAME";
        }

        return null;
    }
}
