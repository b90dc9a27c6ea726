using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.DrToSnow;

/// <summary>
/// Tags Druid <c>APPEND(…)</c> calls whose arguments are not all string
/// literal data source names with the unsupported table append arguments
/// warning. Calls whose arguments are all string literals are passed through
/// unchanged.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrTableAppendArgumentsReplacer : SingleReplaceAstDelegate<
    SqlFunctionExpr, SqlExpr, DrToSnowContext>
{
    protected override object SelectionKey => "APPEND";

    protected override SqlExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        // The names are only used to decide whether the warning applies. The call is returned
        // unchanged either way, and APPEND() with no arguments is also flagged.
        if (DrSqlHelper.TryGetAppendDatasourceNames(node) is null)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.DruidAppendInvalidArguments);
        }

        return node;
    }
}
