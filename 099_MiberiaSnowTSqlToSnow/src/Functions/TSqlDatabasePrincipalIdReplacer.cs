/*
 * Rewrites a DATABASE_PRINCIPAL_ID call with no arguments into a call to the function named by
 * TSqlFunctionNames.CurrentUser. Because the existence replacer requires exactly one argument, the
 * two delegates never both apply to the same call.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlDatabasePrincipalIdReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => TSqlFunctionNames.DatabasePrincipalId;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        => !node.ArgumentList.Arguments.Any();

    /// <summary>
    /// The new call is built with an empty argument list.
    /// </summary>
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        => Sql.FunctionExpr(TSql.SingleNameExpr(TSqlFunctionNames.CurrentUser));
}
