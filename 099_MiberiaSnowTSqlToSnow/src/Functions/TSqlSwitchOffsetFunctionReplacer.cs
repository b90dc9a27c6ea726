/*
 * Replaces SWITCHOFFSET calls with an invocation of SWITCHOFFSET_UDF that keeps the original
 * argument list, obtained from the context's UDF manager.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSwitchOffsetFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string SWITCHOFFSET = "SWITCHOFFSET";
    private const string SWITCHOFFSETUDF = "SWITCHOFFSET_UDF";

    protected override object SelectionKey => SWITCHOFFSET;

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // When the context has no UdfManager, the result is null.
        return ctx.UdfManager?.GetUdfInvocation(SWITCHOFFSETUDF, node.ArgumentList, ctx);
    }
}
