/*
 * Renames TRY_PARSE calls to TRY_CAST while keeping the original argument list, and raises a
 * context flag while the call's children are traversed.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Replaces the call of the TRY_PARSE function with a TRY_CAST, removing the culture argument.
/// </summary>
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlTryParseFunctionReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
{
    private const string TryConvert = "TRY_CAST";
    private const string TryParse = "TRY_PARSE";

    protected override object SelectionKey => TryParse;

    /// <summary>
    /// The flag is set before the children are visited and cleared after them, so it is true only
    /// while nodes inside this call are processed.
    /// </summary>
    protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        ctx.ShouldRemoveCulture = true;
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        ctx.ShouldRemoveCulture = false;
        base.AfterChildren(node, ctx);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        // The TryConvert constant holds TRY_CAST, and the argument list is passed through
        // unchanged.
        SqlSingleNameExpr tryConvert = Sql.SingleNameExpr(TryConvert);
        return Sql.FunctionExpr(tryConvert, node.ArgumentList);
    }
}
