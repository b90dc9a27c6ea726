/*
 * Rewrites each ADD_MONTHS call into a DATEADD call. It copies the node with a new function name
 * and a reordered argument list, and fixes the unit to MONTH.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replaces the Teradata ADD_MONTHS function call with the Snowflake-equivalent
/// DATEADD(MONTH, num_months, original_date) function call.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdAddMonthsFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// This is emitted as a bare name, not a string literal, so it forms DATEADD's date-part
    /// argument.
    /// </summary>
    private const string MONTH = "MONTH";

    /// <inheritdoc />
    protected override object SelectionKey => "ADD_MONTHS";

    /// <inheritdoc />
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        SqlSingleNameExpr dateAddFunctionName = Sql.SingleNameExpr((SqlIdent)"DATEADD");
        SqlArgumentList newArgumentList = TransformAddMonthsArguments(node.ArgumentList);

        return node.Copy(dateAddFunctionName, newArgumentList);
    }

    private SqlArgumentList TransformAddMonthsArguments(SqlArgumentList argumentList)
    {
        // TD Format : ADD_MONTHS(date_expr, num_months)
        // SF Format : DATEADD(MONTH, num_months, date_expr)
        List<SqlArgumentBase> newArguments = new()
        {
            Sql.Argument(Sql.SingleNameExpr((SqlIdent)MONTH)),
            argumentList.Arguments[1],
            argumentList.Arguments[0]
        };

        return Sql.ArgumentList(newArguments);
    }
}
