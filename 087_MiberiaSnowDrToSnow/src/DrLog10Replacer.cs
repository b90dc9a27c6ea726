using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.DrToSnow;

/// <summary>
///   Rewrites Druid's LOG10(x) as Snowflake's LOG(10, x). Druid exposes the
///   base-10 logarithm as a dedicated symbol; Snowflake's LOG function only
///   takes the explicit base as its first parameter.
/// </summary>
[Export("Dr->Snow", typeof(IExtensibleAstDelegate))]
public class DrLog10Replacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, DrToSnowContext>
{
    /// <summary>
    /// Becomes the first argument of LOG, so the original argument moves to second place.
    /// </summary>
    private const int Base10 = 10;

    protected override object SelectionKey => "LOG10";

    /// <summary>
    /// Calls with any other argument count are not selected and stay unchanged.
    /// </summary>
    protected override bool IsApplicable(SqlFunctionExpr node, DrToSnowContext context) =>
        node.ArgumentList.Arguments.Count == 1;

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, DrToSnowContext ctx)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.SignedNumericLiteral(Base10, null)),
            node.ArgumentList.Arguments[0],
        };

        return node.Copy(
            Sql.SingleNameExpr("LOG"),
            Sql.ArgumentList(arguments),
            ctx);
    }
}
