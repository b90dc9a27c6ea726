/*
 * Limits the sysconstraints rewrite to OBJECT_NAME calls decorated as belonging to the
 * sysconstraints table. This class only narrows applicability and builds no new node itself.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Applies to OBJECT_NAME calls over the sysconstraints system table.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSysconstraintsObjectNameFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    private const string ObjectNameFunction = "OBJECT_NAME";

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (!TSqlDecorations.IsSysTableSysconstraints(node, context.ItemInstance))
        {
            return false;
        }
        var name = node.GetFunctionName(NameFormat.FullyQualified);
        // A null or empty function name is rejected. Otherwise the name is matched
        // case-insensitively, so `object_name` also qualifies.
        return !string.IsNullOrEmpty(name) && name.Equals(
            ObjectNameFunction,
            StringComparison.OrdinalIgnoreCase);
    }
}
